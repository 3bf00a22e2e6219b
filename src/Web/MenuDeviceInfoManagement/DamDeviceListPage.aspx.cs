/*
 * Code-behind for a two-view wizard page that shows a device list and an update result, with each
 * view driven by a strategy object. OnInit checks in turn that the plugin is active, that a
 * license is present and that the user's privilege meets the menu's minimum. The first failure
 * redirects to the master page's error display and sets m_isErrorPageDisplayed; later lifecycle
 * steps check that flag and m_menuInfo before doing their work. changeStrategy picks the MultiView
 * view and rebuilds the operation-bar buttons for the current strategy, and that strategy's
 * position in m_strategies is the only value the page saves as its own view state. Page_Load,
 * OnLoadComplete and OnPreRender forward to every strategy or apply the current strategy's title,
 * guidance and help ID, and each step traces entry and exit through SrvcTrace.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using Selnevel.ManagementConsole.Framework.Access.Model;
using Selnevel.ManagementConsole.Framework.AccessPrivilege;
using Selnevel.ManagementConsole.Framework.Plugin.Bll;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.WebPage;
using Selnevel.ManagementConsole.WebPage.Resource;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.WebPage.Library;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDeviceInfoManagement
{
    /// <summary>
    /// デバイス一覧画面のビハインド
    /// </summary>
    public class DamDeviceListPage : System.Web.UI.Page, IRequiresSessionState, IPageChange
    {
        #region >>> コントロール領域 -------------------------------------
        /// <summary>
        /// 上部オペレーションバー
        /// </summary>
        protected TopOperationBar asp_topOperationBar;

        /// <summary>
        /// ガイダンス
        /// </summary>
        protected Selnevel.ManagementConsole.Framework.UI.PluginUiControl.Guidance.Guidance asp_guidance;

        /// <summary>
        /// デバイス一覧
        /// </summary>
        protected DamDeviceSelectBase PageDeviceList;

        /// <summary>
        /// デバイス一覧画面のView
        /// </summary>
        protected View asp_viewDeviceList;

        /// <summary>
        /// 更新結果メッセージ
        /// </summary>
        protected Label asp_lblUpdateResult;

        /// <summary>
        /// 更新結果画面のView
        /// </summary>
        protected View asp_viewUpdateResultPage;

        /// <summary>
        /// ウィザードページのMultiView
        /// </summary>
        protected MultiView asp_mlvWizardPages;

        /// <summary>
        /// 下部オペレーションバー
        /// </summary>
        protected BottomOperationBar asp_bottomOperationBar;
        #endregion <<< コントロール領域 -------------------------------------

        #region >>> フィールド領域 -------------------------------------
        /// <summary>
        /// リソースマネージャ
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter(
            "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource",
            "Cmcp.Dam.Resource");

        /// <summary>
        /// 表示順に並んでいるストラテジ
        /// </summary>
        private IMyWizardStrategy[] m_strategies =
            {m_pageDeviceListStrategy, m_pageUpdateResultStrategy};

        /// <summary>
        /// OperationBarCollection オブジェクト
        /// </summary>
        private OperationBarCollection m_operationBars = null;

        /// <summary>
        /// 現在のストラテジ
        /// </summary>
        private IMyWizardStrategy m_currentStrategy;

        /// <summary>
        /// デバイス一覧画面ストラテジ
        /// </summary>
        private static readonly IMyWizardStrategy m_pageDeviceListStrategy = Strategies.PageDeviceList;

        /// <summary>
        /// 更新結果画面ストラテジ
        /// </summary>
        private static readonly IMyWizardStrategy m_pageUpdateResultStrategy = Strategies.PageUpdateResult;

        /// <summary>
        /// メニューパス
        /// </summary>
        private static readonly List<string> m_menuPath = new List<string>
            { 
                Constants_Common.PINFO_MENUCATEGORY,
                Constants_Common.PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT,
                Constants_Common.PINFO_MENUFOLDER_DEVICEINFORMATIONMANAGMENT,
                Constants_Common.PINFO_MENU_DEVICELIST 
            };

        /// <summary>
        /// メニュー情報オブジェクト
        /// </summary>
        private MenuInformation m_menuInfo = null;

        /// <summary>
        /// エラー画面に遷移済みフラグ
        /// </summary>
        private bool m_isErrorPageDisplayed = false;

        /// <summary>
        /// 権限チェックエラーフラグ
        /// </summary>
        private bool m_isNoPrivilegeError = false;
        #endregion <<< フィールド領域 -------------------------------------

        #region >>> ページイベント領域 -------------------------------------

        #region - Page.OnInit -

        /// <summary>
        /// ページの OnInit() を処理します
        /// </summary>
        /// <param name="e">
        /// 関連イベント情報
        /// </param>
        protected override void OnInit(EventArgs e)
        {
            // Tracing for this page type starts here, in the earliest of the page's lifecycle
            // overrides; the other methods only write trace lines.
            SrvcTrace.TraceStart(typeof(DamDeviceListPage), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            // The three checks run in order, and each later one is skipped once an earlier one has
            // redirected: a paused plugin, then a missing license, then too little privilege. The
            // operation bars are still collected after such a redirect, as long as nothing throws.
            try
            {
                // Reads this plugin's registration record to find out whether it is currently
                // active.
                Selnevel.ManagementConsole.Framework.Plugin.Bll.Plugin pluginBll =
                    new Selnevel.ManagementConsole.Framework.Plugin.Bll.Plugin();

                PluginInformation pluginInformation = pluginBll.GetPluginInformation(
                    Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);

                // Pluginが一時停止中
                if (!pluginInformation.Active)
                {
                    // RedirectErrorPage sets m_isErrorPageDisplayed, which the license and
                    // privilege checks below test, so only this first error is shown. Passing
                    // false and null means no system-error log entry is written for a paused
                    // plugin.
                    RedirectErrorPage(PredefinedErrorMessage.PluginPaused.ErrorMessage,
                   resourceManager.GetL10nString("plugin_name"), false, null);
                }

                // ライセンスチェック

                Licensee licensee = new Licensee();

                // The license is not checked when the plugin is paused, so a paused plugin never
                // also reports a license error.
                if (!m_isErrorPageDisplayed && !licensee.VerifyLicense())
                {
                    RedirectErrorPage(PredefinedErrorMessage.NoLicenseError.ErrorMessage,
                   resourceManager.GetL10nString("plugin_name"), false, null);
                    
                }

                // メニューIDの取得
                m_menuInfo = DamUIUtility.GetMenuInformation(m_menuPath);

                // アクセス権限のチェック
                if (!m_isErrorPageDisplayed && m_menuInfo != null)
                {
                    // Menu information is looked up from m_menuPath even after an error. When it
                    // is null, the privilege check is skipped, Page_Load and OnLoadComplete skip
                    // their work, and OnPreRender skips its strategy calls.
                    AccessPrivilege accessPrivilege = new AccessPrivilege();

                    // The privilege is looked up for this user and this plugin menu ID. UserID
                    // passes 0 to GetLong as the fallback when the context holds no user id.
                    AccessInformation.Privilege privilege = accessPrivilege.GetPrivilege(UserID,
                        m_menuInfo.PluginMenuId);

                    // 権限が不十分な時
                    if (privilege < m_menuInfo.MinimumPrivilege)
                    {
                        // This flag must be set before RedirectErrorPage runs, because that method
                        // reads it to add the no-privilege log entry. OnPreRender also reads it to
                        // clear the topic path.
                        m_isNoPrivilegeError = true;

                        RedirectErrorPage(PredefinedErrorMessage.NoPrivilegeError.ErrorMessage,
                       resourceManager.GetL10nString("plugin_name"), false, null);
           
                    }
                }

                // Both bars are grouped so that ClearButtons, AddButton and HelpId act on the top
                // and bottom bars together. changeStrategy and the InitializeOperationBar methods
                // use this collection, so it is built in OnInit, before LoadViewState or Page_Load
                // can switch strategy.
                m_operationBars = new OperationBarCollection();
                m_operationBars.Add(asp_topOperationBar);
                m_operationBars.Add(asp_bottomOperationBar);
            }
            catch (SrvcDataBaseException ex)
            {
                // Database errors are traced with SrvcErrorString and all other errors with
                // ErrorString. Both then show the system-error page, ask for a system log entry
                // and pass the exception along.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.SrvcErrorString(ex)
                );
                // エラー画面に遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dev_list_name"), true, ex);
            }
            catch (Exception ex)
            {
                // Catching every other exception lets the lifecycle carry on. RedirectErrorPage
                // sets m_isErrorPageDisplayed, so Page_Load, OnLoadComplete and postback events
                // skip their work.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex)
                );
            
                // エラー画面に遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dev_list_name"), true, ex);
            }
            finally
            {
                // The exit trace is written whether the method finished normally, redirected, or
                // caught an exception.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD,
                    SrvcTrace.TraceOutString()
                );
            }
           
        }

        #endregion

        /// <summary>
        /// ビューステートとして、状態管理に使用するオブジェクトを保存する
        /// </summary>
        /// <returns>保存するデータ</returns>
        protected override object SaveViewState()
        {
            // Saves only the position of m_currentStrategy among the non-null entries of
            // m_strategies, boxed as an int. base.SaveViewState is not called, so that index is
            // the page's whole own view state. Example: while the update-result view is current
            // the loop yields 1; with no current strategy the result stays null.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            // This stays null when no strategy matches; LoadViewState treats null as nothing to
            // restore.
            object viewState = null;

            try
            {
                // 必要な場合だけ、現在のストラテジのIndexを保存する
                int i = 0;
                // Null entries are not counted, so i is the position among non-null strategies.
                // With both static strategies set, this equals the array index that LoadViewState
                // reads.
                foreach (IMyWizardStrategy strategy in m_strategies)
                {
                    if (strategy != null)
                    {
                        // This is a reference comparison. The strategies are shared static
                        // instances, so the same object identifies the current one.
                        if (strategy == m_currentStrategy)
                        {
                            viewState = i;
                        }

                        i++;
                    }

                }
            }
            catch (SrvcDataBaseException ex)
            {
                // An error while saving still redirects; viewState keeps any index found before
                // the failure.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.SrvcErrorString(ex)
                );

                // エラー画面に遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dev_list_name"), true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex)
                );

                // エラー画面に遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dev_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD,
                    SrvcTrace.TraceOutString()
                );
            }

            // Returns null when the loop found no match, or when it failed before reaching a
            // match.
            return viewState;
        }

        /// <summary>
        /// SaveViewState で保存されたオブジェクトが渡されて、状態管理を行う
        /// </summary>
        /// <remarks>
        /// 現在のストラテジを復元する
        /// ビューステートを無効にした場合は、savedStateがnullなので、
        /// この場合にはストラテジを復元しない（非同期PostBack非対応）
        /// </remarks>
        /// <param name="savedState">状態</param>
        protected override void LoadViewState(object savedState)
        {
            // On postback this runs after OnInit and before Page_Load. The current strategy and
            // its operation-bar buttons are therefore in place before Page_Load and the postback
            // event handlers run.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            try
            {
                // ビューステートからストラテジIndexを復元する
                int i = 0;
                // Anything other than a boxed int is ignored without error, and m_currentStrategy
                // keeps its unset value.
                if (savedState is int)
                {
                    i = (int)savedState;
                    // Out-of-range indexes, such as -1 or 2 with the two strategies, are ignored
                    // rather than used.
                    if (0 <= i && i < m_strategies.Length)
                    {
                        // Re-selecting the strategy sets the active view and adds that strategy's
                        // buttons and handlers again. A button clicked on the previous response
                        // therefore exists again when postback events are raised.
                        changeStrategy(m_strategies[i]);
                    }
                }
            }
            catch (SrvcDataBaseException ex)
            {
                // If restoring fails, m_currentStrategy is left unset. The redirect sets the error
                // flag, so Page_Load and OnLoadComplete skip their strategy work afterwards.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.SrvcErrorString(ex)
                );

                // エラー画面に遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dev_list_name"), true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex)
                );

                // エラー画面に遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dev_list_name"), true, ex);

            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD,
                    SrvcTrace.TraceOutString()
                );
            }
        }

        /// <summary>
        /// Page_Load処理
        /// </summary>
        /// <param name="sender">画面オブジェクト</param>
        /// <param name="e">イベント引数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Sets up the master page for this menu. On a first request it also selects the
            // device-list strategy, then gives every strategy its OnLoad call.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            try
            {
                // Skipped after any OnInit error, or when the menu could not be resolved.
                if (!m_isErrorPageDisplayed && m_menuInfo != null)
                {
                    // The cast expects the master to be a PageMaster. A master of another type
                    // throws here, and the catch below handles it.
                    PageMaster pageMaster = (PageMaster)this.Page.Master;
                    // The active menu and the topic path both use the plugin menu ID resolved in
                    // OnInit.
                    pageMaster.ActiveMenuId = m_menuInfo.PluginMenuId;
                    // Builds the topic path first, because the page title is then taken from its
                    // last item.
                    pageMaster.CreateTopicPath(m_menuInfo.PluginMenuId);
                    pageMaster.Title = pageMaster.TopicPathLastItemName;

                    // On a first request the device-list strategy is selected. On postbacks the
                    // strategy restored by LoadViewState is kept.
                    if (!IsPostBack)
                    {
                        // Stores the literal "Device List" under session_FuncName, on the first
                        // request only.
                        SessionAccesser.SetData(Constants_Common.session_FuncName, "Device List", this.Page);

                        changeStrategy(this.PageDeviceListStrategy);

                    }

                    // OnLoad イベントを発行する
                    foreach (IMyWizardStrategy strategy in m_strategies)
                    {
                        if (strategy != null)
                        {
                            // Every strategy gets OnLoad, not just the visible one. The second
                            // argument is true only for the current one; on a first request that
                            // is the device list, and the update result gets false.
                            strategy.OnLoad(this, strategy == m_currentStrategy);
                        }
                    }

                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.SrvcErrorString(ex)
                );

                // エラー画面に遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dev_list_name"), true, ex);

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex)
                );

                // エラー画面に遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dev_list_name"), true, ex);


            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD,
                    SrvcTrace.TraceOutString()
                );
            }

        }

        #region - Page.OnLoadComplete -

        /// <summary>
        /// ページの OnLoadComplete() を処理します
        /// </summary>
        /// <param name="e">
        /// 関連イベント情報
        /// </param>
        protected override void OnLoadComplete(EventArgs e)
        {
            // Runs after postback event handlers, so it reflects a strategy switched by a button
            // in this request. After the return button, for example, the title and guidance come
            // from the device-list strategy.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            try
            {

                // m_currentStrategy is used here without a null test. It is set by Page_Load on a
                // first request and by LoadViewState on postbacks.
                if (!m_isErrorPageDisplayed && m_menuInfo != null) 
                {
                    
                    // ステップを設定
                    asp_topOperationBar.TotalSteps = 1;
                    // The top bar always shows step 1 of 1 for both views.
                    asp_topOperationBar.CurrentStep = 1;
                    // The title and guidance on a strategy are resource keys, which
                    // resourceManager turns into localized text.
                    asp_topOperationBar.Title =
                        resourceManager.GetL10nString(m_currentStrategy.Title);

                    // ガイダンス文を変更
                    if (m_currentStrategy.Guidance.Length != Constants_Common.INT_ZERO)
                    {
                        asp_guidance.Text =
                            resourceManager.GetL10nString(m_currentStrategy.Guidance);
                    }
                    else
                    {
                        // A strategy whose guidance key has length zero gets empty guidance text;
                        // only a non-empty key is looked up.
                        asp_guidance.Text = string.Empty;
                    }

                    // ヘルプIDが設定されている場合は上書きする
                    if (m_currentStrategy.HelpId != null)
                    {
                        // A null HelpId leaves the bars' current help ID unchanged. The strategy's
                        // value is applied to both bars only when it has one.
                        m_operationBars.HelpId = m_currentStrategy.HelpId;
                    }
                }

            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.SrvcErrorString(ex)
                );

                // エラー画面に遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dev_list_name"), true, ex);

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex)
                );

                // エラー画面に遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dev_list_name"), true, ex);

            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD,
                    SrvcTrace.TraceOutString()
                );
            }
        }

        #endregion

        /// <summary>
        /// OnPreRender 処理
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnPreRender(EventArgs e)
        {
            // Runs after OnLoadComplete and after the button handlers, so the strategies see the
            // final current strategy of this request.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            try
            {
                // This does not test m_isErrorPageDisplayed, so strategies still get OnPreRender
                // after an error, as long as menu information exists. The base PreRender is raised
                // only inside this check.
                if (m_menuInfo != null)
                {
                    base.OnPreRender(e);
                    foreach (IMyWizardStrategy strategy in m_strategies)
                    {
                        if (strategy != null)
                        {
                            // Every non-null strategy is called, with a flag that is true only for
                            // m_currentStrategy.
                            strategy.OnPreRender(this, strategy == m_currentStrategy);
                        }
                        
                    }
                }

                // 権限エラーの場合はトピックパスを非表示にする
                if (m_isNoPrivilegeError)
                {
                    // After a privilege error the topic path is cleared. m_isNoPrivilegeError is
                    // set only by the privilege check in OnInit.
                    PageMaster pageMaster = (PageMaster)this.Page.Master;
                    pageMaster.ClearTopicPath();
                }
            }
            catch (SrvcDataBaseException ex)
            {
                // A failure while pre-rendering still goes to the system-error page, even though
                // the rest of the request has already run.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.SrvcErrorString(ex)
                );

                // エラー画面に遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dev_list_name"), true, ex);

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex)
                );

                // エラー画面に遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dev_list_name"), true, ex);

            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD,
                    SrvcTrace.TraceOutString()
                );
            }
        }

        /// <summary>
        /// ストラテジを切り替える
        /// </summary>
        /// <param name="i_strategy">切り替え先のストラテジ</param>
        private void changeStrategy(IMyWizardStrategy i_strategy)
        {
            // The one place the view changes. It sets the current strategy, shows its view,
            // empties both operation bars and lets the strategy add its own buttons. It is called
            // by Page_Load on a first request, by LoadViewState on postback, by ChangePage and by
            // the return button.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            try
            {

                // A null strategy is ignored, and the current one stays in place.
                if (i_strategy != null)
                {
                    m_currentStrategy = i_strategy;
                    // ViewIndex from the strategy selects which MultiView view is rendered. The
                    // bars are then cleared before the strategy adds its buttons; without that
                    // step, switching views would leave the previous view's buttons beside the new
                    // ones.
                    asp_mlvWizardPages.ActiveViewIndex = m_currentStrategy.ViewIndex;

                    //コントロールの各プロパティ初期化
                    m_operationBars.ClearButtons();

                    //ボタン初期化
                    m_currentStrategy.InitializeOperationBar(this);
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex)
                );

                // Rethrown so the caller traces the exception again and redirects in its own
                // handler.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD,
                    SrvcTrace.TraceOutString()
                );

            }
        }

        /// <summary>
        /// エラーページにリダイレクトする
        /// </summary>
        /// <param name="i_message">エラーメッセージ</param>
        /// <param name="i_display">エラー表示箇所メッセージ</param>
        /// <param name="i_isWriteSystemLog">
        /// システムログの出力が必要かどうか
        /// </param>
        /// <param name="i_ex">例外オブジェクト</param>
        private void RedirectErrorPage(string i_message, string i_display,
            bool i_isWriteSystemLog, Exception i_ex)
        {
            // Error display and logging are handed to the master page through IErrorPage. If the
            // master does not implement it, nothing is shown or logged, but the page is still
            // marked as errored below.
            IErrorPage iErrorPage = this.Master as IErrorPage;
            if (iErrorPage != null)
            {
                // システムログ出力が必要時はエラーログ出力
                if (i_isWriteSystemLog && i_ex != null)
                {
                    // A system-error log entry needs both the flag and an exception, so OnInit's
                    // pre-checks, which pass false and null, skip it. The no-privilege entry below
                    // depends only on m_isNoPrivilegeError, not on the arguments.
                    iErrorPage.AddSystemLogSystemError(
                        Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex);
                }

                // 権限エラーページの場合
                if (m_isNoPrivilegeError)
                {
                    // 権限エラーのシステムログ出力
                    iErrorPage.AddSystemLogNoPrivilege(
                        Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                }

                // エラー画面に遷移する
                iErrorPage.DisplayErrorPage(i_message, i_display);
            }

            // 一旦にエラー画面に遷移した時
            m_isErrorPageDisplayed = true;
        }

        /// <summary>
        /// ポストバック処理
        /// </summary>
        /// <param name="i_sourceControl">ポストバックデータのソース</param>
        /// <param name="i_eventArgument">イベント発生の原因</param>
        protected override void RaisePostBackEvent(IPostBackEventHandler i_sourceControl, string i_eventArgument)
        {
            // 以後の処理は行わない
            if (m_isErrorPageDisplayed)
            {
                // Once any error page is shown, no button click or other postback event handler
                // runs for this request.
                return;
            }
           
            // 通常処理を行う
            base.RaisePostBackEvent(i_sourceControl, i_eventArgument);
        }

        /// <summary>
        /// エラー画面へ遷移
        /// </summary>
        /// <param name="i_message">エラーメッセージ</param>
        /// <param name="i_isWriteSystemLog">
        /// システムログの出力が必要かどうか
        /// </param>
        /// <param name="i_ex">例外オブジェクト</param>
        public void ChangeErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            // Shows the predefined system-error message with the device-list menu name as its
            // location, and asks for a system log entry for i_ex.
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dev_list_name"), true, i_ex);
        }

        /// <summary>
        /// ページ切替
        /// </summary>
        /// <param name="i_changePageID">遷移先の画面ID</param>
        /// <remarks>
        /// 引数に基づいて対象のページに遷移させる
        /// </remarks>
        public void ChangePage(Constants_Common.ChangePageID i_changePageID)
        {
            try
            {
                // Maps a page ID to the matching shared strategy and switches to it through
                // changeStrategy.
                IMyWizardStrategy strategy = null;

                // 切り替え先の画面のストラテジを取得する
                switch (i_changePageID)
                {
                    // デバイス一覧画面 （PageDeviceList）
                    case Constants_Common.ChangePageID.PageDeviceList:
                        strategy = this.PageDeviceListStrategy;
                        break;
                    // 更新結果画面 （PageUpdateResult）
                    case Constants_Common.ChangePageID.PageUpdateResult:
                        strategy = this.PageUpdateResultStrategy;
                        break;
                    // An unlisted page ID leaves the strategy null, so the view and the buttons do
                    // not change.
                    default:
                        break;
                }

                if (strategy != null)
                {
                    // ストラテジの変更
                    changeStrategy(strategy);
                }
            }
            catch (Exception ex)
            {
                // Exceptions rethrown by changeStrategy end here and show the system-error page
                // instead of reaching the caller.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex)
                );

                // エラー画面に遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dev_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD,
                    SrvcTrace.TraceOutString()
                );

            }
        }

        /// <summary>
        /// 「メニューTOPへ」ボタンのイベントハンドラ
        /// </summary>
        /// <param name="i_sender">i_sender</param>
        /// <param name="i_evet">i_evet</param>
        private void ToMenuTopClicked(object i_sender, EventArgs i_evet)
        {
            // Sends the browser to the menu top of this page's parent menu. The URL is
            // URL_MENU_TOP followed by ParentMenuId.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            try
            {
                // Response.Redirect ends the response by throwing ThreadAbortException. The empty
                // catch below swallows it, so a normal redirect is not reported as an error.
                Response.Redirect(this.ResolveUrl(
                    Constants_Common.URL_MENU_TOP + m_menuInfo.ParentMenuId));
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex)
                );

                // エラー画面に遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dev_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD,
                    SrvcTrace.TraceOutString()
                );
            }
        }

        #endregion <<< ページイベント領域 -------------------------------------

        #region >>> 公開プロパティ領域 -------------------------------------

        /// <summary>
        /// PagedDeviceListストラテジ
        /// </summary>
        private IMyWizardStrategy PageDeviceListStrategy
        {
            // Returns the static strategy, so every instance of this page shares the same object;
            // SaveViewState's reference comparison relies on this.
            get { return m_pageDeviceListStrategy; }
        }

        #endregion <<< 公開プロパティ領域 -------------------------------------

        #region >>> パブリックメソッド領域 -------------------------------------

        #region - PageDeviceListOnLoad -

        /// <summary>
        /// デバイス一覧画面の OnLoad 処理
        /// </summary>
        /// <param name="i_active">
        /// 対象のViewが表示状態かどうか
        /// </param>
        internal void PageDeviceListOnLoad(bool i_active)
        {
        }

        #endregion - PageDeviceListOnLoad -

        #region - InitializeOperationBar -

        /// <summary>
        /// 共通制御の初期化の関数
        /// </summary>
        /// <remarks>
        /// OperationBarCollectionを初期化する
        /// </remarks>
        internal void PageDeviceListInitializeOperationBar()
        {
            // Adds the device-list buttons, Reload and To Menu Top, to both bars. The handlers are
            // passed as delegates, so they fire only if these buttons are added again on the
            // postback that clicks them.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            try
            {
                m_operationBars.AddButton(PredefinedButtonName.Reload, ReloadClicked);
                m_operationBars.AddButton(PredefinedButtonName.ToMenuTop, ToMenuTopClicked);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex)
                );

                // Rethrown so changeStrategy, and then its caller, handle the failure.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD,
                    SrvcTrace.TraceOutString()
                );
            }
        }

        #endregion - InitializeOperationBar -

        #region - 再読み込みボタンのイベントハンドラ -

        ///<summary>
        /// 「再読み込み」ボタンのイベントハンドラ
        ///</summary>
        /// <remarks>
        /// デバイス一覧情報を取得しなおします
        /// </remarks>
        /// <param name="i_sender">i_sender</param>
        /// <param name="i_evet">i_evet</param>
        private void ReloadClicked(object i_sender, EventArgs i_evet)
        {
            // Hides the device list control's error panel first and then reloads the list, so an
            // error shown by an earlier load does not stay visible next to fresh data.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            try
            {
                // ページのエラーを非表示にする
                PageDeviceList.VisibleErrorPanel(false);

                // 一覧情報を再描画する
                this.PageDeviceList.ReloadList();
            }
           
            catch (Exception ex)
            {
                // Any failure while reloading shows the system-error page instead of the list.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex)
                );

                // エラー画面に遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dev_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD,
                    SrvcTrace.TraceOutString()
                );
            }
        }

        #endregion - 再読み込みボタンのイベントハンドラ -

        #endregion <<< パブリックメソッド領域 -------------------------------------

        #region >>> ストラテジ＆Viewイベント関連領域 -------------------------------------

        #region ---デバイス一覧画面

        /// <summary>
        /// PageDeviceList ストラテジ
        /// </summary>
        /// <param name="i_active">
        /// 対象のViewが表示状態かどうか
        /// </param>
        public void PageDeviceListOnPreRender(bool i_active)
        {
        }

        #endregion

        #region --- 更新結果画面 

        #region - PageUpdateResultOnLoad -

        /// <summary>
        /// 更新結果画面の OnLoad 処理
        /// </summary>
        /// <param name="i_active">
        /// 対象のViewが表示状態かどうか
        /// </param>
        internal void PageUpdateResultOnLoad(bool i_active)
        {
        }

        #endregion - PageUpdateResultOnLoad -

        #region - 共通ボタンの初期化関数 -

        /// <summary>
        /// 共通制御の初期化の関数
        /// </summary>
        /// <remarks>
        /// OperationBarCollectionを初期化する
        /// </remarks>
        internal void PageUpdateResultInitializeOperationBar()
        {
            // Adds a return-to-device-list button and clears the top bar. OnLoadComplete runs
            // later in the same request and sets the top bar's steps and title again.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            try
            {
                // The button label is a localized resource string, not a predefined button name
                // like those used for the device list.
                m_operationBars.AddButton(resourceManager.GetL10nString(
                    "OperationBar_Button_ReturnDeviceList"), PageUpdateResultBackClicked);

                // ステップ制御領域は不要なため、クリアしておく
                asp_topOperationBar.Clear();

            }

            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex)
                );

                // Rethrown so changeStrategy, and then its caller, handle the failure.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD,
                    SrvcTrace.TraceOutString()
                );
            }
        }

        #endregion - 共通ボタンの初期化関数 -

        #region - デバイス一覧へ戻るボタンのイベントハンドラ -

        /// <summary>
        /// 「デバイス一覧へ戻る」ボタンのイベントハンドラ
        /// </summary>
        /// <param name="i_sender">i_sender</param>
        /// <param name="i_evet">i_evet</param>
        private void PageUpdateResultBackClicked(object i_sender, EventArgs i_evet)
        {
            // Leaves the result view for the device list. It shows the guidance again, because
            // PageUpdateResultOnPreRender hid it; it reloads the list; and it switches the
            // strategy, which also swaps the buttons back.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            try
            {
                // ページのエラーを非表示にする
                PageDeviceList.VisibleErrorPanel(false);

                // ガイダンスを再表示する
                this.asp_guidance.Visible = true;

                // 一覧情報を再描画する
                this.PageDeviceList.ReloadList();

							// ストラテジを切りかえる
                changeStrategy(PageDeviceListStrategy);

            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                // Any other failure shows the system-error page.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.ERROR,
                    SrvcTrace.ErrorString(ex)
                );

                // エラー画面に遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_dev_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.METHOD,
                    SrvcTrace.TraceOutString()
                );
            }
        }
             
        #endregion - デバイス一覧へ戻るボタンのイベントハンドラ -

        #region - プロパティ -

        /// <summary>
        /// 更新結果画面ストラテジ
        /// </summary>
        private IMyWizardStrategy PageUpdateResultStrategy
        {
            // Returns the static strategy shared by every instance of this page.
            get { return m_pageUpdateResultStrategy; }
        }

        #endregion - プロパティ -

        #region - ストラテジ -

        /// <summary>
        /// 更新結果画面 ストラテジ
        /// </summary>
        /// <param name="i_active">
        /// 対象のViewが表示状態かどうか
        /// </param>
        public void PageUpdateResultOnPreRender(bool i_active)
        {
            // Hides the guidance and fills the result label only while the update-result view is
            // current. The guidance becomes visible again only through
            // PageUpdateResultBackClicked.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            if (i_active)
            {
                // ガイダンス文を変更
                this.asp_guidance.Visible = false;

                // 結果メッセージを変更
                this.asp_lblUpdateResult.Text =
                    resourceManager.GetL10nString("DeviceList_asp_lblUpdateResultMessage");

            }

            // There is no try or finally here. If the resource lookup throws, this exit trace is
            // not written, and OnPreRender's handlers deal with the exception.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
        }

        #endregion - ストラテジ -

        #endregion ---更新結果画面

        #endregion <<< ストラテジ＆Viewイベント関連領域 -------------------------------------

        #region >>> プロパティ -------------------------------------

        /// <summary>
        /// ページデータ
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Casts the context profile to DefaultProfile; a profile of any other type makes
                // this cast throw.
                return (System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }

        /// <summary>
        /// アプリケーションインスタンスを取得する
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                // Returns the HttpApplication instance that serves the current request.
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// リソースマネージャオブジェクトを取得する
        /// </summary>
        protected static IL10nResourceManager resourceManager
        {
            // Static, so every page instance shares the single adapter built from the resource
            // base name and assembly name given to m_resourceManager.
            get { return m_resourceManager; }
        }

        public long UserID
        {
            get
            {
                // Reads the "user id" key from the current request's context on each access, with
                // 0 as the fallback value passed to GetLong.
                return HttpContextKey.GetLong(HttpContext.Current,
                    "user id", 0);
            }
        }

        #endregion <<< プロパティ -------------------------------------
    }
}
