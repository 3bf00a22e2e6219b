/*
 * Shows a paged, sortable grid of per-application results for a task, with its columns, task type
 * and task log targets given by the host through view-state properties. Page_Load groups the upper
 * and lower paging navigators, sets page size and localized titles on the first request only, and
 * subscribes to paging changes on every request. Sort clicks (RowCommand) and page changes
 * (PagingChanged) run before OnPreRender and only update the session sort data and the page index.
 * OnPreRender then builds the grid once through createGridView and getDataFromDB, and RowDataBound
 * localizes the header and encodes each row. Caught errors are traced and passed to the host
 * page's error handling.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI;
    using System.Data;
    using System.Threading;
    using System.Web.UI.WebControls;
    using Selnevel.ManagementConsole.Plugin.Common.Srvc;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
    using Selnevel.ManagementConsole.L10nAssist;
    using Selnevel.ManagementConsole.WebPage.Resource;

    using PagingNavigators = Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator.PagingNavigators;
    using PagingNavigator = Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator.PagingNavigator;

    /// <summary>
    /// DamTargetAppResultListCtrl
    /// </summary>
    public class DamTargetAppResultListCtrl : UserControl
    {
        /// <summary>
        /// リストタイトル
        /// </summary>
        protected Label asp_lblGridViewTitle;

        /// <summary>
        /// 上部ページナビゲーター
        /// </summary>
        protected PagingNavigator asp_upperPagingNavigator;

        /// <summary>
        /// アプリケーションリスト
        /// </summary>
        protected GridView asp_grvApplicationList;

        /// <summary>
        /// リスト先頭イメージ
        /// </summary>
        protected Image asp_imgApplicationListTop;

        /// <summary>
        /// 下部ページナビゲーター
        /// </summary>
        protected PagingNavigator asp_lowerPagingNavigator;

        /// <summary>
        /// リソースマネージャー
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        /// <summary>
        /// 英語リソースマネージャー
        /// </summary>
        private static ResourceManagerAdapter m_EnResourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.EnResource", "Cmcp.Dam.Resource");

        /// <summary>
        /// Session用キー
        /// </summary>
        private string m_sessionkey = Constants_TargetAppResultListCtrl.PAGE_SESSION_KEY;

        #region Property

        /// <summary>
        /// Gets resourceManager.
        /// </summary>
        private IL10nResourceManager resourceManager
        {
            // The adapter behind this is static, so one instance is shared by every control and
            // request.
            get { return m_resourceManager; }
        }

        /// <summary>
        /// Gets EnResourceManager.
        /// </summary>
        private IL10nResourceManager EnResourceManager
        {
            get { return m_EnResourceManager; }
        }

        /// <summary>
        /// Gets or sets VisibleColumnList.
        /// </summary>
        public List<Constants_TargetAppResultListCtrl.dt_AppColumn> VisibleColumnList
        {
            get
            {
                // When nothing is stored yet, the getter returns a new empty list that is not
                // saved to view state. Adding items to that list has no effect, so callers must
                // assign a list through the setter.
                List<Constants_TargetAppResultListCtrl.dt_AppColumn> visibleColumnList =
                    this.ViewState[Constants_TargetAppResultListCtrl.viewstate_VisibleColumnList] as List<Constants_TargetAppResultListCtrl.dt_AppColumn>;
                if (null == visibleColumnList)
                {
                    visibleColumnList = new List<Constants_TargetAppResultListCtrl.dt_AppColumn>();
                }

                return visibleColumnList;
            }

            set
            {
                this.ViewState[Constants_TargetAppResultListCtrl.viewstate_VisibleColumnList] = value;
            }
        }

        /// <summary>
        /// Gets or sets ExecuteTaskType.
        /// </summary>
        public TaskType ExecuteTaskType
        {            
            get
            {
                // Falls back to InstallApp when nothing is stored or the stored value is not a
                // TaskType. With that default the header merge in RowDataBound applies.
                TaskType returnValue = TaskType.InstallApp;
                if (this.ViewState[Constants_TargetAppResultListCtrl.viewstate_ExecTaskType] != null &&
                    this.ViewState[Constants_TargetAppResultListCtrl.viewstate_ExecTaskType] is TaskType)
                {
                    returnValue = (TaskType)this.ViewState[Constants_TargetAppResultListCtrl.viewstate_ExecTaskType];
                }

                return returnValue;
            }

            set
            {
                this.ViewState[Constants_TargetAppResultListCtrl.viewstate_ExecTaskType] = value;
            }
        }

        /// <summary>
        /// Gets or sets TaskLogTargetList.
        /// </summary>
        public List<TaskLogTarget> TaskLogTargetList
        {            
            get
            {
                // As with VisibleColumnList, the empty fallback list is not written back to view
                // state, so changes must go through the setter.
                List<TaskLogTarget> returnValue = new List<TaskLogTarget>();
                if (this.ViewState[Constants_TargetAppResultListCtrl.viewstate_TaskLogTargetList] != null &&
                    this.ViewState[Constants_TargetAppResultListCtrl.viewstate_TaskLogTargetList] is List<TaskLogTarget>)
                {
                    returnValue = (List<TaskLogTarget>)this.ViewState[Constants_TargetAppResultListCtrl.viewstate_TaskLogTargetList];
                }

                return returnValue;
            }

            set
            {
                this.ViewState[Constants_TargetAppResultListCtrl.viewstate_TaskLogTargetList] = value;
            }
        }

        #endregion

        /// <summary>
        /// キャッシュデータビュー
        /// </summary>
        private DataView m_cacheDataView = null;

        /// <summary>
        /// ページナビゲーター
        /// </summary>
        private PagingNavigators m_pagingNavis = null;

        /// <summary>
        ///   Initializes a new instance of the DamTargetAppResultListCtrl class.
        /// </summary>
        public DamTargetAppResultListCtrl()
        {
            /* NOP */
        }

        /// <summary>
        /// DamTargetAppResultListCtrl用Init処理
        /// </summary>
        /// <param name="e">イベント</param>
        protected override void OnInit(EventArgs e)
        {
            // Starts tracing for this control type with the info XML file, before any of the
            // VERBOSE in/out trace lines below are written.
            SrvcTrace.TraceStart(typeof(DamTargetAppResultListCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// DamTargetAppResultListCtrl用Page_Load処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            try
            {
                // ページナビゲータ設定
                m_pagingNavis             = new PagingNavigators();
                // Both navigators go into one group, so the page size, total count, current page
                // and change event set on m_pagingNavis apply to the upper and lower pager alike.
                m_pagingNavis.Add(asp_upperPagingNavigator);
                m_pagingNavis.Add(asp_lowerPagingNavigator);
                asp_upperPagingNavigator.RenderToolbarDiv = false;
                asp_lowerPagingNavigator.RenderToolbarDiv = false;

                // 初回アクセスの場合には、各種初期設定を実施
                if (!IsPostBack)
                {                    
                    // Page size, tooltip and title are set only on the first request. On postbacks
                    // the label and image keep their text through view state.
                    initSetting();
                }

                // イベント設定
                eventSetting();

                // Clears the build flag on every load, so OnPreRender rebuilds the grid on each
                // request, including postbacks, even though createGridView stored true in the
                // previous request.
                this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = null;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // RedirectErrorPage only acts when the host page implements IPageChange. Otherwise
                // the error is traced and the page goes on rendering.
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 初期設定を行います。
        /// </summary>
        private void initSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            // The configured page size is read as an int with 5 as the fallback and cast to the
            // navigator's page-count enum. createGridView later converts it back to an int for the
            // GridView's PageSize.
            m_pagingNavis.ItemsPerPage = (PagingNavigator.ItemsCountOfPage)HttpContextKey.GetInt(HttpContext.Current, "paging page size", 5);
            asp_imgApplicationListTop.ToolTip = resourceManager.GetL10nString("asp_imgListTop_ToolTip");
            asp_lblGridViewTitle.Text = resourceManager.GetL10nString("TargetAppResultList_asp_lblTargetAppResultTitle");
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// DamTargetAppResultListCtrl用PreRender処理
        /// </summary>
        /// <param name="e">イベント</param>
        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            try
            {
                // The base PreRender runs first. The grid is built after it, so sort and paging
                // changes made by the event handlers earlier in this request are already in place.
                base.OnPreRender(e);

                // The flag is null here unless createGridView already ran in this request, so the
                // data query and bind happen at most once per request.
                if (null == this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST])
                {
                    // リストの作成と表示を行う
                    createGridView();
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// イベントのセットを行います。
        /// </summary>
        private void eventSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            try
            {
                // Event subscriptions are not kept across postbacks, so this runs on every load.
                // PagingChanged must be wired before the navigators raise their change events
                // later in the request.
                m_pagingNavis.PagingChanged += new EventHandler(asp_pagingNavigator_PagingChanged);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }

        #region コントロール系メソッド

        #region GridView関連
        /// <summary>
        /// リストの作成と表示を行います。
        /// </summary>
        private void createGridView()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            try
            {
                // The flag is set before the query, so a failing fetch still marks the list as
                // built for this request.
                this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = true;

                // DBからデータを取得し、DataViewを作成する
                DataView dv = getDataFromDB();

                // A null view leaves the grid unbound and the pager totals unchanged.
                if (dv != null)
                {
                    // ページ情報を更新
                    m_pagingNavis.TotalItems = dv.Count;

                    // リストのページサイズを変更
                    asp_grvApplicationList.PageSize = Convert.ToInt32(m_pagingNavis.ItemsPerPage);

                    // DataViewをGridViewにセット
                    asp_grvApplicationList.DataSource = dv;
                    // DataBind applies PageSize and PageIndex, so only the rows of the current
                    // page are bound, and it raises RowDataBound for the header and each of those
                    // rows.
                    asp_grvApplicationList.DataBind();

                    // Column visibility is applied after binding and is recomputed from
                    // VisibleColumnList on every build.
                    setVisibleColumn();
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// VisibleColumnListの表示設定をリストへ反映します。
        /// </summary>
        private void setVisibleColumn()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            // Every column is hidden first, so any column not named in VisibleColumnList stays
            // hidden.
            for (int i = 0; i < asp_grvApplicationList.Columns.Count; i++)
            {
                asp_grvApplicationList.Columns[i].Visible = false;
            }

            // Entries in VisibleColumnList that are not among the five cases below are ignored. A
            // duplicate entry just sets the same column visible again.
            foreach (Constants_TargetAppResultListCtrl.dt_AppColumn col in this.VisibleColumnList)
            {
                switch (col)
                {
                    case Constants_TargetAppResultListCtrl.dt_AppColumn.OBJECT_ID:
                    case Constants_TargetAppResultListCtrl.dt_AppColumn.EXECUTE_RESULT:
                    case Constants_TargetAppResultListCtrl.dt_AppColumn.ITEM_ID:
                    case Constants_TargetAppResultListCtrl.dt_AppColumn.ITEM_TYPE:
                    case Constants_TargetAppResultListCtrl.dt_AppColumn.VERSION:
                        // The enum value is used directly as the column index, so the numeric
                        // values of these members must match the column order in the GridView
                        // markup.
                        asp_grvApplicationList.Columns[(int)col].Visible = true;
                        break;
                }
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// OnRowDataBoundイベントを実装します。
        /// ヘッダーの文言取得＆編集、各行の表示・非表示編集を行います。
        /// </summary>
        /// <param name="sender">グリッドビュー</param>
        /// <param name="e">イベント引数</param>
        protected void asp_grvApplicationList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            // A thread abort is ignored in the catch below. The runtime re-raises it at the end of
            // that catch anyway, so this only keeps it from being traced and sent to the error
            // page. Any other exception, including a missing control making a cast or FindControl
            // return null, is traced and sent to the error page.
            try
            {
                // The header row receives localized link texts and the sort indicator. Data rows
                // are hidden when they are the placeholder, or encoded otherwise.
                if (e.Row.RowType.Equals(DataControlRowType.Header))
                {
                    // ヘッダーの文言を取得・編集
                    ((LinkButton)e.Row.FindControl(Constants_TargetAppResultListCtrl.asp_lnbApplicationNameHeader)).Text = resourceManager.GetL10nString("TargetAppResultList_asp_lnbApplicationNameHeader");
                    ((LinkButton)e.Row.FindControl(Constants_TargetAppResultListCtrl.asp_lnbApplicationExecuteResultHeader)).Text = resourceManager.GetL10nString("TargetAppResultList_asp_lnbApplicationResultHeader");                    
                    ((LinkButton)e.Row.FindControl(Constants_TargetAppResultListCtrl.asp_lnbApplicationIDHeader)).Text = resourceManager.GetL10nString("TargetAppResultList_asp_lnbApplicationIDHeader");
                    ((LinkButton)e.Row.FindControl(Constants_TargetAppResultListCtrl.asp_lnbAppTypeHeader)).Text = resourceManager.GetL10nString("TargetAppResultList_asp_lnbApplicationTypeHeader");

                    // ソート用データをSessionから取得
                    object obj = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                    if (null != obj && obj is SortData)
                    {
                        SortData sortData = (SortData)obj;
                        // SortIndex is a cell index into the header row. The default sort data
                        // from getDataFromDB has index 0, so the first header cell gets the
                        // ascending CSS class.
                        int cell = sortData.SortIndex;
                        e.Row.Cells[cell].CssClass = sortData.SortCss;
                    }
                    //メッセージグループの編集時はオブジェクトIDと機種名の表示はないため、列を削除する
                    if (ExecuteTaskType.Equals(TaskType.InstallApp) || ExecuteTaskType.Equals(TaskType.UninstallApp))
                    {
                        // The CSS class is applied before this removal, so if the sort index were
                        // 1 its class would leave with the removed cell. Only the header row loses
                        // a cell; cell 0 then spans two columns in its place.
                        e.Row.Cells.RemoveAt(1);
                        e.Row.Cells[0].ColumnSpan = 2;
                    }
                }
                else if (e.Row.RowType.Equals(DataControlRowType.DataRow))
                {
                    // A row whose item ID label equals the dummy-row marker is a placeholder, not
                    // data. It is hidden and the pager total is forced to 0.
                    if (String.Compare(((Label)e.Row.FindControl(Constants_TargetAppResultListCtrl.asp_lblItemID)).Text, Constants_Common.string_DummyRow) == 0)
                    {   // No list
                        e.Row.Visible = false;
                        //ページャーの総件数を0にするので
                        m_pagingNavis.TotalItems = 0;
                    }
                    else
                    {
                        // Name, version and application ID are HTML-encoded before rendering.
                        // Empty values are left as they are.
                        string applicationName = ((Label)e.Row.FindControl(Constants_TargetAppResultListCtrl.asp_lblApplicationName)).Text;
                        if (!string.IsNullOrEmpty(applicationName))
                        {
                            ((Label)e.Row.FindControl(Constants_TargetAppResultListCtrl.asp_lblApplicationName)).Text = DamUIUtility.HtmlEncode(applicationName);
                        }
                        string version = ((Label)e.Row.FindControl(Constants_TargetAppResultListCtrl.asp_lblVersion)).Text;
                        if (!string.IsNullOrEmpty(version))
                        {
                            ((Label)e.Row.FindControl(Constants_TargetAppResultListCtrl.asp_lblVersion)).Text = DamUIUtility.HtmlEncode(version);
                        }
                        string applicationID = ((Label)e.Row.FindControl(Constants_TargetAppResultListCtrl.asp_lblApplicationID)).Text;
                        if (!string.IsNullOrEmpty(applicationID))
                        {
                            ((Label)e.Row.FindControl(Constants_TargetAppResultListCtrl.asp_lblApplicationID)).Text = DamUIUtility.HtmlEncode(applicationID);
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
                /* NOP */
            }
            catch (SrvcDataBaseException sde)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(sde));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, sde);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }            
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 列ヘッダをクリックした際、行コマンドイベントを実行します。
        /// 一覧の昇順、降順表示を行います。
        /// </summary>
        /// <param name="sender">グリッドビュー</param>
        /// <param name="e">グリッドビューコマンドイベント</param>
        protected void asp_grvApplicationList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            try
            {
                // Only commands with a non-empty argument are treated as sort clicks. The argument
                // must parse as an int column index, or the conversion throws and the catch below
                // redirects.
                if (!string.IsNullOrEmpty((string)e.CommandArgument))
                {
                    SortFunction sortfunc = new SortFunction();

                    object obj = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                    // When no sort data is in the session, nothing is re-sorted, but the grid and
                    // pager are still reset to the first page below. The new sort takes effect
                    // when OnPreRender rebuilds the grid, since getDataFromDB reads it from the
                    // session.
                    if (null != obj && obj is SortData)
                    {
                        SortData sortData = (SortData)obj;

                        // ソートデータを変更
                        sortfunc.Change(Convert.ToInt32(e.CommandArgument.ToString()), e.CommandName, ref sortData);

                        // Writes the changed sort data back so getDataFromDB and the header
                        // rendering in RowDataBound see the new column, direction and CSS class.
                        SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, this.Page);
                    }

                    // ページを先頭に持っていく
                    asp_grvApplicationList.PageIndex = 0;

                    // The number of display pages
                    m_pagingNavis.CurrentPage = 1;
                }
            }
            catch (SrvcDataBaseException sde)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(sde));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, sde);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ページングが変更された場合のイベントを実装します。
        /// </summary>
        /// <param name="sender">ページナビゲーター</param>
        /// <param name="e">イベント引数</param>
        private void asp_pagingNavigator_PagingChanged(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            try
            {
                // CurrentPage is 1-based, and a value of 0 leaves the page index unchanged.
                if ((sender as PagingNavigator) != null && ((PagingNavigator)sender).CurrentPage != 0)
                {
                    // Converts to the GridView's 0-based index, for example navigator page 3
                    // becomes PageIndex 2. The bind in OnPreRender then shows that page.
                    asp_grvApplicationList.PageIndex = ((PagingNavigator)sender).CurrentPage - 1;
                }
            }
            catch (SrvcDataBaseException sde)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(sde));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, sde);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #endregion

        #region DB更新系メソッド

        /// <summary>
        /// DBからデータ取得を行います。
        /// </summary>
        /// <returns>取得したデータビュー</returns>
        private DataView getDataFromDB()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            DataView retDataView = null;
            try
            {
                // A held view is returned as is. The query and the session sort data are consulted
                // only when no view is cached.
                if (m_cacheDataView == null)
                {
                    DataTable dt = null;   // DBから取得したリスト用データ

                    // ソート情報
                    SortData sd = null;

                    // ソート用データをSessionから取得
                    object obj = null;

                    // The key is a fixed constant plus a suffix, so every instance of this control
                    // within one user session shares the same sort state.
                    obj = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                    bool existflg = false;
                    if (null != obj && obj is SortData)
                    {
                        sd = (SortData)obj;
                        existflg = true;
                    }

                    // With no stored sort data, the list sorts by application name ascending, with
                    // the up-arrow CSS class on header cell 0.
                    if (!existflg)
                    {
                        //ソートデータにデフォルトソート条件を適用
                        sd = new SortData(Constants_Common.SORT_STATE_ASC,
                                      Constants_Common.SORT_CSSCLASS_UP,
                                      Constants_ApplicationCreate.COLUMN_TARGETAPPRESULTLIST_APPLICATIONNAME,
                                      0);
                        // The default is saved so that later header rendering and sort clicks find
                        // existing sort data instead of skipping the change.
                        SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sd, this.Page);
                    }

                    // Gridview作成
                    ApplicationGridView gv = new ApplicationGridView();
                    // The sort column and direction, the task type and the task log targets from
                    // view state together select and order the rows. The DataTable is passed by
                    // reference starting as null.
                    retDataView = gv.CreateTargetAppResultGridView(ref dt,
                                                          sd.SortColumn,
                                                          sd.SortState,
                                                          this.ExecuteTaskType,
                                                          this.TaskLogTargetList);
                }
                else
                {
                    retDataView = m_cacheDataView;
                }
            }
            catch (SrvcDataBaseException sde)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(sde));
                // Database and other errors are traced and rethrown, so createGridView and then
                // OnPreRender decide how to report them.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }

            // May return null, in which case createGridView binds nothing.
            return retDataView;
        }

        #endregion

        #region エラー画面遷移処理

        /// <summary>
        /// エラー画面への遷移を実行します。
        /// </summary>
        /// <param name="i_message">エラーメッセージ</param>
        /// <param name="i_isWriteSystemLog">システムログ出力の有無</param>
        /// <param name="i_ex">Exceptionクラス</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            // The error message, the system-log flag and the exception are all forwarded to the
            // page, which does the actual navigation. Without that interface the call does nothing
            // beyond tracing.
            if (this.Page is IPageChange)
            {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
        }

        #endregion
    }
}
