/*
 * Runs one ASP.NET page that switches between three views held in one MultiView: the license list,
 * a license file import form and an import result. Each view is driven by an ILicListStrategy.
 * changeStrategy makes one strategy current, selects its view index and rebuilds the shared top
 * and bottom operation bars through that strategy's InitializeOperationBar callback. The current
 * strategy's position in m_strategies is kept in view state, and LoadViewState restores it after
 * the base view state, so the import result and count that the result view reads are already back.
 * OnInit checks that the plugin is active and that the user has enough privilege. Page_Load and
 * OnPreRender give every strategy the page and a flag saying whether it is current, OnLoadComplete
 * fills title, guidance and help from the current strategy, and any failure goes through
 * RedirectErrorPage, which shows the master page's error screen and sets a flag that stops later
 * postback event handlers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Framework.AccessPrivilege;
using Selnevel.ManagementConsole.Framework.Access.Model;
using Selnevel.ManagementConsole.Framework.Plugin.Bll;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;
using Selnevel.ManagementConsole.WebPage;
using Selnevel.ManagementConsole.WebPage.Library;
using Selnevel.ManagementConsole.WebPage.Resource;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationLibrary.LicenseListPage
{
	/// <summary>
	/// License list page.
	/// </summary>
	public class DamLicenseListPage : System.Web.UI.Page, IRequiresSessionState, IPageChange
	{
		#region members

		//controls
		protected TopOperationBar asp_topOperationBar;
		protected Selnevel.ManagementConsole.Framework.UI.PluginUiControl.Guidance.Guidance asp_guidance;
		protected DamLicenseListCtrl LicListPage;
		protected System.Web.UI.WebControls.View asp_viewLicListPage;
		protected DamLicenseFileImportPage FileImportPage;
		protected System.Web.UI.WebControls.View asp_viewFileImportPage;
		protected System.Web.UI.WebControls.Label asp_lblResult;
		protected System.Web.UI.HtmlControls.HtmlGenericControl div_success;
		protected System.Web.UI.WebControls.Image asp_imgErrorIcon;
		protected System.Web.UI.WebControls.Label asp_lblResultError;
		protected System.Web.UI.HtmlControls.HtmlGenericControl div_error;
		protected System.Web.UI.WebControls.View asp_viewResultPage;
		/// <summary>
		/// changeStrategy switches asp_mlvWizardPages by setting its ActiveViewIndex from the
		/// current strategy's ViewIndex, so each strategy's ViewIndex must be a valid index into
		/// this MultiView, or the assignment throws.
		/// </summary>
		protected System.Web.UI.WebControls.MultiView asp_mlvWizardPages;
		protected BottomOperationBar asp_bottomOperationBar;

		//resource
		private static L10nAssist.ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

		//operation bar
		private OperationBarCollection m_operationBars;

		//strategy
		private ILicListStrategy[] m_strategies = { m_licListStrategy, m_fileImportPageStrategy, m_resultPageStrategy };
		/// <summary>
		/// These static strategies feed the m_strategies initializer above; static initializers run
		/// before any instance is built, so the array receives their values even though it is
		/// declared first. Their order in m_strategies (list, import, result) is the number
		/// SaveViewState writes and LoadViewState reads, so reordering the array changes what a
		/// saved number means.
		/// </summary>
		private static readonly ILicListStrategy m_licListStrategy = LicListStrategies.LicList;
		private static readonly ILicListStrategy m_fileImportPageStrategy = LicListStrategies.FileImportPage;
		private static readonly ILicListStrategy m_resultPageStrategy = LicListStrategies.ResultPage;
		/// <summary>
		/// The strategy whose view is shown. It is assigned only inside changeStrategy, either on
		/// the first request from Page_Load or on postbacks from LoadViewState, and it is compared
		/// by reference to decide which strategy is active. OnLoadComplete dereferences it, so it
		/// must be set by then.
		/// </summary>
		private ILicListStrategy m_currentStrategy;

		//menu
		private static readonly List<string> m_menuPath = new List<string>(new string[] { Constants_Common.PINFO_MENUCATEGORY, Constants_Common.PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT, Constants_Common.PINFO_MENUFOLDER_APPLICATIONLIBRARY, Constants_Common.PINFO_MENU_LICENSELIST });
		/// <summary>
		/// Menu entry for this page, loaded once by PluginMenuInformation and then shared by all
		/// requests in the application domain; it is volatile so that the unlocked null check in
		/// the double-checked lock sees a fully published value.
		/// </summary>
		private static volatile MenuInformation m_menuInfo = null;
		/// <summary>
		/// Lock object that guards the one-time load of m_menuInfo.
		/// </summary>
		private static object m_syncPluginMenuInfo = new object();

		//error feature
		private bool m_isErrorPageDisplayed = false;
		/// <summary>
		/// Set in OnInit when the user's privilege is below the menu's minimum. With it set,
		/// RedirectErrorPage also writes a no-privilege system log entry, and OnPreRender clears
		/// the breadcrumb trail.
		/// </summary>
		private bool m_isNoPrivilegeError = false;

		//page load active information
		private bool m_pageLoadActiveInfo_Page1;

		//profile
		protected new DefaultProfile Profile
		{
			// Casts the context profile to DefaultProfile; a configured profile of any other type
			// makes this cast throw.
			get { return (DefaultProfile) this.Context.Profile; }
		}

		//applicationinstance
		protected new HttpApplication ApplicationInstance
		{
			get { return (HttpApplication) this.Context.ApplicationInstance; }
		}

		//resource prop
		protected static IL10nResourceManager resourceManager
		{
			// Exposes the static resource adapter as IL10nResourceManager; every resource key
			// lookup in this page goes through it.
			get { return m_resourceManager; }
		}

		#endregion
	
		//user control event handler regist
		#region event handler regist

		//LicList
		#region LicList

		/// <summary>
		/// LicList Onload function
		/// </summary>
		/// <param name="i_active">アクティブ状態</param>
		internal void LicListOnLoad( bool i_active )
		{
			// The list control is configured only on the first request, and these settings are not
			// applied again on postbacks. The active flag is stored on every request so that
			// LicListOnPreRender can tell whether the list became active after load.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			try
			{
				if( !Page.IsPostBack )
				{
					//ダイアログ表示ボタン、ライセンス取込ボタンを表示
					LicListPage.DisplayButton = Constants_LicenseListCtrl.DisplayButtonType.LicenseImport;
					
					//表示列指定
					List<Constants_LicenseListCtrl.dt_LicenseColumn> gridColumn = new List<Constants_LicenseListCtrl.dt_LicenseColumn>();
					// Visible grid columns in display order: service, group, access privilege,
					// import time, importer and expiry date.
					gridColumn.Add(Constants_LicenseListCtrl.dt_LicenseColumn.Service);
					gridColumn.Add(Constants_LicenseListCtrl.dt_LicenseColumn.Group);
					gridColumn.Add(Constants_LicenseListCtrl.dt_LicenseColumn.AccessPrivilege);
					gridColumn.Add(Constants_LicenseListCtrl.dt_LicenseColumn.ImportedOn);
					gridColumn.Add(Constants_LicenseListCtrl.dt_LicenseColumn.ImportedBy);
					gridColumn.Add(Constants_LicenseListCtrl.dt_LicenseColumn.ExpireDate);
					LicListPage.VisibleColumnList = gridColumn;

					//操作バーのアイコン表示制御
					LicListPage.VisibleToolbar = true;

					//操作バーのアイコン順番指定
					List<Constants_LicenseListCtrl.ToolbarItemType> ordList = new List<Constants_LicenseListCtrl.ToolbarItemType>();
					// Toolbar items in the order given here: import, delete, refresh, export,
					// filter and user filter.
					ordList.Add(Constants_LicenseListCtrl.ToolbarItemType.Import);
					ordList.Add(Constants_LicenseListCtrl.ToolbarItemType.Delete);
					ordList.Add(Constants_LicenseListCtrl.ToolbarItemType.Refresh);
					ordList.Add(Constants_LicenseListCtrl.ToolbarItemType.Export);
					ordList.Add(Constants_LicenseListCtrl.ToolbarItemType.Filter);
					ordList.Add(Constants_LicenseListCtrl.ToolbarItemType.UserFilter);
					LicListPage.ToolbarItemList = ordList;

					//警告メッセージ表示制御
					LicListPage.VisibleWarningMessage = true;

					//License管理のblLicensee作成
					Licensee authLic = new Licensee();

					//ライセンスINフラグ取得
					LicListPage.PassedPluginLicense = authLic.VerifyLicense();
				}
				// Written on first requests and on postbacks alike; an exception in the setup
				// above skips this line and leaves the flag false.
				m_pageLoadActiveInfo_Page1 = i_active;
			}
			catch( SrvcDataBaseException ex )
			{
				//DB例外をTraceする
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.SrvcErrorString( ex ) );
				//エラー画面へ遷移
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString( "menu_install_name" ),
										true,
										ex );
			}
			catch( Exception ex )
			{
				//異常をTraceする
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				//エラー画面へ遷移
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString( "menu_install_name" ),
										true,
										ex );
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		///	LicList OperationBarの初期化
		/// </summary>
		internal void LicListInitializeBars()
		{
			// The list view gets only the menu-top button, wired to ToMenuTopClicked. Errors are
			// traced and rethrown so that the caller's own handler deals with them.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			try
			{
				//メニューへボタンの設定
				m_operationBars.AddButton( PredefinedButtonName.ToMenuTop, new EventHandler( ToMenuTopClicked ) );
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				throw;
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}

		#endregion

		#region FIMPメソッド
		//LicList
		private ILicListStrategy LicListStrategy
		{
			get
			{
				// Returns the shared static list strategy. The same instance sits in m_strategies,
				// which is why the reference comparison with m_currentStrategy works.
				return m_licListStrategy;
			}
		}
		#endregion

 
		//LicList

		public void LicListOnPreRender( bool i_active )
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString());
			try
			{
				// The list reloads only when the flag stored by LicListOnLoad was false but
				// i_active is true here, that is, when a handler switched to the list during this
				// request. Example: on the result view, ResultPageReturnClicked makes the list
				// current, so load saw false and prerender sees true, and the grid is reloaded.
				// When the list was already current at load, nothing is reloaded here.
				if (!m_pageLoadActiveInfo_Page1)
				{
					if (i_active)
					{
						LicListPage.Reload();
					}
				}
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				RedirectErrorPage( Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage,
									   resourceManager.GetL10nString( "menu_lic_list_name" ),
									   true,
									   ex );
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString());
			}
		}
		#endregion

		#region FileImportPage
		/// <summary>
		/// FileImportPage Onload function
		/// </summary>
		/// <param name="i_active">アクティブ状態</param>
		internal void FileImportPageOnLoad( bool i_active )
		{
			// The import view needs no setup at load time; only entry and exit are traced.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			//特に処理なし
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
		}

		/// <summary>
		///	FileImportPage OperationBarの初期化
		/// </summary>
		internal void FileImportPageInitializeBar()
		{
			// Besides its server handler FileImportPageAddClicked, the Add button carries the
			// client script returned by DamUIUtility.GetWaitPageScript. Cancel is wired to
			// FileImportPageCancelClicked.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			try
			{
				m_operationBars.AddButton( PredefinedButtonName.Add, new EventHandler( FileImportPageAddClicked ), DamUIUtility.GetWaitPageScript() );
				m_operationBars.AddButton( PredefinedButtonName.Cancel, new EventHandler( FileImportPageCancelClicked ) );
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				throw;
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}
		/// <summary>
		/// キャンセルボタン押下時処理
		/// </summary>
		/// <param name="i_sender">sender</param>
		/// <param name="i_evet">EventArgs</param>
		private void FileImportPageCancelClicked( object i_sender, EventArgs i_evet )
		{
			// Cancel only switches back to the list strategy and saves no import data.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			try
			{
				//戻る
				changeStrategy( LicListStrategy );
				return;
			}
			catch( SrvcDataBaseException ex )
			{
				//DB例外をTraceする
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.SrvcErrorString( ex ) );
				//エラー画面へ遷移
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString( "menu_lic_list_name" ),
										true,
										ex );
			}
			catch( Exception ex )
			{
				//異常をTraceする
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				//エラー画面へ遷移
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString( "menu_lic_list_name" ),
										true,
										ex );
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}
		/// <summary>
		///	FileImportPage 追加ボタン押下時呼び出されるメソッド
		/// </summary>
		/// <param name="i_sender">sender</param>
		/// <param name="i_evet">EventArgs</param>
		private void FileImportPageAddClicked( object i_sender, EventArgs i_evet )
		{
			// The import view's session mode key is removed before saving, so the key is gone
			// whichever view comes next.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			try
			{
				// FileImportPageの表示モードをクリア
				SessionAccesser.RemoveData( DamUiLibrary.Constants.Constants_Common.session_FirstTime, Page );

				//ライセンスファイルインポート
				//取込件数
				int importCount = 0;
				//取込結果
				ImportResult importResult = ImportResult.Success;
				//取り込み
				bool isFirstPage = FileImportPage.SaveImportData( ref importCount, ref importResult );
				//viewstateに格納
				ImportCount = importCount;
				// The count and the result go into view state rather than fields, so that the
				// result view can read them again on later postbacks. Both are written before
				// changeStrategy, so ResultPageInitializeBar, which checks Result to decide on the
				// return-to-file-select button, sees the new value.
				Result = importResult;
				
				// SaveImportData reports through its return value whether the import form stays.
				// When it returns true the current strategy is unchanged and the form is shown
				// again; otherwise the result view opens. Example: a call that sets importCount to
				// 2 with Success and returns false leads to the result view showing 2.
				if ( !isFirstPage )
				{
					//取込結果画面を表示する
					changeStrategy( ResultPageStrategy );
				}
				return;

			}
			catch( SrvcDataBaseException ex )
			{
				//DB例外をTraceする
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.SrvcErrorString( ex ) );
				//エラー画面へ遷移
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString( "menu_lic_list_name" ),
										true,
										ex );
			}
			catch( Exception ex )
			{
				//異常をTraceする
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				//エラー画面へ遷移
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString( "menu_lic_list_name" ),
										true,
										ex );
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}

		#region FIMPメソッド

		/// <summary>
		/// FileImportPageStrategy
		/// </summary>
		/// <remarks>
		/// ファイル取込ページ
		/// </remarks>
		private ILicListStrategy FileImportPageStrategy
		{
			get
			{
				// Shared static import strategy, chosen by ChangePage and by the result view's
				// return-to-file-select button.
				return m_fileImportPageStrategy;
			}
		}
		#endregion

		//FileImportPage

		public void FileImportPageOnPreRender( bool i_active )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			try
			{
				// Only when the import view is current: a breadcrumb step with an empty first
				// argument and the import title is appended, then the page title is set to the
				// last breadcrumb item so that title and trail match.
				if( i_active )
				{
					PageMaster pageMaster = (PageMaster) this.Page.Master;
					//パンくずリストにステップ行を追加
					pageMaster.AddTopicPath( String.Empty, resourceManager.GetL10nString( "AddLicenseFile_asp_lblTitle" ) );
					//Titleの変更
					pageMaster.Title = pageMaster.TopicPathLastItemName;
				}
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				RedirectErrorPage( Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage,
									   resourceManager.GetL10nString( "menu_lic_list_name" ),
									   true,
									   ex );
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}
		#endregion

		#region ResultPage
		/// <summary>
		/// ResultPage Onload function
		/// </summary>
		/// <param name="i_active">アクティブ状態</param>
		internal void ResultPageOnLoad( bool i_active )
		{
			// The result view needs nothing at load time; ResultPageOnPreRender sets its content.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			//特に処理なし
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
		}
		/// <summary>
		///	ResultPage OperationBarの初期化
		/// </summary>
		internal void ResultPageInitializeBar()
		{
			// Result is read from view state, so it must be set before this view becomes current.
			// FileImportPageAddClicked writes it first, and on postbacks LoadViewState restores
			// the base view state before calling changeStrategy. The return-to-file-select button
			// is added only for a failed import, followed by return-to-list and menu-top, and
			// asp_topOperationBar.Clear is called after all buttons are added.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			try
			{
				//取り込み結果がOKではない場合
				if ( !Result.Equals( ImportResult.Success ) )
				{
					//ライセンスファイル選択へボタン
					m_operationBars.AddButton( resourceManager.GetL10nString("OperationBar_Button_ReturnLicenseFileSelect"), new EventHandler( ResultPageReturnFileSelectClicked ) );
				}
				//ライセンス一覧へボタン
				m_operationBars.AddButton( resourceManager.GetL10nString( "LicenseList_operationBar_btnReturn" ), new EventHandler( ResultPageReturnClicked ) );
				//メニューへボタン
				m_operationBars.AddButton( PredefinedButtonName.ToMenuTop, new EventHandler( ToMenuTopClicked ) );
				//プレゼンテーションバーの非表示化
				asp_topOperationBar.Clear();
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				throw;
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}
		/// <summary>
		///	ライセンスファイル選択ページへボタンクリック時イベント
		/// </summary>
		/// <param name="i_sender">sender</param>
		/// <param name="i_evet">EventArgs</param>
		/// <remarks>
		/// エラー結果表示ページのOperationBarボタンのイベントハンドラ
		/// </remarks>
		private void ResultPageReturnFileSelectClicked( object i_sender, EventArgs i_evet )
		{
			// Removes the import mode session key, shows the guidance again (ResultPageOnPreRender
			// hides it) and goes back to the file import view.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			try
			{
				// FileImportPageの表示モードをクリア
				SessionAccesser.RemoveData( DamUiLibrary.Constants.Constants_Common.session_FirstTime, Page );
				//ガイダンス表示
				asp_guidance.Visible = true;
				//ライセンスファイル選択へ戻る
				changeStrategy( FileImportPageStrategy );
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				RedirectErrorPage( Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage,
									   resourceManager.GetL10nString( "menu_app_list_name" ),
									   true,
									   ex );
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}
		/// <summary>
		///	ライセンス一覧へボタンクリック時イベント
		/// </summary>
		/// <param name="i_sender">sender</param>
		/// <param name="i_evet">EventArgs</param>
		/// <remarks>
		/// 結果表示ページのOperationBarボタンのイベントハンドラ
		/// </remarks>
		private void ResultPageReturnClicked( object i_sender, EventArgs i_evet )
		{
			// Does the same as the file-select handler, except that it returns to the list
			// strategy.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			try
			{
				// FileImportPageの表示モードをクリア
				SessionAccesser.RemoveData( DamUiLibrary.Constants.Constants_Common.session_FirstTime, Page );
				//ガイダンス表示
				asp_guidance.Visible = true;
				//ライセンス一覧画面へ戻る
				changeStrategy( LicListStrategy );
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				RedirectErrorPage( Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage,
									   resourceManager.GetL10nString( "menu_lic_list_name" ),
									   true,
									   ex );
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}
		/// <summary>
		/// ResultPageStrategy
		/// </summary>
		/// <remarks>
		/// インポート結果表示ページ
		/// </remarks>
		private ILicListStrategy ResultPageStrategy
		{
			get
			{
				// Shared static result strategy, chosen only by FileImportPageAddClicked when
				// SaveImportData does not keep the import form.
				return m_resultPageStrategy;
			}
		}

		//ResultPage

		/// <summary>
		/// ResultPage
		/// </summary>
		/// <param name="i_active">アクティブ状態</param>
		public void ResultPageOnPreRender( bool i_active )
		{
			// When this view is current, the guidance is hidden and exactly one of the success or
			// error panels is made visible. The success text formats its resource string with
			// ImportCount as the only argument, so a count of 3 fills the first placeholder with
			// 3.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			try
			{
				if( i_active )
				{
					//ガイダンス非表示
					asp_guidance.Visible = false;
					//取込結果がOKの場合は成功アイコン表示
					if( Result.Equals( ImportResult.Success ) )
					{
						//ライセンスキー追加
						asp_lblResult.Text = String.Format( resourceManager.GetL10nString( "LicenseList_importResult_success_License" ), ImportCount );
						
						//成功アイコン表示
						div_success.Visible = true;
						div_error.Visible = false;
					}
					else
					{
						//取込結果エラー
						//失敗メッセージ生成
						asp_lblResultError.Text = getErrorMsg();

						//失敗アイコン表示
						div_success.Visible = false;
						div_error.Visible = true;
					}
				}
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				RedirectErrorPage( Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage.SystemError.ErrorMessage,
									   resourceManager.GetL10nString( "menu_lic_list_name" ),
									   true,
									   ex );
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}
		/// <summary>
		/// getErrorMsg
		/// </summary>
		/// <remarks>
		/// エラーメッセージ作成
		/// </remarks>
		private String getErrorMsg()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString());

			// Maps each failure kind to its resource key. Other and any value not listed, Success
			// included, share the generic message, although this method is reached only when
			// Result is not Success.
			String errorMsg = String.Empty;

			//列挙型を利用する
			switch ( Result )
			{
				//拡張子が「xml」「zip」以外の場合
				case ImportResult.InvalidKind:
					errorMsg = resourceManager.GetL10nString( "LicenseList_importResult_ErrorMsg_InvalidKind" );
					break;
				//取込件数が0件の場合
				case ImportResult.AddDataEmpty:
					errorMsg = resourceManager.GetL10nString( "LicenseList_importResult_ErrorMsg_AddDataEmpty" );
					break;
				//ZIPファイル内にエラーファイルあり
				case ImportResult.PartErrorInZip:
					errorMsg = resourceManager.GetL10nString( "LicenseList_importResult_ErrorMsg_PartErrorInZip" );
					break;
				//「InvalidKind」「AddDataEmpty」「PartErrorInZip」以外は「その他のエラー」を返す
				case ImportResult.Other:
				default:
					errorMsg = resourceManager.GetL10nString( "LicenseList_importResult_ErrorMsg_Other" );
					break;
			}

			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString());
			return errorMsg;
		}
		#endregion

		/// <summary>
		/// 各ページ共有メソッド
		/// </summary>
		/// <remarks>
		/// 各ページ共有メソッド
		/// </remarks>

		#region 各ページ共有メソッド
		/// <summary>
		///	共通OperationBarの初期化
		/// </summary>
		/// <remarks>
		/// 共通Operationbar制御
		///	 表示するpage毎にInitializeBars()を呼ぶ
		/// </remarks>
		private void customInitializeComponent()
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			try
			{
				m_operationBars = new OperationBarCollection();
				m_operationBars.Add( asp_topOperationBar );
				m_operationBars.Add( asp_bottomOperationBar );
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				throw;
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		///	先頭へボタンクリック時イベント
		/// </summary>
		/// <param name="i_sender">sender</param>
		/// <param name="i_evet">EventArgs</param>
		/// <remarks>
		/// メニュートップへ戻る
		/// </remarks>
		private void ToMenuTopClicked( object i_sender, EventArgs i_evet )
		{
			// Redirects to the menu-top URL followed by the parent menu id of this page's menu
			// entry. Response.Redirect ends the response by raising ThreadAbortException, which is
			// caught so that it is neither traced nor turned into an error page; any other failure
			// goes to the error page.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			try
			{
				Response.Redirect( this.ResolveUrl( Constants_Common.URL_MENU_TOP + PluginMenuInformation.ParentMenuId.ToString() ) );
			}
			//キャッチから別の例外を投げるとスレッド中断例外になるが
			//この処理はリダイレクト時のThreadAbortExceptionするので無視する。
			catch( ThreadAbortException )
			{}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString( "menu_lic_list_name" ),
										true,
										ex );
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// 画面strategy切替
		/// </summary>
		/// <param name="i_strategy">切替先インスタンス</param>
		/// <remarks>
		/// UIブロックの各ページも切替できるよう
		/// </remarks>
		private void changeStrategy( ILicListStrategy i_strategy )
		{
			// The steps run in this order: record the strategy, switch the MultiView, clear every
			// button, then let the strategy add its own. Without the clear, the previous view's
			// buttons would stay next to the new ones. Handlers, Page_Load and LoadViewState all
			// call this, so m_operationBars must already exist; OnInit creates it. Errors are
			// rethrown to the caller.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			try
			{
				//strategyを変更
				m_currentStrategy = i_strategy;
				//MultiViewコントロール(asp_mlvWizardPages)のActiveViewIndex変更
				asp_mlvWizardPages.ActiveViewIndex = m_currentStrategy.ViewIndex;
				//全てのボタンを一旦クリア
				m_operationBars.ClearButtons();
				//表示される画面のOperationBarの設定
				m_currentStrategy.InitializeOperationBar( this );
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				throw;
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}
		#endregion

		#region Error feature

		/// <summary>
		/// エラー表示リダイレクト
		/// </summary>
		/// <param name="i_message">エラーメッセージ</param>
		/// <param name="i_display">メニュー表示名</param>
		/// <param name="i_isWriteSystemLog">システムログを書くか</param>
		/// <param name="i_ex">例外オブジェクト</param>
		private void RedirectErrorPage( String i_message, String i_display, bool i_isWriteSystemLog, Exception i_ex )
		{
			// A system error log entry is written only when requested and an exception is given,
			// and a no-privilege entry only when m_isNoPrivilegeError is set; then the master page
			// shows the error. If the master page does not implement IErrorPage, none of this
			// happens, yet the error flag is still set. Control returns to the caller, and the
			// request goes on.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			//マスタページのエラー画面リダイレクトを呼ぶ
			IErrorPage masterPage = Master as IErrorPage;
			if ( masterPage != null )
			{
				//システムログを書く
				if ( i_isWriteSystemLog &&
					 i_ex != null )
				{
					masterPage.AddSystemLogSystemError( Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex );
				}
				//権限がないシステムログを書く
				if ( m_isNoPrivilegeError )
				{
					masterPage.AddSystemLogNoPrivilege( Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT );
				}
				//エラー画面を呼ぶ
				masterPage.DisplayErrorPage( i_message, i_display );
			}
			//表示はOnPreRenderの中でされるが、それを超えて
			//イベントハンドラが起動されないための抑止フラグが必要。
			//こちらでも管理しておく
			m_isErrorPageDisplayed = true;

			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
		}

		/// <summary>
		/// Once RedirectErrorPage has run in this request, no control's postback event reaches its
		/// handler, so a button click that arrives after an error does nothing.
		/// </summary>
		protected override void RaisePostBackEvent( IPostBackEventHandler i_sourceControl, System.String i_eventArgument )
		{
			//エラー画面モードならイベントハンドラを一切起動させない。
			//ネットワーク切断などを経てイベント到着時などは
			//バージョン不整合が原因での例外発生をさせないですむ。
			//(この例外は予想を超える処理をさせると面倒なので発生したら停止させる。)
			//イベントハンドラを呼びたければ、ここにコードを足すこと。
			if ( m_isErrorPageDisplayed )
			{
				return;
			}

			base.RaisePostBackEvent( i_sourceControl, i_eventArgument );
		}

		/// <summary>
		/// エラー表示(インターフェース用)
		/// </summary>
		/// <param name="i_message">エラーメッセージ</param>
		/// <param name="i_isWriteSystemLog">システムログを書くか</param>
		/// <param name="i_ex">例外オブジェクト</param>
		public void ChangeErrorPage( String i_message, bool i_isWriteSystemLog, Exception i_ex )
		{
			// Public entry point for showing an error. It always uses the license list display
			// name, and a failure while showing the error is itself shown as a system error.
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			try
			{
				RedirectErrorPage( i_message, resourceManager.GetL10nString( "menu_lic_list_name" ), i_isWriteSystemLog, i_ex );
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString( "menu_lic_list_name" ),
										true,
										ex );
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}
		#endregion

		#region IChangePage（インスタンスから他の画面へ切替）
		/// <summary>
		/// ページ切替（インターフェース用）
		/// </summary>
		/// <param name="i_changePageID">ページ特定用ID</param>
		public void ChangePage( Constants_Common.ChangePageID i_changePageID )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			try
			{
				// Only ChangePageID.FileImport is handled: errors on the import control are
				// cleared and its strategy becomes current. Any other id leaves next null, so the
				// current view is unchanged.
				ILicListStrategy next = null;
				switch( i_changePageID )
				{
					case Constants_Common.ChangePageID.FileImport:
						//ファイル取込ページを表示
						//エラー表示をクリアする処理
						FileImportPage.ClearError();
						next = FileImportPageStrategy;
						break;
					default:
						break;
				}

				//nextがnull以外の場合
				if ( next != null )
				{
					changeStrategy( next );
				}
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
									   resourceManager.GetL10nString( "menu_lic_list_name" ),
									   true,
									   ex );
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}
		#endregion

		#region Menu

		/// <summary>
		/// プラグインメニュー情報
		/// </summary>
		private static MenuInformation PluginMenuInformation
		{
			get
			{
				// Double-checked locking: the first caller looks up the entry for m_menuPath under
				// the lock, and later callers read the cached value without locking. A missing
				// entry throws SrvcNullReferenceException and caches nothing, so the lookup is
				// tried again on the next access; the callers' catch blocks turn the exception
				// into the error page.
				if ( null == m_menuInfo )
				{
					lock ( m_syncPluginMenuInfo )
					{
						if ( null == m_menuInfo )
						{
							//各プラグインのアイコン、URLをMenu.xmlから取得する
							PluginMenu bllPluginMenu = new PluginMenu();
							MenuInformation pluginMenuInformation = bllPluginMenu.GetMenuInformation( m_menuPath );
							//該当ノードが見つからない場合は、エラーページに遷移する
							if ( null == pluginMenuInformation )
							{
								throw new SrvcNullReferenceException();
							}
							m_menuInfo = pluginMenuInformation;
						}
					}
				}
				return m_menuInfo;
			}
		}

		#endregion


		#region IPageChange メンバが変更されました。

		public long UserID
		{
			get
			{
				// Reads the user id from the HTTP context key "user id", passing 0L as the
				// default; OnInit uses it for the privilege lookup.
				return HttpContextKey.GetLong( HttpContext.Current, "user id", 0L );
			}
		}

		#endregion

		#region LicListResult page properties

		private ImportResult Result
		{
			get
			{
				// Success is the default when the view state entry is missing or holds another
				// type, so a result view with no stored value shows the success panel.
				ImportResult result = ImportResult.Success;
				if ( ViewState[Constants_LicenseListPage.VIEWSTATE_IMPORT_RESULT]
					 != null
					 && ViewState[Constants_LicenseListPage.VIEWSTATE_IMPORT_RESULT] is ImportResult )
				{
					result = (ImportResult) ViewState[Constants_LicenseListPage.VIEWSTATE_IMPORT_RESULT];
				}
				return result;
			}
			set
			{
				ViewState[Constants_LicenseListPage.VIEWSTATE_IMPORT_RESULT] = value;
			}
		}

		private int ImportCount
		{
			get
			{
				// Likewise, 0 is returned when the entry is missing or is not an int.
				int count = 0;
				if ( ViewState[Constants_LicenseListPage.VIEWSTATE_IMPORT_COUNT]
					 != null && ViewState[Constants_LicenseListPage.VIEWSTATE_IMPORT_COUNT] is int )
				{
					count = (int) ViewState[Constants_LicenseListPage.VIEWSTATE_IMPORT_COUNT];
				}
				return count;
			}
			set
			{
				ViewState[Constants_LicenseListPage.VIEWSTATE_IMPORT_COUNT] = value;
			}
		}
		#endregion

		/// <summary>
		/// Load
		/// </summary>
		/// <param name="sender">control</param>
		/// <param name="e">EventArgs</param>
		/// <remarks>
		/// Page_Load
		/// </remarks>
		protected void Page_Load(object sender, EventArgs e)
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );

			try
			{
				// Everything here is skipped after an error in OnInit. Menu id, breadcrumb and
				// title are set on every request. The session function name is stored and the list
				// view chosen only on the first request; postbacks rely on LoadViewState having
				// restored the current strategy. Every non-null strategy then gets OnLoad, with
				// true only for the current one.
				if ( false == m_isErrorPageDisplayed &&
					 null != PluginMenuInformation )
				{
					PageMaster pageMaster = (PageMaster) this.Page.Master;
					pageMaster.ActiveMenuId = PluginMenuInformation.PluginMenuId;
					//「:Menu_lic_list」形式
					pageMaster.CreateTopicPath( PluginMenuInformation.PluginMenuId );
					pageMaster.Title = pageMaster.TopicPathLastItemName;
					if ( false == IsPostBack )
					{
						//セッション更新
						SessionAccesser.SetData( DamUiLibrary.Constants.Constants_Common.session_FuncName, "License List", Page );
						changeStrategy( LicListStrategy );
					}
					foreach ( ILicListStrategy strategy in m_strategies )
					{
						if ( null != strategy )
						{
							strategy.OnLoad( this, strategy == m_currentStrategy );
						}
					}
				}
			}
			catch( SrvcDataBaseException ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.SrvcErrorString( ex ) );
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString( "menu_lic_list_name" ),
										true,
										ex );
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString( "menu_lic_list_name" ),
										true,
										ex );
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}

		protected override void OnInit(EventArgs e)
		{
			// TraceStart is called before any other trace line of the request.
			SrvcTrace.TraceStart(typeof(DamLicenseListPage), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );

			try
			{
				//プラグイン稼動なしならエラーページへ
				Selnevel.ManagementConsole.Framework.Plugin.Bll.Plugin plugin = new Selnevel.ManagementConsole.Framework.Plugin.Bll.Plugin();
				PluginInformation myself = plugin.GetPluginInformation(
					Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
				// An inactive plugin shows the paused error without a system log, and the error
				// flag it sets skips the privilege check below. Execution still continues to
				// customInitializeComponent and base.OnInit.
				if ( false == myself.Active )
				{
					//プラグイン稼動なしのためエラーページ。
					RedirectErrorPage( PredefinedErrorMessage.PluginPaused.ErrorMessage,
											resourceManager.GetL10nString( "plugin_name" ),
											false,
											null );
				}

				//権限がない場合はエラーページのページ
				if ( false == m_isErrorPageDisplayed && null != PluginMenuInformation )
				{
					AccessPrivilege bllPrivilege = new AccessPrivilege();
					// Privileges are compared with <, so a user exactly at MinimumPrivilege is
					// allowed in; the no-privilege error applies only below it.
					AccessInformation.Privilege privilege = bllPrivilege.GetPrivilege( UserID, PluginMenuInformation.PluginMenuId );
					//該当プラグインは権限がない
					if ( privilege < PluginMenuInformation.MinimumPrivilege )
					{
						//権限がないメニュであるのでエラー画面とする。
						m_isNoPrivilegeError = true;
						RedirectErrorPage( PredefinedErrorMessage.NoPrivilegeError.ErrorMessage,
												resourceManager.GetL10nString( "plugin_name" ),
												false,
												null );
					}
				}

				// On postbacks, the operation bar collection must exist before LoadViewState,
				// which calls changeStrategy and so clears and fills these bars; Init runs before
				// view state is loaded.
				customInitializeComponent();
				base.OnInit( e );
			}
			//DB例外
			catch( SrvcDataBaseException ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.SrvcErrorString( ex ) );
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString( "menu_lic_list_name" ),
										true,
										ex );
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString( "menu_lic_list_name" ),
										true,
										ex );
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}

		protected override object SaveViewState()
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			object viewState = null;
			try
			{
				// The saved state is a two-element array: [0] holds the position of the current
				// strategy, counted over the non-null entries of m_strategies, and [1] holds the
				// base view state. Example: with the result view current, the loop reaches it
				// third, so states[0] is 2. If no entry matches, states[0] stays null and
				// LoadViewState leaves the strategy alone.
				int activeStrategy = 0;
				object[] states = new object[2];
				foreach ( ILicListStrategy strategy in m_strategies )
				{
					//戦略変更時にOnLoad漏れがあった場合は、未設定のままここを通過する。
					//漏れがあったほうがバグに気づいて嬉しい。
					if ( null != strategy )
					{
						if ( strategy == m_currentStrategy )
						{
							states[0] = activeStrategy;
						}
						++activeStrategy;
					}
				}
				//ビューステートをメソッドの戻り値にセットすると
				//ビューステートに格納しなおしされる。
				states[1] = base.SaveViewState();

				//クリアされたビューステートオブジェクトは無視
				if ( null != states )
				{
					viewState = states;
				}
			}
			catch( SrvcDataBaseException ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.SrvcErrorString( ex ) );
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString( "menu_lic_list_name" ),
										true,
										ex );
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString( "menu_lic_list_name" ),
										true,
										ex );
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
			return viewState;
		}

		protected override void LoadViewState( object savedState )
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );

			try
			{
				int activeStrategy = 0;
				// The base view state is restored first, so Result and ImportCount are readable
				// when changeStrategy runs the strategy's InitializeOperationBar. A non-int entry
				// or a number outside 0 to Length-1 is ignored. Example: a states[0] of 2 selects
				// m_strategies[2], the result strategy, and rebuilds its bars for this postback.
				object[] states = (object[]) savedState;
				if ( null != savedState )
				{
					base.LoadViewState( states[1] );
					if ( states[0] is int )
					{
						activeStrategy = (int) states[0];
						if ( 0 <= activeStrategy &&
							 activeStrategy < m_strategies.Length )
						{
							changeStrategy( m_strategies[activeStrategy] );
						}
					}
				}
			}
			//DB例外
			catch( SrvcDataBaseException ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.SrvcErrorString( ex ) );
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString( "menu_lic_list_name" ),
										true,
										ex );
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString( "menu_lic_list_name" ),
										true,
										ex );
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}

		/// <summary>
		/// タグ内で操作した内容をHTMLに反映する意味らしいです。
		/// </summary>
		/// <param name="e">EventArgs</param>
		/// <remarks>
		/// OnPreRender
		/// </remarks>
		protected override void OnPreRender(EventArgs e)
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			try
			{
				// base.OnPreRender runs before the strategies' hooks. This method does not check
				// m_isErrorPageDisplayed, so each strategy's OnPreRender still runs after an
				// error. On a no-privilege error the breadcrumb trail is cleared afterwards.
				if( null != PluginMenuInformation )
				{
					base.OnPreRender(e);

					foreach( ILicListStrategy strategy in m_strategies )
					{
						if( null != strategy )
						{
							strategy.OnPreRender( this, ( strategy == m_currentStrategy ) );
						}
					}

					if( m_isNoPrivilegeError )
					{
						PageMaster pageMaster = (PageMaster) Page.Master;
						pageMaster.ClearTopicPath();
					}
				}
			}
			// DB例外
			catch( SrvcDataBaseException ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.SrvcErrorString( ex ) );
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString("menu_lic_list_name"),
									   true,
									   ex );
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString("menu_lic_list_name"),
									   true,
									   ex );
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}

		protected override void OnLoadComplete(EventArgs e)
		{
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceInString() );
			try
			{
				// LoadComplete comes after postback event handlers, so title, guidance and help
				// follow the strategy that any handler switched to. Title and guidance are
				// resource keys, and an empty key gives empty text instead of a lookup. Steps are
				// fixed at 1 of 1, and HelpId is copied only when it is not null, so a strategy
				// without help leaves the earlier value.
				if ( false == m_isErrorPageDisplayed &&
					 null != PluginMenuInformation )
				{
					//プレゼンテーションバーのステップ表示を有効にした。
					//テーブル３列を作り、アプリケーション側で描画
					asp_topOperationBar.TotalSteps = 1;
					asp_topOperationBar.CurrentStep = 1;
					//Titleラベルのテキスト変更
					if( m_currentStrategy.Title.Length != Constants_Common.INT_ZERO )
					{
						asp_topOperationBar.Title = resourceManager.GetL10nString( m_currentStrategy.Title );
					}
					else
					{
						asp_topOperationBar.Title = String.Empty;
					}
					//Guidanceラベルのテキスト変更
					if( m_currentStrategy.Guidance.Length != Constants_Common.INT_ZERO )
					{
						asp_guidance.Text = resourceManager.GetL10nString( m_currentStrategy.Guidance );
					}
					else
					{
						asp_guidance.Text = String.Empty;
					}

					if ( m_currentStrategy.HelpId != null )
					{
						m_operationBars.HelpId = m_currentStrategy.HelpId;
					}
				}
			}
			// DB例外
			catch( SrvcDataBaseException ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.SrvcErrorString( ex ) );
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString("menu_lic_list_name"),
									   true,
									   ex );
			}
			catch( Exception ex )
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4_ERROR, SrvcTrace.ErrorString( ex ) );
				RedirectErrorPage( PredefinedErrorMessage.SystemError.ErrorMessage,
										resourceManager.GetL10nString("menu_lic_list_name"),
									   true,
									   ex );
			}
			finally
			{
				SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L8_METHOD, SrvcTrace.TraceOutString() );
			}
		}
	}
}
