
/*
 * Supplies two uint codes on one class value, with step values 0x0100 and 0x0200 setting bit 8 and
 * bit 9.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// TaskStopApp ΙAPI αΐΞΤ
	/// </summary>
	internal class TaskStopApp
	{
		private TaskStopApp()
		{
		}
        
		public static readonly uint CreateSubRequestData		= ClassId.TaskStopApp | 0x0100;
		public static readonly uint SendMail					= ClassId.TaskStopApp | 0x0200;
		
	}
}
