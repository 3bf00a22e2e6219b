namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// DeviceListSerialNoDisplayCtrlで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_DeviceListSerialNoDisplayCtrl
    {
        #region ==================== コンストラクタ ====================
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_DeviceListSerialNoDisplayCtrl()
        {
        }
        #endregion

        #region ==================== 定数 ====================
        #region ページ状態維持
        /// <summary>ビューステート装置のシリアルNO</summary>
        public static readonly string VIEWSTATE_DEVICESERIALNO = "ViewState_DeviceSerialNo";
        #endregion
        #endregion
    }
}
