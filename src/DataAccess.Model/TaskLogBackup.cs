/*
 * Records a backup's part in a task log: the backup's name and ID, the unique IDs of related
 * applications, and the application IDs that configuration and preference settings target. As a
 * TaskLogTarget it also carries a task type and a result, which the base constructor sets before
 * this one runs. Every property is a plain accessor with no checks.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Type;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// The Serializable attribute is not inherited, so each class in the hierarchy carries its own
    /// for the whole object to serialize.
    /// </summary>
    [Serializable]
    public class TaskLogBackup : TaskLogTarget
    {
        #region Member variable
        /// <summary>
        /// Backup名
        /// </summary>
        private string m_BackupName;

        /// <summary>
        /// Backup ID
        /// </summary>
        private long m_BackupID;

        /// <summary>
        /// 関連Application一覧
        /// </summary>
        private List<long> m_AppUniqueIDList;

        /// <summary>
        /// Configurationの設定対象Application一覧
        /// </summary>
        private List<String> m_ConfAppIDList;

        /// <summary>
        /// Preferenceの設定対象Application一覧
        /// </summary>
        private List<String> m_PrefAppIDList;

        
        #endregion

        #region Constractor
        /// <summary>
        /// Constructor
        /// </summary>
        public TaskLogBackup()
            : base()
        {
            SrvcTrace.TraceStart(typeof(TaskLogBackup),
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // The name starts null and the ID 0 until values are assigned.
            m_BackupName = null;
            m_BackupID = 0;
            // Unlike the other two lists, the related application list starts null, so code
            // reading AppUniqueIDList must allow for null until a list is assigned.
            m_AppUniqueIDList = null;
            // The configuration and preference ID lists start empty, so entries can be added
            // straight away.
            m_ConfAppIDList = new List<string>();
            m_PrefAppIDList = new List<string>();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Backup名
        /// </summary>
        public string BackupName
        {
            get
            {
                return m_BackupName;
            }
            set
            {
                m_BackupName = value;

            }
        }

        /// <summary>
        /// Backup ID
        /// </summary>
        public long BackupID
        {
            get
            {
                return m_BackupID;
            }
            set
            {
                m_BackupID = value;
            }
        }
        /// <summary>
        /// 関連Application一覧
        /// </summary>
        public List<long> AppUniqueIDList
        {
            get
            {
                return m_AppUniqueIDList;
            }
            set
            {
                m_AppUniqueIDList = value;
            }
        }

        /// <summary>
        /// Configurationの設定対象Application一覧
        /// </summary>
        public List<String> ConfAppIDList
        {
            get
            {
                return m_ConfAppIDList;
            }
            set
            {
                // Setters store the given reference, null included, so ConfAppIDList and
                // PrefAppIDList may also be null after an assignment.
                m_ConfAppIDList = value;
            }
        }

        /// <summary>
        /// Preferenceの設定対象Application一覧
        /// </summary>
        public List<String> PrefAppIDList
        {
            get
            {
                return m_PrefAppIDList;
            }
            set
            {
                m_PrefAppIDList = value;
            }
        }
        #endregion
    }
}
