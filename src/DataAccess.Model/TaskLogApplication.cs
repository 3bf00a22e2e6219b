using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Type;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// Application Task Log information class
    /// </summary>
    [Serializable]
    public class TaskLogApplication : TaskLogTarget
    {
        #region Member variable
        /// <summary>
        /// Application name
        /// </summary>
        private string m_ApplicationName;
        /// <summary>
        /// Application version
        /// </summary>
        private string m_ApplicationVersion;
        /// <summary>
        /// Application ID
        /// </summary>
        private string m_ApplicationId;
        /// <summary>
        /// Application type
        /// </summary>
        private ApplicationCategory m_ApplicationType;
        /// <summary>
        /// Application Unique ID
        /// </summary>
        private long m_AppUniqueId;
        /// <summary>
        /// License Unique ID
        /// </summary>
        private long m_LicUniqueId;
        /// <summary>
        /// Package unique ID
        /// </summary>
        private long m_packageUniqueId;
        #endregion

        #region Constractor
        /// <summary>
        /// Constructor
        /// </summary>
        public TaskLogApplication()
            : base()
        {
            // The TaskLogTarget constructor has already set Type and Result to Unknown.
            SrvcTrace.TraceStart(typeof(TaskLogApplication),
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // ApplicationName is not set here and stays null, while the version and ID start as
            // empty strings. Callers must handle the two cases differently.
            m_ApplicationType = ApplicationCategory.Unknown;
            m_ApplicationVersion = string.Empty;
            m_ApplicationId = string.Empty;
            // The application, licence and package unique IDs all start at 0.
            m_AppUniqueId = 0;
            m_LicUniqueId = 0;
            m_packageUniqueId = 0;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Application Unique ID
        /// </summary>
        public long AppUniqueId
        {
            get { return m_AppUniqueId; }
            set { m_AppUniqueId = value; }
        }

        /// <summary>
        /// Application name
        /// </summary>
        public string ApplicationName
        {
            get { return m_ApplicationName; }
            set { m_ApplicationName = value; }
        }
        /// <summary>
        /// Application version
        /// </summary>
        public string ApplicationVersion
        {
            get { return m_ApplicationVersion; }
            set { m_ApplicationVersion = value; }
        }
        /// <summary>
        /// Application ID
        /// </summary>
        public string ApplicationId
        {
            get { return m_ApplicationId; }
            set { m_ApplicationId = value; }
        }
        /// <summary>
        /// Application type
        /// </summary>
        public ApplicationCategory ApplicationType
        {
            get { return m_ApplicationType; }
            set { m_ApplicationType = value; }
        }

        /// <summary>
        /// License Unique ID
        /// </summary>
        public long LicUniqueId
        {
            get { return m_LicUniqueId; }
            set { m_LicUniqueId = value; }
        }

        /// <summary>
        /// Package unique ID
        /// </summary>
        public long PackageUniqueId
        {
            // The backing field is written in lower camel case, unlike the other fields in this
            // class.
            get { return m_packageUniqueId; }
            set { m_packageUniqueId = value; }
        }
        #endregion
    }
}
