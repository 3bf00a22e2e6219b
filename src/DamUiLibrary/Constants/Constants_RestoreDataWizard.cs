namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// RestoreDataWizardで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_RestoreDataWizard
    {
        #region ==================== コンストラクタ ====================
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_RestoreDataWizard()
        {
        }
        #endregion

        #region ==================== 定数 ====================
        /// <summary>ビューステートキー：実行モード</summary>
        public static readonly string VIEWSTATE_TASKMODE = "Constants_RestoreDataWizard_ViewState_TaskMode";

        /// <summary>セッションキー</summary>
        public static readonly string PAGE_SESSION_KEY = "Session_RestoreDataWizard";

        /// <summary>セッションキー：選択デバイスリスト</summary>
        public static readonly string SESSION_SELECTDEVICEINFO = "Session_SelectDeviceInfo";

        /// <summary>セッションキー：選択バックアップ情報</summary>
        public static readonly string SESSION_SELECTBACKUPINFO = "Session_SelectBackupInfo";

        //============================================================
        //***************  DataSetに定義されているID  ****************
        //============================================================
        #region DataSet ID
        /// <summary>ValidationメッセージのカラムID</summary>
        public static readonly string COLUMN_VALIDATION_ERRORMESSAGE = "ErrorMessage";
        #endregion
        #endregion
    }
}
