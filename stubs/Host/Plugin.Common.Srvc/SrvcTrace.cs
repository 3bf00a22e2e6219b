// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace of the console (host): the
// trace writer. TraceStart(type, settingsFile) reads the trace settings file (XML, e.g.
// bin/Valrotro.DamTraceLevel.xml):
//   <TraceSetting><Level>3</Level><File>Trace/Dam.trace.log</File></TraceSetting>
// Level is the highest level weight written (0 = nothing, see TraceLevel); File is the trace file,
// relative to the settings file's folder. Without a settings file nothing is written.
// WriteLine appends "time [thread] weight-name message" lines to that file.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    public partial class SrvcTrace
    {
        /// <summary>Error level used by parts that name it as a field.</summary>
        public static readonly TraceLevel ERR = TraceLevel.ERR;
        public static readonly TraceLevel ERROR = TraceLevel.ERROR;
        public static readonly TraceLevel ErrorLevel = TraceLevel.Error;
        public static readonly TraceLevel FUNCIN_LEVEL = TraceLevel.FUNC_IN;
        public static readonly TraceLevel FLOW_LEVEL = TraceLevel.FLOW;
        public static readonly TraceLevel VERBOSE_LEVEL = TraceLevel.VERBOSE;
        public static readonly TraceLevel LEVEL_6 = TraceLevel.DETAIL;

        private static readonly string[] s_levelNames = { "NONE", "ERROR", "WARNING", "INFO", "METHOD", "DETAIL" };

        private static readonly object s_lock = new object();
        private static string s_settingsFile;
        private static int s_level;
        private static string s_traceFile;

        /// <summary>Starts tracing for a type with the settings of the given file.</summary>
        public static void TraceStart(Type i_type, string i_settingsFile)
        {
            lock (s_lock)
            {
                if (i_settingsFile == null || i_settingsFile == s_settingsFile)
                {
                    return;
                }
                s_settingsFile = i_settingsFile;
                s_level = 0;
                s_traceFile = null;
                if (!File.Exists(i_settingsFile))
                {
                    return;
                }
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(i_settingsFile);
                    XmlNode level = doc.SelectSingleNode("/*/Level");
                    XmlNode file = doc.SelectSingleNode("/*/File");
                    s_level = level == null ? 0 : int.Parse(level.InnerText.Trim(), CultureInfo.InvariantCulture);
                    if (file != null && file.InnerText.Trim().Length > 0)
                    {
                        s_traceFile = Path.Combine(
                            Path.GetDirectoryName(Path.GetFullPath(i_settingsFile)), file.InnerText.Trim());
                    }
                }
                catch (Exception)
                {
                    // An unreadable settings file means no trace, as without one.
                    s_level = 0;
                    s_traceFile = null;
                }
            }
        }

        /// <summary>Starts tracing for a type with the settings already read.</summary>
        public static void TraceStart(Type i_type)
        {
        }

        /// <summary>Writes one trace line when the level is enabled by the settings.</summary>
        public static void WriteLine(TraceLevel i_level, string i_message)
        {
            int weight = (int)i_level;
            string file;
            lock (s_lock)
            {
                if (weight == 0 || weight > s_level || s_traceFile == null)
                {
                    return;
                }
                file = s_traceFile;
                string line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2} {3}{4}",
                    DateTime.Now, System.Threading.Thread.CurrentThread.ManagedThreadId, s_levelNames[weight], i_message, Environment.NewLine);
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.AppendAllText(file, line);
                }
                catch (IOException)
                {
                    // Tracing never stops the caller.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        /// <summary>Writes one formatted trace line.</summary>
        public static void WriteLine(TraceLevel i_level, string i_format, params object[] i_args)
        {
            if ((int)i_level == 0 || (int)i_level > s_level)
            {
                return;
            }
            string message = i_format;
            if (i_args != null && i_args.Length > 0 && i_format != null)
            {
                try
                {
                    message = string.Format(CultureInfo.InvariantCulture, i_format, i_args);
                }
                catch (FormatException)
                {
                    message = i_format + " " + string.Join(" ", Array.ConvertAll(i_args, a => Convert.ToString(a)));
                }
            }
            WriteLine(i_level, message);
        }

        /// <summary>"IN Class.Method" for the caller.</summary>
        public static string TraceInString()
        {
            return "IN  " + Caller(2);
        }

        /// <summary>"OUT Class.Method" for the caller.</summary>
        public static string TraceOutString()
        {
            return "OUT " + Caller(2);
        }

        /// <summary>"ERROR Class.Method" for the caller.</summary>
        public static string ErrorString()
        {
            return "ERROR " + Caller(2);
        }

        /// <summary>"ERROR Class.Method: type: message" and the stack of the exception.</summary>
        public static string ErrorString(Exception i_ex)
        {
            if (i_ex == null)
            {
                return "ERROR " + Caller(2);
            }
            return string.Format("ERROR {0}: {1}: {2}{3}{4}", Caller(2), i_ex.GetType().FullName, i_ex.Message,
                Environment.NewLine, i_ex.StackTrace);
        }

        /// <summary>As ErrorString, with the detail code of a service exception.</summary>
        public static string SrvcErrorString(Exception i_ex)
        {
            SrvcException srvc = i_ex as SrvcException;
            if (srvc == null)
            {
                return ErrorString(i_ex);
            }
            return string.Format("ERROR {0}: {1} DetailCode=0x{2:X8}: {3}{4}{5}", Caller(2), i_ex.GetType().FullName,
                srvc.DetailCode, i_ex.Message, Environment.NewLine, i_ex.StackTrace);
        }

        private static string Caller(int i_skip)
        {
            StackFrame frame = new StackFrame(i_skip, false);
            System.Reflection.MethodBase method = frame.GetMethod();
            if (method == null)
            {
                return string.Empty;
            }
            return (method.DeclaringType == null ? string.Empty : method.DeclaringType.FullName + ".") + method.Name;
        }
    }
}
