using System;
using System.Diagnostics;
using System.IO;
using Selnevel.ManagementConsole.Framework.Scheduler;
using Valrotro.Dam.Tests.Site;
using Valrotro.Dam.Tests.Worker;
using Xunit;

namespace Valrotro.Dam.Tests.Notification
{
    /// <summary>The console's device update notification to the plug-in's service (DeviceDataNotification.asmx) over SOAP, against the started site.</summary>
    public class NotificationTests : IClassFixture<Site.Site>
    {
        private const string SERVICE = Site.Site.PLUGIN + "DamUiLibrary/WS/DeviceDataNotification.asmx";

        private readonly NotificationRecords m_records;

        public NotificationTests(Site.Site i_site)
        {
            AppDomain domain;
            ConsoleSide.Create(out domain);
            m_records = (NotificationRecords)domain.CreateInstanceAndUnwrap(typeof(NotificationRecords).Assembly.FullName, typeof(NotificationRecords).FullName);
        }

        [Fact]
        public void DeletedDevice_ItsRowsGoAndTheOtherDevicesStay()
        {
            long deleted = 800000 + new Random().Next(99999), kept = deleted + 100000;
            m_records.AddDevices(new[] { deleted, kept });
            Assert.Equal("device=1 apps=1 password=secret", m_records.Rows(deleted));

            string output = TaskSchedulerStandIn("--delete-devices " + deleted);

            Assert.Equal("deleted devices " + deleted + ", notified " + SERVICE, output.Trim());
            Assert.Equal("device=0 apps=0 password=secret", m_records.Rows(deleted));
            Assert.Equal("device=1 apps=1 password=secret", m_records.Rows(kept));
            string devices = File.ReadAllText(Path.Combine(Worker.Worker.BinDir, "run", "ManagedDevices.xml"));
            Assert.DoesNotContain("id=\"" + deleted + "\"", devices);
            Assert.Contains("id=\"" + kept + "\"", devices);
        }

        [Fact]
        public void OtherActions_KeepTheRows()
        {
            long device = 800000 + new Random().Next(99999);
            m_records.AddDevices(new[] { device });
            DeviceDataNotification service = new DeviceDataNotification { Url = SERVICE };

            foreach (UpdateAction action in new[] { UpdateAction.UpdateDiscovered, UpdateAction.UpdatebyOtherPI, UpdateAction.Imported })
            {
                service.Notify_UpdateDevices(new NotificationInfo(), action, new[] { device }, 0);
            }

            Assert.Equal("device=1 apps=1 password=secret", m_records.Rows(device));
        }

        /// <summary>The README's command: mono bin/TaskSchedulerStandIn.exe with the arguments; its output.</summary>
        private static string TaskSchedulerStandIn(string i_arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "TaskSchedulerStandIn.exe " + i_arguments)
            {
                UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = Worker.Worker.BinDir
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }
    }
}
