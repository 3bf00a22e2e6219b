/*
 * Defines the update-license wizard's view-state key for its run mode and the session keys for its
 * own state and for the selected applications, devices and licenses. It also holds what is handed
 * to the device selection control: the session ID it uses and its app-relative path. ASP.NET
 * resolves the "~" in that path against the application root. The application and device list keys
 * match those of the other wizards, so these session entries are shared.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    # region Constants_UpdateLicense
    /// <summary>
    /// UpdateLicenseで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_UpdateLicenseWizard
    {
        #region 定数
        #region ビューステート
        /// <summary>ビューステートキー：実行モード</summary>
        public static readonly string VIEWSTATE_TASKMODE = "Constants_UpdateLicenseWizard_ViewState_TaskMode";
        #endregion
        #region DeviceSelectに渡す
        /// <summary>DeviceSelectのセッションIDに渡す</summary>
        public static readonly string TARGETDEVICE_SESSIONID = "DeviceSelect_Target";
        /// <summary>DeviceSelectControlのパス</summary>
        public static readonly string PATH_DEVICESELECT_CONTROL = "~/Component/DeviceSelect.ascx";
        #endregion
        #region セッションキー
        /// <summary>セッションキー</summary>
        public static readonly string PAGE_SESSION_KEY = "Session_UpdateLicenseWizard";
        /// <summary>セッションキー：選択アプリケーションリスト</summary>
        public static readonly string SESSION_SELECTAPPLICATIONLIST = "Session_SelectApplicationList";

        /// <summary>セッションキー：選択デバイスリスト</summary>
        public static readonly string SESSION_SELECTDEVICELIST = "Session_SelectDeviceList";
        /// <summary>セッションキー：選択ライセンスリスト</summary>
        public static readonly string SESSION_SELECTLICENSETABLE = "Session_SelectLicenseTable";
        /// <summary>セッションキー：ライセンスSelectCtrlで選択されたライセンスリスト</summary>
        public static readonly string SESSION_LICENSECHECKLIST = "Session_LicenseCheckList";
        #endregion
        #endregion

        #region コンストラクタ
        /// <summary>
        /// The private, sole constructor prevents instances; the class exists only for its static
        /// members.
        /// </summary>
        private Constants_UpdateLicenseWizard()
        {
        }
        #endregion
    }
    #endregion
}
