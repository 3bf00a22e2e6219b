using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.DBAccesser.Model;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.Constants;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance;
using DistributeSettingData = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance.DistributeSettingData;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Backup;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TaskSettingPages;
using Selnevel.ManagementConsole.Framework.Plugin.Bll;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.Framework.AccessPrivilege;
using Selnevel.ManagementConsole.Framework.Access.Model;
using Selnevel.ManagementConsole.WebPage.Library;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.DialogHelper;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.Guidance;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.WebPage;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuSettingDistributeAndDelete
{
    /// <summary>
    /// 機器設定配布ページ(メニュー表示から呼ばれるページ)
    /// </summary>
    public partial class DamDistributeSettingDataWizard : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, IMenuWithTask, DamUiLibrary.Utility.IPageChange
    {
        #region 定数
        /// <summary>
        /// ウエザードの総ステップ数
        /// </summary>
        private const int TOTAL_STEPS = 6;
        #endregion

        /// <summary>
        /// リソースマネージャー
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager =
            new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");
        /// <summary>
        /// リソースマネージャー
        /// </summary>
        protected static IL10nResourceManager resourceManager
        {
            // Returns the one static adapter shared by all requests; every localized string on
            // this page, including the display names passed to the error page, is read through it.
            get { return m_resourceManager; }
        }

        /// <summary>
        /// 上部操作バー
        /// </summary>
        protected new TopOperationBar asp_topOperationBar;

        /// <summary>
        /// ガイダンス
        /// </summary>
        protected new Guidance asp_guidance;

        /// <summary>
        /// 編集中タスクのアイコン
        /// </summary>
        protected Image asp_imgEditTask;

        /// <summary>
        /// 編集中タスク名
        /// </summary>
        protected Label asp_lblEditTaskTitle;

        /// <summary>
        /// 編集中タスク名の表示領域
        /// </summary>
        protected Panel asp_pnlEditTask;

        /// <summary>
        /// 機器選択コントロール
        /// </summary>
        protected DeviceSelect_ipv6 DeviceSelectPage;

        /// <summary>
        /// ウィザードの全ページを内包するビュー
        /// </summary>
        protected View asp_viewDeviceSelectPage;

        /// <summary>
        /// 機器認証コントロール
        /// </summary>
        protected DamAllAuthDeviceCtrl AuthDevicePage;

        /// <summary>
        /// ウィザードの全ページを内包するビュー
        /// </summary>
        protected View asp_viewAuthDevicePage;

        /// <summary>
        /// バックアップデータ選択コントロール
        /// </summary>
        protected DamBackupListCtrl BackupSelectPage;

        /// <summary>
        /// ウィザードの全ページを内包するビュー
        /// </summary>
        protected View asp_viewBackupSelectPage;

        /// <summary>
        /// 配布タイプ選択コントロール
        /// </summary>
        protected DamDistributeTypeSelectCtrl DistributeTypeSelectPage;

        /// <summary>
        /// ウィザードの全ページを内包するビュー
        /// </summary>
        protected View asp_viewDistributeTypeSelectPage;

        /// <summary>
        /// スケジュール設定コントロール
        /// </summary>
        protected DamTaskSettingPage TaskSettingPage;

        /// <summary>
        /// ウィザードの全ページを内包するビュー
        /// </summary>
        protected View asp_viewTaskSettingPage;

        /// <summary>
        /// 設定内容確認コントロール
        /// </summary>
        protected DamTaskConfirmPage TaskConfirmPage;

        /// <summary>
        /// ウィザードの全ページを内包するビュー
        /// </summary>
        protected View asp_viewTaskConfirmPage;

        /// <summary>
        /// 登録結果
        /// </summary>
        protected Label asp_lblRegisterResult;

        /// <summary>
        /// ウィザードの全ページを内包するビュー
        /// </summary>
        protected View asp_viewTaskResultPage;

        /// <summary>
        /// フィルター一覧コントロール
        /// </summary>
        protected DeviceSelectListFilter_ipv6 PageFilterList;

        /// <summary>
        /// フィルター一覧ページを内包するビュー
        /// </summary>
        protected View asp_viewFilterListPage;

        /// <summary>
        /// フィルター詳細コントロール
        /// </summary>
        protected DeviceSelectFilterDetail_ipv6 PageFilterDetail;

        /// <summary>
        /// フィルター詳細ページを内包するビュー
        /// </summary>
        protected View asp_viewFilterDetailPage;

        /// <summary>
        /// ウィザードの各ステップを格納するマルチビュー
        /// </summary>
        protected new MultiView asp_mlvWizardPages;

        /// <summary>
        /// 下部操作バー
        /// </summary>
        protected new BottomOperationBar asp_bottomOperationBar;

        /// <summary>
        /// エラーページを表示したか
        /// </summary>
        private bool m_isErrorPageDisplayed;

        /// <summary>
        /// 権限不足エラーであるか
        /// </summary>
        private bool m_isNoPrivilegeError;

        /// <summary>
        /// userIDを調査します。
        /// </summary>
        public long UserID
        {
            get
            {
                // Reads the id stored under the "user id" context key and yields 0 when the key is
                // absent. That value then feeds the privilege check in OnInit, the device
                // authentication lookup and the UserID written into the task.
                return HttpContextKey.GetLong(HttpContext.Current, "user id", 0);
            }
        }

        /// <summary>
        /// プラグインのメニュー情報
        /// </summary>
        private static MenuInformation PluginMenuInformation
        {
            get
            {
                // First, unlocked test: once the menu is cached, every later request returns
                // without taking the lock. The field is volatile, so a thread that sees it
                // non-null also sees the assigned object.
                if (m_menuInfo == null)
                {
                    lock (m_syncPluginMenuInfo)
                    {
                        // Second test inside the lock: two requests that both passed the outer
                        // test while the field was null do not both load and assign the menu; the
                        // second finds it already set.
                        if (m_menuInfo == null)
                        {
                            PluginMenu pluginMenu = new PluginMenu();
                            // The lookup uses the four-part path in m_menuPath, in order:
                            // category, plugin folder, setting-data task folder, then the
                            // distribute-setting menu item.
                            MenuInformation menuInfo = pluginMenu.GetMenuInformation(m_menuPath);
                            if (menuInfo == null)
                            {
                                // A missing menu throws instead of caching null. The getter
                                // therefore either returns a non-null value or throws, and a later
                                // call tries the lookup again. In OnInit the exception lands in
                                // the general catch and shows a system error.
                                throw new SrvcNullReferenceException();
                            }

                            // The field is assigned only after the null check passes, so it never
                            // holds a failed lookup.
                            m_menuInfo = menuInfo;
                        }
                    }
                }
                // After the first successful load, every request on every thread gets this same
                // cached instance.
                return m_menuInfo;
            }
        }
        /// <summary>
        /// メニュー情報
        /// </summary>
        private static volatile MenuInformation m_menuInfo = null;
        /// <summary>
        /// 同期オブジェクト
        /// </summary>
        private static object m_syncPluginMenuInfo = new object();

        /// <summary>
        /// ウィザードの操作バー
        /// </summary>
        private OperationBarCollection m_operationBars;

        /// <summary>
        /// 現在表示されているウィザードのStrategy
        /// </summary>
        private IDistSettingWizardStrategy m_currentStrategy;

        /// <summary>
        /// ページストラテジー
        /// </summary>
        private IDistSettingWizardStrategy[] m_strategies = {
            m_deviceSelectPageStrategy,
            m_allAuthDevicePageStrategy,
            m_backupSelectPageStrategy,
            m_backupDistTypeSelPageStrategy,
            m_taskSettingPageStrategy,
            m_taskConfirmPageStrategy,
            m_taskResultPageStrategy,
            m_filterListPageStrategy,
            m_addFilterPageStrategy,
            m_editFilterPageStrategy
        };

        /// <summary>
        /// 表示するページStrategyの取得
        /// </summary>
        private IDistSettingWizardStrategy DevSelectPageStrategy
        {
            get { return m_deviceSelectPageStrategy; }
        }

        /// <summary>
        /// 表示するページStrategyの取得
        /// </summary>
        private IDistSettingWizardStrategy DevAuthPageStrategy
        {
            get { return m_allAuthDevicePageStrategy; }
        }

        /// <summary>
        /// 表示するページStrategyの取得
        /// </summary>
        private IDistSettingWizardStrategy BackupSelectPageStrategy
        {
            get { return m_backupSelectPageStrategy; }
        }

        /// <summary>
        /// 表示するページStrategyの取得
        /// </summary>
        private IDistSettingWizardStrategy BackupDistTypeSelPageStrategy
        {
            get { return m_backupDistTypeSelPageStrategy; }
        }

        /// <summary>
        /// 表示するページStrategyの取得
        /// </summary>
        private IDistSettingWizardStrategy TaskSettingPageStrategy
        {
            get { return m_taskSettingPageStrategy; }
        }

        /// <summary>
        /// 表示するページStrategyの取得
        /// </summary>
        private IDistSettingWizardStrategy TaskConfirmPageStrategy
        {
            get { return m_taskConfirmPageStrategy; }
        }

        /// <summary>
        /// 表示するページStrategyの取得
        /// </summary>
        private IDistSettingWizardStrategy TaskResultPageStrategy
        {
            get { return m_taskResultPageStrategy; }
        }

        /// <summary>
        /// 表示するページStrategyの取得
        /// </summary>
        private IDistSettingWizardStrategy FilterListPageStrategy
        {
            get { return m_filterListPageStrategy; }
        }

        /// <summary>
        /// 表示するページStrategyの取得
        /// </summary>
        private IDistSettingWizardStrategy AddFilterPageStrategy
        {
            get { return m_addFilterPageStrategy; }
        }

        /// <summary>
        /// 表示するページStrategyの取得
        /// </summary>
        private IDistSettingWizardStrategy EditFilterPageStrategy
        {
            get { return m_editFilterPageStrategy; }
        }

        /// <summary>
        /// ウィザードで扱うStrategy
        /// </summary>
        private static readonly IDistSettingWizardStrategy m_deviceSelectPageStrategy
            = DistSettingStrategies.DeviceSelectPage;

        /// <summary>
        /// ウィザードで扱うStrategy
        /// </summary>
        private static readonly IDistSettingWizardStrategy m_allAuthDevicePageStrategy
            = DistSettingStrategies.AuthDevicePage;

        /// <summary>
        /// ウィザードで扱うStrategy
        /// </summary>
        private static readonly IDistSettingWizardStrategy m_backupSelectPageStrategy
            = DistSettingStrategies.BackupSelectPage;

        /// <summary>
        /// ウィザードで扱うStrategy
        /// </summary>
        private static readonly IDistSettingWizardStrategy m_backupDistTypeSelPageStrategy
            = DistSettingStrategies.BackupDistTypeSelPage;

        /// <summary>
        /// ウィザードで扱うStrategy
        /// </summary>
        private static readonly IDistSettingWizardStrategy m_taskSettingPageStrategy
            = DistSettingStrategies.TaskSettingPage;

        /// <summary>
        /// ウィザードで扱うStrategy
        /// </summary>
        private static readonly IDistSettingWizardStrategy m_taskConfirmPageStrategy
            = DistSettingStrategies.TaskConfirmPage;

        /// <summary>
        /// ウィザードで扱うStrategy
        /// </summary>
        private static readonly IDistSettingWizardStrategy m_taskResultPageStrategy
            = DistSettingStrategies.TaskResultPage;

        /// <summary>
        /// ウィザードで扱うStrategy
        /// </summary>
        private static readonly IDistSettingWizardStrategy m_filterListPageStrategy
            = DistSettingStrategies.PageFilterList;

        /// <summary>
        /// ウィザードで扱うStrategy
        /// </summary>
        private static readonly IDistSettingWizardStrategy m_addFilterPageStrategy
            = DistSettingStrategies.PageAddFilter;

        /// <summary>
        /// ウィザードで扱うStrategy
        /// </summary>
        private static readonly IDistSettingWizardStrategy m_editFilterPageStrategy
            = DistSettingStrategies.PageEditFilter;

        /// <summary>
        /// メニューパス
        /// </summary>
        private static readonly List<string> m_menuPath = new List<string>(new string[] {
            Constants_Common.PINFO_MENUCATEGORY,
            Constants_Common.PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT,
            Constants_Common.PINFO_MENUFOLDER_SETTINGDATAEDITTASK,
            Constants_Common.PINFO_MENU_DISTRIBUTESETTING});

        /// <summary>
        /// ビューステートに保存するキー
        /// </summary>
        private string m_sessionkey = Constants_DistributeSettingDataWizard.PAGE_SESSION_KEY;

        /// <summary>
        /// タスクのモードを返却する
        /// </summary>
        Constants_Common.TaskMode TaskMode
        {
            get
            {
                Constants_Common.TaskMode taskMode = Constants_Common.TaskMode.NewTask;
                // Falls back to NewTask when the ViewState entry is missing or holds a value of
                // another type. A first request that received no edit or recover call therefore
                // behaves as a new task.
                if (ViewState[Constants_DistributeSettingDataWizard.VIEWSTATE_TASKMODE] != null && ViewState[Constants_DistributeSettingDataWizard.VIEWSTATE_TASKMODE] is Constants_Common.TaskMode)
                {
                    taskMode = (Constants_Common.TaskMode)ViewState[Constants_DistributeSettingDataWizard.VIEWSTATE_TASKMODE];
                }
                return taskMode;
            }
            set
            {
                // Kept in ViewState, not session, so the mode lasts across the postbacks of this
                // page but starts again as NewTask when the wizard URL is requested afresh.
                ViewState[Constants_DistributeSettingDataWizard.VIEWSTATE_TASKMODE] = value;
            }
        }

        /// <summary>
        /// 中止機器配布 開始前に選択していたバックアップIDを返却する
        /// </summary>
        long OldBackupId
        {
            get
            {
                long backupId = 0;
                // Yields 0 while nothing has been stored, e.g. for a new task before any backup
                // was accepted. BackupSelectPageNextClicked compares the newly chosen backup id
                // against this value to decide whether the distribution type step must be
                // reinitialized.
                if (ViewState[Constants_DistributeSettingDataWizard.VIEWSTATE_OLDBACKUPID] != null && ViewState[Constants_DistributeSettingDataWizard.VIEWSTATE_OLDBACKUPID] is long)
                {
                    backupId = (long)ViewState[Constants_DistributeSettingDataWizard.VIEWSTATE_OLDBACKUPID];
                }
                return backupId;
            }
            set
            {
                // Written by BackupSelectPageOnLoad when an edited or recovered task already names
                // a backup, and by BackupSelectPageNextClicked after a backup is accepted.
                ViewState[Constants_DistributeSettingDataWizard.VIEWSTATE_OLDBACKUPID] = value;
            }
        }

        /// <summary>
        /// OnInitイベント
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnInit(EventArgs e)
        {
            // Tracing is started for this type before anything else, so the entry and exit lines
            // written below, and in later events of the request, are recorded.
            SrvcTrace.TraceStart(typeof(DamDistributeSettingDataWizard), Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // The matching exit line is written in the finally block, so it appears even when a
            // check fails or an exception is caught.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // The three checks below run in a fixed order: plugin active, then license, then menu
            // privilege. Each is skipped once an earlier one has shown the error page, so at most
            // one of these messages is displayed per request.
            try
            {
                //メニューからのリクエストを分配
                MenuRequestDispatcher.DispatchMenuRequest(HttpContext.Current, this);

                //配布のプラグインが非活性化していないかどうか確認する
                //プラグインの情報を取得する
                if (!m_isErrorPageDisplayed)
                {
                    // Reads the plugin's registration by its constant name. Only the Active flag
                    // is used here.
                    PluginInformation infoPlugin = new Framework.Plugin.Bll.Plugin().GetPluginInformation(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                    if (!infoPlugin.Active)
                    {
                        // false and null mean no system-error log entry is written; the message is
                        // the predefined plugin-paused text with the localized plugin name as the
                        // display name.
                        RedirectErrorPage(PredefinedErrorMessage.PluginPaused.ErrorMessage, resourceManager.GetL10nString("plugin_name"), false, null);
                    }
                }

                //ライセンスの有無を確認する
                if (!m_isErrorPageDisplayed)
                {
                    //ライセンスをチェック
                    Licensee licensee = new Licensee();
                    // A failed license check shows the predefined no-license message, again
                    // without a system-error log entry.
                    if (!licensee.VerifyLicense())
                    {
                        RedirectErrorPage(PredefinedErrorMessage.NoLicenseError.ErrorMessage, resourceManager.GetL10nString( "plugin_name" ), false, null );
                    }

                }

                //メニューへのアクセス権を持っているかチェック
                if (!m_isErrorPageDisplayed && PluginMenuInformation != null)
                {
                    AccessPrivilege access = new AccessPrivilege();
                    // The privilege is looked up for the current user id and this menu's id. An
                    // unknown user arrives here as id 0.
                    AccessInformation.Privilege privilege = access.GetPrivilege(UserID, PluginMenuInformation.PluginMenuId);
                    // Privilege values are compared by order, and anything below the menu's
                    // minimum is refused. The flag is set before RedirectErrorPage is called, so
                    // that method also writes the no-privilege system log entry; OnPreRender later
                    // clears the topic path for the same reason.
                    if (privilege < PluginMenuInformation.MinimumPrivilege)
                    {
                        m_isNoPrivilegeError = true;
                        RedirectErrorPage(PredefinedErrorMessage.NoPrivilegeError.ErrorMessage, resourceManager.GetL10nString("plugin_name"), false, null);
                    }
                }

                // Runs even after an error page was shown, because it is outside the guarded
                // blocks. It must run in OnInit: LoadViewState and Page_Load reach changeStrategy,
                // which clears and refills m_operationBars, and that happens only after OnInit.
                customInitializeComponent();

                //ベースクラスを呼び出す。
                base.OnInit(e);
            }
            catch (ThreadAbortException)
            {
                //ここで例外処理を行うべきではない。
                //この例外はThreadAbortExceptionはResponse.Redirectを
                //実行すれと生じる、正常動作時に生じる例外のため、
                //ここで何もしない
            }
            catch (SrvcDataBaseException errDB)
            {
                // Database failures are logged with the service-specific formatter, then shown as
                // a system error with the wizard's localized name, and also written to the system
                // log.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                // true plus the exception makes RedirectErrorPage add a system-error log entry
                // before showing the page.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception errOther)
            {
                // Any other failure takes the same path, but with the general error formatter.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(errOther));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errOther);
            }
            finally
            {
                // Written in finally, so every exit path, including the caught thread abort,
                // records the exit trace.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ビューステートを保存する
        /// </summary>
        /// <returns>ステートの内容</returns>
        protected override object SaveViewState()
        {
            // SaveViewState and LoadViewState agree on a two-slot layout: slot 0 holds the current
            // strategy's position, slot 1 holds the base page's view state.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            object viewState = null;
            try
            {
                // The position is counted here instead of being stored as an object, because the
                // strategies are static singletons that are matched again by position on the next
                // request.
                int index = 0;
                object[] savedState = new object[2];

                // index grows only for non-null entries. Example: the current step is the
                // backup-select strategy, the third entry, and no entry is null, so savedState[0]
                // becomes 2. If m_currentStrategy matches no entry, slot 0 stays null and
                // LoadViewState restores no strategy.
                foreach (IDistSettingWizardStrategy strategy in m_strategies)
                {
                    if (strategy != null)
                    {
                        if (strategy == m_currentStrategy)
                        {
                            savedState[0] = index;
                        }
                        index++;
                    }
                }

                // Base view state goes in slot 1, so the controls' own state is kept beside the
                // strategy position.
                savedState[1] = base.SaveViewState();
                if (savedState != null)
                    viewState = savedState;
            }
            catch (SrvcDataBaseException e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(e));
                // On a failure, viewState stays null and the error page is shown; no state is
                // saved for the next postback.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, 
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, e);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
            return viewState;
        }

        /// <summary>
        /// ビューステートを保存する
        /// </summary>
        /// <param name="savedState">SaveViewStateにより保存したステート</param>
        protected override void LoadViewState(object savedState)
        {
            // Reverses SaveViewState on postbacks: it restores the current strategy from slot 0
            // and hands slot 1 to the base page.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                int index = 0;
                // The cast comes before the null test; a null savedState casts to a null array
                // without throwing, and the test below then skips all restoring.
                object[] savedStateArray = (object[])savedState;

                if (savedState != null)
                {
                    // Slot 0 is an int only when SaveViewState found the current strategy;
                    // otherwise no strategy is restored on this postback.
                    if (savedStateArray[0] is int)
                    {
                        index = (int)savedStateArray[0];
                        // Positions outside 0 to 9 (the array has ten entries) are ignored instead
                        // of throwing. Example: 2 selects the backup-select strategy, and 12 is
                        // skipped.
                        if (0 <= index && index < m_strategies.Length)
                        {
                            // Restoring through changeStrategy, rather than assigning the field,
                            // also resets the active view and rebuilds the operation bar buttons
                            // with their handlers, before postback events are raised later in the
                            // request.
                            changeStrategy(m_strategies[index]);
                        }
                    }
                    // The base page's view state is restored even when slot 0 was unusable.
                    base.LoadViewState(savedStateArray[1]);
                }
            }
            catch (SrvcDataBaseException errDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                // A failure while restoring shows the system error page; RaisePostBackEvent then
                // skips any click handling.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Page Loadイベント
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">EventArgs</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Sets up the master page for the menu, picks the first step on the first request,
            // then runs every strategy's load step.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Skipped entirely once an error page is shown, so no step sets up its controls
                // behind the error.
                if (!m_isErrorPageDisplayed && PluginMenuInformation != null)
                {
                    // The master page must be a PageMaster; any other master makes this cast
                    // throw, which the general catch turns into a system error.
                    PageMaster pageMaster = (PageMaster)this.Page.Master;
                    pageMaster.ActiveMenuId = PluginMenuInformation.PluginMenuId;
                    // The breadcrumb is built from the menu id on every request; the filter pages'
                    // PreRender handlers append their own entries to it.
                    pageMaster.CreateTopicPath(PluginMenuInformation.PluginMenuId);
                    // The page title is taken from the last breadcrumb entry just built.
                    pageMaster.Title = pageMaster.TopicPathLastItemName;
                    if (!IsPostBack)
                    {
                        // Checked only on the first request: with zero backups there is nothing to
                        // distribute, so the breadcrumb is cleared and an error shown instead of
                        // the first step.
                        bool isHave = isHaveBackupFile();
                        if (!isHave)
                        {
                            // Clearing the path before showing the error keeps the menu breadcrumb
                            // from appearing above the error message.
                            pageMaster.ClearTopicPath();
                            RedirectErrorPage(resourceManager.GetL10nString("TaskWizard_BackupFileList_Empty"), resourceManager.GetL10nString("menu_dist_setting_name"), false, null);
                        }
                        else
                        {
                            // Records the function name in session for this page; nothing else in
                            // this page reads it back.
                            SessionAccesser.SetData(Constants_Common.session_FuncName, "Distribute SettingData", this.Page);
                            // The first request always starts at device selection. On postbacks
                            // the current strategy comes from LoadViewState instead.
                            changeStrategy(DevSelectPageStrategy);
                        }
                    }
                    // Every strategy, not only the active one, gets OnLoad along with a flag
                    // saying whether it is current. The loop follows array order, from device
                    // select first to edit filter last, and skips null entries.
                    foreach (IDistSettingWizardStrategy strategy in m_strategies)
                    {
                        if (strategy != null)
                        {
                            // The page itself is passed, so a strategy can reach this page's
                            // members.
                            strategy.OnLoad(this, strategy == m_currentStrategy);
                        }
                    }
                }
            }
            catch (SrvcDataBaseException errDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// バックアップファイルの有無をチェックする
        /// </summary>
        private bool isHaveBackupFile()
        {
            // Answers whether at least one backup exists at all; Page_Load uses the answer to
            // refuse to start the wizard when there is none.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            bool isHave = false;
            try
            {
                BackupLogic backupLogic = new BackupLogic();
                // A new BackupFilter with no settings is passed, so the count covers whatever
                // GetAllBackupInfo returns for an unset filter.
                DataAccess.Model.Filter.BackupFilter backupFilter = new DataAccess.Model.Filter.BackupFilter();
                List<BackupInfo> backupList = backupLogic.GetAllBackupInfo(backupFilter);
                // Any count above 0 is enough. Example: 0 backups leaves isHave false, so
                // Page_Load shows the empty-list error.
                if (backupList.Count > 0)
                {
                    isHave = true;
                }
            }
            catch (SrvcDataBaseException treatException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(treatException));
                // Errors are logged here and rethrown, so Page_Load's handlers still show the
                // system error page.
                throw;
            }
            catch (Exception treatException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(treatException));
                // Same for non-database errors: they are logged, then rethrown unchanged.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
            return isHave;
        }

        /// <summary>
        /// OnLoadCompleteイベント
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnLoadComplete(EventArgs e)
        {
            // Runs after the postback event handlers, so m_currentStrategy is the step a handler
            // may just have switched to; title, step count and guidance here describe the page
            // about to render.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Guarded like Page_Load; m_currentStrategy is read without a null test, so this
                // relies on a strategy having been set by LoadViewState or Page_Load.
                if (!m_isErrorPageDisplayed && PluginMenuInformation != null)
                {
                    // プログレスバーに表示するステップを表示する。
                    if (1 <= m_currentStrategy.Step && m_currentStrategy.Step <= TOTAL_STEPS)
                    {
                        // Steps 1 to 6 show as "n of 6". A strategy whose Step is outside that
                        // range, such as 0 or 7, gets a bar shown as 1 of 1 instead.
                        asp_topOperationBar.TotalSteps = TOTAL_STEPS;
                        // Example: the backup-select strategy with Step 3 shows 3 of 6.
                        asp_topOperationBar.CurrentStep = m_currentStrategy.Step;
                    }
                    else
                    {
                        asp_topOperationBar.TotalSteps = 1;
                        asp_topOperationBar.CurrentStep = 1;
                    }

                    // タイトル
                    asp_topOperationBar.Title = resourceManager.GetL10nString(m_currentStrategy.Title);

                    //ガイダンス
                    if (m_currentStrategy.Guidance.Length.Equals(Constants_Common.INT_ZERO))
                    {
                        // An empty guidance key means no guidance text, rather than a resource
                        // lookup with an empty key.
                        asp_guidance.Text = string.Empty;  //ガイダンスを表示しない
                    }
                    else
                    {
                        // Guidance holds a resource key, not display text. It is looked up here
                        // each request, so it follows the active step.
                        asp_guidance.Text = resourceManager.GetL10nString(m_currentStrategy.Guidance);
                    }

                    //デフォルトのHelpIdを設定するページはhelpIdの取得部分を記述しなくても動く
                    if (m_currentStrategy.HelpId != null)
                    {
                        // A null HelpId leaves the operation bars' existing help id in place; only
                        // strategies that supply one override it.
                        m_operationBars.HelpId = m_currentStrategy.HelpId;
                    }
                }
            }
            catch (SrvcDataBaseException errDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage
                                  , resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage
                                  , resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// PreRenderイベント
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnPreRender(EventArgs e)
        {
            // Lets each strategy finish its output; the active one can override what
            // OnLoadComplete set.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // Base PreRender runs first, so child controls' PreRender has happened before the
                // strategies adjust the page.
                base.OnPreRender(e);

                // Unlike Page_Load and OnLoadComplete, this loop is not guarded by the error flag,
                // so strategies' PreRender runs even after an error page was shown.
                foreach (IDistSettingWizardStrategy strategy in m_strategies)
                {
                    if (strategy != null)
                    {
                        // The active strategy runs after OnLoadComplete, so it can replace the
                        // guidance set there, as DeviceSelectPageOnPreRender does in recovery
                        // mode.
                        strategy.OnPreRender(this, (strategy == m_currentStrategy));
                    }

                }
                // With a privilege error the menu breadcrumb built in Page_Load would show a menu
                // the user may not open, so it is cleared.
                if (m_isNoPrivilegeError)
                {
                    // Same PageMaster cast as in Page_Load; a different master throws and is
                    // reported as a system error.
                    PageMaster pageMaster = (PageMaster)this.Page.Master;
                    pageMaster.ClearTopicPath();
                }
            }
            catch (SrvcDataBaseException errDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage
                                  , resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage
                                  , resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 新規タスクの作成し表示を行う
        /// </summary>
        public void CreateNewTask()
        {
            // Only writes trace lines. New-task mode needs no ViewState entry, because TaskMode
            // already falls back to NewTask.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fine, "NewTask");
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 登録済みタスクの内容を詳細を表示する。
        /// </summary>
        /// <param name="i_registeredTaskId">登録済みタスクID</param>
        public void DisplayTaskDetails(int i_registeredTaskId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                //登録済みタスクの詳細を表示する。
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fine, "DamRegisteredTaskDetail");
                // Server.Transfer ends the current request by aborting the thread, which the next
                // catch absorbs; false means this page's form and query values are not passed to
                // the target page.
                Server.Transfer(ResolveUrl(Constants_Common.ASPX_REGISTERED_TASK_DETAIL), false);
            }
            catch (ThreadAbortException)
            {
                //ここで例外処理を行うべきではない。
                //この例外はThreadAbortExceptionはResponse.Redirectを
                //実行すれと生じる、正常動作時に生じる例外のため、
                //ここで何もしない
            }
            catch (SrvcDataBaseException errDB)
            {
                // Only a failure other than the abort reaches here, e.g. a failing URL resolution
                // or target page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 実行済みタスクの内容を詳細を表示する。
        /// </summary>
        /// <param name="i_executedTaskId">実行済みタスクID</param>
        public void DisplayTaskExecutionDetails(int i_executedTaskId)
        {
            // Works like DisplayTaskDetails but transfers to the executed-task detail page.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                //実行済みタスクの詳細を表示する。
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fine, "DamExecutedTaskDetail");
                // Same transfer and abort handling as above; the form and query collections are
                // not preserved.
                Server.Transfer(ResolveUrl(Constants_Common.ASPX_EXECUTED_TASK_DETAIL), false);
            }
            catch (ThreadAbortException)
            {
                //ここで例外処理を行うべきではない。
                //この例外はThreadAbortExceptionはResponse.Redirectを
                //実行すれと生じる、正常動作時に生じる例外のため、
                //ここで何もしない
            }
            catch (SrvcDataBaseException errDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 登録済みタスクの編集を行う
        /// </summary>
        /// <param name="i_registeredTaskId">登録済みタスクID</param>
        public void EditRegisteredTask(int i_registeredTaskId)
        {
            // Only the mode is stored here. getTaskData later reads the task to edit from the
            // "task id to edit/recover" context key and loads it when the device-select step first
            // loads.
            TaskMode = Constants_Common.TaskMode.EditTask;
        }

        /// <summary>
        /// 実行済みタスクのリカバーを行う
        /// </summary>
        /// <param name="i_executedTaskId">実行済みタスクID</param>
        public void RecoverExecutedTask(int i_executedTaskId)
        {
            // Same as EditRegisteredTask but for recovery; getTaskData then loads the task from
            // the executed task log.
            TaskMode = Constants_Common.TaskMode.RecoveryTask;
        }

        /// <summary>
        /// 画面を切り替える
        /// </summary>
        /// <param name="i_strategy">切り替え先のStrategy</param>
        private void changeStrategy(IDistSettingWizardStrategy i_strategy)
        {
            // Single place where the current step changes; LoadViewState, Page_Load and every
            // Next, Back or filter handler go through it.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // A null target is ignored, so the current strategy, view and buttons stay as they
                // were.
                if (i_strategy != null)
                {
                    // 画面切り替えを必要とするタイミングが違うので、ここでViewの移動を行う
                    // m_currentStrategy = （新しい Strategy）
                    m_currentStrategy = i_strategy;
                    // The view follows the strategy's ViewIndex. The switch is done here, not at
                    // render time, because calls arrive at different lifecycle points: view-state
                    // load, page load or a click handler.
                    asp_mlvWizardPages.ActiveViewIndex = m_currentStrategy.ViewIndex;

                    // OperationBarの初期化
                    m_operationBars.ClearButtons();
                    // Buttons are cleared first so the previous step's buttons and handlers do not
                    // remain; the new strategy is then handed this page to add its own.
                    m_currentStrategy.InitializeOperationBar(this);
                }
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                // Errors are rethrown so the calling event handler shows the error page and the
                // step stays unchanged from the user's view.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// エラー処理を行う。
        /// </summary>
        /// <param name="i_message">エラーメッセージ</param>
        /// <param name="i_display">メニューパス名</param>
        /// <param name="i_isWriteSystemLog">システムログへの出力有無</param>
        /// <param name="i_ex">例外情報</param>
        private void RedirectErrorPage(string i_message, string i_display, bool i_isWriteSystemLog, Exception i_ex)
        {
            // If the master page does not implement IErrorPage, nothing is logged or shown, but
            // the flag below is still set and normal processing stops.
            IErrorPage iErrorPage = this.Master as IErrorPage;
            if (iErrorPage != null)
            {
                // A system-error log entry needs both the request flag and an exception; the
                // plugin-paused, license and empty-backup cases pass false and null and write
                // none.
                if (i_isWriteSystemLog && i_ex != null)
                {
                    iErrorPage.AddSystemLogSystemError(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex);
                }

                //権限がない場合
                //システムログにも出力する
                if (m_isNoPrivilegeError)
                {
                    // Set by OnInit's privilege check before it calls this method; from then on,
                    // every later call in the same request also writes this entry.
                    iErrorPage.AddSystemLogNoPrivilege(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                }
                // i_message is the text shown, i_display the name shown with it, here always a
                // localized plugin or wizard name.
                iErrorPage.DisplayErrorPage(i_message, i_display);
            }
            //エラーページを表示した
            //以降のイベント処理ではエラーページ
            //以外の通常ページの表示処理を行わないようにする。
            m_isErrorPageDisplayed = true;
        }

        /// <summary>
        /// m_isErrorPageDisplayedがTrueであった場合
        /// 処理を何もしない。
        /// </summary>
        /// <param name="i_sourceControl">イベント発行元コントロール</param>
        /// <param name="i_eventArgument">イベント引数</param>
        protected override void RaisePostBackEvent(IPostBackEventHandler i_sourceControl, string i_eventArgument)
        {
            // Skipping the base call means no button handler runs once OnInit, LoadViewState or
            // Page_Load has shown the error page, so no step change or registration happens behind
            // it.
            if (m_isErrorPageDisplayed)
            {
                //エラーページを表示していた場合はここで処理を抜ける
                return;
            }
            // Normal path: the base page dispatches the event to the control that raised it, e.g.
            // a Next or Back button added through changeStrategy.
            base.RaisePostBackEvent(i_sourceControl, i_eventArgument);
        }

        /// <summary>
        /// エラー発生後、エラーページを開く
        /// </summary>
        public void ChangeErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            // Public entry that always uses the wizard's localized name as the display name; the
            // caller chooses the message and whether to log.
            RedirectErrorPage(i_message, resourceManager.GetL10nString("menu_dist_setting_name"), i_isWriteSystemLog, i_ex);
        }

        /// <summary>
        /// ページを変更する
        /// </summary>
        public void ChangePage(Constants_Common.ChangePageID i_changePageID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// 終了処理（キャンセル）
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        protected void cancelClicked(object i_sender, EventArgs i_evet)
        {
            // Leaves the wizard without saving; the collected session entries are left in place.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // The parent menu id is appended as text. Example: ParentMenuId 12 redirects to
                // URL_MENU_TOP followed by "12". Response.Redirect then aborts the thread, which
                // is caught below.
                Response.Redirect(
                    ResolveUrl(Constants_Common.URL_MENU_TOP + PluginMenuInformation.ParentMenuId.ToString()));
            }
            catch (ThreadAbortException)
            {
                //ここで例外処理を行うべきではない。
                //この例外はThreadAbortExceptionはResponse.Redirectを
                //実行すれと生じる、正常動作時に生じる例外のため、
                //ここで何もしない
            }
            catch (Exception err)
            {
                // Only failures other than the redirect abort reach here, e.g. a menu lookup error
                // from PluginMenuInformation.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 終了処理（メニュートップページへ）
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        private void ToMenuTopClicked(object i_sender, EventArgs i_evet)
        {
            // Same target as cancelClicked; it is added as the result page's menu-top button after
            // a task was registered.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Builds the same menu-top URL from the parent menu id; the abort that follows the
                // redirect is caught below.
                Response.Redirect(
                    ResolveUrl(Constants_Common.URL_MENU_TOP + PluginMenuInformation.ParentMenuId.ToString()));
            }
            catch (ThreadAbortException)
            {
                //ここで例外処理を行うべきではない。
                //この例外はThreadAbortExceptionはResponse.Redirectを
                //実行すれと生じる、正常動作時に生じる例外のため、
                //ここで何もしない
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 操作バーの初期化
        /// </summary>
        private void customInitializeComponent()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                m_operationBars = new OperationBarCollection();
                m_operationBars.Add(asp_topOperationBar);
                m_operationBars.Add(asp_bottomOperationBar);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        #region DeviceSelectPageのStrategy

        /// <summary>
        /// 機器選択ページOperationBarの初期化
        /// </summary>
        internal void DeviceSelectPageInitializeOperationBar()
        {
            // Adds Next with a client-side check, and Cancel with a confirmation script.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Builds a warning dialog script with only an OK button and the no-device-selected
                // message. It is then inserted into the Next button's client script as argument
                // {0} of JS_DEVICE_SELECT_CALL.
                string scriptConf = DialogHelper.MakeConfirmScript(
                    DialogHelper.Icon.WARNING, resourceManager.GetL10nString("ConfirmMsg_NoSelectDevice")
                    , DialogHelper.Button.OK, false);

                // Next gets both a server handler and client script; the server handler runs only
                // if the client script lets the postback go through.
                m_operationBars.AddButton(PredefinedButtonName.Next,
                                          new EventHandler(DeviceSelectPageNextClicked),
                                          string.Format(Constants_Common.JS_DEVICE_SELECT_CALL, scriptConf));

                //モジュールの名前を取得
                string title = resourceManager.GetL10nString("menu_dist_setting_name");

                // キャンセルボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Cancel, new EventHandler(cancelClicked)
                                          , DamUIUtility.GetCancelScript(title));
            }
            catch (Exception err)
            {
                // Errors are rethrown to changeStrategy, which rethrows them to the event handler
                // that shows the error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 機器選択ページのページロード時にフィルターイベントを入れる。
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        internal void DeviceSelectPageOnLoad(bool i_active)
        {
            // Prefills the selection on the first request for edited or recovered tasks, then
            // configures the device selection control on every request.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Prefill happens only on the first request; on postbacks the control keeps the
                // user's current choices.
                if (!IsPostBack)
                {
                    // Called for every mode, including new tasks, because getTaskData also stores
                    // the TaskData in session, where later steps and registration read it.
                    TaskData task = getTaskData();
                    // Only edit and recovery have earlier choices to restore; a new task starts
                    // with nothing selected.
                    if (TaskMode.Equals(Constants_Common.TaskMode.EditTask) || TaskMode.Equals(Constants_Common.TaskMode.RecoveryTask))
                    {
                        //値の設定
                        List<EditInfoGroup> groups = new List<EditInfoGroup>();
                        // The lists start empty and are filled by GetDeviceInfoList through ref
                        // from the loaded task.
                        List<EditInfoDevice> devices = new List<EditInfoDevice>();
                        DistributeSettingData logic = new DistributeSettingData();
                        // Converts the saved task's targets into group and device entries that the
                        // selection control accepts.
                        logic.GetDeviceInfoList(task, ref groups, ref devices);
                        // Pushes the restored groups and devices into the selection control as its
                        // current selection.
                        DeviceSelectPage.SetSelectTarget(groups, devices);
                    }
                }

                //フィルターリンククリック時
                EventHandler fileterEventHandler = new EventHandler(filterEvent);
                //呼び出すメソッドを登録する。
                DeviceSelectPage.FilterEvent = fileterEventHandler;
                //機器ツールバー表示
                DeviceSelectPage.AddDeviceToolBar(1);
                // These settings and delegates, together with the filter handler set above, are
                // applied on every request, because delegates assigned in code are not kept
                // between requests. The device toolbar ids go in as 1, 2, 5, 3, in that order.
                DeviceSelectPage.AddDeviceToolBar(2);
                // Second and third device toolbar entries; each is added by its numeric id.
                DeviceSelectPage.AddDeviceToolBar(5);
                // Last device toolbar entry.
                DeviceSelectPage.AddDeviceToolBar(3);
                //追加機器最大数　機器追加　ダイアログに表示される
                DeviceSelectPage.AddMaxCount = Constants_Common.VALUE_MAX_ADDDEVICECOUNT;

                //グループリスト表示　サポートする
                DeviceSelectPage.GroupListVisible = true;

                //グループツールバー表示
                DeviceSelectPage.AddGroupToolBar(1);
                // The group toolbar uses the same ids in the same order: 1, 2, 5, 3.
                DeviceSelectPage.AddGroupToolBar(2);
                // Middle group toolbar entries.
                DeviceSelectPage.AddGroupToolBar(5);
                // Last group toolbar entry; the default filter and the exception handler are wired
                // after it.
                DeviceSelectPage.AddGroupToolBar(3);

                //グループリスト(上部)に表示するフィルタのデフォルト機能を実装するので
                DeviceSelectPage.DefFilter = new DefaultFilter_ipv6(defaultFilter);

                //エラー発生時
                DeviceSelectPage.NotifyExceptionEvent += new NotifyException(DevNotifyException);
            }
            catch (SrvcDataBaseException errDB)
            {
                // A database failure while restoring the task's devices shows the system error
                // page; the remaining control setup is skipped.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 機器選択ページのPreRender時処理
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        public void DeviceSelectPageOnPreRender(bool i_active)
        {
            // Acts only when device selection is the current step: recovery guidance and the
            // first-time session flag.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Inactive calls do nothing, so these session and guidance changes happen only
                // while the step is shown.
                if (i_active)
                {
                    // Runs after OnLoadComplete, so in recovery mode this text replaces the
                    // strategy's default guidance, and only for this step.
                    if (TaskMode.Equals(Constants_Common.TaskMode.RecoveryTask))
                    {
                        asp_guidance.Text = resourceManager.GetL10nString("DeviceSelect_DistSettingDataGuidance_Recovery");
                    }

                    // 値を初期化
                    if (SessionAccesser.GetData(Constants_Common.session_FirstTime, this.Page) == null)
                    {
                        // Set only when absent and removed by DeviceSelectPageNextClicked, so the
                        // flag is true from the step's first display until the user first moves
                        // past it.
                        SessionAccesser.SetData(Constants_Common.session_FirstTime, true, this.Page);
                    }
                }
            }
            catch (SrvcDataBaseException errDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 機器選択ページ　次へ処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        private void DeviceSelectPageNextClicked(object i_sender, EventArgs i_evet)
        {
            // Saves the selection, prepares the authentication and backup steps for it, then moves
            // on.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Both lists start empty and are filled by GetSelectInfo through ref.
                List<SelectDeviceData_ipv6> selectDeviceList = new
                    List<SelectDeviceData_ipv6>();
                // Group selections are kept separate from device selections all the way to task
                // registration.
                List<SelectGroupData> selectGroupList = new
                    List<SelectGroupData>();

                // Reads the user's current group and device choices from the selection control.
                DeviceSelectPage.GetSelectInfo(ref selectGroupList, ref selectDeviceList);

                // Stored under the page prefix so TaskSettingPageNextClicked and
                // TaskConfirmPageRegisterClicked can read the selection on later postbacks.
                SessionAccesser.SetData(m_sessionkey +
                    Constants_DistributeSettingDataWizard.SESSION_SELECTDEVICELIST, selectDeviceList, this.Page);
                // Group list is stored the same way, under its own key.
                SessionAccesser.SetData(m_sessionkey +
                    Constants_DistributeSettingDataWizard.SESSION_SELECTDEVICEGROUPLIST, selectGroupList, this.Page);

                // The device logic object is used twice below: for the authentication list and for
                // the LEA check.
                DeviceLogic logic = new DeviceLogic();
                // Per the inline note, the target type here does not matter; the schedule step
                // decides the final target.
                DeviceTargetType type = DeviceTargetType.All; //タスク設定ページでターゲットを決める為、ここの条件はなんでもよい
                // Returns a Hashtable of authentication data keyed by device id text; it is handed
                // to the authentication step unchanged.
                Hashtable deviceAuthList = logic.GetDeviceAuthList(UserID, selectDeviceList, selectGroupList, type);
                
                // The authentication step is filled now, so it shows entries for the devices just
                // chosen when it becomes active.
                AuthDevicePage.SetAuthDeviceList(deviceAuthList);

                // The ids are rebuilt from the table's keys, so only devices the lookup returned
                // take part in the LEA check.
                List<long> IdList = new List<long>();
                foreach (string k in deviceAuthList.Keys)
                {
                    // Each key is parsed as a long; a non-numeric key throws FormatException,
                    // which the general catch shows as a system error.
                    IdList.Add(long.Parse(k));
                }
                // A filter holding just the device ids is enough for the LEA check.
                DataAccess.Model.Filter.DeviceFilter deviceFilter = 
                    new DataAccess.Model.Filter.DeviceFilter();
                // Example: keys "7" and "9" become the list [7, 9].
                deviceFilter.DeviceIDs = IdList;
                // True when every listed device is an LEA device; the result narrows the backups
                // offered at the next backup step.
                bool isAllLeaDevice = logic.CheckIsALLLEADevice(deviceFilter);
                // The flags chosen here decide which backup kinds the backup list offers.
                if(isAllLeaDevice)
                {
                    // Example: all selected devices are LEA, so only LEA backups are listed; one
                    // non-LEA device widens the list to Configuration, Preference and LEA.
                    BackupSelectPage.GetDataType = BackupType.LEA;
                }
                else
                {
                    // The three flags are combined with |, so all three backup kinds are offered.
                    BackupSelectPage.GetDataType = BackupType.Configuration | BackupType.Preference | BackupType.LEA;
                }
                //初期起動時のタスク作成・編集・リカバリ時のみ、TASKIDをつかって変更を行うことを防止するため、
                //一度選択したデバイスの情報操作してしまったら、そのフラグを削除する。
                SessionAccesser.RemoveData(Constants_Common.session_FirstTime, this.Page);

                // Moves to the authentication step only after all of the above succeeded; any
                // exception leaves the user on device selection with the error page.
                changeStrategy(DevAuthPageStrategy);
            }
            catch (SrvcDataBaseException errDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage
                                  , resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage
                                  , resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 機器選択フィルターのデフォルト機能
        /// </summary>
        /// <param name="io_list">機器情報リスト</param>
        private void defaultFilter(ref List<DeviceInfo_IPv6> io_list )
        {
          // Receives the selection control's device list and replaces it with the filtered
          // version.
          SrvcTrace.WriteLine( SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString() );

          try
          {
            DeviceLogic logic = new DeviceLogic();
            // The ref parameter is replaced by the list the logic returns, so the caller sees the
            // filtered list, not its original.
            io_list = logic.DeviceSelectDefaultFilter_Eagle(io_list);
          }
          catch( Exception ex )
          {
            SrvcTrace.WriteLine( SrvcTrace.TraceLevel.Error,  SrvcTrace.ErrorString(ex) );
            // Rethrown so the selection control's own error path deals with it.
            throw;
          }
          finally
          {
            SrvcTrace.WriteLine( SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString() );
          }
        }

        /// <summary>
        /// 例外発生時のイベント
        /// </summary>
        /// <param name="ex">発生した例外</param>
        private void DevNotifyException(Exception ex)
        {
            // Wired as the selection control's exception event; any exception the control reports
            // becomes a logged system error page.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            // true plus the exception writes a system-error log entry for the reported failure.
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                            resourceManager.GetL10nString("menu_dist_setting_name"), true, ex);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// フィルタリンククリック
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">EventArgs</param>
        protected void filterEvent(object sender, EventArgs e)
        {
            // Raised by the selection control's filter link.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // The list is reloaded before switching, so the filter view shows current entries.
                PageFilterList.LoadFilterList();
                // Switching sets the filter-list view and its single back button.
                changeStrategy(FilterListPageStrategy);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// タスク情報を取得する
        /// </summary>
        /// <returns>タスク情報</returns>
        private TaskData getTaskData()
        {
            // Builds the TaskData for the current mode, stores it in session and returns it.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            // The default object is kept for new tasks and replaced by the loaded one when
            // editing.
            TaskData taskData = new TaskData();
            // The task logic is used only by the edit branch.
            TaskLogic logic = new TaskLogic();
            // Three branches: edit loads a registered task, recovery loads an executed task log,
            // and anything else starts a new task.
            if (TaskMode.Equals(Constants_Common.TaskMode.EditTask))
            {
                // Writes the mode into ViewState explicitly; the branch is only entered when it
                // already holds EditTask.
                TaskMode = Constants_Common.TaskMode.EditTask;
                // The id comes from the context key, with 0 when the key is missing.
                int taskId = HttpContextKey.GetInt(System.Web.HttpContext.Current, "task id to edit/recover", Constants_Common.INT_ZERO);

                // Loads the stored task so its device, backup and type choices can be prefilled in
                // later steps.
                taskData = logic.GetTaskDataFromDB(taskId);
                // A task with no TaskInfo gets an empty one, so UserID and Type can still be set
                // below; a TaskInfo of any other type throws, and the caller shows it as a system
                // error.
                if (taskData.TaskInfo == null)
                {
                    taskData.TaskInfo = new DistributeSettingDataTask();
                }
                else if (!(taskData.TaskInfo is DistributeSettingDataTask))
                {
                    // This exception is caught by DeviceSelectPageOnLoad and turned into the
                    // system error page.
                    throw new Exception("Get taskdata from db is error");
                }
                // Name and comment come from the registered task record, not from TaskInfo.
                Framework.Task.RegisteredTask.Bll.RegisteredTask registerTask = new Framework.Task.RegisteredTask.Bll.RegisteredTask();
                // Same task id as the one loaded above.
                Framework.Task.RegisteredTask.Model.RegisteredTaskInfo registerInfo = registerTask.Get(taskId);
                // This name is later shown on the result page and in the edit panel's title.
                taskData.TaskName = registerInfo.TaskName;
                taskData.TaskComment = registerInfo.Comment;
                // EDIT state tells later steps, including TaskConfirmPageBackClicked, that the
                // edit panel belongs on screen.
                taskData.State = TaskData.TASK_STATE.EDIT;
                // Only the edit branch sets TaskInfo.TaskID; the recovery branch keeps whatever
                // GetRecoveryTask returned.
                taskData.TaskInfo.TaskID = taskId;
                //ページ上部にタスク名を表示する
                asp_pnlEditTask.Visible = true;
                // The task name is HTML-encoded before it is joined to the localized title,
                // because it goes straight into a Label's Text.
                asp_lblEditTaskTitle.Text = resourceManager.GetL10nString("TaskWizard_Edit_Title")
                                            + DamUIUtility.HtmlEncode(taskData.TaskName);
            }
            else if (TaskMode.Equals(Constants_Common.TaskMode.RecoveryTask))
            {
                // Writes the recovery mode into ViewState explicitly; the branch is only entered
                // when it already holds RecoveryTask.
                TaskMode = Constants_Common.TaskMode.RecoveryTask;
                // Same context key and 0 default as the edit branch, but the id here refers to an
                // executed task.
                int taskId = HttpContextKey.GetInt(System.Web.HttpContext.Current, "task id to edit/recover", Constants_Common.INT_ZERO);

                // Recovery reads from the executed task log instead of the registered tasks.
                TaskLogLogic EXlogic = new TaskLogLogic();
                // The recovered TaskInfo is checked below exactly as in the edit branch: null
                // becomes empty, any other type throws.
                taskData.TaskInfo = EXlogic.GetRecoveryTask(taskId);
                // Null means nothing could be recovered, so an empty distribution task is used
                // instead.
                if (taskData.TaskInfo == null)
                {
                    taskData.TaskInfo = new DistributeSettingDataTask();
                }
                else if (!(taskData.TaskInfo is DistributeSettingDataTask))
                {
                    // Same error path as the edit branch: the caller shows a system error.
                    throw new Exception("Get taskdata from db is error");

                }
                // Name and comment come from the executed task record.
                Framework.Task.ExecutedTask.Bll.ExecutedTask executedTaskBll = new Framework.Task.ExecutedTask.Bll.ExecutedTask();
                // Looked up with the same executed-task id.
                Framework.Task.ExecutedTask.Model.ExecutedTaskInfo executedInfo = executedTaskBll.Get(taskId);
                // Shown later in the panel title and on the result page.
                taskData.TaskName = executedInfo.TaskName;
                taskData.TaskComment = executedInfo.Comment;
                // RECOVER state makes TaskConfirmPageBackClicked show the panel again.
                taskData.State = TaskData.TASK_STATE.RECOVER;
                //ページ上部にタスク名を表示する
                asp_pnlEditTask.Visible = true;
                // Recovery uses its own localized title prefix before the encoded task name.
                asp_lblEditTaskTitle.Text = resourceManager.GetL10nString("TaskWizard_Recover_Title")
                                            + DamUIUtility.HtmlEncode(taskData.TaskName);
            }
            else
            {
                //新規タスク作成時
                taskData.State = TaskData.TASK_STATE.NEW;
                // New tasks get an empty distribution task, so the lines below can fill in the
                // user and type.
                taskData.TaskInfo = new DistributeSettingDataTask();
            }
            //ログイン中のユーザーID
            //Session["user id"]のキーが見つからない場合は0
            taskData.TaskInfo.UserID = UserID;
            // The type is always set to DistributeSetting, whichever branch ran.
            taskData.TaskInfo.Type = Common.Definition.TaskType.DistributeSetting;
            //セッション保存
            SessionAccesser.SetData(Constants_Common.SESSION_TASKDATA, taskData, this.Page);
            // The session copy written just above is the one the authentication, schedule and
            // confirmation steps read and update.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            // Returned so DeviceSelectPageOnLoad can prefill from it without reading the session
            // back.
            return taskData;
        }

        #endregion

        #region DevAuthPageのStrategy
        /// <summary>
        /// 機器認証ページ　重複ページロード時処理
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        internal void DeviceAuthPageOnLoad(bool i_active)
        {
            // Only writes trace lines; the authentication step is filled by
            // DeviceSelectPageNextClicked instead.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 機器認証　操作バーの初期化
        /// </summary>
        internal void DeviceAuthPageInitializeOperationBar()
        {
            // Adds Back, Next and Cancel, the same three buttons most middle steps use.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // 戻るボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Back, new EventHandler(DeviceAuthPageBackClicked));

                // 次へボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Next, new EventHandler(DeviceAuthPageNextClicked));

                //モジュールの名前を取得
                string title = resourceManager.GetL10nString("menu_dist_setting_name");

                // キャンセルボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Cancel, new EventHandler(cancelClicked)
                                          , DamUIUtility.GetCancelScript(title));
            }
            catch (Exception err)
            {
                // Rethrown to changeStrategy and then to the event handler.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 機器認証ページ　PreRender時処理
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        public void DeviceAuthPageOnPreRender(bool i_active)
        {
            // Only writes trace lines; this step has nothing to adjust before rendering.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 機器認証ページ　戻る処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        private void DeviceAuthPageBackClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // Before going back, the authentication entries are saved and the grouped error
            // display is cleared, so returning shows the user's input without stale errors.
            try
            {
                //認証グループ,デバイス系のタスク情報を保存
                AuthDevicePage.SaveData();
                //入力チェックエラー削除
                AuthDevicePage.DeleteCollectiveError();
                // 機器選択ページへ戻る
                changeStrategy(DevSelectPageStrategy);
            }
            catch (SrvcDataBaseException errDB)
            {
                // On failure the step stays on authentication behind the error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 機器認証ページ　次へ処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        private void DeviceAuthPageNextClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Filled by OnNextButton through out.
                List<DeviceAuthentication> deviceAuthList = null;
                // OnNextButton returns false when the input passes; any true result leaves the
                // user on this step.
                bool OnNextButton = AuthDevicePage.OnNextButton(out deviceAuthList);

                // false is the pass case, the same convention the later steps' Next handlers use.
                if (OnNextButton.Equals(false))
                {
                    // The grouped error display is cleared before moving on, so it does not
                    // reappear when the user returns.
                    AuthDevicePage.DeleteCollectiveError();
                    //セッション保存
                    TaskData taskData = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, this.Page) as TaskData;
                    // Missing session data gets a fresh TaskData, so the authentication list still
                    // reaches later steps, but that object lacks the mode, name and task info that
                    // getTaskData had set.
                    if (taskData == null)
                    {
                        // The fresh object is saved below, so later steps find TaskData in session
                        // again.
                        taskData = new TaskData();
                    }
                    //値の設定
                    taskData.DeviceAuthInfoList = deviceAuthList;
                    //セッション保存
                    SessionAccesser.SetData(Constants_Common.SESSION_TASKDATA, taskData, this.Page);
                    // Moves to backup selection only after the list was stored in session.
                    changeStrategy(BackupSelectPageStrategy);
                }
            }
            catch (SrvcDataBaseException errDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region BackupSelectPageのStrategy
        /// <summary>
        /// バックアップデータ選択　操作バーの初期化
        /// </summary>
        internal void BackupSelectPageInitializeOperationBar()
        {
            // Adds Back, Next and Cancel for the backup list.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // 戻るボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Back, new EventHandler(BackupSelectPageBackClicked));

                // 次へボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Next, new EventHandler(BackupSelectPageNextClicked));


                //モジュールの名前を取得する
                string title = resourceManager.GetL10nString("menu_dist_setting_name");
                // キャンセルボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Cancel, new EventHandler(cancelClicked)
                                          , DamUIUtility.GetCancelScript(title));
            }
            catch (Exception err)
            {
                // Rethrown to changeStrategy and then to the event handler.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// バックアップデータ選択　重複ページロード時処理
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        internal void BackupSelectPageOnLoad(bool i_active)
        {
            // Configures the backup list once on the first request, then restores an edited or
            // recovered task's backup.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // On postbacks the list control keeps these settings by itself, so they are
                // applied once only.
                if (!IsPostBack)
                {
                    // Shows the comment button on the backup list.
                    BackupSelectPage.DisplayButton = Constants_BackupListCtrl.DisplayButtonType.Comment;
                    //使用する列
                    List<Constants_BackupListCtrl.dt_BackupColumn> disColumn = new List<Constants_BackupListCtrl.dt_BackupColumn>();
                    // Nine columns are shown, in the order added: model, ip, allnumber,
                    // getdatetime, getmethod, status, backupName, systemName, comment.
                    disColumn.Add(Constants_BackupListCtrl.dt_BackupColumn.model);
                    // Columns appear in the order they are added to this list.
                    disColumn.Add(Constants_BackupListCtrl.dt_BackupColumn.ip);
                    // Each column is named by its enum value from the list control's constants.
                    disColumn.Add(Constants_BackupListCtrl.dt_BackupColumn.allnumber);
                    // Date column comes after the count column.
                    disColumn.Add(Constants_BackupListCtrl.dt_BackupColumn.getdatetime);
                    // Method column follows the date.
                    disColumn.Add(Constants_BackupListCtrl.dt_BackupColumn.getmethod);
                    // Status column.
                    disColumn.Add(Constants_BackupListCtrl.dt_BackupColumn.status);
                    // Backup name column.
                    disColumn.Add(Constants_BackupListCtrl.dt_BackupColumn.backupName);
                    // System name column.
                    disColumn.Add(Constants_BackupListCtrl.dt_BackupColumn.systemName);
                    // Comment is the last of the nine.
                    disColumn.Add(Constants_BackupListCtrl.dt_BackupColumn.comment);
                    // The list control receives the whole column set at once.
                    BackupSelectPage.VisibleColumnList = disColumn;
                    // Filtering is enabled and the auto-delete option hidden.
                    BackupSelectPage.EnableFilter = true;
                    // The auto-delete option stays hidden here.
                    BackupSelectPage.VisibleAutoDelete = false;
                    // The list draws from all backup kinds; GetDataType, set by
                    // DeviceSelectPageNextClicked, narrows what is offered.
                    BackupSelectPage.BackupListType = Common.Definition.BackupListType.All;

                    //編集タスク、リカバーで、選択済みのバックアップを保持する場合
                    if (TaskMode.Equals(Constants_Common.TaskMode.EditTask) || TaskMode.Equals(Constants_Common.TaskMode.RecoveryTask))
                    {
                        // Reads the TaskData that getTaskData stored during the same first
                        // request.
                        TaskData task = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, this.Page) as TaskData;
                        // Without session data, an empty TaskData is used, and GetBackupInfo works
                        // from that.
                        if (task == null)
                        {
                            task = new TaskData();
                        }

                        //値の設定
                        BackupInfo selectInfo = new BackupInfo();
                        // The same helper type also serves the device and distribution type steps.
                        DistributeSettingData logic = new DistributeSettingData();
                        // Returns null when the task names no backup; then nothing is preselected
                        // and OldBackupId stays 0.
                        selectInfo = logic.GetBackupInfo(task);

                        //設定されている場合
                        if (selectInfo != null)
                        {
                            // The task's backup is marked as the current selection in the list.
                            BackupSelectPage.SetSelectBackup(selectInfo);
                            // Recording the preselected id means a Next with the same backup does
                            // not reset the distribution type choices restored from the task.
                            OldBackupId = selectInfo.BackupID;
                        }
                    }
                }
            }
            catch (SrvcDataBaseException errDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                // A failure while restoring the task's backup shows the system error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// バックアップデータ選択ページ　PreRender時処理
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        public void BackupSelectPageOnPreRender(bool i_active)
        {
            // Only writes trace lines; nothing is adjusted before rendering.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// バックアップデータ選択　次へボタン処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        protected void BackupSelectPageNextClicked(object i_sender, EventArgs i_evet)
        {
            // Validates the backup choice, stores it, reinitializes the next step only when the
            // backup changed, then moves on.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                //選択したバックアップの相違、配布タイプの初期化処理の引き渡し用
                BackupInfo info = null;
                //基本はページ移動しないが、処理によってはページ移動をして欲しいので
                bool isChangePage = false;

                // false means a valid selection was made; info then carries the chosen backup.
                bool OnNextButton = BackupSelectPage.OnNextButton(out info);
                // Only a passing selection goes further; otherwise the user stays on this step.
                if (OnNextButton.Equals(false))
                {
                    // The error panel is hidden before leaving, so it is gone on return.
                    BackupSelectPage.VisibleErrorPanel(false);

                    //選択したデータをセッション保存するが、存在しない場合かつバックアップ情報が
                    //正しく取得できた場合
                    if (info != null)
                    {
                        // Stored under the page prefix for the schedule and registration steps.
                        SessionAccesser.SetData(m_sessionkey
                                                +
                                                Constants_DistributeSettingDataWizard.
                                                    SESSION_SELECTBACKUPINFO, info, this.Page);

                        // Example: a new task has OldBackupId 0, and the user picks backup 15, so
                        // the next step is filled with backup 15's applications. Going back and
                        // pressing Next again with 15 skips the refill and keeps the user's type
                        // choices.
                        if (info.BackupID != OldBackupId)
                        {
                            //以前の情報とは違っていた場合は、配布タイプ選択ページの初期化処理を行う
                            DistributeTypeSelectPage.DispBackupAppInfo(info.BackupID);
                        }
                        //初期化が終わったらページ移動
                        isChangePage = true;
                    }
                }


                //以前に選択していたバックアップIDを更新して記憶する
                if (isChangePage)
                {
                    // This is updated only when validation passed and info is set. The
                    // next comparison is then made against this backup.
                    OldBackupId = info.BackupID;
                }
                // The step changes only when a backup was stored; a pass with a null info leaves
                // the user on this step.
                if(isChangePage)
                {
                    // Moves to the distribution type step after OldBackupId was updated.
                    changeStrategy(BackupDistTypeSelPageStrategy);
                }
            }
            catch (SrvcDataBaseException errDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// バックアップデータ選択ページ　戻る処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        private void BackupSelectPageBackClicked(object i_sender, EventArgs i_evet)
        {
            // Saves the selection, then returns to the authentication step.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // The current selection is saved so it is still marked when the user comes back.
                BackupSelectPage.SaveSelectItem();
                // 機器認証ページへ戻る
                changeStrategy(DevAuthPageStrategy);
            }
            catch (SrvcDataBaseException errDB)
            {
                // On failure the user stays on backup selection behind the error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region BackupDistTypeSelPageのStrategy
        /// <summary>
        /// バックアップ配布タイプ選択　操作バーの初期化
        /// </summary>
        internal void BackupDistTypeSelPageInitializeOperationBar()
        {
            // Adds Back, Next and Cancel for the distribution type step.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // 戻るボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Back, new EventHandler(BackupDistTypeSelPageBackClicked));

                // 次へボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Next, new EventHandler(BackupDistTypeSelPageNextClicked));


                //モジュールの名前を取得する
                string title = resourceManager.GetL10nString("menu_dist_setting_name");
                // キャンセルボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Cancel, new EventHandler(cancelClicked)
                                          , DamUIUtility.GetCancelScript(title));
            }
            catch (Exception err)
            {
                // Rethrown to changeStrategy and then to the event handler.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// バックアップ配布タイプ選択　重複ページロード時処理
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        internal void BackupDistTypeSelPageOnLoad(bool i_active)
        {
            // Restores an edited or recovered task's distribution choices on the first request.
            try
            {
                // Only on the first request; on postbacks the control keeps its own state.
                if (!IsPostBack)
                {
                    //設定機能で、タスクを編集する際は、以前に選択した配布タイプ情報と適用タイプ情報を引いてくる
                    if (TaskMode.Equals(Constants_Common.TaskMode.EditTask) || TaskMode.Equals(Constants_Common.TaskMode.RecoveryTask))
                    {
                        // Reads the TaskData that getTaskData stored during the same first
                        // request.
                        TaskData task = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, this.Page) as TaskData;
                        if (task == null)
                        {
                            // Without session data, an empty TaskData supplies no earlier choices.
                            task = new TaskData();
                        }

                        //値の設定
                        DistributeSettingData logic = new DistributeSettingData();
                        // These defaults are placeholders; GetTargetInfo overwrites them through
                        // ref from the saved task.
                        BackupType type = BackupType.Configuration | BackupType.Preference | BackupType.LEA;
                        List<string> confList = new List<string>();
                        List<string> prefList = new List<string>();
                        //true　= リスト化したID　をApplication 配布する
                        //false = リスト化したID　をコンフィグ配布する
                        bool distType = true;
                        // Next, the page is filled with OldBackupId, which BackupSelectPageOnLoad
                        // sets during the same first request. If that has not run yet, or the task
                        // names no backup, the id is 0. SetSelectItem then marks the restored
                        // type, lists and distribution flag.
                        logic.GetTargetInfo(task, ref type, ref confList, ref prefList, ref distType);


                        //前回選択したバックアップIDで配布タイプ選択ページを初期化
                        DistributeTypeSelectPage.DispBackupAppInfo( OldBackupId );
                        //以前の情報を明示表示する
                        DistributeTypeSelectPage.SetSelectItem(type, confList, prefList, distType);
                    }
                }
            }
            catch (SrvcDataBaseException errDB)
            {
                // A failure while restoring choices shows the system error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// バックアップ配布タイプ選択ページ　PreRender時処理
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        public void BackupDistTypeSelPageOnPreRender(bool i_active)
        {
            // Only writes trace lines; nothing is adjusted before rendering.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// バックアップ配布タイプ選択　次へボタン処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        protected void BackupDistTypeSelPageNextClicked(object i_sender, EventArgs i_evet)
        {
            // Validates the distribution choices and stores all five results in session before
            // moving on.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // Placeholder values that OnNextButton replaces through out.
                BackupType type = BackupType.Configuration | BackupType.Preference | BackupType.LEA ;
                List<string> confList = new List<string>();
                List<string> prefList = new List<string>();
                List<Application> disAppInfo = new List<Application>();
                bool appTargetType = true;
                // false means the choices passed, and every out value is then used.
                bool OnNextButton = DistributeTypeSelectPage.OnNextButton(out type, out confList
                                    , out prefList, out disAppInfo, out appTargetType);

                // Only a pass stores anything; the user otherwise stays on this step.
                if (OnNextButton.Equals(false))
                {
                    // The error panel is hidden so it does not show on return.
                    DistributeTypeSelectPage.VisibleErrorPanel(false);
                    // Type, the two id lists, the application display list and the target flag
                    // each get their own session key under the page prefix.
                    SessionAccesser.SetData(m_sessionkey +
                        Constants_DistributeSettingDataWizard.SESSION_SELECTBACKUPTYPE, type, this.Page);
                    // The configuration id list is stored for the confirm and registration steps.
                    SessionAccesser.SetData(m_sessionkey +
                        Constants_DistributeSettingDataWizard.SESSION_SELECTCONFAPPIDLIST, confList, this.Page);
                    // The preference id list is stored the same way.
                    SessionAccesser.SetData(m_sessionkey +
                        Constants_DistributeSettingDataWizard.SESSION_SELECTPREFAPPIDLIST, prefList, this.Page);
                    //選択したDISPLAYLISTをセッションに保存する
                    SessionAccesser.SetData(m_sessionkey +
                        Constants_DistributeSettingDataWizard.SESSION_DISPAPPINFOLIST, disAppInfo, this.Page);
                    //アプリケーションの配布対象タイプをセッションに保存
                    SessionAccesser.SetData(m_sessionkey +
                        Constants_DistributeSettingDataWizard.SESSION_APPTARGETTYPE, appTargetType, this.Page);
                    // Moves to the schedule step only after all five values are stored.
                    changeStrategy(TaskSettingPageStrategy);
                }
            }
            catch (SrvcDataBaseException errDB)
            {
                // A database failure leaves the user on this step behind the error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// バックアップ配布タイプ選択ページ　戻る処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        private void BackupDistTypeSelPageBackClicked(object i_sender, EventArgs i_evet)
        {
            // Saves the check state, then returns to backup selection.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // Saves the current checks so they are still shown when the user returns from
                // backup selection.
                DistributeTypeSelectPage.SaveCheckInfo();
                // バックアップデータ選択ページへ戻る
                changeStrategy(BackupSelectPageStrategy);
            }
            catch (SrvcDataBaseException errDB)
            {
                // On failure the step stays on distribution type behind the error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        #endregion


        #region TaskSettingPageのStrategy
        /// <summary>
        /// スケジュール設定ページ　ページロード時処理
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        internal void TaskSettingPageOnLoad(bool i_active)
        {
            // Passes the active flag unchanged to the schedule control on every request.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            // The schedule control decides from the flag how to load.
            TaskSettingPage.OnLoadScheduleSet(i_active);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// スケジュール設定ページ　操作バーの初期化
        /// </summary>
        internal void TaskSettingPageInitializeOperationBar()
        {
            // Adds Back, Next and Cancel for the schedule step.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // 戻るボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Back, new EventHandler(TaskSettingPageBackClicked));

                // 次へボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Next, new EventHandler(TaskSettingPageNextClicked));

                //モジュールの名前を取得する
                string title = resourceManager.GetL10nString("menu_dist_setting_name");
                // キャンセルボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Cancel, new EventHandler(cancelClicked)
                                          , DamUIUtility.GetCancelScript(title));
            }
            catch (Exception err)
            {
                // Rethrown to changeStrategy and then to the event handler.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// スケジュール設定ページ　PreRender時処理
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        public void TaskSettingPageOnPreRender(bool i_active)
        {
            // Registers the schedule control's client script only while the schedule is the
            // current step.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Inactive calls add no script, so hidden steps do not emit it.
                if (i_active)
                {
                    // Runs in PreRender, so the script reflects the control's state after that
                    // request's events.
                    TaskSettingPage.SetScript();
                }
            }
            catch (Exception err)
            {
                // A script failure shows the system error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// スケジュール設定ページ　次へ処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        private void TaskSettingPageNextClicked(object i_sender, EventArgs i_evet)
        {
            // Applies the schedule to TaskData, gathers every earlier choice from session, and
            // fills the confirm step.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // This is the TaskData that getTaskData stored and the authentication step
                // updated.
                TaskData taskData = SessionAccesser.GetData(
                    Constants_Common.SESSION_TASKDATA, this.Page) as TaskData;
                // Missing session data gets a fresh TaskData, which the schedule still fills.
                if (taskData == null)
                {
                    taskData = new TaskData();
                }
                // From_PageMove writes the schedule into taskData through ref and returns false
                // when it is valid; only then does the rest run.
                bool ScheduleSelectInfo = TaskSettingPage.From_PageMove(ref taskData);
                // false is the pass case, the same convention as the other Next handlers.
                if (ScheduleSelectInfo == false)
                {
                    //設定内容確認ページのため、情報を取得する
                    //第2引数から第4のセッションから引っ張てくる
                    int devListCount = 0;
                    // Counts start at 0 and stay 0 when the session lists are missing.
                    int groupListCount = 0;
                    // Read back from the key DeviceSelectPageNextClicked wrote.
                    List<SelectDeviceData_ipv6> devList = SessionAccesser.GetData(m_sessionkey +
                        Constants_DistributeSettingDataWizard.SESSION_SELECTDEVICELIST, this.Page)
                        as List<SelectDeviceData_ipv6>;
                    // Each value read from session falls back to an empty or default object when
                    // missing, so a lost session reaches the confirm step with zero counts instead
                    // of throwing.
                    if (devList == null)
                    {
                        devList = new List<SelectDeviceData_ipv6>();
                    }
                    // Only the count is passed on for display. Example: 3 devices and 1 group show
                    // as 3 and 1.
                    devListCount = devList.Count;
                    // The group list is read from the group key written with the device list.
                    List<SelectGroupData> groupList = SessionAccesser.GetData(m_sessionkey +
                        Constants_DistributeSettingDataWizard.SESSION_SELECTDEVICEGROUPLIST, this.Page)
                        as List<SelectGroupData>;
                    if (groupList == null)
                    {
                        groupList = new List<SelectGroupData>();
                    }
                    // Counts of the group list, taken after the null fallback.
                    groupListCount = groupList.Count;
                    // The backup accepted in BackupSelectPageNextClicked.
                    BackupInfo backupInfo = SessionAccesser.GetData(m_sessionkey +
                        Constants_DistributeSettingDataWizard.SESSION_SELECTBACKUPINFO, this.Page)
                        as BackupInfo;
                    if (backupInfo == null)
                    {
                        // An empty BackupInfo is shown when none was stored.
                        backupInfo = new BackupInfo();
                    }
                    //配布タイプ取得
                    BackupType type = BackupType.Configuration | BackupType.Preference | BackupType.LEA;
                    // The distribution type stored by BackupDistTypeSelPageNextClicked.
                    object Type = SessionAccesser.GetData(m_sessionkey +
                        Constants_DistributeSettingDataWizard.SESSION_SELECTBACKUPTYPE, this.Page);
                    // The type test guards against a value of another type under the same key; in
                    // that case the default of all three flags remains.
                    if ((Type != null)
                        &&
                        Type is BackupType)
                    {
                        type = (BackupType)Type;
                    }
                    // Each list defaults to empty when its session entry is missing or not a List
                    // of string.
                    List<string> confList = new List<string>();
                    // The configuration id list stored by the distribution type step.
                    object confFullList = SessionAccesser.GetData(m_sessionkey +
                        Constants_DistributeSettingDataWizard.SESSION_SELECTCONFAPPIDLIST, this.Page);
                    if ((confFullList != null)
                        &&
                        confFullList is List<string>)
                    {
                        confList = (List<string>)confFullList;
                    }
                    List<string> prefList = new List<string>();
                    // The preference id list is read the same way.
                    object prefFullList = SessionAccesser.GetData(m_sessionkey +
                        Constants_DistributeSettingDataWizard.SESSION_SELECTPREFAPPIDLIST, this.Page);
                    if ((prefFullList != null)
                        &&
                        prefFullList is List<string>)
                    {
                        prefList = (List<string>)prefFullList;
                    }
                    // The application display list is used only for the confirm display, not for
                    // registration.
                    List<Application> disAppList = new List<Application>();
                    // Read from the display-list key the distribution type step wrote.
                    object disAppFullList = SessionAccesser.GetData(m_sessionkey +
                        Constants_DistributeSettingDataWizard.SESSION_DISPAPPINFOLIST, this.Page);
                    if ((disAppFullList != null)
                        &&
                        disAppFullList is List<Application>)
                    {
                        disAppList = (List<Application>)disAppFullList;
                    }
                    // true is the default when no target type was stored.
                    bool appTargetType = true;
                    // The application target flag from the distribution type step.
                    object appTargetObj = SessionAccesser.GetData(m_sessionkey +
                        Constants_DistributeSettingDataWizard.SESSION_APPTARGETTYPE, this.Page);
                    if ((appTargetObj != null)
                        &&
                        appTargetObj is bool)
                    {
                        appTargetType = (bool)appTargetObj;
                    }

                    // Builds the confirm display's items into taskData through ref.
                    DistributeSettingData Dispmgr = new DistributeSettingData();
                    // Counts go here, not the full lists; SetTaskData at registration uses the
                    // lists instead, and does not use disAppList.
                    Dispmgr.SetDispItem(ref taskData, devListCount, groupListCount, backupInfo
                                , type, confList, prefList, disAppList, appTargetType);

                    //セッション保存
                    SessionAccesser.SetData(Constants_Common.SESSION_TASKDATA, taskData, this.Page);
                    // The session is updated before the confirm control is filled, so Register
                    // reads this same TaskData.
                    TaskConfirmPage.SetDisplayItem(taskData);

                    // Moves to confirmation only after both the session and the display are
                    // updated.
                    changeStrategy(TaskConfirmPageStrategy);
                }
            }
            catch (SrvcDataBaseException errDB)
            {
                // A database failure leaves the user on the schedule step behind the error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// スケジュール設定ページ　戻る処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        private void TaskSettingPageBackClicked(object i_sender, EventArgs i_evet)
        {
            // Returns to the distribution type step.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // Going back saves nothing from the schedule control; the schedule is applied only by
            // Next.
            try
            {
                // 配布タイプ選択ページへ戻る
                changeStrategy(BackupDistTypeSelPageStrategy);
            }
            catch (SrvcDataBaseException errDB)
            {
                // On failure the user stays on the schedule step.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region TaskConfirmPageのStrategy
        /// <summary>
        /// 設定内容確認ページ　ページロード時処理
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        internal void TaskConfirmPageOnLoad(bool i_active)
        {
            // Only writes trace lines; the confirm control is filled by TaskSettingPageNextClicked
            // instead.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 設定内容確認ページ　操作バーの初期化
        /// </summary>
        internal void TaskConfirmPageInitializeOperationBar()
        {
            // Adds Back, Register and Cancel; Register replaces Next on this step.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // 戻るボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Back, new EventHandler(TaskConfirmPageBackClicked));

                // タスク登録ボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Register,
                                          new EventHandler(TaskConfirmPageRegisterClicked));

                //モジュールの名前を取得する
                string title = resourceManager.GetL10nString("menu_dist_setting_name");
                // キャンセルボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Cancel, new EventHandler(cancelClicked)
                                          , DamUIUtility.GetCancelScript(title));
            }
            catch (Exception err)
            {
                // Rethrown to changeStrategy and then to the event handler.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 設定内容確認ページ　PreRender時処理
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        public void TaskConfirmPageOnPreRender(bool i_active)
        {
            // Hides the edit/recover title panel while confirmation is shown.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Only while active; the panel is shown again by TaskConfirmPageBackClicked.
                if (i_active)
                {
                    // Hidden here, during PreRender, after getTaskData may have made it visible on
                    // an earlier request.
                    asp_pnlEditTask.Visible = false;
                }
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 設定内容確認ページ　タスクを登録ボタン処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        private void TaskConfirmPageRegisterClicked(object i_sender, EventArgs i_evet)
        {
            // Rebuilds the final task from session and registers it through the confirm control.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // The TaskData saved by the schedule step, which holds the schedule and the
                // display items.
                TaskData taskData = SessionAccesser.GetData(
                    Constants_Common.SESSION_TASKDATA, this.Page) as TaskData;
                if (taskData == null)
                {
                    // A fresh TaskData is used if the session lost it.
                    taskData = new TaskData();
                }
                //SetTaskDataにいれるTaskInfo生成に必要な引数を外部から受け取るようにする
                //第2引数から第4引数のセッションから引っ張てくる
                List<SelectDeviceData_ipv6> devList = SessionAccesser.GetData(m_sessionkey +
                    Constants_DistributeSettingDataWizard.SESSION_SELECTDEVICELIST, this.Page)
                    as List<SelectDeviceData_ipv6>;
                // Same fallbacks as in the schedule step: missing lists become empty.
                if (devList == null)
                {
                    devList = new List<SelectDeviceData_ipv6>();
                }
                List<SelectGroupData> groupList = SessionAccesser.GetData(m_sessionkey +
                    Constants_DistributeSettingDataWizard.SESSION_SELECTDEVICEGROUPLIST, this.Page)
                    as List<SelectGroupData>;
                // A missing group list becomes empty.
                if (groupList == null)
                {
                    groupList = new List<SelectGroupData>();
                }
                BackupInfo backupInfo = SessionAccesser.GetData(m_sessionkey +
                    Constants_DistributeSettingDataWizard.SESSION_SELECTBACKUPINFO, this.Page)
                    as BackupInfo;
                // A missing backup becomes an empty BackupInfo.
                if (backupInfo == null)
                {
                    backupInfo = new BackupInfo();
                }
                // Default of all three flags when the stored type is missing.
                BackupType type = BackupType.Configuration | BackupType.Preference | BackupType.LEA;
                object Type = SessionAccesser.GetData(m_sessionkey +
                    Constants_DistributeSettingDataWizard.SESSION_SELECTBACKUPTYPE, this.Page);
                // Type test, as in the schedule step.
                if ((Type != null)
                    &&
                    Type is BackupType)
                {
                    type = (BackupType)Type;
                }
                List<string> confList = new List<string>();
                object confFullList = SessionAccesser.GetData(m_sessionkey +
                    Constants_DistributeSettingDataWizard.SESSION_SELECTCONFAPPIDLIST, this.Page);
                // A missing or wrongly typed configuration list stays empty.
                if ((confFullList != null)
                    &&
                    confFullList is List<string>)
                {
                    confList = (List<string>)confFullList;
                }
                List<string> prefList = new List<string>();
                object prefFullList = SessionAccesser.GetData(m_sessionkey +
                    Constants_DistributeSettingDataWizard.SESSION_SELECTPREFAPPIDLIST, this.Page);
                // A missing or wrongly typed preference list stays empty.
                if ((prefFullList != null)
                    &&
                    prefFullList is List<string>)
                {
                    prefList = (List<string>)prefFullList;
                }
                // true unless the distribution type step stored another value.
                bool appTargetType = true;
                object appTargetObj = SessionAccesser.GetData(m_sessionkey +
                    Constants_DistributeSettingDataWizard.SESSION_APPTARGETTYPE, this.Page);
                // Only a stored bool replaces the default.
                if ((appTargetObj != null)
                    &&
                    appTargetObj is bool)
                {
                    appTargetType = (bool)appTargetObj;
                }

                // The same helper type that built the confirm display.
                DistributeSettingData mgr = new DistributeSettingData();
                // SetTaskData builds the final task into taskData through ref from the full device
                // and group lists (the confirm display used only their counts), the backup, type,
                // id lists and target flag.
                mgr.SetTaskData(ref taskData, devList, groupList
                                , backupInfo, type, confList, prefList, appTargetType);

                // From_PageMove returns false when registration passed; only then is guidance
                // hidden and the result step shown.
                bool ConfirmPage = TaskConfirmPage.From_PageMove(taskData);
                // Any true result leaves the user on confirmation.
                if (ConfirmPage == false)
                {
                    //ガイダンスを非表示にする。
                    ((System.Web.UI.Control)asp_guidance).Visible = false;
                    // The result step's PreRender reads the TaskData from session for the task
                    // name it shows.
                    changeStrategy(TaskResultPageStrategy);
                }
            }
            catch (SrvcDataBaseException errDB)
            {
                // A database failure during registration shows the system error page and keeps the
                // confirm step.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 設定内容確認ページ　戻る処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        private void TaskConfirmPageBackClicked(object i_sender, EventArgs i_evet)
        {
            // Clears confirm errors, restores the edit panel where it applies, and returns to the
            // schedule step.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                //設定内容確認ページのTaskConfirmMessageに表示されているエラーを非表示にする。
                TaskConfirmPage.VisibleErrorPanel(false);

                //元々編集・リカバされているタスクの場合は、再度表示させる為、表示フラグを立てる
                TaskData task = SessionAccesser.GetData(
                    Constants_Common.SESSION_TASKDATA, this.Page) as TaskData;
                // A missing TaskData becomes a new one, whose state does not match below, so the
                // panel stays hidden.
                if (task == null)
                {
                    task = new TaskData();
                }
                // The panel hidden by the confirm step's PreRender is shown again only for edit,
                // copy and recover states; a new task leaves it hidden.
                if (task.State == TaskData.TASK_STATE.EDIT || task.State == TaskData.TASK_STATE.COPY || task.State == TaskData.TASK_STATE.RECOVER)
                {
                    // The label text set by getTaskData is still in place, so only visibility
                    // changes.
                    asp_pnlEditTask.Visible = true;
                }

                // スケジュール決定ページへ遷移
                changeStrategy(TaskSettingPageStrategy);
            }
            catch (SrvcDataBaseException errDB)
            {
                // On failure the user stays on confirmation.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region TaskResultPageのStrategy
        /// <summary>
        /// 登録完了ページ　ページロード時処理
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        internal void TaskResultPageOnLoad(bool i_active)
        {
            // Only writes trace lines.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 登録完了ページ　操作バーの初期化
        /// </summary>
        internal void TaskResultPageInitializeOperationBar()
        {
            // Sets the result step's three buttons: register another task, view the task list, and
            // go to the menu top.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Uses a localized label instead of a predefined button name.
                m_operationBars.AddButton(resourceManager.GetL10nString("RegistTask_asp_btnReTry"),
                           new EventHandler(PageRegistedContinueClicked));

                // The second custom-labelled button, which leads to the registered task list.
                m_operationBars.AddButton(resourceManager.GetL10nString("RegistTask_asp_btnConfirm"),
                               new EventHandler(PageRegistedConfirmClicked));

                // The top bar is cleared after the three buttons are added through the collection,
                // which holds both bars.
                m_operationBars.AddButton(PredefinedButtonName.ToMenuTop
                                          , new EventHandler(ToMenuTopClicked));
                ((OperationBar)asp_topOperationBar).Clear();

            }
            catch (Exception err)
            {
                // Rethrown to changeStrategy and then to the event handler.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 登録完了ページ　PreRender時処理
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        public void TaskResultPageOnPreRender(bool i_active)
        {
            // Fills in the result message when the result step is active.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Inactive calls leave guidance, breadcrumb and label untouched.
                if (i_active)
                {
                    //ガイダンスを非表示にする。
                    ((System.Web.UI.Control)asp_guidance).Visible = false;

                    PageMaster pageMaster = (PageMaster)this.Page.Master;
                    // The breadcrumb is removed on the result page.
                    pageMaster.ClearTopicPath();

                    // Same TaskData that registration used.
                    TaskData taskData = SessionAccesser.GetData(
                        Constants_Common.SESSION_TASKDATA, this.Page) as TaskData;
                    // Without TaskData in session, the label keeps whatever text it had.
                    if (taskData != null)
                    {
                        //処理終了時画面
                        asp_lblRegisterResult.Text =
                            string.Format(resourceManager.GetL10nString("RegistTask_asp_lblResult")
                                          , DamUIUtility.HtmlEncode(taskData.TaskName));
                    }
                }
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 登録完了ページ　別のタスクを登録する処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        private void PageRegistedContinueClicked(object i_sender, EventArgs i_evet)
        {
            // Starts a new wizard run.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // The redirect makes a fresh request with IsPostBack false, so Page_Load starts at
                // device selection with new view state, and getTaskData replaces the session
                // TaskData.
                Response.Redirect(Constants_Common.ASPX_DISTRIBUTESETTINGDATA_WIZARD);
            }
            catch (ThreadAbortException)
            {
                //ここで例外処理を行うべきではない。
                //この例外はThreadAbortExceptionはResponse.Redirectを
                //実行すれと生じる、正常動作時に生じる例外のため、
                //ここで何もしない
            }
            catch (Exception err)
            {
                // Only failures other than the redirect abort reach here.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 登録完了ページ　タスク一覧を表示するの処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        private void PageRegistedConfirmClicked(object i_sender, EventArgs i_evet)
        {
            // Leaves the wizard for the registered task list.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Passed without ResolveUrl, unlike the menu-top redirects; the abort that follows
                // is caught below.
                Response.Redirect(Constants_Common.ASPX_REGISTERED_TASK);
            }
            catch (ThreadAbortException)
            {
                //ここで例外処理を行うべきではない。
                //この例外はThreadAbortExceptionはResponse.Redirectを
                //実行すれと生じる、正常動作時に生じる例外のため、
                //ここで何もしない
            }
            catch (Exception err)
            {
                // A failure here shows the system error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #region PageFilterListのStrategy

        /// <summary>
        /// フィルター一覧ページ　操作バーの初期化
        /// </summary>
        internal void PageFilterListInitializeOperationBar()
        {
            // The filter list has a single button, with a localized label, that returns to device
            // selection.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Wired to PageFilterListBackClicked.
                m_operationBars.AddButton(resourceManager.GetL10nString("TaskWizard_FilterList_BackList"), new EventHandler(PageFilterListBackClicked));
            }
            catch (Exception err)
            {
                // Rethrown to changeStrategy and then to the event handler.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// フィルター一覧ページ　ページロード時
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        internal void PageFilterListOnLoad(bool i_active)
        {
            // Assigned on every load, active or not, because delegates assigned in code are not
            // kept between requests; a detail click on the list then reaches filterDetailEvent.
            PageFilterList.DetailEvent = new FilterDetailClick(filterDetailEvent);
        }

        /// <summary>
        /// フィルター一覧ページ　PreRender時処理
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        public void PageFilterListOnPreRender(bool i_active)
        {
            // Adds the filter list's breadcrumb entry and title while the list is shown.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Only when active, so the breadcrumb is not extended for other steps.
                if (i_active)
                {
                    // Adds to the path Page_Load built; an empty link is passed, and the entry is
                    // labelled with the list's title.
                    PageMaster pageMaster = (PageMaster)this.Page.Master;
                    //TopicPath作成
                    pageMaster.AddTopicPath(string.Empty, resourceManager.GetL10nString("FilterList_Title"));
                    // The page title follows the new last breadcrumb entry.
                    pageMaster.Title = pageMaster.TopicPathLastItemName;
                }
            }
            catch (Exception err)
            {
                // A failure here shows the system error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// フィルター一覧ページ　戻る処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        private void PageFilterListBackClicked(object i_sender, EventArgs i_evet)
        {
            // Returns to device selection.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // The device selection control keeps its state, so nothing is reloaded before the
            // switch.
            try
            {
                changeStrategy(DevSelectPageStrategy);
            }
            catch (SrvcDataBaseException errDB)
            {
                // On failure the user stays on the filter list.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// フィルター詳細へイベント発行
        /// </summary>
        /// <param name="i_selectFilterID">選択フィルター情報ID</param>
        protected void filterDetailEvent(long i_selectFilterID)
        {
            // Opens the filter detail for the clicked entry, in add or edit mode.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            // The detail is loaded before the switch for both cases; MYFILTER_ADD_ID chooses the
            // add strategy, and any other id chooses edit.
            try
            {
                //フィルター詳細の値を取得する
                PageFilterDetail.LoadDetailFilter(i_selectFilterID);
                //フィルターの追加であるか
                if (i_selectFilterID == Constants_Common.MYFILTER_ADD_ID)
                {
                    //フィルターの追加
                    changeStrategy(AddFilterPageStrategy);
                }
                else
                {
                    //フィルターの編集
                    changeStrategy(EditFilterPageStrategy);
                }
            }
            catch (Exception err)
            {
                // A failure loading the detail shows the system error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region PageAddFilterのStrategy

        /// <summary>
        /// 機器フィルター追加　操作バーの初期化
        /// </summary>
        internal void PageAddFilterInitializeOperationBar()
        {
            // Adds an Add button and a Cancel button that returns to the list.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // 追加ボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Add, new EventHandler(PageAddFilterAddClicked));

                // キャンセルボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Cancel, new EventHandler(PageAddFilterCancelClicked));
            }
            catch (Exception err)
            {
                // Rethrown to changeStrategy and then to the event handler.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 機器フィルター追加　ページロード時
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        internal void PageAddFilterOnLoad(bool i_active)
        {
        }

        /// <summary>
        /// 機器フィルター追加　PreRender時処理
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        public void PageAddFilterOnPreRender(bool i_active)
        {
            // Adds two breadcrumb entries, the list and the detail, while adding a filter.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Only when active.
                if (i_active)
                {
                    // Same PageMaster cast as elsewhere; another master type throws.
                    PageMaster pageMaster = (PageMaster)this.Page.Master;
                    //TopicPath作成
                    pageMaster.AddTopicPath(string.Empty, resourceManager.GetL10nString("FilterList_Title"));
                    // The detail title is added after the list title, so it becomes the last entry
                    // and the page title.
                    pageMaster.AddTopicPath(string.Empty, resourceManager.GetL10nString("FilterDetail_Title"));
                    // The page title is taken from the detail entry just added.
                    pageMaster.Title = pageMaster.TopicPathLastItemName;
                }
            }
            catch (Exception err)
            {
                // A failure here shows the system error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 機器フィルター　キャンセル処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        private void PageAddFilterCancelClicked(object i_sender, EventArgs i_evet)
        {
            // Discards the new filter and returns to the list.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // The list is reloaded before switching, so it shows current entries.
            try
            {
                // フィルター一覧へ遷移
                PageFilterList.LoadFilterList();
                changeStrategy(FilterListPageStrategy);
            }
            catch (SrvcDataBaseException errDB)
            {
                // On failure the user stays on the add page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 機器フィルター追加　追加処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        private void PageAddFilterAddClicked(object i_sender, EventArgs i_evet)
        {
            // Saves the new filter and returns to the list on success.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // EntryFilterSetting returns true when the filter was valid and saved; unlike the
                // wizard's Next checks, true is the success case here.
                bool Add = PageFilterDetail.EntryFilterSetting();
                //フィルターが正しくかつ登録が成功した場合
                if (Add.Equals(true))
                {
                    // フィルター一覧へ遷移
                    PageFilterList.LoadFilterList();
                    // The list is reloaded first, so the new filter appears in it.
                    changeStrategy(FilterListPageStrategy);
                }
            }
            catch (SrvcDataBaseException errDB)
            {
                // A database failure keeps the add page behind the error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region PageEditFilterのStrategy
        /// <summary>
        /// 機器フィルター編集　ページロード時
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        internal void PageEditFilterOnLoad(bool i_active)
        {
        }

        /// <summary>
        /// 機器フィルター編集　操作バーの初期化
        /// </summary>
        internal void PageEditFilterInitializeOperationBar()
        {
            // Adds an Update button and a Cancel button that returns to the list.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // 更新ボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Update, new EventHandler(PageEditFilterUpdateClicked));

                // キャンセルボタンの追加
                m_operationBars.AddButton(PredefinedButtonName.Cancel, new EventHandler(PageEditFilterCancelClicked));
            }
            catch (Exception err)
            {
                // Rethrown to changeStrategy and then to the event handler.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 機器フィルター編集　PreRender時処理
        /// </summary>
        /// <param name="i_active">現在表示されているstrategyであるか</param>
        public void PageEditFilterOnPreRender(bool i_active)
        {
            // Same as the add page, but the second breadcrumb entry uses the edit title.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // Only when active.
                if (i_active)
                {
                    PageMaster pageMaster = (PageMaster)this.Page.Master;
                    //TopicPath作成
                    pageMaster.AddTopicPath(string.Empty, resourceManager.GetL10nString("FilterList_Title"));
                    // The edit title becomes the last entry and the page title.
                    pageMaster.AddTopicPath(string.Empty, resourceManager.GetL10nString("FilterEdit_Title"));
                    // The page title is taken from that last entry.
                    pageMaster.Title = pageMaster.TopicPathLastItemName;
                }
            }
            catch (Exception err)
            {
                // A failure here shows the system error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 機器フィルター編集　キャンセル処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        private void PageEditFilterCancelClicked(object i_sender, EventArgs i_evet)
        {
            // Discards changes and returns to the list.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // The list is reloaded before switching, as in the add page's cancel.
            try
            {
                // フィルター一覧へ遷移
                PageFilterList.LoadFilterList();
                changeStrategy(FilterListPageStrategy);
            }
            catch (SrvcDataBaseException errDB)
            {
                // On failure the user stays on the edit page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 機器フィルター編集　更新ボタン処理
        /// </summary>
        /// <param name="i_sender">イベント発行元</param>
        /// <param name="i_evet">EventArgs</param>
        private void PageEditFilterUpdateClicked(object i_sender, EventArgs i_evet)
        {
            // Saves the edited filter and returns to the list on success.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // Same call as the add page; true means the filter was valid and saved, and false
                // keeps the edit page open.
                bool Add = PageFilterDetail.EntryFilterSetting();
                if (Add.Equals(true))
                {
                    // フィルター一覧へ遷移
                    PageFilterList.LoadFilterList();
                    // The list is reloaded first, so it shows the updated filter.
                    changeStrategy(FilterListPageStrategy);
                }
            }
            catch (SrvcDataBaseException errDB)
            {
                // A database failure keeps the edit page behind the error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(errDB));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, errDB);
            }
            catch (Exception err)
            {
                // Any other failure is handled the same way.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(err));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dist_setting_name"), true, err);
            }
            finally
            {
                // The exit trace is written on every path.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        #endregion
    }
}
