/*
 * Operation codes for NonTaskManager, one static readonly uint per method, each formed as
 * ClassId.NonTaskManager ORed with an offset that is a multiple of 0x100. Because the fields are
 * static readonly rather than const, they are read at run time and cannot be used directly as
 * switch case labels.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
    class NonTaskManager
    {
        /// <summary>
        /// Private, so the class serves only as a holder of static codes.
        /// </summary>
        private NonTaskManager() { }

        public static readonly uint Constract                   = ClassId.NonTaskManager | 0x0000;
        public static readonly uint GetTaskCount                = ClassId.NonTaskManager | 0x0100;
        public static readonly uint DeviceProvisionalAuthentication = ClassId.NonTaskManager | 0x0200;
        public static readonly uint PreDispose                  = ClassId.NonTaskManager | 0x0300;
        public static readonly uint OnShutdown                  = ClassId.NonTaskManager | 0x0800;
        public static readonly uint ManagerCallback             = ClassId.NonTaskManager | 0x0A00;
        public static readonly uint IsDispose = ClassId.NonTaskManager | 0x0C00;
        public static readonly uint GetApplicationinformation   = ClassId.NonTaskManager | 0x0D00;
		public static readonly uint ExportFileData = ClassId.NonTaskManager | 0x0E00;
		public static readonly uint ImportFileData = ClassId.NonTaskManager | 0x0F00;
		public static readonly uint GetBackupDetail = ClassId.NonTaskManager | 0x1100;
		public static readonly uint Migration = ClassId.NonTaskManager | 0x1200;
	}
}
