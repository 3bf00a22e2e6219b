namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// オーダー種別
    /// </summary>
    public enum OrderType
    {
        /// <summary>
        /// 不明
        /// </summary>
        UnKnown = 0,

        /// <summary>
        /// インストール
        /// </summary>
        install = 1,
    }
}
