/*
 * Gives each step of the SSPI wrapper its own numeric code, built by OR-ing a step value into the
 * class base from ClassId. The exceptions thrown at that step carry this code.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.SspiInterface.ApiCode
{
	class SSPIClientWrapper
	{
		private SSPIClientWrapper(){ }
		// 0x00004100
		public static readonly uint Constructor = ClassId.SSPIClientWrapper | 0x100;
		// 0x00004200
		public static readonly uint Authenticate = ClassId.SSPIClientWrapper | 0x200;
		// 0x00004300
		public static readonly uint initNTLM = ClassId.SSPIClientWrapper | 0x300;
		// 0x00004400
		public static readonly uint createClientInitNTLMSession = ClassId.SSPIClientWrapper | 0x400;
		// 0x00004500
		public static readonly uint createClientProcNTLM = ClassId.SSPIClientWrapper | 0x500;
	}
}
