/*
 * Shows a read-only summary of a task's settings and, when the user confirms, saves the task. The
 * summary covers the name, comment, schedule, mail recipients, target counts and options that
 * depend on the task type. On the first load, Page_Load fills the fixed labels and resets the
 * schedule and application-list controls. On every load it puts the schedule and mail-address
 * controls into confirm display. Callers pass a TaskData to SetDisplayItem to fill the
 * type-specific panels, and pass one to From_PageMove to register the task through ScheduleSet1
 * and store its detail data, mail list and device authentication. From_PageMove can also start the
 * task at once, and VisibleErrorPanel toggles the error summary that From_PageMove fills.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.WebPage.Component.AddressInput;
using Selnevel.ManagementConsole.WebPage.Component.AddressInput.Library;
using Selnevel.ManagementConsole.Framework.UI.ScheduleSet;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Framework.WebService.TaskService;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TaskSettingPages
{
    /// <summary>
    /// 작업 설정 화면(Confirm) 컨트롤
    /// </summary>
    public class DamTaskConfirmPage : System.Web.UI.UserControl
    {
        #region コントロール

        /// <summary>
        /// Error summary list; From_PageMove binds it to a one-column DataTable holding a single
        /// localized message when the task is already executing.
        /// </summary>
        protected Repeater asp_lptValTaskConfirmSummary;
        /// <summary>
        /// Container for the error summary; From_PageMove shows it on the executing-task error, and
        /// VisibleErrorPanel lets callers switch it on or off.
        /// </summary>
        protected Panel asp_pnlValTaskConfirm;
        protected Label asp_lblTaskConfirmTitle;
        protected Label asp_lblTableName;
        protected Label asp_lblTaskNameHeader;
        protected Label asp_lblTaskName;
        protected Label asp_lblTaskCommentHeader;
        protected Label asp_lblTaskComment;
        protected Label asp_lblNewTaskHeader;
        protected Label asp_lblNewTask;
        /// <summary>
        /// Row for the "register as new task" answer; SetDisplayItem hides it for every state
        /// except COPY and EXECUTE.
        /// </summary>
        protected HtmlTableRow tr_NewTask;
        protected HtmlTable asp_tblTaskConfirmTable;
        protected Label asp_lblSceduleConfirmTitle;
        /// <summary>
        /// Schedule control with two roles here: it displays the schedule in Confirm mode and
        /// writes the registered task row (SaveInfoDb / UpdateInfoDb) that yields the task ID.
        /// </summary>
        protected ScheduleSet ScheduleSet1;
        protected Label asp_lblStartOnInstall;
        protected Label asp_lblStartOnInstallTitle;
        protected Label asp_lblStartOnInstallValue;
        /// <summary>
        /// Made visible only when the task type is InstallApp.
        /// </summary>
        protected Panel asp_pnlStartOnInstall;
        protected Label asp_lblVersionCheck;
        protected Label asp_lblVersionCheckTitle;
        protected Label asp_lblVersionCheckValue;
        /// <summary>
        /// Made visible only when BackupLogic.LEAExistStatus() is true and the task is a
        /// RetrieveBackup or DistributeSetting task.
        /// </summary>
        protected Panel asp_pnlVersionCheck;
        protected Label asp_lblAddressInputTitle;
        /// <summary>
        /// Mail notification control; From_PageMove copies its notify flag, language and address
        /// list into the task before saving, then calls EntryMailList.
        /// </summary>
        protected AddressInput AddressInput1;
        protected Label asp_lblTargetDevice;
        protected Label asp_lblDeviceGroupHeader;
        protected Label asp_lblDeviceGroupCount;
        /// <summary>
        /// SetDisplayItem only ever turns this row on, when DeviceGroupVisible is set; it never
        /// hides it.
        /// </summary>
        protected HtmlTableRow asp_trDeviceGroupCount;
        protected Label asp_lblDeviceHeader;
        protected Label asp_lblDeviceCount;
        /// <summary>
        /// Like the group row, this row is only switched on, when DeviceVisible is set.
        /// </summary>
        protected HtmlTableRow asp_trDeviceCount;
        protected Panel asp_pnlTargetDevice;
        protected Label asp_lblGetBackupTypeTitle;
        protected Label asp_lblGetBackupTypeHeader;
        protected Label asp_lblGetBackupTypeValue;
        protected Label asp_lblGetBackupAppTypeHeader;
        protected Label asp_lblGetBackupAppType;
        protected Label asp_lblGetBackupAppCountHeader;
        protected Label asp_lblGetBackupAppCount;
        protected HtmlTableRow asp_trGetBackupAppCount;
        protected Panel asp_pnlGetBackupType;
        protected Label asp_lblDistributeTargetTitle;
        protected Label asp_lblDistributeTargetHeader;
        protected Label asp_lblDistributeTargetValue;
        protected Label asp_lblDistributeSettingDataHeader;
        protected Label asp_lblDistributeSettingDataValue;
        protected Label asp_lblDistributeAppTypeHeader;
        protected Label asp_lblDistributeAppTypeValue;
        /// <summary>
        /// Application list shown for distribution tasks that target selected applications;
        /// initialDistAppList configures it and setDistAppInfo fills it.
        /// </summary>
        protected DamBackupApplicationListCtrl BackupApplicationList;
        /// <summary>
        /// Wrapper for the distribution application list, hidden when all applications are
        /// targeted.
        /// </summary>
        protected HtmlGenericControl asp_divDistAppList;
        protected Panel asp_pnlDistributeTarget;
        protected Label asp_lblDeleteSettingDataTitle;
        protected Label asp_lblDeleteBackupTypeHeader;
        protected Label asp_lblDeleteBackupTypeValue;
        protected Label asp_lblDeleteSelectAppTypeHeader;
        protected Label asp_lblDeleteSelectAppType;
        protected Label asp_lblDeleteSelectAppCountHeader;
        protected Label asp_lblDeleteSelectAppCount;
        protected HtmlTableRow asp_trDeleteSelectAppCount;
        protected Panel asp_pnlDeleteSettingData;
        protected Label asp_lblTargetAppli;
        protected Label asp_lblAppliHeader;
        protected Label asp_lblAppliCount;
        /// <summary>
        /// Shown when ApplicationVisible is set, with the same ApplicationCount that the delete and
        /// backup sections use.
        /// </summary>
        protected Panel asp_pnlSelectAppli;

        #endregion

        /// <summary>
        /// Profile 정보 취득
        /// </summary>
        protected new DefaultProfile Profile
        {
            get
            {
                // Hides the base Profile with a typed view; the explicit cast throws
                // InvalidCastException if the context profile is not a DefaultProfile.
                return (DefaultProfile)Context.Profile;
            }
        }

        /// <summary>
        /// ApplicationInstance 정보 취득
        /// </summary>
        protected new HttpApplication ApplicationInstance
        {
            get
            {
                // Hides the base member and returns the application instance of the current
                // HttpContext.
                return Context.ApplicationInstance;
            }
        }

        #region フィールド

        #region リソース管理

        /// <summary>
        /// リソース管理
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager
            = new ResourceManagerAdapter(
                "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource",
                "Cmcp.Dam.Resource");

        /// <summary>
        /// リソース
        /// </summary>
        private IL10nResourceManager resourceManager
        {
            // Returns the single static adapter, which is built once for the type and shared by
            // every instance and request of this control.
            get { return m_resourceManager; }
        }

        /// <summary>
        /// リソース初期化
        /// </summary>
        private void initializeResource()
        {
            // 作業情報
            asp_lblTaskConfirmTitle.Text = resourceManager.GetL10nString("TaskConfirm_asp_lblTaskConfirmTitle");
            // Page_Load runs this only on the first, non-postback load; the labels filled here are
            // the fixed captions, while the values are set by SetDisplayItem.
            asp_lblTableName.Text = resourceManager.GetL10nString("TaskConfirm_asp_lblTaskSetting");
            asp_lblTaskNameHeader.Text = resourceManager.GetL10nString("TaskConfirm_asp_lblTaskName");
            asp_lblTaskCommentHeader.Text = resourceManager.GetL10nString("TaskConfirm_asp_lblTaskComment");
            // The row this header belongs to may be hidden again by SetDisplayItem, depending on
            // the task state.
            asp_lblNewTaskHeader.Text = resourceManager.GetL10nString("TaskConfirm_asp_lblNewTask");

            // スケジュール設定
            asp_lblSceduleConfirmTitle.Text = resourceManager.GetL10nString("TaskConfirm_asp_lblSceduleSettingTitle");

            // メール送信先設定
            asp_lblAddressInputTitle.Text = resourceManager.GetL10nString("TaskConfirm_asp_lblAddressInputTitle");

            // インストール時に実行
            asp_lblStartOnInstall.Text = resourceManager.GetL10nString("TaskConfirm_asp_lblStartOnInstall");

            // インストール時に実行 タイトル
            asp_lblStartOnInstallTitle.Text = resourceManager.GetL10nString("TaskConfirm_asp_lblStartOnInstallTitle");

            // ターゲットアプリ
            asp_lblTargetAppli.Text = resourceManager.GetL10nString("TaskConfirmPage_asp_lblTargetAppli");

            // アプリケーション
            asp_lblAppliHeader.Text = resourceManager.GetL10nString("TaskConfirmPage_asp_lblSelectAppli");

            // 対象デバイス情報
            asp_lblTargetDevice.Text = resourceManager.GetL10nString("TaskConfirm_asp_lblTargetDevice");

            // デバイスの個数
            asp_lblDeviceHeader.Text = resourceManager.GetL10nString("TaskConfirmPage_asp_lblSelectDevice");

            // グループ数
            asp_lblDeviceGroupHeader.Text = resourceManager.GetL10nString("TaskConfirmPage_asp_lblSelectDeviceGroup");
        }
        /// <summary>
        /// アプリ一覧コントロールを初期化
        /// </summary>
        private void initialDistAppList()
        {
            // 選択IDListを作成
            BackupApplicationList.ConfAppIDList = new List<string>();
            // Both selection lists start out empty here; setDistAppInfo later replaces them with
            // the task's own lists for distribution tasks that target selected applications.
            BackupApplicationList.PrefAppIDList = new List<string>();

            // 表示項目を指定
            List<Constants_BackupApplicationListCtrl.dt_AppColumn> WkList = new List<Constants_BackupApplicationListCtrl.dt_AppColumn>();
            // Column order in this list is AppName, Version, PublisherName.
            WkList.Add(Constants_BackupApplicationListCtrl.dt_AppColumn.AppName);
            WkList.Add(Constants_BackupApplicationListCtrl.dt_AppColumn.Version);
            WkList.Add(Constants_BackupApplicationListCtrl.dt_AppColumn.PublisherName);
            // Only the listed columns are shown by the application list control.
            BackupApplicationList.VisibleColumnList = WkList;

            // 表示モードを呼び出し表示
            BackupApplicationList.PageDispType = BackupAppListDisplayType.AddDistribution;

            // セッションキー
            BackupApplicationList.m_sessionkey = Constants_BackupApplicationListCtrl.PAGE_SESSION_KEY_TEMP;
        }
        #endregion

        #endregion

        #region 内部メソッド

        /// <summary>
        /// Page_Load前の積込しデータ保存処理
        /// </summary>
        /// <returns>保存エラーフラグ</returns>
        public bool From_PageMove(TaskData i_taskData)
        {
            // Every public and private method here brackets its work with TraceInString /
            // TraceOutString, the latter in finally so it is written even when an exception
            // escapes.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // Return convention: true means the task was not registered (error shown or no task
            // ID), false means success or nothing to do.
            bool blnReturn = false;

            try
            {
                // 情報が存在しないならば終了
                if (i_taskData == null || i_taskData.TaskInfo == null)
                {
                    // With no TaskData or TaskInfo nothing is saved, yet false is returned, so the
                    // caller sees no error.
                    return blnReturn;
                }

                // The page's function name becomes part of every newly created RegisteredTaskInfo
                // below.
                String strFuncName = DamUIUtility.GetFuncName(Page);
                TaskLogic taskLogic = new TaskLogic();

                // 作業情報
                RegisteredTaskInfo wkRegTaskInfo = null;
                // EXECUTE state means an existing registered task is being edited; every other
                // state (for example COPY or create) registers a new one.
                if (i_taskData.State.Equals(TaskData.TASK_STATE.TASK_STATE_EXECUTE))
                {
                    // An edit is refused while the task is running; that branch shows the error
                    // and sets blnReturn, which also skips all later saving.
                    if (!taskLogic.CheckIsExecutingTask(i_taskData.TaskInfo.TaskID))
                    {
                        #region 編集処理
                        RegisteredTask regTask = new RegisteredTask();
                        // Get may return null when the registered task no longer exists; the else
                        // branch then registers a fresh task instead.
                        wkRegTaskInfo = regTask.Get(i_taskData.TaskInfo.TaskID);
                        if (wkRegTaskInfo != null)
                        {
                            // 名前設定
                            wkRegTaskInfo.TaskName = i_taskData.TaskName;

                            // ユーザIDを設定
                            wkRegTaskInfo.UserId = i_taskData.TaskInfo.UserID;

                            // コメント設定
                            wkRegTaskInfo.Comment = i_taskData.TaskComment;

                            // 作業情報保存
                            try
                            {
                                // Any exception from the update falls back to inserting a new row,
                                // so the task ID in TaskData is replaced by the new one.
                                ScheduleSet1.UpdateInfoDb(wkRegTaskInfo);
                            }
                            catch (Exception)
                            {
                                // 失敗時は新規保存する
                                i_taskData.TaskInfo.TaskID = ScheduleSet1.SaveInfoDb(wkRegTaskInfo);
                                // Switching the state to CREATE matters later: if SetTaskData then
                                // fails, the cleanup deletes only tasks whose state is not
                                // EXECUTE, so this new row is deleted.
                                i_taskData.State = TaskData.TASK_STATE.TASK_STATE_CREATE;
                            }
                        }
                        else
                        {
                            // 失敗時は新規保存する
                            wkRegTaskInfo = new RegisteredTaskInfo(strFuncName, i_taskData.TaskName);
                            wkRegTaskInfo.Comment = i_taskData.TaskComment;
                            wkRegTaskInfo.UserId = i_taskData.TaskInfo.UserID;
                            // Same fallback as above: a new registered task is saved and its ID
                            // overwrites the old task ID in TaskData.
                            i_taskData.TaskInfo.TaskID = ScheduleSet1.SaveInfoDb(wkRegTaskInfo);
                            // The state change marks the row as newly created, so a later
                            // SetTaskData failure deletes it.
                            i_taskData.State = TaskData.TASK_STATE.TASK_STATE_CREATE;
                        }
                        #endregion
                    }
                    else
                    {
                        #region エラー処理

                        // エラー表示
                        DataTable dtTable = new DataTable();
                        // The column name must match what the repeater template binds to, since
                        // the repeater reads each row by this column.
                        dtTable.Columns.Add(new DataColumn(Constants_TaskConfirmPage.asp_dtErrorColumn, typeof(string)));

                        DataRow dtRow = dtTable.NewRow();
                        dtRow[Constants_TaskConfirmPage.asp_dtErrorColumn] = resourceManager.GetL10nString("TaskConfirm_ExecutingTask_Error");
                        dtTable.Rows.Add(dtRow);

                        // The single-row table becomes the repeater's data, so exactly one error
                        // line is rendered.
                        asp_lptValTaskConfirmSummary.DataSource = dtTable;
                        asp_lptValTaskConfirmSummary.DataBind();
                        // The panel stays visible until a caller hides it with
                        // VisibleErrorPanel(false).
                        asp_pnlValTaskConfirm.Visible = true;

                        // Marks failure so the save block below is skipped; the final else would
                        // also set it because blnReturn is already true.
                        blnReturn = true;

                        #endregion
                    }
                }
                else
                {
                    #region 新規処理
                    // 作業情報
                    wkRegTaskInfo = new RegisteredTaskInfo(strFuncName, i_taskData.TaskName);
                    // A new task always gets a new row; with the COPY state the source task's row
                    // is left untouched.
                    wkRegTaskInfo.Comment = i_taskData.TaskComment;
                    // The user ID comes from TaskInfo, so TaskInfo must be filled by the caller
                    // before this call.
                    wkRegTaskInfo.UserId = i_taskData.TaskInfo.UserID;
                    // 作業登録
                    i_taskData.TaskInfo.TaskID = ScheduleSet1.SaveInfoDb(wkRegTaskInfo);
                    #endregion
                }

                // 確定処理が可能ならば登録する
                if (!(i_taskData.TaskInfo.TaskID.Equals(Constants_Common.INT_ZERO))
                    && !blnReturn)
                {
                    // AddressInput情報取得
                    AddressInputInfo addressInfo = AddressInput1.GetInfo();
                    // 通知を行うかどうか
                    i_taskData.TaskInfo.NotificationFlg = addressInfo.IsNotify;
                    // 通知時の言語設定
                    i_taskData.TaskInfo.Language = addressInfo.SelectLanguage;
                    // 通知先の設定
                    i_taskData.TaskInfo.MailAddressList = addressInfo.MailAddressList;

                    // At this point the registered task already exists in the schedule database.
                    // If saving the detailed task data fails, a newly registered task is deleted
                    // again so that no half-made task is left behind, and then the exception is rethrown.
                    try
                    {
                        // 作業情報保存
                        taskLogic.SetTaskData(i_taskData);
                    }
                    catch (SrvcDataBaseException dbex)
                    {
                        // Logged here and again by the outer SrvcDataBaseException handler after
                        // the rethrow, so one failure produces two error entries.
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(dbex));

                        // 作業情報保存に失敗した場合は登録した作業を削除する
                        if (!i_taskData.State.Equals(TaskData.TASK_STATE.TASK_STATE_EXECUTE))
                        {
                            // Trace: state CREATE after a failed update gives ID X and state
                            // CREATE, and a SetTaskData failure deletes X; a successful update
                            // keeps EXECUTE, so the existing task is kept.
                            RegisteredTask regTask = new RegisteredTask();
                            regTask.Delete(i_taskData.TaskInfo.TaskID);
                        }

                        // The rethrow preserves the original stack; the mail list, authentication
                        // and immediate start steps are not reached.
                        throw;
                    }
                    // メール送信先を登録
                    AddressInput1.EntryMailList();

                    #region 認証情報を保存する
                    // Device authentication is saved after the task data, and its failure does not
                    // fail the registration.
                    DeviceLogic logic = new DeviceLogic();
                    List<DeviceAuthentication> authList = i_taskData.DeviceAuthInfoList;

                    // An empty list skips the call entirely.
                    if (authList.Count > 0)
                    {
                        try
                        {
                            // 認証情報更新
                            logic.SetAuthInfo(authList);
                        }
                        catch
                        {
                            // Authentication errors are only written at Debug level and then
                            // ignored, so From_PageMove still returns false and may start the
                            // task.
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "Authentication Save Failed");
                        }
                    }
                    #endregion

                    // 登録後、即開始が選択されたかチェック
                    if (ScheduleSet1.IsImmidiateTask())
                    {
                        //タスク管理サービスを呼び出す。
                        TaskServiceProxy proxy = new TaskServiceProxy();
                        // Runs only when the schedule control reports an immediate start, after
                        // all saving above has succeeded; it uses the task ID produced by this
                        // call.
                        proxy.Execute(i_taskData.TaskInfo.TaskID);
                    }
                }
                else
                {
                    // ScheduleDBより作業情報を取得することができないため失敗を返す
                    blnReturn = true;
                }
            }
            catch (SrvcDataBaseException dbex)
            {
                // ロジック層より投げられた場合はここに記載
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(dbex));
                // Database exceptions come first because catch clauses are tried in order and the
                // general Exception clause would otherwise take them.
                throw;
            }
            catch (Exception ex)
            {
                // ロジック層より投げられたものでないのならば
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Other exceptions are logged with ErrorString instead of SrvcErrorString and
                // rethrown unchanged.
                throw;
            }
            finally
            {
                // Written on both normal return and exception.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }

            // Reached only when no exception escaped; true signals the executing-task error or a
            // task ID equal to Constants_Common.INT_ZERO.
            return blnReturn;
        }
        #endregion

        #region イベントハンドラ

        /// <summary>
        /// OnInitイベント処理
        /// </summary>
        /// <param name="e">イベントデータ</param>
        protected override void OnInit(EventArgs e)
        {
            // Starts tracing for this control type using the configured information XML file,
            // before any Load handler writes trace lines.
            SrvcTrace.TraceStart(typeof(DamTaskConfirmPage),
                                 InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Loadイベント処理(新規描画)
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Entry trace for the load; the matching exit line is written only if the body does
            // not throw, since there is no finally here.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // First load only: captions, a cleared schedule state and the empty application-list
            // setup are not repeated on postbacks.
            if (!IsPostBack)
            {
                // リソース初期化
                initializeResource();
                
                // スケジュール情報クリア
                ScheduleSet1.CreateInfo();

                // アプリ情報
                initialDistAppList();
            }

            // スケジュール情報読み込み
            ScheduleSet1.LoadInfo(ScheduleSet.DisplayType.Confirm);

            // AddressInput初期設定
            AddressInput1.BaseVersion = AddressInput.VersionType.VERSION_300;
            // 表示方法を設定
            AddressInput1.SetDisplayType(AddressInput.DisplayType.Confirm);

            // Written only on normal completion.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 確認画面の表示項目を設定
        /// </summary>
        public void SetDisplayItem(TaskData i_taskData)
        {
            // Entry trace for display setup.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                #region 表示項目設定
                // A null TaskData leaves every label and panel as it is, with no error.
                if (i_taskData != null)
                {
                    // Name and comment are user text, so they are HTML-encoded before being placed
                    // in the labels; counts below are numbers and are not encoded.
                    asp_lblTaskName.Text = DamUIUtility.HtmlEncode(i_taskData.TaskName);
                    asp_lblTaskComment.Text = DamUIUtility.HtmlEncode(i_taskData.TaskComment);

                    // COPY shows the "new task" answer and EXECUTE shows the "not new" answer; any
                    // other state hides the row instead of showing text.
                    if (i_taskData.State.Equals(TaskData.TASK_STATE.TASK_STATE_COPY))
                    {
                        asp_lblNewTask.Text = resourceManager.GetL10nString("TaskConfirm_NewTaskOk");
                    }
                    else if (i_taskData.State.Equals(TaskData.TASK_STATE.TASK_STATE_EXECUTE))
                    {
                        asp_lblNewTask.Text = resourceManager.GetL10nString("TaskConfirm_NewTaskOff");
                    }
                    else
                    {
                        // Hiding the row removes both the header filled in initializeResource and
                        // the value.
                        tr_NewTask.Visible = false;
                    }

                    // タスク情報
                    if (i_taskData.TaskInfo != null)
                    {
                        // TaskInfo.Type selects at most one type-specific panel; types other than
                        // these four show none of them.
                        if (i_taskData.TaskInfo.Type.Equals(TaskType.InstallApp))
                        {
                            // インストールタスク
                            asp_pnlStartOnInstall.Visible = true;

                            // Expects an InstallApp task to be an InstallTask instance; otherwise
                            // the cast throws and the error is logged and rethrown.
                            if (((InstallTask)i_taskData.TaskInfo).StartOnInstall)
                            {
                                asp_lblStartOnInstallValue.Text = resourceManager.GetL10nString("TaskConfirm_StartOnInstall_On");
                            }
                            else
                            {
                                asp_lblStartOnInstallValue.Text = resourceManager.GetL10nString("TaskConfirm_StartOnInstall_Off");
                            }
                        }
                        else if (i_taskData.TaskInfo.Type.Equals(TaskType.DeleteSetting))
                        {
                            #region D-Conf削除タスク
                            // Delete-setting section: first the backup type, then whether all
                            // applications or a selected number are targeted.
                            asp_pnlDeleteSettingData.Visible = true;
                            asp_lblDeleteSettingDataTitle.Text = resourceManager.GetL10nString("TaskConfirmPage_asp_lblDelSettingTypeTitle");

                            asp_lblDeleteBackupTypeHeader.Text = resourceManager.GetL10nString("TaskConfirmPage_asp_lblDelSettingBackupTypeHeader");

                            // ターゲット種別を取得
                            string strType = string.Empty;
                            // NONE, or a value other than ALL, CONFIG or PREF, leaves the type
                            // label empty.
                            if (!i_taskData.TaskComfirmDisplayInfo.DelBackupTargetType.Equals(
                                TaskConfirmDisplayData.ViewBackupType.NONE))
                            {
                                if (i_taskData.TaskComfirmDisplayInfo.DelBackupTargetType.Equals(
                                    TaskConfirmDisplayData.ViewBackupType.ALL))
                                {
                                    strType = resourceManager.GetL10nString(
                                        "TaskConfirmPage_asp_lblDelSettingType_All");
                                }
                                else if (i_taskData.TaskComfirmDisplayInfo.DelBackupTargetType.Equals(
                                    TaskConfirmDisplayData.ViewBackupType.CONFIG))
                                {
                                    strType = resourceManager.GetL10nString(
                                        "TaskConfirmPage_asp_lblDelSettingType_Configuration");
                                }
                                else if (i_taskData.TaskComfirmDisplayInfo.DelBackupTargetType.Equals(
                                    TaskConfirmDisplayData.ViewBackupType.PREF))
                                {
                                    strType = resourceManager.GetL10nString(
                                        "TaskConfirmPage_asp_lblDelSettingType_Preference");
                                }
                            }
                            // Example: DelBackupTargetType CONFIG shows the Configuration string;
                            // NONE shows an empty label.
                            asp_lblDeleteBackupTypeValue.Text = strType;

                            asp_lblDeleteSelectAppTypeHeader.Text = resourceManager.GetL10nString(
                                "TaskConfirmPage_asp_lblDelSettingAppTarget");

                            // ターゲットアプリを取得
                            string strAppTarget = resourceManager.GetL10nString(
                                "TaskConfirmPage_asp_lblDelSettingAppTarget_AllApplication");
                            string strSelectAppTarget = resourceManager.GetL10nString(
                                "TaskConfirmPage_asp_lblDelSettingAppTarget_SelectApplication");

                            // Targeting all applications hides the count row; otherwise the row
                            // shows ApplicationCount.
                            if (i_taskData.TaskComfirmDisplayInfo.DeleteAppTargetAll)
                            {
                                asp_lblDeleteSelectAppType.Text = strAppTarget;
                                asp_trDeleteSelectAppCount.Visible = false;
                            }
                            else
                            {
                                asp_lblDeleteSelectAppType.Text = strSelectAppTarget;
                                asp_trDeleteSelectAppCount.Visible = true;
                                asp_lblDeleteSelectAppCountHeader.Text = resourceManager.GetL10nString(
                                    "TaskConfirmPage_asp_lblDelSettingApplicationTargetCount");
                                // The same ApplicationCount feeds the backup count and the
                                // selected-application panel.
                                asp_lblDeleteSelectAppCount.Text = i_taskData.TaskComfirmDisplayInfo.ApplicationCount.ToString();
                            }
                            #endregion
                        }
                        else if (i_taskData.TaskInfo.Type.Equals(TaskType.RetrieveBackup))
                        {
                            #region D-Confバックアップタスク
                            // Backup-retrieval section, built the same way as the delete section
                            // but from the GetBackup fields and its own resource keys.
                            asp_pnlGetBackupType.Visible = true;
                            asp_lblGetBackupTypeTitle.Text = resourceManager.GetL10nString("TaskConfirmPage_asp_lblGetBackupTypeTitle");

                            asp_lblGetBackupTypeHeader.Text = resourceManager.GetL10nString("TaskConfirmPage_asp_lblGetBackupBackupTypeHeader");

                            // ターゲット種別を取得
                            string strType = string.Empty;
                            // As above, NONE or an unmatched value leaves the backup type label
                            // empty.
                            if (!i_taskData.TaskComfirmDisplayInfo.GetBackupTargetType.Equals(
                                TaskConfirmDisplayData.ViewBackupType.NONE))
                            {
                                if (i_taskData.TaskComfirmDisplayInfo.GetBackupTargetType.Equals(
                                    TaskConfirmDisplayData.ViewBackupType.ALL))
                                {
                                    strType = resourceManager.GetL10nString("TaskConfirmPage_asp_lblBackupType_ALL");
                                }
                                else if (i_taskData.TaskComfirmDisplayInfo.GetBackupTargetType.Equals(
                                    TaskConfirmDisplayData.ViewBackupType.CONFIG))
                                {
                                    strType = resourceManager.GetL10nString("TaskConfirmPage_asp_lblBackupType_Configuration");
                                }
                                else if (i_taskData.TaskComfirmDisplayInfo.GetBackupTargetType.Equals(
                                    TaskConfirmDisplayData.ViewBackupType.PREF))
                                {
                                    strType = resourceManager.GetL10nString("TaskConfirmPage_asp_lblBackupType_Preference");
                                }
                            }
                            asp_lblGetBackupTypeValue.Text = strType;

                            asp_lblGetBackupAppTypeHeader.Text = resourceManager.GetL10nString(
                                "TaskConfirmPage_asp_lblGetBackupAppTarget");

                            // All applications hides the count row; selected applications shows it
                            // with ApplicationCount.
                            if (i_taskData.TaskComfirmDisplayInfo.GetBackupAppTargetAll)
                            {
                                asp_lblGetBackupAppType.Text = resourceManager.GetL10nString(
                                    "TaskConfirmPage_asp_lblGetBackupAppTarget_AllApplication");
                                asp_trGetBackupAppCount.Visible = false;
                            }
                            else
                            {
                                asp_lblGetBackupAppType.Text = resourceManager.GetL10nString(
                                    "TaskConfirmPage_asp_lblGetBackupAppTarget_SelectApplication");
                                asp_trGetBackupAppCount.Visible = true;
                                asp_lblGetBackupAppCountHeader.Text = resourceManager.GetL10nString(
                                    "TaskConfirmPage_asp_lblGetBackupApplicationTargetCount");
                                // The count is rendered with default ToString, with no separators.
                                asp_lblGetBackupAppCount.Text = i_taskData.TaskComfirmDisplayInfo.ApplicationCount.ToString();
                            }
                            #endregion
                        }
                        else if (i_taskData.TaskInfo.Type.Equals(TaskType.DistributeSetting))
                        {
                            #region 設定データ配信タスク
                            // Distribution section: setting type, the encoded backup name, and
                            // either "all applications" or a selected list.
                            asp_pnlDistributeTarget.Visible = true;
                            asp_lblDistributeTargetTitle.Text = resourceManager.GetL10nString("TaskConfirmPage_asp_lblDistSettingTypeTitle");

                            asp_lblDistributeTargetHeader.Text = resourceManager.GetL10nString("TaskConfirmPage_asp_lblDistSettingBackupTypeHeader");

                            // ターゲット種別を取得
                            string strType = string.Empty;
                            // Same mapping of ALL, CONFIG and PREF to text, with an empty label
                            // for NONE or any other value.
                            if (!i_taskData.TaskComfirmDisplayInfo.DistributeSettingTarget.Equals(
                                TaskConfirmDisplayData.ViewBackupType.NONE))
                            {
                                if (i_taskData.TaskComfirmDisplayInfo.DistributeSettingTarget.Equals(
                                    TaskConfirmDisplayData.ViewBackupType.ALL))
                                {
                                    strType = resourceManager.GetL10nString(
                                        "TaskConfirmPage_asp_lblDisSettingType_All");
                                }
                                else if (i_taskData.TaskComfirmDisplayInfo.DistributeSettingTarget.Equals(
                                    TaskConfirmDisplayData.ViewBackupType.CONFIG))
                                {
                                    strType = resourceManager.GetL10nString(
                                        "TaskConfirmPage_asp_lblDisSettingType_Configuration");
                                }
                                else if (i_taskData.TaskComfirmDisplayInfo.DistributeSettingTarget.Equals(
                                    TaskConfirmDisplayData.ViewBackupType.PREF))
                                {
                                    strType = resourceManager.GetL10nString(
                                        "TaskConfirmPage_asp_lblDisSettingType_Preference");
                                }
                            }
                            asp_lblDistributeTargetValue.Text = strType;

                            asp_lblDistributeSettingDataHeader.Text = resourceManager.GetL10nString("TaskConfirmPage_asp_lblDistSettingBackupNameHeader");
                            // The backup name is HTML-encoded like the task name, since it is
                            // shown as label text.
                            asp_lblDistributeSettingDataValue.Text = DamUIUtility.HtmlEncode(i_taskData.TaskComfirmDisplayInfo.BackupName);

                            asp_lblDistributeAppTypeHeader.Text = resourceManager.GetL10nString("TaskConfirmPage_asp_lblDistributeAppTypeHeader");
                            // All applications hides the list wrapper; selected applications fills
                            // the list via setDistAppInfo.
                            if (i_taskData.TaskComfirmDisplayInfo.DistributeAppTargetAll)
                            {
                                asp_lblDistributeAppTypeValue.Text = resourceManager.GetL10nString("TaskConfirmPage_asp_lblDistributeAllApp");

                                // 配信アプリのリストは非表示
                                asp_divDistAppList.Visible = false;
                            }
                            else
                            {
                                asp_lblDistributeAppTypeValue.Text = resourceManager.GetL10nString("TaskConfirmPage_asp_lblDistributeSelectApp");

                                // 配信アプリのリストを表示
                                asp_divDistAppList.Visible = true;

                                // The two ID lists mark which applications are selected for each
                                // setting kind, and DispAppInfoList supplies the rows to display.
                                setDistAppInfo(i_taskData.TaskComfirmDisplayInfo.DistConfAppIDList,
                                               i_taskData.TaskComfirmDisplayInfo.DistPrefAppIDList,
                                               i_taskData.TaskComfirmDisplayInfo.DispAppInfoList);
                            }
                            #endregion
                        }

                        // L Configurator がインストールされているか 各ページの有効化，無効化 
                        if (BackupLogic.LEAExistStatus())
                        {
                            // The version-check panel is built only for backup retrieval and
                            // distribution, and only when LEAExistStatus reports true.
                            if (i_taskData.TaskInfo.Type.Equals(TaskType.RetrieveBackup))
                            {
                                asp_pnlVersionCheck.Visible = true;

                                asp_lblVersionCheck.Text = resourceManager.GetL10nString("TaskConfirm_asp_lblGetBackupCheckVersionTitle");

                                asp_lblVersionCheckTitle.Text = resourceManager.GetL10nString("TaskConfirm_asp_lblGetBackupCheckVersionHeader");

                                // Expects a RetrieveBackup task to be a BackupTask; a different
                                // runtime type makes the cast throw.
                                if (((BackupTask)i_taskData.TaskInfo).CheckVersion)
                                {
                                    asp_lblVersionCheckValue.Text = resourceManager.GetL10nString("TaskConfirm_GetBackupCheckVersion_On");
                                }
                                else
                                {
                                    asp_lblVersionCheckValue.Text = resourceManager.GetL10nString("TaskConfirm_GetBackupCheckVersion_Off");
                                }
                            }
                            else if (i_taskData.TaskInfo.Type.Equals(TaskType.DistributeSetting))
                            {
                                // Same version-check panel filled with the distribution resource
                                // keys.
                                asp_pnlVersionCheck.Visible = true;

                                asp_lblVersionCheck.Text = resourceManager.GetL10nString("TaskConfirm_asp_lblDistSettingCheckVersionTitle");

                                asp_lblVersionCheckTitle.Text = resourceManager.GetL10nString("TaskConfirm_asp_lblDistSettingCheckVersionHeader");

                                // Expects a DistributeSetting task to be a
                                // DistributeSettingDataTask instance.
                                if (((DistributeSettingDataTask)i_taskData.TaskInfo).CheckVersion)
                                {
                                    asp_lblVersionCheckValue.Text = resourceManager.GetL10nString("TaskConfirm_DistSettingCheckVersion_On");
                                }
                                else
                                {
                                    asp_lblVersionCheckValue.Text = resourceManager.GetL10nString("TaskConfirm_DistSettingCheckVersion_Off");
                                }
                            }
                        }
                    }

                    // TaskComfirmDisplayInfo is read even when TaskInfo is null, so callers must
                    // supply it whenever TaskData is not null.
                    if (i_taskData.TaskComfirmDisplayInfo.DeviceVisible)
                    {
                        asp_trDeviceCount.Visible = true;
                        asp_lblDeviceCount.Text = i_taskData.TaskComfirmDisplayInfo.DeviceCount.ToString();
                    }
                    // Group count is shown only when DeviceGroupVisible is set, independently of
                    // the device count.
                    if (i_taskData.TaskComfirmDisplayInfo.DeviceGroupVisible)
                    {
                        asp_trDeviceGroupCount.Visible = true;

                        asp_lblDeviceGroupCount.Text = i_taskData.TaskComfirmDisplayInfo.DeviceGroupCount.ToString();
                    }
                    // The panel and count are set together; when the flag is false, the panel's
                    // visibility is left unchanged.
                    if (i_taskData.TaskComfirmDisplayInfo.ApplicationVisible)
                    {
                        asp_pnlSelectAppli.Visible = true;
                        // Example: ApplicationCount 3 shows "3" here and also in whichever delete
                        // or backup count row is visible.
                        asp_lblAppliCount.Text = i_taskData.TaskComfirmDisplayInfo.ApplicationCount.ToString();
                    }
                    
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any failure while filling the display, such as a bad cast, is logged and
                // rethrown to the caller.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 配信アプリ情報を表示
        /// </summary>
        /// <param name="i_confAppIDList">設定 アプリIDリスト</param>
        /// <param name="i_prefAppIDList">環境 アプリIDリスト</param>
        /// <param name="i_dispAppInfoList">表示用 全アプリ情報リスト</param>
        private void setDistAppInfo(List<string> i_confAppIDList,
                                    List<string> i_prefAppIDList,
                                    List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> i_dispAppInfoList)
        {
            // Entry trace for filling the distribution list.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // 各属性を設定する
                BackupApplicationList.ConfAppIDList = i_confAppIDList;
                // These lists replace the empty ones from initialDistAppList; the same list
                // objects are then also passed to SetSelectItem.
                BackupApplicationList.PrefAppIDList = i_prefAppIDList;
                // Supplies the full application rows that the control displays.
                BackupApplicationList.DispAppInfoList = i_dispAppInfoList;

                // チェック情報をセット
                BackupApplicationList.SetSelectItem(i_confAppIDList, i_prefAppIDList);
                // The list heading is set here instead of in initializeResource, so it appears
                // only when the list is shown.
                BackupApplicationList.SetH2Title(resourceManager.GetL10nString("TaskConfirmPage_asp_lblDistributeAppInfoHeader"));
            }
            catch (SrvcDataBaseException dbex)
            {
                // Database errors from the list control are logged with SrvcErrorString and
                // rethrown.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(dbex));
                throw;
            }
            catch (Exception ex)
            {
                // Other errors are logged and rethrown unchanged.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
        #region public処理

        /// <summary>
        /// エラー表示用パネルの表示を切り替えを行う
        /// </summary>
        /// <param name="i_bool">true:表示False:非表示</param>
        public void VisibleErrorPanel(bool i_bool)
        {
            // Entry trace for the visibility toggle.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // true shows and false hides the error summary that From_PageMove fills; the
                // repeater's bound rows are not cleared.
                asp_pnlValTaskConfirm.Visible = i_bool;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                // Exit trace, written in finally.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        #endregion
        #endregion

    }
}
