namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// Constants_DeviceListCommon
    /// </summary>
    public sealed class Constants_DeviceListCommon
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_DeviceListCommon() { }

        /// <summary>
        /// 初期化状態
        /// </summary>
        public static readonly string IsPostBack = "Ctrl_IsPostBack";

        /// <summary>
        /// アイテムのデバイスID
        /// </summary>
        public static readonly string ItemID = "Ctrl_ItemID";

        /// <summary>
        /// CMCのデバイスID
        /// </summary>
        public static readonly string CmcID = "Ctrl_CmcID";
    }
}
