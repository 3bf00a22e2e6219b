using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Selnevel.ManagementConsole.Framework.Scheduler;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model;
using Selnevel.ManagementConsole.Framework.WebService.TaskService;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication;
using AuthBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.DeviceAuthentication;
using LicenceBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;
using Model = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using TaskLogBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.TaskLog;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass;
using Valrotro.Dam.Tests.FileAccess;
using WizardDistributeSettingData = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance.DistributeSettingData;

namespace Valrotro.Dam.Tests.Worker
{
    /// <summary>
    /// What the console and the plug-in's wizards do, run in an application domain laid out like the console's
    /// (base folder above bin/, settings of bin/TaskSchedulerStandIn.exe.config): register tasks as a wizard
    /// does, hand them to 072's task service through the scheduler stand-in, read back the records.
    /// </summary>
    public class ConsoleSide : MarshalByRefObject
    {
        public const long USER = 1;

        /// <summary>The receiver of the result mails of the tasks registered here.</summary>
        public const string MAIL_TO = "operator@localhost";

        private TaskScheduler m_scheduler;

        private static ConsoleSide s_shared;

        /// <summary>
        /// The console of the test run, made once: Mono 6.8 aborts when a wizard's generic task class runs again in a
        /// domain made after one that ran it was unloaded.
        /// </summary>
        public static ConsoleSide Shared
        {
            get
            {
                AppDomain domain;
                // The workers that 072 starts inherit this: a temporary folder of their own, which no other worker on the machine clears.
                Environment.SetEnvironmentVariable("TMPDIR", Directory.CreateDirectory(Path.Combine(Worker.BinDir, "run", "tmp")).FullName);
                return s_shared ?? (s_shared = Create(out domain));
            }
        }

        /// <summary>A console-side object in a new domain around bin/.</summary>
        public static ConsoleSide Create(out AppDomain o_domain)
        {
            string bin = Worker.BinDir;
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = Path.GetDirectoryName(bin) + Path.DirectorySeparatorChar;
            setup.PrivateBinPath = Path.GetFileName(bin) + ";" + Path.GetFileName(bin) + "/tests";
            setup.ConfigurationFile = Path.Combine(bin, "TaskSchedulerStandIn.exe.config");
            o_domain = AppDomain.CreateDomain("Console", null, setup);
            ConsoleSide console = (ConsoleSide)o_domain.CreateInstanceAndUnwrap(typeof(ConsoleSide).Assembly.FullName, typeof(ConsoleSide).FullName);
            console.Install();
            return console;
        }

        /// <summary>The console's own data that the plug-in reads (plug-in registered, system settings), put in place as the site stand-in puts it.</summary>
        private void Install()
        {
            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("bash", "stubs/Web/console.sh")
                { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory }))
            {
                process.WaitForExit();
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>The console's device data: devices (id, address, serial) the console manages.</summary>
        public void WriteDevices(long[] i_ids, string[] i_addresses)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, System.Configuration.ConfigurationManager.AppSettings["ManagedDeviceFile"]);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (StreamWriter w = new StreamWriter(file))
            {
                w.WriteLine("<Devices>");
                for (int i = 0; i < i_ids.Length; i++)
                {
                    w.WriteLine("  <Device id=\"{0}\" name=\"MFP-{0}\" model=\"Model-X\" ip=\"{1}\" serial=\"SN{0}\" mac=\"00-11-22-33-44-{2:X2}\"><Attr id=\"35\" value=\"1\" /></Device>",
                        i_ids[i], i_addresses[i], i);
                }
                w.WriteLine("</Devices>");
            }
        }

        /// <summary>The user's password for each device, as the authentication settings page stores it.</summary>
        public void SetDevicePassword(long[] i_deviceIds, string i_password)
        {
            List<DeviceAuthentication> settings = new List<DeviceAuthentication>();
            foreach (long id in i_deviceIds)
            {
                DeviceAuthentication setting = new DeviceAuthentication(USER, id);
                setting.AuthKind = AuthKind.Sms;
                setting.AuthSms = new SmsAuthInfo(USER, id, i_password);
                settings.Add(setting);
            }
            new AuthBll().Set(settings);
        }

        /// <summary>
        /// An application file (a jar with its manifest) imported into the application library as the list page's import
        /// does (070 ApplicationLogic); returns its unique id, and the address of its download page as the worker hands
        /// it to a device.
        /// </summary>
        public long ImportApplication(string i_appId, string i_version, out string o_downloadUrl)
        {
            byte[] jar = ApplicationFileTests.Jar(new Dictionary<string, string> { { "META-INF/MANIFEST.MF",
                "Manifest-Version: 1.0\r\nApplication-Id: " + i_appId + "\r\nBundle-Name: " + i_appId + "\r\nBundle-Version: " + i_version + "\r\n" } });
            int count = 0;
            ImportResult result = new ApplicationLogic().ImportFile(jar, i_appId + ".jar", USER, ref count);
            if (result != ImportResult.Success) throw new InvalidOperationException("application import: " + result);
            Application app = new ApplicationLogic().GetAppData(i_appId, i_version);
            o_downloadUrl = DownloadAddress(app.ApplicationUrl);
            return app.AppUniqueID;
        }

        /// <summary>An application removed from the library as the list page removes it (its record, its file and its download key).</summary>
        public void RemoveApplication(long i_appUniqueId)
        {
            Application app = new ApplicationLogic().GetAppData(i_appUniqueId);
            new ApplicationLogic().RemoveFile(new List<long> { app.Key }, new List<string> { app.ArchiveName }, new List<int> { app.EncryptionID }, null);
        }

        /// <summary>A licence package file imported as the licence list page's import does (070 LicenseLogic); returns its download page's address, as above.</summary>
        public string ImportLicencePackage(byte[] i_package, string i_packageId)
        {
            int count = 0;
            ImportResult result = new LicenseLogic().ImportFile(i_package, i_packageId + ".lic", USER, ref count);
            if (result != ImportResult.Success) throw new InvalidOperationException("licence package import: " + result);
            return DownloadAddress(new LicenseLogic().GetLicensePackageList(new List<string> { i_packageId })[0].PackageUrl);
        }

        /// <summary>A stored download address as 073 GetFileDownloadURL hands it to a device: the console's address and the download port.</summary>
        private static string DownloadAddress(string i_stored)
        {
            return new UriBuilder(string.Format(i_stored, "127.0.0.1")) { Port = DamSetting.GetDownLoadUrlPort() }.ToString();
        }

        /// <summary>A licence file for an application and devices, imported as the licence import page does and stored; returns its unique id.</summary>
        public long ImportLicence(string i_appId, string i_serials)
        {
            string text = "LicenseFile-Version: 1.0\r\nLicenseFile-Id: L" + Guid.NewGuid().ToString("N").Substring(0, 10)
                + "\r\nApplication-Id: " + i_appId + "\r\nSerial-No: " + i_serials + "\r\n";
            List<Model.ApplicationLicense> licences;
            List<NativeOptionLicense> natives;
            List<LicensePackage> packages;
            ImportResult result = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.License().Import(
                System.Text.Encoding.ASCII.GetBytes(text), i_appId + ".lic", USER, out licences, out natives, out packages);
            if (result != ImportResult.Success || licences.Count != 1) throw new InvalidOperationException("licence import: " + result);
            new LicenceBll().SetLicense(licences);
            return licences[0].LicenseUniqueID;
        }

        /// <summary>Registers a start, stop or uninstall task for applications on devices, as those wizards do.</summary>
        public int RegisterApplicationTask(TaskType i_type, long[] i_appUniqueIds, long[] i_deviceIds)
        {
            TaskData data = NewTask(i_type == TaskType.StartApp ? new StartTask() : i_type == TaskType.StopApp ? (Task)new StopTask() : new UninstallTask(), i_type);
            List<Application> apps = Applications(i_appUniqueIds);
            if (i_type == TaskType.StartApp) new StartApplication().SetTaskData(ref data, Devices(i_deviceIds), new List<SelectGroupData>(), apps);
            else if (i_type == TaskType.StopApp) new StopApplication().SetTaskData(ref data, Devices(i_deviceIds), new List<SelectGroupData>(), apps);
            else new UnInstallApplication().SetTaskData(ref data, Devices(i_deviceIds), new List<SelectGroupData>(), apps);
            return Confirm(data);
        }

        /// <summary>Registers an install or licence update task (each application with the licence given, 0 for none) as those wizards do.</summary>
        public int RegisterDistribute(TaskType i_type, long[] i_appUniqueIds, long i_licenseId, long[] i_deviceIds)
        {
            TaskData data = NewTask(i_type == TaskType.InstallApp ? (Task)new InstallTask() : new UpdateLicenseTask(), i_type);
            List<Application> apps = Applications(i_appUniqueIds);
            // The licence step: each application and device row ticked, with the licence offered for it.
            Hashtable licences = new Hashtable();
            List<string> ticked = new List<string>();
            foreach (long device in i_deviceIds)
            {
                foreach (Application app in apps)
                {
                    string key = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(Constants_Common.AppType.APPLICATION.ToString(), app.Key.ToString(), device.ToString());
                    if (i_licenseId != 0) licences[key] = new List<Model.ApplicationLicense> { new LicenceBll().GetLicense(i_licenseId) };
                    ticked.Add(key);
                }
            }
            if (i_type == TaskType.InstallApp)
            {
                new InstallApplication().SetTaskData(ref data, Devices(i_deviceIds), apps, new List<NativeApplication>(), new List<TargetPackageInfo>(), licences, ticked);
            }
            else
            {
                new UpdateLicense().SetTaskData(ref data, Devices(i_deviceIds), apps, licences, ticked);
            }
            return Confirm(data);
        }

        /// <summary>Registers a retrieve-backup or delete-setting-data task (the kinds of setting data, the applications or all) as those wizards do.</summary>
        public int RegisterSettingDataTask(TaskType i_type, BackupType i_target, long[] i_appUniqueIds, long[] i_deviceIds)
        {
            bool all = i_appUniqueIds == null;
            List<Application> apps = Applications(i_appUniqueIds ?? new long[0]);
            TaskData data;
            if (i_type == TaskType.RetrieveBackup)
            {
                data = NewTask(new BackupTask(), i_type);
                new BackupRetrieve().SetTaskData(Devices(i_deviceIds), new List<SelectGroupData>(), i_target, all, apps, ref data);
            }
            else
            {
                data = NewTask(new DeleteSettingDataTask(), i_type);
                new DeleteSettingData().SetTaskData(Devices(i_deviceIds), new List<SelectGroupData>(), i_target, all, apps, ref data);
            }
            return Confirm(data);
        }

        /// <summary>Registers a distribute-setting-data task of a stored backup (all its applications, whose configuration is chosen) as that wizard does.</summary>
        public int RegisterDistributeSetting(long i_backupId, string[] i_confAppIds, long[] i_deviceIds)
        {
            TaskData data = NewTask(new DistributeSettingDataTask(), TaskType.DistributeSetting);
            BackupInfo backup = new BackupLogic().GetBackupInfo(i_backupId);
            new WizardDistributeSettingData().SetTaskData(ref data, Devices(i_deviceIds), new List<SelectGroupData>(), backup, BackupType.Configuration,
                new List<string>(i_confAppIds), new List<string>(), true);
            return Confirm(data);
        }

        /// <summary>A wizard's new task: the task of its kind, of the signed-in user.</summary>
        private static TaskData NewTask(Task i_task, TaskType i_type)
        {
            TaskData data = new TaskData();
            data.TaskInfo = i_task;
            data.TaskInfo.UserID = USER;
            data.TaskInfo.Type = i_type;
            data.TaskName = i_type + " " + Guid.NewGuid().ToString("N").Substring(0, 6);
            return data;
        }

        /// <summary>The devices the device select step gives back.</summary>
        private static List<SelectDeviceData_ipv6> Devices(long[] i_deviceIds)
        {
            List<SelectDeviceData_ipv6> devices = new List<SelectDeviceData_ipv6>();
            foreach (long id in i_deviceIds) devices.Add(new SelectDeviceData_ipv6 { DeviceID = id, BelongGroupID = 0 });
            return devices;
        }

        /// <summary>The applications the application select step gives back (those the library holds).</summary>
        private static List<Application> Applications(long[] i_appUniqueIds)
        {
            List<Application> apps = new List<Application>();
            foreach (long id in i_appUniqueIds) apps.Add(new LicenceBll().GetApplication(id));
            return apps;
        }

        /// <summary>
        /// The confirm step (055 DamTaskConfirmPage.From_PageMove): the console's registered task (run at once), then the
        /// plug-in's task data under its id through TaskLogic, with the result mail's receiver; returns the id.
        /// </summary>
        private static int Confirm(TaskData i_data)
        {
            RegisteredTaskInfo info = new RegisteredTaskInfo("DeviceApplicationManagement", i_data.TaskName);
            info.UserId = i_data.TaskInfo.UserID;
            info.Immediate = true;
            i_data.TaskInfo.TaskID = new RegisteredTask().Add(info);
            i_data.TaskInfo.NotificationFlg = true;
            i_data.TaskInfo.Language = "en";
            i_data.TaskInfo.MailAddressList = new List<string> { MAIL_TO };
            new TaskLogic().SetTaskData(i_data);
            return i_data.TaskInfo.TaskID;
        }

        /// <summary>"Run now" for a registered task, then the scheduler hands it to the plug-in's task service; returns the run's id.</summary>
        public int RunNow(int i_registeredId)
        {
            if (m_scheduler == null)
            {
                m_scheduler = new TaskScheduler();
                m_scheduler.Load(SchedulerHost.DAM_TASK_SERVICE);
            }
            int run = new TaskServiceProxy().Execute(i_registeredId);
            m_scheduler.RunDue();
            return run;
        }

        /// <summary>"Get application information" for devices, as the device list page asks the worker (it answers at once and reads the devices afterwards).</summary>
        public void GetApplicationInformation(long[] i_deviceIds)
        {
            new CommunicationNonTaskProcedure().GetApplicationInformation(new List<long>(i_deviceIds));
        }

        /// <summary>The applications (unique ids) the database holds as installed on a device.</summary>
        public long[] InstalledApplications(long i_deviceId)
        {
            return new LicenceBll().EnumInstalledApplication(i_deviceId).ConvertAll(a => a.AppUniqueID).ToArray();
        }

        /// <summary>
        /// A setting data file (the setting data layout of applications, for the versions given) analysed and attached to
        /// the applications as the application list's setting data step does (070 ApplicationLogic); returns its result.
        /// </summary>
        public string AttachSettingDataFile(long[] i_appUniqueIds, string[] i_appIds, string i_versions, string i_passCode)
        {
            string text = "@format:1.0\r\n@author:tests\r\n@LastUpdated:2026-01-01\r\n@ApplicationId:" + string.Join(",", i_appIds)
                + "\r\n@ApplicationVersion:" + i_versions + "\r\n@ApplicationSignature:" + Guid.NewGuid().ToString("N") + "\r\n";
            ApplicationLogic logic = new ApplicationLogic();
            SettingDataFileAddData file = logic.AnalyzeSettingDataFile(new MemoryStream(Encoding.UTF8.GetBytes(text)), "settings.def", i_passCode);
            if (file.OperationResult != SettingDataFileAddResult.Success) return file.OperationResult.ToString();
            return logic.SaveSettingDataFile(file.SettingDataFileClass, file.TempFilePath, new List<long>(i_appUniqueIds), null, USER).OperationResult.ToString();
        }

        /// <summary>The backups the backup list (070 BackupLogic) shows for a device, newest first: their ids.</summary>
        public long[] Backups(long i_deviceId)
        {
            List<BackupInfo> backups = new BackupLogic().GetAllBackupInfo(new BackupFilter()).FindAll(b => b.DeviceID == i_deviceId);
            backups.Sort((a, b) => b.BackupID.CompareTo(a.BackupID));
            return backups.ConvertAll(b => b.BackupID).ToArray();
        }

        /// <summary>A stored backup's LEA setting data as the backup detail reads it: "application=data" (data as UTF-8 text).</summary>
        public string[] BackupSettingData(long i_backupId)
        {
            Backup backup = new BackupLogic().GetBackup(i_backupId);
            return backup.LEAData.ConvertAll(l => l.SourceApplicationId + "=" + Encoding.UTF8.GetString(l.ExportData ?? new byte[0])).ToArray();
        }

        /// <summary>A registered task (no devices) whose earlier run is still executing; returns its id.</summary>
        public int RegisterWithRunningRun()
        {
            int id = RegisterApplicationTask(TaskType.StartApp, new long[0], new long[0]);
            ExecutedTaskInfo earlier = new ExecutedTaskInfo();
            earlier.LocalTaskIds.RegisteredTaskId = id;
            earlier.Status = ExecutedTaskStatus.Executing;
            earlier.StartTime = DateTime.Now;
            new ExecutedTask().Add(earlier);
            return id;
        }

        /// <summary>The run's status code now.</summary>
        public string Status(int i_runId)
        {
            return m_scheduler.GetStatus(i_runId);
        }

        /// <summary>Waits until the run has ended and returns its final status code.</summary>
        public string WaitEnd(int i_runId, int i_seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(i_seconds);
            string status;
            while ((status = m_scheduler.GetStatus(i_runId)) == "X" || status == "W" || status == "G")
            {
                if (DateTime.Now > end) break;
                Thread.Sleep(500);
            }
            return status;
        }

        public string Terminate(int i_runId)
        {
            return m_scheduler.Terminate(i_runId);
        }

        /// <summary>Each device's result in the run's task log ("device=result").</summary>
        public string[] DeviceResults(int i_runId)
        {
            TaskLog log = new TaskLogBll().Get(i_runId);
            List<string> results = new List<string>();
            foreach (TaskLogDevice device in log.TaskLogDeviceList) results.Add(device.DeviceId + "=" + device.Result);
            results.Sort();
            return results.ToArray();
        }
    }
}
