/*
 * Shows application, native-option and package licenses in a paged, sortable GridView, with a type
 * filter and a toolbar for select all, clear all, add, delete and export. View state holds the
 * settings: the selection-column type, the visible columns, the toolbar items and the chosen
 * filter. Session holds the sort state and the list of checked rows, each under m_sessionkey plus
 * a suffix. On each request Page_Load registers both pagers, subscribes the paging handler, builds
 * the toolbar and clears a reload flag; handlers that change data call createGridView, which sets
 * the flag, and OnPreRender builds the grid only while the flag is still clear. Checked rows are
 * tracked as keys built from each row's type, id and archive labels: saveCheckList merges them
 * into session before paging, filtering or acting, prunes them against the database, and
 * setCheckBox re-applies them after each bind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.ToolBar;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.Utility;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License
{
    /// <summary>
    /// DamLicenseListCtrlユーザコントロールクラス
    /// </summary>
    public class DamLicenseListCtrl : System.Web.UI.UserControl
    {
        #region コントロール

        protected Label asp_lblViewSelect;
        /// <summary>
        /// Filter dropdown whose item values are LicenseType names;
        /// asp_drpViewSelect_SelectedIndexChanged reads them back to set SelectedLicenseType.
        /// </summary>
        protected DropDownList asp_drpViewSelect;
        protected HtmlGenericControl asp_divFiltersBar;
        /// <summary>
        /// Bound only by exportButton_ClickEvent, to a one-row table holding the duplicate-name
        /// message, which appears inside div_errorMessage.
        /// </summary>
        protected Repeater asp_lptValSummary;
        /// <summary>
        /// Hidden by the delete, add and filter handlers, and shown only when an export finds two
        /// selected items sharing a name.
        /// </summary>
        protected Panel div_errorMessage;
        protected Label asp_lblWarningMessage;
        /// <summary>
        /// Shown or hidden by getDataFromDB only while VisibleWarningMessage is true; otherwise its
        /// visibility is left as it was.
        /// </summary>
        protected HtmlGenericControl div_warningMessage;
        /// <summary>
        /// Set on every render by setGridViewTitle according to SelectedLicenseType.
        /// </summary>
        protected Label asp_lblGridViewTitle;
        /// <summary>
        /// Filled twice in a request that builds the grid: first by settingToolbar in Page_Load,
        /// then by reSettingToolbar after binding, which clears it and adds the final buttons with
        /// icons and scripts.
        /// </summary>
        protected ToolBar asp_toolBar;
        /// <summary>
        /// Both pagers are added to m_pagingNavis in Page_Load, so page size, total count and
        /// current page set on the collection reach the upper and lower navigator alike.
        /// </summary>
        protected PagingNavigator asp_upperPagingNavigator;
        /// <summary>
        /// Column 0 holds radio buttons and column 1 check boxes; the other columns are addressed
        /// by the numeric value of dt_LicenseColumn, so the markup order and the enum values must
        /// agree.
        /// </summary>
        protected GridView asp_grvLicenseList;
        protected System.Web.UI.WebControls.Image asp_imgLicenseListTop;
        protected PagingNavigator asp_lowerPagingNavigator;

        #endregion

        #region Private変数

        /// <summary>Pagingナビゲーターインスタンス</summary>
        private PagingNavigators m_pagingNavis;

        /// <summary>Sessionキー</summary>
        private string m_sessionkey = Constants_LicenseListCtrl.PAGE_SESSION_KEY;

        /// <summary>リソース情報</summary>
        private static readonly ResourceManagerAdapter m_resourceManager
            = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        /// <summary>EN"リソース情報</summary>
        private static readonly ResourceManagerAdapter m_EnResourceManager
            = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.EnResource", "Cmcp.Dam.Resource");

        #endregion

        #region 参照ブローラー

        /// <summary>
        /// 現在のContextのプロファイル
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        /// <summary>
        /// 現在のContextのアプリケーション インスタンス
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        /// <summary>
        /// Dev Resource
        /// </summary>
        private IL10nResourceManager resourceManager
        {
            // Headers, toolbar captions, titles and on-screen messages all take their localized
            // strings through this adapter.
            get { return m_resourceManager; }
        }

        /// <summary>
        /// Eng Resource
        /// </summary>
        private IL10nResourceManager EnResourceManager
        {
            // Used only for the two system-log messages written after a delete and after an
            // export, so those log entries come from the English resource set and not the
            // localized one.
            get { return m_EnResourceManager; }
        }

        #endregion

        #region コントロールのイベント

        /// <summary> 
        /// 初期化
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnInit(EventArgs e)
        {
            // Tracing starts here, before Page_Load, so the entry and exit lines that the handlers
            // below write during the request come after it.
            base.OnInit(e);

            //ログを出力
            SrvcTrace.TraceStart(typeof(DamLicenseListCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// ロード時
        /// </summary>
        /// <param name="sender">イベント発行者</param>
        /// <param name="e">EventArgs</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // Any failure while wiring pagers, events or the toolbar is logged and turned into a
            // move to the error page through RedirectErrorPage instead of being thrown to the
            // page.
            try
            {
                //Pagingナビゲーターをリストに登録
                m_pagingNavis = new PagingNavigators();
                // The collection is rebuilt on every request because the field is not persisted;
                // handlers and OnPreRender use it for ItemsPerPage, TotalItems and CurrentPage.
                m_pagingNavis.Add(asp_upperPagingNavigator);
                m_pagingNavis.Add(asp_lowerPagingNavigator);

                //Pagingナビゲーターの表示設定
                asp_upperPagingNavigator.RenderToolbarDiv = false;
                asp_lowerPagingNavigator.RenderToolbarDiv = false;

                // Tooltip, page size and dropdown items are set only on the first request;
                // Items.Add appends, so running iniDropDown again on a postback would add the four
                // items a second time. The paging subscription and the toolbar buttons below are
                // set up on every request, because event handlers and dynamically added buttons
                // must exist again before postback events can reach them. Last, the reload flag is
                // cleared so OnPreRender rebuilds the grid unless an event handler does it first.
                if (!IsPostBack)
                {
                    initSetting();
                    //ドロップダウンリストの初期化
                    iniDropDown();
                }
                //イベントの登録
                eventSetting();

                //ツールバーの設置
                settingToolbar();

                //ViewStateを再作成を明示
                this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = null;

            }
            catch (Exception ex)
            {
                //ログを出力
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                //予め用意したリソースの指定された文字列を取得し、エラーページへ遷移する
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Pre Render時
        /// </summary>
        /// <param name="e">e</param>
        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // Page_Load cleared the reload flag and createGridView sets it, so a postback whose
            // handler already rebuilt the grid (sorting, deleting, Reload) is not rebuilt again
            // here. For a paging click, a filter change, or select and clear all, the handlers
            // only change state, and the grid is built here with the new page index, filter or
            // check list. The title is set in every case.
            try
            {
                //イベント
                base.OnPreRender(e);

                //ページ遷移から復帰時にGridView情報を再作成しないように
                if (this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] == null)
                {
                    //GridView情報の生成
                    createGridView();
                }

                //GridViewタイトルの設定
                setGridViewTitle();
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region 初期設定
        /// <summary>
        /// 初期設定
        /// </summary>
        private void initSetting()
        {
            //一覧画像のツールチップ
            asp_imgLicenseListTop.ToolTip = resourceManager.GetL10nString("asp_imgListTop_ToolTip");
            //1ページ当たりの表示件数
            m_pagingNavis.ItemsPerPage = (PagingNavigator.ItemsCountOfPage)HttpContextKey.GetInt(HttpContext.Current, "paging page size", 5);
        }
        #endregion

        #region イベント設定
        /// <summary>
        /// イベントの登録
        /// </summary>
        private void eventSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // The handler is attached to the collection, but asp_pagingNavigator_PagingChanged
            // acts only when the sender it receives is a PagingNavigator.
            try
            {
                //ページングのイベント
                m_pagingNavis.PagingChanged += new EventHandler(this.asp_pagingNavigator_PagingChanged);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                // Logged and rethrown so that Page_Load's catch sends the user to the error page.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region GridView
        /// <summary>
        /// GridView情報の生成
        /// </summary>
        private void createGridView()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // The reload flag is set before any work, so even if the build throws, OnPreRender in
            // this request does not try a second build.
            try
            {
                //ページ遷移から復帰時にGridView情報を再作成しないように
                this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = true;

                //DataTableの初期化
                DataTable dt = null;

                // Sort state is shared through session with asp_grvLicenseList_RowCommand, which
                // changes it, and with asp_grvLicenseList_RowDataBound, which styles the sorted
                // header cell.
                SortData data = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page) as SortData;
                // With no stored sort (first visit or expired session), the default is ascending
                // on the license-name column with SORT_CSSCLASS_UP at header cell index 2. It is
                // saved so the header binding can find it.
                if (data == null)
                {
                    //初期値形式:"ライセンス名昇順ソート"
                    data = new SortData(
                            Constants_Common.SORT_STATE_ASC,
                            Constants_Common.SORT_CSSCLASS_UP,
                            DamUiLibrary.Constants.Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSENAME,
                            2);
                    SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, data, this.Page);
                }

                // getDataFromDB fills these three lists and updates the over-limit warning. It
                // also prunes the session check list against the full data, then empties the lists
                // whose kind the current filter hides.
                List<DataAccess.Model.ApplicationLicense> licList = null;
                List<DataAccess.Model.NativeOptionLicense> licNativeList = null;
                List<DataAccess.Model.LicensePackage> licPackList = null;
                //データの取得
                getDataFromDB(out licList, out licNativeList, out licPackList);

                DataView view;
                //GridViewIneitial 
                LicenseGridView createTable = new LicenseGridView();
                // dt goes in null and is passed by ref for CreateGridView to fill; the returned
                // view carries the rows in the column and direction given by the session sort
                // state.
                view = createTable.CreateGridView(
                        ref dt,
                        data.SortColumn,
                        data.SortState,
                        licList,
                        licNativeList,
                        licPackList);

                // A null view leaves the grid, pagers and toolbar exactly as Page_Load and the
                // previous render left them.
                if (view != null)
                {
                    //ページ数計算のための総件数を取得
                    m_pagingNavis.TotalItems = view.Count;
                    //項目数を1ページ当たりの件数とする
                    asp_grvLicenseList.PageSize = Convert.ToInt32(m_pagingNavis.ItemsPerPage);

                    // TotalItems and PageSize are set before DataBind, so RowDataBound can
                    // override TotalItems with 0 when the only row is the placeholder whose id
                    // equals string_DummyRow. PageSize is the numeric value of the ItemsPerPage
                    // enum; a value of 5 gives five rows per grid page.
                    asp_grvLicenseList.DataSource = view;
                    asp_grvLicenseList.DataBind();
                    // Column visibility is applied after binding from DisplayButton and
                    // VisibleColumnList; every column not named there stays hidden.
                    setVisibleColumn();
                    // Rows[0] is read only when the view has rows. Its labels show whether the
                    // first row is the placeholder, in which case there are no boxes to restore.
                    if (view.Count != 0)
                    {
                        string strLicID = null;
                        string strType = null;
                        string strArchive = null;
                        //DummyRowでないデータの先頭列更新を行う場合、検索条件から先頭列の編集表示方法を取得し、
                        //入力ボタン列セルの表示を設定する 
                        getRowColumnID(asp_grvLicenseList.Rows[0], out strLicID, out strType, out strArchive);

                        // For real data the saved selection is restored onto the boxes. The
                        // toolbar is then rebuilt, because the delete and export scripts depend on
                        // how many restored boxes are checked on this page compared with the
                        // session list.
                        if (String.Compare(strLicID, Constants_Common.string_DummyRow) != 0)
                        {
                            //ラジボタン表示の設定
                            setDisplayButton();
                        }
                    }
                    //ツールバー再設定
                    reSettingToolbar();
                }
            }
            catch (SrvcDataBaseException ex)
            {
                // Database and other errors are logged and rethrown; the caller (OnPreRender,
                // Reload or the delete handler) turns them into the error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// GridViewDataBound呼び出し時の表示承認を行います。
        /// </summary>
        private void setVisibleColumn()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());


            /*>>>> 表示/非表示を切り替える列はコード上から制御 <<<<<*/
            //初めは列を全非表示に初期化する
            for (int i = 0; i < asp_grvLicenseList.Columns.Count; i++)
            {
                // All columns are hidden first, so each call starts from a known state and only
                // the selection column and the listed data columns end up visible.
                asp_grvLicenseList.Columns[i].Visible = false;
            }
            //ラジオボタン or チェックボタン
            switch (DisplayButton)
            {
                //ラジオボタンのときは、インデックス0個目
                case Constants_LicenseListCtrl.DisplayButtonType.RADIO:
                    // RADIO shows column 0 and CHECK shows column 1; NONE or any other value shows
                    // neither, leaving rows without a selection control.
                    asp_grvLicenseList.Columns[0].Visible = true;
                    break;
                //チェックボタンのときは、インデックス1個目
                case Constants_LicenseListCtrl.DisplayButtonType.CHECK:
                    asp_grvLicenseList.Columns[1].Visible = true;
                    break;
                case Constants_LicenseListCtrl.DisplayButtonType.NONE:
                default:
                    break;
            }

            //ドロップダウンリストの項目によって、適切なカラムを表示させる。
            foreach (Constants_LicenseListCtrl.dt_LicenseColumn column in VisibleColumnList)
            {
                // Each listed column's enum value is used directly as the column index. Only these
                // six values are acted on and any other entry is ignored; an empty list shows no
                // data column at all.
                switch (column)
                {
                    case Constants_LicenseListCtrl.dt_LicenseColumn.LicenseName:
                    case Constants_LicenseListCtrl.dt_LicenseColumn.TargetDevice:
                    case Constants_LicenseListCtrl.dt_LicenseColumn.ExpirationDate:
                    case Constants_LicenseListCtrl.dt_LicenseColumn.UseState:
                    case Constants_LicenseListCtrl.dt_LicenseColumn.AddDate:
                    case Constants_LicenseListCtrl.dt_LicenseColumn.LicenseType:
                        asp_grvLicenseList.Columns[(int)column].Visible = true;
                        break;
                }
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// GridView該当部分の編集
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">GridView行データバインドイベントArgs</param>
        protected void asp_grvLicenseList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // Errors here are turned into the error page. A ThreadAbortException, raised when the
            // response is ended, is caught without logging; the runtime raises it again after the
            // catch, so the request still stops.
            try
            {
                // For the header row, each sortable header link gets its localized caption. If a
                // control is missing, FindControl returns null and setting Text throws, which
                // leads to the error page.
                if (e.Row.RowType.Equals(DataControlRowType.Header))
                {
                    LinkButton licName = (LinkButton)e.Row.FindControl(Constants_LicenseListCtrl.asp_lnbLicenseNameHeader);
                    licName.Text = resourceManager.GetL10nString("LicenseList_asp_lnbLicenseNameHeader");

                    LinkButton targetDevice = (LinkButton)e.Row.FindControl(Constants_LicenseListCtrl.asp_lnbTargetDeviceHeader);
                    targetDevice.Text = resourceManager.GetL10nString("LicenseList_asp_lnbTargetDeviceHeader");

                    LinkButton expirationDate = (LinkButton)e.Row.FindControl(Constants_LicenseListCtrl.asp_lnbExpirationDateHeader);
                    expirationDate.Text = resourceManager.GetL10nString("LicenseList_asp_lnbExpirationDateHeader");

                    LinkButton useState = (LinkButton)e.Row.FindControl(Constants_LicenseListCtrl.asp_lnbUseStateHeader);
                    useState.Text = resourceManager.GetL10nString("LicenseList_asp_lnbUseStateHeader");

                    LinkButton addDate = (LinkButton)e.Row.FindControl(Constants_LicenseListCtrl.asp_lnbAddDateTimeHeader);
                    addDate.Text = resourceManager.GetL10nString("LicenseList_asp_lnbAddDateTimeHeader");

                    LinkButton licType = (LinkButton)e.Row.FindControl(Constants_LicenseListCtrl.asp_lnbLicenseTypeNameHeader);
                    licType.Text = resourceManager.GetL10nString("LicenseList_asp_lnbLicenseTypeHeader");

                    //「（ステータス）ソート済」CSSの設致
                    object objectDataSort = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                    // The is test also excludes null, so with no sort in session no header cell is
                    // styled.
                    if (objectDataSort != null && objectDataSort is SortData)
                    {
                        SortData data = (SortData)objectDataSort;

                        // SortIndex is a cell index, not a column enum: the default sort state
                        // styles cell 2. An index past the header's cell count throws and leads to
                        // the error page.
                        int propCol = data.SortIndex;
                        e.Row.Cells[propCol].CssClass = data.SortCss;   //ソート指定した列にソート済みCSSスタイルを適用させる。
                    }
                }
                else if (e.Row.RowType.Equals(DataControlRowType.DataRow))
                {
                    string licenseId = null;
                    string type = null;
                    string archiveName = null;
                    // Type, id and archive come from hidden labels in the row template, the same
                    // values used to build check-list keys.
                    getRowColumnID(e.Row, out licenseId, out type, out archiveName);

                    if (String.Compare(licenseId, Constants_Common.string_DummyRow) == 0)
                    {
                        // The placeholder row is hidden and TotalItems drops to 0, overriding the
                        // count createGridView set before binding, so the pagers show no pages.
                        e.Row.Visible = false;
                        // 全ページ数の再調整
                        m_pagingNavis.TotalItems = 0;

                    }
                    else
                    {
                        //ライセンス種別ごとのウィンドウ名
                        string key = string.Empty;
                        // The window name joins a per-kind prefix to the license id, so rows for
                        // ids 3 and 4 of the same kind get two different names. A type matching
                        // none of the three kinds leaves the name empty.
                        if (String.Compare(type, DamUiLibrary.Constants.Constants_Common.LicType.NORMAL.ToString()) == 0)
                        {
                            key = Constants_Common.WINDOW_TARGET_LICENSE + licenseId;
                        }
                        else if (String.Compare(type, DamUiLibrary.Constants.Constants_Common.LicType.NATIVE_OPTION.ToString()) == 0)
                        {
                            key = Constants_Common.WINDOW_TARGET_NATIVELICENSE + licenseId;
                        }
                        else if (String.Compare(type, DamUiLibrary.Constants.Constants_Common.LicType.LICENSE_PACKAGE.ToString()) == 0)
                        {
                            key = Constants_Common.WINDOW_TARGET_LICENSEPACKAGE + licenseId;
                        }
                        LinkButton hlLicenseName = (LinkButton)e.Row.FindControl(Constants_LicenseListCtrl.asp_lnbLicenseName);
                        string formPath = DamUiLibrary.Constants.Constants_Common.url_DamLicenseInfoPage;
                        string queryCode = DamUiLibrary.Constants.Constants_Common.QUERY_LICENSE_ID;
                        string typeQueryCode = DamUiLibrary.Constants.Constants_Common.query_TypeID;
                        // The link target is built as the application path, then the license info
                        // page, then the type encoded by GetUrlString_Encrypt and the id encoded
                        // by GetUrlString_Encrypt_Second, appended in that order.
                        StringBuilder sb = new StringBuilder(this.Page.Request.ApplicationPath);
                        sb.Append(formPath);
                        sb.Append(DamUiLibrary.Utility.DamUIUtility.GetUrlString_Encrypt(this.Page, type, typeQueryCode));
                        sb.Append(DamUiLibrary.Utility.DamUIUtility.GetUrlString_Encrypt_Second(this.Page, licenseId, queryCode));
                        // JS_WINDOWOPEN is formatted with the URL as argument 0 and the window
                        // name as argument 1, and the result becomes the link's onclick attribute.
                        hlLicenseName.Attributes[DamUiLibrary.Constants.Constants_Common.JS_ONCLICK] = String.Format(DamUiLibrary.Constants.Constants_Common.JS_WINDOWOPEN, sb.ToString(), key);
                        string linkCaptionID = hlLicenseName.Text;
                        if (!String.IsNullOrEmpty(linkCaptionID))
                        {
                            // Non-empty captions go through DamUIUtility.HtmlEncode before
                            // rendering; null or empty captions are left unchanged.
                            hlLicenseName.Text = DamUiLibrary.Utility.DamUIUtility.HtmlEncode(linkCaptionID);
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }
        }

        #endregion Gridview

        #region 列ソート機能

        /// <summary>
        /// GridViewソートの際の該当部分を編集
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">GridView Command ArgsEvent</param>
        protected void asp_grvLicenseList_RowCommand(object sender, GridViewCommandEventArgs e)
        {

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // A command with a numeric argument is a sort request: the argument is the column
            // index handed to SortFunction.Change with the command name. The updated sort state
            // goes back to session, and Reload saves checks and rebuilds from page 1. A
            // non-numeric argument makes int.Parse throw and leads to the error page.
            try
            {
                // A null or empty argument means a command other than sorting; then only the
                // current page's checks are saved, and the grid is built in OnPreRender.
                if (!string.IsNullOrEmpty((string)e.CommandArgument))
                {
                    SortData data = null;

                    object obj = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                    // If the session holds no sort state, nothing is changed but Reload still
                    // runs, and createGridView then recreates the default sort.
                    if (obj != null && obj is SortData)
                    {
                        SortFunction change = new SortFunction();
                        data = (SortData)obj;

                        // data is passed by ref, so the object written back to session is whatever
                        // Change leaves in data.
                        change.Change(int.Parse(e.CommandArgument.ToString()), e.CommandName, ref data);
                        SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, data, this.Page);// Sessionにソート条件を保存


                    }

                    Reload();
                }
                else
                {
                    //登録情報の退避領域にGridViewのチェック状態を格納
                    saveSelectItem();
                }
            }

            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                //予め用意したリソースの指定された文字列を取得し、エラーページへ遷移する
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }

        }
        /// <summary>
        /// 列ソート機能での回答編集Pagingボタンプッシュ
        /// </summary>
        /// <param name="sender">送信者情報</param>
        /// <param name="e">イベント引数</param>
        private void asp_pagingNavigator_PagingChanged(object sender, System.EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            try
            {
                // Only a PagingNavigator sender is handled. The current page's checks are saved
                // first, while the rows of the page being left are still in the grid.
                if (sender is PagingNavigator)
                {
                    //登録情報の退避領域にGridViewのチェック状態を格納
                    saveSelectItem();

                    //送信されたボタンを特定
                    if (((PagingNavigator)sender).CurrentPage != 0)
                    {
                        // CurrentPage counts from 1 and PageIndex from 0, so page 3 becomes index
                        // 2; a CurrentPage of 0 leaves the index as it was. The grid is rebuilt
                        // for the new page in OnPreRender.
                        asp_grvLicenseList.PageIndex = ((PagingNavigator)sender).CurrentPage - 1;
                    }
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                //予め用意したリソースの指定された文字列を取得し、エラーページへ遷移する
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region ToolBar

        /// <summary>
        /// Select_All 押下時
        /// </summary>
        /// <param name="sender">イベント発行者</param>
        /// <param name="e">イベントの引数</param>
        private void selectAllButton_ClickEvent(object sender, EventArgs e)
        {
            // Select all changes only the session check list; the boxes follow when OnPreRender
            // rebinds the grid and setCheckBox checks every row whose key is in the list.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            //すべて選択
            selectAll(true);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());

        }

        /// <summary>
        /// Clear_All 押下時
        /// </summary>
        /// <param name="sender">イベント発行者</param>
        /// <param name="e">イベントの引数</param>
        private void clearAllButton_ClickEvent(object sender, EventArgs e)
        {
            // Clear all removes the keys of every license in the current filter. After the rebind
            // in OnPreRender no box is re-checked for those keys, because setCheckBox only ever
            // sets boxes to checked and never clears them.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            //すべて解除
            selectAll(false);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());

        }

        /// <summary>
        /// Delete 押下時
        /// </summary>
        /// <param name="sender">イベント発行者</param>
        /// <param name="e">イベントの引数</param>
        private void deleteButton_ClickEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // The current page's checks are merged into the session list first, and saveCheckList
            // also drops keys whose licenses are gone from the database, so the delete works from
            // the full cross-page selection.
            try
            {
                //削除ボタン押下時に登録情報の退避領域にGridViewのチェック状態を保存
                saveCheckList();

                div_errorMessage.Visible = false;
                // 削除対象情報を退避領域から取得する。        
                object objLicInfo = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);

                // With no list in session, nothing is deleted and no reload happens. An empty list
                // deletes nothing but still clears the session entry and reloads.
                if (objLicInfo != null && objLicInfo is List<string>)
                {
                    List<string> info = (List<string>)objLicInfo;

                    if (info.Count != 0)
                    {
                        //削除対象のライセンスレコードは、記録媒体に該当するライセンスファイルと正規適用ﾃｰﾌﾞﾙから除去する
                        List<long> licNormalList = new List<long>();
                        List<long> licNativeList = new List<long>();
                        List<string> strActNormalList = new List<string>();
                        List<string> strActNativeList = new List<string>();
                        List<int> licPackEnList = new List<int>();

                        string strType = string.Empty;
                        string strLicID = string.Empty;
                        string strArchive = string.Empty;
                        //各リストへIDを振り分ける
                        foreach (string key in info)
                        {
                            // Each key is split back into type, id and archive by
                            // GetTypeAndIdAndArchive; an id that is not a number makes long.Parse
                            // throw, which leads to the error page.
                            if (key != null)
                            {
                                //キーの要素ごとに分解
                                DamUIUtility.GetTypeAndIdAndArchive(key, ref strType, ref strLicID, ref strArchive);

                                //ライセンスパッケージ
                                if (strType.CompareTo(DamUiLibrary.Constants.Constants_Common.LicType.LICENSE_PACKAGE.ToString()) == 0)
                                {
                                    // LICENSE_PACKAGE ids go to licNativeList and every other
                                    // kind, NORMAL and NATIVE_OPTION alike, goes to licNormalList.
                                    // Archive names are collected only when non-empty, so the
                                    // archive lists can be shorter than the id lists.
                                    licNativeList.Add(long.Parse(strLicID));
                                    if (!String.IsNullOrEmpty(strArchive))
                                        strActNativeList.Add(strArchive);
                                }
                                //それ以外のライセンス
                                else
                                {
                                    licNormalList.Add(long.Parse(strLicID));
                                    if (!String.IsNullOrEmpty(strArchive))
                                        strActNormalList.Add(strArchive);
                                }
                            }
                        }

                        {
                            DamUiLibrary.Data.UILogic.LicenseLogic logic = new DamUiLibrary.Data.UILogic.LicenseLogic();
                            {
                                var lstPackList = new List<DataAccess.Model.LicensePackage>();
                                // Package records are loaded only when package ids exist, and the
                                // EncryptionID of each non-null record is collected into the fifth
                                // list that RemoveLicense receives.
                                if (licNativeList.Count > 0)
                                {
                                    lstPackList = logic.GetLicensePackageList(licNativeList);
                                    if (lstPackList != null && lstPackList.Count > 0)
                                    {
                                        foreach (var objPack in lstPackList)
                                        {
                                            if (objPack != null)
                                            {
                                                licPackEnList.Add(objPack.EncryptionID);
                                            }
                                        }
                                    }
                                }
                                // All five lists go to a single RemoveLicense call; if it throws,
                                // the log entry below is not written and the session list is kept.
                                logic.RemoveLicense(licNormalList, licNativeList, strActNormalList, strActNativeList, licPackEnList);
                                {
                                    string user = string.Empty;
                                    {
                                        // host starts as the request's address and user as empty;
                                        // GetUserAndHost receives both by ref along with
                                        // Page.User.
                                        string host = this.Page.Request.UserHostAddress;
                                        SystemLogLogic.GetUserAndHost(this.Page.User, ref user, ref host);
                                        {
                                            // The logged count is the sum of both id lists: two
                                            // application keys, one native-option key and one
                                            // package key give 3 + 1 = 4.
                                            int licCount = licNormalList.Count + licNativeList.Count;
                                            {
                                                // The message template is read from the English
                                                // resource, formatted with the count and written as
                                                // a warning log entry with a fixed message code.
                                                string msg = string.Format(EnResourceManager.GetL10nString("SystemLog_Delete_License"), licCount);
                                                SystemLogLogic.SetWarningLog(msg, "2703071", user, host);
                                                licNormalList = null;
                                                licNativeList = null;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The selection is discarded after deleting, so the reloaded first page starts
                    // with nothing checked. reload rebuilds the grid and sets the reload flag, so
                    // OnPreRender does not build it again.
                    SessionAccesser.RemoveData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
                    info = null;

                    //一覧画面リロード
                    reload();
                }

            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }

        }

        /// <summary>
        /// Add 押下時
        /// </summary>
        /// <param name="sender">イベント発行者</param>
        /// <param name="e">イベントの引数</param>
        private void addButton_ClickEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // Checks are saved to session before the page change. The page must implement
            // IPageChange, or the cast throws and the catch calls RedirectErrorPage, which itself
            // does nothing on such a page.
            try
            {
                //追加ボタン押下時に登録情報の退避領域にGridViewのチェック状態を保存
                saveCheckList();

                div_errorMessage.Visible = false;

                ((IPageChange)this.Page).ChangePage(Constants_Common.ChangePageID.LICENSE_INFO);

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                //予め用意したリソースの指定された文字列を取得し、エラーページへ遷移する
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }

        }

        /// <summary>
        /// Export 押下時
        /// </summary>
        /// <param name="sender">イベント発行者</param>
        /// <param name="e">イベントの引数</param>
        private void exportButton_ClickEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // Export works from the full cross-page selection: the current checks are merged, and
            // keys of deleted licenses are dropped, before the list is read.
            try
            {
                //出力ボタン押下時に登録情報の退避領域にGridViewのチェック状態を保存
                saveCheckList();
                //エクスポート対象情報を退避領域から取得する。        
                List<string> lstLicInfo = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page) as List<string>;

                // With no list or an empty list, nothing is exported and no message is shown.
                if (lstLicInfo != null && lstLicInfo.Count != 0)
                {
                    string strType = string.Empty;
                    string strLicID = string.Empty;
                    string strArchive = string.Empty;
                    List<long> normalLicenseIDList = new List<long>();
                    List<long> nativelicenseIDList = new List<long>();
                    List<long> licPackIDList = new List<long>();
                    //各リストへIDを振り分ける
                    foreach (string key in lstLicInfo)
                    {
                        if (key != null)
                        {
                            //キーの要素ごとに分解
                            DamUIUtility.GetTypeAndIdAndArchive(key, ref strType, ref strLicID, ref strArchive);

                            // Unlike delete, export splits the three kinds into three id lists; a
                            // key whose type matches none of them is skipped.
                            if (strType.CompareTo(DamUiLibrary.Constants.Constants_Common.LicType.LICENSE_PACKAGE.ToString()) == 0)
                            {
                                licPackIDList.Add(long.Parse(strLicID));
                            }
                            else if (strType.CompareTo(DamUiLibrary.Constants.Constants_Common.LicType.NORMAL.ToString()) == 0)
                            {
                                normalLicenseIDList.Add(long.Parse(strLicID));
                            }
                            else if (strType.CompareTo(DamUiLibrary.Constants.Constants_Common.LicType.NATIVE_OPTION.ToString()) == 0)
                            {
                                nativelicenseIDList.Add(long.Parse(strLicID));
                            }

                        }
                    }

                    {
                        DamUiLibrary.Data.UILogic.LicenseLogic licenseLogic = new DamUiLibrary.Data.UILogic.LicenseLogic();
                        {
                            List<DataAccess.Model.ApplicationLicense> licApplictionList = new List<DataAccess.Model.ApplicationLicense>();
                            {
                                List<DataAccess.Model.NativeOptionLicense> licNativeList = new List<DataAccess.Model.NativeOptionLicense>();
                                {
                                    List<DataAccess.Model.LicensePackage> licPackEnList = new List<DataAccess.Model.LicensePackage>();
                                    // Each kind is loaded only when it has ids, so a kind with
                                    // nothing selected stays an empty list and its getter is not
                                    // called.
                                    if (normalLicenseIDList.Count > 0)
                                    {
                                        licApplictionList = licenseLogic.GetApplicationLicenseList(normalLicenseIDList);
                                    }
                                    if (nativelicenseIDList.Count > 0)
                                    {
                                        licNativeList = licenseLogic.GetNativeLicenseList(nativelicenseIDList);
                                    }
                                    if (licPackIDList.Count > 0)
                                    {
                                        licPackEnList = licenseLogic.GetLicensePackageList(licPackIDList);
                                    }
                                    {
                                        // strArr collects names across the three kinds in the
                                        // order application, native option, package. The first
                                        // name seen twice sets bolIsSame and SamePackName, and the
                                        // later kinds are not scanned. An application license and
                                        // a package both named X stop the scan at the package,
                                        // with X reported.
                                        List<string> strArr = new List<string>();
                                        {
                                            bool bolIsSame = false;
                                            {
                                                string SamePackName = string.Empty;
                                                string LicFileName = string.Empty;
                                                string NativeLicFileName = string.Empty;
                                                string LicPackOnlyFileName = string.Empty;
                                                if (licApplictionList != null)
                                                {
                                                    // Each list is sorted in place by its name comparer
                                                    // before scanning, which decides which duplicate is
                                                    // met first within that list.
                                                    licApplictionList.Sort(new LicenseLogic.LicenseNameCompare());
                                                    foreach (DataAccess.Model.License objLic in licApplictionList)
                                                    {
                                                        if (objLic != null)
                                                        {
                                                            LicFileName = objLic.LicenseName;
                                                            if (strArr.Contains(LicFileName))
                                                            {
                                                                bolIsSame = true;
                                                                SamePackName = LicFileName;
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                strArr.Add(LicFileName);
                                                            }
                                                        }
                                                    }
                                                }
                                                if (licNativeList != null && !bolIsSame)
                                                {
                                                    licNativeList.Sort(new LicenseLogic.NativeLicenseCompare());
                                                    foreach (DataAccess.Model.NativeOptionLicense objLic in licNativeList)
                                                    {
                                                        if (objLic != null)
                                                        {
                                                            NativeLicFileName = objLic.LicenseName;
                                                            if (strArr.Contains(NativeLicFileName))
                                                            {
                                                                bolIsSame = true;
                                                                SamePackName = NativeLicFileName;
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                strArr.Add(NativeLicFileName);
                                                            }
                                                        }
                                                    }
                                                }
                                                if (licPackEnList != null && !bolIsSame)
                                                {
                                                    licPackEnList.Sort(new LicenseLogic.LicensePackageCompare());
                                                    foreach (DataAccess.Model.LicensePackage objLicPack in licPackEnList)
                                                    {
                                                        if (objLicPack != null)
                                                        {
                                                            LicPackOnlyFileName = objLicPack.LicPackageName;
                                                            if (strArr.Contains(LicPackOnlyFileName))
                                                            {
                                                                bolIsSame = true;
                                                                SamePackName = LicPackOnlyFileName;
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                strArr.Add(LicPackOnlyFileName);
                                                            }
                                                        }
                                                    }
                                                }
                                                {
                                                    // Without duplicates the three lists go to
                                                    // ExportLicenseFile, which returns the file bytes
                                                    // and sets count by ref. A count of 0 writes nothing
                                                    // and leaves the page to render normally.
                                                    if (!bolIsSame)
                                                    {
                                                        int count = 0;
                                                        byte[] correctFile = licenseLogic.ExportLicenseFile(licApplictionList, licNativeList, licPackEnList, ref count);
                                                        if (count != 0)
                                                        {
                                                            // Content and headers already buffered for the page
                                                            // are cleared, so the response carries only the
                                                            // archive.
                                                            Response.Clear();
                                                            Response.ClearContent();
                                                            Response.ClearHeaders();
                                                            // The file name is EXPORT_FILENAME_LICENSE, then the
                                                            // current local time in EXPORT_FORMAT_TIME, then the
                                                            // zip extension; it is appended to the inline header
                                                            // value prefix.
                                                            StringBuilder sb = new StringBuilder(Constants_Common.EXPORT_FILENAME_LICENSE);
                                                            sb.Append(System.DateTime.Now.ToString(Constants_Common.EXPORT_FORMAT_TIME));
                                                            sb.Append(Constants_Common.EXPORT_EXTENSION_ZIP);
                                                            Response.ContentType = Constants_Common.EXPORT_CONTENT_TYPE_ZIP;
                                                            Response.AddHeader(Constants_Common.EXPORT_HTTP_HEADER, Constants_Common.EXPORT_HTTP_HEADER_VALUE_INLINE + sb);
                                                            Response.OutputStream.Write(correctFile, 0, correctFile.Length);
                                                            string user = string.Empty;
                                                            string host = this.Page.Request.UserHostAddress;
                                                            SystemLogLogic.GetUserAndHost(this.Page.User, ref user, ref host);
                                                            // The security log entry records the exported count
                                                            // with the English template before the response is
                                                            // ended.
                                                            string msg = string.Format(EnResourceManager.GetL10nString("SystemLog_Export_License"), count);
                                                            SystemLogLogic.SetSecurityLog(msg, "2704081", user, host);
                                                            // Response.End stops the request by raising
                                                            // ThreadAbortException. The empty catch below keeps
                                                            // it from being logged or sent to the error page,
                                                            // and no page markup is written after the file.
                                                            Response.End(); 
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // With a duplicate, nothing is exported or logged. A
                                                        // one-column, one-row table holding the localized
                                                        // message that names the duplicate is bound to the
                                                        // repeater, and the error area is shown.
                                                        DataTable dtList = new DataTable();
                                                        dtList.Columns.Add(new DataColumn(Constants_LicenseListPage.asp_dtErrorColumn, typeof(string)));   //値候補テーブル
                                                        DataRow dr = dtList.NewRow();   //新規行
                                                        dr[Constants_LicenseListPage.asp_dtErrorColumn] = string.Format(resourceManager.GetL10nString("LicenseList_asp_lblErrorMessage"), SamePackName);
                                                        dtList.Rows.Add(dr);

                                                        asp_lptValSummary.DataSource = dtList;
                                                        asp_lptValSummary.DataBind();
                                                        div_errorMessage.Visible = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ToolBar 各ボタン作成
        /// </summary>
        private void settingToolbar()
        {
                // This build runs in Page_Load on every request so that each button's click
                // handler exists when postback events are raised. It has no icons and no delete or
                // export scripts; reSettingToolbar adds those after the grid is bound.
                // VisibleToolbar reads false when unset, so nothing is added until it is set.
                this.asp_toolBar.Visible = VisibleToolbar;
                if (VisibleToolbar)
                {
                    // Clearing first keeps repeated calls from adding the buttons twice.
                    this.asp_toolBar.Clear();
                    // Buttons appear in ToolbarItemList order; an empty list gives a visible but
                    // empty toolbar, and values outside the listed cases add nothing.
                    foreach (Constants_LicenseListCtrl.ToolbarItemType item in ToolbarItemList)
                    {
                        switch (item)
                        {
                            //区切り
                            case Constants_LicenseListCtrl.ToolbarItemType.SEPARATER:
                                {
                                    Separator bar = Separator.Instance;
                                    this.asp_toolBar.AddButton(bar);
                                }
                                break;
                            //Select All ボタン
                            case Constants_LicenseListCtrl.ToolbarItemType.SELECT_ALL:
                                {
                                    this.asp_toolBar.AddButton(
                                                    new ToolBarButton(
                                                        Constants_Common.TOOLBAR_SELECTALL,
                                                        resourceManager.GetL10nString("ToolBar_SelectAll"),
                                                        new EventHandler(selectAllButton_ClickEvent)));
                                }
                                break;
                            //Clear All ボタン
                            case Constants_LicenseListCtrl.ToolbarItemType.CLEAR_ALL:
                                {
                                    this.asp_toolBar.AddButton(
                                            new ToolBarButton(
                                                Constants_Common.TOOLBAR_CLEARALL,
                                                resourceManager.GetL10nString("ToolBar_ClearAll"),
                                                new EventHandler(clearAllButton_ClickEvent)));
                                }
                                break;
                            //Add(遷移) ボタン
                            case Constants_LicenseListCtrl.ToolbarItemType.ADD:
                                {
                                    ToolBarButton buttonTrans = new ToolBarButton(
                                                                    Constants_Common.TOOLBAR_ADD,
                                                                    resourceManager.GetL10nString("ToolBar_Add"),
                                                                    new EventHandler(addButton_ClickEvent));
                                    // PassedPluginLicense reads true when unset, so Add and Delete
                                    // are disabled only after it has been set to false.
                                    if (!PassedPluginLicense)
                                    {
                                        buttonTrans.Enable = false;
                                    }
                                    this.asp_toolBar.AddButton(buttonTrans);
                                }
                                break;
                            //Delete ボタン
                            case Constants_LicenseListCtrl.ToolbarItemType.DELETE:
                                {
                                    ToolBarButton buttonDelete = new ToolBarButton(
                                                                    Constants_Common.TOOLBAR_DELETE,
                                                                    resourceManager.GetL10nString("ToolBar_Delete"),
                                                                    new EventHandler(deleteButton_ClickEvent)
                                                                );
                                    if (!PassedPluginLicense)
                                    {
                                        buttonDelete.Enable = false;
                                    }
                                    this.asp_toolBar.AddButton(buttonDelete);
                                }
                                break;
                            //Export ボタン
                            case Constants_LicenseListCtrl.ToolbarItemType.EXPORT:
                                {
                                    ToolBarButton buttonExport = new ToolBarButton(
                                                                    Constants_Common.TOOLBAR_EXPORT,
                                                                    resourceManager.GetL10nString("ToolBar_LicenseExport"),
                                                                    new EventHandler(exportButton_ClickEvent)
                                                                 );
                                    this.asp_toolBar.AddButton(buttonExport);
                                }
                                break;
                            default:
                                break;
                        }
                }
            }
        }

        /// <summary>
        /// 削除ボタン/エクスポートボタンをを操作していないときの動的リソース変更の対応
        /// 注意、ツールバーすべてを再作成する！！！
        /// </summary>
        private void reSettingToolbar()
        {
            //ツールバー内容のクリア
            this.asp_toolBar.Clear();

            //ツールバーを表示する
            this.asp_toolBar.Visible = VisibleToolbar;
            // Rebuilt from the same ToolbarItemList after every grid build, replacing the buttons
            // settingToolbar added. It adds icons and CSS to enabled Add and Delete buttons, and
            // it chooses the delete and export scripts from the restored check state.
            if (VisibleToolbar)
            {
                //設定した表示項目に基づきツールバーを設定
                foreach (Constants_LicenseListCtrl.ToolbarItemType item in ToolbarItemList)
                {
                    switch (item)
                    {
                        //区切り
                        case Constants_LicenseListCtrl.ToolbarItemType.SEPARATER:
                            {
                                Separator bar = Separator.Instance;
                                this.asp_toolBar.AddButton(bar);
                            }
                            break;
                        //Select All ボタン
                        case Constants_LicenseListCtrl.ToolbarItemType.SELECT_ALL:
                            {
                                this.asp_toolBar.AddButton(
                                                new ToolBarButton(
                                                    Constants_Common.TOOLBAR_SELECTALL,
                                                    resourceManager.GetL10nString("ToolBar_SelectAll"),
                                                    new EventHandler(selectAllButton_ClickEvent)));
                            }
                            break;
                        //Clear All ボタン
                        case Constants_LicenseListCtrl.ToolbarItemType.CLEAR_ALL:
                            {
                                this.asp_toolBar.AddButton(
                                        new ToolBarButton(
                                            Constants_Common.TOOLBAR_CLEARALL,
                                            resourceManager.GetL10nString("ToolBar_ClearAll"),
                                            new EventHandler(clearAllButton_ClickEvent)));
                            }
                            break;
                        //Add(遷移) ボタン
                        case Constants_LicenseListCtrl.ToolbarItemType.ADD:
                            {
                                ToolBarButton buttonTrans = new ToolBarButton(
                                                                Constants_Common.TOOLBAR_ADD,
                                                                resourceManager.GetL10nString("ToolBar_Add"),
                                                                new EventHandler(addButton_ClickEvent));
                                //プラグインから判断
                                if (!PassedPluginLicense)
                                {
                                    // A disabled Add button gets neither icon nor CSS; in the else
                                    // branch PassedPluginLicense is true, so Enable becomes true.
                                    buttonTrans.Enable = false;
                                }
                                else
                                {
                                    //アイコン
                                    buttonTrans.SetImageUrl(DamUiLibrary.Utility.DamUIUtility.ImagePath(this.Page, DamUiLibrary.Constants.Constants_Common.IMAGE_TOOLBAR_TRANSITION), ToolBarButton.ImagePosition.Left);
                                    //css:ここと該当cssが必要➝動的に変化できる
                                    buttonTrans.CssClass = Constants_Common.css_Trans_btn;
                                    buttonTrans.Enable = PassedPluginLicense;
                                }
                                this.asp_toolBar.AddButton(buttonTrans);
                            }
                            break;
                        //Delete ボタン
                        case Constants_LicenseListCtrl.ToolbarItemType.DELETE:
                            {
                                ToolBarButton buttonDelete = new ToolBarButton(
                                                                Constants_Common.TOOLBAR_DELETE,
                                                                resourceManager.GetL10nString("ToolBar_Delete"),
                                                                new EventHandler(deleteButton_ClickEvent)
                                                            );
                                //プラグインから判断
                                if (!PassedPluginLicense)
                                {
                                    buttonDelete.Enable = false;
                                }
                                else
                                {
                                    //アイコン
                                    buttonDelete.SetImageUrl(DamUiLibrary.Utility.DamUIUtility.ImagePath(this.Page, DamUiLibrary.Constants.Constants_Common.IMAGE_TOOLBAR_DELETE), ToolBarButton.ImagePosition.Right);

                                    // checkAnyPages compares the checked boxes on this page with
                                    // the session list. With three saved keys but two boxes
                                    // checked here, the multi-item confirmation text is used
                                    // without the grid's client id; otherwise the single-item text
                                    // is combined with the grid's client id.
                                    if (checkAnyPages())
                                    {
                                        buttonDelete.Script = DamUiLibrary.Utility.DamUIUtility.GetDeleteScript_NonScript(resourceManager.GetL10nString("ToolBar_LicenseDelete_ConfirmText_Multi"));
                                    }
                                    else
                                    {
                                        buttonDelete.Script = DamUiLibrary.Utility.DamUIUtility.GetDeleteScript(resourceManager.GetL10nString("ToolBar_LicenseDelete_ConfirmText_Single"), asp_grvLicenseList.ClientID);
                                    }
                                }
                                this.asp_toolBar.AddButton(buttonDelete);
                            }
                            break;
                        //Export ボタン
                        case Constants_LicenseListCtrl.ToolbarItemType.EXPORT:
                            {
                                ToolBarButton buttonExport = new ToolBarButton(
                                                                Constants_Common.TOOLBAR_EXPORT,
                                                                resourceManager.GetL10nString("ToolBar_LicenseExport"),
                                                                new EventHandler(exportButton_ClickEvent)
                                                                );



                                string Exportscript = null;
                                // The browser capability entry with the empty key is the full
                                // user agent string; a runtime that keeps no such entry (Mono)
                                // gives the request's user agent instead.
                                string browser = Convert.ToString(Request.Browser.Capabilities[""] ?? Request.UserAgent);
                                // IndexOf returns -1 when the token is absent and 0 when it starts
                                // the string, so only a match after the first character selects
                                // the parameterless download script; every other case passes 1.
                                if (browser.IndexOf("Trident") > 0)
                                {
                                    Exportscript = WebUtility.GetOnclickFunctionForDownload();
                                }
                                else
                                {
                                    Exportscript = WebUtility.GetOnclickFunctionForDownload(1);
                                }
                                // With selections outside this page, the download script is used
                                // alone. Otherwise JS_EXPORT is formatted with the grid's client
                                // id as argument 0 and the download script as argument 1.
                                if (checkAnyPages())
                                {
                                    buttonExport.Script = Exportscript;
                                }
                                else
                                {
                                    buttonExport.Script = String.Format(DamUiLibrary.Constants.Constants_Common.JS_EXPORT
                                     , asp_grvLicenseList.ClientID, Exportscript);
                                }

                                this.asp_toolBar.AddButton(buttonExport);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// GridViewと退避領域との比較をして、GridViewのrow数と比較
        /// </summary>
        /// <returns>
        /// true:退避領域の数がGridViewのrowsの数と異なる場合
        /// false:退避領域の数がGridViewのrowsの数と一緒の場合
        /// </returns>
        private bool checkAnyPages()
        {
            /** 今画面チェック数 **/
            int GridViewRowsCount = 0;
            // Only counts are compared, not keys. The method runs after DataBind and setCheckBox,
            // so the boxes counted are the ones restored from the session list.
            bool isAnyPages = false;
            // Rows holds only the current grid page. A row without the check box control makes the
            // cast yield null, and reading Checked then throws.
            foreach (GridViewRow gv in asp_grvLicenseList.Rows)
            {
                if (gv != null)
                {
                    bool checkButtonChecked = ((CheckBox)gv.FindControl(Constants_LicenseListCtrl.asp_chbButton)).Checked;
                    if (checkButtonChecked)
                    {
                        GridViewRowsCount = GridViewRowsCount + 1;
                    }
                }
            }
            /** 領域に保存したチェック数 **/
            List<string> chkList = null;
            // With no session list the result is false. Four saved keys against four checked boxes
            // also gives false; any other pair of counts gives true.
            object objLicInfo = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
            if (objLicInfo != null && objLicInfo is List<string>)
            {
                chkList = (List<string>)objLicInfo;
                if (chkList.Count != GridViewRowsCount)
                {
                    isAnyPages = true;
                }
            }
            return isAnyPages;
        }

        /// <summary>
        /// 選択ボタンプッシュ
        /// </summary>
        /// <param name="i_checkState">選択状態</param>
        private void selectAll(bool i_checkState)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // Starts from the saved list, or a new one, and adds or removes a key for every
            // license getDataFromDB returns. Those lists are already narrowed to the current
            // filter: select all under NORMAL with 12 application licenses spread over three grid
            // pages adds all 12 keys, whichever page is shown, and keys of other kinds are
            // untouched.
            try
            {
                //退避領域にチェックボックスと行の情報を保持する
                object obj = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
                List<string> chkList = new List<string>();
                if (obj != null && obj is List<string>)
                {
                    chkList = (List<string>)obj;
                }

                List<DataAccess.Model.ApplicationLicense> licList = null;
                List<DataAccess.Model.NativeOptionLicense> licNativeList = null;
                List<DataAccess.Model.LicensePackage> licPackList = null;
                //データの取得
                getDataFromDB(out licList, out licNativeList, out licPackList);

                /*** SELECT ALL || CLEAR ALL ***/
                if (i_checkState) /* SELECT_ALL　押下のとき */
                {
                    if (licList != null && licList.Count != 0)
                    {
                        foreach (DataAccess.Model.ApplicationLicense info in licList)
                        {
                            if (info != null)
                            {
                                // Keys are built with ConcatTypeAndIdAndArchive from the record's
                                // kind, id and archive. setCheckBox and saveCheckList build the
                                // same form from the row labels, so the two match; the Contains
                                // test keeps each key once.
                                string key = DamUIUtility.ConcatTypeAndIdAndArchive(DamUiLibrary.Constants.Constants_Common.LicType.NORMAL.ToString(), info.Key.ToString(), info.ArchiveName);
                                if (!chkList.Contains(key))
                                {
                                    //Listに含めコレクションを足す
                                    chkList.Add(key);
                                }
                            }
                        }
                    }

                    if (licNativeList != null && licNativeList.Count != 0)
                    {
                        foreach (DataAccess.Model.NativeOptionLicense info in licNativeList)
                        {
                            if (info != null)
                            {
                                string key = DamUIUtility.ConcatTypeAndIdAndArchive(DamUiLibrary.Constants.Constants_Common.LicType.NATIVE_OPTION.ToString(), info.Key.ToString(), info.ArchiveName);
                                if (!chkList.Contains(key))
                                {
                                    //Listに含めコレクションを足す
                                    chkList.Add(key);
                                }
                            }
                        }
                    }

                    if (licPackList != null && licPackList.Count != 0)
                    {
                        foreach (DataAccess.Model.LicensePackage info in licPackList)
                        {
                            if (info != null)
                            {
                                string key = DamUIUtility.ConcatTypeAndIdAndArchive(DamUiLibrary.Constants.Constants_Common.LicType.LICENSE_PACKAGE.ToString(), info.Key.ToString(), info.ArchiveName);
                                if (!chkList.Contains(key))
                                {
                                    //Listに含めコレクションを足す
                                    chkList.Add(key);
                                }
                            }
                        }
                    }
                }
                else  /* CLEAR_ALL　押下のとき */
                {
                    if (licList != null && licList.Count != 0)
                    {
                        foreach (DataAccess.Model.ApplicationLicense info in licList)
                        {
                            if (info != null)
                            {
                                string key = DamUIUtility.ConcatTypeAndIdAndArchive(DamUiLibrary.Constants.Constants_Common.LicType.NORMAL.ToString(), info.Key.ToString(), info.ArchiveName);
                                // Clearing removes only the keys of licenses in the current
                                // filter, so selections of hidden kinds survive a clear all.
                                if (chkList.Contains(key))
                                {
                                    //Listから除く
                                    chkList.Remove(key);
                                }
                            }
                        }
                    }

                    if (licNativeList != null && licNativeList.Count != 0)
                    {
                        foreach (DataAccess.Model.NativeOptionLicense info in licNativeList)
                        {
                            if (info != null)
                            {
                                string key = DamUIUtility.ConcatTypeAndIdAndArchive(DamUiLibrary.Constants.Constants_Common.LicType.NATIVE_OPTION.ToString(), info.Key.ToString(), info.ArchiveName);
                                if (chkList.Contains(key))
                                {
                                    //Listから除く
                                    chkList.Remove(key);
                                }
                            }
                        }
                    }

                    if (licPackList != null && licPackList.Count != 0)
                    {
                        foreach (DataAccess.Model.LicensePackage info in licPackList)
                        {
                            if (info != null)
                            {
                                string key = DamUIUtility.ConcatTypeAndIdAndArchive(DamUiLibrary.Constants.Constants_Common.LicType.LICENSE_PACKAGE.ToString(), info.Key.ToString(), info.ArchiveName);
                                if (chkList.Contains(key))
                                {
                                    //Listから除く
                                    chkList.Remove(key);
                                }
                            }
                        }
                    }
                }

                // The changed list is written back to session; the catch blocks send any failure,
                // including database errors, to the error page.
                SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, chkList, this.Page);
                chkList = null;
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region CheckList

        /// <summary>
        /// Checkボタンの編集
        /// </summary>
        private void setCheckBox()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // The session list is applied to the rows just bound: a row is checked when the key
            // built from its labels is in the list. Boxes are never unchecked here, and an empty
            // list skips the loop.
            try
            {
                //退避領域にチェックボックスと行の情報を保持する
                object obj = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
                List<string> chkList = new List<string>();
                if (obj != null && obj is List<string>)
                {
                    chkList = (List<string>)obj;
                }
                //GridViewの表示項目に合わせて選択状態を復帰させる
                if (chkList.Count != 0)
                {
                    foreach (GridViewRow gvr in asp_grvLicenseList.Rows)
                    {
                        if (gvr != null)
                        {
                            bool checkedFlag = false;
                            string licId = null;
                            string type = null;
                            string archive = null;
                            getRowColumnID(gvr, out licId, out type, out archive);
                            string sKey = DamUIUtility.ConcatTypeAndIdAndArchive(type, licId, archive);
                            if (chkList.Contains(sKey))
                            {
                                checkedFlag = true;
                            }
                            if (checkedFlag)
                            {
                                ((CheckBox)gvr.FindControl(Constants_LicenseListCtrl.asp_chbButton)).Checked = true;
                            }
                        }
                    }
                }
                chkList = null;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                // Logged and rethrown so that the grid build which called this fails as a whole.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }

        }

        /// <summary>
        /// ライセンス一覧画面のチェック状態を退避領域に保存する
        /// </summary>
        private void saveCheckList()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // Runs on postbacks before paging, filtering, sorting and toolbar actions. At that
            // point the grid rows carry the check states the browser posted, and these are merged
            // into the session list.
            try
            {
                List<string> saveCheckrows = new List<string>();
                //退避領域にチェックボックスと行の情報を保持する
                object obj = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
                if (obj != null && obj is List<string>)
                {
                    saveCheckrows = (List<string>)obj;
                }

                /***** 以下すべてgridview から入力 ********/
                if (saveCheckrows.Count != 0)
                {
                    // Merge rule: a checked row adds its key, an unchecked row removes its key,
                    // and keys of rows on other pages are kept. A list {1, 5} with 5 unchecked and
                    // 6 checked on this page becomes {1, 6}.
                    foreach (GridViewRow gvr in asp_grvLicenseList.Rows)
                    {
                        if (gvr != null)
                        {
                            string licId = null;
                            string type = null;
                            string archive = null;
                            string sKey = string.Empty;
                            getRowColumnID(gvr, out licId, out type, out archive);
                            sKey = DamUIUtility.ConcatTypeAndIdAndArchive(type, licId, archive);

                            if (((CheckBox)gvr.FindControl(Constants_LicenseListCtrl.asp_chbButton)).Checked)
                            {
                                //Listに含めく
                                if (!saveCheckrows.Contains(sKey))
                                {
                                    saveCheckrows.Add(sKey);
                                }
                            }
                            else
                            {
                                //Listから除く
                                if (saveCheckrows.Contains(sKey))
                                {
                                    saveCheckrows.Remove(sKey);
                                }
                            }
                        }
                    }
                }
                else //saveCheckrows.Count == 0
                {
                    //saveCheckrowsはCheckされたものだけを退避領域に保存させるため、元の領域をリセットし
                    saveCheckrows = new List<string>();
                    // With an empty list only checked rows are added, which gives the same result
                    // the merge would.
                    foreach (GridViewRow gvr in asp_grvLicenseList.Rows)
                    {
                        if (gvr != null && ((CheckBox)gvr.FindControl(Constants_LicenseListCtrl.asp_chbButton)).Checked)
                        {
                            string licId = null;
                            string type = null;
                            string archive = null;
                            string sKey = string.Empty;
                            getRowColumnID(gvr, out licId, out type, out archive);
                            sKey = DamUIUtility.ConcatTypeAndIdAndArchive(type, licId, archive);
                            //Listに含めく
                            saveCheckrows.Add(sKey);
                        }
                    }
                }

                // 存在しないレコードはListから退避させる
                List<string> filter = checkSelectedLicList(saveCheckrows);
                // The stored list is the one checkSelectedLicList returns, so keys whose licenses
                // have left the database are dropped at every save.
                SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, filter, this.Page);
                saveCheckrows = null;
                filter = null;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// チェックされている項目のうちでDGから削除済みの項目をリストから除外する
        /// </summary>
        /// <param name="i_checkList">選択項目リスト</param>
        /// <returns>有効リスト</returns>
        private List<string> checkSelectedLicList(List<string> i_checkList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // Returns a new list: null or empty input returns it empty, and a key is kept only
            // when the database still reports its id.
            List<string> vaildList = new List<string>();  //戻り値をなくの初期化
            try
            {
                if (i_checkList != null && i_checkList.Count != 0)
                {
                    string strType = string.Empty;
                    string strLicID = string.Empty;
                    string strArchive = string.Empty;

                    List<long> normalLicenseIDList = new List<long>();
                    Hashtable normalKeyList = new Hashtable();

                    List<long> nativeLicenseIDList = new List<long>();
                    Hashtable nativeKeyList = new Hashtable();

                    // Package keys are checked with CheckLicensePackageInDB and keys of every
                    // other kind with CheckLicenseInDB. Each Hashtable maps id to key, so two keys
                    // with the same id in one group keep only the later key.
                    foreach (string key in i_checkList)
                    {
                        if (!string.IsNullOrEmpty(key))
                        {
                            //分解された要素を記録
                            DamUIUtility.GetTypeAndIdAndArchive(key, ref strType, ref strLicID, ref strArchive);

                            //Hashtableのキーに登録するデータが不正な場合は判断しない
                            if (!string.IsNullOrEmpty(strLicID))
                            {
                                if (string.Compare(strType, DamUiLibrary.Constants.Constants_Common.LicType.LICENSE_PACKAGE.ToString()) == 0)
                                {
                                    //license package ID list
                                    nativeLicenseIDList.Add(long.Parse(strLicID));
                                    nativeKeyList[long.Parse(strLicID)] = key;
                                }
                                else
                                {
                                    //license ID list
                                    normalLicenseIDList.Add(long.Parse(strLicID));
                                    normalKeyList[long.Parse(strLicID)] = key;
                                }
                            }
                        }
                    }

                    DamUiLibrary.Data.UILogic.LicenseLogic licLogic = new DamUiLibrary.Data.UILogic.LicenseLogic();

                    //check licenses
                    if (normalLicenseIDList.Count > 0)
                    {
                        List<long> normalList = new List<long>();
                        // The result holds only the keys whose ids come back, in the order
                        // returned, with non-package keys before package keys; a returned id
                        // without a stored key is skipped.
                        normalList = licLogic.CheckLicenseInDB(normalLicenseIDList);
                        if (normalList.Count > 0)
                        {
                            foreach (long theId in normalList)
                            {
                                string key = normalKeyList[theId] as string;
                                if (!string.IsNullOrEmpty(key))
                                {
                                    vaildList.Add(key);
                                }
                            }
                        }
                    }

                    //check license packages
                    if (nativeLicenseIDList.Count > 0)
                    {
                        List<long> nativeList = new List<long>();
                        nativeList = licLogic.CheckLicensePackageInDB(nativeLicenseIDList);
                        if (nativeList.Count > 0)
                        {
                            foreach (long theId in nativeList)
                            {
                                string key = nativeKeyList[theId] as string;
                                if (!string.IsNullOrEmpty(key))
                                {
                                    vaildList.Add(key);
                                }
                            }
                        }
                    }
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.SrvcErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }
            return vaildList;
        }

        /// <summary>
        /// チェックリストの整理
        /// </summary>
        /// <param name="i_licList">通常ライセンス情報リスト</param>
        /// <param name="i_licNativeList">ネイティブオプションライセンス情報リスト</param>
        /// <param name="i_licPackList">ネイティブオプションライセンスパッケージ情報リスト</param>
        private void resetCheckList(List<DataAccess.Model.ApplicationLicense> i_licList,List<DataAccess.Model.NativeOptionLicense> i_licNativeList,List<DataAccess.Model.LicensePackage> i_licPackList)
        {
            // Called from getDataFromDB with the unfiltered lists from the database. It rewrites
            // the session check list so keys carry current archive names and ids no longer present
            // are dropped; a missing or empty list is left as it is.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());
            // 現在のCheckListを取得する；
            List<string> checkList = SessionAccesser.GetData(m_sessionkey+ Constants_Common.session_CheckList, this.Page) as List<string>;

            if (checkList == null) checkList = new List<string>();

            if (checkList.Count > 0)
            {
                List<string> newCheckList = new List<string>();

                Hashtable normalListIndex = new Hashtable();
                Hashtable nativeListIndex = new Hashtable();
                Hashtable packageListIndex = new Hashtable();

                string strType;
                string licenseKey;
                string licenseArchive;
                // Keys are indexed per kind as id string to archive name. Keys with an empty type
                // or a kind outside the three are dropped, and a repeated id within a kind keeps
                // the last archive.
                foreach (string key in checkList)
                {
                    if (!string.IsNullOrEmpty(key))
                    {
                        strType = null;
                        licenseKey = null;
                        licenseArchive = null;
                        DamUIUtility.GetTypeAndIdAndArchive(key, ref strType, ref licenseKey, ref licenseArchive);
                        if (!string.IsNullOrEmpty(strType))
                        {
                            if (string.Compare(strType, DamUiLibrary.Constants.Constants_Common.LicType.NORMAL.ToString()) == 0)
                            {
                                normalListIndex[licenseKey] = licenseArchive;
                            }
                            else if (string.Compare(strType, DamUiLibrary.Constants.Constants_Common.LicType.NATIVE_OPTION.ToString()) == 0)
                            {
                                nativeListIndex[licenseKey] = licenseArchive;
                            }
                            else if (string.Compare(strType, DamUiLibrary.Constants.Constants_Common.LicType.LICENSE_PACKAGE.ToString()) == 0)
                            {
                                packageListIndex[licenseKey] = licenseArchive;
                            }
                        }
                    }
                }

                if (normalListIndex.Count > 0)
                {
                    // When records of this kind exist, a key survives only if its id is among
                    // them, and it is rebuilt from the record: a saved (NORMAL, 4, a) becomes
                    // (NORMAL, 4, b) when record 4 now has archive b.
                    if (i_licList != null && i_licList.Count > 0)
                    {
                        foreach (DataAccess.Model.ApplicationLicense normalLic in i_licList)
                        {
                            if (normalLic != null)
                            {
                                if (normalListIndex.ContainsKey(normalLic.Key.ToString()))
                                {
                                    licenseKey = DamUIUtility.ConcatTypeAndIdAndArchive(DamUiLibrary.Constants.Constants_Common.LicType.NORMAL.ToString(), normalLic.Key.ToString(), normalLic.ArchiveName);
                                    newCheckList.Add(licenseKey);
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no records of this kind, the saved keys are rebuilt from their
                        // stored id and archive, so an empty result keeps the selection instead of
                        // clearing it.
                        foreach (string normalLicKey in normalListIndex.Keys)
                        {
                            if (!string.IsNullOrEmpty(normalLicKey))
                            {
                                licenseKey = DamUIUtility.ConcatTypeAndIdAndArchive(DamUiLibrary.Constants.Constants_Common.LicType.NORMAL.ToString(), normalLicKey, normalListIndex[normalLicKey].ToString());
                                newCheckList.Add(licenseKey);
                            }
                        }
                    }
                }

                if (nativeListIndex.Count > 0)
                {
                    if (i_licNativeList != null && i_licNativeList.Count > 0)
                    {
                        foreach (DataAccess.Model.NativeOptionLicense nativeLic in i_licNativeList)
                        {
                            if (nativeLic != null)
                            {
                                if (nativeListIndex.ContainsKey(nativeLic.Key.ToString()))
                                {
                                    licenseKey = DamUIUtility.ConcatTypeAndIdAndArchive(DamUiLibrary.Constants.Constants_Common.LicType.NATIVE_OPTION.ToString(), nativeLic.Key.ToString(), nativeLic.ArchiveName);
                                    newCheckList.Add(licenseKey);
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (string nativeLicKey in nativeListIndex.Keys)
                        {
                            if (!string.IsNullOrEmpty(nativeLicKey))
                            {
                                licenseKey = DamUIUtility.ConcatTypeAndIdAndArchive(DamUiLibrary.Constants.Constants_Common.LicType.NATIVE_OPTION.ToString(), nativeLicKey, nativeListIndex[nativeLicKey].ToString());
                                newCheckList.Add(licenseKey);
                            }
                        }
                    }
                }

                if (packageListIndex.Count > 0)
                {
                    if (i_licPackList != null && i_licPackList.Count > 0)
                    {
                        foreach (DataAccess.Model.LicensePackage packLic in i_licPackList)
                        {
                            if (packLic != null)
                            {
                                if (packageListIndex.ContainsKey(packLic.Key.ToString()))
                                {
                                    licenseKey = DamUIUtility.ConcatTypeAndIdAndArchive(DamUiLibrary.Constants.Constants_Common.LicType.LICENSE_PACKAGE.ToString(), packLic.Key.ToString(), packLic.ArchiveName);
                                    newCheckList.Add(licenseKey);
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (string packLicKey in packageListIndex.Keys)
                        {
                            if (!string.IsNullOrEmpty(packLicKey))
                            {
                                licenseKey = DamUIUtility.ConcatTypeAndIdAndArchive(DamUiLibrary.Constants.Constants_Common.LicType.LICENSE_PACKAGE.ToString(), packLicKey, packageListIndex[packLicKey].ToString());
                                newCheckList.Add(licenseKey);
                            }
                        }
                    }
                }
                // The rebuilt list is stored in the order normal, native option, package,
                // following the database order within each kind.
                SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, newCheckList, this.Page);
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
        }
        #endregion CheckList

        #region RadioButton
        /// <summary>
        /// 行選択ボタンを選択状態にして、次に画面から遷移したとき、ボタンの選択状態が保持された状態になるようにする
        /// </summary>
        private void setRadioButton()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// ライセンス一覧画面のラジオボタンの選択状態を保存する
        /// </summary>
        private void saveSelectRadio()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
        }
        /// <summary>
        /// ボタンを編集する
        /// </summary>
        private void setDisplayButton()
        {
            // CHECK restores boxes from the session list; RADIO and NONE take the setRadioButton
            // path.
            if (DisplayButton.Equals(Constants_LicenseListCtrl.DisplayButtonType.CHECK))
            {
                setCheckBox();   //ライセンスのチェックボタン
            }
            else
            {
                this.setRadioButton();
            }
        }

        /// <summary>
        /// 編集
        /// </summary>
        private void saveSelectItem()
        {
            // CHECK merges the page's boxes into the session list; any other button type takes the
            // saveSelectRadio path.
            if (DisplayButton.Equals(Constants_LicenseListCtrl.DisplayButtonType.CHECK))
            {
                saveCheckList();    //ライセンスのチェックボタン
            }
            else
            {
                saveSelectRadio();
            }
        }

        #endregion

        #region 公開関数

        /// <summary>
        /// 再表示用の処理を行う
        /// </summary>
        public void Reload()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // Public entry, also used after a sort command: selections are saved before the list
            // resets to page 1 and is rebuilt. Errors go to the error page, not to the caller.
            try
            {
                //登録情報の退避領域にGridViewのチェック状態を格納
                saveSelectItem();

                //一覧画面リロード
                reload();
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                //予め用意したリソースの指定された文字列を取得し、エラーページへ遷移する
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }

        }

        /// <summary>
        /// GridView情報を作り直して再表示する
        /// </summary>
        private void reload()
        {
            // The grid and both pagers return to the first page before createGridView runs.
            // Because createGridView sets the reload flag, OnPreRender later skips a second build.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            //GridViewのページを先頭に戻す
            asp_grvLicenseList.PageIndex = 0;

            //ページ遷移で指定されたページ番号にPagingコントロールの画面上の現在ページを変更する
            m_pagingNavis.CurrentPage = 1;

            //GridView情報の再生成
            createGridView();

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
        }


        /// <summary>
        /// GridViewのタイトル部分文字列を編集時設定
        /// </summary>
        private void setGridViewTitle()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // Runs on every render, even when the grid was not rebuilt. Each of the four filter
            // values has its own title key, and any other value leaves the previous text.
            try
            {
                //GridViewのタイプ部分設定
                switch (SelectedLicenseType)
                {
                    //全てのとき
                    case Constants_LicenseListCtrl.LicenseType.ALL:
                        asp_lblGridViewTitle.Text = this.resourceManager.GetL10nString("LicenseList_asp_lblGridViewTitle");
                        break;
                    //通常ライセンスのとき
                    case Constants_LicenseListCtrl.LicenseType.NORMAL:
                        asp_lblGridViewTitle.Text = this.resourceManager.GetL10nString("LicenseList_asp_lblGridViewTitle_Normal");
                        break;
                    //ネイティブオプションライセンスのとき
                    case Constants_LicenseListCtrl.LicenseType.NATIVE_OPTION:
                        asp_lblGridViewTitle.Text = this.resourceManager.GetL10nString("LicenseList_asp_lblGridViewTitle_NativeOption");
                        break;
                    //ネイティブオプションライセンスパッケージのとき
                    case Constants_LicenseListCtrl.LicenseType.NATIVE_OPTION_PACKAGE:
                        asp_lblGridViewTitle.Text = this.resourceManager.GetL10nString("LicenseList_asp_lblGridViewTitle_NativeOptionPackage");
                        break;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// chList,rbListを退避領域に格納する
        /// </summary>
        public void SaveSelectInfo()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // Public entry for storing the current selection; unlike Reload, a failure is logged
            // and rethrown to the caller.
            try
            {
                saveSelectItem();
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region 汎用

        /// <summary>
        /// 行から列データを取得します。
        /// </summary>
        /// <param name="i_row">行データ</param>
        /// <param name="o_licID">ライセンスID</param>
        /// <param name="o_type">Type値</param>
        /// <param name="o_archive">アーカイブ名</param>
        private void getRowColumnID(GridViewRow i_row,
                                    out string o_licID,
                                    out string o_type, 
                                    out string o_archive)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // The row must contain all three labels. FindControl gives null for a missing one and
            // reading Text then throws, so RowDataBound calls this only for data rows.
            o_type = ((Label)i_row.FindControl(Constants_LicenseListCtrl.asp_lblType)).Text;
            o_licID = ((Label)i_row.FindControl(Constants_LicenseListCtrl.asp_lblLicenseKey)).Text;
            o_archive = ((Label)i_row.FindControl(Constants_LicenseListCtrl.asp_lblArchiveName)).Text;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// DBからデータを取得します。
        /// </summary>
        /// <param name="o_licList">取得通常ライセンス情報リスト</param>
        /// <param name="o_licNativeList">取得ネイティブオプションライセンス情報リスト</param>
        /// <param name="o_licPackList">取得ネイティブオプションライセンスパッケージ情報リスト</param>
        private void getDataFromDB(out List<DataAccess.Model.ApplicationLicense> o_licList, 
                                    out List<DataAccess.Model.NativeOptionLicense> o_licNativeList,
                                    out List<DataAccess.Model.LicensePackage> o_licPackList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            try
            {
                o_licList = new List<DataAccess.Model.ApplicationLicense>();
                o_licNativeList = new List<DataAccess.Model.NativeOptionLicense>();
                o_licPackList = new List<DataAccess.Model.LicensePackage>();
                DamUiLibrary.Data.UILogic.LicenseLogic licenseLogic = new DamUiLibrary.Data.UILogic.LicenseLogic();

                // Each getter gets an empty id list here, while export and delete pass selected
                // ids to the same getters and skip the call when they have none. A null result
                // becomes an empty list, so callers never see null.
                o_licList = licenseLogic.GetApplicationLicenseList(new List<long>());
                if (o_licList == null)
                {
                    o_licList = new List<DataAccess.Model.ApplicationLicense>();
                }

                o_licNativeList = licenseLogic.GetNativeLicenseList(new List<long>());
                if (o_licNativeList == null)
                {
                    o_licNativeList = new List<DataAccess.Model.NativeOptionLicense>();
                }

                o_licPackList = licenseLogic.GetLicensePackageList(new List<long>());
                if (o_licPackList == null)
                {
                    o_licPackList = new List<DataAccess.Model.LicensePackage>();
                }
                // With the warning enabled, the total of all three kinds, before filtering, is
                // compared with DamSetting.GetLicenseLimit(). With a limit of 100, 60 + 30 + 15 =
                // 105 shows the message naming 100, while exactly 100 hides it. With the warning
                // disabled, the warning area is not touched.
                if (VisibleWarningMessage)
                {
                    int strMaxLicNum = DamSetting.GetLicenseLimit();
                    int licNum = o_licList.Count + o_licNativeList.Count + o_licPackList.Count;
                    if (licNum > strMaxLicNum)
                    {
                        asp_lblWarningMessage.Text = String.Format(resourceManager.GetL10nString("LicenseList_OverLimit_Message"), strMaxLicNum);
                        div_warningMessage.Visible = true;
                    }
                    else
                    {
                        asp_lblWarningMessage.Text = string.Empty;
                        div_warningMessage.Visible = false;
                    }
                }
                //削除済ﾃﾞｰﾀを除外して退避領域に保存します。
                resetCheckList(o_licList, o_licNativeList, o_licPackList);

                //ライセンスの種類によってリストを空に
                if (SelectedLicenseType.Equals(Constants_LicenseListCtrl.LicenseType.NORMAL))
                {
                    // resetCheckList has already rewritten the check list against all three
                    // unfiltered lists, so keys of hidden kinds stay selected. Only after that are
                    // the lists of kinds the filter hides replaced with empty ones; ALL matches
                    // none of the three tests and keeps everything.
                    o_licNativeList = new List<DataAccess.Model.NativeOptionLicense>();
                    o_licPackList = new List<DataAccess.Model.LicensePackage>();
                }
                if (SelectedLicenseType.Equals(Constants_LicenseListCtrl.LicenseType.NATIVE_OPTION))
                {
                    o_licList = new List<DataAccess.Model.ApplicationLicense>();
                    o_licPackList = new List<DataAccess.Model.LicensePackage>();
                }
                if (SelectedLicenseType.Equals(Constants_LicenseListCtrl.LicenseType.NATIVE_OPTION_PACKAGE))
                {
                    o_licList = new List<DataAccess.Model.ApplicationLicense>();
                    o_licNativeList = new List<DataAccess.Model.NativeOptionLicense>();
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.SrvcErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region 初期化
        /// <summary>
        /// ドロップダウンリストの初期化
        /// </summary>
        private void iniDropDown()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            //ライセンス表示リストのドロップダウンリスト作成
            asp_lblViewSelect.Text = resourceManager.GetL10nString("LicenseList_asp_DrpSelectFilterTitle");
            //Listに含め
            asp_drpViewSelect.Items.Add(new ListItem(resourceManager.GetL10nString("LicenseList_asp_DrpSelectFilter_All"), Constants_LicenseListCtrl.LicenseType.ALL.ToString()));
            // Item values are the LicenseType names produced by ToString, which the selection
            // handler compares against. All comes first and is therefore selected initially,
            // matching SelectedLicenseType's default.
            asp_drpViewSelect.Items.Add(new ListItem(resourceManager.GetL10nString("LicenseList_asp_DrpSelectFilter_Normal"), Constants_LicenseListCtrl.LicenseType.NORMAL.ToString()));
            asp_drpViewSelect.Items.Add(new ListItem(resourceManager.GetL10nString("LicenseList_asp_DrpSelectFilter_NativeOption"), Constants_LicenseListCtrl.LicenseType.NATIVE_OPTION.ToString()));
            asp_drpViewSelect.Items.Add(new ListItem(resourceManager.GetL10nString("LicenseList_asp_DrpSelectFilter_NativeOptionPackage"), Constants_LicenseListCtrl.LicenseType.NATIVE_OPTION_PACKAGE.ToString()));

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
        }

        #endregion

        #region ドロップダウンリストのイベント

        /// <summary>
        /// 編集ドロップダウンリスト選択時
        /// </summary>
        /// <param name="sender">送信者の情報</param>
        /// <param name="e">選択結果引数</param>
        protected void asp_drpViewSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // Checks on the page are saved under the old filter before it changes; any value
            // matching none of the three specific kinds falls back to ALL.
            try
            {
                //選択中のページの退避
                saveSelectItem();

                div_errorMessage.Visible = false;

                //送信されたドロップダウン情報を取得
                DropDownList drp = sender as DropDownList;

                // A sender that is not a DropDownList changes nothing. The new filter is only
                // stored here; the grid is rebuilt with it in OnPreRender, and this handler does
                // not reset the page index.
                if (drp != null)
                {
                    //該当しない場合には全表示を指定する。
                    Constants_LicenseListCtrl.LicenseType licType = Constants_LicenseListCtrl.LicenseType.ALL;
                    
                    if (drp.SelectedValue.CompareTo(Constants_LicenseListCtrl.LicenseType.NORMAL.ToString()) == 0)
                    {
                        licType = Constants_LicenseListCtrl.LicenseType.NORMAL;
                    }
                    else if (drp.SelectedValue.CompareTo(Constants_LicenseListCtrl.LicenseType.NATIVE_OPTION.ToString()) == 0)
                    {
                        licType = Constants_LicenseListCtrl.LicenseType.NATIVE_OPTION;
                    }
                    else if (drp.SelectedValue.CompareTo(Constants_LicenseListCtrl.LicenseType.NATIVE_OPTION_PACKAGE.ToString()) == 0)
                    {
                        licType = Constants_LicenseListCtrl.LicenseType.NATIVE_OPTION_PACKAGE;
                    }
                    SelectedLicenseType = licType;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(ex));

                //予め用意したリソースの指定された文字列を取得し、エラーページへ遷移する
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region ページ遷移メソッド

        /// <summary>
        /// ページエラーチェンジ
        /// </summary>
        /// <param name="i_message">エラーとして出力するメッセージ</param>
        /// <param name="i_isWriteSystemLog">システムログ出力フラグ true:出力する false:出力しない</param>
        /// <param name="i_ex">出力するシステムログに記録させる例外</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceInString());

            // Only a page that implements IPageChange can show the error page; on any other page
            // this returns, and processing continues after the catch that called it.
            if (this.Page is IPageChange)
            {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_INFO, SrvcTrace.TraceOutString());
        }


        #endregion

        #region ViewState操作

        /// <summary>
        /// 選択ボタンの種類(ラジオ or チェック)
        /// </summary>
        public Constants_LicenseListCtrl.DisplayButtonType DisplayButton
        {
            get
            {
                // These view-state properties keep their values across postbacks; within this
                // class only SelectedLicenseType is assigned, by the filter handler. An unset or
                // wrongly typed DisplayButton reads as NONE, which shows no selection column and
                // takes the non-check paths.
                Constants_LicenseListCtrl.DisplayButtonType result = Constants_LicenseListCtrl.DisplayButtonType.NONE;

                if (null != ViewState[Constants_LicenseListCtrl.viewstate_DisplayButtonType] &&
                    ViewState[Constants_LicenseListCtrl.viewstate_DisplayButtonType] is Constants_LicenseListCtrl.DisplayButtonType)
                {
                    result = (Constants_LicenseListCtrl.DisplayButtonType)ViewState[Constants_LicenseListCtrl.viewstate_DisplayButtonType];
                }

                return result;
            }
            set
            {
                ViewState[Constants_LicenseListCtrl.viewstate_DisplayButtonType] = value;
            }
        }

        /// <summary>
        /// 表示項目をコントロールするためのリスト
        /// </summary>
        public List<Constants_LicenseListCtrl.dt_LicenseColumn> VisibleColumnList
        {
            get
            {
                // An unset list reads as a new empty list that is not stored, so adding to the
                // returned list has no effect until the list is assigned back through the setter.
                List<Constants_LicenseListCtrl.dt_LicenseColumn> result = ViewState[Constants_LicenseListCtrl.viewstate_VisibleColumnList] as List<Constants_LicenseListCtrl.dt_LicenseColumn>;
                if (result == null)
                {
                    result = new List<Constants_LicenseListCtrl.dt_LicenseColumn>();
                }

                return result;
            }
            set
            {
                ViewState[Constants_LicenseListCtrl.viewstate_VisibleColumnList] = value;
            }
        }

        /// <summary>
        /// ツールバーを表示するか
        /// </summary>
        public bool VisibleToolbar
        {
            get
            {
                // Unset reads as false, so no toolbar appears until it is set to true.
                bool result = false;

                if (null != ViewState[Constants_LicenseListCtrl.viewstate_VisibleToolbar] &&
                        ViewState[Constants_LicenseListCtrl.viewstate_VisibleToolbar] is bool)
                {
                    result = (bool)ViewState[Constants_LicenseListCtrl.viewstate_VisibleToolbar];
                }

                return result;
            }
            set
            {
                ViewState[Constants_LicenseListCtrl.viewstate_VisibleToolbar] = value;
            }
        }

        /// <summary>
        /// ツールバーに表示する項目リスト
        /// </summary>
        public List<Constants_LicenseListCtrl.ToolbarItemType> ToolbarItemList
        {
            get
            {
                List<Constants_LicenseListCtrl.ToolbarItemType> result =
                    ViewState[Constants_LicenseListCtrl.viewstate_ToolbarItemList] as List<Constants_LicenseListCtrl.ToolbarItemType>;

                // As with VisibleColumnList, the empty default is not stored, so changes must be
                // assigned back through the setter.
                if (result == null)
                {
                    result = new List<Constants_LicenseListCtrl.ToolbarItemType>();   //なければ配列を初期化
                }


                return result;
            }
            set
            {
                ViewState[Constants_LicenseListCtrl.viewstate_ToolbarItemList] = value;
            }
        }

        /// <summary>
        /// プラグインから受け取ったプラグインライセンスの有無
        /// </summary>
        public bool PassedPluginLicense
        {
            get
            {
                // Unset reads as true, which leaves Add and Delete enabled.
                bool result = true;
                if (null != ViewState[Constants_LicenseListCtrl.VIEWSTATE_PASSEDPLUGINLICENSE] &&
                        ViewState[Constants_LicenseListCtrl.VIEWSTATE_PASSEDPLUGINLICENSE] is bool)
                {
                    result = (bool)ViewState[Constants_LicenseListCtrl.VIEWSTATE_PASSEDPLUGINLICENSE];
                }

                return result;
            }
            set
            {
                ViewState[Constants_LicenseListCtrl.VIEWSTATE_PASSEDPLUGINLICENSE] = value;
            }
        }

        /// <summary>
        /// ドロップダウンで選択中のライセンスタイプ情報
        /// </summary>
        public Constants_LicenseListCtrl.LicenseType SelectedLicenseType
        {
            get
            {
                //初めの開いた場合には全表示を指定する。
                Constants_LicenseListCtrl.LicenseType result = Constants_LicenseListCtrl.LicenseType.ALL;
                // Unset reads as ALL, so a first visit lists every kind.
                if (null != ViewState[Constants_LicenseListCtrl.VIEWSTATE_SELECT_LICENSETYPE] &&
                    ViewState[Constants_LicenseListCtrl.VIEWSTATE_SELECT_LICENSETYPE] is Constants_LicenseListCtrl.LicenseType)
                {
                    result = (Constants_LicenseListCtrl.LicenseType)ViewState[Constants_LicenseListCtrl.VIEWSTATE_SELECT_LICENSETYPE];
                }

                return result;
            }
            set
            {
                ViewState[Constants_LicenseListCtrl.VIEWSTATE_SELECT_LICENSETYPE] = value;
            }
        }

        /// <summary>
        /// ライセンス数の警告メッセージを表示するかどうかを決めます。
        /// </summary>
        public bool VisibleWarningMessage
        {
            get
            {
                //初期値はメッセージOFF
                bool result = false;
                // Unset reads as false, so getDataFromDB skips the license-limit check.
                if (null != ViewState[Constants_LicenseListCtrl.VIEWSTATE_VISIBLEWARNINGMESSAGE] &&
                    ViewState[Constants_LicenseListCtrl.VIEWSTATE_VISIBLEWARNINGMESSAGE] is bool)
                {
                    result = (bool)ViewState[Constants_LicenseListCtrl.VIEWSTATE_VISIBLEWARNINGMESSAGE];
                }
                return result;
            }
            set
            {
                ViewState[Constants_LicenseListCtrl.VIEWSTATE_VISIBLEWARNINGMESSAGE] = value;
            }
        }

        /// <summary>
        /// 対象アプリケーションIDリスト
        /// </summary>
        public List<string> SelectApplicationIdList
        {
            get
            {
                List<string> result = ViewState[Constants_LicenseListCtrl.VIEWSTATE_SELECTAPPIDLIST] as List<string>;
                if (result == null)
                {
                    result = new List<string>();   //なければ配列を初期化
                }
                return result;
            }
            set
            {
                ViewState[Constants_LicenseListCtrl.VIEWSTATE_SELECTAPPIDLIST] = value;
            }
        }
        #endregion   
    }
}
