/*
 * Defines the view-state key for the start-application wizard's run mode and the session keys for
 * its own state and for the selected applications, devices and device groups. The three selection
 * keys are the same strings used by the stop and uninstall wizards, so all of them read and write
 * the same session entries.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// StartApplicationWizardで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_StartApplicationWizard
    {
        #region コンストラクタ
        /// <summary>
        /// The only constructor is private, so no instance can be made outside the class and its
        /// static members are used directly.
        /// </summary>
        private Constants_StartApplicationWizard()
        {
        }
        #endregion
        #region 定数
        #region ビューステート
        /// <summary>ビューステートキー：実行モード</summary>
        public static readonly string VIEWSTATE_TASKMODE = "Constants_StartApplicationWizard_ViewState_TaskMode";

        #endregion

        #region セッションキー
        /// <summary>セッションキー</summary>
        public static readonly string PAGE_SESSION_KEY = "Session_StartApplicationWizard";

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
