/*
 * Runs a web wizard that builds a stop-application task: device selection, device authentication,
 * application selection, schedule setting, confirmation and a result page, plus side pages for
 * listing, adding and editing device filters. One MultiView holds every page. A strategy object
 * for each page supplies its view index, step number, title, guidance, help id and operation-bar
 * buttons, and changeStrategy swaps the current strategy, switches the view and rebuilds the
 * buttons. The current strategy survives postbacks as an index saved beside the normal view state.
 * The task being built and the selected devices, groups and applications pass between steps
 * through session entries. Each handler traces entry and exit and sends failures to
 * RedirectErrorPage, whose flag stops later page work and posted events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using Selnevel.ManagementConsole.Framework.AccessPrivilege;
using Selnevel.ManagementConsole.Framework.Access.Model;
using Selnevel.ManagementConsole.Framework.Plugin.Bll;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.DialogHelper;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.Guidance;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TaskSettingPages;
using Selnevel.ManagementConsole.WebPage;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.WebPage.Library;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.Constants;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationMaintenance
{
    /// <summary>
    /// Stop Application WIZARD Page of DAM.
    /// </summary>
    public class DamStopApplicationWizard : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, DamUiLibrary.Utility.IPageChange, IMenuWithTask
    {
        #region define
        // Number of pages of WIZARD
        private const int TOTAL_STEPS = 5;

        // Page controls
        protected TopOperationBar asp_topOperationBar;
        /// <summary>
        /// Server controls declared in the markup. Each wizard page lives in one View of
        /// asp_mlvWizardPages, and changeStrategy picks the visible View by setting ActiveViewIndex
        /// from the current strategy's ViewIndex. The top and bottom operation bars are gathered
        /// into m_operationBars during OnInit, so buttons are added and cleared through that one
        /// collection.
        /// </summary>
        protected Framework.UI.PluginUiControl.Guidance.Guidance asp_guidance;
        /// <summary>
        /// Edit-banner controls: getTaskData makes the panel visible and sets its title for edit
        /// and recover tasks, TaskConfirmPageOnPreRender hides it while the confirm page is active,
        /// and TaskConfirmPageBackClicked shows it again for edit, copy and recover tasks.
        /// </summary>
        protected System.Web.UI.WebControls.Image asp_imgEditTask;
        protected System.Web.UI.WebControls.Label asp_lblEditTaskTitle;
        protected System.Web.UI.WebControls.Panel asp_pnlEditTask;
        protected WebPage.Component.DeviceSelect.DeviceSelect_ipv6 DeviceSelectPage;
        protected System.Web.UI.WebControls.View asp_viewDeviceSelectPage;
        /// <summary>
        /// The field and its type share the name DamAuthDevice; inside this class the name resolves
        /// to the control instance when members such as SaveData or CheckGridViewPassword are
        /// called on it.
        /// </summary>
        protected DamAuthDevice DamAuthDevice;
        protected System.Web.UI.WebControls.View asp_viewDeviceAuthPage;
        protected DamApplicationManagementCtrl AppSelectPage;
        protected System.Web.UI.WebControls.View asp_viewAppSelectPage;
        protected DamTaskSettingPage TaskSettingPage;
        protected System.Web.UI.WebControls.View asp_viewTaskSettingPage;
        protected DamTaskConfirmPage TaskConfirmPage;
        protected System.Web.UI.WebControls.View asp_viewTaskConfirmPage;
        /// <summary>
        /// Filled by PageFiveOnPreRender with the HTML-encoded name of the task read from session.
        /// </summary>
        protected System.Web.UI.WebControls.Label asp_lblRegisterResult;
        protected System.Web.UI.WebControls.View asp_viewTaskResultPage;
        /// <summary>
        /// Controls of the filter side pages; filterEvent reloads PageFilterList before showing it,
        /// and filterDetailEvent loads PageFilterDetail before the add or edit page is shown.
        /// </summary>
        protected WebPage.Component.DeviceSelect.DeviceSelectListFilter_ipv6 PageFilterList;
        protected System.Web.UI.WebControls.View asp_viewFilterListPage;
        protected WebPage.Component.DeviceSelect.DeviceSelectFilterDetail_ipv6 PageFilterDetail;
        protected System.Web.UI.WebControls.View asp_viewFilterDetailPage;
        protected System.Web.UI.WebControls.MultiView asp_mlvWizardPages;
        protected BottomOperationBar asp_bottomOperationBar;

        // Resource manager
        private static ResourceManagerAdapter m_resourceManager
            = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        // Operation bar collection
        private OperationBarCollection m_operationBars;

        // Wizard strategy of the present situation
        private IStopAppWizardStrategy m_currentStrategy;

        // Strategy lists
        private IStopAppWizardStrategy[] m_strategies
            = new IStopAppWizardStrategy[]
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

        // Strategy of the application selection page
        private static readonly IStopAppWizardStrategy m_appSelectPageStrategy
            = StopAppStrategies.AppSelectPage;
        // Strategy of the device selection page
        private static readonly IStopAppWizardStrategy m_deviceSelectPageStrategy
            = StopAppStrategies.DeviceSelectPage;
        // Strategy of the schedule setting page
        private static readonly IStopAppWizardStrategy m_taskSettingPageStrategy
            = StopAppStrategies.TaskSettingPage;
        // Strategy of the task confirm list page
        private static readonly IStopAppWizardStrategy m_taskConfirmPageStrategy
            = StopAppStrategies.TaskConfirmPage;
        // Strategy of the page five
        private static readonly IStopAppWizardStrategy m_pageFiveStrategy
            = StopAppStrategies.PageFive;
        // Strategy of the filter list
        private static readonly IStopAppWizardStrategy m_pageFilterListStrategy
            = StopAppStrategies.PageFilterList;
        // Strategy of the filter add page
        private static readonly IStopAppWizardStrategy m_pageAddFilterStrategy
            = StopAppStrategies.PageAddFilter;
        // Strategy of the filter edit page
        private static readonly IStopAppWizardStrategy m_pageEditFilterStrategy
            = StopAppStrategies.PageEditFilter;
        // Strategy of the device auth page
        private static readonly IStopAppWizardStrategy m_pageDeviceAuthStrategy
            = StopAppStrategies.PageDeviceAuthPage;
        // Path of the menu of this page corresponds to
        private static readonly List<string> m_menuPath = new List<string>(
            new string[] {
                             Constants_Common.PINFO_MENUCATEGORY,
                             Constants_Common.PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT,
                             Constants_Common.PINFO_MENUFOLDER_INSTALLEDAPPLICATIONMAINTENANCE,
                             Constants_Common.PINFO_MENU_STOPANAPPLICATION });

        // Information of the menu of this page corresponds to
        private static volatile MenuInformation m_menuInfo = null;

        // Synchronization objects for m_menuInfo
        private static object m_syncPluginMenuInfo = new object();

        /// <summary>
        /// Prefix for the session keys of the selected device list, group list and application
        /// list. Each key is this prefix joined with a suffix constant, so the Next handlers that
        /// write the lists and the settings and register handlers that read them must build the
        /// same key.
        /// </summary>
        private string m_sessionkey = Constants_StopApplicationWizard.PAGE_SESSION_KEY;

        // Error display flag
        private bool m_isErrorPageDisplayed;

        // Whether no privilege error occurs or not
        private bool m_isNoPrivilegeError;
        #endregion

        #region property
        /// <summary>
        /// User's profile
        /// </summary>
        protected DefaultProfile Profile
        {
            // Hard cast of the request's profile: a profile object of another type makes this
            // getter throw instead of returning null.
            get { return (DefaultProfile)this.Context.Profile; }
        }

        /// <summary>
        /// Application object
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        /// <summary>
        /// Resource manager
        /// </summary>
        protected static IL10nResourceManager resourceManager
        {
            // Static accessor over the one shared adapter, so every localized string on this page,
            // including the menu_stop_name screen name passed to the error page, comes from the
            // same resource base.
            get { return m_resourceManager; }
        }
        
        /// <summary>
        /// User ID of the login user ID
        /// </summary>
        public long UserID
        {
            get
            {
                // Reads the login user's id from the request context under the key "user id",
                // passing 0L as the fallback value. The result feeds the privilege check in
                // OnInit, the device authentication list and the UserID of each TaskData built by
                // getTaskData.
                return HttpContextKey.GetLong(HttpContext.Current, "user id", 0L);
            }
        }
        
        /// <summary>
        /// Information of the menu of this page corresponds to
        /// </summary>
        private static MenuInformation PluginMenuInformation
        {
            get
            {
                // Double-checked locking. The unlocked null test keeps the usual path free of the
                // lock, and the second test inside the lock keeps two requests that both saw null
                // from querying the menu twice. The field is volatile so a thread outside the lock
                // reads the published reference, not a stale one.
                if (m_menuInfo == null)
                {
                    lock (m_syncPluginMenuInfo)
                    {
                        if (m_menuInfo == null)
                        {
                            PluginMenu pom = new PluginMenu();
                            // Looks up the menu by the four-entry path in m_menuPath. The result
                            // is cached in a static field for the life of the application domain,
                            // so every later request reuses the first lookup.
                            MenuInformation mi = pom.GetMenuInformation(m_menuPath);
                            if (mi == null)
                            {
                                // A missing menu is reported by throwing rather than by returning
                                // null, so the caller's catch block shows the system-error page.
                                // m_menuInfo stays null, and the next request tries the lookup
                                // again.
                                throw new SrvcNullReferenceException();
                            }
                            m_menuInfo = mi;
                        }
                    }
                }
                return m_menuInfo;
            }
        }

        /// <summary>
        /// WIZARD for Register processing
        /// </summary>
        private Constants_Common.TaskMode TaskMode
        {
            get
            {
                // Falls back to None when nothing is stored or the stored value is not a TaskMode.
                // A request that never went through EditRegisteredTask or RecoverExecutedTask
                // therefore runs the wizard for a new task, and getTaskData takes its final
                // branch.
                Constants_Common.TaskMode returnTaskMode = Constants_Common.TaskMode.None;
                if (this.ViewState[Constants_StopApplicationWizard.VIEWSTATE_TASKMODE] != null &&
                    this.ViewState[Constants_StopApplicationWizard.VIEWSTATE_TASKMODE] is Constants_Common.TaskMode)
                {
                    returnTaskMode = (Constants_Common.TaskMode)this.ViewState[Constants_StopApplicationWizard.VIEWSTATE_TASKMODE];
                }
                return returnTaskMode;
            }
            set
            {
                // Kept in ViewState, so the mode survives postbacks of this page but not a
                // redirect or a fresh request. For example, PageFiveContinueClicked redirects back
                // to the wizard, and the new request starts with the mode at None.
                this.ViewState[Constants_StopApplicationWizard.VIEWSTATE_TASKMODE] = value;
            }
        }
        #endregion

        #region published interface
        /// <summary>
        /// Newly create the task.
        /// </summary>
        public void CreateNewTask()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_VARIABLE_CHANGE, "NewTask");

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceOutString());
        }


        /// <summary>
        /// Moves to the registered-task detail page; the id argument is not used inside this
        /// method.
        /// </summary>
        public void DisplayTaskDetails(int i_registeredTaskId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            // Server.Transfer ends the request by raising ThreadAbortException. Catching it first
            // keeps it out of the general Exception handler below, which would otherwise trace it
            // and show the system-error page. The runtime raises it again at the end of that catch
            // block, and the finally block still writes the exit trace.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_VARIABLE_CHANGE, "DamRegisteredTaskDetail");
                // preserveForm is false, so the wizard's posted form fields are not handed on to
                // the target page.
                this.Page.Server.Transfer(this.ResolveUrl(Constants_Common.ASPX_REGISTERED_TASK_DETAIL), false);

            }
            catch (System.Threading.ThreadAbortException)
            {
                // Server.Transfer occured, so there is no need to exec below. Do nothing.
            }
            catch (SrvcDataBaseException DBOcx)
            {
                // Database failures are traced with the service error format and then logged to
                // the system log (third argument true) before the system-error page is shown. Any
                // other exception takes the same path with the general error format.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Same flow as DisplayTaskDetails, but it transfers to the executed-task detail page.
        /// </summary>
        public void DisplayTaskExecutionDetails(int i_executedTaskId)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_VARIABLE_CHANGE, "DamExecutedTaskDetail");
                this.Page.Server.Transfer(this.ResolveUrl(Constants_Common.ASPX_EXECUTED_TASK_DETAIL), false);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Server.Transfer occured, so there is no need to exec below. Do nothing.
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Only records the mode in ViewState. DeviceSelectPageOnLoad and getTaskData read it later
        /// and load the task whose id comes from the request context key "task id to edit/recover".
        /// </summary>
        public void EditRegisteredTask(int i_registeredTaskId)
        {
            TaskMode = Constants_Common.TaskMode.EDIT_TASK;
        }

        /// <summary>
        /// Same as EditRegisteredTask for recovery; getTaskData then rebuilds the task from the
        /// executed-task log rather than from the registered task.
        /// </summary>
        public void RecoverExecutedTask(int i_executedTaskId)
        {
            TaskMode = Constants_Common.TaskMode.RECOVER_TASK;
        }

        #endregion

        #region event handler
        /// <summary>
        /// OnInitハンドラ
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // Starts tracing for this page type with the plugin's information XML file before the
            // first trace line is written, so the entry trace below and each later handler in the
            // request have tracing set up.
            SrvcTrace.TraceStart(typeof(DamStopApplicationWizard), Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // Hands the request and this page, an IMenuWithTask, to the shared dispatcher
                // before any check runs. A transfer or redirect raised there lands in the
                // ThreadAbortException catch below and skips the rest of OnInit.
                MenuRequestDispatcher.DispatchMenuRequest(HttpContext.Current, this);

                // Is this Plugin in the pause state?
                Framework.Plugin.Bll.Plugin pb = new Framework.Plugin.Bll.Plugin();
                PluginInformation pi = pb.GetPluginInformation(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                // A paused plugin shows the paused message without a system-log entry (false and
                // null). The flag that RedirectErrorPage sets then makes the license and privilege
                // checks below skip themselves, so the user sees one error rather than several.
                if (!pi.Active)
                {
                    RedirectErrorPage(
                        PredefinedErrorMessage.PluginPaused.ErrorMessage,
                        resourceManager.GetL10nString("plugin_name"),
                        false,
                        null);
                }

                // Display if there is a license or not to screen in page
                Licensee licensee = new Licensee();
                // The license is verified only when no error page has been chosen yet; the check
                // order is paused plugin, then license, then privilege.
                if (!m_isErrorPageDisplayed && !licensee.VerifyLicense())
                {
                    RedirectErrorPage(
                     PredefinedErrorMessage.NoLicenseError.ErrorMessage,
                     resourceManager.GetL10nString("plugin_name"),
                     false,
                     null);
                }


                // Reading PluginMenuInformation may run the first menu lookup here. If it throws,
                // the catch blocks below show the system-error page instead of a privilege error.
                if (!m_isErrorPageDisplayed && PluginMenuInformation != null)
                {
                    // No privilege or not
                    // check the menu privilege corresponds to
                    AccessPrivilege ap = new AccessPrivilege();
                    // Privileges are compared as integers, so the privilege enum must rise with
                    // access. For example, a user level that casts to 1 on a menu whose minimum
                    // casts to 2 is refused, while a level of 2 or more passes.
                    AccessInformation.Privilege p = ap.GetPrivilege(this.UserID, PluginMenuInformation.PluginMenuId);

                    // Compare the actual privilege with the minimum required privilege.
                    if ((int)p < (int)PluginMenuInformation.MinimumPrivilege)
                    {
                        // The flag is set before RedirectErrorPage is called, so that call also
                        // writes the no-privilege system-log entry, and OnPreRender later clears
                        // the breadcrumb on the error page.
                        m_isNoPrivilegeError = true;
                        RedirectErrorPage(
                            PredefinedErrorMessage.NoPrivilegeError.ErrorMessage,
                            resourceManager.GetL10nString("plugin_name"),
                            false,
                            null);
                    }
                }

                // Operation bar
                m_operationBars = new OperationBarCollection();
                // The bars are collected even after an error page has been chosen, because
                // changeStrategy and every InitializeOperationBar method use m_operationBars. Only
                // an exception thrown earlier in this try block leaves the collection unset.
                m_operationBars.Add(asp_topOperationBar);
                m_operationBars.Add(asp_bottomOperationBar);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Server.Transfer or Redirect occured, so there is no need to exec below. Do nothing.
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// SaveViewStateハンドラ
        /// </summary>
        /// <returns></returns>
        protected override object SaveViewState()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // Identifier of the present situation strategy
                int stepIndex = 0;
                // Slot 0 holds the position of the current strategy and slot 1 the base view
                // state. If the current strategy is not found in m_strategies, slot 0 stays null,
                // and LoadViewState restores no strategy.
                object[] objStatus = new object[2];
                foreach (IStopAppWizardStrategy s in m_strategies)
                {
                    if (s != null)
                    {
                        // Present situation?
                        if (s == m_currentStrategy)
                        {
                            objStatus[0] = stepIndex;
                        }

                        // The index advances only for non-null entries, so it is the position
                        // among non-null strategies. With all nine entries set it equals the array
                        // index; for example, the application selection strategy is saved as 2 and
                        // the filter list strategy as 6.
                        stepIndex++;
                    }
                }

                // The base state goes in the same array as the step index, so both travel
                // together. LoadViewState expects exactly this two-slot shape.
                objStatus[1] = base.SaveViewState();

                return objStatus;
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
            // Reached only after an exception was turned into an error page; returning null saves
            // no view state for this page.
            return null;
        }

        /// <summary>
        /// LoadViewStateハンドラ
        /// </summary>
        /// <param name="savedState"></param>
        protected override void LoadViewState(object savedState)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                int stepIndex = 0;

                // The cast comes before the null test, but a null savedState casts to null without
                // error and is then skipped, which leaves the strategy unset.
                object[] objStatus = (object[])savedState;
                if (savedState != null)
                {
                    // Restore the present situation
                    if (objStatus[0] is int)
                    {
                        stepIndex = (int)objStatus[0];
                        // A step value that is not an int, or lies outside 0 to
                        // m_strategies.Length - 1, is ignored. For example, a saved 9 or -1
                        // selects no strategy, while 3 restores the schedule setting strategy.
                        if (0 <= stepIndex && stepIndex < m_strategies.Length)
                        {
                            // Restoring through changeStrategy, not by assigning the field, also
                            // activates the matching View and rebuilds the operation-bar buttons
                            // with their click handlers. This runs during view-state loading,
                            // before postback events are raised, so a posted button click finds
                            // its handler.
                            this.changeStrategy(m_strategies[stepIndex]);
                        }
                    }
                    // Slot 1 is the object the base class produced in SaveViewState; it is handed
                    // back only when savedState is present.
                    base.LoadViewState(objStatus[1]);
                }
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Load handler of Page.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                if (!m_isErrorPageDisplayed && PluginMenuInformation != null)
                {
                    // Setting of PageMaster's properties
                    PageMaster master = (PageMaster)this.Page.Master;

                    // Marks this page's menu as active and builds the breadcrumb from it. The page
                    // title copies the breadcrumb's last item, so CreateTopicPath must run before
                    // the title is read.
                    master.ActiveMenuId = PluginMenuInformation.PluginMenuId;
                    master.CreateTopicPath(PluginMenuInformation.PluginMenuId);

                    master.Title = master.TopicPathLastItemName;

                    ((PageMaster)this.Page.Master).ActiveMenuId = PluginMenuInformation.PluginMenuId;


                    // Only for the first time.
                    // Don't call every round trip.
                    if (!IsPostBack)
                    {
                        // On the first request only, records the function name in session and
                        // starts at the device selection page. On postbacks the strategy restored
                        // in LoadViewState stays in place.
                        SessionAccesser.SetData(Constants_Common.session_FuncName, "Stop an application", this.Page);

                        changeStrategy(m_deviceSelectPageStrategy);
                    }


                    // Each non-null strategy gets OnLoad, not only the current one, with a flag
                    // saying whether it is current, and each strategy decides what to do with it.
                    // The calls follow the array order, from device selection through to edit
                    // filter.
                    foreach (IStopAppWizardStrategy s in m_strategies)
                    {
                        if (s != null)
                        {
                            s.OnLoad(this, (s == m_currentStrategy));
                        }
                    }
                }
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// OnLoadコンプリートハンドラ
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoadComplete(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());

            try
            {
                if (!m_isErrorPageDisplayed && PluginMenuInformation != null)
                {
                    // Can get WIZARD step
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

                    // Title, guidance and help id are applied here, after postback handlers have
                    // run and possibly called changeStrategy. They therefore describe the strategy
                    // chosen by this request's click handlers, not the one restored from view
                    // state.
                    asp_topOperationBar.Title = resourceManager.GetL10nString(m_currentStrategy.Title);

                    // An empty guidance key clears the text instead of looking up a resource with
                    // an empty name.
                    if (m_currentStrategy.Guidance.Length != Constants_Common.INT_ZERO)
                    {
                        asp_guidance.Text = resourceManager.GetL10nString(m_currentStrategy.Guidance);
                    }
                    else
                    {
                        asp_guidance.Text = String.Empty;
                    }

                    // Set for operation bar of Help.
                    m_operationBars.HelpId = m_currentStrategy.HelpId;
                }
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// Redering activities handler of Page.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // Base pre-render runs first, then each strategy's OnPreRender with its active
                // flag. Page-specific changes such as the recovery guidance or extra breadcrumb
                // items are therefore applied after OnLoadComplete set the defaults.
                base.OnPreRender(e);

                foreach (IStopAppWizardStrategy s in m_strategies)
                {
                    if (s != null)
                    {
                        s.OnPreRender(this, (s == m_currentStrategy));
                    }
                }

                // If a no privilege error occurs the title and the path of the menu corresponds to
                // aren't necessary on the error page
                if (m_isNoPrivilegeError)
                {
                    PageMaster master = (PageMaster)this.Page.Master;
                    // Cleared after the strategy calls, so it also removes any breadcrumb items
                    // they added.
                    master.ClearTopicPath();
                }
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region method
        /// <summary>
        /// Change the strategy of wizard.
        /// </summary>
        /// <param name="i_strategy"></param>
        private void changeStrategy(IStopAppWizardStrategy i_strategy)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // The old buttons are cleared before the new strategy adds its own, so buttons of
                // the previous page never remain beside the new ones. i_strategy must not be null,
                // because ViewIndex is read from it at once.
                m_currentStrategy = i_strategy;

                asp_mlvWizardPages.ActiveViewIndex = m_currentStrategy.ViewIndex;

                m_operationBars.ClearButtons();
                m_currentStrategy.InitializeOperationBar(this);
            }
            catch (Exception e)
            {
                // Errors are traced and rethrown, so the calling handler's catch block shows the
                // error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Redirect to error display page.
        /// </summary>
        /// <param name="i_message">Message</param>
        /// <param name="i_display">Screen name</param>
        /// <param name="i_isWriteSystemLog">Whether System Log writing can be done or not</param>
        /// <param name="i_ex">Exception</param>
        private void RedirectErrorPage(string i_message, string i_display, bool i_isWriteSystemLog,
                                       Exception i_ex)
        {
            // When the master page does not implement IErrorPage, nothing is shown or logged, but
            // the flag below is still set, so the rest of the page work is skipped all the same.
            IErrorPage errorPage = this.Master as IErrorPage;
            if (errorPage != null)
            {
                // System Log writing
                if (i_isWriteSystemLog && (i_ex != null))
                {
                    // The system log is written only when the caller asks for it and passes an
                    // exception. The paused-plugin, license and privilege cases pass false and
                    // null and skip this entry.
                    errorPage.AddSystemLogSystemError(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex);
                }

                // If a no privilege error occurs, write to System Log
                if (m_isNoPrivilegeError)
                {
                    errorPage.AddSystemLogNoPrivilege(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                }

                //Show the error page
                errorPage.DisplayErrorPage(i_message, i_display);
            }

            // Set last and in every case. OnInit's later checks, Page_Load, OnLoadComplete and
            // RaisePostBackEvent all test it and do nothing more once an error page has been
            // chosen.
            m_isErrorPageDisplayed = true;
        }

        /// <summary>
        /// Raise post back event
        /// </summary>
        /// <param name="i_sourceControl"></param>
        /// <param name="i_eventArgument"></param>
        protected override void RaisePostBackEvent(
            IPostBackEventHandler i_sourceControl,
            string i_eventArgument)
        {
            // Drops the posted event when an error page was already chosen in this request, so a
            // button click cannot move the wizard on behind the error page.
            if (m_isErrorPageDisplayed)
            {
                return;
            }

            base.RaisePostBackEvent(i_sourceControl, i_eventArgument);
        }

        /// <summary>
        /// Redirect an error page.
        /// </summary>
        /// <param name="i_message">Message</param>
        /// <param name="i_isWriteSystemLog">Whether System Log writing can be done or not</param>
        /// <param name="i_ex">Exception</param>
        public void ChangeErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            // Public route for showing the error page with this wizard's localized screen name;
            // the caller decides whether the exception goes to the system log.
            RedirectErrorPage(
                i_message,
                resourceManager.GetL10nString("menu_stop_name"),
                i_isWriteSystemLog,
                i_ex);
        }

        /// <summary>
        /// ページ遷移依頼
        /// </summary>
        /// <param name="changePageID"></param>
        public void ChangePage(DamUiLibrary.Constants.Constants_Common.ChangePageID i_changePageID)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region drill down
        #region Cancel
        /// <summary>
        /// Server handler of each Cancel button except those on the filter add and edit pages,
        /// which use their own cancel handlers.
        /// </summary>
        protected void cancelClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // Goes to the parent menu's top page, built from URL_MENU_TOP followed by the
                // parent menu id. Response.Redirect ends the request with ThreadAbortException,
                // which the next catch absorbs so it is not reported as an error.
                Response.Redirect(this.ResolveUrl(Constants_Common.URL_MENU_TOP + PluginMenuInformation.ParentMenuId.ToString()));
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Redirect occured, so there is no need to exec below. Do nothing.
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        /// <summary>
        /// Same navigation as cancelClicked; it is attached to the ToMenuTop button on the result
        /// page.
        /// </summary>
        private void ToMenuTopClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                Response.Redirect(this.ResolveUrl(Constants_Common.URL_MENU_TOP + PluginMenuInformation.ParentMenuId.ToString()));
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Redirect occured, so there is no need to exec below. Do nothing.
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Event handlers and control settings are attached on every request, because each request
        /// is served by a new page object with fresh controls. The method does not test i_active,
        /// so this setup also runs while another page is showing.
        /// </summary>
        internal void DeviceSelectPageOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // Initialication
                EventHandler _filterEvent = new EventHandler(this.filterEvent);
                DeviceSelectPage.FilterEvent = _filterEvent;

                // Adds four device toolbar entries, makes the group list visible and adds the same
                // four entries to the group toolbar, in the order called.
                DeviceSelectPage.AddDeviceToolBar(2);
                DeviceSelectPage.AddDeviceToolBar(1);
                DeviceSelectPage.AddDeviceToolBar(5);
                DeviceSelectPage.AddDeviceToolBar(3);
                DeviceSelectPage.GroupListVisible = true;
                DeviceSelectPage.AddGroupToolBar(2);
                DeviceSelectPage.AddGroupToolBar(1);
                DeviceSelectPage.AddGroupToolBar(5);
                DeviceSelectPage.AddGroupToolBar(3);
                // Limits how many devices can be added to VALUE_MAX_ADDDEVICECOUNT.
                DeviceSelectPage.AddMaxCount = Constants_Common.VALUE_MAX_ADDDEVICECOUNT;
                // Wraps defaultFilter so the control narrows its device list through DeviceLogic.
                DefaultFilter_ipv6 _defaultFilter = new DefaultFilter_ipv6(defaultFilter);
                DeviceSelectPage.DefFilter = _defaultFilter;

                // Exceptions the control reports through this event go to DevNotifyException and
                // the system-error page.
                DeviceSelectPage.NotifyExceptionEvent += new
                    NotifyException(DevNotifyException);

                // On the first request, builds the task data and stores it in session. In edit or
                // recover mode, the groups and devices that GetDeviceInfoList reads from that task
                // are preselected in the control.
                if (!IsPostBack)
                {
                    TaskData taskInfo = getTaskData();

                    if (TaskMode == Constants_Common.TaskMode.EDIT_TASK || TaskMode == Constants_Common.TaskMode.RECOVER_TASK)
                    {
                        List<EditInfoGroup> editGroupInfo = new List<EditInfoGroup>();
                        List<EditInfoDevice> editDeviceInfo = new List<EditInfoDevice>();
                        StopApplication sa = new StopApplication();
                        // GetDeviceInfoList fills the two lists, passed by ref, from the task
                        // data; they start empty here.
                        sa.GetDeviceInfoList(taskInfo, ref editGroupInfo, ref editDeviceInfo);
                        DeviceSelectPage.SetSelectTarget(editGroupInfo, editDeviceInfo);
                    }
                }
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// In the case of the Browsing state, create a DeviceInfo metadata
        /// In the case of the Editing state, create consist of the information that it has edited and a new metadata
        /// </summary>
        private TaskData getTaskData()
        {
            // Builds the TaskData the wizard works on according to TaskMode, fills in the user and
            // task type, stores it in session under SESSION_TASKDATA and returns it. Later steps
            // read this session copy and extend it.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());

            TaskData taskData = new TaskData();
            TaskLogic taskLogic = new TaskLogic();

            if (TaskMode == Constants_Common.TaskMode.EDIT_TASK)
            {
                TaskMode = Constants_Common.TaskMode.EDIT_TASK;

                // The task id comes from the request context, with INT_ZERO passed as the fallback
                // value, not from the id given to EditRegisteredTask.
                int taskId = HttpContextKey.GetInt(System.Web.HttpContext.Current, "task id to edit/recover", Constants_Common.INT_ZERO);

                taskData = taskLogic.GetTaskDataFromDB(taskId);
                // A task loaded without TaskInfo gets an empty StopTask so the fields below can be
                // set. A TaskInfo of any other task type raises an exception, which the caller
                // turns into the system-error page.
                if (taskData.TaskInfo == null)
                {
                    taskData.TaskInfo = new StopTask();
                }
                else if (!(taskData.TaskInfo is StopTask))
                {
                    throw new Exception("Get taskdata from db is error");
                }

                Framework.Task.RegisteredTask.Bll.RegisteredTask getRegisteredTask = new Framework.Task.RegisteredTask.Bll.RegisteredTask();
                // Name and comment come from the registered-task record rather than from the
                // loaded task data. The id is then written back onto TaskInfo.
                Framework.Task.RegisteredTask.Model.RegisteredTaskInfo registeredTaskInfo = getRegisteredTask.Get(taskId);

                taskData.TaskName = registeredTaskInfo.TaskName;
                taskData.TaskComment = registeredTaskInfo.Comment;
                taskData.State = DamUiLibrary.Data.ListForm.TaskData.TASK_STATE.EDIT;
                taskData.TaskInfo.TaskID = taskId;

                asp_pnlEditTask.Visible = true;
                // Shows the edit banner. The task name is HTML-encoded before it is joined to the
                // localized title, because Label text is written to the page as is.
                this.asp_lblEditTaskTitle.Text = resourceManager.GetL10nString("TaskWizard_Edit_Title") + DamUIUtility.HtmlEncode(taskData.TaskName);
            }
            else if (TaskMode == Constants_Common.TaskMode.RECOVER_TASK)
            {
                TaskMode = Constants_Common.TaskMode.RECOVER_TASK;

                int taskId = HttpContextKey.GetInt(System.Web.HttpContext.Current, "task id to edit/recover", Constants_Common.INT_ZERO);

                DamUiLibrary.Data.UILogic.TaskLogLogic logLogic = new TaskLogLogic();
                // Recovery rebuilds the task from the executed-task log for that id, with the same
                // null and type checks as the edit branch.
                taskData.TaskInfo = logLogic.GetRecoveryTask(taskId);
                if (taskData.TaskInfo == null)
                {
                    taskData.TaskInfo = new StopTask();
                }
                else if (!(taskData.TaskInfo is StopTask))
                {
                    throw new Exception("Get taskdata from db is error");
                }


                Framework.Task.ExecutedTask.Bll.ExecutedTask getExecutedTask = new Framework.Task.ExecutedTask.Bll.ExecutedTask();
                Framework.Task.ExecutedTask.Model.ExecutedTaskInfo executedTaskInfo = getExecutedTask.Get(taskId);

                taskData.TaskName = executedTaskInfo.TaskName;
                taskData.TaskComment = executedTaskInfo.Comment;
                // Name and comment come from the executed-task record, and the state is marked
                // RECOVER.
                taskData.State = DamUiLibrary.Data.ListForm.TaskData.TASK_STATE.RECOVER;

                asp_pnlEditTask.Visible = true;
                this.asp_lblEditTaskTitle.Text = resourceManager.GetL10nString("TaskWizard_Recover_Title") + DamUIUtility.HtmlEncode(taskData.TaskName);
            }
            else
            {
                // Any other mode, including None, starts a new, empty stop task.
                taskData.State = TaskData.TASK_STATE.NEW;
                StopTask task = new StopTask();
                taskData.TaskInfo = task;
            }

            // These two fields are set after every branch, so the stored task always carries the
            // login user and the stop-application type.
            taskData.TaskInfo.UserID = UserID;
            taskData.TaskInfo.Type = TaskType.StopApp;


            // DeviceAuthPageNextClicked, AppSelectPageOnLoad, the settings and confirm handlers
            // and PageFiveOnPreRender read this session copy later.
            SessionAccesser.SetData(Constants_Common.SESSION_TASKDATA, taskData, this.Page);


            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            return taskData;
        }

        /// <summary>
        /// Handler for the device selection control's NotifyExceptionEvent; it shows the
        /// system-error page and writes the exception to the system log.
        /// </summary>
        public void DevNotifyException(Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            RedirectErrorPage(
                PredefinedErrorMessage.SystemError.ErrorMessage,
                resourceManager.GetL10nString("menu_stop_name"),
                true,
                ex);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
        }

        #region DeviceSelectList
        /// <summary>
        /// Called by the device selection control through FilterEvent.
        /// </summary>
        protected void filterEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // The list is reloaded before the switch, so the filter list page shows the
                // current filters.
                PageFilterList.LoadFilterList();
                changeStrategy(m_pageFilterListStrategy);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Default filter delegate for the device selection control.
        /// </summary>
        protected void defaultFilter(
           ref List<Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.DBAccesser.Model.DeviceInfo_IPv6> io_list)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                DeviceLogic deviceLogic = new DeviceLogic();
                // Replaces the caller's list with the one DeviceLogic returns, which is why the
                // parameter is passed by ref. If the call throws, the list stays as it was and the
                // error page is shown.
                io_list = deviceLogic.DeviceSelectDefaultFilter(io_list);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        /// <summary>
        /// Buttons for the device selection page: Next with a client-side check and Cancel with a
        /// client script.
        /// </summary>
        internal void DeviceSelectPageInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // Builds an error dialog script from the ConfirmMsg_NoSelectDevice text and embeds
                // it, through the JS_DEVICE_SELECT_CALL format string, in the Next button's client
                // script.
                string message = DialogHelper.MakeConfirmScript(DialogHelper.Icon.ERROR,
                resourceManager.GetL10nString("ConfirmMsg_NoSelectDevice"),
                 DialogHelper.Button.OK);

                m_operationBars.AddButton(PredefinedButtonName.Next, DeviceSelectPageNextClicked,
                    string.Format(
                    Constants_Common.JS_DEVICE_SELECT_CALL,
                    message)
                    );

                string appName = resourceManager.GetL10nString("menu_stop_name");
                // Cancel gets the client script from GetCancelScript with this menu's name; its
                // server handler cancelClicked returns to the parent menu.
                m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked,
                            DamUIUtility.GetCancelScript(appName));
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Saves the selection and moves to the authentication page.
        /// </summary>
        private void DeviceSelectPageNextClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                List<SelectDeviceData_ipv6> devList = new List<SelectDeviceData_ipv6>();
                List<SelectGroupData> groupList = new List<SelectGroupData>();
                // GetSelectInfo fills the two lists, passed by ref, with the current selection.
                DeviceSelectPage.GetSelectInfo(ref groupList, ref devList);

                // Stored under the page's session prefix; TaskSettingPageNextClicked counts these
                // lists and TaskConfirmPageRegisterClicked hands them to SetTaskData.
                SessionAccesser.SetData(m_sessionkey + Constants_StopApplicationWizard.SESSION_SELECTDEVICELIST, devList, this.Page);
                SessionAccesser.SetData(m_sessionkey + Constants_StopApplicationWizard.SESSION_SELECTDEVICEGROUPLIST, groupList, this.Page);

                DeviceLogic deviceLogic = new DeviceLogic();
                DeviceTargetType deviceType = DeviceTargetType.All;
                // Builds the authentication table for the selected devices and groups with
                // DeviceTargetType.All for the login user, and hands it to the authentication
                // control.
                Hashtable devAuthList = deviceLogic.GetDeviceAuthList(this.UserID, devList, groupList, deviceType);
                DamAuthDevice.SelectedDeviceList = devAuthList;

                // Removing the first-time flag lets DeviceSelectPageOnPreRender set it again the
                // next time the device selection page renders.
                SessionAccesser.RemoveData(Constants_Common.session_FirstTime, this.Page);

                this.changeStrategy(m_pageDeviceAuthStrategy);
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// Device selection page
        /// </summary>
        private IStopAppWizardStrategy DeviceSelectPageStrategy
        {
            get { return m_deviceSelectPageStrategy; }
        }
        /// <summary>
        /// Rendering activities handler for the Device Selection Page
        /// </summary>
        /// <param name="i_active"></param>
        public void DeviceSelectPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                if (i_active)
                {
                    // Recovery mode replaces the guidance that OnLoadComplete set, since
                    // pre-render runs after load complete.
                    if (TaskMode == Constants_Common.TaskMode.RECOVER_TASK)
                    {
                        this.asp_guidance.Text = resourceManager.GetL10nString("DeviceSelect_StopAppGuidance_Recovery");
                    }


                    // Sets the flag only when it is absent; DeviceSelectPageNextClicked removes it
                    // again.
                    if (SessionAccesser.GetData(Constants_Common.session_FirstTime, this.Page) == null)
                    {
                        SessionAccesser.SetData(Constants_Common.session_FirstTime, true, this.Page);
                    }
                }
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }

        internal void PageDeviceAuthOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
        }

        internal void PageDeviceAuthInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // Back and Next go to this page's own handlers; Cancel uses the shared
                // cancelClicked.
                m_operationBars.AddButton(PredefinedButtonName.Back, DeviceAuthPageBackClicked);
                m_operationBars.AddButton(PredefinedButtonName.Next, DeviceAuthPageNextClicked);
                string appName = resourceManager.GetL10nString("menu_stop_name");
                m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked,
                            DamUIUtility.GetCancelScript(appName));
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }

        private void DeviceAuthPageBackClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // Saves the entries on the authentication control and clears the batch-setting
                // errors before stepping back, so returning to this page does not show old errors.
                DamAuthDevice.SaveData();
                DamAuthDevice.ClearBatchSettingError();
                changeStrategy(m_deviceSelectPageStrategy);
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }

        private void DeviceAuthPageNextClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                DamAuthDevice.SaveData();
                // The wizard moves on only when the password check passes. On failure it stays on
                // this page, and the task data in session is left unchanged.
                if (DamAuthDevice.CheckGridViewPassword())
                {
                    DamAuthDevice.ClearBatchSettingError();

                    TaskData taskData = new TaskData();
                    // Reuses the TaskData in session when present; otherwise a new TaskData is
                    // filled and stored.
                    Object taskDataSession = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, this.Page);
                    if (taskDataSession != null && taskDataSession is TaskData)
                    {
                        taskData = (TaskData)taskDataSession;
                    }

                    // Attaches the authentication data and writes the task back to session before
                    // the switch.
                    taskData.DeviceAuthInfoList = DamAuthDevice.GetDeviceAuthInfoList();
                    SessionAccesser.SetData(Constants_Common.SESSION_TASKDATA, taskData, this.Page);
                    changeStrategy(m_appSelectPageStrategy);
                }
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// Device auth page
        /// </summary>
        private IStopAppWizardStrategy PageDeviceAuthStrategy
        {
            get { return m_pageDeviceAuthStrategy; }
        }
        /// <summary>
        /// Rendering activities handler for the Device auth page
        /// </summary>
        /// <param name="i_active"></param>
        public void PageDeviceAuthOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
        }
        /// <summary>
        /// Load handler for the Application Selection Page
        /// </summary>
        /// <param name="i_active"></param>
        internal void AppSelectPageOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // Sets up the application list control on the first request only.
                if (!IsPostBack)
                {
                    List<Constants_ApplicationListCtrl.dt_AppColumn> visibleColumnList = new List<Constants_ApplicationListCtrl.dt_AppColumn>();
                    visibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.AppName);
                    visibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.iScan_Ver);
                    visibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.Version);
                    visibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.Vendor);
                    visibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.Comment);

                    AppSelectPage.VisibleColumnList = visibleColumnList;
                    AppSelectPage.DisplayButton = Constants_ApplicationListCtrl.DisplayButtonType.BUTTON_4;
                    AppSelectPage.AppListType = AppListType.StopApp;

                    //In this setting, get AppID from TaskData. TaskData is null at First.
                    TaskData taskData = new TaskData();
                    Object taskDataSession = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, this.Page);
                    if (taskDataSession != null && taskDataSession is TaskData)
                    {
                        taskData = (TaskData)taskDataSession;
                    }


                    StopApplication sa = new StopApplication();
                    // Gets the applications for the task data; an empty result leaves the list
                    // without a preselection.
                    List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> appInfo = sa.GetAppliList(taskData);
                    if (appInfo.Count != Constants_Common.INT_ZERO)
                    {
                        AppSelectPage.SetSelectApplication(appInfo, Constants_ApplicationListCtrl.DisplayButtonType.BUTTON_4);
                    }
                }
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// Definition of the operation bar for the Application Selection Page
        /// </summary>
        internal void AppSelectPageInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                m_operationBars.AddButton(PredefinedButtonName.Back, AppSelectPageBackClicked);
                m_operationBars.AddButton(PredefinedButtonName.Next, AppSelectPageNextClicked);
                string appName = resourceManager.GetL10nString("menu_stop_name");
                m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked,
                            DamUIUtility.GetCancelScript(appName));
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// Validates the selected applications and either moves on or shows an error on the same
        /// page.
        /// </summary>
        protected void AppSelectPageNextClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> AppList
                    = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application>();

                AppList = AppSelectPage.OnNextButton();

                // Accepts between 1 and MAX_APPLICATION_SELECT applications. With nothing
                // selected, Count is 0 and the no-selection message shows. One more than the
                // maximum shows the over-limit message. In both error cases the wizard stays on
                // this page.
                if (AppList.Count > 0 && AppList.Count <= Constants_Common.MAX_APPLICATION_SELECT)
                {
                    AppSelectPage.VisibleErrorPanel(false);

                    // The accepted list is stored for TaskSettingPageNextClicked, which counts it,
                    // and for the register step, which passes it to SetTaskData.
                    SessionAccesser.SetData(m_sessionkey + Constants_StopApplicationWizard.SESSION_SELECTAPPLICATIONLIST, AppList, this.Page);

                    changeStrategy(m_taskSettingPageStrategy);
                }
                else if (AppList.Count == 0)
                {
                    List<string> ErrorMsgs = new List<string>();
                    ErrorMsgs.Add(resourceManager.GetL10nString("TaskWizard_NoSelectedApp_Error"));
                    AppSelectPage.DispErrorMessage(ErrorMsgs);
                }
                else
                {
                    List<string> ErrorMsgs = new List<string>();
                    ErrorMsgs.Add(resourceManager.GetL10nString("TaskWizard_SelectedApp_OverLimit"));
                    AppSelectPage.DispErrorMessage(ErrorMsgs);
                }
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        private void AppSelectPageBackClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // Keeps the current selection on the control before stepping back.
                AppSelectPage.SaveSelectItem();
                changeStrategy(m_pageDeviceAuthStrategy);
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// Application selection page
        /// </summary>
        private IStopAppWizardStrategy AppSelectPageStrategy
        {
            get { return m_appSelectPageStrategy; }
        }
        /// <summary>
        /// Rendering activities handler for the Application Selection Page
        /// </summary>
        /// <param name="i_active"></param>
        public void AppSelectPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                if (!this.Page.IsPostBack)
                {
                    // The grid title for all applications is set only on the first request.
                    AppSelectPage.SetGridViewTitle(AppType.AllApplication);
                }
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// Load handler for the Schedule setting Page
        /// </summary>
        /// <param name="i_active"></param>
        internal void TaskSettingPageOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            // Delegates loading to the schedule control and passes on whether its page is the
            // active one.
            TaskSettingPage.OnLoadScheduleSet(i_active);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
        }
        internal void TaskSettingPageInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                m_operationBars.AddButton(PredefinedButtonName.Back, TaskSettingPageBackClicked);
                m_operationBars.AddButton(PredefinedButtonName.Next, TaskSettingPageNextClicked);
                string appName = resourceManager.GetL10nString("menu_stop_name");
                m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked,
                            DamUIUtility.GetCancelScript(appName));
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        private void TaskSettingPageNextClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                TaskData taskData = new TaskData();
                Object taskDataSession = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, this.Page);
                if (taskDataSession != null && taskDataSession is TaskData)
                {
                    taskData = (TaskData)taskDataSession;
                }

                // From_PageMove updates taskData by ref and returns true on a value error; only
                // false moves on to the confirm page.
                bool valueError = TaskSettingPage.From_PageMove(ref taskData);
                if (!valueError)
                {
                    // Each count starts at 0 and stays 0 when its session list is missing or of
                    // another type.
                    int appCount = 0;
                    int deviceCount = 0;
                    int groupCount = 0;

                    List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> appList = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application>();

                    Object appSession = SessionAccesser.GetData(m_sessionkey + Constants_StopApplicationWizard.SESSION_SELECTAPPLICATIONLIST, this.Page);
                    if (appSession != null && appSession is List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application>)
                    {
                        appList = (List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application>)appSession;

                        appCount = appList.Count;
                    }

                    List<SelectDeviceData_ipv6> deviceList = new List<SelectDeviceData_ipv6>();
                    Object deviceSession = SessionAccesser.GetData(m_sessionkey + Constants_StopApplicationWizard.SESSION_SELECTDEVICELIST, this.Page);
                    if (deviceSession != null && deviceSession is List<SelectDeviceData_ipv6>)
                    {
                        deviceList = (List<SelectDeviceData_ipv6>)deviceSession;

                        deviceCount = deviceList.Count;
                    }

                    List<SelectGroupData> groupList = new List<SelectGroupData>();
                    Object groupSession = SessionAccesser.GetData(m_sessionkey + Constants_StopApplicationWizard.SESSION_SELECTDEVICEGROUPLIST, this.Page);
                    if (groupSession != null && groupSession is List<SelectGroupData>)
                    {
                        groupList = (List<SelectGroupData>)groupSession;

                        groupCount = groupList.Count;
                    }

                    StopApplication sa = new StopApplication();
                    // The three counts go into the display items on taskData, which is saved to
                    // session and then shown by the confirm control.
                    sa.SetDispItem(ref taskData, appCount, deviceCount, groupCount);


                    SessionAccesser.SetData(Constants_Common.SESSION_TASKDATA, taskData, this.Page);


                    // The prepared task is given to the confirm control before the switch, so the
                    // confirm page renders it in this same request.
                    TaskConfirmPage.SetDisplayItem(taskData);

                    changeStrategy(m_taskConfirmPageStrategy);
                }
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        private void TaskSettingPageBackClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                changeStrategy(m_appSelectPageStrategy);
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// Schedule setting page
        /// </summary>
        private IStopAppWizardStrategy TaskSettingPageStrategy
        {
            get { return m_taskSettingPageStrategy; }
        }

        /// <summary>
        /// Rendering activities handler for the Schedule Setting Page
        /// </summary>
        /// <param name="i_active"></param>
        public void TaskSettingPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());

            try
            {
                if (i_active)
                {
                    // The schedule script is registered only while the schedule page is active.
                    TaskSettingPage.SetScript();
                }
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                   SrvcTrace.TraceLevel.LEVEL_ERROR,
                   SrvcTrace.ErrorString(e));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        internal void TaskConfirmPageOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
        }

        internal void TaskConfirmPageInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                m_operationBars.AddButton(PredefinedButtonName.Back, TaskConfirmPageBackClicked);
                m_operationBars.AddButton(PredefinedButtonName.Register, TaskConfirmPageRegisterClicked);
                string appName = resourceManager.GetL10nString("menu_stop_name");
                m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked,
                            DamUIUtility.GetCancelScript(appName));
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        private void TaskConfirmPageRegisterClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // The as cast gives null when session holds no TaskData; SetTaskData receives it
                // by ref and can replace it.
                TaskData taskData = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, this.Page) as TaskData;
                List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> appList
                    = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application>();

                Object appSession = SessionAccesser.GetData(m_sessionkey + Constants_StopApplicationWizard.SESSION_SELECTAPPLICATIONLIST, this.Page);
                if (appSession != null && appSession is List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application>)
                {
                    appList = (List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application>)appSession;
                }

                List<SelectDeviceData_ipv6> deviceList = new List<SelectDeviceData_ipv6>();
                Object deviceSession = SessionAccesser.GetData(m_sessionkey + Constants_StopApplicationWizard.SESSION_SELECTDEVICELIST, this.Page);
                if (deviceSession != null && deviceSession is List<SelectDeviceData_ipv6>)
                {
                    deviceList = (List<SelectDeviceData_ipv6>)deviceSession;
                }

                List<SelectGroupData> groupList = new List<SelectGroupData>();
                Object groupSession = SessionAccesser.GetData(m_sessionkey + Constants_StopApplicationWizard.SESSION_SELECTDEVICEGROUPLIST, this.Page);
                if (groupSession != null && groupSession is List<SelectGroupData>)
                {
                    groupList = (List<SelectGroupData>)groupSession;
                }

                StopApplication sa = new StopApplication();
                // Merges the stored devices, groups and applications into the task, then gives it
                // to the confirm control's From_PageMove, which reports a value error as true.
                sa.SetTaskData(ref taskData, deviceList, groupList, appList);
                bool valueError = TaskConfirmPage.From_PageMove(taskData);
                if (!valueError)
                {
                    // On success the guidance area is hidden and the result page is shown.
                    this.asp_guidance.Visible = false;
                    changeStrategy(m_pageFiveStrategy);
                }
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        private void TaskConfirmPageBackClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                TaskConfirmPage.VisibleErrorPanel(false);

                TaskData taskData = new TaskData();
                Object taskDataSession = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, this.Page);
                if (taskDataSession != null && taskDataSession is TaskData)
                {
                    taskData = (TaskData)taskDataSession;
                }

                // Edit, copy and recover tasks get the edit banner back, because
                // TaskConfirmPageOnPreRender hides it while the confirm page is active.
                if (taskData.State == DamUiLibrary.Data.ListForm.TaskData.TASK_STATE.EDIT
                    || taskData.State == DamUiLibrary.Data.ListForm.TaskData.TASK_STATE.COPY
                    || taskData.State == DamUiLibrary.Data.ListForm.TaskData.TASK_STATE.RECOVER)
                {
                    this.asp_pnlEditTask.Visible = true;
                }

                changeStrategy(m_taskSettingPageStrategy);
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// Task confirm list page strategy.
        /// </summary>
        private IStopAppWizardStrategy TaskConfirmPageStrategy
        {
            get { return m_taskConfirmPageStrategy; }
        }

        /// <summary>
        /// Rendering activities handler for the Task Register Operation Confirmation
        /// </summary>
        /// <param name="i_active"></param>
        public void TaskConfirmPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());

            try
            {
                if (i_active)
                {
                    // Hides the edit banner on the confirm page; TaskConfirmPageBackClicked shows
                    // it again when stepping back.
                    this.asp_pnlEditTask.Visible = false;
                }
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(e));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        internal void PageFiveOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
        }

        internal void PageFiveInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // The result page has no Back or Cancel buttons. One button redirects to the
                // wizard again, one opens the registered-task list and one returns to the menu
                // top; the top bar is then cleared.
                m_operationBars.AddButton(resourceManager.GetL10nString("RegistTask_asp_btnReTry"),
                    PageFiveContinueClicked);

                m_operationBars.AddButton(resourceManager.GetL10nString("RegistTask_asp_btnConfirm"),
                    PageFiveConfirmClicked);
                m_operationBars.AddButton(PredefinedButtonName.ToMenuTop, ToMenuTopClicked);

                // topBar表示アイテム
                asp_topOperationBar.Clear();
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        private void PageFiveContinueClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // Redirecting, rather than switching strategy, gives a fresh request with empty
                // view state. TaskMode starts as None, Page_Load takes its first-request path and
                // new task data is built.
                Response.Redirect(Constants_Common.ASPX_STOP_WIZARD);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Redirect occured, so there is no need to exec below. Do nothing.
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        private void PageFiveConfirmClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // Opens the registered task list; the ThreadAbortException from the redirect is
                // absorbed as in the other redirect handlers.
                Response.Redirect(Constants_Common.ASPX_REGISTERED_TASK);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Redirect occured, so there is no need to exec below. Do nothing.
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// Page5
        /// </summary>
        private IStopAppWizardStrategy PageFiveStrategy
        {
            get { return m_pageFiveStrategy; }
        }
        /// <summary>
        /// Rendering activities handler for the Page 5
        /// </summary>
        /// <param name="i_active"></param>
        public void PageFiveOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                if (i_active)
                {
                    PageMaster master = (PageMaster)this.Page.Master;
                    // Clears the breadcrumb and fills the result label with the HTML-encoded task
                    // name from session. When session holds no TaskData, the label keeps its
                    // previous text.
                    master.ClearTopicPath();

                    Object taskDataSession = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, this.Page);
                    if (taskDataSession != null && taskDataSession is TaskData)
                    {
                        this.asp_lblRegisterResult.Text = String.Format(resourceManager.GetL10nString("RegistTask_asp_lblResult"),
                            DamUIUtility.HtmlEncode(((TaskData)taskDataSession).TaskName));
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }

        internal void PageFilterListOnLoad(bool i_active)
        {
            // Attaches the list's detail click to filterDetailEvent on every request, whether or
            // not the list is showing.
            FilterDetailClick fillterList = new FilterDetailClick(filterDetailEvent);
            PageFilterList.DetailEvent = fillterList;
        }

        protected void filterDetailEvent(long i_selectFilterID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                PageFilterDetail.LoadDetailFilter(i_selectFilterID);

                // The detail control is loaded first, so the chosen page has its data.
                // MYFILTER_ADD_ID opens the add page; any other id opens the edit page for that
                // filter.
                if (i_selectFilterID == Constants_Common.MYFILTER_ADD_ID)
                {
                    changeStrategy(m_pageAddFilterStrategy);
                }
                else
                {
                    changeStrategy(m_pageEditFilterStrategy);
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        internal void PageFilterListInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // The filter list page offers only a button that returns to device selection.
                m_operationBars.AddButton(resourceManager.GetL10nString("TaskWizard_FilterList_BackList"), PageFilterListBackClicked);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }

        private void PageFilterListBackClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // Returns to device selection; this handler does not reload the selection control.
                changeStrategy(m_deviceSelectPageStrategy);
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Filter list.
        /// </summary>
        private IStopAppWizardStrategy PageFilterListStrategy
        {
            get { return m_pageFilterListStrategy; }
        }

        public void PageFilterListOnPreRender(bool i_active)
        {
            if (i_active)
            {
                PageMaster master = (PageMaster)this.Page.Master;
                // Appends the filter list title to the breadcrumb built in Page_Load and makes it
                // the page title.
                master.AddTopicPath(string.Empty, resourceManager.GetL10nString("FilterList_Title"));
                master.Title = master.TopicPathLastItemName;
            }
        }

        internal void PageAddFilterOnLoad(bool i_active)
        {
        }

        internal void PageAddFilterInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // Add saves through the detail control; Cancel reloads the filter list and returns
                // to it without calling EntryFilterSetting.
                m_operationBars.AddButton(PredefinedButtonName.Add, PageAddFilterAddClicked);
                m_operationBars.AddButton(PredefinedButtonName.Cancel, PageAddFilterCancelClicked);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        private void PageAddFilterCancelClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                PageFilterList.LoadFilterList();

                changeStrategy(m_pageFilterListStrategy);
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        private void PageAddFilterAddClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // Only a true result reloads the filter list and returns to it; false keeps the
                // add page showing.
                if (PageFilterDetail.EntryFilterSetting())
                {
                    PageFilterList.LoadFilterList();

                    changeStrategy(m_pageFilterListStrategy);
                }
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// Filter detail.
        /// </summary>
        private IStopAppWizardStrategy PageAddFilterStrategy
        {
            get { return m_pageAddFilterStrategy; }
        }

        public void PageAddFilterOnPreRender(bool i_active)
        {
            if (i_active)
            {
                PageMaster master = (PageMaster)this.Page.Master;
                // Adds the list title and then the detail title, so the breadcrumb shows both
                // levels and the page title becomes the detail title.
                master.AddTopicPath(string.Empty, resourceManager.GetL10nString("FilterList_Title"));
                master.AddTopicPath(string.Empty, resourceManager.GetL10nString("FilterDetail_Title"));
                master.Title = master.TopicPathLastItemName;
            }
        }

        internal void PageEditFilterOnLoad(bool i_active)
        {
        }

        internal void PageEditFilterInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // Update saves through the same EntryFilterSetting call as Add.
                m_operationBars.AddButton(PredefinedButtonName.Update, PageEditFilterUpdateClicked);
                m_operationBars.AddButton(PredefinedButtonName.Cancel, PageEditFilterCancelClicked);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }

        private void PageEditFilterCancelClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                PageFilterList.LoadFilterList();

                changeStrategy(m_pageFilterListStrategy);
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        private void PageEditFilterUpdateClicked(object i_sender, EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                // As on the add page, only a true result from EntryFilterSetting returns to the
                // reloaded list.
                if (PageFilterDetail.EntryFilterSetting())
                {
                    PageFilterList.LoadFilterList();

                    changeStrategy(m_pageFilterListStrategy);
                }
            }
            catch (SrvcDataBaseException DBOcx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_ERROR, SrvcTrace.SrvcErrorString(DBOcx));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    DBOcx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// Filter edit.
        /// </summary>
        private IStopAppWizardStrategy PageEditFilterStrategy
        {
            get { return m_pageEditFilterStrategy; }
        }


        public void PageEditFilterOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_IN, SrvcTrace.TraceInString());
            try
            {
                if (i_active)
                {
                    PageMaster master = (PageMaster)this.Page.Master;
                    // Same breadcrumb pattern as the add page, with the edit title last.
                    master.AddTopicPath(string.Empty, resourceManager.GetL10nString("FilterList_Title"));
                    master.AddTopicPath(string.Empty, resourceManager.GetL10nString("FilterEdit_Title"));
                    master.Title = master.TopicPathLastItemName;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.LEVEL_ERROR,
                    SrvcTrace.ErrorString(ex));

                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    resourceManager.GetL10nString("menu_stop_name"),
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LEVEL_API_OUT, SrvcTrace.TraceOutString());
            }
        }
        #endregion
    }
}
