using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication.ApiCode
{
    /// <summary>
    /// Utility class for communication module
    /// </summary>
    internal class Utility
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private Utility()
        {

        }

        /// <summary>
        /// API code representing GetCommunicationInfo method
        /// </summary>
        public static readonly uint GetCommunicationInfo = (uint)ClassId.Utility | 0x0100;
    }
}
