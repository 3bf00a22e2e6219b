using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
    /// <summary>
    /// サービス固有定数クラス
    /// </summary>
    public sealed class Constants
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants()
        { }

        /// <summary>
        /// マニフェストファイルパス
        /// </summary>
        public static readonly string MANIFEST_PATH = "META-INF/MANIFEST.MF";

        /// <summary>
        /// 読み込みバイトサイズ
        /// </summary>
        public static readonly int READ_BYTE_SIZE = 8192;

        /// <summary>
        /// パッケージ種別（バンドルパッケージ）
        /// </summary>
        public static readonly string PACKAGETYPE_BUNDLE_PACKAGE = "bundle-package";

        /// <summary>
        /// パッケージ種別（ライセンスパッケージ）
        /// </summary>
        public static readonly string PACKAGETYPE_LICENSE_PACKAGE = "license-package";

        /// <summary>
        /// パッケージ処理種別
        /// </summary>
        public static readonly string PACKAGE_ORDER_TYPE = "install";

        /// <summary>
        /// オプション製品カテゴリ
        /// </summary>
        public static readonly string IROPTION_CATEGORY = "OptionProduct";

        /// <summary>
        /// パッケージ内マニフェストファイル検索キー
        /// </summary>
        public static readonly string PACKAGE_MANIFEST_SEARCHKEY = "*MANIFEST.MF";

        /// <summary>
        /// パッケージ内署名ファイル検索キー
        /// </summary>
        public static readonly string PACKAGE_CODESIGN_SEARCHKEY = "*SELNEVEL";

        /// <summary>
        /// パッケージ内インストールファイル検索キー
        /// </summary>
        public static readonly string PACKAGE_INSTALLFILE_SEARCHKEY = "*install.txt";

        /// <summary>
        /// パッケージ内ライセンスファイル検索キー
        /// </summary>
        public static readonly string PACKAGE_LICENSEFILE_SEARCHKEY = "*.lic";

        /// <summary>
        /// 拡張子（jar）
        /// </summary>
        public static readonly string EXTENSION_JAR = ".jar";

        /// <summary>
        /// 拡張子（lic）
        /// </summary>
        public static readonly string EXTENSION_LIC = ".lic";

        /// <summary>
        /// 拡張子（zip）
        /// </summary>
        public static readonly string EXTENSION_ZIP = ".zip";

        /// <summary>
        /// 拡張子（txt）
        /// </summary>
        public static readonly string EXTENSION_TXT = ".txt";

        /// <summary>
        /// 拡張子（xml）
        /// </summary>
        public static readonly string EXTENSION_XML = ".xml";

        /// <summary>
        /// 拡張子（dbg）
        /// </summary>
        public static readonly string EXTENSION_DBG = ".dbg";

        /// <summary>
        /// 拡張子（def）
        /// </summary>
        public static readonly string EXTENSION_DEF = ".def";

        /// <summary>
        /// ワイルドカード文字
        /// </summary>
        public static readonly string WILDSTR = "*";

        /// <summary>
        /// ','
        /// </summary>
        public static readonly char CHAR_COMMA = ',';

        /// <summary>
        /// ':'
        /// </summary>
        public static readonly char CHAR_KORON = ':';

        /// <summary>
        /// 一時フォルダ名ヘッダー部
        /// </summary>
        public static readonly String TEMPFOLDERHEAD = "DamUI_";

        /// <summary>
        /// 一時フォルダルートパス
        /// </summary>
        public static readonly String TEMPFOLDERPATH = @"365284AB\";

        /// <summary>
        /// 通知用XMLファイル名
        /// </summary>
        /// <remarks>
        /// 変更する場合は、その他のモジュールでの参照箇所も見直してください
        /// </remarks>
        public static readonly String INFOMATION_XML_FILE_NAME = "Valrotro.Dam.FileAccess.xml";

        public static readonly string SEARCH_PATH = "bin";

        /// <summary>
        /// デフォルト機種ID 
        /// 機種使用不可
        /// </summary>
        public static readonly long DEFAULT_MODEL_KEY = 0L;

        /// <summary>
        /// GUID作成フォーマット 
        /// </summary>
        public static readonly string GUID_CREATE_FORME = "N";

        /// <summary>
        /// アプリケーションエクスポートファイル名フォーマット
        /// </summary>
        public static readonly string EXPORT_FILENAME_FORMAT = "{0}-{1}";

        /// <summary>
        /// 起動不正検知設定ファイル名
        /// </summary>
        public static readonly string CLOSEDAPP_XML = "Valrotro.Dam.ClosedApplications.XML";

        /// <summary>
        /// 起動不正検知最大アプリケーション登録数
        /// </summary>
        public static readonly int MAX_APP_CNT = 100;

        /// <summary>
        /// EULA フォルダパス
        /// </summary>
        public static readonly string EULA_PATH = "EULA";

        /// <summary>
        /// EULA プロパティ(ラベル名)
        /// </summary>
        public static readonly string EULA_PROPERTY = "Property";
        /// <summary>
        /// MEAP-OPTフォルダ
        /// </summary>        
        public static readonly string MEAP_OPT_PATH = "MEAP-OPT";
        /// <summary>
        /// EULA 電子署名用 フォルダ名
        /// </summary>
        public static readonly string EULA_SIG = "EULASIG";
        /// <summary>
        /// OSGI-OPT フォルダパス
        /// </summary>
        public static readonly string OSGI_OPT_PATH = "OSGI-OPT";
        /// <summary>
        /// Plugin フォルダパス
        /// </summary>
        public static readonly string PLUGIN_FOLDER_PATH = "Plugin";
        /// <summary>
        /// DeviceApplicationManagement フォルダパス
        /// </summary>
        public static readonly string DAM_FOLDER_PATH = "DeviceApplicationManagement";
        /// <summary>
        /// 「Valrotro.Dam.cer」の存在確認
        /// </summary>
        public static readonly string CERT_FILEPATH = "Valrotro.Dam.cer";
        /// <summary>
        /// 署名の計算に使用するハッシュアルゴリズムの名前
        /// 案件によって、SHA1が投入される可能性が低い案件は、「SHA256」を設定。
        /// その他の案件は、「SHA1」を設定。
        /// </summary>
        public static readonly string VERIFY_HASH_ALGORITHM = "SHA256";
        /// <summary>
        /// '='
        /// </summary>
        public static readonly char CHAR_EQUALS = '=';

        /// <summary>
        /// 数値0（件数・位置の比較）
        /// </summary>
        public static readonly int IZERO = 0;

        /// <summary>
        /// 数値1
        /// </summary>
        public static readonly int ICONE = 1;

        /// <summary>
        /// 数値2
        /// </summary>
        public static readonly int ITWO = 2;

        /// <summary>
        /// 配列の先頭位置
        /// </summary>
        public static readonly int ICZERO = 0;
        /// <summary>
        /// Dir-Name setup
        /// </summary>
        public static readonly string EULA_DATA_PATH = "EULA/";        
        
        #region プリファレンス
        /// <summary>
        /// プリファレンスCSVファイルのカラム数
        /// </summary>
        public static readonly int PREFERENCE_CSV_COLUMN_LENGTH = 6;
        /// <summary>
        /// プリファレンスCSVが最低限もつ行数
        /// </summary>
        public static readonly int PREFERENCE_CSV_MIN_ROW_COUNT = 2;
        /// <summary>
        /// プリファレンスCSVが移行できる最大の行数
        /// </summary>
        public static readonly int PREFERENCE_CSV_MAX_ROW_COUNT = 6;
        /// <summary>
        /// プリファレンスCSVファイルの先頭文字列
        /// </summary>
        public static readonly String PREFERENCE_EXPORT_FILE_PREFIX = "User_Setting_Information_Set-";
        /// <summary>
        /// プリファレンスCSVファイル名
        /// </summary>
        /// <remarks>
        /// 変更する場合は、DataAccess.Modelとの参照設定を見直してください。
        /// </remarks>
        public static readonly String PREFERENCE_CSV_FILE_NAME = "User_Setting_Information_Set.csv";
        /// <summary>
        /// プリファレンスCSVファイルのヘッダ文字列（プリファレンスセット名）
        /// </summary>
        public static readonly String CSV_HEADER_PREFERENCESETNAME = "User Setting Information Set Name";
        /// <summary>
        /// プリファレンスCSVファイルのヘッダ文字列（コメント）
        /// </summary>
        public static readonly String CSV_HEADER_COMMENT = "Comment";
        /// <summary>
        /// プリファレンスCSVファイルのヘッダ文字列（アプリケーションID）
        /// </summary>
        public static readonly String CSV_HEADER_APPLICATIONID = "ApplicationID";
        /// <summary>
        /// プリファレンスCSVファイルのヘッダ文字列（アプリケーション名）
        /// </summary>
        public static readonly String CSV_HEADER_APPLICATIONNAME = "ApplicationName";
        /// <summary>
        /// プリファレンスCSVファイルのヘッダ文字列（プリファレンス名）
        /// </summary>
        public static readonly String CSV_HEADER_PREFERENCENAME = "User Setting Information Name";
        /// <summary>
        /// プリファレンスCSVファイルのヘッダ文字列（ファイル名）
        /// </summary>
        public static readonly String CSV_HEADER_FILENAME = "FileName";
        #endregion

        #region コンフィグレーション
        /// <summary>
        /// コンフィグレーションCSVファイルのカラム数
        /// </summary>
        public static readonly int CONFIGURATION_CSV_COLUMN_LENGTH = 5;
        /// <summary>
        /// コンフィグレーションCSVが最低限もつ行数
        /// </summary>
        public static readonly int CONFIGURATION_CSV_MIN_ROW_COUNT = 2;
        /// <summary>
        /// コンフィグレーションCSVが移行できる最大の行数
        /// </summary>
        public static readonly int CONFIGURATION_CSV_MAX_ROW_COUNT = 2;
        /// <summary>
        /// コンフィグレーションCSVファイルの先頭文字列
        /// </summary>
        public static readonly String CONFIGURATION_EXPORT_FILE_PREFIX = "MEAP_Application_Setting_Information";
        /// <summary>
        /// コンフィグレーションCSVファイル名
        /// </summary>
        /// <remarks>
        /// 変更する場合は、DataAccess.Modelとの参照設定を見直してください。
        /// </remarks>
        public static readonly String CONFIGURATION_CSV_FILE_NAME = "MEAP_Application_Setting_Information.csv";
        /// <summary>
        /// コンフィグレーションCSVファイルのヘッダ文字列（コンフィグレーションセット名）
        /// </summary>
        public static readonly String CSV_HEADER_CONFIGURATIONSETNAME = "MEAP Application Setting Information Name";
        #endregion
        #region バックアップ
        /// <summary>
        /// バックアップファイル名
        /// </summary>
        public static readonly String BACKUP_EXPORT_FILE_PREFIX = "Backup File";
        /// <summary>
        /// バックアップ時のプリファレンスファイル名
        /// </summary>
        public static readonly String BACKUP_EXPORT_PREFERENCEFILE_NAME = "User_Setting_Information";
        /// <summary>
        /// バックアップ時のコンフィグレーションファイル名
        /// </summary>
        public static readonly String BACKUP_EXPORT_CONFIGURATION_NAME = "MEAP_Application_Setting_Information";
        /// <summary>
        /// バックアップ時のLEA情報ファイル名
        /// </summary>
        public static readonly String BACKUP_EXPORT_LEA_NAME = "LEA_Information";
        /// <summary>
        /// 文字化時の日時フォーマットを決める文字列
        /// </summary>
        public static readonly string DATETIME_STRING_FORMAT = "yyyyMMddHHmmss";
        /// <summary>
        /// インポート対象ファイル数不正エラー用XMLファイル数）
        /// </summary>
        public static readonly int XML_FILE_IN_ZIP_NOTHING_COUNT = 0;
        /// <summary>
        /// インポート対象ファイル数不正エラー用XMLファイル数）
        /// </summary>
        public static readonly int XML_FILE_IN_ZIP_OVER_UPPER_COUNT = 3;
        /// <summary>
        /// コンフィグレーション一時ファイル名
        /// </summary>
        public static readonly string CONFIGURATION_TEMPFILENAME = "TmpConfiguration";
        /// <summary>
        /// プリファレンス一時ファイル名
        /// </summary>
        public static readonly string PREFERENCE_TEMPFILENAME = "TmpPreference";
        #endregion
        #region インストール済みアプリケーション一覧   
        /// <summary>
        /// インストール済みアプリケーション一覧情報生成用機種情報部分CSVカラム数
        /// </summary>
        public static readonly int INSTALLEDAPP_CSV_COLUMN_LENGTH_DEVICE = 4;
        /// <summary>
        /// インストール済みアプリケーション一覧情報生成用空白情報部分CSVカラム数
        /// </summary>
        public static readonly int INSTALLEDAPP_CSV_COLUMN_LENGTH_SPACE = 1;
        /// <summary>
        /// インストール済みアプリケーション一覧情報生成用アプリケーション情報部分CSVカラム数
        /// </summary>
        public static readonly int INSTALLEDAPP_CSV_COLUMN_LENGTH_APP = 7;
        /// <summary>
        /// インストール済みアプリケーション一覧情報生成用ネイティブアプリケーション有無情報部分CSVカラム数
        /// </summary>
        public static readonly int INSTALLEDAPP_CSV_COLUMN_LENGTH_NATIVE = 1;

        #endregion
        #region その他定数

        /// <summary>
        /// ユーザが見る時に日時を文字化するフォーマット（秒まで表示）
        /// </summary>
        public static readonly string STRING_DATETIME_TO_SECOND = "G";

        /// <summary>
        /// ユーザが見る時に日時を文字化するフォーマット（日まで表示）
        /// </summary>
        public static readonly string STRING_DATETIME_TO_DAY = "d";

        /// <summary>
        /// コレクションアドイン制限値 
        /// </summary>
        public static readonly int PARAM_LIMIT = 1500;

        /// <summary>
        /// コンフィグレーションXMLファイル Tag名prefix
        /// </summary>
        public static readonly string CONFIGURATION_TAGBEGIN = "<Configuration";
        /// <summary>
        /// プリファレンスXMLファイル Tag名prefix
        /// </summary>
        public static readonly string PREFERNCE_TAGBEGIN = "<Preference";
        /// <summary>
        /// プリファレンスXMLファイル SecurityLevelのTag名
        /// </summary>
        public static readonly string PREFERNCE_TAGNAME_SECURITYLEVEL = "SecurityLevel";
        /// <summary>
        /// プリファレンスXMLファイル PropertyValueのTag名
        /// </summary>
        public static readonly string PREFERNCE_TAGNAME_PROPERTYVALUE = "Value";
        /// <summary>
        /// プリファレンスXMLファイル PreferenceDataのTag名
        /// </summary>
        public static readonly string PREFERNCE_TAGNAME_PREFERENCEDATA = "PreferenceData";
        /// <summary>
        /// プリファレンスXMLファイル PreferenceEntryのTag名
        /// </summary>
        public static readonly string PREFERNCE_TAGNAME_PREFERENCEENTRY = "PreferenceEntry";
        public static readonly string CONFIGURATION_TAGNAME_CONFIGURATIONENTRY = "ConfigurationEntry";
        /// <summary>
        /// プリファレンスXMLファイル Seedのタブ名
        /// </summary>
        public static readonly string PREFERNCE_TAGNAME_SEED = "Seed";
        /// <summary>
        /// プリファレンスXMLファイル エンコードフラグの属性名
        /// </summary>
        public static readonly string PREFERNCE_ATTRIBUTENAME_ENCRIPTED = "encripted";
        /// <summary>
        /// Ture文字
        /// </summary>
        public static readonly string VALUE_TRUE = "true";
        /// <summary>
        /// パッケージライセンスの種類のS1
        /// </summary>
        public static readonly string LICENSETYPE_S1 = "S1";
        /// <summary>
        /// ライセンスアンインストールファイル名の接頭辞
        /// </summary>
        public static readonly string LICENSE_UNINSTALL_FILE_PREFIX = "Received_";
        #endregion

        public enum FileExtractValue
        {
            /// <summary>
            /// 成功
            /// </summary>
            Success,
            /// <summary>
            /// パスが長すぎる
            /// </summary>
            TooLongPath,
            /// <summary>
            /// 不正なデータ
            /// </summary>
            InvalidData,
            /// <summary>
            /// エラー
            /// </summary>
            Error
        }
    }
}
