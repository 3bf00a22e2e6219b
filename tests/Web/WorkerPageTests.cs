using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass;
using Valrotro.Dam.Stubs.Device;
using Valrotro.Dam.Tests.Worker;
using Xunit;
using WorkerProcess = Valrotro.Dam.Tests.Worker.Worker;
using LicenceBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;

namespace Valrotro.Dam.Tests.Web
{
    /// <summary>
    /// The page jobs that reach the devices, from right behind the plug-in's licence check: the device list's
    /// "get application information" (030) and the task pages (049, 034, 055) on a task that the worker runs,
    /// with the console, worker, device stand-ins and site as tests/Worker starts them.
    /// </summary>
    public class WorkerPageTests : IClassFixture<Site.Site>, IDisposable
    {
        private static readonly long[] DEVICES = { 9101, 9102 };
        private static readonly string[] ADDRESSES = { "127.0.0.2", "127.0.0.3" };

        private readonly AppDomain m_domain;
        private readonly ConsoleSide m_console;
        private readonly PageSide m_page;
        private DeviceServer m_devices;
        private readonly string m_appId = Guid.NewGuid().ToString();
        private long m_app;

        public WorkerPageTests()
        {
            m_console = ConsoleSide.Create(out m_domain);
            m_page = PageSide.Create(m_domain);
            try
            {
                start();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        private void start()
        {
            m_console.WriteDevices(DEVICES, ADDRESSES);
            m_console.SetDevicePassword(DEVICES, "admin");
            m_devices = Program.Create(Path.Combine(WorkerProcess.BinDir, "run", "ManagedDevices.xml"),
                Path.Combine(WorkerProcess.BinDir, "Valrotro.Dam.WorkerProcess.Setting.xml"), "admin", "3.0", new Dictionary<string, string>());
            m_devices.Start();
            // The application in the library, and on both devices from its download page.
            m_app = m_console.ImportApplication(m_appId, "1.0", out string url);
            foreach (SimulatedDevice device in m_devices.Devices)
            {
                Assert.Null(device.Install(url, null, false));
            }
        }

        public void Dispose()
        {
            try { WorkerProcess.WithStub(stub => stub.Shutdown(false)); } catch (Exception) { }
            if (m_app > 0) new LicenceBll().RemoveApplication(new List<long> { m_app });
            if (m_devices != null) m_devices.Dispose();
            AppDomain.Unload(m_domain);
        }

        [Fact]
        public void ApplicationInformation_IsReadFromTheDevicesByTheWorker()
        {
            Assert.True(m_page.GetApplicationInformation(DEVICES));

            // The page answers at once; the worker records what it read from each device afterwards.
            DateTime end = DateTime.Now.AddSeconds(60);
            while (m_page.DevicesWith(m_app).Length < DEVICES.Length && DateTime.Now < end) Thread.Sleep(500);
            Assert.Equal(DEVICES, m_page.DevicesWith(m_app).OrderBy(d => d));
        }

        [Fact]
        public void Task_IsReadForItsDetailPageRunAndLogged()
        {
            // The start wizard's task data (051), registered by its confirm step.
            TaskData data = new TaskData();
            data.TaskName = "Start " + m_appId;
            data.TaskInfo.UserID = ConsoleSide.USER;
            new StartApplication().SetTaskData(ref data, DEVICES.Select(d => new SelectDeviceData_ipv6 { DeviceID = d }).ToList(),
                new List<SelectGroupData>(), new List<Application> { new Application { AppUniqueID = m_app } });
            data.TaskInfo.Language = "en";
            data.TaskInfo.MailAddressList = new List<string> { ConsoleSide.MAIL_TO };
            int task = m_page.Register(data);

            // 049: the registered task's detail.
            TaskData detail = new TaskLogic().GetTaskDataFromDB(task);
            StartTask start = Assert.IsType<StartTask>(detail.TaskInfo);
            Assert.Equal(new List<long> { m_app }, start.ApplicationIdList);
            Assert.Equal(DEVICES, start.DeviceList.ConvertAll(d => d.DeviceId));
            Assert.Equal(new List<string> { ConsoleSide.MAIL_TO }, start.MailAddressList);
            Assert.Equal("Start " + m_appId, m_page.TaskName(task));

            // 055: a task whose run executes may not be changed; one whose run has ended may.
            Assert.True(m_page.IsExecuting(m_console.RegisterWithRunningRun()));
            int run = m_console.RunNow(task);
            Assert.Equal("S", m_console.WaitEnd(run, 120));
            Assert.False(m_page.IsExecuting(task));

            // 034: the run's log with each device's result; 028: a device's applications.
            TaskLog log = new TaskLogLogic().GetTaskLog(run, true);
            Assert.Equal(TaskType.StartApp, log.Type);
            Assert.Equal(new[] { "9101=Success", "9102=Success" }, log.TaskLogDeviceList.Select(d => d.DeviceId + "=" + d.Result).OrderBy(r => r));
            TaskLogApplication app = Assert.IsType<TaskLogApplication>(Assert.Single(new TaskLogLogic().GetTaskLogDevice(run, DEVICES[1]).TaskLogTargetList));
            Assert.Equal(m_appId, app.ApplicationId);
            Assert.Equal(ApplicationResultType.Success, app.Result);
        }
    }
}
