using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm
{
    /// <summary>
    /// Task data
    /// </summary>
    [System.Serializable]
    public class TaskData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TaskData()
        {
        }

        /// <summary>
        /// Task state
        /// </summary>
        public enum TASK_STATE
        {
            /// <summary>
            /// Add status
            /// </summary>
            ADDED,
            /// <summary>
            /// Update state pressing button
            /// </summary>
            UPDATE,
            /// <summary>
            ///  Edit status
            /// </summary>
            EDIT,
            /// <summary>
            /// Task recovery
            /// </summary>
            RECOVER,
            /// <summary>
            /// Copy of a registered task, registered as a new task
            /// </summary>
            COPY,
            // The wizards and task pages name the same states in their own words.
            NEW = ADDED, NewEntry = ADDED, NONE = ADDED, TASK_REGIST = ADDED, TASK_STATE_CREATE = ADDED, ON_CREATE = ADDED,
            TASKEDIT = EDIT, TASK_EDIT = EDIT, ON_EDIT = EDIT, Update = EDIT, TASK_STATE_EXECUTE = EDIT,
            TASKRECOVER = RECOVER, TASK_RECOVER = RECOVER, ON_RECOVERY = RECOVER, Recovery = RECOVER,
            Copy = COPY, TASK_COPY = COPY, TASK_STATE_COPY = COPY, TASKBACKUPON = COPY
        };

        /// <summary>
        /// Task name
        /// </summary>
        private string m_taskName = string.Empty;

        /// <summary>
        /// Task comment
        /// </summary>
        private string m_taskComment = string.Empty;

        /// <summary>
        /// Task state
        /// </summary>
        private TASK_STATE m_state;

        /// <summary>
        /// Task registration information
        /// </summary>
        private Task m_taskInfo = new Task();

        /// <summary>
        /// Task confirmation information
        /// </summary>
        private TaskConfirmDisplayData m_taskComfirmDisplayInfo = new TaskConfirmDisplayData();

        /// <summary>
        /// Certification information device list
        /// </summary>
        private List<DeviceAuthentication> m_deviceAuthInfoList = new List<DeviceAuthentication>();

        /// <summary>
        /// Task name
        /// </summary>
        public string TaskName
        {
            get
            {
                // Returns null if a caller assigned null, even though the field starts as an empty
                // string.
                return this.m_taskName;
            }
            set
            {
                this.m_taskName = value;
            }
        }

        /// <summary>
        /// Task comment
        /// </summary>
        public string TaskComment
        {
            get
            {
                return this.m_taskComment;
            }
            set
            {
                this.m_taskComment = value;
            }
        }

        /// <summary>
        /// Task state
        /// </summary>
        public TASK_STATE State
        {
            // Defaults to ADDED, the first enum member, when no state has been assigned.
            get { return m_state; }
            set { m_state = value; }
        }

        /// <summary>
        /// Task registration information
        /// </summary>
        public Task TaskInfo
        {
            get { return m_taskInfo; }
            // Accepts null, which replaces the default empty Task. Because the class is
            // serializable, the assigned object must be serializable too.
            set { m_taskInfo = value; }
        }

        /// <summary>
        /// Task confirmation information
        /// </summary>
        public TaskConfirmDisplayData TaskComfirmDisplayInfo
        {
            get
            {
                return this.m_taskComfirmDisplayInfo;
            }
            set
            {
                // Accepts null, which replaces the default instance. The assigned value is
                // serialized with this object, so its type must be serializable.
                this.m_taskComfirmDisplayInfo = value;
            }
        }

        /// <summary>
        /// Certification information device list
        /// </summary>
        public List<DeviceAuthentication> DeviceAuthInfoList
        {
            // Returns the stored list itself, so callers add and remove devices on this object
            // directly. The list starts empty rather than null.
            get { return m_deviceAuthInfoList; }
            // Accepts null, which replaces the empty default list. DeviceAuthentication items are
            // serialized with this object.
            set { m_deviceAuthInfoList = value; }
        }
    }

}
