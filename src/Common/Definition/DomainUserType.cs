using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// ユーザアカウントのタイプ
    /// </summary>
    [System.Serializable]
    public enum DomainUserType
    {
        /// <summary>
        /// Adユーザー 
        /// </summary>
        Domain = 1,

        /// <summary>
        /// MFPユーザー
        /// </summary>
        Local = 2,

        /// <summary>
        /// Unknow アプリケーション種類
        /// </summary>
        Unknown = 0
    }
}
