
/*
 * Supplies two uint codes from one class value, the second adding 0x0100 for the lowercase-named
 * createFileTarget.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// SubRequestExportFileData ΙAPI αΐΞΤ
	/// </summary>
	internal class SubRequestExportFileData
	{
		/// <summary>
		/// Private, so no instance can be created outside the class.
		/// </summary>
		private SubRequestExportFileData()
		{
		}
        
		public static readonly uint Constract = ClassId.SubRequestExportFileData | 0x00;
		public static readonly uint createFileTarget = ClassId.SubRequestExportFileData | 0x0100;
	}
}
