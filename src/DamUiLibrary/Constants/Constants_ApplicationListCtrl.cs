/*
 * Collects the names and values shared by the application list grid and its pages. The enums cover
 * the row selector type, toolbar items, sort states, the name display style, error kinds and grid
 * columns. The fields cover control IDs, info page paths, ViewState keys, a command name and
 * Session keys. Several enums add members set equal to earlier members, so one number answers to
 * several names and code using either name behaves the same. Non-aliased members are numbered from
 * 0 in declaration order and all aliases follow them, so inserting or reordering a member
 * renumbers both. The class is sealed, has a private constructor and exposes only static members.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// アプリケーション一覧Control用の定数クラス
    /// </summary>
    public sealed class Constants_ApplicationListCtrl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_ApplicationListCtrl() { }

        #region enum

        /// <summary>
        /// ボタン表示種別
        /// </summary>
        public enum DisplayButtonType
        {
            /// <summary>
            /// RadioButton is 0, CheckBox 1 and NONE 2, and the seven aliases below resolve to
            /// these three values. For example, Enum.Parse with "TABLE" yields 1, which compares
            /// equal to CheckBox.
            /// </summary>
            RadioButton,
            CheckBox,
            // The pages name these columns, types and results in their own words too.
            NONE,
            /// <summary>
            /// CHECKED, CheckButton, TABLE, BUTTON_4, EnableSelect and ServiceMenu all equal
            /// CheckBox. A switch therefore cannot list two of them as separate cases, and ToString
            /// on the value 1 may print any of the seven names that share it.
            /// </summary>
            CHECKED = CheckBox,
            CheckButton = CheckBox,
            TABLE = CheckBox,
            BUTTON_4 = CheckBox,
            EnableSelect = CheckBox,
            ServiceMenu = CheckBox,
            /// <summary>
            /// Radio resolves to 0, and Ordinary resolves to 2, the value of NONE.
            /// </summary>
            Radio = RadioButton,
            Ordinary = NONE
        }

        /// <summary>
        /// Toolbar entries are numbered 0 to 14 in declaration order. SettingDataFileDelete (6)
        /// comes before SettingDataFileAdd (7), while Add (3) comes before Delete (5).
        /// </summary>
        public enum ToolbarItemType
        {
            Separator,
            SelectAll,
            ClearAll,
            Add,
            /// <summary>
            /// SettingFileAdd (4) is a separate value from SettingDataFileAdd (7); neither is an
            /// alias of the other.
            /// </summary>
            SettingFileAdd,
            Delete,
            SettingDataFileDelete,
            SettingDataFileAdd,
            // The pages name these columns, types and results in their own words too.
            BackupRestore,
            DefinitionFilePostProcessing,
            SortCondition,
            Search,
            AttributeItem,
            Affair,
            View,
            /// <summary>
            /// The upper-case aliases map to SEPARATOR 0, SELECTALL 1, CLEARALL 2, ADD 3, DELETE 5,
            /// SETTING_DATAFILE_ADD 7 and SETTING_DATAFILE_DELETE 6. The entries from BackupRestore
            /// (8) to View (14) have no alias.
            /// </summary>
            SEPARATOR = Separator,
            SELECTALL = SelectAll,
            CLEARALL = ClearAll,
            ADD = Add,
            DELETE = Delete,
            SETTING_DATAFILE_ADD = SettingDataFileAdd,
            SETTING_DATAFILE_DELETE = SettingDataFileDelete
        }

        /// <summary>
        /// HaveData is 0, NoData 1 and None 2. SettingDataFileSortValue repeats the same names and
        /// numbers, but it is a distinct type and needs a cast through int to convert.
        /// </summary>
        public enum AppFileSortValue
        {
            HaveData = 0,
            NoData,
            None        //異常値
        }

        public enum SettingDataFileSortValue
        {
            HaveData = 0,
            NoData,
            None        //異常値
        }

        /// <summary>
        /// LinkButton is 0, Label 1, AlwaysLongName 2 and INVALID 3. Clickable and NonClickable are
        /// aliases for 0 and 1, so a test for LinkButton also matches Clickable.
        /// </summary>
        public enum AppLicationNameType
        {
            LinkButton,
            Label,
            // The pages name these columns, types and results in their own words too.
            AlwaysLongName,
            INVALID,
            Clickable = LinkButton,
            NonClickable = Label
        }

        /// <summary>
        /// エラー種別
        /// </summary>
        public enum ErrorType
        {
            /// <summary>
            /// 制限数超え
            /// </summary>
            OverLimit = 0,
            
            /// <summary>
            /// 設定データ情報が存在する
            /// </summary>
            SettingDataFileExist = 1,
            /// <summary>
            /// アプリケーションIDが異なる
            /// </summary>
            NotSameAppID = 2,
            // The pages name these columns, types and results in their own words too.
            TOOMANY = OverLimit,
            /// <summary>
            /// MaxCountErr and ArchiveFileMaximumReached join TOOMANY as aliases of OverLimit (0).
            /// NoUpdateCsr and DataFileSettingsRead are aliases of SettingDataFileExist (1).
            /// NotSameAppID (2) has no alias.
            /// </summary>
            MaxCountErr = OverLimit,
            ArchiveFileMaximumReached = OverLimit,
            NoUpdateCsr = SettingDataFileExist,
            DataFileSettingsRead = SettingDataFileExist
            
        }

        /// <summary>
        /// Column values run from RadioButton 0 to FUNC_UPDATE_LICENSE 31 in declaration order. For
        /// example, ApplicationName is 2, Version 3, ApplicationID 4, AppType 5, WebURLSetting 9,
        /// ItemID 10 and Publisher 26.
        /// </summary>
        public enum dt_AppColumn
        {
            RadioButton,
            CheckBox,
            ApplicationName,
            Version,
            ApplicationID,
            AppType,
            Redistribution,
            SettingDataFile,
            AddDateTime,
            WebURLSetting,
            /// <summary>
            /// ItemID is 10 and DummyColum is 11, which puts UseGuidanceFlag at 12. Removing or
            /// inserting a member above this point shifts every later value and every alias tied to
            /// those values.
            /// </summary>
            ItemID,
            // The pages name these columns, types and results in their own words too.
            DummyColum,
            UseGuidanceFlag,
            na_uf_appICON,
            na_appCompatibleMODELLIST,
            na_appCommentDISPLAY,
            na_verKindNAME,
            _AppIcon,
            _Language,
            _DeviceName,
            AprosNo,
            Charactor,
            Relation,
            Status,
            AppCategory,
            CertStatus,
            Publisher,
            iScan_Ver,
            Vendor,
            Comment,
            FUNC_DEVICE_APP,
            FUNC_UPDATE_LICENSE,
            /// <summary>
            /// Every member from here on is an alias. AppID and na_appKeyVALUE equal ApplicationID
            /// (4). AppName, APPLICATION_NAME, _AppName, na_appNAME and Application equal
            /// ApplicationName (2). VERSION, _Version and na_appVERSION equal Version (3).
            /// na_appKindNAME equals AppType (5), na_appServletUrl equals WebURLSetting (9) and
            /// PUBLISHER equals Publisher (26).
            /// </summary>
            AppID = ApplicationID,
            AppName = ApplicationName,
            APPLICATION_NAME = ApplicationName,
            _AppName = ApplicationName,
            na_appNAME = ApplicationName,
            Application = ApplicationName,
            VERSION = Version,
            _Version = Version,
            na_appVERSION = Version,
            na_appKeyVALUE = ApplicationID,
            na_appKindNAME = AppType,
            na_appServletUrl = WebURLSetting,
            PUBLISHER = Publisher
        }

        #endregion

        #region 定数

        /// <summary>
        /// Web直起動的中可能 1
        /// </summary>
        public static readonly string WEBURL_ENABLE = "1";
        /// <summary>
        /// Web直起動的中不可能 0
        /// </summary>
        public static readonly string WEBURL_DISABLE = "0";
        /// <summary>
        /// 端末設定initialize判定文字列
        /// </summary>
        public static readonly string STRING_COMMAND_NAME_INITSETTINGEDIT = "InitSettingEdit";

        /// <summary>
        /// アプリケーション名
        /// </summary>
        public static readonly string asp_lnbApplicationNameHeader = "asp_lnbApplicationNameHeader";

        /// <summary>
        /// Each unsummarised asp_ field here holds a string equal to its own field name.
        /// asp_lnbApplicationNameHeader, asp_lnbApplicationIDHeader and asp_lnbAppTypeHeader carry
        /// the same text as the fields of those names in Constants_AppPrefConfSelect.
        /// </summary>
        public static readonly string asp_lnbVersionHeader = "asp_lnbVersionHeader";

        public static readonly string asp_lnbAppTypeHeader = "asp_lnbAppTypeHeader";

        public static readonly string asp_lnbApplicationIDHeader = "asp_lnbApplicationIDHeader";

        public static readonly string asp_lnbLicenseHeader = "asp_lnbLicenseHeader";

        public static readonly string asp_lnbRedistributionHeader = "asp_lnbRedistributionHeader";

        public static readonly string asp_lnbSettingDataFileHeader = "asp_lnbSettingDataFileHeader";

        public static readonly string asp_lnbAddDateTimeHeader = "asp_lnbAddDateTimeHeader";

        public static readonly string asp_lnbPreferenceHeader = "asp_lnbPreferenceHeader";

        public static readonly string asp_lnbConfigurationHeader = "asp_lnbConfigurationHeader";

        public static readonly string asp_lnbServletUrl = "asp_lnbServletUrl";

        /// <summary>
        /// Same text as Constants_ServletUrlDeviceListCtrl.ASP_LBLSERVLETURL_HEADER.
        /// </summary>
        public static readonly string asp_lblServletUrl_Header = "asp_lblServletUrl_Header";

        public static readonly string asp_lblItemID = "asp_lblItemID";

        public static readonly string asp_lblAppTypeFlag = "asp_lblAppTypeFlag";

        public static readonly string asp_lblArchiveName = "asp_lblArchiveName";

        public static readonly string asp_lblEnableWebUrlFlg = "asp_lblEnableWebUrlFlg";

        /// <summary>
        /// アプリケーション名
        /// </summary>
        public static readonly string asp_lnbApplicationName = "asp_lnbApplicationName";

        /// <summary>
        /// アプリケーション名(LinkButton以外)
        /// </summary>
        public static readonly string asp_lblApplicationName = "asp_lblApplicationName";

        /// <summary>
        /// asp_lblVersion and asp_lblApplicationID hold the same text as the fields of the same
        /// names in Constants_SettingDataFileApplicationListCtrl.
        /// </summary>
        public static readonly string asp_lblVersion = "asp_lblVersion";

        public static readonly string asp_lblApplicationID = "asp_lblApplicationID";

        public static readonly string asp_lblPreference = "asp_lblPreference";

        public static readonly string asp_lblConfiguration = "asp_lblConfiguration";


        /// <summary>
        /// ラジオボタン ▲アプリケーションタブ
        /// </summary>
        public static readonly string asp_rdbButton = "asp_rdbButton";

        /// <summary>
        /// チェックボックス ▲アプリケーションタブ
        /// </summary>
        public static readonly string asp_chbButton = "asp_chbButton";
        #endregion


        /// <summary>
        /// Site-relative path to the application info page. The string is identical to
        /// Constants_SettingDataFileApplicationListCtrl.url_DamApplicationInfoPage.
        /// </summary>
        public static readonly string url_DamApplicationInfoPage =
           "/Plugin/DeviceApplicationManagement/InformationPages/DamApplicationInfoPage.aspx";

        /// <summary>
        /// Same folder as url_DamApplicationInfoPage; only the page file name differs.
        /// </summary>
        public static readonly string url_DamApplicationPackageInfoPage =
            "/Plugin/DeviceApplicationManagement/InformationPages/DamApplicationPackageInfoPage.aspx";


        /// <summary>
        /// ラジオボタン・チェックボックス判定用Viewstateキー。Gridの表示を制御する。
        /// </summary>
        public static readonly string viewstate_DisplayButtonType = "viewstate_DisplayButtonType";

        /// <summary>
        /// ViewStateユーザーコントロールクラス名を保存する場合のキー
        /// </summary>
        public static readonly string viewstate_GridViewType = "viewstate_GridViewType";

        /// <summary>
        /// アプリケーションライセンスのViewstateキー bool
        /// </summary>
        public static readonly string viewstate_ViewLicenseColumn = "viewstate_ViewLicenseColumn";

        public static readonly string viewstate_VisibleColumnList = "viewstate_VisibleColumnList";

        /// <summary>
        /// ページング使用可否のキー
        /// </summary>
        public static readonly string viewstate_VisiblePaging = "viewstate_VisiblePaging";

        /// <summary>
        /// Visible ToolBar
        /// </summary>
        public static readonly string VIEWSTATE_VISIBLE_TOOLBAR =
            "viewstate_VisibleToolBar";

        /// <summary>
        /// Key text is "viewstate_ToolbarItemList".
        /// Constants_AuthDeviceListCtrl.VIEWSTATE_TOOLBARITEMLIST uses "ViewState_ToolBarItemList",
        /// which differs in letter case, so an ordinal string comparison treats the two as separate
        /// keys.
        /// </summary>
        public static readonly string VIEWSTATE_TOOLBAR_ITEM_LIST =
            "viewstate_ToolbarItemList";

        /// <summary>
        /// アプリケーションインポート時にタスク登録で使用するリストのキー
        /// </summary>
        public static readonly string VIEWSTATE_IMPORT_APPLIST =
            "viewstate_importAppList";

        /// <summary>
        /// アプリケーションパッケージインポート時にタスク登録で使用するリストのキー
        /// </summary>
        public static readonly string VIEWSTATE_IMPORT_APPPACKAGELIST =
            "viewstate_importAppPackageList";

        /// <summary>
        /// 画面に表示するアプリケーションタイプのキー
        /// </summary>
        public static readonly string VIEWSTATE_SELECT_APPLICATIONTYPE =
            "viewstate_selectApplicationType";

        /// <summary>
        /// 表示アプリケーションリストタイプ(アプリケーション一括設定機能やアプリケーションアンインストールなどを区別するため) 隠しフィールドに食わせる形で使用(リロード時に必要)
        /// </summary>
        public static readonly string VIEWSTATE_SELECT_APPLICATIONLISTTYPE =
            "viewstate_selectApplicationListType";

        /// <summary>
        /// 選択アプリケーションのデバイスIDリストのキー
        /// キー=アプリケーションID　値=デバイスIDのTable
        /// </summary>
        public static readonly string VIEWSTATE_SELECT_APPLICATIONDEVICEIDLIST =
            "viewstate_selectApplicationDeviceIDList";

        /// <summary>
        /// インポートXMLファイルからのアプリケーションIDリストのキー
        /// </summary>
        public static readonly string VIEWSTATE_XMLFILE_APPLICATIONIDLIST =
            "viewstate_xmlfile_applicationidlist";

        /// <summary>
        /// アプリケーション数チェック結果
        /// </summary>
        public static readonly string VIEWSTATE_APPLICATIONCOUNTCHECK_RESULT =
            "viewstate_applicationcountcheck_result";

        /// <summary>
        /// newタスクの判定
        /// </summary>
        public static readonly string VIEWSTATE_ISNEWTASK =
            "viewstate_isNewTask";

        public static readonly string VIEWSTATE_APPLICATIONNAMECONTROL =
            "viewstate_ApplicationNameControl";

        /// <summary>
        /// 設定データが登録されていたアプリケーションリストのキー
        /// </summary>
        public static readonly string VIEWSTATE_ADDSETTINGDATAFILEAPPLICATIONLIST =
            "viewstate_addSettingdataFileApplicationList";

        /// <summary>
        /// エラー情報リストのキー
        /// </summary>
        public static readonly string VIEWSTATE_ERRORTYPELIST =
            "viewstate_ErrorTypeList";

        /// <summary>
        /// 直接起動
        /// </summary>
        public static readonly string Command_SetServletUrl = "SetServletUrl";

        /// <summary>
        /// Sessionキー
        /// </summary>
        public static readonly string PAGE_SESSION_KEY = "Constants_ApplicationListCtrl";

        /// <summary>
        /// ApplicationIDの暗号化IDキー
        /// </summary>
        public static readonly string SESSION_ENCRYPTION_ID_TABLE = "EncryptionIdTable";

    }
}
