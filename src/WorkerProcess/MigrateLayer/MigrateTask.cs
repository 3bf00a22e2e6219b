/*
 * Runs database migration steps for several source levels, each class overriding Execute from
 * MigrateResult and calling matching methods on a fresh DataAccess Installer. Status moves to
 * Executing before the first step and to Success only after the last step returns, while any
 * exception sets Failure. SrvcException is rethrown unchanged; any other exception is traced with
 * the thread id and wrapped in SrvcGeneralException carrying ModuleErrId.MigrateTarget and
 * ApiCode.MigrateTask.Execute. Migrate_from201 and Migrate_from203 run the beginning, data and
 * termination steps in one call, and Migrate_from203 also analyzes update licenses between data
 * and termination; the other classes each run a single step.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MigrateLayer
{
    using DataAccessInstaller = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Installer;

    /// <summary>
    /// [D3.1]MigrateTermination_from200設定クラス
    /// </summary>
    public class MigrateTermination_from200 : MigrateResult
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MigrateTermination_from200()
            : base()
        {
        }

        /// <summary>
        /// 後処理 実行
        /// </summary>
        public override void Execute()
        {
            // Every exception raised below, including one from the Installer constructor or the
            // trace call, reaches one of the two catch blocks, so Status never stays at Executing
            // after a throw.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                // Here Status is set before the Installer is built, whereas the other classes
                // build it first; either order ends in Failure if construction throws.
                Status = MigrateStatus.Executing;
                DataAccessInstaller da = new DataAccessInstaller();

                //--------------------------------
                // データ移行処理（終了処理）
                //--------------------------------
                da.MigrateTermination_from200();

                // Reached only when MigrateTermination_from200 returned without throwing.
                Status = MigrateStatus.Success;
                return;
            }
            catch (SrvcException)
            {
                // The exception is already an SrvcException, so the bare throw passes it on with
                // its original stack trace and only Status is updated.
                Status = MigrateStatus.Failure;
                throw;
            }
            catch (Exception ex)
            {
                // Logs the exception text followed by the managed thread id in brackets, for
                // example "[12]" on thread 12, so entries from parallel threads can be told apart.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                Status = MigrateStatus.Failure;
                // Any exception that is not an SrvcException reaches the caller as
                // SrvcGeneralException tagged with this module and API code, keeping the original
                // message and the exception itself as the inner exception.
                throw new SrvcGeneralException
                    (ModuleErrId.MigrateTarget, ApiCode.MigrateTask.Execute, ex.Message, ex);
            }
        }
    }

    /// <summary>
    /// [D3.1]Migrate再作成設定クラス
    /// </summary>
    public class Migrate_from201 : MigrateResult
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Migrate_from201()
            : base()
        {
        }

        /// <summary>
        /// 移行 実行
        /// </summary>
        public override void Execute()
        {
            // The three Installer calls below share this try, so a throw in any step skips the
            // steps after it; nothing here undoes a step that already ran.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());
                DataAccessInstaller da = new DataAccessInstaller();

                // Status changes only after the Installer is created; a constructor failure still
                // ends in Failure through the catch blocks.
                Status = MigrateStatus.Executing;

                //--------------------------------
                // 移行─前処理─
                //--------------------------------
                da.MigrateBeginning_from201();

                //--------------------------------
                // 移行─データ移行処理─
                //--------------------------------
                da.MigrateData_from201();

                //--------------------------------
                // 移行─後処理─
                //--------------------------------
                da.MigrateTermination_from201();

                // Success requires all three steps, beginning, data and termination, to have
                // returned in that order.
                Status = MigrateStatus.Success;
                return;
            }
            catch (SrvcException)
            {
                Status = MigrateStatus.Failure;
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                Status = MigrateStatus.Failure;
                throw new SrvcGeneralException
                    (ModuleErrId.MigrateTarget, ApiCode.MigrateTask.Execute, ex.Message, ex);
            }
            finally
            {
                // Runs on success and on both failure paths, after Status has been set, so the
                // exit trace is written after the final status.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
            }
        }
    }

    /// <summary>
    /// [D2.0]Migrate引継ぎ前設定クラス
    /// </summary>
    public class MigrateBegin_from110 : MigrateResult
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MigrateBegin_from110()
            : base()
        {
        }

        /// <summary>
        /// 前処理 実行
        /// </summary>
        public override void Execute()
        {
            // Runs only the beginning step for this source level; the data and termination steps
            // are in MigrateData_from110 and MigrateTermination_from110, each setting its own
            // Status.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());
                DataAccessInstaller da = new DataAccessInstaller();

                Status = MigrateStatus.Executing;

                //--------------------------------
                // データ移行処理（前処理）
                //--------------------------------
                da.MigrateBeginning_from110();

                Status = MigrateStatus.Success;
                return;
            }
            catch (SrvcException)
            {
                Status = MigrateStatus.Failure;
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                Status = MigrateStatus.Failure;
                throw new SrvcGeneralException
                    (ModuleErrId.MigrateTarget, ApiCode.MigrateTask.Execute, ex.Message, ex);
            }
        }
    }

    /// <summary>
    /// [D2.0]Migrate引継ぎ時設定クラス
    /// </summary>
    public class MigrateData_from110 : MigrateResult
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MigrateData_from110()
            : base()
        {
        }

        /// <summary>
        /// 移行 実行
        /// </summary>
        public override void Execute()
        {
            // Runs only the data step for this source level; its Installer is a separate instance
            // from the ones created by the beginning and termination classes.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());
                DataAccessInstaller da = new DataAccessInstaller();

                Status = MigrateStatus.Executing;

                //--------------------------------
                // データ移行処理
                //--------------------------------
                da.MigrateData_from110();

                Status = MigrateStatus.Success;
                return;
            }
            catch (SrvcException)
            {
                Status = MigrateStatus.Failure;
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                Status = MigrateStatus.Failure;
                throw new SrvcGeneralException
                    (ModuleErrId.MigrateTarget, ApiCode.MigrateTask.Execute, ex.Message, ex);
            }
        }
    }

    /// <summary>
    /// [D2.0]Migrate引継ぎ後設定クラス
    /// </summary>
    public class MigrateTermination_from110 : MigrateResult
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MigrateTermination_from110()
            : base()
        {
        }

        /// <summary>
        /// 後処理 実行
        /// </summary>
        public override void Execute()
        {
            // Runs only the termination step; with no finally block here, the class writes an
            // entry trace and, on unexpected errors, an error trace.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());
                DataAccessInstaller da = new DataAccessInstaller();

                Status = MigrateStatus.Executing;

                //--------------------------------
                // データ移行処理（終了処理）
                //--------------------------------
                da.MigrateTermination_from110();

                Status = MigrateStatus.Success;
                return;
            }
            catch (SrvcException)
            {
                Status = MigrateStatus.Failure;
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                Status = MigrateStatus.Failure;
                throw new SrvcGeneralException
                    (ModuleErrId.MigrateTarget, ApiCode.MigrateTask.Execute, ex.Message, ex);
            }
        }
    }

    /// <summary>
    /// [D2.0]Migrate再作成設定クラス
    /// </summary>
    public class Migrate_from202 : MigrateResult
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Migrate_from202()
            : base()
        {
        }

        /// <summary>
        /// Migrate 移行 実行
        /// </summary>
        public override void Execute()
        {
            // Unlike Migrate_from201 and Migrate_from203, this class runs only the data step, with
            // no beginning or termination call.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());
                DataAccessInstaller da = new DataAccessInstaller();

                Status = MigrateStatus.Executing;

                //--------------------------------
                // データ移行処理（データ移行時）
                //--------------------------------
                da.MigrateData_from202();

                Status = MigrateStatus.Success;
                return;
            }
            catch (SrvcException)
            {
                Status = MigrateStatus.Failure;
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                Status = MigrateStatus.Failure;
                throw new SrvcGeneralException
                    (ModuleErrId.MigrateTarget, ApiCode.MigrateTask.Execute, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
            }
        }
    }

    /// <summary>
    /// [D3.0]Migrate再作成設定クラス
    /// </summary>
    public class Migrate_from203 : MigrateResult
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Migrate_from203()
            : base()
        {
        }


		/// <summary>
		/// Migrate 移行 実行
		/// </summary>
		public override void Execute()
		{
			// Four steps share this try in a fixed order: beginning, data, license analysis,
			// termination; a throw in any of them skips the rest and ends in Failure.
			try
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());
				DataAccessInstaller da	     = new DataAccessInstaller();

                Status = MigrateStatus.Executing;

                //--------------------------------
                // 移行─前処理─
                //--------------------------------
                da.MigrateBeginning_from203();

                //--------------------------------
                // 移行─データ移行処理─
                //--------------------------------
                da.MigrateData_from203();

                // Runs after MigrateData_from203 and before MigrateTermination_from203; its
                // exceptions are not caught inside the method, so they go through the catch blocks
                // below and are rethrown or wrapped like the Installer's.
                analyzeS1UpdateLicense();

				//--------------------------------
				// 移行─後処理─
				//--------------------------------
				da.MigrateTermination_from203();

			    // Reached only after termination returns, so Success means all four steps
			    // completed.
			    Status = MigrateStatus.Success;
			    return;
			}
			catch (SrvcException)
			{
				Status = MigrateStatus.Failure;
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
				Status = MigrateStatus.Failure;
				throw new SrvcGeneralException
					(ModuleErrId.MigrateTarget, ApiCode.MigrateTask.Execute, ex.Message, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
			}
		}
	
	
        /// <summary>
        /// ｲﾝｽﾄｰﾙ時更新機能結果無しﾗｲｾﾝｽ及び更新ﾗｲｾﾝｽ解析処理
        /// </summary>
        private void analyzeS1UpdateLicense()
        {
            // Reads license rows from the data layer, has the file access layer analyze them, and
            // writes the analyzed list back through this same ApplicationLicense instance.
            DataAccess.BLL.ApplicationLicense applicationLicenseInstance= new DataAccess.BLL.ApplicationLicense();
        
            // A null result skips analysis and update entirely; an empty list is still passed to
            // the analyzer and then to the update.
            List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.ApplicationLicense> s1LicenseData
                = applicationLicenseInstance.MigrateEnumS1UpdateLicenseIds(); 
        
            // 解析開始ﾓｼﾞｭｰﾙ呼出(ﾌｧｲﾙｱｸｾｽ層の呼出し箇所)
            if (s1LicenseData != null)
            {
                // A new FileAccess License object does the analysis; its returned list goes
                // straight to MigrateS1UpdateLicense with no null or count check.
                List<DataAccess.Model.ApplicationLicense> analyzedData
                    = new DeviceApplicationManagement.FileAccess.License().AnalyzeS1UpdateLicense(s1LicenseData);

                // ｲﾝｽﾄｰﾙ時更新機能結果無しﾗｲｾﾝｽ及び更新ﾗｲｾﾝｽ更新処理
                applicationLicenseInstance.MigrateS1UpdateLicense(analyzedData);
            }
        }
    }
}
