using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI;
using Selnevel.ManagementConsole.DbUtility;
using Selnevel.ManagementConsole.Framework.KeyRingManagement.Bll;
using Selnevel.ManagementConsole.Framework.KeyRingManagement.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Valrotro.Dam.Tests.FileAccess;
using Valrotro.Dam.Tests.Worker;
using FA = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using BackupBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Backup;
using InstallerBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Installer;
using LicenceBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;
using DeviceBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Device;
using AuthenticationBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.DeviceAuthentication;
using Model = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Valrotro.Dam.Tests.Site
{
    /// <summary>
    /// The records the site's pages show, made through the plug-in's own classes in an application domain laid
    /// out like the console's (tests/Worker ConsoleSide): its stores are the site's, under bin/run/.
    /// </summary>
    public class SiteRecords : MarshalByRefObject
    {
        /// <summary>
        /// An application file imported into the library as the import page does; returns the query of its download
        /// (007): id and version encrypted with a key of the console's key ring, as a device is handed them.
        /// </summary>
        public string ImportApplication(string i_appId, out byte[] o_jar)
        {
            Model.Application app = Import(i_appId, out o_jar);
            return EncryptedQuery(Constants_Common.QUERY_APPLICATION_ID, i_appId, Constants_Common.QUERY_APPLICATION_VERSION, app.AppVersion);
        }

        /// <summary>
        /// An application imported as above; returns the query of its information page (010) as the application list makes
        /// it (011): its type and key encrypted through DamUIUtility, right behind the list's licence check.
        /// </summary>
        public string ApplicationInfoQuery(string i_appId)
        {
            byte[] jar;
            Model.Application app = Import(i_appId, out jar);
            Page list = ListPage();
            return DamUIUtility.GetUrlString_Encrypt(list, Constants_Common.AppType.primitive.ToString(), Constants_Common.query_TypeID)
                + DamUIUtility.GetUrlString_Encrypt_Second(list, app.Key.ToString(CultureInfo.InvariantCulture), Constants_Common.QUERY_APPLICATION_ID);
        }

        /// <summary>
        /// An application imported as above and a device's backup of its preference data (a zip of one XML naming the
        /// application), stored as the backup task stores it; returns the query of the backup's information page (020) as
        /// the backup list makes it (021).
        /// </summary>
        public string BackupInfoQuery(string i_backupName, string i_appId)
        {
            byte[] jar;
            Import(i_appId, out jar);
            Model.Backup backup = new Model.Backup();
            backup.BackupName = i_backupName;
            backup.Registered = "admin";
            backup.DeviceName = "MFP-5";
            backup.DeviceID = 5;
            backup.Type = BackupType.Preference;
            backup.RegisteredDate = DateTime.Now;
            backup.PreferenceData = ApplicationFileTests.Jar(new Dictionary<string, string> { { "pref.xml",
                "<PreferenceData><PreferenceEntry><Root AppID=\"" + i_appId + "\" /></PreferenceEntry></PreferenceData>" } });
            long id = new BackupBll().AddBackup(backup);
            return DamUIUtility.GetUrlString_Encrypt(ListPage(), id.ToString(CultureInfo.InvariantCulture), Constants_Common.QUERY_BACKUP_ID);
        }

        /// <summary>
        /// A database the plug-in was not set up on: no version record, and a table of the plug-in (one no other table
        /// refers to) missing.
        /// </summary>
        public void RemoveVersionRecordAndTable(string i_table)
        {
            SqlHelper.ExecuteNonQuery(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, "DELETE FROM DamSetting; DROP TABLE " + i_table);
        }

        /// <summary>Whether the database has the table (as 064 Installer asks sysobjects).</summary>
        public bool HasTable(string i_table)
        {
            return SqlHelper.ExecuteScalar(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text,
                "SELECT COUNT(*) FROM [sysobjects] WHERE [name] = @Table AND [type] = 'U'", new SqlParameter("@Table", i_table)).Equals(1);
        }

        /// <summary>The stored version record as the set-up page reads it (BLL Installer): "version status".</summary>
        public string VersionRecord()
        {
            PluginVersion version = new InstallerBll().GetPluginVersion();
            return version.Version + " " + version.Status;
        }

        /// <summary>
        /// The list page a link is made on, made without its constructor: under Mono, Page's constructor (as anything that
        /// reads the web configuration) hands this domain's configuration over to the web's, and its settings (key ring,
        /// connection string) would be lost.
        /// </summary>
        private static Page ListPage()
        {
            return (Page)FormatterServices.GetUninitializedObject(typeof(Page));
        }

        private static Model.Application Import(string i_appId, out byte[] o_jar)
        {
            o_jar = ApplicationFileTests.Jar(new Dictionary<string, string> { { "META-INF/MANIFEST.MF",
                Regex.Replace(ApplicationFileTests.Manifest(string.Empty), "Application-Id: [^\r]*", "Application-Id: " + i_appId) } });
            List<Model.Application> apps;
            ImportResult result = new FA.Application().Import(o_jar, i_appId + ".jar", ConsoleSide.USER, out apps);
            if (result != ImportResult.Success) throw new InvalidOperationException("application import: " + result);
            new LicenceBll().SetApplication(apps);
            return apps[0];
        }

        /// <summary>A licence package file imported and stored as the licence import does; returns the query of its download (038).</summary>
        public string ImportLicencePackage(string i_packageId, out byte[] o_package)
        {
            o_package = ApplicationFileTests.Jar(new Dictionary<string, string> {
                { "META-INF/MANIFEST.MF", "PackageType: license-package\r\nPackageFile-Id: " + i_packageId + "\r\n" },
                { "META-INF/PKG.SELNEVEL", "signature" },
                { "install.txt", "order-type: install\r\norder-version: 1\r\nopt1.lic\r\n" },
                { "opt1.lic", "LicenseFile-Id: " + i_packageId + "-1\r\nLicense-Category: OptionProduct\r\nFunction-Id: F-1\r\nSerial-No: SN1\r\n" } });
            List<Model.ApplicationLicense> licences;
            List<Model.NativeOptionLicense> natives;
            List<Model.LicensePackage> packages;
            ImportResult result = new FA.License().Import(o_package, i_packageId + ".lic", ConsoleSide.USER, out licences, out natives, out packages);
            if (result != ImportResult.Success) throw new InvalidOperationException("licence package import: " + result);
            new LicenceBll().SetLicensePackage(packages);
            return EncryptedQuery(Constants_Common.QUERY_LICENSE_PACKAGE_ID, i_packageId);
        }

        /// <summary>
        /// A device the console manages, known to the plug-in as a device with the sign-in service (WLS), for which the
        /// signed-in user (1) keeps a Basic sign-in.
        /// </summary>
        public void AddWlsDevice(long i_deviceId)
        {
            new ConsoleSide().WriteDevices(new[] { i_deviceId }, new[] { "127.0.0.1" });
            DeviceBll devices = new DeviceBll();
            devices.SetDevice(i_deviceId, new DeviceType { deviceIdentity = new DeviceIdentityType { serialNumber = "SN" + i_deviceId } });
            devices.SetIsWLS(i_deviceId, true);
            new AuthenticationBll().Set(new List<DeviceAuthentication> { new DeviceAuthentication(1, i_deviceId) {
                AuthKind = AuthKind.Wls, UseNowAuthType = WlsAuthType.Basic, AuthBasic = new BasicAuthInfo(1, i_deviceId, "account", "secret", "DOMAIN") } });
        }

        /// <summary>"ek_id=key&amp;name=value&amp;name_key=iv..." with the values encrypted (UTF-16) by one new key of the key ring.</summary>
        private static string EncryptedQuery(params string[] i_namesAndValues)
        {
            int keyId;
            byte[] data, iv;
            CryptString.EncryptString(i_namesAndValues[1], out keyId, out data, out iv);
            SymmetricKey key = new SymmetricKeyRing().Get(keyId);
            StringBuilder query = new StringBuilder(Constants_Common.QUERY_ENCRIPT_KEY + "=" + keyId);
            for (int i = 0; i < i_namesAndValues.Length; i += 2)
            {
                SymmetricEncryptedData value = key.Encrypt(Encoding.Unicode.GetBytes(i_namesAndValues[i + 1]));
                query.Append("&" + i_namesAndValues[i] + "=" + Uri.EscapeDataString(Convert.ToBase64String(value.Data))
                    + "&" + i_namesAndValues[i] + Constants_Common.QUERY_KEY + "=" + Uri.EscapeDataString(Convert.ToBase64String(value.InitialVector)));
            }
            return query.ToString();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
