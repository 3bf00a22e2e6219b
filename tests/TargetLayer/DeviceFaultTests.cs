// Rules of the target layer (073) that the device jobs rest on: GetApplicationInfo reads the device's
// description (dslml.xml) over HTTP, and a device fault (refused connection, no answer) becomes the
// step's result and stops the command.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.DIS.SubCommand;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Eagle.SubCommand;
using Xunit;

namespace Valrotro.Dam.Tests.TargetLayer
{
    /// <summary>
    /// Each network test starts a fake device: a TcpListener on loopback at a port the system
    /// picks, plus a background thread that reads one HTTP request and then either sends a fixed
    /// response or stays silent. Step points a GetApplicationInfo at that port, and the test checks
    /// what Execute returns and the result recorded on ExecTarget. Every finally block stops the
    /// listener, which ends the thread's waiting accept or read. The last two tests need no device:
    /// they check that the Eagle restore requests carry the zipped backup XML that PageSide.Zip
    /// builds.
    /// </summary>
    public class DeviceFaultTests
    {
        /// <summary>
        /// One device with serial number SN-1 and one installed application, app-1, whose status is
        /// Stopped; the first test reads these values back.
        /// </summary>
        private const string DeviceXml =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<device xmlns=\"http://www.selnevel.com/dynamicServiceLoading/dsldevice\"" +
            " xmlns:m=\"http://www.selnevel.com/dynamicServiceLoading/MEAPApplicationInfo\">" +
            "<deviceIdentity><serialNumber>SN-1</serialNumber></deviceIdentity>" +
            "<installedApplication><appDevInfo><m:id>app-1</m:id><m:version>1.2</m:version><m:status>Stopped</m:status></appDevInfo></installedApplication>" +
            "</device>";

        /// <summary>
        /// The URL path is the same one the redirect test names in its Location header, so only the
        /// scheme and the port change on the retry.
        /// </summary>
        private static GetApplicationInfo Step(int i_port, int i_timeout)
        {
            WebServiceBase service = new WebServiceBase();
            service.url = "/dis/xml/dslml.xml";
            service.port = i_port.ToString();
            service.timeout = i_timeout;
            return new GetApplicationInfo(0, "127.0.0.1", service);
        }

        /// <summary>A device on 127.0.0.1 that answers one request with i_answer (or stays silent when null).</summary>
        private static TcpListener Device(string i_answer)
        {
            // A plain success response with no extra headers; a null answer makes the device stay
            // silent.
            return Device(i_answer, "200 OK", string.Empty);
        }

        private static TcpListener Device(string i_answer, string i_status, string i_headers)
        {
            // Port 0 lets the system choose a free port, and Port reads the chosen one back after
            // Start.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() => Serve(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    byte[] buffer = new byte[4096];
                    StringBuilder request = new StringBuilder();
                    // Reading stops at the blank line that ends the headers, and any request body
                    // is ignored; if the client closes the connection first, nothing is sent back.
                    while (!request.ToString().Contains("\r\n\r\n"))
                    {
                        int read = stream.Read(buffer, 0, buffer.Length);
                        if (read <= 0) return;
                        request.Append(Encoding.ASCII.GetString(buffer, 0, read));
                    }
                    // The connection is held open for 3000 ms with nothing sent, so the step's own
                    // timeout runs out first and its result is Timeout.
                    if (i_answer == null)
                    {
                        Thread.Sleep(3000);
                        return;
                    }
                    byte[] body = Encoding.UTF8.GetBytes(i_answer);
                    // i_headers goes directly before Content-Type, so a non-empty value must end
                    // in CRLF; in the redirect test an empty answer gives Content-Length: 0.
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + i_status + "\r\n" + i_headers + "Content-Type: text/xml\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            })) { IsBackground = true }.Start();
            return listener;
        }

        /// <summary>Runs a device's loop until the test stops its listener.</summary>
        private static void Serve(Action i_loop)
        {
            // When a test stops the listener, a pending accept or read fails with one of these
            // exceptions, and catching them lets the thread end quietly.
            try
            {
                i_loop();
            }
            catch (SocketException)
            {
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private static int Port(TcpListener i_listener)
        {
            return ((IPEndPoint)i_listener.LocalEndpoint).Port;
        }

        /// <summary>
        /// The port is bound and released at once, so a connection made to it is refused.
        /// </summary>
        private static int ClosedPort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = Port(listener);
            listener.Stop();
            return port;
        }

        [Fact]
        public void ReadsTheInstalledApplicationsOfTheDevice()
        {
            TcpListener device = Device(DeviceXml);
            try
            {
                GetApplicationInfo step = Step(Port(device), 5000);

                Assert.True(step.Execute());
                Assert.Equal(ApplicationResultType.Success, step.ExecTarget.Result);
                Assert.Equal("SN-1", step.DslmlXML.deviceIdentity.serialNumber);
                Assert.Equal("app-1", step.DslmlXML.installedApplication[0].appDevInfo.id);
                Assert.Equal(ApplicationStatusType.Stopped, step.DslmlXML.installedApplication[0].appDevInfo.status);
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void RedirectIsRetriedOverSslAtTheNewAddress()
        {
            // The redirect points to this port, where nothing listens, so the retry over SSL fails
            // as a network error.
            int sslPort = ClosedPort();
            TcpListener device = Device(string.Empty, "302 Found", "Location: https://127.0.0.1:" + sslPort + "/dis/xml/dslml.xml\r\n");
            try
            {
                GetApplicationInfo step = Step(Port(device), 5000);

                // The retry goes to the address the device named, over SSL; nothing listens there, so the
                // refused connection is a network error that stops the command.
                Assert.False(step.Execute());
                Assert.True(step.Ssl);
                Assert.Equal(sslPort.ToString(), step.WebService.port);
                Assert.Equal(ApplicationResultType.Network, step.ExecTarget.Result);
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void SilentDeviceIsATimeout()
        {
            TcpListener device = Device(null);
            try
            {
                // 500 is well short of the device's 3000 ms silence.
                GetApplicationInfo step = Step(Port(device), 500);

                Assert.False(step.Execute());
                Assert.Equal(ApplicationResultType.Timeout, step.ExecTarget.Result);
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void RestorePreferenceRequestCarriesTheSavedBackup()
        {
            // Zip builds the archive the backup store keeps; the test only looks for the
            // application id in the request bytes decoded as UTF-8.
            byte[] request = new EagleRequestCreater().CreateRestorePreference_ImportDataARequest(Valrotro.Dam.Tests.WorkerDirect.PageSide.Zip("pref.xml",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><PreferenceData><PreferenceEntry><Root AppID=\"app-1\" /></PreferenceEntry></PreferenceData>"));

            Assert.Contains("AppID=\"app-1\"", Encoding.UTF8.GetString(request));
        }

        [Fact]
        public void RestoreConfigurationRequestCarriesTheSavedBackup()
        {
            byte[] request = new EagleRequestCreater().CreateRestoreConfiguration_ImportDataARequest(Valrotro.Dam.Tests.WorkerDirect.PageSide.Zip("conf.xml",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><ConfigurationData><ConfigurationEntry><AppInfo AppID=\"app-2\" /></ConfigurationEntry></ConfigurationData>"));

            Assert.Contains("AppID=\"app-2\"", Encoding.UTF8.GetString(request));
        }
    }
}
