/*
 * Keeps a process-wide, lock-protected list of ExecutedTaskInfo requests and runs each one through
 * CommunicationTaskProcedure.Execute_withRetry, throttled by an execution counter. Enqueue runs
 * the front request at once while m_ExecCount is below m_ExecMax. Once the limit is reached,
 * Enqueue arms a periodic timer whose callback, TimerProcedure, keeps draining the list on a
 * thread-pool thread. The public methods, the private Dequeue, the timer callback and the Instance
 * getter all share the one static m_lock, so task execution happens while that lock is held and
 * blocks other callers until it returns. Only ExecCountClear lowers the counter, and Dispose
 * clears the list and releases the timer.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication
{
    /// <summary>
    /// Class for managing request queue
    /// </summary>
    public class RequestQueue : IDisposable
    {
        /// <summary>
        /// Start index
        /// </summary>
        private static readonly int START_INDEX = 0;

        /// <summary>
        /// instance
        /// </summary>
        private static volatile RequestQueue m_instance = null;

        /// <summary>
        /// Request queue
        /// </summary>
        private List<ExecutedTaskInfo> m_ReqQueue = new List<ExecutedTaskInfo>();

        /// <summary>
        /// Exec count
        /// </summary>
        private int m_ExecCount;

        /// <summary>
        /// Max task execution serial count
        /// </summary>
        private int m_ExecMax = 100;

        /// <summary>
        /// Time that process transfer is started
        /// </summary>
        private Timer m_timer;

        /// <summary>
        /// Timer state
        /// </summary>
        private bool m_BeginTimer;

        /// <summary>
        /// Timer time(milliseconds)
        /// </summary>
        private int m_TimerTime = 30 * 1000;

        /// <summary>
        /// Parameter lock object
        /// </summary>
        private static object m_lock = new object();

        /// <summary>
        /// Contractor
        /// </summary>
        private RequestQueue()
        {
            try
            {
                // Starting trace
                SrvcTrace.TraceStart(typeof(RequestQueue), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

                // Getting timer time
                CommunicationInfo communicationInfo = Utility.GetCommunicationInfo();
                // Values read from the communication configuration replace the field defaults of
                // 30000 ms and 100 executions. A read failure comes back as an SrvcException and
                // is rethrown, so no instance is created.
                m_TimerTime = communicationInfo.RequestQueueTimerInterval;
                m_ExecMax = communicationInfo.ExecTaskSerialMax;

                // Creating timer
                TimerCallback callback = new TimerCallback(TimerProcedure);
                // The timer is created disabled, with infinite due time and period, so the
                // callback never fires until StartTimer arms it.
                m_timer = new Timer(callback, null, Timeout.Infinite, Timeout.Infinite);
            }
            catch (SrvcException)
            {
                // Throw it to upper layer
                throw;
            }
            catch (Exception ex)
            {
                // Trace the exception and wrap it with SrvsGeneralException then throw it
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Wraps any non-service exception with the Communication module id and the
                // constructor's API code, so callers only see the service exception family.
                throw new SrvcGeneralException(ModuleErrId.Communication, ApiCode.RequestQueue.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~RequestQueue()
        {
            try
            {
                // Called with false from the finalizer. Any exception is swallowed because an
                // exception escaping a finalizer would end the process.
                Dispose(false);
            }
            catch
            { }
        }

        // Public methods

        /// <summary>
        /// Enqueue request [Synchronized]
        /// </summary>
        /// <param name="i_reqInfo">Request information</param>
        public void Enqueue(ExecutedTaskInfo i_reqInfo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                // The lock is held for the whole method, so the immediate execution below also
                // runs under it and is serialised with the timer callback and other enqueues.
                lock (m_lock)
                {
                    // Enquqe task parameters to queue
                    m_ReqQueue.Add(i_reqInfo);
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL, "m_ReqQueue.Count {0}", m_ReqQueue.Count);

                    // If not during timed execution
                    if (m_BeginTimer == false)
                    {
                        // Example with m_ExecMax 100: the first 100 enqueues each run at once, and
                        // the 101st stays queued and arms the timer. While the timer is armed, new
                        // requests are only appended and wait for TimerProcedure.
                        if (m_ExecCount >= m_ExecMax)
                        {
                            // Start timer
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, "Enqueue TaskMax");
                            StartTimer();
                        }
                        else
                        {
                            // Execute task
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, "Enqueue else");
                            // Takes index 0 rather than the item just added, which keeps
                            // first-in-first-out order if anything is still pending.
                            Dequeue(START_INDEX);
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                // Throw it to upper layer
                throw;
            }
            catch (Exception ex)
            {
                // Trace the exception and wrap it with SrvsGeneralException then throw it
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.Communication, ApiCode.RequestQueue.Enqueue, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Dequeue specified queue [Synchronized]
        /// </summary>
        /// <param name="i_reqInfo">Task informaiton for dequeue</param>
        /// <returns>Exist queue or not</returns>
        public bool Dequeue(ExecutedTaskInfo i_reqInfo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                // Stays false when no queued entry matches, and the method then returns false
                // without executing anything.
                bool flg = false;

                lock (m_lock)
                {
                    // Search task information
                    for (int i = 0; i < m_ReqQueue.Count; i++)
                    {
                        ExecutedTaskInfo etinfo = m_ReqQueue[i];

                        // A match needs both RegisteredTaskId and ExecutedTaskId to be equal, and
                        // only the first matching entry is taken, so any duplicates behind it stay
                        // queued. The private Dequeue both removes and executes the entry, so this
                        // call runs the task immediately regardless of m_ExecMax.
                        if (etinfo.ClientTaskIds.RegisteredTaskId == i_reqInfo.ClientTaskIds.RegisteredTaskId &&
                            etinfo.ClientTaskIds.ExecutedTaskId == i_reqInfo.ClientTaskIds.ExecutedTaskId)
                        {
                            // If task information hit, then dequeued
                            flg = true;
                            Dequeue(i);
                            break;
                        }
                    }
                }

                return flg;
            }
            catch (SrvcException)
            {
                // Throw it to upper layer
                throw;
            }
            catch (Exception ex)
            {
                // Trace the exception and wrap it with SrvsGeneralException then throw it
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.Communication, ApiCode.RequestQueue.Dequeue1, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Dequeue all queue [Synchronized]
        /// </summary>
        public void AllDequeue()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                lock (m_lock)
                {
                    // Disarms the timer before draining, because the list will be empty afterwards
                    // and TimerProcedure would have nothing left to process.
                    EndTimer();
                    // Every remaining request runs in queue order, ignoring m_ExecMax and raising
                    // m_ExecCount for each. If an execution throws, the loop stops, the exception
                    // is wrapped, and later requests stay queued with the timer already disarmed.
                    while (m_ReqQueue.Count > 0)
                    {                       
						Dequeue(START_INDEX);
                    }
                }
            }
            catch (SrvcException)
            {
                // Throw it to upper layer
                throw;
            }
            catch (Exception ex)
            {
                // Trace the exception and wrap it with SrvsGeneralException then throw it
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.Communication, ApiCode.RequestQueue.AllDequeue, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Exec count clear
        /// </summary>
        public void ExecCountClear()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                // Resetting to zero reopens the budget: the next timer tick can run up to
                // m_ExecMax more requests, and Enqueue runs requests at once whenever the timer is
                // not armed.
                lock (m_lock)
                {
                    // Exec count clear
                    m_ExecCount = 0;
                }
            }
            catch (Exception ex)
            {
                // Trace the exception and wrap it with SrvsGeneralException then throw it
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.Communication, ApiCode.RequestQueue.ExecCountClear, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Return are there queue of specific task information 
        /// </summary>
        /// <param name="i_executeTaskInf">Task execute information</param>
        /// <returns>result</returns>
        public bool Contains(ExecutedTaskInfo i_executeTaskInf)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                bool result = false;

                lock (m_lock)
                {
                    // Search task informaton
                    foreach (ExecutedTaskInfo etinfo in m_ReqQueue)
                    {
                        // Uses the same two-id match as Dequeue(ExecutedTaskInfo) but only reports
                        // presence; the entry stays queued and nothing is executed.
                        if (etinfo.ClientTaskIds.RegisteredTaskId == i_executeTaskInf.ClientTaskIds.RegisteredTaskId &&
                            etinfo.ClientTaskIds.ExecutedTaskId == i_executeTaskInf.ClientTaskIds.ExecutedTaskId)
                        {
                            // If task information hit
                            result = true;
                            break;
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // Trace the exception and wrap it with SrvsGeneralException then throw it
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.Communication, ApiCode.RequestQueue.Contains, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

                // Cleanup runs with true here and the finalizer is then suppressed, so
                // Dispose(false) does not run a second time for this object. Errors are traced and
                // swallowed.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (SrvcException)
            { }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        // Public property

        /// <summary>
        /// Instance of entity
        /// </summary>
        public static RequestQueue Instance
        {
            get
            {
                // Double-checked locking: the unlocked test avoids taking m_lock on every access.
                // The volatile field and the second test under the lock keep racing threads from
                // constructing two instances.
                if (m_instance == null)
                {
                    lock (m_lock)
                    {
                        if (m_instance == null)
                        {
                            m_instance = new RequestQueue();
                        }
                    }
                }

                return m_instance;
            }

            set
            {
                // The setter replaces the shared instance without disposing the previous one.
                // Assigning null makes the next get construct a fresh queue that rereads the
                // configuration.
                m_instance = value;
            }
        }

        // Private methods

        /// <summary>
        /// Dequeue task and execute
        /// </summary>
        private void Dequeue(int i_idx)
        {
            // Every caller invokes this while already holding m_lock. i_idx must be a valid
            // position; callers pass START_INDEX or the index of a match they just found.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            // The request is removed before it is executed. If Execute_withRetry throws, the
            // request is already gone from the list and m_ExecCount is not incremented.
            try
            {
                //現在の列数確認
                if (m_ReqQueue.Count <= 0)
                {
                    // With an empty list nothing is executed and the counter is not raised.
                    return;
                }

                // Fetch data from asked index
                ExecutedTaskInfo reqInfo = m_ReqQueue[i_idx];

                // Dequeue
                m_ReqQueue.RemoveAt(i_idx);

                // Create task procedure
                CommunicationTaskProcedure etRun = new CommunicationTaskProcedure();

                // Execute task
                etRun.Execute_withRetry(reqInfo);

                //現在の実行数count up
                m_ExecCount++;
            }
            catch (SrvcException)
            {
                // Throw it to upper layer
                throw;
            }
            catch (Exception ex)
            {
                // Trace the exception and wrap it with SrvsGeneralException then throw it
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.Communication, ApiCode.RequestQueue.AllDequeue, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Start timer
        /// </summary>
        private void StartTimer()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                if (m_BeginTimer == false)
                {
                    // Start timer
                    m_BeginTimer = true;
                    // Due time and period are both m_TimerTime. For example, 30000 gives a first
                    // tick 30 s after arming and then one every 30 s until EndTimer disarms it.
                    // The m_BeginTimer check keeps a repeated call from restarting the countdown.
                    m_timer.Change(m_TimerTime, m_TimerTime);
                }
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// End timer
        /// </summary>
        private void EndTimer()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                if (m_BeginTimer == true)
                {
                    // End timer
                    m_timer.Change(Timeout.Infinite, Timeout.Infinite);
                    // Clearing the flag after disarming lets the next Enqueue either execute
                    // directly or arm the timer anew.
                    m_BeginTimer = false;
                }
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Process when timer is time-out
        /// </summary>
        /// <param name="i_extra">Parameter</param>
        private void TimerProcedure(object i_extra)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                // Runs on a thread-pool thread; taking m_lock makes a tick wait for any
                // in-progress Enqueue execution to finish.
                lock (m_lock)
                {
                    while (m_ReqQueue.Count > 0)
                    {
                        // The limit stops draining only while the worker process is alive; if
                        // IsAliveWP reports false, requests keep executing past m_ExecMax.
                        // Example: with m_ExecMax 100, m_ExecCount 100, three queued and the
                        // worker alive, the loop breaks at once and all three wait for a later
                        // tick.
                        if (m_ExecCount >= m_ExecMax)
                        {
                            if (Utility.IsAliveWP())
                            {
                                break;
                            }
                        }
                        Dequeue(START_INDEX);
                    }
                    // The timer is disarmed only when the list is empty; with requests left it
                    // keeps firing every m_TimerTime.
                    if (m_ReqQueue.Count == 0)
                    {
                        EndTimer();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are traced and not rethrown, since an exception escaping a timer
                // callback on a thread-pool thread would terminate the process.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="i_bDisposing">Whether disposing or not</param>
        private void Dispose(bool i_bDisposing)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

                // Setting the list and the timer to null makes a second call a no-op for both.
                if (m_ReqQueue != null)
                {
                    m_ReqQueue.Clear();
                    m_ReqQueue = null;
                }

                if (m_timer != null)
                {
                    m_timer.Dispose();
                    m_timer = null;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                return;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }
    }
}
