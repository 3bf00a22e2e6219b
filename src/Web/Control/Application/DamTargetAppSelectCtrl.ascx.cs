/*
 * Wraps a child application list control with two radio buttons that choose between all
 * applications and an individual selection, and validates the individual selection. On the first
 * request it passes its own settings down to the child list, sets the title and radio texts from
 * localized resources according to AppListType, and attaches onclick scripts to both radio
 * buttons; on every pre-render it registers a startup script whose argument follows whichever
 * radio is checked. A hosting page reads the choice through OnNextButton or GetSelectInfo, which
 * both call the child's SaveSelectItem before reading its OnNextButton list and run
 * validationCheck on an individual selection. Validation messages are bound into a repeater inside
 * a panel that is shown only when there are messages. Exceptions in the lifecycle handlers are
 * traced and handed to the host page's error page through IPageChange, while the public methods
 * trace and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.Profile;
using System.IO;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;

using WebPageUtil = Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application
{
    using Application = DataAccess.Model.Application;
    /// <summary>
    /// DamTargetAppSelectCtrl
    /// </summary>
    public class DamTargetAppSelectCtrl : System.Web.UI.UserControl
    {
        #region Control

        /// <summary>
        /// Bound by dispErrorMessage to a one-column DataTable holding one row per non-null
        /// validation message.
        /// </summary>
        protected Repeater asp_lptValTargetAppSelectSummary;
        /// <summary>
        /// Container for the message repeater; dispErrorMessage shows it only when it gets at least
        /// one message, and an empty or null list or ClearValidationError hides it.
        /// </summary>
        protected Panel asp_pnlValTargetAppSelect;
        protected Label asp_lblSelectAppTitle;
        /// <summary>
        /// When checked, OnNextButton reports all applications without running validation, and
        /// setDefaultScript takes its JS_NONE branch.
        /// </summary>
        protected RadioButton asp_rdbAllApplication;
        /// <summary>
        /// Its checked state decides whether the child list's selection is read and validated;
        /// SetSelectApplication checks it from code.
        /// </summary>
        protected RadioButton asp_rdbSelectApplication;
        /// <summary>
        /// Child list that holds the application grid and its selection; every selection read,
        /// reload and device filter in this class is delegated to it.
        /// </summary>
        protected DamApplicationListCtrl AppListPage;

        #endregion

        #region Filed
        /// <summary>
        /// Display botton
        /// </summary>
        private Constants_ApplicationListCtrl.DisplayButtonType m_displayButton = Constants_ApplicationListCtrl.DisplayButtonType.EnableSelect;

        /// <summary>
        /// DataGrid Column type
        /// </summary>
        private List<Constants_ApplicationListCtrl.dt_AppColumn> m_visibleColumnList = new List<Constants_ApplicationListCtrl.dt_AppColumn>();

        #endregion

        #region partial variable

        /// <summary>
        /// Hides the inherited Profile and casts Context.Profile to DefaultProfile; the explicit
        /// cast throws InvalidCastException if the configured profile object is of an incompatible
        /// type.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        /// <summary>Control's Application Instance</summary>
        protected new System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>Resource Maaager in L10nAssist</summary>
        static L10nAssist.ResourceManagerAdapter m_resourceManager = new L10nAssist.ResourceManagerAdapter(
            "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");
        /// <summary>
        /// The adapter behind this property is static, so one instance is shared by every instance
        /// of this control; all localized texts and validation messages here are looked up through
        /// it.
        /// </summary>
        private L10nAssist.IL10nResourceManager resourceManager { get { return m_resourceManager; } }

        #endregion

        #region Property

        /// <summary>ボタンの表示</summary>
        ///  <value>ボタンの表示</value>
        public Constants_ApplicationListCtrl.DisplayButtonType DisplayButton
        {
            // Read only in Page_Load on a non-postback request, where it is assigned to
            // AppListPage; a value set during a postback is not passed on by this class.
            set { m_displayButton = value; }
            get { return m_displayButton; }
        }

        /// <summary>DataGridのカラムタイプ</summary>
        ///  <value>DataGridのColumn</value>
        public List<Constants_ApplicationListCtrl.dt_AppColumn> VisibleColumnList
        {
            // Like DisplayButton, assigned to AppListPage only in Page_Load on a non-postback
            // request; defaults to an empty list.
            set { m_visibleColumnList = value; }
            get { return m_visibleColumnList; }
        }
        /// <summary>ListType</summary>
        ///  <value>ListType</value>
        private AppListType m_applistType;
        public AppListType AppListType
        {
            // Also drives initSetting: RetrieveBackup and DeleteSettingValue each get their own
            // title and radio texts, and any other value leaves those three texts untouched by
            // this class.
            set { m_applistType = value; }
            get { return m_applistType; }
        }

        #endregion

        #region  protected function
        /// <summary>
        /// OnInit
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnInit(EventArgs e)
        {
            // Starts tracing for this control type with the information XML file name; the DEBUG
            // in/out lines that every method below writes go through the same SrvcTrace.
            SrvcTrace.TraceStart(typeof(DamTargetAppSelectCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Page Load
        /// </summary>
        /// <param name="sender ">object</param>
        /// <param name="e">EventArgs</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString());

            try
            {
                // Child configuration, texts and onclick handlers are set only on the first
                // request; on postbacks none of them is reassigned here.
                if (!IsPostBack)
                {
                    AppListPage.DisplayButton = DisplayButton;
                    AppListPage.VisibleColumnList = VisibleColumnList;
                    // Long application names are forced in the child list whatever the host page
                    // configures.
                    AppListPage.ApplicationNameControl = Constants_ApplicationListCtrl.AppLicationNameType.AlwaysLongName;
                    AppListPage.AppListType = AppListType;
                    // Paging is always switched on for the child list, independent of the
                    // properties above.
                    AppListPage.VisiblePaging = true;

                    initSetting();
                    setRadioButtonScript();
                }
            }
            catch (Exception ex)
            {
                // Any failure during first-request setup is traced at ERROR level and then routed
                // to the error page instead of propagating to the page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // The true argument asks the host page to write the failure to the system log as
                // well.
                RedirectErrorPage(WebPageUtil.PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// OnPreRender
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString());

            try
            {
                // Runs on every request, postbacks included, and after event handlers, so the
                // startup script follows the radio state as it stands at render time, for example
                // after SetSelectApplication checked the select radio.
                setDefaultScript();
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(WebPageUtil.PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region private function

        /// <summary>
        /// Init Function
        /// </summary>
        private void initSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString());

            // Control Text
            if (AppListType.Equals(AppListType.RetrieveBackup))
            {
                // Backup wording for the title and both radio buttons, taken from the shared
                // resource manager.
                asp_lblSelectAppTitle.Text = resourceManager.GetL10nString("BackupTargetSelect_asp_lblBackupApplicationTargetTitle");
                asp_rdbAllApplication.Text = resourceManager.GetL10nString("BackupTargetSelect_asp_radBackupAllApplication");
                asp_rdbSelectApplication.Text = resourceManager.GetL10nString("BackupTargetSelect_asp_radBackupSelectApplication");
            }
            else if (AppListType.Equals(AppListType.DeleteSettingValue))
            {
                // Delete wording for the same three controls; only these two list types change
                // them.
                asp_lblSelectAppTitle.Text = resourceManager.GetL10nString("BackupTargetSelect_asp_lblDeleteApplicationTargetTitle");
                asp_rdbAllApplication.Text = resourceManager.GetL10nString("BackupTargetSelect_asp_radDeleteAllApplication");
                asp_rdbSelectApplication.Text = resourceManager.GetL10nString("BackupTargetSelect_asp_radDeleteSelectApplication");
            }
            // The grid title is set for every list type, including types that matched neither
            // branch above.
            AppListPage.SetGridViewTitle(resourceManager.GetL10nString("BackupTargetSelect_asp_lblAppListTitle"));

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Control Visibility Setting
        /// </summary>
        private void setRadioButtonScript()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString());

            // Both onclick scripts share one format string and div name and differ only in the
            // first argument: JS_NONE for the all-applications radio, JS_BLOCK for the select
            // radio.
            string strScriptAll = string.Format(Constants_TargetAppSelectCtrl.STRING_JAVASCRIPT_FUNCTIONNAME,
                Constants_Common.JS_NONE, Constants_TargetAppSelectCtrl.STRING_CONTROL_VISIBLEDIVNAME);
            string strScriptSelect = string.Format(Constants_TargetAppSelectCtrl.STRING_JAVASCRIPT_FUNCTIONNAME,
                Constants_Common.JS_BLOCK, Constants_TargetAppSelectCtrl.STRING_CONTROL_VISIBLEDIVNAME);
            //ハンドラを付与する。
            asp_rdbAllApplication.Attributes.Add(Constants_Common.JS_ONCLICK, strScriptAll);
            asp_rdbSelectApplication.Attributes.Add(Constants_Common.JS_ONCLICK, strScriptSelect);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// デフォルトスクリプト
        /// </summary>
        private void setDefaultScript()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString());

            // The script is assembled between JS_TEXT_START and JS_TEXT_END, one WriteLine per
            // part, before being registered as a single string.
            StringWriter writer = new StringWriter(new StringBuilder());
            writer.WriteLine(Constants_Common.JS_TEXT_START);

            // Any other state, including neither radio being checked, falls to the JS_BLOCK
            // branch.
            if (asp_rdbAllApplication.Checked)
            {
                string scriptVisibleSelect = string.Format(Constants_TargetAppSelectCtrl.STRING_JAVASCRIPT_FUNCTIONNAME,
                    Constants_Common.JS_NONE, Constants_TargetAppSelectCtrl.STRING_CONTROL_VISIBLEDIVNAME);
                writer.WriteLine(scriptVisibleSelect);
            }
            else
            {
                string scriptVisibleSelect = string.Format(Constants_TargetAppSelectCtrl.STRING_JAVASCRIPT_FUNCTIONNAME,
                    Constants_Common.JS_BLOCK, Constants_TargetAppSelectCtrl.STRING_CONTROL_VISIBLEDIVNAME);
                writer.WriteLine(scriptVisibleSelect);
            }
            writer.WriteLine(Constants_Common.JS_TEXT_END);
            writer.Flush();

            // ClientScriptManager ignores a second registration with the same type and key, so
            // only the first instance of this control on a page gets its startup script emitted.
            Page.ClientScript.RegisterStartupScript(this.GetType(), Constants_TargetAppSelectCtrl.STRING_JAVASCRIPT_KEY, writer.ToString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString());
        }


        /// <summary>
        /// 入力制限チェック
        /// </summary>
        /// <param name="i_isAllTargetApplication">全対象フラグ</param>
        /// <param name="i_appList">Applicaitonリスト</param>
        /// <returns>エラーメッセージ</returns>
        private List<string> validationCheck(bool i_isAllTargetApplication, List<Application> i_appList)
        {
            // Returns an empty list, never null, when the selection is valid or when all
            // applications are targeted. A null or empty list yields only the no-selection
            // message; otherwise the over-limit and duplicate checks run independently, so both
            // messages can appear. Example: IDs A, B, A give the same-ID message, plus the
            // over-limit message only if a count of 3 exceeds MAX_APPLICATION_SELECT.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString());

            //リスト生成
            List<string> errmeassage = new List<string>();

            //選択されている場合にチェックする。
            if (i_isAllTargetApplication == false)
            {
                // Null and empty are treated alike, so a child list that returns null still
                // produces a message rather than an exception.
                if (i_appList == null || i_appList.Count == 0)
                {
                    //１つも選択されていない
                    errmeassage.Add(resourceManager.GetL10nString("TaskWizard_NoSelectedApp_Error"));
                }
                else
                {
                    //選択されている場合にチェックする。
                    if (i_appList.Count > Constants_Common.MAX_APPLICATION_SELECT)
                    {
                        //最大値を超えている
                        errmeassage.Add(resourceManager.GetL10nString("TaskWizard_SelectedApp_OverLimit"));
                    }

                    //２つ以上ある場合、同じAPPIDが存在する場合はエラーメッセージを追加
                    if (i_appList.Count > 1)
                    {
                        // IDs are compared with default string equality, so IDs differing only in
                        // letter case count as distinct; each lookup scans the list, which is
                        // quadratic in the selection size.
                        List<string> addedAppID = new List<string>();

                        foreach (Application app in i_appList)
                        {
                            // Null entries are skipped and take part in neither the duplicate
                            // check nor any error, though they still count toward the over-limit
                            // count.
                            if (app != null)
                            {
                                if (!addedAppID.Contains(app.ApplicationID))
                                {
                                    addedAppID.Add(app.ApplicationID);
                                }
                                else
                                {
                                    errmeassage.Add(resourceManager.GetL10nString("TaskWizard_SelectedApp_SameAppId"));
                                    // Stops at the first duplicate so the same-ID message is added
                                    // at most once however many duplicates exist.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString());

            return errmeassage;
        }

        #endregion

        #region public function

        /// <summary>
        /// 【次へボタン】処理
        /// </summary>
        /// <param name="o_appliList">Applicationリスト</param>
        /// <param name="o_isAllTargetApplication">全対象フラグ</param>
        /// <returns>エラー判定</returns>
        public bool OnNextButton(out List<Application> o_appliList, out bool o_isAllTargetApplication)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString());
            // Returns true only when the select radio is checked and validation found errors;
            // those errors are shown at once through dispErrorMessage, while a passing selection
            // leaves the panel's visibility as it was.
            bool isError = false;
            try
            {
                // 戻り値のクリア
                o_isAllTargetApplication = false;
                // These defaults are what the caller receives when neither radio is checked: not
                // all applications and an empty list, with no error.
                o_appliList = new List<Application>();

                // 選択状態を保持させる
                AppListPage.SaveSelectItem();

                // 全部ラジオボタン選択
                if (asp_rdbAllApplication.Checked == true)
                {
                    // With the all-applications radio checked the list stays empty and no
                    // validation runs.
                    o_isAllTargetApplication = true;
                }
                // 個別選択ラジオボタン選択
                else if (asp_rdbSelectApplication.Checked == true)
                {
                    // validationCheck is called with this false flag, so it always inspects the
                    // list read from the child.
                    o_isAllTargetApplication = false;

                    // リストの取得
                    o_appliList = AppListPage.OnNextButton();

                    // 入力制限チェック
                    List<string> errorMessageList = validationCheck(o_isAllTargetApplication, o_appliList);
                    if (errorMessageList.Count > 0)
                    {
                        // The caller uses this flag to stay on the current step; the messages
                        // themselves are already bound to the repeater.
                        isError = true;
                        // エラーメッセージの表示
                        dispErrorMessage(errorMessageList);
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Rethrown with its original stack after tracing, so the caller decides how to
                // handle it.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString());
            }

            return isError;
        }

        /// <summary>
        /// 選択情報の取得
        /// </summary>
        /// <param name="o_isAllTargetApplication">全対象フラグ</param>
        /// <param name="o_appliList">Applicationリスト</param>
        /// <returns>エラーメッセージ</returns>
        public List<string> GetSelectInfo(out bool o_isAllTargetApplication, out List<Application> o_appliList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString());
            // Unlike OnNextButton, this defaults to all applications, so a state with neither
            // radio checked is reported as all; messages are returned rather than displayed, and
            // the caller can show them later through DispErrorMessage.
            List<string> errorMessageList = new List<string>();
            try
            {
                // 戻り値のクリア
                o_isAllTargetApplication = true;
                // Left empty when all applications are reported, matching OnNextButton's
                // all-applications case.
                o_appliList = new List<Application>();

                // 選択状態を保持させる
                AppListPage.SaveSelectItem();

                // 個別選択ラジオボタン選択
                if (asp_rdbSelectApplication.Checked == true)
                {
                    // Only the select radio switches to an individual selection and triggers
                    // validation of the child's list.
                    o_isAllTargetApplication = false;

                    // リストの取得
                    o_appliList = AppListPage.OnNextButton();

                    // 入力制限チェック
                    errorMessageList = validationCheck(o_isAllTargetApplication, o_appliList);
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Rethrown after tracing; the out values are of no use to the caller in that case.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString());
            }
            return errorMessageList;
        }

        /// <summary>
        /// 選択Applicationの設定
        /// </summary>
        /// <param name="i_appliList">Applicationリスト</param>
        /// <param name="i_isAllTargetApplication">全対象フラグ</param>
        public void SetSelectApplication(List<Application> i_appliList, bool i_isAllTargetApplication)
        {
            // Acts only when the flag is false; passing true leaves both radios and the child
            // selection exactly as they are.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString());
            try
            {
                // 引数の指定によりラジオボタンを選択する
                if (!i_isAllTargetApplication)
                {
                    asp_rdbAllApplication.Checked = false;
                    asp_rdbSelectApplication.Checked = true;
                    // Always passes EnableSelect to the child, independent of the DisplayButton
                    // property.
                    AppListPage.SetSelectApplication(i_appliList, Constants_ApplicationListCtrl.DisplayButtonType.EnableSelect);
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 最新の情報に更新を行う
        /// </summary>
        public void Reload()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString());
            try
            {
                // Delegates entirely to the child list; this control keeps no application data of
                // its own.
                AppListPage.Reload();
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Application選択保持処理
        /// </summary>
        public void SaveSelectItem()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString());
            try
            {
                // Same call OnNextButton and GetSelectInfo make before reading the child's list,
                // exposed for hosts that need it at another point.
                AppListPage.SaveSelectItem();
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Application表示対象デバイスID設定処理
        /// </summary>
        /// <param name="i_deviceIdList">DeviceId</param>
        public void SetSelectDevice(List<long> i_deviceIdList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString());
            try
            {
                // The list is passed to the child as given, including null.
                AppListPage.DeviceIdList = i_deviceIdList;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// エラーメッセージ無しで画面遷移した時に再度同じ情報をエラー表示する
        /// </summary>
        /// <param name="i_errMessageList">エラーメッセージリスト</param>
        public void DispErrorMessage(List<string> i_errMessageList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString());
            try
            {
                // Public entry so a host can show again messages returned by GetSelectInfo after
                // the page moved on without showing them.
                dispErrorMessage(i_errMessageList);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// エラーメッセージの表示
        /// </summary>
        /// <param name="i_errMessageList">エラーメッセージリスト</param>
        private void dispErrorMessage(List<string> i_errMessageList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString());
            try
            {
                // A null or empty list hides the panel, so this method can also clear an earlier
                // error display.
                if (i_errMessageList != null && i_errMessageList.Count > 0)
                {
                    //データテーブル
                    DataTable dt_30daysSerialNumberSummaryTable = new DataTable();
                    //エラーメッセージ
                    dt_30daysSerialNumberSummaryTable.Columns.Add(Constants_TargetAppSelectCtrl.COLUMN_VALIDATION_ERRORMESSAGE);

                    //データバインドようのテーブルを作成する
                    DataTable outDataTable = new DataTable();
                    // Declared with a string column under the same column name as the table bound
                    // below.
                    outDataTable.Columns.Add(new DataColumn(Constants_TargetAppSelectCtrl.COLUMN_VALIDATION_ERRORMESSAGE, typeof(string)));

                    // エラーメッセージ
                    foreach (string msg in i_errMessageList)
                    {
                        // Null messages are skipped; if every message is null an empty table is
                        // bound and the panel is still made visible.
                        if (msg != null)
                        {
                            DataRow row = dt_30daysSerialNumberSummaryTable.NewRow();
                            row[Constants_TargetAppSelectCtrl.COLUMN_VALIDATION_ERRORMESSAGE] = msg;
                            dt_30daysSerialNumberSummaryTable.Rows.Add(row);
                        }
                    }
                    // Rebinding replaces whatever rows the repeater showed before, so messages
                    // never accumulate across calls.
                    asp_lptValTargetAppSelectSummary.DataSource = dt_30daysSerialNumberSummaryTable;
                    asp_lptValTargetAppSelectSummary.DataBind();

                    asp_pnlValTargetAppSelect.Visible = true;
                }
                else
                {
                    asp_pnlValTargetAppSelect.Visible = false;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// エラーメッセージの非表示
        /// </summary>
        public void ClearValidationError()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString());
            try
            {
                // Only hides the panel; the repeater keeps its last bound rows until
                // dispErrorMessage binds new ones.
                asp_pnlValTargetAppSelect.Visible = false;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// エラー画面への遷移
        /// </summary>
        /// <param name="i_message">メッセージ</param>
        /// <param name="i_isWriteSystemLog">システムログ書き込みフラグ</param>
        /// <param name="i_ex">例外内容</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            // If the host page does not implement IPageChange nothing happens, so the exception is
            // only traced and the page carries on rendering.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceInString());

            // 互換性を考慮し、呼出し元がインターフェースを使って正しくエラー画面に遷移できるか確認する
            if (this.Page is IPageChange)
            {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DEBUG, SrvcTrace.TraceOutString());
        }

        #endregion
    }
}
