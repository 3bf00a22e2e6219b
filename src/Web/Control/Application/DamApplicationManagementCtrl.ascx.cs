/*
 * Wraps a child application-list control, AppListPage1, in a user control that a host page
 * configures through properties and drives through public methods. Settings kept here (button
 * type, toolbar flag and toolbar items) are copied to the child only on the first request.
 * AppListType, DeviceIdList and VisibleColumnList go straight through whenever they are set. The
 * guidance delegate is forwarded on every request, and the list is reloaded in OnPreRender on the
 * first request. On postbacks, a type drop-down sets the child's filter and reloads it. Lifecycle
 * handlers log failures and hand off to the page's error screen, while public methods log and
 * rethrow to their caller.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application
{
    using Application = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application;

    /// <summary>
    /// AppManagementクラス
    /// </summary>
    public partial class DamApplicationManagementCtrl : System.Web.UI.UserControl
    {


        #region プロパティ
        #region リソースマネージャ
        /// <summary>リソースマネージャ</summary>
        private static L10nAssist.ResourceManagerAdapter m_resourceManager = new L10nAssist.ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        /// <summary>リソースマネージャ</summary>
        private L10nAssist.IL10nResourceManager resourceManager
        {
            // The adapter is static, so every instance of this control, across all requests,
            // shares the one made in the field initializer above; this getter only returns it.
            get
            {
                return m_resourceManager;
            }
        }
        #endregion
        #region ツールバー表示フラグ
        /// <summary>ツールバー表示フラグ</summary>
        private bool m_visibleToolbar;
        /// <summary>
        /// ツールバー表示フラグ。この値を設定することで、ツールバーの表示・非表示を制御することができます。
        /// </summary>
        public bool VisibleToolbar
        {
            // Stored only here; Page_Load copies it to AppListPage1 in its first-request branch,
            // so a value set during a postback is not forwarded by this control.
            get { return m_visibleToolbar; }
            set { m_visibleToolbar = value; }
        }
        #endregion
        #region 表示対象ボタン種別
        /// <summary>対象ボタン種別</summary>
        private Constants_ApplicationListCtrl.DisplayButtonType m_displayButton = Constants_ApplicationListCtrl.DisplayButtonType.NONE;
        /// <summary>
        /// この値を設定することで、表示する対象ボタン種別を切り替えることができます。NONE が指定された場合、または NONE 以外のボタン種別が対象列に表示される場合には "Select" ボタンと "Clear Seletion" ボタンのイベント処理は実装されません。
        /// </summary>
        public Constants_ApplicationListCtrl.DisplayButtonType DisplayButton
        {
            // Defaults to NONE. Like VisibleToolbar, it reaches AppListPage1 only through the
            // first-request branch of Page_Load.
            get { return m_displayButton; }
            set { m_displayButton = value; }
        }
        #endregion
        #region ツールバー機能
        /// <summary>ツールバー機能リスト</summary>
        private List<Constants_ApplicationListCtrl.ToolbarItemType> m_toolbarItemList = new List<Constants_ApplicationListCtrl.ToolbarItemType>();
        /// <summary>
        /// ツールバー表示機能
        /// </summary>
        public List<Constants_ApplicationListCtrl.ToolbarItemType> ToolbarItemList
        {
            // Starts as an empty list; the setter replaces the list object rather than merging
            // items. It is handed to AppListPage1 on the first request only.
            get { return m_toolbarItemList; }
            set { m_toolbarItemList = value; }
        }
        #endregion
        #region DropDown表示アイテム
        /// <summary>DropDown表示リスト</summary>
        private List<Constants_ApplicationManagementCtrl.DropDownDisplayItem> m_dropDownDisplayItemList = new List<Constants_ApplicationManagementCtrl.DropDownDisplayItem>();
        /// <summary>
        /// DropDown表示アイテム
        /// </summary>
        public List<Constants_ApplicationManagementCtrl.DropDownDisplayItem> DropDownDisplayItemList
        {
            // Read by initSetting on the first request, where an empty list, the default, hides
            // asp_selectTable.
            get { return m_dropDownDisplayItemList; }
            set { m_dropDownDisplayItemList = value; }
        }
        #endregion
        #region アプリケーションリストタイプ
        /// <summary>
        /// Write-only and not stored here: each assignment goes straight to AppListPage1, so it
        /// applies on any request, provided it is set before the child uses it, for example before
        /// the first-request reload in OnPreRender.
        /// </summary>
        public AppListType AppListType
        {
            set { AppListPage1.AppListType = value; }
        }
        #endregion
        #region リスト対象デバイスIDリスト
        /// <summary>
        /// Write-only pass-through, like AppListType; the device IDs are held by AppListPage1, not
        /// by this control.
        /// </summary>
        public List<long> DeviceIdList
        {
            set { AppListPage1.DeviceIdList = value; }
        }
        #endregion
        #region NotifyAppListGuidance
        /// <summary>NotifyAppListGuidance用進捗表示、ガイダンス表示デリゲート</summary>
        private NotifyAppListGuidanceType m_NotifyAppListGuidanceType;
        /// <summary>
        /// NotifyAppListGuidance用進捗表示、ガイダンス表示デリゲートに代入する
        /// </summary>
        public NotifyAppListGuidanceType NotifyAppListGuidanceType
        {
            get
            {
                return m_NotifyAppListGuidanceType;
            }
            set
            {
                // Assigning a delegate builds a new delegate of the same type that invokes the
                // given one. Null is stored as null instead, because constructing a delegate from
                // a null delegate value throws.
                m_NotifyAppListGuidanceType = value != null ? new NotifyAppListGuidanceType(value) : null;
            }
        }
        #endregion
        #endregion
        #region イベント・デリゲート
        #region OnInit
        /// <summary>
        /// 下位コントロールにデータ等を渡す。
        /// </summary>
        /// <param name="e">イベントデータを格納している EventArgs。</param>
        protected override void OnInit(EventArgs e)
        {
            // Runs before Page_Load and OnPreRender, so this trace setup, made with this control's
            // type and the information XML file name, comes before every entry and exit trace in
            // the handlers below.
            SrvcTrace.TraceStart(typeof(DamApplicationManagementCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }
        #endregion
        #region Page_Load
        /// <summary>
        /// ページロード
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // Postbacks skip this block, so these settings and the drop-down area are set up
                // only once, when the control is first shown.
                if (!this.IsPostBack)
                {
                    AppListPage1.DisplayButton = this.DisplayButton;
                    AppListPage1.VisibleToolbar = this.VisibleToolbar;
                    AppListPage1.ToolbarItemList = this.ToolbarItemList;
                    // Paging is switched on unconditionally; this control has no property to turn
                    // it off.
                    AppListPage1.VisiblePaging = true;

                    // Runs after the child is configured and only decides whether asp_selectTable
                    // is shown.
                    this.initSetting();
                }
                // Outside the first-request check, so the current delegate, null included, is
                // passed to the child on every request, postbacks as well.
                AppListPage1.NotifyAppListGuidanceType = this.NotifyAppListGuidanceType;
            }
            catch (Exception ex)
            {
                // 本メソッド全体を対象とした汎用例外処理
                // エラー情報： LOG_RECORD_TYPE_ERROR
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // The error is traced first, then passed to the host page with the system-error
                // message and system logging requested; if the page does not implement
                // IPageChange, nothing further happens and the exception goes no further.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                // Written in finally so the exit trace pairs with the entry trace even when an
                // exception was caught above.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #region OnPreRender
        /// <summary>
        /// ページロード完了時
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // PreRender follows the page's Load and postback event handlers, so on the first
                // request the list is filled only after any AppListType, DeviceIdList and
                // VisibleColumnList the host set during its load have reached the child.
                if (!IsPostBack)
                {
                    // Nothing reloads here on postbacks; there the list is refreshed by the
                    // drop-down handler or by a host call to Reload.
                    AppListPage1.Reload();
                }

            }
            catch (Exception ex)
            {
                // 本メソッド全体を対象とした汎用例外処理
                // エラー情報： LOG_RECORD_TYPE_ERROR
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #endregion

        #region 内部メソッド
        #region 初期設定
        /// <summary>
        /// 初期設定
        /// </summary>
        private void initSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            // An empty list, the default, hides asp_selectTable; with one or more items the
            // table's visibility is left as it already is.
            if (this.DropDownDisplayItemList.Count > 0)
            {
                foreach (Constants_ApplicationManagementCtrl.DropDownDisplayItem addItems in this.DropDownDisplayItemList)
                {
                }
            }
            else
            {
                asp_selectTable.Visible = false;
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());

        }
        #endregion
        #region ドロップダウン
        protected void asp_drpViewSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // The as cast gives null when the sender is not a DropDownList, and then the
                // handler changes nothing.
                DropDownList drpListView = sender as DropDownList;
                if(drpListView != null)
                {
                    // AllApplication (every type, the filter's default) is the starting value, so a
                    // selected value that matches none of the names below is treated as
                    // AllApplication. Each option value must equal the name of Common.Definition's AppType member
                    // exactly as ToString gives it, for example "GeneralApp".
                    AppType type = AppType.AllApplication;
                    // string.CompareTo returns 0 only on a match and is case-sensitive, so a value
                    // such as "generalapp" matches none of the names and falls back to
                    // AllApplication.
                    if(drpListView.SelectedValue.CompareTo(AppType.AllApplication.ToString())==0)
                    {
                        type = AppType.AllApplication;
                    }
                    else if(drpListView.SelectedValue.CompareTo(AppType.GeneralApp.ToString()) == 0)
                    {
                        type = AppType.GeneralApp;
                    }
                    else if (drpListView.SelectedValue.CompareTo(AppType.LoginApp.ToString()) == 0)
                    {
                        type = AppType.LoginApp;
                    }
                    else if (drpListView.SelectedValue.CompareTo(AppType.ExtendedApp.ToString()) == 0)
                    {
                        type = AppType.ExtendedApp;
                    }
                    else if (drpListView.SelectedValue.CompareTo(AppType.FragmentBundle.ToString()) == 0)
                    {
                        type = AppType.FragmentBundle;
                    }
                    else if (drpListView.SelectedValue.CompareTo(AppType.ApplicationPackage.ToString()) == 0)
                    {
                        type = AppType.ApplicationPackage;
                    }
                    else if (drpListView.SelectedValue.CompareTo(AppType.EMBEDDED_OTHER.ToString()) == 0)
                    {
                        type = AppType.EMBEDDED_OTHER;
                    }
                    
                    #region Trace
                    // Logs the resolved type, which after the fallback may differ from the raw
                    // selected value.
                    SrvcTrace.WriteLine(
                        SrvcTrace.TraceLevel.DEBUG,
                        ">>>>>>>>>>>>>>>SelectType : {0}",
                        type);
                    #endregion


                    // The filter is set first so that Reload and SetGridViewTitle both see the new
                    // type. Example: selecting "LoginApp" sets LoginApp, reloads the list and
                    // retitles the grid for it.
                    AppListPage1.SelectApplicationType = type;
                    AppListPage1.Reload();
                    AppListPage1.SetGridViewTitle();
                }
            }
            catch (Exception ex)
            {
                // 本メソッド全体を対象とした汎用例外処理
                // エラー情報： LOG_RECORD_TYPE_ERROR
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #endregion
        #region 外部公開メソッド
        #region SetGridViewTitle
        /// <summary>
        /// Applicationのタイプでタイトルを変える。
        /// </summary>
        /// <param name="i_type">Applicationのタイプ</param>
        public void SetGridViewTitle(AppType i_type)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // Unlike the drop-down handler, this sets the type and the title without calling
                // Reload, so the rows shown stay as they were until Reload is called.
                AppListPage1.SelectApplicationType = i_type;
                AppListPage1.SetGridViewTitle();
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // throw; rethrows the same exception with its stack trace: the public methods
                // leave error handling to their caller instead of going to the error page as the
                // event handlers do.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #region OnNextButton
        /// <summary>
        /// PrepareUpdateに行く場合のOnNext
        /// </summary>
        public void OnNextButton(out List<Application> o_appliList, out List<NativeApplication> o_nativeList, out List<TargetPackageInfo> o_packageList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // The three out lists are assigned by AppListPage1's matching overload; if it
                // throws, the exception is logged and rethrown, so the caller never reads them.
                AppListPage1.OnNextButton(out o_appliList, out o_nativeList, out o_packageList);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// InstallApplicationに行く場合のOnNext
        /// </summary>
        public List<Application> OnNextButton()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            List<Application> list = new List<Application>();
            try
            {
                // The empty list is only a starting value: whatever AppListPage1 returns replaces
                // it, and on an exception nothing is returned at all.
                list = AppListPage1.OnNextButton();
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
            return list;
        }
        #endregion
        #region SetSelectApplication
        /// <summary>
        /// ApplicationListが選択されていたらそれを選択済みにする。
        /// </summary>
        /// <param name="i_appliList">選択済みにするApplicationリスト</param>
        /// <param name="i_buttonType">ボタンのタイプ</param>
        public void SetSelectApplication(List<Application> i_appliList,
            Constants_ApplicationListCtrl.DisplayButtonType i_buttonType)
        {

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // The list and button type are passed to the child unchanged; this control keeps
                // no selection state of its own.
                AppListPage1.SetSelectApplication(i_appliList, i_buttonType);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }

        }
        #endregion
        #region SetSelectApplication
        /// <summary>
        /// ApplicationListが選択されていたらそれを選択済みにする。
        /// </summary>
        /// <param name="i_appliList">選択済みにするApplicationリスト</param>
        /// <param name="i_nativeList">選択済みにするNativeAppリスト</param>
        /// <param name="i_buttonType">ボタンのタイプ</param>
        public void SetSelectApplication(List<Application> i_appliList, List<NativeApplication> i_nativeList, List<TargetPackageInfo> i_packageList,
                    Constants_ApplicationListCtrl.DisplayButtonType i_buttonType)
        {

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // Same as the two-argument overload with native applications and target packages
                // added; all four arguments are forwarded as given.
                AppListPage1.SetSelectApplication(i_appliList, i_nativeList, i_packageList, i_buttonType);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #region NewTaskFirstRadioButton
        /// <summary>
        /// InstallApplicationでNewTaskのラジオボタンを初期値にセット
        /// </summary>
        public void SetNewTaskFirstRadioButton()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {

                // Only sets the child's IsNewTask flag to true; nothing in this control sets it
                // back to false.
                AppListPage1.IsNewTask = true;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #region Reload
        /// <summary>
        /// 再読込
        /// </summary>
        public void Reload()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // Lets the host refresh the list on postbacks, since OnPreRender reloads only on
                // the first request.
                AppListPage1.Reload();
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #region SaveItem
        /// <summary>
        /// 選択Valueの保存
        /// </summary>
        public void SaveSelectItem()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // Saving is done entirely by AppListPage1; GetSelectItem below reads the child's
                // SelectedApplicationList rather than anything stored here.
                AppListPage1.SaveSelectItem();
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }
        /// <summary>
        /// 選択Valueの取得
        /// </summary>
        public List<Application> GetSelectItem()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            List<Application> appList = new List<Application>();
            try
            {
                // The empty list is replaced by the child's SelectedApplicationList, so the caller
                // gets whatever that property returns.
                appList = AppListPage1.SelectedApplicationList;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
            return appList;
        }
        #endregion
        #region DispErrorMessage
        /// <summary>
        /// エラーメッセージを表示する。
        /// </summary>
        public void DispErrorMessage(List<string> i_errMessageList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // The message list is handed to the child unchanged; how the messages are shown is
                // decided there.
                AppListPage1.DispErrorMessage(i_errMessageList);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #region VisibleErrorPanel
        /// <summary>
        /// エラーパネルの表示/非表示を制御
        /// </summary>
        public void VisibleErrorPanel(bool i_bool)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // The flag is forwarded as given; true and false both go to the child's error
                // panel.
                AppListPage1.VisibleErrorPanel(i_bool);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #region 表示項目（汎用）
        /// <summary>
        /// /// 画面上に表示されるリストから表示対象リストを指定します。
        /// 例)AppType.AllApplication or AppType.FragmentBundleの場合には以下をセットする。
        ///     VisibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.Status);
        ///     VisibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.AppName);
        ///     VisibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.VersionLevel);
        ///     VisibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.FileType);
        ///     VisibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.Other);
        ///     VisibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.ExecutableDevice);
        ///     VisibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.FileSize);
        ///     VisibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.UpdateDate);
        ///     VisibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.Location);
        ///     VisibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.ApplyingDevice);
        ///     VisibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.AccessRightGroup);
        ///     VisibleColumnList.Add(Constants_ApplicationListCtrl.dt_AppColumn.DescFile);
        /// </summary>
        public List<Constants_ApplicationListCtrl.dt_AppColumn> VisibleColumnList
        {
            // Write-only pass-through, like AppListType: assigning forwards the list to
            // AppListPage1 at once without storing it here.
            set { AppListPage1.VisibleColumnList = value; }
        }
        #endregion
        #region エラー画面表示
        /// <summary>
        /// エラー画面に表示処理後、エラー画面へ遷移する。
        /// </summary>
        /// <param name="i_message">エラー画面表示メッセージ</param>
        /// <param name="i_isWriteSystemLog">システムログ出力要否</param>
        /// <param name="i_ex">Exception</param>
        /// <returns>なし</returns>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            // Only a page implementing IPageChange can show the error screen; on any other page
            // this method writes its trace lines and nothing else, leaving the exception logged by
            // the caller and otherwise dropped.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            // エラー画面ページに遷移する
            if (Page is IPageChange)
            {
                ((IPageChange)Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
        }
        #endregion
        #endregion
    }
}
