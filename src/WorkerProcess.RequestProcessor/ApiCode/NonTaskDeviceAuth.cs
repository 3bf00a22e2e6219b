/*
 * Operation codes for NonTaskDeviceAuth, each ClassId.NonTaskDeviceAuth ORed with a distinct
 * offset; the private constructor keeps the class from being instantiated.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
    class NonTaskDeviceAuth
    {
        private NonTaskDeviceAuth() { }

        public static readonly uint Constract = ClassId.NonTaskDeviceAuth | 0x0000;
        public static readonly uint GetResult			= ClassId.NonTaskDeviceAuth | 0x0100;
        public static readonly uint CreateSubRequestData= ClassId.NonTaskDeviceAuth | 0x0200;
    }
}
