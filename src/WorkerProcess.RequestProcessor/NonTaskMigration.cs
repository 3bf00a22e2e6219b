/*
 * Builds a request that carries one migration sub-request for a given plugin version. The
 * constructor hands the priority, wait event and completion callback to the base classes, then
 * registers a SubRequestMigration whose own callback is RequestCallback. When that sub-request
 * calls back, the inherited Execute runs again, and either starts the next sub-request whose
 * status is NotExecuted or finishes the request.
 */
using System;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// シナリオ実行要求クラス。(無タスク版コピー)
    /// </summary>
    internal class NonTaskMigration : NonTaskReqBase
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public NonTaskMigration(PluginVersion i_pluginVersion, int priority,
            ManualResetEvent ev, ItemBaseCallback callback)
            : base(priority, ev, callback)
        {
            // Exceptions already of the SrvcException family pass through unchanged; any other
            // exception is logged and wrapped in SrvcGeneralException tagged with this
            // constructor's ApiCode.
            try { // 例外をboundaryでspotする
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceInString());

                // Runs after the base constructors, so the sub-request dictionary created by
                // RequestBase's field initializer already exists when the sub-request is added.
                CreateSubRequestData(i_pluginVersion);
            }
            catch (SrvcException)
            { 
                throw; 
            }
            catch (Exception ex)
            {
                // ログ出力
                SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(ex));

                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    ApiCode.NonTaskMigration.Constract,
                    ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        protected void CreateSubRequestData(PluginVersion i_pluginVersion)
        {
            // RequestCallback is given as the sub-request's callback, which links its completion
            // back to this request's Execute. AddSubRequest keys the sub-request by its hash code,
            // and a duplicate-key failure comes back as SrvcGeneralException.
            try
            { // 例外をboundaryでspotする
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceInString());

                // SubRequestMigrationインスタンス生成
                SubRequestMigration subReq =
                    new SubRequestMigration(i_pluginVersion, new ItemBaseCallback(RequestCallback));

                // SubRequestリストに追加
                AddSubRequest(subReq);
            }
            catch (SrvcException)
            { 
                throw; 
            }
            catch (Exception e)
            {
                // ログ出力
                SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    ApiCode.NonTaskMigration.CreateSubRequestData,
                    e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceOutString());
            }
        }
    }
}
