/*
 * Partial ASP.NET user control that shows an application list in a grid, with upper and lower
 * paging navigators, a toolbar and error messages. The host's settings (button type, visible
 * columns, paging and toolbar flags, application and list type, device IDs, selected applications,
 * error types) live in ViewState and so survive postbacks, while the encryption-ID table and the
 * sort state live in session under keys prefixed with m_sessionkey. Page_Load builds the paging
 * group, runs initSetting only on the first request, wires the toolbar and paging events on every
 * request, and clears the reload flag. OnPreRender then rebuilds the grid unless that flag was set
 * in between, rechecks the archive-limit error for the AppList type and shows the resulting
 * messages. Exceptions in either lifecycle method are traced and sent to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Profile;
using System.Web.UI.HtmlControls;

using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.ToolBar;

using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Constants_Common = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common;
using Constants_AppList = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_ApplicationListCtrl;
using Constants_AppCreate = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_ApplicationCreate;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using DataAccess = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;


using Constants_DamCommon = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application
{
	///---------------------------------------------------------------------------
	/// <summary>
	/// DamApplicationListCtrl
	/// </summary>
	///---------------------------------------------------------------------------
    public partial class DamApplicationListCtrl : System.Web.UI.UserControl
    {
        /// <summary>ApplicationListのGridViewに表示する一覧Data。
        /// </summary>
        private DataView m_cacheDataView;


        /// <summary>send application setteing flag
        /// </summary>
        private bool isAddButtonEvent;

        /// <summary>Paging用 Navigatorsオブジェクト
        /// </summary>
        private PagingNavigators m_pagingNavis;

        /// <summary>
        /// Filled in OnPreRender from the out value of checkArchiveFileCount, and only when the
        /// archive-limit error is already in ErrorTypeList and the add-button flag is not set.
        /// </summary>
        private int m_maxCount;

        /// <summary>the guidance on the display application list event.
        /// </summary>
        private NotifyAppListGuidanceType m_NotifyAppListGuidanceType;

        /// <summary>
        /// A resource management class.
        /// </summary>
        private IL10nResourceManager resourceManager
        {
            // Read-only accessor; initSetting reads the default grid title and the list-top
            // tooltip through it.
            get { return m_resourceManager; }
        }
        

        /// <summary>
        /// English Resource management class
        /// </summary>
        private IL10nResourceManager EnResourceManager
        {
            get { return m_EnResourceManager; }
        }

		///---------------------------------------------------------------------------
        /// <summary>
        /// 初期状態の設定を行う
        /// 画面表示時に表示するmessageの設定を行う
        /// </summary>
        ///---------------------------------------------------------------------------
        private void initSetting()
        {
            // The In/Out trace pair brackets the method, so a missing Out entry in the trace marks
            // a failure inside it.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            // Sets the default title only when it is empty, so a title set before the first load
            // is kept.
            if (string.IsNullOrEmpty(this.asp_lblGridViewTitle.Text))
            {
            this.asp_lblGridViewTitle.Text = this.resourceManager
                .GetL10nString("ApplicationList_GridView_Title_All");
            }

            this.asp_imgApplicationListTop.ToolTip = this.resourceManager
                .GetL10nString("asp_imgListTop_ToolTip");

            // Page size is read from the HTTP context key "paging page size", with 5 passed as the
            // default; the int-to-enum cast does not check that the value is a defined member.
            this.m_pagingNavis.ItemsPerPage =
                (PagingNavigator.ItemsCountOfPage)HttpContextKey.GetInt(
                    HttpContext.Current, "paging page size",
                    5);

            // Default sort is ascending by application name with the up CSS class. initSetting
            // runs only when IsPostBack is false, so later postbacks keep whatever sort data the
            // session then holds.
            SortData sortData = new SortData(
                Constants_Common.SORT_STATE_ASC,
                Constants_Common.SORT_CSSCLASS_UP,
                Constants_AppCreate.COLUMN_APPLICATIONLIST_NAME,
                (int)Constants_AppList.dt_AppColumn.ApplicationName);
            SessionAccesser.SetData(this.m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, this.Page);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Gets or sets a value of DisplayButtonType.
        /// </summary>
        /// <value>DisplayButtonType</value>
        public Constants_AppList.DisplayButtonType DisplayButton
        {
            get
            {
                Constants_AppList.DisplayButtonType result = Constants_AppList.DisplayButtonType.Ordinary;
                // Returns Ordinary when nothing is stored or when the stored value has another
                // type.
                if ((this.ViewState[Constants_AppList.viewstate_DisplayButtonType] != null) && (this.ViewState[Constants_AppList.viewstate_DisplayButtonType] is Constants_AppList.DisplayButtonType))
                {
                    result = (Constants_AppList.DisplayButtonType)this.ViewState[Constants_AppList.viewstate_DisplayButtonType];
                }
                return result;
            }
            set
            {
                // Kept in ViewState, so a value the host sets once stays in place across
                // postbacks.
                this.ViewState[Constants_AppList.viewstate_DisplayButtonType] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value of VisibleColumnList.
        /// </summary>
        /// <value>List of dt_AppColumn</value>
        public List<Constants_AppList.dt_AppColumn> VisibleColumnList
        {
            get
            {
                // When nothing is stored, a new empty list is returned but not saved, so adding to
                // it has no lasting effect unless the list is assigned back through the setter.
                List<Constants_AppList.dt_AppColumn> result =
                    this.ViewState[Constants_AppList.viewstate_VisibleColumnList]
                    as List<Constants_AppList.dt_AppColumn>;
                if (result == null)
                {
                    result = new List<Constants_AppList.dt_AppColumn>();
                }
                return result;
            }
            set
            {
                this.ViewState[Constants_AppList.viewstate_VisibleColumnList] = value;
            }
        }
        /// <summary>
        /// Gets or sets a type of VisiblePaging.
        /// </summary>
        /// <value>bool</value>
        public bool VisiblePaging
        {
            get
            {
                // Paging is off by default until the host sets the flag.
                bool result = false;
                if ((this.ViewState[Constants_AppList.viewstate_VisiblePaging] != null) && (this.ViewState[Constants_AppList.viewstate_VisiblePaging] is bool))
                {
                    result = (bool)this.ViewState[Constants_AppList.viewstate_VisiblePaging];
                }
                return result;
            }
            set
            {
                this.ViewState[Constants_AppList.viewstate_VisiblePaging] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value of VisibleToolbar.
        /// </summary>
        /// <value>bool</value>
        public bool VisibleToolbar
        {
            get
            {
                // The toolbar is hidden by default until the host sets the flag.
                bool toolbar = false;
                if (this.ViewState[Constants_AppList.VIEWSTATE_VISIBLE_TOOLBAR] != null
                    && this.ViewState[Constants_AppList.VIEWSTATE_VISIBLE_TOOLBAR] is bool)
                {
                    toolbar = (bool)this.ViewState[Constants_AppList.VIEWSTATE_VISIBLE_TOOLBAR];
                }
                return toolbar;
            }
            set
            {
                this.ViewState[Constants_AppList.VIEWSTATE_VISIBLE_TOOLBAR] = value;
            }
        }

        /// <summary>
        /// Gets or sets the flag of visible of the toolbar parts.
        /// </summary>
        /// <value>List of ToolbarItemType</value>
        public List<Constants_AppList.ToolbarItemType> ToolbarItemList
        {
            get
            {
                // A stored list is returned as the same instance, so changes made in place
                // persist; the fallback empty list is not stored.
                List<Constants_AppList.ToolbarItemType> visibleToolbar = new List<Constants_AppList.ToolbarItemType>();
                if (this.ViewState[Constants_AppList.VIEWSTATE_TOOLBAR_ITEM_LIST] != null
                    && this.ViewState[Constants_AppList.VIEWSTATE_TOOLBAR_ITEM_LIST] is List<Constants_AppList.ToolbarItemType>)
                {
                    visibleToolbar = (List<Constants_AppList.ToolbarItemType>)this.ViewState[Constants_AppList.VIEWSTATE_TOOLBAR_ITEM_LIST];
                }
                return visibleToolbar;
            }
            set
            {
                this.ViewState[Constants_AppList.VIEWSTATE_TOOLBAR_ITEM_LIST] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value of Application Type.
        /// </summary>
        /// <value>AppType type</value>
        public AppType SelectApplicationType
        {
            get
            {
                // Defaults to every application type (Common.Definition's AllApplication, the filter's own
                // default) when nothing is stored.
                AppType result = AppType.AllApplication;
                if ((this.ViewState[Constants_AppList.VIEWSTATE_SELECT_APPLICATIONTYPE] != null) && (this.ViewState[Constants_AppList.VIEWSTATE_SELECT_APPLICATIONTYPE] is AppType))
                {
                    result = (AppType)this.ViewState[Constants_AppList.VIEWSTATE_SELECT_APPLICATIONTYPE];
                }
                return result;
            }
            set
            {
                this.ViewState[Constants_AppList.VIEWSTATE_SELECT_APPLICATIONTYPE] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value of Application List Type.
        /// </summary>
        /// <value>AppListType type</value>
        public AppListType AppListType
        {
            get
            {
                // Defaults to the application list (Common.Definition's AppList), so an unset control takes the
                // custom-list path with its archive-limit checks.
                AppListType result = AppListType.AppList;
                if ((this.ViewState[Constants_AppList.VIEWSTATE_SELECT_APPLICATIONLISTTYPE] != null) && (this.ViewState[Constants_AppList.VIEWSTATE_SELECT_APPLICATIONLISTTYPE] is AppListType))
                {
                    result = (AppListType)this.ViewState[Constants_AppList.VIEWSTATE_SELECT_APPLICATIONLISTTYPE];
                }
                return result;
            }
            set
            {
                this.ViewState[Constants_AppList.VIEWSTATE_SELECT_APPLICATIONLISTTYPE] = value;
            }
        }

        /// <summary>
        /// Gets or sets a List of DeviceId.
        /// </summary>
        /// <value>List of long</value>
        public List<long> DeviceIdList
        {
            get
            {
                // Same rule as the other list properties: the empty fallback is not saved, so
                // assign the list back after changing it.
                List<long> result =
                    this.ViewState[Constants_AppList.VIEWSTATE_SELECT_APPLICATIONDEVICEIDLIST]
                    as List<long>;
                if (result == null)
                {
                    result = new List<long>();
                }
                return result;
            }
            set
            {
                this.ViewState[Constants_AppList.VIEWSTATE_SELECT_APPLICATIONDEVICEIDLIST
                    ] = value;
            }
        }

        /// <summary>
        /// Gets or sets a flag of new Task.
        /// </summary>
        public object IsNewTask
        {
            // Untyped: returns whatever was stored, or null when nothing was, so callers must
            // check the type before casting.
            get { return this.ViewState[Constants_AppList.VIEWSTATE_ISNEWTASK]; }
            set { this.ViewState[Constants_AppList.VIEWSTATE_ISNEWTASK] = value; }
        }

        /// <summary>
        /// Lives in session rather than ViewState, under a key prefixed with m_sessionkey; when it
        /// is absent, a new empty Hashtable is returned without being stored.
        /// </summary>
        private Hashtable EncryptionIdTable
        {
            get
            {
                Hashtable result = new Hashtable();
                object data = SessionAccesser.GetData(this.m_sessionkey + Constants_AppList.SESSION_ENCRYPTION_ID_TABLE,
                                                      this.Page);
                if (data is Hashtable)
                {
                    result = (Hashtable)data;
                }
                return result;
            }
            set
            {
                SessionAccesser.SetData(this.m_sessionkey + Constants_AppList.SESSION_ENCRYPTION_ID_TABLE, value,
                                        this.Page);
            }
        }

        /// <summary>
        /// Kept in ViewState; when absent or of another type, an empty Hashtable is returned and
        /// not stored.
        /// </summary>
        private Hashtable XmlApplicationIdTable
        {
            get
            {
                Hashtable result = new Hashtable();
                if ((this.ViewState[Constants_AppList.VIEWSTATE_XMLFILE_APPLICATIONIDLIST] != null) && (this.ViewState[Constants_AppList.VIEWSTATE_XMLFILE_APPLICATIONIDLIST] is Hashtable))
                {
                    result = (Hashtable)this.ViewState[Constants_AppList.VIEWSTATE_XMLFILE_APPLICATIONIDLIST];
                }
                return result;
            }
            set
            {
                this.ViewState[Constants_AppList.VIEWSTATE_XMLFILE_APPLICATIONIDLIST] = value;
            }
        }

        /// <summary>
        /// Defaults to INVALID when the host has not set a name-control type.
        /// </summary>
        public Constants_AppList.AppLicationNameType ApplicationNameControl
        {
            get
            {
                Constants_AppList.AppLicationNameType result = Constants_AppList.AppLicationNameType.INVALID;
                if ((this.ViewState[Constants_AppList.VIEWSTATE_APPLICATIONNAMECONTROL] != null) && this.ViewState[Constants_AppList.VIEWSTATE_APPLICATIONNAMECONTROL] is Constants_AppList.AppLicationNameType)
                {
                    result = (Constants_AppList.AppLicationNameType)this.ViewState[Constants_AppList.VIEWSTATE_APPLICATIONNAMECONTROL];
                }
                return result;
            }
            set
            {
                this.ViewState[Constants_AppList.VIEWSTATE_APPLICATIONNAMECONTROL] = value;
            }
        }


        /// <summary>
        /// Objects held here must be serializable, because ViewState has to persist them; the empty
        /// fallback is not stored.
        /// </summary>
        public List<DataAccess.Model.Application> SelectedApplicationList
        {
            get
            {
                List<DataAccess.Model.Application> retList =
                    this.ViewState[Constants_AppList.VIEWSTATE_ADDSETTINGDATAFILEAPPLICATIONLIST] as List<DataAccess.Model.Application>;
                if (retList == null)
                {
                    retList = new List<DataAccess.Model.Application>();
                }
                return retList;
            }
            set
            {
                this.ViewState[Constants_AppList.VIEWSTATE_ADDSETTINGDATAFILEAPPLICATIONLIST] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value of Error Type.
        /// </summary>
        ///  <value>List of ErrorType type</value>
        private List<Constants_AppList.ErrorType> ErrorTypeList
        {
            // OnPreRender reads this list to build the error messages; removing an error only
            // takes effect if the changed list is written back through the setter.
            get
            {
                List<Constants_AppList.ErrorType> errorType =
                    this.ViewState[Constants_AppList.VIEWSTATE_ERRORTYPELIST] as List<Constants_AppList.ErrorType>;
                if (errorType == null)
                {
                    errorType = new List<Constants_AppList.ErrorType>();
                }
                return errorType;
            }
            set
            {
                this.ViewState[Constants_AppList.VIEWSTATE_ERRORTYPELIST] = value;
            }
        }

        /// <summary>
        /// Gets or sets the event of display application list.
        /// </summary>
        ///  <value>NotifyAppListGuidanceType type</value>
        public NotifyAppListGuidanceType NotifyAppListGuidanceType
        {
            get
            {
                return this.m_NotifyAppListGuidanceType;
            }
            set
            {
                // Stores a new delegate that wraps the given delegate's Invoke, not the given
                // instance, so the getter returns that wrapper and a reference or equality check
                // against the original delegate fails; null clears the field.
                if (null != value)
                {
                    this.m_NotifyAppListGuidanceType = new NotifyAppListGuidanceType(value.Invoke);
                }
                else
                {
                    this.m_NotifyAppListGuidanceType = null;
                }
            }
        }

        #region Life cycle

        protected override void OnInit(EventArgs e)
        {
            // Starts tracing for this type before Page_Load and OnPreRender, whose trace calls
            // come later.
            SrvcTrace.TraceStart(typeof(DamApplicationListCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            try
            {
            // Fields are not kept between requests, so the paging group is rebuilt each time. It
            // must exist before initSetting sets ItemsPerPage and before eventSetting subscribes
            // to PagingChanged; creating it later would cause a null reference in both.
            this.m_pagingNavis = new PagingNavigators();
            this.m_pagingNavis.Add(this.asp_upperPagingNavigator);
            this.m_pagingNavis.Add(this.asp_lowerPagingNavigator);

            // Both navigators are told not to render their toolbar div.
            this.asp_upperPagingNavigator.RenderToolbarDiv = false;
            this.asp_lowerPagingNavigator.RenderToolbarDiv = false;

            //< データ一覧の初期化 >
            if (!this.IsPostBack)
            {
                //初期状態の設定
                this.initSetting();
            }
            // Runs on every request, including postbacks, because event subscriptions made in code
            // are not kept from one request to the next.
            this.settingToolbar();
            this.eventSetting();

            // The first AppListType is this control's property and the second is the enum type, so
            // this compares the stored or default list type with the AppList member.
            if (AppListType.Equals(AppListType.AppList))
            {
                // Error resetting and the toolbar setup just below run only for the AppList type;
                // other list types skip the archive and error handling entirely.
                this.resetErrorType();
                this.settingNoLEAToolbar();
            }
            //GridViewの再表示時に再表示する/しないを制御するフラグ・・一旦毎回書き換える
            this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = null;

            }
            catch (System.Exception exp)
            {
                // The exception is logged at error level before the redirect to the system error
                // page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exp));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, exp);
            }

            finally
            {
                // The exit trace is written whether or not an exception occurred.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            try
            {
            // base.OnPreRender runs first, before this control's grid and message work.
            base.OnPreRender(e);
            //GridViewの表示フラグをチェック
            if (this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] == null)
            {
                // Page_Load nulls this flag on every request, and event handlers run between Load
                // and PreRender, so the grid is rebuilt unless a handler set the flag during this
                // request.
                this.createGridView();
            }
            if (AppListType.Equals(AppListType.AppList))
            {
                // isAddButtonEvent starts false on each request; while it is set, the
                // archive-limit recheck is skipped.
                if (!this.isAddButtonEvent)
                {
                    // The limit is rechecked only when that error is already recorded. For
                    // example, if the list holds ArchiveFileMaximumReached and
                    // checkArchiveFileCount returns false, deleteErrorType is called for it before
                    // the messages are built.
                    if (this.ErrorTypeList.Contains(Constants_AppList.ErrorType.ArchiveFileMaximumReached))
                    {
                        int maxCount;
                        bool check = checkArchiveFileCount(out maxCount);
                        // The count is stored whatever the check result.
                        this.m_maxCount = maxCount;
                        if (!check)
                        {
                            deleteErrorType(Constants_AppList.ErrorType.ArchiveFileMaximumReached);
                        }
                    }
                }
                //Javascriptを実行します
                List<string> messageList = getErrorMessage(ErrorTypeList);
                // Messages come from ErrorTypeList as read back from ViewState at this point,
                // after any deletion above.
                DispErrorMessage(messageList);
            }
            }
            catch (System.Exception exp)
            {
                // Same handling as in Page_Load: trace the error, then redirect to the system
                // error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exp));
                this.RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, exp);
            }

            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }

        }
        #endregion

        #region Event
        /// <summary>
        /// Called from Page_Load on each request, after m_pagingNavis has been created there.
        /// </summary>
        private void eventSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            try
            {
            // One subscription per request on the freshly built group; calling this method twice
            // in a request would make the handler run twice for each paging change.
            this.m_pagingNavis.PagingChanged += new EventHandler(this.asp_pagingNavigator_PagingChanged);

            }
            catch (System.Exception exp)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(exp));
                // Rethrows with the original stack, so Page_Load's catch handles the redirect.
                throw;
            }

            finally
            {
                // The exit trace is written even when the exception is rethrown.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }
        #endregion
    }
}
