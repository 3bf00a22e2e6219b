/*
 * Shows one application's name, version and ID, a text box for its servlet URL path, and a paged,
 * sortable grid of the devices that have that application installed. A host loads an application
 * with InitPage and SetDisplayData, which keep it in ViewState, and calls SaveData to validate the
 * path and store it through ApplicationLogic. Sort state lives in the session under a key built
 * from m_sessionkey. A ViewState flag lets OnPreRender skip rebinding the grid when it was already
 * built or a link was handled this request. Clicking a device link validates the path against that
 * device's URL and registers script that opens the combined address in a named window.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.WebPage.Resource;
using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MenuApplicationLibrary.ApplicationListPage
{
    /// <summary>
    /// ServletUrl新規登録画面(UserControl)
    /// </summary>
    public class DamApplicationServletUrlPage : System.Web.UI.UserControl
    {

        #region var

        /// <summary>
        /// These protected control fields are assigned by the ASP.NET page framework from the
        /// controls in the markup that carry the same IDs, so renaming a field needs the matching
        /// markup ID change.
        /// </summary>
        protected Repeater asp_lptValServletUrlSummary;
        protected Panel asp_pnlValServletUrl;
        protected Label asp_lblAppInfoTableTitle;
        protected Label asp_lblApplicationNameHeader;
        protected Label asp_lblApplicationName;
        protected Label asp_lblApplicationVersionHeader;
        protected Label asp_lblApplicationVersion;
        protected Label asp_lblApplicationIdHeader;
        protected Label asp_lblApplicationId;
        protected Label asp_lblServletUrlHeader;
        protected Label asp_lblServletUrlError;
        protected TextBox asp_txtServletUrl;
        protected Label asp_lblServletUrlSpecifiedGuidance;
        protected Label asp_lblDeviceTitle;
        protected PagingNavigator asp_upperPagingNavigator;
        protected GridView asp_grvDeviceList;
        protected Image asp_imgDListTop;
        protected PagingNavigator asp_lowerPagingNavigator;

        /// <summary>ページングナビゲータ</summary>
        private PagingNavigators m_pagingNavis;

        /// <summary>Session Key.</summary>
        private string m_sessionkey = Constants_ServletUrlDeviceListCtrl.PAGE_SESSION_KEY;

        /// <summary>多言語リソースマネージャ</summary>
        private static L10nAssist.ResourceManagerAdapter m_resourceManager = new L10nAssist.ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        /// <summary>
        /// 多言語リソースマネージャを取得します。
        /// </summary>
        private L10nAssist.IL10nResourceManager resourceManager
        {
            // Returns the static adapter, so every instance of this control and every request
            // share a single resource manager for localized strings.
            get
            {
                return m_resourceManager;
            }
        }

        /// <summary>
        /// ServletUrlアプリケーションプロパティ
        /// </summary>
        /// <returns></returns>
        private Application ServletUrlUpdateApplication
        {
            get
            {
                // The Application is held in ViewState so it survives between postbacks, which
                // means the type must be serializable for ViewState to store it.
                Application app = this.ViewState[Constants_ServletUrlDeviceListCtrl.VIEWSTATE_SERVLETURLAPPLIST] as Application;
                if (app == null)
                {
                    // When nothing is stored yet, a new empty Application is returned instead of
                    // null, so callers always get an object, though one with no loaded data.
                    app = new Application();
                }

                return app;
            }

            set
            {
                // Assigning null, as InitPage does, makes the getter fall back to a new empty
                // Application on later reads.
                this.ViewState[Constants_ServletUrlDeviceListCtrl.VIEWSTATE_SERVLETURLAPPLIST] = value;
            }
        }

        #endregion

        #region event

        #region Page_Init
        /// <summary>
        /// ページロード前処理
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnInit(EventArgs e)
        {
            // Only the trace context for this type is started here; the navigators, handlers and
            // first-request settings are set up in Page_Load.
            SrvcTrace.TraceStart(typeof(DamApplicationServletUrlPage), Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }
        #endregion

        #region Page_Load
        /// <summary>
        /// ページロード時イベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            // The ViewState reload flag is cleared at the end of this block on every request, so
            // OnPreRender rebinds the grid unless a postback handler, such as the servlet URL link
            // command, sets the flag again in between.
            try
            {
                // Both navigators are grouped so page size, current page and total count are set
                // once and kept in step on the two bars; the collection is a plain field, so it is
                // rebuilt on every request.
                m_pagingNavis = new PagingNavigators();
                //[upperPagingNavigator] UserControl をロードし、[m_pagingNavis]を制御する。
                m_pagingNavis.Add(this.asp_upperPagingNavigator);
                //[lowerPagingNavigator] UserControl をロードし、[m_pagingNavis]を制御する。
                m_pagingNavis.Add(this.asp_lowerPagingNavigator);
                // 上記ページバーにDivプロパティを表示しない
                this.asp_upperPagingNavigator.RenderToolbarDiv = false;
                // 上記ページバーにDivプロパティを表示しない
                this.asp_lowerPagingNavigator.RenderToolbarDiv = false;

                // 初回リクエスト時
                if (!IsPostBack)
                {
                    // Localized texts, page size and the default sort are set only on the first
                    // request, not on postbacks.
                    initSetting();
                }

                // イベント設定
                eventSetting();

                //更新ボタン押下時only On Postback
                this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = null;

            }
            catch (Exception ex)
            {
                //トレース出力
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(ex));
                //エラーページ遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region Page_PreRender

        /// <summary>
        /// ページPreRender前処理
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            try
            {
                // Base processing runs first, so PreRender handlers run before the grid is bound.
                base.OnPreRender(e);

                // グリッドビュー部分取得処理
                if (this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] == null)
                {
                    // Binding happens here, after postback events, so the grid reflects any sort
                    // or page change made this request; createGridView sets the flag itself, so a
                    // second call in the same request is skipped.
                    createGridView();
                }

            }
            catch (Exception ex)
            {
                //トレース出力
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(ex));
                //エラーページ遷移
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region initSetting
        /// <summary>
        /// 初期化処理
        /// </summary>
        private void initSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            //多言語対応
            this.asp_lblAppInfoTableTitle.Text
                = this.resourceManager.GetL10nString("SetServletURL_asp_lblAppInfoTitle");
            this.asp_lblApplicationNameHeader.Text
                = this.resourceManager.GetL10nString("SetServletURL_asp_lblAppName");
            this.asp_lblApplicationVersionHeader.Text
                = this.resourceManager.GetL10nString("SetServletURL_asp_lblAppVersion");
            this.asp_lblApplicationIdHeader.Text
                = this.resourceManager.GetL10nString("SetServletURL_asp_lblAppId");
            this.asp_lblServletUrlHeader.Text
                = this.resourceManager.GetL10nString("SetServletURL_asp_lblAppServletURL");
            // Only the guidance text is HTML-encoded here, because a Label writes its Text into
            // the page as-is.
            this.asp_lblServletUrlSpecifiedGuidance.Text
                = DamUIUtility.HtmlEncode(this.resourceManager.GetL10nString("SetServletURL_asp_lblAppServletURLSpecifiedGuidance"));
            this.asp_lblDeviceTitle.Text
                = this.resourceManager.GetL10nString("SetServletURL_asp_lblDevListTitle");
            this.asp_imgDListTop.ToolTip
                = this.resourceManager.GetL10nString("asp_imgListTop_ToolTip");

            //多言語対応テキスト ここまで

            //ページバー 表示サイズ設定
            this.m_pagingNavis.ItemsPerPage =
                (PagingNavigator.ItemsCountOfPage)HttpContextKey.GetInt(System.Web.HttpContext.Current, "paging page size", 5);

            //■ソートデータの要素をSessionObjectに格納(初期状態[昇順、Device名フィールド]に設定)。
            SortData afterSort = new SortData(Constants_Common.SORT_STATE_ASC, Constants_Common.SORT_CSSCLASS_UP, Constants_ServletUrlDeviceListCtrl.COLUMN_DEVICENAME, 0);
            // The page size set just above comes from the "paging page size" context value,
            // defaulting to 5, cast to the ItemsCountOfPage enum. The default sort is ascending on
            // the device-name column with header index 0. RowDataBound reads that index to place
            // the sort CSS class, and getDataFromDB uses the column and direction to order the
            // rows.
            SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, afterSort, this.Page);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());

        }
        #endregion

        #region eventSetting
        /// <summary>
        /// イベント設定
        /// </summary>
        private void eventSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            try
            {
                // The handler is attached on every request because the PagingNavigators instance
                // is created anew in each Page_Load, so an earlier subscription does not carry
                // over.
                this.m_pagingNavis.PagingChanged += new EventHandler(asp_pagingNavigator_PagingChanged);

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(ex));
                // Failures are traced and rethrown, so Page_Load's handler sends the user to the
                // error page.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region createGridView

        /// <summary>
        /// グリッドビューの作成
        /// </summary>
        private void createGridView()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            // The reload flag is set before any data is read, which marks the list as built for
            // this request even if loading later throws.
            try
            {
                //更新ボタン押下時用分岐
                //本来ならFrame Work側でやる方が良いと思われる
                this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = true;

                // getDataFromDB starts from an empty view and replaces it only when sort data is
                // found in the session; an empty view binds an empty grid.
                DataView dv = this.getDataFromDB();
                // This test guards the value produced by CreateWebUrlDeviceGridView inside
                // getDataFromDB.
                if (dv != null)
                {
                    //ページパターンコントロールにペーシングするデータ件数を設定しつつ、GridViewにもデータ件数分
                    //を設定してBind 
                    this.m_pagingNavis.TotalItems = dv.Count;
                    // The grid page size is the navigators' enum value converted with
                    // Convert.ToInt32, so both show the same rows per page. For example, with the
                    // default 5 and 12 devices, TotalItems is 12 and the grid shows pages of 5, 5
                    // and 2.
                    this.asp_grvDeviceList.PageSize = Convert.ToInt32(this.m_pagingNavis.ItemsPerPage);
                    this.asp_grvDeviceList.DataSource = dv;
                    this.asp_grvDeviceList.DataBind();
                }
            }
            catch (SrvcDataBaseException srvcEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(srvcEx));
                // Database and other errors are traced separately, but both are rethrown to
                // OnPreRender, which redirects to the error page.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region grvDeviceList_RowDataBound

        /// <summary>
        /// データ行作成時のイベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">GridViewRowEventArgs e</param>
        protected void asp_grvDeviceList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            // A ThreadAbortException is absorbed below without a trace line; the runtime raises it
            // again when that catch block ends.
            try
            {
                // Grid Column Header 部分
                if (e.Row.RowType.Equals(DataControlRowType.Header))
                {
                    //各Header部のLinkButtonに、多言語対応テキストを設定
                    ((LinkButton)e.Row.FindControl(Constants_ServletUrlDeviceListCtrl.ASP_LNBDEVICENAME_HEADER)).Text
                        = this.resourceManager.GetL10nString("SetServletURL_DevList_asp_lnbDeviceNameHeader");
                    ((LinkButton)e.Row.FindControl(Constants_ServletUrlDeviceListCtrl.ASP_LNBPRODUCTNAME_HEADER)).Text
                        = this.resourceManager.GetL10nString("SetServletURL_DevList_asp_lnbProductNameHeader");
                    ((LinkButton)e.Row.FindControl(Constants_ServletUrlDeviceListCtrl.ASP_LNBIP_HEADER)).Text
                        = this.resourceManager.GetL10nString("SetServletURL_DevList_asp_lnbIpv4Header");
                    ((LinkButton)e.Row.FindControl(Constants_ServletUrlDeviceListCtrl.ASP_LNBIPV6_HEADER)).Text
                        = this.resourceManager.GetL10nString("SetServletURL_DevList_asp_lnbIpv6Header");

                    //■SessionObjectからソート情報を取得し、ソートした列ヘッダにcssを適用する。
                    SortData ssData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page) as SortData;

                    if (ssData != null)
                    {
                        int intIndex = ssData.SortIndex;
                        // SortIndex picks the header cell that gets the current sort direction's
                        // CSS class; the default sort from initSetting and InitPage uses index 0,
                        // the device-name column.
                        e.Row.Cells[intIndex].CssClass = ssData.SortCss;
                    }                  
                }
                // Device List 部分
                else if (e.Row.RowType.Equals(DataControlRowType.DataRow))
                {
                    //ダミーデータ用分岐
                    if (string.Compare(((Label)e.Row.FindControl(Constants_ServletUrlDeviceListCtrl.ASP_LBLDEVICEID)).Text,
                        Constants_Common.string_DummyRow) == 0)
                    {
                        // A row whose device-ID label equals the dummy marker is hidden, and
                        // TotalItems is reset to 0, overriding the count set in createGridView so
                        // the pager shows no items for it.
                        e.Row.Visible = false;
                        //ページャ調整
                        this.m_pagingNavis.TotalItems = 0;
                    }
                    else
                    {
                        //各カラムの値の取得
                        string deviceName = ((Label)e.Row.FindControl(Constants_ServletUrlDeviceListCtrl.ASP_LBLDEVICENAME)).Text;
                        //デバイス名文字列のエスケープ
                        if (!string.IsNullOrEmpty(deviceName))
                        {
                            ((Label)e.Row.FindControl(Constants_ServletUrlDeviceListCtrl.ASP_LBLDEVICENAME)).Text
                                = DamUIUtility.HtmlEncode(deviceName);

                        }
                        // Device and product names are HTML-encoded in place because Labels write
                        // their text as-is; empty values are left unchanged.
                        string modelName = ((Label)e.Row.FindControl(Constants_ServletUrlDeviceListCtrl.ASP_LBLPRODUCTNAME)).Text;
                        //製品型名文字列のエスケープ
                        if (!string.IsNullOrEmpty(modelName))
                        {
                            ((Label)e.Row.FindControl(Constants_ServletUrlDeviceListCtrl.ASP_LBLPRODUCTNAME)).Text
                                = DamUIUtility.HtmlEncode(modelName);
                        }

                        // Each data row's link gets the go-to-URL command name and the row's
                        // device URL as its argument; RowCommand tests that command name to choose
                        // the window-open branch over sorting.
                        LinkButton lnkServletUrl = ((LinkButton)e.Row.FindControl(Constants_ServletUrlDeviceListCtrl.ASP_LNBSERVLETURL));
                        //Url情報をLinkButtonのCommandArgumentにセットしてRowCommandのイベントを発行

                        Label lblUrlIp = (Label)e.Row.FindControl(Constants_ServletUrlDeviceListCtrl.ASP_LBLURLIP);
                        lnkServletUrl.CommandName = Constants_ServletUrlDeviceListCtrl.Command_GoToWebUrl;
                        lnkServletUrl.CommandArgument = lblUrlIp.Text;
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                //trace出力しない
            }
            catch (SrvcDataBaseException srvcEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.SrvcErrorString(srvcEx));
                // Errors while binding a row are passed to RedirectErrorPage here instead of being
                // rethrown to createGridView.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, srvcEx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region grvDeviceList_RowCommand

        /// <summary>
        /// 行コマンド実行時のイベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">GridViewCommandEventArgs e</param>
        protected void asp_grvDeviceList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            try
            {
                // A null or empty command argument makes the command do nothing, so neither the
                // window-open branch nor a sort change runs.
                if (!string.IsNullOrEmpty((string)e.CommandArgument))
                {
                    /*****************************' ServletURL遷移 '*****************************/
                    if (e.CommandName.Equals(Constants_ServletUrlDeviceListCtrl.Command_GoToWebUrl))
                    {
                        //更新ボタン押下時用分岐
                        this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = true;

                        // Setting the reload flag just above makes OnPreRender skip rebinding on
                        // this postback. The clicked row is found through the link's naming
                        // container, and the device ID and URL are read from that row's labels.
                        System.Web.UI.Control ctl = e.CommandSource as System.Web.UI.Control;

                        //本来ならFrame Work側でやる方が良いと思われる
                        GridViewRow row = ctl.NamingContainer as GridViewRow;

                        //DEVICE_ID採取
                        string deviceId = ((Label)row.FindControl(Constants_ServletUrlDeviceListCtrl.ASP_LBLDEVICEID)).Text;

                        //URL(IP)採取
                        string argUrl = ((Label)row.FindControl(Constants_ServletUrlDeviceListCtrl.ASP_LBLURLIP)).Text;

                        // validationErrorCheck returns true only when the path box is empty, after
                        // showing that message. A path that is too long or badly formed throws
                        // instead, and the catch below turns that into an error-page redirect.
                        if (!validationErrorCheck(argUrl, true))
                        {

                            // When the check passes, any earlier validation summary is hidden.
                            this.asp_pnlValServletUrl.Visible = false;

                            //デバイスIDとアプリケーションIDからWindow名を作成する
                            StringBuilder sb = new StringBuilder();
                            // The window name joins Target_AppName, the device ID and the
                            // application's unique ID with Target_UnderBar, so each device and
                            // application pair opens into its own named browser window and
                            // repeated clicks reuse it.
                            sb.Append(Constants_Common.Target_AppName);
                            sb.Append(Constants_Common.Target_UnderBar);
                            sb.Append(deviceId);
                            sb.Append(Constants_Common.Target_UnderBar);
                            sb.Append(ServletUrlUpdateApplication.AppUniqueID);

                            //Url(Path情報)をエスケープする
                            //UriBuilderで分割して再構成
                            UriBuilder uri = new UriBuilder(argUrl);
                            // Only the path of the device URL is replaced, with the HTML-encoded
                            // text box value; scheme, host and port stay those of the device. This
                            // builds the same address that validationErrorCheck has just checked.
                            uri.Path = DamUIUtility.HtmlEncode(this.asp_txtServletUrl.Text);

                            //jsからWebAppへアクセスする。
                            string _JS_TEXT_START = Constants_Common.JS_TEXT_START;
                            string _JS_TEXT_END = Constants_Common.JS_TEXT_END;
                            StringWriter sw = new StringWriter(new StringBuilder());
                            // Passing the builder's string through Uri yields AbsoluteUri, the
                            // normalized and escaped form that goes into the script.
                            Uri _uri = new Uri(uri.ToString());
                            sw.WriteLine(_JS_TEXT_START);
                            // JS_WINDOWOPEN is formatted with the absolute URI as its first
                            // argument and the window name as its second, and the result is
                            // written between the script start and end fragments.
                            sw.WriteLine(
                                string.Format(
                                Constants_ServletUrlDeviceListCtrl.JS_WINDOWOPEN
                                    ,_uri.AbsoluteUri, sb.ToString())
                                );
                            sw.WriteLine(_JS_TEXT_END);
                            sw.Flush();
                            // RegisterStartupScript with this fixed key and type registers at most
                            // one such script per request, so the browser opens the window once
                            // after the page loads.
                            this.Page.ClientScript.RegisterStartupScript(this.GetType(), Constants_ServletUrlDeviceListCtrl.STRING_JAVASCRIPT_KEY, sw.ToString());
                        }
                    }
                    /*****************************' 列解除、表示順変更 '*****************************/
                    else
                    {
                        SortFunction sort = new SortFunction();
                        //■SessionObjectからソート情報を取得し、ソートした列ヘッダにcssを適用する。
                        SortData ssData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page) as SortData;

                        if (ssData != null)
                        {
                            // The command argument is parsed as the clicked column's index and
                            // passed with the command name to SortFunction.Change, which updates
                            // ssData through ref before it is saved back to the session.
                            sort.Change(Convert.ToInt32(e.CommandArgument.ToString()), e.CommandName, ref ssData);
                            //■変更されたソート情報をSessionObjectに格納する。
                            SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, ssData, this.Page);
                        }

                        //ページベースを空白に
                        this.asp_grvDeviceList.PageIndex = 0;
                        // Any sort change returns both the grid and the navigators to their first
                        // page, so the new order is shown from the top.
                        this.m_pagingNavis.CurrentPage = 1;

                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region asp_pagingNavigator_PagingChanged

        /// <summary>
        /// ページ送りが発生したタイミング
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs e</param>
        private void asp_pagingNavigator_PagingChanged(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            try
            {
                // The grid's PageIndex is zero-based while the navigator's CurrentPage is
                // one-based, so page 3 maps to index 2. A CurrentPage of 0 or a sender that is not
                // a PagingNavigator leaves the index unchanged.
                if (sender is PagingNavigator
                    && ((PagingNavigator)sender).CurrentPage != 0)
                {
                    this.asp_grvDeviceList.PageIndex = ((PagingNavigator)sender).CurrentPage - 1;
                }
            }
            catch (SrvcDataBaseException srvcEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.SrvcErrorString(srvcEx));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, srvcEx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #endregion

        #region public function
        #region getDataFromDB
        /// <summary>
        /// ServletUrlに応じたInstalledDevice取得
        /// </summary>
        /// <returns>デバイス リスト</returns>
        private DataView getDataFromDB()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            // This empty view is returned whenever the session holds no sort data, which gives an
            // empty grid.
            DataView dv = new DataView();

            try
            {

                //■SessionObjectからソート情報を取得し、ソートを実施した上でReturnする。
                SortData ssData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page) as SortData;
                if (ssData != null)
                {
                    //グリッドビュー作業クラスをインスタンス化
                    DeviceGridView gw = new DeviceGridView();
                    // ServletUrl対象のApplicatoinに対してInstallされているデバイスリストを取得
                    List<Device> installedDevicelst = this.getInstalledDeviceList();
                    // Ordering is applied by CreateWebUrlDeviceGridView from the column and
                    // direction stored in the session, so a sort change saved by RowCommand shows
                    // up on the next bind.
                    dv = gw.CreateWebUrlDeviceGridView(ssData.SortColumn, ssData.SortState, this.Page, installedDevicelst);
                }
            }
            catch (SrvcDataBaseException srvcEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.SrvcErrorString(srvcEx));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }

            return dv;
        }
        #endregion

        #region getInstalledDeviceList
        /// <summary>
        /// ServletUrlに応じたInstalledDevice取得
        /// </summary>
        /// <returns>デバイス リスト</returns>
        private List<Device> getInstalledDeviceList()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            // An empty list is returned when no application is available.
            List<Device> deviceList = new List<Device>();

            try
            {
                //query条件
                List<long> appUniqIDs = new List<long>();

                // The property getter substitutes a new Application when ViewState holds none, so
                // the query then uses that object's AppUniqueID.
                Application app = ServletUrlUpdateApplication;
                if (app != null)
                {
                    //uniqueIDがNameだけのQueryをFilterViewModelに設定
                    appUniqIDs.Add(app.AppUniqueID);

                    DeviceLogic dl = new DeviceLogic();
                    DeviceFilter df = new DeviceFilter();
                    df.AppUniqIDs = appUniqIDs;
                    // The filter holds a single unique ID, so the query asks only for devices that
                    // have this application installed.
                    deviceList = dl.GetDeviceList(df);
                }
            }
            catch (SrvcDataBaseException srvcEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.SrvcErrorString(srvcEx));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }

            return deviceList;
        }

        #endregion

        #region RedirectErrorPage
        /// <summary>
        /// エラー画面へ遷移
        /// </summary>
        /// <param name="i_message">エラーメッセージ</param>
        /// <param name="i_isWriteSystemLog">System.コンポーネントでトレースを
        /// 使用するかどうか</param>
        /// <param name="i_ex">System.コンポーネントでトレースを
        /// 使用するための例外</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            // When the hosting page does not implement IPageChange, no redirect happens, and the
            // error leaves only the Fatal trace line the caller already wrote.
            if (Page is IPageChange)
            {
                ((IPageChange)Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
        }
        #endregion




        #region ValidateCheck 

        /// <summary>
        /// 全体のValidateCheck
        /// </summary>
        /// <returns>validate 結果</returns>
        private bool validationErrorCheck(string urlIp, bool isCheckEmpty)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            bool isError = false;

            try
            {
                List<string> errMsgLst = new List<string>();

                //各項目に共通する、チェック要否を判定する(エラーメッセージ一覧で使用するため)
                if (isCheckEmpty && string.IsNullOrEmpty(this.asp_txtServletUrl.Text.Trim()))
                {
                    // The empty-path message is produced only when isCheckEmpty is true, as on the
                    // device-link path. SaveData passes false, so a blank path goes on to the
                    // length and URL checks instead.
                    errMsgLst.Add(this.resourceManager.GetL10nString("ServletURLAdd_ErrorMsg_URLEmpty"));
                    isError = true;
                }
                if (!isError)
                {
                    //入力欄に記入されているｻｰﾌﾞﾚｯﾄURLが規定外(128Byte)かどうかを確認
                    if (!ValidateChecker.CheckServletURLLength(this.asp_txtServletUrl.Text))
                    {
                        // Length and format failures throw instead of adding to errMsgLst, so they
                        // skip the on-screen summary and go to the caller's exception handling.
                        throw new InvalidDataException("servletUrl value is over the limit.");
                    }
                    //ServletURL全体を作る
                    UriBuilder uri = new UriBuilder(urlIp);
                    //入力欄に記入されているIPアドレスが規定外かどうかを確認
                    uri.Path = DamUIUtility.HtmlEncode(this.asp_txtServletUrl.Text);
                    // The HTML-encoded path is put on the supplied base URL, and the whole address
                    // is then checked by CheckWebUrlFormat, so the check covers the same combined
                    // form that the device link opens.
                    ApplicationLogic al = new ApplicationLogic();
                    if (!al.CheckWebUrlFormat(uri.ToString()))
                    {
                        throw new UriFormatException("servletUrl format is not valid.");
                    }
                }

                //空フィールドが見つかったり、パネルを使った入力チェックで異常が見つかったら画面にエラーメッセージを表示
                if (isError)
                {
                    //Validateサマリー名を登録 関数内部を見て確認すること
                    DisplayErrorMessage(errMsgLst);
                }

            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }

            // True means a validation error that has been displayed; false means the path passed,
            // since the other failures throw.
            return isError;
        }

        #endregion



        #region GetMessageID

        /// <summary>
        /// エラーコードに従い、メッセージIDを取得
        /// </summary>
        /// <param name="i_result">リザルト</param>
        /// <returns>MessageID</returns>
        private string getResultInfo(Definition.ServletUpdateResult i_result)
        {
            string resultInfo = string.Empty;
            // Only AppNotExists maps to a localized message. Any other result reaching here
            // becomes a SrvcDataBaseException; SaveData calls this only for results other than
            // Success.
            switch (i_result)
            {
                //-----アプリケーションが未登録-----
                case Definition.ServletUpdateResult.AppNotExists:
                    resultInfo = this.resourceManager.GetL10nString("ServletURLAdd_ErrorMsg_AppNotExists");
                    break;

                default:
                    throw new SrvcDataBaseException("DB Save Error!");
            }
            return resultInfo;
        }

        #endregion

        #region SaveData
        /// <summary>
        /// DB登録実行
        /// </summary>
        /// <returns>結果</returns>
		public bool SaveData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            bool isComplete = false;

            try
            {
                // The path is checked against the constant WEB_URL_CHECK base instead of a
                // device's URL, with the empty check turned off.
                bool isError = this.validationErrorCheck(Constants_ServletUrlDeviceListCtrl.WEB_URL_CHECK, false);
                //Validateチェックを通った場合のみ、データベースにユーザ情報を登録する。
                if(!isError)
                {
                    Definition.ServletUpdateResult result = Definition.ServletUpdateResult.Success;
                    // エラーメッセージ格納用List
                    List<string> meglst = new List<string>();
                    ApplicationLogic al = new ApplicationLogic();

                    Application app = ServletUrlUpdateApplication;
                    if (app != null)
                    {
                        // The raw text box value, not the HTML-encoded form used during
                        // validation, is what is put on the Application and sent to
                        // UpdateServletUrlInfo.
                        app.ServletURL = this.asp_txtServletUrl.Text;
                        result = al.UpdateServletUrlInfo(app.AppUniqueID, app.ServletURL);
                        // Success sets isComplete. Any other result goes through getResultInfo,
                        // which either returns the AppNotExists message or throws to the catch
                        // below.
                        if (!result.Equals(Definition.ServletUpdateResult.Success))
                        {
                            //エラーメッセージ取得
                            string msgInfo = getResultInfo(result);
                            meglst.Add(msgInfo);
                        }
                        else
                        {
                            isComplete = true;
                        }
                    }

                    //エラーメッセージがあればメッセージ表示
                    if (!isComplete)
                    {
                        // A failed update shows the collected messages in the summary panel, and
                        // the method then returns false.
                        this.DisplayErrorMessage(meglst);
                    }
                }
                
            }
            catch (SrvcDataBaseException srvcEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.SrvcErrorString(srvcEx));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }

            // Validation failures also return false, with their message already displayed by
            // validationErrorCheck.
            return isComplete;
        }

        #endregion


        #region DisplayErrorMessage
        /// <summary>
        /// エラーメッセージをValidationSummaryにバインド
        /// </summary>
        /// <param name="i_errMsgList">文字列リスト</param>
        public void DisplayErrorMessage(List<string> i_errMsgList)
        {
            try
            {
                // A null or empty list hides the summary panel. Otherwise each non-empty message
                // becomes a row of a one-column table bound to the repeater, and a list holding
                // only empty strings still shows the panel with no rows.
                if (i_errMsgList != null && i_errMsgList.Count > 0)
                {
                    DataTable idt = new DataTable();
                    DataColumn idc = new DataColumn(Constants_Common.CONTROL_ERROR_MESSAGE_COLOMN, typeof(string));
                    idt.Columns.Add(idc);
                    foreach (string msgstr in i_errMsgList)
                    {
                        if (!string.IsNullOrEmpty(msgstr))
                        {
                            DataRow idr = idt.NewRow();
                            idr[Constants_Common.CONTROL_ERROR_MESSAGE_COLOMN] = msgstr;
                            idt.Rows.Add(idr);
                        }
                    }
                    this.asp_lptValServletUrlSummary.DataSource = idt;
                    this.asp_lptValServletUrlSummary.DataBind();
                    this.asp_pnlValServletUrl.Visible = true;
                }
                else
                {
                    this.asp_pnlValServletUrl.Visible = false;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region InitPage
        /// <summary>
		/// 画面初期化
		/// </summary>
        public void InitPage()
        {
            // エラー項目の非表示
            this.asp_pnlValServletUrl.Visible = false;
            // 画面項目の初期化
            this.asp_lblApplicationName.Text = string.Empty;
            // With the stored application cleared on the next line, device queries and SaveData
            // work on a new empty Application until SetDisplayData supplies one.
            this.asp_txtServletUrl.Text = string.Empty;
            // アプリケーション情報
            this.ServletUrlUpdateApplication = null;

            //■ソートデータの要素をSessionObjectに格納(初期状態[昇順、Device名フィールド]に設定)。
            SortData afterSort = new SortData(Constants_Common.SORT_STATE_ASC, Constants_Common.SORT_CSSCLASS_UP, Constants_ServletUrlDeviceListCtrl.COLUMN_DEVICENAME, 0);
            // The session sort data is reset to the same default as in initSetting: ascending on
            // device name, header index 0.
            SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, afterSort, this.Page);
            //ページベースを空白に
            this.asp_grvDeviceList.PageIndex = 0;
            // m_pagingNavis is created in Page_Load, so InitPage has to run after Page_Load in the
            // same request.
            this.m_pagingNavis.CurrentPage = 1;
        }
        #endregion

        #region SetDisplayData
        /// <summary>
        /// 表示データを設定
        /// </summary>
        /// <param name="i_appInfo">Application情報</param>
        public void SetDisplayData(Application i_appInfo)
        {
            // A null argument leaves the control's current state unchanged.
            if (i_appInfo != null)
            {
                //現在のRow情報をServletUrlコンポーネントに持たせる。
                this.ServletUrlUpdateApplication = i_appInfo;

                // Each label is set only when its value is non-empty, so an empty field keeps
                // whatever text that label already had.
                if (!string.IsNullOrEmpty(i_appInfo.AppName))
                {
                    this.asp_lblApplicationName.Text = DamUIUtility.HtmlEncode(i_appInfo.AppName);
                }
                if (!string.IsNullOrEmpty(i_appInfo.AppVersion))
                {
                    this.asp_lblApplicationVersion.Text = DamUIUtility.HtmlEncode(i_appInfo.AppVersion);
                }

                if (!string.IsNullOrEmpty(i_appInfo.ApplicationID))
                {
                    this.asp_lblApplicationId.Text = DamUIUtility.HtmlEncode(i_appInfo.ApplicationID);
                }
                
                // The stored servlet URL is placed in the text box as it is, without HTML
                // encoding, and becomes the value that SaveData validates and writes.
                this.asp_txtServletUrl.Text = i_appInfo.ServletURL;
            }

        }
        #endregion

        #endregion
    }

}
