using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication.ApiCode
{
    /// <summary>
    /// Class describing API code for CommunicationSystemTaskProcedure class of communication module
    /// </summary>
    internal class CommunicationSystemTaskProcedure
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private CommunicationSystemTaskProcedure()
        {

        }

        /// <summary>
        /// API code representing Constract
        /// </summary>
        public static readonly uint Constract = (uint)ClassId.CommunicationSystemTaskProcedure | 0x0000;

        /// <summary>
        /// API code representing ToSerializedParameter
        /// </summary>
        public static readonly uint ToSerializedParameter = (uint)ClassId.CommunicationSystemTaskProcedure | 0x0500;
    }
}
