/*
 * Wraps the business-layer task-log reads for the UI: a log by id, one device's entry within a
 * log, and the recovery task for a log. Each method writes an entry trace and creates a new
 * TaskLogBLL for its single call. A SrvcException passes through unchanged; any other exception is
 * traced and wrapped in a SrvcGeneralException with a method-specific code. The methods keep no
 * instance state, so an instance can serve any number of calls in any order.
 */
using System;
using System.Resources;
using System.Web;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.ApiCode;

using Selnevel.ManagementConsole.L10nAssist;

using TaskLog = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TaskLog;
using Task = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task;
using TaskLogBLL = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.TaskLog;
using EnumTaskLogLogic = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.ApiCode.TaskLogLogic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic
{
    public class TaskLogLogic
    {
        //=================================================================
        // Field
        //=================================================================
        /// <summary>
        /// Static Fields for resource management
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter(
                                                                            "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource",
                                                                            "Cmcp.Dam.Resource");

        /// <summary>
        /// Exposes the shared static adapter only through the IL10nResourceManager interface.
        /// </summary>
        private static IL10nResourceManager resourceManager
        {
            get { return m_resourceManager; }
        }

        //=================================================================
        // Constructor
        //=================================================================
        /// <summary>
        /// Constructor
        /// </summary>
        public TaskLogLogic()
        {
            // Construction starts tracing for this type against the information XML file before
            // any method writes trace lines.
            SrvcTrace.TraceStart(typeof(TaskLogLogic), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Get TaskLog
        /// </summary>
        /// <returns>TaskLog</returns>
        public TaskLog GetTaskLog( int i_logid, bool i_getDeviceList )
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());

            // This placeholder is always replaced by the result of Get, so a null from Get reaches
            // the caller as null.
            TaskLog log = new TaskLog();
            try
            {
                log = new TaskLogBLL().Get(i_logid);
            }
            catch (SrvcException)
            {
                // Rethrowing with a bare throw keeps the original stack and error code, so an
                // exception that is already a service error is not wrapped a second time.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                // Other failures carry the module id and the GetTaskLog code, keep the original
                // message, and keep the original exception as the inner exception.
                throw new SrvcGeneralException(ModuleErrId.DamUiLibrary, EnumTaskLogLogic.GetTaskLog, ex.Message, ex);
            }
            finally
            {
                // Runs on both return and throw, so every entry trace line is paired with an exit
                // line.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }

            return log;
        }

        /// <summary>
        /// Get TaskLogDevice
        /// </summary>
        /// <returns>TaskLogDevice</returns>
        public TaskLogDevice GetTaskLogDevice( int i_logid, long i_devid )
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());

            TaskLogDevice device = new TaskLogDevice();
            try
            {
                device = new TaskLogBLL().GetTaskLogDevice(i_logid, i_devid);
                // A missing device entry becomes an empty TaskLogDevice, so a normal return from
                // this method is never null.
                if (device == null)
                {
                    device = new TaskLogDevice();
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                // Tagged with GetTaskLogDevice, so the error code tells which lookup failed even
                // though all three methods share the same module id.
                throw new SrvcGeneralException(ModuleErrId.DamUiLibrary, EnumTaskLogLogic.GetTaskLogDevice, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }

            return device;
        }

        /// <summary>
        /// Get Recovery Task
        /// </summary>
        /// <returns>Task</returns>
        public Task GetRecoveryTask( int i_logid )
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());

            Task task = new Task();
            try
            {
                // Unlike GetTaskLogDevice, no null check follows, so whatever GetRecoveryTask
                // returns, null included, is passed back unchanged.
                task = new TaskLogBLL().GetRecoveryTask(i_logid);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                // Tagged with the GetRecoveryTask code so this failure can be told apart from the
                // two lookups above.
                throw new SrvcGeneralException(ModuleErrId.DamUiLibrary, EnumTaskLogLogic.GetRecoveryTask, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }

            return task;
        }
    }
}
