using System;
using System.Collections.Generic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// 定数クラス：画面共通
    /// Values shared by the pages and controls of the plug-in: session and view-state keys, page
    /// addresses, query names, script snippets, toolbar ids and the enums the pages exchange.
    /// </summary>
    public sealed class Constants_Common
    {
        /// <summary>コンストラクタ</summary>
        private Constants_Common()
        {
        }

        #region プラグイン情報
        /// <summary>プラグイン名（コンソールのプラグイン登録名）</summary>
        public static readonly string PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT = "Device Application Management";

        /// <summary>メニュー情報 カテゴリ</summary>
        public static readonly string PINFO_MENUCATEGORY = "Device";
        /// <summary>メニュー情報 フォルダ：デバイスアプリケーション管理</summary>
        public static readonly string PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT = "DeviceApplicationManagement";
        /// <summary>メニュー情報 フォルダ：アプリケーションライブラリ</summary>
        public static readonly string PINFO_MENUFOLDER_APPLICATIONLIBRARY = "ApplicationLibrary";
        /// <summary>メニュー情報 フォルダ：アプリケーション配信／削除</summary>
        public static readonly string PINFO_MENUFOLDER_APPLICATIONEDIT = "ApplicationEdit";
        /// <summary>メニュー情報 フォルダ：インストール済みアプリケーション保守</summary>
        public static readonly string PINFO_MENUFOLDER_INSTALLEDAPPLICATIONMAINTENANCE = "InstalledApplicationMaintenance";
        /// <summary>メニュー情報 フォルダ：設定データ管理</summary>
        public static readonly string PINFO_MENUFOLDER_SETTINGDATAMANAGMENT = "SettingDataManagement";
        /// <summary>メニュー情報 フォルダ：設定データ配信／削除</summary>
        public static readonly string PINFO_MENUFOLDER_SETTINGDATAEDITTASK = "SettingDataEditTask";
        /// <summary>メニュー情報 フォルダ：デバイス情報管理</summary>
        public static readonly string PINFO_MENUFOLDER_DEVICEINFORMATIONMANAGMENT = "DeviceInformationManagement";

        /// <summary>メニュー情報 メニュー：アプリケーション一覧</summary>
        public static readonly string PINFO_MENU_APPLICATIONLIST = "ApplicationList";
        /// <summary>メニュー情報 メニュー：ライセンス一覧</summary>
        public static readonly string PINFO_MENU_LICENSELIST = "LicenseList";
        /// <summary>メニュー情報 メニュー：アプリケーションのインストール</summary>
        public static readonly string PINFO_MENU_INSTALLEDANAPPLICATION = "InstallAnApplication";
        /// <summary>メニュー情報 メニュー：ライセンスの更新</summary>
        public static readonly string PINFO_MENU_UPDATELICENSE = "UpdateLicense";
        /// <summary>メニュー情報 メニュー：アプリケーションのアンインストール</summary>
        public static readonly string PINFO_MENU_UNINSTALLANAPPLICATION = "UninstallAnApplication";
        /// <summary>メニュー情報 メニュー：アプリケーションの開始</summary>
        public static readonly string PINFO_MENU_STARTANAPPLICATION = "StartAnApplication";
        /// <summary>メニュー情報 メニュー：アプリケーションの停止</summary>
        public static readonly string PINFO_MENU_STOPANAPPLICATION = "StopAnApplication";
        /// <summary>メニュー情報 メニュー：バックアップ管理</summary>
        public static readonly string PINFO_MENU_BACKUPMANAGEMENT = "BackupManagement";
        /// <summary>メニュー情報 メニュー：バックアップの取得</summary>
        public static readonly string PINFO_MENU_RETRIEVEBACKUP = "RetrieveBackup";
        /// <summary>メニュー情報 メニュー：設定データの配信</summary>
        public static readonly string PINFO_MENU_DISTRIBUTESETTING = "DistributeSettingData";
        /// <summary>メニュー情報 メニュー：設定データの削除</summary>
        public static readonly string PINFO_MENU_DELETESETTING = "DeleteSettingData";
        /// <summary>メニュー情報 メニュー：デバイス一覧</summary>
        public static readonly string PINFO_MENU_DEVICELIST = "DeviceList";
        /// <summary>メニュー情報 メニュー：WLS認証デバイス一覧</summary>
        public static readonly string PINFO_MENU_WLSAUTHDEVICELIST = "WlsAuthDeviceList";
        /// <summary>メニュー情報 メニュー：登録済みタスク</summary>
        public static readonly string PINFO_MENU_REGISTERDTASKS = "RegisteredTasks";
        /// <summary>メニュー情報 メニュー：実行済みタスク</summary>
        public static readonly string PINFO_MENU_EXECUTEDTASKS = "ExecutedTasks";

        /// <summary>メニューパス：アプリケーション一覧</summary>
        public static readonly List<string> MenuPath_ApplicationList = new List<string>(new string[] {
            PINFO_MENUCATEGORY, PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT, PINFO_MENUFOLDER_APPLICATIONLIBRARY, PINFO_MENU_APPLICATIONLIST });
        /// <summary>メニューパス：ライセンス一覧</summary>
        public static readonly List<string> MenuPath_LicenseList = new List<string>(new string[] {
            PINFO_MENUCATEGORY, PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT, PINFO_MENUFOLDER_APPLICATIONLIBRARY, PINFO_MENU_LICENSELIST });
        /// <summary>メニューパス：デバイス一覧</summary>
        public static readonly List<string> MenuPath_DamDeviceList = new List<string>(new string[] {
            PINFO_MENUCATEGORY, PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT, PINFO_MENUFOLDER_DEVICEINFORMATIONMANAGMENT, PINFO_MENU_DEVICELIST });
        /// <summary>メニューパス：インストールタスク</summary>
        public static readonly List<string> MenuPath_InstallTask = new List<string>(new string[] {
            PINFO_MENUCATEGORY, PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT, PINFO_MENUFOLDER_APPLICATIONEDIT, PINFO_MENU_INSTALLEDANAPPLICATION });
        /// <summary>メニューパス：ライセンス更新タスク</summary>
        public static readonly List<string> MenuPath_UpdateLicenseTask = new List<string>(new string[] {
            PINFO_MENUCATEGORY, PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT, PINFO_MENUFOLDER_APPLICATIONEDIT, PINFO_MENU_UPDATELICENSE });
        /// <summary>メニューパス：アンインストールタスク</summary>
        public static readonly List<string> MenuPath_UnInstallTask = new List<string>(new string[] {
            PINFO_MENUCATEGORY, PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT, PINFO_MENUFOLDER_APPLICATIONEDIT, PINFO_MENU_UNINSTALLANAPPLICATION });
        /// <summary>メニューパス：アプリケーション開始タスク</summary>
        public static readonly List<string> MenuPath_StartTask = new List<string>(new string[] {
            PINFO_MENUCATEGORY, PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT, PINFO_MENUFOLDER_INSTALLEDAPPLICATIONMAINTENANCE, PINFO_MENU_STARTANAPPLICATION });
        /// <summary>メニューパス：アプリケーション停止タスク</summary>
        public static readonly List<string> MenuPath_StopTask = new List<string>(new string[] {
            PINFO_MENUCATEGORY, PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT, PINFO_MENUFOLDER_INSTALLEDAPPLICATIONMAINTENANCE, PINFO_MENU_STOPANAPPLICATION });
        /// <summary>メニューパス：バックアップ取得タスク</summary>
        public static readonly List<string> MenuPath_RetrieveTask = new List<string>(new string[] {
            PINFO_MENUCATEGORY, PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT, PINFO_MENUFOLDER_SETTINGDATAEDITTASK, PINFO_MENU_RETRIEVEBACKUP });
        /// <summary>メニューパス：設定データ配信タスク</summary>
        public static readonly List<string> MenuPath_DistributeSettingDataTask = new List<string>(new string[] {
            PINFO_MENUCATEGORY, PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT, PINFO_MENUFOLDER_SETTINGDATAEDITTASK, PINFO_MENU_DISTRIBUTESETTING });
        /// <summary>メニューパス：設定データ削除タスク</summary>
        public static readonly List<string> MenuPath_DeleteSettingDataTask = new List<string>(new string[] {
            PINFO_MENUCATEGORY, PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT, PINFO_MENUFOLDER_SETTINGDATAEDITTASK, PINFO_MENU_DELETESETTING });
        #endregion

        #region ヘルプID
        /// <summary>ヘルプID アプリケーション一覧</summary>
        public static readonly string HELPID_APPLICATIONLIST = "dam_application_list";
        /// <summary>ヘルプID アプリケーションファイルの追加</summary>
        public static readonly string HELPID_ADD_APPLICATIONFILE = "dam_add_application_file";
        /// <summary>ヘルプID アプリケーションWebURL設定</summary>
        public static readonly string HELPID_ADD_APPLICATIONWEBURLSETTING = "dam_add_application_weburl_setting";
        /// <summary>ヘルプID アプリケーション詳細</summary>
        public static readonly string HELPID_APPLICATION_DETAIL = "dam_application_detail";
        /// <summary>ヘルプID iRオプションパッケージ詳細</summary>
        public static readonly string HELPID_IROPTIONPACKAGE_DETAIL = "dam_iroption_package_detail";
        /// <summary>ヘルプID ライセンス一覧</summary>
        public static readonly string HELPID_LICENSELIST = "dam_license_list";
        /// <summary>ヘルプID ライセンスファイルの追加</summary>
        public static readonly string HELPID_ADD_LICENSEFILE = "dam_add_license_file";
        /// <summary>ヘルプID ライセンス詳細</summary>
        public static readonly string HELPID_LICENSE_DETAIL = "dam_license_detail";
        /// <summary>ヘルプID iRオプションライセンス詳細</summary>
        public static readonly string HELPID_IROPTIONLICENSE_DETAIL = "dam_iroption_license_detail";
        /// <summary>ヘルプID iRオプションライセンスパッケージ詳細</summary>
        public static readonly string HELPID_IROPTIONLICENSEPACKAGE_DETAIL = "dam_iroption_license_package_detail";
        /// <summary>ヘルプID バックアップファイル一覧</summary>
        public static readonly string HELPID_BACKUPFILELIST = "dam_backup_file_list";
        /// <summary>ヘルプID バックアップファイルのインポート</summary>
        public static readonly string HELPID_IMPORT_BACKUPFILE = "dam_import_backup_file";
        /// <summary>ヘルプID バックアップファイルのエクスポート</summary>
        public static readonly string HELPID_EXPORT_BACKUPFILE = "dam_export_backup_file";
        /// <summary>ヘルプID バックアップ詳細</summary>
        public static readonly string HELPID_BACKUP_DETAIL = "dam_backup_detail";
        /// <summary>ヘルプID 対応デバイス一覧</summary>
        public static readonly string HELPID_CORRESPONDENCE_DEVICE_LIST = "dam_correspondence_device_list";
        /// <summary>ヘルプID インストール済みアプリケーション情報</summary>
        public static readonly string HELPID_INSTALLED_APPLICATION_INFO = "dam_installed_application_info";
        /// <summary>ヘルプID WLS認証デバイス一覧</summary>
        public static readonly string HELPID_WLSAUTH_DEVICELIST = "dam_wlsauth_device_list";
        /// <summary>ヘルプID WLS認証情報設定</summary>
        public static readonly string HELPID_WLSAUTH_DATASET = "dam_wlsauth_dataset";
        /// <summary>ヘルプID アプリケーションのインストール</summary>
        public static readonly string HELPID_INSTALL_APPLICATION = "dam_install_application";
        /// <summary>ヘルプID アプリケーションのアンインストール</summary>
        public static readonly string HELPID_UNINSTALL_APPLICATION = "dam_uninstall_application";
        /// <summary>ヘルプID ライセンスの更新</summary>
        public static readonly string HELPID_UPDATE_LICENSE = "dam_update_license";
        /// <summary>ヘルプID アプリケーションの開始</summary>
        public static readonly string HELPID_START_APPLICATION = "dam_start_application";
        /// <summary>ヘルプID アプリケーションの停止</summary>
        public static readonly string HELPID_STOP_APPLICATION = "dam_stop_application";
        /// <summary>ヘルプID バックアップの取得</summary>
        public static readonly string HELPID_RETRIEVE_BACKUP = "dam_retrieve_backup";
        /// <summary>ヘルプID 設定データの配信</summary>
        public static readonly string HELPID_DISTRIBUTE_SETTINGDATA = "dam_distribute_settingdata";
        /// <summary>ヘルプID 設定データの削除</summary>
        public static readonly string HELPID_DELETE_SETTINGDATA = "dam_delete_settingdata";
        /// <summary>ヘルプID マイフィルタの設定</summary>
        public static readonly string HELPID_SET_MYFILTER = "dam_set_myfilter";
        /// <summary>ヘルプID マイフィルタの追加／編集</summary>
        public static readonly string HELPID_ADD_EDIT_MYFILTER = "dam_add_edit_myfilter";
        /// <summary>ヘルプID 登録済みタスク一覧</summary>
        public static readonly string HELPID_REGISTERED_TASK_LIST = "dam_registered_task_list";
        /// <summary>ヘルプID 登録済みタスク詳細</summary>
        public static readonly string HELPID_REGISTERED_TASK_DETAIL = "dam_registered_task_detail";
        /// <summary>ヘルプID 実行済みタスク一覧</summary>
        public static readonly string HELPID_EXECUTION_TASK_LIST = "dam_execution_task_list";
        /// <summary>ヘルプID 実行済みタスク詳細</summary>
        public static readonly string HELPID_EXECUTION_TASK_DETAIL = "dam_execution_task_detail";
        /// <summary>ヘルプID 実行済みタスク デバイス結果詳細</summary>
        public static readonly string HELPID_EXECUTION_TASK_DEVICE_RESULT_DETAIL = "dam_execution_task_device_result_detail";
        #endregion

        #region 画面URL
        /// <summary>URL メニュートップ（親メニューIDを後ろに付ける）</summary>
        public static readonly string URL_MENU_TOP = "~/Menu/MenuTop.aspx?MenuId=";
        /// <summary>URL ページが見つからない場合のエラーページ</summary>
        public static readonly string URL_NOT_FOUND_PAGE = "~/ErrorPages/NotFound.aspx";
        /// <summary>URL 登録済みタスク一覧</summary>
        public static readonly string ASPX_REGISTERED_TASK = "~/Plugin/DeviceApplicationManagement/DamRegisteredTaskPage.aspx";
        /// <summary>URL 登録済みタスク詳細</summary>
        public static readonly string ASPX_REGISTERED_TASK_DETAIL = "~/Plugin/DeviceApplicationManagement/InformationPages/DamRegisteredTaskDetailPage.aspx";
        /// <summary>URL 実行済みタスク詳細</summary>
        public static readonly string ASPX_EXECUTED_TASK_DETAIL = "~/Plugin/DeviceApplicationManagement/InformationPages/DamExecutedTaskDetailPage.aspx";
        /// <summary>URL インストールウィザード</summary>
        public static readonly string ASPX_INSTALL_WIZARD = "~/Plugin/DeviceApplicationManagement/MenuDistributeAndDelete/DamInstallApplicationWizard.aspx";
        /// <summary>URL アンインストールウィザード</summary>
        public static readonly string ASPX_UNINSTALL_WIZARD = "~/Plugin/DeviceApplicationManagement/MenuDistributeAndDelete/DamUninstallApplicationWizard.aspx";
        /// <summary>URL ライセンス更新ウィザード</summary>
        public static readonly string ASPX_UPDATE_WIZARD = "~/Plugin/DeviceApplicationManagement/MenuDistributeAndDelete/DamUpdateLicenseWizard.aspx";
        /// <summary>URL アプリケーション開始ウィザード</summary>
        public static readonly string ASPX_START_WIZARD = "~/Plugin/DeviceApplicationManagement/MenuApplicationMaintenance/DamStartApplicationWizard.aspx";
        /// <summary>URL アプリケーション停止ウィザード</summary>
        public static readonly string ASPX_STOP_WIZARD = "~/Plugin/DeviceApplicationManagement/MenuApplicationMaintenance/DamStopApplicationWizard.aspx";
        /// <summary>URL バックアップ取得ウィザード</summary>
        public static readonly string ASPX_BACKUPRETRIEVE_WIZARD = "~/Plugin/DeviceApplicationManagement/MenuSettingDistributeAndDelete/DamBackupRetrieveWizard.aspx";
        /// <summary>URL 設定データ配信ウィザード</summary>
        public static readonly string ASPX_DISTRIBUTESETTINGDATA_WIZARD = "~/Plugin/DeviceApplicationManagement/MenuSettingDistributeAndDelete/DamDistributeSettingDataWizard.aspx";
        /// <summary>URL 設定データ削除ウィザード</summary>
        public static readonly string ASPX_DELETESETTINGDATA_WIZARD = "~/Plugin/DeviceApplicationManagement/MenuSettingDistributeAndDelete/DamDeleteSettingDataWizard.aspx";
        /// <summary>DAMライセンス情報画面URL（アプリケーションパスの後ろに付ける）</summary>
        public static readonly string url_DamLicenseInfoPage = "/Plugin/DeviceApplicationManagement/InformationPages/DamLicenseInfoPage.aspx";
        /// <summary>DAMアプリケーションダウンロード画面URL（アプリケーションパスの後ろに付ける）</summary>
        public static readonly string url_DamAppDownloadPage = "/Plugin/DeviceApplicationManagement/DamAppDownloadPage.aspx";
        /// <summary>DAMライセンスパッケージダウンロード画面URL（アプリケーションパスの後ろに付ける）</summary>
        public static readonly string url_DamLicDownloadPage = "/Plugin/DeviceApplicationManagement/DamLicDownloadPage.aspx";
        #endregion

        #region クエリ
        /// <summary>クエリ名 暗号鍵ID</summary>
        public static readonly string QUERY_ENCRIPT_KEY = "ek_id";
        /// <summary>クエリ名 暗号化値の鍵（値のクエリ名の後ろに付ける）</summary>
        public static readonly string QUERY_KEY = "_key";
        /// <summary>クエリ名 種別ID</summary>
        public static readonly string query_TypeID = "type_id";
        /// <summary>クエリ名 アプリケーションID</summary>
        public static readonly string QUERY_APPLICATION_ID = "id";
        /// <summary>クエリ名 アプリケーションバージョン</summary>
        public static readonly string QUERY_APPLICATION_VERSION = "ver";
        /// <summary>クエリ名 ネイティブオプションパッケージID</summary>
        public static readonly string QUERY_NATIVEOPTION_PACKAGE_ID = "np_id";
        /// <summary>クエリ名 ライセンスID</summary>
        public static readonly string QUERY_LICENSE_ID = "lic_id";
        /// <summary>クエリ名 ライセンスパッケージID</summary>
        public static readonly string QUERY_LICENSE_PACKAGE_ID = "lp_id";
        /// <summary>クエリ名 バックアップID</summary>
        public static readonly string QUERY_BACKUP_ID = "bk_id";
        /// <summary>クエリ名 デバイスID</summary>
        public static readonly string QUERY_DEVICE_ID = "dev_id";
        /// <summary>クエリ名 デバイスIDの鍵</summary>
        public static readonly string QUERY_KEY_I = "dev_id_key";
        /// <summary>クエリ名 詳細 デバイスID</summary>
        public static readonly string QUERY_DETAIL_DEVICE_ID = "d_dev_id";
        /// <summary>クエリ名 詳細 タスクログID</summary>
        public static readonly string QUERY_DETAIL_TASKLOG_ID = "d_log_id";
        /// <summary>HTMLエンコードされたアンパサンド</summary>
        public static readonly string VALUE_APPLICATIONKEY_ENCODDAMPERSAND = "&amp;";
        /// <summary>HTMLエンコードされたURLを分解した際、クエリ名の前に残る文字列</summary>
        public static readonly string url_query_EncodeAmpersand = "amp;";
        /// <summary>正規表現 デバイスID</summary>
        public static readonly string REGEX_DEVICE_ID = "^[0-9]{1,19}$";
        /// <summary>正規表現 タスクログID</summary>
        public static readonly string REGEX_TASKLOG_ID = "^[0-9]{1,10}$";
        /// <summary>正規表現 バックアップID</summary>
        public static readonly string REGEX_BACKUP_ID = "^[0-9]{1,19}$";
        #endregion

        #region ウィンドウ名
        /// <summary>ウィンドウ名 アプリケーション詳細（IDを後ろに付ける）</summary>
        public static readonly string WINDOW_TARGET_APPLICATION = "Application_";
        /// <summary>ウィンドウ名 バックアップ詳細</summary>
        public static readonly string WINDOW_TARGET_BACKUP = "Backup_";
        /// <summary>ウィンドウ名 ライセンス詳細</summary>
        public static readonly string WINDOW_TARGET_LICENSE = "License_";
        /// <summary>ウィンドウ名 ネイティブライセンス詳細</summary>
        public static readonly string WINDOW_TARGET_NATIVELICENSE = "NativeLicense_";
        /// <summary>ウィンドウ名 ライセンスパッケージ詳細</summary>
        public static readonly string WINDOW_TARGET_LICENSEPACKAGE = "LicensePackage_";
        /// <summary>ウィンドウ名 タスクログ デバイス詳細</summary>
        public static readonly string WINDOW_TARGET_TASKLOGDEVICE = "TaskLogDevice_";
        /// <summary>ウィンドウ名 アプリケーション名</summary>
        public static readonly string Target_AppName = "AppName";
        /// <summary>ウィンドウ名 区切り</summary>
        public static readonly string Target_UnderBar = "_";
        #endregion

        #region セッションキー／ビューステートキー
        /// <summary>セッションキー ソート情報（ページセッションキーの後ろに付ける）</summary>
        public static readonly string SESSION_SORT_DATA = "Session_SortData";
        /// <summary>セッションキー タスクデータ</summary>
        public static readonly string SESSION_TASKDATA = "Session_TaskData";
        /// <summary>セッションキー チェック済み項目リスト</summary>
        public static readonly string session_CheckList = "Session_CheckList";
        /// <summary>セッションキー 選択済みラジオボタンの項目ID</summary>
        public static readonly string session_CheckID = "Session_CheckID";
        /// <summary>セッションキー 選択済みアプリケーションID</summary>
        public static readonly string session_SelectAppID = "Session_SelectAppID";
        /// <summary>セッションキー 初回表示</summary>
        public static readonly string session_FirstTime = "Session_FirstTime";
        /// <summary>セッションキー 機能名</summary>
        public static readonly string session_FuncName = "Session_FuncName";
        /// <summary>ビューステートキー 一覧再読込み</summary>
        public static readonly string VIEWSTATE_IS_RELOADLIST = "viewstate_IsReloadList";
        #endregion

        #region ソート
        /// <summary>ソート状態 昇順</summary>
        public static readonly string SORT_STATE_ASC = "ASC";
        /// <summary>ソート列のCSSクラス 昇順</summary>
        public static readonly string SORT_CSSCLASS_UP = "SortUp";
        #endregion

        #region JavaScript
        /// <summary>JS onclick属性名</summary>
        public static readonly string JS_ONCLICK = "onclick";
        /// <summary>JS 表示スタイル 表示</summary>
        public static readonly string JS_BLOCK = "block";
        /// <summary>JS 表示スタイル 非表示</summary>
        public static readonly string JS_NONE = "none";
        /// <summary>JS スクリプト開始タグ</summary>
        public static readonly string JS_TEXT_START = "<script type=\"text/javascript\">";
        /// <summary>JS スクリプト終了タグ</summary>
        public static readonly string JS_TEXT_END = "</script>";
        /// <summary>JS 別ウィンドウを開く {0}:URL {1}:ウィンドウ名</summary>
        public static readonly string JS_WINDOWOPEN = "window.open('{0}','{1}');";
        /// <summary>JS 簡易フィルタ開閉スクリプトの登録キー</summary>
        public static readonly string JS_SIMPLEEXPANDKEY = "SetSimpleExpand";
        /// <summary>JS 簡易フィルタ開閉 {0}:フィルタ領域のID</summary>
        public static readonly string JS_SIMPLEINPUT = "doExpandArea(this, '{0}');SetSimpleExpand();return false;";
        /// <summary>簡易フィルタ領域のID</summary>
        public static readonly string CONTROL_FILTERSETTING_DIV = "simpleFilter";
        /// <summary>JS 一覧内で選択されたラジオボタンの数を返す関数 CheckSelectRadioCount(一覧のクライアントID)</summary>
        public static readonly string JS_CHECKSELECTRADIOCOUNT =
            "function CheckSelectRadioCount(gridId){"
            + "var grid=document.getElementById(gridId);var count=0;"
            + "if(grid==null){return count;}"
            + "var inputs=grid.getElementsByTagName('input');"
            + "for(var i=0;i<inputs.length;i++){if(inputs[i].type=='radio'&&inputs[i].checked){count++;}}"
            + "return count;}";
        /// <summary>JS 一覧でチェックが無い場合はポストバックしない {0}:一覧のクライアントID</summary>
        public static readonly string JS_NONCHECK_NOPOSTBACK =
            "var grid=document.getElementById('{0}');var inputs=(grid==null)?[]:grid.getElementsByTagName('input');"
            + "for(var i=0;i<inputs.length;i++){{if(inputs[i].type=='checkbox'&&inputs[i].checked){{return true;}}}}"
            + "return false;";
        /// <summary>JS 一覧でチェックがある場合のみダウンロード処理を行う {0}:一覧のクライアントID {1}:ダウンロード処理</summary>
        public static readonly string JS_EXPORT =
            "var grid=document.getElementById('{0}');var inputs=(grid==null)?[]:grid.getElementsByTagName('input');"
            + "for(var i=0;i<inputs.length;i++){{if(inputs[i].type=='checkbox'&&inputs[i].checked){{{1}break;}}}}";
        /// <summary>JS 一覧でチェックがある場合のみ処理中画面を表示する {0}:一覧のクライアントID {1}:処理中画面表示処理</summary>
        public static readonly string JS_DEVICE_UPDATE =
            "var grid=document.getElementById('{0}');var inputs=(grid==null)?[]:grid.getElementsByTagName('input');"
            + "for(var i=0;i<inputs.length;i++){{if(inputs[i].type=='checkbox'&&inputs[i].checked){{{1}break;}}}}";
        /// <summary>
        /// JS デバイス未選択時のみ確認を行う {0}:確認スクリプト。選択の有無はデバイス選択コンポーネントの
        /// DeviceSelect_IsSelected() に問い合わせる（コンポーネントが関数を持たない場合は確認しない）。
        /// </summary>
        public static readonly string JS_DEVICE_SELECT_CALL = "if(typeof(DeviceSelect_IsSelected)=='function'&&!DeviceSelect_IsSelected()){{{0}}}";
        /// <summary>JS 閉じるボタン</summary>
        public static readonly string closeSetting = "window.close();return false;";
        #endregion

        #region ツールバー
        /// <summary>ツールバーボタンID すべて選択</summary>
        public static readonly string TOOLBAR_SELECTALL = "SelectAll";
        /// <summary>ツールバーボタンID 選択解除</summary>
        public static readonly string TOOLBAR_CLEARALL = "ClearAll";
        /// <summary>ツールバーボタンID 追加</summary>
        public static readonly string TOOLBAR_ADD = "Add";
        /// <summary>ツールバーボタンID 削除</summary>
        public static readonly string TOOLBAR_DELETE = "Delete";
        /// <summary>ツールバーボタンID エクスポート</summary>
        public static readonly string TOOLBAR_EXPORT = "Export";
        /// <summary>ツールバーボタンID インポート</summary>
        public static readonly string TOOLBAR_IMPORT = "Import";
        /// <summary>ツールバーボタンID 設定データファイル追加</summary>
        public static readonly string TOOLBAR_SETTINGDATAFILEADD = "SettingDataFileAdd";
        /// <summary>ツールバーボタンID 設定データファイル削除</summary>
        public static readonly string TOOLBAR_SETTINGDATAFILEDELETE = "SettingDataFileDelete";
        /// <summary>ツールバーボタンID デバイス情報更新</summary>
        public static readonly string TOOLBAR_DEVICEINFOUPDATE = "DeviceInfoUpdate";
        /// <summary>ツールバーボタンID 選択デバイスのシリアル番号出力</summary>
        public static readonly string TOOLBAR_SELECTDEVICESERIALNOEXPORT = "SelectDeviceSerialNoExport";
        /// <summary>ツールバーボタンID 選択デバイスのインストール済みアプリケーション出力</summary>
        public static readonly string TOOLBAR_SELECTDEVICEINSTALLEDAPPEXPORT = "SelectDeviceInstalledAppExport";
        /// <summary>ツールバーボタンID 選択デバイスの認証設定</summary>
        public static readonly string TOOLBAR_SELECTDEVICE_AUTHSETTING = "SelectDeviceAuthSetting";
        /// <summary>ツールバー画像 削除</summary>
        public static readonly string IMAGE_TOOLBAR_DELETE = "tool_delete.gif";
        /// <summary>ツールバー画像 画面遷移</summary>
        public static readonly string IMAGE_TOOLBAR_TRANSITION = "tool_transition.gif";
        #endregion

        #region CSS
        /// <summary>CSS 遷移ボタンの画像用余白</summary>
        public static readonly string spacer_transbtn = "spacer_transbtn";
        /// <summary>CSS 遷移ボタン</summary>
        public static readonly string css_Trans_btn = "Trans_btn";
        /// <summary>CSS 1項目表示</summary>
        public static readonly string css_One_item = "One_item";
        /// <summary>CSS 選択不可行</summary>
        public static readonly string css_DisableItem = "DisabledItem";
        #endregion

        #region エクスポート／ダウンロード
        /// <summary>HTTPヘッダ名 エクスポート</summary>
        public static readonly string EXPORT_HTTP_HEADER = "Content-Disposition";
        /// <summary>HTTPヘッダ値 エクスポート（ファイル名を後ろに付ける）</summary>
        public static readonly string EXPORT_HTTP_HEADER_VALUE_INLINE = "inline; filename=";
        /// <summary>Content-Type CSV</summary>
        public static readonly string EXPORT_CONTENT_TYPE_CSV = "text/csv";
        /// <summary>Content-Type ZIP</summary>
        public static readonly string EXPORT_CONTENT_TYPE_ZIP = "application/zip";
        /// <summary>拡張子 CSV</summary>
        public static readonly string EXPORT_EXTENSION_CSV = ".csv";
        /// <summary>拡張子 ZIP</summary>
        public static readonly string EXPORT_EXTENSION_ZIP = ".zip";
        /// <summary>ファイル名に付ける日時の書式</summary>
        public static readonly string EXPORT_FORMAT_TIME = "yyyyMMddHHmmss";
        /// <summary>エクスポートファイル名 シリアル番号</summary>
        public static readonly string EXPORT_FILENAME_SERIALNO = "SerialNoList_";
        /// <summary>エクスポートファイル名 インストール済みアプリケーション</summary>
        public static readonly string EXPORT_FILENAME_INSTALLEDAPP = "InstalledApplicationList_";
        /// <summary>エクスポートファイル名 ライセンス</summary>
        public static readonly string EXPORT_FILENAME_LICENSE = "License_";
        /// <summary>HTTPヘッダ名 ダウンロード</summary>
        public static readonly string INSTALL_HTTP_HEADER = "Content-Disposition";
        /// <summary>HTTPヘッダ値 ダウンロード（ファイル名を後ろに付ける）</summary>
        public static readonly string INSTALL_HTTP_HEADER_VALUE = "attachment; filename=";
        /// <summary>Content-Type ダウンロード</summary>
        public static readonly string INSTALL_CONTENT_TYPE = "application/octet-stream";
        /// <summary>拡張子 アプリケーション</summary>
        public static readonly string EXTENSION_JAR = ".jar";
        /// <summary>拡張子 ライセンス</summary>
        public static readonly string EXTENSION_LIC = ".lic";
        #endregion

        #region 値
        /// <summary>数値 0</summary>
        public static readonly int INT_ZERO = 0;
        /// <summary>数値 1</summary>
        public static readonly int INT_ONE = 1;
        /// <summary>数値 2</summary>
        public static readonly int INT_TWO = 2;
        /// <summary>数値 0</summary>
        public static readonly int VALUE_ZERO = 0;
        /// <summary>文字列 0</summary>
        public static readonly string STRING_ZERO = "0";
        /// <summary>文字列 -1（有効期限なし）</summary>
        public static readonly string STRING_MINUSONE = "-1";
        /// <summary>文字列 空白</summary>
        public static readonly string STRING_SPACE = " ";
        /// <summary>文字列 アスタリスク（すべてが対象）</summary>
        public static readonly string ASTERISK = "*";
        /// <summary>書式 A:B</summary>
        public static readonly string STRING_FORMAT_A_COLON_B = "{0}:{1}";
        /// <summary>文字 =</summary>
        public static readonly char CHAR_EQUALS = '=';
        /// <summary>文字 -</summary>
        public static readonly char CHAR_HYPHEN = '-';
        /// <summary>文字 :</summary>
        public static readonly char CHAR_KORONN = ':';
        /// <summary>文字 ,</summary>
        public static readonly char char_comma = ',';
        /// <summary>パスワード表示用ダミー文字列</summary>
        public static readonly string DUMMY_STRING = "***";
        /// <summary>ダミー行のID（一覧が空の時に表示する行）</summary>
        public static readonly string string_DummyRow = "DummyRow";
        /// <summary>エラー表示テーブルの列名 エラーメッセージ</summary>
        public static readonly string CONTROL_ERROR_MESSAGE_COLOMN = "ErrorMessage";
        /// <summary>エラー表示テーブルの列名 エラー概要</summary>
        public static readonly string CONTROL_ERROR_SUMMARY_COLOMN = "ErrorSummary";
        /// <summary>タスクIDの既定値（タスクIDの指定なし）</summary>
        public static readonly int DEFAULT_TASK_ID = -1;
        /// <summary>マイフィルタ 追加時のフィルタID</summary>
        public static readonly long MYFILTER_ADD_ID = -1;
        /// <summary>1タスクで選択できるアプリケーションの最大数</summary>
        public static readonly int MAX_APPLICATION_SELECT = 10;
        /// <summary>デバイス選択で追加できるデバイスの最大数</summary>
        public static readonly int VALUE_MAX_ADDDEVICECOUNT = 1000;
        /// <summary>デバイス一覧のエクスポート件数の上限</summary>
        public static readonly int VALUE_EXPORTDEVICELIST_LIMIT = 3000;
        /// <summary>タスク名の最小文字数</summary>
        public static readonly int VALUE_TASKNAME_MIN = 1;
        /// <summary>タスク名の最大文字数</summary>
        public static readonly int VALUE_TASKNAME_MAX = 64;
        /// <summary>タスク説明の最小文字数</summary>
        public static readonly int VALUE_TASKCOMMENT_MIN = 0;
        /// <summary>タスク説明の最大文字数</summary>
        public static readonly int VALUE_TASKCOMMENT_MAX = 256;
        #endregion

        #region 列挙子
        /// <summary>
        /// タスクモード。各ウィザードは自身の名前で同じ3つのモードを扱う：
        /// 新規登録、登録済みタスクの編集、実行済みタスクからのリカバリ。
        /// </summary>
        public enum TaskMode
        {
            /// <summary>新規登録</summary>
            NewTask = 0,
            /// <summary>新規登録</summary>
            None = NewTask,
            /// <summary>新規登録</summary>
            Login = NewTask,
            /// <summary>新規登録</summary>
            RUNNING_TASK = NewTask,
            /// <summary>編集</summary>
            EditTask = 1,
            /// <summary>編集</summary>
            EDIT = EditTask,
            /// <summary>編集</summary>
            EDIT_TASK = EditTask,
            /// <summary>編集</summary>
            EditMode = EditTask,
            /// <summary>編集</summary>
            Update = EditTask,
            /// <summary>リカバリ</summary>
            RecoveryTask = 2,
            /// <summary>リカバリ</summary>
            RECOVERY = RecoveryTask,
            /// <summary>リカバリ</summary>
            RECOVER_TASK = RecoveryTask,
            /// <summary>リカバリ</summary>
            RecoverMode = RecoveryTask,
            /// <summary>リカバリ</summary>
            RecoverTask = RecoveryTask,
            /// <summary>リカバリ</summary>
            Recovery = RecoveryTask,
        }

        /// <summary>
        /// 画面遷移ID。一覧コントロールが要求する名前と、ページが受ける名前は同じ値。
        /// </summary>
        public enum ChangePageID
        {
            /// <summary>アプリケーション一覧 → ファイル取込み</summary>
            ImportFilePage = 1,
            /// <summary>アプリケーション一覧 → ファイル取込み</summary>
            IMPORTOTHER = ImportFilePage,
            /// <summary>アプリケーション一覧 → 設定データファイル追加</summary>
            SettingDataFileAddPage = 2,
            /// <summary>アプリケーション一覧 → 設定データファイル追加</summary>
            UPDATECSRFILE = SettingDataFileAddPage,
            /// <summary>アプリケーション一覧 → サーブレットURL設定</summary>
            ServletUrlPage = 3,
            /// <summary>アプリケーション一覧 → サーブレットURL設定</summary>
            SetServletUrl = ServletUrlPage,
            /// <summary>バックアップファイル一覧 → インポート</summary>
            BackupFileImportPage = 4,
            /// <summary>バックアップファイル一覧 → インポート</summary>
            ID_ImportWizard = BackupFileImportPage,
            /// <summary>バックアップファイル一覧 → エクスポート</summary>
            BackupFileExportPage = 5,
            /// <summary>バックアップファイル一覧 → エクスポート</summary>
            ID_ExportWizard = BackupFileExportPage,
            /// <summary>デバイス一覧</summary>
            PageDeviceList = 6,
            /// <summary>デバイス一覧 → 更新結果</summary>
            PageUpdateResult = 7,
            /// <summary>デバイス一覧 → 更新結果</summary>
            COMPLETE_BATCHPROCESSING = PageUpdateResult,
            /// <summary>ライセンス一覧 → ファイル取込み</summary>
            FileImport = 8,
            /// <summary>ライセンス一覧 → ファイル取込み</summary>
            LICENSE_INFO = FileImport,
            /// <summary>WLS認証デバイス一覧 → 認証情報設定</summary>
            WLSAuthSetPage = 9,
            /// <summary>WLS認証デバイス一覧 → 認証情報設定</summary>
            WLS_WLSSETTING = WLSAuthSetPage,
        }

        /// <summary>
        /// アプリケーション種別。名前（ToString）が一覧のキー、クエリ値として使われる。
        /// </summary>
        public enum AppType
        {
            /// <summary>アプリケーション</summary>
            Application,
            /// <summary>アプリケーション</summary>
            APPLICATION,
            /// <summary>システムアプリケーション</summary>
            SystemApplication,
            /// <summary>内部アプリケーション</summary>
            Inner_Application,
            /// <summary>通常</summary>
            Normal,
            /// <summary>オプション</summary>
            Option,
            /// <summary>ネイティブ</summary>
            Native,
            /// <summary>ネイティブ</summary>
            NATIVE,
            /// <summary>ネイティブパッケージ</summary>
            NativePackage,
            /// <summary>パッケージ</summary>
            Package,
            /// <summary>パッケージ</summary>
            PACKAGE,
            /// <summary>設定データファイルを持つアプリケーション</summary>
            SettingDataFileApp,
            /// <summary>CMP/UMSアプリケーション</summary>
            CMP_UMS,
            /// <summary>COM</summary>
            COM,
            /// <summary>SDK Scan</summary>
            SDK_SCAN,
            /// <summary>サードパーティ</summary>
            THIRD_PARTY,
            /// <summary>アプリケーション詳細</summary>
            primitive,
            /// <summary>iRオプションパッケージ詳細</summary>
            person,
        }

        /// <summary>
        /// ライセンス種別。名前（ToString）が一覧のキー、クエリ値として使われる。
        /// </summary>
        public enum LicType
        {
            /// <summary>通常ライセンス</summary>
            NORMAL,
            /// <summary>ネイティブオプションライセンス</summary>
            NATIVE_OPTION,
            /// <summary>ライセンスパッケージ</summary>
            LICENSE_PACKAGE,
            /// <summary>ライセンス詳細</summary>
            license,
            /// <summary>ネイティブオプションライセンス詳細</summary>
            nativeOption,
            /// <summary>ネイティブオプションパッケージ詳細</summary>
            nativeOptionPack,
            /// <summary>追加ライセンス</summary>
            append,
        }

        /// <summary>
        /// 認証テスト結果。同じ結果の別名は同じ値（値は Constants_WlsAuthMultiDeviceCtrl.Result と揃える）。
        /// </summary>
        public enum TestAuthResult
        {
            /// <summary>成功</summary>
            Success = 0,
            /// <summary>成功</summary>
            OK = Success,
            /// <summary>成功</summary>
            AuthenticationSucceeded = Success,
            /// <summary>認証失敗</summary>
            AuthenticationFailure = 1,
            /// <summary>認証失敗</summary>
            NG = AuthenticationFailure,
            /// <summary>認証失敗</summary>
            AuthenticationFaild = AuthenticationFailure,
            /// <summary>接続できない</summary>
            CouldNotConnect = 2,
            /// <summary>確認中</summary>
            Checking = 3,
            /// <summary>アカウント誤り</summary>
            AccountError = 4,
            /// <summary>アクセス制限</summary>
            AccessRestricted = 5,
            /// <summary>未対応デバイス</summary>
            UnsupportedDevice = 6,
        }

        /// <summary>
        /// WLS認証情報の入力エラー種別。同じ項目の別名は同じ値。
        /// </summary>
        public enum WlsErrorType
        {
            /// <summary>ドメイン NetBIOS名</summary>
            DomainError = 0,
            /// <summary>ドメイン NetBIOS名</summary>
            DemainNetBiosName = DomainError,
            /// <summary>ドメイン アカウント</summary>
            DomainAccountError = 1,
            /// <summary>ドメイン アカウント</summary>
            DemainAccount = DomainAccountError,
            /// <summary>ドメイン パスワード</summary>
            DomainPasswordError = 2,
            /// <summary>ドメイン パスワード</summary>
            DomainPassword = DomainPasswordError,
            /// <summary>ローカル アカウント</summary>
            LocalAccountError = 3,
            /// <summary>ローカル アカウント</summary>
            LocalAccount = LocalAccountError,
            /// <summary>ローカル パスワード</summary>
            LocalPasswordError = 4,
            /// <summary>ローカル パスワード</summary>
            LocalPassword = LocalPasswordError,
            /// <summary>DA アカウント</summary>
            DAAccountError = 5,
            /// <summary>DA アカウント</summary>
            DAAccount = DAAccountError,
            /// <summary>DA パスワード</summary>
            DAPasswordError = 6,
            /// <summary>DA パスワード</summary>
            DAPassword = DAPasswordError,
            /// <summary>Basic ドメイン名</summary>
            BasicDomainNameError = 7,
            /// <summary>Basic ドメイン名</summary>
            BasicDomainName = BasicDomainNameError,
            /// <summary>Basic アカウント</summary>
            BasicAccountError = 8,
            /// <summary>Basic アカウント</summary>
            BasicAccount = BasicAccountError,
            /// <summary>Basic パスワード</summary>
            BasicPasswordError = 9,
            /// <summary>Basic パスワード</summary>
            BasicPassword = BasicPasswordError,
        }
        #endregion
    }
}
