/*
 * Wraps a task data-access object with argument checks, tracing and uniform exception handling.
 * The data-access object comes from a factory when each instance is created, and the constructor
 * throws if the factory returned null. Each of the four operations traces entry and rejects a null
 * record or an ID of zero or less. It then forwards the call to the data-access object, turning a
 * single ID into a one-element list because that layer takes lists of IDs. Service exceptions pass
 * through unchanged, while any other exception is logged and wrapped in a general exception tagged
 * with that operation's API code.
 */
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL
{
    public class Task
    {
        #region Constant

        /// <summary>
        /// Shared by the null-record and ID checks; negative IDs also produce this message even
        /// though it only says "null or zero".
        /// </summary>
        private const string MSG_PARAM_ERR = "Parameter is null or zero";

        private const string ERR_GENERAL = "general error.";

        #endregion Constant

        #region Attribute

        /// <summary>
        /// Field initializers run before the constructor body, so the constructor's null check sees
        /// whatever the factory returned.
        /// </summary>
        private ITask m_dal = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.DALFactory.DataAccess.CreateTask();

        #endregion Attribute

        #region Method

        /// <summary>
        /// Construct
        /// </summary>
        public Task()
        {
            SrvcTrace.TraceStart(typeof(Task), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // Throwing here means no instance is ever created with a null m_dal, so the methods
            // below call it without checking.
            if (m_dal == null)
            {
                throw new SrvcNullReferenceException(ModuleErrId.BLL,
                                    ApiCode.Task.Constructer,
                                    "m_dal is null.");
            }
        }

        public void Add(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task i_taskInfo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            // The check sits outside the try block, so this invalid-parameter exception skips the
            // catch blocks and the exit trace in the finally block is not written for it.
            if (i_taskInfo == null)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.HIGH, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.HIGH, MSG_PARAM_ERR);
                throw new SrvcInvalidParametertException(ModuleErrId.BLL,
                                                   ApiCode.Task.Add, MSG_PARAM_ERR);
            }

            // The return inside try still runs the finally block, so the exit trace is written on
            // success and on both exception paths.
            try
            {
                m_dal.Add(i_taskInfo);
                return;
            }
            catch (SrvcException)
            {
                // DALで発生した例外はそのまま再送出する
                throw;
            }
            catch (System.Exception ex)
            {
                //  DALで発生した例外以外は汎用エラー例外を作成し、投げ返す
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.HIGH, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.Task.Add, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        public void Set(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task i_taskInfo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            if (i_taskInfo == null)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.HIGH, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.HIGH, MSG_PARAM_ERR);
                throw new SrvcInvalidParametertException(ModuleErrId.BLL,
                                                   ApiCode.Task.Set, MSG_PARAM_ERR);
            }

            try
            {
                // Same contract as Add; only the data-access call and the API code differ.
                m_dal.Set(i_taskInfo);
                return;
            }
            catch (SrvcException)
            {
                // DALで発生した例外はそのまま再送出する
                throw;
            }
            catch (System.Exception ex)
            {
                //  DALで発生した例外以外は汎用エラー例外を作成し、投げ返す
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.HIGH, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.Task.Set, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        public Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task Get(int i_taskID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            // IDs must be positive: 5 goes on to the lookup, while 0 or -1 is rejected before the
            // data-access object is called.
            if (i_taskID <= 0)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.HIGH, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.HIGH, MSG_PARAM_ERR);
                throw new SrvcInvalidParametertException(ModuleErrId.BLL,
                                                   ApiCode.Task.Get, MSG_PARAM_ERR);
            }

            Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task retTask = null;

            try
            {
                // Enum takes a list of IDs, so one ID is wrapped: 5 becomes the list [5].
                List<int> i_taskIDList = new List<int>();
                i_taskIDList.Add(i_taskID);
                // If Enum returned null, reading Count would throw a NullReferenceException, which
                // the general catch below wraps as a general error.
                List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task> i_taskInfoList = m_dal.Enum(i_taskIDList);
                if (i_taskInfoList.Count > 0)
                {
                    // If several records come back for the one ID, only the first is returned.
                    retTask = i_taskInfoList[0];
                }
                else
                {
                    // A lookup that finds nothing returns a new default Task instead of null, so
                    // callers cannot detect a missing task with a null check and must inspect the
                    // returned record.
                    retTask = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task();
                }
            }
            catch (SrvcException)
            {
                // DALで発生した例外はそのまま再送出する
                throw;
            }
            catch (System.Exception ex)
            {
                //  DALで発生した例外以外は汎用エラー例外を作成し、投げ返す
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.HIGH, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.Task.Get, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }

            // Reached only when the try block finished without throwing, after the finally block
            // has written the exit trace.
            return retTask;
        }

        public void Remove(int i_taskID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            // Uses the same positive-ID rule as Get, so zero or negative IDs never reach the
            // data-access object.
            if (i_taskID <= 0)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.HIGH, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.HIGH, MSG_PARAM_ERR);
                throw new SrvcInvalidParametertException(ModuleErrId.BLL,
                                                   ApiCode.Task.Remove, MSG_PARAM_ERR);
            }

            try
            {
                List<int> i_taskIDList = new List<int>();
                i_taskIDList.Add(i_taskID);
                // The single ID is passed as a one-element list, matching how Get calls Enum.
                m_dal.Remove(i_taskIDList);
            }
            catch (SrvcException)
            {
                // DALで発生した例外はそのまま再送出する
                throw;
            }
            catch (System.Exception ex)
            {
                //  DALで発生した例外以外は汎用エラー例外を作成し、投げ返す
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.HIGH, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.Task.Remove, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }
        #endregion Method
    }
}
