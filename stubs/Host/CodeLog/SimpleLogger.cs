// Stand-in for Selnevel.ManagementConsole.CodeLog.SimpleLogger of the console (host): the console's code log
// for one class. Here the lines go to System.Diagnostics.Trace, as "<class>.<method>: <text>".
using System;
using System.Diagnostics;

namespace Selnevel.ManagementConsole.CodeLog
{
    public partial class SimpleLogger
    {
        private readonly string m_className;

        public SimpleLogger(Type i_type)
        {
            m_className = i_type.FullName;
        }

        /// <summary>Logs that the method was entered.</summary>
        public void MethodEnter(string i_method)
        {
            Trace.WriteLine(m_className + "." + i_method + ": enter");
        }

        /// <summary>Logs an error of the method.</summary>
        public void Error(string i_method, string i_message)
        {
            Trace.WriteLine(m_className + "." + i_method + ": error: " + i_message);
        }
    }
}
