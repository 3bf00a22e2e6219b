using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// Setting data distribution task.
    /// </summary>
    [Serializable()]
    public class DistributeSettingDataTask : Task
    {
        #region Private Member

        // Device list
        private List<TargetDevice> m_DeviceList;
        // Device Group list
        private List<TargetGroup> m_GroupList;
        // Distribute target type
        private BackupType m_TargetType;
        // Distribute type.
        private DistributeType m_DistributeType;
        // Backup Info Id.
        private long m_BackupID;
        // Check version flag.
        private bool m_CheckVersion;
        // Configuration ApplicationID List.
        private List<string> m_ConfAppIDList;
        // Preference ApplicationID List.
        private List<string> m_PrefAppIDList;
        // All application
        private bool m_TargetAllApplication;

        #endregion

        #region Constructor

        /// <summary>
        /// Member builder.
        /// </summary>
        public DistributeSettingDataTask()
        {
            // The target lists start empty so that devices and groups can be added without first
            // creating the list.
            m_DeviceList = new List<TargetDevice>();
            m_GroupList = new List<TargetGroup>();
            m_TargetType = BackupType.None;
            // The distribute type starts as None (do nothing), like the delete task, which starts with
            // no applications selected.
            m_DistributeType = DistributeType.None;
            // Zero is the default and means no backup has been chosen, since the constructor sets
            // it here and nothing else assigns it.
            m_BackupID = 0;
            // Version checking is on unless a caller turns it off.
            m_CheckVersion = true;
            m_ConfAppIDList = new List<string>();
            m_PrefAppIDList = new List<string>();
            // This defaults to true, while DeleteSettingDataTask defaults its own flag to false,
            // so the two task types start with opposite scopes.
            m_TargetAllApplication = true;
        }
        #endregion

        #region Public Property
        /// <summary>
        /// Device list.
        /// </summary>
        public List<TargetDevice> DeviceList
        {
            get { return m_DeviceList; }
            set { m_DeviceList = value; }
        }

        /// <summary>
        /// Device Group list.
        /// </summary>
        public List<TargetGroup> GroupList
        {
            get { return m_GroupList; }
            set { m_GroupList = value; }
        }

        /// <summary>
        /// Backup Type.
        /// </summary>
        public BackupType TargetType
        {
            get { return m_TargetType; }
            set { m_TargetType = value; }
        }

        /// <summary>
        /// Distribute type.
        /// </summary>
        public DistributeType DistributeType
        {
            get { return m_DistributeType; }
            set { m_DistributeType = value; }
        }

        /// <summary>
        /// Backup Info ID.
        /// </summary>
        public long BackupID
        {
            get { return m_BackupID; }
            set { m_BackupID = value; }
        }

        /// <summary>
        /// Check version flag.
        /// </summary>
        public bool CheckVersion
        {
            get { return m_CheckVersion; }
            set { m_CheckVersion = value; }
        }

        /// <summary>
        /// Configuration ApplicationID List.
        /// </summary>
        public List<string> ConfAppIDList
        {
            // The setter stores the given list as is, and it may be null.
            get { return m_ConfAppIDList; }
            set { m_ConfAppIDList = value; }
        }

        /// <summary>
        /// Preference ApplicationID List.
        /// </summary>
        public List<string> PrefAppIDList
        {
            get { return m_PrefAppIDList; }
            set { m_PrefAppIDList = value; }
        }

        /// <summary>
        /// All application.
        /// </summary>
        public bool TargetAllApplication
        {
            get { return m_TargetAllApplication; }
            set { m_TargetAllApplication = value; }
        }
        #endregion
    }
}
