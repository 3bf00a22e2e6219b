namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// 定数クラス
    /// </summary>
    public sealed class Constants_DeviceApplicationListCtrl
    {
        /// <summary>コンストラクタ</summary>
        private Constants_DeviceApplicationListCtrl()
        {
        }

        #region セッションキー定義
        /// <summary>ページセッションキー</summary>
        public static readonly string PAGE_SESSION_KEY = "Constants_DeviceApplicationListPage";
        #endregion

        #region ビューステートキー
        /// <summary>ビューステートキー 機器ID</summary>
        public static readonly string VIEWSTATE_KEY_SELECTDEVICEID = "ViewState_SelectedDeviceId";
        /// <summary>ビューステートキー 表示カラムリスト</summary>
        public static readonly string VIEWSTATE_VISIBLECOLUMNLIST = "ViewState_VisibleColumnList";
        #endregion

        #region コントロールID定義
        /// <summary>コントロール名称 LinkButton名称</summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_ID_APPNAME = "asp_lnbApplicationNameHeader";
        /// <summary>コントロール名称 LinkButton名称</summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_ID_APPID = "asp_lnbApplicationIDHeader";
        /// <summary>コントロール名称 LinkButton名称</summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_ID_APPTYPE = "asp_lnbAppTypeHeader";
        /// <summary>コントロール名称 LinkButton名称</summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_ID_INSTALLDATE = "asp_lnbInstalledDateHeader";
        /// <summary>コントロール名称 LinkButton名称</summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_ID_STATE = "asp_lnbStatusHeader";
        /// <summary>コントロール名称 LinkButton名称</summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_ID_EXPIRATIONDATE = "asp_lnbExpirationDateHeader";

        /// <summary>コントロール名称 Label名称</summary>
        public static readonly string CONTROL_ITEM_LABEL_ID_ITEMID = "asp_lblItemID";
        /// <summary>コントロール名称 Label名称</summary>
        public static readonly string CONTROL_ITEM_LABEL_ID_APPNAME = "asp_lblApplicationName";
        /// <summary>コントロール名称 Label名称</summary>
        public static readonly string CONTROL_ITEM_LABEL_ID_VERSION = "asp_lblVersion";
        /// <summary>コントロール名称 Label名称</summary>
        public static readonly string CONTROL_ITEM_LABEL_ID_APPID = "asp_lblApplicationID";
        /// <summary>コントロール名称 Label名称</summary>
        public static readonly string CONTROL_ITEM_LABEL_ID_INSTALLDATE = "asp_lblInstalledDate";
        /// <summary>コントロール名称 Label名称</summary>
        public static readonly string CONTROL_ITEM_LABEL_ID_STATE = "asp_lblStatus";
        /// <summary>コントロール名称 Label名称</summary>
        public static readonly string CONTROL_ITEM_LABEL_ID_EXPIRATIONDATE = "asp_lblExpirationDate";
        /// <summary>コントロール名称 Label名称</summary>
        public static readonly string CONTROL_ITEM_LABEL_ID_TYPE = "asp_lblAppType";
        #endregion

        #region 列列挙子
        /// <summary>カラム列挙体</summary>
        public enum COLUMN
        {
	        /// <summary>デバイスID</summary>
	        ItemID = 0,
	        /// <summary>アプリケーション名</summary>
	        ApplicationName = 1,
	        /// <summary>バージョン</summary>
	        Version = 2,
	        /// <summary>アプリケーションID</summary>
	        ApplicationID = 3,
	        /// <summary>種類</summary>
	        AppType = 4,
	        /// <summary>インストール日</summary>
	        InstalledDate = 5,
	        /// <summary>ステータス</summary>
	        Status = 6,
	        /// <summary>有効期限</summary>
	        ExpirationDate = 7,
	        // The pages name these columns, types and results in their own words too.
	        COLUMN_LASTUPDATEDATE,
	        DETAIL_ICON,
	        VENDOR,
	        LICENSE_COUNT,
	        COLUMN_STATE = Status,
	        COLUMN_APPLICATIONID = ApplicationID,
	        COLUMN_INSTALLDATE = InstalledDate,
	        COLUMN_EXPIRATIONDATE = ExpirationDate,
	        COLUMN_APPLICATIONTYPE = AppType,
	        COLUMN_APPVERSION = Version,
	        STT_STATUS = Status,
	        APP_NAME = ApplicationName,
	        VERSION = Version,
	        TYPE = AppType
        }
        #endregion

        #region ソート用値列挙子
        ///  <summary>アプリケーション状態のソートキー</summary>
        public enum AppStatusSortValue
        {
            /// <summary>インストール済み</summary>
            Installed = 0,
            /// <summary>アプリケーション実行</summary>
            Started = 1,
            /// <summary>アプリケーション停止</summary>
            Stopped = 2,
            /// <summary>アプリケーション開始(処理中)</summary>
            Starting = 3,
            /// <summary>アプリケーション停止(処理中)</summary>
            Stopping = 4,
            /// <summary>アプリケーション選択</summary>
            Selected = 5,
            /// <summary>アプリケーション未選択</summary>
            Unselected = 6,
        }

        #endregion
    }
    
    /// <summary>
    /// 定数クラス
    /// </summary>
    public sealed class Constants_DeviceResultDetailCtrl
    {
        /// <summary>コンストラクタ</summary>
        private Constants_DeviceResultDetailCtrl()
        {
        }

        #region セッションキー定義
        /// <summary>ページセッションキー</summary>
        public static readonly string PAGE_SESSION_KEY = "Constants_DeviceResultDetailCtrl";
        #endregion

        #region ビューステート定義
        /// <summary>ビューステートキー 実行タスク詳細</summary>
        public static readonly string VIEWSTATE_TASKLOGDETAIL = "viewstate_TaskLogDetail";
        #endregion

        #region コントロールID定義

        /// <summary>ボタン名称 ヘッダ項目 ApplicationNameボタン名称</summary>
        public static readonly string Asp_lnkAppNameTitle = "asp_lnkAppNameTitle";
        /// <summary>ボタン名称 ヘッダ項目 Statusボタン名称</summary>
        public static readonly string Asp_lnkStatusTitle = "asp_lnkStatusTitle";
        /// <summary>ボタン名称 ヘッダ項目 Versionボタン名称</summary>
        public static readonly string Asp_lnkVersionTitle = "asp_lnkVersionTitle";
        /// <summary>ボタン名称 ヘッダ項目 AppIdボタン名称</summary>
        public static readonly string Asp_lnkAppIdTitle = "asp_lnkAppIdTitle";
        /// <summary>ボタン名称 ヘッダ項目 AppTypeボタン名称</summary>
        public static readonly string Asp_lnkAppTypeTitle = "asp_lnkAppTypeTitle";
        /// <summary>ボタン名称 ヘッダ項目 LicNameボタン名称</summary>
        public static readonly string Asp_lnkLicNameTitle = "asp_lnkLicNameTitle";
        /// <summary>ボタン名称 ヘッダ項目 LicIdボタン名称</summary>
        public static readonly string Asp_lnkLicIdTitle = "asp_lnkLicIdTitle";
        /// <summary>ボタン名称 ヘッダ項目 AppPackNameボタン名称</summary>
        public static readonly string Asp_lnkAppPackNameTitle = "asp_lnkAppPackNameTitle";

        /// <summary>ラベル名称 ダミーラベル名称</summary>
        public static readonly string Asp_lblDummy = "asp_lblDummy";
        /// <summary>ダミー行名称</summary>
        public static readonly string DummyRow = "DummyRow";

        /// <summary>DAMバックアップ情報画面URL</summary>
        public static readonly string url_DamBackupInfoPage = "/Plugin/DeviceApplicationManagement/InformationPages/DamBackupInfoPage.aspx";
        #endregion

        #region 列列挙子
        /// <summary>カラムインデックス列挙体</summary>
        public enum ColumnIndex
        {
	        /// <summary>AppName</summary>
	        AppName = 0,
	        /// <summary>Status</summary>
	        Status = 1,
	        /// <summary>Version</summary>
	        Version = 2,
	        /// <summary>AppId</summary>
	        AppId = 3,
	        /// <summary>AppType</summary>
	        AppType = 4,
	        /// <summary>LicName</summary>
	        LicName = 5,
	        /// <summary>LicId</summary>
	        LicId = 6,
	        /// <summary>AppPackName</summary>
	        AppPackName = 7
        }
        #endregion

        /// <summary> 列名定義: アプリケーション名 </summary>
        public const string COLUMN_APPNAME = "AppName";
        /// <summary> 列名定義: ステータス </summary>
        public const string COLUMN_STATUS = "Status";
        /// <summary> 列名定義: バージョン </summary>
        public const string COLUMN_VERSION = "Version";
        /// <summary> 列名定義: アプリケーションID </summary>
        public const string COLUMN_APPID = "AppId";
        /// <summary> 列名定義: アプリケーション種別 </summary>
        public const string COLUMN_APPTYPE = "AppType";
        /// <summary> 列名定義: ライセンス名 </summary>
        public const string COLUMN_LICNAME = "LicName";
        /// <summary> 列名定義: ライセンスID </summary>
        public const string COLUMN_LICID = "LicId";
        /// <summary> 列名定義: アプリパッケージ名 </summary>
        public const string COLUMN_APPPACKNAME = "AppPackName";
        /// <summary> 列名定義: ダミー列 </summary>
        public const string COLUMN_DUMMY = "Dummy";

        /// <summary> コマンド名(一覧ソート)</summary>
        public const string Cmd_Sort = "Sort";
    }

    /// <summary>
    /// ライセンスダウンロード数確認/最終確認画面定数クラス
    /// </summary>
    public sealed class Constants_EULAConfirmCtrl
    {
        /// <summary>コンストラクタ</summary>
        private Constants_EULAConfirmCtrl()
        {
        }

        /// <summary>viewstate_AppEulaListTable</summary>
        public static readonly string viewstate_AppEulaListTable = "viewstate_AppEulaListTable";

    }

    /// <summary>
    /// 定数クラス
    /// </summary>
    public sealed class Constants_ExecutedTaskDetail
    {
        /// <summary>コンストラクタ</summary>
        private Constants_ExecutedTaskDetail()
        {
        }

        /// <summary>セッションキー定義</summary>
        public static readonly string PAGE_SESSION_KEY = "SessionKey_DamExecutedTaskDetail";

        /// <summary>列名定義: 詳細ID </summary>
        public static readonly string COLUMN_EXECUTEDTASKDEVICELIST_DETAILID = "DetailID";
        /// <summary>列名定義: デバイス名 </summary>
        public static readonly string COLUMN_EXECUTEDTASKDEVICELIST_DEVICENAME = "DevName";
        /// <summary>列名定義: 結果 </summary>
        public static readonly string COLUMN_EXECUTEDTASKDEVICELIST_RESULT = "Result";
        /// <summary>列名定義: 結果順序 </summary>
        public static readonly string COLUMN_EXECUTEDTASKDEVICELIST_RESULTSORT = "Result_Sort";
        /// <summary>列名定義: 商品名 </summary>
        public static readonly string COLUMN_EXECUTEDTASKDEVICELIST_PRODUCTNAME = "ProductName";
        /// <summary>列名定義: 設置場所 </summary>
        public static readonly string COLUMN_EXECUTEDTASKDEVICELIST_LOCATION = "Location";
        /// <summary>列名定義: IPアドレス </summary>
        public static readonly string COLUMN_EXECUTEDTASKDEVICELIST_IPADDRESS = "Ip";
        /// <summary>列名定義: IPV6アドレス </summary>
        public static readonly string COLUMN_EXECUTEDTASKDEVICELIST_IPADDRESS_V6 = "Ipv6";
        /// <summary>列名定義: MACアドレス </summary>
        public static readonly string COLUMN_EXECUTEDTASKDEVICELIST_MACADDRESS = "MacAddress";
        /// <summary>列名定義: DeviceID </summary>
        public static readonly string COLUMN_EXECUTEDTASKDEVICELIST_DEVICEID = "DeviceID";
        /// <summary>列名定義: IPアドレスソート順 </summary>
        public static readonly string COLUMN_EXECUTEDTASKDEVICELIST_IPSORT = "IpSort";
        /// <summary>列名定義: IPV6アドレスソート順 </summary>
        public static readonly string COLUMN_EXECUTEDTASKDEVICELIST_IPSORT_V6 = "Ipv6Sort";

        /// <summary>コントロール名 デバイス名列ヘッダーLinkButton名称</summary>
        public static readonly string Asp_lnbDevNameHeader = "asp_lnbDevNameHeader";
        /// <summary>コントロール名 結果列ヘッダーLinkButton名称</summary>
        public static readonly string Asp_lnbResultHeader = "asp_lnbResultHeader";
        /// <summary>コントロール名 結果列LinkButton名称</summary>
        public static readonly string Asp_lnbResult = "asp_lnbResult";
        /// <summary>コントロール名 商品名列ヘッダーLinkButton名称</summary>
        public static readonly string Asp_lnbProductNameHeader = "asp_lnbProductNameHeader";
        /// <summary>コントロール名 IPアドレス列ヘッダーLinkButton名称</summary>
        public static readonly string Asp_lnbIpHeader = "asp_lnbIpHeader";
        /// <summary>コントロール名 IPv6アドレス列ヘッダーLinkButton名称</summary>
        public static readonly string asp_lnbIpv6Header = "asp_lnbIpv6Header";
        /// <summary>コントロール名 設置場所列ヘッダーLinkButton名称</summary>
        public static readonly string Asp_lnbLocationHeader = "asp_lnbLocationHeader";
        /// <summary>コントロール名 MACアドレス情報</summary>
        public static readonly string Asp_lnbMacAddressHeader = "asp_lnbMacAddress";

        /// <summary>コントロール名 デバイス名列アイテムテンプレートLabel名称</summary>
        public static readonly string Asp_lblDevName = "asp_lblDevName";
        /// <summary>コントロール名 結果列アイテムテンプレートLabel名称</summary>
        public static readonly string Asp_lblResult = "asp_lblResult";
        /// <summary>コントロール名 商品名列アイテムテンプレートLabel名称</summary>
        public static readonly string Asp_lblProductName = "asp_lblProductName";
        /// <summary>コントロール名 IPアドレス列アイテムテンプレートLabel名称</summary>
        public static readonly string Asp_lblIp = "asp_lblIp";
        /// <summary>コントロール名 IPv6アドレス列アイテムテンプレートLabel名称</summary>
        public static readonly string asp_lblIpv6 = "asp_lblIpv6";
        /// <summary>コントロール名 設置場所列アイテムテンプレートLabel名称</summary>
        public static readonly string Asp_lblLocation = "asp_lblLocation";
        /// <summary>コントロール名 DeviceIDテンプレートLabel名称</summary>
        public static readonly string Asp_lblDeviceID = "asp_lblDeviceID";
        /// <summary>コントロール名 IPアドレス列アイテムテンプレートLabel名称</summary>
        public static readonly string Asp_lblIpSort = "asp_lblIpSort";
        /// <summary>コントロール名 IPv6アドレス列アイテムテンプレートLabel名称</summary>
        public static readonly string asp_lblIpv6_Sort = "asp_lblIpv6_Sort";
        /// <summary>コントロール名 MACアドレス情報</summary>
        public static readonly string Asp_lblMacAddress = "asp_lblMacAddress";

        /// <summary>DAMデバイス結果詳細画面URL</summary>
        public static readonly string url_DamExcecutedTaskDetailDeviceDetailPage = "/Plugin/DeviceApplicationManagement/InformationPages/DamDeviceResultDetailsPage.aspx";

		/// <summary>カラムインデックス列挙体</summary>
		public enum Column
		{
			/// <summary>デバイス名</summary>
			DeviceName = 0,
			/// <summary>結果</summary>
			Result = 1,
			/// <summary>商品名</summary>
			ProductName = 2,
			/// <summary>設置場所</summary>
			Location = 3,
			/// <summary>IPアドレス</summary>
			IPAddress = 4,
			/// <summary>IPV6アドレス</summary>
            IPV6Address = 5,
			/// <summary>MACアドレス</summary>
			MacAddress = 6,
			///<summary>DeviceId</summary>
			DeviceId = 7,
		}
    }
    
    /// <summary>
    /// 定数クラス
    /// </summary>
    public sealed class Constants_InstallApplicationWizard
    {
        /// <summary>コンストラクタ</summary>
        private Constants_InstallApplicationWizard()
        {
        }

        #region パス定義
        /// <summary>機器選択ページ コンポーネントファイルのパス</summary>
        public static readonly string PATH_DEVICESELECT_CONTROL =
                                                        "~/Component/DeviceSelect.ascx";

        /// <summary>機器選択ページ(デバイス詳細) コンポーネントファイルのパス</summary>
        public static readonly string PATH_DEVICESELECTCONTENTS_CONTROL =
                                                        "~/Component/DeviceSelectContents.ascx";
        #endregion

        #region キー定義
        /// <summary>ビューステートキー DAMモード</summary>
        public static readonly string VIEWSTATE_TASKMODE = "Constants_InstallApplicationWizard_ViewState_TaskMode";
        /// <summary>ビューステートキー EULA確認画面リスト</summary>
        public static readonly string VIEWSTATE_EULAAPPLICATIONLIST = "Constants_InstallApplicationWizard_ViewState_EulaApplicationList";
        /// <summary>ビューステートキー EULA確認画面数</summary>
        public static readonly string VIEWSTATE_EULAVISIBLECOUNT = "Constants_InstallApplicationWizard_ViewState_EulaVisibleCount";
        /// <summary>ビューステートキー EULA確認画面タイトル</summary>
        public static readonly string VIEWSTATE_EULAPAGETITLE = "Constants_InstallApplicationWizard_ViewState_EulaPageTitle";
        /// <summary>ページセッションキー</summary>
        public static readonly string PAGE_SESSION_KEY = "Session_InstallApplicationWizard";
        /// <summary>セッションキー選択アプリケーションリスト</summary>
        public static readonly string SESSION_SELECTAPPLICATIONLIST = "Session_SelectApplicationList";
        /// <summary>セッションキー選択動作設定リスト</summary>
        public static readonly string SESSION_SELECTNATIVEOPTIONLIST = "Session_SelectNativeoptionList";
        /// <summary>セッションキー選択動作設定のコピー元Package情報リスト</summary>
        public static readonly string SESSION_SELECTNATIVEPACKAGELIST = "Session_SelectNativePackageList";
        /// <summary>セッションキー選択機器リスト</summary>
        public static readonly string SESSION_SELECTDEVICELIST = "Session_SelectDeviceList";
        /// <summary>セッションキー選択ライセンスリスト</summary>
        public static readonly string SESSION_SELECTLICENSETABLE = "Session_SelectLicenseTable";
        /// <summary>セッションキー適用ライセンスリスト</summary>
        public static readonly string SESSION_LICENSECHECKLIST  = "Session_LicenseCheckList";

        #endregion

    }

    /// <summary>
    /// 定数クラス
    /// </summary>
    public sealed class Constants_DeviceCreate
    {
        /// <summary>コンストラクタ</summary>
        private Constants_DeviceCreate()
        {
        }

        #region 機器編集 機器の認証情報画面(実行結果)

        /// <summary>列名定義: 固有ID </summary>
        public static readonly string COLUMN_RESULTLIST_DETAILID = "DetailID";
        /// <summary>列名定義: 機器画像 </summary>
        public static readonly string COLUMN_RESULTLIST_DEVICEIMAGE = "DeviceImage";
        /// <summary>列名定義: 機器名 </summary>
        public static readonly string COLUMN_RESULTLIST_DEVICENAME = "DeviceName";
        /// <summary>列名定義: 結果 </summary>
        public static readonly string COLUMN_RESULTLIST_RESULT = "Result";
        /// <summary>列名定義: 商品名 </summary>
        public static readonly string COLUMN_RESULTLIST_PRODUCTNAME = "ProductName";
        /// <summary>列名定義: 機器設置場所 </summary>
        public static readonly string COLUMN_RESULTLIST_LOCATION = "Location";
        /// <summary>列名定義: IPアドレス </summary>
        public static readonly string COLUMN_RESULTLIST_IPADDRESS = "IPAddress";
        /// <summary>列名定義: MACアドレス </summary>
        public static readonly string COLUMN_RESULTLIST_MACADDRESS = "MacAddress";
        #endregion

        #region 機器編集 認証情報入力画面

        /// <summary>列名定義: デバイスID </summary>
        public static readonly string COLUMN_AUTHLIST_DEVICEID = "ItemID";
        /// <summary>列名定義: デバイス画像 </summary>
        public static readonly string COLUMN_AUTHLIST_DEVICEIMAGE = "DeviceImage";
        /// <summary>列名定義: デバイス名 </summary>
        public static readonly string COLUMN_AUTHLIST_DEVICENAME = "DeviceName";
        /// <summary>列名定義: IPアドレス情報 IPv4/IPv6 </summary>
        public static readonly string COLUMN_AUTHLIST_IPADDRESS = "IPAddress";
        /// <summary>列名定義: IPアドレス情報 IPv6のみ </summary>
        public static readonly string COLUMN_AUTHLIST_IPV6ADDRESS = "IPV6Address";

        /// <summary>列名定義: 認証リスト_デバイスID </summary>
        public static readonly string COLUMN_AUTHLIST_ID = "DeviceId";
        /// <summary>列名定義: 認証リスト_デバイス画像 </summary>
        public static readonly string COLUMN_AUTHLIST_IMAGE = "DeviceImage";
        /// <summary>列名定義: 認証リスト_デバイス画像ツールチップ </summary>
        public static readonly string COLUMN_AUTHLIST_IMAGETOOLTIP = "DeviceImageTip";
        /// <summary>列名定義: 認証リスト_デバイス名 </summary>
        public static readonly string COLUMN_AUTHLIST_NAME = "DeviceName";
        /// <summary>列名定義: 認証リスト_アプリケーション詳細 </summary>
        public static readonly string COLUMN_AUTHLIST_APPLICATION = "ApplicationDetail";
        /// <summary>列名定義: 認証リスト_IPアドレス情報 </summary>
        public static readonly string COLUMN_AUTHLIST_IPADDRESSINFO = "IPAddress";

        /// <summary>共通化対応前の列名定義(入力画面) 認証種別リスト_デバイスID </summary>
        public static readonly string COLUMN_COMMON_AUTHLIST_DEVICEID = "DeviceId";
        /// <summary>共通化対応前の列名定義(入力画面) 認証種別リスト_デバイス画像 </summary>
        public static readonly string COLUMN_COMMON_AUTHLIST_DEVICEIMAGE = "DeviceImage";
        /// <summary>共通化対応前の列名定義(入力画面) 認証種別リスト_デバイス画像ツールチップ </summary>
        public static readonly string COLUMN_COMMON_AUTHLIST_IMAGETOOLTIP = "DeviceImageTip";
        /// <summary>共通化対応前の列名定義(入力画面) 認証種別リスト_デバイス名 </summary>
        public static readonly string COLUMN_COMMON_AUTHLIST_DEVICENAME = "DeviceName";

        /// <summary>列名定義: 所在地 </summary>
        public static readonly string COLUMN_AUTHLIST_LOCATION = "Location";
        /// <summary>列名定義: 認証方式 </summary>
        public static readonly string COLUMN_AUTHLIST_AHTHNAME = "AuthName";
        /// <summary>列名定義: 通信確認 </summary>
        public static readonly string COLUMN_AUTHLIST_TESTAUTH = "TestAuthentication";
        /// <summary>列名定義: 認証結果 </summary>
        public static readonly string COLUMN_AUTHLIST_AUTHRESULT = "AuthResult";

        #endregion

        #region 機器編集 機器の認証情報画面(共通)

        /// <summary>共通化対応後の列名定義(入力画面以外) 認証情報_IPアドレス </summary>
        public static readonly string COLUMN_COMMON_AUTHLIST_IPADDRESS = "IPAddress";
        /// <summary>共通化対応後の列名定義(入力画面以外) 認証情報_IPv6アドレス </summary>
        public static readonly string COLUMN_COMMON_AUTHLIST_IPV6ADDRESS = "IPV6Address";
        /// <summary>共通化対応後の列名定義(入力画面以外) 認証情報_認証結果 </summary>
        public static readonly string COLUMN_COMMON_AUTHLIST_AUTHRESULT = "AuthResult";
        /// <summary>共通化対応後の列名定義(入力画面以外) 認証情報_認証結果(ソート用) </summary>
        public static readonly string COLUMN_COMMON_AUTHLIST_AUTHRESULT_SORT = "AuthResult_Sort";
        /// <summary>共通化対応後の列名定義(入力画面以外) 認証情報_IPアドレス(ソート用) </summary>
        public static readonly string COLUMN_COMMON_AUTHLIST_IPADDRESS_SORT = "IPAddress_Sort";
        /// <summary>共通化対応後の列名定義(入力画面以外) 認証情報_IPv6アドレス(ソート用) </summary>
        public static readonly string COLUMN_COMMON_AUTHLIST_IPV6ADDRESS_SORT = "IPV6Address_Sort";
        #endregion

        #region ライセンス配布 機器選択画面
        /// <summary>列名定義: デバイスID </summary>
        public static readonly string COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_DEVICEID = "DeviceId";
        /// <summary>列名定義: デバイス画像 </summary>
        public static readonly string COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_DEVICEIMAGE = "DeviceImage";
        /// <summary>列名定義: デバイス画像ツールチップ </summary>
        public static readonly string COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_IMAGETOOLTIP = "DeviceImageTip";
        /// <summary>列名定義: シリアル番号 </summary>
        public static readonly string COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_SERIALNO = "SerialNo";
        /// <summary>列名定義: デバイス名称 </summary>
        public static readonly string COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_DEVICENAME = "DeviceName";
        /// <summary>列名定義: 商品名称 </summary>
        public static readonly string COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_PRODUCTNAME = "ProductName";
        /// <summary>列名定義: デバイス詳細リンク </summary>
        public static readonly string COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_DETAILURL = "DetailUrl";
        /// <summary>列名定義: IPアドレス情報 IPv4/IPv6 </summary>
        public static readonly string COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_IPADDRESS = "IPAddress";
        /// <summary>列名定義: IPアドレス情報 IPv6のみ </summary>
        public static readonly string COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_IPV6ADDRESS = "IPV6Address";
        /// <summary>列名定義: 所在地 </summary>
        public static readonly string COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_LOCATION = "Location";
        /// <summary>列名定義: IPアドレス(ソート用) </summary>
        public static readonly string COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_IPADDRESS_SORT = "IPAddress_Sort";
        /// <summary>列名定義: IPv6アドレス(ソート用) </summary>
        public static readonly string COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_IPV6ADDRESS_SORT = "IPV6Address_Sort";
        /// <summary>列名定義: ライセンス利用種別 </summary>
        public static readonly string COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_USESTATE = "UseState";
        /// <summary>列名定義: ライセンス利用種別(ソート用) </summary>
        public static readonly string COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_USESTATE_SORT = "UseState_Sort";
        /// <summary>列名定義: デバイス種別</summary>
        public static readonly string COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_DEVICETYPE = "DeviceType";
        #endregion

        #region 機器編集 WLS認証画面

        /// <summary>共通化対応後の列名定義(入力画面以外)に統一 列名定義: WLS認証リスト_デバイスID </summary>
        public static readonly string COLUMN_WLSAUTHLIST_DEVICEID = "DeviceId";
        /// <summary>共通化対応後の列名定義(入力画面以外)に統一 列名定義: WLS認証リスト_デバイス画像 </summary>
        public static readonly string COLUMN_WLSAUTHLIST_DEVICEIMAGE = "DeviceImage";
        /// <summary>共通化対応後の列名定義(入力画面以外)に統一 列名定義: WLS認証リスト_デバイス画像ツールチップ </summary>
        public static readonly string COLUMN_WLSAUTHLIST_IMAGETOOLTIP = "DeviceImageTip";
        
        /// <summary>列名定義: WLS認証リスト_デバイス名 </summary>
        public static readonly string COLUMN_WLSAUTHLIST_DEVICENAME = "DeviceName";
        /// <summary>列名定義: IPアドレス情報 IPv4/IPv6 </summary>
        public static readonly string COLUMN_WLSAUTHLIST_IPADDRESS = "IPAddress";
        /// <summary>列名定義: IPアドレス情報 IPv6のみ </summary>
        public static readonly string COLUMN_WLSAUTHLIST_IPV6ADDRESS = "IPV6Address";
        /// <summary> 列名定義: 所在地 </summary>
        public static readonly string COLUMN_WLSAUTHLIST_LOCATION = "Location";
        /// <summary> 列名定義: 認証方式 </summary>
        public static readonly string COLUMN_WLSAUTHLIST_SETAUTHTYPE = "SetAuthType";
        /// <summary> 列名定義: 認証方式値 </summary>
        public static readonly string COLUMN_WLSAUTHLIST_SETAUTHTYPE_VALUE = "SetAuthType_Value";
        /// <summary> 列名定義: 通信確認 </summary>
        public static readonly string COLUMN_WLSAUTHLIST_TESTAUTH = "TestAuthentication";
        /// <summary> 列名定義: 認証結果 </summary>
        public static readonly string COLUMN_WLSAUTHLIST_AUTHRESULT = "AuthResult";
        /// <summary> 列名定義: 認証結果(ソート用) </summary>
        public static readonly string COLUMN_WLSAUTHLIST_AUTHRESULT_SORT = "AuthResult_Sort";
        /// <summary> 列名定義: IPアドレス(ソート用) </summary>
        public static readonly string COLUMN_WLSAUTHLIST_IPADDRESS_SORT = "IPAddress_Sort";
        /// <summary> 列名定義: IPv6アドレス(ソート用) </summary>
        public static readonly string COLUMN_WLSAUTHLIST_IPV6ADDRESS_SORT = "IPV6Address_Sort";
        #endregion

        #region 機器編集 WLS認証画面(結果)

        /// <summary>列名定義: デバイス画像 </summary>
        public static readonly string COLUMN_WLSAUTHSETLIST_DEVICEIMAGE = "DeviceImage";
        /// <summary>列名定義: デバイス画像ツールチップ </summary>
        public static readonly string COLUMN_WLSAUTHSETLIST_IMAGETOOLTIP = "DeviceImageTip";
        /// <summary> 列名定義: 機器名 </summary>
        public static readonly string COLUMN_WLSAUTHSETLIST_DEVICENAME = "DeviceName";
        /// <summary> 列名定義: IPアドレス </summary>
        public static readonly string COLUMN_WLSAUTHSETLIST_IPADDRESS = "IPAddress";
        /// <summary> 列名定義: IPアドレス(ソート用) </summary>
        public static readonly string COLUMN_WLSAUTHSETLIST_IPADDRESS_SORT = "IPAddress_Sort";
        /// <summary> 列名定義: IPv6アドレス </summary>
        public static readonly string COLUMN_WLSAUTHSETLIST_IPV6ADDRESS = "IPv6Address";
        /// <summary> 列名定義: IPv6アドレス(ソート用) </summary>
        public static readonly string COLUMN_WLSAUTHSETLIST_IPV6ADDRESS_SORT = "IPv6Address_Sort";
        /// <summary> 列名定義: 認証結果 </summary>
        public static readonly string COLUMN_WLSAUTHSETLIST_AUTHRESULT = "AuthResult";
        /// <summary> 列名定義: 認証結果(ソート) </summary>
        public static readonly string COLUMN_WLSAUTHSETLIST_AUTHRESULTSORT = "AuthResult_Sort";
        /// <summary> 列名定義: デバイスID </summary>
        public static readonly string COLUMN_WLSAUTHSETLIST_DEVICEID = "DeviceId";
        #endregion

    }

    /// <summary>
    /// 定数クラス
    /// </summary>
    public sealed class Constants_LicenseCreate
    {
        /// <summary>コンストラクタ</summary>
        private Constants_LicenseCreate()
        {
        }

        #region ライセンス取込・追加 ライセンス取込画面

        /// <summary>列名定義: ライセンスファイルID </summary>
        public static readonly string COLUMN_LICENSELIST_LICENSEfileID = "LicenseFileID";
        /// <summary>列名定義: インストール可能状態 </summary>
        public static readonly string COLUMN_LICENSELIST_INSTALLABLEDEVICE = "InstallableDevices";
        /// <summary>列名定義: 割当中アプリケーション </summary>
        public static readonly string COLUMN_LICENSELIST_UNSINGAPPLICATION = "UsingApplication";
        /// <summary>列名定義: ライセンス取込状態 </summary>
        public static readonly string COLUMN_LICENSELIST_STATUS = "Status";
        /// <summary>列名定義: ライセンス名称 </summary>
        public static readonly string COLUMN_LICENSELIST_LICENSENAME = "LicenseName";
        /// <summary>列名定義: ライセンス種別 </summary>
        public static readonly string COLUMN_LICENSELIST_LICENSETYPENAME = "LicenseTypeName";
        /// <summary>列名定義: 配布可能台数 </summary>
        public static readonly string COLUMN_LICENSELIST_TARGETDEVICE_NUMBER = "TargetDeviceNumber";
        /// <summary>列名定義: 配布可能台数(ソート用) </summary>
        public static readonly string COLUMN_LICENSELIST_TARGETDEVICE_NUMBER_SORT = "TargetDeviceNumberSort";
        /// <summary>列名定義: 有効期限 </summary>
        public static readonly string COLUMN_LICENSELIST_EXPIRATIONDATE = "ExpirationDate";
        /// <summary>列名定義: 有効期限(ソート用) </summary>
        public static readonly string COLUMN_LICENSELIST_EXPIRATIONDATE_SORT = "ExpirationDate_Sort";
        /// <summary>列名定義: 有効期限(ソート用)2 </summary>
        public static readonly string COLUMN_LICENSELIST_EXPIRATIONDATE_SORT2 = "ExpirationDate_Sort2";
        /// <summary>列名定義: ライセンス利用種別 </summary>
        public static readonly string COLUMN_LICENSELIST_USESTATE = "UseState";
        /// <summary>列名定義: ライセンス利用種別(ソート用) </summary>
        public static readonly string COLUMN_LICENSELIST_USESTATESORT = "UseState_Sort";
        /// <summary>列名定義: ライセンスキー </summary>
        public static readonly string COLUMN_LICENSELIST_LICENSEKEY = "LicenseKey";
        /// <summary>列名定義: ライセンス認証方式 </summary>
        public static readonly string COLUMN_LICENSELIST_TYPE = "Type";
        /// <summary>列名定義: ライセンス認証方式(ソート用) </summary>
        public static readonly string COLUMN_LICENSELIST_TYPESORT = "Type_Sort";
        /// <summary>列名定義: ライセンスアーカイブ名 </summary>
        public static readonly string COLUMN_LICENSELIST_ARCHIVENAME = "ArchiveName";
        /// <summary>列名定義: 格納日時 </summary>
        public static readonly string COLUMN_LICENSELIST_ADD_DATETIME = "AddDateTime";
        /// <summary>列名定義: 格納日時(ソート用) </summary>
        public static readonly string COLUMN_LICENSELIST_ADD_DATETIME_SORT = "AddDateTimeSort";
        #endregion

        #region ライセンス配布 ライセンス選択画面

        /// <summary>列名定義: デバイス名 </summary>
        public static readonly string COLUMN_LICENSESELECT_DEVICENAME = "DeviceName";
        /// <summary>列名定義: IPアドレス </summary>
        public static readonly string COLUMN_LICENSESELECT_IPV4ADDRESS = "IPAddress";
        /// <summary>列名定義: IPアドレス(ソート用) </summary>
        public static readonly string COLUMN_LICENSESELECT_IPV4ADDRESS_SORT = "IPAddress_Sort";
        /// <summary>列名定義: IPv6アドレス </summary>
        public static readonly string COLUMN_LICENSESELECT_IPV6ADDRESS = "IPv6Address";
        /// <summary>列名定義: IPv6アドレス(ソート用) </summary>
        public static readonly string COLUMN_LICENSESELECT_IPV6ADDRESS_SORT = "IPv6Address_Sort";
        /// <summary>列名定義: シリアル番号 </summary>
        public static readonly string COLUMN_LICENSESELECT_SERIALNO = "SerialNo";
        /// <summary>列名定義: アプリケーション名 </summary>
        public static readonly string COLUMN_LICENSESELECT_APPLICATIONNAME = "ApplicationName";
        /// <summary>列名定義: バージョン </summary>
        public static readonly string COLUMN_LICENSESELECT_VERSION = "Version";

        /// <summary>列名定義: ライセンス名称(ドロップダウンリスト以外) </summary>
        public static readonly string COLUMN_LICENSESELECT_LBL_LICENSENAME = "LicenseName";
        /// <summary>列名定義: ライセンス名称(ドロップダウンリスト) </summary>
        public static readonly string COLUMN_LICENSESELECT_DRP_LICENSENAME = "LicenseSelect";
        /// <summary>列名定義: ライセンス名称 制御用パラメタ </summary>
        public static readonly string COLUMN_LICENSESELECT_CONTROL_TYPE = "LicenseControlType";
        /// <summary>列名定義: 有効期限 </summary>
        public static readonly string COLUMN_LICENSESELECT_LBL_EXPIRATIONDATE = "ExpirationDate";
        /// <summary>列名定義: エラー情報 </summary>
        public static readonly string COLUMN_LICENSESELECT_ERROR = "Error";
        /// <summary>列名定義: ライセンスキー </summary>
        public static readonly string COLUMN_LICENSESELECT_LICENSEKEY = "LicenseKey";
        /// <summary>列名定義: 資産ID </summary>
        public static readonly string COLUMN_LICENSESELECT_ITEMID = "ItemId";
        /// <summary>列名定義: アプリケーション種別 </summary>
        public static readonly string COLUMN_LICENSESELECT_APPTYPE = "AppType";
        #endregion

        #region ライセンス配布 通信機器状態確認画面

        /// <summary>列名定義: 通信機器状態確認リスト_ライセンス名称 </summary>
        public static readonly string COLUMN_NATIVELICENSELIST_LICENSENAME = "NativeLicenseName";
        /// <summary>列名定義: 通信機器状態確認リスト_配布可能台数 </summary>
        public static readonly string COLUMN_NATIVELICENSELIST_TARGETDEVICE_NUMBER = "TargetDeviceNumber";
        /// <summary>列名定義: 通信機器状態確認リスト_配布可能台数(ソート用) </summary>
        public static readonly string COLUMN_NATIVELICENSELIST_TARGETDEVICE_NUMBER_SORT = "TargetDeviceNumberSort";

        /// <summary>配布可能台数表示: -1 上限なし 「無制限」</summary>
        public static readonly int VALUE_NUM_NONLIMIT = -1;

        /// <summary>配布可能台数表示: -2 取得にNGだったとき 「−」</summary>
        public static readonly int VALUE_NUM_NONDATA = -2;

        /// <summary>列名定義: 通信機器状態確認リスト_認証コードライセンスキー </summary>
        public static readonly string COLUMN_NATIVELICENSELIST_LICENSEKEY = "NativeLicenseKey";
        #endregion
    }

    /// <summary>
    /// 定数クラス
    /// </summary>
    public sealed class Constants_ApplicationCreate
    {
        /// <summary>コンストラクタ</summary>
        private Constants_ApplicationCreate()
        {
        }

        #region アプリケーション登録 アプリケーション取込画面

        /// <summary>列名定義:資産ID </summary>
        public static readonly string COLUMN_APPLICATIONLIST_ID = "ItemID";
        /// <summary>列名定義: アプリケーション名 </summary>
        public static readonly string COLUMN_APPLICATIONLIST_NAME = "ApplicationName";
        /// <summary>列名定義: バージョン </summary>
        public static readonly string COLUMN_APPLICATIONLIST_VERSION = "Version";
        /// <summary>列名定義: アプリケーション種別 </summary>
        public static readonly string COLUMN_APPLICATIONLIST_APPLICATIONTYPE = "AppType";
        /// <summary>列名定義: アプリケーション種別(ソート用) アプリケーション種別</summary>
        public static readonly string COLUMN_APPLICATIONLIST_APPLICATIONTYPE_SORT = "AppType_Sort";
        /// <summary>列名定義: アプリケーションID </summary>
        public static readonly string COLUMN_APPLICATIONLIST_APPLICATIONID = "ApplicationID";
        /// <summary>列名定義: リディストリビュート可否 </summary>
        public static readonly string COLUMN_APPLICATIONLIST_REDISTRIBUTION = "Redistribution";
        /// <summary>列名定義: リディストリビュート可否(ソート用) リディストリビュート可否</summary>
        public static readonly string COLUMN_APPLICATIONLIST_REDISTRIBUTION_SORT = "Redistribution_Sort";
        /// <summary>列名定義: ライセンスの要否 </summary>
        public static readonly string COLUMN_APPLICATIONLIST_LICENSE = "License";
        /// <summary>列名定義: データ種別フラグ </summary>
        public static readonly string COLUMN_APPLICATIONLIST_APPLICATIONTYPEFLAG = "AppTypeFlag";
        /// <summary>列名定義: アプリパッケージ名 </summary>
        public static readonly string COLUMN_APPLICATIONLIST_ARCHIVENAME = "ArchiveName";
        /// <summary>列名定義: プリファレンスの有無</summary>
        public static readonly string COLUMN_APPLICATIONLIST_PREFERENCE = "Preference";
        /// <summary>列名定義: プリファレンスの有無(ソート用) </summary>
        public static readonly string COLUMN_APPLICATIONLIST_PREFERENCE_SORT = "Preference_Sort";
        /// <summary>列名定義: コンフィグレーションの有無</summary>
        public static readonly string COLUMN_APPLICATIONLIST_CONFIGURATION = "Configuration";
        /// <summary>列名定義: コンフィグレーションの有無(ソート用) </summary>
        public static readonly string COLUMN_APPLICATIONLIST_CONFIGURATION_SORT = "Configuration_Sort";
        /// <summary>列名定義: 格納日時 </summary>
        public static readonly string COLUMN_APPLICATIONLIST_ADD_DATETIME = "AddDateTime";
        /// <summary>列名定義: 格納日時(ソート用) </summary>
        public static readonly string COLUMN_APPLICATIONLIST_ADD_DATETIME_SORT = "AddDateTimeSort";
        /// <summary>列名定義: 設定データファイル有無 </summary>
        public static readonly string COLUMN_APPLICATIONLIST_SETTINGDATAFILE = "SettingDataFile";
        /// <summary>列名定義: 設定データファイル有無ソート用 </summary>
        public static readonly string COLUMN_APPLICATIONLIST_SETTINGDATAFILE_SORT = "SettingDataFile_Sort";

        #endregion

        #region アプリケーション登録 アプリケーション取込画面(結果)

        /// <summary>列名定義: WebURL有効フラグ </summary>
        public static readonly string COLUMN_APPLICATIONLIST_ENABLEWEBURLFLG = "EnableWebUrlFlg";
        /// <summary>列名定義:資産ID </summary>
        public static readonly string COLUMN_INSTALLEDAPPLICATIONLIST_ID = "ItemID";
        /// <summary>列名定義: アプリケーション名 </summary>
        public static readonly string COLUMN_INSTALLEDAPPLICATIONLIST_NAME = "ApplicationName";
        /// <summary>列名定義: バージョン </summary>
        public static readonly string COLUMN_INSTALLEDAPPLICATIONLIST_VERSION = "Version";
        /// <summary>列名定義: アプリケーションID </summary>
        public static readonly string COLUMN_INSTALLEDAPPLICATIONLIST_APPLICATIONID = "ApplicationID";
        /// <summary>列名定義: インストール日 </summary>
        public static readonly string COLUMN_INSTALLEDAPPLICATIONLIST_INSTALLDATE = "InstalledDate";
        /// <summary>列名定義: インストール日(ソート用) </summary>
        public static readonly string COLUMN_INSTALLEDAPPLICATIONLIST_INSTALLDATE_SORT = "InstalledDate_Sort";
        /// <summary>列名定義: ステータス </summary>
        public static readonly string COLUMN_INSTALLEDAPPLICATIONLIST_STATUS = "Status";
        /// <summary>列名定義: ステータス(ソート用) </summary>
        public static readonly string COLUMN_INSTALLEDAPPLICATIONLIST_STATUS_SORT = "Status_Sort";
        /// <summary>列名定義: 有効期限 </summary>
        public static readonly string COLUMN_INSTALLEDAPPLICATIONLIST_EXPIRATIONDATE = "ExpirationDate";
        /// <summary>列名定義: 有効期限(ソート用) </summary>
        public static readonly string COLUMN_INSTALLEDAPPLICATIONLIST_EXPIRATIONDATE_SORT = "ExpirationDate_Sort";
        /// <summary>列名定義: 有効期限(ソート用) 2 </summary>
        public static readonly string COLUMN_INSTALLEDAPPLICATIONLIST_EXPIRATIONDATE_SORT2 = "ExpirationDate_Sort2";
        /// <summary>列名定義: アプリケーション種別 </summary>
        public static readonly string COLUMN_INSTALLEDAPPLICATIONLIST_APPTYPE = "AppType";
        /// <summary>列名定義: アプリケーション種別(ソート用) </summary>
        public static readonly string COLUMN_INSTALLEDAPPLICATIONLIST_APPTYPE_SORT = "AppType_Sort";

        #endregion

        #region アプリケーション配布 アプリケーション実行画面

        /// <summary>列名定義: アプリケーションID </summary>
        public static readonly string COLUMN_INSTALLTASK_APPLICATIONLIST_APPID = "AppItemID";
        /// <summary>列名定義: 認証コードID </summary>
        public static readonly string COLUMN_INSTALLTASK_APPLICATIONLIST_LICID = "LicItemID";
        /// <summary>列名定義: アプリケーション名 </summary>
        public static readonly string COLUMN_INSTALLTASK_APPLICATIONLIST_APPNAME = "ApplicationName";
        /// <summary>列名定義: ライセンス認証方式名 </summary>
        public static readonly string COLUMN_INSTALLTASK_APPLICATIONLIST_LICNAME = "LicenseName";
        /// <summary>列名定義: 設定対象機器数 </summary>
        public static readonly string COLUMN_INSTALLTASK_APPLICATIONLIST_TARGETDEVICECOUNT = "TargetDeviceCount";
        /// <summary>列名定義: 対象機器選択 </summary>
        public static readonly string COLUMN_INSTALLTASK_APPLICATIONLIST_TARGETDEVICESELECT = "TargetDeviceSelect";
        /// <summary>列名定義: バージョン </summary>
        public static readonly string COLUMN_INSTALLTASK_APPLICATIONLIST_VERSION = "Version";
        /// <summary>列名定義: アプリケーション種別 </summary>
        public static readonly string COLUMN_INSTALLTASK_APPLICATIONLIST_APPLICATIONTYPE = "AppType";
        /// <summary>列名定義: ライセンス有効期限 </summary>
        public static readonly string COLUMN_INSTALLTASK_APPLICATIONLIST_LICEXPIRATIONDATE = "LicExpirationDate";
        /// <summary>列名定義: データ種別フラグ </summary>
        public static readonly string COLUMN_INSTALLTASK_APPLICATIONLIST_DATATYPEFLAG = "DataTypeFlag";
        /// <summary>列名定義: シリアル番号 </summary>
        public static readonly string COLUMN_INSTALLTASK_APPLICATIONLIST_SERIALNO = "SerialNo";
        #endregion

        #region アプリケーション配布 アプリケーション実行画面(結果一覧)

        /// <summary>列名定義: プリファレンスセット名 </summary>
        public static readonly string COLUMN_TARGETAPPRESULTLIST_PREFERNCESETNAME = "PreferenceSetName";
        /// <summary>列名定義: コンフィグレーション名 </summary>
        public static readonly string COLUMN_TARGETAPPRESULTLIST_CONFIGURATIONNAME = "ConfigurationName";


        /// <summary>列名定義: プリファレンスセット・コンフィグレーション配布結果 </summary>
        public static readonly string COLUMN_TARGETAPPRESULTLIST_SETVALUEDISTRIBUTERESULT = "SetValueDistributeResult";
        /// <summary>列名定義: プリファレンスセット・コンフィグレーション配布結果(ソート用) </summary>
        public static readonly string COLUMN_TARGETAPPRESULTLIST_SETVALUEDISTRIBUTERESULTSORT = "SetValueDistributeResult_Sort";
        /// <summary>列名定義: アプリケーション名 </summary>
        public static readonly string COLUMN_TARGETAPPRESULTLIST_APPLICATIONNAME = "ApplicationName";
        /// <summary>列名定義: バージョン </summary>
        public static readonly string COLUMN_TARGETAPPRESULTLIST_VERSION = "Version";
        /// <summary>列名定義: アプリケーション実行結果 </summary>
        public static readonly string COLUMN_TARGETAPPRESULTLIST_APPLICATIONEXECUTERESULT = "ApplicationExecuteResult";
        /// <summary>列名定義: アプリケーション実行結果(ソート用) </summary>
        public static readonly string COLUMN_TARGETAPPRESULTLIST_APPLICATIONEXECUTERESULTSORT = "ApplicationExecuteResult_Sort";
        /// <summary>列名定義: アプリケーションID </summary>
        public static readonly string COLUMN_TARGETAPPRESULTLIST_APPLICATIONID = "ApplicationID";
        /// <summary>列名定義: アプリケーション種別 </summary>
        public static readonly string COLUMN_TARGETAPPRESULTLIST_APPTYPE = "AppType";
        /// <summary>列名定義: アプリケーション種別ソート用 </summary>
        public static readonly string COLUMN_TARGETAPPRESULTLIST_APPTYPESORT = "AppType_Sort";
        /// <summary>列名定義: 資産ID</summary>
        public static readonly string COLUMN_TARGETAPPRESULTLIST_ID = "ItemID";
        #endregion

        #region アプリケーション配布 設定配布画面(プリファレンス/コンフィグレーション)
        /// <summary>列名定義: アプリケーション名 </summary>
        public static readonly string COLUMN_SETTINGSELECT_APPNAME = "ApplicationName";
        /// <summary>列名定義: アプリケーションID </summary>
        public static readonly string COLUMN_SETTINGSELECT_APPID = "ApplicationID";
        /// <summary>列名定義: アプリケーション種別 </summary>
        public static readonly string COLUMN_SETTINGSELECT_APPTYPE = "AppType";
        /// <summary>列名定義: アプリケーション種別Sort用 </summary>
        public static readonly string COLUMN_SETTINGSELECT_APPTYPESORT = "AppType_Sort";
        /// <summary>列名定義: プリファレンスセットコンボボックス制御用パラメータ </summary>
        public static readonly string COLUMN_SETTINGSELECT_PREFCTRLTYPE = "PrefControlType";
        /// <summary>列名定義: コンフィグレーション情報名コンボボックス制御用パラメータ </summary>
        public static readonly string COLUMN_SETTINGSELECT_CONFCTRLTYPE = "ConfControlType";
        /// <summary>列名定義: 資産ID</summary>
        public static readonly string COLUMN_SETTINGSELECT_ITEMID = "ItemId";
        #endregion

        #region アプリケーションバックアップ バックアップ選択画面

        /// <summary>列名定義: アプリケーション名 </summary>
        public static readonly string COLUMN_BACKUPAPPLICATIONLIST_NAME = "ApplicationName";
        /// <summary>列名定義: アプリケーションID </summary>
        public static readonly string COLUMN_BACKUPAPPLICATIONLIST_APPLICATIONID = "ApplicationID";
        /// <summary>列名定義: アプリケーション種別 </summary>
        public static readonly string COLUMN_BACKUPAPPLICATIONLIST_APPLICATIONTYPE = "AppType";
        /// <summary>列名定義: アプリケーション種別(ソート用) </summary>
        public static readonly string COLUMN_BACKUPAPPLICATIONLIST_APPLICATIONTYPE_SORT = "AppType_Sort";
        /// <summary>列名定義: 配布タイプ </summary>
        public static readonly string COLUMN_BACKUPAPPLICATIONLIST_DISTRIBUTETYPE = "DistType";
        /// <summary>列名定義: 配布タイプ(ソート用) </summary>
        public static readonly string COLUMN_BACKUPAPPLICATIONLIST_DISTRIBUTETYPE_SORT = "DistType_Sort";
        /// <summary>列名定義: アプリケーション種別Flag </summary>
        public static readonly string COLUMN_BACKUPAPPLICATIONLIST_APPDBTYPE = "AppDBType";
        /// <summary>列名定義: 資産ID</summary>
        public static readonly string COLUMN_BACKUPAPPLICATIONLIST_ID = "ItemID";
        #endregion

        #region 設定一括変更選択画面
        /// <summary>列名定義: アプリケーション名 </summary>
        public static readonly string COLUMN_SETTINGDATAFILEAPPLIST_NAME = "ApplicationName";
        /// <summary>列名定義: バージョン </summary>
        public static readonly string COLUMN_SETTINGDATAFILEAPPLIST_VERSION = "Version";
        /// <summary>列名定義: アプリケーションID </summary>
        public static readonly string COLUMN_SETTINGDATAFILEAPPLIST_APPLICATIONID = "ApplicationID";
        /// <summary>列名定義: アプリケーション種別 </summary>
        public static readonly string COLUMN_SETTINGDATAFILEAPPLIST_APPLICATIONTYPE = "AppType";
        /// <summary>列名定義: アプリケーション種別(ソート用) </summary>
        public static readonly string COLUMN_SETTINGDATAFILEAPPLIST_APPLICATIONTYPE_SORT = "AppType_Sort";
        /// <summary>列名定義: 資産ID</summary>
        public static readonly string COLUMN_SETTINGDATAFILEAPPLIST_ID = "ItemID";
        #endregion
    }

    #region アプリケーション配布 アプリケーション実行画面(一覧以外)

    /// <summary>
    /// 定数クラス
    /// </summary>
    public sealed class Constants_ApplicationOnDeviceListPage
    {
        /// <summary>コンストラクタ</summary>
        private Constants_ApplicationOnDeviceListPage()
        {
        }

        #region セッションキー定義
        /// <summary>ページセッションキー</summary>
        public static readonly string PAGE_SESSION_KEY = "Constants_ApplicationOnDeviceListPage";
        #endregion
        // 項目名には ID「asp_」をつける

        #region コントロールID定義

        /// <summary>コントロール名 アプリケーション名列ヘッダーLinkButton名称</summary>
        public static readonly string asp_lnbApplicationNameHeader = "asp_lnbApplicationNameHeader";

        /// <summary>コントロール名 Version列ヘッダーLinkButton名称</summary>
        public static readonly string asp_lnbVersionHeader = "asp_lnbVersionHeader";

        /// <summary>コントロール名 アプリケーションID列ヘッダーLinkButton名称</summary>
        public static readonly string asp_lnbApplicationIDHeader = "asp_lnbApplicationIDHeader";

        /// <summary> コントロール名 認証方式LinkButton名称</summary>
        public static readonly string asp_lnbLicenseHeader = "asp_lnbLicenseHeader";

        /// <summary>コントロール名 インストール日列ヘッダーLinkButton名称</summary>
        public static readonly string asp_lnbInstalledDateHeader = "asp_lnbInstalledDateHeader";

        /// <summary>コントロール名 ステータス列ヘッダーLinkButton名称</summary>
        public static readonly string asp_lnbStatusHeader = "asp_lnbStatusHeader";

        /// <summary>コントロール名 資産ID</summary>
        public static readonly string asp_lblItemID = "asp_lblItemID";

        #endregion
    }

    #endregion

}
