/*
 * Declares the task log operations: storing a log, recording one device's result under a task
 * type, reading a log whole or for one device, reading a single device entry, rebuilding a task
 * for recovery from a log, and cleaning up.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL
{
    /// <summary>
    /// Data layer of the task logs (table DamTaskLog and its DamTaskLog_* tables).
    /// </summary>
    public interface ITaskLog
    {
        void Set(Model.TaskLog i_taskLogInfo);
        void SetResult(int i_TaskLogID, TaskLogDevice i_Device, TaskType i_TaskType);
        Model.TaskLog Get(int i_taskLogID);
        /// <summary>
        /// This overload narrows the log to one device id, unlike the single-argument Get.
        /// </summary>
        Model.TaskLog Get(int i_TaskLogID, long i_DeviceID);
        TaskLogDevice GetTaskLogDevice(int i_taskLogId, long i_deviceId);
        Model.Task GetRecoveryTask(int i_taskLogID);
        void CleanUp();
    }
}
