using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Valrotro.Dam.Stubs.Device;
using Valrotro.Dam.Tests.FileAccess;
using Xunit;
using SiteStandIn = Valrotro.Dam.Tests.Site.Site;

namespace Valrotro.Dam.Tests.Worker
{
    /// <summary>
    /// The jobs on devices, run as the console runs them: a wizard registers the task, the scheduler stand-in
    /// hands it to 072's task service, which starts the worker and passes the task on over remoting; the worker
    /// reaches the device stand-ins, which fetch the applications from the download page of the console's site
    /// (started as tests/Site starts it). Checked by the devices' state, the run record and the task log.
    /// </summary>
    public partial class ApplicationJobTests : IClassFixture<SiteStandIn>, IDisposable
    {
        private static readonly long[] DEVICES = { 9001, 9002 };
        private static readonly string[] ADDRESSES = { "127.0.0.2", "127.0.0.3" };

        private readonly ConsoleSide m_console = ConsoleSide.Shared;
        private readonly DeviceServer m_devices;

        public ApplicationJobTests()
        {
            m_console.WriteDevices(DEVICES, ADDRESSES);
            m_console.SetDevicePassword(DEVICES, "admin");
            m_devices = Program.Create(Path.Combine(Worker.BinDir, "run", "ManagedDevices.xml"),
                Path.Combine(Worker.BinDir, "Valrotro.Dam.WorkerProcess.Setting.xml"), "admin", "3.0", new Dictionary<string, string>());
            m_devices.Start();
        }

        public void Dispose()
        {
            try { Worker.WithStub(stub => stub.Shutdown(false)); } catch (Exception) { }
            // A worker still ending would take the next test's task and then clear the temporary files it works with.
            Worker.WaitFree(30);
            try
            {
                // The worker's device threads write the console's device data back at once: it still lists both devices.
                XDocument console = XDocument.Load(Path.Combine(Worker.BinDir, "run", "ManagedDevices.xml"));
                Assert.Equal(ADDRESSES, DEVICES.Select(id => (string)console.Root.Elements("Device").Single(d => (long)d.Attribute("id") == id).Attribute("ip")));
            }
            finally
            {
                m_devices.Dispose();
            }
        }

        /// <summary>An application imported into the library and installed on both devices from its download page; returns its unique id.</summary>
        private long InstalledApplication(string i_appId)
        {
            long app = m_console.ImportApplication(i_appId, "1.0", out string url);
            foreach (string address in ADDRESSES) Assert.Null(Device(address).Install(url, null, false));
            return app;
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
            string appId = Guid.NewGuid().ToString();
            long app = InstalledApplication(appId);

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
            // Imported as the application list page imports it: the worker hands each device its download page's address.
            string appId = Guid.NewGuid().ToString();
            long app = m_console.ImportApplication(appId, "1.0", out _);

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
        public void DownloadPages_ServeTheImportedFiles_AndRefuseATamperedOrRemovedOne()
        {
            long app = m_console.ImportApplication(Guid.NewGuid().ToString(), "1.0", out string url);
            string packageId = "PKG-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            byte[] package = ApplicationFileTests.Jar(new Dictionary<string, string> {
                { "META-INF/MANIFEST.MF", "PackageType: license-package\r\nPackageFile-Id: " + packageId + "\r\n" }, { "META-INF/PKG.SELNEVEL", "signature" },
                { "install.txt", "order-type: install\r\norder-version: 1\r\nopt1.lic\r\n" },
                { "opt1.lic", "LicenseFile-Id: " + packageId + "-1\r\nLicense-Category: OptionProduct\r\nFunction-Id: F-1\r\nSerial-No: SN9001\r\n" } });
            Assert.Equal(package, SiteStandIn.Get(m_console.ImportLicencePackage(package, packageId)).Body);
            Assert.Contains(".jar", SiteStandIn.Get(url).Headers["Content-Disposition"]);

            // The application id's cipher text cut short: the page's error status.
            string id = Regex.Match(url, "[?&]id=([^&]*)").Groups[1].Value;
            byte[] data = Convert.FromBase64String(Uri.UnescapeDataString(id));
            Assert.Equal(408, SiteStandIn.Get(url.Replace(id, Uri.EscapeDataString(Convert.ToBase64String(data, 0, data.Length - 1)))).Status);

            // Removed from the library, with its key: refused too.
            m_console.RemoveApplication(app);
            Assert.Equal(408, SiteStandIn.Get(url).Status);
        }

        [Fact]
        public void ApplicationInformation_IsReadFromTwoDevices()
        {
            string appId = Guid.NewGuid().ToString();
            long app = InstalledApplication(appId);

            m_console.GetApplicationInformation(DEVICES);
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!DEVICES.All(d => m_console.InstalledApplications(d).Contains(app)) && DateTime.Now < end) System.Threading.Thread.Sleep(500);
            foreach (long device in DEVICES) Assert.Contains(app, m_console.InstalledApplications(device));
        }

        [Fact]
        public void Uninstall_OnTwoDevices()
        {
            string appId = Guid.NewGuid().ToString();
            long app = InstalledApplication(appId);

            int run = m_console.RunNow(m_console.RegisterApplicationTask(TaskType.UninstallApp, new[] { app }, DEVICES));
            Assert.Equal("S", m_console.WaitEnd(run, 120));
            foreach (string address in ADDRESSES) Assert.Null(Status(address, appId));
            Assert.Equal(new[] { "9001=Success", "9002=Success" }, m_console.DeviceResults(run));
        }

        [Fact]
        public void RefusingDevice_ItsResultIsRecorded()
        {
            string appId = Guid.NewGuid().ToString();
            long app = m_console.ImportApplication(appId, "1.0", out _);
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
            long app = InstalledApplication(appId);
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
