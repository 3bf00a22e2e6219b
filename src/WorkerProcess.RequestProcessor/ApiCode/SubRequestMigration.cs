
/*
 * Supplies four uint codes from one class value; Execute and SubRequestCallback take 0x0200 and
 * 0x0300 here, an order that differs from the FileSubRequestBase codes.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// SubRequestMigration ΙAPI αΐΞΤ
	/// </summary>
	internal class SubRequestMigration
	{
		private SubRequestMigration()
		{
		}
        
		public static readonly uint Constract			= ClassId.SubRequestMigration | 0x00;
		public static readonly uint createFileTarget		= ClassId.SubRequestMigration | 0x0100;
		public static readonly uint Execute				= ClassId.SubRequestMigration | 0x0200;
		/// <summary>
		/// 0x0300 combines bits 8 and 9.
		/// </summary>
		public static readonly uint SubRequestCallback	= ClassId.SubRequestMigration | 0x0300;
	}
}
