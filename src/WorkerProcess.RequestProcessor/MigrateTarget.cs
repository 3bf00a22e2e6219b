/*
 * Runs a migration for a given plugin version and tells the owner when it ends. Execute creates a
 * Migrate object for the stored version and starts it with CallbackMigrateLayer as its completion
 * callback. That callback moves control to the NonTaskManager thread, where MigrateCallback calls
 * the owner's delegate. The completion result is never read, so the owner learns only that the
 * migration ended, not how it ended. No command state is kept, so every completion that reaches
 * MigrateCallback is reported.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MigrateLayer;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// マイグレーション処理を担当するクラス
    /// </summary>
    internal class MigrateTarget : ItemBase
    {
        /// <summary>
        /// コマンド状態
        /// </summary>
        public enum CommandStatus : uint 
        {
            /// <summary>
            /// 未実行
            /// </summary>
            NotExecute = 0,

            /// <summary>
            /// 実行中
            /// </summary>
            Executing,

            /// <summary>
            /// 中断中
            /// </summary>
            Terminate
        };

        /// <summary>
        /// Set once by the constructor and handed to each Migrate that Execute creates.
        /// </summary>
        PluginVersion m_pluginVersion;

        /// <summary>
        /// マイグレーション実行コマンドの種類
        /// </summary>
        internal enum CommandKind : uint 
        {
            /// <summary>
            /// 取込
            /// </summary>
            Import = 1,

            /// <summary>
            /// 書出
            /// </summary>
            Export,

            /// <summary>
            /// 更新
            /// </summary>
            Update,

            /// <summary>
            /// 端末情報のバックアップ（端末情報の書出）
            /// </summary>
            BackupDetail
        };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="i_pluginVersion">プラグインバージョン情報</param>
        /// <param name="i_callback">処理終了時の応答先</param>
        internal MigrateTarget(PluginVersion i_pluginVersion, ItemBaseCallback i_callback)
            : base(i_callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                // The version is only stored here; the migration itself starts in Execute.
                this.m_pluginVersion = i_pluginVersion;

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(Common.Definition.ModuleErrId.RequestProcessor, ApiCode.MigrateTarget.Constract
                                                , ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 各コンポーネントへ処理を渡すまたは、処理を委譲する
        /// </summary>
        /// <param name="priority">優先度</param>
        public void Execute(int priority)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                AsyncCallback cb = new AsyncCallback(CallbackMigrateLayer);
                // A new Migrate is made on every call, so calling Execute twice starts two
                // migrations, each reporting through its own callback.
                Migrate migrate = new Migrate(this.m_pluginVersion);
                // The call only starts the migration; completion is reported later through
                // CallbackMigrateLayer, not by this call returning.
                migrate.Execute(cb, null);

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(Common.Definition.ModuleErrId.RequestProcessor, ApiCode.MigrateTarget.Execute
                                                , ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// DAM→WorkerProcessへのレスポンス(コールバック関数)
        /// </summary>
        /// <param name="asyncResult">実行結果</param>
        private void CallbackMigrateLayer(IAsyncResult asyncResult)
        {
            try
            {
                // asyncResult is never inspected, so success and failure of the migration take the
                // same path to the owner.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Returning from the catch block still runs the finally block, so the thread
                // switch and the owner's notification happen even when tracing fails.
                return;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());

                try
                {
                    // Notification moves to the NonTaskManager thread, so the owner's callback
                    // runs there rather than on the thread that finished the migration.
                    SrvcThread.ChangeContext(NonTaskManager.Instance.Thread, 
                                                new SrvcThread.SrvcThreadContextCb(MigrateCallback), null);
                }
                catch (System.Exception ex)
                {
                    // A failure to switch threads is only logged, so no exception leaves the
                    // completion callback; the owner then gets no notification.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                }
            }
        }

        /// <summary>
        /// 上位に処理結果を渡す
        /// </summary>
        /// <param name="obj">null</param>
        private void MigrateCallback(Object obj) {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
            }
            finally
            {
                // This sits in finally so it runs after a trace failure too; Callback(null) passes
                // no result array to the owner.
                Callback(null);
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }
    }
}
