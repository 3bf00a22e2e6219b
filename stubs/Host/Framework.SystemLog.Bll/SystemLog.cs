// Stand-in for Selnevel.ManagementConsole.Framework.SystemLog.Bll.SystemLog of the console (host):
// adds an entry to the console's system log. Here each entry is one tab-separated line (time, source,
// code, priority, message) appended to the file named by the appSettings key "SystemLogFile"
// (relative to the application base; SystemLog.txt when the key is not set).
using System;
using System.Configuration;
using System.IO;
using Selnevel.ManagementConsole.Framework.SystemLog.Model;

namespace Selnevel.ManagementConsole.Framework.SystemLog.Bll
{
    public partial class SystemLog
    {
        private static readonly object s_lock = new object();

        public void Add(string i_source, string i_code, SystemLogInformation.Priority i_priority, string i_message)
        {
            string file = ConfigurationManager.AppSettings["SystemLogFile"];
            if (string.IsNullOrEmpty(file)) file = "SystemLog.txt";
            file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
            string line = string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), i_source, i_code, i_priority.ToString(), i_message);
            lock (s_lock)
            {
                File.AppendAllText(file, line + Environment.NewLine);
            }
        }
    }
}
