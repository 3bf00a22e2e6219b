using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    /// <summary>
    /// Device File distribute action data class
    /// </summary>
    public class DistributeDeviceCommandData:DeviceCommandDataBase
    {
        #region member

        private long m_targetID;
        private DistributeType m_distributeType;
        private BackupType m_distributeBackupType;
        private bool m_leaCheckVersion;
        /// <summary>
        /// The only flag here that defaults to true, so a new distribute command targets all
        /// applications unless this is cleared.
        /// </summary>
        private bool m_targetAll = true;
        /// <summary>
        /// Configuration and preference targets are kept in separate string ID lists, unlike the
        /// numeric IDs the backup and delete commands use.
        /// </summary>
        private List<string> m_distConfAppIDList = new List<string>();
        private List<string> m_distPrefAppIDList = new List<string>();

        #endregion

        #region property

        /// <summary>
        /// Target ID
        /// </summary>
        public long TargetID
        {
            get { return m_targetID; }
            set { m_targetID = value; }
        }

        /// <summary>
        /// Distribute Type
        /// </summary>
        public DistributeType DistributeType
        {
            // Left unset, this holds the DistributeType enum's zero value.
            get { return m_distributeType; }
            set { m_distributeType = value; }
        }

        /// <summary>
        /// Distribute BackupType
        /// </summary>
        public BackupType DistributeBackupType
        {
            get { return m_distributeBackupType; }
            set { m_distributeBackupType = value; }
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
        /// Target App ID ALL
        /// </summary>
        public bool TargetAll
        {
            // While this stays true the two ID lists may be left empty.
            get { return m_targetAll; }
            set { m_targetAll = value; }
        }

        /// <summary>
        /// Target Configuration App ID List
        /// </summary>
        public List<string> DistConfAppIDList
        {
            // Returns the live list; a replacement list is stored by reference without a null
            // check.
            get { return m_distConfAppIDList; }
            set { m_distConfAppIDList = value; }
        }

        /// <summary>
        /// Target Preference App ID List
        /// </summary>
        public List<string> DistPrefAppIDList
        {
            get { return m_distPrefAppIDList; }
            set { m_distPrefAppIDList = value; }
        }

        #endregion
    }
}
