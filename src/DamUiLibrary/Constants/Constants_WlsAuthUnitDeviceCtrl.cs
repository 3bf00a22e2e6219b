namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants
{
	/// <summary>
	/// デバイス認証ユーザーコントロールの定数定義クラス
	/// </summary>
	public sealed class Constants_WlsAuthUnitDeviceCtrl
	{
		/// <summary>
		/// The private constructor keeps this holder of constants from being instantiated. It is
		/// the single-device counterpart of Constants_WlsAuthMultiDeviceCtrl. Many of its values
		/// are identical, including the error label IDs, the result label, asp_lblDeviceID,
		/// Command_TestAuth and FAILER_CSS, so the two controls can share template markup. It has
		/// no sort, checkbox or column constants because only one device is shown. That device is
		/// kept under VIEWSTATE_SELECTDEVICE and its single test result under SESSION_KEY_RESULT,
		/// where the multi-device class keeps a list and a table. Its Result enum repeats the
		/// multi-device one member for member, but the two are separate types, so a value has to be
		/// converted by name or by integer when moved between them. Keep their member order
		/// identical if code relies on the integer values. PAGE_SESSION_KEY is the class name,
		/// which keeps it apart from the multi-device session key.
		/// </summary>
		private Constants_WlsAuthUnitDeviceCtrl()
		{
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
		/// 認証テスト結果並び替えリンクボタン用 IDの定数
		/// </summary>
		public static readonly string asp_lnbResultHeader = "asp_lnbResultHeader";


		/// <summary>
		/// ドメイン認証管理情報ネットドメイン入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lblDomainAuthNetBiosNameError = "asp_lblDomainAuthNetBiosNameError";

		/// <summary>
		/// ドメイン認証管理情報ユーザーアカウント入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lblDomainAuthAccountError = "asp_lblDomainAuthAccountError";

		/// <summary>
		/// ドメイン認証管理情報パスワード入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lblDomainAuthPasswordError = "asp_lblDomainAuthPasswordError";
		
		/// <summary>
		/// ローカル認証管理情報ユーザーアカウント情報入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lbLocalAuthAccountError = "asp_lbLocalAuthAccountError";

		/// <summary>
		/// ローカル認証管理情報パスワード入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lblLocalAuthPasswordError = "asp_lblLocalAuthPasswordError";

		/// <summary>
		/// 認証管理情報ユーザーDAアカウント情報入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lblDAAuthAccountError = "asp_lblDAAuthAccountError";

		/// <summary>
		/// 認証管理情報ユーザーDAパスワード情報入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lblDAAuthPasswordError = "asp_lblDAAuthPasswordError";

		/// <summary>
		/// Basic認証ドメイン情報ネットドメイン入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lblBasicAuthDomainNameError = "asp_lblBasicAuthDomainNameError";

		/// <summary>
		/// Basic認証ドメイン情報ユーザーアカウント入力チェックメッセージ格納ラベル
		/// </summary>
		public static readonly string asp_lblBasicAuthAccountError = "asp_lblBasicAuthAccountError";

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
		/// デバイスID ：　認証テスト結果とデバイスIDを紐づける
		/// ※hiddenフィールドに使う　テンプレートで定義したコントロールと同一名称の定数
		/// </summary>
		public static readonly string asp_lblDeviceID = "asp_lblDeviceID";



		/// <summary>
		/// エラーメッセージ表示用テーブル用の"ErrorMessage"で使用するカラムのキー
		/// </summary>
		public static readonly string COLUMN_VALIDATION_ERRORMESSAGE = "ErrorMessage";

		/// <summary>
		/// ViewState情報 入力認証管理情報
		/// </summary>
		public static readonly string VIEWSTATE_INPUTDEVICEAUTHENTICATION = "viewstate_InputDeviceAuthentication";

		/// <summary>
		/// デバイス情報
		/// </summary>
		public static readonly string VIEWSTATE_SELECTDEVICE = "viewstate_SelectDevice";

		/// <summary>
		/// デバイスエラータイプリストのViewStateキー
		/// </summary>
		public static readonly string VIEWSTATE_ERRORTYPELIST = "viewstate_ErrorTypeList";

		/// <summary>
		/// 現在の認証タイプViewStateキー
		/// </summary>
		public static readonly string VIEWSTATE_CURRENTAUTHTYPE = "viewstate_CurrentAuthType";


		
		

		

		/// <summary>
		/// セッションのキーの定数。
		/// デバイス認証ユーザーコントロール
		/// </summary>
		public static readonly string PAGE_SESSION_KEY = "Constants_WlsAuthUnitDeviceCtrl";

		/// <summary>
		/// 認証テスト結果をセッションに保存しておくためのセッションキー
		/// </summary>
		public static readonly string SESSION_KEY_RESULT = "Session_AuthResult";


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
			NoData
		}


	}
}
