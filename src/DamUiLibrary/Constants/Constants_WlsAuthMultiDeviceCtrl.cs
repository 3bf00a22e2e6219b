namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
	/// <summary>
	/// デバイス認証ユーザーコントロールの定数定義クラス
	/// </summary>
	public sealed class Constants_WlsAuthMultiDeviceCtrl
	{
		private Constants_WlsAuthMultiDeviceCtrl(){
		}

		/// <summary>
		/// HTMLコンロトールのAttributesプロパティに指定する値プロパティの名前
		/// </summary>
		public static readonly string HTML_ATTRIBUTES_VALUE = "value";

		/// <summary>
		/// 失敗時のCSSクラス名
		/// </summary>
		public static readonly string FAILER_CSS = "Attention";

		/// <summary>
		/// デバイス名を並び替えるリンクボタン用 IDの定数
		/// </summary>
		public static readonly string asp_lnbDeviceNameHeaer = "asp_lnbDeviceNameHeaer";

		/// <summary>
		/// ドメインアドレス並び替えリンクボタン用 IDの定数
		/// </summary>
		public static readonly string asp_lnbIPAddressHeader = "asp_lnbIPAddressHeader";

		/// <summary>
		/// IPv6アドレス並び替えリンクボタン用 IDの定数
		/// </summary>
		public static readonly string asp_lnbIPv6AddressHeader = "asp_lnbIPv6AddressHeader";


		/// <summary>
		/// ドメイン認証管理情報ネットドメイン情報を取得するTextBox IDの定数
		/// </summary>
		public static readonly string asp_lblDomainAuthNetBiosNameHeader = "asp_lblDomainAuthNetBiosNameHeader";

		/// <summary>
		/// ドメイン認証管理情報ユーザーアカウント情報取得するTextBoxIDの定数
		/// </summary>
		public static readonly string asp_lblDomainAuthAccountHeader = "asp_lblDomainAuthAccountHeader";

		/// <summary>
		/// ドメイン認証管理情報パスワード情報を取得するTextBox IDの定数
		/// </summary>
		public static readonly string asp_lblDomainAuthPasswordHeader = "asp_lblDomainAuthPasswordHeader";

		/// <summary>
		/// ローカル認証管理情報ユーザーアカウント情報を取得するTextBox IDの定数
		/// </summary>
		public static readonly string asp_lblLocalAuthAccountHeader = "asp_lblLocalAuthAccountHeader";

		/// <summary>
		/// ローカル認証管理情報パスワード情報を取得するTextBox IDの定数
		/// </summary>
		public static readonly string asp_lblLocalAuthPasswordHeader = "asp_lblLocalAuthPasswordHeader";

		/// <summary>
		/// 認証管理情報ユーザーDAアカウント情報を取得するTextBox IDの定数
		/// </summary>
		public static readonly string asp_lblDAAuthAccountHeader = "asp_lblDAAuthAccountHeader";

		/// <summary>
		/// 認証管理情報ユーザーDAパスワード情報を取得するTextBox IDの定数
		/// </summary>
		public static readonly string asp_lblDAAuthPasswordHeader = "asp_lblDAAuthPasswordHeader";

		/// <summary>
		/// Basic認証ドメイン情報ネットドメイン情報を取得するTextBox IDの定数
		/// </summary>
		public static readonly string asp_lblBasicAuthDomainNameHeader = "asp_lblBasicAuthDomainNameHeader";

		/// <summary>
		/// Basic認証ドメイン情報ユーザーアカウント情報ネットドメイン情報を取得するTextBox IDの定数
		/// </summary>
		public static readonly string asp_lblBasicAuthAccountHeader = "asp_lblBasicAuthAccountHeader";

		/// <summary>
		/// Basic認証ドメイン情報パスワード情報を取得するTextBox IDの定数
		/// </summary>
		public static readonly string asp_lblBasicAuthPasswordHeader = "asp_lblBasicAuthPasswordHeader";

		/// <summary>
		/// 認証テスト結果並び替えリンクボタン用 IDの定数
		/// </summary>
		public static readonly string asp_lnbResultHeader = "asp_lnbResultHeader";


		/// <summary>
		/// 行によって値がかわる項目のため、ListViewのテンプレートで定義したコントロールと同一名称の定数をつくる
		/// チェックボタン
		/// </summary>
		public static readonly string asp_chbButton = "asp_chbButton";

		/// <summary>
		/// デバイス画像
		/// </summary>
		public static readonly string asp_imgDeviceImage = "asp_imgDeviceImage";

		/// <summary>
		/// デバイス名
		/// </summary>
		public static readonly string asp_lblDeviceName = "asp_lblDeviceName";

		/// <summary>
		/// ドメインアドレス
		/// </summary>
		public static readonly string asp_lblIPAddress = "asp_lblIPAddress";

		/// <summary>
		/// ドメインアドレス 表示順(数値)　ソート用
		/// </summary>
		public static readonly string asp_lblIPAddress_Sort = "asp_lblIPAddress_Sort";

		/// <summary>
		/// IPv6アドレス
		/// </summary>
		public static readonly string asp_lblIPv6Address = "asp_lblIPv6Address";

		/// <summary>
		/// IPv6アドレス 表示順(数値)　ソート用
		/// </summary>
		public static readonly string asp_lblIPv6Address_Sort = "asp_lblIPv6Address_Sort";
		
		/// <summary>
		/// ドメイン認証管理情報ネットドメイン入力テキストボックス
		/// </summary>
		public static readonly string asp_txtDomainAuthNetBiosName = "asp_txtDomainAuthNetBiosName";

		/// <summary>
		/// ドメイン認証管理情報ネットドメイン入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lblDomainAuthNetBiosNameError = "asp_lblDomainAuthNetBiosNameError";

		/// <summary>
		/// ドメイン認証管理情報ユーザーアカウント入力テキストボックス
		/// </summary>
		public static readonly string asp_txtDomainAuthAccount = "asp_txtDomainAuthAccount";

		/// <summary>
		/// ドメイン認証管理情報ユーザーアカウント入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lblDomainAuthAccountError = "asp_lblDomainAuthAccountError";

		/// <summary>
		/// ドメイン認証管理情報パスワード入力用テキストボックス
		/// </summary>
		public static readonly string asp_txtDomainAuthPassword = "asp_txtDomainAuthPassword";

		/// <summary>
		/// ドメイン認証管理情報パスワード入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lblDomainAuthPasswordError = "asp_lblDomainAuthPasswordError";

		/// <summary>
		/// ローカル認証管理情報ユーザーアカウント情報入力用テキストボックス
		/// </summary>
		public static readonly string asp_txtLocalAuthAccount = "asp_txtLocalAuthAccount";

		/// <summary>
		/// ローカル認証管理情報ユーザーアカウント情報入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lbLocalAuthAccountError = "asp_lbLocalAuthAccountError";

		/// <summary>
		/// ローカル認証管理情報パスワード入力用テキストボックス
		/// </summary>
		public static readonly string asp_txtLocalAuthPassword = "asp_txtLocalAuthPassword";

		/// <summary>
		/// ローカル認証管理情報パスワード入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lblLocalAuthPasswordError = "asp_lblLocalAuthPasswordError";

		/// <summary>
		/// 認証管理情報ユーザーDAアカウント情報入力用テキストボックス
		/// </summary>
		public static readonly string asp_txtDAAuthAccount = "asp_txtDAAuthAccount";

		/// <summary>
		/// 認証管理情報ユーザーDAアカウント情報入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lblDAAuthAccountError = "asp_lblDAAuthAccountError";

		/// <summary>
		/// 認証管理情報ユーザーDAパスワード情報入力用テキストボックス
		/// </summary>
		public static readonly string asp_txtDAAuthPassword = "asp_txtDAAuthPassword";

		/// <summary>
		/// 認証管理情報ユーザーDAパスワード情報入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lblDAAuthPasswordError = "asp_lblDAAuthPasswordError";

		/// <summary>
		/// Basic認証ドメイン情報ネットドメイン入力テキストボックス
		/// </summary>
		public static readonly string asp_txtBasicAuthDomainName = "asp_txtBasicAuthDomainName";

		/// <summary>
		/// Basic認証ドメイン情報ネットドメイン入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lblBasicAuthDomainNameError = "asp_lblBasicAuthDomainNameError";

		/// <summary>
		/// Basic認証ドメイン情報ユーザーアカウント入力テキストボックス
		/// </summary>
		public static readonly string asp_txtBasicAuthAccount = "asp_txtBasicAuthAccount";

		/// <summary>
		/// Basic認証ドメイン情報ユーザーアカウント入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lblBasicAuthAccountError = "asp_lblBasicAuthAccountError";

		/// <summary>
		/// Basic認証ドメイン情報パスワード入力用テキストボックス
		/// </summary>
		public static readonly string asp_txtBasicAuthPassword = "asp_txtBasicAuthPassword";

		/// <summary>
		/// Basic認証ドメイン情報パスワード入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lblBasicAuthPasswordError = "asp_lblBasicAuthPasswordError";

		/// <summary>
		/// 認証テスト実行用リンクボタン
		/// </summary>
		public static readonly string asp_lnbTestAuthentication = "asp_lnbTestAuthentication";

		/// <summary>
		/// 認証テスト結果情報取得・表示用ラベル
		/// </summary>
		public static readonly string asp_lblAuthResult = "asp_lblAuthResult";

		/// <summary>
		/// 認証テスト結果情報取得・表示用ラベル 表示順(数値)　ソート用
		/// </summary>
		public static readonly string asp_lblAuthResultSort = "asp_lblAuthResultSort";





		/// <summary>
		/// デバイスID ：　認証テスト結果とデバイスIDを紐づける
		/// ※hiddenフィールドに使う　テンプレートで定義したコントロールと同一名称の定数
		/// </summary>
		public static readonly string asp_lblDeviceID = "asp_lblDeviceID";



		/// <summary>
		/// エラーメッセージ表示用テーブル用の"ErrorMessage"で使用するカラムのキー
		/// </summary>
		public static readonly string COLUMN_VALIDATION_ERRORMESSAGE = "ErrorMessage";



		/// <summary>
		/// ViewState情報　表示カラムリスト
		/// </summary>
		public static readonly string VIEWSTATE_VISIBLECOLUMNLIST = "viewstate_VisibleColumnList";

		/// <summary>
		/// ViewStateのキーの定数。ウィジェットボタンリストを使用
		/// </summary>
		public static readonly string VIEWSTATE_TOOLBAR_ITEM_LIST = "viewstate_ToolbarItemList";

		/// <summary>
		/// ViewState情報 入力認証管理情報
		/// </summary>
		public static readonly string VIEWSTATE_INPUTDEVICEAUTHENTICATION = "viewstate_InputDeviceAuthentication";

		/// <summary>
		/// ViewState情報 認証管理情報を入力したテーブルの値
		/// </summary>
		public static readonly string VIEWSTATE_DEVICEAUTHENTICATIONTABLE = "viewstate_DeviceAuthenticationTable";

		/// <summary>
		/// ViewState情報 選択デバイスリスト
		/// </summary>
		public static readonly string VIEWSTATE_SELECTDEVICELIST = "viewstate_SelectDeviceList";

        /// <summary>
        /// エラータイプのテーブルがViewStateで保存してある場合
        /// </summary>
        public static readonly string VIEWSTATE_ERRORTYPETABLE = "viewstate_ErrorTypeTable";

		/// <summary>
		/// デバイスエラータイプリストViewStateキー
		/// </summary>
		public static readonly string VIEWSTATE_COLLECTIONERRORTYPELIST = "viewstate_CollectionErrorTypeList";

		/// <summary>
		/// 現在の認証タイプViewStateキー
		/// </summary>
		public static readonly string VIEWSTATE_CURRENTAUTHTYPE = "viewstate_CurrentAuthType";

        /// <summary>
        /// 認証タイプのチェックならば、trueにする
        /// 認証テストでどのエラータイプが選択されているか、チェックするために使用
        /// </summary>
        public static readonly string VIEWSTATE_UNSELECTAUTHTYPEERRORFLAG = "viewstate_UnselectAuthTypeErrorFlag";





		/// <summary>
		/// セッションのキーの定数。
		/// デバイス認証ユーザーコントロール
		/// </summary>
		public static readonly string PAGE_SESSION_KEY = "Constants_WlsAuthMultiDeviceCtrl";

		/// <summary>
		/// 認証テスト結果テーブルをセッションに保存しておくためのセッションキー
		/// </summary>
		public static readonly string SESSION_KEY_RESULTTABLE = "Session_AuthResultList";


		/// <summary>
		/// 認証テストボタン タグ：id
		/// </summary>
		public static readonly string Command_TestAuth = "TestAuthentication";



		/// <summary>
		/// 認証テストの結果を取得するにあたり、認証テスト結果ラベルを判定するために使用
		/// </summary>
		public enum Result
		{
			/// <summary>
			/// 成功
			/// </summary>
			Success,

			/// <summary>
			/// 失敗
			/// </summary>
			Failure,

			/// <summary>
			/// タイムアウト
			/// </summary>
			Timeout,

			/// <summary>
			/// 結果なし
			/// </summary>
			NoData,

			/// <summary>
			/// ログイン失敗（失敗と同じ値）
			/// </summary>
			LoginFailer = Failure,

			/// <summary>
			/// 通信失敗（タイムアウトと同じ値）
			/// </summary>
			CommFailer = Timeout
		}

		/// <summary>
		/// ウィジェットのボタン起動条件
		/// </summary>
		public enum ToolbarItemType
		{
			/// <summary>
			/// すべて選択
			/// </summary>
			SelectAll,
			/// <summary>
			/// 選択解除
			/// </summary>
			ClearAll,
			/// <summary>
			/// 区切り線
			/// </summary>
			Separator,
			// The pages name these columns, types and results in their own words too.
			CheckInPlaceSettings,
			ClearError
		}

		/// <summary>
		/// ListViewでチェックボタンがチェックされているデータを求める場合、
		/// リストビューのテンプレートで定義しているコントロールと同じだと、
		/// チェックボタン以外でもとってきてしまい誤作動を起こすため、
		/// 定数を作成することにする。
		/// </summary>
		public enum dt_DeviceColumn
		{
			/// <summary>
			/// チェックボックス
			/// </summary>
			CheckBox,

			/// <summary>
			///デバイス名
			/// </summary>
			DeviceName,

			/// <summary>
			/// IPアドレス
			/// </summary>
			IPAddress,
			
			/// <summary>
			/// IPv6アドレス
			/// </summary>
			IPv6Address,

			/// <summary>
			/// ドメイン認証管理情報ネットドメイン入力テキストボックス
			/// </summary>
			DomainAuthNetBios,

			/// <summary>
			/// ドメイン認証管理情報ユーザーアカウント入力テキストボックス
			/// </summary>
			DomainAuthAccount,

			/// <summary>
			/// ドメイン認証管理情報パスワード入力用テキストボックス
			/// </summary>
			DomainAuthPassword,

			/// <summary>
			/// ローカル認証管理情報ユーザーアカウント情報入力用テキストボックス
			/// </summary>
			LocalAuthAccount,

			/// <summary>
			/// ローカル認証管理情報パスワード入力用テキストボックス
			/// </summary>
			LocalAuthPassword,

			/// <summary>
			/// 認証管理情報ユーザーDAアカウント情報入力用テキストボックス
			/// </summary>
			DaAuthAccount,

			/// <summary>
			/// 認証管理情報ユーザーDAパスワード情報入力用テキストボックス
			/// </summary>
			DaAuthPassword,

			/// <summary>
			/// Basic認証ドメイン情報ネットドメイン入力テキストボックス
			/// </summary>
			BasicAuthDomain,

			/// <summary>
			/// Basic認証ドメイン情報ユーザーアカウント入力テキストボックス
			/// </summary>
			BasicAuthAccount,

			/// <summary>
			/// Basic認証ドメイン情報パスワード入力用テキストボックス
			/// </summary>
			BasicAuthPassword,

			/// <summary>
			/// 認証テストボタン
			/// </summary>
			TestAuth,

			/// <summary>
			/// 認証テスト結果情報取得・表示用ラベル
			/// </summary>
			AuthResult,
			// The pages name these columns, types and results in their own words too.
			Visible,
			ModelName,
			AuthType,
			AuthInfo,
			Check = CheckBox,
			PrimaryIpAddress = IPAddress,
			DomainNameNtlm = DomainAuthNetBios,
			AccountNameNtlm = DomainAuthAccount,
			PasswordNtlm = DomainAuthPassword,
			AccountNameSdl = LocalAuthAccount,
			PasswordSdl = LocalAuthPassword,
			AccountNameDa = DaAuthAccount,
			PasswordDa = DaAuthPassword,
			DomainNameBasic = BasicAuthDomain,
			AccountNameBasic = BasicAuthAccount,
			PasswordBasic = BasicAuthPassword,
			TestAuthentication = TestAuth,
			Result = AuthResult
		}
	}
}
