
/*
 * Supplies two uint codes from one class value; the field createFileTarget starts lowercase, so
 * callers must use that exact spelling.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// SubRequestBackupDetail ΙAPI αΐΞΤ
	/// </summary>
	internal class SubRequestBackupDetail
	{
		private SubRequestBackupDetail()
		{
		}
        
		public static readonly uint Constract = ClassId.SubRequestBackupDetail | 0x00;
		public static readonly uint createFileTarget = ClassId.SubRequestBackupDetail | 0x0100;
	}
}
