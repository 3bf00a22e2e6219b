using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication.ApiCode
{
    /// <summary>
    /// Class describing API code for connector class of communication module
    /// </summary>
    internal class Connector
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private Connector()
        {

        }

        /// <summary>
        /// API code representing Constract
        /// </summary>
        public static readonly uint Constract = (uint)ClassId.Connector | 0x0000;

        /// <summary>
        /// API code representing Connect
        /// </summary>
        public static readonly uint Connect = (uint)ClassId.Connector | 0x0100;

        /// <summary>
        /// API code representing Initialize
        /// </summary>
        public static readonly uint Initialize = (uint)ClassId.Connector | 0x0300;

        /// <summary>
        /// API code representing ProcessCheck
        /// </summary>
        public static readonly uint ProcessCheck = (uint)ClassId.Connector | 0x0400;

        /// <summary>
        /// API code representing CreateProxyObject
        /// </summary>
        public static readonly uint CreateProxyObject = (uint)ClassId.Connector | 0x0500;
    }
}
