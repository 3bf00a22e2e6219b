using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Valrotro.Dam.Stubs.Device;
using Xunit;

namespace Valrotro.Dam.Tests.Worker
{
    /// <summary>
    /// The jobs on devices, run as the console runs them: a wizard registers the task, the scheduler stand-in
    /// hands it to 072's task service, which starts the worker and passes the task on over remoting; the worker
    /// reaches the device stand-ins. Checked by the devices' state, the run record and the task log.
    /// </summary>
    public partial class ApplicationJobTests : IDisposable
    {
        private static readonly long[] DEVICES = { 9001, 9002 };
        private static readonly string[] ADDRESSES = { "127.0.0.2", "127.0.0.3" };

        private readonly ConsoleSide m_console = ConsoleSide.Shared;
        private readonly DeviceServer m_devices;
        /// <summary>The console's download site (one for the test run: the stand-in serves until the process ends).</summary>
        private static readonly string m_siteFolder = Path.Combine(Path.GetTempPath(), "dam-site-" + Guid.NewGuid().ToString("N"));
        private static DownloadSite s_site;

        public ApplicationJobTests()
        {
            m_console.WriteDevices(DEVICES, ADDRESSES);
            m_console.SetDevicePassword(DEVICES, "admin");
            m_devices = Program.Create(Path.Combine(Worker.BinDir, "run", "ManagedDevices.xml"),
                Path.Combine(Worker.BinDir, "Valrotro.Dam.WorkerProcess.Setting.xml"), "admin", "3.0", new Dictionary<string, string>());
            m_devices.Start();
            if (s_site == null)
            {
                Directory.CreateDirectory(m_siteFolder);
                s_site = new DownloadSite(18080, m_siteFolder);
                s_site.Start();
            }
        }

        public void Dispose()
        {
            try { Worker.WithStub(stub => stub.Shutdown(false)); } catch (Exception) { }
            // A worker still ending would take the next test's task and then clear the temporary files it works with.
            Worker.WaitFree(30);
            m_devices.Dispose();
        }

        /// <summary>An application file (a jar with its manifest) on the console's download site; returns its name.</summary>
        private string Publish(string i_appId, string i_version)
        {
            string name = i_appId + "_" + i_version + ".jar";
            using (ZipArchive zip = ZipFile.Open(Path.Combine(m_siteFolder, name), ZipArchiveMode.Create))
            using (StreamWriter w = new StreamWriter(zip.CreateEntry("META-INF/MANIFEST.MF").Open(), new UTF8Encoding(false)))
            {
                w.Write("Manifest-Version: 1.0\r\nApplication-Id: " + i_appId + "\r\nBundle-Name: " + i_appId + "\r\nBundle-Version: " + i_version + "\r\n");
            }
            return name;
        }

        /// <summary>The mails in the worker's pickup folder (bin/ValrotroDam.exe.config MailPickupDirectory).</summary>
        private static string[] Mails()
        {
            string folder = Path.Combine(Worker.BinDir, "run", "mail");
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.eml") : new string[0];
        }

        private SimulatedDevice Device(string i_address)
        {
            return m_devices.Devices.First(d => d.Address == i_address);
        }

        private string Status(string i_address, string i_appId)
        {
            SimulatedDevice device = Device(i_address);
            lock (device.Lock)
            {
                InstalledApplication app = device.Find(i_appId);
                return app == null ? null : app.Status;
            }
        }

        [Fact]
        public void StartThenStop_OnTwoDevices()
        {
            string appId = "app.start." + Guid.NewGuid().ToString("N").Substring(0, 6);
            string file = Publish(appId, "1.0");
            foreach (string address in ADDRESSES)
            {
                Assert.Null(Device(address).Install("http://127.0.0.1:18080/" + file, null, false));
            }
            long app = m_console.AddApplication(appId, "1.0", "http://{0}/" + file);

            int run = m_console.RunNow(m_console.RegisterApplicationTask(TaskType.StartApp, new[] { app }, DEVICES));
            Assert.Equal("S", m_console.WaitEnd(run, 120));
            foreach (string address in ADDRESSES) Assert.Equal("Started", Status(address, appId));

            run = m_console.RunNow(m_console.RegisterApplicationTask(TaskType.StopApp, new[] { app }, DEVICES));
            Assert.Equal("S", m_console.WaitEnd(run, 120));
            foreach (string address in ADDRESSES) Assert.NotEqual("Started", Status(address, appId));
            Assert.Equal(new[] { "9001=Success", "9002=Success" }, m_console.DeviceResults(run));
        }

        [Fact]
        public void Install_OnTwoDevices()
        {
            string appId = "app.install." + Guid.NewGuid().ToString("N").Substring(0, 6);
            long app = m_console.AddApplication(appId, "1.0", "http://{0}/" + Publish(appId, "1.0"));

            string[] mails = Mails();
            int run = m_console.RunNow(m_console.RegisterDistribute(TaskType.InstallApp, new[] { app }, 0, DEVICES));
            Assert.Equal("S", m_console.WaitEnd(run, 120));
            foreach (string address in ADDRESSES) Assert.Equal("Installed", Status(address, appId));
            Assert.Equal(new[] { "9001=Success", "9002=Success" }, m_console.DeviceResults(run));
            // The run's result mail lands in the worker's pickup folder.
            string mail = Mails().Except(mails).Single();
            Assert.Contains(ConsoleSide.MAIL_TO, File.ReadAllText(mail));
        }

        [Fact]
        public void ApplicationInformation_IsReadFromTwoDevices()
        {
            string appId = "app.info." + Guid.NewGuid().ToString("N").Substring(0, 6);
            string file = Publish(appId, "1.0");
            foreach (string address in ADDRESSES) Assert.Null(Device(address).Install("http://127.0.0.1:18080/" + file, null, false));
            long app = m_console.AddApplication(appId, "1.0", "http://{0}/" + file);

            m_console.GetApplicationInformation(DEVICES);
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!DEVICES.All(d => m_console.InstalledApplications(d).Contains(app)) && DateTime.Now < end) System.Threading.Thread.Sleep(500);
            foreach (long device in DEVICES) Assert.Contains(app, m_console.InstalledApplications(device));
        }

        [Fact]
        public void Uninstall_OnTwoDevices()
        {
            string appId = "app.uninstall." + Guid.NewGuid().ToString("N").Substring(0, 6);
            string file = Publish(appId, "1.0");
            foreach (string address in ADDRESSES) Assert.Null(Device(address).Install("http://127.0.0.1:18080/" + file, null, false));
            long app = m_console.AddApplication(appId, "1.0", "http://{0}/" + file);

            int run = m_console.RunNow(m_console.RegisterApplicationTask(TaskType.UninstallApp, new[] { app }, DEVICES));
            Assert.Equal("S", m_console.WaitEnd(run, 120));
            foreach (string address in ADDRESSES) Assert.Null(Status(address, appId));
            Assert.Equal(new[] { "9001=Success", "9002=Success" }, m_console.DeviceResults(run));
        }

        [Fact]
        public void RefusingDevice_ItsResultIsRecorded()
        {
            string appId = "app.refused." + Guid.NewGuid().ToString("N").Substring(0, 6);
            long app = m_console.AddApplication(appId, "1.0", "http://{0}/" + Publish(appId, "1.0"));
            Device(ADDRESSES[1]).Refusal = "";

            int run = m_console.RunNow(m_console.RegisterDistribute(TaskType.InstallApp, new[] { app }, 0, DEVICES));
            Assert.Equal("E", m_console.WaitEnd(run, 120));
            Assert.Equal("Installed", Status(ADDRESSES[0], appId));
            Assert.Null(Status(ADDRESSES[1], appId));
            Assert.Equal(new[] { "9001=Success", "9002=VerifyPassword" }, m_console.DeviceResults(run));
        }

        [Fact]
        public void UpdateLicence_OnTwoDevices()
        {
            string appId = Guid.NewGuid().ToString();
            string file = Publish(appId, "1.0");
            foreach (string address in ADDRESSES) Assert.Null(Device(address).Install("http://127.0.0.1:18080/" + file, null, false));
            long app = m_console.AddApplication(appId, "1.0", "http://{0}/" + file);
            long licence = m_console.ImportLicence(appId, "SN9001,SN9002");

            int run = m_console.RunNow(m_console.RegisterDistribute(TaskType.UpdateLicense, new[] { app }, licence, DEVICES));
            Assert.Equal("S", m_console.WaitEnd(run, 120));
            foreach (string address in ADDRESSES)
            {
                SimulatedDevice device = Device(address);
                lock (device.Lock) Assert.Contains("Serial-No: SN9001,SN9002", device.Find(appId).Licence);
            }
            Assert.Equal(new[] { "9001=Success", "9002=Success" }, m_console.DeviceResults(run));
        }
    }
}
