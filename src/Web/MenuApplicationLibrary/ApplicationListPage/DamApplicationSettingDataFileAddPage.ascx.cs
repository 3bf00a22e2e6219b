/*
 * A user control that lets the user add a setting data file, either by uploading a file protected
 * by a passcode or by picking an existing file from a drop-down list. The caller resets the form
 * with InitPage and, on submit, calls OnNextButton. OnNextButton returns true when there are
 * errors and gives back the chosen mode and the resulting data. The real passcode is kept in
 * ViewState across postbacks, while the textbox only ever shows a mask. Two client scripts switch
 * the visible block: onclick scripts are attached to the radio buttons on the first load, and
 * OnPreRender registers a startup script on every request so the block matches the checked radio.
 * Failures in the page lifecycle handlers go to RedirectErrorPage; the other methods log and
 * rethrow.
 */
#region using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.WebPage.Resource;
using System.Web.UI;
using Selnevel.ManagementConsole.L10nAssist;

#endregion

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationLibrary.ApplicationListPage {
    /// <summary>
    /// セッティングデータファイル追加ページ
    /// </summary>
    public class DamApplicationSettingDataFileAddPage : System.Web.UI.UserControl {

        #region Controls
        /// <summary>
        /// dispErrorMessage binds this to a one-column DataTable of messages. The panel below is
        /// shown only while there is at least one message.
        /// </summary>
        protected Repeater asp_lptValAppSettingDataFileSummary;
        protected Panel asp_pnlValAppSettingDataFileAdd;
        protected Label asp_lblSettingDataFileImportTableTitle;
        protected RadioButton asp_rdbFile;
        protected RadioButton asp_rdbSelect;
        protected Label asp_lblSettingDataFileImportTitle;
        protected Label asp_lblPassCode;
        protected Label asp_lblPassCodeError;
        protected TextBox asp_txtPassCode;
        protected Label asp_lblSettingDataFileName;
        protected Label asp_lblSettingDataFileError;
        /// <summary>
        /// The upload used in file mode. importFileValidationErrorCheck checks its posted file name
        /// and HasFile before OnNextButton reads FileContent.
        /// </summary>
        protected FileUpload SettingDataFileImportControl;
        protected Label asp_lblSettingDataFileSelectTitle;
        protected Label asp_lblSettingDataFileSelectHeader;
        protected Label asp_lblSettingDataFileSelectError;
        /// <summary>
        /// Filled by setSettingDataFileList. The first item is a placeholder, and each following
        /// item's value is a SettingDataFileID as text.
        /// </summary>
        protected DropDownList asp_drpSettingDataFileList;
        #endregion Controls

        #region Private Variables

        #region 多言語用インスタンス
        /// <summary>
        /// Static, so one adapter is shared by all instances and requests. The resourceManager
        /// property returns it, and it supplies every label and error text on this control.
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter(
                        "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource"
                        , "Cmcp.Dam.Resource");
        /// <summary>
        /// A second adapter over the EnResource base name, exposed through EnResourceManager.
        /// </summary>
        private static ResourceManagerAdapter m_EnResourceManager = new ResourceManagerAdapter(
                        "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.EnResource"
                        , "Cmcp.Dam.Resource");
        #endregion 多言語用インスタンス

        #endregion #region Private Variables

        #region Public Properties
        /// <summary>
        /// Casts Context.Profile, so reading this throws InvalidCastException if the profile is not
        /// a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        protected HttpApplication ApplicationInstance {
            get { return Context.ApplicationInstance; }
        }
        #endregion

        #region Protected Overridden Methods
        /// <summary>
        /// 初期化処理（トレース開始）
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnInit(EventArgs e) {
            // Starts tracing for this type before any of the traced handlers below write their in
            // and out lines.
            SrvcTrace.TraceStart( typeof(DamApplicationSettingDataFileAddPage) , DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME );
        }


        /// <summary>
        /// Pages the load.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            try {
                // Asks the page to encrypt view state, which on this control carries the passcode
                // the user typed.
                this.Page.RegisterRequiresViewStateEncryption();
                // Labels and onclick attributes are set only on the first request. After that they
                // are carried in view state, so postbacks do not rebuild them.
                if (!IsPostBack) {
                    initSetting();
                    setRadioButtonScript();
                }
            }
            catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Any failure while loading is sent to the common error page with system logging
                // turned on. It is not rethrown.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.PreRender"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs"></see> object that contains the event data.</param>
        protected override void OnPreRender(EventArgs e) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            try {
                // Runs on every request, postbacks included, so the visible block follows the
                // radio state even after InitPage or the user changes it.
                setDefaultScript();
            }
            catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// 画面初期設定
        /// </summary>
        private void initSetting() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            // All label texts come from the localized resource by fixed keys. A key missing from
            // the resource is the adapter's concern, not this method's.
            asp_lblSettingDataFileImportTableTitle.Text = resourceManager.GetL10nString("AddSettingDataFile_asp_lblAddType");
            asp_lblSettingDataFileImportTitle.Text = resourceManager.GetL10nString("AddSettingDataFile_asp_lblInputFileTitle");
            asp_rdbFile.Text = resourceManager.GetL10nString("AddSettingDataFile_asp_radInputFromFile");
            asp_lblSettingDataFileName.Text = resourceManager.GetL10nString("AddSettingDataFile_asp_lblFileName");
            asp_rdbSelect.Text = resourceManager.GetL10nString("AddSettingDataFile_asp_radAddFromFileList");
            asp_lblPassCode.Text = resourceManager.GetL10nString("AddSettingDataFile_asp_lblPassCode");
            asp_lblSettingDataFileSelectTitle.Text = resourceManager.GetL10nString("AddSettingDataFile_asp_lblFileListTitle");
            asp_lblSettingDataFileSelectHeader.Text = resourceManager.GetL10nString("AddSettingDataFile_asp_lblFileListHeader");
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// ラジオボタンScript設定処理
        /// </summary>
        private void setRadioButtonScript() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            //=======新規用=========
            StringBuilder applicationFileImportScript = new StringBuilder();
            // Each AppendFormat fills the shared function-call format with a display value and a
            // control name. File mode hides the file list block and shows the file import block.
            applicationFileImportScript.AppendFormat(Constants_ApplicationSettingDataFileAddPage.STRING_JAVASCRIPT_FUNCTIONNAME
                , Constants_Common.JS_NONE
                , Constants_ApplicationSettingDataFileAddPage.STRING_CONTROL_FILELIST);
            applicationFileImportScript.AppendFormat(Constants_ApplicationSettingDataFileAddPage.STRING_JAVASCRIPT_FUNCTIONNAME
                , Constants_Common.JS_BLOCK
                , Constants_ApplicationSettingDataFileAddPage.STRING_CONTROL_FILEIMPORT);
            //=======選択=========
            StringBuilder applicationListSelectScript = new StringBuilder();
            // List mode is the mirror image: it shows the file list block and hides the import
            // block.
            applicationListSelectScript.AppendFormat(Constants_ApplicationSettingDataFileAddPage.STRING_JAVASCRIPT_FUNCTIONNAME
                , Constants_Common.JS_BLOCK
                , Constants_ApplicationSettingDataFileAddPage.STRING_CONTROL_FILELIST);
            applicationListSelectScript.AppendFormat(Constants_ApplicationSettingDataFileAddPage.STRING_JAVASCRIPT_FUNCTIONNAME
                , Constants_Common.JS_NONE
                , Constants_ApplicationSettingDataFileAddPage.STRING_CONTROL_FILEIMPORT);
            // Attached as onclick, so switching radios changes the visible block in the browser
            // without a postback.
            asp_rdbFile.Attributes.Add(Constants_Common.JS_ONCLICK, applicationFileImportScript.ToString());
            asp_rdbSelect.Attributes.Add(Constants_Common.JS_ONCLICK, applicationListSelectScript.ToString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// スクリプト呼出設定
        /// </summary>
        private void setDefaultScript() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            //=======新規用=========
            StringBuilder applicationFileImportScript = new StringBuilder();
            // The same two scripts are rebuilt here because this method runs on each request,
            // while setRadioButtonScript runs only on the first.
            applicationFileImportScript.AppendFormat(Constants_ApplicationSettingDataFileAddPage.STRING_JAVASCRIPT_FUNCTIONNAME
                , Constants_Common.JS_NONE
                , Constants_ApplicationSettingDataFileAddPage.STRING_CONTROL_FILELIST);
            applicationFileImportScript.AppendFormat(Constants_ApplicationSettingDataFileAddPage.STRING_JAVASCRIPT_FUNCTIONNAME
                , Constants_Common.JS_BLOCK
                , Constants_ApplicationSettingDataFileAddPage.STRING_CONTROL_FILEIMPORT);
            //=======新規用=========
            //=======選択=========
            StringBuilder applicationListSelectScript = new StringBuilder();
            applicationListSelectScript.AppendFormat(Constants_ApplicationSettingDataFileAddPage.STRING_JAVASCRIPT_FUNCTIONNAME
                , Constants_Common.JS_BLOCK
                , Constants_ApplicationSettingDataFileAddPage.STRING_CONTROL_FILELIST);
            applicationListSelectScript.AppendFormat(Constants_ApplicationSettingDataFileAddPage.STRING_JAVASCRIPT_FUNCTIONNAME
                , Constants_Common.JS_NONE
                , Constants_ApplicationSettingDataFileAddPage.STRING_CONTROL_FILEIMPORT);
            //=======選択=========
            #region スクリプト設定
            StringWriter m_textWriter = new StringWriter(new StringBuilder());
            // The chosen call is wrapped between the common script start and end text before it is
            // registered.
            m_textWriter.WriteLine(Constants_Common.JS_TEXT_START);
            // If neither radio is checked, the else branch runs, so the list-select layout is
            // shown.
            if (asp_rdbFile.Checked) {
                m_textWriter.WriteLine(applicationFileImportScript.ToString());
            } else {
                m_textWriter.WriteLine(applicationListSelectScript.ToString());
            }
            m_textWriter.WriteLine(Constants_Common.JS_TEXT_END);
            m_textWriter.Flush();
            // Uses a fixed key per control type. ClientScriptManager keeps only the first script
            // registered under a given type and key on a page.
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), Constants_ApplicationSettingDataFileAddPage.STRING_JAVASCRIPT_KEY, m_textWriter.ToString());
            #endregion スクリプト設定
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 設定データファイル一覧の設定
        /// </summary>
        private void setSettingDataFileList() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            try {
                //設定データファイル一覧取得
                ApplicationLogic logic = new ApplicationLogic();
                // Passes an empty ID list to the logic call. A null or empty result leaves only
                // the placeholder item.
                List<SettingDataFile> settingDataFiles = logic.GetSettingDataFileList(new List<long>());
                // Clearing first keeps repeated calls, from InitPage or from the not-found path in
                // OnNextButton, from duplicating items.
                asp_drpSettingDataFileList.Items.Clear();
                // OnNextButton reports "not selected" whenever the selected value parses to 0.
                asp_drpSettingDataFileList.Items.Add(new ListItem(resourceManager.GetL10nString("ADDSETTINGDATAFILE_ASP_DRPSELECT"), Constants_ApplicationSettingDataFileAddPage.VALUE_ZERO));
                if (settingDataFiles != null && settingDataFiles.Count > 0) {
                    // Items are ordered by SettingDataFileCompare. Null entries are skipped. Each
                    // item's text is FileName, then STRING_SPACE, then FormatVersion, and its
                    // value is the ID.
                    settingDataFiles.Sort(new ApplicationLogic.SettingDataFileCompare());
                    foreach (SettingDataFile item in settingDataFiles) {
                        if (item != null) {
                            StringBuilder listText = new StringBuilder();
                            listText.Append(item.FileName);
                            listText.Append(Constants_Common.STRING_SPACE);
                            listText.Append(item.FormatVersion);
                            asp_drpSettingDataFileList.Items.Add(new ListItem(listText.ToString(), item.SettingDataFileID.ToString()));
                        }
                    }
                }
            }
            catch (SrvcDataBaseException ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(ex));
                // Database failures get their own trace format and are rethrown, so InitPage or
                // OnNextButton receives them unchanged.
                throw;
            }
            catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// パスコードの保存
        /// </summary>
        private void savePassCode() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            // The textbox posts back the mask made of three DUMMY_STRING values whenever the user
            // left it untouched. For example, typing a new passcode stores it and returns the
            // mask; the next postback sends the mask, which matches, so the stored value stays.
            String passCodeText = asp_txtPassCode.Text;
            if (!String.IsNullOrEmpty(passCodeText)) {
                StringBuilder passCodeMask = new StringBuilder();
                passCodeMask.Append(Constants_Common.DUMMY_STRING);
                passCodeMask.Append(Constants_Common.DUMMY_STRING);
                passCodeMask.Append(Constants_Common.DUMMY_STRING);
                String passCodeDummy = passCodeMask.ToString();
                // Only a value that differs from the mask counts as new input. Typing exactly the
                // mask is therefore treated as "unchanged".
                if (String.Compare(passCodeText, passCodeDummy) != 0) {
                    //パスコードは空文字以外の場合、保存しておく
                    //ユーザーが入力変更の場合のみ、画面項目＝＞クラス
                    PassCode = asp_txtPassCode.Text;
                    //入力内容はダミーを表示する
                    asp_txtPassCode.Attributes.Add(Constants_ApplicationSettingDataFileAddPage.HTML_ATTRIBUTES_VALUE, passCodeDummy);
                }
            } else {
                //入力内容がない場合は空文字を表示する
                asp_txtPassCode.Attributes.Add(Constants_ApplicationSettingDataFileAddPage.HTML_ATTRIBUTES_VALUE, string.Empty);
                // Clearing the box also clears the stored passcode, so validation then reports it
                // as empty.
                PassCode = string.Empty;
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Collects every validation error instead of stopping at the first, so passcode and file
        /// errors can be shown together. It reads the passcode from ViewState, so savePassCode must
        /// run first.
        /// </summary>
        private List<string> importFileValidationErrorCheck() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            List<string> errorMessagelist = new List<string>();
            try {
                String passCodeText = this.PassCode;
                if (!string.IsNullOrEmpty(passCodeText)) {
                    // The passcode format rule lives in ValidateChecker.CheckPasscode. An empty
                    // passcode gets its own message.
                    if (!ValidateChecker.CheckPasscode(passCodeText)) {
                        //パスコードがerrorチェック
                        errorMessagelist.Add(resourceManager.GetL10nString("SettingDataFile_ErrorMsg_PassCodeError"));
                    }
                }  else {
                    errorMessagelist.Add(resourceManager.GetL10nString("SettingDataFile_ErrorMsg_PassCodeEmpty"));
                }

                // A blank posted file name means no file was chosen. A name with no content makes
                // HasFile false, which gives "file not exists" instead.
                if (SettingDataFileImportControl.PostedFile.FileName.Length.Equals(Constants_Common.INT_ZERO)) {
                    //ファイルパスnullチェック   
                    errorMessagelist.Add(resourceManager.GetL10nString("FileImport_Validation_SettingDataFileEmpty"));
                } else if (!SettingDataFileImportControl.HasFile) {
                    //ファイルパスが存在するチェック  
                    errorMessagelist.Add(resourceManager.GetL10nString("FileImport_Validation_FileNotExists"));
                }
            }
            catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
            return errorMessagelist;
        }
        #endregion

        /// <summary>
        /// 次へを押下時の処理
        /// </summary>
        public bool OnNextButton(out Constants_ApplicationListPage.SettingDataSubmitType o_submitType, out SettingDataFileAddData o_settingDataFileAddInfo) {
            // The return value is true when there are errors. Before any work, the outputs default
            // to ERROR and an empty data object, so callers always get non-null data.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            bool isError = false;
            o_submitType = Constants_ApplicationListPage.SettingDataSubmitType.ERROR;
            o_settingDataFileAddInfo = new SettingDataFileAddData();
            try {
               
                // Must come before validation: it moves this postback's passcode into ViewState,
                // where importFileValidationErrorCheck and AnalyzeSettingDataFile read it.
                this.savePassCode();

                ApplicationLogic logic = new ApplicationLogic();
                List<string> errorMsg = new List<string>();
                // File mode is chosen when its radio is checked and takes precedence over list
                // mode. If neither is checked, the submit type stays ERROR, no message is added
                // and false is returned.
                if (asp_rdbFile.Checked) {
                    o_submitType = Constants_ApplicationListPage.SettingDataSubmitType.FILEIMPORT;

                    errorMsg = importFileValidationErrorCheck();
                    // The file is read only when validation produced no errors. Otherwise only the
                    // messages are returned.
                    if (errorMsg == null || errorMsg.Count == 0) {
                        //ファイル読み込み
                        HttpPostedFile fp = SettingDataFileImportControl.PostedFile;
                        // FileInfo.Name keeps only the last path segment of the name the browser
                        // sent. A client that sends a full path still yields just the file name.
                        FileInfo fi = new FileInfo(fp.FileName);
                        Stream fs = SettingDataFileImportControl.FileContent;
                        SettingDataFileAddData analyzeResult = logic.AnalyzeSettingDataFile(fs,fi.Name,PassCode);

                        // A successful analysis becomes the output. Other failures leave the
                        // output as the empty default.
                        if (analyzeResult.OperationResult.Equals(SettingDataFileAddResult.Success)) {
                            o_settingDataFileAddInfo = analyzeResult;
                        } else {
                            // OtherError and SRVCEXCEPTION are turned into an exception, which is
                            // logged and rethrown below. Every other non-success result becomes
                            // one generic file error message.
                            if(analyzeResult.OperationResult.Equals(SettingDataFileAddResult.OtherError)||
                                analyzeResult.OperationResult.Equals(SettingDataFileAddResult.SRVCEXCEPTION)){
                                    throw new Exception("System Error!");
                            }
                            errorMsg.Add(resourceManager.GetL10nString("FileImport_Validation_SettingDataFileError"));
                        }
                    }
                } else if (asp_rdbSelect.Checked) {
                    o_submitType = Constants_ApplicationListPage.SettingDataSubmitType.LISTSELECT;
                    // The selected value must parse as a long. Anything else throws, while a
                    // parsed 0 means the placeholder is still selected.
                    String value = asp_drpSettingDataFileList.SelectedValue;
                    long settingDataFileID = 0;
                    if (long.TryParse(value, out settingDataFileID)) {
                        if (settingDataFileID != 0) {
                            SettingDataFile settingDataFile = logic.GetSettingDataFile(settingDataFileID);
                            // A null record, or one whose ID is 0, counts as missing. The list is
                            // then reloaded so the drop-down shows what currently exists.
                            if (settingDataFile != null && settingDataFile.SettingDataFileID != 0) {
                                o_settingDataFileAddInfo.OperationResult = SettingDataFileAddResult.Success;
                                o_settingDataFileAddInfo.SettingDataFileClass = settingDataFile;
                            } else {
                                errorMsg.Add(resourceManager.GetL10nString("SettingDataFileAdd_ErrorMsg_SettingDataFileNotExists"));
                                this.setSettingDataFileList();
                            }
                        } else {
                            errorMsg.Add(resourceManager.GetL10nString("SettingDataFileAdd_ErrorMsg_SettingDataFileNotSelect"));
                        }
                    } else {
                        throw new Exception("SettingDataFileList is Error!");
                    }
                }
                // isError is true exactly when at least one message was collected.
                if (errorMsg.Count > 0) {
                    isError = true;
                }

                // Called even when there are no errors, so a panel left visible from an earlier
                // failed submit is hidden.
                dispErrorMessage(errorMsg);
            }
            catch (SrvcDataBaseException ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(ex));
                // Exceptions are only logged here and rethrown. Unlike Page_Load, this method does
                // not redirect, so the caller must handle them.
                throw;
            }
            catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
            return isError;
        }

        /// <summary>
        /// 共通エラーページへのリダイレクト
        /// </summary>
        /// <param name="i_message">エラーメッセージ</param>
        /// <param name="i_isWriteSystemLog">システムログ出力フラグ   trueの場合、システムログ出力を行う</param>
        /// <param name="i_ex">例外データ</param>
        private void RedirectErrorPage(String i_message, bool i_isWriteSystemLog, Exception i_ex) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            //ページ種別を取得

            if (this.Page is IPageChange) {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Shows the list in the summary repeater. Null or empty strings are skipped, so a list
        /// made only of blanks still shows the panel with no rows.
        /// </summary>
        private void dispErrorMessage(List<string> i_errMessageList) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            try {
                if (i_errMessageList != null && i_errMessageList.Count > 0) {
                    DataTable dataTable = new DataTable();
                    // The column name must match what the repeater template binds to, because both
                    // use CONTROL_ERROR_MESSAGE_COLOMN.
                    dataTable.Columns.Add(new DataColumn(Constants_Common.CONTROL_ERROR_MESSAGE_COLOMN, typeof(string)));
                    foreach (string itemText in i_errMessageList) {
                        if (!String.IsNullOrEmpty(itemText)) {
                            DataRow row = dataTable.NewRow();
                            row[Constants_Common.CONTROL_ERROR_MESSAGE_COLOMN] = itemText;
                            dataTable.Rows.Add(row);
                        }
                    }
                    asp_lptValAppSettingDataFileSummary.DataSource = dataTable;
                    asp_lptValAppSettingDataFileSummary.DataBind();
                    asp_pnlValAppSettingDataFileAdd.Visible = true;
                } else {
                    // Null or empty input hides the panel.
                    asp_pnlValAppSettingDataFileAdd.Visible = false;
                }

            }
            catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// ページ初期化
        /// </summary>
        public void InitPage() {
            // Resets the control to file-upload mode, with no errors, an empty passcode in both
            // ViewState and the textbox, and a freshly loaded file list.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            try {
                asp_pnlValAppSettingDataFileAdd.Visible = false;
                asp_rdbSelect.Checked = false;
                asp_rdbFile.Checked = true;
                this.PassCode = string.Empty;
                // Clears the rendered value attribute so a mask set earlier by savePassCode does
                // not reappear.
                asp_txtPassCode.Attributes.Add(Constants_ApplicationSettingDataFileAddPage.HTML_ATTRIBUTES_VALUE, string.Empty);
                // The list is loaded here and after a not-found selection, not in Page_Load.
                // Without a call to InitPage, the drop-down stays as view state left it.
                setSettingDataFileList();
            }
            catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }

        #region 多言語リソース参照
        /// <summary>
        /// 多言語リソースマネージャーを取得する
        /// </summary>
        private IL10nResourceManager resourceManager {
            // Both properties hand back the static adapters declared above, typed as
            // IL10nResourceManager.
            get {
                return m_resourceManager; 
            }
        }
        private IL10nResourceManager EnResourceManager {
            get {
                return m_EnResourceManager;
            }
        }
        #endregion

        /// <summary>
        /// The real passcode lives only in ViewState under VIEWSTATE_PASSCODE, while the textbox
        /// shows a mask. It is set by savePassCode and InitPage.
        /// </summary>
        private String PassCode {
            set {
                ViewState[Constants_ApplicationSettingDataFileAddPage.VIEWSTATE_PASSCODE] = value;
            }
            get {
                string retval = String.Empty;
                // Returns an empty string when the key is missing or holds a non-string, so
                // readers never get null.
                if (ViewState[Constants_ApplicationSettingDataFileAddPage.VIEWSTATE_PASSCODE] != null && ViewState[Constants_ApplicationSettingDataFileAddPage.VIEWSTATE_PASSCODE] is String) {
                    retval = ViewState[Constants_ApplicationSettingDataFileAddPage.VIEWSTATE_PASSCODE].ToString();
                }
                return retval;
            }
        }
    }
}
