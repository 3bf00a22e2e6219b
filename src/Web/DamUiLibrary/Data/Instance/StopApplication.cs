using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance
{
    /// <summary>
    /// The stop-application task of the task wizard (the stop wizard and the registered task
    /// page): the StopTask of the task data, through ApplicationTargetTask.
    /// </summary>
    public class StopApplication : ApplicationTargetTask<StopTask>
    {
        /// <summary>The task type the task is stored with.</summary>
        protected override TaskType Type { get { return TaskType.StopApp; } }

        /// <summary>The task's applications.</summary>
        protected override List<long> ApplicationIdList(StopTask i_task) { return i_task.ApplicationIdList; }

        /// <summary>The task's devices.</summary>
        protected override List<TargetDevice> DeviceList(StopTask i_task) { return i_task.DeviceList; }

        /// <summary>The task's device groups.</summary>
        protected override List<TargetGroup> GroupList(StopTask i_task) { return i_task.GroupList; }
    }
}
