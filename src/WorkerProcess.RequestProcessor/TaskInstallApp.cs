/*
 * Builds and reports an application-install task. The constructor records the task's auto-start
 * flag in the task log. CreateSubRequestData turns the InstallTask into a single license-check
 * sub-request, whose completion is reported through RequestCallback. SendMail counts the
 * per-device results stored in TaskLog, picks message resource keys depending on whether any
 * device needs a reboot, and calls the MailUtil overload that matches the mail ID. Both overrides
 * rethrow SrvcException unchanged and wrap any other exception in SrvcGeneralException tagged with
 * their own ApiCode.
 */
using System;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.MailUtil;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData.ScenarioConfiguration;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.MailUtil;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using MailID = Selnevel.ManagementConsole.Plugin.Common.MailUtil.MailUtil.MailID;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// Install-specific request handler; sub-request execution, callbacks and the TaskLog it reads
    /// come from TaskRequestBase.
    /// </summary>
    internal class TaskInstallApp : TaskRequestBase
    {
        #region コンストラクタ
        /// <summary>
        /// The base constructor runs first, so TaskLog is already available here. If modelTask is
        /// not an InstallTask (including null), StartOnInstall is left untouched and no error is
        /// raised; the type is only enforced later in CreateSubRequestData.
        /// </summary>
        public TaskInstallApp(ExecutedTaskInfo i_taskInfo, Task modelTask, int priority, ItemBaseCallback callback)
            : base(i_taskInfo, modelTask, priority, callback)
        {
            // 自動実行設定を実行履歴に保存する

            // アプリインストールタスク取得
            InstallTask taskObject = modelTask as InstallTask;

            if( null != taskObject)
            {
                // 自動実行チェックフラグ
                TaskLog.StartOnInstall = taskObject.StartOnInstall;
            }
        }
        #endregion コンストラクタ

        #region プロテクト関数
        /// <summary>
        /// Produces exactly one sub-request, a SubRequestSendLicense. It carries the user, type,
        /// auto-start flag, target list and this task's log ID, and routes its callback to
        /// RequestCallback on TaskManager.Instance.Thread.
        /// </summary>
        protected override void CreateSubRequestData(Task modelTask)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Entry, SrvcTrace.TraceInString());

                // 引数チェック
                InstallTask taskObject = modelTask as InstallTask;
                // A null or non-install model task cannot be turned into a sub-request, so the
                // task fails with STR_TASKDATA_ERR.
                if (null == taskObject)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Catch, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Catch, STR_TASKDATA_ERR);
                    throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskInstallApp.CreateSubRequestData, STR_TASKDATA_ERR);
                }


                //-------------------------
                // サブリクエスト作成
                //-------------------------
                // ライセンスチェック(SubRequestSendLicense)
                SubRequestBase subRequest = new SubRequestSendLicense(taskObject.UserID, taskObject.Type, taskObject.StartOnInstall,
                    taskObject.TargetList,TaskLog.TaskLogID, new ItemBaseCallback(RequestCallback),TaskManager.Instance.Thread );

                // Registering is the only effect; the sub-request is not executed by this method.
                AddSubRequest(subRequest);

            }
            catch (SrvcException)
            {
                // Already-typed service errors keep their original error IDs instead of being
                // rewrapped.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Catch, SrvcTrace.ErrorString(e));
                // Any other failure is wrapped with this method's ApiCode, and the original
                // exception is kept as the inner exception.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskInstallApp.CreateSubRequestData, e.Message, e);
            }
            finally
            {
                // Runs on both success and throw, so every entry trace gets a matching exit trace.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Entry, SrvcTrace.TraceOutString());
            }
        }

        // ----------------------------------------------------------
        // メール送信
        // ----------------------------------------------------------
        protected override void SendMail(MailID mailid, MailConfigData mailConfigData, ExecutedTaskInfo nowExecInfo)
        {
            // Both arguments are checked before any counting, so a bad call fails without reading
            // TaskLog.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Entry, SrvcTrace.TraceInString());

                // 引数チェック
                if (mailConfigData == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Catch, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Catch, STR_MAILCONFIGDATA_ERR);
                    throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskInstallApp.SendMail, STR_MAILCONFIGDATA_ERR);
                }
                if (nowExecInfo == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Catch, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Catch, STR_TASKDATA_ERR);
                    throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskInstallApp.SendMail, STR_TASKDATA_ERR);
                }


                // 成功小計
                int successNum = 0;
                // エラー小計

                int errorNum = 0;

                // 中止された小計
                int abortNum = 0;

                // 再起動が必要な装置
                bool reboot = false;


                // 処理結果によって小計を振り分ける
                if (TaskLog.TaskLogDeviceList.Count > 0)
                {
                    // Classifies each device: Success counts as success; SuccessNecessaryToReboot
                    // counts as success and sets reboot; Terminate counts as abort; every other
                    // result counts as error. For example, results Success,
                    // SuccessNecessaryToReboot, Terminate and one other give 2 successes, 1 abort,
                    // 1 error, with reboot true. An empty list leaves all counts at 0 and reboot
                    // false.
                    foreach (TaskLogDevice taskLogDevice in TaskLog.TaskLogDeviceList)
                    {
                        // A single null entry stops the whole mail with SrvcBadValueException
                        // rather than being skipped.
                        if (null == taskLogDevice)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Catch, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Catch, "taskLogDevice is null.");
                            throw new SrvcBadValueException(ModuleErrId.RequestProcessor, ApiCode.TaskInstallApp.SendMail, "taskLogDevice is null.");
                        }
                        else
                        {
                            if (taskLogDevice.Result == DeviceResultType.Success)
                            {
                                successNum++;
                            }
                            else if (taskLogDevice.Result == DeviceResultType.SuccessNecessaryToReboot)
                            {
                                successNum++;
                                reboot = true;
                            }
                            else if (taskLogDevice.Result == DeviceResultType.Terminate)
                            {
                                abortNum++;
                            }
                            else
                            {
                                errorNum++;
                            }
                        }
                    }
                }

                string successText = "Mail_InstallApp_ResultSuccessDetail";
                string errorText = "Mail_InstallApp_ResultErrorDetail";
                string abortText = "Mail_InstallApp_ResultAbortDetail";
                // The key for the cmErr text is the same as the ordinary error key.
                string cmErrText = "Mail_InstallApp_ResultErrorDetail";

                // 再起動必要時のメッセージ
                if (reboot)
                {
                    // If even one device needs a reboot, all four keys switch to their _Reboot
                    // variants, so the whole mail carries the reboot wording.
                    successText = "Mail_InstallApp_ResultSuccessDetail_Reboot";
                    errorText = "Mail_InstallApp_ResultErrorDetail_Reboot";
                    abortText = "Mail_InstallApp_ResultAbortDetail_Reboot";
                    cmErrText = "Mail_InstallApp_ResultErrorDetail_Reboot";
                }


                // メール送信実行
                MailUtil.MailUtil mailUtil = new MailUtil.MailUtil();
                // The order of the arguments matters: the four empty strings come before the
                // result keys, and the cmErr key is passed before the abort key.
                mailUtil.SetResKey(
                    "plugin_name", "menu_install_name",
                    string.Empty, string.Empty, string.Empty, string.Empty,
                    successText, errorText, cmErrText, abortText);

                // The mail ID decides how many counts are sent. TaskSuccess sends the success
                // count only. TaskError and TaskCancelExecFromRetry also send the error count.
                // TaskMeasurementError sends the success, error and abort counts. Any other ID
                // throws STR_MAILID_ERR.
                if (mailid == MailID.TaskSuccess)
                {
                    mailUtil.SendMail(mailid, mailConfigData, nowExecInfo, successNum);
                }
                else if ((mailid == MailID.TaskError) || (mailid == MailID.TaskCancelExecFromRetry))
                {
                    mailUtil.SendMail(mailid, mailConfigData, nowExecInfo, successNum, errorNum);
                }
                else if (mailid == MailID.TaskMeasurementError)
                {
                    mailUtil.SendMail(mailid, mailConfigData, nowExecInfo, successNum, errorNum, abortNum);
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Catch, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Catch, STR_MAILID_ERR);
                    throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskInstallApp.SendMail, STR_MAILID_ERR);
                }
            }
            catch (SrvcException)
            {
                // Service exceptions raised above, such as the argument and mail ID errors, pass
                // through unchanged.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Catch, SrvcTrace.ErrorString(e));
                // Unexpected failures, including those from MailUtil, are wrapped with the
                // SendMail ApiCode.
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskInstallApp.SendMail, e.Message, e);
            }
            finally
            {
                // Exit trace is written even when the mail is rejected or sending fails.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Entry, SrvcTrace.TraceOutString());
            }
        }
        #endregion プロテクト関数

    }
}
