/*
 * Runs the application list screen as a wizard of six step strategies, each choosing a view in
 * asp_mlvWizardPages and the buttons on the top and bottom operation bars. OnInit checks that the
 * plugin is active, that the license verifies and that the user's privilege is high enough, then
 * builds the bar collection. The current step's index is stored beside the page's view state and
 * restored in LoadViewState; the first request starts on the list. Page_Load and OnPreRender call
 * every strategy with a flag marking the current one, button handlers switch steps through
 * changeStrategy, and OnLoadComplete sets title, step counter, guidance and help id. Failures go
 * through RedirectErrorPage, whose flag stops later work and postback events.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Threading;

using Selnevel.ManagementConsole.L10nAssist;
using Btf = Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;
using Selnevel.ManagementConsole.Framework.AccessPrivilege;
using Selnevel.ManagementConsole.Framework.Access.Model;
using Selnevel.ManagementConsole.Framework.Plugin.Bll;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.WebPage;
using Selnevel.ManagementConsole.WebPage.Library;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationLibrary.ApplicationListPage
{
    /// <summary>
    /// Main page for Application List Page.
    /// Total 2 steps for this page. With Add, Associate Definition File, SetServletURL.
    /// </summary>
    public partial class DamApplicationListPage : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, IPageChange
    {
        /// <summary>
        /// Total Steps for this page.
        /// </summary>
        private const Int32 TOTAL_STEPS = 2;

        /// <summary>
        /// Holds the six step strategies in a fixed order. SaveViewState stores the current step as
        /// a position in this array and LoadViewState reads it back, so reordering the entries
        /// changes which step a saved page returns to. Page_Load and OnPreRender also walk it in
        /// this order. The static fields it reads are initialized before any page instance is
        /// created, so the entries are filled even though those fields are declared further down.
        /// </summary>
        private IAppListStrategy[] m_strategies = new IAppListStrategy[]
        {
            m_appListStrategy,
            m_fileImportPageStrategy,
            m_resultPageStrategy,
            m_settingDataFileAddPageStrategy,
            m_servletUrlPageStrategy,
            m_settingDataFileAppListPageStrategy,
        };

        /// <summary>
        /// Profile 
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            // Hides the inherited Profile with one typed as DefaultProfile; the explicit cast
            // throws InvalidCastException if the context holds a profile of another type.
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        /// <summary>
        /// OperationBar
        /// </summary>
        protected Framework.UI.PluginUiControl.OperationBar.TopOperationBar asp_topOperationBar;

        /// <summary>
        /// Guidance text under the title. OnLoadComplete and NotifyAppListGuidanceType set its
        /// text, and the result step hides it until one of its return buttons makes it visible
        /// again.
        /// </summary>
        protected Framework.UI.PluginUiControl.Guidance.Guidance asp_guidance;

        /// <summary>
        /// ApplicationManagement user control.
        /// </summary>
        protected Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamApplicationManagementCtrl AppManagementPage1;

        /// <summary>
        /// View for the application list step. It and the other View fields sit inside
        /// asp_mlvWizardPages, and changeStrategy decides which of them is shown.
        /// </summary>
        protected View asp_viewAppListPage;
        #region Command Result Pages
        /// <summary>
        /// Gets an instance of FileImportPage.
        /// </summary>
        protected DamApplicationFileImportPage FileImportPage;

        /// <summary>
        /// View holding FileImportPage, the step where application files are chosen and added.
        /// </summary>
        protected View asp_viewFileImportPage;
        /// <summary>
        /// Label for message
        /// </summary>
        protected Label asp_lblResult;
        /// <summary>
        /// Div for success paging
        /// </summary>
        protected HtmlGenericControl div_success;
        /// <summary>
        /// Icon shown inside div_error when the import result is a failure.
        /// </summary>
        protected Image asp_imgErrorIcon;
        /// <summary>
        /// Label for error message
        /// </summary>
        protected Label asp_lblResultError;
        /// <summary>
        /// Div for error paging
        /// </summary>
        protected HtmlGenericControl div_error;

        /// <summary>
        /// View for the import result; ResultPageOnPreRender fills either asp_lblResult or
        /// asp_lblResultError and makes only the matching div visible.
        /// </summary>
        protected View asp_viewResultPage;

        /// <summary>
        /// Gets an instance of SettingDataFileAddPage.
        /// </summary>
        protected DamApplicationSettingDataFileAddPage SettingDataFileAddPage;
        #endregion

        /// <summary>
        /// View holding SettingDataFileAddPage, the first of the two associate-definition-file
        /// steps, reached through ChangePage.
        /// </summary>
        protected View asp_viewSettingDataFileAddPage;
        /// <summary>
        /// Gets an instance of ServletUrlPage.
        /// </summary>
        protected DamApplicationServletUrlPage ServletUrlPage;

        /// <summary>
        /// View holding ServletUrlPage, reached when ChangePage receives the ServletUrlPage id.
        /// </summary>
        protected View asp_viewServletUrlPage;
        /// <summary>
        /// Gets an instance of SettingDataFileAppListPage.
        /// </summary>
        protected DamSettingDataFileApplicationListCtrl SettingDataFileApplicationListPage;

        /// <summary>
        /// View holding SettingDataFileApplicationListPage, the second associate-definition-file
        /// step, reached by Next on the add step.
        /// </summary>
        protected View asp_viewSettingDataFileApplicationPage;
        /// <summary>
        /// changeStrategy sets ActiveViewIndex to the current strategy's ViewIndex; a MultiView
        /// renders only its active view, so only one step's controls appear at a time.
        /// </summary>
        protected MultiView asp_mlvWizardPages;

        /// <summary>
        /// Bottom Operation Bar
        /// </summary>
        protected Framework.UI.PluginUiControl.OperationBar.BottomOperationBar asp_bottomOperationBar;

        /// <summary>
        /// One adapter for the plugin's localized strings, created once and shared by every page
        /// instance and request; all GetL10nString calls on this page go through it.
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");
        /// <summary>
        /// Exposes the shared adapter through the IL10nResourceManager interface, which is all this
        /// page needs from it.
        /// </summary>
        protected static IL10nResourceManager resourceManager
        {
            get { return m_resourceManager; }
        }

        /// <summary>
        /// Gets a value of user ID from HttpContext.
        /// </summary>
        public long UserID
        {
            // Reads the user id stored in the current HttpContext under the key "user id"; when
            // the entry is absent the default 0 is returned, and OnInit then asks for the
            // privilege of user 0.
            get { return HttpContextKey.GetLong(HttpContext.Current, "user id", 0L); }
        }
        /// <summary>
        /// Operation bars of this page.
        /// </summary>
        private Btf.OperationBarCollection m_operationBars = null;
        #region IAppListStrategy
        /// <summary>
        /// These strategy instances are static and shared by every request; each call made on them
        /// passes this page, so anything that belongs to one request is kept on the page rather
        /// than in the strategy.
        /// </summary>
        private static readonly IAppListStrategy m_appListStrategy = AppListStrategies.AppList;	// Application List
        private static readonly IAppListStrategy m_fileImportPageStrategy = AppListStrategies.FileImportPage;	// Add Application(File Import)
        private static readonly IAppListStrategy m_resultPageStrategy = AppListStrategies.ResultPage;	// Add Application(Result)
        private static readonly IAppListStrategy m_settingDataFileAddPageStrategy = AppListStrategies.SettingDataFilePage;   // Associate Definition File
        private static readonly IAppListStrategy m_servletUrlPageStrategy = AppListStrategies.ServletUrlPage;	// Set Servlet URL
        private static readonly IAppListStrategy m_settingDataFileAppListPageStrategy = AppListStrategies.SettingDataFileAppListPage;	// Associate Definition File(Application List)
        /// <summary>
        /// Step shown for this request: null until changeStrategy runs, set by Page_Load on the
        /// first request and by LoadViewState on postbacks, then possibly changed by a button
        /// handler.
        /// </summary>
        private IAppListStrategy m_currentStrategy = null;

        /// <summary>
        /// The list step is where the page starts and where every Cancel handler and the result
        /// step's Return handler lead back to.
        /// </summary>
        private IAppListStrategy AppListStrategy
        {
            get { return m_appListStrategy; }
        }
        #endregion

        #region Menu Information

        /// <summary>
        /// Menu path for the application.
        /// </summary>
        private static readonly List<string> m_menuPath =
            new List<string>(new string[]
            {
                Constants_Common.PINFO_MENUCATEGORY,
                Constants_Common.PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT,
                Constants_Common.PINFO_MENUFOLDER_APPLICATIONLIBRARY,
                Constants_Common.PINFO_MENU_APPLICATIONLIST
            });

        /// <summary>
        /// Menu information.
        /// </summary>
        private static volatile MenuInformation m_menuInfo = null;

        /// <summary>
        /// Gets an instance of Menu Information.
        /// </summary>
        private static MenuInformation PluginMenuInformation
        {
            // Looks up the menu entry for m_menuPath once per application domain with
            // double-checked locking: the unlocked test skips the lock once a value is cached, and
            // the second test inside the lock keeps two concurrent first requests from both doing
            // the lookup. The field is volatile so threads reading it outside the lock see the
            // assigned reference.
            get
            {
                if (m_menuInfo == null)
                {
                    lock (m_syncPluginMenuInfo)
                    {
                        if (m_menuInfo == null)
                        {
                            PluginMenu pluginMenu = new PluginMenu();
                            // When the lookup returns null the exception below leaves m_menuInfo
                            // null, so the next call tries the lookup again; the callers in
                            // OnInit, Page_Load and OnLoadComplete catch it and show the system
                            // error.
                            MenuInformation mi = pluginMenu.GetMenuInformation(m_menuPath);
                            if (mi == null)
                            {
                                throw new SrvcNullReferenceException();
                            }
                            // Assigned only after the null check, so a null result is never cached
                            // for later requests.
                            m_menuInfo = mi;
                        }
                    }
                }
                return m_menuInfo;
            }
        }

        /// <summary>
        /// Lock object for PluginMenuInformation; being static, it serializes the first lookup
        /// across all requests.
        /// </summary>
        private static object m_syncPluginMenuInfo = new object();
        #endregion

        /// <summary>
        /// Set by RedirectErrorPage. Once true, the remaining gates in OnInit, the work in
        /// Page_Load and OnLoadComplete, and every postback event of the request are skipped.
        /// </summary>
        private bool m_isErrorPageDisplayed = false;
        /// <summary>
        /// True only after the privilege check fails; RedirectErrorPage then also writes a
        /// no-privilege log entry, and OnPreRender clears the master page's topic path.
        /// </summary>
        private bool m_isNoPrivilegeError = false;
        /// <summary>
        /// Active flag the list step received in AppListOnLoad; AppListOnPreRender compares it with
        /// the pre-render flag to tell whether the list became current during this request.
        /// </summary>
        private bool m_pageLoadActiveInfo_Page1 = false;

        #region ViewState Property
        /// <summary>
        /// Outcome of the last file import, kept in the page's view state so the result step can
        /// still show it on later postbacks; a missing entry or one that is not an ImportResult
        /// reads as Success.
        /// </summary>
        private ImportResult Result
        {
            get
            {
                ImportResult result = ImportResult.Success;
                if (ViewState[Constants_ApplicationListPage.VIEWSTATE_IMPORT_RESULT] != null
                     && ViewState[Constants_ApplicationListPage.VIEWSTATE_IMPORT_RESULT] is ImportResult)
                {
                    result = (ImportResult)ViewState[Constants_ApplicationListPage.VIEWSTATE_IMPORT_RESULT];
                }
                return result;
            }
            set { ViewState[Constants_ApplicationListPage.VIEWSTATE_IMPORT_RESULT] = value; }
        }

        /// <summary>
        /// Number of applications reported by the last import, kept in view state beside Result;
        /// reads as 0 when the entry is missing or not an int.
        /// </summary>
        private           
        int ImportCount
        {
            get
            {
                int result = 0;
                if (ViewState[Constants_ApplicationListPage.VIEWSTATE_IMPORT_COUNT] != null
                     && ViewState[Constants_ApplicationListPage.VIEWSTATE_IMPORT_COUNT] is int)
                {
                    result = (int)ViewState[Constants_ApplicationListPage.VIEWSTATE_IMPORT_COUNT];
                }
                return result;
            }
            set { ViewState[Constants_ApplicationListPage.VIEWSTATE_IMPORT_COUNT] = value; }
        }
        #endregion

        /// <summary>
        /// Does Initialization Process.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // Trace Start
            SrvcTrace.TraceStart(this.GetType(), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            try
            {
                // Three gates run in order: plugin active, license, then user privilege. Each
                // later gate runs only while m_isErrorPageDisplayed is still false, so the gates
                // choose at most one error message, yet customInitializeComponent and base.OnInit
                // still run after a failed gate, leaving the operation bars in place for the rest
                // of the lifecycle.
                Selnevel.ManagementConsole.Framework.Plugin.Bll.Plugin pluginCheck = new Selnevel.ManagementConsole.Framework.Plugin.Bll.Plugin();
                PluginInformation pluginInfo = pluginCheck.GetPluginInformation(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                if (!pluginInfo.Active)
                {
                    RedirectErrorPage(PredefinedErrorMessage.PluginPaused.ErrorMessage, resourceManager.GetL10nString("plugin_name"), false, null);
                }

                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility.Licensee license = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility.Licensee();
                // The license is verified only when the plugin check above did not already show an
                // error.
                if (m_isErrorPageDisplayed == false && license.VerifyLicense() == false)
                {
                    RedirectErrorPage(PredefinedErrorMessage.NoLicenseError.ErrorMessage, resourceManager.GetL10nString("plugin_name"), false, null);
                }

                // Check privilege of the user in this application.
                if (m_isErrorPageDisplayed == false && PluginMenuInformation != null)
                {
                    AccessPrivilege accessPri = new AccessPrivilege();
                    // Privilege values are compared by their underlying values; a user whose level
                    // is below the menu's MinimumPrivilege is refused.
                    AccessInformation.Privilege privilege = accessPri.GetPrivilege(UserID, PluginMenuInformation.PluginMenuId);
                    if (privilege < PluginMenuInformation.MinimumPrivilege)
                    {
                        // Set before the redirect so RedirectErrorPage also writes the
                        // no-privilege system log entry.
                        m_isNoPrivilegeError = true;
                        RedirectErrorPage(PredefinedErrorMessage.NoPrivilegeError.ErrorMessage, resourceManager.GetL10nString("plugin_name"), false, null);
                    }
                }

                // Builds m_operationBars from the top and bottom bars; this has to happen before
                // any changeStrategy call, which comes later in LoadViewState or Page_Load. If
                // PluginMenuInformation throws above, this call and base.OnInit are skipped and
                // the catch blocks take over.
                customInitializeComponent();

                base.OnInit(e);
            }
            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                // System errors here are shown under the localized menu name, while the gate
                // errors above use the plugin name.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                // Trace End
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Saves the index of the current strategy together with the view state of the page.
        /// </summary>
        protected override object SaveViewState()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            // 戻り値
            object returnValue = null;
            try
            {

                // value[0] becomes the position of m_currentStrategy among the non-null entries of
                // m_strategies, for example 0 for the list step and 2 for the result step. It
                // stays null when no step matches, and LoadViewState then leaves the step
                // unchanged.
                int i = 0;
                object[] value = new object[2];
                foreach (IAppListStrategy strategy in m_strategies)
                {
                    if (strategy != null)
                    {
                        if (strategy == m_currentStrategy)
                        {
                            value[0] = i;
                        }
                        i++;
                    }
                }
                // value[1] carries the page's own view state, which holds Result and ImportCount,
                // so they travel together with the step index.
                value[1] = base.SaveViewState();

                if (value != null)
                {
                    returnValue = value;
                }
            }

            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                // Trace End
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
            // After an exception returnValue is still null, so nothing is saved for the page
            // itself on this request.
            return returnValue;
        }

        protected override void LoadViewState(object savedState)
        {

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                int index = 0;
                // The cast happens before the null check; a null savedState casts to null and the
                // block below is skipped.
                object[] values = (object[])savedState;

                if (savedState != null)
                {
                    // The page's own view state is restored first, so Result is already available
                    // when changeStrategy below lets the restored step build its buttons.
                    base.LoadViewState(values[1]);
                    if (values[0] is int)
                    {
                        index = (int)values[0];
                        if (0 <= index && index < m_strategies.Length)
                        {
                            // Switching here, before Page_Load, rebuilds the restored step's
                            // buttons and their click handlers, which must exist when ASP.NET
                            // raises the postback event later in the lifecycle. Example: a saved 4
                            // selects m_servletUrlPageStrategy and its view; an index outside the
                            // array is ignored.
                            changeStrategy(m_strategies[index]);
                        }
                    }
                }
            }
            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                // Trace End
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // Nothing is built once an error page is shown; PluginMenuInformation is normally
                // cached by this point.
                if (m_isErrorPageDisplayed == false && PluginMenuInformation != null)
                {
                    // create topic path
                    PageMaster page = (PageMaster)this.Page.Master;
                    // Marks this menu as active in the master page and builds its topic path; the
                    // step pre-render methods later append their own item to it.
                    page.ActiveMenuId = PluginMenuInformation.PluginMenuId;
                    page.CreateTopicPath(PluginMenuInformation.PluginMenuId);

                    // The title follows the last topic path item; the step pre-render methods
                    // repeat this after adding their item, so the title ends up naming the step
                    // being shown.
                    page.Title = page.TopicPathLastItemName;

                    if (IsPostBack == false)
                    {
                        // Set function category to session for print.
                        SessionAccesser.SetData(Constants_Common.session_FuncName, "Application List", this.Page);

                        // Only the first request starts on the list step; on postbacks the step
                        // comes from LoadViewState.
                        changeStrategy(AppListStrategy);
                    }

                    // Every strategy gets OnLoad, not only the current one, with a flag telling it
                    // whether it is the step being shown. This runs before the postback's button
                    // handler, so a handler that switches steps does so after these flags were
                    // sent.
                    foreach (IAppListStrategy strategy in m_strategies)
                    {
                        if (strategy != null)
                        {
                            strategy.OnLoad(this, strategy == m_currentStrategy);
                        }
                    }
                }
            }
            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ロード イベント処理の最後に実行されます。
        /// </summary>
        /// <param name="e">イベント データ</param>
        protected override void OnLoadComplete(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // OnLoadComplete runs after the postback event handlers, so the title, counter and
                // guidance set here follow any step a handler has just switched to.
                if (m_isErrorPageDisplayed == false && PluginMenuInformation != null)
                {
                    // Steps 1 and 2 show as step n of TOTAL_STEPS; any other Step value shows as 1
                    // of 1. Example: a Step of 2 sets TotalSteps 2 and CurrentStep 2, a Step of 0
                    // sets both to 1.
                    if (1 <= m_currentStrategy.Step && m_currentStrategy.Step <= TOTAL_STEPS)
                    {
                        asp_topOperationBar.TotalSteps = TOTAL_STEPS;
                        asp_topOperationBar.CurrentStep = m_currentStrategy.Step;
                    }
                    else
                    {
                        asp_topOperationBar.TotalSteps = 1;
                        asp_topOperationBar.CurrentStep = 1;
                    }
                    asp_topOperationBar.Title = resourceManager.GetL10nString(m_currentStrategy.Title);
                    // An empty guidance key yields empty text; any other key is looked up in the
                    // shared resources.
                    if (m_currentStrategy.Guidance.Length != Constants_Common.INT_ZERO)
                    {
                        asp_guidance.Text = resourceManager.GetL10nString(m_currentStrategy.Guidance);
                    }
                    else
                    {
                        asp_guidance.Text = string.Empty;
                    }

                    // A null HelpId leaves whatever help id the bars already carry.
                    if (m_currentStrategy.HelpId != null)
                    {
                        m_operationBars.HelpId = m_currentStrategy.HelpId;
                    }
                }
            }
            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }

            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // The page's OnPreRender runs before ASP.NET prerenders the child controls, so
                // settings made by the step methods below, such as AppListType, are in place when
                // the user controls prerender.
                base.OnPreRender(e);

                // Every strategy is called with its active flag; the page's step pre-render
                // methods below do their work only when i_active is true.
                foreach (IAppListStrategy strategy in m_strategies)
                {
                    if (strategy != null)
                    {
                        strategy.OnPreRender(this, strategy == m_currentStrategy);
                    }
                }

                // After a privilege failure the master page's topic path is cleared.
                if (m_isNoPrivilegeError == true)
                {
                    PageMaster master = (PageMaster)this.Page.Master;
                    master.ClearTopicPath();
                }
            }
            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        private void changeStrategy(IAppListStrategy i_strategy)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // Switching a step records it, shows its view and then replaces the buttons on
                // both operation bars. ClearButtons must come first, because on a postback
                // LoadViewState has already added the previous step's buttons and a handler
                // switching steps would otherwise leave them next to the new ones.
                m_currentStrategy = i_strategy;

                asp_mlvWizardPages.ActiveViewIndex = m_currentStrategy.ViewIndex;

                m_operationBars.ClearButtons();
                m_currentStrategy.InitializeOperationBar(this);

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                // Errors are rethrown so that the caller's own catch block decides how the error
                // page is shown.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Redirect ErrorPage
        /// </summary>
        /// <param name="i_message">Error Message</param>
        /// <param name="i_display">Display Name</param>
        /// <param name="i_isWriteSystemLog">flg : write systemlog?</param>
        /// <param name="i_ex">Exception</param>
        private void RedirectErrorPage(string i_message, string i_display, bool i_isWriteSystemLog, Exception i_ex)
        {
            // The error is shown through the master page only when it implements IErrorPage;
            // otherwise nothing is displayed, though the flag below is still set.
            IErrorPage master = Master as IErrorPage;

            if (master != null)
            {
                // A system log entry is written only when requested and an exception is given; the
                // gate errors in OnInit pass false and null.
                if (i_isWriteSystemLog && i_ex != null)
                {
                    master.AddSystemLogSystemError(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex);
                }

                if (m_isNoPrivilegeError == true)
                {
                    master.AddSystemLogNoPrivilege(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                }

                master.DisplayErrorPage(i_message, i_display);
            }
            // Set in every case, which stops later lifecycle work and postback events for the rest
            // of this request.
            m_isErrorPageDisplayed = true;
        }

        protected override void RaisePostBackEvent(System.Web.UI.IPostBackEventHandler i_sourceControl, string i_eventArgument)
        {
            // Once an error page is shown, the button click handler for this postback is not run.
            if (m_isErrorPageDisplayed == true)
            {
                return;
            }

            base.RaisePostBackEvent(i_sourceControl, i_eventArgument);
        }

        #region IPageChange

        /// <summary>
        /// Redirect error page.
        /// </summary>
        /// <param name="i_message"></param>
        /// <param name="i_isWriteSystemLog"></param>
        /// <param name="i_ex"></param>
        public void ChangeErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            // Lets callers working through IPageChange show an error under the list menu name,
            // with the same logging rules as RedirectErrorPage.
            RedirectErrorPage(i_message, resourceManager.GetL10nString("menu_app_list_name"), i_isWriteSystemLog, i_ex);
        }
        /// <summary>
        /// Change the page by Page ID.
        /// </summary>
        /// <param name="i_changePageID">Change Page ID</param>
        public void ChangePage(Constants_Common.ChangePageID i_changePageID)
        {
            try
            {
                IAppListStrategy nextStrategy = null;


                switch (i_changePageID)
                {
                    // Application List to Import File page.
                    case Constants_Common.ChangePageID.ImportFilePage:
                        // Clears errors left from an earlier import attempt before the import step
                        // is shown again.
                        FileImportPage.ClearError();
                        nextStrategy = FileImportPageStrategy;
                        break;
                    // Application List to AssociateDefinitionFile page
                    case Constants_Common.ChangePageID.SettingDataFileAddPage:
                        AppManagementPage1.GetSelectItem();
                        // InitPage prepares the add page before it becomes the current step.
                        SettingDataFileAddPage.InitPage();

                        nextStrategy = SettingDataFileAddPageStrategy;
                        break;
                    // Application List to SetServletURL page.
                    case Constants_Common.ChangePageID.ServletUrlPage:
                        List<Application> appList = AppManagementPage1.GetSelectItem();
                        ServletUrlPage.InitPage();
                        // Only the first selected application is passed to the servlet URL page.
                        // With an empty selection appList[0] throws ArgumentOutOfRangeException,
                        // and the catch below shows the system error page instead of switching.
                        if (appList[0] != null)
                        {
                            ServletUrlPage.SetDisplayData(appList[0]);
                        }
                        nextStrategy = ServletUrlPageStrategy;
                        break;
                }

                // Page ids not handled by the switch leave nextStrategy null, so the step stays as
                // it is.
                if (nextStrategy != null)
                {
                    changeStrategy(nextStrategy);
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region CommonOperationBar

        /// <summary>
        /// Raises whenever To MenuTop button clicked.
        /// </summary>
        private void ToMenuTopClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // The parent menu id is appended to URL_MENU_TOP; for a parent id of 12 the text
                // 12 is added to the end of that constant. Response.Redirect ends the request by
                // throwing ThreadAbortException, which the empty catch keeps away from the generic
                // handler so it is not logged as a system error; the runtime raises it again at
                // the end of that catch, so the request still ends.
                Response.Redirect(this.ResolveUrl(Constants_Common.URL_MENU_TOP + PluginMenuInformation.ParentMenuId.ToString()));
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        /// <summary>
        /// Initialize the components which suit to this page.
        /// </summary>
        private void customInitializeComponent()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                m_operationBars = new Btf.OperationBarCollection();
                m_operationBars.Add(asp_topOperationBar);
                m_operationBars.Add(asp_bottomOperationBar);

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        #region AppListStrategy
        internal void AppListOnLoad(bool i_active)
        {
            try
            {
                // IsPostBack is false only on the page's first request; the toolbar items and
                // visible columns are set then and not added again on postbacks.
                if (IsPostBack == false)
                {
                    AppManagementPage1.VisibleToolbar = true;
                    // Seven toolbar items are added to the list control, in this order.
                    AppManagementPage1.ToolbarItemList.Add(Constants_ApplicationListCtrl.ToolbarItemType.BackupRestore);
                    AppManagementPage1.ToolbarItemList.Add(Constants_ApplicationListCtrl.ToolbarItemType.DefinitionFilePostProcessing);
                    AppManagementPage1.ToolbarItemList.Add(Constants_ApplicationListCtrl.ToolbarItemType.SortCondition);
                    AppManagementPage1.ToolbarItemList.Add(Constants_ApplicationListCtrl.ToolbarItemType.Search);
                    AppManagementPage1.ToolbarItemList.Add(Constants_ApplicationListCtrl.ToolbarItemType.AttributeItem);
                    AppManagementPage1.ToolbarItemList.Add(Constants_ApplicationListCtrl.ToolbarItemType.Affair);
                    AppManagementPage1.ToolbarItemList.Add(Constants_ApplicationListCtrl.ToolbarItemType.View);

                    List<Constants_ApplicationListCtrl.dt_AppColumn> visibleColumnList = new List<Constants_ApplicationListCtrl.dt_AppColumn>();
                    // Nine columns are listed for the list control, in this order.
                    visibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.na_uf_appICON);
                    visibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.na_appKindNAME);
                    visibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.na_appCompatibleMODELLIST);
                    visibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.na_appNAME);
                    visibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.na_appVERSION);
                    visibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.na_appKeyVALUE);
                    visibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.na_appServletUrl);
                    visibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.na_appCommentDISPLAY);
                    visibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.na_verKindNAME);
                    AppManagementPage1.VisibleColumnList = visibleColumnList;
                }

                // The guidance callback is attached on every request, postbacks included, so the
                // list control can switch the guidance text between its two messages.
                AppManagementPage1.NotifyAppListGuidanceType = new NotifyAppListGuidanceType(NotifyAppListGuidanceType);

                // Stored for AppListOnPreRender, which reloads the list only when the list became
                // active after load.
                m_pageLoadActiveInfo_Page1 = i_active;
            }
            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        internal void AppListInitializeBars()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // The list step's only operation-bar button leads back to the menu top.
                m_operationBars.AddButton(Btf.PredefinedButtonName.ToMenuTop, new EventHandler(ToMenuTopClicked));
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Raises whenever OnPrerender event.
        /// </summary>
        public void AppListOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                if (i_active == true)
                {
                    // The list control is told to behave as the plain application list whenever
                    // the list step is current.
                    AppManagementPage1.AppListType = AppListType.AppList;
                }
                // Reload runs only when the list was inactive at load and is active now. Example:
                // Cancel on the import step; at load the restored step was the import step, so
                // false was stored, the handler switches to the list, and here i_active is true,
                // so the list reloads. On the first request both flags are true and no reload is
                // done here.
                if (!m_pageLoadActiveInfo_Page1)
                {
                    if (i_active == true)
                    {
                        AppManagementPage1.Reload();
                    }
                }
            }
            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        public void NotifyAppListGuidanceType(bool i_isLeaDisplay)
        {
            // true picks the ApplicationList_asp_lblGuidance text, false its _No variant.
            if (i_isLeaDisplay == true)
            {
                asp_guidance.Text = resourceManager.GetL10nString("ApplicationList_asp_lblGuidance");
            }
            else
            {
                asp_guidance.Text = resourceManager.GetL10nString("ApplicationList_asp_lblGuidance_No");
            }
        }
        #endregion

        #region FileImportPageStrategy

        internal void FileImportPageOnLoad(bool i_active)
        {
            // The import step has no load work; only the trace entries are written.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
        }

        internal void FileImportPageInitializeBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // Add carries the wait-page script from DamUIUtility as its extra argument; Cancel
                // has none.
                m_operationBars.AddButton(Btf.PredefinedButtonName.Add, new EventHandler(FileImportPageAddClicked),DamUIUtility.GetWaitPageScript());
                m_operationBars.AddButton(Btf.PredefinedButtonName.Cancel, new EventHandler(FileImportPageCancelClicked));
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Raises whenever Cancel button clicked.
        /// </summary>
        private void FileImportPageCancelClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // Cancel goes back to the list; AppListOnPreRender then reloads it because the
                // list was not active at load.
                changeStrategy(AppListStrategy);
            }
            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Raises whenever Add button clicked.
        /// </summary>
        private void FileImportPageAddClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                int count = 0;
                ImportResult result = ImportResult.Success;
                // SaveImportData reports the count and outcome through out parameters; both are
                // stored in view state before the step changes, so the result step sees this
                // import's values when it builds its buttons and its message.
                bool isRedirect = FileImportPage.SaveImportData(out count, out result);
                ImportCount = count;
                Result = result;
                // When SaveImportData returns true, the step is left as it is.
                if (isRedirect == false)
                {
                    changeStrategy(ResultPageStrategy);
                }
            }
            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        private IAppListStrategy FileImportPageStrategy
        {
            get { return m_fileImportPageStrategy; }
        }

        /// <summary>
        /// Raises whenever OnPrerender event.
        /// </summary>
        public void FileImportPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // When this step is current, its title is appended to the topic path and becomes
                // the page title.
                if (i_active == true)
                {
                    // create bread
                    PageMaster page = (PageMaster)this.Page.Master;
                    page.AddTopicPath(string.Empty, resourceManager.GetL10nString("AddApplicationFile_asp_lblTitle"));
                    page.Title = page.TopicPathLastItemName;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region ResultPageStrategy

        internal void ResultPageOnLoad(bool i_active)
        {
            // The result step has no load work; only the trace entries are written.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
        }

        internal void ResultPageInitializeBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // error only
                if (!Result.Equals(ImportResult.Success))
                {
                    // The extra return-to-file-select button appears only when Result is not
                    // Success, so a failed import can be retried; the return and menu-top buttons
                    // are added in both cases.
                    m_operationBars.AddButton(resourceManager.GetL10nString("OperationBar_Button_ReturnApplicationFileSelect"), new EventHandler(ResultPageReturnFileSelectClicked));
                }
                // normal
                m_operationBars.AddButton(resourceManager.GetL10nString("ApplicationList_operationBar_btnReturn"), new EventHandler(ResultPageReturnClicked));
                m_operationBars.AddButton(Btf.PredefinedButtonName.ToMenuTop,new EventHandler(ToMenuTopClicked));
                asp_topOperationBar.Clear();
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Raises whenever Add again button clicked.
        /// </summary>
        private void ResultPageReturnFileSelectClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // ResultPageOnPreRender hid the guidance, and a control's Visible setting is kept
                // in view state, so it has to be turned back on before leaving the result step.
                asp_guidance.Visible = true;
                changeStrategy(FileImportPageStrategy);

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Raises whenever Return button clicked.
        /// </summary>
        private void ResultPageReturnClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // The guidance is made visible again for the same reason as on the
                // return-to-file-select path.
                asp_guidance.Visible = true;
                changeStrategy(AppListStrategy);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        private IAppListStrategy ResultPageStrategy
        {
            get { return m_resultPageStrategy; }
        }

        /// <summary>
        /// Raises whenever OnPrerender event.
        /// </summary>
        public void ResultPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                if (i_active == true)
                {
                    // The guidance is hidden while the import result is displayed.
                    asp_guidance.Visible = false;
                    if (Result.Equals(ImportResult.Success))
                    {
                        // The success text is a format string with ImportCount filled into its
                        // first placeholder; with ImportCount 3 that placeholder becomes 3.
                        asp_lblResult.Text = string.Format(resourceManager.GetL10nString("ApplicationList_importResult_success_Application"), ImportCount);
                        div_success.Visible = true;
                        div_error.Visible = false;
                    }
                    else
                    {
                        // The failure text comes from getErrorMsg, which reads the same stored
                        // Result.
                        asp_lblResultError.Text = getErrorMsg();
                        div_success.Visible = false;
                        div_error.Visible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        private string getErrorMsg()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            string errorMsg = string.Empty;

            // Maps the stored Result to a message key; InvalidKind and FileTypeError share one
            // text.
            switch (Result)
            {
                case ImportResult.InvalidKind:
                case ImportResult.FileTypeError:
                    errorMsg = resourceManager.GetL10nString("ApplicationList_importResult_ErrorMsg_InvalidKind");
                    break;
                case ImportResult.OverMaxCount:
                    // The over-limit message is formatted with the current limit from
                    // DamSetting.GetApplicationLimit.
                    errorMsg = string.Format(resourceManager.GetL10nString("ApplicationList_importResult_ErrorMsg_OverMaxCount"), DamSetting.GetApplicationLimit());
                    break;
                case ImportResult.Other:
                // Other and any result value not listed here fall back to the generic
                // message.
                default:
                    errorMsg = resourceManager.GetL10nString("ApplicationList_importResult_ErrorMsg_Other");
                    break;
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            return errorMsg;
        }

        #endregion

        #region SettingDataFileAddPageStrategy

        internal void SettingDataFileAddPageOnLoad(bool i_active)
        {
            // The associate-definition-file add step has no load work; only the trace entries are
            // written.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
        }

        internal void SettingDataFileAddPageInitializeBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // Next leads on to the application list of the same association; Cancel returns to
                // the list.
                m_operationBars.AddButton(Btf.PredefinedButtonName.Next, new EventHandler(SettingDataFileAddPageNextClicked));
                m_operationBars.AddButton(Btf.PredefinedButtonName.Cancel, new EventHandler(SettingDataFileAddPageCancelClicked));
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Raises whenever Cancel button clicked.
        /// </summary>
        private void SettingDataFileAddPageCancelClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                changeStrategy(AppListStrategy);
            }
            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Raises whenever Next button clicked.
        /// </summary>
        private void SettingDataFileAddPageNextClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            Constants_ApplicationListPage.SettingDataSubmitType submitType = default(Constants_ApplicationListPage.SettingDataSubmitType);
            try
            {
                SettingDataFileAddData settingDataFileAddData = null;

                // The step moves on only when OnNextButton returns false and submitType is not
                // Noop; the add data and submit type are handed to the application list control
                // before the switch, so it has them when it is shown. A true result or a Noop
                // keeps the current step.
                bool result = SettingDataFileAddPage.OnNextButton(out submitType, out settingDataFileAddData);
                if (result == false)
                {
                    if (submitType != Constants_ApplicationListPage.SettingDataSubmitType.Noop)
                    {
                        SettingDataFileApplicationListPage.SetSettingDataAddData(settingDataFileAddData, submitType);
                        changeStrategy(SettingDataFileAppListPageStrategy);
                    }
                }

            }
            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        private IAppListStrategy SettingDataFileAddPageStrategy
        {
            get { return m_settingDataFileAddPageStrategy; }
        }

        /// <summary>
        /// Raises whenever OnPrerender event.
        /// </summary>
        public void SettingDataFileAddPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                if (i_active == true)
                {
                    // create bread
                    PageMaster page = (PageMaster)this.Page.Master;
                    // The same topic path key is used by SettingDataFileAppListPageOnPreRender, so
                    // both association steps show one breadcrumb item.
                    page.AddTopicPath(string.Empty, resourceManager.GetL10nString("TopicPath_AssociateDefinitionFile"));
                    page.Title = page.TopicPathLastItemName;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region ServletUrlPageStrategy

        internal void ServletUrlPageOnLoad(bool i_active)
        {
            // The servlet URL step has no load work; only the trace entries are written.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
        }

        internal void ServletUrlPageInitializeBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // Update carries the wait-page script from DamUIUtility; Cancel has none.
                m_operationBars.AddButton(Btf.PredefinedButtonName.Update, new EventHandler(ServletUrlPageUpdateClicked), DamUIUtility.GetWaitPageScript());
                m_operationBars.AddButton(Btf.PredefinedButtonName.Cancel, new EventHandler(ServletUrlPageCancelClicked));
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Raises whenever Cancel button clicked.
        /// </summary>
        private void ServletUrlPageCancelClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                changeStrategy(AppListStrategy);
            }
            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Raises whenever Update button clicked.
        /// </summary>
        private void ServletUrlPageUpdateClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // The step returns to the list only when SaveData returns true; on false the
                // servlet URL step stays so its page can show what went wrong.
                bool result = ServletUrlPage.SaveData();
                if (result == true)
                {
                    changeStrategy(AppListStrategy);
                }
            }
            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        private IAppListStrategy ServletUrlPageStrategy
        {
            get { return m_servletUrlPageStrategy; }
        }

        /// <summary>
        /// Raises whenever OnPrerender event.
        /// </summary>
        public void ServletUrlPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                if (i_active == true)
                {
                    // create bread
                    PageMaster page = (PageMaster)this.Page.Master;
                    // When this step is current, its title is appended to the topic path and
                    // becomes the page title.
                    page.AddTopicPath(string.Empty, resourceManager.GetL10nString("SetServletURL_asp_lblTitle"));
                    page.Title = page.TopicPathLastItemName;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region SettingDataFileAppListPageStrategy

        internal void SettingDataFileAppListPageOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // IsPostBack is false only on the page's very first request, which starts on the
                // list step, so paging is turned on once, whichever step is active.
                if (IsPostBack == false)
                {
                    SettingDataFileApplicationListPage.VisiblePaging = true;
                }
            }
            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        internal void SettingDataFileAppListPageInitializeBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // Back, Register and Cancel; only Register carries the wait-page script.
                m_operationBars.AddButton(Btf.PredefinedButtonName.Back, new EventHandler(SettingDataFileAppListPageBackClicked));
                m_operationBars.AddButton(Btf.PredefinedButtonName.Register, new EventHandler(SettingDataFileAppListPageUpdateClicked),DamUIUtility.GetWaitPageScript());
                m_operationBars.AddButton(Btf.PredefinedButtonName.Cancel, new EventHandler(SettingDataFileAppListPageCancelClicked));
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Raises whenever Back button clicked.
        /// </summary>
        private void SettingDataFileAppListPageBackClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // The temporary definition file is removed before going back to the add step.
                SettingDataFileApplicationListPage.DeleteSettingDataTmpFile();
                changeStrategy(SettingDataFileAddPageStrategy);
            }
            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_ret_backup_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_ret_backup_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Raises whenever Cancel button clicked.
        /// </summary>
        private void SettingDataFileAppListPageCancelClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // The selection is saved first, then the temporary file is removed, and only then
                // does the page return to the list.
                SettingDataFileApplicationListPage.SaveSelectItem();
                // delete temp file.
                SettingDataFileApplicationListPage.DeleteSettingDataTmpFile();

                changeStrategy(AppListStrategy);
            }
            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Raises whenever Update button clicked.
        /// </summary>
        private void SettingDataFileAppListPageUpdateClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {

                // The step returns to the list only when SaveImportData returns false; true keeps
                // this step. This is the reverse sense of ServletUrlPage.SaveData, where true
                // leads back to the list.
                bool result = SettingDataFileApplicationListPage.SaveImportData();
                if (result == false)
                {
                    changeStrategy(AppListStrategy);
                }

            }
            catch (SrvcDataBaseException de)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(de));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, de);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        private IAppListStrategy SettingDataFileAppListPageStrategy
        {
            get { return m_settingDataFileAppListPageStrategy; }
        }

        /// <summary>
        /// Raises whenever OnPrerender event.
        /// </summary>
        public void SettingDataFileAppListPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                if (i_active == true)
                {
                    // create bread
                    PageMaster page = (PageMaster)this.Page.Master;
                    // When this step is current, the association title is appended to the topic
                    // path and becomes the page title.
                    page.AddTopicPath(string.Empty, resourceManager.GetL10nString("TopicPath_AssociateDefinitionFile"));
                    page.Title = page.TopicPathLastItemName;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_app_list_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }
        #endregion
    }
}
