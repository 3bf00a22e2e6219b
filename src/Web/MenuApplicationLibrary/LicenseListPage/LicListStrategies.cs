/*
 * Defines three strategy objects for the license list page, one per view: the license list,
 * license file import and import result. Each strategy forwards its three lifecycle calls
 * (operation-bar setup, load and pre-render) to the matching method on the page it is given. Every
 * forwarded call is wrapped in trace-in and trace-out logging, and any exception is logged at
 * Error level before being rethrown. Read-only properties give each view's index, title key,
 * guidance key, step number and help identifier. A caller that holds an ILicListStrategy can drive
 * whichever view is current without branching on which one it is.
 */
using System;
using System.Web.UI.WebControls;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationLibrary.LicenseListPage
{
    /// <summary>
    /// <h1> [DamLicenseListPage] ストラテジー定義</h1>
    /// </summary>
    internal class LicListStrategies
    {
        /// <summary>
        /// Each strategy has no fields and acts only on the page passed to it, so one static
        /// instance per view can serve every page instance.
        /// </summary>
        internal static readonly LicListStrategy LicList = new LicListStrategy();
        internal static readonly FileImportPageStrategy FileImportPage = new FileImportPageStrategy();
        internal static readonly ResultPageStrategy ResultPage = new ResultPageStrategy();

        /// <summary>
        /// ライセンスビュー状態ストラテジークラス
        /// </summary>
        internal class LicListStrategy : ILicListStrategy
        {
            /// <summary>
            /// Hands off to the page's LicListInitializeBars. The catch logs the exception at Error
            /// level, and the bare throw rethrows it with its original stack trace. The finally
            /// block writes the trace-out line whether the call succeeds or fails.
            /// </summary>
            public void InitializeOperationBar(DamLicenseListPage i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try {

                    i_wizard.LicListInitializeBars();
                }
                catch (Exception ex) {

                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally {
                    
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// Passes i_active to the page's LicListOnLoad unchanged, so this strategy adds no
            /// logic beyond the shared trace and error handling.
            /// </summary>
            public void OnLoad(DamLicenseListPage i_wizard, Boolean i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try {
                    
                    i_wizard.LicListOnLoad(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// The interface describes this as the MultiView.ActiveViewIndex. The three strategies
            /// return 0, 1 and 2 (list, import, result), so these numbers must match the order of
            /// the views.
            /// </summary>
            public Int32 ViewIndex
            {
                get { return 0; }
            }

            public string Title
            {
                // Title returns a key-like string, not literal text.
                get { return "LicenseList_asp_lblTitle"; }
            }

            public string Guidance
            {
                get { return "LicenseList_asp_lblGuidance"; }
            }

            /// <summary>
            /// All three strategies return 0 for Step.
            /// </summary>
            public Int32 Step
            {
                get { return 0; }
            }

            public string HelpId
            {
                get { return Constants_Common.HELPID_LICENSELIST; }
            }


            /// <summary>
            /// Forwards to LicListOnPreRender with the same trace-in, error-log-and-rethrow and
            /// trace-out wrapping as the other two lifecycle methods.
            /// </summary>
            public void OnPreRender(DamLicenseListPage i_wizard, Boolean i_active) {

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    i_wizard.LicListOnPreRender(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }
        }

        /// <summary>
        /// ライセンスファイル取込ビュー状態ストラテジークラス
        /// </summary>
        internal class FileImportPageStrategy : ILicListStrategy
        {
            /// <summary>
            /// The file import view calls FileImportPageInitializeBar, which is singular, while the
            /// list view calls LicListInitializeBars. Each strategy is bound to its own page method
            /// name.
            /// </summary>
            public void InitializeOperationBar(DamLicenseListPage i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try {
                    
                    i_wizard.FileImportPageInitializeBar();
                }
                catch (Exception ex) {

                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally {
                    
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// Passes i_active unchanged to FileImportPageOnLoad; an exception is logged and
            /// rethrown, and trace-out is written in every case.
            /// </summary>
            public void OnLoad(DamLicenseListPage i_wizard, Boolean i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try {
                    
                    i_wizard.FileImportPageOnLoad(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// Index 1 selects the second view, the license file import form.
            /// </summary>
            public Int32 ViewIndex
            {
                get { return 1; }
            }

            public string Title
            {
                get { return "AddLicenseFile_asp_lblTitle"; }
            }

            public string Guidance
            {
                get { return "AddLicenseFile_asp_lblGuidance"; }
            }

            public Int32 Step
            {
                get { return 0; }
            }

            public string HelpId
            {
                // The import view uses its own help constant, separate from the list view's
                // HELPID_LICENSELIST.
                get { return Constants_Common.HELPID_ADD_LICENSEFILE; }
            }


            public void OnPreRender(DamLicenseListPage i_wizard, Boolean i_active) {

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    i_wizard.FileImportPageOnPreRender(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }
        }

        /// <summary>
        /// 結果表示ビュー状態ストラテジークラス
        /// </summary>
        internal class ResultPageStrategy : ILicListStrategy
        {
            /// <summary>
            /// The result view sets up its bar through ResultPageInitializeBar, using the same
            /// logging wrapper.
            /// </summary>
            public void InitializeOperationBar(DamLicenseListPage i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try {
                    
                    i_wizard.ResultPageInitializeBar();
                }
                catch (Exception ex) {

                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally {
                    
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }

            public void OnLoad(DamLicenseListPage i_wizard, Boolean i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try {
                    
                    i_wizard.ResultPageOnLoad(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }

            public Int32 ViewIndex
            {
                // Index 2 selects the third view, which shows the import result.
                get { return 2; }
            }

            public string Title
            {
                get { return "AddLicenseFile_Result_asp_lblTitle"; }
            }

            public string Guidance
            {
                // The result view has no guidance and returns an empty string, not null. A
                // consumer that tests for null will still see a value here.
                get { return string.Empty; }
            }

            public Int32 Step
            {
                get { return 0; }
            }

            public string HelpId
            {
                // Unlike the other two strategies, which return constants, the result view returns
                // null for HelpId. Any code that reads HelpId has to handle null.
                get { return null; }
            }

            /// <summary>
            /// Forwards to ResultPageOnPreRender, logging and rethrowing any exception, with
            /// trace-out always written.
            /// </summary>
            public void OnPreRender(DamLicenseListPage i_wizard, Boolean i_active) {

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    i_wizard.ResultPageOnPreRender(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }
        }
    }

    /// <summary>
    /// ライセンス管理取込ビュー状態ストラテジー定義
    /// </summary>
    internal interface ILicListStrategy
    {
        /// <summary>
        /// Implementations receive the page on every call instead of storing it, which is what lets
        /// the shared static instances work for any page.
        /// </summary>
        void InitializeOperationBar(DamLicenseListPage i_wizard);
        /// <summary>
        /// i_active is passed straight through to the page method that each implementation targets.
        /// </summary>
        void OnLoad(DamLicenseListPage i_wizard, Boolean i_active);
        void OnPreRender(DamLicenseListPage i_wizard, Boolean i_active);

        /// <summary>
        /// Each implementation returns a fixed index, one per view.
        /// </summary>
        Int32 ViewIndex { get; }    // MultiView.ActiveViewIndex
        string Title { get; }// 表示タイトル
        string Guidance { get; } // 表示ガイダンス
        Int32 Step { get; }// ステップ定義
        string HelpId { get; }// ヘルプID
    }
}
