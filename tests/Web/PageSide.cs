using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;

namespace Valrotro.Dam.Tests.Web
{
    /// <summary>
    /// The pages' calls that need the console's task stores and the worker, made in the console's application
    /// domain (tests/Worker's ConsoleSide lays it out). The wizards' task data is made in the tests' domain: the page
    /// classes loaded here beside the tests' copies of the libraries would not match them.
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

        /// <summary>030's "get application information": the worker is asked to read the devices.</summary>
        public bool GetApplicationInformation(long[] i_deviceIds)
        {
            return new DeviceLogic().UpdateDeviceInfo(new List<long>(i_deviceIds));
        }

        /// <summary>014's device list of an application: the console's devices it is installed on.</summary>
        public long[] DevicesWith(long i_appUniqueId)
        {
            DeviceFilter filter = new DeviceFilter();
            filter.AppUniqIDs = new List<long> { i_appUniqueId };
            return new DeviceLogic().GetDeviceList(filter).ConvertAll(d => d.DeviceID).ToArray();
        }

        /// <summary>A task of a wizard, registered as its confirm step (055) does; returns its id.</summary>
        public int Register(TaskData i_taskData)
        {
            RegisteredTaskInfo info = new RegisteredTaskInfo("DeviceApplicationManagement", i_taskData.TaskName);
            info.UserId = i_taskData.TaskInfo.UserID;
            info.Immediate = true;
            i_taskData.TaskInfo.TaskID = new RegisteredTask().Add(info);
            new TaskLogic().SetTaskData(i_taskData);
            return i_taskData.TaskInfo.TaskID;
        }

        /// <summary>055's check before a registered task is changed: is a run of it executing?</summary>
        public bool IsExecuting(int i_taskId)
        {
            return new TaskLogic().CheckIsExecutingTask(i_taskId);
        }

        /// <summary>056's name of a registered task: the console's.</summary>
        public string TaskName(int i_taskId)
        {
            string name;
            new TaskLogic().GetTaskName(new TaskLogic().GetTaskDataFromDB(i_taskId), out name);
            return name;
        }
    }
}
