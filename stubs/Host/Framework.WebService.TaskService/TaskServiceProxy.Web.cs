// Stand-in for Selnevel.ManagementConsole.Framework.WebService.TaskService.TaskServiceProxy of the console (host),
// the part the web pages call: asking the console's scheduler to run a registered task now. The
// run is recorded as waiting in the console's record of runs, where the scheduler picks it up.
using System;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model;

namespace Selnevel.ManagementConsole.Framework.WebService.TaskService
{
    public partial class TaskServiceProxy
    {
        /// <summary>Queues a run of the registered task; returns the new run's executed task id.</summary>
        public int Execute(int i_registeredTaskId)
        {
            RegisteredTaskInfo task = new RegisteredTask().Get(i_registeredTaskId);
            if (task == null)
            {
                throw new ArgumentException("No registered task " + i_registeredTaskId, "i_registeredTaskId");
            }
            ExecutedTaskInfo run = new ExecutedTaskInfo();
            run.LocalTaskIds.RegisteredTaskId = i_registeredTaskId;
            run.TaskName = task.TaskName;
            run.Comment = task.Comment;
            run.StartTime = DateTime.Now;
            return new ExecutedTask().Add(run);
        }
    }
}
