
/*
 * Supplies nine uint codes on one class value, with nonconsecutive step values from 0x00 to
 * 0x0B00.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	/// <summary>
	/// TaskRequestBaseáإAPIá—
	/// </summary>
	internal class TaskRequestBase
	{
		private TaskRequestBase()
		{
		}
        
		/// <summary>
		/// Because these are static readonly, code that compares against them must use equality
		/// checks rather than constant switch labels.
		/// </summary>
		public static readonly uint Constract				= ClassId.TaskRequestBase			| 0x00;
		public static readonly uint Finallize				= ClassId.TaskRequestBase			| 0x0100;
		public static readonly uint CreateSubRequestData	= ClassId.TaskRequestBase			| 0x0200;
		public static readonly uint GetTaskStatus			= ClassId.TaskRequestBase			| 0x0400;
		public static readonly uint NotifyTermination		= ClassId.TaskRequestBase			| 0x0600;
		public static readonly uint SendMail				= ClassId.TaskRequestBase			| 0x0700;
		public static readonly uint GetMailFromAddress		= ClassId.TaskRequestBase			| 0x0800;
		public static readonly uint GetMailToAddress		= ClassId.TaskRequestBase			| 0x0900;
		/// <summary>
		/// 0x0B00 sets bits 8, 9 and 11, since it is 0x0800 | 0x0200 | 0x0100.
		/// </summary>
		public static readonly uint SetTaskLog_NonExecute	= ClassId.TaskRequestBase			| 0x0B00;
	}
}
