using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance
{
    /// <summary>
    /// The retrieve-backup task of the task wizard (the backup retrieve wizard): the BackupTask of the task data, through
    /// SettingDataTargetTask.
    /// </summary>
    public class BackupRetrieve : SettingDataTargetTask<BackupTask>
    {
        /// <summary>The task type the task is stored with.</summary>
        protected override TaskType Type { get { return TaskType.RetrieveBackup; } }

        /// <summary>The task's devices.</summary>
        protected override List<TargetDevice> DeviceList(BackupTask i_task) { return i_task.DeviceList; }

        /// <summary>The task's device groups.</summary>
        protected override List<TargetGroup> GroupList(BackupTask i_task) { return i_task.GroupList; }

        /// <summary>The task's applications.</summary>
        protected override List<long> AppUniqueIDList(BackupTask i_task) { return i_task.AppUniqueIDList; }

        /// <summary>The task's kinds of setting data.</summary>
        protected override BackupType TargetType(BackupTask i_task) { return i_task.TargetType; }

        /// <summary>Whether the task targets all applications.</summary>
        protected override bool TargetAllApplication(BackupTask i_task) { return i_task.TargetAllApplication; }

        /// <summary>Sets the task's targets.</summary>
        protected override void SetTargets(BackupTask i_task, BackupType i_target, bool i_allApplications,
            List<TargetDevice> i_deviceList, List<TargetGroup> i_groupList, List<long> i_appList)
        {
            i_task.TargetType = i_target;
            i_task.TargetAllApplication = i_allApplications;
            i_task.DeviceList = i_deviceList;
            i_task.GroupList = i_groupList;
            i_task.AppUniqueIDList = i_appList;
        }

        /// <summary>Sets the confirm step's all-applications flag and kinds of setting data.</summary>
        protected override void SetDispTarget(TaskConfirmDisplayData io_disp, bool i_allApplications, TaskConfirmDisplayData.ViewBackupType i_target)
        {
            io_disp.GetBackupAppTargetAll = i_allApplications;
            io_disp.GetBackupTargetType = i_target;
        }

        /// <summary>
        /// Get what a task targets: the kinds of setting data, the applications (those still
        /// registered) and whether it targets all applications.
        /// </summary>
        public void GetBackupTargetInfo(TaskData i_taskData, ref BackupType o_target, ref List<Application> o_appList, ref bool o_allApplications)
        {
            GetTargetInfo(i_taskData, ref o_target, ref o_appList, ref o_allApplications);
        }
    }
}
