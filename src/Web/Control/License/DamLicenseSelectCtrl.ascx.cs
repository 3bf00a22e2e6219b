/*
 * Lets a user choose, for every pairing of a selected device with a selected application, native
 * application or package, which license to use, and shows these pairings in a paged grid. Each row
 * has a check box and either a license label or a drop-down. createLicenseListTable fills
 * LicenseListTable in view state, keyed by app type, app key and device ID, reusing lists already
 * loaded and querying LicenseLogic for the rest, then realigns the session check list, the session
 * license choices and the error lists. Handlers that page, sort or change a drop-down call
 * saveSelectInfo first, and OnPreRender binds the grid unless a handler already did. OnNextButton
 * saves, validates and returns the choices only when no error is found.
 */
using System;
using System.Collections;
using System.Data;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Framework.UserManagement.Bll;
using Selnevel.ManagementConsole.Framework.UserManagement.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.ToolBar;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Utility;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License
{
    using Device = DataAccess.Model.Device;
    using Application = DataAccess.Model.Application;
    /// <summary>
    /// DamLicenseSelectCtrl
    /// </summary>
    public class DamLicenseSelectCtrl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Repeater for the validation messages; dispErrorMessage binds it to a one-column table
        /// built from createErrorMessage output on every OnPreRender.
        /// </summary>
        protected Repeater asp_lptValLicSelectSummary;
        /// <summary>
        /// Panel around the message repeater. It is shown only when at least one message exists,
        /// and OnNextButton hides it again when validation passes.
        /// </summary>
        protected Panel asp_pnlValLicSelect;
        protected Label asp_lblGridViewTitle;
        protected ToolBar asp_toolBar;
        /// <summary>
        /// The upper and lower navigators are both put into m_pagingNavis in Page_Load, so they
        /// share the page size, the item total and the PagingChanged handler.
        /// </summary>
        protected PagingNavigator asp_upperPagingNavigator;
        protected Label asp_lblGridViewItemCount;
        /// <summary>
        /// The license grid. Its data rows are read through FindControl with the IDs in
        /// Constants_LicenseSelectCtrl, and every such lookup is cast without a null check, so each
        /// ID must exist in the row template.
        /// </summary>
        protected GridView asp_grvLicenseList;
        protected System.Web.UI.WebControls.Image asp_imgLicenseListTop;
        protected PagingNavigator asp_lowerPagingNavigator;

        /// <summary>
        /// Set of paging navigators
        /// </summary>
        private PagingNavigators m_pagingNavis;

        /// <summary>
        /// page session key
        /// </summary>
        private string m_sessionkey = Constants_LicenseSelectCtrl.PAGE_SESSION_KEY;

        #region Properties

        /// <summary>
        /// Profile Property
        /// </summary>
        protected new DefaultProfile Profile
        {
            // Casts the context profile to DefaultProfile; a profile of another type makes this
            // cast throw InvalidCastException.
            get { return (DefaultProfile)(this.Context.Profile); }
        }
        /// <summary>
        /// Application Property
        /// </summary>
        protected new HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        /// <summary>
        /// resourceManager
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");
        /// <summary>
        /// EnResourceManager
        /// </summary>
        private static ResourceManagerAdapter m_EnResourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.EnResource", "Cmcp.Dam.Resource");
        /// <summary>
        /// Defined resource manager.
        /// </summary>
        private IL10nResourceManager resourceManager
        {
            // Both adapters are static, so every instance of the control and every request share
            // the same localized resource set.
            get { return m_resourceManager; }
        }

        /// <summary>
        /// Defined English resource manager.
        /// </summary>
        private IL10nResourceManager EnResourceManager
        {
            get { return m_EnResourceManager; }
        }

        /// <summary>
        /// Visible column list.
        /// </summary>
        public List<Constants_LicenseSelectCtrl.dt_LicenseColumn> VisibleColumnList
        {
            get
            {
                // Set by the host page. When nothing is stored, a new empty list is returned but
                // not written back, so adding to the returned list has no effect until the setter
                // runs, and setVisibleColumn then leaves every grid column hidden.
                List<Constants_LicenseSelectCtrl.dt_LicenseColumn> list = ViewState[Constants_LicenseSelectCtrl.ViewState_VisibleColumnList] as List<Constants_LicenseSelectCtrl.dt_LicenseColumn>;
                if (list == null)
                {
                    list = new List<Constants_LicenseSelectCtrl.dt_LicenseColumn>();
                }
                return list;
            }
            set
            {
                ViewState[Constants_LicenseSelectCtrl.ViewState_VisibleColumnList] = value;
            }
        }

        /// <summary>
        /// The toolbar item list.
        /// </summary>
        public List<Constants_LicenseSelectCtrl.ToolbarItemType> ToolbarItemList
        {
            get
            {
                // Set by the host page. An unset or empty list makes settingToolbar hide the
                // toolbar. The fallback list is not stored, so changes to it are lost unless
                // assigned back through the setter.
                List<Constants_LicenseSelectCtrl.ToolbarItemType> list = ViewState[Constants_LicenseSelectCtrl.viewstate_ToolbarItemList] as List<Constants_LicenseSelectCtrl.ToolbarItemType>;
                if (list == null)
                {
                    list = new List<Constants_LicenseSelectCtrl.ToolbarItemType>();
                }
                return list;
            }
            set
            {
                ViewState[Constants_LicenseSelectCtrl.viewstate_ToolbarItemList] = value;
            }
        }

        /// <summary>
        /// Display paging
        /// </summary>
        public bool VisiblePaging
        {
            get
            {
                // Falls back to false when unset or not a bool. False makes createGridView turn
                // off grid paging, hide both navigators and show a total count label instead.
                bool bl = false;
                if (ViewState[Constants_LicenseSelectCtrl.viewstate_VisiblePaging] != null && ViewState[Constants_LicenseSelectCtrl.viewstate_VisiblePaging] is bool)
                {
                    bl = (bool)ViewState[Constants_LicenseSelectCtrl.viewstate_VisiblePaging];
                }
                return bl;
            }
            set
            {
                ViewState[Constants_LicenseSelectCtrl.viewstate_VisiblePaging] = value;
            }
        }

        /// <summary>
        /// The list of selected device.
        /// </summary>
        public List<Device> SelectDeviceList
        {
            get
            {
                // Devices chosen for the task, kept in view state across postbacks.
                // createLicenseListTable pairs each non-null device with every selected
                // application, native application and package, and checkSelectLoginApp walks the
                // same list device by device.
                List<Device> list = ViewState[Constants_LicenseSelectCtrl.ViewState_SelectDeviceList] as List<Device>;
                if (list == null)
                {
                    list = new List<Device>();
                }
                return list;
            }
            set
            {
                ViewState[Constants_LicenseSelectCtrl.ViewState_SelectDeviceList] = value;
            }
        }

        /// <summary>
        /// The list of selected application.
        /// </summary>
        public List<Application> SelectApplicationList
        {
            get
            {
                // Applications combined with each device into APPLICATION keys through app.Key.
                // LicenseReqd decides whether the AppUniqueID goes into NoNeedLicenseAppKeyList,
                // and AppType decides whether checkSelectLoginApp treats the application as a
                // login application.
                List<Application> list = ViewState[Constants_LicenseSelectCtrl.ViewState_SelectApplicationList] as List<Application>;
                if (list == null)
                {
                    list = new List<Application>();
                }
                return list;
            }
            set
            {
                ViewState[Constants_LicenseSelectCtrl.ViewState_SelectApplicationList] = value;
            }
        }

        /// <summary>
        /// The list of selected native.
        /// </summary>
        public List<NativeApplication> SelectNativeList
        {
            get
            {
                // Native applications combined with each device into NATIVE keys through
                // native.Key; NativeAppUniqueID is what is sent in the native license filter for
                // pairs not loaded yet.
                List<NativeApplication> list = ViewState[Constants_LicenseSelectCtrl.ViewState_SelectNativeList] as List<NativeApplication>;
                if (list == null)
                {
                    list = new List<NativeApplication>();
                }
                return list;
            }
            set
            {
                ViewState[Constants_LicenseSelectCtrl.ViewState_SelectNativeList] = value;
            }
        }

        /// <summary>
        /// The list of selected Native Package.
        /// </summary>
        public List<TargetPackageInfo> SelectNativePackageList
        {
            get
            {
                // Packages are identified by PackageName instead of a numeric ID, both inside the
                // item key and in the package license filter, so names returned by the query must
                // match these exactly.
                List<TargetPackageInfo> list = ViewState[Constants_LicenseSelectCtrl.ViewState_NativePackage] as List<TargetPackageInfo>;
                if (list == null)
                {
                    list = new List<TargetPackageInfo>();
                }
                return list;
            }
            set
            {
                ViewState[Constants_LicenseSelectCtrl.ViewState_NativePackage] = value;
            }
        }

        /// <summary>
        /// The selected license table.
        /// </summary>
        public System.Collections.Hashtable SelectLicenseListTable
        {
            get
            {
                // Kept in session under the page session key plus a suffix. It maps each item key
                // to the chosen license or package unique ID as a string, with an empty string for
                // rows that have nothing to choose. A missing or non-Hashtable session value gives
                // a new empty table that is stored only once the setter runs.
                Hashtable table = new Hashtable();
                object sessionObj = SessionAccesser.GetData(m_sessionkey + Constants_LicenseSelectCtrl.SESSION_SELECTLICENSELISTTABLE, Page);
                if (sessionObj != null && sessionObj is Hashtable)
                {
                    table = (Hashtable)sessionObj;
                }

                return table;
            }
            set
            {
                SessionAccesser.SetData(m_sessionkey + Constants_LicenseSelectCtrl.SESSION_SELECTLICENSELISTTABLE, value, Page);
            }
        }

        /// <summary>
        /// ErrorItemIdList.
        /// </summary>
        public List<string> ErrorItemIdList
        {
            get
            {
                // Item keys whose chosen license was empty or no longer found, filled by
                // checkSelectLicense. RowDataBound shows the license error label on these rows.
                // Setting null clears the list, and the getter then returns an empty list.
                List<string> list = ViewState[Constants_LicenseSelectCtrl.ViewState_ErrorItemIdList] as List<string>;
                if (list == null)
                {
                    list = new List<string>();
                }
                return list;
            }
            set
            {
                ViewState[Constants_LicenseSelectCtrl.ViewState_ErrorItemIdList] = value;
            }
        }

        /// <summary>
        /// License List Table.
        /// </summary>
        public Hashtable LicenseListTable
        {
            get
            {
                // Maps each item key to a list of ApplicationLicense, NativeOptionLicense or
                // LicensePackage, the list type being fixed by the app type prefix of the key.
                // Every reader casts by that prefix, so a list of another type stored under a key
                // makes the cast throw.
                Hashtable table = ViewState[Constants_LicenseSelectCtrl.ViewState_LicenseListTable] as Hashtable;
                if (table == null)
                {
                    table = new Hashtable();
                }
                return table;
            }
            set
            {
                ViewState[Constants_LicenseSelectCtrl.ViewState_LicenseListTable] = value;
            }
        }

        /// <summary>
        /// Is First Time
        /// </summary>
        private bool IsFirstTime
        {
            get
            {
                // True until resetCheckList has run once with a non-empty license table. While it
                // is true, resetCheckList also unchecks keys whose stored license choice is not in
                // the list just loaded.
                bool isFirstTime = true;
                if (ViewState[Constants_LicenseSelectCtrl.ViewState_IsFirstTime] != null && ViewState[Constants_LicenseSelectCtrl.ViewState_IsFirstTime] is bool)
                {
                    isFirstTime = (bool)ViewState[Constants_LicenseSelectCtrl.ViewState_IsFirstTime];
                }
                return isFirstTime;
            }
            set
            {
                ViewState[Constants_LicenseSelectCtrl.ViewState_IsFirstTime] = value;
            }
        }

        /// <summary>
        /// No Need License App Key List.
        /// </summary>
        public List<string> NoNeedLicenseAppKeyList
        {
            get
            {
                // AppUniqueID strings of selected applications whose LicenseReqd is false.
                // resetCheckList and checkSelectLicense compare the app key part of an item key
                // against these entries, so matching rows count as checkable and valid without any
                // license.
                List<string> list = ViewState[Constants_LicenseSelectCtrl.ViewState_NoNeedLicenseAppKeyList] as List<string>;
                if (list == null)
                {
                    list = new List<string>();
                }
                return list;
            }
            set
            {
                ViewState[Constants_LicenseSelectCtrl.ViewState_NoNeedLicenseAppKeyList] = value;
            }
        }

        /// <summary>
        /// Get user id from session .
        /// </summary>
        private long UserID
        {
            get
            {
                // Reads a long stored under the key "user id" through HttpContextKey for the
                // current request, with 0 as the default; setVisibleColumn loads the display
                // preferences stored for this ID.
                return HttpContextKey.GetLong(System.Web.HttpContext.Current, "user id", 0);
            }
        }

        /// <summary>
        /// Login App Error Item Id List.
        /// </summary>
        private List<string> LoginAppErrorItemIdList
        {
            get
            {
                // Item keys of login applications checked more than once on the same device, set
                // by checkSelectLoginApp; RowDataBound shows the application error label on these
                // rows.
                List<string> list = ViewState[Constants_LicenseSelectCtrl.ViewState_LoginAppErrorItemIdList] as List<string>;
                if (list == null)
                {
                    list = new List<string>();
                }
                return list;
            }
            set
            {
                ViewState[Constants_LicenseSelectCtrl.ViewState_LoginAppErrorItemIdList] = value;
            }
        }

        /// <summary>
        /// None Selected Error.
        /// </summary>
        private bool NoneSelectedError
        {
            get
            {
                // Set by validationCheck. When true, createErrorMessage outputs only the
                // no-selection message and ignores both per-row error lists.
                bool noneSelectedError = false;
                if (ViewState[Constants_LicenseSelectCtrl.ViewState_NoneSelectedError] != null && ViewState[Constants_LicenseSelectCtrl.ViewState_NoneSelectedError] is bool)
                {
                    noneSelectedError = (bool)ViewState[Constants_LicenseSelectCtrl.ViewState_NoneSelectedError];
                }
                return noneSelectedError;
            }
            set
            {
                ViewState[Constants_LicenseSelectCtrl.ViewState_NoneSelectedError] = value;
            }
        }

        /// <summary>
        /// Task Type for license selection.
        /// </summary>
        private TaskType LicSelectTaskType
        {
            get
            {
                // Falls back to default(TaskType) until OnNextButton stores a value.
                // validationCheck runs the login application check only for InstallApp, and
                // createErrorMessage picks the no-selection message text from this value.
                TaskType licSelectTaskType = default(TaskType);
                if (ViewState[Constants_LicenseSelectCtrl.ViewState_LicSelectTaskType] != null && ViewState[Constants_LicenseSelectCtrl.ViewState_LicSelectTaskType] is TaskType)
                {
                    licSelectTaskType = (TaskType)ViewState[Constants_LicenseSelectCtrl.ViewState_LicSelectTaskType];
                }
                return licSelectTaskType;
            }
            set
            {
                ViewState[Constants_LicenseSelectCtrl.ViewState_LicSelectTaskType] = value;
            }
        }

        #endregion

        #region Page methods

        /// <summary>
        /// Init Setting Method.
        /// </summary>
        private void initSetting()
        {
            // Called only when the request is not a postback, so the title, tooltip and page size
            // set here are not applied again on postbacks. The page size comes from the HTTP
            // context key "paging page size", defaults to 5 and is cast straight to the
            // ItemsCountOfPage enum. m_pagingNavis must already exist, which Page_Load ensures by
            // creating it before this call.
            this.asp_lblGridViewTitle.Text = resourceManager.GetL10nString("LicenseSelectControl_asp_lblGridViewTitle");
            this.asp_imgLicenseListTop.ToolTip = resourceManager.GetL10nString("asp_imgListTop_ToolTip");

            //Set the number of paging items per page.
            this.m_pagingNavis.ItemsPerPage = (PagingNavigator.ItemsCountOfPage)HttpContextKey.GetInt(HttpContext.Current, "paging page size", 5);
        }

        /// <summary>
        /// OnInit() - Actual implementation end time stamp
        /// </summary>
        /// <param name="e">OnInit event data</param>
        protected override void OnInit(EventArgs e)
        {
            // The base call comes first so the Init event of the control fires before tracing
            // starts for this type with the information XML file.
            base.OnInit(e);
            SrvcTrace.TraceStart(typeof(DamLicenseSelectCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Page Load.
        /// </summary>
        /// <param name="sender">The object that calls this method.</param>
        /// <param name="e">OnInit event data</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            // Page_Load ends by clearing the reload flag, so each request starts as not yet bound.
            // A handler that calls createGridView later in the same request sets the flag, and
            // OnPreRender then skips its own binding.
            try
            {
                //Create a set of paging navigators
                //Insert two paging navigators into the set of paging navigators.
                m_pagingNavis = new PagingNavigators();
                // m_pagingNavis is a plain field, so the navigator set is rebuilt on every
                // request. Both navigators must be added before initSetting sets the page size,
                // before eventSetting subscribes to PagingChanged and before createGridView sets
                // TotalItems.
                m_pagingNavis.Add(this.asp_upperPagingNavigator);
                m_pagingNavis.Add(this.asp_lowerPagingNavigator);

                //set rendering flag for PagingNavigator to False to avoid duplicated rendering of toolbar.
                this.asp_upperPagingNavigator.RenderToolbarDiv = false;
                this.asp_lowerPagingNavigator.RenderToolbarDiv = false;

                // initSetting uses m_pagingNavis, so it must stay after the navigators are added.
                if (!IsPostBack)
                {
                    initSetting();
                }

                //Event subscription
                eventSetting();

                //set toolbar
                settingToolbar();

                //Gridview call flags to be removed
                ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = null;
                
            }
            catch (Exception ex)
            {
                // Any failure during setup is sent to the host page error screen through
                // RedirectErrorPage; the finally block still writes the trace-out line.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                //Transition to system error screen.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// OnPreRender event.
        /// </summary>
        /// <param name="e">The e parameter is an EventArgs object.</param>
        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                //Calling base class PreRender
                base.OnPreRender(e);

                // The flag is set only if createGridView already ran in this request, for example
                // through reload() after a sort command or a Reload() call from the host.
                // Otherwise the grid is built here, after every event handler has updated session
                // and view state.
                if (ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] == null)
                {
                    //Create and display the table of the license
                    createGridView();
                }

                /// Create and display an Error messages
                List<string> errMessageList = createErrorMessage();
                //Display Error message
                dispErrorMessage(errMessageList);
            }
            catch (Exception ex)
            {
                // Failures while building the grid or the messages go to the error screen instead
                // of propagating to the page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                //Transition to system error screen.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region Contol events

        /// <summary>
        /// Set the event handler to the paging of the License list.
        /// </summary>
        private void eventSetting()
        {
           // Subscribes on every request because m_pagingNavis is recreated in Page_Load. The
           // handler then runs during postback event processing, before OnPreRender binds the grid
           // with the new page index.
           SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                //Set the event handler to the paging of the License list.
                m_pagingNavis.PagingChanged += new EventHandler(asp_pagingNavigator_PagingChanged);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Rethrows after logging so the catch in Page_Load performs the redirect.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        #region GridView - Field

        /// <summary>
        /// Create License GridView.
        /// </summary>
        private void createGridView()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // Set first so OnPreRender does not bind the grid a second time in the same
                // request.
                ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = true;
                #region License Information Slection
                DataView licenseInformationView;
                DataTable licenseInformationTable = null;

                // Sort state is kept in session under the page key. On first use it defaults to
                // ascending on the device name column with sort index 1, and the default is
                // written back so RowDataBound and RowCommand find it.
                SortData sortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page) as SortData;
                if (sortData == null)
                {
                    sortData = new SortData(Constants_Common.SORT_STATE_ASC, Constants_Common.SORT_CSSCLASS_UP, Constants_LicenseCreate.COLUMN_LICENSESELECT_DEVICENAME, 1);
                    SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, Page);
                }
                LicenseGridView grid = new LicenseGridView();
                // LicenseGridView receives the stored sort column and direction, the four
                // selection lists and LicenseListTable, and returns a DataView.
                // licenseInformationTable is passed by ref and is not read again here.
                licenseInformationView = grid.CreateLicenseSelectGridView(ref licenseInformationTable, sortData.SortColumn, sortData.SortState, SelectDeviceList
                                        , SelectApplicationList, SelectNativeList, SelectNativePackageList, LicenseListTable);

                // A null view leaves the grid unbound and skips the check box and column setup.
                if (licenseInformationView != null)
                {
                    if (VisiblePaging)
                    {
                        //Calculate the number of pages
                        m_pagingNavis.TotalItems = licenseInformationView.Count;
                        // Uses the same enum value as the navigators so grid pages and navigator
                        // pages line up. For example, 12 rows at 5 per page give grid pages of 5,
                        // 5 and 2 rows when grid paging is on.
                        asp_grvLicenseList.PageSize = Convert.ToInt32(m_pagingNavis.ItemsPerPage);

                        // With paging on, the item count label is hidden.
                        asp_lblGridViewItemCount.Visible = false;
                    }
                    else
                    {
                        //Total
                        asp_lblGridViewItemCount.Text = String.Format(resourceManager.GetL10nString("LicenseSelectCtrl_asp_lblItemCount"), licenseInformationView.Count.ToString());

                        // Without paging, every row is rendered on one page and both navigators
                        // are hidden, while the label shows the total. For example, 7 rows fill
                        // the localized count format with "7".
                        asp_grvLicenseList.AllowPaging = false;
                        this.asp_lowerPagingNavigator.Visible = false;
                        this.asp_upperPagingNavigator.Visible = false;
                    }

                    //The DataView binding to GridView.
                    asp_grvLicenseList.DataSource = licenseInformationView;
                    // DataBind raises RowDataBound for each row, which fills the license labels
                    // and drop-downs from LicenseListTable and SelectLicenseListTable.
                    asp_grvLicenseList.DataBind();

                    if (licenseInformationView.Count != 0)
                    {
                        // Only the first row on the current page is inspected. A dummy row marks
                        // an empty result that RowDataBound hides, so check boxes are restored
                        // only when real rows exist.
                        string strItemId = ((Label)asp_grvLicenseList.Rows[0].FindControl(Constants_LicenseSelectCtrl.asp_lblItemId)).Text;
                        if (String.Compare(strItemId, Constants_Common.string_DummyRow) != 0)
                        {
                            // Must follow DataBind, since setCheckBox sets the check boxes of the
                            // rows just created.
                            setCheckBox();
                        }
                    }

                    // Runs even for an empty result, so column visibility always follows
                    // VisibleColumnList.
                    setVisibleColumn();
                }
                #endregion
            }
            catch (SrvcDataBaseException databaseException)
            {
                // Both handlers log and rethrow; the catch of the calling method (OnPreRender,
                // RowCommand or Reload) then redirects to the error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(databaseException));
                throw;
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
        /// Set Visible Column.
        /// </summary>
        private void setVisibleColumn()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            //Hide all the columns.
            for (int i = 0; i < asp_grvLicenseList.Columns.Count; i++)
            {
                // Every column is hidden first, so any column not named in VisibleColumnList stays
                // hidden.
                asp_grvLicenseList.Columns[i].Visible = false;
            }

            DeviceDisplayPreference prefController = new DeviceDisplayPreference();
            // Display preferences are loaded for the current user each time the grid is built;
            // only the two IP address columns depend on them.
            DeviceDisplayPreferenceInfo pref = prefController.Get(UserID);

            foreach (Constants_LicenseSelectCtrl.dt_LicenseColumn visibleColumn in VisibleColumnList)
            {
                // The enum value is used directly as a column index, so the dt_LicenseColumn order
                // must match the column order in the grid markup; a value beyond the column count
                // throws. Enum values not handled by this switch stay hidden.
                switch (visibleColumn)
                {
                    case Constants_LicenseSelectCtrl.dt_LicenseColumn.DeviceName:
                    case Constants_LicenseSelectCtrl.dt_LicenseColumn.SerialNo:
                    case Constants_LicenseSelectCtrl.dt_LicenseColumn.ApplicationName:
                    case Constants_LicenseSelectCtrl.dt_LicenseColumn.Version:
                    case Constants_LicenseSelectCtrl.dt_LicenseColumn.License:
                    case Constants_LicenseSelectCtrl.dt_LicenseColumn.ExpirationDate:
                    case Constants_LicenseSelectCtrl.dt_LicenseColumn.LicenseError:
                        //Display always
                        asp_grvLicenseList.Columns[(int)visibleColumn].Visible = true;
                        break;

                    case Constants_LicenseSelectCtrl.dt_LicenseColumn.IPAddress:
                        // The IPv4 and IPv6 columns appear only when VisibleColumnList asks for
                        // them and the preference of the user allows them.
                        asp_grvLicenseList.Columns[(int)visibleColumn].Visible = pref.ShowIPAddress;
                        break;

                    case Constants_LicenseSelectCtrl.dt_LicenseColumn.IPv6Address:
                        asp_grvLicenseList.Columns[(int)visibleColumn].Visible = pref.ShowIPv6Address;
                        break;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
        }

        #endregion

        #region GridView-Event

        /// <summary>
        /// Line Data Control.
        /// </summary>
        /// <param name="sender">The object that calls this method.</param>
        /// <param name="e">GridViewRowEventArgs Event Data.</param>
        protected void asp_grvLicenseList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // Only header and data rows are changed; other row types, such as footer and pager
                // rows, pass through untouched.
                if (e.Row.RowType.Equals(DataControlRowType.Header))//Process at the time of header line display
                {
                    ((LinkButton)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lnbDeviceNameHeader)).Text = resourceManager.GetL10nString("LicenseSelectControl_asp_lnbDeviceNameHeader");
                    ((LinkButton)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lnbIPAddressHeader)).Text = resourceManager.GetL10nString("LicenseSelectControl_asp_lnbIPv4AddressHeader");
                    ((LinkButton)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lnbIPv6AddressHeader)).Text = resourceManager.GetL10nString("LicenseSelectControl_asp_lnbIPv6AddressHeader");
                    ((LinkButton)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lnbSerialNoHeader)).Text = resourceManager.GetL10nString("LicenseSelectControl_asp_lnbSerialNoHeader");
                    ((LinkButton)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lnbApplicationNameHeader)).Text = resourceManager.GetL10nString("LicenseSelectControl_asp_lnbApplicationNameHeader");
                    ((LinkButton)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lnbLicenseNameHeader)).Text = resourceManager.GetL10nString("LicenseSelectCtrl_asp_lnbLicenseHeader");

                    // The sort CSS class is put on the header cell at the stored SortIndex before
                    // any cells are merged below, so the index counts the original column
                    // positions.
                    SortData sortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page) as SortData;
                    if (sortData != null && sortData is SortData)
                    {
                        int sortIndex = sortData.SortIndex;
                        e.Row.Cells[sortIndex].CssClass = sortData.SortCss;
                    }
                    // Cell 8 is removed and cell 7 spans two columns, then cell 6 is removed and
                    // cell 5 spans two. Removing the higher index first keeps the lower indexes
                    // valid. The header needs at least nine cells or RemoveAt throws; with nine,
                    // seven cells remain.
                    e.Row.Cells.RemoveAt(8);
                    e.Row.Cells[7].ColumnSpan = 2;

                    e.Row.Cells.RemoveAt(6);
                    e.Row.Cells[5].ColumnSpan = 2;
                }
                else if (e.Row.RowType.Equals(DataControlRowType.DataRow))//Process at the time of data columns displa
                {
                    //Line Data acquisition
                    string strItemId = ((Label)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lblItemId)).Text;
                    // A dummy row marks an empty result. It is hidden, and both the navigator
                    // total and the item count label are forced to zero.
                    if (String.Compare(strItemId, Constants_Common.string_DummyRow) == 0)
                    {
                        e.Row.Visible = false;
                        m_pagingNavis.TotalItems = 0;
                        asp_lblGridViewItemCount.Text = String.Format(resourceManager.GetL10nString("LicenseSelectCtrl_asp_lblItemCount"), Constants_Common.STRING_ZERO);
                    }
                    else
                    {
                        // These lookups are cast without null checks, so each ID must exist in the
                        // data row template.
                        Label asp_lblLicenseName = (Label)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lblLicenseName);
                        Label asp_lblLicenseKey = (Label)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lblLicenseKey);
                        DropDownList asp_drpLicenseSelect = (DropDownList)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_drpLicenseSelect);
                        Label asp_lblExpirationDate = (Label)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lblExpirationDate);
                        Label asp_lblLicenseControlType = (Label)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lblLicenseControlType);

                        // Rows whose key checkSelectLicense reported show the license error label.
                        if (ErrorItemIdList.Count > 0 && ErrorItemIdList.Contains(strItemId))
                        {
                            ((Label)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lblLicenseError)).Visible = true;
                        }

                        // Rows whose key checkSelectLoginApp reported show the application error
                        // label.
                        if (LoginAppErrorItemIdList.Count > 0 && LoginAppErrorItemIdList.Contains(strItemId))
                        {
                            ((Label)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lblApplicationError)).Visible = true;
                        }

                        List<ListItem> listItemList = new List<ListItem>();
                        // Rows whose key is not in the license table keep their template text and
                        // get no license label, drop-down or expiration set here.
                        Hashtable hashtable = LicenseListTable;
                        if (hashtable.ContainsKey(strItemId))
                        {
                            // The app type label holds the same prefix as the key, which decides
                            // which list type was stored under it.
                            string appType = ((Label)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lblAppType)).Text;
                            // It is a License of set used for the Date of expiration.
                            Hashtable expiarationDataList = new Hashtable();

                            // Application Package
                            if (String.Compare(appType, Constants_Common.AppType.PACKAGE.ToString()) == 0)
                            {
                                // Package and native entries always show the String_Haifun text as
                                // their expiration. Only application licenses build an expiration
                                // text from ExpiresAfter and ContractEndDate.
                                List<LicensePackage> packageList = (List<LicensePackage>)hashtable[strItemId];
                                if (packageList != null && packageList.Count > 0)
                                {
                                    foreach (LicensePackage packageInfo in packageList)
                                    {
                                        if (packageInfo != null)
                                        {
                                            // The list item value is the package unique ID, the
                                            // same string saveLicenseList later stores in
                                            // SelectLicenseListTable.
                                            ListItem item = new ListItem(packageInfo.LicPackageName, packageInfo.LicensePackageUniqueID.ToString());
                                            listItemList.Add(item);

                                            // Because since the Haifun fixed.
                                            expiarationDataList[packageInfo.LicensePackageUniqueID.ToString()] = resourceManager.GetL10nString("String_Haifun");
                                        }
                                    }
                                }
                            }
                            else if (String.Compare(appType, Constants_Common.AppType.NATIVE.ToString()) == 0)// Native
                            {
                                List<NativeOptionLicense> nativeOptionList = (List<NativeOptionLicense>)hashtable[strItemId];
                                if (nativeOptionList != null && nativeOptionList.Count > 0)
                                {
                                    foreach (NativeOptionLicense nativeOptionInfo in nativeOptionList)
                                    {
                                        if (nativeOptionInfo != null)
                                        {
                                            // The value is the license unique ID, the form that
                                            // checkSelectLicense parses back into an Int64.
                                            ListItem item = new ListItem(nativeOptionInfo.LicenseName, nativeOptionInfo.LicenseUniqueID.ToString());
                                            listItemList.Add(item);

                                            // Because since the Haifun fixed.
                                            expiarationDataList[nativeOptionInfo.LicenseUniqueID.ToString()] = resourceManager.GetL10nString("String_Haifun");
                                        }
                                    }
                                }
                            }
                            else if (String.Compare(appType, Constants_Common.AppType.APPLICATION.ToString()) == 0)// Application
                            {
                                List<ApplicationLicense> appLicenseList = (List<ApplicationLicense>)hashtable[strItemId];
                                if (appLicenseList != null && appLicenseList.Count > 0)
                                {
                                    foreach (ApplicationLicense applicationLicense in appLicenseList)
                                    {
                                        if (applicationLicense != null)
                                        {
                                            ListItem item = new ListItem(applicationLicense.LicenseName, applicationLicense.LicenseUniqueID.ToString());
                                            listItemList.Add(item);

                                            // getExpiarationData turns the ExpiresAfter value and
                                            // contract end date, as normalized by appLicenseSort,
                                            // into the expiration text for this license.
                                            expiarationDataList[applicationLicense.LicenseUniqueID.ToString()] = getExpiarationData(applicationLicense.ExpiresAfter, applicationLicense.ContractEndDate);
                                        }
                                    }
                                }
                            }

                            // With no license to offer, the row shows a status text chosen by its
                            // license control type. For NONEXISTENCE the row is styled as disabled
                            // and its check box is disabled too, which also keeps setCheckBox from
                            // checking it.
                            if (listItemList.Count == 0)//If there is no need of license or license key doesn't exist
                            {
                                asp_lblLicenseKey.Text = String.Empty;
                                asp_lblExpirationDate.Text = String.Empty;

                                // int.Parse throws on a non-number; the catch below turns that
                                // into a redirect to the error page.
                                int iLicenseControlType = int.Parse(asp_lblLicenseControlType.Text);
                                if (((Constants_LicenseSelectCtrl.LicenseControlType)iLicenseControlType).Equals(Constants_LicenseSelectCtrl.LicenseControlType.NOTREQUIRED))
                                {//If there is no need of license
                                    asp_lblLicenseName.Text = resourceManager.GetL10nString("LicenseSelectCtrl_asp_lblLicenseUnnecessary");
                                }
                                else if (((Constants_LicenseSelectCtrl.LicenseControlType)iLicenseControlType).Equals(Constants_LicenseSelectCtrl.LicenseControlType.NONEXISTENCE))
                                {//If license key doesn't exist
                                    asp_lblLicenseName.Text = resourceManager.GetL10nString("LicenseSelectCtrl_asp_lblLicenseNotExists");
                                    e.Row.CssClass = Constants_Common.css_DisableItem;
                                    ((CheckBox)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_chbButton)).Enabled = false;
                                }
                            }
                            else if (listItemList.Count == 1)//In case a license can be selected ,one.
                            {
                                // With exactly one license there is no drop-down. The name is
                                // HTML-encoded into the label, and the ID goes into the license
                                // key label, where saveLicenseList reads it back.
                                asp_lblLicenseName.Text = WebUtility.HtmlEncodePlus(listItemList[0].Text);
                                asp_lblLicenseKey.Text = listItemList[0].Value;
                                // The lookup by value always finds an entry here, since each
                                // branch above wrote an expiration under the value of every item
                                // it added.
                                asp_lblExpirationDate.Text = expiarationDataList[listItemList[0].Value].ToString();
                            }
                            else //In case the license can be selected a few
                            {
                                // With several licenses, the label is hidden and the drop-down
                                // shown; because the drop-down is visible, saveLicenseList takes
                                // its value instead of the license key label.
                                asp_lblLicenseName.Visible = false;
                                asp_drpLicenseSelect.Visible = true;
                                foreach (ListItem item in listItemList)
                                {
                                    if (item != null)
                                    {
                                        asp_drpLicenseSelect.Items.Add(item);
                                    }
                                }

                                Hashtable licenseTable = SelectLicenseListTable;
                                // A stored choice is selected again. Without one, the drop-down
                                // keeps its first item, which is the same first-list default that
                                // resetSelectLicenseList stores.
                                if (licenseTable.ContainsKey(strItemId))
                                {
                                    string selectLicense = licenseTable[strItemId].ToString();
                                    asp_drpLicenseSelect.Items.FindByValue(selectLicense).Selected = true;
                                }
                                // Since the first item is selected in the SelectedIndexChanged event after DataBind(), 
                                // it need to display the SelectedValue of DropDownList rather than listItemList[0].Value.
                                asp_lblExpirationDate.Text = expiarationDataList[asp_drpLicenseSelect.SelectedValue].ToString();
                            }
                        }

                        // Device name, serial number, application name and version are
                        // HTML-encoded before rendering; empty values are left as they are.
                        string strDeviceName = ((Label)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lblDeviceName)).Text;
                        if (!String.IsNullOrEmpty(strDeviceName))
                        {
                            ((Label)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lblDeviceName)).Text = DamUIUtility.HtmlEncode(strDeviceName);
                        }
                        string strSerialNo = ((Label)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lblSerialNo)).Text;
                        if (!String.IsNullOrEmpty(strSerialNo))
                        {
                            ((Label)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lblSerialNo)).Text = DamUIUtility.HtmlEncode(strSerialNo);
                        }
                        string strApplicationName = ((Label)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lblApplicationName)).Text;
                        if (!String.IsNullOrEmpty(strApplicationName))
                        {
                            ((Label)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lblApplicationName)).Text = DamUIUtility.HtmlEncode(strApplicationName);
                        }
                        string strVersion = ((Label)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lblVersion)).Text;
                        if (!String.IsNullOrEmpty(strVersion))
                        {
                            ((Label)e.Row.FindControl(Constants_LicenseSelectCtrl.asp_lblVersion)).Text = DamUIUtility.HtmlEncode(strVersion);
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Because of transition of Response.Redirect method are ignored exception
                //See the Microsoft Knowledge Base.
                //article 312629(http://support.microsoft.com/default.aspx?scid=kb;en-us;Q312629)
            }
            catch (SrvcDataBaseException databaseException)
            {
                // Database and other failures are logged and redirected here instead of being
                // rethrown, since this runs inside DataBind.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(databaseException));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, databaseException);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Get ExpiarationData.
        /// </summary>
        /// <param name="i_expiarationData">expiarationData,-1:"Haifun" 0: not display 1:Date 2:*</param>
        /// <param name="i_contractEndDate">ContractEndDate</param>
        /// <returns>Expiration Date String</returns>
        private string getExpiarationData(string i_expiarationData, DateTime i_contractEndDate)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            // An empty ExpiresAfter together with a contract end date of DateTime.MinValue leaves
            // an empty string, so the expiration cell stays blank.
            string expiarationData = string.Empty;

            if (!string.IsNullOrEmpty(i_expiarationData))
            {
                // ASTERISK selects the unlimited text and STRING_MINUSONE selects the
                // String_Haifun text. Any other value is HTML-encoded into the date format text;
                // after appLicenseSort these are numeric strings, since it replaces non-numeric
                // values with STRING_ZERO.
                if (i_expiarationData.CompareTo(Constants_Common.ASTERISK) == 0)
                {//Unlimited
                    expiarationData = resourceManager.GetL10nString("License_ExpiresAfter_NonLimit");
                }
                else if (i_expiarationData.CompareTo(Constants_Common.STRING_MINUSONE) == 0)
                {//Not applicable
                    expiarationData = resourceManager.GetL10nString("String_Haifun");
                }
                else
                {//Display date
                    expiarationData = String.Format(resourceManager.GetL10nString("License_ExpiresAfter_Format_Date"),DamUIUtility.HtmlEncode(i_expiarationData));
                }
            }
            else if (i_contractEndDate != DateTime.MinValue)
            {
                expiarationData = ApplicationLogic.GetAppInstallDateTimeString(i_contractEndDate);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());

            return expiarationData;
        }

        /// <summary>
        /// Line command control.
        /// </summary>
        /// <param name="sender">The object that calls this method.</param>
        /// <param name="e">GridViewCommandEventArgs Event Data.</param>
        protected void asp_grvLicenseList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                //Save Select Info  
                saveSelectInfo();

                // The current selections are saved before sorting because reload rebinds the grid,
                // which would otherwise lose the check boxes and drop-down choices of the current
                // page.
                SortData sortData = null;
                // Only commands with a CommandArgument sort. The argument is parsed as an int
                // column index and passed with the command name to SortFunction.Change. A missing
                // sort state in session skips the change but still reloads.
                if (!string.IsNullOrEmpty((string)e.CommandArgument))
                {
                    object sortDataObject = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                    if (sortDataObject != null && sortDataObject is SortData)
                    {
                        SortFunction sortClass = new SortFunction();
                        sortData = (SortData)sortDataObject;
                        sortClass.Change(int.Parse(e.CommandArgument.ToString()), e.CommandName, ref sortData);
                        SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, Page);
                    }
                    // reload goes back to page 1 and rebinds, which also sets the reload flag so
                    // OnPreRender skips its own binding.
                    reload();
                }
            }
            catch (SrvcDataBaseException databaseException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(databaseException));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, databaseException);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        #endregion        
        //---Page, Event control Last line---
        #region Event handler of paging navigator

        /// <summary>
        /// Paging navigator's PagingChanged event handler.
        /// </summary>
        /// <param name="sender">The object that calls this method.</param>
        /// <param name="e">The e parameter is an EventArgs object.</param>
        private void asp_pagingNavigator_PagingChanged(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // Selections are saved before the page index changes, while the grid still holds
                // the rows of the page the user was on.
                if (sender is PagingNavigator)
                {
                    //Save Select Info
                     saveSelectInfo();

                    //Set the display item.
                    if (((PagingNavigator)sender).CurrentPage != 0)
                    {
                        // Navigator pages start at 1 and GridView.PageIndex starts at 0, so page 3
                        // maps to index 2; CurrentPage 0 leaves the index as it was. OnPreRender
                        // then rebinds with the new index.
                        asp_grvLicenseList.PageIndex = ((PagingNavigator)sender).CurrentPage - 1;
                    }
                }
            }
            catch (SrvcDataBaseException databaseException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(databaseException));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, databaseException);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region Tools

        /// <summary>
        /// Tool-Button setting
        /// </summary>
        private void settingToolbar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            // Runs on every request from Page_Load, so the buttons and their click handlers exist
            // again before postback events are raised.
            if (ToolbarItemList.Count > 0)
            {
                asp_toolBar.Visible = true;
                // Cleared before adding so each request builds the buttons from an empty toolbar.
                asp_toolBar.Clear();

                foreach (Constants_LicenseSelectCtrl.ToolbarItemType toolItem in ToolbarItemList)
                {
                    // Item types other than SELECTALL and CLEARALL add no button.
                    switch (toolItem)
                    {
                        case Constants_LicenseSelectCtrl.ToolbarItemType.SELECTALL:
                            //SelectAll
                            asp_toolBar.AddButton(new ToolBarButton(Constants_Common.TOOLBAR_SELECTALL, resourceManager.GetL10nString("ToolBar_SelectAll"),
                                                  new EventHandler(selectAllButton_ClickEvent)));
                            break;
                        case Constants_LicenseSelectCtrl.ToolbarItemType.CLEARALL:
                            //clearAll
                            asp_toolBar.AddButton(new ToolBarButton(Constants_Common.TOOLBAR_CLEARALL, resourceManager.GetL10nString("ToolBar_ClearAll"),
                                                  new EventHandler(clearAllButton_ClickEvent)));
                            break;
                    }
                }
            }
            else
            {
                this.asp_toolBar.Visible = false;
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());

        }

        /// <summary>
        /// Select All Button ClickEvent.
        /// </summary>
        /// <param name="sender">Press the button</param>
        /// <param name="e">Event structure</param>
        private void selectAllButton_ClickEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            // Passing true checks every item key in LicenseListTable.
            selectAll(true);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Clear All Button ClickEvent.
        /// </summary>
        /// <param name="sender">Press the button</param>
        /// <param name="e">Event structure</param>
        private void clearAllButton_ClickEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            // Passing false stores an empty check list.
            selectAll(false);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Select all Method.
        /// </summary>
        /// <param name="i_checkState">CheckBox Status</param>
        private void selectAll(bool i_checkState)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                List<string> list = new List<string>();
                // Select all puts every non-empty key of LicenseListTable into the session check
                // list, across all pages and including rows without a license, while clear all
                // stores an empty list. The check boxes change only when the grid is next bound,
                // where setCheckBox skips disabled rows.
                if (i_checkState)
                {
                    Hashtable table = LicenseListTable;
                    foreach (string key in table.Keys)
                    {
                        if (!string.IsNullOrEmpty(key))
                        {
                            list.Add(key);
                        }
                    }
                }

                SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, list, Page);

                list = null;
            }
            catch (SrvcDataBaseException databaseException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(databaseException));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, databaseException);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Setting checkbox.
        /// </summary>
        private void setCheckBox()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                object checkListObject = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
                List<string> checkList = new List<string>();
                if (checkListObject != null && checkListObject is List<string>)
                {
                    checkList = (List<string>)checkListObject;
                }
                // An empty list leaves every row as bound. Only check boxes on the current page
                // are visited, and this method only ever turns them on.
                if (checkList.Count != 0)
                {
                    foreach (GridViewRow row in asp_grvLicenseList.Rows)
                    {
                        if (row != null)
                        {
                            string id = ((Label)row.FindControl(Constants_LicenseSelectCtrl.asp_lblItemId)).Text;
                            CheckBox flg = (CheckBox)row.FindControl(Constants_LicenseSelectCtrl.asp_chbButton);
                            // Disabled check boxes, as set for rows whose license does not exist,
                            // stay unchecked even when their key is in the list.
                            if (checkList.Contains(id) && flg.Enabled)
                            {
                                ((CheckBox)row.FindControl(Constants_LicenseSelectCtrl.asp_chbButton)).Checked = true;
                            }
                        }
                    }
                }

                checkList = null;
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
        /// Save a checklist
        /// </summary>
        private void saveCheckList()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                List<string> checkList = new List<string>();
                object checkListObject = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
                if (checkListObject != null && checkListObject is List<string>)
                {
                    checkList = (List<string>)checkListObject;
                }
                // With an existing list, rows on the current page add or remove their own key and
                // keys of other pages are kept, so checks survive paging. For example, list {A, C}
                // with row A unchecked and row B checked gives {C, B}. With an empty list, only
                // checked rows are collected.
                if (checkList.Count != 0)
                {
                    foreach (GridViewRow row in asp_grvLicenseList.Rows)
                    {
                        if (row != null)
                        {
                            string id = ((Label)row.FindControl(Constants_LicenseSelectCtrl.asp_lblItemId)).Text;
                            if (((CheckBox)row.FindControl(Constants_LicenseListCtrl.asp_chbButton)).Checked)
                            {
                                if (!checkList.Contains(id))
                                {
                                    checkList.Add(id);
                                }
                            }
                            else
                            {
                                if (checkList.Contains(id))
                                {
                                    checkList.Remove(id);
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (GridViewRow row in asp_grvLicenseList.Rows)
                    {
                        if (row != null)
                        {
                            string id = ((Label)row.FindControl(Constants_LicenseSelectCtrl.asp_lblItemId)).Text;
                            if (((CheckBox)row.FindControl(Constants_LicenseSelectCtrl.asp_chbButton)).Checked)
                            {
                                checkList.Add(id);
                            }
                        }
                    }
                }

                // The list is written back to session in both branches, even when nothing changed.
                SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, checkList, Page);

                checkList = null;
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
        /// <summary>
        /// License Selected IndexChanged.
        /// </summary>
        /// <param name="sender">The object that calls this method.</param>
        /// <param name="e">GridViewCommandEventArgs Event Data.</param>
        protected void asp_drpLicenseSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // Stores the new drop-down choice at once, so OnPreRender rebinds with it and
                // RowDataBound shows the expiration of the chosen license.
                saveSelectInfo();
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        ///Create licenseListTable.
        /// </summary>
        private void createLicenseListTable()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // A new table is built from the current selections, so keys of items no longer
                // selected drop out. tmpTable holds the previous table, whose lists are reused
                // without a new query.
                Hashtable licenseListTable = new Hashtable();

                List<Device> selectDeviceList = SelectDeviceList;
                List<Application> selectApplicationList = SelectApplicationList;
                List<NativeApplication> selectNativeList = SelectNativeList;
                List<TargetPackageInfo> selectNativePackageList = SelectNativePackageList;
                Hashtable tmpTable = LicenseListTable;

                // With no devices the table stays empty, and the reset calls below empty the check
                // list, the license choices and the error lists.
                if (selectDeviceList != null && selectDeviceList.Count > 0)
                {
                    #region filter create
                    List<TargetAppLicenseFilter> targetAppLicFilterList = new List<TargetAppLicenseFilter>();
                    List<TargetNativeOptionLicFilter> targetNativeOptionLicFilterList = new List<TargetNativeOptionLicFilter>();
                    List<TargetNativeOptionLicPackageFilter> targetNativeOptionLicPackageFilterList = new List<TargetNativeOptionLicPackageFilter>();
                    // Device specification IDs listed as non-critical in the DAM settings; they
                    // are compared with each device ID cut by getComparDevSpecificationID.
                    Settings nonCriticalDevSetting = DamSetting.GetDamSettings();
                    List<string> nonCriticalDevList = new List<string>();
                    if (nonCriticalDevSetting != null && nonCriticalDevSetting.NonCriticalDevices != null && nonCriticalDevSetting.NonCriticalDevices.Length > 0)
                    {
                        nonCriticalDevList = new List<string>(nonCriticalDevSetting.NonCriticalDevices);
                    }
                    foreach (Device device in selectDeviceList)
                    {
                        List<Int64> appUniqueIDList = new List<Int64>();
                        List<Int64> nativeAppUniqueIDList = new List<Int64>();
                        List<String> packageNameList = new List<String>();
                        // These lists are rebuilt for each device. Because every pass walks the
                        // same application list, each device produces the same
                        // NoNeedLicenseAppKeyList entries.
                        List<string> noNeedLicenseAppKeyList = new List<string>();
                        if (device != null)
                        {
                            long deviceId = device.DeviceID;
                            // DeviceSelectInfo is read without a null check, so every non-null
                            // device needs it set.
                            string serialNo = device.DeviceSelectInfo.DeviceSerialNumber;
                            #region Application list creation
                            if (selectApplicationList != null && selectApplicationList.Count > 0)
                            {
                                foreach (Application app in selectApplicationList)
                                {
                                    if (app != null)
                                    {
                                        // Keys join the app type, the application key and the
                                        // device ID, one key per device and item pair; for
                                        // example, 2 devices and 3 applications give 6 APPLICATION
                                        // keys.
                                        string key = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(Constants_Common.AppType.APPLICATION.ToString(), app.Key.ToString(), deviceId.ToString());

                                        List<ApplicationLicense> selectAppLicList = new List<ApplicationLicense>();

                                        // Lists loaded earlier are kept as they are. Only missing
                                        // pairs add their AppUniqueID to this device's query, so a
                                        // change in selection queries only new pairs. New keys
                                        // start with an empty list that the query results replace.
                                        if (tmpTable.ContainsKey(key))
                                        {
                                            selectAppLicList = (List<ApplicationLicense>)tmpTable[key];

                                            licenseListTable[key] = selectAppLicList;
                                        }
                                        else
                                        {
                                            licenseListTable[key] = new List<ApplicationLicense>();
                                            appUniqueIDList.Add(app.AppUniqueID);
                                        }

                                        // Recorded for every selected application, whether its
                                        // list was reused or will be queried.
                                        if (!app.LicenseReqd)
                                        {
                                            noNeedLicenseAppKeyList.Add(app.AppUniqueID.ToString());
                                        }
                                    }
                                }
                            }

                            NoNeedLicenseAppKeyList = noNeedLicenseAppKeyList;
                            #endregion
                            #region MFP list creation
                            if (selectNativeList != null && selectNativeList.Count > 0)
                            {
                                foreach (NativeApplication native in selectNativeList)
                                {
                                    if (native != null)
                                    {
                                        string key = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(Constants_Common.AppType.NATIVE.ToString(), native.Key.ToString(), deviceId.ToString());

                                        List<NativeOptionLicense> selectNativeOptionLicList = new List<NativeOptionLicense>();

                                        // Same reuse rule as for applications: only pairs missing
                                        // from the previous table are queried by
                                        // NativeAppUniqueID.
                                        if (tmpTable.ContainsKey(key))
                                        {
                                            selectNativeOptionLicList = (List<NativeOptionLicense>)tmpTable[key];

                                            licenseListTable[key] = selectNativeOptionLicList;
                                        }
                                        else
                                        {
                                            licenseListTable[key] = new List<NativeOptionLicense>();
                                            nativeAppUniqueIDList.Add(native.NativeAppUniqueID);
                                        }
                                    }
                                }
                            }
                            #endregion
                            #region Package creation
                            if (selectNativePackageList != null && selectNativePackageList.Count > 0)
                            {
                                foreach (TargetPackageInfo package in selectNativePackageList)
                                {
                                    if (package != null)
                                    {
                                        string key = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(Constants_Common.AppType.PACKAGE.ToString(), package.PackageName, deviceId.ToString());

                                        List<LicensePackage> selectLicPackageList = new List<LicensePackage>();

                                        // Same reuse rule for packages, queried by PackageName.
                                        if (tmpTable.ContainsKey(key))
                                        {
                                            selectLicPackageList = (List<LicensePackage>)tmpTable[key];

                                            licenseListTable[key] = selectLicPackageList;
                                        }
                                        else
                                        {
                                            licenseListTable[key] = new List<LicensePackage>();
                                            packageNameList.Add(package.PackageName);
                                        }
                                    }
                                }
                            }
                            #endregion
                            #region Create filter
                            // Each device gets at most one filter per item kind, carrying every ID
                            // still to be queried for that device.
                            if (appUniqueIDList.Count > 0)
                            {
                                TargetAppLicenseFilter filter = new TargetAppLicenseFilter();
                                // LicEncryptType is set only for devices in the DAM device table:
                                // 6 when the device has no specification ID or its cut ID is in
                                // the non-critical list, 5 otherwise.
                                if (device.IsInDamDeviceTable)
                                {
                                    bool nonCriticalFlg = false;
                                    if (device.DeviceSpecificationID == null || string.IsNullOrEmpty(device.DeviceSpecificationID.Trim()))
                                    {
                                        nonCriticalFlg = true;
                                    }
                                    else if (nonCriticalDevList != null && nonCriticalDevList.Contains(getComparDevSpecificationID(device.DeviceSpecificationID.Trim())))
                                    {
                                        nonCriticalFlg = true;
                                    }

                                    if (nonCriticalFlg)
                                    {
                                        filter.LicEncryptType = 6;
                                    }
                                    else
                                    {
                                        filter.LicEncryptType = 5;
                                    }
                                }
                                filter.AppUniqueIDList = appUniqueIDList;
                                // A missing serial number is sent as an empty string, never as
                                // null.
                                if (!string.IsNullOrEmpty(serialNo))
                                {
                                    filter.DeviceSerialNo = serialNo;
                                }
                                else
                                {
                                    filter.DeviceSerialNo = string.Empty;
                                }
                                filter.DeviceID = deviceId;
                                targetAppLicFilterList.Add(filter);
                            }

                            if (nativeAppUniqueIDList.Count > 0)
                            {
                                TargetNativeOptionLicFilter filter = new TargetNativeOptionLicFilter();
                                filter.NativeAppUniqueIDList = nativeAppUniqueIDList;
                                if (!string.IsNullOrEmpty(serialNo))
                                {
                                    filter.DeviceSerialNo = serialNo;
                                }
                                else
                                {
                                    filter.DeviceSerialNo = string.Empty;
                                }
                                filter.DeviceID = deviceId;
                                targetNativeOptionLicFilterList.Add(filter);
                            }

                            if (packageNameList.Count > 0)
                            {
                                TargetNativeOptionLicPackageFilter filter = new TargetNativeOptionLicPackageFilter();
                                filter.PackageNameList = packageNameList;
                                if (!string.IsNullOrEmpty(serialNo))
                                {
                                    filter.DeviceSerialNo = serialNo;
                                }
                                else
                                {
                                    filter.DeviceSerialNo = string.Empty;
                                }
                                filter.DeviceID = deviceId;
                                targetNativeOptionLicPackageFilterList.Add(filter);
                            }
                            #endregion
                        }
                    }
                    #endregion
                    #region acquisition
                    // Each item kind is queried once for all devices together. Results replace the
                    // empty lists under keys rebuilt from the type, the returned unique ID and the
                    // device ID. Keys with no returned set keep their empty list, so their row
                    // shows a not-required or not-exists text.
                    LicenseLogic licenseLogic = new LicenseLogic();
                    if (targetAppLicFilterList.Count > 0)
                    {
                        List<ApplicationLicenseSet> appLicenseSetList = licenseLogic.GetAppLicenseList(targetAppLicFilterList);
                        if (appLicenseSetList != null && appLicenseSetList.Count > 0)
                        {
                            foreach (ApplicationLicenseSet appLicSet in appLicenseSetList)
                            {
                                if (appLicSet != null)
                                {
                                    string key = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(Constants_Common.AppType.APPLICATION.ToString(), appLicSet.AppUniqueID.ToString(), appLicSet.DeviceID.ToString());
                                    // appLicenseSort reorders the licenses and needs the serial
                                    // number to find those already in use.
                                    List<ApplicationLicense> appLicenseInfoList = appLicenseSort(appLicSet.LicenseList, appLicSet.DeviceSerialNo);
                                    licenseListTable[key] = appLicenseInfoList;
                                }
                            }
                        }
                    }
                    if (targetNativeOptionLicFilterList.Count > 0)
                    {
                        List<NativeOptionLicenseSet> nativeLicenseSetList = licenseLogic.GetNativeLicenseList(targetNativeOptionLicFilterList);
                        if (nativeLicenseSetList != null && nativeLicenseSetList.Count > 0)
                        {
                            foreach (NativeOptionLicenseSet nativeLicSet in nativeLicenseSetList)
                            {
                                if (nativeLicSet != null)
                                {
                                    string key = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(Constants_Common.AppType.NATIVE.ToString(), nativeLicSet.NativeAppUniqueID.ToString(), nativeLicSet.DeviceID.ToString());
                                    // Native lists are sorted in place and stored under the
                                    // rebuilt key.
                                    List<NativeOptionLicense> nativeLicenseInfoList = nativeLicenseSort(nativeLicSet.NativeOptionLicenceList);
                                    licenseListTable[key] = nativeLicenseInfoList;
                                }
                            }
                        }
                    }
                    if (targetNativeOptionLicPackageFilterList.Count > 0)
                    {
                        List<NativeOptionLicPackageSet> licensePackageSetList = licenseLogic.GetPackageLicenseList(targetNativeOptionLicPackageFilterList);
                        if (licensePackageSetList != null && licensePackageSetList.Count > 0)
                        {
                            foreach (NativeOptionLicPackageSet packageLicSet in licensePackageSetList)
                            {
                                if (packageLicSet != null)
                                {
                                    // Package keys use the returned PackageName again, so it must
                                    // equal the selected package name for the result to land on
                                    // the same key.
                                    string key = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(Constants_Common.AppType.PACKAGE.ToString(), packageLicSet.PackageName, packageLicSet.DeviceID.ToString());
                                    List<LicensePackage> licensePackageInfoList = licensePackageSort(packageLicSet.NativeOptionLicPackageList);
                                    licenseListTable[key] = licensePackageInfoList;
                                }
                            }
                        }
                    }
                    #endregion
                }

                // The table must be stored before the reset calls, since each one reads
                // LicenseListTable. resetCheckList runs before resetSelectLicenseList so it still
                // sees the previous license choices when deciding which checks to keep.
                LicenseListTable = licenseListTable;
                resetCheckList();
                resetSelectLicenseList();
                resetErrorInfo();
            }
            catch (SrvcDataBaseException databaseException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(databaseException));
                throw;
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
        /// Get Compareable DeviceSpecificationID .
        /// </summary>
        /// <param name="i_devSpecificationID">DeviceSpecificationID</param>
        /// <returns>Compareable DeviceSpecificationID</returns>
        private string getComparDevSpecificationID(string i_devSpecificationID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            string devSpecificationID = i_devSpecificationID;

            if (!string.IsNullOrEmpty(i_devSpecificationID))
            {
                // Keeps the part before the first CHAR_HYPHEN character, so a value with the
                // separator returns only its leading segment; a value without it is returned
                // whole.
                string[] splitDevSpecificationIDs = i_devSpecificationID.Split(DamUiLibrary.Constants.Constants_Common.CHAR_HYPHEN);
                if (splitDevSpecificationIDs != null && splitDevSpecificationIDs.Length > 0)
                {
                    devSpecificationID = splitDevSpecificationIDs[0];
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());

            return devSpecificationID;
        }

        /// <summary>
        /// Sort application Licenses.
        /// </summary>
        /// <param name="i_appLicenseList">Application License List</param>
        /// <param name="i_serialNo">Serial No</param>
        /// <returns>Sorted Application License List</returns>
        private List<ApplicationLicense> appLicenseSort(List<ApplicationLicense> i_appLicenseList, string i_serialNo)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            List<ApplicationLicense> appLicenseInfoList = new List<ApplicationLicense>();
            try
            {
                if (i_appLicenseList != null && i_appLicenseList.Count > 0)
                {
                    List<ApplicationLicense> noLimitedAppLicenseInfoList = new List<ApplicationLicense>();
                    List<ApplicationLicense> limitedAppLicenseInfoList = new List<ApplicationLicense>();
                    List<ApplicationLicense> contractEndDateLimitedAppLicenseInfoList = new List<ApplicationLicense>();

                    List<ApplicationLicense> noLimitedUsedAppLicenseInfoList = new List<ApplicationLicense>();
                    List<ApplicationLicense> limitedUsedAppLicenseInfoList = new List<ApplicationLicense>();

                    LicenseLogic licenseLogic = new LicenseLogic();
                    // The IDs returned for this serial number are compared with LicenseUniqueID to
                    // find licenses already used. Used licenses get the localized used suffix on
                    // their name and are placed after every unused one.
                    List<long> licenseUsedDeviceList = licenseLogic.GetLicenseUsedDeviceList(i_serialNo);

                    foreach (ApplicationLicense license in i_appLicenseList)
                    {
                        if (license != null)
                        {
                            if (licenseUsedDeviceList.Contains(license.LicenseUniqueID))
                            {
                                ApplicationLicense appLicenseInfo = license;
                                StringBuilder licenseNameUsedTmp = new StringBuilder();
                                licenseNameUsedTmp.Append(license.LicenseName);
                                licenseNameUsedTmp.Append(resourceManager.GetL10nString("LicenseSelectControl_License_Used"));
                                appLicenseInfo.LicenseName = licenseNameUsedTmp.ToString();
                                // For used licenses, ASTERISK goes to the unlimited used group.
                                // Anything else goes to the limited used group, with non-numbers
                                // replaced by STRING_ZERO and empty values replaced by
                                // STRING_MINUSONE.
                                if (!string.IsNullOrEmpty(appLicenseInfo.ExpiresAfter))
                                {
                                    if (appLicenseInfo.ExpiresAfter.CompareTo(Constants_Common.ASTERISK) == 0)
                                    {//Unlimited 
                                        noLimitedUsedAppLicenseInfoList.Add(appLicenseInfo);
                                    }
                                    else
                                    {
                                        int iLicTermTime = 0;
                                        if (!Int32.TryParse(appLicenseInfo.ExpiresAfter, out iLicTermTime))
                                        {
                                            appLicenseInfo.ExpiresAfter = Constants_Common.STRING_ZERO;
                                        }
                                        limitedUsedAppLicenseInfoList.Add(appLicenseInfo);
                                    }
                                }
                                else
                                {
                                    appLicenseInfo.ExpiresAfter = Constants_Common.STRING_MINUSONE;
                                    limitedUsedAppLicenseInfoList.Add(appLicenseInfo);
                                }
                            }
                            else
                            {
                                // Unused licenses fall into three groups: ASTERISK is unlimited;
                                // another non-empty value is limited, with non-numbers set to
                                // STRING_ZERO; an empty value with no contract end date is limited
                                // with STRING_MINUSONE; and an empty value with a contract end
                                // date goes to the contract group.
                                if (!string.IsNullOrEmpty(license.ExpiresAfter))
                                {
                                    if (license.ExpiresAfter.CompareTo(Constants_Common.ASTERISK) == 0)
                                    {//Unlimited 
                                        noLimitedAppLicenseInfoList.Add(license);
                                    }
                                    else
                                    {
                                        int iLicTermTime = 0;
                                        if (!Int32.TryParse(license.ExpiresAfter, out iLicTermTime))
                                        {
                                            license.ExpiresAfter = Constants_Common.STRING_ZERO;

                                        }
                                        limitedAppLicenseInfoList.Add(license);
                                    }
                                }
                                else if (license.ContractEndDate == DateTime.MinValue)
                                {
                                    license.ExpiresAfter = Constants_Common.STRING_MINUSONE;
                                    limitedAppLicenseInfoList.Add(license);
                                }
                                else
                                {
                                    contractEndDateLimitedAppLicenseInfoList.Add(license);

                                }
                            }
                        }
                    }

                    // Final order: unused unlimited in input order, unused limited by
                    // LicenseCompare, unused with a contract end date by
                    // LicenseContractEndDateCompare, used unlimited in input order, then used
                    // limited by LicenseCompare. For example, unused L1 "*" and L2 "30" with used
                    // L3 "*" give L1, L2, L3.
                    if (noLimitedAppLicenseInfoList.Count > 0)
                    {
                        // The unlimited group becomes the result list itself, and the later groups
                        // are appended to it.
                        appLicenseInfoList = noLimitedAppLicenseInfoList;
                    }
                    if (limitedAppLicenseInfoList.Count > 0)
                    {
                        limitedAppLicenseInfoList.Sort(new LicenseLogic.LicenseCompare());
                        appLicenseInfoList.AddRange(limitedAppLicenseInfoList);
                    }
                    if (contractEndDateLimitedAppLicenseInfoList.Count > 0)
                    {
                        contractEndDateLimitedAppLicenseInfoList.Sort(new LicenseLogic.LicenseContractEndDateCompare());
                        appLicenseInfoList.AddRange(contractEndDateLimitedAppLicenseInfoList);
                    }
                    if (noLimitedUsedAppLicenseInfoList.Count > 0)
                    {
                        appLicenseInfoList.AddRange(noLimitedUsedAppLicenseInfoList);
                    }
                    if (limitedUsedAppLicenseInfoList.Count > 0)
                    {
                        limitedUsedAppLicenseInfoList.Sort(new LicenseLogic.LicenseCompare());
                        appLicenseInfoList.AddRange(limitedUsedAppLicenseInfoList);
                    }
                }

            }
            catch (SrvcDataBaseException databaseException)
            {
                // Errors from the used-license query are logged and rethrown to
                // createLicenseListTable.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(databaseException));
                throw;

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

            return appLicenseInfoList;
        }

        /// <summary>
        /// Sort native Licenses.
        /// </summary>
        /// <param name="i_nativeLicenseList">Native License List</param>
        /// <returns>Sorted Native License List</returns>
        private List<NativeOptionLicense> nativeLicenseSort(List<NativeOptionLicense> i_nativeLicenseList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            List<NativeOptionLicense> nativeLicenseInfoList = new List<NativeOptionLicense>();
            // Sorts the given list in place with NativeLicenseCompare and returns that same list,
            // so a null input returns null, which RowDataBound, resetCheckList and
            // resetSelectLicenseList treat like an empty list.
            if (i_nativeLicenseList != null && i_nativeLicenseList.Count > 0)
            {
                i_nativeLicenseList.Sort(new LicenseLogic.NativeLicenseCompare());
            }
            nativeLicenseInfoList = i_nativeLicenseList;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());

            return nativeLicenseInfoList;
        }

        /// <summary>
        /// Sort Package Licenses.
        /// </summary>
        /// <param name="i_licensePackageList">License Package List</param>
        /// <returns>Sorted License Package List</returns>
        private List<LicensePackage> licensePackageSort(List<LicensePackage> i_licensePackageList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            List<LicensePackage> licensePackageInfoList = new List<LicensePackage>();
            // Same as for native licenses: the package list is sorted in place with
            // LicensePackageCompare and returned as is, null included.
            if (i_licensePackageList != null && i_licensePackageList.Count > 0)
            {
                i_licensePackageList.Sort(new LicenseLogic.LicensePackageCompare());
            }
            licensePackageInfoList = i_licensePackageList;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());

            return licensePackageInfoList;
        }

        /// <summary>
        /// reset CheckList
        /// </summary>
        private void resetCheckList()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            // Rebuilds the session check list against the new LicenseListTable. Keys with no
            // stored license choice are checked automatically when a license exists or the
            // application needs none. On the first run, a checked key whose stored choice is no
            // longer in its list is unchecked. Keys missing from the table are dropped.
            object oldCheckObject = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
            List<string> oldCheckList = new List<string>();
            if (oldCheckObject != null && oldCheckObject is List<string>)
            {
                oldCheckList = (List<string>)oldCheckObject;
            }

            List<string> newCheckList = new List<string>();

            Hashtable licenseTable = LicenseListTable;
            Hashtable selectLicenseTabel = SelectLicenseListTable;
            List<String> noNeedLicenseAppKeyList = NoNeedLicenseAppKeyList;


            if (licenseTable.Count > 0)
            {
                foreach (string key in licenseTable.Keys)
                {
                    if (!string.IsNullOrEmpty(key))
                    {
                        string strAppType = string.Empty;
                        string appKey = string.Empty;
                        string devID = string.Empty;
                        DamUIUtility.GetAppTypeAndAppKeyAndDevID(key, ref strAppType, ref appKey, ref devID);
                        // A key without an entry in SelectLicenseListTable is new to this
                        // selection, so it is checked by default when it has any license; rows
                        // with an empty list, such as NONEXISTENCE rows, are not added.
                        if (!selectLicenseTabel.ContainsKey(key))
                        {
                            bool isAddCheckList = false;
                            if (String.Compare(strAppType, Constants_Common.AppType.PACKAGE.ToString()) == 0)
                            {
                                List<LicensePackage> packageList = (List<LicensePackage>)licenseTable[key];
                                if (packageList != null && packageList.Count > 0)
                                {
                                    isAddCheckList = true;
                                }
                            }
                            else if (String.Compare(strAppType, Constants_Common.AppType.NATIVE.ToString()) == 0)
                            {
                                List<NativeOptionLicense> nativeOptionList = (List<NativeOptionLicense>)licenseTable[key];
                                if (nativeOptionList != null && nativeOptionList.Count > 0)
                                {
                                    isAddCheckList = true;
                                }
                            }
                            else if (String.Compare(strAppType, Constants_Common.AppType.APPLICATION.ToString()) == 0)
                            {
                                List<ApplicationLicense> appLicenseList = (List<ApplicationLicense>)licenseTable[key];
                                if (appLicenseList != null && appLicenseList.Count > 0)
                                {
                                    isAddCheckList = true;
                                }
                                else if (noNeedLicenseAppKeyList.Contains(appKey))
                                {
                                    // An application with no license but with LicenseReqd false
                                    // still counts as checkable.
                                    isAddCheckList = true;
                                }
                            }

                            if (isAddCheckList)
                            {
                                if (!oldCheckList.Contains(key))
                                {
                                    oldCheckList.Add(key);
                                }
                            }
                        }
                        else if (IsFirstTime && oldCheckList.Contains(key))
                        {
                            bool isHave = false;
                            string licenseKey = selectLicenseTabel[key].ToString();
                            if (String.Compare(strAppType, Constants_Common.AppType.PACKAGE.ToString()) == 0)
                            {
                                List<LicensePackage> packageList = (List<LicensePackage>)licenseTable[key];
                                if (packageList != null && packageList.Count > 0)
                                {
                                    foreach (LicensePackage packageInfo in packageList)
                                    {
                                        if (packageInfo != null)
                                        {
                                            if (String.Compare(licenseKey, packageInfo.LicensePackageUniqueID.ToString()) == 0)
                                            {
                                                isHave = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (String.Compare(strAppType, Constants_Common.AppType.NATIVE.ToString()) == 0)
                            {
                                List<NativeOptionLicense> nativeOptionList = (List<NativeOptionLicense>)licenseTable[key];
                                if (nativeOptionList != null && nativeOptionList.Count > 0)
                                {
                                    foreach (NativeOptionLicense nativeOptionInfo in nativeOptionList)
                                    {
                                        if (nativeOptionInfo != null)
                                        {
                                            if (String.Compare(licenseKey, nativeOptionInfo.LicenseUniqueID.ToString()) == 0)
                                            {
                                                isHave = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (String.Compare(strAppType, Constants_Common.AppType.APPLICATION.ToString()) == 0)
                            {
                                List<ApplicationLicense> appLicenseList = (List<ApplicationLicense>)licenseTable[key];
                                if (appLicenseList != null && appLicenseList.Count > 0)
                                {
                                    foreach (ApplicationLicense applicationLicense in appLicenseList)
                                    {
                                        if (applicationLicense != null)
                                        {
                                            if (String.Compare(licenseKey, applicationLicense.LicenseUniqueID.ToString()) == 0)
                                            {
                                                isHave = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                else if (noNeedLicenseAppKeyList.Contains(appKey))
                                {
                                    isHave = true;
                                }
                            }

                            if (!isHave)
                            {
                                oldCheckList.Remove(key);
                            }
                        }
                    }
                }

                // Keys of items no longer selected are filtered out here, so the stored list holds
                // only keys present in LicenseListTable.
                if (oldCheckList.Count > 0)
                {
                    foreach (string key in oldCheckList)
                    {
                        if (!string.IsNullOrEmpty(key) && licenseTable.ContainsKey(key))
                        {
                            newCheckList.Add(key);
                        }
                    }
                }

                // Cleared only when the table has entries; with an empty table the flag keeps its
                // value.
                IsFirstTime = false;
            }

            // Written even when the table is empty, which stores an empty list.
            SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, newCheckList, Page);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// reset SelectLicenseList
        /// </summary>
        private void resetSelectLicenseList()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            Hashtable licenseTable = LicenseListTable;
            Hashtable selectLicenseTabel = SelectLicenseListTable;
            // Every key of LicenseListTable gets an entry: the stored choice if it is still in the
            // key's list, otherwise the first entry of the list, or an empty string when the list
            // is empty or null.
            Hashtable newSelectLicenseTabel = new Hashtable();

            if (licenseTable.Count > 0)
            {
                foreach (object key in licenseTable.Keys)
                {
                    if (key != null)
                    {
                        string selLicKey = string.Empty;
                        string strAppType = string.Empty;
                        string appKey = string.Empty;
                        string devID = string.Empty;
                        DamUIUtility.GetAppTypeAndAppKeyAndDevID(key.ToString(), ref strAppType, ref appKey, ref devID);
                        // Stored choices are matched against LicensePackageUniqueID for packages
                        // and against LicenseUniqueID for the other types.
                        if (String.Compare(strAppType, Constants_Common.AppType.PACKAGE.ToString()) == 0)
                        {
                            List<LicensePackage> packageList = (List<LicensePackage>)licenseTable[key.ToString()];
                            if (packageList != null && packageList.Count > 0)
                            {
                                bool isHave = false;
                                string tmpLicKey = string.Empty;
                                if (selectLicenseTabel.ContainsKey(key.ToString()))
                                {
                                    tmpLicKey = selectLicenseTabel[key.ToString()].ToString();
                                    foreach (LicensePackage packageInfo in packageList)
                                    {
                                        if (packageInfo != null)
                                        {
                                            if (String.Compare(tmpLicKey, packageInfo.LicensePackageUniqueID.ToString()) == 0)
                                            {
                                                isHave = true;
                                                break;
                                            }
                                        }
                                    }
                                }

                                if (isHave)
                                {
                                    selLicKey = tmpLicKey;
                                }
                                else
                                {
                                    selLicKey = packageList[0].LicensePackageUniqueID.ToString();
                                }
                            }
                        }
                        else if (String.Compare(strAppType, Constants_Common.AppType.NATIVE.ToString()) == 0)
                        {
                            List<NativeOptionLicense> nativeOptionList = (List<NativeOptionLicense>)licenseTable[key.ToString()];
                            if (nativeOptionList != null && nativeOptionList.Count > 0)
                            {
                                bool isHave = false;
                                string tmpLicKey = string.Empty;
                                if (selectLicenseTabel.ContainsKey(key.ToString()))
                                {
                                    tmpLicKey = selectLicenseTabel[key.ToString()].ToString();
                                    foreach (NativeOptionLicense nativeOptionInfo in nativeOptionList)
                                    {
                                        if (nativeOptionInfo != null)
                                        {
                                            if (String.Compare(tmpLicKey, nativeOptionInfo.LicenseUniqueID.ToString()) == 0)
                                            {
                                                isHave = true;
                                                break;
                                            }
                                        }
                                    }
                                }

                                if (isHave)
                                {
                                    selLicKey = tmpLicKey;
                                }
                                else
                                {
                                    selLicKey = nativeOptionList[0].LicenseUniqueID.ToString();
                                }
                            }
                        }
                        else
                        {
                            // Any type other than PACKAGE or NATIVE is read as an application
                            // license list.
                            List<ApplicationLicense> appLicenseList = (List<ApplicationLicense>)licenseTable[key.ToString()];
                            if (appLicenseList != null && appLicenseList.Count > 0)
                            {
                                bool isHave = false;
                                string tmpLicKey = string.Empty;
                                if (selectLicenseTabel.ContainsKey(key.ToString()))
                                {
                                    tmpLicKey = selectLicenseTabel[key.ToString()].ToString();
                                    foreach (ApplicationLicense applicationLicense in appLicenseList)
                                    {
                                        if (applicationLicense != null)
                                        {
                                            if (String.Compare(tmpLicKey, applicationLicense.LicenseUniqueID.ToString()) == 0)
                                            {
                                                isHave = true;
                                                break;
                                            }
                                        }
                                    }
                                }

                                if (isHave)
                                {
                                    selLicKey = tmpLicKey;
                                }
                                else
                                {
                                    selLicKey = appLicenseList[0].LicenseUniqueID.ToString();
                                }
                            }
                        }

                        // Empty string entries mean no license. checkSelectLicense reports checked
                        // rows with an empty choice as errors unless the application needs no
                        // license.
                        newSelectLicenseTabel[key.ToString()] = selLicKey;
                    }
                }
            }

            // Choices for keys missing from LicenseListTable are dropped together with the old
            // table.
            SelectLicenseListTable = newSelectLicenseTabel;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// reset ErrorInfo
        /// </summary>
        private void resetErrorInfo()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            Hashtable licenseTable = LicenseListTable;
            List<string> errorItemList = ErrorItemIdList;

            // Error keys are kept only while they are still in LicenseListTable, so errors of
            // removed items vanish while kept items stay marked.
            List<string> newErrorItemList = new List<string>();
            foreach (string itemID in errorItemList)
            {
                if (!string.IsNullOrEmpty(itemID) && licenseTable.ContainsKey(itemID))
                {
                    newErrorItemList.Add(itemID);
                }
            }

            List<string> loginAppErrorItemList = LoginAppErrorItemIdList;

            List<string> newLoginAppErrorItemList = new List<string>();
            foreach (string itemID in loginAppErrorItemList)
            {
                if (!string.IsNullOrEmpty(itemID) && licenseTable.ContainsKey(itemID))
                {
                    newLoginAppErrorItemList.Add(itemID);
                }
            }

            ErrorItemIdList = newErrorItemList;
            LoginAppErrorItemIdList = newLoginAppErrorItemList;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Saves License list.
        /// </summary>
        private void saveLicenseList()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            // Only rows on the current page are written; choices for other pages stay as stored.
            // The value is the drop-down selection when the drop-down is visible, otherwise the
            // license key label, which is empty for rows without a license.
            Hashtable licenseListTabel = SelectLicenseListTable;
            foreach (GridViewRow row in this.asp_grvLicenseList.Rows)
            {
                if (row != null)
                {
                    string value = string.Empty;
                    string id = ((Label)row.FindControl(Constants_LicenseSelectCtrl.asp_lblItemId)).Text;
                    DropDownList ddl = ((DropDownList)row.FindControl(Constants_LicenseSelectCtrl.asp_drpLicenseSelect));
                    if (ddl.Visible)
                    {
                        value = ddl.SelectedValue;
                    }
                    else
                    {
                        value = ((Label)row.FindControl(Constants_LicenseSelectCtrl.asp_lblLicenseKey)).Text;
                    }

                    // The indexer adds new keys and replaces existing ones.
                    licenseListTabel[id] = value;
                }
            }

            SelectLicenseListTable = licenseListTabel;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// reload.
        /// </summary>
        private void reload()
        {
            // Resets to the first page before rebinding, so after a sort the user sees page 1 of
            // the new order.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            //Because of a return page of paging,it set whether it is 0.
            asp_grvLicenseList.PageIndex = 0;

            //Initialize of paging.
            m_pagingNavis.CurrentPage = 1;

            createGridView();

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Validation.
        /// </summary>
        /// <returns>Check whether there was an error.</returns>
        private bool validationCheck()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            bool isError = false;
            try
            {
                // A missing or empty check list is an error by itself; the license and login
                // application checks run only when at least one row is checked.
                List<string> checkList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page) as List<string>;
                if (checkList == null)
                {
                    checkList = new List<string>();
                }
                if (checkList.Count > 0)
                {
                    // Cleared first so a no-selection failure from an earlier attempt does not
                    // suppress the per-row messages.
                    NoneSelectedError = false;
                    bool isLicError = false;

                    // Check the license has been selected.
                    isLicError = checkSelectLicense();

                    // Check that a login application duplicates.
                    bool isAppError = false;
                    // The login application check runs only for InstallApp; for other task types
                    // LoginAppErrorItemIdList is not touched here.
                    if (LicSelectTaskType.Equals(TaskType.InstallApp))
                    {
                        isAppError = checkSelectLoginApp();
                    }

                    // Both checks run before the result is combined, so both error lists are
                    // filled in one pass.
                    if (isAppError || isLicError)
                    {
                        isError = true;
                    }
                }
                else
                {
                    isError = true;
                    NoneSelectedError = true;

                    // To make a error item clear in failure at list selection.
                    ErrorItemIdList = null;
                    // Both error lists are cleared so RowDataBound marks no rows while the
                    // no-selection message is shown.
                    LoginAppErrorItemIdList = null;
                }
            }
            catch (SrvcDataBaseException databaseException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(databaseException));
                throw;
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
            return isError;
        }

        /// <summary>
        ///  Check the dependency application.
        /// </summary>
        /// <returns>Check whether there was an error.</returns>
        private bool checkSelectLoginApp()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            bool isError = false;
            try
            {
                List<string> errorItemIdList = new List<string>();
                Hashtable licenseTable = LicenseListTable;
                List<string> checkList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page) as List<string>;
                if (checkList == null)
                {
                    checkList = new List<string>();
                }

                if (checkList.Count > 0)
                {
                    List<Device> selectDeviceList = SelectDeviceList;
                    List<Application> selectApplicationList = SelectApplicationList;

                    // For each device, checked application rows whose AppType is LoginService or
                    // CpLogin and that have at least one license are collected; more than one on
                    // the same device marks them all. For example, two checked login applications
                    // on device 7 put both keys in the list, while one alone adds nothing.
                    if (selectDeviceList.Count > 0 && selectApplicationList.Count > 0)
                    {
                        foreach (Device device in selectDeviceList)
                        {
                            if (device != null)
                            {
                                List<string> tmpErrorItemList = new List<string>();
                                foreach (Application app in selectApplicationList)
                                {
                                    if (app != null)
                                    {
                                        if (app.AppType.Equals(MEAPApplicationCategoryType.LoginService)
                                            || app.AppType.Equals(MEAPApplicationCategoryType.CpLogin)
                                            )
                                        {
                                            string key = DamUIUtility.ConcatAppTypeAndAppKeyAndDevID(Constants_Common.AppType.APPLICATION.ToString(), app.Key.ToString(), device.DeviceID.ToString());
                                            // The Hashtable indexer gives null for a missing key,
                                            // which the null check treats as no license.
                                            List<ApplicationLicense> appsLicenseList = (List<ApplicationLicense>)licenseTable[key];
                                            if (appsLicenseList != null && appsLicenseList.Count > 0 && checkList.Contains(key))
                                            {
                                                tmpErrorItemList.Add(key);
                                            }
                                        }
                                    }
                                }
                                if (tmpErrorItemList.Count > 1)
                                {
                                    errorItemIdList.AddRange(tmpErrorItemList);
                                }
                            }
                        }
                    }
                }

                // Always overwritten, so a passing check clears earlier login errors.
                LoginAppErrorItemIdList = errorItemIdList;
                if (errorItemIdList.Count > 0)
                {
                    isError = true;
                }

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
            return isError;
        }

        /// <summary>
        /// Check whether the license has been selected.
        /// </summary>
        /// <returns>Check whether there was an error.</returns>
        private bool checkSelectLicense()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            bool isError = false;
            try
            {
                List<string> checkList = new List<string>();
                object checkListObject = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
                if (checkListObject != null && checkListObject is List<string>)
                {
                    checkList = (List<string>)checkListObject;
                }

                Hashtable selectLicenseTable = SelectLicenseListTable;
                List<string> noNeedLicenseAppKeyList = NoNeedLicenseAppKeyList;
                if (checkList.Count > 0)
                {
                    List<string> errorItemIdList = new List<string>();
                    Hashtable nativeLicenseItemIdTable = new Hashtable();
                    List<Int64> nativeLicenseIdList = new List<Int64>();
                    Hashtable packageLicenseItemIdTable = new Hashtable();
                    List<Int64> packageLicenseIdList = new List<Int64>();
                    // Each checked key is sorted into package or other licenses by its type, with
                    // the chosen ID parsed to Int64. A key whose choice is empty goes straight
                    // into the error list, and rows of applications in NoNeedLicenseAppKeyList are
                    // skipped.
                    foreach (string key in checkList)
                    {
                        if (key != null)
                        {
                            bool tmpAppErrorFlg = true;
                            string strAppType = string.Empty;
                            string appKey = string.Empty;
                            string devID = string.Empty;
                            DamUIUtility.GetAppTypeAndAppKeyAndDevID(key, ref strAppType, ref appKey, ref devID);
                            if (String.Compare(strAppType, Constants_Common.AppType.APPLICATION.ToString()) == 0
                                && noNeedLicenseAppKeyList.Contains(appKey))
                            {
                                tmpAppErrorFlg = false;
                            }

                            if (tmpAppErrorFlg)
                            {
                                Int64 tmpLicKey = 0;
                                string licKey = (string)selectLicenseTable[key];
                                if (licKey.Length != 0)
                                {
                                    // Int64.Parse throws on a non-number; validationCheck rethrows
                                    // and OnNextButton then redirects to the error page.
                                    tmpLicKey = Int64.Parse(licKey);

                                    if (String.Compare(strAppType, Constants_Common.AppType.PACKAGE.ToString()) == 0)
                                    {
                                        // Each ID is collected once for the database check, while
                                        // the side table maps the ID string to every checked key
                                        // that uses it, so one missing package marks every row
                                        // that picked it.
                                        if (!packageLicenseIdList.Contains(tmpLicKey))
                                        {
                                            packageLicenseIdList.Add(tmpLicKey);
                                        }

                                        List<string> tmpItemIdList = new List<string>();
                                        if (!packageLicenseItemIdTable.ContainsKey(tmpLicKey.ToString()))
                                        {
                                            tmpItemIdList.Add(key);
                                            packageLicenseItemIdTable[tmpLicKey.ToString()] = tmpItemIdList;
                                        }
                                        else
                                        {
                                            tmpItemIdList = (List<string>)packageLicenseItemIdTable[tmpLicKey.ToString()];
                                            tmpItemIdList.Add(key.ToString());
                                            packageLicenseItemIdTable[tmpLicKey.ToString()] = tmpItemIdList;
                                        }
                                    }
                                    else
                                    {
                                        // Native and application licenses share one ID list and
                                        // one map, since both are checked by license unique ID
                                        // through checkSelectLicenseIsInDB.
                                        if (!nativeLicenseIdList.Contains(tmpLicKey))
                                        {
                                            nativeLicenseIdList.Add(tmpLicKey);
                                        }

                                        List<string> tmpItemIdList = new List<string>();
                                        if (!nativeLicenseItemIdTable.ContainsKey(tmpLicKey.ToString()))
                                        {
                                            tmpItemIdList.Add(key);
                                            nativeLicenseItemIdTable[tmpLicKey.ToString()] = tmpItemIdList;
                                        }
                                        else
                                        {
                                            tmpItemIdList = (List<string>)nativeLicenseItemIdTable[tmpLicKey.ToString()];
                                            tmpItemIdList.Add(key.ToString());
                                            nativeLicenseItemIdTable[tmpLicKey.ToString()] = tmpItemIdList;
                                        }
                                    }
                                }
                                else
                                {
                                    errorItemIdList.Add(key);
                                }
                            }
                        }
                    }

                    if (nativeLicenseIdList.Count > 0)
                    {
                        // Every ID reported missing came from nativeLicenseIdList, so its entry in
                        // nativeLicenseItemIdTable exists.
                        List<Int64> NoNativeLicenseKeyList = checkSelectLicenseIsInDB(nativeLicenseIdList);
                        if (NoNativeLicenseKeyList.Count > 0)
                        {
                            foreach (Int64 key in NoNativeLicenseKeyList)
                            {
                                List<string> tmpErrorItemIdList = (List<string>)nativeLicenseItemIdTable[key.ToString()];
                                errorItemIdList.AddRange(tmpErrorItemIdList);
                            }
                        }
                    }

                    if (packageLicenseIdList.Count > 0)
                    {
                        // Every ID reported missing came from packageLicenseIdList, so its entry
                        // in packageLicenseItemIdTable exists.
                        List<Int64> NoPackageLicenseKeyList = checkSelectPackageIsInDB(packageLicenseIdList);
                        if (NoPackageLicenseKeyList.Count > 0)
                        {
                            foreach (Int64 key in NoPackageLicenseKeyList)
                            {
                                List<string> tmpErrorItemIdList = (List<string>)packageLicenseItemIdTable[key.ToString()];
                                errorItemIdList.AddRange(tmpErrorItemIdList);
                            }
                        }
                    }

                    // Replaced even when empty, which clears the errors of an earlier attempt.
                    ErrorItemIdList = errorItemIdList;
                    if (errorItemIdList.Count > 0)
                    {
                        isError = true;

                        // Error keys are removed from both tables and the table is then rebuilt.
                        // Those keys are now missing from the previous table, so
                        // createLicenseListTable queries their licenses again, and the reset calls
                        // pick a new default for them while resetErrorInfo keeps them marked.
                        clearLicenseListTable(errorItemIdList);

                        // Created again the LicenseListTable, because it had been deleted the Item which was not existent. 
                        createLicenseListTable();
                    }
                }
            }
            catch (SrvcDataBaseException databaseException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(databaseException));
                throw;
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
            return isError;
        }

        /// <summary>
        /// Does the license which selected exist?
        /// </summary>
        /// <param name="i_licenseKeyList">LicenseKeyList</param>
        /// <returns>LicenseKeyList</returns>
        private List<Int64> checkSelectLicenseIsInDB(List<Int64> i_licenseKeyList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            List<Int64> NoLicenseKeyList = new List<Int64>();
            try
            {
                if (i_licenseKeyList != null && i_licenseKeyList.Count > 0)
                {
                    LicenseLogic licenseLogic = new LicenseLogic();
                    // CheckLicenseInDB returns the IDs it found, and each requested ID absent from
                    // that result is reported. For example, requesting 10, 11 and 12 and finding
                    // 10 and 12 reports 11.
                    List<Int64> licenseUniqueIDList = licenseLogic.CheckLicenseInDB(i_licenseKeyList);
                    if (licenseUniqueIDList != null && licenseUniqueIDList.Count > 0)
                    {
                        foreach (Int64 licKey in i_licenseKeyList)
                        {
                            if (!licenseUniqueIDList.Contains(licKey))
                            {
                                NoLicenseKeyList.Add(licKey);
                            }
                        }
                    }
                    else
                    {
                        // A null or empty result reports every requested ID by returning the input
                        // list itself.
                        NoLicenseKeyList = i_licenseKeyList;
                    }
                }
            }
            catch (SrvcDataBaseException databaseException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(databaseException));
                throw;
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
            return NoLicenseKeyList;
        }

        /// <summary>
        /// Does the package included in the license which selected exist?
        /// </summary>
        /// <param name="i_packageKeyList">PackageKeyList</param>
        /// <returns>PackageKeyList</returns>
        private List<Int64> checkSelectPackageIsInDB(List<Int64> i_packageKeyList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            List<Int64> NoPackageKeyList = new List<Int64>();
            try
            {
                if (i_packageKeyList != null && i_packageKeyList.Count > 0)
                {
                    LicenseLogic licenseLogic = new LicenseLogic();
                    // Same rule for packages: requested IDs absent from the result are reported,
                    // and a null or empty result reports all of them.
                    List<Int64> licensePackageUniqueIDList = licenseLogic.CheckLicensePackageInDB(i_packageKeyList);
                    if (licensePackageUniqueIDList != null && licensePackageUniqueIDList.Count > 0)
                    {
                        foreach (Int64 packageKey in i_packageKeyList)
                        {
                            if (!licensePackageUniqueIDList.Contains(packageKey))
                            {
                                NoPackageKeyList.Add(packageKey);
                            }
                        }
                    }
                    else
                    {
                        NoPackageKeyList = i_packageKeyList;
                    }
                }
            }
            catch (SrvcDataBaseException databaseException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(databaseException));
                throw;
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
            return NoPackageKeyList;
        }

        /// <summary>
        /// ClearLicenseListTable
        /// </summary>
        /// <param name="i_errorItemList">errorItemList</param>
        private void clearLicenseListTable(List<string> i_errorItemList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            Hashtable newLicenseTable = new Hashtable();

            Hashtable licenseTable = LicenseListTable;

            Hashtable newSelectLicenseTabel = new Hashtable();
            Hashtable selectLicenseTabel = SelectLicenseListTable;
            // Every key not in the error list is copied to both new tables. The license choice is
            // copied by key, so a key missing from SelectLicenseListTable gets a null value.
            foreach (object key in licenseTable.Keys)
            {
                if (key != null && !i_errorItemList.Contains(key.ToString()))
                {
                    newLicenseTable[key.ToString()] = licenseTable[key.ToString()];
                    newSelectLicenseTabel[key.ToString()] = selectLicenseTabel[key.ToString()];
                }
            }

            LicenseListTable = newLicenseTable;
            SelectLicenseListTable = newSelectLicenseTabel;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Create an error message.
        /// </summary>
        /// <returns>Error message.</returns>
        private List<string> createErrorMessage()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            List<string> messageList = new List<string>();

            // NoneSelectedError takes precedence over the other errors. For a task type other than
            // InstallApp or UpdateLicense it produces no message at all.
            if (NoneSelectedError)
            {
                if (LicSelectTaskType.Equals(TaskType.InstallApp))
                {
                    messageList.Add(resourceManager.GetL10nString("TaskWizard_SelectLic_NoSelect"));
                }
                else if (LicSelectTaskType.Equals(TaskType.UpdateLicense))
                {
                    messageList.Add(resourceManager.GetL10nString("TaskWizard_UpdateLicense_SelectLic_NoSelect"));
                }
            }
            else
            {
                // Otherwise up to two messages are added: missing licenses first, then several
                // login applications on one device.
                if (ErrorItemIdList.Count > 0)
                {
                    messageList.Add(resourceManager.GetL10nString("TaskWizard_SelectLic_NoExists"));
                }
                if (LoginAppErrorItemIdList.Count > 0)
                {
                    messageList.Add(resourceManager.GetL10nString("TaskWizard_SelectedApp_MultiLoginService"));
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());

            return messageList;
        }

        /// <summary>
        /// Display an error message.
        /// </summary>
        /// <param name="i_errMessageList">Error message.</param>
        private void dispErrorMessage(List<string> i_errMessageList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            if (i_errMessageList != null && i_errMessageList.Count > 0)
            {
                // Messages go into a one-column table for the repeater, and null entries are
                // skipped. An empty or null list hides the panel, so messages vanish on the next
                // request once the errors are gone.
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add(new DataColumn(Constants_TaskConfirmPage.asp_dtErrorColumn, typeof(String)));

                foreach (String errorMessage in i_errMessageList)
                {
                    if (errorMessage != null)
                    {
                        DataRow dr = dataTable.NewRow();
                        dr[Constants_TaskConfirmPage.asp_dtErrorColumn] = errorMessage;
                        dataTable.Rows.Add(dr);
                    }
                }

                this.asp_lptValLicSelectSummary.DataSource = dataTable;
                this.asp_lptValLicSelectSummary.DataBind();
                this.asp_pnlValLicSelect.Visible = true;
            }
            else
            {
                this.asp_pnlValLicSelect.Visible = false;
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());

        }

        /// <summary>
        /// Display error message area.
        /// </summary>
        /// <param name="i_bool">The display flag. TRUE:Display</param>
        private void visibleErrorPanel(bool i_bool)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            this.asp_pnlValLicSelect.Visible = i_bool;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// SaveSelectInfo.
        /// </summary>
        private void saveSelectInfo()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            // Check boxes are saved before license choices. Both read the rows bound on the
            // previous request, so this must run before anything rebinds the grid.
            saveCheckList();
            saveLicenseList();
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
        }

        #endregion
        #region access to other UserControl

        /// <summary>
        /// reload call method from  Setting Other UserControl.
        /// </summary>
        public void Reload()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                /// Save Select Info
                saveSelectInfo();
                /// reload
                reload();
            }
            catch (SrvcDataBaseException databaseException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(databaseException));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, databaseException);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Save SelectItem call method from Setting Other UserControl.
        /// </summary>
        public void SaveSelectItem()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                /// Save Select Info
                saveSelectInfo();
            }
            catch (SrvcDataBaseException databaseException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(databaseException));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, databaseException);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        ///NextButton called method from Setting Other UserControl.
        /// </summary>
        /// <param name="i_type">Task Type</param>
        /// <param name="o_selectLicenseList">Selected License</param>
        /// <param name="o_checkList">Selected Item's Key</param>
        /// <returns>Error flag(True:Error)</returns>
        public bool OnNextButton(TaskType i_type, out Hashtable o_selectLicenseList, out List<string> o_checkList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            o_selectLicenseList = new Hashtable();
            o_checkList = new List<string>();
            bool isError = false;
            try
            {
                // Stored before validation, since validationCheck and createErrorMessage read it.
                LicSelectTaskType = i_type;

                /// Save Select Info
                saveSelectInfo();

                // On error, the out values stay new empty containers, and the messages appear when
                // OnPreRender builds them from the error state set by the checks.
                isError = validationCheck();
                if (!isError)
                {
                    visibleErrorPanel(false);

                    // Clear an error item in success in list selection.
                    ErrorItemIdList = null;

                    // The table holds a choice for every item key, checked or not, so o_checkList
                    // is needed to tell which entries were checked.
                    o_selectLicenseList = SelectLicenseListTable;
                    object checkListObject = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
                    if (checkListObject != null && checkListObject is List<string>)
                    {
                        o_checkList = (List<string>)checkListObject;
                    }
                }
            }
            catch (SrvcDataBaseException databaseException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(databaseException));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, databaseException);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
            return isError;
        }

        /// <summary>
        /// set SelectedItem called method from Setting Other UserControl.
        /// </summary>
        /// <param name="i_selectLicensetable">Selected License</param>
        /// <param name="i_checkList">Selected Item's Key</param>
        public void SetSelectedItem(Hashtable i_selectLicensetable, List<string> i_checkList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // Should be set before createLicenseListTable runs: keys that already have a
                // choice keep it while it stays valid, and on the first run a checked key whose
                // choice is invalid is unchecked.
                SelectLicenseListTable = i_selectLicensetable;
                SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, i_checkList, Page);
            }
            catch (SrvcDataBaseException databaseException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(databaseException));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, databaseException);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }

        }

        /// <summary>
        /// CreateLicenseListTable.
        /// </summary>
        public void CreateLicenseListTable()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            try
            {
                // Must run after the selection lists are set and before the grid is bound in the
                // same request, since createGridView reads LicenseListTable; failures redirect
                // instead of reaching the caller.
                createLicenseListTable();
            }
            catch (SrvcDataBaseException databaseException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(databaseException));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, databaseException);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region error page

        /// <summary>
        /// Transition to screen when there is an error.
        /// </summary>
        /// <param name="i_message">The message to be output to a log.</param>
        /// <param name="i_isWriteSystemLog">Whether the log output canceled or not(true:cancel).</param>
        /// <param name="i_ex">Exception.</param>
        private void RedirectErrorPage(String i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            // When the host page does not implement IPageChange, only the trace lines are written,
            // and the calling handler then continues normally.
            if (this.Page is IPageChange)
            {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
        }
        #endregion
    }
}
