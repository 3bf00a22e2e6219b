using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// Setting data deletion task.
    /// </summary>
    [Serializable()]
    public class DeleteSettingDataTask : Task
    {
        #region Private Member

        // Device list
        private List<TargetDevice> m_DeviceList;
        // Device Group list
        private List<TargetGroup> m_GroupList;
        // All application
        private bool m_TargetAllApplication;
        // Application key list
        private List<long> m_AppUniqueIDList;
        // Distribute target type
        private BackupType m_TargetType;

        #endregion

        #region Constructor

        /// <summary>
        /// Member builder.
        /// </summary>
        public DeleteSettingDataTask()
        {
            // The lists start empty rather than null, so callers can add targets right away
            // without a null check.
            m_DeviceList = new List<TargetDevice>();
            m_GroupList = new List<TargetGroup>();
            // By default a delete task does not cover every application and relies on the entries
            // in AppUniqueIDList.
            m_TargetAllApplication = false;
            m_AppUniqueIDList = new List<long>();
            // None means no backup type has been chosen yet, and callers are expected to set it
            // before the task is used.
            m_TargetType = BackupType.None;
        }
        #endregion

        #region Public Property
        /// <summary>
        /// Device list.
        /// </summary>
        public List<TargetDevice> DeviceList
        {
            get { return m_DeviceList; }
            // The setter stores whatever list it is given, including null, so a caller that
            // assigns null replaces the empty default.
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
        /// All application.
        /// </summary>
        public bool TargetAllApplication
        {
            get { return m_TargetAllApplication; }
            set { m_TargetAllApplication = value; }
        }

        /// <summary>
        /// Application key list.
        /// </summary>
        public List<long> AppUniqueIDList
        {
            get { return m_AppUniqueIDList; }
            set { m_AppUniqueIDList = value; }
        }

        /// <summary>
        /// Backup Type.
        /// </summary>
        public BackupType TargetType
        {
            get { return m_TargetType; }
            set { m_TargetType = value; }
        }

        #endregion
    }
}
