
/*
 * Supplies ten uint codes, each one class value OR-ed with a step value; the steps run from 0x00
 * to 0x1000 but are not consecutive.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
	internal class TaskManager
	{
		private TaskManager()
		{
		}
        
		public static readonly uint Constract			= ClassId.TaskManager				| 0x00;
		public static readonly uint Execute				= ClassId.TaskManager				| 0x0100;
		public static readonly uint Terminate			= ClassId.TaskManager				| 0x0200;
		public static readonly uint KeepAlive           = ClassId.TaskManager               | 0x0300;
		public static readonly uint GetTaskCount        = ClassId.TaskManager               | 0x0400;
		public static readonly uint PreDispose          = ClassId.TaskManager               | 0x0600;
		public static readonly uint onExecute			= ClassId.TaskManager				| 0x0900;
		public static readonly uint OnShutdown			= ClassId.TaskManager				| 0x0B00;
		public static readonly uint RemoveTask			= ClassId.TaskManager				| 0x0E00;
        /// <summary>
        /// 0x1000 sets bit 12, outside bits 8 to 11, where every other nonzero step value in this
        /// class lies.
        /// </summary>
        public static readonly uint IsDispose           = ClassId.TaskManager               | 0x1000;
	}
}
