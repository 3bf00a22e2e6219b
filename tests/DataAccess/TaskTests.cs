/*
 * Round-trips tasks and task logs through the task and task log BLLs against the database. Each
 * test takes a fresh id from NewId, which the other data access test classes also use, then writes
 * rows, reads them back and checks the fields. The log tests call Set before SetResult, because a
 * result for a device not already in the log is refused. The last test checks that bad input is
 * turned away with Srvc exceptions.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Xunit;
using TaskBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Task;
using TaskLogBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.TaskLog;

namespace Valrotro.Dam.Tests.DataAccess
{
    /// <summary>Registered tasks and their logs through the BLL, the DAL and the SQL Server stand-in.</summary>
    public class TaskTests
    {
        private static readonly Random s_random = new Random();

        internal static int NewId()
        {
            // Random is not thread-safe and xUnit can run test classes in parallel, so calls are
            // serialised on the one shared instance.
            lock (s_random)
            {
                // Next excludes its upper bound, so ids run from 1000000 to int.MaxValue - 1, well
                // above the small fixed ids used here such as user 7 or device 11.
                return s_random.Next(1000000, int.MaxValue);
            }
        }

        [Fact]
        public void StartTask_IsStoredReadAndRemovedWithItsTargets()
        {
            int id = NewId();
            StartTask task = new StartTask();
            task.TaskID = id;
            task.Type = TaskType.StartApp;
            task.UserID = 7;
            task.NotificationFlg = true;
            task.Language = "en";
            task.MailAddressList = new List<string> { "admin@example.invalid" };
            task.DeviceList = new List<TargetDevice> { new TargetDevice { DeviceId = 11, ParentGroupId = 2, CmcId = 1 } };
            task.GroupList = new List<TargetGroup> { new TargetGroup { GroupId = 2, ParentGroupId = 0 } };
            task.ApplicationIdList = new List<long> { 31, 32 };
            TaskBll bll = new TaskBll();

            bll.Add(task);

            // IsType fails unless Get hands back the task as a StartTask for this StartApp row.
            StartTask read = Assert.IsType<StartTask>(bll.Get(id));
            Assert.Equal(TaskType.StartApp, read.Type);
            Assert.Equal(7, read.UserID);
            Assert.True(read.NotificationFlg);
            Assert.Equal("en", read.Language);
            Assert.Equal(new List<string> { "admin@example.invalid" }, read.MailAddressList);
            Assert.Equal(11, Assert.Single(read.DeviceList).DeviceId);
            Assert.Equal(2, Assert.Single(read.GroupList).GroupId);
            // List equality is ordered, so the application ids must come back in the order they
            // were added.
            Assert.Equal(new List<long> { 31, 32 }, read.ApplicationIdList);

            bll.Remove(id);

            // After Remove, Get gives an empty task with TaskID 0 rather than null or an
            // exception.
            Assert.Equal(0, bll.Get(id).TaskID);
        }

        [Fact]
        public void TaskLog_RecordsTheResultOfADeviceAndItsApplications()
        {
            int id = NewId();
            TaskLog log = new TaskLog();
            log.TaskLogID = id;
            log.Type = TaskType.InstallApp;
            log.Language = "en";
            log.MailAddressList = new List<string>();
            TaskLogDevice device = new TaskLogDevice();
            device.DeviceId = 21;
            device.DeviceName = "MFP-21";
            device.ProductName = "Model X";
            device.IpAddress = 0x7F000001;
            device.Location = "Floor 2";
            device.MacAddress = "00-11-22-33-44-55";
            device.Result = DeviceResultType.InstallApplication;
            device.TaskLogTargetList = new List<TaskLogTarget>();
            log.TaskLogDeviceList = new List<TaskLogDevice> { device };
            TaskLogBll bll = new TaskLogBll();
            // Set creates the log with device 21 in the InstallApplication state and no
            // applications.
            bll.Set(log);

            TaskLogDevice result = new TaskLogDevice();
            result.DeviceId = 21;
            result.Result = DeviceResultType.Success;
            result.ExecuteDate = new DateTime(2026, 5, 6, 7, 8, 9);
            TaskLogApplication app = new TaskLogApplication();
            app.AppUniqueId = 41;
            app.ApplicationId = "APP41";
            app.ApplicationName = "App 41";
            app.ApplicationVersion = "4.1";
            app.Result = ApplicationResultType.Success;
            result.TaskLogTargetList = new List<TaskLogTarget> { app };
            // SetResult finds device 21 in log id and writes onto it the Success result, the
            // execute date and one application result.
            bll.SetResult(id, result, TaskType.InstallApp);

            TaskLog read = bll.Get(id, 21);
            Assert.Equal(TaskType.InstallApp, read.Type);
            TaskLogDevice readDevice = Assert.Single(read.TaskLogDeviceList);
            Assert.Equal("MFP-21", readDevice.DeviceName);
            Assert.Equal(0x7F000001, readDevice.IpAddress);
            Assert.Equal(DeviceResultType.Success, readDevice.Result);
            Assert.Equal(new DateTime(2026, 5, 6, 7, 8, 9), readDevice.ExecuteDate);
            // Application results are read through GetTaskLogDevice for the same log and device,
            // and IsType checks that the target comes back as a TaskLogApplication.
            TaskLogApplication readApp = Assert.IsType<TaskLogApplication>(Assert.Single(bll.GetTaskLogDevice(id, 21).TaskLogTargetList));
            Assert.Equal("APP41", readApp.ApplicationId);
            Assert.Equal(ApplicationResultType.Success, readApp.Result);
        }

        [Fact]
        public void ResultOfADeviceOutsideTheLog_IsRefusedAndNothingIsWritten()
        {
            int id = NewId();
            TaskLog log = new TaskLog();
            log.TaskLogID = id;
            log.Type = TaskType.StartApp;
            log.MailAddressList = new List<string>();
            log.TaskLogDeviceList = new List<TaskLogDevice>();
            TaskLogBll bll = new TaskLogBll();
            bll.Set(log);
            TaskLogDevice stranger = new TaskLogDevice();
            stranger.DeviceId = 99;
            stranger.TaskLogTargetList = new List<TaskLogTarget>();

            // ThrowsAny accepts any SrvcException subclass, since only the refusal matters here.
            Assert.ThrowsAny<SrvcException>(() => bll.SetResult(id, stranger, TaskType.StartApp));
            // The log still has no devices, so the refused result left no row behind.
            Assert.Empty(bll.Get(id).TaskLogDeviceList);
        }

        [Fact]
        public void BadParameters_AreRefusedBeforeTheDatabase()
        {
            // Each call is refused before the database is used: a zero id, a null task, a TaskLog
            // with default fields, and a result for log 1 with a default device.
            Assert.Throws<SrvcInvalidParametertException>(() => new TaskBll().Get(0));
            Assert.Throws<SrvcInvalidParametertException>(() => new TaskBll().Add(null));
            Assert.Throws<SrvcInvalidParametertException>(() => new TaskLogBll().Set(new TaskLog()));
            Assert.Throws<SrvcInvalidParametertException>(() => new TaskLogBll().SetResult(1, new TaskLogDevice(), TaskType.StartApp));
        }
    }
}
