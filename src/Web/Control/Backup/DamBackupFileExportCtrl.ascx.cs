/*
 * Lets the user export the backup picked in the backup list as a download protected by a pass
 * code. The hosting page calls InitPage and SetSelectBackupData, which reset the inputs, show the
 * backup's details and keep its id in the view state. Page_Load sets the label texts on every
 * request, including postbacks. On the postback from the export button, the pass code is checked,
 * BackupLogic builds the file, and the bytes are either sent as an attachment or a failure is
 * shown through the error repeater.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Backup
{
    /// <summary>
    /// The backup file export step of the backup file list page: shows the backup picked in the
    /// list, takes the pass code the exported file is protected with, and sends the file. Written
    /// in the style of its sibling, the backup file import control.
    /// </summary>
    public class DamBackupFileExportCtrl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Together with the panel below, this repeater forms the error summary that
        /// dispErrorMessage fills and reveals.
        /// </summary>
        protected Repeater asp_lptValBackupExportSummary;
        protected Panel asp_pnlValBackupExport;
        protected Label asp_lblBackupFileInfoTitle;
        protected Label asp_lblBackupFileName;
        protected Label asp_lblBackupFileNameValue;
        protected Label asp_lblSource;
        protected Label asp_lblSourceValue;
        protected Label asp_lblDeviceName;
        protected Label asp_lblDeviceNameValue;
        protected Label asp_lblIPv4Address;
        protected Label asp_lblIPv4AddressValue;
        protected Label asp_lblAddDateTime;
        protected Label asp_lblAddDateTimeValue;
        protected Label asp_lblPassCodeSettingTitle;
        protected Label asp_lblPassCode;
        protected Label asp_lblPassCodeError;
        protected TextBox asp_txtPassCode;
        protected Button asp_btnExport;

        /// <summary>
        /// Static, so one adapter is created when the type initializes and then shared by every
        /// instance and request.
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter(
            "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        private IL10nResourceManager resourceManager
        {
            get { return m_resourceManager; }
        }

        /// <summary>The id of the backup to export (kept in the view state).</summary>
        private long BackupId
        {
            get
            {
                object value = ViewState[Constants_BackupExportCtrl.VIEWSTATE_BACKUPFILE];
                // A missing entry or a value that is not a long reads as 0, the same value
                // SetSelectBackupData stores for a null backup.
                return value is long ? (long)value : 0L;
            }
            // Kept in the view state because the control is rebuilt on each request, and the click
            // arrives on a later postback than the selection.
            set { ViewState[Constants_BackupExportCtrl.VIEWSTATE_BACKUPFILE] = value; }
        }

        protected override void OnInit(EventArgs e)
        {
            SrvcTrace.TraceStart(typeof(DamBackupFileExportCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            base.OnInit(e);
            // The handler is attached only when the button field was bound to a control.
            if (asp_btnExport != null)
            {
                // Attached during Init so the handler exists before ASP.NET raises postback
                // events, which come after Load.
                asp_btnExport.Click += new EventHandler(this.exportButton_Click);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Enter, SrvcTrace.TraceInString());
            // There is no IsPostBack check, so the labels are filled from the resources on every
            // load.
            this.asp_lblBackupFileInfoTitle.Text = this.resourceManager.GetL10nString("BackupFileExportPage_asp_lblBackupFileInfoTitle");
            this.asp_lblBackupFileName.Text = this.resourceManager.GetL10nString("BackupFileExportPage_asp_lblBackupFileName");
            this.asp_lblSource.Text = this.resourceManager.GetL10nString("BackupFileExportPage_asp_lblSource");
            this.asp_lblDeviceName.Text = this.resourceManager.GetL10nString("BackupFileExportPage_asp_lblDeviceName");
            this.asp_lblIPv4Address.Text = this.resourceManager.GetL10nString("BackupFileExportPage_asp_lblIPv4Address");
            this.asp_lblAddDateTime.Text = this.resourceManager.GetL10nString("BackupFileExportPage_asp_lblAddDateTime");
            this.asp_lblPassCodeSettingTitle.Text = this.resourceManager.GetL10nString("BackupFileExportPage_asp_lblPassCodeSettingTitle");
            this.asp_lblPassCode.Text = this.resourceManager.GetL10nString("BackupFileExportPage_asp_lblPassCode");
            this.asp_lblPassCodeError.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>Clears the pass code and the error display.</summary>
        public void InitPage()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Enter, SrvcTrace.TraceInString());
            try
            {
                // Writes an empty value attribute into the text box's rendered tag through
                // Attributes, without touching the Text property.
                this.asp_txtPassCode.Attributes.Add(Constants_BackupExportCtrl.HTML_ATTRIBUTES_VALUE, string.Empty);
                // Hides the error marker and summary left from an earlier failed attempt.
                this.asp_lblPassCodeError.Visible = false;
                this.asp_pnlValBackupExport.Visible = false;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Exit, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>Shows the backup picked in the list as the one to export.</summary>
        public void SetSelectBackupData(BackupInfo i_backup)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Enter, SrvcTrace.TraceInString());
            try
            {
                // Each value checks for null on its own: a null backup gives id 0 and blank
                // labels.
                this.BackupId = i_backup == null ? 0L : i_backup.BackupID;
                // Label.Text renders as raw HTML, so user-supplied names are encoded first.
                this.asp_lblBackupFileNameValue.Text = i_backup == null ? string.Empty : DamUIUtility.HtmlEncode(i_backup.BackupName);
                this.asp_lblSourceValue.Text = i_backup == null ? string.Empty : DamUIUtility.HtmlEncode(i_backup.Registered);
                this.asp_lblDeviceNameValue.Text = i_backup == null ? string.Empty : DamUIUtility.HtmlEncode(i_backup.DeviceName);
                // The address is held as a number. Example: an Ipv4Address of 0 shows a blank
                // label rather than being converted.
                this.asp_lblIPv4AddressValue.Text = i_backup == null || i_backup.Ipv4Address == 0 ? string.Empty : DamUIUtility.CnvIPAddr(i_backup.Ipv4Address);
                this.asp_lblAddDateTimeValue.Text = i_backup == null ? string.Empty : DamUIUtility.GetAddDateTimeString(i_backup.RegisteredDate);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Exit, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>Exports the backup with the pass code entered and sends it as a download.</summary>
        private void exportButton_Click(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Enter, SrvcTrace.TraceInString());
            try
            {
                string passCode = this.asp_txtPassCode.Text;
                // A null or empty pass code shows the marker and uses the pass code label's own
                // text as the message, then returns without exporting.
                if (string.IsNullOrEmpty(passCode))
                {
                    this.asp_lblPassCodeError.Visible = true;
                    this.dispErrorMessage(new List<string> { this.resourceManager.GetL10nString("BackupFileExportPage_asp_lblPassCode") });
                    return;
                }
                FileAccessState state;
                // Returns the file bytes, or null with the reason in state.
                byte[] data = new BackupLogic().ExportBackupFile(this.BackupId, passCode, out state);
                if (data == null)
                {
                    // The message shown is the string form of state.
                    this.dispErrorMessage(new List<string> { state.ToString() });
                    return;
                }
                // Drops any page output buffered so far so that the download holds only the file
                // bytes.
                this.Response.Clear();
                this.Response.ContentType = "application/octet-stream";
                // Example: BackupId 42 gives the file name "backup42" followed by
                // Definition.EXTENSION_BACKUP.
                this.Response.AddHeader("Content-Disposition", "attachment; filename=backup" + this.BackupId + Definition.EXTENSION_BACKUP);
                this.Response.BinaryWrite(data);
                // Response.End stops page processing by throwing ThreadAbortException, and the
                // finally block below still runs.
                this.Response.End();
            }
            finally
            {
                // Runs on every path, including the early returns and Response.End.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Exit, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>Shows the error messages above the pass code.</summary>
        private void dispErrorMessage(List<string> i_errMessageList)
        {
            // A fresh single-column table is built on each call, so the new messages replace any
            // shown before.
            DataTable table = new DataTable();
            table.Columns.Add(Constants_BackupExportCtrl.COLUMN_VALIDATION_ERRORMESSAGE);
            foreach (string message in i_errMessageList)
            {
                DataRow row = table.NewRow();
                row[Constants_BackupExportCtrl.COLUMN_VALIDATION_ERRORMESSAGE] = message;
                table.Rows.Add(row);
            }
            this.asp_lptValBackupExportSummary.DataSource = table;
            this.asp_lptValBackupExportSummary.DataBind();
            // The panel is shown only after the repeater is bound, so the summary appears with the
            // current messages.
            this.asp_pnlValBackupExport.Visible = true;
        }
    }
}
