namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// 設定データ管理ー設定データ取得コントロールの定数を定義するクラス
    /// </summary>
    public sealed class Constants_BackupExportCtrl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_BackupExportCtrl() 
        {
        }

        /// <summary>
        /// パスコード
        /// </summary>
        public static readonly string VIEWSTATE_PASSCODE = "viewstate_PassCode";

        /// <summary>
        /// バックアップスファイル
        /// </summary>
        public static readonly string VIEWSTATE_BACKUPFILE = "viewstate_BackupFile";

        /// <summary>
        /// HTMLコントロールの属性データ名
        /// </summary>
        public static readonly string HTML_ATTRIBUTES_VALUE
            = "value";

        /// <summary>
        /// カラム名：validationのエラーメッセージ
        /// </summary>
        public static readonly string COLUMN_VALIDATION_ERRORMESSAGE
            = "ErrorMessage";



    }
}
