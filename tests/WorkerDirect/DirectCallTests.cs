using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Valrotro.Dam.Stubs.Device;
using Valrotro.Dam.Tests.Worker;
using Xunit;
using WorkerProcess = Valrotro.Dam.Tests.Worker.Worker;

namespace Valrotro.Dam.Tests.WorkerDirect
{
    /// <summary>
    /// The calls the pages make to the worker directly: 070's logic classes (and 036's set-up code) call 072's
    /// CommunicationNonTaskProcedure, which starts the worker if needed and calls its Stub over remoting; the
    /// worker reaches the device stand-in or the stored data. Also the worker's side of a task's terminate.
    /// </summary>
    public class DirectCallTests : IDisposable
    {
        private const long DEVICE = 9101;
        private const string ADDRESS = "127.0.0.4";

        private readonly AppDomain m_domain;
        private readonly ConsoleSide m_console;
        private readonly PageSide m_pages;
        private readonly DeviceServer m_devices;

        public DirectCallTests()
        {
            m_console = ConsoleSide.Create(out m_domain);
            m_console.WriteDevices(new[] { DEVICE }, new[] { ADDRESS });
            m_pages = PageSide.Create(m_domain);
            m_devices = Program.Create(Path.Combine(WorkerProcess.BinDir, "run", "ManagedDevices.xml"),
                Path.Combine(WorkerProcess.BinDir, "Valrotro.Dam.WorkerProcess.Setting.xml"), "admin", "3.0", new Dictionary<string, string>());
            m_devices.Start();
        }

        public void Dispose()
        {
            // Under Mono 072 starts a worker at each call (it never sees the running one); such a worker may
            // take the port once the first has shut down: shut down until none listens.
            for (int i = 0; i < 5 && WorkerProcess.WaitListening(0); i++)
            {
                try { WorkerProcess.WithStub(stub => stub.Shutdown(false)); } catch (Exception) { }
                Thread.Sleep(2000);
            }
            m_devices.Dispose();
            AppDomain.Unload(m_domain);
        }

        [Fact]
        public void SmsAuthentication_TheDeviceChecksThePassword()
        {
            Assert.Equal(Constants_Common.TestAuthResult.Success, m_pages.TestSms(DEVICE, "admin"));
            Assert.Equal(Constants_Common.TestAuthResult.AuthenticationFailure, m_pages.TestSms(DEVICE, "wrong"));
            Assert.Contains("VerifyPassword", m_devices.Devices.Single().Calls);
        }

        [Fact]
        public void SmsAuthentication_ADeviceThatRefusesOrCannotBeReachedIsNotPassed()
        {
            m_devices.Devices.Single().Refusal = "ApplicationOperation-99-refused";
            Assert.Equal(Constants_Common.TestAuthResult.AuthenticationFailure, m_pages.TestSms(DEVICE, "admin"));
            m_devices.Dispose();
            Assert.Equal(Constants_Common.TestAuthResult.AuthenticationFailure, m_pages.TestSms(DEVICE, "admin"));
        }

        [Fact]
        public void WlsAuthentication_AsksTheDevicesSignInServiceForItsPolicy()
        {
            // No sign-in service answers here (the README says where Mono would stop 003 past it).
            using (SilentDevices signIn = new SilentDevices(new[] { ADDRESS }, 8000, false))
            {
                Assert.Equal(Constants_Common.TestAuthResult.AuthenticationFailure, m_pages.TestWls(DEVICE, "user1", "secret"));
                Assert.StartsWith("POST /wls/WLSPolicyService.actv ", signIn.Requests.Single());
            }
        }

        [Fact]
        public void BackupDetail_ListsTheApplicationsWhoseDataTheBackupHolds()
        {
            long id = m_pages.StoreBackup("detail-" + Guid.NewGuid().ToString("N"), new[] { "app.c1", "app.c2" }, new[] { "app.p1" });

            FileAccessResult detail = m_pages.Detail(id, false);

            Assert.Equal(FileAccessState.Success, detail.State);
            Assert.Equal(new[] { "app.c1", "app.c2" }, detail.ConfigAppIdList);
            Assert.Equal(new[] { "app.p1" }, detail.PrefAppIdList);
        }

        [Fact]
        public void BackupExportedToAFile_IsImportedWithItsPasscode()
        {
            string name = "export-" + Guid.NewGuid().ToString("N");
            FileAccessState state;
            byte[] file = m_pages.Export(m_pages.StoreBackup(name, new[] { "app.conf" }, new[] { "app.pref" }), "pass1", out state);
            Assert.Equal(FileAccessState.Success, state);

            Assert.Equal(FileAccessState.Success, m_pages.Import(file, name + "-imported", "pass1").State);

            FileAccessResult detail = m_pages.Detail(Assert.Single(m_pages.BackupsNamed(name + "-imported")), false);
            Assert.Equal(new[] { "app.conf" }, detail.ConfigAppIdList);
            Assert.Equal(new[] { "app.pref" }, detail.PrefAppIdList);
        }

        [Fact]
        public void BackupFile_AWrongPasscodeAndAnUnknownBackupAreRefused()
        {
            string name = "refused-" + Guid.NewGuid().ToString("N");
            long id = m_pages.StoreBackup(name, new[] { "app.conf" }, new string[0]);
            FileAccessState state;
            byte[] file = m_pages.Export(id, "pass1", out state);

            // 062 AESCrawler tells a wrong passcode by the AES padding (PKCS7) it leaves: about once in 256 files the
            // padding still looks right, and the unzip that follows refuses the file instead.
            Assert.Contains(m_pages.Import(file, name + "-imported", "pass2").State, new[] { FileAccessState.InvalidPasscode, FileAccessState.InvalidFile });
            Assert.Empty(m_pages.BackupsNamed(name + "-imported"));

            Assert.Equal(FileAccessState.NoTarget, m_pages.Detail(id, true).State);
            Assert.Null(m_pages.Export(id, "pass1", out state));
            Assert.Equal(FileAccessState.NoTarget, state);
        }

        [Fact]
        public void SetUpOverAnEarlierVersion_MigratesTheStoredData()
        {
            // A licence stored by 2.0.3, which kept no contract end date; its licence file has one.
            long licence = m_pages.StoreLicenceOfEarlierVersion(Guid.NewGuid().ToString(), new DateTime(2030, 1, 31));
            Assert.Equal(DateTime.MinValue, m_pages.ContractEnd(licence));

            Assert.True(m_pages.SetUpOver(Definition.INSTALL_VERSION_V203));

            string expected = Definition.INSTALL_VERSION_V204 + "/" + PluginStatus.Success;
            DateTime end = DateTime.Now.AddSeconds(60);
            while (m_pages.VersionRecord() != expected && DateTime.Now < end) Thread.Sleep(500);
            Assert.Equal(expected, m_pages.VersionRecord());
            Assert.Equal(new DateTime(2030, 1, 31), m_pages.ContractEnd(licence));
        }

        [Fact]
        public void Terminate_EndsTheDevicesNotYetDoneAsTerminated()
        {
            // Twelve devices that hold the worker's requests: it serves ten at once (ExecQueueCount), two wait.
            long[] ids = Enumerable.Range(0, 12).Select(i => 9200L + i).ToArray();
            string[] addresses = Enumerable.Range(0, 12).Select(i => "127.0.0." + (20 + i)).ToArray();
            m_console.WriteDevices(ids, addresses);
            m_console.SetDevicePassword(ids, "admin");
            long app = m_console.ImportApplication(Guid.NewGuid().ToString(), "1.0", out _);
            using (SilentDevices devices = new SilentDevices(addresses, 18000, true))
            {
                int run = m_console.RunNow(m_console.RegisterApplicationTask(TaskType.StartApp, new[] { app }, ids));
                DateTime end = DateTime.Now.AddSeconds(60);
                while (devices.Held < 10 && DateTime.Now < end) Thread.Sleep(200);
                Assert.Equal(10, devices.Held);

                // What 072's Terminate does once it sees the worker: the run as the scheduler keeps it, to the Stub.
                ExecutedTaskInfo answer = null;
                WorkerProcess.WithStub(stub => answer = stub.Terminate(m_pages.Run(run)));
                Assert.Equal(ExecutedTaskStatus.Terminating, answer.Status);
                Thread.Sleep(1000);
                devices.Release();

                Assert.Equal("T", m_console.WaitEnd(run, 120));
                // The two it had not started; the ten it served failed when the devices let go.
                string[] results = m_console.DeviceResults(run);
                Assert.Equal(2, results.Count(r => r.EndsWith("=Terminate")));
                Assert.Equal(10, results.Count(r => r.EndsWith("=Network")));
            }
        }
    }
}
