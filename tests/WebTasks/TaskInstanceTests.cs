/*
 * Checks how the plug-in's wizard classes turn a wizard's selections into task data, and how two
 * page helpers behave. Each test builds its inputs in memory, calls one wizard or helper method,
 * and asserts on what that call writes into the TaskData passed by ref or returns. The tests share
 * no state and can run in any order.
 */
using System.Collections;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass;
using System.Data;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Xunit;
using DistributeSettingData = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance.DistributeSettingData;

namespace Valrotro.Dam.Tests.WebTasks
{
    /// <summary>The task wizards' selections as the task data the worker runs.</summary>
    public class TaskInstanceTests
    {
        /// <summary>
        /// Builds a selected-device row as the device select step returns it. The install test
        /// gives device 1 group 3 to check that the group reaches ParentGroupId.
        /// </summary>
        private static SelectDeviceData_ipv6 device(long i_id, int i_group)
        {
            return new SelectDeviceData_ipv6 { DeviceID = i_id, BelongGroupID = i_group };
        }

        [Fact]
        public void InstallTaskSendsOnlyTheTickedLicenceOfEachDeviceAndKeepsStartOnInstall()
        {
            Application app = new Application();
            app.AppUniqueID = 7;
            // The licence table and the ticked list use keys from the same concatenation of
            // application type, application key and device id, so the two match.
            string key1 = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(Constants_Common.AppType.APPLICATION.ToString(), "7", "1");
            string key2 = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(Constants_Common.AppType.APPLICATION.ToString(), "7", "2");
            ApplicationLicense lic = new ApplicationLicense();
            lic.LicenseUniqueID = 42;
            // Both devices are offered licence 42, but only key1 (device 1) is ticked. Device 1
            // should get LicenseSelectFlag true and device 2 false.
            Hashtable table = new Hashtable { { key1, new List<ApplicationLicense> { lic } }, { key2, new List<ApplicationLicense> { lic } } };
            TaskData data = new TaskData();
            // TaskInfo is preset with TaskID 5 and StartOnInstall true. The assertions then show
            // that SetTaskData keeps both values on the InstallTask instead of replacing them.
            data.TaskInfo = new InstallTask { TaskID = 5, StartOnInstall = true };

            // The targets come back in device order. TargetList[0] is device 1 in group 3, and
            // TargetList[1] is device 2.
            new InstallApplication().SetTaskData(ref data, new List<SelectDeviceData_ipv6> { device(1, 3), device(2, 0) },
                new List<Application> { app }, new List<NativeApplication>(), new List<TargetPackageInfo>(), table, new List<string> { key1 });

            InstallTask task = Assert.IsType<InstallTask>(data.TaskInfo);
            Assert.Equal(5, task.TaskID);
            Assert.Equal(TaskType.InstallApp, task.Type);
            Assert.True(task.StartOnInstall);
            Assert.Equal(2, task.TargetList.Count);
            Assert.Equal(3, task.TargetList[0].ParentGroupId);
            TargetApplication first = task.TargetList[0].DistributeApplicationList[0];
            TargetApplication second = task.TargetList[1].DistributeApplicationList[0];
            Assert.Equal(7, first.AppUniqueID);
            Assert.Equal(42, first.LicenseUniqueID);
            Assert.True(first.LicenseSelectFlag);
            Assert.False(second.LicenseSelectFlag);
        }

        [Fact]
        public void InstallConfirmCountsTheApplicationsAndDevicesOfTheTickedRows()
        {
            // There are three ticked rows: application 7 on devices 1 and 2, and a NATIVE row with
            // key 7 on device 2. The expected counts are 2 and 2. So the native row counts as a
            // second application, while device 2 is counted once.
            List<string> ticked = new List<string>
            {
                DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(Constants_Common.AppType.APPLICATION.ToString(), "7", "1"),
                DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(Constants_Common.AppType.APPLICATION.ToString(), "7", "2"),
                DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(Constants_Common.AppType.NATIVE.ToString(), "7", "2"),
            };
            TaskData data = new TaskData();

            new InstallApplication().SetDispItem(ref data, ticked);

            Assert.Equal(2, data.TaskComfirmDisplayInfo.ApplicationCount);
            Assert.Equal(2, data.TaskComfirmDisplayInfo.DeviceCount);
            Assert.False(data.TaskComfirmDisplayInfo.DeviceGroupVisible);
        }

        [Fact]
        public void StartTaskGivesItsDevicesAndGroupsBackToTheDeviceSelect()
        {
            Application app = new Application();
            app.AppUniqueID = 9;
            TaskData data = new TaskData();
            StartApplication start = new StartApplication();

            // One device (4), one group (8) and one application (9) go in. GetDeviceInfoList then
            // has to give the group and the device back in separate lists.
            start.SetTaskData(ref data, new List<SelectDeviceData_ipv6> { device(4, 0) },
                new List<SelectGroupData> { new SelectGroupData { GroupID = 8 } }, new List<Application> { app });
            List<EditInfoGroup> groups = new List<EditInfoGroup>();
            List<EditInfoDevice> devices = new List<EditInfoDevice>();
            start.GetDeviceInfoList(data, ref groups, ref devices);

            Assert.Equal(TaskType.StartApp, data.TaskInfo.Type);
            Assert.Equal(1, start.GetTargetAppCount(data));
            Assert.Equal(8, Assert.Single(groups).GroupID);
            Assert.Equal(4, Assert.Single(devices).DeviceID);
        }

        [Fact]
        public void DistributeTaskKeepsTheVersionCheckAndDistributeTypeOfTheSettingStep()
        {
            TaskData data = new TaskData();
            // CheckVersion and DistributeType are set on the task before the setting step runs.
            // The assertions prove that SetTaskData leaves them as they were.
            data.TaskInfo = new DistributeSettingDataTask { CheckVersion = true, DistributeType = DistributeType.ImportAfterDelete };
            BackupInfo backup = new BackupInfo();
            backup.BackupID = 12;
            DistributeSettingData distribute = new DistributeSettingData();

            distribute.SetTaskData(ref data, new List<SelectDeviceData_ipv6> { device(1, 0) }, new List<SelectGroupData>(), backup,
                BackupType.Preference, new List<string>(), new List<string> { "app" }, false);
            // The outputs start opposite to their expected values (None, and all true), so passing
            // assertions show that GetTargetInfo wrote each of them.
            BackupType type = BackupType.None;
            List<string> conf = new List<string>();
            List<string> pref = new List<string>();
            bool all = true;
            distribute.GetTargetInfo(data, ref type, ref conf, ref pref, ref all);

            DistributeSettingDataTask task = Assert.IsType<DistributeSettingDataTask>(data.TaskInfo);
            Assert.True(task.CheckVersion);
            Assert.Equal(DistributeType.ImportAfterDelete, task.DistributeType);
            Assert.Equal(12, task.BackupID);
            Assert.Equal(BackupType.Preference, type);
            Assert.Equal("app", Assert.Single(pref));
            Assert.False(all);
        }

        [Fact]
        public void OnlyAnEarlierInstalledVersionIsMigrated()
        {
            PluginControl control = new PluginControl();
            // Only version V203 is expected to be migrated. Not installed and V204 both give
            // false.
            Assert.True(control.ConfirmIsMigration(new PluginVersion { Version = Definition.INSTALL_VERSION_V203 }));
            foreach (int version in new[] { Definition.INSTALL_VERSION_NOT_INSTALLED, Definition.INSTALL_VERSION_V204 })
            {
                Assert.False(control.ConfirmIsMigration(new PluginVersion { Version = version }));
            }
        }

        [Fact]
        public void LicenceListIsSortedAndAnEmptyListKeepsOneDummyRow()
        {
            ApplicationLicense b = new ApplicationLicense();
            b.LicenseUniqueID = 2;
            b.LicenseName = "b";
            ApplicationLicense a = new ApplicationLicense();
            a.LicenseUniqueID = 1;
            a.LicenseName = "a";
            // The table starts null and is passed by ref to both grid calls, the second of them
            // with an empty list.
            DataTable table = null;
            LicenseGridView grid = new LicenseGridView();

            // The licences are given as b then a. Sorting ascending by licence name puts a (id 1)
            // first, so view[1] is b, whose type column should read NORMAL.
            DataView view = grid.CreateGridView(ref table, Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSENAME, "ASC",
                new List<ApplicationLicense> { b, a }, null, null);
            // An empty licence list still gives exactly one row, marked with the dummy-row value
            // in its licence key column.
            DataView empty = grid.CreateGridView(ref table, Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSENAME, "ASC",
                new List<ApplicationLicense>(), null, null);

            Assert.Equal("1", view[0][Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSEKEY]);
            Assert.Equal(Constants_Common.LicType.NORMAL.ToString(), view[1][Constants_LicenseCreate.COLUMN_LICENSELIST_TYPE]);
            Assert.Equal(Constants_Common.string_DummyRow, empty[0][Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSEKEY]);
            Assert.Equal(1, empty.Count);
        }
    }
}
