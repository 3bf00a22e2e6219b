
/*
 * Supplies two uint codes, CreateSubRequestData and SendMail, by OR-ing 0x0100 and 0x0200 into the
 * shared class value.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// TaskStartApp ΙAPI αΐΞΤ
	/// </summary>
	internal class TaskStartApp
	{
		private TaskStartApp()
		{
		}
        
		public static readonly uint CreateSubRequestData	= ClassId.TaskStartApp | 0x0100;
		public static readonly uint SendMail                = ClassId.TaskStartApp | 0x0200;
	}
}
