
/*
 * Supplies three uint codes, each the shared class value OR-ed with a distinct value in bits 8 to
 * 15.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// FileSubRequestBase ΙAPI αΐΞΤ
	/// </summary>
	internal class FileSubRequestBase
	{
		/// <summary>
		/// Private, so the class only serves its static fields.
		/// </summary>
		private FileSubRequestBase()
		{
		}

		public static readonly uint SubRequestCallback	= ClassId.FileSubRequestBase | 0x0100;
		public static readonly uint Execute				= ClassId.FileSubRequestBase | 0x0200;
		public static readonly uint Terminate			= ClassId.FileSubRequestBase | 0x0300;
	}
}
