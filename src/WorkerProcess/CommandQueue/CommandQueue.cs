/*
 * Holds pending commands in four priority lists and hands them to the thread pool, keeping running
 * commands under a configured cap and session-limited ones under a second cap. Enqueue files a
 * command by its Priority. ExecuteQueue moves eligible commands into the executing list and queues
 * invoke, which runs Execute on a pool thread. Dequeue drops a command from the executing and
 * session-limit lists, freeing its slots. Pending commands start only when a caller invokes
 * ExecuteQueue, and where several list locks are held the executing list is locked first, then the
 * session-limit list, then the pending lists.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;

using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.CommandQueue
{
    ///<summary>
    ///Class that manages a queue
    ///</summary>
    /// @attention This class is singleton, property "Instance" that can take an example.
    ///
    /// @par Requirements:<BR>
    /// - <B>Thread-safe:</B> Yes<BR>
    /// - <B>IRQ Level:</B> 
    /// <TABLE border="1" width="40%">
    /// <TR><TD align="center">Method name</TD><TD align="center">IRQ Level</TD></TR>
    /// <TR><TD align="center">Property(Get):Instance</TD><TD align="center">PASSIVE_LEVEL</TD></TR>
    /// <TR><TD align="center">Enqueue</TD><TD align="center">PASSIVE_LEVEL</TD></TR>
    /// <TR><TD align="center">Dequeue</TD><TD align="center">PASSIVE_LEVEL</TD></TR>
    /// <TR><TD align="center">ExecuteQueue</TD><TD align="center">PASSIVE_LEVEL</TD></TR>
    /// <TR><TD align="center">GetNextCommand</TD><TD align="center">PASSIVE_LEVEL</TD></TR>
    /// <TR><TD align="center">GetNextPriorityCommand</TD><TD align="center">PASSIVE_LEVEL</TD></TR>
    /// <TR><TD align="center">invoke</TD><TD align="center">PASSIVE_LEVEL</TD></TR>
    /// <TR><TD align="center">GetCanExecutingCount</TD><TD align="center">PASSIVE_LEVEL</TD></TR>
    /// </TABLE>
    public class CommandQueue
    {
        //=============
        // public method
        //=============
        /// <summary>
        /// Method to acquire the instance of CommandQueue Class
        /// </summary>
        /// <returns>The instance</returns>
        public static CommandQueue Instance
        {
            get
            {
                // Double-checked creation: the outer test skips the lock once the instance exists.
                // The inner test under m_lock stops two threads that both saw null from building
                // two instances.
                if (m_instance == null )
                {
                    lock (m_lock)
                    {
                        if (m_instance == null)
                        {
                            // If the constructor throws, the exception reaches the caller of
                            // Instance and m_instance stays null, so the next access tries to
                            // build it again.
                            m_instance = new CommandQueue();
                        }
                    }
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Method of enqueue to Command queue
        /// </summary>
        /// <param name="i_command">Command that is wanted to enqueue</param>
        /// <returns>Nothing</returns>
        public void Enqueue(ICommand i_command)
        {
            // SrvcException is rethrown unchanged, and any other exception is logged and wrapped
            // in SrvcGeneralException with the Enqueue API code. The finally block writes the exit
            // trace on every path, including the null rejection.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

                // A null command is rejected before it reaches any list, so the list scans below
                // meet null entries only if they are put in some other way.
                if (i_command == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "ICommand is Invalid Parameter");
                    throw new SrvcInvalidParametertException(Definition.ModuleErrId.CommandQueue,
                                                             ApiCode.CommandQueue.Enqueue,
                                                             "ICommand is Invalid Parameter");
                }

                // The tests run in this order, so Priority equal to the Extra value goes to the
                // extra list even if it would also pass a later test. Highest goes to the priority
                // list, any other positive value to the slightly-priority list, and zero or
                // negative values to the plain list. Scans take the earliest eligible entry of a
                // list, and nothing stops the same command from being added twice.
                if (i_command.Priority == (int)CommandPriority.Extra)
                {
                    // Only the lock of the list being added to is held, so Enqueue waits only
                    // while ExecuteQueue holds that same list's lock.
                    lock (mExtraCommandList)
                    {
                        mExtraCommandList.Add(i_command);
                    }
                }
                else if (i_command.Priority == (int)CommandPriority.Highest)
                {
                    lock (mPriorityCommandList)
                    {
                        mPriorityCommandList.Add(i_command);
                    }
                }
                else if (i_command.Priority > 0)
                {
                    lock (mSlightlyPriorityCommandList)
                    {
                        mSlightlyPriorityCommandList.Add(i_command);
                    }
                }
                else
                {
                    lock (mCommandList)
                    {
                        mCommandList.Add(i_command);
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(Definition.ModuleErrId.CommandQueue,
                                               ApiCode.CommandQueue.Enqueue, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Method of dequeue from Command queue
        /// </summary>
        /// <param name="i_command">Command that is wanted to dequeue</param>
        /// <returns>Nothing</returns>
        public void Dequeue(ICommand i_command)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

                if (i_command == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "ICommand is Invalid Parameter");
                    throw new SrvcInvalidParametertException(Definition.ModuleId.CommandQueue,
                                                             ApiCode.CommandQueue.Dequeue,
                                                             "ICommand is Invalid Parameter");
                }

                // Locks are nested in the same order ExecuteQueue takes them, executing list then
                // session-limit list, so the two methods cannot each hold one lock while waiting
                // for the other. Freeing a slot here does not start a waiting command; that
                // happens on the next ExecuteQueue call.
                lock (mExecutingCommandList)
                {
                    // List.Remove returns false without error when the command is absent, so
                    // dequeuing a command that never ran does nothing. The command is taken off
                    // both lists whether or not it was session-limited.
                    mExecutingCommandList.Remove(i_command);

                    lock (mSessionLimitCommandList)
                    {
                        mSessionLimitCommandList.Remove(i_command);
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(Definition.ModuleErrId.CommandQueue,
                                               ApiCode.CommandQueue.Dequeue, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Method to execute Command queue
        /// </summary>
        /// <returns>Nothing</returns>
        public void ExecuteQueue()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

                // All six lists stay locked for the whole dispatch pass, so slot counts and
                // pending lists cannot change between choosing a command and moving it into the
                // executing list.
                lock (mExecutingCommandList)
                {
                    lock (mSessionLimitCommandList)
                    lock (mExtraCommandList)
                    lock (mPriorityCommandList)
                    lock (mSlightlyPriorityCommandList)
                    lock (mCommandList)
                    {
                        // Free slots are the configured cap minus commands still counted as
                        // executing. Example: cap 10 with 7 executing gives 3, so up to 3 commands
                        // start on this call.
                        int canExecutingCount = mCanExecutingCount - mExecutingCommandList.Count;
                        // A zero result means the cap is exactly full. A negative result, possible
                        // after the full-cap branch below has started extra commands, also takes
                        // this branch, and the loop then runs no times. Example: cap 10 with 11
                        // executing gives -1 and nothing starts.
                        if (canExecutingCount != 0)
                        {
                            for (int i = 0; i < canExecutingCount; i++)
                            {
                                // GetNextCommand reads the four pending lists under their own
                                // locks, taken above; Enqueue takes those locks only while adding.
                                ICommand command = GetNextCommand();
                                if (command != null)
                                {
                                    // Recording the command in the executing list, and in the
                                    // session-limit list if it is session-limited, before the next
                                    // pass makes GetNextCommand see the updated counts. Example:
                                    // session limit 1, two session-limited commands pending and
                                    // none running: the first is chosen and recorded. On the next
                                    // pass 1 - 1 = 0, so the second is skipped and a command
                                    // without the limit can be chosen instead.
                                    mExecutingCommandList.Add(command);
                                    if (command.SessionLimit)
                                    {
                                        mSessionLimitCommandList.Add(command);
                                    }

                                    // The command is removed from the first pending list that
                                    // holds it, tried in the same order GetNextCommand searches,
                                    // and the lists after that one are left untouched.
                                    if (!mExtraCommandList.Remove(command))
                                    {
                                        if (!mPriorityCommandList.Remove(command))
                                        {
                                            if (!mSlightlyPriorityCommandList.Remove(command))
                                            {
                                                mCommandList.Remove(command);
                                            }
                                        }
                                    }

                                    // On a false return the command has already been moved to the
                                    // executing list and off its pending list. The thrown
                                    // SrvcThreadPoolException carries it, and commands queued
                                    // earlier in this loop stay queued.
                                    if (!ThreadPool.QueueUserWorkItem(invoke, command))
                                    {
                                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "ThreadPool.QueueUserWorkItem returned error.");
                                        throw new SrvcThreadPoolException(Definition.ModuleErrId.CommandQueue,
                                                                          ApiCode.CommandQueue.ExecuteQueue,
                                                                          "ThreadPool.QueueUserWorkItem returned error.",
                                                                          command);
                                    }
                                }
                                else
                                {
                                    // A null result means no pending command is eligible, so the
                                    // remaining free slots stay unused until a later call.
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // With the cap full, only a command from the extra or priority lists
                            // may start, and each such start raises the executing count one above
                            // the cap. Example: cap 10, 10 executing, an extra-list command
                            // without session limit pending: it starts and the count becomes 11.
                            ICommand command = GetNextPriorityCommand();
                            if (command != null)
                            {
                                // GetNextPriorityCommand can return a session-limited command when
                                // a session slot is free. Such a command is not started here and
                                // the search does not go on, so nothing starts on this call.
                                if (!command.SessionLimit)
                                {
                                    mExecutingCommandList.Add(command);
                                    // Only the extra and priority lists are tried because
                                    // GetNextPriorityCommand searches nothing else.
                                    if (!mExtraCommandList.Remove(command))
                                    {
                                        mPriorityCommandList.Remove(command);
                                    }

                                    // As in the free-slot branch, a false return leaves the
                                    // command counted as executing and off its pending list, and
                                    // the exception carries the command.
                                    if (!ThreadPool.QueueUserWorkItem(invoke, command))
                                    {
                                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "ThreadPool.QueueUserWorkItem returned error.");
                                        throw new SrvcThreadPoolException(Definition.ModuleErrId.CommandQueue,
                                                                          ApiCode.CommandQueue.ExecuteQueue,
                                                                          "ThreadPool.QueueUserWorkItem returned error.",
                                                                          command);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                // Other exceptions are logged and wrapped with the ExecuteQueue API code. The lock
                // statements release all six locks as the exception leaves them.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(Definition.ModuleErrId.CommandQueue,
                                               ApiCode.CommandQueue.ExecuteQueue, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }
        }

        //==============
        // private method
        //==============
        private static readonly int CAN_EXECUTING_COUNT = 10;
        /// <summary>
        /// Prefix of the application-setting key holding the running-command cap; a key with the OS
        /// type appended is tried before the bare name.
        /// </summary>
        private static readonly string EXEC_QUEUE_SIZE = "ExecQueueCount";
        /// <summary>
        /// Default session-limited cap, used when no setting gives a nonzero value.
        /// </summary>
        private static readonly int SESSION_LIMIT_COUNT = 1;
        /// <summary>
        /// Prefix of the application-setting key for the session-limited cap, looked up the same
        /// way as EXEC_QUEUE_SIZE.
        /// </summary>
        private static readonly string SESSION_LIMIT_SIZE = "SessionLimitCount";

        /// <summary>
        /// Pending lists, searched in the order extra, priority, slightly-priority, plain. Each
        /// list object is also the lock that guards it.
        /// </summary>
        private List<ICommand> mExtraCommandList = new List<ICommand>();
        private List<ICommand> mCommandList = new List<ICommand>();
        private List<ICommand> mSlightlyPriorityCommandList = new List<ICommand>();
        private List<ICommand> mPriorityCommandList = new List<ICommand>();
        /// <summary>
        /// Commands handed to the thread pool and not yet dequeued. Its count is compared with
        /// mCanExecutingCount to find free slots.
        /// </summary>
        private List<ICommand> mExecutingCommandList = new List<ICommand>();
        /// <summary>
        /// The executing commands whose SessionLimit was true when started. Its count is compared
        /// with mSessionLimitCount.
        /// </summary>
        private List<ICommand> mSessionLimitCommandList = new List<ICommand>();
        /// <summary>
        /// Starts at the default so the settings readers can fall back to it when reading fails;
        /// the constructor then replaces it.
        /// </summary>
        private int mCanExecutingCount = CAN_EXECUTING_COUNT;
        private int mSessionLimitCount = SESSION_LIMIT_COUNT;

        /// <summary>
        /// Volatile so the unlocked read in Instance sees the reference only after the object is
        /// fully built.
        /// </summary>
        private static volatile CommandQueue m_instance = null;
        /// <summary>
        /// Guards only instance creation; the command lists use their own locks.
        /// </summary>
        private static object m_lock = new object();

        /// <summary>
        /// Private, so Instance is the only way to get an object. Field initializers have already
        /// set both counts to their defaults when this body runs, and the settings readers use
        /// those values as their fallback.
        /// </summary>
        private CommandQueue()
        {
            try
            {
                SrvcTrace.TraceStart(typeof(CommandQueue),
                    Definition.InfoXMLFilePath.GetInfoXmlFilePath(Definition.InfoXMLFilePath.InfoXmlFileType.Wp));

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

                // Both limits are read once here; nothing in this class rereads them later.
                mCanExecutingCount = GetCanExecutingCount();
                mSessionLimitCount = SessionLimitCount();
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(Definition.ModuleErrId.CommandQueue,
                                               ApiCode.CommandQueue.ctor, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Picks the next command to start when slots are free: first whatever
        /// GetNextPriorityCommand returns from the extra and priority lists, then the first
        /// eligible entry of the slightly-priority list, then of the plain list. An entry is
        /// eligible if it is not session-limited, or if fewer session-limited commands are
        /// executing than mSessionLimitCount allows. Returns null when none qualifies. Callers must
        /// hold the pending-list and session-limit locks, as ExecuteQueue does.
        /// </summary>
        private ICommand GetNextCommand()
        {

            ICommand command = null;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

                command = GetNextPriorityCommand();
                if (command == null)
                {
                    // A session-limited entry with no free session slot is skipped rather than
                    // ending the scan, so a later entry without the limit can start ahead of it.
                    // Example: limit 1, one session-limited command running, list holding a
                    // session-limited command then an unlimited one: the unlimited one is
                    // returned.
                    foreach (ICommand sliCommand in mSlightlyPriorityCommandList)
                    {
                        // A null entry throws SrvcBadValueException, which the first catch below
                        // passes unchanged to ExecuteQueue.
                        if (sliCommand == null)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "iteSliCommand is null.");
                            throw new SrvcBadValueException(Definition.ModuleErrId.CommandQueue,
                                                            ApiCode.CommandQueue.GetNextCommand,
                                                            "iteSliCommand is null.");
                        }

                        if (sliCommand.SessionLimit)
                        {
                            if ((mSessionLimitCount - mSessionLimitCommandList.Count) > 0)
                            {
                                command = sliCommand;
                                break;
                            }
                        }
                        else
                        {
                            command = sliCommand;
                            break;
                        }
                    }

                    // The plain list is searched only when neither the higher lists nor the
                    // slightly-priority list gave an eligible entry.
                    if (command == null)
                    {
                        foreach (ICommand Command in mCommandList)
                        {
                            if (Command == null)
                            {
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "iteCommand is null.");
                                throw new SrvcBadValueException(Definition.ModuleErrId.CommandQueue,
                                                                ApiCode.CommandQueue.GetNextCommand,
                                                                "iteCommand is null.");
                            }

                            if (Command.SessionLimit)
                            {
                                if ((mSessionLimitCount - mSessionLimitCommandList.Count) > 0)
                                {
                                    command = Command;
                                    break;
                                }
                            }
                            else
                            {
                                command = Command;
                                break;
                            }
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(Definition.ModuleErrId.CommandQueue,
                                               ApiCode.CommandQueue.GetNextCommand, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }

            return command;
        }

        /// <summary>
        /// Searches only the extra list and then the priority list, with the same eligibility rule
        /// as GetNextCommand, and returns the first eligible entry or null. ExecuteQueue reaches it
        /// both through GetNextCommand and directly when the cap is full.
        /// </summary>
        private ICommand GetNextPriorityCommand()
        {

            ICommand command = null;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

                foreach (ICommand exCommand in mExtraCommandList)
                {
                    if (exCommand == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "exCommand is null.");
                        throw new SrvcBadValueException(Definition.ModuleErrId.CommandQueue,
                                                        ApiCode.CommandQueue.GetNextCommand,
                                                        "exCommand is null.");
                    }

                    if (exCommand.SessionLimit)
                    {
                        // Free session slots are the configured limit minus session-limited
                        // commands executing. With limit 1 and one running, 1 - 1 = 0 and the
                        // entry is passed over.
                        if ((mSessionLimitCount - mSessionLimitCommandList.Count) > 0)
                        {
                            command = exCommand;
                            break;
                        }
                    }
                    else
                    {
                        command = exCommand;
                        break;
                    }
                }

                // The priority list is consulted only when no extra-list entry qualified, so an
                // eligible extra entry is always preferred.
                if (command == null)
                {
                    foreach (ICommand priCommand in mPriorityCommandList)
                    {
                        if (priCommand == null)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "priCommand is null.");
                            throw new SrvcBadValueException(Definition.ModuleErrId.CommandQueue,
                                                            ApiCode.CommandQueue.GetNextCommand,
                                                            "priCommand is null.");
                        }

                        if (priCommand.SessionLimit)
                        {
                            if ((mSessionLimitCount - mSessionLimitCommandList.Count) > 0)
                            {
                                command = priCommand;
                                break;
                            }
                        }
                        else
                        {
                            command = priCommand;
                            break;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(Definition.ModuleErrId.CommandQueue,
                                               ApiCode.CommandQueue.GetNextCommand, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }

            return command;
        }

        /// <summary>
        /// Thread-pool callback queued by ExecuteQueue with the command as its state. Exceptions
        /// from Execute do not leave the callback: SrvcException returns silently and others are
        /// logged. It does not remove the command from the executing list; only Dequeue does that.
        /// </summary>
        private void invoke(System.Object i_state)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

                // The as cast yields null for state that is not an ICommand, which leads to the
                // SrvcBadValueException below. That exception is caught by this method's first
                // catch, so only the two error lines record it.
                ICommand command = i_state as ICommand;
                if (command != null)
                {
                    command.Execute();
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "i_state is not ICommand.");
                    throw new SrvcBadValueException(Definition.ModuleErrId.CommandQueue,
                                                    ApiCode.CommandQueue.invoke,
                                                    "i_state is not ICommand.");
                }
            }
            catch (SrvcException)
            {
                // Returning from the catch ends the callback without further logging; the finally
                // trace still runs.
                return;
            }
            catch (System.Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Reads the running-command cap from three sources in turn: the EXEC_QUEUE_SIZE setting
        /// with the OS type's string form appended, then the bare EXEC_QUEUE_SIZE setting, then
        /// CAN_EXECUTING_COUNT. A missing or unconvertible setting and a value of zero both count
        /// as absent and move on to the next source. Any nonzero value read is used as it is.
        /// </summary>
        private int GetCanExecutingCount()
        {
            int canExecutingCount = 0;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

                Utility.OSType ostype = Utility.GetOSType();

                AppSettingsReader reader = new AppSettingsReader();

                try
                {
                    string strKey = EXEC_QUEUE_SIZE + ostype.ToString();
                    // AppSettingsReader.GetValue converts the setting text to the requested type,
                    // here int taken from mCanExecutingCount.GetType(). It throws when the key is
                    // missing or the text does not convert; the catch logs that as a warning and
                    // leaves the count at zero.
                    canExecutingCount = (int)reader.GetValue(strKey, mCanExecutingCount.GetType());
                }
                catch (System.Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(e));
                }

                if (canExecutingCount == 0)
                {
                    try
                    {
                        canExecutingCount = (int)reader.GetValue(EXEC_QUEUE_SIZE, mCanExecutingCount.GetType());
                    }
                    catch (System.Exception e)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(e));
                    }
                }

                // Example: no OS-specific key and a bare key set to 0: both reads leave zero and
                // the default of 10 is used.
                if (canExecutingCount == 0)
                {
                    canExecutingCount = CAN_EXECUTING_COUNT;
                }
            }
            catch (SrvcException)
            {
                // If getting the OS type or creating the reader fails, the value already in
                // mCanExecutingCount is returned, which at construction time is its
                // field-initializer default.
                canExecutingCount = mCanExecutingCount;
            }
            catch (System.Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                canExecutingCount = mCanExecutingCount;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }

            return canExecutingCount;
        }

        /// <summary>
        /// Reads the session-limited cap with the same three-step fallback as GetCanExecutingCount,
        /// using SESSION_LIMIT_SIZE keys and SESSION_LIMIT_COUNT as the default.
        /// </summary>
        private int SessionLimitCount()
        {
            int sessionLimitCount = 0;
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

                Utility.OSType ostype = Utility.GetOSType();

                AppSettingsReader reader = new AppSettingsReader();

                try
                {
                    string strKey = SESSION_LIMIT_SIZE + ostype.ToString();
                    // Conversion and failure handling match the running-cap read: a missing or
                    // unconvertible key is logged as a warning and leaves zero.
                    sessionLimitCount = (int)reader.GetValue(strKey, mSessionLimitCount.GetType());
                }
                catch (System.Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(e));
                }

                if (sessionLimitCount == 0)
                {
                    try
                    {
                        sessionLimitCount = (int)reader.GetValue(SESSION_LIMIT_SIZE, mSessionLimitCount.GetType());
                    }
                    catch (System.Exception e)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARNING, SrvcTrace.ErrorString(e));
                    }
                }

                // Zero from both keys, or both reads failing, falls back to a limit of 1.
                if (sessionLimitCount == 0)
                {
                    sessionLimitCount = SESSION_LIMIT_COUNT;
                }
            }
            catch (SrvcException)
            {
                // Returns the field's current value, which holds the default while the constructor
                // runs.
                sessionLimitCount = mSessionLimitCount;
            }
            catch (System.Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                sessionLimitCount = mSessionLimitCount;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }

            return sessionLimitCount;
        }
    }

    ///<summary>
    ///Module-Class Id
    ///</summary>
    internal class ClassId
    {
        /// <summary>
        /// Private constructor, so the type cannot be instantiated from outside; it only holds
        /// static identifier fields.
        /// </summary>
        private ClassId() {}

        public static readonly uint CommandQueue = 0x4000;
        public static readonly uint Utility = 0x8000;
    }
}
