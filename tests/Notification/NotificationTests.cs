using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using Selnevel.ManagementConsole.Framework.Scheduler;
using Valrotro.Dam.Tests.Site;
using Valrotro.Dam.Tests.Worker;
using Xunit;

namespace Valrotro.Dam.Tests.Notification
{
    /// <summary>The console's device update notification to the plug-in's service (DeviceDataNotification.asmx) over SOAP, against the site (started by the fixture).</summary>
    public class NotificationTests : IClassFixture<Site.Site>
    {
        private const string SERVICE = Site.Site.PLUGIN + "DamUiLibrary/WS/DeviceDataNotification.asmx";

        /// <summary>One console-side domain for these tests (under Mono, more domains around the web part's assemblies are best avoided).</summary>
        private static readonly Lazy<NotificationRecords> s_records = new Lazy<NotificationRecords>(() =>
        {
            AppDomain domain;
            ConsoleSide.Create(out domain);
            return (NotificationRecords)domain.CreateInstanceAndUnwrap(typeof(NotificationRecords).Assembly.FullName, typeof(NotificationRecords).FullName);
        });

        private readonly NotificationRecords m_records = s_records.Value;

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

            foreach (UpdateAction action in new[] { UpdateAction.UpdateDiscovered, UpdateAction.UpdatebyOtherPI, UpdateAction.Imported })
            {
                Notify(action, device);
            }

            Assert.Equal("device=1 apps=1 password=secret", m_records.Rows(device));
        }

        /// <summary>
        /// Notify_UpdateDevices by a plain SOAP request: a SOAP client made here would, under Mono, put System.Web's
        /// configuration in place of this domain's, and the tests after it would lose their settings.
        /// </summary>
        private static void Notify(UpdateAction i_action, long i_deviceId)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers["Content-Type"] = "text/xml; charset=utf-8";
                client.Headers["SOAPAction"] = "\"" + DeviceDeletion.NAMESPACE + "/\"";
                client.UploadString(SERVICE, "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><Notify_UpdateDevices xmlns=\""
                    + DeviceDeletion.NAMESPACE + "\"><notifyinfo /><action>" + i_action + "</action><deviceIds><long>" + i_deviceId
                    + "</long></deviceIds><extra>0</extra></Notify_UpdateDevices></soap:Body></soap:Envelope>");
            }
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
