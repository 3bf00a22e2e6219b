using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication.ApiCode
{
    /// <summary>
    /// Class describing API code for CommunicationTaskProcedure class of communication module
    /// </summary>
    internal class CommunicationTaskProcedure
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private CommunicationTaskProcedure()
        {

        }

        /// <summary>
        /// API code representing Constract
        /// </summary>
        public static readonly uint Constract = (uint)ClassId.CommunicationTaskProcedure | 0x0000;

        /// <summary>
        /// API code representing ToSerializedParameter
        /// </summary>
        public static readonly uint ToSerializedParameter = (uint)ClassId.CommunicationTaskProcedure | 0x0500;
    }
}
