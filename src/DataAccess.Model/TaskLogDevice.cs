using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// Does not derive from BaseInfo and passes no class ID, unlike the other log types here.
    /// </summary>
    [Serializable]
    public class TaskLogDevice
    {
        #region Member variable
        /// <summary>
        /// Task Log Device ID
        /// </summary>
        private long m_TaskLogDeviceID;

        /// <summary>
        /// Device ID
        /// </summary>
        private long m_DeviceId;                         
        /// <summary>
        /// Device Name
        /// </summary>
        private string m_DeviceName;
        /// <summary>
        /// product
        /// </summary>
        private string m_ProductName;
        /// <summary>
        /// IP Address
        /// </summary>
        private long m_IpAddress;
        /// <summary>
        /// IPv6 Address
        /// </summary>
        private string m_Ipv6Address;
        /// <summary>
        /// Location
        /// </summary>
        private string m_Location;
        /// <summary>
        /// Mac Address
        /// </summary>
        private string m_MacAddress;
        /// <summary>
        /// Result
        /// </summary>
        private DeviceResultType m_Result;
        /// <summary>
        /// Is recovered
        /// </summary>
        private bool m_IsRecover;
        /// <summary>
        /// Task log target list
        /// </summary>
        private List<TaskLogTarget> m_TaskLogTargetList;
        /// <summary>
        /// Execute date
        /// </summary>
        private DateTime m_ExecuteDate;
        #endregion

        #region Constractor
        /// <summary>
        /// Constructor
        /// </summary>
        public TaskLogDevice()
        {
            // Tracing runs on every construction.
            SrvcTrace.TraceStart(typeof(TaskLogDevice),
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            m_TaskLogDeviceID = 0;
            m_DeviceId = 0;
            m_DeviceName = null;
            m_ProductName = null;
            // The IPv4 address is held as a long and defaults to 0. The IPv6 address is a separate
            // string that defaults to null.
            m_IpAddress = 0;
            m_Ipv6Address = null;
            m_Location = null;
            m_MacAddress = null;
            // The result starts as NoExecuted until a device outcome is recorded.
            m_Result = DeviceResultType.NoExecuted;
            m_IsRecover = false;
            // The target list starts empty rather than null, so targets can be added directly.
            m_TaskLogTargetList = new List<TaskLogTarget>();
            // DateTime.MinValue is the value until an execution date is set.
            m_ExecuteDate = DateTime.MinValue;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Task Log Device ID
        /// </summary>
        public long TaskLogDeviceID
        {
            get { return m_TaskLogDeviceID; }
            set { m_TaskLogDeviceID = value; }
        }

        /// <summary>
        /// Device ID
        /// </summary>
        public long DeviceId
        {
            get { return m_DeviceId; }
            set { m_DeviceId = value; }
        }
        /// <summary>
        /// Device Name
        /// </summary>
        public string DeviceName
        {
            get { return m_DeviceName; }
            set { m_DeviceName = value; }
        }

        /// <summary>
        /// product
        /// </summary>
        public string ProductName
        {
            get { return m_ProductName; }
            set { m_ProductName = value; }
        }

       /// <summary>
        /// IP Address
        /// </summary>
        public long IpAddress
        {
            get { return m_IpAddress; }
            set { m_IpAddress = value; }
        }
        /// <summary>
        /// IPv6 Address
        /// </summary>
        public string Ipv6Address
        {
            get { return m_Ipv6Address; }
            set { m_Ipv6Address = value; }
        }
        /// <summary>
        /// Location
        /// </summary>
        public string Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }
        /// <summary>
        /// Mac Address
        /// </summary>
        public string MacAddress
        {
            get { return m_MacAddress; }
            set { m_MacAddress = value; }
        }
        /// <summary>
        /// Result
        /// </summary>
        public DeviceResultType Result
        {
            get { return m_Result; }
            set { m_Result = value; }
        }
        /// <summary>
        /// Is recovered
        /// </summary>
        public bool IsRecover
        {
            get { return m_IsRecover; }
            set { m_IsRecover = value; }
        }
        /// <summary>
        /// Task log target list
        /// </summary>
        public List<TaskLogTarget> TaskLogTargetList
        {
            get { return m_TaskLogTargetList; }
            set { m_TaskLogTargetList = value; }
        }
        /// <summary>
        /// Execute date
        /// </summary>
        public DateTime ExecuteDate
        {
            get { return m_ExecuteDate; }
            set { m_ExecuteDate = value; }
        }
        #endregion
    }
}
