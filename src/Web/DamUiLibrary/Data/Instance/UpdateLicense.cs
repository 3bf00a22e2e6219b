using System;
using System.Collections;
using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass;

using Task = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task;
using ApplicationLicenseBLL = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;
using AppKind = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common.AppType;
using EnumTaskLogic = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.ApiCode.TaskLogic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance
{
    /// <summary>
    /// The licence update task of the task wizard (the update licence wizard and the registered
    /// task page): moves the selected applications, the devices and the licence chosen for each
    /// application on each device between the wizard and the UpdateLicenseTask that the task data
    /// holds. The licence selection is the licence select control's table, keyed by
    /// application type, application key and device id (DamUIUtility.ConcatAppTypeAndAppKeyAndDevID),
    /// with the keys of the ticked rows in the check list. Each call traces entry and exit, and any
    /// failure other than SrvcException is logged and rethrown as SrvcGeneralException.
    /// </summary>
    public class UpdateLicense
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UpdateLicense()
        {
            SrvcTrace.TraceStart(typeof(UpdateLicense), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Get the applications whose licences a task updates (those still registered).
        /// </summary>
        public List<Application> GetAppList(TaskData i_taskData)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            List<Application> appList = new List<Application>();
            try
            {
                List<long> appIds = new List<long>();
                foreach (TargetDistributeInfo target in getTask(i_taskData).TargetList)
                {
                    foreach (TargetApplication app in target.DistributeApplicationList)
                    {
                        if (!appIds.Contains(app.AppUniqueID)) appIds.Add(app.AppUniqueID);
                    }
                }

                ApplicationLicenseBLL bll = new ApplicationLicenseBLL();
                foreach (long appId in appIds)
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
        /// Get the devices a task updates, to show them as picked again (an update task names
        /// devices only, so the group list stays empty).
        /// </summary>
        public void GetDeviceInfoList(TaskData i_taskData, out List<EditInfoGroup> o_groupList, out List<EditInfoDevice> o_deviceList)
        {
            InstallApplication.GetDeviceInfoList(getTask(i_taskData).TargetList, out o_groupList, out o_deviceList);
        }

        /// <summary>
        /// Get the licence selection of a task as the licence select control holds it: the chosen
        /// licence of each application on each device, and the keys of
        /// the rows whose licence is sent.
        /// </summary>
        public void GetLicense(TaskData i_taskData, out Hashtable o_licenseTable, out List<string> o_checkList)
        {
            InstallApplication.GetLicense(getTask(i_taskData).TargetList, out o_licenseTable, out o_checkList);
        }

        /// <summary>
        /// Set what the confirm step shows: the numbers of applications and devices of the ticked
        /// licence rows (no device groups for an update task), counted as the install task counts them.
        /// </summary>
        public void SetDispItem(ref TaskData io_taskData, List<string> i_checkList)
        {
            new InstallApplication().SetDispItem(ref io_taskData, i_checkList);
        }

        /// <summary>
        /// Put the wizard's selections into the task data as an UpdateLicenseTask: every selected
        /// application on every selected device, with the licence chosen for it there and whether
        /// that licence is sent (its row is ticked). The task id, user and mail settings the task
        /// data already holds are kept.
        /// </summary>
        public void SetTaskData(ref TaskData io_taskData, List<SelectDeviceData_ipv6> i_deviceList, List<Application> i_appList,
            Hashtable i_licenseTable, List<string> i_checkList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                UpdateLicenseTask task = new UpdateLicenseTask();
                Task current = io_taskData.TaskInfo;
                if (current != null)
                {
                    task.TaskID = current.TaskID;
                    task.UserID = current.UserID;
                    task.NotificationFlg = current.NotificationFlg;
                    task.MailAddressList = current.MailAddressList;
                    task.Language = current.Language;
                }
                task.Type = TaskType.UpdateLicense;

                foreach (SelectDeviceData_ipv6 device in i_deviceList)
                {
                    string deviceId = device.DeviceID.ToString();
                    TargetDistributeInfo target = new TargetDistributeInfo();
                    target.DeviceId = device.DeviceID;
                    target.ParentGroupId = device.BelongGroupID;
                    foreach (Application app in i_appList)
                    {
                        string key = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(AppKind.APPLICATION.ToString(), app.Key.ToString(), deviceId);
                        TargetApplication targetApp = new TargetApplication();
                        targetApp.AppUniqueID = app.AppUniqueID;
                        List<ApplicationLicense> licenses = i_licenseTable[key] as List<ApplicationLicense>;
                        if (licenses != null && licenses.Count > 0)
                        {
                            targetApp.LicenseUniqueID = licenses[0].LicenseUniqueID;
                            targetApp.LicenseSelectFlag = i_checkList.Contains(key);
                        }
                        target.DistributeApplicationList.Add(targetApp);
                    }
                    task.TargetList.Add(target);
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
        /// Get the numbers the registered task page shows: the devices of the task and the
        /// applications whose licences it updates.
        /// </summary>
        public void GetRegisteTaskDetailInfo(TaskData i_taskData, ref int io_deviceCount, ref int io_applicationCount)
        {
            io_deviceCount = getTask(i_taskData).TargetList.Count;
            io_applicationCount = GetAppList(i_taskData).Count;
        }

        /// <summary>
        /// The UpdateLicenseTask of the task data; an empty one when the task data holds none (a new task).
        /// </summary>
        private static UpdateLicenseTask getTask(TaskData i_taskData)
        {
            UpdateLicenseTask task = (i_taskData == null) ? null : i_taskData.TaskInfo as UpdateLicenseTask;
            return task ?? new UpdateLicenseTask();
        }
    }
}
