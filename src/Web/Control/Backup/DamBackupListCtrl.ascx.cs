#region

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.ToolBar;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.WebPage.Resource;

#endregion

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Backup
{
	/// <summary>
	/// Backup list UI control.
	/// </summary>
	public class DamBackupListCtrl : UserControl
	{
		#region fields

		protected Repeater asp_lptValBackupSummary;
		protected Panel asp_pnlValBackup;
		protected Label asp_lblFilterTypeSelectTitle;
		protected DropDownList asp_drpFilterTypeSelect;
		protected Label asp_lblFilterTitle;
		protected DropDownList asp_drpFilterSelect;
		protected LinkButton asp_lnbSimpleInput;
		protected Image asp_imgFilterApply;
		protected Label asp_lblFilterApply;
		protected LinkButton asp_lnbFilterApply;
		protected Label asp_lblBackupName;
		protected TextBox asp_txtBackupName;
		protected Label asp_lblGetBackupFrom;
		protected TextBox asp_txtGetBackupFrom;
		protected Label asp_lblDeviceName;
		protected TextBox asp_txtDeviceName;
		protected Label asp_lblIPAddressV4;
		protected TextBox asp_txtIPAddressV4;
		protected Label asp_lblIPAddressV6;
		protected TextBox asp_txtIPAddressV6;
		protected HtmlTable asp_tabGetFromDeviceFilter;
		protected Label asp_lblBackupNameImportFile;
		protected TextBox asp_txtBackupNameImportFile;
		protected HtmlTable asp_tabImportFileFilter;
		protected HtmlGenericControl asp_divViewFilter;
		protected Label asp_lblGridViewTitle;
		protected CheckBox asp_chbAutoDelete;
		protected Label asp_lblAutoDeleteMessage;
		protected Panel asp_pnlAutoDelete;
		protected Image asp_imgFilterState;
		protected Label asp_lblApplyTitle;
		protected Label asp_lblApplyFilterName;
		protected LinkButton asp_lnbFilterCancel;
		protected Panel asp_pnlFilterSummary;
		protected ToolBar asp_toolBar;
		protected PagingNavigator asp_upperPagingNavigator;
		protected GridView asp_grvBackupList;
		protected Image asp_imgBackupListTop;
		protected PagingNavigator asp_lowerPagingNavigator;
		protected Literal asp_litJScript;
		protected Literal asp_filterJScript;

		/// <summary>
		/// Cached list data.
		/// </summary>
		private DataView m_cacheDataView;

		/// <summary>
		/// True while the over limit check is done by a button event.
		/// </summary>
		private bool m_isCheckLimitButtonEvent;

		/// <summary>
		/// Paging navigators.
		/// </summary>
		private PagingNavigators m_pagingNavis;

		/// <summary>
		/// Session key.
		/// </summary>
		private string m_sessionkey = Constants_BackupListCtrl.PAGE_SESSION_KEY;

		#endregion

		#region private property

		/// <summary>
		/// Gets the Profile.
		/// </summary>
		protected DefaultProfile Profile
		{
			get
			{
				return (DefaultProfile) this.Context.Profile;
			}
		}

		/// <summary>
		/// Gets the ApplicationInstance.
		/// </summary>
		protected HttpApplication ApplicationInstance
		{
			get
			{
				return this.Context.ApplicationInstance;
			}
		}

		/// <summary>
		/// Resource manager
		///     Linkage Resource File
		/// </summary>
		private static IL10nResourceManager m_resourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

		/// <summary>
		/// Linked English Resource File
		/// </summary>
		private static IL10nResourceManager m_EnResourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.EnResource", "Cmcp.Dam.Resource");


		/// <summary>
		/// リソースファイルマネージャーを取得します。
		/// </summary>
		private IL10nResourceManager resourceManager
		{
			get
			{
				return m_resourceManager;
			}
		}

		/// <summary>
		/// 英語リソースファイルマネージャーを取得します。
		/// </summary>
		private IL10nResourceManager EnResourceManager
		{
			get
			{
				return m_EnResourceManager;
			}
		}
		#endregion

		#region Method: initSetting

		/// <summary>
		/// Initial display setting.
		/// </summary>
		private void initSetting()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());

			// Set the title.
			asp_lblGridViewTitle.Text = resourceManager.GetL10nString("BackupFileList_asp_lblGridViewTitle");

			// Set the tooltip of up image.
		    asp_imgBackupListTop.ToolTip = this.resourceManager.GetL10nString("asp_imgListTop_ToolTip");

			// Sets the number to display on the page of page navigator.
            m_pagingNavis.ItemsPerPage = (PagingNavigator.ItemsCountOfPage)HttpContextKey.GetInt(HttpContext.Current, @"paging page size", 5);

			// Set default initial sort state.
		    SortData sortData = new SortData(Constants_Common.SORT_STATE_ASC, Constants_Common.SORT_CSSCLASS_UP, Constants_BackupListCtrl.COLUMN_BACKUPLIST_BACKUPNAME, 2);

            // Save sort data in session.
            SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, Page);

		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		#endregion

		#region Method: initFilterSetting

		/// <summary>
		/// Initial Filter display setting.
		/// </summary>
		private void initFilterSetting()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());

            if (this.EnableFilter)
            {
                asp_divViewFilter.Visible = true;

                // Set the Filter Title.
                asp_lblFilterTitle.Text = resourceManager.GetL10nString("BackupFileList_Filter_asp_lblFilterTitle");
                asp_lnbSimpleInput.Text = resourceManager.GetL10nString("BackupFileList_Filter_button_Detail");
                asp_lblFilterApply.Text = resourceManager.GetL10nString("BackupFileList_Filter_button_Apply");

                // Set the get source
                asp_lblBackupName.Text = resourceManager.GetL10nString("BackupFileList_Filter_BackupFileName");
                asp_lblGetBackupFrom.Text = resourceManager.GetL10nString("BackupFileList_Filter_Source");
                asp_lblDeviceName.Text = resourceManager.GetL10nString("BackupFileList_Filter_DeviceName");
                asp_lblIPAddressV4.Text = resourceManager.GetL10nString("BackupFileList_Filter_IPv4Address");
                asp_lblIPAddressV6.Text = resourceManager.GetL10nString("BackupFileList_Filter_IPv6Address");

                // Set the filter type.
                asp_lblFilterTypeSelectTitle.Text = resourceManager.GetL10nString("BackupFileList_Filter_asp_lblFilterTypeSelectTitle");
                asp_lblBackupNameImportFile.Text = resourceManager.GetL10nString("BackupFileList_Filter_BackupFileName");

                asp_drpFilterSelect.Items.Add(new ListItem(string.Empty, DamUiLibrary.Constants.Constants_BackupListCtrl.FILTER_INDEX.NONE.ToString()));
                asp_drpFilterSelect.Items.Add(new ListItem(resourceManager.GetL10nString("BackupFileList_FilterSelect_Simple"), DamUiLibrary.Constants.Constants_BackupListCtrl.FILTER_INDEX.SIMPLE.ToString()));

                asp_drpFilterTypeSelect.Items.Add(new ListItem(resourceManager.GetL10nString("BackupFileList_Filter_FilterTypeSelect_GetFromDevice"), DamUiLibrary.Constants.Constants_BackupListCtrl.FILTERTYPE_INDEX.GET_FROM_DEVICE.ToString()));
                asp_drpFilterTypeSelect.Items.Add(new ListItem(resourceManager.GetL10nString("BackupFileList_Filter_FilterTypeSelect_ImportFile"), DamUiLibrary.Constants.Constants_BackupListCtrl.FILTERTYPE_INDEX.IMPORT_FILE.ToString()));

                // The list type must be set before the first load for the type dropdown to match
                // it. Any other value leaves the first item selected.
                if (this.BackupListType.Equals(BackupListType.GetFromDevice))
                {
                    asp_drpFilterTypeSelect.SelectedIndex = 0;
                }
                else if (this.BackupListType.Equals(BackupListType.ImportFile))
                {
                    asp_drpFilterTypeSelect.SelectedIndex = 1;
                }

                // Set the filter cancel.
                asp_lnbFilterCancel.Text = resourceManager.GetL10nString("BackupFileList_Filter_button_Cancel");

                // Set the filter summary.
                asp_lblApplyTitle.Text = resourceManager.GetL10nString("BackupFileList_Filter_UsingNotice");
                asp_lblApplyFilterName.Text = resourceManager.GetL10nString("BackupFileList_FilterSelect_Simple");
            }
            else
            {
                // Disable the filter.
                asp_divViewFilter.Visible = false;
            }
			// Set the simple search link click event.
			string simpleSearchScript = string.Format(DamUiLibrary.Constants.Constants_BackupListCtrl.JS_SIMPLEINPUT, DamUiLibrary.Constants.Constants_BackupListCtrl.CONTROL_FILTERSETTING_DIV);
            // Set on every first load, even when the filter area is hidden.
            asp_lnbSimpleInput.Attributes.Add(DamUiLibrary.Constants.Constants_Common.JS_ONCLICK, simpleSearchScript);

		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		#endregion

		#region Method: initAutoDeleteSetting

        /// <summary>
        /// Initialization of automatic delete past file area.
        /// </summary>
		private void initAutoDeleteSetting()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());

            if (this.VisibleAutoDelete)
            {
                asp_pnlAutoDelete.Visible = true;

                // Set checkbox text.
                asp_chbAutoDelete.Text = resourceManager.GetL10nString("BackupFileList_asp_chbAutoDeleteTitle");
				asp_lblAutoDeleteMessage.Text = resourceManager.GetL10nString("BackupFileList_asp_lblAutoDeleteNotice");
            }
            else
            {
				// Hide the area.
                asp_pnlAutoDelete.Visible = false;
            }

		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}
		#endregion

		#region property

		/// <summary>
		/// Buttons to be used in the tool bar is set.
		/// </summary>
		public Constants_BackupListCtrl.DisplayButtonType DisplayButton
		{
			get
			{
				Constants_BackupListCtrl.DisplayButtonType result = Constants_BackupListCtrl.DisplayButtonType.COMMON;
				// Defaults to COMMON when view state has no value. Selection, delete and export
				// all act only in COMMON mode.
				if (this.ViewState[Constants_BackupListCtrl.VIEWSTATE_DISPLAYBUTTONTYPE] != null && this.ViewState[Constants_BackupListCtrl.VIEWSTATE_DISPLAYBUTTONTYPE] is Constants_BackupListCtrl.DisplayButtonType)
				{
					result = (Constants_BackupListCtrl.DisplayButtonType)this.ViewState[Constants_BackupListCtrl.VIEWSTATE_DISPLAYBUTTONTYPE];
				}
				return result;
			}

			set
			{
				this.ViewState[Constants_BackupListCtrl.VIEWSTATE_DISPLAYBUTTONTYPE] = value;
			}
		}

		/// <summary>
		/// Backup list column is set.
		/// </summary>
		public List<Constants_BackupListCtrl.dt_BackupColumn> VisibleColumnList
		{
			get
			{
				// Returns an empty list when unset, so all columns end up hidden.
				List<Constants_BackupListCtrl.dt_BackupColumn> result = this.ViewState[Constants_BackupListCtrl.VIEWSTATE_VISIBLECOLUMNLIST] as List<Constants_BackupListCtrl.dt_BackupColumn>;
				if (result == null)
				{
					result = new List<Constants_BackupListCtrl.dt_BackupColumn>();
				}

				return result;
			}

			set
			{
				this.ViewState[Constants_BackupListCtrl.VIEWSTATE_VISIBLECOLUMNLIST] = value;
			}
		}

		/// <summary>
		/// Toolbar disply parts are set.
		/// </summary>
		public List<Constants_BackupListCtrl.ToolbarItemType> ToolbarItemList
		{
			get
			{
				List<Constants_BackupListCtrl.ToolbarItemType> result = new List<Constants_BackupListCtrl.ToolbarItemType>();
				if (this.ViewState[Constants_BackupListCtrl.VIEWSTATE_TOOLBAR_ITEM_LIST] != null && this.ViewState[Constants_BackupListCtrl.VIEWSTATE_TOOLBAR_ITEM_LIST] is List<Constants_BackupListCtrl.ToolbarItemType>)
				{
					result = (List<Constants_BackupListCtrl.ToolbarItemType>)this.ViewState[Constants_BackupListCtrl.VIEWSTATE_TOOLBAR_ITEM_LIST];
				}
				return result;
			}

			set
			{
				this.ViewState[Constants_BackupListCtrl.VIEWSTATE_TOOLBAR_ITEM_LIST] = value;
			}
		}

		/// <summary>
		/// Gets and sets the backup information that the user has selected.
		/// </summary>
		public BackupInfo SelectBackupInfo
		{
			get
			{
				// Returns a new, empty BackupInfo rather than null when nothing is stored.
				var result = new BackupInfo();
				if (this.ViewState[Constants_BackupListCtrl.VIEWSTATE_SELECTBACKUPINFO] != null && this.ViewState[Constants_BackupListCtrl.VIEWSTATE_SELECTBACKUPINFO] is BackupInfo)
				{
					result = (BackupInfo)this.ViewState[Constants_BackupListCtrl.VIEWSTATE_SELECTBACKUPINFO];
				}
				return result;
			}

			set
			{
				this.ViewState[Constants_BackupListCtrl.VIEWSTATE_SELECTBACKUPINFO] = value;
			}
		}

		/// <summary>
		/// Gets and sets the filter information.
		/// </summary>
		private BackupFilter BackupFilter
		{
			get
			{
				// Never returns null. Setting the property to null clears the stored filter, and
				// the next read gives an empty one.
				var result = new BackupFilter();
				if (this.ViewState[Constants_BackupListCtrl.VIEWSTATE_BACKUPFILTERINFO] != null && this.ViewState[Constants_BackupListCtrl.VIEWSTATE_BACKUPFILTERINFO] is BackupFilter)
				{
					result = (BackupFilter)this.ViewState[Constants_BackupListCtrl.VIEWSTATE_BACKUPFILTERINFO];
				}
				return result;
			}

			set
			{
				this.ViewState[Constants_BackupListCtrl.VIEWSTATE_BACKUPFILTERINFO] = value;
			}
		}

		/// <summary>
		/// Gets and sets information if the Filter Option is expanded or the detailed setting.
		/// </summary>
		private bool VisibleFilterInputArea
		{
			get
			{
				bool result = false;
				if (this.ViewState[Constants_BackupListCtrl.VIEWSTATE_VISIBLEFILTERINPUTAREA] != null && this.ViewState[Constants_BackupListCtrl.VIEWSTATE_VISIBLEFILTERINPUTAREA] is bool)
				{
					result = (bool)this.ViewState[Constants_BackupListCtrl.VIEWSTATE_VISIBLEFILTERINPUTAREA];
				}
				return result;
			}

			set
			{
				this.ViewState[Constants_BackupListCtrl.VIEWSTATE_VISIBLEFILTERINPUTAREA] = value;
			}
		}

		/// <summary>
		/// Gets and sets information if the filter is enabled.
		/// </summary>
		public bool EnableFilter
		{
			get
			{
				var result = false;
				if (this.ViewState[Constants_BackupListCtrl.VIEWSTATE_ENABLEFILTER] != null && this.ViewState[Constants_BackupListCtrl.VIEWSTATE_ENABLEFILTER] is bool)
				{
					result = (bool)this.ViewState[Constants_BackupListCtrl.VIEWSTATE_ENABLEFILTER];
				}
				return result;
			}

			set
			{
				this.ViewState[Constants_BackupListCtrl.VIEWSTATE_ENABLEFILTER] = value;
			}
		}

		/// <summary>
		/// Gets and sets information if the Automatic delete past file function is validated or not.
		/// </summary>
		public bool VisibleAutoDelete
		{
			get
			{
				bool result = true;
				// Defaults to shown when no value was set, unlike EnableFilter, which defaults to
				// off.
				if (this.ViewState[Constants_BackupListCtrl.VIEWSTATE_VISIBLEAUTODELETE] != null && this.ViewState[Constants_BackupListCtrl.VIEWSTATE_VISIBLEAUTODELETE] is bool)
				{
					result = (bool)this.ViewState[Constants_BackupListCtrl.VIEWSTATE_VISIBLEAUTODELETE];
				}
				return result;
			}

			set
			{
				this.ViewState[Constants_BackupListCtrl.VIEWSTATE_VISIBLEAUTODELETE] = value;
			}
		}

		/// <summary>
		/// The error type list.
		/// </summary>
        private List<Constants_BackupListCtrl.ErrorType> ErrorTypeList
		{
			get
			{
                List<Constants_BackupListCtrl.ErrorType> result = new List<Constants_BackupListCtrl.ErrorType>();
				if (this.ViewState[Constants_BackupListCtrl.VIEWSTATE_ERRORTYPELIST] != null && this.ViewState[Constants_BackupListCtrl.VIEWSTATE_ERRORTYPELIST] is List<Constants_BackupListCtrl.ErrorType>)
				{
					result = (List<Constants_BackupListCtrl.ErrorType>)this.ViewState[Constants_BackupListCtrl.VIEWSTATE_ERRORTYPELIST];
				}
				return result;
			}

			set
			{
				this.ViewState[Constants_BackupListCtrl.VIEWSTATE_ERRORTYPELIST] = value;
			}
		}

		/// <summary>
		/// Gets and sets information if the filter is applied.
		/// </summary>
		private bool IsFilterApplay
		{
			get
			{
				bool result = false;
				if (this.ViewState[Constants_BackupListCtrl.VIEWSTATE_ISFILTERAPPLAY] != null && this.ViewState[Constants_BackupListCtrl.VIEWSTATE_ISFILTERAPPLAY] is bool)
				{
					result = (bool)this.ViewState[Constants_BackupListCtrl.VIEWSTATE_ISFILTERAPPLAY];
				}
				return result;
			}

			set
			{
				this.ViewState[Constants_BackupListCtrl.VIEWSTATE_ISFILTERAPPLAY] = value;
			}
		}

		/// <summary>
		/// Gets and sets the GetDataType.
		/// </summary>
		public BackupType GetDataType
		{
			get
			{
				BackupType result = BackupType.None;
				if (this.ViewState[Constants_BackupListCtrl.VIEWSTATE_GETDATATYPE] != null && this.ViewState[Constants_BackupListCtrl.VIEWSTATE_GETDATATYPE] is BackupType)
				{
					result = (BackupType)this.ViewState[Constants_BackupListCtrl.VIEWSTATE_GETDATATYPE];
				}
				return result;
			}

			set
			{
				this.ViewState[Constants_BackupListCtrl.VIEWSTATE_GETDATATYPE] = value;
			}
		}

		/// <summary>
		/// Gets and sets the BackupList type which defines the page display.
		/// </summary>
		public BackupListType BackupListType
		{
			get
			{
				BackupListType result = default(BackupListType);
				if (this.ViewState[Constants_BackupListCtrl.VIEWSTATE_BACKUPLISTTYPE] != null && this.ViewState[Constants_BackupListCtrl.VIEWSTATE_BACKUPLISTTYPE] is BackupListType)
				{
					result = (BackupListType)this.ViewState[Constants_BackupListCtrl.VIEWSTATE_BACKUPLISTTYPE];
				}
				return result;
			}

			set
			{
				this.ViewState[Constants_BackupListCtrl.VIEWSTATE_BACKUPLISTTYPE] = value;
			}
		}

		#endregion

		#region event

		#region Page is initialized.

		/// <summary>
		/// Page is initialized.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
		    SrvcTrace.TraceStart(typeof(DamBackupListCtrl), Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
		}

		#endregion

		#region Page is loaded.

		/// <summary>
		/// Page is loaded.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Page_Load(object sender, EventArgs e)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				// Create PagingNavigator object.
                this.m_pagingNavis = new PagingNavigators();
                this.m_pagingNavis.Add(asp_upperPagingNavigator);
                this.m_pagingNavis.Add(asp_lowerPagingNavigator);

				// Set pagingNavigator RenderToolbarDiv property False.
                asp_upperPagingNavigator.RenderToolbarDiv = false;
                asp_lowerPagingNavigator.RenderToolbarDiv = false;

				// Initial settings are done only when it is not a post back.
				if (!IsPostBack)
				{
					// Display setting of header.
					this.initSetting();

					// Configure initial filter settings.
					this.initFilterSetting();

					// Configure initial automatically delete past file area.
					this.initAutoDeleteSetting();

					// Set automatically delete past file function.
					this.setAutoDeleteFlag();
				}

				// Display button set.
				this.settingToolbar();

				// Register event.
				this.eventSetting();

				// Saving filter information.
				this.setFilterInfo();

				// Clear the grid creation flag.
                this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = null;

				// Clear the error type.
				this.resetErrorType();
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region Prerender

        /// <summary>
        /// General setting of the display which is done right before the display.
        /// </summary>
        /// <param name="e"></param>
		protected override void OnPreRender(EventArgs e)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				base.OnPreRender(e);

				//Create GridView.
                if (this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] == null)
				{
					this.createGridView();
				}
                // Read after the event handlers have run, so a filter applied or cancelled in this
                // request is already reflected.
                asp_pnlFilterSummary.Visible = this.IsFilterApplay;

				// Set the filter information.
				if (this.EnableFilter)
				{
					this.setFilterType();
				}

				// The automatic delete function checks whether it is exceeding.
				this.autoCheckOverLimit();

				// Set the default javascript.
				this.setDefaultJavascript();
			}
			catch (SrvcDataBaseException ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// The automatic delete function checks whether it is exceeding.
		/// </summary>
		private void autoCheckOverLimit()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());

			try
			{
                List<Constants_BackupListCtrl.ToolbarItemType> toolbatItemList = this.ToolbarItemList;
                // The over-limit message belongs to the import action, so it is evaluated and
                // shown only when the toolbar has an import button.
                if (toolbatItemList != null && toolbatItemList.Count > 0 && toolbatItemList.Contains(Constants_BackupListCtrl.ToolbarItemType.IMPORT_BUTTON))
				{
					// Confirm whether the saved files still exceed the limit.
                    List<Constants_BackupListCtrl.ErrorType> errTypeList = this.ErrorTypeList;
                    // Skips the recheck when the import button already checked the limit in this
                    // request; m_isCheckLimitButtonEvent is set only there. Otherwise a stale
                    // over-limit error is cleared once files have been removed.
                    if (errTypeList != null && errTypeList.Count > 0 && errTypeList.Contains(Constants_BackupListCtrl.ErrorType.OVERLIMIT_ERROR_TYPE) && !m_isCheckLimitButtonEvent)
					{
						// Check the limit of saved files.
						BackupLogic bl = new BackupLogic();
						int deleteNum = Constants_Common.INT_ZERO;
						bool isOverLimit = bl.CheckOverLimit(ref deleteNum);

						// The limit is no longer exceeded.
						if (!isOverLimit)
						{
                            this.deleteErrorType(Constants_BackupListCtrl.ErrorType.OVERLIMIT_ERROR_TYPE);
						}
                    }
                    // Rereads ErrorTypeList so any removal made just above is reflected in the
                    // messages shown.
                    List<string> errMesList = this.getErrorMessage(this.ErrorTypeList);
                    this.dispErrorMessage(errMesList);
                }
			}
			catch (SrvcDataBaseException ex)
			{
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
                throw;
			}
			catch (Exception ex)
			{
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
			}
			finally
			{
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

        /// <summary>
        /// Set the default javascript.
        /// </summary>
        private void setDefaultJavascript()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
        
			StringWriter tw = new StringWriter(new StringBuilder());
			tw.WriteLine(Constants_Common.JS_TEXT_START);
			tw.WriteLine(Constants_Common.JS_CHECKSELECTRADIOCOUNT);
			tw.WriteLine(Constants_Common.JS_TEXT_END);
			tw.Flush();
            // Register the script.
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), Constants_BackupListCtrl.JavascriptKey_CheckGridViewCount, tw.ToString());

		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		#endregion

		#region Main screen setting.

		/// <summary>
		/// It registers with event.
		/// </summary>
		private void eventSetting()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				// Page change event.
                this.m_pagingNavis.PagingChanged += this.asp_pagingNavigator_PagingChanged;
			}
			catch (Exception ex)
			{
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
			}
			finally
			{
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// The GridView is created.
		/// </summary>
		private void createGridView()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
                // Set before building the grid, so OnPreRender sees the flag and does not build it
                // a second time after an event handler's reload.
                this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = true;

				// Get backup information from the database.
                DataView dataView = this.getDataFromDB();

				if (dataView != null)
				{
					// The number of total counts are set.
					this.m_pagingNavis.TotalItems = dataView.Count;

					// Page setting.
                    this.asp_grvBackupList.PageSize = Convert.ToInt32(this.m_pagingNavis.ItemsPerPage);

					// The GridView is created.
                    this.asp_grvBackupList.DataSource = dataView;
                    this.asp_grvBackupList.DataBind();

					// The column to be displayed is set.
                    this.setVisibleColumn();

					// Set the selection if the value exists in the grid view.
                    if (dataView.Count != 0 && string.Compare(((Label)this.asp_grvBackupList.Rows[0].FindControl(Constants_BackupListCtrl.asp_lblBackupID)).Text, Constants_Common.string_DummyRow) != 0)
					{
                        this.setSelectedItem();
					}

					//  Set the tool bar that is displayed outside the GridView.
					this.reSettingToolbar();
				}
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw;
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// The column to be displayed is set.
		/// </summary>
		private void setVisibleColumn()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
		    // Every column is hidden first, so only the columns listed in VisibleColumnList show.
		    // Each enum value is used directly as the column index.
		    for (int columnNum = 0; columnNum < this.asp_grvBackupList.Columns.Count; columnNum++)
			{
                this.asp_grvBackupList.Columns[columnNum].Visible = false;
			}

		    foreach (Constants_BackupListCtrl.dt_BackupColumn dtkey in this.VisibleColumnList)
			{
				switch (dtkey)
				{
					case Constants_BackupListCtrl.dt_BackupColumn.COLUMN_BACKUPLIST_BACKUPNAME:
					case Constants_BackupListCtrl.dt_BackupColumn.COLUMN_BACKUPLIST_GETFROM:
					case Constants_BackupListCtrl.dt_BackupColumn.COLUMN_BACKUPLIST_DEVICENAME:
					case Constants_BackupListCtrl.dt_BackupColumn.COLUMN_BACKUPLIST_IPV4ADDRESS:
					case Constants_BackupListCtrl.dt_BackupColumn.COLUMN_BACKUPLIST_IPV6ADDRESS:
					case Constants_BackupListCtrl.dt_BackupColumn.COLUMN_BACKUPLIST_SETTYPE:
					case Constants_BackupListCtrl.dt_BackupColumn.COLUMN_BACKUPLIST_PRIORITYTYPE:
					case Constants_BackupListCtrl.dt_BackupColumn.COLUMN_BACKUPLIST_ADDDATE:
					case Constants_BackupListCtrl.dt_BackupColumn.COLUMN_BACKUPLIST_JOBRESULT:
					case Constants_BackupListCtrl.dt_BackupColumn.COLUMN_BACKUPLIST_ERROROCCURTIME:
                        this.asp_grvBackupList.Columns[(int)dtkey].Visible = true;
						break;
				}
			}
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// The data is bound to the necessary portion.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void asp_grvBackupList_RowDataBound(object sender, GridViewRowEventArgs e)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				if (e.Row.RowType.Equals(DataControlRowType.Header))
				{
					// Localize the header.
                    ((LinkButton)e.Row.FindControl(Constants_BackupListCtrl.asp_lnbBackupNameHeader)).Text = resourceManager.GetL10nString("BackupFileList_asp_lnbBackupFileNameHeader");
                    ((LinkButton)e.Row.FindControl(Constants_BackupListCtrl.asp_lnbGetBackupFromHeader)).Text = resourceManager.GetL10nString("BackupFileList_asp_lnbSourceHeader");
                    ((LinkButton)e.Row.FindControl(Constants_BackupListCtrl.asp_lnbDeviceNameHeader)).Text = resourceManager.GetL10nString("BackupFileList_asp_lnbDeviceNameHeader");
                    ((LinkButton)e.Row.FindControl(Constants_BackupListCtrl.asp_lnbIpAddressHeader)).Text = resourceManager.GetL10nString("BackupFileList_asp_lnbIPv4AddressHeader");
                    ((LinkButton)e.Row.FindControl(Constants_BackupListCtrl.asp_lnbIpv6AddressHeader)).Text = resourceManager.GetL10nString("BackupFileList_asp_lnbIPv6AddressHeader");
                    ((LinkButton)e.Row.FindControl(Constants_BackupListCtrl.asp_lnbConfigurationHeader)).Text = resourceManager.GetL10nString("BackupFileList_asp_lnbConfigurationHeader");
                    ((LinkButton)e.Row.FindControl(Constants_BackupListCtrl.asp_lnbPreferenceHeader)).Text = resourceManager.GetL10nString("BackupFileList_asp_lnbPreferenceHeader");
                    ((LinkButton)e.Row.FindControl(Constants_BackupListCtrl.asp_lnbAddDateTimeHeader)).Text = resourceManager.GetL10nString("BackupFileList_asp_lnbAddDateTimeHeader");

					// Set the CSS class of the header.
                    object objSortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                    if (objSortData != null && objSortData is SortData)
					{
                        SortData sortData = (SortData)objSortData;
						int sortIndex = sortData.SortIndex;
						// SortIndex is a header cell index. The initial value 2, set in
						// initSetting, styles the third header cell.
						e.Row.Cells[sortIndex].CssClass = sortData.SortCss;
					}
				}
				else if (e.Row.RowType.Equals(DataControlRowType.DataRow))
				{
                    LinkButton lnb_BackupName = (LinkButton)e.Row.FindControl(Constants_BackupListCtrl.asp_lnbBackupName);
					// Backup ID
                    string id_BackupID = ((Label)e.Row.FindControl(Constants_BackupListCtrl.asp_lblBackupID)).Text;
					// The dummy row stands for an empty result. It is hidden, and the total is
					// forced to 0 so the navigators show no items rather than 1.
					if (string.Compare(id_BackupID, Constants_Common.string_DummyRow) == 0)
					{
						// When there is no backup data, it is not displayed in the list.
						e.Row.Visible = false;
						this.m_pagingNavis.TotalItems = 0;
					}
					else
					{
						// Open the Backup window(Backup Information Display and edit).
                        StringBuilder openPage6066 = new StringBuilder(Page.Request.ApplicationPath);
                        openPage6066.Append(Constants_BackupListCtrl.url_DamBackupInfoPage);
                        // The backup ID goes into the query string only in the form produced by
                        // GetUrlString_Encrypt.
                        openPage6066.Append(DamUIUtility.GetUrlString_Encrypt(this.Page, id_BackupID, Constants_Common.QUERY_BACKUP_ID));
                        // The window target includes the backup ID, so each backup opens in its
                        // own window. Clicking the same backup again reuses that window.
                        string escapePage6066 = Constants_Common.WINDOW_TARGET_BACKUP + id_BackupID;
                        lnb_BackupName.Attributes[Constants_Common.JS_ONCLICK] = string.Format(Constants_Common.JS_WINDOWOPEN, openPage6066.ToString(), escapePage6066);
					}
				}
			}
			catch (ThreadAbortException)
			{
				// Disregards the exception because it is not treated as an error. (Page transfer)
			}
			catch (SrvcDataBaseException ex)
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			catch (Exception ex)
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// The process is caused by the performance performed on the GridView.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void asp_grvBackupList_RowCommand(object sender, GridViewCommandEventArgs e)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				// Save the selected item.
                this.saveSelectItem();

				// An empty CommandArgument means the command was not a sort. Only the selection is
				// saved then.
				if (!string.IsNullOrEmpty((string)e.CommandArgument))
				{
					// Sort the Backup List.
                    SortFunction sort = new SortFunction();
                    
                    object objSortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
					if (objSortData != null && objSortData is SortData)
					{
					    SortData sortData = (SortData)objSortData;
                        // CommandArgument must be a column index. Non-numeric text throws
                        // FormatException, which leads to the error page.
                        sort.Change(Convert.ToInt32(e.CommandArgument.ToString()), e.CommandName, ref sortData);

                        SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, this.Page);
                    }

                    // After a sort, the grid returns to the first page. PageIndex is zero-based
                    // and CurrentPage is one-based.
                    this.asp_grvBackupList.PageIndex = 0;
                    this.m_pagingNavis.CurrentPage = 1;
				}
			}
            catch (ThreadAbortException)
            {
                // Disregards the exception because it is not treated as an error. (Page transfer)
            }
			catch (SrvcDataBaseException ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

        /// <summary>
        /// This method is called when the page change button is pressed.
        /// </summary>
        /// <param name="sender">event source</param>
        /// <param name="e">data for the event</param>
        private void asp_pagingNavigator_PagingChanged(object sender, EventArgs e)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				if (sender is PagingNavigator)
				{
					// Save the selected item.
					this.saveSelectItem();

					// CurrentPage is one-based, so page 3 maps to PageIndex 2. A value of 0 is
					// ignored so that PageIndex never becomes -1.
					if (((PagingNavigator)sender).CurrentPage != 0)
					{
                        this.asp_grvBackupList.PageIndex = ((PagingNavigator)sender).CurrentPage - 1;
					}
				}
			}
			catch (SrvcDataBaseException ex)
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			catch (Exception ex)
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// This is the process when the delete button was pressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void deleteButton_ClickEvent(object sender, EventArgs e)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				// Save the selection item.
                this.saveSelectItem();
                if (this.DisplayButton.Equals(Constants_BackupListCtrl.DisplayButtonType.COMMON))
				{
					// Get the ID of the item that is selected.
                    object objSelectRadio = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckID, this.Page);
					string selectRadio = string.Empty;
					if (objSelectRadio != null && objSelectRadio is string)
					{
						selectRadio = (string)objSelectRadio;
					}

					// Confirm whether the selected item exists or not.
					if (!string.IsNullOrEmpty(selectRadio))
					{
						// Get information of the corresponding Backup.
						BackupLogic bl = new BackupLogic();
						BackupInfo info = this.getSelectedBackup(selectRadio);
                        // The backup is removed only if it is still visible under the current
                        // filter and has a positive ID.
                        if(info != null && info.BackupID > Constants_Common.INT_ZERO)
						{
							// Delete the corresponding Backup.
							bl.RemoveBackup(long.Parse(selectRadio));
							// Remove session key of selected on the radio button.
                            SessionAccesser.RemoveData(m_sessionkey + Constants_Common.session_CheckID, this.Page);

							// Write the system log.
							string userName = string.Empty;
							string hostAddress = this.Page.Request.UserHostAddress;
							SystemLogLogic.GetUserAndHost(this.Page.User, ref userName, ref hostAddress);
							// The system log text comes from the English resource whatever the UI
							// language is. The name comes from info, read before removal.
							string strMsgVar1 = string.Format(EnResourceManager.GetL10nString("SystemLog_Delete_Backup"), info.BackupName);
							SystemLogLogic.SetWarningLog(strMsgVar1, @"2708071", userName, hostAddress);
						}
					}
				}
			    
			}
			catch (ThreadAbortException)
			{
				// Disregards the exception because it is not treated as an error. (Page transfer)
			}
			catch (SrvcDataBaseException ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// The process is caused when the export button was pressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void exportButton_ClickEvent(object sender, EventArgs e)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				// Save the selection item.
                this.saveSelectItem();

				// It is the default to move to next page.
				bool isHaveMessage = false;

				// Confirm whether there is a trouble in the selected item.
                if (this.DisplayButton.Equals(Constants_BackupListCtrl.DisplayButtonType.COMMON))
				{
					// Get the ID of the item that is selected.
                    object objSelectRadio = SessionAccesser.GetData(this.m_sessionkey + Constants_Common.session_CheckID, this.Page);
					string selectRadio = string.Empty;
					if (objSelectRadio != null && objSelectRadio is string)
					{
						selectRadio = (string)objSelectRadio;
					}

					if (!string.IsNullOrEmpty(selectRadio))
					{
						// Get corresponding Backup information.
						BackupInfo info = this.getSelectedBackup(selectRadio);
                        if (info != null && info.BackupID > Constants_Common.INT_ZERO)
						{
							// The selected backup is kept in view state for the export wizard, and
							// the page then moves on.
							this.SelectBackupInfo = info;
						}
						else
						{
							// Notice that the corresponding Backup does not exist.
							isHaveMessage = true;
                            this.addErrorType(Constants_BackupListCtrl.ErrorType.NO_DATA_ERROR_TYPE);
						}
					}
					else
					{
						// Notice that there is no selection item.
						isHaveMessage = true;
                        this.addErrorType(Constants_BackupListCtrl.ErrorType.NO_SELECT_ERROR_TYPE);
					}

					// Validated successfully.
					if (!isHaveMessage)
					{
						// Page transfer.
						((IPageChange)this.Page).ChangePage(Constants_Common.ChangePageID.ID_ExportWizard);
					}
				}
			}
			catch (ThreadAbortException)
			{
				// Disregards the exception because it is not treated as an error. (Page transfer)
			}
			catch (SrvcDataBaseException ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// The process is caused when the import button was pressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void importButton_ClickEvent(object sender, EventArgs e)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				// Save the selection item.
                this.saveSelectItem();

				// It is the default to move to next page.
				bool isHaveMessage = false;

				// true because it is confirming whether it is exceeding.
				this.m_isCheckLimitButtonEvent = true;

				// Check the limit of saved files.
				BackupLogic bl = new BackupLogic();
				int deleteNum = Constants_Common.INT_ZERO;
				bool isOverLimit = bl.CheckOverLimit(ref deleteNum);

				// Import is refused while the limit is exceeded. The error type stays in view
				// state so later postbacks keep showing it until a recheck clears it.
				if (isOverLimit)
				{
					// Notice that the file cannot be imported because the saved backup files exceed the maximum.
					isHaveMessage = true;
                    this.addErrorType(Constants_BackupListCtrl.ErrorType.OVERLIMIT_ERROR_TYPE);
				}
				else
				{
					// If it is successfully validated, the error type is deleted.
                    this.deleteErrorType(Constants_BackupListCtrl.ErrorType.OVERLIMIT_ERROR_TYPE);
				}

				if (!isHaveMessage)
				{
					// Page transfer.
					((IPageChange)this.Page).ChangePage(Constants_Common.ChangePageID.ID_ImportWizard);
				}
			}
			catch (ThreadAbortException)
			{
				// Disregards the exception because it is not treated as an error. (Page transfer)
			}
			catch (SrvcDataBaseException ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// Tool bar is set.
		/// </summary>
		private void settingToolbar()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			if (this.ToolbarItemList.Count > 0)
			{
				// It is visible in the explicit toolbar.
                this.asp_toolBar.Visible = true;

				foreach (Constants_BackupListCtrl.ToolbarItemType type in this.ToolbarItemList)
				{
					switch (type)
					{
						case Constants_BackupListCtrl.ToolbarItemType.PART:
							Separator spSep = Separator.Instance;
							this.asp_toolBar.AddButton(spSep);
							break;

						case Constants_BackupListCtrl.ToolbarItemType.DELETE_BUTTON:
							// The toolbar is first filled in Page_Load so the button click events
							// can be raised on postback. reSettingToolbar later replaces these
							// buttons with images and scripts that depend on the final grid state.
							ToolBarButton delete = new ToolBarButton(Constants_Common.TOOLBAR_DELETE, resourceManager.GetL10nString("ToolBar_BackupFile_Delete"), new EventHandler(this.deleteButton_ClickEvent));
							this.asp_toolBar.AddButton(delete);
							break;

						case Constants_BackupListCtrl.ToolbarItemType.EXPORT_BUTTON:
							ToolBarButton export = new ToolBarButton(Constants_Common.TOOLBAR_EXPORT, resourceManager.GetL10nString("ToolBar_BackupFile_Export"), new EventHandler(this.exportButton_ClickEvent));
							this.asp_toolBar.AddButton(export);
							break;

						case Constants_BackupListCtrl.ToolbarItemType.IMPORT_BUTTON:
							ToolBarButton import = new ToolBarButton(Constants_Common.TOOLBAR_IMPORT, resourceManager.GetL10nString("ToolBar_BackupFile_Import"), new EventHandler(this.importButton_ClickEvent));
							this.asp_toolBar.AddButton(import);
							break;

						default:
							break;
					}
				}
			}
			else
			{
                this.asp_toolBar.Visible = false;
			}
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// Tool bar is re-set.
		/// </summary>
		private void reSettingToolbar()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());

            // Delete the registration.
            this.asp_toolBar.Clear();

			if (this.ToolbarItemList.Count > 0)
			{
				// It is visible in the explicit toolbar.
                this.asp_toolBar.Visible = true;

				foreach (Constants_BackupListCtrl.ToolbarItemType type in this.ToolbarItemList)
				{
					switch (type)
					{
						case Constants_BackupListCtrl.ToolbarItemType.PART:
							Separator spSep = Separator.Instance;
							this.asp_toolBar.AddButton(spSep);
							break;
						case Constants_BackupListCtrl.ToolbarItemType.DELETE_BUTTON:
							ToolBarButton delete = new ToolBarButton(Constants_Common.TOOLBAR_DELETE, resourceManager.GetL10nString("ToolBar_BackupFile_Delete"), new EventHandler(this.deleteButton_ClickEvent));
							delete.SetImageUrl(DamUIUtility.ImagePath(this.Page, Constants_Common.IMAGE_TOOLBAR_DELETE), ToolBarButton.ImagePosition.Left);

							// Set the delete confirmation script.
							if (this.checkAnyPages())
							{
								// Delete the confirmation script.
								delete.Script = DamUIUtility.GetDeleteScript_NonScript(resourceManager.GetL10nString("ToolBar_BackupFileDelete_ConfirmText_Single"));
							}
							else
							{
								// Delete the confirmation script.
								delete.Script = DamUIUtility.GetRadioDeleteScript(resourceManager.GetL10nString("ToolBar_BackupFileDelete_ConfirmText_Single"), this.asp_grvBackupList.ClientID);
							}

							this.asp_toolBar.AddButton(delete);
							break;

						case Constants_BackupListCtrl.ToolbarItemType.EXPORT_BUTTON:
							ToolBarButton export = new ToolBarButton(Constants_Common.TOOLBAR_EXPORT, resourceManager.GetL10nString("ToolBar_BackupFile_Export"), new EventHandler(this.exportButton_ClickEvent));
							export.SetImageUrl(DamUIUtility.ImagePath(this.Page, Constants_Common.IMAGE_TOOLBAR_TRANSITION), ToolBarButton.ImagePosition.Right);

							// Adds the CSS to screen transition icon.
							export.CssClass = Constants_Common.spacer_transbtn;

							// The client-side radio check is added only when the current page
							// holds the selection state; otherwise export would be blocked on the
							// client for a selection made on another page.
							if (!this.checkAnyPages())
							{
								// Set the script that checks the radio selection.
								export.Script = DamUIUtility.GetNonRadioCheckedScript(this.asp_grvBackupList.ClientID);
							}

							this.asp_toolBar.AddButton(export);
							break;

						case Constants_BackupListCtrl.ToolbarItemType.IMPORT_BUTTON:
							ToolBarButton import = new ToolBarButton(Constants_Common.TOOLBAR_IMPORT, resourceManager.GetL10nString("ToolBar_BackupFile_Import"), new EventHandler(this.importButton_ClickEvent));
							import.SetImageUrl(DamUIUtility.ImagePath(this.Page, Constants_Common.IMAGE_TOOLBAR_TRANSITION), ToolBarButton.ImagePosition.Right);

							// Adds the CSS to screen transition icon.
							import.CssClass = Constants_Common.spacer_transbtn;
							this.asp_toolBar.AddButton(import);
							break;

						default:
							break;
					}
				}
			}
			else
			{
                this.asp_toolBar.Visible = false;
			}
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// Checks whether the saved selection differs from the checked radio buttons.
		/// </summary>
		/// <returns>True if they differ, else false</returns>
		private bool checkAnyPages()
		{
			bool result = false;
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());

			// Initialize the selected radio button count.
			int selectedButtonCount = 0;

			// Declares the selected ID list (array).
			List<string> selectRadioIDs = new List<string>();

			// Get the ID of the item that is selected.
			if (this.DisplayButton.Equals(Constants_BackupListCtrl.DisplayButtonType.COMMON))
			{
				// Count the number of radio buttons that are checked (there can only be one)
				// and exit the loop when we've found it.
                foreach (GridViewRow gvRow in this.asp_grvBackupList.Rows)
				{
					if (gvRow != null)
					{
                        bool isSelectedRadioButtonResult = ((RadioButton)gvRow.FindControl(Constants_BackupListCtrl.asp_rdbButton)).Checked;

						// Add when it is selected.
						if (isSelectedRadioButtonResult == true)
						{
							selectedButtonCount = 1;
							break;
						}
					}
				}

				// Get the saved value of the radio button.
				object objSelectRadio = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckID, this.Page);
				string selectRadio = string.Empty;
				if (objSelectRadio != null && objSelectRadio is string)
				{
					selectRadio = (string)objSelectRadio;
				}

				// Add if there are values.
				if (!string.IsNullOrEmpty(selectRadio))
				{
					selectRadioIDs.Add(selectRadio);
				}
			}

			// Confirm whether the saved selection differs from the checked state.
			if (!selectRadioIDs.Count.Equals(selectedButtonCount))
			{
				result = true;
			}
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());

			return result;
		}

		/// <summary>
		/// Set the RadioButton.
		/// </summary>
		private void setRadioButton()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
                object objSelcetRadio = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckID, this.Page);
				if (objSelcetRadio != null && objSelcetRadio is string)
				{
					string selectRadioID = (string)objSelcetRadio;
					if (!string.IsNullOrEmpty(selectRadioID))
					{
						// Loop and check for the radio button of the saved ID.
                        foreach (GridViewRow gvRow in this.asp_grvBackupList.Rows)
						{
							if (gvRow != null)
							{
                                string backupID = ((Label)gvRow.FindControl(Constants_BackupListCtrl.asp_lblBackupID)).Text;
								if (string.Compare(selectRadioID, backupID, false) == 0)
								{
                                    ((RadioButton)gvRow.FindControl(Constants_BackupListCtrl.asp_rdbButton)).Checked = true;
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw;
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// Save the RadioButton.
		/// </summary>
		private void saveSelectRadio()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				//キー値はBackupInfoID
                object objBackupId = SessionAccesser.GetData(this.m_sessionkey + Constants_Common.session_CheckID, this.Page);
				string backupID = string.Empty;
				if (objBackupId != null && objBackupId is string)
				{
					backupID = (string)objBackupId;
				}

				// Reads only the first checked radio on the current page. If none is checked, the
				// previously saved ID is kept, so a selection made on another page survives
				// paging, sorting and filtering.
				foreach (GridViewRow gvRow in this.asp_grvBackupList.Rows)
                {
                    if (gvRow == null)
                    {
                        continue;
                    }

                    bool isSelectedRadioButtonResult = ((RadioButton)gvRow.FindControl(Constants_BackupListCtrl.asp_rdbButton)).Checked;
                    if (isSelectedRadioButtonResult == false)
                    {
                        continue;   // ignore radio buttons which are not selected
                    }

                    // Get the selected backupID.
                    string id_BackupInfo = ((Label)gvRow.FindControl(Constants_BackupListCtrl.asp_lblBackupID)).Text;
                    // A checked row with an empty ID leaves the saved value unchanged.
                    if (string.IsNullOrEmpty(id_BackupInfo))
                    {
                        // Keep the saved value when the row has no ID.
                        break;
                    }
                    backupID = id_BackupInfo;
                    break;
                }

			    // Checks the existence of Backup.
			    if (!string.IsNullOrEmpty(backupID))
			    {
			        BackupInfo tmpInfo = this.getSelectedBackup(backupID);
			        // The ID text must match exactly. A not-found result carries a different ID,
			        // so it fails this comparison.
			        if ((tmpInfo != null) && (string.Compare(tmpInfo.BackupID.ToString(), backupID) == 0))
			        {
                        SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckID, backupID, this.Page);
			        }
			        else
			        {
                        // Removal the session data.
                        SessionAccesser.RemoveData(m_sessionkey + Constants_Common.session_CheckID, this.Page);
			        }
			    }
            }
			catch (Exception ex)
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw;
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// The RadioButton is set.
		/// </summary>
		private void setSelectedItem()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			if (this.DisplayButton.Equals(Constants_BackupListCtrl.DisplayButtonType.COMMON))
			{
				//RadioButton
                this.setRadioButton();
			}
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// Save the selection item.
		/// </summary>
		private void saveSelectItem()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			if (this.DisplayButton.Equals(Constants_BackupListCtrl.DisplayButtonType.COMMON))
			{
				// RadioButton
                this.saveSelectRadio();
			}
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		#endregion

		#region Filter setting

		/// <summary>
		/// Filter information is saved.
		/// </summary>
		private void setFilterInfo()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			if (this.EnableFilter)
			{
                this.setFilterDetailClickScript();
                this.saveFilterInputStatus();
                this.setFilterStatus();
			}
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// The filter area and title are set by the list type.
		/// </summary>
		private void setFilterType()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			if (this.BackupListType.Equals(BackupListType.GetFromDevice))
			{
				// Show the "Get from Device" filter.
				asp_tabGetFromDeviceFilter.Visible = true;
				asp_tabImportFileFilter.Visible = false;
				asp_lblGridViewTitle.Text = resourceManager.GetL10nString("BackupFileList_ListTitle_GetFromDevice");
			}
			else if (this.BackupListType.Equals(BackupListType.ImportFile))
			{
				// Show the "Import File" filter.
				asp_tabGetFromDeviceFilter.Visible = false;
				asp_tabImportFileFilter.Visible = true;
				asp_lblGridViewTitle.Text = resourceManager.GetL10nString("BackupFileList_ListTitle_ImportFile");
			}
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// The JavaScript of the display button of the Filter detailed is sent.
		/// </summary>
		private void setFilterDetailClickScript()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			StringWriter tw = new StringWriter(new StringBuilder());
			tw.WriteLine(Constants_Common.JS_TEXT_START);
			tw.WriteLine(Constants_BackupListCtrl.JS_FUNCTION_SETSIMPLEEXPAND);
			tw.WriteLine(Constants_Common.JS_TEXT_END);
			tw.Flush();
            // A fixed key keeps the script from being added twice.
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), Constants_Common.JS_SIMPLEEXPANDKEY, tw.ToString());
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// The filter input is saved.
		/// </summary>
		private void saveFilterInputStatus()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			bool isVisibleExpand = true;
            // With no hidden field posted, as on the first request, the detail area defaults to
            // expanded.
            string hidden = this.Page.Request.Form[Constants_BackupListCtrl.CONTROL_HIDDENITEM_BACKUP_SIMPLEEXPAND];
			if (hidden != null)
			{
				if (hidden == Constants_BackupListCtrl.FILTER_INPUTAREA_CLOSE)
				{
					isVisibleExpand = false;
				}
			}
            this.VisibleFilterInputArea = isVisibleExpand;
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// Filter set status.
		/// </summary>
		private void setFilterStatus()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());

			// With the first "none" item selected, the Apply and detail buttons are disabled on
			// the client.
			string selIndex = asp_drpFilterSelect.SelectedValue;
			if (string.Compare(selIndex, Constants_BackupListCtrl.FILTER_INDEX.NONE.ToString()) == 0)
			{
				this.setFilterDisable();
			}
			else
			{
				this.setFilterInputStatus();
			}
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// The status of the Filter is set from JavaScript to Disable.
		/// </summary>
		private void setFilterDisable()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			StringWriter sw = new StringWriter(new StringBuilder());
			sw.WriteLine(Constants_Common.JS_TEXT_START);
			sw.WriteLine(string.Format(Constants_BackupListCtrl.JS_DISABLED_BUTTON, asp_lnbFilterApply.ClientID));
			sw.WriteLine(string.Format(Constants_BackupListCtrl.JS_DISABLED_BUTTON, asp_lnbSimpleInput.ClientID));
			sw.WriteLine(Constants_Common.JS_TEXT_END);
			sw.Flush();
            // setFilterDisable and setFilterInputStatus both write this literal, and the last call
            // made in a request wins.
            asp_filterJScript.Text = sw.ToString();
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// The Filter input area status is set from JavaScript.
		/// </summary>
		private void setFilterInputStatus()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			StringWriter sw = new StringWriter(new StringBuilder());
			sw.WriteLine(Constants_Common.JS_TEXT_START);

			bool isVisible = this.VisibleFilterInputArea;
            if (isVisible)
			{
				sw.WriteLine(string.Format(Constants_BackupListCtrl.JS_ELEMENT_SET_CLASSNAME, Constants_BackupListCtrl.CSS_DETAIL_OPEN));
                sw.WriteLine(string.Format(Constants_BackupListCtrl.JS_ELEMENT_SET_STYLE_DISPLAY, Constants_Common.JS_BLOCK));
				sw.WriteLine(string.Format(Constants_BackupListCtrl.JS_ELEMENT_SET_VALUE, Constants_BackupListCtrl.FILTER_INPUTAREA_EXPAND));
			}
			else
			{
				sw.WriteLine(string.Format(Constants_BackupListCtrl.JS_ELEMENT_SET_CLASSNAME, Constants_BackupListCtrl.CSS_DETAIL_CLOSE));
				sw.WriteLine(string.Format(Constants_BackupListCtrl.JS_ELEMENT_SET_STYLE_DISPLAY,Constants_Common.JS_NONE));
				sw.WriteLine(string.Format(Constants_BackupListCtrl.JS_ELEMENT_SET_VALUE, Constants_BackupListCtrl.FILTER_INPUTAREA_CLOSE));
			}
			sw.WriteLine(Constants_Common.JS_TEXT_END);
			sw.Flush();
            asp_filterJScript.Text = sw.ToString();
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// This is the process when the button "Cancel"of the filter was pressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void asp_lnbFilterCancel_Click(object sender, EventArgs e)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				// Save the selection item.
                this.saveSelectItem();

				// Clear the Filter information.
				this.IsFilterApplay = false;
				// Clears the stored filter; getDataFromDB then rebuilds an empty one for the
				// current list type.
				this.BackupFilter = null;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// This is the process when the Apply button of the filter is pressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void asp_lnbFilterApply_Click(object sender, EventArgs e)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				// Save the selection item.
                this.saveSelectItem();

				// Perform the filter.
                this.executeFilter();

				// Check the selected value (reacquire).
                this.resetCheckList();
			}
			catch (SrvcDataBaseException ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// The selection of the items that are selected to be displayed in the list is reacquired.
		/// </summary>
		private void resetCheckList()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
                if (this.DisplayButton.Equals(Constants_BackupListCtrl.DisplayButtonType.COMMON))
				{
					// Get the ID of the item that is selected.
                    object objSelectRadio = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckID, this.Page);
					string selectRadio = string.Empty;
					if (objSelectRadio != null && objSelectRadio is string)
					{
						selectRadio = (string)objSelectRadio;
					}
                    
					// Confirm whether the selection item exists or not.
					bool isVisibleResult = false;
					if (!string.IsNullOrEmpty(selectRadio))
					{
						// Confirm whether the corresponding Backup exists or not.
						BackupInfo info = this.getSelectedBackup(selectRadio);
                        // A positive ID means exactly one backup matched the current filter.
                        if (info != null && info.BackupID > Constants_Common.INT_ZERO)
						{
							isVisibleResult = true;
						}
					}

					// Only the selection item of the faulty data is deleted.
					if (!isVisibleResult)
					{
                        SessionAccesser.RemoveData(m_sessionkey + Constants_Common.session_CheckID, this.Page);
					}
				}
			}
			catch (SrvcDataBaseException ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw;
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// This is the process when items of the filter dropdown list were selected.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void asp_drpFilterSelect_SelectedIndexChanged(object sender, EventArgs e)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				// Save the selection item.
                this.saveSelectItem();
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// This is the process when items of the backup type dropdown list were selected.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void asp_drpFilterTypeSelect_SelectedIndexChanged(object sender, EventArgs e)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				// Clear the filter and selection item information.
                this.IsFilterApplay = false;
                this.BackupFilter = null;
				// Index 0 is the "none" item added first in initFilterSetting, so changing the
				// list type also turns the filter off.
				asp_drpFilterSelect.SelectedIndex = 0;
                this.setFilterDisable();
                // The saved selection is dropped because it may belong to the other list type.
                SessionAccesser.RemoveData(m_sessionkey + Constants_Common.session_CheckID, this.Page);

				// Saves the value that was selected by the user.
				DropDownList drpSender = sender as DropDownList;
				if (drpSender != null)
				{
					if (drpSender.SelectedValue.CompareTo(Constants_BackupListCtrl.FILTERTYPE_INDEX.GET_FROM_DEVICE.ToString()) == 0)
					{
                        this.BackupListType = BackupListType.GetFromDevice;
					}
					else if (drpSender.SelectedValue.CompareTo(Constants_BackupListCtrl.FILTERTYPE_INDEX.IMPORT_FILE.ToString()) == 0)
					{
                        this.BackupListType = BackupListType.ImportFile;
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
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// The filter is built from the input and applied.
		/// </summary>
		private void executeFilter()
		{
			var isExecute = false;
			var wkBackupFilter = new BackupFilter();

			StringBuilder tooltip = new StringBuilder();

			// Each non-empty text box adds one condition and one tooltip segment. With every box
			// empty, the filter is cleared instead of applied.
			if (this.BackupListType.Equals(BackupListType.GetFromDevice))
			{
				if (!string.IsNullOrEmpty(asp_txtBackupName.Text))
				{
					// Backup File name.
					wkBackupFilter.BackupName = asp_txtBackupName.Text;
					isExecute = true;
					tooltip.Append(string.Format(resourceManager.GetL10nString("BackupFileList_FilterToolTip_BackupFileName"), asp_txtBackupName.Text));
				}
				if (!string.IsNullOrEmpty(asp_txtGetBackupFrom.Text))
				{
					// Retrieve Source.
					wkBackupFilter.Registered = asp_txtGetBackupFrom.Text;
					isExecute = true;
					tooltip.Append(string.Format(resourceManager.GetL10nString("BackupFileList_FilterToolTip_Source"), asp_txtGetBackupFrom.Text));
				}
				if (!string.IsNullOrEmpty(asp_txtDeviceName.Text))
				{
					// Device Name.
					wkBackupFilter.DeviceName = asp_txtDeviceName.Text;
					isExecute = true;
					tooltip.Append(string.Format(resourceManager.GetL10nString("BackupFileList_FilterToolTip_DeviceName"), asp_txtDeviceName.Text));
				}
				if (!string.IsNullOrEmpty(asp_txtIPAddressV4.Text))
				{
					// IP Address IPv4.
					wkBackupFilter.Ipv4Address = asp_txtIPAddressV4.Text;
					isExecute = true;
					tooltip.Append(string.Format(resourceManager.GetL10nString("BackupFileList_FilterToolTip_Ipv4Address"), asp_txtIPAddressV4.Text));
				}
				if (!string.IsNullOrEmpty(asp_txtIPAddressV6.Text))
				{
					// IP Address IPv6.
					wkBackupFilter.Ipv6Address = asp_txtIPAddressV6.Text;
					isExecute = true;
					tooltip.Append(string.Format(resourceManager.GetL10nString("BackupFileList_FilterToolTip_Ipv6Address"), asp_txtIPAddressV6.Text));
				}
			}
			else if(this.BackupListType.Equals(BackupListType.ImportFile) && !string.IsNullOrEmpty(asp_txtBackupNameImportFile.Text))
			{
				// Backup File name.
				wkBackupFilter.BackupName = asp_txtBackupNameImportFile.Text;
				isExecute = true;
				tooltip.Append(string.Format(resourceManager.GetL10nString("BackupFileList_FilterToolTip_BackupFileName"), asp_txtBackupNameImportFile.Text));
			}

			if (isExecute)
			{
				this.BackupFilter = wkBackupFilter;
				this.IsFilterApplay = true;
				
				// Set the tooltip
				if (tooltip.Length > 0)
				{
					string toolTipString = tooltip.ToString();
					// Removes the two trailing characters that each tooltip format leaves after
					// its entry, so the last segment ends cleanly. This assumes every resource
					// format ends with two such characters.
					string filter = toolTipString.Remove(toolTipString.Length - Constants_Common.INT_TWO, Constants_Common.INT_TWO);
					asp_lblApplyFilterName.ToolTip = filter;
				}
			}
			else
			{
                this.BackupFilter = null;
				this.IsFilterApplay = false;
				asp_lblApplyFilterName.ToolTip = string.Empty;
			}
		}
		#endregion

		#region Automatic delete past file function

		/// <summary>
		/// This is the process when the automatic delete checkbox was changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void asp_chbAutoDelete_CheckedChanged(object sender, EventArgs e)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				// Save the selection item.
                this.saveSelectItem();

				// Save the state of the checkbox.
				BackupLogic bl = new BackupLogic();
				// The flag is saved immediately when the box changes; there is no separate save
				// button.
				bl.SetAutoDeleteFlag(asp_chbAutoDelete.Checked);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

        /// <summary>
        /// Set automatically delete past file function.
        /// </summary>
        private void setAutoDeleteFlag()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
            try
            {
                BackupLogic bl = new BackupLogic();
                // Read only on the first load; after that, the checkbox keeps its state through
                // view state.
                bool isAutoDestroy = bl.GetAutoDeleteFlag();

                // Set to check box state.
                asp_chbAutoDelete.Checked = isAutoDestroy;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
            }
        }
		#endregion

		#endregion

		#region public method

		/// <summary>
		/// Gets the selected backup.
		/// </summary>
		/// <param name="i_selectId">The backup id.</param>
		/// <returns>The backup info.</returns>
		private BackupInfo getSelectedBackup(string i_selectId)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			// Backup information of the corresponding ID.
			BackupInfo result = new BackupInfo();
			try
			{
				if (!string.IsNullOrEmpty(i_selectId))
				{
                    // Copies the current filter and adds the ID, so a selection is found only when
                    // it also matches the active filter and list type. A backup hidden by the
                    // filter counts as missing.
                    BackupFilter filter = BackupFilter;
                    var deepCopy = new BackupFilter()
                    {
                        BackupName = filter.BackupName,
                        DeviceName = filter.DeviceName,
                        Registered = filter.Registered,
                        Ipv4Address = filter.Ipv4Address,
                        Ipv6Address = filter.Ipv6Address,
                        BackupListType = filter.BackupListType,
                        GetDataType = filter.GetDataType,
                        BackupID = long.Parse(i_selectId)
                    };

                    BackupLogic bl = new BackupLogic();
					List<BackupInfo> list = bl.GetAllBackupInfo(deepCopy);
					// Confirm whether the corresponding Backup exists or not.
					if (list != null)
					{
						// Only an exact single match is accepted. Zero rows or several rows both
						// leave the default BackupInfo, which callers treat as "not found" by
						// checking BackupID or comparing the ID text.
						if (list.Count == 1)
						{
							result = list[Constants_Common.INT_ZERO];
						}
					}
				}
			}
			catch (SrvcDataBaseException ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw;
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
			return result;
		}

		/// <summary>
		/// The real data (DataView) is acquired from the database.
		/// </summary>
		/// <returns>real data</returns>
		private DataView getDataFromDB()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			DataView resultView = null;
			try
			{
				// The cache lives only in this control instance, which covers one request. A
				// second createGridView in the same request (an event handler's reload, then
				// another call) reuses the view rather than querying again.
				if (m_cacheDataView == null)
				{
					// There is no cached data.
					SortData sortData = null;
                    object objSortData = null;
                    
                    // Get sort data.
                    objSortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                    if (objSortData != null && objSortData is SortData)
                    {
                        sortData = (SortData)objSortData;
                    }

                    List<BackupInfo> bklst = new List<BackupInfo>();
					BackupLogic bl = new BackupLogic();

                    // Apply backup filter.
                    var deepCopy = new BackupFilter()
                    {
                        BackupName = BackupFilter.BackupName,
                        DeviceName = BackupFilter.DeviceName,
                        Registered = BackupFilter.Registered,
                        Ipv4Address = BackupFilter.Ipv4Address,
                        Ipv6Address = BackupFilter.Ipv6Address,
                        BackupID = BackupFilter.BackupID,
                        BackupListType = this.BackupListType,
                        GetDataType = this.GetDataType
                    };
                    // The rebuilt filter is written back to view state. getSelectedBackup later
                    // reads it, so selection lookups use the same list type as the grid.
                    BackupFilter = deepCopy;
                    bklst = bl.GetAllBackupInfo(BackupFilter);

					// Create dataview.
					BackupGridView dataViewCtrl = new BackupGridView();
					// Depends on the sort data that initSetting saves to session on the first
					// load. If no SortData is found, sortData stays null and this line throws.
					resultView = dataViewCtrl.CreateGridView(sortData.SortColumn, sortData.SortState, bklst);

					m_cacheDataView = resultView;
				}
				else
				{
					resultView = m_cacheDataView;
				}
			}
			catch (SrvcDataBaseException ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
				throw;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw;
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}

			return resultView;
		}

		/// <summary>
		/// The UI is reloaded.
		/// </summary>
		public void Reload()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				// Save the selection item.
                this.saveSelectItem();

				// Reloading of the UI.
                this.reload();
			}
			catch (SrvcDataBaseException ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// The UI is reloaded.
		/// </summary>
		private void reload()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());

			// Set the page.
            this.asp_grvBackupList.PageIndex = 0;
            // Resets the grid to the first page, since the total number of rows may have changed.
            this.m_pagingNavis.CurrentPage = 1;

			// Recreate the GridView.
            this.createGridView();
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// The selection item is saved.
		/// (It is called because of master.)
		/// </summary>
		public void SaveSelectItem()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
                this.saveSelectItem();
			}
			catch (SrvcDataBaseException ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// The Next button of the wizard is pressed.
		/// </summary>
		/// <param name="o_selBackupInfo">The selection backup.</param>
		/// <returns>status</returns>
		public bool OnNextButton(out BackupInfo o_selBackupInfo)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());

			o_selBackupInfo = new BackupInfo();
			var isHaveMessage = false;
			try
			{
				// Save the selection item.
                this.saveSelectItem();
                if (this.DisplayButton.Equals(Constants_BackupListCtrl.DisplayButtonType.COMMON))
				{
					// Get the ID of the item that is selected.
                    object objSelectRadio = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckID, this.Page);
					string selectRadio = string.Empty;
					if (objSelectRadio != null && objSelectRadio is string)
					{
						selectRadio = (string)objSelectRadio;
					}

					// Error messages for the selected item.
					List<string> isErrMessageList = new List<string>();

					// Confirm whether the selected data exists or not.
					if (!string.IsNullOrEmpty(selectRadio))
					{
						// Get information of the corresponding Backup.
						o_selBackupInfo = this.getSelectedBackup(selectRadio);
						// The default BackupInfo returned for a missing backup carries a different
						// ID, so a mismatch here means not found or filtered out.
						if (string.Compare(o_selBackupInfo.BackupID.ToString(), selectRadio) != 0)
						{
							// Notice that the corresponding Backup does not exist.
							isErrMessageList.Add(resourceManager.GetL10nString("TaskWizard_SelectedBackupFile_NoData"));
						}
					}
					else
					{
						// Notice that there is no selection item.
						isErrMessageList.Add(resourceManager.GetL10nString("TaskWizard_SelectedBackupFile_NoData"));
					}

					// When there is an error, a message is displayed.
					if (isErrMessageList.Count > 0)
					{
						isHaveMessage = true;
						this.dispErrorMessage(isErrMessageList);
					}
				}
			}
			catch (SrvcDataBaseException ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
			// Returns true when an error message was shown, which means the wizard must not
			// advance.
			return isHaveMessage;
		}

		/// <summary>
		/// Set the selected backup.
		/// </summary>
		/// <param name="i_backupInfo">The backup.</param>
		public void SetSelectBackup(BackupInfo i_backupInfo)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				//Information is saved.
				if (i_backupInfo != null && i_backupInfo.BackupID > Constants_Common.INT_ZERO)
				{
                    SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckID, i_backupInfo.BackupID.ToString(), this.Page);
					// The list type follows the source of the backup, so the grid opens on the
					// list that contains it.
					if (i_backupInfo.ImportFlg == false)
					{
                        this.BackupListType = BackupListType.GetFromDevice;
					}
					else
					{
                        this.BackupListType = BackupListType.ImportFile;
					}
				}
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw;
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region error

		/// <summary>
		/// Reset the error type.
		/// </summary>
		private void resetErrorType()
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
            List<Constants_BackupListCtrl.ErrorType> newErrTypeList = new List<Constants_BackupListCtrl.ErrorType>();

            // Only the over-limit error survives from one postback to the next. No-data and
            // no-select errors last for a single request.
            List<Constants_BackupListCtrl.ErrorType> parentErrTypeList = this.ErrorTypeList;
            if (parentErrTypeList != null && parentErrTypeList.Count > 0 && parentErrTypeList.Contains(Constants_BackupListCtrl.ErrorType.OVERLIMIT_ERROR_TYPE))
            {
                newErrTypeList.Add(Constants_BackupListCtrl.ErrorType.OVERLIMIT_ERROR_TYPE);
            }
            // Always stores a list instance. The ErrorTypeList getter returns that same stored
            // list, so addErrorType and deleteErrorType change it in place. When view state holds
            // no list, the getter returns a fresh list and those changes would be lost, so this
            // must run in Page_Load before any event handler.
            this.ErrorTypeList = newErrTypeList;
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		/// <summary>
		/// Add error type.
		/// </summary>
		private void addErrorType(Constants_BackupListCtrl.ErrorType i_errorType)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
            // Keeps each error type at most once, so the same message is never shown twice.
            if (!this.ErrorTypeList.Contains(i_errorType))
            {
                this.ErrorTypeList.Add(i_errorType);
            }
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

        /// <summary>
        /// Delete error type.
        /// </summary>
        private void deleteErrorType(Constants_BackupListCtrl.ErrorType i_errorType)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
            if (this.ErrorTypeList.Contains(i_errorType))
            {
                this.ErrorTypeList.Remove(i_errorType);
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
        }

		/// <summary>
		/// Generate a message to be displayed.
		/// </summary>
        private List<string> getErrorMessage(List<Constants_BackupListCtrl.ErrorType> i_errorTypeList)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());

			List<string> errMessageList = new List<string>();
			if (i_errorTypeList != null && i_errorTypeList.Count > Constants_Common.INT_ZERO)
			{
				foreach (Constants_BackupListCtrl.ErrorType errType in i_errorTypeList)
				{
					switch (errType)
					{
							// This is the process in the case that the saved files exceed the limit.
                        case Constants_BackupListCtrl.ErrorType.OVERLIMIT_ERROR_TYPE:
							// The message shows the configured maximum count, not the current
							// number of stored files.
							errMessageList.Add(string.Format(resourceManager.GetL10nString("BackupFile_ErrorMsg_OverLimit"), MaxCount.Backup_MaxCount.ToString()));
							break;

							//This is the process in the case where the selected backup does not exist.
                        case Constants_BackupListCtrl.ErrorType.NO_DATA_ERROR_TYPE:
							errMessageList.Add(resourceManager.GetL10nString("BackupFile_ErrorMsg_DataNotExist"));
                            break;

                        // No selection shows the same text as a missing backup.
                        case Constants_BackupListCtrl.ErrorType.NO_SELECT_ERROR_TYPE:
							errMessageList.Add(resourceManager.GetL10nString("BackupFile_ErrorMsg_DataNotExist"));
							break;
					}
				}
			}
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			return errMessageList;
		}

		/// <summary>
		/// Display error message.
		/// </summary>
		public void DispErrorMessage(List<string> i_errMessageList)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				// An empty or null list leaves the panel as it is. The private dispErrorMessage,
				// by contrast, hides the panel for such a list.
				if (i_errMessageList != null && i_errMessageList.Count > Constants_Common.INT_ZERO)
				{
					this.dispErrorMessage(i_errMessageList);
				}
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// Display error message.
		/// </summary>
		private void dispErrorMessage(List<string> i_errMessageList)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
				if (i_errMessageList != null && i_errMessageList.Count > Constants_Common.INT_ZERO)
				{
					//Created the data table that is registered in the list.
                    DataTable validationErrorTable = new DataTable();
                    validationErrorTable.Columns.Add(new DataColumn(Constants_BackupListCtrl.COLUMN_VALIDATION_ERRORMESSAGE, typeof(string)));

					foreach (string errMessage in i_errMessageList)
					{
						if (errMessage != null)
						{
                            DataRow newRow = validationErrorTable.NewRow();
                            newRow[Constants_BackupListCtrl.COLUMN_VALIDATION_ERRORMESSAGE] = errMessage;
                            validationErrorTable.Rows.Add(newRow);
						}
					}

					// The data is bound to the control.
                    this.asp_lptValBackupSummary.DataSource = validationErrorTable;
                    this.asp_lptValBackupSummary.DataBind();

					// Make the error message display visible.
                    this.asp_pnlValBackup.Visible = true;
				}
				else
				{
					// Hide the error message display.
                    this.asp_pnlValBackup.Visible = false;
				}
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw;
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// The error list is set whether it is visible or not.
		/// </summary>
		public void VisibleErrorPanel(bool i_bool)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			try
			{
                this.asp_pnlValBackup.Visible = i_bool;
			}
			catch (Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
				throw;
			}
			finally
			{
			    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region Transition of the page

		/// <summary>
		/// Move to the error page.
		/// </summary>
		/// <param name="i_message"> Display of the message</param>
		private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
		{
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceInString());
			// If the page does not implement IPageChange, nothing happens; the exception has
			// already been logged and the request goes on.
			if (this.Page is IPageChange)
			{
				((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
			}
		    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Calls, SrvcTrace.TraceOutString());
		}

		#endregion
	}
}
