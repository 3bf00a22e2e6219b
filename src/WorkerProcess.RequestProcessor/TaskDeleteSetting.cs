/*
 * Runs a delete-settings task on top of TaskRequestBase. The constructor copies the target scope
 * from the task model into the task log. CreateSubRequestData checks the model type and queues one
 * SubRequestDeleteSetting. SendMail tallies the per-device results from the task log into success,
 * failure and abort counts for the result mail. No per-run key or temp files are involved, so this
 * class adds no cleanup of its own. Each method traces entry and exit, rethrows SrvcException as
 * it is, and wraps other exceptions in SrvcGeneralException with its own ApiCode.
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

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// Delete task class.
    /// </summary>
    internal class TaskDeleteSetting : TaskRequestBase
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskDeleteSetting" /> class.
        /// </summary>
        /// <param name="i_taskInfo">Task info.</param>
        /// <param name="modelTask">Task model.</param>
        /// <param name="priority">Priority.</param>
        /// <param name="callback">Callback method.</param>
        public TaskDeleteSetting(ExecutedTaskInfo i_taskInfo, Task modelTask, int priority, ItemBase.ItemBaseCallback callback)
            : base(i_taskInfo, modelTask, priority, callback)
        {
            // Only a DeleteSettingDataTask model fills these task log fields. Only the target-all
            // flag and target type are copied; this task has no version-check setting.
            DeleteSettingDataTask delSettingTask = modelTask as DeleteSettingDataTask;
            if (delSettingTask != null)
            {
                this.TaskLog.TargetAllApplication = delSettingTask.TargetAllApplication;
                this.TaskLog.TargetType = delSettingTask.TargetType;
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

                // The as-cast gives null for both a null model and a model of another type, so one
                // check rejects both with the task-data error.
                DeleteSettingDataTask deleteTask = modelTask as DeleteSettingDataTask;
                if (deleteTask == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, TaskRequestBase.STR_TASKDATA_ERR);

                    throw new SrvcGeneralException(
                        ModuleErrId.RequestProcessor,
                        ApiCode.TaskDeleteSetting.CreateSubRequestData,
                        TaskRequestBase.STR_TASKDATA_ERR);
                }

                // The sub-request is built without a unique key, so nothing is named per run.
                // RequestCallback ties its completion back to this task, and it runs on the
                // TaskManager's thread.
                SubRequestBase subRequest = new SubRequestDeleteSetting(
                    deleteTask.UserID,
                    deleteTask.Type,
                    deleteTask.TargetAllApplication,
                    deleteTask.AppUniqueIDList,
                    deleteTask.TargetType,
                    deleteTask.DeviceList,
                    deleteTask.GroupList,
                    this.TaskLog.TaskLogID,
                    new ItemBase.ItemBaseCallback(this.RequestCallback),
                    TaskManager.Instance.Thread);
                // One sub-request is queued per delete task, covering every targeted application,
                // device and group together.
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

                // Unexpected failures, such as an error while building the sub-request, are
                // wrapped with the CreateSubRequestData ApiCode and the original exception as the
                // inner exception.
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    ApiCode.TaskDeleteSetting.CreateSubRequestData,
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

                // Mail config and execution info are both required; either one null throws before
                // the task log is read.
                if (mailConfigData == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, TaskRequestBase.STR_MAILCONFIGDATA_ERR);

                    throw new SrvcGeneralException(
                        ModuleErrId.RequestProcessor,
                        ApiCode.TaskDeleteSetting.SendMail,
                        TaskRequestBase.STR_MAILCONFIGDATA_ERR);
                }

                if (nowExecInfo == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, TaskRequestBase.STR_TASKDATA_ERR);

                    throw new SrvcGeneralException(
                        ModuleErrId.RequestProcessor,
                        ApiCode.TaskDeleteSetting.SendMail,
                        TaskRequestBase.STR_TASKDATA_ERR);
                }

                int succeeded = 0;
                int failed = 0;
                int aborted = 0;

                // With no device entries the counts stay at zero and the mail still goes out. A
                // null list throws on Count and is wrapped by the general catch.
                if (this.TaskLog.TaskLogDeviceList.Count > 0)
                {
                    foreach (TaskLogDevice taskLogDevice in this.TaskLog.TaskLogDeviceList)
                    {
                        // A single null device entry fails the whole mail instead of being
                        // skipped.
                        if (taskLogDevice == null)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "taskLogDevice is null.");

                            throw new SrvcBadValueException(
                                ModuleErrId.RequestProcessor,
                                ApiCode.TaskDeleteSetting.SendMail,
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
                            // Any result other than Success or Terminate, including values added
                            // to DeviceResultType later, counts as a failure. For example,
                            // Success, Terminate, Terminate and one other value give 1 succeeded,
                            // 2 aborted, 1 failed.
                            failed++;
                        }
                    }
                }

                // results
                MailUtil.MailUtil mailSender = new MailUtil.MailUtil();
                // The resource keys select the delete-setting wording for the menu name and for
                // the success, error and abort detail lines.
                mailSender.SetResKey(
                    "plugin_name",
                    "menu_del_setting_name",
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    "Mail_Delete_Setting_ResultSuccessDetail",
                    "Mail_Delete_Setting_ResultErrorDetail",
                    "Mail_Delete_Setting_ResultErrorDetail",
                    "Mail_Delete_Setting_ResultAbortDetail");

                // Success
                if (mailid == MailUtil.MailUtil.MailID.Success)
                {
                    // The mail ID sets how many counts are passed as format arguments. With 4
                    // succeeded, 2 failed and 1 aborted, Success passes {4}, Error and
                    // SuccessAndError pass {4, 2}, and SuccessAndErrorAndAbort passes {4, 2, 1}.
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
                    // Any other mail ID is an error, so no mail is sent for it.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, TaskRequestBase.STR_MAILID_ERR);

                    throw new SrvcGeneralException(
                        ModuleErrId.RequestProcessor,
                        ApiCode.TaskDeleteSetting.SendMail,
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

                // Failures inside the mail utility are wrapped with the SendMail ApiCode, so
                // callers see one exception family.
                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    ApiCode.TaskDeleteSetting.SendMail,
                    exc.Message,
                    exc);
            }
            finally
            {
                // Exit is traced on every path, whether the method returns normally or throws.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.MethodEntry, SrvcTrace.TraceOutString());
            }
        }
        #endregion
    }
}
