using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication.ApiCode
{
    /// <summary>
    /// Class describing API code for RequestQueue class of communication module
    /// </summary>
    internal class RequestQueue
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private RequestQueue()
        {

        }

        /// <summary>
        /// API code representing Constract
        /// </summary>
        public static readonly uint Constract = (uint)ClassId.RequestQueue | 0x0000;

        /// <summary>
        /// API code representing Enqueue
        /// </summary>
        public static readonly uint Enqueue = (uint)ClassId.CommunicationTaskProcedure | 0x0100;

        /// <summary>
        /// API code representing Dequeue1
        /// </summary>
        public static readonly uint Dequeue1 = (uint)ClassId.CommunicationTaskProcedure | 0x0200;

        /// <summary>
        /// API code representing AllDequeue
        /// </summary>
        public static readonly uint AllDequeue = (uint)ClassId.CommunicationTaskProcedure | 0x0300;

        /// <summary>
        /// API code representing ExecCountClear
        /// </summary>
        public static readonly uint ExecCountClear = (uint)ClassId.CommunicationTaskProcedure | 0x0400;

        /// <summary>
        /// API code representing Contains
        /// </summary>
        public static readonly uint Contains = (uint)ClassId.CommunicationTaskProcedure | 0x0500;
    }
}
