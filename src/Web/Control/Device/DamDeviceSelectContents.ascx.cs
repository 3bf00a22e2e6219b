/*
 * Shows a paged, sortable list of devices with checkboxes for the item held in ItemID (a device
 * group, the group root, all devices, unregistered devices, or a distributed service chosen by
 * CmcID), and runs toolbar actions on the checked devices. Page_Load rebuilds the paging
 * navigators and toolbar on every request and clears a ViewState reload flag. OnPreRender then
 * builds the grid unless Reload already did so in this request. Checked device IDs are kept as
 * strings in a session list: saveCheckData merges the visible rows into it before paging, sorting
 * or any action, and setCheckData applies it back after binding. Sort state is kept in session;
 * ItemID and CmcID are kept in ViewState.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.GroupManagement.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.Utility;
using Selnevel.ManagementConsole.L10nAssist;

using Selnevel.ManagementConsole.Framework.DeviceGroupManagement.Bll;

using Selnevel.ManagementConsole.Plugin.Common.ServiceDBAccessor.Bll;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.ToolBar;
using System.Threading;
using Selnevel.ManagementConsole.Framework.UserManagement.Bll;
using Selnevel.ManagementConsole.Framework.UserManagement.Model;
using Text = System.Text;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using BllDevice = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Device;
using Info = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;
using DeviceGroup = Selnevel.ManagementConsole.Framework.DeviceGroupManagement.Bll.DeviceGroup;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device
{
    /// <summary>
    /// DAM_デバイス選択時コンテンツクラス
    /// </summary>
    public partial class DamDeviceSelectContents : System.Web.UI.UserControl
    {

        /// <summary>
        /// コンテンツで利用するセッションキー(デバイス一覧で利用する)
        /// </summary>
        private string m_sessionkey = Constants_DeviceListContent.PAGE_SESSION_KEY;

        /// <summary>
        /// Defaults to true. getDataFromDB passes it as the last argument of GetDeviceInfo for
        /// every selection except the service selection (-4), which uses an overload without it.
        /// </summary>
        private bool m_enabledPrivilege = true;

        /// <summary>
        /// ページ番号制御用
        /// </summary>
        private PagingNavigators m_pagingNavis = null;

        /// <summary>
        /// L10N対応
        /// </summary>
        /// <remarks>
        /// このコントロールで使用するリソースマネージャの作成
        /// </remarks>
        private static ResourceManagerAdapter m_resourceManager =
            new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource",
                                       "Cmcp.Dam.Resource");

        /// <summary>
        /// 英語対応リソースマネージャ
        /// </summary>
        private static ResourceManagerAdapter m_EnResourceManager = 
            new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.EnResource", 
                                       "Cmcp.Dam.Resource");
        /// <summary>
        /// IL10nResourceManager
        /// </summary>
        private IL10nResourceManager resourceManager
        {
            // The adapter is static, so every instance and request shares it. All on-screen text
            // in this control comes from it; only the security-log messages use the English
            // manager.
            get
            {
                return m_resourceManager;
            }
        }

        /// <summary>
        /// IL10nResourceManager for EN
        /// </summary>
        protected static IL10nResourceManager EnResourceManager
        {
            // Both export handlers build their security-log message text from this English
            // resource set, whatever language the rest of the page uses.
            get
            {
                return m_EnResourceManager;
            }
        }

        /// <summary>
        /// Deviceの機能選択権限設定有無
        /// </summary>
        public bool EnabledPrivilege
        {
            set
            {
                m_enabledPrivilege = value;
            }
            get
            {
                return m_enabledPrivilege;
            }
        }

        /// <summary>
        /// 選択しているデバイスグループのグループID(デバイスグループID)
        /// </summary>
        public int ItemID
        {
            get
            {
                // If ViewState holds no int under the key, the result is -1, for example on a
                // fresh control or when a long was stored under it. setSelectTitle titles -1 as
                // all devices, and checkCurrentSelectItem falls back to -1 when a selected service
                // no longer exists. Values used across this control: -1 all devices, -2
                // unregistered, -3 accepted without a lookup, -4 a service identified by CmcID, 0
                // the group root (list hidden), and any other value a device group ID.
                int intValue = -1;
                // ビューステートに値が入っていたら呼び出し元に変換
                if ((ViewState[Constants_DeviceListCommon.ItemID] != null) && (ViewState[Constants_DeviceListCommon.ItemID] is int))
                {
                    intValue = (int)ViewState[Constants_DeviceListCommon.ItemID];
                }
                return intValue;
            }
            set
            {
                // Stored in ViewState so the selection survives postbacks. The setter does not
                // validate anything; checkCurrentSelectItem does that when the host calls
                // ClickedItem.
                ViewState[Constants_DeviceListCommon.ItemID] = value;
            }
        }

        /// <summary>
        /// 選択しているデバイスグループのグループID(そのグループのCMCID)
        /// </summary>
        public long CmcID
        {
            get
            {
                // Returns 0 when nothing is stored or the stored value is not a long. The value is
                // used only while ItemID is -4: for the service lookups in checkCurrentSelectItem
                // and setSelectTitle, and for the device query in getDataFromDB.
                long longValue = 0; 
                // ビューステートに値が入っていたら呼び出し元に変換
                if ((ViewState[Constants_DeviceListCommon.CmcID] != null) && (ViewState[Constants_DeviceListCommon.CmcID] is long))
                {
                    longValue = (long)ViewState[Constants_DeviceListCommon.CmcID];
                }
                return longValue;
            }
            set
            {
                ViewState[Constants_DeviceListCommon.CmcID] = value;
            }
        }
        /// <summary>
        /// ユーザーID(セッションから取得)
        /// </summary>
        private long UserID
        {
            get
            {
                // Read from the current HttpContext under the key "user id", with 0 when absent.
                // It selects the column preferences in displayDeviceColumnSetting and is passed to
                // both GetDeviceInfo overloads.
                return HttpContextKey.GetLong(HttpContext.Current, "user id", 0);
            }
        }

        /// <summary>
        /// エラーメッセージを表示するためのデリゲートメソッド
        /// </summary>
        public DispErrorMessage DispErrorMessage
        {
            get
            {
                return m_DispErrorMessage;
            }
            set
            {
                // A non-null value is wrapped in a new delegate of the library's DispErrorMessage
                // type that calls the given delegate's Invoke, so the getter returns the wrapper
                // and not the assigned instance. exportButton_ClickEvent calls it without a null
                // check when the export limit is exceeded, so the host must assign it.
                if (value != null)
                {
                    m_DispErrorMessage = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.DispErrorMessage(value.Invoke);
                }
                else
                {
                    m_DispErrorMessage = null;
                }
            }
        }
        /// <summary>
        /// エラーメッセージを表示するためのデリゲートメソッド
        /// </summary>
        private DispErrorMessage m_DispErrorMessage = null;


        /// <summary>
        /// 現在選択している項目(ItemID)を変更するためのデリゲートメソッド
        /// </summary>
        public ChangeCurrentItem ChangeCurrentEvent
        {
            get
            {
                return m_ChangeCurrentEvent;
            }
            set
            {
                if (value != null)
                {
                    // Wrapped the same way as DispErrorMessage. checkCurrentSelectItem calls it
                    // without a null check whenever it replaces a stale ItemID. If it was never
                    // assigned, the resulting NullReferenceException is traced and rethrown out of
                    // ClickedItem to the host.
                    m_ChangeCurrentEvent = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.ChangeCurrentItem(value.Invoke);
                }
                else
                {
                    m_ChangeCurrentEvent = null;
                }
            }
        }
        /// <summary>
        /// 現在選択している項目(ItemID)を変更するためのデリゲートメソッド
        /// </summary>
        private ChangeCurrentItem m_ChangeCurrentEvent = null;


        /// <summary>
        /// 初期化(OnInit)
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Starts tracing for this type with the plugin's information XML file. Each method
            // then brackets its work with INFO_DETAIL trace-in and trace-out lines.
            SrvcTrace.TraceStart(typeof(DamDeviceSelectContents), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

        }

        /// <summary>
        /// 初期化(フォームのロード時に呼び出し)
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            try
            {
                // ページ番号制御に「前」「次」ボタン分のリスト要素を挿入
                m_pagingNavis = new PagingNavigators();
                // The upper and lower navigators are grouped into a new collection on every
                // request because m_pagingNavis is a plain field and does not survive postbacks.
                // Anything that touches m_pagingNavis therefore needs Page_Load to have run first:
                // ClickedItem, createGridView, the row binder and the event handlers. Settings
                // such as ItemsPerPage, TotalItems and CurrentPage are then set once, through the
                // collection.
                m_pagingNavis.Add(asp_upperPagingNaviDeviceList);
                m_pagingNavis.Add(asp_lowerPagingNaviDeviceList);
                asp_upperPagingNaviDeviceList.RenderToolbarDiv = false;
                asp_lowerPagingNaviDeviceList.RenderToolbarDiv = false;

                // Runs on the first load only. On postbacks the page size is not set again here,
                // and the sort comes from the session entry that initSetting or getDataView
                // stored.
                if (!IsPostBack)
                {
                    initSetting();	// 初期化処理
                }

                // The buttons and their server click handlers are registered during load on every
                // request, so they exist on postbacks as well as on the first render. When the
                // grid is built, reSettingToolbar clears them and adds the same buttons with
                // client scripts attached.
                settingToolbar();
                eventSetting();		// イベントハンドラ設定
                // Clearing the flag makes OnPreRender build the grid in this request. The
                // exception is when an event handler calls Reload: createGridView then sets the
                // flag to true first, which stops a second build and a second round of database
                // queries.
                ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = null;
            }
            catch (Exception ex)
            {
                // エラーページに遷移
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.ErrorString(ex));
                // Any failure during load goes to the host's system-error page with system logging
                // requested. If the page does not implement IPageChange, redirectErrorPage does
                // nothing and the request continues.
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }

        }

        /// <summary>
        /// ロード前処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            try
            {
                //リストを再描画する場合は更新しない
                if (ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] == null)
                {
                    // The build happens after all postback events, so the changes that sorting,
                    // paging, select-all, clear-all and ClickedItem make to session, ViewState or
                    // PageIndex show up in this render.
                    createGridView();	//リストの作成
                }
            }
            catch (SrvcDataBaseException ex)
            {
                // エラーページに遷移
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.SrvcErrorString(ex));
                // Database exceptions and other exceptions are traced with different formatters,
                // but both end on the same system-error page.
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                // エラーページに遷移
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.ErrorString(ex));
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
		/// 初期化処理
		/// </summary>
        private void initSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            // 項目タイトル(ツールチップ)
            asp_imgDListTop.ToolTip = resourceManager.GetL10nString("asp_imgListTop_ToolTip");

            // 各パージナビのロード時設定
            m_pagingNavis.ItemsPerPage = (PagingNavigator.ItemsCountOfPage)HttpContextKey.GetInt(System.Web.HttpContext.Current, "paging page size", 5);

            //ソート状態の初期化
            Info.SortData sortData = new Info.SortData(Constants_Common.SORT_STATE_ASC, Constants_Common.SORT_CSSCLASS_UP, "ProductName", 2);
            // バインドされたデータをセッションに保存
            SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, this.Page);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());

        }
        /// <summary>
        /// イベント設定
        /// </summary>
        private void eventSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            // The paging handler has to be attached again on every request because the navigator
            // collection is recreated in Page_Load. The handler only acts when the sender is a
            // single PagingNavigator.
            m_pagingNavis.PagingChanged += new EventHandler(asp_pagingNavigator_PagingChanged);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// ツールバー設定
        /// </summary>
        private void settingToolbar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            // Adds the five buttons without client scripts, in the same order reSettingToolbar
            // uses: select all, clear all, serial-number export, installed-application export,
            // device-information update.
            asp_toolBarDeviceList.AddButton(new ToolBarButton(Constants_Common.TOOLBAR_SELECTALL,
                                                              resourceManager.GetL10nString("ToolBar_SelectAll"),
                                                              selectAllButton_ClickEvent));
            asp_toolBarDeviceList.AddButton(new ToolBarButton(Constants_Common.TOOLBAR_CLEARALL,
                                                              resourceManager.GetL10nString("ToolBar_ClearAll"),
                                                              clearAllButton_ClickEvent));
            asp_toolBarDeviceList.AddButton(new ToolBarButton(Constants_Common.TOOLBAR_SELECTDEVICESERIALNOEXPORT,
                                                              resourceManager.GetL10nString("ToolBar_SelectDeviceSerialNoExport"),
                                                              exportButton_ClickEvent));
            asp_toolBarDeviceList.AddButton(new ToolBarButton(Constants_Common.TOOLBAR_SELECTDEVICEINSTALLEDAPPEXPORT,
                                                              resourceManager.GetL10nString("ToolBar_SelectDeviceInstalledAppExport"),
                                                              installedAppExportButton_ClickEvent));
            asp_toolBarDeviceList.AddButton(new ToolBarButton(Constants_Common.TOOLBAR_DEVICEINFOUPDATE,
                                                              resourceManager.GetL10nString("ToolBar_DeviceInfoUpdate"),
                                                              updateButton_ClickEvent));
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 再度セット
        /// </summary>
        private void reSettingToolbar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());

            try
            {
                // Clearing first keeps the buttons that settingToolbar added during load from
                // appearing twice.
                asp_toolBarDeviceList.Clear();
                asp_toolBarDeviceList.AddButton(new ToolBarButton(Constants_Common.TOOLBAR_SELECTALL,
                                                                  resourceManager.GetL10nString("ToolBar_SelectAll"),
                                                                  selectAllButton_ClickEvent));
                asp_toolBarDeviceList.AddButton(new ToolBarButton(Constants_Common.TOOLBAR_CLEARALL,
                                                                  resourceManager.GetL10nString("ToolBar_ClearAll"),
                                                                  clearAllButton_ClickEvent));
                string deviceScript = null;
                string exportScript = null;
                string onclickFuntion;
                // The download onclick function is chosen by whether "Trident" occurs in the
                // browser capability string read here at a position after its first character.
                // IndexOf must be greater than 0, so no match, or a match at index 0, selects the
                // overload called with 1.
                string usrAgnt = Request.Browser.Capabilities[""].ToString();
                if (usrAgnt.IndexOf("Trident") > 0)
                {
                    //IE8
                    onclickFuntion = WebUtility.GetOnclickFunctionForDownload();
                }
                else
                {
                    //FF3
                    onclickFuntion = WebUtility.GetOnclickFunctionForDownload(1);
                }
                // If the checkboxes on this page do not match the size of the session selection,
                // the buttons get the plain wait-page and download scripts. Otherwise the scripts
                // come from the JS_DEVICE_UPDATE and JS_EXPORT formats, with the grid's client ID
                // as the first argument and the plain script as the second.
                if (checkAnyPages())
                {
                    deviceScript = DamUIUtility.GetWaitPageScript();
                    exportScript = onclickFuntion;
                }
                else
                {
                    deviceScript = string.Format(Constants_Common.JS_DEVICE_UPDATE, asp_grvDeviceList.ClientID, DamUIUtility.GetWaitPageScript());
                    exportScript = string.Format(Constants_Common.JS_EXPORT, asp_grvDeviceList.ClientID, onclickFuntion);

                }
                // Both export buttons share exportScript, and the update button gets deviceScript.
                // The server-side handlers are the same ones settingToolbar registers.
                ToolBarButton button = new ToolBarButton(Constants_Common.TOOLBAR_SELECTDEVICESERIALNOEXPORT,
                                                         resourceManager.GetL10nString("ToolBar_SelectDeviceSerialNoExport"),
                                                         exportButton_ClickEvent);
                button.Script = exportScript;
                asp_toolBarDeviceList.AddButton(button);
                ToolBarButton button2 = new ToolBarButton(Constants_Common.TOOLBAR_SELECTDEVICEINSTALLEDAPPEXPORT, resourceManager.GetL10nString("ToolBar_SelectDeviceInstalledAppExport"), installedAppExportButton_ClickEvent);
                button2.Script = exportScript;
                asp_toolBarDeviceList.AddButton(button2);
                ToolBarButton button3 = new ToolBarButton(Constants_Common.TOOLBAR_DEVICEINFOUPDATE, resourceManager.GetL10nString("ToolBar_DeviceInfoUpdate"), updateButton_ClickEvent);
                button3.Script = deviceScript;
                asp_toolBarDeviceList.AddButton(button3);

            }
            catch (Exception ex)
            {
                // エラーページに遷移
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.ErrorString(ex));
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
        }
        /// <summary>
        /// ページが変更しているのかの確認
        /// </summary>
        /// <returns></returns>
        private bool checkAnyPages()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            // Called from reSettingToolbar right after setCheckData has checked every bound row
            // whose ID is in the session list. The count here can therefore fall short of the
            // session count when selected devices sit on other pages. Example: 5 IDs in session
            // with 3 of them on this page gives 3 against 5, so the result is true. No list and no
            // checked rows gives 0 against 0, so the result is false.
            bool isChange = false;
            int pageCheckCourt = 0;
            foreach (GridViewRow row in asp_grvDeviceList.Rows)
            {
                if (row != null)
                {
                    CheckBox chbSelectDev = (CheckBox)row.FindControl(Constants_DeviceListContent.Asp_chbSelectDev);
                    bool isChecked = chbSelectDev.Checked;
                    if (isChecked)
                    {
                        pageCheckCourt++;
                    }
                }
            }
            List<string> checkList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page) as List<string>;
            int allCheckCount = 0;
            if (checkList != null)
            {
                allCheckCount = checkList.Count;
            }
            if (pageCheckCourt != allCheckCount)
            {
                isChange = true;
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            return isChange;
        }
        /// <summary>
        /// 全て選択ボタン押下イベントメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void selectAllButton_ClickEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            // Replaces the session list with every device the current item's query returns, across
            // all pages, not just the visible rows. The checkboxes show the new selection when
            // OnPreRender rebinds.
            selectAll(true);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 全て解除ボタン押下イベントメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clearAllButton_ClickEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            // Stores an empty list without first saving the current page's checkboxes, so whatever
            // was checked there is discarded along with the rest.
            selectAll(false);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
        }
        /// <summary>
        /// 機器情報更新ボタン押下イベントメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void updateButton_ClickEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            try
            {
                //現在表示されているページの選択状態をチェックリストに登録
                saveCheckData();                
                //デバイスIDリストの作成

                List<string> checkList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page) as List<string>;
                // Even with nothing checked, UpdateDeviceInfo is still called, with an empty list.
                // Only its boolean result decides between the batch-complete page and the error
                // path.
                List<long> checkedDeviceIds = new List<long>();
                if (checkList != null && checkList.Count != 0)
                {
                    //文字列型のデバイスidからlong型への変換
                    checkedDeviceIds = checkList.ConvertAll(new System.Converter<string, long>(deviceIdConverter));
                }
                DeviceLogic logic = new DeviceLogic();
                bool taskRes = logic.UpdateDeviceInfo(checkedDeviceIds);
                // The page is cast to IPageChange directly. A host page without that interface
                // throws InvalidCastException, and the catch below handles it. A false result is
                // turned into SrvcGeneralException so that it also reaches the system-error page
                // through that catch.
                if (taskRes)
                {
                    //完了画面に遷移
                    ((IPageChange)this.Page).ChangePage(Constants_Common.ChangePageID.COMPLETE_BATCHPROCESSING);
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, "Update DeviceInfo Error.");
                    throw new SrvcGeneralException();
                }
            }
            catch (Exception ex)
            {
                // エラーページに遷移
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.ErrorString(ex));
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// デバイスシリアル番号エクスポートボタン押下イベントメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exportButton_ClickEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            try
            {
                //現在表示されているページの選択状態をチェックリストに登録
                saveCheckData();

                //デバイスIDリストの作成
                List<string> checkList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page) as List<string>;
                // When nothing is checked the handler writes no file, and the page renders
                // normally.
                if (checkList != null && checkList.Count != 0)
                {
                    //文字列型のデバイスidからlong型への変換
                    List<long> checkedDeviceIds = checkList.ConvertAll(new System.Converter<string, long>(deviceIdConverter));

                    int outCounnt = 0;

                    DeviceLogic logic = new DeviceLogic();

                    // outCounnt receives the number of devices covered by the export through the
                    // ref parameter. It is compared with VALUE_EXPORTDEVICELIST_LIMIT and also
                    // formatted into the security-log message.
                    byte[] csvFileBinary = logic.ExportSerialNos(checkedDeviceIds,ref outCounnt);
                    //出力件数制限を超えた場合
                    if (outCounnt > Constants_Common.VALUE_EXPORTDEVICELIST_LIMIT)
                    {
                        //エラーメッセージ表示
                        List<string> msgList = new List<string>();
                        msgList.Add(resourceManager.GetL10nString("DeviceList_Export_OverLimitErrorMessage"));
                        // Over the limit, the CSV bytes are dropped and the host's delegate shows
                        // the localized message instead. With a limit of L, a count of L still
                        // downloads and L + 1 does not.
                        DispErrorMessage(msgList);

                    }
                    else if (csvFileBinary != null && csvFileBinary.Length != 0)
                    {
                        //レスポンスの初期化
                        Response.Clear();
                        // Clearing buffered content and headers leaves the response carrying only
                        // the CSV file and the headers set below.
                        Response.ClearContent();
                        Response.ClearHeaders();
                        //ファイル名の生成
                        System.Text.StringBuilder queryCSVFileName = new Text.StringBuilder(Constants_Common.EXPORT_FILENAME_SERIALNO);
                        // The file name is EXPORT_FILENAME_SERIALNO, then the current local time
                        // formatted with EXPORT_FORMAT_TIME, then the CSV extension. String
                        // concatenation on the next line turns the StringBuilder into text through
                        // ToString.
                        queryCSVFileName.Append(DateTime.Now.ToString(Constants_Common.EXPORT_FORMAT_TIME));
                        queryCSVFileName.Append(Constants_Common.EXPORT_EXTENSION_CSV);

                        //ファイルのダウンロードをクライアントに要求する
                        Response.ContentType = Constants_Common.EXPORT_CONTENT_TYPE_CSV;
                        Response.AddHeader(Constants_Common.EXPORT_HTTP_HEADER, Constants_Common.EXPORT_HTTP_HEADER_VALUE_INLINE + queryCSVFileName);

                        //ファイル出力
                        Response.OutputStream.Write(csvFileBinary, 0, csvFileBinary.Length);

                        //ログ保存
                        string user = string.Empty;
                        // hostName starts as the client address. GetUserAndHost can replace it
                        // through ref and fills user from Page.User. Both values go into the
                        // security log entry, together with the English message containing the
                        // export count.
                        string hostName = Page.Request.UserHostAddress;
                        SystemLogLogic.GetUserAndHost(Page.User, ref user, ref hostName);
                        string resultStr = string.Format(EnResourceManager.GetL10nString("SystemLog_Export_Device"), outCounnt);
                        SystemLogLogic.SetSecurityLog(resultStr, "2705081", user, hostName);

                        // Response.End stops the request by raising ThreadAbortException. The
                        // catch below swallows it so a finished download is not reported as an
                        // error. The security log has to be written before this call because
                        // nothing after it runs.
                        Response.End();
                    }
                }
            }
            catch (ThreadAbortException)
            {
                //エラーログは不要
            }
            catch (Exception ex)
            {
                // エラーページに遷移
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.ErrorString(ex));
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// インストールアプリケーション情報エクスポートボタン押下イベントメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void installedAppExportButton_ClickEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            try
            {
                //現在表示されているページの選択状態をチェックリストに登録
                saveCheckData();

                //デバイスIDリストの作成
                List<string> checkList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page) as List<string>;
                if (checkList != null && checkList.Count != 0)
                {
                    //文字列型のデバイスidからlong型への変換
                    List<long> checkedDeviceIds = checkList.ConvertAll(new System.Converter<string, long>(deviceIdConverter));

                    int outCounnt = 0;

                    DeviceLogic logic = new DeviceLogic();

                    byte[] csvFileBinary = logic.ExportInstalledAppInfo(checkedDeviceIds,ref outCounnt);
                    // Unlike the serial-number export, there is no upper limit here. A zero count,
                    // a null CSV or an empty CSV sends nothing, and the page renders normally.
                    if (outCounnt > 0 && csvFileBinary != null && csvFileBinary.Length != 0)
                    {
                    
                        //レスポンスの初期化
                        Response.Clear();
                        Response.ClearContent();
                        Response.ClearHeaders();
                        //ファイル名の生成
                        System.Text.StringBuilder queryCSVFileName = new Text.StringBuilder(Constants_Common.EXPORT_FILENAME_INSTALLEDAPP);
                        queryCSVFileName.Append(DateTime.Now.ToString(Constants_Common.EXPORT_FORMAT_TIME));
                        queryCSVFileName.Append(Constants_Common.EXPORT_EXTENSION_CSV);

                        //ファイルのダウンロードをクライアントに要求する
                        Response.ContentType = Constants_Common.EXPORT_CONTENT_TYPE_CSV;
                        Response.AddHeader(Constants_Common.EXPORT_HTTP_HEADER, Constants_Common.EXPORT_HTTP_HEADER_VALUE_INLINE + queryCSVFileName);

                        //ファイル出力
                        Response.OutputStream.Write(csvFileBinary, 0, csvFileBinary.Length);

                        //ログ保存
                        string user = string.Empty;
                        string hostName = Page.Request.UserHostAddress;
                        SystemLogLogic.GetUserAndHost(Page.User, ref user, ref hostName);
                        // Logged the same way as the serial-number export, but with the
                        // installed-application message and its own code.
                        string resultStr = string.Format(EnResourceManager.GetL10nString("SystemLog_Export_InstalledApplication"), outCounnt);
                        SystemLogLogic.SetSecurityLog(resultStr, "2701081", user, hostName);

                        Response.End();
                    }
                }
            }
            catch (ThreadAbortException)
            {
                //エラーログ等は不要
            }
            catch (Exception ex)
            {
                // エラーページに遷移
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.ErrorString(ex));
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }                    
        }

        /// <summary>
        /// 全て選択・全て解除
        /// </summary>
        /// <param name="i_isChecked">true->選択・false->選択解除</param>
        private void selectAll(bool i_isChecked)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            try
            {
                // The new list replaces the stored one outright. Clearing therefore stores an
                // empty list instead of removing the key; saveCheckData and checkAnyPages both
                // treat an empty list like no selection.
                List<string> checkList = new List<string>();

                if (i_isChecked)
                {
                    // checkListを再作成
                    List<DeviceInfo> deviceInfoList = getDataFromDB();
                    // IDs are stored as the string form of DeviceID. setCheckData and
                    // saveCheckData compare the session list against the row ID label text using
                    // that form.
                    foreach (DeviceInfo dInfo in deviceInfoList)
                    {
                        if (dInfo != null)
                        {
                            checkList.Add(dInfo.DeviceID.ToString());
                        }
                    }
                }

                // バインドされたデータをセッションに保存
                SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, checkList, this.Page);
            }
            catch (SrvcDataBaseException ex)
            {
                // エラーページに遷移
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.SrvcErrorString(ex));
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                // エラーページに遷移
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.ErrorString(ex));
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// GridViewを作成して出力 
        /// </summary>
        private void createGridView()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            try
            {
                // 予めフラグを記録しておく
                ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = true;

                displayDeviceColumnSetting();

                DataView deviceListDataView = getDataView();
                // If no data view comes back, nothing is bound: the toolbar keeps the unscripted
                // buttons from settingToolbar and the title is left unchanged.
                if (deviceListDataView != null)
                {
                    // TotalItems is set before DataBind because RowDataBound sets it to 0 when it
                    // meets the dummy row used for an empty list. That overrides the count taken
                    // here, which includes the dummy row.
                    m_pagingNavis.TotalItems = deviceListDataView.Count;
                    asp_grvDeviceList.PageSize = Convert.ToInt32(m_pagingNavis.ItemsPerPage);
                    asp_grvDeviceList.DataSource = deviceListDataView;
                    asp_grvDeviceList.DataBind();
                    // Order matters here: setCheckData restores the checkboxes from session,
                    // reSettingToolbar then compares those checks with the session count to choose
                    // its scripts, and the title is set last.
                    setCheckData();
                    reSettingToolbar();
                    setSelectTitle();
                }

            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.SrvcErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// デバイスリスト項目表示設定
        /// </summary>
        private void displayDeviceColumnSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            try
            {
                // デバイス一覧の表示設定
                DeviceDisplayPreference deviceDisplayPref = new DeviceDisplayPreference();
                // Visibility of grid columns 3 and 4 (IPv4 and IPv6 addresses) follows this user's
                // stored display preference. The indices are positional, so reordering the grid's
                // columns means changing them here too.
                DeviceDisplayPreferenceInfo DeviceDisplayPrefInfo = deviceDisplayPref.Get(UserID);

                // デバイス一覧の表示構成を設定
                asp_grvDeviceList.Columns[3].Visible = DeviceDisplayPrefInfo.ShowIPAddress;
                //IPv6
                asp_grvDeviceList.Columns[4].Visible = DeviceDisplayPrefInfo.ShowIPv6Address;


            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.SrvcErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// デバイスリストのDataViewを取得
        /// </summary>
        /// <returns></returns>
        private DataView getDataView()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            DataView resDataView = null;
            try
            {
                //ソート状態の取得
                Info.SortData sortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page) as Info.SortData;
                // A missing sort entry, for example after the session expired, is replaced by the
                // same default as initSetting and stored. RowDataBound and later row commands then
                // find it in session.
                if (sortData == null)
                {
                    //ソート状態が取得できなかった場合は初期値として「機種名昇順」をセット
                    sortData = new Info.SortData(Constants_Common.SORT_STATE_ASC, Constants_Common.SORT_CSSCLASS_UP, "ProductName", 2);
                    // バインドされたデータをセッションに保存
                    SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, this.Page);
                }

                List<DeviceInfo> deviceInfo = getDataFromDB();

                DeviceGridView deviceGridview = new DeviceGridView();
                // DeviceGridView gets the sort state, the page and the filtered device list, and
                // does the sorting and shaping into a DataView. This method only gathers those
                // inputs.
                resDataView = deviceGridview.CreateDeviceListContentGridView(sortData,this.Page,deviceInfo);
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.SrvcErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }
            return resDataView;

        }

        /// <summary>
        /// GridView行データバウンド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void asp_grvDeviceList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            try
            {
                // 見出し行の場合
                if (e.Row.RowType.Equals(DataControlRowType.Header))
                {
                    // 見出し
                    ((LinkButton)e.Row.FindControl(Constants_DeviceListContent.Asp_lnbDeviceName_Header)).Text
                        = resourceManager.GetL10nString("contents_asp_lnbDeviceName_Header");
                    ((LinkButton)e.Row.FindControl(Constants_DeviceListContent.Asp_lnbProductName_Header)).Text
                        = resourceManager.GetL10nString("contents_asp_lnbProductName_Header");
                    ((LinkButton)e.Row.FindControl(Constants_DeviceListContent.Asp_lnbIp_Header)).Text
                        = resourceManager.GetL10nString("contents_asp_lnbIp_Header");
                    ((LinkButton)e.Row.FindControl(Constants_DeviceListContent.Asp_lnbIpv6_Header)).Text
                        = resourceManager.GetL10nString("contents_asp_lnbIpv6_Header");
                    ((LinkButton)e.Row.FindControl(Constants_DeviceListContent.Asp_lnbSerialNo_Header)).Text
                        = resourceManager.GetL10nString("contents_asp_lnbSerialNo_Header");
                    ((LinkButton)e.Row.FindControl(Constants_DeviceListContent.Asp_lnbAppInfo_Header)).Text
                        = resourceManager.GetL10nString("contents_asp_lnbAppInfo_Header");


                    //セッション情報からソート状態とCSS設定を取得
                    Info.SortData sortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page) as Info.SortData;
                    if (sortData != null)
                    {
                        // 前回のソートヘッダのクリア
                        int columnIndex = sortData.SortIndex;
                        // SortIndex is a cell index in the header row as it stands before the
                        // merge below. The default index of 2 goes with the ProductName sort.
                        e.Row.Cells[columnIndex].CssClass = sortData.SortCss;
                    }

                    //8列目の見出しを削除し7列目を2列分に結合
                    e.Row.Cells.RemoveAt(7);
                    // Cell 7 is removed before cell 6 is widened, so the former cell 6 now spans
                    // the last two grid columns. Because the sort CSS is applied before the
                    // removal, a SortIndex of 7 would be set on the cell that is then dropped.
                    e.Row.Cells[6].ColumnSpan = 2;
                }
                // データ行
                else if (e.Row.RowType.Equals(DataControlRowType.DataRow))
                {
                    string deviceID = ((Label)e.Row.FindControl(Constants_DeviceListContent.Asp_lblDeviceID)).Text;
                    // The dummy row appears only when the list is empty. It is hidden, and
                    // TotalItems is set to 0 so the navigators do not count it as a device.
                    if (deviceID == Constants_Common.string_DummyRow) //ダミーデータの場合(データが0件のとき)
                    {
                        //表示制御
                        e.Row.Visible = false;
                        m_pagingNavis.TotalItems = 0;
                    }
                    else
                    {
                        // A detail link with empty text is hidden instead of being rendered as an
                        // empty link.
                        if(string.IsNullOrEmpty(((LinkButton)e.Row.FindControl(Constants_DeviceListContent.Asp_lnbDeviceDetail)).Text))
                        {
                            ((LinkButton)e.Row.FindControl(Constants_DeviceListContent.Asp_lnbDeviceDetail)).Visible = false;
                        }
                        // Device name, product name and serial number are HTML-encoded here, each
                        // only when non-empty, because Label and LinkButton write their Text out
                        // unencoded.
                        string displayText = ((Label)e.Row.FindControl(Constants_DeviceListContent.Asp_lblDeviceName)).Text;
                        if (!string.IsNullOrEmpty(displayText))
                        {
                            ((Label)e.Row.FindControl(Constants_DeviceListContent.Asp_lblDeviceName)).Text
                                = DamUIUtility.HtmlEncode(displayText);
                        }
                        string productName = ((LinkButton)e.Row.FindControl(Constants_DeviceListContent.Asp_hypProductName)).Text;
                        if (!string.IsNullOrEmpty(productName))
                        {
                            ((LinkButton)e.Row.FindControl(Constants_DeviceListContent.Asp_hypProductName)).Text
                                = DamUIUtility.HtmlEncode(productName);
                        }
                        string serialNumber = ((Label)e.Row.FindControl(Constants_DeviceListContent.Asp_lblSerialNo)).Text;
                        if (!string.IsNullOrEmpty(serialNumber))
                        {
                            ((Label)e.Row.FindControl(Constants_DeviceListContent.Asp_lblSerialNo)).Text
                                = DamUIUtility.HtmlEncode(serialNumber);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // エラーページに遷移
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.ErrorString(ex));
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// GridViewのアクションイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void asp_grvDeviceList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            try
            {
                //現在表示されているページの選択状態をチェックリストに登録
                saveCheckData();

                // saveCheckData runs first because OnPreRender rebinds the rows, and checks on
                // this page that are not yet in session would otherwise be lost. CommandArgument
                // must parse as an int; a non-numeric value throws into the catch below.
                // SortFunction.Change updates sortData in place through ref, and this happens only
                // when a sort entry exists in session.
                Info.SortData sortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page) as Info.SortData;
                if (sortData != null)
                {
                    //ソートを行う
                    SortFunction sortFunc = new SortFunction();
                    sortFunc.Change(
                        Convert.ToInt32(e.CommandArgument.ToString()),
                        e.CommandName,
                        ref sortData
                        );

                    // バインドされたデータをセッションに保存
                    SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, this.Page);
                }
                // 1ページ目にもどす
                asp_grvDeviceList.PageIndex = 0;
                // Any row command returns the list to the first page. GridView's PageIndex is
                // 0-based while the navigators' CurrentPage is 1-based. The grid itself is rebuilt
                // later, in OnPreRender.
                m_pagingNavis.CurrentPage = 1;
            }
            catch (SrvcDataBaseException ex)
            {
                // エラーページに遷移
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.SrvcErrorString(ex));
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                // エラーページに遷移
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.ErrorString(ex));
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// ページ番号コントロール・リスト行表示数変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void asp_pagingNavigator_PagingChanged(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            try
            {
                //PagingNavigatorの現在選択状態をとる
                if (sender is PagingNavigator)
                {
                    //現在表示されているページの選択状態をチェックリストに登録
                    saveCheckData();
                    // Converts the navigator's 1-based CurrentPage to GridView's 0-based
                    // PageIndex, so page 3 becomes index 2. A CurrentPage of 0 leaves PageIndex
                    // unchanged. A sender that is not a PagingNavigator changes nothing, not even
                    // the saved checks.
                    if (((PagingNavigator)sender).CurrentPage != 0)
                    {
                        asp_grvDeviceList.PageIndex = ((PagingNavigator)sender).CurrentPage - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                // エラーページに遷移
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.ErrorString(ex));
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 選択している項目IDに変更があったときの処理
        /// </summary>
        public void ClickedItem()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            try
            {
                //現在選択しているItemIDのDBチェック
                checkCurrentSelectItem();
                
                // Checked after checkCurrentSelectItem, which may have changed ItemID to 0 or -1.
                // Only 0, the group root, hides the list panel.
                if (ItemID == 0)
                {
                    asp_pnlDeviceListArea.Visible = false;
                }
                else
                {
                    asp_pnlDeviceListArea.Visible = true;
                }
                // Changing the item drops the whole selection and goes back to the first page.
                // OnPreRender then builds the grid for the new item unless Reload has already done
                // so in this request.
                selectAll(false);
                asp_grvDeviceList.PageIndex = 0;
                m_pagingNavis.CurrentPage = 1;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, "Type={0} {1}", ex.GetType(), SrvcTrace.ErrorString(ex));
                // Unlike the event handlers, this method does not go to the error page. It traces
                // the exception type and rethrows to the host that called it.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// 項目タイトルにセットする文言の作成メソッド
        /// </summary>
        private void setSelectTitle()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            try
            {
                // 項目タイトル選定
                switch (ItemID)
                {
                    // -1 and -2 get fixed localized titles.
                    case -1:
                        asp_lblDeviceTitle.Text = resourceManager.GetL10nString("contents_ListTitle_AllDevice");
                        break;
                    case -2:
                        asp_lblDeviceTitle.Text = resourceManager.GetL10nString("contents_ListTitle_Unregist");
                        break;
                    // For -4, the title uses the service's alias, HTML-encoded, looked up again by
                    // CmcID. If GetService returns null, reading AliasName throws, and the
                    // exception is rethrown out of createGridView.
                    case -4:
                        ServiceDBAccessor addLogic = new ServiceDBAccessor();
                        DistributedServiceData iWEMC = new DistributedServiceData();
                        iWEMC = addLogic.GetService(CmcID);
                        asp_lblDeviceTitle.Text = string.Format(resourceManager.GetL10nString("base_ViewSelect_iWEMC"), DamUIUtility.HtmlEncode(iWEMC.AliasName));
                        break;
                    // At the root (0) the title is left as it was; ClickedItem hides the list
                    // panel in this case.
                    case 0://デバイスグループルート
                        break;
                    default:
                        // 項目はグループID
                        DeviceGroup deviceGrpLogic = new DeviceGroup();
                        // -3, which is no group id, gives null here, as would a group deleted
                        // since its selection (checkCurrentSelectItem, when called, switches to 0
                        // first); the title is then left as it is.
                        GroupInfo groupInfo = deviceGrpLogic.GetGroupInfo(ItemID);
                        if (groupInfo != null)
                        {
                            asp_lblDeviceTitle.Text = string.Format(resourceManager.GetL10nString("contents_ListTitle_Device"), DamUIUtility.HtmlEncode(groupInfo.GroupName));
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, "Type={0} {1}", ex.GetType(), SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// デバイス情報を取得するメソッド
        /// </summary>
        /// <returns></returns>
        private List<DeviceInfo> getDataFromDB()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            // The empty list is replaced through the out parameter of whichever GetDeviceInfo call
            // runs.
            List<DeviceInfo> deviceInfo = new List<DeviceInfo>();
            try
            {
                //機種一覧の取得
                BllDevice deviceLogic = new BllDevice();
                FilterInfo filterInfo = new FilterInfo();
                // Service selections (-4) query by CmcID without EnabledPrivilege; every other
                // value queries by ItemID with it. Both pass an empty FilterInfo, and
                // DeviceListDefaultFilter then narrows the result. Every call goes to the
                // database, so one postback that saves checks and renders can run this several
                // times: targetListIsInDB, selectAll and getDataView each call it.
                if (ItemID == -4)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFORMATION,"CmcID:{0}", CmcID);
                    deviceLogic.GetDeviceInfo(CmcID, UserID, filterInfo, out deviceInfo);
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFORMATION, "ItemID:{0}", ItemID);
                    deviceLogic.GetDeviceInfo(ItemID, UserID, filterInfo, out deviceInfo, EnabledPrivilege);
                }
                DeviceLogic logic = new DeviceLogic();
                deviceInfo = logic.DeviceListDefaultFilter(deviceInfo);
               
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.SrvcErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }
            return deviceInfo;
        }
        /// <summary>
        /// 選択されている項目を設定するメソッド
        /// </summary>
        private void setCheckData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            //チェックリストを取得
            List<string> checkList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page) as List<string>;
            if (checkList != null)
            {
                string id;
                // Only sets matching boxes to checked and never unchecks one. Matching compares
                // the row's ID label text with the stored strings.
                foreach (GridViewRow row in asp_grvDeviceList.Rows)
                {
                    if (row != null)
                    {
                        id = ((Label)row.FindControl(Constants_DeviceListContent.Asp_lblDeviceID)).Text;
                        //登録されているデバイスIDの場合
                        if (checkList.Contains(id))
                        {
                            ((CheckBox)row.FindControl(Constants_DeviceListContent.Asp_chbSelectDev)).Checked = true;
                        }
                    }
                }
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
        }
        /// <summary>
        /// 選択している項目を保存するメソッド
        /// </summary>
        private void saveCheckData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            //チェックリストを取得
            List<string> checkList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page) as List<string>;
            // A null list, on first use or after the session expired, starts empty, so the merge
            // below simply adds what is checked.
            if (checkList == null)
            {
                checkList = new List<string>();
            }
            string id;
            bool isChecked;
            bool isRegistered;
            // Merges the visible rows into the selection: an unchecked row that is listed is
            // removed, a checked row that is not listed is added, and rows on other pages stay
            // untouched. Example: list {"10","12"}, with 12 unchecked and 15 checked on this page,
            // becomes {"10","15"}.
            foreach (GridViewRow row in asp_grvDeviceList.Rows)
            {
                if (row != null)
                {
                    //対象となるデバイスID
                    id = ((Label)row.FindControl(Constants_DeviceListContent.Asp_lblDeviceID)).Text;
                    //チェックボックスのチェック状態を取得
                    isChecked = ((CheckBox)row.FindControl(Constants_DeviceListContent.Asp_chbSelectDev)).Checked;
                    //登録されているかどうか
                    isRegistered = checkList.Contains(id);
                    //チェックリストに登録されていた場合
                    if (!isChecked && isRegistered != false)
                    {
                        //リストから削除する
                        checkList.Remove(id);
                    }
                    //チェックリストに登録されていない場合
                    else if (isChecked && !isRegistered)
                    {
                        //リストへ項目を着
                        checkList.Add(id);
                    }
                }
            }
            // An empty list skips the database check and is stored as it is.
            if (checkList.Count != 0)
            {
                //DB上に存在していない時削除
                checkList= targetListIsInDB(checkList);
            }
            //最終的なリストをセッションへ保存
            SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, checkList, this.Page);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
        }
        /// <summary>
        /// 設定した項目がDB上に存在していますのか
        /// </summary>
        /// <param name="i_targetList"></param>
        /// <returns></returns>
        private List<string> targetListIsInDB(List<string> i_targetList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            List<string> newCheckList = new List<string>();
            try
            {
                // Keeps only IDs that the current item's device query still returns, in that
                // query's order. This drops devices that no longer exist or no longer belong to
                // the current ItemID. Example: {"10","15"} when the query no longer returns 10
                // gives {"15"}. Each device does a linear Contains over the list, so the cost
                // grows with devices times selected IDs.
                if (i_targetList.Count > 0)
                {

                    //機種一覧の取得
                    List<DeviceInfo> deviceInfo = getDataFromDB();

                    foreach (DeviceInfo dInfo in deviceInfo)
                    {
                        if (dInfo != null)
                        {
                            //チェックリストが含まれているのか
                            if (i_targetList.Contains(dInfo.DeviceID.ToString()))
                            {
                                newCheckList.Add(dInfo.DeviceID.ToString());
                            }
                        }
                    }
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.SrvcErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }
            return newCheckList;
        }
        /// <summary>
        /// string型をlong型への変換処理
        /// </summary>
        /// <param name="i_value"></param>
        /// <returns></returns>
        private long deviceIdConverter(string i_value)
        {
            // Int64.Parse throws FormatException for non-numeric text and OverflowException for
            // values outside the long range. Every caller reaches it through ConvertAll inside a
            // try block that sends such failures to the error page.
            return Int64.Parse(i_value);
        }
        /// <summary>
        /// エラーページへ遷移
        /// </summary>
        /// <param name="i_message">表示メッセージ</param>
        /// <param name="i_isWriteSystemLog">システムログに保存するか</param>
        /// <param name="i_ex">発生した例外</param>
        private void redirectErrorPage(string i_message, bool i_isWriteSystemLog, System.Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());

            // Only a page implementing IPageChange gets the redirect. On any other page the caller
            // has already traced the error, nothing else happens, and processing continues.
            if (this.Page is IPageChange)
            {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
        }
        /// <summary>
        /// 現在選択しているItemIDのDBチェック
        /// </summary>
        private void checkCurrentSelectItem()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            try
            {
                // -1, -2, -3 and 0 are accepted without a database check. -4 is checked as a
                // service by CmcID, and every other value as a device group.
                if (ItemID != -1
                   && ItemID != -2
                   && ItemID != -3
                   && ItemID != 0)
                {
                    if (ItemID == -4)
                    {
                        ServiceDBAccessor addLogic = new ServiceDBAccessor();
                        if (addLogic.GetService(this.CmcID) == null)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFORMATION,"Change selected [All Device]. because CmcID:{0} is none", CmcID);
                            // When the service is gone, the control falls back to -1, the
                            // all-devices selection, and tells the host through
                            // ChangeCurrentEvent, which must be set.
                            ItemID = -1;
                            ChangeCurrentEvent(ItemID);
                        }
                    }
                    else
                    {
                        DeviceGroup deviceGrpLogic = new DeviceGroup();
                        if (deviceGrpLogic.GetGroupInfo(ItemID) == null)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFORMATION,"Change selected [Device Group Root]. because ItemID:{0} is none",ItemID);
                            // When the group is gone, the control falls back to 0, the group root.
                            // ClickedItem then hides the list panel, and the host is notified of
                            // the new ItemID.
                            ItemID = 0;
                            ChangeCurrentEvent(ItemID);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, "Type={0} {1}", ex.GetType(), SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }

        }
        /// <summary>
        /// 再描画を行う
        /// </summary>
        public void Reload()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceInString());
            try
            {
                //描画している項目の状態の保存
                saveCheckData();
                // Checks from the rows bound in the previous render are saved before the grid is
                // rebuilt. createGridView sets the reload flag, so OnPreRender does not build
                // again in this request. Like ClickedItem, this must run after Page_Load has
                // created the navigators.
                createGridView();
            }
            catch (SrvcDataBaseException ex)
            {
                // エラーページに遷移
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.SrvcErrorString(ex));
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                // エラーページに遷移
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.ErrorString(ex));
                redirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO_DETAIL, SrvcTrace.TraceOutString());
            }

        }

    }
}
