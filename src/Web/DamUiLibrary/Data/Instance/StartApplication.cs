using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance
{
    /// <summary>
    /// The start-application task of the task wizard (the start wizard and the registered task
    /// page): the StartTask of the task data, through ApplicationTargetTask.
    /// </summary>
    public class StartApplication : ApplicationTargetTask<StartTask>
    {
        /// <summary>The task type the task is stored with.</summary>
        protected override TaskType Type { get { return TaskType.StartApp; } }

        /// <summary>The task's applications.</summary>
        protected override List<long> ApplicationIdList(StartTask i_task) { return i_task.ApplicationIdList; }

        /// <summary>The task's devices.</summary>
        protected override List<TargetDevice> DeviceList(StartTask i_task) { return i_task.DeviceList; }

        /// <summary>The task's device groups.</summary>
        protected override List<TargetGroup> GroupList(StartTask i_task) { return i_task.GroupList; }
    }
}
