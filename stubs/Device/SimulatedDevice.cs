// Stand-in for the office devices' DIS service: one device, with the applications and licences it was sent,
// their state, and what it answers to each operation. A device keeps everything in memory; it checks the
// credentials made from its password and a challenge it issued, reads the application it is told to install
// from the application file's manifest (as a device does), and accepts a licence only for that application and,
// where the licence names a serial number, for its own serial number. Operations answer null or a SOAP fault
// string "<Kind>-<number>-<text>" (the kinds and numbers that 073's CommonSoapFaultTable maps to results).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Valrotro.Dam.Stubs.Device
{
    /// <summary>One application (or option licence) installed on a device.</summary>
    public class InstalledApplication
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        /// <summary>MEAP application category as the device reports it (Normal, System, ..., OptionProduct).</summary>
        public string Type { get; set; }
        /// <summary>Installed (never started), Started or Stopped.</summary>
        public string Status { get; set; }
        public bool LicenceRequired { get; set; }
        /// <summary>The licence text the device holds for the application (null: none).</summary>
        public string Licence { get; set; }
        public DateTime InstallDate { get; set; }
    }

    public partial class SimulatedDevice
    {
        /// <summary>Fault strings (kind-number as the plug-in's fault tables read them, then a text).</summary>
        public const string FAULT_AUTH_INSTALL = "InstallOperation-63-authentication failed";
        public const string FAULT_AUTH = "ApplicationOperation-44-authentication failed";
        public const string FAULT_NOT_INSTALLED = "ApplicationOperation-34-application is not installed";
        public const string FAULT_RUNNING = "ApplicationOperation-36-application is running";
        public const string FAULT_LICENCE = "ApplicationOperation-37-licence is not valid for this application or device";
        public const string FAULT_DOWNLOAD = "InstallOperation-27-application file could not be downloaded";
        public const string FAULT_INVALID_APP = "InstallOperation-2-not a valid application or licence package file";

        private const int KEPT_CHALLENGES = 32;

        private readonly object m_lock = new object();
        private readonly Dictionary<string, InstalledApplication> m_apps = new Dictionary<string, InstalledApplication>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> m_challenges = new List<string>();
        private readonly List<string> m_calls = new List<string>();
        private readonly string m_password;

        public SimulatedDevice(string i_address, string i_serialNumber, string i_model, string i_password, string i_disVersion)
        {
            Address = i_address;
            SerialNumber = i_serialNumber;
            Model = i_model;
            DisVersion = i_disVersion;
            m_password = i_password;
            m_apps[LEA_APPLICATION_ID] = LeaApplication();
        }

        public string Address { get; private set; }
        public string SerialNumber { get; private set; }
        public string Model { get; private set; }
        /// <summary>The DIS version the device description reports ("3.0").</summary>
        public string DisVersion { get; private set; }

        /// <summary>
        /// null: the device serves normally. Empty: it rejects every credential (as with a wrong password).
        /// A fault string: it answers every operation but GetChallenge with that fault.
        /// </summary>
        public string Refusal { get; set; }

        public object Lock
        {
            get { return m_lock; }
        }

        /// <summary>The installed applications (call under Lock).</summary>
        public ICollection<InstalledApplication> Applications
        {
            get { return m_apps.Values; }
        }

        /// <summary>The operations the device was asked for, in order, with the fault it answered (call under Lock).</summary>
        public IList<string> Calls
        {
            get { return m_calls; }
        }

        public void Reset()
        {
            lock (m_lock)
            {
                m_apps.Clear();
                m_calls.Clear();
                m_challenges.Clear();
                m_apps[LEA_APPLICATION_ID] = LeaApplication();
                m_settingData.Clear();
                m_requests.Clear();
            }
        }

        public void Record(string i_operation, string i_fault)
        {
            lock (m_lock)
            {
                m_calls.Add(i_fault == null ? i_operation : i_operation + " -> " + i_fault);
            }
        }

        /// <summary>A new challenge; credentials made with any of the last ones issued are accepted.</summary>
        public string NewChallenge()
        {
            string challenge = Guid.NewGuid().ToString("N");
            lock (m_lock)
            {
                m_challenges.Add(challenge);
                if (m_challenges.Count > KEPT_CHALLENGES) m_challenges.RemoveAt(0);
            }
            return challenge;
        }

        /// <summary>True when the credentials are MD5(hex MD5(password) + challenge) for a challenge the device issued.</summary>
        public bool Authentic(string i_credentials)
        {
            if (Refusal == string.Empty || string.IsNullOrEmpty(i_credentials)) return false;
            string passwordHash = Md5Hex(m_password);
            lock (m_lock)
            {
                foreach (string challenge in m_challenges)
                {
                    if (string.Equals(Md5Hex(passwordHash + challenge), i_credentials, StringComparison.OrdinalIgnoreCase)) return true;
                }
            }
            return false;
        }

        /// <summary>Downloads the application file, reads its manifest and installs it with the licence.</summary>
        public string Install(string i_url, string i_licence, bool i_start)
        {
            byte[] file;
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Proxy = null;
                    file = client.DownloadData(i_url);
                }
            }
            catch (Exception)
            {
                return FAULT_DOWNLOAD;
            }

            Dictionary<string, string> manifest;
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(file), ZipArchiveMode.Read))
                {
                    ZipArchiveEntry entry = zip.GetEntry("META-INF/MANIFEST.MF");
                    if (entry == null) return FAULT_INVALID_APP;
                    using (StreamReader reader = new StreamReader(entry.Open(), Encoding.UTF8))
                    {
                        manifest = ReadAttributes(reader.ReadToEnd());
                    }
                }
            }
            catch (InvalidDataException)
            {
                return FAULT_INVALID_APP;
            }

            InstalledApplication app = new InstalledApplication();
            string value;
            if (!manifest.TryGetValue("Application-Id", out value) || value.Length == 0) return FAULT_INVALID_APP;
            app.Id = value;
            if (!manifest.TryGetValue("Bundle-Version", out value) || value.Length == 0) return FAULT_INVALID_APP;
            app.Version = value;
            app.Name = manifest.TryGetValue("Bundle-Name", out value) ? value : app.Id;
            app.Type = ApplicationCategory(manifest.TryGetValue("SystemApplicationType", out value) ? value : null);
            app.LicenceRequired = manifest.TryGetValue("EncryptedBundle", out value) && string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
            if (!string.IsNullOrEmpty(i_licence))
            {
                if (!LicenceFits(i_licence, app.Id)) return FAULT_LICENCE;
                app.Licence = i_licence;
            }
            else if (app.LicenceRequired)
            {
                return FAULT_LICENCE;
            }
            app.Status = i_start ? "Started" : "Installed";
            app.InstallDate = DateTime.Now;
            lock (m_lock)
            {
                m_apps[app.Id] = app;
            }
            return null;
        }

        /// <summary>Removes the application; o_licence is the licence it held (handed back to the console), or "".</summary>
        public string Uninstall(string i_appId, out string o_licence)
        {
            o_licence = null;
            lock (m_lock)
            {
                InstalledApplication app = Find(i_appId);
                if (app == null) return FAULT_NOT_INSTALLED;
                // A running application is stopped first (the worker does so), except a system application,
                // which the worker removes without stopping.
                if (app.Status == "Started" && app.Type != "System") return FAULT_RUNNING;
                m_apps.Remove(app.Id);
                m_settingData.Remove(app.Id);
                o_licence = app.Licence ?? string.Empty;
                return null;
            }
        }

        public string Start(string i_appId, out string o_status)
        {
            return SetStatus(i_appId, "Started", out o_status);
        }

        public string Stop(string i_appId, out string o_status)
        {
            return SetStatus(i_appId, "Stopped", out o_status);
        }

        /// <summary>Replaces the licence of an installed application.</summary>
        public string UpdateLicence(string i_appId, string i_licence)
        {
            lock (m_lock)
            {
                InstalledApplication app = Find(i_appId);
                if (app == null) return FAULT_NOT_INSTALLED;
                if (string.IsNullOrEmpty(i_licence) || !LicenceFits(i_licence, app.Id)) return FAULT_LICENCE;
                app.Licence = i_licence;
                return null;
            }
        }

        /// <summary>Installs a licence of a device option: it shows as an option entry named by its function id.</summary>
        public string InstallOptionLicence(string i_licence, out string o_functionId)
        {
            o_functionId = null;
            Dictionary<string, string> licence = ReadAttributes(i_licence ?? string.Empty);
            string functionId;
            if (!licence.TryGetValue("Function-Id", out functionId) || functionId.Length == 0 || !SerialFits(licence)) return FAULT_LICENCE;
            o_functionId = functionId;
            lock (m_lock)
            {
                m_apps[functionId] = new InstalledApplication
                {
                    Id = functionId,
                    Name = functionId,
                    Version = string.Empty,
                    Type = "OptionProduct",
                    Status = "Installed",
                    LicenceRequired = true,
                    Licence = i_licence,
                    InstallDate = DateTime.Now,
                };
            }
            return null;
        }

        /// <summary>
        /// Downloads a licence package (a zip holding *.lic option licences beside its manifest) and installs each
        /// licence; o_results holds per licence its function id (or file name), 0 when installed, 1 with the fault when not.
        /// </summary>
        public string InstallOptionPackage(string i_url, out List<string[]> o_results)
        {
            o_results = new List<string[]>();
            byte[] file;
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Proxy = null;
                    file = client.DownloadData(i_url);
                }
            }
            catch (Exception)
            {
                return FAULT_DOWNLOAD;
            }
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(file), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        if (!entry.FullName.EndsWith(".lic", StringComparison.OrdinalIgnoreCase)) continue;
                        string text;
                        using (StreamReader reader = new StreamReader(entry.Open(), Encoding.ASCII)) text = reader.ReadToEnd();
                        string functionId;
                        string fault = InstallOptionLicence(text, out functionId);
                        o_results.Add(new[] { functionId ?? entry.Name, fault == null ? "0" : "1", fault ?? "installed" });
                    }
                }
            }
            catch (InvalidDataException)
            {
                return FAULT_INVALID_APP;
            }
            return o_results.Count == 0 ? FAULT_INVALID_APP : null;
        }

        /// <summary>The installed application with the id (and version, when given), or null (call under Lock).</summary>
        public InstalledApplication Find(string i_appId, string i_version = null)
        {
            InstalledApplication app;
            if (!m_apps.TryGetValue(i_appId ?? string.Empty, out app)) return null;
            if (!string.IsNullOrEmpty(i_version) && !string.Equals(app.Version, i_version, StringComparison.OrdinalIgnoreCase)) return null;
            return app;
        }

        /// <summary>The "name: value" lines of a manifest or licence file (continuation lines start with a space).</summary>
        public static Dictionary<string, string> ReadAttributes(string i_text)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string text = i_text.Replace("\r\n ", string.Empty).Replace("\n ", string.Empty).Replace("\r ", string.Empty);
            foreach (string line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = line.IndexOf(':');
                if (colon > 0) values[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            return values;
        }

        private string SetStatus(string i_appId, string i_status, out string o_status)
        {
            o_status = null;
            lock (m_lock)
            {
                InstalledApplication app = Find(i_appId);
                if (app == null) return FAULT_NOT_INSTALLED;
                app.Status = i_status;
                o_status = i_status;
                return null;
            }
        }

        /// <summary>A licence fits when it names the application (if it names one) and this device's serial (if it names one).</summary>
        private bool LicenceFits(string i_licence, string i_appId)
        {
            Dictionary<string, string> licence = ReadAttributes(i_licence);
            string appId;
            if (licence.TryGetValue("Application-Id", out appId) && appId.Length > 0 && !string.Equals(appId, i_appId, StringComparison.OrdinalIgnoreCase)) return false;
            return SerialFits(licence);
        }

        private bool SerialFits(Dictionary<string, string> i_licence)
        {
            string serials;
            if (!i_licence.TryGetValue("Serial-No", out serials) || serials.Length == 0) return true;
            foreach (string serial in serials.Split(new[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (string.Equals(serial, SerialNumber, StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }

        /// <summary>The category a device reports for a manifest's SystemApplicationType.</summary>
        private static string ApplicationCategory(string i_systemApplicationType)
        {
            switch (i_systemApplicationType)
            {
                case null: return "Normal";
                case "SystemApplication": return "System";
                case "SystemApplication-UpGrade": return "SystemUpgrade";
                case "Installer": return "Installer";
                case "LoginService": return "LoginService";
                case "CpLogin": return "CpLogin";
                default: return "Unknown";
            }
        }

        private static string Md5Hex(string i_text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(i_text))) hex.Append(b.ToString("x2"));
                return hex.ToString();
            }
        }
    }
}
