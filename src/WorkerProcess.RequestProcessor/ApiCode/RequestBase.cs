/*
 * Operation codes for RequestBase methods, each ClassId.RequestBase ORed with its own multiple of
 * 0x100, running from 0x0000 to 0x0700.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
    class RequestBase
    {
        private RequestBase() { }

        /// <summary>
        /// A new code needs an offset not already used here, or two methods would report the same
        /// value.
        /// </summary>
        public static readonly uint Constract       = ClassId.RequestBase | 0x0000;
        public static readonly uint Execute         = ClassId.RequestBase | 0x0100;
        public static readonly uint Finallize       = ClassId.RequestBase | 0x0200;
        public static readonly uint GetNextSubRequest = ClassId.RequestBase | 0x0300;
        public static readonly uint AddSubRequest   = ClassId.RequestBase | 0x0400;
        public static readonly uint RequestCallback = ClassId.RequestBase | 0x0500;
      public static readonly uint GetTaskLogDeviceList = ClassId.RequestBase | 0x0600;
      public static readonly uint Terminate = ClassId.RequestBase | 0x0700;
    }
}
