namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// WlsAuthDeviceListCtrlで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_WlsAuthDeviceListCtrl
    {
        #region ==================== コンストラクタ ====================
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_WlsAuthDeviceListCtrl()
        {
        }
        #endregion

        #region ==================== 定数 ====================
        #region アイテムコントロールのID
        //============================================================
        //**************  DataGridに表示するItem用  *******************
        //============================================================
        #region DataGrid ID定義
        /// <summary> 認証テスト </summary>
        public static readonly string COMMAND_NAME_TESTAUTHENTICATION = "TestAuthentication";
        #endregion

        #region 項目のコントロール ID定義
        /// <summary> JS:SetSimpleExpandの定義 </summary>
        public static readonly string JS_FUNCTION_SETSIMPLEEXPAND
            = "function SetSimpleExpand(){if(document.getElementById('backup_simpleExpand').value == 0)"
            + "{document.getElementById('backup_simpleExpand').value=1;}else{document.getElementById('backup_simpleExpand').value=0;}"
            + " return false;}";

        /// <summary> スタイル無効化時の定義 </summary>
        public static readonly string JS_DISABLED_BUTTON = "var targetBtn = document.getElementById('{0}');targetBtn.disabled=true;targetBtn.className = 'DisabledItem';";
        /// <summary> 簡易フィルター入力欄 開 </summary>
        public static readonly string FILTER_INPUTAREA_EXPAND = "1";
        /// <summary> 簡易フィルター入力欄 閉 </summary>
        public static readonly string FILTER_INPUTAREA_CLOSE = "0";
        /// <summary> スタイル設定 </summary>
        public static readonly string JS_ELEMENT_SET_CLASSNAME = "document.getElementById('filterSetBtn').className = '{0}';";
        /// <summary> 表示制御 </summary>
        public static readonly string JS_ELEMENT_SET_STYLE_DISPLAY = "document.getElementById('simpleFilter').style.display = '{0}';";
        /// <summary> 状態値を簡易フィルターに設定 </summary>
        public static readonly string JS_ELEMENT_SET_VALUE = "document.getElementById('backup_simpleExpand').value={0};";
        /// <summary> 詳細開 </summary>
        public static readonly string CSS_DETAIL_OPEN = "Expand_opened";
        /// <summary> 詳細閉 </summary>
        public static readonly string CSS_DETAIL_CLOSE = "Expand_closed";
        /// <summary> 失敗時 </summary>
        public static readonly string FAILER_CSS = "Attention";
 
        /// <summary> ラベルのID名 </summary>
        public static readonly string CONTROL_ITEM_LABEL_ID = "asp_lblDeviceId";
        /// <summary> チェックボタンのID名 </summary>
        public static readonly string CONTROL_ITEM_CHECKBOX_ID_CHECK = "asp_chbSelect";
        /// <summary> ヘッダー 機器名のID名 </summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_ID_NAME = "asp_lnbName";
        /// <summary> ヘッダー IPアドレスののID名 </summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_ID_IPADDRESS = "asp_lnbIP";
        /// <summary> ヘッダー IPV6アドレスのID名 </summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_ID_IPV6ADDRESS = "asp_lnbIPV6";
        /// <summary> ヘッダー 設置場所のID名 </summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_ID_LOCATION = "asp_lnbLocation";
        /// <summary> ヘッダー 認証方式のID名 </summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_ID_AUTHTYPE = "asp_lnbSetAuthType";
        /// <summary> ヘッダー 認証結果のID名 </summary>
        public static readonly string CONTROL_HEADER_LINKBUTTON_ID_AUTHRESULT = "asp_lnbResult";
        /// <summary> ラベル 認証方式 </summary>
        public static readonly string CONTROL_ITEM_LABEL_ID_AUTHTYPE_VALUE = "asp_lblSetAuthType_Value";
        /// <summary> リンクボタン 認証テスト </summary>
        public static readonly string CONTROL_ITEM_LINKBUTTON_ID_TESTAUTH = "asp_lnbTestAuthentication";
        /// <summary> ラベル 認証結果 </summary>
        public static readonly string CONTROL_ITEM_LABEL_ID_AUTHRESULT = "asp_lblAuthResult";
        /// <summary> 詳細フィルターバックアップ用</summary>
        public static readonly string CONTROL_HIDDENITEM_BACKUP_SIMPLEEXPAND = "backup_simpleExpand";
        #endregion
        #endregion

        #region ページ間受け渡し
        /// <summary> セッションキー </summary>
        public static readonly string PAGE_SESSION_KEY = "SessionKey_DamWlsDeviceListCtrl";

        /// <summary> セッションキー（結果状態転送用） </summary>
        public static readonly string SESSION_AUTHRESULTLIST = "Settion_AuthResultList";
        #endregion

        #region ページ状態維持
        /// <summary> ビューステート 簡易フィルター入力欄の表示 </summary>
        public static readonly string VIEWSTATE_VISIBLEFILTER_INPUTAREA = "ViewState_VisibleFilterInputArea";

        /// <summary> ビューステート フィルター情報 </summary>
        public static readonly string VIEWSTATE_FILTERINFO = "ViewState_FilterInfo";

        /// <summary> ビューステート フィルターが反映したかどうか </summary>
        public static readonly string VIEWSTATE_IS_FILTERAPPLAY = "ViewState_IsFilterApplay";

        /// <summary> ビューステート ユーザー初期設定 </summary>
        public static readonly string VIEWSTATE_ENABLEBASIC = "ViewState_EnableBasic";
        #endregion
        #endregion

        #region 列挙体
        #region DataTable 列
        /// <summary>
        /// DataTable 列
        /// </summary>
        public enum COLUMN
        {
            /// <summary> 機器ID </summary>
            DeviceId,
            /// <summary> チェック </summary>
            Check,
            /// <summary> 機器名 </summary>
            DeviceName,
            /// <summary> 設置場所 </summary>
            Location,
            /// <summary> IPアドレス/ホスト名 </summary>
            IPv4Address,
            /// <summary> IPV6アドレス</summary>
            IPv6Address,
            /// <summary> 認証方式 </summary>
            SetAuthType,
            /// <summary> 認証テスト </summary>
            TestAuthentication,
            /// <summary> 認証結果 </summary>
            AuthResult,
            /// <summary> IPV4ソート順 </summary>
            IPv4Address_Sort,
            /// <summary> IPV6ソート順 </summary>
            IPv6Address_Sort
        }
        #endregion

        #region フィルタインデックス
        /// <summary>
        /// 詳細認証方式フィルターインデックス
        /// </summary>
        public enum FILTER_AUTHTYPE_INDEX
        {
            /// <summary> 未指定 </summary>
            None = 0,
            /// <summary> 未設定 </summary>
            Notset = 1,
            /// <summary> NTLM </summary>
            NTLM = 2,
            /// <summary> SDL </summary>
            SDL = 3,
            /// <summary> DA </summary>
            DA = 4,
            /// <summary> Basic </summary>
            Basic = 5,
        }
        #endregion
        #region フィルタインデックス
        /// <summary>
        /// フィルターインデックス
        /// </summary>
        public enum  FILTER_INDEX
        {
            /// <summary> 未指定 </summary>
            None ,
            /// <summary> 簡易フィルター </summary>
            Simple
        }
        #endregion

        #region 結果
        /// <summary>
        /// 認証テスト結果
        /// </summary>
        public enum RESULT
        {
            /// <summary> 成功 </summary>
            Success,
            /// <summary> 失敗 </summary>
            Failure,
            /// <summary> タイムアウト </summary>
            Timeout,
            /// <summary> 表示するデータがない </summary>
            NoData,
            // The pages name these columns, types and results in their own words too.
            AUTH_RESTRICTED,
            OK = Success,
            NG = Failure
        }
        #endregion
        #endregion
    }
}
