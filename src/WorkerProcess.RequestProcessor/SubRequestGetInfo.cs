/*
 * Builds, for a device-information sub request, one Target per qualifying device and attaches a
 * single command object to each. Each Target is stored in the inherited TargetList, keyed by
 * device ID. One constructor reads every device from the device database and derives the command
 * type from the task type. The other reads only the listed device IDs, passes the given user ID
 * and fixes the command type at GetAppInfo. Both paths skip devices whose attribute 35 value is
 * zero and register SubRequestCallback on each target, so results come back through this sub
 * request.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData;
using Selnevel.ManagementConsole.Plugin.Common.DeviceDBAccessor.Bll;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// It is the sub request class to get device information. 
    /// </summary>
    internal class SubRequestGetInfo : SubRequestBase
    {
        /// <summary>
        /// We initialize the new SubRequestGetInfo class.  (For device.)
        /// </summary>
        /// <param name="type">task type</param>
        /// <param name="callback">ItemBaceCallback</param>
        /// <param name="threadObj">SrvcThread</param>
        /// <remarks>
        /// None.
        /// </remarks>
        public SubRequestGetInfo(TaskType type, ItemBaseCallback callback, SrvcThread threadObj): base(callback)
        {
            // All of the work happens in CreateTargetAndCommand, so a SubRequestGetInfo that
            // constructs without throwing already has its TargetList filled.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());
                CreateTargetAndCommand(type, threadObj);
            }
            catch (SrvcException)
            {
                // SrvcException and its subclasses, such as the SrvcBadValueException raised for a
                // null device, are rethrown unchanged so that their error codes survive.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                // Any other exception is logged and wrapped with this constructor's API code; the
                // original exception is kept as the inner exception.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.SubRequestGetInfo.Constract, e.Message, e);
            }
            finally
            {
                // The finally block runs on success and on failure, so every entry trace gets a
                // matching exit trace.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// We initialize the new SubRequestGetInfo class.  (For device group.)
        /// </summary>
        /// <param name="userId">user ID</param>
        /// <param name="listDeviceId">device ID List</param>
        /// <param name="callback">ItemBaceCallback</param>
        /// <param name="threadObj">SrvcThread</param>
        /// <remarks>
        /// None.
        /// </remarks>
        public SubRequestGetInfo(long userId, List<long> listDeviceId, ItemBaseCallback callback, SrvcThread threadObj)
            : base(callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());
                // Here the caller's userId reaches each Target, whereas the task-type constructor
                // always passes 0.
                CreateTargetAndCommand(userId, listDeviceId, threadObj);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.SubRequestGetInfo.Constract, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }
        

        /// <summary>
        /// We initialize the each value.
        /// </summary>
        /// <param name="type">task type</param>
        /// <param name="threadObj">thread object (For check thread abort in calling class)</param>
        private void CreateTargetAndCommand(TaskType type, SrvcThread threadObj)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

                // A new accessor is created on each call, so no database object is kept on this
                // instance.
                DeviceDBAccessor deviceBll = new DeviceDBAccessor();
                // Every device in the database is considered, not a caller-chosen subset.
                List<DeviceData> listDevice = deviceBll.GetAllDevices();

                foreach (DeviceData device in listDevice)
                {
                    // A null entry aborts the whole build with SrvcBadValueException, and any
                    // targets added before it stay in TargetList.
                    if (device == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "device is null.");
                        throw new SrvcBadValueException(ModuleErrId.RequestProcessor,
                                                        ApiCode.SubRequestGetInfo.CreateTargetAndCommand,
                                                        "device is null.");
                    }
                    // A device whose attribute 35 value is zero gets no target and is skipped
                    // silently; the device-list overload logs the same skip at debug level.
                    if ((int)device.GetAttrData(35u).ValData == 0)
                    {
                        continue;
                    }

                    // The target gets user ID 0 and a command type that GetCommandType maps from
                    // the task type. SubRequestCallback is wrapped as its callback so the target
                    // reports back to this sub request.
                    Target target = new Target(0L, device, GetCommandType(type), new ItemBaseCallback(SubRequestCallback), threadObj);
                    // The target is registered by device ID before its command data is attached.
                    TargetList.Add(device.DeviceID, target);

                    DeviceCommandDataBase request = new DeviceCommandDataBase();
                    // Each target receives exactly one DeviceCommandDataBase, and no properties
                    // are set on it here.
                    target.AddCommandData(request);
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
                                               ApiCode.SubRequestGetInfo.CreateTargetAndCommand,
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
        /// <param name="listDeviceId">device ID List</param>
        /// <param name="threadObj">thread object (For check thread abort in calling class)</param>
        private void CreateTargetAndCommand(long userId, List<long> listDeviceId, SrvcThread threadObj)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

                DeviceDBAccessor deviceBll = new DeviceDBAccessor();
                // Only the requested device IDs are read, in whatever order GetDevices returns
                // them.
                IList<DeviceData> listDeviceData = deviceBll.GetDevices(listDeviceId);
                // The cast requires GetDevices to return an actual List<DeviceData>; any other
                // IList implementation throws InvalidCastException, which the general catch below
                // wraps as SrvcGeneralException.
                List<DeviceData> listDevice = (List<DeviceData>)listDeviceData;

                foreach (DeviceData device in listDevice)
                {
                    if (device == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "device is null.");
                        throw new SrvcBadValueException(ModuleErrId.RequestProcessor,
                                                        ApiCode.SubRequestGetInfo.CreateTargetAndCommand,
                                                        "device is null.");
                    }
                    if ((int)device.GetAttrData(35u).ValData == 0)
                    {
                        // Unlike the all-devices overload, this skip is logged at debug level with
                        // the device ID.
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG,
                            "device \"{0}\" is not MeapDevice.", device.DeviceID);
                        continue;
                    }

                    // The command type is fixed at GetAppInfo here instead of being derived from a task
                    // type as in the all-devices overload.
                    Target target = new Target(userId, device, (uint)CommandType.GetAppInfo, new ItemBaseCallback(SubRequestCallback), threadObj);
                    // The target is keyed by DeviceID in the same way as the all-devices overload,
                    // so both constructors leave TargetList in the same shape.
                    TargetList.Add(device.DeviceID, target);

                    DeviceCommandDataBase request = new DeviceCommandDataBase();
                    // The command data is the same single DeviceCommandDataBase as in the other
                    // overload; only the user ID and command type on the Target differ.
                    target.AddCommandData(request);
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
                                               ApiCode.SubRequestGetInfo.CreateTargetAndCommand,
                                               e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }
    }
}
