/*
 * Three stateless strategy objects describe the three views of a backup-file page: the backup
 * list, import and export. Each one implements IBackupFileListStrategy by sending the page's bar
 * setup, load and pre-render calls to the matching view-specific method on DamBackupFileListPage.
 * Each forwarded call is wrapped in entry and exit traces. Each strategy also supplies fixed view
 * metadata: a view index of 0, 1 or 2, a step of 0, a title string, a guidance string and a help
 * id. Callers pick one of the three shared static instances and call through the interface.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuSettingDataManagement
{
    /// <summary>
    /// Holds the shared instances; the nested classes declare no fields, so one instance of each
    /// can serve every caller.
    /// </summary>
    class BackupFileListStrategies
    {
        /// <summary>
        /// Instance whose calls go to the BackupFileList* methods of the page.
        /// </summary>
        internal static readonly BackupFileListStrategy BackupListPage = new BackupFileListStrategy();
        internal static readonly BackupFileImportStrategy FileImportPage = new BackupFileImportStrategy();
        internal static readonly BackupFileExportStrategy FileExportPage = new BackupFileExportStrategy();
        /// <summary>
        /// Strategy for the plain backup list, the view whose ViewIndex is 0.
        /// </summary>
        internal class BackupFileListStrategy : IBackupFileListStrategy
        {
            /// <summary>
            /// Calls BackupFileListInitializeBars on the page passed in; the strategy keeps no
            /// reference to the page after returning.
            /// </summary>
            public void InitializeOperationBar(DamBackupFileListPage i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                // An exception is traced at INTERNAL level and then rethrown with a bare throw,
                // which keeps its original stack trace. The finally block writes the exit trace on
                // both the success and the failure path, so entry and exit traces always pair up.
                try
                {
                    i_wizard.BackupFileListInitializeBars();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INTERNAL, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// i_active is passed through unchanged; the strategy never reads or changes it.
            /// </summary>
            public void OnLoad(DamBackupFileListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.BackupFileListOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INTERNAL, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// Same trace, log and rethrow wrapper as OnLoad, but it forwards to the page's
            /// pre-render handler.
            /// </summary>
            public void OnPreRender(DamBackupFileListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.BackupFileListOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INTERNAL, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// 0 here, 1 for import and 2 for export. The three indexes are distinct, so a caller
            /// can tell the views apart by this value.
            /// </summary>
            public int ViewIndex
            {
                get { return 0; }
            }
            /// <summary>
            /// All three strategies return 0.
            /// </summary>
            public int Step
            {
                get { return 0; }
            }
            /// <summary>
            /// Returned as a literal identifier string; no text lookup happens here. The Title and
            /// Guidance strings share the prefix BackupFileManage_asp_, while the import and export
            /// strategies use their own page prefixes.
            /// </summary>
            public string Title
            {
                get { return "BackupFileManage_asp_lblTitle"; }
            }
            public string Guidance
            {
                get { return "BackupFileManage_asp_lblGuidance"; }
            }
            /// <summary>
            /// Each strategy returns a different help constant.
            /// </summary>
            public string HelpId
            {
                get { return Constants_Common.HELPID_BACKUPFILELIST; }
            }
        }
        /// <summary>
        /// Strategy for the import view. It differs from the list strategy only in the page methods
        /// it calls and the constants it returns.
        /// </summary>
        internal class BackupFileImportStrategy : IBackupFileListStrategy
        {
            public void InitializeOperationBar(DamBackupFileListPage i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    // Forwards to FileImportPageInitializeBar. The name is singular, unlike the
                    // list strategy's BackupFileListInitializeBars.
                    i_wizard.FileImportPageInitializeBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INTERNAL, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// Forwards to FileImportPageOnLoad with i_active unchanged, inside the same tracing
            /// wrapper.
            /// </summary>
            public void OnLoad(DamBackupFileListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.FileImportPageOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INTERNAL, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }
            public void OnPreRender(DamBackupFileListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.FileImportPageOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INTERNAL, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// Import view index, distinct from the 0 of the list view and the 2 of the export
            /// view.
            /// </summary>
            public int ViewIndex
            {
                get { return 1; }
            }
            public int Step
            {
                get { return 0; }
            }
            public string Title
            {
                get { return "BackupFileImportPage_asp_lblTitle"; }
            }
            public string Guidance
            {
                get { return "BackupFileImportPage_asp_lblGuidance"; }
            }
            public string HelpId
            {
                get { return Constants_Common.HELPID_IMPORT_BACKUPFILE; }
            }
        }
        /// <summary>
        /// Strategy for the export view. It mirrors the import strategy, with FileExportPage*
        /// methods and export constants.
        /// </summary>
        internal class BackupFileExportStrategy : IBackupFileListStrategy
        {
            public void InitializeOperationBar(DamBackupFileListPage i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    // A failure here is traced and rethrown like in the other strategies, so the
                    // caller still sees the exception.
                    i_wizard.FileExportPageInitializeBar();
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INTERNAL, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }

            public void OnLoad(DamBackupFileListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.FileExportPageOnLoad(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INTERNAL, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }
            public void OnPreRender(DamBackupFileListPage i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
                try
                {
                    i_wizard.FileExportPageOnPreRender(i_active);
                }
                catch (Exception e)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INTERNAL, SrvcTrace.ErrorString(e));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// Export view index.
            /// </summary>
            public int ViewIndex
            {
                get { return 2; }
            }
            public int Step
            {
                get { return 0; }
            }
            public string Title
            {
                get { return "BackupFileExportPage_asp_lblTitle"; }
            }
            public string Guidance
            {
                get { return "BackupFileExportPage_asp_lblGuidance"; }
            }
            /// <summary>
            /// Returns the export help constant, unlike the list and import strategies.
            /// </summary>
            public string HelpId
            {
                get { return Constants_Common.HELPID_EXPORT_BACKUPFILE; }
            }
        }
    }

    /// <summary>
    /// Contract shared by the three nested strategies. Callers holding this interface can drive any
    /// of the views without knowing which page methods sit behind it.
    /// </summary>
    interface IBackupFileListStrategy
    {
        /// <summary>
        /// i_wizard is the page that receives the forwarded call; the implementations here call a
        /// method on it directly.
        /// </summary>
        void InitializeOperationBar(DamBackupFileListPage i_wizard);
        /// <summary>
        /// i_active is handed to the page's view-specific load method without change.
        /// </summary>
        void OnLoad(DamBackupFileListPage i_wizard, bool i_active);
        void OnPreRender(DamBackupFileListPage i_wizard, bool i_active);
        /// <summary>
        /// 0, 1 or 2 in the implementations here, one value per view.
        /// </summary>
        int ViewIndex { get; }
        string Title { get; }
        string Guidance { get; }
        /// <summary>
        /// Every implementation here returns 0.
        /// </summary>
        int Step { get; }
        string HelpId { get; }
    }
}
