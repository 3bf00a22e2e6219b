/*
 * Operation codes for RequestProcessor methods. Each field ORs ClassId.RequestProcessor with a
 * method-specific offset in steps of 0x100. Several names, such as Migration, ExportFileData and
 * GetBackupDetail, also appear in NonTaskManager with other offsets, so a name alone does not
 * identify a code. A new entry must take an offset not already used in this class.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
    class RequestProcessor
    {
        private RequestProcessor() { }

        public static readonly uint Constract				= ClassId.RequestProcessor | 0x0000;
        public static readonly uint Execute                 = ClassId.RequestProcessor | 0x0100;
        public static readonly uint SetNotification			= ClassId.RequestProcessor | 0x0200;
        public static readonly uint Shutdown				= ClassId.RequestProcessor | 0x0300;
		public static readonly uint Terminate				= ClassId.RequestProcessor | 0x0500;
		public static readonly uint KeepAlive				= ClassId.RequestProcessor | 0x0600;
		public static readonly uint DeviceProvisionalAuthentication = ClassId.RequestProcessor | 0x0700;
		public static readonly uint GetApplicationinformation = ClassId.RequestProcessor | 0x0800;
		public static readonly uint ExportFileData = ClassId.RequestProcessor | 0x0900;
		public static readonly uint ImportFileData = ClassId.RequestProcessor | 0x0A00;
        public static readonly uint GetBackupDetail = ClassId.RequestProcessor | 0x0C00;
		public static readonly uint Migration = ClassId.RequestProcessor | 0x0D00;
	}
}
