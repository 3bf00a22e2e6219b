// Stand-in for Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model.ExecutedTaskInfo of the console (host):
// one run of a registered task, as the task scheduler hands it to a plug-in's task service and keeps it.
using System;

namespace Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model
{
    [Serializable]
    public partial class ExecutedTaskInfo
    {
        public ExecutedTaskInfo()
        {
            LocalTaskIds = new TaskIds();
            ClientTaskIds = new TaskIds();
            Status = ExecutedTaskStatus.Waiting;
        }

        /// <summary>Ids of the run in this console.</summary>
        public TaskIds LocalTaskIds { get; set; }

        /// <summary>Ids of the run as the requesting console knows them.</summary>
        public TaskIds ClientTaskIds { get; set; }

        public ExecutedTaskStatus Status { get; set; }

        public string TaskName { get; set; }

        public string Comment { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }
    }
}
