/*
 * Holds the numeric codes for the Disposer class's operations, each built by ORing
 * ClassId.Disposer with its own offset in multiples of 0x100, so the codes of one class share
 * their ClassId bits.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
    class Disposer
    {
        private Disposer() { }

        public static readonly uint Constract           = ClassId.Disposer | 0x0000;
        public static readonly uint SetNotification     = ClassId.Disposer | 0x0100;
        public static readonly uint ShutDown            = ClassId.Disposer | 0x0200;
		public static readonly uint SetTimer            = ClassId.Disposer | 0x0300;
		public static readonly uint KillTimer            = ClassId.Disposer | 0x0400;
		
		
		public static readonly uint IsExectransaction            = ClassId.Disposer | 0x0600;
    }
}
