/*
 * Represents fetching application information for a user across a list of devices as a prioritised
 * request with an event and a callback. The constructor builds one SubRequestGetInfo carrying the
 * whole device list and the manager singleton's Thread, and registers it. Both methods trace entry
 * and exit, rethrow SrvcException as is, and wrap other exceptions with their own ApiCode.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    internal class NonTaskGetAppInfo : NonTaskReqBase
    {
        /// <summary>
        /// The whole device list goes into one sub-request, not one sub-request per device.
        /// </summary>
        public NonTaskGetAppInfo(long userId, List<long> listDeviceId, int priority, ManualResetEvent ev, ItemBase.ItemBaseCallback callback)
            : base(priority, ev, callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

                // SubReqを生成、設定
                CreateSubRequestData(userId, listDeviceId);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // A failure during sub-request creation that is not already a service exception is
                // wrapped here with the constructor's ApiCode.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.NonTaskGetAppInfo.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
        protected void CreateSubRequestData(long userId, List<long> listDeviceId)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
		
                // サブ要求生成
                SubRequestGetInfo sub = new SubRequestGetInfo(userId, listDeviceId, RequestCallback, NonTaskManager.Instance.Thread);
		
                // シーケンス設定を入れる
                AddSubRequest(sub);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Because the constructor rethrows SrvcException unchanged, this
                // CreateSubRequestData ApiCode is the one callers see when creation fails.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.NonTaskGetAppInfo.CreateSubRequestData, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
    }
}
