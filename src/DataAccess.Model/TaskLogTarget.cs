/*
 * Base for the per-item entries of a task log, holding the task type and the item's result.
 * TaskLogApplication, TaskLogBackup and TaskLogSettingData derive from it, and each calls this
 * constructor first. It passes ClassId.TaskLog to BaseInfo, so every entry starts with type
 * Unknown and result NoExecuted.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Type;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// TaskLogDevice keeps entries in a List&lt;TaskLogTarget&gt;, so the derived kinds are all
    /// held through this type.
    /// </summary>
    [Serializable]
    public class TaskLogTarget : BaseInfo
    {
        #region Member variable
        /// <summary>
        /// Task Type
        /// </summary>
        private TaskType m_Type;
        /// <summary>
        /// Result
        /// </summary>
        private ApplicationResultType m_Result;
        #endregion

        #region Constractor
        /// <summary>
        /// Constructor
        /// </summary>
        public TaskLogTarget()
            : base(ClassId.TaskLog)
        {
            SrvcTrace.TraceStart(typeof(TaskLog),
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // The type starts as Unknown and the result as NoExecuted.
            m_Type = TaskType.Unknown;
            // NoExecuted stays until a result is assigned, so an item that was never processed
            // still reads as not executed.
            m_Result = ApplicationResultType.NoExecuted;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Task Type
        /// </summary>
        public TaskType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        /// <summary>
        /// Result
        /// </summary>
        public ApplicationResultType Result
        {
            get { return m_Result; }
            set { m_Result = value; }
        }
        #endregion
    }
}
