// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Remoting.ProcessCheck of the console (host):
// starts a worker program with its parameters.
using System;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.Plugin.Common.Remoting
{
    public partial class ProcessCheck : IDisposable
    {
        private readonly string m_path;
        private readonly string m_param;
        private Process m_process;

        public ProcessCheck(string i_path, string i_param)
        {
            m_path = i_path;
            m_param = i_param;
        }

        public void StartProcess()
        {
            ProcessStartInfo info = new ProcessStartInfo(m_path, m_param ?? string.Empty);
            info.UseShellExecute = false;
            info.WorkingDirectory = System.IO.Path.GetDirectoryName(m_path);
            m_process = Process.Start(info);
        }

        public void Dispose()
        {
            if (m_process != null)
            {
                m_process.Dispose();
                m_process = null;
            }
        }
    }
}
