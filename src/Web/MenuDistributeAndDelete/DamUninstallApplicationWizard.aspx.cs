/*
 * Runs a multi-step ASP.NET wizard that builds an application-uninstall task. The steps are: pick
 * applications, pick target devices (with filter list, add and edit sub-pages), enter device
 * authentication, set the task, confirm and register, then show the result. Each step is an
 * IUninstallWizardStrategy; changeStrategy makes one current, switches the MultiView to its
 * ViewIndex and rebuilds the operation-bar buttons. The current step's position crosses postbacks
 * in the first slot of the saved view state, while TaskData and the selected application, device
 * and group lists travel between steps through the session. Plugin, license and privilege checks
 * in OnInit, and every caught exception, go through RedirectErrorPage, whose flag makes Page_Load,
 * OnLoadComplete and postback events skip their work.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.DialogHelper;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.Guidance;
using Selnevel.ManagementConsole.WebPage;
using Selnevel.ManagementConsole.WebPage.Library;
using Selnevel.ManagementConsole.WebPage.Resource;

using Selnevel.ManagementConsole.Framework.Plugin.Bll;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.Framework.Access;
using Selnevel.ManagementConsole.Framework.AccessPrivilege;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.RegisteredTask.Model;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Bll;
using Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Instance;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TaskSettingPages;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.Constants;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.DBAccesser.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDistributeAndDelete
{
	/// <summary>
	///アプリケーションアンインストールウィザードのメインロジックを持つページです。
	/// </summary>
	public class DamUninstallApplicationWizard : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, IMenuWithTask, IPageChange
	{
		#region 定数定義

		/// <summary>
		/// ステップ数
		/// </summary>
		private const int TOTAL_STEPS = 5;

		/// <summary>
		/// ビューのインデックス（MultiView内のビューの並び順）
		/// </summary>
		internal enum ViewIndexes
		{
			/// <summary>
			/// Members number from 0 in declaration order, so AppSelectPage is 0 and PageAddFilter
			/// is 7. changeStrategy hands a strategy's ViewIndex straight to the MultiView's
			/// ActiveViewIndex. If a strategy takes its ViewIndex from this enum, the value shows
			/// the right view only while it matches that view's position inside asp_mlvWizardPages.
			/// </summary>
			AppSelectPage,
			DeviceSelectPage,
			AuthPage,
			TaskSettingPage,
			TaskConfirmPage,
			TaskResultPage,
			PageFilterList,
			PageAddFilter,
		}

		#endregion

		#region ページコントロール

		/// <summary>
		/// Both the top and bottom bars are added to m_operationBars in OnInit, so buttons added
		/// through that collection go to both. Only this top bar gets the step counter and title in
		/// OnLoadComplete, and the result step clears it.
		/// </summary>
		protected TopOperationBar asp_topOperationBar;
		/// <summary>
		/// Text comes from the current strategy's Guidance key in OnLoadComplete.
		/// DeviceSelectPageOnPreRender can replace it later in the same request for recovery, and
		/// the register handler hides it once a task is registered.
		/// </summary>
		protected Guidance asp_guidance;
		protected System.Web.UI.WebControls.Image asp_imgEditTask;
		/// <summary>
		/// Filled only in edit or recovery mode by getTaskData, with the localized prefix followed
		/// by the HTML-encoded task name.
		/// </summary>
		protected System.Web.UI.WebControls.Label asp_lblEditTaskTitle;
		/// <summary>
		/// Made visible by getTaskData for edit and recovery, hidden whenever the confirm step
		/// renders, and shown again by the confirm step's Back button for the edit, create and
		/// recovery states.
		/// </summary>
		protected System.Web.UI.WebControls.Panel asp_pnlEditTask;
		/// <summary>
		/// Application list control for the first step. It is configured once on the first GET, and
		/// its OnNextButton supplies the three selection lists that the Next handler counts.
		/// </summary>
		protected DamApplicationManagementCtrl AppSelectPage;
		protected System.Web.UI.WebControls.View asp_viewAppSelectPage;
		/// <summary>
		/// Device selection control. Its filter callback, default filter and exception callback are
		/// wired on every request by DeviceSelectPageOnLoad.
		/// </summary>
		protected DeviceSelect_ipv6 DeviceSelectPage;
		protected System.Web.UI.WebControls.View asp_viewDeviceSelectPage;
		/// <summary>
		/// Holds the device authentication grid. The device-select Next handler fills its
		/// SelectedDeviceList before the wizard switches to it.
		/// </summary>
		protected DamAuthDevice DeviceAuthPage;
		protected System.Web.UI.WebControls.View asp_viewAuthDevicePage;
		/// <summary>
		/// Schedule and task settings control. Its From_PageMove returns true when the input has
		/// errors, and in that case the wizard stays on this step.
		/// </summary>
		protected DamTaskSettingPage TaskSettingPage;
		protected System.Web.UI.WebControls.View asp_viewTaskSettingPage;
		/// <summary>
		/// Filled by SetDisplayItem before the confirm step is shown. From_PageMove performs the
		/// registration step on the assembled TaskData.
		/// </summary>
		protected DamTaskConfirmPage TaskConfirmPage;
		protected System.Web.UI.WebControls.View asp_viewTaskConfirmPage;
		/// <summary>
		/// Receives the formatted registration message in TaskResultPageOnPreRender, only while the
		/// result step is current.
		/// </summary>
		protected System.Web.UI.WebControls.Label asp_lblRegisterResult;
		protected System.Web.UI.WebControls.View asp_viewTaskResultPage;
		/// <summary>
		/// Lists saved device filters. LoadFilterList is called every time the wizard enters this
		/// view, so the list is current after an add or edit.
		/// </summary>
		protected DeviceSelectListFilter_ipv6 PageFilterList;
		protected System.Web.UI.WebControls.View asp_viewFilterListPage;
		/// <summary>
		/// Shared by both the add-filter and the edit-filter steps. filterDetailEvent loads the
		/// chosen filter id into it before either step is shown.
		/// </summary>
		protected DeviceSelectFilterDetail_ipv6 PageFilterDetail;
		protected System.Web.UI.WebControls.View asp_viewFilterDetailPage;
		/// <summary>
		/// Shows one view at a time. Only changeStrategy sets ActiveViewIndex, so the visible view
		/// always follows m_currentStrategy.
		/// </summary>
		protected System.Web.UI.WebControls.MultiView asp_mlvWizardPages;
		protected BottomOperationBar asp_bottomOperationBar;

		#endregion

		/// <summary>
		/// ページプロファイルを取得する
		/// </summary>
		protected System.Web.Profile.DefaultProfile Profile
		{
			// Casts the context profile to the default profile type. The cast throws if the site
			// is set up with a different profile class.
			get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
		}

		/// <summary>
		/// このインスタンスに現在割り当てられているアプリケーションのインスタンスを取得する
		/// </summary>
		protected HttpApplication ApplicationInstance
		{
			get { return Context.ApplicationInstance; }
		}

		/// <summary>
		/// リソースマネージャを取得する。
		/// </summary>
		protected static Selnevel.ManagementConsole.L10nAssist.IL10nResourceManager resourceManager
		{
			// The adapter behind this is static, so one resource manager serves every request and
			// page instance for localized strings.
			get { return m_resourceManager; }
		}

		/// <summary>
		/// ユーザID
		/// </summary>
		public long UserID
		{
			get
			{
				// Reads the signed-in user's id from the HttpContext key "user id" and falls back
				// to 0 when it is missing. The id feeds the privilege check, the device
				// authentication list and the task's owner.
				return HttpContextKey.GetLong(System.Web.HttpContext.Current, "user id", 0L);
			}
		}


		#region IMenuWithTask メンバ

        /// <summary>
        /// 3.2参照
        /// </summary>
		public void CreateNewTask()
		{
			// Only writes trace lines. No setup is needed for a new task, because TaskMode falls
			// back to RUNNING_TASK when ViewState holds none, and getTaskData then takes its
			// new-task branch.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.INFO, "NewTask" );
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
		}

        /// <summary>
        /// 3.3参照
        /// </summary>
        /// <param name="i_registeredTaskId"></param>
		public void DisplayTaskDetails(int i_registeredTaskId)
		{
			// Moves to the registered-task detail page on the server side. Server.Transfer ends
			// the request by throwing ThreadAbortException, which the empty catch swallows so a
			// normal transfer is not reported as an error.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.INFO, "DamRegisteredTaskDetail" );
				// The false argument clears the form and query-string collections for the target
				// page. The target page then reads its task id from its own source rather than
				// from this request's form.
				Page.Server.Transfer(ResolveUrl(Constants_Common.ASPX_REGISTERED_TASK_DETAIL), false);
			}
			catch (System.Threading.ThreadAbortException) { }
			catch (SrvcDataBaseException dbe)
			{
				// Database errors are traced with the service-specific formatter, then shown on
				// the system error page with a system-log entry. The menu's localized name is used
				// as the display name.
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

        /// <summary>
        /// 3.4参照
        /// </summary>
        /// <param name="i_executedTaskId"></param>
		public void DisplayTaskExecutionDetails(int i_executedTaskId)
		{
			// Works like DisplayTaskDetails but transfers to the executed-task detail page. It has
			// the same ThreadAbortException handling and the same error-page path.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.INFO, "DamExecutedTaskDetail" );
				Page.Server.Transfer(ResolveUrl(Constants_Common.ASPX_EXECUTED_TASK_DETAIL), false);
			}
			catch (System.Threading.ThreadAbortException) { }
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

        /// <summary>
        /// 3.5参照
        /// </summary>
        /// <param name="i_registeredTaskId"></param>
		public void EditRegisteredTask(int i_registeredTaskId)
		{
			// Only records EDIT in ViewState. getTaskData later takes the task id from the
			// HttpContext key "task id to edit/recover", not from this argument.
			this.TaskMode = Constants_Common.TaskMode.EDIT;
		}

        /// <summary>
        /// 3.6参照
        /// </summary>
        /// <param name="i_executedTaskId"></param>
		public void RecoverExecutedTask(int i_executedTaskId)
		{
			// Only records RECOVERY in ViewState. On first load, getTaskData then loads the
			// recovery task from the task log using the id from the HttpContext key.
			this.TaskMode = Constants_Common.TaskMode.RECOVERY;
		}

		#endregion

		#region プラグイン情報定義

		/// <summary>
		/// プラグインのメニュー情報
		/// </summary>
		private static MenuInformation PluginMenuInformation
		{
			get
			{
				// Double-checked locking: the unlocked test skips the lock once the value is
				// cached, and the second test inside the lock stops a waiting thread from building
				// it again. m_menuInfo is volatile so other threads see the fully assigned
				// reference.
				if( null == m_menuInfo ) {
					lock ( m_syncPluginMenuInfo ) {
						if( null == m_menuInfo ) {
							PluginMenu pluginMenu = new PluginMenu();
							// Looks the menu up by the four-part m_menuPath. A null result throws
							// SrvcNullReferenceException, so this getter never returns null; on
							// failure, the callers' null comparisons see the exception instead.
							MenuInformation menuInfo = pluginMenu.GetMenuInformation(m_menuPath);
							if( null == menuInfo ) {
								throw new SrvcNullReferenceException();
							}
							// Assigned only after the null check, so a failed lookup leaves the
							// cache empty and the next access tries again.
							m_menuInfo = menuInfo;
						}
					}
				}
				return m_menuInfo;
			}
		}

		#endregion


		#region Page State

		/// <summary>
		/// ViewState：TaskMode
		/// </summary>
		private Constants_Common.TaskMode TaskMode
		{
			get
			{
				// Falls back to RUNNING_TASK when ViewState has no entry or holds another type.
				// For example, a first GET with no edit or recover call reads RUNNING_TASK, which
				// getTaskData handles as a new task.
				Constants_Common.TaskMode ret = Constants_Common.TaskMode.RUNNING_TASK;
				if( ( null != ViewState[ Constants_UninstallApplicationWizard.VIEWSTATE_TASKMODE ] )
					&& ( ViewState[ Constants_UninstallApplicationWizard.VIEWSTATE_TASKMODE ] is Constants_Common.TaskMode ) ) {
					ret = (Constants_Common.TaskMode)ViewState[ Constants_UninstallApplicationWizard.VIEWSTATE_TASKMODE ];
				}
				return ret;
			}
			set
			{
				// ViewState keeps the mode across postbacks of this page only. A redirect back to
				// the wizard starts again with no mode stored.
				ViewState[ Constants_UninstallApplicationWizard.VIEWSTATE_TASKMODE ] = value;
			}
		}



		#endregion


		#region Page override methods

		/// <summary>
		/// ページ初期化
		/// 　・プラグイン稼働状態チェック
		/// 　・ライセンスチェック
		/// 　・アクセス権限チェック
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit( EventArgs e )
		{
			// Starts tracing for this page type with the plugin's information XML. Every later
			// trace call in the request depends on this.
			SrvcTrace.TraceStart( typeof( DamUninstallApplicationWizard ), InfoXMLFilePath.INFOMATION_XML_FILE_NAME );
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try {
				// MenuTree.Aspx からジャンプしてきた場合は、Viewstateをクリアする
				MenuRequestDispatcher.DispatchMenuRequest( HttpContext.Current, this );

				// 稼働状態チェック
				if( !m_isErrorPageDisplayed ) {
					// Each check runs only while no error page has been shown, so only the first
					// failing check among active state, license and privilege produces the page.
					Selnevel.ManagementConsole.Framework.Plugin.Bll.Plugin plugin = new Selnevel.ManagementConsole.Framework.Plugin.Bll.Plugin();
					PluginInformation pInfo = plugin.GetPluginInformation( Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT );
					if( !pInfo.Active ) {
						RedirectErrorPage( PredefinedErrorMessage.PluginPaused.ErrorMessage, resourceManager.GetL10nString("plugin_name"), false, null);
					}
				}

				// ライセンスチェック
				if( !m_isErrorPageDisplayed ) {
					// A failed license check shows the no-license message with the plugin name. It
					// writes no system-log entry because the flag is false and no exception is
					// passed.
					Licensee licenseVeryfier = new Licensee();
					if( !licenseVeryfier.VerifyLicense() ) {
						RedirectErrorPage( PredefinedErrorMessage.NoLicenseError.ErrorMessage, resourceManager.GetL10nString("plugin_name"), false, null);
					}
				}

				// アクセス権限チェック
				if( !m_isErrorPageDisplayed && PluginMenuInformation != null ) {
					// Reading PluginMenuInformation here may trigger the first menu lookup. A
					// failed lookup throws and ends in the system error catch below.
					Selnevel.ManagementConsole.Framework.AccessPrivilege.AccessPrivilege accessPrivilegeUtility = new Selnevel.ManagementConsole.Framework.AccessPrivilege.AccessPrivilege();
					Selnevel.ManagementConsole.Framework.Access.Model.AccessInformation.Privilege userPrivilege = accessPrivilegeUtility.GetPrivilege( this.UserID, PluginMenuInformation.PluginMenuId );
					// Compares privilege enum values, so a user below the menu's MinimumPrivilege
					// fails. The flag is set before the redirect so RedirectErrorPage writes the
					// no-privilege log entry and OnPreRender clears the topic path.
					if( userPrivilege < PluginMenuInformation.MinimumPrivilege ) {
						m_isNoPrivilegeError = true;
						RedirectErrorPage( PredefinedErrorMessage.NoPrivilegeError.ErrorMessage, resourceManager.GetL10nString("plugin_name"), false, null);
					}
				}

				// OperationBars
				m_operationBars = new OperationBarCollection();
				// The collection is built even when a check has already failed. If an exception
				// leaves the try before this point, m_operationBars stays null for the rest of the
				// request.
				m_operationBars.Add( this.asp_topOperationBar );
				m_operationBars.Add( this.asp_bottomOperationBar );
			}
			catch (System.Threading.ThreadAbortException) { }
			catch (SrvcDataBaseException dbe)
			{
				// Shared pattern for every database catch: trace with the service formatter, then
				// show the system error page with the exception sent to the system log.
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// ViewStateの保存
		/// 　⇒ページの状態の保存
		/// </summary>
		/// <returns></returns>
		protected override object SaveViewState()
		{
			// Packs the page state into object[2]. Slot 0 holds the current strategy's position
			// among the non-null entries of m_strategies, and slot 1 holds the base view state.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			object ret = null;
			try
			{
				// 現在表示状態にあるストラテジのインデックスを記憶する
				int currentStrategyIndex = 0;
				object[] viewStateWithCurrentViewIndex = new object[2];
				// Finds the current strategy by reference, which works because each entry is one
				// shared static instance. For example, with no null entries and the task setting
				// step current, slot 0 becomes 3.
				foreach( IUninstallWizardStrategy strategy in m_strategies ) {
					if( null == strategy ) { continue; }
					if( object.ReferenceEquals(strategy, m_currentStrategy) ) {
						// When m_currentStrategy is null or not in the array, slot 0 stays null,
						// and LoadViewState then skips restoring a step.
						viewStateWithCurrentViewIndex[0] = currentStrategyIndex;
					}
					currentStrategyIndex++;
				}
				// The base state goes into slot 1, after the strategy index is worked out, and
				// LoadViewState reads it back from that slot.
				viewStateWithCurrentViewIndex[1] = base.SaveViewState();

				// 現在表示しているストラテジのインデックスとViewState文字列を返す
				if( null != viewStateWithCurrentViewIndex )
					ret = viewStateWithCurrentViewIndex;
			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
			return ret;
		}

		/// <summary>
		/// ページ表示情報の復元
		/// </summary>
		/// <param name="savedState"></param>
		protected override void LoadViewState( object savedState )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// 現在表示状態にあるストラテジのインデックスを復元する
				int currentStrategyIndex = 0;
				// Reverses SaveViewState. It casts to object[], reads the step index from slot 0
				// and then passes slot 1 to the base class.
				object[] viewStateWithCurrentViewIndex = (Object[])savedState;
				if( null != savedState ) {
					// The type and range checks let a missing or out-of-range index pass without a
					// throw. For example, -1 or 9 leaves no strategy restored from state.
					if( viewStateWithCurrentViewIndex[0] is int ) {
						currentStrategyIndex = (int)viewStateWithCurrentViewIndex[0];
						if( 0 <= currentStrategyIndex && currentStrategyIndex < m_strategies.Length ) {
							// changeStrategy runs here, before postback events are raised, so the
							// current step's buttons and their handlers are added again on each
							// postback.
							changeStrategy( m_strategies[currentStrategyIndex] );
						}
					}
					// Restored after the strategy switch. The base view state, including TaskMode,
					// is therefore not yet loaded while changeStrategy runs.
					base.LoadViewState( viewStateWithCurrentViewIndex[1] );
				}
			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}
		#endregion

		#region Page events

		/// <summary>
		/// ページロードイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Page_Load( object sender, EventArgs e )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// Skipped once an error page is shown. In that case the master page, topic path
				// and strategies are left untouched for the rest of the load.
				if( !m_isErrorPageDisplayed && PluginMenuInformation != null ) {

					// The master must be PageMaster; the cast throws otherwise, and the catch
					// below then shows the system error page.
					PageMaster pageMaster = (PageMaster)this.Page.Master;
					pageMaster.ActiveMenuId = PluginMenuInformation.PluginMenuId;
					// The topic path is rebuilt on every request. The filter steps' PreRender
					// methods append their own levels to this base path.
					pageMaster.CreateTopicPath( PluginMenuInformation.PluginMenuId );    // PageMasterではCreateTopicPathを自動的に呼ばないので、手動で呼び出す
					// The browser title follows the last topic-path item, for example the
					// uninstall menu's own name on the normal steps.
					pageMaster.Title = pageMaster.TopicPathLastItemName;

					// 初期化処理（ページ初回ロード時の処理）
					if( !IsPostBack ) {
						// ブラウザの戻るボタンを禁止するためのsessionにプラグイン名を保存
						SessionAccesser.SetData(Constants_Common.session_FuncName, "Uninstall an application", this.Page);

						// 最初のステップに遷移
						changeStrategy( this.AppSelectPageStrategy );
					}

					// ページ読み込み処理
					foreach( IUninstallWizardStrategy strategy in m_strategies ) {
						// Null entries are skipped, the same way SaveViewState skips them when
						// counting positions.
						if( null == strategy ) { continue; }
						// Every strategy gets OnLoad, not only the visible one. The flag is true
						// only for the strategy that LoadViewState or the first-load branch made
						// current.
						strategy.OnLoad( this, object.ReferenceEquals( strategy, m_currentStrategy ) );
					}
				}
			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}
        
		/// <summary>
		/// ページロード完了イベント
		/// 　　⇒ストラテジ生成・実行前
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoadComplete( EventArgs e )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try {
				// This runs after control events, so it sees the strategy that a button handler
				// may have chosen during this request.
				if( !m_isErrorPageDisplayed && PluginMenuInformation != null ) {
					#region オペレーションバー

					// 現在表示しているページのステップとタイトルをオペレーションバーにセットする
					if( ( 1 <= m_currentStrategy.Step )
						&& ( m_currentStrategy.Step <= TOTAL_STEPS ) ) {
						asp_topOperationBar.TotalSteps = TOTAL_STEPS;           // 全体ステップ数
						asp_topOperationBar.CurrentStep = m_currentStrategy.Step;   // 自分が何ステップか
					} else {
						// Steps outside the numbered range show as a single step, 1 of 1.
						asp_topOperationBar.TotalSteps = 1;
						asp_topOperationBar.CurrentStep = 1;
					}
					// An empty Title key leaves the bar's title unchanged instead of looking up an
					// empty resource key.
					if (m_currentStrategy.Title.Length.Equals(Constants_Common.INT_ZERO) == false){
						asp_topOperationBar.Title = resourceManager.GetL10nString( m_currentStrategy.Title );        // 自分のタイトル
					}

					// 現在表示しているページのステップ別説明文設定
					if (m_currentStrategy.Guidance.Length.Equals(Constants_Common.INT_ZERO)){
						// An empty Guidance key clears the text, so guidance from the previous
						// step does not stay on screen.
						asp_guidance.Text = string.Empty;
					} else {
					asp_guidance.Text = resourceManager.GetL10nString( m_currentStrategy.Guidance );    // 自分のステップ説明文言
					}

					// 現在表示しているページのヘルプIDをオペレーションバーにセットする
					m_operationBars.HelpId = m_currentStrategy.HelpId;      // ヘルプボタンリンク

					#endregion

				}
			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// ページプリレンダリングイベント
		/// 　⇒ストラテジ生成・実行後
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPreRender( EventArgs e )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// The base handler runs first, then every strategy's OnPreRender. Strategy changes
				// made here, such as guidance text or the topic path, override what OnLoadComplete
				// set.
				base.OnPreRender( e );

				//ページ表示時の処理
				foreach( IUninstallWizardStrategy strategy in m_strategies ) {
					if( null == strategy ) { continue; }
					// As in Page_Load, each strategy is told whether it is the current one. Most
					// PreRender handlers act only when that flag is true.
					strategy.OnPreRender( this, object.ReferenceEquals( strategy, m_currentStrategy ) );
				}
				// After a privilege failure, the topic path built for the menu is removed so the
				// error page shows no breadcrumb.
				if( m_isNoPrivilegeError ) {
					PageMaster pageMaster = (PageMaster)this.Page.Master;
					pageMaster.ClearTopicPath();
				}

			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}
		#endregion

		#region ストラテジ管理

		/// <summary>
		/// 現在表示しているストラテジを変更する
		/// </summary>
		/// <param name="i_strategy">変更するストラテジ</param>
		private void changeStrategy( IUninstallWizardStrategy i_strategy )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// A null argument is ignored, so the current step, the view and the buttons all
				// stay as they were.
				if( null != i_strategy ) {
					m_currentStrategy = i_strategy;
					// The view switch comes from the strategy itself, so the visible view and
					// m_currentStrategy change together.
					this.asp_mlvWizardPages.ActiveViewIndex = m_currentStrategy.ViewIndex;

					// ボタンを一度クリアしてから、ストラテジごとのボタンを設定する
					this.m_operationBars.ClearButtons();
					// Buttons are cleared first, then the new step adds its own. Without the
					// clear, the previous step's Back, Next and Cancel buttons would stay on the
					// bars.
					m_currentStrategy.InitializeOperationBar( this );
				}
			}
			catch (Exception ex)
			{
				// Rethrows after tracing. Each caller's catch then shows the error page, and
				// nothing is reported twice.
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				throw;
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// エラーページ表示
		/// </summary>
		/// <param name="i_message"></param>
		/// <param name="i_display"></param>
		/// <param name="i_isWriteSystemLog"></param>
		/// <param name="i_ex"></param>
		private void RedirectErrorPage( string i_message, string i_display, bool i_isWriteSystemLog, Exception i_ex )
		{
			// When the master does not implement IErrorPage, no page is shown and nothing is
			// logged, but the flag below is still set.
			IErrorPage master = this.Master as IErrorPage;
			if( null != master ) {
				// A system-error log entry needs both the flag and an exception. The license and
				// paused checks pass null, so they write none.
				if( i_isWriteSystemLog &&  i_ex != null ) {
					master.AddSystemLogSystemError( Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex );
				}
				// The no-privilege entry depends on the field, not on the arguments. Once set in
				// OnInit, every later RedirectErrorPage call in that request also writes it.
				if( m_isNoPrivilegeError ) {
					master.AddSystemLogNoPrivilege( Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT );
				}
				master.DisplayErrorPage( i_message, i_display );
			}
			// Setting this stops the remaining checks in OnInit, the work in Page_Load and
			// OnLoadComplete, and every later postback event in this request.
			m_isErrorPageDisplayed = true;
		}

		/// <summary>
		/// ポスバック処理の入り口
		/// </summary>
		/// <param name="i_sourceControl"></param>
		/// <param name="i_eventArgument"></param>
		protected override void RaisePostBackEvent(
			IPostBackEventHandler i_sourceControl,
			string i_eventArgument
			)
		{
			// Once an error page is shown, button and control events are dropped, so no wizard
			// step handler runs on top of the error display.
			if( m_isErrorPageDisplayed ) {
				return;
			}
			base.RaisePostBackEvent( i_sourceControl, i_eventArgument );
		}

		#endregion

		#region IPageChange メンバ

		/// <summary>
		/// エラーページに遷移
		/// </summary>
		/// <param name="i_message">6.1を参照</param>
		/// <param name="i_isWriteSystemLog">6.2を参照</param>
		/// <param name="i_ex">6.3を参照</param>
		public void ChangeErrorPage( string i_message, bool i_isWriteSystemLog, Exception i_ex )
		{
			// Errors reported by child controls always get the uninstall menu name as the display
			// name.
			RedirectErrorPage( i_message, resourceManager.GetL10nString("menu_uninstall_name"), i_isWriteSystemLog, i_ex );
		}

		/// <summary>
		/// ページの状態を変更
		/// </summary>
		/// <param name="i_changePageID">6.4を参照</param>
		public void ChangePage( Constants_Common.ChangePageID i_changePageID )
		{
			throw new System.Exception( "The method or operation is not implemented." );
		}

		/// <summary>
		/// キャンセルボタンクリック イベント ハンドラ
		/// </summary>
		/// <param name="i_sender"></param>
		/// <param name="i_evet"></param>
		protected void cancelClicked(object i_sender, EventArgs i_evet)
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// Returns to the menu top URL built from the constant plus the parent menu id.
				// Response.Redirect ends the request with ThreadAbortException, which is swallowed
				// on purpose.
				Response.Redirect(ResolveUrl(Constants_Common.URL_MENU_TOP + PluginMenuInformation.ParentMenuId.ToString()));
			}
			catch (System.Threading.ThreadAbortException) { }
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}
        
		/// <summary>
        /// 「メニュートップ」ボタン押下
		/// </summary>
		/// <param name="i_sender"></param>
		/// <param name="i_evet"></param>
		private void ToMenuTopClicked( object i_sender, EventArgs i_evet )
        {
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// Same target and handling as cancelClicked. It is wired as the result step's
				// menu-top button.
				Response.Redirect(ResolveUrl(Constants_Common.URL_MENU_TOP + PluginMenuInformation.ParentMenuId.ToString()));
			}
			catch (System.Threading.ThreadAbortException) { }
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}
		#endregion

		#region アプリ選択ページ

		/// <summary>
		/// アプリ選択ページのオンロード
		/// </summary>
		/// <param name="i_active"></param>
		internal void AppSelectPageOnLoad( bool i_active )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// Runs only on the first GET. On postbacks the application control keeps its own
				// selection and columns.
				if( !IsPostBack ) {

					// Also stores the TaskData in the session. The later steps read
					// SESSION_TASKDATA, so this first-step load has to run before them.
					TaskData taskdata = getTaskData();

					if( ( TaskMode.Equals( Constants_Common.TaskMode.EDIT ) )
						|| ( TaskMode.Equals( Constants_Common.TaskMode.RECOVERY ) ) ) {
						List<Application> appList = null;

						UnInstallApplication uninstallApp = new UnInstallApplication();
						// Rebuilds the application list from the saved or recovered task's data.
						// An empty list leaves the control's default selection unchanged.
						uninstallApp.GetAppList( taskdata, out appList );
						// A preset selection is pushed only when the saved task has an application.
						// An empty saved task leaves the control in its default state.
						if( 0 < appList.Count ) {
							// Only managed applications are preset. The native option and package
							// lists are passed empty, and the items are shown with the
							// checked-button style.
							AppSelectPage.SetSelectApplication( appList, new List<NativeApplication>(), new List<TargetPackageInfo>(), Constants_ApplicationListCtrl.DisplayButtonType.CHECKED );
						}
					}
					List<Constants_ApplicationListCtrl.dt_AppColumn> visent_column_list = new List<Constants_ApplicationListCtrl.dt_AppColumn>();
					visent_column_list.Add( Constants_ApplicationListCtrl.dt_AppColumn.AprosNo );
					visent_column_list.Add( Constants_ApplicationListCtrl.dt_AppColumn.AppName );
					visent_column_list.Add( Constants_ApplicationListCtrl.dt_AppColumn.Version );
					visent_column_list.Add( Constants_ApplicationListCtrl.dt_AppColumn.Charactor );
					visent_column_list.Add( Constants_ApplicationListCtrl.dt_AppColumn.Relation );
					// Columns show in the order they are added: number, name, version, character
					// and relation.
					AppSelectPage.VisibleColumnList = visent_column_list;

					AppSelectPage.DisplayButton = Constants_ApplicationListCtrl.DisplayButtonType.CHECKED;
					// The list type puts the shared application control into its uninstall
					// listing.
					AppSelectPage.AppListType = AppListType.UnInstall;
				}
			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// タスクの情報を取得する
		/// </summary>
		/// <returns></returns>
		private TaskData getTaskData()
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			// Starts from an empty TaskData. The new-task branch replaces its TaskInfo, and the
			// edit branch replaces the whole object from the database.
			TaskData taskdata = new TaskData();
			TaskLogic taskLogic = new TaskLogic();
			
			if( TaskMode.Equals( Constants_Common.TaskMode.EDIT ) ) {
				this.TaskMode = Constants_Common.TaskMode.EDIT;
				
				// 一覧で選択したタスクIDを取得
				int taskid = HttpContextKey.GetInt( HttpContext.Current, "task id to edit/recover", Constants_Common.INT_ZERO );

				// Loads the stored task by id. The id falls back to 0 when the HttpContext key is
				// missing.
				taskdata = taskLogic.GetTaskDataFromDB(taskid);
				// A saved task with no task info still gets an empty UninstallTask. Any other task
				// type throws, because the steps that follow assume uninstall-task data.
				if( taskdata.TaskInfo == null ) {
					taskdata.TaskInfo = new UninstallTask();
				} else if( ! (taskdata.TaskInfo is UninstallTask) ) {
					throw new Exception( "Get taskdata from db is error" );
				}

				RegisteredTask registeredTaskMng = new RegisteredTask();
				// The task name and comment come from the registered-task record, not from the
				// task data just loaded.
				RegisteredTaskInfo registeredTask = registeredTaskMng.Get(taskid);

				taskdata.TaskName = registeredTask.TaskName;
				taskdata.TaskComment = registeredTask.Comment;
				taskdata.State = TaskData.TASK_STATE.ON_EDIT;
				// Edit keeps the registered task's id on TaskInfo. The recovery branch below
				// leaves it unset.
				taskdata.TaskInfo.TaskID = taskid;

				// アプリ配布・アンインストールタスク編集モードのときは、カスタムタイトルバー（展開ボタンつき）を装備表示する
				this.asp_pnlEditTask.Visible = true;
				// The task name is HTML-encoded before it is appended to the localized prefix,
				// because the label renders its text as markup.
				this.asp_lblEditTaskTitle.Text = resourceManager.GetL10nString( "TaskWizard_Edit_Title" ) + DamUIUtility.HtmlEncode( taskdata.TaskName );

			} else if ( TaskMode.Equals( Constants_Common.TaskMode.RECOVERY ) ) {
				this.TaskMode = Constants_Common.TaskMode.RECOVERY;

				// 一覧で選択したタスクIDを取得
				int taskid = HttpContextKey.GetInt( HttpContext.Current, "task id to edit/recover", Constants_Common.INT_ZERO );

				TaskLogLogic taskLog = new TaskLogLogic();
				// Recovery rebuilds TaskInfo from the executed task's log entry. The same null and
				// type rules apply as in edit mode.
				taskdata.TaskInfo = taskLog.GetRecoveryTask(taskid);
				if( taskdata.TaskInfo == null ) {
					taskdata.TaskInfo = new UninstallTask();
				} else if( ! (taskdata.TaskInfo is UninstallTask) ) {
					throw new Exception( "Get taskdata from db is error" );
				}

				ExecutedTask executedTaskMng = new ExecutedTask();
				// The name and comment come from the executed-task record with the same id.
				ExecutedTaskInfo executedTask = executedTaskMng.Get(taskid);

				taskdata.TaskName = executedTask.TaskName;
				taskdata.TaskComment = executedTask.Comment;
				// ON_RECOVERY is one of the states that make the confirm step's Back button show
				// the title panel again.
				taskdata.State = TaskData.TASK_STATE.ON_RECOVERY;
				// TaskIDはリカバリの場合は付けない。

				// アプリ配布・アンインストールタスクリカバリモードのときは、カスタムタイトルバー（展開ボタンつき）を装備表示する
				this.asp_pnlEditTask.Visible = true;
				this.asp_lblEditTaskTitle.Text = resourceManager.GetL10nString("TaskWizard_Recover_Title") + DamUIUtility.HtmlEncode( taskdata.TaskName );

			} else {
				// New tasks start in state NONE with a blank UninstallTask. Because NONE is not
				// among the states checked by TaskConfirmPageBackClicked, the title panel stays
				// hidden for them.
				taskdata.State = TaskData.TASK_STATE.NONE;
				taskdata.TaskInfo = new UninstallTask();
			}
			
			// The owner and task type are set in every mode, overwriting whatever the stored task
			// held.
			taskdata.TaskInfo.UserID = this.UserID;
			taskdata.TaskInfo.Type = TaskType.UninstallApp;

			// Overwrites any TaskData already in the session with the one for this wizard run.
			SessionAccesser.SetData(Constants_Common.SESSION_TASKDATA, taskdata, this.Page );

			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			return taskdata;
		}

		/// <summary>
		/// アプリ選択ページのオペレーションバー初期化
		/// </summary>
		internal void AppSelectPageInitializeOperationBar()
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try {
				// The first step has only Next and Cancel; there is no Back button.
				m_operationBars.AddButton( PredefinedButtonName.Next, AppSelectPageNextClicked );

				// キャンセルボタンJavaScript
				string pluginName = resourceManager.GetL10nString( "menu_uninstall_name" );
				// Cancel carries a client confirm script that names the uninstall menu, and
				// cancelClicked runs only on the postback that follows.
				m_operationBars.AddButton(PredefinedButtonName.Cancel, this.cancelClicked, DamUIUtility.GetCancelScript(pluginName));

			}
			catch( Exception ex ) {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
				throw;
			}
			finally {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// アプリ選択ページの「次へ」ボタンクリック
		/// </summary>
		/// <param name="i_sender"></param>
		/// <param name="i_evet"></param>
		protected void AppSelectPageNextClicked( object i_sender, EventArgs i_evet )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				List<Application> list = null;
				List<NativeApplication> nativeOptionList = null;
				List<TargetPackageInfo> nativePackageList = null;
				// The control returns three separate lists: managed applications, native options
				// and native packages.
				AppSelectPage.OnNextButton( out list, out nativeOptionList, out nativePackageList );
				int countlistdata = 0;
				// Applies one limit to all three lists together. For example, 2 applications, 1
				// native option and 0 packages give 3, which is accepted when 3 is within
				// MAX_APPLICATION_SELECT.
				countlistdata = list.Count + nativeOptionList.Count + nativePackageList.Count;
				if( 0 < countlistdata && countlistdata <= Constants_Common.MAX_APPLICATION_SELECT ) {
					AppSelectPage.VisibleErrorPanel( false );
					// Only the managed application list is saved for the later steps. Its count is
					// what the confirm step displays.
					SessionAccesser.SetData(m_sessionkey + Constants_UninstallApplicationWizard.SESSION_SELECTAPPLICATIONLIST, list, this.Page);

					// 配布先選択ページへ進む
					changeStrategy( DeviceSelectPageStrategy );
				} else if( countlistdata == 0 ) {
					// Nothing selected: an error message is shown and the wizard stays on this
					// step.
					List<string> errormessage = new List<string>();
					errormessage.Add( resourceManager.GetL10nString( "TaskWizard_NoSelectedApp_Error" ) );
					AppSelectPage.DispErrorMessage( errormessage );
				} else {
					// Above the limit: the over-limit message is shown and the step does not
					// change.
					List<string> errormessage = new List<string>();
					errormessage.Add( resourceManager.GetL10nString( "TaskWizard_SelectedApp_OverLimit" ) );
					AppSelectPage.DispErrorMessage( errormessage );
				}
			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		// アプリ選択
		private IUninstallWizardStrategy AppSelectPageStrategy
		{
			get { return m_appSelectPageStrategy; }
		}

		/// <summary>
		/// アプリ選択ページのPreRender処理
		/// </summary>
		/// <param name="i_active"></param>
		public void AppSelectPageOnPreRender( bool i_active )
		{
			// Only traces; the application step needs no render-time work.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			//何もしない。
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
		}
		#endregion

		#region 配布先選択ページ

		/// <summary>
		/// 配布先選択ページのオンロード
		/// </summary>
		/// <param name="i_active"></param>
		internal void DeviceSelectPageOnLoad( bool i_active )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try {
				// These settings are applied on every request, first load or postback, unlike the
				// preset selection further down.
				EventHandler eh = new EventHandler(filterEvent);
				DeviceSelectPage.FilterEvent = eh;

                DeviceSelectPage.AddDeviceToolBar(1);
                DeviceSelectPage.AddDeviceToolBar(2);
                DeviceSelectPage.AddDeviceToolBar(5);
                DeviceSelectPage.AddDeviceToolBar(3);

				// Caps how many devices can be added through the selection control.
				DeviceSelectPage.AddMaxCount = Constants_Common.VALUE_MAX_ADDDEVICECOUNT;

				DeviceSelectPage.GroupListVisible = false;

				// Wraps defaultFilter so the control can narrow its device list through
				// DeviceLogic.
				DefaultFilter_ipv6 def = new DefaultFilter_ipv6( defaultFilter );
				DeviceSelectPage.DefFilter = def;

				// The handler is attached to the control instance of this request, so control
				// exceptions come back through DevNotifyException to the error page.
				DeviceSelectPage.NotifyExceptionEvent += new NotifyException( DevNotifyException );
				
				if( !IsPostBack )
				{
					// In edit and recovery, the saved task's groups and devices are preselected.
					// This depends on the TaskData that the first step's getTaskData put in the
					// session.
					if( ( TaskMode.Equals( Constants_Common.TaskMode.EDIT ) )
					|| ( TaskMode.Equals( Constants_Common.TaskMode.RECOVERY ) ) ) {
					List<EditInfoGroup> selectedGroupList = new List<EditInfoGroup>();
					List<EditInfoDevice> selectedDeviceList = new List<EditInfoDevice>();

					object objTaskData = SessionAccesser.GetData( Constants_Common.SESSION_TASKDATA, this.Page );
					TaskData taskData = new TaskData();
					// Falls back to an empty TaskData when the session entry is missing or of
					// another type, so the lists built from it are empty.
					if( null != objTaskData && objTaskData is TaskData ) {
						taskData = (TaskData)objTaskData;
					}
					UnInstallApplication uninstallApp = new UnInstallApplication();
					uninstallApp.GetDeviceInfoList( taskData, out selectedGroupList, out selectedDeviceList );

					DeviceSelectPage.SetSelectTarget( selectedGroupList, selectedDeviceList );
				    }
				}
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// 配布先選択ページの絞込み設定のデフォルトフィルターを作成
		/// </summary>
		/// <param name="io_list"></param>
		private void defaultFilter( ref List<DeviceInfo_IPv6> io_list )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				DeviceLogic logic = new DeviceLogic();
				// Replaces the caller's list through the ref parameter with DeviceLogic's
				// default-filtered result.
				io_list = logic.DeviceSelectDefaultFilter( io_list );
			}
			catch( Exception ex ) {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
				// Rethrows so the device control's own handling, or its exception callback, deals
				// with the failure.
				throw;
			}
			finally {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// 配布先選択ページの例外通知イベント
		/// </summary>
		/// <param name="ex"></param>
		private void DevNotifyException(Exception ex)
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			// Turns any exception reported by the device control into the system error page, with
			// a system-log entry.
			RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex );
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
		}

		/// <summary>
		/// 配布先選択ページの絞込み設定イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void filterEvent( object sender, EventArgs e )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try {
				// For Filter
				this.PageFilterList.LoadFilterList();
				// The list is loaded before the switch, so the filter list view shows current data
				// on its first render.
				changeStrategy( this.PageFilterListStrategy );
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// 配布先選択ページのオペレーションバー初期化
		/// </summary>
		internal void DeviceSelectPageInitializeOperationBar()
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			// The Next button gets a warning dialog script shown when no device is chosen. The
			// script is built with its auto-append option off and inserted into the
			// JS_DEVICE_SELECT_CALL format string.
			try {
				// JavaScriptの作成
				string script = DialogHelper.MakeConfirmScript(	DialogHelper.Icon.WARNING,	//アイコン 
																resourceManager.GetL10nString( "ConfirmMsg_NoSelectDevice" ),	//メッセージ 
																DialogHelper.Button.OK,	//ボタン 
																false	//スクリプト自動付加 
																);
				// 戻るボタンを追加
				m_operationBars.AddButton( PredefinedButtonName.Back, DeviceSelectPageBackClicked );

				// 次へボタンを追加
				m_operationBars.AddButton( PredefinedButtonName.Next, DeviceSelectPageNextClicked, string.Format(Constants_Common.JS_DEVICE_SELECT_CALL, script) );

				// キャンセルボタンJavaScript
				string pluginName = resourceManager.GetL10nString( "menu_uninstall_name" );
				m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked, DamUIUtility.GetCancelScript(pluginName));
			}
			catch( Exception ex ) {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
				throw;
			}
			finally {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// 配布先選択ページの「次へ」ボタンクリック
		/// </summary>
		/// <param name="i_sender"></param>
		/// <param name="i_evet"></param>
		private void DeviceSelectPageNextClicked( object i_sender, EventArgs i_evet )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				List<SelectDeviceData_ipv6> selectFilteredList = null;
				List<SelectGroupData> selectedGroupList = null;
				// Fills both lists by ref: the selected groups and the selected, filtered devices.
				DeviceSelectPage.GetSelectInfo( ref selectedGroupList, ref selectFilteredList );

				// The selected devices and groups are stored for the register step.
				SessionAccesser.SetData(m_sessionkey + Constants_UninstallApplicationWizard.SESSION_SELECTDEVICELIST, selectFilteredList, this.Page);
				// The groups and devices are stored so the task setting step can count them and
				// the register step can build the task from them.
				SessionAccesser.SetData(m_sessionkey + Constants_UninstallApplicationWizard.SESSION_SELECTDEVICEGROUPLIST, selectedGroupList, this.Page);

				// フィルター済みデータ
				// デバイスモデルに変換
				DeviceLogic log = new DeviceLogic();
				List<Device> selectedList = null;
				log.ChangeSelectDeviceToDamModel( selectFilteredList, out selectedList );

				// 選択した機器の認証情報を作成
				DeviceTargetType deviceTargetType = DeviceTargetType.All;
				// Builds the authentication entry table for this user from the selected devices
				// and groups, covering every device target type, and hands it to the
				// authentication step.
				Hashtable targetList = log.GetDeviceAuthList( this.UserID, selectFilteredList, selectedGroupList, deviceTargetType );
				this.DeviceAuthPage.SelectedDeviceList = targetList;

				// 初回表示フラグを削除
				SessionAccesser.RemoveData(Constants_Common.session_FirstTime, this.Page);

				// The first-time flag is removed just before this switch, so the device step is
				// set up afresh when the user comes back to it.
				changeStrategy(DeviceAuthPageStrategy);
			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// 配布先選択ページの「戻る」ボタンクリック
		/// </summary>
		/// <param name="i_sender"></param>
		/// <param name="i_evet"></param>
		private void DeviceSelectPageBackClicked( object i_sender, EventArgs i_evet )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// 初回表示フラグを削除
				SessionAccesser.RemoveData(Constants_Common.session_FirstTime, this.Page);

				// Going back also clears the first-time flag. Neither the application selection
				// nor the stored lists are changed.
				changeStrategy( AppSelectPageStrategy );
			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		// 配布先選択ページのストラテジ
		private IUninstallWizardStrategy DeviceSelectPageStrategy
		{
			get { return m_deviceSelectPageStrategy; }
		}

		/// <summary>
		/// 配布先選択ページのプレレンダリング処理
		/// </summary>
		/// <param name="i_active"></param>
		public void DeviceSelectPageOnPreRender( bool i_active )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// Only the current step acts. The first-time session flag is set once while the
				// step is shown and removed when the user leaves it through Next or Back.
				if( i_active ) {

					if( TaskMode.Equals( Constants_Common.TaskMode.RECOVERY ) ) {

						// Replaces the guidance OnLoadComplete set earlier in this request,
						// because PreRender runs after LoadComplete.
						asp_guidance.Text = resourceManager.GetL10nString("DeviceSelect_UninstallGuidance_Recovery");

					}

					// 再初期化を防止するためにセッションに保存
					if( null == SessionAccesser.GetData(Constants_Common.session_FirstTime, this.Page) ) {
						// 初回表示フラグを設定
						SessionAccesser.SetData(Constants_Common.session_FirstTime, true, this.Page);
					}
				}
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}
		#endregion

		#region 認証情報ページ

		/// <summary>
		/// 認証情報ページのオンロード
		/// </summary>
		/// <param name="i_active"></param>
		internal void DeviceAuthPageOnLoad( bool i_active )
		{
			// Only traces; the authentication control needs no load-time work here.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
		}

		/// <summary>
		/// 認証情報ページのオペレーションバー初期化
		/// </summary>
		internal void DeviceAuthPageInitializeOperationBar()
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// 戻るボタンを追加
				m_operationBars.AddButton( PredefinedButtonName.Back, DeviceAuthPageBackClicked );

				// 次へボタンを追加
				m_operationBars.AddButton( PredefinedButtonName.Next, DeviceAuthPageNextClicked );

				// キャンセルボタンJavaScript
				string pluginName = resourceManager.GetL10nString( "menu_uninstall_name" );
				m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked, DamUIUtility.GetCancelScript(pluginName));
			}
			catch( Exception ex ) {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
				throw;
			}
			finally {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// 認証情報ページの「次へ」ボタンクリック
		/// </summary>
		/// <param name="i_sender"></param>
		/// <param name="i_evet"></param>
		private void DeviceAuthPageNextClicked( object i_sender, EventArgs i_evet )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// ビューへの入力値をクラス変数へ保持
				DeviceAuthPage.SaveData();

				// SaveData runs before this check so the check sees what was just entered. When
				// the check fails the wizard stays on this step.
				if ( DeviceAuthPage.CheckGridViewPassword() == true ) {

					// クリアする
					DeviceAuthPage.ClearBatchSettingError();

					TaskData taskdata = new TaskData();
					object dataTaskData = SessionAccesser.GetData( Constants_Common.SESSION_TASKDATA, this.Page );
					if( null != dataTaskData && dataTaskData is TaskData ) {
						taskdata = (TaskData)dataTaskData;
					}
					if( null != taskdata ) {
						// The authentication entries are written into the session TaskData, and
						// the task setting and register steps read them from there.
						taskdata.DeviceAuthInfoList = DeviceAuthPage.GetDeviceAuthInfoList();
						SessionAccesser.SetData( Constants_Common.SESSION_TASKDATA, taskdata, this.Page );
					}
					// Moves on only after the session has been updated, so the next step reads the
					// new authentication data.
					changeStrategy(TaskSettingPageStrategy);
				}
			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// 認証情報ページの「戻る」ボタンクリック
		/// </summary>
		/// <param name="i_sender"></param>
		/// <param name="i_evet"></param>
		private void DeviceAuthPageBackClicked( object i_sender, EventArgs i_evet )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// ビューへの入力値をクラス変数へ保持
				DeviceAuthPage.SaveData();

				// Back also keeps the typed values through SaveData and clears batch-setting
				// errors, so going forward again shows the entered data without old errors.
				DeviceAuthPage.ClearBatchSettingError();
				
				changeStrategy( DeviceSelectPageStrategy );
			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		// 認証情報ページのストラテジ
		private IUninstallWizardStrategy DeviceAuthPageStrategy
		{
			get { return m_deviceAuthPageStrategy; }
		}

		/// <summary>
		/// 認証情報ページのプレレンダリング処理
		/// </summary>
		/// <param name="i_active"></param>
		public void DeviceAuthPageOnPreRender( bool i_active )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			//何もしない。
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
		}

		#endregion

		#region タスク設定ページ

		/// <summary>
		/// タスク設定ページのオンロード
		/// スケジュール設定コントロールのオンロード処理
		/// </summary>
		/// <param name="i_active"></param>
		internal void TaskSettingPageOnLoad( bool i_active )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			// Passes the active flag to the schedule control, which then decides what to do for a
			// hidden or a visible step.
			TaskSettingPage.OnLoadScheduleSet( i_active );
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
		}

		/// <summary>
		/// タスク設定ページのオペレーションバー初期化
		/// </summary>
		internal void TaskSettingPageInitializeOperationBar()
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// 戻るボタンを追加
				m_operationBars.AddButton( PredefinedButtonName.Back, TaskSettingPageBackClicked );

				// 次へボタンを追加
				m_operationBars.AddButton( PredefinedButtonName.Next, TaskSettingPageNextClicked );

				// キャンセルボタンJavaScript
				string pluginName = resourceManager.GetL10nString("menu_uninstall_name");
				m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked, DamUIUtility.GetCancelScript(pluginName));
			}
			catch( Exception ex ) {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
				throw;
			}
			finally {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// タスク設定ページの「次へ」ボタンクリック
		/// </summary>
		/// <param name="i_sender"></param>
		/// <param name="i_evet"></param>
		private void TaskSettingPageNextClicked( object i_sender, EventArgs i_evet )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				TaskData taskdata = new TaskData();
				object dataTaskData = SessionAccesser.GetData( Constants_Common.SESSION_TASKDATA, this.Page );
				if( null != dataTaskData && dataTaskData is TaskData ) {
					taskdata = (TaskData)dataTaskData;
				}
				// From_PageMove can change taskdata through ref and returns true when the settings
				// have errors. On true the wizard stays on this step.
				bool isError = TaskSettingPage.From_PageMove( ref taskdata );
				if( isError == false ) {
					// The confirm step shows how many applications, devices and device groups
					// the earlier steps selected.
					List<Application> selectAppList = SessionAccesser.GetData( m_sessionkey + Constants_UninstallApplicationWizard.SESSION_SELECTAPPLICATIONLIST, this.Page ) as List<Application>;
					List<SelectDeviceData_ipv6> selectDeviceList = SessionAccesser.GetData( m_sessionkey + Constants_UninstallApplicationWizard.SESSION_SELECTDEVICELIST, this.Page ) as List<SelectDeviceData_ipv6>;
					List<SelectGroupData> selectGroupList = SessionAccesser.GetData( m_sessionkey + Constants_UninstallApplicationWizard.SESSION_SELECTDEVICEGROUPLIST, this.Page ) as List<SelectGroupData>;
					UnInstallApplication uninstallApp = new UnInstallApplication();
					// A missing session list counts as 0. For example, 2 saved applications with
					// no device or group list give the counts 2, 0 and 0.
					uninstallApp.SetDispItem( ref taskdata,
						null == selectAppList ? 0 : selectAppList.Count,
						null == selectDeviceList ? 0 : selectDeviceList.Count,
						null == selectGroupList ? 0 : selectGroupList.Count );
					SessionAccesser.SetData( Constants_Common.SESSION_TASKDATA, taskdata, this.Page );
					// The confirm view is filled from the same TaskData that was just written back
					// to the session.
					TaskConfirmPage.SetDisplayItem( taskdata );
					changeStrategy(TaskConfirmPageStrategy);
				}
			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// タスク設定ページの「戻る」ボタンクリック
		/// </summary>
		/// <param name="i_sender"></param>
		/// <param name="i_evet"></param>
		private void TaskSettingPageBackClicked( object i_sender, EventArgs i_evet )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				changeStrategy( DeviceAuthPageStrategy );
			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		// タスク設定ページのストラテジ
		private IUninstallWizardStrategy TaskSettingPageStrategy
		{
			get { return m_taskSettingPageStrategy; }
		}

		/// <summary>
		/// タスク設定ページのプレレンダリング処理
		/// スケジュール設定コントロールのプレレンダリング処理
		/// </summary>
		/// <param name="i_active"></param>
		public void TaskSettingPageOnPreRender( bool i_active )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				if( i_active ) {
					TaskSettingPage.SetScript();
				}
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		#endregion

		#region タスク確認ページ

		/// <summary>
		/// タスク確認ページのオンロード
		/// </summary>
		/// <param name="i_active"></param>
		internal void TaskConfirmPageOnLoad( bool i_active )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			//何もしない。
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
		}

		/// <summary>
		/// タスク確認ページのオペレーションバー初期化
		/// </summary>
		internal void TaskConfirmPageInitializeOperationBar()
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				m_operationBars.AddButton( PredefinedButtonName.Back, TaskConfirmPageBackClicked );
				m_operationBars.AddButton( PredefinedButtonName.Register, TaskConfirmPageRegisterClicked );

				string pluginName = resourceManager.GetL10nString("menu_uninstall_name");
				m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked, DamUIUtility.GetCancelScript(pluginName));
			}
			catch( Exception ex ) {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
				throw;
			}
			finally {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

        /// <summary>
        /// タスク確認ページの「登録」ボタンクリック
        /// </summary>
        /// <param name="i_sender"></param>
        /// <param name="i_evet"></param>
		private void TaskConfirmPageRegisterClicked( object i_sender, EventArgs i_evet )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// Yields null when the session holds no TaskData or an object of another type.
				TaskData taskdata = SessionAccesser.GetData( Constants_Common.SESSION_TASKDATA, this.Page ) as TaskData;
				List<Application> selectAppList = new List<Application>();
				object dataSelectAppList = SessionAccesser.GetData( m_sessionkey + Constants_UninstallApplicationWizard.SESSION_SELECTAPPLICATIONLIST, this.Page );
				if( null != dataSelectAppList && dataSelectAppList is List<Application> ) {
					selectAppList = (List<Application>)dataSelectAppList;
				}
				// Missing or wrongly typed session lists are replaced by empty lists, so
				// SetTaskData always receives three lists.
				List<SelectDeviceData_ipv6> selectdevicelist = new List<SelectDeviceData_ipv6>();
				object dataSelectDeviceList = SessionAccesser.GetData( m_sessionkey + Constants_UninstallApplicationWizard.SESSION_SELECTDEVICELIST, this.Page );
				if( null != dataSelectDeviceList && dataSelectDeviceList is List<SelectDeviceData_ipv6> ) {
					selectdevicelist = (List<SelectDeviceData_ipv6>)dataSelectDeviceList;
				}
				List<SelectGroupData> selectgrouplist = new List<SelectGroupData>();
				object dataSelectGroupList = SessionAccesser.GetData( m_sessionkey + Constants_UninstallApplicationWizard.SESSION_SELECTDEVICEGROUPLIST, this.Page );
				if( null != dataSelectGroupList && dataSelectGroupList is List<SelectGroupData> ) {
					selectgrouplist = (List<SelectGroupData>)dataSelectGroupList;
				}
				UnInstallApplication uninstallApp = new UnInstallApplication();
				// Merges the selected devices, groups and applications into the TaskData through
				// ref before registration.
				uninstallApp.SetTaskData( 
					ref taskdata, 
					selectdevicelist, 
					selectgrouplist,
					selectAppList );
				// The confirm control registers the task. A false result means success, so the
				// guidance is hidden and the result step is shown.
				bool isError = TaskConfirmPage.From_PageMove( taskdata );
				if( isError == false ) {
					asp_guidance.Visible = false;
					this.changeStrategy( TaskResultPageStrategy );
				}
			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

        /// <summary>
        /// タスク確認ページの「戻る」ボタンクリック
        /// </summary>
        /// <param name="i_sender"></param>
        /// <param name="i_evet"></param>
		private void TaskConfirmPageBackClicked( object i_sender, EventArgs i_evet )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// Old confirm errors are hidden before the wizard leaves the step.
				this.TaskConfirmPage.VisibleErrorPanel( false );
				TaskData taskdata = new TaskData();
				object dataTaskData = SessionAccesser.GetData( Constants_Common.SESSION_TASKDATA, this.Page );
				if( null != dataTaskData && dataTaskData is TaskData ) {
					taskdata = (TaskData)dataTaskData;
				}
				// The title panel is shown again only for these three states, because
				// TaskConfirmPageOnPreRender hides it while the confirm step is displayed.
				if( taskdata.State == TaskData.TASK_STATE.ON_EDIT
					|| taskdata.State == TaskData.TASK_STATE.ON_CREATE
					|| taskdata.State == TaskData.TASK_STATE.ON_RECOVERY ) {
					this.asp_pnlEditTask.Visible = true;
				}
				changeStrategy( TaskSettingPageStrategy );
			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		// タスク確認ページのストラテジ
		private IUninstallWizardStrategy TaskConfirmPageStrategy
		{
			get { return m_taskConfirmPageStrategy; }
		}

		/// <summary>
		/// タスク確認ページのプレレンダリング処理
		/// </summary>
		/// <param name="i_active"></param>
		public void TaskConfirmPageOnPreRender( bool i_active )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				if( i_active ) {
					// While confirming, the edit or recovery title panel is hidden, whatever the
					// task mode.
					this.asp_pnlEditTask.Visible = false;
				}
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		#endregion

		#region タスク登録結果ページ

		/// <summary>
		/// タスク登録結果ページのオンロード
		/// </summary>
		internal void TaskResultPageOnLoad( bool i_active )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			//何もしない
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
		}

		/// <summary>
		/// タスク登録結果ページのオペレーションバー初期化
		/// </summary>
		internal void TaskResultPageInitializeOperationBar()
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// The first two buttons use localized captions and the third is the predefined
				// menu-top button.
				m_operationBars.AddButton( resourceManager.GetL10nString( "RegistTask_asp_btnReTry" ), TaskResultPageContinueClicked );
				m_operationBars.AddButton( resourceManager.GetL10nString( "RegistTask_asp_btnConfirm" ), TaskResultPageConfirmClicked );
				m_operationBars.AddButton( PredefinedButtonName.ToMenuTop, ToMenuTopClicked );
				// Clear is called on the top bar only, after the buttons were added through the
				// collection.
				this.asp_topOperationBar.Clear();
			}
			catch( Exception ex ) {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
				throw;
			}
			finally {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// タスク登録結果ページの「続けて実行する」ボタンクリック
		/// </summary>
		/// <param name="i_sender"></param>
		/// <param name="i_evet"></param>
		private void TaskResultPageContinueClicked( object i_sender, EventArgs i_evet )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// A plain redirect starts a new GET, so ViewState, and with it TaskMode, is gone
				// and the wizard begins as a new task.
				Response.Redirect(Constants_Common.ASPX_UNINSTALL_WIZARD);
			}
			catch (System.Threading.ThreadAbortException) { }
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// タスク登録結果ページの「登録内容を確認する」ボタンクリック
		/// </summary>
		/// <param name="i_sender"></param>
		/// <param name="i_evet"></param>
		private void TaskResultPageConfirmClicked( object i_sender, EventArgs i_evet )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// Redirects to the registered-task list. The swallowed ThreadAbortException is the
				// redirect's normal end, not a failure.
				Response.Redirect(Constants_Common.ASPX_REGISTERED_TASK);
			}
			catch (System.Threading.ThreadAbortException) { }
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		// タスク登録結果ページのストラテジ
		private IUninstallWizardStrategy TaskResultPageStrategy
		{
			get { return m_taskResultPageStrategy; }
		}

		/// <summary>
		/// タスク登録結果ページのプレレンダリング処理
		/// </summary>
		/// <param name="i_active"></param>
		public void TaskResultPageOnPreRender( bool i_active )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				if( i_active ) {

					// The result step runs without a breadcrumb, so the topic path built in
					// Page_Load is cleared.
					PageMaster pageMaster = (PageMaster)this.Page.Master;
					// The result page shows no breadcrumb.
					pageMaster.ClearTopicPath();

					object objTaskData = SessionAccesser.GetData( Constants_Common.SESSION_TASKDATA, this.Page );
					if( null != objTaskData && objTaskData is TaskData ) {
						// The localized message is formatted with the HTML-encoded task name. If
						// the session holds no TaskData, the label keeps its markup text.
						asp_lblRegisterResult.Text = string.Format( resourceManager.GetL10nString( "RegistTask_asp_lblResult" ), DamUIUtility.HtmlEncode( ((TaskData)objTaskData).TaskName ) );
					}
				}
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}
		#endregion

		#region フィルター設定一覧ページ

		/// <summary>
		/// フィルター設定一覧ページのオンロード
		/// </summary>
		internal void PageFilterListOnLoad( bool i_active )
		{
			// The detail-click delegate is assigned on each call, with no IsPostBack check. This
			// method writes no trace.
			FilterDetailClick fd = new FilterDetailClick(filterDetailEvent);
			this.PageFilterList.DetailEvent = fd;

		}

		/// <summary>
		/// フィルター設定一覧ページのフィルター詳細設定ボタンclickイベント
		/// </summary>
		/// <param name="i_selectFilterID"></param>
		protected void filterDetailEvent( long i_selectFilterID )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// The filter is loaded into the shared detail control before the switch.
				// MYFILTER_ADD_ID selects the add step, and any other id selects the edit step.
				this.PageFilterDetail.LoadDetailFilter( i_selectFilterID );

				// ボタンにより処理判定
				if ( i_selectFilterID == Constants_Common.MYFILTER_ADD_ID ) {

					changeStrategy( this.PageAddFilterStrategy );

				} else {

					changeStrategy( this.PageEditFilterStrategy );
				}
								
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// フィルター設定一覧ページのオペレーションバー初期化
		/// </summary>
		internal void PageFilterListInitializeOperationBar()
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// 戻るボタンを追加
				m_operationBars.AddButton( resourceManager.GetL10nString( "TaskWizard_FilterList_BackList" ), PageFilterListBackClicked);
			}
			catch( Exception ex ) {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
				throw;
			}
			finally {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}
		
		/// <summary>
		/// フィルター設定一覧ページの「戻る」ボタンクリック
		/// </summary>
		/// <param name="i_sender"></param>
		/// <param name="i_evet"></param>
		private void PageFilterListBackClicked( object i_sender, EventArgs i_evet )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// Returns to device selection. The filter list has no Next button, so this is its
				// only way out.
				changeStrategy( DeviceSelectPageStrategy );
			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		// フィルター設定一覧ページのストラテジ
		private IUninstallWizardStrategy PageFilterListStrategy
		{
			get { return m_pageFilterListStrategy; }
		}

		/// <summary>
		/// フィルター設定一覧ページのプレレンダリング処理
		/// </summary>
		/// <param name="i_active"></param>
		public void PageFilterListOnPreRender( bool i_active )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				if( i_active ) {

					PageMaster pageMaster = (PageMaster)this.Page.Master;
					// Adds one level to the path that Page_Load rebuilt this request, so the
					// breadcrumb ends in the filter list title and the browser title follows it.
					pageMaster.AddTopicPath( string.Empty, resourceManager.GetL10nString( "FilterList_Title" ) );
					pageMaster.Title = pageMaster.TopicPathLastItemName;
				}
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		#endregion

		#region フィルター追加ページ

		/// <summary>
		/// フィルター追加ページのオンロード
		/// </summary>
		internal void PageAddFilterOnLoad( bool i_active )
		{

		}

		/// <summary>
		/// フィルター追加ページのオペレーションバー初期化
		/// </summary>
		internal void PageAddFilterInitializeOperationBar()
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// 追加ボタンを追加
				m_operationBars.AddButton( PredefinedButtonName.Add, PageAddFilterAddClicked );

				// キャンセルボタンを追加
				m_operationBars.AddButton( PredefinedButtonName.Cancel, PageAddFilterCancelClicked );
			}
			catch( Exception ex ) {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
				throw;
			}
			finally {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}


		/// <summary>
		/// フィルター追加ページの「キャンセル」ボタンクリック
		/// </summary>
		/// <param name="i_sender"></param>
		/// <param name="i_evet"></param>
		private void PageAddFilterCancelClicked( object i_sender, EventArgs i_evet )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// The list is reloaded before it is shown again, so it reflects any change made
				// elsewhere.
				this.PageFilterList.LoadFilterList();
				this.changeStrategy( PageFilterListStrategy );
			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// フィルター追加ページの「追加」ボタンクリック
		/// </summary>
		/// <param name="i_sender"></param>
		/// <param name="i_evet"></param>
		private void PageAddFilterAddClicked( object i_sender, EventArgs i_evet )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// EntryFilterSetting returns true when the filter was stored. On false the wizard
				// stays on the add step.
				bool isEntry = this.PageFilterDetail.EntryFilterSetting();

				// 変更ボタンにより処理判定
				if ( isEntry == true ) {
					this.PageFilterList.LoadFilterList();
					this.changeStrategy( PageFilterListStrategy );
				}

			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		// フィルター追加ページのストラテジ
		private IUninstallWizardStrategy PageAddFilterStrategy
		{
			get { return m_pageAddFilterStrategy; }
		}

		/// <summary>
		/// フィルター追加ページのプレレンダリング処理
		/// </summary>
		/// <param name="i_active"></param>
		public void PageAddFilterOnPreRender( bool i_active )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				if( i_active ) {

					PageMaster pageMaster = (PageMaster)this.Page.Master;
					// Two levels are appended in order, the list and then the detail title, so the
					// page title becomes the detail title.
					pageMaster.AddTopicPath( string.Empty, resourceManager.GetL10nString( "FilterList_Title" ) );
					pageMaster.AddTopicPath( string.Empty, resourceManager.GetL10nString( "FilterDetail_Title" ) );
					pageMaster.Title = pageMaster.TopicPathLastItemName;
				}
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		#endregion

		#region フィルター編集ページ

		/// <summary>
		/// フィルター編集ページのオンロード
		/// </summary>
		internal void PageEditFilterOnLoad( bool i_active )
		{

		}

		/// <summary>
		/// フィルター編集ページのオペレーションバー初期化
		/// </summary>
		internal void PageEditFilterInitializeOperationBar()
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// 更新ボタンを追加
				m_operationBars.AddButton( PredefinedButtonName.Update, PageEditFilterUpdateClicked );

				// キャンセルボタンを追加
				m_operationBars.AddButton( PredefinedButtonName.Cancel, PageEditFilterCancelClicked );
			}
			catch( Exception ex ) {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString( ex ) );
				throw;
			}
			finally {
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}


		/// <summary>
		/// フィルター編集ページの「キャンセル」ボタンクリック
		/// </summary>
		/// <param name="i_sender"></param>
		/// <param name="i_evet"></param>
		private void PageEditFilterCancelClicked( object i_sender, EventArgs i_evet )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// Same as the add step's Cancel: reload the list, then show it.
				this.PageFilterList.LoadFilterList();
				this.changeStrategy( PageFilterListStrategy );
			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// フィルター編集ページの「変更」ボタンクリック
		/// </summary>
		/// <param name="i_sender"></param>
		/// <param name="i_evet"></param>
		private void PageEditFilterUpdateClicked( object i_sender, EventArgs i_evet )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				// Uses the same save call as the add step. Only a true result returns to the
				// reloaded list.
				bool isEntry = this.PageFilterDetail.EntryFilterSetting();

				// 変更ボタンにより処理判定
				if ( isEntry == true ) {
					this.PageFilterList.LoadFilterList();
					this.changeStrategy( PageFilterListStrategy );
				}

			}
			catch (SrvcDataBaseException dbe)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(dbe));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, dbe);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		// フィルター編集ページのストラテジ
		private IUninstallWizardStrategy PageEditFilterStrategy
		{
			get { return m_pageEditFilterStrategy; }
		}

		/// <summary>
		/// フィルター編集ページのプレレンダリング処理
		/// </summary>
		/// <param name="i_active"></param>
		public void PageEditFilterOnPreRender( bool i_active )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
			try
			{
				if( i_active ) {

					PageMaster pageMaster = (PageMaster)this.Page.Master;
					pageMaster.AddTopicPath( string.Empty, resourceManager.GetL10nString( "FilterList_Title" ) );
					// The last appended level is the edit title, which becomes the page title.
					pageMaster.AddTopicPath( string.Empty, resourceManager.GetL10nString( "FilterEdit_Title" ) );
					pageMaster.Title = pageMaster.TopicPathLastItemName;
				}
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, resourceManager.GetL10nString("menu_uninstall_name"), true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
			}
		}

		#endregion


		#region ページステート

		/// <summary>
		/// そのアンインストールウィザードページが保持するストラテジの配列
		/// </summary>
		private IUninstallWizardStrategy[] m_strategies = new IUninstallWizardStrategy[]{
				m_appSelectPageStrategy,
				m_deviceSelectPageStrategy,
				m_deviceAuthPageStrategy,
				m_taskSettingPageStrategy,
				m_taskConfirmPageStrategy,
				m_taskResultPageStrategy,
				m_pageFilterListStrategy,
				m_pageAddFilterStrategy,
				m_pageEditFilterStrategy
		};

		// ストラテジ単位でページステートを管理するため、SessionKeyをストラテジ単位で設定できるようにする
		private string m_sessionkey = Constants_UninstallApplicationWizard.PAGE_SESSION_KEY;

		#endregion

		#region プラグイン情報定義
		/// <summary>
		/// メニューパス情報（メニューカテゴリー、メニューフォルダ、アイテム名）
		/// </summary>
		private static readonly List<string> m_menuPath =
			new List<string>(new string[] { Constants_Common.PINFO_MENUCATEGORY,
											Constants_Common.PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT,
											Constants_Common.PINFO_MENUFOLDER_APPLICATIONEDIT,
											Constants_Common.PINFO_MENU_UNINSTALLANAPPLICATION });


		/// <summary>
		/// volatile pairs with the double-checked lock in PluginMenuInformation, so other threads
		/// see the cached value once it is assigned.
		/// </summary>
		private static volatile MenuInformation m_menuInfo = null;
		/// <summary>
		/// Lock object shared by all page instances, because the cached menu information is static.
		/// </summary>
		private static object m_syncPluginMenuInfo = new object();

		#endregion


		#region リソースマネージャ

		/// <summary>
		/// Created once per application domain, with the plugin's resource names, and shared by
		/// every request through resourceManager.
		/// </summary>
		private static Selnevel.ManagementConsole.L10nAssist.ResourceManagerAdapter m_resourceManager =
			new Selnevel.ManagementConsole.L10nAssist.ResourceManagerAdapter( "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource",
			"Cmcp.Dam.Resource" );

		#endregion

		#region オペレーションバー生成器

		/// <summary>
		/// Stays null until OnInit builds it. changeStrategy and every InitializeOperationBar
		/// method use it.
		/// </summary>
		private OperationBarCollection m_operationBars = null;

		#endregion

		#region ストラテジヘルパー

		// 現在表示しているストラテジ・オブジェクトへの参照
		private IUninstallWizardStrategy m_currentStrategy = null;

		// 各ステップインスタンスを注入する。
		private static readonly IUninstallWizardStrategy m_appSelectPageStrategy = UninstallStrategies.AppSelectPage;
		/// <summary>
		/// These are static and shared by every request and page instance, and the interface
		/// methods take the wizard as an argument. Static initialization runs before any instance,
		/// so m_strategies, an instance field, holds these shared references.
		/// </summary>
		private static readonly IUninstallWizardStrategy m_deviceSelectPageStrategy = UninstallStrategies.DeviceSelectPage;
		private static readonly IUninstallWizardStrategy m_deviceAuthPageStrategy = UninstallStrategies.DeviceAuthPage;
		private static readonly IUninstallWizardStrategy m_taskSettingPageStrategy = UninstallStrategies.TaskSettingPage;
		private static readonly IUninstallWizardStrategy m_taskConfirmPageStrategy = UninstallStrategies.TaskConfirmPage;
		private static readonly IUninstallWizardStrategy m_taskResultPageStrategy = UninstallStrategies.TaskResultPage;
		private static readonly IUninstallWizardStrategy m_pageFilterListStrategy = UninstallStrategies.PageFilterList;
		private static readonly IUninstallWizardStrategy m_pageAddFilterStrategy = UninstallStrategies.PageAddFilter;
		private static readonly IUninstallWizardStrategy m_pageEditFilterStrategy = UninstallStrategies.PageEditFilter;
		#endregion

		#region エラー表示状態

		/// <summary>
		/// Set only by RedirectErrorPage, and new for each page instance. It decides whether the
		/// lifecycle methods and postback events go on.
		/// </summary>
		private bool m_isErrorPageDisplayed = false;
		/// <summary>
		/// Set only by the privilege check in OnInit. It makes RedirectErrorPage add the
		/// no-privilege log entry and OnPreRender clear the topic path.
		/// </summary>
		private bool m_isNoPrivilegeError = false;

		#endregion

	}
}
