namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// 自動削除フラグ定義クラス
    /// </summary>
    public enum AUTO_DELETE_STATUS
    {
        /// <summary>
        /// Auto削除OFF
        /// </summary>
        AutoDeleteOff = 0,

        /// <summary>
        /// Auto削除ON
        /// </summary>
        AutoDeleteOn = 1                //  Auto削除ON
    }
}
