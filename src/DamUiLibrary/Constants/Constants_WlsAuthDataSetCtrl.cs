namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// WlsAuthDataSetCtrlで使用される定数クラスです。
    /// </summary>
    public sealed class Constants_WlsAuthDataSetCtrl
    {
        #region ==================== コンストラクタ ====================
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_WlsAuthDataSetCtrl()
        {
        }
        #endregion

        #region 定数
        #region アイテムコントロールのID
        //============================================================
        //**************  DataGridに表示するItem用  *******************
        //============================================================
        #region DataGrid ID定義
        /// <summary> ラベルのID名 </summary>
        public static readonly string CONTROL_ITEM_LABEL_ID = "asp_lblDeviceId";
        /// <summary> チェックボタンのID名 </summary>
        public static readonly string CONTROL_ITEM_CHECKBOX_ID_CHECK = "asp_chbSelect";
        #endregion

        #region ヘッダーのコントロール ID定義
        #region リンクボタン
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
        #endregion
        #endregion

        #region 項目のコントロール ID定義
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

        #region ページ状態維持
        /// <summary> HTML属性：value </summary>
        public static readonly string HTML_ATTRIBUTES_VALUE = "value";

        /// <summary> ビューステート 入力した認証方式、ユーザー名、パスワード 値 </summary>
        public static readonly string VIEWSTATE_INPUT_AUTHINFO = "ViewState_InputAuthInfo";

        /// <summary> ビューステート 選択デバイスリスト </summary>
        public static readonly string VIEWSTATE_SELECT_DEVICEIDLIST = "ViewState_SelectDeviceIdList";

        /// <summary> 入力エラー部分MASK化リストのビューステートキー</summary>
        public static readonly string VIEWSTATE_ERROR_ITEMLIST = "ViewState_ErrorItemList";

        /// <summary> ビューステート 変更前の認証方式 </summary>
        public static readonly string VIEWSTATE_CURRENT_AUTHTYPE = "ViewState_CurrentAuthType";
        #endregion
        #endregion

        #region 列挙体
        #region 認証方式列挙型
        /// <summary>
        /// 認証方式列挙型
        /// </summary>
        public enum WLS_AUTHTYPE_INDEX
        {
            /// <summary>NTLM認証方式を表すID</summary>
            NTLM,
            /// <summary>SDL認証方式を表すID</summary>
            SDL,
            /// <summary>DA認証方式を表すID</summary>
            DA,
            /// <summary>Basic認証方式を表すID</summary>
            Basic
        }
        #endregion
        #endregion
    }
}
