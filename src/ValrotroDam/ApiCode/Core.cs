/*
 * Error codes for each core method, each made by OR-ing ClassId.Core with a method number.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.CmcpDam.ApiCode
{
    internal class Core
    {
        private Core() { }

        public static readonly uint start = ClassId.Core | 0x0200;
        public static readonly uint DeleteInTempFolderFiles = ClassId.Core | 0x0600;
    }
}
