/*
 * Shows the read-only details of one registered device-application task on an ASP.NET page. OnInit
 * builds the top and bottom operation bars. Page_Load then checks that the plugin is active and
 * licensed, and loads the task only if neither check has shown the error page. On the first
 * request it sets the label texts and the application list control, reads the task by its ID, and
 * InitializeOfTaskInfo passes the task to one type-specific setter, which turns on the matching
 * panels and fills in counts from Instance-layer helpers. A view-state flag and the task ID cached
 * in view state stop postbacks from reading the task again, and RedirectErrorPage sets
 * m_isErrorPageDisplayed so the remaining steps of the same request are skipped.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.WebPage.Resource;
using Instance = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.InformationPages
{
    /// <summary>
    /// 登録済みタスク詳細画面クラスです
    /// </summary>
    public class DamRegisteredTaskDetailPage : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, IPageChange
    {
        #region 画面コントロール
        /// <summary>
        /// Controls declared in the page markup. The set* methods below show or hide these panels
        /// and table rows and write counts and localized texts into the labels. Each task type
        /// touches only the controls of its own group, plus the shared device and application rows.
        /// </summary>
        protected TopOperationBar asp_topOperationBar;
        protected Selnevel.ManagementConsole.WebPage.Component.TaskSettingsComponent.RegisteredTaskSettings asp_RegisteredTaskSettings;
        protected Label asp_lblRegistAddrInput;
        protected Selnevel.ManagementConsole.WebPage.Component.AddressInput.AddressInput asp_addrInputConfirm;
        protected Panel asp_pnlAddressInput;
        protected Label asp_lblStartOnInstall;
        protected Label asp_lblStartOnInstallTitle;
        protected Label asp_lblStartOnInstallValue;
        protected Panel asp_pnlStartOnInstall;
        protected Label asp_lblVersionCheck;
        protected Label asp_lblVersionCheckTitle;
        protected Label asp_lblVersionCheckValue;
        protected Panel asp_pnlVersionCheck;
        protected Label asp_lblTargetDevice;
        protected Label asp_lblSelectDeviceGroup;
        protected Label asp_lblDeviceGroupCount;
        /// <summary>
        /// The group-count row is switched on for start, stop, uninstall, backup retrieval, setting
        /// distribution and setting deletion tasks. It is not switched on for install or
        /// license-update tasks, so their pages show no group count.
        /// </summary>
        protected HtmlTableRow asp_trDeviceGroupCount;
        protected Label asp_lblSelectDevice;
        protected Label asp_lblDeviceCount;
        /// <summary>
        /// Each of the eight type-specific setters switches this device-count row on. The default
        /// branch of InitializeOfTaskInfo hides the whole target-device panel instead.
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
        /// <summary>
        /// setRetrieveBackupTask hides this row when all applications are targeted. Otherwise it
        /// shows the row and writes the selected-application count into asp_lblGetBackupAppCount.
        /// </summary>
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
        /// This list control is configured in two stages. On the first request initialDistAppList
        /// sets its columns, display type, session key and empty ID lists. For a distribute task
        /// that names specific applications, setDistAppInfo later replaces those lists in the same
        /// request.
        /// </summary>
        protected DamBackupApplicationListCtrl BackupApplicationList;
        /// <summary>
        /// setDistSettingDataTask shows this wrapper around the application list only when specific
        /// applications were chosen. It hides the wrapper when the task targets all applications.
        /// </summary>
        protected HtmlGenericControl asp_divAppList;
        protected Panel asp_pnlDistributeTarget;
        protected Label asp_lblDeleteSettingDataTitle;
        protected Label asp_lblDeleteBackupTypeHeader;
        protected Label asp_lblDeleteBackupTypeValue;
        protected Label asp_lblDeleteSelectAppTypeHeader;
        protected Label asp_lblDeleteSelectAppType;
        protected Label asp_lblDeleteSelectAppCountHeader;
        protected Label asp_lblDeleteSelectAppCount;
        /// <summary>
        /// setDeleteSettingDataTask toggles this row the same way as the retrieval count row:
        /// hidden for all applications, shown with the count otherwise.
        /// </summary>
        protected HtmlTableRow asp_trDeleteSelectAppCount;
        protected Panel asp_pnlDeleteSettingData;
        protected Label asp_lblTargetApplication;
        protected Label asp_lblAppliHeader;
        protected Label asp_lblAppliCount;
        /// <summary>
        /// The application panel is switched on for start, stop, uninstall, install and
        /// license-update tasks. Backup retrieval, distribution and deletion show their application
        /// information in their own panels instead.
        /// </summary>
        protected Panel asp_pnlSelectAppli;
        protected BottomOperationBar asp_bottomOperationBar;
        #endregion

        /// <summary>リソース取得用のインスタンス</summary>
        private static L10nAssist.ResourceManagerAdapter m_resourceManager = new L10nAssist.ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        /// <summary>画面ヘッダーリソースを取得するための変数</summary>
        protected static Selnevel.ManagementConsole.L10nAssist.IL10nResourceManager resourceManager
        {
            // Returns the single static adapter created with the class. All page instances and
            // requests share one resource manager, and every localized string on this page goes
            // through it, including the operation bar title and the error page title.
            get
            {
                return m_resourceManager;
            }
        }

        /// <summary>操作バーのコレクション</summary>
        private OperationBarCollection m_operationBars;

        /// <summary>エラーページ表示判別用変数</summary>
        private bool m_isErrorPageDisplayed;

        ////画面左上に「ユーザー名のメニューを表示させる」の設定をしないとContext.Profileは取得できない（ASPの仕様）
        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; } }
        /// <summary>
        /// Shortcut to Context.ApplicationInstance, the HttpApplication object serving the current
        /// request.
        /// </summary>
        protected HttpApplication ApplicationInstance { get { return this.Context.ApplicationInstance; } }

        /// <summary>
        /// ログインユーザーのIDを返却します
        /// </summary>
        public long UserID
        {
            // Reads the login user's ID stored under the "user id" key of the current HttpContext,
            // with 0 given as the default argument. Unlike TaskID it is not cached in view state,
            // so each access calls HttpContextKey again.
            get
            {
                return HttpContextKey.GetLong(HttpContext.Current, "user id", 0);
            }
        }

        /// <summary>
        /// タスク結果詳細のタスクIDを取得します
        /// </summary>
        private int TaskID
        {
            get
            {
                // The ID is taken from the request context only on the first access in the page's
                // life and is then kept in ViewState. Postbacks therefore return the stored value
                // without consulting the context. For example, an ID of 42 read on the first
                // request is returned from ViewState on every later postback. The view-state key
                // comes from Constants_TaskResultDetailsPage, not from a constant of this page.
                if (this.ViewState[Constants_TaskResultDetailsPage.VIEWSTATE_KEY_TASKID] == null)
                {
                    // Constants_Common.DEFAULT_TASK_ID is passed as the default argument for a
                    // context without a task ID. Whatever value comes back is stored, so later
                    // accesses return that same value.
                    this.ViewState[Constants_TaskResultDetailsPage.VIEWSTATE_KEY_TASKID] = HttpContextKey.GetInt(this.Context, "task id to edit/recover", Constants_Common.DEFAULT_TASK_ID);
                }

                // The unboxing cast expects an int under this key. The only write shown here is
                // the int stored by this getter.
                return (int)this.ViewState[Constants_TaskResultDetailsPage.VIEWSTATE_KEY_TASKID];
            }
        }

        #region IPageChangeメンバ
        /// <summary>
        /// IPageChangeメンバ
        /// エラー画面表示を設定する処理
        /// </summary>
        /// <param name="i_message">メッセージ表示要求情報</param>
        /// <param name="i_isWriteSystemLog">システムログ書き込みフラグ</param>
        /// <param name="i_ex">例外保持情報</param>
        public void ChangeErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            // Reached through IPageChange with a message, a log flag and an optional exception. It
            // hands these to RedirectErrorPage. If that throws, it logs the failure and tries once
            // more with the generic system-error message. A second failure is not caught and
            // leaves the method after the exit trace line in finally.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                this.RedirectErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }
            catch (Exception exp)
            {
                //上記処理で発生した例外はコンソール画面に表示する（ログ出力のみ）
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exp));
                // The retry passes true together with the new exception, so that exception is sent
                // to the system log through the master page when the master implements IErrorPage.
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, exp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// IPageChangeメンバ
        /// ページ遷移の処理
        /// </summary>
        /// <param name="i_changePageID">対象となる処理を規定した変数</param>
        public void ChangePage(Constants_Common.ChangePageID i_changePageID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }
        #endregion

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // Tracing is started for this page type before the first WriteLine of the request. The
            // entry trace just below and every later trace call on this page come after it.
            SrvcTrace.TraceStart(typeof(DamRegisteredTaskDetailPage), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // m_operationBars is an instance field, and ASP.NET builds a new page object for each
            // request. The collection, the Close button with its ClickClose handler, the title and
            // the help ID are therefore set up again on every request, postbacks included. Both
            // bars are added before AddButton and HelpId are used on the collection.
            m_operationBars = new OperationBarCollection();
            m_operationBars.Add(asp_topOperationBar);
            m_operationBars.Add(asp_bottomOperationBar);

            ////閉じるボタン
            m_operationBars.AddButton(PredefinedButtonName.Close, new EventHandler(ClickClose), Constants_Common.closeSetting);

            ////操作バー
            asp_topOperationBar.Title = resourceManager.GetL10nString("TaskDetails_asp_lblTitle");

            // The help ID is set on the whole collection, while the title above is assigned to the
            // top bar alone. Both use this page's own constants and resource key.
            m_operationBars.HelpId = Constants_Common.HELPID_REGISTERED_TASK_DETAIL;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }
        
        /// <summary>
        /// 再描画処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // The checks run in a fixed order: plugin state, then license, then task details. A
            // failed check calls RedirectErrorPage, which sets m_isErrorPageDisplayed, and the
            // later steps test that flag. A paused plugin therefore skips the license check and
            // the task load.
            try
            {
                // Plugin information is read on every request, postbacks included. A plugin paused
                // after the page was first shown also stops later postbacks from loading the task.
                Framework.Plugin.Bll.Plugin plugin = new Framework.Plugin.Bll.Plugin();
                Framework.Plugin.Model.PluginInformation pluginInfo = plugin.GetPluginInformation(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                // プラグイン停止
                if (!pluginInfo.Active)
                {
                    // No exception is passed and logging is off, so the paused state is only
                    // displayed and is not written to the system log.
                    this.RedirectErrorPage(PredefinedErrorMessage.PluginPaused.ErrorMessage, false, null);
                }

                // ライセンスがなければエラー
                Licensee licensee = new Licensee();
                // The license is verified only when the plugin check has not already shown the
                // error page. A paused plugin means VerifyLicense is never called.
                if (!m_isErrorPageDisplayed && !licensee.VerifyLicense())
                {
                    this.RedirectErrorPage(PredefinedErrorMessage.NoLicenseError.ErrorMessage, false, null);
                }

                if (!m_isErrorPageDisplayed)
                {
                    // Label texts and the list control set-up are written only on the first
                    // request, and postbacks rely on view state to keep them. initialDistAppList
                    // must run before loadDetailInfo, because for a distribute task with selected
                    // applications setDistAppInfo later replaces the empty ID lists it assigns.
                    if (!IsPostBack)
                    {
                        this.initializeResource();
                        this.initialDistAppList();
                    }

                    // Runs on every request that has not shown an error. loadDetailInfo uses its
                    // own view-state flag to decide whether the task is read from the database
                    // again.
                    this.loadDetailInfo();
                }
            }
            catch (SrvcDataBaseException exp)
            {
                // Database exceptions and all other exceptions differ only in the trace format
                // used. Both show the system-error message and ask for the exception to be written
                // to the system log.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exp));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, exp);
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exp));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, exp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// クローズボタン押下時イベントメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ClickClose(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 画面内の文字列をリソースファイルから取得する
        /// </summary>
        private void initializeResource()
        {
            //登録先アドレス入力
            asp_lblRegistAddrInput.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblRegistAddrInput");

            //インストール開始時に起動
            asp_lblStartOnInstall.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblStartOnInstall");
            // Texts here do not depend on the task type. The on/off values, the version-check
            // texts and the distribute-app header are set later by the type-specific setters.
            asp_lblStartOnInstallTitle.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblStartOnInstallTitle");

            //対象装置
            asp_lblTargetDevice.Text = resourceManager.GetL10nString("RegisteredTaskDetail_TargetDevice");//対象装置
            asp_lblSelectDevice.Text = resourceManager.GetL10nString("RegisteredTaskDetail_TargetDeviceCount");//選択されている装置
            // The group-count header is set even for task types whose group row stays hidden.
            // Whether the row appears is decided later by the set* methods.
            asp_lblSelectDeviceGroup.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblSelectDeviceGroup");//選択されている装置

            //対象アプリケーション
            asp_lblTargetApplication.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblTargetApplication");
            asp_lblAppliHeader.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblAppliHeader");

            //異常のバックアップ取得
            asp_lblGetBackupTypeTitle.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblGetBackupTypeTitle");
            asp_lblGetBackupTypeHeader.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblGetBackupTypeHeader");
            // These headers belong to the backup-retrieval panel. Their values are written by
            // setRetrieveBackupTask once the task type is known.
            asp_lblGetBackupAppTypeHeader.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblGetBackupAppTarget");
            asp_lblGetBackupAppCountHeader.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblGetBackup_ApplicationCountHeader");

            //設定配布
            asp_lblDistributeTargetTitle.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDistributeSettingBackupTypeTitle");
            // Only the title and two headers of the distribute panel are set here. The
            // application-type header is written in setDistSettingDataTask from a TaskConfirmPage
            // resource key.
            asp_lblDistributeTargetHeader.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDistributeSettingBackupTypeHeader");
            asp_lblDistributeSettingDataHeader.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDistributeSettingBackupNameHeader");

            //設定削除
            asp_lblDeleteSettingDataTitle.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDeleteSettingBackupTypeTitle");
            asp_lblDeleteBackupTypeHeader.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDeleteSettingBackupTypeHeader");
            // These headers belong to the setting-deletion panel, whose values
            // setDeleteSettingDataTask fills in.
            asp_lblDeleteSelectAppTypeHeader.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDelSettingAppTarget");
            asp_lblDeleteSelectAppCountHeader.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDelSetting_ApplicationCountHeader");
        }

        /// <summary>
        /// 配布対象アプリケーションリスト呼出時の画面表示の設定
        /// 初期値期待型式に従って（session[key]、listデータ渡し）設定<br/>
        /// </summary>
        private void initialDistAppList()
        {
            // Only the application name, type and version columns are made visible in the list
            // control.
            List<Constants_BackupApplicationListCtrl.dt_AppColumn> targetVisibleColList = new List<Constants_BackupApplicationListCtrl.dt_AppColumn>();
            targetVisibleColList.Add(Constants_BackupApplicationListCtrl.dt_AppColumn.AppName);
            targetVisibleColList.Add(Constants_BackupApplicationListCtrl.dt_AppColumn.Type);
            targetVisibleColList.Add(Constants_BackupApplicationListCtrl.dt_AppColumn.Version);

            // Both ID lists start out empty, so the control has list objects even when no
            // distribute task with selected applications fills them. setDistAppInfo replaces both
            // lists when it runs.
            BackupApplicationList.ConfAppIDList = new List<string>();
            BackupApplicationList.PrefAppIDList = new List<string>();

            BackupApplicationList.VisibleColumnList = targetVisibleColList;
            // The control is given the DATA_DIST_RESULT display type and the temporary page
            // session key from Constants_BackupApplicationListCtrl.
            BackupApplicationList.PageDispType = DeviceApplicationManagement.DamUiLibrary.Constants.BackupAppListDisplayType.DATA_DIST_RESULT;
            BackupApplicationList.m_sessionkey = Constants_BackupApplicationListCtrl.PAGE_SESSION_KEY_TEMP;
        }

        /// <summary>
        /// タスクの詳細情報を取得して画面に表示する
        /// </summary>
        private void loadDetailInfo()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // taskData starts as a newly constructed TaskData and is replaced by the database
                // result only on the first pass. On postbacks the flag checked below is already
                // set, so the database is not read, InitializeOfTaskInfo is not called again, and
                // the address block below works with this new object.
                TaskData taskData = new TaskData();
                //loadpostback対策
                if (this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] == null)
                {
                    TaskLogic taskLogic = new TaskLogic();

                    //タスクIDを使った詳細情報の取得（1件）
                    taskData = taskLogic.GetTaskDataFromDB(this.TaskID);

                    // Panels and counts are filled before the flag is written. An exception in
                    // InitializeOfTaskInfo therefore leaves the flag unset and travels up to
                    // Page_Load, which shows the system-error page.
                    this.InitializeOfTaskInfo(taskData);

                    // Marks the task as loaded in this page's view state. Later postbacks then
                    // skip both the database read and the dispatch by task type.
                    this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = true;
                }

                // The registered-task settings component gets the ID on every request, postbacks
                // included, not only on the first load.
                asp_RegisteredTaskSettings.RegisteredTaskId = this.TaskID;

                // The address control is switched to read-only on every request, before any
                // addresses are handed to it.
                asp_addrInputConfirm.SetDisplayType(WebPage.Component.AddressInput.AddressInput.DisplayType.ReadOnly);

                //アドレス更新通知設定
                if (taskData.TaskInfo.NotificationFlg)
                {
                    // The array is sized to the whole list, but only non-null addresses are
                    // copied, and they are packed to the front. Each null entry leaves a null slot
                    // at the end; for example [a, null, b] becomes [a, b, null].
                    string[] address = new string[taskData.TaskInfo.MailAddressList.Count];
                    int i = 0;
                    foreach (string mail in taskData.TaskInfo.MailAddressList)
                    {
                        if (mail != null)
                        {
                            address[i] = mail;
                            i++;
                        }
                    }
                    // The address data goes to the control with true as the first AddressInputInfo
                    // argument and the task's language. When NotificationFlg is false, SetInfo is
                    // not called at all.
                    asp_addrInputConfirm.SetInfo(new WebPage.Component.AddressInput.Library.AddressInputInfo(true, address, taskData.TaskInfo.Language));
                }

                //タスクIDを出力
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, "TaskId : {0}", this.TaskID.ToString());
            }
            catch (SrvcDataBaseException exp)
            {
                // Both catch blocks only trace and rethrow with a bare throw, which keeps the
                // original stack trace. Page_Load's handlers decide which error page the user
                // sees.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exp));
                throw;
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exp));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        private void InitializeOfTaskInfo(TaskData i_taskData)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // A null task skips the dispatch entirely, so no panel is changed.
                if (i_taskData != null)
                {
                    // Each task type goes to exactly one setter. Every setter then tests the
                    // runtime class of TaskInfo again and does nothing if it does not match, so a
                    // Type value that disagrees with the model class leaves all type panels
                    // untouched.
                    switch (i_taskData.TaskInfo.Type)
                    {
                        case TaskType.StartApp:
                            //起動
                            this.setStartTask(i_taskData);

                            break;

                        case TaskType.StopApp:
                            //停止
                            this.setStopTask(i_taskData);

                            break;

                        case TaskType.UninstallApp:
                            //削除
                            this.setUninstallTask(i_taskData);

                            break;

                        case TaskType.InstallApp:
                            //インストール
                            this.setInstallTask(i_taskData);

                            break;

                        case TaskType.UpdateLicense:
                            //ライセンス更新
                            this.setUpdateLicenseTask(i_taskData);

                            break;

                        case TaskType.RetrieveBackup:
                            //バックアップ取得
                            this.setRetrieveBackupTask(i_taskData);

                            break;

                        case TaskType.DistributeSetting:
                            //設定配布
                            this.setDistSettingDataTask(i_taskData);

                            break;

                        case TaskType.DeleteSetting:
                            //設定削除
                            this.setDeleteSettingDataTask(i_taskData);

                            break;

                        default:
                            // For any other task type the address and target-device panels are
                            // hidden, and no type-specific panel is switched on.
                            asp_pnlAddressInput.Visible = false;
                            asp_pnlTargetDevice.Visible = false;
                            break;
                    }
                }
            }
            catch (SrvcDataBaseException exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exp));
                throw;
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exp));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 起動タスクに使用される画面要素を設定する
        /// </summary>
        /// <param name="i_taskData">画面要素をもつ情報オブジェクト</param>
        private void setStartTask(TaskData i_taskData)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                if (i_taskData != null)
                {
                    if (i_taskData.TaskInfo == null)
                    {
                        // A missing TaskInfo is replaced with a blank StartTask on the caller's
                        // object. The type test below then passes and the panels are filled from
                        // that blank model. The replacement stays in i_taskData after the method
                        // returns.
                        i_taskData.TaskInfo = new DataAccess.Model.StartTask();
                    }

                    //Instance層参照（起動）
                    if (i_taskData.TaskInfo is DataAccess.Model.StartTask)
                    {
                        asp_trDeviceGroupCount.Visible = true;
                        asp_trDeviceCount.Visible = true;
                        asp_pnlSelectAppli.Visible = true;

                        // groupCount and maxDeviceCount keep Constants_Common.INT_ZERO unless
                        // GetTargetDevCount assigns them through ref. applicationCount is always
                        // overwritten by the return value.
                        int applicationCount = Constants_Common.INT_ZERO;
                        int maxDeviceCount = Constants_Common.INT_ZERO;
                        int groupCount = Constants_Common.INT_ZERO;

                        // A new helper is created on each call. The application count comes from
                        // its return value. The group count and the maximum device count come back
                        // through ref parameters, in that order, and go to the group and device
                        // labels.
                        Instance.StartApplication startApplication = new Instance.StartApplication();
                        //アプリケーションの件数を取得
                        applicationCount = startApplication.GetTargetAppCount(i_taskData);
                        //装置の件数を取得
                        startApplication.GetTargetDevCount(i_taskData, ref groupCount, ref maxDeviceCount);

                        //UI要素設定
                        //アプリケーションの件数
                        asp_lblAppliCount.Text = applicationCount.ToString();
                        //装置の件数
                        asp_lblDeviceCount.Text = maxDeviceCount.ToString();
                        //デバイスの件数
                        asp_lblDeviceGroupCount.Text = groupCount.ToString();
                    }
                }
            }
            catch (SrvcDataBaseException exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exp));
                throw;
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exp));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 停止タスクに使用される画面要素を設定する
        /// </summary>
        /// <param name="i_taskData">画面要素をもつ情報オブジェクト</param>
        private void setStopTask(TaskData i_taskData)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                if (i_taskData != null)
                {
                    if (i_taskData.TaskInfo == null)
                    {
                        // Same pattern as setStartTask: a missing TaskInfo becomes a blank
                        // StopTask on the caller's object, so the type test below passes.
                        i_taskData.TaskInfo = new DataAccess.Model.StopTask();
                    }

                    //Instance層参照（停止）
                    if (i_taskData.TaskInfo is DataAccess.Model.StopTask)
                    {
                        asp_trDeviceGroupCount.Visible = true;
                        asp_trDeviceCount.Visible = true;
                        asp_pnlSelectAppli.Visible = true;

                        int applicationCount = Constants_Common.INT_ZERO;
                        int maxDeviceCount = Constants_Common.INT_ZERO;
                        int groupCount = Constants_Common.INT_ZERO;

                        // The stop helper is called the same way as the start helper: the
                        // application count is returned, and the ref order is group count first,
                        // then maximum device count.
                        Instance.StopApplication stopApplication = new Instance.StopApplication();
                        //アプリケーションの件数を取得
                        applicationCount = stopApplication.GetTargetAppCount(i_taskData);
                        //装置の件数を取得
                        stopApplication.GetTargetDevCount(i_taskData, ref groupCount, ref maxDeviceCount);

                        //UI要素設定
                        //アプリケーションの件数
                        asp_lblAppliCount.Text = applicationCount.ToString();
                        //装置の件数
                        asp_lblDeviceCount.Text = maxDeviceCount.ToString();
                        //デバイスの件数
                        asp_lblDeviceGroupCount.Text = groupCount.ToString();
                    }
                }
            }
            catch (SrvcDataBaseException exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exp));
                throw;
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exp));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 削除タスクに使用される画面要素を設定する
        /// </summary>
        /// <param name="i_taskData">画面要素をもつ情報オブジェクト</param>
        private void setUninstallTask(TaskData i_taskData)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                if (i_taskData != null)
                {
                    if (i_taskData.TaskInfo == null)
                    {
                        // A missing TaskInfo becomes a blank UninstallTask, which stays attached
                        // to i_taskData.
                        i_taskData.TaskInfo = new DataAccess.Model.UninstallTask();
                    }

                    //Instance層参照（削除）
                    if (i_taskData.TaskInfo is DataAccess.Model.UninstallTask)
                    {
                        asp_trDeviceGroupCount.Visible = true;
                        asp_trDeviceCount.Visible = true;
                        asp_pnlSelectAppli.Visible = true;

                        int applicationCount = Constants_Common.INT_ZERO;
                        int maxDeviceCount = Constants_Common.INT_ZERO;
                        int groupCount = Constants_Common.INT_ZERO;

                        // The ref order again puts the group count first and the maximum device
                        // count second. Swapping them would swap the two labels filled below.
                        Instance.UnInstallApplication unInstallApplication = new Instance.UnInstallApplication();
                        //アプリケーションの件数を取得
                        applicationCount = unInstallApplication.GetTargetAppCount(i_taskData);
                        //装置の件数を取得
                        unInstallApplication.GetTargetDevCount(i_taskData, ref groupCount, ref maxDeviceCount);

                        //UI要素設定
                        //アプリケーションの件数
                        asp_lblAppliCount.Text = applicationCount.ToString();
                        //装置の件数
                        asp_lblDeviceCount.Text = maxDeviceCount.ToString();
                        //デバイスの件数
                        asp_lblDeviceGroupCount.Text = groupCount.ToString();
                    }
                }
            }
            catch (SrvcDataBaseException exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exp));
                throw;
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exp));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// インストールタスクに使用される画面要素を設定する
        /// </summary>
        /// <param name="i_taskData">画面要素をもつ情報オブジェクト</param>
        private void setInstallTask(TaskData i_taskData)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                if (i_taskData != null)
                {
                    if (i_taskData.TaskInfo == null)
                    {
                        // A missing TaskInfo becomes a blank InstallTask on the caller's object.
                        i_taskData.TaskInfo = new DataAccess.Model.InstallTask();
                    }

                    //Instance層参照（配信）
                    if (i_taskData.TaskInfo is DataAccess.Model.InstallTask)
                    {
                        // The cast follows the is test above and gives access to StartOnInstall.
                        var installTask = (DataAccess.Model.InstallTask)i_taskData.TaskInfo;

                        // Install tasks show the start-on-install panel, the application panel and
                        // the device-count row, but not the group-count row.
                        asp_pnlStartOnInstall.Visible = true;
                        asp_pnlSelectAppli.Visible = true;
                        asp_trDeviceCount.Visible = true;

                        #region 設定情報
                        //起動時に実行
                        if (installTask.StartOnInstall)
                        {
                            //オン
                            asp_lblStartOnInstallValue.Text = resourceManager.GetL10nString("RegisteredTaskDetail_StartOnInstall_On");
                        }
                        else
                        {
                            //オフ
                            asp_lblStartOnInstallValue.Text = resourceManager.GetL10nString("RegisteredTaskDetail_StartOnInstall_Off");
                        }
                        #endregion

                        int applicationCount = Constants_Common.INT_ZERO;
                        int maxDeviceCount = Constants_Common.INT_ZERO;

                        //情報取得
                        Instance.InstallApplication installApplication = new Instance.InstallApplication();
                        // Unlike the start, stop and uninstall helpers, this helper returns both
                        // counts through ref: the maximum device count first, the application
                        // count second. Its argument order differs from the retrieval and deletion
                        // helpers, which put a group count first.
                        installApplication.GetRegisteTaskDetailInfo(i_taskData, ref maxDeviceCount, ref applicationCount);

                        //UI要素設定
                        #region 対象アプリケーション
                        //アプリケーション件数
                        asp_lblAppliCount.Text = applicationCount.ToString();
                        #endregion

                        #region 対象装置
                        //装置件数
                        asp_lblDeviceCount.Text = maxDeviceCount.ToString();
                        #endregion
                    }
                }
            }
            catch (SrvcDataBaseException exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exp));
                throw;
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exp));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ライセンス更新タスクに使用される画面要素を設定する
        /// </summary>
        /// <param name="i_taskData">画面要素をもつ情報オブジェクト</param>
        private void setUpdateLicenseTask(TaskData i_taskData)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                if (i_taskData != null)
                {
                    if (i_taskData.TaskInfo == null)
                    {
                        // A missing TaskInfo becomes a blank UpdateLicenseTask on the caller's
                        // object.
                        i_taskData.TaskInfo = new DataAccess.Model.UpdateLicenseTask();
                    }

                    //Instance層参照（ライセンス更新）
                    if (i_taskData.TaskInfo is DataAccess.Model.UpdateLicenseTask)
                    {
                        var updateLicenseTask = (DataAccess.Model.UpdateLicenseTask)i_taskData.TaskInfo;

                        // License-update tasks show the application panel and the device-count row
                        // only. No group count is read or shown.
                        asp_pnlSelectAppli.Visible = true;
                        asp_trDeviceCount.Visible = true;

                        int applicationCount = Constants_Common.INT_ZERO;
                        int maxDeviceCount = Constants_Common.INT_ZERO;

                        //情報取得（アプリケーション件数と最大の装置件数を取得）
                        Instance.UpdateLicense updateLicense = new Instance.UpdateLicense();
                        // The ref order is the same as for install: maximum device count first,
                        // application count second.
                        updateLicense.GetRegisteTaskDetailInfo(i_taskData, ref maxDeviceCount, ref applicationCount);

                        //UI要素設定
                        #region 対象アプリケーション
                        //アプリケーション件数
                        asp_lblAppliCount.Text = applicationCount.ToString();
                        #endregion

                        #region 対象装置
                        //装置件数
                        asp_lblDeviceCount.Text = maxDeviceCount.ToString();
                        #endregion
                    }
                }
            }
            catch (SrvcDataBaseException exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exp));
                throw;
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exp));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// バックアップ取得タスクに使用される画面要素を設定する
        /// </summary>
        /// <param name="i_taskData">画面要素をもつ情報オブジェクト</param>
        private void setRetrieveBackupTask(TaskData i_taskData)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                if (i_taskData != null)
                {
                    //保持する値の初期化
                    if (i_taskData.TaskInfo == null)
                    {
                        // A missing TaskInfo becomes a blank BackupTask, so the type test below
                        // passes.
                        i_taskData.TaskInfo = new DataAccess.Model.BackupTask();
                    }

                    //Instance層参照（バックアップ取得・保存）
                    if (i_taskData.TaskInfo is DataAccess.Model.BackupTask)
                    {
                        var retrieveBackupTask = (DataAccess.Model.BackupTask)i_taskData.TaskInfo;

                        // Retrieval tasks show the device-count and group-count rows and the
                        // backup-type panel, and do not use the shared application panel.
                        asp_trDeviceCount.Visible = true;
                        asp_trDeviceGroupCount.Visible = true;//暫定対応

                        asp_pnlGetBackupType.Visible = true;

                        //LEA确认
                        if (BackupLogic.LEAExistStatus())
                        {
                            // The version-check panel, its two header texts and its on/off value
                            // are set only when BackupLogic.LEAExistStatus returns true. Otherwise
                            // the panel is not switched on here and CheckVersion is not shown.
                            asp_pnlVersionCheck.Visible = true;
                            asp_lblVersionCheck.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblGetBackupVersionCheck");
                            asp_lblVersionCheckTitle.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblGetBackupVersionCheckTitle");

                            #region バージョンチェック
                            if (retrieveBackupTask.CheckVersion)
                            {
                                //オン
                                asp_lblVersionCheckValue.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_GetBackupVersionCheck_On");
                            }
                            else
                            {
                                //オフ
                                asp_lblVersionCheckValue.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_GetBackupVersionCheck_Off");
                            }
                            #endregion
                        }

                        //バックアップファイル情報一覧を取得枠
                        TaskConfirmDisplayData.ViewBackupType backupType = TaskConfirmDisplayData.ViewBackupType.None;
                        // isAllApp starts as true and the counts as 0. These are the values shown
                        // if the helper leaves any of them unchanged.
                        bool isAllApp = true;
                        int applicationCount = 0;
                        int maxDeviceCount = 0;
                        int groupCount = 0;

                        //情報取得
                        Instance.BackupRetrieve backupRetrieve = new Instance.BackupRetrieve();
                        // The ref order is group count, maximum device count, backup type,
                        // all-applications flag, application count. The other backup-style helpers
                        // use a similar but different argument list, so match the order to each
                        // call.
                        backupRetrieve.GetRegisteTaskDetailInfo(i_taskData, ref groupCount, ref maxDeviceCount, ref backupType, ref isAllApp, ref applicationCount);

                        //UI要素設定
                        #region 対象装置
                        //装置件数
                        asp_lblDeviceCount.Text = maxDeviceCount.ToString();

                        asp_lblDeviceGroupCount.Text = groupCount.ToString();//暫定対応
                        #endregion

                        #region 対象アプリケーション
                        //アプリケーション件数
                        string backupTypeText = string.Empty;
                        // All, Configration and Preferences each select a resource string.
                        // ViewBackupType.None, or any other value, leaves the text empty, and the
                        // label is still assigned that empty text.
                        if (backupType.Equals(TaskConfirmDisplayData.ViewBackupType.All))
                        {
                            backupTypeText = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblBackupType_All");
                        }
                        else if (backupType.Equals(TaskConfirmDisplayData.ViewBackupType.Configration))
                        {
                            backupTypeText = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblBackupType_Configuration");
                        }
                        else if (backupType.Equals(TaskConfirmDisplayData.ViewBackupType.Preferences))
                        {
                            backupTypeText = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblBackupType_Preference");
                        }

                        asp_lblGetBackupTypeValue.Text = backupTypeText;

                        // When all applications are targeted, the count row is hidden and
                        // applicationCount is not displayed. Otherwise the row is shown with the
                        // count; for example, three selected applications produce the text "3".
                        if (isAllApp)
                        {
                            //バックアップ対象アプリケーションタイプ選択
                            asp_lblGetBackupAppType.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblGetBackupAppTarget_AllApplication");
                            //バックアップ対象アプリケーション件数
                            asp_trGetBackupAppCount.Visible = false;
                        }
                        else
                        {
                            //アプリケーション件数
                            asp_lblGetBackupAppType.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblGetBackupAppTarget_SelectApplication");
                            asp_trGetBackupAppCount.Visible = true;
                            asp_lblGetBackupAppCount.Text = applicationCount.ToString();
                        }
                        #endregion
                    }
                }
            }
            catch (SrvcDataBaseException exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exp));
                throw;
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exp));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 設定配布タスクに使用される画面要素を設定する
        /// </summary>
        /// <param name="i_taskData">画面要素をもつ情報オブジェクト</param>
        private void setDistSettingDataTask(TaskData i_taskData)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                if (i_taskData != null)
                {
                    //保持する値の初期化
                    if (i_taskData.TaskInfo == null)
                    {
                        // A missing TaskInfo becomes a blank DistributeSettingDataTask on the
                        // caller's object.
                        i_taskData.TaskInfo = new DataAccess.Model.DistributeSettingDataTask();
                    }

                    //Instance層参照（設定配布）
                    if (i_taskData.TaskInfo is DataAccess.Model.DistributeSettingDataTask)
                    {
                        var distributeSettingData = (DataAccess.Model.DistributeSettingDataTask)i_taskData.TaskInfo;

                        // Distribute tasks show the device and group rows and the
                        // distribute-target panel, but not the shared application panel.
                        asp_trDeviceCount.Visible = true;
                        asp_trDeviceGroupCount.Visible = true;//暫定対応
                        asp_pnlDistributeTarget.Visible = true;

                        //LEA確認
                        if (BackupLogic.LEAExistStatus())
                        {
                            // Uses the same version-check controls as backup retrieval but with
                            // the distribute-specific resource keys. As there, the panel appears
                            // only when BackupLogic.LEAExistStatus returns true.
                            asp_pnlVersionCheck.Visible = true;
                            asp_lblVersionCheck.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDistSettingVersionCheck");
                            asp_lblVersionCheckTitle.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDistSettingVersionCheckTitle");

                            #region バージョンチェック
                            if (distributeSettingData.CheckVersion)
                            {
                                //オン
                                asp_lblVersionCheckValue.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_DistSettingVersionCheck_On");
                            }
                            else
                            {
                                //オフ
                                asp_lblVersionCheckValue.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_DistSettingVersionCheck_Off");
                            }
                            #endregion
                        }

                        // Every output of the helper starts with a default value: None for both
                        // type enums, 0 for the counts, an empty name, empty ID lists and true for
                        // the all-applications flag.
                        TaskConfirmDisplayData.ViewBackupType backupType = TaskConfirmDisplayData.ViewBackupType.None;
                        TaskConfirmDisplayData.ViewDistributeType distributeType = TaskConfirmDisplayData.ViewDistributeType.None;
                        int maxDeviceCount = 0;
                        int groupCount = 0;
                        string settingDataName = string.Empty;
                        List<string> confirmAppList = new List<string>();
                        List<string> prefsAppList = new List<string>();
                        bool isAllApp = true;

                        Instance.DistributeSettingData distributeSettingDataInstance = new Instance.DistributeSettingData();
                        // Eight values come back through ref: group count, maximum device count,
                        // backup type, distribute type, setting data name, then the two
                        // application ID lists and the all-applications flag.
                        distributeSettingDataInstance.GetRegisteTaskDetailInfo(i_taskData,
                            ref groupCount, ref maxDeviceCount, ref backupType, ref distributeType,
                            ref settingDataName, ref confirmAppList, ref prefsAppList, ref isAllApp);

                        //UI要素設定
                        #region 対象装置
                        //装置件数
                        asp_lblDeviceCount.Text = maxDeviceCount.ToString();

                        asp_lblDeviceGroupCount.Text = groupCount.ToString();//暫定対応
                        #endregion

                        #region 設定情報
                        //バックアップ対象
                        string backupTypStr = string.Empty;
                        // The backup type is mapped to text the same way as in retrieval but with
                        // distribute resource keys. None leaves the label empty.
                        if (backupType.Equals(TaskConfirmDisplayData.ViewBackupType.All))
                        {
                            backupTypStr = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDisSettingType_All");
                        }
                        else if (backupType.Equals(TaskConfirmDisplayData.ViewBackupType.Configration))
                        {
                            backupTypStr = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDisSettingType_Configuration");
                        }
                        else if (backupType.Equals(TaskConfirmDisplayData.ViewBackupType.Preferences))
                        {
                            backupTypStr = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDisSettingType_Preference");
                        }

                        asp_lblDistributeTargetValue.Text = backupTypStr;

                        //設定-バックアップファイル名称
                        if (!string.IsNullOrEmpty(settingDataName))
                        {
                            // A missing or empty setting-data name is replaced with a localized
                            // "not exists" text, so the label is never left blank.
                            asp_lblDistributeSettingDataValue.Text = settingDataName;
                        }
                        else
                        {
                            asp_lblDistributeSettingDataValue.Text = resourceManager.GetL10nString("RegisteredTaskDetail_DistributeBackupFileNotExists");
                        }

                        //配布するアプリケーションの見出し
                        asp_lblDistributeAppTypeHeader.Text = resourceManager.GetL10nString("TaskConfirmPage_asp_lblDistributeAppTypeHeader");

                        //配布対象アプリケーション
                        if (isAllApp)
                        {
                            // With all applications targeted, the list wrapper is hidden and the
                            // ID lists returned by the helper are not handed to the list control.
                            asp_lblDistributeAppTypeValue.Text = resourceManager.GetL10nString("TaskConfirmPage_asp_lblDistributeAllApp");

                            //リスト非表示
                            asp_divAppList.Visible = false;
                        }
                        else
                        {
                            // With selected applications, the list wrapper is shown and both ID
                            // lists are passed to the list control through setDistAppInfo.
                            asp_lblDistributeAppTypeValue.Text = resourceManager.GetL10nString("TaskConfirmPage_asp_lblDistributeSelectApp");

                            //BackupApplicationListのvisibleは、サーバーサイドで制御させる
                            //リスト表示
                            asp_divAppList.Visible = true;

                            //BackupApplicationListの詳細情報の渡し
                            setDistAppInfo(confirmAppList, prefsAppList);
                        }
                        #endregion
                    }
                }
            }
            catch (SrvcDataBaseException exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exp));
                throw;
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exp));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 配布対象アプリケーション情報の意味合いを
        /// 一部フォーマットを変えて表示する。
        /// </summary>
        /// <param name="i_confAppIDList">確認用アプリリスト</param>
        /// <param name="i_prefAppIDList">設定用アプリリスト</param>
        private void setDistAppInfo(List<string> i_confAppIDList, List<string> i_prefAppIDList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // The same two lists are assigned to the control's properties and then passed to
                // SetSelectItem, so the properties already hold them when SetSelectItem runs. The
                // heading is set after the items.
                BackupApplicationList.ConfAppIDList = i_confAppIDList;
                BackupApplicationList.PrefAppIDList = i_prefAppIDList;
                BackupApplicationList.SetSelectItem(i_confAppIDList, i_prefAppIDList);

                //H2-タイトル反映
                BackupApplicationList.SetH2Title(resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDistributeAppInfoHeader"));
            }
            catch (SrvcDataBaseException exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exp));
                throw;
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exp));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 設定削除タスクに使用される画面要素を設定する
        /// </summary>
        /// <param name="i_taskData">画面要素をもつ情報オブジェクト</param>
        private void setDeleteSettingDataTask(TaskData i_taskData)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                if (i_taskData != null)
                {
                    //保持する値の初期化
                    if (i_taskData.TaskInfo == null)
                    {
                        // A missing TaskInfo becomes a blank DeleteSettingDataTask on the caller's
                        // object.
                        i_taskData.TaskInfo = new DataAccess.Model.DeleteSettingDataTask();
                    }

                    //Instance層参照（設定削除）
                    if (i_taskData.TaskInfo is DataAccess.Model.DeleteSettingDataTask)
                    {
                        var deleteSettingDataTask = (DataAccess.Model.DeleteSettingDataTask)i_taskData.TaskInfo;

                        // Deletion tasks show the device and group rows and the deletion panel,
                        // but not the shared application panel.
                        asp_trDeviceCount.Visible = true;
                        asp_trDeviceGroupCount.Visible = true;//暫定対応
                        asp_pnlDeleteSettingData.Visible = true;

                        //バックアップファイル情報一覧を取得枠
                        TaskConfirmDisplayData.ViewBackupType backupType = TaskConfirmDisplayData.ViewBackupType.None;
                        bool isAllApp = true;
                        int applicationCount = 0;
                        int maxDeviceCount = 0;
                        int groupCount = 0;

                        //情報取得
                        Instance.DeleteSettingData deleteSettingData = new Instance.DeleteSettingData();
                        // The ref order matches the retrieval helper: group count, maximum device
                        // count, backup type, all-applications flag, application count.
                        deleteSettingData.GetRegisteTaskDetailInfo(i_taskData, ref groupCount, ref maxDeviceCount, ref backupType, ref isAllApp, ref applicationCount);

                        //UI要素設定
                        #region 対象装置
                        //装置件数
                        asp_lblDeviceCount.Text = maxDeviceCount.ToString();

                        asp_lblDeviceGroupCount.Text = groupCount.ToString();//暫定対応
                        #endregion

                        #region 対象アプリケーション
                        //アプリケーション件数
                        string backupTypeText = string.Empty;
                        // Backup type to text uses the deletion resource keys. None leaves the
                        // label empty.
                        if (backupType.Equals(TaskConfirmDisplayData.ViewBackupType.All))
                        {
                            backupTypeText = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDelSettingType_All");
                        }
                        else if (backupType.Equals(TaskConfirmDisplayData.ViewBackupType.Configration))
                        {
                            backupTypeText = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDelSettingType_Configuration");
                        }
                        else if (backupType.Equals(TaskConfirmDisplayData.ViewBackupType.Preferences))
                        {
                            backupTypeText = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDelSettingType_Preference");
                        }

                        asp_lblDeleteBackupTypeValue.Text = backupTypeText;

                        // The count row follows the same rule as in retrieval: hidden for all
                        // applications, shown with applicationCount otherwise.
                        if (isAllApp)
                        {
                            //バックアップ対象アプリケーションタイプ選択
                            asp_lblDeleteSelectAppType.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDelSettingAppTarget_AllApplication");
                            //バックアップ対象アプリケーション件数
                            asp_trDeleteSelectAppCount.Visible = false;
                        }
                        else
                        {
                            //アプリケーション件数
                            asp_lblDeleteSelectAppType.Text = resourceManager.GetL10nString("RegisteredTaskDetail_asp_lblDelSettingAppTarget_SelectApplication");
                            asp_trDeleteSelectAppCount.Visible = true;
                            asp_lblDeleteSelectAppCount.Text = applicationCount.ToString();
                        }
                        #endregion
                    }
                }
            }
            catch (SrvcDataBaseException exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exp));
                throw;
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exp));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        #region Function
        /// <summary>
        /// エラー画面にリダイレクトします
        /// </summary>
        /// <param name="i_message">エラー要因テキスト</param>
        /// <param name="i_isWriteSystemLog">システムログ書き込みフラグ</param>
        /// <param name="i_ex">例外保持情報</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // The master page is used through IErrorPage. If there is no master, or it does not
            // implement the interface, nothing is displayed or logged, but the flag below is still
            // set, so Page_Load still skips its remaining steps.
            Selnevel.ManagementConsole.WebPage.Library.IErrorPage master = this.Master as Selnevel.ManagementConsole.WebPage.Library.IErrorPage;
            if (master != null)
            {
                // The system log is written only when the flag is true and an exception is given.
                // The plugin-paused and no-license calls pass false and null, so they are never
                // logged here.
                if (i_isWriteSystemLog && i_ex != null)
                {
                    //例外がない場合、ログは記録しない
                    master.AddSystemLogSystemError(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex);
                }

                // The error page title is the same localized task-details title that OnInit gives
                // the top operation bar.
                master.DisplayErrorPage(i_message, resourceManager.GetL10nString("TaskDetails_asp_lblTitle"));
            }

            // m_isErrorPageDisplayed is an instance field of a per-request page object, so it only
            // affects the rest of the current request.
            this.m_isErrorPageDisplayed = true;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        #endregion

    }
}
