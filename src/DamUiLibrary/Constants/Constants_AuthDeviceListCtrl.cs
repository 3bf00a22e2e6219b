/*
 * Holds the names used by the device list grid on the authentication screens. The COLUMN enum
 * gives column positions and the Result enum gives test outcomes. The fields give control IDs for
 * row items and for headers in both label and link-button form, Session keys, property-name keys
 * and two command names. Every member is static, and the private constructor prevents creating the
 * sealed class.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
    /// <summary>
    /// デバイス認証機能デバイスリスト用の定数クラス
    /// </summary>
    public sealed class Constants_AuthDeviceListCtrl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Constants_AuthDeviceListCtrl() { }

        #region enum

        /// <summary>
        /// Values run from DeviceId 0 to AuthResult 8. Unlike Constants_AuthDevice.COLUMN, this
        /// enum has no sort or password members, and ApplicationDetail, Location and AuthType take
        /// positions 3, 5 and 6.
        /// </summary>
        public enum COLUMN
        {
            DeviceId,
            Check,
            DeviceName,
            ApplicationDetail,
            IPAddress,
            Location,
            AuthType,
            TestAuthentication,
            AuthResult
        }

        /// <summary>
        /// Success is 0, Failure 1, Timeout 2 and NoData 3. Each has one alias below, and
        /// AuthenticationSucceeded is 0 as well.
        /// </summary>
        public enum Result
        {
            Success = 0,    //成功
            Failure,        //失敗
            Timeout,        //タイムアウト
            NoData,          //データ無し
            // The pages name these columns, types and results in their own words too.
            AuthenticationSucceeded = Success,
            AuthenticationFaild = Failure,
            CouldNotConnect = Timeout,
            Undetermined = NoData
        }

        #endregion

        #region 定数
        
        #region Grid項目systemID

        //▼共通・詳細ボタン以外

            //共通
            public static readonly string CONTROL_ITEM_LABEL_ID = "asp_lblDeviceId";            //デバイスID

            /// <summary>
            /// This ID and CONTROL_ITEM_LABEL_ID above share their text with the fields of the same
            /// names in Constants_AuthDevice, so a row control found with one class's ID is found
            /// with the other's too.
            /// </summary>
            public static readonly string CONTROL_ITEM_CHECKBOX_ID_CHECK = "asp_chbSelect";            //チェック

            public static readonly string CONTROL_ITEM_IMAGE_ID_DEVIMAGE = "asp_imgDeviceImage";            //デバイス画像

            /// <summary>
            /// Same text as Constants_AuthDevice.CONTROL_ITEM_LABEL_NAME.
            /// </summary>
            public static readonly string CONTROL_ITEM_LABEL_ID_DEVICENAME = "asp_lblDeviceName";       //デバイス名

            public static readonly string CONTROL_ITEM_LINKBUTTON_ID_APPLICATION = "asp_lnbApplicationDetail";       //アプリケーション詳細

            public static readonly string CONTROL_ITEM_LABEL_ID_IPADDRESS = "asp_lblIPAddress";         //IPアドレス

            public static readonly string CONTROL_ITEM_LABEL_ID_LOCATION = "asp_lblLocation";           //設置場所

            public static readonly string CONTROL_ITEM_LABEL_ID_AUTHTYPE = "asp_lblAuthType";           //認証情報

            /// <summary>
            /// Same text as Constants_AuthDevice.CONTROL_ITEM_LINKBUTTON_ID_TESTAUTH.
            /// CONTROL_ITEM_LABEL_ID_AUTHRESULT below also equals the field of the same name there.
            /// </summary>
            public static readonly string CONTROL_ITEM_LINKBUTTON_ID_TESTAUTH = "asp_lnbTestAuthentication";        //認証テスト

            public static readonly string CONTROL_ITEM_LABEL_ID_AUTHRESULT = "asp_lblAuthResult";           //認証結果


        //▼ヘッダーItem

            public static readonly string CONTROL_HEADER_LABEL_ID_NAME = "asp_lblNameHeader";           //デバイス名ヘッダー

            public static readonly string CONTROL_HEADER_LABEL_ID_IPADDRESS  = "asp_lblIPAddressHeader";       //IPアドレスヘッダー

            public static readonly string CONTROL_HEADER_LABEL_ID_LOCATION = "asp_lblLocationHeader";         //設置場所ヘッダー

            public static readonly string CONTROL_HEADER_LABEL_ID_AUTHTYPE = "asp_lblAuthTypeHeader";           //認証情報ヘッダー

            public static readonly string CONTROL_HEADER_LABEL_ID_RESULT = "asp_lblResultHeader";            //認証結果ヘッダー


        //▼ヘッダーItem (LincButtonの時のID名)

            public static readonly string CONTROL_HEADER_LINKBUTTON_ID_NAME = "asp_lnbNameHeader";       //デバイス名ヘッダー

            /// <summary>
            /// Each link-button header ID uses the same stem as its label counterpart above, with
            /// asp_lnb in place of asp_lbl. For example, asp_lblNameHeader pairs with
            /// asp_lnbNameHeader.
            /// </summary>
            public static readonly string CONTROL_HEADER_LINKBUTTON_ID_IPADDRESS = "asp_lnbIPAddressHeader";           //IPアドレスヘッダー

            public static readonly string CONTROL_HEADER_LINKBUTTON_ID_LOCATION = "asp_lnbLocationHeader";         //設置場所ヘッダー

            public static readonly string CONTROL_HEADER_LINKBUTTON_ID_AUTHTYPE = "asp_lnbAuthTypeHeader";           //認証情報ヘッダー

            public static readonly string CONTROL_HEADER_LINKBUTTON_ID_AUTHRESULT = "asp_lnbResultHeader";            //認証結果ヘッダー



        //▼セッションKEY(ソートの前回状態を保存するためのセッションKEY)

            public static readonly string PAGE_SESSION_KEY = "SessionKey_DamAuthDeviceList";
            public static readonly string PAGE_SESSION_KEY_PASSWORDTABLE = "SessionKey_PasswordTable";        //認証情報保持用テーブル
            /// <summary>
            /// Same text as Constants_AuthDevice.SESSION_RESULTTABLE, so both fields name one
            /// Session entry.
            /// </summary>
            public static readonly string PAGE_SESSION_KEY_RESULTTABLE = "SessionKey_ResultTable";            //認証結果保持用テーブル

        #endregion

        #region 設定情報取得用ID名

        //▼ユーザーコントロールに手渡すプロパティ名

            public static readonly string VIEWSTATE_DISVISIBLECOLUMNLIST = "ViewState_DisVisibleColumnList";           //表示項目判定

            public static readonly string VIEWSTATE_TOOLBARITEMLIST = "ViewState_ToolBarItemList";           //表示ボタン判定

        #endregion

        #region コマンド名

            public static readonly string COMMAND_NAME_APPLICATIONDETAIL = "ApplicationDetail";            //アプリケーション詳細リンククリック

            /// <summary>
            /// Same command name text as Constants_AuthDevice.COMMAND_NAME_TESTAUTHENTICATION.
            /// </summary>
            public static readonly string COMMAND_NAME_TESTAUTHENTICATION = "TestAuthentication";       //認証テスト実行ボタンへのコマンド名

        #endregion

        #endregion
    }
}
