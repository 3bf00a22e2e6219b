
/*
 * Supplies four uint codes that share one class value and can differ from each other only in bits
 * 8 and 9, from 0x00 up to 0x0300.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// NonTaskExportFileData ΙAPI αΐΞΤ
	/// </summary>
	internal class NonTaskExportFileData
	{
		private NonTaskExportFileData()
		{
		}
        
		public static readonly uint Constract               = ClassId.NonTaskExportFileData | 0x00;
		public static readonly uint CreateSubRequestData    = ClassId.NonTaskExportFileData | 0x0100;
		public static readonly uint GetResult               = ClassId.NonTaskExportFileData | 0x0200;
		/// <summary>
		/// 0x0300 sets both bits 8 and 9, being 0x0100 | 0x0200.
		/// </summary>
		public static readonly uint Terminate               = ClassId.NonTaskExportFileData | 0x0300;
	}
}
