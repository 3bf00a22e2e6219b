// Stand-in for the console's task scheduler: the runner. Without arguments it asks the plug-in's task service
// about running runs (keep-alive) and hands it the due runs every few seconds until stopped;
//   --once            asks about running runs and hands due runs over once, then exits
//   --terminate <id>  asks the task service to stop the run <id>
//   --stop-plugin     runs the plug-in's system task "terminate" (the worker process is shut down)
//   --clean-logs      the console's log clean-up: runs each plug-in's registered log cleaning (LogCleaner)
//   --delete-devices <id,...>  the console's device deletion: the devices leave its device data and the
//                     plug-in is notified over SOAP (DeviceDeletion)
using System;
using System.IO;
using System.Threading;
using Selnevel.ManagementConsole.Framework.SystemLog.Bll;

namespace Selnevel.ManagementConsole.Framework.Scheduler
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            AppDomain domain;
            if (args.Length == 1 && args[0] == "--clean-logs")
            {
                SchedulerHost.CreateDomain(bin).DoCallBack(CleanLogs);
                return 0;
            }
            if (args.Length == 2 && args[0] == "--delete-devices")
            {
                DeviceDeletion deletion = (DeviceDeletion)SchedulerHost.CreateDomain(bin).CreateInstanceAndUnwrap(typeof(DeviceDeletion).Assembly.FullName, typeof(DeviceDeletion).FullName);
                Console.WriteLine(deletion.Delete(Array.ConvertAll(args[1].Split(','), long.Parse)));
                return 0;
            }
            if (args.Length == 1 && args[0] == "--stop-plugin")
            {
                TaskScheduler system = SchedulerHost.Create(bin, SchedulerHost.DAM_SYSTEM_TASK_SERVICE, out domain);
                Console.WriteLine(system.TerminateSystemTask());
                return 0;
            }
            TaskScheduler scheduler = SchedulerHost.Create(bin, SchedulerHost.DAM_TASK_SERVICE, out domain);
            if (args.Length == 2 && args[0] == "--terminate")
            {
                Console.WriteLine(scheduler.Terminate(int.Parse(args[1])));
                return 0;
            }
            do
            {
                // Keep-alive first: a run just handed over is asked about in the next round, once the worker has taken it up.
                scheduler.KeepAlive();
                foreach (int id in scheduler.RunDue())
                {
                    Console.WriteLine("run {0}: {1}", id, scheduler.GetStatus(id));
                }
                if (args.Length == 1 && args[0] == "--once") break;
                Thread.Sleep(5000);
            } while (true);
            return 0;
        }

        private static void CleanLogs()
        {
            foreach (string cleaned in new LogCleaner().CleanUp())
            {
                Console.WriteLine("cleaned {0}", cleaned);
            }
        }
    }
}
