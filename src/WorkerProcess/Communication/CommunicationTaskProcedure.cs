/*
 * Runs the server side of a communication task in the worker process, answering execute,
 * keep-alive, terminate, delete and parameter requests that each carry task identifiers. Execute
 * does no remote work itself: it marks the task Executing and puts it in the shared RequestQueue
 * singleton, or marks it Skipped or Error. KeepAlive and Terminate first look at that queue; when
 * the task is no longer queued they open a Connector, call the matching method on the stub it
 * returns, and disconnect in a finally block. Execute_withRetry connects on its own and retries
 * the stub's ExecuteTask call. Apart from argument checks, the request methods report failure
 * through the returned Status or result rather than by throwing.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Plugin.Common.Remoting;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub;
using System.Net;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication
{
    using DataAccess = DeviceApplicationManagement.DataAccess;
    using ExecutedTaskBll = Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;

    /// <summary>
    /// Execute task of Worker process.
    /// </summary>
    public class CommunicationTaskProcedure : ITaskServiceServer
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <exception cref="SrvcGeneralException">An error occurred.</exception>
        public CommunicationTaskProcedure()
        {
            try
            {
                // Starts tracing for this type using the info XML path of the Wp file type, so the
                // trace calls below and in every other method depend on this having run first.
                SrvcTrace.TraceStart(
                    typeof(CommunicationTaskProcedure),
                    InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));

                // Logs method entry; the finally block below logs the matching exit even when
                // construction fails.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
            }
            catch (SrvcException)
            {
                // Pass-through
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));

                // Any non-Srvc failure is wrapped with the communication module ID and the
                // constructor's API code, so callers only ever see SrvcException types;
                // SrvcException instances are rethrown above unchanged.
                throw new SrvcGeneralException(
                        ModuleErrId.Communication,
                        ApiCode.CommunicationTaskProcedure.Constract,
                        ex.Message,
                        ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Execute to be requested task.
        /// </summary>
        /// <param name="i_taskInfo">Executed task information.</param>
        /// <returns>Executed task information.</returns>
        public ExecutedTaskInfo Execute(ExecutedTaskInfo i_taskInfo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            // check the parameter.
            if (null == i_taskInfo)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "i_taskInfo is null");

                throw new ArgumentNullException("i_taskInfo");
            }

            if (null == i_taskInfo.LocalTaskIds)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "i_taskInfo.LocalTaskIds is null");

                throw new ArgumentNullException("i_taskInfo.LocalTaskIds");
            }

            // Identifiers must be positive. An ID of 0 or below raises an ArgumentException that
            // escapes to the caller, unlike failures inside the try block, which only set Status.
            if (0 >= i_taskInfo.LocalTaskIds.ExecutedTaskId)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "i_taskInfo.LocalTaskIds.ExecutedTaskId.");

                throw new ArgumentException("i_taskInfo.LocalTaskIds.ExecutedTaskId is invalid.", "i_taskInfo.LocalTaskIds.ExecutedTaskId");
            }

            // Only Execute checks RegisteredTaskId, because it is the key passed to IsExecuting
            // below; KeepAlive and Terminate check only ExecutedTaskId.
            if (0 >= i_taskInfo.LocalTaskIds.RegisteredTaskId)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "i_taskInfo.LocalTaskIds.RegisteredTaskId.");

                throw new ArgumentException("i_taskInfo.LocalTaskIds.RegisteredTaskId is invalid.", "i_taskInfo.LocalTaskIds.RegisteredTaskId");
            }

            Connector connector = null;
            RemotingObjectMaker vTaskRemotingObject = null;
            try
            {
                // While the terminating flag is set, new requests are refused with Error status
                // and nothing is queued.
                if (false == Utility.TerminatingFlag)
                {
                    // A registered task that already has a run in progress is not started again.
                    // The request is answered Skipped and is not queued.
                    if (new ExecutedTaskBll.ExecutedTask().IsExecuting(i_taskInfo.LocalTaskIds.RegisteredTaskId))
                    {
                        i_taskInfo.Status = ExecutedTaskStatus.Skipped;
                    }
                    else
                    {
                        // Status is set before enqueueing, so the object placed in the queue
                        // already reads Executing.
                        i_taskInfo.Status = ExecutedTaskStatus.Executing;
                        RequestQueue.Instance.Enqueue(i_taskInfo);
                    }
                }
                else
                {
                    i_taskInfo.Status = ExecutedTaskStatus.Error;
                }
            }
            catch (SrvcException)
            {
                // Failures after validation never escape: the caller gets the same object back
                // with Status Error. Only non-Srvc exceptions are traced here.
                i_taskInfo.Status = ExecutedTaskStatus.Error;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));

                i_taskInfo.Status = ExecutedTaskStatus.Error;
            }
            finally
            {
                if (null != connector)
                {
                    connector.DisConnect(vTaskRemotingObject);
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }

            return i_taskInfo;
        }

        /// <summary>
        /// Returns a remoting object for keep alive.
        /// </summary>
        /// <param name="i_taskInfo">Information for a task execution.</param>
        /// <returns>A remoting object for keep alive.</returns>
        public ExecutedTaskInfo KeepAlive(ExecutedTaskInfo i_taskInfo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            // check the parameter.
            if (null == i_taskInfo)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "i_taskInfo is null");

                throw new ArgumentNullException("i_taskInfo");
            }

            if (null == i_taskInfo.LocalTaskIds)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "i_taskInfo.LocalTaskIds is null");

                throw new ArgumentNullException("i_taskInfo.LocalTaskIds");
            }

            if (0 >= i_taskInfo.LocalTaskIds.ExecutedTaskId)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "i_taskInfo.LocalTaskIds.ExecutedTaskId.");

                throw new ArgumentException("i_taskInfo.LocalTaskIds.ExecutedTaskId is invalid.", "i_taskInfo.LocalTaskIds.ExecutedTaskId");
            }

            Connector connector = null;
            RemotingObjectMaker vTaskRemotingObject = null;
            try
            {
                // While the request still sits in the local queue, the task is reported Executing
                // without contacting the stub.
                if (RequestQueue.Instance.Contains(i_taskInfo))
                {
                    i_taskInfo.Status = ExecutedTaskStatus.Executing;
                }
                else
                {
                    Stub.Stub stub = null;
                    connector = new Connector();
                    // The first argument to Connect is false here, as in Terminate, while
                    // Execute_withRetry passes true.
                    connector.Connect(false, out vTaskRemotingObject, out stub);
                    ExecutedTaskInfo taskInfo = stub.KeepAlive(i_taskInfo);
                    // Only the Status of the stub's reply is copied; the caller's own object is
                    // the one returned.
                    i_taskInfo.Status = taskInfo.Status;
                }
            }
            catch (SrvcException)
            {
                // Connection or remote-call failures become an Error status rather than an
                // exception, so a keep-alive probe never throws after validation.
                i_taskInfo.Status = ExecutedTaskStatus.Error;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));

                i_taskInfo.Status = ExecutedTaskStatus.Error;
            }
            finally
            {
                if (null != connector)
                {
                    connector.DisConnect(vTaskRemotingObject);
                }

                // Traces the final status as a single character, after the catch blocks may have
                // replaced it with Error.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, "Set Status = {0}", new object[] { i_taskInfo.Status.ToChar() });

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }

            return i_taskInfo;
        }

        /// <summary>
        /// Execute termination processing for the accepted task request.
        /// </summary>
        /// <param name="i_task">Executed task information.</param>
        /// <returns>Executed task information.</returns>
        public ExecutedTaskInfo Terminate(ExecutedTaskInfo i_task)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            // check the parameter.
            if (null == i_task)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "i_task is null");

                throw new ArgumentNullException("i_task");
            }

            if (null == i_task.LocalTaskIds)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "i_task.LocalTaskIds is null");

                throw new ArgumentNullException("i_task.LocalTaskIds");
            }

            if (0 >= i_task.LocalTaskIds.ExecutedTaskId)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "i_task.LocalTaskIds.ExecutedTaskId.");

                throw new ArgumentException("i_task.LocalTaskIds.ExecutedTaskId is invalid.", "i_task.LocalTaskIds.ExecutedTaskId");
            }

            Connector connector = null;
            RemotingObjectMaker vTaskRemotingObject = null;
            try
            {
                Stub.Stub stub = null;
                connector = new Connector();

                // Defaults to Terminated, so the task still ends as Terminated when the stub is
                // never called, for example when the worker process is not alive.
                ExecutedTaskStatus status = ExecutedTaskStatus.Terminated;
                try
                {
                    // Removes the request from the local queue. When it was found there, the 2000
                    // ms pause gives the worker process time to finish its own termination work
                    // before it is queried.
                    if (RequestQueue.Instance.Dequeue(i_task))
                    {
                        // If the termination processing for Work process ends prematurely weight of process completion.
                        Thread.Sleep(2000);
                    }

                    // The stub is contacted only when the worker process is alive; otherwise the
                    // status stays Terminated.
                    if (Utility.IsAliveWP())
                    {
                        connector.Connect(false, out vTaskRemotingObject, out stub);
                        status = stub.Terminate(i_task).Status;
                    }
                }
                catch (SrvcBadValueException)
                {
                    // A SrvcBadValueException or WebException from the remote call is only logged
                    // as a warning, and the task keeps the default Terminated status.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, "SystemTask Terminate SrvcBadValueException");
                }
                catch(WebException)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, "SystemTask Terminate WebException");
                }
                finally
                {
                    // Runs for every outcome of the inner block. If a different exception is
                    // propagating, this assignment is then overwritten with Error by the outer
                    // catch blocks.
                    i_task.Status = status;
                }
            }
            catch (SrvcException)
            {
                i_task.Status = ExecutedTaskStatus.Error;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));

                i_task.Status = ExecutedTaskStatus.Error;
            }
            finally
            {
                if (null != connector)
                {
                    connector.DisConnect(vTaskRemotingObject);
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }

            return i_task;
        }

        /// <summary>
        /// Process of delete communication task information.
        /// </summary>
        /// <param name="i_registeredTaskId">Registered task information Id.</param>
        /// <returns>Delete task information successfully(false-fail).</returns>
        public bool OnDelete(int i_registeredTaskId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            // The ID check runs before the try block, so an invalid ID throws ArgumentException
            // instead of returning false.
            if (0 >= i_registeredTaskId)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "i_registeredTaskId is invalid.");

                throw new ArgumentException("i_registeredTaskId is invalid.", "i_registeredTaskId");
            }

            bool result = true;
            try
            {
                DataAccess.BLL.Task adminDABLLWPTask = new DataAccess.BLL.Task();
                // Deletes the registered task through the data-access layer. Any exception from
                // here on turns the result into false, and only non-Srvc exceptions are traced.
                adminDABLLWPTask.Remove(i_registeredTaskId);
                result = true;
            }
            catch (SrvcException)
            {
                result = false;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));

                result = false;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }

            return result;
        }

        /// <summary>
        /// Returns a task converted into a serializable parameter for actual execution information.
        /// </summary>
        /// <param name="i_registeredTaskId">Task ID of execution target.</param>
        /// <returns>Serializable task parameters for actual execution information</returns>
        public string ToSerializedParameter(int i_registeredTaskId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            // The ID is validated even though it is not used afterwards, so a non-positive ID
            // still throws.
            if (0 >= i_registeredTaskId)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "i_registeredTaskId is invalid.");

                throw new ArgumentException("i_registeredTaskId is invalid.", "i_registeredTaskId");
            }

            try
            {
                // No parameters in communication task.
                return string.Empty;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }

        #region For task scheduler
        /// <summary>
        /// Execute requested task.
        /// </summary>
        /// <param name="i_taskInfo">Information for a task execution</param>
        public void Execute_withRetry(ExecutedTaskInfo i_taskInfo)
        {
            // Exceptions are not caught here, only retried or rethrown, so the caller must handle
            // them. The finally block disconnects whatever connection is current.
            Connector connector = null;
            RemotingObjectMaker vTaskRemotingObject = null;
            try
            {
                uint vRemotingCounter = 0;
                Exception vExecuteException = null;
                Stub.Stub taskService = null;

                connector = new Connector();
                // The connection is opened before the retry count is read, so a failure to connect
                // throws immediately without any retry.
                connector.Connect(true, out vTaskRemotingObject, out taskService);

                // counted up retry count.
                uint vRetryCount = EXEC_RETRY_COUNT;

                try
                {
                    // Replaces the default with the configured count. If reading the communication
                    // info throws, the default EXEC_RETRY_COUNT of 3 is kept.
                    vRetryCount = Utility.GetCommunicationInfo().ExecRetryCount;
                }
                catch { }

                // Worked example: with a count of 3, if every call fails, attempts 1, 2 and 3 each
                // add one to the counter, the loop ends at 3, and the last exception is rethrown.
                // A configured count of 0 makes no call and throws nothing.
                while (vRemotingCounter < vRetryCount)
                {
                    try
                    {
                        // Success clears any exception kept from an earlier attempt, so a later
                        // success is not reported as a failure.
                        taskService.ExecuteTask(i_taskInfo);

                        vExecuteException = null;
                        break;
                    }
                    catch (SrvcObjectDisposedException ex)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, SrvcTrace.ErrorString(ex));
                        vExecuteException = ex;
                        vRemotingCounter++;
                        // A disposed remote object is retried on the same connection after a
                        // one-second pause.
                        Thread.Sleep(1000);
                        continue;
                    }
                    catch (WebException ex)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, SrvcTrace.ErrorString(ex));
                        vExecuteException = ex;
                        vRemotingCounter++;
                        // A WebException is retried at once on a new connection. If reconnecting
                        // itself throws, that exception leaves the method without further retries.
                        connector.DisConnect(vTaskRemotingObject);
                        connector.Connect(true, out vTaskRemotingObject, out taskService);
                        continue;
                    }
                }

                // Any exception type other than the two caught above leaves the loop on its first
                // occurrence; this rethrow only covers exhausted retries.
                if (null != vExecuteException)
                {
                    throw vExecuteException;
                }
            }
            finally
            {
                if (null != connector)
                {
                    connector.DisConnect(vTaskRemotingObject);
                }
            }
        }
        #endregion

        /// <summary>
        /// A retry number of times of execution of remote process access
        /// </summary>
        private static readonly uint EXEC_RETRY_COUNT = 3;
    }
}
