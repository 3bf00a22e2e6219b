/*
 * Holds one application configuration record: its ID, name, owning application's ID and name, last
 * update time and a free comment. It passes ClassId.Configuration to BaseInfo, so any BaseInfo
 * validation error raised for this object carries that class ID combined with the API code. The
 * constructor only sets defaults, and every property stores or returns its field with no checks.
 */
using System;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// Application configuration information class.
    /// </summary>
    [Serializable]
    public class ConfigurationInfo : BaseInfo
    {
        /// <summary>
        /// Configuration ID.
        /// </summary>
        private long m_ConfigurationID;

        /// <summary>
        /// Configuration name.
        /// </summary>
        private string m_ConfigurationName;

        /// <summary>
        /// Application ID.
        /// </summary>
        private string m_ApplicationID;

        /// <summary>
        /// Application name.
        /// </summary>
        private string m_ApplicationName;

        /// <summary>
        /// Update time.
        /// </summary>
        private DateTime m_UpdateTime;

        /// <summary>
        /// Comment.
        /// </summary>
        private string m_Comment;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigurationInfo() : base( ClassId.Configuration )
        {
            // The BaseInfo constructor has already started tracing for BaseInfo; this starts it
            // again for ConfigurationInfo against the same info file.
            SrvcTrace.TraceStart( typeof( ConfigurationInfo ), InfoXMLFilePath.INFOMATION_XML_FILE_NAME );
            // Zero ID and null names are only defaults until set; nothing in this class rejects
            // them.
            m_ConfigurationID   = 0;
            m_ConfigurationName = null;
            m_ApplicationID     = null;
            m_ApplicationName   = null;
            // DateTime.MinValue is the default until a real update time is assigned.
            m_UpdateTime        = DateTime.MinValue;
            // Comment starts as an empty string, unlike the name fields, so reading it on a new
            // instance gives "" rather than null.
            m_Comment           = string.Empty;
        }

        /// <summary>
        /// Property of m_ConfigurationID.
        /// </summary>
        public long ConfigurationID
        {
            get
            {
                return m_ConfigurationID;
            }
            set
            {
                // Stored as given: BaseInfo.ValidateKeyZero exists but is not called, so zero or
                // negative IDs are accepted.
                m_ConfigurationID = value;
            }
        }

        /// <summary>
        /// Property of m_ConfigurationName.
        /// </summary>
        public string ConfigurationName
        {
            get
            {
                return m_ConfigurationName;
            }
            set
            {
                // No length or null check here; BaseInfo.ValidateString is not applied.
                m_ConfigurationName = value;
            }
        }

        /// <summary>
        /// Property of m_ApplicationID.
        /// </summary>
        public string ApplicationID
        {
            get
            {
                return m_ApplicationID;
            }
            set
            {
                m_ApplicationID = value;
            }
        }

        /// <summary>
        /// Property of m_ApplicationName.
        /// </summary>
        public string ApplicationName
        {
            get
            {
                return m_ApplicationName;
            }
            set
            {
                m_ApplicationName = value;
            }
        }

        /// <summary>
        /// Property of UpdateTime.
        /// </summary>
        public DateTime UpdateTime
        {
            get
            {
                return m_UpdateTime;
            }
            set
            {
                // Stored unchanged, including its DateTimeKind.
                m_UpdateTime = value;
            }
        }

        /// <summary>
        /// Property of m_Comment.
        /// </summary>
        public string Comment
        {
            get
            {
                return m_Comment;
            }
            set
            {
                // Null may be assigned, replacing the empty-string default.
                m_Comment = value;
            }
        }
    }
}
