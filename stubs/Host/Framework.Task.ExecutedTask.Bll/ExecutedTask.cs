// Stand-in for Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll.ExecutedTask of the console (host):
// the console's record of task runs. Here each run is one XML file in the folder named by the
// appSettings key "ExecutedTaskFolder" (relative to the application base), shared by the console's
// processes (scheduler, web part) and the worker that reports back through TaskServiceProxy.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Selnevel.ManagementConsole.StandIn;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;

namespace Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll
{
    public partial class ExecutedTask
    {
        private static readonly object s_lock = new object();

        /// <summary>The run with this id, or null when there is none.</summary>
        public ExecutedTaskInfo Get(int i_executedTaskId)
        {
            string path = PathOf(i_executedTaskId);
            return File.Exists(path) ? Read(path) : null;
        }

        /// <summary>True while a run of the registered task is executing or being terminated.</summary>
        public bool IsExecuting(int i_registeredTaskId)
        {
            foreach (ExecutedTaskInfo info in GetAll())
            {
                if (info.LocalTaskIds.RegisteredTaskId == i_registeredTaskId
                    && (info.Status == ExecutedTaskStatus.Executing || info.Status == ExecutedTaskStatus.Terminating))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Records a new run and gives it the next executed task id.</summary>
        public int Add(ExecutedTaskInfo i_info)
        {
            lock (s_lock)
            {
                int next = 1;
                foreach (ExecutedTaskInfo info in GetAll())
                {
                    next = Math.Max(next, info.LocalTaskIds.ExecutedTaskId + 1);
                }
                i_info.LocalTaskIds.ExecutedTaskId = next;
                if (i_info.ClientTaskIds.ExecutedTaskId == 0)
                {
                    i_info.ClientTaskIds.ExecutedTaskId = next;
                    i_info.ClientTaskIds.RegisteredTaskId = i_info.LocalTaskIds.RegisteredTaskId;
                }
                Update(i_info);
                return next;
            }
        }

        /// <summary>Stores the run's current state.</summary>
        public void Update(ExecutedTaskInfo i_info)
        {
            string path = PathOf(i_info.LocalTaskIds.ExecutedTaskId);
            StoreFile.Replace(path, temp =>
            {
                using (FileStream fs = new FileStream(temp, FileMode.Create, FileAccess.Write))
                {
                    new XmlSerializer(typeof(ExecutedTaskInfo)).Serialize(fs, i_info);
                }
            });
        }

        /// <summary>Every recorded run.</summary>
        public List<ExecutedTaskInfo> GetAll()
        {
            List<ExecutedTaskInfo> list = new List<ExecutedTaskInfo>();
            foreach (string path in Directory.GetFiles(Folder(), "*.xml"))
            {
                list.Add(Read(path));
            }
            return list;
        }

        private static ExecutedTaskInfo Read(string i_path)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    using (FileStream fs = new FileStream(i_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    {
                        return (ExecutedTaskInfo)new XmlSerializer(typeof(ExecutedTaskInfo)).Deserialize(fs);
                    }
                }
                catch (Exception) when (attempt < 5)
                {
                    Thread.Sleep(50);
                }
            }
        }

        private static string PathOf(int i_executedTaskId)
        {
            return Path.Combine(Folder(), i_executedTaskId.ToString() + ".xml");
        }

        private static string Folder()
        {
            string folder = ConfigurationManager.AppSettings["ExecutedTaskFolder"];
            if (string.IsNullOrEmpty(folder))
            {
                throw new ConfigurationErrorsException("appSettings key ExecutedTaskFolder is not set.");
            }
            folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
