namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions
{
	/// <summary>
	/// 例外を投げた原因の列挙体です。
	/// </summary>
	public enum Reasons
	{
		/// <summary>
		/// 不正なキータイプです。
		/// </summary>
		InvalidKeyType,

		/// <summary>
		/// 不明なキーです。
		/// </summary>
		UnknownKey,

		/// <summary>
		/// 不正な値の型です。
		/// </summary>
		InvalidValueType,

		/// <summary>
		/// 不明な列挙値です。
		/// </summary>
		UnknownEnumItem,

		/// <summary>
		/// 下限値割れです。
		/// </summary>
		UnderMinSize,

		/// <summary>
		/// 上限値オーバーです。
		/// </summary>
		OverMaxSize,

		/// <summary>
		/// 扱えない文字列です。
		/// </summary>
		InvalidCharacter,

		/// <summary>
		/// 無効な書式の文字列です。
		/// </summary>
		InvalidFormat,
	}
}
