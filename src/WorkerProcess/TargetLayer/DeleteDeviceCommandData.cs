using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    /// <summary>
    /// Delete device action data class
    /// </summary>
    public class DeleteDeviceCommandData:DeviceCommandDataBase
    {
        #region member

        /// <summary>
        /// All Application or select
        /// </summary>
        bool m_allApp;

        /// <summary>
        /// Delete target type
        /// </summary>
        BackupType m_targetType;

        /// <summary>
        /// Selected application list
        /// </summary>
        private List<long> m_appList = new List<long>();

        #endregion

        #region property

        /// <summary>
        /// All Application or select
        /// </summary>
        public bool AllApp
        {
            // Defaults to false, so a new command targets only the entries in AppList unless set.
            get { return m_allApp; }
            set { m_allApp = value; }
        }

        /// <summary>
        /// Selected application list
        /// </summary>
        public List<long> AppList
        {
            // Starts empty; the live list is returned and a replacement is stored without a copy
            // or null check.
            get { return m_appList; }
            set { m_appList = value; }
        }

        /// <summary>
        /// Delete target type
        /// </summary>
        public BackupType TargetType
        {
            // Deletion reuses the BackupType enum to pick which kind of data to remove; left unset
            // it holds the enum's zero value.
            get { return m_targetType; }
            set { m_targetType = value; }
        }

        #endregion
    }
}
