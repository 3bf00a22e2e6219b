/*
 * Constract and CreateTargetAndCommand codes for SubRequestOperateApplication, each
 * ClassId.SubRequestOperateApplication ORed with its offset, 0x0000 or 0x0100.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
    class SubRequestOperateApplication
    {
        private SubRequestOperateApplication() { }

        public static readonly uint Constract           = ClassId.SubRequestOperateApplication | 0x0000;
        public static readonly uint CreateTargetAndCommand = ClassId.SubRequestOperateApplication | 0x0100;
    }
}
