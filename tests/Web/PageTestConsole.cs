using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Valrotro.Dam.Tests.FileAccess;
using LicenceBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;

namespace Valrotro.Dam.Tests.Web
{
    /// <summary>
    /// The console around the pages' logic in the test domain (the plug-in registered in the console's
    /// plug-in registry file beside the tests, as FileAccessJobTests has it), and the files the pages upload.
    /// </summary>
    internal static class PageTestConsole
    {
        public const long USER = 1;

        private static readonly Random s_random = new Random();

        public static int NewId()
        {
            lock (s_random)
            {
                return s_random.Next(1000000, int.MaxValue);
            }
        }

        public static void Install()
        {
            string registry = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins.xml");
            if (!File.Exists(registry))
            {
                File.WriteAllText(registry, "<Plugins><Plugin id=\"7\" name=\"Device Application Management\" active=\"true\" /></Plugins>");
            }
        }

        /// <summary>
        /// The console's devices (each reachable, its id as its serial number, on a loopback address), and the DAM's
        /// record of the applications the worker read from each (by application id, version 1.0); devices with no
        /// list are the console's only.
        /// </summary>
        public static void WriteDevices(long[] i_ids, params string[][] i_installed)
        {
            StringBuilder devices = new StringBuilder("<Devices>");
            for (int i = 0; i < i_ids.Length; i++)
            {
                devices.AppendFormat("<Device id=\"{0}\" name=\"MFP-{0}\" model=\"Model-X\" ip=\"127.0.0.{1}\" serial=\"{0}\" mac=\"00-11-22-33-44-{1:X2}\"><Attr id=\"35\" value=\"1\" /><Attr id=\"3\" value=\"{0}\" /></Device>",
                    i_ids[i], i + 2);
            }
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ManagedDevices.xml"), devices.Append("</Devices>").ToString());
            for (int i = 0; i < i_installed.Length; i++)
            {
                DeviceType description = new DeviceType();
                description.deviceIdentity = new DeviceIdentityType { serialNumber = i_ids[i].ToString() };
                description.installedApplication = Array.ConvertAll(i_installed[i], id => Installed(id, LicenseStatusType.Unnecessary));
                new LicenceBll().SetInstalledApplication(i_ids[i], description);
            }
        }

        /// <summary>An application as the worker read it from a device: version 1.0, started, with the licence state given.</summary>
        public static InstalledApplicationType Installed(string i_id, LicenseStatusType i_licence)
        {
            return new InstalledApplicationType {
                appDevInfo = new ApplicationDeviceInfoType { id = i_id, version = "1.0", name = "Installed " + i_id, installDate = "2026-01-02T03:04:05",
                    status = ApplicationStatusType.Started, appType = MEAPApplicationCategoryType.Normal },
                licenseInfo = new LicenseInfoType { licenseStatus = i_licence } };
        }

        /// <summary>An application file (jar) as the import page uploads it, registered through ApplicationLogic; returns its application id.</summary>
        public static string ImportApplication(string i_version, string i_systemType)
        {
            string appId = Guid.NewGuid().ToString();
            byte[] jar = ApplicationFileTests.Jar(new Dictionary<string, string> { { "META-INF/MANIFEST.MF",
                "Manifest-Version: 1.0\r\nApplication-Id: " + appId + "\r\nBundle-Name: App " + appId.Substring(0, 8) + "\r\nBundle-Version: " + i_version + "\r\n"
                + (i_systemType == null ? string.Empty : "SystemApplicationType: " + i_systemType + "\r\n") } });
            int count = 0;
            ImportResult result = new ApplicationLogic().ImportFile(jar, "app.jar", USER, ref count);
            if (result != ImportResult.Success || count != 1) throw new InvalidOperationException("application import: " + result);
            lock (s_imported) s_imported.Add(appId);
            return appId;
        }

        private static readonly List<string> s_imported = new List<string>();

        /// <summary>Deletes the applications imported so far (the library holds a limited number).</summary>
        public static void RemoveImported()
        {
            lock (s_imported)
            {
                foreach (string appId in s_imported)
                {
                    List<Application> apps = new ApplicationLogic().GetAppList(appId);
                    new ApplicationLogic().RemoveFile(apps.ConvertAll(a => a.AppUniqueID), apps.ConvertAll(a => a.ArchiveName), new List<int>(), null);
                }
                s_imported.Clear();
            }
        }
    }
}
