/*
 * Drives a multi-step web wizard that builds a start-application task: device selection, device
 * authentication, application selection, task settings, confirmation and a result view, plus
 * filter list, add and edit views reached from device selection. Each view is an
 * IStartAppWizardStrategy, and changeStrategy makes one current, switches the MultiView and
 * rebuilds the operation bar buttons. Only the current strategy's index travels in view state.
 * Choices made on each step reach later steps through session entries, chiefly the TaskData and
 * the selected device, group and application lists. RedirectErrorPage sets a flag that stops later
 * load work and postback events once an error page is shown.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;

using Selnevel.ManagementConsole.WebPage;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.WebPage.Library;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TaskSettingPages;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.DBAccesser.Model;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass;
using Task = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Task;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Framework.Plugin.Bll;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationMaintenance
{
    /// <summary>
    /// Device application management unit start
    /// application management unit wizard web form
    /// </summary>
    public partial class DamStartApplicationWizard : Page, IRequiresSessionState, DamUiLibrary.Utility.IPageChange, IMenuWithTask
    {
        /// <summary>
        /// The total number of steps.
        /// </summary>
        private const int TOTAL_STEPS = 5;

        /// <summary>
        /// Casts the request's profile to DefaultProfile, so an InvalidCastException is thrown if
        /// the configured profile is of any other type.
        /// </summary>
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }
        /// <summary>
        /// Gives direct access to the HttpApplication object that is serving the current request.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        /// <summary>
        /// Static, so one adapter is built when the type is first used and is shared by every
        /// request; every localized title, guidance, button and error heading on this page is read
        /// through it.
        /// </summary>
        private static L10nAssist.ResourceManagerAdapter m_resourceManager = 
            new L10nAssist.ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", 
                                                  "Cmcp.Dam.Resource");
        /// <summary>
        /// Localization for resource manager instance
        /// </summary>
        protected static L10nAssist.IL10nResourceManager resourceManager
        {
            // Exposed as the interface type, so callers can only read strings and cannot swap the
            // shared adapter.
            get { return m_resourceManager; }
        }

        /// <summary>
        /// Gets the user identifier from session.
        /// </summary>
        /// <value>The user identifier.</value>
        public long UserID
        {
            get
            {
                // Reads the user id stored under the "user id" key of the current HttpContext,
                // with 0 as the fallback value. The result feeds the privilege check in OnInit,
                // the device authentication list and the UserID stamped onto every TaskInfo.
                return HttpContextKey.GetLong(HttpContext.Current, "user id", 0);
            }
        }

        #region Menu Related definition

        /// <summary>
        /// The menu path for this plugin.
        /// </summary>
        private static readonly List<string> m_menuPath = new List<string>(
            new string[] 
                            {
                                Constants_Common.PINFO_MENUCATEGORY,
                                Constants_Common.PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT,
                                Constants_Common.PINFO_MENUFOLDER_INSTALLEDAPPLICATIONMAINTENANCE,
                                Constants_Common.PINFO_MENU_STARTANAPPLICATION
                            });

        /// <summary>
        /// Cached plugin menu information. Initial value is null means
        /// the information is not retrieved yet.
        /// </summary>
        private static volatile MenuInformation m_menuInfo = null;
        /// <summary>
        /// Lock object that makes only one thread at a time run the first menu-information lookup.
        /// </summary>
        private static object m_syncPluginMenuInfo = new object();

        /// <summary>
        /// Access the plugin menu information. 
        /// </summary>
        /// <returns>plugin menu information</returns>
        private static MenuInformation PluginMenuInformation
        {
            get
            {
                // First check without the lock, so once the cache is filled, readers never
                // contend; m_menuInfo is volatile, so a thread sees the fully assigned reference.
                if (m_menuInfo == null)
                {
                    lock (m_syncPluginMenuInfo)
                    {
                        // Second check inside the lock, because another thread may have filled the
                        // cache while this one waited.
                        if (m_menuInfo == null)
                        {
                            // Resolves the four-level menu path in m_menuPath to the menu record
                            // that holds the menu id, the parent id and the minimum privilege.
                            Framework.Plugin.Bll.PluginMenu handler = new Framework.Plugin.Bll.PluginMenu();
                            MenuInformation menuInfo = handler.GetMenuInformation(m_menuPath);
                            // A null result is never cached: the exception leaves m_menuInfo null,
                            // so the next request tries the lookup again. Because of this, the
                            // property never returns null, and the "!= null" tests in OnInit,
                            // Page_Load and OnLoadComplete pass whenever it returns at all.
                            if (menuInfo == null)
                            {
                                throw new SrvcNullReferenceException();
                            }
                            // Assigned only after the null check, so other threads never see a
                            // half-ready or null value through the unlocked first check.
                            m_menuInfo = menuInfo;
                        }
                    }
                }
                // Returns the same shared instance to every request for the life of the
                // application domain.
                return m_menuInfo;
            }
        }

        /// <summary>
        /// update or recover or login
        /// </summary>
        private Constants_Common.TaskMode TaskMode
        {
            get
            {
                // Login is the value used on a first visit, when nothing has been stored yet, or
                // when the stored value is not a TaskMode.
                Constants_Common.TaskMode tm = Constants_Common.TaskMode.Login;
                // The type test guards the cast below, so a foreign object under this key falls
                // back to Login instead of throwing.
                if (ViewState[Constants_StartApplicationWizard.VIEWSTATE_TASKMODE] != null && 
                    ViewState[Constants_StartApplicationWizard.VIEWSTATE_TASKMODE] is Constants_Common.TaskMode)
                {
                    tm = (Constants_Common.TaskMode)ViewState[Constants_StartApplicationWizard.VIEWSTATE_TASKMODE];
                }
                return tm;
            }
            set
            {
                // Held in ViewState, so the mode lasts across postbacks of this page but resets to
                // Login on a fresh request, such as the redirect in PageFiveContinueClicked.
                ViewState[Constants_StartApplicationWizard.VIEWSTATE_TASKMODE] = value;
            }
        }
        #endregion Menu Related definition

        /// <summary>
        /// Creates a new task.
        /// </summary>
        public void CreateNewTask()
        {
            // Only writes trace lines; no state changes, so a new-task request simply continues
            // with the default Login mode.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Caution, "NewTask");
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Displays the task details.
        /// </summary>
        /// <param name="i_registeredTaskId">The registered task identifier.</param>
        public void DisplayTaskDetails(int i_registeredTaskId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Caution, "DamRegisteredTaskDetail");
                // Server.Transfer ends the current response by raising ThreadAbortException, which
                // the first catch absorbs; only other failures reach the error-page branches.
                Server.Transfer(ResolveUrl(Constants_Common.ASPX_REGISTERED_TASK_DETAIL), false);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // We'll swallow this exception because it is caused by transferring 
                // control to somewhere else.
                // Microsoft suggest calling Thread.ResetAbort to cancel the abort,
                // but that might affect the behavior of the framework.
                // Therefore, we have to leave the exception unhandled.
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                // Database failures are traced with SrvcErrorString and any other failure with
                // ErrorString; both show the system error page with the start-menu heading and
                // write a system log entry.
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Displays the task execution details.
        /// </summary>
        /// <param name="i_executedTaskId">The executed task identifier.</param>
        public void DisplayTaskExecutionDetails(int i_executedTaskId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Caution, "DamExecutedTaskDetail");
                // Same transfer and error handling as DisplayTaskDetails, but it targets the
                // executed-task detail page.
                Server.Transfer(ResolveUrl(Constants_Common.ASPX_EXECUTED_TASK_DETAIL), false);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // We'll swallow this exception because it is caused by transferring 
                // control to somewhere else.
                // Microsoft suggest calling Thread.ResetAbort to cancel the abort,
                // but that might affect the behavior of the framework.
                // Therefore, we have to leave the exception unhandled.
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Edits the task.
        /// </summary>
        public void EditRegisteredTask(int i_registeredTaskId)
        {
            // Only marks the wizard as editing; getTaskData later reads the task id from the
            // HttpContext key "task id to edit/recover" and loads the registered task from the
            // database.
            this.TaskMode = Constants_Common.TaskMode.Update;
        }

        /// <summary>
        /// Recovers the task.
        /// </summary>
        /// <param name="i_executedTaskId">The executed task identifier.</param>
        public void RecoverExecutedTask(int i_executedTaskId)
        {
            // Only marks the wizard as recovering; getTaskData later loads the recovery task and
            // executed-task record for the id held in HttpContext.
            this.TaskMode = Constants_Common.TaskMode.Recovery;
        }       

        #region ASP Controls

        /// <summary>
        /// The ASP control
        /// </summary>
        protected Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar.TopOperationBar asp_topOperationBar;

        /// <summary>
        /// The ASP control
        /// </summary>
        protected Selnevel.ManagementConsole.Framework.UI.PluginUiControl.Guidance.Guidance asp_guidance;

        /// <summary>
        /// The ASP control
        /// </summary>
        protected Image asp_imgEditTask;

        /// <summary>
        /// The ASP control
        /// </summary>
        protected Label asp_lblEditTaskTitle;

        /// <summary>
        /// The ASP control
        /// </summary>
        protected Panel asp_pnlEditTask;


        /// <summary>
        /// The ASP control
        /// </summary>
        protected WebPage.Component.DeviceSelect.DeviceSelect_ipv6 DeviceSelectPage;

        /// <summary>
        /// The ASP control
        /// </summary>
        protected View asp_viewDeviceSelectPage;


        /// <summary>
        /// The ASP control
        /// </summary>
        protected Control.Device.DamAuthDevice DamAuthDevice;

        /// <summary>
        ///  The ASP control
        /// </summary>
        protected View asp_viewDeviceAuthPage;


        /// <summary>
        /// The ASP control
        /// </summary>
        protected Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamApplicationManagementCtrl AppSelectPage;

        /// <summary>
        /// The ASP control
        /// </summary>
        protected View asp_viewAppSelectPage;


        /// <summary>
        /// The ASP control
        /// </summary>
        protected Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TaskSettingPages.DamTaskSettingPage TaskSettingPage;

        /// <summary>
        /// The ASP control
        /// </summary>
        protected View asp_viewTaskSettingPage;


        /// <summary>
        /// The ASP control
        /// </summary>
        protected Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TaskSettingPages.DamTaskConfirmPage TaskConfirmPage;

        /// <summary>
        /// The ASP control
        /// </summary>
        protected View asp_viewTaskConfirmPage;


        /// <summary>
        /// The ASP control
        /// </summary>
        protected Label asp_lblRegisterResult;

        /// <summary>
        /// The ASP control
        /// </summary>
        protected View asp_viewTaskResultPage;


        /// <summary>
        /// The ASP control
        /// </summary>
        protected WebPage.Component.DeviceSelect.DeviceSelectListFilter_ipv6 PageFilterList;

        /// <summary>
        /// The ASP control
        /// </summary>
        protected View asp_viewFilterListPage;


        /// <summary>
        /// The ASP control
        /// </summary>
        protected WebPage.Component.DeviceSelect.DeviceSelectFilterDetail_ipv6 PageFilterDetail;

        /// <summary>
        /// The ASP control
        /// </summary>
        protected View asp_viewFilterDetailPage;


        /// <summary>
        /// The ASP control
        /// </summary>
        protected MultiView asp_mlvWizardPages;

        /// <summary>
        /// The ASP control
        /// </summary>
        protected BottomOperationBar asp_bottomOperationBar;

        #endregion ASP Controls

        #region Code behind

        /// <summary>
        /// The operation bars
        /// </summary>
        private OperationBarCollection m_operationBars;

        /// <summary>
        /// The current strategy
        /// </summary>
        private IStartAppWizardStrategy m_currentStrategy;

        /// <summary>
        /// The page one strategy
        /// </summary>
        private static readonly IStartAppWizardStrategy m_appSelectPageStrategy = StartAppStrategies.AppSelectPage;

        /// <summary>
        /// The page two strategy
        /// </summary>
        private static readonly IStartAppWizardStrategy m_deviceSelectPageStrategy = StartAppStrategies.DeviceSelectPage;

        /// <summary>
        /// The page task setting strategy
        /// </summary>
        private static readonly IStartAppWizardStrategy m_taskSettingPageStrategy =
            StartAppStrategies.TaskSettingPage;

        /// <summary>
        /// The page task confirm strategy
        /// </summary>
        private static readonly IStartAppWizardStrategy m_taskConfirmPageStrategy =
            StartAppStrategies.TaskConfirmPage;

        /// <summary>
        /// The page five strategy
        /// </summary>
        private static readonly IStartAppWizardStrategy m_pageFiveStrategy = StartAppStrategies.PageFive;


        /// <summary>
        /// The filter list page strategy
        /// </summary>
        private static readonly IStartAppWizardStrategy m_pageFilterListStrategy =
            StartAppStrategies.PageFilterList;

        /// <summary>
        /// The add filter page strategy
        /// </summary>
        private static readonly IStartAppWizardStrategy m_pageAddFilterStrategy =
            StartAppStrategies.PageAddFilter;

        /// <summary>
        /// The edit filter page strategy
        /// </summary>
        private static readonly IStartAppWizardStrategy m_pageEditFilterStrategy =
            StartAppStrategies.PageEditFilter;


        /// <summary>
        /// The device authentication page strategy
        /// </summary>
        private static readonly IStartAppWizardStrategy m_pageDeviceAuthStrategy =
            StartAppStrategies.PageDeviceAuthPage;

        /// <summary>
        /// The strategies
        /// </summary>
        private IStartAppWizardStrategy[] m_strategies = new IStartAppWizardStrategy[] 
                                                                    {
                                                                        m_deviceSelectPageStrategy,
                                                                        m_pageDeviceAuthStrategy,
                                                                        m_appSelectPageStrategy,
                                                                        m_taskSettingPageStrategy,
                                                                        m_taskConfirmPageStrategy,
                                                                        m_pageFiveStrategy,
                                                                        m_pageFilterListStrategy,
                                                                        m_pageAddFilterStrategy,
                                                                        m_pageEditFilterStrategy
                                                                    };

        /// <summary>
        /// The responsible page name to get SESSION
        /// </summary>
        private string m_sessionkey = Constants_StartApplicationWizard.PAGE_SESSION_KEY;

        /// <summary>
        /// Whether the error page is already displayed
        /// </summary>
        private bool m_isErrorPageDisplayed;

        /// <summary>
        /// Whether the user has no privilege for this menu
        /// </summary>
        private bool m_isNoPrivilegeError;

        /// <summary>
        /// Raises the Init event.
        /// Checks the plugin state, the license and the privilege, and prepares the operation bars.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            // Starts tracing for this page type on every request, before any other work, so all
            // later trace lines in this request are recorded.
            SrvcTrace.TraceStart(typeof(DamStartApplicationWizard), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // Hands the current context and this page, as its IMenuWithTask handler, to the
                // dispatcher before any of the plugin, license or privilege checks run.
                MenuRequestDispatcher.DispatchMenuRequest(HttpContext.Current, this);

                Framework.Plugin.Bll.Plugin pluginBll = new Framework.Plugin.Bll.Plugin();
                // A null plugin record would throw on the Active test below and end up in the
                // generic catch as a system error.
                PluginInformation pluginInfo = pluginBll.GetPluginInformation(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                // A paused plugin shows the paused message without a system log entry, because no
                // exception is passed.
                if (!pluginInfo.Active)
                {
                    RedirectErrorPage(
                        PredefinedErrorMessage.PluginPaused.ErrorMessage,
                        resourceManager.GetL10nString("plugin_name"),
                        false, null);
                }

                Licensee licensee = new Licensee();
                // Each later check is skipped once an error page is displayed, so a request shows
                // only the first error it meets: paused, then license, then privilege.
                if (!m_isErrorPageDisplayed && !licensee.VerifyLicense())
                {
                    RedirectErrorPage(
                        PredefinedErrorMessage.NoLicenseError.ErrorMessage,
                        resourceManager.GetL10nString("plugin_name"),
                        false, null);
                }

                // Reading PluginMenuInformation here may perform the shared menu lookup for the
                // first time; if that throws, the generic catch shows the system error page.
                if (!m_isErrorPageDisplayed && PluginMenuInformation != null)
                {
                    Framework.AccessPrivilege.AccessPrivilege accessPrivilege = new Framework.AccessPrivilege.AccessPrivilege();
                    Framework.Access.Model.AccessInformation.Privilege privilege =
                        accessPrivilege.GetPrivilege(UserID, PluginMenuInformation.PluginMenuId);
                    // Privilege levels are compared as ordered enum values: any level below the
                    // menu's minimum is refused.
                    if (privilege < PluginMenuInformation.MinimumPrivilege)
                    {
                        // Set before RedirectErrorPage, because that method uses this flag to add
                        // the no-privilege system log entry, and OnPreRender uses it to clear the
                        // breadcrumb.
                        m_isNoPrivilegeError = true;
                        RedirectErrorPage(
                            PredefinedErrorMessage.NoPrivilegeError.ErrorMessage,
                            resourceManager.GetL10nString("plugin_name"),
                            false, null);
                    }
                }

                // The bar collection must exist before LoadViewState or Page_Load calls
                // changeStrategy, which clears and refills buttons through it; both bars are
                // registered so every button lands on the top and the bottom bar.
                m_operationBars = new OperationBarCollection();
                m_operationBars.Add(asp_topOperationBar);
                m_operationBars.Add(asp_bottomOperationBar);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // We'll swallow this exception because it is caused by transferring 
                // control to somewhere else.
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Saves any server control view-state changes that have occurred
        /// since the time the page was posted back to the server.
        /// </summary>
        /// <returns>
        /// Returns the server control's current view state.
        /// If there is no view state associated with the server control, it returns null.
        /// </returns>
        protected override object SaveViewState()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // parent ViewState
                int strategyIndex = 0;
                // Slot 0 holds the index of the current strategy and slot 1 holds the page's own
                // view state; LoadViewState reads the same two slots back.
                object[] viewState = new object[2];
                // When no strategy is current, for example after an error page in OnInit, slot 0
                // stays null and LoadViewState restores no strategy.
                foreach (IStartAppWizardStrategy strategy in m_strategies)
                {
                    if (strategy != null)
                    {
                        if (strategy == m_currentStrategy)
                        {
                            // Example: if the task setting strategy is current, it is the fourth
                            // non-null entry, so 3 is stored.
                            viewState[0] = strategyIndex;
                        }
                        // Only non-null entries advance the index, so the stored number counts
                        // non-null strategies in array order.
                        ++strategyIndex;
                    }
                }

                // Saved after the strategy index so that controls and ViewState entries such as
                // TaskMode survive the postback.
                viewState[1] = base.SaveViewState();

                return viewState;
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }

            // Reached only after an exception was turned into an error page, so nothing is saved
            // for that response.
            return null;

        }

        /// <summary>
        /// Restores view-state information from a previous page request that was saved by the System.Web.UI.Control.SaveViewState() method.
        /// </summary>
        /// <param name="savedState">An object that represents the control state to restore.</param>
        protected override void LoadViewState(object savedState)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                int strategyIndex = 0;
                // A null savedState casts to null without error; any other non-array value throws
                // InvalidCastException and shows the system error page.
                object[] viewState = (object[])savedState;

                // On the first request there is no saved state, so no strategy is restored here
                // and Page_Load chooses the device selection step.
                if (savedState != null)
                {
                    // parent ViewState
                    if (viewState[0] is int)
                    {
                        // A non-int slot 0, such as the null written when no strategy was current,
                        // skips restoring the step but still restores the base state.
                        strategyIndex = (int)viewState[0];

                        // Indexes outside 0 to m_strategies.Length - 1 are ignored, leaving no
                        // current strategy for this request.
                        if (0 <= strategyIndex && strategyIndex < m_strategies.Length)
                        {
                            // Re-running changeStrategy on every postback re-creates the dynamic
                            // operation bar buttons and their handlers before postback events are
                            // raised, which is how a Next or Back click can reach its handler.
                            changeStrategy(m_strategies[strategyIndex]);
                        }
                    }

                    // Base state is restored after the strategy, so the view index and buttons are
                    // in place before the page's own state comes back.
                    base.LoadViewState(viewState[1]);
                }

            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Raises the Load event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // in case error page was displayed in OnInit, PluginMenuInformation should be null
                // and we don't want to change breadcrumb text of error page
                if (!m_isErrorPageDisplayed && PluginMenuInformation != null)
                {
                    // The master is cast directly, so a master page of another type throws and
                    // shows the system error page.
                    PageMaster master = (Selnevel.ManagementConsole.WebPage.PageMaster)Master;
                    master.ActiveMenuId = PluginMenuInformation.PluginMenuId;
                    master.CreateTopicPath(PluginMenuInformation.PluginMenuId);
                    master.Title = master.TopicPathLastItemName;

                    // Only the initial request sets the function name in session and starts at the
                    // device selection step; postbacks keep the step restored from view state.
                    if (!IsPostBack)
                    {
                        // This fixed function name is written to session on each new visit to the
                        // wizard.
                        SessionAccesser.SetData(Constants_Common.session_FuncName, "Start an application", this.Page);
                        changeStrategy(DeviceSelectPageStrategy);
                    }

                    // Every non-null strategy receives OnLoad on every request, not only the
                    // visible one; the second argument tells each one whether it is the current
                    // step.
                    foreach (IStartAppWizardStrategy strategy in m_strategies)
                    {
                        if (strategy != null)
                        {
                            strategy.OnLoad(this, strategy == m_currentStrategy);
                        }
                    }
                }
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Load"></see> event.
        /// for initializing operation bar
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"></see> object that contains the event data.</param>
        protected override void OnLoadComplete(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // in case error page was displayed in OnInit, PluginMenuInformation should be null
                // and we don't want to change breadcrumb text of error page
                if (!m_isErrorPageDisplayed && PluginMenuInformation != null)
                {
                    // Steps 1 to 5 show as "n of 5"; any other step value, such as one used by the
                    // filter views, shows as "1 of 1". Example: Step 3 gives TotalSteps 5 and
                    // CurrentStep 3; Step 0 gives 1 and 1.
                    if (1 <= m_currentStrategy.Step
                        && m_currentStrategy.Step <= TOTAL_STEPS)
                    {
                        this.asp_topOperationBar.TotalSteps = TOTAL_STEPS;
                        this.asp_topOperationBar.CurrentStep = m_currentStrategy.Step;
                    }
                    else
                    {
                        // Steps outside 1 to 5 display as a single-step page.
                        this.asp_topOperationBar.TotalSteps = 1;
                        this.asp_topOperationBar.CurrentStep = 1;
                    }

                    // The strategy supplies a resource key, not text, so the title is localized
                    // here on each request.
                    asp_topOperationBar.Title = resourceManager.GetL10nString(m_currentStrategy.Title);
                    // An empty guidance key clears the guidance text rather than looking up an
                    // empty key. This runs before PreRender, so DeviceSelectPageOnPreRender can
                    // still replace the guidance in recovery mode.
                    if (m_currentStrategy.Guidance.Length != Constants_Common.INT_ZERO)
                    {
                        asp_guidance.Text = resourceManager.GetL10nString(m_currentStrategy.Guidance);
                    }
                    else
                    {
                        asp_guidance.Text = string.Empty;
                    }

                    // Setting HelpId on the collection applies the current step's help id to both
                    // bars.
                    m_operationBars.HelpId = m_currentStrategy.HelpId;
                }
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            try
            {
                // Base PreRender runs first, then each strategy's PreRender, so a strategy's
                // changes to titles and breadcrumbs come after those made by Page_Load and
                // OnLoadComplete.
                base.OnPreRender(e);
                // As in Page_Load, every strategy is called and the active flag marks only the
                // current one.
                foreach (IStartAppWizardStrategy strategy in m_strategies)
                {
                    if (strategy != null)
                    {
                        strategy.OnPreRender(this, strategy == m_currentStrategy);
                    }
                }

                // Set only by the privilege check in OnInit; the breadcrumb is removed so the
                // error page shows no menu path.
                if (m_isNoPrivilegeError)
                {
                    // remove topic path when error occurs (no privilege)
                    PageMaster master = (PageMaster)Master;
                    master.ClearTopicPath();
                }
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Changes the strategy.
        /// </summary>
        /// <param name="i_strategy">The strategy.</param>
        private void changeStrategy(IStartAppWizardStrategy i_strategy)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // Order matters: the strategy is recorded first, because SaveViewState and
                // OnLoadComplete read m_currentStrategy for the step, title, guidance and help id.
                m_currentStrategy = i_strategy;

                // Each strategy names its own view index, so the MultiView shows exactly that
                // strategy's panel.
                asp_mlvWizardPages.ActiveViewIndex = m_currentStrategy.ViewIndex;

                // display right button
                m_operationBars.ClearButtons();
                // Old buttons are cleared first so that only the new step's buttons remain; the
                // strategy then receives this page to set up the operation bar for its step.
                m_currentStrategy.InitializeOperationBar(this);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Rethrown after tracing so that the calling handler's catch shows the system
                // error page.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Move to Error Page.
        /// </summary>
        /// <param name="i_message">Message</param>
        /// <param name="i_display">Display</param>
        /// <param name="i_isWriteSystemLog">Whether to write error log</param>
        /// <param name="i_ex">Exception object</param>
        private void RedirectErrorPage(string i_message, string i_display,
                                       bool i_isWriteSystemLog, Exception i_ex)
        {
            // If the master page does not implement IErrorPage, nothing is displayed or logged,
            // but the flag below is still set, so later processing is still suppressed.
            IErrorPage errorPage = Master as Selnevel.ManagementConsole.WebPage.Library.IErrorPage;
            if (errorPage != null)
            {
                // A system log entry is written only when the caller asks for one and passes an
                // exception; the paused, license and privilege calls pass false and null, so they
                // are not logged this way.
                if (i_isWriteSystemLog && i_ex != null)
                {
                    errorPage.AddSystemLogSystemError(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, 
                                                       i_ex);
                }

                // Once m_isNoPrivilegeError is set, every call adds a no-privilege log entry,
                // whatever message is being displayed.
                if (m_isNoPrivilegeError)
                {
                    errorPage.AddSystemLogNoPrivilege(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT); 
                }
                
                // Shows the message with the given heading; callers pass either the plugin name or
                // the start-menu name as the heading.
                errorPage.DisplayErrorPage(i_message, i_display);
            }
            // This flag makes Page_Load and OnLoadComplete skip their work and makes
            // RaisePostBackEvent drop button clicks for the rest of the request.
            m_isErrorPageDisplayed = true;
        }

        /// <summary>
        /// Checks if we already displayed error page
        /// (if yes, no event process is required)
        /// </summary>
        /// <param name="i_sourceControl">The i_source control.</param>
        /// <param name="i_eventArgument">The i_event argument.</param>
        protected override void RaisePostBackEvent
            (System.Web.UI.IPostBackEventHandler i_sourceControl, string i_eventArgument)
        {
            // If OnInit or a load step already showed an error page, the posted button's handler
            // is not run, so no wizard transition or save happens on top of the error.
            if (m_isErrorPageDisplayed)
            {
                return;
            }
            // Otherwise normal dispatch raises the click handler added by the current strategy.
            base.RaisePostBackEvent(i_sourceControl, i_eventArgument);
        }


        #region IPageChange Members

        /// <summary>
        /// Changes the error page.
        /// </summary>
        /// <param name="i_message">Message</param>
        /// <param name="i_isWriteSystemLog">Whether to write system log.</param>
        /// <param name="i_ex">Exception object</param>
        public void ChangeErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            // Lets any holder of the IPageChange interface route an error through the same path,
            // always with the start-menu heading.
            RedirectErrorPage(i_message, resourceManager.GetL10nString("menu_start_name"), i_isWriteSystemLog, i_ex);
        }

        /// <summary>
        /// Changes the page.
        /// </summary>
        /// <param name="i_changePageID">The i_change page ID.</param>
        public void ChangePage(Constants_Common.ChangePageID i_changePageID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion IPageChange Members


        #region operation bar event

        /// <summary>
        /// cancel click.
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void cancelClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            // redirect to menu
            try
            {
                // Returns to the parent menu by appending its id to the menu-top URL; for example,
                // a parent id of 12 gives URL_MENU_TOP followed by "12". Redirect ends the
                // response with ThreadAbortException, which is absorbed below.
                Response.Redirect(
                    this.ResolveUrl(Constants_Common.URL_MENU_TOP + PluginMenuInformation.ParentMenuId.ToString()));
            }
            catch (System.Threading.ThreadAbortException)
            {
                // We'll swallow this exception because it is caused by transferring 
                // control to somewhere else.
                // Microsoft suggest calling Thread.ResetAbort to cancel the abort,
                // but that might affect the behavior of the framework.
                // Therefore, we have to leave the exception unhandled.
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// To the menu top clicked.
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ToMenuTopClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            // redirect to menu
            try
            {
                // Same redirect as cancelClicked; this handler is the menu-top button on the
                // result step.
                Response.Redirect(
                    this.ResolveUrl(Constants_Common.URL_MENU_TOP + PluginMenuInformation.ParentMenuId.ToString()));
            }
            catch (System.Threading.ThreadAbortException)
            {
                // We'll swallow this exception because it is caused by transferring 
                // control to somewhere else.
                // Microsoft suggest calling Thread.ResetAbort to cancel the abort,
                // but that might affect the behavior of the framework.
                // Therefore, we have to leave the exception unhandled.
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }
        #endregion operation bar event

        #region Page One

        /// <summary>
        /// Pages the one on load.
        /// </summary>
        /// <param name="i_active">if set to <c>true</c> [i_active].</param>
        internal void DeviceSelectPageOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            try
            {
                // Delegates on the user control are attached again on every request, whether or
                // not this step is active, so events from the control reach this page on any
                // postback.
                EventHandler deviceFilter = new EventHandler(filterEvent);

                this.DeviceSelectPage.FilterEvent = deviceFilter;

                // Adds four device-list toolbar entries in this order; the numbers are the
                // control's own identifiers and are passed as given.
                this.DeviceSelectPage.AddDeviceToolBar(1);
                this.DeviceSelectPage.AddDeviceToolBar(2);
                this.DeviceSelectPage.AddDeviceToolBar(5);
                this.DeviceSelectPage.AddDeviceToolBar(3);

                // The group list is shown, and the same four toolbar entries follow in the same
                // order.
                this.DeviceSelectPage.GroupListVisible = true;

                this.DeviceSelectPage.AddGroupToolBar(1);
                this.DeviceSelectPage.AddGroupToolBar(2);
                this.DeviceSelectPage.AddGroupToolBar(5);
                this.DeviceSelectPage.AddGroupToolBar(3);

                // Limits how many devices can be added through the selection control.
                this.DeviceSelectPage.AddMaxCount = Constants_Common.VALUE_MAX_ADDDEVICECOUNT;

                // Wraps defaultFilter so the control can pass its device list by reference and
                // receive the filtered list back.
                Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.Constants.DefaultFilter_ipv6 defFilter =
                    new Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.Constants.DefaultFilter_ipv6(this.defaultFilter);
                this.DeviceSelectPage.DefFilter = defFilter;
                // Exceptions raised inside the device selection control come back through
                // DevNotifyException and become the system error page.
                this.DeviceSelectPage.NotifyExceptionEvent += 
                    new Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.Constants.NotifyException(DevNotifyException);
                // Task data is built only on the first request: getTaskData stores it in session,
                // and later steps read it from there.
                if (!IsPostBack)
                {
                    // Display registered device
                    TaskData taskData = getTaskData();

                    // Only edit and recovery pre-select the task's existing targets; a new task
                    // starts with no selection.
                    if (this.TaskMode == Constants_Common.TaskMode.Update
                        || this.TaskMode == Constants_Common.TaskMode.Recovery)
                    {
                        List<EditInfoGroup> editGroup = new List<EditInfoGroup>();
                        List<EditInfoDevice> editDevice = new List<EditInfoDevice>();

                        StartApplication dal = new StartApplication();
                        // Fills the two lists from the task's stored targets, and the selection
                        // control then shows them as already chosen.
                        dal.GetDeviceInfoList(taskData, ref editGroup, ref editDevice);
                        this.DeviceSelectPage.SetSelectTarget(editGroup, editDevice);
                    }
                }
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_start_name"), true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_start_name"), true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// get taskdata form session
        /// </summary>
        /// <returns></returns>
        private TaskData getTaskData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            // Starts from an empty TaskData so that the new-entry branch has an object to fill;
            // the edit branch replaces it with the database copy.
            TaskData taskData = new TaskData();
            TaskLogic taskBll = new TaskLogic();

            // The branch is chosen by TaskMode, which holds Login unless EditRegisteredTask or
            // RecoverExecutedTask set it earlier.
            if (this.TaskMode.Equals(Constants_Common.TaskMode.Update))
            {
                this.TaskMode = Constants_Common.TaskMode.Update;

                // The task id comes from the HttpContext key, with 0 as the fallback value when it
                // is not present.
                int a_taskID = HttpContextKey.GetInt(HttpContext.Current, "task id to edit/recover", Constants_Common.INT_ZERO);

                // Loads the stored task; a missing TaskInfo becomes an empty StartTask so the
                // lines below can set its fields.
                taskData = taskBll.GetTaskDataFromDB(a_taskID);
                if (taskData.TaskInfo == null)
                {
                    taskData.TaskInfo = new StartTask();
                }
                else if (!(taskData.TaskInfo is StartTask))
                {
                    // A task of any other type stops here; the caller's catch shows the system
                    // error page.
                    throw new Exception("Get taskdata from db is error");
                }

                // The name and comment come from the registered task record, not from the task
                // data loaded above.
                RegisteredTask registerTask = new RegisteredTask();
                RegisteredTaskInfo registerTaskInfo = registerTask.Get(a_taskID);

                taskData.TaskName = registerTaskInfo.TaskName;
                taskData.TaskComment = registerTaskInfo.Comment;
                taskData.State = TaskData.TASK_STATE.Update;
                // In edit mode the task keeps its id, so later steps work on that task; the
                // recovery branch does not set TaskID here.
                taskData.TaskInfo.TaskID = a_taskID;

                // Shows the edit panel with the localized title followed by the HTML-encoded task
                // name, so markup in a name is shown as text.
                asp_pnlEditTask.Visible = true;
                // Example: with a task named "Morning start", the label shows the edit title text
                // immediately followed by Morning start.
                asp_lblEditTaskTitle.Text = resourceManager.GetL10nString("TaskWizard_Edit_Title") + DamUIUtility.HtmlEncode(taskData.TaskName);
            }
            else if (this.TaskMode.Equals(Constants_Common.TaskMode.Recovery))
            {
                this.TaskMode = Constants_Common.TaskMode.Recovery;

                // Recovery reads the same HttpContext key as edit mode, here holding an executed
                // task id.
                int a_taskID = HttpContextKey.GetInt(HttpContext.Current, "task id to edit/recover", Constants_Common.INT_ZERO);

                TaskLogLogic taskLogLogic = new TaskLogLogic();
                // The recovered task is checked in the same way: null becomes an empty StartTask
                // and any other type throws.
                taskData.TaskInfo = taskLogLogic.GetRecoveryTask(a_taskID);
                if (taskData.TaskInfo == null)
                {
                    taskData.TaskInfo = new StartTask();
                }
                else if (!(taskData.TaskInfo is StartTask))
                {
                    throw new Exception("Get taskdata from db is error");
                }

                // The name and comment come from the executed task record for the same id.
                ExecutedTask executedTask = new ExecutedTask();
                ExecutedTaskInfo executedTaskInfo = executedTask.Get(a_taskID);

                taskData.TaskName = executedTaskInfo.TaskName;
                taskData.TaskComment = executedTaskInfo.Comment;
                taskData.State = TaskData.TASK_STATE.Recovery;

                asp_pnlEditTask.Visible = true;
                asp_lblEditTaskTitle.Text = resourceManager.GetL10nString("TaskWizard_Recover_Title") + DamUIUtility.HtmlEncode(taskData.TaskName);
            }
            else
            {
                // Any other mode, including the default Login, starts a new entry with an empty
                // StartTask.
                taskData.State = TaskData.TASK_STATE.NewEntry;
                StartTask newTask = new StartTask();

                taskData.TaskInfo = newTask;
            }
            // Whatever the mode, the task is stamped with the current user and the StartApp type
            // before it is saved.
            taskData.TaskInfo.UserID = this.UserID;
            taskData.TaskInfo.Type = Common.Definition.TaskType.StartApp;
            // Stored under SESSION_TASKDATA, which the authentication, application, setting and
            // confirm steps all read and update.
            SessionAccesser.SetData(Constants_Common.SESSION_TASKDATA, taskData, this.Page);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            return taskData;
        }

        /// <summary>
        /// Devs the notify exception.
        /// </summary>
        /// <param name="ex">The ex.</param>
        public void DevNotifyException(Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            // Shows the system error page for exceptions raised by the device selection control,
            // with a system log entry.
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_start_name"), true, ex);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Filters the event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void filterEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            try
            {
                // The filter list is loaded before the view switches, so it is filled when the
                // filter list step is shown.
                this.PageFilterList.LoadFilterList();

                // transition
                changeStrategy(PageFilterListStrategy);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }        

        /// <summary>
        /// Defaults the filter.
        /// </summary>
        /// <param name="io_list">The device list to filter.</param>
        protected void defaultFilter(ref List<DeviceInfo_IPv6> io_list)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // Replaces the control's list with the result of the default device filter.
                DeviceLogic logic = new DeviceLogic();
                // The ref parameter is assigned only on success; if the filter throws, the control
                // keeps its original list and the error page is shown.
                io_list = logic.DeviceSelectDefaultFilter(io_list);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        #region IStartAppWizardStrategy 


        /// <summary>
        /// page one initialize operation bar
        /// </summary>
        internal void DeviceSelectPageInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // on clicking next button, if there is no device selected, force to select device again
                string ServerDialog = Framework.UI.PluginUiControl.DialogHelper.DialogHelper.MakeConfirmScript(
                        Framework.UI.PluginUiControl.DialogHelper.DialogHelper.Icon.Alert,
                        resourceManager.GetL10nString("ConfirmMsg_NoSelectDevice"),
                        Framework.UI.PluginUiControl.DialogHelper.DialogHelper.Button.OK,
                        false, null, null);

                // Next carries client script built from JS_DEVICE_SELECT_CALL and the OK-only
                // alert above; per the comment above, this script forces the user back to select a
                // device when none is chosen.
                m_operationBars.AddButton(PredefinedButtonName.Next, DeviceSelectPageNextClicked,
                      string.Format(Constants_Common.JS_DEVICE_SELECT_CALL, ServerDialog));

                // Cancel gets a confirmation script naming the start menu before cancelClicked is
                // allowed to run.
                string cancelName = resourceManager.GetL10nString("menu_start_name");
                m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked, DamUIUtility.GetCancelScript(cancelName));
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Rethrown so changeStrategy, and through it the calling handler, can trace the
                // failure and show the error page.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Pages the one next click.
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void DeviceSelectPageNextClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            try
            {
                // Empty lists are passed by reference, and the control fills them with the current
                // group and device selection.
                List<SelectDeviceData_ipv6> selectDevice = new List<SelectDeviceData_ipv6>();
                List<SelectGroupData> selectGroup = new List<SelectGroupData>();

                // Set selected device list.
                this.DeviceSelectPage.GetSelectInfo(ref selectGroup, ref selectDevice);

                // Save Selected Device List
                SessionAccesser.SetData(m_sessionkey + Constants_StartApplicationWizard.SESSION_SELECTDEVICELIST, selectDevice, this.Page);
                // Both lists are keyed by the page session key plus a suffix;
                // TaskSettingPageNextClicked and TaskConfirmPageRegisterClicked read them back by
                // the same keys.
                SessionAccesser.SetData(m_sessionkey + Constants_StartApplicationWizard.SESSION_SELECTDEVICEGROUPLIST, selectGroup, this.Page);

                // All target types are requested when building the authentication list.
                DeviceLogic dalDevice = new DeviceLogic();

                // device  type
                Common.Definition.DeviceTargetType devtype = Common.Definition.DeviceTargetType.All;

                // Builds a Hashtable describing the authentication entries for this user's
                // selected devices and groups.
                System.Collections.Hashtable selAuthDevList = dalDevice.GetDeviceAuthList(this.UserID, selectDevice, selectGroup, devtype);

                // The authentication step's control receives the list before it becomes visible.
                this.DamAuthDevice.SelectedDeviceList = selAuthDevList;

                // Removing the first-time marker lets DeviceSelectPageOnPreRender set it again
                // when the user returns to device selection.
                SessionAccesser.RemoveData(Constants_Common.session_FirstTime, this.Page);

                // transition
                changeStrategy(PageDeviceAuthStrategy);
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// get Device Select Page Strategy
        /// </summary>
        private IStartAppWizardStrategy DeviceSelectPageStrategy
        {
            get { return m_deviceSelectPageStrategy; }
        }

        /// <summary>
        /// OnPreRender Page One
        /// </summary>
        /// <param name="i_active">if set to <c>true</c> [i_active].</param>
        public void DeviceSelectPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // change operation bar's title according to mode
                if (i_active)
                {
                    // In recovery mode this replaces the guidance set in OnLoadComplete, because
                    // PreRender runs after LoadComplete.
                    if (TaskMode.Equals(
                          Constants_Common.TaskMode.Recovery))
                    {
                        asp_guidance.Text = resourceManager.GetL10nString("DeviceSelect_StartAppGuidance_Recovery");
                    }

                    // The first-time marker is set only when absent, so it stays set until Next on
                    // this step removes it.
                    if (SessionAccesser.GetData(Constants_Common.session_FirstTime, this.Page) == null)
                    {
                        SessionAccesser.SetData(Constants_Common.session_FirstTime, true, this.Page);
                    }
                }
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }


        #endregion


        #endregion Page One

        #region Page Two

        /// <summary>
        /// Pages the two on load.
        /// </summary>
        /// <param name="i_active">if set to <c>true</c> [i_active].</param>
        internal void PageDeviceAuthOnLoad(bool i_active)
        {
            // Only traces; this step needs no load-time setup.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// page two initialize operation bar
        /// </summary>
        internal void PageDeviceAuthInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // add back button
                m_operationBars.AddButton(PredefinedButtonName.Back, DeviceAuthPageBackClicked);
                // The authentication step gets Back, Next and Cancel; Back and Next are wired to
                // the handlers below.
                m_operationBars.AddButton(PredefinedButtonName.Next, DeviceAuthPageNextClicked);

                string cancelName = resourceManager.GetL10nString("menu_start_name");
                m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked, DamUIUtility.GetCancelScript(cancelName));
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Pages the two back click.
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void DeviceAuthPageBackClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // Values typed in the grid are saved before going back, so they are still there
                // when the user returns.
                this.DamAuthDevice.SaveData();
                // Clears batch setting errors so they do not show when the step is displayed
                // again.
                this.DamAuthDevice.ClearBatchSettingError();
                // Returns to device selection without changing the stored device lists.
                changeStrategy(DeviceSelectPageStrategy);
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Pages the two next click.
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void DeviceAuthPageNextClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // save state value
                this.DamAuthDevice.SaveData();

                // If the password check fails, no transition happens and the user stays on this
                // step.
                if (this.DamAuthDevice.CheckGridViewPassword())
                {
                    this.DamAuthDevice.ClearBatchSettingError();

                    TaskData taskData = new TaskData();

                    // A missing or wrong-typed session entry is replaced by a fresh TaskData, so
                    // the authentication list is still stored.
                    object targetData = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, this.Page);
                    // Error Check
                    if (targetData != null && targetData is TaskData)
                    {
                        taskData = (TaskData)targetData;
                    }

                    // The authentication details entered on this step are copied into the shared
                    // task data.
                    taskData.DeviceAuthInfoList = DamAuthDevice.GetDeviceAuthInfoList();
                    // Saved back to session before moving on, so the application step and later
                    // steps see the updated task data.
                    SessionAccesser.SetData(Constants_Common.SESSION_TASKDATA, taskData, this.Page);
                    changeStrategy(AppSelectPageStrategy);
                }
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// get Device Auth Page Strategy
        /// </summary>
        private IStartAppWizardStrategy PageDeviceAuthStrategy
        {
            get { return m_pageDeviceAuthStrategy; }
        }


        /// <summary>
        /// Pages the Device Auth OnPreRender.
        /// </summary>
        /// <param name="i_active">if set to <c>true</c> [i_active].</param>
        public void PageDeviceAuthOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
        }

        #endregion Page Two

        #region Page Three

        /// <summary>
        /// Pages the three on load.
        /// </summary>
        /// <param name="i_active">if set to <c>true</c> [i_active].</param>
        internal void AppSelectPageOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // The list is set up only on the first request; postbacks keep the choices the
                // user made.
                if (!IsPostBack)
                {
                    // visible columns of the list
                    List<Constants_ApplicationListCtrl.dt_AppColumn> dt_AppColumns = new List<Constants_ApplicationListCtrl.dt_AppColumn>();
                    dt_AppColumns.Add(Constants_ApplicationListCtrl.dt_AppColumn.Application);
                    dt_AppColumns.Add(Constants_ApplicationListCtrl.dt_AppColumn.Status);
                    dt_AppColumns.Add(Constants_ApplicationListCtrl.dt_AppColumn.AppCategory);
                    dt_AppColumns.Add(Constants_ApplicationListCtrl.dt_AppColumn.CertStatus);
                    dt_AppColumns.Add(Constants_ApplicationListCtrl.dt_AppColumn.Publisher);
                    // Five columns are shown in this order: application, status, category,
                    // certificate status and publisher.
                    this.AppSelectPage.VisibleColumnList = dt_AppColumns;

                    //only show radio button
                    this.AppSelectPage.DisplayButton = Constants_ApplicationListCtrl.DisplayButtonType.Radio;

                    // show start function application
                    this.AppSelectPage.AppListType = AppListType.StartApp;

                    // Edit and recovery pre-select the task's stored application; a new task
                    // starts with nothing selected.
                    if (this.TaskMode.Equals(Constants_Common.TaskMode.Update)
                        || this.TaskMode.Equals(Constants_Common.TaskMode.Recovery))
                    {
                        TaskData taskData = new TaskData();

                        object targetData = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, this.Page);
                        // Error Check
                        if (targetData != null && targetData is TaskData)
                        {
                            taskData = (TaskData)targetData;
                        }

                        StartApplication dal = new StartApplication();
                        // The application list is derived from the task data in session; if there
                        // is none, an empty TaskData is used.
                        List<Application> applist = dal.GetAppliList(taskData);
                        // An empty result leaves the list without a selection instead of calling
                        // SetSelectApplication with nothing.
                        if (applist.Count != Constants_Common.INT_ZERO)
                        {
                            AppSelectPage.SetSelectApplication(applist, Constants_ApplicationListCtrl.DisplayButtonType.Radio);
                        }
                    }

                }
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// page three initialize operation bar
        /// </summary>
        internal void AppSelectPageInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // add back and next button
                m_operationBars.AddButton(PredefinedButtonName.Back, AppSelectPageBackClicked);
                m_operationBars.AddButton(PredefinedButtonName.Next, AppSelectPageNextClicked);

                string cancelName = resourceManager.GetL10nString("menu_start_name");
                m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked, DamUIUtility.GetCancelScript(cancelName));
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// Pages the three next click.
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void AppSelectPageNextClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            try
            {
                List<Application> applicationList = new List<Application>();

                // The selection comes from the list control; the empty list created above is only
                // an initial value.
                applicationList = AppSelectPage.OnNextButton();
                List<string> errorList;
                // Valid counts run from 1 to MAX_APPLICATION_SELECT; zero and counts above the
                // maximum get separate messages below.
                if (applicationList.Count > 0 && applicationList.Count <= Constants_Common.MAX_APPLICATION_SELECT)
                {
                    int number = 0;
                    foreach (Application app in applicationList)
                    {
                        if (app != null)
                        {
                            // Counts selected applications of either login category; null entries
                            // are skipped.
                            if (app.AppType.Equals(MEAPApplicationCategoryType.CpLogin)
                                || app.AppType.Equals(MEAPApplicationCategoryType.LoginService))
                            {
                                number++;
                            }
                        }
                    }

                    // Example: one CpLogin and one LoginService application give 2 and are
                    // refused, while one CpLogin with any non-login application gives 1 and
                    // passes.
                    if (number > 1)
                    {
                        errorList = new List<string>();
                        errorList.Add(resourceManager.GetL10nString("TaskWizard_StartApp_SelectedApp_MultiLoginService"));
                        AppSelectPage.DispErrorMessage(errorList);
                    }
                    else
                    {
                        // The error panel is hidden before moving on, so an earlier message does
                        // not remain if the user comes back.
                        AppSelectPage.VisibleErrorPanel(false);

                        // app to session
                        SessionAccesser.SetData(m_sessionkey + Constants_StartApplicationWizard.SESSION_SELECTAPPLICATIONLIST,
                                                       applicationList, this.Page);

                        // transition
                        changeStrategy(TaskSettingPageStrategy);
                    }
                }
                else if (applicationList.Count == 0)
                {
                    // display error message
                    errorList = new List<string>();
                    // Zero applications keeps the user on this step with the no-selection message.
                    errorList.Add(resourceManager.GetL10nString("TaskWizard_NoSelectedApp_Error"));
                    AppSelectPage.DispErrorMessage(errorList);
                }
                else
                {
                    // over limit
                    errorList = new List<string>();
                    // Above the maximum, the over-limit message is shown, and the step does not
                    // change.
                    errorList.Add(string.Format(
                              resourceManager.GetL10nString("TaskWizard_SelectedApp_OverLimit")));
                    AppSelectPage.DispErrorMessage(errorList);
                }
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Pages the three back click.
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void AppSelectPageBackClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                AppSelectPage.SaveSelectItem();

                // transition
                changeStrategy(PageDeviceAuthStrategy);
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// get App Select Page Strategy
        /// </summary>
        private IStartAppWizardStrategy AppSelectPageStrategy
        {
            get { return m_appSelectPageStrategy; }
        }

        /// <summary>
        /// Pages the App Select OnPreRender.
        /// </summary>
        /// <param name="i_active">if set to <c>true</c> [i_active].</param>
        public void AppSelectPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
        }

        #endregion Page Three


        #region Task Setting

        /// <summary>
        /// Task Setting.
        /// </summary>
        /// <param name="i_active">i_active</param>
        internal void TaskSettingPageOnLoad(bool i_active)
        {
            // Runs on every request, active or not, so the schedule controls are ready when this
            // step becomes visible.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            // Initialization Schedule organization
            TaskSettingPage.OnLoadScheduleSet(i_active);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// TaskSetting operation bar button
        /// </summary>
        internal void TaskSettingPageInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // add back and next button
                m_operationBars.AddButton(PredefinedButtonName.Back, TaskSettingPageBackClicked);
                m_operationBars.AddButton(PredefinedButtonName.Next, TaskSettingPageNextClicked);

                string cancelName = resourceManager.GetL10nString("menu_start_name");
                m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked, DamUIUtility.GetCancelScript(cancelName));
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Task Setting page, next click event.
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TaskSettingPageNextClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            try
            {
                // Retrieving Task Information From Session
                TaskData taskData = new TaskData();
                object targetData = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, this.Page);
                // Error Check
                if (targetData != null && targetData is TaskData)
                {
                    taskData = (TaskData)targetData;
                }

                // The setting control copies its input into taskData by reference and returns true
                // when validation fails.
                bool errorFlg = this.TaskSettingPage.From_PageMove(ref taskData);

                // If there  error  occurred during input check.,
                // not to transit to next page.
                if (!errorFlg)
                {
                    // Counts stay 0 when a session list is missing or of the wrong type. Example:
                    // one application, three devices and no groups give SetDispItem(taskData, 1,
                    // 3, 0).
                    int appSelectNum = 0;
                    int deviceSelectNum = 0;
                    int deviceGroupSelectNum = 0;

                    // Creating selected application list
                    List<Application> selectedAppList = new List<Application>();
                    // Reads the application list that AppSelectPageNextClicked stored.
                    object oAppData = SessionAccesser.GetData(
                                        m_sessionkey + Constants_StartApplicationWizard.SESSION_SELECTAPPLICATIONLIST,
                                        this.Page);

                    // Error Check
                    if (oAppData != null && oAppData is List<Application>)
                    {
                        selectedAppList = (List<Application>)oAppData;
                        appSelectNum = selectedAppList.Count;
                    }

                    List<SelectDeviceData_ipv6> selectedDeviceList = new List<SelectDeviceData_ipv6>();
                    object oDevData = SessionAccesser.GetData(
                                        m_sessionkey + Constants_StartApplicationWizard.SESSION_SELECTDEVICELIST,
                                        this.Page);
                    // Error Check
                    if (oDevData != null && oDevData is List<SelectDeviceData_ipv6>)
                    {
                        selectedDeviceList = (List<SelectDeviceData_ipv6>)oDevData;
                        deviceSelectNum = selectedDeviceList.Count;
                    }

                    List<SelectGroupData> selectedDeviceGroupList = new List<SelectGroupData>();
                    object oDevGroupData = SessionAccesser.GetData(
                                               m_sessionkey + Constants_StartApplicationWizard.SESSION_SELECTDEVICEGROUPLIST,
                                               this.Page);
                    //Error Check
                    if (oDevGroupData != null && oDevGroupData is List<SelectGroupData>)
                    {
                        selectedDeviceGroupList = (List<SelectGroupData>)oDevGroupData;
                        deviceGroupSelectNum = selectedDeviceGroupList.Count;
                    }
                    // Prepares the display fields of the task data from the three counts.
                    StartApplication dalStartApp = new StartApplication();
                    // taskData is passed by reference, so the prepared fields are on the object
                    // saved below.
                    dalStartApp.SetDispItem(ref taskData, appSelectNum, deviceSelectNum, deviceGroupSelectNum);

                    // Saved before the confirm page reads it, so both the session and the confirm
                    // view use the same updated data.
                    SessionAccesser.SetData(Constants_Common.SESSION_TASKDATA, taskData, this.Page);

                    // The confirm view is filled before the switch, so it shows the current
                    // settings as soon as it becomes visible.
                    TaskConfirmPage.SetDisplayItem(taskData);

                    // Transition
                    changeStrategy(TaskConfirmPageStrategy);
                }
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Task Setting page, back button
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TaskSettingPageBackClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            // Goes straight back to application selection; the stored application list stays in
            // session.
            try
            {
                // transition
                changeStrategy(AppSelectPageStrategy);
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// get Task Setting Page Strategy
        /// </summary>
        private IStartAppWizardStrategy TaskSettingPageStrategy
        {
            get { return m_taskSettingPageStrategy; }
        }

        /// <summary>
        /// TaskSettingPage PreRender
        /// </summary>
        /// <param name="i_active">i_active</param>
        public void TaskSettingPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // Scripts are registered only while this step is visible.
                if (i_active)
                {
                    // Adds the client scripts the setting controls need for this response.
                    this.TaskSettingPage.SetScript();
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Task Setting Confirm
        /// </summary>
        /// <param name="i_active">i_active</param>
        internal void TaskConfirmPageOnLoad(bool i_active)
        {
            // Only traces; the confirm view is filled by TaskSettingPageNextClicked before the
            // switch.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
        }


        /// <summary>
        /// TaskConfirm operation bar button
        /// </summary>
        internal void TaskConfirmPageInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // add back and register button
                m_operationBars.AddButton(PredefinedButtonName.Back, TaskConfirmPageBackClicked);
                // The confirm step offers Register in place of Next, along with Back and Cancel.
                m_operationBars.AddButton(PredefinedButtonName.Register, TaskConfirmPageRegisterClicked);

                string cancelName = resourceManager.GetL10nString("menu_start_name");
                m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked, DamUIUtility.GetCancelScript(cancelName));
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// Pages the four Register click.
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TaskConfirmPageRegisterClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // The as cast yields null when the session entry is missing or of another type,
                // and that null goes to SetTaskData.
                TaskData taskData = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, this.Page) as TaskData;

                List<Application> selectAppList = new List<Application>();

                object oAppData = SessionAccesser.GetData(
                                     m_sessionkey + Constants_StartApplicationWizard.SESSION_SELECTAPPLICATIONLIST,
                                     this.Page);

                if (oAppData != null && oAppData is List<Application>)
                {
                    selectAppList = (List<Application>)oAppData;
                }

                List<SelectDeviceData_ipv6> selectDeviceList = new List<SelectDeviceData_ipv6>();
                object oDevData = SessionAccesser.GetData(
                                         m_sessionkey + Constants_StartApplicationWizard.SESSION_SELECTDEVICELIST,
                                         this.Page);

                if (oDevData != null && oDevData is List<SelectDeviceData_ipv6>)
                {
                    selectDeviceList = (List<SelectDeviceData_ipv6>)oDevData;
                }

                List<SelectGroupData> selectDevGroupList = new List<SelectGroupData>();
                object oDevGroupData = SessionAccesser.GetData(
                                            m_sessionkey + Constants_StartApplicationWizard.SESSION_SELECTDEVICEGROUPLIST,
                                            this.Page);

                if (oDevGroupData != null && oDevGroupData is List<SelectGroupData>)
                {
                    selectDevGroupList = (List<SelectGroupData>)oDevGroupData;
                }
                StartApplication dalStartApp = new StartApplication();
                // Merges the selected devices, groups and applications into the task data; missing
                // session lists are passed as empty lists.
                dalStartApp.SetTaskData(ref taskData, selectDeviceList, selectDevGroupList, selectAppList);

                // The confirm control receives the assembled task data; a false return moves to
                // the result step, while true keeps the user here.
                bool errorFlag = TaskConfirmPage.From_PageMove(taskData);
                if (!errorFlag)
                {
                    changeStrategy(PageFiveStrategy);
                }

            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Pages the four back click.
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TaskConfirmPageBackClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // Hides the confirm error panel so that a failed attempt's message does not stay
                // for the next visit.
                TaskConfirmPage.VisibleErrorPanel(false);

                TaskData taskData = new TaskData();

                object targetData = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, this.Page);

                // Error Check
                if (targetData != null && targetData is TaskData)
                {
                    taskData = (TaskData)targetData;
                }

                // Edit, copy and recovery tasks show the edit panel again, because
                // TaskConfirmPageOnPreRender hides it while the confirm step is visible.
                if (taskData.State == TaskData.TASK_STATE.Update
                    || taskData.State == TaskData.TASK_STATE.Copy
                    || taskData.State == TaskData.TASK_STATE.Recovery)
                {
                    asp_pnlEditTask.Visible = true;
                }

                changeStrategy(TaskSettingPageStrategy);
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// get Task Confirm Page Strategy
        /// </summary>
        private IStartAppWizardStrategy TaskConfirmPageStrategy
        {
            get { return m_taskConfirmPageStrategy; }
        }


        /// <summary>
        ///TaskConfirmPage OnPreRender
        /// </summary>
        /// <param name="i_active">i_active</param>
        public void TaskConfirmPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                if (i_active)
                {
                    // The edit panel is hidden on the confirm view; going back shows it again for
                    // edit, copy and recovery tasks.
                    asp_pnlEditTask.Visible = false;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        #endregion Task Setting


        #region Page Five

        /// <summary>
        /// Pages the five on load.
        /// </summary>
        /// <param name="i_active">if set to <c>true</c> [i_active].</param>
        internal void PageFiveOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// page Five initialize operation bar
        /// </summary>
        internal void PageFiveInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            try
            {
                // The result step adds two localized buttons and a menu-top button; no Back is
                // offered.
                m_operationBars.AddButton(resourceManager.GetL10nString("RegistTask_asp_btnReTry"), PageFiveContinueClicked);
                m_operationBars.AddButton(resourceManager.GetL10nString("RegistTask_asp_btnConfirm"), PageFiveConfirmClicked);
                m_operationBars.AddButton(PredefinedButtonName.ToMenuTop, ToMenuTopClicked);
                // The top bar is cleared after the buttons are added.
                asp_topOperationBar.Clear();
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Pages the Five return click.
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PageFiveContinueClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // A redirect starts a fresh request, so IsPostBack is false, ViewState is empty
                // and TaskMode falls back to Login, giving a new wizard run.
                Response.Redirect(Constants_Common.ASPX_START_WIZARD);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // We'll swallow this exception because it is caused by transferring 
                // control to somewhere else.
                // Microsoft suggest calling Thread.ResetAbort to cancel the abort,
                // but that might affect the behavior of the framework.
                // Therefore, we have to leave the exception unhandled.
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Pages the Five return confirm.
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PageFiveConfirmClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // Leaves the wizard for the registered-task page; the redirect abort is absorbed
                // below.
                Response.Redirect(Constants_Common.ASPX_REGISTERED_TASK);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // We'll swallow this exception because it is caused by transferring 
                // control to somewhere else.
                // Microsoft suggest calling Thread.ResetAbort to cancel the abort,
                // but that might affect the behavior of the framework.
                // Therefore, we have to leave the exception unhandled.
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// get Page Five Strategy
        /// </summary>
        private IStartAppWizardStrategy PageFiveStrategy
        {
            get { return m_pageFiveStrategy; }
        }

        /// <summary>
        /// Pages the Five OnPreRender.
        /// </summary>
        /// <param name="i_active">if set to <c>true</c> [i_active].</param>
        public void PageFiveOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                if (i_active)
                {
                    // Hides the guidance on the result view even though OnLoadComplete set it.
                    asp_guidance.Visible = false;
                    // page title breadcrumbs  clear
                    Selnevel.ManagementConsole.WebPage.PageMaster master = (Selnevel.ManagementConsole.WebPage.PageMaster)this.Page.Master;
                    // Removes the breadcrumb that Page_Load built, so the result view shows no
                    // menu path.
                    master.ClearTopicPath();

                    // If the session has no TaskData, the result label keeps its markup text.
                    object o_obj = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, this.Page);
                    if (o_obj != null && o_obj is TaskData)
                    {
                        // The result message is formatted with the HTML-encoded task name as its
                        // argument.
                        asp_lblRegisterResult.Text = string.Format(resourceManager.GetL10nString("RegistTask_asp_lblResult"), DamUIUtility.HtmlEncode(((TaskData)o_obj).TaskName));
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        #endregion Page Five


        #region Page Filter List

        /// <summary>
        /// Pages the Filter List on load.
        /// </summary>
        /// <param name="i_active">if set to <c>true</c> [i_active].</param>
        internal void PageFilterListOnLoad(bool i_active)
        {
            // The detail-click delegate is attached on every request, like the filter delegate on
            // the device selection step, so a click in the list always reaches filterDetailEvent.
            Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.Constants.FilterDetailClick filterDetail =
                new Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.Constants.FilterDetailClick(filterDetailEvent);
            this.PageFilterList.DetailEvent = filterDetail;
        }


        /// <summary>
        /// Filters the detail event.
        /// </summary>
        /// <param name="i_selectFilterID">The selected filter identifier.</param>
        protected void filterDetailEvent(long i_selectFilterID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // The detail view loads the chosen filter before the switch, so it shows the right
                // filter when it becomes visible.
                this.PageFilterDetail.LoadDetailFilter(i_selectFilterID);
                // The dedicated add id chooses the add view; any other id is treated as an
                // existing filter to edit.
                if (i_selectFilterID == Constants_Common.MYFILTER_ADD_ID)
                {
                    changeStrategy(PageAddFilterStrategy);
                }
                else
                {
                    changeStrategy(PageEditFilterStrategy);
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// filter list page initialize operation bar
        /// </summary>
        internal void PageFilterListInitializeOperationBar()
        {
            // The filter list offers one localized button that returns to the device list, without
            // Cancel or Next.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // add back button to device list
                m_operationBars.AddButton(resourceManager.GetL10nString("TaskWizard_FilterList_BackList"),
                                          PageFilterListBackClicked);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Page Filter List back click
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PageFilterListBackClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // Returns to device selection; the device list control keeps its state across the
                // filter views.
                changeStrategy(DeviceSelectPageStrategy);
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }

        }


        /// <summary>
        /// get Filter List Page Strategy
        /// </summary>
        private IStartAppWizardStrategy PageFilterListStrategy
        {
            get { return m_pageFilterListStrategy; }
        }

        /// <summary>
        /// Pages the  Filter List OnPreRender.
        /// </summary>
        /// <param name="i_active">if set to <c>true</c> [i_active].</param>
        public void PageFilterListOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            try
            {
                if (i_active)
                {
                    Selnevel.ManagementConsole.WebPage.PageMaster master = (Selnevel.ManagementConsole.WebPage.PageMaster)this.Page.Master;

                    // Adds a filter-list crumb after the menu path built in Page_Load, with an
                    // empty string as its first argument.
                    master.AddTopicPath(string.Empty, resourceManager.GetL10nString("FilterList_Title"));
                    // The page title follows the last crumb, so it reads as the filter list title.
                    master.Title = master.TopicPathLastItemName;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        #endregion Page Filter List

        #region Page Add Filter

        /// <summary>
        /// Pages the FilterDetail (add) on load.
        /// </summary>
        /// <param name="i_active">if set to <c>true</c> [i_active].</param>
        internal void PageAddFilterOnLoad(bool i_active)
        {
            // Nothing
        }

        /// <summary>
        /// FilterDetail (Add) page initialize operation bar
        /// </summary>
        internal void PageAddFilterInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());
            try
            {
                // The add view offers Add and Cancel, both wired to handlers that return to the
                // filter list.
                m_operationBars.AddButton(PredefinedButtonName.Add, PageAddFilterAddClicked);
                // Cancel returns to the list without any confirmation script.
                m_operationBars.AddButton(PredefinedButtonName.Cancel, PageAddFilterCancelClicked);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// FilterDetail (Add) page cancel back.
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PageAddFilterCancelClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // Reloads the list before the switch, so the list view is current when shown
                // again.
                this.PageFilterList.LoadFilterList();
                changeStrategy(PageFilterListStrategy);
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// FilterDetail (Add) page add clicked.
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PageAddFilterAddClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // Only a successful save reloads the list and returns; when EntryFilterSetting
                // returns false, the user stays on the add view.
                if (this.PageFilterDetail.EntryFilterSetting())
                {
                    //get now filter list
                    this.PageFilterList.LoadFilterList();
                    changeStrategy(PageFilterListStrategy);
                }
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// gets Page FilterDetail Add page strategy.
        /// </summary>
        /// <value>The page FilterDetail Add.</value>
        private IStartAppWizardStrategy PageAddFilterStrategy
        {
            get { return m_pageAddFilterStrategy; }
        }

        /// <summary>
        /// Pages the Add Filter Detail OnPreRender.
        /// </summary>
        /// <param name="i_active">if set to <c>true</c> [i_active].</param>
        public void PageAddFilterOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                if (i_active)
                {
                    Selnevel.ManagementConsole.WebPage.PageMaster master = (Selnevel.ManagementConsole.WebPage.PageMaster)this.Page.Master;

                    // Adds two crumbs, the filter list and then the detail, so the title shows the
                    // detail title.
                    master.AddTopicPath(string.Empty, resourceManager.GetL10nString("FilterList_Title"));
                    master.AddTopicPath(string.Empty, resourceManager.GetL10nString("FilterDetail_Title"));
                    master.Title = master.TopicPathLastItemName;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }
        #endregion Page Filter Detail

        #region Page Edit Filter

        /// <summary>
        /// Pages the FilterDetail (edit) on load.
        /// </summary>
        /// <param name="i_active">if set to <c>true</c> [i_active].</param>
        internal void PageEditFilterOnLoad(bool i_active)
        {
            // Nothing
        }

        /// <summary>
        /// FilterDetail (edit) page initialize operation bar
        /// </summary>
        internal void PageEditFilterInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // The edit view offers Update and Cancel, both wired to handlers that return to
                // the filter list.
                m_operationBars.AddButton(PredefinedButtonName.Update, PageEditFilterUpdateClicked);
                m_operationBars.AddButton(PredefinedButtonName.Cancel, PageEditFilterCancelClicked);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// FilterDetail (edit) page cancel back.
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PageEditFilterCancelClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // As on the add view, cancelling reloads the list before it is shown again.
                this.PageFilterList.LoadFilterList();
                changeStrategy(PageFilterListStrategy);
            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// FilterDetail (edit) page update clicked.
        /// </summary>
        /// <param name="i_sender">The sender.</param>
        /// <param name="i_evet">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PageEditFilterUpdateClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                // The save and return work as on the add view; a false result keeps the user on
                // the edit view.
                if (this.PageFilterDetail.EntryFilterSetting())
                {
                    //get now filter list
                    this.PageFilterList.LoadFilterList();
                    changeStrategy(PageFilterListStrategy);
                }

            }
            catch (SrvcDataBaseException sdbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(sdbe));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, sdbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// gets Filter Detail  page strategy.
        /// </summary>
        private IStartAppWizardStrategy PageEditFilterStrategy
        {
            get { return m_pageEditFilterStrategy; }
        }

        /// <summary>
        /// Pages the edit Filter Detail OnPreRender.
        /// </summary>
        /// <param name="i_active">if set to <c>true</c> [i_active].</param>
        public void PageEditFilterOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceInString());

            try
            {
                if (i_active)
                {
                    Selnevel.ManagementConsole.WebPage.PageMaster master = (Selnevel.ManagementConsole.WebPage.PageMaster)this.Page.Master;

                    // Same crumb pattern as the add view, with the edit title as the last crumb
                    // and page title.
                    master.AddTopicPath(string.Empty, resourceManager.GetL10nString("FilterList_Title"));
                    master.AddTopicPath(string.Empty, resourceManager.GetL10nString("FilterEdit_Title"));
                    master.Title = master.TopicPathLastItemName;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_start_name"),
                    true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Function, SrvcTrace.TraceOutString());
            }
        }
        #endregion Page Filter Detail
        #endregion
    }
}
