// Stand-in for Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model.TaskIds of the console (host):
// the registered task id and the id of one of its runs.
using System;

namespace Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model
{
    [Serializable]
    public partial class TaskIds
    {
        public int RegisteredTaskId { get; set; }

        public int ExecutedTaskId { get; set; }
    }
}
