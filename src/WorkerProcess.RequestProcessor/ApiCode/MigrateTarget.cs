
/*
 * Supplies two uint codes: Constract is the class value itself, and Execute also sets bit 8
 * through 0x0100.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// MigrateTarget ΙAPI αΐΞΤ 
	/// </summary>
	internal class MigrateTarget
	{
		private MigrateTarget()
		{
		}
        
		public static readonly uint Constract		= ClassId.MigrateTarget | 0x00;
		public static readonly uint Execute			= ClassId.MigrateTarget | 0x0100;
	}
}
