/*
 * Shows a paged, sortable grid of the devices named in a comma-separated serial-number string,
 * with each one checked against the devices already using the selected license. Serials that match
 * no stored device still get a row, built from a placeholder object, and the host is told about
 * them through a callback. The host sets DeviceSerialNo, SelectLicenseKey, VisibleColumnList,
 * ProductNameControlType and LicenseExpiresAfter, which persist in ViewState. GridViewTitle and
 * IsNonDataDeviceMethod do not persist. Each request, Page_Load rebuilds the pair of paging
 * navigators and clears a ViewState reload flag. Postback handlers or OnPreRender then build the
 * grid, and the flag makes sure this happens at most once per request. The sort state is kept in
 * session under this control's key and is shared by the view builder, header rendering and the
 * sort command, while errors are passed to the host page through IPageChange.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;
    using System.Web.Profile;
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
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;

    #endregion
    /// <summary>
    /// DamLicenseTargetDeviceCtrl
    /// </summary>
    public class DamLicenseTargetDeviceCtrl : UserControl
    {
        /// <summary>Grid view title label.</summary>
        protected Label asp_lblGridViewTitle;

        /// <summary>Upper paging navigator.</summary>
        protected PagingNavigator asp_upperPagingNavigator;

        /// <summary>Device grid view.</summary>
        protected GridView asp_grvDevice;

        /// <summary>Link image to the top of the list.</summary>
        protected Image asp_imgListTop;

        /// <summary>Lower paging navigator.</summary>
        protected PagingNavigator asp_lowerPagingNavigator;

        /// <summary>
        /// Session key
        /// </summary>
        private string m_sessionkey = Constants_LicenseTargetDeviceCtrl.PAGE_SESSION_KEY;

        /// <summary>
        /// Resource manager
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager
            = new ResourceManagerAdapter(
            "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource",
            "Cmcp.Dam.Resource");

        #region property

        /// <summary>
        /// Profile information.
        /// </summary>
        protected new DefaultProfile Profile
        {
            get
            {
                // The explicit cast throws InvalidCastException if the context profile is not a
                // DefaultProfile.
                return (DefaultProfile)Context.Profile;
            }
        }
        /// <summary>
        /// Get application instance
        /// </summary>
        protected new HttpApplication ApplicationInstance
        {
            get
            {
                // Hides the base member with new and returns the application instance of the
                // current context.
                return this.Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// The resource manager.
        /// </summary>
        private IL10nResourceManager resourceManager
        {
            get { return m_resourceManager; }
        }

        /// <summary>
        /// Set and get the serial number of devices
        /// </summary>
        public string DeviceSerialNo
        {
            get
            {
                // Returns an empty string when nothing has been stored. getViewData treats an
                // empty value as "no devices" and binds nothing.
                var serialNo = string.Empty;

                var sno = this.ViewState[Constants_LicenseTargetDeviceCtrl.VIEWSTATE_SERIALNO];
                if (sno != null)
                {
                    serialNo = sno.ToString();
                }

                return serialNo;
            }

            set
            {
                this.ViewState[Constants_LicenseTargetDeviceCtrl.VIEWSTATE_SERIALNO] = value;
            }
        }

        /// <summary>
        /// Set and get the selected license key
        /// </summary>
        public long SelectLicenseKey
        {
            get
            {
                var selectLicenseKey = (long)0;

                // Returns 0 when the entry is missing or is not a boxed long.
                // getUsedDeviceSerialNoList treats 0 as "no license selected" and skips the
                // used-device lookup.
                if (this.ViewState[Constants_LicenseTargetDeviceCtrl.VIEWSTATE_SELECT_LICENSEKEY] != null &&
                    this.ViewState[Constants_LicenseTargetDeviceCtrl.VIEWSTATE_SELECT_LICENSEKEY] is long)
                {
                    selectLicenseKey = (long)this.ViewState[Constants_LicenseTargetDeviceCtrl.VIEWSTATE_SELECT_LICENSEKEY];
                }

                return selectLicenseKey;
            }

            set
            {
                this.ViewState[Constants_LicenseTargetDeviceCtrl.VIEWSTATE_SELECT_LICENSEKEY] = value;
            }
        }

        /// <summary>
        /// Set and get the columns to display.
        /// </summary>
        public List<Constants_LicenseTargetDeviceCtrl.COLUMN> VisibleColumnList
        {
            get
            {
                // When nothing is stored, a new empty list is returned but not saved, so items
                // added to it without assigning the list back are lost. An empty list makes
                // setVisibleColumn hide every grid column.
                var viewList = this.ViewState[Constants_LicenseTargetDeviceCtrl.VIEWSTATE_VISIBLECOLUMNLIST] as List<Constants_LicenseTargetDeviceCtrl.COLUMN>;

                if (viewList == null)
                {
                    viewList = new List<Constants_LicenseTargetDeviceCtrl.COLUMN>();
                }

                return viewList;
            }

            set
            {
                this.ViewState[Constants_LicenseTargetDeviceCtrl.VIEWSTATE_VISIBLECOLUMNLIST] = value;
            }
        }

        /// <summary>
        /// Set and get the method notified whether devices without data are in the list.
        /// </summary>
        public IsNonDataDevice IsNonDataDeviceMethod
        {
            // This delegate is not kept in ViewState, so the host must assign it on every request.
            // getDeviceList calls it with true when at least one serial matched no stored device.
            get;
            set;
        }

        /// <summary>
        /// Set and get the control type of the product name.
        /// </summary>
        public Constants_LicenseTargetDeviceCtrl.ControlType ProductNameControlType
        {
            get
            {
                // Defaults to Label0 when unset or when the stored value has another type. Only
                // Link1 changes rendering: RowDataBound then shows the product-name link in place
                // of the label.
                Constants_LicenseTargetDeviceCtrl.ControlType productNameControlType = Constants_LicenseTargetDeviceCtrl.ControlType.Label0;

                var viewControlTypeList = this.ViewState[Constants_LicenseTargetDeviceCtrl.VIEWSTATE_PRODUCTNAME_CONTROLTYPE];

                if (viewControlTypeList != null
                    && viewControlTypeList is Constants_LicenseTargetDeviceCtrl.ControlType)
                {
                    productNameControlType = (Constants_LicenseTargetDeviceCtrl.ControlType)viewControlTypeList;
                }

                return productNameControlType;
            }

            set
            {
                this.ViewState[Constants_LicenseTargetDeviceCtrl.VIEWSTATE_PRODUCTNAME_CONTROLTYPE] = value;
            }
        }

        /// <summary>gridview title.</summary>
        private string m_gridViewTitle;

        /// <summary>
        /// Gridview title
        /// </summary>
        public string GridViewTitle
        {
            get
            {
                // This is a plain field rather than ViewState. initSetting reads it only on the
                // first load, so it must be set before this control's Page_Load on that request.
                return m_gridViewTitle;
            }
            set
            {
                m_gridViewTitle = value;
            }
        }

        /// <summary>Add license paging navigator</summary>
        private PagingNavigators m_pagingNavis;

        /// <summary>
        /// Get and set license expiraition date
        /// </summary>
        public string LicenseExpiresAfter
        {
            get
            {
                // Returns an empty string when the entry is missing or is not a string. The value
                // is passed unchanged to CreateLicenseTargetDeviceGridView.
                string expiresAfter = string.Empty;
                if (ViewState[Constants_LicenseTargetDeviceCtrl.VIEWSTATE_EXPIRESAFTER] != null
                    && ViewState[Constants_LicenseTargetDeviceCtrl.VIEWSTATE_EXPIRESAFTER] is string)
                {
                    expiresAfter = ViewState[Constants_LicenseTargetDeviceCtrl.VIEWSTATE_EXPIRESAFTER].ToString();
                }
                return expiresAfter;
            }

            set
            {
                ViewState[Constants_LicenseTargetDeviceCtrl.VIEWSTATE_EXPIRESAFTER] = value;
            }
        }
        #endregion

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Tracing is started here, before Page_Load and the other handlers that write Verbose
            // entry and exit lines through SrvcTrace.
            SrvcTrace.TraceStart(
                      typeof(DamLicenseTargetDeviceCtrl),
                      InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
            try
            {
                //add license paging navigator
                m_pagingNavis = new PagingNavigators();
                // The navigator group is not persisted, so it is rebuilt on every request. Later
                // code sets paging values and subscribes PagingChanged only through this group, so
                // it must exist before initSetting and eventSetting run.
                m_pagingNavis.Add(asp_upperPagingNavigator);
                m_pagingNavis.Add(asp_lowerPagingNavigator);
                asp_upperPagingNavigator.RenderToolbarDiv = false;
                asp_lowerPagingNavigator.RenderToolbarDiv = false; 
                
                // Page size and title are set only on the first load. On postbacks the values
                // already applied to the controls are kept.
                if (!IsPostBack)
                {
                    // Init setting.
                    initSetting();
                }
                // Event wiring is not persisted between requests, so the paging handler is
                // subscribed on postbacks too.
                eventSetting();

                // Postback event handlers run after Page_Load and call createGridView, which sets
                // this flag to true. Clearing it here drops the true value saved from the previous
                // request. Without this step, OnPreRender would never rebuild the grid on a
                // postback that has no such event.
                ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = null;
            }
            catch (Exception ex)
            {
                // Any failure during load is traced and then passed to the host page's error
                // handling.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Redirect error page.
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// OnPreRender
        /// </summary>
        /// <param name="e">e</param>
        protected override void OnPreRender(EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
            base.OnPreRender(e);
            try
            {
                // Create the grid view. 
                if (ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] == null)
                {
                    // The grid is built here only when no sort or paging handler already built it
                    // during this request.
                    createGridView();
                }
            }
            catch (SrvcDataBaseException srvcDBEx)
            {
                // Database failures get their own trace format but lead to the same error page as
                // other exceptions.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(srvcDBEx));
                // Redirect error page.
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    srvcDBEx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Redirect error page.
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }

        #region method

        /// <summary>
        /// init
        /// </summary>
        private void initSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
            this.asp_lblGridViewTitle.Text = this.GridViewTitle;
            this.asp_imgListTop.ToolTip = resourceManager.GetL10nString("asp_imgListTop_ToolTip");
            // Reads the page size from HttpContextKey under "paging page size", using 5 when the
            // key is absent. The value is cast to the navigator's ItemsCountOfPage type.
            m_pagingNavis.ItemsPerPage = (Framework.UI.PluginUiControl.PagingNavigator.PagingNavigator.ItemsCountOfPage)HttpContextKey.GetInt(System.Web.HttpContext.Current, "paging page size", 5);
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Event settings
        /// </summary>
        private void eventSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            // One handler serves both navigators. It reads the page number from whichever
            // navigator raised the event.
            m_pagingNavis.PagingChanged += new System.EventHandler(asp_pagingNavigator_PagingChanged);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Create gridview.
        /// </summary>
        private void createGridView()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
            try
            {
                // The flag is set before loading begins. If loading throws or returns no rows,
                // OnPreRender still does not try a second build in the same request.
                ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = true;
                // Create a view.
                var view = getViewData();

                // With an empty view, nothing is bound and TotalItems is not updated, so the grid
                // and navigators keep whatever state they already had.
                if (!view.Count.Equals(Constants_Common.INT_ZERO))
                {
                    //Set the total number of item displayed.
                    m_pagingNavis.TotalItems = view.Count;
                    
                    //Set the number of item per page.
                    asp_grvDevice.PageSize = Convert.ToInt32(m_pagingNavis.ItemsPerPage);

                    // Bind the data view at the grid view.
                    asp_grvDevice.DataSource = view;
                    // PageSize mirrors the navigator size so that the grid's own paging shows the
                    // page the navigator selected. For example, with 5 per page and 12 rows,
                    // PageIndex 2 shows rows 11 and 12.
                    asp_grvDevice.DataBind();
                    // Set the column to be displayed on the grid view
                    setVisibleColumn();
                }
                
                
            }
            catch (SrvcDataBaseException srvcDBEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(srvcDBEx));
                // The exception is rethrown after tracing. The calling handler catches it and
                // redirects to the error page.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Set the column to be displayed on the gridview.
        /// </summary>
        private void setVisibleColumn()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            // All column to invisible.
            for (int i = 0; i < this.asp_grvDevice.Columns.Count; i++)
            {
                // Every column is hidden first, so only the columns listed in VisibleColumnList
                // end up shown.
                this.asp_grvDevice.Columns[i].Visible = false;
            }

            // Set a column to display.
            foreach (Constants_LicenseTargetDeviceCtrl.COLUMN column in this.VisibleColumnList)
            {
                // Each COLUMN value is cast directly to a column index, so the enum order must
                // match the column order of the grid. A value at or beyond Columns.Count throws
                // ArgumentOutOfRangeException, while a duplicate entry has no effect.
                this.asp_grvDevice.Columns[(int)column].Visible = true;
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Create a view to be bound in the gridview
        /// </summary>
        /// <returns>DataView.</returns>
        private DataView getViewData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            DataView view = new DataView();

            try
            {
                // Get the sort data.
                SortData sortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page) as SortData;

                // The first build in a session defaults to sorting ascending by device name. Its
                // SortIndex of 1 is the header cell that RowDataBound gives the sort CSS class.
                // This default is stored back so that RowCommand finds sort data to change.
                if (sortData == null)
                {
                    sortData = new SortData(
                    Constants_Common.SORT_STATE_ASC,
                    Constants_Common.SORT_CSSCLASS_UP,
                    Constants_DeviceCreate.COLUMN_COMMON_LICENSE_TARGET_DEVICELIST_DEVICENAME,
                    1);
                    SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, this.Page);
                }

                // When no serials are set, the empty DataView created above is returned with Count
                // 0, and createGridView skips binding.
                if(DeviceSerialNo.Length != 0)
                {
                    // dataTable is passed by reference to the grid builder, and its result is not
                    // used afterwards.
                    DataTable dataTable = null;
                    var deviceGridView = new DeviceGridView();
                    var deviceList = this.getDeviceList();
                    var usedDeviceList = this.getUsedDeviceSerialNoList();
                    // The view combines the device list (including placeholders), the serials
                    // already using the license, the current sort column and state, and the expiry
                    // value.
                    view = deviceGridView.CreateLicenseTargetDeviceGridView(
                        ref dataTable,
                        sortData.SortColumn,
                        sortData.SortState,
                        this.Page,
                        deviceList,
                        usedDeviceList,
                        LicenseExpiresAfter);
                }
            }
            catch (SrvcDataBaseException srvcDBEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(srvcDBEx));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
            return view;
        }

        /// <summary>
        /// Get the list of devices.
        /// </summary>
        /// <returns>A list of device.</returns>
        private List<Device> getDeviceList()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            List<Device> deviceList = new List<Device>();
            try
            {
                DeviceLogic deviceLogic = new DeviceLogic();
                //Acquire device
                deviceList = deviceLogic.GetDeviceList(DeviceSerialNo);
                char[] delim = { Constants_Common.char_comma };
                // The entries are used exactly as split, without trimming, so a space after a
                // comma becomes part of the serial and prevents a match.
                var seriarNos = DeviceSerialNo.Split(delim);
                List<string> unManagedSerialNumberList = new List<string>();
                for (int k = 0; k < seriarNos.Length; k++)
                {
                    var serialNo = seriarNos[k];
                    var serialNoFlag = false;
                    foreach (var deviceSerial in deviceList)
                    {
                        if (deviceSerial != null &&
                            deviceSerial.DeviceSelectInfo != null &&
                            string.Compare(deviceSerial.DeviceSelectInfo.DeviceSerialNumber.ToUpper(), serialNo.ToUpper()) == 0)
                        {
                            serialNoFlag = true;
                            break;
                        }
                    }
                    if (!serialNoFlag)
                    {
                        // A serial that appears twice in the string and has no match is added
                        // twice, which gives two placeholder rows.
                        unManagedSerialNumberList.Add(serialNo);
                    }
                }

                //Create a device object that doesn't exist
                foreach (var serialNo in unManagedSerialNumberList)
                {
                    if (serialNo != null)
                    {
                        // The placeholder device carries only its serial number. The grid builder
                        // receives it alongside the stored devices.
                        Device device = new Device();
                        device.DeviceSelectInfo = new DeviceInfo();
                        device.DeviceSelectInfo.DeviceSerialNumber = serialNo;

                        deviceList.Add(device);
                    }
                }

                bool isUnManageDevice = false;
                // The flag is true when at least one placeholder was added.
                if (!unManagedSerialNumberList.Count.Equals(Constants_Common.INT_ZERO))
                {
                    isUnManageDevice = true;
                }

                if (IsNonDataDeviceMethod != null)
                {
                    // The callback runs on every grid build, not only once per page.
                    IsNonDataDeviceMethod(isUnManageDevice);
                }
            }
            catch (SrvcDataBaseException srvcDBEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(srvcDBEx));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
            return deviceList;
        }

        /// <summary>
        /// Get the serial number of the device.that had already been used.
        /// </summary>
        /// <returns>Device serial number that had already been used.</returns>
        private List<string> getUsedDeviceSerialNoList()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            List<string> usedDeviceList = new List<string>();
            try
            {
                // Used devices are looked up only when a nonzero license key is selected.
                // Otherwise the list stays empty.
                if (!SelectLicenseKey.Equals((long)Constants_Common.INT_ZERO))
                {
                    LicenseLogic licenseLogic = new LicenseLogic();
                    usedDeviceList = licenseLogic.GetLicenseUsedDeviceList(SelectLicenseKey);
                }
            }
            catch (SrvcDataBaseException srvcDBEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(srvcDBEx));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
            return usedDeviceList;
        }
        #endregion
     

        #region event

        /// <summary>
        /// gridview RowDataBounderow event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void asp_grvDeviceList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
            try
            {
                // For the header row, the column titles come from localized resources. A missing
                // header control makes the LinkButton cast or its Text assignment throw, and that
                // exception ends up at the error page.
                if (e.Row.RowType.Equals(DataControlRowType.Header))
                {
                    // Set header
                    LinkButton serialNoButton = (LinkButton)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_HEADER_LINKBUTTON_SERIALNO);
                    LinkButton deviceNameButton = (LinkButton)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_HEADER_LINKBUTTON_DEVICENAME);
                    LinkButton productNameButton = (LinkButton)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_HEADER_LINKBUTTON_PRODUCTNAME);
                    LinkButton ipAddressButton = (LinkButton)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_HEADER_LINKBUTTON_IPADDRESS);
                    LinkButton ipv6addressButton = (LinkButton)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_HEADER_LINKBUTTON_IPV6ADDRESS);
                    LinkButton locationButton = (LinkButton)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_HEADER_LINKBUTTON_LOCATION);
                    LinkButton useStateButton = (LinkButton)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_HEADER_LINKBUTTON_USESTATE);

                    serialNoButton.Text = resourceManager.GetL10nString("LicenseTargetDeviceCtrl_GridViewHeader_SerialNo");
                    deviceNameButton.Text = resourceManager.GetL10nString("LicenseTargetDeviceCtrl_GridViewHeader_DeviceName");
                    productNameButton.Text = resourceManager.GetL10nString("LicenseTargetDeviceCtrl_GridViewHeader_ProductName");
                    ipAddressButton.Text = resourceManager.GetL10nString("LicenseTargetDeviceCtrl_GridViewHeader_IPAddress");
                    ipv6addressButton.Text = resourceManager.GetL10nString("LicenseTargetDeviceCtrl_GridViewHeader_IPV6Address");
                    locationButton.Text = resourceManager.GetL10nString("LicenseTargetDeviceCtrl_GridViewHeader_Location");
                    useStateButton.Text = resourceManager.GetL10nString("LicenseTargetDeviceCtrl_GridViewHeader_UseState");

                    // Set for sort.
                    object sortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);

                    // The header cell at the stored SortIndex gets the sort CSS class. When there
                    // is no sort data in session, no header is marked.
                    if (sortData != null && sortData is SortData)
                    {
                        SortData sort = (SortData)sortData;
                        var index = sort.SortIndex;
                        e.Row.Cells[index].CssClass = sort.SortCss;
                    }
                }
                else if (e.Row.RowType.Equals(DataControlRowType.DataRow))
                {
                    // A row whose device-id label holds the dummy-row marker is hidden, and the
                    // navigators' total is reset to 0, so the pager shows no items for it.
                    if (string.Compare(((Label)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_ITEM_LABEL_DEVICEID)).Text, Constants_Common.string_DummyRow) == 0)
                    {
                        e.Row.Visible = false;
                        m_pagingNavis.TotalItems = 0;
                    }
                    else
                    {
                        Label serialOfLinkButton = (Label)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_ITEM_LABEL_DEVICEID);
                        // In rows marked Key_NoDistribute, only the device name is restyled with
                        // the attention class. Name, product and location are not HTML-encoded
                        // there, but the serial number below is encoded for every non-dummy row.
                        if (string.Compare(serialOfLinkButton.Text, Constants_LicenseTargetDeviceCtrl.Key_NoDistribute).Equals(Constants_Common.INT_ZERO))
                        {
                            Label deviceNameOfLink = (Label)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_ITEM_LABEL_DEVICENAME);
                            deviceNameOfLink.CssClass = Constants_LicenseTargetDeviceCtrl.Css_Attention;
                        }
                        else
                        {
                            Label productNameLabel = (Label)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_ITEM_LABEL_PRODUCTNAME);
                            LinkButton productNameOfLink = (LinkButton)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_ITEM_LINKBUTTON_PRODUCTNAME);

                            // Only Link1 swaps the product label for the link. For any other type,
                            // visibility stays as the markup defines it.
                            if (ProductNameControlType.Equals(Constants_LicenseTargetDeviceCtrl.ControlType.Link1))
                            {
                                productNameLabel.Visible = false;
                                productNameOfLink.Visible = true;
                            }

                            //DeviceName
                            string deviceName = ((Label)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_ITEM_LABEL_DEVICENAME)).Text;

                            // Label and LinkButton render Text without encoding, so values taken
                            // from device data are HTML-encoded before rendering. Empty values are
                            // left as they are.
                            if (!string.IsNullOrEmpty(deviceName))
                            {
                                ((Label)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_ITEM_LABEL_DEVICENAME)).Text = DamUIUtility.HtmlEncode(deviceName);
                            }

                            //ProductName
                            if (productNameOfLink.Visible)
                            {
                                string productName = productNameOfLink.Text;

                                if (!string.IsNullOrEmpty(productName))
                                {
                                    productNameOfLink.Text = DamUIUtility.HtmlEncode(productName);
                                }
                            }

                            // ProductName
                            if (productNameLabel.Visible)
                            {
                                string productName = productNameLabel.Text;

                                if (!string.IsNullOrEmpty(productName))
                                {
                                    productNameLabel.Text = DamUIUtility.HtmlEncode(productName);
                                }
                            }

                            // Location.
                            string location = ((Label)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_ITEM_LABEL_LOCATION)).Text;

                            if (!string.IsNullOrEmpty(location))
                            {
                                ((Label)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_ITEM_LABEL_LOCATION)).Text = DamUIUtility.HtmlEncode(location);
                            }
                        }
                        // Serial number.
                        string serialNumber = ((Label)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_ITEM_LABEL_SERIALNO)).Text;

                        if (!string.IsNullOrEmpty(serialNumber))
                        {
                            ((Label)e.Row.FindControl(Constants_LicenseTargetDeviceCtrl.CONTROL_ITEM_LABEL_SERIALNO)).Text = DamUIUtility.HtmlEncode(serialNumber);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));

                // Redirect error page.
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// gridview RowCommand event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void asp_grvDeviceList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
            try
            {
                // Commands with an empty argument are ignored. The argument is parsed as an
                // integer column index, so a non-numeric value throws a FormatException and leads
                // to the error page.
                if (!string.IsNullOrEmpty((string)e.CommandArgument))
                {
                    object sortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                    // SortFunction.Change updates the sort using the column index and the command
                    // name, and the result is saved back to session. If the session has no sort
                    // data, the sort stays unchanged, but the page still resets and the grid is
                    // rebuilt.
                    if (sortData != null && sortData is SortData)
                    {
                        SortFunction sortFunction = new SortFunction();
                        SortData sort = (SortData)sortData;
                        sortFunction.Change(Convert.ToInt32(e.CommandArgument.ToString()), e.CommandName, ref sort);
                        SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sort, this.Page);
                    }
                    asp_grvDevice.PageIndex = 0;
                    // A new sort always goes back to the first page, on both the grid (0-based)
                    // and the navigators (1-based). Building the grid here sets the reload flag,
                    // so OnPreRender does not build it again.
                    m_pagingNavis.CurrentPage = 1;
                    createGridView();
                }
            }
            catch (SrvcDataBaseException srvcDBEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(srvcDBEx));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    srvcDBEx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Add license Paging change
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected void asp_pagingNavigator_PagingChanged(object sender, System.EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
            try
            {
                // Get page index
                if (sender is PagingNavigator)
                {
                    //Update current gridview index
                    if(((PagingNavigator)sender).CurrentPage != 0)
                    {
                        asp_grvDevice.PageIndex = (((PagingNavigator)sender).CurrentPage - 1);
                    }
                                 
                    // The grid is rebuilt even when the sender is not a PagingNavigator only if
                    // the check above passes. Otherwise nothing happens and OnPreRender builds the
                    // grid instead.
                    createGridView();
                }
            }
            catch (SrvcDataBaseException srvcDBEx)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(srvcDBEx));
                // Redirect error page.
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    srvcDBEx);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Redirect error page.
                RedirectErrorPage(
                    PredefinedErrorMessage.SystemError.ErrorMessage,
                    true,
                    ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        /// <summary>
        /// Redirect error page.
        /// </summary>
        /// <param name="i_message">transfar page's message</param>
        /// <param name="i_isWriteSystemLog">system log flag</param>
        /// <param name="i_ex">Exception</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());
            // When the host page does not implement IPageChange, the error is only traced. The
            // handler then returns normally and the page continues rendering.
            if (this.Page is IPageChange)
            {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
        }
    }
}
