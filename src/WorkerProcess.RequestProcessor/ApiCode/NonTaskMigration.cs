
/*
 * Supplies two uint codes from one class value; because OR is used rather than addition, any bit
 * already set in that value stays set.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// NonTaskMigration ΙAPI αΐΞΤ
	/// </summary>
	internal class NonTaskMigration
	{
		private NonTaskMigration()
		{
		}
        
		public static readonly uint Constract = ClassId.NonTaskMigration | 0x00;
		public static readonly uint CreateSubRequestData	= ClassId.NonTaskMigration | 0x0100;
	}
}
