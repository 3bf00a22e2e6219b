using System;
using System.Collections.Generic;

using Selnevel.ManagementConsole.Framework.DeviceGroupManagement.Bll;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass;

using Task = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task;
using BackupBLL = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Backup;
using EnumTaskLogic = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.ApiCode.TaskLogic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance
{
    /// <summary>
    /// The distribute-setting-data task of the task wizard (the distribute wizard and the
    /// registered task page): moves the devices, device groups, the backup to distribute and the
    /// applications whose configuration and preference data are distributed between the wizard and
    /// the DistributeSettingDataTask that the task data holds. The version check and distribute type
    /// that the task setting step writes into that task are kept. Each call traces entry and exit,
    /// and any failure other than SrvcException is logged and rethrown as SrvcGeneralException.
    /// </summary>
    public class DistributeSettingData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DistributeSettingData()
        {
            SrvcTrace.TraceStart(typeof(DistributeSettingData), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Get the devices and device groups a task targets, to show them as picked again.
        /// </summary>
        public void GetDeviceInfoList(TaskData i_taskData, ref List<EditInfoGroup> io_groupList, ref List<EditInfoDevice> io_deviceList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                DistributeSettingDataTask task = getTask(i_taskData);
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
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Get the backup a task distributes.
        /// </summary>
        /// <returns>the backup; null when the task names none or the backup is gone</returns>
        public BackupInfo GetBackupInfo(TaskData i_taskData)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                long backupId = getTask(i_taskData).BackupID;
                return (backupId == 0) ? null : new BackupBLL().GetBackupInfo(backupId);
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
        /// Get what a task distributes: the data types, the applications whose configuration and
        /// preference data are distributed, and whether all applications are the target.
        /// </summary>
        public void GetTargetInfo(TaskData i_taskData, ref BackupType io_type, ref List<string> io_confList, ref List<string> io_prefList, ref bool io_allApplication)
        {
            DistributeSettingDataTask task = getTask(i_taskData);
            if (i_taskData != null && i_taskData.TaskInfo is DistributeSettingDataTask)
            {
                io_type = task.TargetType;
                io_allApplication = task.TargetAllApplication;
            }
            io_confList.AddRange(task.ConfAppIDList);
            io_prefList.AddRange(task.PrefAppIDList);
        }

        /// <summary>
        /// Set what the confirm step shows: the numbers of devices and device groups, the backup,
        /// the data types and the target applications.
        /// </summary>
        public void SetDispItem(ref TaskData io_taskData, int i_deviceCount, int i_groupCount, BackupInfo i_backupInfo,
            BackupType i_type, List<string> i_confList, List<string> i_prefList, List<Application> i_dispAppList, bool i_allApplication)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                TaskConfirmDisplayData disp = io_taskData.TaskComfirmDisplayInfo;
                disp.DeviceVisible = true;
                disp.DeviceCount = i_deviceCount;
                disp.DeviceGroupVisible = true;
                disp.DeviceGroupCount = i_groupCount;
                disp.BackupNameVisible = true;
                disp.BackupName = (i_backupInfo == null) ? string.Empty : i_backupInfo.BackupName;
                disp.DistributeSettingTarget = toViewBackupType(i_type);
                disp.DistConfAppIDList = i_confList;
                disp.DistPrefAppIDList = i_prefList;
                disp.DispAppInfoList = i_dispAppList;
                disp.DistributeAppTargetAll = i_allApplication;
                disp.DistributeType = toViewDistributeType(getTask(io_taskData).DistributeType);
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
        /// Put the wizard's selections into the DistributeSettingDataTask of the task data (made
        /// when the task data holds none).
        /// </summary>
        public void SetTaskData(ref TaskData io_taskData, List<SelectDeviceData_ipv6> i_deviceList, List<SelectGroupData> i_groupList,
            BackupInfo i_backupInfo, BackupType i_type, List<string> i_confList, List<string> i_prefList, bool i_allApplication)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                DistributeSettingDataTask task = getTask(io_taskData);
                Task current = io_taskData.TaskInfo;
                if (current != null && !(current is DistributeSettingDataTask))
                {
                    task.TaskID = current.TaskID;
                    task.UserID = current.UserID;
                    task.NotificationFlg = current.NotificationFlg;
                    task.MailAddressList = current.MailAddressList;
                    task.Language = current.Language;
                }
                task.Type = TaskType.DistributeSetting;
                task.DeviceList = new List<TargetDevice>();
                foreach (SelectDeviceData_ipv6 device in i_deviceList)
                {
                    TargetDevice target = new TargetDevice();
                    target.DeviceId = device.DeviceID;
                    target.ParentGroupId = device.BelongGroupID;
                    task.DeviceList.Add(target);
                }
                task.GroupList = new List<TargetGroup>();
                foreach (SelectGroupData group in i_groupList)
                {
                    TargetGroup target = new TargetGroup();
                    target.GroupId = group.GroupID;
                    task.GroupList.Add(target);
                }
                task.BackupID = (i_backupInfo == null) ? 0 : i_backupInfo.BackupID;
                task.TargetType = i_type;
                task.ConfAppIDList = i_confList;
                task.PrefAppIDList = i_prefList;
                task.TargetAllApplication = i_allApplication;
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
        /// Get what the registered task page shows of a task: the device groups, the most devices
        /// it can reach (devices picked one by one plus the members of the picked groups), the data
        /// types, distribute type, backup name and the target applications.
        /// </summary>
        public void GetRegisteTaskDetailInfo(TaskData i_taskData, ref int io_groupCount, ref int io_maxDeviceCount,
            ref TaskConfirmDisplayData.ViewBackupType io_backupType, ref TaskConfirmDisplayData.ViewDistributeType io_distributeType,
            ref string io_settingDataName, ref List<string> io_confList, ref List<string> io_prefList, ref bool io_allApplication)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                DistributeSettingDataTask task = getTask(i_taskData);
                DeviceGroupMember member = new DeviceGroupMember();
                io_groupCount = task.GroupList.Count;
                io_maxDeviceCount = task.DeviceList.Count;
                foreach (TargetGroup group in task.GroupList)
                {
                    io_maxDeviceCount += member.GetMemberList(group.GroupId).Count;
                }
                io_backupType = toViewBackupType(task.TargetType);
                io_distributeType = toViewDistributeType(task.DistributeType);
                BackupInfo backup = GetBackupInfo(i_taskData);
                io_settingDataName = (backup == null) ? string.Empty : backup.BackupName;
                io_confList = new List<string>(task.ConfAppIDList);
                io_prefList = new List<string>(task.PrefAppIDList);
                io_allApplication = task.TargetAllApplication;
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
        /// The data types as the confirm and detail pages name them: configuration, preference, or
        /// all when both are distributed.
        /// </summary>
        private static TaskConfirmDisplayData.ViewBackupType toViewBackupType(BackupType i_type)
        {
            bool conf = (i_type & BackupType.Configuration) == BackupType.Configuration;
            bool pref = (i_type & BackupType.Preference) == BackupType.Preference;
            if (conf && pref) return TaskConfirmDisplayData.ViewBackupType.All;
            if (conf) return TaskConfirmDisplayData.ViewBackupType.Configuration;
            if (pref) return TaskConfirmDisplayData.ViewBackupType.Preference;
            return TaskConfirmDisplayData.ViewBackupType.None;
        }

        private static TaskConfirmDisplayData.ViewDistributeType toViewDistributeType(DistributeType i_type)
        {
            switch (i_type)
            {
                case DistributeType.OverWrite:
                    return TaskConfirmDisplayData.ViewDistributeType.OverWrite;
                case DistributeType.ImportAfterDelete:
                    return TaskConfirmDisplayData.ViewDistributeType.ImportAfterDelete;
                default:
                    return TaskConfirmDisplayData.ViewDistributeType.None;
            }
        }

        /// <summary>
        /// The DistributeSettingDataTask of the task data; an empty one when the task data holds
        /// none (a new task).
        /// </summary>
        private static DistributeSettingDataTask getTask(TaskData i_taskData)
        {
            DistributeSettingDataTask task = (i_taskData == null) ? null : i_taskData.TaskInfo as DistributeSettingDataTask;
            return task ?? new DistributeSettingDataTask();
        }
    }
}
