using System;
using System.Collections.Generic;
using System.Threading;
using System.Configuration;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.CommandQueue;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Eagle;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    class TargetManager : IDisposable
    {
        #region private member
        private static readonly string TARGET_MGR_THREAD_NAME = "TargetManagerThread";

        private static readonly int TIMER_CYCLE    = 5000;

        private static readonly string KEY_TARGET_TIMER_CYCLE = "TargetTimerCycle";

        private static readonly int IMPORT_SUSPEND_COUNT = 6;

        private static readonly int EXPORT_SUSPEND_COUNT = 6;

        private static readonly int ERASE_SUSPEND_COUNT = 1;

        private static readonly string KEY_IMPORT_SUSPEND_COUNT = "ImportSuspendCount";

        private static readonly string KEY_EXPORT_SUSPEND_COUNT = "ExportSuspendCount";

        private static readonly string KEY_ERASE_SUSPEND_COUNT = "EraseSuspendCount";

        private static readonly int TOKEN_UPDATE_INTERVAL = 300;

        private static readonly string KEY_TOKEN_UPDATE_INTERVAL = "TokenUpdateInverval";

        // Singleton instance
        private static volatile TargetManager m_instance = null;

        // Locker object
        private static Object m_lock = new Object();

        // Thread of target manager
        private SrvcThread m_thread = null;

        // Object list type is Target
        private Dictionary<Int64, Target> m_targetList
            = new Dictionary<long, Target>();

        private static Object m_targetListlock = new Object();

        private bool mIsDisposed = false;

        private ManualResetEvent mShutdownEvent = null;

        private int mTimerId = 0;

        private int mTimerInterval = TIMER_CYCLE;

        private int m_importSuspendCount = IMPORT_SUSPEND_COUNT;

        private int m_exportSuspendCount = EXPORT_SUSPEND_COUNT;

        private int m_eraseSuspendCount = ERASE_SUSPEND_COUNT;

        private int m_tokenUpdateInterval = TOKEN_UPDATE_INTERVAL;
        #endregion

        #region Message ID
        /// <summary>
        /// Message ids handled by the target manager thread.
        /// </summary>
        internal enum MessageID : uint
        {
            Execute = 0,
            Initialize = 1,
            Terminate = 2,
            Dispose = 3,
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The constructor
        /// </summary>
        private TargetManager()
        {
            try
            {
#if TRACE_ON
                SrvcTrace.TraceStart(typeof(TargetManager),
                    Definition.InfoXMLFilePath.GetInfoXmlFilePath(
                    Definition.InfoXMLFilePath.InfoXmlFileType.WorkerProcess));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceInString());
#endif
                // creates target manager thread
                // note: This thread with message pump role.
                // asynchronous with Device Target Collector.
                this.m_thread = new SrvcThread(
                    TargetManager.TARGET_MGR_THREAD_NAME,
                    this.messageProc);
                this.m_thread.Create();

                // called initialize function with non-asynchronous
                using (ManualResetEvent ev = new ManualResetEvent(false))
                {
                    object[] objs = { ev };
                    this.m_thread.Post((uint)MessageID.Initialize, objs);
                    if (!ev.WaitOne())
                    {
#if TRACE_ON
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.E, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.E,
                            "Time out");
#endif
                        throw new SrvcGeneralException(ModuleErrId.DeviceTarget,
                            ApiCode.TargetManager.Constract, "Time out");
                    }
                    ev.Close();
                }
            }
            catch (SrvcException)
            {
                //Use for Unit Test.
                throw;
            }
            catch (Exception e)
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.E, SrvcTrace.ErrorString(e));
#endif
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget,
                    ApiCode.TargetManager.Constract, e.Message, e);
            }
            finally
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceOutString());
#endif
            }
        }

        #endregion

        #region Singleton instance
        /// <summary>
        /// Singleton instance.
        /// </summary>
        /// <remarks>
        /// Creates target manager singleton instance.
        /// </remarks>
        public static TargetManager Instance
        {
            get
            {
                if (TargetManager.m_instance == null)
                {
                    lock (m_lock)
                    {
                        if (TargetManager.m_instance == null)
                            TargetManager.m_instance = new TargetManager();
                    }
                }

                return TargetManager.m_instance;
            }
        }

        #endregion

        #region Dispose pattern
        /// <summary>
        /// Clean up managed resources and unmanaged resources.
        /// </summary>
        /// <remarks>
        /// This method is called by user code to clean up both managed and unmanaged resources.
        /// </remarks>
        public void Dispose()
        {
#if TRACE_ON
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.S,
                SrvcTrace.TraceInString());
#endif

            try
            {
                this.Dispose(true);

                // This object will be cleaned up by the Dispose method.
                // Therefore, you should call GC.SupressFinalize to
                // take this object off the finalization queue 
                // and prevent finalization code for this object
                // from executing a second time.
                GC.SuppressFinalize(this);
            }
            catch
            {
                //Do nothing.
            }
            finally
            {
#if TRACE_ON
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.S,
                    SrvcTrace.TraceOutString());
#endif
            }
        }

        #endregion

        #region ShutDown
        /// <summary>
        /// <para>Shutdown the Target Manager.</para>
        /// </summary>
        internal void Shutdown()
        {
            try
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceInString());
#endif
                this.mShutdownEvent = new ManualResetEvent(false);
                using (ManualResetEvent ev = this.mShutdownEvent)
                {
                    bool waitFlg = false;

                    // locks target list object
                    lock (m_targetListlock)
                    {
                        if (m_targetList != null)
                        {
                            // Target unit(TargetGroupID and TargetType) shutdown each.
                            if (m_targetList.Count > 0)
                            {
                                foreach (Target t in this.m_targetList.Values)
                                {
                                    if (t == null)
                                    {
#if TRACE_ON
                                        SrvcTrace.WriteLine(
                                            SrvcTrace.TraceLevel.W,
                                            "target is null");
#endif
                                    }
                                    // After checking the process that is currently executing,
                                    // waiting processing when executing there is
                                    else if (t.ShutDown() == true)
                                        waitFlg = true;
                                }
                            }
                        }
#if TRACE_ON
                        else
                        {
                            SrvcTrace.WriteLine(
                                SrvcTrace.TraceLevel.W,
                                "m_targetTable is null");
                        }
#endif
                    }

                    // waits for the processing of shut down
                    if (waitFlg == true)
                        this.mShutdownEvent.WaitOne();

                    this.mShutdownEvent.Close();
                }
                this.mShutdownEvent = null;
            }
            catch (SrvcException)
            {
                //Use for Unit Test.
                throw;
            }
            catch (Exception e)
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.E, SrvcTrace.ErrorString(e));
#endif

                throw new SrvcGeneralException(ModuleErrId.DeviceTarget,
                    ApiCode.TargetManager.Shutdown, e.Message, e);
            }
            finally
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceOutString());
#endif
            }
        }

        #endregion

        #region public method

        internal SrvcThread Thread
        {
            get
            {
                return this.m_thread;
            }
        }

        #endregion

        #region Internal method
        /// <summary>
        /// flag value to show the method is called
        /// </summary>
        /// <remarks>never called from inside of this method.</remarks>
        internal bool IsDisposed
        {
            get
            {
                return this.mIsDisposed;
            }
        }
        #endregion

        #region Target management
        /// <summary>
        /// <para>Message procedure.</para>
        /// </summary>
        /// <param name="i_id">message id</param>
        /// <param name="i_objs">parameter object</param>
        private void messageProc(uint i_id, object[] i_objs)
        {
            try
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceInString());
#endif

                switch (i_id)
                {
                    // Execute.
                    case (uint)MessageID.Execute:
                        {
                            this.OnExecute(
                                (DeviceTargetData)i_objs[0],
                                (CommandBase)i_objs[1]);
                        }
                        break;
                    // Initialize.
                    case (uint)MessageID.Initialize:
                        {
                            this.OnInitialize(
                                (ManualResetEvent)i_objs[0]);
                        }
                        break;
                    // Dispose.
                    case (uint)MessageID.Dispose:
                        {
                            this.OnDispose(
                                (ManualResetEvent)i_objs[0]);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (SrvcException)
            {
                //Use for Unit Test.
                return;
            }
            catch (Exception e)
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.E, SrvcTrace.ErrorString(e));
#endif
            }
            finally
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceOutString());
#endif
            }
        }

        /// <summary>
        /// Reads the settings and starts the timer.
        /// </summary>
        /// <param name="ev">event set when initialization is done</param>
        private void OnInitialize(ManualResetEvent ev)
        {
            try
            {
#if TRACE_ON
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceInString());
#endif

                this.mTimerInterval = GetTimerCycle();

                this.getDefaultValue();

                this.mTimerId = SrvcTimer.SetTimer(this.mTimerInterval, OnTimer, null);

                // Emits Initialize event
                ev.Set();
            }
            catch (SrvcException)
            {
                //Use for Unit Test.
                return;
            }
            catch (Exception e)
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.E, SrvcTrace.ErrorString(e));
#endif
            }
            finally
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceOutString());
#endif
            }
        }

        /// <summary>
        /// This method manages target from DeviceTarget and send command to the device.
        /// </summary>
        /// <param name="targetData">A data such as TargetGroupID and TargetType.</param>
        /// <param name="command">Command Class.</param>
        private void OnExecute(
            DeviceTargetData targetData,
            CommandBase command)
        {
            try
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceInString());
#endif

                // Gets target class instance corresponding to targetData.
                // CreateTarget when the target isn't exist.
                Target target = GetTarget(targetData);

                //Sets a maximum number of temporary suspend.
                setSuspendCount(command); // *一時停止最大数の設定

                // Adds the command to end of list
                target.AddCommand(command);

                //Adds a top command of target to command queue.
                ToCommandQueue(target);

                // execute command queue. 
                CommandQueue.Instance.ExecuteQueue();
            }
            catch (SrvcThreadPoolException eThreadPool)
            {
                CommandBase errCommand = eThreadPool.Tempobject as CommandBase;

                if (errCommand == null)
                {
#if TRACE_ON
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.E, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.E,
                        "errCommand is null.");
#endif
                }
                else
                {
                    //Finish Transaction.
                    errCommand.ThreadPoolExceptionFinishCommand();
                }
            }
            catch (SrvcException)
            {
                //Use for Unit Test.
                return;
            }
            catch (Exception e)
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.E, SrvcTrace.ErrorString(e));
#endif
            }
            finally
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceOutString());
#endif
            }
        }

        /// <summary>
        /// Gets target class instance corresponding to targetData.
        /// Add a target-instance when the target doesn't exist in targetList.
        /// </summary>
        /// <param name="targetData">A data such as TargetGroupID and TargetType.</param>
        /// <returns>Add a target-instance.</returns>
        private Target GetTarget(DeviceTargetData targetData)
        {
#if TRACE_ON
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceInString());
#endif
            Target target = null;
            try
            {
                // locks target table object
                lock (m_targetListlock)
                {
                    // checks target table if the table doesn't match targetGroupID
                    if
                    (
                        !m_targetList.TryGetValue(targetData.TargetID, out target)
                    )
                    {
                        // Creates new target.
#if TRACE_ON
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, "create Target");
#endif
                        target = new Target(
                            targetData.TargetID,
                            this.EndTargetCommandCb);

                        // adds new target to target table
#if TRACE_ON
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, "Add Target");
#endif
                        m_targetList.Add(
                            target.Id,
                            target);
                    }
                }
                return target;
            }
            catch (SrvcException)
            {
                //Use for Unit Test.
                throw;
            }
            catch (Exception e)
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.E, SrvcTrace.ErrorString(e));
#endif
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget,
                    ApiCode.TargetManager.GetTarget, e.Message, e);
            }
            finally
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceOutString());
#endif
            }
        }

        /// <summary>
        ///   <para>Executes the specified operation of target.</para>
        /// </summary>
        /// <param name="target"></param>
        private void ToCommandQueue(Target target)
        {
            try
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceInString());
#endif

                // gets top command from target
                CommandBase command = target.GetNextCommand();
                if (command == null)
                {
                    // locks target list object
                    lock (m_targetListlock)
                    {
                        // removes target from target list
                        m_targetList.Remove(target.Id);
                    }
                    return;
                }

                if (command.Status == (uint)ItemBase.StatusKind.Wait)
                {
                    // changes the status of command to Executing (queued)
                    command.Status = (uint)ItemBase.StatusKind.Executing;

                    // enqueue command to command queue
                    CommandQueue.Instance.Enqueue((ICommand)command);
                }

                CommandBase waitTerminateCommand = target.GetWaitTerminateCommand();
                if (waitTerminateCommand != null)
                {
                    // changes the status of command to Executing (queued)
                    waitTerminateCommand.Status = (uint)ItemBase.StatusKind.Executing;

                    // changes the priority of command queue
                    waitTerminateCommand.ChangePriority(CommandPriority.Highest);

                    // enqueue command to command queue
                    CommandQueue.Instance.Enqueue((ICommand)waitTerminateCommand);
                }
            }
            catch (SrvcException)
            {
                //Use for Unit Test.
                throw;
            }
            catch (Exception e)
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.E, SrvcTrace.ErrorString(e));
#endif
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget,
                    ApiCode.TargetManager.ToCommandQueue, e.Message, e);
            }
            finally
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceOutString());
#endif
            }
        }

        /// <summary>
        ///   <para>This method is called by the command to inform the end</para>
        /// </summary>
        /// <param name="target">Sender(Target).</param>
        /// <param name="command">Sender(Command).</param>
        private void EndTargetCommandCb(
            Target target,
            CommandBase command)
        {
            try
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceInString());
#endif

                CommandQueue.Instance.Dequeue((ICommand)command);

                // adds next command to command queue
                ToCommandQueue(target);

                // execute the top command of command queue 
                CommandQueue.Instance.ExecuteQueue();

                // if there is no target and shutdown event
                lock (m_targetListlock)
                {
                    if (this.m_targetList.Count == 0
                        && this.mShutdownEvent != null)
                    {
                        if (this.mShutdownEvent.SafeWaitHandle.IsClosed == true)
                        {
#if TRACE_ON
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.W,
                                "mShutdownEvent SafeWaitHandle is Closed");
#endif
                        }
                        else
                        {
                            this.mShutdownEvent.Set();
                        }
                    }
                }
            }
            catch (SrvcThreadPoolException eThreadPool)
            {
                CommandBase errCommand = eThreadPool.Tempobject as CommandBase;

                if (errCommand == null)
                {
#if TRACE_ON
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.E, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.E,
                        "errCommand is null.");
#endif
                }
                else
                {
                    //Finish Transaction.
                    errCommand.ThreadPoolExceptionFinishCommand();
                }
            }
            catch (SrvcException)
            {
                //Use for Unit Test.
                return;
            }
            catch (Exception e)
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.E, SrvcTrace.ErrorString(e));
#endif
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget,
                    ApiCode.TargetManager.EndTargetCommandCb, e.Message, e);
            }
            finally
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceOutString());
#endif
            }
        }

        #endregion
        #region Dispose pattern
        /// <summary>
        /// Clean up managed resources and unmanaged resources.
        /// </summary>
        /// <remarks>
        /// This method is called by user code to clean up both managed and unmanaged resources.
        /// </remarks>
        /// <param name="disposing">
        /// true: Release the managed resources and the unmanaged resources.<br />
        /// false: Release only the unmanaged resources.
        /// </param>
        private void Dispose(bool disposing)
        {
            try
            {
                if (this.mIsDisposed == false)
                {
                    this.mIsDisposed = true;

                    if (disposing == true)
                    {
                        // Deletes thread after Dispose Event in Thread.
                        try
                        {
                            // Set the event to dispose thread
                            using (ManualResetEvent ev = new ManualResetEvent(false))
                            {
                                object[] objs = { ev };
                                this.m_thread.Post(
                                    (uint)MessageID.Dispose,
                                    objs);

                                ev.WaitOne();
                                ev.Close();
                            }
                        }
                        catch
                        {
                            //Do nothing.
                        }
                        try
                        {
                            this.m_thread.Destroy();
                        }
                        catch
                        {
                            //Do nothing.
                        }
                        try
                        {
                            this.m_thread.Dispose();
                        }
                        catch
                        {
                            //Do nothing.
                        }
                    }
                }
                this.m_thread = null;
            }
            catch
            {
                //Do nothing.
            }
        }

        /// <summary>
        /// The destructor that called by the GC.
        /// </summary>
        ~TargetManager()
        {
            try
            {
                // Do not re-create Dispose clean-up code here.
                // Calling Dispose(false) is optimal for readability and maintainability.
                this.Dispose(false);
            }
            catch
            {
                //Do nothing.
            }
        }

        #endregion

        #region Private Method

        /// <summary>
        ///   <para>The event to dispose thread.</para>
        /// </summary>
        /// <param name="manualResetEvent">
        ///    manual reset event used for synchornization</param>
        private void OnDispose(ManualResetEvent manualResetEvent)
        {
            try
            {
#if TRACE_ON
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.S,
                    SrvcTrace.TraceInString());
#endif

                // Emit Dispose event
                if (manualResetEvent != null)
                    manualResetEvent.Set();
            }
            catch (SrvcException)
            {
                //Use for Unit Test.
                return;
            }
            catch (Exception e)
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.E,
                    SrvcTrace.ErrorString(e));
#endif
            }
            finally
            {
#if TRACE_ON
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.S,
                    SrvcTrace.TraceOutString());
#endif
            }
        }

        /// <summary>
        /// Timer callback: re-enables the targets and sets the next timer.
        /// </summary>
        /// <param name="obj">timer parameter (unused)</param>
        private void OnTimer(object obj)
        {
            try
            {
#if TRACE_ON
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.S,
                    SrvcTrace.TraceInString());
#endif

                if (this.mTimerId != 0)
                    SrvcTimer.KillTimer(this.mTimerId);

                this.mTimerId = 0;

                // exec Update if not Disposed
                if (this.mIsDisposed == false)
                {
                    SetAllReqCanExec();

                    //set the next timer
                    this.mTimerId =
                        SrvcTimer.SetTimer(
                        m_instance.mTimerInterval,
                        this.OnTimer,
                        null);
                }
            }
            catch (SrvcException)
            {
                //Use for Unit Test.
                return;
            }
            catch (Exception e)
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.E,
                    SrvcTrace.ErrorString(e));
#endif
            }
            finally
            {
#if TRACE_ON
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.S,
                    SrvcTrace.TraceOutString());
#endif
            }
        }

        /// <summary>
        /// <para>Sets the flag indicating whether the setting of
        /// device is an update permission for all the Target instance.</para>
        /// </summary>
        private void SetAllReqCanExec()
        {
            try
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceInString());
#endif

                lock (m_targetListlock)
                {
                    foreach (Target target in m_targetList.Values)
                    {
                        target.SetReqCanExec(m_tokenUpdateInterval);
                        ToCommandQueue(target);
                        CommandQueue.Instance.ExecuteQueue();
                    }
                }

            }
            catch (SrvcException)
            {
                //Use for Unit Test.
                return;
            }
            catch (Exception e)
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.E, SrvcTrace.ErrorString(e));
#endif
            }
            finally
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceOutString());
#endif
            }
        }

        /// <summary>
        /// <para>Gets an action interval of the timer.</para>
        /// </summary>
        /// <returns>A value Timer cycle of configuration file.</returns>
        /// <remarks>
        ///  Action interval is obtained from the configuration file.
        /// </remarks>
        private int GetTimerCycle()
        {
            int timerInterval = 0;
            try
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S, SrvcTrace.TraceInString());
#endif

                AppSettingsReader stringReader = new AppSettingsReader();
                timerInterval =
                    (int)stringReader.GetValue(
                    KEY_TARGET_TIMER_CYCLE,
                    timerInterval.GetType());
            }
            catch (SrvcException)
            {
                timerInterval = TIMER_CYCLE;
            }
            catch (Exception e)
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.W, SrvcTrace.ErrorString(e));
#endif
                timerInterval = TIMER_CYCLE;
            }
            finally
            {
#if TRACE_ON
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.S,
                    SrvcTrace.TraceOutString());
#endif
            }

            return timerInterval;
        }

        /// <summary>
        /// Sets DefaultValues.
        /// </summary>
        private void getDefaultValue()
        {
            try
            {
#if TRACE_ON
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.S,
                    SrvcTrace.TraceInString());
#endif
                AppSettingsReader reader = new AppSettingsReader();

                // 一時停止最大回数のデフォルト値取得
                try
                {
                    this.m_importSuspendCount =
                        (int)reader.GetValue(
                        KEY_IMPORT_SUSPEND_COUNT,
                        this.m_importSuspendCount.GetType());
                }
                catch
                {
                    this.m_importSuspendCount = IMPORT_SUSPEND_COUNT;
                }

                // エクスポート一時停止最大回数のデフォルト値取得
                try
                {
                    this.m_exportSuspendCount =
                        (int)reader.GetValue(
                        KEY_EXPORT_SUSPEND_COUNT,
                        this.m_exportSuspendCount.GetType());
                }
                catch
                {
                    this.m_exportSuspendCount = EXPORT_SUSPEND_COUNT;
                }

                // 初期化一時停止最大回数のデフォルト値取得
                try
                {
                    this.m_eraseSuspendCount =
                        (int)reader.GetValue(
                        KEY_ERASE_SUSPEND_COUNT,
                        this.m_eraseSuspendCount.GetType());
                }
                catch
                {
                    this.m_eraseSuspendCount = ERASE_SUSPEND_COUNT;
                }

                // Token更新間隔のデフォルト値取得
                try
                {
                    this.m_tokenUpdateInterval =
                        (int)reader.GetValue(
                        KEY_TOKEN_UPDATE_INTERVAL,
                        this.m_tokenUpdateInterval.GetType());
                }
                catch
                {
                    this.m_tokenUpdateInterval = TOKEN_UPDATE_INTERVAL;
                }
            }
            catch (SrvcException)
            {
                //Use for Unit Test.
                m_importSuspendCount = IMPORT_SUSPEND_COUNT;
                m_exportSuspendCount = EXPORT_SUSPEND_COUNT;
                m_eraseSuspendCount = ERASE_SUSPEND_COUNT;
                m_tokenUpdateInterval = TOKEN_UPDATE_INTERVAL;
                return;
            }
            catch (Exception e)
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.W,
                    SrvcTrace.ErrorString(e));
#endif
                m_importSuspendCount = IMPORT_SUSPEND_COUNT;
                m_exportSuspendCount = EXPORT_SUSPEND_COUNT;
                m_eraseSuspendCount = ERASE_SUSPEND_COUNT;
                m_tokenUpdateInterval = TOKEN_UPDATE_INTERVAL;
            }
            finally
            {
#if TRACE_ON
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.S,
                    SrvcTrace.TraceOutString());
#endif
            }
        }

        /// <summary>
        /// 一時停止最大回数を設定する
        /// </summary>
        /// <param name="i_command">コマンド</param>
        private void setSuspendCount(CommandBase i_command)
        {
            if (i_command is CommandBackup)
            {
                i_command.SuspendMaxCount = this.m_exportSuspendCount;
            }
            else if (i_command is CommandDeleteSetting)
            {
                i_command.SuspendMaxCount = this.m_eraseSuspendCount;
            }
            else if (i_command is CommandDistributeSetting)
            {
                i_command.SuspendMaxCount = this.m_importSuspendCount;
            }
        }

        #endregion
    }
}
