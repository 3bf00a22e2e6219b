// Stand-in for the console's registered task BLL (Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll.RegisteredTask):
// the console's record of registered tasks. Each task is one XML file in the folder named by the
// appSettings key "RegisteredTaskFolder" (relative to the application base; default RegisteredTasks).
using System;
using System.Configuration;
using System.IO;
using System.Xml.Serialization;
using Selnevel.ManagementConsole.StandIn;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model;

namespace Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll
{
    public partial class RegisteredTask
    {
        private static readonly object s_lock = new object();

        /// <summary>The task with this id, or null when there is none.</summary>
        public RegisteredTaskInfo Get(int i_taskId)
        {
            string path = PathOf(i_taskId);
            if (!File.Exists(path))
            {
                return null;
            }
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return (RegisteredTaskInfo)new XmlSerializer(typeof(RegisteredTaskInfo)).Deserialize(fs);
            }
        }

        /// <summary>Registers a new task and gives it the next task id.</summary>
        public int Add(RegisteredTaskInfo i_info)
        {
            lock (s_lock)
            {
                int next = 1;
                foreach (string path in Directory.GetFiles(Folder(), "*.xml"))
                {
                    int id;
                    if (int.TryParse(Path.GetFileNameWithoutExtension(path), out id))
                    {
                        next = Math.Max(next, id + 1);
                    }
                }
                i_info.TaskId = next;
                Update(i_info);
                return next;
            }
        }

        /// <summary>Stores the task's current settings.</summary>
        public void Update(RegisteredTaskInfo i_info)
        {
            string path = PathOf(i_info.TaskId);
            StoreFile.Replace(path, temp =>
            {
                using (FileStream fs = new FileStream(temp, FileMode.Create, FileAccess.Write))
                {
                    new XmlSerializer(typeof(RegisteredTaskInfo)).Serialize(fs, i_info);
                }
            });
        }

        /// <summary>Removes the task; a missing task is no error.</summary>
        public void Delete(int i_taskId)
        {
            string path = PathOf(i_taskId);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        private static string Folder()
        {
            string folder = ConfigurationManager.AppSettings["RegisteredTaskFolder"];
            folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrEmpty(folder) ? "RegisteredTasks" : folder);
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static string PathOf(int i_taskId)
        {
            return Path.Combine(Folder(), i_taskId.ToString(System.Globalization.CultureInfo.InvariantCulture) + ".xml");
        }
    }
}
