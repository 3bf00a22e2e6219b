/*
 * Holds the base code that ApiCode combines with per-step values.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.SspiInterface
{
	class ClassId
	{
		private ClassId(){}

		//0x00004000
		public static readonly uint SSPIClientWrapper = 0x4000;
	}
}
