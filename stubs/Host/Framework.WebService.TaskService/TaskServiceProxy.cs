// Stand-in for Selnevel.ManagementConsole.Framework.WebService.TaskService.TaskServiceProxy of the console (host):
// the client of the console's task web service, through which a plug-in reports that a task run has
// ended. Here the report is written straight into the console's record of runs (ExecutedTask).
using System;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;

namespace Selnevel.ManagementConsole.Framework.WebService.TaskService
{
    public partial class TaskServiceProxy
    {
        public void NotifyTermination(ExecutedTaskInfo i_taskInfo)
        {
            if (i_taskInfo == null) throw new ArgumentNullException("i_taskInfo");
            ExecutedTask store = new ExecutedTask();
            ExecutedTaskInfo stored = store.Get(i_taskInfo.LocalTaskIds.ExecutedTaskId) ?? i_taskInfo;
            stored.Status = i_taskInfo.Status;
            stored.EndTime = DateTime.Now;
            store.Update(stored);
        }
    }
}
