/*
 * Represents a backup-detail lookup, keyed by a backup ID, as a request that can be queued with a
 * priority, an event and a callback. The constructor builds one SubRequestBackupDetail and
 * registers it through AddSubRequest. GetResult later reads the FileAccessResult from the first
 * entry in SubRequestList. Terminate runs the base termination and then calls SetEvent. Each
 * method traces entry and exit, lets SrvcException pass through unchanged and wraps any other
 * exception in SrvcGeneralException tagged with that method's own ApiCode member.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// --------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// バックアップ詳細取得
    /// </summary>
    /// <remarks></remarks>
    /// --------------------------------------------------------------------------------------------------------------------
    internal class NonTaskBackupDetail : NonTaskReqBase
    {
        /// --------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// バックアップ詳細取得
        /// </summary>
        /// <param name="i_backupID">[IN] バックアップID</param>
        /// <param name="priority">[IN] 優先度</param>
        /// <param name="ev">[IN] Event</param>
        /// <param name="callback">[IN] コールバック</param>
        /// <remarks></remarks>
        /// --------------------------------------------------------------------------------------------------------------------
        public NonTaskBackupDetail(long i_backupID, int priority, ManualResetEvent ev, ItemBase.ItemBaseCallback callback) : base(priority, ev, callback)
        {
            // The base constructor has already run with priority, ev and callback when this block
            // starts, so an exception thrown here leaves the constructor and no instance reaches
            // the caller.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

                // バックアップ詳細データ作成
                CreateSubRequestData(i_backupID);
            }
            catch (SrvcException)
            {
                // A bare throw keeps the SrvcException's original stack trace, so an error already
                // in the service's own exception type is not wrapped a second time.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Any other exception is logged, then wrapped with the RequestProcessor module ID
                // and the constructor's ApiCode, keeping the original as the inner exception, so
                // callers only have to catch the SrvcException family.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.NonTaskBackupDetail.Constract, ex.Message, ex);
            }
            finally
            {
                // The finally block runs on every exit, including a throw, so each entry trace is
                // paired with an exit trace.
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
        public FileAccessResult GetResult()
        {
            // This default object is returned only when the list is empty or its first entry is
            // not a FileSubRequestBase, and in both cases its State is set to General.
            FileAccessResult result = new FileAccessResult();

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

                foreach (KeyValuePair<int, SubRequestBase> pair in SubRequestList)
                {
                    // 処理結果（Kind正常終了時の値）取得
                    FileSubRequestBase sub = pair.Value as FileSubRequestBase;
                    if (sub != null)
                    {
                        // The default object is replaced, so the returned state and data come
                        // entirely from the sub-request's target.
                        result = sub.Target.OutputResult;
                    }
                    else
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "SubReq is not FileSubRequestBase");
                        result.State = FileAccessState.General;
                    }
                    // Only the first entry the enumeration yields is examined. With two
                    // sub-requests registered, the second is never read.
                    break;
                }
                // With an empty list the loop body never runs, so this check is what marks the
                // result General. With at least one entry it is skipped.
                if (SubRequestList.Count == 0)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "SubReq is none");
                    result.State = FileAccessState.General;
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.NonTaskBackupDetail.GetResult, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
            return result;
        }

        /// --------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// 要求強制終了処理
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        /// --------------------------------------------------------------------------------------------------------------------
        public override bool Terminate()
        {
            bool ret = false;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

                // base.Terminate supplies the return value, and SetEvent runs only if that call
                // returns without throwing.
                ret = base.Terminate();

                SetEvent();
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.NonTaskBackupDetail.Terminate, ex.Message, ex);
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
        /// <param name="i_backupID"></param>
        /// <remarks></remarks>
        /// --------------------------------------------------------------------------------------------------------------------
        protected void CreateSubRequestData(long i_backupID)
        {
            // The class adds a single sub-request, which is why GetResult only needs to read the
            // first entry of SubRequestList.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

                // ファイル取得SubRequest作成
                SubRequestBackupDetail sub = new SubRequestBackupDetail(i_backupID, RequestCallback);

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
                // When this method is called from the constructor, this SrvcGeneralException
                // carries the CreateSubRequestData ApiCode. The constructor's SrvcException catch
                // then rethrows it unchanged, so the constructor's own ApiCode is not applied on
                // top.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.NonTaskBackupDetail.CreateSubRequestData, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
    }
}
