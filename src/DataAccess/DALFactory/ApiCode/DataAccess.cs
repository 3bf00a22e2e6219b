/*
 * Holds the API code that DataAccess.CreateObject puts on the exceptions it throws.
 */
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.DALFactory;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.DALFactory.ApiCode
{
	public sealed class DataAccess
	{
		private DataAccess(){}

		/// <summary>
		/// ClassId.DataAccess is 0x100, so this OR gives 0x100.
		/// </summary>
		public static readonly uint CreateObject	= ClassId.DataAccess | 0x00000100;
	}

}
