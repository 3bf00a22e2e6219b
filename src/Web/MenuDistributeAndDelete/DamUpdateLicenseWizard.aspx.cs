using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Selnevel.ManagementConsole.Framework.Plugin.Bll;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.Framework.AccessPrivilege;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.DialogHelper;
using Selnevel.ManagementConsole.WebPage;
using Selnevel.ManagementConsole.WebPage.Library;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.DataClass;
using Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.ControlsWebCommon.Constants;
using Data = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data;
using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuDistributeAndDelete
{
    /// <summary>
    /// アプリケーションライセンス管理−アップデートライセンスのタスク設定画面を表すクラスです。
    /// </summary>
    public partial class DamUpdateLicenseWizard
		: System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, IMenuWithTask, DamUiLibrary.Utility.IPageChange
	{
		/// <summary>
		/// リソースファイル
		/// </summary>
		protected static L10nAssist.IL10nResourceManager resourceManager
		{
			// Every localized label, title, guidance text, error screen name and confirmation text
			// on this page is looked up through this adapter by resource key; the strategies'
			// Title and Guidance values are such keys, not display text.
			get { return m_resourceManager; }
		}

		/// <summary>
		/// Static and readonly, so one adapter is built per application domain and shared by all
		/// requests and users of this page. The first string names the resource base and the second
		/// the assembly the resources are read from.
		/// </summary>
		private static readonly L10nAssist.ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter(
			"Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        /// <summary>
        /// 総ステップ数
        /// </summary>
        private const int TOTAL_STEPS = 6;

		/// <summary>
		/// 操作バーのコレクション
		/// </summary>
		private OperationBarCollection m_operationBars;

		/// <summary>
		/// ウィザードの一般処理を扱うオブジェクト
		/// </summary>
		private IUpdateWizardStrategy m_currentStrategy;

		/// <summary>ユーザID</summary>
		public long UserID
		{ get { return HttpContextKey.GetLong(HttpContext.Current, "user id", 0L); } }

		/// <summary>
		/// メニュー（アップデートライセンス）の各ページのオペレーションクラス
		/// </summary>
		private static readonly IUpdateWizardStrategy m_appSelectPageStrategy = UpdateStrategies.AppSelectPage;
		/// <summary>
		/// These strategy fields are static, so the same instances serve every request and every
		/// user. Per-request state therefore lives on the page object, in view state or in session,
		/// and the page passes itself to the strategy calls it makes.
		/// </summary>
		private static readonly IUpdateWizardStrategy m_deviceSelectPageStrategy = UpdateStrategies.DeviceSelectPage;
		private static readonly IUpdateWizardStrategy m_deviceAuthPageStrategy = UpdateStrategies.DeviceAuthPage;
		private static readonly IUpdateWizardStrategy m_licSelectPageStrategy = UpdateStrategies.LicSelectPage;
		private static readonly IUpdateWizardStrategy m_taskSettingPageStrategy = UpdateStrategies.TaskSettingPage;
		private static readonly IUpdateWizardStrategy m_taskConfirmPageStrategy = UpdateStrategies.TaskConfirmPage;
		private static readonly IUpdateWizardStrategy m_taskResultPageStrategy = UpdateStrategies.TaskResultPage;
		/// <summary>
		/// The three filter strategies are reached only from the device-selection view, through
		/// filterEvent and filterDetailEvent, and they lead back to it. They sit last in
		/// m_strategies, after the six task steps.
		/// </summary>
		private static readonly IUpdateWizardStrategy m_pageFilterListStrategy = UpdateStrategies.PageFilterList;
		private static readonly IUpdateWizardStrategy m_pageAddFilterStrategy = UpdateStrategies.PageAddFilter;
		private static readonly IUpdateWizardStrategy m_pageEditFilterStrategy = UpdateStrategies.PageEditFilter;

		/// <summary>ページのセッションキー</summary>
		private string m_sessionkey = Constants_UpdateLicenseWizard.PAGE_SESSION_KEY;

		/// <summary>
		/// ページの切り替えで用いるオペレーションクラスの配列
		/// </summary>
		private IUpdateWizardStrategy[] m_strategies = new IUpdateWizardStrategy[]
		{
			m_appSelectPageStrategy, 
			m_deviceSelectPageStrategy, 
			m_deviceAuthPageStrategy, 
			m_licSelectPageStrategy, 
			m_taskSettingPageStrategy, 
			m_taskConfirmPageStrategy, 
			m_taskResultPageStrategy, 
			m_pageFilterListStrategy, 
			m_pageAddFilterStrategy, 
			m_pageEditFilterStrategy
		};


		/// <summary>
		/// メニューのパス
		/// </summary>
		private static readonly List<string> m_menuPath = new List<string> {
			DamUiLibrary.Constants.Constants_Common.PINFO_MENUCATEGORY, 
			DamUiLibrary.Constants.Constants_Common.PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT, 
			DamUiLibrary.Constants.Constants_Common.PINFO_MENUFOLDER_APPLICATIONEDIT, 
			DamUiLibrary.Constants.Constants_Common.PINFO_MENU_UPDATELICENSE};

		/// <summary>
		/// アプリケーション設定のメニュー情報を表すオブジェクトです。
		/// </summary>
		private static volatile MenuInformation m_menuInfo = null;
		/// <summary>
		/// メニュー情報を読み取る際に使用するロックオブジェクト
		/// </summary>
		private static object m_syncPluginMenuInfo = new object();

		#region ページのアップデートライセンスのタスクの登録で使う変数

		/// <summary>
		/// アプリケーション設定のメニュー情報を取得します。
		/// </summary>
		/// <remarks>
		/// プラグインメニュー情報の取得に失敗した場合は、<see cref="SrvcNullReferenceException"/>が発生します。
		/// </remarks>
		private static MenuInformation PluginMenuInformation
		{
			// Loads the menu information for m_menuPath once per application domain.
			// Double-checked locking is used: the outer null test lets every request after the
			// first success skip the lock, and the inner test stops a thread that waited on the
			// lock from loading the same data again.
			get
			{
				if (m_menuInfo == null)
				{
					lock (m_syncPluginMenuInfo)
					{
						if (m_menuInfo == null)
						{
							// The menu information is looked up by the four-level path of
							// category, plugin folder, edit folder and update-license menu defined
							// in m_menuPath.
							PluginMenu pluginMenu = new PluginMenu();

							// プラグインメニュー情報を取得
							MenuInformation menuInfo = pluginMenu.GetMenuInformation(m_menuPath);
							// A null result throws instead of being cached. m_menuInfo then stays
							// null and the next access tries the lookup again, so callers get
							// either a non-null object or an exception, which their catch blocks
							// turn into the system-error page.
							if (menuInfo == null)
							{
								throw new SrvcNullReferenceException();
							}
							// The field is assigned only after the null check. Because it is
							// volatile, a thread reading it outside the lock sees either null or
							// the fully loaded object.
							m_menuInfo = menuInfo;
						}
					}
				}

				return m_menuInfo;
			}
		}

		/// <summary>メニューモード</summary>
		private Constants_Common.TaskMode TaskMode
		{
			// Reads the mode from view state, so it survives postbacks of this page but not a
			// fresh request or a redirect. A missing entry, or a value of any other type, yields
			// TaskMode.None, which getTaskData treats as a new task.
			get
			{
				Constants_Common.TaskMode mode = Constants_Common.TaskMode.None;
				if (ViewState[Constants_UpdateLicenseWizard.VIEWSTATE_TASKMODE] != null &&
					ViewState[Constants_UpdateLicenseWizard.VIEWSTATE_TASKMODE] is Constants_Common.TaskMode)
				{
					mode = (Constants_Common.TaskMode)ViewState[Constants_UpdateLicenseWizard.VIEWSTATE_TASKMODE];
				}
				return mode;
			}
			// Written by EditRegisteredTask and RecoverExecutedTask and written again by
			// getTaskData. The enum is stored boxed under VIEWSTATE_TASKMODE, which is why the
			// getter checks its type before casting.
			set { ViewState[Constants_UpdateLicenseWizard.VIEWSTATE_TASKMODE] = value; }
		}

		#endregion

		/// <summary>エラーが表示されたかどうか</summary>
		private bool m_isErrorPageDisplayed = false;

		/// <summary>権限エラーが発生したかどうか</summary>
		private bool m_isNoPrivilegeError = false;

		#region ページのクラス

		#region 初期化

		/// <summary>
		/// OnInitイベント
		/// Pageクラスのイベントハンドラ
		/// 各ページクラスの初期化処理、ページ情報の値の設定を行います。
		/// </summary>
		/// <param name="e">任意のイベント オブジェクト</param>
		protected override void OnInit(EventArgs e)
		{

			// OnInit is the first of this page's lifecycle overrides to run, so tracing starts
			// here, before Page_Load, the view-state overrides and the button handlers write their
			// own trace lines.
			SrvcTrace.TraceStart(typeof(DamUpdateLicenseWizard), Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

			try
			{
				// Debug-only assertions: they are removed from release builds and never change the
				// control flow below.
				System.Diagnostics.Debug.Assert(ApplicationInstance != null);
				System.Diagnostics.Debug.Assert(Profile != null);

				// メニュー情報をHttpContextに格納
				MenuRequestDispatcher.DispatchMenuRequest(System.Web.HttpContext.Current, (IMenuWithTask)this);

				// プラグイン動作確認
				Framework.Plugin.Bll.Plugin plugin = new Framework.Plugin.Bll.Plugin();
				// The plugin state is read on every request, so pausing the plugin takes effect at
				// the next page hit. This first check is not gated by m_isErrorPageDisplayed
				// because nothing can have failed yet; it shows the paused message without a
				// system-log entry, since the third argument is false and no exception is passed.
				PluginInformation pluginInfo = plugin.GetPluginInformation(DamUiLibrary.Constants.Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
				if (pluginInfo.Active == false)
				{
					// プラグインが稼動していない
					RedirectErrorPage(PredefinedErrorMessage.PluginPaused.ErrorMessage,
									  DamUiLibrary.Constants.Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT,
									  false, null);
				}

                // ライセンスの存在確認
                DamUiLibrary.Utility.Licensee license = new DamUiLibrary.Utility.Licensee();
                // Each later check starts with !m_isErrorPageDisplayed. Once one check has shown
                // an error, the remaining checks and their lookups are skipped, and only the first
                // error reaches the master page.
                if (!m_isErrorPageDisplayed && !license.VerifyLicense())
                {
                    // ライセンスが無いとき
                    RedirectErrorPage(PredefinedErrorMessage.NoLicenseError.ErrorMessage,
                                                     DamUiLibrary.Constants.Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT,
                                                     false, null);
                }

                // 最小権限確認
                if (!m_isErrorPageDisplayed && PluginMenuInformation != null)
                {
                    // Compares the user's privilege for this plugin menu with the menu's minimum.
                    // UserID comes from the HttpContext key "user id" and falls back to 0 when the
                    // key is absent, so the lookup is then made for user 0.
                    AccessPrivilege accesser = new AccessPrivilege();
                    Framework.Access.Model.AccessInformation.Privilege privilege = accesser.GetPrivilege(UserID, PluginMenuInformation.PluginMenuId);
                    if (privilege < PluginMenuInformation.MinimumPrivilege)
                    {
                        // The flag is set before RedirectErrorPage so that the same call also
                        // writes the no-privilege system-log entry, and so that OnPreRender later
                        // clears the topic path down to the menu-top link.
                        m_isNoPrivilegeError = true;
                        RedirectErrorPage(PredefinedErrorMessage.NoPrivilegeError.ErrorMessage,
                                                     DamUiLibrary.Constants.Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT,
                                                     false, null);
                    }
                }
 
                // コレクションに操作バーを登録
				m_operationBars = new OperationBarCollection();
				// Registering both bars lets changeStrategy and every InitializeOperationBar
				// method clear and add buttons on the top and bottom bars in one call. The
				// collection must exist before LoadViewState, because on postbacks LoadViewState
				// switches the strategy and rebuilds the buttons.
				m_operationBars.Add(asp_topOperationBar);
				m_operationBars.Add(asp_bottomOperationBar);

			}
			catch (System.Threading.ThreadAbortException)
			{
				// Thread.Abortの例外が発生した場合なにもしない
			}
			catch (SrvcDataBaseException exDB)
			{
				// Database exceptions and all other exceptions end the same way: a trace line, a
				// system-log entry and the system-error screen titled with the localized menu
				// name. They differ only in the trace formatter, SrvcErrorString or ErrorString.
				// The same pair of catch blocks recurs throughout the page.
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
				// エラー画面遷移
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
								  resourceManager.GetL10nString("menu_update_name"),
								  true, exDB);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				// エラー画面遷移
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
								  resourceManager.GetL10nString("menu_update_name"),
								  true, ex);
			}
			finally
			{
				// The closing trace line is written on every exit path, including a swallowed
				// thread abort and a caught exception.
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region ビューステート

		/// <summary>
		/// ビューステートの値を保有します。
		/// </summary>
		/// <returns>現在のビューステートを表すオブジェクト</returns>
		protected override object SaveViewState()
		{
			// The page stores one extra value next to its normal view state: which strategy is
			// current, so the next postback can rebuild the same view and buttons.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

			object savedState = null;
			try
			{
				// m_strategies lists the views in a fixed order, and the position of the current
				// strategy is what is stored. The counter advances only for non-null entries.
				// Example: with the license-selection strategy current, the loop passes
				// application selection (0), device selection (1) and device authentication (2),
				// then matches at 3 and stores 3.
				int index = 0;
				// Slot 0 holds the current strategy's index and slot 1 the base view state. If no
				// entry equals m_currentStrategy, slot 0 stays null and LoadViewState then leaves
				// the strategy unchanged on the next postback.
				object[] states = new object[2];
				foreach (IUpdateWizardStrategy strategy in m_strategies)
				{
					if (strategy != null)
					{
						if (strategy == m_currentStrategy)
							states[0] = index;

						index++;
					}
				}
				// The base call keeps this page's ordinary view-state entries, such as TaskMode
				// and control properties, nested in slot 1.
				states[1] = base.SaveViewState();

				if (states != null)
				{
					savedState = states;
				}
			}
			catch (SrvcDataBaseException exDB)
			{
				// An exception here shows the error page and makes the method return null, so no
				// view state from this render reaches the next postback.
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
				// エラー画面遷移
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
								  resourceManager.GetL10nString("menu_update_name"),
								  true, exDB);
			}
			catch (Exception ex)
			{

				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				// エラー画面遷移
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
								  resourceManager.GetL10nString("menu_update_name"),
								  true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
			}

			return savedState;
		}

		/// <summary>
		/// 以前の要求からコントロールの状態を読み取り、ビューステートから保存されている値を復元します。
		/// </summary>
		/// <param name="savedState">コントロールのビューステートを表すオブジェクト</param>
		protected override void LoadViewState(object savedState)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

			try
			{
				int selectedIndex = 0;
				// A null savedState casts to null without error and is then ignored by the test
				// below; a non-null value of another shape throws and lands in the catch blocks.
				object[] savedStates = (object[])savedState;

				if (savedState != null)
				{
					// Only an int within the bounds of m_strategies switches the view. Example: 3
					// restores the license-selection pane with its Back, Next and Cancel buttons,
					// while -1, 10 or a missing slot-0 value leaves the strategy unset until
					// Page_Load or a handler chooses one.
					if (savedStates[0] is int)
					{
						selectedIndex = (int)savedStates[0];
						if (0 <= selectedIndex && selectedIndex < m_strategies.Length)
						{
							// The switch is replayed here because m_currentStrategy and the
							// operation-bar buttons belong to the page object, which is rebuilt
							// for every request. Restoring them before postback events are raised
							// means the buttons, and the handlers attached to them, exist again
							// when the clicked button's event is dispatched.
							changeStrategy(m_strategies[selectedIndex]);
						}
					}
					// The base state is restored whether or not slot 0 held a usable index.
					base.LoadViewState(savedStates[1]);
				}
			}
			catch (SrvcDataBaseException exDB)
			{
				// A failure while restoring, including an exception from the replayed switch,
				// shows the error page. RaisePostBackEvent then returns early, so the button the
				// user clicked has no effect in this request.
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
				// エラー画面遷移
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
								  resourceManager.GetL10nString("menu_update_name"),
								  true, exDB);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				// エラー画面遷移
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
								  resourceManager.GetL10nString("menu_update_name"),
								  true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region ロード

		/// <summary>
		/// Loadイベント
		/// Pageクラスのイベントハンドラ
		/// 
		/// </summary>
		/// <param name="sender">イベントの発生元</param>
		/// <param name="e">発生元のイベント データ</param>
		protected void Page_Load(object sender, EventArgs e)
		{
			// Page_Load runs after LoadViewState, so on postbacks the current strategy is already
			// restored; on the first request it is set here.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

			try
			{
				// Skipped once an error page is shown, so no master-page setup, first-view switch
				// or strategy loading runs after a failed check in OnInit.
				if (!m_isErrorPageDisplayed && PluginMenuInformation != null)
				{
					// インスタンスからマスターページを抽出
					PageMaster page = (PageMaster)Page.Master;
					// The topic path is rebuilt from the plugin menu id on every request, and the
					// browser title is taken from its last item. The filter views' OnPreRender
					// methods append their own items to this freshly built path.
					page.ActiveMenuId = PluginMenuInformation.PluginMenuId;
                    // topicPath作成
                    page.CreateTopicPath(PluginMenuInformation.PluginMenuId);
                    page.Title = page.TopicPathLastItemName;

                    //ActiveMenuIdプロパティ(プラグインMenuID)を設定
                    ((PageMaster)Page.Master).ActiveMenuId = PluginMenuInformation.PluginMenuId;

					// On the first request the wizard always starts at application selection and
					// records a function name in session. On postbacks the strategy restored from
					// view state stays current until a button handler switches it.
					if (!IsPostBack)
					{
                        SessionAccesser.SetData(Constants_Common.session_FuncName,"Update license or LAN",Page);
						changeStrategy(m_appSelectPageStrategy);
					}

					// strategyのLoad処理を呼出（引数は、activeなstrategyか否か）
					foreach (IUpdateWizardStrategy strategy in m_strategies)
					{
						// Every strategy's OnLoad runs on every request, not only the current
						// one's, with a flag that tells it whether its view is the displayed one.
						// Since the first-request switch happens just above, application selection
						// is the active view on a first request.
						if (strategy != null) strategy.OnLoad(this, strategy == m_currentStrategy);
					}
				}
			}
			catch (SrvcDataBaseException exDB)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
				// エラー画面遷移
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
								  resourceManager.GetL10nString("menu_update_name"),
								  true, exDB);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				// エラー画面遷移
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
								  resourceManager.GetL10nString("menu_update_name"),
								  true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region ロード完了

		/// <summary>
		/// Load Completeイベント
		/// Pageクラスのイベントハンドラ
		/// 
		/// </summary>
		/// <param name="e">発生元のイベント データ</param>
		protected override void OnLoadComplete(EventArgs e)
		{
			// OnLoadComplete runs after the postback event handlers, so the step, title, guidance
			// and help id set here come from the strategy chosen by any button click in this
			// request.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

			try
			{
				if (!m_isErrorPageDisplayed && PluginMenuInformation != null)
				{
					// 1以上の値であるならば、表示 
					if (1 <= m_currentStrategy.Step && m_currentStrategy.Step <= TOTAL_STEPS)
					{
						// Steps 1 to TOTAL_STEPS (6) are shown as a position in six steps; Step 4,
						// for example, shows 4 of 6. Any other Step, such as 0 or 7, falls to the
						// else branch and shows 1 of 1, which is how the views outside the
						// numbered flow are displayed.
						asp_topOperationBar.TotalSteps = TOTAL_STEPS;
						asp_topOperationBar.CurrentStep = m_currentStrategy.Step;
					}
					else
					{
						asp_topOperationBar.TotalSteps = 1;
						asp_topOperationBar.CurrentStep = 1;
					}
					// Title and Guidance are resource keys; the strategies supply keys and this
					// page translates them.
					asp_topOperationBar.Title = resourceManager.GetL10nString(m_currentStrategy.Title);

					// ガイダンスの値が「""」ならば非表示 
					if (m_currentStrategy.Guidance.Length.Equals(Constants_Common.INT_ZERO))
					{
						// An empty Guidance key clears the text instead of being looked up.
						// DeviceSelectPageOnPreRender runs later in the same request and can still
						// replace whatever is set here.
						asp_guidance.Text = string.Empty;
					}
					else
					{
						asp_guidance.Text = resourceManager.GetL10nString(m_currentStrategy.Guidance);
					}

					// HelpIDをセット
					m_operationBars.HelpId = m_currentStrategy.HelpId;
				}
			}
			catch (SrvcDataBaseException exDB)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
				// エラー画面遷移
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
								  resourceManager.GetL10nString("menu_update_name"),
								  true, exDB);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				// エラー画面遷移
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
								  resourceManager.GetL10nString("menu_update_name"),
								  true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region プレレンダリング

		/// <summary>
		/// プレレンダリングイベント
		/// Pageクラスのイベントハンドラ
		/// 各ページのプレレンダリング処理を行います。
		/// </summary>
		/// <param name="e">発生元のイベント データ</param>
		protected override void OnPreRender(EventArgs e)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

			try
			{
				// base.OnPreRender runs before the strategies' handlers, so the page's own
				// PreRender event fires first. The strategies then see the strategy that is
				// current after any button click, not the one restored at the start of the
				// request.
				base.OnPreRender(e);

				// strategyのPreRender処理を呼出（引数は、activeなstrategyか否か）
				foreach (IUpdateWizardStrategy strategy in m_strategies)
				{
					// When no strategy is current, every strategy receives false and skips its
					// active-only work. This happens, for example, on a first request where OnInit
					// showed an error and Page_Load never switched.
					if (strategy != null) strategy.OnPreRender(this, strategy == m_currentStrategy);
				}

                // 権限エラーの場合、トピックパス はメニュートップへのリンクのみ
                if (m_isNoPrivilegeError)
                {
                    // The path is cleared after the strategies' PreRender handlers, so any item
                    // they appended is removed as well.
                    PageMaster page = (PageMaster)Page.Master;
                    page.ClearTopicPath();
                }
			}
			catch (SrvcDataBaseException exDB)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
				// エラー画面遷移
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
								  resourceManager.GetL10nString("menu_update_name"),
								  true, exDB);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				// エラー画面遷移
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
								  resourceManager.GetL10nString("menu_update_name"),
								  true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region ページの切り替え

		/// <summary>
		/// オペレーションクラスの切り替え
		/// </summary>
		/// <param name="i_strategy">切り替え先ページのオペレーションクラス</param>
		private void changeStrategy(IUpdateWizardStrategy i_strategy)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

			try
			{
				// A null argument leaves the current view and buttons as they are.
				if (i_strategy != null)
				{
					// ページ情報（MultiView、ウィザードの一般処理を扱うオブジェクト）を変更する
					m_currentStrategy = i_strategy;
					// ViewIndex picks the MultiView pane to render. The strategy and the pane
					// change together, so the step, title, guidance and buttons set later always
					// match the visible view.
					asp_mlvWizardPages.ActiveViewIndex = m_currentStrategy.ViewIndex;

					// OperationBarCollectionから全てのOperationBarにアクセスするために、操作ボタンを削除する。
					m_operationBars.ClearButtons();
					// 切り替え予定のページの初期化処理を呼ぶ
					m_currentStrategy.InitializeOperationBar(this);
				}
			}
			catch (Exception exThrow)
			{
				// Failures are logged and rethrown rather than handled. The calling handler's
				// catch then shows the error page, and the caller does not continue past its
				// switch with a half-built operation bar.
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exThrow));
				throw;
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region エラーリダイレクト

		/// <summary>
		/// エラー画面に変更
		/// </summary>
		/// <param name="i_message">表示するエラーメッセージ</param>
		/// <param name="i_display">画面情報に表示する文字列。指定しない場合は null を渡すか、ResourceManagerAdapter.Format と Framework.Srvc.SrvcException.ToString() を参照の上指定してください</param>
		/// <param name="i_isWriteSystemLog">システムログに書き込む場合は true、しない場合は false。PageMaster.AddSystemLog() も併せて参照すること</param>
		/// <param name="i_ex">標準例外</param>
		private void RedirectErrorPage(string i_message, string i_display, bool i_isWriteSystemLog, Exception i_ex)
		{
			// Error display is delegated to the master page. When the master does not implement
			// IErrorPage, nothing is logged or shown, but the flag below is still set.
			IErrorPage page = this.Master as IErrorPage;
			if (page != null)
			{
				// A system-error log entry needs both the flag and an exception. The plugin,
				// license and privilege checks in OnInit pass false and null, so they add nothing
				// here, except the no-privilege entry below when that flag is set.
				if (i_isWriteSystemLog && i_ex != null)
				{
					page.AddSystemLogSystemError(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex);
				}

				// 権限エラーの場合、システムログに情報を登録
				if (m_isNoPrivilegeError)
				{
					page.AddSystemLogNoPrivilege(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
				}
				page.DisplayErrorPage(i_message, i_display);
			}
			// Once set, the flag makes Page_Load, OnLoadComplete and RaisePostBackEvent skip their
			// work for the rest of this request, and makes the remaining checks in OnInit skip
			// themselves.
			m_isErrorPageDisplayed = true;
		}


		/// <summary>
		/// ポストバック イベントを発生したサーバー コントロールを指定したイベント ハンドラを呼び出します。
		/// </summary>
		/// <param name="i_sourceControl">ポストバック データを処理するサーバー コントロールを表す System.Web.UI.IPostBackEventHandler インターフェイス</param>
		/// <param name="i_eventArgument">イベントハンドラに渡すイベント引数</param>
		protected override void RaisePostBackEvent(System.Web.UI.IPostBackEventHandler i_sourceControl, string i_eventArgument)
		{
			// エラー画面が表示されている場合はポストバックを無視
			if (m_isErrorPageDisplayed)
			{
				// Returning before base.RaisePostBackEvent means no postback handler, such as a
				// Next, Back, Register or filter button, runs in a request that already shows an
				// error.
				return;
			}
			base.RaisePostBackEvent(i_sourceControl, i_eventArgument);
		}

		/// <summary>
		/// エラー画面に変更（画面情報にはメニュー名を表示）
		/// </summary>
		/// <param name="i_message">表示するエラーメッセージ</param>
		/// <param name="i_isWriteSystemLog">システムログに書き込む場合は true、しない場合は false</param>
		/// <param name="i_ex">標準例外</param>
		public void ChangeErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
		{
			// Public variant of RedirectErrorPage that always uses the localized menu name as the
			// screen information, so callers only choose the message, the logging and the
			// exception.
			RedirectErrorPage(i_message, resourceManager.GetL10nString("menu_update_name"), i_isWriteSystemLog, i_ex);
		}

		#endregion

		#endregion

		#region 公開メソッド

		#region タスク

		/// <summary>
		/// 新規タスク作成
		/// </summary>
		public void CreateNewTask()
		{
			// Nothing is prepared here for a new task. New is the default anyway: TaskMode reads
			// as None unless it was set, and getTaskData then creates an empty UpdateLicenseTask
			// on the first request.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.View, "NewTask");
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// 指定タスクの詳細画面へ遷移
		/// </summary>
		/// <param name="i_registeredTaskId">表示対象タスクのID</param>
		public void DisplayTaskDetails(int i_registeredTaskId)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

			try
			{
				// 詳細画面へ遷移
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.View, "DamRegisteredTaskDetail");
				// Server.Transfer hands the request to the detail page on the server, without a
				// browser round trip, and false drops the form and query-string data. The transfer
				// ends this request with a ThreadAbortException, which the catch below ignores
				// instead of reporting it as an error.
				Server.Transfer(ResolveUrl(Constants_Common.ASPX_REGISTERED_TASK_DETAIL), false);
			}
			catch (System.Threading.ThreadAbortException)
			{
				// Thread.Abortの例外が発生した場合なにもしない
			}
			catch (SrvcDataBaseException exDB)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
				// エラー画面遷移
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
								  resourceManager.GetL10nString("menu_update_name"),
								  true, exDB);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				// エラー画面遷移
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
								  resourceManager.GetL10nString("menu_update_name"),
								  true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// 指定タスクの実行情報画面へ遷移
		/// </summary>
		/// <param name="i_executedTaskId">表示対象タスクの実行ID</param>
		public void DisplayTaskExecutionDetails(int i_executedTaskId)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

			try
			{
				// 実行情報画面へ遷移
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.View, "DamExecutedTaskDetail");
				// Same transfer pattern as DisplayTaskDetails, aimed at the executed-task detail
				// page.
				Server.Transfer(ResolveUrl(Constants_Common.ASPX_EXECUTED_TASK_DETAIL), false);
			}
			catch (System.Threading.ThreadAbortException)
			{
				// Thread.Abortの例外が発生した場合なにもしない
			}
			catch (SrvcDataBaseException exDB)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
				// エラー画面遷移
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
								  resourceManager.GetL10nString("menu_update_name"),
								  true, exDB);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				// エラー画面遷移
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
								  resourceManager.GetL10nString("menu_update_name"),
								  true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
			}

		}

		/// <summary>
		/// 登録済みタスクの編集
		/// </summary>
		/// <param name="i_registeredTaskId">編集対象のタスクID</param>
		public void EditRegisteredTask(int i_registeredTaskId)
		{
			// Only records the mode. The task itself is loaded later by getTaskData on the first
			// request, which reads the id from the HttpContext key "task id to edit/recover".
			TaskMode = Constants_Common.TaskMode.EditTask;
		}

		/// <summary>
		/// 実行済みタスクの復旧
		/// </summary>
		/// <param name="i_executedTaskId">復旧対象の実行ID</param>
		public void RecoverExecutedTask(int i_executedTaskId)
		{
			// Recovery mode makes getTaskData read an executed task's recovery data, and makes the
			// device-selection view replace its guidance with the recovery text.
			TaskMode = Constants_Common.TaskMode.RecoverTask;
		}

		#endregion

		#endregion

        #region < 遷移処理 >

        /// <summary>
        /// 遷移処理
        /// </summary>
        /// <param name="i_changePageID">遷移先ページを表すID</param>
        public void ChangePage(DamUiLibrary.Constants.Constants_Common.ChangePageID i_changePageID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region <※共通: 操作バー>

        #region キャンセルボタン

        /// <summary>
        /// キャンセルボタン押下
        /// Frameworkが保有するOnCancelボタン挙動を上書きする。
        /// Cancelボタンも[CancelTiming]を指定しているが、ここに書かれた処理を実行している。
        /// </summary>
        protected void cancelClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());
            try
            {
                // Sends the browser to the parent menu's top page by appending ParentMenuId to
                // URL_MENU_TOP. Response.Redirect ends the request by throwing
                // ThreadAbortException, which the catch below ignores. The session entries the
                // wizard wrote are not removed here.
                Response.Redirect(ResolveUrl(Constants_Common.URL_MENU_TOP + PluginMenuInformation.ParentMenuId));
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Thread.Abortの例外が発生した場合なにもしない
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region メニュートップ

        /// <summary>
        /// メニュートップボタン押下
        /// </summary>
        private void ToMenuTopClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());
            try
            {
                // Same destination as cancelClicked, but without any client-side confirmation;
                // only the result view adds this button.
                Response.Redirect(ResolveUrl(Constants_Common.URL_MENU_TOP + PluginMenuInformation.ParentMenuId));
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Thread.Abortの例外が発生した場合なにもしない
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #endregion

        #region <アプリ選択ページ>

        #region ロード

        internal void AppSelectPageOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // Everything here runs only on the first request of the wizard. In that request
                // getTaskData also writes the session TaskData that the device, license,
                // authentication, setting and confirmation views read later.
                if (!IsPostBack)
                {
                    // 遷移時または[戻る]ボタン押下時、対象アプリリスト取得
                    Data.ListForm.TaskData taskData = getTaskData();

                    // In edit or recover mode the applications stored in the loaded task are
                    // pre-checked in the list. An empty list leaves the control without a preset
                    // selection.
                    if (TaskMode.Equals(Constants_Common.TaskMode.EditTask)
                        || TaskMode.Equals(Constants_Common.TaskMode.RecoverTask))
                    {
                        List<DataAccess.Model.Application> appUpdateList = new List<DataAccess.Model.Application>();

                        DamUiLibrary.Data.Instance.UpdateLicense updateLicense =
                                        new DamUiLibrary.Data.Instance.UpdateLicense();

                        appUpdateList = updateLicense.GetAppList(taskData);
                        if (appUpdateList.Count != Constants_Common.INT_ZERO)
                        {
                            AppSelectPage.SetSelectApplication(appUpdateList,
                                                   Constants_ApplicationListCtrl.DisplayButtonType.CheckButton);
                        }
                    }

                    // アプリケーション選択リスト
                    List<Constants_ApplicationListCtrl.dt_AppColumn> colList =
                                    new List<Constants_ApplicationListCtrl.dt_AppColumn>();
                    // The list shows these five columns in this order. The control uses check
                    // buttons and the license list type, so several applications can be ticked and
                    // the count is checked in AppSelectPageNextClicked.
                    colList.Add(Constants_ApplicationListCtrl.dt_AppColumn.APPLICATION_NAME);
                    colList.Add(Constants_ApplicationListCtrl.dt_AppColumn.VERSION);
                    colList.Add(Constants_ApplicationListCtrl.dt_AppColumn.FUNC_DEVICE_APP);
                    colList.Add(Constants_ApplicationListCtrl.dt_AppColumn.FUNC_UPDATE_LICENSE);
                    colList.Add(Constants_ApplicationListCtrl.dt_AppColumn.PUBLISHER);

                    AppSelectPage.VisibleColumnList = colList;
                    AppSelectPage.DisplayButton = Constants_ApplicationListCtrl.DisplayButtonType.CheckButton;
                    AppSelectPage.AppListType = Definition.AppListType.License;
                }
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// TaskDataの取得
        /// </summary>
        /// <returns>TaskData</returns>
        private DamUiLibrary.Data.ListForm.TaskData getTaskData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            // 戻り値用のタスクデータ
            DamUiLibrary.Data.ListForm.TaskData listTaskInfo = new DamUiLibrary.Data.ListForm.TaskData();
            // UpdateLicenseウィザードClass
            DamUiLibrary.Data.UILogic.TaskLogic taskLogic = new DamUiLibrary.Data.UILogic.TaskLogic();

            // Edit mode loads a registered task by the id held under the HttpContext key "task id
            // to edit/recover", which defaults to 0 when absent.
            if (TaskMode == Constants_Common.TaskMode.EditTask)
            {
                TaskMode = Constants_Common.TaskMode.EditTask;

                // タスクIDを取得
                int taskID = HttpContextKey.GetInt(HttpContext.Current,
                                                   "task id to edit/recover",
                                                   Constants_Common.INT_ZERO);

                // TaskLogic supplies the task body. A null TaskInfo is replaced by an empty
                // UpdateLicenseTask, while a body of another task type throws, and the caller's
                // catch turns that into the system-error page.
                listTaskInfo = taskLogic.GetTaskDataFromDB(taskID);
                if (listTaskInfo.TaskInfo == null)
                {
                    listTaskInfo.TaskInfo = new DataAccess.Model.UpdateLicenseTask();
                }
                else if (listTaskInfo.TaskInfo is DataAccess.Model.UpdateLicenseTask == false)
                {
                    throw new Exception("Get taskdata from db is error");
                }

                Framework.Task.RegisteredTask.Bll.RegisteredTask regTask = new
                            Framework.Task.RegisteredTask.Bll.RegisteredTask();

                // The registered-task record supplies the name and comment. State TASK_EDIT later
                // makes TaskConfirmPageBackClicked show the edit-title panel again.
                Framework.Task.RegisteredTask.Model.RegisteredTaskInfo task = regTask.Get(taskID);

                listTaskInfo.TaskName = task.TaskName;
                listTaskInfo.TaskComment = task.Comment;
                listTaskInfo.State = Data.ListForm.TaskData.TASK_STATE.TASK_EDIT;

                // Of the three branches, only this one copies the id into TaskInfo. It comes after
                // the null replacement above, so TaskInfo is never null at this point.
                listTaskInfo.TaskInfo.TaskID = taskID;

                // 編集タスク名の表示
                asp_pnlEditTask.Visible = true;
                // The task name is HTML-encoded before it is appended to the localized title, so
                // markup characters in a stored name are displayed as text in the label.
                asp_lblEditTaskTitle.Text = resourceManager.GetL10nString("TaskWizard_Edit_Title") +
                                            DamUIUtility.HtmlEncode(listTaskInfo.TaskName);

            }
            else if (TaskMode == Constants_Common.TaskMode.RecoverTask)
            {
                TaskMode = Constants_Common.TaskMode.RecoverTask;

                // 実行済みタスクIDを取得
                int execTaskID = HttpContextKey.GetInt(HttpContext.Current,
                                                       "task id to edit/recover",
                                                       Constants_Common.INT_ZERO);

                // Recover mode reads the same HttpContext key, but as an executed-task id. The
                // task body comes from the execution log's recovery data, with the same null and
                // type rules as the edit branch.
                DamUiLibrary.Data.UILogic.TaskLogLogic taskLogExe = new DamUiLibrary.Data.UILogic.TaskLogLogic();

                listTaskInfo.TaskInfo = taskLogExe.GetRecoveryTask(execTaskID);
                if (listTaskInfo.TaskInfo == null)
                {
                    listTaskInfo.TaskInfo = new DataAccess.Model.UpdateLicenseTask();
                }
                else if (listTaskInfo.TaskInfo is DataAccess.Model.UpdateLicenseTask == false)
                {
                    throw new Exception("Get taskdata from db is error");
                }

                Framework.Task.ExecutedTask.Bll.ExecutedTask exeTask = new
                    Framework.Task.ExecutedTask.Bll.ExecutedTask();

                // Name and comment come from the executed-task record, and the state becomes
                // TASK_RECOVER. The panel title uses the recovery resource text instead of the
                // edit one.
                Framework.Task.ExecutedTask.Model.ExecutedTaskInfo exetask = exeTask.Get(execTaskID);

                listTaskInfo.TaskName = exetask.TaskName;
                listTaskInfo.TaskComment = exetask.Comment;
                listTaskInfo.State = Data.ListForm.TaskData.TASK_STATE.TASK_RECOVER;

                // 編集タスク名の表示
                asp_pnlEditTask.Visible = true;
                asp_lblEditTaskTitle.Text = resourceManager.GetL10nString("TaskWizard_Recover_Title") +
                                            DamUIUtility.HtmlEncode(listTaskInfo.TaskName);
            }
            else
            {
                // Any other mode, including None, starts a blank task in the TASK_REGIST state,
                // and the edit-title panel keeps its default visibility.
                listTaskInfo.State = Data.ListForm.TaskData.TASK_STATE.TASK_REGIST;
                listTaskInfo.TaskInfo = new DataAccess.Model.UpdateLicenseTask();
            }
            // Every branch leaves a non-null TaskInfo, so these assignments always apply: the
            // owner becomes the current user (0 when unknown) and the type is fixed to
            // update-license, whatever the loaded task held.
            listTaskInfo.TaskInfo.UserID = UserID;
            listTaskInfo.TaskInfo.Type = Definition.TaskType.UpdateLicense;

            // SessionにListTaskInfo書き込み
            SessionAccesser.SetData(Constants_Common.SESSION_TASKDATA, listTaskInfo, Page);

            // The object was stored in session just above, under SESSION_TASKDATA. It replaces any
            // TaskData left there by an earlier run of the wizard in the same session, and later
            // views read and update it under that key.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());

            return listTaskInfo;
        }

        #endregion

        #region 操作バー

        /// <summary>
        /// ウィザードの一般処理
        /// </summary>
        private IUpdateWizardStrategy AppSelectPageStrategy
        {
            get 
            {
                // Named accessor for the static application-selection strategy; it is the target
                // of Back from device selection.
                return m_appSelectPageStrategy; 
            }
        }

        /// <summary>
        /// 操作バーの初期化
        /// </summary>
        internal void AppSelectPageInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // The first view has no Back button. Next leads to device selection only after the
                // count checks in AppSelectPageNextClicked.
                m_operationBars.AddButton(PredefinedButtonName.Next, AppSelectPageNextClicked);

                String title = resourceManager.GetL10nString("menu_update_name");
                // Cancel carries a client-side confirmation script built from the localized menu
                // name, so cancelClicked runs only if the browser goes on to post back.
                m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked,
                                            DamUIUtility.GetCancelScript(title));
            }
            catch (Exception exThrow)
            {
                // Rethrown so that changeStrategy, and through it the calling handler or
                // LoadViewState, shows the error page. Every InitializeOperationBar method below
                // does the same.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exThrow));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #region 次へボタン

        /// <summary>
        /// 次へボタン押下時の処理
        /// </summary>
        protected void AppSelectPageNextClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // The empty list is replaced at once by the selection the control returns.
                List<DataAccess.Model.Application> appList = new List<DataAccess.Model.Application>();
                // 次ページへの受け渡しデータ
                appList = AppSelectPage.OnNextButton();

                // 選択したアプリが1つ以上で、かつ最大数以下ならば次のページへ
                if ((appList.Count) > 0 && 
                    (appList.Count) <= Constants_Common.MAX_APPLICATION_SELECT)
                {
                    // Accepted counts run from 1 to MAX_APPLICATION_SELECT: choosing 1 proceeds, 0
                    // shows the no-selection error, and one above the limit shows the over-limit
                    // error. Both errors stay on this view. An accepted list goes to session under
                    // m_sessionkey plus SESSION_SELECTAPPLICATIONLIST for
                    // TaskConfirmPageRegisterClicked, and directly to the license-selection
                    // control.
                    AppSelectPage.VisibleErrorPanel(false);
                    // アプリケーション情報をセッションに格納
                    SessionAccesser.SetData(m_sessionkey + Constants_UpdateLicenseWizard.SESSION_SELECTAPPLICATIONLIST,
                                            appList, Page);

                    // 選択したアプリケーションを更新用リストにわたす
                    LicSelectPage.SelectApplicationList = appList;

                    // アプリケーション選択ページからデバイス選択ページへ
                    changeStrategy(DeviceSelectPageStrategy);
                }
                // 選択が0である場合は、エラーリスト作成後にAppSelectPageへ
                else if ((appList.Count) == 0)
                {
                    // Count is never negative, so this branch is exactly the empty selection and
                    // the else branch is exactly a count above the limit.
                    List<String> errList = new List<string>();
                    errList.Add(resourceManager.GetL10nString("TaskWizard_NoSelectedApp_Error"));

                    // エラーリストをAppSelectPageへ
                    AppSelectPage.DispErrorMessage(errList);
                }
                else
                {
                    List<String> errList = new List<string>();
                    errList.Add(resourceManager.GetL10nString("TaskWizard_SelectedApp_OverLimit"));

                    // エラーリストをAppSelectPageへ
                    AppSelectPage.DispErrorMessage(errList);
                }
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #endregion

        #region プレレンダリング

        /// <summary>
        /// ウィザードの一般処理
        /// </summary>
        private IUpdateWizardStrategy DeviceSelectPageStrategy
        {
            get { return m_deviceSelectPageStrategy; }
        }

        /// <summary>
        /// プレレンダリング時に行う処理
        /// </summary>
        /// <param name="i_active">画面遷移時にはアクティブなページのオペレーションクラスに対してtrueが渡され、
        /// ポストバック時にはfalseが渡される</param>
        public void AppSelectPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // Tests IsPostBack rather than i_active, so the grid title for all applications is
                // set on the first request even though the view is shown only then.
                if (!Page.IsPostBack)
                {
                    // 対象アプリリストのグリッドビューのタイトルをセットする
                    AppSelectPage.SetGridViewTitle(Definition.AppType.AllApplication);
                }
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #endregion

        #region <デバイス選択ページ>

        #region ロード

        /// <summary>
        /// Loadイベント
        /// 
        /// </summary>
        internal void DeviceSelectPageOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                //フィルタ呼び出しイベントの登録
                EventHandler filtEvent = new System.EventHandler(filterEvent);
                // The filter handler, toolbars, limits and callbacks below are assigned on every
                // request, whichever view is active, because they are set on this request's
                // control objects and would otherwise be missing when the device-select control
                // raises its events on a postback.
                DeviceSelectPage.FilterEvent = filtEvent;

                // ツールバー追加
                DeviceSelectPage.AddDeviceToolBar(DeviceSelect_ipv6.DefaultToolBarKey.TB_D_ADD);
                // The device list and the group list each get add, filter-start, my-filter and
                // search tools, in that order.
                DeviceSelectPage.AddDeviceToolBar(DeviceSelect_ipv6.DefaultToolBarKey.TB_D_FILTER_START);
                DeviceSelectPage.AddDeviceToolBar(DeviceSelect_ipv6.DefaultToolBarKey.TB_D_MY_FILTER);
                DeviceSelectPage.AddDeviceToolBar(DeviceSelect_ipv6.DefaultToolBarKey.TB_D_SEARCH);

                DeviceSelectPage.AddGroupToolBar(DeviceSelect_ipv6.DefaultToolBarKey.TB_G_ADD);
                DeviceSelectPage.AddGroupToolBar(DeviceSelect_ipv6.DefaultToolBarKey.TB_G_FILTER_START);
                DeviceSelectPage.AddGroupToolBar(DeviceSelect_ipv6.DefaultToolBarKey.TB_G_MY_FILTER);
                DeviceSelectPage.AddGroupToolBar(DeviceSelect_ipv6.DefaultToolBarKey.TB_G_SEARCH);

                // 1回の限界値
                DeviceSelectPage.AddMaxCount = Constants_Common.VALUE_MAX_ADDDEVICECOUNT;

                // The default-filter callback lets DeviceLogic narrow the device list the control
                // works with; see defaultFilter.
                DefaultFilter_ipv6 defaultFilterCallback = new DefaultFilter_ipv6(defaultFilter);
                DeviceSelectPage.DefFilter = defaultFilterCallback;

                // グループでの追加が出来ない仕様なので、非表示にする
                DeviceSelectPage.GroupListVisible = false;

                // DeviceSelectのNotifyException登録
                DeviceSelectPage.NotifyExceptionEvent += DevNotifyException;

                // A previous selection is restored only on the first request and only in edit or
                // recover mode; a new task starts with nothing selected.
                if (!IsPostBack)
                {
                    if (TaskMode.Equals(Constants_Common.TaskMode.EditTask)
                      || TaskMode.Equals(Constants_Common.TaskMode.RecoverTask))
                    {
                        // グループリスト
                        List<EditInfoGroup> grouplist = new List<EditInfoGroup>();
                        // デバイスリスト
                        List<EditInfoDevice> devicelist = new List<EditInfoDevice>();

                        //Sessionからタスクデータを取ってくる
                        Data.ListForm.TaskData taskData = new Data.ListForm.TaskData();
                        // TaskData is read from session, where getTaskData stored it during the
                        // first request. A missing entry, or one of another type, leaves an empty
                        // TaskData.
                        object data = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, Page);
                        if (data != null && data is Data.ListForm.TaskData)
                        {
                            taskData = (Data.ListForm.TaskData)data;
                        }

                        //編集情報をデバイスセレクトコントロールに伝える
                        DamUiLibrary.Data.Instance.UpdateLicense updateLicense =
                                                        new DamUiLibrary.Data.Instance.UpdateLicense();
                        // GetDeviceInfoList splits the task's targets into groups and devices
                        // through out parameters. Both lists go to the control as its preset
                        // selection, even though the group list is hidden above.
                        updateLicense.GetDeviceInfoList(taskData, out grouplist, out devicelist);

                        // 編集内容をデバイスセレクトに
                        DeviceSelectPage.SetSelectTarget(grouplist, devicelist);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception, database or not, takes the same path to the system-error page
                // here.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }

        }

        /// <summary>
        /// デフォルトフィルターを呼び出すデリゲートイベント
        /// </summary>
        private void defaultFilter(ref System.Collections.Generic.List<WebPage.Component.DeviceSelect.DBAccesser.Model.DeviceInfo_IPv6> io_list)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // The list is passed by ref and replaced with the filtered list DeviceLogic
                // returns. Errors are logged and rethrown to the caller of the callback.
                DamUiLibrary.Data.UILogic.DeviceLogic deviceBll = new DamUiLibrary.Data.UILogic.DeviceLogic();
                io_list = deviceBll.DeviceSelectDefaultFilter(io_list);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// デバイスセレクトのExceptionイベントをハンドリングする。ここではDBErrorを想定。
        /// </summary>
        private void DevNotifyException(Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            // Exceptions that the device-select control reports through NotifyExceptionEvent reach
            // the system-error page with a system-log entry, the same as exceptions caught in this
            // page.
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
        }

        #endregion

        #region フィルタークリックイベント

        /// <summary>
        /// デバイスセレクトのフィルターが呼ばれた際にフィルター設定画面に遷移する。
        /// </summary>
        protected void filterEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // フィルター一覧ページに遷移
                PageFilterList.LoadFilterList();
                // The filter list is loaded before the switch, so the list view has data when it
                // renders. Its single button leads back to device selection.
                changeStrategy(PageFilterListStrategy);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region 操作バー

        /// <summary>
        /// 操作バーの初期化
        /// </summary>
        internal void DeviceSelectPageInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // デバイス未選択ガイダンス
                string cReturn = DialogHelper.MakeConfirmScript(DialogHelper.Icon.WARNING,
                                resourceManager.GetL10nString("ConfirmMsg_NoSelectDevice"),
                                DialogHelper.Button.OK);

                // Next gets a client script made by inserting the no-device warning dialog script
                // into JS_DEVICE_SELECT_CALL at {0}. Back and Cancel have no device check.
                m_operationBars.AddButton(PredefinedButtonName.Back, DeviceSelectPageBackClicked);
                m_operationBars.AddButton(PredefinedButtonName.Next, DeviceSelectPageNextClicked,
                                                       string.Format(Constants_Common.JS_DEVICE_SELECT_CALL, cReturn));
                string title = resourceManager.GetL10nString("menu_update_name");
                m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked,
                                            DamUIUtility.GetCancelScript(title));
            }
            catch (Exception exThrow)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exThrow));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #region 次へボタン

        /// <summary>
        /// 次へボタン押下時の処理
        /// </summary>
        private void DeviceSelectPageNextClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // GetSelectInfo fills both lists through ref parameters. Only the devices are
                // saved to session; the groups are used just for the authentication list below.
                List<SelectDeviceData_ipv6> devDataList = new List<SelectDeviceData_ipv6>();
                List<SelectGroupData> grpDataList = new List<SelectGroupData>();

                // デバイスセレクトより情報取得
                DeviceSelectPage.GetSelectInfo(ref grpDataList, ref devDataList);

                // 選択したデバイスをセッションに格納
                SessionAccesser.SetData(m_sessionkey + Constants_UpdateLicenseWizard.SESSION_SELECTDEVICELIST,
                                        devDataList, Page);

                // デバイスのVID,PIDの取得
                // DataAccess Modelに一旦変換
                DamUiLibrary.Data.UILogic.DeviceLogic deviceLogic = new DamUiLibrary.Data.UILogic.DeviceLogic();
                // DeviceLogic converts the selection into DAM device models, which the
                // license-selection control receives as SelectDeviceList.
                List<DataAccess.Model.Device> deviceList = null;
                deviceLogic.ChangeSelectDeviceToDamModel(devDataList, out deviceList);

                // ライセンス選択ページに渡す
                LicSelectPage.SelectDeviceList = deviceList;

                // デバイスIDからVID・PIDを取得してデバイスデータリストにセットしてデバイス選択コントロールに渡す
                Definition.DeviceTargetType targetType = new Definition.DeviceTargetType();
                // The authentication list is built from the user id, the selected devices and
                // groups, and a default-constructed target type, and handed to the authentication
                // control as a Hashtable.
                Hashtable deviceAuthList = deviceLogic.GetDeviceAuthList(UserID, devDataList, grpDataList, targetType);
                // session_FirstTime is removed next. DeviceSelectPageOnPreRender sets it to true
                // whenever the device-selection view renders without it, so the flag is present
                // while that view is shown and gone once the user leaves with Next or Back.
                DeviceAuthPage.SelectedDeviceList = deviceAuthList;

                // DeviceAuthControlのフラグを無くす
                SessionAccesser.RemoveData(Constants_Common.session_FirstTime, Page);

                // デバイス認証ページへ遷移する。
                changeStrategy(DeviceAuthPageStrategy);
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region 戻るボタン

        /// <summary>
        /// 戻るボタン押下時の処理
        /// </summary>
        private void DeviceSelectPageBackClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // Clears the same session flag as Next does, before returning to application
                // selection.
                SessionAccesser.RemoveData(Constants_Common.session_FirstTime, Page);

                // アプリケーション選択ページへ遷移
                changeStrategy(AppSelectPageStrategy);
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #endregion

        #region プレレンダリング

        /// <summary>
        /// プレレンダリング時に行う処理
        /// </summary>
        /// <param name="i_active">画面遷移時にはアクティブなページのオペレーションクラスに対してtrueが渡され、
        /// ポストバック時にはfalseが渡される</param>
        public void DeviceSelectPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                if (i_active)  // 表示中のPageのみ
                {
                    // In recover mode the guidance text set in OnLoadComplete is overwritten here,
                    // because PreRender runs after LoadComplete.
                    if (TaskMode.Equals(Constants_Common.TaskMode.RecoverTask))
                    {
                        // ガイダンス変更
                        asp_guidance.Text = resourceManager.GetL10nString("DeviceSelect_UpdateLicenseGuidance_Recovery");
                    }

                    // 初回アクセス時のセッション設定
                    if (SessionAccesser.GetData(Constants_Common.session_FirstTime, Page) == null)
                    {
                        // Written only when absent, so repeated renders of this view keep the
                        // value that is already there.
                        SessionAccesser.SetData(Constants_Common.session_FirstTime, true, Page);
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #endregion

        #region <デバイス認証ページ>

        #region ロード

        /// <summary>
        /// Loadイベント
        /// Pageクラスの初期化処理は各ページクラスが行います。
        /// </summary>
        internal void DeviceAuthPageOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());

        }

        #endregion

        #region 操作バー

        /// <summary>
        /// ウィザードの一般処理
        /// </summary>
        private IUpdateWizardStrategy DeviceAuthPageStrategy
        {
            get { return m_deviceAuthPageStrategy; }
        }

        /// <summary>
        /// 操作バーの初期化
        /// </summary>
        internal void DeviceAuthPageInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // Neither Back nor Next has a client script; Next validates on the server in
                // DeviceAuthPageNextClicked.
                m_operationBars.AddButton(PredefinedButtonName.Back, DeviceAuthPageBackClicked);
                m_operationBars.AddButton(PredefinedButtonName.Next, DeviceAuthPageNextClicked);
                String title = resourceManager.GetL10nString("menu_update_name");
                m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked,
                                            DamUIUtility.GetCancelScript(title));
            }
            catch (Exception exThrow)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exThrow));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #region 次へボタン

        /// <summary>
        /// 次へボタン
        /// </summary>
        private void DeviceAuthPageNextClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            // Inputs are saved first, so they are kept even when the password check fails and the
            // view stays open. Only a passing check clears the batch-setting error, stores the
            // authentication data in the session TaskData and builds the license table before
            // switching.
            try
            {
                // 入力データをViewStateの値にセットする
                DeviceAuthPage.SaveData();
                // 個別パスワード入力チェック
                if (DeviceAuthPage.CheckGridViewPassword())
                {
                    // エラー情報のクリア
                    DeviceAuthPage.ClearBatchSettingError();

                    // 取得してきたsessionの情報を変更
                    Data.ListForm.TaskData taskData = new Data.ListForm.TaskData();
                    // A missing or mistyped session entry is replaced by an empty TaskData, which
                    // is then written to session with only the authentication list filled in.
                    object data = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, Page);
                    if (data != null && data is Data.ListForm.TaskData)
                    {
                        taskData = (Data.ListForm.TaskData)data;
                    }
                    if (taskData != null)
                    {
                        taskData.DeviceAuthInfoList = DeviceAuthPage.GetDeviceAuthInfoList();
                        // The license table is built after the authentication data is stored,
                        // right before the switch, so it is rebuilt each time the user moves
                        // forward from this view.
                        SessionAccesser.SetData(Constants_Common.SESSION_TASKDATA, taskData, Page);
                    }

                    // ライセンスデータの取得
                    LicSelectPage.CreateLicenseListTable();
                    // ライセンス選択ページへ遷移する。
                    changeStrategy(LicSelectPageStrategy);
                }
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region 戻るボタン

        /// <summary>
        /// 戻るボタン
        /// </summary>
        private void DeviceAuthPageBackClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            // Back saves the entries without the password check, so the user can leave with
            // incomplete input and find it again on returning.
            try
            {
                // 入力データをViewStateの値にセットする
                DeviceAuthPage.SaveData();
                // エラー情報のクリア
                DeviceAuthPage.ClearBatchSettingError();

                // デバイス選択ページへ遷移する。
                changeStrategy(DeviceSelectPageStrategy);
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #endregion

        #region プレレンダリング

        /// <summary>
        /// プレレンダリング時に行う処理
        /// </summary>
        /// <param name="i_active">画面遷移時にはアクティブなページのオペレーションクラスに対してtrueが渡され、
        /// ポストバック時にはfalseが渡される</param>
        public void DeviceAuthPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
        }
        #endregion

        #endregion

        #region <ライセンス選択ページ>

        #region ロード

        /// <summary>
        /// ページのロード時に行う処理。
        /// </summary>
        /// <param name="i_active">画面遷移時にはアクティブなページのオペレーションクラスに対してtrueが渡され、
        /// ポストバック時にはfalseが渡される</param>
        internal void LicSelectPageOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // Like the other views' first-request setup, this runs on the initial request
                // while the license view is still hidden, so the columns, tools and any restored
                // selection are in place when the user arrives through later postbacks.
                if (!Page.IsPostBack)
                {
                    if (TaskMode.Equals(Constants_Common.TaskMode.EditTask)
                      || TaskMode.Equals(Constants_Common.TaskMode.RecoverTask))
                    {
                        // タスクデータを取得
                        Data.ListForm.TaskData taskData = new Data.ListForm.TaskData();
                        object data = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, Page);
                        if (data != null && data is Data.ListForm.TaskData)
                        {
                            taskData = (Data.ListForm.TaskData)data;
                        }

                        // 編集情報をライセンステーブルに伝える
                        DamUiLibrary.Data.Instance.UpdateLicense updateLicense =
                                                        new DamUiLibrary.Data.Instance.UpdateLicense();
                        Hashtable UpdateLicenseTable = null;
                        List<String> checkList = null;
                        // GetLicense returns, through out parameters, a table of the task's
                        // license choices and a check list. They are applied only when at least
                        // one of them is non-empty.
                        updateLicense.GetLicense(taskData, out UpdateLicenseTable, out checkList);

                        // 編集内容をlicSelectPageへ
                        if (UpdateLicenseTable.Count != Constants_Common.INT_ZERO
                            || checkList.Count != Constants_Common.INT_ZERO)
                        {
                            LicSelectPage.SetSelectedItem(UpdateLicenseTable, checkList);
                        }
                    }

                    // ライセンス一覧コントロールのカラム、ツールバーの設定
                    // カラム設定
                    List<Constants_LicenseSelectCtrl.dt_LicenseColumn> colList =
                        new List<Constants_LicenseSelectCtrl.dt_LicenseColumn>();
                    // Nine columns in display order: name, expiry, licensed and required device
                    // counts, unused licenses, product id, site id, vendor and description.
                    colList.Add(Constants_LicenseSelectCtrl.dt_LicenseColumn.LICENSE_NAME);
                    colList.Add(Constants_LicenseSelectCtrl.dt_LicenseColumn.LICENSE_EXPIRY);
                    colList.Add(Constants_LicenseSelectCtrl.dt_LicenseColumn.LICENSED_DEVICE_NUM);
                    colList.Add(Constants_LicenseSelectCtrl.dt_LicenseColumn.REQUIRED_DEVICE_NUM);
                    colList.Add(Constants_LicenseSelectCtrl.dt_LicenseColumn.UNUSED_LICENCES_NUM);
                    colList.Add(Constants_LicenseSelectCtrl.dt_LicenseColumn.PRODUCT_ID);
                    colList.Add(Constants_LicenseSelectCtrl.dt_LicenseColumn.SITE_ID);
                    colList.Add(Constants_LicenseSelectCtrl.dt_LicenseColumn.VENDOR);
                    colList.Add(Constants_LicenseSelectCtrl.dt_LicenseColumn.DESCRIPTION);

                    LicSelectPage.VisibleColumnList = colList;

                    // MyFilter,Filterを使用するのでコマンドボタンの非表示
                    List<Constants_LicenseSelectCtrl.ToolbarItemType> tool = new List<Constants_LicenseSelectCtrl.ToolbarItemType>();
                    // Only the my-filter and filter-start tools are listed; page navigation is
                    // turned on below.
                    tool.Add(Constants_LicenseSelectCtrl.ToolbarItemType.TB_MYFILTER);
                    tool.Add(Constants_LicenseSelectCtrl.ToolbarItemType.TB_FILTER_START);

                    LicSelectPage.ToolbarItemList = tool;

                    // ページ送りコマンドボタンの表示
                    LicSelectPage.VisiblePaging = true;
                }
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region 操作バー

        /// <summary>
        /// ウィザードの一般処理
        /// </summary>
        private IUpdateWizardStrategy TaskSettingPageStrategy
        {
            get { return m_taskSettingPageStrategy; }
        }

        /// <summary>
        /// 操作バーの初期化
        /// </summary>
        internal void LicSelectPageInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                m_operationBars.AddButton(PredefinedButtonName.Back, LicSelectPageBackClicked);
                m_operationBars.AddButton(PredefinedButtonName.Next, LicSelectPageNextClicked);
                String title = resourceManager.GetL10nString("menu_update_name");
                m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked,
                                            DamUIUtility.GetCancelScript(title));
            }
            catch (Exception exThrow)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exThrow));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #region 次へボタン

        /// <summary>
        /// 次へボタン
        /// </summary>
        private void LicSelectPageNextClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // OnNextButton returns true on an input error, which keeps the user on this view.
                // On false both outputs are saved in session under the wizard's key prefix for the
                // setting and confirmation views.
                bool err = false;
                Hashtable selectedList = null;
                List<string> selectedCheckList = null;

                // 次ページへの受け渡しデータ
                err = LicSelectPage.OnNextButton(Definition.TaskType.UpdateLicense, 
                    out selectedList, out selectedCheckList);

                if (err == false)
                {
                    // 選択したライセンスを設定画面に渡す
                    SessionAccesser.SetData(m_sessionkey + Constants_UpdateLicenseWizard.SESSION_SELECTLICENSETABLE,
                                            selectedList, Page);
                    SessionAccesser.SetData(m_sessionkey + Constants_UpdateLicenseWizard.SESSION_LICENSECHECKLIST,
                                            selectedCheckList, Page);

 
                    // ライセンス選択ページから設定ページへ
                    changeStrategy(TaskSettingPageStrategy);
                }
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region 戻るボタン

        /// <summary>
        /// 戻るボタン
        /// </summary>
        private void LicSelectPageBackClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // 選択データの保存
                LicSelectPage.SaveSelectItem();

                // デバイス認証ページへ遷移する。
                changeStrategy(DeviceAuthPageStrategy);
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #endregion
        #endregion

        #region プレレンダリング

        /// <summary>
        /// ウィザードの一般処理
        /// </summary>
        private IUpdateWizardStrategy LicSelectPageStrategy
        {
            get
            {
                // Named accessor for the license-selection strategy, the target of Next from
                // authentication and of Back from the setting view.
                return m_licSelectPageStrategy;
            }
        }

        /// <summary>
        /// プレレンダリング時に行う処理
        /// </summary>
        /// <param name="i_active">画面遷移時にはアクティブなページのオペレーションクラスに対してtrueが渡され、
        /// ポストバック時にはfalseが渡される</param>
        public void LicSelectPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
        }

        #endregion

        #endregion

        #region <設定内容確認ページ>

        #region ロード

        /// <summary>
        /// ページのロード時に行う処理。
        /// </summary>
        /// <param name="i_active">画面遷移時にはアクティブなページのオペレーションクラスに対してtrueが渡され、
        /// ポストバック時にはfalseが渡される</param>
        internal void TaskSettingPageOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            // The schedule control receives the active flag on every request; unlike most views,
            // this one does no first-request-only setup here.
            TaskSettingPage.OnLoadScheduleSet(i_active);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
        }

        #endregion

        #region 操作バー

        /// <summary>
        /// 操作バーの初期化
        /// </summary>
        internal void TaskSettingPageInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                m_operationBars.AddButton(PredefinedButtonName.Back, TaskSettingPageBackClicked);
                m_operationBars.AddButton(PredefinedButtonName.Next, TaskSettingPageNextClicked);

                string title = resourceManager.GetL10nString("menu_update_name");
                m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked,
                                            DamUIUtility.GetCancelScript(title));
            }
            catch (Exception exThrow)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exThrow));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #region 次へボタン

        /// <summary>
        /// 次へボタン
        /// </summary>
        private void TaskSettingPageNextClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // Starts from an empty TaskData and uses the session one when present.
                // From_PageMove fills it by reference from the setting inputs and returns true on
                // an error such as a failed password check, which keeps the user on this view.
                Data.ListForm.TaskData data = new Data.ListForm.TaskData();

                // Sessionからタスクデータを取得
                object o_data = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, Page);
                if (o_data != null && o_data is Data.ListForm.TaskData)
                {
                    data = (Data.ListForm.TaskData)o_data;
                }

                // パスワードチェック
                bool err = TaskSettingPage.From_PageMove(ref data);

                // パスワードエラーが無い場合
                if (!err)
                {
                    // 自動アップデート情報
                    List<string> licenseCheckList = new List<string>();

                    // Sessionから自動アップデート情報を取得
                    object o_licCheckList = SessionAccesser.GetData(m_sessionkey + Constants_UpdateLicenseWizard.SESSION_LICENSECHECKLIST, Page);
                    if (o_licCheckList != null &&
                        o_licCheckList is List<string>)
                    {
                        licenseCheckList = (List<string>)o_licCheckList;
                    }

                    //タスク実施の設定情報を取得
                    DamUiLibrary.Data.Instance.UpdateLicense updateLicense =
                        new DamUiLibrary.Data.Instance.UpdateLicense();
                    // SetDispItem completes the TaskData with the license check list before it is
                    // written back to session, so the confirmation display and the later
                    // registration both work from the updated data.
                    updateLicense.SetDispItem(ref data, licenseCheckList);

                    // セッションにタスクデータを書き込み
                    SessionAccesser.SetData(Constants_Common.SESSION_TASKDATA, data, Page);

                    // 設定情報確認ページを作成
                    TaskConfirmPage.SetDisplayItem(data);
                    // The confirmation view is filled from that data before the switch, so it
                    // renders the values just stored.
                    changeStrategy(TaskConfirmPageStrategy);
                }
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
 
        }
        #endregion

        #region 戻るボタン

        /// <summary>
        /// 戻るボタン
        /// </summary>
        private void TaskSettingPageBackClicked(object i_sender, System.EventArgs i_evet)
        {
            // No settings are saved on Back; only a successful Next writes the TaskData back to
            // session.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                //ライセンス選択画面に戻る。
                changeStrategy(LicSelectPageStrategy);
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #endregion

        #region プレレンダリング

        /// <summary>
        /// プレレンダリング時に行う処理
        /// </summary>
        /// <param name="i_active">画面遷移時にはアクティブなページのオペレーションクラスに対してtrueが渡され、
        /// ポストバック時にはfalseが渡される</param>
        public void TaskSettingPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // 表示中のPageのみ
                if (i_active)
                {
                    // The setting control's client scripts are registered only while its view is
                    // displayed.
                    TaskSettingPage.SetScript();
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #endregion

        #region <設定確認ページ>
        #region ロード

        /// <summary>
        /// ページのロード時に行う処理。
        /// </summary>
        /// <param name="i_active">画面遷移時にはアクティブなページのオペレーションクラスに対してtrueが渡され、
        /// ポストバック時にはfalseが渡される</param>
        internal void TaskConfirmPageOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
 
        }
        #endregion

        #region 操作バー

        /// <summary>
        /// 操作バーの初期化
        /// </summary>
        internal void TaskConfirmPageInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // Register takes the place of Next on this view; its handler writes the task.
                m_operationBars.AddButton(PredefinedButtonName.Back, TaskConfirmPageBackClicked);
                m_operationBars.AddButton(PredefinedButtonName.Register, TaskConfirmPageRegisterClicked);

                string title = resourceManager.GetL10nString("menu_update_name");
                m_operationBars.AddButton(PredefinedButtonName.Cancel, cancelClicked,
                                            DamUIUtility.GetCancelScript(title));
            }
            catch (Exception exThrow)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exThrow));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 登録ボタン
        /// </summary>
        private void TaskConfirmPageRegisterClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                //現在作成しているタスクDataをSessionから取得
                Data.ListForm.TaskData taskData = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, Page) as Data.ListForm.TaskData;

                // アプリケーションリスト
                List<DataAccess.Model.Application> appList = new List<DataAccess.Model.Application>();
                // Each session value is type-checked and replaced by an empty collection when
                // missing, so registration goes ahead with empty lists instead of failing on a
                // cast. The TaskData itself is read with as and is null when missing.
                object o_appList = SessionAccesser.GetData(m_sessionkey + Constants_UpdateLicenseWizard.SESSION_SELECTAPPLICATIONLIST, Page);
                if (o_appList != null && o_appList is List<DataAccess.Model.Application>)
                {
                    appList = (List<DataAccess.Model.Application>)o_appList;
                }

                // デバイスリスト
                List<SelectDeviceData_ipv6> devList = new List<SelectDeviceData_ipv6>();
                object o_devList = SessionAccesser.GetData(m_sessionkey + Constants_UpdateLicenseWizard.SESSION_SELECTDEVICELIST, Page);
                if (o_devList != null && o_devList is List<SelectDeviceData_ipv6>)
                {
                    devList = (List<SelectDeviceData_ipv6>)o_devList;
                }

                //選択したタスクデータに加えて選択したデバイスリストとアプリケーションリスト、更新ライセンスリストを渡す。
                Hashtable selectedList = new Hashtable();
                // The license table and check list are the ones LicSelectPageNextClicked saved.
                // The applications and devices come from the application and device Next handlers.
                object o_selectedList = SessionAccesser.GetData(m_sessionkey + Constants_UpdateLicenseWizard.SESSION_SELECTLICENSETABLE, Page);
                if (o_selectedList != null && o_selectedList is Hashtable)
                {
                    selectedList = (Hashtable)o_selectedList;
                }

                List<string> licenseCheckList = new List<string>();
                object o_licCheckList = SessionAccesser.GetData(m_sessionkey + Constants_UpdateLicenseWizard.SESSION_LICENSECHECKLIST, Page);
                if (o_licCheckList != null && o_licCheckList is List<string>)
                {
                    licenseCheckList = (List<string>)o_licCheckList;
                }

                DamUiLibrary.Data.Instance.UpdateLicense updateLicense =
                                                new DamUiLibrary.Data.Instance.UpdateLicense();
                // SetTaskData merges devices, applications, licenses and the check list into the
                // TaskData passed by reference. From_PageMove then performs the registration and
                // returns true on an error, which keeps the confirmation view open.
                updateLicense.SetTaskData(ref taskData, devList, appList, selectedList, licenseCheckList);

                //登録時処理
                bool err = TaskConfirmPage.From_PageMove(taskData);
                if (!err)
                {
                    // ガイダンス非表示
                    asp_guidance.Visible = false;

                    //設定情報確認画面から登録結果画面に進む。
                    changeStrategy(TaskResultPageStrategy);
                }
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }
        #region 戻るボタン

        /// <summary>
        /// 戻るボタン
        /// </summary>
        private void TaskConfirmPageBackClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // The error panel is hidden first, so a registration error shown on this view does
                // not remain when the user comes back to it.
                TaskConfirmPage.VisibleErrorPanel(false);

                Data.ListForm.TaskData data = new Data.ListForm.TaskData();

                // Sessionからタスクデータを取得
                object o_data = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, Page);
                if (o_data != null && o_data is Data.ListForm.TaskData)
                {
                    data = (Data.ListForm.TaskData)o_data;
                }

                // 編集情報の場合、DataGridが非表示がされる為
                if (data.State == Data.ListForm.TaskData.TASK_STATE.TASK_EDIT ||
                    data.State == Data.ListForm.TaskData.TASK_STATE.TASK_COPY ||
                    data.State == Data.ListForm.TaskData.TASK_STATE.TASK_RECOVER)
                {
                    // 編集タスク名表示
                    asp_pnlEditTask.Visible = true;
                }

                //設定情報確認ページからタスク実施ページに戻る。
                changeStrategy(TaskSettingPageStrategy);
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #endregion
        #endregion

        #region プレレンダリング

        /// <summary>
        /// ウィザードの一般処理
        /// </summary>
        private IUpdateWizardStrategy TaskConfirmPageStrategy
        {
            get { return m_taskConfirmPageStrategy; }
        }

        /// <summary>
        /// プレレンダリング時に行う処理
        /// </summary>
        /// <param name="i_active">画面遷移時にはアクティブなページのオペレーションクラスに対してtrueが渡され、
        /// ポストバック時にはfalseが渡される</param>
        public void TaskConfirmPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            // While this view is displayed the edit-title panel is hidden.
            // TaskConfirmPageBackClicked shows it again for the edit, copy and recover states.
            try
            {
                // 表示中のPageのみ
                if (i_active)
                {
                    // 編集タスク名非表示
                    asp_pnlEditTask.Visible = false;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
 

        }
        #endregion
        #endregion

        #region <登録結果ページ>
        #region ロード

        /// <summary>
        /// ページのロード時に行う処理。
        /// </summary>
        /// <param name="i_active">画面遷移時にはアクティブなページのオペレーションクラスに対してtrueが渡され、
        /// ポストバック時にはfalseが渡される</param>
        internal void TaskResultPageOnLoad(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
 
        }

        #endregion

        #region 操作バー

        /// <summary>
        /// ウィザードの一般処理
        /// </summary>
        private IUpdateWizardStrategy TaskResultPageStrategy
        {
            get { return m_taskResultPageStrategy; }
        }

        /// <summary>
        /// 操作バーの初期化
        /// </summary>
        internal void TaskResultPageInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // The result view offers three buttons instead of Back, Next and Cancel: start
                // another task, view registered tasks, or go to the menu top. The first two are
                // labelled from resources.
                m_operationBars.AddButton(resourceManager.GetL10nString("RegistTask_asp_btnReTry"), TaskResultPageContinueClicked);
                m_operationBars.AddButton(resourceManager.GetL10nString("RegistTask_asp_btnConfirm"), TaskResultPageConfirmClicked);
                m_operationBars.AddButton(PredefinedButtonName.ToMenuTop, ToMenuTopClicked);
                asp_topOperationBar.Clear();   // 上- [ステップ非表示][Guidance非表示]
            }
            catch (Exception exThrow)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exThrow));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #region 引き続きタスクを継続ボタン

        /// <summary>
        /// 引き続きタスクを継続ボタン
        /// </summary>
        private void TaskResultPageContinueClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // Redirects to the wizard's own URL as a new request. IsPostBack is then false,
                // view state is empty and TaskMode reads None, so the wizard restarts at
                // application selection and getTaskData writes a fresh TaskData over the one just
                // registered.
                Response.Redirect(Constants_Common.ASPX_UPDATE_WIZARD);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Thread.Abortの例外が発生した場合なにもしない
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region 登録タスクを確認するボタン

        /// <summary>
        /// 登録タスクを確認するボタン
        /// </summary>
        private void TaskResultPageConfirmClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // Leaves the wizard for the registered-task list; as with the other redirects, the
                // ThreadAbortException that ends the request is ignored.
                Response.Redirect(Constants_Common.ASPX_REGISTERED_TASK);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Thread.Abortの例外が発生した場合なにもしない
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #endregion

        #region プレレンダリング

        /// <summary>
        /// ウィザードの一般処理
        /// </summary>
        private IUpdateWizardStrategy PageFilterListStrategy
        {
            get
            {
                return m_pageFilterListStrategy;
            }
        }

        /// <summary>
        /// プレレンダリング時に行う処理
        /// </summary>
        /// <param name="i_active">画面遷移時にはアクティブなページのオペレーションクラスに対してtrueが渡され、
        /// ポストバック時にはfalseが渡される</param>
        public void TaskResultPageOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // 表示中のPageのみ
                if (i_active)
                {
                    // The topic path is cleared on the result view. When the session TaskData is
                    // present, its HTML-encoded name is inserted into the localized result message
                    // at {0}; otherwise the label keeps its existing text.
                    PageMaster page = (PageMaster)Page.Master;
                    page.ClearTopicPath();

                    //Sessionからタスクデータを取得
                    object o_data = SessionAccesser.GetData(Constants_Common.SESSION_TASKDATA, Page);
                    if (o_data != null && o_data is Data.ListForm.TaskData)
                    {
                        // 登録したタスク名の画面表示
                        asp_lblRegisterResult.Text = string.Format(resourceManager.GetL10nString("RegistTask_asp_lblResult"),
                            DamUIUtility.HtmlEncode(((Data.ListForm.TaskData)o_data).TaskName));
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #endregion
        #endregion

        #region <フィルター一覧>

        #region ロード 

        /// <summary>
        /// ページの切り替えの際に一度呼ばれ初期化が行われる。
        /// </summary>
        /// <param name="i_active"></param>
        internal void PageFilterListOnLoad(bool i_active)
        {
            // The detail callback is attached again on every request, active or not, so it is in
            // place whenever the filter list raises it.
            FilterDetailClick filtDetail = new FilterDetailClick(filterDetailEvent);
            PageFilterList.DetailEvent = filtDetail;
        }

        /// <summary>
        /// 詳細ボタンまたは新規で呼ばれるイベント
        /// </summary>
        /// <param name="i_selectFilterID">詳細情報を表示するフィルターのフィルターID</param>
        protected void filterDetailEvent(long i_selectFilterID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            // The selected filter is loaded into the detail control before the switch. The
            // reserved id MYFILTER_ADD_ID means a new filter and opens the add view; any other id
            // opens the edit view for that filter.
            try
            {
                // フィルター情報取得
                PageFilterDetail.LoadDetailFilter(i_selectFilterID);
                
                // フィルターの詳細ページへ
                if (i_selectFilterID == Constants_Common.MYFILTER_ADD_ID)
                {
                    changeStrategy(PageAddFilterStrategy);
                }
                else
                {
                    changeStrategy(PageEditFilterStrategy);
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region 操作バー

        /// <summary>
        /// 操作バーの初期化
        /// </summary>
        internal void PageFilterListInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // The list view has a single button, labelled from resources, which returns to
                // device selection; no Cancel or menu-top button is added here.
                m_operationBars.AddButton(resourceManager.GetL10nString("TaskWizard_FilterList_BackList"), PageFilterListBackClicked);
            }
            catch (Exception exThrow)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exThrow));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 一覧に戻るボタンが呼ばれた際の処理
        /// </summary>
        private void PageFilterListBackClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                changeStrategy(DeviceSelectPageStrategy);
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region プレレンダリング

        /// <summary>
        /// プレレンダリング時に行う処理
        /// </summary>
        /// <param name="i_active">画面遷移時にはアクティブなページのオペレーションクラスに対してtrueが渡され、
        /// ポストバック時にはfalseが渡される</param>
        public void PageFilterListOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // 表示中のPageのみ
                if (i_active)
                {
                    // Adds an item with an empty URL after the menu path rebuilt in Page_Load and
                    // uses it as the browser title, which becomes the localized FilterList_Title
                    // text.
                    PageMaster page = (PageMaster)Page.Master;
                    page.AddTopicPath("", resourceManager.GetL10nString("FilterList_Title"));
                    page.Title = page.TopicPathLastItemName;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #endregion

        #region <フィルター追加ページ>

        #region ロード

        /// <summary>
        /// ページの切り替えの際に一度呼ばれ初期化が行われる。
        /// </summary>
        /// <param name="i_active"></param>
        internal void PageAddFilterOnLoad(bool i_active)
        {
        }

        #endregion

        #region 操作バー

        /// <summary>
        /// 操作バーの初期化
        /// </summary>
        internal void PageAddFilterInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // Add saves the filter and Cancel discards the entry. Both reload the list before
                // returning to it, and neither leads directly back to device selection.
                m_operationBars.AddButton(PredefinedButtonName.Add, PageAddFilterAddClicked);
                m_operationBars.AddButton(PredefinedButtonName.Cancel, PageAddFilterCancelClicked);
            }
            catch (Exception exThrow)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exThrow));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #region キャンセルボタン

        /// <summary>
        /// キャンセルボタン
        /// </summary>
        private void PageAddFilterCancelClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // The list is reloaded even though nothing was saved, so the list view renders
                // current data after the switch.
                PageFilterList.LoadFilterList();

                //フィルターリストに遷移する。
                changeStrategy(PageFilterListStrategy);
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region 追加ボタン

        /// <summary>
        /// 追加ボタン
        /// </summary>
        private void PageAddFilterAddClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // 入力データをWebページ上に表示
                if (PageFilterDetail.EntryFilterSetting())
                {
                    PageFilterList.LoadFilterList();

                    //フィルターリストに遷移する。
                    changeStrategy(PageFilterListStrategy);
                }
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #endregion

        #region プレレンダリング

        /// <summary>
        /// ウィザードの一般処理
        /// </summary>
        private IUpdateWizardStrategy PageAddFilterStrategy
        {
            get
            {
                return m_pageAddFilterStrategy;
            }
        }

        /// <summary>
        /// プレレンダリング時に行う処理
        /// </summary>
        /// <param name="i_active">画面遷移時にはアクティブなページのオペレーションクラスに対してtrueが渡され、
        /// ポストバック時にはfalseが渡される</param>
        public void PageAddFilterOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // 表示中のPageのみ
                if (i_active)
                {
                    // Two items follow the menu path, the filter list and then the detail, and the
                    // detail title becomes the browser title.
                    PageMaster page = (PageMaster)Page.Master;
                    page.AddTopicPath("", resourceManager.GetL10nString("FilterList_Title"));
                    page.AddTopicPath("", resourceManager.GetL10nString("FilterDetail_Title"));
                    page.Title = page.TopicPathLastItemName;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #endregion

        #region <フィルター編集ページ>

        #region ロード

        /// <summary>
        /// ページの切り替えの際に一度呼ばれ初期化が行われる。
        /// </summary>
        /// <param name="i_active"></param>
        internal void PageEditFilterOnLoad(bool i_active)
        {
        }

        #endregion

        #region 操作バー

        /// <summary>
        /// 操作バーの初期化
        /// </summary>
        internal void PageEditFilterInitializeOperationBar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // Same pattern as the add view, with Update instead of Add; filterDetailEvent
                // handed the filter id to PageFilterDetail before this view opened.
                m_operationBars.AddButton(PredefinedButtonName.Update, PageEditFilterUpdateClicked);
                m_operationBars.AddButton(PredefinedButtonName.Cancel, PageEditFilterCancelClicked);
            }
            catch (Exception exThrow)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exThrow));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #region キャンセルボタン

        /// <summary>
        /// キャンセルボタン
        /// </summary>
        private void PageEditFilterCancelClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // Same as the add view's Cancel: the list is reloaded and shown without saving
                // anything.
                PageFilterList.LoadFilterList();

                //フィルターリストに遷移する。
                changeStrategy(PageFilterListStrategy);
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region 更新ボタン

        /// <summary>
        /// 更新ボタン
        /// </summary>
        private void PageEditFilterUpdateClicked(object i_sender, System.EventArgs i_evet)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            // Same as PageAddFilterAddClicked: a false result from EntryFilterSetting keeps the
            // edit view open, and true reloads the list and returns to it.
            try
            {
                // 入力データをWebページ上に表示
                if (PageFilterDetail.EntryFilterSetting())
                {
                    PageFilterList.LoadFilterList();

                    //フィルターリストに遷移する。
                    changeStrategy(PageFilterListStrategy);
                }
            }
            catch (SrvcDataBaseException exDB)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(exDB));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, exDB);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #endregion

        #region プレレンダリング

        /// <summary>
        /// ウィザードの一般処理
        /// </summary>
        private IUpdateWizardStrategy PageEditFilterStrategy
        {
            get
            {
                return m_pageEditFilterStrategy;
            }
        }

        /// <summary>
        /// プレレンダリング時に行う処理
        /// </summary>
        /// <param name="i_active">画面遷移時にはアクティブなページのオペレーションクラスに対してtrueが渡され、
        /// ポストバック時にはfalseが渡される</param>
        public void PageEditFilterOnPreRender(bool i_active)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceInString());

            try
            {
                // 表示中のPageのみ
                if (i_active)
                {
                    // Same items as the add view, except that the second uses the edit title,
                    // which then becomes the browser title.
                    PageMaster page = (PageMaster)Page.Master;
                    page.AddTopicPath("", resourceManager.GetL10nString("FilterList_Title"));
                    page.AddTopicPath("", resourceManager.GetL10nString("FilterEdit_Title"));
                    page.Title = page.TopicPathLastItemName;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // エラー画面遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                                  resourceManager.GetL10nString("menu_update_name"),
                                  true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Flow, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #endregion

    }
}
