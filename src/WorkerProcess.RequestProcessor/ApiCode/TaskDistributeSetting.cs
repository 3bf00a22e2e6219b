
/*
 * Supplies three uint codes on one class value, using the same 0x0100, 0x0200 and 0x0300 step
 * values as TaskBackup for the same three names.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// TaskDistributeSettingαΚAPIαΐΞΤ
	/// </summary>
	internal class TaskDistributeSetting
	{
		private TaskDistributeSetting()
		{
		}
        
		public static readonly uint CreateSubRequestData	= ClassId.TaskDistributeSetting | 0x0100;
		public static readonly uint SendMail                = ClassId.TaskDistributeSetting | 0x0200;
		public static readonly uint Finallize				= ClassId.TaskDistributeSetting | 0x0300;
	}
}
