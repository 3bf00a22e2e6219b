/*
 * Runs file commands as a process-wide singleton that keeps a waiting dictionary and a running
 * dictionary, both keyed by each command's GetHashCode, and only adds to the running one while its
 * count is below a limit read from app.config. Messages reach messageProc on a service thread:
 * Execute stores a command and fills free slots by handing commands to the .NET thread pool,
 * Terminate marks waiting commands as terminated, and Dispose signals an event. Each command gets
 * EndCommand as its completion callback, which drops it from the dictionaries and starts the next
 * waiting ones.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.CommandQueue;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer
{
    /// <summary>
    /// Class to manage file exporting process
    /// </summary>
    internal class FileManager : IDisposable
    {
        #region Private Field

        /// <summary>
        /// Name given to the service thread created in the constructor, whose posted messages are
        /// handled by messageProc.
        /// </summary>
        private static readonly string FILE_MGR_THREAD_NAME = "FileManagerThread";

        /// <summary>
        /// maximum execute count.
        /// </summary>
        private static readonly int MAX_EXECUTE_COUNT = 10;

        /// <summary>
        /// Key to get maximum execute count from app.config
        /// </summary>
        private static readonly string EXEC_QUEUE_SIZE = "FileAccessExecQueueCount";

        /// <summary>
        /// Instance lock object
        /// </summary>
        private static volatile FileManager m_instance = null;
        /// <summary>
        /// Used only by Instance to serialize first creation; m_instance is volatile so the
        /// unlocked first check sees a fully constructed object once the reference is set. The
        /// command dictionaries are guarded separately by locking m_executeCommandList.
        /// </summary>
        private static object m_lock = new object();

        /// <summary>
        /// ServiceThread
        /// </summary>
        private SrvcThread m_thread;

        /// <summary>
        /// The flag of disposed.
        /// </summary>
        private bool m_IsDisposed;

        /// <summary>
        /// Command queue.
        /// </summary>
        private Dictionary<int, ICommand> m_CommandList = new Dictionary<int, ICommand>();

        /// <summary>
        /// Command queue executing.
        /// </summary>
        private Dictionary<int, ICommand> m_executeCommandList = new Dictionary<int, ICommand>();

        /// <summary>
        /// maximum execute count.
        /// </summary>
        private int m_maxExecuteCount = MAX_EXECUTE_COUNT;

        #endregion

        #region internal enum

        /// <summary>
        /// Ids posted to the service thread and matched in messageProc, numbered implicitly from 0:
        /// Execute 0, Initialize 1, Terminate 2, Dispose 3. messageProc has no case for Initialize,
        /// so such a message produces only trace output.
        /// </summary>
        internal enum MessageID : uint
        {
            /// <summary>
            /// Start command execute.
            /// </summary>
            Execute = 0x00000000,

            /// <summary>
            /// Initialize instance.
            /// </summary>
            Initialize,

            /// <summary>
            /// Terminate command execute.
            /// </summary>
            Terminate,

            /// <summary>
            /// Dispose instance
            /// </summary>
            Dispose,
        };

        #endregion

        #region Constructor

        /// <summary>
        /// constructor.
        /// </summary>
        private FileManager()
        {
            // Runs once, from Instance under m_lock. The service thread is created before the
            // limit is read, and getMaxExecuteCount falls back to m_maxExecuteCount, which the
            // field initializer has already set to MAX_EXECUTE_COUNT, so a settings failure still
            // yields 10.
            try
            {
                SrvcTrace.TraceStart(typeof(FileManager), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceInString());

                // messageProc becomes the handler for every message posted to this thread, which
                // Create then starts.
                m_thread = new SrvcThread(FILE_MGR_THREAD_NAME, messageProc);

                //start srvc thread.
                m_thread.Create();

                //set maximum execute count.
                m_maxExecuteCount = getMaxExecuteCount();
            }
            catch (SrvcException)
            {
                // A SrvcException passes through unchanged, while any other exception is traced
                // and wrapped with the Constract code; either way m_instance stays null, so the
                // next Instance access tries construction again.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.FileTarget, ApiCode.FileManager.Constract, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region Public method

        /// <summary>
        /// dispose managed resources.
        /// </summary>
        public void Dispose()
        {
            // Exceptions from the body are swallowed. Dispose(true) catches everything itself, so
            // GC.SuppressFinalize is reached and the finalizer will not run Dispose(false)
            // afterwards. m_instance is not reset, so Instance keeps returning this object, whose
            // thread is then null.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceInString());
            try
            {
                //call wrapper.
                Dispose(true);

                GC.SuppressFinalize(this);
            }
            catch
            {
                //exception occured didn't write a log.
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Property to get static instance
        /// </summary>
        public static FileManager Instance
        {
            get
            {
                // The outer check avoids taking the lock once the instance exists; the inner check
                // stops a thread that waited on m_lock from building a second instance.
                if (m_instance == null)
                {
                    lock(m_lock)
                    {
                        if (m_instance == null)
                        {
                            //create instance
                            m_instance = new FileManager();
                        }
                    }
                }
                return m_instance;
            }
        }

        #endregion

        #region Internal method

        /// <summary>
        /// m_thread
        /// </summary>
        internal SrvcThread Thread
        {
            // Returns null once Dispose(bool) has run, because it clears m_thread.
            get { return m_thread; }
        }

        /// <summary>
        /// The flag of disposed.
        /// </summary>
        internal bool IsDisposed
        {
            // Set by OnTerminate when a Terminate message is handled, not by Dispose.
            get { return m_IsDisposed; }
        }

        #endregion

        #region Private method

        /// <summary>
        /// function to process message.
        /// </summary>
        /// <param name="i_id">message id</param>
        /// <param name="i_objs">parameter</param>
        private void messageProc(uint i_id, object[] i_objs)
        {
            // Dispatches each message posted to m_thread on its MessageID value. i_objs[0] must be
            // a FileCommandBase for Execute and a ManualResetEvent for Dispose; a wrong type
            // raises InvalidCastException and an empty array IndexOutOfRangeException, both logged
            // below. SrvcExceptions are dropped without logging, so neither kind leaves this
            // method.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceInString());

                switch (i_id)
                {
                    case (uint)MessageID.Execute:
                        // execute
                        OnExecute((FileCommandBase) i_objs[0]);
                        break;
                    case (uint)MessageID.Terminate:
                        // terminate
                        OnTerminate();
                        break;
                    case (uint)MessageID.Dispose:
                        // dispose
                        OnDispose((ManualResetEvent)i_objs[0]);
                        break;
                }
            }
            catch (SrvcException)
            {
                //exception didn't need to rethrow.
                return;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                return;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// function to execute.
        /// </summary>
        /// <param name="i_command">export command object</param>
        private void OnExecute(FileCommandBase i_command)
        {
            // Stores the command in the waiting dictionary, then starts waiting commands up to the
            // limit, so a new command may have to wait. Example: with limit 10 and 10 running, it
            // stays waiting until EndCommand frees a slot.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceInString());

                //add export command.
                addCommand(i_command);

                ExecuteFileCommandThread();
            }
            catch (SrvcThreadPoolException e)
            {
                // Thrown by ExecuteFileCommandThread when the thread pool refuses a command;
                // Tempobject holds that command, which has already been moved into
                // m_executeCommandList, and ThreadPoolExceptionFinishCommand is called on it.
                FileCommandBase errCommand = e.Tempobject as FileCommandBase;
                if (errCommand == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "errCommand is null.");
                }
                errCommand.ThreadPoolExceptionFinishCommand(e);
                return;
            }
            catch (SrvcException)
            {
                // Errors from addCommand, such as a duplicate hash key rejected by Dictionary.Add,
                // end in this or the next handler; the command is then not stored.
                return;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                return;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// terminate file export.
        /// </summary>
        private void OnTerminate()
        {
            // Acts only on the first Terminate: it sets m_IsDisposed and marks each command still
            // in the waiting dictionary with CommandStatus.Terminate. Commands already moved to
            // the running dictionary are left unchanged.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceInString());

                if (!m_IsDisposed)
                {
                    m_IsDisposed = true;

                    //set terminate flag on command list.
                    terminateCommandList();
                }
            }
            catch (SrvcException)
            {
                return;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                return;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// dispose menaged resourece.
        /// </summary>
        /// <param name="manualResetEvent">event</param>
        private void OnDispose(ManualResetEvent manualResetEvent)
        {
            // Runs on the service thread for the Dispose message that Dispose(bool) posts; setting
            // the event releases that method's WaitOne. A null event is ignored.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceInString());

                if (manualResetEvent != null)
                {
                    manualResetEvent.Set();
                }
            }
            catch (SrvcException)
            {
                return;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                return;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// get maximum execute count.
        /// </summary>
        /// <returns></returns>
        private int getMaxExecuteCount()
        {
            // Reads the FileAccessExecQueueCount app setting as an int, using m_maxExecuteCount
            // only for its type. A missing or unparsable value makes AppSettingsReader throw,
            // which is traced as a warning and leaves 0, and 0 is replaced by MAX_EXECUTE_COUNT.
            // Examples: "4" gives 4; a missing key or "0" gives 10. A negative value is returned
            // as is, and ExecuteFileCommandThread then starts nothing because Count is never below
            // it.
            int maxExecuteCount = 0;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceInString());

                AppSettingsReader settings = new AppSettingsReader();
                try
                {
                    maxExecuteCount = (int)settings.GetValue(EXEC_QUEUE_SIZE, m_maxExecuteCount.GetType());
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Warning, SrvcTrace.ErrorString(e));
                }
                if (maxExecuteCount == 0)
                {
                    maxExecuteCount = MAX_EXECUTE_COUNT;
                }
            }
            catch (SrvcException)
            {
                // Falls back to the current field value, which is MAX_EXECUTE_COUNT when called
                // from the constructor.
                maxExecuteCount = m_maxExecuteCount;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                maxExecuteCount = m_maxExecuteCount;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceOutString());
            }

            return maxExecuteCount;
        }

        /// <summary>
        /// Invoke file command.
        /// </summary>
        /// <param name="i_state">command object</param>
        private void invoke(object i_state)
        {
            // Runs on a thread-pool thread with the command queued by ExecuteFileCommandThread.
            // Every exception, including those from command.Execute, is caught here, because an
            // unhandled exception on a pool thread ends the process. This method does not call
            // EndCommand, so the command leaves the running dictionary only if its own code
            // invokes FileCommandCallback.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceInString());

                ICommand command = i_state as ICommand;
                if (command != null)
                {
                    command.Execute();
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "i_state is not ICommand.");
                    throw new SrvcBadValueException(ModuleErrId.FileTarget, ApiCode.FileManager.invoke, "i_state is not ICommand.");
                }
            }
            catch (SrvcException)
            {
                return;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                return;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// the delegate function to finish command.
        /// </summary>
        /// <param name="i_command">export command object</param>
        private void EndCommand(FileCommandBase i_command)
        {
            // Invoked through FileCommandCallback, set in addCommand. It removes the command by
            // hash code from the running dictionary, or from the waiting dictionary if it never
            // started, then fills the freed slot. Example: with limit 2, A and B running and C
            // waiting, B ending leaves A and C running and nothing waiting.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceInString());

                //remove end command out of running queue.
                lock(m_executeCommandList)
                {
                    // Remove returns false when the key is absent, which here means the command
                    // was never moved to running.
                    if (!m_executeCommandList.Remove(i_command.GetHashCode()))
                    {
                        m_CommandList.Remove(i_command.GetHashCode());
                    }
                }
                    
                ExecuteFileCommandThread();
            }
           catch (SrvcException)
            {
                // Exceptions go back to the code that invoked the callback, with non-Srvc ones
                // wrapped using the EndCommand code.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.FileTarget, ApiCode.FileManager.EndCommand, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// function to terminate command list.
        /// </summary>
        private void terminateCommandList()
        {
            // Marks each waiting command as terminated without removing any, so they stay
            // available to getNextCommand. addCommand accepts only FileCommandBase, so the type
            // check passes for every entry stored there.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceInString());

                lock(m_CommandList)
                {
                    foreach(ICommand command in m_CommandList.Values)
                    {
                        FileCommandBase fCommand = command as FileCommandBase;
                        if (fCommand == null)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "command is not FileCommandBase.");
                            throw new SrvcBadValueException(ModuleErrId.FileTarget, ApiCode.FileManager.terminateCommandList, "command is not FileCommandBase.");
                        }
                        
                        fCommand.Status = FileCommandBase.CommandStatus.Terminate;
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
                throw new SrvcGeneralException(ModuleErrId.FileTarget, ApiCode.FileManager.terminateCommandList, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region Protected method

        /// <summary>
        /// disposing resourece.
        /// </summary>
        /// <param name="disposing">disposing state.</param>
        private void Dispose(bool disposing)
        {
            // With disposing true, it posts a Dispose message carrying an event and blocks until
            // messageProc sets it, then destroys and disposes the service thread. Each step has
            // its own catch so a failure does not skip the later ones. WaitOne has no timeout, so
            // the call blocks until that message is handled. From the finalizer only m_thread is
            // cleared, since other managed objects may already be finalized.
            try
            {
                if (disposing)
                {
                    //stop srvc thread.
                    try
                    {
                        using (ManualResetEvent manualResetEvent = new ManualResetEvent(false))
                        {
                            object[] args = { manualResetEvent };
                            m_thread.Post((uint)MessageID.Dispose, args);
                            // If Post throws, this wait is skipped and execution moves on to
                            // Destroy.
                            manualResetEvent.WaitOne();
                            manualResetEvent.Close();
                        }
                    }
                    catch
                    {
                        //exception occured did not need do revival.
                    }

                    //dispose servcice thread
                    try
                    {
                        m_thread.Destroy();
                    }
                    catch
                    {
                        //exception occured did not need do revival.
                    }

                    try
                    {
                        m_thread.Dispose();
                    }
                    catch
                    {
                        //exception occured did not need do revival.
                    }
                }
                //release unmanaged resource.
                m_thread = null;
            }
            catch
            {
                return;
            }
        }

        #endregion

        #region Destructor

        /// <summary>
        /// destructor.
        /// </summary>
        ~FileManager()
        {
            // Reached only when Dispose() did not suppress finalization; passing false drops
            // m_thread without touching the thread object.
            try
            {
                //call wrapper.
                Dispose(false);
            }
            catch
            {
                return;
            }
        }

        #endregion

        /// <summary>
        /// Assigns EndCommand as the completion callback before storing the command, so it is set
        /// by the time ExecuteFileCommandThread can start it. The key is GetHashCode(): a second
        /// command with an equal hash code makes Dictionary.Add throw, which is rethrown as
        /// SrvcGeneralException with the addCommand code. The lock object is the one
        /// ExecuteFileCommandThread and EndCommand also use.
        /// </summary>
        private void addCommand(FileCommandBase i_command)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceInString());

                //set EndCommand delegate.
                i_command.FileCommandCallback = EndCommand;

                //add command.
                lock(m_executeCommandList)
                {
                    m_CommandList.Add(i_command.GetHashCode(), i_command);
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.FileTarget, ApiCode.FileManager.addCommand, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// get next command.
        /// </summary>
        /// <returns></returns>
        private ICommand getNextCommand()
        {
            // Returns the first value in m_CommandList's enumeration, or null when it is empty.
            // Dictionary enumeration order is not specified, so this need not be the oldest
            // command. It takes no lock itself; ExecuteFileCommandThread calls it while holding
            // the lock on m_executeCommandList. A null entry raises SrvcBadValueException.
            ICommand returnCommand = null;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceInString());

                //get next command.
                foreach(ICommand command in m_CommandList.Values)
                {
                    if (command == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "command is null.");
                        throw new SrvcBadValueException(ModuleErrId.FileTarget, ApiCode.FileManager.getNextCommand, "command is null.");
                    }
                    
                    returnCommand = command;
                    break;
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.FileTarget, ApiCode.FileManager.getNextCommand, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceOutString());
            }

            return returnCommand;
        }

        /// <summary>
        /// execute file command.
        /// </summary>
        private void ExecuteFileCommandThread()
        {
            // Moves commands from waiting to running and hands each to the thread pool until the
            // running count reaches m_maxExecuteCount or nothing waits. Example: with limit 10, 9
            // running and 3 waiting, one is started, leaving 10 running and 2 waiting.
            try
            {
                //execute command.
                lock(m_executeCommandList)
                {
                    while (m_executeCommandList.Count < m_maxExecuteCount)
                    {
                        ICommand nextCommand = getNextCommand();
                        // An empty waiting dictionary ends the loop even when slots are free.
                        if (nextCommand == null)
                            break;

                        //Add running queue.
                        m_executeCommandList.Add(nextCommand.GetHashCode(), nextCommand);

                        //Remove waiting queue.
                        m_CommandList.Remove(nextCommand.GetHashCode());

                        //call command.
                        if (!ThreadPool.QueueUserWorkItem(invoke, nextCommand))
                        {
                            // The refused command has already left the waiting dictionary and
                            // stays in the running one; the exception carries it so OnExecute can
                            // finish it, and the loop stops here.
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "ThreadPool.QueueUserWorkItem returned error.");
                            throw new SrvcThreadPoolException(ModuleErrId.FileTarget, ApiCode.FileManager.ExecuteFileCommandThread, "ThreadPool.QueueUserWorkItem returned error.", nextCommand);
                        }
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
                throw new SrvcGeneralException(ModuleErrId.FileTarget, ApiCode.FileManager.ExecuteFileCommandThread, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DetailedFlow, SrvcTrace.TraceOutString());
            }
        }
    }
}
