// Stand-in for the console's task scheduler: the console runs plug-in task services in its own
// application, whose base folder holds bin/ with the plug-in's assemblies and settings files
// (072 reads bin\ValrotroDam.exe.config and bin\Valrotro.Dam.WorkerProcess.CommInformation.xml from there).
// Create makes that application domain around a bin folder and the scheduler inside it.
using System;
using System.IO;

namespace Selnevel.ManagementConsole.Framework.Scheduler
{
    public static class SchedulerHost
    {
        /// <summary>The plug-in's task service, by type name.</summary>
        public const string DAM_TASK_SERVICE = "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication.CommunicationTaskProcedure, Valrotro.Dam.WorkerProcess";

        /// <summary>The plug-in's system task service (plug-in stop), by type name.</summary>
        public const string DAM_SYSTEM_TASK_SERVICE = "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication.CommunicationSystemTaskProcedure, Valrotro.Dam.WorkerProcess";

        /// <summary>
        /// A scheduler in a new application domain whose base is the parent of i_binDir, with the
        /// settings of i_binDir/TaskSchedulerStandIn.exe.config.
        /// </summary>
        public static TaskScheduler Create(string i_binDir, string i_serviceTypeName, out AppDomain o_domain)
        {
            o_domain = CreateDomain(i_binDir);
            TaskScheduler scheduler = (TaskScheduler)o_domain.CreateInstanceAndUnwrap(
                typeof(TaskScheduler).Assembly.FullName, typeof(TaskScheduler).FullName);
            scheduler.Load(i_serviceTypeName);
            return scheduler;
        }

        /// <summary>The console's application domain around i_binDir (see Create).</summary>
        public static AppDomain CreateDomain(string i_binDir)
        {
            string bin = Path.GetFullPath(i_binDir).TrimEnd(Path.DirectorySeparatorChar);
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = Path.GetDirectoryName(bin) + Path.DirectorySeparatorChar;
            setup.PrivateBinPath = Path.GetFileName(bin);
            setup.ConfigurationFile = Path.Combine(bin, "TaskSchedulerStandIn.exe.config");
            return AppDomain.CreateDomain("TaskScheduler", null, setup);
        }
    }
}
