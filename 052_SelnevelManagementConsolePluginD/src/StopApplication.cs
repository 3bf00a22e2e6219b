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
    /// The stop-application task of the task wizard (the stop wizard and the registered task
    /// page): moves the applications, devices and device groups between the wizard's selections and
    /// the StopTask that the task data holds. Each call traces entry and exit, and any failure
    /// other than SrvcException is logged and rethrown as SrvcGeneralException.
    /// </summary>
    public class StopApplication
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public StopApplication()
        {
            SrvcTrace.TraceStart(typeof(StopApplication), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Get the devices and device groups a task targets, to show them as picked again.
        /// </summary>
        public void GetDeviceInfoList(TaskData i_taskData, ref List<EditInfoGroup> io_groupList, ref List<EditInfoDevice> io_deviceList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                StopTask task = getTask(i_taskData);
                foreach (TargetGroup group in task.GroupList)
                {
                    EditInfoGroup editGroup = new EditInfoGroup();
                    editGroup.GroupID = group.GroupId;
                    io_groupList.Add(editGroup);
                }
                foreach (TargetDevice device in task.DeviceList)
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
        /// Get the applications a task stops (those still registered).
        /// </summary>
        public List<Application> GetAppliList(TaskData i_taskData)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            List<Application> appList = new List<Application>();
            try
            {
                ApplicationLicenseBLL bll = new ApplicationLicenseBLL();
                foreach (long appId in getTask(i_taskData).ApplicationIdList)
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
        /// Put the wizard's selections into the task data as a StopTask (the task id, user and
        /// mail settings the task data already holds are kept).
        /// </summary>
        public void SetTaskData(ref TaskData io_taskData, List<SelectDeviceData_ipv6> i_deviceList, List<SelectGroupData> i_groupList, List<Application> i_appList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                StopTask task = new StopTask();
                Task current = io_taskData.TaskInfo;
                if (current != null)
                {
                    task.TaskID = current.TaskID;
                    task.UserID = current.UserID;
                    task.NotificationFlg = current.NotificationFlg;
                    task.MailAddressList = current.MailAddressList;
                    task.Language = current.Language;
                }
                task.Type = TaskType.StopApp;
                foreach (Application app in i_appList)
                {
                    task.ApplicationIdList.Add(app.Key);
                }
                foreach (SelectDeviceData_ipv6 device in i_deviceList)
                {
                    TargetDevice target = new TargetDevice();
                    target.DeviceId = device.DeviceID;
                    target.ParentGroupId = device.BelongGroupID;
                    task.DeviceList.Add(target);
                }
                foreach (SelectGroupData group in i_groupList)
                {
                    TargetGroup target = new TargetGroup();
                    target.GroupId = group.GroupID;
                    task.GroupList.Add(target);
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
        /// Get the number of applications a task stops.
        /// </summary>
        public int GetTargetAppCount(TaskData i_taskData)
        {
            return getTask(i_taskData).ApplicationIdList.Count;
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
                StopTask task = getTask(i_taskData);
                DeviceGroupMember member = new DeviceGroupMember();
                io_groupCount = task.GroupList.Count;
                io_maxDeviceCount = task.DeviceList.Count;
                foreach (TargetGroup group in task.GroupList)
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
        /// The StopTask of the task data; an empty one when the task data holds none (a new task).
        /// </summary>
        private static StopTask getTask(TaskData i_taskData)
        {
            StopTask task = (i_taskData == null) ? null : i_taskData.TaskInfo as StopTask;
            return task ?? new StopTask();
        }
    }
}
