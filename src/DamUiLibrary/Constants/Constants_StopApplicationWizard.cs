/*
 * Defines the view-state key for the stop-application wizard's run mode and the session keys for
 * its own state and for the selected applications, devices and device groups. The selection keys
 * match the strings in the start and uninstall wizards, so these wizards share those session
 * entries.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// StopApplicationWizardで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_StopApplicationWizard
    {
        #region コンストラクタ
        /// <summary>
        /// The only constructor is private, which blocks instances from outside the class; callers
        /// use the static members through the type name.
        /// </summary>
        private Constants_StopApplicationWizard()
        {
        }
        #endregion
        #region 定数
        #region ビューステート
        /// <summary>ビューステートキー：実行モード</summary>
        public static readonly string VIEWSTATE_TASKMODE = "Constants_StopApplicationWizard_ViewState_TaskMode";

        #endregion

        #region セッションキー
        /// <summary>セッションキー</summary>
        public static readonly string PAGE_SESSION_KEY = "Session_StopApplicationWizard";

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
