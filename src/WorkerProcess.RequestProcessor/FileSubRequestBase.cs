/*
 * Wraps a FileTarget as a sub-request. Execute passes the priority on to the target assigned
 * through Target. Terminate asks the target to stop and marks this request Finished, and
 * SubRequestCallback marks it Finished and notifies the owner through the inherited Callback.
 * Target must be assigned before Execute or Terminate runs. Terminate and SubRequestCallback share
 * the Status value, so whichever runs first decides whether the owner is notified from here. Each
 * method rethrows SrvcException unchanged and logs and wraps any other exception in
 * SrvcGeneralException with this module's error id and the method's API code.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// Import/Export処理の親(FileSubRequestBase)クラス
    /// </summary>
    internal class FileSubRequestBase : SubRequestBase
    {
        // FileTarget Object
        private FileTarget mTarget;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="callback">処理終了時の応答先</param>
        public FileSubRequestBase(ItemBase.ItemBaseCallback callback)
            : base(callback)
        { }

        /// <summary>
        /// 各コンポーネントへ処理を渡す
        /// </summary>
        /// <param name="priority">優先度</param>
        public override void Execute(int priority)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                // With no target there is nothing to run, so this fails with SrvcBadValueException
                // before any work is started.
                if (this.mTarget == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "target is null.");
                    throw new SrvcBadValueException(ModuleErrId.RequestProcessor, ApiCode.FileSubRequestBase.Execute, "FileTarget is null.");
                }

                // This only starts the work; completion arrives later through the target's own
                // callback chain, not by this call returning.
                this.mTarget.Execute(priority);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.FileSubRequestBase.Execute
                                                , ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// FileTarget の コールバック 処理
        /// </summary>
        /// <param name="objs">
        /// objs[0] = (FileTarget)SrvcItemBase: Fire
        /// </param>
        protected override void SubRequestCallback(object[] objs)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                // Status is checked so the owner is told only once: if Terminate has already set
                // Finished, a later callback only logs.
                if (this.Status != (UInt32)StatusKind.Finished)
                {
                    this.Status = (UInt32)StatusKind.Finished;
                    Callback(null);
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, "allready Status was Finished");
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.FileSubRequestBase.SubRequestCallback
                                                , ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 中止
        /// </summary>
        /// <returns>中止有無</returns>
        internal override bool Terminate()
        {
            bool result = false;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                // The target is used without a null check, so Target must have been assigned
                // first.
                result = this.mTarget.Terminate();

                // Finished is set whatever the target returned, so a SubRequestCallback that
                // arrives afterwards does not notify the owner a second time.
                this.Status = (UInt32)StatusKind.Finished;

                return (result);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.FileSubRequestBase.Terminate
                                                , ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Importオブジェクトを取得・設定する
        /// </summary>
        public FileTarget Target
        {
            // The target is replaced without any check; a null value here makes the next Execute
            // throw SrvcBadValueException.
            set { this.mTarget = value; }
            get { return (this.mTarget); }
        }
    }
}
