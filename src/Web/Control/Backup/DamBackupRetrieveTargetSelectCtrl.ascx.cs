/*
 * A wizard-step user control that gathers what to back up or delete (configuration, preference or
 * both) and which applications it applies to. The choice of applications is handed to the embedded
 * TargetAppSelectPage. The mode is kept in ViewState through AppListType and decides the localized
 * title and checkbox texts on first load, and the message shown when neither box is checked. The
 * host page sets the mode and device IDs, then calls OnNextButton to read the choices back as a
 * BackupType bit sum plus an application list, with any validation messages shown in the error
 * panel. SetRetriveBackupTarget pushes a saved choice back in, and SaveSelectItem keeps the
 * application choices when the user goes back or cancels.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.WebPage.Resource;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Backup
{
    /// <summary>
    /// バックアップの対象の選択データを保持するコントロールです。
    /// クラス名：DamBackupRetrieveTargetSelectCtrl
    /// </summary>
    public partial class DamBackupRetrieveTargetSelectCtrl : UserControl
    {
        /// <summary>
        /// リソースマネージャー
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager =
            new ResourceManagerAdapter(
                "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource",
                "Cmcp.Dam.Resource");

        /// <summary>
        /// リソースマネージャー
        /// </summary>
        private IL10nResourceManager resourceManager
        {
            // The instance property only exposes the shared static adapter through the
            // IL10nResourceManager interface, so every instance of this control reads its strings
            // from the same resource set.
            get { return m_resourceManager; }
        }

        /// <summary>
        /// AppListType
        /// </summary>
        public AppListType AppListType
        {
            get
            {
                // A missing value, or one of the wrong type, falls back to the enum's zero value.
                // That value matches neither RetrieveBackup nor DeleteSettingValue in the checks below,
                // so the labels keep their markup text and no empty-target message is produced.
                AppListType applistType = (AppListType)0;
                // The type check guards the cast below, so a ViewState entry holding some other
                // type is ignored and does not throw InvalidCastException.
                if (this.ViewState[Constants_BackupRetrieveTargetSelectCtrl.VIEWSTATE_SELECT_APPLICATIONLISTTYPE] != null
                    && this.ViewState[Constants_BackupRetrieveTargetSelectCtrl.VIEWSTATE_SELECT_APPLICATIONLISTTYPE] is AppListType)
                {
                    applistType = (AppListType)this.ViewState[Constants_BackupRetrieveTargetSelectCtrl.VIEWSTATE_SELECT_APPLICATIONLISTTYPE];
                }
                return applistType;
            }

            set
            {
                // Stored in ViewState so the mode survives postbacks. Page_Load reads it only on
                // the first request, while validationCheck reads it again on every Next press.
                this.ViewState[Constants_BackupRetrieveTargetSelectCtrl.VIEWSTATE_SELECT_APPLICATIONLISTTYPE] = value;
            }
        }

        /// <summary>
        /// OnInit
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // Starts tracing for this control type before Page_Load and the other methods write
            // their in and out trace lines.
            SrvcTrace.TraceStart(typeof(DamBackupRetrieveTargetSelectCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Page_Load
        /// 初期表示情報を表示します。
        /// </summary>
        /// <param name="sender">EventArgsクラスのインスタンス</param>
        /// <param name="e">EventArgsクラスのインスタンス</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // Setup runs only on the first request, so a postback does not apply the column
                // list, button type, mode or label texts again.
                if (!IsPostBack)
                {
                    // Only these five columns are passed to the child list as visible. Any other
                    // dt_AppColumn value is left out of VisibleColumnList.
                    List<Constants_ApplicationListCtrl.dt_AppColumn> VisibleColumnList = new List<Constants_ApplicationListCtrl.dt_AppColumn>();
                    VisibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn._AppIcon);
                    VisibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn._AppName);
                    VisibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn._Language);
                    VisibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn._DeviceName);
                    VisibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn._Version);
                    TargetAppSelectPage.VisibleColumnList = VisibleColumnList;
                    TargetAppSelectPage.DisplayButton = Constants_ApplicationListCtrl.DisplayButtonType.ServiceMenu;
                    // The mode is copied to the child list only here, on first load. AppListType
                    // therefore has to be set before the first Page_Load, and a later change does
                    // not reach TargetAppSelectPage.
                    TargetAppSelectPage.AppListType = this.AppListType;
                    // Runs after the child list is configured and only changes this control's own
                    // title and checkbox texts.
                    initSetting();
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // A failure during first-load setup is traced and handed to RedirectErrorPage
                // rather than rethrown, unlike the public methods below, which rethrow.
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 初期化設定
        /// </summary>
        private void initSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            // Both modes use the same two checkboxes and only their wording changes. In either
            // mode, the configuration box still means bit 1 and the preference box bit 2.
            if (this.AppListType.Equals(AppListType.RetrieveBackup))
            {
                asp_lblSelectAppTitle.Text = resourceManager.GetL10nString("BackupTargetSelect_asp_lblBackupTargetTitle");
                asp_chkConfiguration.Text = resourceManager.GetL10nString("BackupTargetSelect_asp_chbBackupConfiguration");
                asp_chkPreference.Text = resourceManager.GetL10nString("BackupTargetSelect_asp_chbBackupPreference");
            }
            else if (this.AppListType.Equals(AppListType.DeleteSettingValue))
            {
                asp_lblSelectAppTitle.Text = resourceManager.GetL10nString("BackupTargetSelect_asp_lblDeleteTargetTitle");
                asp_chkConfiguration.Text = resourceManager.GetL10nString("BackupTargetSelect_asp_chbDeleteConfiguration");
                asp_chkPreference.Text = resourceManager.GetL10nString("BackupTargetSelect_asp_chbDeletePreference");
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// バックアップ対象の入力チェック
        /// </summary>
        /// <param name="i_backupTarget">バックアップ対象</param>
        /// <returns>エラーメッセージリスト</returns>
        private List<string> validationCheck(BackupType i_backupTarget)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            // An empty list means the check passed. OnNextButton treats any entry as a validation
            // failure.
            List<string> errMessageList = new List<string>();

            // Only the case where neither checkbox is checked is rejected. Any nonzero
            // combination, 1, 2 or 3, passes this check.
            if (i_backupTarget.Equals(BackupType.None))
            {
                if (this.AppListType.Equals(AppListType.RetrieveBackup))
                {
                    errMessageList.Add(resourceManager.GetL10nString("TaskWizard_SelectedBackupTarget_NoData"));
                }
                else if (this.AppListType.Equals(AppListType.DeleteSettingValue))
                {
                    errMessageList.Add(resourceManager.GetL10nString("TaskWizard_SelectedDeleteTarget_NoData"));
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());

            return errMessageList;
        }

        /// <summary>
        /// ウィザードの「次へ」ボタンが押下された時の処理
        /// </summary>
        /// <param name="o_backupTarget">選択したバックアップ対象の情報</param>
        /// <param name="o_isAllTargetApplication">全てのアプリケーションが対象か</param>
        /// <param name="o_appList">選択したアプリケーション情報</param>
        /// <returns>true:エラー　false:正常</returns>
        public bool OnNextButton(out BackupType o_backupTarget, out bool o_isAllTargetApplication, out List<DataAccess.Model.Application> o_appList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            bool isValidationError = false;
            try
            {
                // The out values start as no target, all applications and an empty list.
                // GetSelectInfo below overwrites the last two, so o_backupTarget is the only one
                // whose final value is built in this method.
                o_backupTarget = BackupType.None;
                o_isAllTargetApplication = true;
                o_appList = new List<DataAccess.Model.Application>();

                if (this.asp_chkConfiguration.Checked)
                {
                    // BackupType is built as a bit sum: configuration adds 1 and preference adds
                    // 2, so both checked gives 3 and neither leaves None. SetRetriveBackupTarget
                    // reads the same bits back with masks 1 and 2, so the two methods must keep
                    // the same weights.
                    o_backupTarget++;
                }
                if (this.asp_chkPreference.Checked)
                {
                    o_backupTarget += 2;
                }

                List<string> errMessageList = new List<string>();
                // The empty list is replaced at once by validationCheck's result. Messages about
                // the checkboxes therefore come first, and those from the application list are
                // appended after them.
                errMessageList = validationCheck(o_backupTarget);

                // Whatever strings GetSelectInfo returns are treated as further error messages,
                // and null or an empty list counts as a passing selection. It is called even when
                // the checkbox check has already failed, so both kinds of message are shown
                // together.
                List<string> appIdList = TargetAppSelectPage.GetSelectInfo(out o_isAllTargetApplication, out o_appList);

                if ((appIdList != null) && appIdList.Count > 0)
                {
                    errMessageList.AddRange(appIdList);
                }

                if (errMessageList.Count > 0)
                {
                    // A true return means validation failed and the messages are now in the error
                    // panel. The out values are filled either way, so the caller must check the
                    // return before using them.
                    isValidationError = true;
                    // dispErrorMessage is reached only with a non-empty list, so this method can
                    // show the error panel but never hides it.
                    this.dispErrorMessage(errMessageList);
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Errors are traced and rethrown to the wizard page, which decides how to report
                // them.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
            // Example: configuration checked alone and no messages from the child list gives
            // o_backupTarget 1 and a return of false. With no boxes checked in RetrieveBackup
            // mode, it gives None and true.
            return isValidationError;
        }

        /// <summary>
        /// 選択情報を表示する
        /// </summary>
        /// <param name="i_backupTarget">バックアップ対象</param>
        /// <param name="i_isAllTargetApplication">アプリケーションの全選択フラグ</param>
        /// <param name="i_appList">選択アプリケーションリスト</param>
        public void SetRetriveBackupTarget(BackupType i_backupTarget, bool i_isAllTargetApplication, List<DataAccess.Model.Application> i_appList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // Only the bits that are set are applied. A checkbox that is already checked is
                // never cleared here, so a restored value of None leaves the current check state
                // as it is.
                if (((int)i_backupTarget & 1) == 1)
                {
                    // Example: a saved value of 3 passes both masks and checks both boxes, while 2
                    // passes only the second mask and checks only the preference box.
                    this.asp_chkConfiguration.Checked = true;
                }
                if (((int)i_backupTarget & 2) == 2)
                {
                    this.asp_chkPreference.Checked = true;
                }
                // The application list and the all-selected flag go straight to the child list.
                // This control keeps no copy of them.
                TargetAppSelectPage.SetSelectApplication(i_appList, i_isAllTargetApplication);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ウィザードの「戻る」ボタンや「キャンセル」ボタンが押下された時の処理
        /// </summary>
        public void SaveSelectItem()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // Only the child list's selection is saved here. The two checkbox states are not
                // part of this call.
                TargetAppSelectPage.SaveSelectItem();
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Wizard前画面で選択されたデバイスのdeviceID一覧を設定する
        /// </summary>
        /// <param name="i_deviceIdList">deviceID一覧</param>
        public void SetSelectDevice(List<long> i_deviceIdList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // The device IDs are passed on unchanged to the child list. This control does not
                // store them itself.
                TargetAppSelectPage.SetSelectDevice(i_deviceIdList);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// エラーメッセージ表示
        /// </summary>
        /// <param name="i_errMessageList">検証エラーの一覧</param>
        private void dispErrorMessage(List<string> i_errMessageList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // A null or empty list hides the panel instead of binding an empty repeater.
                if ((i_errMessageList != null) && (i_errMessageList.Count > 0))
                {
                    // Each message becomes one row of a one-column table, so the repeater shows
                    // one entry per message, in list order.
                    DataTable dtValErrorMessage = new DataTable();
                    dtValErrorMessage.Columns.Add(Constants_BackupRetrieveTargetSelectCtrl.COLUMN_VALIDATION_ERRORMESSAGE);

                    DataTable dt = new DataTable();
                    dt.Columns.Add(new DataColumn(Constants_BackupRetrieveTargetSelectCtrl.COLUMN_VALIDATION_ERRORMESSAGE, typeof(System.String)));

                    foreach (String errMsg in i_errMessageList)
                    {
                        // Null entries are skipped. A list holding only nulls binds an empty table
                        // but still makes the panel visible.
                        if (errMsg != null)
                        {
                            DataRow dr = dtValErrorMessage.NewRow();
                            dr[Constants_BackupRetrieveTargetSelectCtrl.COLUMN_VALIDATION_ERRORMESSAGE] = errMsg;
                            dtValErrorMessage.Rows.Add(dr);
                        }
                    }
                    asp_lptValBackupAppSelectSummary.DataSource = dtValErrorMessage;
                    asp_lptValBackupAppSelectSummary.DataBind();
                    // The panel is shown only after binding. It stays visible until
                    // VisibleErrorPanel(false) or a call with an empty list hides it.
                    asp_pnlValBackupAppSelect.Visible = true;
                }
                else
                {
                    asp_pnlValBackupAppSelect.Visible = false;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// エラーメッセージの表表示調整
        /// </summary>
        /// <param name="i_bool">エラーメッセージの表示調整</param>
        public void VisibleErrorPanel(bool i_bool)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // OnNextButton only ever shows the panel, so hiding it again falls to this method,
                // called by the host page.
                asp_pnlValBackupAppSelect.Visible = i_bool;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ErrorPageにリダイレクトします。
        /// </summary>
        /// <param name="i_message">表示メッセージ</param>
        /// <param name="i_isWriteSystemLog">trueの場合、システムログにも書きこみます。</param>
        /// <param name="i_ex">書きこむExceptionオブジェクト</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            // If the hosting page does not implement IPageChange, nothing happens: there is no
            // redirect, and the exception passed in from Page_Load goes no further than the trace.
            if (this.Page is IPageChange)
            {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
        }
    }
}
