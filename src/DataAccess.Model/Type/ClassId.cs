/*
 * Holds uint class-ID constants as static readonly fields. The private constructor prevents
 * instances, so the values are read only through the type name.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Type
{
    /// <summary>
    /// クラス毎の定数情報クラス
    /// </summary>
    /// <remarks>他のプラグインで定義された定数情報と重ならないように、
    /// プラグイン内でユニークなクラスIDを指定するので、何かとプラグイン内でシェアしましょう</remarks>
    public sealed class ClassId
    {
        private ClassId()
        {
            // no op
        }

        #region BaseInfo

        /// <summary>
        /// IPアドレスクラスのID
        /// </summary>
        public static readonly uint IPAddress = 0x4000;

        #endregion
    }
}
