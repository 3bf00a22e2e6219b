using System;
using System.Collections;
using System.IO;

using Selnevel.ManagementConsole.Framework.SystemLog.Bll;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement
{
    /// <summary>
    /// The plug-in's set-up at its first start (the initialize setting page): registers the
    /// plug-in's log cleaning with the console, tells whether the stored version record needs a
    /// migration, and creates the plug-in's tables and stored procedures on a fresh install.
    /// </summary>
    public class PluginControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PluginControl()
        {
            SrvcTrace.TraceStart(typeof(PluginControl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Registers the plug-in's log cleaning with the console's log cleaner: the task log
        /// clean-up (DataAccess.BLL.TaskLog.CleanUp, which deletes the task logs of task runs the
        /// console no longer keeps). Registering again replaces the earlier registration.
        /// </summary>
        public void RegistLogCreaner()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                new LogCleaner().Regist(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT,
                    typeof(DataAccess.BLL.TaskLog).AssemblyQualifiedName, "CleanUp");
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Whether the stored version record is that of an earlier installed version (1.0 to 2.0.3),
        /// whose data the worker migrates, rather than no installation (a fresh install).
        /// </summary>
        public bool ConfirmIsMigration(PluginVersion i_pluginVersion)
        {
            if (i_pluginVersion == null)
            {
                throw new ArgumentNullException("i_pluginVersion");
            }
            return i_pluginVersion.Version != Definition.INSTALL_VERSION_NOT_INSTALLED
                && i_pluginVersion.Version < Definition.INSTALL_VERSION_V204;
        }

        /// <summary>
        /// Creates the plug-in's tables and stored procedures from the SQL scripts that ship beside
        /// the plug-in's assemblies (Definition.FILE_SQL_CREATE_TABLE, FILE_SQL_CREATE_STOREDPROCEDURE).
        /// </summary>
        public void Install()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                string directory = Path.GetDirectoryName(new Uri(typeof(PluginControl).Assembly.CodeBase).LocalPath);
                ArrayList scripts = new ArrayList();
                scripts.Add(Path.Combine(directory, Definition.FILE_SQL_CREATE_TABLE));
                scripts.Add(Path.Combine(directory, Definition.FILE_SQL_CREATE_STOREDPROCEDURE));
                new Installer().SqlScriptExecuter(scripts);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }
    }
}
