
/*
 * Supplies three uint codes from one class value; Constract ORs in zero, so it equals that class
 * value unchanged.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// FileTarget ΙAPI αΐΞΤ
	/// </summary>
	internal class FileTarget
	{
		private FileTarget()
		{
		}
		public static readonly uint Constract       = ClassId.FileTarget | 0x00;
		public static readonly uint Execute         = ClassId.FileTarget | 0x0100;
		public static readonly uint Terminate       = ClassId.FileTarget | 0x0200;
	}
}
