using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Valrotro.Dam.Stubs.Device;
using Xunit;

namespace Valrotro.Dam.Tests.Worker
{
    /// <summary>
    /// The jobs on devices, run as the console runs them: a wizard registers the task, the scheduler stand-in
    /// hands it to 072's task service, which starts the worker and passes the task on over remoting; the worker
    /// reaches the device stand-ins. Checked by the devices' state, the run record and the task log.
    /// </summary>
    public class ApplicationJobTests : IDisposable
    {
        private static readonly long[] DEVICES = { 9001, 9002 };
        private static readonly string[] ADDRESSES = { "127.0.0.2", "127.0.0.3" };

        private readonly AppDomain m_domain;
        private readonly ConsoleSide m_console;
        private readonly DeviceServer m_devices;
        /// <summary>The console's download site (one for the test run: the stand-in serves until the process ends).</summary>
        private static readonly string m_siteFolder = Path.Combine(Path.GetTempPath(), "dam-site-" + Guid.NewGuid().ToString("N"));
        private static DownloadSite s_site;

        public ApplicationJobTests()
        {
            m_console = ConsoleSide.Create(out m_domain);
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
            m_devices.Dispose();
            AppDomain.Unload(m_domain);
        }

        /// <summary>An application file (a jar with its manifest) on the console's download site; returns its name.</summary>
        private string Publish(string i_appId, string i_version)
        {
            string name = i_appId + ".jar";
            using (ZipArchive zip = ZipFile.Open(Path.Combine(m_siteFolder, name), ZipArchiveMode.Create))
            using (StreamWriter w = new StreamWriter(zip.CreateEntry("META-INF/MANIFEST.MF").Open(), new UTF8Encoding(false)))
            {
                w.Write("Manifest-Version: 1.0\r\nApplication-Id: " + i_appId + "\r\nBundle-Name: " + i_appId + "\r\nBundle-Version: " + i_version + "\r\n");
            }
            return name;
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

        [Fact(Skip = "the target layer (073) ends the start command without running its sub-commands and never calls the worker back; see /work/brief/notes-worker.md")]
        public void StartThenStop_OnTwoDevices()
        {
            string appId = "app.start." + Guid.NewGuid().ToString("N").Substring(0, 6);
            string file = Publish(appId, "1.0");
            foreach (string address in ADDRESSES)
            {
                Assert.Null(Device(address).Install("http://127.0.0.1:18080/" + file, null, false));
            }
            long app = m_console.AddApplication(appId, "1.0", "http://{0}/" + file);

            int run = m_console.RunNow(m_console.RegisterStartStop(true, new[] { app }, DEVICES));
            Assert.Equal("S", m_console.WaitEnd(run, 120));
            foreach (string address in ADDRESSES) Assert.Equal("Started", Status(address, appId));

            run = m_console.RunNow(m_console.RegisterStartStop(false, new[] { app }, DEVICES));
            Assert.Equal("S", m_console.WaitEnd(run, 120));
            foreach (string address in ADDRESSES) Assert.NotEqual("Started", Status(address, appId));
            Assert.Equal(new[] { "9001=Success", "9002=Success" }, m_console.DeviceResults(run));
        }
    }
}
