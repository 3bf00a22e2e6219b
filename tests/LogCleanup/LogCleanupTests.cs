/*
 * Runs the log-cleanup command as a separate Mono process and checks that it deletes the task log
 * of a run the console no longer keeps, while it leaves the task log of a kept run in place. The
 * console's side lives in an application domain built by SchedulerHost.CreateDomain on the
 * worker's bin directory, and the test calls ConsoleLogs across the domain boundary. The steps go
 * in this order: register the cleaner, record two runs, delete one run's record file, run the
 * command, then query both task logs.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using Selnevel.ManagementConsole.Framework.Scheduler;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Xunit;
using TaskLog = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TaskLog;
using TaskLogBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.TaskLog;
using TaskLogDevice = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TaskLogDevice;

namespace Valrotro.Dam.Tests.LogCleanup
{
    public class LogCleanupTests
    {
        [Fact]
        public void CleanLogs_DeletesTheTaskLogsOfRunsTheConsoleNoLongerKeeps()
        {
            // The finally block unloads this domain even when an assertion fails.
            AppDomain domain = SchedulerHost.CreateDomain(Worker.Worker.BinDir);
            try
            {
                // ConsoleLogs is loaded from its assembly path inside the new domain, so the cast
                // object is a proxy and each call on it runs there, against that domain's
                // settings.
                ConsoleLogs console = (ConsoleLogs)domain.CreateInstanceFromAndUnwrap(typeof(ConsoleLogs).Assembly.Location, typeof(ConsoleLogs).FullName);
                // Registration comes before the command because its output is expected to name
                // TaskLog's CleanUp.
                console.SetUpPlugin();
                // The earlier run is removed, so that no later run gets its id again.
                int removed = console.RunWithTaskLog();
                int kept = console.RunWithTaskLog();
                // This deletes only the run's record file, so the task log of the removed run
                // stays until the command cleans it.
                console.RemoveRun(removed);

                // The executable path is quoted so that it stays one argument if the bin directory
                // contains spaces.
                ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(Worker.Worker.BinDir, "TaskSchedulerStandIn.exe") + "\" --clean-logs");
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                info.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (Process command = Process.Start(info))
                {
                    // Standard output is read to the end before waiting, so a full pipe cannot
                    // stall the process, and the process then has 60 seconds to exit.
                    string output = command.StandardOutput.ReadToEnd();
                    Assert.True(command.WaitForExit(60000));
                    Assert.Equal(0, command.ExitCode);
                    Assert.Contains("cleaned Device Application Management: " + typeof(TaskLogBll).FullName + ".CleanUp", output);
                }

                Assert.True(console.HasTaskLog(kept));
                Assert.False(console.HasTaskLog(removed));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }

    /// <summary>The console's side, in its application domain (settings of bin/TaskSchedulerStandIn.exe.config).</summary>
    public class ConsoleLogs : MarshalByRefObject
    {
        /// <summary>What the set-up page (036 DamInitializeSettingPage) registers with the console.</summary>
        public void SetUpPlugin()
        {
            new PluginControl().RegistLogCreaner();
        }

        /// <summary>A finished run in the console's records and its task log (one device); returns the run's id.</summary>
        public int RunWithTaskLog()
        {
            ExecutedTaskInfo run = new ExecutedTaskInfo();
            run.Status = ExecutedTaskStatus.Success;
            run.StartTime = DateTime.Now;
            // The id that Add returns becomes the TaskLogID, which ties the task log to this run.
            int id = new ExecutedTask().Add(run);
            TaskLog log = new TaskLog();
            log.TaskLogID = id;
            log.Type = TaskType.StartApp;
            log.TaskLogDeviceList.Add(new TaskLogDevice { DeviceId = 7, Result = DeviceResultType.StartApplication });
            new TaskLogBll().Set(log);
            return id;
        }

        /// <summary>The console no longer keeps the run (its record is gone from the executed-task folder).</summary>
        public void RemoveRun(int i_id)
        {
            // The path is the domain's base directory, then the configured ExecutedTaskFolder,
            // then "<id>.xml"; for example, id 12 gives ExecutedTaskFolder/12.xml.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ExecutedTaskFolder"], i_id + ".xml"));
        }

        public bool HasTaskLog(int i_id)
        {
            // A null from Get means no task log is stored for that id.
            return new TaskLogBll().Get(i_id) != null;
        }
    }
}
