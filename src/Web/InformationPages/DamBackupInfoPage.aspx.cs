/*
 * Shows the details of a single backup: its name, its data type and the applications it contains.
 * Page_Load first checks that the plugin is active and, on the first request only, that the user
 * has enough privilege for the backup menu. It then runs initSetting, setBackupData and
 * setDisplayType, in that order, and rebuilds the operation bars on every request that has not
 * failed. setBackupData decrypts the backup ID from the query string, loads the backup and saves
 * its Configuration and Preference application ID lists in view state. Those saved lists let the
 * type dropdown's change handler switch the application list on postback without reloading the
 * backup. Any failure goes through RedirectErrorPage, which sets m_isErrorPageDisplayed so that
 * the later steps in Page_Load are skipped.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Web.Profile;
using System.Text;

using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;
using Selnevel.ManagementConsole.Framework.Plugin.Model;
using Selnevel.ManagementConsole.Framework.Plugin.Bll;
using Selnevel.ManagementConsole.Framework.AccessPrivilege;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.WebPage.Library;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.InformationPages
{
	/// <summary>
	/// heading: Backup's Detailpage class
	/// </summary>
	public class DamBackupInfoPage : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
	{
		#region Controls
		/// <summary>
		/// In the usual ASP.NET code-behind model, these protected fields are bound to the server
		/// controls in the page markup that have the same IDs.
		/// </summary>
		protected TopOperationBar asp_topOperationBar;
		protected Label asp_lblSubTitle;
		protected Label asp_lblBackupNameHeader;
		protected Label asp_lblBackupNameValue;
		protected Label asp_lblBackupTypeHeader;
		protected DropDownList asp_drpBackupTypeSelect;
		protected Label asp_lblBackupTypeValue;
		protected DamBackupApplicationListCtrl BackupApplicationList;
		protected HtmlGenericControl divGridview;
		protected BottomOperationBar asp_bottomOperationBar;
		#endregion

		/// <summary>
		/// Profile Property
		/// </summary>
		protected new DefaultProfile Profile
		{
			get { return (DefaultProfile)Context.Profile; }
		}

		/// <summary>
		/// ApplicationInstance
		/// </summary>
		protected new System.Web.HttpApplication ApplicationInstance
		{
			get { return Context.ApplicationInstance; }
		}

		/// <summary>
		/// ResourceManager
		/// </summary>
		protected static IL10nResourceManager resourceManager
		{
			get { return m_resourceManager; }
		}

		/// <summary>
		/// UserID
		/// </summary>
		public long UserID
		{
            // Reads the user ID stored for the current request under the key "user id", passing 0
            // as the fallback value; the privilege check in Page_Load uses this value.
            get { return HttpContextKey.GetLong(System.Web.HttpContext.Current, "user id", 0); }
		}

		#region Field
		/// <summary>
		/// backupデータ用
		/// </summary>
		private Backup BackupData
		{
			set { m_backupData = value; }
			get { return m_backupData; }
		}
		#endregion

		#region[Method]

		/// <summary>
		/// ApplicationID list for Configure type applications
		/// </summary>
		private List<string> confAppIdLIst
		{
			get
			{
				// When view state has no entry, or holds a value of another type, the getter
				// returns a new empty list that is not stored, so adding to it persists nothing;
				// callers must assign a whole list through the setter.
				List<string> list = ViewState[Constants_BackupInfoPage.VIEWSTATE_CONFAPPIDLIST] as List<string>;

				if (list == null)
				{
					list = new List<string>();
				}
				return list;
			}
			set
			{
				// View state is carried across postbacks, which is why
				// asp_drpSettingsTypeSelect_SelectedIndexChanged can read this list without
				// loading the backup again.
				ViewState[Constants_BackupInfoPage.VIEWSTATE_CONFAPPIDLIST] = value;
			}
		}

		/// <summary>
		/// ApplicationID list for Preference type applications
		/// </summary>
		private List<string> prefAppIdLIst
		{
			get
			{
				// Behaves like confAppIdLIst: a missing entry gives a new empty list that is not
				// stored.
				List<string> list = ViewState[Constants_BackupInfoPage.VIEWSTATE_PREFAPPIDLIST] as List<string>;

				if (list == null)
				{
					list = new List<string>();
				}
				return list;
			}
			set
			{
				ViewState[Constants_BackupInfoPage.VIEWSTATE_PREFAPPIDLIST] = value;
			}
		}

		#endregion
		/// <summary>
		/// エラーページを表示
		/// </summary>
		/// <param name="i_message"></param>
		/// <param name="i_isWriteSystemLog"></param>
		/// <param name="i_ex"></param>
		private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
		{
			// Shows the error through the master page only when the master implements IErrorPage;
			// otherwise nothing is displayed, but the flag below is still set.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceInString());
			IErrorPage errorPage = this.Master as IErrorPage;
			if (errorPage != null)
			{
				// A system log entry is written only when logging is requested and an exception is
				// supplied; the plugin-paused case passes false and null, so it is not logged.
				if (i_isWriteSystemLog && i_ex != null)
				{
					errorPage.AddSystemLogSystemError(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex);
				}
				errorPage.DisplayErrorPage(i_message, resourceManager.GetL10nString("BackupDetailInfo_asp_lblTitle"));
			}

			// Page_Load tests this flag to skip the privilege check and all further page setup
			// once an error has been shown.
			m_isErrorPageDisplayed = true;
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceOutString());
		}
		#region <<<< プロパティ >>>>

		/// <summary>
		/// A single resource adapter is shared by every instance of the page; the label, title and
		/// dropdown texts are all looked up through it by key.
		/// </summary>
		private static L10nAssist.ResourceManagerAdapter m_resourceManager
				= new L10nAssist.ResourceManagerAdapter(
						"Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource",
						"Cmcp.Dam.Resource");

		#endregion

		#region <<<< フィールド >>>>

		/// <summary>
		/// 複数の操作バーを管理するオブジェクト
		/// </summary>
		private OperationBarCollection m_operationBars;

		/// <summary>
		/// ページ表示エラーフラグ
		/// </summary>
		private bool m_isErrorPageDisplayed;

		/// <summary>
		/// Backup詳細情報ページのメニューパス
		/// </summary>
		private static readonly List<string> m_backupDetailMenuPath = new List<string>(new string[] {
			Constants_Common.PINFO_MENUCATEGORY,
			Constants_Common.PINFO_MENUFOLDER_DEVICEAPPLICATIONMANAGEMENT,
			Constants_Common.PINFO_MENUFOLDER_SETTINGDATAMANAGMENT,
			Constants_Common.PINFO_MENU_BACKUPMANAGEMENT });
		/// <summary>
		/// Cached once per application domain and shared by all requests; volatile and the lock
		/// below support the double-checked initialisation in BackupDetailMenuInformation.
		/// </summary>
		private static volatile MenuInformation m_backupMenuInfo = null;
		private static object m_syncPluginMenuInfo = new object();

		private Backup m_backupData;

		#endregion

		#region <<<< プロパティ >>>>
		/// <summary>
		/// メニュー情報（Backup詳細情報ページ）
		/// </summary>
		private static MenuInformation BackupDetailMenuInformation
		{
			get
			{
				if (m_backupMenuInfo == null)
				{
					lock (m_syncPluginMenuInfo)
					{
						// The second null test inside the lock stops two requests that both saw
						// null from each loading the menu information.
						if (m_backupMenuInfo == null)
						{
							PluginMenu pluginMenu = new PluginMenu();
							MenuInformation menuInformation = pluginMenu.GetMenuInformation(m_backupDetailMenuPath);
							if (menuInformation == null)
							{
								// A missing menu entry throws instead of being cached, so the
								// getter never returns null and the next request tries the lookup
								// again.
								throw new SrvcNullReferenceException();
							}

							m_backupMenuInfo = menuInformation;
						}
					}
				}

				return m_backupMenuInfo;
			}
		}
		#endregion
		#region <<<< パブリックメソッド >>>>

		/// <summary>
		/// エラーページ表示
		/// </summary>
		/// <param name="i_message">エラーメッセージ</param>
		/// <param name="i_isWriteSystemLog">システムログ出力判定</param>
		public void ChangeErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceInString());
			try
			{
				// If showing the requested error throws, the catch falls back to the generic
				// system error with logging; a failure in that second call propagates to the
				// caller.
				this.RedirectErrorPage(i_message, i_isWriteSystemLog, i_ex);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV3, SrvcTrace.ErrorString(ex));
				this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// ページ移動
		/// </summary>
		/// <param name="i_changePageID">移動先ページID</param>
		public void ChangePage(Constants_Common.ChangePageID i_changePageID)
		{
			// Nothing happens here apart from tracing; the requested page ID is not used.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceInString());
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceOutString());
		}
		#endregion

		#region <<<< 保護メソッド >>>>
		/// <summary>
		/// OnInit
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			// Starts tracing for this page type using the information XML file name; every method
			// below writes its entry and exit through SrvcTrace.
			SrvcTrace.TraceStart(typeof(DamBackupInfoPage), Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

		}

		/// <summary>
		/// Load event of a page
		/// </summary>
		/// <param name="o_sender"></param>
		/// <param name="o_e"></param>
		protected void Page_Load(object sender, EventArgs e)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceInString());
			
			try
			{
				//Check if the plugin is paused or not.
				Framework.Plugin.Bll.Plugin plugin = new Framework.Plugin.Bll.Plugin();
				Framework.Plugin.Model.PluginInformation pluginInformation = plugin.GetPluginInformation(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
				// A paused plugin shows the error page without a log entry, and the flag it sets
				// stops the privilege check and the setup below. A null pluginInformation would
				// throw here and end in the generic system error.
				if (!pluginInformation.Active)
				{
					RedirectErrorPage(PredefinedErrorMessage.PluginPaused.ErrorMessage, false, null);
				}

				// プライビレッジチェック
				if (!m_isErrorPageDisplayed && !this.Page.IsPostBack)
				{
					// The getter either returns a non-null value or throws, so this test always
					// passes; a throw is caught below and shows the system error page.
					if (BackupDetailMenuInformation != null)
					{
						AccessPrivilege accessPrivilege = new AccessPrivilege();
						Framework.Access.Model.AccessInformation.Privilege privilege = accessPrivilege.GetPrivilege(this.UserID, BackupDetailMenuInformation.PluginMenuId);
						// When the user's privilege for the backup menu ranks below the menu's
						// minimum, a no-privilege message is shown and the flag stops the setup
						// below.
						if (privilege < BackupDetailMenuInformation.MinimumPrivilege)
						{
							DamUIUtility.ShowNoPrivilegeErrorMessage(this.Page, PredefinedErrorMessage.NoPrivilegeError.ErrorMessage);
							m_isErrorPageDisplayed = true;
						}
					}
				}

				// The setup steps must run in this order: setDisplayType reads BackupData and the
				// view-state lists, and setBackupData fills both.
				if (!m_isErrorPageDisplayed)
				{
					if (!Page.IsPostBack)
					{
						initSetting();
						setBackupData();
						setDisplayType();
					}
					// Runs on postbacks as well, so the Close button and its closeEvent handler
					// are attached again on every request that has no error.
					operationBarSetting(Constants_Common.HELPID_BACKUP_DETAIL);
				}
			}
			catch (SrvcDataBaseException dbEx)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV3, SrvcTrace.SrvcErrorString(dbEx));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, dbEx);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV3, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// 画面表示初期化
		/// </summary>
		private void initSetting()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceInString());
			//サブタイトル
			asp_lblSubTitle.Text = resourceManager.GetL10nString("BackupDetailInfo_asp_lblBackupInfoTitle");
			//バックアップ情報
			asp_lblBackupNameHeader.Text = resourceManager.GetL10nString("BackupDetailInfo_asp_lblBackupFileNameTitle");
			asp_lblBackupTypeHeader.Text = resourceManager.GetL10nString("BackupDetailInfo_asp_lblBackupDataTypeTitle");

			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// 操作バー初期化
		/// </summary>
		private void operationBarSetting(string i_helpId)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceInString());
			asp_topOperationBar.Title = resourceManager.GetL10nString("BackupDetailInfo_asp_lblTitle");
			// Grouping both bars lets the single AddButton call and the help ID apply to the top
			// and the bottom bar alike.
			OperationBarCollection operationBars = new OperationBarCollection();
			operationBars.Add(asp_topOperationBar);
			operationBars.Add(asp_bottomOperationBar);
			operationBars.AddButton(PredefinedButtonName.Close, closeEvent, Constants_Common.closeSetting);
			operationBars.HelpId = i_helpId;
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// BackupInfomationクラスのデータを取得して画面上に設定する。
		/// </summary>
		private void setBackupData()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceInString());
			try
			{
				// The name of the key parameter is QUERY_BACKUP_ID followed by QUERY_KEY; its
				// value and the encrypted ID are passed together to
				// DamUIUtility.GetUrlString_Decript.
				StringBuilder paramKeyString = new StringBuilder();
				paramKeyString.Append(Constants_Common.QUERY_BACKUP_ID);
				paramKeyString.Append(Constants_Common.QUERY_KEY);
				//Backup ID 取得
				string backupId = Request.QueryString[Constants_Common.QUERY_BACKUP_ID];
				string key = Request.QueryString[paramKeyString.ToString()];
				string backupIdString = DamUIUtility.GetUrlString_Decript(this.Page, backupId, key);
				bool errorFlg = true;
				//形式チェック
				if (DamUIUtility.CheckDetailId(backupIdString, Constants_Common.REGEX_BACKUP_ID))
				{
					SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV10, ">>>>>>>>>> BackupID : {0}", backupIdString);
					//backupデータ取得
					DamUiLibrary.Data.UILogic.BackupLogic logic = new DamUiLibrary.Data.UILogic.BackupLogic();
					BackupData = logic.GetBackup(long.Parse(backupIdString));
					// A backup counts as valid only when it exists and both its ID and its Type
					// are positive; otherwise errorFlg stays true.
					if (BackupData != null && BackupData.BackupID > 0 && BackupData.Type > 0)
					{
						divGridview.Visible = true;
						// The backup name is HTML-encoded before being placed in the label's text.
						asp_lblBackupNameValue.Text = DamUIUtility.HtmlEncode(BackupData.BackupName);
						FileAccessResult result = logic.GetBackupDetail(BackupData);
						// Configure型アプリID収集（インストールされていないアプリ対応版）
						List<string> confAppIdLIst = new List<string>();
						if (result.ConfigAppIdList != null && result.ConfigAppIdList.Count > 0)
						{
							confAppIdLIst.AddRange(result.ConfigAppIdList);
						}
						List<string> vComMgrConfAppIdList = logic.GetLEABackupAppList(BackupData);

						if (vComMgrConfAppIdList.Count > 0)
						{
							foreach (string appId in vComMgrConfAppIdList)
							{
								if (!confAppIdLIst.Contains(appId))
								{
									confAppIdLIst.Add(appId);
								}
							}
						}
						// Only the merged list is written to view state through the property
						// setter; the local list alone would be lost at the end of the request.
						this.confAppIdLIst = confAppIdLIst;

						// Preference型アプリ
						if (result.PrefAppIdList != null && result.PrefAppIdList.Count > 0)
						{
							// The Preference list is stored only when it is non-empty; otherwise
							// the getter later returns an empty list.
							this.prefAppIdLIst = result.PrefAppIdList;
						}
						errorFlg = false;
					}
				}
				// A single flag covers both cases: an ID that fails the format check, and an ID
				// that loads no valid backup.
				if (errorFlg)
				{
					DamUIUtility.ShowDetailIdErrorMessage(this.Page);
				}
			}
			catch (SrvcDataBaseException dbEx)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV3, SrvcTrace.SrvcErrorString(dbEx));
				this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, dbEx);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV3, SrvcTrace.ErrorString(ex));
				this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceOutString());
			}
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// BackupDataで保持されているバックアップ種別により表示を設定する。
		/// </summary>
		private void setDisplayType()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceInString());
			bool configurationFlg = false;
			bool preferenceFlg = false;
			// Both application lists on the control start empty, so only the list chosen below is
			// shown.
			DamUiLibrary.Data.UILogic.BackupLogic logic = new DamUiLibrary.Data.UILogic.BackupLogic();

			if (BackupData != null)
			{
				BackupApplicationList.ConfAppIDList = new List<string>();
				BackupApplicationList.PrefAppIDList = new List<string>();

				List<Constants_BackupApplicationListCtrl.dt_AppColumn> AppColumnList = new List<Constants_BackupApplicationListCtrl.dt_AppColumn>();
				AppColumnList.Add(Constants_BackupApplicationListCtrl.dt_AppColumn.Icon);
				AppColumnList.Add(Constants_BackupApplicationListCtrl.dt_AppColumn.Name);
				AppColumnList.Add(Constants_BackupApplicationListCtrl.dt_AppColumn.Version);
				BackupApplicationList.VisibleColumnList = AppColumnList;
				// The visible columns are set to Icon, Name and Version, and the display type to
				// confOnly, whatever the backup type is.
				BackupApplicationList.PageDispType = BackupAppListDisplayType.confOnly;

				//種別を参照し、文字列を設定
				if ((BackupData.Type & Definition.BackupType.Configuration) > 0 ||
								(BackupData.Type & (Definition.BackupType.Configuration | Definition.BackupType.Preference)) == (Definition.BackupType.Configuration | Definition.BackupType.Preference))
				{
					configurationFlg = true;
				}
				if ((BackupData.Type & Definition.BackupType.Preference) > 0)
				{
					preferenceFlg = true;
				}
				// When both types are present, a dropdown with Configuration first replaces the
				// label, and the Configuration list is shown at first because it matches the first
				// item.
				if (configurationFlg && preferenceFlg)
				{
					//配信種別(コンフィグなし時)
					asp_drpBackupTypeSelect.Visible = true;

					//プルダウンの値を操作前に削除
					asp_drpBackupTypeSelect.Items.Clear();

					//設定値をプルダウン用に(再)設定
					asp_drpBackupTypeSelect.Items.Add(new ListItem(resourceManager.GetL10nString("BackupDetailInfo_asp_drpConfiguration"), Definition.BackupType.Configuration.ToString()));
					// The item values are the enum names produced by ToString; the change handler
					// compares SelectedValue against the same strings.
					asp_drpBackupTypeSelect.Items.Add(new ListItem(resourceManager.GetL10nString("BackupDetailInfo_asp_drpPreference"), Definition.BackupType.Preference.ToString()));
					BackupApplicationList.ConfAppIDList = this.confAppIdLIst;
				}
				else
				{
					//表示
					asp_lblBackupTypeValue.Visible = true;

					// With only one type bit set, the label shows that type and only its list is
					// filled. If neither bit is set, the label is made visible without new text
					// and both lists stay empty.
					if (configurationFlg)
					{
						asp_lblBackupTypeValue.Text = resourceManager.GetL10nString("BackupDetailInfo_asp_drpConfiguration");
						BackupApplicationList.ConfAppIDList = this.confAppIdLIst;
					}
					else if (preferenceFlg)
					{
						asp_lblBackupTypeValue.Text = resourceManager.GetL10nString("BackupDetailInfo_asp_drpPreference");
						BackupApplicationList.PrefAppIDList = this.prefAppIdLIst;
					}
				}
			}
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// 配信種別コンボボックスの値が変更時のイベント
		/// </summary>
		protected void asp_drpSettingsTypeSelect_SelectedIndexChanged(object sender, EventArgs e)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceInString());
			try
			{
				// Both lists are cleared first so that only the selected type's applications
				// remain. They are then refilled from view state, because BackupData is not loaded
				// on a postback.
				BackupApplicationList.ConfAppIDList = new List<string>();
				BackupApplicationList.PrefAppIDList = new List<string>();

				// If the sender is not a DropDownList, or its value matches neither type name,
				// both lists stay empty.
				DropDownList selectList = sender as DropDownList;
				if (selectList != null)
				{
					// CompareTo returning 0 means the selected value equals the Configuration
					// name; the Preference branch below works the same way.
					if (selectList.SelectedValue.CompareTo(Definition.BackupType.Configuration.ToString()) == 0)
					{
						BackupApplicationList.ConfAppIDList = this.confAppIdLIst;
					}
					else if (selectList.SelectedValue.CompareTo(Definition.BackupType.Preference.ToString()) == 0)
					{
						BackupApplicationList.PrefAppIDList = this.prefAppIdLIst;
					}
				}
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV3, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceOutString());
			}
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// Close button event
		/// </summary>
		protected void closeEvent(Object i_sender, EventArgs i_evet)
		{
			// The Close button's handler does nothing except write its entry and exit traces.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceInString());
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LV7, SrvcTrace.TraceOutString());
		}
		#endregion
	}
}
