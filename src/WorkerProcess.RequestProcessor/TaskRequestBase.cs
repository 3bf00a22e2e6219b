using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Framework.WebService.TaskService;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData.ScenarioConfiguration;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using MailID = Selnevel.ManagementConsole.Plugin.Common.MailUtil.MailUtil.MailID;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// タスク要求基底クラス。
    /// One run of a registered task: builds its sub-requests, writes the task log before they run,
    /// and at the end works out the run's status from the device results, sends the notification
    /// mail and reports the end of the run to the console.
    /// </summary>
    internal class TaskRequestBase : RequestBase
    {
        protected static readonly string STR_TASKDATA_ERR = "task data is invalid.";
        protected static readonly string STR_MAILCONFIGDATA_ERR = "mailConfigData is null.";
        protected static readonly string STR_MAILID_ERR = "mailid is invalid.";

        private readonly ExecutedTaskInfo mExecTaskInfo;
        private readonly Task mModelTask;
        private readonly TaskLog mTaskLog;

        /// <summary>
        /// コンストラクタ。The task log takes the executed task id as its id.
        /// </summary>
        public TaskRequestBase(ExecutedTaskInfo i_taskInfo, Task modelTask, int priority, ItemBaseCallback callback)
            : base(priority, callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceInString());

                mExecTaskInfo = i_taskInfo;
                mModelTask = modelTask;
                mTaskLog = new TaskLog();
                mTaskLog.TaskLogID = i_taskInfo.LocalTaskIds.ExecutedTaskId;
                mTaskLog.Type = modelTask.Type;
                mTaskLog.NotificationFlag = modelTask.NotificationFlg;
                mTaskLog.MailAddressList = modelTask.MailAddressList;
                mTaskLog.Language = modelTask.Language;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskRequestBase.Constract, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 実行タスク情報。
        /// </summary>
        public ExecutedTaskInfo ExecTaskInfo
        {
            get { return mExecTaskInfo; }
        }

        /// <summary>
        /// タスクログ。
        /// </summary>
        protected TaskLog TaskLog
        {
            get { return mTaskLog; }
        }

        /// <summary>
        /// Builds the sub-requests, then writes the task log with every target device not yet
        /// executed, so that the sub-requests can record each device's result against it.
        /// </summary>
        internal void SetTaskLog_NonExecute()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceInString());

                CreateSubRequestData(mModelTask);

                mTaskLog.TaskLogDeviceList = GetTaskLogDeviceList();
                new DataAccess.BLL.TaskLog().Set(mTaskLog);
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskRequestBase.SetTaskLog_NonExecute, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 後始末処理。The run ends: its status, the mail, the report to the console, then the
        /// manager's callback. A failure of the mail does not keep the end from being reported.
        /// </summary>
        internal override void Finallize()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceInString());

                mTaskLog.TaskLogDeviceList = GetTaskLogDeviceList();
                mExecTaskInfo.Status = GetTaskStatus();

                if (mTaskLog.NotificationFlag)
                {
                    try
                    {
                        MailConfigData mailConfigData = new MailConfigData();
                        mailConfigData.FromAddress = GetMailFromAddress();
                        mailConfigData.ToAddressList = GetMailToAddress();

                        MailID mailid = MailID.TaskError;
                        if (mExecTaskInfo.Status == ExecutedTaskStatus.Success)
                        {
                            mailid = MailID.TaskSuccess;
                        }
                        else if (mExecTaskInfo.Status == ExecutedTaskStatus.Terminated)
                        {
                            mailid = MailID.TaskMeasurementError;
                        }
                        SendMail(mailid, mailConfigData, mExecTaskInfo);
                    }
                    catch (Exception ex)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(ex));
                    }
                }

                NotifyTermination();

                base.Finallize();
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskRequestBase.Finallize, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// サブリクエストの生成。A run of no known task type has none.
        /// </summary>
        protected virtual void CreateSubRequestData(Task modelTask)
        {
        }

        /// <summary>
        /// メール送信。Each task type words its own mail; a run of no known task type sends none.
        /// </summary>
        protected virtual void SendMail(MailID mailid, MailConfigData mailConfigData, ExecutedTaskInfo nowExecInfo)
        {
        }

        /// <summary>
        /// The run's status from its device results: terminated when a device was cancelled,
        /// success when every device succeeded (or needs a restart), otherwise error. A run that
        /// never reached its devices (no task log devices and no sub-request) is an error.
        /// </summary>
        private ExecutedTaskStatus GetTaskStatus()
        {
            try
            {
                if (SubRequestList.Count == 0)
                {
                    return ExecutedTaskStatus.Error;
                }
                ExecutedTaskStatus status = ExecutedTaskStatus.Success;
                foreach (TaskLogDevice device in mTaskLog.TaskLogDeviceList)
                {
                    if (device.Result == DeviceResultType.Terminate)
                    {
                        return ExecutedTaskStatus.Terminated;
                    }
                    if (device.Result != DeviceResultType.Success && device.Result != DeviceResultType.SuccessNecessaryToReboot)
                    {
                        status = ExecutedTaskStatus.Error;
                    }
                }
                return status;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskRequestBase.GetTaskStatus, ex.Message, ex);
            }
        }

        /// <summary>
        /// Reports the end of the run to the console's task service.
        /// </summary>
        private void NotifyTermination()
        {
            try
            {
                new TaskServiceProxy().NotifyTermination(mExecTaskInfo);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskRequestBase.NotifyTermination, ex.Message, ex);
            }
        }

        /// <summary>
        /// The sender of the notification mail: the console's mail setting "MailFromAddress".
        /// </summary>
        private string GetMailFromAddress()
        {
            try
            {
                return Selnevel.ManagementConsole.Utility.ConfigUtility.GetAppSetting("MailFromAddress");
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskRequestBase.GetMailFromAddress, ex.Message, ex);
            }
        }

        /// <summary>
        /// The receivers of the notification mail: the addresses registered with the task.
        /// </summary>
        private List<string> GetMailToAddress()
        {
            try
            {
                return new List<string>(mTaskLog.MailAddressList);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.RequestProcessor, ApiCode.TaskRequestBase.GetMailToAddress, ex.Message, ex);
            }
        }
    }
}
