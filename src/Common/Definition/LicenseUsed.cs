namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
	/// <summary>
	/// ライセンスの使用状態定義クラス
	/// </summary>
	public enum LicenseUsed
	{
		/// <summary>
		/// 未使用
		/// </summary>
		NotUse = 0,
		/// <summary>
		/// 使用済み
		/// </summary>
		Used = 1,
		/// <summary>
		/// 一部使用済み
		/// </summary>
		PartUsed = 2,
		/// <summary>
		/// 全ライセンスの取得時使用
		/// </summary>
		All = 9
	}
}
