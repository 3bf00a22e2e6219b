/*
 * Runs the commands of one device and records the device's result. A constructor stores the user,
 * device, credentials, command type, task log id and the sub-request's thread, and copies the
 * device's registered details into a TaskLogDevice. Execute marks the target executing, builds a
 * DeviceTargetData and starts the target layer's asynchronous operation for the command type. The
 * target layer's callback derives the device result from the per-application results, then moves
 * to the sub-request's thread through SrvcThread.ChangeContext, where TargetCallback marks the
 * target finished and calls the owner back with itself. Commands must be added with AddCommandData
 * before Execute, because that is when the list is put into the target data.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Selnevel.ManagementConsole.Plugin.Common.DeviceDBAccessor.Bll;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// 1台の機器に対する処理を担当するクラス。
    /// Runs the commands of one device through the target layer (DeviceTarget) and reports the
    /// device's result (TaskLogDevice) to its sub-request on the sub-request's thread.
    /// </summary>
    internal class Target : ItemBase
    {
        private long mUserId;
        private long mDeviceId;
        private DeviceAuthentication mDeviceAuth;
        /// <summary>
        /// Holds a CommandType value as a uint; Execute casts it to choose the target layer
        /// operation.
        /// </summary>
        private uint mCommandType;
        /// <summary>
        /// Both constructors without a task log id pass 0.
        /// </summary>
        private int mTaskLogId;
        /// <summary>
        /// The sub-request's thread: TargetCallback is run on it through SrvcThread.ChangeContext.
        /// </summary>
        private SrvcThread mThread;
        private DeviceData mDevice;
        /// <summary>
        /// Filled by AddCommandData and handed to the target layer by GetTargetData.
        /// </summary>
        private List<DeviceCommandDataBase> mCommandList = new List<DeviceCommandDataBase>();
        /// <summary>
        /// The device's result record. SetDeviceData fills in the device's details at construction,
        /// and the target layer gets the record itself. CallbackTargetLayer then sets the
        /// application results and the result, and TargetCallback sets the execution time.
        /// </summary>
        private TaskLogDevice mTaskLogDevice = new TaskLogDevice();
        /// <summary>
        /// Set by Execute only for a command type with an operation; Terminate needs it and does
        /// nothing while it is null.
        /// </summary>
        private IAsyncResult mAsyncResult;

        /// <summary>
        /// コンストラクタ(機器情報取得済み)。No task log is written for this target.
        /// </summary>
        internal Target(long userId, DeviceData device, uint commandType, ItemBaseCallback callback, SrvcThread threadObj)
            : base(callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                // A null device fails on device.DeviceID, and the general catch below rethrows it
                // as SrvcGeneralException.
                Initialize(userId, device.DeviceID, null, commandType, 0, threadObj);
                SetDeviceData(device);
            }
            catch (SrvcException)
            {
                // SrvcExceptions pass unchanged so their own codes stay; any other exception is
                // wrapped with the Constract code.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.Target.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// コンストラクタ(タスクログなし)。
        /// </summary>
        internal Target(long userId, long deviceId, DeviceAuthentication deviceAuth, uint commandType, ItemBaseCallback callback, SrvcThread threadObj)
            : this(userId, deviceId, deviceAuth, commandType, 0, callback, threadObj)
        {
        }

        /// <summary>
        /// コンストラクタ。The device is read from the console's device data; the device's result
        /// is recorded against the task log taskLogId.
        /// </summary>
        internal Target(long userId, long deviceId, DeviceAuthentication deviceAuth, uint commandType, int taskLogId, ItemBaseCallback callback, SrvcThread threadObj)
            : base(callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                Initialize(userId, deviceId, deviceAuth, commandType, taskLogId, threadObj);
                // The list holds only this id; only the first device returned is used.
                IList<DeviceData> devices = new DeviceDBAccessor().GetDevices(new List<long> { deviceId });
                // An unregistered id gives an empty list. The SrvcBadValueException it raises
                // passes through the SrvcException catch unchanged.
                if (devices.Count == 0)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "device {0} is not registered.", deviceId);
                    throw new SrvcBadValueException(ModuleErrId.RequestProcessor, ApiCode.Target.Constract, "device is not registered.");
                }
                SetDeviceData(devices[0]);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.Target.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 機器の処理結果。
        /// </summary>
        public TaskLogDevice TaskLogDevice
        {
            get { return mTaskLogDevice; }
        }

        /// <summary>
        /// コマンドデータの追加。
        /// </summary>
        internal void AddCommandData(DeviceCommandDataBase data)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                if (data == null)
                {
                    throw new SrvcBadValueException(ModuleErrId.RequestProcessor, ApiCode.Target.AddCommandData, "data is null.");
                }
                mCommandList.Add(data);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 機器への処理を開始する。The target layer calls back on its own thread when the device's
        /// commands have ended; a command type the target layer has no operation for ends at once.
        /// </summary>
        internal void Execute(int priority)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                // The status is set before the operation starts so that a Terminate call made
                // while the device's commands run finds the target executing.
                this.Status = ItemStatus.Executing;
                DeviceTargetData targetData = GetTargetData(priority);
                DeviceTarget deviceTarget = new DeviceTarget();
                // The target layer calls this back on its own thread, so the callback does not
                // finish the target there but changes context to mThread.
                AsyncCallback callback = new AsyncCallback(CallbackTargetLayer);

                // Each known type starts one asynchronous operation and keeps its handle for
                // Terminate; for example, 11 (Backup) calls ExecuteBackup.
                switch ((CommandType)mCommandType)
                {
                    case CommandType.GetAppInfo:
                        mAsyncResult = deviceTarget.ExecuteGetAppInfo(targetData, callback, null);
                        break;
                    case CommandType.Install:
                        mAsyncResult = deviceTarget.ExecuteInstallApp(targetData, callback, null);
                        break;
                    case CommandType.Uninstall:
                        mAsyncResult = deviceTarget.ExecuteUninstallApp(targetData, callback, null);
                        break;
                    case CommandType.SetLicense:
                        mAsyncResult = deviceTarget.ExecuteUpdateLicense(targetData, callback, null);
                        break;
                    case CommandType.Start:
                        mAsyncResult = deviceTarget.ExecuteStartApp(targetData, callback, null);
                        break;
                    case CommandType.Stop:
                        mAsyncResult = deviceTarget.ExecuteStopApp(targetData, callback, null);
                        break;
                    case CommandType.DeviceAuth:
                        mAsyncResult = deviceTarget.DeviceProvisionalAuthentication(targetData, callback, null);
                        break;
                    case CommandType.UpdateConfigureFile:
                        mAsyncResult = deviceTarget.ExecuteDistributeSetting(targetData, callback, null);
                        break;
                    case CommandType.DeleteSetting:
                        mAsyncResult = deviceTarget.ExecuteDeleteSetting(targetData, callback, null);
                        break;
                    case CommandType.Backup:
                        mAsyncResult = deviceTarget.ExecuteBackup(targetData, callback, null);
                        break;
                    // Nop (0), and any number the enum lacks such as 7, has no device operation.
                    // The end is still handed to the sub-request's thread so the owner is called
                    // back, and mAsyncResult stays null.
                    default:
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, "command type {0} has no device operation.", mCommandType);
                        SrvcThread.ChangeContext(mThread, new SrvcThread.SrvcThreadContextCb(TargetCallback), null);
                        break;
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.Target.Execute, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 処理の中断。Only a target whose commands are running can be stopped; the target layer
        /// then ends them and calls back as usual.
        /// </summary>
        internal bool Terminate()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                // False for a target that never started an operation, for one still waiting, and
                // for one already finished, since TargetCallback has set PostProcEnd by then.
                if (mAsyncResult == null || this.Status != ItemStatus.Executing)
                {
                    return false;
                }
                // The handle kept by Execute identifies which running operation the target layer
                // ends.
                new DeviceTarget().Terminate(mAsyncResult);
                return true;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.Target.Terminate, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        private void Initialize(long userId, long deviceId, DeviceAuthentication deviceAuth, uint commandType, int taskLogId, SrvcThread threadObj)
        {
            mUserId = userId;
            mDeviceId = deviceId;
            mDeviceAuth = deviceAuth;
            mCommandType = commandType;
            mTaskLogId = taskLogId;
            mThread = threadObj;
            // The target stays NotExecuted until Execute is called.
            this.Status = ItemStatus.NotExecuted;
        }

        /// <summary>
        /// 機器情報をタスクログ機器情報に設定する。
        /// </summary>
        private void SetDeviceData(DeviceData device)
        {
            try
            {
                mDevice = device;
                // The details are copied now, so the record names the device even when no command
                // result ever arrives.
                mTaskLogDevice.DeviceId = device.DeviceID;
                mTaskLogDevice.DeviceName = device.DeviceName;
                mTaskLogDevice.ProductName = device.ProductName;
                mTaskLogDevice.Ipv6Address = device.IPv6Address;
                mTaskLogDevice.MacAddress = device.MacAddress;
                mTaskLogDevice.Location = device.Location;
                IPAddress ip;
                // IpAddress is left as it was when the text is missing or does not parse.
                if (!string.IsNullOrEmpty(device.IPAddress) && IPAddress.TryParse(device.IPAddress, out ip))
                {
                    byte[] bytes = ip.GetAddressBytes();
                    mTaskLogDevice.IpAddress = ((long)bytes[0] << 24) | ((long)bytes[1] << 16) | ((long)bytes[2] << 8) | bytes[3];
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.Target.SetDeviceData, ex.Message, ex);
            }
        }

        /// <summary>
        /// 機器認証情報の取得。Credentials passed in are used as they are; otherwise the ones the
        /// user has stored for the device.
        /// </summary>
        private DeviceAuthentication GetAuthData()
        {
            try
            {
                // Credentials given to the constructor take precedence. Otherwise the user's
                // stored ones for this device are read each time Execute builds the target data.
                if (mDeviceAuth != null)
                {
                    return mDeviceAuth;
                }
                return new DataAccess.BLL.DeviceAuthentication().GetUsing(mDeviceId, mUserId);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.Target.GetAuthData, ex.Message, ex);
            }
        }

        /// <summary>
        /// ターゲット層へ渡すデータの作成。
        /// </summary>
        private DeviceTargetData GetTargetData(int priority)
        {
            try
            {
                DeviceTargetData data = new DeviceTargetData();
                data.TargetID = mDeviceId;
                data.UserID = mUserId;
                data.DeviceAuth = GetAuthData();
                // The IPv4 text is preferred to the IPv6 text; with neither, TargetIP is not set.
                // Text that does not parse throws, and the general catch below wraps it.
                if (!string.IsNullOrEmpty(mDevice.IPAddress))
                {
                    data.TargetIP = IPAddress.Parse(mDevice.IPAddress);
                }
                else if (!string.IsNullOrEmpty(mDevice.IPv6Address))
                {
                    data.TargetIP = IPAddress.Parse(mDevice.IPv6Address);
                }
                data.TargetMAC = mDevice.MacAddress;
                data.TargetSerialNo = mDevice.SerialNumber;
                // The same List instance is passed, not a copy.
                data.CommandList = mCommandList;
                data.Priority = priority;
                data.TaskLogId = mTaskLogId;
                // The target layer receives the result record itself, not a copy.
                data.TaskLogDeviceData = mTaskLogDevice;
                // What the plug-in knows of the device's sign-in and e-comm services (read from its description earlier).
                Device damDevice = new DataAccess.BLL.Device().Get(mDeviceId);
                // Without a plug-in device record, these fields keep whatever DeviceTargetData
                // starts with.
                if (damDevice != null)
                {
                    data.IsWLS = damDevice.IsWLS;
                    data.IsEagle = damDevice.IsEagle;
                    data.EagleSupportServices = damDevice.EagleSupportServices;
                    data.ConfigSchemaVersionList = damDevice.ConfSchemaVersionList;
                    data.PrefSchemaVersionList = damDevice.PrefSchemaVersionList;
                }
                return data;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.Target.GetTargetData, ex.Message, ex);
            }
        }

        /// <summary>
        /// ターゲット層からの終了通知。Runs on the target layer's thread: the per-application results
        /// are taken over, then the end is handed to the sub-request's thread.
        /// </summary>
        private void CallbackTargetLayer(IAsyncResult asyncResult)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                List<TaskLogTarget> listExecTarget;
                // GetResult gives the per-application results of the operation that asyncResult
                // identifies.
                new DeviceTarget().GetResult(asyncResult, out listExecTarget);
                mTaskLogDevice.TaskLogTargetList = listExecTarget;
                mTaskLogDevice.Result = GetTaskLogDeviceResult(listExecTarget);
            }
            catch (Exception ex)
            {
                // A failure while reading the results is only traced, so the end still reaches the
                // sub-request; the record then keeps whatever it held.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
            }
            finally
            {
                // This is in the finally block, so the end is handed on whether or not the results
                // were read; a failure of the context change is traced rather than thrown.
                try
                {
                    SrvcThread.ChangeContext(mThread, new SrvcThread.SrvcThreadContextCb(TargetCallback), null);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                }
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// アプリケーション結果から機器結果を求める。All applications succeeded: Success (SuccessNecessaryToReboot
        /// when one needs a reboot); otherwise the first other result, taken over by name (the two enums number
        /// the same names differently), Error where the device results lack that name. Without application
        /// results the command's own device result stays.
        /// </summary>
        private DeviceResultType GetTaskLogDeviceResult(List<TaskLogTarget> targets)
        {
            try
            {
                // With no application results, the Result the record already holds is kept, as set
                // by the command itself or left at its initial value.
                if (targets == null || targets.Count == 0)
                {
                    return mTaskLogDevice.Result;
                }
                // For example, Success, SuccessNecessaryToReboot, Success gives
                // SuccessNecessaryToReboot.
                DeviceResultType result = DeviceResultType.Success;
                foreach (TaskLogTarget target in targets)
                {
                    if (target.Result == ApplicationResultType.SuccessNecessaryToReboot)
                    {
                        result = DeviceResultType.SuccessNecessaryToReboot;
                    }
                    else if (target.Result != ApplicationResultType.Success)
                    {
                        string name = target.Result.ToString();
                        // The mapping goes by member name, not by number: a name DeviceResultType
                        // also has maps to that member, and a name it lacks becomes Error.
                        return Enum.IsDefined(typeof(DeviceResultType), name) ? (DeviceResultType)Enum.Parse(typeof(DeviceResultType), name) : DeviceResultType.Error;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.Target.GetTaskLogDeviceResult, ex.Message, ex);
            }
        }

        /// <summary>
        /// サブリクエストへ終了を通知する。
        /// </summary>
        private void TargetCallback(object obj)
        {
            // The status changes before the owner is called, so the owner sees a finished target
            // and Terminate returns false from now on.
            this.Status = ItemStatus.PostProcEnd;
            // The execution time is the moment the end reaches the sub-request's thread, and it is
            // set on every path, including the no-operation one.
            mTaskLogDevice.ExecuteDate = DateTime.Now;
            // The owner's callback receives a one-element array holding this target.
            Callback(new object[] { this });
        }
    }
}
