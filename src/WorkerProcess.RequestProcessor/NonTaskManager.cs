/*
 * Runs requests that are not tasks on one worker SrvcThread and lets callers either wait for the
 * result or return at once. Each request method builds a NonTaskReqBase subclass, records it in
 * m_taskList under its hash code, and posts a RequestExecute message to the thread, whose handler
 * is messageProc. Each request is given ManagerCallback, which removes it from the list and calls
 * its SetEvent. Shutdown and Dispose are also posted as messages to the same thread, and
 * mShutdownEvent is signalled once no pending request still has to finish. The single instance is
 * created lazily through Instance.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Security;
using System.Configuration;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode;
using DmpDataAccess = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess;
using DmpDamDataAccess = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using DmpCommon = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// maintain non_task excution.
    /// </summary>
    class NonTaskManager :
        IDisposable
    {
        #region internal members

        /// <summary>message id</summary>
        internal enum MessageID : uint
        {
            /// <summary>Request Execut</summary>
            RequestExecute = 0,

            /// <summary>Shutdown</summary>
            Shutdown,

            /// <summary> Non_Task Manager Dispose</summary>
            Dispose
        }
        #endregion

        #region private members

        /// <summary>
        /// Name handed to SrvcThread when the constructor creates the worker thread.
        /// </summary>
        private static readonly string THREAD_NAME = "DAM_NON_TASK_MANAGER";
        /// <summary>
        /// Module name put into every SrvcObjectDisposedException that a request method throws once
        /// Dispose has started.
        /// </summary>
        private static readonly string MODULE_NAME = "TaskManager";
        /// <summary>transaction timeout</summary>
        /// <remarks>milli second</remarks>
        private static readonly int REQUEST_TIMEOUT = 30 * 1000;

        /// <summary>
        /// appSettings key read by GetRequestTimeOut; the resulting value bounds how long
        /// Dispose(bool) waits for the worker thread to answer the Dispose message.
        /// </summary>
        private static readonly string KEY_REQUEST_TIMEOUT = "NonTaskReqTimeout";

        /// <summary>Sync Import timeout</summary>
        /// <remarks>milli second</remarks>
        private static readonly int SYNCIMPORT_TIMEOUT = 10 * 60 * 1000;

        /// <summary>
        /// appSettings key read by GetSyncImportTimeOut; the resulting wait applies to
        /// ExportFileData, ImportFileData and GetBackupDetail, each of which blocks until its event
        /// is set or that many milliseconds pass.
        /// </summary>
        private static readonly string KEY_SYNCIMPORT_TIMEOUT = "SyncImportTimeout";

        /// <summary>Authentication timeout</summary>
        /// <remarks>milli second</remarks>
        private static readonly int TESTAUTH_TIMEOUT = 60 * 1000;

        /// <summary>
        /// appSettings key read by GetTestAuthenticateTimeOut; the resulting wait bounds
        /// DeviceProvisionalAuthentication.
        /// </summary>
        private static readonly string KEY_TESTAUTH_TIMEOUT = "TestAuthenticateTimeout";

        /// <summary>
        /// User id passed with the request built by GetApplicationinformation, which takes no user
        /// id from its caller.
        /// </summary>
        private static readonly Int64 USER_ID_ADMIN = 1;

        /// <summary>
        /// Singleton slot, declared volatile so the unlocked first check in Instance reads the
        /// current value written under m_lock.
        /// </summary>
        private static volatile NonTaskManager m_instance = null;
        /// <summary>
        /// Guards creation of m_instance only; the task list has its own lock.
        /// </summary>
        private static object m_lock = new object();
        /// <summary>
        /// Guards every read and write of m_taskList: additions in the request methods, enumeration
        /// in OnShutdown, counting in GetTaskCount and removal in ManagerCallback.
        /// </summary>
        private static object m_taskListlock = new object();

        /// <summary>
        /// Set only by Dispose(true); every request method checks it and throws
        /// SrvcObjectDisposedException when it is true.
        /// </summary>
        private bool mDisposed = false;
        /// <summary>
        /// Set only by PreDispose and read only by IsDispose, so request methods still accept work
        /// after PreDispose.
        /// </summary>
        private bool mPreDisposed = false;

        /// <summary>
        /// Worker thread whose message handler is messageProc; set to null at the end of
        /// Dispose(bool).
        /// </summary>
        private SrvcThread m_thread = null;
        /// <summary>
        /// Requests posted and not yet completed, keyed by the request's GetHashCode. Entries are
        /// removed only in ManagerCallback, so a count of zero there means no request is
        /// outstanding. Adding a second request with an equal hash code makes Dictionary.Add throw
        /// ArgumentException, which the calling method wraps in SrvcGeneralException.
        /// </summary>
        private Dictionary<int, NonTaskReqBase> m_taskList = new Dictionary<int, NonTaskReqBase>();
        /// <summary>
        /// Event supplied by Shutdown; each path that signals it (OnShutdown, ManagerCallback or
        /// Shutdown's own catch blocks) sets this field back to null afterwards.
        /// </summary>
        private ManualResetEvent mShutdownEvent = null;

        /// <summary>
        /// These three start at their defaults and are replaced in the constructor by the getters,
        /// which never return less than the default.
        /// </summary>
        private int m_RequestWaitTime = REQUEST_TIMEOUT;
        private int m_SyncImportTimeout = SYNCIMPORT_TIMEOUT;
        private int m_TestAuthenticateTime = TESTAUTH_TIMEOUT;

        #endregion

        #region constructor

        /// <summary>constructor</summary>
        private NonTaskManager()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                // Each getter catches every exception and falls back to its default, so
                // configuration problems do not make these three calls throw.
                m_RequestWaitTime = GetRequestTimeOut();

                m_SyncImportTimeout = GetSyncImportTimeOut();

                m_TestAuthenticateTime = GetTestAuthenticateTimeOut();

                // messageProc becomes the handler for every message later posted through
                // m_thread.Post; the thread is created here, before any request method can reach
                // this instance through Instance.
                m_thread = new SrvcThread(THREAD_NAME, messageProc);

                m_thread.Create();


            }
            catch (SrvcException)
            {
                // SrvcException types pass through unchanged; anything else is logged and wrapped
                // in SrvcGeneralException below, the same pattern the request methods follow.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                // A failure here leaves m_instance null in Instance, so the next Instance call
                // tries to construct the manager again.
                throw new SrvcGeneralException(DmpCommon.Definition.ModuleErrId.RequestProcessor,
                    ApiCode.NonTaskManager.Constract, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region internal method

        // <summary>Get NON Task request count in Queue.</summary>
        /// <returns>Get NON Task request count in Queue</returns>
        internal int GetTaskCount()
        {
            // return value
            int count = 0;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                // Read under the list lock so the count is not taken while the dictionary is being
                // changed; the value is a snapshot and can change right after it is returned.
                lock (m_taskListlock)
                {
                    count = m_taskList.Count;
                }

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(DmpCommon.Definition.ModuleErrId.RequestProcessor,
                    ApiCode.NonTaskManager.GetTaskCount, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }
            return count;
        }


        /// <summary>Device provisional authentication.</summary>
        /// <returns>Success (true)/failure (false).</returns>
        internal bool DeviceProvisionalAuthentication(Int64 userId,
                                                   Int64 deviceId,
                                                   DmpDataAccess.Model.DeviceAuthentication deviceAuth)
        {
            bool ret = false;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                // Only mDisposed is checked; a manager that has only been PreDisposed still
                // accepts this request.
                if (this.mDisposed)
                {
                    throw new DmpCommon.Exceptions.SrvcObjectDisposedException(
                        DmpCommon.Definition.ModuleErrId.RequestProcessor,
                        ApiCode.NonTaskManager.DeviceProvisionalAuthentication,
                        NonTaskManager.MODULE_NAME);
                }

                // The event is owned by this call: it is handed to the request, waited on below,
                // and disposed by the using block whether the method returns or throws.
                using (ManualResetEvent ev = new ManualResetEvent(false))
                {

                    // ManagerCallback is given to the request so it can later be removed from
                    // m_taskList and have its event set; the numeric argument is passed through as
                    // written.
                    NonTaskDeviceAuth req = new NonTaskDeviceAuth(userId, deviceId, deviceAuth, 500, ev, this.ManagerCallback);

                    lock (m_taskListlock)
                    {
                        // Registering before posting ensures the entry already exists when the
                        // worker thread runs the request, so ManagerCallback's removal finds it
                        // and OnShutdown can see it.
                        this.m_taskList.Add(req.GetHashCode(), req);
                    }

                    // requset execute
                    object[] objs;
                    objs = new object[] { req };
                    // Post hands the request to the worker thread; this caller's thread does not
                    // run it and instead waits on ev.
                    m_thread.Post((uint)MessageID.RequestExecute, objs);

                    // wait
                    if (ev.WaitOne(m_TestAuthenticateTime, false) == false)
                    {
                        // WaitOne returned false: the event was not set within
                        // m_TestAuthenticateTime, which is 60000 ms unless configured higher, so
                        // the caller gets SrvcTimeOutException instead of a result.
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error,
                            SrvcTrace.ErrorString() +
                            "Request was timeout.");

                        throw new SrvcTimeOutException(DmpCommon.Definition.ModuleErrId.RequestProcessor,
                            ApiCode.NonTaskManager.DeviceProvisionalAuthentication,
                            "Request was timeout.");
                    }
                    ev.Close();
                    // The result is read only after the wait succeeded.
                    ret = req.GetResult();

                }

                // return value
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(DmpCommon.Definition.ModuleErrId.RequestProcessor,
                    ApiCode.NonTaskManager.DeviceProvisionalAuthentication, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }

            return ret;
        }

        /// <summary>Get application information.</summary>
        internal void GetApplicationinformation(List<Int64> listDeviceId)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                if (this.mDisposed)
                {
                    throw new DmpCommon.Exceptions.SrvcObjectDisposedException(
                        DmpCommon.Definition.ModuleErrId.RequestProcessor,
                        ApiCode.NonTaskManager.GetApplicationinformation,
                        NonTaskManager.MODULE_NAME);
                }


                // Passing null instead of an event makes this fire-and-forget: the method returns
                // as soon as the request is posted, without waiting or reporting a result.
                NonTaskReqBase req = new NonTaskGetAppInfo(USER_ID_ADMIN, listDeviceId, 400, null, this.ManagerCallback);

                lock (m_taskListlock)
                {
                    // Still registered, so OnShutdown can terminate it and ManagerCallback's
                    // empty-list check counts it.
                    this.m_taskList.Add(req.GetHashCode(), req);
                }

                // requset execute
                object[] objs;
                objs = new object[] { req };
                // Errors raised later while the request runs are caught in OnRequestExecute and
                // never reach this caller.
                m_thread.Post((uint)MessageID.RequestExecute, objs);

                // return void
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(DmpCommon.Definition.ModuleErrId.RequestProcessor,
                    ApiCode.NonTaskManager.GetApplicationinformation, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }
        }

        ///<summary>Pre Dispose</summary>
        internal void PreDispose()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                // Only raises the flag that IsDispose reports; it neither stops the thread nor
                // refuses new requests.
                this.mPreDisposed = true;

                // return void
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(DmpCommon.Definition.ModuleErrId.RequestProcessor,
                    ApiCode.NonTaskManager.PreDispose, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>shutdown all of the Non Task</summary>
        /// <param name="nontaskEv">nontask event</param>
        internal void Shutdown(ManualResetEvent nontaskEv)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

            try
            {
                // Stored before posting so that OnShutdown, running on the worker thread, finds
                // the event to signal.
                this.mShutdownEvent = nontaskEv;

                // The method returns without waiting; completion is reported only through
                // nontaskEv, set by OnShutdown or later by ManagerCallback.
                m_thread.Post((uint)MessageID.Shutdown, null);

                // return void
            }
            catch (SrvcException)
            {
                // If posting failed, no OnShutdown will run, so the event is signalled here to
                // release whoever waits on it; a closed handle is skipped because Set on a
                // disposed event throws ObjectDisposedException.
                if (this.mShutdownEvent != null)
                {
                    if (this.mShutdownEvent.SafeWaitHandle.IsClosed)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.information,
                            "mShutdownEvent SafeWaitHandle is Closed");
                    }
                    else
                    {
                        this.mShutdownEvent.Set();
                    }
                    this.mShutdownEvent = null;
                }

                // return void
            }
            catch (Exception e)
            {
                // Same release for failures that are not SrvcException; nothing is rethrown from
                // Shutdown.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                if (this.mShutdownEvent != null)
                {
                    if (this.mShutdownEvent.SafeWaitHandle.IsClosed)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.information,
                            "mShutdownEvent SafeWaitHandle is Closed");
                    }
                    else
                    {
                        this.mShutdownEvent.Set();
                    }
                    this.mShutdownEvent = null;
                }
                // return void
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region IDisposable member

        /// <summary>dispose</summary>
        public void Dispose()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                // Dispose(true) does the teardown; suppressing finalization afterwards stops the
                // finalizer from running Dispose(false) later.
                Dispose(true);
                GC.SuppressFinalize(this);

                // return void
            }
            catch (SrvcException)
            {
                // return void, no throw

            }
            catch (Exception e)
            {
                // Dispose never throws: SrvcException is dropped silently and other exceptions are
                // only logged.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                // return void, no throw

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>dispose</summary>
        /// <param name="disposing">true when called from Dispose()</param>
        private void Dispose(bool disposing)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                // Only the Dispose() path touches the worker thread; the finalizer path, with
                // disposing false, goes straight to clearing m_thread.
                if (disposing)
                {
                    if (!this.mDisposed)
                    {
                        // Set before the thread is torn down so request methods start refusing new
                        // work, and so a second Dispose call skips this block.
                        this.mDisposed = true;

                        //--------------------------------------------
                        // do not throw any exception 
                        //--------------------------------------------
                        try
                        {
                            // The Dispose message is posted to the worker thread like any request;
                            // OnDispose there sets this event, and the wait gives up after
                            // m_RequestWaitTime (30000 ms unless configured higher) without
                            // raising an error.
                            using (ManualResetEvent ev = new ManualResetEvent(false))
                            {
                                object[] objs = { ev };
                                m_thread.Post((uint)MessageID.Dispose, objs);

                                // The WaitOne result is ignored: after a timeout teardown still
                                // continues with Destroy and Dispose below.
                                ev.WaitOne(m_RequestWaitTime, false);
                                ev.Close();
                            }
                        }
                        catch
                        {
                        }

                        //--------------------------------------------
                        // do not throw any exception 
                        //--------------------------------------------
                        try
                        {
                            // Each teardown step has its own empty catch so a failure in one still
                            // lets the next run.
                            m_thread.Destroy();
                        }
                        catch
                        {
                        }

                        //--------------------------------------------
                        // do not throw any exception 
                        //--------------------------------------------
                        try
                        {
                            m_thread.Dispose();
                        }
                        catch
                        {
                        }
                    }
                }

                // set null
                m_thread = null;

                // return void
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                // return void, no throw

            }
            finally
            {

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>finalizer</summary>
        ~NonTaskManager()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                // disposing is false here, so only m_thread is cleared; the worker thread is not
                // posted to or destroyed from the finalizer.
                Dispose(false);

                // return void
            }
            catch (SrvcException)
            {
                // return void, no throw

            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                // return void, no throw

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region internal method
        internal bool IsDispose()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

            bool ret = false;
            try
            {
                // True once either PreDispose or Dispose has run; neither flag is ever reset, so
                // once true it stays true.
                ret = ((this.mDisposed) || (this.mPreDisposed));

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(DmpCommon.Definition.ModuleErrId.RequestProcessor,
                    ApiCode.NonTaskManager.IsDispose, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }

            return ret;
        }
        #endregion

        #region NON_Task Function
        /// <summary>
        /// export file import data
        /// </summary>
        /// <param name="i_kind">file kind</param>
        /// <param name="i_exportDataID">export data id</param>
        /// <param name="i_passcode">code</param>
        /// <returns>export file data result</returns>
        internal DmpDataAccess.Model.FileAccessResult ExportFileData(
            DmpCommon.Definition.FileDataKind i_kind,
            long i_exportDataID,
            string i_passcode)
        {
            DmpDataAccess.Model.FileAccessResult result = null;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                // Same synchronous shape as DeviceProvisionalAuthentication, but the wait uses
                // m_SyncImportTimeout, 600000 ms (ten minutes) unless configured higher.
                if (this.mDisposed)
                {
                    throw new DmpCommon.Exceptions.SrvcObjectDisposedException(
                        DmpCommon.Definition.ModuleErrId.RequestProcessor,
                        ApiCode.NonTaskManager.ExportFileData,
                        NonTaskManager.MODULE_NAME);
                }

                using (ManualResetEvent ev = new ManualResetEvent(false))
                {
                            
                    // The passcode goes to the request unchanged; this method neither checks nor
                    // traces it.
                    NonTaskExportFileData req = new NonTaskExportFileData(
                        i_kind,
                        i_exportDataID,
                        i_passcode,
                        400,
                        ev,
                        this.ManagerCallback);

                    lock (m_taskListlock)
                    {
                        // Registered before Post for the same reason as in
                        // DeviceProvisionalAuthentication: the entry must exist before the worker
                        // thread can complete the request.
                        this.m_taskList.Add(req.GetHashCode(), req);
                    }

                    // requset execute
                    object[] objs;
                    objs = new object[] { req };
                    m_thread.Post((uint)MessageID.RequestExecute, objs);

                    // wait
                    if (ev.WaitOne(m_SyncImportTimeout, false) == false)
                    {
                        // Reached when m_SyncImportTimeout passes without the event being set; the
                        // result is never read and SrvcTimeOutException goes to the caller.
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error,
                            SrvcTrace.ErrorString() +
                            "Request was timeout.");

                        throw new SrvcTimeOutException(DmpCommon.Definition.ModuleErrId.RequestProcessor,
                            ApiCode.NonTaskManager.ExportFileData,
                            "Request was timeout.");
                    }
                    ev.Close();
                    // Clears the request's reference to ev, which the using block is about to
                    // dispose, before the result is read.
                    req.WaitEvent = null;
                    // Read only after a successful wait; a null result from the request is
                    // returned as is.
                    result = req.GetResult();
                }

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(DmpCommon.Definition.ModuleErrId.RequestProcessor,
                    ApiCode.NonTaskManager.ExportFileData, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }

            return result;
        }



        /// <summary>
        /// import data from file
        /// </summary>
        /// <param name="i_kind">file kind</param>
        /// <param name="i_filePath">file path</param>
        /// <param name="i_name">name</param>
        /// <param name="i_check">check</param>
        /// <param name="i_passcode">code</param>
        /// <returns>import file result</returns>
        internal DmpDataAccess.Model.FileAccessResult ImportFileData(
            DmpCommon.Definition.FileDataKind i_kind,
            string i_filePath,
            string i_name,
            bool i_check,
            string i_passcode)
        {
            DmpDataAccess.Model.FileAccessResult result = null;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                // Identical flow to ExportFileData: the file path, name, check flag and passcode
                // go to the request, and the same m_SyncImportTimeout wait applies.
                if (this.mDisposed)
                {
                    throw new DmpCommon.Exceptions.SrvcObjectDisposedException(
                        DmpCommon.Definition.ModuleErrId.RequestProcessor,
                        ApiCode.NonTaskManager.ImportFileData,
                        NonTaskManager.MODULE_NAME);
                }

                using (ManualResetEvent ev = new ManualResetEvent(false))
                {
                            
                    NonTaskImportFileData req = new NonTaskImportFileData(
                        i_kind,
                        i_filePath,
                        i_name,
                        i_check,
                        i_passcode,
                        400,
                        ev,
                        this.ManagerCallback);

                    lock (m_taskListlock)
                    {
                        // Registered before Post so ManagerCallback can remove it and OnShutdown
                        // can terminate it.
                        this.m_taskList.Add(req.GetHashCode(), req);
                    }

                    // requset execute
                    object[] objs;
                    objs = new object[] { req };
                    m_thread.Post((uint)MessageID.RequestExecute, objs);

                    // wait
                    if (ev.WaitOne(m_SyncImportTimeout, false) == false)
                    {
                        // Timeout leaves the result unread; the caller receives
                        // SrvcTimeOutException carrying the ImportFileData API code.
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error,
                            SrvcTrace.ErrorString() +
                            "Request was timeout.");

                        throw new SrvcTimeOutException(DmpCommon.Definition.ModuleErrId.RequestProcessor,
                            ApiCode.NonTaskManager.ImportFileData,
                            "Request was timeout.");
                    }
                    ev.Close();
                    // Detaches the event from the request before the using block disposes it.
                    req.WaitEvent = null;
                    result = req.GetResult();
                }

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(DmpCommon.Definition.ModuleErrId.RequestProcessor,
                    ApiCode.NonTaskManager.ImportFileData, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }

            return result;

        }


        /// <summary>
        /// get backup detail data
        /// </summary>
        /// <param name="i_backupID">backup id</param>
        /// <returns>backup file result</returns>
        internal DmpDataAccess.Model.FileAccessResult GetBackupDetail(long i_backupID)
        {
            DmpDataAccess.Model.FileAccessResult result = null;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                // Same synchronous pattern for a single backup id, also bounded by
                // m_SyncImportTimeout.
                if (this.mDisposed)
                {
                    throw new DmpCommon.Exceptions.SrvcObjectDisposedException(
                        DmpCommon.Definition.ModuleErrId.RequestProcessor,
                        ApiCode.NonTaskManager.GetBackupDetail,
                        NonTaskManager.MODULE_NAME);
                }

                using (ManualResetEvent ev = new ManualResetEvent(false))
                {
                            
                    NonTaskBackupDetail req = new NonTaskBackupDetail(
                        i_backupID,
                        400,
                        ev,
                        this.ManagerCallback);

                    lock (m_taskListlock)
                    {
                        this.m_taskList.Add(req.GetHashCode(), req);
                    }

                    // requset execute
                    object[] objs;
                    objs = new object[] { req };
                    m_thread.Post((uint)MessageID.RequestExecute, objs);

                    // wait
                    if (ev.WaitOne(m_SyncImportTimeout, false) == false)
                    {
                        // Timeout after m_SyncImportTimeout ms; with no configuration that is 10 *
                        // 60 * 1000 = 600000.
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error,
                            SrvcTrace.ErrorString() +
                            "Request was timeout.");

                        throw new SrvcTimeOutException(DmpCommon.Definition.ModuleErrId.RequestProcessor,
                            ApiCode.NonTaskManager.GetBackupDetail,
                            "Request was timeout.");
                    }
                    ev.Close();
                    // Detaches the event before it is disposed, then the result is read.
                    req.WaitEvent = null;
                    result = req.GetResult();

                }

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(DmpCommon.Definition.ModuleErrId.RequestProcessor,
                    ApiCode.NonTaskManager.GetBackupDetail, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }

            return result;

        }

        /// <summary>Execute Migraiotn</summary>
        internal void Migration(DmpDataAccess.Model.PluginVersion i_pluginVersion)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                // Fire-and-forget like GetApplicationinformation: a null event, no wait and no
                // result for the caller.
                if (this.mDisposed)
                {
                    throw new DmpCommon.Exceptions.SrvcObjectDisposedException(
                        DmpCommon.Definition.ModuleErrId.RequestProcessor,
                        ApiCode.NonTaskManager.Migration,
                        NonTaskManager.MODULE_NAME);
                }


                // The plugin version is passed to the request unchanged.
                NonTaskReqBase req = new NonTaskMigration(
                    i_pluginVersion,
                    400,
                    null,
                    this.ManagerCallback);

                lock (m_taskListlock)
                {
                    this.m_taskList.Add(req.GetHashCode(), req);
                }

                // requset execute
                object[] objs;
                objs = new object[] { req };
                // Any failure while the migration runs is handled in OnRequestExecute and does not
                // reach this caller.
                m_thread.Post((uint)MessageID.RequestExecute, objs);

                // return void

            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(DmpCommon.Definition.ModuleErrId.RequestProcessor,
                    ApiCode.NonTaskManager.Migration, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }

        }
        #endregion

        #region internal properties
        /// <summary>instance.</summary>
        /// <returns>an instance of TaskManager</returns>
        public static NonTaskManager Instance
        {
            get
            {
                // Double-checked locking: the unlocked test skips the lock once the instance
                // exists, and the test inside the lock stops two threads that both saw null from
                // constructing twice.
                if (m_instance == null)
                {
                    lock (m_lock)
                    {
                        if (m_instance == null)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, "create TaskManager");
                            // If the constructor throws, m_instance stays null and the exception
                            // reaches the caller of Instance.
                            m_instance = new NonTaskManager();
                        }
                    }
                }
                return m_instance;
            }
        }

        /// <summary>Thread</summary>
        /// <returns>SrvcThread</returns>
        internal SrvcThread Thread
        {
            get
            {
                // Returns null once Dispose(bool) has cleared the field.
                return this.m_thread;
            }
        }
        #endregion

        #region private method

        #region Management Service

        /// <summary>message process</summary>
        /// <param name="i_id">message id</param>
        /// <param name="i_objs">parameters</param>
        /// <returns>none</returns>
        private void messageProc(uint i_id, object[] i_objs)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                // Message ids other than the three handled values match no case and are ignored.
                switch (i_id)
                {

                    // API Requast execution
                    case (uint)MessageID.RequestExecute:
                        // RequestExecute carries the request in slot 0, as posted by the request
                        // methods.
                        OnRequestExecute((NonTaskReqBase)(i_objs[0]));
                        break;

                    // shutdown
                    case (uint)MessageID.Shutdown:
                        // Shutdown is posted with a null array, which this case never reads.
                        OnShutdown();
                        break;

                    // Dispose
                    case (uint)MessageID.Dispose:
                        // Dispose(bool) posts its wait event in slot 0.
                        OnDispose((ManualResetEvent)(i_objs[0]));
                        break;
                }

                // return void

            }
            catch (SrvcException)
            {
                // return void, no throw

            }
            catch (Exception e)
            {
                // Every exception ends here, logged or silently dropped, so none propagates back
                // into SrvcThread from this handler.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                // return void, no throw

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }
        }

        // request execute
        /// <summary>request execute</summary>
        /// <param name="req">API request</param>
        /// <returns>none</returns>
        private void OnRequestExecute(NonTaskReqBase req)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                // Disposer's timer is stopped before each request runs; ManagerCallback calls
                // SetTimer again once the list is empty and no shutdown is pending.
                Disposer.Instance.KillTimer();
                // Execute runs on the worker thread inside messageProc, not on the thread of the
                // method that posted the request.
                req.Execute();

                // return void

            }

            catch (SrvcException)
            {
                // On failure Finallize is called on the request; its own errors are swallowed so
                // this handler still returns normally.
                if (req != null)
                {
                    try
                    {
                        req.Finallize();
                    }
                    catch
                    {
                    }
                }

                // return void, no throw

            }
            catch (Exception e)
            {
                // Same cleanup for exceptions that are not SrvcException, after logging.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                if (req != null)
                {
                    try
                    {
                        req.Finallize();
                    }
                    catch
                    {
                    }
                }

                // return void, no throw

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }

        }


        /// <summary>shutdown all of the Task.</summary>
        private void OnShutdown()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                // Becomes true if any pending request's Terminate returns true; in that case the
                // shutdown event is left for ManagerCallback to set when the list becomes empty.
                bool isWaitTaskCompleate = false;

                lock (m_taskListlock)
                {
                    if (this.m_taskList.Count > 0)
                    {
                        // The list lock is held across every Terminate call, so no removal can
                        // change the dictionary during enumeration, which would otherwise throw
                        // InvalidOperationException.
                        foreach (NonTaskReqBase req in m_taskList.Values)
                        {
                            if (req == null)
                            {
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString());
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, "req is null.");

                                // A null entry aborts the loop; the catch below then signals the
                                // shutdown event at once, without waiting for other requests.
                                throw new SrvcBadValueException(DmpCommon.Definition.ModuleErrId.RequestProcessor,
                                    ApiCode.NonTaskManager.OnShutdown, "req is null.");
                            }

                            // Every request is asked to terminate, even after an earlier one has
                            // already returned true.
                            if (req.Terminate() == true)
                            {
                                isWaitTaskCompleate = true;
                            }
                        }
                    }
                }
                // shutdown or forcibly shotdown.
                if (isWaitTaskCompleate == false)
                {
                    // shutdown
                    if (this.mShutdownEvent != null)
                    {
                        // No request needs to be waited for, which includes an empty list, so the
                        // caller's event is set now. Example: with two pending requests whose
                        // Terminate both return false, the event is set here; if either returns
                        // true, ManagerCallback sets it later.
                        if (this.mShutdownEvent.SafeWaitHandle.IsClosed)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.information,
                                "mShutdownEvent SafeWaitHandle is Closed");
                        }
                        else
                        {
                            this.mShutdownEvent.Set();
                        }
                        this.mShutdownEvent = null;
                    }
                }

                // return void

            }
            catch (SrvcException)
            {
                // shutdown
                if (this.mShutdownEvent != null)
                {
                    // Any failure during termination still releases the shutdown waiter, so an
                    // error on this path does not leave it blocked.
                    if (this.mShutdownEvent.SafeWaitHandle.IsClosed)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.information,
                            "mShutdownEvent SafeWaitHandle is Closed");
                    }
                    else
                    {
                        this.mShutdownEvent.Set();
                    }
                    this.mShutdownEvent = null;
                }

                // return void, no throw

            }
            catch (Exception e)
            {
                // Same release for other exceptions, after logging; nothing is rethrown.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                // shutdown
                if (this.mShutdownEvent != null)
                {
                    if (this.mShutdownEvent.SafeWaitHandle.IsClosed)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.information,
                            "mShutdownEvent SafeWaitHandle is Closed");
                    }
                    else
                    {
                        this.mShutdownEvent.Set();
                    }
                    this.mShutdownEvent = null;
                }

                // return void, no throw

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>dispose</summary>
        /// <param name="manualResetEvent">manual reset event object for dispose</param>
        /// <returns>none</returns>
        private void OnDispose(ManualResetEvent manualResetEvent)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                // --------------------------------------------
                // set manual reset event 
                // --------------------------------------------
                if (manualResetEvent != null)
                {
                    // Setting this releases Dispose(bool), which is blocked in WaitOne on the same
                    // event; a null event is ignored.
                    manualResetEvent.Set();
                }

                // return void

            }
            catch (SrvcException)
            {
                // return void, no throw

            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                // return void, no throw

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }

        }
        #endregion


        /// <summary>Manager Callback method.</summary>
        /// <param name="objs">object array</param>
        private void ManagerCallback(object[] objs)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                // objs[0] is expected to be the completing request; any other object yields null
                // from the as-cast and is skipped, though the empty-list check in finally still
                // runs.
                NonTaskReqBase req = objs[0] as NonTaskReqBase;

                if (req != null)
                {
                    lock (m_taskListlock)
                    {
                        // Removal uses the same hash code as the Add; a key that is no longer
                        // present is ignored by Dictionary.Remove.
                        this.m_taskList.Remove(req.GetHashCode());
                    }
                    // Removal happens first, so a caller woken through this event no longer finds
                    // the request counted by GetTaskCount.
                    req.SetEvent();
                }


                // return void

            }
            catch (SrvcException)
            {
                // Unlike the handlers on the worker thread, this method rethrows, so failures go
                // back to whichever code invoked the callback.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(DmpCommon.Definition.ModuleErrId.RequestProcessor,
                    ApiCode.NonTaskManager.ManagerCallback, e.Message, e);
            }
            finally
            {
                // Runs even after an exception. When the list has just become empty, either no
                // shutdown is pending and Disposer's timer is restarted, or a shutdown is waiting
                // and its event is set and cleared, so a later empty list restarts the timer
                // instead.
                lock (m_taskListlock)
                {
                    if (this.m_taskList.Count == 0)
                    {
                        if (this.mShutdownEvent == null)
                        {
                            Disposer.Instance.SetTimer();
                        }
                        else
                        {
                            if (this.mShutdownEvent.SafeWaitHandle.IsClosed)
                            {
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.information,
                                    "mShutdownEvent SafeWaitHandle is Closed");
                            }
                            else
                            {
                                this.mShutdownEvent.Set();
                            }
                            this.mShutdownEvent = null;
                        }
                    }
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>get request time out</summary>
        private int GetRequestTimeOut()
        {
            int result = 0;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                // AppSettingsReader reads the appSettings section of the application
                // configuration; a missing key or a value that does not convert to int throws and
                // lands in a catch, which uses the default.
                AppSettingsReader reader = new AppSettingsReader();
                result = (int)reader.GetValue(KEY_REQUEST_TIMEOUT, result.GetType());

                // Values are only raised, never lowered: a configured 5000 becomes 30000, while
                // 45000 is kept.
                if (result < REQUEST_TIMEOUT)
                {
                    result = REQUEST_TIMEOUT;
                }

            }
            catch (SrvcException)
            {
                result = REQUEST_TIMEOUT;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                // Any failure, including a missing key, yields the 30000 ms default.
                result = REQUEST_TIMEOUT;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }

            return result;
        }


        /// <summary>get sync import time out</summary>
        private int GetSyncImportTimeOut()
        {
            int result = 0;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                AppSettingsReader reader = new AppSettingsReader();
                result = (int)reader.GetValue(KEY_SYNCIMPORT_TIMEOUT, result.GetType());

                // A configured 300000 is raised to 600000; 900000 is kept.
                if (result < SYNCIMPORT_TIMEOUT)
                {
                    result = SYNCIMPORT_TIMEOUT;
                }

            }
            catch (SrvcException)
            {
                result = SYNCIMPORT_TIMEOUT;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                // Any failure, including a missing key, yields the 600000 ms default.
                result = SYNCIMPORT_TIMEOUT;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }

            return result;
        }


        /// <summary>get test authenticate timeout</summary>
        private int GetTestAuthenticateTimeOut()
        {
            int result = 0;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceInString());

                AppSettingsReader reader = new AppSettingsReader();
                result = (int)reader.GetValue(KEY_TESTAUTH_TIMEOUT, result.GetType());

                // A configured 30000 becomes 60000; 120000 is kept.
                if (result < TESTAUTH_TIMEOUT)
                {
                    result = TESTAUTH_TIMEOUT;
                }

            }
            catch (SrvcException)
            {
                result = TESTAUTH_TIMEOUT;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.error, SrvcTrace.ErrorString(e));

                // Any failure, including a missing key, yields the 60000 ms default.
                result = TESTAUTH_TIMEOUT;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.verbose, SrvcTrace.TraceOutString());
            }

            return result;
        }

        #endregion
    }
}
