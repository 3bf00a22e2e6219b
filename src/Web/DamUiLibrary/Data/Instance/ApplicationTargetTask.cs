using System;
using System.Collections.Generic;

using Selnevel.ManagementConsole.Framework.DeviceGroupManagement.Bll;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass;

using Task = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task;
using ApplicationLicenseBLL = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;
using EnumTaskLogic = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.ApiCode.TaskLogic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance
{
    /// <summary>
    /// What the start, stop and uninstall tasks of the task wizard share (StartApplication,
    /// StopApplication, UnInstallApplication): moves the applications, devices and device groups
    /// between the wizard's selections and the task T that the task data holds. Each call traces
    /// entry and exit, and any failure other than SrvcException is logged and rethrown as
    /// SrvcGeneralException.
    /// </summary>
    public abstract class ApplicationTargetTask<T> where T : Task, new()
    {
        /// <summary>
        /// Constructor
        /// </summary>
        protected ApplicationTargetTask()
        {
            SrvcTrace.TraceStart(GetType(), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>The task type the task is stored with.</summary>
        protected abstract TaskType Type { get; }

        /// <summary>The task's applications.</summary>
        protected abstract List<long> ApplicationIdList(T i_task);

        /// <summary>The task's devices.</summary>
        protected abstract List<TargetDevice> DeviceList(T i_task);

        /// <summary>The task's device groups.</summary>
        protected abstract List<TargetGroup> GroupList(T i_task);

        /// <summary>
        /// Get the devices and device groups a task targets, to show them as picked again.
        /// </summary>
        public void GetDeviceInfoList(TaskData i_taskData, ref List<EditInfoGroup> io_groupList, ref List<EditInfoDevice> io_deviceList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                T task = getTask(i_taskData);
                foreach (TargetGroup group in GroupList(task))
                {
                    EditInfoGroup editGroup = new EditInfoGroup();
                    editGroup.GroupID = group.GroupId;
                    io_groupList.Add(editGroup);
                }
                foreach (TargetDevice device in DeviceList(task))
                {
                    EditInfoDevice editDevice = new EditInfoDevice();
                    editDevice.DeviceID = device.DeviceId;
                    io_deviceList.Add(editDevice);
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DamUiLibrary, EnumTaskLogic.GetTaskDataFromDB, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Get the applications of the task (those still registered).
        /// </summary>
        public List<Application> GetAppliList(TaskData i_taskData)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            List<Application> appList = new List<Application>();
            try
            {
                ApplicationLicenseBLL bll = new ApplicationLicenseBLL();
                foreach (long appId in ApplicationIdList(getTask(i_taskData)))
                {
                    Application app = bll.GetApplication(appId);
                    if (app != null)
                    {
                        appList.Add(app);
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DamUiLibrary, EnumTaskLogic.GetAppliIdList, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }
            return appList;
        }

        /// <summary>
        /// Set what the confirm step shows: the numbers of applications, devices and device groups.
        /// </summary>
        public void SetDispItem(ref TaskData io_taskData, int i_appCount, int i_deviceCount, int i_groupCount)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                TaskConfirmDisplayData disp = io_taskData.TaskComfirmDisplayInfo;
                disp.ApplicationVisible = true;
                disp.ApplicationCount = i_appCount;
                disp.DeviceVisible = true;
                disp.DeviceCount = i_deviceCount;
                disp.DeviceGroupVisible = true;
                disp.DeviceGroupCount = i_groupCount;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DamUiLibrary, EnumTaskLogic.SetDispItem, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Put the wizard's selections into the task data as a T (the task id, user and
        /// mail settings the task data already holds are kept).
        /// </summary>
        public void SetTaskData(ref TaskData io_taskData, List<SelectDeviceData_ipv6> i_deviceList, List<SelectGroupData> i_groupList, List<Application> i_appList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                T task = new T();
                Task current = io_taskData.TaskInfo;
                if (current != null)
                {
                    task.TaskID = current.TaskID;
                    task.UserID = current.UserID;
                    task.NotificationFlg = current.NotificationFlg;
                    task.MailAddressList = current.MailAddressList;
                    task.Language = current.Language;
                }
                task.Type = Type;
                foreach (Application app in i_appList)
                {
                    ApplicationIdList(task).Add(app.Key);
                }
                foreach (SelectDeviceData_ipv6 device in i_deviceList)
                {
                    TargetDevice target = new TargetDevice();
                    target.DeviceId = device.DeviceID;
                    target.ParentGroupId = device.BelongGroupID;
                    DeviceList(task).Add(target);
                }
                foreach (SelectGroupData group in i_groupList)
                {
                    TargetGroup target = new TargetGroup();
                    target.GroupId = group.GroupID;
                    GroupList(task).Add(target);
                }
                io_taskData.TaskInfo = task;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DamUiLibrary, EnumTaskLogic.SetTaskData, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Get the number of applications of the task.
        /// </summary>
        public int GetTargetAppCount(TaskData i_taskData)
        {
            return ApplicationIdList(getTask(i_taskData)).Count;
        }

        /// <summary>
        /// Get the number of device groups a task targets and the most devices it can reach: the
        /// devices picked one by one plus the members of the picked groups.
        /// </summary>
        public void GetTargetDevCount(TaskData i_taskData, ref int io_groupCount, ref int io_maxDeviceCount)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                T task = getTask(i_taskData);
                DeviceGroupMember member = new DeviceGroupMember();
                io_groupCount = GroupList(task).Count;
                io_maxDeviceCount = DeviceList(task).Count;
                foreach (TargetGroup group in GroupList(task))
                {
                    io_maxDeviceCount += member.GetMemberList(group.GroupId).Count;
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DamUiLibrary, EnumTaskLogic.GetTaskDataFromDB, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// The T of the task data; an empty one when the task data holds none (a new task).
        /// </summary>
        private static T getTask(TaskData i_taskData)
        {
            T task = (i_taskData == null) ? null : i_taskData.TaskInfo as T;
            return task ?? new T();
        }
    }
}
