/*
 * Wraps a task-log data-access object so that business-layer callers get argument checks, entry
 * and exit tracing, and one exception family. Each instance gets its own data-access handle from
 * the factory while it is being built, and every public method forwards to the matching method of
 * that handle. Most methods refuse ids of zero or below, or a null object, by throwing
 * SrvcInvalidParametertException before the handle is touched. During the data-access call, an
 * SrvcException passes through unchanged. Any other exception is wrapped in SrvcGeneralException,
 * tagged with a TaskLog API code and the fixed general-error text.
 */
using System;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.DALFactory;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL
{
    /// <summary>
    /// This class is accessor to the table of TASK_LOG.
    /// </summary>
    public class TaskLog
    {
        /// <summary>
        /// Constructer
        /// </summary>
        public TaskLog()
        {
            // Tracing for this type is set up with the information XML file before the handle is
            // checked. This call runs on every construction, not once per type.
            SrvcTrace.TraceStart(typeof(TaskLog), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            
            // m_dal is assigned by its field initializer, which C# runs before this constructor
            // body. So if the factory returned null, it is caught here, and no instance is handed
            // out with an unusable handle.
            if (m_dal == null)
            {
                // The failure carries ApiCode.TaskLog.Constructer, which is ClassId.TaskLog |
                // 0x00000100, so it can be told apart from failures of the methods below.
                throw new SrvcNullReferenceException(
                        ModuleErrId.BLL,
                        ApiCode.TaskLog.Constructer,
                        "m_dal is null.");
            }
        }

        /// <summary>
        /// This procedure registers or updates task log info.
        /// </summary>
        /// <param name="i_taskLogInfo">task log info</param>
        /// <exception cref="Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcInvalidParametertException"></exception>
        /// <exception cref="Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException"></exception>
        public void Set(Model.TaskLog i_taskLogInfo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4,
                                SrvcTrace.TraceInString());

            // The null test comes first, and the || stops before TaskLogID is read on a null
            // object. A TaskLogID of 0 or -5 cannot name a row and is rejected here.
            if (i_taskLogInfo == null || i_taskLogInfo.TaskLogID <= 0)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    "The parameter is an illegal value.");
                // This throw sits outside the try below, so the finally that writes the exit trace
                // does not run for a rejected argument. Only the entry trace and the two L1 lines
                // are written.
                throw new SrvcInvalidParametertException(
                        ModuleErrId.BLL,
                        ApiCode.TaskLog.Set,
                        string.Empty);
            }

            try
            {
                m_dal.Set(i_taskLogInfo);
            }
            catch (SrvcException)
            {
                // A bare throw keeps the original stack trace and error codes of service
                // exceptions raised lower down, so they are not wrapped a second time.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    SrvcTrace.ErrorString(e));
                // Any other exception becomes SrvcGeneralException with the ERR_GENERAL text and
                // the Set code, ClassId.TaskLog | 0x00000200. The caught exception is kept as the
                // inner exception for diagnosis.
                throw new SrvcGeneralException(
                        ModuleErrId.BLL,
                        ApiCode.TaskLog.Set,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                // This runs after success and after any exception from the data-access call, so
                // every call that passed validation writes both an entry and an exit trace.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4,
                                    SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// This procedure sets the result of a device in the task log.
        /// </summary>
        /// <param name="i_TaskLogID">task log id</param>
        /// <param name="i_Device">task log device info</param>
        /// <param name="i_TaskType">task type</param>
        /// <exception cref="Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcInvalidParametertException"></exception>
        /// <exception cref="Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException"></exception>
        public void SetResult(int i_TaskLogID, TaskLogDevice i_Device, TaskType i_TaskType)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4,
                                SrvcTrace.TraceInString());

            // The device is null-checked before its DeviceId is read, so a null device never
            // causes a null dereference here. For example, a device with DeviceId 0, or a task log
            // id of -1, is refused. The task type is not checked and goes on as given.
            if (i_TaskLogID <= 0 || i_Device == null || i_Device.DeviceId <= 0)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    "The parameter is an illegal value.");
                throw new SrvcInvalidParametertException(
                        ModuleErrId.BLL,
                        ApiCode.TaskLog.SetResult,
                        string.Empty);
            }

            try
            {
                m_dal.SetResult(i_TaskLogID, i_Device, i_TaskType);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                        ModuleErrId.BLL,
                        ApiCode.TaskLog.SetResult,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4,
                                    SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// This procedure gets task log info. 
        /// </summary>
        /// <param name="i_taskLogID">task log id</param>
        /// <returns>task log info</returns>
        /// <exception cref="Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcInvalidParametertException"></exception>
        /// <exception cref="Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException"></exception>
        public Model.TaskLog Get(int i_taskLogID)
        {
            // The entry trace is written before validation, so even a call refused for a bad id
            // leaves an L4 entry line.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4,
                                SrvcTrace.TraceInString());

            // res stays null until the data-access call returns. Whatever that call returns, null
            // included, is handed back unchanged.
            Model.TaskLog res = null;
            if (i_taskLogID <= 0)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    "The parameter is an illegal value.");
                throw new SrvcInvalidParametertException(
                        ModuleErrId.BLL,
                        ApiCode.TaskLog.Get,
                        string.Empty);
            }

            try
            {
                res = m_dal.Get(i_taskLogID);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                        ModuleErrId.BLL,
                        ApiCode.TaskLog.Get,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4,
                                    SrvcTrace.TraceOutString());
            }

            return res;
        }

        /// <summary>
        /// This procedure gets the task to recover for a task log. 
        /// </summary>
        /// <param name="i_taskLogID">task log id</param>
        /// <returns>task info</returns>
        /// <exception cref="Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcInvalidParametertException"></exception>
        /// <exception cref="Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException"></exception>
        public Model.Task GetRecoveryTask(int i_taskLogID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4,
                                SrvcTrace.TraceInString());

            // The result is a task model looked up from a task log id, not a task log. It is
            // returned exactly as the data-access layer gives it.
            Model.Task res = null;
            if (i_taskLogID <= 0)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    "The parameter is an illegal value.");
                throw new SrvcInvalidParametertException(
                        ModuleErrId.BLL,
                        ApiCode.TaskLog.GetRecoveryTask,
                        string.Empty);
            }

            try
            {
                res = m_dal.GetRecoveryTask(i_taskLogID);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                        ModuleErrId.BLL,
                        ApiCode.TaskLog.GetRecoveryTask,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4,
                                    SrvcTrace.TraceOutString());
            }

            return res;
        }

        /// <summary>
        /// This procedure clean up table.
        /// </summary>
        /// <exception cref="Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException"></exception>
        public void CleanUp()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4,
                                SrvcTrace.TraceInString());

            // CleanUp takes no arguments, so there is no validation step, and every call reaches
            // the data-access layer inside this try.
            try
            {
                m_dal.CleanUp();
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    SrvcTrace.ErrorString(e));
                // Wrapped failures here carry ApiCode.TaskLog.CleanUp, which is ClassId.TaskLog |
                // 0x00000800.
                throw new SrvcGeneralException(
                        ModuleErrId.BLL,
                        ApiCode.TaskLog.CleanUp,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4,
                                    SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// This procedure gets task log device info. 
        /// </summary>
        /// <param name="i_taskLogID">task log id</param>
        /// <param name="i_deviceId">Device id</param>
        /// <returns>task log device info</returns>
        /// <exception cref="Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcInvalidParametertException"></exception>
        /// <exception cref="Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException"></exception>
        public TaskLogDevice GetTaskLogDevice(int i_taskLogID, long i_deviceId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4,
                                SrvcTrace.TraceInString());

            TaskLogDevice res = null;
            // The two ids are checked one after the other. If both are invalid, only the task log
            // id check throws.
            if (i_taskLogID <= 0)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    "The parameter is an illegal value.");
                throw new SrvcInvalidParametertException(
                        ModuleErrId.BLL,
                        ApiCode.TaskLog.Get,
                        string.Empty);
            }

            // The device id is a long and is passed straight to the data-access call. Zero or
            // below is refused, just as it is for the task log id.
            if (i_deviceId <= 0)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    "The parameter is an illegal value.");
                throw new SrvcInvalidParametertException(
                        ModuleErrId.BLL,
                        ApiCode.TaskLog.GetTaskLogDevice,
                        string.Empty);
            }

            try
            {
                res = m_dal.GetTaskLogDevice(i_taskLogID, i_deviceId);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                        ModuleErrId.BLL,
                        ApiCode.TaskLog.GetTaskLogDevice,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4,
                                    SrvcTrace.TraceOutString());
            }

            return res;
        }

        /// <summary>
        /// This procedure gets task log info of a device. 
        /// </summary>
        /// <param name="i_TaskLogID">task log id</param>
        /// <param name="i_DeviceID">Device id</param>
        /// <returns>task log info</returns>
        /// <exception cref="Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException"></exception>
        public Model.TaskLog Get(int i_TaskLogID, long i_DeviceID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4,
                                SrvcTrace.TraceInString());

            Model.TaskLog res = null;
            // Unlike the single-id Get, this overload checks neither id. Zero or negative values
            // reach the data-access layer, and only exceptions from that call are traced and
            // converted.
            try
            {
                res = m_dal.Get(i_TaskLogID, i_DeviceID);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(
                        ModuleErrId.BLL,
                        ApiCode.TaskLog.GetTaskLogDevice,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4,
                                    SrvcTrace.TraceOutString());
            }

            return res;
        }

        // Attributes ------------------------

        /// <summary>
        /// ErrSys
        /// </summary>
        private const string ERR_GENERAL = 
                "general error.";

        /// <summary>
        /// dal handle.
        /// </summary>
        private IDAL.ITaskLog m_dal = DALFactory.DataAccess.CreateTaskLog();
    }
}
