/*
 * Extends RequestBase with a ManualResetEvent that is supplied at construction or later through
 * the write-only WaitEvent property. SetEvent signals that event so a thread waiting on it can
 * continue; if no event is stored, SetEvent does nothing. Sub-request execution, termination and
 * the completion callback all come from RequestBase.
 */
using System;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// コマンド実行要求クラス。(無タスク版コピー)
    /// </summary>
    internal class NonTaskReqBase : RequestBase
    {
        #region メンバ変数

        /// <summary>
        /// Event signalled by SetEvent. It may be null, and WaitEvent can replace it at any time,
        /// so SetEvent signals whichever event was stored last.
        /// </summary>
        private ManualResetEvent mEvent;

        #endregion

        # region プロパティ

        /// <summary>
        /// チケット待機用マネージドイベント
        /// </summary>
        public ManualResetEvent WaitEvent
        {
            // There is no getter, so the event can be replaced through this property but not read
            // back.
            set { mEvent = value; }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public NonTaskReqBase(int priority,
            ManualResetEvent ev, ItemBaseCallback callback)
            : base(priority, callback)
        {
            try
            { // 例外をboundaryでspotする
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceInString());

                // A null event is accepted here because SetEvent checks for it before signalling.
                mEvent = ev;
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
                    ApiCode.NonTaskReqBase.Constract,
                    ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        /// <summary>
        /// 自身のチケットのイベントをシグナル状態にする。
        /// </summary>
        internal void SetEvent()
        {
            try
            { // 例外をboundaryでspotする
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceInString());

                if (mEvent != null)
                {
                    // A ManualResetEvent stays signalled until it is reset, so every thread
                    // waiting on it is released, and later waits return at once.
                    mEvent.Set();
                }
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
                    ApiCode.NonTaskReqBase.SetEvent,
                    ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceOutString());
            }
        }
    }
}
