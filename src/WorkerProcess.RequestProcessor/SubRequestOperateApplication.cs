#region Using
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode;
#endregion

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// Definition of a sub request class about application operation.
    /// </summary>
    class SubRequestOperateApplication : SubRequestBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="type">Type</param>
        /// <param name="listAppId">Application id list</param>
        /// <param name="listDevice">Device list</param>
        /// <param name="listGroup">Group list</param>
        /// <param name="taskLogId">The task log id</param>
        /// <param name="callback">Callback</param>
        /// <param name="threadObj">Thread object</param>
        public SubRequestOperateApplication(
            Int64 userId,
            TaskType type,
            List<Int64> listAppId,
            List<TargetDevice> listDevice,
            List<TargetGroup> listGroup,
            int taskLogId,
            ItemBaseCallback callback,
            SrvcThread threadObj
            )
            : base(callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceInString());

                // Set the task log Id.
                this.TaskLogId = taskLogId;
                // The task type must be set before targets are built, since their completion
                // results are logged under it.
                this.TaskType = type;

                // Create the target and the command
                this.CreateTargetAndCommand(
                    userId,
                    type,
                    listAppId,
                    listDevice,
                    listGroup,
                    threadObj
                    );
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enApp, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    ApiCode.SubRequestOperateApplication.Constract,
                    e.Message, e
                    );
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Create the target and the command
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="type">Type</param>
        /// <param name="listAppId">Application id list</param>
        /// <param name="listDevice">Device list</param>
        /// <param name="listGroup">Group list</param>
        /// <param name="threadObj">Thread object</param>
        private void CreateTargetAndCommand(
            Int64 userId,
            TaskType type,
            List<Int64> listAppId,
            List<TargetDevice> listDevice,
            List<TargetGroup> listGroup,
            SrvcThread threadObj
            )
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceInString());

                // Devices chosen directly and through groups come back as one list; the same
                // device ID can appear more than once.
                List<Int64> listExecutionDevice = GetExecutionDevices(userId, listDevice, listGroup, DeviceTargetType.All);
                // Loop processing for the execution device list
                foreach (Int64 deviceId in new HashSet<Int64>(listExecutionDevice))
                {
                    try
                    {
                        // One target per device: each device ID is visited once, and an existing
                        // target for it is reused.
                        Target target;
                        // Check whether the target containing the device ID already exists.
                        if (!this.TargetList.TryGetValue(deviceId, out target))
                        {
                            // Create the target
                            target = new Target(
                                userId,
                                deviceId,
                                (DeviceAuthentication)null,
                                this.GetCommandType(type),
                                TaskLogId,
                                new ItemBaseCallback(this.SubRequestCallback),
                                threadObj
                                );
                            // Added before the commands so a failure while adding commands still
                            // leaves the target in the list to be executed.
                            this.TargetList.Add(deviceId, target);
                        }
                        // Each application ID becomes one command; the license ID is always zero
                        // for these operations.
                        foreach (Int64 appId in listAppId)
                        {
                            DeviceCommandData commandData = new DeviceCommandData();
                            commandData.ApplicationID = appId;
                            commandData.LicenseID = (Int64)0;
                            target.AddCommandData(commandData);
                        }
                        // Each device ID is visited once, so each device is listed once here.
                        this.ListTaskLogDevice.Add(target.TaskLogDevice);
                    }
                    catch (Exception exp)
                    {
                        // Log the trace when an exception occurs.
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enApp, SrvcTrace.ErrorString(exp));
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enApp, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    ApiCode.SubRequestOperateApplication.CreateTargetAndCommand,
                    e.Message, e
                    );
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceOutString());
            }
        }
        #endregion
    }
}
