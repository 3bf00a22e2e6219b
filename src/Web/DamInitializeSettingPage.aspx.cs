/*
 * Runs the plugin's initial setup for one request: it reads the previous plugin version from the
 * HTTP context and, if that is present, either migrates existing data or performs a fresh install,
 * then stores the new version and status through Installer. The outcome is shown through the
 * PluginInstallationResult1 control. Any exception in OnInit or Page_Load is traced and passed to
 * RedirectErrorPage, which hands it to the master page when that page implements IErrorPage.
 * Tracing starts in OnInit, which ASP.NET runs before Page_Load, so the later trace calls follow
 * that start.
 */
using System;
using System.Web;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication;
using Selnevel.ManagementConsole.WebPage.Library;
using Selnevel.ManagementConsole.WebPage.Resource;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement {
    /// <summary>
    /// Device Applicaton Setting画面（初期設定）の、ページクラスです。
    /// </summary>
    public class DamInitializeSettingPage : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>リソースマネージャ</summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource",
            "Cmcp.Dam.Resource");

        /// <summary>
        /// リソースマネージャ（プロパティ）
        /// </summary>
        protected static IL10nResourceManager resourceManager { get { return m_resourceManager; } }

        /// <summary>
        /// PluginInstallationResult1 の宣言
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// コンポーネントをデザイナから移動した場合、変更してください。
        /// </remarks>
        protected global::Selnevel.ManagementConsole.WebPage.Default.PluginInstallationResult PluginInstallationResult1;

        /// <summary>
        /// Wraps the base initialization in trace in/out markers and turns any initialization
        /// failure into the error page.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // Called before the try block so the entry and exit markers written below belong to
            // this started trace.
            SrvcTrace.TraceStart(typeof(DamInitializeSettingPage), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            try
            {
                base.OnInit(e);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            try
            {
                bool result = false;
                // A default of -1 marks a missing key: if the context has no "previous plugin
                // version" entry, GetInt returns -1 and the request is sent to the not-found page
                // instead of running setup.
                int iPreviousPluginVersion = HttpContextKey.GetInt(Context, "previous plugin version", -1);
                HttpContextKey.GetString(Context, "previous plugin version ext.", String.Empty);

                if (iPreviousPluginVersion == -1)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Page Not Found.");
                    // Response.Redirect with only a URL ends the response by throwing
                    // ThreadAbortException. The empty catch below swallows it, so the redirect is
                    // not logged or shown as an error.
                    Response.Redirect(ResolveUrl(Constants_Common.URL_NOT_FOUND_PAGE));
                    return;
                }

                Installer setupPlugin = new Installer();
                PluginVersion pluginVersion = setupPlugin.GetPluginVersion();

                PluginControl pluginControl = new PluginControl();
                pluginControl.RegistLogCreaner();
                // Chooses between migrating from the stored plugin version and a fresh install.
                // Both branches either set result to true or throw.
                if (pluginControl.ConfirmIsMigration(pluginVersion))
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, "Migration start.");

                    try
                    {
                        CommunicationNonTaskProcedure api = new CommunicationNonTaskProcedure();
                        api.Migration(pluginVersion);
                        result = true;
                    }
                    catch (Exception)
                    {
                        // The version is stored before the rethrow, so the failed state is saved
                        // even though the outer handler then shows the error page and
                        // PluginInstallationResult1 is never set.
                        pluginVersion.Version = Definition.INSTALL_VERSION_V204;
                        // Errorが発生したので、Statusをinstall failedへ変更して、元に戻ることができないようにする。
                        pluginVersion.Status = PluginStatus.Install;
                        setupPlugin.SetPluginVersion(pluginVersion);
                        // Rethrowing sends the original exception to the outer catch blocks, which
                        // log it and redirect.
                        throw;
                    }
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, "Install start.");
                    // The version and Success status are written only after Install returns. If
                    // Install throws, the stored version is left unchanged.
                    pluginControl.Install();
                    pluginVersion.Version = Definition.INSTALL_VERSION_V204;
                    pluginVersion.Status = PluginStatus.Success;
                    setupPlugin.SetPluginVersion(pluginVersion);
                    result = true;
                }

                // Only reached when one branch finished without throwing, so the value set here is
                // always true.
                PluginInstallationResult1.Success = result;
            }
            catch (System.Threading.ThreadAbortException)
            {
                // 処理なし
            }
            catch (SrvcDataBaseException sde)
            {
                // Database failures use SrvcErrorString for the trace text but otherwise go to the
                // same error page as other exceptions.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(sde));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, sde);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// エラー画面へ遷移します。
        /// </summary>
        /// <param name="i_message">エラーメッセージ</param>
        /// <param name="i_isWriteSystemLog">システムログ出力可否</param>
        /// <param name="i_ex">エラー情報（SrvcException等）</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            // When there is no master page, or it does not implement IErrorPage, nothing is shown
            // and the page renders as usual.
            IErrorPage parent = this.Master as IErrorPage;
            if (parent != null)
            {
                // The system log entry is written only when the caller asks for it and an
                // exception is supplied, so a null exception produces only the error page.
                if (i_isWriteSystemLog && i_ex != null)
                {
                    parent.AddSystemLogSystemError(
                        Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT,
                        i_ex);
                }
                // The localized plugin name is passed along with the message so the error page can
                // show which plugin failed.
                parent.DisplayErrorPage(i_message, resourceManager.GetL10nString("plugin_name"));
            }
        }
    }
}
