/*
 * Runs one sub-request as a set of Target objects held in a dictionary, which derived classes
 * fill; SubRequestOperateApplication keys it by device ID. Execute starts every target with one
 * priority. Each target reports its end through SubRequestCallback, which saves that target's
 * result to the task log and checks whether all targets have reached PostProcEnd. Once they all
 * have, the sub-request marks itself PostProcEnd, rebuilds its per-device log list and notifies
 * its own owner through the ItemBase callback. GetCommandType and GetExecutionDevices are helpers
 * for derived classes that build the targets. Every method traces entry and exit, passes
 * SrvcException through unchanged and wraps any other exception in SrvcGeneralException.
 */
#region Using
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer;
using Target = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.Target;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode;
#endregion

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// The process of a subrequest is controlled
    /// </summary>
    class SubRequestBase : ItemBase
    {
        #region Member
        // The hash which has the Target object
        private Dictionary<Int64, Target> mTargetList = new Dictionary<Int64, Target>();
        /// <summary>
        /// A value of 0 means no task log record; SubRequestCallback then skips saving per-target
        /// results.
        /// </summary>
        private int mTaskLogId;
        /// <summary>
        /// Passed to TaskLog.SetResult together with each finished target's device log.
        /// </summary>
        private TaskType mTaskType;
        /// <summary>
        /// Holds the TaskLogDevice of each target. Derived classes add to it during setup through
        /// ListTaskLogDevice, and SubRequestCallback replaces it with a freshly built list on
        /// completion.
        /// </summary>
        private List<TaskLogDevice> mListTaskLogDevice = new List<TaskLogDevice>();
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="callback">Method at the time of call end</param>
        public SubRequestBase(ItemBaseCallback callback)
            : base(callback)
        {

        }
        #endregion

        #region Method
        /// <summary>
        /// Execute the process
        /// </summary>
        /// <param name="priority">Priority</param>
        public virtual void Execute(int priority)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceInString());

                // With no targets, nothing would ever call back, so completion has to be signalled
                // directly in the else branch.
                if (0 < this.mTargetList.Count)
                {
                    foreach (Target target in this.mTargetList.Values)
                    {
                        // A null entry aborts the loop, and targets enumerated before it have
                        // already been started.
                        if (target == null)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enApp, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enApp, "target is null.");
                            throw new SrvcBadValueException(
                                ModuleErrId.RequestProcessor,
                                ApiCode.SubRequestBase.Execute,
                                "target is null."
                                );
                        }
                        // Every target gets the same priority. The target reports its end through
                        // the callback it received at construction, which
                        // SubRequestOperateApplication sets to SubRequestCallback.
                        target.Execute(priority);
                    }
                }
                else
                {
                    // Null arguments skip result recording, and IsItemAllFinished returns true for
                    // an empty list. The status becomes PostProcEnd, ListTaskLogDevice is reset to
                    // an empty list and the owner's callback fires, all within this call.
                    this.SubRequestCallback(null);
                }
            }
            catch (SrvcException)
            {
                // SrvcException, including the SrvcBadValueException thrown above, keeps its
                // original module and API code. Only other exceptions are wrapped below with this
                // method's ApiCode.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enApp, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    ApiCode.SubRequestBase.Execute,
                    e.Message, e
                    );
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Terminate the processes
        /// </summary>
        /// <returns>Result of the termination</returns>
        internal virtual bool Terminate()
        {
            // Ends up true if at least one target's Terminate returned true. With an empty
            // TargetList it stays false.
            bool returnValue = false;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceInString());

                // There is no early exit on success: every target is asked to terminate, even
                // after one has returned true. Only a null entry stops the loop.
                foreach (Target target in this.mTargetList.Values)
                {
                    if (target == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enApp, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enApp, "target is null.");
                        throw new SrvcBadValueException(
                            ModuleErrId.RequestProcessor,
                            ApiCode.SubRequestBase.Terminate,
                            "target is null."
                            );
                    }
                    if (target.Terminate())
                    {
                        returnValue = true;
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
                    ApiCode.SubRequestBase.Terminate,
                    e.Message, e
                    );
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceOutString());
            }
            // Example: three targets returning false, true, false give true. Three that all return
            // false give false.
            return returnValue;
        }
        #endregion

        #region Internal Property
        /// <summary>
        /// Get or set the hash which has the Target
        /// </summary>
        protected Dictionary<Int64, Target> TargetList
        {
            get { return this.mTargetList; }
            // Replaces the whole dictionary. Execute, Terminate and IsItemAllFinished enumerate
            // whatever dictionary is current when they run.
            set { this.mTargetList = value; }
        }
        /// <summary>
        /// Get the log of the subrequest per each device
        /// </summary>
        public List<TaskLogDevice> ListTaskLogDevice
        {
            // Returns the field itself, not a copy, so derived classes can append to it. After
            // completion it refers to the new list built in SubRequestCallback.
            get { return this.mListTaskLogDevice; }
        }
        #endregion

        #region Public Property
        /// <summary>
        /// Get or set the task log ID
        /// </summary>
        public int TaskLogId
        {
            get { return this.mTaskLogId; }
            set { this.mTaskLogId = value; }
        }
        /// <summary>
        /// Get or set the task type
        /// </summary>
        public TaskType TaskType
        {
            get { return this.mTaskType; }
            set { this.mTaskType = value; }
        }
        #endregion

        #region Protected Method
        /// <summary>
        /// Convert from the task type to the command type
        /// </summary>
        /// <param name="type">Task type</param>
        /// <returns>Command type</returns>
        protected virtual uint GetCommandType(TaskType type)
        {
            // Nop is the result for any task type without a mapping.
            uint returnValue = (uint)CommandType.Nop;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceInString());
                // Both the task type and the command type are compared and returned as uint.
                // Example: TaskType.StartApp gives CommandType.Start, and DistributeSetting gives
                // UpdateConfigureFile.
                switch ((uint)type)
                {
                    case (uint)TaskType.InstallApp:
                        returnValue = (uint)CommandType.Install;
                        break;
                    case (uint)TaskType.UninstallApp:
                        returnValue = (uint)CommandType.Uninstall;
                        break;
                    case (uint)TaskType.UpdateLicense:
                        returnValue = (uint)CommandType.SetLicense;
                        break;
                    case (uint)TaskType.StartApp:
                        returnValue = (uint)CommandType.Start;
                        break;
                    case (uint)TaskType.StopApp:
                        returnValue = (uint)CommandType.Stop;
                        break;
                    case (uint)TaskType.DeleteSetting:
                        returnValue = (uint)CommandType.DeleteSetting;
                        break;
                    // A backup is read from the device by the Backup command.
                    case (uint)TaskType.RetrieveBackup:
                        returnValue = (uint)CommandType.Backup;
                        break;
                    case (uint)TaskType.DistributeSetting:
                        returnValue = (uint)CommandType.UpdateConfigureFile;
                        break;
                    default:
                        // Any TaskType not listed above, for example one added later, maps to Nop
                        // rather than throwing.
                        returnValue = (uint)CommandType.Nop;
                        break;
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
                    ApiCode.SubRequestBase.GetCommandType,
                    e.Message, e
                    );
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceOutString());
            }
            return returnValue;
        }
        /// <summary>
        /// Callback method when target end is notified
        /// </summary>
        /// <param name="objs">Arguments</param>
        protected virtual void SubRequestCallback(object[] objs)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceInString());
                // Only objs[0] is used, and it is expected to be the Target that ended. Any other
                // element is ignored.
                if ((null != objs) && (0 < objs.Length))
                {
                    // The as-cast yields null for a non-Target argument, which skips recording but
                    // still runs the completion check below.
                    var target = objs[0] as Target;
                    // With TaskLogId 0 there is no task log to write to, so the result is not
                    // saved.
                    if ((null != target) && (0 != this.TaskLogId))
                    {
                        var taskLog = new DataAccess.BLL.TaskLog();
                        // IsRecover is derived from the device result before SetResult, so the
                        // stored record includes it. Swapping these two lines would save the old
                        // IsRecover value.
                        target.TaskLogDevice.IsRecover = Tool.RecoverCheck_DeviceResult(target.TaskLogDevice.Result);
                        taskLog.SetResult(this.TaskLogId, target.TaskLogDevice, this.TaskType);
                    }
                }
                // Each target's end calls this method, but only a call that finds every target at
                // PostProcEnd moves on to completion. Earlier calls only record their own result.
                if (this.IsItemAllFinished())
                {
                    // The status is set before base.Callback so the owner already sees this
                    // sub-request as finished when it is notified.
                    this.Status = ItemStatus.PostProcEnd;
                    // A new list is assigned rather than clearing the old one, so a list obtained
                    // earlier through ListTaskLogDevice keeps its contents. The rebuilt list has
                    // one entry per target, in TargetList enumeration order.
                    this.mListTaskLogDevice = new List<TaskLogDevice>();
                    foreach (Target target in this.TargetList.Values)
                    {
                        if (target == null)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enApp, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enApp, "target is null.");
                            throw new SrvcBadValueException(
                                ModuleErrId.RequestProcessor,
                                ApiCode.SubRequestBase.SubRequestCallback,
                                "target is null."
                                );
                        }
                        // This takes the target's current TaskLogDevice, which includes the
                        // IsRecover values set above as each target finished.
                        this.mListTaskLogDevice.Add(target.TaskLogDevice);
                    }
                    // The owner is notified with no arguments; it reads results through
                    // ListTaskLogDevice.
                    base.Callback(null);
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
                    ApiCode.SubRequestBase.SubRequestCallback,
                    e.Message, e
                    );
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// Confirm whether the end of all the targets was notified
        /// </summary>
        /// <returns>True that the processes are all finished; otherwise, false</returns>
        protected virtual bool IsItemAllFinished()
        {
            // Starts as true so that an empty TargetList counts as finished, which is the case
            // Execute relies on when it calls back directly.
            bool returnValue = true;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceInString());

                foreach (Target target in this.TargetList.Values)
                {
                    if (target == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enApp, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enApp, "target is null.");
                        throw new SrvcBadValueException(
                            ModuleErrId.RequestProcessor,
                            ApiCode.SubRequestBase.IsItemAllFinished,
                            "target is null."
                            );
                    }
                    // Stops at the first target not in PostProcEnd. Any other status, including an
                    // intermediate or error state, counts as not finished.
                    if (ItemStatus.PostProcEnd != target.Status)
                    {
                        returnValue = false;
                        break;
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
                    ApiCode.SubRequestBase.IsItemAllFinished,
                    e.Message, e
                    );
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceOutString());
            }
            return returnValue;
        }
        /// <summary>
        /// Get the executing device list
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="listDevice">Device list</param>
        /// <param name="listGroup">Group list</param>
        /// <param name="i_deviceTarget">Device target type</param>
        /// <returns>Device list</returns>
        protected List<Int64> GetExecutionDevices(Int64 userId, List<TargetDevice> listDevice, List<TargetGroup> listGroup, DeviceTargetType i_deviceTarget)
        {
            // Stays empty if the BLL returns no devices, for example when both input lists are
            // null or empty.
            List<Int64> returnValue = new List<Int64>();
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceInString());
                // The selections are converted to the input types that
                // DataAccess.BLL.Device.GetExecutionDevices takes: device/group pairs plus plain
                // group IDs.
                var inputDevices = new List<DeviceGroupAccessUtility.TargetDevice>();
                var inputGroups = new List<Int32>();
                // A null device list is treated as empty, and so is a null group list below.
                if (null != listDevice)
                {
                    foreach (TargetDevice device in listDevice)
                    {
                        if (object.ReferenceEquals(device, null))
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enApp, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enApp, "targetDevice is null.");
                            throw new SrvcBadValueException(
                                ModuleErrId.RequestProcessor,
                                ApiCode.SubRequestBase.GetExecutionDevices,
                                "targetDevice is null."
                                );
                        }
                        var inputDevice = new DeviceGroupAccessUtility.TargetDevice();
                        // The parent group goes along with each device as BelongGroupID, so the
                        // BLL receives the group each device was selected under.
                        inputDevice.BelongGroupID = device.ParentGroupId;
                        inputDevice.DeviceID = device.DeviceId;
                        inputDevices.Add(inputDevice);
                    }
                }
                if (null != listGroup)
                {
                    foreach (TargetGroup group in listGroup)
                    {
                        if (object.ReferenceEquals(group, null))
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enApp, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enApp, "targetGroup is null.");
                            throw new SrvcBadValueException(
                                ModuleErrId.RequestProcessor,
                                ApiCode.SubRequestBase.GetExecutionDevices,
                                "targetGroup is null."
                                );
                        }
                        // Only the group ID is passed; the BLL works out which devices belong to
                        // each group.
                        inputGroups.Add(group.GroupId);
                    }
                }
                var deviceBll = new DataAccess.BLL.Device();
                // Which devices are returned for this user and target type is decided entirely by
                // the BLL. This method only copies out their DeviceID values in the returned
                // order.
                var outputDevice = deviceBll.GetExecutionDevices(userId, inputDevices, inputGroups, i_deviceTarget);
                foreach (var tgtDevice in outputDevice)
                {
                    // Duplicates are not removed here. SubRequestOperateApplication removes them
                    // by wrapping the result in a HashSet.
                    returnValue.Add(tgtDevice.DeviceID);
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
                    ApiCode.SubRequestBase.GetExecutionDevices,
                    e.Message, e
                    );
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceOutString());
            }
            return returnValue;
        }
        /// <summary>
        /// Confirm whether the specified device is executed
        /// </summary>
        /// <param name="i_userId">User ID</param>
        /// <param name="i_device">Device information</param>
        /// <returns>True or False</returns>
        protected bool CheckExecutionDevice(Int64 i_userId, TargetDevice i_device)
        {
            bool returnValue = false;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceInString());
                var targetDevices = new List<TargetDevice>();
                targetDevices.Add(i_device);
                // The single device is checked on its own, with no groups and
                // DeviceTargetType.All, through the same BLL path used for a whole request.
                List<Int64> list = this.GetExecutionDevices(i_userId, targetDevices, null, DeviceTargetType.All);
                // True only if the BLL returns at least one device for this one-device input.
                // Example: an empty result gives false, and one returned ID gives true.
                if (0 != list.Count)
                {
                    returnValue = true;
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
                    ApiCode.SubRequestBase.CheckExecutionDevice,
                    e.Message, e
                    );
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.enProc, SrvcTrace.TraceOutString());
            }
            return returnValue;
        }
        #endregion
    }
}
