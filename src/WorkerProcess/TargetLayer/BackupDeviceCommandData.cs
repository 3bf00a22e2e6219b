using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    /// <summary>
    /// Backup device action data class
    /// </summary>
    public class BackupDeviceCommandData:DeviceCommandDataBase
    {
        #region member

        /// <summary>
        /// All Application or select
        /// </summary>
        bool m_allApp;

        /// <summary>
        /// Backup for configuration or preference.
        /// </summary>
        private BackupType m_backupType;

        /// <summary>
        /// App list
        /// </summary>
        private List<long> m_appList = new List<long>();

        /// <summary>
        /// Product and device name start empty rather than null, so readers can use them without a
        /// null check until a value is assigned.
        /// </summary>
        private string m_productName = string.Empty;
        private string m_deviceName = string.Empty;
        /// <summary>
        /// Held as a number rather than text; zero until set, and no conversion or check is made
        /// here.
        /// </summary>
        private long m_ipv4Address;
        /// <summary>
        /// Unlike the IPv4 field, the IPv6 address is kept as a string and starts empty.
        /// </summary>
        private string mstrIPv6Address = string.Empty;
        private long m_deviceID;
        /// <summary>
        /// False unless set, so no LEA version check is requested by default.
        /// </summary>
        private bool m_leaCheckVersion;
        /// <summary>
        /// Starts as an empty list; the setter accepts any list, including null, without copying
        /// it.
        /// </summary>
        private List<LeaTargetFilePathData> m_leaTargetFilePathData = new List<LeaTargetFilePathData>();

        #endregion

        #region property

        /// <summary>
        /// All Application or select
        /// </summary>
        public bool AllApp
        {
            get { return m_allApp; }
            set { m_allApp = value; }
        }

        /// <summary>
        /// Application list
        /// </summary>
        public List<long> AppList
        {
            // The getter returns the live list, so callers adding items change this command
            // directly; the setter stores the given reference, null included.
            get { return m_appList; }
            set { m_appList = value; }
        }

        /// <summary>
        /// Backup type
        /// </summary>
        public BackupType BackupType
        {
            get { return m_backupType; }
            set { m_backupType = value; }
        }

        /// <summary>
        /// Obtain output target product name
        /// </summary>
        public string ProductName
        {
            get { return m_productName; }
            set { m_productName = value; }
        }

        /// <summary>
        /// Device Name
        /// </summary>
        public string DeviceName
        {
            get { return m_deviceName; }
            set { m_deviceName = value; }
        }

        /// <summary>
        /// IPv4
        /// </summary>
        public long IPv4Address
        {
            get { return m_ipv4Address; }
            set { m_ipv4Address = value; }
        }

        /// <summary>
        /// IPv6
        /// </summary>
        public string IPv6Address
        {
            // Stored and returned as given, with no format check on the address.
            get { return mstrIPv6Address; }
            set { mstrIPv6Address = value; }
        }

        /// <summary>
        /// Device ID
        /// </summary>
        public long DeviceID
        {
            get { return m_deviceID; }
            set { m_deviceID = value; }
        }

        /// <summary>
        /// LEA version Check
        /// </summary>
        public bool LeaCheckVersion
        {
            get { return m_leaCheckVersion; }
            set { m_leaCheckVersion = value; }
        }

        /// <summary>
        /// LEA Target file path data
        /// </summary>
        public List<LeaTargetFilePathData> LeaTargetFilePathData
        {
            // Returns the live list; callers share it rather than receiving a copy.
            get { return m_leaTargetFilePathData; }
            set { m_leaTargetFilePathData = value; }
        }

        #endregion
    }
}
