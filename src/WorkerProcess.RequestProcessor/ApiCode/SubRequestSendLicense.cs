/*
 * Three codes for SubRequestSendLicense, ORing ClassId.SubRequestSendLicense with 0x0000, 0x0100
 * and 0x0200; CreateTargetAndCommand2 takes its own offset, so it stays distinct from
 * CreateTargetAndCommand.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
    class SubRequestSendLicense
    {
        private SubRequestSendLicense() { }

        public static readonly uint Constract           = ClassId.SubRequestSendLicense | 0x0000;
        public static readonly uint CreateTargetAndCommand = ClassId.SubRequestSendLicense | 0x0100;
        public static readonly uint CreateTargetAndCommand2 = ClassId.SubRequestSendLicense | 0x0200;
    }

}
