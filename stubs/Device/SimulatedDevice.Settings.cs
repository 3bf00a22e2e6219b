// Stand-in for the office devices' setting-data services (LEA, its information service, and the e-comm admin
// service "Eagle"): what one device keeps of them. The LEA application (a system application every device has)
// keeps each installed application's setting data; the e-comm admin service keeps the device's preference and
// its configuration. Exports, imports and erasures are requests the device finishes at once and keeps, with
// their result, until the caller deletes them. A failed application answers "NG" with a state text
// SubCode="<prefix>-<code>", Reason="<text>" (the form 073's LEA sub-commands read).
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Valrotro.Dam.Stubs.Device
{
    /// <summary>The outcome of one setting-data request: per application OK or NG, and the data exported.</summary>
    public class SettingRequest
    {
        public readonly List<string[]> Results = new List<string[]>();
        public readonly List<SettingDataBag> Bags = new List<SettingDataBag>();
        /// <summary>Eagle: the data an export returns.</summary>
        public byte[] Data;
    }

    /// <summary>One application's setting data as it travels: the data and the layout (RDL) it was exported with.</summary>
    public class SettingDataBag
    {
        public string ApplicationId;
        public byte[] Data;
        public byte[] Rdl;
    }

    public partial class SimulatedDevice
    {
        /// <summary>The LEA application's id, as 073 looks for it in the device description.</summary>
        public const string LEA_APPLICATION_ID = "26e6f25a-012e-1000-81df-00e000c4ae6f";
        public const string LEA_FAULT_AUTH = "ACCESS-AuthenticationError";
        private const string STATE_NOT_INSTALLED = "SubCode=\"STATE-ApplicationExistenceError\", Reason=\"application is not installed\"";
        private const string STATE_VERSION = "SubCode=\"STATE-ApplicationError\", Reason=\"setting data is not for the installed version\"";

        private readonly Dictionary<string, byte[]> m_settingData = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, SettingRequest> m_requests = new Dictionary<string, SettingRequest>();
        private readonly RSACryptoServiceProvider m_key = new RSACryptoServiceProvider(1024);

        /// <summary>The setting data the LEA application keeps for each application (call under Lock).</summary>
        public IDictionary<string, byte[]> SettingData
        {
            get { return m_settingData; }
        }

        /// <summary>The preference the e-comm admin service keeps (null: none).</summary>
        public byte[] Preference { get; set; }

        /// <summary>The configuration the e-comm admin service keeps (null: none).</summary>
        public byte[] Configuration { get; set; }

        /// <summary>The LEA application, as every device has it installed.</summary>
        private static InstalledApplication LeaApplication()
        {
            return new InstalledApplication { Id = LEA_APPLICATION_ID, Name = "LEA", Version = "1.0", Type = "System", Status = "Started", InstallDate = DateTime.Now };
        }

        /// <summary>Sets an application's setting data, as a user changes the application's settings on the device.</summary>
        public string SetSettingData(string i_appId, byte[] i_data)
        {
            lock (m_lock)
            {
                if (Find(i_appId) == null) return FAULT_NOT_INSTALLED;
                m_settingData[i_appId] = i_data;
                return null;
            }
        }

        /// <summary>LEA export: each requested application's setting data, if it is installed (and, with DATA, the layout fits its version).</summary>
        public string ExportSettingData(bool i_checkVersion, IEnumerable<SettingDataBag> i_targets)
        {
            SettingRequest request = new SettingRequest();
            lock (m_lock)
            {
                foreach (SettingDataBag target in i_targets)
                {
                    string state = CheckTarget(target, i_checkVersion);
                    request.Results.Add(new[] { target.ApplicationId, state });
                    if (state != null) continue;
                    byte[] data;
                    m_settingData.TryGetValue(target.ApplicationId, out data);
                    request.Bags.Add(new SettingDataBag { ApplicationId = target.ApplicationId, Data = data ?? new byte[0], Rdl = target.Rdl });
                }
            }
            return Keep(request);
        }

        /// <summary>LEA import: each bag's data becomes its application's setting data (a clean import erases the others first).</summary>
        public string ImportSettingData(bool i_checkVersion, bool i_clean, IEnumerable<SettingDataBag> i_bags)
        {
            SettingRequest request = new SettingRequest();
            lock (m_lock)
            {
                if (i_clean) m_settingData.Clear();
                foreach (SettingDataBag bag in i_bags)
                {
                    string state = CheckTarget(bag, i_checkVersion);
                    request.Results.Add(new[] { bag.ApplicationId, state });
                    if (state == null) m_settingData[bag.ApplicationId] = bag.Data ?? new byte[0];
                }
            }
            return Keep(request);
        }

        /// <summary>LEA erase: the setting data of the applications named, or of all (none named).</summary>
        public string EraseSettingData(ICollection<string> i_appIds)
        {
            SettingRequest request = new SettingRequest();
            lock (m_lock)
            {
                foreach (string appId in i_appIds ?? new List<string>(m_settingData.Keys))
                {
                    string state = Find(appId) == null ? STATE_NOT_INSTALLED : null;
                    request.Results.Add(new[] { appId, state });
                    if (state == null) m_settingData.Remove(appId);
                }
            }
            return Keep(request);
        }

        /// <summary>Eagle export, import or erase of the preference ("Preferences") or the configuration.</summary>
        public string EagleRequest(string i_operation, string i_service, byte[] i_data)
        {
            bool preference = string.Equals(i_service, "Preferences", StringComparison.OrdinalIgnoreCase);
            SettingRequest request = new SettingRequest();
            lock (m_lock)
            {
                if (i_operation == "ExportDataA") request.Data = (preference ? Preference : Configuration) ?? new byte[0];
                else if (preference) Preference = i_operation == "ImportDataA" ? i_data : null;
                else Configuration = i_operation == "ImportDataA" ? i_data : null;
            }
            return Keep(request);
        }

        /// <summary>The public key the e-comm admin service encrypts its seed with (modulus, exponent).</summary>
        public string[] PublicKey()
        {
            RSAParameters key = m_key.ExportParameters(false);
            return new[] { Convert.ToBase64String(key.Modulus), Convert.ToBase64String(key.Exponent) };
        }

        /// <summary>A request the device keeps, or null when it has none of that id.</summary>
        public SettingRequest Request(string i_requestId, bool i_remove)
        {
            lock (m_lock)
            {
                SettingRequest request;
                if (!m_requests.TryGetValue(i_requestId ?? string.Empty, out request)) return null;
                if (i_remove) m_requests.Remove(i_requestId);
                return request;
            }
        }

        private string Keep(SettingRequest i_request)
        {
            string id = Guid.NewGuid().ToString("N");
            lock (m_lock) m_requests[id] = i_request;
            return id;
        }

        /// <summary>Null when the application is installed and, with the version check, the layout lists its version.</summary>
        private string CheckTarget(SettingDataBag i_target, bool i_checkVersion)
        {
            InstalledApplication app = Find(i_target.ApplicationId);
            if (app == null) return STATE_NOT_INSTALLED;
            if (!i_checkVersion) return null;
            string versions;
            ReadAttributes(Encoding.UTF8.GetString(i_target.Rdl ?? new byte[0]).Replace('@', '\n')).TryGetValue("ApplicationVersion", out versions);
            foreach (string version in (versions ?? string.Empty).Split(','))
            {
                if (string.Equals(version.Trim(), app.Version, StringComparison.OrdinalIgnoreCase)) return null;
            }
            return STATE_VERSION;
        }
    }
}
