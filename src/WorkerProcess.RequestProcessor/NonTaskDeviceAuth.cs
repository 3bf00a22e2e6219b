/*
 * Represents applying device authentication for one user and device as a request with a priority,
 * an event and a callback. The constructor registers one SubRequestDeviceAuth, which also receives
 * NonTaskManager.Instance.Thread. GetResult reduces the outcome to a boolean using the first entry
 * returned by GetTaskLogDeviceList. Every method traces entry and exit, rethrows SrvcException as
 * is, and wraps other exceptions in SrvcGeneralException with its own ApiCode.
 */
using System;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// --------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// 認証情報設定
    /// </summary>
    /// <remarks></remarks>
    /// --------------------------------------------------------------------------------------------------------------------
    internal class NonTaskDeviceAuth : NonTaskReqBase
    {
        /// --------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// 認証情報設定
        /// </summary>
        /// <param name="userId">[IN] ユーザID</param>
        /// <param name="deviceId">[IN] DeviceID</param>
        /// <param name="deviceAuth">[IN] 認証情報</param>
        /// <param name="priority">[IN] 優先度</param>
        /// <param name="ev">[IN] Event</param>
        /// <param name="callback">[IN] コールバック</param>
        /// <remarks></remarks>
        /// --------------------------------------------------------------------------------------------------------------------
        public NonTaskDeviceAuth(long userId, long deviceId, DeviceAuthentication deviceAuth, int priority, ManualResetEvent ev, ItemBase.ItemBaseCallback callback)
            : base(priority, ev, callback)
        {
            // If sub-request creation fails, the exception leaves the constructor and the caller
            // gets no instance.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

                //Sub要求データの作成
                CreateSubRequestData(userId, deviceId, deviceAuth);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Non-service exceptions are logged and wrapped with the constructor's ApiCode,
                // keeping the original as the inner exception.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.NonTaskDeviceAuth.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// --------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// 処理結果の取得
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        /// --------------------------------------------------------------------------------------------------------------------
        internal bool GetResult()
        {
            // The result is false unless the first device log entry reports Success.
            bool ret = false;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

                // Terminate is the starting value, so an empty device log list leaves kind at
                // Terminate and GetResult returns false.
                DeviceResultType kind = DeviceResultType.Terminate;
                foreach (TaskLogDevice taskLogDevice in GetTaskLogDeviceList())
                {
                    kind = taskLogDevice.Result;
                    // Only the first entry is read. If the first entry is anything other than
                    // Success, the result is false even when later entries report Success.
                    break;
                }
                //正常終了
                if (kind == DeviceResultType.Success)
                {
                    ret = true;
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Failures while reading the log list surface as SrvcGeneralException tagged with
                // GetResult's ApiCode.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.NonTaskDeviceAuth.GetResult, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
            return ret;
        }

        /// --------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Sub要求データの作成
        /// </summary>
        /// <param name="userId">[IN] ユーザーID</param>
        /// <param name="deviceId">[IN] DeviceID</param>
        /// <param name="deviceAuth">[IN] 認証情報</param>
        /// <remarks></remarks>
        /// --------------------------------------------------------------------------------------------------------------------
        protected void CreateSubRequestData(long userId, long deviceId, DeviceAuthentication deviceAuth)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

                // Sub要求
                SubRequestDeviceAuth sub = new SubRequestDeviceAuth(userId, deviceId, deviceAuth, RequestCallback, NonTaskManager.Instance.Thread);

                // Sub要求データの設定
                this.AddSubRequest(sub);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // When this is reached from the constructor, the outer SrvcException catch
                // rethrows it, so callers see this method's ApiCode and not the constructor's.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.NonTaskDeviceAuth.CreateSubRequestData, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
    }
}
