/*
 * Shows the result detail of one executed task: a task settings panel and a paged, sortable grid
 * of devices with each device's outcome. Devices with a real result get a link that opens a
 * per-device detail window. The task ID is read from the request context on the first request and
 * cached in ViewState, together with the loaded TaskLog and a table mapping device IDs to results,
 * so postbacks reuse them without loading again. Sort state lives in session under a page-specific
 * key: initSetting seeds it, RowCommand changes it, and createGridView and RowDataBound read it.
 * Page_Load sets up navigators, the task panel and event handlers on every request but loads data
 * only on the first one, and OnPreRender builds the grid after postback events have applied a new
 * sort or page. Failures caught in the lifecycle and grid handlers go to RedirectErrorPage, which
 * sets a flag that stops further grid work for the request.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.InformationPages {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.Web;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Selnevel.ManagementConsole.Framework.Plugin.Bll;
    using Selnevel.ManagementConsole.Framework.Plugin.Model;
    using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.OperationBar;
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
    using Selnevel.ManagementConsole.WebPage.Component.TaskSettingsComponent;
    using Selnevel.ManagementConsole.WebPage.Library;
    using Selnevel.ManagementConsole.WebPage.Resource;
    
    
    /// <summary>
    /// 実行済みのタスク結果詳細表示画面クラス。
    /// </summary>
    /// <remarks>
    /// 実行済みのタスク結果詳細画面を表すクラス。実行済みのタスク結果詳細情報の表示、エラーページへの遷移処理を行うメソッドをもつ。
    /// </remarks>
    public partial class DamExecutedTaskDetailPage : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, IPageChange {

        /// <summary>
        /// Prefix for this page's session entries. Joined with Constants_Common.SESSION_SORT_DATA,
        /// it forms the single key under which the grid's SortData is written by initSetting and
        /// RowCommand and read by createGridView and RowDataBound.
        /// </summary>
        private string m_sessionkey = Constants_ExecutedTaskDetail.PAGE_SESSION_KEY;

        /// <summary>
        /// Static, so one adapter serves every request to this page. resourceManager exposes it
        /// through IL10nResourceManager for the titles, tooltips and grid header texts.
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter(@"Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", @"Cmcp.Dam.Resource");
        protected static IL10nResourceManager resourceManager { get { return m_resourceManager; } }

        /// <summary>
        /// Holds the top and bottom operation bars so the Close button and help ID set in OnInit
        /// are set through one collection.
        /// </summary>
        private OperationBarCollection m_operationBars;

        /// <summary>
        /// Set by RedirectErrorPage. Page_Load and OnPreRender check it to skip further work once
        /// an error page has been requested. As an instance field it starts false on every request,
        /// because each request gets a new page object.
        /// </summary>
        private bool m_isErrorPageDisplayed = false;

        /// <summary>
        /// Holds the upper and lower paging navigators. It is created in Page_Load on every
        /// request, which must happen before eventSetting subscribes to it and before initSetting
        /// or createGridView set its page size and item count. It stays null when an error page was
        /// requested earlier in Page_Load.
        /// </summary>
        private PagingNavigators m_pagingNavis;
        
        /// <summary>
        /// Task whose log is shown. The value is read from the request context only while ViewState
        /// has none, then cached there, so postbacks reuse the value read on the first request. The
        /// third argument to HttpContextKey.GetInt is the default it is given.
        /// </summary>
        private int TaskID {
            get {
                if (this.ViewState[Constants_TaskResultDetailsPage.VIEWSTATE_KEY_TASKID] == null) {
                    this.ViewState[Constants_TaskResultDetailsPage.VIEWSTATE_KEY_TASKID]
                         = HttpContextKey.GetInt(this.Context, @"task id to edit/recover", Constants_Common.DEFAULT_TASK_ID);
                }

                return (int)this.ViewState[Constants_TaskResultDetailsPage.VIEWSTATE_KEY_TASKID];
            }
        }

        /// <summary>
        /// Loaded log for TaskID, kept in ViewState. The getter never returns null: when nothing is
        /// stored it hands back a new empty TaskLog, so changes to that instance are lost unless it
        /// is assigned back through the setter.
        /// </summary>
        private TaskLog TaskLogData {
            get {
                TaskLog taskLog = this.ViewState[Constants_TaskResultDetailsPage.VIEWSTATE_KEY_TASK_LOG_DATA] as TaskLog;
                if (taskLog == null) {
                    taskLog = new TaskLog();
                }
                return taskLog;
            }
            set { this.ViewState[Constants_TaskResultDetailsPage.VIEWSTATE_KEY_TASK_LOG_DATA] = value; }
        }

        /// <summary>
        /// Maps each device ID, as a string, to that device's result from the loaded task log. It
        /// is kept in ViewState so RowDataBound can look results up on postbacks. The getter
        /// returns a new empty table when nothing, or something other than a Hashtable, is stored.
        /// </summary>
        private Hashtable DeviceResult {
            get {
                Hashtable hash = new Hashtable();
                if (this.ViewState[Constants_TaskResultDetailsPage.VIEWSTATE_KEY_DEVICERESULT] != null &&
                    this.ViewState[Constants_TaskResultDetailsPage.VIEWSTATE_KEY_DEVICERESULT] is Hashtable) {
                    hash = (Hashtable)this.ViewState[Constants_TaskResultDetailsPage.VIEWSTATE_KEY_DEVICERESULT];
                }
                return hash;
            }
            set { this.ViewState[Constants_TaskResultDetailsPage.VIEWSTATE_KEY_DEVICERESULT] = value; }
        }
        /// <summary>
        /// 現画面からエラーページへ遷移する
        /// </summary>
        /// <remarks>
        /// 構築した画面IDの情報を元にエラーページ表示要求の要求を行うメソッド
        /// </remarks>
        /// <param name="i_message">エラーメッセージ</param>
        /// <param name="i_isWriteSystemLog">ログ出力フラグ</param>
        /// <param name="i_ex">例外</param>
        /// <returns>無し</returns>
        public void ChangeErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            try {
                // If showing the requested error page throws, the catch traces the failure and
                // tries again with the generic system error message and system logging on.
                RedirectErrorPage(i_message, i_isWriteSystemLog, i_ex);
            } catch (Exception e) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));

                // This second attempt is not guarded, so an exception here leaves the method after
                // the finally block has traced the exit.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, e);
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// DamUiLibrary.Utility.IPageChange.ChangePageメソッドの実装
        /// </summary>
        /// <remarks>
        /// DamUiLibrary.Utility.IPageChange.ChangePageメソッドの実装したメソッド
        /// </remarks>
        /// <param name="i_changePageID">遷移先画面を表す列挙子</param>
        /// <returns>無し</returns>
        public void ChangePage(Constants_Common.ChangePageID i_changePageID) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }
        /// <summary>
        /// on init process method
        /// </summary>
        /// <remarks>
        /// processing component initialize
        /// </remarks>
        /// <param name="e">event arguments</param>
        /// <returns>no data</returns>
        protected override void OnInit(EventArgs e) {
            // OnInit runs before Page_Load and OnPreRender in the page lifecycle, so tracing is
            // started here before those handlers write to it.
            SrvcTrace.TraceStart(typeof(DamExecutedTaskDetailPage), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            // インフォメーションバー初期化
            m_operationBars = new OperationBarCollection();
            // Both bars go into one collection, so the Close button, wired to ClickClose, and the
            // HelpId below are each set with a single call.
            m_operationBars.Add(asp_topOperationBar);
            m_operationBars.Add(asp_bottomOperationBar);
            m_operationBars.AddButton(PredefinedButtonName.Close, ClickClose, Constants_Common.closeSetting);
            // The same localized string serves as the error page title in RedirectErrorPage.
            asp_topOperationBar.Title = resourceManager.GetL10nString(@"TaskResultDetails_asp_lblTitle"); ;

            //「一覧表示」ボタン設定
            this.asp_imgListTop.ToolTip = resourceManager.GetL10nString(@"asp_imgListTop_ToolTip");

            //ヘルプID設定
            m_operationBars.HelpId = Constants_Common.HELPID_EXECUTION_TASK_DETAIL;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// page load event method
        /// </summary>
        /// <remarks>
        /// page load event
        /// </remarks>
        /// <param name="sender">event occur object</param>
        /// <param name="e">event arguments</param>
        /// <returns>no data</returns>
        protected void Page_Load(object sender, EventArgs e) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            try {
                // The first check is that the device application management plugin is active. When
                // it is paused, the error page is requested and the flag set by RedirectErrorPage
                // makes every later step in this method skip.
                Plugin plugins = new Plugin();
                PluginInformation pInfo = plugins.GetPluginInformation(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT);
                if (!(pInfo.Active)) {
                    RedirectErrorPage(PredefinedErrorMessage.PluginPaused.ErrorMessage, false, null);
                }

                //プラグインライセンスが有効かを判定
                Licensee license = new Licensee();
                // Because of the short-circuit, the license is not verified once the paused-plugin
                // error has been requested, so at most one of these two error pages is requested.
                if (!m_isErrorPageDisplayed && !license.VerifyLicense()) {
                    RedirectErrorPage(PredefinedErrorMessage.NoLicenseError.ErrorMessage, false, null);
                }

                // エラー画面を表示していないとき
                if (!m_isErrorPageDisplayed) {
                    // ページング初期化
                    m_pagingNavis = new PagingNavigators();
                    // The navigators are grouped so item count, page size and PagingChanged
                    // handling apply to both. This runs on every request, postbacks included,
                    // because page fields are not kept between requests.
                    m_pagingNavis.Add(asp_upperPagingNavigator);
                    m_pagingNavis.Add(asp_lowerPagingNavigator);
                    this.asp_upperPagingNavigator.RenderToolbarDiv = false;
                    this.asp_lowerPagingNavigator.RenderToolbarDiv = false;
                    
                    //タスク情報
                    taskInfoSetting();

                    // This block runs only on the first request. On postbacks, TaskLogData and
                    // DeviceResult come back from ViewState and the sort state from session.
                    if (!this.Page.IsPostBack) {
                        // 各コントロールの表示設定を行います。
                        initSetting();

                        //タスク情報取得
                        TaskLogLogic taskLogLogic = new TaskLogLogic();
                        // Loads the task log, passing true as the second argument, and stores it
                        // in ViewState. Its device list feeds DeviceResult below and the grid
                        // built in createGridView.
                        TaskLogData = taskLogLogic.GetTaskLog(TaskID, true);

                        // タスク端末リストの結果を取得し、内部に保持する
                        if (TaskLogData != null && 
                            TaskLogData.TaskLogDeviceList != null &&
                            TaskLogData.TaskLogDeviceList.Count > 0) {
                            List<TaskLogDevice> taskLogDeviceList = TaskLogData.TaskLogDeviceList;

                            // Keys are DeviceId.ToString() so they can be looked up with the
                            // device ID label text read in RowDataBound. Null entries are skipped,
                            // and a repeated device ID keeps the last result. For devices 7 and 9
                            // the table becomes "7" → result of 7 and "9" → result of 9.
                            Hashtable hashDsvResult = new Hashtable();
                            foreach (TaskLogDevice taskLogDevice in taskLogDeviceList) {
                                if (taskLogDevice != null) {
                                    hashDsvResult[taskLogDevice.DeviceId.ToString()] = taskLogDevice.Result;
                                }
                            }
                            // Stored only when the log has at least one device. Otherwise
                            // DeviceResult stays empty and no row gets a result link.
                            DeviceResult = hashDsvResult;
                        }

                        // タスク種類毎で有効データが取得できた場合、「端末リスト」を表示する
                        switch (TaskLogData.Type) {
                            // ネイティブライセンスインストール
                            case TaskType.NativeInstall:
                            // 設定情報配信
                            case TaskType.DistributeSetting:
                            // アプリケーションインストール
                            case TaskType.InstallApp:
                            // アプリケーションアンインストール
                            case TaskType.UninstallApp:
                            // ライセンス更新
                            case TaskType.UpdateLicense:
                            // アプリケーション起動
                            case TaskType.StartApp:
                            // アプリケーション停止
                            case TaskType.StopApp:
                            // 設定削除
                            case TaskType.DeleteSetting:
                            // バックアップ取得
                            case TaskType.RetrieveBackup:
                                // 端末リスト表示制限を解除する
                                divGridview.Visible = true;
                                // The device grid container is made visible only for the task
                                // types listed above. For any other type its visibility stays as
                                // the markup sets it.
                                break;
                            default:
                                break;
                        }
                    }
                    //コントロールのイベント登録
                    eventSetting();
                }
            } catch (SrvcDataBaseException dbex) {
                // Database errors and other errors are traced by different formatters, but both
                // end on the generic system error page with system logging on.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(dbex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, dbex);
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 初期表示時の設定を行う。
        /// </summary>
        /// <remarks>
        /// コントロールの表示内容を設定します。
        /// 設定内容は次のとおりです。
        /// ・文字列設定
        /// </remarks>
        /// <param name="なし"></param>
        /// <returns>なし</returns>
        private void initSetting() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            //表示要素名
            this.asp_lblResultStatusTitle.Text = resourceManager.GetL10nString(@"ExecutedTaskDetail_DeviceResultStatusTitle");

            // Page size comes from the "paging page size" context key with 5 as the default, cast
            // to the navigator's page-size enum. createGridView converts it back to an int for
            // GridView.PageSize.
            m_pagingNavis.ItemsPerPage = (PagingNavigator.ItemsCountOfPage)HttpContextKey.GetInt(HttpContext.Current, "paging page size", 5);
            
            // ソート順初期化(デフォルト：端末名昇順)
            SortData sortData = new SortData(
                Constants_Common.SORT_STATE_ASC,
                Constants_Common.SORT_CSSCLASS_UP,
                Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_PRODUCTNAME,
                2);

            // Seeds ascending order on the COLUMN_EXECUTEDTASKDEVICELIST_PRODUCTNAME column with
            // header cell index 2, the index RowDataBound uses to place the sort CSS class. This
            // replaces any sort state left in session by an earlier visit to this page.
            SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, this.Page);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// タスク情報のセッティング
        /// </summary>
        /// <remarks>
        /// タスク情報表示コントロールにタスクIDを設定します。
        /// </remarks>
        /// <param name="なし"></param>
        /// <returns>なし</returns>
        private void taskInfoSetting() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            //タスク情報表示コントロールにタスクIDを設定
            this.asp_executedTaskSettings.ExecutedTaskId = TaskID;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, "TaskId : {0}", TaskID.ToString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// OnPreRender
        /// </summary>
        ///<param name="e">引数情報</param>
        ///<returns></returns>
        protected override void OnPreRender(EventArgs e) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            try {
                // base.OnPreRender runs first. The grid is built here rather than in Page_Load
                // because postback events such as RowCommand and PagingChanged fire after Load and
                // before PreRender, so the new sort order and page index are already in place.
                base.OnPreRender(e);
                // Skipped once an error page has been requested. This also covers requests where
                // m_pagingNavis was never created in Page_Load.
                if (!m_isErrorPageDisplayed) {
                    createGridView();
                }

            } catch (SrvcDataBaseException dbex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(dbex));

                // createGridView rethrows after tracing, so its failures end here on the system
                // error page.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, dbex);
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// イベント登録処理です。
        /// </summary>
        /// <remarks>
        /// 各コントロール毎に行われるイベントの登録を行います。
        /// </remarks>
        /// <param name="なし"></param>
        /// <returns>なし</returns>
        private void eventSetting() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            // Handlers are attached on every request because event subscriptions are not kept
            // across postbacks. They must be in place before the postback event stage for
            // RowCommand and PagingChanged to reach this page.
            try {
                //端末リスト
                this.asp_grvResultDetailList.RowDataBound += new GridViewRowEventHandler(asp_grvResultDetailList_RowDataBound);
                this.asp_grvResultDetailList.RowCommand += new GridViewCommandEventHandler(asp_grvResultDetailList_RowCommand);

                //ページング：ページ遷移用
                m_pagingNavis.PagingChanged += new EventHandler(this.asp_pagingNavigator_PagingChanged);
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Rethrows after tracing so Page_Load's catch requests the error page.
                throw;
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// グリッドビューの作成を行います。
        /// </summary>
        /// <param name="なし"></param>
        /// <returns>なし</returns>
        private void createGridView() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            try {
                DataTable ds = null;
                SortData sortData = null;
                object dataObj = null;
                // Reads the sort state from session. When it is missing or of another type, the
                // same default as in initSetting is used for this build only, without being
                // written back to session.
                dataObj = SessionAccesser.GetData(string.Concat( m_sessionkey, Constants_Common.SESSION_SORT_DATA), this.Page);
                if ((dataObj != null)
                            && (dataObj is SortData)) {
                    sortData = (SortData)dataObj;
                } else {
                    sortData = new SortData(
                                            Constants_Common.SORT_STATE_ASC
                                            , Constants_Common.SORT_CSSCLASS_UP
                                            , Constants_ExecutedTaskDetail.COLUMN_EXECUTEDTASKDEVICELIST_PRODUCTNAME
                                            , 2);
                }

                // The table is passed by ref to CreateExecutedTaskResultGridView, which builds it
                // from TaskLogData and returns a DataView made with the given sort column and sort
                // state.
                DeviceGridView dsvGridview = new DeviceGridView();
                // 実行済みのタスクのデータを取得
                DataView dataView = dsvGridview.CreateExecutedTaskResultGridView(
                                                                                   ref ds
                                                                                    , sortData.SortColumn
                                                                                    , sortData.SortState
                                                                                    , TaskLogData);
                if (dataView != null) {
                    // The navigators get the full row count, and the grid gets the same page size
                    // as the navigators, converted from the enum to an int. When the view is null
                    // the grid is not bound and the navigator count is left unchanged.
                    m_pagingNavis.TotalItems = dataView.Count;
                    this.asp_grvResultDetailList.PageSize = Convert.ToInt32(m_pagingNavis.ItemsPerPage);
                    this.asp_grvResultDetailList.DataSource = dataView;
                    // DataBind raises RowDataBound for each row. That handler may set TotalItems
                    // back to 0 during this call.
                    this.asp_grvResultDetailList.DataBind();
                }
            } catch (SrvcDataBaseException dbex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(dbex));
                // Both catches only trace and rethrow. OnPreRender's catch then requests the error
                // page.
                throw;
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// [DamExecutedTaskDetailPage.aspx]RowDataBoundイベント登録処理です。
        /// </summary>
        /// <param name="sender">イベントの呼び出し元</param>
        /// <param name="e">引数情報</param>
        /// <returns>なし</returns>
        private void asp_grvResultDetailList_RowDataBound(object sender, GridViewRowEventArgs e) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            try {
                // Header rows get localized link texts and the sort CSS class. A data row whose
                // device ID label equals Constants_Common.STRING_ZERO is hidden, and the
                // navigators' TotalItems is set to 0, overriding the count set by createGridView.
                // Every other data row shows its result as a plain label or a link, and then has
                // its text fields HTML-encoded.
                if (e.Row.RowType.Equals(DataControlRowType.Header)) {
                    //***** ヘッダー部 *****
                    //「端末名」
                    ((LinkButton)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lnbDevNameHeader))).Text
                            = resourceManager.GetL10nString(@"ExecutedTaskDetail_DeviceList_DeviceNameHeader");
                    //「Result」
                    ((LinkButton)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lnbResultHeader))).Text
                            = resourceManager.GetL10nString(@"ExecutedTaskDetail_DeviceList_ResultHeader");
                    //「製品名」
                    ((LinkButton)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lnbProductNameHeader))).Text
                            = resourceManager.GetL10nString(@"ExecutedTaskDetail_DeviceList_ProductNameHeader");
                    //「設置場所」
                    ((LinkButton)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lnbLocationHeader))).Text
                            = resourceManager.GetL10nString(@"ExecutedTaskDetail_DeviceList_LocationHeader");
                    //「IPAdress」
                    ((LinkButton)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lnbIpHeader))).Text
                            = resourceManager.GetL10nString(@"ExecutedTaskDetail_DeviceList_IPAddressHeader");
                    //「IPv6 アドレス」
                    ((LinkButton)(e.Row.FindControl(Constants_ExecutedTaskDetail.asp_lnbIpv6Header))).Text
                            = resourceManager.GetL10nString(@"ExecutedTaskDetail_DeviceList_IPV6AddressHeader");
                    // 「MAC Adress」
                    ((LinkButton)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lnbMacAddressHeader))).Text
                            = resourceManager.GetL10nString(@"ExecutedTaskDetail_DeviceList_MacAddressHeader");

                    // The sort CSS class goes on the header cell at SortIndex, which is cell 2
                    // with the default sort. An index outside the row's cells throws, and the
                    // catch below turns that into the error page.
                    object dataObj = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                    if ((dataObj != null) && (dataObj is SortData)) {
                        SortData sortData = (SortData)dataObj;

                        //ソートの状態を反映
                        int sortClmnNo = sortData.SortIndex;
                        e.Row.Cells[sortClmnNo].CssClass = sortData.SortCss;
                    }

                } else if (e.Row.RowType.Equals(DataControlRowType.DataRow)) {
                    //***** 明細部 *****
                    if (string.Compare(((Label)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lblDeviceID))).Text, Constants_Common.STRING_ZERO) == 0) {
                        // 機器不足の行を非表示にする
                        e.Row.Visible = false;
                        // 非表示にならない機器不足では、機器不足のことを明示する
                        m_pagingNavis.TotalItems = 0;
                    } else {
                        // Two controls can show the result: a label for results with no detail,
                        // and a link that opens the device detail window. Exactly one is made
                        // visible when the device ID is in DeviceResult. Neither is changed when
                        // it is not, so both keep their markup settings.
                        LinkButton changeControl = ((LinkButton)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lnbResult)));
                        // 端末ＩＤ取得
                        String deviceID = ((Label)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lblDeviceID))).Text;
                        Label normalControl = ((Label)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lblResult)));
                        // リストから端末結果取得
                        if (DeviceResult.Contains(deviceID)) {
                            // The stored value is cast to DeviceResultType. NoExecuted and
                            // NoTarget keep the plain label, and any other result shows the link.
                            DeviceResultType resultType = (DeviceResultType)DeviceResult[deviceID];

                            // 機器不足の制御
                            if (resultType.Equals(DeviceResultType.NoExecuted) ||
                               resultType.Equals(DeviceResultType.NoTarget)) {
                                normalControl.Visible = true;
                                changeControl.Visible = false;
                            } else {
                                normalControl.Visible = false;
                                changeControl.Visible = true;

                                // 結果(ドリル)のリンクURL設定
                                StringBuilder url = new StringBuilder(this.Page.Request.ApplicationPath);
                                // The URL is built from the application path, then the device
                                // detail page path, then the device ID and TaskID as encrypted
                                // query values under QUERY_DETAIL_DEVICE_ID and
                                // QUERY_DETAIL_TASKLOG_ID. The task ID goes through the _Second
                                // helper.
                                String queryName = string.Empty; // クエリ文字列のキー
                                String queryValue = TaskID.ToString(); // クエリ文字列の値
                                string queryName_second = string.Empty; // クエリ文字列のキー_Second
                                url.Append(Constants_ExecutedTaskDetail.url_DamExcecutedTaskDetailDeviceDetailPage);
                                queryName = Constants_Common.QUERY_DETAIL_DEVICE_ID;
                                queryName_second = Constants_Common.QUERY_DETAIL_TASKLOG_ID;
                                url.Append(DamUIUtility.GetUrlString_Encrypt(this.Page, deviceID, queryName)); 
                                url.Append(DamUIUtility.GetUrlString_Encrypt_Second(this.Page, queryValue, queryName_second)); 

                                // The window name is WINDOW_TARGET_TASKLOGDEVICE followed by the
                                // device ID and the task ID. For device 12 of task 34, the name
                                // ends in "1234".
                                StringBuilder tmp = new StringBuilder();
                                tmp.Append(Constants_Common.WINDOW_TARGET_TASKLOGDEVICE);
                                tmp.Append(deviceID);
                                tmp.Append(queryValue);

                                string taskldeviceId = tmp.ToString();

                                //遷移イベント発火
                                changeControl.Attributes[Constants_Common.JS_ONCLICK]
                                    = String.Format(Constants_Common.JS_WINDOWOPEN, url.ToString(), taskldeviceId);
                            }
                        }

                        //取得した情報をHTMLエンコードする
                        string devname = ((Label)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lblDevName))).Text;
                        // Device name, product name, location and MAC address label texts are
                        // HTML-encoded in place, and only when they are not empty.
                        if (!string.IsNullOrEmpty(devname)) {
                            ((Label)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lblDevName))).Text = DamUIUtility.HtmlEncode(devname);
                        }
                        string prodcutname = ((Label)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lblProductName))).Text;
                        if (!string.IsNullOrEmpty(prodcutname)) {
                            ((Label)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lblProductName))).Text = DamUIUtility.HtmlEncode(prodcutname);
                        }
                        string location = ((Label)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lblLocation))).Text;
                        if (!string.IsNullOrEmpty(location)) {
                            ((Label)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lblLocation))).Text = DamUIUtility.HtmlEncode(location);
                        }
                        string addrress = ((Label)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lblMacAddress))).Text;
                        if (!string.IsNullOrEmpty(addrress)) {
                            ((Label)(e.Row.FindControl(Constants_ExecutedTaskDetail.Asp_lblMacAddress))).Text = DamUIUtility.HtmlEncode(addrress);
                        }
                    }
                }
            } catch (Exception ex) {
                // The catch ends handling for this row only. DataBind goes on with the remaining
                // rows after the error page has been requested.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// [DamExecutedTaskDetailPage.aspx]RowCommandイベント登録処理です。
        /// </summary>
        /// <param name="sender">イベントの呼び出し元</param>
        /// <param name="e">引数情報</param>
        /// <returns>なし</returns>
        private void asp_grvResultDetailList_RowCommand(object sender, GridViewCommandEventArgs e) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            try {
                // CommandArgument carries a column index as text. Empty arguments are ignored.
                if (!string.IsNullOrEmpty((string)e.CommandArgument)) {
                    SortFunction sortFunction = new SortFunction();
                    object dataObj = SessionAccesser.GetData(string.Concat(m_sessionkey, Constants_Common.SESSION_SORT_DATA), this.Page);
                    if ((dataObj != null) && (dataObj is SortData)) {
                        SortData sortData = (SortData)dataObj;

                        // SortFunction.Change updates the SortData by ref from the column index
                        // and CommandName. The result is written back to session so createGridView
                        // in OnPreRender, and later postbacks, use it. Nothing changes when
                        // session holds no SortData.
                        sortFunction.Change(Convert.ToInt32(e.CommandArgument.ToString()), e.CommandName, ref sortData);
                        SessionAccesser.SetData(string.Concat(m_sessionkey, Constants_Common.SESSION_SORT_DATA), sortData, this.Page);
                    }
                }
            } catch (SrvcDataBaseException dbex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(dbex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, dbex);
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// [DamExecutedTaskDetailPage.aspx]PagingChangedイベント登録処理です。
        /// </summary>
        /// <param name="sender">イベントの呼び出し元</param>
        /// <param name="e">引数情報</param>
        /// <returns>なし</returns>
        protected void asp_pagingNavigator_PagingChanged(object sender, EventArgs e) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            try {
                // Navigator pages are 1-based and GridView.PageIndex is 0-based, so page 3 becomes
                // index 2. A CurrentPage of 0 leaves the index unchanged. This runs before
                // PreRender, so the following DataBind uses the new index.
                if ((sender is PagingNavigator) &&
                    ((PagingNavigator)sender).CurrentPage != 0) {
                    asp_grvResultDetailList.PageIndex = ((PagingNavigator)sender).CurrentPage - 1;
                }
            } catch (SrvcDataBaseException dbex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(dbex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, dbex);
            } catch (Exception ex) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// [DamExecutedTaskDetailPage.aspx] Closeイベント登録処理です。
        /// </summary>
        /// <param name="i_sender">イベントの呼び出し元</param>
        /// <param name="i_evet">引数情報</param>
        /// <returns>なし</returns>
        protected void ClickClose(object i_sender, EventArgs i_evet) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }


        /// <summary>
        /// エラーページへの遷移処理
        /// </summary>
        /// <remarks>
        /// 画面上に表示するエラーメッセージと、エラーページのタイトルを設定したのちに
        /// エラーページへの遷移処理を実行する。
        /// </remarks>
        /// <param name="i_message">遷移元に表示するメッセージ</param>
        /// <param name="i_isWriteSystemLog">システムログ出力フラグ</param>
        /// <param name="i_ex">エラーの原因となった例外</param>
        /// <returns></returns>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex) {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            // エラーページへの遷移処理
            IErrorPage errorPage = this.Master as IErrorPage;


            // When the master page does not implement IErrorPage, nothing is displayed, yet the
            // flag below is still set. Either way, the page stops building the grid for the rest
            // of the request.
            if (errorPage != null) {
                // The system log gets an entry only when logging is requested and an exception is
                // supplied. The plugin-paused and license errors pass false and null.
                if ((i_isWriteSystemLog) && (i_ex != null)) {
                    errorPage.AddSystemLogSystemError(Constants_Common.PLUGINNAME_DEVICEAPPLICATIONMANAGEMENT, i_ex);
                }

                // The error page uses the same localized title as the page's top operation bar.
                errorPage.DisplayErrorPage(i_message, resourceManager.GetL10nString(@"TaskResultDetails_asp_lblTitle"));

            }


            m_isErrorPageDisplayed = true;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }
        /// <summary>
        /// ページリロードです。
        /// </summary>
        /// <remarks>
        /// 先頭ページからグリッドビューを再作成します。
        /// </remarks>
        /// <param name="なし"></param>
        /// <returns>なし</returns>
        private void reload() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            //リピータの再作成
            this.asp_grvResultDetailList.PageIndex = 0;
            // Resets both sides of the mapping used by PagingChanged, grid index 0 and navigator
            // page 1. The grid is then rebuilt with the sort state currently in session.
            m_pagingNavis.CurrentPage = 1;
            createGridView();

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }
        
    }
}
