namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// アプリケーション一覧画面用の定数クラス
    /// </summary>
    public sealed class Constants_ApplicationListPage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_ApplicationListPage() { }

        #region enum

        /// <summary>
        /// 取得した設定データの扱い方
        /// </summary>
        public enum SettingDataSubmitType
        {
            /// <summary>
            /// 設定データ情報をインポートする
            /// </summary>
            ImportSettingDataFile = 0,
            /// <summary>
            /// 既存する設定データ情報をそのまま使用する
            /// </summary>
            ExistSettingDataFile,
            /// <summary>
            /// 記録する設定データ情報がない場合
            /// </summary>
            None,
            // The pages name these columns, types and results in their own words too.
            ERROR,
            Edit = ExistSettingDataFile,
            FILEIMPORT = ImportSettingDataFile,
            LISTSELECT = ExistSettingDataFile,
            Noop = None
        }

        /// <summary>
        /// 取得した設定データの扱い方
        /// </summary>
        public enum SettingFileDelete
        {
            /// <summary>
            /// All is 0, then Preference 1, Configuration 2 and None 3; stored values depend on
            /// this order.
            /// </summary>
            All = 0,
            Preference,
            Configuration,
            None
        }

        #endregion
        #region 定数

        #region ViewState用

        /// <summary>
        /// アプリケーションインポートページの結果XMLファイルパス格納用のキー
        /// </summary>
        public static readonly string VIEWSTATE_IMPORT_RESULT =
            "viewstate_importResult";

        /// <summary>
        /// アプリケーションインポートページの追加件数格納用のキー
        /// </summary>
        public static readonly string VIEWSTATE_IMPORT_COUNT =
            "viewstate_importCount";

        /// <summary>
        /// 設定データを削除するアプリケーションリストのキー
        /// </summary>
        public static readonly string VIEWSTATE_DELSETTINGFILEAPPLICATIONLIST =
            "viewstate_delSettingFileApplicationList";


        #endregion

        #endregion
    }

}
