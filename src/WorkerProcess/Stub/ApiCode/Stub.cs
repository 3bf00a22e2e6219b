/*
 * Empty class whose private constructor keeps other types from creating it.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.ApiCode
{
    class Stub
    {
        private Stub()
        {
        }
    }
}
