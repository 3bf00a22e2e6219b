/*
 * Defines the view-state key for the uninstall wizard's run mode and the session keys for its own
 * state and for the selected applications, devices and device groups. The selection keys are
 * identical to those of the start and stop wizards, so they address the same session entries.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// UninstallApplicationWizardで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_UninstallApplicationWizard
    {
        #region コンストラクタ
        /// <summary>
        /// The only constructor is private, so the class cannot be created from outside and only
        /// its static members are used.
        /// </summary>
        private Constants_UninstallApplicationWizard()
        {
        }
        #endregion
        #region 定数
        #region ビューステート
        /// <summary>ビューステートキー：実行モード</summary>
        public static readonly string VIEWSTATE_TASKMODE = "Constants_UninstallApplicationWizard_ViewState_TaskMode";

        #endregion

        #region セッションキー
        /// <summary>セッションキー</summary>
        public static readonly string PAGE_SESSION_KEY = "Session_UninstallApplicationWizard";

        /// <summary>セッションキー：選択アプリケーションリスト</summary>
        public static readonly string SESSION_SELECTAPPLICATIONLIST = "Session_SelectApplicationList";

        /// <summary>セッションキー：選択デバイスリスト</summary>
        public static readonly string SESSION_SELECTDEVICELIST = "Session_SelectDeviceList";

        /// <summary>セッションキー：選択デバイスグループリスト</summary>
        public static readonly string SESSION_SELECTDEVICEGROUPLIST = "Session_SelectDeviceGroupList";
        #endregion
        #endregion
    }

}
