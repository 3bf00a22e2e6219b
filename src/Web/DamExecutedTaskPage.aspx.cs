/*
 * Serves the device application management page that lists executed tasks, wrapping each lifecycle
 * step and button handler in trace in/out calls and a catch that logs and shows a system error.
 * OnInit checks in turn that the plugin is active, that the license verifies and that the user's
 * privilege meets the menu's minimum, and stops checking after the first failure. Each failure
 * goes through RedirectErrorPage, which hands a message to the master page's error display and
 * sets m_isErrorPageDisplayed. OnLoadComplete and RaisePostBackEvent read that flag, and
 * OnPreRender reads m_isNoPrivilegeError. The resource manager and the menu information lazily
 * loaded by PluginMenuInformation are static, so every request shares them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using Selnevel.ManagementConsole.Framework.Access.Model;
using Selnevel.ManagementConsole.Framework.AccessPrivilege;
using Selnevel.ManagementConsole.Framework.Plugin.Bll;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.WebPage;
using Selnevel.ManagementConsole.WebPage.Library;
using Selnevel.ManagementConsole.WebPage.Resource;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement
{
    /// <summary>
    /// Implementing IRequiresSessionState gives the page read-write access to session state during
    /// the request.
    /// </summary>
    public class DamExecutedTaskPage : System.Web.UI.Page,
        IRequiresSessionState
    {
    #region -- CONTROLS --
        /// <summary>
        /// These fields are bound to controls declared in the page markup; OnInit groups the top
        /// and bottom bars into m_operationBars.
        /// </summary>
        protected TopOperationBar asp_topOperationBar;
        protected Selnevel.ManagementConsole.Framework.UI.PluginUiControl.Guidance.Guidance asp_guidance;
        protected Selnevel.ManagementConsole.WebPage.Component.ExecutedTaskList.ExecutedTaskList asp_executedTaskList;
        protected BottomOperationBar asp_bottomOperationBar;
    #endregion

    #region -- PROPERTIES --
    #region resourceManager
        /// <summary>
        /// Static, so every instance of the page shares one localized string source.
        /// </summary>
        protected static IL10nResourceManager resourceManager
        {
            get
            {
                return m_resourceManager;
            }
        }

        /// <summary>
        /// The adapter is built once when the type initializes, from the two resource names given
        /// here.
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", 
            "Cmcp.Dam.Resource");
    #endregion

    #region UserID
        /// <summary>
        /// This is read from the current HttpContext on every access rather than cached, so it
        /// always reflects the request being served.
        /// </summary>
        public long UserID
        {
            get
            {
                return HttpContextKey.GetLong(HttpContext.Current, "user id", 0);
            }
        }

    #endregion

    #region m_operationBars
        /// <summary>
        /// OnInit fills this as its last step, so Page_Load and OnLoadComplete can add buttons and
        /// the help id to both bars with one call.
        /// </summary>
        private OperationBarCollection m_operationBars;
    #endregion

    #region m_menuPath
        /// <summary>
        /// These are the path segments, in order, that GetMenuInformation uses to find this page's
        /// menu entry.
        /// </summary>
        private static readonly List<string> m_menuPath = new List<string>(new string[]
            {
                Constants_Common.PINFO_MENUCATEGORY, 
                Constants_Common.PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT, 
                Constants_Common.PINFO_MENU_EXECUTEDTASKS
            });
    #endregion

    #region m_menuInfo
        /// <summary>
        /// It stays null until the first successful lookup; volatile makes a value written under
        /// the lock visible to the unlocked first check in PluginMenuInformation.
        /// </summary>
        private static volatile MenuInformation m_menuInfo = null;
    #endregion

    #region m_syncPluginMenuInfo
        private static object m_syncPluginMenuInfo = new object();
    #endregion

    #region PluginMenuInformation
        /// <summary>
        /// Double-checked locking loads the menu information once per application domain. It either
        /// returns a non-null value or throws, so the null checks at the call sites pass whenever
        /// no exception is raised.
        /// </summary>
        private static MenuInformation PluginMenuInformation
        {
            get
            {
                if (null == m_menuInfo)
                {
                    lock (m_syncPluginMenuInfo)
                    {
                        // A second check inside the lock is needed because another thread may have
                        // filled the cache while this one waited.
                        if (null == m_menuInfo)
                        {
                            PluginMenu menu = new PluginMenu();
                            // The result goes into a local first, so a null lookup throws without
                            // caching anything and the next call tries again.
                            MenuInformation menuInfo = menu.GetMenuInformation(m_menuPath);

                            if (null == menuInfo)
                            {
                                throw new SrvcNullReferenceException();
                            }

                            m_menuInfo = menuInfo;
                        }
                    }
                }

                return m_menuInfo;
            }
        }

    #endregion

    #region m_isErrorPageDisplayed
        /// <summary>
        /// RedirectErrorPage sets this flag; it skips the remaining OnInit checks, the
        /// OnLoadComplete setup and all postback events.
        /// </summary>
        private bool m_isErrorPageDisplayed;
    #endregion

    #region m_isNoPrivilegeError
        /// <summary>
        /// This is set just before the privilege error is shown, so RedirectErrorPage also writes a
        /// privilege log entry and OnPreRender clears the topic path.
        /// </summary>
        private bool m_isNoPrivilegeError;
    #endregion
    #endregion

    #region -- EVENT HANDLER --
    #region OnInit
        protected override void OnInit(EventArgs e)
        {
            SrvcTrace.TraceStart(typeof(DamExecutedTaskPage), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Tracing, SrvcTrace.TraceInString());

            try
            {
                Selnevel.ManagementConsole.Framework.Plugin.Bll.Plugin plugin = new Selnevel.ManagementConsole.Framework.Plugin.Bll.Plugin();
                PluginInformation pluginInfo = plugin.GetPluginInformation(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);

                // No return follows the redirect, so the later checks are guarded by
                // m_isErrorPageDisplayed, which keeps the first error message on display.
                if (!pluginInfo.Active)
                {
                    RedirectErrorPage(PredefinedErrorMessage.PluginPaused.ErrorMessage, false, null);
                }

                OnInitForUpdateSoftware updateSoftware = new OnInitForUpdateSoftware();
                updateSoftware.OnInit();

                // check license
                Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility.Licensee license = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility.Licensee();

                if (false == this.m_isErrorPageDisplayed)
                {
                    if (false == license.VerifyLicense())
                    {
                        RedirectErrorPage(PredefinedErrorMessage.NoLicenseError.ErrorMessage, false, null);
                    }
                }

                // check privilege
                // Check the access privilege of current user.
                if (false == m_isErrorPageDisplayed)
                {
                    if (null != PluginMenuInformation)
                    {
                        AccessPrivilege accessprivilege = new AccessPrivilege();
                        AccessInformation.Privilege currentPrivilege =
                            accessprivilege.GetPrivilege(this.UserID, PluginMenuInformation.PluginMenuId);

                        // The privilege values are compared by their ordering; any level below the
                        // menu's minimum counts as no privilege.
                        if (currentPrivilege < PluginMenuInformation.MinimumPrivilege)
                        {
                            // The flag must be set before the call, because RedirectErrorPage
                            // reads it to decide whether to log a privilege error.
                            this.m_isNoPrivilegeError = true;
                            RedirectErrorPage(PredefinedErrorMessage.NoPrivilegeError.ErrorMessage, false, null);
                        }
                    }
                }

                // This runs even after a check has shown an error, because RedirectErrorPage only
                // records the state and does not leave the method.
                m_operationBars = new OperationBarCollection();
                m_operationBars.Add((OperationBar)asp_topOperationBar);
                m_operationBars.Add((OperationBar)asp_bottomOperationBar);
            }
            catch (SrvcDataBaseException dbe)
            {
                // The database exception is caught before the general Exception, so it is traced
                // with SrvcErrorString; both catches pass the exception on so a system log entry
                // is written.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(dbe));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, dbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                // The trace-out line is written whether initialization succeeded, failed or showed
                // an error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Tracing, SrvcTrace.TraceOutString());
            }
        }

    #endregion

    #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Tracing, SrvcTrace.TraceInString());

            try
            {
                // PluginMenuInformation either returns a value or throws into the catch below.
                // Unlike OnLoadComplete, this method does not check m_isErrorPageDisplayed.
                if (null != PluginMenuInformation)
                {
                    // Configure Master page.
                    PageMaster pageMaster = Page.Master as PageMaster;
                    // When the master is not a PageMaster, menu highlighting and the topic path
                    // are skipped, but the buttons and list are still set up.
                    if (null != pageMaster)
                    {
                        pageMaster.ActiveMenuId = PluginMenuInformation.PluginMenuId;
                        pageMaster.CreateTopicPath(PluginMenuInformation.PluginMenuId);
                        // The title is taken from the topic path, so CreateTopicPath must run
                        // first.
                        pageMaster.Title = pageMaster.TopicPathLastItemName;
                    }

                    // The refresh button runs the wait-page script on the client before its
                    // postback reaches ClickReflesh.
                    m_operationBars.AddButton(resourceManager.GetL10nString("OperationBar_Button_Display_Update"),
                        new EventHandler(ClickReflesh),
                        DamUIUtility.GetWaitPageScript());
                    m_operationBars.AddButton(PredefinedButtonName.ToMenuTop,
                    new EventHandler(ClickToMenuTop));
                    // ExecutedTaskList INIT
                    asp_executedTaskList.MenuId = PluginMenuInformation.PluginMenuId;
                    asp_executedTaskList.PluginId = PluginMenuInformation.PluginId;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Tracing, SrvcTrace.TraceOutString());
            }
        }

    #endregion

    #region OnLoadComplete

        protected override void OnLoadComplete(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Tracing, SrvcTrace.TraceInString());

            try
            {
                // Title, guidance and help id are set only when no error is on display, leaving
                // the error page text untouched.
                if (false == m_isErrorPageDisplayed && null != PluginMenuInformation)
                {
                    asp_topOperationBar.Title = resourceManager.GetL10nString("ExecutedTaskList_asp_lblTitle");
                    asp_guidance.Text = resourceManager.GetL10nString("ExecutedTaskList_asp_lblGuidance");
                    m_operationBars.HelpId = Constants_Common.HELPID_EXECUTION_TASK_LIST;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Tracing, SrvcTrace.TraceOutString());
            }
        }

    #endregion

    #region OnPreRender

        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Tracing, SrvcTrace.TraceInString());

            try
            {
                // The base pre-render runs first, so the topic path is cleared after any work the
                // base class does.
                base.OnPreRender(e);
                if (this.m_isNoPrivilegeError)
                {
                    // A direct cast throws if the master is not a PageMaster; the catch below then
                    // treats that as a system error.
                    PageMaster pageMaster = (PageMaster)Page.Master;
                    pageMaster.ClearTopicPath();
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Tracing, SrvcTrace.TraceOutString());
            }
        }

    #endregion

    #region ClickReflesh
        /// <summary>
        /// Called when [click update].
        /// </summary>
        /// <param name="i_sender">The i_sender.</param>
        /// <param name="i_eventArgs">The i_event args.</param>
        protected void ClickReflesh(Object i_sender, EventArgs i_eventArgs)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Tracing, SrvcTrace.TraceInString());

            try
            {
                // This reloads the executed task list when the refresh button posts back.
                asp_executedTaskList.Reflesh();
            }
            catch (SrvcDataBaseException dbe)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(dbe));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, dbe);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Tracing, SrvcTrace.TraceOutString());
            }
        }

    #endregion

    #region ClickToMenuTop

        protected void ClickToMenuTop(Object i_sender, EventArgs i_eventArgs)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Tracing, SrvcTrace.TraceInString());
            try
            {
                // The target is the menu-top URL constant followed by the parent menu's id,
                // resolved against the application root.
                Response.Redirect(this.ResolveUrl(Constants_Common.URL_MENU_TOP + PluginMenuInformation.ParentMenuId.ToString()));
            }
            catch (ThreadAbortException) //this occurs when Response.Redirect is
            {//called because it forces the thread to stop
            }
            catch (Exception ex)
            {
                // A ThreadAbortException from Response.Redirect never reaches this catch because
                // the earlier catch takes it; the runtime raises it again at the end of that
                // catch, and the finally block still traces out.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Tracing, SrvcTrace.TraceOutString());
            }
        }

    #endregion
    #endregion

    #region -- GENERAL METHODS --
    #region RedirectErrorPage

        /// <summary>
        /// The master page displays the error; this method never calls Response.Redirect. A system
        /// error is logged only when i_isWriteSystemLog is true and an exception is supplied; for
        /// example, the license failure passes false and null, so nothing is logged for it.
        /// </summary>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            IErrorPage errorPage = this.Master as IErrorPage;
            if (null != errorPage)
            {
                // Add a log about an internal system error.
                if (i_isWriteSystemLog && null != i_ex)
                {
                    errorPage.AddSystemLogSystemError(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex);
                }

                // This depends on page state rather than on the arguments, so it also adds a
                // privilege log entry to any later error raised on a page whose privilege check
                // failed.
                if (this.m_isNoPrivilegeError)
                {
                    // Add a log about the privilege error.
                    errorPage.AddSystemLogNoPrivilege(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                }

                // When the error occure.
                errorPage.DisplayErrorPage(i_message,
                    resourceManager.GetL10nString("menu_execute_task_name"));
            }

            // The flag is set even when the master is not an IErrorPage, so the later steps are
            // still skipped.
            this.m_isErrorPageDisplayed = true;
        }

    #endregion

    #region RaisePostBackEvent

        /// <summary>
        /// Once an error page is shown, control postback events are dropped instead of being passed
        /// to controls that were not fully set up.
        /// </summary>
        protected override void RaisePostBackEvent(System.Web.UI.IPostBackEventHandler i_sourceControl, string i_eventArgument)
        {
            // If it is an error page, FormState error should not occur.
            if (this.m_isErrorPageDisplayed)
            {
                return;
            }

            // With no error displayed, the postback goes to the normal handler dispatch, such as
            // ClickReflesh or ClickToMenuTop.
            base.RaisePostBackEvent(i_sourceControl, i_eventArgument);
        }

    #endregion
    #endregion
    }
}
