/*
 * Operation codes for Target methods, each ClassId.Target ORed with a distinct multiple of 0x100,
 * from Constract at 0x0000 up to GetErrorSubCommand at 0x0D00.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
    /// <summary>
    /// Cannot be instantiated: the private constructor leaves the static readonly fields as the
    /// class's only use.
    /// </summary>
    class Target
    {
        private Target() { }

        public static readonly uint Constract           = ClassId.Target | 0x0000;
        public static readonly uint Execute             = ClassId.Target | 0x0100;
        public static readonly uint AddCommandData    = ClassId.Target | 0x0200;
        public static readonly uint GetTaskLogDeviceResult = ClassId.Target | 0x0300;
        public static readonly uint Terminate = ClassId.Target | 0x0500;
        public static readonly uint GetAuthData = ClassId.Target | 0x0600;
        public static readonly uint GetTargetData = ClassId.Target | 0x0700;
		public static readonly uint SetDeviceData = ClassId.Target | 0x0800;
		public static readonly uint RebootTarget = ClassId.Target | 0x0C00;
		public static readonly uint GetErrorSubCommand = ClassId.Target | 0x0D00;
    }
}
