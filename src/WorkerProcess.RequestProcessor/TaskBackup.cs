/*
 * Runs a backup task on top of TaskRequestBase. The constructor copies the backup target settings
 * from the task model into the task log. CreateSubRequestData creates a fresh per-run key and
 * queues one SubRequestBackup that carries it. SendMail counts the per-device results in the task
 * log for the result mail. Finallize deletes the temporary zip files and folder named by that key,
 * so CreateSubRequestData must run before Finallize can find this run's files. Each method traces
 * entry and exit, rethrows SrvcException as it is, and wraps any other exception in a
 * SrvcGeneralException tagged with that method's ApiCode.
 */
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Plugin.Common.MailUtil;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData.ScenarioConfiguration;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.MailUtil;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer.ApiCode;
using System;
using System.IO;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// Backup task class.
    /// </summary>
    internal class TaskBackup : TaskRequestBase
    {
        #region members
        /// <summary>
        /// taskUniqueKey
        /// </summary>
        private string m_taskUniqueKey = string.Empty;
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskBackup" /> class.
        /// </summary>
        /// <param name="i_taskInfo">Task info.</param>
        /// <param name="modelTask">Task model.</param>
        /// <param name="priority">Priority.</param>
        /// <param name="callback">Callback.</param>
        public TaskBackup(ExecutedTaskInfo i_taskInfo, Task modelTask, int priority, ItemBase.ItemBaseCallback callback)
            : base(i_taskInfo, modelTask, priority, callback)
        {
            // The as-cast gives null for any model that is not a BackupTask. In that case the task
            // log fields below are not set here, and the constructor does not throw; the type
            // check that rejects such a model happens later, in CreateSubRequestData.
            BackupTask backupTask = modelTask as BackupTask;
            if (backupTask != null)
            {
                this.TaskLog.TargetAllApplication = backupTask.TargetAllApplication;
                this.TaskLog.TargetType = backupTask.TargetType;
                this.TaskLog.CheckVersion = backupTask.CheckVersion;
            }
        }
        #endregion

        #region public method
        /// <summary>
        /// Finallize
        /// </summary>
        internal override void Finallize()
        {
            // Cleans up the temporary files of this run, then hands off to the base cleanup. It
            // reads m_taskUniqueKey, which only CreateSubRequestData sets.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEntry, SrvcTrace.TraceInString());

                // 一時フォルダのtaskUniqueKey ＋ "*.zip"ファイルを削除する。
                if (Directory.Exists(Tool.GetTempFilePath()))
                {
                    // The search pattern is the key followed by "*.zip". It matches every zip in
                    // the temp folder whose name begins with the key, whatever follows it, so
                    // several archives from one run are all removed.
                    foreach (string fileName in Directory.GetFiles(Tool.GetTempFilePath(), this.m_taskUniqueKey + "*.zip"))
                    {
                        File.Delete(fileName);
                    }
                }

                // 一時フォルダのtaskUniqueKeyフォルダを削除する。
                if (Directory.Exists(Path.Combine(Tool.GetTempFilePath(), this.m_taskUniqueKey)))
                {
                    // The true argument deletes the folder recursively, so any files and
                    // subfolders left under the key folder go with it.
                    Directory.Delete(Path.Combine(Tool.GetTempFilePath(), this.m_taskUniqueKey), true);
                }

                // Base cleanup runs only after both deletions succeed. If a delete throws, for
                // example because a file is locked, base.Finallize is skipped and the error
                // reaches the caller wrapped.
                base.Finallize();

                return;
            }
            catch (SrvcException)
            {
                // Rethrow
                throw;
            }
            catch (Exception exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc));

                // Non-service exceptions are wrapped with the Finallize ApiCode, and the original
                // exception is kept as the inner exception.
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    ApiCode.TaskBackup.Finallize,
                    exc.Message,
                    exc);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEntry, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region private method

        /// <summary>
        /// Create sub request data.
        /// </summary>
        /// <param name="modelTask">Task model.</param>
        protected override void CreateSubRequestData(Task modelTask)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEntry, SrvcTrace.TraceInString());

                // One null check covers both a null model and a model of another task type,
                // because the as-cast gives null in both cases.
                BackupTask backupTask = modelTask as BackupTask;
                if (backupTask == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, TaskRequestBase.STR_TASKDATA_ERR);

                    throw new SrvcGeneralException(
                        ModuleErrId.RequestProcessor,
                        ApiCode.TaskBackup.CreateSubRequestData,
                        TaskRequestBase.STR_TASKDATA_ERR);
                }

                // The "N" format gives 32 hex digits with no hyphens or braces, so the key can
                // serve as both a file-name prefix and a folder name. Each call makes a new key
                // and overwrites the old one, so Finallize cleans up only the files of the latest
                // call.
                this.m_taskUniqueKey = Guid.NewGuid().ToString("N");
                // The sub-request gets the same key, so whatever it writes under the temp path can
                // be found by Finallize. RequestCallback routes its completion back into this
                // task.
                SubRequestBase subRequest = new SubRequestBackup(
                    backupTask.UserID,
                    backupTask.Type,
                    backupTask.TargetAllApplication,
                    backupTask.AppUniqueIDList,
                    backupTask.TargetType,
                    backupTask.DeviceList,
                    backupTask.GroupList,
                    backupTask.CheckVersion,
                    this.TaskLog.TaskLogID,
                    new ItemBase.ItemBaseCallback(this.RequestCallback),
                    TaskManager.Instance.Thread,
                    this.m_taskUniqueKey);
                // Exactly one sub-request is queued per backup task, whatever number of devices or
                // groups it targets.
                this.AddSubRequest(subRequest);

                return;
            }
            catch (SrvcException)
            {
                // Rethrow
                throw;
            }
            catch (Exception exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc));

                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    ApiCode.TaskBackup.CreateSubRequestData,
                    exc.Message,
                    exc);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEntry, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Send mail.
        /// </summary>
        /// <param name="mailid">Mail ID.</param>
        /// <param name="mailConfigData">Mail config data.</param>
        /// <param name="nowExecInfo">Now exec info.</param>
        protected override void SendMail(MailUtil.MailUtil.MailID mailid, MailConfigData mailConfigData, ExecutedTaskInfo nowExecInfo)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEntry, SrvcTrace.TraceInString());

                // Both arguments are checked before any counting, so a missing argument fails
                // without touching the task log.
                if (mailConfigData == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, TaskRequestBase.STR_MAILCONFIGDATA_ERR);

                    throw new SrvcGeneralException(
                        ModuleErrId.RequestProcessor,
                        ApiCode.TaskBackup.SendMail,
                        TaskRequestBase.STR_MAILCONFIGDATA_ERR);
                }

                if (nowExecInfo == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, TaskRequestBase.STR_TASKDATA_ERR);

                    throw new SrvcGeneralException(
                        ModuleErrId.RequestProcessor,
                        ApiCode.TaskBackup.SendMail,
                        TaskRequestBase.STR_TASKDATA_ERR);
                }

                int succeeded = 0;
                int failed = 0;
                int aborted = 0;

                // An empty device list leaves all three counts at zero, and the mail is still sent
                // with zeros. A null list throws on Count, and that exception is wrapped by the
                // general catch.
                if (this.TaskLog.TaskLogDeviceList.Count > 0)
                {
                    foreach (TaskLogDevice taskLogDevice in this.TaskLog.TaskLogDeviceList)
                    {
                        // One null entry stops the whole mail instead of being skipped, so no
                        // partial counts are ever sent.
                        if (taskLogDevice == null)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "taskLogDevice is null.");

                            throw new SrvcBadValueException(
                                ModuleErrId.RequestProcessor,
                                ApiCode.TaskBackup.SendMail,
                                "taskLogDevice is null.");
                        }

                        // TaskLogDevice.Resultのインクリメント
                        if (taskLogDevice.Result == DeviceResultType.Success)
                        {
                            succeeded++;
                        }
                        else if (taskLogDevice.Result == DeviceResultType.Terminate)
                        {
                            aborted++;
                        }
                        else
                        {
                            // Every result other than Success or Terminate counts as a failure.
                            // For example, results Success, Success, Terminate and one other value
                            // give succeeded 2, aborted 1, failed 1.
                            failed++;
                        }
                    }
                }

                // results
                MailUtil.MailUtil mailSender = new MailUtil.MailUtil();
                // The resource keys pick the backup wording for the plugin name, the menu name and
                // each detail line of the mail.
                mailSender.SetResKey(
                    "plugin_name",
                    "menu_ret_backup_name",
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    "Mail_Retrieve_Setting_ResultSuccessDetail",
                    "Mail_Retrieve_Setting_ResultErrorDetail",
                    "Mail_Retrieve_Setting_ResultErrorDetail",
                    "Mail_Retrieve_Setting_ResultAbortDetail");

                // Success
                if (mailid == MailUtil.MailUtil.MailID.Success)
                {
                    // The number of counts passed depends on the mail ID. With 3 successes, 1
                    // failure and 2 aborts, Success sends {3}, Error and SuccessAndError send {3,
                    // 1}, and SuccessAndErrorAndAbort sends {3, 1, 2}. Aborts appear only in that
                    // last case.
                    mailSender.SendMail(mailid, mailConfigData, nowExecInfo, new object[] { succeeded });
                }
                else if ((mailid == MailUtil.MailUtil.MailID.Error) || (mailid == MailUtil.MailUtil.MailID.SuccessAndError))
                {
                    mailSender.SendMail(mailid, mailConfigData, nowExecInfo, new object[] { succeeded, failed });
                }
                else if (mailid == MailUtil.MailUtil.MailID.SuccessAndErrorAndAbort)
                {
                    mailSender.SendMail(mailid, mailConfigData, nowExecInfo, new object[] { succeeded, failed, aborted });
                }
                else
                {
                    // Any other mail ID is rejected after counting but before anything is sent.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, TaskRequestBase.STR_MAILID_ERR);

                    throw new SrvcGeneralException(
                        ModuleErrId.RequestProcessor,
                        ApiCode.TaskBackup.SendMail,
                        TaskRequestBase.STR_MAILID_ERR);
                }

                return;
            }
            catch (SrvcException)
            {
                // Rethrow
                throw;
            }
            catch (Exception exc)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exc));

                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    ApiCode.TaskBackup.SendMail,
                    exc.Message,
                    exc);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEntry, SrvcTrace.TraceOutString());
            }
        }
        #endregion
    }
}
