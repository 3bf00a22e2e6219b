using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication.ApiCode
{
    /// <summary>
    /// Class describing API code for CommunicationNonTaskProcedure class of communication module
    /// </summary>
    internal class CommunicationNonTaskProcedure
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private CommunicationNonTaskProcedure()
        {

        }

        /// <summary>
        /// API code representing Constract
        /// </summary>
        public static readonly uint Constract = (uint)ClassId.CommunicationNonTaskProcedure | 0x0000;

        /// <summary>
        /// API code representing DeviceProvisionalAuthentication
        /// </summary>
        public static readonly uint DeviceProvisionalAuthentication = (uint)ClassId.CommunicationNonTaskProcedure | 0x0100;

        /// <summary>
        /// API code representing GetApplicationinformation
        /// </summary>
        public static readonly uint GetApplicationinformation = (uint)ClassId.CommunicationNonTaskProcedure | 0x0200;
        
        /// <summary>
        /// API code representing Shutdown
        /// </summary>
        public static readonly uint Shutdown = (uint)ClassId.CommunicationNonTaskProcedure | 0x0300;

        /// <summary>
        /// API code representing ExportBackupData
        /// </summary>
        public static readonly uint ExportBackupData = (uint)ClassId.CommunicationNonTaskProcedure | 0x0600;
        
        /// <summary>
        /// API code representing ImportBackupData
        /// </summary>
        public static readonly uint ImportBackupData = (uint)ClassId.CommunicationNonTaskProcedure | 0x0900;

        /// <summary>
        /// API code representing GetBackupDetail
        /// </summary>
        public static readonly uint GetBackupDetail = (uint)ClassId.CommunicationNonTaskProcedure | 0x0C00;

        /// <summary>
        /// API code representing Migration
        /// </summary>
        public static readonly uint Migration = (uint)ClassId.CommunicationNonTaskProcedure | 0x0D00;
    }
}
