// Stand-in for the console's log cleaner registry (Selnevel.ManagementConsole.Framework.SystemLog.Bll.LogCleaner):
// a plug-in registers the method that cleans its logs (assembly-qualified type name and method name), for the
// console to call when it cleans its own logs. Here each registration is one tab-separated line (plug-in, type,
// method) in the file named by the appSettings key "LogCleanerFile" (relative to the application base;
// LogCleaners.txt when the key is not set); a plug-in registered again replaces its line.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;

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

            string file = ConfigurationManager.AppSettings["LogCleanerFile"];
            if (string.IsNullOrEmpty(file)) file = "LogCleaners.txt";
            file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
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
                File.WriteAllLines(file, lines.ToArray());
            }
        }
    }
}
