using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// アプリケーション起動情報タイプ
    /// </summary>
    [System.Serializable]
    public enum TaskStartOnInstall
    {
        /// <summary>
        /// アプリケーションインストール直後,Start実行
        /// </summary>
        Starting = 0,

        /// <summary>
        /// アプリケーションインストール直後,Stop実行
        /// </summary>
        Stopping = 1,

        /// <summary>
        /// 不正な値
        /// </summary>
        Unknown = 9
    }
}
