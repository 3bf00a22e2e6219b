// Stand-in for the console's registered task model (Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model.RegisteredTaskInfo):
// a task a plug-in registered with the console's scheduler: its function, name, owner and schedule.
using System;

namespace Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model
{
    [Serializable]
    public partial class RegisteredTaskInfo
    {
        public RegisteredTaskInfo()
        {
        }

        /// <param name="i_functionName">The plug-in function that runs the task.</param>
        /// <param name="i_taskName">The name the user gave the task.</param>
        public RegisteredTaskInfo(string i_functionName, string i_taskName)
        {
            FunctionName = i_functionName;
            TaskName = i_taskName;
        }

        public int TaskId { get; set; }
        public string FunctionName { get; set; }
        public string TaskName { get; set; }
        public string Comment { get; set; }
        public long UserId { get; set; }
        /// <summary>True when the task runs once, as soon as it is registered.</summary>
        public bool Immediate { get; set; }
        /// <summary>When a scheduled task runs first.</summary>
        public DateTime StartTime { get; set; }
    }
}
