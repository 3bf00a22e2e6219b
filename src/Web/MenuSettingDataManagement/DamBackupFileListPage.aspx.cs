/*
 * Runs a backup-file management screen whose MultiView switches among a backup list, an import
 * form and an export form, each paired with a strategy object from BackupFileListStrategies and
 * held in m_strategies. OnInit checks that the plugin is active, that the license verifies and
 * that the user's privilege meets the menu minimum, then builds the shared operation-bar
 * collection that changeStrategy later clears and refills. The current strategy's position in
 * m_strategies travels in view state, so on a postback LoadViewState restores the view and its
 * buttons before Page_Load. Click handlers and ChangePage may then switch strategy, and
 * OnLoadComplete and OnPreRender set the title, guidance, help id and breadcrumb for whichever
 * strategy is current. Every failure goes through RedirectErrorPage, whose flag makes the later
 * steps and postback events of the same request skip their work.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.WebPage;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.Guidance;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.Framework.Plugin.Bll;
using Selnevel.ManagementConsole.WebPage.Library;
using Selnevel.ManagementConsole.Framework.Access.Model;
using Selnevel.ManagementConsole.Framework.AccessPrivilege;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using DamConstants = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Backup;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuSettingDataManagement;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuSettingDataManagement
{
    /// <summary>
    /// バックアップファイル管理画面の表示
    /// </summary>
    public class DamBackupFileListPage : System.Web.UI.Page, IRequiresSessionState, IPageChange
    {
        #region コントロール
        /// <summary>上部運用状態バー</summary>
        protected TopOperationBar asp_topOperationBar;

        /// <summary>ガイダンス</summary>
        protected Guidance asp_guidance;

        /// <summary>バックアップファイル一覧</summary>
        protected DamBackupListCtrl BackupFileListPage;

        /// <summary>バックアップファイル一覧ビュー</summary>
        protected View asp_viewBackupListPage;

        /// <summary>バックアップファイル取込</summary>
        protected DamBackupFileImportCtrl BackupFileImportPage;

        /// <summary>バックアップファイル取込ビュー</summary>
        protected View asp_viewBackupImportPage;

        /// <summary>バックアップファイル取出し</summary>
        protected DamBackupFileExportCtrl BackupFileExportPage;

        /// <summary>バックアップファイル取出しビュー</summary>
        protected View asp_viewBackupExportPage;

        /// <summary>ウィザードページ</summary>
        protected MultiView asp_mlvWizardPages;

        /// <summary>下部運用状態バー</summary>
        protected BottomOperationBar asp_bottomOperationBar;
        #endregion

        #region プロパティ
        /// <summary>User specific profile information for the current user.</summary>
        protected new DefaultProfile Profile
        {
            // Casts the context profile to DefaultProfile, so a profile of any other type makes
            // this getter throw InvalidCastException.
            get { return (DefaultProfile)this.Context.Profile; }
        }
        /// <summary>Gets the HttpApplication instance for the current Web request.</summary>
        protected new HttpApplication ApplicationInstance
        {
            // Hides the base member and returns the application instance of the current
            // HttpContext.
            get { return this.Context.ApplicationInstance; }
        }

        /// <summary>ログインユーザーID</summary>
        public long UserID
        {
            // Reads the "user id" entry of the current request through HttpContextKey.GetLong,
            // passing 0L as the third argument. OnInit feeds this value into the privilege lookup,
            // and each access reads the context again rather than caching it.
            get { return HttpContextKey.GetLong(HttpContext.Current, "user id", 0L); }
        }
        #endregion

        #region メンバ
        /// <summary>リソース管理ツール</summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        /// <summary>リソース管理ツールを取得します</summary>
        protected static IL10nResourceManager resourceManager
        {
            // One static adapter is shared by every page instance and request. Lookups go through
            // it with both DamL10nResource keys and literal keys such as "menu_backup_mgmt_name".
            get { return m_resourceManager; }
        }

        /// <summary>運用状態のボタン定義</summary>
        private OperationBarCollection m_operationBars;
        #endregion

        #region 各戦略クラス
        /// <summary>バックアップファイル一覧ページ戦略クラス</summary>
        private static readonly IBackupFileListStrategy m_backupListStrategy =
            BackupFileListStrategies.BackupListPage;

        /// <summary>データ取込ページ戦略クラス</summary>
        private static readonly IBackupFileListStrategy m_fileImportPageStrategy =
            BackupFileListStrategies.FileImportPage;

        /// <summary>データ取出しページ戦略クラス</summary>
        private static readonly IBackupFileListStrategy m_fileExportPageStrategy =
            BackupFileListStrategies.FileExportPage;

        /// <summary>
        /// 現在の状態戦略オブジェクト
        /// </summary>
        private IBackupFileListStrategy m_currentStrategy = null;

        #region メニュー情報
        /// <summary>メニュー情報のパス</summary>
        private static readonly List<string> m_menuPath = new List<string>(new string[] {
            Constants_Common.PINFO_MENUCATEGORY,
            Constants_Common.PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT,
            Constants_Common.PINFO_MENUFOLDER_SETTINGDATAMANAGMENT,
            Constants_Common.PINFO_MENU_BACKUPMANAGEMENT,
        });

        /// <summary>
        /// プラグインメニュー情報
        /// </summary>
        private static volatile MenuInformation m_menuInfo = null;

        /// <summary>
        /// プラグインメニュー情報同期用オブジェクト
        /// </summary>
        private static object m_syncPluginMenuInfo = new object();

        /// <summary>
        /// プラグインメニュー情報を返します。
        /// </summary>
        private static MenuInformation PluginMenuInformation
        {
            // Double-checked locking: the outer test skips the lock once a value is cached, and
            // the volatile field makes a value published by one thread visible to the others.
            get
            {
                if (null == m_menuInfo)
                {
                    // Locks on a private static object shared by all instances, so only one
                    // request at a time can build the menu information.
                    lock (m_syncPluginMenuInfo)
                    {
                        // The second test inside the lock stops two threads that both saw null
                        // from each querying the menu and overwriting each other's result.
                        if (null == m_menuInfo)
                        {
                            PluginMenu menu = new PluginMenu();
                            // The lookup follows the four-level path in m_menuPath, from the
                            // category down to the backup management menu.
                            MenuInformation temp = menu.GetMenuInformation(m_menuPath);                            

                            // A null result is never cached. The exception leaves m_menuInfo null
                            // so that the next access queries again, which means this getter
                            // either returns a non-null value or throws.
                            if (null == temp)
                            {
                                throw new SrvcNullReferenceException();
                            }
                            // The validated local is published in one assignment, so other threads
                            // see either null or the complete result.
                            m_menuInfo = temp;
                        }
                    }
                }

                return m_menuInfo;
            }
        }
        #endregion
        #endregion

        #region プライベートメソッド群

        #region Overrideメソッド群
        /// <summary>
        /// ページの初期化イベント処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // Opens the trace context for this page type under the plugin name before the entry
            // line is written.
            SrvcTrace.TraceStart(typeof(DamBackupFileListPage), Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // プラグイン一時停止チェック
                Framework.Plugin.Bll.Plugin plugin = new Framework.Plugin.Bll.Plugin();
                // If no plugin information comes back, reading Active throws, and the general
                // catch below shows the system error page.
                Framework.Plugin.Model.PluginInformation pluginInfo =
                    plugin.GetPluginInformation(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                if (!pluginInfo.Active)
                {
                    // RedirectErrorPage does not end processing. It sets m_isErrorPageDisplayed,
                    // which is why each later check tests that flag first.
                    this.RedirectErrorPage(
                        PredefinedErrorMessage.PluginPaused.ErrorMessage,
                        resourceManager.GetL10nString(DamL10nResource.RES_PLUGIN_NAME),
                        false, null);
                }

                //ライセンス認証リダイレクト
                Licensee license = new Licensee();
                // The license check is skipped once an error page is set, so a paused-plugin
                // message is not replaced by a license message.
                if ((false == m_isErrorPageDisplayed) && (false == license.VerifyLicense()))
                {
                    this.RedirectErrorPage(
                       PredefinedErrorMessage.NoLicenseError.ErrorMessage,
                       resourceManager.GetL10nString(DamL10nResource.RES_PLUGIN_NAME),
                       false, null);
                }

                // プラグインがデータベースに登録されている場合のみに権限のチェック
                if ((false == m_isErrorPageDisplayed) && (null != PluginMenuInformation))
                {
                    // The menu information getter throws instead of returning null, so a failed
                    // menu lookup ends in the general catch rather than skipping this block.
                    AccessPrivilege access = new AccessPrivilege();
                    // Looks up the privilege of the logged-in user for this menu's id, taken from
                    // the cached menu information.
                    AccessInformation.Privilege myPrivilege = access.GetPrivilege(UserID, PluginMenuInformation.PluginMenuId);
                    // Enum values compare by their underlying numbers, so any privilege ranked
                    // below the menu's minimum counts as denied.
                    if (myPrivilege < PluginMenuInformation.MinimumPrivilege)
                    {
                        // This is set before the redirect so that RedirectErrorPage also writes
                        // the no-privilege system log entry, and so that OnPreRender later clears
                        // the breadcrumb.
                        m_isNoPrivilegeError = true;
                        this.RedirectErrorPage(
                            PredefinedErrorMessage.NoPrivilegeError.ErrorMessage,
                            resourceManager.GetL10nString(DamL10nResource.RES_PLUGIN_NAME),
                            false, null);
                    }
                }

                // Runs even after an error page has been set. changeStrategy is called from
                // LoadViewState on postbacks and from Page_Load, and it clears and fills
                // m_operationBars, so the collection must exist first.
                this.customInitializeComponent(); // 追加実装


                // The base Init event is raised only when the checks and the bar setup finish
                // without an exception.
                base.OnInit(e);
            }
            catch (SrvcDataBaseException ex)
            {
                // Database errors are traced with the Srvc-specific error text. Both catches then
                // show the system error page and write the exception to the system log.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString(DamL10nResource.RES_MENU_BACKUP_MGMT_NAME),
                    true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString(DamL10nResource.RES_MENU_BACKUP_MGMT_NAME),
                    true, ex);
            }
            finally
            {
                // The exit trace is written on every path, including after a redirect to the error
                // page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ビューステートを保存するイベント処理
        /// </summary>
        /// <returns></returns>
        protected override object SaveViewState()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            object strategyViewState = null;

            try
            {
                int index = 0;
                // Slot 0 holds the current strategy's index as a boxed int, and slot 1 holds the
                // page's own view state. LoadViewState reads the same two slots in the same order.
                object[] savedState = new object[2];
                // The index counts only non-null entries. Example with all three strategies set:
                // the list is 0 and the import strategy is 1, so with the import view active the
                // loop stores 1.
                foreach (IBackupFileListStrategy strategy in m_strategies)
                {
                    // If the current strategy is null or not in the list, slot 0 stays null and
                    // LoadViewState restores no strategy.
                    if (strategy != null)
                    {
                        // 現在の戦略オブジェクトの場合
                        if (strategy == m_currentStrategy)
                        {
                            // インデックスを保存
                            savedState[0] = index;
                        }
                        index++;
                    }
                }
                // 現在のビューステートを保存
                savedState[1] = base.SaveViewState();

                if (savedState != null)
                {
                    strategyViewState = savedState;
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }

            // If an exception occurred before the assignment, null is returned, so neither page
            // state nor a strategy index is saved for this request.
            return strategyViewState;
        }

        /// <summary>
        /// ビューステートをロードするイベント処理
        /// </summary>
        /// <param name="savedState"></param>
        protected override void LoadViewState(object savedState)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                int index = 0;
                // Casting null to object[] gives null without error. Any other non-array object
                // throws InvalidCastException, which the general catch turns into the system error
                // page.
                object[] savedStateArray = (object[])savedState;
                if (savedState != null)
                {
                    // 保存していたビューステートをロード
                    base.LoadViewState(savedStateArray[1]);

                    // A null slot 0, saved when no current strategy was found, fails this test and
                    // leaves the strategy unset.
                    if (savedStateArray[0] is int)
                    {
                        index = (int)savedStateArray[0];
                        // An index outside 0 to 2 is ignored, and m_currentStrategy then stays
                        // null for this postback, since Page_Load assigns the list strategy only
                        // on the first request. Example: a saved 1 restores the import strategy,
                        // its view index and its buttons before postback events run, so the
                        // handlers of those buttons can fire.
                        if ((0 <= index) && (index < m_strategies.Length))
                        {
                            // 戦略オブジェクトを復元
                            this.changeStrategy(m_strategies[index]);
                        }
                    }
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
                this.RedirectErrorPage(
                PredefinedErrorMessage.SystemError.ErrorMessage,
                resourceManager.GetL10nString("menu_backup_mgmt_name"),
                true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region ページイベント
        /// <summary>
        /// ページロード時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // プラグインがデータベースに登録されている場合のみ
                if ((false == m_isErrorPageDisplayed) && (null != PluginMenuInformation))
                {
                    //マスターページ情報
                    PageMaster master = (PageMaster)this.Page.Master;

                    //選択中のプラグイン情報
                    master.ActiveMenuId = PluginMenuInformation.PluginMenuId;

                    //パンくずリストを用意
                    master.CreateTopicPath(PluginMenuInformation.PluginMenuId);

         
                    //タイトルを用意
                    master.Title = master.TopicPathLastItemName;

                    // Only the first request starts on the list view. On postbacks, LoadViewState
                    // has already restored the strategy saved in view state.
                    if (false == this.IsPostBack)
                    {
                        // 戦略オブジェクトの変更
                        this.changeStrategy(this.BackupFileListStrategy);
                    }

                    // Load時処理を呼ぶ
                    foreach (IBackupFileListStrategy strategy in this.m_strategies)
                    {
                        if (strategy != null)
                        {
                            // Each non-null strategy gets its load call, with true only for the
                            // current one. For example, while the import view is shown, the list
                            // strategy still runs with false.
                            strategy.OnLoad(this, (strategy == this.m_currentStrategy));
                        }
                    }
                }
            }
            catch (SrvcDataBaseException ex)
            {
                // Exceptions thrown by the strategies' load work also land here, so a failing
                // strategy ends in the system error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ページのロード終了時イベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoadComplete(EventArgs e)
        {
            // Runs after postback events have been raised, so the title, guidance and help id
            // follow the strategy chosen by any click in this request.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                if ((false == m_isErrorPageDisplayed) && (null != PluginMenuInformation))
                {
                    //ウィザードのステータスバーの情報を表示する
                    asp_topOperationBar.TotalSteps = 1;
                    // The top bar always shows one step of one, whatever the view. If
                    // m_currentStrategy is null, reading its Title just below throws and the
                    // system error page is shown.
                    asp_topOperationBar.CurrentStep = 1;

                    //ガイダンスを表示する
                    asp_topOperationBar.Title = resourceManager.GetL10nString(m_currentStrategy.Title);
                    // Guidance holds a resource key. An empty key gives empty guidance text
                    // instead of a resource lookup, and a null key throws and ends in the system
                    // error page.
                    if(m_currentStrategy.Guidance.Length != DamConstants.Constants_Common.INT_ZERO )
                    {
                        asp_guidance.Text = resourceManager.GetL10nString(m_currentStrategy.Guidance);
                    }
                    else
                    {
                        asp_guidance.Text = string.Empty;
                    }

                    // ヘルプIDを表示する
                    if (m_currentStrategy.HelpId != null)
                    {
                        // A null HelpId leaves whatever help id the bars already hold.
                        m_operationBars.HelpId = m_currentStrategy.HelpId;
                    }
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// プリレンダー処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // The base PreRender event is raised before the strategies do their own pre-render
                // work.
                base.OnPreRender(e);

                // PreRender時処理を呼ぶ
                foreach (IBackupFileListStrategy strategy in this.m_strategies)
                {
                    if (strategy != null)
                    {
                        // Runs after postback events, so the active flag reflects any switch made
                        // by a click or by ChangePage. A strategy that was current at load may be
                        // inactive here, and the reverse.
                        strategy.OnPreRender(this, (strategy == this.m_currentStrategy));
                    }
                }

                // This flag is set only in OnInit when the privilege is below the minimum.
                // Clearing the master page's breadcrumb keeps a menu path from showing beside the
                // error.
                if (m_isNoPrivilegeError)
                {
                    // 権限なしの場合は、パンくずリストのクリア
                    PageMaster master = (PageMaster)this.Page.Master;
                    master.ClearTopicPath();
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region 戦略クラス操作
        /// <summary>
        /// 戦略オブジェクトを変更する
        /// </summary>
        /// <param name="i_strategy"></param>
        private void changeStrategy(IBackupFileListStrategy i_strategy)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // The order matters. The strategy is recorded, the MultiView shows its view, the
                // previous view's buttons are cleared, and then the strategy's
                // InitializeOperationBar is called with this page, so buttons of two views never
                // appear together.
                this.m_currentStrategy = i_strategy;

                // ウィザードの ページ番号設定
                this.asp_mlvWizardPages.ActiveViewIndex = this.m_currentStrategy.ViewIndex;

                // ボタンをいったんクリアする
                this.m_operationBars.ClearButtons();

                // OperationBarの初期化処理を呼び出す
                this.m_currentStrategy.InitializeOperationBar(this);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Rethrown after logging so the caller's catch chooses the error page. A null
                // strategy throws on the ViewIndex read and takes this path.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region エラー画面表示関連
        /// <summary>
        /// エラーページの表示処理
        /// </summary>
        /// <param name="i_message"></param>
        /// <param name="i_display"></param>
        /// <param name="i_isWriteSystemLog"></param>
        /// <param name="i_ex"></param>
        private void RedirectErrorPage(string i_message, string i_display, bool i_isWriteSystemLog, Exception i_ex)
        {
            // When the master page does not implement IErrorPage, nothing is shown or logged, yet
            // the flag below is still set.
            IErrorPage masterPage = this.Master as IErrorPage;
            if (null != masterPage)
            {
                // The system error log needs both the flag and a non-null exception. The
                // plugin-paused, license and privilege redirects pass false and null.
                if (i_isWriteSystemLog && (null != i_ex))
                {
                    masterPage.AddSystemLogSystemError
                        (DamConstants.Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex);
                }

                // Any redirect made after a privilege failure in this request also writes the
                // no-privilege log entry.
                if (m_isNoPrivilegeError)
                {
                    masterPage.AddSystemLogNoPrivilege
                        (DamConstants.Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                }

                masterPage.DisplayErrorPage(i_message, i_display);
            }
            // Each request gets a new page instance, so this flag suppresses later steps only
            // within the current request: Page_Load, OnLoadComplete and the postback events.
            m_isErrorPageDisplayed = true;
        }

        /// <summary>
        /// エラー画面表示中フラグ
        /// </summary>
        private bool m_isErrorPageDisplayed = false;

        /// <summary>
        /// 権限エラー画面表示中フラグ
        /// </summary>
        private bool m_isNoPrivilegeError = false;

        /// <summary>
        /// バックアップファイル管理ページのロード時処理を使用するしないフラグ
        /// </summary>
        private bool m_pageLoadActiveInfo_Page1 = false;

        /// <summary>
        /// エラー画面表示中の場合、ページのイベント処理を行わないようにする
        /// </summary>
        /// <param name="i_sourceControl"></param>
        /// <param name="i_eventArgument"></param>
        protected override void RaisePostBackEvent(IPostBackEventHandler i_sourceControl, string i_eventArgument)
        {
            // Skips dispatching the posted-back control's event while an error page is shown, so
            // handlers such as the Add button's never run after an earlier failure in the request.
            if (m_isErrorPageDisplayed)
            {
                return;
            }
            base.RaisePostBackEvent(i_sourceControl, i_eventArgument);
        }
        #endregion
        #endregion

        #region IPageChengeインターフェース
        /// <summary>
        /// エラーページを表示する
        /// </summary>
        /// <param name="i_message">エラー内容</param>
        /// <param name="i_isWriteSystemLog">システムログに記録するか</param>
        /// <param name="i_ex">originalException</param>
        public void ChangeErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            // This is the IPageChange entry for reporting errors. The error title is always the
            // backup management menu name.
            this.RedirectErrorPage(
                i_message,
                resourceManager.GetL10nString("menu_backup_mgmt_name"),
                i_isWriteSystemLog, i_ex);
        }

        /// <summary>
        /// 指定されたページIDのページに遷移
        /// </summary>
        /// <param name="i_changePageID"></param>
        public void ChangePage(DamConstants.Constants_Common.ChangePageID i_changePageID)
        {
            try
            {
                // target stays null for any page id other than import or export, and in that case
                // the current view is kept.
                IBackupFileListStrategy target = null;
                switch (i_changePageID)
                {
                    // The import control is reset before its view becomes active, so each visit
                    // starts from its initial display.
                    case DamConstants.Constants_Common.ChangePageID.BackupFileImportPage:
                        // 初期表示状態にする
                        this.BackupFileImportPage.InitPage();
                        target = this.BackupFileImportPageStrategy;
                        break;

                    case DamConstants.Constants_Common.ChangePageID.BackupFileExportPage:
                        // 初期表示状態にする
                        this.BackupFileExportPage.InitPage();
                        // The backup selected in the list control is handed to the export control
                        // before the strategy switches to the export view.
                        BackupInfo backupInfo = this.BackupFileListPage.SelectBackupInfo;
                        this.BackupFileExportPage.SetSelectBackupData(backupInfo);

                        target = this.BackupFileExportPageStrategy;
                        break;
                }

                // ターゲットオブジェクトが見つかったら戦略オブジェクトを変更
                if (target != null)
                {                
                    // changeStrategy also replaces the operation-bar buttons with those of the
                    // target view.
                    this.changeStrategy(target);
                }
            }
            catch (Exception ex)
            {
                // ログに出力する
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));

                // Any failure, including one rethrown by changeStrategy, shows the system error
                // page and logs the exception.
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region バックアップファイル一覧ページ表示関連
        /// <summary>
        /// ページ戦略オブジェクトリスト
        /// </summary>
        IBackupFileListStrategy[] m_strategies = new IBackupFileListStrategy[] 
        { 
            m_backupListStrategy,
            m_fileImportPageStrategy,
            m_fileExportPageStrategy,
        };


        /// <summary>
        /// 「メニュー」クリック処理
        /// </summary>
        /// <param name="i_sender"></param>
        /// <param name="i_evet"></param>
        private void ToMenuTopClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // Redirects to the menu top URL with the parent menu id appended, resolved
                // relative to the application. Response.Redirect ends the request by throwing
                // ThreadAbortException. The empty catch keeps that exception out of the general
                // handler, and the runtime raises it again at the end of the catch, after which
                // the finally writes the exit trace.
                Response.Redirect(ResolveUrl(Constants_Common.URL_MENU_TOP 
                    + PluginMenuInformation.ParentMenuId.ToString()));
            }
            catch (ThreadAbortException)
            {
                // Response.Redirect()の内部で必ずスローされる例外なので、何もしない。
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 追加コンポーネントの初期化
        /// </summary>
        private void customInitializeComponent()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // 運用状態コンポーネントの初期化
                this.m_operationBars = new OperationBarCollection();
                this.m_operationBars.Add(this.asp_topOperationBar);
                this.m_operationBars.Add(this.asp_bottomOperationBar);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region バックアップファイル一覧ページ戦略クラス操作群

        #region Loadイベント
        /// <summary>
        /// バックアップファイル一覧表示の際のイベント処理
        /// </summary>
        /// <param name="i_active"></param>
        internal void BackupFileListOnLoad(bool i_active)
        {
            // i_active tells whether the list strategy is current at load time. The flag is stored
            // on every request so that BackupFileListOnPreRender can compare it with the active
            // state after postback events.
            try
            {
                // The button mode, columns, toolbar, filter, auto-delete checkbox and backup type
                // of the list control are set only on the first request; postbacks do not reassign
                // them here.
                if (false == this.IsPostBack)
                {
                    // ボタンの表示制御情報の設定
                    this.BackupFileListPage.DisplayButton = Constants_BackupListCtrl.DisplayButtonType.Restore_Delete;

                    // 表示カラムリストのセット
                    List<Constants_BackupListCtrl.dt_BackupColumn> columnList = new List<Constants_BackupListCtrl.dt_BackupColumn>();
                    // Nine columns are made visible, added in this order.
                    columnList.Add(Constants_BackupListCtrl.dt_BackupColumn.BackupFile);
                    columnList.Add(Constants_BackupListCtrl.dt_BackupColumn.SettingDate);
                    columnList.Add(Constants_BackupListCtrl.dt_BackupColumn.Memo);
                    columnList.Add(Constants_BackupListCtrl.dt_BackupColumn.Version);
                    columnList.Add(Constants_BackupListCtrl.dt_BackupColumn.HardWare);
                    columnList.Add(Constants_BackupListCtrl.dt_BackupColumn.Security);
                    columnList.Add(Constants_BackupListCtrl.dt_BackupColumn.Format);
                    columnList.Add(Constants_BackupListCtrl.dt_BackupColumn.Filesize);
                    columnList.Add(Constants_BackupListCtrl.dt_BackupColumn.AutoBackup);
                    this.BackupFileListPage.VisibleColumnList = columnList;

                    // ツールバーの表示制御情報の設定
                    List<Constants_BackupListCtrl.ToolbarItemType> toolbarItemList = new List<Constants_BackupListCtrl.ToolbarItemType>();
                    // The toolbar gets import and export, then a separator, then the auto backup
                    // item.
                    toolbarItemList.Add(Constants_BackupListCtrl.ToolbarItemType.Import);
                    toolbarItemList.Add(Constants_BackupListCtrl.ToolbarItemType.Export);
                    toolbarItemList.Add(Constants_BackupListCtrl.ToolbarItemType.Separpator);
                    toolbarItemList.Add(Constants_BackupListCtrl.ToolbarItemType.AutoBackup);
                    this.BackupFileListPage.ToolbarItemList = toolbarItemList;

                    // 絞込みは使用しない
                    this.BackupFileListPage.EnableFilter = false;

                    // 自動バックアップチェックボックス表示
                    this.BackupFileListPage.VisibleAutoDelete = true;

                    // バックアップタイプ
                    this.BackupFileListPage.BackupListType = BackupListType.All;                   
                }

                // ページロード時処理の使用フラグ
                this.m_pageLoadActiveInfo_Page1 = i_active;
            }
            catch (SrvcDataBaseException ex)
            {
                // An exception in the setup skips the flag assignment and leaves it false. An
                // active list is then reloaded in BackupFileListOnPreRender.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region 運用状態戦略メソッド
        /// <summary>
        /// バックアップファイル一覧ページの初期化ボタンイベント処理
        /// </summary>
        internal void BackupFileListInitializeBars()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info,
                SrvcTrace.TraceInString());

            try
            {
                // The list view's bars get one button, which leads back to the menu top through
                // ToMenuTopClicked.
                this.m_operationBars.AddButton(PredefinedButtonName.ToMenuTop,
                    new EventHandler(this.ToMenuTopClicked));
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(ex));
                // Rethrown so that changeStrategy, and through it the calling handler, deals with
                // the failure.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info,
                    SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region 各戦略クラス
        /// <summary>
        /// データ一覧ページ戦略クラス
        /// </summary>
        private IBackupFileListStrategy BackupFileListStrategy
        {
            // Used as the first-request strategy and as the target of the cancel, back and
            // failed-import paths.
            get { return m_backupListStrategy; }
        }
        #endregion
        #endregion

        #region PreRenderイベントメソッド群
        /// <summary>
        /// プリレンダー処理
        /// </summary>
        /// <param name="i_active"></param>
        public void BackupFileListOnPreRender(bool i_active)
        {
            // Reloads the list only when BackupFileListOnLoad stored false and this call gets
            // true, that is, when the list became current after load. Example: if load ran with
            // the list inactive and a Cancel click then switched to the list, i_active is true
            // here and the list is reloaded. A list that was already active at load is not
            // reloaded here.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            //バックアップファイル一覧表示タブに遷移した場合のみ 一覧の再描画を行う
            //（バックアップファイル一覧表示タブ移行時に一覧の再描画を行う）
            if (false == this.m_pageLoadActiveInfo_Page1)
            {
                // バックアップファイル一覧表示タブ移行した
                if (i_active)
                {
                    //　ファイル情報が他のタブによって 更新されていた場合も考えられるので一覧の再描画を行う
                    this.BackupFileListPage.Reload();
                }
            }

            // There is no catch in this method, so a failure in Reload propagates to the caller.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        #endregion

        #region データ一覧ページ表示関連
        #region Loadイベントメソッド
        /// <summary>
        /// ページ表示の際のイベント処理
        /// </summary>
        /// <param name="i_active">アクティブかどうか</param>
        internal void FileImportPageOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }
        #endregion

        #region 運用状態戦略メソッド
        /// <summary>
        /// データ取込ページの初期化ボタンイベント処理
        /// </summary>
        internal void FileImportPageInitializeBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // The Add button gets the wait-page script from DamUIUtility as a third argument,
                // next to its click handler. Cancel is added after it.
                this.m_operationBars.AddButton(PredefinedButtonName.Add,
                    new EventHandler(this.FileImportPageAddClicked),
                    DamUIUtility.GetWaitPageScript());
                this.m_operationBars.AddButton(PredefinedButtonName.Cancel,
                    new EventHandler(this.FileImportPageCancelClicked));
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 取消した場合のイベント処理
        /// </summary>
        /// <param name="i_sender"></param>
        /// <param name="i_evet"></param>
        private void FileImportPageCancelClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // Returning to the list also replaces the Add and Cancel buttons with the list view's
            // own button.
            try
            {
                // 一覧ページに遷移する
                this.changeStrategy(this.BackupFileListStrategy);
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 追加した場合のイベント処理
        /// </summary>
        /// <param name="i_sender"></param>
        /// <param name="i_evet"></param>
        private void FileImportPageAddClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // On success the import view and its buttons stay in place. Only a false result
                // switches to the list.
                bool saveResult = this.BackupFileImportPage.SaveImportData();
                // If the list was recorded as inactive at load, this switch makes
                // BackupFileListOnPreRender receive true and reload the list.
                if (!saveResult)
                {
                    // 機器が対応していない場合は、失敗メッセージ表示のため、一覧ページに遷移する
                    this.changeStrategy(this.BackupFileListStrategy);
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region 各戦略クラス
        /// <summary>
        /// データ取込ページ戦略クラス
        /// </summary>
        private IBackupFileListStrategy BackupFileImportPageStrategy
        {
            // Target of ChangePage for the import page id.
            get { return m_fileImportPageStrategy; }
        }
        #endregion

        #region PreRenderイベントメソッド
        /// <summary>
        /// プリレンダー処理
        /// </summary>
        /// <param name="i_active"></param>
        public void FileImportPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // Only the active import view extends the breadcrumb. One entry with an empty URL
                // and the import title is appended to the path that Page_Load built, and the page
                // title becomes that last entry.
                if (i_active)
                {
                    //マスターページ情報
                    PageMaster master = (PageMaster)this.Page.Master;

                    //パンくずリストにバックアップファイル取込情報を追加
                    master.AddTopicPath(String.Empty, resourceManager.GetL10nString(
                        "BackupFileImportPage_asp_lblTitle"));

                    //タイトルを用意
                    master.Title = master.TopicPathLastItemName;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #endregion

        #region データ取出し確認画面表示関連
        #region Loadイベントメソッド
        /// <summary>
        /// ページ表示の際のイベント処理
        /// </summary>
        /// <param name="i_active">アクティブかどうか</param>
        internal void FileExportPageOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }
        #endregion

        #region 運用状態戦略メソッド
        /// <summary>
        /// データ取出しページの初期化ボタンイベント処理
        /// </summary>
        internal void FileExportPageInitializeBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // Unlike on the other views, this single button's label comes from a resource
                // string rather than a predefined button name. Clicking it returns to the list.
                this.m_operationBars.AddButton(resourceManager.GetL10nString(
                    "OperationBar_Button_BackupFileList_Back"),
                    new EventHandler(this.FileExportPageCancelClicked));
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 取消した場合のイベント処理
        /// </summary>
        /// <param name="i_sender"></param>
        /// <param name="i_evet"></param>
        private void FileExportPageCancelClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // Going back to the list also replaces the export view's button with the list view's
            // own.
            try
            {
                // 一覧ページに遷移する
                this.changeStrategy(this.BackupFileListStrategy);
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region 各戦略クラス
        /// <summary>
        /// データ取出しページ戦略クラス
        /// </summary>
        private IBackupFileListStrategy BackupFileExportPageStrategy
        {
            // Target of ChangePage for the export page id, set up after the selected backup is
            // handed over.
            get { return m_fileExportPageStrategy; }
        }
        #endregion


        #region PreRenderイベントメソッド
        /// <summary>
        /// プリレンダー処理
        /// </summary>
        /// <param name="i_active"></param>
        public void FileExportPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // Same breadcrumb handling as the import view, using the export title: one entry
                // is appended only while the export view is active, and the page title follows it.
                if (i_active)
                {
                    //マスターページ情報
                    PageMaster master = (PageMaster)this.Page.Master;

                    //パンくずリストにバックアップファイル取出し情報を追加
                    master.AddTopicPath(String.Empty, resourceManager.GetL10nString(
                        "BackupFileExportPage_asp_lblTitle"));

                    //タイトルを用意
                    master.Title = master.TopicPathLastItemName;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_backup_mgmt_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #endregion
    }
}
