/*
 * Codes for SubRequestGetInfo's Constract and CreateTargetAndCommand operations, formed by ORing
 * ClassId.SubRequestGetInfo with 0x0000 and 0x0100.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
    class SubRequestGetInfo
    {
        private SubRequestGetInfo() { }

        public static readonly uint Constract           = ClassId.SubRequestGetInfo | 0x0000;
        public static readonly uint CreateTargetAndCommand = ClassId.SubRequestGetInfo | 0x0100;
    }
}
