/*
 * Code-behind for a page in the device application management plugin that gates access and then
 * sets up a task list control with menu data. OnInit checks in turn that the plugin is active,
 * that the license verifies and that the user's privilege meets the menu minimum. The first failed
 * check goes through RedirectErrorPage, which sets m_isErrorPageDisplayed, so later checks and
 * OnLoadComplete skip their work and RaisePostBackEvent drops postback events. Page_Load fills in
 * the master page's topic path, the menu-top button and the list control's IDs. All of these steps
 * read one menu record that is cached for the whole application.
 */
using System;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;
using DamUiLibrary = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;
using L10nAssist = Selnevel.ManagementConsole.L10nAssist;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.Framework.Access.Model;
using CommonConstants = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common;
using Framework = Selnevel.ManagementConsole.Framework.Plugin.Bll;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Profile = System.Web.Profile;
using Framework_UiLibrary = Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;
using Framework_AccessPrivilege = Selnevel.ManagementConsole.Framework.AccessPrivilege;
using Utility = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.WebPage.Resource;
using WebPageWebPage = Selnevel.ManagementConsole.WebPage;
using Library = Selnevel.ManagementConsole.WebPage.Library;
using Constants_Common = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common;
using InfoXMLFilePath = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement
{
    /// <summary>
    /// 「登録済みタスク一覧」ページのコードビハインドです。
    /// </summary>
    public class DamRegisteredTaskPage : System.Web.UI.Page,System.Web.SessionState.IRequiresSessionState
    {
        #region コントロール
        protected TopOperationBar asp_topOperationBar;
        protected Selnevel.ManagementConsole.Framework.UI.PluginUiControl.Guidance.Guidance asp_guidance;
        protected Selnevel.ManagementConsole.WebPage.Component.RegisteredTaskList.RegisteredTaskList asp_registeredTaskList;
        protected BottomOperationBar asp_bottomOperationBar;
        #endregion コントロール

        #region フィールド
        /// <summary>
        /// Holds the top and bottom operation bars as one set, so that AddButton in Page_Load and
        /// HelpId in OnLoadComplete reach both bars. It is created late in OnInit, so an exception
        /// thrown earlier in that method leaves it null.
        /// </summary>
        private OperationBarCollection m_operationBars;
        /// <summary>
        /// Set only by RedirectErrorPage. Later checks in OnInit, OnLoadComplete and
        /// RaisePostBackEvent read it so they do not go on once an error page is shown.
        /// </summary>
        private bool m_isErrorPageDisplayed;
        /// <summary>
        /// Set just before the privilege-denied RedirectErrorPage call, so that call writes the
        /// no-privilege system log and OnPreRender later clears the topic path.
        /// </summary>
        private bool m_isNoPrivilegeError;
        #endregion フィールド

        #region プロパティ
        /// <summary>
        /// Defaultプロパティ。
        /// </summary>
        protected Profile.DefaultProfile Profile
        {
            get
            {
                return (Profile.DefaultProfile)this.Context.Profile;
            }
        }

        /// <summary>
        /// アプリケーション(アプリケーションインスタンス)を取得します。
        /// </summary>
        /// <value>アプリケーション(アプリケーションインスタンス)。</value>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// A single static adapter, built once per application domain and shared by every request.
        /// It reads the localized title, guidance and error-page menu name strings.
        /// </summary>
        private static L10nAssist.ResourceManagerAdapter m_resourceManager =
            new L10nAssist.ResourceManagerAdapter(
                "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource",
                "Cmcp.Dam.Resource");
        /// <summary>
        /// リソースマネージャ。
        /// </summary>
        protected static L10nAssist.IL10nResourceManager resourceManager
        {
            get
            {
                return m_resourceManager;
            }
        }

        /// <summary>
        /// ユーザIDを取得します。
        /// </summary>
        /// <value>ページで使用するユーザID。</value>
        public long UserID
        {
            get
            {
                // Reads the "user id" entry of the current HttpContext as a long. OnInit uses this
                // ID to look up the user's privilege for the menu.
                return WebPage.Resource.HttpContextKey.GetLong(System.Web.HttpContext.Current, "user id", 0L);
            }
        }

        /// <summary>
        /// The three-level menu path passed to GetMenuInformation to find this page's menu record.
        /// Its order runs from category to folder to menu item.
        /// </summary>
        static readonly List<string> m_menuPath = new List<string>(new string[] {
            Constants_Common.PINFO_MENUCATEGORY,
            Constants_Common.PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT,
            Constants_Common.PINFO_MENU_REGISTERDTASKS});

        /// <summary>
        /// volatile makes a reference published by one thread under the lock visible to other
        /// threads that read it without taking the lock.
        /// </summary>
        static volatile MenuInformation m_menuInfo = null;
        static Object m_syncPluginMenuInfo = new Object();
        private static MenuInformation PluginMenuInformation
        {
            get
            {
                // Double-checked locking. The unlocked test avoids locking once the value is
                // cached. The test repeated inside the lock stops two threads that both saw null
                // from loading the record twice.
                if (m_menuInfo == null)
                {
                    lock (m_syncPluginMenuInfo)
                    {
                        if (m_menuInfo == null)
                        {
                            Framework::PluginMenu pluginMenu_ = new Framework::PluginMenu();
                            MenuInformation menuInfo_ = pluginMenu_.GetMenuInformation(m_menuPath);
                            // A missing record throws instead of being cached, so the getter
                            // either returns a non-null value or throws. The next request then
                            // tries the lookup again.
                            if (menuInfo_ == null)
                            {
                                throw new SrvcNullReferenceException();
                            }
                            m_menuInfo = menuInfo_;
                        }
                    }
                }
                return m_menuInfo;
            }
        }
        #endregion プロパティ


        #region OnInit
        /// <summary>
        /// 初期化時に発生します。OnInitメソッドをオーバーライドすることによって、初期化時に行われる処理を定義できます。このイベントによって、コントロールは子コントロールの初期化が開始されたことを知ることができます。
        /// </summary>
        /// <param name="i_eventArgs">イベントデータを格納しているEventArgs。</param>
        protected override void OnInit(EventArgs i_eventArgs)
        {
            SrvcTrace.TraceStart(typeof(DamRegisteredTaskPage), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            try
            {
                Framework::Plugin Plugin_ = new Framework::Plugin();
                PluginInformation pluginInfo_ = Plugin_.GetPluginInformation(CommonConstants.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);

                // This check runs first, so it does not test m_isErrorPageDisplayed.
                // RedirectErrorPage does not stop the method, and the flag it sets is what makes
                // the next checks skip.
                if (pluginInfo_.Active == false)
                {
                    // プラグインが稼動中か確認
                    RedirectErrorPage(PredefinedErrorMessage.PluginPaused.ErrorMessage, false, null);
                }

                DamUiLibrary.Utility.Licensee license_ = new DamUiLibrary.Utility.Licensee();
                // Runs the license check only while no error page is shown. A paused plugin
                // therefore reports only the paused message.
                if (m_isErrorPageDisplayed == false && license_.VerifyLicense() == false)
                {
                    // ライセンス認証のチェック
                    RedirectErrorPage(PredefinedErrorMessage.NoLicenseError.ErrorMessage, false, null);
                }

                if (m_isErrorPageDisplayed == false && PluginMenuInformation != null)
                {
                    Framework_AccessPrivilege::AccessPrivilege accessPriv_ = new Framework_AccessPrivilege::AccessPrivilege();
                    AccessInformation.Privilege privilege_ = accessPriv_.GetPrivilege( UserID, PluginMenuInformation.PluginMenuId);
                    // Casts MinimumPrivilege to the enum and compares the underlying values. For
                    // example, a user privilege of 1 against a minimum of 2 is below the minimum
                    // and is denied, while 2 or more passes.
                    if (privilege_ < (AccessInformation.Privilege)PluginMenuInformation.MinimumPrivilege)
                    {
                        // Must be set before the call below, because RedirectErrorPage reads this
                        // flag to decide whether to add the no-privilege log entry.
                        m_isNoPrivilegeError = true;
                        RedirectErrorPage(PredefinedErrorMessage.NoPrivilegeError.ErrorMessage, false, null);
                    }
                }
                
                m_operationBars = new OperationBarCollection();
                m_operationBars.Add(asp_topOperationBar);
                m_operationBars.Add(asp_bottomOperationBar);
            }
            catch (SrvcDataBaseException se_)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(se_));
                // Database failures get their own trace string from SrvcErrorString. Both catch
                // blocks then show the system error page and log the exception.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, se_);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }
        #endregion OnInit

        #region Page_Load
        /// <summary>
        /// ページを表示する時に発生します。
        /// </summary>
        /// <param name="sender">イベント発生元のオブジェクト。</param>
        /// <param name="e">イベントデータを格納するためのEventArgs。</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            try
            {
                // The menu getter throws rather than return null. A failed lookup therefore ends
                // up in the catch block below.
                if (PluginMenuInformation != null)
                {
                    WebPage.PageMaster pageMaster_ = Page.Master as WebPage.PageMaster;
                    if (pageMaster_ != null)
                    {
                        pageMaster_.ActiveMenuId = PluginMenuInformation.PluginMenuId;
                        pageMaster_.CreateTopicPath(PluginMenuInformation.PluginMenuId);
                        // Takes the page title from the last topic path item, so CreateTopicPath
                        // must run first.
                        pageMaster_.Title = pageMaster_.TopicPathLastItemName;
                    }

                    // OperationBarに、メニュートップへ戻るボタンを追加する
                    m_operationBars.AddButton(PredefinedButtonName.ToMenuTop, new EventHandler(ClickToMenuTop));

                    // The list control gets the menu and plugin IDs from the cached menu record
                    // before it renders.
                    asp_registeredTaskList.MenuId = PluginMenuInformation.PluginMenuId;

                    asp_registeredTaskList.PluginId = PluginMenuInformation.PluginId;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }
        #endregion Page_Load


        #region OnLoadComplete
        /// <summary>
        /// Loadイベントの完了時に発生します。
        /// </summary>
        /// <param name="i_eventArgs">イベントデータを格納しているEventArgs。</param>
        protected override void OnLoadComplete(EventArgs i_eventArgs)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            try
            {
                if (m_isErrorPageDisplayed == false && PluginMenuInformation != null)
                {
                    // The title and guidance are set only when no error page is shown, so an error
                    // page keeps the content that DisplayErrorPage gave it.
                    asp_topOperationBar.Title = resourceManager.GetL10nString("EntryTaskList_asp_lblTitle");
                    asp_guidance.Text = resourceManager.GetL10nString("EntryTaskList_asp_lblGuidance");

                    m_operationBars.HelpId = CommonConstants.HELPID_REGISTERED_TASK_LIST;

                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }
        #endregion OnLoadComplete

        #region OnPreRender
        /// <summary>
        /// 描画前に発生します。権限エラーの場合はトピックパスをクリアします。
        /// </summary>
        /// <param name="i_eventArgs">イベントデータを格納しているEventArgs。</param>
        protected override void OnPreRender(EventArgs i_eventArgs)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            try
            {
                // base.OnPreRender runs first so child controls get their normal pre-render
                // handling. The topic path built in Page_Load is then cleared for privilege
                // errors, so a denied user does not see the menu trail.
                base.OnPreRender(i_eventArgs);
                // 権限エラーの場合は、トピックパスをクリアする。
                if (m_isNoPrivilegeError == true)
                {
                    WebPage.PageMaster pageMaster = (WebPage.PageMaster)this.Page.Master;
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
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }
        #endregion OnPreRender

        #region ボタンのイベントハンドラ
        /// <summary>
        /// 「メニュートップへ」ボタンを押下した時に発生します。
        /// </summary>
        /// <param name="i_sender">イベント発生元のオブジェクト。</param>
        /// <param name="i_eventArgs">
        /// イベントデータを格納するためのEventArgs。
        /// </param>
        protected void ClickToMenuTop(Object i_sender, EventArgs i_eventArgs)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            try
            {

                // Appends the parent menu ID as a decimal string to the menu-top URL constant, and
                // ResolveUrl maps the result to a client path. Response.Redirect ends the request
                // by throwing ThreadAbortException.
                Response.Redirect(this.ResolveUrl(Constants_Common.URL_MENU_TOP + PluginMenuInformation.ParentMenuId.ToString()));
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        #endregion ボタンのイベントハンドラ

        #region RedirectErrorPage
        /// <summary>
        /// エラーページへリダイレクトします
        /// </summary>
        /// <param name="i_message">遷移先に表示するメッセージを指定</param>
        /// <param name="i_isWriteSystemLog">システムログを書き込むかどうか</param>
        /// <param name="i_ex">発生した例外</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            // Shows an error view in place through the master page rather than sending an HTTP
            // redirect. If the master does not implement IErrorPage, nothing is displayed, but the
            // flag below is still set.
            Library.IErrorPage errorPage_ = Master as Library.IErrorPage;

            if (errorPage_ != null)
            {
                // A system error entry is written only when logging is asked for and an exception
                // is given. The paused and license paths pass false and null, so they write no
                // entry.
                if ((i_isWriteSystemLog == true) && (i_ex != null))
                {
                    errorPage_.AddSystemLogSystemError(CommonConstants.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex);
                }
                if (m_isNoPrivilegeError == true)
                {
                    errorPage_.AddSystemLogNoPrivilege(CommonConstants.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                }
                errorPage_.DisplayErrorPage(i_message, resourceManager.GetL10nString("menu_execute_task_name"));
            }
            // Always set, even when no error view could be shown, so that later lifecycle steps
            // and postback events treat the request as failed.
            m_isErrorPageDisplayed = true;
        }
        #endregion RedirectErrorPage

        #region RaisePostBackEvent
        /// <summary>
        /// エラーページ表示時のポストバックイベントを抑止
        /// </summary>
        /// <param name="i_sourceControl">ポストバックを発生させたコントロール</param>
        /// <param name="i_eventArgument">イベント引数</param>
        protected override void RaisePostBackEvent(System.Web.UI.IPostBackEventHandler i_sourceControl, String i_eventArgument)
        {
            // Postback events such as the menu-top button click are raised after Load. This guard
            // stops them from running once an error page has been shown during OnInit or
            // Page_Load.
            if (m_isErrorPageDisplayed == true)
            {
                return;
            }
            else
            {
                base.RaisePostBackEvent(i_sourceControl, i_eventArgument);
            }
        }
        #endregion
    }
}
