using System;
using System.Collections.Generic;

using Selnevel.ManagementConsole.Framework.DeviceGroupManagement.Bll;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass;

using ApplicationLicenseBLL = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;
using EnumTaskLogic = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.ApiCode.TaskLogic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance
{
    /// <summary>
    /// What the retrieve-backup and delete-setting-data tasks of the task wizard share (BackupRetrieve,
    /// DeleteSettingData): moves the devices, device groups, the kinds of setting data (configuration,
    /// preference) and the applications between the wizard's selections and the task T that the task
    /// data holds. Each call traces entry and exit, and any failure other than SrvcException is logged
    /// and rethrown as SrvcGeneralException.
    /// </summary>
    public abstract class SettingDataTargetTask<T> where T : Task, new()
    {
        /// <summary>
        /// Constructor
        /// </summary>
        protected SettingDataTargetTask()
        {
            SrvcTrace.TraceStart(GetType(), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>The task type the task is stored with.</summary>
        protected abstract TaskType Type { get; }

        /// <summary>The task's devices.</summary>
        protected abstract List<TargetDevice> DeviceList(T i_task);

        /// <summary>The task's device groups.</summary>
        protected abstract List<TargetGroup> GroupList(T i_task);

        /// <summary>The task's applications.</summary>
        protected abstract List<long> AppUniqueIDList(T i_task);

        /// <summary>The task's kinds of setting data.</summary>
        protected abstract BackupType TargetType(T i_task);

        /// <summary>Whether the task targets all applications.</summary>
        protected abstract bool TargetAllApplication(T i_task);

        /// <summary>Sets the task's targets.</summary>
        protected abstract void SetTargets(T i_task, BackupType i_target, bool i_allApplications,
            List<TargetDevice> i_deviceList, List<TargetGroup> i_groupList, List<long> i_appList);

        /// <summary>Sets the confirm step's all-applications flag and kinds of setting data.</summary>
        protected abstract void SetDispTarget(TaskConfirmDisplayData io_disp, bool i_allApplications, TaskConfirmDisplayData.ViewBackupType i_target);

        private static void Call(uint i_apiCode, Action i_body)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                i_body();
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DamUiLibrary, i_apiCode, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>The task of the task data; a task data without one gets an empty T.</summary>
        private T getTask(TaskData i_taskData)
        {
            T task = i_taskData.TaskInfo as T;
            if (task == null)
            {
                task = new T();
                if (i_taskData.TaskInfo != null)
                {
                    task.TaskID = i_taskData.TaskInfo.TaskID;
                    task.UserID = i_taskData.TaskInfo.UserID;
                }
                task.Type = Type;
                i_taskData.TaskInfo = task;
            }
            return task;
        }

        /// <summary>
        /// Get the devices and device groups a task targets, to show them as picked again.
        /// </summary>
        public void GetDeviceInfoList(TaskData i_taskData, ref List<EditInfoGroup> io_groupList, ref List<EditInfoDevice> io_deviceList)
        {
            List<EditInfoGroup> groups = io_groupList ?? new List<EditInfoGroup>();
            List<EditInfoDevice> devices = io_deviceList ?? new List<EditInfoDevice>();
            Call(EnumTaskLogic.GetTaskDataFromDB, () =>
            {
                T task = getTask(i_taskData);
                foreach (TargetGroup group in GroupList(task))
                {
                    groups.Add(new EditInfoGroup { GroupID = group.GroupId });
                }
                foreach (TargetDevice device in DeviceList(task))
                {
                    devices.Add(new EditInfoDevice { DeviceID = device.DeviceId });
                }
            });
            io_groupList = groups;
            io_deviceList = devices;
        }

        /// <summary>
        /// Get what a task targets: the kinds of setting data, the applications (those still
        /// registered) and whether it targets all applications.
        /// </summary>
        protected void GetTargetInfo(TaskData i_taskData, ref BackupType o_target, ref List<Application> o_appList, ref bool o_allApplications)
        {
            BackupType target = o_target;
            bool all = o_allApplications;
            List<Application> apps = new List<Application>();
            Call(EnumTaskLogic.GetAppliIdList, () =>
            {
                T task = getTask(i_taskData);
                target = TargetType(task);
                all = TargetAllApplication(task);
                ApplicationLicenseBLL bll = new ApplicationLicenseBLL();
                foreach (long key in AppUniqueIDList(task))
                {
                    Application app = bll.GetApplication(key);
                    if (app != null)
                    {
                        apps.Add(app);
                    }
                }
            });
            o_target = target;
            o_appList = apps;
            o_allApplications = all;
        }

        /// <summary>
        /// Set what the confirm step shows: the kinds of setting data, whether all applications
        /// are targeted, and the numbers of applications, devices and device groups.
        /// </summary>
        public void SetDispItem(BackupType i_target, int i_appCount, int i_deviceCount, int i_groupCount, bool i_allApplications, ref TaskData io_taskData)
        {
            TaskData taskData = io_taskData;
            Call(EnumTaskLogic.SetDispItem, () =>
            {
                TaskConfirmDisplayData disp = taskData.TaskComfirmDisplayInfo;
                disp.ApplicationVisible = !i_allApplications;
                disp.ApplicationCount = i_appCount;
                disp.DeviceVisible = true;
                disp.DeviceCount = i_deviceCount;
                disp.DeviceGroupVisible = true;
                disp.DeviceGroupCount = i_groupCount;
                SetDispTarget(disp, i_allApplications, toViewType(i_target));
            });
        }

        /// <summary>
        /// Get what the registered task page shows: the numbers of device groups and of devices
        /// (the picked devices plus the members of the picked groups), the kinds of setting data,
        /// whether all applications are targeted, and the number of applications.
        /// </summary>
        public void GetRegisteTaskDetailInfo(TaskData i_taskData, ref int io_groupCount, ref int io_maxDeviceCount,
            ref TaskConfirmDisplayData.ViewBackupType io_backupType, ref bool io_allApplications, ref int io_applicationCount)
        {
            int groupCount = 0;
            int deviceCount = 0;
            TaskConfirmDisplayData.ViewBackupType backupType = io_backupType;
            bool all = io_allApplications;
            int applicationCount = 0;
            Call(EnumTaskLogic.GetTaskDataFromDB, () =>
            {
                T task = getTask(i_taskData);
                DeviceGroupMember member = new DeviceGroupMember();
                groupCount = GroupList(task).Count;
                deviceCount = DeviceList(task).Count;
                foreach (TargetGroup group in GroupList(task))
                {
                    deviceCount += member.GetMemberList(group.GroupId).Count;
                }
                backupType = toViewType(TargetType(task));
                all = TargetAllApplication(task);
                applicationCount = AppUniqueIDList(task).Count;
            });
            io_groupCount = groupCount;
            io_maxDeviceCount = deviceCount;
            io_backupType = backupType;
            io_allApplications = all;
            io_applicationCount = applicationCount;
        }

        private static TaskConfirmDisplayData.ViewBackupType toViewType(BackupType i_target)
        {
            bool configuration = (i_target & BackupType.Configuration) == BackupType.Configuration;
            bool preference = (i_target & BackupType.Preference) == BackupType.Preference;
            if (configuration && preference)
            {
                return TaskConfirmDisplayData.ViewBackupType.All;
            }
            if (configuration)
            {
                return TaskConfirmDisplayData.ViewBackupType.Configuration;
            }
            return preference ? TaskConfirmDisplayData.ViewBackupType.Preference : TaskConfirmDisplayData.ViewBackupType.None;
        }

        /// <summary>
        /// Put the wizard's selections into the task of the task data.
        /// </summary>
        public void SetTaskData(List<SelectDeviceData_ipv6> i_deviceList, List<SelectGroupData> i_groupList, BackupType i_target,
            bool i_allApplications, List<Application> i_appList, ref TaskData io_taskData)
        {
            TaskData taskData = io_taskData;
            Call(EnumTaskLogic.SetTaskData, () =>
            {
                T task = getTask(taskData);
                task.Type = Type;
                List<TargetDevice> deviceList = new List<TargetDevice>();
                foreach (SelectDeviceData_ipv6 device in i_deviceList ?? new List<SelectDeviceData_ipv6>())
                {
                    TargetDevice target = new TargetDevice();
                    target.DeviceId = device.DeviceID;
                    target.ParentGroupId = device.BelongGroupID;
                    deviceList.Add(target);
                }
                List<TargetGroup> groupList = new List<TargetGroup>();
                foreach (SelectGroupData group in i_groupList ?? new List<SelectGroupData>())
                {
                    TargetGroup target = new TargetGroup();
                    target.GroupId = group.GroupID;
                    groupList.Add(target);
                }
                List<long> appList = new List<long>();
                if (!i_allApplications)
                {
                    foreach (Application app in i_appList ?? new List<Application>())
                    {
                        appList.Add(app.AppUniqueID);
                    }
                }
                SetTargets(task, i_target, i_allApplications, deviceList, groupList, appList);
            });
        }
    }
}
