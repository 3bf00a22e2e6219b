// Stand-in for the office devices' DIS service: the HTTP side. On each device's own address (port and paths of
// the worker's web-service setting file) it answers
//   POST <DIS url>     the DIS SOAP 1.1 operations of 078's DSLWebService (document/literal, wrapped, namespace
//                      http://www.selnevel.com/esmwebservice/): GetChallenge, VerifyPassword, InstallApplication,
//                      UninstallApplication, StartApp, StopApp, UpdateLicense, InstallNativeOptionLicense,
//                      InstallNativeOptionPackage, GetMEAPApplicationInfo; a refused or failed operation
//                      answers a SOAP fault (HTTP 500).
//   GET  <DSLMLXML url> the device description (DSLML "device" document: identity, DIS version, installed
//                      applications with their state and licence information), which 073's GetApplicationInfo reads.
//   GET  /standin/state               what the device keeps (applications, licences, the operations it was asked
//                      for but GetChallenge, each with the fault it answered) for tests to read.
//   GET  /standin/refuse[?fault=...]  makes the device refuse (no fault: it rejects credentials; fault=: every
//                      operation answers that fault); /standin/serve ends the refusal; /standin/reset forgets all.
//   GET  /standin/settings?app=<id>&data=<text>  sets an installed application's setting data (as a user does on the
//                      device); the state shows each application's setting data, the preference and the configuration.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace Valrotro.Dam.Stubs.Device
{
    public partial class DeviceServer : IDisposable
    {
        public const string DIS_NAMESPACE = "http://www.selnevel.com/esmwebservice/";
        public const string DSLDEVICE_NAMESPACE = "http://www.selnevel.com/dynamicServiceLoading/dsldevice";
        public const string APPINFO_NAMESPACE = "http://www.selnevel.com/dynamicServiceLoading/MEAPApplicationInfo";
        private const string SOAP_NAMESPACE = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string CONTROL_PATH = "/standin/";

        private readonly HttpListener m_listener = new HttpListener();
        private readonly Dictionary<string, SimulatedDevice> m_devices = new Dictionary<string, SimulatedDevice>();
        private readonly string m_disPath;
        private readonly string m_dslmlPath;
        private Thread m_thread;

        /// <param name="i_devices">the devices, each on its own address</param>
        /// <param name="i_port">the port of the devices' web services</param>
        /// <param name="i_disPath">path of the DIS service, e.g. /dis/disservlet</param>
        /// <param name="i_dslmlPath">path of the device description, e.g. /dis/xml/dslml.xml</param>
        public DeviceServer(IEnumerable<SimulatedDevice> i_devices, int i_port, string i_disPath, string i_dslmlPath)
        {
            Port = i_port;
            m_disPath = i_disPath;
            m_dslmlPath = i_dslmlPath;
            foreach (SimulatedDevice device in i_devices)
            {
                m_devices[device.Address] = device;
                m_listener.Prefixes.Add("http://" + device.Address + ":" + i_port + "/");
            }
        }

        public int Port { get; private set; }

        public IEnumerable<SimulatedDevice> Devices
        {
            get { return m_devices.Values; }
        }

        public void Start()
        {
            m_listener.Start();
            m_thread = new Thread(Loop) { IsBackground = true, Name = "DeviceStandIn" };
            m_thread.Start();
        }

        public void Dispose()
        {
            try { m_listener.Stop(); } catch (ObjectDisposedException) { }
            m_listener.Close();
        }

        private void Loop()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(Handle, context);
            }
        }

        private void Handle(object i_state)
        {
            HttpListenerContext context = (HttpListenerContext)i_state;
            try
            {
                SimulatedDevice device;
                if (!m_devices.TryGetValue(context.Request.LocalEndPoint.Address.ToString(), out device))
                {
                    Reply(context, 404, "text/plain", "no device at this address");
                    return;
                }
                string path = context.Request.Url.AbsolutePath;
                if (context.Request.HttpMethod == "POST" && string.Equals(path, m_disPath, StringComparison.OrdinalIgnoreCase))
                {
                    Soap(context, device);
                }
                else if (context.Request.HttpMethod == "GET" && string.Equals(path, m_dslmlPath, StringComparison.OrdinalIgnoreCase))
                {
                    Reply(context, 200, "text/xml; charset=utf-8", Describe(device));
                }
                else if (IsSettingService(context, path))
                {
                    SettingSoap(context, device, path);
                }
                else if (context.Request.HttpMethod == "GET" && path.StartsWith(CONTROL_PATH, StringComparison.Ordinal))
                {
                    Control(context, device, path.Substring(CONTROL_PATH.Length));
                }
                else
                {
                    Reply(context, 404, "text/plain", "not found");
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                try { Reply(context, 500, "text/plain", ex.ToString()); } catch (Exception) { }
            }
        }

        private void Soap(HttpListenerContext i_context, SimulatedDevice i_device)
        {
            XmlDocument request = new XmlDocument();
            request.XmlResolver = null;
            using (Stream body = i_context.Request.InputStream) request.Load(body);
            XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
            ns.AddNamespace("soap", SOAP_NAMESPACE);
            XmlElement operation = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*", ns);
            if (operation == null)
            {
                Fault(i_context, "soap:Client", "no operation in the SOAP body");
                return;
            }
            string name = operation.LocalName;
            Func<string, string> arg = delegate (string i_name)
            {
                foreach (XmlNode node in operation.ChildNodes)
                {
                    if (node.LocalName == i_name) return node.InnerText;
                }
                return null;
            };

            // The answer inside <name>Response: null for none, else the element(s) written by the operation.
            Action<XmlWriter> result = null;
            string fault = null;
            string refusal = i_device.Refusal;
            if (!string.IsNullOrEmpty(refusal) && name != "GetChallenge")
            {
                fault = refusal;
            }
            else
            {
                switch (name)
                {
                    case "GetChallenge":
                        string challenge = i_device.NewChallenge();
                        result = w => w.WriteElementString("GetChallengeResult", DIS_NAMESPACE, challenge);
                        break;
                    case "VerifyPassword":
                        bool verified = i_device.Authentic(arg("auth_credentials"));
                        result = w => w.WriteElementString("VerifyPasswordResult", DIS_NAMESPACE, verified ? "true" : "false");
                        break;
                    case "InstallApplication":
                        if (!i_device.Authentic(arg("auth_credentials"))) { fault = SimulatedDevice.FAULT_AUTH_INSTALL; break; }
                        fault = i_device.Install(arg("appURL"), arg("licInfo"), string.Equals(arg("startOnInstall"), "true", StringComparison.OrdinalIgnoreCase));
                        result = w => w.WriteElementString("InstallApplicationResult", DIS_NAMESPACE, "true");
                        break;
                    case "UninstallApplication":
                        if (!i_device.Authentic(arg("auth_credentials"))) { fault = SimulatedDevice.FAULT_AUTH; break; }
                        string licence;
                        fault = i_device.Uninstall(arg("appId"), out licence);
                        result = w => w.WriteElementString("UninstallApplicationResult", DIS_NAMESPACE, licence);
                        break;
                    case "StartApp":
                    case "StopApp":
                        if (!i_device.Authentic(arg("auth_credentials"))) { fault = SimulatedDevice.FAULT_AUTH; break; }
                        string status;
                        fault = name == "StartApp" ? i_device.Start(arg("appId"), out status) : i_device.Stop(arg("appId"), out status);
                        result = w => w.WriteElementString(name + "Result", DIS_NAMESPACE, status);
                        break;
                    case "UpdateLicense":
                        if (!i_device.Authentic(arg("auth_credentials"))) { fault = SimulatedDevice.FAULT_AUTH; break; }
                        fault = i_device.UpdateLicence(arg("appId"), arg("licInfo"));
                        break;
                    case "InstallNativeOptionLicense":
                        if (!i_device.Authentic(arg("auth_credentials"))) { fault = SimulatedDevice.FAULT_AUTH_INSTALL; break; }
                        string functionId;
                        fault = i_device.InstallOptionLicence(arg("licInfo"), out functionId);
                        result = w =>
                        {
                            w.WriteStartElement("InstallResult", DIS_NAMESPACE);
                            w.WriteElementString("appId", DIS_NAMESPACE, functionId);
                            w.WriteElementString("installFormat", DIS_NAMESPACE, "0");
                            w.WriteElementString("result", DIS_NAMESPACE, "0");
                            w.WriteElementString("detail", DIS_NAMESPACE, "installed");
                            w.WriteEndElement();
                        };
                        break;
                    case "InstallNativeOptionPackage":
                        if (!i_device.Authentic(arg("auth_credentials"))) { fault = SimulatedDevice.FAULT_AUTH_INSTALL; break; }
                        List<string[]> installed;
                        fault = i_device.InstallOptionPackage(arg("licURL"), out installed);
                        result = w =>
                        {
                            w.WriteStartElement("InstallPackageResult", DIS_NAMESPACE);
                            foreach (string[] item in installed)
                            {
                                w.WriteStartElement("InstallResult", DIS_NAMESPACE);
                                w.WriteElementString("appId", DIS_NAMESPACE, item[0]);
                                w.WriteElementString("installFormat", DIS_NAMESPACE, "0");
                                w.WriteElementString("result", DIS_NAMESPACE, item[1]);
                                w.WriteElementString("detail", DIS_NAMESPACE, item[2]);
                                w.WriteEndElement();
                            }
                            w.WriteEndElement();
                        };
                        break;
                    case "GetMEAPApplicationInfo":
                        InstalledApplication app;
                        lock (i_device.Lock)
                        {
                            app = i_device.Find(arg("appId"), arg("verNum"));
                        }
                        if (app == null) { fault = SimulatedDevice.FAULT_NOT_INSTALLED; break; }
                        result = w =>
                        {
                            w.WriteStartElement("appDetails", APPINFO_NAMESPACE);
                            w.WriteElementString("appID", APPINFO_NAMESPACE, app.Id);
                            w.WriteElementString("version", APPINFO_NAMESPACE, app.Version);
                            w.WriteElementString("appName", APPINFO_NAMESPACE, app.Name);
                            w.WriteElementString("licenseReqd", APPINFO_NAMESPACE, app.LicenceRequired ? "true" : "false");
                            w.WriteElementString("systemApplicationType", APPINFO_NAMESPACE, app.Type);
                            w.WriteEndElement();
                        };
                        break;
                    default:
                        fault = "DISOperation-0-operation " + name + " is not supported by this device";
                        break;
                }
            }
            if (name != "GetChallenge") i_device.Record(name, fault);

            if (fault != null)
            {
                Fault(i_context, "soap:Server", fault);
                return;
            }
            Reply(i_context, 200, "text/xml; charset=utf-8", Write(w =>
            {
                w.WriteStartElement("soap", "Envelope", SOAP_NAMESPACE);
                w.WriteStartElement("soap", "Body", SOAP_NAMESPACE);
                w.WriteStartElement(name + "Response", DIS_NAMESPACE);
                if (result != null) result(w);
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }));
        }

        /// <summary>The device description (DSLML) as the device publishes it.</summary>
        private static string Describe(SimulatedDevice i_device)
        {
            return Write(w =>
            {
                w.WriteStartElement("device", DSLDEVICE_NAMESPACE);
                w.WriteAttributeString("xmlns", "app", null, APPINFO_NAMESPACE);
                w.WriteElementString("version", DSLDEVICE_NAMESPACE, i_device.DisVersion);
                w.WriteStartElement("deviceIdentity", DSLDEVICE_NAMESPACE);
                w.WriteElementString("serialNumber", DSLDEVICE_NAMESPACE, i_device.SerialNumber);
                w.WriteEndElement();
                if (!string.IsNullOrEmpty(i_device.Model)) w.WriteElementString("deviceSpecificationId", DSLDEVICE_NAMESPACE, i_device.Model);
                lock (i_device.Lock)
                {
                    foreach (InstalledApplication app in i_device.Applications)
                    {
                        Dictionary<string, string> licence = SimulatedDevice.ReadAttributes(app.Licence ?? string.Empty);
                        string value;
                        w.WriteStartElement("installedApplication", DSLDEVICE_NAMESPACE);
                        w.WriteStartElement("appDevInfo", DSLDEVICE_NAMESPACE);
                        w.WriteElementString("id", APPINFO_NAMESPACE, app.Id);
                        w.WriteElementString("version", APPINFO_NAMESPACE, app.Version);
                        w.WriteElementString("name", APPINFO_NAMESPACE, app.Name);
                        w.WriteElementString("installDate", APPINFO_NAMESPACE, app.InstallDate.ToString("yyyy-MM-ddTHH:mm:ss"));
                        w.WriteElementString("status", APPINFO_NAMESPACE, app.Status);
                        w.WriteElementString("appType", APPINFO_NAMESPACE, app.Type);
                        w.WriteEndElement();
                        w.WriteStartElement("licenseInfo", DSLDEVICE_NAMESPACE);
                        w.WriteElementString("licenseReqd", APPINFO_NAMESPACE, app.LicenceRequired ? "true" : "false");
                        if (licence.TryGetValue("Validated-Period", out value)) w.WriteElementString("expiresAfter", APPINFO_NAMESPACE, value);
                        w.WriteElementString("licenseStatus", APPINFO_NAMESPACE,
                            app.Licence != null ? "Installed" : app.LicenceRequired ? "Not Installed" : "Unnecessary");
                        if (licence.TryGetValue("Contract-End-Date", out value)) w.WriteElementString("contractEndDate", APPINFO_NAMESPACE, value);
                        w.WriteEndElement();
                        w.WriteEndElement();
                    }
                }
                w.WriteEndElement();
            });
        }

        /// <summary>The stand-in's own requests: state for tests, refusal on and off, reset.</summary>
        private static void Control(HttpListenerContext i_context, SimulatedDevice i_device, string i_command)
        {
            switch (i_command)
            {
                case "state":
                    break;
                case "refuse":
                    i_device.Refusal = i_context.Request.QueryString["fault"] ?? string.Empty;
                    break;
                case "serve":
                    i_device.Refusal = null;
                    break;
                case "reset":
                    i_device.Reset();
                    break;
                case "settings":
                    string fault = i_device.SetSettingData(i_context.Request.QueryString["app"], Encoding.UTF8.GetBytes(i_context.Request.QueryString["data"] ?? string.Empty));
                    if (fault == null) break;
                    Reply(i_context, 404, "text/plain", fault);
                    return;
                default:
                    Reply(i_context, 404, "text/plain", "unknown request " + i_command);
                    return;
            }
            Reply(i_context, 200, "text/xml; charset=utf-8", State(i_device));
        }

        /// <summary>What the device keeps, for tests: its applications with their licences, and the calls it answered.</summary>
        public static string State(SimulatedDevice i_device)
        {
            return Write(w =>
            {
                w.WriteStartElement("deviceState");
                w.WriteAttributeString("ip", i_device.Address);
                w.WriteAttributeString("serial", i_device.SerialNumber);
                if (i_device.Refusal != null) w.WriteAttributeString("refuses", i_device.Refusal.Length == 0 ? "credentials" : i_device.Refusal);
                lock (i_device.Lock)
                {
                    foreach (InstalledApplication app in i_device.Applications)
                    {
                        w.WriteStartElement("application");
                        w.WriteAttributeString("id", app.Id);
                        w.WriteAttributeString("name", app.Name);
                        w.WriteAttributeString("version", app.Version);
                        w.WriteAttributeString("type", app.Type);
                        w.WriteAttributeString("status", app.Status);
                        w.WriteAttributeString("licenceRequired", app.LicenceRequired ? "true" : "false");
                        w.WriteAttributeString("installDate", app.InstallDate.ToString("yyyy-MM-ddTHH:mm:ss"));
                        if (app.Licence != null) w.WriteElementString("licence", app.Licence);
                        w.WriteEndElement();
                    }
                    WriteSettings(w, i_device);
                    foreach (string call in i_device.Calls)
                    {
                        w.WriteElementString("call", call);
                    }
                }
                w.WriteEndElement();
            });
        }

        private static void Fault(HttpListenerContext i_context, string i_code, string i_fault)
        {
            Reply(i_context, 500, "text/xml; charset=utf-8", Write(w =>
            {
                w.WriteStartElement("soap", "Envelope", SOAP_NAMESPACE);
                w.WriteStartElement("soap", "Body", SOAP_NAMESPACE);
                w.WriteStartElement("soap", "Fault", SOAP_NAMESPACE);
                w.WriteElementString("faultcode", i_code);
                w.WriteElementString("faultstring", i_fault);
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }));
        }

        private static string Write(Action<XmlWriter> i_content)
        {
            StringBuilder text = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = false, NewLineHandling = NewLineHandling.Entitize };
            using (StringWriter writer = new Utf8StringWriter(text))
            using (XmlWriter xml = XmlWriter.Create(writer, settings))
            {
                xml.WriteStartDocument();
                i_content(xml);
                xml.WriteEndDocument();
            }
            return text.ToString();
        }

        private static void Reply(HttpListenerContext i_context, int i_status, string i_contentType, string i_body)
        {
            byte[] bytes = new UTF8Encoding(false).GetBytes(i_body);
            i_context.Response.StatusCode = i_status;
            i_context.Response.ContentType = i_contentType;
            i_context.Response.ContentLength64 = bytes.Length;
            i_context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            i_context.Response.OutputStream.Close();
        }

        private sealed class Utf8StringWriter : StringWriter
        {
            public Utf8StringWriter(StringBuilder i_text) : base(i_text)
            {
            }

            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }
    }
}
