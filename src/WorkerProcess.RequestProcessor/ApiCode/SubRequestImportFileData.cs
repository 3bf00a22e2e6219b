
/*
 * Supplies two uint codes: Constract equals the class value, and createFileTarget ORs in 0x0100 to
 * set bit 8.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// SubRequestImportFileData ΙAPI
	/// </summary>
	internal class SubRequestImportFileData
	{
		private SubRequestImportFileData()
		{
		}
        
		public static readonly uint Constract		= ClassId.SubRequestImportFileData | 0x00;
		public static readonly uint createFileTarget	= ClassId.SubRequestImportFileData | 0x0100;
	}
}
