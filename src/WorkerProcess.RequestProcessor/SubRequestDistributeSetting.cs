/*
 * Turns a distribute-setting request into one Target per device. The constructor first resolves
 * the given devices and groups into device IDs through GetExecutionDevices, using
 * DeviceTargetType.All. CreateTargetAndCommand then finds or creates a Target for each ID in
 * TargetList. It gives each Target its own DistributeDeviceCommandData, filled with the same
 * settings, and records the target's TaskLogDevice in ListTaskLogDevice. SrvcException passes
 * through unchanged, and any other exception is logged and wrapped in SrvcGeneralException with
 * this class's API code.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using ApiCode = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.SubRequestDistributeSetting;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// SubRequest of DistributeSetting
    /// </summary>
    internal class SubRequestDistributeSetting : SubRequestBase
    {
        #region - Constructor -

        /// <summary>
        /// SubRequestDistributeSetting constructor
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="type">Specify TaskType of this subRequest</param>
        /// <param name="buckupFileId">Specify this of backup-file used to restore.
        ///                            If no need to specify, please specify 0</param>
        /// <param name="distType">Specify the DistributeType</param>
        /// <param name="distBuckupType">Specify the BackupType of DistributeBackup</param>
        /// <param name="listDevice">Specfy the list of target device</param>
        /// <param name="listGroup">Specify the list of target group</param>
        /// <param name="checkVersion">Specify LEA execute check version</param>
        /// <param name="targetAll">Specify the targetAll</param>
        /// <param name="confAppIDList">Specify the conf app id list</param>
        /// <param name="prefAppIDList">Specify the pref app id list</param>
        /// <param name="taskLogId">Specfy the taskLogId</param>
        /// <param name="callback">Callback</param>
        /// <param name="threadObj">ChildThread management object</param>
        /// <param name="uniqueKey">UniqueKey</param>
        public SubRequestDistributeSetting(
            long userId,
            TaskType type,
            long buckupFileId,
            DistributeType distType,
            BackupType distBuckupType,
            List<TargetDevice> listDevice,
            List<TargetGroup> listGroup,
            bool checkVersion,
            bool targetAll,
            List<string> confAppIDList,
            List<string> prefAppIDList,
            Int32 taskLogId,
            ItemBase.ItemBaseCallback callback,
            SrvcThread threadObj,
            string uniqueKey
        )
            : base(callback)
        {
            // TaskLogId must be set before CreateTargetAndCommand runs, because every new Target
            // is built with this.TaskLogId.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceInString());
                this.TaskLogId = taskLogId;
                this.TaskType = type;

                //Get exectution devices;
                DeviceTargetType deviceTargetType = DeviceTargetType.All;
                // Device and group selections are flattened here into plain device IDs, which are
                // the only form CreateTargetAndCommand accepts.
                List<Int64> listTargetDevice = this.GetExecutionDevices(userId, listDevice, listGroup, deviceTargetType);
                //Create target and command
                this.CreateTargetAndCommand(
                    userId,
                    type, 
                    buckupFileId, 
                    distType, 
                    distBuckupType, 
                    listTargetDevice,
                    checkVersion,
                    targetAll,
                    confAppIDList,
                    prefAppIDList,
                    threadObj, 
                    uniqueKey);
            }
            catch (SrvcException)
            {
                // SrvcException is rethrown as is, so the module and API codes it already carries
                // are kept; only other exception types are wrapped below.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor
                    , ApiCode.SubRequestDistributeSetting.Constract
                    , ex.Message
                    , ex
                );
            }
            finally
            {
                // Runs on both success and failure, so every trace-in line gets a matching
                // trace-out.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region - Private Method -
        
        /// <summary>
        /// Adds one command per entry of listDevice. An ID that already has a Target in TargetList,
        /// or that appears twice in the list, reuses that Target and gets one more command, so
        /// duplicates never hit a duplicate-key error in TargetList.Add.
        /// </summary>
        private void CreateTargetAndCommand(
            long userId,
            TaskType type,
            long buckupFileId,
            DistributeType distType,
            BackupType distBuckupType,
            List<long> listDevice, 
            bool checkVersion,
            bool targetAll,
            List<string> confAppIDList,
            List<string> prefAppIDList,
            SrvcThread threadObj, 
            string uniqueKey
        )
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceInString());  
                //Create target and execute command with listDevice
                foreach (long deviceId in listDevice)
                {
                    try
                    {
                        Target target;
                        // For example, if listDevice is {5, 5}, the first pass creates and stores
                        // the Target for 5, and the second pass finds it here and only adds a
                        // second command to it.
                        if (!this.TargetList.TryGetValue(deviceId, out target))
                        {
                            // The third constructor argument is null, and the command type is
                            // mapped from the TaskType parameter. SubRequestCallback is passed in
                            // so the Target reports back to this sub-request.
                            target = new Target(
                                userId, 
                                deviceId, 
                                null,
                                this.GetCommandType(type), 
                                this.TaskLogId, 
                                this.SubRequestCallback,
                                threadObj);
                            this.TargetList.Add(deviceId, target);
                        }
                        //Create DeviceCommandData
                        DistributeDeviceCommandData comData = new DistributeDeviceCommandData();
                        // The backup-file ID goes into TargetID. The constructor's documentation
                        // gives 0 as the value to use when no backup file applies.
                        comData.TargetID = buckupFileId;
                        comData.DistributeType = distType;
                        comData.DistributeBackupType = distBuckupType;
                        comData.LeaCheckVersion = checkVersion;
                        comData.UniqueKey = uniqueKey;
                        // The same settings are copied onto every device's command, so all devices
                        // in one request get an identical distribution.
                        comData.TargetAll = targetAll;
                        //DistributeDeviceCommandData
                        comData.DistConfAppIDList = confAppIDList;
                        // The same two list references are assigned to every command built in this
                        // loop.
                        comData.DistPrefAppIDList = prefAppIDList;

                        //Add command data
                        target.AddCommandData(comData);

                        //To TaskLogDeviceList
                        this.ListTaskLogDevice.Add(target.TaskLogDevice);

                    }
                    catch (Exception ex)
                    {
                        // A failure for one device is only logged, so the loop goes on with the
                        // rest. A device that fails partway may be left in TargetList without its
                        // command, or without a ListTaskLogDevice entry.
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    }
                }
            }
            catch (SrvcException)
            {
                // Because per-device errors are swallowed inside the loop, only failures of the
                // loop itself reach these catches.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // For example, a null listDevice makes the foreach throw NullReferenceException,
                // which is logged and wrapped here.
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor
                    , ApiCode.SubRequestDistributeSetting.CreateTargetAndCommand
                    , ex.Message
                    , ex
                );
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceOutString());
            }          
        }
        #endregion
    }
}
