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
    /// The uninstall-application task of the task wizard (the uninstall wizard and the registered
    /// task page): moves the applications, devices and device groups between the wizard's selections and
    /// the UninstallTask that the task data holds. Each call traces entry and exit, and any failure
    /// other than SrvcException is logged and rethrown as SrvcGeneralException.
    /// </summary>
    public class UnInstallApplication
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UnInstallApplication()
        {
            SrvcTrace.TraceStart(typeof(UnInstallApplication), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Get the devices and device groups a task targets, to show them as picked again.
        /// </summary>
        public void GetDeviceInfoList(TaskData i_taskData, out List<EditInfoGroup> o_groupList, out List<EditInfoDevice> o_deviceList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            o_groupList = new List<EditInfoGroup>();
            o_deviceList = new List<EditInfoDevice>();
            try
            {
                UninstallTask task = getTask(i_taskData);
                foreach (TargetGroup group in task.GroupList)
                {
                    EditInfoGroup editGroup = new EditInfoGroup();
                    editGroup.GroupID = group.GroupId;
                    o_groupList.Add(editGroup);
                }
                foreach (TargetDevice device in task.DeviceList)
                {
                    EditInfoDevice editDevice = new EditInfoDevice();
                    editDevice.DeviceID = device.DeviceId;
                    o_deviceList.Add(editDevice);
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
        /// Get the applications a task uninstalls (those still registered).
        /// </summary>
        public void GetAppList(TaskData i_taskData, out List<Application> o_appList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            List<Application> appList = new List<Application>();
            o_appList = appList;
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
        /// Put the wizard's selections into the task data as a UninstallTask (the task id, user and
        /// mail settings the task data already holds are kept).
        /// </summary>
        public void SetTaskData(ref TaskData io_taskData, List<SelectDeviceData_ipv6> i_deviceList, List<SelectGroupData> i_groupList, List<Application> i_appList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                UninstallTask task = new UninstallTask();
                Task current = io_taskData.TaskInfo;
                if (current != null)
                {
                    task.TaskID = current.TaskID;
                    task.UserID = current.UserID;
                    task.NotificationFlg = current.NotificationFlg;
                    task.MailAddressList = current.MailAddressList;
                    task.Language = current.Language;
                }
                task.Type = TaskType.UninstallApp;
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
        /// Get the number of applications a task uninstalls.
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
                UninstallTask task = getTask(i_taskData);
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
        /// The UninstallTask of the task data; an empty one when the task data holds none (a new task).
        /// </summary>
        private static UninstallTask getTask(TaskData i_taskData)
        {
            UninstallTask task = (i_taskData == null) ? null : i_taskData.TaskInfo as UninstallTask;
            return task ?? new UninstallTask();
        }
    }
}
