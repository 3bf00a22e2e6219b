/*
 * Holds only public string constants and no logic. Two of them name an assembly and a resource
 * base name. Every other constant supplies the key string for one localized entry, grouped by
 * #region under the screen, task flow, mail body or error family it belongs to. Nothing here reads
 * resources, keeps state or needs calls in a set order; code elsewhere passes a constant wherever
 * a key is expected. Because they are const, each value is compiled into every assembly that
 * references it, so a caller sees a changed value only after it is rebuilt. The value, not the
 * constant name, is the key text, so a changed value no longer matches an entry still stored under
 * the old text.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource
{
    /// <summary>
    /// 多言語リソース
    /// </summary>
    public static class DamL10nResource
    {
        /// <summary>アセンブリ名</summary>
        public const string ASSEMBLY_NAME = "Cmcp.Dam.Resource";

        /// <summary>リソース名</summary>
        public const string RESOURCE_NAME = "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource";

        #region メニュー情報
        /// <summary>
        /// プラグイン名
        /// </summary>
        public const string RES_PLUGIN_NAME = "plugin_name";

        /// <summary>デバイスアプリケーション管理名</summary>
        public const string RES_MENU_DAM_NAME = "menu_dam_name";

        /// <summary>アプリケーションライブラリ管理名</summary>
        public const string RES_MENU_APP_LIB_NAME = "menu_app_lib_name";

        /// <summary>アプリケーション管理名</summary>
        public const string RES_MENU_APP_LIST_NAME = "menu_app_list_name";

        /// <summary>ライセンス管理名</summary>
        public const string RES_MENU_LIC_LIST_NAME = "menu_lic_list_name";

        /// <summary>アプリケーション編集名</summary>
        public const string RES_MENU_APP_EDIT_NAME = "menu_app_edit_name";

        /// <summary>アプリケーションインストール名</summary>
        public const string RES_MENU_INSTALL_NAME = "menu_install_name";

        /// <summary>アプリケーションアンインストール名</summary>
        public const string RES_MENU_UNINSTALL_NAME = "menu_uninstall_name";

        /// <summary>アプリケーション更新名</summary>
        public const string RES_MENU_UPDATE_NAME = "menu_update_name";

        /// <summary>アプリケーションメンテナンス名</summary>
        public const string RES_MENU_APP_MAINTENANCE_NAME = "menu_app_maintenance_name";

        /// <summary>アプリケーション起動名</summary>
        public const string RES_MENU_START_NAME = "menu_start_name";

        /// <summary>アプリケーション停止名</summary>
        public const string RES_MENU_STOP_NAME = "menu_stop_name";

        /// <summary>設定機能管理名</summary>
        public const string RES_MENU_SETDATA_MGMT_NAME = "menu_setdata_mgmt_name";

        /// <summary>バックアップ管理名</summary>
        public const string RES_MENU_BACKUP_MGMT_NAME = "menu_backup_mgmt_name";

        /// <summary>ファイル編集名</summary>
        public const string RES_MENU_SETDATA_EDIT_NAME = "menu_setdata_edit_name";

        /// <summary>ファイル取得名</summary>
        public const string RES_MENU_RET_BACKUP_NAME = "menu_ret_backup_name";

        /// <summary>ファイル配信名</summary>
        public const string RES_MENU_DIST_SETTING_NAME = "menu_dist_setting_name";

        /// <summary>設定削除名</summary>
        public const string RES_MENU_DEL_SETTING_NAME = "menu_del_setting_name";

        /// <summary>機器情報管理名</summary>
        public const string RES_MENU_DEVINFO_MGMT_NAME = "menu_devinfo_mgmt_name";

        /// <summary>機器リスト名</summary>
        public const string RES_MENU_DEV_LIST_NAME = "menu_dev_list_name";

        /// <summary>認証機器一覧名</summary>
        public const string RES_MENU_WLS_AUTH_LIST_NAME = "menu_wls_auth_list_name";

        /// <summary>タスク登録名</summary>
        public const string RES_MENU_REG_TASK_NAME = "menu_reg_task_name";

        /// <summary>タスク実行状況管理名</summary>
        public const string RES_MENU_EXECUTE_TASK_NAME = "menu_execute_task_name";

        /// <summary>デバイスアプリケーション管理説明文</summary>
        public const string RES_MENU_DAM_DESCRIPTION = "menu_dam_description";

        /// <summary>アプリケーションライブラリ管理説明文</summary>
        public const string RES_MENU_APP_LIB_DESCRIPTION = "menu_app_lib_description";

        /// <summary>アプリケーション管理説明文</summary>
        public const string RES_MENU_APP_LIST_DESCRIPTION = "menu_app_list_description";

        /// <summary>ライセンス管理説明文</summary>
        public const string RES_MENU_LIC_LIST_DESCRIPTION = "menu_lic_list_description";

        /// <summary>アプリケーション編集説明文</summary>
        public const string RES_MENU_APP_EDIT_DESCRIPTION = "menu_app_edit_description";

        /// <summary>アプリケーションインストール説明文</summary>
        public const string RES_MENU_INSTALL_DESCRIPTION = "menu_install_description";

        /// <summary>アプリケーションアンインストール説明文</summary>
        public const string RES_MENU_UNINSTALL_DESCRIPTION = "menu_uninstall_description";

        /// <summary>アプリケーションを更新説明文</summary>
        public const string RES_MENU_UPDATE_DESCRIPTION = "menu_update_description";

        /// <summary>アプリケーションメンテナンス説明文</summary>
        public const string RES_MENU_APP_MAINTENANCE_DESCRIPTION = "menu_app_maintenance_description";

        /// <summary>アプリケーション起動説明文</summary>
        public const string RES_MENU_START_DESCRIPTION = "menu_start_description";

        /// <summary>アプリケーション停止説明文</summary>
        public const string RES_MENU_STOP_DESCRIPTION = "menu_stop_description";

        /// <summary>設定機能管理説明文</summary>
        public const string RES_MENU_SETDATA_MGMT_DESCRIPTION = "menu_setdata_mgmt_description";

        /// <summary>バックアップ管理説明文</summary>
        public const string RES_MENU_BACKUP_MGMT_DESCRIPTION = "menu_backup_mgmt_description";

        /// <summary>ファイル編集説明文</summary>
        public const string RES_MENU_SETDATA_EDIT_DESCRIPTION = "menu_setdata_edit_description";

        /// <summary>ファイル取得説明文</summary>
        public const string RES_MENU_RET_BACKUP_DESCRIPTION = "menu_ret_backup_description";

        /// <summary>ファイル配信説明文</summary>
        public const string RES_MENU_DIST_SETTING_DESCRIPTION = "menu_dist_setting_description";

        /// <summary>設定削除説明文</summary>
        public const string RES_MENU_DEL_SETTING_DESCRIPTION = "menu_del_setting_description";

        /// <summary>機器情報管理説明文</summary>
        public const string RES_MENU_DEVINFO_MGMT_DESCRIPTION = "menu_devinfo_mgmt_description";

        /// <summary>機器リスト説明文</summary>
        public const string RES_MENU_DEV_LIST_DESCRIPTION = "menu_dev_list_description";

        /// <summary>認証機器一覧説明文</summary>
        public const string RES_MENU_WLS_AUTH_LIST_DESCRIPTION = "menu_wls_auth_list_description";

        /// <summary>タスク登録説明文</summary>
        public const string RES_MENU_REG_TASK_DESCRIPTION = "menu_reg_task_description";

        /// <summary>タスク実行状況説明文</summary>
        public const string RES_MENU_EXECUTE_TASK_DESCRIPTION = "menu_execute_task_description";
        #endregion

        #region アプリケーション管理
        #region アプリケーションリスト画面
        /// <summary>
        /// タイトル
        /// </summary>
        public const string RES_APPLICATIONLIST_ASP_LBLTITLE = "ApplicationList_asp_lblTitle";

        /// <summary>
        /// ガイダンス
        /// </summary>
        public const string RES_APPLICATIONLIST_ASP_LBLGUIDANCE_NO
            = "ApplicationList_asp_lblGuidance_No";

        /// <summary>
        /// アプリケーションファイルを登録してください
        /// </summary>
        public const string RES_APPLICATIONLIST_ASP_LBLGUIDANCE
            = "ApplicationList_asp_lblGuidance";

        /// <summary>
        /// 表形式ボタンタイトル
        /// </summary>
        public const string RES_APPLICATIONLIST_GRIDVIEW_TITLE_ALL = "ApplicationList_GridView_Title_All";

        /// <summary>アプリケーション削除、設定情報削除ボタン情報</summary>
        public const string RES_TOOLBAR_APPLICATION_DELETE = "ToolBar_Application_Delete";
        /// <summary>
        /// Key for the toolbar entry that removes the setting-data file registered with an
        /// application. The summary just above names both the delete button and this setting-data
        /// delete button, but an XML doc comment binds only to the member that follows it, so this
        /// constant has no summary of its own. The confirm-dialog keys
        /// RES_TOOLBAR_SETTINGDATAFILEDELETE_CONFIRMTEXT_SINGLE and _MULTI further down have
        /// summaries about deleting setting-data files; they take an application name or a count as
        /// argument 0.
        /// </summary>
        public const string RES_TOOLBAR_APPLICATION_DELETESETTINGDATA = "ToolBar_Application_DeleteSettingData";
        /// <summary>
        /// Key for the toolbar entry that adds applications, declared without a summary. Its value
        /// shares the Add wording with the AddApplicationFile_ keys in the file selection region
        /// below. The limit message RES_APPLICATIONLIST_ERRORMSG_ADDCOUNTMAX in the error region
        /// takes the maximum registration count as argument 0.
        /// </summary>
        public const string RES_TOOLBAR_APPLICATION_ADD = "ToolBar_Application_Add";
        /// <summary>
        /// Key for the toolbar entry that adds a setting-data file. The AddSettingDataFile_ keys in
        /// the registration region below share its wording, including two radio-button keys: one
        /// for a new registration from a file and one for choosing target applications from a list.
        /// RES_SETTINGDATAFILEAPPLIST_SELECTEDAPP_NODATA is the key whose summary covers the case
        /// where zero applications are selected.
        /// </summary>
        public const string RES_TOOLBAR_APPLICATION_ADDSETTINGDATA = "ToolBar_Application_AddSettingData";
        /// <summary>
        /// Key placed among the toolbar constants but with a value that starts with TopicPath_
        /// rather than ToolBar_. No other key in this class uses that prefix, so scanning the
        /// values for ToolBar_ entries will miss it even though it belongs to this group. Its
        /// wording refers to associating a definition file, and it has no summary.
        /// </summary>
        public const string RES_TOPICPATH_ASSOCIATEDEFINITIONFILE = "TopicPath_AssociateDefinitionFile";

        /// <summary>アプリケーション名</summary>
        public const string RES_APPLICATIONLIST_ASP_LNBAPPLICATIONNAMEHEADER
            = "ApplicationList_asp_lnbApplicationNameHeader";

        /// <summary>アプリケーションID</summary>
        public const string RES_APPLICATIONLIST_ASP_LNBAPPLICATIONIDHEADER
            = "ApplicationList_asp_lnbApplicationIDHeader";

        /// <summary>アプリケーション種別</summary>
        public const string RES_APPLICATIONLIST_ASP_LNBAPPLICATIONTYPEHEADER
            = "ApplicationList_asp_lnbApplicationTypeHeader";

        /// <summary>
        /// Label key for the ordinary application type. Its ApplicationType_ value groups it with
        /// the next two keys and with RES_APPLICATIONTYPE_NATIVEOPTION and
        /// RES_APPLICATIONTYPE_NATIVEOPTIONPACKAGE in the application selection region further
        /// down. Those two write Nativeoption with a lowercase o, and since each value is the key
        /// itself, every spelling must stay exactly as written.
        /// </summary>
        public const string RES_APPLICATIONTYPE_NORMAL = "ApplicationType_Normal";
        /// <summary>
        /// Label key for the login-service application type. The task wizard keys
        /// RES_TASKWIZARD_SELECTEDAPP_MULTILOGINSERVICE and
        /// RES_TASKWIZARD_STARTAPP_SELECTEDAPP_MULTILOGINSERVICE have summaries about a selection
        /// that contains more than one login service, so this label and those messages refer to the
        /// same kind of application.
        /// </summary>
        public const string RES_APPLICATIONTYPE_LOGINSERVICE = "ApplicationType_LoginService";
        /// <summary>
        /// Label key whose value is ApplicationType_CpLogin. Together with the two keys above, it
        /// forms the set of three ApplicationType_ entries in this region, and none of the three
        /// has a summary.
        /// </summary>
        public const string RES_APPLICATIONTYPE_CPLOGIN = "ApplicationType_CpLogin";

        /// <summary>再配布可否</summary>
        public const string RES_APPLICATIONLIST_ASP_LNBREDISTRIBUTIONHEADER
            = "ApplicationList_asp_lnbRedistributionHeader";

        /// <summary>可</summary>
        public const string RES_APPCREATE_POSSIBLE
            = "AppCreate_Possible";

        /// <summary>不可</summary>
        public const string RES_APPCREATE_IMPOSSIBLE
            = "AppCreate_Impossible";

        /// <summary>設定情報</summary>
        public const string RES_APPLICATIONLIST_ASP_LNBSETTINGDATAFILEHEADER
            = "ApplicationList_asp_lnbSettingDataFileHeader";

        /// <summary>登録済</summary>
        public const string RES_SETTINGDATAFILE_REGISTED
            = "SettingDataFile_Registed";

        /// <summary>未登録</summary>
        public const string RES_SETTINGDATAFILE_NOTREGISTED
            = "SettingDataFile_NotRegisted";

        /// <summary>登録日時</summary>
        public const string RES_APPLICATIONLIST_ASP_LNBADDDATETIMEHEADER
        = "ApplicationList_asp_lnbAddDateTimeHeader";

        /// <summary>---</summary>
        public const string RES_APPLICATIONGRIDVIEW_ADDDATETIME_NOTDATA
            = "ApplicationGridView_AddDateTime_NotData";

        /// <summary>サーブレットURL設定</summary>
        public const string RES_APPLICATIONLIST_ASP_LNBSETSERVLETURL
            = "ApplicationList_asp_lnbSetServletURL";

        /// <summary>ツールチップ</summary>
        public const string RES_ASP_IMGLISTTOP_TOOLTIP
            = "asp_imgListTop_ToolTip";
        #endregion

        #region アプリファイル選択画面
        /// <summary>
        /// タイトル
        /// </summary>
        public const string RES_ADDAPPLICATIONFILE_ASP_LBLTITLE
            = "AddApplicationFile_asp_lblTitle";

        /// <summary>
        /// ガイダンス
        /// </summary>
        public const string RES_ADDAPPLICATIONFILE_ASP_LBLGUIDANCE
            = "AddApplicationFile_asp_lblGuidance";

        /// <summary>
        /// アプリケーションファイル
        /// </summary>
        public const string RES_FILEIMPORTPAGE_APPLICATIONFILEIMPUTTITLE
            = "FileImportPage_ApplicationFileImputTitle";

        /// <summary>
        /// ファイル名
        /// </summary>
        public const string RES_FILEIMPORTPAGE_ASP_LBLFILENAME
            = "FileImportPage_asp_lblFileName";
        #endregion

        #region アプリファイル選択結果画面
        /// <summary>
        /// タイトル
        /// </summary>
        public const string RES_ADDAPPLICATIONFILE_RESULT_ASP_LBLTITLE
            = "AddApplicationFile_Result_asp_lblTitle";
        /// <summary>アプリケーション</summary>
        public const string RES_APPLICATIONLIST_IMPORTRESULT_SUCCESS_APPLICATION = "ApplicationList_importResult_success_Application";

        /// <summary>アプリケーションファイル選択に戻る</summary>
        public const string RES_OPERATIONBAR_BUTTON_RETURNAPPLICATIONFILESELECT = "OperationBar_Button_ReturnApplicationFileSelect";

        /// <summary>アプリケーション管理に戻る</summary>
        public const string RES_APPLICATIONLIST_OPERATIONBAR_BTNRETURN = "ApplicationList_operationBar_btnReturn";
        #endregion

        #region 設定情報ファイル登録画面
        /// <summary>設定情報ファイル登録</summary>
        public const string RES_ADDSETTINGDATAFILE_ASP_LBLTITLE = "AddSettingDataFile_asp_lblTitle";

        /// <summary>登録する設定情報ファイルを選択してください</summary>
        public const string RES_ADDSETTINGDATAFILE_ASP_LBLGUIDANCE = "AddSettingDataFile_asp_lblGuidance";

        /// <summary>登録方法</summary>
        public const string RES_ADDSETTINGDATAFILE_ASP_LBLADDTYPE = "AddSettingDataFile_asp_lblAddType";

        /// <summary>新規登録を行う</summary>
        public const string RES_ADDSETTINGDATAFILE_ASP_RADINPUTFROMFILE = "AddSettingDataFile_asp_radInputFromFile";

        /// <summary>対象アプリケーションを選択し登録を行う</summary>
        public const string RES_ADDSETTINGDATAFILE_ASP_RADADDFROMFILELIST = "AddSettingDataFile_asp_radAddFromFileList";

        /// <summary>登録するファイル</summary>
        public const string RES_ADDSETTINGDATAFILE_ASP_LBLINPUTFILETITLE = "AddSettingDataFile_asp_lblInputFileTitle";

        /// <summary>パスコード：</summary>
        public const string RES_ADDSETTINGDATAFILE_ASP_LBLPASSCODE = "AddSettingDataFile_asp_lblPassCode";

        /// <summary>ファイル名：</summary>
        public const string RES_ADDSETTINGDATAFILE_ASP_LBLFILENAME = "AddSettingDataFile_asp_lblFileName";

        /// <summary>対象アプリケーション</summary>
        public const string RES_ADDSETTINGDATAFILE_ASP_LBLFILELISTTITLE = "AddSettingDataFile_asp_lblFileListTitle";

        /// <summary>アプリケーション名</summary>
        public const string RES_ADDSETTINGDATAFILE_ASP_LBLFILELISTHEADER = "AddSettingDataFile_asp_lblFileListHeader";
        #endregion

        #region 設定情報ファイル登録結果画面
        /// <summary>設定情報ファイル登録結果</summary>
        public const string RES_SETTINGDATAFILEAPPLIST_ASP_LBLTITLE = "SettingDataFileAppList_asp_lblTitle";

        /// <summary>設定情報ファイルの登録結果です</summary>
        public const string RES_SETTINGDATAFILEAPPLIST_ASP_LBLGUIDANCE = "SettingDataFileAppList_asp_lblGuidance";
        #endregion

        #region 設定情報ファイル情報表示画面
        /// <summary>設定情報ファイル情報</summary>
        public const string RES_SETTINGDATAFILEINFO_ASP_LBLTITLE = "SettingDataFileInfo_asp_lblTitle";

        /// <summary>ファイル名</summary>
        public const string RES_SETTINGDATAFILEINFO_ASP_LBLSETTINGFILENAMEHEADER = "SettingDataFileInfo_asp_lblSettingFileNameHeader";

        /// <summary>ファイル形式バージョン</summary>
        public const string RES_SETTINGDATAFILEINFO_ASP_LBLSETTINGFILEFORMATVERSIONHEADER = "SettingDataFileInfo_asp_lblSettingFileFormatVersionHeader";

        /// <summary>アプリケーションバージョン</summary>
        public const string RES_SETTINGDATAFILEINFO_ASP_LBLSETTINGFILEAPPVERSIONHEADER = "SettingDataFileInfo_asp_lblSettingFileAppVersionHeader";

        /// <summary>アプリケーションID</summary>
        public const string RES_SETTINGDATAFILEINFO_ASP_LBLSETTINGFILEAPPIDHEADER = "SettingDataFileInfo_asp_lblSettingFileAppIdHeader";

        /// <summary>対象アプリケーション</summary>
        public const string RES_SETTINGDATAFILEAPPLIST_LBLAPPLISTTITLE
            = "SettingDataFileAppList_lblAppListTitle";
        #endregion

        #region サーブレットURL設定画面
        /// <summary>サーブレットURL設定</summary>
        public const string RES_SETSERVLETURL_ASP_LBLTITLE
            = "SetServletURL_asp_lblTitle";

        /// <summary>サーブレットURLを設定する認証機器を選んでください</summary>
        public const string RES_SETSERVLETURL_ASP_LBLGUIDANCE
            = "SetServletURL_asp_lblGuidance";

        /// <summary>アプリケーション情報</summary>
        public const string RES_SETSERVLETURL_ASP_LBLAPPINFOTITLE
            = "SetServletURL_asp_lblAppInfoTitle";

        /// <summary>アプリケーション名</summary>
        public const string RES_SETSERVLETURL_ASP_LBLAPPNAME
            = "SetServletURL_asp_lblAppName";

        /// <summary>アプリケーションバージョン</summary>
        public const string RES_SETSERVLETURL_ASP_LBLAPPVERSION
            = "SetServletURL_asp_lblAppVersion";

        /// <summary>アプリケーションID</summary>
        public const string RES_SETSERVLETURL_ASP_LBLAPPID
            = "SetServletURL_asp_lblAppId";

        /// <summary>サーブレットURL</summary>
        public const string RES_SETSERVLETURL_ASP_LBLAPPSERVLETURL
            = "SetServletURL_asp_lblAppServletURL";

        /// <summary>サーブレットWEB上指定ガイダンス説明メッセージ</summary>
        public const string RES_SETSERVLETURL_ASP_LBLAPPSERVLETURLSPECIFIEDGUIDANCE
            = "SetServletURL_asp_lblAppServletURLSpecifiedGuidance";

        /// <summary>対象機器</summary>
        public const string RES_SETSERVLETURL_ASP_LBLDEVLISTTITLE
            = "SetServletURL_asp_lblDevListTitle";

        /// <summary>機器名表示ヘッダー(HyperLink付)</summary>
        public const string RES_SETSERVLETURL_DEVLIST_ASP_LNBDEVICENAMEHEADER
            = "SetServletURL_DevList_asp_lnbDeviceNameHeader";

        /// <summary>製品名表示ヘッダー</summary>
        public const string RES_SETSERVLETURL_DEVLIST_ASP_LNBPRODUCTNAMEHEADER
            = "SetServletURL_DevList_asp_lnbProductNameHeader";

        /// <summary>IPv4アドレス表示ヘッダー</summary>
        public const string RES_SETSERVLETURL_DEVLIST_ASP_LNBIPV4HEADER
            = "SetServletURL_DevList_asp_lnbIpv4Header";

        /// <summary>IPv6アドレス表示ヘッダー</summary>
        public const string RES_SETSERVLETURL_DEVLIST_ASP_LNBIPV6HEADER
            = "SetServletURL_DevList_asp_lnbIpv6Header";

        /// <summary>Web URLボタン表示ヘッダーを展開するリンク</summary>
        public const string RES_SETSERVLETURL_DEVLIST_ASP_LNBHREFWEBURL
            = "SetServletURL_DevList_asp_lnbHrefWebURL";
        #endregion

        #region アプリケーション情報表示画面
        /// <summary>アプリケーション情報</summary>
        public const string RES_APPLICATIONINFORMATION_ASP_LBLTITLE
            = "ApplicationInformation_asp_lblTitle";

        /// <summary>アプリケーション情報</summary>
        public const string RES_APPLICATIONINFORMATION_ASP_LBLAPPINFORMATION
            = "ApplicationInformation_asp_lblAppInformation";

        /// <summary>アプリケーション名</summary>
        public const string RES_APPLICATIONINFORMATION_ASP_LBLAPPLICATIONNAMEHEADER
            = "ApplicationInformation_asp_lblApplicationNameHeader";

        /// <summary>バージョン</summary>
        public const string RES_APPLICATIONINFORMATION_ASP_LBLVERSIONHEADER
            = "ApplicationInformation_asp_lblVersionHeader";

        /// <summary>アプリケーションID</summary>
        public const string RES_APPLICATIONINFORMATION_ASP_LBLAPPLICATIONIDHEADER
            = "ApplicationInformation_asp_lblApplicationIDHeader";

        /// <summary>アプリケーション種別</summary>
        public const string RES_APPLICATIONINFORMATION_ASP_LBLAPPLICATIONTYPEHEADER
            = "ApplicationInformation_asp_lblApplicationTypeHeader";

        /// <summary>開発元</summary>
        public const string RES_APPLICATIONINFORMATION_ASP_LBLMANUFACTURERHEADER
            = "ApplicationInformation_asp_lblManufacturerHeader";

        /// <summary>説　　明</summary>
        public const string RES_APPLICATIONINFORMATION_ASP_LBLDESCRIPTIONHEADER
            = "ApplicationInformation_asp_lblDescriptionHeader";

        /// <summary>サーブレット通信方式</summary>
        public const string RES_APPLICATIONINFORMATION_ASP_LBLCONNECTIONHEADER
            = "ApplicationInformation_Asp_lblConnectionHeader";

        /// <summary>サーブレットURL</summary>
        public const string RES_APPLICATIONINFORMATION_ASP_LBLSERVLETURLHEADER
            = "ApplicationInformation_Asp_lblServletUrlHeader";

        /// <summary>設定情報ファイル情報</summary>
        public const string RES_APPLICATIONINFORMATION_ASP_LBLSETTINGFILEINFOTILTE
            = "ApplicationInformation_asp_lblSettingFileInfoTilte";

        /// <summary>ファイル名</summary>
        public const string RES_APPLICATIONINFORMATION_ASP_LBLSETTINGFILENAMEHEADER
            = "ApplicationInformation_asp_lblSettingFileNameHeader";

        /// <summary>ファイル形式バージョン</summary>
        public const string RES_APPLICATIONINFORMATION_ASP_LBLSETTINGFILEFORMATVERSIONHEADER
            = "ApplicationInformation_asp_lblSettingFileFormatVersionHeader";

        /// <summary>アプリケーションバージョン</summary>
        public const string RES_APPLICATIONINFORMATION_ASP_LBLSETTINGFILEAPPVERSIONHEADER
            = "ApplicationInformation_asp_lblSettingFileAppVersionHeader";

        /// <summary>登録日時</summary>
        public const string RES_APPLICATIONINFORMATION_ASP_LBLSETTINGFILEADDDATETIMEHEADER
            = "ApplicationInformation_asp_lblSettingFileAddDateTimeHeader";
        #endregion

        #region Native連携ファイル情報表示画面
        /// <summary>Native連携ライセンス情報</summary>
        public const string RES_APPLICATIONNATIVEPACKAGEINFORMATION_ASP_LBLTITLE
            = "ApplicationNativePackageInformation_asp_lblTitle";

        /// <summary>Native連携ライセンス情報</summary>
        public const string RES_APPLICATIONNATIVEPACKAGEINFORMATION_ASP_LBLNATIVEPACKAGEINFOTITLE
            = "ApplicationNativePackageInformation_asp_lblNativePackageInfoTitle";

        /// <summary>Native連携ライセンスパッケージ名：</summary>
        public const string RES_APPLICATIONNATIVEPACKAGEINFORMATION_ASP_LBLNATIVEPACKAGENAME
            = "ApplicationNativePackageInformation_asp_lblNativePackageName";

        /// <summary>対象アプリケーション名：</summary>
        public const string RES_APPLICATIONNATIVEPACKAGEINFORMATION_ASP_LBLTARGETAPPLICATIONNAME
            = "ApplicationNativePackageInformation_asp_lblTargetApplicationName";
        #endregion
        #endregion

        #region ライセンス管理
        #region ライセンスリスト画面
        /// <summary>
        /// タイトル
        /// </summary>
        public const string RES_LICENSELIST_ASP_LBLTITLE
            = "LicenseList_asp_lblTitle";

        /// <summary>
        /// ガイダンス
        /// </summary>
        public const string RES_LICENSELIST_ASP_LBLGUIDANCE
            = "LicenseList_asp_lblGuidance";

        /// <summary>
        /// 表示形式タイトル
        /// </summary>
        public const string RES_LICENSELIST_ASP_DRPSELECTFILTERTITLE
            = "LicenseList_asp_DrpSelectFilterTitle";

        /// <summary>
        /// フィルタ 表形式（全件）
        /// </summary>
        public const string RES_LICENSELIST_ASP_DRPSELECTFILTER_ALL
            = "LicenseList_asp_DrpSelectFilter_All";

        /// <summary>
        /// フィルタ 表形式（ライセンス）
        /// </summary>
        public const string RES_LICENSELIST_ASP_DRPSELECTFILTER_NORMAL
            = "LicenseList_asp_DrpSelectFilter_Normal";

        /// <summary>
        /// フィルタ 表形式（Native連携ライセンス）
        /// </summary>
        public const string RES_LICENSELIST_ASP_DRPSELECTFILTER_NATIVEOPTION
            = "LicenseList_asp_DrpSelectFilter_NativeOption";

        /// <summary>
        /// フィルタ 表形式（Native連携ライセンスパッケージ）
        /// </summary>
        public const string RES_LICENSELIST_ASP_DRPSELECTFILTER_NATIVEOPTIONPACKAGE
            = "LicenseList_asp_DrpSelectFilter_NativeOptionPackage";

        /// <summary>
        /// Title key for the license grid in its unnarrowed form. Unlike
        /// RES_LICENSELIST_ASP_DRPSELECTFILTER_ALL, its value has no _All suffix. The four
        /// grid-title keys here line up with the four DrpSelectFilter keys above: the base title
        /// pairs with All, and the others carry the same suffixes Normal, NativeOption and
        /// NativeOptionPackage. The LicenseType_ labels below have summaries for the same three
        /// kinds.
        /// </summary>
        public const string RES_LICENSELIST_ASP_LBLGRIDVIEWTITLE
            = "LicenseList_asp_lblGridViewTitle";

        /// <summary>
        /// Grid title key for the ordinary-license view. Its _Normal suffix matches
        /// RES_LICENSELIST_ASP_DRPSELECTFILTER_NORMAL and the label key RES_LICENSETYPE_NORMAL,
        /// whose summary is the plain license kind.
        /// </summary>
        public const string RES_LICENSELIST_ASP_LBLGRIDVIEWTITLE_NORMAL
            = "LicenseList_asp_lblGridViewTitle_Normal";

        /// <summary>
        /// Grid title key for the native-option license view. It shares the NativeOption suffix
        /// with its filter key, while the type label RES_LICENSETYPE_NATIVE for the same kind uses
        /// the shorter suffix Native. A search by suffix therefore finds the filter and the title
        /// but not the label.
        /// </summary>
        public const string RES_LICENSELIST_ASP_LBLGRIDVIEWTITLE_NATIVEOPTION
            = "LicenseList_asp_lblGridViewTitle_NativeOption";

        /// <summary>
        /// Grid title key for the native-option license package view, the last of the four. Its
        /// suffix matches RES_LICENSELIST_ASP_DRPSELECTFILTER_NATIVEOPTIONPACKAGE. The type label
        /// for packages, RES_LICENSETYPE_NATIVEPACKAGE, again drops the word Option.
        /// </summary>
        public const string RES_LICENSELIST_ASP_LBLGRIDVIEWTITLE_NATIVEOPTIONPACKAGE
            = "LicenseList_asp_lblGridViewTitle_NativeOptionPackage";

        /// <summary>全て選択ボタン情報</summary>
        public const string RES_TOOLBAR_SELECTALL
            = "ToolBar_SelectAll";

        /// <summary>全て解除ボタン情報</summary>
        public const string RES_TOOLBAR_CLEARALL
            = "ToolBar_ClearAll";

        /// <summary>削除ボタン情報</summary>
        public const string RES_TOOLBAR_DELETE
            = "ToolBar_Delete";

        /// <summary>ライセンス出力</summary>
        public const string RES_TOOLBAR_LICENSEEXPORT
            = "ToolBar_LicenseExport";

        /// <summary>追加ボタン情報</summary>
        public const string RES_TOOLBAR_ADD
            = "ToolBar_Add";

        /// <summary>ライセンスコード</summary>
        public const string RES_LICENSELIST_ASP_LNBLICENSENAMEHEADER
            = "LicenseList_asp_lnbLicenseNameHeader";

        /// <summary>ライセンス種別</summary>
        public const string RES_LICENSELIST_ASP_LNBLICENSETYPEHEADER
            = "LicenseList_asp_lnbLicenseTypeHeader";

        /// <summary>ライセンス</summary>
        public const string RES_LICENSETYPE_NORMAL
            = "LicenseType_Normal";

        /// <summary>Native連携ライセンス</summary>
        public const string RES_LICENSETYPE_NATIVE
            = "LicenseType_Native";

        /// <summary>Native連携ライセンスパッケージ</summary>
        public const string RES_LICENSETYPE_NATIVEPACKAGE
            = "LicenseType_NativePackage";

        /// <summary>対象機器</summary>
        public const string RES_LICENSELIST_ASP_LNBTARGETDEVICEHEADER
            = "LicenseList_asp_lnbTargetDeviceHeader";

        /// <summary>すべての機器</summary>
        public const string RES_LICENSEGRIDVIEW_DEVICEALL
            = "LicenseGridView_DeviceAll";

        /// <summary>有効期限</summary>
        public const string RES_LICENSELIST_ASP_LNBEXPIRATIONDATEHEADER
            = "LicenseList_asp_lnbExpirationDateHeader";

        /// <summary>インストール日時から</summary>
        public const string RES_LICENSE_EXPIRESAFTER_FORMAT_DATE
            = "License_ExpiresAfter_Format_Date";

        /// <summary>無期限</summary>
        public const string RES_LICENSE_EXPIRESAFTER_NONLIMIT
            = "License_ExpiresAfter_NonLimit";

        /// <summary>～</summary>
        public const string RES_STRING_HAIFUN
            = "String_Haifun";

        /// <summary>設定機器</summary>
        public const string RES_LICENSELIST_ASP_LNBUSESTATEHEADER
            = "LicenseList_asp_lnbUseStateHeader";

        /// <summary>0機器</summary>
        public const string RES_LICENSEGRIDVIEW_USESTATE_NOUSE
            = "LicenseGridView_UseState_NoUse";

        /// <summary>全機器</summary>
        public const string RES_LICENSEGRIDVIEW_USESTATE_USING
            = "LicenseGridView_UseState_Using";

        /// <summary>一部機器</summary>
        public const string RES_LICENSEGRIDVIEW_USESTATE_PARTUSE
            = "LicenseGridView_UseState_PartUse";

        /// <summary>---</summary>
        public const string RES_LICENSEGRIDVIEW_USESTATE_NOTDATA
            = "LicenseGridView_UseState_NotData";

        /// <summary>追加日時</summary>
        public const string RES_LICENSELIST_ASP_LNBADDDATETIMEHEADER
            = "LicenseList_asp_lnbAddDateTimeHeader";
        #endregion

        #region ライセンスファイル選択画面
        /// <summary>
        /// タイトル
        /// </summary>
        public const string RES_ADDLICENSEFILE_ASP_LBLTITLE
            = "AddLicenseFile_asp_lblTitle";

        /// <summary>
        /// ガイダンス
        /// </summary>
        public const string RES_ADDLICENSEFILE_ASP_LBLGUIDANCE
            = "AddLicenseFile_asp_lblGuidance";

        /// <summary>
        /// ライセンスファイル
        /// </summary>
        public const string RES_FILEIMPORTPAGE_LICENSEFILEIMPUTTITLE
            = "FileImportPage_LicenseFileImputTitle";
        #endregion

        #region ライセンスファイル選択結果画面
        /// <summary>
        /// タイトル
        /// </summary>
        public const string RES_ADDLICENSEFILE_RESULT_ASP_LBLTITLE
            = "AddLicenseFile_Result_asp_lblTitle";

        /// <summary>
        /// ライセンス
        /// </summary>
        public const string RES_LICENSELIST_IMPORTRESULT_SUCCESS_LICENSE
            = "LicenseList_importResult_success_License";
        /// <summary>ライセンスファイル選択に戻る</summary>
        public const string RES_OPERATIONBAR_BUTTON_RETURNLICENSEFILESELECT = "OperationBar_Button_ReturnLicenseFileSelect";

        /// <summary>ライセンス管理に戻る</summary>
        public const string RES_LICENSELIST_OPERATIONBAR_BTNRETURN = "LicenseList_operationBar_btnReturn";
        #endregion

        #region ライセンス情報表示画面
        /// <summary>ライセンス情報</summary>
        public const string RES_LICENSEINFO_ASP_LBLTITLE = "LicenseInfo_asp_lblTitle";

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLERRORMESSAGE
            = "LicenseInfoCtrl_asp_lblErrorMessage";

        /// <summary>ライセンス情報</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLTABLETITLE
            = "LicenseInfoCtrl_asp_lbltableTitle";

        /// <summary>ライセンス名</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLLICENSENAMEHEADER
            = "LicenseInfoCtrl_asp_lblLicenseNameHeader";

        /// <summary>ライセンスID</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLLICENSEIDHEADER
            = "LicenseInfoCtrl_asp_lblLicenseIDHeader";

        /// <summary>対象アプリケーションID</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLAPPLICATIONIDHEADER
            = "LicenseInfoCtrl_asp_lblApplicationIDHeader";

        /// <summary>対象アプリケーション名</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLAPPLICATIONNAMEHEADER
            = "LicenseInfoCtrl_asp_lblApplicationNameHeader";

        /// <summary>有効期限</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLEXPIRATIONDATEHEADER
            = "LicenseInfoCtrl_asp_lblExpirationDateHeader";

        /// <summary>最大プリントカウント数(カラー・大)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMPRINTEDIMPRESSIONS_COLOR_LARGEHEADER
            = "LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_Color_LargeHeader";

        /// <summary>最大プリントカウント数(カラー・小)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMPRINTEDIMPRESSIONS_COLOR_SMALLHEADER
            = "LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_Color_SmallHeader";

        /// <summary>最大プリントカウント数(カラー)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMPRINTEDIMPRESSIONS_COLORHEADER
            = "LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_ColorHeader";

        /// <summary>最大プリントカウント数(単色・大)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_LARGEHEADER
            = "LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_UniColor_LargeHeader";

        /// <summary>最大プリントカウント数(単色・小)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_SMALLHEADER
            = "LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_UniColor_SmallHeader";

        /// <summary>最大プリントカウント数(単色)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMPRINTEDIMPRESSIONS_UNICOLORHEADER
            = "LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_UniColorHeader";

        /// <summary>最大プリントカウント数(BW・大)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMPRINTEDIMPRESSIONS_BW_LARGEHEADER
            = "LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_BW_LargeHeader";

        /// <summary>最大プリントカウント数(BW・小)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMPRINTEDIMPRESSIONS_BW_SMALLHEADER
            = "LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_BW_SmallHeader";

        /// <summary>最大プリントカウント数(BW)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMPRINTEDIMPRESSIONS_BWHEADER
            = "LicenseInfoCtrl_asp_lblMaximumPrintedImpressions_BWHeader";

        /// <summary>最大プリントカウント数</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMPRINTEDIMPRESSIONSHEADER
            = "LicenseInfoCtrl_asp_lblMaximumPrintedImpressionsHeader";

        /// <summary>最大スキャンカウント数(カラー)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMSCANNEDIMPRESSIONS_COLORHEADER
            = "LicenseInfoCtrl_asp_lblMaximumScannedImpressions_ColorHeader";

        /// <summary>最大スキャンカウント数(BW)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMSCANNEDIMPRESSIONS_BWHEADER
            = "LicenseInfoCtrl_asp_lblMaximumScannedImpressions_BWHeader";

        /// <summary>最大スキャンカウント数</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMSCANNEDIMPRESSIONSHEADER
            = "LicenseInfoCtrl_asp_lblMaximumScannedImpressionsHeader";

        /// <summary>最大カウント数(カラースキャン１)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMCOLORSCAN1HEADER
            = "LicenseInfoCtrl_asp_lblMaximumColorScan1Header";

        /// <summary>最大カウント数(カラースキャン２)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMCOLORSCAN2HEADER
            = "LicenseInfoCtrl_asp_lblMaximumColorScan2Header";

        /// <summary>最大カウント数(カラースキャン３)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMCOLORSCAN3HEADER
            = "LicenseInfoCtrl_asp_lblMaximumColorScan3Header";

        /// <summary>最大カウント数(カラースキャン４)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMCOLORSCAN4HEADER
            = "LicenseInfoCtrl_asp_lblMaximumColorScan4Header";

        /// <summary>最大カウント数(BWスキャン１)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMBWSCAN1HEADER
            = "LicenseInfoCtrl_asp_lblMaximumBWScan1Header";

        /// <summary>最大カウント数(BWスキャン２)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMBWSCAN2HEADER
            = "LicenseInfoCtrl_asp_lblMaximumBWScan2Header";

        /// <summary>最大カウント数(BWスキャン３)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMBWSCAN3HEADER
            = "LicenseInfoCtrl_asp_lblMaximumBWScan3Header";

        /// <summary>最大カウント数(BWスキャン４)</summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMBWSCAN4HEADER
            = "LicenseInfoCtrl_asp_lblMaximumBWScan4Header";

        /// <summary>
        /// First of twelve header keys numbered FreeRegister1 through FreeRegister12 in the license
        /// information control, all declared without summaries. The print and scan count headers
        /// above have summaries that name a colour or a size; these twelve differ only in their
        /// trailing number. For each one, the number in the constant name and the number in the
        /// value agree, and the numbering starts at 1, not 0.
        /// </summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLFREEREGISTER1HEADER
            = "LicenseInfoCtrl_asp_lblFreeRegister1Header";

        /// <summary>
        /// Second free-register header. It differs from the first only in the digit, both in the
        /// constant name and in the value.
        /// </summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLFREEREGISTER2HEADER
            = "LicenseInfoCtrl_asp_lblFreeRegister2Header";

        /// <summary>
        /// Third free-register header. The scan headers above run only from 1 to 4 for colour and
        /// for BW, while this series runs to 12.
        /// </summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLFREEREGISTER3HEADER
            = "LicenseInfoCtrl_asp_lblFreeRegister3Header";

        /// <summary>
        /// Fourth free-register header. At this number the parallel colour scan and BW scan series,
        /// RES_LICENSEINFOCTRL_ASP_LBLMAXIMUMCOLORSCAN4HEADER and _BWSCAN4HEADER, end.
        /// </summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLFREEREGISTER4HEADER
            = "LicenseInfoCtrl_asp_lblFreeRegister4Header";

        /// <summary>
        /// Fifth free-register header. From here on, only this twelve-entry series continues
        /// numbering in the license information region.
        /// </summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLFREEREGISTER5HEADER
            = "LicenseInfoCtrl_asp_lblFreeRegister5Header";

        /// <summary>
        /// Sixth free-register header, built by the same pattern of
        /// LicenseInfoCtrl_asp_lblFreeRegister, the digit, then Header.
        /// </summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLFREEREGISTER6HEADER
            = "LicenseInfoCtrl_asp_lblFreeRegister6Header";

        /// <summary>
        /// Seventh free-register header. As with the others, its value keeps the mixed-case
        /// control-name style of the LicenseInfoCtrl_ keys.
        /// </summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLFREEREGISTER7HEADER
            = "LicenseInfoCtrl_asp_lblFreeRegister7Header";

        /// <summary>
        /// Eighth free-register header. Its one-digit number differs from the two-digit numbers of
        /// the last three entries, which matters only to code that sorts these keys as text.
        /// </summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLFREEREGISTER8HEADER
            = "LicenseInfoCtrl_asp_lblFreeRegister8Header";

        /// <summary>
        /// Ninth free-register header, the last one with a single-digit number.
        /// </summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLFREEREGISTER9HEADER
            = "LicenseInfoCtrl_asp_lblFreeRegister9Header";

        /// <summary>
        /// Tenth free-register header, the first with a two-digit number. Sorted as plain strings,
        /// FreeRegister10 comes before FreeRegister2.
        /// </summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLFREEREGISTER10HEADER
            = "LicenseInfoCtrl_asp_lblFreeRegister10Header";

        /// <summary>
        /// Eleventh free-register header, following the same name and value pattern as the rest of
        /// the series.
        /// </summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLFREEREGISTER11HEADER
            = "LicenseInfoCtrl_asp_lblFreeRegister11Header";

        /// <summary>
        /// Twelfth and last free-register header. The key after it,
        /// RES_LICENSEINFOCTRL_COUNTERVALUE_NONLIMIT, has a summary describing the standard text
        /// shown when a count is unlimited.
        /// </summary>
        public const string RES_LICENSEINFOCTRL_ASP_LBLFREEREGISTER12HEADER
            = "LicenseInfoCtrl_asp_lblFreeRegister12Header";

        /// <summary>回数無制限標準表示文字列</summary>
        public const string RES_LICENSEINFOCTRL_COUNTERVALUE_NONLIMIT
            = "LicenseInfoCtrl_CounterValue_NonLimit";
        #endregion

        #region ライセンスパッケージ情報表示画面
        /// <summary>
        /// 対象機器
        /// </summary>
        public const string RES_LICENSEPACKAGEINFOCTRL_ASP_LBLTARGETDEVICEHEADER
            = "LicensePackageInfoCtrl_asp_lblTargetDeviceHeader";
        #endregion

        #region ライセンス対象機器一覧画面
        /// <summary>
        /// 表形式タイトル
        /// </summary>
        public const string RES_LICENSETARGETDEVICECTRL_GRIDVIEWTITLE
            = "LicenseTargetDeviceCtrl_GridViewTitle";

        /// <summary>
        /// 機器名（表示用機器名）
        /// </summary>
        public const string RES_LICENSETARGETDEVICECTRL_GRIDVIEWHEADER_DEVICENAME
            = "LicenseTargetDeviceCtrl_GridViewHeader_DeviceName";

        /// <summary>
        /// 機器名なし
        /// </summary>
        public const string RES_LICENSETARGETDEVICECTRL_DEVICENAME_NOTHING
            = "LicenseTargetDeviceCtrl_DeviceName_Nothing";

        /// <summary>
        /// シリアルNo
        /// </summary>
        public const string RES_LICENSETARGETDEVICECTRL_GRIDVIEWHEADER_SERIALNO
            = "LicenseTargetDeviceCtrl_GridViewHeader_SerialNo";

        /// <summary>
        /// 製品名
        /// </summary>
        public const string RES_LICENSETARGETDEVICECTRL_GRIDVIEWHEADER_PRODUCTNAME
            = "LicenseTargetDeviceCtrl_GridViewHeader_ProductName";

        /// <summary>
        /// IPv4アドレス
        /// </summary>
        public const string RES_LICENSETARGETDEVICECTRL_GRIDVIEWHEADER_IPADDRESS
            = "LicenseTargetDeviceCtrl_GridViewHeader_IPAddress";

        /// <summary>
        /// IPv6アドレス
        /// </summary>
        public const string RES_LICENSETARGETDEVICECTRL_GRIDVIEWHEADER_IPV6ADDRESS
            = "LicenseTargetDeviceCtrl_GridViewHeader_IPV6Address";

        /// <summary>
        /// 設置場所
        /// </summary>
        public const string RES_LICENSETARGETDEVICECTRL_GRIDVIEWHEADER_LOCATION
            = "LicenseTargetDeviceCtrl_GridViewHeader_Location";

        /// <summary>
        /// 設定状態
        /// </summary>
        public const string RES_LICENSETARGETDEVICECTRL_GRIDVIEWHEADER_USESTATE
            = "LicenseTargetDeviceCtrl_GridViewHeader_UseState";

        /// <summary>
        /// 設定状態（無）
        /// </summary>
        public const string RES_LICENSETARGETDEVICECTRL_USESTATE_NOUSE
            = "LicenseTargetDeviceCtrl_UseState_NoUse";

        /// <summary>
        /// 設定状態（有）
        /// </summary>
        public const string RES_LICENSETARGETDEVICECTRL_USESTATE_USING
            = "LicenseTargetDeviceCtrl_UseState_Using";

        /// <summary>－－</summary>
        public const string RES_STRING_NODATA_TWOHAIFUN
            = "String_NoData_TwoHAIFUN";
        #endregion
        #endregion

        #region Native連携ライセンス情報表示画面
        /// <summary>Native連携ライセンス管理</summary>
        public const string RES_NATIVELICENSEINFO_ASP_LBLTITLE
           = "NativeLicenseInfo_asp_lblTitle";

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public const string RES_NATIVELICENSEINFOCTRL_ASP_LBLERRORMESSAGE
            = "NativeLicenseInfoCtrl_asp_lblErrorMessage";

        /// <summary>Native連携ライセンス情報</summary>
        public const string RES_NATIVELICENSEINFOCTRL_ASP_LBLNATIVELICENSEINFOTITLE
           = "NativeLicenseInfoCtrl_asp_lblNativeLicenseInfoTitle";

        /// <summary>ライセンス名：</summary>
        public const string RES_NATIVELICENSEINFOCTRL_ASP_LBLNATIVELICENSENAME
           = "NativeLicenseInfoCtrl_asp_lblNativeLicenseName";

        /// <summary>ライセンスID：</summary>
        public const string RES_NATIVELICENSEINFOCTRL_ASP_LBLNATIVELICENSEID
           = "NativeLicenseInfoCtrl_asp_lblNativeLicenseID";

        /// <summary>対象アプリケーション名：</summary>
        public const string RES_NATIVELICENSEINFOCTRL_ASP_LBLTARGETAPPLICATIONNAME
           = "NativeLicenseInfoCtrl_asp_lblTargetApplicationName";
        #endregion

        #region Native連携ライセンスパッケージ情報表示画面
        /// <summary>Native連携ライセンスパッケージ情報</summary>
        public const string RES_NATIVELICENSEPACKAGEINFO_ASP_LBLTITLE
            = "NativeLicensePackageInfo_asp_lblTitle";

        /// <summary>Native連携ライセンスパッケージ情報</summary>
        public const string RES_NATIVELICENSEPACKAGEINFO_ASP_LBLNATIVELICENSEPACKAGEINFOTITLE
            = "NativeLicensePackageInfo_asp_lblNativeLicensePackageInfoTitle";

        /// <summary>パッケージライセンス名：</summary>
        public const string RES_NATIVELICENSEPACKAGEINFO_ASP_LBLNATIVELICENSEPACKAGENAME
            = "NativeLicensePackageInfo_asp_lblNativeLicensePackageName";

        /// <summary>パッケージライセンスID：</summary>
        public const string RES_NATIVELICENSEPACKAGEINFO_ASP_LBLNATIVELICENSEPACKAGEID
            = "NativeLicensePackageInfo_asp_lblNativeLicensePackageID";
        #endregion

        #region 対象とするNative連携ライセンス確認画面
        /// <summary>
        /// 対象アプリケーション
        /// </summary>
        public const string RES_TARGETNATIVELICENSELIST_ASP_LBLTITLE
            = "TargetNativeLicenseList_asp_lblTitle";

        /// <summary>
        /// ライセンス名
        /// </summary>
        public const string RES_TARGETNATIVELICENSELIST_ASP_LNBNATIVELICENSENAMEHEADER
            = "TargetNativeLicenseList_asp_lnbNativeLicenseNameHeader";

        /// <summary>
        /// 対象機器
        /// </summary>
        public const string RES_TARGETNATIVELICENSELIST_ASP_LNBTARGETDEVICEHEADER
            = "TargetNativeLicenseList_asp_lnbTargetDeviceHeader";
        #endregion

        #region アプリケーション選択画面
        /// <summary>アプリケーション選択</summary>
        public const string RES_APPLICATIONSELECT_ASP_LBLTITLE = "ApplicationSelect_asp_lblTitle";
        /// <summary>インストールするアプリケーション、ライセンスパッケージを選択してください</summary>
        public const string RES_APPLICATIONSELECT_INSTALLGUIDANCE = "ApplicationSelect_InstallGuidance";

        /// <summary>
        /// Native連携ライセンスパッケージ名(Native連携ライセンス)のフォーマット
        /// 
        /// 引数0:対象アプリケーション名
        /// 引数1:Native連携ライセンス名
        /// </summary>
        public const string RES_SYSTEMOPTIONPACKAGENAME_FORMAT = "SystemOptionPackageName_Format";

        /// <summary>Native連携ライセンス</summary>
        public const string RES_APPLICATIONTYPE_NATIVEOPTION = "ApplicationType_Nativeoption";

        /// <summary>Native連携ライセンスパッケージ</summary>
        public const string RES_APPLICATIONTYPE_NATIVEOPTIONPACKAGE = "ApplicationType_NativeoptionPackage";
        #endregion

        #region EULA同意画面
        /// <summary>使用許諾契約書</summary>
        public const string RES_EULACONFIRM_ASP_LBLAGREEMENTTITLE = "EULAConfirm_asp_lblAgreementTitle";

        /// <summary>注記</summary>
        public const string RES_EULACONFIRM_ASP_LBLNOTICETITLE = "EULAConfirm_asp_lblNoticeTitle";

        /// <summary>表示する言語：</summary>
        public const string RES_EULACONFIRM_ASP_DRPEULALANGUAGE = "EULAConfirm_asp_drpEULALanguage";
        #endregion

        #region コンテンツ操作エリア
        /// <summary>使用許諾契約に同意してインストールへ進む</summary>
        public const string RES_OPERATIONBAR_BUTTON_EULAACCEPT = "OperationBar_Button_EULAAccept";

        /// <summary>使用許諾契約に同意しないでインストールを進める</summary>
        public const string RES_OPERATIONBAR_BUTTON_EULADONOTACCEPT = "OperationBar_Button_EULADonotAccept";
        #endregion

        #region 機器選択画面
        /// <summary>機器選択</summary>
        public const string RES_DEVICESELECT_ASP_LBLTITLE = "DeviceSelect_asp_lblTitle";

        /// <summary>インストールする機器を選択してください</summary>
        public const string RES_DEVICESELECT_INSTALLGUIDANCE = "DeviceSelect_InstallGuidance";

        /// <summary>復旧モード</summary>
        public const string RES_DEVICESELECT_INSTALLGUIDANCE_RECOVERY = "DeviceSelect_InstallGuidance_Recovery";
        #endregion

        #region 絞込設定画面
        /// <summary>絞込設定</summary>
        public const string RES_FILTERLIST_TITLE = "FilterList_Title";

        /// <summary>機器選択に戻る</summary>
        public const string RES_TASKWIZARD_FILTERLIST_BACKLIST = "TaskWizard_FilterList_BackList";

        /// <summary>絞込条件を選択してください</summary>
        public const string RES_FILTERLIST_GUIDANCE = "FilterList_Guidance";

        /// <summary>絞込詳細設定</summary>
        public const string RES_FILTERDETAIL_TITLE = "FilterDetail_Title";

        /// <summary>絞込編集</summary>
        public const string RES_FILTEREDIT_TITLE = "FilterEdit_Title";

        /// <summary>絞込条件を選択してください</summary>
        public const string RES_FILTERDETAIL_GUIDANCE = "FilterDetail_Guidance";

        /// <summary>絞込条件を選択してください</summary>
        public const string RES_FILTEREDIT_GUIDANCE = "FilterEdit_Guidance";
        #endregion

        #region 認証設定画面
        /// <summary>認証設定</summary>
        public const string RES_AUTHSETTING_ASP_LBLTITLE = "AuthSetting_Asp_LblTitle";

        /// <summary>認証情報を入力してください</summary>
        public const string RES_AUTHSETTING_INSTALLGUIDANCE = "AuthSetting_InstallGuidance";
        #endregion

        #region 機器認証画面
        /// <summary>・パスワードの設定</summary>
        public const string RES_DEVICEAUTH_PASSWORDTITLE = "DeviceAuth_PasswordTitle";

        /// <summary>一覧形式</summary>
        public const string RES_DEVICEAUTH_SETTINGTABLETITLE = "DeviceAuth_SettingTableTitle";

        /// <summary>認証パスワード</summary>
        public const string RES_DEVICEAUTH_SETPASSWORDHEADER = "DeviceAuth_SetPasswordHeader";

        /// <summary>一括設定</summary>
        public const string RES_DEVICEAUTH_BUTTON_BATCHSETTING = "DeviceAuth_Button_BatchSetting";

        /// <summary>機器名</summary>
        public const string RES_DEVICEAUTH_ASP_LNBDEVICENAME = "DeviceAuth_asp_lnbDeviceName";

        /// <summary>IPアドレス</summary>
        public const string RES_DEVICEAUTH_ASP_LNBIP = "DeviceAuth_asp_lnbIP";

        /// <summary>IPv6アドレス</summary>
        public const string RES_DEVICEAUTH_ASP_LNBIPV6 = "DeviceAuth_Asp_LnbIPv6";

        /// <summary>パスワード</summary>
        public const string RES_DEVICEAUTH_ASP_LBLPASSWORD = "DeviceAuth_asp_lblPassWord";

        /// <summary>認証テスト</summary>
        public const string RES_BUTTON_AUTHENTICATIONTEST = "Button_AuthenticationTest";

        /// <summary>認証結果</summary>
        public const string RES_DEVICEAUTH_ASP_LNBRESULT = "DeviceAuth_asp_lnbResult";

        /// <summary>認証成功</summary>
        public const string RES_AUTHENTICATION_SUCCEEDED = "Authentication_Succeeded";

        /// <summary>認証失敗</summary>
        public const string RES_AUTHENTICATION_FAILURE = "Authentication_failure";

        /// <summary>認証タイムアウト</summary>
        public const string RES_AUTHENTICATION_TIMEOUT = "Authentication_Timeout";
        #endregion

        #region ライセンス選択画面
        /// <summary>ライセンス選択</summary>
        public const string RES_LICENSESELECT_ASP_LBLTITLE = "LicenseSelect_Asp_LblTitle";

        /// <summary>対象機器へインストールするライセンスを選択してください</summary>
        public const string RES_LICENSESELECT_INSTALLGUIDANCE = "LicenseSelect_InstallGuidance";

        /// <summary>対象アプリケーションの機器一覧（表形式）</summary>
        public const string RES_LICENSESELECTCONTROL_ASP_LBLGRIDVIEWTITLE = "LicenseSelectControl_asp_lblGridViewTitle";

        /// <summary>機器名</summary>
        public const string RES_LICENSESELECTCONTROL_ASP_LNBDEVICENAMEHEADER = "LicenseSelectControl_asp_lnbDeviceNameHeader";

        /// <summary>IPv4アドレス</summary>
        public const string RES_LICENSESELECTCONTROL_ASP_LNBIPV4ADDRESSHEADER = "LicenseSelectControl_asp_lnbIPv4AddressHeader";

        /// <summary>IPv6アドレス</summary>
        public const string RES_LICENSESELECTCONTROL_ASP_LNBIPV6ADDRESSHEADER = "LicenseSelectControl_asp_lnbIPv6AddressHeader";

        /// <summary>シリアルNo</summary>
        public const string RES_LICENSESELECTCONTROL_ASP_LNBSERIALNOHEADER = "LicenseSelectControl_asp_lnbSerialNoHeader";

        /// <summary>アプリケーション名</summary>
        public const string RES_LICENSESELECTCONTROL_ASP_LNBAPPLICATIONNAMEHEADER = "LicenseSelectControl_asp_lnbApplicationNameHeader";

        /// <summary>ライセンス名</summary>
        public const string RES_LICENSESELECTCTRL_ASP_LNBLICENSEHEADER = "LicenseSelectCtrl_asp_lnbLicenseHeader";

        /// <summary>使用中ライセンス</summary>
        public const string RES_LICENSESELECTCONTROL_LICENSE_USED = "LicenseSelectControl_License_Used";

        /// <summary>不要</summary>
        public const string RES_LICENSESELECTCTRL_ASP_LBLLICENSEUNNECESSARY = "LicenseSelectCtrl_asp_lblLicenseUnnecessary";

        /// <summary>存在しない</summary>
        public const string RES_LICENSESELECTCTRL_ASP_LBLLICENSENOTEXISTS = "LicenseSelectCtrl_asp_lblLicenseNotExists";
        #endregion

        #region タスク名入力画面
        /// <summary>タスク設定</summary>
        public const string RES_TASKSETTING_ASP_LBLTITLE = "TaskSetting_asp_lblTitle";

        /// <summary>タスク情報を入力してください</summary>
        public const string RES_TASKSETTING_ASP_LBLGUIDANCE = "TaskSetting_asp_lblGuidance";

        /// <summary>タスク名</summary>
        public const string RES_TASKSETTING_ASP_LBLTASKTITLE = "TaskSetting_asp_lblTaskTitle";

        /// <summary>タスク名</summary>
        public const string RES_TASKSETTING_ASP_LBLTASKNAME = "TaskSetting_asp_lblTaskName";

        /// <summary>お気に入りの復元</summary>
        public const string RES_TASKLOGIC_RECOVER_TASKNAME = "TaskLogic_Recover_TaskName";

        /// <summary>タスク名は{0}文字以下で入力してください。</summary>
        public const string RES_TASKSETTING_MAXIMUMCHARACTER_TASKNAME = "TaskSetting_MaximumCharacter_TaskName";

        /// <summary>コメント</summary>
        public const string RES_TASKSETTING_ASP_LBLTASKCOMMENT = "TaskSetting_asp_lblTaskComment";

        /// <summary>コメントは{0}文字以下で入力してください。</summary>
        public const string RES_TASKSETTING_MAXIMUMCHARACTER_COMMENT = "TaskSetting_MaximumCharacter_Comment";

        /// <summary>タスク毎にチェック状態を変えない</summary>
        public const string RES_TASKSETTING_CBOXNEWTASK = "TaskSetting_cboxNewTask";

        /// <summary>スケジュール設定</summary>
        public const string RES_TASKSETTING_ASP_LBLSCHEDULE = "TaskSetting_asp_lblSchedule";

        /// <summary>インストール時に起動</summary>
        public const string RES_TASKSETTING_ASP_LBLSTARTONINSTALLTITLE = "TaskSetting_asp_lblStartOnInstallTitle";

        /// <summary>インストール時にアプリケーションを起動する</summary>
        public const string RES_TASKSETTING_ASP_CHBSTARTONINSTALLTITLE = "TaskSetting_asp_chbStartOnInstallTitle";

        /// <summary>結果通知先メールアドレスを入力：</summary>
        public const string RES_TASKSETTING_ASP_LBLINPUTMAIL = "TaskSetting_asp_lblInputMail";
        #endregion

        #region タスク確認画面
        /// <summary>タスク確認</summary>
        public const string RES_TASKCONFIRM_ASP_LBLTITLE = "TaskConfirm_asp_lblTitle";

        /// <summary>タスク情報を確認してください</summary>
        public const string RES_TASKCONFIRM_ASP_LBLGUIDANCE = "TaskConfirm_asp_lblGuidance";

        /// <summary>タスク詳細</summary>
        public const string RES_TASKCONFIRM_ASP_LBLTASKCONFIRMTITLE = "TaskConfirm_asp_lblTaskConfirmTitle";

        /// <summary>設定情報</summary>
        public const string RES_TASKCONFIRM_ASP_LBLTASKSETTING = "TaskConfirm_asp_lblTaskSetting";

        /// <summary>タスク名</summary>
        public const string RES_TASKCONFIRM_ASP_LBLTASKNAME = "TaskConfirm_asp_lblTaskName";

        /// <summary>コメント</summary>
        public const string RES_TASKCONFIRM_ASP_LBLTASKCOMMENT = "TaskConfirm_asp_lblTaskComment";

        /// <summary>「新規タスク」</summary>
        public const string RES_TASKCONFIRM_ASP_LBLNEWTASK = "TaskConfirm_asp_lblNewTask";

        /// <summary>（タスク毎に保存する）</summary>
        public const string RES_TASKCONFIRM_NEWTASKOK = "TaskConfirm_NewTaskOk";

        /// <summary>（タスク毎に保存しない）</summary>
        public const string RES_TASKCONFIRM_NEWTASKOFF = "TaskConfirm_NewTaskOff";

        /// <summary>スケジュール設定情報</summary>
        public const string RES_TASKCONFIRM_ASP_LBLSCEDULESETTINGTITLE = "TaskConfirm_asp_lblSceduleSettingTitle";

        /// <summary>インストール時に起動</summary>
        public const string RES_TASKCONFIRM_ASP_LBLSTARTONINSTALLTITLE
            = "TaskConfirm_asp_lblStartOnInstallTitle";

        /// <summary>起動</summary>
        public const string RES_TASKCONFIRM_ASP_LBLSTARTONINSTALL
            = "TaskConfirm_asp_lblStartOnInstall";

        /// <summary>（起動する）</summary>
        public const string RES_TASKCONFIRM_STARTONINSTALL_ON
            = "TaskConfirm_StartOnInstall_On";

        /// <summary>（起動しない）</summary>
        public const string RES_TASKCONFIRM_STARTONINSTALL_OFF
            = "TaskConfirm_StartOnInstall_Off";

        /// <summary>結果通知先メールアドレス</summary>
        public const string RES_TASKCONFIRM_ASP_LBLADDRESSINPUTTITLE = "TaskConfirm_asp_lblAddressInputTitle";

        /// <summary>
        /// 対象機器情報
        /// </summary>
        public const string RES_TASKCONFIRM_ASP_LBLTARGETDEVICE = "TaskConfirm_asp_lblTargetDevice";
        #endregion

        #region タスク確認画面共通
        /// <summary>
        /// Label key for the selected devices on the task confirmation pages. This region's label
        /// marks its keys as common to those pages, and they use the TaskConfirmPage_ prefix, while
        /// the confirmation region just above uses TaskConfirm_. The two prefixes form separate
        /// sets of keys, and both continue in later flow regions: TaskConfirmPage_ for the settings
        /// and device-group rows, and TaskConfirm_ for the version-check rows.
        /// </summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLSELECTDEVICE = "TaskConfirmPage_asp_lblSelectDevice";
        /// <summary>
        /// Label key for the target applications on the shared confirmation pages. The value keeps
        /// the abbreviation Appli as it stands, the same form used in
        /// RegisteredTaskDetail_asp_lblAppliHeader.
        /// </summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLTARGETAPPLI = "TaskConfirmPage_asp_lblTargetAppli";
        /// <summary>
        /// Label key for the selected applications on the shared confirmation pages. It differs
        /// from the key above only in Select versus Target, so callers must choose the correct one
        /// by constant name.
        /// </summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLSELECTAPPLI = "TaskConfirmPage_asp_lblSelectAppli";
        #endregion

        #region タスク登録結果画面
        /// <summary>タスク登録結果</summary>
        public const string RES_REGISTTASK_ASP_LBLTITLE = "RegistTask_asp_lblTitle";

        /// <summary>タスクを実行するには「登録」ボタンを押してください</summary>
        public const string RES_REGISTTASK_ASP_LBLRESULT = "RegistTask_asp_lblResult";

        /// <summary>リトライ</summary>
        public const string RES_REGISTTASK_ASP_BTNRETRY = "RegistTask_asp_btnReTry";

        /// <summary>登録</summary>
        public const string RES_REGISTTASK_ASP_BTNCONFIRM = "RegistTask_asp_btnConfirm";
        #endregion

        #region アプリケーションアンインストール

        #region アプリケーション選択画面
        /// <summary>
        /// Guidance key for the application selection step of the uninstall flow. It is a sibling
        /// of RES_APPLICATIONSELECT_INSTALLGUIDANCE, _UPDATELICENSEGUIDANCE, _STARTAPPGUIDANCE and
        /// _STOPAPPGUIDANCE. The value writes UnInstall with a capital I, while the
        /// ApplicationUninstallTask_ and Mail_UninstallApp_ keys write Uninstall. Since the value
        /// is the key, that capitalization stays as written.
        /// </summary>
        public const string RES_APPLICATIONSELECT_UNINSTALLGUIDANCE = "ApplicationSelect_UnInstallGuidance";
        #endregion

        #region 機器選択画面
        /// <summary>
        /// Guidance key for the device selection step of the uninstall flow. Every DeviceSelect_
        /// guidance key in this class has a _Recovery partner, as the next constant shows; the
        /// install pair's summary labels that partner as recovery mode. The pairing holds for all
        /// eight flows here: install, uninstall, license update, start, stop, and retrieving,
        /// distributing and deleting settings.
        /// </summary>
        public const string RES_DEVICESELECT_UNINSTALLGUIDANCE = "DeviceSelect_UnInstallGuidance";
        /// <summary>
        /// Recovery-mode partner of the uninstall device selection guidance. Its value is the
        /// uninstall guidance key with _Recovery appended, and it keeps the same UnInstall
        /// capitalization.
        /// </summary>
        public const string RES_DEVICESELECT_UNINSTALLGUIDANCE_RECOVERY = "DeviceSelect_UnInstallGuidance_Recovery";
        #endregion

        #region 機器認証画面
        /// <summary>機器認証</summary>
        public const string RES_DEVICEAUTH_ASP_LBLTITLE = "DeviceAuth_asp_lblTitle";

        /// <summary>アプリケーションアンインストールタスク</summary>
        public const string RES_APPLICATIONUNINSTALLTASK_DEVICEAUTH_ASP_LBLGUIDANCE = "ApplicationUninstallTask_DeviceAuth_asp_lblGuidance";
        #endregion

        #region タスク確認画面
        /// <summary>
        /// Label key for a device group on the confirmation page, declared inside the uninstall
        /// region. Its TaskConfirmPage_ prefix matches the shared confirmation keys rather than
        /// anything uninstall-specific. The registered task detail screen has its own counterpart,
        /// RES_REGISTEREDTASKDETAIL_ASP_LBLSELECTDEVICEGROUP, whose summary is the device group.
        /// </summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLSELECTDEVICEGROUP
            = "TaskConfirmPage_asp_lblSelectDeviceGroup";
        #endregion

        #endregion

        #region ライセンス更新

        #region アプリケーション選択画面
        /// <summary>ライセンス更新ガイダンス</summary>
        public const string RES_APPLICATIONSELECT_UPDATELICENSEGUIDANCE = "ApplicationSelect_UpdateLicenseGuidance";
        #endregion

        #region 機器選択画面
        /// <summary>ライセンスを更新する機器にチェックを入れて「次のページに進む」ボタンを押してください</summary>
        public const string RES_DEVICESELECT_UPDATELICENSEGUIDANCE = "DeviceSelect_UpdateLicenseGuidance";
        /// <summary>
        /// Recovery-mode partner of the license-update device selection guidance just above. Like
        /// the other recovery keys, its value is the normal guidance key with _Recovery appended.
        /// </summary>
        public const string RES_DEVICESELECT_UPDATELICENSEGUIDANCE_RECOVERY = "DeviceSelect_UpdateLicenseGuidance_Recovery";
        #endregion

        #region 認証設定画面
        /// <summary>ライセンスを更新する対象機器の認証情報を入力してください</summary>
        public const string RES_AUTHSETTING_UPDATELICENSEGUIDANCE = "AuthSetting_UpdateLicenseGuidance";
        #endregion

        #region ライセンス選択画面
        /// <summary>更新するライセンスを選択してください</summary>
        public const string RES_LICENSESELECT_UPDATELICENSEGUIDANCE = "LicenseSelect_UpdateLicenseGuidance";
        #endregion
        #endregion

        #region アプリケーション起動

        #region 機器選択画面
        /// <summary>アプリケーション起動する機器にチェックを入れて「次のページに進む」ボタンを押してください</summary>
        public const string RES_DEVICESELECT_STARTAPPGUIDANCE = "DeviceSelect_StartAppGuidance";
        /// <summary>
        /// Recovery-mode partner of the start-application device selection guidance. The two keys
        /// differ only by the _Recovery suffix in both the constant name and the value.
        /// </summary>
        public const string RES_DEVICESELECT_STARTAPPGUIDANCE_RECOVERY = "DeviceSelect_StartAppGuidance_Recovery";
        #endregion

        #region 機器認証画面

        /// <summary>アプリケーション起動タスク</summary>
        public const string RES_APPLICATIONSTARTTASK_DEVICEAUTH_ASP_LBLGUIDANCE = "ApplicationStartTask_DeviceAuth_asp_lblGuidance";
        #endregion

        #region アプリケーション選択画面
        /// <summary>起動するアプリケーションにチェックを入れて「次のページに進む」ボタンを押してください</summary>
        public const string RES_APPLICATIONSELECT_STARTAPPGUIDANCE = "ApplicationSelect_StartAppGuidance";
        #endregion

        #endregion

        #region アプリケーション停止

        #region 機器選択画面
        /// <summary>アプリケーション停止する機器にチェックを入れて「次のページに進む」ボタンを押してください</summary>
        public const string RES_DEVICESELECT_STOPAPPGUIDANCE = "DeviceSelect_StopAppGuidance";
        /// <summary>
        /// Recovery-mode partner of the stop-application device selection guidance. It completes
        /// the start and stop pair, which use the same naming pattern.
        /// </summary>
        public const string RES_DEVICESELECT_STOPAPPGUIDANCE_RECOVERY = "DeviceSelect_StopAppGuidance_Recovery";
        #endregion

        #region 機器認証画面
        /// <summary>アプリケーション停止タスク</summary>
        public const string RES_APPLICATIONSTOPTASK_DEVICEAUTH_ASP_LBLGUIDANCE = "ApplicationStopTask_DeviceAuth_asp_lblGuidance";
        #endregion

        #region アプリケーション選択画面
        /// <summary>停止するアプリケーションにチェックを入れて「次のページに進む」ボタンを押してください</summary>
        public const string RES_APPLICATIONSELECT_STOPAPPGUIDANCE = "ApplicationSelect_StopAppGuidance";
        #endregion

        #endregion

        #region 一括設定ファイルの管理
        #region バックアップファイル一覧画面
        /// <summary>
        /// タイトル
        /// </summary>
        public const string RES_BACKUPFILEMANAGE_ASP_LBLTITLE
            = "BackupFileManage_asp_lblTitle";

        /// <summary>
        /// ガイダンス
        /// </summary>
        public const string RES_BACKUPFILEMANAGE_ASP_LBLGUIDANCE
            = "BackupFileManage_asp_lblGuidance";

        /// <summary>
        /// 表示形式
        /// </summary>
        public const string RES_BACKUPFILELIST_ASP_LBLGRIDVIEWTITLE
            = "BackupFileList_asp_lblGridViewTitle";

        /// <summary>自動削除</summary>
        public const string RES_BACKUPFILELIST_ASP_CHBAUTODELETETITLE
            = "BackupFileList_asp_chbAutoDeleteTitle";

        /// <summary>自動削除の注意書き</summary>
        public const string RES_BACKUPFILELIST_ASP_LBLAUTODELETENOTICE
            = "BackupFileList_asp_lblAutoDeleteNotice";

        /// <summary>削除ボタン情報</summary>
        public const string RES_TOOLBAR_BACKUPFILE_DELETE
            = "ToolBar_BackupFile_Delete";

        /// <summary>復元ファイル出力ボタン情報</summary>
        public const string RES_TOOLBAR_BACKUPFILE_EXPORT
            = "ToolBar_BackupFile_Export";

        /// <summary>設定情報ファイル登録ボタン情報</summary>
        public const string RES_TOOLBAR_BACKUPFILE_IMPORT
            = "ToolBar_BackupFile_Import";

        /// <summary>
        /// 設定情報ファイル情報Header部
        /// </summary>
        public const string RES_BACKUPFILELIST_ASP_LNBBACKUPFILENAMEHEADER
            = "BackupFileList_asp_lnbBackupFileNameHeader";

        /// <summary>取得元</summary>
        public const string RES_BACKUPFILELIST_ASP_LNBSOURCEHEADER
            = "BackupFileList_asp_lnbSourceHeader";

        /// <summary>インポートファイル</summary>
        public const string RES_BACKUPFILE_REGISTED_IMPORTFILE
            = "BackupFile_Registed_ImportFile";

        /// <summary>機器名</summary>
        public const string RES_BACKUPFILELIST_ASP_LNBDEVICENAMEHEADER
            = "BackupFileList_asp_lnbDeviceNameHeader";

        /// <summary>IPアドレス</summary>
        public const string RES_BACKUPFILELIST_ASP_LNBIPV4ADDRESSHEADER
            = "BackupFileList_asp_lnbIPv4AddressHeader";

        /// <summary>IPv6アドレス</summary>
        public const string RES_BACKUPFILELIST_ASP_LNBIPV6ADDRESSHEADER
            = "BackupFileList_asp_lnbIPv6AddressHeader";

        /// <summary>オプション設定</summary>
        public const string RES_BACKUPFILELIST_ASP_LNBCONFIGURATIONHEADER
            = "BackupFileList_asp_lnbConfigurationHeader";

        /// <summary>登録済</summary>
        public const string RES_BACKUPFILELIST_CONFIGURATION_REGISTED
            = "BackupFileList_Configuration_Registed";

        /// <summary>未登録</summary>
        public const string RES_BACKUPFILELIST_CONFIGURATION_NOTREGISTED
            = "BackupFileList_Configuration_NotRegisted";

        /// <summary>環境設定</summary>
        public const string RES_BACKUPFILELIST_ASP_LNBPREFERENCEHEADER
            = "BackupFileList_asp_lnbPreferenceHeader";

        /// <summary>登録済</summary>
        public const string RES_BACKUPFILELIST_PREFERENCE_REGISTED
            = "BackupFileList_Preference_Registed";

        /// <summary>未登録</summary>
        public const string RES_BACKUPFILELIST_PREFERENCE_NOTREGISTED
            = "BackupFileList_Preference_NotRegisted";

        /// <summary>
        /// 登録日時
        /// </summary>
        public const string RES_BACKUPFILELIST_ASP_LNBADDDATETIMEHEADER
            = "BackupFileList_asp_lnbAddDateTimeHeader";

        #endregion

        #region バックアップファイルインポート画面
        /// <summary>
        /// タイトル
        /// </summary>
        public const string RES_BACKUPFILEIMPORTPAGE_ASP_LBLTITLE
            = "BackupFileImportPage_asp_lblTitle";

        /// <summary>
        /// ガイダンス
        /// </summary>
        public const string RES_BACKUPFILEIMPORTPAGE_ASP_LBLGUIDANCE
            = "BackupFileImportPage_asp_lblGuidance";

        /// <summary>
        /// ファイル選択入力
        /// </summary>
        public const string RES_BACKUPFILEIMPORTPAGE_ASP_LBLSELECTFILETITLE
            = "BackupFileImportPage_asp_lblSelectFileTitle";

        /// <summary>
        /// インポートファイル項目名
        /// </summary>
        public const string RES_BACKUPFILEIMPORTPAGE_ASP_LBLBACKUPFILENAME
            = "BackupFileImportPage_asp_lblBackupFileName";

        /// <summary>
        /// パスコード項目名
        /// </summary>
        public const string RES_BACKUPFILEIMPORTPAGE_ASP_LBPASSCODE
            = "BackupFileImportPage_asp_lbPassCode";

        /// <summary>
        /// ファイル選択
        /// </summary>
        public const string RES_BACKUPFILEIMPORTPAGE_ASP_LBLFILENAME
            = "BackupFileImportPage_asp_lblFileName";
        #endregion

        #region バックアップファイル出力画面
        /// <summary>
        /// タイトル
        /// </summary>
        public const string RES_BACKUPFILEEXPORTPAGE_ASP_LBLTITLE
            = "BackupFileExportPage_asp_lblTitle";

        /// <summary>コンテンツ操作エリア：バックアップファイル出力画面に戻る</summary>
        public const string RES_OPERATIONBAR_BUTTON_BACKUPFILELIST_BACK
            = "OperationBar_Button_BackupFileList_Back";

        /// <summary>
        /// ガイダンス
        /// </summary>
        public const string RES_BACKUPFILEEXPORTPAGE_ASP_LBLGUIDANCE
            = "BackupFileExportPage_asp_lblGuidance";

        /// <summary>
        /// パスコード設定
        /// </summary>
        public const string RES_BACKUPFILEEXPORTPAGE_ASP_LBLPASSCODESETTINGTITLE
            = "BackupFileExportPage_asp_lblPassCodeSettingTitle";

        /// <summary>
        /// パスコード（任意入力）：項目名
        /// </summary>
        public const string RES_BACKUPFILEEXPORTPAGE_ASP_LBLPASSCODE
            = "BackupFileExportPage_asp_lblPassCode";

        /// <summary>
        /// ファイル情報
        /// </summary>
        public const string RES_BACKUPFILEEXPORTPAGE_ASP_LBLBACKUPFILEINFOTITLE
            = "BackupFileExportPage_asp_lblBackupFileInfoTitle";

        /// <summary>
        /// ファイル名
        /// </summary>
        public const string RES_BACKUPFILEEXPORTPAGE_ASP_LBLBACKUPFILENAME
            = "BackupFileExportPage_asp_lblBackupFileName";

        /// <summary>
        /// 設定取得機器
        /// </summary>
        public const string RES_BACKUPFILEEXPORTPAGE_ASP_LBLSOURCE
            = "BackupFileExportPage_asp_lblSource";

        /// <summary>
        /// 機器名
        /// </summary>
        public const string RES_BACKUPFILEEXPORTPAGE_ASP_LBLDEVICENAME
            = "BackupFileExportPage_asp_lblDeviceName";

        /// <summary>IPアドレス
        /// </summary>
        public const string RES_BACKUPFILEEXPORTPAGE_ASP_LBLIPV4ADDRESS
            = "BackupFileExportPage_asp_lblIPv4Address";

        /// <summary>設定取得日時</summary>
        public const string RES_BACKUPFILEEXPORTPAGE_ASP_LBLADDDATETIME
            = "BackupFileExportPage_asp_lblAddDateTime";
        #endregion

        #region バックアップファイル情報表示画面
        /// <summary>
        /// タイトル
        /// </summary>
        public const string RES_BACKUPDETAILINFO_ASP_LBLTITLE
            = "BackupDetailInfo_asp_lblTitle";

        /// <summary>
        /// 一括設定ファイル情報
        /// </summary>
        public const string RES_BACKUPDETAILINFO_ASP_LBLBACKUPINFOTITLE
            = "BackupDetailInfo_asp_lblBackupInfoTitle";

        /// <summary>
        /// Header：ファイル名
        /// </summary>
        public const string RES_BACKUPDETAILINFO_ASP_LBLBACKUPFILENAMETITLE
            = "BackupDetailInfo_asp_lblBackupFileNameTitle";

        /// <summary>
        /// Header：設定情報種別
        /// </summary>
        public const string RES_BACKUPDETAILINFO_ASP_LBLBACKUPDATATYPETITLE
            = "BackupDetailInfo_asp_lblBackupDataTypeTitle";

        /// <summary>
        /// オプション設定
        /// </summary>
        public const string RES_BACKUPDETAILINFO_ASP_DRPCONFIGURATION
            = "BackupDetailInfo_asp_drpConfiguration";

        /// <summary>
        /// 環境設定
        /// </summary>
        public const string RES_BACKUPDETAILINFO_ASP_DRPPREFERENCE
            = "BackupDetailInfo_asp_drpPreference";
        #endregion

        #region バックアップ対象アプリケーション一覧画面
        /// <summary>
        /// 表示形式
        /// </summary>
        public const string RES_BACKUPTARGETAPPLISTCTRL_ASP_LBLGRIDVIEWTITLE
            = "BackupTargetAppListCtrl_asp_lblGridViewTitle";

        /// <summary>
        /// アプリケーション名
        /// </summary>
        public const string RES_BACKUPTARGETAPPLISTCTRL_ASP_LNBAPPNAMEHEADER
            = "BackupTargetAppListCtrl_asp_lnbAppNameHeader";

        /// <summary>
        /// アプリ名なし
        /// </summary>
        public const string RES_BACKUPTARGETAPPLISTCTRL_ASP_LBLAPPNAME_NOTHING
            = "BackupTargetAppListCtrl_asp_lblAppName_Nothing";

        /// <summary>
        /// アプリケーションID
        /// </summary>
        public const string RES_BACKUPTARGETAPPLISTCTRL_ASP_LNBAPPIDHEADER
            = "BackupTargetAppListCtrl_asp_lnbAppIDHeader";

        /// <summary>
        /// 種別
        /// </summary>
        public const string RES_BACKUPTARGETAPPLISTCTRL_ASP_LNBAPPTYPEHEADER
            = "BackupTargetAppListCtrl_asp_lnbAppTypeHeader";
        #endregion

        #region 機器選択画面
        /// <summary>
        /// Guidance key for the device selection step when retrieving setting-data files. The
        /// device authentication guidance for the same flow is
        /// RES_DEVICEAUTH_RETRIEVEBACKUPGUIDANCE just below, and it shares the RetrieveBackup
        /// wording.
        /// </summary>
        public const string RES_DEVICESELECT_RETRIEVEBACKUPGUIDANCE = "DeviceSelect_RetrieveBackupGuidance";
        /// <summary>
        /// Recovery-mode partner of the retrieve guidance above, formed by the usual _Recovery
        /// suffix.
        /// </summary>
        public const string RES_DEVICESELECT_RETRIEVEBACKUPGUIDANCE_RECOVERY = "DeviceSelect_RetrieveBackupGuidance_Recovery";
        #endregion

        #region 機器認証画面
        /// <summary>設定情報ファイル取得タスク</summary>
        public const string RES_DEVICEAUTH_RETRIEVEBACKUPGUIDANCE = "DeviceAuth_RetrieveBackupGuidance";
        #endregion

        #region マルチ Device認証Control
        /// <summary>認証情報を入力してください</summary>
        public const string RES_MULTIDEVCEAUTHCTRL_ASP_LBLINPUTAUTHINFOTITLE = "MultiDevceAuthCtrl_asp_lblInputAuthInfoTitle";

        /// <summary>対象機器認証情報</summary>
        public const string RES_MULTIDEVCEAUTHCTRL_ASP_LBLAUTHTYPE = "MultiDevceAuthCtrl_asp_lblAuthType";

        /// <summary>・認証設定</summary>
        public const string RES_MULTIDEVCEAUTHCTRL_ASP_LBLSETTINGTABLETITLE = "MultiDevceAuthCtrl_asp_lblSettingTableTitle";

        /// <summary>ドメイン名</summary>
        public const string RES_MULTIDEVCEAUTHCTRL_ASP_LBLINPURAUTHINFO_DOMAINNAME = "MultiDevceAuthCtrl_asp_lblInpurAuthInfo_DomainName";

        /// <summary>サーバー名</summary>
        public const string RES_MULTIDEVCEAUTHCTRL_ASP_LBLINPURAUTHINFO_SERVERNAME = "MultiDevceAuthCtrl_asp_lblInpurAuthInfo_ServerName";

        /// <summary>アカウント</summary>
        public const string RES_MULTIDEVCEAUTHCTRL_ASP_LBLINPURAUTHINFO_ACCOUNT = "MultiDevceAuthCtrl_asp_lblInpurAuthInfo_Account";

        /// <summary>パスワード</summary>
        public const string RES_MULTIDEVCEAUTHCTRL_ASP_LBLINPURAUTHINFO_PASSWORD = "MultiDevceAuthCtrl_asp_lblInpurAuthInfo_Password";

        /// <summary>一括設定</summary>
        public const string RES_MULTIDEVCEAUTHCTRL_BUTTON_BATCHSETTING = "MultiDevceAuthCtrl_Button_BatchSetting";

        /// <summary>機器名</summary>
        public const string RES_MULTIDEVCEAUTHCTRL_ASP_LNBDEVICENAMEHEADER = "MultiDevceAuthCtrl_asp_lnbDeviceNameHeader";

        /// <summary>IPv4アドレス</summary>
        public const string RES_MULTIDEVCEAUTHCTRL_ASP_LNBIPV4ADDRESSHEADER = "MultiDevceAuthCtrl_asp_lnbIPv4AddressHeader";

        /// <summary>IPv6アドレス</summary>
        public const string RES_MULTIDEVCEAUTHCTRL_ASP_LNBIPV6ADDRESSHEADER = "MultiDevceAuthCtrl_asp_lnbIPv6AddressHeader";

        /// <summary>ドメイン名</summary>
        public const string RES_MULTIDEVCEAUTHCTRL_ASP_LBLDOMAINNAMEHEADER = "MultiDevceAuthCtrl_asp_lblDomainNameHeader";

        /// <summary>サーバー名</summary>
        public const string RES_MULTIDEVCEAUTHCTRL_ASP_LBLSERVERNAMEHEADER = "MultiDevceAuthCtrl_asp_lblServerNameHeader";

        /// <summary>アカウント</summary>
        public const string RES_MULTIDEVCEAUTHCTRL_ASP_LBLACCOUNTHEADER = "MultiDevceAuthCtrl_asp_lblAccountHeader";

        /// <summary>パスワード</summary>
        public const string RES_MULTIDEVCEAUTHCTRL_ASP_LBLPASSWORDHEADER = "MultiDevceAuthCtrl_asp_lblPasswordHeader";

        /// <summary>認証結果</summary>
        public const string RES_MULTIDEVCEAUTHCTRL_ASP_LNBAUTHRESULTHEADER = "MultiDevceAuthCtrl_asp_lnbAuthResultHeader";
        #endregion

        #region 対象アプリケーション確認画面

        /// <summary>設定情報ファイル取得情報</summary>
        public const string RES_BACKUPTARGETSELECT_RETRIEVEBACKUPTITLE = "BackupTargetSelect_RetrieveBackupTitle";

        /// <summary>取得対象を選んでください</summary>
        public const string RES_BACKUPTARGETSELECT_RETRIEVEBACKUPGUIDANCE = "BackupTargetSelect_RetrieveBackupGuidance";

        /// <summary>バックアップ対象</summary>
        public const string RES_BACKUPTARGETSELECT_ASP_LBLBACKUPTARGETTITLE = "BackupTargetSelect_asp_lblBackupTargetTitle";

        /// <summary>オプション設定</summary>
        public const string RES_BACKUPTARGETSELECT_ASP_CHBBACKUPCONFIGURATION = "BackupTargetSelect_asp_chbBackupConfiguration";

        /// <summary>環境設定</summary>
        public const string RES_BACKUPTARGETSELECT_ASP_CHBBACKUPPREFERENCE = "BackupTargetSelect_asp_chbBackupPreference";

        /// <summary>バックアップ対象アプリケーション</summary>
        public const string RES_BACKUPTARGETSELECT_ASP_LBLBACKUPAPPLICATIONTARGETTITLE = "BackupTargetSelect_asp_lblBackupApplicationTargetTitle";

        /// <summary>全てのアプリケーションを対象とする</summary>
        public const string RES_BACKUPTARGETSELECT_ASP_RADBACKUPALLAPPLICATION = "BackupTargetSelect_asp_radBackupAllApplication";

        /// <summary>以下のアプリケーションを対象とする</summary>
        public const string RES_BACKUPTARGETSELECT_ASP_RADBACKUPSELECTAPPLICATION = "BackupTargetSelect_asp_radBackupSelectApplication";

        /// <summary>取得対象機器</summary>
        public const string RES_BACKUPTARGETSELECT_ASP_LBLAPPLISTTITLE = "BackupTargetSelect_asp_lblAppListTitle";
        #endregion

        #region タスク名情報入力画面

        /// <summary>設定ファイルバージョンチェック</summary>
        public const string RES_TASKSETTING_ASP_LBLGETBACKUPCHECKVERSIONTITLE = "TaskSetting_asp_lblGetBackupCheckVersionTitle";

        /// <summary>機器アプリケーションと一致しない設定ファイル取得しない</summary>
        public const string RES_TASKSETTING_ASP_CHBGETBACKUPCHECKVERSION = "TaskSetting_asp_chbGetBackupCheckVersion";

        #endregion

        #region タスク確認画面

        /// <summary>設定ファイルバージョンチェック</summary>
        public const string RES_TASKCONFIRM_ASP_LBLGETBACKUPCHECKVERSIONTITLE = "TaskConfirm_asp_lblGetBackupCheckVersionTitle";

        /// <summary>設定ファイルバージョンチェック</summary>
        public const string RES_TASKCONFIRM_ASP_LBLGETBACKUPCHECKVERSIONHEADER = "TaskConfirm_asp_lblGetBackupCheckVersionHeader";

        /// <summary>（機器アプリケーションと一致しない設定ファイルを取得しない）</summary>
        public const string RES_TASKCONFIRM_GETBACKUPCHECKVERSION_ON = "TaskConfirm_GetBackupCheckVersion_On";

        /// <summary>（ファイルバージョンチェックしない）</summary>
        public const string RES_TASKCONFIRM_GETBACKUPCHECKVERSION_OFF = "TaskConfirm_GetBackupCheckVersion_Off";

        /// <summary>
        /// Section title key for the backup type of a retrieve task on the confirmation page. With
        /// the header key below, the three value keys that follow (_ALL, _Configuration,
        /// _Preference) have summaries for everything, option settings and environment settings.
        /// The registered task detail screen repeats this structure under RegisteredTaskDetail_
        /// keys, where the all-value is written _All rather than _ALL, so the two cannot be matched
        /// by exact suffix.
        /// </summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLGETBACKUPTYPETITLE
            = "TaskConfirmPage_asp_lblGetBackupTypeTitle";

        /// <summary>
        /// Header key for the backup type row on the confirmation page. The value contains Backup
        /// twice (GetBackupBackupTypeHeader), and because the value is the key it stays exactly as
        /// written. The registered task detail counterpart,
        /// RES_REGISTEREDTASKDETAIL_ASP_LBLGETBACKUPTYPEHEADER, has only one Backup.
        /// </summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLGETBACKUPBACKUPTYPEHEADER
            = "TaskConfirmPage_asp_lblGetBackupBackupTypeHeader";

        /// <summary>すべて</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLBACKUPTYPE_ALL
            = "TaskConfirmPage_asp_lblBackupType_ALL";

        /// <summary>オプション設定</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLBACKUPTYPE_CONFIGURATION
            = "TaskConfirmPage_asp_lblBackupType_Configuration";

        /// <summary>環境設定</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLBACKUPTYPE_PREFERENCE
            = "TaskConfirmPage_asp_lblBackupType_Preference";

        /// <summary>取得対象アプリケーション</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLGETBACKUPAPPTARGET
            = "TaskConfirmPage_asp_lblGetBackupAppTarget";

        /// <summary>すべてのアプリケーション</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLGETBACKUPAPPTARGET_ALLAPPLICATION
            = "TaskConfirmPage_asp_lblGetBackupAppTarget_AllApplication";

        /// <summary>指定したアプリケーション</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLGETBACKUPAPPTARGET_SELECTAPPLICATION
            = "TaskConfirmPage_asp_lblGetBackupAppTarget_SelectApplication";

        /// <summary>取得対象アプリケーション数</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLGETBACKUPAPPLICATIONTARGETCOUNT
            = "TaskConfirmPage_asp_lblGetBackupApplicationTargetCount";
        #endregion

        #region 機器選択画面
        /// <summary>
        /// Guidance key for the device selection step when distributing setting-data files. The
        /// device authentication guidance for this flow, RES_DEVICEAUTH_DISTSETTINGDATAGUIDANCE,
        /// follows in the next region.
        /// </summary>
        public const string RES_DEVICESELECT_DISTSETTINGDATAGUIDANCE = "DeviceSelect_DistSettingDataGuidance";
        /// <summary>
        /// Recovery-mode partner of the distribution device selection guidance, formed by the
        /// _Recovery suffix.
        /// </summary>
        public const string RES_DEVICESELECT_DISTSETTINGDATAGUIDANCE_RECOVERY = "DeviceSelect_DistSettingDataGuidance_Recovery";
        #endregion

        #region 機器認証画面
        /// <summary>設定情報ファイル配信</summary>
        public const string RES_DEVICEAUTH_DISTSETTINGDATAGUIDANCE = "DeviceAuth_DistSettingDataGuidance";
        #endregion

        #region バックアップファイル選択画面
        /// <summary>設定情報ファイル配信情報</summary>
        public const string RES_BACKUPFILESELECT_DISTSETTINGDATATITLE = "BackupFileSelect_DistSettingDataTitle";

        /// <summary>配信する設定情報ファイルを選んでください</summary>
        public const string RES_BACKUPFILESELECT_DISTSETTINGDATAGUIDANCE = "BackupFileSelect_DistSettingDataGuidance";

        #region バックアップファイル絞込み設定画面（共通）

        /// <summary>絞込み条件</summary>
        public const string RES_BACKUPFILELIST_FILTER_ASP_LBLFILTERTYPESELECTTITLE = "BackupFileList_Filter_asp_lblFilterTypeSelectTitle";

        /// <summary>機器から取得</summary>
        public const string RES_BACKUPFILELIST_FILTER_FILTERTYPESELECT_GETFROMDEVICE = "BackupFileList_Filter_FilterTypeSelect_GetFromDevice";

        /// <summary>インポートファイル</summary>
        public const string RES_BACKUPFILELIST_FILTER_FILTERTYPESELECT_IMPORTFILE = "BackupFileList_Filter_FilterTypeSelect_ImportFile";

        /// <summary>絞込みの種類</summary>
        public const string RES_BACKUPFILELIST_FILTER_ASP_LBLFILTERTITLE = "BackupFileList_Filter_asp_lblFilterTitle";

        /// <summary>簡易</summary>
        public const string RES_BACKUPFILELIST_FILTERSELECT_SIMPLE = "BackupFileList_FilterSelect_Simple";

        /// <summary>詳細</summary>
        public const string RES_BACKUPFILELIST_FILTER_BUTTON_DETAIL = "BackupFileList_Filter_button_Detail";

        /// <summary>絞り込み</summary>
        public const string RES_BACKUPFILELIST_FILTER_BUTTON_APPLY = "BackupFileList_Filter_button_Apply";

        /// <summary>バックアップファイル名</summary>
        public const string RES_BACKUPFILELIST_FILTER_BACKUPFILENAME = "BackupFileList_Filter_BackupFileName";
        
        /// <summary>取得元</summary>
        public const string RES_BACKUPFILELIST_FILTER_SOURCE = "BackupFileList_Filter_Source";

        /// <summary>機器名</summary>
        public const string RES_BACKUPFILELIST_FILTER_DEVICENAME = "BackupFileList_Filter_DeviceName";

        /// <summary>IPv4アドレス</summary>
        public const string RES_BACKUPFILELIST_FILTER_IPV4ADDRESS = "BackupFileList_Filter_IPv4Address";

        /// <summary>IPv6アドレス</summary>
        public const string RES_BACKUPFILELIST_FILTER_IPV6ADDRESS = "BackupFileList_Filter_IPv6Address";

        /// <summary>設定情報ファイル一覧　取得形式：（機器取得）</summary>
        public const string RES_BACKUPFILELIST_LISTTITLE_GETFROMDEVICE = "BackupFileList_ListTitle_GetFromDevice";

        /// <summary>設定情報ファイル一覧　取得形式：（インポートファイル取得）</summary>
        public const string RES_BACKUPFILELIST_LISTTITLE_IMPORTFILE = "BackupFileList_ListTitle_ImportFile";

        /// <summary>使用メモ</summary>
        public const string RES_BACKUPFILELIST_FILTER_USINGNOTICE = "BackupFileList_Filter_UsingNotice";

        /// <summary>「バックアップファイル名」絞込み用ツールチップ</summary>
        public const string RES_BACKUPFILELIST_FILTERTOOLTIP_BACKUPFILENAME = "BackupFileList_FilterToolTip_BackupFileName";

        /// <summary>「取得元」絞込み用ツールチップ</summary>
        public const string RES_BACKUPFILELIST_FILTERTOOLTIP_SOURCE = "BackupFileList_FilterToolTip_Source";

        /// <summary>「機器名」絞込み用ツールチップ</summary>
        public const string RES_BACKUPFILELIST_FILTERTOOLTIP_DEVICENAME = "BackupFileList_FilterToolTip_DeviceName";

        /// <summary>「IPv4アドレス」絞込み用ツールチップ</summary>
        public const string RES_BACKUPFILELIST_FILTERTOOLTIP_IPV4ADDRESS = "BackupFileList_FilterToolTip_Ipv4Address";

        /// <summary>「IPv6アドレス」絞込み用ツールチップ</summary>
        public const string RES_BACKUPFILELIST_FILTERTOOLTIP_IPV6ADDRESS = "BackupFileList_FilterToolTip_Ipv6Address";

        /// <summary>取消</summary>
        public const string RES_BACKUPFILELIST_FILTER_BUTTON_CANCEL =
            "BackupFileList_Filter_button_Cancel";

        #endregion
        #endregion

        #region ファイル配信タイプ設定
        /// <summary>設定情報ファイル配信情報</summary>
        public const string RES_DISTTYPESETTING_DISTSETTINGDATATITLE = "DistTypeSetting_DistSettingDataTitle";

        /// <summary>配信する設定情報ファイルを選んでください</summary>
        public const string RES_DISTTYPESETTING_DISTSETTINGDATAGUIDANCE = "DistTypeSetting_DistSettingDataGuidance";

        /// <summary>配信対象アプリケーション</summary>
        public const string RES_DISTTYPESETTING_ASP_LBLSELECTAPPTYPETITLE = "DistTypeSetting_asp_lblSelectAppTypeTitle";

        /// <summary>全てのアプリケーションを対象とする</summary>
        public const string RES_DISTTYPESETTING_ASP_RADALLAPPLICATION = "DistTypeSetting_asp_radAllApplication";

        /// <summary>以下のアプリケーションを対象とする</summary>
        public const string RES_DISTTYPESETTING_ASP_RADSELECTAPPLICATION = "DistTypeSetting_asp_radSelectApplication";

        /// <summary>配信対象機器</summary>
        public const string RES_DISTTYPESETTING_ASP_LBLDISTAPPLISTH2TITLE = "DistTypeSetting_asp_lblDistAppListH2Title";
        #endregion

        #region 対象アプリケーション確認画面
        /// <summary>
        /// 配信対象
        /// </summary>
        public const string RES_DISTAPPLIST_ASP_LBLDISTTARGETHEADER
            = "DistAppList_asp_lblDistTargetHeader";

        /// <summary>オプション設定</summary>
        public const string RES_DISTAPPLIST_SETTINGSTYPE_CONFIGURATION
            = "DistAppList_SettingsType_Configuration";

        /// <summary>環境設定</summary>
        public const string RES_DISTAPPLIST_SETTINGSTYPE_PREFERENCE
            = "DistAppList_SettingsType_Preference";
        #endregion

        #region 配信条件入力画面

        /// <summary>設定ファイルバージョンチェック</summary>
        public const string RES_TASKSETTING_ASP_LBLDISTSETTINGCHECKVERSIONTITLE = "TaskSetting_asp_lblDistSettingCheckVersionTitle";

        /// <summary>機器アプリケーションと一致しない設定ファイル配信しない</summary>
        public const string RES_TASKSETTING_ASP_CHBDISTSETTINGCHECKVERSION = "TaskSetting_asp_chbDistSettingCheckVersion";

        #endregion

        #region 配信条件確認画面
        /// <summary>設定ファイルバージョンチェック</summary>
        public const string RES_TASKCONFIRM_ASP_LBLDISTSETTINGCHECKVERSIONTITLE = "TaskConfirm_asp_lblDistSettingCheckVersionTitle";

        /// <summary>設定ファイルバージョンチェック</summary>
        public const string RES_TASKCONFIRM_ASP_LBLDISTSETTINGCHECKVERSIONHEADER = "TaskConfirm_asp_lblDistSettingCheckVersionHeader";

        /// <summary>機器アプリケーションと一致しない設定ファイルを配信しない</summary>
        public const string RES_TASKCONFIRM_DISTSETTINGCHECKVERSION_ON = "TaskConfirm_DistSettingCheckVersion_On";

        /// <summary>（ファイルバージョンチェックしない）</summary>
        public const string RES_TASKCONFIRM_DISTSETTINGCHECKVERSION_OFF = "TaskConfirm_DistSettingCheckVersion_Off";
        /// <summary>
        /// Title key for the distribution setting-type section of the confirmation page. Its header
        /// and value keys are in the last region of this class instead:
        /// RES_TASKCONFIRMPAGE_ASP_LBLDISTSETTINGBACKUPTYPEHEADER and the DisSettingType_ All,
        /// Configuration and Preference keys. Their values drop the t of Dist, so a text search for
        /// DistSettingType finds only this title.
        /// </summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDISTSETTINGTYPETITLE
            = "TaskConfirmPage_asp_lblDistSettingTypeTitle";

        /// <summary>配信対象アプリケーション</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDISTRIBUTEAPPTYPEHEADER
            = "TaskConfirmPage_asp_lblDistributeAppTypeHeader";

        /// <summary>すべてのアプリケーション</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDISTRIBUTEALLAPP
            = "TaskConfirmPage_asp_lblDistributeAllApp";

        /// <summary>指定したアプリケーション</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDISTRIBUTESELECTAPP
            = "TaskConfirmPage_asp_lblDistributeSelectApp";

        /// <summary>設定ファイル</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDISTSETTINGBACKUPNAMEHEADER
            = "TaskConfirmPage_asp_lblDistSettingBackupNameHeader";

        /// <summary>対象アプリケーション情報</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDISTRIBUTEAPPINFOHEADER
            = "TaskConfirmPage_asp_lblDistributeAppInfoHeader";
        #endregion

        #region 配信対象アプリケーション一覧表示画面
        /// <summary>
        /// 表示形式
        /// </summary>
        public const string RES_DISTAPPLIST_ASP_LNBDISTTARGETHEADER
            = "DistAppList_asp_lnbDistTargetHeader";

        /// <summary>すべて</summary>
        public const string RES_DISTAPPLIST_SETTINGSTYPE_ALL =
            "DistAppList_SettingsType_All";
        #endregion
        #endregion

        #region 設定情報ファイル削除
        #region 機器選択画面
        /// <summary>
        /// Guidance key for the device selection step when deleting setting-data files. Its device
        /// authentication counterpart, RES_DEVICEAUTH_DELETESETTINGGUIDANCE, sits in the next
        /// region.
        /// </summary>
        public const string RES_DEVICESELECT_DELETESETTINGGUIDANCE = "DeviceSelect_DeleteSettingGuidance";
        /// <summary>
        /// Recovery-mode partner of the delete-settings device selection guidance. It is the last
        /// of the eight _Recovery keys in this class.
        /// </summary>
        public const string RES_DEVICESELECT_DELETESETTINGGUIDANCE_RECOVERY = "DeviceSelect_DeleteSettingGuidance_Recovery";
        #endregion

        #region 機器認証画面
        /// <summary>設定情報ファイル削除</summary>
        public const string RES_DEVICEAUTH_DELETESETTINGGUIDANCE = "DeviceAuth_DeleteSettingGuidance";
        #endregion

        #region 対象アプリケーション選択画面
        /// <summary>設定情報ファイル削除情報</summary>
        public const string RES_BACKUPTARGETSELECT_DELETESETTINGTITLE = "BackupTargetSelect_DeleteSettingTitle";

        /// <summary>削除対象を選んでください</summary>
        public const string RES_BACKUPTARGETSELECT_DELETESETTINGGUIDANCE = "BackupTargetSelect_DeleteSettingGuidance";

        /// <summary>削除対象</summary>
        public const string RES_BACKUPTARGETSELECT_ASP_LBLDELETETARGETTITLE = "BackupTargetSelect_asp_lblDeleteTargetTitle";

        /// <summary>オプション設定</summary>
        public const string RES_BACKUPTARGETSELECT_ASP_CHBDELETECONFIGURATION = "BackupTargetSelect_asp_chbDeleteConfiguration";

        /// <summary>環境設定</summary>
        public const string RES_BACKUPTARGETSELECT_ASP_CHBDELETEPREFERENCE = "BackupTargetSelect_asp_chbDeletePreference";

        /// <summary>削除対象アプリケーション</summary>
        public const string RES_BACKUPTARGETSELECT_ASP_LBLDELETEAPPLICATIONTARGETTITLE = "BackupTargetSelect_asp_lblDeleteApplicationTargetTitle";

        /// <summary>全てのアプリケーションを対象とする</summary>
        public const string RES_BACKUPTARGETSELECT_ASP_RADDELETEALLAPPLICATION = "BackupTargetSelect_asp_radDeleteAllApplication";

        /// <summary>以下のアプリケーションを対象とする</summary>
        public const string RES_BACKUPTARGETSELECT_ASP_RADDELETESELECTAPPLICATION = "BackupTargetSelect_asp_radDeleteSelectApplication";
        #endregion

        #region タスク確認画面
        /// <summary>
        /// Title key for the delete-settings type section on the confirmation page. Unlike the
        /// distribution flow, its header and all three value keys (DelSettingType_All,
        /// _Configuration, _Preference) follow directly below. The registered task detail screen
        /// mirrors them with RegisteredTaskDetail_asp_lblDelSettingType_ keys that use the same
        /// three suffixes.
        /// </summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDELSETTINGTYPETITLE
            = "TaskConfirmPage_asp_lblDelSettingTypeTitle";

        /// <summary>設定ファイル種別</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDELSETTINGBACKUPTYPEHEADER
            = "TaskConfirmPage_asp_lblDelSettingBackupTypeHeader";

        /// <summary>すべて</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDELSETTINGTYPE_ALL
            = "TaskConfirmPage_asp_lblDelSettingType_All";

        /// <summary>オプション設定</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDELSETTINGTYPE_CONFIGURATION
            = "TaskConfirmPage_asp_lblDelSettingType_Configuration";

        /// <summary>環境設定</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDELSETTINGTYPE_PREFERENCE
            = "TaskConfirmPage_asp_lblDelSettingType_Preference";

        /// <summary>削除対象アプリケーション</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDELSETTINGAPPTARGET
            = "TaskConfirmPage_asp_lblDelSettingAppTarget";

        /// <summary>すべてのアプリケーション</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDELSETTINGAPPTARGET_ALLAPPLICATION
            = "TaskConfirmPage_asp_lblDelSettingAppTarget_AllApplication";

        /// <summary>指定したアプリケーション</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDELSETTINGAPPTARGET_SELECTAPPLICATION
            = "TaskConfirmPage_asp_lblDelSettingAppTarget_SelectApplication";

        /// <summary>削除対象アプリケーション数</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDELSETTINGAPPLICATIONTARGETCOUNT
            = "TaskConfirmPage_asp_lblDelSettingApplicationTargetCount";
        #endregion
        #endregion

        #region 機器リスト

        #region 機器リスト画面
        //表示メッセージ機器リスト画面の名前付け
        //対象項目ドットの後に機器リスト画面の状態を表示  ex) コンテンツ領域 > 全体タイトル(ListTitle_AllDevice) contents_ListTitle_AllDevice

        /// <summary>
        /// タイトル
        /// </summary>
        public const string RES_DEVICELIST_ASP_LBLTITLE
            = "DeviceList_asp_lblTitle";

        //ガイダンス
        public const string RES_DEVICELIST_GUIDANCE
            = "DeviceList_Guidance";

        /// <summary>
        /// 表示フィルタ
        /// </summary>
        public const string RES_BASE_ASP_LBLVIEWSELECT
            = "base_asp_lblViewSelect";

        //「すべて」
        public const string RES_BASE_VIEWSELECT_ALL =
            "base_ViewSelect_All";

        //「未登録機器」
        public const string RES_BASE_VIEWSELECT_UNREGIST =
            "base_ViewSelect_UnRegist";

        //「機器グループ」
        public const string RES_BASE_VIEWSELECT_DEVGRP =
            "base_ViewSelect_DevGrp";

        //「iWEMC」
        public const string RES_BASE_VIEWSELECT_IWEMC =
            "base_ViewSelect_iWEMC";

        // ルートのノード名取得
        public const string RES_TREE_TREEVIEWROOT
            = "tree_TreeViewRoot";

        //メインコンテンツ　「すべての機器一覧（表形式）」
        public const string RES_CONTENTS_LISTTITLE_ALLDEVICE =
            "contents_ListTitle_AllDevice";

        //「未登録機器一覧（表形式）」
        public const string RES_CONTENTS_LISTTITLE_UNREGIST =
            "contents_ListTitle_Unregist";

        //「機器一覧（表形式）」
        public const string RES_CONTENTS_LISTTITLE_DEVICE =
            "contents_ListTitle_Device";

        /// <summary>コンテンツ操作エリア：シリアルNo一覧ファイル出力</summary>
        public const string RES_TOOLBAR_SELECTDEVICESERIALNOEXPORT = "ToolBar_SelectDeviceSerialNoExport";

        /// <summary>コンテンツ操作エリア：インストール済みApp一覧ファイル出力</summary>
        public const string RES_TOOLBAR_SELECTDEVICEINSTALLEDAPPEXPORT = "ToolBar_SelectDeviceInstalledAppExport";

        /// <summary>機器情報更新ボタン情報</summary>
        public const string RES_TOOLBAR_DEVICEINFOUPDATE
            = "ToolBar_DeviceInfoUpdate";

        //機器名表示ヘッダー
        public const string RES_CONTENTS_ASP_LNBDEVICENAME_HEADER
            = "contents_asp_lnbDeviceName_Header";

        /// <summary>機器ICONのツールチップに表示するデータ</summary>
        public const string RES_CONTENTS_DEVICONTIP_MFP
            = "contents_DevIconTip_MFP";

        /// <summary>機器ICONのツールチップに表示するデータ：カラーMFP</summary>
        public const string RES_CONTENTS_DEVICONTIP_COLORMFP
            = "contents_DevIconTip_ColorMFP";

        /// <summary>機器ICONのツールチップに表示するデータ</summary>
        public const string RES_CONTENTS_DEVICONTIP_LBP
            = "contents_DevIconTip_LBP";

        /// <summary>機器ICONのツールチップに表示するデータ：カラーLBP</summary>
        public const string RES_CONTENTS_DEVICONTIP_COLORLBP
            = "contents_DevIconTip_ColorLBP";

        /// <summary>機器ICONのツールチップに表示するデータ</summary>
        public const string RES_CONTENTS_DEVICONTIP_BJP
            = "contents_DevIconTip_BJP";

        /// <summary>機器ICONのツールチップに表示するデータ：その他</summary>
        public const string RES_CONTENTS_DEVICONTIP_OTHER
            = "contents_DevIconTip_Other";

        /// <summary>機器ICONのツールチップに表示するデータ：不明</summary>
        public const string RES_CONTENTS_DEVICONTIP_UNKNOWN
            = "contents_DevIconTip_Unknown";

        //製品名表示ヘッダー
        public const string RES_CONTENTS_ASP_LNBPRODUCTNAME_HEADER
            = "contents_asp_lnbProductName_Header";

        //製造番号表示ヘッダー
        public const string RES_CONTENTS_ASP_LNBSERIALNO_HEADER
            = "contents_asp_lnbSerialNo_Header";

        //IPv4アドレス表示ヘッダー
        public const string RES_CONTENTS_ASP_LNBIP_HEADER
            = "contents_asp_lnbIp_Header";

        //IPv6アドレス表示ヘッダー
        public const string RES_CONTENTS_ASP_LNBIPV6_HEADER
            = "contents_asp_lnbIpv6_Header";

        //アプリケーション情報表示ヘッダー
        public const string RES_CONTENTS_ASP_LNBAPPINFO_HEADER
            = "contents_asp_lnbAppInfo_Header";

        //機器表 詳細ボタン
        public const string RES_DEVICELIST_GRIDVIEW_DEVICEDETAIL = "DeviceList_GridView_DeviceDetail";

        /// <summary>SMS連携(SMS支援ツールのURLを起動するためのリンク文字)</summary>
        public const string RES_CONTENTS_ASP_LBLSMS
            = "contents_asp_lblSms";

        #endregion

        #region 機器リスト更新結果画面
        /// <summary>
        /// 更新結果
        /// </summary>
        public const string RES_DEVICELIST_ASP_LBLUPDATERESULTTITLE
            = "DeviceList_asp_lblUpdateResultTitle";

        /// <summary>
        /// 結果メッセージ
        /// </summary>
        public const string RES_DEVICELIST_ASP_LBLUPDATERESULTMESSAGE
            = "DeviceList_asp_lblUpdateResultMessage";

        /// <summary>コンテンツ操作エリア：機器リスト画面に戻る</summary>
        public const string RES_OPERATIONBAR_BUTTON_RETURNDEVICELIST = "OperationBar_Button_ReturnDeviceList";
        #endregion

        #endregion
        #region 認証機器一覧
        #region WLS認証設定機器一覧画面

        /// <summary>タイトル</summary>
        public const string RES_WLSAUTHDEVICELIST_TITLE = "WLSAuthDeviceList_Title";

        /// <summary>ガイダンス</summary>
        public const string RES_WLSAUTHDEVICELIST_GUIDANCE = "WLSAuthDeviceList_Guidance";

        /// <summary>機器絞込み</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_ASP_LBLFILTERTITLE = "WLSAuthDeviceListCtrl_asp_lblFilterTitle";

        /// <summary>簡易</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_FILTERSELECT_SIMPLE = "WLSAuthDeviceListCtrl_FilterSelect_Simple";

        /// <summary>詳細</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_ASP_LNBSIMPLEINPUT = "WLSAuthDeviceListCtrl_asp_lnbSimpleInput";

        /// <summary>機器絞込み適用</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_ASP_LBLFILTERAPPLY = "WLSAuthDeviceListCtrl_asp_lblFilterApply";

        /// <summary>機器名</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_ASP_LBLFILTERDEVNAME = "WLSAuthDeviceListCtrl_asp_lblFilterDevName";

        /// <summary>設定場所</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_ASP_LBLFILTERLOCATION = "WLSAuthDeviceListCtrl_asp_lblFilterLocation";

        /// <summary>IPv4アドレス</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_ASP_LBLFILTERIPV4 = "WLSAuthDeviceListCtrl_asp_lblFilterIpv4";

        /// <summary>IPv6アドレス</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_ASP_LBLFILTERIPV6 = "WLSAuthDeviceListCtrl_asp_lblFilterIpv6";

        /// <summary>認証方式</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_ASP_LBLFILTERAUTHTYPE = "WLSAuthDeviceListCtrl_asp_lblFilterAuthType";

        /// <summary>認証無し</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_FILTER_AUTHTYPE_NONE = "WLSAuthDeviceListCtrl_Filter_AuthType_None";

        /// <summary>認証チェック無し</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_FILTER_AUTHTYPE_NOTSET = "WLSAuthDeviceListCtrl_Filter_AuthType_NotSet";

        /// <summary>NTLM認証</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_FILTER_AUTHTYPE_NTLM = "WLSAuthDeviceListCtrl_Filter_AuthType_NTLM";

        /// <summary>SDL認証</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_FILTER_AUTHTYPE_SDL = "WLSAuthDeviceListCtrl_Filter_AuthType_SDL";

        /// <summary>DA認証</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_FILTER_AUTHTYPE_DA = "WLSAuthDeviceListCtrl_Filter_AuthType_DA";

        /// <summary>Basic認証</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_FILTER_AUTHTYPE_BASIC = "WLSAuthDeviceListCtrl_Filter_AuthType_Basic";

        /// <summary>WLS認証設定機器一覧</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_ASP_LBLWLSAUTHDEVICELISTTITLE = "WLSAuthDeviceListCtrl_asp_lblWlsAuthDeviceListTitle";

        /// <summary>表示形式</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_ASP_LBLAPPLYTITLE = "WLSAuthDeviceListCtrl_asp_lblApplyTitle";

        /// <summary>「機器名」絞込み用ツールチップ</summary>
        public const string RES_WLSAUTHDEVICELIST_FILTERTOOLTIP_DEVICENAME = "WLSAuthDeviceList_FilterToolTip_DeviceName";

        /// <summary>「設定場所」絞込み用ツールチップ</summary>
        public const string RES_WLSAUTHDEVICELIST_FILTERTOOLTIP_LOCATION = "WLSAuthDeviceList_FilterToolTip_Location";

        /// <summary>「IPv4アドレス」絞込み用ツールチップ</summary>
        public const string RES_WLSAUTHDEVICELIST_FILTERTOOLTIP_IPV4ADDRESS = "WLSAuthDeviceList_FilterToolTip_Ipv4Address";

        /// <summary>「IPv6アドレス」絞込み用ツールチップ</summary>
        public const string RES_WLSAUTHDEVICELIST_FILTERTOOLTIP_IPV6ADDRESS = "WLSAuthDeviceList_FilterToolTip_Ipv6Address";

        /// <summary>「認証方式」絞込み用ツールチップ</summary>
        public const string RES_WLSAUTHDEVICELIST_FILTERTOOLTIP_AUTHTYPE = "WLSAuthDeviceList_FilterToolTip_AuthType";

        /// <summary>取消</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_ASP_LNBFILTERCANCEL = "WLSAuthDeviceListCtrl_asp_lnbFilterCancel";

        /// <summary>コンテンツ操作エリア：機器認証設定</summary>
        public const string RES_TOOLBAR_SELECTDEVICE_AUTHSETTING = "Toolbar_SelectDevice_AuthSetting";

        /// <summary>機器名</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_ASP_LNBNAME = "WLSAuthDeviceListCtrl_asp_lnbName";

        /// <summary>設置場所</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_ASP_LNBLOCATION = "WLSAuthDeviceListCtrl_asp_lnbLocation";

        /// <summary>IPv4アドレス</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_ASP_LNBIP = "WLSAuthDeviceListCtrl_asp_lnbIP";

        /// <summary>IPv6アドレス</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_ASP_LNBIPV6 = "WLSAuthDeviceListCtrl_asp_lnbIPV6";

        /// <summary>設定済認証方式</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_ASP_LNBSETAUTHTYPE = "WLSAuthDeviceListCtrl_asp_lnbSetAuthType";

        /// <summary>認証方式名称：認証チェック無し</summary>
        public const string RES_AUTHENTICATIONNAME_NOTSET = "AuthenticationName_Notset";

        /// <summary>認証方式名称：NTLM認証</summary>
        public const string RES_AUTHENTICATIONNAME_NTLM = "AuthenticationName_Ntlm";

        /// <summary>認証方式名称：SDL</summary>
        public const string RES_AUTHENTICATIONNAME_SDL = "AuthenticationName_Sdl";

        /// <summary>認証方式名称：DA</summary>
        public const string RES_AUTHENTICATIONNAME_DA = "AuthenticationName_DA";

        /// <summary>認証方式名称：Basic</summary>
        public const string RES_AUTHENTICATIONNAME_BASIC = "AuthenticationName_Basic";

        /// <summary>認証結果</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_ASP_LNBRESULT = "WLSAuthDeviceListCtrl_asp_lnbResult";

        #endregion

        #region WLS認証設定画面

        /// <summary>タイトル</summary>
        public const string RES_WLSAUTHDATASET_TITLE = "WLSAuthDataSet_Title";

        /// <summary>ガイダンス</summary>
        public const string RES_WLSAUTHDATASET_GUIDANCE = "WLSAuthDataSet_Guidance";

        /// <summary>WLS認証設定</summary>
        public const string RES_WLSAUTHDATASETCTRL_ASP_LBLWLSAUTHSETTITLE = "WLSAuthDataSetCtrl_asp_lblWlsAuthSetTitle";

        /// <summary>認証種別</summary>
        public const string RES_WLSAUTHDATASETCTRL_ASP_LBLWLSAUTHTYPESELECT = "WLSAuthDataSetCtrl_asp_lblWlsAuthTypeSelect";

        /// <summary>NTLM認証</summary>
        public const string RES_WLSAUTHDATASETCTRL_AUTHTYPE_NTLM = "WLSAuthDataSetCtrl_AuthType_NTLM";

        /// <summary>SDL認証</summary>
        public const string RES_WLSAUTHDATASETCTRL_AUTHTYPE_SDL = "WLSAuthDataSetCtrl_AuthType_SDL";

        /// <summary>DA認証</summary>
        public const string RES_WLSAUTHDATASETCTRL_AUTHTYPE_DA = "WLSAuthDataSetCtrl_AuthType_DA";

        /// <summary>Basic認証</summary>
        public const string RES_WLSAUTHDATASETCTRL_AUTHTYPE_BASIC = "WLSAuthDataSetCtrl_AuthType_Basic";

        /// <summary>ドメイン名</summary>
        public const string RES_WLSAUTHDATASETCTRL_ASP_LBLDOMAINNAMEHEADER = "WLSAuthDataSetCtrl_asp_lblDomainNameHeader";

        /// <summary>サーバ名</summary>
        public const string RES_WLSAUTHDATASETCTRL_ASP_LBLSERVERNAMEHEADER = "WLSAuthDataSetCtrl_asp_lblServerNameHeader";

        /// <summary>アカウント</summary>
        public const string RES_WLSAUTHDATASETCTRL_ASP_LBLACCOUNTHEADER = "WLSAuthDataSetCtrl_asp_lblAccountHeader";

        /// <summary>パスワード</summary>
        public const string RES_WLSAUTHDATASETCTRL_ASP_LBLPASSWORDHEADER = "WLSAuthDataSetCtrl_asp_lblPasswordHeader";

        #endregion

        #endregion

        #region 機器や状態情報をみる
        #region 機器情報参照画面

        /// <summary>インストール済みアプリケーション</summary>
        public const string RES_DEVICEINFOMATION_ASP_INSTALLEDAPPLICATIONTITLE
            = "DeviceInfomation_Asp_InstalledApplicationTitle";

        /// <summary>機器情報</summary>
        public const string RES_DEVICEINFOMATION_ASP_DEVICEINFO_TITLE
            = "DeviceInfomation_Asp_DeviceInfo_Title";

        /// <summary>機器名</summary>
        public const string RES_DEVICEINFOMATION_ASP_DEVICENAMEHEADER
            = "DeviceInfomation_Asp_DeviceNameHeader";

        /// <summary>IPアドレス</summary>
        public const string RES_DEVICEINFOMATION_ASP_IPADDRESSHEADER
            = "DeviceInfomation_Asp_IPAddressHeader";

        /// <summary>製品名</summary>
        public const string RES_DEVICEINFOMATION_ASP_PRODUCTNAMEHEADER
            = "DeviceInfomation_Asp_ProductNameHeader";

        /// <summary>設置場所</summary>
        public const string RES_DEVICEINFOMATION_ASP_LOCATIONHEADER
            = "DeviceInfomation_Asp_LocationHeader";

        /// <summary>IPv6アドレス</summary>
        public const string RES_DEVICEINFOMATION_ASP_IPV6ADDRESSHEADER =
            "DeviceInfomation_Asp_IPV6AddressHeader";
        #endregion

        #region 機器上のアプリケーション画面

        /// <summary>機器上のアプリケーション一覧</summary>
        public const string RES_APPLICATIONONDEVICE_ASP_LBLAPPLICATIONINFO
            = "ApplicationOnDevice_asp_lblApplicationInfo";

        /// <summary>アプリケーション名</summary>
        public const string RES_APPLICATIONONDEVICE_ASP_LNBAPPLICATIONNAMEHEADER
            = "ApplicationOnDevice_asp_lnbApplicationNameHeader";

        /// <summary>アプリケーションID</summary>
        public const string RES_APPLICATIONONDEVICE_ASP_LNBAPPLICATIONIDHEADER
            = "ApplicationOnDevice_asp_lnbApplicationIDHeader";

        /// <summary>種別</summary>
        public const string RES_APPLICATIONONDEVICE_ASP_LNBAPPLICATIONTYPEHEADER
            = "ApplicationOnDevice_asp_lnbApplicationTypeHeader";

        /// <summary>インストール日時</summary>
        public const string RES_APPLICATIONONDEVICE_ASP_LNBINSTALLEDDATEHEADER
            = "ApplicationOnDevice_asp_lnbInstalledDateHeader";

        /// <summary>アプリケーション状態</summary>
        public const string RES_APPLICATIONONDEVICE_ASP_LNBSTATUSHEADER
            = "ApplicationOnDevice_asp_lnbStatusHeader";

        /// <summary>インストール済み</summary>
        public const string RES_APPLICATIONSTATUSTYPE_INSTALLED
            = "ApplicationStatusType_Installed";

        /// <summary>起動済み</summary>
        public const string RES_APPLICATIONSTATUSTYPE_STARTED
            = "ApplicationStatusType_Started";

        /// <summary>停止済み</summary>
        public const string RES_APPLICATIONSTATUSTYPE_STOPPED
            = "ApplicationStatusType_Stopped";

        /// <summary>選択中</summary>
        public const string RES_APPLICATIONSTATUSTYPE_SELECTED
            = "ApplicationStatusType_Selected";

        /// <summary>未選択</summary>
        public const string RES_APPLICATIONSTATUSTYPE_UNSELECTED
            = "ApplicationStatusType_Unselected";

        /// <summary>起動中</summary>
        public const string RES_APPLICATIONSTATUSTYPE_STARTING
            = "ApplicationStatusType_Starting";

        /// <summary>停止中</summary>
        public const string RES_APPLICATIONSTATUSTYPE_STOPPING
            = "ApplicationStatusType_Stopping";

        /// <summary>ライセンス有効期限</summary>
        public const string RES_APPLICATIONONDEVICE_ASP_LNBEXPIRATIONDATEHEADER
            = "ApplicationOnDevice_asp_lnbExpirationDateHeader";

        /// <summary>まで</summary>
        public const string RES_LICENSESTATUSTYPE_INSTALLED_EXPIRESAFTER
            ="LicenseStatusType_Installed_ExpiresAfter";

        /// <summary>有効</summary>
        public const string RES_LICENSESTATUSTYPE_INSTALLED_DOESNOTEXPIRE
            ="LicenseStatusType_Installed_DoesNotExpire";

        /// <summary>異常</summary>
        public const string RES_LICENSESTATUSTYPE_INVALID
            = "LicenseStatusType_Invalid";

        /// <summary>インストールされていません（機器上にライセンスがない場合）</summary>
        public const string RES_LICENSESTATUSTYPE_NOTINSTALLED
            = "LicenseStatusType_NotInstalled";

        /// <summary>OverLimit</summary>
        public const string RES_LICENSESTATUSTYPE_OVERLIMIT
            = "LicenseStatusType_Overlimit";

        /// <summary>不要</summary>
        public const string RES_LICENSESTATUSTYPE_UNNECESSARY = "LicenseStatusType_Unnecessary";
        #endregion
        #endregion

        #region タスクを実行する
        #region フロントページ

        /// <summary>登録したタスクの一覧</summary>
        public const string RES_ENTRYTASKLIST_ASP_LBLTITLE
            = "EntryTaskList_asp_lblTitle";

        /// <summary>
        /// ガイダンス
        /// </summary>
        public const string RES_ENTRYTASKLIST_ASP_LBLGUIDANCE
            = "EntryTaskList_asp_lblGuidance";
        #endregion

        #region 登録したタスクの詳細情報画面

        /// <summary>タスク情報</summary>
        public const string RES_TASKDETAILS_ASP_LBLTITLE
            = "TaskDetails_asp_lblTitle";

        /// <summary>結果通知先メールアドレス：</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLREGISTADDRINPUT
            = "RegisteredTaskDetail_asp_lblRegistAddrInput";

        /// <summary>インストール時に起動</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLSTARTONINSTALLTITLE
            = "RegisteredTaskDetail_asp_lblStartOnInstallTitle";

        /// <summary>インストール時に起動：</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLSTARTONINSTALL
            = "RegisteredTaskDetail_asp_lblStartOnInstall";

        /// <summary> (起動する)</summary>
        public const string RES_REGISTEREDTASKDETAIL_STARTONINSTALL_ON
            = "RegisteredTaskDetail_StartOnInstall_On";

        /// <summary> (起動しない)</summary>
        public const string RES_REGISTEREDTASKDETAIL_STARTONINSTALL_OFF
            = "RegisteredTaskDetail_StartOnInstall_Off";

        /// <summary>対象機器</summary>
        public const string RES_REGISTEREDTASKDETAIL_TARGETDEVICE
            = "RegisteredTaskDetail_TargetDevice";

        /// <summary>対象機器数</summary>
        public const string RES_REGISTEREDTASKDETAIL_TARGETDEVICECOUNT
            = "RegisteredTaskDetail_TargetDeviceCount";

        /// <summary>対象アプリケーション</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLTARGETAPPLICATION
            = "RegisteredTaskDetail_asp_lblTargetApplication";

        /// <summary>アプリケーション</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLAPPLIHEADER
            = "RegisteredTaskDetail_asp_lblAppliHeader";

        /// <summary>機器グループ</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLSELECTDEVICEGROUP
            = "RegisteredTaskDetail_asp_lblSelectDeviceGroup";
        #endregion

        #region 取得タスク管理実行画面
        #region 登録したタスクの詳細情報画面

        /// <summary>設定ファイルバージョンチェック</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLGETBACKUPVERSIONCHECK
            = "RegisteredTaskDetail_asp_lblGetBackupVersionCheck";

        /// <summary>設定ファイルバージョンチェック</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLGETBACKUPVERSIONCHECKTITLE
            = "RegisteredTaskDetail_asp_lblGetBackupVersionCheckTitle";

        /// <summary>機器アプリケーションと一致しない設定ファイルを取得しない</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_GETBACKUPVERSIONCHECK_ON
            = "RegisteredTaskDetail_asp_GetBackupVersionCheck_On";

        /// <summary>（ファイルバージョンチェックしない）</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_GETBACKUPVERSIONCHECK_OFF
            = "RegisteredTaskDetail_asp_GetBackupVersionCheck_Off";

        /// <summary>
        /// Title key for the backup-type section of a registered retrieve task. It is the
        /// registered-task counterpart of RES_TASKCONFIRMPAGE_ASP_LBLGETBACKUPTYPETITLE and uses
        /// the same GetBackupTypeTitle ending after a different screen prefix.
        /// </summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLGETBACKUPTYPETITLE
            = "RegisteredTaskDetail_asp_lblGetBackupTypeTitle";

        /// <summary>
        /// Header key for the backup-type row of a registered retrieve task. Its value has a single
        /// Backup, while the confirmation-page header has GetBackupBackupTypeHeader. The value keys
        /// that follow write the all-case as _All.
        /// </summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLGETBACKUPTYPEHEADER
            = "RegisteredTaskDetail_asp_lblGetBackupTypeHeader";

        /// <summary>すべて</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLBACKUPTYPE_ALL
            = "RegisteredTaskDetail_asp_lblBackupType_All";

        /// <summary>オプション設定</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLBACKUPTYPE_CONFIGURATION
            = "RegisteredTaskDetail_asp_lblBackupType_Configuration";

        /// <summary>環境設定</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLBACKUPTYPE_PREFERENCE
            = "RegisteredTaskDetail_asp_lblBackupType_Preference";

        /// <summary>取得対象アプリケーション</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLGETBACKUPAPPTARGET
            = "RegisteredTaskDetail_asp_lblGetBackupAppTarget";

        /// <summary>すべてのアプリケーション</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLGETBACKUPAPPTARGET_ALLAPPLICATION
            = "RegisteredTaskDetail_asp_lblGetBackupAppTarget_AllApplication";

        /// <summary>指定したアプリケーション</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLGETBACKUPAPPTARGET_SELECTAPPLICATION
            = "RegisteredTaskDetail_asp_lblGetBackupAppTarget_SelectApplication";

        /// <summary>取得対象アプリケーション数</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLGETBACKUP_APPLICATIONCOUNTHEADER
            = "RegisteredTaskDetail_asp_lblGetBackup_ApplicationCountHeader";
        #endregion
        #endregion

        #region 配信タスク管理実行画面

        #region 登録したタスクの詳細情報画面

        /// <summary>設定ファイルバージョンチェック</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDISTSETTINGVERSIONCHECK
            = "RegisteredTaskDetail_asp_lblDistSettingVersionCheck";

        /// <summary>設定ファイルバージョンチェック</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDISTSETTINGVERSIONCHECKTITLE
            = "RegisteredTaskDetail_asp_lblDistSettingVersionCheckTitle";

        /// <summary>機器アプリケーションと一致しない設定ファイルを配信しない</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_DISTSETTINGVERSIONCHECK_ON
            = "RegisteredTaskDetail_asp_DistSettingVersionCheck_On";

        /// <summary>（ファイルバージョンチェックしない）</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_DISTSETTINGVERSIONCHECK_OFF
            = "RegisteredTaskDetail_asp_DistSettingVersionCheck_Off";
        /// <summary>
        /// Title key for the distributed setting-file type section of a registered distribution
        /// task. Its header partner,
        /// RES_REGISTEREDTASKDETAIL_ASP_LBLDISTRIBUTESETTINGBACKUPTYPEHEADER, and the
        /// DisSettingType_ value keys are declared in the last region of this class rather than
        /// here.
        /// </summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDISTRIBUTESETTINGBACKUPTYPETITLE
            = "RegisteredTaskDetail_asp_lblDistributeSettingBackupTypeTitle";

        /// <summary>設定ファイル</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDISTRIBUTESETTINGBACKUPNAMEHEADER
            = "RegisteredTaskDetail_asp_lblDistributeSettingBackupNameHeader";

        /// <summary>設定ファイルが存在しないため配信できません。</summary>
        public const string RES_REGISTEREDTASKDETAIL_DISTRIBUTEBACKUPFILENOTEXISTS
            = "RegisteredTaskDetail_DistributeBackupFileNotExists";

        /// <summary>登録した対象アプリケーション情報</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDISTRIBUTEAPPINFOHEADER
            = "RegisteredTaskDetail_asp_lblDistributeAppInfoHeader";
        #endregion
        #endregion

        #region 設定情報ファイル削除実行画面
        #region 登録したタスクの詳細情報画面
        /// <summary>
        /// Title key for the delete-settings type section of a registered delete task. It pairs
        /// with the header below, and the three DelSettingType_ value keys follow in the same
        /// region, just as on the confirmation page.
        /// </summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDELETESETTINGBACKUPTYPETITLE
            = "RegisteredTaskDetail_asp_lblDeleteSettingBackupTypeTitle";

        /// <summary>
        /// Header key for the delete-settings type row of a registered task. Its value uses
        /// DeleteSetting in full, while the value keys beneath it shorten this to DelSetting, so
        /// the two spellings have to be kept apart when matching entries.
        /// </summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDELETESETTINGBACKUPTYPEHEADER
            = "RegisteredTaskDetail_asp_lblDeleteSettingBackupTypeHeader";

        /// <summary>すべて</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDELSETTINGTYPE_ALL
            = "RegisteredTaskDetail_asp_lblDelSettingType_All";

        /// <summary>オプション設定</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDELSETTINGTYPE_CONFIGURATION
            = "RegisteredTaskDetail_asp_lblDelSettingType_Configuration";

        /// <summary>環境設定</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDELSETTINGTYPE_PREFERENCE
            = "RegisteredTaskDetail_asp_lblDelSettingType_Preference";

        /// <summary>削除対象アプリケーション</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDELSETTINGAPPTARGET
            = "RegisteredTaskDetail_asp_lblDelSettingAppTarget";

        /// <summary>すべてのアプリケーション</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDELSETTINGAPPTARGET_ALLAPPLICATION
            = "RegisteredTaskDetail_asp_lblDelSettingAppTarget_AllApplication";

        /// <summary>指定したアプリケーション</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDELSETTINGAPPTARGET_SELECTAPPLICATION
            = "RegisteredTaskDetail_asp_lblDelSettingAppTarget_SelectApplication";

        /// <summary>対象アプリケーション数</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDELSETTING_APPLICATIONCOUNTHEADER
            = "RegisteredTaskDetail_asp_lblDelSetting_ApplicationCountHeader";
        #endregion
        #endregion

        #region 設定ファイル取得タスクの実行結果状況を表示する

        #region 実行したタスクの結果一覧画面

        /// <summary>実行したタスクの一覧</summary>
        public const string RES_EXECUTEDTASKLIST_ASP_LBLTITLE
            = "ExecutedTaskList_asp_lblTitle";

        /// <summary>結果一覧を最新の状態に更新する</summary>
        public const string RES_OPERATIONBAR_BUTTON_DISPLAY_UPDATE
            = "OperationBar_Button_Display_Update";

        /// <summary>メール通知先のメールアドレスを新規入力する場合は「登録タスク詳細情報へ」ボタンから入力できます</summary>
        public const string RES_EXECUTEDTASKLIST_ASP_LBLGUIDANCE
            = "ExecutedTaskList_asp_lblGuidance";
        #endregion

        #region 機器結果状態の一覧を見る画面

        #region 実行したタスクの結果詳細情報画面(横に「実行したタスクの結果一覧」タブがあり)

        /// <summary>タスク結果詳細情報</summary>
        public const string RES_TASKRESULTDETAILS_ASP_LBLTITLE
            = "TaskResultDetails_asp_lblTitle";

        /// <summary>機器結果情報</summary>
        public const string RES_EXECUTEDTASKDETAIL_DEVICERESULTSTATUSTITLE
            = "ExecutedTaskDetail_DeviceResultStatusTitle";

        /// <summary>機器名</summary>
        public const string RES_EXECUTEDTASKDETAIL_DEVICELIST_DEVICENAMEHEADER
            = "ExecutedTaskDetail_DeviceList_DeviceNameHeader";

        /// <summary>結果</summary>
        public const string RES_EXECUTEDTASKDETAIL_DEVICELIST_RESULTHEADER
            = "ExecutedTaskDetail_DeviceList_ResultHeader";

        /// <summary>処理中</summary>
        public const string RES_EXECUTEDTASKRESULT_EXECUTING
            = "ExecutedTaskResult_Executing";

        /// <summary>製品名</summary>
        public const string RES_EXECUTEDTASKDETAIL_DEVICELIST_PRODUCTNAMEHEADER
            = "ExecutedTaskDetail_DeviceList_ProductNameHeader";

        /// <summary>設置場所</summary>
        public const string RES_EXECUTEDTASKDETAIL_DEVICELIST_LOCATIONHEADER
            = "ExecutedTaskDetail_DeviceList_LocationHeader";

        /// <summary>IPアドレス</summary>
        public const string RES_EXECUTEDTASKDETAIL_DEVICELIST_IPADDRESSHEADER
            = "ExecutedTaskDetail_DeviceList_IPAddressHeader";

        /// <summary>IPv6アドレス</summary>
        public const string RES_EXECUTEDTASKDETAIL_DEVICELIST_IPV6ADDRESSHEADER
            = "ExecutedTaskDetail_DeviceList_IPV6AddressHeader";

        /// <summary>MACアドレス</summary>
        public const string RES_EXECUTEDTASKDETAIL_DEVICELIST_MACADDRESSHEADER
            = "ExecutedTaskDetail_DeviceList_MacAddressHeader";
        #endregion
        #endregion

        #region 機器ごとの結果詳細情報画面
        /// <summary>
        /// 機器結果詳細情報
        /// </summary>
        public const string RES_DEVICERESULTDETAILS_ASP_LBLTITLE
            = "DeviceResultDetails_asp_lblTitle";

        /// <summary>正常終了</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTMSG_SUCCEEDED
            = "DeviceResultDetails_ResultMsg_Succeeded";

        /// <summary>中止</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTMSG_CANCEL
            = "DeviceResultDetails_ResultMsg_Cancel";

        /// <summary>エラー終了</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTMSG_ERROR
            = "DeviceResultDetails_ResultMsg_Error";

        /// <summary>再起動が必要</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_NECESSARYTOREBOOT
            = "DeviceResultDetails_ResultDetailMsg_NecessaryToReboot";

        /// <summary>アプリケーション情報取得</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_GETAPPLICATIONINFO
            = "DeviceResultDetails_ResultDetailMsg_GetApplicationInfo";

        /// <summary>インストール</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_INSTALL
            = "DeviceResultDetails_ResultDetailMsg_Install";

        /// <summary>アンインストール</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_UNINSTALL
            = "DeviceResultDetails_ResultDetailMsg_Uninstall";

        /// <summary>起動</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_START
            = "DeviceResultDetails_ResultDetailMsg_Start";

        /// <summary>停止</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_STOP
            = "DeviceResultDetails_ResultDetailMsg_Stop";

        /// <summary>アップデート</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_UPDATE
            = "DeviceResultDetails_ResultDetailMsg_Update";

        /// <summary>インストール時起動</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_STARTONINSTALL
            = "DeviceResultDetails_ResultDetailMsg_StartOnInstall";

        /// <summary>リモートタスクの起動に失敗しました。</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_REMOTING
            = "DeviceResultDetails_ResultDetailMsg_Remoting";

        /// <summary>タスク実行中、指定した時間内に終了しませんでした。</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_TIMEOUT
            = "DeviceResultDetails_ResultDetailMsg_TimeOut";

        /// <summary>ネットワーク通信が正常に行えませんでした。リモートサービスが起動されているかご確認ください。</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_NETWORK
            = "DeviceResultDetails_ResultDetailMsg_Network";

        /// <summary>リモートタスク実行中にデータベース処理でエラーが発生しました。もう一度やり直してください。</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_DB
            = "DeviceResultDetails_ResultDetailMsg_DB";

        /// <summary>スレッドプール異常</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_THREADPOOL
            = "DeviceResultDetails_ResultDetailMsg_ThreadPool";

        /// <summary>ファイル処理失敗</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_FILE
            = "DeviceResultDetails_ResultDetailMsg_File";

        /// <summary>機器アプリケーションとライセンス情報の不整合</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_NOAPPLIC
            = "DeviceResultDetails_ResultDetailMsg_NoAppLic";

        /// <summary>ライセンスファイルの保存に失敗しました。再度、操作を行ってください。</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_LICENSEFILESAVEERROR
            = "DeviceResultDetails_ResultDetailMsg_LicenseFileSaveError";

        //機器認証情報がないエラー
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_NOAUTHDATA
            = "DeviceResultDetails_ResultDetailMsg_NoAuthData";

        /// <summary>機器アプリケーションとオプション設定ファイル不整合</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_NONCORRESPONDSCONFIGURATION
            = "DeviceResultDetails_ResultDetailMsg_NonCorrespondsConfiguration";

        /// <summary>機器アプリケーションと環境設定ファイル不整合</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_NONCORRESPONDSPREFERENCE
            = "DeviceResultDetails_ResultDetailMsg_NonCorrespondsPreference";

        /// <summary>配信</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_DISTRIBUTESETTING
            = "DeviceResultDetails_ResultDetailMsg_DistributeSetting";

        /// <summary>削除</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_DELETESETTING
            = "DeviceResultDetails_ResultDetailMsg_DeleteSetting";

        /// <summary>取得</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_BACKUP
            = "DeviceResultDetails_ResultDetailMsg_Backup";

        /// <summary>機器アプリケーションデータ使用容量不足</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_BACKUPDATAFULL
            = "DeviceResultDetails_ResultDetailMsg_BackupDataFull";

        /// <summary>使用容量不足</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_CAPACITYFULL
            = "DeviceResultDetails_ResultDetailMsg_CapacityFull";

        /// <summary>取得対象の条件を満たすデータ無し</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_NOBACKUPDATA
            = "DeviceResultDetails_ResultDetailMsg_NoBackupData";

        /// <summary>ライセンスファイル異常</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_LICENSEFILEFAULT
            = "DeviceResultDetails_ResultDetailMsg_LicenseFileFault";

        /// <summary>使用済みライセンスファイル異常</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_USEDLICENSEFILEFAULT
            = "DeviceResultDetails_ResultDetailMsg_UsedLicenseFileFault";

        /// <summary>機器アプリケーション使用容量超過</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_OVERFULLAPPLICATION
            = "DeviceResultDetails_ResultDetailMsg_OverfullApplication";

        /// <summary>アプリケーション起動中</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_APPLICATIONRUNNING
            = "DeviceResultDetails_ResultDetailMsg_ApplicationRunning";

        /// <summary>機器アプリケーションステータス異常</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_APPLICATIONSTATEFAULT
            = "DeviceResultDetails_ResultDetailMsg_ApplicationStateFault";

        /// <summary>インストール済みアプリケーション無し</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_ALREADYUNINSTALL
            = "DeviceResultDetails_ResultDetailMsg_AlreadyUninstall";

        /// <summary>配信オプション無し</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_OPTIONNONE
            = "DeviceResultDetails_ResultDetailMsg_OptionNone";

        /// <summary>アプリケーションライブラリ  ドメイン認証機器認証情報異常</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_DOMAINCREDENTIAL
            = "DeviceResultDetails_ResultDetailMsg_DomainCredential";

        /// <summary>アプリケーションライブラリ  ローカル認証機器認証情報異常</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_LOCALCREDENTIAL
            = "DeviceResultDetails_ResultDetailMsg_LocalCredential";

        /// <summary>アプリケーションライブラリ  ADフレームワーク認証処理失敗</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_AD
            = "DeviceResultDetails_ResultDetailMsg_AD";

        /// <summary>機器アプリケーションライブラリ 認証方式不一致</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_UNMATCHEDAUTHTYPE
            = "DeviceResultDetails_ResultDetailMsg_UnmatchedAuthType";

        /// <summary>機器アプリケーションライブラリ ロックアウトエラー</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_LOCKOUTERROR
            = "DeviceResultDetails_ResultDetailMsg_LockOutError";

        /// <summary>機器アプリケーションライブラリ  認証失敗</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_AUTHENTICATE
            = "DeviceResultDetails_ResultDetailMsg_Authenticate";

        /// <summary>Basic認証設定では、HTTPS通信が必要です。HTTPS通信が有効になっていることをご確認ください。</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_HTTPSREQUIREDERROR
            = "DeviceResultDetails_ResultDetailMsg_HttpsRequiredError";

        /// <summary>認証失敗（時刻不一致）</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_DEVICETIME
            = "DeviceResultDetails_ResultDetailMsg_DeviceTime";

        /// <summary>不正パスコード</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_APPDEFFILEPASSCODEINVALID
            = "DeviceResultDetails_ResultDetailMsg_AppDefFilePassCodeInvalid";

        /// <summary>シャットダウン</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_DEVICESHUTDOWN
            = "DeviceResultDetails_ResultDetailMsg_DeviceShutdown";

        /// <summary>機器アプリケーション未インストール（起動判定異常）</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_APPLICATIONNOTINSTALLED
            = "DeviceResultDetails_ResultDetailMsg_ApplicationNotInstalled";

        /// <summary>不正アプリケーション</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_INVALIDAPPLICATION
            = "DeviceResultDetails_ResultDetailMsg_InvalidApplication";

        /// <summary>機器アプリケーション有効超過</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_ENABLEAPPLICATIONOVER
            = "DeviceResultDetails_ResultDetailMsg_EnableApplicationOver";

        /// <summary>機器アプリケーションアンインストール不可</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_NECESSARYAPPLICATIONSTOP
            = "DeviceResultDetails_ResultDetailMsg_NecessaryApplicationStop";

        /// <summary>アプリケーション情報変更</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_CHANGEAPPLICATIONINFO
            = "DeviceResultDetails_ResultDetailMsg_ChangeApplicationInfo";

        /// <summary>アップデート段階バンドル失敗</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_FLAGMENTBANDLERESERVEUPDATE
            = "DeviceResultDetails_ResultDetailMsg_FlagmentBandleReserveUpdate";

        /// <summary>アンインストール段階バンドル失敗</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_FLAGMENTBANDLERESERVEUNINSTALL
            = "DeviceResultDetails_ResultDetailMsg_FlagmentBandleReserveUninstall";

        /// <summary>ホスト段階アップデート失敗</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_FLAGMENTHOSTRESERVEUPDATE
            = "DeviceResultDetails_ResultDetailMsg_FlagmentHostReserveUpdate";

        /// <summary>ライセンス段階アンインストール失敗</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_FLAGMENTBANDLELICENSEUNINSTALL
            = "DeviceResultDetails_ResultDetailMsg_FlagmentBandleLicenseUninstall";

        /// <summary>機器アプリケーション Manifestファイル不正</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_MANIFESTINVALID
            = "DeviceResultDetails_ResultDetailMsg_ManifestInvalid";

        /// <summary>段階有効化失敗</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_FLAGMENTBANDLERESERVEENABLE
            = "DeviceResultDetails_ResultDetailMsg_FlagmentBandleReserveEnable";

        /// <summary>段階無効化失敗</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_FLAGMENTBANDLERESERVEDISABLE
            = "DeviceResultDetails_ResultDetailMsg_FlagmentBandleReserveDisable";

        /// <summary>再配信モジュール以外と連携していることを検知</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_NOTREDISTRIBUTIONMODULE
            = "DeviceResultDetails_ResultDetailMsg_NotRedistributionModule";

        /// <summary>アンインストール不正パス権限</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_INVALIDPERMISSIONNOTINSTALL
            = "DeviceResultDetails_ResultDetailMsg_InvalidPermissionNotInstall";

        /// <summary>ロック</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_APPLICATIONLOCK
            = "DeviceResultDetails_ResultDetailMsg_ApplicationLock";

        /// <summary>アプリケーション情報処理中</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_PROCESSINGAPPLICATIONINFO
            = "DeviceResultDetails_ResultDetailMsg_ProcessingApplicationInfo";

        /// <summary>機器シャットダウンにより、停止に失敗しました</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_STOPFORDEVICESHUTDOWN
            = "DeviceResultDetails_ResultDetailMsg_StopForDeviceShutdown";

        /// <summary>段階運用上限超過</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_FLAGMENTBUNDLEOVER
            = "DeviceResultDetails_ResultDetailMsg_FlagmentBundleOver";

        /// <summary>アプリケーション段階アップデート失敗</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_APPLICATIONRESERVEUPDATE
            = "DeviceResultDetails_ResultDetailMsg_ApplicationReserveUpdate";

        /// <summary>アプリケーション段階アンインストール失敗</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_APPLICATIONRESERVEUNINSTALL
            = "DeviceResultDetails_ResultDetailMsg_ApplicationReserveUninstall";

        /// <summary>関連アプリケーション段階アップデート失敗</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_RELATIONAPPLICATIONRESERVEUPDATE
            = "DeviceResultDetails_ResultDetailMsg_RelationApplicationReserveUpdate";

        /// <summary>段階有効化失敗</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_APPLICATIONRESERVEENABLE
            = "DeviceResultDetails_ResultDetailMsg_ApplicationReserveEnable";

        /// <summary>段階無効化失敗</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_APPLICATIONRESERVEDISABLE
            = "DeviceResultDetails_ResultDetailMsg_ApplicationReserveDisable";

        /// <summary>ライセンス失効</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_LICENSEEXPIRED
            = "DeviceResultDetails_ResultDetailMsg_LicenseExpired";

        /// <summary>機器アプリケーション 不正パス権限</summary>
        public const string RES_DEVICERESULTDETAILS_RESULTDETAILMSG_INVALIDPERMISSIONNOTENABLE
            = "DeviceResultDetails_ResultDetailMsg_InvalidPermissionNotEnable";

        // ****** 機器情報 ***********************************

        /// <summary>機器情報</summary>
        public const string RES_DEVICERESULTDETAILS_ASP_LBLDEVICEINFORMATION
            = "DeviceResultDetails_asp_lblDeviceInformation";

        /// <summary>機器名</summary>
        public const string RES_DEVICERESULTDETAILS_ASP_LBLDEVICENAMEHEADER
            = "DeviceResultDetails_asp_lblDeviceNameHeader";

        /// <summary>製品名</summary>
        public const string RES_DEVICERESULTDETAILS_ASP_LBLPRODUCTNAMEHEADER
            = "DeviceResultDetails_asp_lblProductNameHeader";

        /// <summary>設置場所</summary>
        public const string RES_DEVICERESULTDETAILS_ASP_LBLLOCATIONHEADER
            = "DeviceResultDetails_asp_lblLocationHeader";

        /// <summary>IPアドレス</summary>
        public const string RES_DEVICERESULTDETAILS_ASP_LBLIPADDRESSHEADER
            = "DeviceResultDetails_asp_lblIPAddressHeader";

        /// <summary>MACアドレス</summary>
        public const string RES_DEVICERESULTDETAILS_ASP_LBLMACADDRESSHEADER
            = "DeviceResultDetails_asp_lblMacAddressHeader";
        #endregion

        #region 対象アプリケーション結果一覧画面

        /// <summary>対象アプリケーション結果</summary>
        public const string RES_TARGETAPPRESULTLIST_ASP_LBLTARGETAPPRESULTTITLE
            = "TargetAppResultList_asp_lblTargetAppResultTitle";

        /// <summary>アプリケーション名</summary>
        public const string RES_TARGETAPPRESULTLIST_ASP_LNBAPPLICATIONNAMEHEADER
            = "TargetAppResultList_asp_lnbApplicationNameHeader";

        /// <summary>アプリケーション結果</summary>
        public const string RES_TARGETAPPRESULTLIST_ASP_LNBAPPLICATIONRESULTHEADER
            = "TargetAppResultList_asp_lnbApplicationResultHeader";

        /// <summary>正常終了</summary>
        public const string RES_EXECUTEDTASKRESULT_SUCCEEDED
            = "ExecutedTaskResult_Succeeded";

        /// <summary>正常終了（再起動後に起動）</summary>
        public const string RES_EXECUTEDTASKRESULT_SUCCEEDED_STARTAFTERREBOOT
            = "ExecutedTaskResult_Succeeded_StartAfterReboot";

        /// <summary>エラー終了</summary>
        public const string RES_EXECUTEDTASKRESULT_FAILED
            = "ExecutedTaskResult_Failed";

        /// <summary>中止</summary>
        public const string RES_EXECUTEDTASKRESULT_TERMINATE
             = "ExecutedTaskResult_Terminate";

        /// <summary>未実行</summary>
        public const string RES_EXECUTEDTASKRESULT_NOEXECUTED
             = "ExecutedTaskResult_NoExecuted";

        /// <summary>パスワード認証に失敗しました</summary>
        public const string RES_EXECUTEDTASKRESULT_FAILED_VERIFYPASSWORD
            = "ExecutedTaskResult_Failed_VerifyPassword";

        /// <summary>ライセンスファイル異常</summary>
        public const string RES_EXECUTEDTASKRESULT_FAILED_LICENSEFILEFAULT
             = "ExecutedTaskResult_Failed_LicenseFileFault";

        /// <summary>使用済みライセンスファイル異常</summary>
        public const string RES_EXECUTEDTASKRESULT_FAILED_USEDLICENSEFILEFAULT
             = "ExecutedTaskResult_Failed_UsedLicenseFileFault";

        /// <summary>機器アプリケーション使用容量超過</summary>
        public const string RES_EXECUTEDTASKRESULT_FAILED_OVERFULLAPPLICATION
             = "ExecutedTaskResult_Failed_OverfullApplication";

        /// <summary>起動後再起動が必要</summary>
        public const string RES_EXECUTEDTASKRESULT_FAILED_REBOOTAPPLICATION
             = "ExecutedTaskResult_Failed_RebootApplication";

        /// <summary>アプリケーション起動中</summary>
        public const string RES_EXECUTEDTASKRESULT_FAILED_APPLICATIONRUNNING
             = "ExecutedTaskResult_Failed_ApplicationRunning";

        /// <summary>機器アプリケーションステータス異常</summary>
        public const string RES_EXECUTEDTASKRESULT_FAILED_APPLICATIONSTATEFAULT
             = "ExecutedTaskResult_Failed_ApplicationStateFault";

        /// <summary>インストール済みアプリケーション無し</summary>
        public const string RES_EXECUTEDTASKRESULT_FAILED_ALREADYUNINSTALL
             = "ExecutedTaskResult_Failed_AlreadyUninstall";

        /// <summary>配信オプション無し</summary>
        public const string RES_EXECUTEDTASKRESULT_FAILED_OPTIONNONE
             = "ExecutedTaskResult_Failed_OptionNone";
        /// <summary>ファイルアクセスに失敗しました</summary>
        public const string RES_EXECUTEDTASKRESULT_FAILED_FILEACCESS
             = "ExecutedTaskResult_Failed_FileAccess";
        /// <summary>ライセンスファイルではありません</summary>
        public const string RES_EXECUTEDTASKRESULT_FAILED_NOTLICFILE
             = "ExecutedTaskResult_Failed_NotLicFile";
        /// <summary>ライセンスファイルの保存に失敗しました</summary>
        public const string RES_EXECUTEDTASKRESULT_FAILED_SAVELICFILE
             = "ExecutedTaskResult_Failed_SaveLicFile";

        /// <summary>アプリケーションID</summary>
        public const string RES_TARGETAPPRESULTLIST_ASP_LNBAPPLICATIONIDHEADER
            = "TargetAppResultList_asp_lnbApplicationIDHeader";

        /// <summary>種別</summary>
        public const string RES_TARGETAPPRESULTLIST_ASP_LNBAPPLICATIONTYPEHEADER
            = "TargetAppResultList_asp_lnbApplicationTypeHeader";
        #endregion

        #region 設定ファイル取得タスク結果表示
        /// <summary>設定情報ファイル取得情報 </summary>
        public const string RES_DEVICERESULTDETAIL_RETRIEVEBACKUPTITLE
            = "DeviceResultDetail_RetrieveBackupTitle";

        /// <summary>設定情報ファイル名 </summary>
        public const string RES_DEVICERESULTDETAIL_RETRIEVEBACKUPFILENAMEHEADER
            = "DeviceResultDetail_RetrieveBackupFileNameHeader";

        /// <summary>作成された設定情報ファイルはありません。</summary>
        public const string RES_DEVICERESULTDETAIL_RETRIEVEBACKUPFILENOTEXISTS
            = "DeviceResultDetail_RetrieveBackupFileNotExists";
        #endregion

        #region 設定ファイル配信タスク結果表示
        /// <summary>設定情報ファイル配信情報</summary>
        public const string RES_DEVICERESULTDETAIL_ASP_LBLDISTRIBUTESETTINGTITLE
            = "DeviceResultDetail_asp_lblDistributeSettingTitle";

        /// <summary>設定ファイル種別</summary>
        public const string RES_DEVICERESULTDETAIL_ASP_LBLDISTRIBUTESETTINGBACKUPTYPEHEADER
            = "DeviceResultDetail_asp_lblDistributeSettingBackupTypeHeader";

        /// <summary>すべて</summary>
        public const string RES_DEVICERESULTDETAIL_ASP_LBLBACKUPTYPE_ALL
            = "DeviceResultDetail_asp_lblBackupType_All";

        /// <summary>オプション設定</summary>
        public const string RES_DEVICERESULTDETAIL_ASP_LBLBACKUPTYPE_CONFIGURATION
            = "DeviceResultDetail_asp_lblBackupType_Configuration";

        /// <summary>環境設定</summary>
        public const string RES_DEVICERESULTDETAIL_ASP_LBLBACKUPTYPE_PREFERENCE
            = "DeviceResultDetail_asp_lblBackupType_Preference";

        /// <summary>設定ファイル</summary>
        public const string RES_DEVICERESULTDETAIL_ASP_LBLDISTRIBUTESETTINGBACKUPFILENAMEHEADER
            = "DeviceResultDetail_asp_lblDistributeSettingBackupFileNameHeader";

        /// <summary>設定ファイルが存在しないため配信できません。</summary>
        public const string RES_DEVICERESULTDETAIL_DISTRIBUTEBACKUPFILENOTEXISTS
            = "DeviceResultDetail_DistributeBackupFileNotExists";
        #endregion

        #region 設定ファイル削除タスク結果表示
        /// <summary>アプリケーション設定情報削除情報</summary>
        public const string RES_DEVICERESULTDETAIL_ASP_LBLDELETESETTINGTITLE
            = "DeviceResultDetail_asp_lblDeleteSettingTitle";

        /// <summary>設定ファイル種別</summary>
        public const string RES_DEVICERESULTDETAIL_ASP_LBLDELETESETTINGBACKUPTYPEHEADER
            = "DeviceResultDetail_asp_lblDeleteSettingBackupTypeHeader";

        /// <summary>すべて</summary>
        public const string RES_DEVICERESULTDETAIL_ASP_LBLDELSETTINGTYPE_ALL
            = "DeviceResultDetail_asp_lblDelSettingType_All";

        /// <summary>オプション設定</summary>
        public const string RES_DEVICERESULTDETAIL_ASP_LBLDELSETTINGTYPE_CONFIGURATION
            = "DeviceResultDetail_asp_lblDelSettingType_Configuration";

        /// <summary>環境設定</summary>
        public const string RES_DEVICERESULTDETAIL_ASP_LBLDELSETTINGTYPE_PREFERENCE
            = "DeviceResultDetail_asp_lblDelSettingType_Preference";

        /// <summary>削除対象アプリケーション</summary>
        public const string RES_DEVICERESULTDETAIL_DELETETARGET_APPLICATIONHEADER
            = "DeviceResultDetail_DeleteTarget_ApplicationHeader";

        /// <summary>すべてのアプリケーション</summary>
        public const string RES_DEVICERESULTDETAIL_DELETETARGET_ALL
            = "DeviceResultDetail_DeleteTarget_All";

        /// <summary>指定したアプリケーション</summary>
        public const string RES_DEVICERESULTDETAIL_DELETETARGET_SELECT
            = "DeviceResultDetail_DeleteTarget_Select";
        #endregion

        #region 対象アプリケーション設定XML出力結果一覧画面
        /// <summary>対象アプリケーション設定XML出力結果</summary>
        public const string RES_TARGETAPPRESULTLIST_ASP_LBLTARGETSETTINGXMLRESULTTITLE
            = "TargetAppResultList_asp_lblTargetSettingXmlResultTitle";

        /// <summary>正常終了（再起動が必要）</summary>
        public const string RES_EXECUTEDTASKRESULT_SUCCEEDED_NECESSARYTOREBOOT
            = "ExecutedTaskResult_Succeeded_NecessaryToReboot";
        #endregion

        #endregion

        #endregion

        #region タスクウィザード

        /// <summary>Edit</summary>
        public const string RES_TASKWIZARD_EDIT_TITLE =
            "TaskWizard_Edit_Title";

        /// <summary>お気に入りの復元</summary>
        public const string RES_TASKWIZARD_RECOVER_TITLE =
            "TaskWizard_Recover_Title";

        #endregion

        #region 検証メッセージ
        /// <summary>検証エラーフラグ</summary>
        public const string RES_VALIDALTION_ERROR_FLAG
             = "Validaltion_Error_Flag";

        /// <summary>処理成功</summary>
        public const string RES_MAILUTIL_SUCCESSMESSAGE
             = "mailutil_SuccessMessage";

        /// <summary>処理失敗</summary>
        public const string RES_MAILUTIL_ERRORMESSAGE
             = "mailutil_ErrorMessage";

        /// <summary>処理中止</summary>
        public const string RES_MAILUTIL_ABORTMESSAGE
             = "mailutil_AbortMessage";
        #endregion

        #region メール送信内容

        #region アプリケーションインストール
        /// <summary>共通部</summary>
        public const string RES_MAIL_INSTALLAPP_RESULTSUCCESSDETAIL
            = "Mail_InstallApp_ResultSuccessDetail";

        /// <summary>共通部</summary>
        public const string RES_MAIL_INSTALLAPP_RESULTERRORDETAIL
            = "Mail_InstallApp_ResultErrorDetail";

        /// <summary>共通部</summary>
        public const string RES_MAIL_INSTALLAPP_RESULTABORTDETAIL
            = "Mail_InstallApp_ResultAbortDetail";

        /// <summary>共通部その他インストール時起動アプリの中に再起動が必要な場合の文言</summary>
        public const string RES_MAIL_INSTALLAPP_RESULTSUCCESSDETAIL_REBOOT
            = "Mail_InstallApp_ResultSuccessDetail_Reboot";

        /// <summary>共通部その他インストール時起動アプリの中に再起動が必要な場合の文言</summary>
        public const string RES_MAIL_INSTALLAPP_RESULTERRORDETAIL_REBOOT
            = "Mail_InstallApp_ResultErrorDetail_Reboot";

        /// <summary>共通部その他インストール時起動アプリの中に再起動が必要な場合の文言</summary>
        public const string RES_MAIL_INSTALLAPP_RESULTABORTDETAIL_REBOOT
            = "Mail_InstallApp_ResultAbortDetail_Reboot";
        #endregion

        #region アプリケーションアンインストール
        /// <summary>アプリケーションアンインストール</summary>
        public const string RES_MAIL_UNINSTALLAPP_RESULTSUCCESSDETAIL
            = "Mail_UninstallApp_ResultSuccessDetail";

        /// <summary>アプリケーションアンインストール</summary>
        public const string RES_MAIL_UNINSTALLAPP_RESULTERRORDETAIL
            = "Mail_UninstallApp_ResultErrorDetail";

        /// <summary>アプリケーションアンインストール</summary>
        public const string RES_MAIL_UNINSTALLAPP_RESULTABORTDETAIL
            = "Mail_UninstallApp_ResultAbortDetail";
        #endregion

        #region アプリケーション起動
        /// <summary>アプリケーション起動</summary>
        public const string RES_MAIL_STARTAPP_RESULTSUCCESSDETAIL
            = "Mail_StartApp_ResultSuccessDetail";

        /// <summary>アプリケーション起動</summary>
        public const string RES_MAIL_STARTAPP_RESULTERRORDETAIL
            = "Mail_StartApp_ResultErrorDetail";

        /// <summary>アプリケーション起動</summary>
        public const string RES_MAIL_STARTAPP_RESULTABORTDETAIL
            = "Mail_StartApp_ResultAbortDetail";

        /// <summary>アプリケーション起動</summary>
        public const string RES_MAIL_STARTAPP_RESULTSUCCESSDETAIL_REBOOT
            = "Mail_StartApp_ResultSuccessDetail_Reboot";

        /// <summary>アプリケーション起動</summary>
        public const string RES_MAIL_STARTAPP_RESULTERRORDETAIL_REBOOT
            = "Mail_StartApp_ResultErrorDetail_Reboot";

        /// <summary>アプリケーション起動</summary>
        public const string RES_MAIL_STARTAPP_RESULTABORTDETAIL_REBOOT
            = "Mail_StartApp_ResultAbortDetail_Reboot";

        #endregion

        #region アプリケーション停止

        /// <summary>アプリケーション停止</summary>
        public const string RES_MAIL_STOPAPP_RESULTSUCCESSDETAIL
            = "Mail_StopApp_ResultSuccessDetail";

        /// <summary>アプリケーション停止</summary>
        public const string RES_MAIL_STOPAPP_RESULTERRORDETAIL
            = "Mail_StopApp_ResultErrorDetail";

        /// <summary>アプリケーション停止</summary>
        public const string RES_MAIL_STOPAPP_RESULTABORTDETAIL
            = "Mail_StopApp_ResultAbortDetail";

        #endregion

        #region ライセンス更新

        /// <summary>ライセンス更新</summary>
        public const string RES_MAIL_UPDATELICENSE_RESULTSUCCESSDETAIL =
            "Mail_UpdateLicense_ResultSuccessDetail";

        /// <summary>ライセンス更新</summary>
        public const string RES_MAIL_UPDATELICENSE_RESULTERRORDETAIL =
            "Mail_UpdateLicense_ResultErrorDetail";

        /// <summary>ライセンス更新</summary>
        public const string RES_MAIL_UPDATELICENSE_RESULTABORTDETAIL =
            "Mail_UpdateLicense_ResultAbortDetail";

        #endregion

        #region 設定情報ファイル取得

        /// <summary>設定情報ファイル取得</summary>
        public const string RES_MAIL_RETRIEVE_SETTING_RESULTSUCCESSDETAIL =
        "Mail_Retrieve_Setting_ResultSuccessDetail";

        /// <summary>設定情報ファイル取得</summary>
        public const string RES_MAIL_RETRIEVE_SETTING_RESULTERRORDETAIL =
            "Mail_Retrieve_Setting_ResultErrorDetail";

        /// <summary>設定情報ファイル取得</summary>
        public const string RES_MAIL_RETRIEVE_SETTING_RESULTABORTDETAIL =
            "Mail_Retrieve_Setting_ResultAbortDetail";

        #endregion

        #region 設定情報ファイル配信

        /// <summary>設定情報ファイル配信</summary>
        public const string RES_MAIL_DISTRIBUTE_SETTING_RESULTSUCCESSDETAIL =
            "Mail_Distribute_Setting_ResultSuccessDetail";

        /// <summary>設定情報ファイル配信</summary>
        public const string RES_MAIL_DISTRIBUTE_SETTING_RESULTERRORDETAIL =
            "Mail_Distribute_Setting_ResultErrorDetail";

        /// <summary>設定情報ファイル配信</summary>
        public const string RES_MAIL_DISTRIBUTE_SETTING_RESULTABORTDETAIL =
            "Mail_Distribute_Setting_ResultAbortDetail";

        #endregion

        #region 設定情報ファイル削除

        /// <summary>設定情報ファイル削除</summary>
        public const string RES_MAIL_DELETE_SETTING_RESULTSUCCESSDETAIL =
            "Mail_Delete_Setting_ResultSuccessDetail";

        /// <summary>設定情報ファイル削除</summary>
        public const string RES_MAIL_DELETE_SETTING_RESULTERRORDETAIL =
            "Mail_Delete_Setting_ResultErrorDetail";

        /// <summary>設定情報ファイル削除</summary>
        public const string RES_MAIL_DELETE_SETTING_RESULTABORTDETAIL =
            "Mail_Delete_Setting_ResultAbortDetail";

        #endregion

        #endregion

        #region 確認ダイアログメッセージ
        /// <summary>キャンセル確認ダイアログ</summary>
        public const string RES_CONFIRMMSG_CANCEL_DIALOG =
            "ConfirmMsg_Cancel_Dialog";
        #endregion

        #region スタートアップ情報エラーメッセージ

        #region アプリケーションリスト画面
        /// <summary>
        /// アプリケーションの登録件数が１００件以上（エラーメッセージを表示、エラー数）
        /// 
        /// 引数0:最大登録数
        /// </summary>
        public const string RES_APPLICATIONLIST_ERRORMSG_ADDCOUNTMAX
            = "ApplicationList_ErrorMsg_AddCountMax";

        /// <summary>設定情報ファイルが登録済みです</summary>
        public const string RES_APPLICATIONLIST_ERRORMSG_SETTINGDATAFILEREGISTED
            = "ApplicationList_ErrorMsg_SettingDataFileRegisted";
        #endregion

        #region ファイルインポート画面
        /// <summary>
        /// ファイル未選択
        /// </summary>
        public const string RES_FILEIMPORT_VALIDATION_APPLICATIONFILEEMPTY
            = "FileImport_Validation_ApplicationFileEmpty";

        /// <summary>
        /// ファイルが存在しない
        /// </summary>
        public const string RES_FILEIMPORT_VALIDATION_FILENOTEXISTS
            = "FileImport_Validation_FileNotExists";
        #endregion

        #region 設定情報ファイル登録結果画面
        /// <summary>取捨エラー（アプリケーション情報不許可）</summary>
        public const string RES_APPLICATIONLIST_IMPORTRESULT_ERRORMSG_INVALIDKIND
            = "ApplicationList_importResult_ErrorMsg_InvalidKind";

        /// <summary>
        /// 取捨エラー（アプリケーション件数超過）
        /// 
        /// 引数0:最大登録数
        /// </summary>
        public const string RES_APPLICATIONLIST_IMPORTRESULT_ERRORMSG_OVERMAXCOUNT
            = "ApplicationList_importResult_ErrorMsg_OverMaxCount";

        /// <summary>取捨エラー（その他エラー）</summary>
        public const string RES_APPLICATIONLIST_IMPORTRESULT_ERRORMSG_OTHER
            = "ApplicationList_importResult_ErrorMsg_Other";
        #endregion

        #region アプリケーションリスト画面
        /// <summary>
        /// アプリケーション削除時の確認ダイアログメッセージ。選択されたアプリケーションが１件だけ。
        /// 
        /// 引数0:アプリケーション名
        /// </summary>
        public const string RES_TOOLBAR_APPLICATIONDELETE_CONFIRMTEXT_SINGLE
            = "ToolBar_ApplicationDelete_ConfirmText_Single";

        /// <summary>
        /// アプリケーション削除時の確認ダイアログメッセージ。選択されたアプリケーションが複数。
        /// 
        /// 引数0:削除アプリケーション数
        /// </summary>
        public const string RES_TOOLBAR_APPLICATIONDELETE_CONFIRMTEXT_MULTI
            = "ToolBar_ApplicationDelete_ConfirmText_Multi";

        /// <summary>
        /// 設定情報ファイル削除時の確認ダイアログメッセージ。選択されたアプリケーションが１件だけ。
        /// 
        /// 引数0:アプリケーション名
        /// </summary>
        public const string RES_TOOLBAR_SETTINGDATAFILEDELETE_CONFIRMTEXT_SINGLE
            = "ToolBar_SettingDataFileDelete_ConfirmText_Single";

        /// <summary>
        /// 設定情報ファイル削除時の確認ダイアログメッセージ。選択されたアプリケーションが複数。
        /// 
        /// 引数0:削除アプリケーション数
        /// </summary>
        public const string RES_TOOLBAR_SETTINGDATAFILEDELETE_CONFIRMTEXT_MULTI
            = "ToolBar_SettingDataFileDelete_ConfirmText_Multi";

        /// <summary>
        /// 設定情報ファイルファイル未選択
        /// </summary>
        public const string RES_FILEIMPORT_VALIDATION_SETTINGDATAFILEEMPTY
            = "FileImport_Validation_SettingDataFileEmpty";

        /// <summary>設定情報ファイル形式エラー</summary>
        public const string RES_FILEIMPORT_VALIDATION_SETTINGDATAFILEERROR
        = "FileImport_Validation_SettingDataFileError";
        #endregion

        #region 設定情報ファイル登録画面
        /// <summary>設定情報ファイルが存在しない</summary>
        public const string RES_SETTINGDATAFILEADD_ERRORMSG_SETTINGDATAFILENOTEXISTS
            = "SettingDataFileAdd_ErrorMsg_SettingDataFileNotExists";

        /// <summary>設定情報ファイルが未選択</summary>
        public const string RES_SETTINGDATAFILEADD_ERRORMSG_SETTINGDATAFILENOTSELECT
            = "SettingDataFileAdd_ErrorMsg_SettingDataFileNotSelect";

        //パスコードエラーの場合
        public const string RES_SETTINGDATAFILE_ERRORMSG_PASSCODEERROR
            = "SettingDataFile_ErrorMsg_PassCodeError";

        //パスコードが入力されていない場合
        public const string RES_SETTINGDATAFILE_ERRORMSG_PASSCODEEMPTY
            = "SettingDataFile_ErrorMsg_PassCodeEmpty";

        /// <summary>選択されたアプリケーション０件</summary>
        public const string RES_SETTINGDATAFILEAPPLIST_SELECTEDAPP_NODATA =
            "SettingDataFileAppList_SelectedApp_NoData";
        #endregion

        #region 設定情報ファイル登録結果画面

        /// <summary>設定情報ファイルが既に登録済み</summary>
        public const string RES_SETTINGDATAFILEAPPLIST_ERRORMSG_SETTINGDATAFILEREGISTED
            = "SettingDataFileAppList_ErrorMsg_SettingDataFileRegisted";

        /// <summary>設定情報ファイルが存在しない</summary>

        public const string RES_SETTINGDATAFILEAPPLIST_ERRORMSG_SETTINGDATAFILENOTEXISTS
            = "SettingDataFileAppList_ErrorMsg_SettingDataFileNotExists";

        /// <summary>選択されたアプリケーションが存在しない</summary>
        public const string RES_SETTINGDATAFILEAPPLIST_ERRORMSG_SELECTEDAPPNOTEXISTS
            = "SettingDataFileAppList_ErrorMsg_SelectedAppNotExists";
        #endregion

        #region サーブレットURL設定画面
        /// <summary>入力したURLがURLフォーマットではない</summary>
        public const string RES_SERVLETURLADD_ERRORMSG_URLERROR
            = "ServletURLAdd_ErrorMsg_URLError";

        /// <summary>入力したURLが空白</summary>
        public const string RES_SERVLETURLADD_ERRORMSG_URLEMPTY
            = "ServletURLAdd_ErrorMsg_URLEmpty";

        /// <summary>編集中にアプリケーションが存在しなくなった場合</summary>
        public const string RES_SERVLETURLADD_ERRORMSG_APPNOTEXISTS
            = "ServletURLAdd_ErrorMsg_AppNotExists";
        #endregion
        #endregion

        #region ライセンス管理スタートアップ情報エラーメッセージ定義

        #region ライセンス一覧

        /// <summary>ライセンスの登録件数が最大件数を超える場合（エラーメッセージを表示、エラー数）</summary>
        public const string RES_LICENSELIST_OVERLIMIT_MESSAGE
            = "LicenseList_OverLimit_Message";

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public const string RES_LICENSELIST_ASP_LBLERRORMESSAGE =
            "LicenseList_asp_lblErrorMessage";

        #endregion

        #region ファイルインポート画面
        /// <summary>
        /// ファイル未選択
        /// </summary>
        public const string RES_FILEIMPORT_VALIDATION_LICENSEFILEEMPTY
            = "FileImport_Validation_LicenseFileEmpty";
        #endregion

        #region ライセンスファイル選択結果画面

        /// <summary>取捨エラー（ライセンス情報不許可）</summary>
        public const string RES_LICENSELIST_IMPORTRESULT_ERRORMSG_INVALIDKIND
            = "LicenseList_importResult_ErrorMsg_InvalidKind";

        /// <summary>取捨エラー（ライセンス情報無し、ライセンス情報無し時含有）</summary>
        public const string RES_LICENSELIST_IMPORTRESULT_ERRORMSG_ADDDATAEMPTY
            = "LicenseList_importResult_ErrorMsg_AddDataEmpty";

        /// <summary>取捨エラー（その他エラー）</summary>
        public const string RES_LICENSELIST_IMPORTRESULT_ERRORMSG_OTHER
            = "LicenseList_importResult_ErrorMsg_Other";

        /// <summary>取捨エラー（一部ライセンの取捨エラー、１つのライセンスファイルから複数登録時に、１つの失敗時含有）</summary>
        public const string RES_LICENSELIST_IMPORTRESULT_ERRORMSG_PARTERRORINZIP
            = "LicenseList_importResult_ErrorMsg_PartErrorInZip";
        #endregion


        #region ライセンスリスト画面
        /// <summary>
        /// ライセンス削除時の確認ダイアログメッセージ。選択されたライセンスが１件だけ。
        /// 
        /// 引数0:機器名
        /// </summary>
        public const string RES_TOOLBAR_LICENSEDELETE_CONFIRMTEXT_SINGLE
            = "ToolBar_LicenseDelete_ConfirmText_Single";

        /// <summary>
        /// ライセンス削除時の確認ダイアログメッセージ。選択されたライセンスが複数。
        /// 
        /// 引数0:削除ライセンス数
        /// </summary>
        public const string RES_TOOLBAR_LICENSEDELETE_CONFIRMTEXT_MULTI
            = "ToolBar_LicenseDelete_ConfirmText_Multi";

        #endregion
        #endregion

        #region タスクウィザードスタートアップ情報エラーメッセージ定義

        #region アプリケーション選択画面
        /// <summary>
        /// アプリを選んでいない場合
        /// </summary>
        public const string RES_TASKWIZARD_NOSELECTEDAPP_ERROR
            = "TaskWizard_NoSelectedApp_Error";

        /// <summary>
        /// 選択したアプリ数が上限を超えた場合
        /// </summary>
        public const string RES_TASKWIZARD_SELECTEDAPP_OVERLIMIT
            = "TaskWizard_SelectedApp_OverLimit";
        #endregion

        #region 機器選択画面
        /// <summary>
        /// 機器を選んでいない場合
        /// </summary>
        public const string RES_CONFIRMMSG_NOSELECTDEVICE
            = "ConfirmMsg_NoSelectDevice";
        #endregion

        #region 機器認証画面
        /// <summary>入力禁止文字</summary>
        public const string RES_DEVICEAUTH_ERRORMESSAGE_PASSWORDREGEXERROR
            = "DeviceAuth_ErrorMessage_PasswordRegexError";

        /// <summary>削除するパスワードを空にしている場合</summary>
        public const string RES_DEVICEAUTH_ERRORMESSAGE_PASSWORDDELETEERROR
            = "DeviceAuth_ErrorMessage_PasswordDeleteError";
        #endregion

        #region ライセンス選択画面
        /// <summary>選択されたライセンスが1件も存在しない</summary>
        public const string RES_TASKWIZARD_SELECTLIC_NOEXISTS
            = "TaskWizard_SelectLic_NoExists";

        /// <summary>選択されたアプリケーションに対して使用ライセンスを1つも選択していない場合</summary>
        public const string RES_TASKWIZARD_SELECTLIC_NOSELECT
            = "TaskWizard_SelectLic_NoSelect";
        #endregion

        #region アプリケーション選択画面
        /// <summary>選択されたアプリケーションに複数のログインサービスが含まれる</summary>
        public const string RES_TASKWIZARD_SELECTEDAPP_MULTILOGINSERVICE
            = "TaskWizard_SelectedApp_MultiLoginService";
        #endregion

        #region タスク名情報入力画面
        /// <summary>
        /// タスク名情報未入力
        /// </summary>
        public const string RES_TASKSETTING_ERRORMSG_TASKNAMEEMPTY
            = "TaskSetting_ErrorMsg_TaskNameEmpty";
        #endregion

        #region タスク確認画面
        /// <summary>実行中タスク数が5つ以上あります。
        /// 登録済のアプリケーションをインストールするタスクを実行すると、
        /// 実行中タスクが5つ以上となるため実行できません。
        /// 登録済のアプリケーションをインストールするタスクを含むタスクが、1台も残っていないかご確認ください。</summary>
        public const string RES_TASKCONFIRM_EXECUTINGTASK_ERROR
            = "TaskConfirm_ExecutingTask_Error";

        /// <summary>認証情報を設定する前に「すべての認証情報を一括入力する」を
        /// 押下した場合に表示するメッセージ
        /// </summary>
        public const string RES_DEVICEAUTH_SETALLDATA_OTHERPAGE_MESSAGE
            = "DeviceAuth_SetAllData_OtherPage_Message";

        #endregion
        #endregion

        #region 絞込み情報エラーメッセージ

        #region ライセンス更新タスク
        /// <summary>更新するライセンスを１つも選択していない場合</summary>
        public const string RES_TASKWIZARD_UPDATELICENSE_SELECTLIC_NOSELECT
            = "TaskWizard_UpdateLicense_SelectLic_NoSelect";
        #endregion

        #region アプリケーション起動タスク
        /// <summary>選択されたアプリケーションに複数のログインサービスが含まれる</summary>
        public const string RES_TASKWIZARD_STARTAPP_SELECTEDAPP_MULTILOGINSERVICE
            = "TaskWizard_StartApp_SelectedApp_MultiLoginService";
        #endregion
        #endregion

        #region バックアップファイルエラーメッセージ

        #region バックアップファイル一覧画面
        /// <summary>
        /// 100件以上
        /// </summary>
        public const string RES_BACKUPFILE_ERRORMSG_OVERLIMIT
            = "BackupFile_ErrorMsg_OverLimit";

        /// <summary>
        /// データ未存在
        /// </summary>
        public const string RES_BACKUPFILE_ERRORMSG_DATANOTEXIST
            = "BackupFile_ErrorMsg_DataNotExist";
        #endregion

        #region バックアップファイル出力画面
        /// <summary>
        /// パスコード未入力
        /// </summary>
        public const string RES_BACKUPFILEEXPORT_ERRORMSG_PASSCODEEMPTY
            = "BackupFileExport_ErrorMsg_PassCodeEmpty";

        /// <summary>
        /// データ未選択
        /// </summary>
        public const string RES_BACKUPFILEEXPORT_ERRORMSG_NOTARGET
            = "BackupFileExport_ErrorMsg_NoTarget";

        /// <summary>
        /// パスコードエラー
        /// </summary>
        public const string RES_BACKUPFILE_ERRORMSG_PASSCODEERROR
            = "BackupFile_ErrorMsg_PassCodeError";

        /// <summary>
        /// エラー
        /// </summary>
        public const string RES_BACKUPFILEEXPORT_ERRORMSG_OTHER
            = "BackupFileExport_ErrorMsg_Other";
        #endregion

        #region バックアップファイルインポート画面
        /// <summary>
        /// ファイル未選択
        /// </summary>
        public const string RES_BACKUPFILEIMPORT_ERRORMSG_FILEEMPTY
            = "BackupFileImport_ErrorMsg_FileEmpty";

        /// <summary>
        /// ファイル未存在
        /// </summary>
        public const string RES_BACKUPFILEIMPORT_ERRORMSG_FILENOTEXISTS
            = "BackupFileImport_ErrorMsg_FileNotExists";

        /// <summary>
        /// ファイル名入力が無い
        /// </summary>
        public const string RES_BACKUPFILEIMPORT_ERRORMSG_NAMEEMPTY
            = "BackupFileImport_ErrorMsg_NameEmpty";

        /// <summary>
        /// 同じデータが存在
        /// </summary>
        public const string RES_BACKUPFILEIMPORT_ERRORMSG_SAMEDATA
            = "BackupFileImport_ErrorMsg_SameData";

        /// <summary>
        /// パスコード未入力
        /// </summary>
        public const string RES_BACKUPFILEIMPORT_ERRORMSG_PASSCODEEMPTY
            = "BackupFileImport_ErrorMsg_PassCodeEmpty";

        /// <summary>
        /// パスコードエラー
        /// </summary>
        public const string RES_BACKUPFILEIMPORT_ERRORMSG_INVALIDPASSCODE
            = "BackupFileImport_ErrorMsg_InvalidPasscode";

        /// <summary>
        /// エラー
        /// </summary>
        public const string RES_BACKUPFILEIMPORT_ERRORMSG_INVALIDDATA
            = "BackupFileImport_ErrorMsg_InvalidData";

        /// <summary>
        /// エラー
        /// </summary>
        public const string RES_BACKUPFILEIMPORT_ERRORMSG_OTHER
            = "BackupFileImport_ErrorMsg_Other";

        /// <summary>絞込み選択（なし）</summary>
        public const string RES_WLSAUTHDEVICELISTCTRL_FILTERSELECT_NONE
            = "WLSAuthDeviceListCtrl_FilterSelect_None";

        /// <summary>
        /// 削除時の確認ダイアログメッセージ
        /// </summary>
        public const string RES_TOOLBAR_BACKUPFILEDELETE_CONFIRMTEXT_SINGLE
            = "ToolBar_BackupFileDelete_ConfirmText_Single";
        #endregion
        #endregion

        #region WLS情報エラーメッセージ

        #region WLS認証設定画面
        /// <summary>認証種別エラー</summary>
        public const string RES_DEVICEWLSSETTING_ERRORMSG_AUTHTYPEERROR
            = "DeviceWLSSetting_ErrorMsg_AuthTypeError";

        /// <summary>アカウントフォーマットエラー</summary>
        public const string RES_DEVICEWLSSETTING_ERRORMSG_ACCOUNTERROR
            = "DeviceWLSSetting_ErrorMsg_AccountError";

        /// <summary>使用可能文字エラー</summary>
        public const string RES_DEVICEWLSSETTING_ERRORMSG_PASSWORDERROR
            = "DeviceWLSSetting_ErrorMsg_PasswordError";

        /// <summary>NTLM認証アカウントエラー</summary>
        public const string RES_DEVICEGRIDVIEWWLSSETTING_ERRORMSG_ACCOUNTERROR
            = "DeviceGridViewWLSSetting_ErrorMsg_AccountError";

        /// <summary>NTLM認証パスワードエラー</summary>
        public const string RES_DEVICEGRIDVIEWWLSSETTING_ERRORMSG_PASSWORDERROR
            = "DeviceGridViewWLSSetting_ErrorMsg_PasswordError";
        #endregion
        #endregion

        #region 設定ファイル取得エラーメッセージ定義

        #region タスク名情報入力画面
        /// <summary>対象アプリケーションをなにも選択していない</summary>
        public const string RES_TASKWIZARD_SELECTEDBACKUPTARGET_NODATA
            = "TaskWizard_SelectedBackupTarget_NoData";

        /// <summary>選択されたオプション設定アプリケーションと環境設定アプリケーションのアプリケーションIDが同じ</summary>
        public const string RES_TASKWIZARD_SELECTEDAPP_SAMEAPPID
            = "TaskWizard_SelectedApp_SameAppId";
        #endregion
        #endregion

        #region 設定ファイル配信エラーメッセージ定義
        #region タスク名情報入力画面
        /// <summary>設定ファイル一覧が空</summary>
        public const string RES_TASKWIZARD_BACKUPFILELIST_EMPTY
            = "TaskWizard_BackupFileList_Empty";
        /// <summary>選択された設定ファイルなし</summary>
        public const string RES_TASKWIZARD_SELECTEDBACKUPFILE_NODATA
            = "TaskWizard_SelectedBackupFile_NoData";

        /// <summary>選択された対象アプリケーションなし</summary>
        public const string RES_TASKWIZARD_SELECTEDDISTRIBUTEAPP_NODATA
            = "TaskWizard_SelectedDistributeApp_NoData";
        #endregion
        #endregion

        #region 設定ファイル削除エラーメッセージ定義
        #region タスク名情報入力画面
        /// <summary>選択された削除対象なし</summary>
        public const string RES_TASKWIZARD_SELECTEDDELETETARGET_NODATA
            = "TaskWizard_SelectedDeleteTarget_NoData";
        #endregion
        #endregion

        #region 機器情報エラーメッセージ

        #region 機器リスト画面

        /// <summary>機器リストのエクスポートファイルが閾値を超えたときのメッセージ</summary>
        public const string RES_DEVICELIST_EXPORT_OVERLIMITERRORMESSAGE
            = "DeviceList_Export_OverLimitErrorMessage";

        /// <summary>WLS認証設定時の確認ダイアログメッセージ（複数）</summary>
        public const string RES_TOOLBAR_DEVICEWLSSETTING_CONFIRMTEXT_MULTI
            ="ToolBar_DeviceWlsSetting_ConfirmText_Multi";


        #endregion

        #endregion

        #region エラー詳細ID
        /// <summary>
        /// エラー詳細ID(その他の場所で使用のため)
        /// </summary>
        public const string RES_ERROR_DETAILID_ERROR = "Error_DetailId_Error";

        /// <summary>
        /// エラー詳細ID(実行したタスクの結果詳細情報画面で使用のため)
        /// </summary>
        public const string RES_EXECUTETASKDETAIL_ERROR_DETAILID_ERROR =
            "ExecuteTaskDetail_Error_DetailId_Error";
        #endregion

        #region 件数表示(表下部分件数表示)
        /// <summary>
        /// アプリケーション一覧(件数表示)
        /// 
        /// 引数0:件数
        /// </summary>
        public const string RES_APPLICATIONLIST_ASP_LBLITEMCOUNT
            = "APPLICATIONLIST_ASP_LBLITEMCOUNT";

        /// <summary>
        /// ライセンス選択(件数表示)
        /// 
        /// 引数0:件数
        /// </summary>
        public const string RES_LICENSESELECTCTRL_ASP_LBLITEMCOUNT =
            "LicenseSelectCtrl_asp_lblItemCount";
        #endregion

        #region 組からの値移行 もろもろ
        /// <summary>
        /// 設定ファイル種別
        /// </summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDISTRIBUTESETTINGBACKUPTYPEHEADER
           = "RegisteredTaskDetail_asp_lblDistributeSettingBackupTypeHeader";

        /// <summary>全て</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDISSETTINGTYPE_ALL
            = "RegisteredTaskDetail_asp_lblDisSettingType_All";
        /// <summary>オプション設定</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDISSETTINGTYPE_CONFIGURATION
            = "RegisteredTaskDetail_asp_lblDisSettingType_Configuration";

        /// <summary>環境設定</summary>
        public const string RES_REGISTEREDTASKDETAIL_ASP_LBLDISSETTINGTYPE_PREFERENCE
            = "RegisteredTaskDetail_asp_lblDisSettingType_Preference";

        // 絞込み項目
        /// <summary>簡易</summary>
        public const string RES_ADDSETTINGDATAFILE_ASP_DRPSELECT
            = "ADDSETTINGDATAFILE_ASP_DRPSELECT";

        // 一括設定_確認画面の「配信オプション種別」表示(バックアップ対象のアプリケーション)のラベルと文字列
        /// <summary>配信オプション種別</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDISTSETTINGBACKUPTYPEHEADER
            = "TaskConfirmPage_asp_lblDistSettingBackupTypeHeader";

        /// <summary>全て</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDISSETTINGTYPE_ALL
            = "TaskConfirmPage_asp_lblDisSettingType_All";

        /// <summary>オプション設定</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDISSETTINGTYPE_CONFIGURATION
            = "TaskConfirmPage_asp_lblDisSettingType_Configuration";

        /// <summary>環境設定</summary>
        public const string RES_TASKCONFIRMPAGE_ASP_LBLDISSETTINGTYPE_PREFERENCE
            = "TaskConfirmPage_asp_lblDisSettingType_Preference";



        #endregion
    }
}
