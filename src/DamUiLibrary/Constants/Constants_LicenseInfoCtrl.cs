namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// LicenseInfoCtrlで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_LicenseInfoCtrl
    {
        #region ==================== コンストラクタ ====================
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_LicenseInfoCtrl()
        {
        }
        #endregion

        #region ==================== 定数 ====================
        #region ページ状態維持
        ///<summary>
        /// ライセンス情報用のビューステートキー
        /// </summary>
        public static readonly string viewstate_LicenseInfo = "viewstate_LicenseInfo";

        ///<summary>
        /// ネイティブライセンス情報用のビューステートキー
        /// </summary>
        public static readonly string viewstate_NativeLicenseInfo = "viewstate_NativeLicenseInfo";

        ///<summary>
        /// ライセンスパッケージ情報用のビューステートキー
        /// </summary>
        public static readonly string viewstate_LicensePackageInfo = "viewstate_LicensePackageInfo";

        /// <summary>セッションキー</summary>
        public static readonly string PAGE_SESSION_KEY = "Constants_LicenseInfoCtrl";
        #endregion
        #endregion
    }
}
