namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// 設定データ配信ウィザードクラス用の定数管理クラス
    /// </summary>
    public sealed class Constants_DistributeSettingDataWizard
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_DistributeSettingDataWizard() { }

        #region 定数

        /// <summary>
        /// View State保管用キー：対象画面リスト
        /// </summary>
        public static readonly string VIEWSTATE_TASKMODE =
            "Constants_DistributeSettingDataWizard_ViewState_TaskMode";

        /// <summary>
        /// View State保管用キー：選択バックアップID
        /// </summary>
        public static readonly string VIEWSTATE_OLDBACKUPID =
            "Constants_DistributeSettingDataWizard_ViewState_OldBackupId";

        #endregion


        #region Session用定数

        /// <summary>
        /// Session保管用キー：Constants_DistributeSettingDataWizardクラス
        /// </summary>
        public static readonly string PAGE_SESSION_KEY = "Session_DistributeSettingDataWizard";

        /// <summary>
        /// Session保管用キー：選択デバイスIDリスト
        /// </summary>
        public static readonly string SESSION_SELECTDEVICELIST = "Session_SelectDeviceList";

        /// <summary>
        /// Session保管用キー：選択グループIDリスト
        /// </summary>
        public static readonly string SESSION_SELECTDEVICEGROUPLIST = "Session_SelectGroupList";

        /// <summary>
        /// Session保管用キー：選択設定データ情報
        /// </summary>
        public static readonly string SESSION_SELECTBACKUPINFO = "Session_SelectBackupInfo";

        /// <summary>
        /// Session保管用キー：配信情報情報
        /// </summary>
        public static readonly string SESSION_SELECTDISTRIBUTETYPE = "Session_SelectDistributeType";

        /// <summary>
        /// Session保管用キー：選択データ情報
        /// </summary>
        public static readonly string SESSION_SELECTBACKUPTYPE = "Session_SelectBackupType";

        /// <summary>
        /// Session保管用キー：配信対象時、コンフィギュレーションにあるアプリケーションIDリスト
        /// </summary>
        public static readonly string SESSION_SELECTCONFAPPIDLIST = "Session_SelectConfAppIDlist";

        /// <summary>
        /// Session保管用キー：配信対象時、プリファレンスにあるアプリケーションIDリスト
        /// </summary>
        public static readonly string SESSION_SELECTPREFAPPIDLIST = "Session_SelectPrefAppIDlist";

        /// <summary>
        /// Session保管用キー：アプリケーションコンポーネント起動情報
        /// </summary>
        public static readonly string SESSION_APPTARGETTYPE = "Session_AppTargetType";

        /// <summary>
        /// 各アプリケーションのプリファレンス、コンフィグ情報リスト　<br></br>
        /// (Key = アプリケーションのアイテムID、Value = String型(プリファレンス情報もしくはコンフィグ情報))<br></br>
        /// </summary>
        public static readonly string SESSION_DISPAPPINFOLIST = "Session_DispAppInfoList";

        #endregion
    }
}
