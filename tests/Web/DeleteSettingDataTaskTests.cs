/*
 * Tests `DeleteSettingData`, the wizard logic that turns the selected devices, backup types and
 * applications into a `DeleteSettingDataTask` held in a `TaskData`. `SetTaskData` fills `TaskInfo`
 * through its `ref` argument. `GetRegisteTaskDetailInfo` and `SetDispItem` then derive the confirm
 * and detail page values from that task, so they are called after it.
 */
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass;
using Xunit;

namespace Valrotro.Dam.Tests.Web
{
    /// <summary>The task the delete setting data wizard (024) builds from its selections.</summary>
    public class DeleteSettingDataTaskTests
    {
        /// <summary>
        /// Builds applications that carry only their unique ids, the one field the task keeps from
        /// them in these tests.
        /// </summary>
        private static List<Application> apps(params long[] i_keys)
        {
            List<Application> list = new List<Application>();
            foreach (long key in i_keys)
            {
                Application app = new Application();
                app.AppUniqueID = key;
                list.Add(app);
            }
            return list;
        }

        [Fact]
        public void SelectionsBecomeADeleteSettingTaskThatTheDetailPageCounts()
        {
            DeleteSettingData logic = new DeleteSettingData();
            TaskData taskData = new TaskData();
            List<SelectDeviceData_ipv6> devices = new List<SelectDeviceData_ipv6>
            {
                new SelectDeviceData_ipv6 { DeviceID = 11, BelongGroupID = 0 },
                new SelectDeviceData_ipv6 { DeviceID = 12, BelongGroupID = 0 },
            };
            // Two devices outside any group (`BelongGroupID` 0), no group list, two backup types,
            // not all applications, and the applications 5 and 7.
            logic.SetTaskData(devices, null, BackupType.Configuration | BackupType.Preference, false, apps(5, 7), ref taskData);

            DeleteSettingDataTask task = Assert.IsType<DeleteSettingDataTask>(taskData.TaskInfo);
            Assert.Equal(TaskType.DeleteSetting, task.Type);
            // The task keeps the devices in the order they were selected.
            Assert.Equal(new long[] { 11, 12 }, task.DeviceList.ConvertAll(d => d.DeviceId).ToArray());
            Assert.Equal(new List<long> { 5, 7 }, task.AppUniqueIDList);

            // The sentinels -1 and true differ from the expected results, so each assert below
            // shows that its `ref` value was written.
            int groups = -1, deviceCount = -1, appCount = -1;
            bool all = true;
            TaskConfirmDisplayData.ViewBackupType view = TaskConfirmDisplayData.ViewBackupType.None;
            logic.GetRegisteTaskDetailInfo(taskData, ref groups, ref deviceCount, ref view, ref all, ref appCount);
            Assert.Equal(0, groups);
            Assert.Equal(2, deviceCount);
            // With both Configuration and Preference chosen, the view type comes back as `All`
            // rather than either one alone.
            Assert.Equal(TaskConfirmDisplayData.ViewBackupType.All, view);
            // Comes back false because this task names its applications instead of targeting all
            // of them.
            Assert.False(all);
            Assert.Equal(2, appCount);
        }

        [Fact]
        public void AllApplicationsTaskKeepsNoApplicationListAndHidesItsCount()
        {
            DeleteSettingData logic = new DeleteSettingData();
            TaskData taskData = new TaskData();
            // The all-applications flag is true here, so the application 5 passed in is not
            // expected in the task's list.
            logic.SetTaskData(null, null, BackupType.Preference, true, apps(5), ref taskData);
            // Fills the confirm page's display data that the last two asserts read.
            logic.SetDispItem(BackupType.Preference, 1, 0, 0, true, ref taskData);

            DeleteSettingDataTask task = Assert.IsType<DeleteSettingDataTask>(taskData.TaskInfo);
            Assert.True(task.TargetAllApplication);
            Assert.Empty(task.AppUniqueIDList);
            // A task for all applications has no count to show, so the confirm page hides the
            // application item.
            Assert.False(taskData.TaskComfirmDisplayInfo.ApplicationVisible);
            Assert.Equal(TaskConfirmDisplayData.ViewBackupType.Preference, taskData.TaskComfirmDisplayInfo.DelBackupTargetType);
        }
    }
}
