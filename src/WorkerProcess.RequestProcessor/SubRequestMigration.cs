/*
 * Runs a migration for a given plugin version through a single MigrateTarget. The constructor
 * builds the target and hands it SubRequestCallback. Execute then passes the thread priority on to
 * that target. When the target calls back, SubRequestCallback sets Status to FINISHED and sends
 * the response through Callback(null); if Status is already FINISHED, a later call only logs a
 * warning. The public Target property can replace the target or set it to null, which is why
 * Execute checks for null first. SrvcException passes through unchanged, and any other exception
 * is wrapped in SrvcGeneralException.
 */
using System;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using ApiCode = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode.SubRequestMigration;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// SubRequest of Migration
    /// </summary>
    internal class SubRequestMigration : SubRequestBase
    {
        #region - Private Member -
        /// <summary>
        /// Task
        /// </summary>
        private MigrateTarget mTarget;
        #endregion

        #region - Constructor -

        /// <summary>
        /// SubRequestMigration constructor
        /// </summary>
        /// <param name="i_pluginVersion">PluginVersion</param>
        /// <param name="i_callback">Callback</param>
        public SubRequestMigration(PluginVersion i_pluginVersion, ItemBase.ItemBaseCallback i_callback)
            : base(i_callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceInString());
                // SubRequestCallback is given to the target here, so the target's completion is
                // what later finishes this sub-request.
                this.createMigrateTarget(i_pluginVersion);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor
                    , ApiCode.SubRequestMigration.Constract
                    , ex.Message
                    , ex
                );
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region - Public Method -
        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="prioyity">Thread priority</param>
        public override void Execute(int prioyity)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceInString());

                // The target can be null if the public Target setter was given null after
                // construction.
                if (this.mTarget == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "target is null.");
                    // SrvcBadValueException is caught by the SrvcException clause below and
                    // rethrown as is, so it is not wrapped in SrvcGeneralException.
                    throw new SrvcBadValueException(
                        ModuleErrId.RequestProcessor
                        , ApiCode.SubRequestMigration.Execute
                        , "MigrateTarget is null."
                    );
                }

                // The priority is passed on unchanged; this class does no other work in Execute.
                this.mTarget.Execute(prioyity);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor
                    , ApiCode.SubRequestMigration.Execute
                    , ex.Message
                    , ex
                );
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region - SubRequestCallback -
        /// <summary>
        /// SubRequestCallback
        /// </summary>
        /// <param name="objs">parameter</param>
        protected override void SubRequestCallback(object[] objs)
        {
            // The objs argument is not read. Any call, whatever its arguments, counts as
            // completion.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceInString());

                //「リクエスト完了」へ遷移
                if (this.Status != RequestStatus.FINISHED)
                {
                    // Status is set before Callback runs. If Callback leads back into this method,
                    // the second call finds FINISHED and only logs the warning, instead of sending
                    // a second response.
                    this.Status = RequestStatus.FINISHED;
                    //レスポンスを送信
                    Callback(null);
                }
                else
                {
                    // For example, if the target reports completion twice, the first call sets
                    // FINISHED and sends the response, and the second call reaches only this
                    // warning.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, "allready Status was Finished");
                }
            }
            catch (SrvcException)
            {
                // SrvcException, including one raised inside Callback, keeps its original codes;
                // other exception types are wrapped below.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor
                    , ApiCode.SubRequestMigration.SubRequestCallback
                    , ex.Message
                    , ex
                );
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        
        #region - Public Method -
        /// <summary>
        /// Get Target
        /// </summary>
        public MigrateTarget Target
        {
            // Returns null if the setter was last given null.
            get
            {
                return mTarget;
            }
            // Setting the target replaces the one created in the constructor, and Execute will run
            // whichever target is set here at that time.
            set
            {
                this.mTarget = value;
            }
        }
        #endregion
        
        #region - Private Method -

        /// <summary>
        /// create Migrate Target.
        /// </summary>
        /// <param name="i_pluginVersion">PluginVersion</param>
        private void createMigrateTarget(PluginVersion i_pluginVersion)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceInString());
                // Assigned through the Target property, so it goes through the same setter as
                // outside callers. The new target calls back into this instance's
                // SubRequestCallback.
                this.Target = new MigrateTarget(
                    i_pluginVersion,
                    this.SubRequestCallback);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // The error is logged first, then rethrown as SrvcGeneralException with the
                // original exception as its inner exception.
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor
                    , ApiCode.SubRequestMigration.createFileTarget
                    , ex.Message
                    , ex
                );
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE3, SrvcTrace.TraceOutString());
            }
        }
        #endregion
    }
}
