/*
 * Turns a start-application task into one operate-application sub-request and, when the task
 * reports, mails a summary built from per-device results. CreateSubRequestData checks that the
 * model task is a StartTask and copies its user, type, application IDs, devices and groups into a
 * SubRequestOperateApplication. It also passes the task log ID, a callback to RequestCallback and
 * TaskManager.Instance.Thread, then registers the sub-request with AddSubRequest. SendMail tallies
 * TaskLog.TaskLogDeviceList into success, failure and cancel counts, picks reboot or plain
 * resource keys, and calls the MailUtil.SendMail overload that matches the mail ID.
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
    /// アプリケーション起動タスククラス
    /// </summary>
    class TaskStartApp : TaskRequestBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TaskStartApp(ExecutedTaskInfo i_taskInfo, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task modelTask, int priority, ItemBase.ItemBaseCallback callback)
            : base(i_taskInfo, modelTask, priority, callback)
        {
        }

        /// <summary>
        /// サブリクエストデータ生成
        /// </summary>
        /// <param name="modelTask">起動タスクオブジェクト</param>
        protected override void CreateSubRequestData(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task modelTask)
        {
            // Any SrvcException thrown inside the try passes through unchanged; any other
            // exception is traced and wrapped with this method's API code.
            try
            {
                // The entry trace pairs with the exit trace in finally, so both are written
                // whether the method returns or throws.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

                // モデルタスクの型キャストチェック
                StartTask task = modelTask as StartTask;
                // The as cast yields null both when modelTask is null and when it is some other
                // Task subtype, so both cases get the same error.
                if (task == null)
                {
                    // ログ出力
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, STR_TASKDATA_ERR);
                    // The sub-request is never built for a task of the wrong type.
                    throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskStartApp.CreateSubRequestData, STR_TASKDATA_ERR);
                }

                // サブリクエストデータ生成
                SubRequestBase subRequest = new SubRequestOperateApplication(
                    task.UserID
                    , task.Type
                    , task.ApplicationIdList
                    , task.DeviceList
                    , task.GroupList
                    , TaskLog.TaskLogID
                    , new ItemBase.ItemBaseCallback(RequestCallback)
                    , TaskManager.Instance.Thread);

                // サブリクエストデータ登録
                AddSubRequest(subRequest);
            }
            catch (SrvcException)
            {
                // A bare throw keeps the original stack trace instead of resetting it here.
                throw;
            }
            catch (Exception ex)
            {
                // ログ出力
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // The original exception is kept as the inner exception and its message is reused.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskStartApp.CreateSubRequestData, ex.Message, ex);
            }
            finally
            {
                // Runs on every path, including the rethrow and wrap paths above.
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
            // Uses the same trace, rethrow and wrap pattern as CreateSubRequestData, with the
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
                    // Both parameters are checked before any counting, so a bad call sends no
                    // mail.
                    throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskStartApp.SendMail, STR_MAILCONFIGDATA_ERR);
                }
                if (nowExecInfo == null)
                {
                    // ログ出力
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, STR_TASKDATA_ERR);
                    // A missing execution info reuses the task-data error text.
                    throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskStartApp.SendMail, STR_TASKDATA_ERR);
                }

                // All three counts stay 0 when the device list is empty, so a SUCCESS mail then
                // reports 0 devices.
                int successCount = 0;                               // 成功した台数
                int failureCount = 0;                               // 失敗した台数
                int cancelCount = 0;                                // 中止した台数

                // Set when at least one device ended as SuccessNecessaryToReboot, and never reset
                // during the loop.
                bool rebootFlg = false;                             // 機器が再起動されたかのフラグ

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
                            // A null entry stops the whole tally and the mail, rather than being
                            // skipped or counted.
                            throw new SrvcBadValueException(ModuleErrId.RequestProcessor, ApiCode.TaskStartApp.SendMail, "taskLogDevice is null.");
                        }

                        // Each entry lands in exactly one count. For example, Success,
                        // SuccessNecessaryToReboot, Terminate and one other result give success 2,
                        // cancel 1, failure 1 and rebootFlg true.
                        if (taskLogDevice.Result == DeviceResultType.Success)
                        {
                            successCount++;
                        }
                        else if (taskLogDevice.Result == DeviceResultType.SuccessNecessaryToReboot)
                        {
                            // StartAppタスクは「成功-再起動必要」な機器に対して無条件に再起動するので、
                            // 「成功-再起動必要」となった機器も「成功」としてカウントします。
                            successCount++;

                            // One such device is enough to switch all four detail keys to their
                            // reboot variants for the whole mail.
                            rebootFlg = true;
                        }
                        else if (taskLogDevice.Result == DeviceResultType.Terminate)
                        {
                            cancelCount++;
                        }
                        else
                        {
                            // Every result other than the three handled above counts as a failure.
                            failureCount++;
                        }
                    }
                }

                // 再起動の有無で対応メールを切り替え

                string strSuccess = "Mail_StartApp_ResultSuccessDetail";                    // 結果が全件成功
                // The partial-failure and mixed failure-and-cancel cases share one key, so both
                // mails use the same detail text.
                string strError = "Mail_StartApp_ResultErrorDetail";                        // 結果が一部成功一部失敗
                string strAbort = "Mail_StartApp_ResultAbortDetail";                        // 結果が一部中止一部失敗
                string strErrorAbort = "Mail_StartApp_ResultErrorDetail";                   // 結果に失敗と中止が混じっている

                // The choice is all or nothing: keys are never mixed between plain and reboot
                // variants.
                if (rebootFlg)
                {
                    strSuccess = "Mail_StartApp_ResultSuccessDetail_Reboot";                    // 結果が全件成功
                    strError = "Mail_StartApp_ResultErrorDetail_Reboot";                        // 結果が一部成功一部失敗
                    strAbort = "Mail_StartApp_ResultAbortDetail_Reboot";                        // 結果が一部中止一部失敗
                    strErrorAbort = "Mail_StartApp_ResultErrorDetail_Reboot";                   // 結果に失敗と中止が混じっている
                }
                    
                //MailUtilを生成
                MailUtil.MailUtil mailUtil = new MailUtil.MailUtil();

                // プラグイン名と対象アプリケーションのリソースキーのセット
                mailUtil.SetResKey("plugin_name", "menu_start_name", string.Empty, string.Empty, string.Empty, string.Empty,
                    strSuccess, strError, strErrorAbort, strAbort);

                // メール送信
                if (mailid == MailUtil.MailUtil.MailID.SUCCESS)
                {
                    // A success mail receives only the success count.
                    mailUtil.SendMail(mailid, mailConfigData, nowExecInfo, successCount);
                }
                else if (mailid == MailUtil.MailUtil.MailID.ERROR ||
                         mailid == MailUtil.MailUtil.MailID.ERROR_CANCEL)
                {
                    // ERROR and ERROR_CANCEL both pass the success and failure counts; the cancel
                    // count is not passed to them.
                    mailUtil.SendMail(mailid, mailConfigData, nowExecInfo, successCount, failureCount);
                }
                else if (mailid == MailUtil.MailUtil.MailID.CANCEL)
                {
                    // Only CANCEL receives all three counts.
                    mailUtil.SendMail(mailid, mailConfigData, nowExecInfo, successCount, failureCount, cancelCount);
                }
                else
                {
                    // ログ出力
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, STR_MAILID_ERR);
                    // Any other mail ID sends nothing and raises an error instead.
                    throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskStartApp.SendMail, STR_MAILID_ERR);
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
                // Failures from MailUtil itself are wrapped here unless they are already
                // SrvcException.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskStartApp.SendMail, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }
    }
}
