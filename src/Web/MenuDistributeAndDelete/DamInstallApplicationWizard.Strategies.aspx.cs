/*
 * Adapts each page, or view, of the application install wizard to one common strategy interface,
 * so the wizard can handle any page through the same calls. Each nested strategy class holds no
 * state of its own. It forwards InitializeOperationBar, OnLoad and OnPreRender to the matching
 * page-specific method on the DamInstallApplicationWizard instance passed in, and answers fixed
 * values for the view index, step number, title key, guidance key and help ID. Every forwarding
 * method wraps its call in the same trace pattern: verbose entry, error logging with a rethrow,
 * and verbose exit. The strategies are created once as static readonly fields of
 * InstallStrategies, and one instance serves every wizard, because the wizard is always supplied
 * as an argument.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Selnevel.ManagementConsole.Framework.Plugin;
using Selnevel.ManagementConsole.Framework.AccessPrivilege;
using Selnevel.ManagementConsole.Framework.Access.Model;
using Selnevel.ManagementConsole.Framework.Plugin.Bll;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll;
using DataAccess = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDistributeAndDelete
{
    /// <summary>
    /// インストールウィザードのストラテジークラスです。
    /// </summary>
    internal class InstallStrategies
    {
        #region 初期化処理
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        public InstallStrategies()
        {
        }
        #endregion

        #region プライベートメンバ

        /// <summary>
        /// アプリケーション選択ページのインスタンスを保持します。
        /// </summary>
        internal static readonly AppSelectPageStrategy AppSelectPage =
            new AppSelectPageStrategy();

        /// <summary>
        /// ライセンス選択ページのインスタンスを保持します。
        /// </summary>
        internal static readonly LicSelectPageStrategy LicSelectPage =
            new LicSelectPageStrategy();

        /// <summary>
        /// デバイス選択ページのインスタンスを保持します。
        /// </summary>
        internal static readonly DeviceSelectPageStrategy DeviceSelectPage =
            new DeviceSelectPageStrategy();

        /// <summary>
        /// デバイス認証ページのインスタンスを保持します。
        /// </summary>
        internal static readonly DeviceAuthPageStrategy DeviceAuthPage =
            new DeviceAuthPageStrategy();

        /// <summary>
        /// タスク設定ページのインスタンスを保持します。
        /// </summary>
        internal static readonly TaskSettingPageStrategy TaskSettingPage =
            new TaskSettingPageStrategy();

        /// <summary>
        /// タスク確認ページのインスタンスを保持します。
        /// </summary>
        internal static readonly TaskConfirmPageStrategy TaskConfirmPage =
            new TaskConfirmPageStrategy();

        /// <summary>
        /// タスク結果ページのインスタンスを保持します。
        /// </summary>
        internal static readonly TaskResultPageStrategy TaskResultPage =
            new TaskResultPageStrategy();

        /// <summary>
        /// フィルタ一覧ページのストラテジーオブジェクト
        /// </summary>
        internal static readonly PageFilterListStrategy PageFilterList =
            new PageFilterListStrategy();

        /// <summary>
        /// フィルタ追加ページのストラテジーオブジェクト
        /// </summary>
        internal static readonly PageAddFilterStrategy PageAddFilter =
            new PageAddFilterStrategy();

        /// <summary>
        /// フィルタ編集ページのストラテジーオブジェクト
        /// </summary>
        internal static readonly PageEditFilterStrategy PageEditFilter =
            new PageEditFilterStrategy();

        /// <summary>
        /// EULA認証ページのストラテジーオブジェクト
        /// </summary>
        internal static readonly PageEulaConfirmStrategy EulaConfirmPage =
            new PageEulaConfirmStrategy();
        #endregion

        #region アプリケーション選択ページのストラテジークラス
        /// <summary>
        /// アプリケーション選択ページのストラテジークラスです。
        /// </summary>
        internal class AppSelectPageStrategy : IInstallWizardStrategy
        {
            /// <summary>
            /// ビューを初期化します。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            public void InitializeOperationBar(DamInstallApplicationWizard i_wizard)
            {
                // The entry trace sits before the try block. If writing it throws, neither the
                // catch nor the finally runs, so the log gets no matching exit line for this call.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // The try, catch and finally here are the pattern repeated by all 33 forwarding
                // methods in this file. Only the wizard method called inside the try differs.
                try
                {
                    // The application-select strategy keeps no fields, so all the work, and any
                    // state it touches, lives on the wizard instance passed in. This is why the
                    // single static AppSelectPage instance can be shared.
                    i_wizard.AppSelectPageInitializeOperationBar();

                }
                catch (Exception ex)
                {
                    // Logs the exception at Error level before it leaves this method. A failure in
                    // the wizard's operation-bar setup is then recorded here even if a caller
                    // further up swallows it.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // A bare throw rethrows the same exception object with its original stack
                    // trace. Writing "throw ex" would reset the trace to this line and hide where
                    // in the wizard the failure began.
                    throw;
                }
                finally
                {
                    // Runs on both success and failure. When the call throws, the log order is
                    // entry (Verbose), error (Error), exit (Verbose), so each entry still gets a
                    // matching exit line.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// 当該ビューが表示時 イベント処理を行います。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnLoad(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // OnLoad receives i_active from the caller. Because the strategy cannot tell on
                // its own whether its view is the one shown, it passes the flag through rather
                // than deciding.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // The same trace wrapping as InitializeOperationBar. Only the delegated call
                // changes.
                try
                {
                    // Forwards i_active unchanged to the wizard's application-select load handler.
                    // Any difference between active and inactive load work is decided there, not
                    // in the strategy.
                    i_wizard.AppSelectPageOnLoad(i_active);

                }
                catch (Exception ex)
                {
                    // Records the failure of the load handler at Error level. The exception object
                    // is formatted by SrvcTrace.ErrorString, and the exception is not changed.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows so the page lifecycle still sees the failure. Tracing here never
                    // turns an exception into a silent success.
                    throw;
                }
                finally
                {
                    // Writes the exit trace whether the load handler returned normally or threw.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// ビューのインデックスを取得します。
            /// </summary>
            public int ViewIndex { get { return (int)DamInstallApplicationWizard.ViewIndexes.AppSelectPage; } }

            /// <summary>
            /// 当該ビューのステップ数を取得します。
            /// </summary>
            public int Step { get { return 1; } }

            /// <summary>
            /// 当該ビューのタイトルリソースキーを取得します。
            /// </summary>
            public string Title { get { return "ApplicationSelect_asp_lblTitle"; } }

            /// <summary>
            /// 当該ビューのガイダンスリソースキーを取得します。
            /// </summary>
            public string Guidance { get { return "ApplicationSelect_InstallGuidance"; } }

            /// <summary>
            /// 当該ビューのヘルプIDを取得します。
            /// </summary>
            public string HelpId { get { return Constants_Common.HELPID_INSTALL_APPLICATION; } }

            /// <summary>
            /// ページ描画前 イベント発生時
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnPreRender(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // The pre-render hook for step 1 of the install sequence (Step returns 1 for this
                // strategy). The pattern matches the load hook.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Guards the pre-render delegation so that errors are logged here before they
                // propagate.
                try
                {
                    // Passes i_active through unchanged to the wizard's application-select
                    // pre-render method, which is where the view-specific rendering preparation is
                    // done.
                    i_wizard.AppSelectPageOnPreRender(i_active);

                }
                catch (Exception ex)
                {
                    // Logs a pre-render failure at Error level, and the exception continues upward
                    // afterwards.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Keeps the original stack trace, so a failure inside the wizard's pre-render
                    // code points at that code and not at this wrapper.
                    throw;
                }
                finally
                {
                    // Closes the trace span for this call on every path out of the try block.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion

        #region デバイス選択ページのストラテジークラス

        /// <summary>
        /// デバイス選択ページのストラテジークラスです。
        /// </summary>
        internal class DeviceSelectPageStrategy : IInstallWizardStrategy
        {
            /// <summary>
            /// ビューを初期化します。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            public void InitializeOperationBar(DamInstallApplicationWizard i_wizard)
            {
                // The device-select strategy is step 2. Its forwarding methods follow the same
                // entry, error and exit tracing as every other strategy here.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Only the wizard call inside this block is specific to device selection.
                try
                {
                    // Delegates operation-bar setup for the device-select view to the wizard. The
                    // shared static DeviceSelectPage instance carries no per-request data of its
                    // own.
                    i_wizard.DeviceSelectPageInitializeOperationBar();

                }
                catch (Exception ex)
                {
                    // Records any exception from the device-select operation-bar setup before
                    // rethrowing it.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows without wrapping, so callers catch the same exception type that the
                    // wizard raised.
                    throw;
                }
                finally
                {
                    // Emits the exit trace after both the normal return and the error path.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// 当該ビューが表示時 イベント処理を行います。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnLoad(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for the device-select load hook.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Same guarded delegation as the operation-bar method above.
                try
                {
                    // Forwards the active flag as given. For example, with i_active false the
                    // wizard still gets the call and decides for itself what, if anything, to do
                    // for an inactive view.
                    i_wizard.DeviceSelectPageOnLoad(i_active);

                }
                catch (Exception ex)
                {
                    // Logs the load failure for the device-select view at Error level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Propagates the failure unchanged after logging.
                    throw;
                }
                finally
                {
                    // Exit trace on every path, success or exception.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// ビューのインデックスを取得します。
            /// </summary>
            public int ViewIndex { get { return (int)DamInstallApplicationWizard.ViewIndexes.DeviceSelectPage; } }

            /// <summary>
            /// 当該ビューのステップ数を取得します。
            /// </summary>
            public int Step { get { return 2; } }

            /// <summary>
            /// 当該ビューのタイトルリソースキーを取得します。
            /// </summary>
            public string Title { get { return "DeviceSelect_asp_lblTitle"; } }

            /// <summary>
            /// 当該ビューのガイダンスリソースキーを取得します。
            /// </summary>
            public string Guidance { get { return "DeviceSelect_InstallGuidance"; } }

            /// <summary>
            /// 当該ビューのヘルプIDを取得します。
            /// </summary>
            public string HelpId { get { return Constants_Common.HELPID_INSTALL_APPLICATION; } }

            /// <summary>
            /// ページ描画前 イベント発生時
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnPreRender(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for device-select pre-render.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Wraps the delegated pre-render call so that failures are traced before they
                // escape.
                try
                {
                    // Hands pre-render for the device-select view to the wizard, with the caller's
                    // i_active value.
                    i_wizard.DeviceSelectPageOnPreRender(i_active);

                }
                catch (Exception ex)
                {
                    // Error-level record of a device-select pre-render failure.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows the original exception, keeping its stack trace intact.
                    throw;
                }
                finally
                {
                    // Ends the trace span for this call whatever the outcome.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion

        #region デバイス認証ページのストラテジークラス

        /// <summary>
        /// デバイス認証ページのストラテジークラスです。
        /// </summary>
        internal class DeviceAuthPageStrategy : IInstallWizardStrategy
        {
            /// <summary>
            /// ビューを初期化します。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            public void InitializeOperationBar(DamInstallApplicationWizard i_wizard)
            {
                // The device-auth strategy is step 3 and maps to ViewIndexes.AuthPage. Its methods
                // trace in the same way as the others.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Guarded delegation; the wizard does the real work.
                try
                {
                    // Calls the wizard's authentication-page operation-bar setup. Nothing is
                    // returned, so any outcome shows only through the wizard's state or an
                    // exception.
                    i_wizard.DeviceAuthPageInitializeOperationBar();

                }
                catch (Exception ex)
                {
                    // Logs the exception from the authentication operation-bar setup at Error
                    // level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // The rethrow keeps the failure visible to the page, so tracing never masks
                    // it.
                    throw;
                }
                finally
                {
                    // Exit trace, written after the catch block when an error occurred.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// 当該ビューが表示時 イベント処理を行います。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnLoad(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for the authentication-page load hook.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Same wrapping pattern; only the target method differs.
                try
                {
                    // Forwards i_active untouched to the wizard's authentication-page load
                    // handler.
                    i_wizard.DeviceAuthPageOnLoad(i_active);

                }
                catch (Exception ex)
                {
                    // Error-level log of a load failure on the authentication view.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows the same exception object for the caller to handle.
                    throw;
                }
                finally
                {
                    // Writes the exit trace on both normal and exceptional exit.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// ビューのインデックスを取得します。
            /// </summary>
            public int ViewIndex { get { return (int)DamInstallApplicationWizard.ViewIndexes.AuthPage; } }

            /// <summary>
            /// 当該ビューのステップ数を取得します。
            /// </summary>
            public int Step { get { return 3; } }

            /// <summary>
            /// 当該ビューのタイトルリソースキーを取得します。
            /// </summary>
            public string Title { get { return "AuthSetting_Asp_LblTitle"; } }

            /// <summary>
            /// 当該ビューのガイダンスリソースキーを取得します。
            /// </summary>
            public string Guidance { get { return "AuthSetting_InstallGuidance"; } }

            /// <summary>
            /// 当該ビューのヘルプIDを取得します。
            /// </summary>
            public string HelpId { get { return Constants_Common.HELPID_INSTALL_APPLICATION; } }

            /// <summary>
            /// ページ描画前 イベント発生時
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnPreRender(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for authentication-page pre-render.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Guards the pre-render delegation for the authentication view.
                try
                {
                    // Delegates pre-render to the wizard with the caller's active flag.
                    i_wizard.DeviceAuthPageOnPreRender(i_active);

                }
                catch (Exception ex)
                {
                    // Logs an authentication-page pre-render failure before it leaves this method.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Bare rethrow; the stack trace still points into the wizard code.
                    throw;
                }
                finally
                {
                    // Closes the trace span for this call.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion

        #region ライセンス選択ページのストラテジークラス

        /// <summary>
        /// ライセンス選択ページのストラテジークラスです。
        /// </summary>
        internal class LicSelectPageStrategy : IInstallWizardStrategy
        {
            /// <summary>
            /// ビューを初期化します。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            public void InitializeOperationBar(DamInstallApplicationWizard i_wizard)
            {
                // The license-select strategy reports step 4, although its static field is
                // declared second, so the order of the fields does not follow the step order.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Standard guarded delegation to the wizard.
                try
                {
                    // Delegates operation-bar setup for the license-select view to the wizard
                    // instance passed in.
                    i_wizard.LicSelectPageInitializeOperationBar();

                }
                catch (Exception ex)
                {
                    // Records any failure from the license-select operation-bar setup at Error
                    // level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Propagates the failure unchanged after logging.
                    throw;
                }
                finally
                {
                    // Exit trace on every path out of the method.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// 当該ビューが表示時 イベント処理を行います。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnLoad(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for the license-select load hook.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Same try, catch and finally shape as every forwarding method in this file.
                try
                {
                    // Passes i_active straight through to the wizard's license-select load
                    // handler.
                    i_wizard.LicSelectPageOnLoad(i_active);

                }
                catch (Exception ex)
                {
                    // Error-level record of a license-select load failure.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows so that the failure reaches the page lifecycle.
                    throw;
                }
                finally
                {
                    // Exit trace for both success and failure.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// ビューのインデックスを取得します。
            /// </summary>
            public int ViewIndex { get { return (int)DamInstallApplicationWizard.ViewIndexes.LicSelectPage; } }

            /// <summary>
            /// 当該ビューのステップ数を取得します。
            /// </summary>
            public int Step { get { return 4; } }

            /// <summary>
            /// 当該ビューのタイトルリソースキーを取得します。
            /// </summary>
            public string Title { get { return "LicenseSelect_Asp_LblTitle"; } }

            /// <summary>
            /// 当該ビューのガイダンスリソースキーを取得します。
            /// </summary>
            public string Guidance { get { return "LicenseSelect_InstallGuidance"; } }

            /// <summary>
            /// 当該ビューのヘルプIDを取得します。
            /// </summary>
            public string HelpId { get { return Constants_Common.HELPID_INSTALL_APPLICATION; } }

            /// <summary>
            /// ページ描画前 イベント発生時
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnPreRender(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for license-select pre-render.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Wraps the delegated pre-render call.
                try
                {
                    // Hands pre-render for the license-select view to the wizard with the given
                    // active flag.
                    i_wizard.LicSelectPageOnPreRender(i_active);

                }
                catch (Exception ex)
                {
                    // Logs a license-select pre-render failure at Error level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows the original exception and keeps its stack trace.
                    throw;
                }
                finally
                {
                    // Ends the trace span regardless of the outcome.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion

        #region タスク設定ページのストラテジークラス

        /// <summary>
        /// タスク設定ページのストラテジークラスです。
        /// </summary>
        internal class TaskSettingPageStrategy : IInstallWizardStrategy
        {
            /// <summary>
            /// ビューを初期化します。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            public void InitializeOperationBar(DamInstallApplicationWizard i_wizard)
            {
                // The task-setting strategy is step 5 of the numbered install steps, which run
                // from 1 to 6.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Guarded delegation; the strategy adds only tracing.
                try
                {
                    // Delegates operation-bar setup for the task-setting view to the wizard.
                    i_wizard.TaskSettingPageInitializeOperationBar();

                }
                catch (Exception ex)
                {
                    // Logs an exception from the task-setting operation-bar setup at Error level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows without wrapping, so the exception type the caller sees is
                    // unchanged.
                    throw;
                }
                finally
                {
                    // Exit trace after either the normal return or the error path.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// 当該ビューが表示時 イベント処理を行います。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnLoad(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for the task-setting load hook.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Same wrapping as the other load hooks.
                try
                {
                    // Forwards the active flag unchanged to the wizard's task-setting load
                    // handler.
                    i_wizard.TaskSettingPageOnLoad(i_active);

                }
                catch (Exception ex)
                {
                    // Error-level log of a task-setting load failure.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Propagates the exception after it has been logged.
                    throw;
                }
                finally
                {
                    // Exit trace on every path.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// ビューのインデックスを取得します。
            /// </summary>
            public int ViewIndex { get { return (int)DamInstallApplicationWizard.ViewIndexes.TaskSettingPage; } }

            /// <summary>
            /// 当該ビューのステップ数を取得します。
            /// </summary>
            public int Step { get { return 5; } }

            /// <summary>
            /// 当該ビューのタイトルリソースキーを取得します。
            /// </summary>
            public string Title { get { return "TaskSetting_asp_lblTitle"; } }

            /// <summary>
            /// 当該ビューのガイダンスリソースキーを取得します。
            /// </summary>
            public string Guidance { get { return "TaskSetting_asp_lblGuidance"; } }

            /// <summary>
            /// 当該ビューのヘルプIDを取得します。
            /// </summary>
            public string HelpId { get { return Constants_Common.HELPID_INSTALL_APPLICATION; } }

            /// <summary>
            /// ページ描画前 イベント発生時
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnPreRender(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for task-setting pre-render.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Guards the delegated pre-render call.
                try
                {
                    // Delegates pre-render for the task-setting view, passing i_active through.
                    i_wizard.TaskSettingPageOnPreRender(i_active);

                }
                catch (Exception ex)
                {
                    // Records a task-setting pre-render failure at Error level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Bare rethrow, so the original stack trace is kept.
                    throw;
                }
                finally
                {
                    // Closes the trace span for this call.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion

        #region タスク確認ページのストラテジークラス

        /// <summary>
        /// タスク確認ページのストラテジークラスです。
        /// </summary>
        internal class TaskConfirmPageStrategy : IInstallWizardStrategy
        {
            /// <summary>
            /// ビューを初期化します。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            public void InitializeOperationBar(DamInstallApplicationWizard i_wizard)
            {
                // The task-confirm strategy is step 6, the highest step number any strategy here
                // reports.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Guarded delegation to the wizard.
                try
                {
                    // Delegates operation-bar setup for the task-confirm view to the wizard.
                    i_wizard.TaskConfirmPageInitializeOperationBar();

                }
                catch (Exception ex)
                {
                    // Logs an exception from the task-confirm operation-bar setup at Error level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows so the failure is not hidden by the trace wrapper.
                    throw;
                }
                finally
                {
                    // Exit trace whether or not the call threw.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// 当該ビューが表示時 イベント処理を行います。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnLoad(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for the task-confirm load hook.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Same try, catch and finally shape as the other hooks.
                try
                {
                    // Passes i_active unchanged to the wizard's task-confirm load handler.
                    i_wizard.TaskConfirmPageOnLoad(i_active);

                }
                catch (Exception ex)
                {
                    // Error-level record of a task-confirm load failure.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows the same exception object.
                    throw;
                }
                finally
                {
                    // Exit trace on both normal and exceptional exit.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// ビューのインデックスを取得します。
            /// </summary>
            public int ViewIndex { get { return (int)DamInstallApplicationWizard.ViewIndexes.TaskConfirmPage; } }

            /// <summary>
            /// 当該ビューのステップ数を取得します。
            /// </summary>
            public int Step { get { return 6; } }

            /// <summary>
            /// 当該ビューのタイトルリソースキーを取得します。
            /// </summary>
            public string Title { get { return "TaskConfirm_asp_lblTitle"; } }

            /// <summary>
            /// 当該ビューのガイダンスリソースキーを取得します。
            /// </summary>
            public string Guidance { get { return "TaskConfirm_asp_lblGuidance"; } }

            /// <summary>
            /// 当該ビューのヘルプIDを取得します。
            /// </summary>
            public string HelpId { get { return Constants_Common.HELPID_INSTALL_APPLICATION; } }

            /// <summary>
            /// ページ描画前 イベント発生時
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnPreRender(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for task-confirm pre-render.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Wraps the delegated pre-render call.
                try
                {
                    // Hands pre-render for the task-confirm view to the wizard with the caller's
                    // active flag.
                    i_wizard.TaskConfirmPageOnPreRender(i_active);

                }
                catch (Exception ex)
                {
                    // Logs a task-confirm pre-render failure at Error level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Propagates the failure with its original stack trace.
                    throw;
                }
                finally
                {
                    // Ends the trace span for this call.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion

        #region タスク結果ページのストラテジークラス

        /// <summary>
        /// タスク結果ページのストラテジークラスです。
        /// </summary>
        internal class TaskResultPageStrategy : IInstallWizardStrategy
        {
            /// <summary>
            /// ビューを初期化します。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            public void InitializeOperationBar(DamInstallApplicationWizard i_wizard)
            {
                // The task-result strategy reports step 0, an empty guidance key and a null help
                // ID, unlike the numbered steps 1 to 6. Its forwarding methods still trace in the
                // same way.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Guarded delegation; only the target wizard method is specific to the result
                // view.
                try
                {
                    // Delegates operation-bar setup for the task-result view to the wizard.
                    i_wizard.TaskResultPageInitializeOperationBar();

                }
                catch (Exception ex)
                {
                    // Logs an exception from the task-result operation-bar setup at Error level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows the original exception after logging.
                    throw;
                }
                finally
                {
                    // Exit trace on every path out of the method.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// 当該ビューが表示時 イベント処理を行います。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnLoad(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for the task-result load hook.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Same wrapping as the other load hooks.
                try
                {
                    // Forwards i_active unchanged to the wizard's task-result load handler.
                    i_wizard.TaskResultPageOnLoad(i_active);

                }
                catch (Exception ex)
                {
                    // Error-level record of a task-result load failure.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Propagates the exception so that the page still fails visibly.
                    throw;
                }
                finally
                {
                    // Exit trace for both success and failure.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// ビューのインデックスを取得します。
            /// </summary>
            public int ViewIndex { get { return (int)DamInstallApplicationWizard.ViewIndexes.TaskResultPage; } }

            /// <summary>
            /// 当該ビューのステップ数を取得します。
            /// </summary>
            public int Step { get { return 0; } }

            /// <summary>
            /// 当該ビューのタイトルリソースキーを取得します。
            /// </summary>
            public string Title { get { return "RegistTask_asp_lblTitle"; } }

            /// <summary>
            /// 当該ビューのガイダンスリソースキーを取得します。
            /// </summary>
            public string Guidance { get { return string.Empty; } }

            /// <summary>
            /// 当該ビューのヘルプIDを取得します。
            /// </summary>
            public string HelpId { get { return null; } }

            /// <summary>
            /// ページ描画前 イベント発生時
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnPreRender(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for task-result pre-render.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Guards the delegated pre-render call.
                try
                {
                    // Delegates pre-render for the task-result view with the given active flag.
                    i_wizard.TaskResultPageOnPreRender(i_active);

                }
                catch (Exception ex)
                {
                    // Logs a task-result pre-render failure at Error level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Bare rethrow, so the stack trace is kept.
                    throw;
                }
                finally
                {
                    // Closes the trace span for this call.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion

        #region フィルタ一覧ページのストラテジークラス
        /// <summary>
        /// フィルタ一覧ページのストラテジークラス
        /// </summary>
        internal class PageFilterListStrategy : IInstallWizardStrategy
        {
            /// <summary>
            /// ビューを初期化します。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            public void InitializeOperationBar(DamInstallApplicationWizard i_wizard)
            {
                // The filter-list strategy reports step 0 and uses the my-filter help ID rather
                // than the install help ID that the numbered steps use.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Guarded delegation to the wizard.
                try
                {
                    // Delegates operation-bar setup for the filter-list view to the wizard.
                    i_wizard.PageFilterListInitializeOperationBar();

                }
                catch (Exception ex)
                {
                    // Logs an exception from the filter-list operation-bar setup at Error level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows after logging, without wrapping.
                    throw;
                }
                finally
                {
                    // Exit trace whether the call succeeded or threw.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// 当該ビューが表示時 イベント処理を行います。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnLoad(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for the filter-list load hook.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Same try, catch and finally shape as the other hooks.
                try
                {
                    // Passes i_active straight through to the wizard's filter-list load handler.
                    i_wizard.PageFilterListOnLoad(i_active);

                }
                catch (Exception ex)
                {
                    // Error-level record of a filter-list load failure.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Propagates the original exception.
                    throw;
                }
                finally
                {
                    // Exit trace on every path.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// ビューのインデックスを取得します。
            /// </summary>
            public int ViewIndex { get { return (int)DamInstallApplicationWizard.ViewIndexes.PageFilterList; } }

            /// <summary>
            /// 当該ビューのステップ数を取得します。
            /// </summary>
            public int Step { get { return 0; } }

            /// <summary>
            /// 当該ビューのタイトルリソースキーを取得します。
            /// </summary>
            public string Title { get { return "FilterList_Title"; } }

            /// <summary>
            /// 当該ビューのガイダンスリソースキーを取得します。
            /// </summary>
            public string Guidance { get { return "FilterList_Guidance"; } }

            /// <summary>
            /// 当該ビューのヘルプIDを取得します。
            /// </summary>
            public string HelpId { get { return Constants_Common.HELPID_SET_MYFILTER; } }

            /// <summary>
            /// ページ描画前 イベント発生時
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnPreRender(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for filter-list pre-render.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Wraps the delegated pre-render call.
                try
                {
                    // Delegates pre-render for the filter-list view with the caller's active flag.
                    i_wizard.PageFilterListOnPreRender(i_active);

                }
                catch (Exception ex)
                {
                    // Logs a filter-list pre-render failure at Error level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows, keeping the stack trace that points into the wizard.
                    throw;
                }
                finally
                {
                    // Ends the trace span for this call.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion

        #region フィルタ追加ページのストラテジークラス
        /// <summary>
        /// フィルタ追加ページのストラテジークラス
        /// </summary>
        internal class PageAddFilterStrategy : IInstallWizardStrategy
        {
            /// <summary>
            /// ビューを初期化します。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            public void InitializeOperationBar(DamInstallApplicationWizard i_wizard)
            {
                // The add-filter strategy reports step 0 and shares its help ID with the
                // edit-filter strategy.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Guarded delegation; the strategy itself holds no data.
                try
                {
                    // Delegates operation-bar setup for the add-filter view to the wizard.
                    i_wizard.PageAddFilterInitializeOperationBar();

                }
                catch (Exception ex)
                {
                    // Logs an exception from the add-filter operation-bar setup at Error level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows the same exception after logging.
                    throw;
                }
                finally
                {
                    // Exit trace on both normal and exceptional exit.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// 当該ビューが表示時 イベント処理を行います。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnLoad(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for the add-filter load hook.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Same wrapping as the other load hooks.
                try
                {
                    // Forwards i_active unchanged to the wizard's add-filter load handler.
                    i_wizard.PageAddFilterOnLoad(i_active);

                }
                catch (Exception ex)
                {
                    // Error-level record of an add-filter load failure.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Propagates the failure to the caller.
                    throw;
                }
                finally
                {
                    // Exit trace for every outcome.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// ビューのインデックスを取得します。
            /// </summary>
            public int ViewIndex { get { return (int)DamInstallApplicationWizard.ViewIndexes.PageAddFilter; } }

            /// <summary>
            /// 当該ビューのステップ数を取得します。
            /// </summary>
            public int Step { get { return 0; } }

            /// <summary>
            /// 当該ビューのタイトルリソースキーを取得します。
            /// </summary>
            public string Title { get { return "FilterDetail_Title"; } }

            /// <summary>
            /// 当該ビューのガイダンスリソースキーを取得します。
            /// </summary>
            public string Guidance { get { return "FilterDetail_Guidance"; } }

            /// <summary>
            /// 当該ビューのヘルプIDを取得します。
            /// </summary>
            public string HelpId { get { return Constants_Common.HELPID_ADD_EDIT_MYFILTER; } }

            /// <summary>
            /// ページ描画前 イベント発生時
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnPreRender(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for add-filter pre-render.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Guards the delegated pre-render call.
                try
                {
                    // Delegates pre-render for the add-filter view, passing the active flag
                    // through.
                    i_wizard.PageAddFilterOnPreRender(i_active);

                }
                catch (Exception ex)
                {
                    // Logs an add-filter pre-render failure at Error level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Bare rethrow, so the original stack trace is kept.
                    throw;
                }
                finally
                {
                    // Closes the trace span for this call.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion

        #region フィルタ編集ページのストラテジークラス
        /// <summary>
        /// フィルタ編集ページのストラテジークラスです。
        /// </summary>
        internal class PageEditFilterStrategy : IInstallWizardStrategy
        {
            /// <summary>
            /// ビューを初期化します。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            public void InitializeOperationBar(DamInstallApplicationWizard i_wizard)
            {
                // The edit-filter strategy calls its own PageEditFilter wizard methods, although
                // its ViewIndex returns the same ViewIndexes.PageAddFilter value as the add-filter
                // strategy.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Guarded delegation to the wizard.
                try
                {
                    // Delegates operation-bar setup to the wizard's edit-filter method, not the
                    // add-filter one.
                    i_wizard.PageEditFilterInitializeOperationBar();

                }
                catch (Exception ex)
                {
                    // Logs an exception from the edit-filter operation-bar setup at Error level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows after logging, and the exception type is unchanged.
                    throw;
                }
                finally
                {
                    // Exit trace whether or not the call threw.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// 当該ビューが表示時 イベント処理を行います。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnLoad(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for the edit-filter load hook.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Same try, catch and finally shape as every other hook in this file.
                try
                {
                    // Passes i_active unchanged to the wizard's edit-filter load handler.
                    i_wizard.PageEditFilterOnLoad(i_active);

                }
                catch (Exception ex)
                {
                    // Error-level record of an edit-filter load failure.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Propagates the original exception.
                    throw;
                }
                finally
                {
                    // Exit trace on every path.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// ビューのインデックスを取得します。
            /// </summary>
            public int ViewIndex { get { return (int)DamInstallApplicationWizard.ViewIndexes.PageAddFilter; } }

            /// <summary>
            /// 当該ビューのステップ数を取得します。
            /// </summary>
            public int Step { get { return 0; } }

            /// <summary>
            /// 当該ビューのタイトルリソースキーを取得します。
            /// </summary>
            public string Title { get { return "FilterEdit_Title"; } }

            /// <summary>
            /// 当該ビューのガイダンスリソースキーを取得します。
            /// </summary>
            public string Guidance { get { return "FilterEdit_Guidance"; } }

            /// <summary>
            /// 当該ビューのヘルプIDを取得します。
            /// </summary>
            public string HelpId { get { return Constants_Common.HELPID_ADD_EDIT_MYFILTER; } }

            /// <summary>
            /// ページ描画前 イベント発生時
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnPreRender(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for edit-filter pre-render.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Wraps the delegated pre-render call.
                try
                {
                    // Delegates pre-render to the wizard's edit-filter method with the caller's
                    // active flag.
                    i_wizard.PageEditFilterOnPreRender(i_active);

                }
                catch (Exception ex)
                {
                    // Logs an edit-filter pre-render failure at Error level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows with the stack trace intact.
                    throw;
                }
                finally
                {
                    // Ends the trace span for this call.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion

        #region EULA認証ページのストラテジークラス
        /// <summary>
        /// EULA認証ページのストラテジークラス
        /// </summary>
        internal class PageEulaConfirmStrategy : IInstallWizardStrategy
        {
            /// <summary>
            /// ビューを初期化します。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            public void InitializeOperationBar(DamInstallApplicationWizard i_wizard)
            {
                // The EULA strategy reports step 0 and empty title and guidance strings, but keeps
                // the install help ID used by the numbered steps.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Guarded delegation; only the target wizard method is specific to the EULA view.
                try
                {
                    // Delegates operation-bar setup for the EULA view to the wizard.
                    i_wizard.EulaConfirmPageInitializeOperationBar();

                }
                catch (Exception ex)
                {
                    // Logs an exception from the EULA operation-bar setup at Error level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Rethrows the same exception after logging.
                    throw;
                }
                finally
                {
                    // Exit trace on both normal and exceptional exit.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }

            /// <summary>
            /// 当該ビューが表示時 イベント処理を行います。
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnLoad(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for the EULA load hook.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Same wrapping as the other load hooks.
                try
                {
                    // Forwards i_active unchanged to the wizard's EULA load handler.
                    i_wizard.EulaConfirmPageOnLoad(i_active);

                }
                catch (Exception ex)
                {
                    // Error-level record of a EULA load failure.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Propagates the exception so it is not lost in the wrapper.
                    throw;
                }
                finally
                {
                    // Exit trace for every outcome.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
            /// <summary>
            /// ビューのインデックスを取得します。
            /// </summary>
            public int ViewIndex { get { return (int)DamInstallApplicationWizard.ViewIndexes.EulaConfirmPage; } }

            /// <summary>
            /// 当該ビューのステップ数を取得します。
            /// </summary>
            public int Step { get { return 0; } }

            /// <summary>
            /// 当該ビューのタイトルリソースキーを取得します。
            /// </summary>
            public string Title { get { return string.Empty; } }

            /// <summary>
            /// 当該ビューのガイダンスリソースキーを取得します。
            /// </summary>
            public string Guidance { get { return string.Empty; } }

            /// <summary>
            /// 当該ビューのヘルプIDを取得します。
            /// </summary>
            public string HelpId { get { return Constants_Common.HELPID_INSTALL_APPLICATION; } }

            /// <summary>
            /// ページ描画前 イベント発生時
            /// </summary>
            /// <param name="i_wizard">対象のウィザードコントロール</param>
            /// <param name="i_active">当該ビューがアクティブであるか</param>
            public void OnPreRender(DamInstallApplicationWizard i_wizard, bool i_active)
            {
                // Entry trace for EULA pre-render, the last forwarding method in this file.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
                // Guards the delegated pre-render call.
                try
                {
                    // Delegates pre-render for the EULA view with the caller's active flag.
                    i_wizard.EulaConfirmPageOnPreRender(i_active);

                }
                catch (Exception ex)
                {
                    // Logs a EULA pre-render failure at Error level.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                    // Bare rethrow, so the original stack trace is kept.
                    throw;
                }
                finally
                {
                    // Closes the trace span. As in every method above, this runs after the catch
                    // block when an exception occurred.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
                }
            }
        }
        #endregion
    }
}
