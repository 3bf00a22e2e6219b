/*
 * Builds the targets for a license-install sub request. For each device in the distribution list
 * that passes CheckExecutionDevice, every selected application license, native option license and
 * native option license package becomes a SendLicDeviceCommandData attached to that device's
 * Target. The constructor records TaskLogId and TaskType first, because the per-device step reads
 * TaskLogId when it creates a Target. The outer CreateTargetAndCommand walks the distribution list
 * and hands each entry's three lists to the per-device overload. That overload looks up or creates
 * the Target, and registers it in TargetList and ListTaskLogDevice only when it is new and
 * received at least one command.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// it is the sub request class to install license.
    /// </summary>
    internal class SubRequestSendLicense : SubRequestBase
    {
        /// <summary>
        /// We initialize the new SubRequestSendLicense class.  (For device.)
        /// </summary>
        /// <param name="userId">user ID</param>
        /// <param name="type">task type</param>
        /// <param name="startOnInstall">execute or not start after install applications</param>
        /// <param name="listTargetInstall">license install target</param>
        /// <param name="taskLogId">task log id</param>
        /// <param name="callback">itemBaceCallback</param>
        /// <param name="threadObj">SrvcThread</param>
        /// <remarks>
        /// None.
        /// </remarks>
        public SubRequestSendLicense(long userId, TaskType type, bool startOnInstall, List<TargetDistributeInfo> listTargetInstall, int taskLogId,
                                    ItemBaseCallback callback, SrvcThread threadObj)
            : base(callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());
                // TaskLogId must be set before CreateTargetAndCommand runs, because each new
                // Target is constructed with it.
                TaskLogId = taskLogId;
                TaskType = type;
                // Exceptions from building the targets are rethrown as SrvcException or wrapped
                // with the constructor's API code, following the same pattern as the other sub
                // requests.
                CreateTargetAndCommand(userId, type, startOnInstall, listTargetInstall, threadObj);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.SubRequestSendLicense.Constract, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// We initialize the each value.
        /// </summary>
        /// <param name="userId">user ID</param>
        /// <param name="type">task type</param>
        /// <param name="startOnInstall">execute or not start after install applications</param>
        /// <param name="listTargetInstall">license install target</param>
        /// <param name="threadObj">thread object (For check thread abort in calling class)</param>
        private void CreateTargetAndCommand(long userId, TaskType type, bool startOnInstall, List<TargetDistributeInfo> listTargetInstall, SrvcThread threadObj)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());
                // A null listTargetInstall makes this foreach throw NullReferenceException, which
                // the general catch wraps as SrvcGeneralException.
                foreach (TargetDistributeInfo target in listTargetInstall)
                {
                    // A null entry aborts the whole build, and targets created for earlier entries
                    // remain in TargetList.
                    if (target == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "targetInstall is null.");
                        throw new SrvcBadValueException(ModuleErrId.RequestProcessor,
                                                        ApiCode.SubRequestSendLicense.CreateTargetAndCommand,
                                                        "targetInstall is null.");
                    }
                    // A device rejected by CheckExecutionDevice for this user gets no target and
                    // no commands.
                    if (CheckExecutionDevice(userId, target) == false)
                    {
                        continue;
                    }
                    // Each entry is unpacked into its three license lists and its device ID. If
                    // the same device ID appears in two entries, the second call adds its commands
                    // to the Target made by the first.
                    CreateTargetAndCommand(userId, type, startOnInstall, target.DistributeApplicationList,
                                                            target.DistributeNativeOptionLicList,
                                                            target.DistributeNativeOptionLicPackageList,
                                                             target.DeviceId, threadObj);
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                                               ApiCode.SubRequestSendLicense.CreateTargetAndCommand,
                                               e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// We initialize the each value.
        /// </summary>
        /// <param name="userId">user ID</param>
        /// <param name="type">task type</param>
        /// <param name="startOnInstall">execute or not start after install applications</param>
        /// <param name="appList">application list</param>
        /// <param name="nativeList">native option license list</param>
        /// <param name="nativePackList">native option license package list</param>
        /// <param name="deviceId">device ID</param>
        /// <param name="threadObj">thread object (For check thread abort in calling class)</param>
        private void CreateTargetAndCommand(long userId, TaskType type, bool startOnInstall, List<TargetApplication> appList, List<TargetNativeOptionLicense> nativeList,
                    List<TargetNativeOptionLicPackage> nativePackList, long deviceId, SrvcThread threadObj)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());
                try
                {
                    // These two flags decide at the end whether a freshly created target is
                    // registered or discarded.
                    Boolean isNewTarget = false;
                    Boolean existsLicDownload = false;
                    Target target;
                    // An existing target is reused, so a device listed more than once collects all
                    // of its commands in one Target.
                    if (!TargetList.TryGetValue(deviceId, out target))
                    {
                        // The target is built from the device ID alone, with a null
                        // DeviceAuthentication and the TaskLogId set by the constructor.
                        target = new Target(userId, deviceId, (DeviceAuthentication)null, GetCommandType(type),
                            TaskLogId, new ItemBaseCallback(SubRequestCallback), threadObj);
                        isNewTarget = true;
                    }
                    // Each of the three lists may be null and is then skipped. Within a list, only
                    // entries whose LicenseSelectFlag is true produce a command.
                    if (appList != null)
                    {
                        foreach (TargetApplication targetApp in appList)
                        {
                            if (targetApp.LicenseSelectFlag == true)
                            {
                                SendLicDeviceCommandData request = new SendLicDeviceCommandData();
                                request.ApplicationID = targetApp.AppUniqueID;
                                request.IsPackage = false;
                                request.IsNative = false;
                                // Application licenses are the only kind that carry the caller's
                                // startOnInstall value; both native kinds below force it to false.
                                request.LicenseID = targetApp.LicenseUniqueID;
                                request.StartOnInstall = startOnInstall;
                                target.AddCommandData(request);
                                existsLicDownload = true;
                            }
                        }
                    }
                    if (nativeList != null)
                    {
                        foreach (TargetNativeOptionLicense targetNativeOptionLic in nativeList)
                        {
                            if (targetNativeOptionLic.LicenseSelectFlag == true)
                            {
                                SendLicDeviceCommandData request = new SendLicDeviceCommandData();
                                // A native option license is identified by its native application
                                // ID, and IsNative is true while IsPackage is false.
                                request.ApplicationID = targetNativeOptionLic.NativeAppUniqueID;
                                request.IsPackage = false;
                                request.IsNative = true;
                                request.LicenseID = targetNativeOptionLic.NativeOptionLicUniqueID;
                                request.StartOnInstall = false;
                                target.AddCommandData(request);
                                existsLicDownload = true;
                            }
                        }
                    }
                    if (nativePackList != null)
                    {
                        foreach (TargetNativeOptionLicPackage targetNativeOptionLicPackage in nativePackList)
                        {
                            if (targetNativeOptionLicPackage.LicenseSelectFlag == true)
                            {
                                SendLicDeviceCommandData request = new SendLicDeviceCommandData();
                                // A package is identified by PackageName instead of ApplicationID,
                                // and both IsPackage and IsNative are true.
                                request.PackageName = targetNativeOptionLicPackage.PackageName;
                                request.IsPackage = true;
                                request.IsNative = true;
                                request.LicenseID = targetNativeOptionLicPackage.LicensePackageUniqueID;
                                request.StartOnInstall = false;
                                target.AddCommandData(request);
                                existsLicDownload = true;
                            }
                        }
                    }
                    // A new target with at least one selected license, for example one selected
                    // application license, is added here. A new target whose three lists select
                    // nothing is dropped and gets no task-log entry. A reused target is already
                    // registered, so it is not added a second time.
                    if (isNewTarget && existsLicDownload)
                    {
                        TargetList.Add(deviceId, target);
                        // The target's TaskLogDevice is recorded once per device, alongside its
                        // first registration in TargetList.
                        ListTaskLogDevice.Add(target.TaskLogDevice);
                    }
                }
                catch (Exception e)
                {
                    // The exception is only logged, so the calling loop continues with the next
                    // device. A new target that failed partway is never registered, but commands
                    // already appended to a reused target stay on it.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                }
            }
            catch (SrvcException)
            {
                // The inner catch takes every exception raised while building the commands, so
                // only the entry trace can reach these handlers.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                                               ApiCode.SubRequestSendLicense.CreateTargetAndCommand2,
                                               e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }
    }
}
