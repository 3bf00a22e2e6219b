/*
 * Two operation codes for SubRequestDeviceAuth: Constract at offset 0x0000 and
 * CreateTargetAndCommand at 0x0100, both ORed onto ClassId.SubRequestDeviceAuth.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
    class SubRequestDeviceAuth
    {
        private SubRequestDeviceAuth() { }

        public static readonly uint Constract           = ClassId.SubRequestDeviceAuth | 0x0000;
        public static readonly uint CreateTargetAndCommand = ClassId.SubRequestDeviceAuth | 0x0100;
    }
}
