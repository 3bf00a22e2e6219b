/*
 * Renders a pageable, sortable grid of selected devices in which the user enters a password per
 * device, applies one batch password to all checked devices at once, and runs an authentication
 * test on a single row. Per-device state lives in session, under keys built from m_sessionkey: the
 * checked IDs, the typed passwords, the test results, the sort order and the selected device
 * table. The batch password and both validation error tables live in ViewState. The row command,
 * paging and batch handlers first run saveData to copy the visible page's checkboxes and text
 * boxes into that state, and the grid is then rebuilt from it, either by the handler or in
 * OnPreRender. The host page supplies devices through SelectedDeviceList, may set NotifySaveData,
 * and collects results through CheckGridViewPassword and GetDeviceAuthInfoList.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.Sql;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using DamUILib = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.ToolBar;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess;
using Selnevel.ManagementConsole.WebPage.Resource;


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device
{
    /// <summary>
    /// State is kept in two places. Values tied to this page view (the batch password and the two
    /// error tables) go to ViewState. Everything keyed by device ID goes to session through
    /// SessionAccesser under the m_sessionkey prefix, so it survives rebinding and moving between
    /// grid pages.
    /// </summary>
    public class DamAuthDevice : System.Web.UI.UserControl
    {
        /// <summary>
        /// These protected fields are bound by ASP.NET to the markup controls with the same IDs
        /// when the control tree is built.
        /// </summary>
        protected Repeater asp_rptErrorDisp1;
        protected Panel asp_pnlErrorDisp1;
        protected Label asp_lblPasswordTitle;
        protected Label asp_lblSettingTableTitle;
        protected Label asp_lblSetPasswordHeader;
        protected Label asp_lblPasswordError;
        protected TextBox asp_txtSetPassword;
        protected HtmlTable Table1;
        protected LinkButton asp_lnbDataSet;
        protected Repeater asp_rptErrorDispGridView1;
        protected Panel asp_pnlErrorDispGridView1;
        protected ToolBar asp_toolBar;
        protected PagingNavigator asp_upperPagingNavigator;
        protected GridView asp_grvAuthDevice;
        protected Image asp_imgDeviceListTop;
        protected PagingNavigator asp_lowerPagingNavigator;

        /// <summary>
        /// sessionに保存するためのキー
        /// </summary>
        private string m_sessionkey = DamUILib.Constants_AuthDevice.PAGE_SESSION_KEY;
        /// <summary>
        /// Groups the upper and lower navigators, so that page size, current page and total count
        /// are set on both with one assignment. It is created anew in Page_Load on every request,
        /// so InitPage and the handlers that set CurrentPage need Page_Load to have run first.
        /// </summary>
        private PagingNavigators m_pagingNavis;
        /// <summary>
        /// This field is static, so one adapter serves every instance of the control; every
        /// on-screen text is looked up through it by key via the resourceManager property.
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager =
            new ResourceManagerAdapter
                ("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        /// <summary>
        /// Optional host callback, run at the end of saveData and selectAll after this control has
        /// written its own state; null means no callback is made.
        /// </summary>
        private DamUiLibrary.NotifySaveData m_NotifySaveData = null;

        /// <summary>
        /// Hides the inherited Profile and ApplicationInstance members and reads them from the
        /// current HttpContext instead; the cast throws when the profile is not a DefaultProfile.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        protected new System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        private IL10nResourceManager resourceManager
        {
            get { return m_resourceManager; }
        }

        /// <summary>
        /// ユーザID
        /// </summary>
        public long UserID
        {
            get
            {
                // Reads the user ID from the request context key "user id" and falls back to 0
                // when it is absent; that value is passed unchanged into every SmsAuthInfo and
                // GetAuthInfo call.
                return HttpContextKey.GetLong(HttpContext.Current, "user id", 0);
            }
        }

        /// <summary>
        /// パスワード表示用ダミー文字列取得
        /// </summary>
        private string DummyPassword
        {
            get
            {
                // Builds the mask shown in place of a stored password from three consecutive
                // copies of DUMMY_STRING. SaveInputPassword, SaveInputPasswordTable and the check
                // methods treat an exact match with this mask as meaning "unchanged", so the
                // password already saved is kept.
                StringBuilder sb = new StringBuilder();
                sb.Append(DamUILib.Constants_Common.DUMMY_STRING);
                sb.Append(DamUILib.Constants_Common.DUMMY_STRING);
                sb.Append(DamUILib.Constants_Common.DUMMY_STRING);
                return sb.ToString();
            }
        }

        /// <summary>
        /// パスワード欄で入力された値
        /// </summary>
        private string InputPassword
        {
            get
            {
                string inputPassword = String.Empty;

                // Returns an empty string when nothing is stored, so callers can test Length
                // without a null check; because the value lives in ViewState, it lasts only across
                // this page's postbacks.
                if (ViewState[DamUILib.Constants_AuthDevice.VIEWSTATE_INPUT_PASSWORD] != null)
                {
                    inputPassword = ViewState[DamUILib.Constants_AuthDevice.VIEWSTATE_INPUT_PASSWORD].ToString();
                }
                return inputPassword;
            }

            set
            {
                ViewState[DamUILib.Constants_AuthDevice.VIEWSTATE_INPUT_PASSWORD] = value;
            }
        }

        /// <summary>
        /// 一括設定エラーテーブル
        /// </summary>
        private Hashtable BatchSettingErrorHashTable
        {
            get
            {
                // Creates and stores an empty table on first read, so callers can index it and
                // call ContainsKey on it directly; each entry maps an error key to an ErrorType.
                if (ViewState[DamUILib.Constants_AuthDevice.VIEWSTATE_ERROR_HASHTABLE] == null)
                {
                    ViewState[DamUILib.Constants_AuthDevice.VIEWSTATE_ERROR_HASHTABLE] = new Hashtable();
                }
                return (Hashtable)ViewState[DamUILib.Constants_AuthDevice.VIEWSTATE_ERROR_HASHTABLE];
            }

            set
            {
                // Assigning null removes the ViewState entry, which is what ClearBatchSettingError
                // relies on; the next read starts again from an empty table.
                if (value == null)
                {
                    ViewState.Remove(DamUILib.Constants_AuthDevice.VIEWSTATE_ERROR_HASHTABLE);
                    return;
                }

                ViewState[DamUILib.Constants_AuthDevice.VIEWSTATE_ERROR_HASHTABLE] = value;
            }
        }

        /// <summary>
        /// GridViewエラーテーブル
        /// </summary>
        private Hashtable GridViewErrorHashTable
        {
            get
            {
                // Created lazily like the batch table, but keyed by the device ID string.
                // RowDataBound shows a row's error label when that row's ID is a key here, and
                // setErrorMsg builds the list summary from the values.
                if (ViewState[DamUILib.Constants_AuthDevice.VIEWSTATE_GRIDVIEW_ERROR_HASHTABLE] == null)
                {
                    ViewState[DamUILib.Constants_AuthDevice.VIEWSTATE_GRIDVIEW_ERROR_HASHTABLE] = new Hashtable();
                }

                return (Hashtable)ViewState[DamUILib.Constants_AuthDevice.VIEWSTATE_GRIDVIEW_ERROR_HASHTABLE];
            }

            set
            {
                // Null removes the entry entirely; InitPage uses this when the device settings are
                // reset.
                if (value == null)
                {
                    ViewState.Remove(DamUILib.Constants_AuthDevice.VIEWSTATE_GRIDVIEW_ERROR_HASHTABLE);
                    return;
                }

                ViewState[DamUILib.Constants_AuthDevice.VIEWSTATE_GRIDVIEW_ERROR_HASHTABLE] = value;
            }
        }

        /// <summary>
        /// 選択デバイス情報の一時保存コレクション取得、設定
        /// </summary>
        public Hashtable SelectedDeviceList
        {
            get
            {
                // Falls back to a new empty table when the session holds nothing or holds another
                // type; that fallback is not stored, so each later read gets a fresh empty table.
                // Keys are device ID strings and values are read as Device objects by
                // CheckPasswordList.
                Hashtable selectedDeviceList = new Hashtable();

                object item = SessionAccesser.GetData(m_sessionkey + DamUILib.Constants_AuthDevice.SESSION_SELECTED_DEVICE_LIST, this.Page);

                if (item != null && item is Hashtable)
                {
                    selectedDeviceList = (Hashtable)item;
                }
                return selectedDeviceList;
            }

            set
            {
                // The order matters here. The new table is stored first; clearDeletedInfo then
                // drops checks, passwords, results and errors for devices that are no longer in
                // it; finally initInputPasswordTable adds password entries for newly added
                // devices. Both of these steps read the list that was just stored.
                SessionAccesser.SetData(m_sessionkey + DamUILib.Constants_AuthDevice.SESSION_SELECTED_DEVICE_LIST, value, this.Page);
                clearDeletedInfo();
                initInputPasswordTable();
            }
        }

        public DamUiLibrary.NotifySaveData NotifySaveData
        {
            get
            {
                return m_NotifySaveData;
            }
            set
            {
                // Stores a new delegate bound to the given delegate's Invoke, so the field holds a
                // distinct delegate that calls the same targets; assigning null removes the
                // callback.
                if (value != null)
                {
                    m_NotifySaveData = new DamUiLibrary.NotifySaveData(value.Invoke);
                }
                else
                {
                    m_NotifySaveData = null;
                }
            }
        }

        /// <summary>
        /// Initialize
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // Tracing for this type is started with the information file name before Page_Load or
            // any other handler of this control runs.
            base.OnInit(e);
            SrvcTrace.TraceStart( typeof( DamAuthDevice ), InfoXMLFilePath.INFOMATION_XML_FILE_NAME );
        }

        /// <summary>
        /// Page_Load
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                // The navigator group lives in a plain field rather than in ViewState, so it is
                // rebuilt on every request; both navigators join it so that one assignment updates
                // both.
                m_pagingNavis = new PagingNavigators();

                m_pagingNavis.Add(asp_upperPagingNavigator);
                m_pagingNavis.Add(asp_lowerPagingNavigator);

                asp_upperPagingNavigator.RenderToolbarDiv = false;
                asp_lowerPagingNavigator.RenderToolbarDiv = false;

                // Label texts and the page size are assigned only on the first request; postbacks
                // rely on the values the controls carry over.
                if (!IsPostBack)
                {
                    //表示フラグの設定
                    initSetting();
                }

                //イベントハンドラの設定
                eventSetting();

                //ツールバーの設定
                settingToolbar();

                // Clears the "grid rebuilt" flag on every load. A handler that runs after
                // Page_Load and calls createGridView sets the flag to true, and OnPreRender then
                // skips a second build; when no such handler ran, OnPreRender builds the grid
                // itself.
                this.ViewState[DamUILib.Constants_Common.VIEWSTATE_IS_RELOADLIST] = null;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                // Any failure during load is handed to the host's error page through
                // RedirectErrorPage and is not rethrown.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Page_PreRender
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            try
            {
                // Null here means no handler rebuilt the grid in this request, for example after
                // the batch-setting click, which changes only session data.
                if (this.ViewState[DamUILib.Constants_Common.VIEWSTATE_IS_RELOADLIST] == null)
                {
                    //一覧作成
                    createGridView();
                }

                // The batch box is prefilled through its value attribute: empty when no batch
                // password has been typed, the mask otherwise. The real text is therefore never
                // written into the page, and a submitted mask is later swapped back for
                // InputPassword.
                if (InputPassword.Length == 0)
                {
                    asp_txtSetPassword.Attributes.Add("value", InputPassword);
                }
                else
                {
                    asp_txtSetPassword.Attributes.Add("value", DummyPassword);
                }

                // The marker next to the batch box is shown only while the batch error table still
                // holds the key set by checkPasswordBatchSetting.
                asp_lblPasswordError.Visible = this.BatchSettingErrorHashTable.ContainsKey("AuthDevice_BatchErrorPassword");

                // Runs last so that both summary panels reflect every error recorded by the
                // handlers in this request.
                setErrorMsg();
            }
            catch (SrvcDataBaseException dbex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(dbex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, dbex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 初期表示時の画面値設定
        /// </summary>
        private void initSetting()
        {
            // Fills every static label and button text from localized resources. It also sets the
            // page size from the request context key "paging page size", which defaults to 5 and
            // is cast directly to ItemsCountOfPage.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            // 認証設定-デバイス情報選択タイトル
            asp_lblPasswordTitle.Text = resourceManager.GetL10nString("DeviceAuth_PasswordTitle");

            // 認証設定-デバイス情報一覧タイトル
            asp_lblSettingTableTitle.Text = resourceManager.GetL10nString("DeviceAuth_SettingTableTitle");

            // 認証設定-パスワード入力タイトル
            asp_lblSetPasswordHeader.Text = resourceManager.GetL10nString("DeviceAuth_SetPasswordHeader");

            //認証設定-一括設定ボタン
            asp_lnbDataSet.Text = resourceManager.GetL10nString("DeviceAuth_Button_BatchSetting");

            // パスワード入力チェック に失敗しました。
            asp_lblPasswordError.Text = resourceManager.GetL10nString("Validaltion_Error_Flag");

            // ソートボタン上部
            asp_imgDeviceListTop.ToolTip = resourceManager.GetL10nString("asp_imgListTop_ToolTip");

            //1ページ表示件数
            m_pagingNavis.ItemsPerPage
                = (PagingNavigator.ItemsCountOfPage)HttpContextKey.GetInt(HttpContext.Current, "paging page size", 5);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }


        /// <summary>
        /// イベントハンドラ関連の設定を行う
        /// </summary>
        private void eventSetting()
        {
            // The grid and paging handlers are attached in code, so this must run on every
            // request, postbacks included, before postback events are raised; otherwise row
            // commands and paging clicks would not reach these methods.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            asp_grvAuthDevice.RowDataBound += new GridViewRowEventHandler(asp_grvAuthDeviceList_RowDataBound);
            asp_grvAuthDevice.RowCommand += new GridViewCommandEventHandler(asp_grvAuthDeviceList_RowCommand);
            m_pagingNavis.PagingChanged += new EventHandler(asp_pagingNavigator_PagingChanged);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// ツールバーを設定する
        /// </summary>
        private void settingToolbar()
        {
            // Adds the "select all" and "clear all" buttons on every request, so their click
            // handlers are wired again before postback events fire.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            // ツールバー共通
            asp_toolBar.AddButton(
                new ToolBarButton(
                    DamUILib.Constants_Common.TOOLBAR_SELECTALL
                    , resourceManager.GetL10nString("ToolBar_SelectAll")
                    , new EventHandler(selectAllButton_ClickEvent)));

            asp_toolBar.AddButton(
                new ToolBarButton(
                    DamUILib.Constants_Common.TOOLBAR_CLEARALL
                    , resourceManager.GetL10nString("ToolBar_ClearAll")
                    , new EventHandler(clearAllButton_ClickEvent)));

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 全て選択を押したときのイベントハンドラです
        /// </summary>
        private void selectAllButton_ClickEvent(Object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            // Both toolbar buttons share selectAll; only the checkbox state they request differs.
            this.selectAll(true);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 全て外すを押したときのイベントハンドラです
        /// </summary>
        private void clearAllButton_ClickEvent(Object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            this.selectAll(false);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 全て選択(外す)を押したときのイベントハンドラです
        /// </summary>
        private void selectAll(bool i_checkState)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            // Typed passwords on the current page are saved before any checkbox is changed.
            // saveCheckData is not called, because saveAllCheckData replaces the whole check list
            // afterwards anyway.
            this.SaveInputPassword();

            this.SaveInputPasswordTable();

            if (NotifySaveData != null)
            {
                NotifySaveData();
            }

            // When the grid holds only the placeholder row, whose ID label equals string_DummyRow,
            // the request becomes a clear, so no checks or stored IDs are created for an empty
            // list. This reads Rows[0], so at least one bound row is expected.
            if (string.Compare(((Label)asp_grvAuthDevice.Rows[0].FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_LABEL_ID)).Text, DamUILib.Constants_Common.string_DummyRow) == 0)
            {
                i_checkState = false;
            }

            // Only the visible page's checkboxes are set here; selection on other pages is covered
            // by the session list written next.
            foreach (GridViewRow row in asp_grvAuthDevice.Rows)
            {
                if (row != null)
                {
                    ((CheckBox)row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_CHECKBOX_ID_CHECK)).Checked = i_checkState;
                }
            }

            this.saveAllCheckData(i_checkState);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 検索条件で選択された有効、無効、状態不明のデバイスID一覧をセッションに保存する
        /// </summary>
        /// <param name="i_isChecked">チェック全て</param>
        private void saveAllCheckData(bool i_isChecked)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            // "Select all" stores the first column of every row in the view's full underlying
            // table, not just the current page, so devices on pages never shown are included.
            // "Clear all" removes the stored list completely.
            if (i_isChecked)
            {
                DataView devices = this.getViewData();
                ArrayList idList = new ArrayList();

                foreach (DataRow device in devices.Table.Rows)
                {
                    if (device != null)
                    {
                        idList.Add(device[0]);
                    }
                }

                SessionAccesser.SetData(
                    m_sessionkey + DamUILib.Constants_Common.session_CheckList,
                    idList,
                    this.Page);
            }
            else
            {
                SessionAccesser.RemoveData(m_sessionkey + DamUILib.Constants_Common.session_CheckList, this.Page);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// グリッドビューを作成する
        /// </summary>
        private void createGridView()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());
            try
            {
                // The flag is set before data is fetched, so OnPreRender skips another build in
                // this request even if this one fails and the caller turns the failure into the
                // error page.
                this.ViewState[DamUILib.Constants_Common.VIEWSTATE_IS_RELOADLIST] = true;

                DataView authList = this.getViewData();

                if (authList != null)
                {
                    // The paging total comes from the view's row count before binding;
                    // RowDataBound resets TotalItems to 0 when the only row turns out to be the
                    // placeholder.
                    m_pagingNavis.TotalItems = authList.Count;
                    asp_grvAuthDevice.PageSize = Convert.ToInt32(m_pagingNavis.ItemsPerPage);
                    asp_grvAuthDevice.DataSource = authList;
                    // DataBind raises RowDataBound for each row of the current page and recreates
                    // the row controls, which is why checks and masked passwords are reapplied
                    // from session right after it.
                    asp_grvAuthDevice.DataBind();

                    this.setCheckData();

                    this.setGridViewInputData();

                }
                // Runs even when no view is returned, so the batch button's click script always
                // matches the current selection.
                this.resetSetDataButton();
            }
            catch (SrvcDataBaseException dbex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(dbex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// グリッドビューに表示するデータを取得する
        /// </summary>
        private DataView getViewData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            DataView authList = new DataView();
            try
            {

                DataTable column = null;

                // The sort choice is kept in session. When none exists yet, an ascending sort on
                // the device name column with sort index 2 is created and stored, so header
                // rendering and later sort changes can find it.
                object sortData = SessionAccesser.GetData(m_sessionkey + DamUILib.Constants_Common.SESSION_SORT_DATA, this.Page);

                SortData sort = null;

                if (sortData != null && sortData is SortData)
                {
                    sort = (SortData)sortData;
                }
                else
                {
                    sort = new SortData(
                        DamUILib.Constants_Common.SORT_STATE_ASC,
                        DamUILib.Constants_Common.SORT_CSSCLASS_UP,
                        DamUILib.Constants_DeviceCreate.COLUMN_COMMON_AUTHLIST_DEVICENAME,
                        2);

                    SessionAccesser.SetData(m_sessionkey + DamUILib.Constants_Common.SESSION_SORT_DATA, sort, this.Page);
                }

                // The result table, with Undetermined filled in for selected devices not yet
                // tested, is passed to the grid builder along with the selected devices and the
                // stored sort column and direction.
                Hashtable resultList = getResultList();

                DeviceGridView authGridView = new DeviceGridView();

                authList = authGridView.CreateCommonAuthDeviceGridView(
                    ref column, sort.SortColumn, sort.SortState, this.Page, SelectedDeviceList, resultList);
            }
            catch (SrvcDataBaseException dbex)
            {
                // Both catch blocks only trace and rethrow; the calling handler turns the
                // exception into the error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(dbex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }

            return authList;
        }

        /// <summary>
        /// グリッドビューの描画時にラベルのテキストを設定する
        /// </summary>
        protected void asp_grvAuthDeviceList_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                // Header rows get localized column titles and the sort marker, and data rows get
                // error labels, the test button and result styling; other row types are left as
                // bound.
                if (e.Row.RowType.Equals(DataControlRowType.Header))
                {
                    //----------------------------------------------------------------------
                    // ヘッダ名称の設定
                    // 
                    // [備考：対象となるHeader要素]
                    //  名称
                    //  IPｱﾄﾞﾚｽ
                    //  IPv6ｱﾄﾞﾚｽ
                    //  ﾊﾟｽﾜｰﾄﾞ
                    //  結果
                    // ---------------------------------------------------------------------
                    LinkButton lnbName = (LinkButton)e.Row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_HEADER_LINKBUTTON_ID_NAME);
                    LinkButton lnbIpv4 = (LinkButton)e.Row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_HEADER_LINKBUTTON_ID_IPADDRESS);
                    LinkButton lnbIpv6 = (LinkButton)e.Row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_HEADER_LINKBUTTON_ID_IPV6ADDRESS);
                    Label lblPass = (Label)e.Row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_HEADER_LABEL_ID_PASSWORD);
                    LinkButton lnbRes = (LinkButton)e.Row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_HEADER_LINKBUTTON_ID_AUTHRESULT);

                    //各種テキストを設定


                    lnbName.Text = resourceManager.GetL10nString("DeviceAuth_asp_lnbDeviceName");
                    lnbIpv4.Text = resourceManager.GetL10nString("DeviceAuth_asp_lnbIP");
                    lnbIpv6.Text = resourceManager.GetL10nString("DeviceAuth_Asp_LnbIPv6");
                    lblPass.Text = resourceManager.GetL10nString("DeviceAuth_asp_lblPassWord");
                    lnbRes.Text = resourceManager.GetL10nString("DeviceAuth_asp_lnbResult");

                    // The CSS class held in the sort data is placed on the header cell at
                    // SortIndex, which marks the sorted column.
                    object sortData = SessionAccesser.GetData(m_sessionkey + DamUILib.Constants_Common.SESSION_SORT_DATA, this.Page);

                    if (sortData != null && sortData is SortData)
                    {
                        SortData sort = (SortData)sortData;
                        int sortIndex = sort.SortIndex;

                        // この項目はGridView外なので適正な位置を指定するために微修正
                        if (sortIndex == 8)
                            sortIndex = 3;
                        if (sortIndex == 9)
                            sortIndex = 4;
                        // For example, a stored index of 8 styles cell 3 and an index of 9 styles
                        // cell 4; the default index 2 and all other values are used as they are.
                        e.Row.Cells[sortIndex].CssClass = sort.SortCss;
                    }
                }
                else if (e.Row.RowType.Equals(DataControlRowType.DataRow))
                {
                    // The placeholder row carries string_DummyRow as its ID text. It is hidden and
                    // the navigators' total is set to 0, so an empty selection shows no rows and
                    // no pages.
                    if (string.Compare(((Label)e.Row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_LABEL_ID)).Text, DamUILib.Constants_Common.string_DummyRow) == 0)
                    {
                        e.Row.Visible = false;
                        m_pagingNavis.TotalItems = 0;
                        return;
                    }

                    // The ID label's text is the key used by the error table, the result table and
                    // the test button, so all three rely on the same string form of the device ID.
                    string deviceID = ((Label)e.Row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_LABEL_ID)).Text;
                    Label errorMsg = (Label)e.Row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_LABEL_ID_PASSWORD_ERROR);

                    errorMsg.Text = resourceManager.GetL10nString("Validaltion_Error_Flag");

                    // The error label's text is always filled, but the label is made visible only
                    // for devices that have an entry in GridViewErrorHashTable; otherwise its
                    // Visible setting is left untouched.
                    if (this.GridViewErrorHashTable.ContainsKey(deviceID))
                    {
                        errorMsg.Visible = true;
                    }

                    LinkButton lnbTestAuth = (LinkButton)e.Row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_LINKBUTTON_ID_TESTAUTH);

                    lnbTestAuth.Text = resourceManager.GetL10nString("Button_AuthenticationTest");

                    // The device ID travels in CommandArgument, and RowCommand parses it back with
                    // long.Parse.
                    lnbTestAuth.CommandArgument = deviceID;

                    Hashtable resultTable = this.getResultList();

                    // When the stored result is either AuthenticationFaild or
                    // AuthenticationSucceeded, the result label gets FAILER_CSS; CouldNotConnect,
                    // Undetermined and missing entries keep the label's existing class.
                    if (resultTable.ContainsKey(deviceID))
                    {
                        if (DamUILib.Constants_AuthDeviceListCtrl.Result.AuthenticationFaild.Equals(resultTable[deviceID]) ||
                            DamUILib.Constants_AuthDeviceListCtrl.Result.AuthenticationSucceeded.Equals(resultTable[deviceID]))
                        {
                            Label lblResult = (Label)e.Row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_LABEL_ID_AUTHRESULT);
                            lblResult.CssClass = DamUILib.Constants_AuthDevice.FAILER_CSS;
                        }
                    }

                    string lblName = ((Label)e.Row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_LABEL_NAME)).Text;

                    // The bound name text is HTML-encoded before rendering; an empty name is left
                    // as it is.
                    if (!String.IsNullOrEmpty(lblName))
                    {
                        ((Label)e.Row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_LABEL_NAME)).Text = DamUIUtility.HtmlEncode(lblName);
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// グリッドビューの操作が発生した場合    
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント属性情報</param>
        protected void asp_grvAuthDeviceList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                // Saving comes first so that the checks and passwords of the page being left are
                // in session before the grid is rebound at the end of this handler; the test below
                // also reads the password table this save has just updated.
                this.saveData();

                //認証テストボタン時
                if (string.Compare(e.CommandName, DamUILib.Constants_AuthDevice.COMMAND_NAME_TESTAUTHENTICATION) == 0)
                {
                    // The clicked button's parent cell, and that cell's parent row, locate the
                    // row's password box; if the chain is not a cell inside a row, the password
                    // stays empty and is validated as empty.
                    long deviceID = long.Parse(((LinkButton)e.CommandSource).CommandArgument);
                    Hashtable resultTable = this.getResultList();

                    string password = string.Empty;

                    LinkButton lnbTestAuth = (LinkButton)e.CommandSource;
                    TableCell cell = lnbTestAuth.Parent as TableCell;

                    if (cell != null)
                    {
                        TableRow row = cell.Parent as TableRow;

                        if (row != null)
                        {
                            password = ((TextBox)row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_TEXTBOX_ID_PASSWORD)).Text;
                        }
                    }

                    // checkPasswordOneRow returns true on error and resolves the mask by itself.
                    // The password sent to the test, however, is read again from the session
                    // table, so the stored value is used when the box shows the mask.
                    if (!this.checkPasswordOneRow(deviceID.ToString(), password))
                    {
                        Hashtable passwordTable = this.getPasswordTable();

                        // An entry for this device must exist in the table; a missing key makes
                        // ToString throw, and the catch below then sends the user to the error
                        // page.
                        string devicePassword = passwordTable[deviceID.ToString()].ToString();

                        DeviceAuthentication auth = new DeviceAuthentication();

                        // The record is built the same way as in GetDeviceAuthInfoList: user ID,
                        // device ID and password wrapped in SmsAuthInfo, with AuthKind.Sms.
                        SmsAuthInfo smsAuth = new SmsAuthInfo(this.UserID, deviceID, devicePassword);

                        auth.AuthSms = smsAuth;
                        auth.UserID = this.UserID;
                        auth.DeviceID = deviceID;
                        auth.AuthKind = AuthKind.Sms;

                        DeviceLogic deviceLogic = new DeviceLogic();

                        // DeviceLogic runs the check. Each of the three known outcomes is written
                        // into the result table under the device ID string; any other value leaves
                        // the previous result in place.
                        DamUILib.Constants_Common.TestAuthResult result = deviceLogic.AuthenticationCheck(auth);

                        switch (result)
                        {
                            case DamUILib.Constants_Common.TestAuthResult.CouldNotConnect:
                                resultTable[deviceID.ToString()] = DamUILib.Constants_AuthDeviceListCtrl.Result.CouldNotConnect;
                                break;

                            case DamUILib.Constants_Common.TestAuthResult.AuthenticationFaild:
                                resultTable[deviceID.ToString()] = DamUILib.Constants_AuthDeviceListCtrl.Result.AuthenticationFaild;
                                break;

                            case DamUILib.Constants_Common.TestAuthResult.AuthenticationSucceeded:
                                resultTable[deviceID.ToString()] = DamUILib.Constants_AuthDeviceListCtrl.Result.AuthenticationSucceeded;
                                break;
                        }
                    }
                    else
                    {
                        // A failed format check drops the stored result; getResultList refills it
                        // with Undetermined for as long as the device is still selected.
                        resultTable.Remove(deviceID.ToString());
                    }

                    // The table is written back to session so that the row's result shows after
                    // the grid is rebuilt below.
                    SessionAccesser.SetData(m_sessionkey + DamUILib.Constants_AuthDevice.SESSION_RESULTTABLE, resultTable, this.Page);
                }
                //ヘッダのリンクボタン押下時
                else
                {
                    // Any other command is treated as a click on a header sort link.
                    // CommandArgument must hold the column's sort index as an integer, and
                    // CommandName goes to SortFunction.Change, which updates the stored sort data;
                    // if no sort data is stored yet, the sort is left unchanged.
                    SortFunction sort = new SortFunction();
                    object sortData = SessionAccesser.GetData(m_sessionkey + DamUILib.Constants_Common.SESSION_SORT_DATA, this.Page);
                    if (sortData != null && sortData is SortData)
                    {
                        SortData column = (SortData)sortData;
                        sort.Change(Convert.ToInt32(e.CommandArgument.ToString()), e.CommandName, ref column);

                        SessionAccesser.SetData(m_sessionkey + DamUILib.Constants_Common.SESSION_SORT_DATA, column, this.Page);
                    }

                    // After a sort, the grid returns to the first page. GridView PageIndex counts
                    // from 0, while the navigators count from 1.
                    asp_grvAuthDevice.PageIndex = 0;
                    m_pagingNavis.CurrentPage = 1;
                }

                // Rebuilding here sets the reload flag, so OnPreRender does not bind the grid a
                // second time.
                this.createGridView();
            }
            catch (SrvcDataBaseException dbex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(dbex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, dbex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ページング切替時    
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント属性情報</param>
        protected void asp_pagingNavigator_PagingChanged(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                // Only senders that are a PagingNavigator are handled; any other sender is ignored
                // and no save or rebuild happens.
                if (sender is PagingNavigator)
                {
                    // チェック情報を保存する。
                    saveData();
                    //ページ番号を設定
                    if (((PagingNavigator)sender).CurrentPage != 0)
                    {
                        // The navigator page counts from 1 and GridView.PageIndex from 0, so
                        // CurrentPage 3 gives PageIndex 2. A CurrentPage of 0 leaves PageIndex
                        // where it was.
                        asp_grvAuthDevice.PageIndex = ((PagingNavigator)sender).CurrentPage - 1;
                    }
                    // 一覧を再取得した一覧を表示する
                    createGridView();
                }
            }
            catch (SrvcDataBaseException dbex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(dbex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, dbex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 一括設定ボタンの更新
        /// </summary>
        private void resetSetDataButton()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            // A different count between the IDs in the session list and the boxes checked on this
            // page means some selection lies on other pages; in that case an onclick script built
            // from the localized warning text is attached to the batch button. For example, 5 IDs
            // in session and 2 checked here adds the script, while 2 and 2 clears it.
            if (this.checkAnyPages())
            {
                asp_lnbDataSet.Attributes.Add(DamUILib.Constants_Common.JS_ONCLICK, DamUIUtility.GetSetAllDevicePassWordScript(resourceManager.GetL10nString("DeviceAuth_SetAllData_OtherPage_Message")));
            }
            else
            {
                // Clearing removes every attribute of the link, not only onclick.
                asp_lnbDataSet.Attributes.Clear();
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());

        }

        /// <summary>
        /// チェックボックスの状態をセッションの内容が一致するように変更する
        /// </summary>
        private void setCheckData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            // This only ever sets boxes to checked; rows whose IDs are not in the list keep the
            // state they got from binding. The match compares the ID label text against the list
            // items, so items must be stored as strings to match.
            object checkData = SessionAccesser.GetData(m_sessionkey + DamUILib.Constants_Common.session_CheckList, this.Page);

            if (checkData != null && checkData is ArrayList)
            {
                ArrayList checkList = (ArrayList)checkData;

                foreach (GridViewRow row in asp_grvAuthDevice.Rows)
                {
                    if (row != null)
                    {
                        string deviceID = ((Label)row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_LABEL_ID)).Text;

                        if (checkList.Contains(deviceID))
                        {
                            ((CheckBox)row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_CHECKBOX_ID_CHECK)).Checked = true;
                        }
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// チェックボックス情報をセッションに保存する
        /// </summary>
        private void saveCheckData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            //----------------------------------------------------------------
            // 選択情報を取得
            // 
            // [説明]
            // セッションより選択情報を取得する。
            // 空だった場合はから配列を生成する
            // ---------------------------------------------------------------
            object checkData = SessionAccesser.GetData(m_sessionkey + DamUILib.Constants_Common.session_CheckList, this.Page);

            ArrayList checkList = new ArrayList();

            if (checkData != null && checkData is ArrayList)
            {
                checkList = (ArrayList)checkData;
            }

            // Merges the visible page into the stored list: an unchecked box removes its ID, a
            // newly checked box adds its ID, and IDs of rows on other pages are untouched. For
            // example, a stored list of "1" and "7", with this page showing 1 and 2 and only 2
            // checked, becomes "7" and "2".
            foreach (GridViewRow row in asp_grvAuthDevice.Rows)
            {
                if (row != null)
                {
                    string deviceID = ((Label)row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_LABEL_ID)).Text;
                    bool isSelected = ((CheckBox)row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_CHECKBOX_ID_CHECK)).Checked;
                    bool lastState = checkList.Contains(deviceID);

                    if (isSelected == false && lastState != false)
                    {
                        checkList.Remove(deviceID);
                    }
                    else if (isSelected == true && lastState == false)
                    {
                        checkList.Add(deviceID);
                    }
                }
            }

            // An empty result removes the session key rather than storing an empty list; readers
            // treat a missing key as no selection.
            if (checkList.Count == 0)
            {
                SessionAccesser.RemoveData(m_sessionkey + DamUILib.Constants_Common.session_CheckList, this.Page);
            }
            else
            {
                SessionAccesser.SetData(m_sessionkey + DamUILib.Constants_Common.session_CheckList, checkList, this.Page);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 表内の情報を保存するメソッド
        /// </summary>
        public void SaveData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                // Public entry point for the host page; it runs the same save that this control's
                // own handlers run first.
                this.saveData();
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 表内の情報を保存する
        /// </summary>
        private void saveData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                // The order is: checkbox state, then the batch text box, then the per-row
                // passwords, and only then the host callback, so the callback sees all state
                // already saved.
                this.saveCheckData();
                this.SaveInputPassword();
                this.SaveInputPasswordTable();

                if (NotifySaveData != null)
                {
                    NotifySaveData();
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 一括設定ボタンの処理
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント属性情報</param>
        protected void asp_lnbDataSet_Click(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());
            try
            {
                // Saving first records the batch box text as InputPassword unless it is the mask,
                // which checkPasswordBatchSetting relies on to swap a submitted mask back.
                this.saveData();

                string password = asp_txtSetPassword.Text;

                // checkPasswordBatchSetting returns true on error and may replace the mask with
                // InputPassword through ref, so only a valid password reaches the checked devices.
                // The grid itself is rebuilt later, in OnPreRender.
                if (!this.checkPasswordBatchSetting(ref password))
                {
                    this.CollectiveSetData(password);
                }

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// パスワード一括設定欄のチェック
        /// </summary>
        /// <returns>
        /// true：エラー
        /// false：問題なし
        /// </returns>
        private bool checkPasswordBatchSetting(ref string i_password)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            bool isErrored = false;

            try
            {
                // An unchanged mask stands for the batch password typed earlier, so InputPassword
                // is checked in its place and handed back to the caller.
                if (string.Compare(this.DummyPassword, i_password) == 0)
                {
                    i_password = this.InputPassword;
                }

                // This runs after the swap, so any marker still present means the text around the
                // mask was edited rather than replaced. The error key is set, and no length or
                // format check follows.
                if (i_password.Contains(DamUILib.Constants_Common.DUMMY_STRING))
                {
                    //---------------------------------------------------------
                    // 前後に ＊＊＊ があれば「削除できない文字を使用しています。」
                    //-------------------------------------------------------
                    BatchSettingErrorHashTable["AuthDevice_BatchErrorPassword"]
                        = DamUILib.Constants_AuthDevice.ErrorType.PASSWORD_INVALID;
                    isErrored = true;
                }
                else
                {
                    //-------------------------------------------------
                    // パスワードの文字数制限を超えている場合、エラー
                    // 
                    // [備考]
                    // パスワードのエラー処理は固定なので以下で行う
                    // -------------------------------------------------

                    if (i_password.Length > DamUILib.Constants_AuthDevice.MAXLENGTH_PASSWORD)
                    {
                        // Text that is too long is not reported as a field error. The exception is
                        // caught below and passed to RedirectErrorPage, and the method then
                        // returns isErrored as it stood, which is false.
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Password value is over the limit.");
                        throw new SrvcGeneralException("Password value is over the limit.");
                    }

                    // A true result from CheckRegexStr against REGEX_PASSWORD is treated as a
                    // format error. A false result clears any earlier batch error, so the marker
                    // and summary disappear on the next render.
                    if (DamUIUtility.CheckRegexStr(i_password, DamUILib.Constants_AuthDevice.REGEX_PASSWORD))
                    {
                        //-----------------------------------------------------
                        // パスワードの形式エラーの場合
                        // [備考]同じく固定なので以下で行う
                        // ---------------------------------------------------
                        BatchSettingErrorHashTable["AuthDevice_BatchErrorPassword"]
                            = DamUILib.Constants_AuthDevice.ErrorType.PASSWORD_REGEX_ERROR;
                        isErrored = true;
                    }
                    else
                    {
                        BatchSettingErrorHashTable.Remove("AuthDevice_BatchErrorPassword");
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }

            return isErrored;
        }

        /// <summary>
        /// 一行分のパスワードチェック
        /// </summary>
        /// <param name="i_deviceID">デバイスID</param>
        /// <param name="i_password">パスワード</param>
        /// <returns>
        /// true：エラー
        /// false：問題なし
        /// </returns>
        private bool checkPasswordOneRow(string i_deviceID, string i_password)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            // Starts as true, so every path except a passing check reports an error, including the
            // exception path.
            bool isErrored = true;
            try
            {
                //--------------------------------------------------------
                // ダミー文字と同じものが入力されている場合、
                // デバイスIDに該当する保存済みのパスワードを使う
                // ---------------------------------------------------------
                if (this.DummyPassword.Equals(i_password))
                {
                    // When the mask is submitted, the device's stored password is validated
                    // instead. A missing or non-string entry leaves the mask itself in place, and
                    // the mask then fails the marker check below as PASSWORD_INVALID.
                    Hashtable passwordTable = this.getPasswordTable();

                    if (passwordTable[i_deviceID] is string)
                    {
                        i_password = (string)passwordTable[i_deviceID];
                    }

                }

                //--------------------------------
                // パスワードエラーチェック
                // 
                //--------------------------------

                if (i_password.Contains(DamUILib.Constants_Common.DUMMY_STRING))
                {
                    //---------------------------------------------------------
                    // 前後に ＊＊＊ があれば「削除できない文字を使用しています。」
                    //-------------------------------------------------------
                    this.addErrorFlag(
                        this.GridViewErrorHashTable,
                        i_deviceID,
                        DamUILib.Constants_AuthDevice.ErrorType.PASSWORD_INVALID);
                }
                else
                {
                    //-------------------------------------------------
                    // パスワードの文字数制限を超えている場合、エラー
                    // 
                    // [備考]
                    // パスワードのエラー処理は固定なので以下で行う
                    // -------------------------------------------------

                    if (i_password.Length > DamUILib.Constants_AuthDevice.MAXLENGTH_PASSWORD)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Password value is over the limit.");
                        throw new SrvcGeneralException("Password value is over the limit.");
                    }

                    // Errors are recorded per device in GridViewErrorHashTable, which RowDataBound
                    // and setErrorMsg read; a passing password removes that device's entry.
                    if (DamUIUtility.CheckRegexStr(i_password, DamUILib.Constants_AuthDevice.REGEX_PASSWORD))
                    {
                        //-----------------------------------------------------
                        // パスワードの形式エラーの場合
                        // [備考]同じく固定なので以下で行う
                        // ---------------------------------------------------
                        this.addErrorFlag(
                            this.GridViewErrorHashTable,
                            i_deviceID,
                            DamUILib.Constants_AuthDevice.ErrorType.PASSWORD_REGEX_ERROR);
                    }
                    else
                    {
                        this.removeErrorFlag(this.GridViewErrorHashTable, i_deviceID);
                        isErrored = false;
                    }
                }

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }

            return isErrored;
        }


        /// <summary>
        /// 子コントロールから呼び出しメソッド
        /// リストに対する設定でエラーがないか
        /// </summary>
        /// <returns>
        /// true：エラーなし
        /// false：エラーあり
        /// </returns>
        public bool CheckGridViewPassword()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            bool isErrored = false;

            try
            {
                // Returns CheckPasswordList's result unchanged: true when every selected device
                // passed, false when at least one did not or when an exception occurred here.
                isErrored = CheckPasswordList();

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }

            return isErrored;
        }


        /// <summary>
        /// 選択デバイスから入力したパスワードを全てチェック
        /// </summary>
        private bool CheckPasswordList()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            bool isSucceeded = true;
            try
            {
                // Validates the stored passwords of all selected devices across every page, not
                // the visible text boxes, so any unsaved input on the current page is not seen
                // until SaveData has run.
                Hashtable passwordList = this.getPasswordTable();

                foreach (DataAccess.Model.Device item in SelectedDeviceList.Values)
                {
                    if (item != null)
                    {
                        // The device key is turned into a string to match the keys of the password
                        // table and GridViewErrorHashTable; a device with no stored entry is
                        // checked as an empty password.
                        string deviceID = ((BaseInfo)item).Key.ToString();

                        string password = string.Empty;

                        if (passwordList.ContainsKey(deviceID) && passwordList[deviceID] is string)
                        {
                            password = (string)passwordList[deviceID];
                        }

                        if (password.Contains(DamUILib.Constants_Common.DUMMY_STRING))
                        {
                            //---------------------------------------------------------
                            // 前後に ＊＊＊ があれば「削除できない文字を使用しています。」
                            //-------------------------------------------------------
                            this.addErrorFlag(GridViewErrorHashTable, deviceID,
                                DamUILib.Constants_AuthDevice.ErrorType.PASSWORD_INVALID);

                            // Unlike the one-row check, the loop continues after a failure, so
                            // each selected device gets its own error flag.
                            isSucceeded = false;
                        }
                        else
                        {
                            //-------------------------------------------------
                            // パスワードの文字数制限を超えている場合、エラー
                            // 
                            // [備考]
                            // パスワードのエラー処理は固定なので以下で行う
                            // -------------------------------------------------

                            if (password.Length > DamUILib.Constants_AuthDevice.MAXLENGTH_PASSWORD)
                            {
                                // An overlong password ends the loop. The catch below requests the
                                // error page, and isSucceeded is returned as it stood, so devices
                                // after this one are not checked.
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Password value is over the limit.");
                                throw new SrvcGeneralException("Password value is over the limit.");
                            }

                            if (DamUIUtility.CheckRegexStr(password, DamUILib.Constants_AuthDevice.REGEX_PASSWORD))
                            {
                                //-----------------------------------------------------
                                // パスワードの形式エラーの場合
                                // [備考]同じく固定なので以下で行う
                                // ---------------------------------------------------
                                this.addErrorFlag(GridViewErrorHashTable, deviceID,
                                    DamUILib.Constants_AuthDevice.ErrorType.PASSWORD_REGEX_ERROR);

                                isSucceeded = false;
                            }
                            else
                            {
                                this.removeErrorFlag(GridViewErrorHashTable, deviceID);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }

            return isSucceeded;
        }

        /// <summary>
        /// 渡された情報をエラーコレクションに
        /// </summary>
        /// <param name="i_errorList">追加先</param>
        /// <param name="i_deviceID">デバイスID</param>
        /// <param name="i_errorType">エラーの種類</param>
        private void addErrorFlag(Hashtable i_errorList, string i_deviceID, DamUILib.Constants_AuthDevice.ErrorType i_errorType)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            // Indexer assignment adds or replaces, so a device keeps only its latest error type.
            i_errorList[i_deviceID] = i_errorType;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 渡された情報をエラーコレクションから
        /// </summary>
        /// <param name="i_errorList">対象エラーリスト</param>
        /// <param name="i_deviceID">デバイスID</param>
        private void removeErrorFlag(Hashtable i_errorList, string i_deviceID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            // A device with no entry is left as it is.
            if (i_errorList.ContainsKey(i_deviceID))
            {
                i_errorList.Remove(i_deviceID);
            }


            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// エラーの際のメッセージを取得、設定
        /// </summary>
        private void setErrorMsg()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            //-------------------------
            // 一括設定エラー
            // ------------------------
            DataTable batchSettingErrorMsg = new DataTable();

            // Each panel shows at most one summary line. PASSWORD_INVALID anywhere in the table
            // takes priority over PASSWORD_REGEX_ERROR, which is shown only when no marker error
            // exists. For example, device 1 with a marker error and device 2 with a format error
            // produce only the delete-error message.
            batchSettingErrorMsg.Columns.Add("Summary");

            if (this.BatchSettingErrorHashTable.ContainsValue(DamUILib.Constants_AuthDevice.ErrorType.PASSWORD_INVALID))
            {
                //------------------------------------------
                // パスワードを削除できませんでした。
                // 
                // [備考]
                // 全体のエラー処理は固定なので以下で行う
                // ----------------------------------------
                DataRow row = batchSettingErrorMsg.NewRow();

                row["Summary"] = resourceManager.GetL10nString("DeviceAuth_ErrorMessage_PasswordDeleteError");

                batchSettingErrorMsg.Rows.Add(row);

            }
            else if (this.BatchSettingErrorHashTable.ContainsValue(DamUILib.Constants_AuthDevice.ErrorType.PASSWORD_REGEX_ERROR))
            {
                //-----------------------------------
                // パスワードの形式が正しくない
                // -----------------------------------
                DataRow row = batchSettingErrorMsg.NewRow();

                row["Summary"] = resourceManager.GetL10nString("DeviceAuth_ErrorMessage_PasswordRegexError");

                batchSettingErrorMsg.Rows.Add(row);
            }

            // The repeater is bound only when there is a message; otherwise the panel is hidden
            // and the repeater keeps whatever it held before.
            if (batchSettingErrorMsg.Rows.Count > 0)
            {
                asp_rptErrorDisp1.DataSource = batchSettingErrorMsg;
                asp_rptErrorDisp1.DataBind();

                asp_pnlErrorDisp1.Visible = true;
            }
            else
            {
                asp_pnlErrorDisp1.Visible = false;
            }

            //---------------------
            // リストに対してのエラー
            // ---------------------
            DataTable gridViewErrorMsg = new DataTable();
            // The list panel follows the same priority, built from GridViewErrorHashTable instead.
            gridViewErrorMsg.Columns.Add("Summary");


            if (this.GridViewErrorHashTable.ContainsValue(DamUILib.Constants_AuthDevice.ErrorType.PASSWORD_INVALID))
            {
                //------------------------------------------
                // パスワードを削除できませんでした。
                // 
                // [備考]
                // 全体のエラー処理は固定なので以下で行う
                // ----------------------------------------
                DataRow row = gridViewErrorMsg.NewRow();

                row["Summary"] = resourceManager.GetL10nString("DeviceAuth_ErrorMessage_PasswordDeleteError");

                gridViewErrorMsg.Rows.Add(row);

            }
            else if (this.GridViewErrorHashTable.ContainsValue(DamUILib.Constants_AuthDevice.ErrorType.PASSWORD_REGEX_ERROR))
            {
                //-----------------------------------
                // パスワードの形式が正しくない
                // -----------------------------------
                DataRow row = gridViewErrorMsg.NewRow();

                row["Summary"] = resourceManager.GetL10nString("DeviceAuth_ErrorMessage_PasswordRegexError");

                gridViewErrorMsg.Rows.Add(row);
            }

            if (gridViewErrorMsg.Rows.Count > 0)
            {
                asp_rptErrorDispGridView1.DataSource = gridViewErrorMsg;
                asp_rptErrorDispGridView1.DataBind();

                asp_pnlErrorDispGridView1.Visible = true;
            }
            else
            {
                asp_pnlErrorDispGridView1.Visible = false;
            }


            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 一括設定でのエラーリストを解放する
        /// </summary>
        public void ClearBatchSettingError()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                // Drops the whole batch error table through the property's null branch, which
                // hides the batch marker and summary on the next render.
                this.BatchSettingErrorHashTable = null;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// エラーページに遷移する
        /// </summary>
        /// <param name="i_message">メッセージ</param>
        /// <param name="i_isWriteSystemLog">SystemLogへの書き込みを行うか</param>
        /// <param name="i_ex">例外(書き込みを行わない場合、Nullを指定)</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            // Only a host page that implements IPageChange can show the error page; with any other
            // page this only traces, and the caller carries on.
            if (this.Page is IPageChange)
            {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// テキストボックスの内容をセッションに保存する
        /// </summary>
        private void SaveInputPassword()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                // A submitted mask keeps the earlier batch password; any other text, including an
                // empty box, replaces it.
                if (string.Compare(asp_txtSetPassword.Text, this.DummyPassword) != 0)
                {
                    this.InputPassword = asp_txtSetPassword.Text;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }

        }

        /// <summary>
        /// デバイスIDから入力パスワードを検索できるテーブルをセッションから取得
        /// </summary>
        /// <returns>
        /// キー：デバイスID
        /// バリュー：入力されたパスワード
        /// </returns>
        private Hashtable getPasswordTable()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            Hashtable passwordTable = new Hashtable();

            try
            {
                // Returns the session table when present, otherwise a new empty one that is not
                // stored; SaveInputPasswordTable and CollectiveSetData write their changes back
                // with SetData.
                object item = SessionAccesser.GetData(
                    m_sessionkey + DamUILib.Constants_AuthDevice.SESSION_INPUT_PASSWORD_TABLE, this.Page);

                if (item != null && item is Hashtable)
                {
                    passwordTable = (Hashtable)item;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }

            return passwordTable;
        }

        /// <summary>
        /// デバイスIDから認証テスト結果を検索できるテーブルをセッションから取得
        /// </summary>
        /// <returns>
        /// キー：デバイスID
        /// バリュー：認証テスト結果
        /// </returns>
        private Hashtable getResultList()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            Hashtable resultTable = new Hashtable();

            object item = SessionAccesser.GetData(
                    m_sessionkey + DamUILib.Constants_AuthDevice.SESSION_RESULTTABLE, this.Page);

            if (item != null && item is Hashtable)
            {
                resultTable = (Hashtable)item;
            }

            // Each selected device gets an Undetermined entry unless it already has a result, so
            // every selected row has a value. The added entries are not written to session here;
            // RowCommand stores the table after a test.
            if (SelectedDeviceList.Keys != null)
            {
                foreach (string deviceID in SelectedDeviceList.Keys)
                {
                    if (!String.IsNullOrEmpty(deviceID) && !resultTable.ContainsKey(deviceID))
                    {
                        resultTable[deviceID] = DamUILib.Constants_AuthDeviceListCtrl.Result.Undetermined;
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());

            return resultTable;
        }

        /// <summary>
        /// 画面で入力されたパスワードを、デバイスIDで検索できるテーブルとしてセッションに保存する
        /// </summary>
        private void SaveInputPasswordTable()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                Hashtable passwordTable = this.getPasswordTable();

                foreach (GridViewRow row in asp_grvAuthDevice.Rows)
                {
                    if (row != null)
                    {
                        string deviceID = ((Label)row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_LABEL_ID)).Text;

                        // Only devices in SelectedDeviceList are stored. A box still showing the
                        // mask is skipped so the stored password stays, and an emptied box stores
                        // an empty string.
                        if (this.SelectedDeviceList.ContainsKey(deviceID))
                        {
                            string password = ((TextBox)row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_TEXTBOX_ID_PASSWORD)).Text;

                            if (string.Compare(password, this.DummyPassword) != 0)
                            {
                                passwordTable[deviceID] = password;
                            }
                        }
                    }
                }

                // The table is written back even when nothing changed. Any exception is rethrown,
                // leaving the redirect to the calling handler.
                SessionAccesser.SetData(
                    m_sessionkey + DamUILib.Constants_AuthDevice.SESSION_INPUT_PASSWORD_TABLE, passwordTable, this.Page);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// テキストボックスに入力されたパスワードを一括設定で入力する内容でセッションに格納する
        /// </summary>
        /// <param name="i_password">入力されたパスワード</param>
        private void CollectiveSetData(string i_password)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                object checkData = SessionAccesser.GetData(m_sessionkey + DamUILib.Constants_Common.session_CheckList, this.Page);
                ArrayList checkList = new ArrayList();

                if (checkData != null && checkData is ArrayList)
                {
                    checkList = (ArrayList)checkData;

                    // Every checked ID, including IDs on pages not shown, receives the batch
                    // password, while other devices' entries stay as they were. With no list or an
                    // empty list nothing changes. For example, checks on "3" and "8" with password
                    // p set both of those entries to p.
                    if (checkList.Count != 0)
                    {
                        Hashtable passwordTable = getPasswordTable();

                        foreach (string deviceID in checkList)
                        {
                            if (deviceID != null)
                            {
                                passwordTable[deviceID] = i_password;
                            }
                        }

                        SessionAccesser.SetData(m_sessionkey + DamUILib.Constants_AuthDevice.SESSION_INPUT_PASSWORD_TABLE, passwordTable, this.Page);
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 入力された認証情報を画面に展開する
        /// </summary>
        private void setGridViewInputData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                Hashtable passwordTable = getPasswordTable();

                // Each row's box first gets an empty value attribute, then the mask if the device
                // has a non-empty stored password. A real password is therefore never rendered,
                // and a device with an empty password shows an empty box.
                foreach (GridViewRow row in asp_grvAuthDevice.Rows)
                {
                    if (row != null)
                    {
                        string deviceID = ((Label)row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_LABEL_ID)).Text;
                        ((TextBox)row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_TEXTBOX_ID_PASSWORD)).Attributes.Add("value", string.Empty);

                        string password = string.Empty;

                        if (passwordTable.ContainsKey(deviceID) && passwordTable[deviceID] is string)
                        {
                            password = (string)passwordTable[deviceID];
                        }

                        if (password != null && string.Compare(password, string.Empty) != 0)
                        {
                            ((TextBox)row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_TEXTBOX_ID_PASSWORD)).Attributes.Add("value", this.DummyPassword);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// セッション内の選択数と画面上の選択数を照合し、画面外にも選択があるかを確認する
        /// </summary>
        /// <returns>
        /// true：画面上の選択数とセッション内の選択数が異なる
        /// false：画面上の選択数とセッション内の選択数が一致する
        /// </returns>
        private bool checkAnyPages()
        {
            // Counts the checked boxes on the visible page and compares that with the number of
            // IDs in the session list, where a missing list counts as 0. Only the two counts are
            // compared, so the result is true exactly when they differ.
            bool isError = false;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            int checkedCount = 0;

            foreach (GridViewRow row in asp_grvAuthDevice.Rows)
            {
                if (row != null)
                {
                    bool isSelected = ((CheckBox)row.FindControl(DamUILib.Constants_AuthDevice.CONTROL_ITEM_CHECKBOX_ID_CHECK)).Checked;

                    if (isSelected)
                    {
                        checkedCount++;
                    }
                }
            }

            object checkData = SessionAccesser.GetData(
                m_sessionkey + DamUILib.Constants_Common.session_CheckList, this.Page);

            ArrayList checkList = new ArrayList();

            if (checkData != null && checkData is ArrayList)
            {
                checkList = (ArrayList)checkData;
            }

            if (!checkList.Count.Equals(checkedCount))
            {
                isError = true;
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());


            return isError;
        }

        /// <summary>
        /// 管理対象から外れたデバイスの情報をクリアする
        /// 
        /// [備考]
        ///  エラー情報やチェックボックスのチェック、ログインパスワード、認証テスト結果のデータを削除する
        /// </summary>
        private void clearDeletedInfo()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            // Prunes the four per-device stores against the new selection; the SelectedDeviceList
            // setter has already stored it, so each ContainsKey check uses the new list.
            this.clearDeletedGridViewErrorHashTable();

            this.clearDeletedCheckData();

            this.clearDeletedPasswordTable();

            clearDeletedResultTable();

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// GridViewErrorHashTableの管理対象から外れたデバイスの情報をクリアする
        /// </summary>
        private void clearDeletedGridViewErrorHashTable()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            // Keys to drop are collected first and removed in a second loop, because changing a
            // Hashtable while enumerating its keys makes the enumerator throw. The same two-pass
            // pattern is used for the check list, the password table and the result table.
            List<String> deleteList = new List<string>();

            foreach (string key in GridViewErrorHashTable.Keys)
            {
                if (key != null && !SelectedDeviceList.ContainsKey(key))
                {
                    deleteList.Add(key);
                }
            }

            foreach (string deleteKey in deleteList)
            {
                if (deleteKey != null)
                {
                    GridViewErrorHashTable.Remove(deleteKey);
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// セッションのチェック結果データの管理対象から外れたデバイスの情報をクリアする
        /// </summary>
        private void clearDeletedCheckData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            object item = SessionAccesser.GetData(m_sessionkey + DamUILib.Constants_Common.session_CheckList, this.Page);
            ArrayList checkList = new ArrayList();

            if (item != null && item is ArrayList)
            {
                checkList = (ArrayList)item;
            }

            List<String> deleteList = new List<string>();

            foreach (string key in checkList)
            {
                if (key != null && !SelectedDeviceList.ContainsKey(key))
                {
                    deleteList.Add(key);
                }
            }

            foreach (string deleteKey in deleteList)
            {
                if (deleteKey != null)
                {
                    checkList.Remove(deleteKey);
                }
            }

            // The pruned list is written back even when it is empty, whereas saveCheckData removes
            // the key in that case.
            SessionAccesser.SetData(m_sessionkey + DamUILib.Constants_Common.session_CheckList, checkList, this.Page);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// PasswordTableの管理対象から外れたデバイスの情報をクリアする
        /// </summary>
        private void clearDeletedPasswordTable()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            Hashtable passwordTable = new Hashtable();

            object item = SessionAccesser.GetData(
                    m_sessionkey + DamUILib.Constants_AuthDevice.SESSION_INPUT_PASSWORD_TABLE, this.Page);

            if (item != null && item is Hashtable)
            {
                passwordTable = (Hashtable)item;
            }

            List<String> deleteList = new List<string>();

            foreach (string key in passwordTable.Keys)
            {
                if (key != null && !SelectedDeviceList.ContainsKey(key))
                {
                    deleteList.Add(key);
                }
            }

            foreach (string deleteKey in deleteList)
            {
                if (deleteKey != null)
                {
                    passwordTable.Remove(deleteKey);
                }
            }

            // Stored passwords of deselected devices are dropped, so GetDeviceAuthInfoList no
            // longer returns records for them.
            SessionAccesser.SetData(m_sessionkey + DamUILib.Constants_AuthDevice.SESSION_INPUT_PASSWORD_TABLE, passwordTable, this.Page);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// ResultTableから外れたデバイスの情報をクリアする
        /// </summary>
        private void clearDeletedResultTable()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            Hashtable resultTable = new Hashtable();

            object item = SessionAccesser.GetData(
                    m_sessionkey + DamUILib.Constants_AuthDevice.SESSION_RESULTTABLE, this.Page);

            if (item != null && item is Hashtable)
            {
                resultTable = (Hashtable)item;
            }

            List<String> deleteList = new List<string>();

            foreach (string key in resultTable.Keys)
            {
                if (key != null && !SelectedDeviceList.ContainsKey(key))
                {
                    deleteList.Add(key);
                }
            }

            foreach (string deleteKey in deleteList)
            {
                if (deleteKey != null)
                {
                    resultTable.Remove(deleteKey);
                }
            }

            // Results of deselected devices are removed; selected devices without a result are
            // refilled as Undetermined by getResultList when the table is read.
            SessionAccesser.SetData(m_sessionkey + DamUILib.Constants_AuthDevice.SESSION_RESULTTABLE, resultTable, this.Page);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 入力認証情報テーブルを初期化する
        /// 
        /// [備考：下記のタイミングで実行する]
        /// 選択デバイスが変更されたタイミング
        /// </summary>
        private void initInputPasswordTable()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                // Each newly selected device gets an empty password entry and is gathered for a
                // single lookup. Devices that already have an entry keep it, so passwords typed
                // earlier are not overwritten. For example, a selection of "10" and "11", with
                // "10" already stored, looks up only 11.
                Hashtable passwordTable = getPasswordTable();
                List<Int64> deviceIDList = new List<Int64>();

                if (SelectedDeviceList.Keys != null)
                {
                    foreach (string deviceID in SelectedDeviceList.Keys)
                    {
                        if (!String.IsNullOrEmpty(deviceID) && !passwordTable.ContainsKey(deviceID))
                        {
                            passwordTable[deviceID] = string.Empty;
                            // long.Parse requires each new key to be a numeric string; a
                            // non-numeric key throws and is sent to the error page.
                            deviceIDList.Add(long.Parse(deviceID));
                        }
                    }
                }
                if (deviceIDList.Count != 0)
                {
                    DeviceLogic logic = new DeviceLogic();

                    // Passwords returned by GetAuthInfo replace the empty placeholders, keyed by
                    // the string of each record's TargetId; devices with no record or no SMS info
                    // keep the empty string.
                    List<DeviceAuthentication> authList = logic.GetAuthInfo(deviceIDList, this.UserID, true);

                    foreach (DeviceAuthentication auth in authList)
                    {
                        if (auth != null && auth.AuthSms != null)
                        {
                            long deviceID = auth.AuthSms.TargetId;
                            string password = auth.AuthSms.Password;

                            passwordTable[deviceID.ToString()] = password;
                        }
                    }
                }
            }
            catch (SrvcDataBaseException dbex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(dbex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, dbex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 保存用の認証情報リストを作成する
        /// </summary>
        /// <returns>認証情報リスト</returns>
        public List<DeviceAuthentication> GetDeviceAuthInfoList()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            List<DeviceAuthentication> authList = new List<DeviceAuthentication>();

            try
            {
                Hashtable passwordTable = getPasswordTable();

                // Produces one SMS authentication record per entry in the password table, empty
                // passwords included. Each key goes through Convert.ToInt64, so it must be
                // numeric.
                foreach (string deviceID in passwordTable.Keys)
                {
                    if (deviceID != null)
                    {
                        DeviceAuthentication auth = new DeviceAuthentication();

                        SmsAuthInfo smsAuth = new SmsAuthInfo(this.UserID, Convert.ToInt64(deviceID), passwordTable[deviceID].ToString());

                        auth.AuthSms = smsAuth;
                        auth.UserID = this.UserID;
                        auth.DeviceID = Convert.ToInt64(deviceID);
                        auth.AuthKind = AuthKind.Sms;

                        authList.Add(auth);
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                // On failure the error page is requested, and the records built so far are
                // returned.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());

            }

            return authList;
        }

        /// <summary>
        /// ページを初期化する
        /// </summary>
        /// <param name="i_initCollection">入力パスワードを初期化するか</param>
        /// <param name="i_initAuthDeviceList">デバイスの認証設定データをクリアするか</param>
        public void InitPage(bool i_initCollection, bool i_initAuthDeviceList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceInString());

            try
            {
                // The two resets are independent. The first clears the batch password so the box
                // renders empty. The second drops checks, list errors, stored passwords and
                // results, and moves to the first page. SelectedDeviceList and the sort order are
                // kept. Because this uses m_pagingNavis, it must run after Page_Load has created
                // it.
                if (i_initCollection)
                {
                    //入力パスワード初期化
                    InputPassword = string.Empty;
                }
                if (i_initAuthDeviceList)
                {
                    //認証設定デバイス情報関連をクリア
                    SessionAccesser.RemoveData(m_sessionkey + DamUILib.Constants_Common.session_CheckList, this.Page);
                    // Through the property's null branch, this removes the ViewState entry rather
                    // than storing an empty table.
                    GridViewErrorHashTable = null;
                    SessionAccesser.RemoveData(m_sessionkey + DamUILib.Constants_AuthDevice.SESSION_INPUT_PASSWORD_TABLE, this.Page);
                    SessionAccesser.RemoveData(m_sessionkey + DamUILib.Constants_AuthDevice.SESSION_RESULTTABLE, this.Page);
                    asp_grvAuthDevice.PageIndex = 0;
                    m_pagingNavis.CurrentPage = 1;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FLOW, SrvcTrace.TraceOutString());
            }
        }
    }
}
