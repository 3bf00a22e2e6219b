
/*
 * Supplies two uint codes: the class value unchanged, and the same value with 0x0100 OR-ed in for
 * CreateTargetAndCommand.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// SubRequestBackup ΙAPI αΐΞΤ
	/// </summary>
	internal class SubRequestBackup
	{
		private SubRequestBackup()
		{
		}
        
		public static readonly uint Constract		= ClassId.SubRequestBackup | 0x00;
		public static readonly uint CreateTargetAndCommand	= ClassId.SubRequestBackup | 0x0100;
	}
}
