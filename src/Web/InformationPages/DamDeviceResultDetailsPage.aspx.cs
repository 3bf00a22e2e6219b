/*
 * Shows the result of one executed task on one device, in a pop-up style detail page. On every
 * request Page_Load checks that the plugin is active and the license verifies, and it sets up the
 * top and bottom operation bars. On the first request only, it fills the device header labels. It
 * then reads an encrypted task-log ID and device ID from the query string, loads the task log and
 * the device's entry in it, and checks the user's privilege for that task type. If these all pass,
 * it fills the success or error panel and one task-specific section. Every failure ends in one of
 * three places: the master page's error page through RedirectErrorPage, a no-privilege message, or
 * a detail-ID error dialog. The helper methods log exceptions and rethrow them so that Page_Load's
 * catch blocks decide the outcome; m_isErrorPageDisplayed is the shared flag that stops further
 * work once an error page is shown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.Access.Model;
using Selnevel.ManagementConsole.Framework.AccessPrivilege;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.SrvcUtil;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.WebPage.Library;
using Selnevel.ManagementConsole.WebPage.Resource;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.InformationPages {

    /// <summary>
    /// Page code-behind for a single device's task result. IRequiresSessionState gives the request
    /// read/write session access. All state it keeps between method calls within one request is
    /// m_isErrorPageDisplayed plus the control values it sets.
    /// </summary>
    public class DamDeviceResultDetailsPage : Page, System.Web.SessionState.IRequiresSessionState {

        /// <summary>
        /// Protected control fields that ASP.NET matches by ID to the page's declared controls. The
        /// methods below only set their Text, Visible and attributes, grouped by panel: result
        /// message panels, device info table, and one section each for retrieve backup, distribute
        /// setting, delete setting and the application result list.
        /// </summary>
        protected TopOperationBar asp_topOperationBar;
        protected Label asp_lblSucceedMessage;
        protected Label asp_lblSuccessContents;
        protected HtmlGenericControl asp_noteSuccessContents;
        protected Panel asp_pnlSucceed;
        protected Label asp_lblErrorMessage;
        protected Label asp_lblErrorContents;
        protected Panel asp_pnlError;
        protected Label asp_lblSubTitle;
        protected Label asp_lblDeviceNameHeader;
        protected Label asp_lblDeviceName;
        protected Label asp_lblProductNameHeader;
        protected Label asp_lblProductName;
        protected Label asp_lblLocationHeader;
        protected Label asp_lblLocation;
        protected Label asp_lblIPAddressHeader;
        protected Label asp_lblIPAddress;
        protected Label asp_lblMacAddressHeader;
        protected Label asp_lblMacAddress;
        protected HtmlTable asp_tblDeviceInfoTable;
        protected Label asp_lblGetBackupTitle;
        protected Label asp_lblGetBackupHeader;
        protected LinkButton asp_lnbGetBackup;
        protected Label asp_lblGetBackup;
        protected HtmlTable asp_tblGetBackupTable;
        protected Panel asp_pnlGetBackup;
        protected Label asp_lblDistributeSettingDataTitle;
        protected Label asp_lblDistBackupTypeHeader;
        protected Label asp_lblDistBackupType;
        protected Label asp_lblBackupNameHeader;
        protected Label asp_lblBackupName;
        protected HtmlTable asp_tblDistSettingTable;
        protected Panel asp_pnlDistributeSettingData;
        protected Label asp_lblDeleteSettingDataTitle;
        protected Label asp_lblDelBackupTypeHeader;
        protected Label asp_lblDelBackupType;
        protected Label asp_lblGetApplicationTypeHeader;
        protected Label asp_lblGetApplicationType;
        protected HtmlTable asp_tblDelSettingTable;
        protected Panel asp_pnlDeleteSettingData;
        /// <summary>
        /// Application result grid control. setApplicationGridViewInfo hands it the visible column
        /// list, the task type and the device's target list, and it renders them itself.
        /// </summary>
        protected DamTargetAppResultListCtrl DamTargetAppListPage;
        protected Panel asp_pnlExecuteApplicationList;
        protected BottomOperationBar asp_bottomOperationBar;

        /// <summary>
        /// Set by RedirectErrorPage; Page_Load reads it after each check so that no later check or
        /// page setup runs once an error page has been requested. It is per instance, so it starts
        /// false on each request.
        /// </summary>
        private bool m_isErrorPageDisplayed;

        /// <summary>
        /// Static, so one adapter instance is created with the type and is shared by every request
        /// and instance of this page. It is built from a resource base name and a second identifier
        /// string that are passed straight through.
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        /// <summary>
        /// Instance-level accessor over the shared static adapter, typed as the interface so the
        /// methods below only use GetL10nString.
        /// </summary>
        private IL10nResourceManager resourceManager {
            get {
                return m_resourceManager;
            }
        }

        /// <summary>
        /// Current user's ID, read from the HttpContext under the key "user id", with 0 returned
        /// when the key is absent. deviceResultAccessPrivilegeCheck passes it to the privilege
        /// lookup.
        /// </summary>
        private long UserID {
            get {
                return HttpContextKey.GetLong(HttpContext.Current, "user id", 0L);
            }
        }

        /// <summary>
        /// Starts the trace for this page type with the information XML file name after base
        /// initialisation. It runs before Page_Load, so the method-level trace lines written later
        /// have a started trace.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            base.OnInit(e);
            SrvcTrace.TraceStart(typeof(DamDeviceResultDetailsPage), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Entry point for every request. Its gates run in order: plugin active, then license, then
        /// page setup. RedirectErrorPage does not end the request, so each later step checks
        /// m_isErrorPageDisplayed itself. For example, a paused plugin sets the flag, which skips
        /// the license check and all setup, and only one error page is requested.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            try {
                // Looks up this plugin's own registration by its constant name to read its Active
                // state.
                Selnevel.ManagementConsole.Framework.Plugin.Bll.Plugin plugin = new Selnevel.ManagementConsole.Framework.Plugin.Bll.Plugin();
                PluginInformation pluginInfo = plugin.GetPluginInformation(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                // A paused plugin shows the plugin-paused message without writing to the system
                // log; no exception is involved, so null is passed.
                if (!pluginInfo.Active) {
                    RedirectErrorPage(PredefinedErrorMessage.PluginPaused.ErrorMessage, false, null);
                }
                // Runs only when the plugin check did not already redirect, so an unlicensed and
                // paused plugin reports only the paused message.
                Licensee licensee = new Licensee();
                if (!m_isErrorPageDisplayed && !licensee.VerifyLicense()) {
                    RedirectErrorPage(PredefinedErrorMessage.NoLicenseError.ErrorMessage, false, null);
                }
                // The operation bars are set up on every request, postbacks included, because the
                // Close handler is attached in code and is not kept between requests. Label
                // filling and data loading happen on the first request only.
                if (!m_isErrorPageDisplayed) {
                    operationBarSetting();
                    // On postback the labels and panels are not refilled here; they keep whatever
                    // state the page framework carries from the first request.
                    if (!this.Page.IsPostBack) {
                        initSetting();
                        setTaskDetailInfo();
                    }
                }
            } catch (SrvcDataBaseException dbEx) {
                // Database exceptions get their own trace format but the same outcome as any other
                // exception: the system-error page with a system-log entry.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(dbEx));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, dbEx);
            } catch (Exception ex) {
                // Every other exception, including those rethrown by the helpers below after they
                // trace them, lands here and turns into the system-error page with the exception
                // logged.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            } finally {
                // The method-exit trace line is written whether the page succeeded, redirected or
                // failed.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Fills the localized headers of the device information table. The data values are set
        /// separately by setDeviceInfo once the task log is loaded. It runs only on the first
        /// request.
        /// </summary>
        private void initSetting() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            asp_lblSubTitle.Text = resourceManager.GetL10nString("DeviceResultDetails_asp_lblDeviceInformation");
            asp_lblDeviceNameHeader.Text = resourceManager.GetL10nString("DeviceResultDetails_asp_lblDeviceNameHeader");
            asp_lblProductNameHeader.Text = resourceManager.GetL10nString("DeviceResultDetails_asp_lblProductNameHeader");
            asp_lblLocationHeader.Text = resourceManager.GetL10nString("DeviceResultDetails_asp_lblLocationHeader");
            asp_lblIPAddressHeader.Text = resourceManager.GetL10nString("DeviceResultDetails_asp_lblIPAddressHeader");
            asp_lblMacAddressHeader.Text = resourceManager.GetL10nString("DeviceResultDetails_asp_lblMacAddressHeader");
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Reads and validates the two IDs from the query string. It returns true on error, the
        /// inverse of a success flag, and callers test it as isError. On error both outputs stay 0.
        /// For example, if the log ID decrypts to text that fails REGEX_TASKLOG_ID, the method
        /// returns true with o_logid 0 and o_devid 0 and nothing is parsed.
        /// </summary>
        private bool getUrlParam(out int o_logid, out long o_devid) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            // Starts as no error; only the regex check below can set it. Exceptions propagate
            // instead of being turned into a true result.
            bool isError = false;
            o_logid = 0;
            o_devid = 0L;
            try {
                // Each ID arrives as two parameters: the encrypted value under the ID name, and
                // its key under the same name with QUERY_KEY appended. Both are passed to
                // DamUIUtility.GetUrlString_Decript together with the page.
                string encLogId = Request.QueryString[Constants_Common.QUERY_DETAIL_TASKLOG_ID];
                string logIdKey = Request.QueryString[Constants_Common.QUERY_DETAIL_TASKLOG_ID + Constants_Common.QUERY_KEY];
                string logId = DamUIUtility.GetUrlString_Decript(this.Page, encLogId, logIdKey);
                string encDevId = Request.QueryString[Constants_Common.QUERY_DETAIL_DEVICE_ID];
                string devIdKey = Request.QueryString[Constants_Common.QUERY_DETAIL_DEVICE_ID + Constants_Common.QUERY_KEY];
                string devId = DamUIUtility.GetUrlString_Decript(this.Page, encDevId, devIdKey);
                // Both IDs must pass their own pattern check before either is parsed, so a bad
                // device ID also rejects a good log ID.
                if (!DamUIUtility.CheckDetailId(logId, Constants_Common.REGEX_TASKLOG_ID) || !DamUIUtility.CheckDetailId(devId, Constants_Common.REGEX_DEVICE_ID)) {
                    isError = true;
                } else {
                    // The log ID is parsed as int and the device ID as long. Text that passed the
                    // pattern but is outside int's range makes int.Parse throw, and that exception
                    // is traced and rethrown to Page_Load.
                    o_logid = int.Parse(logId);
                    o_devid = long.Parse(devId);
                }
            } catch (Exception ex) {
                // The exception is traced and then rethrown unchanged, so Page_Load turns it into
                // the system-error page rather than the detail-ID dialog.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
            // True means the IDs were missing or invalid; setTaskDetailInfo then shows the
            // detail-ID error dialog.
            return isError;
        }

        /// <summary>
        /// Sets the title on the top bar, then groups both bars in one collection so that the Close
        /// button, its handler and the help ID apply to the top and bottom bars alike.
        /// </summary>
        private void operationBarSetting() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            asp_topOperationBar.Title = resourceManager.GetL10nString("DeviceResultDetails_asp_lblTitle");
            OperationBarCollection operationBars = new OperationBarCollection();
            operationBars.Add(asp_topOperationBar);
            operationBars.Add(asp_bottomOperationBar);
            // Registers the predefined Close button on both bars with closeEvent as its
            // server-side handler and Constants_Common.closeSetting as its extra setting.
            operationBars.AddButton(PredefinedButtonName.Close, new EventHandler(closeEvent), Constants_Common.closeSetting);
            // Help ID for this detail screen, shared by both bars through the collection.
            operationBars.HelpId = Constants_Common.HELPID_EXECUTION_TASK_DEVICE_RESULT_DETAIL;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Server-side handler for the Close button wired in operationBarSetting. It only writes
        /// the enter and exit trace lines.
        /// </summary>
        protected void closeEvent(object i_sender, EventArgs i_evet) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Main data path on first load: IDs, then task log, then privilege, then device entry,
        /// then sections. At most one of three outcomes is shown: the filled detail, the
        /// no-privilege message, or the detail-ID error dialog. For example, valid IDs whose task
        /// log is not found set isError to true and show the dialog. A found log without privilege
        /// leaves isError false, so only the no-privilege message appears.
        /// </summary>
        private void setTaskDetailInfo() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            try {
                int logId = 0;
                long deviceId = 0L;
                bool isError = true;
                // getUrlParam's result replaces the initial true, so valid IDs continue with
                // isError false.
                isError = getUrlParam(out logId, out deviceId);
                if (!isError) {
                    TaskLogLogic taskLogLogic = new TaskLogLogic();
                    // Loads the task log by its ID; the second argument is passed as false. A null
                    // result is treated like an invalid ID.
                    TaskLog taskLog = taskLogLogic.GetTaskLog(logId, false);
                    if (taskLog != null) {
                        // Privilege is checked against the task's type before any device data is
                        // read, so a user without rights sees no device details.
                        if (deviceResultAccessPrivilegeCheck(taskLog.Type)) {
                            // Explicitly keeps the error dialog off for the detail path.
                            isError = false;
                            TaskLogDevice taskLogDevice = new TaskLogDevice();
                            taskLogDevice = taskLogLogic.GetTaskLogDevice(logId, deviceId);
                            setDeviceInfo(taskLogDevice, logId, taskLog.Type);
                            // Defaults to showing the application list. Only RetrieveBackup,
                            // DistributeSetting, and DeleteSetting with all applications targeted
                            // switch it off and show their own section instead.
                            bool showApplicationList = true;
                            switch (taskLog.Type) {
                            case TaskType.RetrieveBackup:
                                showApplicationList = false;
                                setRetrieveBackupInfo(taskLogDevice);
                                break;
                            case TaskType.DistributeSetting:
                                showApplicationList = false;
                                setDistSettingDataInfo(taskLogDevice, taskLog.TargetType, taskLog.DistributeType);
                                break;
                            // DeleteSetting fills the delete section in every case, but it also
                            // keeps the application list when only selected applications were
                            // targeted. So TargetAllApplication false shows both the section and
                            // the list with a Version column.
                            case TaskType.DeleteSetting:
                                if (taskLog.TargetAllApplication) {
                                    showApplicationList = false;
                                }
                                setDelSettingDataInfo(taskLog.TargetAllApplication, taskLog.TargetType);
                                break;
                            }
                            // Install, uninstall, start, stop and license-update tasks, and any
                            // type not listed in the switch above, reach here with the flag still
                            // true.
                            if (showApplicationList) {
                                setApplicationGridViewInfo(taskLogDevice, taskLog.Type);
                            }
                        } else {
                            // Both result panels are hidden so that only the no-privilege message
                            // is visible. isError stays false here, so the detail-ID dialog is not
                            // added on top of it.
                            asp_pnlError.Visible = false;
                            asp_pnlSucceed.Visible = false;
                            DamUIUtility.ShowNoPrivilegeErrorMessage(this.Page, PredefinedErrorMessage.NoPrivilegeError.ErrorMessage);
                        }
                    } else {
                        // A log ID that passed validation but matches no task log gets the same
                        // dialog as a malformed ID.
                        isError = true;
                    }
                }
                // Covers both a failed getUrlParam and a missing task log; the result panels are
                // hidden and the localized detail-ID error is shown as a dialog.
                if (isError) {
                    asp_pnlError.Visible = false;
                    asp_pnlSucceed.Visible = false;
                    string message = resourceManager.GetL10nString("ExecuteTaskDetail_Error_DetailId_Error");
                    DamUIUtility.ShowDetailInfoErrorDialog(this.Page, message);
                }
            } catch (SrvcDataBaseException dbEx) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(dbEx));
                throw;
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Fills the device table and chooses the result panel. For a null device entry it leaves
        /// every label and panel as it was. Text values are HTML-encoded before they go into label
        /// Text, and a null value becomes an empty string. The result text needs the executed
        /// task's name, so a second lookup by the same log ID is made.
        /// </summary>
        private void setDeviceInfo(TaskLogDevice i_taskLogDevice, int i_logId, TaskType i_taskType) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            try {
                if (i_taskLogDevice != null) {
                    // Each of the four text fields is handled the same way: if it is non-null it
                    // is HTML-encoded, otherwise the label is emptied.
                    if (i_taskLogDevice.DeviceName != null) {
                        asp_lblDeviceName.Text = DamUIUtility.HtmlEncode(i_taskLogDevice.DeviceName);
                    } else {
                        asp_lblDeviceName.Text = string.Empty;
                    }
                    if (i_taskLogDevice.ProductName != null) {
                        asp_lblProductName.Text = DamUIUtility.HtmlEncode(i_taskLogDevice.ProductName);
                    } else {
                        asp_lblProductName.Text = string.Empty;
                    }
                    if (i_taskLogDevice.Location != null) {
                        asp_lblLocation.Text = DamUIUtility.HtmlEncode(i_taskLogDevice.Location);
                    } else {
                        asp_lblLocation.Text = string.Empty;
                    }
                    if (i_taskLogDevice.MacAddress != null) {
                        asp_lblMacAddress.Text = DamUIUtility.HtmlEncode(i_taskLogDevice.MacAddress);
                    } else {
                        asp_lblMacAddress.Text = string.Empty;
                    }
                    // The IPv4 value wins when it is non-zero. Otherwise a non-empty IPv6 string
                    // is formatted by IP.ParseOmittedIPv6Address. With neither, the label is set
                    // to an empty string.
                    string ipAddress = string.Empty;
                    if (i_taskLogDevice.IpAddress != 0L) {
                        ipAddress = DamUIUtility.CnvIPAddr(i_taskLogDevice.IpAddress);
                    } else if (!string.IsNullOrEmpty(i_taskLogDevice.Ipv6Address)) {
                        ipAddress = IP.ParseOmittedIPv6Address(i_taskLogDevice.Ipv6Address);
                    }
                    asp_lblIPAddress.Text = ipAddress;
                    // The task name comes from the executed-task record for the same log ID. If
                    // that record is missing, neither panel is hidden or filled here.
                    ExecutedTask executedTask = new ExecutedTask();
                    ExecutedTaskInfo executedTaskInfo = executedTask.Get(i_logId);
                    if (executedTaskInfo != null) {
                        // The task name is HTML-encoded once here and then inserted into each
                        // formatted result message below.
                        string taskName = DamUIUtility.HtmlEncode(executedTaskInfo.TaskName);
                        DeviceResultType result = i_taskLogDevice.Result;
                        // Each result type hides the panel it does not use. Success,
                        // SuccessStartAfterReboot and Terminate also hide the success note.
                        // SuccessNecessaryToReboot keeps the note and fills it with the reboot
                        // text. Any other result shows the error panel.
                        switch (result) {
                        case DeviceResultType.Success:
                        case DeviceResultType.SuccessStartAfterReboot:
                            asp_lblSucceedMessage.Text = string.Format(resourceManager.GetL10nString("DeviceResultDetails_ResultMsg_Succeeded"), taskName);
                            asp_noteSuccessContents.Visible = false;
                            asp_pnlError.Visible = false;
                            break;
                        // This is still a success, but the note area stays visible and carries the
                        // localized need-to-reboot text beneath the success message.
                        case DeviceResultType.SuccessNecessaryToReboot:
                            asp_lblSucceedMessage.Text = string.Format(resourceManager.GetL10nString("DeviceResultDetails_ResultMsg_Succeeded"), taskName);
                            asp_lblSuccessContents.Text = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_NecessaryToReboot");
                            asp_pnlError.Visible = false;
                            break;
                        // A terminated task is shown in the success panel with the cancel message,
                        // not in the error panel.
                        case DeviceResultType.Terminate:
                            asp_lblSucceedMessage.Text = string.Format(resourceManager.GetL10nString("DeviceResultDetails_ResultMsg_Cancel"), taskName);
                            asp_noteSuccessContents.Visible = false;
                            asp_pnlError.Visible = false;
                            break;
                        // Every result not listed above is treated as an error. The error panel's
                        // detail text comes from getTaskDtlMessage, which combines the result type
                        // with the task type.
                        default:
                            asp_lblErrorMessage.Text = string.Format(resourceManager.GetL10nString("DeviceResultDetails_ResultMsg_Error"), taskName);
                            asp_lblErrorContents.Text = getTaskDtlMessage(result, i_taskType);
                            asp_pnlSucceed.Visible = false;
                            break;
                        }
                    }
                }
            } catch (SrvcDataBaseException dbEx) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(dbEx));
                throw;
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Shows the application result grid and configures it for the task type. The first three
        /// columns are always listed. InstallApp and UpdateLicense add LicenseFile and Version.
        /// UninstallApp, StartApp, StopApp and DeleteSetting add Version only. Any other type keeps
        /// just the three.
        /// </summary>
        private void setApplicationGridViewInfo(TaskLogDevice i_taskLogDevice, TaskType i_taskType) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            try {
                asp_pnlExecuteApplicationList.Visible = true;
                // The column list is built fresh on each call and handed to the control, which is
                // given no other column list.
                List<Constants_TargetAppResultListCtrl.dt_AppColumn> columns = new List<Constants_TargetAppResultListCtrl.dt_AppColumn>();
                columns.Add(Constants_TargetAppResultListCtrl.dt_AppColumn.ApplicationName);
                columns.Add(Constants_TargetAppResultListCtrl.dt_AppColumn.ResultDetail);
                columns.Add(Constants_TargetAppResultListCtrl.dt_AppColumn.Result);
                switch (i_taskType) {
                case TaskType.InstallApp:
                case TaskType.UpdateLicense:
                    columns.Add(Constants_TargetAppResultListCtrl.dt_AppColumn.LicenseFile);
                    columns.Add(Constants_TargetAppResultListCtrl.dt_AppColumn.Version);
                    break;
                case TaskType.UninstallApp:
                case TaskType.StartApp:
                case TaskType.StopApp:
                case TaskType.DeleteSetting:
                    columns.Add(Constants_TargetAppResultListCtrl.dt_AppColumn.Version);
                    break;
                }
                // The control receives its column list, task type and the device's per-application
                // target list from this method only.
                DamTargetAppListPage.VisibleColumnList = columns;
                DamTargetAppListPage.ExecuteTaskType = i_taskType;
                DamTargetAppListPage.TaskLogTargetList = i_taskLogDevice.TaskLogTargetList;
            } catch (SrvcDataBaseException dbEx) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(dbEx));
                throw;
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Fills the retrieve-backup section from the first target of the device entry. When that
        /// target is a TaskLogBackup with a positive BackupID and a matching backup record that has
        /// a name, the backup name becomes a link. If no record is found, the IDs differ or the
        /// name is empty, a localized not-exists text is shown instead. A non-positive BackupID
        /// hides the link and leaves the plain label unset.
        /// </summary>
        private void setRetrieveBackupInfo(TaskLogDevice i_taskLogDeviceInfo) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            try {
                // Fallback object used when the device entry is null, has no targets, or its first
                // target is not a TaskLogBackup. Only the first target is examined.
                TaskLogBackup taskLogBackup = new TaskLogBackup();
                if (i_taskLogDeviceInfo != null && i_taskLogDeviceInfo.TaskLogTargetList != null && i_taskLogDeviceInfo.TaskLogTargetList.Count > 0) {
                    TaskLogTarget target = i_taskLogDeviceInfo.TaskLogTargetList[0];
                    if (target is TaskLogBackup) {
                        taskLogBackup = (TaskLogBackup)target;
                    }
                }
                // The section is made visible and its title and header are set in every case, even
                // when no backup is linked.
                asp_pnlGetBackup.Visible = true;
                asp_lblGetBackupTitle.Text = resourceManager.GetL10nString("DeviceResultDetail_RetrieveBackupTitle");
                asp_lblGetBackupHeader.Text = resourceManager.GetL10nString("DeviceResultDetail_RetrieveBackupFileNameHeader");
                if (taskLogBackup.BackupID > 0L) {
                    BackupLogic backupLogic = new BackupLogic();
                    BackupInfo backupInfo = backupLogic.GetBackupInfo(taskLogBackup.BackupID);
                    string backupId = taskLogBackup.BackupID.ToString();
                    bool isLinked = false;
                    StringBuilder url;
                    string windowTarget;
                    if (backupInfo != null) {
                        // The loaded record is accepted only if its ID, as text, equals the
                        // requested ID and its name is non-empty. For example, BackupID 42
                        // requires backupInfo.BackupID to print as "42".
                        if (string.Compare(backupInfo.BackupID.ToString(), backupId) == 0 && !string.IsNullOrEmpty(backupInfo.BackupName)) {
                            asp_lnbGetBackup.Text = DamUIUtility.HtmlEncode(backupInfo.BackupName);
                            // The link target is the application path, then the backup info page
                            // path, then the encrypted backup ID query built by
                            // GetUrlString_Encrypt under the QUERY_BACKUP_ID name.
                            url = new StringBuilder(this.Page.Request.ApplicationPath);
                            url.Append(Constants_DeviceResultDetailCtrl.url_DamBackupInfoPage);
                            url.Append(DamUIUtility.GetUrlString_Encrypt(this.Page, backupId, Constants_Common.QUERY_BACKUP_ID));
                            // The window target name is WINDOW_TARGET_BACKUP followed by the
                            // backup ID. For example, ID 42 gives the prefix plus "42", so the
                            // same backup always uses the same target name.
                            windowTarget = Constants_Common.WINDOW_TARGET_BACKUP + backupId;
                            // The link is driven by a client onclick script formatted from
                            // JS_WINDOWOPEN with the URL and target name. The plain label is
                            // hidden so that only the link appears.
                            asp_lnbGetBackup.Attributes[Constants_Common.JS_ONCLICK] = string.Format(Constants_Common.JS_WINDOWOPEN, url.ToString(), windowTarget);
                            asp_lblGetBackup.Visible = false;
                            isLinked = true;
                        }
                    }
                    // This covers a missing record, a mismatched ID and an empty name alike: the
                    // label shows the not-exists text and the link is hidden.
                    if (!isLinked) {
                        asp_lblGetBackup.Text = resourceManager.GetL10nString("DeviceResultDetail_RetrieveBackupFileNotExists");
                        asp_lnbGetBackup.Visible = false;
                    }
                } else {
                    // With no positive BackupID neither the link nor a not-exists message is set;
                    // only the link is hidden.
                    asp_lnbGetBackup.Visible = false;
                }
            } catch (SrvcDataBaseException dbEx) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(dbEx));
                throw;
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Fills the distribute-setting section. The backup type text comes from the task's
        /// target-type flags, and the backup name comes from the first target of the device entry,
        /// using the same fallback rule as setRetrieveBackupInfo. An empty or missing name shows
        /// the localized not-exists text.
        /// </summary>
        private void setDistSettingDataInfo(TaskLogDevice i_taskLogDeviceInfo, BackupType i_backupType, DistributeType i_disType) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            try {
                // Fallback used when there is no first target or it is not a TaskLogBackup; its
                // name is then tested by IsNullOrEmpty below.
                TaskLogBackup taskLogBackup = new TaskLogBackup();
                TaskLogTarget target;
                if (i_taskLogDeviceInfo != null && i_taskLogDeviceInfo.TaskLogTargetList != null && i_taskLogDeviceInfo.TaskLogTargetList.Count > 0) {
                    target = i_taskLogDeviceInfo.TaskLogTargetList[0];
                    if (target is TaskLogBackup) {
                        taskLogBackup = (TaskLogBackup)target;
                    }
                }
                asp_pnlDistributeSettingData.Visible = true;
                asp_lblDistributeSettingDataTitle.Text = resourceManager.GetL10nString("DeviceResultDetail_asp_lblDistributeSettingTitle");
                asp_lblDistBackupTypeHeader.Text = resourceManager.GetL10nString("DeviceResultDetail_asp_lblDistributeSettingBackupTypeHeader");
                asp_lblBackupNameHeader.Text = resourceManager.GetL10nString("DeviceResultDetail_asp_lblDistributeSettingBackupFileNameHeader");
                string backupTypeText = string.Empty;
                // The type is treated as bit flags, and each flag is tested on its own. For
                // example, Configuration | Preference gives both true and the "All" text. If
                // neither bit is set, the type label is empty.
                bool hasConfiguration = (i_backupType & BackupType.Configuration) == BackupType.Configuration;
                bool hasPreference = (i_backupType & BackupType.Preference) == BackupType.Preference;
                if (hasConfiguration && hasPreference) {
                    backupTypeText = resourceManager.GetL10nString("DeviceResultDetail_asp_lblBackupType_All");
                } else if (hasConfiguration) {
                    backupTypeText = resourceManager.GetL10nString("DeviceResultDetail_asp_lblBackupType_Configuration");
                } else if (hasPreference) {
                    backupTypeText = resourceManager.GetL10nString("DeviceResultDetail_asp_lblBackupType_Preference");
                }
                asp_lblDistBackupType.Text = backupTypeText;
                // The stored backup name is shown HTML-encoded. No backup record is loaded here,
                // unlike the retrieve section.
                if (!string.IsNullOrEmpty(taskLogBackup.BackupName)) {
                    asp_lblBackupName.Text = DamUIUtility.HtmlEncode(taskLogBackup.BackupName);
                } else {
                    asp_lblBackupName.Text = resourceManager.GetL10nString("DeviceResultDetail_DistributeBackupFileNotExists");
                }
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Fills the delete-setting section from the task log alone. The setting type text comes
        /// from the same flag test as the distribute section, with delete-specific resource keys.
        /// The target text says whether all applications or selected ones were targeted, and only
        /// the selected case keeps the application list in setTaskDetailInfo.
        /// </summary>
        private void setDelSettingDataInfo(bool i_isTargetAllApplication, BackupType i_backupType) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            try {
                asp_pnlDeleteSettingData.Visible = true;
                asp_lblDeleteSettingDataTitle.Text = resourceManager.GetL10nString("DeviceResultDetail_asp_lblDeleteSettingTitle");
                asp_lblDelBackupTypeHeader.Text = resourceManager.GetL10nString("DeviceResultDetail_asp_lblDeleteSettingBackupTypeHeader");
                asp_lblGetApplicationTypeHeader.Text = resourceManager.GetL10nString("DeviceResultDetail_DeleteTarget_ApplicationHeader");
                string settingTypeText = string.Empty;
                // Same flag decoding as setDistSettingDataInfo. For example, Preference alone
                // gives the Preference text, and no flags give an empty label.
                bool hasConfiguration = (i_backupType & BackupType.Configuration) == BackupType.Configuration;
                bool hasPreference = (i_backupType & BackupType.Preference) == BackupType.Preference;
                if (hasConfiguration && hasPreference) {
                    settingTypeText = resourceManager.GetL10nString("DeviceResultDetail_asp_lblDelSettingType_All");
                } else if (hasConfiguration) {
                    settingTypeText = resourceManager.GetL10nString("DeviceResultDetail_asp_lblDelSettingType_Configuration");
                } else if (hasPreference) {
                    settingTypeText = resourceManager.GetL10nString("DeviceResultDetail_asp_lblDelSettingType_Preference");
                }
                asp_lblDelBackupType.Text = settingTypeText;
                // Only the label text differs here; which sections are visible is decided by the
                // caller.
                if (i_isTargetAllApplication) {
                    asp_lblGetApplicationType.Text = resourceManager.GetL10nString("DeviceResultDetail_DeleteTarget_All");
                } else {
                    asp_lblGetApplicationType.Text = resourceManager.GetL10nString("DeviceResultDetail_DeleteTarget_Select");
                }
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Builds the error-detail text for the error panel in two passes. The task type first sets
        /// a general message. The result type then replaces it if it matches one of the listed
        /// cases. For example, StartApp with Timeout gives the time-out text, while StartApp with
        /// an unlisted result keeps the start text. An unlisted task type with an unlisted result
        /// returns an empty string.
        /// </summary>
        private string getTaskDtlMessage(DeviceResultType i_result, TaskType i_taskType) {
            string message = string.Empty;
            // The general message per task type, used only when no specific result case below
            // applies.
            switch (i_taskType) {
            case TaskType.InstallApp:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_Install");
                break;
            case TaskType.UninstallApp:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_Uninstall");
                break;
            case TaskType.StartApp:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_Start");
                break;
            case TaskType.StopApp:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_Stop");
                break;
            case TaskType.UpdateLicense:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_Update");
                break;
            case TaskType.RetrieveBackup:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_Backup");
                break;
            case TaskType.DistributeSetting:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_DistributeSetting");
                break;
            case TaskType.DeleteSetting:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_DeleteSetting");
                break;
            }
            // Several result cases reuse the task-type keys: InstallApplication uses the install
            // text, Backup uses the backup text, and so on. So for those results the message does
            // not depend on the task type.
            switch (i_result) {
            case DeviceResultType.GetApplicationInfo:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_GetApplicationInfo");
                break;
            case DeviceResultType.StartApplicationFault:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_StartOnInstall");
                break;
            case DeviceResultType.ThreadPool:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_ThreadPool");
                break;
            case DeviceResultType.Remoting:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_Remoting");
                break;
            case DeviceResultType.File:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_File");
                break;
            case DeviceResultType.DB:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_DB");
                break;
            case DeviceResultType.Timeout:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_TimeOut");
                break;
            case DeviceResultType.Network:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_Network");
                break;
            case DeviceResultType.LicenseFileSaveError:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_LicenseFileSaveError");
                break;
            case DeviceResultType.NoAuthData:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_NoAuthData");
                break;
            case DeviceResultType.BackupDataFull:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_BackupDataFull");
                break;
            case DeviceResultType.CapacityFull:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_CapacityFull");
                break;
            case DeviceResultType.NoAppLic:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_NoAppLic");
                break;
            case DeviceResultType.InstallApplication:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_Install");
                break;
            case DeviceResultType.UninstallApplication:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_Uninstall");
                break;
            case DeviceResultType.StartApplication:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_Start");
                break;
            case DeviceResultType.StopApplication:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_Stop");
                break;
            case DeviceResultType.UpdateLicense:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_Update");
                break;
            case DeviceResultType.Backup:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_Backup");
                break;
            case DeviceResultType.DistributeSetting:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_DistributeSetting");
                break;
            case DeviceResultType.NoBackupData:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_NoBackupData");
                break;
            case DeviceResultType.DeleteSetting:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_DeleteSetting");
                break;
            case DeviceResultType.DeviceAuth:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_Authenticate");
                break;
            case DeviceResultType.VerifyPassword_AD:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_AD");
                break;
            case DeviceResultType.VerifyPassword_DeviceTime:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_DeviceTime");
                break;
            case DeviceResultType.VerifyPassword_DomainCredential:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_DomainCredential");
                break;
            case DeviceResultType.VerifyPassword_LocalCredential:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_LocalCredential");
                break;
            case DeviceResultType.VerifyPassword_LockOutError:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_LockOutError");
                break;
            case DeviceResultType.VerifyPassword_UnmatchedAuthType:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_UnmatchedAuthType");
                break;
            case DeviceResultType.LicenseFileFault:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_LicenseFileFault");
                break;
            case DeviceResultType.UsedLicenseFileFault:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_UsedLicenseFileFault");
                break;
            case DeviceResultType.OverfullApplication:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_OverfullApplication");
                break;
            case DeviceResultType.ApplicationStateFault:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_ApplicationStateFault");
                break;
            case DeviceResultType.ApplicationRunning:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_ApplicationRunning");
                break;
            case DeviceResultType.AlreadyUninstall:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_AlreadyUninstall");
                break;
            case DeviceResultType.OptionNone:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_OptionNone");
                break;
            case DeviceResultType.NonCorrespondsConfiguration:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_NonCorrespondsConfiguration");
                break;
            case DeviceResultType.NonCorrespondsPreference:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_NonCorrespondsPreference");
                break;
            case DeviceResultType.HttpsRequiredError:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_HttpsRequiredError");
                break;
            case DeviceResultType.SettingsFileInvalid:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_AppDefFilePassCodeInvalid");
                break;
            case DeviceResultType.DeviceShutdown:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_DeviceShutdown");
                break;
            case DeviceResultType.ApplicationNotInstalled:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_ApplicationNotInstalled");
                break;
            case DeviceResultType.InvalidApplication:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_InvalidApplication");
                break;
            case DeviceResultType.EnableApplicationOver:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_EnableApplicationOver");
                break;
            case DeviceResultType.NecessaryApplicationStop:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_NecessaryApplicationStop");
                break;
            case DeviceResultType.ChangeApplicationInfo:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_ChangeApplicationInfo");
                break;
            case DeviceResultType.FlagmentBandleReserveUpdate:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_FlagmentBandleReserveUpdate");
                break;
            case DeviceResultType.FlagmentBandleReserveUninstall:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_FlagmentBandleReserveUninstall");
                break;
            case DeviceResultType.FlagmentHostReserveUpdate:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_FlagmentHostReserveUpdate");
                break;
            case DeviceResultType.FlagmentBandleLicenseUninstall:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_FlagmentBandleLicenseUninstall");
                break;
            case DeviceResultType.ManifestInvalid:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_ManifestInvalid");
                break;
            case DeviceResultType.FlagmentBandleReserveEnable:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_FlagmentBandleReserveEnable");
                break;
            case DeviceResultType.FlagmentBandleReserveDisable:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_FlagmentBandleReserveDisable");
                break;
            case DeviceResultType.NotRedistributionModule:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_NotRedistributionModule");
                break;
            case DeviceResultType.InvalidPermissionNotInstall:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_InvalidPermissionNotInstall");
                break;
            case DeviceResultType.ApplicationLock:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_ApplicationLock");
                break;
            case DeviceResultType.ProcessingApplicationInfo:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_ProcessingApplicationInfo");
                break;
            case DeviceResultType.StopForDeviceShutdown:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_StopForDeviceShutdown");
                break;
            case DeviceResultType.FlagmentBundleOver:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_FlagmentBundleOver");
                break;
            case DeviceResultType.ApplicationReserveUpdate:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_ApplicationReserveUpdate");
                break;
            case DeviceResultType.ApplicationReserveUninstall:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_ApplicationReserveUninstall");
                break;
            case DeviceResultType.RelationApplicationReserveUpdate:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_RelationApplicationReserveUpdate");
                break;
            case DeviceResultType.ApplicationReserveEnable:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_ApplicationReserveEnable");
                break;
            case DeviceResultType.ApplicationReserveDisable:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_ApplicationReserveDisable");
                break;
            case DeviceResultType.LicenseExpired:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_LicenseExpired");
                break;
            case DeviceResultType.InvalidPermissionNotEnable:
                message = resourceManager.GetL10nString("DeviceResultDetails_ResultDetailMsg_InvalidPermissionNotEnable");
                break;
            }
            // Never null: it is at least the initial empty string.
            return message;
        }

        /// <summary>
        /// Asks the master page to show the error page with the given message and this page's
        /// localized title. The exception goes to the system log only when logging is requested and
        /// an exception is passed. If the master page is not an IErrorPage, nothing is displayed,
        /// but the flag is still set.
        /// </summary>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            // The error display belongs to the master page; this page only reaches it through the
            // IErrorPage interface.
            IErrorPage errorPage = Master as IErrorPage;
            if (errorPage != null) {
                // Plugin-paused and no-license errors pass false and null, so only the
                // system-error paths from Page_Load's catch blocks write a log entry.
                if (i_isWriteSystemLog && i_ex != null) {
                    errorPage.AddSystemLogSystemError(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex);
                }
                errorPage.DisplayErrorPage(i_message, resourceManager.GetL10nString("DeviceResultDetails_asp_lblTitle"));
            }
            // Set unconditionally, so Page_Load's later gates skip their work even when no error
            // page could be displayed.
            m_isErrorPageDisplayed = true;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Grants access only when the task type maps to a menu entry and the user's privilege on
        /// that menu, compared as an integer, is at least the menu's minimum. A task type outside
        /// the eight listed, or a menu lookup that returns null, is denied.
        /// </summary>
        private bool deviceResultAccessPrivilegeCheck(TaskType i_type) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            bool isAllowed = false;
            try {
                MenuInformation menuInfo = null;
                // Each task type is checked against the menu path of the screen that creates that
                // kind of task.
                switch (i_type) {
                case TaskType.InstallApp:
                    menuInfo = getMenuInfo(Constants_Common.MenuPath_InstallTask);
                    break;
                case TaskType.UpdateLicense:
                    menuInfo = getMenuInfo(Constants_Common.MenuPath_UpdateLicenseTask);
                    break;
                case TaskType.UninstallApp:
                    menuInfo = getMenuInfo(Constants_Common.MenuPath_UnInstallTask);
                    break;
                case TaskType.StartApp:
                    menuInfo = getMenuInfo(Constants_Common.MenuPath_StartTask);
                    break;
                case TaskType.StopApp:
                    menuInfo = getMenuInfo(Constants_Common.MenuPath_StopTask);
                    break;
                case TaskType.RetrieveBackup:
                    menuInfo = getMenuInfo(Constants_Common.MenuPath_RetrieveTask);
                    break;
                case TaskType.DistributeSetting:
                    menuInfo = getMenuInfo(Constants_Common.MenuPath_DistributeSettingDataTask);
                    break;
                case TaskType.DeleteSetting:
                    menuInfo = getMenuInfo(Constants_Common.MenuPath_DeleteSettingDataTask);
                    break;
                }
                // A null menu lookup skips the privilege query, and the result stays false.
                if (menuInfo != null) {
                    AccessPrivilege accessPrivilege = new AccessPrivilege();
                    AccessInformation.Privilege privilege = accessPrivilege.GetPrivilege(UserID, menuInfo.PluginMenuId);
                    // Privileges are ordered by their numeric enum values. For example, if the
                    // menu minimum casts to 2, a privilege casting to 2 or 3 is allowed and 1 is
                    // not.
                    if ((int)privilege >= (int)menuInfo.MinimumPrivilege) {
                        isAllowed = true;
                    }
                }
            } catch (SrvcDataBaseException dbEx) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(dbEx));
                throw;
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
            return isAllowed;
        }

        /// <summary>
        /// Resolves a menu path to its menu information. A null path returns null without a lookup,
        /// which deviceResultAccessPrivilegeCheck treats as no access.
        /// </summary>
        private MenuInformation getMenuInfo(List<string> i_menuPath) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            MenuInformation menuInfo = null;
            try {
                // A new PluginMenu business object is created for each lookup; exceptions from it
                // are traced and rethrown to the caller.
                if (i_menuPath != null) {
                    Selnevel.ManagementConsole.Framework.Plugin.Bll.PluginMenu pluginMenu = new Selnevel.ManagementConsole.Framework.Plugin.Bll.PluginMenu();
                    menuInfo = pluginMenu.GetMenuInformation(i_menuPath);
                }
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
            return menuInfo;
        }
    }
}
