/*
 * Supplies one strategy object per screen of the backup-retrieve wizard, so the wizard can ask the
 * current strategy for page-specific behaviour and header data instead of branching on the page
 * itself. Each nested strategy implements IBackupRetrieveWizardStrategy. Its three lifecycle
 * methods (operation-bar setup, load and pre-render) forward to a matching page-specific method on
 * the DamBackupRetrieveWizard passed in, and its properties return constants for the view index,
 * header step, title and guidance resource IDs and help ID. No strategy class declares a field, so
 * one shared static instance of each is exposed below and all per-request state lives in the
 * wizard argument. Every forwarding method wraps its call in the same pattern: trace in, trace and
 * rethrow any error, trace out.
 */
using System;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuSettingDistributeAndDelete
{
    /// <summary>
    /// バックアップ・リストア画面ページングのためStrategyクラス群
    /// </summary>
    class BackupRetrieveStrategies
    {
        /// <summary>
        /// The constructor does nothing. Everything else in this outer class is static or nested,
        /// so callers reach the strategies through the static fields below rather than through an
        /// instance.
        /// </summary>
        public BackupRetrieveStrategies()
        {
        }

        /// <summary>
        /// Shared singletons, created by the static field initializers before any of them is first
        /// read. No strategy class holds a field, so one instance can serve every wizard and
        /// request without carrying state from one to another. readonly keeps each reference fixed
        /// once initialized.
        /// </summary>
        internal static readonly DeviceSelectPageStrategy DeviceSelectPage = new DeviceSelectPageStrategy();
        /// <summary>
        /// The device-authentication step comes between device selection and backup-target
        /// selection in the PAGE_VIEW_INDEX and HEADER_GUIDANCE_STEP members its properties return.
        /// </summary>
        internal static readonly DeviceAuthPageStrategy DeviceAuthPage = new DeviceAuthPageStrategy();
        /// <summary>
        /// This page's Title key ends in RetrieveBackupTitle rather than the asp_lblTitle form used
        /// by the device and task pages.
        /// </summary>
        internal static readonly BackupTargetSelectPageStrategy BackupTargetSelectPage = new BackupTargetSelectPageStrategy();
        internal static readonly TaskSettingPageStrategy TaskSettingPage = new TaskSettingPageStrategy();
        internal static readonly TaskConfirmPageStrategy TaskConfirmPage = new TaskConfirmPageStrategy();
        /// <summary>
        /// The result page is the only retrieve-flow strategy with no header step, an empty
        /// guidance key and a null help ID; see its properties.
        /// </summary>
        internal static readonly TaskResultPageStrategy TaskResultPage = new TaskResultPageStrategy();
        /// <summary>
        /// The three filter strategies below report HEADER_GUIDANCE_STEP.None and use filter help
        /// IDs instead of HELPID_RETRIEVE_BACKUP, so they stand outside the numbered header guide.
        /// </summary>
        internal static readonly PageFilterListStrategy PageFilterList = new PageFilterListStrategy();
        internal static readonly PageAddFilterStrategy PageAddFilter = new PageAddFilterStrategy();
        /// <summary>
        /// The edit-filter strategy returns the same ViewIndex as the add-filter one, so both show
        /// the same view control and differ only in title, guidance and the wizard methods they
        /// forward to.
        /// </summary>
        internal static readonly PageEditFilterStrategy PageEditFilter = new PageEditFilterStrategy();

        #region 機器選択画面用Strategy
        /// <summary>
        /// 機器選択画面用Strategy
        /// </summary>
        internal class DeviceSelectPageStrategy : IBackupRetrieveWizardStrategy
        {
            /// <summary>
            /// オペレーションバーを初期化します。
            /// </summary>
            /// <param name="i_wizard"></param>
            public void InitializeOperationBar(DamBackupRetrieveWizard i_wizard)
            {
                // Writing the entry trace first means the log records the call even when the
                // delegated work throws.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                // The try block holds only the single forwarding call, so any exception caught
                // here comes from the wizard's page method or from a null wizard.
                try
                {
                    // Delegates to the wizard's device-selection operation-bar setup. Because the
                    // strategy is stateless, everything this setup reads or changes lives in
                    // i_wizard. A null i_wizard raises NullReferenceException here, and the catch
                    // below logs it and rethrows it.
                    i_wizard.DeviceSelectPageInitializeOperationBar();
                }
                catch (Exception ex)
                {
                    // Logs the exception at ERROR level before it leaves this method, so the
                    // failure is recorded at the strategy layer whatever the caller then does with
                    // it.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    // A bare throw rethrows the same exception object with its original stack
                    // trace, so the log and the caller both see where inside the wizard it failed.
                    // Writing throw ex would instead reset the trace to this point.
                    throw;
                }
                finally
                {
                    // The finally block runs on success and on failure alike, so every entry trace
                    // written by this method is paired with an exit trace.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ページ（タブ）表示アクティベート時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            public void OnLoad(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                // Same trace wrapper as InitializeOperationBar; only the wizard method called
                // inside differs.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Passes i_active through unchanged. The strategy never inspects it, so the
                    // wizard's page method alone decides what to do when this page is or is not
                    // the active one.
                    i_wizard.DeviceSelectPageOnLoad(i_active);
                }
                catch (Exception ex)
                {
                    // Errors from the load handler are logged here and then rethrown, so a
                    // page-load failure still reaches the caller.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }


            /// <summary>
            /// ウィザードビューページコントロールを指定するインデックスを取得します。
            /// </summary>
            public int ViewIndex
            {
                // Casts the wizard's PAGE_VIEW_INDEX member to int, so the result follows that
                // enum. Renumbering or reordering the enum changes which view control this
                // strategy selects.
                get { return (int)DamBackupRetrieveWizard.PAGE_VIEW_INDEX.DeviceSelect; }
            }

            /// <summary>
            /// ヘッダガイドのリストの表示ステップインデックスを取得します。
            /// </summary>
            public int Step
            {
                // Step comes from a different enum than ViewIndex, so a page's view position and
                // its header step number need not agree. Pages outside the numbered guide return
                // None instead.
                get { return (int)DamBackupRetrieveWizard.HEADER_GUIDANCE_STEP.DeviceSelect; }
            }

            /// <summary>
            /// ヘッダ部のタイトルリソースIDを取得します。
            /// </summary>
            public string Title
            {
                // Returns a resource ID, per the property summary, not display text. The key is a
                // string literal, so a misspelt key is not caught at compile time.
                get { return "DeviceSelect_asp_lblTitle"; }
            }

            /// <summary>
            /// ヘッダ部のガイダンスリソースIDを取得します。
            /// </summary>
            public string Guidance
            {
                // Like Title, this is a literal resource key. Renaming the resource entry requires
                // changing this string too.
                get { return "DeviceSelect_RetrieveBackupGuidance"; }
            }

            /// <summary>
            /// ヘルプIDを取得します。
            /// </summary>
            public string HelpId
            {
                // The device, auth, target, setting and confirm pages all return
                // HELPID_RETRIEVE_BACKUP. Only the result page (null) and the filter pages return
                // something else.
                get { return Constants_Common.HELPID_RETRIEVE_BACKUP; }
            }

            /// <summary>
            /// ページ（タブ）表示OnPreRender時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            /// <param name="i_active"></param>
            public void OnPreRender(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                // OnPreRender uses the same trace-and-rethrow wrapper as OnLoad and takes the same
                // i_active flag.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Forwards to the device-selection pre-render handler. It runs in the wizard's
                    // pre-render phase, separately from the load handler above.
                    i_wizard.DeviceSelectPageOnPreRender(i_active);
                }
                catch (Exception ex)
                {
                    // Logged and rethrown like the other handlers, so a pre-render failure is not
                    // swallowed.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }

        }
        #endregion

        #region 機器認証ページ用Strategy
        /// <summary>
        /// 機器認証ページ用Strategy
        /// </summary>
        internal class DeviceAuthPageStrategy : IBackupRetrieveWizardStrategy
        {
            /// <summary>
            /// オペレーションバーを初期化します。
            /// </summary>
            /// <param name="i_wizard"></param>
            public void InitializeOperationBar(DamBackupRetrieveWizard i_wizard)
            {
                // Each strategy method traces its own entry, so the log shows which page's handler
                // ran.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // The wizard methods for this page use a Page prefix (PageDeviceAuth…), unlike
                    // the …Page naming of the device-selection methods. Each strategy names its
                    // own wizard method, so the two naming styles must be kept in step with the
                    // wizard.
                    i_wizard.PageDeviceAuthInitializeOperationBar();
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ページ（タブ）表示アクティベート時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            public void OnLoad(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Forwards the load event and i_active to the device-authentication handler on
                    // the wizard.
                    i_wizard.PageDeviceAuthOnLoad(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ウィザードビューページコントロールを指定するインデックスを取得します。
            /// </summary>
            public int ViewIndex
            {
                // Maps this strategy to the DeviceAuth member of PAGE_VIEW_INDEX.
                get { return (int)DamBackupRetrieveWizard.PAGE_VIEW_INDEX.DeviceAuth; }
            }

            /// <summary>
            /// ヘッダガイドのリストの表示ステップインデックスを取得します。
            /// </summary>
            public int Step
            {
                // The DeviceAuth header step, so the guide shows authentication as its own
                // numbered step.
                get { return (int)DamBackupRetrieveWizard.HEADER_GUIDANCE_STEP.DeviceAuth; }
            }

            /// <summary>
            /// ヘッダ部のタイトルリソースIDを取得します。
            /// </summary>
            public string Title
            {
                // Title resource key for the authentication page.
                get { return "DeviceAuth_asp_lblTitle"; }
            }

            /// <summary>
            /// ヘッダ部のガイダンスリソースIDを取得します。
            /// </summary>
            public string Guidance
            {
                // The guidance key has a RetrieveBackupGuidance suffix, as do the device-selection
                // and backup-target guidance keys.
                get { return "DeviceAuth_RetrieveBackupGuidance"; }
            }

            /// <summary>
            /// ヘルプIDを取得します。
            /// </summary>
            public string HelpId
            {
                // Same help ID as the other retrieve-flow pages.
                get { return Constants_Common.HELPID_RETRIEVE_BACKUP; }
            }

            /// <summary>
            /// ページ（タブ）表示OnPreRender時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            /// <param name="i_active"></param>
            public void OnPreRender(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Forwards pre-render to the authentication page handler; exceptions are
                    // logged and rethrown below.
                    i_wizard.PageDeviceAuthOnPreRender(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }

        }
        #endregion

        #region バックアップ復元対象決定用Strategy
        /// <summary>
        /// バックアップ復元対象決定用Strategy
        /// </summary>
        internal class BackupTargetSelectPageStrategy : IBackupRetrieveWizardStrategy
        {
            /// <summary>
            /// オペレーションバーを初期化します。
            /// </summary>
            /// <param name="i_wizard"></param>
            public void InitializeOperationBar(DamBackupRetrieveWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Delegates operation-bar setup to the backup-target page's handler on the
                    // wizard.
                    i_wizard.BackupTargetSelectPageInitializeOperationBar();
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ページ（タブ）表示アクティベート時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            /// <param name="i_active"></param>
            public void OnLoad(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Forwards the load event and i_active to the backup-target page handler.
                    i_wizard.BackupTargetSelectPageOnLoad(i_active);
                }
                catch (Exception ex)
                {
                    // Logs the load failure before rethrowing it unchanged.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ウィザードビューページコントロールを指定するインデックスを取得します。
            /// </summary>
            public int ViewIndex
            {
                // Maps this strategy to the BackupTargetSelect view.
                get { return (int)DamBackupRetrieveWizard.PAGE_VIEW_INDEX.BackupTargetSelect; }
            }

            /// <summary>
            /// ヘッダガイドのリストの表示ステップインデックスを取得します。
            /// </summary>
            public int Step
            {
                // The BackupTargetSelect header step.
                get { return (int)DamBackupRetrieveWizard.HEADER_GUIDANCE_STEP.BackupTargetSelect; }
            }

            /// <summary>
            /// ヘッダ部のタイトルリソースIDを取得します。
            /// </summary>
            public string Title
            {
                // Unlike the device and task pages, whose title keys end in asp_lblTitle, this key
                // has a RetrieveBackupTitle suffix, so a renamed resource must be matched here.
                get { return "BackupTargetSelect_RetrieveBackupTitle"; }
            }

            /// <summary>
            /// ヘッダ部のガイダンスリソースIDを取得します。
            /// </summary>
            public string Guidance
            {
                // Guidance key for selecting the backup to restore.
                get { return "BackupTargetSelect_RetrieveBackupGuidance"; }
            }

            /// <summary>
            /// ヘルプIDを取得します。
            /// </summary>
            public string HelpId
            {
                get { return Constants_Common.HELPID_RETRIEVE_BACKUP; }
            }

            /// <summary>
            /// ページ（タブ）表示OnPreRender時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            /// <param name="i_active"></param>
            public void OnPreRender(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Forwards pre-render to the backup-target page handler.
                    i_wizard.BackupTargetSelectPageOnPreRender(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion

        #region タスク設定ページ用Strategy
        /// <summary>
        /// タスク設定ページ用Strategy
        /// </summary>
        internal class TaskSettingPageStrategy : IBackupRetrieveWizardStrategy
        {
            /// <summary>
            /// オペレーションバーを初期化します。
            /// </summary>
            /// <param name="i_wizard"></param>
            public void InitializeOperationBar(DamBackupRetrieveWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Delegates operation-bar setup to the task-setting page handler on the
                    // wizard.
                    i_wizard.TaskSettingPageInitializeOperationBar();
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ページ（タブ）表示アクティベート時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            /// <param name="i_active"></param>
            public void OnLoad(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Forwards the load event and i_active to the task-setting page handler.
                    i_wizard.TaskSettingPageOnLoad(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ウィザードビューページコントロールを指定するインデックスを取得します。
            /// </summary>
            public int ViewIndex
            {
                // Maps this strategy to the TaskSetting view.
                get { return (int)DamBackupRetrieveWizard.PAGE_VIEW_INDEX.TaskSetting; }
            }

            /// <summary>
            /// ヘッダガイドのリストの表示ステップインデックスを取得します。
            /// </summary>
            public int Step
            {
                // The TaskSetting header step.
                get { return (int)DamBackupRetrieveWizard.HEADER_GUIDANCE_STEP.TaskSetting; }
            }

            /// <summary>
            /// ヘッダ部のタイトルリソースIDを取得します。
            /// </summary>
            public string Title
            {
                // Title key in the asp_lblTitle form, like the device pages.
                get { return "TaskSetting_asp_lblTitle"; }
            }

            /// <summary>
            /// ヘッダ部のガイダンスリソースIDを取得します。
            /// </summary>
            public string Guidance
            {
                // The task-setting and task-confirm guidance keys use the asp_lblGuidance form
                // rather than a RetrieveBackup suffix.
                get { return "TaskSetting_asp_lblGuidance"; }
            }

            /// <summary>
            /// ヘルプIDを取得します。
            /// </summary>
            public string HelpId
            {
                get { return Constants_Common.HELPID_RETRIEVE_BACKUP; }
            }

            /// <summary>
            /// ページ（タブ）表示OnPreRender時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            /// <param name="i_active"></param>
            public void OnPreRender(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Forwards pre-render to the task-setting page handler; the finally block
                    // below still writes the exit trace if it throws.
                    i_wizard.TaskSettingPageOnPreRender(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion

        #region タスク確認ページ用Strategy
        /// <summary>
        /// タスク確認ページ用Strategy
        /// </summary>
        internal class TaskConfirmPageStrategy : IBackupRetrieveWizardStrategy
        {
            /// <summary>
            /// オペレーションバーを初期化します。
            /// </summary>
            /// <param name="i_wizard"></param>
            public void InitializeOperationBar(DamBackupRetrieveWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Delegates operation-bar setup to the task-confirm page handler.
                    i_wizard.TaskConfirmPageInitializeOperationBar();
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ページ（タブ）表示アクティベート時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            public void OnLoad(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Forwards the load event and i_active to the task-confirm page handler.
                    i_wizard.TaskConfirmPageOnLoad(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ウィザードビューページコントロールを指定するインデックスを取得します。
            /// </summary>
            public int ViewIndex
            {
                // Maps this strategy to the TaskConfirm view.
                get { return (int)DamBackupRetrieveWizard.PAGE_VIEW_INDEX.TaskConfirm; }
            }

            /// <summary>
            /// ヘッダガイドのリストの表示ステップインデックスを取得します。
            /// </summary>
            public int Step
            {
                // The TaskConfirm header step, the last numbered step this class returns; the
                // result page that follows reports None.
                get { return (int)DamBackupRetrieveWizard.HEADER_GUIDANCE_STEP.TaskConfirm; }
            }

            /// <summary>
            /// ヘッダ部のタイトルリソースIDを取得します。
            /// </summary>
            public string Title
            {
                // Title resource key for the confirmation page.
                get { return "TaskConfirm_asp_lblTitle"; }
            }

            /// <summary>
            /// ヘッダ部のガイダンスリソースIDを取得します。
            /// </summary>
            public string Guidance
            {
                // Guidance key in the asp_lblGuidance form, like the task-setting page.
                get { return "TaskConfirm_asp_lblGuidance"; }
            }

            /// <summary>
            /// ヘルプIDを取得します。
            /// </summary>
            public string HelpId
            {
                get { return Constants_Common.HELPID_RETRIEVE_BACKUP; }
            }

            /// <summary>
            /// ページ（タブ）表示OnPreRender時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            /// <param name="i_active"></param>
            public void OnPreRender(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Forwards pre-render to the task-confirm page handler.
                    i_wizard.TaskConfirmPageOnPreRender(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion

        #region タスク登録結果ページ用Strategy
        /// <summary>
        /// タスク登録結果ページ用Strategy
        /// </summary>
        internal class TaskResultPageStrategy : IBackupRetrieveWizardStrategy
        {
            /// <summary>
            /// オペレーションバーを初期化します。
            /// </summary>
            /// <param name="i_wizard"></param>
            public void InitializeOperationBar(DamBackupRetrieveWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Delegates operation-bar setup to the result page handler on the wizard.
                    i_wizard.TaskResultPageInitializeOperationBar();
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ページ（タブ）表示アクティベート時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            public void OnLoad(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Forwards the load event and i_active to the result page handler.
                    i_wizard.TaskResultPageOnLoad(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ウィザードビューページコントロールを指定するインデックスを取得します。
            /// </summary>
            public int ViewIndex
            {
                // Maps this strategy to the TaskResult view.
                get { return (int)DamBackupRetrieveWizard.PAGE_VIEW_INDEX.TaskResult; }
            }

            /// <summary>
            /// ヘッダガイドのリストの表示ステップインデックスを取得します。
            /// </summary>
            public int Step
            {
                // Returns None even though this page has its own view index, so the header guide
                // marks no step while the result is shown.
                get { return (int)DamBackupRetrieveWizard.HEADER_GUIDANCE_STEP.None; }
            }

            /// <summary>
            /// ヘッダ部のタイトルリソースIDを取得します。
            /// </summary>
            public string Title
            {
                // The title key has a RegistTask prefix rather than a TaskResult one; it must
                // match the resource entry as spelled.
                get { return "RegistTask_asp_lblTitle"; }
            }

            /// <summary>
            /// ヘッダ部のガイダンスリソースIDを取得します。
            /// </summary>
            public string Guidance
            {
                // Returns an empty string rather than null, so anything reading Guidance gets a
                // non-null value with no text. HelpId below returns null instead.
                get { return string.Empty; }
            }

            /// <summary>
            /// ヘルプIDを取得します。
            /// </summary>
            public string HelpId
            {
                // This is the only strategy in this class whose HelpId is null. Code reading
                // HelpId must handle null on this page, where the other pages return a
                // Constants_Common ID.
                get { return null; }
            }

            /// <summary>
            /// ページ（タブ）表示OnPreRender時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            /// <param name="i_active"></param>
            public void OnPreRender(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Forwards pre-render to the result page handler; errors are logged and
                    // rethrown below.
                    i_wizard.TaskResultPageOnPreRender(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion

        #region フィルタ一覧ページ用Strategy
        /// <summary>
        /// フィルタ一覧ページ用Strategy
        /// </summary>
        internal class PageFilterListStrategy : IBackupRetrieveWizardStrategy
        {
            /// <summary>
            /// オペレーションバーを初期化します。
            /// </summary>
            /// <param name="i_wizard"></param>
            public void InitializeOperationBar(DamBackupRetrieveWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Delegates operation-bar setup to the filter-list page handler on the wizard.
                    i_wizard.PageFilterListInitializeOperationBar();
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ページ（タブ）表示アクティベート時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            /// <param name="i_active"></param>
            public void OnLoad(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Forwards the load event and i_active to the filter-list handler. The catch
                    // below names System.Exception explicitly, which is the same type as the
                    // Exception caught elsewhere, given the using System directive.
                    i_wizard.PageFilterListOnLoad(i_active);
                }
                catch (System.Exception ex)
                {
                    // Logs the filter-list load failure before rethrowing it unchanged.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }


            /// <summary>
            /// ウィザードビューページコントロールを指定するインデックスを取得します。
            /// </summary>
            public int ViewIndex
            {
                // Maps this strategy to the FilterList view.
                get { return (int)DamBackupRetrieveWizard.PAGE_VIEW_INDEX.FilterList; }
            }

            /// <summary>
            /// ヘッダガイドのリストの表示ステップインデックスを取得します。
            /// </summary>
            public int Step
            {
                // None: the filter list does not advance the numbered header guide.
                get { return (int)DamBackupRetrieveWizard.HEADER_GUIDANCE_STEP.None; }
            }

            /// <summary>
            /// ヘッダ部のタイトルリソースIDを取得します。
            /// </summary>
            public string Title
            {
                // Title key in the plain FilterList_ form, with no asp_ or RetrieveBackup part.
                get { return "FilterList_Title"; }
            }

            /// <summary>
            /// ヘッダ部のガイダンスリソースIDを取得します。
            /// </summary>
            public string Guidance
            {
                get { return "FilterList_Guidance"; }
            }

            /// <summary>
            /// ヘルプIDを取得します。
            /// </summary>
            public string HelpId
            {
                // Uses the my-filter help ID instead of HELPID_RETRIEVE_BACKUP, so help opened
                // from the filter screens points to filter help.
                get { return Constants_Common.HELPID_SET_MYFILTER; }
            }

            /// <summary>
            /// ページ（タブ）表示OnPreRender時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            /// <param name="i_active"></param>
            public void OnPreRender(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Forwards pre-render to the filter-list page handler.
                    i_wizard.PageFilterListOnPreRender(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }

        }
        #endregion

        #region フィルタ追加ページ用Strategy
        /// <summary>
        /// フィルタ追加ページ用Strategy
        /// </summary>
        internal class PageAddFilterStrategy : IBackupRetrieveWizardStrategy
        {
            /// <summary>
            /// オペレーションバーを初期化します。
            /// </summary>
            /// <param name="i_wizard"></param>
            public void InitializeOperationBar(DamBackupRetrieveWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Delegates operation-bar setup to the add-filter page handler.
                    i_wizard.PageAddFilterInitializeOperationBar();
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ページ（タブ）表示アクティベート時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            /// <param name="i_active"></param>
            public void OnLoad(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Forwards the load event and i_active to the add-filter page handler.
                    i_wizard.PageAddFilterOnLoad(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }


            /// <summary>
            /// ウィザードビューページコントロールを指定するインデックスを取得します。
            /// </summary>
            public int ViewIndex
            {
                // The AddFilter view, which the edit-filter strategy below also returns.
                get { return (int)DamBackupRetrieveWizard.PAGE_VIEW_INDEX.AddFilter; }
            }

            /// <summary>
            /// ヘッダガイドのリストの表示ステップインデックスを取得します。
            /// </summary>
            public int Step
            {
                // None: filter pages sit outside the numbered header guide.
                get { return (int)DamBackupRetrieveWizard.HEADER_GUIDANCE_STEP.None; }
            }

            /// <summary>
            /// ヘッダ部のタイトルリソースIDを取得します。
            /// </summary>
            public string Title
            {
                // The title key uses a FilterDetail prefix, unlike the FilterEdit keys of the edit
                // strategy, so add and edit show different headers on the shared view.
                get { return "FilterDetail_Title"; }
            }

            /// <summary>
            /// ヘッダ部のガイダンスリソースIDを取得します。
            /// </summary>
            public string Guidance
            {
                get { return "FilterDetail_Guidance"; }
            }

            /// <summary>
            /// ヘルプIDを取得します。
            /// </summary>
            public string HelpId
            {
                // Shares HELPID_ADD_EDIT_MYFILTER with the edit strategy.
                get { return Constants_Common.HELPID_ADD_EDIT_MYFILTER; }
            }

            /// <summary>
            /// ページ（タブ）表示OnPreRender時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            /// <param name="i_active"></param>
            public void OnPreRender(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Forwards pre-render to the add-filter page handler.
                    i_wizard.PageAddFilterOnPreRender(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion

        #region フィルタ編集ページ用Strategy
        /// <summary>
        /// フィルタ編集ページ用Strategy
        /// </summary>
        internal class PageEditFilterStrategy : IBackupRetrieveWizardStrategy
        {
            /// <summary>
            /// オペレーションバーを初期化します。
            /// </summary>
            /// <param name="i_wizard"></param>
            public void InitializeOperationBar(DamBackupRetrieveWizard i_wizard)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Delegates operation-bar setup to the edit-filter handler. This is what
                    // separates the edit page's buttons from the add page's, since both share one
                    // view.
                    i_wizard.PageEditFilterInitializeOperationBar();
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// ページ（タブ）表示アクティベート時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            /// <param name="i_active"></param>
            public void OnLoad(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Forwards the load event and i_active to the edit-filter page handler.
                    i_wizard.PageEditFilterOnLoad(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }


            /// <summary>
            /// ウィザードビューページコントロールを指定するインデックスを取得します。
            /// </summary>
            public int ViewIndex
            {
                // Returns the AddFilter view index, the same as PageAddFilterStrategy, so editing
                // reuses the add-filter view control. Changing this value changes which control
                // the edit page displays.
                get { return (int)DamBackupRetrieveWizard.PAGE_VIEW_INDEX.AddFilter; }
            }

            /// <summary>
            /// ヘッダガイドのリストの表示ステップインデックスを取得します。
            /// </summary>
            public int Step
            {
                // None, like the other filter pages.
                get { return (int)DamBackupRetrieveWizard.HEADER_GUIDANCE_STEP.None; }
            }

            /// <summary>
            /// ヘッダ部のタイトルリソースIDを取得します。
            /// </summary>
            public string Title
            {
                // The FilterEdit title key is what distinguishes this page's header from the add
                // page on the shared view.
                get { return "FilterEdit_Title"; }
            }

            /// <summary>
            /// ヘッダ部のガイダンスリソースIDを取得します。
            /// </summary>
            public string Guidance
            {
                // Edit-specific guidance key, paired with the FilterEdit title.
                get { return "FilterEdit_Guidance"; }
            }

            /// <summary>
            /// ヘルプIDを取得します。
            /// </summary>
            public string HelpId
            {
                // Same help ID as the add-filter page.
                get { return Constants_Common.HELPID_ADD_EDIT_MYFILTER; }
            }

            /// <summary>
            /// ページ（タブ）表示OnPreRender時の処理を実行します。
            /// </summary>
            /// <param name="i_wizard"></param>
            /// <param name="i_active"></param>
            public void OnPreRender(DamBackupRetrieveWizard i_wizard, bool i_active)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
                try
                {
                    // Forwards pre-render to the edit-filter page handler.
                    i_wizard.PageEditFilterOnPreRender(i_active);
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                    throw;
                }
                finally
                {
                    // The exit trace is written whether or not the edit-filter pre-render throws,
                    // closing the entry trace written above.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion
    }
}
