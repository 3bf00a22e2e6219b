/*
 * Lets a user import a backup by entering a name and a passcode and uploading a file, then checks
 * the input and passes it to BackupLogic to store. On the first request the labels get their
 * localized text. After that, the hosting page calls InitPage to reset the form and SaveImportData
 * to run an import. SaveImportData first copies the typed passcode into ViewState through
 * savePassCode, because validationErrorCheck and the save read only that ViewState copy.
 * Validation messages and save failures are shown together through dispErrorMessage, and a true
 * return always means an error was shown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using System.Data;
using Selnevel.ManagementConsole.WebPage.Resource;
using System.IO;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Backup
{
    /// <summary>
    /// Backup Import Control
    /// </summary>
    public class DamBackupFileImportCtrl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Validation error summary repeater.
        /// </summary>
        protected Repeater asp_lptValBackupImportSummary;

        /// <summary>
        /// Validation error panel.
        /// </summary>
        protected Panel asp_pnlValBackupImport;

        /// <summary>
        /// File import table title label.
        /// </summary>
        protected Label asp_lblFileImportTableTitle;

        /// <summary>
        /// Backup name label.
        /// </summary>
        protected Label asp_lblBackupName;

        /// <summary>
        /// Backup name error label.
        /// </summary>
        protected Label asp_lblBackupNameError;

        /// <summary>
        /// Backup name text box.
        /// </summary>
        protected TextBox asp_txtBackupName;

        /// <summary>
        /// Passcode label.
        /// </summary>
        protected Label asp_lblPassCode;

        /// <summary>
        /// Passcode error label.
        /// </summary>
        protected Label asp_lblPassCodeError;

        /// <summary>
        /// Passcode text box.
        /// </summary>
        protected TextBox asp_txtPassCode;

        /// <summary>
        /// File name label.
        /// </summary>
        protected Label asp_lblFileName;

        /// <summary>
        /// File name error label.
        /// </summary>
        protected Label asp_lblFileNameError;

        /// <summary>
        /// File upload control.
        /// </summary>
        protected FileUpload FileImportControl;

        /// <summary>
        /// Resource manager.
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter(
            "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource",
            "Cmcp.Dam.Resource");

        /// <summary>
        /// Gets the Profile. 
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            // The "as" cast returns null when the context's profile is not a DefaultProfile. The
            // keyword new hides the base member instead of overriding it.
            get
            {
                return this.Context.Profile as System.Web.Profile.DefaultProfile;
            }
        }

        /// <summary>
        /// Get the ApplicationInstance.
        /// </summary>
        protected new System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                // Hides the inherited member with new and reads the application instance from the
                // current HttpContext.
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// L10nResource Manger.
        /// </summary>
        private IL10nResourceManager resourceManager
        {
            get
            {
                // Every instance of the control shares one static adapter, exposed here through
                // the IL10nResourceManager interface.
                return m_resourceManager;
            }
        }

        /// <summary>
        /// initSetting process.
        /// </summary>
        private void initSetting()
        {
            // Runs only on the first request, from Page_Load. On postbacks the label texts must
            // come back through the controls' view state, because nothing sets them again.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Enter, SrvcTrace.TraceInString());

            this.asp_lblFileImportTableTitle.Text = this.resourceManager.GetL10nString("BackupFileImportPage_asp_lblSelectFileTitle");
            this.asp_lblBackupName.Text = this.resourceManager.GetL10nString("BackupFileImportPage_asp_lblBackupFileName");
            this.asp_lblPassCode.Text = this.resourceManager.GetL10nString("BackupFileImportPage_asp_lbPassCode");
            this.asp_lblFileName.Text = this.resourceManager.GetL10nString("BackupFileImportPage_asp_lblFileName");

            // All three error labels get the same flag text. This method does not change their
            // visibility, so whatever shows or hides them is outside this method.
            this.asp_lblBackupNameError.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
            this.asp_lblPassCodeError.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
            this.asp_lblFileNameError.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// PassCode
        /// </summary>
        private string PassCode
        {
            get
            {
                string ret = string.Empty;
                // Returns an empty string when the key is missing or holds something other than a
                // string, so callers never get null.
                if (this.ViewState[Constants_BackupImportCtrl.VIEWSTATE_PASSCODE] != null && this.ViewState[Constants_BackupImportCtrl.VIEWSTATE_PASSCODE] is string)
                {
                    ret = this.ViewState[Constants_BackupImportCtrl.VIEWSTATE_PASSCODE].ToString();
                }

                return ret;
            }

            set
            {
                // Keeping the real passcode in ViewState lets it survive postbacks after the text
                // box has been refilled with a placeholder.
                this.ViewState[Constants_BackupImportCtrl.VIEWSTATE_PASSCODE] = value;
            }
        }

        /// <summary>
        /// OnInit.
        /// </summary>
        /// <param name="e">EventArgs object that contains the event data.</param>
        protected override void OnInit(System.EventArgs e)
        {
            // Starts tracing for this type before Page_Load and the other methods write their
            // trace lines.
            SrvcTrace.TraceStart(typeof(DamBackupFileImportCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Page_Load.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">EventArgs object that contains the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Enter, SrvcTrace.TraceInString());

            try
            {
                // Labels are filled only on the first request. A postback from a submit leaves the
                // form as the user left it.
                if (!IsPostBack)
                {
                    initSetting();
                }
            }
            catch (System.Exception ex)
            {
                // Any failure while filling the labels is logged and then handed to
                // RedirectErrorPage. That method does nothing if the page does not implement
                // IPageChange.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));

                // System error redirect.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Exit, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// savePassCode process.
        /// </summary>
        private void savePassCode()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Enter, SrvcTrace.TraceInString());

            // Example: the user types "abc". It differs from the placeholder, so PassCode becomes
            // "abc" and the box is given the placeholder to render. On the next submit the box
            // sends back the placeholder, the comparison finds it equal, and PassCode keeps "abc".
            // Typing exactly the placeholder text is also treated as "unchanged".
            if (!string.IsNullOrEmpty(this.asp_txtPassCode.Text))
            {
                // The placeholder is Constants_Common.DUMMY_STRING repeated three times, and it is
                // built the same way on every call.
                StringBuilder dummyPassCode = new StringBuilder();
                dummyPassCode.Append(Constants_Common.DUMMY_STRING);
                dummyPassCode.Append(Constants_Common.DUMMY_STRING);
                dummyPassCode.Append(Constants_Common.DUMMY_STRING);
                string dummy = dummyPassCode.ToString();
                // string.Compare with two arguments is culture-sensitive and case-sensitive, and 0
                // means the strings are equal.
                if (string.Compare(this.asp_txtPassCode.Text, dummy) != 0)
                {
                    this.PassCode = this.asp_txtPassCode.Text;
                    this.asp_txtPassCode.Attributes.Add(Constants_BackupImportCtrl.HTML_ATTRIBUTES_VALUE, dummy);
                }
            }
            else
            {
                // An empty box clears both the stored passcode and the rendered attribute, so
                // validation then reports the passcode as empty.
                this.PassCode = string.Empty;
                this.asp_txtPassCode.Attributes.Add(Constants_BackupImportCtrl.HTML_ATTRIBUTES_VALUE, string.Empty);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Exit, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// validationErrorCheck process.
        /// </summary>
        /// <returns>true is error, false is success.</returns>
        private bool validationErrorCheck()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Enter, SrvcTrace.TraceInString());
            // True means at least one validation message was found and shown.
            bool result = false;
            try
            {
                List<string> validationResultMessage = new List<string>();

                // Check Backup Name.
                string backupName = this.asp_txtBackupName.Text;
                // Reads the ViewState copy, not the text box, so savePassCode must run before this
                // method, as SaveImportData does.
                string passCode = this.PassCode;

                // Only the emptiness test uses the trimmed text, so a name of only spaces, such as
                // "   ", gives NameEmpty. The untrimmed value is what goes to CheckBackupFileName.
                if (!string.IsNullOrEmpty(this.asp_txtBackupName.Text.Trim()))
                {
                    if (!ValidateChecker.CheckBackupFileName(backupName))
                    {
                        // Invalid data.
                        validationResultMessage.Add(this.resourceManager.GetL10nString("BackupFileImport_ErrorMsg_InvalidData"));
                    }
                }
                else
                {
                    // Empty name.
                    validationResultMessage.Add(this.resourceManager.GetL10nString("BackupFileImport_ErrorMsg_NameEmpty"));
                }

                // An empty passcode gives the empty-passcode message. Otherwise
                // ValidateChecker.CheckPasscode decides whether the format is accepted.
                if (!string.IsNullOrEmpty(passCode))
                {
                    if (!ValidateChecker.CheckPasscode(passCode))
                    {
                        // Check the symbol.
                        validationResultMessage.Add(this.resourceManager.GetL10nString("BackupFile_ErrorMsg_PassCodeError"));
                    }
                }
                else
                {
                    // Empty.
                    validationResultMessage.Add(this.resourceManager.GetL10nString("BackupFileImport_ErrorMsg_PassCodeEmpty"));
                }

                // Check FILE.
                if (this.FileImportControl.PostedFile.FileName.Length.Equals(Constants_Common.INT_ZERO))
                {
                    // Empty File.
                    validationResultMessage.Add(this.resourceManager.GetL10nString("BackupFileImport_ErrorMsg_FileEmpty"));
                }
                else
                {
                    // Check the file exists.
                    if (!this.FileImportControl.HasFile
                        || Definition.EXTENSION_BACKUP.CompareTo(System.IO.Path.GetExtension(this.FileImportControl.PostedFile.FileName)) != 0)
                    {
                        // This runs only when a file name was posted. HasFile is false when no
                        // content arrived, including a zero-length upload. The extension test is a
                        // culture-sensitive, case-sensitive CompareTo, so an extension that
                        // differs only in letter case also lands here.
                        validationResultMessage.Add(this.resourceManager.GetL10nString("BackupFileImport_ErrorMsg_FileNotExists"));
                    }
                }

                // Each of the three checks (name, passcode, file) adds at most one message, so one
                // to three messages are shown together.
                if (validationResultMessage.Count > 0)
                {
                    result = true;
                    this.dispErrorMessage(validationResultMessage);
                }
                else
                {
                    // On success the panel is hidden, which clears errors left by an earlier
                    // failed submit.
                    this.asp_pnlValBackupImport.Visible = false;
                }
            }
            catch (SrvcDataBaseException e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                // Database errors are logged and rethrown unchanged. The general catch below does
                // the same for everything else.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Exit, SrvcTrace.TraceOutString());
            }

            return result;
        }

        /// <summary>
        /// The save import data.
        /// </summary>
        /// <returns>true : exist error,false : don't exist error</returns>
        public bool SaveImportData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Enter, SrvcTrace.TraceInString());

            // True means an error was shown, whether from validation or from the save.
            bool result = false;
            FileAccessResult fileResult = new FileAccessResult();
            try
            {
                // save passcode.
                this.savePassCode();
                // savePassCode must come first, because validation reads PassCode from ViewState
                // and not from the text box.
                result = this.validationErrorCheck();
                if (!result)
                {
                    BackupLogic backupLogic = new BackupLogic();
                    // Passes the upload stream, the untrimmed name text, the ViewState passcode
                    // and the hosting page to BackupLogic. It is reached only when validation
                    // found nothing.
                    fileResult = backupLogic.SaveImportBackup(this.FileImportControl.FileContent, this.asp_txtBackupName.Text, this.PassCode, this.Page);
                    // Any state other than Success becomes a single message from getResultInfo,
                    // shown through the same error panel as validation messages.
                    if (!fileResult.State.Equals(FileAccessState.Success))
                    {
                        result = true;
                        List<string> err = new List<string>();
                        string errMesg = this.getResultInfo(fileResult);
                        err.Add(errMesg);
                        this.dispErrorMessage(err);
                    }
                }
            }
            catch (SrvcDataBaseException e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Exit, SrvcTrace.TraceOutString());
            }

            return result;
        }

        /// <summary>
        /// getResultInfo  process.
        /// </summary>
        /// <param name="i_result">FileAccessResult object.</param>
        /// <returns>return string object.</returns>
        private string getResultInfo(FileAccessResult i_result)
        {
            // Unlisted states, including any added to FileAccessState later, fall to the final
            // else and get the generic "Other" message.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Enter, SrvcTrace.TraceInString());
            string returnInfo = string.Empty;
            // Each FileAccessState maps to one resource key, and InvalidFile reuses the message
            // that input validation shows for a bad file.
            if (i_result.State.Equals(FileAccessState.InvalidFile))
            {
                // Not exist file.
                returnInfo = this.resourceManager.GetL10nString("BackupFileImport_ErrorMsg_FileNotExists");
            }
            else if (i_result.State.Equals(FileAccessState.SameData))
            {
                // Registered file.
                returnInfo = this.resourceManager.GetL10nString("BackupFileImport_ErrorMsg_SameData");
            }
            else if (i_result.State.Equals(FileAccessState.OverFull))
            {
                // The number of backup is maximum.
                string message = this.resourceManager.GetL10nString("BackupFile_ErrorMsg_OverLimit");
                // The limit comes from MaxCount.Backup_MaxCount. For example, with a count of 10,
                // any {0} in the message becomes "10".
                int maxNumber = MaxCount.Backup_MaxCount;
                returnInfo = string.Format(message, maxNumber.ToString());
            }
            else if (i_result.State.Equals(FileAccessState.InvalidPasscode))
            {
                // Pass code error.
                returnInfo = this.resourceManager.GetL10nString("BackupFileImport_ErrorMsg_InvalidPasscode");
            }
            else
            {
                // Other.
                returnInfo = this.resourceManager.GetL10nString("BackupFileImport_ErrorMsg_Other");
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Exit, SrvcTrace.TraceOutString());
            return returnInfo;
        }

        /// <summary>
        /// InitPage process.
        /// </summary>
        public void InitPage()
        {
            // Called by the hosting page to reset the form. It clears the name and the rendered
            // passcode attribute, but it leaves the PassCode value in ViewState as it was.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Enter, SrvcTrace.TraceInString());
            try
            {
                // Initialize Backup Name control.
                this.asp_txtBackupName.Text = string.Empty;

                // Initialize passcode control.
                this.asp_txtPassCode.Attributes.Add(Constants_BackupImportCtrl.HTML_ATTRIBUTES_VALUE, string.Empty);
                // Hiding the panel removes messages left over from an earlier submit.
                this.asp_pnlValBackupImport.Visible = false;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Exit, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Create a display error message.
        /// </summary>
        /// <param name="i_errMessageList">Error message list.</param>
        public void dispErrorMessage(List<string> i_errMessageList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Enter, SrvcTrace.TraceInString());
            try
            {
                // A null or empty list only hides the panel, so callers can pass an empty list to
                // clear the errors.
                if ((i_errMessageList != null) && (i_errMessageList.Count > 0))
                {
                    // Create DataTable.
                    DataTable dt = new DataTable();
                    dt.Columns.Add(Constants_BackupImportCtrl.COLUMN_VALIDATION_ERRORMESSAGE);

                    // Edit the data table for the display.
                    DataTable dtDisp = new DataTable();
                    dtDisp.Columns.Add(
                        new DataColumn(Constants_BackupImportCtrl.COLUMN_VALIDATION_ERRORMESSAGE, typeof(string))
                        );

                    foreach (string errorMessage in i_errMessageList)
                    {
                        // Null entries are skipped. If every entry is null, an empty table is
                        // still bound and the panel is still shown.
                        if (errorMessage != null)
                        {
                            DataRow dr = dt.NewRow();
                            dr[Constants_BackupImportCtrl.COLUMN_VALIDATION_ERRORMESSAGE] = errorMessage;
                            dt.Rows.Add(dr);
                        }
                    }

                    // The repeater's item template is expected to read the
                    // COLUMN_VALIDATION_ERRORMESSAGE column of each row.
                    this.asp_lptValBackupImportSummary.DataSource = dt;
                    this.asp_lptValBackupImportSummary.DataBind();

                    // Visible the error message area.
                    this.asp_pnlValBackupImport.Visible = true;
                }
                else
                {
                    // Hidden the error message area.
                    this.asp_pnlValBackupImport.Visible = false;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Exit, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Redirect to error page.
        /// </summary>
        /// <param name="i_message">Fatal error message.</param>
        /// <param name="i_isWriteSystemLog">Whether write the system log.</param>
        /// <param name="i_ex">Exception.</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Enter, SrvcTrace.TraceInString());

            // If the page does not implement IPageChange, nothing happens and the caller goes on
            // as if the redirect had been handled.
            if (this.Page is IPageChange)
            {
                (this.Page as IPageChange).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd_Exit, SrvcTrace.TraceOutString());
        }
    }
}
