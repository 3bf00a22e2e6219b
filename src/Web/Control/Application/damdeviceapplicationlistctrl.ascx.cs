/*
 * Shows the applications installed on one selected device in a GridView with paging and sorting.
 * Page_Load rebuilds the pair of paging navigators and subscribes to their paging event on every
 * request; on the first load only, it also sets the labels, the page size and a default sort that
 * is stored in session. The grid is built at most once per request: a sort or paging handler
 * builds it directly, and otherwise OnPreRender builds it, coordinated by a ViewState flag that
 * Page_Load clears and createGridView sets. Rows come from ApplicationGridView using the ViewState
 * DeviceId and the session sort data. Errors are traced and passed to the hosting page through
 * IPageChange.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.WebPage.Resource;
using System.Data;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application
{
    public class DamDeviceApplicationListCtrl : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Label asp_lblGridViewTitle;
        protected PagingNavigator asp_upperPagingNavigator;
        protected System.Web.UI.WebControls.GridView asp_grvDeviceApplicationList;
        protected System.Web.UI.WebControls.Image asp_imgListTop;
        protected PagingNavigator asp_lowerPagingNavigator;
        /// <summary>
        /// Recreated in every Page_Load with both the upper and lower navigator added; the paging
        /// values (ItemsPerPage, TotalItems, CurrentPage) are set only through this group, so it
        /// must exist before eventSetting, the handlers and OnPreRender use it.
        /// </summary>
        private PagingNavigators m_pagingNavis;

        /// <summary>
        /// Prefix of the session key under which the SortData lives; initSetting, RowDataBound,
        /// RowCommand and getViewData all build the same key as m_sessionkey + SESSION_SORT_DATA.
        /// </summary>
        private string m_sessionkey = Constants_DeviceApplicationListCtrl.PAGE_SESSION_KEY;
        /// <summary>
        /// Static, so one adapter is shared by every instance of this control; the resourceManager
        /// property hands it out as IL10nResourceManager for the localized labels and headers.
        /// </summary>
        private static Selnevel.ManagementConsole.L10nAssist.ResourceManagerAdapter m_resourceManager = new Selnevel.ManagementConsole.L10nAssist.ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");
        /// <summary>
        /// Hides the inherited Profile so that callers get Context.Profile already cast to
        /// DefaultProfile.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        /// <summary>
        /// リソースのインスタンスを格納
        /// </summary>
        private IL10nResourceManager resourceManager
        {
            get { return (m_resourceManager); }
        }

        /// <summary>
        /// DeviceId
        /// </summary>
        public long DeviceId
        {
            // Kept in ViewState, so a device chosen once survives postbacks. If nothing is stored,
            // or the stored object is not an Int64, the result is 0, and createGridView treats 0
            // as no device selected and binds nothing.
            get 
            {
                long result = 0;

                if ((this.ViewState[Constants_DeviceApplicationListCtrl.VIEWSTATE_KEY_SELECTDEVICEID] != null) &&
                    (this.ViewState[Constants_DeviceApplicationListCtrl.VIEWSTATE_KEY_SELECTDEVICEID] is Int64))
                {
                    result = (Int64)this.ViewState[Constants_DeviceApplicationListCtrl.VIEWSTATE_KEY_SELECTDEVICEID];
                }
                return result; 
            }
            set
            {
                this.ViewState[Constants_DeviceApplicationListCtrl.VIEWSTATE_KEY_SELECTDEVICEID] = value;
            }
        }

        /// <summary>
        /// 表示カラム取得・設定
        /// </summary>
        public List<Constants_DeviceApplicationListCtrl.COLUMN> VisibleColumnList
        {
            // When nothing of the right type is stored, a new empty list is returned and is not
            // saved back, so adding to that list changes nothing; assign the property to change
            // the columns. An empty list makes setVisibleColumn hide every column it maps.
            get
            {
                List<Constants_DeviceApplicationListCtrl.COLUMN> result = new List<Constants_DeviceApplicationListCtrl.COLUMN>();
                if ((ViewState[Constants_DeviceApplicationListCtrl.VIEWSTATE_VISIBLECOLUMNLIST] != null) &&
                    (ViewState[Constants_DeviceApplicationListCtrl.VIEWSTATE_VISIBLECOLUMNLIST] is List<Constants_DeviceApplicationListCtrl.COLUMN>))
                {
                    result = (List<Constants_DeviceApplicationListCtrl.COLUMN>)ViewState[Constants_DeviceApplicationListCtrl.VIEWSTATE_VISIBLECOLUMNLIST];
                }

                return result;
            }
            set
            {
                this.ViewState[Constants_DeviceApplicationListCtrl.VIEWSTATE_VISIBLECOLUMNLIST] = value;
            }
        }




        /// <summary>
        /// InitializeComponent()より先に呼ばれる。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // Tracing is started here, in OnInit, which runs before Page_Load and the event
            // handlers that write trace lines.
            base.OnInit(e);
            SrvcTrace.TraceStart(
                typeof(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application.DamDeviceApplicationListCtrl),
                InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        } // OnInit


        /// <summary>
        /// イベントプロシージャ
        /// </summary>
        /// <param name="sender">コントロール名</param>
        /// <param name="e">パラメータ</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceInString());

            try
            {
                // The group is not persisted between requests, so it is rebuilt here on postbacks
                // as well as on the first load.
                m_pagingNavis = new PagingNavigators();
                m_pagingNavis.Add(asp_upperPagingNavigator);
                m_pagingNavis.Add(asp_lowerPagingNavigator);
                asp_upperPagingNavigator.RenderToolbarDiv = false;
                asp_lowerPagingNavigator.RenderToolbarDiv = false;

                // 初回時
                if (!IsPostBack)
                {
                    // 画面初期設定
                    this.initSetting();
                }
                // Runs on every request, not only on the first load, because event subscriptions
                // do not survive a postback. It must follow the creation of m_pagingNavis, or the
                // PagingChanged handler would not be attached in time to receive the navigator's
                // event.
                this.eventSetting();

                // Clearing the flag lets OnPreRender build the grid, unless a sort or paging
                // handler later in this request calls createGridView, which sets the flag to true.
                this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = null;

            }
            catch (SrvcDataBaseException srvcDBEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err,
                      SrvcTrace.SrvcErrorString(srvcDBEx));
                // Database errors are traced with SrvcErrorString and all other errors with
                // ErrorString; both kinds end on the same system-error page.
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, srvcDBEx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// プリレンダリングイベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceInString());

            base.OnPreRender(e);

            try
            {
                // A null flag means no handler has built the grid in this request. This prevents a
                // second query and bind after a sort or page change.
                if (this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] == null)
                {
                    this.createGridView();
                }
            }
            catch (SrvcDataBaseException srvcDBEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err,
                      SrvcTrace.SrvcErrorString(srvcDBEx));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, srvcDBEx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// 画面初期設定
        /// </summary>
        private void initSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceInString());

            try
            {
                // Runs only on the first load; on postbacks the title and tooltip are not set
                // again here.
                this.asp_lblGridViewTitle.Text = resourceManager.GetL10nString("ApplicationOnDevice_asp_lblApplicationInfo");
                this.asp_imgListTop.ToolTip = this.resourceManager.GetL10nString("asp_imgListTop_ToolTip");
                // 1ページあたりの表示件数
                m_pagingNavis.ItemsPerPage = (PagingNavigator.ItemsCountOfPage)(HttpContextKey.GetInt(System.Web.HttpContext.Current, "paging page size", 5));

                // Default sort: ascending state, the up CSS class, the application-name column,
                // and header cell index 1. RowDataBound puts SortCss on the header cell at
                // SortIndex, so with this default the second header cell gets the up class.
                SortData sortData = new SortData(Constants_Common.SORT_STATE_ASC,
                                                                                             Constants_Common.SORT_CSSCLASS_UP,
                                                                                             Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_NAME,
                                                                                             1);
                // Stored in session rather than ViewState, and written only on the first load, so
                // a sort changed by RowCommand stays in effect on later postbacks until it is
                // changed again.
                SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, this.Page);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// 画面の動作作成
        /// </summary>
        private void eventSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceInString());

            try
            {
                // Because of this subscription, a click on either navigator calls
                // asp_pagingNavigator_PagingChanged, which rebuilds the grid.
                m_pagingNavis.PagingChanged += new EventHandler(this.asp_pagingNavigator_PagingChanged);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// グリッドビューの作成
        /// </summary>
        private void createGridView()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceInString());

            // The reload flag is set before the device check, so OnPreRender skips rebuilding even
            // when DeviceId is 0 and nothing was bound in this request.
            try
            {
                // リストの更新
                this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = true;

                // デバイスが選択されてない場合動作しない
                if (this.DeviceId != Constants_Common.INT_ZERO)
                {
                    // The view is already sorted by CreateInstalledGridView. If no SortData is in
                    // session, getViewData returns an empty view, and the grid binds with zero
                    // rows.
                    DataView grvSource = this.getViewData();
                    // TotalItems is the row count of the whole view, while PageSize comes from the
                    // numeric value of the ItemsPerPage enum. For example, 12 rows with 5 per page
                    // gives the navigators 12 items, and the GridView shows rows 11 and 12 when
                    // PageIndex is 2.
                    if (grvSource != null)
                    {
                        // 表示件数
                        m_pagingNavis.TotalItems = grvSource.Count;
                        // 1ページあたりの表示件数
                        this.asp_grvDeviceApplicationList.PageSize = Convert.ToInt32(m_pagingNavis.ItemsPerPage);
                        // ビューをグリッドビューのソースに設定
                        this.asp_grvDeviceApplicationList.DataSource = grvSource;
                        // バインド
                        this.asp_grvDeviceApplicationList.DataBind();
                        // 表示/非表示列の設定
                        this.setVisibleColumn();
                    }
                }
            }
            catch (SrvcDataBaseException ex)
            {
                // Both catches only trace and rethrow; the calling handler or OnPreRender traces
                // the error again and redirects to the error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// グリッドビューの行バインドイベント
        /// </summary>
        /// <param name="sender">コントロール</param>
        /// <param name="e">パラメータ</param>
        protected void asp_grvDeviceApplicationList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceInString());

            try
            {
                // In the header row, the six link buttons get localized text. Header cell 2 is
                // then removed and cell 1 is widened to span two columns, so one header stands
                // over data columns 1 and 2, which setVisibleColumn maps to application ID and
                // version.
                if (e.Row.RowType.Equals(DataControlRowType.Header))    // ヘッダー行の場合
                {
                    // ヘッダーへ文言設定＋ソート済みのヘッダーにcssをあてる処理
                    ((LinkButton)e.Row.FindControl(Constants_DeviceApplicationListCtrl.CONTROL_HEADER_LINKBUTTON_ID_APPNAME)).Text = resourceManager.GetL10nString("ApplicationOnDevice_asp_lnbApplicationNameHeader");
                    ((LinkButton)e.Row.FindControl(Constants_DeviceApplicationListCtrl.CONTROL_HEADER_LINKBUTTON_ID_APPID)).Text = resourceManager.GetL10nString("ApplicationOnDevice_asp_lnbApplicationIDHeader");
                    ((LinkButton)e.Row.FindControl(Constants_DeviceApplicationListCtrl.CONTROL_HEADER_LINKBUTTON_ID_APPTYPE)).Text = resourceManager.GetL10nString("ApplicationOnDevice_asp_lnbApplicationTypeHeader");
                    ((LinkButton)e.Row.FindControl(Constants_DeviceApplicationListCtrl.CONTROL_HEADER_LINKBUTTON_ID_INSTALLDATE)).Text = resourceManager.GetL10nString("ApplicationOnDevice_asp_lnbInstalledDateHeader");
                    ((LinkButton)e.Row.FindControl(Constants_DeviceApplicationListCtrl.CONTROL_HEADER_LINKBUTTON_ID_STATE)).Text = resourceManager.GetL10nString("ApplicationOnDevice_asp_lnbStatusHeader");
                    ((LinkButton)e.Row.FindControl(Constants_DeviceApplicationListCtrl.CONTROL_HEADER_LINKBUTTON_ID_EXPIRATIONDATE)).Text = resourceManager.GetL10nString("ApplicationOnDevice_asp_lnbExpirationDateHeader");

                    object objSortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                    // If no SortData is found in session, no header cell receives a sort CSS
                    // class, and the header is still built.
                    if ((objSortData != null) && (objSortData is SortData))
                    {
                        SortData sortInfo = (SortData)objSortData;
                        int index = sortInfo.SortIndex;
                        // The CSS is applied before cell 2 is removed, so SortIndex counts header
                        // cells in their original positions.
                        e.Row.Cells[index].CssClass = sortInfo.SortCss;
                    }
                    // ヘッダーカラムの削除
                    e.Row.Cells.RemoveAt(2);
                    // ヘッダー カラム結合
                    e.Row.Cells[1].ColumnSpan = Constants_Common.INT_TWO;
                }
                else if (e.Row.RowType.Equals(DataControlRowType.DataRow))      // データ行の場合
                {
                    // DummyRow対策
                    string strItemID = ((Label)e.Row.FindControl(Constants_ApplicationOnDeviceListPage.asp_lblItemID)).Text;
                    // The label holds the bound value here, because RowDataBound follows each
                    // row's data binding. A row whose item ID equals the dummy marker
                    // (String.Compare result 0) is hidden rather than removed.
                    if (String.Compare(strItemID, Constants_Common.string_DummyRow) == Constants_Common.INT_ZERO) // DummyRowの判定
                    {
                        e.Row.Visible = false;
                    }
                    else
                    {
                        // アプリケーション名 アプリケーションバージョンをエスケープ
                        string strApplicationName = ((Label)e.Row.FindControl(Constants_DeviceApplicationListCtrl.CONTROL_ITEM_LABEL_ID_APPNAME)).Text;
                        // Name, version and ID are each HTML-encoded only when not empty. This
                        // happens once for each binding, because every DataBind creates the rows
                        // anew.
                        if (!string.IsNullOrEmpty(strApplicationName))
                        {
                            ((Label)e.Row.FindControl(Constants_DeviceApplicationListCtrl.CONTROL_ITEM_LABEL_ID_APPNAME)).Text = DamUIUtility.HtmlEncode(strApplicationName);
                        }

                        string strApplicationVersion = ((Label)e.Row.FindControl(Constants_DeviceApplicationListCtrl.CONTROL_ITEM_LABEL_ID_VERSION)).Text;
                        if (!string.IsNullOrEmpty(strApplicationVersion))
                        {
                            ((Label)e.Row.FindControl(Constants_DeviceApplicationListCtrl.CONTROL_ITEM_LABEL_ID_VERSION)).Text = DamUIUtility.HtmlEncode(strApplicationVersion);
                        }
                        string strApplicationId = ((Label)e.Row.FindControl(Constants_DeviceApplicationListCtrl.CONTROL_ITEM_LABEL_ID_APPID)).Text;
                        if (!string.IsNullOrEmpty(strApplicationId))
                        {
                            ((Label)e.Row.FindControl(Constants_DeviceApplicationListCtrl.CONTROL_ITEM_LABEL_ID_APPID)).Text = DamUIUtility.HtmlEncode(strApplicationId);
                        }

                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure in a single row, such as a FindControl that returns null or a failed
                // cast, sends the user to the error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString(exception));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, exception);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// グリッドビューのコマンドイベント
        /// </summary>
        /// <param name="sender">コントロール</param>
        /// <param name="e">パラメータ</param>
        protected void asp_grvDeviceApplicationList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceInString());

            try
            {
                // ソートは各レイアウト毎にそれぞれ行うため、ここでSortData管理クラスをインスタンス化する
                SortFunction sort = new SortFunction();

                // Without SortData in session, the sort is left unchanged, but the list below is
                // still reset to the first page and rebuilt.
                object objSortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                if ((objSortData != null) && (objSortData is SortData))
                {
                    SortData sortData = (SortData)objSortData;
                    // The command argument must be numeric text: a non-numeric argument throws a
                    // FormatException from Convert.ToInt32, and the general catch below then
                    // routes it to the error page. The updated SortData is written back to session
                    // so that getViewData and the header styling both use it.
                    sort.Change(Convert.ToInt32(e.CommandArgument.ToString()), e.CommandName, ref sortData);
                    SessionAccesser.SetData(this.m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, this.Page);
                }

                // 一覧の再描画
                this.asp_grvDeviceApplicationList.PageIndex = 0;
                // A new sort always starts on the first page. GridView.PageIndex counts from 0 and
                // the navigator's CurrentPage from 1, so both are reset together.
                m_pagingNavis.CurrentPage = 1;
                // Sets the reload flag, so OnPreRender does not bind the grid a second time in
                // this request.
                this.createGridView();
            }
            catch (SrvcDataBaseException srvcDBEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err,
                      SrvcTrace.SrvcErrorString(srvcDBEx));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, srvcDBEx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceOutString());
            }
        }


        #region ページングイベント

        /// <summary>
        /// ページングが変更されたときのイベント
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベントの状態</param>
        protected void asp_pagingNavigator_PagingChanged(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceInString());

            try
            {
                // Only a PagingNavigator sender is handled. Its CurrentPage counts from 1 and
                // becomes the zero-based PageIndex; for example, CurrentPage 3 gives PageIndex 2.
                // A CurrentPage of 0 leaves PageIndex as it was, but the grid is still rebuilt.
                if (sender is PagingNavigator)
                {
                    if (((PagingNavigator)sender).CurrentPage != Constants_Common.INT_ZERO)
                    {
                        // 表示ページ数
                        this.asp_grvDeviceApplicationList.PageIndex = ((PagingNavigator)sender).CurrentPage - Constants_Common.INT_ONE;
                    }
                    this.createGridView();
                }
            }
            catch (SrvcDataBaseException srvcDBEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err,
                      SrvcTrace.SrvcErrorString(srvcDBEx));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, srvcDBEx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString(ex));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// グリッドビュー描画用のビューデータを取得する
        /// </summary>
        /// <returns>DataView</returns>
        private DataView getViewData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceInString());
            // Starts as an empty view, so when no SortData is in session the caller receives a
            // view with Count 0.
            DataView result = new DataView();
            try
            {
                ApplicationGridView applicationGridView = new ApplicationGridView();
                System.Data.DataTable table = null;

                object objSortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                if ((objSortData != null) && (objSortData is SortData))
                {
                    SortData sortData = (SortData)objSortData;
                    // The sort column and state stored in session decide the row order; the
                    // DeviceId comes from ViewState and is non-zero whenever createGridView
                    // reaches this call.
                    result = applicationGridView.CreateInstalledGridView(DeviceId,
                                                                                                           ref table,
                                                                                                           sortData.SortColumn,
                                                                                                           sortData.SortState);
                }
            }
            catch (SrvcDataBaseException exception)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.SrvcErrorString(exception));
                throw;
            }
            catch(Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Err, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceOutString());
            }
            return result;
        }

        /// <summary>
        /// 表示・非表示列の設定を行う
        /// </summary>
        private void setVisibleColumn()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceInString());

            // 列数分ループする。GridViewの列インデックスとCOLUMNの値が対応する。
            for (int i = 0; i < this.asp_grvDeviceApplicationList.Columns.Count; i++)
            {
                // Starts as (COLUMN)0, which is the value tested against VisibleColumnList for
                // column index 0 and for any index above 7, since the switch has no case for them.
                Constants_DeviceApplicationListCtrl.COLUMN column = 0;
                // Maps the GridView column index to its COLUMN value; for example, index 4 maps to
                // COLUMN_INSTALLDATE, and when the list lacks that value column 4 is hidden. The
                // loop only sets Visible to false and never sets it back to true.
                switch (i)
                {
                    case 3: column = Constants_DeviceApplicationListCtrl.COLUMN.COLUMN_STATE; break;
                    case 1: column = Constants_DeviceApplicationListCtrl.COLUMN.COLUMN_APPLICATIONID; break;
                    case 4: column = Constants_DeviceApplicationListCtrl.COLUMN.COLUMN_INSTALLDATE; break;
                    case 7: column = Constants_DeviceApplicationListCtrl.COLUMN.COLUMN_LASTUPDATEDATE; break;
                    case 5: column = Constants_DeviceApplicationListCtrl.COLUMN.COLUMN_EXPIRATIONDATE; break;
                    case 6: column = Constants_DeviceApplicationListCtrl.COLUMN.COLUMN_APPLICATIONTYPE; break;
                    case 2: column = Constants_DeviceApplicationListCtrl.COLUMN.COLUMN_APPVERSION; break;
                }

                // 表示カラムリストに存在しない場合
                if (!this.VisibleColumnList.Contains(column))
                {
                    // 非表示にする
                    this.asp_grvDeviceApplicationList.Columns[i].Visible = false;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceOutString());
        }
        /// <summary>
        /// エラー画面へのリダイレクト
        /// </summary>
        /// <param name="i_message"> エラーメッセージ ( null のとき syslog は出力しない)</param>
        /// <param name="i_isWriteSystemLog"> 例外情報を SystemLogFile へ出力する際は true。 そうでない場合は false。</param>
        /// <param name="i_ex"> 例外</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceInString());
            // When the hosting page does not implement IPageChange, no redirect happens; the
            // calling handler returns and the request carries on as usual.
            if (this.Page is IPageChange)
            {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Mthd, SrvcTrace.TraceOutString());
        }


        #endregion
    }
}
