/*
 * Runs the console's retrieve-backup, distribute and delete setting-data tasks against two
 * simulated devices. It checks each run's per-device results, the setting data left on each device
 * and the backups stored for each device. Each test builds an application with
 * SettingDataApplication, seeds device data with SetSettingData, then registers a task and runs it
 * at once. It then waits up to 120 seconds for the run's end status before reading results.
 * Distribution tests first retrieve a backup from the first device, so there is a stored backup to
 * send out.
 */
using System;
using System.Linq;
using System.Text;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Valrotro.Dam.Stubs.Device;
using Xunit;

namespace Valrotro.Dam.Tests.Worker
{
    /// <summary>
    /// The setting-data jobs (retrieve backup, distribute and delete setting data) on devices, run as the console runs
    /// them; checked by the devices' setting data, the stored backups (070 BackupLogic) and the task log.
    /// </summary>
    public partial class ApplicationJobTests
    {
        /// <summary>An application installed on both devices and in the library, with a setting data file for version 1.0.</summary>
        private long SettingDataApplication(out string o_appId)
        {
            // A new GUID per call keeps each test's application id, and so its setting data on the
            // devices and in backups, apart from those of any other test.
            o_appId = Guid.NewGuid().ToString();
            long app = InstalledApplication(o_appId);
            // Attaches a setting data file for version 1.0, with passcode "pass", to the
            // application; anything but "Success" fails the test before a task is run.
            Assert.Equal("Success", m_console.AttachSettingDataFile(new[] { app }, new[] { o_appId }, "1.0", "pass"));
            return app;
        }

        private void SetSettingData(string i_address, string i_appId, string i_data)
        {
            // The simulated device returns null when it accepts the data; any other value fails
            // the test here.
            Assert.Null(Device(i_address).SetSettingData(i_appId, Encoding.UTF8.GetBytes(i_data)));
        }

        private string SettingData(string i_address, string i_appId)
        {
            SimulatedDevice device = Device(i_address);
            // Reads under the device's own lock so the dictionary is not read while a write to it
            // holds that lock.
            lock (device.Lock)
            {
                byte[] data;
                // A missing entry gives null, which the delete tests take to mean the device's
                // data for that application was erased.
                return device.SettingData.TryGetValue(i_appId, out data) ? Encoding.UTF8.GetString(data) : null;
            }
        }

        [Fact]
        public void RetrieveBackup_OnTwoDevices()
        {
            string appId;
            long app = SettingDataApplication(out appId);
            SetSettingData(ADDRESSES[0], appId, "colour=red");
            SetSettingData(ADDRESSES[1], appId, "colour=blue");

            // Both backup kinds on both devices; DeviceResults gives one "id=result" entry per
            // device, and each device's first backup must hold only that device's own data.
            int run = m_console.RunNow(m_console.RegisterSettingDataTask(TaskType.RetrieveBackup, BackupType.Configuration | BackupType.Preference, new[] { app }, DEVICES));
            Assert.Equal("S", m_console.WaitEnd(run, 120));
            Assert.Equal(new[] { "9001=Success", "9002=Success" }, m_console.DeviceResults(run));
            Assert.Equal(new[] { appId + "=colour=red" }, m_console.BackupSettingData(m_console.Backups(DEVICES[0]).First()));
            Assert.Equal(new[] { appId + "=colour=blue" }, m_console.BackupSettingData(m_console.Backups(DEVICES[1]).First()));
        }
    

        [Fact]
        public void DistributeSetting_OnTwoDevices()
        {
            string appId;
            long app = SettingDataApplication(out appId);
            SetSettingData(ADDRESSES[0], appId, "colour=red");
            SetSettingData(ADDRESSES[1], appId, "colour=blue");
            // Only the first device is backed up, with red, so the backup to distribute holds one
            // known value.
            int run = m_console.RunNow(m_console.RegisterSettingDataTask(TaskType.RetrieveBackup, BackupType.Configuration, new[] { app }, new[] { DEVICES[0] }));
            Assert.Equal("S", m_console.WaitEnd(run, 120));
            // Changing the first device to green after the backup means finding red there
            // afterwards can only come from the distribution.
            SetSettingData(ADDRESSES[0], appId, "colour=green");

            run = m_console.RunNow(m_console.RegisterDistributeSetting(m_console.Backups(DEVICES[0]).First(), new[] { appId }, DEVICES));
            Assert.Equal("S", m_console.WaitEnd(run, 120));
            Assert.Equal(new[] { "9001=Success", "9002=Success" }, m_console.DeviceResults(run));
            // Both devices end with red, the backup's value, replacing green on the first and blue
            // on the second.
            foreach (string address in ADDRESSES) Assert.Equal("colour=red", SettingData(address, appId));
        }
    

        [Fact]
        public void DeleteSetting_OnTwoDevices_ErasesTheChosenApplication()
        {
            string appId, otherId;
            long app = SettingDataApplication(out appId);
            // A second application whose data must survive, showing the delete touches only the
            // chosen application.
            SettingDataApplication(out otherId);
            foreach (string address in ADDRESSES)
            {
                SetSettingData(address, appId, "colour=red");
                SetSettingData(address, otherId, "size=A4");
            }

            int run = m_console.RunNow(m_console.RegisterSettingDataTask(TaskType.DeleteSetting, BackupType.Configuration | BackupType.Preference, new[] { app }, DEVICES));
            Assert.Equal("S", m_console.WaitEnd(run, 120));
            Assert.Equal(new[] { "9001=Success", "9002=Success" }, m_console.DeviceResults(run));
            foreach (string address in ADDRESSES)
            {
                Assert.Null(SettingData(address, appId));
                Assert.Equal("size=A4", SettingData(address, otherId));
            }
        }
    

        [Fact]
        public void RefusingDevice_ItsResultIsRecordedInEachSettingDataJob()
        {
            string appId;
            long app = SettingDataApplication(out appId);
            SetSettingData(ADDRESSES[0], appId, "colour=red");
            SetSettingData(ADDRESSES[1], appId, "colour=blue");
            // Snapshot of the second device's backups, so the failed retrieve can be shown to add
            // none.
            long[] before = m_console.Backups(DEVICES[1]);
            // An empty Refusal on the second device; the expected results record VerifyPassword
            // for it, while the first device still succeeds.
            Device(ADDRESSES[1]).Refusal = "";
            // The same per-device results are expected from all three jobs, since the second
            // device fails each in the same way.
            string[] results = { "9001=Success", "9002=VerifyPassword" };

            int run = m_console.RunNow(m_console.RegisterSettingDataTask(TaskType.RetrieveBackup, BackupType.Configuration, new[] { app }, DEVICES));
            // With one device failed the run ends with "E" rather than "S", while the first
            // device's backup is still stored.
            Assert.Equal("E", m_console.WaitEnd(run, 120));
            Assert.Equal(results, m_console.DeviceResults(run));
            Assert.Equal(new[] { appId + "=colour=red" }, m_console.BackupSettingData(m_console.Backups(DEVICES[0]).First()));
            Assert.Equal(before, m_console.Backups(DEVICES[1]));

            // Green on the first device so that red there after the distribution shows it was
            // applied.
            SetSettingData(ADDRESSES[0], appId, "colour=green");
            run = m_console.RunNow(m_console.RegisterDistributeSetting(m_console.Backups(DEVICES[0]).First(), new[] { appId }, DEVICES));
            Assert.Equal("E", m_console.WaitEnd(run, 120));
            Assert.Equal(results, m_console.DeviceResults(run));
            Assert.Equal("colour=red", SettingData(ADDRESSES[0], appId));
            // The refusing device keeps blue: nothing was written to it.
            Assert.Equal("colour=blue", SettingData(ADDRESSES[1], appId));

            run = m_console.RunNow(m_console.RegisterSettingDataTask(TaskType.DeleteSetting, BackupType.Configuration, new[] { app }, DEVICES));
            Assert.Equal("E", m_console.WaitEnd(run, 120));
            Assert.Equal(results, m_console.DeviceResults(run));
            Assert.Null(SettingData(ADDRESSES[0], appId));
            // The delete erased only the first device's data; the refusing device still has blue.
            Assert.Equal("colour=blue", SettingData(ADDRESSES[1], appId));
        }
    

        [Fact]
        public void DistributeSetting_ToAnotherVersion_IsRefusedByTheVersionCheck()
        {
            string appId;
            long app = SettingDataApplication(out appId);
            SetSettingData(ADDRESSES[0], appId, "colour=red");
            int run = m_console.RunNow(m_console.RegisterSettingDataTask(TaskType.RetrieveBackup, BackupType.Configuration, new[] { app }, new[] { DEVICES[0] }));
            Assert.Equal("S", m_console.WaitEnd(run, 120));
            // Imports version 2.0 and installs it on the second device only, so the two devices
            // run different versions of the application.
            m_console.ImportApplication(appId, "2.0", out string url);
            Assert.Null(Device(ADDRESSES[1]).Install(url, null, false));
            SetSettingData(ADDRESSES[1], appId, "colour=blue");

            // The wizard's distribution overwrites with the version check: the layout was made for 1.0 only.
            run = m_console.RunNow(m_console.RegisterDistributeSetting(m_console.Backups(DEVICES[0]).First(), new[] { appId }, DEVICES));
            Assert.Equal("E", m_console.WaitEnd(run, 120));
            // The device on 2.0 is reported as InstallApplication and left unchanged; the one on
            // 1.0 takes the backup.
            Assert.Equal(new[] { "9001=Success", "9002=InstallApplication" }, m_console.DeviceResults(run));
            Assert.Equal("colour=red", SettingData(ADDRESSES[0], appId));
            Assert.Equal("colour=blue", SettingData(ADDRESSES[1], appId));
        }

        [Fact]
        public void PreferenceAlone_LeavesTheApplicationsSettingData()
        {
            string appId;
            long app = SettingDataApplication(out appId);
            foreach (string address in ADDRESSES) SetSettingData(address, appId, "colour=red");
            // Snapshot of the first device's backups to show that a preference-only retrieve
            // stores none.
            long[] before = m_console.Backups(DEVICES[0]);

            // The preference is the e-comm service's, which the devices do not offer; the applications' data is configuration.
            int run = m_console.RunNow(m_console.RegisterSettingDataTask(TaskType.RetrieveBackup, BackupType.Preference, new[] { app }, DEVICES));
            Assert.Equal("E", m_console.WaitEnd(run, 120));
            // Both devices report Backup and the run ends with "E", since no configuration data
            // was asked for.
            Assert.Equal(new[] { "9001=Backup", "9002=Backup" }, m_console.DeviceResults(run));
            Assert.Equal(before, m_console.Backups(DEVICES[0]));

            run = m_console.RunNow(m_console.RegisterSettingDataTask(TaskType.DeleteSetting, BackupType.Preference, new[] { app }, DEVICES));
            Assert.Equal("E", m_console.WaitEnd(run, 120));
            // A preference-only delete reports OptionNone for each device and leaves their
            // configuration data as it was.
            Assert.Equal(new[] { "9001=OptionNone", "9002=OptionNone" }, m_console.DeviceResults(run));
            foreach (string address in ADDRESSES) Assert.Equal("colour=red", SettingData(address, appId));
        }
    }
}
