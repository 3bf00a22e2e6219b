using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL
{
    /// <summary>
    /// Data layer of the registered tasks (table DamTask and its DamTask_* tables).
    /// </summary>
    public interface ITask
    {
        void Add(Model.Task i_taskInfo);
        void Set(Model.Task i_taskInfo);
        List<Model.Task> Enum(List<int> i_taskIDs);
        void Remove(List<int> i_taskIDs);
    }
}
