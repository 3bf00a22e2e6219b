
/*
 * Supplies two uint codes built the same way as the other Task classes, as the class value OR
 * 0x0100 and the class value OR 0x0200.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// TaskUpdateLicense ΙAPI αΐΞΤ
	/// </summary>
	internal class TaskUpdateLicense
	{
		private TaskUpdateLicense()
		{
		}
        
		public static readonly uint CreateSubRequestData      = ClassId.TaskUpdateLicense | 0x0100;
		public static readonly uint SendMail                  = ClassId.TaskUpdateLicense | 0x0200;
	}
}
