/*
 * Shows a paged, sortable, filterable grid of WLS-type devices, queried with the current user ID,
 * together with each device's authentication type and last authentication test result. From it the
 * user can check devices, run an authentication test on one device, and move to the authentication
 * settings page. Page_Load regroups the two pagers and rebuilds the toolbar on every request, and
 * fills labels, filter choices and the default sort only on the first load. Postback handlers then
 * update the shared state, and OnPreRender rebinds the grid from it. Checked IDs, sort data and
 * test results live in session under keys prefixed by m_sessionkey, while filter criteria and
 * flags live in ViewState. Each handler calls saveCheckData before the rebind so that checks made
 * on the visible page reach the session list first.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device
{
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using System.Collections.Generic;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.ToolBar;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.DialogHelper;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using System.Data.SqlClient;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using System.Text;
using System.IO;

public partial class DamWLSAuthDeviceListCtrl : UserControl
{


    #region プロパティ

    /// <summary>
    /// L10N管理クラス
    /// </summary>
    private IL10nResourceManager resourceManager
    {
        // Returns the static adapter declared at the end of the class, so every instance and
        // request shares one adapter for all the localized strings looked up here.
        get
        {
            return m_resourceManager;
        }
    }

    /// <summary>
    /// Pagingコントロール
    /// </summary>
    PagingNavigators m_pagingNavis;

    /// <summary>
    /// 初期表示フラグ
    /// </summary>
    private bool m_initialFlag;

    /// <summary>
    /// 初期表示フラグ
    /// </summary>
    public bool InitialFlag
    {
        // Write-only from outside. When set to true before PreRender, OnPreRender sends the grid
        // and both pagers back to the first page before rebinding. The field is not kept in
        // ViewState, so it affects only the request in which it is set.
        set
        {
            m_initialFlag = value;
        }
    }

    /// <summary>
    /// Session取得用Key
    /// </summary>
    private string m_sessionkey = Constants_WlsAuthDeviceListCtrl.PAGE_SESSION_KEY;

    /// <summary>
    /// ユーザ ID
    /// </summary>
    private long UserID
    {
        get
        {
            // Reads the user ID held in the current HttpContext under "user id" and falls back to
            // 0 when it is absent. The value scopes every device query built in this control and
            // the device lookup for an authentication test.
            return HttpContextKey.GetLong(HttpContext.Current, "user id", 0L);
        }
    }

    /// <summary>
    /// Authenticateテスト結果一覧
    /// </summary>
    private Dictionary<string, Constants_WlsAuthDeviceListCtrl.RESULT> AuthResultList
    {
        get
        {
            // The dictionary is keyed by device ID as a decimal string, which is how the test
            // command handler and RowDataBound address it.
            Dictionary<string, Constants_WlsAuthDeviceListCtrl.RESULT> returnData = SessionAccesser.GetData(m_sessionkey + Constants_WlsAuthDeviceListCtrl.SESSION_AUTHRESULTLIST, this.Page) as Dictionary<string, Constants_WlsAuthDeviceListCtrl.RESULT>;

            // A missing entry, or one of another type since the cast uses as, yields a fresh empty
            // dictionary that is not stored. Changes made to it are kept only if they are assigned
            // back through the setter.
            if (returnData == null)
            {
                returnData = new Dictionary<string, Constants_WlsAuthDeviceListCtrl.RESULT>();
            }

            return returnData;
        }
        set
        {
            // Replaces the whole session entry. removeAuthResult_NotExistDevice stores its pruned
            // dictionary this way.
            SessionAccesser.SetData(m_sessionkey + Constants_WlsAuthDeviceListCtrl.SESSION_AUTHRESULTLIST, value, this.Page);
        }
    }

    /// <summary>
    /// フィルタ情報 使用フラグ
    /// </summary>
    private bool IsFilterApplay
    {
        get
        {
            bool returnData = false;

            // The is-check makes a missing or non-bool entry read as false, so the filter starts
            // out off on the first load.
            if (ViewState[Constants_WlsAuthDeviceListCtrl.VIEWSTATE_IS_FILTERAPPLAY] is bool)
            {
                returnData = (bool)ViewState[Constants_WlsAuthDeviceListCtrl.VIEWSTATE_IS_FILTERAPPLAY];
            }

            return returnData;
        }
        set
        {
            ViewState[Constants_WlsAuthDeviceListCtrl.VIEWSTATE_IS_FILTERAPPLAY] = value;
        }
    }

    /// <summary>
    /// フィルタ情報。
    /// </summary>
    private selectFilter FilterInfo
    {
        get
        {
            // Held in ViewState, so the criteria last only across postbacks of this page.
            // Cancelling sets them to null. An Apply with every field empty leaves them as they
            // were but turns IsFilterApplay off, and each reader in this control tests
            // IsFilterApplay before using them.
            return ViewState[Constants_WlsAuthDeviceListCtrl.VIEWSTATE_FILTERINFO] as selectFilter;
        }
        set
        {
            ViewState[Constants_WlsAuthDeviceListCtrl.VIEWSTATE_FILTERINFO] = value;
        }
    }

    /// <summary>
    /// Basic有効フラグ
    /// </summary>
    private bool EnableBasic
    {
        get
        {
            bool returnData = false;

            // Filled once from DamSetting on the first load and then carried in ViewState. A
            // missing value reads as false: the Basic filter choice is then hidden, and
            // getDataFromDB runs its extra Basic query when the NotSet auth type filter is
            // applied.
            if (ViewState[Constants_WlsAuthDeviceListCtrl.VIEWSTATE_ENABLEBASIC] is bool)
            {
                returnData = (bool)ViewState[Constants_WlsAuthDeviceListCtrl.VIEWSTATE_ENABLEBASIC];
            }

            return returnData;
        }
        set
        {
            ViewState[Constants_WlsAuthDeviceListCtrl.VIEWSTATE_ENABLEBASIC] = value;
        }
    }
    #endregion


    #region イベント処理

    /// <summary>
    /// 初期処理。
    /// </summary>
    /// <param name="e"></param>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
		// Starts the trace for this control type with the plugin's information XML file name,
		// before any later handler writes its Digest in and out lines.
		SrvcTrace.TraceStart( typeof(DamWLSAuthDeviceListCtrl), Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
    }

    /// <summary>
    /// ページロード時処理。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        try
        {
            #region paging control
            // ページャ設定
            m_pagingNavis = new PagingNavigators();
            // m_pagingNavis is a plain instance field that is not kept between requests, so both
            // navigators are regrouped on every request. Later code sets CurrentPage, ItemsPerPage
            // and TotalItems through this group, which reaches both pagers.
            m_pagingNavis.Add(asp_upperPagingNavigator);
            m_pagingNavis.Add(asp_lowerPagingNavigator);

            // ツールバー描画の禁止
            asp_upperPagingNavigator.RenderToolbarDiv = false;
            asp_lowerPagingNavigator.RenderToolbarDiv = false;
            #endregion
            // Only the first load fills labels, dropdown items, the default sort and EnableBasic.
            // EnableBasic must be set before initFilterSetting, which reads it to decide whether
            // to offer Basic. initSetting needs the navigator group built above to set the page
            // size.
            if (!IsPostBack)
            {
                initSetting();
                this.EnableBasic = DamSetting.GetEnableBasic();
                initFilterSetting();
            }
            
            // The toolbar buttons and the paging handler are attached on every request, postbacks
            // included, so the click and paging events of this postback find their handlers. The
            // reload flag is cleared right after, which lets OnPreRender bind the grid once.
            settingToolbar();
            eventSetting();

            // viewState初期化
            ViewState[ Constants_Common.VIEWSTATE_IS_RELOADLIST] = null;
        }
        catch (Exception ex)
        {
            // A failure during setup is traced and handed to RedirectErrorPage, which goes to the
            // system error page only when the host page supports IPageChange.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
        }
    }

    /// <summary>
    /// PreRender時イベント。
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        try
        {
            // Page_Load clears this flag on every request and createGridView sets it, so the grid
            // is bound at most once per request here. All postback handlers have run by this
            // point, so the bind sees their updated check list, sort, filter and page index.
            if (ViewState[ Constants_Common.VIEWSTATE_IS_RELOADLIST] == null)
            {
                // A host-set InitialFlag resets paging. PageIndex is zero-based and the
                // navigators' CurrentPage is one-based, hence 0 and 1.
                if (m_initialFlag)
                {
                    this.asp_grvWlsAuthDeviceList.PageIndex = 0;
                    this.m_pagingNavis.CurrentPage = 1;
                }
                createGridView();
            }

            // The summary panel follows the applied-filter flag, and the filter-area scripts are
            // rebuilt on every render from the current dropdown selection and the posted hidden
            // field.
            asp_pnlFilterSummary.Visible = IsFilterApplay;
            
            settingFilterStatus();
        }
        // 業務処理中のエラーの場合
        catch (SrvcDataBaseException srvcEx)
        {
            // Database errors raised by the rebind are traced with the service formatter and all
            // other errors with the general one. Both end at the system error page.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(srvcEx));
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, srvcEx);
        }
        catch (Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
        }
    }
   
    /// <summary>
    /// 初期値設定
    /// </summary>
    private void initSetting()
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        // ラベル等設定
        asp_lblWlsAuthDeviceListTitle.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_asp_lblWlsAuthDeviceListTitle");
        asp_imgDeviceListTop.ToolTip = resourceManager.GetL10nString("asp_imgListTop_ToolTip");

        asp_lblFilterTitle.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_asp_lblFilterTitle");
        asp_lnbSimpleInput.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_asp_lnbSimpleInput");
        asp_lblFilterApply.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_asp_lblFilterApply");
        asp_lblFilterDevName.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_asp_lblFilterDevName");
        asp_lblFilterLocation.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_asp_lblFilterLocation");
        asp_lblFilterIpv4.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_asp_lblFilterIpv4");
        asp_lblFilterIpv6.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_asp_lblFilterIpv6");
        asp_lblFilterAuthType.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_asp_lblFilterAuthType");
        asp_lblApplyTitle.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_asp_lblApplyTitle");
        asp_lblApplyFilterName.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_FilterSelect_Simple");
        asp_lnbFilterCancel.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_asp_lnbFilterCancel");

        // 表示数
        m_pagingNavis.ItemsPerPage = (PagingNavigator.ItemsCountOfPage)HttpContextKey.GetInt(HttpContext.Current, "paging page size", 5);

        // 初期ソート状態を設定
        SortData sortData = new SortData(
            Constants_Common.SORT_STATE_ASC,
            Constants_Common.SORT_CSSCLASS_UP,
            Constants_DeviceCreate.COLUMN_WLSAUTHLIST_DEVICENAME,
            2);
        // Every fresh load writes the default sort to session: ascending on the device name
        // column, sort index 2. This replaces any sort left from an earlier visit. Above it, the
        // page size comes from the HttpContext key "paging page size", defaults to 5 and is cast
        // to the navigator's ItemsCountOfPage enum.
        SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, this.Page);
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
    }

    /// <summary>
    /// フィルタ初期値設定
    /// </summary>
    private void initFilterSetting()
    {
        // Dropdown items are added only on the first load, and their positions carry meaning
        // elsewhere. In asp_drpFilterSelect, index 0 means no filter (see setFilterStatus). In
        // asp_drpFilterAuthType, 0 means no auth type criterion, then 1 NotSet, 2 NTLM, 3 SDL, 4
        // DA and 5 Basic, matching the switch in setFilterInfo.
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        // フィルタ有効無効
        asp_drpFilterSelect.Items.Add(new ListItem(resourceManager.GetL10nString("WLSAuthDeviceListCtrl_FilterSelect_None")));
        asp_drpFilterSelect.Items.Add(new ListItem(resourceManager.GetL10nString("WLSAuthDeviceListCtrl_FilterSelect_Simple")));
        
        // 認証方式
        asp_drpFilterAuthType.Items.Add(new ListItem(resourceManager.GetL10nString("WLSAuthDeviceListCtrl_Filter_AuthType_None")));
        asp_drpFilterAuthType.Items.Add(new ListItem(resourceManager.GetL10nString("WLSAuthDeviceListCtrl_Filter_AuthType_NotSet")));
        asp_drpFilterAuthType.Items.Add(new ListItem(resourceManager.GetL10nString("WLSAuthDeviceListCtrl_Filter_AuthType_NTLM")));
        asp_drpFilterAuthType.Items.Add(new ListItem(resourceManager.GetL10nString("WLSAuthDeviceListCtrl_Filter_AuthType_SDL")));
        asp_drpFilterAuthType.Items.Add(new ListItem(resourceManager.GetL10nString("WLSAuthDeviceListCtrl_Filter_AuthType_DA")));
        // Basic is appended last and only when it is enabled, so index 5 can be chosen only in
        // that case. Inserting an item earlier would shift every index that setFilterInfo maps.
        if (EnableBasic)
        {
            asp_drpFilterAuthType.Items.Add(new ListItem(resourceManager.GetL10nString("WLSAuthDeviceListCtrl_Filter_AuthType_Basic")));
        }

        // click時の処理
        string StrClick;
        // The simple-input link gets a client onclick script built from the JS_SIMPLEINPUT format,
        // with the filter settings div ID as its argument.
        StrClick = string.Format(Constants_Common.JS_SIMPLEINPUT, Constants_Common.CONTROL_FILTERSETTING_DIV);
        asp_lnbSimpleInput.Attributes.Add(Constants_Common.JS_ONCLICK, StrClick);

        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
    }


    /// <summary>
    /// イベント設定
    /// </summary>
    private void eventSetting()
    {
        // The handler is attached to the navigator group on every request, because Page_Load
        // recreates the group each time and no subscription survives a request.
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        // paging control
        m_pagingNavis.PagingChanged += new EventHandler(asp_pagingNavigator_PagingChanged);           

        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
    }

    /// <summary>
    /// toolbar設定
    /// </summary>
    private void settingToolbar()
    {
        // Adds three buttons: select all, clear all, and go to the authentication settings. After
        // binding, reSettingToolbar clears these and adds them again, giving the settings button
        // an image and a client script.
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        // Toolbar設定
        asp_toolBar.AddButton(new ToolBarButton( Constants_Common.TOOLBAR_SELECTALL,
            resourceManager.GetL10nString("ToolBar_SelectAll"),
            new EventHandler(selectAllButton_ClickEvent)));

        asp_toolBar.AddButton(new ToolBarButton(Constants_Common.TOOLBAR_CLEARALL,
            resourceManager.GetL10nString("ToolBar_ClearAll"),
            new EventHandler(clearAllButton_ClickEvent)));

        asp_toolBar.AddButton(new ToolBarButton(Constants_Common.TOOLBAR_SELECTDEVICE_AUTHSETTING,
            resourceManager.GetL10nString("Toolbar_SelectDevice_AuthSetting"), 
            new EventHandler(setWLSAuthButton_ClickEvent)));

        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
    }

    /// <summary>
    /// toolbar再設定
    /// </summary>
    private void reSettingToolbar()
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        // This runs after the grid is bound and its checks restored. Clearing first keeps the
        // buttons added in Page_Load from appearing twice.
        asp_toolBar.Clear();
        // Toolbar設定
        asp_toolBar.AddButton(new ToolBarButton(Constants_Common.TOOLBAR_SELECTALL,
            resourceManager.GetL10nString("ToolBar_SelectAll"),
            new EventHandler(selectAllButton_ClickEvent)));

        asp_toolBar.AddButton(new ToolBarButton(Constants_Common.TOOLBAR_CLEARALL,
            resourceManager.GetL10nString("ToolBar_ClearAll"),
            new EventHandler(clearAllButton_ClickEvent)));

        ToolBarButton toolCreate;
        toolCreate = new ToolBarButton(Constants_Common.TOOLBAR_SELECTDEVICE_AUTHSETTING,
            resourceManager.GetL10nString("Toolbar_SelectDevice_AuthSetting"),
            new EventHandler(setWLSAuthButton_ClickEvent));
        toolCreate.SetImageUrl(DamUIUtility.ImagePath(this.Page, Constants_Common.IMAGE_TOOLBAR_TRANSITION),
          ToolBarButton.ImagePosition.Right);

        // When some checked devices are not among the visible rows, the settings button asks for
        // confirmation in a warning dialog. Otherwise it gets the JS_NONCHECK_NOPOSTBACK script
        // formatted with the grid's client ID.
        if (checkAnyPages())
        {
            toolCreate.Script = DialogHelper.MakeConfirmScript(
               DialogHelper.Icon.Warning,
               resourceManager.GetL10nString("ToolBar_DeviceWlsSetting_ConfirmText_Multi"),
               DialogHelper.Button.Yes,
               false, null, null);
        }
        else
        {
            toolCreate.Script= string.Format(Constants_Common.JS_NONCHECK_NOPOSTBACK, this.asp_grvWlsAuthDeviceList.ClientID);
        
        }
        asp_toolBar.AddButton(toolCreate);

        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
    }

    /// <summary>
    /// チェック免除判定
    /// </summary>
    /// <returns></returns>
    private bool checkAnyPages()
    {
        // Returns true when the number of checked boxes on the visible page differs from the
        // number of IDs in the session list. createGridView calls setCheckData just before, so the
        // on-page count normally equals the listed IDs shown here. Example: five rows with IDs 3
        // and 9 checked against a session list of 3, 9 and 12 gives 2 versus 3, so true.
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        // 画面のチェック数とセッションのチェック数が異なる場合は確認対象
        bool retCheck = false;
        int checkCountNow = 0;
        foreach (GridViewRow gvr in asp_grvWlsAuthDeviceList.Rows)
        {
            if (gvr != null)
            {
                CheckBox controlCheck = (CheckBox)gvr.FindControl(Constants_WlsAuthDeviceListCtrl.CONTROL_ITEM_CHECKBOX_ID_CHECK);
                bool nowData = controlCheck.Checked;
                if (nowData)
                {
                    checkCountNow++;
                }
            }
        }
        int checkCountSession = 0;
        // A missing session list counts as zero checked devices.
        List<string> data = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page) as List<string>;
        if (data != null)
        {
            checkCountSession = data.Count;
        }

        if (checkCountNow != checkCountSession)
        {
            retCheck = true;
        }

        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
        return retCheck;
    }


    /// <summary>
    /// 全選択ボタンクリックイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void selectAllButton_ClickEvent(object sender, EventArgs e)
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        // Select all covers every device matching the current filter on every page, not only the
        // visible rows.
        selectAll(true);
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
    }

    /// <summary>
    /// 全解除ボタンクリックイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void clearAllButton_ClickEvent(object sender, EventArgs e)
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        // Clear all stores an empty list, which unchecks devices on every page.
        selectAll(false);
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
    }

    /// <summary>
    /// WLS設定ボタンクリック時処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void setWLSAuthButton_ClickEvent(object sender, EventArgs e)
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        try
        {
            // The checks on the visible page are saved first, so the session check list is
            // complete when ChangePage moves to the WLS settings page.
            saveCheckData();
            ((IPageChange)Page).ChangePage(Constants_Common.ChangePageID.WLS_WLSSETTING);

        }
        catch (System.Threading.ThreadAbortException)
        {
        }
        catch (Exception ex)
        {
            // The ThreadAbortException catch above is silent, so that exception is not sent to the
            // error page. Any other exception is traced here and redirected.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
        }
    }

    /// <summary>
    /// 全選択・全解除処理
    /// </summary>
    /// <param name="i_isChecked"></param>
    private void selectAll(bool i_isChecked)
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        try
        {
            // チェックリストを作成
            List<string> checkList = new List<string>();
            // Checking all runs the same query as the grid: getDataFromDB with the current filter,
            // plus its extra Basic query when that applies. The list therefore holds device IDs
            // from all pages. Unchecking leaves the new list empty. Null entries in the query
            // result are skipped.
            if (i_isChecked)
            {
                List<Device> deviceList = getDataFromDB();
                foreach (Device targetInfo in deviceList)
                {
                    if (targetInfo != null)
                    {
                        checkList.Add(targetInfo.DeviceID.ToString());
                    }
                }
            }
            // セッションにチェックをセット
            SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, checkList, this.Page);
        }
        // 業務処理中のエラーの場合
        catch (SrvcDataBaseException srvcEx)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(srvcEx));
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, srvcEx);
        }
        catch (Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
        }
    }

    /// <summary>
    /// フィルタ表示判定処理
    /// </summary>
    private void settingFilterStatus()
    {
        // The expand script is registered first. The literal is then filled either with the script
        // that disables the filter links or with the script that sets the input area's open or
        // closed state.
        setFilterDetailClickScript();
        setFilterStatus();
    }

    /// <summary>
    /// フィルタ表示判定処理
    /// </summary>
    private void setFilterDetailClickScript()
    {
        // Wraps JS_FUNCTION_SETSIMPLEEXPAND between the common script start and end markers.
        // RegisterStartupScript with a fixed type and key emits the block only once per page, even
        // if it is called again.
        StringWriter sw = new StringWriter(new StringBuilder());

        sw.WriteLine(Constants_Common.JS_TEXT_START);
        sw.WriteLine(Constants_WlsAuthDeviceListCtrl.JS_FUNCTION_SETSIMPLEEXPAND);
        sw.WriteLine(Constants_Common.JS_TEXT_END);

        sw.Flush();

        this.Page.ClientScript.RegisterStartupScript(this.GetType(), Constants_Common.JS_SIMPLEEXPANDKEY, sw.ToString());
    }


    /// <summary>
    /// フィルタ表示判定処理
    /// </summary>
    private void setFilterStatus()
    {
        // Index 0 is the no-filter choice that initFilterSetting adds first. In that case the
        // Apply and simple-input links each get the JS_DISABLED_BUTTON script by client ID, and
        // the input area state is not restored.
        if (asp_drpFilterSelect.SelectedIndex == 0)
        {
            StringWriter sw = new StringWriter( new StringBuilder());

            sw.WriteLine(Constants_Common.JS_TEXT_START);
            // フィルター無しを選択時ボタンを閉じる
            sw.WriteLine(string.Format(Constants_WlsAuthDeviceListCtrl.JS_DISABLED_BUTTON, this.asp_lnbFilterApply.ClientID));
            sw.WriteLine(string.Format(Constants_WlsAuthDeviceListCtrl.JS_DISABLED_BUTTON, this.asp_lnbSimpleInput.ClientID));
            sw.WriteLine(Constants_Common.JS_TEXT_END);

            sw.Flush();

            // Setting Text replaces any earlier content of the literal, so only one branch's
            // script is rendered.
            this.asp_litJScript.Text = sw.ToString();
        }
        else
        {
            setFilterInputStatus();
        }
    }

    /// <summary>
    /// フィルタ表示判定処理
    /// </summary>
    private void setFilterInputStatus()
    {
        StringWriter sw = new StringWriter( new StringBuilder());
        sw.WriteLine(Constants_Common.JS_TEXT_START);

        bool bIsOpen = true;

        // The browser posts this hidden field back. On the first load it is absent (null), which
        // keeps bIsOpen true and renders the input area expanded. Only the exact
        // FILTER_INPUTAREA_CLOSE value collapses the area; any other value opens it.
        string backupValue = this.Page.Request.Form[ Constants_WlsAuthDeviceListCtrl.CONTROL_HIDDENITEM_BACKUP_SIMPLEEXPAND];

        if (backupValue != null)
        {
            if (backupValue == Constants_WlsAuthDeviceListCtrl.FILTER_INPUTAREA_CLOSE)
            {
                bIsOpen = false;
            }
        }

        // Each branch sets the class name and the display style, and writes the matching state
        // back into the hidden value. The state is therefore carried to the next postback.
        if (bIsOpen)
        {
            sw.WriteLine(string.Format(Constants_WlsAuthDeviceListCtrl.JS_ELEMENT_SET_CLASSNAME,Constants_WlsAuthDeviceListCtrl.CSS_DETAIL_OPEN));
            sw.WriteLine(string.Format(Constants_WlsAuthDeviceListCtrl.JS_ELEMENT_SET_STYLE_DISPLAY,Constants_Common.JS_BLOCK));
            sw.WriteLine(string.Format(Constants_WlsAuthDeviceListCtrl.JS_ELEMENT_SET_VALUE,Constants_WlsAuthDeviceListCtrl.FILTER_INPUTAREA_EXPAND));
        }
        else
        {
            sw.WriteLine(string.Format(Constants_WlsAuthDeviceListCtrl.JS_ELEMENT_SET_CLASSNAME, Constants_WlsAuthDeviceListCtrl.CSS_DETAIL_CLOSE));
            sw.WriteLine(string.Format(Constants_WlsAuthDeviceListCtrl.JS_ELEMENT_SET_STYLE_DISPLAY, Constants_Common.JS_NONE));
            sw.WriteLine(string.Format(Constants_WlsAuthDeviceListCtrl.JS_ELEMENT_SET_VALUE, Constants_WlsAuthDeviceListCtrl.FILTER_INPUTAREA_CLOSE)); 
        }

        sw.WriteLine(Constants_Common.JS_TEXT_END);

        sw.Flush();
        this.asp_litJScript.Text = sw.ToString();
    }

    /// <summary>
    /// フィルタ キャンセルボタンクリック時処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void asp_lnbFilterCancel_Click(Object sender, EventArgs e)
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        try
        {
            // リストのチェック状態をセッションに保持
            saveCheckData();
            // Cancelling turns the filter off and drops the criteria, so PreRender reloads the
            // grid unfiltered. The entered text and the dropdown choices stay in their controls.
            this.IsFilterApplay = false;
            this.FilterInfo = null;
        }
        catch (Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
        }
    }

    /// <summary>
    /// フィルタ入力 適用ボタンクリック時処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void asp_lnbFilterApply_Click(Object sender, EventArgs e)
    {
        // Check states are saved before the filter changes, because after the rebind the visible
        // rows may be different devices.
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        try
        {
            // リストのチェック状態をセッションに保持
            saveCheckData();

            // 検索条件を保持
            setFilterInfo();
        }
        catch (Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
        }
    }

    /// <summary>
    /// フィルタ入力SelectedIndexChanged時処理。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void asp_drpFilterSelect_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the filter dropdown only saves the checks on the current page; it does not
        // change the applied filter. During PreRender, setFilterStatus reads the new index to
        // disable the filter links or restore the input area.
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        try
        {
            // リストのチェック状態をセッションに保持
            saveCheckData();
        }
        catch (Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
        }

    }

    /// <summary>
    /// フィルタ情報設定処理
    /// </summary>
    private void setFilterInfo()
    {
        // フィルタ使用判定
        bool IsUseFilter = false;

        // フィルタ情報の登録ワード作成
        StringBuilder filterName = new StringBuilder();

        // フィルタ情報作成
        selectFilter fi = new selectFilter();
        // Each non-empty text box turns on its own criterion flag. It also adds a tooltip
        // fragment, made by formatting its localized resource string with the entered text.
        // Whitespace-only input counts as a value, since only null or empty is tested.
        if (!String.IsNullOrEmpty(asp_txtFilterDevName.Text))
        {
            fi.ChkDeviceName = true;
            fi.DeviceName = asp_txtFilterDevName.Text;

            IsUseFilter = true;
            filterName.Append( string.Format( resourceManager.GetL10nString("WLSAuthDeviceList_FilterToolTip_DeviceName"), asp_txtFilterDevName.Text));
        }
        if (!String.IsNullOrEmpty(asp_txtFilterLocation.Text))
        {
            fi.ChkLocation = true;
            fi.Location = asp_txtFilterLocation.Text;

            IsUseFilter = true;
            filterName.Append(string.Format(resourceManager.GetL10nString("WLSAuthDeviceList_FilterToolTip_Location"), asp_txtFilterLocation.Text));
        }
        if (!String.IsNullOrEmpty(asp_txtFilterIpv4.Text))
        {
            fi.ChkIpAddress = true;
            fi.IPAddress = asp_txtFilterIpv4.Text;

            IsUseFilter = true;
            filterName.Append(string.Format(resourceManager.GetL10nString("WLSAuthDeviceList_FilterToolTip_Ipv4Address"), asp_txtFilterIpv4.Text));
        }
        if (!String.IsNullOrEmpty(asp_txtFilterIpv6.Text))
        {
            fi.ChkIpv6Address = true;
            fi.IPv6Address = asp_txtFilterIpv6.Text;

            IsUseFilter = true;
            filterName.Append(string.Format(resourceManager.GetL10nString("WLSAuthDeviceList_FilterToolTip_Ipv6Address"), asp_txtFilterIpv6.Text));
        }
        // Any auth type choice except index 0 adds a criterion. Index 1 (NotSet) falls to the
        // default branch and filters on WlsAuthType.Unknown with the NotSet label. For example,
        // index 3 filters on Sdl with the SDL label, and index 5 exists only when Basic is
        // enabled.
        if (asp_drpFilterAuthType.SelectedIndex != 0)
        {
            WlsAuthType authType = WlsAuthType.Unknown;
            string authTypeString = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_Filter_AuthType_NotSet");
            switch (asp_drpFilterAuthType.SelectedIndex)
	        {
                case 3:
                    authType = WlsAuthType.Sdl;
                    authTypeString = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_Filter_AuthType_SDL");
                    break;
                case 2:
                    authType = WlsAuthType.Ntlm;
                    authTypeString = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_Filter_AuthType_NTLM");
                    break;
                case 4:
                    authType = WlsAuthType.Da;
                    authTypeString = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_Filter_AuthType_DA");
                    break;
                case 5:
                    authType = WlsAuthType.Basic;
                    authTypeString = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_Filter_AuthType_Basic");
                    break;
                // IndexがNotSetの場合はNone
                case 1:
                default:
                    break;
	        }
            fi.ChkWlsAuthType = true;
            fi.WlsAuthType = authType;

            IsUseFilter = true;
            filterName.Append(string.Format(resourceManager.GetL10nString("WLSAuthDeviceList_FilterToolTip_AuthType"), authTypeString));
        }


        // The filter counts as applied only when at least one criterion was set. Otherwise the
        // flag is cleared and the tooltip emptied, but FilterInfo stays as it was; readers ignore
        // it because they test IsFilterApplay first.
        if (IsUseFilter)
        {
            this.FilterInfo = fi;
            this.IsFilterApplay = true;

            string tooltipString = filterName.ToString();
            // INT_TWO characters are trimmed from the end of the joined tooltip. The string must
            // be at least that long, or Remove throws and the Apply handler sends the user to the
            // error page.
            if (!string.IsNullOrEmpty(tooltipString))
            {
                // フィルタのみが登録されている場合、末文が区切り文字になっている為消す
                string applyFilterName = tooltipString.Remove(tooltipString.Length - Constants_Common.INT_TWO, Constants_Common.INT_TWO);

                asp_lblApplyFilterName.ToolTip = applyFilterName;
            }
        }
        else
        {
            this.IsFilterApplay = false;
            asp_lblApplyFilterName.ToolTip = string.Empty;
        }
    }


    /// <summary>
    /// 一覧表表示メソッド
    /// </summary>
    private void createGridView()
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        try
        {
            // The reload flag is set before the query, so the guard in OnPreRender treats the grid
            // as bound for this request even if binding fails.
            this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = true;

            // GridViewのデータを取得
            DataView dv =
                getDataView();
            // A null view leaves the grid, the pager counts and the toolbar as they were.
            // Otherwise TotalItems takes the view's row count, which RowDataBound resets to 0 when
            // it meets the dummy row.
            if (dv != null)
            {
                m_pagingNavis.TotalItems = dv.Count;

                // GridView件数設定
                asp_grvWlsAuthDeviceList.PageSize =
                    Convert.ToInt32(m_pagingNavis.ItemsPerPage);
                // PageSize follows the navigators' ItemsPerPage value, so the GridView's own
                // paging slices the view into the same pages the navigators show.
                asp_grvWlsAuthDeviceList.DataSource = dv;
                // Binding raises RowDataBound for each row. Checks and the toolbar are applied
                // only afterwards, because the row checkboxes exist only once bound and
                // checkAnyPages counts the restored checks.
                asp_grvWlsAuthDeviceList.DataBind();

                // チェック状態をセット
                setCheckData();
                // ToolBarを再設定
                reSettingToolbar();
            }
        }
        // 業務処理中のエラーの場合
        catch (SrvcDataBaseException srvcEx)
        {
            // Errors are traced here and rethrown, so the handlers in OnPreRender decide on the
            // error page.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(srvcEx));
            throw;
        }
        catch (Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            throw;
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
        }
    }


    /// <summary>
    /// グリッドビュー用のデータを取得。
    /// </summary>
    /// <returns></returns>

    private DataView getDataView()
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        DataView retDataView = null;

        try
        {
            #region ソート情報
            // A missing sort entry is replaced by the same default that initSetting writes, and it
            // is stored. Later reads, including the header highlight in RowDataBound, then find
            // it.
            SortData sortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page) as SortData;
            if (sortData == null)
            {
                sortData = new SortData(
                        Constants_Common.SORT_STATE_ASC,
                        Constants_Common.SORT_CSSCLASS_UP,
                        Constants_DeviceCreate.COLUMN_WLSAUTHLIST_DEVICENAME,
                        2);
                SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, this.Page);
            }
            #endregion

            // 条件を組み立ててDBからリストを取得
            List<Device> deviceList = getDataFromDB();

            //　不正な情報を削除
            removeAuthResult_NotExistDevice();
            // Both prunes run before the view is built. Results for devices that the ID query no
            // longer returns are dropped from session. Checks are reduced to devices in the list
            // just fetched, so applying a filter loses the checks on devices it hides.
            removeCheckState_NotExistDevice(deviceList);

            // リスト内データを画面表示用に整形しDataSetData取得
            DeviceGridView devData = new DeviceGridView();
            // DeviceGridView turns the sort data, the devices, the current results dictionary and
            // EnableBasic into the DataView that the grid binds to.
            retDataView = devData.CreateWlsAuthDeviceListGridView(
                    sortData,
                    this.Page,
                    deviceList,
                    this.AuthResultList,
                    this.EnableBasic);


        }
        // 業務処理中のエラーの場合
        catch (SrvcDataBaseException srvcEx)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(srvcEx));
            throw;
        }
        catch (Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            throw;
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
        }
        return retDataView;
    }


    /// <summary>
    /// 不正な情報を削除する。
    /// </summary>
    private void removeAuthResult_NotExistDevice()
    {
        // Treats the result keys as device IDs, asks the database which of them still exist for
        // this user ID, and copies only those entries into a new dictionary that replaces the
        // session one. Example: results for 4 and 8, with only 8 returned, leave a dictionary
        // holding 8. A key that is not a number makes deviceIdConverter throw.
        List<string> tagerList = new List<string>(AuthResultList.Keys);
        List<string> existList = targetListIsInDB(tagerList);
        Dictionary<string, Constants_WlsAuthDeviceListCtrl.RESULT> newAuthResultList = new Dictionary<string, Constants_WlsAuthDeviceListCtrl.RESULT>();
        foreach (string existDeviceId in existList)
        {
            if (AuthResultList.ContainsKey(existDeviceId))
            {
                newAuthResultList[existDeviceId] = AuthResultList[existDeviceId];
            }
        }
        this.AuthResultList = newAuthResultList;
    }

    /// <summary>
    /// 不正な情報を削除する。
    /// </summary>
    /// <param name="i_deviceList">装置リスト</param>
    private void removeCheckState_NotExistDevice(List<Device> i_deviceList)
    {
        // CreateKeyList gives the ID strings of the given devices. The session check list is
        // filtered against them, keeping its own order, and written back. When the session had no
        // list, an empty one is stored.
        DamUIUtility damutility = new DamUIUtility();
        // 装置リスト(画面に出力されるもの)
        List<string> deviceIdList = damutility.CreateKeyList(i_deviceList);
        // セッションからチェック状態を取得
        List<string> checkStatusList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page) as List<string>;
        if (checkStatusList == null)
        {
            checkStatusList = new List<string>();
        }

        List<string> existCheckList = new List<string>();
        // 画面に出力される装置のみをチェック
        foreach (string checkDeviceId in checkStatusList)
        {
            if (deviceIdList.Contains(checkDeviceId))
            {
                existCheckList.Add(checkDeviceId);
            }
        }
        SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList,
                   existCheckList, this.Page);

    }

    /// <summary>
    /// DataBindTime時処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void asp_grvWlsAuthDeviceList_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());

        try
        {
            #region headerの場合
            // Header links get localized texts. Each FindControl must find its LinkButton, or the
            // assignment throws and the handler redirects to the error page.
            if (e.Row.RowType.Equals(DataControlRowType.Header))
            { 
                // L10N対応
                LinkButton controlName = (LinkButton)e.Row.FindControl(Constants_WlsAuthDeviceListCtrl.CONTROL_HEADER_LINKBUTTON_ID_NAME);
                LinkButton controlIPAddress = (LinkButton)e.Row.FindControl(Constants_WlsAuthDeviceListCtrl.CONTROL_HEADER_LINKBUTTON_ID_IPADDRESS);
                LinkButton controlIPv6Address = (LinkButton)e.Row.FindControl(Constants_WlsAuthDeviceListCtrl.CONTROL_HEADER_LINKBUTTON_ID_IPV6ADDRESS);
                LinkButton controlLocation = (LinkButton)e.Row.FindControl(Constants_WlsAuthDeviceListCtrl.CONTROL_HEADER_LINKBUTTON_ID_LOCATION);
                LinkButton controlAuthType = (LinkButton)e.Row.FindControl(Constants_WlsAuthDeviceListCtrl.CONTROL_HEADER_LINKBUTTON_ID_AUTHTYPE);
                LinkButton controlAuthResult = (LinkButton)e.Row.FindControl(Constants_WlsAuthDeviceListCtrl.CONTROL_HEADER_LINKBUTTON_ID_AUTHRESULT);
                controlName.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_asp_lnbName");
                controlIPAddress.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_asp_lnbIP");
                controlIPv6Address.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_asp_lnbIPV6");
                controlLocation.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_asp_lnbLocation");
                controlAuthType.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_asp_lnbSetAuthType");
                controlAuthResult.Text = resourceManager.GetL10nString("WLSAuthDeviceListCtrl_asp_lnbResult");

                // ソート情報の取得
                SortData sortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page) as SortData;
                if (sortData != null)
                {
                    // The sort CSS class marks the header cell of the sorted column. Sort indexes
                    // 9 and 10 are shown in cells 4 and 5, and every other index is used directly
                    // as the cell position, so the default index 2 marks cell 2.
                    int columnIndex = sortData.SortIndex;
                    if (columnIndex == 9)
                    {
                        columnIndex = 4;
                    }
                    else if (columnIndex == 10)
                    {
                        columnIndex = 5;
                    }
                    e.Row.Cells[columnIndex].CssClass = sortData.SortCss;
                }
            #endregion
            }
            #region rowの場合
            else if (e.Row.RowType.Equals(DataControlRowType.DataRow))
            {
                // 行が存在しない場合の出力を非表示に
                if (string.Compare((((Label)e.Row.FindControl(Constants_WlsAuthDeviceListCtrl.CONTROL_ITEM_LABEL_ID)).Text),
                    (Constants_Common.string_DummyRow)) == 0)
                {
                    // The dummy row is hidden and the total reset to 0, which overrides the count
                    // createGridView took from the view, so the pagers show no items.
                    e.Row.Visible = false;
                    m_pagingNavis.TotalItems = 0;
                }
                else
                {
                    // Device.DevIDを取得
                    string targetID = ((Label)e.Row.FindControl(Constants_WlsAuthDeviceListCtrl.CONTROL_ITEM_LABEL_ID)).Text;
                    Label authTypeValue = (Label)e.Row.FindControl(Constants_WlsAuthDeviceListCtrl.CONTROL_ITEM_LABEL_ID_AUTHTYPE_VALUE);

                    // テスト認証の設定値が入力されているかチェック
                    LinkButton controlTestAuth = (LinkButton)e.Row.FindControl(Constants_WlsAuthDeviceListCtrl.CONTROL_ITEM_LINKBUTTON_ID_TESTAUTH);
                    controlTestAuth.Text = resourceManager.GetL10nString("Button_AuthenticationTest");
                    // The numeric auth type value in the row's label decides whether a test can
                    // run. A value of 0 disables the test link. Any other value gives the link the
                    // device ID as the command argument that RowCommand parses. Text that is not
                    // an integer throws and leads to the error page.
                    int authvalue = Int32.Parse(authTypeValue.Text);
                    if (authvalue.Equals(0))
                    {
                        controlTestAuth.Enabled = false;
                    }
                    else
                    {
                        controlTestAuth.CommandArgument = targetID;
                    }
                    // 前回認証結果セット
                    Dictionary<string, Constants_WlsAuthDeviceListCtrl.RESULT> authResultList = this.AuthResultList;
                    // Only NG and AUTH_RESTRICTED results give the result label the failure CSS
                    // class. OK, or no stored result, leaves its default styling.
                    if (authResultList.ContainsKey(targetID))
                    {
                        if (    authResultList[targetID].Equals(Constants_WlsAuthDeviceListCtrl.RESULT.NG)
                            ||  authResultList[targetID].Equals(Constants_WlsAuthDeviceListCtrl.RESULT.AUTH_RESTRICTED))
                        {
                            Label controlResult = (Label)e.Row.FindControl(Constants_WlsAuthDeviceListCtrl.CONTROL_ITEM_LABEL_ID_AUTHRESULT);
                            controlResult.CssClass = Constants_WlsAuthDeviceListCtrl.FAILER_CSS;
                        }
                    }
                }
            }
            #endregion
        }
        catch (Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
        }
    }

    /// <summary>
    /// RowCommand時のイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void asp_grvWlsAuthDeviceList_RowCommand(Object sender, GridViewCommandEventArgs e)
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        try
        {
            // リストのチェック状態をセッションに保持
            saveCheckData();

            #region テスト認証
            // テストボタン押下時の処理
            if (string.Compare( e.CommandName ,Constants_WlsAuthDeviceListCtrl.COMMAND_NAME_TESTAUTHENTICATION) == 0)
            {
                // The device ID comes from the CommandArgument that RowDataBound set on the test
                // link, and it must parse as a 64-bit integer.
                long deviceId = Int64.Parse(((LinkButton)e.CommandSource).CommandArgument);
                Dictionary<string, Constants_WlsAuthDeviceListCtrl.RESULT> authResults = this.AuthResultList;

                // The result starts as UnsupportedDevice and stays so when no authentication info
                // is found or its current type is Unknown. In that case no check runs, the switch
                // records nothing, and any earlier result for the device is left in place.
                Constants_Common.TestAuthResult ret = Constants_Common.TestAuthResult.UnsupportedDevice;

                DeviceLogic logic = new DeviceLogic();

                DeviceAuthentication device = logic.GetUsingAuthInfo(deviceId, this.UserID);
                
                // AuthType.None
                if (device != null && device.UseNowAuthType !=  WlsAuthType.Unknown)
                {
                    ret = logic.AuthenticationCheck(device);
                }

                // OK, AccessRestricted and NG are written under the device ID string into the
                // dictionary read from AuthResultList. Any other result is not recorded.
                switch (ret)
                {
                    case Constants_Common.TestAuthResult.OK:
                        authResults[deviceId.ToString()] = Constants_WlsAuthDeviceListCtrl.RESULT.OK;
                        break;

                    case Constants_Common.TestAuthResult.AccessRestricted:
                        authResults[deviceId.ToString()] = Constants_WlsAuthDeviceListCtrl.RESULT.AUTH_RESTRICTED;
                        break;

                    case Constants_Common.TestAuthResult.NG:
                        authResults[deviceId.ToString()] = Constants_WlsAuthDeviceListCtrl.RESULT.NG;
                        break;

                    default:
                        break;
                }
            }
            #endregion
            #region ソート
            else
            {
                #region ソート情報
                // Any command other than the test is handled as a sort request whose argument is a
                // column index; a non-numeric argument throws and leads to the error page. Without
                // stored sort data nothing is sorted, yet the grid still returns to the first
                // page.
                SortData sortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page) as SortData;
                #endregion
                // 取得したソート情報が存在しない場合はソート実行しない
                if (sortData != null)
                {
                    // ソート実行
                    SortFunction sortFunction = new SortFunction();
                    // SortFunction.Change updates sortData in place through ref, using the column
                    // index and the command name. The result is then written back to session.
                    sortFunction.Change(Convert.ToInt32(e.CommandArgument.ToString()), e.CommandName, ref sortData);

                    // 次回以降保持するため、ソート情報をSessionにセット
                    SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, this.Page);
                }
                this.asp_grvWlsAuthDeviceList.PageIndex = 0;
                this.m_pagingNavis.CurrentPage = 1;
            }
            #endregion
        }
        // 業務処理中のエラーの場合
        catch (SrvcDataBaseException srvcEx)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(srvcEx));
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, srvcEx);
        }
        catch (Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
        }
    }

    /// <summary>
    /// ページング変更時のイベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void asp_pagingNavigator_PagingChanged(object sender, EventArgs e)
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        try
        {
            // Only a PagingNavigator sender is handled. Checks are saved before the switch because
            // the visible rows are about to change. The one-based CurrentPage becomes the
            // zero-based PageIndex (page 3 gives index 2), and a CurrentPage of 0 leaves the index
            // unchanged.
            PagingNavigator pagingNavigator = sender as PagingNavigator;
            if (pagingNavigator != null)
            {
                // リストのチェック状態をセッションに保持
                saveCheckData();

                if (pagingNavigator.CurrentPage != 0)
                {
                    asp_grvWlsAuthDeviceList.PageIndex = pagingNavigator.CurrentPage - 1;
                }
            }
        }
        catch (Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
        }
    }
    #endregion

    #region private メソッド

    /// <summary>
    /// DB条件設定
    /// </summary>
    /// <returns>オブジェクト</returns>
    private DeviceFilter getFilterInfo()
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());

        // 検索条件オブジェクト作成
        DeviceFilter deviceFilter = new DeviceFilter();

        // Every grid query is limited by the current user ID, requests authentication data and
        // targets WLS devices. The stored criteria are attached only while the filter is applied.
        deviceFilter.iQUserID = this.UserID;
        deviceFilter.GetAuthenticate = true;

        // 装置のみ対象
        deviceFilter.DevType = DeviceTargetType.WLS;

        // フィルタ情報が有った場合の検索条件付加
        if (IsFilterApplay)
        {
            deviceFilter.FilterInfo = this.FilterInfo;
        }

        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());

        return deviceFilter;
    }

    /// <summary>
    /// DB条件設定
    /// </summary>
    /// <returns>オブジェクト</returns>
    private DeviceFilter getBasicAuthFilterInfo()
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());

        // 検索条件オブジェクト作成
        DeviceFilter deviceFilter = new DeviceFilter();

        deviceFilter.iQUserID = this.UserID;
        deviceFilter.GetAuthenticate = true;

        // 装置のみ対象
        deviceFilter.DevType = DeviceTargetType.WLS;

        // フィルタ情報が有った場合の検索条件付加
        if (IsFilterApplay)
        {
            // A new selectFilter is filled from the stored one, so the auth type can be forced to
            // Basic without altering the criteria held in ViewState. The name, location and
            // address criteria carry over unchanged.
            selectFilter selectFilterInfo = this.FilterInfo;
            deviceFilter.FilterInfo = new selectFilter();
            deviceFilter.FilterInfo.ChkDeviceName = selectFilterInfo.ChkDeviceName;
            deviceFilter.FilterInfo.DeviceName = selectFilterInfo.DeviceName;
            deviceFilter.FilterInfo.ChkLocation = selectFilterInfo.ChkLocation;
            deviceFilter.FilterInfo.Location = selectFilterInfo.Location;
            deviceFilter.FilterInfo.ChkIpAddress = selectFilterInfo.ChkIpAddress;
            deviceFilter.FilterInfo.IPAddress = selectFilterInfo.IPAddress;
            deviceFilter.FilterInfo.ChkIpv6Address = selectFilterInfo.ChkIpv6Address;
            deviceFilter.FilterInfo.IPv6Address = selectFilterInfo.IPv6Address;
            deviceFilter.FilterInfo.ChkWlsAuthType = true;
            deviceFilter.FilterInfo.WlsAuthType = WlsAuthType.Basic;
        }

        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());

        return deviceFilter;
    }

    /// <summary>
    /// DB条件設定
    /// </summary>
    /// <returns>オブジェクト</returns>
    private List<Device> getDataFromDB()
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());

        List<Device> deviceList = new List<Device>();

        try
        {
            // The list starts out empty. Query exceptions are traced and rethrown to the caller.
            DeviceLogic deviceLogic = new DeviceLogic();

            // フィルタ情報の取得
            DeviceFilter deviceFilter = getFilterInfo();

            // リスト取得
            deviceList = deviceLogic.GetDeviceList(deviceFilter);
            // When a filter on auth type None is applied and Basic is disabled, a second query
            // fetches the same criteria restricted to Basic devices and appends them. Those
            // devices therefore still appear even though Basic is not offered as a filter choice.
            // Without an auth type in the filter the first query already holds them.
            if (IsFilterApplay && this.FilterInfo.ChkWlsAuthType && this.FilterInfo.WlsAuthType.Equals(WlsAuthType.Unknown) && !this.EnableBasic)
            {
                DeviceFilter basicAuthDeviceFilter = getBasicAuthFilterInfo();

                // 取得リスト2回目(Basic認証装置)
                List<Device> basicAuthDeviceList = deviceLogic.GetDeviceList(basicAuthDeviceFilter);

                // The Basic devices are appended after the devices from the first query, and the
                // combined list goes to the grid and to select all.
                deviceList.AddRange(basicAuthDeviceList);
            }
        }
        // 業務処理中のエラーの場合
        catch (SrvcDataBaseException srvcEx)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(srvcEx));
            throw;
        }
        catch (Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            throw;
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
        }
        return deviceList;
    }

    /// <summary>
    /// チェック状態設定
    /// </summary>
    private void setCheckData()
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());

        // チェックリストをセッションから取得
        List<string> checkList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page) as List<string>;

        // セッションにデータがある場合、チェック設定
        if (checkList != null)
        {
            // 全行チェック
            foreach (GridViewRow gvr in this.asp_grvWlsAuthDeviceList.Rows)
            {
                // 空行の場合は何もしない
                if (gvr != null)
                {
                    // A row whose ID is in the session list gets its box checked. Other rows are
                    // left as bound, and nothing changes when there is no session list.
                    string targetID = ((Label)gvr.FindControl(Constants_WlsAuthDeviceListCtrl.CONTROL_ITEM_LABEL_ID)).Text;
                    if (checkList.Contains( targetID))
                    {
                        ((CheckBox)gvr.FindControl(Constants_WlsAuthDeviceListCtrl.CONTROL_ITEM_CHECKBOX_ID_CHECK)).Checked = true;
                    }
                }
            }
        }

        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
    }

    /// <summary>
    /// チェック状態取得
    /// </summary>
    private void saveCheckData()
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        // セッションから一覧情報を取得
        List<string> checkList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page) as List<string>;
        if (checkList == null)
        {
            checkList = new List<string>();
        }
        // 全行チェック
        foreach (GridViewRow gvr in this.asp_grvWlsAuthDeviceList.Rows)
        {
            // 空行の場合は何もしない
            if (gvr != null)
            {
                // Merges the visible page into the session list. A checked row's ID is added if
                // missing, an unchecked row's ID is removed if present, and IDs from other pages
                // are kept. Example: the list {3, 7}, with row 7 unchecked and row 9 checked,
                // becomes {3, 9}.
                string targetID = ((Label)gvr.FindControl(Constants_WlsAuthDeviceListCtrl.CONTROL_ITEM_LABEL_ID)).Text;

                bool bItemChecked =
                    ((CheckBox)gvr.FindControl(Constants_WlsAuthDeviceListCtrl.CONTROL_ITEM_CHECKBOX_ID_CHECK)).Checked;
                bool bContains =
                    checkList.Contains(targetID);

                if (!bItemChecked && bContains != false)
                {
                    checkList.Remove(targetID);
                }
                else if (bItemChecked && !bContains)
                {
                    checkList.Add(targetID);
                }
            }

        }
        
        // ダミー行があったら消しておく
        if (checkList.Count != 0)
        {
            // The merged list is replaced by the IDs the database still returns for this user ID,
            // which drops IDs that no longer exist. An empty list is stored without a query.
            checkList =
                targetListIsInDB(checkList);
        }
        

        // チェックリストをセッションに保存
        SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList,
                   checkList, this.Page);
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
    }

    
    /// <summary>
    /// Listが現在のDBの中に存在するかどうか？ 存在しない問い合わせを誤認していたらListから除く
    /// </summary>
    /// <param name="i_targetList">対象Key1</param>
    /// <returns>結果</returns>
    private List<string> targetListIsInDB(List<string> i_targetList)
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());

        // 比較用取得。
        DeviceLogic deviceLogic = new DeviceLogic();
        // Unlike the grid query, this filter has no device type and no criteria, only the user ID,
        // the authentication flag and the ID list. It therefore confirms that the devices exist
        // rather than that they appear in the grid. The returned strings follow the query result's
        // order, not the input order.
        DeviceFilter deviceFilter = new DeviceFilter();
        deviceFilter.iQUserID = this.UserID;
        deviceFilter.GetAuthenticate = true;
        deviceFilter.DeviceIDs = i_targetList.ConvertAll(deviceIdConverter);
        List<Device> existList = deviceLogic.GetDeviceList(deviceFilter);

        List<string> returnValue = new List<string>();
        foreach (Device data in existList)
        {
            if (data != null)
            {
                returnValue.Add(data.DeviceID.ToString());
            }
        }

        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());

        return returnValue;
    }

    /// <summary>
    /// 選択装置リストを取得。
    /// </summary>
    /// <returns></returns>
    public List<long> GetSelectedDeviceList()
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());

        // Public entry for the host page. It saves the visible checks first and then converts the
        // session IDs to longs. On any failure the error page is requested and the list built so
        // far, normally empty, is returned.
        List<long> returnData = new List<long>();
        try
        {
            // リストのチェック状態をセッションに保持
            saveCheckData();

            List<string> checkList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page) as List<string>;
            if (checkList != null)
            {
                returnData = checkList.ConvertAll(deviceIdConverter);
            }
        }
        catch (Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
        }
        return returnData;
    }

    /// <summary>
    /// デバイスIDを文字列から64ビット整数に変換するDecliate
    /// </summary>
    /// <param name="i_value"></param>
    /// <returns></returns>
    private static long deviceIdConverter(string i_value)
    {
        // long.Parse throws FormatException for non-numeric text and OverflowException for values
        // outside the 64-bit range. It is used with ConvertAll for the DeviceIDs filter and for
        // the selection list.
        return long.Parse(i_value);
    }

    /// <summary>
    /// チェックされた装置のAuthenticateテスト結果を削除する。
    /// </summary>
    public void RemoveAuthResultSelectedDevice()
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());
        try
        {
            // チェックされたデバイスを取得し、Authenticateテスト結果から削除する
            List<string> checkList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page) as List<string>;
            // For each ID in the session check list, the matching entry is removed from the
            // dictionary that AuthResultList returns. IDs without a result are skipped, and a
            // missing check list does nothing.
            if (checkList != null)
            {
                foreach (string deviceId in checkList)
                {
                    if (this.AuthResultList.ContainsKey( deviceId))
                    {
                        this.AuthResultList.Remove(deviceId);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
        }
    }

    

    /// <summary>
    /// エラー画面に遷移する。
    /// </summary>
    /// <param name="i_message">エラーメッセージ</param>
    /// <param name="i_isWriteSystemLog">システムログに書き込む</param>
    /// <param name="i_ex">例外</param>
    private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceInString());

        // The redirect happens only when the host page implements IPageChange. Otherwise the call
        // only writes trace lines, and the caller carries on after its catch block.
        if (Page is IPageChange)
        {
            ((IPageChange)Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
        }
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Digest, SrvcTrace.TraceOutString());
    }

    #endregion
        /// <summary>
        /// A single static adapter, created when the class is first initialized and shared by all
        /// instances and requests through the resourceManager property.
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");}
}
