/*
 * Runs the plugin's version migration on a background thread and publishes its progress. Execute
 * saves a completion callback and starts ThreadProc. ThreadProc builds an ordered list of
 * MigrateResult steps from the installed plugin version and status, then runs them one after
 * another. A System.Threading.Timer calls ProgressUpdateTimeout every ten seconds, which turns the
 * steps' Status values into a percentage in MigrateIndicator.Indicator under the plugin name; the
 * worker writes the start, finish and error values itself. Both threads share the timer field and
 * clear it under m_TimerLock, and the callback is invoked when the worker ends, whether the
 * migration succeeded or failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using System.Threading;
using Selnevel.ManagementConsole.Framework.Migration.MigrateIndicator.Bll;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MigrateLayer{
	/// <summary>
	/// Holds a single constant; the private constructor keeps the class from being instantiated.
	/// </summary>
	internal class ClassId{
		private ClassId(){
		}
		public static readonly uint MigrateTask = 0x00008000;
	}

    /// <summary>
    /// Each call to Execute starts a new worker thread that overwrites m_cb, m_MigItem and
    /// m_TimerObj. The worker thread writes these fields and the timer callback reads them.
    /// </summary>
    public class Migrate
    {
        /// <summary>
        /// Indicator values: 0 before any step succeeds, 100 when every step has run, and -1 as an
        /// error mark outside that range.
        /// </summary>
        private static readonly int PROGRESS_START = 0;
        private static readonly int PROGRESS_FINISH = 100;
        private static readonly int PROGRESS_ERROR = -1;
        /// <summary>
        /// Timer period in milliseconds, so progress is refreshed every 10 seconds.
        /// </summary>
        private static readonly int INTERVAL_PROGRESSUPDATE = 10 * 1000;

        /// <summary>
        /// Completion callback saved by Execute and invoked with null from ThreadProc's finally
        /// block.
        /// </summary>
        private AsyncCallback m_cb;
        /// <summary>
        /// Progress timer; the worker creates it, and either thread disposes it and sets it to null
        /// under m_TimerLock.
        /// </summary>
        private Timer m_TimerObj;
        /// <summary>
        /// Ordered steps built by createMigrateItem; the worker runs them and the timer reads their
        /// Status.
        /// </summary>
        private List<MigrateResult> m_MigItem;
        private PluginVersion m_pluginVersion;
        /// <summary>
        /// Static, so every Migrate instance shares this one lock for disposing its timer.
        /// </summary>
        private static object m_TimerLock = new object();

        /// <summary>
        /// Stores the plugin version whose Version and Status decide which steps createMigrateItem
        /// adds. TraceStart is called with the Migrate type and the worker-process info XML path
        /// before the first trace line is written.
        /// </summary>
        public Migrate(PluginVersion i_pluginVersion)
        {
            //---------- << IN FUNC >> TRACE ----------/
            SrvcTrace.TraceStart(typeof(Migrate), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());
            m_pluginVersion = i_pluginVersion;
            //---------- << OUT FUNC >> TRACE ----------/
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Returns as soon as the worker thread is started, so the outcome is reported only through
        /// the indicator and the callback. The reserve argument is not read. An error while
        /// starting the thread is traced and not rethrown, and in that case the callback is not
        /// invoked.
        /// </summary>
        public void Execute(AsyncCallback callback, Object reserve)
        {
            try
            {
                //---------- << IN FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());
                //CMCPDATE||YYYY/MM/DD||Do migrate update||CONVERSION||
                m_cb = callback;

                // migrate thread start
                Thread thread = new Thread(new ThreadStart(ThreadProc));
                // Background, so this thread does not keep the process running.
                thread.IsBackground = true;
                thread.Start();
            }
            catch (Exception e)
            {
                //---------- << ERROR TRACE >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
            }
            finally
            {
                //---------- << OUT FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Runs the steps in list order on the worker thread. A step that throws ends the loop, so
        /// later steps do not run. The indicator is then set to -1, and the callback still fires
        /// from finally.
        /// </summary>
        private void ThreadProc()
        {
            try
            {
                //---------- << IN FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());

                // create migrate info
                m_MigItem = createMigrateItem();

                // generate timerof progress
                MigrateIndicator.Indicator[Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Tool.getPluginName()] = PROGRESS_START;
                // A due time of 0 makes the first progress check run at once. m_MigItem has to be
                // assigned before this line because the callback iterates it.
                m_TimerObj = new Timer(new TimerCallback(ProgressUpdateTimeout), null, 0, INTERVAL_PROGRESSUPDATE);

                // execute migrate
                foreach (MigrateResult item in m_MigItem)
                {
                    // Each step sets its own Status, which the timer thread reads while this loop
                    // is still running.
                    item.Execute();
                }

                // The finally block disposes the timer right after this, so the final 100 is
                // written here and not left to the timer.
                MigrateIndicator.Indicator[Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Tool.getPluginName()] = PROGRESS_FINISH;
                
            }
            catch (SrvcMigrateException e)
            {
                // Runs the Installer error routine that matches the version carried by the
                // exception, before the indicator is set to the error value.
                execErrorProcess(e.ExecuteMigrateVersion);
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                MigrateIndicator.Indicator[Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Tool.getPluginName()] = PROGRESS_ERROR;
            }
            catch (Exception e)
            {
                //---------- << ERROR TRACE >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                MigrateIndicator.Indicator[Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Tool.getPluginName()] = PROGRESS_ERROR;
            }
            finally
            {
                //---------- << OUT FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());

                // finish timer of progressupdate
                lock (m_TimerLock)
                {
                    // Null when createMigrateItem threw before the timer was created, or when
                    // ProgressUpdateTimeout already disposed it.
                    if (m_TimerObj != null)
                    {
                        m_TimerObj.Dispose();
                    }
                    m_TimerObj = null;
                }

                // Called whether the migration succeeded or failed; the argument is always null.
                m_cb(null);
            }
        }

        /// <summary>
        /// Timer callback, running on a thread-pool thread. It counts the steps whose Status is
        /// Success. The first step found in Failure stops the timer, and the method returns without
        /// writing the indicator. Steps that are neither Success nor Failure are skipped, so they
        /// only lower the percentage.
        /// </summary>
        private void ProgressUpdateTimeout(object obj)
        {
            try
            {
                //---------- << IN FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());

                int migSuccCount = 0;
                // determine whether each migrate is finish
                foreach (MigrateResult item in m_MigItem)
                {
                    if (item.Status == MigrateStatus.Success)
                    {
                        migSuccCount++;
                        continue;
                    }
                    else if (item.Status == MigrateStatus.Failure)
                    {
                        // finish timer of progressupdate
                        lock (m_TimerLock)
                        {
                            if (m_TimerObj != null)
                            {
                                m_TimerObj.Dispose();
                            }
                            m_TimerObj = null;
                        }
                        return;
                    }
                }
                
                // progress update
                if (migSuccCount != 0)
                {
                    // Share of finished steps, truncated by the cast: 3 of 7 gives 42.857...,
                    // which is written as 42. Count is at least 1 because createMigrateItem always
                    // appends Migrate_from203, so this never divides by zero.
                    double progress = ((double)migSuccCount / m_MigItem.Count) * 100;
                    MigrateIndicator.Indicator[Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Tool.getPluginName()] = (int)progress;
                }
                else
                {
                    MigrateIndicator.Indicator[Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Tool.getPluginName()] = PROGRESS_START;
                }


                // finish progress update
                if (migSuccCount == m_MigItem.Count )
                {
                    // finish timer of progressupdate
                    lock (m_TimerLock)
                    {
                        // Every step counted as Success, so the timer stops itself. A timer may
                        // dispose itself inside its own callback, and the null check covers the
                        // case where the worker disposed it first.
                        if (m_TimerObj != null)
                        {
                            m_TimerObj.Dispose();
                        }
                        m_TimerObj = null;
                    }
                }

            }
            // because of init, nothing is done (SrvcException)
            catch (SrvcException)
            {
                // A SrvcException ends this tick without the error trace that other exceptions
                // get; the timer keeps running.
                return;
            }
            catch (Exception e)
            {
                //---------- << ERROR TRACE >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
            }
            finally
            {
                //---------- << OUT FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Builds the step list from m_pluginVersion. The blocks are independent ifs, so one
        /// version can collect several groups. The list order is the order in which ThreadProc runs
        /// them: the Begin/Data/Task/Termination group, the _from110 group, MigrateAnalyzeApp, the
        /// _from200 group with MigrateAnalyzeLic, Migrate_from201, Migrate_from202, and finally
        /// Migrate_from203, which is always appended.
        /// </summary>
        private  List<MigrateResult> createMigrateItem()
        {
            List<MigrateResult> result = new List<MigrateResult>();
            try
            {
                //---------- << IN FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());

                //Version1.00
                if (m_pluginVersion.Version == Definition.INSTALL_VERSION_V100)
                {
                    // Begin, Data, Task, Termination is the run order within this group.
                    result.Add(new MigrateBegin());
                    result.Add(new MigrateData());
                    result.Add(new MigrateTask());
                    result.Add(new MigrateTermination());
                }
                //Version1.10 (pluginStatus=uninstall or pluginStatus=upgrade)
                else if (m_pluginVersion.Version == Definition.INSTALL_VERSION_V110
                       && m_pluginVersion.Status != PluginStatus.Install
                   && m_pluginVersion.Status == PluginStatus.Migration)
                {
                    // Taken together, the two status tests let INSTALL_VERSION_V110 into this
                    // group only when Status is Migration.
                    result.Add(new MigrateBegin());
                    result.Add(new MigrateData());
                    result.Add(new MigrateTask());
                    result.Add(new MigrateTermination());
                }

                //Version1.10(on Emb), Version2.0.0
                if (m_pluginVersion.Version < Definition.INSTALL_VERSION_V200
                    || (m_pluginVersion.Version == Definition.INSTALL_VERSION_V200
                        && m_pluginVersion.Status == PluginStatus.Migration))
                {
                    // Added for any version below INSTALL_VERSION_V200, and for that exact version
                    // only while Status is Migration. The later blocks follow the same pattern,
                    // each with its own bound.
                    result.Add(new MigrateBegin_from110());
                    result.Add(new MigrateData_from110());
                    result.Add(new MigrateTermination_from110());
                }
                //Version1.00,Version1.10(on Emb), Version2.0.0
                if (m_pluginVersion.Version == Definition.INSTALL_VERSION_V100
                    || (m_pluginVersion.Version == Definition.INSTALL_VERSION_V110 && m_pluginVersion.Status != PluginStatus.Install)
                    || (m_pluginVersion.Version == Definition.INSTALL_VERSION_V200
                        && m_pluginVersion.Status == PluginStatus.Migration))
                {
                    // Unlike the first group, the INSTALL_VERSION_V110 test here only excludes
                    // Install, so any other non-Install status still gets this step.
                    result.Add(new MigrateAnalyzeApp());
                } 
                //Version2.0.0, Version2.0.1(on Emb)
                if (m_pluginVersion.Version < Definition.INSTALL_VERSION_V201
                    || (m_pluginVersion.Version == Definition.INSTALL_VERSION_V201
                        && m_pluginVersion.Status == PluginStatus.Migration))
                {
                    result.Add(new MigrateBegin_from200());
                    result.Add(new MigrateData_from200());
                    result.Add(new MigrateTermination_from200());
                    result.Add(new MigrateAnalyzeLic());
                }
                //Version2.0.0, Version2.0.1(on Emb), Version2.0.2(CAD use)
                if (m_pluginVersion.Version < Definition.INSTALL_VERSION_V202
                    || (m_pluginVersion.Version == Definition.INSTALL_VERSION_V202
                        && m_pluginVersion.Status == PluginStatus.Migration))
                {
                    result.Add(new Migrate_from201());
                }
                //Version2.0.0(on Emb), Version2.0.1, Version2.0.2(on Emb), Version2.0.3
                if (m_pluginVersion.Version < Definition.INSTALL_VERSION_V203
                    || (m_pluginVersion.Version == Definition.INSTALL_VERSION_V203
                        && m_pluginVersion.Status == PluginStatus.Migration))
                {
                    result.Add(new Migrate_from202());
                }

                //Version2.0.3
                result.Add(new Migrate_from203());
            }
            catch (Exception)
            {
                // Rethrown unchanged, so ThreadProc's general handler traces it and sets the error
                // value. At that point the timer has not been created yet.
                throw;
            }
            finally
            {
                //---------- << OUT FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
            }

            return result;
        }

        /// <summary>
        /// Picks the Installer error routine for the version carried by the exception. A value that
        /// matches none of the six branches does nothing. Failures here are traced and swallowed,
        /// so ThreadProc still goes on to set -1 and call the callback.
        /// </summary>
        private void execErrorProcess(ExecuteMigrateVersion i_version)
        {
            try
            {
                //---------- << IN FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());

                Installer installer = new Installer();

                if(ExecuteMigrateVersion.Version100.Equals(i_version))
                {
                    installer.MigrateErrorProcess();
                }
                else if (ExecuteMigrateVersion.v110.Equals(i_version))
                {
                    installer.MigrateErrorProcess_from110();
                }
                else if (ExecuteMigrateVersion.v200.Equals(i_version))
                {
                    installer.MigrateErrorProcess_from200();
                }
                else if (ExecuteMigrateVersion.v201.Equals(i_version))
                {
                    installer.MigrateErrorProcess_from201();
                }
                else if (ExecuteMigrateVersion.v202.Equals(i_version))
                {
                    installer.MigrateErrorProcess_from202();
                }
                else if (ExecuteMigrateVersion.v203.Equals(i_version))
                {
                    installer.MigrateErrorProcess_from203();
                }
            }
            catch (Exception e)
            {
                //---------- << ERROR TRACE >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
            }
            finally
            {
                //---------- << OUT FUNC >> TRACE ----------/
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
            }
        }
    }
}
