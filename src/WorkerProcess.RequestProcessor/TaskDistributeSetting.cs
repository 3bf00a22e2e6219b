/*
 * Runs a task that distributes setting data to devices. The constructor copies the distribution
 * options from a DistributeSettingDataTask into TaskLog. CreateSubRequestData creates a unique key
 * and queues one SubRequestDistributeSetting that carries the task's targets and that key.
 * Finallize uses the same key to delete the matching temporary files and folder. SendMail counts
 * the per-device results in TaskLog and passes those counts to the mail text. In each method a
 * SrvcException is rethrown as it is, and any other exception is logged and wrapped in a
 * SrvcGeneralException with that method's ApiCode.
 */
using System;
using System.IO;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Plugin.Common.MailUtil;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData.ScenarioConfiguration;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.MailUtil;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer;
using MailID = Selnevel.ManagementConsole.Plugin.Common.MailUtil.MailUtil.MailID;
using TraceLevel = Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// 設定情報配布用
    /// </summary>
    internal class TaskDistributeSetting : TaskRequestBase
    {
        #region Class variable definition
        /// <summary>
        /// Holds the key that links the sub-request's temporary files to this task's cleanup. It
        /// stays empty until CreateSubRequestData sets it, so a Finallize call before then deletes
        /// nothing.
        /// </summary>
        private string m_taskUniqueKey = string.Empty;
        #endregion

        #region Constructor, Destructor
        /// <summary>
        /// Only copies settings into TaskLog. A task of the wrong type does not fail here; that
        /// case is rejected later in CreateSubRequestData.
        /// </summary>
        public TaskDistributeSetting(ExecutedTaskInfo i_taskInfo, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task modelTask, int priority, ItemBase.ItemBaseCallback callback)
            : base(i_taskInfo, modelTask, priority, callback)
        {
            // The as cast yields null when modelTask is not a DistributeSettingDataTask. In that
            // case the four TaskLog fields keep whatever values the base constructor left.
            DistributeSettingDataTask task = modelTask as DistributeSettingDataTask;
            if (task != null)
            {
                TaskLog.DistributeType = task.DistributeType;
                TaskLog.TargetType = task.TargetType;
                TaskLog.CheckVersion = task.CheckVersion;
                TaskLog.TargetAllApplication = task.TargetAllApplication;
            }
        }
        #endregion

        #region Private method
        /// <summary>
        /// cancelの終了処理(一時ファイルの削除)
        /// </summary>
        internal override void Finallize()
        {
            try
            {
                // 処理トレースログ出力
                SrvcTrace.WriteLine(TraceLevel.Api, SrvcTrace.TraceInString());

                // Both cleanup steps check that a key exists. This limits deletion to names that
                // start with this task's key and skips cleanup for a task whose sub-request was
                // never created.
                if (!string.IsNullOrEmpty(this.m_taskUniqueKey) && Directory.Exists(Tool.GetTempFilePath()))
                {
                    // The search pattern is the key followed by "*.*", so only files in the temp
                    // folder whose names begin with the key are matched and removed.
                    foreach (string delFileName in Directory.GetFiles(Tool.GetTempFilePath(), this.m_taskUniqueKey + "*.*"))
                    {
                        File.Delete(delFileName);
                    }
                }
                // A folder named exactly after the key is handled separately from the prefixed
                // files. Passing true deletes it recursively, with everything inside it.
                if (!string.IsNullOrEmpty(this.m_taskUniqueKey) && Directory.Exists(Path.Combine(Tool.GetTempFilePath(), this.m_taskUniqueKey)))
                {
                    Directory.Delete(Path.Combine(Tool.GetTempFilePath(), this.m_taskUniqueKey), true);
                }
                // The base cleanup runs last and only if the deletions above succeed. If
                // File.Delete or Directory.Delete throws, base.Finallize is skipped and the error
                // comes back wrapped as a SrvcGeneralException.
                base.Finallize();
            }
            catch (SrvcException)
            {
                // トレースログはスロー時に出力済みのため2重に出さない(エラーチェック不要)
                // 例外は再スロー:処理中断
                throw;
            }
            catch (Exception e)
            {
                // エラートレースログ出力
                SrvcTrace.WriteLine(TraceLevel.Error, SrvcTrace.ErrorString(e));
                // スロー:終了処理
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                        ApiCode.TaskDistributeSetting.Finallize,
                        e.Message, e);
            }
            finally
            {
                // 処理トレースログ出力
                SrvcTrace.WriteLine(TraceLevel.Api, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// サブリクエストの生成(機器へ配布設定情報送信)
        /// </summary>
        /// <param name="modelTask">タスク情報</param>
        protected override void CreateSubRequestData(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task modelTask)
        {
            try
            {
                // 処理トレースログ出力
                SrvcTrace.WriteLine(TraceLevel.Api, SrvcTrace.TraceInString());

                DistributeSettingDataTask modelTmp = modelTask as DistributeSettingDataTask;
                // A task of the wrong type is logged and turned into a SrvcGeneralException.
                // Because this check comes before the key is created, m_taskUniqueKey stays empty.
                if (modelTmp == null)
                {
                    // エラートレースログ出力
                    SrvcTrace.WriteLine(TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(TraceLevel.Error, STR_TASKDATA_ERR);
                    // スロー:サブリクエスト生成処理
                    throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                        ApiCode.TaskDistributeSetting.CreateSubRequestData,
                        STR_TASKDATA_ERR);
                }
                
                // Format "N" gives 32 hexadecimal digits without hyphens, which suits file and
                // folder names. A second call replaces the key, so Finallize then cleans up only
                // under the newest key.
                m_taskUniqueKey = Guid.NewGuid().ToString("N");
                // The same key is handed to the sub-request that Finallize later uses for cleanup.
                // TaskLog.TaskLogID, RequestCallback and the task manager's thread tie the
                // sub-request's progress back to this task.
                SubRequestBase mySubReqDistributeSetting = new SubRequestDistributeSetting(
                                                                        modelTmp.UserID,
                                                                        modelTmp.Type,
                                                                        modelTmp.BackupID,
                                                                        modelTmp.DistributeType,
                                                                        modelTmp.TargetType,
                                                                        modelTmp.DeviceList,
                                                                        modelTmp.GroupList,
                                                                        modelTmp.CheckVersion,
                                                                        modelTmp.TargetAllApplication,
                                                                        modelTmp.ConfAppIDList,
                                                                        modelTmp.PrefAppIDList,
                                                                        TaskLog.TaskLogID, 
                                                                        RequestCallback, 
                                                                        TaskManager.Instance.Thread,
                                                                        this.m_taskUniqueKey);
                // Exactly one sub-request is queued, and it covers every device and group in the
                // lists.
                AddSubRequest(mySubReqDistributeSetting);
            }
            catch (SrvcException)
            {
                // トレースログはスロー時に出力済みのため2重に出さない(エラーチェック不要)
                // 例外は再スロー:処理中断
                throw;
            }
            catch (Exception e)
            {
                // エラートレースログ出力
                SrvcTrace.WriteLine(TraceLevel.Error, SrvcTrace.ErrorString(e));
                // スロー:サブリクエスト生成処理
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                        ApiCode.TaskDistributeSetting.CreateSubRequestData,
                        e.Message, e);
            }
            finally
            {
                // 処理トレースログ出力
                SrvcTrace.WriteLine(TraceLevel.Api, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// メール送信
        /// </summary>
        /// <param name="mailid">メールID</param>
        /// <param name="mailConfigData">メール設定情報</param>
        /// <param name="nowExecInfo">実行時情報</param>
        protected override void SendMail(MailID mailid, MailConfigData mailConfigData, ExecutedTaskInfo nowExecInfo)
        {
            try
            {
                // 処理トレースログ出力
                SrvcTrace.WriteLine(TraceLevel.Api, SrvcTrace.TraceInString());

                // Both arguments are checked before any counting, so a missing argument fails
                // without touching TaskLog. Each failure writes its own message and then throws a
                // SrvcGeneralException.
                if (mailConfigData == null)
                {
                    // エラートレースログ出力
                    SrvcTrace.WriteLine(TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(TraceLevel.Error, STR_MAILCONFIGDATA_ERR);
                    // スロー:メール送信処理
                    throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                        ApiCode.TaskDistributeSetting.SendMail,
                        STR_MAILCONFIGDATA_ERR);
                }
                if (nowExecInfo == null)
                {
                    // エラートレースログ出力
                    SrvcTrace.WriteLine(TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(TraceLevel.Error, STR_TASKDATA_ERR);
                    // スロー:メール送信処理
                    throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                        ApiCode.TaskDistributeSetting.SendMail,
                        STR_TASKDATA_ERR);
                }
                // The counters start at zero, so a task with no device entries sends zeros to the
                // mail.
                int successCount = 0;
                int errorCount = 0;
                int abortCount = 0;

                // タスクログ機器情報が存在する場合
                if (TaskLog.TaskLogDeviceList.Count > 0)
                {
                    foreach (TaskLogDevice taskLogDevice in TaskLog.TaskLogDeviceList)
                    {
                        // A null entry stops the whole mail send with SrvcBadValueException
                        // instead of being skipped, so a partly counted result is never mailed.
                        if (taskLogDevice == null)
                        {
                            // エラートレースログ出力
                            SrvcTrace.WriteLine(TraceLevel.Error, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(TraceLevel.Error, "taskLogDevice is null.");
                            // スロー:メール送信処理
                            throw new SrvcBadValueException(ModuleErrId.RequestProcessor,
                                ApiCode.TaskDistributeSetting.SendMail,
                                "taskLogDevice is null.");
                        }

                        // Results fall into three groups. Success counts as success,
                        // StopForDeviceShutdown counts as aborted, and every other result counts
                        // as an error. For example, results Success, Success,
                        // StopForDeviceShutdown and one other value give successCount 2,
                        // abortCount 1 and errorCount 1.
                        if (taskLogDevice.Result == DeviceResultType.Success)
                        {
                            // 成功件数としてカウントアップ
                            successCount += 1;
                        }
                        else if (taskLogDevice.Result == DeviceResultType.StopForDeviceShutdown )
                        {
                            // 中断件数としてカウントアップ
                            abortCount += 1;
                        }
                        else
                        {
                            // 失敗件数としてカウントアップ
                            errorCount += 1;
                        }
                    }
                }
                // A new MailUtil is created for each send, so the resource keys set below apply
                // only to this mail.
                MailUtil.MailUtil mailutil = new MailUtil.MailUtil();

                // Passes ten resource keys to MailUtil in a fixed order. The last four are
                // per-result detail keys, and the error detail key appears twice in a row.
                mailutil.SetResKey(new string[] { 
                                    "plugin_name", 
                                    "menu_dist_setting_name", 
                                    string.Empty, 
                                    string.Empty, 
                                    string.Empty, 
                                    string.Empty , 
                                    "Mail_Distribute_Setting_ResultSuccessDetail",
                                    "Mail_Distribute_Setting_ResultErrorDetail",
                                    "Mail_Distribute_Setting_ResultErrorDetail",
                                    "Mail_Distribute_Setting_ResultAbortDetail" });

                // メール種別が成功報知メール(全件)の場合
                if (mailid == MailID.TaskFinishedAll)
                {
                    // The all-finished mail gets only successCount. The error and abort counts are
                    // worked out but not passed on.
                    mailutil.SendMail(mailid, mailConfigData, nowExecInfo,
                        new object[] { successCount });
                }
                // メール種別が失敗報知メール(全件)、成功報知メール(異常がある場合のみ)の場合
                else if (mailid == MailID.TaskFinishedError || mailid == MailID.TaskFinishedWarning)
                {
                    // The error and warning mails get successCount and errorCount but not
                    // abortCount. Devices stopped by shutdown are therefore left out of the counts
                    // passed here.
                    mailutil.SendMail(mailid, mailConfigData, nowExecInfo,
                        new object[] { successCount, errorCount });
                }
                // メール種別が失敗報知メール(一部失敗)の場合
                else if (mailid == MailID.TaskFinishedErrorSpecific)
                {
                    // Only the specific-error mail gets all three counts, in the order success,
                    // error, abort.
                    mailutil.SendMail(mailid, mailConfigData, nowExecInfo,
                        new object[] { successCount, errorCount, abortCount});
                }
                else
                {
                    // エラートレースログ出力
                    SrvcTrace.WriteLine(TraceLevel.Error, SrvcTrace.ErrorString());
                    // Any other MailID is logged and raised as a SrvcGeneralException, so no mail
                    // is sent for kinds this task does not handle.
                    SrvcTrace.WriteLine(TraceLevel.Error, STR_MAILID_ERR);
                    // スロー:メール送信処理
                    throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                        ApiCode.TaskDistributeSetting.SendMail,
                        STR_MAILID_ERR);
                }
            }
            catch (SrvcException)
            {
                // トレースログはスロー時に出力済みのため2重に出さない(エラーチェック不要)
                // 例外は再スロー:処理中断
                throw;
            }
            catch (Exception e)
            {
                // エラートレースログ出力
                SrvcTrace.WriteLine(TraceLevel.Error, SrvcTrace.ErrorString(e));
                // スロー:メール送信処理
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor,
                        ApiCode.TaskDistributeSetting.SendMail,
                        e.Message, e);
            }
            finally
            {
                // 処理トレースログ出力
                SrvcTrace.WriteLine(TraceLevel.Api, SrvcTrace.TraceOutString());
            }

        }
        #endregion
    }
}
