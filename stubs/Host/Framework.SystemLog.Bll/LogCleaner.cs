// Stand-in for the console's log cleaner registry (Selnevel.ManagementConsole.Framework.SystemLog.Bll.LogCleaner):
// a plug-in registers the method that cleans its logs (assembly-qualified type name and method name), for the
// console to call when it cleans its own logs. Here each registration is one tab-separated line (plug-in, type,
// method) in the file named by the appSettings key "LogCleanerFile" (relative to the application base;
// LogCleaners.txt when the key is not set); a plug-in registered again replaces its line. When the console
// cleans its logs (CleanUp) it calls each registered method, as registered.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace Selnevel.ManagementConsole.Framework.SystemLog.Bll
{
    public partial class LogCleaner
    {
        private static readonly object s_lock = new object();

        public void Regist(string i_pluginName, string i_typeName, string i_methodName)
        {
            if (string.IsNullOrEmpty(i_pluginName)) throw new ArgumentNullException("i_pluginName");
            if (string.IsNullOrEmpty(i_typeName)) throw new ArgumentNullException("i_typeName");
            if (string.IsNullOrEmpty(i_methodName)) throw new ArgumentNullException("i_methodName");

            string file = RegistrationFile();
            lock (s_lock)
            {
                List<string> lines = new List<string>();
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        if (!line.StartsWith(i_pluginName + "\t", StringComparison.Ordinal))
                        {
                            lines.Add(line);
                        }
                    }
                }
                lines.Add(string.Join("\t", i_pluginName, i_typeName, i_methodName));
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllLines(file, lines.ToArray());
            }
        }

        /// <summary>
        /// The console's log clean-up: calls each registered method (an instance method without
        /// parameters of a type made by its parameterless constructor, or a static one), in the
        /// order registered; returns the registrations called ("plug-in: type.method").
        /// </summary>
        public List<string> CleanUp()
        {
            string file = RegistrationFile();
            List<string> called = new List<string>();
            if (!File.Exists(file)) return called;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                Type type = Type.GetType(parts[1], true);
                MethodInfo method = type.GetMethod(parts[2], Type.EmptyTypes);
                if (method == null) throw new MissingMethodException(type.FullName, parts[2]);
                method.Invoke(method.IsStatic ? null : Activator.CreateInstance(type), null);
                called.Add(parts[0] + ": " + type.FullName + "." + parts[2]);
            }
            return called;
        }

        private static string RegistrationFile()
        {
            string file = ConfigurationManager.AppSettings["LogCleanerFile"];
            if (string.IsNullOrEmpty(file)) file = "LogCleaners.txt";
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
        }
    }
}
