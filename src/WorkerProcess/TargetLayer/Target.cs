/*
 * Keeps the pending commands for one target id in three lists, chosen by each command's priority
 * value, and decides which command should run next. AddCommand files a command and points its end
 * callback at EndCommand. When a command reports back in Finished or Terminate, EndCommand drops
 * it from its list and finishes it, and every report is passed on to the callback given at
 * construction. GetNextCommand and GetWaitTerminateCommand only read the lists. SetReqCanExec uses
 * GetNextCommand to resume a suspended head command or start a security token refresh, and
 * ShutDown asks each unfinished command to terminate.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    using Selnevel.ManagementConsole.Plugin.Common.Srvc;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.CommandQueue;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    internal class Target
    {
        public delegate void EndTargetCommandCB(Target target, CommandBase command);

        /// <summary>
        /// Set once by the constructor and exposed read-only through Id.
        /// </summary>
        private long m_targetId;
        /// <summary>
        /// Called by EndCommand on every callback it receives, with this target as the first
        /// argument so the owner can tell targets apart; the constructor stores it with no null
        /// check.
        /// </summary>
        private Target.EndTargetCommandCB mEndTargetCb;
        /// <summary>
        /// Commands whose priority is neither Extra nor Highest, in arrival order; only index 0 is
        /// ever read by GetNextCommand.
        /// </summary>
        private List<CommandBase> mCommandList = new List<CommandBase>();
        /// <summary>
        /// Commands with Highest priority, checked after the extra list and before the normal list.
        /// </summary>
        private List<CommandBase> mPriorityCommandList = new List<CommandBase>();
        /// <summary>
        /// Commands with Extra priority, the first list GetNextCommand looks at.
        /// </summary>
        private List<CommandBase> mExtraCommandList = new List<CommandBase>();

        public Target(long i_targetId, Target.EndTargetCommandCB cb)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API_SEGMENT, SrvcTrace.TraceInString(), new object[0]);
                this.m_targetId = i_targetId;
                this.mEndTargetCb = cb;
            }
            catch (SrvcException)
            {
                // SrvcException and its subclasses pass through unchanged, keeping the code they
                // already carry; only other exception types reach the next catch.
                throw;
            }
            catch (Exception exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, SrvcTrace.ErrorString(exception), new object[0]);
                // Any other failure is traced and rethrown as SrvcGeneralException tagged with
                // this module and the Constract API code, with the original kept as the inner
                // exception.
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.Target.Constract, exception.Message, exception);
            }
            finally
            {
                // Runs whether the body succeeded or threw, so every trace-in line has a matching
                // trace-out.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API_SEGMENT, SrvcTrace.TraceOutString(), new object[0]);
            }
        }

        public void AddCommand(CommandBase i_command)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API_SEGMENT, SrvcTrace.TraceInString(), new object[0]);
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API_SEGMENT, "Add Command", new object[0]);
                // The callback is set before the command is filed, replacing any callback the
                // command had, so any later end report from it reaches EndCommand; a null command
                // throws here and comes out wrapped with the AddCommand code.
                i_command.EndCommandCallback = new CommandBase.EndCommandCB(this.EndCommand);
                // Priority is an int compared with the enum values, so any other value, including
                // an unknown one, lands in the normal list; List.Add accepts the same command
                // twice, and it then sits in its list twice.
                if (i_command.Priority == (int)CommandPriority.Extra)
                {
                    this.mExtraCommandList.Add(i_command);
                }
                else if (i_command.Priority == (int)CommandPriority.Highest)
                {
                    this.mPriorityCommandList.Add(i_command);
                }
                else
                {
                    this.mCommandList.Add(i_command);
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, SrvcTrace.ErrorString(exception), new object[0]);
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.Target.AddCommand, exception.Message, exception);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API_SEGMENT, SrvcTrace.TraceOutString(), new object[0]);
            }
        }

        public CommandBase GetNextCommand()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API_SEGMENT, SrvcTrace.TraceInString(), new object[0]);
            // Stays null when all three lists are empty, which is what callers get back in that
            // case.
            CommandBase nextCommand = null;
            try
            {
                CommandBase normalCommand = null;
                if (this.mExtraCommandList.Count > 0)
                {
                    // Only the head of each list is a candidate; a command further down is never
                    // returned, even if the head is waiting or suspended.
                    nextCommand = this.mExtraCommandList[0];
                }
                if ((nextCommand == null) && (this.mPriorityCommandList.Count > 0))
                {
                    nextCommand = this.mPriorityCommandList[0];
                }
                if (this.mCommandList.Count > 0)
                {
                    normalCommand = this.mCommandList[0];
                    // An Executing head of the normal list wins over the extra and priority heads,
                    // so once it has started the normal list runs on before either higher tier
                    // gets its turn; otherwise only the heads of the extra, then priority, then
                    // normal lists are ever considered.
                    if ((normalCommand.Status == (uint)ItemBase.StatusKind.Executing) || (nextCommand == null))
                    {
                        // Example: extra head E in Wait and normal head N in Executing gives N;
                        // with N in Wait the result is E; with only the normal list filled it is N
                        // whatever its status.
                        nextCommand = normalCommand;
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, SrvcTrace.ErrorString(exception), new object[0]);
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.Target.GetNextCommand, exception.Message, exception);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API_SEGMENT, SrvcTrace.TraceOutString(), new object[0]);
            }
            return nextCommand;
        }

        /// <summary>
        /// Finds the first job in Wait with IsTerminate set, scanning extra, then priority,
        /// then normal, and returns null when none matches.
        /// </summary>
        public CommandBase GetWaitTerminateCommand()
        {
            // The scan is read-only; a match is returned without any status change, and within a
            // list the earliest-added match wins.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API_SEGMENT, SrvcTrace.TraceInString(), new object[0]);
            CommandBase waitTerminateCommand = null;
            try
            {
                foreach (CommandBase command in this.mExtraCommandList)
                {
                    // IsTerminate is tested twice here; the condition is the same as for the other
                    // two lists: Wait with IsTerminate set.
                    if ((command.IsTerminate && (command.Status == (uint)ItemBase.StatusKind.Wait)) && command.IsTerminate)
                    {
                        waitTerminateCommand = command;
                        break;
                    }
                }
                if (waitTerminateCommand == null)
                {
                    foreach (CommandBase command in this.mPriorityCommandList)
                    {
                        // Reached only when no extra command matched.
                        if ((command.Status == (uint)ItemBase.StatusKind.Wait) && command.IsTerminate)
                        {
                            waitTerminateCommand = command;
                            break;
                        }
                    }
                    if (waitTerminateCommand == null)
                    {
                        foreach (CommandBase command in this.mCommandList)
                        {
                            // Reached only when neither the extra nor the priority list had a
                            // match.
                            if ((command.Status == (uint)ItemBase.StatusKind.Wait) && command.IsTerminate)
                            {
                                waitTerminateCommand = command;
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
            catch (Exception exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, SrvcTrace.ErrorString(exception), new object[0]);
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.Target.GetWaitTerminateCommand, exception.Message, exception);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API_SEGMENT, SrvcTrace.TraceOutString(), new object[0]);
            }
            return waitTerminateCommand;
        }

        internal bool ShutDown()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API_SEGMENT, SrvcTrace.TraceInString(), new object[0]);
            bool anyTerminated = false;
            try
            {
                // All three lists are walked, extra, then priority, then normal, so every queued
                // job gets a Terminate call at shutdown.
                List<CommandBase> allCommands = new List<CommandBase>(this.mExtraCommandList);
                // The loop runs over this combined copy, not the fields, so if a Terminate call
                // leads to EndCommand removing a command from one of the lists, the foreach does
                // not see its collection change.
                allCommands.AddRange(this.mPriorityCommandList);
                allCommands.AddRange(this.mCommandList);
                foreach (CommandBase command in allCommands)
                {
                    // Jobs in Finished or Terminate are skipped; the result is true if at least one
                    // Terminate call returned true, and false for an empty list.
                    if (((command.Status != (uint)ItemBase.StatusKind.Finished) && (command.Status != (uint)ItemBase.StatusKind.Terminate)) && command.Terminate())
                    {
                        // Once true it stays true; later false results from Terminate do not reset
                        // it.
                        anyTerminated = true;
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, SrvcTrace.ErrorString(exception), new object[0]);
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.Target.ShutDown, exception.Message, exception);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API_SEGMENT, SrvcTrace.TraceOutString(), new object[0]);
            }
            // Returned after the trace-out line in the finally block has run.
            return anyTerminated;
        }

        internal void SetReqCanExec(int i_interval)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API_SEGMENT, SrvcTrace.TraceInString(), new object[0]);
                // Only the command GetNextCommand would pick is examined; other queued commands
                // are left alone.
                CommandBase nextCommand = this.GetNextCommand();
                if (nextCommand != null)
                {
                    // A job in Suspend is put back to Wait when CheckSuspendCancel returns
                    // true.
                    if ((nextCommand.Status == (uint)ItemBase.StatusKind.Suspend) && nextCommand.CheckSuspendCancel())
                    {
                        // The status is written directly, without calling EndCommand, so the
                        // owner's callback is not run for this change.
                        nextCommand.Status = (uint)ItemBase.StatusKind.Wait;
                    }
                    // The status is read again after the possible reset, so a command just moved
                    // from Suspend to Wait is also checked for a token refresh; i_interval is
                    // passed through unchanged.
                    if ((nextCommand.Status != (uint)ItemBase.StatusKind.Finished) && nextCommand.CheckUpdateSecurityToken(i_interval))
                    {
                        // The thread is started and not joined, so this method returns at once; an
                        // exception thrown inside UpdateSecurityToken on that thread is not caught
                        // by this try block.
                        new Thread(new ThreadStart(nextCommand.UpdateSecurityToken)).Start();
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, SrvcTrace.ErrorString(exception), new object[0]);
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.Target.SetReqCanExec, exception.Message, exception);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API_SEGMENT, SrvcTrace.TraceOutString(), new object[0]);
            }
        }

        public long Id
        {
            get
            {
                // Returns the id given to the constructor.
                return this.m_targetId;
            }
        }

        /// <summary>
        /// Called back by a job; a job in Finished or Terminate is taken out of its list and finished
        /// before the owner is told.
        /// </summary>
        private void EndCommand(CommandBase command)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API_SEGMENT, SrvcTrace.TraceInString(), new object[0]);
                // Reports in any other status go straight to the owner callback, with the command
                // left in its list.
                if ((command.Status == (uint)ItemBase.StatusKind.Finished) || (command.Status == (uint)ItemBase.StatusKind.Terminate))
                {
                    // Remove returns false when the item is absent, so the lists are tried in the
                    // order extra, priority, normal, stopping at the first one that held the
                    // command; only its first occurrence is removed.
                    if (!this.mExtraCommandList.Remove(command) && !this.mPriorityCommandList.Remove(command))
                    {
                        this.mCommandList.Remove(command);
                    }
                    // Called even if the command was in none of the lists, and always after its
                    // removal, so FinishCommand runs when the command is already out of the queue
                    // and before the owner hears of it.
                    command.FinishCommand();
                }
                // The owner is told on every callback, including ones where the status is not Finished or
                // Terminate and the job stays queued.
                this.mEndTargetCb(this, command);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, SrvcTrace.ErrorString(exception), new object[0]);
                throw new SrvcGeneralException(ModuleErrId.DeviceTarget, ApiCode.Target.EndCommand, exception.Message, exception);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API_SEGMENT, SrvcTrace.TraceOutString(), new object[0]);
            }
        }
    }
}
