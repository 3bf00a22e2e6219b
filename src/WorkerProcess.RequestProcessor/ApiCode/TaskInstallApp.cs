/*
 * Codes for TaskInstallApp's CreateSubRequestData and SendMail: ClassId.TaskInstallApp ORed with
 * 0x0100 and 0x0200, with no 0x0000 code.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
    class TaskInstallApp
    {
        private TaskInstallApp() { }

        public static readonly uint CreateSubRequestData  = ClassId.TaskInstallApp | 0x0100;
        public static readonly uint SendMail = ClassId.TaskInstallApp | 0x0200;
    }
}
