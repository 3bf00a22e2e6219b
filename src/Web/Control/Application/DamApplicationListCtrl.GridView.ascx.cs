/*
 * Builds and drives the GridView that lists applications inside this user control: data binding,
 * column visibility, per-row rendering, sort and servlet-URL commands, paging, and the select-all
 * and clear-all buttons. createGridView loads a DataView and sets up either paging or a plain item
 * count. It then binds the grid, which raises asp_grvApplicationList_RowDataBound for each row,
 * and afterwards sets column visibility, selection buttons and toolbars. A row whose item ID
 * equals the dummy-row marker stands for an empty list; it is hidden, and the count and paging
 * total are forced to zero. Sort state is kept in session under m_sessionkey plus the sort key,
 * updated by the RowCommand handler and read back when the header renders, and saveSelectItem
 * stores the current selection before a command or page change takes effect.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.RadioButtonEx;
using static Selnevel.ManagementConsole.WebPage.Resource.PredefinedErrorMessage;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application
{
    /// <summary>
    /// A user control to display a list of applications.
    /// </summary>
    public partial class DamApplicationListCtrl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Create the application list GridView
        /// </summary>
        private void createGridView()
        {
            // Loads the list data, binds it and sets up the controls around it. Every step depends
            // on the bound rows, so this method runs the whole rebuild in a fixed order: paging,
            // then bind, then columns, then buttons, then toolbars.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            try
            {
                //Set the reload flag of application list
                this.ViewState[DamUiLibrary.Constants.Constants_Common.VIEWSTATE_IS_RELOADLIST] = true;

                // Get the dataView that is to be the data source of GridView
                DataView view = getDataFromDB();

                // A null view skips binding and every later step, so the grid, columns and
                // toolbars keep whatever state they already had.
                if (view != null)
                {
                    // Paging values are set before DataBind on purpose. If the only row is the
                    // dummy row, RowDataBound runs during the bind and overwrites TotalItems with
                    // 0, so the empty-list value wins.
                    if (VisiblePaging == true)
                    {
                        // Set the number of displayed row
                        m_pagingNavis.TotalItems = view.Count;
                        // ItemsPerPage is converted with Convert.ToInt32, so a value that is not
                        // numeric throws here and reaches the catch below.
                        asp_grvApplicationList.PageSize = Convert.ToInt32(m_pagingNavis.ItemsPerPage);
                        asp_lblGridViewItemCount.Visible = false;
                    }
                    else
                    {
                        // If paging is not displayed, show the count number of Data
                        asp_lblGridViewItemCount.Text = string.Format(resourceManager.GetL10nString("APPLICATIONLIST_ASP_LBLITEMCOUNT"),
                            view.Count.ToString());
                        // Without paging, the whole view is shown on one page. The count label
                        // text set just above is also replaced with zero by RowDataBound when the
                        // single row is the dummy row.
                        asp_grvApplicationList.AllowPaging = false;
                        asp_lowerPagingNavigator.Visible = false;
                        asp_upperPagingNavigator.Visible = false;
                    }

                    // Bind data to GridView
                    asp_grvApplicationList.DataSource = view;
                    // DataBind raises asp_grvApplicationList_RowDataBound once for the header and
                    // once for every data row, and those calls adjust the row controls, the
                    // item-count label and the paging total.
                    asp_grvApplicationList.DataBind();

                    // Column visibility is applied after binding, and it resets every column each
                    // time, so a rebuild cannot inherit columns from an earlier configuration.
                    setVisibleColumn();

                    if (view.Count != 0)
                    {
                        // Only the first grid row is checked. A dummy marker there means the data
                        // source held no real applications, and then no display button is set up.
                        if (string.Compare(((Label)asp_grvApplicationList.Rows[0].FindControl(DamUiLibrary.Constants.Constants_ApplicationListCtrl.asp_lblItemID)).Text, DamUiLibrary.Constants.Constants_Common.string_DummyRow) != 0)
                        {
                            //Set display button
                            setDisplayButton();
                        }
                        else
                        {
                            // For the fragment-bundle list type, an empty list also clears the
                            // saved check list and selected application ID from session, so no
                            // selection outlives the rows it referred to.
                            if (SelectApplicationType.Equals(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.AppType.FragmentBundle))
                            {
                                DamUiLibrary.Utility.SessionAccesser.RemoveData(m_sessionkey + DamUiLibrary.Constants.Constants_Common.session_CheckList, this.Page);
                                DamUiLibrary.Utility.SessionAccesser.RemoveData(m_sessionkey + DamUiLibrary.Constants.Constants_Common.session_SelectAppID, this.Page);
                            }
                        }
                    }

                    // The main toolbar is reset for every list type once the rows exist. The part
                    // below applies only to the plain application list.
                    reSettingToolbar();

                    // Re-setting of NOLEA toolbar
                    if (AppListType.Equals(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.AppListType.AppList))
                    {
                        //Re-setting Toolbar
                        reSettingNoLEAToolbar();

                        // LEA existence picks which of the two toolbars is shown. Exactly one of
                        // them is visible afterwards: asp_toolBar when it is true,
                        // asp_toolBarNoLEA when it is false.
                        bool target = BackupLogic.LEAExistStatus();
                        //Change toolbar by LEA exist status
                        if (target)
                        {
                            asp_toolBar.Visible = true;
                            asp_toolBarNoLEA.Visible = false;
                        }
                        else
                        {
                            asp_toolBar.Visible = false;
                            asp_toolBarNoLEA.Visible = true;
                        }
                        // The null check means nothing is raised when no handler is attached.
                        // Otherwise the handler receives the same LEA status that chose the
                        // toolbar.
                        if (NotifyAppListGuidanceType != null)
                        {
                            NotifyAppListGuidanceType(target);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged as fatal and then rethrown unchanged, so the calling
                // code decides how to handle it.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                // The exit trace sits in finally, so it is written on success and when the rethrow
                // above happens.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Set the Visible property of GridView's colum
        /// </summary>
        private void setVisibleColumn()
        {
            // Column visibility depends on grid positions. Columns 0 and 1 hold the two kinds of
            // selection control, and each dt_AppColumn value, cast to int, is the index of its
            // column.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            //Initialized
            for (int index = 0; index < asp_grvApplicationList.Columns.Count; index++)
            {
                // Every column is hidden first, so only the selection column and the columns named
                // in VisibleColumnList end up shown.
                asp_grvApplicationList.Columns[index].Visible = false;
            }

            //Setting DisplayRadioButton
            if (DisplayButton.Equals(DamUiLibrary.Constants.Constants_ApplicationListCtrl.DisplayButtonType.RadioButton))
            {
                // Only one of the two selection columns is shown: column 0 for radio buttons,
                // column 1 for any other DisplayButton value.
                asp_grvApplicationList.Columns[0].Visible = true;
            }
            else
            {
                asp_grvApplicationList.Columns[1].Visible = true;
            }

            //Setting VisibleColumnList
            foreach (Constants_ApplicationListCtrl.dt_AppColumn visibleColumn in VisibleColumnList)
            {
                // Enum values not listed in this switch are ignored, so they stay hidden even when
                // they appear in VisibleColumnList.
                switch (visibleColumn)
                {
                    case Constants_ApplicationListCtrl.dt_AppColumn.ApplicationName:
                    case Constants_ApplicationListCtrl.dt_AppColumn.AppID:
                    case Constants_ApplicationListCtrl.dt_AppColumn.SettingDataFile:
                    case Constants_ApplicationListCtrl.dt_AppColumn.Redistribution:
                    case Constants_ApplicationListCtrl.dt_AppColumn.AddDateTime:
                    case Constants_ApplicationListCtrl.dt_AppColumn.DummyColum:
                    case Constants_ApplicationListCtrl.dt_AppColumn.Version:
                        // For example, if ApplicationName has the value 2, column 2 is shown.
                        // Reordering the enum or the markup columns without the other would show
                        // the wrong column.
                        asp_grvApplicationList.Columns[(int)visibleColumn].Visible = true;
                        break;
                    case Constants_ApplicationListCtrl.dt_AppColumn.UseGuidanceFlag:
                        // The guidance-flag column needs two conditions: the list type must be the
                        // application list and LEA must exist. Otherwise it stays hidden even when
                        // requested.
                        if (AppListType.Equals(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.AppListType.AppList) == true &&
                           BackupLogic.LEAExistStatus() == true)
                        {
                            asp_grvApplicationList.Columns[(int)visibleColumn].Visible = true;
                        }
                        break;
                }
            }

            // This trace is not in a finally block, so an exception above skips the exit trace.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Called when RowDataBound event raised on the GridView of applications list.
        /// Sets the HEADER of the GridView, and sets the value and enables or disables visibility of cells.
        /// </summary>
        /// <param name="sender">Instance of the class that raised the event that called this method.</param>
        /// <param name="e">Information of the event rased.</param>
        protected void asp_grvApplicationList_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            // Runs once per row during DataBind. The header row gets localized captions and the
            // sort marker; data rows get link targets, HTML encoding, enabled states and the
            // servlet-URL command.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            try
            {
                // Judge the processing by the row type.
                if (e.Row.RowType.Equals(DataControlRowType.Header))
                {
                    ((LinkButton)e.Row.FindControl(Constants_ApplicationListCtrl.asp_lnbApplicationNameHeader)).Text = resourceManager.GetL10nString("ApplicationList_asp_lnbApplicationNameHeader");
                    ((LinkButton)e.Row.FindControl(Constants_ApplicationListCtrl.asp_lnbApplicationIDHeader)).Text = resourceManager.GetL10nString("ApplicationList_asp_lnbApplicationIDHeader");
                    ((LinkButton)e.Row.FindControl(Constants_ApplicationListCtrl.asp_lnbAppTypeHeader)).Text = resourceManager.GetL10nString("ApplicationList_asp_lnbApplicationTypeHeader");
                    ((LinkButton)e.Row.FindControl(Constants_ApplicationListCtrl.asp_lnbRedistributionHeader)).Text = resourceManager.GetL10nString("ApplicationList_asp_lnbRedistributionHeader");
                    ((LinkButton)e.Row.FindControl(Constants_ApplicationListCtrl.asp_lnbSettingDataFileHeader)).Text = resourceManager.GetL10nString("ApplicationList_asp_lnbSettingDataFileHeader");
                    ((LinkButton)e.Row.FindControl(Constants_ApplicationListCtrl.asp_lnbAddDateTimeHeader)).Text = resourceManager.GetL10nString("ApplicationList_asp_lnbAddDateTimeHeader");


                    // The sort data is read from session under the same key that
                    // asp_grvApplicationList_RowCommand writes. If nothing is stored, or the
                    // object is another type, the header gets no sort style.
                    object objSortData = DamUiLibrary.Utility.SessionAccesser.GetData(m_sessionkey + DamUiLibrary.Constants.Constants_Common.SESSION_SORT_DATA, this.Page);
                    // Set current sort.
                    if (objSortData != null && objSortData is SortData)
                    {
                        SortData sortData = (SortData)objSortData;
                        int index = sortData.SortIndex;
                        // SortIndex is used as a cell index while all header cells still exist, so
                        // it counts the original column positions and not the merged ones.
                        e.Row.Cells[index].CssClass = sortData.SortCss;
                    }

                    // Header cell 3 is removed and cell 2 is widened to span two columns, so one
                    // header caption sits over data columns 2 and 3. This happens after the sort
                    // style, so a sort index of 3 styles a cell that is then removed.
                    e.Row.Cells.RemoveAt(3);
                    e.Row.Cells[2].ColumnSpan = 2;

                }
                else if (e.Row.RowType.Equals(DataControlRowType.DataRow))
                {
                    Label lblItemID = (Label)e.Row.FindControl(Constants_ApplicationListCtrl.asp_lblItemID);

                    // A row whose item ID equals the dummy marker stands for an empty list. It is
                    // hidden, and the count label and the paging total are set to zero, overriding
                    // the values set before the bind.
                    if (string.Compare(lblItemID.Text, DamUiLibrary.Constants.Constants_Common.string_DummyRow) == 0)
                    {
                        e.Row.Visible = false;
                        this.asp_lblGridViewItemCount.Text = string.Format(resourceManager.GetL10nString("APPLICATIONLIST_ASP_LBLITEMCOUNT"),
                            DamUiLibrary.Constants.Constants_Common.STRING_ZERO);
                        m_pagingNavis.TotalItems = 0;
                    }
                    else
                    {
                        LinkButton asp_lnbApplicationName = (LinkButton)e.Row.FindControl(Constants_ApplicationListCtrl.asp_lnbApplicationName);

                        // The URL starts with the application root path. The info page and the
                        // encrypted query parts are added only when the name is clickable.
                        StringBuilder url = new StringBuilder(this.Page.Request.ApplicationPath);

                        string AppID = ((Label)e.Row.FindControl(Constants_ApplicationListCtrl.asp_lblItemID)).Text;
                        //ApplicationName for Inner Application & Bundle
                        Label asp_lblApplicationName = ((Label)e.Row.FindControl(Constants_ApplicationListCtrl.asp_lblApplicationName));
                        string asp_lblAppTypeFlag = ((Label)e.Row.FindControl(Constants_ApplicationListCtrl.asp_lblAppTypeFlag)).Text;

                        //Inner Application & Bundle can't view ApplicationName the details page.
                        if (asp_lblAppTypeFlag.CompareTo(Constants_Common.AppType.Inner_Application.ToString()) == 0)
                        {
                            // An inner application shows its name as plain text instead of a link,
                            // because it has no details page.
                            asp_lnbApplicationName.Visible = false;
                            asp_lblApplicationName.Visible = true;
                        }


                        // The control-wide name setting is applied after the per-row rule.
                        // NonClickable forces text for every row, while Clickable does not make
                        // the link visible again for an inner application.
                        if (ApplicationNameControl.Equals(Constants_ApplicationListCtrl.AppLicationNameType.NonClickable))
                        {
                            //ApplicationName LabelControl
                            asp_lnbApplicationName.Visible = false;
                            asp_lblApplicationName.Visible = true;
                        }
                        else if (ApplicationNameControl.Equals(Constants_ApplicationListCtrl.AppLicationNameType.Clickable))
                        {
                            //ApplicationName LinkControl, NativeOption, Bundle: set AppID  & NativeOption: set packageID
                            string queryID = string.Empty;
                            String queryTypeID = Constants_Common.query_TypeID;

                            url.Append(Constants_ApplicationListCtrl.url_DamApplicationInfoPage);

                            // The query name for the ID depends on the row type: an Application
                            // row uses the application-ID key, an Option row uses the
                            // native-option package-ID key, and any other type keeps an empty key
                            // name.
                            if (asp_lblAppTypeFlag.CompareTo(Constants_Common.AppType.Application.ToString()) == 0)
                            {
                                queryID = Constants_Common.QUERY_APPLICATION_ID;
                            }
                            else if (asp_lblAppTypeFlag.CompareTo(Constants_Common.AppType.Option.ToString()) == 0)
                            {
                                queryID = Constants_Common.QUERY_NATIVEOPTION_PACKAGE_ID;
                            }

                            // Both the type flag and the ID are added to the URL in encrypted
                            // form, the type first and the ID second, through the two helper
                            // calls.
                            url.Append(DamUiLibrary.Utility.DamUIUtility.GetUrlString_Encrypt(this.Page, asp_lblAppTypeFlag, queryTypeID));
                            url.Append(DamUiLibrary.Utility.DamUIUtility.GetUrlString_Encrypt_Second(this.Page, AppID, queryID));

                            // The window name includes the AppID, so opening the same application
                            // again reuses its window, while different applications open separate
                            // windows.
                            string windowTitle = DamUiLibrary.Constants.Constants_Common.WINDOW_TARGET_APPLICATION + AppID;

                            // use windows.open to avoid link error / login details lost error when in edit mode during inner hyperlink switch.
                            asp_lnbApplicationName.Attributes[DamUiLibrary.Constants.Constants_Common.JS_ONCLICK] = string.Format(DamUiLibrary.Constants.Constants_Common.JS_WINDOWOPEN, url.ToString(), windowTitle);
                        }


                        if (DisplayButton.Equals(DamUiLibrary.Constants.Constants_ApplicationListCtrl.DisplayButtonType.RadioButton))
                        {
                            RadioButtonEx radioButtonEx = ((RadioButtonEx)e.Row.FindControl(DamUiLibrary.Constants.Constants_ApplicationListCtrl.asp_rdbButton));
                            // In radio-button mode, the row's RadioButtonEx is flagged with IsInit
                            // during binding.
                            radioButtonEx.IsInit = true;
                        }

                        // In the application list, an inner application's checkbox is disabled, so
                        // the row cannot be checked.
                        if (asp_lblAppTypeFlag.CompareTo(Constants_Common.AppType.Inner_Application.ToString()) == 0 && AppListType.Equals(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.AppListType.AppList))
                        {
                            CheckBox asp_chbButton = (CheckBox)e.Row.FindControl(DamUiLibrary.Constants.Constants_ApplicationListCtrl.asp_chbButton);
                            asp_chbButton.Enabled = false;

                        }

                        //Encode for HTML
                        if (asp_lnbApplicationName.Visible == true &&
                            asp_lblAppTypeFlag.CompareTo(Constants_Common.AppType.Option.ToString()) != 0)
                        {
                            string lnbApplicationName = asp_lnbApplicationName.Text;
                            if (!string.IsNullOrEmpty(lnbApplicationName))
                            {
                                asp_lnbApplicationName.Text = DamUiLibrary.Utility.DamUIUtility.HtmlEncode(lnbApplicationName);
                            }
                        }
                        // The label is encoded only when it is visible, so the name is encoded in
                        // whichever of the two controls the rules above chose to show.
                        if (asp_lblApplicationName.Visible == true)
                        {
                            string lblApplicationName = asp_lblApplicationName.Text;
                            if (!string.IsNullOrEmpty(lblApplicationName))
                            {
                                asp_lblApplicationName.Text = DamUiLibrary.Utility.DamUIUtility.HtmlEncode(lblApplicationName);
                            }
                        }

                        string lblApplicationVersion = ((Label)e.Row.FindControl(Constants_ApplicationListCtrl.asp_lblVersion)).Text;
                        // Empty or missing text is left as it is. Only non-empty version and ID
                        // text passes through HtmlEncode.
                        if (!string.IsNullOrEmpty(lblApplicationVersion))
                        {
                            ((Label)e.Row.FindControl(Constants_ApplicationListCtrl.asp_lblVersion)).Text
                                = DamUiLibrary.Utility.DamUIUtility.HtmlEncode(lblApplicationVersion);
                        }

                        string lblAppId = ((Label)e.Row.FindControl(Constants_ApplicationListCtrl.asp_lblApplicationID)).Text;
                        if (!string.IsNullOrEmpty(lblAppId))
                        {
                            ((Label)e.Row.FindControl(Constants_ApplicationListCtrl.asp_lblApplicationID)).Text
                                = DamUiLibrary.Utility.DamUIUtility.HtmlEncode(lblAppId);
                        }
                        // Set Servlet URL GridView
                        LinkButton lnkServletUrl = (LinkButton)e.Row.FindControl(Constants_ApplicationListCtrl.asp_lnbServletUrl);
                        String strEnableWebUrlFlg = ((Label)e.Row.FindControl(DamUiLibrary.Constants.Constants_ApplicationListCtrl.asp_lblEnableWebUrlFlg)).Text;
                        // When the row's web-URL flag equals WEBURL_DISABLE, the link is blanked
                        // and hidden. Any other flag value, including an empty one, enables it.
                        if (String.Compare(Constants_ApplicationListCtrl.WEBURL_DISABLE, strEnableWebUrlFlg) == 0)
                        {
                            lnkServletUrl.Text = string.Empty;
                            lnkServletUrl.Visible = false;
                        }
                        else
                        {
                            // The command name and the AppID argument are what
                            // asp_grvApplicationList_RowCommand checks to tell a servlet-URL click
                            // from a sort click.
                            lnkServletUrl.CommandName = Constants_ApplicationListCtrl.Command_SetServletUrl;
                            lnkServletUrl.CommandArgument = AppID;
                            lnkServletUrl.Text = resourceManager.GetL10nString("ApplicationList_asp_lnbSetServletURL");
                        }

                    }
                }
            }
            catch (ThreadAbortException)
            {
                // Do nothing. 
            }
            catch (SrvcDataBaseException srvcDataBaseException)
            {
                // The database exception is caught before the general one because it is traced
                // with SrvcErrorString instead of ErrorString; both branches then go to the system
                // error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.SrvcErrorString(srvcDataBaseException));
                RedirectErrorPage(SystemError.ErrorMessage, true, srvcDataBaseException);
            }
            catch (Exception error)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(error));
                RedirectErrorPage(SystemError.ErrorMessage, true, error);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Called when RowCommand event raised at Grid View of applications list.
        /// Sorts the application link button event.
        /// </summary>
        /// <param name="sender">Instance of the class that raised the event that called this method.</param>
        /// <param name="e">Information of the event rased.</param>
        protected void asp_grvApplicationList_RowCommand(Object sender, GridViewCommandEventArgs e)
        {
            // Handles both servlet-URL clicks and header sort clicks, told apart by CommandName.
            // In every case it then saves the current selection through saveSelectItem.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            try
            {
                // If the sort command, sorting
                if (!string.IsNullOrEmpty((string)e.CommandArgument))
                {
                    if (string.Compare(e.CommandName, Constants_ApplicationListCtrl.Command_SetServletUrl) == 0)
                    {
                        // Set Servlet URL
                        //Get selected Row only.
                        List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> selectApplicationList = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application>();

                        //Get ServletUrl content
                        long targetAppId = long.Parse(e.CommandArgument.ToString());

                        // Zero or negative IDs are ignored and the page stays where it is.
                        if (targetAppId > 0)
                        {
                            List<long> targetApp = new List<long>();
                            targetApp.Add(targetAppId);

                            // A one-element list is passed so the existing multi-select lookup is
                            // reused for a single row.
                            selectApplicationList = getSelectedAppList(targetApp);

                            // The hosting page is switched only when the lookup returns the
                            // application. The cast requires the page to implement IPageChange and
                            // throws otherwise.
                            if (selectApplicationList.Count > 0)
                            {
                                SelectedApplicationList = selectApplicationList;

                                ((IPageChange)this.Page).ChangePage(DamUiLibrary.Constants.Constants_Common.ChangePageID.SetServletUrl);
                            }
                        }

                    }
                    else
                    {
                        //Create Instance of sort processing class
                        SortFunction sortFunction = new SortFunction();

                        //Get the current sort data
                        object objSortData = DamUiLibrary.Utility.SessionAccesser.GetData(m_sessionkey + DamUiLibrary.Constants.Constants_Common.SESSION_SORT_DATA, this.Page);

                        // When the current value is created and value is not null.
                        if (objSortData != null && objSortData is SortData)
                        {
                            SortData sortData = (SortData)objSortData;

                            //Change the sort order
                            sortFunction.Change(Convert.ToInt32(e.CommandArgument.ToString()), e.CommandName, ref sortData);

                            //Save (session status) to SortData
                            DamUiLibrary.Utility.SessionAccesser.SetData(m_sessionkey + DamUiLibrary.Constants.Constants_Common.SESSION_SORT_DATA, sortData, this.Page);
                        }

                        //If sorting is executed, then carry out the setup in the first page.
                        asp_grvApplicationList.PageIndex = 0;

                        m_pagingNavis.CurrentPage = 1;
                    }
                }

                // Runs after both branches and for commands with an empty argument.
                saveSelectItem();
            }
            catch (SrvcDataBaseException srvcDataBaseException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.SrvcErrorString(srvcDataBaseException));
                RedirectErrorPage(SystemError.ErrorMessage, true, srvcDataBaseException);
            }
            catch (Exception error)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(error));
                RedirectErrorPage(SystemError.ErrorMessage, true, error);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Called when PagingChanged event raised at pagin navigator.
        /// This event creates the application list GridView again.
        /// </summary>
        /// <param name="sender">Instance of the class that raised the event that called this method.</param>
        /// <param name="e">Information of the event rased.</param>
        private void asp_pagingNavigator_PagingChanged(object sender, EventArgs e)
        {
            // Moves the grid to the page the navigator now shows. It does not rebind the grid
            // itself.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            try
            {
                // Class confirmation of Sender
                if (sender is PagingNavigator)
                {
                    // The selection is saved before PageIndex changes, so the checks on the page
                    // being left are kept.
                    saveSelectItem();

                    int currentPage = ((PagingNavigator)sender).CurrentPage;
                    // The navigator counts pages from 1, so page 3 becomes PageIndex 2. A page
                    // value of 0 leaves the grid index unchanged.
                    if (currentPage != 0)
                    {
                        // Set page index.
                        asp_grvApplicationList.PageIndex = currentPage - 1;
                    }
                }
            }
            catch (SrvcDataBaseException srvcDataBaseException)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.SrvcErrorString(srvcDataBaseException));
                RedirectErrorPage(SystemError.ErrorMessage, true, srvcDataBaseException);
            }
            catch (Exception error)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(error));
                RedirectErrorPage(SystemError.ErrorMessage, true, error);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Called when the AllSelect button is clicked.
        /// </summary>
        /// <param name="sender">Instance of the class that raised the event that called this method.</param>
        /// <param name="e">Information of the event rased.</param>
        private void selectAllButton_ClickEvent(object sender, System.EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            // selectAll(true) marks every item as selected; the clear-all handler below uses the
            // same method with false.
            selectAll(true);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Called when the ClearAll button is clicked.
        /// </summary>
        /// <param name="sender">Instance of the class that raised the event that called this method.</param>
        /// <param name="e">Information of the event rased.</param>
        private void clearAllButton_ClickEvent(object sender, System.EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceInString());

            // selectAll(false) clears the selection; the two buttons differ only in this argument.
            selectAll(false);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Verbose, SrvcTrace.TraceOutString());
        }
    }
}
