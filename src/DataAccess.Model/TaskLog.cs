using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Type;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    [Serializable]
    public class TaskLog : BaseInfo
    {
        #region Member variable
        /// <summary>
        /// Task Log Id
        /// </summary>
        private int m_TaskLogId;
        /// <summary>
        /// Task Type
        /// </summary>
        private TaskType m_Type;
        /// <summary>
        /// Notification Flag
        /// </summary>
        private bool m_NotificationFlag;
        /// <summary>
        /// Mail Address List
        /// </summary>
        private List<string> m_MailAddressList;
        /// <summary>
        /// Language
        /// </summary>
        private string m_Language;
        /// <summary>
        /// Start after install flag
        /// </summary>
        private bool m_StartOnInstall;
        /// <summary>
        /// Task log device list
        /// </summary>
        private List<TaskLogDevice> m_TaskLogDeviceList;
        /// <summary>
        /// 全Application収集対象フラグ
        /// </summary>
        private bool m_TargetAllApplication;
        /// <summary>
        /// Backup対象種別
        /// </summary>
        private BackupType m_TargetType;
        /// <summary>
        /// 配布公開種別
        /// </summary>
        private DistributeType m_DistributeType;
        /// <summary>
        /// Version check flag
        /// </summary>
        private bool m_CheckVersion;
        #endregion

        #region Constractor
        /// <summary>
        /// Constructor
        /// </summary>
        public TaskLog()
            : base(ClassId.TaskLog)
        {
            // Tracing runs on every construction.
            SrvcTrace.TraceStart(typeof(TaskLog),
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // Defaults are ID 0, type Unknown, every flag false except CheckVersion, empty mail
            // and device lists, and a null language.
            m_TaskLogId = 0;
            m_Type = TaskType.Unknown;
            m_NotificationFlag = false;
            m_MailAddressList = new List<string>();
            m_Language = null;
            m_StartOnInstall = false;
            m_TaskLogDeviceList = new List<TaskLogDevice>();
            m_TargetAllApplication = false;
            m_TargetType = BackupType.None;
            // default(DistributeType) is the enum's zero value, whatever member that is.
            m_DistributeType = default(DistributeType);
            // CheckVersion is the only flag that starts true.
            m_CheckVersion = true;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Task log Id
        /// </summary>
        public int TaskLogID
        {
            get { return m_TaskLogId; }
            set { m_TaskLogId = value; }
        }
        /// <summary>
        /// Task type
        /// </summary>
        public TaskType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }
        /// <summary>
        /// Notification flag
        /// </summary>
        public bool NotificationFlag
        {
            get { return m_NotificationFlag; }
            set { m_NotificationFlag = value; }
        }
        /// <summary>
        /// Mail Address List
        /// </summary>
        public List<string> MailAddressList
        {
            get { return m_MailAddressList; }
            // Unlike Task.MailAddressList, this setter does no validation and accepts null.
            set { m_MailAddressList = value; }
        }
        /// <summary>
        /// Language
        /// </summary>
        public string Language
        {
            get { return m_Language; }
            set { m_Language = value; }
        }
        /// <summary>
        /// Start after install flag
        /// </summary>
        public bool StartOnInstall
        {
            get { return m_StartOnInstall; }
            set { m_StartOnInstall = value; }
        }
        /// <summary>
        /// Task log device list
        /// </summary>
        public List<TaskLogDevice> TaskLogDeviceList
        {
            // Each entry holds its own list of targets, so a log forms a task, then device, then
            // target tree.
            get { return m_TaskLogDeviceList; }
            set { m_TaskLogDeviceList = value; }
        }
        /// <summary>
        /// 全Application収集対象フラグ
        /// </summary>
        public bool TargetAllApplication
        {
            get { return m_TargetAllApplication; }
            set { m_TargetAllApplication = value; }
        }

        /// <summary>
        /// Backup対象種別
        /// </summary>
        public BackupType TargetType
        {
            get { return m_TargetType; }
            set { m_TargetType = value; }
        }

        /// <summary>
        /// 配布公開種別
        /// </summary>
        public DistributeType DistributeType
        {
            get { return m_DistributeType; }
            set { m_DistributeType = value; }
        }
        /// <summary>
        /// Version check flag
        /// </summary>
        public bool CheckVersion
        {
            get { return m_CheckVersion; }
            set { m_CheckVersion = value; }
        }
        #endregion
    }
}
