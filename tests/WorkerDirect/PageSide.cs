using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication;
using Valrotro.Dam.Tests.Worker;
using Installer = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Installer;
using License = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.License;
using LicenceBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;
using BackupBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Backup;
using ZipArchive = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.ZipArchive;

namespace Valrotro.Dam.Tests.WorkerDirect
{
    /// <summary>
    /// What the pages do where they ask the worker directly, run in the console's application domain (made by
    /// ConsoleSide): the 070 logic classes the pages call, and 036's set-up calls, as the pages call them.
    /// </summary>
    public class PageSide : MarshalByRefObject
    {
        public static PageSide Create(AppDomain i_consoleDomain)
        {
            return (PageSide)i_consoleDomain.CreateInstanceAndUnwrap(typeof(PageSide).Assembly.FullName, typeof(PageSide).FullName);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>016's "test authentication" of a device row: the user's password for the device, SMS.</summary>
        public Constants_Common.TestAuthResult TestSms(long i_deviceId, string i_password)
        {
            DeviceAuthentication auth = new DeviceAuthentication();
            auth.AuthSms = new SmsAuthInfo(ConsoleSide.USER, i_deviceId, i_password);
            auth.UserID = ConsoleSide.USER;
            auth.DeviceID = i_deviceId;
            auth.AuthKind = AuthKind.Sms;
            return new DeviceLogic().AuthenticationCheck(auth);
        }

        /// <summary>061's test of a sign-in service (WLS) account of this device (local account, SDL).</summary>
        public Constants_Common.TestAuthResult TestWls(long i_deviceId, string i_account, string i_password)
        {
            DeviceAuthentication auth = new DeviceAuthentication(ConsoleSide.USER, i_deviceId);
            auth.AuthKind = AuthKind.Wls;
            auth.UseNowAuthType = WlsAuthType.Sdl;
            auth.AuthSdl = new SdlAuthInfo(ConsoleSide.USER, i_deviceId, i_account, i_password);
            return new DeviceLogic().AuthenticationCheck(auth);
        }

        /// <summary>
        /// What 036's set-up page does when the console opens it after installing the plug-in over an earlier
        /// version (that version's record in the database): returns whether it migrated (else it installed).
        /// </summary>
        public bool SetUpOver(int i_earlierVersion)
        {
            Installer setupPlugin = new Installer();
            setupPlugin.SetPluginVersion(new PluginVersion { Version = i_earlierVersion, Status = PluginStatus.Success });
            PluginVersion pluginVersion = setupPlugin.GetPluginVersion();
            PluginControl pluginControl = new PluginControl();
            pluginControl.RegistLogCreaner();
            if (!pluginControl.ConfirmIsMigration(pluginVersion)) return false;
            new CommunicationNonTaskProcedure().Migration(pluginVersion);
            return true;
        }

        /// <summary>
        /// A licence file with a contract end date imported as the licence import page does; the database of the
        /// earlier version keeps no contract end date. Returns the licence's unique id.
        /// </summary>
        public long StoreLicenceOfEarlierVersion(string i_appId, DateTime i_contractEnd)
        {
            string text = "LicenseFile-Version: 1.0\r\nLicenseFile-Id: L" + Guid.NewGuid().ToString("N").Substring(0, 10)
                + "\r\nApplication-Id: " + i_appId + "\r\nSerial-No: SN1\r\nContract-End-Date: " + i_contractEnd.ToString("yyyy-MM-dd") + "\r\n";
            List<ApplicationLicense> licences;
            List<NativeOptionLicense> natives;
            List<LicensePackage> packages;
            ImportResult imported = new License().Import(Encoding.ASCII.GetBytes(text), i_appId + ".lic", ConsoleSide.USER, out licences, out natives, out packages);
            if (imported != ImportResult.Success) throw new InvalidOperationException("licence import: " + imported);
            licences[0].ContractEndDate = DateTime.MinValue;
            new LicenceBll().SetLicense(licences);
            return licences[0].LicenseUniqueID;
        }

        /// <summary>The contract end date the database keeps for a licence.</summary>
        public DateTime ContractEnd(long i_licenceId)
        {
            return new LicenceBll().GetLicense(i_licenceId).ContractEndDate;
        }

        /// <summary>The run as the console's scheduler keeps it (what 072's Terminate hands to the worker).</summary>
        public ExecutedTaskInfo Run(int i_runId)
        {
            return new ExecutedTask().Get(i_runId);
        }

        /// <summary>The plug-in's version record ("version/status").</summary>
        public string VersionRecord()
        {
            PluginVersion version = new Installer().GetPluginVersion();
            return version.Version + "/" + version.Status;
        }

        /// <summary>A device backup as the backup task stores it: configuration and preference data of applications.</summary>
        public long StoreBackup(string i_name, string[] i_configApps, string[] i_prefApps)
        {
            StringBuilder conf = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><ConfigurationData>");
            foreach (string app in i_configApps) conf.Append("<ConfigurationEntry><AppInfo AppID=\"" + app + "\" /></ConfigurationEntry>");
            StringBuilder pref = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><PreferenceData>");
            foreach (string app in i_prefApps) pref.Append("<PreferenceEntry><Root AppID=\"" + app + "\" /></PreferenceEntry>");
            Backup backup = new Backup();
            backup.BackupName = i_name;
            backup.Registered = "admin";
            backup.DeviceName = "MFP-1";
            backup.DeviceID = 1;
            backup.Type = BackupType.Configuration | BackupType.Preference;
            backup.RegisteredDate = DateTime.Now;
            backup.ConfigurationData = Zip("conf.xml", conf.Append("</ConfigurationData>").ToString());
            backup.PreferenceData = Zip("pref.xml", pref.Append("</PreferenceData>").ToString());
            return new BackupBll().AddBackup(backup);
        }

        /// <summary>The XML as the backup keeps it: one file in a zip archive.</summary>
        internal static byte[] Zip(string i_name, string i_xml)
        {
            string dir = Path.Combine(Path.GetTempPath(), "dam-zip-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                File.WriteAllText(Path.Combine(dir, i_name), i_xml, new UTF8Encoding(false));
                using (ZipArchive zip = new ZipArchive(Path.Combine(dir, "data.zip")))
                {
                    zip.AddFile(Path.Combine(dir, i_name));
                    zip.Save();
                }
                return File.ReadAllBytes(Path.Combine(dir, "data.zip"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>019's export: the backup as a file protected with the pass code, or null with the state.</summary>
        public byte[] Export(long i_backupId, string i_passCode, out FileAccessState o_state)
        {
            return new BackupLogic().ExportBackupFile(i_backupId, i_passCode, out o_state);
        }

        /// <summary>018's import of an uploaded backup file under a name.</summary>
        public FileAccessResult Import(byte[] i_file, string i_name, string i_passCode)
        {
            using (MemoryStream upload = new MemoryStream(i_file))
            {
                return new BackupLogic().SaveImportBackup(upload, i_name, i_passCode, null);
            }
        }

        /// <summary>The stored backups' ids with this name.</summary>
        public List<long> BackupsNamed(string i_name)
        {
            List<long> ids = new List<long>();
            foreach (BackupInfo info in new BackupLogic().GetAllBackupInfo(new BackupFilter()))
            {
                if (info.BackupName == i_name) ids.Add(info.BackupID);
            }
            return ids;
        }

        /// <summary>
        /// 020 and 032: the backup read from the database, then its detail from the worker; the backup may have
        /// been deleted meanwhile (by another user, while the page showed it).
        /// </summary>
        public FileAccessResult Detail(long i_backupId, bool i_removedMeanwhile)
        {
            BackupLogic logic = new BackupLogic();
            Backup backup = logic.GetBackup(i_backupId);
            if (i_removedMeanwhile) logic.RemoveBackup(i_backupId);
            return logic.GetBackupDetail(backup);
        }
    }
}
