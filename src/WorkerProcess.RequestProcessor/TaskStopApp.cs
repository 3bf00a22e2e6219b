/*
 * Turns a stop-application task into one operate-application sub-request and mails a result
 * summary counted from the task log. CreateSubRequestData checks that the model task is a StopTask
 * and copies its user, type, application IDs, devices and groups into a
 * SubRequestOperateApplication. That sub-request also gets the task log ID, a RequestCallback
 * callback and TaskManager.Instance.Thread, and is registered with AddSubRequest. SendMail tallies
 * device results into success, failure and cancel counts, sets fixed stop-specific resource keys,
 * and calls the MailUtil.SendMail overload that matches the mail ID. Unlike the start task, there
 * is no reboot handling, so the resource keys never change.
 */
using System;
using System.Diagnostics;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.MailUtil;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.MailUtil;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData.ScenarioConfiguration;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// アプリケーション停止タスククラス
    /// </summary>
    class TaskStopApp : TaskRequestBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TaskStopApp(ExecutedTaskInfo i_taskInfo, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task modelTask, int priority, ItemBase.ItemBaseCallback callback)
            : base(i_taskInfo, modelTask, priority, callback)
        {
        }

        /// <summary>
        /// サブリクエストデータ生成
        /// </summary>
        /// <param name="modelTask">停止タスクオブジェクト</param>
        protected override void CreateSubRequestData(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task modelTask)
        {
            // SrvcException passes through unchanged; other exceptions are traced and rewrapped
            // with this method's API code.
            try
            {
                // The matching exit trace is in finally, so it is written even when an exception
                // leaves the method.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

                // モデルタスクの型キャストチェック
                StopTask task = modelTask as StopTask;
                // Null and any non-StopTask model task are rejected alike, because the as cast
                // returns null for both.
                if (task == null)
                {
                    // ログ出力
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, STR_TASKDATA_ERR);
                    // No sub-request is added when this check fails.
                    throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskStopApp.CreateSubRequestData, STR_TASKDATA_ERR);
                }

                // サブリクエストデータ生成
                SubRequestBase subRequest = new SubRequestOperateApplication(
                    task.UserID
                    , task.Type
                    , task.ApplicationIdList
                    , task.DeviceList
                    , task.GroupList
                    , TaskLog.TaskLogID
                    , new ItemBase.ItemBaseCallback( RequestCallback)
                    , TaskManager.Instance.Thread );

                // サブリクエストデータ登録
                AddSubRequest(subRequest);
            }
            catch (SrvcException)
            {
                // Rethrowing with a bare throw preserves the original stack trace.
                throw;
            }
            catch (Exception ex)
            {
                // ログ出力
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // The message is copied and the original exception is kept as the inner exception.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskStopApp.CreateSubRequestData, ex.Message, ex);
            }
            finally
            {
                // Always runs, so every entry trace has a matching exit trace.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// メール送信
        /// </summary>
        /// <param name="mailid">MailID</param>
        /// <param name="mailConfigData">メール通知設定情報</param>
        /// <param name="nowExecInfo">現在のタスク実行情報</param>
        protected override void SendMail(MailUtil.MailUtil.MailID mailid, MailConfigData mailConfigData, ExecutedTaskInfo nowExecInfo)
        {
            // Follows the same trace, rethrow and wrap structure as CreateSubRequestData, with the
            // SendMail API code.
            try
            {
                // ログ出力
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

                // パラメータチェック
                if (mailConfigData == null)
                {
                    // ログ出力
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, STR_MAILCONFIGDATA_ERR);
                    // The configuration is validated before any counting, so nothing is mailed on
                    // a null argument.
                    throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskStopApp.SendMail, STR_MAILCONFIGDATA_ERR);
                }
                if (nowExecInfo == null)
                {
                    // ログ出力
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, STR_TASKDATA_ERR);
                    // A null execution info reuses the task-data error message.
                    throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskStopApp.SendMail, STR_TASKDATA_ERR);
                }

                // The counts remain 0 when the device list is empty, and a mail is still sent with
                // those zeros.
                int successCount = 0;                               // 成功した台数
                int failureCount = 0;                               // 失敗した台数
                int cancelCount = 0;                                // 中止した台数

                // タスクログ情報が存在するなら
                if (0 < TaskLog.TaskLogDeviceList.Count)
                {
                    // タスクログ機器情報を取得し、成功台数、失敗台数、中止台数を算出
                    foreach (TaskLogDevice taskLogDevice in TaskLog.TaskLogDeviceList)
                    {
                        // 引数チェック
                        if (taskLogDevice == null)
                        {
                            // ログ出力
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "taskLogDevice is null.");
                            // One null entry aborts the whole tally and the mail instead of being
                            // skipped.
                            throw new SrvcBadValueException(ModuleErrId.RequestProcessor, ApiCode.TaskStopApp.SendMail, "taskLogDevice is null.");
                        }

                        // Each device falls into exactly one count. For example, Success, Success,
                        // Terminate and any other result give success 2, cancel 1 and failure 1.
                        if (taskLogDevice.Result == DeviceResultType.Success)
                        {
                            successCount++;
                        }
                        else if (taskLogDevice.Result == DeviceResultType.Terminate)
                        {
                            cancelCount++;
                        }
                        else
                        {
                            // Every result other than Success or Terminate counts as a failure,
                            // including SuccessNecessaryToReboot if it appears.
                            failureCount++;
                        }
                    }
                }

                //MailUtilを生成
                MailUtil.MailUtil mailUtil = new MailUtil.MailUtil();

                // プラグイン名と対象アプリケーションのリソースキーのセット
                mailUtil.SetResKey("plugin_name", "menu_stop_name", string.Empty, string.Empty, string.Empty, string.Empty,
                    "Mail_StopApp_ResultSuccessDetail", "Mail_StopApp_ResultErrorDetail",
                    "Mail_StopApp_ResultErrorDetail", "Mail_StopApp_ResultAbortDetail");

                // メール送信
                if (mailid == MailUtil.MailUtil.MailID.SUCCESS)
                {
                    // A success mail is given only the success count.
                    mailUtil.SendMail(mailid, mailConfigData, nowExecInfo, successCount);
                }
                else if (mailid == MailUtil.MailUtil.MailID.ERROR ||
                         mailid == MailUtil.MailUtil.MailID.ERROR_CANCEL)
                {
                    // Both ERROR and ERROR_CANCEL are given success and failure counts, but not
                    // the cancel count.
                    mailUtil.SendMail(mailid, mailConfigData, nowExecInfo, successCount, failureCount);
                }
                else if (mailid == MailUtil.MailUtil.MailID.CANCEL)
                {
                    // Only CANCEL passes all three counts.
                    mailUtil.SendMail(mailid, mailConfigData, nowExecInfo, successCount, failureCount, cancelCount);
                }
                else
                {
                    // ログ出力
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, STR_MAILID_ERR);
                    // An unrecognised mail ID raises an error and sends no mail.
                    throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskStopApp.SendMail, STR_MAILID_ERR);
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // ログ出力
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Exceptions from MailUtil that are not SrvcException are wrapped here with the
                // SendMail API code.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskStopApp.SendMail, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }
    }
}
