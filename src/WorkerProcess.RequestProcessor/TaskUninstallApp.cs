/*
 * Turns an uninstall task into work and reports its outcome by mail. CreateSubRequestData, an
 * override of a TaskRequestBase member, checks that the model task is an UninstallTask and queues
 * one SubRequestOperateApplication carrying a callback bound to RequestCallback. SendMail, another
 * override, tallies the per-device results in TaskLog and mails the set of counts chosen by the
 * mail id. Both methods trace entry and exit, and they wrap failures outside the SrvcException
 * family in SrvcGeneralException tagged with their ApiCode value.
 */
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    class TaskUninstallApp : TaskRequestBase
    {
        public TaskUninstallApp(Framework.Task.ExecutedTask.Model.ExecutedTaskInfo i_taskInfo,
                                Plugin.DeviceApplicationManagement.DataAccess.Model.Task modelTask,
                                int priority,
                                ItemBase.ItemBaseCallback callback)
            : base(i_taskInfo, modelTask, priority, callback)
        { }

        #region ## Çeáf[^²Æ¶¬Borç²»²Y²
        /// <summary>
        /// Expects modelTask to be an UninstallTask and builds exactly one sub-request, which
        /// covers the task's application, device and group lists.
        /// </summary>
        protected override void CreateSubRequestData(DataAccess.Model.Task modelTask)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

                // The as cast yields null both when modelTask is null and when it is some other
                // Task subtype, so one check covers both cases.
                Plugin.DeviceApplicationManagement.DataAccess.Model.UninstallTask uninstallTask = modelTask as Plugin.DeviceApplicationManagement.DataAccess.Model.UninstallTask;
                // Logs the error and throws SrvcGeneralException with this method's code, so a
                // mismatched task never reaches sub-request creation.
                if (null == uninstallTask)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, STR_TASKDATA_ERR);
                    throw new Plugin.Common.Srvc.SrvcGeneralException(
                        Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.RequestProcessor,
                        ApiCode.TaskUninstallApp.CreateSubRequestData,
                        STR_TASKDATA_ERR);
                }

                // TaskLog must be non-null here because TaskLogID is read from it; otherwise the
                // NullReferenceException is caught below and rethrown as SrvcGeneralException. The
                // callback is an ItemBaseCallback bound to this object's RequestCallback.
                SubRequestBase subRequest = new SubRequestOperateApplication(
                    uninstallTask.UserID,
                    uninstallTask.Type,
                    uninstallTask.ApplicationIdList,
                    uninstallTask.DeviceList,
                    uninstallTask.GroupList,
                    TaskLog.TaskLogID,
                    new ItemBase.ItemBaseCallback(RequestCallback),
                    TaskManager.Instance.Thread);

                AddSubRequest(subRequest);
            }
            catch (Plugin.Common.Srvc.SrvcException)
            {
                // Errors already of the SrvcException family pass through unchanged, keeping their
                // module id and code instead of being wrapped a second time.
                throw;
            }
            catch (System.Exception exp)
            {
                // Any other exception, such as a NullReferenceException, is logged and wrapped
                // with this method's code, keeping the original message and the exception itself
                // as inner.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exp));
                throw new Plugin.Common.Srvc.SrvcGeneralException(
                    Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.RequestProcessor,
                    ApiCode.TaskUninstallApp.CreateSubRequestData, exp.Message, exp);
            }
            finally
            {
                // Runs on every exit, including throws, so each trace-in line gets a matching
                // trace-out.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #region ## [é|ðM·é
        /// <summary>
        /// Builds the mail arguments from TaskLog.TaskLogDeviceList; mailConfigData and nowExecInfo
        /// are forwarded unchanged to MailUtil.SendMail.
        /// </summary>
        protected override void SendMail(Plugin.Common.MailUtil.MailUtil.MailID mailid,
                                           Plugin.Common.SrvcData.ScenarioConfiguration.MailConfigData mailConfigData,
                                           Framework.Task.ExecutedTask.Model.ExecutedTaskInfo nowExecInfo)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

                // Both inputs are required, and a null stops the method before any counting or
                // mail work.
                if (null == mailConfigData)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, STR_MAILCONFIGDATA_ERR);
                    throw new Plugin.Common.Srvc.SrvcGeneralException(
                        Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.RequestProcessor,
                        ApiCode.TaskUninstallApp.SendMail,
                        STR_MAILCONFIGDATA_ERR);
                }

                if (null == nowExecInfo)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, STR_TASKDATA_ERR);
                    throw new Plugin.Common.Srvc.SrvcGeneralException(
                        Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.RequestProcessor,
                        ApiCode.TaskUninstallApp.SendMail,
                        STR_TASKDATA_ERR);
                }

                // Three tallies, each starting at zero, so an empty device list still produces a
                // mail with all counts 0.
                int successCount = 0; // º¬÷pm©p
                int errorCount = 0;   // {s÷pm©p
                int cancelCount = 0;  // âÌæª©p
                if (TaskLog.TaskLogDeviceList.Count > 0)
                {
                    // Each entry lands in exactly one tally, so successCount + errorCount +
                    // cancelCount equals the list's Count when the loop finishes.
                    for (int i = 0; i < TaskLog.TaskLogDeviceList.Count; i++)
                    {
                        DataAccess.Model.TaskLogDevice taskLogDevice = TaskLog.TaskLogDeviceList[i];
                        #region I[
                        // A null entry aborts the whole mail with SrvcBadValueException instead of
                        // being skipped, so no partial counts are sent.
                        if (null == taskLogDevice)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "taskLogDevice is null.");
                            throw new Plugin.Common.Srvc.SrvcBadValueException(
                                Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.RequestProcessor,
                                ApiCode.TaskUninstallApp.SendMail,
                                "taskLogDevice is null.");
                        }
                        // Only Success and Terminate have their own tallies, and every other
                        // result value counts as an error. For example, results Success, Success,
                        // Terminate and one other value give success 2, cancel 1 and error 1.
                        if (Plugin.DeviceApplicationManagement.Common.Definition.DeviceResultType.Success == taskLogDevice.Result)
                        {
                            successCount++;
                        }
                        else if (Plugin.DeviceApplicationManagement.Common.Definition.DeviceResultType.Terminate == taskLogDevice.Result)
                        {
                            cancelCount++;
                        }
                        else
                        {
                            errorCount++;
                        }
                        #endregion
                    }
                }
                #region m [¶¬¤]»±aêM
                // The WorkerProcess MailUtil is created through the common MailUtil type, and
                // SetResKey is called on it before SendMail to supply the uninstall resource keys.
                Plugin.Common.MailUtil.MailUtil mailUtil = new Plugin.DeviceApplicationManagement.WorkerProcess.MailUtil.MailUtil();
                // êl
                mailUtil.SetResKey(
                    "plugin_name",
                    "menu_uninstall_name",
                    string.Empty, string.Empty, string.Empty, string.Empty,
                    "Mail_UninstallApp_ResultSuccessDetail",
                    "Mail_UninstallApp_ResultErrorDetail",
                    "Mail_UninstallApp_ResultErrorDetail",
                    "Mail_UninstallApp_ResultAbortDetail");

                // The mail id decides how many counts go into the argument array: one for Success,
                // two for Error or Abort, and three for UserCancel.
                if (Plugin.Common.MailUtil.MailUtil.MailID.Success == mailid)
                {
                    mailUtil.SendMail(mailid, mailConfigData, nowExecInfo, new object[1] { successCount });
                }
                else if (Plugin.Common.MailUtil.MailUtil.MailID.Error == mailid ||
                           Plugin.Common.MailUtil.MailUtil.MailID.Abort == mailid)
                {
                    // Cancelled devices are left out here. With 2 successes, 1 error and 1
                    // termination, an Abort mail gets {2, 1}, and the termination appears in
                    // neither count.
                    mailUtil.SendMail(mailid, mailConfigData, nowExecInfo, new object[2] { successCount, errorCount });
                }
                else if (Plugin.Common.MailUtil.MailUtil.MailID.UserCancel == mailid)
                {
                    mailUtil.SendMail(mailid, mailConfigData, nowExecInfo, new object[3] { successCount, errorCount, cancelCount });
                }
                else
                {
                    // Any other MailID sends nothing; it is logged and thrown as
                    // SrvcGeneralException with STR_MAILID_ERR.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, STR_MAILID_ERR);
                    throw new Plugin.Common.Srvc.SrvcGeneralException(
                        Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.RequestProcessor,
                        ApiCode.TaskUninstallApp.SendMail,
                        STR_MAILID_ERR);
                }
                #endregion
            }
            catch (Plugin.Common.Srvc.SrvcException)
            {
                throw;
            }
            catch (System.Exception exp)
            {
                // Other failures, for example from MailUtil or a null TaskLog, are logged and
                // wrapped with the SendMail code, keeping the original as inner exception.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exp));
                throw new Plugin.Common.Srvc.SrvcGeneralException(
                    Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.RequestProcessor,
                    ApiCode.TaskUninstallApp.SendMail, exp.Message, exp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }
        }
        #endregion
    }
}
