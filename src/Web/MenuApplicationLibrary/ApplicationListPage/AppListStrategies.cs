/*
 * Selects how DamApplicationListPage behaves in each of its six views. Each strategy class passes
 * the page's operation-bar setup, load work and pre-render work to the view-specific methods on
 * the page it receives. Each one also reports fixed values for the view index, step, title key,
 * guidance key and help id. The six shared instances in AppListStrategies have no fields, so one
 * object per view serves every page that uses it, and all state lives in the
 * DamApplicationListPage passed to each call. Every forwarding method writes an API trace entry
 * when it starts and another in a finally block when it ends, and it traces any exception from the
 * page at ERROR level before rethrowing it unchanged.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Selnevel.ManagementConsole.Plugin.Common;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationLibrary.ApplicationListPage
{
    /// <summary>
    /// Page change strategy.
    /// </summary>
    internal interface IAppListStrategy
    {
        /// <summary>
        /// Builds the operation bar for this strategy's view by calling that view's
        /// bar-initialization method on the given page. The strategy itself adds only tracing
        /// around the call.
        /// </summary>
        void InitializeOperationBar(DamApplicationListPage i_wizard);

        /// <summary>
        /// Runs the view's load work on the page. i_active is passed through unchanged, so its
        /// meaning is decided entirely by the page method that receives it.
        /// </summary>
        void OnLoad(DamApplicationListPage i_wizard, bool i_active);

        /// <summary>
        /// Runs the view's pre-render work on the page, again passing i_active straight through to
        /// the page's view-specific method.
        /// </summary>
        void OnPreRender(DamApplicationListPage i_wizard, bool i_active);

        /// <summary>
        /// Position of this strategy's view. Across the six strategies in AppListStrategies the
        /// values run from 0 to 5 with no repeats, so each index matches exactly one strategy.
        /// </summary>
        int ViewIndex { get; }

        /// <summary>
        /// Title returned as a fixed string with a name such as ApplicationList_asp_lblTitle. The
        /// strategy does no lookup or formatting on it.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Guidance returned as a fixed string. ResultPageStrategy returns string.Empty here
        /// instead of a name, so any caller has to handle an empty value.
        /// </summary>
        string Guidance { get; }

        /// <summary>
        /// Step number for the view. Four strategies return 0, SettingDataFileAddPageStrategy
        /// returns 1 and SettingDataFileAppListPageStrategy returns 2.
        /// </summary>
        int Step { get; }

        /// <summary>
        /// Help id for the view, taken from Constants_Common or from DamUIUtility.
        /// ResultPageStrategy returns null, so a caller can receive no help id at all for that
        /// view.
        /// </summary>
        string HelpId { get; }
    }

    /// <summary>
    /// Application list strategies.
    /// </summary>
    internal class AppListStrategies
    {
        /// <summary>
        /// Application List strategy.
        /// </summary>
        internal static readonly AppListStrategy AppList = new AppListStrategy();
        /// <summary>
        /// File Import Page strategy.
        /// </summary>
        internal static readonly FileImportPageStrategy FileImportPage = new FileImportPageStrategy();
        /// <summary>
        /// Result Page strategy.
        /// </summary>
        internal static readonly ResultPageStrategy ResultPage = new ResultPageStrategy();
        /// <summary>
        /// Setting Data File Add Page strategy.
        /// </summary>
        internal static readonly SettingDataFileAddPageStrategy SettingDataFilePage = new SettingDataFileAddPageStrategy();
        /// <summary>
        /// Servlet URL Page strategy.
        /// </summary>
        internal static readonly ServletUrlPageStrategy ServletUrlPage = new ServletUrlPageStrategy();
        /// <summary>
        /// Setting Data File AppList Page strategy.
        /// </summary>
        internal static readonly SettingDataFileAppListPageStrategy SettingDataFileAppListPage = new SettingDataFileAppListPageStrategy();

        /// <summary>
        /// Application List strategy.
        /// </summary>
        internal class AppListStrategy : IAppListStrategy
        {
            /// <summary>
            /// Delegates to AppListInitializeBars on the page. Every forwarding method in this file
            /// repeats the same shape: trace in, try, log and rethrow, trace out. Only the page
            /// method being called changes.
            /// </summary>
            public void InitializeOperationBar(DamApplicationListPage i_wizard)
            {
                // The entry trace is written before the try, so it is recorded even when the page
                // call fails at once.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    // Note the plural method name here, AppListInitializeBars. The other
                    // strategies call singular ...InitializeBar methods, so each strategy is tied
                    // to its own exact page method name.
                    i_wizard.AppListInitializeBars();
                }
                catch (Exception exception)
                {
                    // Records the exception at ERROR level at the point it leaves this strategy,
                    // before the caller sees it.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    // A bare throw rethrows the same exception object and keeps its original stack
                    // trace, so callers see the page's failure and not a new exception raised from
                    // here.
                    throw;
                }
                finally
                {
                    // Runs on both success and failure, so every entry trace written above gets a
                    // matching exit trace.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public void OnLoad(DamApplicationListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    // Load work for the application list view; i_active is passed on as received.
                    i_wizard.AppListOnLoad(i_active);
                }
                catch (Exception exception)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public void OnPreRender(DamApplicationListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    // Pre-render work for the application list view, with the same tracing and
                    // rethrow behaviour as the load call above.
                    i_wizard.AppListOnPreRender(i_active);
                }
                catch (Exception exception)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public int ViewIndex
            {
                // Index 0 is the application list view.
                get { return 0; }
            }

            public int Step
            {
                // Step 0 here is shared with the file import, result and servlet URL views.
                get { return 0; }
            }

            public string Title
            {
                get { return "ApplicationList_asp_lblTitle"; }
            }

            public string Guidance
            {
                get { return "ApplicationList_asp_lblGuidance"; }
            }

            public string HelpId
            {
                // Help id comes from a shared constant, so it is the same on every read.
                get { return Constants_Common.HELPID_APPLICATIONLIST; }
            }
        }

        /// <summary>
        /// File Import Page strategy.
        /// </summary>
        internal class FileImportPageStrategy : IAppListStrategy
        {
            public void InitializeOperationBar(DamApplicationListPage i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    // Bar setup for the file import view goes to FileImportPageInitializeBar on
                    // the same page object that the list view uses.
                    i_wizard.FileImportPageInitializeBar();
                }
                catch (Exception exception)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public void OnLoad(DamApplicationListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    // Load work for the file import view; only the page method differs from the
                    // list strategy.
                    i_wizard.FileImportPageOnLoad(i_active);
                }
                catch (Exception exception)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public void OnPreRender(DamApplicationListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.FileImportPageOnPreRender(i_active);
                }
                catch (Exception exception)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public int ViewIndex
            {
                // Index 1 is the file import view, which keeps step 0 like the list view.
                get { return 1; }
            }

            public int Step
            {
                get { return 0; }
            }

            public string Title
            {
                // Title and guidance for the file import view both use the AddApplicationFile
                // prefix. The result view reuses that prefix only for its title.
                get { return "AddApplicationFile_asp_lblTitle"; }
            }

            public string Guidance
            {
                get { return "AddApplicationFile_asp_lblGuidance"; }
            }

            public string HelpId
            {
                get { return Constants_Common.HELPID_ADD_APPLICATIONFILE; }
            }
        }

        /// <summary>
        /// Result Page strategy.
        /// </summary>
        internal class ResultPageStrategy : IAppListStrategy
        {
            public void InitializeOperationBar(DamApplicationListPage i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    // Bar setup for the result view goes to ResultPageInitializeBar.
                    i_wizard.ResultPageInitializeBar();
                }
                catch (Exception exception)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public void OnLoad(DamApplicationListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    // Load work for the result view, with i_active passed on as received.
                    i_wizard.ResultPageOnLoad(i_active);
                }
                catch (Exception exception)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public void OnPreRender(DamApplicationListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.ResultPageOnPreRender(i_active);
                }
                catch (Exception exception)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public int ViewIndex
            {
                // Index 2 is the result view.
                get { return 2; }
            }

            public int Step
            {
                get { return 0; }
            }

            public string Title
            {
                // The result title uses the AddApplicationFile_Result prefix, which ties it by
                // name to the file import view.
                get { return "AddApplicationFile_Result_asp_lblTitle"; }
            }

            public string Guidance
            {
                // The result view has no guidance name, so an empty string is returned instead.
                get { return string.Empty; }
            }

            public string HelpId
            {
                // Null help id. This is the only strategy in the file that has none.
                get { return null; }
            }
        }

        /// <summary>
        /// Setting Data File Add Page strategy.
        /// </summary>
        internal class SettingDataFileAddPageStrategy : IAppListStrategy
        {
            public void InitializeOperationBar(DamApplicationListPage i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    // Bar setup for the setting data file add view goes to
                    // SettingDataFileAddPageInitializeBar.
                    i_wizard.SettingDataFileAddPageInitializeBar();
                }
                catch (Exception exception)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public void OnLoad(DamApplicationListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    // Load work for the setting data file add view.
                    i_wizard.SettingDataFileAddPageOnLoad(i_active);
                }
                catch (Exception exception)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public void OnPreRender(DamApplicationListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.SettingDataFileAddPageOnPreRender(i_active);
                }
                catch (Exception exception)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public int ViewIndex
            {
                // Index 3 is the setting data file add view.
                get { return 3; }
            }

            public int Step
            {
                // This is one of only two strategies with a nonzero step. The other is
                // SettingDataFileAppListPageStrategy, which returns step 2.
                get { return 1; }
            }

            public string Title
            {
                get { return "AddSettingDataFile_asp_lblTitle"; }
            }

            public string Guidance
            {
                get { return "AddSettingDataFile_asp_lblGuidance"; }
            }

            public string HelpId
            {
                // Computed on every read by DamUIUtility.GetHelpIdSettingDataFilePage instead of
                // read from a constant. SettingDataFileAppListPageStrategy makes the same call, so
                // both setting data file views get whatever value that call returns at the time.
                get { return DamUIUtility.GetHelpIdSettingDataFilePage(); }
            }
        }

        /// <summary>
        /// Servlet URL Page strategy.
        /// </summary>
        internal class ServletUrlPageStrategy : IAppListStrategy
        {
            public void InitializeOperationBar(DamApplicationListPage i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    // Bar setup for the servlet URL view goes to ServletUrlPageInitializeBar.
                    i_wizard.ServletUrlPageInitializeBar();
                }
                catch (Exception exception)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public void OnLoad(DamApplicationListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    // Load work for the servlet URL view.
                    i_wizard.ServletUrlPageOnLoad(i_active);
                }
                catch (Exception exception)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public void OnPreRender(DamApplicationListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.ServletUrlPageOnPreRender(i_active);
                }
                catch (Exception exception)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public int ViewIndex
            {
                // Index 4 is the servlet URL view, which keeps step 0.
                get { return 4; }
            }

            public int Step
            {
                get { return 0; }
            }

            public string Title
            {
                get { return "SetServletURL_asp_lblTitle"; }
            }

            public string Guidance
            {
                get { return "SetServletURL_asp_lblGuidance"; }
            }

            public string HelpId
            {
                // Help id comes from a constant, like the list and file import views.
                get { return Constants_Common.HELPID_ADD_APPLICATIONWEBURLSETTING; }
            }
        }
		
        /// <summary>
        /// Setting Data File AppList Page strategy.
        /// </summary>
        internal class SettingDataFileAppListPageStrategy : IAppListStrategy
        {
            public void InitializeOperationBar(DamApplicationListPage i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    // Bar setup for the setting data file app list view goes to
                    // SettingDataFileAppListPageInitializeBar.
                    i_wizard.SettingDataFileAppListPageInitializeBar();
                }
                catch (Exception exception)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public void OnLoad(DamApplicationListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    // Load work for the setting data file app list view, with the same tracing and
                    // rethrow as every other strategy.
                    i_wizard.SettingDataFileAppListPageOnLoad(i_active);
                }
                catch (Exception exception)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public void OnPreRender(DamApplicationListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    // Pre-render work for the setting data file app list view.
                    i_wizard.SettingDataFileAppListPageOnPreRender(i_active);
                }
                catch (Exception exception)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public int ViewIndex
            {
                // Index 5 is the highest index used by the six strategies.
                get { return 5; }
            }

            public int Step
            {
                // Step 2 is the highest step value returned by any strategy; it follows the add
                // view's step 1.
                get { return 2; }
            }

            public string Title
            {
                get { return "SettingDataFileAppList_asp_lblTitle"; }
            }

            public string Guidance
            {
                get { return "SettingDataFileAppList_asp_lblGuidance"; }
            }

            public string HelpId
            {
                // Same help id call as SettingDataFileAddPageStrategy, so both views share one
                // help id source.
                get { return DamUIUtility.GetHelpIdSettingDataFilePage(); }
            }
        }
    }
}
