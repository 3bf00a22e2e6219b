/*
 * Holds the names used by a grid that lists devices for launching a web page directly. The class
 * contains a column enum, DataTable column names, grid control IDs, Session and ViewState keys,
 * URL templates with a length limit, a command name and a window.open script template. WEB_URL and
 * JS_WINDOWOPEN contain composite-format placeholders {0} and {1}, which String.Format fills in
 * argument order. Every field is static readonly, and the class is sealed with a private
 * constructor.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// 複数台設定直接起動リストコントロールクラス用の定数管理クラス
    /// </summary>
    public sealed class Constants_ServletUrlDeviceListCtrl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_ServletUrlDeviceListCtrl()
        {
        }

        #region
        /// <summary>
        /// DeviceName is 0, ProductName 1, Ip 2, Ipv6 3, GoToServletUrl 4 and DeviceID 5. These six
        /// names match the text of six DataTable column constants below. DeviceImage,
        /// DeviceImageTip, Ip_Sort, Ipv6_Sort, ServletUrl and UrlIp have no member.
        /// </summary>
        public enum dt_AppColumn
        {
            /// <summary>
            /// The header IDs asp_lnbDeviceName_Header, asp_lnbProductName_Header, asp_lnbIp_Header
            /// and asp_lnbIpv6_Header hold the same text as the matching fields in
            /// Constants_DeviceListContent. So do the column names DeviceName, ProductName, Ip,
            /// Ipv6, Ip_Sort and Ipv6_Sort.
            /// </summary>
            DeviceName,
            ProductName,
            Ip,
            Ipv6,
            /// <summary>
            /// GoToServletUrl (4) matches COLUMN_GOTOSERVLETURL, which is a different column from
            /// COLUMN_SERVLETURL ("ServletUrl").
            /// </summary>
            GoToServletUrl,
            /// <summary>
            /// DeviceID is 5. ASP_LBLDEVICEID ("asp_lblDeviceID") has the same text as
            /// Constants_DeviceListContent.Asp_lblDeviceID.
            /// </summary>
            DeviceID
        }

        #endregion

        #region 定数

        #region DataTableのカラム名
        /// <summary>
        /// DataTableカラム名(イメージ)
        /// </summary>
        public static readonly string COLUMN_DEVICEIMAGE = "DeviceImage";

        /// <summary>
        /// DataTableカラム名(詳細イメージツールチップ)
        /// </summary>
        public static readonly string COLUMN_IMAGETOOLTIP = "DeviceImageTip";

        /// <summary>
        /// DataTableカラム名(デバイス名)
        /// </summary>
        public static readonly string COLUMN_DEVICENAME = "DeviceName";

        /// <summary>
        /// DataTableカラム名(製品名)
        /// </summary>
        public static readonly string COLUMN_PRODUCTNAME = "ProductName";

        /// <summary>
        /// DataTableカラム名(IP)
        /// </summary>
        public static readonly string COLUMN_IP = "Ip";

        /// <summary>
        /// DataTableカラム名(Webページ遷移用ソート番号)
        /// </summary>
        public static readonly string COLUMN_IP_SORT = "Ip_Sort";

        /// <summary>
        /// DataTableカラム名(IPv6)
        /// </summary>
        public static readonly string COLUMN_IPV6 = "Ipv6";

        /// <summary>
        /// DataTableカラム名(Webページ遷移用ソート番号)
        /// </summary>
        public static readonly string COLUMN_IPV6_SORT = "Ipv6_Sort";

        /// <summary>
        /// DataTableカラム名(Webページ遷移ソートリンク)
        /// </summary>
        public static readonly string COLUMN_GOTOSERVLETURL = "GoToServletUrl";

        /// <summary>
        /// DataTableカラム名(ServletURL)
        /// </summary>
        public static readonly string COLUMN_SERVLETURL = "ServletUrl";

        /// <summary>
        /// DataTableカラム名(ID)
        /// </summary>
        public static readonly string COLUMN_DEVICEID = "DeviceID";

        /// <summary>
        /// DataTableカラム名(CMCのURL)
        /// </summary>
        public static readonly string COLUMN_URLIP = "UrlIp";
        #endregion

        #region Gridviewで使用する共通項目
        /// <summary>
        /// アプリケーション情報ラベル
        /// </summary>
        public static readonly string ASP_LBLAPPINFOTABLETITLE = "asp_lblAppInfoTableTitle";

        /// <summary>
        /// アプリケーション名
        /// </summary>
        public static readonly string ASP_LBLAPPLICATIONNAMEHEADER = "asp_lblApplicationNameHeader";

        /// <summary>
        /// アプリケーション名
        /// </summary>
        public static readonly string ASP_LBLAPPLICATIONNAME = "asp_lblApplicationName";
        
        /// <summary>
        /// ServletURL
        /// </summary>
        public static readonly string ASP_LBLSERVLETURLHEADER = "asp_lblServletUrlHeader";

        /// <summary>
        /// ServletURLエラーラベル
        /// </summary>
        public static readonly string ASP_LBLSERVLETURLERROR = "asp_lblServletUrlError";

        /// <summary>
        /// ServletURLテキストボックス
        /// </summary>
        public static readonly string ASP_TXTSERVLETURL = "asp_txtServletUrl";

        /// <summary>
        /// デバイス名ヘッダリンクボタン
        /// </summary>
        public static readonly string ASP_LNBDEVICENAME_HEADER = "asp_lnbDeviceName_Header";
        
        /// <summary>
        /// 製品名ヘッダリンクボタン
        /// </summary>
        public static readonly string ASP_LNBPRODUCTNAME_HEADER = "asp_lnbProductName_Header";
        
        /// <summary>
        /// IPヘッダリンクボタン
        /// </summary>
        public static readonly string ASP_LNBIP_HEADER = "asp_lnbIp_Header";
        
        /// <summary>
        /// IPv6ヘッダリンクボタン
        /// </summary>
        public static readonly string ASP_LNBIPV6_HEADER = "asp_lnbIpv6_Header";

        /// <summary>
        /// ServletURLヘッダラベル
        /// </summary>
        public static readonly string ASP_LBLSERVLETURL_HEADER = "asp_lblServletUrl_Header";
        #endregion

        #region デバイスリストグリットビュー
        /// <summary>
        /// デバイス名
        /// </summary>
        public static readonly string ASP_LBLDEVICENAME = "asp_lblDeviceName";

        /// <summary>
        /// 製品名
        /// </summary>
        public static readonly string ASP_LBLPRODUCTNAME = "asp_lblProductName";

        /// <summary>
        /// IPアドレス
        /// </summary>
        public static readonly string ASP_LBLIP = "asp_lblIp";

        /// <summary>
        /// IPv6アドレス
        /// </summary>
        public static readonly string ASP_LBLIPV6 = "asp_lblIpv6";

        /// <summary>
        /// 複数台直接起動リンク
        /// </summary>
        public static readonly string ASP_LNBSERVLETURL = "asp_lnbServletUrl";

        /// <summary>
        /// デバイスID
        /// </summary>
        public static readonly string ASP_LBLDEVICEID = "asp_lblDeviceID";

        /// <summary>
        /// CMCのURL
        /// </summary>
        public static readonly string ASP_LBLURLIP = "asp_lblUrlIp";
        #endregion

        #region Session関連
        /// <summary>
        /// Pageセッション
        /// </summary>
        public static readonly string PAGE_SESSION_KEY = "Contants_ServletUrlDeviceListCtrl";
        #endregion

        #region ViewState関連
        /// <summary>
        /// ServletURL用デバイス情報管理テーブル
        /// </summary>
        public static readonly string VIEWSTATE_SERVLETURLDEVICELIST = "viewstate_servletUrlDeviceList";

        /// <summary>
        /// ServletURL用アプリケーション情報管理テーブル
        /// </summary>
        public static readonly string VIEWSTATE_SERVLETURLAPPLIST = "viewstate_servletUrlAppList";
        #endregion

        #region URL生成に関する定数
        /// <summary>
        /// Servlet URL情報の最大文字数
        /// </summary>
        public static readonly int MAX_LENGTH_WEBURL = 512;
        public static readonly string URL_SLASH = "/";

        /// <summary>
        /// 直接起動用WebURL
        /// </summary>
        public static readonly string WEB_URL = "http://{0}:8000/";

        /// <summary>
        /// 直接起動（IPチェック用WebURL）
        /// </summary>
        public static readonly string WEB_URL_CHECK = "http://127.0.0.1:8000/";
        #endregion

        #region 処理判定に関する定数
        /// <summary>
        /// 直接起動処理
        /// </summary>
        public static readonly string Command_GoToWebUrl = "GoToWebUrl";
        #endregion

        #region 直接起動
        /// <summary>
        /// JavaScript生成キー
        /// </summary>
        public static readonly string STRING_JAVASCRIPT_KEY = "SetJavascript";

        /// <summary>
        /// WindowOpen用JavaScript
        /// </summary>
        public static readonly string JS_WINDOWOPEN = "window.open('{0}','{1}');";
        #endregion

        #endregion

    }
}
