/*
 * Holds the names and limits used by the device authentication grid, in which each device row
 * takes a password, can run an authentication test and shows a result. The COLUMN and ErrorType
 * enums give column positions and error kinds. The fields give control IDs, the password limits
 * and pattern, a command name, and Session and ViewState keys. Most fields are static readonly,
 * but BATCH_ERROR_PASSWORD, HTML_ATTRIBUTES_VALUE and ERROR_TABLE_COLUMN_NAME are const.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
	/// <summary>
	/// Constants_AuthDevice の概要の説明です。
	/// </summary>
	public sealed class Constants_AuthDevice
	{
		#region enum

		/// <summary>
		/// Values run from DeviceId 0 to IPV6Address_Sort 9 in declaration order. The same names
		/// carry other values in Constants_AuthDeviceListCtrl.COLUMN, where IPAddress is 4 rather
		/// than 3.
		/// </summary>
		public enum COLUMN
		{
            DeviceId = 0,
			Check,
            DeviceName,
			IPAddress, 
            IPV6Address,
			Password,
            TestAuthentication,
			AuthResult,
            IPAddress_Sort,
            IPV6Address_Sort,
		}

	    /// <summary>
	    /// Two error kinds, 0 and 1. PASSWORD_REGEX_ERROR and PASSWORD_INVALID are aliases of them,
	    /// so each value has two names.
	    /// </summary>
	    public enum ErrorType
	    {
	        isPasswordRegexError,
	        isPasswordDeleteError,
	        // The pages name these columns, types and results in their own words too.
	        PASSWORD_REGEX_ERROR = isPasswordRegexError,
	        PASSWORD_INVALID = isPasswordDeleteError
	    }

        #endregion

		#region 定数
		
        //Grid内共通要素
        public static readonly string CONTROL_ITEM_LABEL_ID = "asp_lblDeviceId";            //DeviceID
        public static readonly string CONTROL_ITEM_LABEL_NAME = "asp_lblDeviceName";            //DeviceName

        public static readonly string CONTROL_ITEM_CHECKBOX_ID_CHECK = "asp_chbSelect";            //Check
        public static readonly string CONTROL_HEADER_LINKBUTTON_ID_NAME = "asp_lnbName";            //DeviceName(Header)
        public static readonly string CONTROL_HEADER_LINKBUTTON_ID_IPADDRESS = "asp_lnbIP";            //IpAddress(Headr)
        public static readonly string CONTROL_HEADER_LINKBUTTON_ID_IPV6ADDRESS = "asp_lnbIPV6";          //IPV6Address(Headr)
        public static readonly string CONTROL_HEADER_LINKBUTTON_ID_AUTHRESULT = "asp_lnbResult";        //TestAuthentication(Header)
        public static readonly string CONTROL_HEADER_LABEL_ID_PASSWORD = "asp_lblPass";            //認証情報(認証情報入力グリッド)

        public static readonly string CONTROL_ITEM_LINKBUTTON_ID_TESTAUTH = "asp_lnbTestAuthentication";       //認証テスト実行

        public static readonly string CONTROL_ITEM_TEXTBOX_ID_PASSWORD = "asp_txtPassword";                       //認証情報入力
        public static readonly string CONTROL_ITEM_LABEL_ID_PASSWORD_ERROR = "asp_lblPasswordError";       //正規表現エラー表示
        public static readonly string CONTROL_ITEM_LABEL_ID_AUTHRESULT = "asp_lblAuthResult";             //認証結果

        //Gridではない共通のID名

        public static readonly int MAXLENGTH_PASSWORD = 256;                                        //パスワードの最大文字数
        /// <summary>
        /// Together with MAXLENGTH_PASSWORD above, the length bounds are 8 and 256 characters.
        /// </summary>
        public static readonly int MINLENGTH_PASSWORD = 8;                                          //パスワードの最小文字数
        /// <summary>
        /// Matches any single character outside the range from space to tilde. For example, "pass
        /// word" has no match, while "pässword" matches at ä.
        /// </summary>
        public static readonly string REGEX_PASSWORD = "[^ -~]";                                             //パスワードの正規表現
        public static readonly string FAILER_CSS = "Attention";                                         //認証テスト失敗時の文字色表示＜共有はしない＞

        public static readonly string COMMAND_NAME_TESTAUTHENTICATION = "TestAuthentication";       //認証テスト実行ボタンへのコマンド名

        /// <summary>
        /// These three fields are const, so their values are compiled into any code that uses them
        /// and can appear in case labels, unlike the static readonly fields around them.
        /// </summary>
        public const string BATCH_ERROR_PASSWORD = "AuthDevice_BatchErrorPassword";
        public const string HTML_ATTRIBUTES_VALUE = "value";
        public const string ERROR_TABLE_COLUMN_NAME = "Summary";

        #region セッションKeys
        public static readonly string PAGE_SESSION_KEY = "SessionKey_DamAuthDevice";                        //Sessionキー<本クラスボタンクリック時の追加>
        /// <summary>
        /// Same text as Constants_AuthDeviceListCtrl.PAGE_SESSION_KEY_RESULTTABLE, so both fields
        /// name one Session entry.
        /// </summary>
        public static readonly string SESSION_RESULTTABLE = "SessionKey_ResultTable";                        //Sessionキー<認証テストの結果格納用>(結果画面で使用する)
        public static readonly string SESSION_INPUT_PASSWORD_TABLE = "SessionKey_InputPasswordTable";       //Sessionキー<デバイス認証情報変更タスク用 認証情報格納用Table>(UI上のパスワードは5個を保持（画面保持用）)
        public static readonly string SESSION_SELECTED_DEVICE_LIST = "SessionKey_SelectedDeviceList";      //Sessionキー<デバイス認証情報変更タスク用 ターゲットデバイスリスト>(botの引数に手渡し用)
        #endregion

        #region ViewState
        public static readonly string VIEWSTATE_INPUT_PASSWORD = "viewstate_input_password";        //5個の認証情報保持テーブル
        public static readonly string VIEWSTATE_ERROR_HASHTABLE = "viewstate_ErrorHashTable";        //Hashtable<パスワードの正規表現エラー用> KEY<DeviceId>、 値<string>:エラー表示メッセージ
        public static readonly string VIEWSTATE_GRIDVIEW_ERROR_HASHTABLE = "viewstate_GridViewErrorHashTable";        //Hashtable<認証情報入力用のグリッドの正規表現エラー判定用> KEY<GridRowIndex>、 値<DataTableの行数(DataRow)>
        #endregion


        #endregion
		/// <summary>
		/// Private constructor placed after the constants. Because the class is also sealed, no
		/// code outside it can create it or derive from it.
		/// </summary>
		private Constants_AuthDevice()
		{
		}
	}
}
