/*
 * Code-behind for a multi-step ASP.NET wizard that builds a "delete setting data" task for
 * selected devices and registers it. The page keeps one current strategy from a fixed array;
 * changeStrategy switches the MultiView and rebuilds the operation bar buttons from it. On
 * postback, LoadViewState restores the current strategy from a saved array position before events
 * run. Page_Load and OnPreRender call every strategy with an active flag, and OnLoadComplete sets
 * the title, step, guidance and help. The device, group, target and application choices pass
 * between steps through session keys. The task itself lives in session under SESSION_TASKDATA,
 * built by getTaskData on the first request. Any caught error goes through RedirectErrorPage,
 * whose flag stops further processing.
 */
using System;
using System.Collections.Generic;           // Included for using List.
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Backup;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TaskSettingPages;

using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll;

using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.DBAccesser.Model;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.Constants;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuSettingDistributeAndDelete
{
    using Common = Selnevel.ManagementConsole.Plugin.Common;
    using Constants = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
    using Data = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data;
    using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
    using Resource = Selnevel.ManagementConsole.WebPage.Resource;
    using Utility = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;

    /// <summary>
    ///     The class DamDeleteSettingDataWizard code-behind file for DamDeleteSettingDataWizard.aspx.
    /// That class implements an activity of delete setting data wizard.
    /// </summary>
    public class DamDeleteSettingDataWizard : System.Web.UI.Page, IRequiresSessionState, Utility.IPageChange, Framework.Plugin.Model.IMenuWithTask
    {
        #region Fields

        /// <summary>
        /// Strategies whose Step is between 1 and this value show "Step of 5" in the top bar. Any
        /// other step, such as 0, shows 1 of 1. Example: TaskSetting has Step 4, so TotalSteps
        /// becomes 5 and CurrentStep becomes 4.
        /// </summary>
        private const int TOTAL_STEPS = 5;

        // -----------------------------
        // UI Controls
        // -----------------------------
        protected Framework.UI.PluginUiControl.OperationBar.TopOperationBar asp_topOperationBar;
        /// <summary>
        /// OnLoadComplete fills this from the current strategy's Guidance key.
        /// DeviceSelectPageOnPreRender may replace the text, and TaskResultPageOnPreRender hides
        /// the control.
        /// </summary>
        protected Framework.UI.PluginUiControl.Guidance.Guidance asp_guidance;
        protected System.Web.UI.WebControls.Image asp_imgEditTask;
        protected System.Web.UI.WebControls.Label asp_lblEditTaskTitle;

        /// <summary>
        /// getTaskData shows this panel, with an edit or recover title, when an existing task is
        /// loaded. TaskConfirmPageOnPreRender hides it while the confirm view is active, and
        /// TaskConfirmPageBackClicked shows it again.
        /// </summary>
        protected System.Web.UI.WebControls.Panel asp_pnlEditTask;
        protected DeviceSelect_ipv6 DeviceSelectPage;
        protected System.Web.UI.WebControls.View asp_viewDeviceSelectPage;
        protected DamAllAuthDeviceCtrl AuthDevicePage;
        protected System.Web.UI.WebControls.View asp_viewDeviceAuthPage;
        protected DamBackupRetrieveTargetSelectCtrl DeleteTargetSelectPage;
        protected System.Web.UI.WebControls.View asp_viewDeleteTargetSelectPage;
        protected DamTaskSettingPage TaskSettingPage;
        protected System.Web.UI.WebControls.View asp_viewTaskSettingPage;
        protected DamTaskConfirmPage TaskConfirmPage;
        protected System.Web.UI.WebControls.View asp_viewTaskConfirmPage;
        /// <summary>
        /// Set by TaskResultPageOnPreRender to a localized message containing the HTML-encoded task
        /// name.
        /// </summary>
        protected System.Web.UI.WebControls.Label asp_lblRegisterResult;
        protected System.Web.UI.WebControls.View asp_viewTaskResultPage;
        protected DeviceSelectListFilter_ipv6 PageFilterList;
        protected System.Web.UI.WebControls.View asp_viewFilterListPage;
        protected DeviceSelectFilterDetail_ipv6 PageFilterDetail;
        protected System.Web.UI.WebControls.View asp_viewFilterDetailPage;
        /// <summary>
        /// Exactly one view is active at a time. changeStrategy sets ActiveViewIndex from the
        /// current strategy's ViewIndex.
        /// </summary>
        protected System.Web.UI.WebControls.MultiView asp_mlvWizardPages;
        protected Framework.UI.PluginUiControl.OperationBar.BottomOperationBar asp_bottomOperationBar;

        // -----------------------------
        // Fields
        // -----------------------------
        private static Selnevel.ManagementConsole.L10nAssist.ResourceManagerAdapter m_resourceManager = new Selnevel.ManagementConsole.L10nAssist.ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");
        // Operation bar collection.
        private Framework.UI.PluginUiControl.OperationBar.OperationBarCollection m_operationBars;
        // Current strategy.
        private IDelSettingDataWizardStrategy m_currentStrategy;
        // Strategy for DeviceSelect page.
        private static readonly IDelSettingDataWizardStrategy m_deviceSelectPageStrategy = DelSettingDataWizardStrategy.DeviceSelectPage;
        // Strategy for DeviceAuth page.
        private static readonly IDelSettingDataWizardStrategy m_deviceAuthPageStrategy = DelSettingDataWizardStrategy.DeviceAuthPage;
        // Strategy for Delete Target Select page.
        private static readonly IDelSettingDataWizardStrategy m_deleteTargetSelectPageStrategy = DelSettingDataWizardStrategy.DeleteTargetSelectPage;
        // Strategy for Task Setting page.
        private static readonly IDelSettingDataWizardStrategy m_taskSettingPageStrategy = DelSettingDataWizardStrategy.TaskSettingPage;
        // Strategy for Task Confirm page.
        private static readonly IDelSettingDataWizardStrategy m_taskConfirmPageStrategy = DelSettingDataWizardStrategy.TaskConfirmPage;
        // Strategy for Task Result page.
        private static readonly IDelSettingDataWizardStrategy m_taskResultPageStrategy = DelSettingDataWizardStrategy.TaskResultPage;
        // pageStrategy for PageFilterList.
        private static readonly IDelSettingDataWizardStrategy m_pageFilterListStrategy = DelSettingDataWizardStrategy.PageFilterList;
        // pageStrategy for AddFilter.
        private static readonly IDelSettingDataWizardStrategy m_pageAddFilterStrategy = DelSettingDataWizardStrategy.PageAddFilter;
        // pageStrategy for EditFilter.
        private static readonly IDelSettingDataWizardStrategy m_pageEditFilterStrategy = DelSettingDataWizardStrategy.PageEditFilter;

        /// <summary>
        /// The position of each entry is the number stored in view state, and it also sets the
        /// order of the OnLoad and OnPreRender calls. DeviceSelect must come before
        /// DeleteTargetSelect: on the first request, DeviceSelectPageOnLoad stores the session task
        /// that DeleteTargetSelectPageOnLoad then reads. Example: with the confirm view current,
        /// SaveViewState stores 4. The edit-filter strategy sits at position 8 even though its
        /// ViewIndex is 7.
        /// </summary>
        private IDelSettingDataWizardStrategy[] m_strategies = new IDelSettingDataWizardStrategy[]
            {
                m_deviceSelectPageStrategy,
                m_deviceAuthPageStrategy,
                m_deleteTargetSelectPageStrategy,
                m_taskSettingPageStrategy,
                m_taskConfirmPageStrategy,
                m_taskResultPageStrategy,
                m_pageFilterListStrategy,
                m_pageAddFilterStrategy,
                m_pageEditFilterStrategy    
            };
        // Whether the page is displayed now as error page or not.
        private bool m_isErrorPageDisplayed = false;                    // False if not displayed.

        // plugin property
        private static readonly List<string> m_menuPath = new List<string>(new string[] 
        { Constants.Constants_Common.PINFO_MENUCATEGORY, Constants.Constants_Common.PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT,
            Constants.Constants_Common.PINFO_MENUFOLDER_SETTINGDATAEDITTASK, Constants.Constants_Common.PINFO_MENU_DELETESETTING});

        // Plugin menu information.
        private static volatile Framework.Plugin.Model.MenuInformation m_menuInfo = null;         // null if not retrieved.
        // A sync object to protect m_pluginMenuInfo.
        private static object m_syncPluginMenuInfo = new object();

        /// <summary>
        /// This prefixes every wizard-specific session key, so the device, group, delete-target and
        /// application selections are stored under keys distinct from the shared task data key.
        /// </summary>
        private String m_sessionkey = Constants.Constants_DeleteSettingDataWizard.PAGE_SESSION_KEY;

        /// <summary>
        /// Set only in OnInit, when the user's privilege is below the menu's minimum.
        /// RedirectErrorPage then also writes a no-privilege system log, and OnPreRender clears the
        /// topic path. As an instance field, it starts false on every request.
        /// </summary>
        private bool m_isNoPrivilegeError = false;                      // False if there isn't no privilege error. 

        #endregion Fields

        #region Properties

        //<summary>
        //acquire the profile of the current user
        //</summary>
        protected DefaultProfile Profile
        {
            // A direct cast, so a profile of any other type raises InvalidCastException here.
            get { return (DefaultProfile)(Context.Profile); }
        }

        //<summary>
        //acquire the application instance of the current request
        //</summary>
        protected HttpApplication ApplicationInstance
        {
            get { return (this.Context.ApplicationInstance); }
        }

        //<summary>
        //manage l10n resources
        //</summary>
        protected static IL10nResourceManager resourceManager
        {
            get
            {
                // One adapter is shared by every instance of this page. All localized strings in
                // this class go through it, using the keys passed to GetL10nString.
                return m_resourceManager;
            }
        }
        //<summary>
        //Get user id from a session.
        //</summary>     
        public long UserID
        {
            get
            {
                // Read from the HttpContext under "user id" each time it is accessed, with 0 as
                // the fallback. The value feeds the privilege check, the device auth list, and the
                // owner written into the task.
                return (long)Resource.HttpContextKey.GetLong(System.Web.HttpContext.Current, "user id", 0);
            }
        }

        /// <summary>
        /// Get plugin menu information.
        /// </summary>
        /// <returns>
        ///     A plugin menu information.
        /// </returns>
        private static Framework.Plugin.Model.MenuInformation PluginMenuInformation
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the value is cached.
                // volatile ensures threads see the fully assigned reference.
                if (m_menuInfo == null)
                {
                    lock (m_syncPluginMenuInfo)
                    {
                        // Tested again inside the lock, so only the first thread to enter performs
                        // the lookup. Threads that waited then reuse its result.
                        if (m_menuInfo == null)
                        {
                            Framework.Plugin.Bll.PluginMenu bllMenu = new Framework.Plugin.Bll.PluginMenu();
                            Framework.Plugin.Model.MenuInformation menuInfo = bllMenu.GetMenuInformation(m_menuPath);
                            // A missing menu raises an exception instead of caching null. The
                            // getter therefore returns a non-null value or throws, and a failed
                            // lookup is tried again on the next access.
                            if (menuInfo == null)
                            {
                                throw new Common.Srvc.SrvcNullReferenceException();
                            }
                            // Published only after a successful, non-null lookup.
                            m_menuInfo = menuInfo;
                        }
                    }
                }
                return m_menuInfo;
            }
        }

        //<summary>
        //Obtain or installation session task editing or task recovery mode is set with the variable information.
        //
        //task editing or task recovery mode is set with the variable information. It is "EditMode" at the time of the task correction, become "RecoverMode" at the task restoration.
        //</summary>
        private Constants.Constants_Common.TaskMode TaskMode
        {
            get
            {
                Constants.Constants_Common.TaskMode mode = default(Constants.Constants_Common.TaskMode);
                // Stored in ViewState, so the mode lasts across postbacks of this page but is lost
                // when the page is reached by a redirect. The is test also rejects null. When
                // nothing has been stored, the enum's default value is returned.
                if (this.ViewState[Constants.Constants_DeleteSettingDataWizard.VIEWSTATE_TASKMODE] != null &&
                    this.ViewState[Constants.Constants_DeleteSettingDataWizard.VIEWSTATE_TASKMODE] is Constants.Constants_Common.TaskMode)
                {
                    mode = (Constants.Constants_Common.TaskMode)this.ViewState[Constants.Constants_DeleteSettingDataWizard.VIEWSTATE_TASKMODE];
                }

                return mode;
            }
            set
            {
                // Set by EditRegisteredTask and RecoverExecutedTask; read by getTaskData and by
                // the OnLoad and OnPreRender handlers of the first views.
                this.ViewState[Constants.Constants_DeleteSettingDataWizard.VIEWSTATE_TASKMODE] = value;
            }
        }

        #endregion Properties

        #region Methods

        //------------------------------------
        // Methods comes from IMenuWithTask
        //------------------------------------

        public void CreateNewTask()
        {
            // Writes only the trace lines and the "NewTask" UI trace; the page state is left
            // unchanged.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.UI, "NewTask");

            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Moves to the registered task detail page on the server. With preserveForm set to false,
        /// that page does not receive this request's form and query string collections.
        /// </summary>
        public void DisplayTaskDetails(int i_registeredTaskId)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.UI, "DamRegisteredTaskDetail");
                // Server.Transfer ends the current response by raising ThreadAbortException. The
                // empty catch below keeps that from being reported as an error, and the runtime
                // raises it again at the end of the catch.
                Page.Server.Transfer(this.ResolveUrl(Constants.Constants_Common.ASPX_REGISTERED_TASK_DETAIL), false);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // No process.
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                // SrvcDataBaseException is caught before the general handler so it is traced with
                // SrvcErrorString. Both paths show the system error page and request a system log
                // entry.
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        ///      Displaying an execution task detail.
        /// </summary>
        /// <param name="i_executedTaskId">
        ///      ID of an execution task.
        /// </param>
        public void DisplayTaskExecutionDetails(int i_executedTaskId)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // Same pattern as DisplayTaskDetails, but the target is the executed task detail
                // page.
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.UI, "DamExecutedTaskDetail");
                // redirect to the DamExecutedTaskDetail.
                Page.Server.Transfer(this.ResolveUrl(Constants.Constants_Common.ASPX_EXECUTED_TASK_DETAIL), false);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // No process.
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        ///     Edit a registered task.
        /// </summary>
        /// <param name="i_registeredTaskId">
        ///     ID of a registered task.
        /// </param>
        public void EditRegisteredTask(int i_registeredTaskId)
        {
            // Only the mode is recorded here. getTaskData later loads the task using the id read
            // from the "task id to edit/recover" context key.
            TaskMode = Constants.Constants_Common.TaskMode.EditMode;
        }

        /// <summary>
        ///     Recover an execution task.
        /// </summary>
        /// <param name="i_executedTaskId">
        ///     ID of an execution task.
        /// </param>
        public void RecoverExecutedTask(int i_executedTaskId)
        {
            // Recover mode makes getTaskData load the task from the task log and mark it
            // TASKRECOVER. It also switches the device select guidance to the recovery text.
            TaskMode = Constants.Constants_Common.TaskMode.RecoverMode;
        }


        #region Life Cycle Methods

        //<summary>
        //Initializes a panel with menu configuration information. 
        //</summary>
        //<param name="e">The EventArgs that contains the Web form event data.</param>
        //<remarks>It is called before during start page in preparation for use.</remarks>
        protected override void OnInit(EventArgs e)
        {
            // Tracing is started for this page type before any trace line of the request is
            // written.
            Common.Srvc.SrvcTrace.TraceStart(typeof(DamDeleteSettingDataWizard), Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                //Executes a menu request the command.
                WebPage.Library.MenuRequestDispatcher.DispatchMenuRequest(System.Web.HttpContext.Current, this);

                //acquires the plug-in information and interrupts in the error screen in nonactive.
                Framework.Plugin.Bll.Plugin bllPlugin = new Framework.Plugin.Bll.Plugin();
                // Plugin information is read on every request, so a plugin paused by an
                // administrator stops the wizard on the next request.
                Framework.Plugin.Model.PluginInformation pluginInfo = bllPlugin.GetPluginInformation(Constants.Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);

                // This first check runs without testing the error flag. The flag it sets makes the
                // license and privilege checks below skip themselves.
                if (!pluginInfo.Active)
                {
                    RedirectErrorPage(Resource.PredefinedErrorMessage.PluginPaused.ErrorMessage, resourceManager.GetL10nString("plugin_name"), false, null);
                }

                // Verifies whether there is a license or not.
                Utility.Licensee licensee = new Utility.Licensee();
                // The license is checked only if no error page has been shown yet, so at most one
                // error message is produced.
                if (!m_isErrorPageDisplayed && !licensee.VerifyLicense())
                {
                    RedirectErrorPage(Resource.PredefinedErrorMessage.NoLicenseError.ErrorMessage, resourceManager.GetL10nString("plugin_name"), false, null);
                }

                // plugin authentication
                if (!m_isErrorPageDisplayed && PluginMenuInformation != null)
                {
                    // The user's privilege is looked up for this menu id using the session user
                    // id.
                    Framework.AccessPrivilege.AccessPrivilege myAccessPrivilege = new Framework.AccessPrivilege.AccessPrivilege();
                    Framework.Access.Model.AccessInformation.Privilege userPrivilege =
                        myAccessPrivilege.GetPrivilege(UserID, PluginMenuInformation.PluginMenuId);
                    // The comparison uses the order of the Privilege enum, so anything ranked
                    // below the menu's minimum is refused.
                    if (userPrivilege < PluginMenuInformation.MinimumPrivilege)
                    {
                        // The flag is set before RedirectErrorPage runs, so that call also writes
                        // the no-privilege system log.
                        m_isNoPrivilegeError = true;

                        RedirectErrorPage(Resource.PredefinedErrorMessage.NoPrivilegeError.ErrorMessage, resourceManager.GetL10nString("plugin_name"), false, null);
                    }
                }

                // Adds the top and bottom operation bars to the operation bar collection. 
                m_operationBars = new Framework.UI.PluginUiControl.OperationBar.OperationBarCollection();
                // The collection is built even after an error page has been shown. It must exist
                // before LoadViewState, because changeStrategy clears and fills it. Top and bottom
                // bars receive the same buttons.
                m_operationBars.Add(asp_topOperationBar);
                m_operationBars.Add(asp_bottomOperationBar);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // No process.
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        ///      Saves all page-view state which including strategy index.
        /// </summary>
        /// <returns>
        ///     An object that contains the page-view state information.
        /// </returns>
        protected override object SaveViewState()
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // Obtains a current strategy index.
                int i = 0;
                // Layout of the saved state: slot 0 holds the current strategy's array position as
                // a boxed int, or null when no strategy is current; slot 1 holds the base page
                // state.
                object[] objects = new object[2];
                // The counter advances only for non-null entries, while LoadViewState indexes the
                // array directly. The two agree as long as the array holds no null.
                foreach (IDelSettingDataWizardStrategy el in m_strategies)
                {
                    if (el != null)
                    {
                        if (el == m_currentStrategy)
                        {
                            // Matching is by reference. Example: with the confirm strategy
                            // current, the loop reaches it at i = 4 and stores 4.
                            objects[0] = i;
                        }
                        ++i;
                    }
                }
                // Base state is saved after the index so both are restored together from the same
                // array.
                objects[1] = base.SaveViewState();
                return objects;
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }

            // Reached only after a caught exception, so in that case no strategy index and no base
            // state are carried to the next postback.
            return null;
        }

        //<summary>
        //Restore all the saved page-view state of the page. 
        //</summary>
        //<param name="savedState">An System.Object that represents the page-view state to restore.</param>
        protected override void LoadViewState(object savedState)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // Runs on postback before Page_Load and before postback events are raised.
                // Restoring the strategy here sets the active view and re-adds the current view's
                // buttons and their handlers, so the clicked button's event can reach its handler.
                int idx = 0;
                object[] objects = (object[])savedState;
                if (savedState != null)
                {
                    // A slot holding null or a non-int leaves the current strategy unchanged.
                    if (objects[0] is int)
                    {
                        idx = (int)objects[0];
                        // Range check against the array length. Example: a stored 9 with nine
                        // entries is ignored, while 8 restores the edit-filter strategy.
                        if (0 <= idx && idx < m_strategies.Length)
                        {
                            changeStrategy(m_strategies[idx]);
                        }
                    }
                    // The base state is restored from slot 1 whether or not a strategy was found.
                    base.LoadViewState(objects[1]);
                }
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        //<summary>
        //Constructs a main frame. 
        //</summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // Once an error page has been shown in OnInit, every wizard step is skipped for
                // this request.
                if (!m_isErrorPageDisplayed &&
                    PluginMenuInformation != null)
                {
                    // The master receives the active menu and a topic path built from the menu id.
                    // The title is taken from the last topic item, and the filter views extend
                    // that path later in OnPreRender.
                    WebPage.PageMaster master = (WebPage.PageMaster)this.Page.Master;
                    master.ActiveMenuId = PluginMenuInformation.PluginMenuId;
                    master.CreateTopicPath(PluginMenuInformation.PluginMenuId);
                    master.Title = master.TopicPathLastItemName;
                    // First request only: postbacks instead restore the current strategy in
                    // LoadViewState.
                    if (!IsPostBack)
                    {
                        Utility.SessionAccesser.SetData(Constants.Constants_Common.session_FuncName, "Delete Setting Data", this.Page);
                        // A fresh visit always starts at the device select view, regardless of
                        // TaskMode.
                        changeStrategy(DeviceSelectPageStrategy);
                    }

                    // Every strategy's OnLoad runs on each request in array order, with the active
                    // flag true only for the current one. On the first request, this runs
                    // DeviceSelectPageOnLoad, which stores the session task, before
                    // DeleteTargetSelectPageOnLoad reads it.
                    foreach (IDelSettingDataWizardStrategy el in m_strategies)
                    {
                        if (el != null)
                        {
                            el.OnLoad(this, (el == m_currentStrategy));
                        }
                    }
                }
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        //<summary>
        //after loading of a panel called
        //</summary>
        //<param name="e">The EventArgs that contains the Web form event data.</param>
        protected override void OnLoadComplete(EventArgs e)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                //  if error page is displayed, All processing are failed.
                if (!m_isErrorPageDisplayed &&
                     PluginMenuInformation != null)
                {
                    // Runs after postback events, so it sees a strategy changed by Next or Back.
                    // Example: the result view has Step 0, which fails the 1 to 5 range, so the
                    // top bar shows 1 of 1.
                    if (m_currentStrategy.Step >= 1 && m_currentStrategy.Step <= TOTAL_STEPS)
                    {
                        asp_topOperationBar.TotalSteps = TOTAL_STEPS;
                        asp_topOperationBar.CurrentStep = m_currentStrategy.Step;
                    }
                    else
                    {
                        asp_topOperationBar.TotalSteps = 1;
                        asp_topOperationBar.CurrentStep = 1;
                    }
                    // The strategy's Title is a resource key, localized here for the top bar.
                    asp_topOperationBar.Title = resourceManager.GetL10nString(m_currentStrategy.Title);

                    // An empty key, used by the result view, clears the guidance text instead of
                    // looking up an empty key.
                    if (m_currentStrategy.Guidance.Length != Constants.Constants_Common.INT_ZERO)
                    {
                        asp_guidance.Text = resourceManager.GetL10nString(m_currentStrategy.Guidance);
                    }
                    else
                    {
                        asp_guidance.Text = String.Empty;
                    }
                    // This can be null for the result view; the value is assigned as is.
                    m_operationBars.HelpId = m_currentStrategy.HelpId;
                }
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        //<summary>
        //event handling of the PreRender event
        //</summary>
        //<param name="e">An EventArgs that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // Runs after OnLoadComplete, so the handlers called below can override the
                // guidance and topic path set earlier in the request.
                base.OnPreRender(e);

                foreach (IDelSettingDataWizardStrategy el in m_strategies)
                {
                    if (el != null)
                    {
                        // Each strategy's pre-render runs in array order, and only the active one
                        // changes the display.
                        el.OnPreRender(this, (el == m_currentStrategy));
                    }
                }

                // Clears the topic path if authentication failed.
                if (m_isNoPrivilegeError)
                {
                    // On a privilege error, the topic path built in Page_Load is removed so the
                    // error page shows no menu position.
                    WebPage.PageMaster master = (WebPage.PageMaster)this.Page.Master;
                    master.ClearTopicPath();
                }
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        #endregion Life Cycle Methods


        /// <summary>
        /// Changes the current strategy.
        /// </summary>
        /// <param name="i_strategy">
        ///     An new current strategy.
        /// </param>
        private void changeStrategy(IDelSettingDataWizardStrategy i_strategy)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // Order matters. The strategy is stored first, then its view is activated, then
                // the old buttons are removed before the new strategy adds its own. Skipping the
                // clear would leave the previous view's buttons on the bars.
                m_currentStrategy = i_strategy;
                asp_mlvWizardPages.ActiveViewIndex = m_currentStrategy.ViewIndex;
                //  Makes m_currentStrategy initialize the operation bar information.
                m_operationBars.ClearButtons();
                // Any exception from building the buttons is traced and rethrown to the caller's
                // handler, which shows the error page.
                m_currentStrategy.InitializeOperationBar(this);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        //<summary>
        //jump to error screen
        //</summary>
        //<param name="i_message">Add system log : error message</param>
        //<param name="i_display">error description display</param>
        //<param name="i_isWriteSystemLog">System Log:To record or It doesn't record</param>
        //<param name="i_ex">System Log:An error message to include</param>
        private void RedirectErrorPage(string i_message, string i_display, bool i_isWriteSystemLog, Exception i_ex)
        {
            // The master shows the error only if it implements IErrorPage. The flag below is set
            // in every case, which stops later lifecycle steps and postback events.
            WebPage.Library.IErrorPage errorPage = Master as WebPage.Library.IErrorPage;
            if (errorPage != null)
            {
                // If program error has occurred and an error message need to be written in to syslog...
                if (i_isWriteSystemLog && i_ex != null)
                {
                    // A system log entry is written only when the caller asks for one and passes
                    // an exception. The "paused", "no license" and "no privilege" calls pass false
                    // and null.
                    errorPage.AddSystemLogSystemError(Constants.Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex);
                }

                // If authentication failed and is displaying an error page...
                if (m_isNoPrivilegeError)
                {
                    // Written on every call once the privilege flag is set, in addition to any
                    // exception log.
                    errorPage.AddSystemLogNoPrivilege(Constants.Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                }

                //  Errorpage display.
                errorPage.DisplayErrorPage(i_message, i_display);
            }

            //  Flag setting.
            m_isErrorPageDisplayed = true;
        }

        /// <summary>
        /// Raised when a postback event occurs in the page.
        /// </summary>
        /// <param name="i_sourceControl">The Control that initiates the postback.</param>
        /// <param name="i_eventArgument">The argument passed to the control in the postback event.</param>
        protected override void RaisePostBackEvent(IPostBackEventHandler i_sourceControl, string i_eventArgument)
        {
            // Once an error page is shown, button and other postback events are dropped, so no
            // handler acts on a request that already failed.
            if (m_isErrorPageDisplayed)
            {
                return;
            }

            base.RaisePostBackEvent(i_sourceControl, i_eventArgument);
        }

        #region IPageChange Members

        /// <summary>
        /// Moves to the error page.
        /// </summary>
        /// <param name="i_message">
        ///     A displayed messsage.
        /// </param>
        /// <param name="i_isWriteSystemLog">
        ///     True if writes a system log; otherwise false.
        /// </param>
        /// <param name="i_ex">
        ///     A system log's exception error.
        /// </param>
        public void ChangeErrorPage(string i_message, bool i_isWriteSystemLog, System.Exception i_ex)
        {
            // The caption is always the delete-setting menu name, whichever child control reports
            // the error.
            RedirectErrorPage(i_message, resourceManager.GetL10nString("menu_del_setting_name"), i_isWriteSystemLog, i_ex);
        }

        public void ChangePage(Constants.Constants_Common.ChangePageID i_changePageID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        /// <summary>
        /// Click the cancel button.
        /// </summary>
        /// <param name="i_sender">
        ///     The object which raised the event.
        /// </param>
        /// <param name="i_evet">
        ///     An EventArgs that contains the event data.
        /// </param>
        protected void cancelClicked(object i_sender, System.EventArgs i_evet)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // return to a menu top
                Response.Redirect(this.ResolveUrl(Constants.Constants_Common.URL_MENU_TOP + PluginMenuInformation.ParentMenuId.ToString()));
            }
            catch (System.Threading.ThreadAbortException)
            {
                // No process.
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        //<summary>
        //"Menu top"Near the button event handling.
        //</summary>
        private void ToMenuTopClicked(object i_sender, System.EventArgs i_evet)
        {
            // Used by the result view's ToMenuTop button; it goes to the same place as
            // cancelClicked.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // return to a menu top
                Response.Redirect(this.ResolveUrl(Constants.Constants_Common.URL_MENU_TOP + PluginMenuInformation.ParentMenuId.ToString()));
            }
            catch (System.Threading.ThreadAbortException)
            {
                // No process.
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }


        #region Methods for each page

        #region DeviceSelect Page
        //----------------------
        //  Device select Page.
        //----------------------
        #region DeviceSelect page control's event handler

        internal void DeviceSelectPageOnLoad(bool i_active)
        {
            // Runs on every request whether or not the view is active. The filter delegates,
            // toolbars, add limit and exception handler are set again each time because they do
            // not survive a postback.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                //  Operation description of Filter button
                EventHandler eventFilter = new EventHandler(filterEvent);
                // The control's filter button then calls filterEvent, which opens the filter list
                // view.
                DeviceSelectPage.FilterEvent = eventFilter;

                // The toolbar entries are added in the order of the codes passed; the group list
                // below repeats the same sequence.
                DeviceSelectPage.AddDeviceToolBar(1);
                DeviceSelectPage.AddDeviceToolBar(2);
                DeviceSelectPage.AddDeviceToolBar(5);
                DeviceSelectPage.AddDeviceToolBar(3);

                DeviceSelectPage.GroupListVisible = true;
                DeviceSelectPage.AddGroupToolBar(1);
                DeviceSelectPage.AddGroupToolBar(2);
                DeviceSelectPage.AddGroupToolBar(5);
                DeviceSelectPage.AddGroupToolBar(3);

                // Limits how many devices the control lets the user add, using a shared constant.
                DeviceSelectPage.AddMaxCount = Constants.Constants_Common.VALUE_MAX_ADDDEVICECOUNT;

                //  Process of the default filter.
                DefaultFilter_ipv6 eventDefFilter = new DefaultFilter_ipv6(defaultFilter);
                // The control calls defaultFilter through this delegate to narrow its device list.
                DeviceSelectPage.DefFilter = eventDefFilter;

                // Errors raised inside the device select control are reported through
                // DevNotifyException, which shows the system error page.
                DeviceSelectPage.NotifyExceptionEvent += DevNotifyException;

                // First request only. getTaskData runs in every mode, including a new task, so
                // later steps always find a task in session.
                if (!IsPostBack)
                {
                    // When it is a session task restoration or the session task correction, it figures out the device information shift on the selection by a queue table for every device.
                    Data.ListForm.TaskData task = getTaskData();
                    // Only an edited or recovered task brings earlier device and group choices. A
                    // new task starts with nothing selected.
                    if (TaskMode.Equals(Constants.Constants_Common.TaskMode.EditMode) ||
                        TaskMode.Equals(Constants.Constants_Common.TaskMode.RecoverMode))
                    {
                        List<EditInfoGroup> groupLinkList = new List<EditInfoGroup>();
                        List<EditInfoDevice> deviceLinkList = new List<EditInfoDevice>();
                        // Fills both lists from the task by ref. The control then marks those
                        // groups and devices as selected.
                        Data.Instance.DeleteSettingData cmDeleteSettingData = new Data.Instance.DeleteSettingData();
                        // Obtains a selected device info from task.
                        cmDeleteSettingData.GetDeviceInfoList(task, ref groupLinkList, ref deviceLinkList);
                        DeviceSelectPage.SetSelectTarget(groupLinkList, deviceLinkList);
                    }
                }
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        ///     Obtains a session task data form some session.
        ///     Obtains a task data from a session.
        /// </summary>
        /// <returns>
        ///     The session task data.
        /// </returns>
        private Data.ListForm.TaskData getTaskData()
        {
            // Builds the wizard's task according to TaskMode and stores it in session. Edit mode
            // loads a registered task from the database, recover mode loads one from the task log,
            // and any other mode starts an empty new task.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            
            // Starting objects for every mode; each branch below replaces TaskInfo or fills in the
            // task.
            Data.ListForm.TaskData task = new Data.ListForm.TaskData();
            Data.UILogic.TaskLogic cmTask = new Data.UILogic.TaskLogic();

            if (TaskMode.Equals(Constants.Constants_Common.TaskMode.EditMode))
            {
                TaskMode = Constants.Constants_Common.TaskMode.EditMode;
                // The data corrected from a session is acquired.
                int intTaskID = Resource.HttpContextKey.GetInt(
                    System.Web.HttpContext.Current,
                    "task id to edit/recover",
                    Constants.Constants_Common.INT_ZERO);
                // The id comes from the "task id to edit/recover" context key and is INT_ZERO when
                // absent.
                task = cmTask.GetTaskDataFromDB(intTaskID);
                // A task without stored details is given an empty DeleteSettingDataTask so the code below can
                // set its id, user and type.
                if (task.TaskInfo == null)
                {
                    task.TaskInfo = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.DeleteSettingDataTask();
                }
                else
                {
                    // Only delete setting data tasks can be edited here. A task of another kind stops the
                    // wizard through the generic error handler.
                    if (!(task.TaskInfo is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.DeleteSettingDataTask))
                    {
                        throw new Exception("Get taskdata from db is error");
                    }
                }
                // Obtains a task name from management table.
                Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll.RegisteredTask registeredTask
                    = new Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll.RegisteredTask();
                // The name and comment come from the registered task record, not from the stored
                // task details.
                Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model.RegisteredTaskInfo info = registeredTask.Get(intTaskID);
                task.TaskName = info.TaskName;
                task.TaskComment = info.Comment;
                // Sets a state for editing a session task.
                task.State = Data.ListForm.TaskData.TASK_STATE.TASKEDIT;
                // The id is written after TaskInfo may have been replaced by an empty DeleteSettingDataTask,
                // so the edited task keeps its original id.
                task.TaskInfo.TaskID = intTaskID;
                asp_pnlEditTask.Visible = true;
                // The name is HTML-encoded before being added to the localized edit title, so
                // characters in it show as text instead of markup.
                asp_lblEditTaskTitle.Text = (resourceManager.GetL10nString("TaskWizard_Edit_Title") + Utility.DamUIUtility.HtmlEncode(task.TaskName));
            }
            else if (TaskMode.Equals(Constants.Constants_Common.TaskMode.RecoverMode))
            {
                TaskMode = Constants.Constants_Common.TaskMode.RecoverMode;
                // Obtains the data recovered from a session.
                int taskId = Resource.HttpContextKey.GetInt(
                    System.Web.HttpContext.Current,
                    "task id to edit/recover",
                    Constants.Constants_Common.INT_ZERO);
                Data.UILogic.TaskLogLogic logic = new Data.UILogic.TaskLogLogic();
                // In recover mode, the task details come from the task log through TaskLogLogic.
                task.TaskInfo = logic.GetRecoveryTask(taskId);
                if (task.TaskInfo == null)
                {
                    task.TaskInfo = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.DeleteSettingDataTask();
                }
                else
                {
                    if (!(task.TaskInfo is Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.DeleteSettingDataTask))
                    {
                        throw new Exception("Get taskdata from db is error");
                    }
                }
                // Obtains a task name from a history table.
                Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll.ExecutedTask executedTask
                    = new Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll.ExecutedTask();
                // Name and comment come from the executed task record with the same id.
                Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model.ExecutedTaskInfo info = executedTask.Get(taskId);
                task.TaskName = info.TaskName;
                task.TaskComment = info.Comment;
                // Sets a state for recovering a session task.
                task.State = Data.ListForm.TaskData.TASK_STATE.TASKRECOVER;
                asp_pnlEditTask.Visible = true;
                // Same display as edit mode, but with the recover title key.
                asp_lblEditTaskTitle.Text = (resourceManager.GetL10nString("TaskWizard_Recover_Title") + Utility.DamUIUtility.HtmlEncode(task.TaskName));
            }
            else
            {
                // A new task starts from an empty DeleteSettingDataTask with the NEW state.
                task.State = Data.ListForm.TaskData.TASK_STATE.NEW;
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.DeleteSettingDataTask bt = new
                    Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.DeleteSettingDataTask();
                task.TaskInfo = bt;
            }
            // Owner and type are overwritten in every mode, so the task is saved as a delete setting data task
            // belonging to the current user.
            task.TaskInfo.UserID = this.UserID;
            task.TaskInfo.Type = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.TaskType.DeleteSetting;
            
            // Records a acquired session task.
            Utility.SessionAccesser.SetData(Constants.Constants_Common.SESSION_TASKDATA, task, this.Page);
            // The same object is both stored and returned. Later steps read it back from
            // SESSION_TASKDATA, and this request continues with it.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());

            return task;
        }

        /// <summary>
        ///     Jump to a error page.
        /// </summary>
        /// <param name="ex">
        ///     The SrvcNotifyException instance which raised the event.
        /// </param>
        public void DevNotifyException(System.Exception ex)
        {
            // Handler for the device select control's NotifyExceptionEvent. Every report is shown
            // as a system error with a system log entry.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
        }

        //---------------------------------
        //  Event handling of filter button
        //---------------------------------
        /// <summary>
        /// Event handling of filter button.
        /// </summary>
        /// <param name="sender">
        ///     The object which raised the event.
        /// </param>
        /// <param name="e">
        ///     An EventArgs that contains the event data.
        /// </param>
        protected void filterEvent(object sender, System.EventArgs e)
        {
            // The list is reloaded from the database before the switch, so the filter list view
            // shows current filters.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // Filter list chosen from a database is reflected.
                PageFilterList.LoadFilterList();

                changeStrategy(PageFilterListStrategy);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        //---------------------------
        //  Processing default filter
        //---------------------------

        /// <summary>
        /// Process of the default filter.
        /// </summary>
        protected void defaultFilter(ref List<DeviceInfo_IPv6> io_list)
        {
            // Called by the device select control through DefFilter. The list passed by ref is
            // replaced with the filtered result.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                Data.UILogic.DeviceLogic deviceLogic = new Data.UILogic.DeviceLogic();
                // On an exception, io_list keeps the list the control passed in, and the error
                // page is shown.
                io_list = deviceLogic.DeviceSelectDefaultFilter_Eagle(io_list);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        #endregion DeviceSelect page control's event handler
        #region Operation bar

        internal void DeviceSelectPageInitializeOperationBar()
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // Builds a Yes/No question dialog script with the "no device selected" message.
                // The string is inserted into the JS_DEVICE_SELECT_CALL format below.
                String deviceSelectScript = Framework.UI.PluginUiControl.DialogHelper.DialogHelper.MakeConfirmScript(
                                     Framework.UI.PluginUiControl.DialogHelper.DialogHelper.Icon.Question,
                                     resourceManager.GetL10nString("ConfirmMsg_NoSelectDevice"),
                                     Framework.UI.PluginUiControl.DialogHelper.DialogHelper.Button.YesNo,
                                     false, null, null);


                // The Next button runs this client script before posting back, and
                // DeviceSelectPageNextClicked handles the postback.
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Next, DeviceSelectPageNextClicked,
                    String.Format(Constants.Constants_Common.JS_DEVICE_SELECT_CALL, deviceSelectScript));

                String pluginName = resourceManager.GetL10nString("menu_del_setting_name");

                // Cancel runs a client script built from the localized menu name before
                // cancelClicked redirects to the menu top.
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Cancel,
                    cancelClicked, Utility.DamUIUtility.GetCancelScript(pluginName));
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        ///     Event handling of Next button event.
        /// </summary>
        /// <param name="i_sender">
        ///     The object which raised the event
        /// </param>
        /// <param name="i_evet">
        ///     An EventArgs that contains the event data.
        /// </param>
        private void DeviceSelectPageNextClicked(object i_sender, System.EventArgs i_evet)
        {
            // Stores the device and group selection and prepares the next two views from it. The
            // auth view gets the authentication list for the selected devices, and the delete
            // target view gets their ids. It then moves to the auth step.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // The selected information on a device is recorded in a session.
                List<SelectDeviceData_ipv6> deviceList = new List<SelectDeviceData_ipv6>();
                List<SelectGroupData> groupList = new List<SelectGroupData>();
                // The control fills both lists by ref.
                DeviceSelectPage.GetSelectInfo(ref groupList, ref deviceList);
                // Stored under the wizard prefix. TaskSettingPageNextClicked and
                // TaskConfirmPageRegisterClicked later read these lists back.
                Utility.SessionAccesser.SetData(m_sessionkey + Constants.Constants_DeleteSettingDataWizard.SESSION_SELECTDEVICELIST, deviceList, this.Page);
                Utility.SessionAccesser.SetData(m_sessionkey + Constants.Constants_DeleteSettingDataWizard.SESSION_SELECTDEVICEGROUPLIST, groupList, this.Page);

                //------------------------------------------------------------------------
                //  Authorization confirmation of a selected device
                //------------------------------------------------------------------------
                // The selected device obtains the device authentication content information how many kinds are held.
                Data.UILogic.DeviceLogic logic = new Data.UILogic.DeviceLogic();
                DataAccess.Model.Filter.DeviceFilter filter = new DataAccess.Model.Filter.DeviceFilter();
                // Uses LamyJ as an absolute value of Filter.
                Definition.DeviceTargetType targetType = Definition.DeviceTargetType.Eagle;

                // The result is keyed by device id written as text, and it holds the
                // authentication entries for the user's selected devices and groups.
                System.Collections.Hashtable deviceAuthInfo = logic.GetDeviceAuthList(this.UserID, deviceList, groupList, targetType);

                // Sets the content of a notice appropriately and save an authorization code.
                AuthDevicePage.SetAuthDeviceList(deviceAuthInfo);

                // From Hashtable "deviceAuthInfo" to "List (of Long) deviceIDList".
                // Saves these deviceid list in a session.
                System.Collections.Generic.List<Int64> deviceIDList = new System.Collections.Generic.List<Int64>();
                // Each key is parsed to Int64, for example "1024" becomes 1024. A non-numeric key
                // raises FormatException, which the general handler turns into the error page.
                // Hashtable order is not defined, so the order of the id list is not either.
                foreach (String strKey in deviceAuthInfo.Keys)
                {
                    deviceIDList.Add(Int64.Parse(strKey));
                }
                // Gives the delete target view the device ids so it can list targets for those
                // devices.
                DeleteTargetSelectPage.SetSelectDevice(deviceIDList);

                // The marked first time as for the authorization authorization display of a page.
                Utility.SessionAccesser.RemoveData(Constants.Constants_Common.session_FirstTime, this.Page);

                // Reached only if every step above succeeded, so the user stays on device select
                // when any of them fails.
                changeStrategy(DeviceAuthPageStrategy);
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Obtains the strategy of DeviceSelect page.
        /// </summary>
        private IDelSettingDataWizardStrategy DeviceSelectPageStrategy
        {
            get
            {
                return m_deviceSelectPageStrategy;
            }
        }

        #endregion Operation bar

        #region Others

        /// <summary>
        /// Runs after OnLoadComplete, so in recover mode the recovery guidance replaces the normal
        /// text set there.
        /// </summary>
        public void DeviceSelectPageOnPreRender(bool i_active)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                if (i_active)
                {
                    // The whole page's guidance contents displays the modification to a guidance for recovery if a task state is recovery.
                    if(TaskMode.Equals(Constants.Constants_Common.TaskMode.RecoverMode))
                    {
                        // Applies only while the device select view is active.
                        asp_guidance.Text = (resourceManager.GetL10nString("DeviceSelect_DeleteSettingGuidance_Recovery"));
                    }
                    // When the session key of information on the just operation of the wizard is in non-existent or the session key is not yet created...
                    if (Utility.SessionAccesser.GetData(Constants.Constants_Common.session_FirstTime, this.Page)==null)
                    {
                        // Marks information that shows the initial display of a page.
                        Utility.SessionAccesser.SetData(Constants.Constants_Common.session_FirstTime, true, this.Page);
                    }
                    
                }
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        #endregion Others
        #endregion DeviceSelect Page

        #region Authentication Page
        //-----------------------------------------
        //  Device authentication Page.
        //-----------------------------------------

        #region DeviceAuth page control's event handler
        internal void PageDeviceAuthOnLoad(bool i_active)
        {
            // Writes only the trace lines; the auth control handles its own loading.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
        }
        #endregion DeviceAuth page control's event handler

        #region Operation bar
        internal void PageDeviceAuthInitializeOperationBar()
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // Back, Next and Cancel are added in this order to both bars.
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Back, DeviceAuthPageBackClicked);
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Next, DeviceAuthPageNextClicked);
                String pluginName = resourceManager.GetL10nString("menu_del_setting_name");
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Cancel,
                                            cancelClicked, Utility.DamUIUtility.GetCancelScript(pluginName));
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Event handling of the Back button.
        /// </summary>
        /// <param name="i_sender">
        ///     The object which raised the event.
        /// </param>
        /// <param name="i_evet">
        ///     An EventArgs that contains the event data.
        /// </param>
        private void DeviceAuthPageBackClicked(object i_sender, System.EventArgs i_evet)
        {
            // The auth entries are saved before leaving and the collective error is removed. The
            // user then returns to the device select view.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                AuthDevicePage.SaveData();
                AuthDevicePage.DeleteCollectiveError();
                changeStrategy(DeviceSelectPageStrategy);
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// Event handling of Next button event.
        /// </summary>
        /// <param name="i_sender">
        ///     The object which raised the event.
        /// </param>
        /// <param name="i_evet">
        ///     An EventArgs that contains the event data.
        /// </param>
        private void DeviceAuthPageNextClicked(object i_sender, System.EventArgs i_evet)
        {
            // Moves to the delete target view only when the auth control accepts the input. The
            // authentication list it returns is stored on the session task.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                List<DataAccess.Model.DeviceAuthentication> list = null;
                //  Data is saved and confirmed automatically.
                bool result = AuthDevicePage.OnNextButton(out list);
                // The control returns false when the user may go on. True keeps the auth view
                // shown with its messages.
                if (!result)
                {
                    //  Delete here by clicking the Next button raise a collective error that you can not have voted.
                    AuthDevicePage.DeleteCollectiveError();

                    // If no session task is present, a new TaskData carrying only this list is
                    // stored in its place.
                    Data.ListForm.TaskData sessTask = new Data.ListForm.TaskData();
                    Object objSessData = Utility.SessionAccesser.GetData(Constants.Constants_Common.SESSION_TASKDATA, this.Page);
                    if (objSessData != null && objSessData is Data.ListForm.TaskData)
                    {
                        sessTask = (Data.ListForm.TaskData)objSessData;
                    }

                    // The list replaces any earlier one on the task, and the task is stored back
                    // under the same session key.
                    sessTask.DeviceAuthInfoList = list;
                    Utility.SessionAccesser.SetData(Constants.Constants_Common.SESSION_TASKDATA, sessTask, this.Page);
                    changeStrategy(DeleteTargetSelectPageStrategy);
                }
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        private IDelSettingDataWizardStrategy DeviceAuthPageStrategy
        {
            get 
            { 
                return m_deviceAuthPageStrategy; 
            }
        }
        #endregion Operation bar

        #region Others

        /// <summary>
        /// Writes only the trace lines.
        /// </summary>
        public void PageDeviceAuthOnPreRender(bool i_active)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
        }
        #endregion Others

        #endregion Authentication Page

        #region DeleteTargetSelection Page
        //-----------------------------------------
        //  Delete Target selection Page.
        //-----------------------------------------

        #region DeleteTargetSelect page control's event handler
        internal void DeleteTargetSelectPageOnLoad(bool i_active)
        {
            // On the first request this runs even though the view is inactive. In edit or recover
            // mode, it pre-selects the delete targets stored in the session task.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // Later postbacks keep the selection in the control itself, so the session task is
                // read only on the first request.
                if (!IsPostBack)
                {
                    // While they are the session task restoration and session‑task correction, the delete target is shifted on the selection to be appropriate.
                    if (TaskMode.Equals(Constants.Constants_Common.TaskMode.EditMode) ||
                        TaskMode.Equals(Constants.Constants_Common.TaskMode.RecoverMode))
                    {
                        // A session‑task delete target is acquired.
                        Data.ListForm.TaskData sessData = new Data.ListForm.TaskData();
                        // The session task was stored by getTaskData earlier in the same OnLoad
                        // pass. A missing or wrong-typed value is replaced by an empty TaskData.
                        Object objSessData = Utility.SessionAccesser.GetData(Constants.Constants_Common.SESSION_TASKDATA, this.Page);
                        if (objSessData != null && objSessData is Data.ListForm.TaskData)
                        {
                            sessData = (Data.ListForm.TaskData)objSessData;
                        }
                        // The delete target information selected from a session task is acquired.
                        Data.Instance.DeleteSettingData cmDeleteSettingData = new Data.Instance.DeleteSettingData();
                        List<DataAccess.Model.Application> lstAppTarget = null;
                        bool blAppSelect = true;
                        // This is a placeholder that GetDeleteTargetInfo overwrites through ref.
                        Definition.BackupType backupTarget = 0;
                        // The three ref values are overwritten with the backup type, the
                        // application list and the "select applications" flag recorded in the
                        // task.
                        cmDeleteSettingData.GetDeleteTargetInfo(sessData, ref backupTarget, ref lstAppTarget, ref blAppSelect);
                        // Those values are handed to the control to mark the earlier choices.
                        DeleteTargetSelectPage.SetRetriveBackupTarget(backupTarget, blAppSelect, lstAppTarget);
                    }

                    // Set on the first request in every mode, so the control lists applications
                    // for deleting setting values.
                    DeleteTargetSelectPage.AppListType = Definition.AppListType.DeleteSettingValue;

                }
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        #endregion DeleteTargetSelect page control's event handler

        #region Operation bar
        internal void DeleteTargetSelectPageInitializeOperationBar()
        {
            // Back, Next and Cancel, as on the auth view.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Back, DeleteTargetSelectPageBackClicked);
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Next, DeleteTargetSelectPageNextClicked);
                String pluginName = resourceManager.GetL10nString("menu_del_setting_name");
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Cancel,
                                            cancelClicked, Utility.DamUIUtility.GetCancelScript(pluginName));
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Event handling of the Next button.
        /// </summary>
        /// <param name="i_sender">
        ///     The object which raised the event.
        /// </param>
        /// <param name="i_evet">
        ///     An EventArgs that contains the event data.
        /// </param>
        protected void DeleteTargetSelectPageNextClicked(object i_sender, System.EventArgs i_evet)
        {
            // Reads the chosen backup type, the application mode and the application list from the
            // control. When they are valid, it stores them in session and goes to task settings.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                List<DataAccess.Model.Application> selectedAppList = null;      // Initialization
                bool blAppSelect = true;                                        // Appselect of task is set.
                Definition.BackupType checkedBackupTargetType = default(Definition.BackupType);
                // The control returns false when the choice is valid, and fills the three out
                // values.
                bool result = DeleteTargetSelectPage.OnNextButton(out checkedBackupTargetType,
                                                    out blAppSelect, out selectedAppList);
                
                if (!result)
                {
                    // When the selected content is normal, the selection content is recorded in a session.
                    DeleteTargetSelectPage.VisibleErrorPanel(false);
                    // These three session values later feed SetDispItem on the task setting step
                    // and SetTaskData on register.
                    Utility.SessionAccesser.SetData(m_sessionkey + Constants.Constants_DeleteSettingDataWizard.SESSION_BACKUPTARGET, checkedBackupTargetType, this.Page);
                    Utility.SessionAccesser.SetData(m_sessionkey + Constants.Constants_DeleteSettingDataWizard.SESSION_APPSELECTTARGET, blAppSelect, this.Page);
                    Utility.SessionAccesser.SetData(m_sessionkey + Constants.Constants_DeleteSettingDataWizard.SESSION_SELECTAPPLICATIONLIST, selectedAppList, this.Page);
                    // The error panel is hidden first, so a returning user does not see an old
                    // message.
                    changeStrategy(TaskSettingPageStrategy);
                }
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// Event handling of the Back button.
        /// </summary>
        /// <param name="i_sender">
        ///     The object which raised the event.
        /// </param>
        /// <param name="i_evet">
        ///     An EventArgs that contains the event data.
        /// </param>
        private void DeleteTargetSelectPageBackClicked(object i_sender, System.EventArgs i_evet)
        {
            // The current selection is saved before going back, so it is kept on return.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                DeleteTargetSelectPage.SaveSelectItem();
                changeStrategy(DeviceAuthPageStrategy);
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        private IDelSettingDataWizardStrategy DeleteTargetSelectPageStrategy
        {
            get
            {
                return m_deleteTargetSelectPageStrategy;
            }
        }

        #endregion Operation bar

        #region Others
        /// <summary>
        /// Writes only the trace lines.
        /// </summary>
        public void DeleteTargetSelectPageOnPreRender(bool i_active)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
        }
        #endregion Others

        #endregion DeleteTargetSelection Page

        #region Task Edit Page
        //-----------------------------------------
        //  Task establishment Page.
        //-----------------------------------------
        #region TaskSetting page control's event handler

        internal void TaskSettingPageOnLoad(bool i_active)
        {
            // The active flag goes to the schedule control, which handles the inactive case
            // itself.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            TaskSettingPage.OnLoadScheduleSetCycle(i_active);
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
       }
        #endregion TaskSetting page control's event handler

        #region Operation bar
        /// <summary>
        /// Back, Next and Cancel for the task setting view.
        /// </summary>
        internal void TaskSettingPageInitializeOperationBar()
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Back, TaskSettingPageBackClicked);
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Next, TaskSettingPageNextClicked);
                String pluginName = resourceManager.GetL10nString("menu_del_setting_name");
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Cancel,
                                            cancelClicked, Utility.DamUIUtility.GetCancelScript(pluginName));
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        //-----------------------------------
        //  Event handling of the Next button
        //-----------------------------------
        /// <summary>
        /// Event handling of the Next button.
        /// </summary>
        /// <param name="i_sender">
        ///     The object which raised the event.
        /// </param>
        /// <param name="i_evet">
        ///     An EventArgs that contains the event data.
        /// </param>
        private void TaskSettingPageNextClicked(object i_sender, System.EventArgs i_evet)
        {
            // Copies the schedule and name into the session task. It then fills the task's display
            // items from the session selections, stores the task, passes it to the confirm view
            // and moves there.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // If no session task is present, a new TaskData is filled instead.
                Data.ListForm.TaskData taskData = new Data.ListForm.TaskData();
                // Obtains a task from a session.
                Object objSessionTaskData = Utility.SessionAccesser.GetData(Constants.Constants_Common.SESSION_TASKDATA, this.Page);
                if (objSessionTaskData != null && objSessionTaskData is Data.ListForm.TaskData)
                {
                    taskData = (Data.ListForm.TaskData)objSessionTaskData;
                }

                // Obtains a task content and sets it to the page from a task setting control.
                bool ret = TaskSettingPage.From_PageMove(ref taskData);
                // From_PageMove returns false when the input is valid. True keeps the task setting
                // view shown.
                if (!ret)
                {
                    // Used when no backup type was stored: both Configuration and Preference flags
                    // are combined.
                    Definition.BackupType checkedBackupTargetType = Definition.BackupType.Configuration | Definition.BackupType.Preference;
                    Object objRetrieveBackupType = Utility.SessionAccesser.GetData(m_sessionkey + Constants.Constants_DeleteSettingDataWizard.SESSION_BACKUPTARGET, this.Page);
                    if (objRetrieveBackupType != null && objRetrieveBackupType is Definition.BackupType)
                    {
                        checkedBackupTargetType = (Definition.BackupType)objRetrieveBackupType;
                    }
                    // Defaults to true when no application mode was stored.
                    bool blAppSelect = true;
                    Object objAppSelect = Utility.SessionAccesser.GetData(m_sessionkey + Constants.Constants_DeleteSettingDataWizard.SESSION_APPSELECTTARGET, this.Page);
                    if (objAppSelect != null && objAppSelect is Boolean)
                    {
                        blAppSelect = (Boolean)objAppSelect;
                    }
                    int applistCount = Constants.Constants_Common.INT_ZERO;
                    List<DataAccess.Model.Application> selectedAppList = new List<DataAccess.Model.Application>();
                    Object objAppList = Utility.SessionAccesser.GetData(m_sessionkey + Constants.Constants_DeleteSettingDataWizard.SESSION_SELECTAPPLICATIONLIST, this.Page);
                    if (objAppList != null && objAppList is List<DataAccess.Model.Application>)
                    {
                        selectedAppList = (List<DataAccess.Model.Application>)objAppList;
                        // Counts stay at INT_ZERO when a list is absent. Example: 3 stored
                        // devices, 1 group and 2 applications pass 2, 3 and 1 in SetDispItem's
                        // order.
                        applistCount = selectedAppList.Count;
                    }
                    int deviceslistCount = Constants.Constants_Common.INT_ZERO;
                    List<SelectDeviceData_ipv6> selectDevicesList = new List<SelectDeviceData_ipv6>();
                    Object objDevList = Utility.SessionAccesser.GetData(m_sessionkey + Constants.Constants_DeleteSettingDataWizard.SESSION_SELECTDEVICELIST, this.Page);
                    if (objDevList != null && objDevList is List<SelectDeviceData_ipv6>)
                    {
                        selectDevicesList = (List<SelectDeviceData_ipv6>)objDevList;
                        deviceslistCount = selectDevicesList.Count;
                    }
                    int groupsListCount = Constants.Constants_Common.INT_ZERO;
                    List<SelectGroupData> selectGroupsList = new List<SelectGroupData>();
                    Object objGroupList = Utility.SessionAccesser.GetData(m_sessionkey + Constants.Constants_DeleteSettingDataWizard.SESSION_SELECTDEVICEGROUPLIST, this.Page);
                    if (objGroupList != null && objGroupList is List<SelectGroupData>)
                    {
                        selectGroupsList = (List<SelectGroupData>)objGroupList;
                        groupsListCount = selectGroupsList.Count;
                    }

                    Data.Instance.DeleteSettingData instance = new Data.Instance.DeleteSettingData();
                    // Only the counts, not the lists, are given to SetDispItem. It updates the
                    // task by ref for the confirm display.
                    instance.SetDispItem(checkedBackupTargetType, applistCount, deviceslistCount, groupsListCount,
                                        blAppSelect, ref taskData);

                    // The content of a task is recorded in a session.
                    Utility.SessionAccesser.SetData(Constants.Constants_Common.SESSION_TASKDATA, taskData, this.Page);
                    
                    // The content of a task which it is confirmed is set to the page.
                    TaskConfirmPage.SetDisplayItem(taskData);
                    // The confirm view was given the task just before this switch, so it shows the
                    // same data that was stored in session.
                    changeStrategy(TaskConfirmPageStrategy);
                }
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Back goes to the delete target view without saving task settings; the control keeps its
        /// own values.
        /// </summary>
        private void TaskSettingPageBackClicked(object i_sender, System.EventArgs i_evet)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                changeStrategy(DeleteTargetSelectPageStrategy);
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        private IDelSettingDataWizardStrategy TaskSettingPageStrategy
        {
            get
            {
                return m_taskSettingPageStrategy;
            }
        }
        #endregion Operation bar

        #region Others
        /// <summary>
        /// The client script is registered only while the task setting view is active.
        /// </summary>
        public void TaskSettingPageOnPreRender(bool i_active)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                if (i_active)
                {
                    TaskSettingPage.SetScript();
                }
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        #endregion Others

        #endregion Task Edit Page

        #region TaskConfirm Page
        //-----------------------------------------
        //  Task confirm Page.
        //-----------------------------------------
        #region TaskConfirm page control's event handler
        internal void TaskConfirmPageOnLoad(bool i_active)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
        }
        #endregion TaskConfirm page control's event handler

        #region Operation bar
        /// <summary>
        /// Back, Register and Cancel. Register replaces Next because this step ends the wizard.
        /// </summary>
        internal void TaskConfirmPageInitializeOperationBar()
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Back, TaskConfirmPageBackClicked);
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Register, TaskConfirmPageRegisterClicked);
                String pluginName = resourceManager.GetL10nString("menu_del_setting_name");
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Cancel,
                    cancelClicked, Utility.DamUIUtility.GetCancelScript(pluginName));
            }
            catch (Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Builds the final task from the session selections and registers it through the confirm
        /// control. The result view is shown only if that succeeds.
        /// </summary>
        private void TaskConfirmPageRegisterClicked(object i_sender, EventArgs i_evet)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {

                // The as cast gives null when no TaskData is stored under the key.
                Data.ListForm.TaskData task = Utility.SessionAccesser.GetData(Constants.Constants_Common.SESSION_TASKDATA, this.Page) as Data.ListForm.TaskData;

                // Takes the data set to the page from the session.
                Definition.BackupType checkedBackupTargetType = Definition.BackupType.Configuration | Definition.BackupType.Preference;
                // Each value below falls back to the same defaults as TaskSettingPageNextClicked
                // when absent: both backup flags, true, or an empty list.
                Object objedBackupType = Utility.SessionAccesser.GetData(m_sessionkey + Constants.Constants_DeleteSettingDataWizard.SESSION_BACKUPTARGET, this.Page);
                if (objedBackupType != null && objedBackupType is Definition.BackupType)
                {
                    checkedBackupTargetType = (Definition.BackupType)objedBackupType;
                }
                bool blAppSelect = true;
                Object objAppSelect = Utility.SessionAccesser.GetData(m_sessionkey + Constants.Constants_DeleteSettingDataWizard.SESSION_APPSELECTTARGET, this.Page);
                if (objAppSelect != null && objAppSelect is Boolean)
                {
                    blAppSelect = (Boolean)objAppSelect;
                }
                List<DataAccess.Model.Application> selectAPPList = new List<DataAccess.Model.Application>();
                Object objAppList = Utility.SessionAccesser.GetData(m_sessionkey + Constants.Constants_DeleteSettingDataWizard.SESSION_SELECTAPPLICATIONLIST,this.Page);
                if (objAppList!=null && objAppList is List<DataAccess.Model.Application>)
                {
                    selectAPPList = (List<DataAccess.Model.Application>)objAppList;
                }
                List<SelectDeviceData_ipv6> selectDevicesList = new List<SelectDeviceData_ipv6>();
                Object objDevicesList = Utility.SessionAccesser.GetData(m_sessionkey+Constants.Constants_DeleteSettingDataWizard.SESSION_SELECTDEVICELIST,this.Page);
                if (objDevicesList != null && objDevicesList is List<SelectDeviceData_ipv6>)
                {
                    selectDevicesList = (List<SelectDeviceData_ipv6>)objDevicesList;
                }
                List<SelectGroupData> selectGroupsList = new List<SelectGroupData>();
                Object objGroupsList = Utility.SessionAccesser.GetData(m_sessionkey + Constants.Constants_DeleteSettingDataWizard.SESSION_SELECTDEVICEGROUPLIST, this.Page);
                if (objGroupsList != null && objGroupsList is List<SelectGroupData>)
                {
                    selectGroupsList = (List<SelectGroupData>)objGroupsList;
                }

                // Sets a device, a group and an application to a session from a session.
                Data.Instance.DeleteSettingData instance = new Data.Instance.DeleteSettingData();
                // The full device, group and application lists are written into the task by ref,
                // unlike the counts used on the previous step.
                instance.SetTaskData(selectDevicesList, selectGroupsList, checkedBackupTargetType, blAppSelect, selectAPPList, ref task);

                // Record a session task.
                bool ret = TaskConfirmPage.From_PageMove(task);
                // From_PageMove returns false on success. True keeps the confirm view, so the user
                // can read its message.
                if (!ret)
                {
                    // The result view reads the task name from session to build its message.
                    changeStrategy(TaskResultPageStrategy);
                }
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Hides the confirm view's error panel and restores the edit panel for tasks that are not
        /// new. It then returns to task settings.
        /// </summary>
        private void TaskConfirmPageBackClicked(object i_sender, EventArgs i_evet)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // Deletes the main error.
                TaskConfirmPage.VisibleErrorPanel(false);
                
                // Acquires the parameter of a session, and changes it into the state which edits it again in a task when the state is except "NEW".
                Data.ListForm.TaskData taskData = new Data.ListForm.TaskData();
                // Obtains a task from a session.
                Object objSessionTaskData = Utility.SessionAccesser.GetData(Constants.Constants_Common.SESSION_TASKDATA, this.Page);
                if (objSessionTaskData != null && objSessionTaskData is Data.ListForm.TaskData)
                {
                    taskData = (Data.ListForm.TaskData)objSessionTaskData;
                }
                // TASKRECOVER, TASKEDIT and TASKBACKUPON make the edit panel visible again after
                // TaskConfirmPageOnPreRender hid it.
                if (taskData.State == Data.ListForm.TaskData.TASK_STATE.TASKRECOVER ||
                    taskData.State == Data.ListForm.TaskData.TASK_STATE.TASKEDIT ||
                    taskData.State == Data.ListForm.TaskData.TASK_STATE.TASKBACKUPON)
                {
                    asp_pnlEditTask.Visible = true;
                }

                // The task stays in session, so the task setting view keeps its values.
                changeStrategy(TaskSettingPageStrategy);

            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        private IDelSettingDataWizardStrategy TaskConfirmPageStrategy
        {
            get
            {
                return m_taskConfirmPageStrategy;
            }
        }
        #endregion Operation bar

        #region Others
        public void TaskConfirmPageOnPreRender(bool i_active)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                if (i_active)
                {
                    // Hidden only while the confirm view is active. TaskConfirmPageBackClicked
                    // shows it again for tasks that are not new.
                    asp_pnlEditTask.Visible = false;
                }
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        #endregion Others

        #endregion TaskConfirm Page

        #region Task result Page
        //-----------------------------------------
        //  Task result Page.
        //-----------------------------------------
        #region Task result page control's event handler
        internal void TaskResultPageOnLoad(bool i_active)
        {
            // Writes only the trace lines.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
        }
        #endregion Task result page control's event handler

        #region Operation bar
        internal void TaskResultPageInitializeOperationBar()
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // The first two buttons use localized captions instead of predefined names.
                // ToMenuTop follows, sending the user to the parent menu.
                m_operationBars.AddButton(resourceManager.GetL10nString("RegistTask_asp_btnReTry"), TaskResultPageContinueClicked);
                m_operationBars.AddButton(resourceManager.GetL10nString("RegistTask_asp_btnConfirm"), TaskResultPageConfirmClicked);
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.ToMenuTop, ToMenuTopClicked);
                // The top bar is cleared after the shared collection receives the buttons.
                asp_topOperationBar.Clear();
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        private void TaskResultPageContinueClicked(object i_sender, EventArgs i_evet)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // A redirect is a fresh GET, so the wizard starts again at device select with no
                // restored strategy. The view-state TaskMode is also lost.
                Response.Redirect(Constants.Constants_Common.ASPX_DELETESETTINGDATA_WIZARD);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // No process.
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        private void TaskResultPageConfirmClicked(object i_sender, EventArgs i_evet)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // Goes to the registered task list, where the newly registered task can be
                // checked.
                Response.Redirect(Constants.Constants_Common.ASPX_REGISTERED_TASK);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // No process.
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        private IDelSettingDataWizardStrategy TaskResultPageStrategy
        {
            get { return m_taskResultPageStrategy; }
        }
        #endregion Operation bar

        #region Others
        public void TaskResultPageOnPreRender(bool i_active)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                if (i_active)
                {
                    // The result view drops the guidance and the topic path.
                    asp_guidance.Visible = false;
                    WebPage.PageMaster master = (WebPage.PageMaster)this.Page.Master;
                    master.ClearTopicPath();

                    Object objSessData = Utility.SessionAccesser.GetData(Constants.Constants_Common.SESSION_TASKDATA, this.Page);
                    if (objSessData != null && objSessData is Data.ListForm.TaskData)
                    {
                        // The task name is HTML-encoded and inserted into the localized result
                        // template. If no session task is present, the label is left unchanged.
                        asp_lblRegisterResult.Text = (String.Format(resourceManager.GetL10nString("RegistTask_asp_lblResult"),
                            Utility.DamUIUtility.HtmlEncode(((Data.ListForm.TaskData)objSessData).TaskName)));
                    }
                }
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        #endregion Others

        #endregion Task result Page

        #region FilterList Page
        #region FilterList page control's event handler

        //-----------------------------------------
        //  FilterList Page.
        //-----------------------------------------
        internal void PageFilterListOnLoad(bool i_active)
        {
            // Runs on every request. The detail button's delegate is set again each time because
            // it is not kept across postbacks.
            FilterDetailClick eventFilterDetail = new FilterDetailClick(filterDetailEvent);

            //  Operation description of Detail button
            PageFilterList.DetailEvent = eventFilterDetail;
        }

        /// <summary>
        /// Event handling of Detail button event.
        /// </summary>
        /// <param name="i_selectFilterID">
        ///     The Filter ID which raised the event.
        /// </param>
        protected void filterDetailEvent(Int64 i_selectFilterID)
        {
            // Loads the chosen filter into the detail control. MYFILTER_ADD_ID opens the add
            // screen, and any other id opens the edit screen for that filter.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                //  Details of Filter-IDs set to a page.
                PageFilterDetail.LoadDetailFilter(i_selectFilterID);

                //  In the filter whose Filter-ID disables an update from Add the device settings panel.
                if (i_selectFilterID == Constants.Constants_Common.MYFILTER_ADD_ID)
                {
                    // The special id means a new filter, so Add and Cancel buttons are shown.
                    changeStrategy(PageAddFilterStrategy);
                }
                else
                {
                    // Any other id is an existing filter, shown with Update and Cancel.
                    changeStrategy(PageEditFilterStrategy);
                }
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        #endregion FilterList page control's event handler

        #region Operation bar

        internal void PageFilterListInitializeOperationBar()
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // The only button on this view, with a localized caption; it returns to device
                // select.
                m_operationBars.AddButton(resourceManager.GetL10nString("TaskWizard_FilterList_BackList"), PageFilterListBackClicked);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        //-----------------------------
        //  Event handling of Back
        //-----------------------------
        /// <summary>
        /// Event handling of the Back button.
        /// </summary>
        /// <param name="i_sender">
        ///     The object which raised the event.
        /// </param>
        /// <param name="i_evet">
        ///     An EventArgs that contains the event data.
        /// </param>
        private void PageFilterListBackClicked(object i_sender, System.EventArgs i_evet)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // Goes back without reloading the device select control.
                changeStrategy(DeviceSelectPageStrategy);
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        private IDelSettingDataWizardStrategy PageFilterListStrategy
        {
            get
            {
                return m_pageFilterListStrategy;
            }
        }
        #endregion Operation bar

        #region Others
        public void PageFilterListOnPreRender(bool i_active)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                if (i_active)
                {
                    WebPage.PageMaster master = (WebPage.PageMaster)this.Page.Master;
                    // Appends the filter list title to the topic path built in Page_Load and uses
                    // it as the page title.
                    master.AddTopicPath(String.Empty, resourceManager.GetL10nString("FilterList_Title"));
                    master.Title = master.TopicPathLastItemName;
                }
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        #endregion Others

        #endregion FilterList Page

        #region AddFilter Page
        #region AddFilter page control's event handler

        //---------------------------------------
        //  Add the device Filter Page.
        //---------------------------------------
        internal void PageAddFilterOnLoad(bool i_active)
        {
        }
        #endregion AddFilter page control's event handler

        #region Operation bar
        internal void PageAddFilterInitializeOperationBar()
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // Add saves the new filter; Cancel drops the input.
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Add, PageAddFilterAddClicked);
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Cancel, PageAddFilterCancelClicked);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// Event handling of the Cancel button.
        /// </summary>
        /// <param name="i_sender">
        ///     The object which raised the event.
        /// </param>
        /// <param name="i_evet">
        ///     An EventArgs that contains the event data.
        /// </param>
        private void PageAddFilterCancelClicked(object i_sender, System.EventArgs i_evet)
        {
            // Reloading the list from the database discards anything entered on the detail view.
            // The user then returns to the list.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // The filter list cancels a change (let it re-acquire) from the database.
                PageFilterList.LoadFilterList();

                // We shift to a filter list page.
                changeStrategy(PageFilterListStrategy);
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Event handling of the Add button.
        /// </summary>
        /// <param name="i_sender">
        ///     The object which raised the event.
        /// </param>
        /// <param name="i_evet">
        ///     An EventArgs that contains the event data.
        /// </param>
        private void PageAddFilterAddClicked(object i_sender, System.EventArgs i_evet)
        {
            // Saves the new filter through the detail control and returns to the refreshed list.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                //  Data input confirms a setting area.
                if (PageFilterDetail.EntryFilterSetting())
                {
                    //  The content of the updated filter is reflected to a filter list.
                    PageFilterList.LoadFilterList();

                    //  We shift to a filter list page.
                    changeStrategy(PageFilterListStrategy);
                }
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        private IDelSettingDataWizardStrategy PageAddFilterStrategy
        {
            get
            {
                return m_pageAddFilterStrategy;
            }
        }
        #endregion Operation bar

        #region Others
        public void PageAddFilterOnPreRender(bool i_active)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                if (i_active)
                {
                    WebPage.PageMaster master = (WebPage.PageMaster)this.Page.Master;
                    // Two topic entries are added: the list, then the detail title, which also
                    // becomes the page title.
                    master.AddTopicPath(String.Empty, resourceManager.GetL10nString("FilterList_Title"));
                    master.AddTopicPath(String.Empty, resourceManager.GetL10nString("FilterDetail_Title"));
                    master.Title = master.TopicPathLastItemName;
                }
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        #endregion Others

        #endregion AddFilter Page

        #region EditFilter Page
        #region EditFilter page control's event handler

        //-----------------------------------------
        //  Device Filter Editor Page.
        //-----------------------------------------
        internal void PageEditFilterOnLoad(bool i_active)
        {
        }
        #endregion EditFilter page control's event handler

        #region Operation bar
        internal void PageEditFilterInitializeOperationBar()
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // Update saves changes to an existing filter; Cancel drops them.
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Update, PageEditFilterUpdateClicked);
                m_operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Cancel, PageEditFilterCancelClicked);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Event handling of the Cancel button.
        /// </summary>
        /// <param name="i_sender">
        ///     The object which raised the event
        /// </param>
        /// <param name="i_evet">
        ///     An EventArgs that contains the event data.
        /// </param>
        private void PageEditFilterCancelClicked(object i_sender, System.EventArgs i_evet)
        {
            // Same as the add screen's Cancel: the list is reloaded and shown.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // The Filter List page cancels the change (let it re-acquire) from the database.
                PageFilterList.LoadFilterList();

                // We shift to a Filter List page.
                changeStrategy(PageFilterListStrategy);
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Event handling of the Update button.
        /// </summary>
        /// <param name="i_sender">
        ///     The object which raised the event.
        /// </param>
        /// <param name="i_evet">
        ///     An EventArgs that contains the event data.
        /// </param>
        private void PageEditFilterUpdateClicked(object i_sender, System.EventArgs i_evet)
        {
            // Saves changes to the existing filter and returns to the refreshed list.
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                //  Data input confirms a setting area.
                if (PageFilterDetail.EntryFilterSetting())
                {
                    //  Reflecting contents of an updated filter in a filter list.
                    PageFilterList.LoadFilterList();

                    // We shift to a Filter List page.
                    changeStrategy(PageFilterListStrategy);
                }
            }
            catch (Common.Srvc.SrvcDataBaseException ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        private IDelSettingDataWizardStrategy PageEditFilterStrategy
        {
            get
            {
                return m_pageEditFilterStrategy;
            }
        }
        #endregion Operation bar

        #region Others
        public void PageEditFilterOnPreRender(bool i_active)
        {
            Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                if (i_active)
                {
                    WebPage.PageMaster master = (WebPage.PageMaster)this.Page.Master;
                    // The list title and then the edit title are added to the topic path; the edit
                    // title also becomes the page title.
                    master.AddTopicPath(String.Empty, resourceManager.GetL10nString("FilterList_Title"));
                    master.AddTopicPath(String.Empty, resourceManager.GetL10nString("FilterEdit_Title"));
                    master.Title = master.TopicPathLastItemName;
                }
            }
            catch (System.Exception ex)
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Error, Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_del_setting_name"), true, ex);
            }
            finally
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.Func, Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        #endregion Others

        #endregion EditFilter Page

        #endregion Methods for each page

        #endregion Methods
    }
}
