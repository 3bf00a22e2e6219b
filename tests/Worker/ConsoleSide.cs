using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Selnevel.ManagementConsole.Framework.Scheduler;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model;
using Selnevel.ManagementConsole.Framework.WebService.TaskService;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication;
using AuthBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.DeviceAuthentication;
using LicenceBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;
using TaskBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Task;
using Model = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using TaskLogBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.TaskLog;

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

        /// <summary>The console's own settings that the plug-in reads (set when the console is installed).</summary>
        private void Install()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, System.Configuration.ConfigurationManager.AppSettings["SystemConfigFile"])));
            Selnevel.ManagementConsole.Framework.SystemConfig.Bll.SystemConfig.CurrentConfig["product name"] = "Management Console";
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, System.Configuration.ConfigurationManager.AppSettings["PluginRegistryFile"]),
                "<Plugins><Plugin id=\"1\" name=\"Device Application Management\" active=\"true\" /></Plugins>");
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

        /// <summary>An application in the application library; returns its unique id.</summary>
        public long AddApplication(string i_appId, string i_version, string i_url)
        {
            Application app = new Application();
            app.ApplicationID = i_appId;
            app.AppVersion = i_version;
            app.AppName = "Name of " + i_appId;
            app.AppType = MEAPApplicationCategoryType.Normal;
            app.LicenseReqd = false;
            app.ArchiveName = i_appId + ".jar";
            app.ArchiveDate = DateTime.Now;
            app.ApplicationUrl = i_url;
            new LicenceBll().SetApplication(new List<Application> { app });
            return app.AppUniqueID;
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
            int id = Register(i_type.ToString());
            List<TargetDevice> devices = new List<TargetDevice>();
            foreach (long d in i_deviceIds) devices.Add(new TargetDevice { DeviceId = d, ParentGroupId = 0, CmcId = 1 });
            Task task;
            if (i_type == TaskType.StartApp)
            {
                task = new StartTask { ApplicationIdList = new List<long>(i_appUniqueIds), DeviceList = devices, GroupList = new List<TargetGroup>() };
            }
            else if (i_type == TaskType.StopApp)
            {
                task = new StopTask { ApplicationIdList = new List<long>(i_appUniqueIds), DeviceList = devices, GroupList = new List<TargetGroup>() };
            }
            else
            {
                task = new UninstallTask { ApplicationIdList = new List<long>(i_appUniqueIds), DeviceList = devices, GroupList = new List<TargetGroup>() };
            }
            task.Type = i_type;
            return Store(id, task);
        }

        /// <summary>Registers an install or licence update task (each application with the licence given, 0 for none) as those wizards do.</summary>
        public int RegisterDistribute(TaskType i_type, long[] i_appUniqueIds, long i_licenseId, long[] i_deviceIds)
        {
            int id = Register(i_type.ToString());
            List<TargetDistributeInfo> targets = new List<TargetDistributeInfo>();
            foreach (long d in i_deviceIds)
            {
                TargetDistributeInfo target = new TargetDistributeInfo { DeviceId = d, ParentGroupId = 0, CmcId = 1 };
                foreach (long a in i_appUniqueIds) target.DistributeApplicationList.Add(new TargetApplication { AppUniqueID = a, LicenseUniqueID = i_licenseId, LicenseSelectFlag = true });
                targets.Add(target);
            }
            Task task = i_type == TaskType.InstallApp ? (Task)new InstallTask { TargetList = targets } : new UpdateLicenseTask { TargetList = targets };
            task.Type = i_type;
            return Store(id, task);
        }

        private static int Register(string i_name)
        {
            RegisteredTaskInfo info = new RegisteredTaskInfo("DeviceApplicationManagement", i_name + " " + Guid.NewGuid().ToString("N").Substring(0, 6));
            info.UserId = USER;
            info.Immediate = true;
            return new RegisteredTask().Add(info);
        }

        private static int Store(int i_id, Task i_task)
        {
            i_task.TaskID = i_id;
            i_task.UserID = USER;
            i_task.Language = "en";
            i_task.NotificationFlg = true;
            i_task.MailAddressList = new List<string> { MAIL_TO };
            TaskBll tasks = new TaskBll();
            // A row left by a console whose task records were since removed (bin/run wiped, database kept).
            if (tasks.Get(i_id).TaskID == i_id) tasks.Remove(i_id);
            tasks.Add(i_task);
            return i_id;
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
