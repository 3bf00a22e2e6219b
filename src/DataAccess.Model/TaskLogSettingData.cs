/*
 * Records one setting data item's part in a task log: the setting data's name and ID, and the
 * name, ID, category and unique ID of the application it belongs to. It derives from
 * TaskLogTarget, whose constructor runs first and sets the task type to Unknown and the result to
 * NoExecuted. This constructor then sets its own fields; every property stores values without
 * checks.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Type;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// Setting data Task Log information class
    /// </summary>
    [Serializable]
    public class TaskLogSettingData : TaskLogTarget
    {
        #region Member variable
        /// <summary>
        /// 設定データ名
        /// </summary>
        private string m_SettingDataName;

        /// <summary>
        /// Application名
        /// </summary>
        private string m_ApplicationName;

        /// <summary>
        /// Application ID
        /// </summary>
        private string m_ApplicationID;

        /// <summary>
        /// Application種別
        /// </summary>
        private MEAPApplicationCategoryType m_ApplicationType;

        /// <summary>
        /// Application Unique ID
        /// </summary>
        private long m_AppUniqueID;

        /// <summary>
        /// 設定データID
        /// </summary>
        private long m_SettingDataID;
        #endregion

        #region Constractor
        /// <summary>
        /// Constructor
        /// </summary>
        public TaskLogSettingData()
            : base()
        {
            SrvcTrace.TraceStart(typeof(TaskLogSettingData),
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // All strings start null, not empty, so readers must handle null names and IDs until
            // they are set.
            m_SettingDataName = null;
            m_ApplicationName = null;
            m_ApplicationID = null;
            // The category starts as MEAPApplicationCategoryType.Unknown until the application's
            // type is known.
            m_ApplicationType = MEAPApplicationCategoryType.Unknown;
            // Both numeric IDs start at 0, the unset value for this record.
            m_AppUniqueID = 0;
            m_SettingDataID = 0;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// 設定データ名
        /// </summary>
        public string SettingDataName
        {
            get { return m_SettingDataName; }
            set { m_SettingDataName = value; }
        }

        /// <summary>
        /// Application名
        /// </summary>
        public string ApplicationName
        {
            get { return m_ApplicationName; }
            set { m_ApplicationName = value; }
        }

        /// <summary>
        /// Application ID
        /// </summary>
        public string ApplicationID
        {
            get { return m_ApplicationID; }
            // ApplicationID is a string and AppUniqueID is a long; they are held separately and
            // neither is derived from the other here.
            set { m_ApplicationID = value; }
        }

        /// <summary>
        /// Application種別
        /// </summary>
        public MEAPApplicationCategoryType ApplicationType
        {
            get { return m_ApplicationType; }
            set { m_ApplicationType = value; }
        }

        /// <summary>
        /// Application Unique ID
        /// </summary>
        public long AppUniqueID
        {
            get { return m_AppUniqueID; }
            set { m_AppUniqueID = value; }
        }

        /// <summary>
        /// 設定データID
        /// </summary>
        public long SettingDataID
        {
            get { return m_SettingDataID; }
            // No range check is made, so any long, including 0 or a negative value, is stored.
            set { m_SettingDataID = value; }
        }
        #endregion
    }
}
