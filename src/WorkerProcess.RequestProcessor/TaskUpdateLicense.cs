/*
 * Turns a license-update task into one SubRequestSendLicense and mails a summary of per-device
 * results. CreateSubRequestData checks that the model task is an UpdateLicenseTask, then passes
 * the task's user id, type and target list, plus the task log id, to the sub-request. SendMail
 * counts TaskLog's device results into success, error and cancel totals and picks which of them to
 * send from the mail id. Failures outside the SrvcException family are logged and wrapped in
 * SrvcGeneralException carrying this class's ApiCode value.
 */
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// Reads TaskLog and TaskManager.Instance and uses the base helpers AddSubRequest and
    /// RequestCallback; it declares no state of its own.
    /// </summary>
    class TaskUpdateLicense : TaskRequestBase
    {
        public TaskUpdateLicense(Framework.Task.ExecutedTask.Model.ExecutedTaskInfo i_taskInfo,
                                Plugin.DeviceApplicationManagement.DataAccess.Model.Task modelTask,
                                int priority,
                                ItemBase.ItemBaseCallback callback)
            : base(i_taskInfo, modelTask, priority, callback)
        { }
        #region ## Çeáf[^²Æ¶¬Borç²»²Y²
        /// <summary>
        /// Builds one sub-request for the whole task rather than one per target, passing TargetList
        /// as a whole.
        /// </summary>
        protected override void CreateSubRequestData(DataAccess.Model.Task modelTask)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                // A null modelTask and a Task of another subtype both give null from the as cast.
                Plugin.DeviceApplicationManagement.DataAccess.Model.UpdateLicenseTask updateLicenseTask = modelTask as Plugin.DeviceApplicationManagement.DataAccess.Model.UpdateLicenseTask;
                // Throws before anything is queued, so a wrong task type leaves no sub-request
                // behind.
                if (null == updateLicenseTask)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, STR_TASKDATA_ERR);
                    throw new Plugin.Common.Srvc.SrvcGeneralException(
                        Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.RequestProcessor,
                        ApiCode.TaskUpdateLicense.CreateSubRequestData,
                        STR_TASKDATA_ERR);
                }

                // TaskLog must be non-null when this runs, since TaskLogID is read from it. The
                // callback given is an ItemBaseCallback bound to this object's RequestCallback.
                SubRequestBase subRequest = new SubRequestSendLicense(
                    updateLicenseTask.UserID,
                    updateLicenseTask.Type,
                    false,
                    updateLicenseTask.TargetList,
                    TaskLog.TaskLogID,
                    new ItemBase.ItemBaseCallback(RequestCallback),
                    TaskManager.Instance.Thread);

                AddSubRequest(subRequest);
            }
            catch (Plugin.Common.Srvc.SrvcException)
            {
                // Errors already of the SrvcException family are rethrown untouched, and the bare
                // throw keeps their original stack trace.
                throw;
            }
            catch (System.Exception exp)
            {
                // Any other exception becomes SrvcGeneralException with the CreateSubRequestData
                // code, its message and the exception itself as inner.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exp));
                throw new Plugin.Common.Srvc.SrvcGeneralException(
                    Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.RequestProcessor,
                    ApiCode.TaskUpdateLicense.CreateSubRequestData, exp.Message, exp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #region ## [é|ðM·é
        /// <summary>
        /// Sends the result mail for this task; it only reads TaskLog's device list and does not
        /// change it.
        /// </summary>
        protected override void SendMail(Plugin.Common.MailUtil.MailUtil.MailID mailid,
                                           Plugin.Common.SrvcData.ScenarioConfiguration.MailConfigData mailConfigData,
                                           Framework.Task.ExecutedTask.Model.ExecutedTaskInfo nowExecInfo)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

                // Missing mail settings stop the method before counting starts.
                if (null == mailConfigData)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, STR_MAILCONFIGDATA_ERR);
                    throw new Plugin.Common.Srvc.SrvcGeneralException(
                        Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.RequestProcessor,
                        ApiCode.TaskUpdateLicense.SendMail,
                        STR_MAILCONFIGDATA_ERR);
                }

                // Execution info is required too; it is handed to MailUtil.SendMail unchanged.
                if (null == nowExecInfo)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, STR_TASKDATA_ERR);
                    throw new Plugin.Common.Srvc.SrvcGeneralException(
                        Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.RequestProcessor,
                        ApiCode.TaskUpdateLicense.SendMail,
                        STR_TASKDATA_ERR);
                }

                // Counters for the three mail figures; with no device entries they all stay 0, and
                // the mail still goes out.
                int successCount = 0; // º¬÷pm©p
                int errorCount = 0;   // {s÷pm©p
                int cancelCount = 0;  // âÌæª©p
                if (TaskLog.TaskLogDeviceList.Count > 0)
                {
                    // Walks the list by index, and each entry updates exactly one counter, so the
                    // three counters sum to Count.
                    for (int i = 0; i < TaskLog.TaskLogDeviceList.Count; i++)
                    {
                        DataAccess.Model.TaskLogDevice taskLogDevice = TaskLog.TaskLogDeviceList[i];
                        #region I[
                        // A single null entry aborts the mail with SrvcBadValueException instead
                        // of being skipped or counted.
                        if (null == taskLogDevice)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "taskLogDevice is null.");
                            throw new Plugin.Common.Srvc.SrvcBadValueException(
                                Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.RequestProcessor,
                                ApiCode.TaskUpdateLicense.SendMail,
                                "taskLogDevice is null.");
                        }
                        // Terminate counts as cancelled, Success as success, and every other
                        // result value as an error. For example, results Success, Other, Other,
                        // Terminate give 1, 2 and 1.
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
                // A new MailUtil is built on each call. SetResKey supplies the plugin name, the
                // update menu name and the detail keys, with empty strings in the four middle
                // slots.
                Plugin.Common.MailUtil.MailUtil mailUtil = new Plugin.DeviceApplicationManagement.WorkerProcess.MailUtil.MailUtil();
                // êl
                mailUtil.SetResKey(
                    "plugin_name",
                    "menu_update_name",
                    string.Empty, string.Empty, string.Empty, string.Empty,
                    "Mail_UpdateLicense_ResultSuccessDetail",
                    "Mail_UpdateLicense_ResultErrorDetail",
                    "Mail_UpdateLicense_ResultErrorDetail",
                    "Mail_UpdateLicense_ResultAbortDetail");

                // Success mails receive just successCount, in a one-element array.
                if (Plugin.Common.MailUtil.MailUtil.MailID.Success == mailid)
                {
                    mailUtil.SendMail(mailid, mailConfigData, nowExecInfo, new object[1] { successCount });        
                }
                else if (Plugin.Common.MailUtil.MailUtil.MailID.Error == mailid ||
                           Plugin.Common.MailUtil.MailUtil.MailID.Abort == mailid)
                {
                    // Error and Abort share a two-element array. For example, 5 successes, 2
                    // errors and 1 terminated device give {5, 2}, dropping the terminated one.
                    mailUtil.SendMail(mailid, mailConfigData, nowExecInfo, new object[2] { successCount, errorCount });
                }
                else if (Plugin.Common.MailUtil.MailUtil.MailID.UserCancel == mailid)
                {
                    // UserCancel is the only case that adds cancelCount, giving {successCount,
                    // errorCount, cancelCount}.
                    mailUtil.SendMail(mailid, mailConfigData, nowExecInfo, new object[3] { successCount, errorCount, cancelCount });
                }
                else
                {
                    // An unrecognised MailID sends no mail and raises SrvcGeneralException with
                    // STR_MAILID_ERR.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, STR_MAILID_ERR);
                    throw new Plugin.Common.Srvc.SrvcGeneralException(
                        Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.RequestProcessor,
                        ApiCode.TaskUpdateLicense.SendMail,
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
                // Unexpected failures, for example from MailUtil or a null TaskLog, are logged and
                // wrapped with the SendMail code, keeping the original as inner exception.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exp));
                throw new Plugin.Common.Srvc.SrvcGeneralException(
                    Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.RequestProcessor,
                    ApiCode.TaskUpdateLicense.SendMail, exp.Message, exp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }
        }
        #endregion
    }
}
