/*
 * Supplies one shared strategy object for each page of the update license wizard and its filter
 * pages, each implementing IUpdateWizardStrategy with fixed page data (view index, wizard step,
 * title and guidance label IDs, help ID) and three hooks that forward to page-specific methods on
 * the DamUpdateLicenseWizard passed in. The strategy classes hold no fields, so all page state
 * lives in that wizard object and one static instance per page can serve every call. All thirty
 * hooks share one shape: trace on entry, call the wizard, log and rethrow any exception, and trace
 * on exit in a finally block. The six pages with ViewIndex 0 to 5 report Step 1 to 6, one above
 * their view index, while the result page and the three filter pages report Step 0.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDistributeAndDelete
{
    /// <summary>
    /// Update License Wizardの各ページ戦略集
    /// </summary>
    internal class UpdateStrategies
    {
        #region Fields

        /// <summary>
        /// アプリケーション選択ページ戦略
        /// </summary>
        internal static readonly UpdateStrategies.AppSelectPageStrategy AppSelectPage = new UpdateStrategies.AppSelectPageStrategy();

        /// <summary>
        /// デバイス選択ページ戦略
        /// </summary>
        internal static readonly UpdateStrategies.DeviceSelectPageStrategy DeviceSelectPage = new UpdateStrategies.DeviceSelectPageStrategy();

        /// <summary>
        /// ライセンス選択ページ戦略
        /// </summary>
        internal static readonly UpdateStrategies.LicSelectPageStrategy LicSelectPage = new UpdateStrategies.LicSelectPageStrategy();

        /// <summary>
        /// デバイス認証ページ戦略
        /// </summary>
        internal static readonly UpdateStrategies.DeviceAuthPageStrategy DeviceAuthPage = new UpdateStrategies.DeviceAuthPageStrategy();

        /// <summary>
        /// 設定入力ページ戦略
        /// </summary>
        internal static readonly UpdateStrategies.TaskSettingPageStrategy TaskSettingPage = new UpdateStrategies.TaskSettingPageStrategy();

        /// <summary>
        /// 実施確認ページ戦略
        /// </summary>
        internal static readonly UpdateStrategies.TaskConfirmPageStrategy TaskConfirmPage = new UpdateStrategies.TaskConfirmPageStrategy();

        /// <summary>
        /// 結果表示ページ戦略
        /// </summary>
        internal static readonly UpdateStrategies.TaskResultPageStrategy TaskResultPage = new UpdateStrategies.TaskResultPageStrategy();

        /// <summary>
        /// フィルタ一覧ページ戦略
        /// </summary>
        internal static readonly UpdateStrategies.PageFilterListStrategy PageFilterList = new UpdateStrategies.PageFilterListStrategy();

        /// <summary>
        /// フィルタ作成ページ戦略
        /// </summary>
        internal static readonly UpdateStrategies.PageAddFilterStrategy PageAddFilter = new UpdateStrategies.PageAddFilterStrategy();

        /// <summary>
        /// フィルタ参照ページ戦略
        /// </summary>
        internal static readonly UpdateStrategies.PageEditFilterStrategy PageEditFilter = new UpdateStrategies.PageEditFilterStrategy();

        #endregion

        #region Initialization Methods
        /// <summary>
        /// Update License Wizard各ページの画面遷移戦略
        /// </summary>
        internal class AppSelectPageStrategy : IUpdateWizardStrategy
        {

            /// <summary>
            /// オペレーションバー初期化
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            public void InitializeOperationBar(DamUpdateLicenseWizard i_wizard)
            {
                // The entry trace is written before the try opens, so it is recorded even when the
                // wizard call below fails at once.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                // The try wraps only the single delegated call, so every exception this hook can
                // raise comes from the wizard method and passes through the logging below.
                try
                {
                    // All work on the application select page's operation bar is done by the
                    // wizard. This strategy only chooses which wizard method runs and keeps no
                    // state between calls.
                    i_wizard.AppSelectPageInitializeOperationBar();
                }
                catch (Exception ex)
                {
                    // catch (Exception) takes any exception derived from System.Exception, and
                    // ErrorString turns it into the text logged at Error level before it leaves
                    // this method.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // A bare throw rethrows the same exception object and keeps its original stack
                    // trace, which writing throw ex would not. Callers still see the exception as
                    // raised inside AppSelectPageInitializeOperationBar.
                    throw;
                }
                finally
                {
                    // The finally runs after the try completes and after the rethrow alike, so
                    // each entry trace written above has a matching TraceOutString record.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// ページ読み込み時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnLoad(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // i_active is passed on unchanged. The strategy never reads it, so whatever
                    // the caller reports about activation through a page transition reaches
                    // AppSelectPageOnLoad as it is.
                    i_wizard.AppSelectPageOnLoad(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // The exception is only logged here and never swallowed, so a failed page load
                    // still stops the caller's flow just as it would without this wrapper.
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ページの表示順序
            /// </summary>
            public int ViewIndex
            {
                // Zero is the first view index. The others count up in page order: device select
                // 1, device auth 2, license select 3, task setting 4, task confirm 5, task result
                // 6, filter list 7, and add filter and edit filter both 8.
                get { return 0; }
            }
            /// <summary>
            /// ウィザード処理の順序
            /// </summary>
            public int Step
            {
                // Step is ViewIndex plus one here (0 gives 1). The next five pages keep the same
                // offset, and the pages outside that sequence return 0 instead.
                get { return 1; }
            }
            /// <summary>
            /// タイトル名(ラベルID)
            /// </summary>
            public string Title
            {
                // The value is a label ID, per the property summary, not text shown to the user,
                // so any edit must keep it matching the key exactly as spelled.
                get { return "ApplicationSelect_asp_lblTitle"; }
            }

            /// <summary>
            /// ガイダンス(ラベルID)
            /// </summary>
            public string Guidance
            {
                // This key ends in UpdateLicenseGuidance, as do the guidance keys of the device
                // select, device auth and license select pages. The task setting and task confirm
                // pages use keys ending in asp_lblGuidance instead.
                get { return "ApplicationSelect_UpdateLicenseGuidance"; }
            }
            /// <summary>
            /// ヘルプID
            /// </summary>
            public string HelpId
            {
                // All six pages with ViewIndex 0 to 5 return HELPID_UPDATE_LICENSE, so a change to
                // that constant moves the help target of the whole numbered sequence at once.
                get { return Constants_Common.HELPID_UPDATE_LICENSE; }
            }
            /// <summary>
            /// ページレンダリング時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnPreRender(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // The pre-render hook follows the same pattern as the load hook, forwarding
                    // the caller's i_active to AppSelectPageOnPreRender unchanged.
                    i_wizard.AppSelectPageOnPreRender(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    // The exit trace is written whether AppSelectPageOnPreRender returns or
                    // throws, which keeps the trace records paired around each hook.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }
        }
        /// <summary>
        /// Update License Wizard各ページの画面遷移戦略
        /// </summary>
        internal class DeviceSelectPageStrategy : IUpdateWizardStrategy
        {
            /// <summary>
            /// オペレーションバー初期化
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            public void InitializeOperationBar(DamUpdateLicenseWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Only the target wizard method differs from the application select hook. The
                    // tracing and the rethrow behave the same, so failures from
                    // DeviceSelectPageInitializeOperationBar surface unchanged.
                    i_wizard.DeviceSelectPageInitializeOperationBar();
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // The rethrow keeps the original exception type and stack, so error handling
                    // further up sees the device select page's failure and not a wrapped one.
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ページ読み込み時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnLoad(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Delegates the device select page's load handling, passing i_active through
                    // without inspecting it.
                    i_wizard.DeviceSelectPageOnLoad(i_active);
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
            /// ページの表示順序
            /// </summary>
            public int ViewIndex
            {
                // One places this page directly after the application select page in view order.
                get { return 1; }
            }
            /// <summary>
            /// ウィザード処理の順序
            /// </summary>
            public int Step
            {
                // Two is ViewIndex 1 plus one, following the offset the application select page
                // set.
                get { return 2; }
            }
            /// <summary>
            /// タイトル名(ラベルID)
            /// </summary>
            public string Title
            {
                // The key uses the lowercase asp_lblTitle form shared by the application select,
                // task setting and task confirm titles. The device auth and license select titles
                // use Asp_LblTitle.
                get { return "DeviceSelect_asp_lblTitle"; }
            }

            /// <summary>
            /// ガイダンス(ラベルID)
            /// </summary>
            public string Guidance
            {
                // The update-license guidance key for this page. It is separate from the Title key
                // and may be changed without touching it.
                get { return "DeviceSelect_UpdateLicenseGuidance"; }
            }

            /// <summary>
            /// ヘルプID
            /// </summary>
            public string HelpId
            {
                // Shares HELPID_UPDATE_LICENSE with the other numbered wizard pages instead of
                // carrying a page-specific help ID.
                get { return Constants_Common.HELPID_UPDATE_LICENSE; }
            }
            /// <summary>
            /// ページレンダリング時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnPreRender(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Forwards the pre-render phase to DeviceSelectPageOnPreRender. Any exception
                    // is logged once here and then passed on unchanged.
                    i_wizard.DeviceSelectPageOnPreRender(i_active);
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
        /// Update License Wizard各ページの画面遷移戦略
        /// </summary>
        internal class DeviceAuthPageStrategy : IUpdateWizardStrategy
        {
            /// <summary>
            /// オペレーションバー初期化
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            public void InitializeOperationBar(DamUpdateLicenseWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Device auth page operation bar setup runs entirely in the wizard, inside the
                    // same trace and rethrow wrapper as the other hooks.
                    i_wizard.DeviceAuthPageInitializeOperationBar();
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrowing keeps a device authentication page failure visible to the caller
                    // after the Error-level log line is written.
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// ページ読み込み時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnLoad(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Forwards the load event with the caller's i_active to DeviceAuthPageOnLoad.
                    i_wizard.DeviceAuthPageOnLoad(i_active);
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
            /// ページの表示順序
            /// </summary>
            public int ViewIndex
            {
                // Field order and view order differ here: LicSelectPage is declared before
                // DeviceAuthPage among the static fields, yet this page returns 2 and the license
                // select page returns 3.
                get { return 2; }
            }
            /// <summary>
            /// ウィザード処理の順序
            /// </summary>
            public int Step
            {
                // Three is ViewIndex 2 plus one, so the device auth step comes before the license
                // select step (4).
                get { return 3; }
            }
            /// <summary>
            /// タイトル名(ラベルID)
            /// </summary>
            public string Title
            {
                // The key uses Asp_LblTitle capitalisation, unlike the asp_lblTitle form on
                // several other pages, so copy it exactly when editing.
                get { return "AuthSetting_Asp_LblTitle"; }
            }

            /// <summary>
            /// ガイダンス(ラベルID)
            /// </summary>
            public string Guidance
            {
                // Follows the UpdateLicenseGuidance naming pattern of the first four pages.
                get { return "AuthSetting_UpdateLicenseGuidance"; }
            }
            /// <summary>
            /// ヘルプID
            /// </summary>
            public string HelpId
            {
                // Returns the same shared update-license help ID as the neighbouring wizard pages.
                get { return Constants_Common.HELPID_UPDATE_LICENSE; }
            }
            /// <summary>
            /// ページレンダリング時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnPreRender(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Delegates pre-render for the device auth page. The finally below still
                    // writes the exit trace if this call throws.
                    i_wizard.DeviceAuthPageOnPreRender(i_active);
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
        /// Update License Wizard各ページの画面遷移戦略
        /// </summary>
        internal class LicSelectPageStrategy : IUpdateWizardStrategy
        {
            /// <summary>
            /// オペレーションバー初期化
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            public void InitializeOperationBar(DamUpdateLicenseWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // License select operation bar setup is handed to the wizard, so what the bar
                    // shows for this page is decided there, not here.
                    i_wizard.LicSelectPageInitializeOperationBar();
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
            /// ページ読み込み時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnLoad(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Passes i_active on to LicSelectPageOnLoad unchanged, as every OnLoad in this
                    // file does with its own wizard method.
                    i_wizard.LicSelectPageOnLoad(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // The exception propagates after logging, so the wizard is left in whatever
                    // state LicSelectPageOnLoad reached before it failed.
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ページの表示順序
            /// </summary>
            public int ViewIndex
            {
                // Three puts the license select page after device auth (2) and before task setting
                // (4), although its static field is declared earlier.
                get { return 3; }
            }
            /// <summary>
            /// ウィザード処理の順序
            /// </summary>
            public int Step
            {
                // Four is ViewIndex 3 plus one.
                get { return 4; }
            }
            /// <summary>
            /// タイトル名(ラベルID)
            /// </summary>
            public string Title
            {
                // Like the device auth title, this key uses the Asp_LblTitle capitalisation.
                get { return "LicenseSelect_Asp_LblTitle"; }
            }

            /// <summary>
            /// ガイダンス(ラベルID)
            /// </summary>
            public string Guidance
            {
                // The last of the four guidance keys that end in UpdateLicenseGuidance. The pages
                // from task setting onward use other key forms.
                get { return "LicenseSelect_UpdateLicenseGuidance"; }
            }
            /// <summary>
            /// ヘルプID
            /// </summary>
            public string HelpId
            {
                // Help for this page resolves through the same HELPID_UPDATE_LICENSE constant as
                // the earlier pages.
                get { return Constants_Common.HELPID_UPDATE_LICENSE; }
            }
            /// <summary>
            /// ページレンダリング時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnPreRender(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Forwards pre-render to LicSelectPageOnPreRender inside the common trace, log
                    // and rethrow wrapper.
                    i_wizard.LicSelectPageOnPreRender(i_active);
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
        /// Update License Wizard各ページの画面遷移戦略
        /// </summary>
        internal class TaskSettingPageStrategy : IUpdateWizardStrategy
        {
            /// <summary>
            /// オペレーションバー初期化
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            public void InitializeOperationBar(DamUpdateLicenseWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Task setting operation bar setup is delegated to the wizard, with no state
                    // kept in this strategy between calls.
                    i_wizard.TaskSettingPageInitializeOperationBar();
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
            /// ページ読み込み時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnLoad(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Delegates the task setting page's load handling and passes the activation
                    // flag through unread.
                    i_wizard.TaskSettingPageOnLoad(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows after logging, so a failed task setting load reaches the caller
                    // with its original stack trace.
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ページの表示順序
            /// </summary>
            public int ViewIndex
            {
                // Four is the fifth view index, after license select.
                get { return 4; }
            }
            /// <summary>
            /// ウィザード処理の順序
            /// </summary>
            public int Step
            {
                // Five is ViewIndex 4 plus one.
                get { return 5; }
            }
            /// <summary>
            /// タイトル名(ラベルID)
            /// </summary>
            public string Title
            {
                // Returns the lowercase asp_lblTitle form of the title key.
                get { return "TaskSetting_asp_lblTitle"; }
            }

            /// <summary>
            /// ガイダンス(ラベルID)
            /// </summary>
            public string Guidance
            {
                // Unlike the first four pages, this guidance key ends in asp_lblGuidance rather
                // than UpdateLicenseGuidance. The task confirm page uses the same form.
                get { return "TaskSetting_asp_lblGuidance"; }
            }
            /// <summary>
            /// ヘルプID
            /// </summary>
            public string HelpId
            {
                // Still part of the update-license help group, sharing HELPID_UPDATE_LICENSE with
                // the pages before it.
                get { return Constants_Common.HELPID_UPDATE_LICENSE; }
            }
            /// <summary>
            /// ページレンダリング時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnPreRender(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Pre-render for the task setting page goes to TaskSettingPageOnPreRender with
                    // i_active unchanged.
                    i_wizard.TaskSettingPageOnPreRender(i_active);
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
        /// Update License Wizard各ページの画面遷移戦略
        /// </summary>
        internal class TaskConfirmPageStrategy : IUpdateWizardStrategy
        {
            /// <summary>
            /// オペレーションバー初期化
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            public void InitializeOperationBar(DamUpdateLicenseWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Task confirm operation bar setup is delegated like the others. The strategy
                    // adds only tracing and error logging around it.
                    i_wizard.TaskConfirmPageInitializeOperationBar();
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
            /// ページ読み込み時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnLoad(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Forwards the confirm page's load event and its activation flag to
                    // TaskConfirmPageOnLoad.
                    i_wizard.TaskConfirmPageOnLoad(i_active);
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
            /// ページの表示順序
            /// </summary>
            public int ViewIndex
            {
                // Five is the last view index in the numbered sequence before the result page (6).
                get { return 5; }
            }
            /// <summary>
            /// ウィザード処理の順序
            /// </summary>
            public int Step
            {
                // Six is the highest Step value any strategy here returns, and this is the last
                // page that keeps the ViewIndex-plus-one offset.
                get { return 6; }
            }
            /// <summary>
            /// タイトル名(ラベルID)
            /// </summary>
            public string Title
            {
                // Returns the task confirm page's title label ID in the asp_lblTitle form.
                get { return "TaskConfirm_asp_lblTitle"; }
            }

            /// <summary>
            /// ガイダンス(ラベルID)
            /// </summary>
            public string Guidance
            {
                // Uses the asp_lblGuidance key form, matching the task setting page.
                get { return "TaskConfirm_asp_lblGuidance"; }
            }
            /// <summary>
            /// ヘルプID
            /// </summary>
            public string HelpId
            {
                // The last page in the file that returns HELPID_UPDATE_LICENSE. The pages after it
                // return null or filter-specific help IDs.
                get { return Constants_Common.HELPID_UPDATE_LICENSE; }
            }
            /// <summary>
            /// ページレンダリング時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnPreRender(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Delegates pre-render for the confirm page. Logging and rethrow behave
                    // exactly as in the other hooks.
                    i_wizard.TaskConfirmPageOnPreRender(i_active);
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
        /// Update License Wizard各ページの画面遷移戦略
        /// </summary>
        internal class TaskResultPageStrategy : IUpdateWizardStrategy
        {
            /// <summary>
            /// オペレーションバー初期化
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            public void InitializeOperationBar(DamUpdateLicenseWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Result page operation bar setup is still delegated through the same wrapper,
                    // even though this page's Step breaks the numbered pattern.
                    i_wizard.TaskResultPageInitializeOperationBar();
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
            /// ページ読み込み時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnLoad(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Forwards the result page's load and the caller's i_active to
                    // TaskResultPageOnLoad.
                    i_wizard.TaskResultPageOnLoad(i_active);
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
            /// ページの表示順序
            /// </summary>
            public int ViewIndex
            {
                // Six follows task confirm (5) in view order.
                get { return 6; }
            }
            /// <summary>
            /// ウィザード処理の順序
            /// </summary>
            public int Step
            {
                // Zero ends the ViewIndex-plus-one offset (6 would otherwise give 7). The result
                // page shares Step 0 with the three filter pages.
                get { return 0; }
            }
            /// <summary>
            /// タイトル名(ラベルID)
            /// </summary>
            public string Title
            {
                // The title key has the RegistTask prefix, not a TaskResult prefix, so a search
                // for this page's label must use this exact string.
                get { return "RegistTask_asp_lblTitle"; }
            }

            /// <summary>
            /// ガイダンス(ラベルID)
            /// </summary>
            public string Guidance
            {
                // The only strategy whose Guidance returns string.Empty rather than a label ID.
                get { return string.Empty; }
            }
            /// <summary>
            /// ヘルプID
            /// </summary>
            public string HelpId
            {
                // The only HelpId in the file that returns null, so any code reading HelpId
                // through IUpdateWizardStrategy can receive null from this page.
                get { return null; }
            }
            /// <summary>
            /// ページレンダリング時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnPreRender(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Pre-render for the result page goes to TaskResultPageOnPreRender inside the
                    // common trace and rethrow wrapper.
                    i_wizard.TaskResultPageOnPreRender(i_active);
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
        /// Update License Wizard各ページの画面遷移戦略
        /// </summary>
        internal class PageFilterListStrategy : IUpdateWizardStrategy
        {
            /// <summary>
            /// オペレーションバー初期化
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            public void InitializeOperationBar(DamUpdateLicenseWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Filter list operation bar setup is delegated to the same wizard object that
                    // handles the update-license pages.
                    i_wizard.PageFilterListInitializeOperationBar();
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
            /// ページ読み込み時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnLoad(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Forwards the filter list load event with i_active unchanged to
                    // PageFilterListOnLoad.
                    i_wizard.PageFilterListOnLoad(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // The rethrow means a filter list load failure propagates out of this hook
                    // after its Error-level log entry.
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ページの表示順序
            /// </summary>
            public int ViewIndex
            {
                // Seven comes directly after the result page in view order.
                get { return 7; }
            }
            /// <summary>
            /// ウィザード処理の順序
            /// </summary>
            public int Step
            {
                // Zero, like the result page and the other filter pages, keeps this page out of
                // the 1 to 6 step numbering.
                get { return 0; }
            }
            /// <summary>
            /// タイトル名(ラベルID)
            /// </summary>
            public string Title
            {
                // The filter keys drop the asp_lbl part and use a plain Title suffix.
                get { return "FilterList_Title"; }
            }

            /// <summary>
            /// ガイダンス(ラベルID)
            /// </summary>
            public string Guidance
            {
                // A guidance label ID with the plain FilterList prefix.
                get { return "FilterList_Guidance"; }
            }
            /// <summary>
            /// ヘルプID
            /// </summary>
            public string HelpId
            {
                // HELPID_SET_MYFILTER differs from the wizard pages' help ID, so this page's help
                // target is set separately.
                get { return Constants_Common.HELPID_SET_MYFILTER; }
            }
            /// <summary>
            /// ページレンダリング時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnPreRender(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Forwards pre-render to PageFilterListOnPreRender. The exit trace below runs
                    // even if it throws.
                    i_wizard.PageFilterListOnPreRender(i_active);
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
        /// Update License Wizard各ページの画面遷移戦略
        /// </summary>
        internal class PageAddFilterStrategy : IUpdateWizardStrategy
        {
            /// <summary>
            /// オペレーションバー初期化
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            public void InitializeOperationBar(DamUpdateLicenseWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // The add filter page's operation bar setup is delegated through the same
                    // wrapper as the list page.
                    i_wizard.PageAddFilterInitializeOperationBar();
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
            /// ページ読み込み時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnLoad(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Passes the add filter page's load event and i_active unchanged to
                    // PageAddFilterOnLoad.
                    i_wizard.PageAddFilterOnLoad(i_active);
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
            /// ページの表示順序
            /// </summary>
            public int ViewIndex
            {
                // Returns 8, the same value as PageEditFilterStrategy, so ViewIndex alone does not
                // tell these two pages apart. Their Title, Guidance and delegated wizard methods
                // differ.
                get { return 8; }
            }
            /// <summary>
            /// ウィザード処理の順序
            /// </summary>
            public int Step
            {
                // Zero, shared with the other filter pages and the result page.
                get { return 0; }
            }
            /// <summary>
            /// タイトル名(ラベルID)
            /// </summary>
            public string Title
            {
                // The add page's keys use the FilterDetail prefix, while the edit page's keys use
                // FilterEdit.
                get { return "FilterDetail_Title"; }
            }

            /// <summary>
            /// ガイダンス(ラベルID)
            /// </summary>
            public string Guidance
            {
                // The guidance key pairs with the FilterDetail title above.
                get { return "FilterDetail_Guidance"; }
            }
            /// <summary>
            /// ヘルプID
            /// </summary>
            public string HelpId
            {
                // HELPID_ADD_EDIT_MYFILTER is shared with the edit filter page but not with the
                // filter list page.
                get { return Constants_Common.HELPID_ADD_EDIT_MYFILTER; }
            }
            /// <summary>
            /// ページレンダリング時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnPreRender(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Delegates pre-render for the add filter page to PageAddFilterOnPreRender.
                    i_wizard.PageAddFilterOnPreRender(i_active);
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
        /// Update License Wizard各ページの画面遷移戦略
        /// </summary>
        internal class PageEditFilterStrategy : IUpdateWizardStrategy
        {
            /// <summary>
            /// オペレーションバー初期化
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            public void InitializeOperationBar(DamUpdateLicenseWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Edit filter operation bar setup goes to its own wizard method, separate from
                    // the add page's, although both report ViewIndex 8.
                    i_wizard.PageEditFilterInitializeOperationBar();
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
            /// ページ読み込み時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnLoad(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // Forwards the edit filter load event with the caller's activation flag to
                    // PageEditFilterOnLoad.
                    i_wizard.PageEditFilterOnLoad(i_active);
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
            /// ページの表示順序
            /// </summary>
            public int ViewIndex
            {
                // Eight is the highest view index in the file, returned by both this page and the
                // add filter page.
                get { return 8; }
            }
            /// <summary>
            /// ウィザード処理の順序
            /// </summary>
            public int Step
            {
                // Zero, as for every page outside the numbered wizard steps.
                get { return 0; }
            }
            /// <summary>
            /// タイトル名(ラベルID)
            /// </summary>
            public string Title
            {
                // The FilterEdit prefix separates this page's labels from the add page's
                // FilterDetail keys.
                get { return "FilterEdit_Title"; }
            }

            /// <summary>
            /// ガイダンス(ラベルID)
            /// </summary>
            public string Guidance
            {
                // The edit page's guidance label ID, paired with the FilterEdit title.
                get { return "FilterEdit_Guidance"; }
            }
            /// <summary>
            /// ヘルプID
            /// </summary>
            public string HelpId
            {
                // Returns the add/edit filter help constant, the same value as
                // PageAddFilterStrategy.
                get { return Constants_Common.HELPID_ADD_EDIT_MYFILTER; }
            }
            /// <summary>
            /// ページレンダリング時の処理
            /// </summary>
            /// <param name="i_wizard">ラップされたウィザード</param>
            /// <param name="i_active">画面遷移でアクティブになったかどうか</param>
            public void OnPreRender(DamUpdateLicenseWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceInString());

                try
                {
                    // The last delegated hook, forwarding pre-render to PageEditFilterOnPreRender
                    // with i_active unchanged.
                    i_wizard.PageEditFilterOnPreRender(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows after logging, which keeps this hook's failure behaviour the same
                    // as the other twenty-nine hooks.
                    throw;
                }
                finally
                {
                    // Closes the trace pair for the edit filter pre-render whether or not the
                    // wizard call threw.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Trace, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion
    }
}
