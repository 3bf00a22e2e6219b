/*
 * Two operation codes for NonTaskReqBase, formed by ORing ClassId.NonTaskReqBase with 0x0000 and
 * 0x0100.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode
{
    class NonTaskReqBase
    {
        private NonTaskReqBase() { }

        public static readonly uint Constract   = ClassId.NonTaskReqBase | 0x0000;
        public static readonly uint SetEvent    = ClassId.NonTaskReqBase | 0x0100;
    }
}
