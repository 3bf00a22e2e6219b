/*
 * Holds the module code passed first to every exception the SSPI wrapper throws.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.SspiInterface
{
	class ModuleErrId
	{
		// 0x93200000
		public static uint SspiInterface = 2468347904;
	}
}
