using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance
{
    /// <summary>
    /// The uninstall-application task of the task wizard (the uninstall wizard and the registered task
    /// page): the UninstallTask of the task data, through ApplicationTargetTask.
    /// </summary>
    public class UnInstallApplication : ApplicationTargetTask<UninstallTask>
    {
        /// <summary>The task type the task is stored with.</summary>
        protected override TaskType Type { get { return TaskType.UninstallApp; } }

        /// <summary>The task's applications.</summary>
        protected override List<long> ApplicationIdList(UninstallTask i_task) { return i_task.ApplicationIdList; }

        /// <summary>The task's devices.</summary>
        protected override List<TargetDevice> DeviceList(UninstallTask i_task) { return i_task.DeviceList; }

        /// <summary>The task's device groups.</summary>
        protected override List<TargetGroup> GroupList(UninstallTask i_task) { return i_task.GroupList; }

        /// <summary>
        /// Get the devices and device groups a task targets, to show them as picked again.
        /// </summary>
        public new void GetDeviceInfoList(TaskData i_taskData, out List<EditInfoGroup> o_groupList, out List<EditInfoDevice> o_deviceList)
        {
            o_groupList = new List<EditInfoGroup>();
            o_deviceList = new List<EditInfoDevice>();
            base.GetDeviceInfoList(i_taskData, ref o_groupList, ref o_deviceList);
        }

        /// <summary>
        /// Get the applications a task uninstalls (those still registered).
        /// </summary>
        public void GetAppList(TaskData i_taskData, out List<Application> o_appList)
        {
            o_appList = GetAppliList(i_taskData);
        }
    }
}
