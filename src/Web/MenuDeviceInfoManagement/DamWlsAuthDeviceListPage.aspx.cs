/*
 * Drives a two-step page: a device list, and a form that sets data for the devices picked from
 * that list. Each step is a strategy object paired with one View of the MultiView. changeStrategy
 * makes a step current, shows its view and rebuilds the shared top and bottom operation bars
 * through it. OnInit checks that the plugin is active and that the user has enough privilege for
 * the menu. Page_Load and OnPreRender call every strategy, with a flag marking the current one,
 * and the current step's position in m_strategies is carried across postbacks in view state.
 * Failures go to RedirectErrorPage, whose flag makes Page_Load, OnLoadComplete and postback events
 * skip their work.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDeviceInfoManagement {
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// Page class that hosts both steps and implements IPageChange, through which ChangePage and
    /// ChangeErrorPage are public entry points. Static members are set once by the static
    /// constructor and shared by every request. The instance fields m_currentStrategy, m_menuInfo
    /// and the two error flags live for one request only.
    /// </summary>
    public class DamWlsAuthDeviceListPage : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility.IPageChange {
        
        /// <summary>
        /// Top bar, whose step count, title and buttons are set from the current strategy.
        /// </summary>
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar.TopOperationBar asp_topOperationBar;
        
        /// <summary>
        /// Guidance text area, filled in OnLoadComplete from the current strategy's Guidance
        /// resource key or cleared when that key is empty.
        /// </summary>
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.Guidance.Guidance asp_guidance;
        
        /// <summary>
        /// Device list control; ChangePage reads the selected devices from it, and the Update and
        /// Cancel handlers set InitialFlag on it before returning to the list step.
        /// </summary>
        protected global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device.DamWLSAuthDeviceListCtrl PageWlsAuthDeviceList;
        
        protected global::System.Web.UI.WebControls.View asp_viewWlsAuthDeviceList;
        
        /// <summary>
        /// Data set control that receives the selected device ids in ChangePage and performs the
        /// update in PageWlsAuthDataSetUpdateClicked.
        /// </summary>
        protected global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device.DamWLSAuthDataSetCtrl PageWlsAuthDataSet;
        
        protected global::System.Web.UI.WebControls.View asp_viewWlsAuthDataSetPage;
        
        /// <summary>
        /// Holds one View per step; changeStrategy sets ActiveViewIndex from the strategy's
        /// ViewIndex, so each strategy's ViewIndex must match the view order declared in the
        /// markup.
        /// </summary>
        protected global::System.Web.UI.WebControls.MultiView asp_mlvWizardPages;
        
        protected global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar.BottomOperationBar asp_bottomOperationBar;
        
        /// <summary>
        /// Localized resource lookup used for every title, guidance text and error display name on
        /// this page.
        /// </summary>
        private static global::Selnevel.ManagementConsole.L10nAssist.ResourceManagerAdapter m_resourceManager;
        
        /// <summary>
        /// Second adapter built on the English resource set; exposed through EnResourceManager.
        /// </summary>
        private static global::Selnevel.ManagementConsole.L10nAssist.ResourceManagerAdapter m_EnResourceManager;
        
        /// <summary>
        /// Groups the top and bottom bars so that buttons, clearing and HelpId apply to both at
        /// once. It is created in OnInit and is null until then, so changeStrategy can only run
        /// after OnInit.
        /// </summary>
        private global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar.OperationBarCollection m_operationBars;
        
        /// <summary>
        /// Step whose view is shown and whose Title, Guidance and HelpId drive the operation bar.
        /// It is null until changeStrategy runs, and it is rebuilt on each request from view state
        /// or, on first load, from Page_Load.
        /// </summary>
        private global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDeviceInfoManagement.IWlsAuthDeviceListStrategy m_currentStrategy;
        
        /// <summary>
        /// Shared strategy for the device list step, taken from WLSAuthSetStrategies in the static
        /// constructor.
        /// </summary>
        private static readonly global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDeviceInfoManagement.IWlsAuthDeviceListStrategy m_pageWlsAuthDeviceListStrategy;
        
        private static readonly global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDeviceInfoManagement.IWlsAuthDeviceListStrategy m_pageWlsAuthDataSetStrategy;
        
        /// <summary>
        /// Four-entry menu path, from category through two folders to this menu item. OnInit passes
        /// it to GetMenuInformation to find this page's menu record.
        /// </summary>
        private static readonly global::System.Collections.Generic.List<string> m_menuPath;
        
        /// <summary>
        /// Menu record for this page. When it stays null, Page_Load, OnLoadComplete and OnPreRender
        /// do nothing.
        /// </summary>
        private global::Selnevel.ManagementConsole.Framework.Plugin.Model.MenuInformation m_menuInfo;
        
        /// <summary>
        /// Set by RedirectErrorPage. Page_Load, OnLoadComplete and RaisePostBackEvent check it so
        /// that no step logic runs once the error display has been chosen.
        /// </summary>
        private bool m_isErrorPageDisplayed;
        
        /// <summary>
        /// Set only by the privilege check in OnInit. RedirectErrorPage reads it to add the
        /// no-privilege log entry, and OnPreRender reads it to clear the topic path.
        /// </summary>
        private bool m_isNoPrivilegeError;
        
        /// <summary>
        /// Typed view of the request's profile, replacing the base Profile member.
        /// </summary>
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected static global::Selnevel.ManagementConsole.L10nAssist.IL10nResourceManager resourceManager {
            get {
                return m_resourceManager;
            }
        }
        
        protected static global::Selnevel.ManagementConsole.L10nAssist.IL10nResourceManager EnResourceManager {
            get {
                return m_EnResourceManager;
            }
        }
        
        /// <summary>
        /// User id read from the current HttpContext under the key "user id". The value falls back
        /// to 0 when the key is absent, and it is used for the privilege lookup in OnInit.
        /// </summary>
        public long UserID {
            get {
                return global::Selnevel.ManagementConsole.WebPage.Resource.HttpContextKey.GetLong(global::System.Web.HttpContext.Current, "user id", 0);
            }
        }
        
        /// <summary>
        /// Runs the access checks before any step is set up. The plugin must be active, and the
        /// user's privilege for the menu must be at least the menu's minimum. It also creates the
        /// operation bar collection that later stages rely on.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceStart(typeof(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDeviceInfoManagement.DamWlsAuthDeviceListPage), Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            try {
                try {
                    // Check Plugin is Active or not
                    global::Selnevel.ManagementConsole.Framework.Plugin.Bll.Plugin pluginBll = new Selnevel.ManagementConsole.Framework.Plugin.Bll.Plugin();
                    // Looks up the plugin's own record by its constant name; an inactive plugin
                    // shows the paused error under the plugin's display name.
                    global::Selnevel.ManagementConsole.Framework.Plugin.Model.PluginInformation pluginInfo = pluginBll.GetPluginInformation(global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                    if ((pluginInfo.Active == false)) {
                        this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.PluginPaused.ErrorMessage, resourceManager.GetL10nString("plugin_name"), false, null);
                    }
                    // Check Privilage
                    m_menuInfo = global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility.DamUIUtility.GetMenuInformation(m_menuPath);
                    if (((this.m_isErrorPageDisplayed == false) 
                                && (m_menuInfo != null))) {
                        global::Selnevel.ManagementConsole.Framework.AccessPrivilege.AccessPrivilege privilegeBll = new Selnevel.ManagementConsole.Framework.AccessPrivilege.AccessPrivilege();
                        global::Selnevel.ManagementConsole.Framework.Access.Model.AccessInformation.Privilege privilege = privilegeBll.GetPrivilege(this.UserID, m_menuInfo.PluginMenuId);
                        // Privilege is compared by order against the menu's minimum. For example,
                        // if the minimum is Update and the user holds only Read, the check fails
                        // and the page shows the no-privilege error.
                        if ((privilege < m_menuInfo.MinimumPrivilege)) {
                            // The flag must be set before RedirectErrorPage runs, because that
                            // method reads it to write the no-privilege system log entry.
                            this.m_isNoPrivilegeError = true;
                            this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.NoPrivilegeError.ErrorMessage, resourceManager.GetL10nString("plugin_name"), false, null);
                        }
                    }
                    // The bar collection is built even after an access error, so that later stages
                    // calling m_operationBars never see it null.
                    this.m_operationBars = new global::Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar.OperationBarCollection();
                    this.m_operationBars.Add(this.asp_topOperationBar);
                    this.m_operationBars.Add(this.asp_bottomOperationBar);
                }
                catch (global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcDataBaseException ex) {
                    global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                    this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_wls_auth_list_name"), true, ex);
                }
                catch (Exception ex) {
                    global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                    this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_wls_auth_list_name"), true, ex);
                }
            }
            finally {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// Saves which step is current as an integer position, counting only non-null entries of
        /// m_strategies. With the device list step first and the data set step second, a current
        /// data set step saves 1. When no step is current, null is saved, and LoadViewState then
        /// leaves the step unchanged.
        /// </summary>
        protected override object SaveViewState() {
            global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            object savedState = null;
            try {
                int index = 0;
                // The index advances only for non-null entries, so it equals the array position
                // that LoadViewState uses as long as no earlier entry is null.
                foreach (IWlsAuthDeviceListStrategy strategy in this.m_strategies) {
                    if ((strategy != null)) {
                        if ((strategy == this.m_currentStrategy)) {
                            savedState = index;
                        }
                        index = (index + 1);
                    }
                }
            }
            catch (global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcDataBaseException ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_wls_auth_list_name"), true, ex);
            }
            catch (Exception ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_wls_auth_list_name"), true, ex);
            }
            finally {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
            return savedState;
        }
        
        /// <summary>
        /// Restores the current step on postback from the integer written by SaveViewState. A saved
        /// value of 1 selects m_strategies[1], the data set step. Values that are not an int or
        /// fall outside the array are ignored, which leaves the step unset here.
        /// </summary>
        protected override void LoadViewState(object savedState) {
            global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            try {
                int index = 0;
                if ((savedState is int)) {
                    index = ((int)(savedState));
                    if (((0 <= index) 
                                && (index < this.m_strategies.Length))) {
                        // The step is switched through changeStrategy rather than by assigning the
                        // field. That way the MultiView view and the operation bar buttons are
                        // rebuilt to match the restored step.
                        this.changeStrategy(this.m_strategies[index]);
                    }
                }
            }
            catch (global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcDataBaseException ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_wls_auth_list_name"), true, ex);
            }
            catch (Exception ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_wls_auth_list_name"), true, ex);
            }
            finally {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Sets up the master page menu state and picks the first step, then lets every strategy
        /// react to the load. All of it is skipped when an error is showing or the menu record is
        /// missing.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e) {
            global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            try {
                // Avoid run when error page displayed
                if (((this.m_isErrorPageDisplayed == false) 
                            && (m_menuInfo != null))) {
                    // Marks this menu as active and builds the breadcrumb from it. The page title
                    // is the breadcrumb's last item, so the data set step can later append its own
                    // item and retitle the page.
                    global::Selnevel.ManagementConsole.WebPage.PageMaster master = ((global::Selnevel.ManagementConsole.WebPage.PageMaster)(this.Page.Master));
                    master.ActiveMenuId = m_menuInfo.PluginMenuId;
                    master.CreateTopicPath(m_menuInfo.PluginMenuId);
                    master.Title = master.TopicPathLastItemName;
                    // Initial Process
                    if ((this.IsPostBack == false)) {
                        this.changeStrategy(PageWlsAuthDeviceListStrategy);
                    }
                    // Loaded Process
                    foreach (IWlsAuthDeviceListStrategy strategy in this.m_strategies) {
                        if ((strategy != null)) {
                            strategy.OnLoad(this, (object.ReferenceEquals(strategy, this.m_currentStrategy) == true));
                        }
                    }
                }
            }
            catch (global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcDataBaseException ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_wls_auth_list_name"), true, ex);
            }
            catch (Exception ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_wls_auth_list_name"), true, ex);
            }
            finally {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Fills the top bar and guidance from the current step. This runs after postback events,
        /// so a step changed by a button click is already reflected here.
        /// </summary>
        protected override void OnLoadComplete(EventArgs e) {
            global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            try {
                // Avoid run when error page displayed
                if (((this.m_isErrorPageDisplayed == false) 
                            && (m_menuInfo != null))) {
                    // operation bar pre render
                    this.asp_topOperationBar.TotalSteps = 1;
                    this.asp_topOperationBar.CurrentStep = 1;
                    // Title and Guidance hold resource keys, not display text; they are passed
                    // through the localized resource manager.
                    this.asp_topOperationBar.Title = resourceManager.GetL10nString(this.m_currentStrategy.Title);
                    // A zero-length Guidance key clears the guidance text instead of looking up an
                    // empty key.
                    if ((this.m_currentStrategy.Guidance.Length != global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common.INT_ZERO)) {
                        this.asp_guidance.Text = resourceManager.GetL10nString(this.m_currentStrategy.Guidance);
                    }
                    else {
                        this.asp_guidance.Text = global::System.String.Empty;
                    }
                    // HelpId is applied to both bars only when the strategy supplies one; a null
                    // value leaves the bars' existing HelpId in place.
                    if ((this.m_currentStrategy.HelpId != null)) {
                        this.m_operationBars.HelpId = this.m_currentStrategy.HelpId;
                    }
                }
            }
            catch (global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcDataBaseException ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_wls_auth_list_name"), true, ex);
            }
            catch (Exception ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_wls_auth_list_name"), true, ex);
            }
            finally {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// Lets every strategy finish its rendering setup and, after a privilege failure, removes
        /// the breadcrumb. Unlike the earlier stages, this does not check the error flag, so it
        /// still runs while the error display is showing.
        /// </summary>
        protected override void OnPreRender(EventArgs e) {
            global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            try {
                if ((m_menuInfo != null)) {
                    // The base pre-render, and with it the PreRender event, is raised only when a
                    // menu record was found.
                    base.OnPreRender(e);
                    foreach (IWlsAuthDeviceListStrategy strategy in this.m_strategies) {
                        if ((strategy != null)) {
                            strategy.OnPreRender(this, (object.ReferenceEquals(strategy, this.m_currentStrategy) == true));
                        }
                    }
                    // After a no-privilege error the breadcrumb built for this menu is cleared, so
                    // it no longer shows where the user cannot go.
                    if (this.m_isNoPrivilegeError) {
                        global::Selnevel.ManagementConsole.WebPage.PageMaster master = ((global::Selnevel.ManagementConsole.WebPage.PageMaster)(this.Page.Master));
                        master.ClearTopicPath();
                    }
                }
            }
            catch (global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcDataBaseException ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_wls_auth_list_name"), true, ex);
            }
            catch (Exception ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_wls_auth_list_name"), true, ex);
            }
            finally {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// Makes the given step current: it shows that step's view, empties both operation bars and
        /// lets the strategy add its own buttons. A null argument changes nothing. Errors are
        /// traced and rethrown so that the calling stage's handler shows the error.
        /// </summary>
        private void changeStrategy(IWlsAuthDeviceListStrategy i_strategy) {
            global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            try {
                if ((i_strategy != null)) {
                    this.m_currentStrategy = i_strategy;
                    this.asp_mlvWizardPages.ActiveViewIndex = this.m_currentStrategy.ViewIndex;
                    // Buttons are cleared before the strategy adds its own; without this, the
                    // buttons of the previous step would stay on the bars.
                    this.m_operationBars.ClearButtons();
                    this.m_currentStrategy.InitializeOperationBar(this);
                }
            }
            catch (Exception ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// Shows an error through the master page when the master implements IErrorPage, and then
        /// marks the page as errored. The system error log is written only when it is requested and
        /// an exception is given. The no-privilege log entry depends on m_isNoPrivilegeError, not
        /// on the arguments. The flag is set even when the master is not an IErrorPage, so later
        /// stages still stand down.
        /// </summary>
        private void RedirectErrorPage(string i_message, string i_display, bool i_isWriteSystemLog, Exception i_ex) {
            Selnevel.ManagementConsole.WebPage.Library.IErrorPage iErrorPage = (this.Master as Selnevel.ManagementConsole.WebPage.Library.IErrorPage);
            if ((iErrorPage != null)) {
                if ((i_isWriteSystemLog 
                            && (i_ex != null))) {
                    iErrorPage.AddSystemLogSystemError(global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex);
                }
                if (this.m_isNoPrivilegeError) {
                    iErrorPage.AddSystemLogNoPrivilege(global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                }
                iErrorPage.DisplayErrorPage(i_message, i_display);
            }
            m_isErrorPageDisplayed = true;
        }
        
        /// <summary>
        /// Once an error has been shown, button and other postback events are dropped, so no step
        /// handler runs on top of the error display.
        /// </summary>
        protected override void RaisePostBackEvent(IPostBackEventHandler i_sourceControl, string i_eventArgument) {
            // PostBack process ignored when redirect occured in Page_Load
            if (this.m_isErrorPageDisplayed) {
                return;
            }
            base.RaisePostBackEvent(i_sourceControl, i_eventArgument);
        }
        
        /// <summary>
        /// Shows an error under this menu's display name on behalf of other callers, such as the
        /// step controls; the caller chooses the message and whether to log.
        /// </summary>
        public void ChangeErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex) {
            this.RedirectErrorPage(i_message, resourceManager.GetL10nString("menu_wls_auth_list_name"), i_isWriteSystemLog, i_ex);
        }
        
        /// <summary>
        /// Moves to the step that matches the given id. Only WLSAuthSetPage is handled; any other
        /// id leaves the strategy null, so the current step stays.
        /// </summary>
        public void ChangePage(global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common.ChangePageID i_changePageID) {
            try {
                IWlsAuthDeviceListStrategy strategy = null;
                switch (i_changePageID) {
                    case DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common.ChangePageID.WLSAuthSetPage:
                        // The data set control gets the list's selected device ids and initializes
                        // its display before the step switches, so the new view is ready when it
                        // is shown.
                        this.PageWlsAuthDataSet.SelectDeviceIdList = this.PageWlsAuthDeviceList.GetSelectedDeviceList();
                        this.PageWlsAuthDataSet.InitDisplayData();
                        strategy = PageWlsAuthDataSetStrategy;
                        break;
                }
                if ((strategy != null)) {
                    this.changeStrategy(strategy);
                }
            }
            catch (Exception ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_wls_auth_list_name"), true, ex);
            }
            finally {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// Button handler that sends the browser to the menu top page of this menu's parent. The
        /// URL is the constant prefix followed by ParentMenuId; for example, a parent id of 12 is
        /// appended as "12".
        /// </summary>
        private void ToMenuTopClicked(object i_sender, EventArgs i_evet) {
            global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            try {
                // Response.Redirect with the default end-response behavior ends the request by
                // throwing ThreadAbortException, which the following empty handler absorbs.
                this.Response.Redirect(this.ResolveUrl((global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common.URL_MENU_TOP + this.m_menuInfo.ParentMenuId.ToString())));
            }
            catch (System.Threading.ThreadAbortException) {
            }
            // The ThreadAbortException stop propagating up of Response.Redirect()
            catch (Exception ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_wls_auth_list_name"), true, ex);
            }
            finally {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// Load hook for the device list step; the step needs no page-side work on load.
        /// </summary>
        internal void PageWlsAuthDeviceListOnLoad(bool i_active) {
        }
        
        /// <summary>
        /// Gives the device list step its only button, which returns to the menu top. It is not
        /// called from within this class.
        /// </summary>
        internal void PageWlsAuthDeviceListInitializeOperationBar() {
            global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            try {
                this.m_operationBars.AddButton(Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.ToMenuTop, this.ToMenuTopClicked);
            }
            catch (Exception ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// Static strategy for the device list step, used as the starting step and as the step to
        /// return to.
        /// </summary>
        private IWlsAuthDeviceListStrategy PageWlsAuthDeviceListStrategy {
            get {
                return m_pageWlsAuthDeviceListStrategy;
            }
        }
        
        /// <summary>
        /// Pre-render hook for the device list step; the step needs no page-side work before
        /// rendering.
        /// </summary>
        public void PageWlsAuthDeviceListOnPreRender(bool i_active) {
        }
        
        /// <summary>
        /// Load hook for the data set step; the step needs no page-side work on load.
        /// </summary>
        internal void PageWlsAuthDataSetOnLoad(bool i_active) {
        }
        
        /// <summary>
        /// Gives the data set step Update and Cancel buttons, in that order. It is not called from
        /// within this class.
        /// </summary>
        internal void PageWlsAuthDataSetInitializeOperationBar() {
            global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            try {
                this.m_operationBars.AddButton(Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Update, this.PageWlsAuthDataSetUpdateClicked);
                this.m_operationBars.AddButton(Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Cancel, this.PageWlsAuthDataSetCancelClicked);
            }
            catch (Exception ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// Returns to the device list only when UpdateInputAuthData reports success; on false the
        /// data set step stays current, so the user remains on the form.
        /// </summary>
        private void PageWlsAuthDataSetUpdateClicked(object i_sender, EventArgs i_evet) {
            global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            try {
                // Update InputAuth Data
                if (this.PageWlsAuthDataSet.UpdateInputAuthData()) {
                    // InitialFlag is set and RemoveAuthResultSelectedDevice is called on the list
                    // control before the switch, so the list control's state is updated by the
                    // time its step is shown again.
                    this.PageWlsAuthDeviceList.InitialFlag = true;
                    this.PageWlsAuthDeviceList.RemoveAuthResultSelectedDevice();
                    this.changeStrategy(PageWlsAuthDeviceListStrategy);
                }
            }
            catch (System.Threading.ThreadAbortException) {
            }
            catch (Exception ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_wls_auth_list_name"), true, ex);
            }
            finally {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// Returns to the device list without calling the update, still setting InitialFlag on the
        /// list control as the Update path does.
        /// </summary>
        private void PageWlsAuthDataSetCancelClicked(object i_sender, EventArgs i_evet) {
            global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            try {
                this.PageWlsAuthDeviceList.InitialFlag = true;
                this.changeStrategy(PageWlsAuthDeviceListStrategy);
            }
            catch (System.Threading.ThreadAbortException) {
            }
            catch (Exception ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_wls_auth_list_name"), true, ex);
            }
            finally {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        
        private IWlsAuthDeviceListStrategy PageWlsAuthDataSetStrategy {
            get {
                return m_pageWlsAuthDataSetStrategy;
            }
        }
        
        /// <summary>
        /// When the data set step is current, adds a breadcrumb item with no URL for that step and
        /// makes it the page title. The menu breadcrumb this item extends is built earlier in
        /// Page_Load.
        /// </summary>
        public void PageWlsAuthDataSetOnPreRender(bool i_active) {
            global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            try {
                // Update this page title
                if ((i_active == true)) {
                    global::Selnevel.ManagementConsole.WebPage.PageMaster master = ((global::Selnevel.ManagementConsole.WebPage.PageMaster)(this.Page.Master));
                    master.AddTopicPath(string.Empty, resourceManager.GetL10nString("WLSAuthDataSet_Title"));
                    master.Title = master.TopicPathLastItemName;
                }
            }
            catch (Exception ex) {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_wls_auth_list_name"), true, ex);
            }
            finally {
                global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.INTERFACE_LOG, global::Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// The order of this array fixes the indexes stored in view state: 0 is the device list
        /// step and 1 is the data set step. It is an instance initializer, so it runs after the
        /// static constructor has set both static strategies.
        /// </summary>
        private IWlsAuthDeviceListStrategy[] m_strategies = new IWlsAuthDeviceListStrategy[] {
                m_pageWlsAuthDeviceListStrategy,
                m_pageWlsAuthDataSetStrategy};
        /// <summary>
        /// Runs once before first use of the class. It creates the localized and English resource
        /// managers for the same assembly, takes both step strategies from WLSAuthSetStrategies and
        /// builds the menu path that OnInit looks up.
        /// </summary>
        static DamWlsAuthDeviceListPage() {
            m_resourceManager = new Selnevel.ManagementConsole.L10nAssist.ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");
            m_EnResourceManager = new Selnevel.ManagementConsole.L10nAssist.ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.EnResource", "Cmcp.Dam.Resource");
            m_pageWlsAuthDeviceListStrategy = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDeviceInfoManagement.WLSAuthSetStrategies.PageWlsAuthDeviceList;
            m_pageWlsAuthDataSetStrategy = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDeviceInfoManagement.WLSAuthSetStrategies.PageWlsAuthDataSet;
            // The path goes from the outer category down to this page's menu entry, in the order
            // GetMenuInformation receives it.
            string[] tempArray = new string[] {
                    global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common.PINFO_MENUCATEGORY,
                    global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common.PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT,
                    global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common.PINFO_MENUFOLDER_DEVICEINFORMATIONMANAGMENT,
                    global::Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common.PINFO_MENU_WLSAUTHDEVICELIST};
            m_menuPath = new System.Collections.Generic.List<string>(tempArray);
        }
    }
}
