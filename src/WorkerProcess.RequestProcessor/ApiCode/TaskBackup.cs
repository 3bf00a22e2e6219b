
/*
 * Supplies three uint codes that OR 0x0100, 0x0200 and 0x0300 into one class value; none of its
 * fields uses 0x00.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// TaskBackup ΙAPI αΐΞΤ
	/// </summary>
	internal class TaskBackup
	{
		private TaskBackup()
		{
		}
        
		public static readonly uint CreateSubRequestData	= ClassId.TaskBackup | 0x0100;
		public static readonly uint SendMail                = ClassId.TaskBackup | 0x0200;
		public static readonly uint Finallize				= ClassId.TaskBackup | 0x0300;
	}
}
