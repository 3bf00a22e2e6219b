/*
 * Shows a paged grid of licenses that its parent supplies through view state, with sortable
 * headers and links that open each license's details. Page_Load groups the upper and lower pagers,
 * sets the title, tooltip and page size on the first request, wires the paging event and clears a
 * reload flag kept in view state. OnPreRender then builds the grid only if no handler earlier in
 * the same request has already rebuilt it. The sort state lives in session under a key made from
 * the page session key, and it is shared by createGridView, the header binding and the sort
 * command. Errors in the event handlers are traced and passed to the host page's error handling.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.WebPage.Resource;
using static Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common;
using static Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_LicenseCreate;
using static Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_NativeLicenseListCtrl;
using static Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility.DamUIUtility;
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License
{
    /// <summary>
    /// The parent sets VisibleNativeLicenseList and VisibleColumnList. Both are kept in view state,
    /// so they survive postbacks without being set again; Reload can be called after changing them.
    /// </summary>
    public class DamPackageTargetLicenseListCtrl : UserControl
    {
        #region コントロール
        protected Label asp_lblGridViewTitle;
        /// <summary>
        /// The upper and lower navigators are added to the m_pagingNavis group in Page_Load. Page
        /// size, total count and current page are then set through that group rather than on each
        /// navigator.
        /// </summary>
        protected PagingNavigator asp_upperPagingNavigator;
        /// <summary>
        /// setVisibleColumn uses dt_LicenseColumn values as column indexes, and the default sort
        /// uses them as header cell indexes, so this grid's column order must match that enum.
        /// </summary>
        protected GridView asp_grvNativeLicenseList;
        protected System.Web.UI.WebControls.Image asp_imgLicenseListTop;
        protected PagingNavigator asp_lowerPagingNavigator;
        #endregion

        #region フィールド
        /// <summary>
        /// ページングナビゲーター
        /// </summary>
        private PagingNavigators m_pagingNavis;

        /// <summary>
        /// セッションキー
        /// </summary>
        private string m_sessionkey = Constants_NativeLicenseListCtrl.PAGE_SESSION_KEY;

        /// <summary>
        /// リソースマネージャー
        /// </summary>
        private static L10nAssist.ResourceManagerAdapter m_resourceManager =
            new L10nAssist.ResourceManagerAdapter(
                "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource",
                "Cmcp.Dam.Resource");

        /// <summary>
        /// 英語リソースマネージャー
        /// </summary>
        private static L10nAssist.ResourceManagerAdapter m_EnResourceManager =
            new L10nAssist.ResourceManagerAdapter(
                "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.EnResource",
                "Cmcp.Dam.Resource");
        #endregion

        #region プロパティ

        /// <summary>
        /// プロパティ：Profile
        /// </summary>
        /// <description>
        /// セッション情報
        /// </description>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            // Hides the inherited member with new and casts the context profile; the cast throws
            // InvalidCastException if the profile is of another type.
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        /// <summary>
        /// プロパティ：ApplicationInstance
        /// </summary>
        /// <description>
        /// セッション情報
        /// </description>
        protected new HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// プロパティ：ResourceManager
        /// </summary>
        /// <description>
        /// セッション情報
        /// </description>
        private L10nAssist.IL10nResourceManager resourceManager
        {
            // Both resource properties return static adapters, created once per application domain
            // and shared by every instance of this control.
            get { return m_resourceManager; }
        }
        /// <summary>
        /// プロパティ：EnResourceManager
        /// </summary>
        /// <description>
        /// セッション情報
        /// </description>
        private L10nAssist.IL10nResourceManager EnResourceManager
        {
            get { return m_EnResourceManager; }
        }
        #endregion
        #region 初期化情報
        /// <summary>
        /// 初期化処理
        /// </summary>
        private void initSetting()
        {
            // lblタイトルの名称を設定する
            this.asp_lblGridViewTitle.Text = resourceManager.GetL10nString("TargetNativeLicenseList_asp_lblTitle");

            /*-------------------- Ver02.10 Start --------------------*/
            this.asp_imgLicenseListTop.ToolTip = resourceManager.GetL10nString("asp_imgListTop_ToolTip");
            /*-------------------- Ver02.10 End --------------------*/
            // ページング数
            this.m_pagingNavis.ItemsPerPage = 
                (PagingNavigator.ItemsCountOfPage)
                HttpContextKey.GetInt(
                HttpContext.Current,
                "paging page size",
                5);

            
        }
        
        #endregion

        #region ビューステート
        /// <summary>
        /// パッケージのライセンスで表示するカラム
        /// </summary>
        public List<Constants_NativeLicenseListCtrl.dt_LicenseColumn> VisibleColumnList
        {
            get
            {
                List<Constants_NativeLicenseListCtrl.dt_LicenseColumn> l_visibleColumnList =
                this.ViewState[viewstate_VisibleColumnList] as List<Constants_NativeLicenseListCtrl.dt_LicenseColumn>;
                // The as-cast gives null both when the entry is missing and when it holds another
                // type, and either case yields an empty list. That fresh list is not stored back,
                // so items added to it without going through the setter are lost.
                if (l_visibleColumnList == null)
                {
                    l_visibleColumnList = new List<Constants_NativeLicenseListCtrl.dt_LicenseColumn>();
                }

                return l_visibleColumnList;
            }
            set
            {
                // Stored in view state, so the list is written into the page's view state and
                // restored on each postback.
                this.ViewState[viewstate_VisibleColumnList] = value;
            }
        }

        /// <summary>
        /// 表示対象ライセンス一覧
        /// </summary>
        public List<DataAccess.Model.License> VisibleNativeLicenseList
        {
            get
            {
                List<DataAccess.Model.License> l_licenseList = new List<DataAccess.Model.License>();
                // The is-test alone would already reject null; when the entry is missing or of
                // another type, the getter returns a new empty list instead of failing.
                if (this.ViewState[viewstate_NativeLicenseList] != null
                    && this.ViewState[viewstate_NativeLicenseList] is List<DataAccess.Model.License>)
                {
                    l_licenseList = (List<DataAccess.Model.License>)this.ViewState[viewstate_NativeLicenseList];
                }

                return l_licenseList;
            }
            set
            {
                // The licenses round-trip through view state with the page, so the grid can be
                // rebuilt on a postback without fetching them again.
                this.ViewState[viewstate_NativeLicenseList] = value;
            }
        }

        #endregion

        #region イベント
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Starts tracing with the information XML file before Page_Load and the other handlers
            // write their trace lines.
            SrvcTrace.TraceStart(typeof(DamPackageTargetLicenseListCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }
        /// <summary>
        /// コントロールを初期化して、pathのpageを表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_IN, SrvcTrace.TraceInString());

            // Page_Load clears the reload flag at its end, so each request begins with the flag
            // unset. OnPreRender builds the grid only while the flag is still unset, and any
            // createGridView call, for example through Reload from a sort click, sets it.
            try
            {
                // ページング
                this.m_pagingNavis = new PagingNavigators();
                // The navigator group is an instance field, so it is rebuilt on every request
                // before the paging event is wired to it.
                this.m_pagingNavis.Add(this.asp_upperPagingNavigator);
                this.m_pagingNavis.Add(this.asp_lowerPagingNavigator);
                this.asp_upperPagingNavigator.RenderToolbarDiv = false;
                this.asp_lowerPagingNavigator.RenderToolbarDiv = false;
                // The title, image tooltip and page size are set only on the first request and are
                // not set again here on postbacks. The page size is read from the HttpContextKey
                // entry "paging page size", falling back to 5, and is cast to the navigator's
                // page-count enum.
                if (!IsPostBack)
                {
                    initSetting();
                }
                // 画面イベントを設定
                this.eventSetting();

                
                // Viewstateを初期化
                this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = null;

            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(exp));

                // RedirectErrorPage acts only if the host page implements IPageChange; otherwise
                // the exception ends here after being traced.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    exp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_OUT, SrvcTrace.TraceOutString());
            }
        }


        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_IN, SrvcTrace.TraceInString());

            try
            {
                // The base pre-render runs first, so the grid is bound after every event handler
                // of this request has run.
                base.OnPreRender(e);


                // Null means no createGridView has run in this request. A paging click only
                // changes PageIndex and leaves the flag null, so the grid is built here with the
                // new index. A sort click calls Reload, which sets the flag, so this step is
                // skipped and the grid is not bound twice.
                if (this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] == null)
                {
                    this.createGridView();
                }
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(exp));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    exp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_OUT, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// イベントセッティング
        /// </summary>
        private void eventSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_IN, SrvcTrace.TraceInString());

            try
            {
                
                // ページャーのイベント
                this.m_pagingNavis.PagingChanged += asp_pagingNavigator_PagingChanged;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR, SrvcTrace.ErrorString(e));
                // The exception is rethrown so that Page_Load's catch traces it and sends it to
                // the error page.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_OUT, SrvcTrace.TraceOutString());
            }
        }

        #endregion
        #region データ処理
        /// <summary>
        /// GridView作成
        /// </summary>
        private void createGridView()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_IN, SrvcTrace.TraceInString());

            try
            {
                // The flag is set before the data is fetched, so OnPreRender will not start a
                // second build in this request even if this one throws.
                this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = true;
                // DataTable
                DataTable dtb = null;

                // Sort Session 情報を取得する
                SortData sortdata =
                    SessionAccesser.GetData(m_sessionkey + SESSION_SORT_DATA, this.Page) as SortData;

                // 初回画面表示の際、ソートセッション情報は空
                if (sortdata == null)
                {
                    // On the first display no sort is in session. The default is ascending on the
                    // license name column, and it is saved so the header binding and RowCommand
                    // find the same state.
                    sortdata = new SortData(SORT_STATE_ASC, SORT_CSSCLASS_UP
                        , COLUMN_NATIVELICENSELIST_LICENSENAME, (int)dt_LicenseColumn.LicenseName);
                    // デフォルトのソート状態はセッションする
                    SessionAccesser.SetData(m_sessionkey + SESSION_SORT_DATA,
                        sortdata, this.Page);
                }
                

                /*-------------------- Ver02.10 Start --------------------*/
                // ライセンスグリッドビュー
                LicenseGridView objLicenseGridView = new LicenseGridView();

                // ライセンス一覧取得
                DataView dv = objLicenseGridView.CreatePackageNativeLicenseGridView(ref dtb,
                     sortdata.SortColumn, sortdata.SortState, this.VisibleNativeLicenseList);
                /*-------------------- Ver02.10 End --------------------*/
                
                if (dv != null)
                {
                    // The total is set before DataBind because the dummy-row check in RowDataBound
                    // sets it back to 0 during binding. An empty list shown only as a dummy row
                    // therefore ends with a total of 0, not 1.
                    m_pagingNavis.TotalItems = dv.Count;
                    // Convert.ToInt32 takes the underlying number of the page-count enum. The
                    // GridView then cuts the DataView into pages of that size, starting at the
                    // current PageIndex.
                    this.asp_grvNativeLicenseList.PageSize =
                        Convert.ToInt32(m_pagingNavis.ItemsPerPage);
                    this.asp_grvNativeLicenseList.DataSource = dv;
                    // DataBind raises RowDataBound for the header and for each row on the current
                    // page. Those events add the localized header texts, the sort class and the
                    // detail links.
                    this.asp_grvNativeLicenseList.DataBind();
                    // Column visibility is set after binding. When the DataView is null, neither
                    // binding nor column visibility changes.
                    setVisibleColumn();

                }
            }
            catch (SrvcDataBaseException exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR,
                    SrvcTrace.ErrorString(exp));
                // The exception is rethrown so the caller can trace it and show the error page.
                // That caller is OnPreRender or Reload.
                throw;
            }

            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR,
                    SrvcTrace.ErrorString(exp));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_OUT,
                    SrvcTrace.TraceOutString());

            }
        }
        /// <summary>
        /// 表示カラムを設定
        /// </summary>
        private void setVisibleColumn()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_IN, SrvcTrace.TraceInString());

            // 最初は表示するカラムを非表示に設定
            for(int i = 0; i < asp_grvNativeLicenseList.Columns.Count; i++)
            {
                // Every column is hidden first, so only columns named in VisibleColumnList end up
                // shown. An empty list leaves the grid with no visible columns.
                asp_grvNativeLicenseList.Columns[i].Visible = false;
            }

            // グリッドビューのカラムを表示するかどうかを確認して表示
            foreach (Constants_NativeLicenseListCtrl.dt_LicenseColumn licenseColumn in this.VisibleColumnList)
            {
                // Only the license name and device name entries turn a column on; any other enum
                // value in the list leaves its column hidden.
                switch (licenseColumn)
                {
                    case Constants_NativeLicenseListCtrl.dt_LicenseColumn.LicenseName:
                        // The enum value is used directly as the column index. For example,
                        // LicenseName shows the column whose position equals that enum value.
                        this.asp_grvNativeLicenseList.Columns[(int)licenseColumn].Visible = true;
                        break;
                    case Constants_NativeLicenseListCtrl.dt_LicenseColumn.DeviceName:
                        this.asp_grvNativeLicenseList.Columns[(int)licenseColumn].Visible = true;
                        break;
                    default:
                        break;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_OUT, SrvcTrace.TraceOutString());
        }
        #endregion

        #region GridView_イベント
        /// <summary>
        /// Gridview行データ指定イベント
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント データ</param>
        protected void asp_grvNativeLicenseList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_IN, SrvcTrace.TraceInString());

            try
            {
                // Header texts come from the localized resources. The header cell at the saved
                // SortIndex gets the saved CSS class; with the default sort, that is the license
                // name cell with the ascending class.
                if (e.Row.RowType.Equals(DataControlRowType.Header))
                {
                    // 「ライセンス名称」
                    ((LinkButton)e.Row.FindControl(asp_lnbNativeLicenseNameHeader)).Text =
                        resourceManager.GetL10nString("TargetNativeLicenseList_asp_lnbNativeLicenseNameHeader");

                    /*-------------------- 2015/09/14 Ver02.05 Start --------------------*/
                    // 「対象デバイス名」
                    ((LinkButton)e.Row.FindControl(asp_lnbTargetDeviceHeader)).Text =
                        resourceManager.GetL10nString("TargetNativeLicenseList_asp_lnbTargetDeviceHeader");

                    /*-------------------- 2015/09/14 Ver02.05 End --------------------*/

                    // ソートのステータスをチェック
                    object objSort = SessionAccesser.GetData(m_sessionkey + SESSION_SORT_DATA, this.Page);
                    // Cssの設定
                    if (objSort != null && objSort is SortData)
                    {
                        // The header cell is picked by SortIndex, so a sort index outside the
                        // header's cell range would throw when indexing Cells.
                        SortData sortData = (SortData)objSort;
                        // 設定されたソート項目列を取得
                        int sortIndex = sortData.SortIndex;
                        // クラスを設定
                        e.Row.Cells[sortIndex].CssClass = sortData.SortCss;
                    }
                }

                else if (e.Row.RowType.Equals(DataControlRowType.DataRow))
                {
                    // ライセンスキー
                    string licenseKey =
                        ((Label)e.Row.FindControl(asp_lblNativeLicenseKey)).Text;
                    // ライセンスタイプ
                    string licType = Constants_Common.LicType.append.ToString();

                    // ダミー行の場合は、Viewを使用できることがないため、専用に非表示にする
                    if (string.Compare(licenseKey, Constants_Common.string_DummyRow) == 0)
                    {
                        // The dummy row stands in for an empty list. It is hidden and the pager
                        // total is set to 0, which overrides the DataView count set before
                        // binding.
                        e.Row.Visible = false;
                        this.m_pagingNavis.TotalItems = 0;
                    }
                    else
                    {
                        // ライセンス名のリンクボタン
                        LinkButton linkUri = (LinkButton)e.Row.FindControl(asp_lnbNativeLicenseName);
                        // The detail URL is built as the application path, the info page, then the
                        // encrypted type query and the encrypted license id query, in that order.
                        string strInfo = Constants_Common.url_DamLicenseInfoPage;
                        // クエリ情報
                        string query_Lic = Constants_Common.QUERY_LICENSE_ID;
                        string query_Type = Constants_Common.query_TypeID;
                        // ターゲットウインドウ
                        string strName = Constants_Common.WINDOW_TARGET_NATIVELICENSE + licenseKey;
                        // インスタンス作成
                        StringBuilder sbUri = new StringBuilder(this.Page.Request.ApplicationPath);
                        // The info page path is appended directly after Request.ApplicationPath,
                        // with no separator added between them.
                        sbUri.Append(strInfo);
                        // licType is the name of LicType.append for every row, so every link
                        // carries the same type value.
                        sbUri.Append(GetUrlString_Encrypt(this.Page,
                            licType, query_Type));
                        // The license key is encrypted into the second query part. The window name
                        // is the native license target prefix plus the key, so each license gets
                        // its own name.
                        sbUri.Append(GetUrlString_Encrypt_Second(this.Page,
                            licenseKey, query_Lic));
                        // リンクボタンのonclick属性にJavaScriptを設定
                        linkUri.Attributes[JS_ONCLICK] =
                            string.Format(JS_WINDOWOPEN, sbUri.ToString(),
                            strName);
                        // データベースから読み取った値
                        string temp = linkUri.Text;
                        if (!string.IsNullOrEmpty(temp))
                        {
                            // The text bound from the database is HTML-encoded before rendering,
                            // so its characters show as text rather than markup. Null or empty
                            // text is left as it is.
                            linkUri.Text = HtmlEncode(temp);
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // RedirectErrorPageは、エラーページにリークレクトされる時に、
                // Response.Redirectをしていますが、この時に、ThreadAbortExceptionが発生が発生しますので、
                // ここに何も処理しないように設定
            }
            catch (SrvcDataBaseException exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR,
                    SrvcTrace.SrvcErrorString(exp));
                // Data access errors while binding a row go to the same system error page as other
                // errors.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    exp);
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR,
                    SrvcTrace.ErrorString(exp));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    exp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_OUT,
                    SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Gridviewコマンド指定イベント
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント データ</param>
        protected void asp_grvNativeLicenseList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_IN, SrvcTrace.TraceInString());

            try
            {
                // An empty CommandArgument is ignored. Otherwise it is parsed as the header column
                // index and passed with CommandName to SortFunction.Change, which updates the sort
                // held by reference.
                if (!string.IsNullOrEmpty((string)e.CommandArgument))
                {
                    SortData sortdata = null;
                    // Sort Session 情報を取得する
                    object objSort =
                            SessionAccesser.GetData(m_sessionkey + SESSION_SORT_DATA, this.Page);
                    // If no sort is found in session, the sort is left unchanged, but Reload still
                    // runs and returns the grid to its first page.
                    if (objSort != null && objSort is SortData)
                    {
                    	SortFunction sortfunction = new SortFunction();
                        sortdata = (SortData)objSort;

                        // 列ヘッダーのData Colums
                        sortfunction.Change((int)int.Parse(e.CommandArgument.ToString()),
                            e.CommandName, ref sortdata);
                        
                        // The changed sort is written back to session, so the next createGridView
                        // and the header binding both read it.
                        SessionAccesser.SetData(m_sessionkey + SESSION_SORT_DATA, sortdata, this.Page);
                    }
                    // Gridviewをリセットする
                    Reload();
                }
            }
            catch (SrvcDataBaseException exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR,
                    SrvcTrace.SrvcErrorString(exp));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    exp);
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR,
                    SrvcTrace.ErrorString(exp));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    exp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_OUT,
                    SrvcTrace.TraceOutString());

            }
        }

        #endregion

        #region Pager_イベント
        /// <summary>
        /// ページング発生イベント
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント データ</param>
        private void asp_pagingNavigator_PagingChanged(object sender, System.EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_IN, SrvcTrace.TraceInString());

            try
            {
                // The navigator counts pages from 1 and the grid from 0: for example, CurrentPage
                // 3 sets PageIndex 2. A CurrentPage of 0 leaves PageIndex unchanged. The grid is
                // then rebuilt in OnPreRender with this index.
                if (sender is PagingNavigator && ((PagingNavigator)sender).CurrentPage != 0)
                {
                    asp_grvNativeLicenseList.PageIndex = ((PagingNavigator)sender).CurrentPage - 1;
                }
            }
            catch (SrvcDataBaseException exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR,
                    SrvcTrace.SrvcErrorString(exp));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    exp);
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR,
                    SrvcTrace.ErrorString(exp));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    exp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_OUT,
                    SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region メソッド
        /*-------------------- 2015/09/14 Ver02.05 Start --------------------*/
        /// <summary>
        /// Gridview再読み込み
        /// </summary>
        public void Reload()
        {
            // Public entry point for the parent, for example after it changes the lists. Errors
            // are traced and sent to the error page here instead of being rethrown.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_IN, SrvcTrace.TraceInString());

            try
            {
                reload();
            }
            catch (SrvcDataBaseException exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR,
                    SrvcTrace.SrvcErrorString(exp));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    exp);
            }
            catch (Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_ERROR,
                    SrvcTrace.ErrorString(exp));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    exp);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_OUT, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// 対象ライセンス一覧情報の再表示を行う
        /// </summary>
        private void reload()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_IN, SrvcTrace.TraceInString());

            // ページを先頭に戻す
            this.asp_grvNativeLicenseList.PageIndex = 0;

            // The grid index and the navigators are both moved back to the first page before
            // rebuilding. createGridView then sets the new total and the reload flag.
            m_pagingNavis.CurrentPage = 1;

            // 再描画
            createGridView();

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_OUT, SrvcTrace.TraceOutString());
        }
        /*-------------------- 2015/09/14 Ver02.05 End --------------------*/
        #endregion

        #region エラー
        /// <summary>
        /// エラー画面に遷移
        /// </summary>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_IN,
                SrvcTrace.TraceInString());

            // Only a host page that implements IPageChange shows the error page; on any other page
            // this method only writes its trace lines.
            if (this.Page is IPageChange)
            {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.TRACE_OUT,
                SrvcTrace.TraceOutString());
        }
        #endregion
    }
}
