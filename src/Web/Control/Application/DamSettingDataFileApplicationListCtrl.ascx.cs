/*
 * Lists, inside a user control, the applications that match the application IDs of a setting data
 * file and have no setting data file linked yet (SettingDataFileUniqueID of 0), lets the user tick
 * them across grid pages, and then saves or updates the link. The host page passes in the file
 * data and a submit type through SetSettingDataAddData, which also resets sorting, paging, error
 * keys and the ticked list. On every request Page_Load rebuilds the paging navigators, toolbar
 * buttons and event wiring, and OnPreRender renders the file header, queries the matching
 * applications and binds the sorted grid. Data for one form lives in ViewState (file data, submit
 * type, application list, error keys, paging flag), while sort settings and ticked item IDs live
 * in session under keys that start with m_sessionkey. Sorting, paging and the public save call all
 * record the current page's ticks before they act, so choices on other pages are kept.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.ToolBar;
using Selnevel.ManagementConsole.WebPage.Resource;
using PagingNavigator = Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator.PagingNavigator;
using SettingDataSubmitType = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_ApplicationListPage.SettingDataSubmitType;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application
{
	using Application = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application;

	/// <summary>
	/// 壊」笊┣」мル鳴ァ€タ夂笄誢ユ儸ヤ偧ユ攤啤?
	/// </summary>
	public class DamSettingDataFileApplicationListCtrl : System.Web.UI.UserControl
	{
		/// <summary>Back to overview list repeater control.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected System.Web.UI.WebControls.Repeater asp_lptValSettingDataFileAppListSummary;

		/// <summary>Dialog panel control.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected System.Web.UI.WebControls.Panel asp_pnlValSettingDataFileAppList;

		/// <summary>Title label control.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected System.Web.UI.WebControls.Label asp_lblSettingDataFileTitle;

		/// <summary>Setting file name header label.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected System.Web.UI.WebControls.Label asp_lblSettingDataFileNameHeader;

		/// <summary>Setting file name label.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected System.Web.UI.WebControls.Label asp_lblSettingDataFileNameValue;

		/// <summary>Format version header label.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected System.Web.UI.WebControls.Label asp_lblFormatVersionHeader;

		/// <summary>Format version label.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected System.Web.UI.WebControls.Label asp_lblFormatVersion;

		/// <summary>Header label.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected System.Web.UI.WebControls.Label asp_lblAppVersionHeader;

		/// <summary>Label control.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected System.Web.UI.HtmlControls.HtmlTableCell td_appVersionList;

		/// <summary>Header label.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected System.Web.UI.WebControls.Label asp_lblAppIdHeader;

		/// <summary>Label control.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected System.Web.UI.HtmlControls.HtmlTableCell td_appIdList;

		/// <summary>Grid view title.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected System.Web.UI.WebControls.Label asp_lblGridViewTitle;
		
		/// <summary>Tool bar.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected Selnevel.ManagementConsole.Framework.UI.PluginUiControl.ToolBar.ToolBar asp_toolBar;
		
		/// <summary>Paging Navigator.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected PagingNavigator asp_upperPagingNavigator;
		
		/// <summary>Count label.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected System.Web.UI.WebControls.Label asp_lblGridViewItemCount;
		
		/// <summary>Grid view.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected System.Web.UI.WebControls.GridView asp_grvApplicationList;

		/// <summary>Image control.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected System.Web.UI.WebControls.Image asp_imgApplicationListTop;

		/// <summary>Paging Navigator.</summary>
		/// <remarks>
		/// Auto-generated field.
		/// To modify move field declaration from designer file to code-behind file.
		/// </remarks>
		protected PagingNavigator asp_lowerPagingNavigator;

		/// <summary>
		/// Groups the upper and lower navigators so that page size, total count, current page and
		/// the PagingChanged event are handled once for both. It is created anew in Page_Load on
		/// each request, so any member that uses it before Page_Load has run, such as
		/// SetSettingDataAddData through initPage, would find it null.
		/// </summary>
		private PagingNavigators m_pagingNavis;
		
		/// <summary>
		/// Every session key this control reads or writes (sort data, ticked item list) is this
		/// constant plus a suffix constant. The prefix is the same for every instance of the
		/// control, so the keys do not vary from one instance to another.
		/// </summary>
		private string			m_sessionkey = Constants_SettingDataFileApplicationListCtrl.PAGE_SESSION_KEY;
		/// <summary>
		/// Profile寞爼弦リ拊啤?
		/// </summary>
		protected new System.Web.Profile.DefaultProfile Profile
		{
			get
			{
				// Hides the inherited Profile member with `new` and casts the current context's
				// profile to DefaultProfile; the cast throws if the profile is of another type.
				return (System.Web.Profile.DefaultProfile)(this.Context.Profile);
			}
		}
		/// <summary>
		/// 也寞爼弦リ拊啤?
		/// </summary>
		protected new System.Web.HttpApplication ApplicationInstance
		{
			get
			{
				// Hides the inherited member of the same name and hands back the HttpApplication
				// of the current request context.
				return this.Context.ApplicationInstance;
			}
		}

		/// <summary>
		/// L10n李笈厚亦儿 (html pages)
		/// </summary>
		protected static IL10nResourceManager resourceManager
		{
			get
			{
				// Returns the single static adapter, so every instance and every request shares
				// the same resource manager for localized strings.
				return m_resourceManager;
			}
		}

        // Definition Variable
        private static ResourceManagerAdapter m_resourceManager
            = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        /// <summary>
        /// 嗆婦儅砒I術噹ЙF
        /// </summary>
        private SettingDataSubmitType SettingDataSubmitType
        {
            get
            {
                // Falls back to None when ViewState holds nothing or holds a value of another
                // type. Because the value sits in ViewState, the type set by SetSettingDataAddData
                // is still there on the later postback that calls SaveImportData or
                // DeleteSettingDataTmpFile.
                SettingDataSubmitType returnValue = SettingDataSubmitType.None;
                if (this.ViewState[Constants_SettingDataFileApplicationListCtrl.VIEWSTATE_SETTINGDATASUBMITTYPE] != null &&
                    this.ViewState[Constants_SettingDataFileApplicationListCtrl.VIEWSTATE_SETTINGDATASUBMITTYPE] is SettingDataSubmitType)
                {
                    returnValue = (SettingDataSubmitType)this.ViewState[Constants_SettingDataFileApplicationListCtrl.VIEWSTATE_SETTINGDATASUBMITTYPE];
                }
                return returnValue;
            }
            set
            {
                // The enum value goes straight into ViewState; assigning a new value replaces the
                // old one for the rest of this form's postbacks.
                this.ViewState[Constants_SettingDataFileApplicationListCtrl.VIEWSTATE_SETTINGDATASUBMITTYPE] = value;
            }
        }

        /// <summary>
        /// 嗆婦C過グパ微(渡周)
        /// </summary>
        private SettingDataFileAddData SettingDataFileAddData
        {
            get
            {
                // The `as` cast gives null both when the entry is missing and when it holds
                // another type. In that case a new empty object is returned but not stored, so any
                // change made to it is lost unless it is assigned back through the setter.
                SettingDataFileAddData returnValue = this.ViewState[Constants_SettingDataFileApplicationListCtrl.VIEWSTATE_SETTINGDATAIMPORTDATA] as SettingDataFileAddData;
                if (returnValue == null)
                {
                    returnValue = new SettingDataFileAddData();
                }
                return returnValue;
            }
            set
            {
                // Whatever is stored here is written into the page's ViewState, so the object
                // graph must be serializable for the page to render.
                this.ViewState[Constants_SettingDataFileApplicationListCtrl.VIEWSTATE_SETTINGDATAIMPORTDATA] = value;
            }
        }

        /// <summary>
        /// 嗆婦C過グパ微(オタ永⑽⅞悯)
        /// </summary>
        private List<Application> SettingDataFileApplicationList
        {
            get
            {
                // Filled by setSettingDataFileListDisplayData during each PreRender and by the
                // select-all button, then read by getDataView, the select-all handler and
                // SaveImportData. A missing entry yields a new empty list that is not stored.
                List<Application> returnValue = this.ViewState[Constants_SettingDataFileApplicationListCtrl.VIEWSTATE_SETTINGDATAFILEAPPLIST] as List<Application>;
                if (returnValue == null)
                {
                    returnValue = new List<Application>();
                }
                return returnValue;
            }
            set
            {
                // Assigning null, as initPage does, clears the stored list so that the next read
                // returns an empty one.
                this.ViewState[Constants_SettingDataFileApplicationListCtrl.VIEWSTATE_SETTINGDATAFILEAPPLIST] = value;
            }
        }

        /// <summary>
        /// 嗆婦バ貧╔砒Ding硉
        /// </summary>
        private List<long> ErrorAppKeyList
        {
            get
            {
                // RowDataBound shows the validation error flag on each row whose item ID text
                // equals one of these keys. A missing or mistyped entry gives a new empty list,
                // which is not stored.
                List<long> returnValue = new List<long>();
                if (this.ViewState[Constants_SettingDataFileApplicationListCtrl.VIEWSTATE_ERRORAPPKEYLIST] != null &&
                    this.ViewState[Constants_SettingDataFileApplicationListCtrl.VIEWSTATE_ERRORAPPKEYLIST] is List<long>)
                {
                    returnValue = (List<long>)this.ViewState[Constants_SettingDataFileApplicationListCtrl.VIEWSTATE_ERRORAPPKEYLIST];
                }
                return returnValue;
            }
            set
            {
                // SaveImportData resets this to an empty list before each save and initPage sets
                // it to null; both leave no row flagged.
                this.ViewState[Constants_SettingDataFileApplicationListCtrl.VIEWSTATE_ERRORAPPKEYLIST] = value;
            }
        }

        /// <summary>
        /// paging墊ボ氨ом⒈Е
        /// </summary>
        public bool VisiblePaging
        {
            get
            {
                // Defaults to false, so unless the host page sets it the grid shows every row at
                // once together with an item count label instead of the navigators.
                bool returnValue = false;
                if (this.ViewState[Constants_SettingDataFileApplicationListCtrl.VIEWSTATE_VISIBLEPAGING] != null &&
                    this.ViewState[Constants_SettingDataFileApplicationListCtrl.VIEWSTATE_VISIBLEPAGING] is bool)
                {
                    returnValue = (bool)this.ViewState[Constants_SettingDataFileApplicationListCtrl.VIEWSTATE_VISIBLEPAGING];
                }
                return returnValue;
            }
            set
            {
                this.ViewState[Constants_SettingDataFileApplicationListCtrl.VIEWSTATE_VISIBLEPAGING] = value;
            }
        }

        /// <summary>
        /// ユ夂永笺妯癃?
        /// </summary>
        public long UserID
        {
            get
            {
                // Reads the user ID from the request context through HttpContextKey, with 0 when
                // no value is present; SaveImportData passes it to SaveSettingDataFile on import.
                return HttpContextKey.GetLong(HttpContext.Current, "user id", 0L);
            }
        }

		#region 僅ユ書嗆
		/// <summary>
		/// 癶巨扢
		/// </summary>
		/// <param name="e">貣</param>
		protected override void OnInit(EventArgs e)
		{
			// Starts tracing for this control's type with the plugin's information XML file name;
			// no other initialization is done here.
			SrvcTrace.TraceStart(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
		}

		/// <summary>
		/// 扢
		/// </summary>
		/// <param name="sender">査</param>
		/// <param name="e">貣</param>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Each method in this control writes a trace-in line on entry and a trace-out line in
			// its finally block, so the trace shows the call path even when an exception leaves
			// the method.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
                // Instance fields do not survive between requests, so the navigator group is built
                // again each time and both navigators are added to it so that paging settings
                // reach the two of them alike.
                m_pagingNavis = new PagingNavigators();
                m_pagingNavis.Add(asp_upperPagingNavigator);
                m_pagingNavis.Add(asp_lowerPagingNavigator);
                asp_upperPagingNavigator.RenderToolbarDiv = false;
                asp_lowerPagingNavigator.RenderToolbarDiv = false;

				// Only the first load sets localized texts, the default sort and the page size. On
				// postbacks the label texts come back through the controls' view state and the
				// sort data stays in session, so running initSetting again would reset the user's
				// sort.
				if(!(IsPostBack))
				{
					initSetting();
				}
				// The toolbar buttons and the paging event handler are delegates, which are not
				// kept between requests, so they are attached on every request. This happens
				// during Load, before ASP.NET raises postback events, so clicks and page changes
				// find their handlers.
				settingToolbar();
				eventSetting();

                // Clearing the flag lets OnPreRender build the grid again in this request;
                // createGridView sets it back to true, so the grid is built only once per request.
                this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = null;
			}
			catch(Exception ex)
			{
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NG, SrvcTrace.ErrorString(ex));
                // Any failure during load goes to the common error handling, which only changes
                // the page when the host implements IPageChange.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// OnPreRender
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnPreRender(EventArgs e)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// The base call runs first so that PreRender handlers attached to this control
				// fire before the grid is bound.
				base.OnPreRender(e);

				// The file header goes first and the application list next, because createGridView
				// reads the list that setSettingDataFileListDisplayData has just stored in
				// ViewState.
				setSettingDataFileDisplayData();

                // 僅ユグ凹佬拚
                setSettingDataFileListDisplayData();

                // After Page_Load clears the flag the grid has not been built yet this request;
                // createGridView sets the flag as its first step.
                if (this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] == null)
                {
                    //GridView幻靡
                    createGridView();
                }
			}
			catch(Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NG, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}

		#endregion
		#region 氨砒扢
		/// <summary>
		/// 弄き氨砒
		/// </summary>
		private void eventSetting()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
                // One handler is attached to the group, so a page change from either the upper or
                // the lower navigator reaches asp_pagingNavigator_PagingChanged.
                m_pagingNavis.PagingChanged += new EventHandler(asp_pagingNavigator_PagingChanged);
            }
			catch(Exception ex)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NG, SrvcTrace.ErrorString(ex));
				throw;
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// 蔡癶巨扢
		/// </summary>
		private void initSetting()
		{
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());

			//粮箂Settingぱ濩笊?
            this.asp_lblSettingDataFileTitle.Text = resourceManager.GetL10nString("SettingDataFileInfo_asp_lblTitle");
            // The header texts come from the L10n resource file by key; each key must exist in
            // that resource file for the label to show text.
            this.asp_lblSettingDataFileNameHeader.Text = resourceManager.GetL10nString("SettingDataFileInfo_asp_lblSettingFileNameHeader");
            this.asp_lblFormatVersionHeader.Text = resourceManager.GetL10nString("SettingDataFileInfo_asp_lblSettingFileFormatVersionHeader");
            this.asp_lblAppVersionHeader.Text = resourceManager.GetL10nString("SettingDataFileInfo_asp_lblSettingFileAppVersionHeader");
            this.asp_lblGridViewTitle.Text = resourceManager.GetL10nString("SettingDataFileAppList_lblAppListTitle");
            this.asp_imgApplicationListTop.ToolTip = resourceManager.GetL10nString("asp_imgListTop_ToolTip");
            this.asp_lblAppIdHeader.Text = resourceManager.GetL10nString("SettingDataFileInfo_asp_lblSettingFileAppIdHeader");

            // Default sort: ascending state, upward arrow CSS class, the application name column,
            // and SortIndex 1. RowDataBound puts the CSS class on header cell 1. getDataView and
            // initPage create the same default, so the three places must be kept in step.
            SortData sort = new SortData(Constants_Common.SORT_STATE_ASC, Constants_Common.SORT_CSSCLASS_UP, Constants_ApplicationCreate.COLUMN_SETTINGDATAFILEAPPLIST_NAME, 1);
            SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sort, this.Page);

            // Page size comes from the request context with 5 as the fallback and is cast to the
            // navigator's enum; a cast from int to an enum does not check that the value is a
            // defined member.
            this.m_pagingNavis.ItemsPerPage = (PagingNavigator.ItemsCountOfPage)HttpContextKey.GetInt(HttpContext.Current, "paging page size", 5);

			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());

		}

		/// <summary>
		/// 幻靡僅ユハグ凹
		/// </summary>
		private void createGridView()
		{
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			try
			{
                // The flag is set before any work, so even if binding fails partway, OnPreRender
                // will not try to build the grid a second time in the same request.
                this.ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = true;

				//データビュー
                DataView dvAppList = this.getDataView();

				// データビュー譟
                if (dvAppList != null)
				{
                    // With paging on, the navigators get the total item count and the grid's
                    // PageSize follows their page size, so the page number they report selects the
                    // same rows in the grid. Example: 12 rows at 5 per page give 3 pages, and page
                    // 3 maps to PageIndex 2, which shows rows 11 and 12.
                    if (this.VisiblePaging)
                    {
                        this.m_pagingNavis.TotalItems = dvAppList.Count;
                        this.asp_grvApplicationList.PageSize = Convert.ToInt32(this.m_pagingNavis.ItemsPerPage);
                        this.asp_lblGridViewItemCount.Visible = false;
                    }
                    else
                    {
                        // Without paging the count label shows the row count through the localized
                        // format string, and the grid and both navigators are set not to page, so
                        // every row is rendered at once.
                        this.asp_lblGridViewItemCount.Text = string.Format(resourceManager.GetL10nString("APPLICATIONLIST_ASP_LBLITEMCOUNT"), dvAppList.Count.ToString());
                        this.asp_grvApplicationList.AllowPaging = false;
                        this.asp_lowerPagingNavigator.Visible = false;
                        this.asp_upperPagingNavigator.Visible = false;
                    }
                    // DataBind raises RowDataBound for the header and for every row, which sets
                    // header texts, sort CSS, links, error flags and HTML encoding.
                    this.asp_grvApplicationList.DataSource = dvAppList;
					this.asp_grvApplicationList.DataBind();
				}

                // Column index 5 is hidden after each bind, so it never renders for any row.
                setVisibleColumn();

                // Prunes the ticked list in session to the IDs that still exist and have no file
                // linked, before setCheckBox restores checkmarks, so stale IDs cannot come back as
                // ticked boxes.
                removeNoExistsApp();

				if (dvAppList.Count != 0)
				{
					// The first bound row's item ID label is compared with the dummy row marker.
					// RowDataBound hides such a row and shows a zero count, so a dummy first row
					// is treated as no data.
					if (String.Compare(((Label)this.asp_grvApplicationList.Rows[0].FindControl(Constants_SettingDataFileApplicationListCtrl.asp_lblItemID)).Text, Constants_Common.string_DummyRow) != 0)
					{
                        // Only when real rows exist are the ticked IDs from session put back on
                        // the visible checkboxes.
                        setDisplayButton();
					}
					else
					{
                        // With only the dummy row the stored ticked list is removed from session.
                        SessionAccesser.RemoveData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
					}
				}

			}
			catch(Exception ex)
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
				throw ;
			}
			finally
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
		}

        /// <summary>
        /// setVisibleColumn
        /// </summary>
        private void setVisibleColumn()
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());

			// The column index refers to the grid's declared column order, so adding or moving
			// columns in the markup changes which column this hides.
			this.asp_grvApplicationList.Columns[5].Visible = false;

            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
        }

		/// <summary>
		/// Grid View RowDataBound
		/// </summary>
		protected void asp_grvApplicationList_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());

			try
			{
				// Header row: sets the localized texts on the three sortable headers, adds the
				// sort CSS class, then merges cells.
				if (e.Row.RowType.Equals(DataControlRowType.Header))
				{
					// GridView嘐ぱ微
					((LinkButton)e.Row.FindControl(Constants_SettingDataFileApplicationListCtrl.asp_lnbApplicationNameHeader)).Text = resourceManager.GetL10nString("ApplicationList_asp_lnbApplicationNameHeader");
					((LinkButton)e.Row.FindControl(Constants_SettingDataFileApplicationListCtrl.asp_lnbApplicationIDHeader)).Text = resourceManager.GetL10nString("ApplicationList_asp_lnbApplicationIDHeader");
					((LinkButton)e.Row.FindControl(Constants_SettingDataFileApplicationListCtrl.asp_lnbAppTypeHeader)).Text = resourceManager.GetL10nString("ApplicationList_asp_lnbApplicationTypeHeader");

                    // 埔亦脾诀爼廃(弄き辨)
                    object data = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                    if (data != null && data is SortData)
                    {
                        SortData sortSession = (SortData)data;
                        // The index is applied before cells are removed below, so it refers to the
                        // header's original cell positions; if the sort index were 2 or 3 that
                        // cell would then be removed.
                        int i = sortSession.SortIndex;
                        e.Row.Cells[i].CssClass = sortSession.SortCss;
                    }

                    // Liを非ボ
					e.Row.Cells.RemoveAt(3);
                    e.Row.Cells.RemoveAt(2);
                    e.Row.Cells[1].ColumnSpan = 3;
                }
				else if (e.Row.RowType.Equals(DataControlRowType.DataRow))
				{
                    // 僅ユ書可
                    if (String.Compare(((Label)e.Row.FindControl(Constants_ApplicationListCtrl.asp_lblItemID)).Text, Constants_Common.string_DummyRow) == 0)
                    {
                        e.Row.Visible = false;
                        this.asp_lblGridViewItemCount.Text = String.Format(resourceManager.GetL10nString("APPLICATIONLIST_ASP_LBLITEMCOUNT"), Constants_Common.VALUE_ZERO.ToString());
                        this.m_pagingNavis.TotalItems = 0;
                    }
                    else
                    {
                        //儀判ク夂厩臦
                        LinkButton lnbApplicationName = (LinkButton)e.Row.FindControl(Constants_SettingDataFileApplicationListCtrl.asp_lnbApplicationName);

                        // Builds the link target: the application root path, the info page path,
                        // then the type query and the application ID query, each produced by the
                        // DamUIUtility encryption helpers.
                        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder(this.Page.Request.ApplicationPath);
                        strBuilder.Append(Constants_SettingDataFileApplicationListCtrl.url_DamApplicationInfoPage);
                        string id = ((Label)e.Row.FindControl(Constants_SettingDataFileApplicationListCtrl.asp_lblItemID)).Text;
                        string query = Constants_Common.QUERY_APPLICATION_ID;
                        string typeQuery = Constants_Common.query_TypeID;
                        strBuilder.Append(DeviceApplicationManagement.DamUiLibrary.Utility.DamUIUtility.GetUrlString_Encrypt(this.Page, Constants_Common.AppType.SettingDataFileApp.ToString(), typeQuery));
                        strBuilder.Append(DeviceApplicationManagement.DamUiLibrary.Utility.DamUIUtility.GetUrlString_Encrypt_Second(this.Page, id, query));
                        // 幻湿磐“?
                        string windowTarget = Constants_Common.WINDOW_TARGET_APPLICATION + id;
                        // The click script is the JS_WINDOWOPEN format filled with the built URL
                        // and the window name, and it is put on the application name link's
                        // onclick attribute.
                        lnbApplicationName.Attributes[Constants_Common.JS_ONCLICK] = String.Format(Constants_Common.JS_WINDOWOPEN, strBuilder.ToString(), windowTarget);

                        // ぱGridViewo湿遺嗒禽扣
                        List<long> error = ErrorAppKeyList;
                        List<string> error_key = new List<string>();

                        if (error != null && error.Count > 0)
                        {
                            foreach (long key in error)
                            {
                                if (!error_key.Contains(key.ToString()))
                                {
                                    error_key.Add(key.ToString());
                                }
                            }
                        }

                        Label LabelError = (Label)e.Row.FindControl(Constants_SettingDataFileApplicationListCtrl.asp_lblError);
                        if (error_key.Contains(id))
                        {
                            // The flag text is the localized string for the validation error key
                            // and is made visible; every other row hides the flag label.
                            LabelError.Text = resourceManager.GetL10nString("Validaltion_Error_Flag");
                            LabelError.Visible = true;
                        }
                        else
                        {
                            LabelError.Visible = false;
                        }

                        // 儀判ク夂厩臦ぱHTMLコ≥Ⅱ箺
                        string appName = lnbApplicationName.Text;
                        if (!string.IsNullOrEmpty(appName))
                        {
                            lnbApplicationName.Text = DamUIUtility.HtmlEncode(appName);
                        }
                        // 幻嗒禽摸丑墊HTMLコ≥Ⅱ箺
                        string version = ((Label)e.Row.FindControl(Constants_SettingDataFileApplicationListCtrl.asp_lblVersion)).Text;
                        if (!string.IsNullOrEmpty(version))
                        {
                            ((Label)e.Row.FindControl(Constants_SettingDataFileApplicationListCtrl.asp_lblVersion)).Text = DamUIUtility.HtmlEncode(version);
                        }

                        // 儀判ク夂厩氨ぱHTMLコ≥Ⅱ箺
                        string appId = ((Label)e.Row.FindControl(Constants_SettingDataFileApplicationListCtrl.asp_lblApplicationID)).Text;
                        if (!string.IsNullOrEmpty(appId))
                        {
                            ((Label)e.Row.FindControl(Constants_SettingDataFileApplicationListCtrl.asp_lblApplicationID)).Text = DamUIUtility.HtmlEncode(appId);
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (SrvcDataBaseException ex)
            {
                // Database errors and other errors are logged with different formatters, but both
                // go to the error page.
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
			catch(Exception ex)
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// Grid View RowCommand
		/// </summary>
		protected void asp_grvApplicationList_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());

			try
			{
				// 決鄂航嗤鄂啌hㄓ
				this.saveSelectItem();

				// Only commands that carry an argument change the sort. The argument is the column
				// index, read as an int, and the command name is passed along with it.
				if (!string.IsNullOrEmpty((string)e.CommandArgument))
				{
					object sessionValue = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);

					if (sessionValue != null && sessionValue is SortData)
					{
						SortFunction sortFun = new SortFunction();
						SortData sortData = (SortData)sessionValue;
						// SortFunction.Change updates the SortData in place through ref, and the
						// changed copy is then written back to session for getDataView and
						// RowDataBound to use.
						sortFun.Change(Convert.ToInt32(e.CommandArgument.ToString()), e.CommandName, ref sortData);
						SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, this.Page);
					}

					// A new sort order starts again from the first page, in both the grid
					// (0-based) and the navigators (1-based).
					asp_grvApplicationList.PageIndex = 0;
                    this.m_pagingNavis.CurrentPage = 1;
				}
			}
			catch (SrvcDataBaseException ex)
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			catch(Exception ex)
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
			}
			finally
			{
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
		}

        /// <summary>
        /// OnPagingChange event handler
        /// </summary>
        /// <param name="sender">査</param>
        /// <param name="e">貣</param>
        protected void asp_pagingNavigator_PagingChanged(object sender, EventArgs e)
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());

            try
            {
                // Only navigators are handled; any other sender is ignored.
                if (sender is PagingNavigator)
                {
                    // The current page's ticks are saved before the page index changes, because
                    // the grid rows still hold the old page's checkboxes at this point.
                    this.saveSelectItem();

                    // Navigator pages count from 1 and grid pages from 0, so page 3 becomes
                    // PageIndex 2. A current page of 0 leaves the grid's index unchanged.
                    if (((PagingNavigator)sender).CurrentPage != 0)
                    {
                        asp_grvApplicationList.PageIndex = ((PagingNavigator)sender).CurrentPage - 1;
                    }
                }
            }
            catch (SrvcDataBaseException ex)
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// selectAllButton_ClickEvent
        /// </summary>
        /// <param name="sender">査</param>
        /// <param name="e">貣</param>
        private void selectAllButton_ClickEvent(object sender, EventArgs e)
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());

            List<string> checkList = new List<string>();

            // The application list is queried again first, so select-all covers every matching
            // application on every page, not only the rows shown. The checkboxes follow when the
            // grid is rebuilt during PreRender and setCheckBox runs.
            setSettingDataFileListDisplayData();
            List<Application> appList = SettingDataFileApplicationList;
            foreach (Application app in appList)
            {
                if (app != null)
                {
                    // Each AppUniqueID is stored once as a string, the same form saveCheckList
                    // reads from the row's item ID label.
                    if (!checkList.Contains(app.AppUniqueID.ToString()))
                    {
                        checkList.Add(app.AppUniqueID.ToString());
                    }
                }
            }

            // The whole session list is replaced, so any earlier ticks not in the application list
            // are dropped.
            SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, checkList, this.Page);
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// clearAllButton_ClickEvent
        /// </summary>
        /// <param name="sender">査</param>
        /// <param name="e">貣</param>
        private void clearAllButton_ClickEvent(object sender, EventArgs e)
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            // With the list removed, setCheckBox finds nothing to tick when the grid is rebuilt
            // during PreRender.
            SessionAccesser.RemoveData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// setDisplayButton
        /// </summary>
        private void setDisplayButton()
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            // The only display step is putting the stored ticks back on the checkboxes.
            this.setCheckBox();
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// setCheckBox
        /// </summary>
        private void setCheckBox()
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());

            try
            {
                // An entry that is missing or of another type counts as an empty list.
                object sessionValue = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
                List<string> checkList = new List<string>();

                if (sessionValue != null && sessionValue is List<string>)
                {
                    checkList = (List<string>)sessionValue;
                }

                // With no stored IDs the loop is skipped and the rebound checkboxes keep their
                // state from binding.
                if (checkList.Count != 0)
                {
                    foreach (GridViewRow dataRow in this.asp_grvApplicationList.Rows)
                    {
                        if (dataRow != null)
                        {
                            string checkListString = ((Label)dataRow.FindControl(Constants_SettingDataFileApplicationListCtrl.asp_lblItemID)).Text;

                            // A box is ticked only when its row ID is in the list and the box is
                            // enabled; disabled boxes are never ticked from the list.
                            if (checkList.Contains(checkListString) && ((CheckBox)dataRow.FindControl(Constants_SettingDataFileApplicationListCtrl.asp_chbButton)).Enabled)
                            {
                                ((CheckBox)dataRow.FindControl(Constants_SettingDataFileApplicationListCtrl.asp_chbButton)).Checked = true;
                            }
                        }
                    }
                }
                // Setting the local to null does not touch the list stored in session.
                checkList = null;
            }
            catch(ThreadAbortException)
            {
            }
            catch(Exception ex)
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                throw ;
            }
            finally
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// saveSelectItem
        /// </summary>
        public void SaveSelectItem()
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            // Public entry point so the host page can record the current page's ticks, for example
            // before it reads or acts on the selection.
            this.saveSelectItem();
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// saveSelectItem
        /// </summary>
        private void saveSelectItem()
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            this.saveCheckList();
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// saveCheckList
        /// </summary>
        private void saveCheckList()
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());

            try
            {
                List<string> checkList = new List<string>();
                // The session list holds item IDs as strings; anything else stored under the key
                // is ignored and a new list is used.
                object sessionValue = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);

                if (sessionValue != null && sessionValue is List<string>)
                {
                    checkList = (List<string>)sessionValue;
                }
                string checkListString;

                // With a stored list, only the rows on the current page are merged: ticked IDs are
                // added and unticked ones removed, so IDs from other pages stay as they were.
                // Example: stored ["10","12"]; the page shows 12 unticked and 15 ticked; the
                // result is ["10","15"].
                if (checkList.Count != 0)
                {
                    foreach (GridViewRow dataRow in this.asp_grvApplicationList.Rows)
                    {
                        if (dataRow != null)
                        {
                            checkListString = ((Label)dataRow.FindControl(Constants_SettingDataFileApplicationListCtrl.asp_lblItemID)).Text;

                            if (((CheckBox)dataRow.FindControl(Constants_SettingDataFileApplicationListCtrl.asp_chbButton)).Checked)
                            {

                                if (!checkList.Contains(checkListString))
                                {
                                    checkList.Add(checkListString);
                                }
                            }
                            else
                            {
                                if (checkList.Contains(checkListString))
                                {
                                    checkList.Remove(checkListString);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With an empty stored list only additions are possible, so each ticked row's
                    // ID is added once.
                    foreach (GridViewRow dataRow in this.asp_grvApplicationList.Rows)
                    {
                        if (dataRow != null)
                        {
                            checkListString = ((Label)dataRow.FindControl(Constants_SettingDataFileApplicationListCtrl.asp_lblItemID)).Text;
                            if ((((CheckBox)dataRow.FindControl(Constants_SettingDataFileApplicationListCtrl.asp_chbButton)).Checked)
                                && !checkList.Contains(checkListString))
                            {
                                checkList.Add(checkListString);
                            }
                        }
                    }
                }

                // The merged list is written back every time, even when it is empty, which
                // replaces any value of another type that was under the key.
                SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, checkList, this.Page);

                checkList = null;            
            }
            catch (ThreadAbortException)
            {
            }
            catch(Exception ex)
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                throw ;
            }
            finally
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// settingToolbar
        /// </summary>
        private void settingToolbar() 
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());

            // Both toolbar buttons are added on every request so their click handlers are attached
            // when the postback event is raised.
            this.asp_toolBar.AddButton(new ToolBarButton(Constants_Common.TOOLBAR_SELECTALL, resourceManager.GetL10nString("ToolBar_SelectAll"), new EventHandler(this.selectAllButton_ClickEvent)));
            this.asp_toolBar.AddButton(new ToolBarButton(Constants_Common.TOOLBAR_CLEARALL, resourceManager.GetL10nString("ToolBar_ClearAll"), new EventHandler(this.clearAllButton_ClickEvent)));

            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// getDataView
        /// </summary>
        /// <returns>DataView</returns>
        private DataView getDataView()
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            DataView dv = null;
            try
            {
                SortData sortData = null;

                object sortDataObject = null;
                // The sort settings are read from the same session key that initSetting, initPage
                // and RowCommand write.
                sortDataObject = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);

                bool isSortData = false;

                if (sortDataObject != null && sortDataObject is SortData)
                {
                    sortData = (SortData)sortDataObject;
					isSortData = true;
                }

                // When session has no valid sort data, the same default as initSetting is used:
                // ascending by the name column.
                if (!isSortData)
                {
                    sortData = new SortData(Constants_Common.SORT_STATE_ASC, Constants_Common.SORT_CSSCLASS_UP, Constants_ApplicationCreate.COLUMN_SETTINGDATAFILEAPPLIST_NAME, 1);
                }


                // 狝ㄥ1.埔亦硉2.琵脾诀
				ApplicationGridView agv = new ApplicationGridView();
				// ApplicationGridView builds the sorted view from the application list held in
				// ViewState, using the stored column and direction; an empty list yields whatever
				// view that helper makes for no data.
				dv = agv.CreateSettingDataFileApplicationGridView(sortData.SortColumn, sortData.SortState, SettingDataFileApplicationList);
            }
            catch (SrvcDataBaseException ex)
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }

            return dv;
        }


        #endregion
        #region Public method
        /// <summary>
        /// 幻瞵C過グパ微
        /// </summary>
        /// <param name="i_settingDataFileAddData">C過グパ微</param>
        /// <param name="i_settingDataType">摸篇匼Type</param>
        public void SetSettingDataAddData(SettingDataFileAddData i_settingDataFileAddData, SettingDataSubmitType i_settingDataType)
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());

            try
            {
                // Both values go to ViewState, so the later postback that saves or deletes the
                // temporary file can read them.
                this.SettingDataFileAddData = i_settingDataFileAddData;
                this.SettingDataSubmitType = i_settingDataType;

                // 篇匼幡てncO竼誢昉硓翴?
                this.initPage();
            }
            catch (Exception ex)
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 翴擒寞爼弦
        /// </summary>
		private void initPage()
		{
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			// Hides any error messages left from an earlier save attempt.
			asp_pnlValSettingDataFileAppList.Visible = false;

			//バ
			ErrorAppKeyList = null;

			// C過グパ微W笆癶
			SettingDataFileApplicationList = null;
			// The sort goes back to ascending by name, matching initSetting, so a new file always
			// starts with the default order.
			SortData sortData = new SortData(Constants_Common.SORT_STATE_ASC, Constants_Common.SORT_CSSCLASS_UP, Constants_ApplicationCreate.COLUMN_SETTINGDATAFILEAPPLIST_NAME, 1);
            SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, sortData, this.Page);
            this.m_pagingNavis.ItemsPerPage = (PagingNavigator.ItemsCountOfPage)HttpContextKey.GetInt(HttpContext.Current, "paging page size", 5);
            // An empty list is stored rather than removed, so nothing stays ticked from a previous
            // file.
            SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, new List<string>(), this.Page);
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
		}

        /// <summary>
        /// 翴僅ユグ凹(い摸丑ち豹)
        /// </summary>
        private void setSettingDataFileDisplayData()
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());

            try
            {
                // Runs on every PreRender; the labels added to the table cells below are new
                // controls, which ASP.NET does not keep across postbacks, so they must be added on
                // each request.
                SettingDataFileAddData sda = this.SettingDataFileAddData;


                if (sda != null)
                {
                    SettingDataFile file = sda.SettingDataFileClass;

                    if (file != null)
                    {
                        // 篇匼ゅノ炊
                        string fileName = string.Empty;
                        string formatVersion = string.Empty;
                        if (file.FileName != null)
                        {
                            // File name and format version are HTML-encoded before being shown; a
                            // null value shows as an empty label.
                            fileName = DamUIUtility.HtmlEncode(file.FileName);
                        }
                        this.asp_lblSettingDataFileNameValue.Text = fileName;

                        if (file.FormatVersion != null)
                        {
                            formatVersion =DamUIUtility.HtmlEncode(file.FormatVersion);
                        }
                        this.asp_lblFormatVersion.Text = formatVersion;

                        // Files without application entries show no ID or version labels.
                        if (file.AppInfoList.Count > 0)
                        {
                            // app嗒禽摸丑
                            System.Web.UI.WebControls.Label lblline = new System.Web.UI.WebControls.Label();

                            // One styled label per entry that has a non-empty application ID; null
                            // entries and empty IDs are skipped.
                            foreach (SettingDataFileAppInfo appInfo in file.AppInfoList)
                            {
                                if (appInfo != null)
                                {
                                    if (!string.IsNullOrEmpty(appInfo.ApplicationID))
                                    {
                                        System.Web.UI.WebControls.Label label = new System.Web.UI.WebControls.Label();
                                        label.Text = DamUIUtility.HtmlEncode(appInfo.ApplicationID);
                                        label.CssClass = Constants_Common.css_One_item;

                                        this.td_appIdList.Controls.Add(label);
                                    }
                                }
                            }

                            // Versions come only from the first application entry; the Count check
                            // above keeps index 0 in range.
                            List<string> list = file.AppInfoList[0].AppVersionList;

                            if (list.Count > 0)
                            {
                                foreach (string appVersion in list)
                                {
                                    // Empty version strings are skipped; each other version gets
                                    // its own encoded, styled label, followed by the shared
                                    // lblline label.
                                    if (!appVersion.Equals(string.Empty))
                                    {
                                        System.Web.UI.WebControls.Label label = new System.Web.UI.WebControls.Label();
                                        label.Text = DamUIUtility.HtmlEncode(appVersion);
                                        label.CssClass = Constants_Common.css_One_item;

                                        this.td_appVersionList.Controls.Add(label);
                                        this.td_appVersionList.Controls.Add(lblline);
                                    }
                                }
                            }

                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }

            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 翴僅ユグ凹(僅ユコ摸丑ち豹)
        /// </summary>
        private void setSettingDataFileListDisplayData()
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());

            try
            {
                // Rebuilds the candidate application list from the database for each application
                // ID in the file, then stores it in ViewState for the grid and for the save
                // checks.
                SettingDataFileAddData sda = this.SettingDataFileAddData;

                if (sda != null)
                {
                    SettingDataFile file = sda.SettingDataFileClass;

                    if (file != null)
                    {
                        List<Application> appList = new List<Application>();
                        if (file.AppInfoList.Count > 0)
                        {
                            ApplicationLogic appLogic = new ApplicationLogic();
                            List<Application> appInfoList = new List<Application>();
                            // One Application object is reused for every entry; only its
                            // ApplicationID is set before each ChangeAppInfoByXml call, which
                            // takes it by ref.
                            Application app = new Application();

                            foreach (SettingDataFileAppInfo info in file.AppInfoList)
                            {
                                if (info != null)
                                {
                                    if (!string.IsNullOrEmpty(info.ApplicationID))
                                    {
                                        // For each non-empty application ID, the matching
                                        // applications are fetched and then passed by ref to
                                        // DisableApplicationIdByXml, which may change the list; an
                                        // empty list skips the entry.
                                        appInfoList = appLogic.GetAppList(info.ApplicationID);
                                        if (appInfoList.Count > 0)
                                        {
                                            appLogic.DisableApplicationIdByXml(ref appInfoList);
                                            if (appInfoList.Count > 0)
                                            {
                                                app.ApplicationID = info.ApplicationID;
                                                // Rows are added only when ChangeAppInfoByXml
                                                // returns false for this ID, and then only
                                                // applications whose SettingDataFileUniqueID is 0,
                                                // meaning none linked yet. Example: three matches
                                                // with file IDs 0, 5 and 0 add two applications.
                                                bool flg = appLogic.ChangeAppInfoByXml(ref app);
                                                if (!flg)
                                                {
                                                    foreach (Application a in appInfoList)
                                                    {
                                                        if (a != null && a.SettingDataFileUniqueID == 0)
                                                        {
                                                            // 廒け弸C過グパ微ビ豬彀足だ応杣昉h竼硓
                                                            appList.Add(a);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // The list is stored only when the file has application entries; with
                            // none the earlier list in ViewState stays.
                            this.SettingDataFileApplicationList = appList;
                        }                        
                    }
                }
            }
            catch (SrvcDataBaseException ex)
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                // Database errors go to the error page here instead of being rethrown, so
                // OnPreRender goes on to build the grid; other errors are rethrown to
                // OnPreRender's handler.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }

            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());

        }

        /// <summary>
        /// SettingDataFileApplicationList廓軍utおR粶此阿靡?
        /// </summary>
        private void removeNoExistsApp()
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());

            try
            {
                // A missing or mistyped session entry counts as an empty list.
                object sessionValue = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
                List<string> checkList = new List<string>();

                if (sessionValue != null && sessionValue is List<string>)
                {
                    checkList = (List<string>)sessionValue;
                }

                List<string> tempList = new List<string>();

                if (checkList != null && checkList.Count > 0)
                {
                    bool haveDel = false;
                    bool haveSetted = false;
                    // Only the returned IDs are kept; the deleted and already-linked flags are not
                    // used here.
                    tempList = this.getExistsAppIDList(checkList, out haveDel, out haveSetted);
                }

                // The pruned list replaces the stored one, and an empty list is stored when
                // nothing was ticked or nothing remains valid.
                SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, tempList, this.Page);

            }
            catch (SrvcDataBaseException ex)
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Checks ticked item IDs against the database and returns, as strings, those that still
        /// exist and have no setting data file linked. o_haveDelApp is set when any parsed ID was
        /// not found, and o_haveSettedApp when any found application already has a file. Example:
        /// ["3","7","x"] parses to [3,7]; if only 3 is found and its file ID is 0, the result is
        /// ["3"] with o_haveDelApp true and o_haveSettedApp false.
        /// </summary>
        private List<string> getExistsAppIDList(List<string> i_appKeys, out bool o_haveDelApp, out bool o_haveSettedApp)
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());

            List<string> tempList = new List<string>();
            o_haveDelApp = false;
            o_haveSettedApp = false;

            try
            {
                List<Int64> appKeys = new List<Int64>();
                int intAppKey = 0;

                foreach (string appKey in i_appKeys)
                {
                    intAppKey = 0;
                    // IDs that do not parse as a positive int are skipped, and that includes
                    // numbers beyond the int range. With no valid IDs the database is not queried
                    // and an empty list comes back.
                    if (int.TryParse(appKey, out intAppKey) && intAppKey > 0)
                    {
                        appKeys.Add(intAppKey);
                    }
                }

                if (appKeys.Count > 0)
                {
                    ApplicationLogic apploogic = new ApplicationLogic();
                    ApplicationFilter filter = new ApplicationFilter();
                    filter.AppUniqIDs = appKeys;

                    // One query fetches all requested applications by their unique IDs through the
                    // filter.
                    List<Application> appList = apploogic.GetAppList(filter);

                    if (appList != null && appList.Count > 0)
                    {
                        foreach (Application app in appList)
                        {
                            // Each found application's key is removed, so whatever is left in
                            // appKeys afterwards was not found in the database.
                            appKeys.Remove(app.AppUniqueID);
                            if (app.SettingDataFileUniqueID == 0)
                            {
                                tempList.Add(app.AppUniqueID.ToString());
                            }
                            else
                            {
                                // A found application that already has a file is left out of the
                                // result and sets the flag.
                                o_haveSettedApp = true;
                            }
                        }
                    }

                    if (appKeys.Count > 0)
                    {
                        o_haveDelApp = true;
                    }
                }
            }
            catch (SrvcDataBaseException ex)
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.SrvcErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }

            return tempList;
        }

        /// <summary>
        /// 幻濛у摸丑ンOC過グパ微
        /// </summary>
        public bool SaveImportData()
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            bool returnValue = false;

            try
            {
                // Setting
                this.saveSelectItem();

                // (Dataset┪)
                SettingDataSubmitType submitType = this.SettingDataSubmitType;
                SettingDataFileAddData settingDataFileAddData = this.SettingDataFileAddData;
                SettingDataFileAddData result = new SettingDataFileAddData();
                // Logic
                ErrorAppKeyList = new List<long>();
                ApplicationLogic logic = new ApplicationLogic();

                // 猭磅ボ猭琩匭舫?
                List<string> selectAppIDList = new List<string>();
                object sessionValue = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
                List<string> checkList = new List<string>();

                if (sessionValue != null && sessionValue is List<string>)
                {
                    checkList = (List<string>)sessionValue;
                }

                bool haveDelApp = false;
                bool haveSettedApp = false;
                // Validates the ticked IDs before anything is saved; the outcome picks one of the
                // results below.
                selectAppIDList = this.getExistsAppIDList(checkList, out haveDelApp, out haveSettedApp);

                // Decision: valid IDs with none deleted and none already linked lead to the save;
                // a deleted one gives AppNotExists and an already linked one gives
                // AppHavedSettingDataFile. With no valid IDs the result is AppNotExists when the
                // file matched no applications at all, otherwise SelectedAppNoData.
                if (selectAppIDList.Count > 0)
                {
                    if (!haveDelApp)
                    {
                        if(!haveSettedApp)
                        {
                        // convert "string"list to "long"list
                        List<long> appKeys = new List<long>();
                        // The keys passed on are parsed from the whole session list, not from the
                        // validated list; a non-empty entry that is not numeric makes long.Parse
                        // throw, and the exception is logged and rethrown.
                        foreach (string appKey in checkList)
                        {
                            if (!string.IsNullOrEmpty(appKey))
                            {
                                appKeys.Add(long.Parse(appKey));
                            }
                        }

                        if (settingDataFileAddData != null)
                        {
                            // Import saves the file from its temporary path and links the selected
                            // applications, recording the user ID.
                            if (submitType.Equals(SettingDataSubmitType.ImportSettingDataFile))
                            {
                                SettingDataFile settingDataFile = settingDataFileAddData.SettingDataFileClass;
                                string tempFilePath = settingDataFileAddData.TempFilePath;
                                result = logic.SaveSettingDataFile(settingDataFile, tempFilePath, appKeys, this.Page, this.UserID);
                            }
                            else if (submitType.Equals(DamUiLibrary.Constants.Constants_ApplicationListPage.SettingDataSubmitType.Edit))
                            {
                                // Edit relinks the selected applications to the existing file, and
                                // only when its ID is positive. Otherwise, and for any other
                                // submit type, the result stays the newly created object.
                                long fileDataKey = settingDataFileAddData.SettingDataFileClass.SettingDataFileID;
                                if (fileDataKey > 0)
                                {
                                    result = logic.UpdateAppSettingDataFile(appKeys, fileDataKey);
                                }
                            }
                        }
                    }
                        else
                        {
                            result.OperationResult = SettingDataFileAddResult.AppHavedSettingDataFile;
                        }
                    }
                    else
                    {
                        result.OperationResult = SettingDataFileAddResult.AppNotExists;
                    }
                    
                    

                }
                else if (this.SettingDataFileApplicationList.Count == 0)
                {
                    result.OperationResult = SettingDataFileAddResult.AppNotExists;
                }
                else 
                {
                    result.OperationResult = SettingDataFileAddResult.SelectedAppNoData;
                }

                // s
                List<string> errMessageList = new List<string>();

                // A Success result adds no message; any other result is turned into a localized
                // message by getResultInfo.
                if (!result.OperationResult.Equals(SettingDataFileAddResult.Success))
                {
                    string errMessage = this.getResultInfo(result.OperationResult);
                    errMessageList.Add(errMessage);
                }

                if (errMessageList.Count > 0)
                {
                    // True means an error message was shown, so the host page can stay on the form
                    // instead of going on.
                    returnValue = true;
                }

                // dispErrorMessage
                this.dispErrorMessage(errMessageList);
                
            }
            catch (SrvcDataBaseException ex)
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }

            return returnValue;
        }

        /// <summary>
        /// 虨ボ豬癳氨猭琩创娆猭摸丑腹
        /// </summary>
        /// <param name="i_result">パ</param>
        /// <returns>虨猭摸丑</returns>
        private string getResultInfo(SettingDataFileAddResult i_result)
        {
            string result = string.Empty;

            // Maps each failure result to its localized message key. Success is filtered out by
            // the caller; any other unlisted value throws a plain Exception, which SaveImportData
            // logs and rethrows.
            switch (i_result)
            {
                case SettingDataFileAddResult.AppHavedSettingDataFile:
                    result = resourceManager.GetL10nString("SettingDataFileAppList_ErrorMsg_SettingDataFileRegisted");
                    break;
                case SettingDataFileAddResult.SettingDataFileNotExists:
                    result = resourceManager.GetL10nString("SettingDataFileAppList_ErrorMsg_SettingDataFileNotExists");
                    break;
                case SettingDataFileAddResult.AppNotExists:
                    result = resourceManager.GetL10nString("SettingDataFileAppList_ErrorMsg_SelectedAppNotExists");
                    break;
                case SettingDataFileAddResult.SelectedAppNoData:
                    result = resourceManager.GetL10nString("SettingDataFileAppList_SelectedApp_NoData");
                    break;
                default:
                    throw new Exception("System Error!");
            }

            return result;
        }

        /// <summary>
        /// 繷
        /// </summary>
        /// <param name="i_errMessageList">cЖC</param>
		private void dispErrorMessage(List<string> i_errMessageList)
		{
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());

            try
            {
                // A null or empty list hides the panel. Otherwise the messages are bound through a
                // one-column DataTable to the repeater and the panel is shown.
                if (i_errMessageList != null && i_errMessageList.Count > 0)
                {
                    // create a DataTable  
                    System.Data.DataTable errMessageColl = new System.Data.DataTable();
                    errMessageColl.Columns.Add(new System.Data.DataColumn(Constants_Common.CONTROL_ERROR_MESSAGE_COLOMN, typeof(string)));

                    foreach (string item in i_errMessageList)
                    {
                        // Empty messages are skipped, so a list holding only empty strings still
                        // shows the panel but binds no rows.
                        if (!string.IsNullOrEmpty(item))
                        {
                            //create a DataRow  
                            System.Data.DataRow dr;
                            dr = errMessageColl.NewRow();
                            dr[Constants_Common.CONTROL_ERROR_MESSAGE_COLOMN] = item;

                            // add DataRow to DataTable  
                            errMessageColl.Rows.Add(dr);
                        }
                    }

                    // bundle DataTable to DataList  
                    this.asp_lptValSettingDataFileAppListSummary.DataSource = errMessageColl;
                    this.asp_lptValSettingDataFileAppListSummary.DataBind();
                    //蛹繷
                    this.asp_pnlValSettingDataFileAppList.Visible = true;
                }
                else
                {
                    this.asp_pnlValSettingDataFileAppList.Visible = false;
                }
            }
            catch (Exception ex)
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
		}

        /// <summary>
        /// 摸篇匼幡
        /// </summary>
        public void DeleteSettingDataTmpFile()
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            try
            {
                // Logic
                ApplicationLogic logic = new ApplicationLogic();

                // The temporary file exists only for an import; edits and missing paths do nothing
                // here.
                if (this.SettingDataSubmitType.Equals(SettingDataSubmitType.ImportSettingDataFile) && !string.IsNullOrEmpty(this.SettingDataFileAddData.TempFilePath))
                {
                    logic.DeleteSettingDataTmpFile(this.SettingDataFileAddData.TempFilePath);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failed delete does not stop the host
                // page's flow.
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.NG, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(ex));
            }
            finally
            {
                Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
            }
        }
        #endregion

        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
            // Only a host page that implements IPageChange is switched to the error page.
            // Otherwise only the trace is written, and callers go on after this method returns.
            if (this.Page is IPageChange)
            {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }
            Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.API, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
        }
	}
}
