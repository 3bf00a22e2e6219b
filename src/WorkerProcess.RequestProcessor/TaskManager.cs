/*
 * Runs device application management tasks through one shared TaskManager that sends all task work
 * through a single message thread. Execute, Terminate, ShutDown and Dispose post messages to
 * m_thread, whose handler messageProc dispatches them to onExecute, OnTerminate, OnShutdown and
 * OnDispose. Each running request is kept in m_taskList under its executed task id, guarded by
 * m_taskListlock, because KeepAlive, GetTaskCount and ManagerCallback read or change the list
 * outside the message thread. Requests report completion through ManagerCallback, which removes
 * them and, once the list is empty, either signals a pending shutdown event or starts the Disposer
 * timer. Stopping takes two steps: PreDispose refuses new calls, and Dispose then posts a final
 * message and waits for it before destroying the thread.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer 
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Threading;
    using Selnevel.ManagementConsole.Framework.SystemLog.Bll;
    using Selnevel.ManagementConsole.Framework.SystemLog.Model;
    using Selnevel.ManagementConsole.Plugin.Common.Srvc;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
    using DAMM   = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
    using DamResource = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource;
    using ConfResource = Selnevel.ManagementConsole.Plugin.SystemSettings.Configurations.Resource;
    using SeBLL  = Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;
    using SeMODEL= Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
    // Import namespace.
    using BLL    = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
    using System.Configuration;
    using Selnevel.ManagementConsole.Framework.WebService.TaskService;
    /// <summary>
    /// class TaskManager
    /// </summary>
    internal class TaskManager : IDisposable
    {
        #region constants
        /// <summary>
        /// Thread Name
        /// </summary>
        private static readonly string  THREAD_NAME     = "DAM_TASK_MANAGER";
        /// <summary>
        /// Module Name
        /// </summary>
        private static readonly string  MODULE_NAME     = "TaskManager"; 
        /// <summary>
        /// Default Request Timeout
        /// </summary>
        private static readonly int     REQUEST_TIMEOUT = 30 * 1000;
        /// <summary>
        /// key string for getting a request timeout from application configuration.
        /// </summary>
        private static readonly string KEY_REQUEST_TIMEOUT = "TaskReqTimeout";
        #endregion constants
        /// <summary>
        /// syslog code for plugin stop
        /// </summary>
        private static readonly string SYSLOG_CODE_PLUGIN_STOPPED = "1012040";
        /// <summary>
        /// MessageIDs
        /// </summary>
        internal enum MessageID : uint
        {
            /// <summary>TaskManager.Execute</summary>
            Execute         = 0x00,
            /// <summary>TaskManager.Terminate</summary>
            Terminate       = 0x01,
            /// <summary>TaskManager.KeepAlive</summary>
            KeepAlive       = 0x02,
            /// <summary>TaskManager.Shutdown</summary>
            Shutdown        = 0x03,
            /// <summary>TaskManager.Dispose</summary>
            Dispose         = 0x04
        }
        #region properies
        /// <summary>
        /// This object.
        /// </summary>
        private static volatile TaskManager m_instance = null;
        /// <summary>
        /// Lock object for creating the instance.
        /// </summary>
        private static object m_lock = new object();
        /// <summary>
        /// Basic task list.
        /// </summary>
        private Dictionary<int, TaskRequestBase> m_taskList = new Dictionary<int, TaskRequestBase>();
        /// <summary>
        /// Lock object for Basic task list
        /// </summary>
        private static object m_taskListlock = new object();
        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static TaskManager Instance
        {
            // Double-checked locking: the outer test skips the lock once the instance exists. The
            // inner test under m_lock stops two first callers from each building a TaskManager,
            // and with it a second message thread. m_instance is volatile so that threads which
            // skip the lock see the finished reference.
            get
            {
                if(m_instance == null)
                {
                    lock(m_lock)
                    {
                        if(m_instance == null)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, "create TaskManager");
                            // If the constructor throws, m_instance stays null and the next call
                            // to Instance tries to create it again.
                            m_instance = new TaskManager();
                        }
                    }
                }
                return m_instance;
            }
        }
        /// <summary>
        /// Thread
        /// </summary>
        internal SrvcThread Thread
        {
            get
            {
                // Returns null once Dispose(bool) has run, because that method clears m_thread on
                // both its paths.
                return this.m_thread;
            }
        }
        /// <summary>
        /// Message thread created in the constructor; its message handler is messageProc, so every
        /// Post from this class ends up in that switch.
        /// </summary>
        private SrvcThread  m_thread;
        /// <summary>
        /// Set by the first Dispose(true). Together with mPreDisposed it makes Execute, Terminate
        /// and KeepAlive throw SrvcObjectDisposedException, and it makes IsDispose return true.
        /// </summary>
        private bool        mDisposed;
        /// <summary>
        /// this instance is called Dispose. (in progress state)
        /// </summary>
        private bool        mPreDisposed;
        /// <summary>
        /// Manual reset event for shutdown.
        /// When the plug-in stops by the user, this event is made signal
        /// at the time when all of the tasks are terminated.
        /// </summary>
        private ManualResetEvent mShutdownEvent;
        /// <summary>
        /// Flag for shutdown
        /// </summary>
        private bool mPluginStopped = false;
        #endregion properties
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        private TaskManager()
        {
            try
            {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString() );

                // This ServicePointManager setting applies to the whole process. HTTP requests
                // created afterwards no longer send Expect: 100-continue and no longer wait for
                // the interim response before sending the body.
                ServicePointManager.Expect100Continue = false;

                // THREAD_NAME names the thread. Create must succeed before Execute or any other
                // caller can post to it.
                m_thread = new SrvcThread( THREAD_NAME, messageProc );
                m_thread.Create();
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                // Failures other than Srvc exceptions are wrapped in SrvcGeneralException with the
                // Constract API code; Srvc exceptions are rethrown unchanged.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                        ApiCode.TaskManager.Constract,  e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString() );
            }
        }
        /// <summary>
        /// Execute a task.
        /// </summary>
        /// <param name="i_taskInfo">
        /// The structure that contains executed task information.
        /// </param>
        public SeMODEL.ExecutedTaskInfo Execute(SeMODEL.ExecutedTaskInfo i_taskInfo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            try
            {
                // PreDispose sets mPreDisposed before Dispose runs, so new tasks are refused as
                // soon as stopping begins, not only after the thread is gone.
                if (mPreDisposed || mDisposed)
                {
                    throw new SrvcObjectDisposedException(
                        ModuleErrId.RequestProcessor,
                        ApiCode.TaskManager.Execute,
                        MODULE_NAME);
                }

                // onExecute casts element 0 back to ExecutedTaskInfo, so the layout of this array
                // must match that cast.
                object[] objs = { i_taskInfo };
                m_thread.Post((uint)MessageID.Execute, objs);

                // Executing is reported as soon as the message is posted. A failure later, while
                // building or starting the request in onExecute, does not show in this return
                // value; it is handled there through Finallize.
                i_taskInfo.Status = SeMODEL.ExecutedTaskStatus.Executing;

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                            ApiCode.TaskManager.Execute, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString());
            }
            // Returns the argument with its Status changed; no new task info is created here.
            return i_taskInfo;
        }

        /// <summary>
        /// Terminate a task.
        /// </summary>
        /// <param name="i_taskInfo"></param>
        internal SeMODEL.ExecutedTaskInfo Terminate(SeMODEL.ExecutedTaskInfo i_taskInfo)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

                if (mPreDisposed || mDisposed)
                {
                    throw new SrvcObjectDisposedException(
                        ModuleErrId.RequestProcessor,
                        ApiCode.TaskManager.Terminate,
                        MODULE_NAME);
                }

                // Only the ExecutedTaskId travels in the message. OnTerminate casts element 0 to
                // int and uses it to look the request up in m_taskList.
                object[] objs = { i_taskInfo.LocalTaskIds.ExecutedTaskId };
                m_thread.Post((uint)MessageID.Terminate, objs);

                // Terminating only means the request was posted. OnTerminate later either
                // terminates the running request or reports the stored task as Terminated.
                i_taskInfo.Status = SeMODEL.ExecutedTaskStatus.Terminating;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                            ApiCode.TaskManager.Terminate, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString());
            }
            return i_taskInfo;
        }

        /// <summary>
        /// Process KeepAlive command.
        /// </summary>
        internal SeMODEL.ExecutedTaskInfo KeepAlive(SeMODEL.ExecutedTaskInfo i_taskInfo)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

                if (mPreDisposed || mDisposed)
                {
                    throw new SrvcObjectDisposedException(
                        ModuleErrId.RequestProcessor,
                        ApiCode.TaskManager.KeepAlive,
                        MODULE_NAME);
                }
                // Answered at once from m_taskList rather than through the message thread. A task
                // therefore counts as alive from its Add in onExecute until RemoveTask in
                // ManagerCallback. Example: id 7, posted by Execute but not yet reached by
                // onExecute, is reported as Error.
                lock (m_taskListlock)
                {
                    if (m_taskList.ContainsKey(i_taskInfo.LocalTaskIds.ExecutedTaskId)) {
                        i_taskInfo.Status = SeMODEL.ExecutedTaskStatus.Executing;
                    }
                    else {
                        i_taskInfo.Status = SeMODEL.ExecutedTaskStatus.Error;
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                            ApiCode.TaskManager.KeepAlive, e.Message, e);
            }
            finally
            {
                // Runs after the catch blocks as well, so the status chosen here, or the one left
                // unchanged by an exception, is traced through ToChar.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, "Set Status = {0}", i_taskInfo.Status.ToChar());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString());
            }
            return i_taskInfo;
        }

        /// <summary>
        /// Get the count of tasks of present executing.
        /// </summary>
        /// <returns></returns>
        internal int GetTaskCount()
        {
            // Counts the requests added by onExecute and not yet removed by ManagerCallback. Tasks
            // still waiting as Execute messages on m_thread are not included.
            int result = 0;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

                lock (m_taskListlock)
                {
                    result = m_taskList.Count;
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                            ApiCode.TaskManager.GetTaskCount, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString());
            }
            return result;
        }

        /// <summary>
        /// This method provides implementation of IDisposable interface Dispose method
        /// </summary>
        public void Dispose()
        {
            // Any exception from Dispose(bool) is logged and swallowed here. In that case
            // GC.SuppressFinalize is skipped and the finalizer will still run later.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

                // Call the virtual overloaded Dispose method to do the work.
                this.Dispose(true);

                // Call the garbage collector's SuppressFinalize method to take
                // this object off the finalization queue and prevent finalization code
                // from executing a second time.
                GC.SuppressFinalize(this);
            }
            catch (SrvcException)
            {
                // exception is ignored.
                return;
            }
            catch (Exception e)
            {
                //Internal error has occured.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                return;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Dispose member object
        /// </summary>
        /// <param name="disposing">
        /// Indicate when called from Dispose () value is true.
        /// </param>
        private void Dispose(bool disposing)
        {
            // Only the first call with disposing true tears down the thread. mDisposed is set
            // before the teardown so that a repeated Dispose skips it. Exceptions are logged
            // rather than thrown.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

                // Check to see if Dispose has already been called.
                if (disposing && !mDisposed)
                {
                    // Thread-safe of Flag setting (mDisposed)
                    mDisposed = true;
                    // Call the Dispose method of IDisposable interface to release member object contained
                    // and Call the Close method if it is IClosable implementation.
                    try
                    {
                        // Posting Dispose and waiting on endEvent keeps this call blocked until
                        // messageProc reaches the Dispose message and OnDispose sets the event, so
                        // the thread is destroyed only after that. WaitOne has no timeout. If Post
                        // throws, the empty catch skips the wait and teardown continues.
                        using (ManualResetEvent endEvent = new ManualResetEvent(false))
                        {
                            object[] objs = { endEvent };
                            m_thread.Post((uint)MessageID.Dispose, objs);
                            endEvent.WaitOne();
                            endEvent.Close();
                        }
                    }
                    catch(Exception) { }

                    // Destroy and Dispose each sit in their own empty catch. A failure in one
                    // still lets the next step and the null assignment run.
                    try
                    {
                        m_thread.Destroy();
                    }
                    catch(Exception) { }

                    try
                    {
                        m_thread.Dispose();
                    }
                    catch(Exception) { }
                }

                // Runs on both paths, so the finalizer's Dispose(false) also drops the reference,
                // without destroying the thread. After this, Thread returns null.
                m_thread      = null;
            }
            catch (Exception e)
            {
                //Internal error has occured.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                return;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Finalizer path: Dispose(false) skips the teardown branch and only clears m_thread.
        /// Exceptions are logged and swallowed.
        /// </summary>
        ~TaskManager()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

                this.Dispose(false);
            }
            catch (SrvcException)
            {
                // exception is ignored.
                return;
            }
            catch (Exception e)
            {
                // Internal error has occured.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                return;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString());
            }
            return;
        }

        #endregion constructors
        #region methods
        /// <summary>
        /// Process to terminate executing tasks, and to stop accepting new tasks.
        /// </summary>
        internal void PreDispose(bool i_pluginStop)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

                // After this, Execute, Terminate and KeepAlive throw SrvcObjectDisposedException
                // and IsDispose returns true. Running requests and m_thread are left untouched;
                // stopping them is done by ShutDown and Dispose.
                mPreDisposed = true;
                // Read by ManagerCallback: while it is true, each request that finishes with
                // status Terminated is written to the system log under SYSLOG_CODE_PLUGIN_STOPPED.
                mPluginStopped = i_pluginStop;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                        ApiCode.TaskManager.PreDispose,  e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Process to shut down tasks.
        /// </summary>
        /// <param name="taskEv"></param>
        internal void ShutDown(ManualResetEvent taskEv)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
            try
            {
                // The event is stored before posting so that OnShutdown or ManagerCallback can set
                // it later. ShutDown does not check the disposed flags itself.
                mShutdownEvent = taskEv;
                m_thread.Post((uint)MessageID.Shutdown, null);
            }
            catch (SrvcException)
            {
                // If posting fails, the message never reaches OnShutdown, so the event is set here
                // to release whoever waits on it. IsClosed is checked first because Set on a
                // closed handle throws ObjectDisposedException. Clearing the field stops
                // ManagerCallback from setting it again.
                if (mShutdownEvent != null)
                {
                    if (mShutdownEvent.SafeWaitHandle.IsClosed)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Object, "mShutdownEvent SafeWaitHandle is Closed");
                    }
                    else
                    {
                        mShutdownEvent.Set();
                    }
                    mShutdownEvent = null;
                }
            }
            catch (Exception e)
            {
                // Same release for other failures. For example, after Dispose(bool) m_thread is
                // null, Post throws NullReferenceException, and the event is still set here.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                if (mShutdownEvent != null)
                {
                    if (mShutdownEvent.SafeWaitHandle.IsClosed)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Object, "mShutdownEvent SafeWaitHandle is Closed");
                    }
                    else
                    {
                        mShutdownEvent.Set();
                    }
                    mShutdownEvent = null;
                }
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Check whether it is in the disposing process.
        /// </summary>
        /// <returns>boolean
        ///         true : it is in the disposing process.
        ///         false : i'ts not.
        /// </returns>
        internal bool IsDispose()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

            bool result = false;

            try
            {
                // True from PreDispose onward, not only once Dispose has finished.
                result = mDisposed || mPreDisposed;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                            ApiCode.TaskManager.IsDispose, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString());
            }
            return result;
        }

        #endregion methods
        #region process methods

        /// <summary>
        /// Callback message processing.
        /// </summary>
        /// <param name="i_id">
        /// Messsage ID
        /// </param>
        /// <param name="i_objs">
        /// parameter Object
        /// </param>
        private void messageProc(uint i_id, object[] i_objs)
        {
            try
            {
                // Runs on the message thread; each case casts i_objs to whatever its poster put in
                // the array. Any other id, KeepAlive included, reaches the default branch and is
                // only logged as undefined.
                switch (i_id)
                {
                case (uint)MessageID.Execute:
                    onExecute((SeMODEL.ExecutedTaskInfo)i_objs[0]);
                    break;

                case (uint)MessageID.Terminate:
                    OnTerminate((int)i_objs[0]);
                    break;

                case (uint)MessageID.Shutdown:
                    OnShutdown();
                    break;

                case (uint)MessageID.Dispose:
                    OnDispose((ManualResetEvent)i_objs[0]);
                    break;

                default:
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "MessageID {0} is not defined.", i_id);
                    break;
                }
            }
            catch (Exception e)
            {
                // Exceptions from the handlers are logged here and not passed back to m_thread.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
            }
        }

        /// <summary>
        /// Process execute a task
        /// </summary>
        /// <param name="i_taskInfo">
        /// The structure that contains executed task information.
        /// </param>
        private void onExecute(SeMODEL.ExecutedTaskInfo i_taskInfo)
        {
            TaskRequestBase req = null;
            DAMM.Task task      = null;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

                // Pairs with Disposer.Instance.SetTimer in ManagerCallback, which is called when
                // the last request leaves m_taskList.
                Disposer.Instance.KillTimer();

                // The request type comes from the registered task record loaded by
                // RegisteredTaskId, not from i_taskInfo. If loading throws, task stays null and
                // the catch builds an empty DAMM.Task.
                task = (new BLL.Task()).Get(i_taskInfo.LocalTaskIds.RegisteredTaskId);
                // Each supported type maps to one request class built with the same arguments: the
                // executed task info, the loaded task, 0, and ManagerCallback as the completion
                // callback.
                switch( (int)task.Type )
                {
                /* Install Application */
                case (int)TaskType.InstallApp :
                    req = new TaskInstallApp( i_taskInfo, task, 0, ManagerCallback );
                    break;
                /* Uninstall Application */
                case (int)TaskType.UninstallApp :
                    req = new TaskUninstallApp( i_taskInfo, task, 0, ManagerCallback );
                    break;
                /* Update License */
                case (int)TaskType.UpdateLicense :
                    req = new TaskUpdateLicense( i_taskInfo, task, 0, ManagerCallback );
                    break;
                /* Start Application */
                case (int)TaskType.StartApp :
                    req = new TaskStartApp( i_taskInfo, task, 0, ManagerCallback );
                    break;
                /* Stop Application */
                case (int)TaskType.StopApp :
                    req = new TaskStopApp( i_taskInfo, task, 0, ManagerCallback );
                    break;
                /* Distribute settings */
                case (int)TaskType.DistributeSetting :
                    req = new TaskDistributeSetting( i_taskInfo, task, 0, ManagerCallback );
                    break;
                /* Delete settings */
                case (int)TaskType.DeleteSetting :
                    req = new TaskDeleteSetting( i_taskInfo, task, 0, ManagerCallback );
                    break;
                /* Backup settings */
                case ((int)TaskType.RetrieveBackup) :
                    req = new TaskBackup( i_taskInfo, task, 0, ManagerCallback);
                    break;
                // An unknown type raises SrvcGeneralException. With req still null, the catches
                // below call Finallize on a plain TaskRequestBase.
                default:
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Invalid Tasktype.");
                    throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                                                   ApiCode.TaskManager.onExecute,
                                                   "Invalid Tasktype.");
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, "Add Task ");
               // The request is registered before SetTaskLog_NonExecute and Execute. KeepAlive
               // sees it from this point, and a ManagerCallback raised during Execute finds the
               // entry to remove. Dictionary.Add throws ArgumentException if the executed task id
               // is already present; the catch then finalizes the new request.
               lock (m_taskListlock)
               {
                   m_taskList.Add(i_taskInfo.LocalTaskIds.ExecutedTaskId, req);
               }
               req.SetTaskLog_NonExecute();
               req.Execute();

            }
            catch (SrvcException)
            {
                // Builds fallbacks so that Finallize can run whatever step failed: an empty
                // DAMM.Task if the record was not loaded, and a base TaskRequestBase if no
                // subclass was created. The general catch below does the same after logging.
                if (task == null)
                {
                    task = new DAMM.Task();
                }
                if (req == null)
                {
                    req = new TaskRequestBase(i_taskInfo, task, 0, ManagerCallback);
                }
                req.Finallize();
                return;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                if (task == null)
                {
                    task = new DAMM.Task();
                }
                if (req == null)
                {
                    req = new TaskRequestBase(i_taskInfo, task, 0, new ItemBase.ItemBaseCallback(ManagerCallback));
                }
                req.Finallize();
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Process Terminate
        /// </summary>
        /// <param name="executedTaskId"></param>
        private void OnTerminate(int executedTaskId)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

                TaskRequestBase req = null;
                // Lookup and Terminate both run under m_taskListlock. RemoveTask waits while the
                // lock is held, so the request found here stays in the list until Terminate
                // returns.
                lock (m_taskListlock)
                {
                    if (m_taskList.TryGetValue(executedTaskId, out req))
                    {
                        req.Terminate();
                    }
                    else
                    {
                        // The task is not running here: report it as terminated.
                        SeMODEL.ExecutedTaskInfo taskInfo = new SeBLL.ExecutedTask().Get(executedTaskId);
                        // The stored record is loaded by executed task id, marked Terminated and
                        // passed to TaskServiceProxy.NotifyTermination. This service call happens
                        // while m_taskListlock is held, so KeepAlive, GetTaskCount and RemoveTask
                        // wait for it.
                        taskInfo.Status = SeMODEL.ExecutedTaskStatus.Terminated;
                        new TaskServiceProxy().NotifyTermination(taskInfo);

                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Object,  "Terminate Target is not exist.");
                    }
                }
           }
           catch (SrvcException)
            {
                // exception is ignored.
                return;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                return;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Process shut down.
        /// </summary>
        private void OnShutdown()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
                // wait records whether any request's Terminate returned true. In that case,
                // setting the shutdown event is left to ManagerCallback, which does it once
                // m_taskList is empty.
                bool wait = false;
                lock (m_taskListlock)
                {
                    if (m_taskList.Count > 0) 
                    {
                       foreach (TaskRequestBase req in m_taskList.Values)
                       {
                            // A null entry stops the loop with SrvcBadValueException. The catch
                            // then sets the shutdown event at once, even if earlier requests were
                            // already terminating.
                            if (req == null)
                            {
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "req is null.");
                                throw new SrvcBadValueException(ModuleErrId.RequestProcessor,
                                    ApiCode.TaskManager.OnShutdown,
                                    "req is null.");
                            }
                            // A true result from any one request is enough to leave the event
                            // unset in this method.
                            if (req.Terminate())
                            {
                                wait = true;
                            }
                        }
                    }
                }
                // Example: an empty list, or three requests whose Terminate all return false,
                // leaves wait false, and the event is set immediately. If one returns true, the
                // event is left for ManagerCallback.
                if (!wait && mShutdownEvent != null)
                {
                    // Signal the event that shut down process ends.
                        if (mShutdownEvent.SafeWaitHandle.IsClosed)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Object, "mShutdownEvent SafeWaitHandle is Closed");
                        }
                        else
                        {
                            mShutdownEvent.Set();
                        }
                        // Clearing the field marks shutdown as finished. A later ManagerCallback
                        // on an empty list then starts the Disposer timer instead.
                        mShutdownEvent = null;
                }
            }
           catch (SrvcException)
            {
                // Any failure still releases the waiter, so ShutDown's caller is not left blocked
                // on the event.
                if (mShutdownEvent != null)
                {
                    if (mShutdownEvent.SafeWaitHandle.IsClosed)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Object, "mShutdownEvent SafeWaitHandle is Closed");
                    }
                    else
                    {
                        mShutdownEvent.Set();
                    }
                    mShutdownEvent = null;
                }
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                if (mShutdownEvent != null)
                {
                    if (mShutdownEvent.SafeWaitHandle.IsClosed)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Object, "mShutdownEvent SafeWaitHandle is Closed");
                    }
                    else
                    {
                        mShutdownEvent.Set();
                    }
                    mShutdownEvent = null;
                }
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Process Dispose.
        /// </summary>
        /// <param name="manualResetEvent"></param>
        private void OnDispose(ManualResetEvent manualResetEvent)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
                // Setting the event releases Dispose(bool), which blocks on it right after posting
                // the Dispose message.
                if (manualResetEvent != null)
                {
                    manualResetEvent.Set();
                }
            }
            catch (SrvcException)
            {
                // exception is ignored.
                return;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                return;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// calback from each request if the task is finished.
        /// </summary>
        /// <param name="objs"></param>
        private void ManagerCallback(object[] objs)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
                // The finished request is expected as element 0. Anything else yields null, so
                // nothing is removed, but the empty-list check below still runs.
                TaskRequestBase req = objs[0] as TaskRequestBase;
                // Only a request that ended Terminated while mPluginStopped is true gets a system
                // log entry naming the plugin and the task. Every finished request is then removed
                // from m_taskList by its executed task id.
                if (req != null)
                {
                    // Log
                    if (req.ExecTaskInfo.Status == SeMODEL.ExecutedTaskStatus.Terminated
                        && mPluginStopped)
                    {
                        // dam plugin stopped -> termination
                        new SystemLog().Add(DamResource.ResourceManager.Manager.GetL10nString("PluginName"),
                            SYSLOG_CODE_PLUGIN_STOPPED,
                            SystemLogInformation.Priority.NORMAL,
                            string.Format(
                                ConfResource.ResourceManager.Manager.GetL10nString("log_stoppedTask"),
                                req.ExecTaskInfo.TaskName));
                    }

                    // remove the task from the task list
                    RemoveTask(req.ExecTaskInfo);
                }

                // The lock is taken again after RemoveTask released it, so another callback may
                // already have changed the count; whichever callback sees zero acts. With no
                // pending shutdown the Disposer timer is started; otherwise the shutdown event is
                // set once and the field cleared.
                lock( m_taskListlock )
                {
                    if (m_taskList.Count == 0)
                    {
                        if( mShutdownEvent == null )
                        {
                            // start the timer for Disposer
                            Disposer.Instance.SetTimer();
                        }
                        else
                        {
                            if (mShutdownEvent.SafeWaitHandle.IsClosed)
                            {
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Object, "mShutdownEvent SafeWaitHandle is Closed");
                            }
                            else
                            {
                                // waiting shutdown
                                mShutdownEvent.Set();
                            }
                            mShutdownEvent = null;
                        }
                    }
                }// lock
            }
            catch (SrvcException e )
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString((Exception) e));
                return;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                return;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Remove the task from the task list
        /// </summary>
        /// <param name="i_taskInfo">
        /// The structure that contains executed task information.
        /// </param>
        private void RemoveTask(SeMODEL.ExecutedTaskInfo i_taskInfo)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());

                lock (m_taskListlock)
                {
                    // Dictionary.Remove returns false for a missing id instead of throwing, so
                    // removing the same task a second time does nothing.
                    m_taskList.Remove( i_taskInfo.LocalTaskIds.ExecutedTaskId );
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                            ApiCode.TaskManager.RemoveTask, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString());
            }
        }
        #endregion process methods
        #region other methods

        /// <summary>
        /// get a request timeout from application configuration.
        /// </summary>
        /// <returns>int</returns>
        internal static int GetRequestTimeOut()
        {
            // Reads TaskReqTimeout from appSettings and uses REQUEST_TIMEOUT (30 * 1000 = 30000)
            // as a floor.
            int timeOut = 0;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceInString());
    
                AppSettingsReader reader = new AppSettingsReader();
                // AppSettingsReader.GetValue throws InvalidOperationException when the key is
                // missing or its value cannot be converted to int; the general catch then returns
                // 30000.
                timeOut = (int)reader.GetValue(KEY_REQUEST_TIMEOUT, timeOut.GetType());
                // Example: a configured 10000 becomes 30000, while 60000 is kept as 60000.
                if (timeOut < REQUEST_TIMEOUT)
                {
                    timeOut = REQUEST_TIMEOUT;
                }
            }
            catch (SrvcException)
            {
                // REQUEST_TIMEOUT is also the fallback for failures, so every path that returns
                // yields at least 30000.
                timeOut = REQUEST_TIMEOUT;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                timeOut = REQUEST_TIMEOUT;
           }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Enter, SrvcTrace.TraceOutString());
            }
            return timeOut;    
        }
        #endregion other methods


    }
}
