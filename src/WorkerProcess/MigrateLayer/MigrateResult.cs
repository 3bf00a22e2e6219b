/*
 * Defines migration steps that Migrate runs in list order. Each step derives from MigrateResult
 * and reports only through its Status property, which the worker thread writes and the progress
 * timer reads. Steps such as MigrateTask set Executing, call one Installer method and set Success.
 * On an error they set Failure and throw, which stops the run and the timer. The two analyze steps
 * instead query application and license data, catch every exception and end in Success, so they
 * never stop the run.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MigrateLayer
{
    /// <summary>
    /// Migration information
    /// </summary>
    public class MigrateResult
	{
        /// <summary>
        /// Backing field for Status; it holds the enum's default value until a step's Execute first
        /// sets it.
        /// </summary>
        private MigrateStatus m_status;

        /// <summary>
        /// constructor
        /// </summary>
        public MigrateResult()
        {
        }

        /// <summary>
        /// execute migrate
        /// </summary>
        public virtual void Execute()
        {
        }

        /// <summary>
        /// Written by Execute on the worker thread and read by ProgressUpdateTimeout on the timer
        /// thread. Only Success and Failure change what the timer does.
        /// </summary>
        public MigrateStatus Status
        {
            get
            {
                return m_status;
            }
            set
            {
                m_status = value;
            }
        }
	}

    //################ migration process v1.00 -> v2.00 ################
    #region [v1.00 -> v2.00]

    /// <summary>
    /// migration of task
    /// </summary>
    public class MigrateTask : MigrateResult
    {
        public MigrateTask()
        {
        }
        /// <summary>
        /// Status goes to Executing, then to Success once Installer.MigrateTask returns. On any
        /// exception it becomes Failure before the throw, so the timer stops at this step.
        /// </summary>
        public override void Execute()
        {
            try
            {
                //---------- << IN FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());

                // Executing is neither Success nor Failure, so the timer does not count this step
                // while it runs.
                Status = MigrateStatus.Executing;

                // Initialize of class
                new Installer().MigrateTask();

                Status = MigrateStatus.Success;
            }
            catch (SrvcException e)
            {
                // Rethrown as it is, keeping its type for ThreadProc's handlers.
                Status = MigrateStatus.Failure;
                throw;
            }
            catch (Exception e)
            {
                //---------- << ERROR TRACE >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                //CMCPDATE||YYYY/MM/DD||execute error capture//
                Status = MigrateStatus.Failure;
                // Other exceptions are wrapped with their message and the original as inner
                // exception. Every Installer-backed step in this file uses the same module id and
                // ApiCode.MigrateTask.Execute.
                throw new SrvcGeneralException(ModuleErrId.MigrateTarget, ApiCode.MigrateTask.Execute, e.Message, e);
            }
        }
    }

    /// <summary>
    /// migration of termination
    /// </summary>
    public class MigrateTermination : MigrateResult
    {
        public MigrateTermination()
        {
        }
        /// <summary>
        /// Same pattern as MigrateTask, calling Installer.MigrateTermination; it runs last in the
        /// Begin/Data/Task/Termination group.
        /// </summary>
        public override void Execute()
        {
            try
            {
                //---------- << IN FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());

                Status = MigrateStatus.Executing;

                new Installer().MigrateTermination();

                Status = MigrateStatus.Success;
            }
            catch (SrvcException e)
            {
                Status = MigrateStatus.Failure;
                throw;
            }
            catch (Exception e)
            {
                //---------- << ERROR TRACE >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                //CMCPDATE||YYYY/MM/DD||execute error capture//
                Status = MigrateStatus.Failure;
                throw new SrvcGeneralException(ModuleErrId.MigrateTarget, ApiCode.MigrateTask.Execute, e.Message, e);
            }
        }
    }

    /// <summary>
    /// Version100 => Version110 migration of data
    /// </summary>
    public class MigrateData : MigrateResult
    {
        public MigrateData()
        {
        }
        /// <summary>
        /// Same pattern, calling Installer.MigrateData; in the list it runs after MigrateBegin and
        /// before MigrateTask.
        /// </summary>
        public override void Execute()
        {
            try
            {
                //---------- << IN FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());

                Status = MigrateStatus.Executing;

                new Installer().MigrateData();

                Status = MigrateStatus.Success;
            }
            catch (SrvcException e)
            {
                Status = MigrateStatus.Failure;
                throw;
            }
            catch (Exception e)
            {
                //---------- << ERROR TRACE >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                //CMCPDATE||YYYY/MM/DD||execute error capture//
                Status = MigrateStatus.Failure;
                throw new SrvcGeneralException(ModuleErrId.MigrateTarget, ApiCode.MigrateTask.Execute, e.Message, e);
            }
        }
    }

    /// <summary>
    /// Version100 => Migration of begin Ver.1.00 only
    /// </summary>
    public class MigrateBegin : MigrateResult
    {
        public MigrateBegin(){}
        /// <summary>
        /// Same pattern, calling Installer.MigrateBeginning. It is first in its group, so a failure
        /// here stops the run before any data step.
        /// </summary>
        public override void Execute()
        {
            try
            {
                //---------- << IN FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());

                Status = MigrateStatus.Executing;

                // Initialize of class
                new Installer().MigrateBeginning();

                Status = MigrateStatus.Success;
            }
            catch (SrvcException e)
            {
                Status = MigrateStatus.Failure;
                throw;
            }
            catch (Exception e)
            {
                //---------- << ERROR TRACE >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                Status = MigrateStatus.Failure;
                throw new SrvcGeneralException(ModuleErrId.MigrateTarget, ApiCode.MigrateTask.Execute, e.Message, e);
            }
        }
    }

    #endregion

    //################ migration process v2.0.0 -> v2.0.1 ################
    #region [v2.0.0 -> v2.0.1]

    /// <summary>
    /// Ver.2.0.0 => Ver2.0.1 migration of begin
    /// </summary>
    public class MigrateBegin_from200 : MigrateResult
    {
        public MigrateBegin_from200() { }
        /// <summary>
        /// Calls Installer.MigrateBeginning_from200 with the same status and error handling. It
        /// opens the _from200 group, which continues with MigrateData_from200 and
        /// MigrateTermination_from200 and ends with MigrateAnalyzeLic.
        /// </summary>
        public override void Execute()
        {
            try
            {
                //---------- << IN FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());
                //Status Execute
                Status = MigrateStatus.Executing;
                // Initialize of class
                new Installer().MigrateBeginning_from200();
                Status = MigrateStatus.Success;
            }
            catch (SrvcException e)
            {
                Status = MigrateStatus.Failure;
                throw;
            }
            catch (Exception e)
            {
                //---------- << ERROR TRACE >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                Status = MigrateStatus.Failure;
                throw new SrvcGeneralException(ModuleErrId.MigrateTarget, ApiCode.MigrateTask.Execute, e.Message, e);
            }
        }
    }

    /// <summary>
    /// migration of data
    /// </summary>
    public class MigrateData_from200 : MigrateResult
    {
        public MigrateData_from200()
        {
        }
        /// <summary>
        /// Calls Installer.MigrateData_from200 with the same pattern; it runs between
        /// MigrateBegin_from200 and MigrateTermination_from200.
        /// </summary>
        public override void Execute()
        {
            try
            {
                //---------- << IN FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());

                Status = MigrateStatus.Executing;

                new Installer().MigrateData_from200();

                Status = MigrateStatus.Success;
            }
            catch (SrvcException e)
            {
                Status = MigrateStatus.Failure;
                throw;
            }
            catch (Exception e)
            {
                //---------- << ERROR TRACE >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                //CMCPDATE||YYYY/MM/DD||execute error capture//
                Status = MigrateStatus.Failure;
                throw new SrvcGeneralException(ModuleErrId.MigrateTarget, ApiCode.MigrateTask.Execute, e.Message, e);
            }
        }
    }
    #endregion

    //################ migration process v2.0.1 -> v2.0.2 ################
    #region [v2.0.1 -> v2.0.2]

    /// <summary>
    /// analyze eula of archive application
    /// </summary>
    internal class MigrateAnalyzeApp : MigrateResult
    {
        public MigrateAnalyzeApp() { }
        /// <summary>
        /// Collects the archive applications for which AnalyzeIncludeEula returns true and saves
        /// that subset with one SetApplication call.
        /// </summary>
        public override void Execute()
        {
            try
            {
                //---------- << IN FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());
                //CMCPDATE||YYYY/MM/DD||Set status to executing//
                Status = MigrateStatus.Executing;

                ApplicationLicense appBLL = new ApplicationLicense();

                // acquire archive application
                ApplicationFilter appFilter = new ApplicationFilter();
                // Limits EnumApplication to archived entries.
                appFilter.IsArchive = true;
                List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> appInfoList = appBLL.EnumApplication(appFilter);

                // A null result skips the work; the step still ends in Success.
                if (appInfoList != null)
                {
                    List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> migrateList = new List<DataAccess.Model.Application>();
                    Application appFileAccess = new Application();

                    // analyze whether eula file exist or not
                    foreach (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application appInfo in appInfoList)
                    {
                        if (appFileAccess.AnalyzeIncludeEula(appInfo))
                        {
                            migrateList.Add(appInfo);
                        }
                    }

                    // set archive of checked applications
                    if (migrateList.Count != 0)
                    {
                        // Skipped when nothing matched, so SetApplication never receives an empty
                        // list from here.
                        appBLL.SetApplication(migrateList);
                    }
                }
            }
            catch (Exception e)
            {
                //---------- << ERROR TRACE >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
            finally
            {
                // Set in finally, so the step reports Success even after a caught exception.
                // Errors here are only traced and never stop the run or the timer.
                Status = MigrateStatus.Success;
            }
        }

    }
    #endregion

    //################ migration process v2.0.1 -> v2.0.2 ################
    #region [v2.0.2 -> v2.0.3]

    internal class MigrateAnalyzeLic : MigrateResult
    {
        public MigrateAnalyzeLic() { }
        /// <summary>
        /// Reads the application licenses, passes the list to AnalyzeLicenseEncryptType, then
        /// writes the result back with MigerateUpdateAppLicense.
        /// </summary>
        public override void Execute()
        {
            try
            {
                //---------- << IN FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());
                //CMCPDATE||YYYY/MM/DD||Set status to executing//
                Status = MigrateStatus.Executing;

                ApplicationLicense appBLL = new ApplicationLicense();

                List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.ApplicationLicense> migrateList = appBLL.EnumApplicationLicense(new List<string>());

                if (migrateList != null)
                {
                    License appLicenseFileAccess = new License();
                    // Passed by ref, so the call may replace the list; the update below uses
                    // whatever list is left in migrateList.
                    appLicenseFileAccess.AnalyzeLicenseEncryptType(ref migrateList);

                    appBLL.MigerateUpdateAppLicense(migrateList);
                }
            }
            catch (Exception e)
            {
                //---------- << ERROR TRACE >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
            finally
            {
                // As in MigrateAnalyzeApp, Success is set in finally, so a failed license analysis
                // does not fail the migration or stop the progress timer.
                Status = MigrateStatus.Success;
            }
        }
    }

    #endregion
}
