namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions
{
	/// <summary>
	/// バージョン情報
	/// </summary>
	public enum ExecuteMigrateVersion
	{
		///<summary>
		///V1.1.0
		///</summary>
		v110,

		///<summary>
		///V2.0.0
		///</summary>
		v200,

		///<summary>
		///V2.0.1
		///</summary>
		v201,

		///<summary>
		///V2.0.2
		///</summary>
		v202,

		///<summary>
		///V2.0.3
		///</summary>
		v203,

		///<summary>
		///V2.0.4
		///</summary>
		v204,

		///<summary>
		///V1.0.0
		///</summary>
		Version100,
	}
}
