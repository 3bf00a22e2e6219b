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
    /// The install task of the task wizard (the install wizard and the registered task page):
    /// moves the selected applications, native options and packages, the devices and the licences
    /// chosen for each application on each device between the wizard and the InstallTask that the
    /// task data holds. The licence selection is the licence select control's table, keyed by
    /// application type, application key and device id (DamUIUtility.ConcatAppTypeAndAppKeyAndDevID),
    /// with the keys of the ticked rows in the check list. Each call traces entry and exit, and any
    /// failure other than SrvcException is logged and rethrown as SrvcGeneralException.
    /// </summary>
    public class InstallApplication
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public InstallApplication()
        {
            SrvcTrace.TraceStart(typeof(InstallApplication), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Get the applications, native options and packages a task installs (those still registered).
        /// </summary>
        public void GetAppList(TaskData i_taskData, out List<Application> o_appList, out List<NativeApplication> o_nativeList, out List<TargetPackageInfo> o_packageList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            o_appList = new List<Application>();
            o_nativeList = new List<NativeApplication>();
            o_packageList = new List<TargetPackageInfo>();
            try
            {
                List<long> appIds = new List<long>();
                List<long> nativeIds = new List<long>();
                List<string> packageNames = new List<string>();
                foreach (TargetDistributeInfo target in getTask(i_taskData).TargetList)
                {
                    foreach (TargetApplication app in target.DistributeApplicationList)
                    {
                        if (!appIds.Contains(app.AppUniqueID)) appIds.Add(app.AppUniqueID);
                    }
                    foreach (TargetNativeOptionLicense native in target.DistributeNativeOptionLicList)
                    {
                        if (!nativeIds.Contains(native.NativeAppUniqueID)) nativeIds.Add(native.NativeAppUniqueID);
                    }
                    foreach (TargetNativeOptionLicPackage package in target.DistributeNativeOptionLicPackageList)
                    {
                        if (!packageNames.Contains(package.PackageName)) packageNames.Add(package.PackageName);
                    }
                }

                ApplicationLicenseBLL bll = new ApplicationLicenseBLL();
                foreach (long appId in appIds)
                {
                    Application app = bll.GetApplication(appId);
                    if (app != null)
                    {
                        o_appList.Add(app);
                    }
                }
                if (nativeIds.Count > 0)
                {
                    o_nativeList.AddRange(bll.EnumNativeApplication(nativeIds));
                }
                if (packageNames.Count > 0)
                {
                    o_packageList.AddRange(bll.EnumTargetPackageInfo(packageNames));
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
        /// Get the devices a task installs to, to show them as picked again (an install task names
        /// devices only, so the group list stays empty).
        /// </summary>
        public void GetDeviceInfoList(TaskData i_taskData, out List<EditInfoGroup> o_groupList, out List<EditInfoDevice> o_deviceList)
        {
            GetDeviceInfoList(getTask(i_taskData).TargetList, out o_groupList, out o_deviceList);
        }

        /// <summary>The devices of an install or licence update task's targets (UpdateLicense shares it).</summary>
        internal static void GetDeviceInfoList(List<TargetDistributeInfo> i_targets, out List<EditInfoGroup> o_groupList, out List<EditInfoDevice> o_deviceList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            o_groupList = new List<EditInfoGroup>();
            o_deviceList = new List<EditInfoDevice>();
            try
            {
                foreach (TargetDistributeInfo target in i_targets)
                {
                    EditInfoDevice device = new EditInfoDevice();
                    device.DeviceID = target.DeviceId;
                    o_deviceList.Add(device);
                }
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Get the licence selection of a task as the licence select control holds it: the chosen
        /// licence of each application, native option and package on each device, and the keys of
        /// the rows whose licence is sent.
        /// </summary>
        public void GetLicense(TaskData i_taskData, out Hashtable o_licenseTable, out List<string> o_checkList)
        {
            GetLicense(getTask(i_taskData).TargetList, out o_licenseTable, out o_checkList);
        }

        /// <summary>The licence selection of an install or licence update task's targets (UpdateLicense shares it).</summary>
        internal static void GetLicense(List<TargetDistributeInfo> i_targets, out Hashtable o_licenseTable, out List<string> o_checkList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            o_licenseTable = new Hashtable();
            o_checkList = new List<string>();
            try
            {
                ApplicationLicenseBLL bll = new ApplicationLicenseBLL();
                foreach (TargetDistributeInfo target in i_targets)
                {
                    string deviceId = target.DeviceId.ToString();
                    foreach (TargetApplication app in target.DistributeApplicationList)
                    {
                        string key = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(AppKind.APPLICATION.ToString(), app.AppUniqueID.ToString(), deviceId);
                        List<ApplicationLicense> licenses = new List<ApplicationLicense>();
                        if (app.LicenseUniqueID != 0)
                        {
                            ApplicationLicense license = bll.GetLicense(app.LicenseUniqueID);
                            if (license != null) licenses.Add(license);
                        }
                        o_licenseTable[key] = licenses;
                        if (app.LicenseSelectFlag) o_checkList.Add(key);
                    }
                    foreach (TargetNativeOptionLicense native in target.DistributeNativeOptionLicList)
                    {
                        string key = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(AppKind.NATIVE.ToString(), native.NativeAppUniqueID.ToString(), deviceId);
                        List<NativeOptionLicense> licenses = new List<NativeOptionLicense>();
                        if (native.NativeOptionLicUniqueID != 0)
                        {
                            licenses.AddRange(bll.EnumNativeOptionLicense(new List<long> { native.NativeOptionLicUniqueID }));
                        }
                        o_licenseTable[key] = licenses;
                        if (native.LicenseSelectFlag) o_checkList.Add(key);
                    }
                    foreach (TargetNativeOptionLicPackage package in target.DistributeNativeOptionLicPackageList)
                    {
                        string key = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(AppKind.PACKAGE.ToString(), package.PackageName, deviceId);
                        List<LicensePackage> licenses = new List<LicensePackage>();
                        if (package.LicensePackageUniqueID != 0)
                        {
                            licenses.AddRange(bll.EnumLicensePackage(new List<long> { package.LicensePackageUniqueID }));
                        }
                        o_licenseTable[key] = licenses;
                        if (package.LicenseSelectFlag) o_checkList.Add(key);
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
                throw new SrvcGeneralException(ModuleErrId.DamUiLibrary, EnumTaskLogic.GetTaskDataFromDB, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Set what the confirm step shows: the numbers of applications and devices of the ticked
        /// licence rows (no device groups for an install task).
        /// </summary>
        public void SetDispItem(ref TaskData io_taskData, List<string> i_checkList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                List<string> apps = new List<string>();
                List<string> devices = new List<string>();
                foreach (string key in i_checkList)
                {
                    string appType = null, appKey = null, deviceId = null;
                    DamUIUtility.GetAppTypeAndAppKeyAndDevID(key, ref appType, ref appKey, ref deviceId);
                    if (!apps.Contains(appType + appKey)) apps.Add(appType + appKey);
                    if (!devices.Contains(deviceId)) devices.Add(deviceId);
                }
                TaskConfirmDisplayData disp = io_taskData.TaskComfirmDisplayInfo;
                disp.ApplicationVisible = true;
                disp.ApplicationCount = apps.Count;
                disp.DeviceVisible = true;
                disp.DeviceCount = devices.Count;
                disp.DeviceGroupVisible = false;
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
        /// Put the wizard's selections into the task data as an InstallTask: every selected
        /// application, native option and package on every selected device, each with the licence
        /// chosen for it there and whether that licence is sent (its row is ticked). The task id,
        /// user, mail settings and start-on-install choice the task data already holds are kept.
        /// </summary>
        public void SetTaskData(ref TaskData io_taskData, List<SelectDeviceData_ipv6> i_deviceList, List<Application> i_appList,
            List<NativeApplication> i_nativeList, List<TargetPackageInfo> i_packageList, Hashtable i_licenseTable, List<string> i_checkList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                InstallTask task = new InstallTask();
                Task current = io_taskData.TaskInfo;
                if (current != null)
                {
                    task.TaskID = current.TaskID;
                    task.UserID = current.UserID;
                    task.NotificationFlg = current.NotificationFlg;
                    task.MailAddressList = current.MailAddressList;
                    task.Language = current.Language;
                    if (current is InstallTask)
                    {
                        task.StartOnInstall = ((InstallTask)current).StartOnInstall;
                    }
                }
                task.Type = TaskType.InstallApp;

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
                        }
                        // A ticked row is installed, with its licence when it has one.
                        targetApp.LicenseSelectFlag = i_checkList.Contains(key);
                        target.DistributeApplicationList.Add(targetApp);
                    }
                    foreach (NativeApplication native in i_nativeList)
                    {
                        string key = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(AppKind.NATIVE.ToString(), native.Key.ToString(), deviceId);
                        TargetNativeOptionLicense targetNative = new TargetNativeOptionLicense();
                        targetNative.NativeAppUniqueID = native.NativeAppUniqueID;
                        List<NativeOptionLicense> licenses = i_licenseTable[key] as List<NativeOptionLicense>;
                        if (licenses != null && licenses.Count > 0)
                        {
                            targetNative.NativeOptionLicUniqueID = licenses[0].LicenseUniqueID;
                            targetNative.LicenseSelectFlag = i_checkList.Contains(key);
                        }
                        target.DistributeNativeOptionLicList.Add(targetNative);
                    }
                    foreach (TargetPackageInfo package in i_packageList)
                    {
                        string key = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(AppKind.PACKAGE.ToString(), package.PackageName, deviceId);
                        TargetNativeOptionLicPackage targetPackage = new TargetNativeOptionLicPackage();
                        targetPackage.PackageName = package.PackageName;
                        List<LicensePackage> licenses = i_licenseTable[key] as List<LicensePackage>;
                        if (licenses != null && licenses.Count > 0)
                        {
                            targetPackage.LicensePackageUniqueID = licenses[0].LicensePackageUniqueID;
                            targetPackage.LicenseSelectFlag = i_checkList.Contains(key);
                        }
                        target.DistributeNativeOptionLicPackageList.Add(targetPackage);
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
        /// applications, native options and packages it installs.
        /// </summary>
        public void GetRegisteTaskDetailInfo(TaskData i_taskData, ref int io_deviceCount, ref int io_applicationCount)
        {
            List<Application> apps;
            List<NativeApplication> natives;
            List<TargetPackageInfo> packages;
            io_deviceCount = getTask(i_taskData).TargetList.Count;
            GetAppList(i_taskData, out apps, out natives, out packages);
            io_applicationCount = apps.Count + natives.Count + packages.Count;
        }

        /// <summary>
        /// The InstallTask of the task data; an empty one when the task data holds none (a new task).
        /// </summary>
        private static InstallTask getTask(TaskData i_taskData)
        {
            InstallTask task = (i_taskData == null) ? null : i_taskData.TaskInfo as InstallTask;
            return task ?? new InstallTask();
        }
    }
}
