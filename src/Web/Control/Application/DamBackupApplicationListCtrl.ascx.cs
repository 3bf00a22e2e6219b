/*
 * Shows a paged, sortable GridView of applications for backup and tracks which rows are ticked for
 * configuration data and for preference data. The rows come either from ID lists or from an
 * application list that the hosting page hands in. The display inputs live in ViewState: the ID
 * lists, display mode, visible columns, session key prefix and the shown application list. The
 * tick lists and the sort data live in session, under keys prefixed by m_sessionkey. On each
 * request, Page_Load rebuilds the paging navigators and clears the reload flag, and the sort and
 * paging handlers first copy the current page's ticks into session. OnPreRender then builds and
 * binds the grid once through getDataView, setVisibleColumn, remove_NoExistsTarget and
 * setCheckBox, and the public methods let the host preset ticks, derive them from backup flags,
 * and read the selection back.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.WebPage.Resource;
using System.Web;
using System.Data;
using Model = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application
{
    public class DamBackupApplicationListCtrl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Grid title label. initSetting fills it only when it is empty, while SetH2Title replaces
        /// it at any time.
        /// </summary>
        protected Label asp_lblGridViewTitle;
        /// <summary>
        /// Grouped with asp_lowerPagingNavigator in m_pagingNavis on every load. Page size, total
        /// and current page are set on the group, and either navigator can raise PagingChanged.
        /// </summary>
        protected PagingNavigator asp_upperPagingNavigator;
        /// <summary>
        /// Its PageSize is copied from the navigators' ItemsPerPage in createGridView, and its
        /// PageIndex is the navigator's 1-based CurrentPage minus one in
        /// asp_pagingNavigator_PagingChanged.
        /// </summary>
        protected GridView asp_grvApplicationList;
        protected Image asp_imgApplicationListTop;
        protected PagingNavigator asp_lowerPagingNavigator;

        /// <summary>
        /// Static, so one adapter is built for the type and shared by every instance and request.
        /// All GetL10nString lookups below go through it via resourceManager.
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        protected static IL10nResourceManager resourceManager
        {
            get { return m_resourceManager; }
        }

        // ペインが表示された時に作成したもの
        public string m_sessionkey
        {
            // Prefix for every session key this control reads and writes, for both tick lists and
            // the sort data. When ViewState holds no string it falls back to PAGE_SESSION_KEY. Two
            // instances on one page that keep the default therefore share their ticks and sort
            // state, so give each its own value to keep them apart.
            get
            {
                string ret = Constants_BackupApplicationListCtrl.PAGE_SESSION_KEY;
                if (this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_SESSIONKEY] != null &&
                    this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_SESSIONKEY] is string)
                {
                    ret = this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_SESSIONKEY].ToString();
                }
                return ret;
            }
            set
            {
                // Kept in ViewState so the prefix survives postbacks. Set it before initSetting
                // runs on the first load, because initSetting already writes the sort data under
                // the current prefix.
                this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_SESSIONKEY] = value;
            }
        }
        // ペインを超えて使いたいのでプロパティにした
        //アプリケーションリスト（プレビュー＆バックアップ）に表示するアプリケーションIDのリスト
        public List<string> ConfAppIDList
        {
            get
            {
                // When nothing is stored, the getter returns a fresh empty list that is not put
                // into ViewState, so adding to that list has no lasting effect unless it is
                // assigned back through the setter. getDataFromDB looks these IDs up, and in
                // COUNTER mode a row's configuration checkbox stays enabled only if its ID is
                // here.
                List<string> ret = new List<string>();
                if (this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_CONFAPPIDLIST] != null &&
                    this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_CONFAPPIDLIST] is List<string>)
                {
                    ret = (List<string>)this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_CONFAPPIDLIST];
                }
                return ret;
            }
            set
            {
                this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_CONFAPPIDLIST] = value;
            }
        }
        //アプリケーションリスト（プレビュー＆バックアップ）に表示するアプリケーションIDのリスト
        public List<string> PrefAppIDList
        {
            get
            {
                // Same fallback as ConfAppIDList. It is merged after ConfAppIDList in
                // getDispAppIDList, and in COUNTER mode it decides whether a row's preference
                // checkbox is enabled.
                List<string> ret = new List<string>();
                if (this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_PREFAPPIDLIST] != null &&
                    this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_PREFAPPIDLIST] is List<string>)
                {
                    ret = (List<string>)this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_PREFAPPIDLIST];
                }
                return ret;
            }
            set
            {
                this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_PREFAPPIDLIST] = value;
            }
        }
        //配信設定したアプリケーションがDBに登録されていない場合に 
        //一度アプリケーションIDをこちらに保存して
        //アプリケーション情報テーブルから取得出来なかったものは削除する
        private List<string> UnKnowAppIDList
        {
            get
            {
                // getDataFromDB writes this in the non-ALL modes with the IDs that received
                // placeholder entries. That happens only in MANAGED_TARGETED mode, so COUNTER mode
                // always writes an empty list.
                List<string> ret = new List<string>();
                if (this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_UNKNOWAPPIDLIST] != null &&
                    this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_UNKNOWAPPIDLIST] is List<string>)
                {
                    ret = (List<string>)this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_UNKNOWAPPIDLIST];
                }
                return ret;
            }
            set
            {
                this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_UNKNOWAPPIDLIST] = value;
            }
        }
        public List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> DispAppInfoList
        {
            get
            {
                // Holds the applications the grid was last built from; getDataView writes it on
                // every build. In ALL mode getDataFromDB returns this list itself as the data
                // source, so the host must assign it before the grid is built.
                // remove_NoExistsTarget, SetSelectItem and GetSelectItem read it, so they see the
                // rows of the last build. Being kept in ViewState, its elements must be
                // serializable.
                List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> ret = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application>();
                if (this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_DISPAPPINFOLIST] != null &&
                    this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_DISPAPPINFOLIST] is List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application>)
                {
                    ret = (List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application>)this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_DISPAPPINFOLIST];
                }
                return ret;
            }
            set
            {
                this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_DISPAPPINFOLIST] = value;
            }
        }
        //表示されているページのモード 全アプリケーション/選択したアプリケーションに対して
        public BackupAppListDisplayType PageDispType
        {
            get
            {
                // Defaults to MANAGED_TARGETED when the stored value is missing or is not a
                // defined member. The mode decides how getDataFromDB builds the list: ALL reuses
                // DispAppInfoList and MANAGED_TARGETED adds placeholders for IDs it cannot find.
                // Only in COUNTER mode are the checkboxes gated and saved.
                BackupAppListDisplayType ret = BackupAppListDisplayType.MANAGED_TARGETED;
                if (this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_PAGEDISPLAYTYPE] != null &&
                    Enum.IsDefined(typeof(BackupAppListDisplayType), this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_PAGEDISPLAYTYPE]))
                {
                    ret = (BackupAppListDisplayType)this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_PAGEDISPLAYTYPE];
                }
                return ret;
            }
            set
            {
                this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_PAGEDISPLAYTYPE] = value;
            }
        }
        //外部からVisibleColCollectionがセットされたらそれを見る事を使う事で画面の見える列を制御する
        public List<Constants_BackupApplicationListCtrl.dt_AppColumn> VisibleColumnList
        {
            get
            {
                // Empty by default, and setVisibleColumn hides every column before showing the
                // listed ones. With nothing assigned, the grid therefore renders with all columns
                // hidden.
                List<Constants_BackupApplicationListCtrl.dt_AppColumn> ret = new List<Constants_BackupApplicationListCtrl.dt_AppColumn>();
                if (this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_VISIBLECOLUMNLIST] != null &&
                    this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_VISIBLECOLUMNLIST] is List<Constants_BackupApplicationListCtrl.dt_AppColumn>)
                {
                    ret = (List<Constants_BackupApplicationListCtrl.dt_AppColumn>)this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_VISIBLECOLUMNLIST];
                }
                return ret;
            }
            set
            {
                this.ViewState[Constants_BackupApplicationListCtrl.VIEWSTATE_VISIBLECOLUMNLIST] = value;
            }
        }
        // セッションに登録する
        private List<string> checkList_ConfAppID
        {
            get
            {
                List<string> ret = new List<string>();
                // Session-backed, keyed by m_sessionkey plus a fixed suffix, so the ticks survive
                // paging, sorting and rebuilds. A missing entry, or one that is not a string list,
                // reads as a new empty list.
                object obj = SessionAccesser.GetData(m_sessionkey + Constants_BackupApplicationListCtrl.session_ConfAppIDCheckList, this.Page);
                if (obj != null && obj is List<string>)
                {
                    ret = (List<string>)obj;
                }
                return ret;
            }
            set
            {
                // Each writer in this control replaces the whole list through this setter:
                // saveCheckList, remove_NoExistsTarget and both SetSelectItem overloads.
                SessionAccesser.SetData(m_sessionkey + Constants_BackupApplicationListCtrl.session_ConfAppIDCheckList, value, this.Page);
            }
        }
        // セッションに登録する
        private List<string> checkList_PrefAppID
        {
            get
            {
                List<string> ret = new List<string>();
                // Preference counterpart of checkList_ConfAppID, with the same key scheme and the
                // same empty-list fallback.
                object obj = SessionAccesser.GetData(m_sessionkey + Constants_BackupApplicationListCtrl.session_PrefAppIDCheckList, this.Page);
                if (obj != null && obj is List<string>)
                {
                    ret = (List<string>)obj;
                }
                return ret;
            }
            set
            {
                SessionAccesser.SetData(m_sessionkey + Constants_BackupApplicationListCtrl.session_PrefAppIDCheckList, value, this.Page);
            }
        }

        /// <summary>
        /// Starts tracing for this type before the load and render steps. The TraceInString and
        /// TraceOutString pairs in the methods below log each method's entry and exit.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            SrvcTrace.TraceStart(typeof(DamBackupApplicationListCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Runs on every request before the postback event handlers and before OnPreRender. That
        /// order ensures the navigators, their event wiring and the cleared reload flag are in
        /// place when those run.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            try
            {
                // m_pagingNavis is created anew here on every request and is null until then.
                // initSetting, eventSetting, both handlers, createGridView and RowDataBound all
                // use it, so none of them may run before this point.
                m_pagingNavis = new PagingNavigators();
                m_pagingNavis.Add(asp_upperPagingNavigator);
                m_pagingNavis.Add(asp_lowerPagingNavigator);
                asp_upperPagingNavigator.RenderToolbarDiv = false;
                asp_lowerPagingNavigator.RenderToolbarDiv = false;
                // 初回時初期化
                if (this.IsPostBack == false)
                {
                    // First request only: the title, tooltip, page size and initial sort are set
                    // here. On postbacks they are not set again.
                    initSetting();
                }
                //イベント登録
                eventSetting();
                // 再表示した事があるかどうかビューステートを初期化
                this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = null;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            try
            {
                // The grid is built here rather than in Page_Load because the sort and paging
                // handlers, which run between the two, must first update the sort data, tick lists
                // and PageIndex. Page_Load cleared the reload flag, and within this control only
                // createGridView sets it. The build therefore happens at most once per request.
                base.OnPreRender(e);

                // 再表示してない場合のみ(初回画面時)
                if (this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] == null)
                {
                    //データーベースから情報を取ってきてデータビューに保存
                    createGridView();
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// 初期化処理
        /// </summary>
        private void initSetting()
        {
            // Runs once, on the first request, after m_pagingNavis exists. The default title is
            // applied only to an empty label, so a title the host set earlier is kept. The page
            // size comes from HttpContextKey with 5 passed as the default argument and is cast to
            // ItemsCountOfPage.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());

            // テキストセッティング
            if (string.IsNullOrEmpty(asp_lblGridViewTitle.Text))
            {
                asp_lblGridViewTitle.Text = resourceManager.GetL10nString("BackupTargetAppListCtrl_asp_lblGridViewTitle");
            }
            // 少なくともアプリケーションリストの表と登録されている物に対する一覧では吐き出すアイコンは変わらない
            asp_imgApplicationListTop.ToolTip = resourceManager.GetL10nString("asp_imgListTop_ToolTip");

            // 現在のページと最大表示数のセッティング
            m_pagingNavis.ItemsPerPage = (PagingNavigator.ItemsCountOfPage)HttpContextKey.GetInt(HttpContext.Current, "paging page size", 5);

            //現在のソートカラムとステートを保存
            SortData sortData = new SortData(Constants_Common.SORT_STATE_ASC, Constants_Common.SORT_CSSCLASS_UP, Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_NAME, 0);
            // Seeds the session sort data: ascending state, up-arrow CSS, the backup name column,
            // and header cell index 0. RowCommand changes it, RowDataBound styles header cell
            // SortIndex with SortCss, and getDataView rebuilds this same default when the entry is
            // missing.
            SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, this.Page);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
        }

        ///<summary>
        /// イベント設定を行います。
        ///</summary>
        private void eventSetting()
        {
            // Called on every request because m_pagingNavis is a new object each time, so its
            // PagingChanged subscription has to be made again. Without this call, navigator clicks
            // would not reach asp_pagingNavigator_PagingChanged.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            try
            {
                m_pagingNavis.PagingChanged += new EventHandler(asp_pagingNavigator_PagingChanged);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// キャッシュに保存してあるソートカラム情報から並び替えたデータビューで補って
        /// 表示する列を選択して
        /// 外部から渡されたデーターソースに改めて表示を行う
        /// チェックもする
        /// </summary>
        private void createGridView()
        {
            // Sets the reload flag first, so OnPreRender does not build again in the same request.
            // The binding source comes from getDataView. If that returns null, the grid, totals
            // and ticks are left as they were.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            try
            {
                // 再表示した事があるかどうかビューステートを初期化
                this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = true;

                //キャッシュに保存したソートカラムでGridViewの表示情報を作成し表示を行う
                DataView dataView = getDataView();
                if (dataView != null)
                {
                    // The total is set from the DataView row count before binding, because
                    // RowDataBound overwrites it with 0 when it meets the dummy row during
                    // DataBind.
                    m_pagingNavis.TotalItems = dataView.Count;
                    // The grid's page size follows the navigators, so the PageIndex derived from
                    // CurrentPage lines up with their page numbers. Example: ItemsPerPage 5 and 12
                    // rows gives grid pages 0 to 2 and navigator pages 1 to 3.
                    asp_grvApplicationList.PageSize = Convert.ToInt32(m_pagingNavis.ItemsPerPage);
                    // データバインディング
                    asp_grvApplicationList.DataSource = dataView;
                    // DataBind raises RowDataBound once per row. After binding, columns are shown
                    // per VisibleColumnList, and the session tick lists are trimmed to IDs in
                    // DispAppInfoList. Only then are the boxes ticked, so ticks are applied from
                    // the trimmed lists.
                    asp_grvApplicationList.DataBind();

                    // 表示する列を指定する
                    setVisibleColumn();

                    // 選んだターゲットがDB上全部存在しない場合もデータを作って残っているの存在検証
                    remove_NoExistsTarget();

                    // チェック必要情報
                    setCheckBox();
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// 外部から与えられた情報に従いこちらにある単に一列全部の表示する表示しない情報を与える
        /// </summary>
        private void setVisibleColumn()
        {
            // Hides all columns, then shows each listed one, using the enum value as the column
            // index. The order of dt_AppColumn must therefore match the grid's column order.
            // Example: a list of ApplicationName and Checkbox leaves only columns
            // (int)ApplicationName and (int)Checkbox visible.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            // 全列を非表示にしてから
            for (int i = 0; i < asp_grvApplicationList.Columns.Count; i++)
            {
                asp_grvApplicationList.Columns[i].Visible = false;
            }
            // 使用する列を表示状態にする
            foreach (Constants_BackupApplicationListCtrl.dt_AppColumn column in VisibleColumnList)
            {
                // Values other than the five named members fall to default and stay hidden. A
                // duplicate in the list only sets Visible to true again.
                switch (column)
                {
                    case Constants_BackupApplicationListCtrl.dt_AppColumn.ApplicationName:
                        asp_grvApplicationList.Columns[(int)column].Visible = true;
                        break;
                    case Constants_BackupApplicationListCtrl.dt_AppColumn.ApplicationId:
                        asp_grvApplicationList.Columns[(int)column].Visible = true;
                        break;
                    case Constants_BackupApplicationListCtrl.dt_AppColumn.ApplicationType:
                        asp_grvApplicationList.Columns[(int)column].Visible = true;
                        break;
                    case Constants_BackupApplicationListCtrl.dt_AppColumn.Checkbox:
                        asp_grvApplicationList.Columns[(int)column].Visible = true;
                        break;
                    case Constants_BackupApplicationListCtrl.dt_AppColumn.DispType:
                        asp_grvApplicationList.Columns[(int)column].Visible = true;
                        break;
                    default:
                        break;
                }
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// GridViewの行がデータバインドされた後に発生します。
        ///</summary>
        /// <param name="sender"></param>
        /// <param name="e">GridViewRow クラスが指定された GridViewRowEventArgs 型のオブジェクト。</param>
        protected void asp_grvApplicationList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // DataBind in createGridView raises this for every row. The header row gets its
            // localized texts and the sort CSS. Data rows are HTML-encoded and, in COUNTER mode,
            // get their checkbox enablement. Exceptions go to RedirectErrorPage rather than up to
            // createGridView.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            try
            {
                if (e.Row.RowType.Equals(DataControlRowType.Header))
                    //rowTypeがDataControlRowType.Headerの場合
                {
                    // These FindControl results are cast and used without null checks, so the
                    // header row must contain every one of these controls.
                    LinkButton asp_lnbApplicationNameHeader = (LinkButton)e.Row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_HEADER_LINKBUTTON_APPLICATIONNAME);
                    LinkButton asp_lnbApplicationIdHeader = (LinkButton)e.Row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_HEADER_LINKBUTTON_APPLICATIONID);
                    LinkButton asp_lnbApplicationTypeHeader = (LinkButton)e.Row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_HEADER_LINKBUTTON_APPLICATIONTYPE);

                    Label asp_lblDistTargetHeader = (Label)e.Row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_HEADER_LABEL_DISTINFOSETTINGS);
                    LinkButton asp_lnbDistTargetHeader = (LinkButton)e.Row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_HEADER_LINKBUTTON_DISTTYPE);

                    asp_lnbApplicationNameHeader.Text = resourceManager.GetL10nString("BackupTargetAppListCtrl_asp_lnbAppNameHeader");
                    asp_lnbApplicationIdHeader.Text = resourceManager.GetL10nString("BackupTargetAppListCtrl_asp_lnbAppIDHeader");
                    asp_lnbApplicationTypeHeader.Text = resourceManager.GetL10nString("BackupTargetAppListCtrl_asp_lnbAppTypeHeader");

                    asp_lblDistTargetHeader.Text = resourceManager.GetL10nString("DistAppList_asp_lblDistTargetHeader");
                    asp_lnbDistTargetHeader.Text = resourceManager.GetL10nString("DistAppList_asp_lnbDistTargetHeader");

                    //ソート方向とソートカラムを取り出しヘッダの矢印とソートカラムの色を変更する
                    object obj = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                    // The CSS goes on the header cell at SortIndex, the column index that
                    // RowCommand's sort change stored. That index must therefore be within the
                    // header's cell count.
                    if (obj != null && obj is SortData)
                    {
                        SortData sortData = (SortData)obj;
                        int index = sortData.SortIndex;
                        e.Row.Cells[index].CssClass = sortData.SortCss;
                    }

                }

                else if (e.Row.RowType.Equals(DataControlRowType.DataRow))
                    //rowTypeがDataControlRowType.DataRowの場合
                {
                    // ダミーのデータが入ってる行か検証
                    if (String.Compare(((Label)e.Row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_ITEM_LABEL_ID)).Text, Constants_Common.string_DummyRow) == 0)
                    {
                        // A row whose ID label equals the dummy marker is hidden. The total set
                        // before DataBind is then overwritten with 0, so the navigators report no
                        // items.
                        e.Row.Visible = false;
                        // 行の 記録数はゼロとする
                        m_pagingNavis.TotalItems = 0;
                    }
                    else
                    {
                        // The CONTROL_ITEM_LABEL_ID label is the one compared with
                        // Key_NoDistribute. The application ID used for the list checks comes from
                        // the separate CONTROL_ITEM_LABEL_APPID label below.
                        Label asp_lblId = (Label)e.Row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_ITEM_LABEL_ID);

                        // バックアップにしか表示されないアプリケーションは強調表示する
                        Label asp_lblAppName;
                        // The match is case-insensitive. The flagged rows get the attention style,
                        // and every row's name is HTML-encoded.
                        if (String.Compare(asp_lblId.Text, Constants_BackupApplicationListCtrl.Key_NoDistribute, true) == 0)
                        {
                            asp_lblAppName = (Label)e.Row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_ITEM_LABEL_APPNAME);
                            asp_lblAppName.CssClass = Constants_BackupApplicationListCtrl.Css_Attention;
                            if (!String.IsNullOrEmpty(asp_lblAppName.Text))
                            {
                                asp_lblAppName.Text = DamUIUtility.HtmlEncode(asp_lblAppName.Text);
                            }
                        }
                        else
                        {
                            // 表示する前にHtmlエンコードをかけて置く
                            string str = ((Label)e.Row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_ITEM_LABEL_APPNAME)).Text;
                            if (!String.IsNullOrEmpty(str))
                            {
                                ((Label)e.Row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_ITEM_LABEL_APPNAME)).Text =
                                    DamUIUtility.HtmlEncode(str);
                            }
                        }

                        // 念のため標準処理としてHtmlエンコードを行う
                        // この後のチェックのためにアプリケーションIDも同時に取る
                        string appId = ((Label)e.Row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_ITEM_LABEL_APPID)).Text;
                        // appId keeps the label text as it was before encoding, for the
                        // ConfAppIDList and PrefAppIDList checks below. Only the label is encoded,
                        // and an empty ID is left unchanged.
                        if (!String.IsNullOrEmpty(appId))
                        {
                            ((Label)e.Row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_ITEM_LABEL_APPID)).Text =
                                DamUIUtility.HtmlEncode(appId);
                        }

                        // 配信情報をコントロールするチェックボックス
                        if (PageDispType.Equals(BackupAppListDisplayType.COUNTER))
                        {
                            // 配信情報をコントロールするチェックボックス
                            Label asp_lblConf = (Label)e.Row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_ITEM_LABEL_CONF);
                            // COUNTER mode only: the labels get localized texts, and each checkbox
                            // is disabled together with its label when the row's ID is absent from
                            // the matching list. Example: with ConfAppIDList [A] and PrefAppIDList
                            // [A, B], row B gets a disabled configuration box and an enabled
                            // preference box.
                            Label asp_lblPref = (Label)e.Row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_ITEM_LABEL_PREF);
                            CheckBox asp_checkConf = (CheckBox)e.Row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_ITEM_CHECKBOX_CONF);
                            CheckBox asp_checkPref = (CheckBox)e.Row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_ITEM_CHECKBOX_PREF);
                            asp_lblConf.Text = resourceManager.GetL10nString("DistAppList_SettingsType_Configuration");
                            asp_lblPref.Text = resourceManager.GetL10nString("DistAppList_SettingsType_Preference");

                            if (this.ConfAppIDList.Contains(appId) == false)
                            {
                                asp_checkConf.Enabled = false;
                                asp_lblConf.Enabled = false;
                            }
                            if (this.PrefAppIDList.Contains(appId) == false)
                            {
                                asp_checkPref.Enabled = false;
                                asp_lblPref.Enabled = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// Saves the current page's ticks before anything else, because OnPreRender later rebuilds
        /// the grid in the new order and with different rows.
        /// </summary>
        protected void asp_grvApplicationList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            try
            {
                //ページセット 現在の状態をセーブ
                saveCheckList();

                // An empty CommandArgument skips the sort change. Otherwise the argument must
                // parse as an integer column index, which SortFunction.Change combines with
                // CommandName to update the SortData passed by ref. A non-numeric value throws and
                // ends in RedirectErrorPage.
                if (!String.IsNullOrEmpty((String)e.CommandArgument))
                {
                    //ソート方向とソートカラムを取り出し現在のGridViewの表示情報を作成し
                    //キャッシュに保存しておく
                    object obj = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                    if (obj != null && obj is SortData)
                    {
                        SortFunction sort = new SortFunction();
                        SortData sortData = (SortData)obj;
                        //ソート変更
                        sort.Change(Convert.ToInt32(e.CommandArgument.ToString()), e.CommandName, ref sortData);
                        //現在のソートカラムを保存
                        SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, this.Page);
                    }
                    // ソートしたら先頭ページにする
                    asp_grvApplicationList.PageIndex = 0;
                    // Both the grid (0-based) and the navigators (1-based) go back to the first
                    // page, so the new order is shown from the top.
                    m_pagingNavis.CurrentPage = 1;
                }
            }
            catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
            }
        }

        ///<summary>ページングイベントが発生したときに呼ばれます。</summary>
        ///<param name="sender">ページング機能を持つコントロール</param>
        ///<param name="e"></param>
        private void asp_pagingNavigator_PagingChanged(Object sender, System.EventArgs e)
        {
            // Handles a page change from either navigator; other senders are ignored. Ticks on the
            // page being left are saved first, then the 1-based CurrentPage becomes the 0-based
            // PageIndex, so page 3 gives index 2. A CurrentPage of 0 leaves PageIndex unchanged,
            // and the new page is bound in OnPreRender.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            try
            {
                if (sender is Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator.PagingNavigator)
                {
                    //ページセット 現在の状態をセーブ
                    saveCheckList();
                    //ページセット
                    if (((PagingNavigator)sender).CurrentPage != 0)
                    {
                        asp_grvApplicationList.PageIndex = ((PagingNavigator)sender).CurrentPage - 1;
                    }
                }
            }
            catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ソートや何かの拍子に更新される必要がある情報を元に
        /// 改めて表示をし直す
        /// </summary>
        /// <returns></returns>
        private DataView getDataView()
        {
            // Builds the data source in three steps. Sort data comes from session, or the default
            // name-ascending sort when it is absent. The application list comes from getDataFromDB
            // and is stored in DispAppInfoList. ApplicationGridView then combines sort, list and
            // both session tick lists into the DataView. Both catch blocks log and rethrow, so
            // errors end in OnPreRender's RedirectErrorPage.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            DataView dataView = null;
            try
            {
                // キャッシュ上のデータを取得する処理
                SortData sortData = null;
                object obj = null;
                obj = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                bool isEnable = false;
                if (obj != null && obj is SortData)
                {
                    sortData = (SortData)obj;
                    isEnable = true;
                }
                if (isEnable == false)
                {
                    // Same default that initSetting seeds, used when no SortData is stored under
                    // the current m_sessionkey.
                    sortData = new SortData(Constants_Common.SORT_STATE_ASC, Constants_Common.SORT_CSSCLASS_UP, Constants_ApplicationCreate.COLUMN_BACKUPAPPLICATIONLIST_NAME, 0);
                }


                List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> dispAppList = getDataFromDB();
                // Written back on every build. In ALL mode this stores the same list that
                // getDataFromDB has just read from it.
                DispAppInfoList = dispAppList;

                ApplicationGridView viewGenarateCtrl = new ApplicationGridView();
                // The tick lists are read here before remove_NoExistsTarget trims them, so this
                // data source sees them untrimmed.
                dataView = viewGenarateCtrl.CreateBackupApplicationGridView(sortData.SortColumn, sortData.SortState, dispAppList, checkList_ConfAppID, checkList_PrefAppID);

            }
            catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.SrvcErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
            }
            return dataView;

        }

        /// <summary>
        /// 同じページ上のモジュールの値を見てチェックされているかどうか保存されている
        /// ターゲット一覧を見てチェックを行う
        /// 最後に見るのが大切
        /// </summary>
        private void setCheckBox()
        {
            // Only ever sets Checked to true, on the current page's rows whose application ID is
            // in a session list; it never unticks. Running after DataBind and
            // remove_NoExistsTarget, it sees the bound rows and the trimmed lists. The row scan is
            // skipped when both lists are empty.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            try
            {
                //チェックされているアプリケーションIDのリストを取る
                List<string> checkListConf = checkList_ConfAppID;
                List<string> checkListPref = checkList_PrefAppID;

                if (checkListConf.Count != 0 || checkListPref.Count != 0)
                {
                    foreach (GridViewRow row in asp_grvApplicationList.Rows)
                    {
                        if (row != null)
                        {
                            string applicationIdWorking = ((Label)row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_ITEM_LABEL_APPID)).Text;

                            if (checkListConf.Contains(applicationIdWorking))
                            {
                                CheckBox asp_checkConf = (CheckBox)row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_ITEM_CHECKBOX_CONF);
                                asp_checkConf.Checked = true;
                            }
                            if (checkListPref.Contains(applicationIdWorking))
                            {
                                CheckBox asp_checkPref = (CheckBox)row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_ITEM_CHECKBOX_PREF);
                                asp_checkPref.Checked = true;
                            }
                        }
                    }
                }
                checkListConf = null;
                checkListPref = null;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// 設定情報、プリファレンスのチェックボックスを見て
        /// セッション中で保存する情報を収集する
        /// </summary>
        private void saveCheckList()
        {
            // Runs only in COUNTER mode and syncs both session lists with the boxes of the rows
            // the grid currently holds. A ticked ID is added once and an unticked one is removed.
            // IDs on other pages are untouched, so ticks accumulate across pages. Example: conf
            // list [A, D] and a page showing A unticked and B ticked gives [D, B].
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            try
            {
                //表示ページタイプが選択アプリケーションなら纏める
                if (PageDispType.Equals(BackupAppListDisplayType.COUNTER))
                {
                    // チェック情報を格納するリスト
                    List<string> appIDconfListWorking = this.checkList_ConfAppID;
                    List<string> appIDprefListWorking = this.checkList_PrefAppID;
                    //行走査
                    foreach (GridViewRow row in asp_grvApplicationList.Rows)
                    {
                        if (row != null)
                        {
                            string appId = ((Label)row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_ITEM_LABEL_APPID)).Text;

                            // 設定情報チェックボックス
                            if (((CheckBox)row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_ITEM_CHECKBOX_CONF)).Checked)
                            {
                                //チェックがされていたらキーを登録
                                if (!appIDconfListWorking.Contains(appId))
                                {
                                    appIDconfListWorking.Add(appId);
                                }
                            }
                            else
                            {
                                //チェックがされてなかったら、キーを削除
                                if (appIDconfListWorking.Contains(appId))
                                {
                                    appIDconfListWorking.Remove(appId);
                                }
                            }
                            // プリファレンスチェックボックス
                            if (((CheckBox)row.FindControl(Constants_BackupApplicationListCtrl.CONTROL_ITEM_CHECKBOX_PREF)).Checked)
                            {
                                //チェックがされていたらキーを登録
                                if (!appIDprefListWorking.Contains(appId))
                                {
                                    appIDprefListWorking.Add(appId);
                                }
                            }
                            else
                            {
                                //チェックがされてなかったら、キーを削除
                                if (appIDprefListWorking.Contains(appId))
                                {
                                    appIDprefListWorking.Remove(appId);
                                }
                            }
                        }
                    }
                    // セッションに登録
                    checkList_ConfAppID = appIDconfListWorking;
                    checkList_PrefAppID = appIDprefListWorking;

                    appIDconfListWorking = null;
                    appIDprefListWorking = null;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
            }
        }
        //ConfAppIDList 及び PrefAppIDList を見て アプリケーション情報を取得してくる
        private List<Model.Application> getDataFromDB()
        {
            // ALL mode returns DispAppInfoList unchanged. The other modes look up each ID from
            // getDispAppIDList with GetLastRegisterAppInfo and keep the result when its
            // ApplicationID equals the requested ID, ignoring case. In MANAGED_TARGETED mode an ID
            // that does not match gets a placeholder holding only that ID; in COUNTER mode it is
            // dropped. All placeholders are appended after all found entries.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            List<Model.Application> ret = new List<Model.Application>();
            try
            {
                if (this.PageDispType.Equals(BackupAppListDisplayType.ALL))
                {
                    // 直接参照
                    ret = DispAppInfoList;
                }
                else
                {
                    //Key値のリストをDBから引き出してDamUIから出すのに使用するリストを作る
                    List<string> idList = getDispAppIDList();
                    // Example: IDs [A, B, C] with B not found, in MANAGED_TARGETED mode, gives [A,
                    // C, placeholder B] and UnKnowAppIDList [B]. The same IDs in COUNTER mode give
                    // [A, C] and an empty UnKnowAppIDList.
                    List<Model.Application> appInfoNotFound = new List<Model.Application>();
                    List<string> appIDNotFound = new List<string>();
                    if (idList.Count > 0)
                    {
                        foreach (string appId in idList)
                        {
                            if (String.IsNullOrEmpty(appId) == false)
                            {
                                // One database lookup per distinct non-empty ID, each through a
                                // new ApplicationLogic instance.
                                ApplicationLogic logic = new ApplicationLogic();
                                // バックアップするときは最後に登録されたデータを持ってくる
                                Model.Application appInfo = logic.GetLastRegisterAppInfo(appId);

                                // applicationIdが入っていたら データがあったことにする
                                //RegisterDate,ApplicationId はアプリケーション情報DB主キー
                                //PrimaryKeyにNull 不可なので変な値が来ることはない
                                if (String.Compare(appInfo.ApplicationID, appId, true) == 0)
                                {
                                    ret.Add(appInfo);
                                }
                                else if (PageDispType.Equals(BackupAppListDisplayType.MANAGED_TARGETED))
                                {
                                    //もし一覧を減らしてDBとひも付いていないデータに対してコントロールを打ち込む時は
                                    //ここに状態を保存し続けてどこかで参照して打ち込むと良い
                                    //IDは一応アプリケーションIDに設定しておく
                                    Model.Application notFoundAppInfo = new Model.Application();
                                    notFoundAppInfo.ApplicationID = appId;
                                    appInfoNotFound.Add(notFoundAppInfo);
                                    appIDNotFound.Add(appId);
                                }
                            }
                        }
                        if (appInfoNotFound.Count > 0)
                        {
                            ret.AddRange(appInfoNotFound);
                        }
                    }
                    // Written in both non-ALL modes even when idList is empty, so any earlier
                    // value is replaced. ALL mode leaves it untouched.
                    UnKnowAppIDList = appIDNotFound;
                }

            }
            catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.SrvcErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
            }

            return ret;
        }
        /// <summary>
        /// ここで言うのは アプリケーションリスト（プレビュー＆バックアップ）に表示するアプリケーションIDのリスト
        /// の事
        /// バックアップのターゲットになっているアプリケーションで配信情報に登録し現在登録されていないアプリケーション
        /// 依存度が高いが削除しないと始まらないので削除を行う
        /// </summary>
        private void remove_NoExistsTarget()
        {
            // Rewrites both session tick lists to keep only IDs of entries in DispAppInfoList, in
            // display-list order, so ticks on IDs not in the last build are dropped.
            // MANAGED_TARGETED placeholders carry their ID, so their ticks survive. A null or
            // empty DispAppInfoList leaves both lists empty.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            //現在データベースに結び付いている物しかチェックされていないという形にする
            //DBから取得出来ないアプリケーションデータに対して

            List<string> checkListConf = new List<string>();
            List<string> checkListPref = new List<string>();
            List<Model.Application> dispAppList = DispAppInfoList;
            if (dispAppList != null && dispAppList.Count > 0)
            {
                foreach (Model.Application data in dispAppList)
                {
                    if (data != null)
                    {
                        if (checkList_ConfAppID.Contains(data.ApplicationID))
                        {
                            checkListConf.Add(data.ApplicationID);
                        }
                        if (checkList_PrefAppID.Contains(data.ApplicationID))
                        {
                            checkListPref.Add(data.ApplicationID);
                        }
                    }
                }

            }
            checkList_ConfAppID = checkListConf;
            checkList_PrefAppID = checkListPref;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
        }
        private List<string> getDispAppIDList()
        {
            // Merges ConfAppIDList and then PrefAppIDList into one list, skipping null or empty
            // entries and exact duplicates while keeping first-seen order. Example: [A, B] and [B,
            // C] give [A, B, C]. The duplicate check is case-sensitive, so A and a both remain.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            List<string> idList = new List<string>();
            if (ConfAppIDList != null && ConfAppIDList.Count > 0)
            {
                List<string> confKeyList = ConfAppIDList;
                foreach (string key in confKeyList)
                {
                    if (!String.IsNullOrEmpty(key) && idList.Contains(key) == false)
                    {
                        idList.Add(key);
                    }
                }
            }
            if (PrefAppIDList != null && PrefAppIDList.Count > 0)
            {
                List<string> prefKeyList = PrefAppIDList;
                foreach (string key in prefKeyList)
                {
                    if (!String.IsNullOrEmpty(key) && idList.Contains(key) == false)
                    {
                        idList.Add(key);
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
            return idList;
        }
        /// <summary>
        /// エラー時のリダイレクト処理
        /// 外部からも呼ぶのでSuperUIの標準を使う
        /// </summary>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            // Passes the error to the hosting page when it implements IPageChange. Otherwise the
            // call does nothing, and the caller that caught the exception carries on.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            if (this.Page is IPageChange)
            {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
        }

        #region パブリック要求メソッド

        /// <summary>
        /// 現在のチェックボックスの状態をサーバーを受け取ったときの状態に保存する
        /// </summary>
        public void SaveCheckInfo()
        {
            // Within this control, only the sort and paging handlers save ticks on their own. On
            // other postbacks this must run before GetSelectItem for the current page's boxes to
            // count. Like saveCheckList, it has an effect only in COUNTER mode.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            try
            {
                saveCheckList();
            }

            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// listを受け取ってそれを基に一覧にチェックを入れる
        /// interfaceに使われている
        /// </summary>
        public void SetSelectItem(List<string> i_selConfAppIDList, List<string> i_selPrefAppIDList)
        {
            // Replaces both session tick lists with the given lists as they are. They take effect
            // at the next build in OnPreRender: remove_NoExistsTarget first drops IDs absent from
            // DispAppInfoList, then setCheckBox ticks the rest.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            try
            {
                checkList_ConfAppID = i_selConfAppIDList;
                checkList_PrefAppID = i_selPrefAppIDList;

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// バックアップタイプの指定が渡された際は
        /// 以前もっていたターゲット情報をもとに絞り込みを行い
        /// チェックを入れる
        /// </summary>
        public void SetSelectItem(BackupType i_backupType)
        {
            // Derives ticks from BackupType flags. For each application that getDataFromDB
            // returns, its ID goes to the configuration list when the Configuration flag is set
            // and ConfAppIDList holds the ID, and likewise for Preference. Example: flag
            // Configuration only, applications A and B, ConfAppIDList [A] and PrefAppIDList [A, B]
            // give [A] and an empty preference list. In non-ALL modes this also runs new database
            // lookups and rewrites UnKnowAppIDList.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            try
            {
                List<string> selConfAppIDList = new List<string>();
                List<string> selPrefAppIDList = new List<string>();

                List<Model.Application> appList = getDataFromDB();
                if (appList != null && appList.Count > 0)
                {
                    foreach (Model.Application appInfo in appList)
                    {
                        if (appInfo != null)
                        {
                            // フラグを見て条件式に加えるか決める
                            if ((i_backupType & BackupType.Configuration) > 0 && ConfAppIDList.Contains(appInfo.ApplicationID))
                            {
                                selConfAppIDList.Add(appInfo.ApplicationID);
                            }
                            if ((i_backupType & BackupType.Preference) > 0 && PrefAppIDList.Contains(appInfo.ApplicationID))
                            {
                                selPrefAppIDList.Add(appInfo.ApplicationID);
                            }
                        }
                    }
                }
                // Both lists are replaced even when no flag matches, which clears any earlier
                // ticks.
                checkList_ConfAppID = selConfAppIDList;
                checkList_PrefAppID = selPrefAppIDList;

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        ///DBに存在する対象全てか
        ///このユーザーコントロールのチェック状態で持ってくる
        /// </summary>
        public void GetSelectItem(bool i_isTargetAllApp
            , out List<string> o_selConfAppIDList, out List<string> o_selPrefAppIDList
            , out List<Model.Application> o_dispAppInfoList)
        {
            // With i_isTargetAllApp, every shown application counts: its ID is filtered against
            // ConfAppIDList and PrefAppIDList, and the whole DispAppInfoList is returned.
            // Otherwise the session tick lists are returned, along with the shown applications
            // ticked in either list. Everything comes from the last build plus the saved ticks, so
            // boxes on the current page count only after saveCheckList has run.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            // The outputs start as empty lists, so each out parameter holds a list even when an
            // exception is caught and redirected.
            o_selConfAppIDList = new List<string>();
            o_selPrefAppIDList = new List<string>();
            o_dispAppInfoList = new List<Model.Application>();
            try
            {
                //全対象か
                List<Model.Application> dispAppList = DispAppInfoList;

                if (i_isTargetAllApp)
                {
                    List<string> confResultList = new List<string>();
                    List<string> prefResultList = new List<string>();

                    // 表示したアプリケーション全てに対して
                    if (dispAppList != null && dispAppList.Count > 0)
                    {
                        foreach (Model.Application data in dispAppList)
                        {
                            if (data != null)
                            {
                                // プロパティから当てる物だけ当てる
                                if (ConfAppIDList.Contains(data.ApplicationID))
                                {
                                    // Ticks play no part here. Example: shown A, B and C, with
                                    // ConfAppIDList [A, C] and PrefAppIDList [B], give
                                    // configuration [A, C] and preference [B].
                                    confResultList.Add(data.ApplicationID);
                                }
                                if (PrefAppIDList.Contains(data.ApplicationID))
                                {
                                    prefResultList.Add(data.ApplicationID);
                                }
                            }
                        }

                    }
                    //分けて入れる物はここに
                    o_selConfAppIDList = confResultList;
                    o_selPrefAppIDList = prefResultList;
                    o_dispAppInfoList = dispAppList;

                }
                else
                {
                    // 表示したアプリケーション全てに対して
                    if (dispAppList != null && dispAppList.Count > 0)
                    {
                        foreach (Model.Application data in dispAppList)
                        {
                            if (data != null)
                            {
                                // そのうち実行に使用されるアプリケーション情報を積んでいけば良い
                                if (checkList_ConfAppID.Contains(data.ApplicationID)
                                    || checkList_PrefAppID.Contains(data.ApplicationID))
                                {
                                    // An application ticked for both kinds is still added only
                                    // once, because the two checks are joined by a single OR.
                                    o_dispAppInfoList.Add(data);
                                }
                            }
                        }
                    }
                    o_selConfAppIDList = checkList_ConfAppID;
                    o_selPrefAppIDList = checkList_PrefAppID;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// リストのH2要素の文字列を入れ替える
        /// プレビュー・配信するターゲットを選択するターゲット用（どちらも利用）
        /// </summary>
        public void SetH2Title(string i_dispTitle)
        {
            // Replaces the title at any time. initSetting fills only an empty label, so a title
            // set before the first load is kept.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceInString());
            try
            {
                asp_lblGridViewTitle.Text = i_dispTitle;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ee, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.mh, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        // アプリケーションリスト（プレビュー＆バックアップ）表示用ページング
        private PagingNavigators m_pagingNavis = null;
    }
}
