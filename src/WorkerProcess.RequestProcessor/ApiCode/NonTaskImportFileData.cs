
/*
 * Supplies four uint codes built like the other per-class holders, with one class value OR-ed with
 * 0x00 through 0x0300 in steps of 0x0100.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// NonTaskImportFileData ΙAPI αΐΞΤA
	/// </summary>
	internal class NonTaskImportFileData
	{
		/// <summary>
		/// Private, so no instance can be created outside the class.
		/// </summary>
		private NonTaskImportFileData()
		{
		}
        
		public static readonly uint Constract = ClassId.NonTaskImportFileData | 0x00;
		public static readonly uint CreateSubRequestData = ClassId.NonTaskImportFileData | 0x0100;
		public static readonly uint GetResult = ClassId.NonTaskImportFileData | 0x0200;
		public static readonly uint Terminate = ClassId.NonTaskImportFileData | 0x0300;
	}
}
