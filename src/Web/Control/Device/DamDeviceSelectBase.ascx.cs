/*
 * Renders a device-selection panel: a view drop-down, a device-group tree area, an error summary
 * and a contents area. The currently shown item is kept in view state as ItemID, along with the
 * selected view value and the last group picked in the tree. Page_Load sets the label text once,
 * shows or hides the tree for the current ItemID, and hands callbacks and values to the Tree and
 * Contents child controls. Pre_Render then rebuilds the drop-down on every request, after postback
 * events have run, and reselects the stored view value. Both child controls call back into this
 * class through delegates to change the item, reload the list or show error messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Selnevel.ManagementConsole.Plugin.Common.ServiceDBAccessor.Bll;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData;
using Selnevel.ManagementConsole.Plugin.Common.SrvcUtil;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;


using System.Web;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.L10nAssist;
using System.Web.Profile;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device
{
	/// <summary>
	/// デバイス装置選択UserControl画面.
	/// </summary>
	public class DamDeviceSelectBase: System.Web.UI.UserControl
	{
		#region コントロール

		protected Label asp_lblViewSelect;
		protected DropDownList asp_drpViewSelect;
		protected Panel asp_pnlViewSelect;
		protected Repeater asp_lptValDevSummary;
		protected Panel asp_pnlValDev;
		/// <summary>
		/// Tree and Contents are the child controls this class coordinates: Tree reports group
		/// picks and clicks through the delegates set in setEvent, and Contents receives ItemID,
		/// CmcID, the privilege flag and its callbacks from setValue and the view-change handler.
		/// </summary>
		protected DamDeviceSelectListTree Tree;
		protected Panel asp_pnlTreeSpace;
		protected DamDeviceSelectContents Contents;

		#endregion

		#region ステータス

		/// <summary>
		/// Defaults to true, so the privilege flag passed on to Contents and Tree is on unless a
		/// caller turns it off before Page_Load runs setValue.
		/// </summary>
		private bool m_enabledPrivilege = true;

		#endregion

		#region fileds
		
		/// <summary>
		/// Static, so every instance of this control shares one resource adapter, reached through
		/// the resourceManager property.
		/// </summary>
		private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

		#endregion

		#region protected property

		/// <summary>
		/// プロファイル
		/// </summary>
		protected new DefaultProfile Profile
		{ 
			get
			{
			  // The cast assumes the configured profile type is DefaultProfile; any other profile
			  // type makes this getter throw.
			  return (DefaultProfile) Context.Profile;
			}
		}

		/// <summary>
		/// ASP.NET アプリケーションインスタンス
		/// </summary>
		protected new HttpApplication ApplicationInstance
		{ 
			get
			{
			  return Context.ApplicationInstance;
			}
		}

		/// <summary>
		/// リソースマネージャ
		/// </summary>
		private IL10nResourceManager resourceManager
		{
			get { return DamDeviceSelectBase.m_resourceManager; }
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// 選択したノードのｉｄ
		/// </summary>
		public int ItemID
		{
			get
			{
				// -1 means nothing is selected: it is returned when the view state entry is
				// missing or does not hold an int.
				int tmpResult = -1;
				if (this.ViewState[Constants_DeviceListCommon.ItemID] != null && this.ViewState[Constants_DeviceListCommon.ItemID] is int)
				{
					tmpResult = (int)this.ViewState[Constants_DeviceListCommon.ItemID];
				}
				return tmpResult;
			}
			set
			{
				this.ViewState[Constants_DeviceListCommon.ItemID] = value;
			}
		}

		/// <summary>
		/// 選択したビュー
		/// </summary>
		private long SelectIdx_SelectView
		{
			// The unboxing cast throws when no value has been stored yet; createSelectViewDropList
			// relies on its catch block to fall back to the first drop-down entry in that case.
			get { return (long)this.ViewState[Constants_DeviceListBase.VS_SelectViewIndex]; }
			set { this.ViewState[Constants_DeviceListBase.VS_SelectViewIndex] = value; }
		}

		/// <summary>
		/// 選択したグループＩＤ
		/// </summary>
		private int SelectGroupID
		{
			// Only SelectedItem stores this value, so it is missing until the tree has reported a
			// group; the view-change handler catches the resulting exception and falls back to the
			// view key.
			get { return (int)this.ViewState[Constants_DeviceListBase.VS_SelectGroup]; }
			set { this.ViewState[Constants_DeviceListBase.VS_SelectGroup] = value; }
		}

		/// <summary>
		/// ユーザID
		/// </summary>
		public long UserID
		{
			get
			{
				// Reads the id from the current HttpContext and returns 0 when it has not been
				// stored there.
				return HttpContextKey.GetLong(HttpContext.Current, "user id", 0L);
			}
		}

		/// <summary>
		/// 権限関連の外部制御を有効にするか
		/// </summary>
		/// <remarks>
		/// falseの場合、本クラスを呼び出しているクラスによって、
		/// 本クラスが持っているトップメニューが表示制御されることを許可しない
		/// </remarks>
		public bool EnabledPrivilege
		{
			get
			{
				return m_enabledPrivilege;
			}
			set
			{
				m_enabledPrivilege = value;
			}
		}
		#endregion

		#region OnInit

		/// <summary>
		/// initializeイベント.
		/// </summary>
		/// <param name="e">イベント引数</param>
		protected override void OnInit(EventArgs e)
		{
			SrvcTrace.TraceStart(typeof(DamDeviceSelectBase), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
			// Must run before base.OnInit so that Pre_Render is attached for this request.
			InitializeComponent();
			base.OnInit(e);
		}

		#endregion

		#region initialize component

		/// <summary>
		/// コンポーネント初期化
		/// </summary>
		/// <remarks>
		/// Pre_Renderイベントハンドラを追加
		/// </remarks>
		private void InitializeComponent()
		{
			//
			// 本ページ用のPage_Renderイベントの登録
			//
			this.PreRender += new System.EventHandler(this.Pre_Render);
			
			
		}

		#endregion

		#region PreRender

		/// <summary>
		/// Runs after postback event handlers, so the drop-down is rebuilt from the ItemID and view
		/// value those handlers have just stored.
		/// </summary>
		private void Pre_Render(object sender, System.EventArgs e)
		{
		  SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
		  try
		  {
			createSelectViewDropList();
		  }
		  catch (System.Threading.ThreadAbortException)
		  {
			// Response redirects raise this exception. It is only traced here, not sent to the
			// error page, and the runtime raises it again when the catch block ends.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, @"Type=ThreadAbortException");
		  }
		  catch (Exception exception)
		  {
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L0, @"Type={0} {1}", exception.GetType(), SrvcTrace.ErrorString(exception));
            // Any other failure is traced at level L0 and handed to the hosting page, which shows
            // the system error message.
            redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, exception);
		  }
		  finally
		  {
			SrvcTrace.WriteLine( SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
		  }
		}
		
		#endregion

		#region Page_load

		/// <summary>
		/// PageLoad.
		/// </summary>
		/// <param name="sender">イベント発生箇所</param>
		/// <param name="e">イベント引数</param>
		protected void Page_Load(object sender, EventArgs e)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
			try
			{
			// postback
			if (this.ViewState[Constants_DeviceListCommon.IsPostBack] == null)
			{
			   // The view state flag makes the label text load only on the first request; on later
			   // postbacks the label keeps that text from view state.
			   setResource();
			 this.ViewState[Constants_DeviceListCommon.IsPostBack] = true;
			}
			// The tree area is toggled from the ItemID stored in view state before the child
			// controls are wired and given their values.
			changeTreeArea();
			setEvent();
			setValue();
			}
			catch (System.Threading.ThreadAbortException)
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, @"Type=ThreadAbortException");
			}
			catch (Exception exception)
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L0, @"Type={0} {1}", exception.GetType(), SrvcTrace.ErrorString(exception));
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, exception);
			}
			finally
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region リソース設定

		/// <summary>
		/// リソース取得
		/// </summary>
		private void setResource()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
			try
			{
			asp_lblViewSelect.Text = resourceManager.GetL10nString("base_asp_lblViewSelect");
			}
			catch (Exception exception)
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L0, @"Type={0} {1}", exception.GetType(), SrvcTrace.ErrorString(exception));
			throw;
			}
			finally
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region ビュー設定関連

		/// <summary>
		///  選択ビュードロップダウン作成
		/// </summary>
		private void createSelectViewDropList()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
			try
			{
				// 選択ビュードロップダウン作成
				asp_drpViewSelect.Items.Clear();
				// The first three entries are fixed and their order matters: setDefaultSelectView
				// and changeSelectDropDown select them by index 0, 1 and 2.
				asp_drpViewSelect.Items.Add(new ListItem(resourceManager.GetL10nString("base_ViewSelect_All"), Constants_DeviceListBase.AllDevice.ToString()));							// 全デバイス
				asp_drpViewSelect.Items.Add(new ListItem(resourceManager.GetL10nString("base_ViewSelect_UnRegist"), Constants_DeviceListBase.UnRegistDeviceGroup.ToString()));	// 未所属装置
				asp_drpViewSelect.Items.Add(new ListItem(resourceManager.GetL10nString("base_ViewSelect_DevGrp"), Constants_DeviceListBase.Key_DevGrpView.ToString()));			// 装置グループ

				// Selects an entry from ItemID before the CmcID entries are added; the loop
				// further down can replace this choice with the stored view value.
				setDefaultSelectView();

				// iWEMC分のセットの作成

				// 一覧作成
				ServiceDBAccessor tmpSrvcDbAccessor = new ServiceDBAccessor();
				// Per-CmcID entries come from the discovered services, and the logged-on service
				// is fetched separately so that it can be merged in.
				IList<DistributedServiceData> tmpAllChildServiceList = tmpSrvcDbAccessor.GetDeviceDiscoveredServices();

				// ログオン中のデバイスも一覧作成に加える。
				DistributedServiceData tmpOwnService = tmpSrvcDbAccessor.GetService(SrvcUtil.GetOwnIwemcId());
				string tmpAliasName = tmpOwnService.AliasName;

				//// CMCPの単独時のために、子CMCPサービス情報がなくてもログオン先iWEMCで表示する
				if (tmpAllChildServiceList.Count > 0 && (tmpAllChildServiceList.Count != 1 || tmpAllChildServiceList[0].CmcID != tmpOwnService.CmcID))
				{
					// CmcID entries are added only when the discovered list is non-empty and is
					// not just the logged-on service by itself. For example, [own] adds nothing,
					// while [A, own] adds A and own.
					bool isCheckExists = false;
					ArrayList tmpList = new ArrayList();
					for (int count = 0; count < tmpAllChildServiceList.Count; count++)
					{
						//子リストに今繋いでいるiWEMCが入っていた時、ログオン先のiWEMCを省いて今いるiWEMCを挿入する。
						if (tmpAllChildServiceList[count].CmcID == tmpOwnService.CmcID) 
						{
							// When the logged-on service is already in the list, its entry takes
							// the alias from the logged-on service's own record, and no second
							// entry is added for it.
							tmpAllChildServiceList[count].AliasName = tmpAliasName;
							isCheckExists = true;
						}
						tmpList.Add(new CmcItem(tmpAllChildServiceList[count].CmcID, tmpAllChildServiceList[count].AliasName));

					}
					//子リストに今繋いでいるiWEMCが入っていなかった時、それをプラスして挿入する。
					if (!isCheckExists)
					{
						tmpOwnService.AliasName = tmpAliasName;
						tmpList.Add(new CmcItem( tmpOwnService.CmcID , tmpOwnService.AliasName));
					}
					// Sorts by alias and then by CmcID (see CmcItem.CompareTo), so the drop-down
					// order does not depend on the order the services were returned in.
					tmpList.Sort();

					foreach (object tmpItem in tmpList)
					{
						CmcItem tmpCmcItem = (CmcItem)tmpItem;
						// Each entry's value is the CmcID, which the view-change handler treats as
						// "not one of the three fixed keys".
						ListItem tmpListItem = new ListItem(String.Format(resourceManager.GetL10nString("base_ViewSelect_iWEMC"), tmpCmcItem.AliasName), tmpCmcItem.CmcID.ToString());
						asp_drpViewSelect.Items.Add(tmpListItem);
					}
				}

				try
				{
					// 選択アイテム変更
					for (int tmpListItemCount = 0; tmpListItemCount < asp_drpViewSelect.Items.Count; tmpListItemCount++)
					{
						// Selects whichever entry's value equals the stored view value and clears
						// the rest. If no value is stored yet, or a value cannot be parsed as a
						// number, the catch selects the first entry instead.
						if (long.Parse(asp_drpViewSelect.Items[tmpListItemCount].Value) == this.SelectIdx_SelectView)
						{
							asp_drpViewSelect.Items[tmpListItemCount].Selected = true;
						}
						else
						{
							asp_drpViewSelect.Items[tmpListItemCount].Selected = false;
						}
					}
				}
				catch
				{
					asp_drpViewSelect.SelectedIndex = 0;
				}
			}
			catch (Exception exception)
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L0, @"Type={0} {1}", exception.GetType(), SrvcTrace.ErrorString(exception));
			throw;
			}
			finally
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region  set event

		/// <summary>
		/// iWEMCをソートするための構造体
		/// </summary>
		private class CmcItem  : IComparable
		{
			public long CmcID;
			public string AliasName;

			public CmcItem(long i_cmcID, string i_aliasName)
			{
				this.CmcID = i_cmcID;
				this.AliasName = i_aliasName;
			}

			/// <summary>
			/// Compares by alias first and uses CmcID only to break ties. For example, ("B", 5)
			/// against ("B", 3) gives 1, and ("A", 9) against ("B", 1) gives a negative number.
			/// </summary>
			public int CompareTo(Object o)
			{
				CmcItem tmpCmcItem = (CmcItem)o;
				int tmpResult = this.AliasName.CompareTo(tmpCmcItem.AliasName);
				if (tmpResult == 0)
				{
					if (CmcID > tmpCmcItem.CmcID) { tmpResult = 1; }
					else if (CmcID < tmpCmcItem.CmcID) { tmpResult = -1; }
					else { tmpResult = 0; }
				}
				return tmpResult;
			}

		}

		/// <summary>
		/// イベント設定
		/// </summary>
		private void setEvent()
		{
			// TreeSelectEvent is replaced outright while TreeClickEvent is added to. Both run on
			// every Page_Load against that request's control instances, so tree picks reach
			// SelectedItem and tree clicks reach ClickedItem.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
			try
			{
			// ツリー項目選択
			Tree.TreeSelectEvent = new TreeItemSelect(this.SelectedItem);
			// ツリークリック
			Tree.TreeClickEvent += new System.EventHandler(this.ClickedItem);
			}
			catch (Exception exception)
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L0, @"Type={0} {1}", exception.GetType(), SrvcTrace.ErrorString(exception));
			throw;
			}
			finally
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region  set value

		/// <summary>
		/// Valueを設定する
		/// </summary>
		private void setValue()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
			try
			{
			// コンテンツのIDを設定
			Contents.ItemID = this.ItemID;

			// コンテンツのエラー表示を設定
			Contents.DispErrorMessage = new DispErrorMessage(this.DispErrorMessage);

			// 選択idの再設定
			Contents.ChangeCurrentEvent = new ChangeCurrentItem(this.currentItemChangeEvent);

			// The privilege flag is copied into both child controls on every load, so a change
			// made by the caller before Page_Load takes effect on that same request.
			Contents.EnabledPrivilege = this.EnabledPrivilege;

			this.Tree.EnabledPrivilege = this.EnabledPrivilege;
			}
			catch (Exception exception)
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L0, @"Type={0} {1}", exception.GetType(), SrvcTrace.ErrorString(exception));
			throw;
			}
			finally
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region Default SelectView

		/// <summary>
		/// SelectViewをデフォルトにする。
		/// </summary>
		private void setDefaultSelectView()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
			try
			{
				// Maps ItemID to one of the fixed entries, and any other value, including -1 or a
				// group id, selects the first entry (all devices).
				switch (this.ItemID)
				{
					case Constants_DeviceListBase.AllDevice:
						asp_drpViewSelect.SelectedIndex = 0;
						break;
					case Constants_DeviceListBase.UnRegistDeviceGroup:
						asp_drpViewSelect.SelectedIndex = 1;
						break;
					case Constants_DeviceListBase.Key_DevGrpView:
						asp_drpViewSelect.SelectedIndex = 2;
						break;
					default:
						asp_drpViewSelect.SelectedIndex = 0;
						break;
				}
			}
			catch (Exception exception)
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L0, @"Type={0} {1}", exception.GetType(), SrvcTrace.ErrorString(exception));
			throw;
			}
			finally
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region ツリーの見せる見せないを切り替える

		/// <summary>
		/// ツリーの見せる見せないを切り替える
		/// </summary>
		private void changeTreeArea()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
			try
			{
				// The tree is hidden for the all-devices, unregistered and per-CmcID views, and
				// shown for every other ItemID, including -1 and group ids.
				if (this.ItemID == Constants_DeviceListBase.AllDevice || this.ItemID == Constants_DeviceListBase.UnRegistDeviceGroup || this.ItemID == Constants_DeviceListBase.CmcDevGrpView)
				{
					asp_pnlTreeSpace.Visible = false;
				}
				else
				{
					asp_pnlTreeSpace.Visible = true;
				}
			}
			catch (Exception exception)
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L0, @"Type={0} {1}", exception.GetType(), SrvcTrace.ErrorString(exception));
			throw;
			}
			finally
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region 選択ビュードロップダウン選択変更イベント

		/// <summary>
		/// 選択ビュー変更
		/// </summary>
		/// <param name="sender">イベント発生箇所</param>
		/// <param name="e">イベント引数</param>
		protected void asp_drpViewSelect_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
			try
			{
				// The selected value decides the new ItemID: the two list views use their own key,
				// the device-group entry uses the last tree group, and any other value is taken as
				// a CmcID.
				if (long.Parse(asp_drpViewSelect.SelectedItem.Value) == Constants_DeviceListBase.AllDevice || long.Parse(asp_drpViewSelect.SelectedItem.Value) == Constants_DeviceListBase.UnRegistDeviceGroup)
				{
					// デバイス一覧（全デバイス、未所属装置）
					Contents.ItemID = int.Parse(asp_drpViewSelect.SelectedItem.Value);
					this.ItemID = int.Parse(asp_drpViewSelect.SelectedItem.Value);
				}
				else
				{
					if (long.Parse(asp_drpViewSelect.SelectedItem.Value) == Constants_DeviceListBase.Key_DevGrpView)
					{
						// 装置グループ
						try
						{
							// 装置ツリーの選択されたグループの場合
							Contents.ItemID = this.SelectGroupID;
							// Reopens the group last picked in the tree. When none has been
							// stored, the catch below uses the device-group key itself.
							this.ItemID = this.SelectGroupID;
						}
						catch
						{
							// THis.SelectGroupIDはデザインビューから、ViewStateにセットされないため、キャッチ。
							Contents.ItemID = int.Parse(asp_drpViewSelect.SelectedItem.Value);
							this.ItemID = int.Parse(asp_drpViewSelect.SelectedItem.Value);
						}
					}
					else
					{
						// デバイスグループ
						Contents.ItemID = Constants_DeviceListBase.CmcDevGrpView;
						// For a CmcID entry, ItemID becomes the per-CmcID view key and the CmcID
						// itself goes to Contents only; ReloadList later reads it back from the
						// drop-down.
						Contents.CmcID = long.Parse(asp_drpViewSelect.SelectedItem.Value);
						this.ItemID = Constants_DeviceListBase.CmcDevGrpView;
					}
				}

				// Stores the raw drop-down value so that Pre_Render reselects the same entry after
				// it rebuilds the list.
				this.SelectIdx_SelectView = long.Parse(asp_drpViewSelect.SelectedItem.Value);

				changeTreeArea();

				// Runs only after ItemID, the view value and the tree area have been updated, so
				// Contents reloads for the new view.
				Contents.ClickedItem();
            }
			catch (System.Threading.ThreadAbortException)
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, @"Type=ThreadAbortException");
			}
			 catch (Exception exception)
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L0, @"Type={0} {1}", exception.GetType(), SrvcTrace.ErrorString(exception));
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, exception);
			}
			finally
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region 項目を選択したときのイベント
		/// <summary>
		/// 項目選択
		/// </summary>
		/// <param name="i_id"></param>
		public void SelectedItem(int i_id)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
			try
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L9, "Parameter->i_id:{0}", i_id);

				// ツリー側からの場合はグループIDを受け取る。
				this.SelectGroupID = i_id;

				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L9, "Selected ItemID:{0}", i_id);
				// Both this control and Contents are set to the picked group id, and the id is
				// also stored as SelectGroupID for a later return to the device-group view.
				Contents.ItemID = i_id;
				this.ItemID = i_id;
			}
			catch (Exception exception)
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L0, @"Type={0} {1}", exception.GetType(), SrvcTrace.ErrorString(exception));
			throw;
			}
			finally
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region ドロップダウンを変更する

		/// <summary>
		/// ドロップダウンを変更する
		/// </summary>
		/// <param name="i_id">ID</param>
		private void changeSelectDropDown(int i_id)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
			try
			{
				if (i_id == Constants_DeviceListBase.AllDevice)
				{
					//全機器
					asp_drpViewSelect.SelectedIndex = 0;
				}
				else if (i_id == Constants_DeviceListBase.UnRegistDeviceGroup)
				{
					//未所属装置
					asp_drpViewSelect.SelectedIndex = 1;
				}
				else if (i_id == Constants_DeviceListBase.Key_DevGrpView)
				{
					//装置グループ
					asp_drpViewSelect.SelectedIndex = 2;
				}
				else
				{
					// Any id that is not one of the three fixed keys, such as a group id, selects
					// the device-group entry (index 2), unlike setDefaultSelectView, which falls
					// back to index 0.
					asp_drpViewSelect.SelectedIndex = 2;
				}
			}
			catch (Exception exception)
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L0, @"Type={0} {1}", exception.GetType(), SrvcTrace.ErrorString(exception));
			throw;
			}
			finally
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region　本クラス内でクリックしたときのイベント

		/// <summary>
		/// コンテンツを再読み込みする
		/// </summary>
		/// <param name="sender">イベント発生箇所</param>
		/// <param name="e">イベント引数</param>
		public void ClickedItem(object sender, System.EventArgs e)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
			try
			{
			// Called from the tree's click event and only asks Contents to reload; ItemID is left
			// as it is.
			Contents.ClickedItem();
			}
			catch (Exception exception)
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L0, @"Type={0} {1}", exception.GetType(), SrvcTrace.ErrorString(exception));
			throw;
			}
			finally
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region current item チェンジイベント

		/// <summary>
		/// CurrentItemChangeEvent
		/// </summary>
		/// <param name="id"></param>
		private void currentItemChangeEvent(int id)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
			try
			{
				if (id == Constants_DeviceListBase.AllDevice)
				{
					// 全機器
					this.ItemID = id;
					// Moves the drop-down to the all-devices entry and stores its value as the
					// view value so that Pre_Render keeps that selection; the tree area is then
					// hidden.
					changeSelectDropDown(id);
					this.SelectIdx_SelectView = long.Parse(asp_drpViewSelect.SelectedItem.Value);
					changeTreeArea();
				}
				else if (id == Constants_DeviceListBase.Key_DevGrpView)
				{
					// 装置グループ
					this.ItemID = id;
					// For the device-group key, ItemID is set and the tree is rebuilt with a null
					// argument; the drop-down and stored view value are not changed here. Ids
					// other than these two keys are ignored.
					Tree.ReloadTree(null);
				}
			}
			catch (Exception exception)
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L0, @"Type={0} {1}", exception.GetType(), SrvcTrace.ErrorString(exception));
			throw;
			}
			finally
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region コンテンツ側から要求されるメソッド

		/// <summary>
		/// ツリーを再作成（読み込し)する
		/// </summary>
		public void ReloadList()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
			try
			{
				// 装置ツリー更新
				if (this.ItemID >= 0)
				{
					// The tree is reloaded only for non-negative ItemIDs, so -1 (nothing selected)
					// skips it.
					Tree.ReloadTree(ItemID);
				}

				// 装置未所属アンマッチ(全機器のコンテンツのケース)
				if (this.ItemID == Constants_DeviceListBase.CmcDevGrpView)
				{
					// In the per-CmcID view, the CmcID is read back from the drop-down's selected
					// value rather than from Contents.
					long tmpCmcID = long.Parse(asp_drpViewSelect.SelectedItem.Value);

					FilterInfo tmpFilterInfo = new FilterInfo();
					DataAccess.BLL.Device tmpDevice = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Device();

					List<DeviceInfo> tmpDevList = null;
					tmpDevice.GetDeviceInfo(tmpCmcID, this.UserID, tmpFilterInfo, out tmpDevList);
					// When the selected CmcID has no devices for this user, ItemID, Contents and
					// the stored view value all switch to all devices, so the next render selects
					// that entry.
					if (tmpDevList.Count == 0)
					{
						// 全機器を一回選択なおす
						Contents.ItemID = Constants_DeviceListBase.AllDevice;
						this.ItemID = Constants_DeviceListBase.AllDevice;
						this.SelectIdx_SelectView = Constants_DeviceListBase.AllDevice;
					}
				}

				// ボディー更新
				Contents.Reload();
			}
			catch (Exception exception)
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L0, @"Type={0} {1}", exception.GetType(), SrvcTrace.ErrorString(exception));
			throw;
			}
			finally
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// エラーメッセージのセット
		/// </summary>
		/// <param name="i_errMessageList">エラーメッセージ</param>
		public void DispErrorMessage(List<string> i_errMessageList)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
			try
			{
				// A null list leaves the panel as it is; an empty list binds an empty table but
				// still makes the panel visible.
				if (i_errMessageList != null)
				{
					// テーブルの作成
					DataTable tmpDt = new DataTable();
					tmpDt.Columns.Add(new DataColumn(Constants_DeviceListBase.TblColumn_Summary, typeof(String)));
					foreach (string tmpErrMessage in i_errMessageList)
					{
						// Null messages are skipped, so a list holding only nulls shows the panel
						// with no rows.
						if (tmpErrMessage != null)
						{
							DataRow tmpNewRow = tmpDt.NewRow();
							tmpNewRow[Constants_DeviceListBase.TblColumn_Summary] = tmpErrMessage;
							tmpDt.Rows.Add(tmpNewRow);
						}
					}

					asp_lptValDevSummary.DataSource = tmpDt;
					asp_lptValDevSummary.DataBind();

					asp_pnlValDev.Visible = true;
				}
			}
			catch (Exception exception)
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L0, @"Type={0} {1}", exception.GetType(), SrvcTrace.ErrorString(exception));
			throw;
			}
			finally
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// エラーメッセージの見せる、見せないを切り替える
		/// </summary>
		/// <param name="i_bool">Trueなら表示する・Falseなら表示しない</param>
		public void VisibleErrorPanel(bool i_bool)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
			try
			{
			// Only sets the panel's visibility; the rows bound by DispErrorMessage stay as they
			// are.
			asp_pnlValDev.Visible = i_bool;
			}
			catch (Exception exception)
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L0, @"Type={0} {1}", exception.GetType(), SrvcTrace.ErrorString(exception));
			throw;
			}
			finally
			{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
			}
		}
		
		#endregion
		#region Redioect

		/// <summary>
		/// エラー画面へ移行します。
		/// </summary>
		/// <param name="i_message">表示するメッセージ</param>
		/// <param name="i_isWriteSystemLog">システムログを書き込むか</param>
		/// <param name="i_ex">例外</param>
		private void redirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
		{
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
            // The error page is shown only when the hosting page implements IPageChange; otherwise
            // the failure is only traced.
            if (this.Page is IPageChange)
			    ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
		}

		#endregion

	}
}
