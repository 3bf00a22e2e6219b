/*
 * Represents exporting file data of a given kind, identified by an export data ID and protected by
 * a passcode, as a prioritised request with an event and a callback. The constructor registers one
 * SubRequestExportFileData. GetResult takes its FileAccessResult from the first entry in
 * SubRequestList, or reports General when that is impossible. Terminate combines base termination
 * with SetEvent. Each method brackets its work with entry and exit traces and wraps non-service
 * exceptions with its own ApiCode.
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
    /// IWS出力
    /// </summary>
    /// <remarks></remarks>
    /// --------------------------------------------------------------------------------------------------------------------
    internal class NonTaskExportFileData : NonTaskReqBase
    {	
        /// --------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// IWS出力
        /// </summary>
        ///<param name="i_kind">[IN] データ種別</param>
        ///<param name="i_exportDataID">[IN] エクスポートデー夕ID</param>
        /// <param name="i_passcode">[IN] パスコード</param>
        /// <param name="priority">[IN] 優先度</param>
        /// <param name="ev">[IN] Event</param>
        /// <param name="callback">[IN] コールバック</param>
        /// <remarks></remarks>
        /// --------------------------------------------------------------------------------------------------------------------
        public NonTaskExportFileData(FileDataKind i_kind, long i_exportDataID, string i_passcode,int priority, ManualResetEvent ev, ItemBase.ItemBaseCallback callback) : base(priority, ev, callback)
        {	
			// The base constructor has already stored priority, ev and callback, so a failure here
			// still prevents the instance from being returned.
			try
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

				// Sub要求データの作成
                CreateSubRequestData(i_kind, i_exportDataID, i_passcode);
			}
			catch (SrvcException ex)
			{
				// Service exceptions are rethrown with their original stack trace and are not
				// wrapped again.
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Other exceptions are logged and wrapped with the RequestProcessor module ID and
                // the constructor's ApiCode.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.NonTaskExportFileData.Constract, ex.Message, ex);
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
        public FileAccessResult GetResult()
        {
            // This fresh object is returned only in the failure paths, where its State is set to
            // General.
            FileAccessResult result = new FileAccessResult();

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

                // The loop ends after its first pass, so only the first registered sub-request is
                // consulted.
                foreach (KeyValuePair<int, SubRequestBase> pair in SubRequestList)
                {
                    // 処理結果（Kind正常終了時の値）取得
                    FileSubRequestBase sub = pair.Value as FileSubRequestBase;
                    if (sub != null)
                    {
                        // The returned object is the sub-request target's OutputResult, not the
                        // default created above.
                        result = sub.Target.OutputResult;
                    }
                    else
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "SubReq is not FileSubRequestBase");
                        // When the first entry is some other sub-request type, no output is
                        // available, so the result is marked General.
                        result.State = FileAccessState.General;
                    }
                    break;
                }
                // This catches the case the loop cannot see. With no sub-requests the loop body
                // never runs, so without this check the default result would be returned with its
                // State untouched.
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
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.NonTaskExportFileData.GetResult, ex.Message, ex);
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

				// The base result is captured first, and SetEvent is skipped if base.Terminate
				// throws.
				ret = base.Terminate();
				SetEvent();
			}
			catch (SrvcException ex)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.NonTaskExportFileData.Terminate, ex.Message, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
			// The return value is whatever base.Terminate reported, since SetEvent does not affect
			// it.
			return ret;
		}

		/// --------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Sub要求データの作成
        /// </summary>
        /// <param name="i_kind">[IN] データ種別</param>
        /// <param name="i_exportDataID"></param>
        /// <param name="i_passcode"></param>
        /// <remarks></remarks>
        /// --------------------------------------------------------------------------------------------------------------------
        protected void CreateSubRequestData(FileDataKind i_kind, long i_exportDataID, string i_passcode)
		{
			// Only one export sub-request is added, matching GetResult's reading of just the first
			// entry.
			try
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

                // ファイル取得SubRequest作成
                SubRequestExportFileData sub = new SubRequestExportFileData(i_kind, i_exportDataID, i_passcode, RequestCallback);

				// Sub要求データの設定
				this.AddSubRequest(sub);
			}
			catch (SrvcException ex)
			{
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // When this is reached from the constructor, the constructor's SrvcException catch
                // passes this wrapper on, so callers see the CreateSubRequestData ApiCode.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.NonTaskExportFileData.CreateSubRequestData, ex.Message, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
			}
		}
	}
}
