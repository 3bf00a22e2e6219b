/*
 * Prepares a device-authentication sub-request for exactly one device. The constructor creates one
 * Target carrying the DeviceAuthentication data and registers it in TargetList under the given
 * device ID, with results reported through SubRequestCallback. The device ID is used as given,
 * without any device or group resolution. Errors other than SrvcException are traced and rethrown
 * wrapped in SrvcGeneralException with the API code of the failing method.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    internal class SubRequestDeviceAuth : SubRequestBase
    {
        public SubRequestDeviceAuth(long userId, long deviceId, DeviceAuthentication deviceAuth, ItemBase.ItemBaseCallback callback, SrvcThread threadObj)
            : base(callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailFunc, SrvcTrace.TraceInString());

                // Unlike the other sub-requests, neither TaskLogId nor TaskType is assigned before
                // the Target is built.
                CreateTargetAndCommand(userId, deviceId, deviceAuth, threadObj);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ErrorOccurred, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.SubRequestDeviceAuth.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailFunc, SrvcTrace.TraceOutString());
            }
        }

        private void CreateTargetAndCommand(long userId, long deviceId, DeviceAuthentication deviceAuth, SrvcThread threadObj)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailFunc, SrvcTrace.TraceInString());

                // Unlike the other requests, this passes the fixed command type DeviceAuth and no
                // task-log ID.
                Target target = new Target(userId, deviceId, deviceAuth, (uint)CommandType.DeviceAuth, new ItemBase.ItemBaseCallback(SubRequestCallback), threadObj);
                // CreateTargetAndCommand is private and called only from the constructor, so each
                // instance registers exactly one Target, keyed by the device ID.
                this.TargetList.Add(deviceId, target);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ErrorOccurred, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.SubRequestDeviceAuth.CreateTargetAndCommand, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailFunc, SrvcTrace.TraceOutString());
            }
        }
    }
}
