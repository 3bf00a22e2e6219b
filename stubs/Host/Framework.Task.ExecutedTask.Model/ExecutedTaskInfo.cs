// Stand-in for Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model.ExecutedTaskInfo of the console (host):
// one run of a registered task, as the task scheduler hands it to a plug-in's task service and keeps it.
using System;
using System.Xml.Serialization;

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

        [XmlIgnore]
        public ExecutedTaskStatus Status { get; set; }

        /// <summary>The status as its one-letter code (the form the console stores).</summary>
        [XmlElement("Status")]
        public string StatusCode
        {
            get { return Status == null ? null : Status.ToString(); }
            set { Status = string.IsNullOrEmpty(value) ? null : ExecutedTaskStatus.FromChar(value[0]); }
        }

        public string TaskName { get; set; }

        public string Comment { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }
    }
}
