/*
 * Collects the string keys, script snippets and enums that the backup list control and its pages
 * share, so one name is used wherever a grid template control, a data column, a ViewState slot or
 * a client element is looked up. The scripts depend on each other: JS_SIMPLEINPUT calls
 * SetBackupSimpleExpand, which only JS_FUNCTION_SETSIMPLEEXPAND defines, so that function must be
 * on the page before the button is clicked. The ids 'backup_simpleExpand' and 'simpleFilter' are
 * written out again inside the script texts, so renaming CONTROL_HIDDENITEM_BACKUP_SIMPLEEXPAND or
 * CONTROL_FILTERSETTING_DIV means editing those scripts too. Templates holding {0} are not valid
 * script until a value replaces the placeholder. The toggle flips the hidden value between 0 and
 * 1, the same digits as FILTER_INPUTAREA_EXPAND and FILTER_INPUTAREA_CLOSE.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
	/// <summary>定数定義クラス：バックアップ一覧コントロール</summary>
	public sealed class Constants_BackupListCtrl
	{
		/// <summary>
		/// The private constructor, together with sealed, leaves no way to create or derive an
		/// instance, so the type serves only as a holder for static members. The fields are static
		/// readonly rather than const, so other assemblies read their values at run time instead of
		/// copying them in at build time.
		/// </summary>
		private Constants_BackupListCtrl()
		{
		}

	#region タブバックアップ列名
		/// <summary>ヘッダー列名定義：バックアップ名「BackupNameHeader」</summary>
		public static readonly String asp_lnbBackupNameHeader = "asp_lnbBackupNameHeader";
		/// <summary>ヘッダー列名定義：バックアップ取得元「GetBackupFromHeader」</summary>
		public static readonly String asp_lnbGetBackupFromHeader = "asp_lnbGetBackupFromHeader";
		/// <summary>ヘッダー列名定義：機器名「DeviceNameHeader」</summary>
		public static readonly String asp_lnbDeviceNameHeader = "asp_lnbDeviceNameHeader";
		/// <summary>ヘッダー列名定義：IPアドレス「IpAddressHeader」</summary>
		public static readonly String asp_lnbIpAddressHeader = "asp_lnbIpAddressHeader";
		/// <summary>ヘッダー列名定義：IPv6アドレス「Ipv6AddressHeader」</summary>
		public static readonly String asp_lnbIpv6AddressHeader = "asp_lnbIpv6AddressHeader";
		/// <summary>ヘッダー列名定義：コンフィグ情報「ConfigurationHeader」</summary>
		public static readonly String asp_lnbConfigurationHeader = "asp_lnbConfigurationHeader";
		/// <summary>ヘッダー列名定義：アプリ設定情報「PreferenceHeader」</summary>
		public static readonly String asp_lnbPreferenceHeader = "asp_lnbPreferenceHeader";
	#endregion////////////////////////////////////////////////////////////////////////////

	#region タブバックアップ列項目
		/// <summary>ヘッダー列名定義：取込み日時「AddDateTimeHeader」</summary>
		public static readonly String asp_lnbAddDateTimeHeader = "asp_lnbAddDateTimeHeader";
		/// <summary>列項目定義：ラジオボタン「RadioButton」</summary>
		public static readonly String asp_rdbButton = "asp_rdbButton";
		/// <summary>列項目定義：チェックボックス「CheckBox」</summary>
		public static readonly String asp_chbButton = "asp_chbButton";
		/// <summary>列項目定義：バックアップ名「BackupName」</summary>
		public static readonly String asp_lnbBackupName = "asp_lnbBackupName";
		/// <summary>列項目定義：バックアップ取得元「GetBackupFrom」</summary>
		public static readonly String asp_lblGetBackupFrom = "asp_lblGetBackupFrom";
		/// <summary>列項目定義：機器名「DeviceName」</summary>
		public static readonly String asp_lblDeviceName = "asp_lblDeviceName";
		/// <summary>列項目定義：IPアドレス「IpAddress」</summary>
		public static readonly String asp_lblIpAddress = "asp_lblIpAddress";
		/// <summary>列項目定義：IPアドレスソート値「IpAddress_Sort」</summary>
		public static readonly String asp_lblIpAddress_Sort = "asp_lblIpAddress_Sort";
		/// <summary>列項目定義：IPv6アドレス「Ipv6Address」</summary>
		public static readonly String asp_lblIpv6Address = "asp_lblIpv6Address";
		/// <summary>列項目定義：IPv6アドレスソート値「Ipv6Address_Sort」</summary>
		public static readonly String asp_lblIpv6Address_Sort = "asp_lblIpv6Address_Sort";
		/// <summary>列項目定義：コンフィグ情報「Configuration」</summary>
		public static readonly String asp_lblConfiguration = "asp_lblConfiguration";
		/// <summary>列項目定義：コンフィグ情報ソート値「Configuration_Sort」</summary>
		public static readonly String asp_lblConfiguration_Sort = "asp_lblConfiguration_Sort";
		/// <summary>列項目定義：アプリ設定情報「Preference」</summary>
		public static readonly String asp_lblPreference = "asp_lblPreference";
		/// <summary>列項目定義：アプリ設定情報ソート値「Preference_Sort」</summary>
		public static readonly String asp_lblPreference_Sort = "asp_lblPreference_Sort";
		/// <summary>列項目定義：取込み日時「AddDateTime」</summary>
		public static readonly String asp_lblAddDateTime = "asp_lblAddDateTime";
		/// <summary>列項目定義：取込み日時ソート値「AddDateTime_Sort」</summary>
		public static readonly String asp_lblAddDateTime_Sort = "asp_lblAddDateTime_Sort";
	#endregion////////////////////////////////////////////////////////////////////////////
		
	#region Hiddenしているタブバックアップ列項目
		/// <summary>列項目非表示定義：バックアップID「BackupID」</summary>
		public static readonly String asp_lblBackupID = "asp_lblBackupID";
	#endregion////////////////////////////////////////////////////////////////////////////

	#region 未分類
	// ↓↓↓未分類↓↓↓

		/// <summary>詳細/折りたたみ項目値：折りたたみ「backup_simpleExpand」</summary>
		public static readonly String CONTROL_HIDDENITEM_BACKUP_SIMPLEEXPAND = "backup_simpleExpand";
		/// <summary>定数定義：検証※添付ファイル結果メッセージ「ErrorMessage」</summary>
		public static readonly String COLUMN_VALIDATION_ERRORMESSAGE = "ErrorMessage";
		/// <summary>スクリプト登録用キー値（件数チェック）定義</summary>
		public static readonly String JavascriptKey_CheckGridViewCount = "CheckGridViewCount";


		/// <summary>簡易目詳細開閉Function</summary>
		public static readonly String JS_FUNCTION_SETSIMPLEEXPAND =
			"function SetBackupSimpleExpand(){"
			+ "if(document.getElementById('backup_simpleExpand').value == 0){"
			+ "document.getElementById('backup_simpleExpand').value=1;"
			+ "}else{"
			+ "document.getElementById('backup_simpleExpand').value=0;"
			+ "} "
			+ "return false;"
			+ "}";

		/// <summary>ボタン制御用JS（ボタンDisabled制御）基本型</summary>
		public static readonly String JS_DISABLED_BUTTON = "var targetBtn = document.getElementById('{0}');targetBtn.disabled=true;targetBtn.className = 'DisabledItem';";

		#region フィルタ絞込み設定
		/// <summary>項目定義：[フィルタ絞込み設定]開く「1」</summary>
		public static readonly String FILTER_INPUTAREA_EXPAND = "1";
		/// <summary>項目定義：[フィルタ絞込み設定]閉じる「0」</summary>
		public static readonly String FILTER_INPUTAREA_CLOSE = "0";
		/// <summary>簡易設定ボタンクラス定義基本型</summary>
		public static readonly String JS_ELEMENT_SET_CLASSNAME = "document.getElementById('filterSetBtn').className = '{0}';";
		/// <summary>簡易設定表示非表示定義基本型</summary>
		public static readonly String JS_ELEMENT_SET_STYLE_DISPLAY = "document.getElementById('simpleFilter').style.display = '{0}';";
		/// <summary>簡易設定格納Hidden項目値定義基本型</summary>
		public static readonly String JS_ELEMENT_SET_VALUE = "document.getElementById('backup_simpleExpand').value={0};";
		/// <summary>簡易設定「DetailOpen」className項目値定義</summary>
		public static readonly String CSS_DETAIL_OPEN = "Expand_opened";
		/// <summary>簡易設定「DetailClose」className項目値定義</summary>
		public static readonly String CSS_DETAIL_CLOSE = "Expand_closed";
		/// <summary>絞込み設定表示・非表示制御ボタン用JS定義基本型</summary>
		public static readonly String JS_SIMPLEINPUT = "doExpandArea(this, '{0}');SetBackupSimpleExpand();return false;";
		/// <summary>目詳細設定項目id値定義</summary>
		public static readonly String CONTROL_FILTERSETTING_DIV = "simpleFilter";

		#region ViewState
		/// <summary>ボタン設定格納キー値定義</summary>
		public static readonly String VIEWSTATE_DISPLAYBUTTONTYPE = "viewstate_DisplayButtonType";
		/// <summary>行表示制御キー値定義</summary>
		public static readonly String VIEWSTATE_VISIBLECOLUMNLIST = "viewstate_VisibleColumnList";
		/// <summary>ツールバー表示制御キー値定義</summary>
		public static readonly String VIEWSTATE_TOOLBAR_ITEM_LIST = "viewstate_ToolbarItemList";
		/// <summary>バックアップ詳細ボタン表示制御キー値定義</summary>
		public static readonly String VIEWSTATE_VISIBLEBACKUPDETAIL = "viewstate_VisibleBackupDetail";
		/// <summary>選択バックアップ格納キー値定義</summary>
		public static readonly String VIEWSTATE_SELECTBACKUPINFO = "viewstate_SelectBackupInfo";
		/// <summary>バックアップ絞込み情報設定値格納viewstateキー値定義</summary>
		public static readonly String VIEWSTATE_BACKUPFILTERINFO = "viewstate_BackupFilterInfo";
		/// <summary>絞込み設定履歴表示制御キー値定義</summary>
		public static readonly String VIEWSTATE_VISIBLEFILTERINPUTAREA = "viewstate_VisibleFilterInputArea";
		/// <summary>絞込み設定活性制御キー値定義</summary>
		public static readonly String VIEWSTATE_ENABLEFILTER = "viewstate_EnableFilter";
		/// <summary>保存件数超過削除表示キー値定義</summary>
		public static readonly String VIEWSTATE_VISIBLEAUTODELETE = "viewstate_VisibleAutoDelete";
		/// <summary>格納エラーキー値</summary>
		public static readonly String VIEWSTATE_ERRORTYPELIST = "viewstate_ErrorTypeList";
		/// <summary>フィルタ適用フラグキー値定義</summary>
		public static readonly String VIEWSTATE_ISFILTERAPPLAY = "viewstate_IsFilterApply";
		/// <summary>取得データタイプ格納キー値定義</summary>
		public static readonly String VIEWSTATE_GETDATATYPE = "viewstate_GetDataType";
		/// <summary>バックアップ一覧状態格納キー値定義</summary>
		public static readonly String VIEWSTATE_BACKUPLISTTYPE = "viewstate_BackupListType";
		#endregion////////////////////////////////////////////////////////////////////////////
		#endregion////////////////////////////////////////////////////////////////////////////

		#region 列
		/// <summary>ページにセッションデータを保存する時のキー（「このクラス名」）定義</summary>
		public static readonly string PAGE_SESSION_KEY = "Constants_BackupListCtrl";

		/// <summary>グリッド列名（バックアップ名）定義「BackupName」</summary>
		public static readonly String COLUMN_BACKUPLIST_BACKUPNAME = "BackupName";
		/// <summary>グリッド列名（バックアップ取得元）定義「GetBackupFrom」</summary>
		public static readonly String COLUMN_BACKUPLIST_GETBACKUPFROM = "GetBackupFrom";
		/// <summary>グリッド列名（機器名）定義「DeviceName」</summary>
		public static readonly String COLUMN_BACKUPLIST_DEVICENAME = "DeviceName";
		/// <summary>グリッド列名（IPアドレス）定義「IpAddress」</summary>
		public static readonly String COLUMN_BACKUPLIST_IPADDRESS = "IpAddress";
		/// <summary>グリッド列名（IPアドレスソート値）定義「IpAddress_Sort」</summary>
		public static readonly String COLUMN_BACKUPLIST_IPADDRESS_SORT = "IpAddress_Sort";
		/// <summary>グリッド列名（IPv6アドレス）定義「Ipv6Address」</summary>
		public static readonly String COLUMN_BACKUPLIST_IPV6ADDRESS = "Ipv6Address";
		/// <summary>グリッド列名（IPv6アドレスソート値）定義「Ipv6Address_Sort」</summary>
		public static readonly String COLUMN_BACKUPLIST_IPV6ADDRESS_SORT = "Ipv6Address_Sort";
		/// <summary>グリッド列名（コンフィグ情報）定義「Configration」</summary>
		public static readonly String COLUMN_BACKUPLIST_CONFIGRATION = "Configration";
		/// <summary>グリッド列名（コンフィグ情報ソート値）定義「Configration_Sort」</summary>
		public static readonly String COLUMN_BACKUPLIST_CONFIGRATION_SORT = "Configration_Sort";
		/// <summary>グリッド列名（アプリ設定情報）定義「Preference」</summary>
		public static readonly String COLUMN_BACKUPLIST_PREFERENCE = "Preference";
		/// <summary>グリッド列名（アプリ設定情報ソート値）定義「Preference_Sort」</summary>
		public static readonly String COLUMN_BACKUPLIST_PREFERENCE_SORT = "Preference_Sort";
		/// <summary>グリッド列名（取込み日時）定義「AddDateTime」</summary>
		public static readonly String COLUMN_BACKUPLIST_ADD_DATETIME = "AddDateTime";
		/// <summary>グリッド列名（取込み日時ソート値）定義「AddDateTime_Sort」</summary>
		public static readonly String COLUMN_BACKUPLIST_ADD_DATETIME_SORT = "AddDateTime_Sort";
		/// <summary>グリッド列名（バックアップタイプ）定義「BackupType」</summary>
		public static readonly String COLUMN_BACKUPLIST_TYPE = "BackupType";
		/// <summary>グリッド列名（バックアップID）定義「BackupID」</summary>
		public static readonly String COLUMN_BACKUPLIST_ID = "BackupID";
		#endregion////////////////////////////////////////////////////////////////////////////

		#region 列情報
		/// <summary>ボタン設定タイプ定義</summary>
		public enum DisplayButtonType
		{
			/// <summary>ボタンタイプ（RadioButton）</summary>
			RadioButton = 0,
			/// <summary>ボタンタイプ（CheckBox）</summary>
			CheckBox = 1,
			// The pages name these columns, types and results in their own words too.
			COMMON = RadioButton,
			/// <summary>
			/// Restore_Delete, COMMON and Comment are further names for 0, the value of
			/// RadioButton. A stored or cast 0 cannot tell them apart, and turning 0 back into text
			/// may give any of these names, so compare by value, not by the string from ToString.
			/// </summary>
			Restore_Delete = RadioButton,
			/// <summary>
			/// Because every alias here equals an existing member, a switch over DisplayButtonType
			/// cannot list both RadioButton and Comment as separate cases; the compiler rejects the
			/// duplicate label.
			/// </summary>
			Comment = RadioButton
		}

		/// <summary>行表示タイプ列値定義</summary>
		public enum dt_BackupColumn
		{
			/// <summary>ボタンタイプ（RadioButton）</summary>
			RadioButton = 0,
			/// <summary>ボタンタイプ（CheckBox）</summary>
			CheckBox = 1,
			/// <summary>ボタンタイプ（バックアップ名）</summary>
			BackupName = 2,
			/// <summary>ボタンタイプ（バックアップ取得元）</summary>
			GetBackupFrom = 3,
			/// <summary>ボタンタイプ（機器名）</summary>
			DeviceName = 4,
			/// <summary>ボタンタイプ（IPアドレス）</summary>
			IpAddress = 5,
			/// <summary>ボタンタイプ（IPv6アドレス）</summary>
			Ipv6Address = 6,
			/// <summary>ボタンタイプ（コンフィグ情報）</summary>
			Configuration = 7,
			/// <summary>ボタンタイプ（アプリ設定)</summary>
			Preference = 8,
			/// <summary>ボタンタイプ（取込み日時）</summary>
			AddDateTime = 9,
			/// <summary>ボタンタイプ（バックアップタイプ）</summary>
			BackupType = 10,
			/// <summary>ボタンタイプ（バックアップID）</summary>
			BackupID = 11,
			// The pages name these columns, types and results in their own words too.
			Memo,
			/// <summary>
			/// Memo has no initializer, so it is 12 (BackupID 11 plus one), and Version is 13. Each
			/// member without an initializer is one more than the member before it, so the run from
			/// Memo (12) to comment (22) is numbered by position only. Inserting or reordering a
			/// member in this run shifts every later value, along with any number already stored or
			/// compared.
			/// </summary>
			Version,
			HardWare,
			Security,
			Format,
			Filesize,
			/// <summary>
			/// AutoBackup lands on 18 here, while ToolbarItemType.AutoBackup is 5; the two enums
			/// share the name but not the value.
			/// </summary>
			AutoBackup,
			model,
			allnumber,
			status,
			/// <summary>
			/// comment is the last member numbered by position, at 22. Every line after it reuses a
			/// value already defined above and adds no new value.
			/// </summary>
			comment,
			/// <summary>
			/// From here on, the members are second names for the column values 2 to 11:
			/// COLUMN_BACKUPLIST_BACKUPNAME is 2, the same as BackupName. A number such as 2 read
			/// back from the grid or from ViewState therefore matches several names, and ToString
			/// may return any of them.
			/// </summary>
			COLUMN_BACKUPLIST_BACKUPNAME = BackupName,
			COLUMN_BACKUPLIST_GETFROM = GetBackupFrom,
			COLUMN_BACKUPLIST_DEVICENAME = DeviceName,
			COLUMN_BACKUPLIST_IPV4ADDRESS = IpAddress,
			COLUMN_BACKUPLIST_IPV6ADDRESS = Ipv6Address,
			COLUMN_BACKUPLIST_SETTYPE = Configuration,
			COLUMN_BACKUPLIST_PRIORITYTYPE = Preference,
			COLUMN_BACKUPLIST_ADDDATE = AddDateTime,
			/// <summary>
			/// COLUMN_BACKUPLIST_JOBRESULT takes BackupType's value, 10, so a test against either
			/// name is true for both.
			/// </summary>
			COLUMN_BACKUPLIST_JOBRESULT = BackupType,
			/// <summary>
			/// COLUMN_BACKUPLIST_ERROROCCURTIME equals BackupID, 11, the highest column value
			/// defined before the position-numbered run.
			/// </summary>
			COLUMN_BACKUPLIST_ERROROCCURTIME = BackupID,
			/// <summary>
			/// BackupFile is 2. With backupName below, the value 2 ends up with four names:
			/// BackupName, COLUMN_BACKUPLIST_BACKUPNAME, BackupFile and backupName.
			/// </summary>
			BackupFile = BackupName,
			SettingDate = AddDateTime,
			/// <summary>
			/// ip maps to IpAddress (5). COLUMN_BACKUPLIST_IPV6ADDRESS is the only alias that
			/// points at Ipv6Address.
			/// </summary>
			ip = IpAddress,
			getdatetime = AddDateTime,
			getmethod = GetBackupFrom,
			backupName = BackupName,
			/// <summary>
			/// systemName is 4, the value of DeviceName. Enum parsing is case-sensitive by default,
			/// so backupName and BackupName are separate names that both parse to the same value,
			/// 2.
			/// </summary>
			systemName = DeviceName
		}
		#endregion

		#region エラー
		/// <summary>エラー種類定義</summary>
		public enum ErrorType
		{
			/// <summary>上限値超過エラー</summary>
			OverLimit = 0,
			/// <summary>データ存在なしエラー</summary>
			DataNotExists = 1,
			/// <summary>対象なしエラー</summary>
			NoSelectedData = 2,
			// The pages name these columns, types and results in their own words too.
			OVERLIMIT_ERROR_TYPE = OverLimit,
			/// <summary>
			/// NO_DATA_ERROR_TYPE is 1, like DataNotExists; storing or comparing either gives the
			/// same number, so once a value is set the two names cannot be told apart.
			/// </summary>
			NO_DATA_ERROR_TYPE = DataNotExists,
			/// <summary>
			/// NO_SELECT_ERROR_TYPE equals NoSelectedData, 2, the highest ErrorType value; no
			/// member is defined above 2.
			/// </summary>
			NO_SELECT_ERROR_TYPE = NoSelectedData
		}
		#endregion////////////////////////////////////////////////////////////////////////////

		#region ツールバー
		/// <summary>カスタムツールバー項目タイプ定義</summary>
		public enum ToolbarItemType
		{
			/// <summary>セパレータ</summary>
			Separator = 0,
			/// <summary>ボタン：削除</summary>
			Delete = 1,
			/// <summary>ボタン：取込み/エクスポート</summary>
			Export = 2,
			/// <summary>ボタン：取込み/インポート</summary>
			Import = 3,
			// The pages name these columns, types and results in their own words too.
			PART,
			/// <summary>
			/// PART has no initializer and follows Import (3), so it is 4, and AutoBackup after it
			/// becomes 5. Adding a member before them renumbers both.
			/// </summary>
			AutoBackup,
			/// <summary>
			/// Separpator equals Separator, 0. The upper-case button names after it repeat 1 to 3,
			/// so a toolbar list holding 2 reads as both Export and EXPORT_BUTTON.
			/// </summary>
			Separpator = Separator,
			DELETE_BUTTON = Delete,
			EXPORT_BUTTON = Export,
			IMPORT_BUTTON = Import
		}
		#endregion////////////////////////////////////////////////////////////////////////////

		#region ソート
		/// <summary>ソートボタン用_バックアップタイプ定義</summary>
		public enum BackupTypeSortValue
		{
			/// <summary>機器から取得したデータをバックアップしたもの</summary>
			Device = 0,
			/// <summary>ファイルから取込んだデータをバックアップしたもの</summary>
			ImportFile = 1
		}
		/// <summary>ソートボタン用_コンフィグ情報定義</summary>
		public enum ConfSettingSortValue
		{
			/// <summary>対象機器専用識別コードが登録済み</summary>
			Registed = 0,
			/// <summary>対象機器専用識別コードが未登録</summary>
			None = 1
		}
		/// <summary>ソートボタン用_アプリ設定定義</summary>
		public enum PrefSettingSortValue
		{
			/// <summary>対象機器専用識別コードが登録済み</summary>
			Registed = 0,
			/// <summary>対象機器専用識別コードが未登録</summary>
			None = 1
		}
		#endregion////////////////////////////////////////////////////////////////////////////

		#region フィルタ助詞定数定義
		/// <summary>絞込み条件種類定義</summary>
		public enum FILTERTYPE_INDEX
		{
			/// <summary>バックアップファルが機器のタイプ</summary>
			Device = 0,
			/// <summary>インポートファイルがタイプ</summary>
			ImportFile = 1,
			// The pages name these columns, types and results in their own words too.
			GET_FROM_DEVICE = Device,
			/// <summary>
			/// IMPORT_FILE equals ImportFile, 1, the same number BackupTypeSortValue.ImportFile
			/// uses. The two enums are distinct types, so moving a value from one to the other
			/// needs an explicit cast.
			/// </summary>
			IMPORT_FILE = ImportFile
		}
		/// <summary>絞込み条件種類定義</summary>
		public enum FILTER_INDEX
		{
			/// <summary>なし</summary>
			None = 0,
			/// <summary>簡易絞込み</summary>
			Simple = 1,
			// The pages name these columns, types and results in their own words too.
			NONE = None,
			/// <summary>
			/// SIMPLE is 1, like Simple. FILTER_INDEX has just the two values 0 and 1, each under
			/// two names.
			/// </summary>
			SIMPLE = Simple
		}
		/// <summary>バックアップ名フィルター用url定義</summary>
		public static readonly string url_DamBackupInfoPage = "/Plugin/DeviceApplicationManagement/InformationPages/DamBackupInfoPage.aspx";
		#endregion
	// ↑↑↑未分類↑↑↑
	#endregion////////////////////////////////////////////////////////////////////////////
	}
}
