
/*
 * Supplies four uint codes from one class value, with 0x00, 0x0100, 0x0200 and 0x0300 OR-ed into
 * it in turn.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// NonTaskBackupDetail ΙAPI αΐΞΤ
	/// </summary>
	internal class NonTaskBackupDetail
	{
		private NonTaskBackupDetail()
		{
		}
        
		/// <summary>
		/// These are static readonly rather than const, so they cannot serve as switch case labels.
		/// </summary>
		public static readonly uint Constract               = ClassId.NonTaskBackupDetail | 0x00;
		public static readonly uint CreateSubRequestData    = ClassId.NonTaskBackupDetail | 0x0100;
		public static readonly uint GetResult               = ClassId.NonTaskBackupDetail | 0x0200;
		public static readonly uint Terminate               = ClassId.NonTaskBackupDetail | 0x0300;
	}
}
