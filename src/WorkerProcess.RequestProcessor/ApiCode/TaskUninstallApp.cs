
/*
 * Supplies two uint codes; because OR is used, a step value adds nothing when its bit is already
 * set in the class value.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// TaskUninstallApp ΙAPI αΐΞΤ
	/// </summary>
	internal class TaskUninstallApp
	{
		private TaskUninstallApp()
		{
		}
        
		public static readonly uint CreateSubRequestData	= ClassId.TaskUninstallApp | 0x0100;
		public static readonly uint SendMail                = ClassId.TaskUninstallApp | 0x0200;
	}
}
