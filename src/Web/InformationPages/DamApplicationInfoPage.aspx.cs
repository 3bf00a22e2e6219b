/*
 * Shows the detail page for one item, which is either an application or a native option package,
 * chosen by an encrypted type parameter in the query string. On each load it first confirms the
 * plugin is active. It then works out the user's privilege for each of the two detail menus and
 * fills the matching user control from data read through ApplicationLogic. Menu information is
 * looked up once and cached in static fields shared by every request. Failures are traced and
 * rethrown up to Page_Load, which turns them into the master page's error screen.
 * RedirectErrorPage sets a flag that stops later steps from running.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.WebPage.Library;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.InformationPages
{
	public partial class DamApplicationInfoPage : System.Web.UI.Page, IRequiresSessionState, Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility.IPageChange
	{
		#region private member
		/// <summary>
		/// LTK Multilingual Manager
		/// </summary>
		private static Selnevel.ManagementConsole.L10nAssist.ResourceManagerAdapter m_resourceManager = new Selnevel.ManagementConsole.L10nAssist.ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");
		/// <summary>
		/// Set only by RedirectErrorPage. Page_Load checks it after the plugin check and again
		/// after the privilege checks, so no detail data is loaded once an error screen has been
		/// shown.
		/// </summary>
		private bool m_isErrorPageDisplayed = false;

		//アプリケーション詳細メニュー情報
		private static readonly List<String> m_appDetailMenuPath = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common.MenuPath_ApplicationList;
		/// <summary>
		/// Each flag is true only when the user's privilege on that detail menu is at least the
		/// menu's minimum. setApplicationData reads the flag to decide between loading data and
		/// showing the no-privilege message.
		/// </summary>
		private bool m_appDetailAccess = false;

		//iRオプションパッケージ詳細メニュー情報
		private static readonly List<String> m_iRoptionDetailMenuPath = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common.MenuPath_InstallTask;
		/// <summary>
		/// Same rule as the application flag, but checked against the install-task menu path held
		/// in m_iRoptionDetailMenuPath.
		/// </summary>
		private bool m_iRoptionDetailAccess = false;

		//メニュー情報取得用の同期オブジェクト
		private static object m_syncPluginMenuInfo = new object();
		#endregion

		#region 属性
		/// <summary>
		/// アプリケーション詳細メニュー情報を取得します。
		/// </summary>
		private static Framework.Plugin.Model.MenuInformation AppDetailMenuInformation
		{
			get
			{
				// Double-checked locking. The unlocked test keeps the common, already-cached path
				// free of locking, and the second test inside the lock stops two threads that both
				// saw null from each doing the lookup.
				if (m_appMenuInfo == null)
					lock (m_syncPluginMenuInfo)
						if (m_appMenuInfo == null)
						{
							Framework.Plugin.Bll.PluginMenu pluginMenu = new Framework.Plugin.Bll.PluginMenu();
							Framework.Plugin.Model.MenuInformation menuInfo;

							//パスからメニュー情報を取得
							menuInfo = pluginMenu.GetMenuInformation(m_appDetailMenuPath);
							// When no menu is found the getter throws instead of returning null.
							// The cache stays null, so the lookup is tried again on the next
							// access rather than remembering the failure.
							if (menuInfo == null)
							{
								throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcNullReferenceException();
							}

							// The field is assigned only after a non-null result is in hand, so
							// readers outside the lock never see a partly set value.
							m_appMenuInfo = menuInfo;
						}
				return m_appMenuInfo;
			}
		}
		/// <summary>
		/// volatile makes the unlocked read in the getter see a value published by another thread
		/// under the lock.
		/// </summary>
		private static volatile Framework.Plugin.Model.MenuInformation m_appMenuInfo = null;

		/// <summary>
		/// iRオプションパッケージ詳細メニュー情報を取得します。
		/// </summary>
		private static Framework.Plugin.Model.MenuInformation IRoptionDetailMenuInformation
		{
			get
			{
				// Shares m_syncPluginMenuInfo with the application getter, so a first lookup of
				// one menu waits while the other is being looked up.
				if (m_iRoptionMenuInfo == null)
					lock (m_syncPluginMenuInfo)
						if (m_iRoptionMenuInfo == null)
						{
							Framework.Plugin.Bll.PluginMenu pluginMenu = new Framework.Plugin.Bll.PluginMenu();
							Framework.Plugin.Model.MenuInformation menuInfo;

							//パスからメニュー情報を取得
							menuInfo = pluginMenu.GetMenuInformation(m_iRoptionDetailMenuPath);
							if (menuInfo == null)
							{
								throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcNullReferenceException();
							}

							m_iRoptionMenuInfo = menuInfo;
						}
				return m_iRoptionMenuInfo;
			}
		}
		private static volatile Framework.Plugin.Model.MenuInformation m_iRoptionMenuInfo = null;

		/// <summary>
		/// LTKマルチリンガルマネージャーを取得します。
		/// </summary>
		private Selnevel.ManagementConsole.L10nAssist.IL10nResourceManager resourceManager
		{
			// Returns the single static adapter, so every request reads localized strings through
			// the same instance.
			get { return m_resourceManager; }
		}

		/// <summary>
		/// ユーザIDを取得します。
		/// </summary>
		private long UserID
		{
			get
			{
				// Reads the user id from the current HTTP context under the key "user id" and
				// passes 0 as the fallback. That fallback id is what the privilege lookups receive
				// when the key is absent.
				return HttpContextKey.GetLong(HttpContext.Current, "user id", 0L);
			}
		}
		#endregion
		#region イベント
		#region OnInit
		/// <summary>
		/// イベントページ初期化処理を行います。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			// トレース
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceStart(typeof(DamApplicationInfoPage), Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
		}
		#endregion
		#region ロード

		/// <summary>
		/// ページ読込処理を行います。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Page_Load(object sender, EventArgs e)
		{
			// トレース
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			// Every exception from the steps below, including those rethrown by the helper
			// methods, ends in one of these catches. Both catches show the generic system error
			// and write a system log.
			try
			{
				//□拡張プラグイン起動制御処理
				Framework.Plugin.Bll.Plugin plugin = new Framework.Plugin.Bll.Plugin();
				Framework.Plugin.Model.PluginInformation pluginInfo = plugin.GetPluginInformation(DamUiLibrary.Constants.Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
				// RedirectErrorPage does not stop execution. It only sets m_isErrorPageDisplayed,
				// and the check that follows is what skips the rest of the load when the plugin is
				// paused.
				if (!pluginInfo.Active)
				{
					//ポーズ中の場合はエラー画面表示処理を行う。
					RedirectErrorPage(PredefinedErrorMessage.PluginPaused.ErrorMessage, false, null);
				}

				//処理クラスエラー発生時は処理しない
				if (!m_isErrorPageDisplayed)
				{
					// The access flags are instance fields, and a new page instance is built per
					// request, so they are computed on every load, postbacks included, as
					// setApplicationData runs on every load.
					//アクセス権限チェック
					m_appDetailAccess = appAccessPrivilegeCheck();
					m_iRoptionDetailAccess = iRoptionAccessPrivilegeCheck();

					// Checked again because ChangeErrorPage is public and can also set the flag
					// through RedirectErrorPage.
					if (!m_isErrorPageDisplayed)
					{
						//画面表示情報取得処理
						setApplicationData();
					}
				}
			}
			catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcDataBaseException ex)
			{
				// Database exceptions are traced with SrvcErrorString and all others with
				// ErrorString. Apart from that the two paths are the same.
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Error
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.SrvcErrorString(ex));

				//エラー画面表示処理
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			catch (Exception ex)
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Error
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));

				//エラー画面表示処理
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
		}

		#region 画面設定情報取得処理
		/// <summary>
		/// OperationBar情報設定処理を行います。
		/// </summary>
		private void operationBarSetting(string i_helpId)
		{
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			// Both the top and bottom bars go into one collection, so the Close button and the
			// help id below apply to both bars. Only the top bar gets the title, which
			// setApplicationData sets.
			Framework.UI.PluginUiControl.OperationBar.OperationBarCollection operationBars = new Framework.UI.PluginUiControl.OperationBar.OperationBarCollection();

			//オペレーションバーを追加
			operationBars.Add(asp_topOperationBar);
			operationBars.Add(asp_bottomOperationBar);

			//『閉じる』ボタンの情報を追加
			operationBars.AddButton(Framework.UI.PluginUiControl.OperationBar.PredefinedButtonName.Close,
								new EventHandler(closeEvent),
								DamUiLibrary.Constants.Constants_Common.closeSetting);

			//ヘルプのURLを設定
			operationBars.HelpId = i_helpId;
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// 画面情報設定処理を行います。
		/// </summary>
		private void setApplicationData()
		{
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			// The catches only trace and rethrow, so Page_Load decides what error screen to show.
			try
			{
				StringBuilder query = new StringBuilder();

				//アプリケーション／ネイティブオプションパッケージ判別情報
				query.Append(DamUiLibrary.Constants.Constants_Common.query_TypeID);
				// The key parameter's name is the value parameter's name followed by QUERY_KEY.
				// Each encrypted value travels with its own key parameter, and both are passed to
				// GetUrlString_Decript.
				query.Append(DamUiLibrary.Constants.Constants_Common.QUERY_KEY);
				string typeID = Request.QueryString[DamUiLibrary.Constants.Constants_Common.query_TypeID];
				string typeIDkey = Request.QueryString[query.ToString()];
				// The decrypted type picks the branch, using an ordinal-free, case-sensitive
				// String.Compare that must return 0. A null, empty or unmatched value falls
				// through both branches and leaves isParaError true, which ends in the detail-id
				// error message.
				string appType = DamUiLibrary.Utility.DamUIUtility.GetUrlString_Decript(this.Page, typeID, typeIDkey);

				//パラメータエラーチェック判定用変数
				bool isParaError = true;

				//アプリケーション詳細情報判別
				if (!String.IsNullOrEmpty(appType) && String.Compare(appType, DamUiLibrary.Constants.Constants_Common.AppType.primitive.ToString()) == 0)
				{
					//タイトル設定
					asp_topOperationBar.Title = resourceManager.GetL10nString("ApplicationInformation_asp_lblTitle");

					//オペレーションバーの設定
					operationBarSetting(DamUiLibrary.Constants.Constants_Common.HELPID_APPLICATION_DETAIL);

					// Without privilege, the page shows the no-privilege message and isParaError
					// stays true. The detail-id error message below is then shown as well.
					if (m_appDetailAccess)
					{
						StringBuilder query2 = new StringBuilder();
						//アプリケーションID
						query2.Append(DamUiLibrary.Constants.Constants_Common.QUERY_APPLICATION_ID);

						query2.Append(DamUiLibrary.Constants.Constants_Common.QUERY_KEY);
						string strapplicationID = Request.QueryString[DamUiLibrary.Constants.Constants_Common.QUERY_APPLICATION_ID];
						string strapplicationIDkey = Request.QueryString[query2.ToString()];
						// The application id is decrypted the same way as the type. CheckDetailId
						// tests it against REGEX_DEVICE_ID before it is parsed as a number.
						string applicationID = DamUiLibrary.Utility.DamUIUtility.GetUrlString_Decript(this.Page, strapplicationID, strapplicationIDkey);
						//アプリケーションIDのエラーチェック
						if (DamUiLibrary.Utility.DamUIUtility.CheckDetailId(applicationID, DamUiLibrary.Constants.Constants_Common.REGEX_DEVICE_ID))
						{
							// Reached only when the decrypted id has passed CheckDetailId.
							Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Value, ">>>>>>>>>> ApplicationID : {0}", applicationID);

							//表示用アプリケーション詳細情報取得処理
							Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic.ApplicationLogic applogic = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic.ApplicationLogic();
							// Int64.Parse runs only on an id that passed the regex check. Any
							// exception it throws goes to the catches below and then to
							// Page_Load's system error.
							Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application appInfo = applogic.GetAppData(Int64.Parse(applicationID));

							//アプリケーション詳細情報が取得できたか判定
							if (appInfo != null && appInfo.Key != 0)
							{
								//アプリケーション情報画面表示
								asp_divAppInfo.Visible = true;
								// Exactly one of the two detail panels is made visible, matching
								// the branch that was taken.
								asp_divNativePackageInfo.Visible = false;

								//アプリケーション情報設定
								DamApplicationInfoCtrl1.SetApplicationInfo(appInfo);

								// The error flag is cleared only after data was found and bound. A
								// null result or Key 0 counts as not found.
								isParaError = false;
							}
						}
					}
					else
					{
						// The title and operation bar were already set above, so the page keeps
						// its frame while showing the message.
						DamUiLibrary.Utility.DamUIUtility.ShowNoPrivilegeErrorMessage(this.Page, PredefinedErrorMessage.NoPrivilegeError.ErrorMessage);
					}

				}
				else if (!String.IsNullOrEmpty(appType) && String.Compare(appType, DamUiLibrary.Constants.Constants_Common.AppType.person.ToString()) == 0)
				{
					//タイトル設定
					asp_topOperationBar.Title = resourceManager.GetL10nString("ApplicationNativePackageInformation_asp_lblTitle");

					//オペレーションバーの設定
					operationBarSetting(DamUiLibrary.Constants.Constants_Common.HELPID_IROPTIONPACKAGE_DETAIL);

					// Mirrors the application branch but uses the package menu's privilege and
					// help id.
					if (m_iRoptionDetailAccess)
					{
						//iRオプションパッケージ名
						StringBuilder query2 = new StringBuilder();
						query2.Append(DamUiLibrary.Constants.Constants_Common.QUERY_NATIVEOPTION_PACKAGE_ID);

						query2.Append(DamUiLibrary.Constants.Constants_Common.QUERY_KEY);
						string strnativePackageName = Request.QueryString[DamUiLibrary.Constants.Constants_Common.QUERY_NATIVEOPTION_PACKAGE_ID];
						string strnativePackageNameKey = Request.QueryString[query2.ToString()];
						// Any non-empty decrypted name is accepted. Unlike the application id, no
						// pattern check is made.
						string nativePackageName = DamUiLibrary.Utility.DamUIUtility.GetUrlString_Decript(this.Page, strnativePackageName, strnativePackageNameKey);
						if (!String.IsNullOrEmpty(nativePackageName))
						{
							Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Value, ">>>>>>>>>> NativePackageName : {0}", nativePackageName);

							//iRオプションパッケージ情報取得処理用データ作成
							List<String> nativeNameList = new List<string>();
							// GetNativePackageList takes a list, so the single name is wrapped in
							// a one-element list.
							nativeNameList.Add(nativePackageName);

							//表示用iRオプションパッケージ詳細情報取得処理
							Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic.ApplicationLogic iRlogic = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic.ApplicationLogic();
							// Exactly one result is required. Zero results, or more than one for
							// the same name, leave isParaError true.
							List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TargetPackageInfo> iRInfo = iRlogic.GetNativePackageList(nativeNameList);

							//iRオプションパッケージ詳細情報が取得できたか判定
							if (iRInfo != null && iRInfo.Count == 1)
							{
								//取得した情報からiRオプションパッケージ情報を取得
								Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.TargetPackageInfo IRInfo = iRInfo[0];
								// A null first element is also treated as not found.
								if (IRInfo != null)
								{
									//iRオプションパッケージ画面表示
									asp_divAppInfo.Visible = false;
									asp_divNativePackageInfo.Visible = true;

									//iRオプションパッケージ情報設定
									DamNativeOptionPackageInfo.SetNativePackageInfo(IRInfo);
									// Clears the error flag only after the package control has
									// been filled.
									isParaError = false;
								}
							}
						}
					}
					else
					{
						// As in the application branch, isParaError stays true here, so the
						// detail-id error message follows.
						DamUiLibrary.Utility.DamUIUtility.ShowNoPrivilegeErrorMessage(this.Page, PredefinedErrorMessage.NoPrivilegeError.ErrorMessage);

					}
				}

				//画面情報取得できたか判定
				if (isParaError)
				{
					//エラーメッセージ表示
					DamUiLibrary.Utility.DamUIUtility.ShowDetailIdErrorMessage(this.Page);
				}
			}
			catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcDataBaseException ex)
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Error
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.SrvcErrorString(ex));
				// Rethrown to Page_Load, which shows the system error page and writes the system
				// log.
				throw;
			}
			catch (Exception ex)
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Error
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
				throw;
			}
			finally
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
		}

		#endregion
		#region 画面部品イベント
		#region 閉じるボタン押下処理
		/// <summary>
		/// 閉じるボタン押下後のイベントです。
		/// </summary>
		/// <param name="i_sender"></param>
		/// <param name="i_evet"></param>
		protected void closeEvent(object i_sender, EventArgs i_evet)
		{
			// Wired to the Close button by operationBarSetting. The body writes only entry and
			// exit traces.
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
		}
		#endregion
		#endregion
		#endregion
		#endregion
		#region 共通処理
		#region ChangeErrorPage
		/// <summary>
		/// エラー画面を表示します。
		/// </summary>
		/// <param name="i_message">表示メッセージ</param>
		/// <param name="i_isWriteSystemLog">システムログ出力判定</param>
		/// <param name="i_ex">処理クラスで発生したスローエラー</param>
		public void ChangeErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
		{
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
					, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			try
			{
				// Public entry into RedirectErrorPage, part of the IPageChange contract.
				RedirectErrorPage(i_message, i_isWriteSystemLog, i_ex);
			}
			catch (Exception ex)
			{
				// If showing the requested error fails, it falls back to the generic system error
				// message and logs the new exception. An exception thrown by that second call is
				// not caught here.
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Error
					, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));

				//処理中にシステムエラーが発生した場合は、一般的なエラーメッセージを表示する
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
					, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
		}
		#endregion
		#region ChangePage

		/// <summary>
		/// ページ移動処理を行います。
		/// </summary>
		/// <param name="i_changePageID"></param>
		public void ChangePage(DamUiLibrary.Constants.Constants_Common.ChangePageID i_changePageID)
		{
			// Writes only entry and exit traces. i_changePageID is not read.
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
					, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());

			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
					, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
		}
		#endregion
		#endregion

		#region RedirectErrorPage
		/// <summary>
		/// エラー画面を表示します。
		/// </summary>
		/// <param name="i_message">エラーメッセージ表示文言</param>
		/// <param name="i_isWriteSystemLog">システムログ出力判定</param>
		/// <param name="i_ex">発生した例外</param>
		private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
		{
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
					, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());

			// When the master page does not implement IErrorPage, nothing is displayed or logged,
			// but m_isErrorPageDisplayed is still set afterwards. Later steps in Page_Load are
			// therefore skipped either way.
			IErrorPage masterPageErr = Master as IErrorPage;
			if (masterPageErr != null)
			{
				//システムログ出力を行う場合で、例外がある場合のみ
				if (i_isWriteSystemLog && i_ex != null)
				{
					// Written only when logging was requested and an exception was supplied. The
					// plugin-paused call passes false and null, so it shows the screen without a
					// system log entry.
					masterPageErr.AddSystemLogSystemError(DamUiLibrary.Constants.Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex);
				}

				//エラーページを表示する
				masterPageErr.DisplayErrorPage(i_message, resourceManager.GetL10nString("ApplicationInformation_asp_lblTitle"));
			}

			//エラー画面表示フラグ
			m_isErrorPageDisplayed = true;

			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
					, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
		}
		#endregion

		#region アクセス権限判定
		/// <summary>
		/// アプリケーション詳細画面メニューに対するアクセス権限を判定します。
		/// </summary>
		private bool appAccessPrivilegeCheck()
		{
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			bool result = false;
			try
			{
				// The getter throws when the menu cannot be found instead of returning null, and
				// that exception reaches the catches below.
				if (AppDetailMenuInformation != null)
				{
					// Privilege values are compared with >=, so a higher value means more access.
					// For example, a user at exactly the menu's minimum passes.
					Framework.AccessPrivilege.AccessPrivilege accessPrivilege = new Framework.AccessPrivilege.AccessPrivilege();

					//ユーザIDとアプリケーション詳細メニューIDからアクセス権限を取得
					Framework.Access.Model.AccessInformation.Privilege privilege = accessPrivilege.GetPrivilege(UserID, AppDetailMenuInformation.PluginMenuId);

					//最低アクセス権限以上であるか判定
					if (privilege >= AppDetailMenuInformation.MinimumPrivilege)
					{
						result = true;
					}
				}
			}
			catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcDataBaseException ex)
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Error
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.SrvcErrorString(ex));
				// Rethrown unchanged so Page_Load can show the system error screen.
				throw;
			}
			catch (Exception ex)
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Error
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
				throw;
			}
			finally
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
			// Stays false unless the comparison above succeeded.
			return result;
		}

		/// <summary>
		/// iRオプションパッケージ詳細画面メニューに対するアクセス権限を判定します。
		/// </summary>
		private bool iRoptionAccessPrivilegeCheck()
		{
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			bool result = false;
			try
			{
				// Same steps as appAccessPrivilegeCheck, but against the package detail menu's id
				// and minimum privilege.
				if (IRoptionDetailMenuInformation != null)
				{
					Framework.AccessPrivilege.AccessPrivilege accessPrivilege = new Framework.AccessPrivilege.AccessPrivilege();

					//ユーザIDとiRオプションパッケージ詳細メニューIDからアクセス権限を取得
					Framework.Access.Model.AccessInformation.Privilege privilege = accessPrivilege.GetPrivilege(UserID, IRoptionDetailMenuInformation.PluginMenuId);

					//最低アクセス権限以上であるか判定
					if (privilege >= IRoptionDetailMenuInformation.MinimumPrivilege)
					{
						result = true;
					}
				}
			}
			catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcDataBaseException ex)
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Error
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.SrvcErrorString(ex));
				// Rethrown so Page_Load handles it like any other load failure.
				throw;
			}
			catch (Exception ex)
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Error
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
				throw;
			}
			finally
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.Method
						, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
			// False unless the user's privilege reached the package menu's minimum.
			return result;
		}
		#endregion
	}
}
