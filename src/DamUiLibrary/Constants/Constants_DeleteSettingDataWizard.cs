namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// 設定データ削除ウィザードクラス用の定数管理クラス
    /// </summary>
    public sealed class Constants_DeleteSettingDataWizard
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_DeleteSettingDataWizard() { }

        #region 定数

        /// <summary>
        /// View State保管用キー：対象画面リスト
        /// </summary>
        public static readonly string VIEWSTATE_TASKMODE =
            "Constants_DeleteSettingWizard_ViewState_TaskMode";

        #endregion


        #region Session用定数

        /// <summary>
        /// Session保管用キー：Constants_DeleteSettingDataWizardクラス
        /// </summary>
        public static readonly string PAGE_SESSION_KEY = "Constants_DeleteSettingWizard";

        /// <summary>
        /// Session保管用キー：選択デバイスIDリスト
        /// </summary>
        public static readonly string SESSION_SELECTDEVICELIST = "Session_SelectDeviceList";

        /// <summary>
        /// Session保管用キー：選択グループIDリスト
        /// </summary>
        public static readonly string SESSION_SELECTDEVICEGROUPLIST = "Session_SelectGroupList";

        /// <summary>
        /// Session保管用キー：各アプリケーションのプリファレンス情報・コンフィグ情報リスト
        /// </summary>
        public static readonly string SESSION_SELECTAPPLICATIONLIST = "Session_SelectApplicationList";

        /// <summary>
        /// Session保管用キー：アプリケーション情報入力画面対象
        /// </summary>
        public static readonly string SESSION_APPSELECTTARGET = "Session_AppSelectTarget";

        /// <summary>
        /// セッション保管用キー：保存対象
        /// </summary>
        public static readonly string SESSION_BACKUPTARGET =
            "Session_BackupTarget";
        #endregion
    }
}
