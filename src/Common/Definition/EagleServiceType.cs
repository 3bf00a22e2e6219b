/*
 * Service-type bit flags: each member has its own bit, so Configuration | Log gives 0x06.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
	/// <summary>
	/// サービスタイプの定義クラスです。
	/// </summary>
	public enum EagleServiceType
	{
		None = 0x00,
		UserPreferences = 0x01,
		Configuration = 0x02,
		Log = 0x04,
		AccountRepository = 0x08
	}
}
