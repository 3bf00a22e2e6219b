
/*
 * Supplies two uint codes, with 0x0100 for CreateSubRequestData and 0x0200 for SendMail OR-ed into
 * the shared class value.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// TaskDeleteSettingαΚAPIαΐΞΤ
	/// </summary>
	internal class TaskDeleteSetting
	{
		private TaskDeleteSetting()
		{
		}
        
		public static readonly uint CreateSubRequestData	= ClassId.TaskDeleteSetting | 0x0100;
		public static readonly uint SendMail                = ClassId.TaskDeleteSetting | 0x0200;
	}
}
