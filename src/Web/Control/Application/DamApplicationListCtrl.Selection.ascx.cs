/*
 * Keeps the application grid's selection in session state, under keys prefixed by m_sessionkey, so
 * that it survives postbacks and paging. Each selection is one composite string that
 * DamUIUtility.ConcatTypeAndIdAndArchive builds from a type flag, an ID and an archive name. The
 * same string is built from grid labels, database rows or Application objects, so any two of them
 * can be compared directly. The public methods save the current grid selection first and then
 * either rebuild the grid or turn the saved keys into application, native and package lists
 * through ApplicationLogic; if they fail, they log and redirect to the error page. Whether the
 * checkbox or the radio-button path runs is decided by DisplayButton in both the save and the
 * restore dispatchers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.RadioButtonEx;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.WebPage.Resource;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application
{
    using Application = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application;

    ///<summary>
    /// User control that represents the application list and keeps the selected items.
    ///</summary>
    public partial class DamApplicationListCtrl : UserControl
    {
        /// <summary>
        /// Select Application Type
        /// </summary>
        private void setRadioButton()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

            // The entry trace comes before the try, and the exit trace sits in finally, so both
            // are written even when the exception is rethrown.
            try
            {
                // A null value means no radio selection has been stored yet, which leads to the
                // first-load default in the else branch.
                object temSession = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_SelectAppID, this.Page);
                if (temSession != null)
                {
                    // A stored value that is not a string is ignored: nothing is restored and no
                    // default button is checked either.
                    if (temSession is string)
                    {
                        string appid = (string)temSession;

                        // Only in AllApplication mode is the stored key checked against the rows
                        // from getDataFromDB. The key is rebuilt from the same three columns that
                        // the grid labels hold, so a match means the saved item is still listed.
                        if (SelectApplicationType.Equals(AppType.AllApplication))
                        {
                            bool itemExists = false;
                            DataView dv = getDataFromDB();
                            if (dv != null)
                            {
                                foreach (DataRow dr in dv.Table.Rows)
                                {
                                    if (dr != null)
                                    {
                                        string itemID = dr[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_ID].ToString();
                                        string appTypeFlag = dr[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_APPLICATIONTYPEFLAG].ToString();
                                        string archiveName = dr[Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_ARCHIVENAME].ToString();
                                        string appInfo = DamUIUtility.ConcatTypeAndIdAndArchive(appTypeFlag, itemID, archiveName);
                                        // The comparison is case-sensitive, and INT_ZERO means the
                                        // strings are equal. The first match stops the scan.
                                        if (string.Compare(appInfo, appid, false) == Constants_Common.INT_ZERO)
                                        {
                                            itemExists = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            //Item does not exisit within listing
                            if (!itemExists)
                            {
                                //Clear pervious selection
                                appid = null;

                                //clean up session
                                SessionAccesser.RemoveData(m_sessionkey + Constants_Common.session_SelectAppID, this.Page);
                            }
                        }

                        // appid is null here only when the AllApplication check above cleared it.
                        // In that case no row is checked.
                        if (appid != null)
                        {
                            // Only the rows the grid currently holds are searched. If the saved
                            // key belongs to none of them, the session value is kept but no radio
                            // button is checked.
                            foreach (GridViewRow row in asp_grvApplicationList.Rows)
                            {
                                if (row != null)
                                {
                                    string itemID = ((Label)row.FindControl(Constants_ApplicationListCtrl.asp_lblItemID)).Text;
                                    string appTypeFlag = ((Label)row.FindControl(Constants_ApplicationListCtrl.asp_lblAppTypeFlag)).Text;
                                    string archiveName = ((Label)row.FindControl(Constants_ApplicationListCtrl.asp_lblArchiveName)).Text;
                                    string appInfo = DamUIUtility.ConcatTypeAndIdAndArchive(appTypeFlag, itemID, archiveName);
                                    // The key from the grid labels is built in the same order as
                                    // in saveSelectRadio, so a key saved from a row matches that
                                    // same row here.
                                    if (string.Compare(appid, appInfo, false) == 0)
                                    {
                                        ((RadioButtonEx)row.FindControl(Constants_ApplicationListCtrl.asp_rdbButton)).Checked = true;
                                        // Stopping at the first match keeps at most one radio
                                        // button checked.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The default applies only on the first request, and only when IsNewTask is
                    // set. On postbacks with nothing in session, no button gets checked.
                    if (!this.Page.IsPostBack)
                    {
                        object isNewTask = this.IsNewTask;
                        if (isNewTask != null)
                        {
                            // there's no selected leaflet
                            firstCheckButton();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The error is logged and rethrown, so the public caller decides how to report it.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Save Select Radio
        /// </summary>
        private void saveSelectRadio()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());
            try
            {
                // The first checked row wins. If no row is checked, the session entry is left as
                // it was, so an earlier selection survives pages on which the user checked
                // nothing.
                foreach (GridViewRow row in asp_grvApplicationList.Rows)
                {
                    if (row != null)
                    {
                        // Every data row must contain the radio control. If FindControl returns
                        // null, reading Checked throws, and the exception is logged and rethrown
                        // below.
                        RadioButtonEx rb = (RadioButtonEx)row.FindControl(Constants_ApplicationListCtrl.asp_rdbButton);
                        if (rb.Checked)
                        {
                            string itemID = ((Label)row.FindControl(Constants_ApplicationListCtrl.asp_lblItemID)).Text;
                            string appTypeFlag = ((Label)row.FindControl(Constants_ApplicationListCtrl.asp_lblAppTypeFlag)).Text;
                            string archiveName = ((Label)row.FindControl(Constants_ApplicationListCtrl.asp_lblArchiveName)).Text;
                            string v_appInfo = DamUIUtility.ConcatTypeAndIdAndArchive(appTypeFlag, itemID, archiveName);
                            // The composite key is stored in the same format that setRadioButton
                            // and OnNextButton parse.
                            SessionAccesser.SetData(m_sessionkey + Constants_Common.session_SelectAppID, v_appInfo, this.Page);
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Select Display Button 
        /// </summary>
        private void setDisplayButton()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

            // Only the CheckBox value selects checkbox handling; any other DisplayButton value
            // goes the radio-button way.
            if (this.DisplayButton.Equals(Constants_ApplicationListCtrl.DisplayButtonType.CheckBox))
            {
                setCheckBox();
            }
            else
            {
                setRadioButton();
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());

        }
        /// <summary>
        /// Save Select Item.
        /// </summary>
        private void saveSelectItem()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

            // This uses the same test as setDisplayButton, so a mode is saved and restored by
            // matching helpers. OnNextButton later reads session_CheckList in checkbox mode and
            // session_SelectAppID otherwise.
            if (this.DisplayButton.Equals(Constants_ApplicationListCtrl.DisplayButtonType.CheckBox))
            {
                saveCheckList();
            }
            else
            {
                saveSelectRadio();
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// SaveSelectItem
        /// </summary>
        public void SaveSelectItem()
        {

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

            try
            {
                // In this public wrapper, errors do not reach the caller. Database exceptions are
                // logged with SrvcErrorString and all others with ErrorString, and both go to the
                // system error page.
                saveSelectItem();
            }
            catch (SrvcDataBaseException e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.SrvcErrorString(e));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, e);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(e));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Reload
        /// </summary>
        public void Reload()
        {

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

            try
            {
                // Saving comes first, so the choices on the current rows are written to session
                // before createGridView rebuilds the grid.
                saveSelectItem();
                reload();
            }
            catch (SrvcDataBaseException e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.SrvcErrorString(e));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, e);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(e));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }

        private void reload()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());
            // Both the grid's zero-based PageIndex and the navigator's one-based CurrentPage are
            // reset together, so they stay in step. A reload always returns to the first page.
            asp_grvApplicationList.PageIndex = 0;
            m_pagingNavis.CurrentPage = 1;
            createGridView();
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Set GridView Title.
        /// </summary>
        public void SetGridViewTitle()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

            try
            {
                // Only AllApplication sets a localized title. ApplicationPackage, RomUpdatePackage
                // and any other value leave the label as it was.
                switch (this.SelectApplicationType)
                {
                    case AppType.AllApplication:
                        asp_lblGridViewTitle.Text = resourceManager.GetL10nString("ApplicationList_GridView_Title_All");
                        break;
                    case AppType.ApplicationPackage:
                        break;
                    case AppType.RomUpdatePackage:
                        break;
                }
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Set GridView Title.
        /// </summary>
        /// <param name="i_title">title</param>
        public void SetGridViewTitle(string i_title)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

            try
            {
                // A null or empty title is ignored, and the current label text stays.
                if (!string.IsNullOrEmpty(i_title))
                {
                    asp_lblGridViewTitle.Text = i_title;
                }
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Process on Next Button Clicked.
        /// </summary>
        /// <param name="o_appliList">application list</param>
        /// <param name="o_nativeList">native list</param>
        /// <param name="o_packageList">package list</param>
        public void OnNextButton(out List<Application> o_appliList,
            out List<NativeApplication> o_nativeList,
            out List<TargetPackageInfo> o_packageList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

            // The out lists are assigned before the try, so the caller always receives empty lists
            // rather than unassigned ones. Each list is replaced only when its ID list below is
            // non-empty.
            o_appliList = new List<Application>();
            o_nativeList = new List<NativeApplication>();
            o_packageList = new List<TargetPackageInfo>();

            try
            {
                // The grid's current checks are saved first, so the session read below includes
                // what the user just selected.
                saveSelectItem();

                List<string> itemIDList = new List<string>();
                if (this.DisplayButton.Equals(Constants_ApplicationListCtrl.DisplayButtonType.CheckBox))
                {
                    object checkList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
                    // Checkbox mode reads a list of composite keys. A missing value, or one of
                    // another type, leaves the list empty.
                    if (checkList != null && checkList is List<string>)
                    {
                        itemIDList = (List<string>)checkList;
                    }
                }
                else
                {
                    object selectExistInGrid = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_SelectAppID, this.Page);
                    if (selectExistInGrid != null && selectExistInGrid is string)
                    {
                        // Radio mode yields at most one key.
                        itemIDList.Add(selectExistInGrid.ToString());
                    }
                }

                List<long> appList = new List<long>();
                List<long> nativeList = new List<long>();
                List<string> packageList = new List<string>();
                // These three variables are declared once and passed by ref, so each parse writes
                // that item's parts into them.
                string appType = string.Empty;
                string ID = string.Empty;
                string archiveName = string.Empty;
                foreach (string item in itemIDList)
                {
                    // Null or empty keys are skipped before parsing.
                    if (item != null && item.Length > 0)
                    {
                        DamUIUtility.GetTypeAndIdAndArchive(item, ref appType, ref ID, ref archiveName);
                        // The type part is matched case-sensitively against the enum names. For
                        // example, a key built from Application, "42" and an archive adds 42 to
                        // appList. A SystemApplication key goes to nativeList, and a Package key
                        // keeps its ID as a string. Keys of any other type are dropped.
                        if (string.Compare(appType, DamUiLibrary.Constants.Constants_Common.AppType.Application.ToString(), false) == Constants_Common.INT_ZERO)
                        {
                            // Int64.Parse throws on an ID that is not numeric. The catch below
                            // then logs the error and redirects.
                            appList.Add(Int64.Parse(ID));
                        }
                        else if (string.Compare(appType, DamUiLibrary.Constants.Constants_Common.AppType.SystemApplication.ToString(), false) == Constants_Common.INT_ZERO)
                        {
                            nativeList.Add(Int64.Parse(ID));
                        }
                        else if (string.Compare(appType, DamUiLibrary.Constants.Constants_Common.AppType.Package.ToString(), false) == Constants_Common.INT_ZERO)
                        {
                            packageList.Add(ID);
                        }
                    }
                }

                // One ApplicationLogic instance serves all three lookups, and each lookup runs
                // only when its ID list has entries.
                ApplicationLogic appliLogic = new ApplicationLogic();

                if (appList.Count > 0)
                {
                    ApplicationFilter filter = new ApplicationFilter();
                    filter.AppUniqIDs = appList;
                    // Besides the IDs, the filter asks for EULA data and the factory-reset flag of
                    // each application.
                    filter.IsGetEula = true;
                    filter.IsGetFactoryResetFlag = true;
                    o_appliList = appliLogic.GetAppList(filter);
                    //To disable Application ID for checking duplicate
                    appliLogic.DisableApplicationIdByXml(ref o_appliList);
                }
                if (nativeList.Count > 0)
                {
                    // Native applications are fetched by their numeric IDs parsed above.
                    o_nativeList = appliLogic.GetNativeList(nativeList);
                }
                if (packageList.Count > 0)
                {
                    // Packages are fetched by their string IDs.
                    o_packageList = appliLogic.GetNativePackageList(packageList);
                }
            }
            catch (SrvcDataBaseException e)
            {
                // If an exception is caught, each out list keeps whatever was assigned to it
                // before the failure.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.SrvcErrorString(e));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, e);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(e));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Process on Next Button Clicked.
        /// </summary>
        /// <returns>Application list</returns>
        public List<Application> OnNextButton()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

            List<Application> o_appliList = new List<Application>();

            try
            {
                // This overload saves the grid state the same way, but it resolves only
                // application entries, using the keys from getSelectedAppKeyList.
                saveSelectItem();
                List<long> l_AppListKey = getSelectedAppKeyList();

                // Without keys, no query runs, and the empty list created above is returned.
                if (l_AppListKey.Count > 0)
                {
                    o_appliList = getSelectedAppList(l_AppListKey);
                }
            }
            catch (SrvcDataBaseException e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.SrvcErrorString(e));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, e);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(e));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
            // If an exception was caught and RedirectErrorPage returns, the list as it stood at
            // the failure is returned.
            return o_appliList;
        }

        /// <summary>
        /// Set Selected Application.
        /// </summary>
        /// <param name="i_appliList">application list</param>
        /// <param name="i_buttonType">button Type</param>
        public void SetSelectApplication(List<Application> i_appliList, Constants_ApplicationListCtrl.DisplayButtonType i_buttonType)
        {
            // This is the reverse of OnNextButton. Applications passed in are turned into
            // composite keys and placed in session, so the next setDisplayButton call can check
            // their rows.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceInString());

            try
            {
                List<string> itemIDList = new List<string>();
                // A null list is treated as an empty list.
                if (i_appliList != null)
                {
                    foreach (Application app in i_appliList)
                    {
                        if (app != null)
                        {
                            // Every key is typed Application and uses the app's Key and
                            // ArchiveName, the same format the grid labels produce for that row.
                            itemIDList.Add(DamUIUtility.ConcatTypeAndIdAndArchive(DamUiLibrary.Constants.Constants_Common.AppType.Application.ToString(), app.Key.ToString(), app.ArchiveName));
                        }
                    }
                }

                // Checkbox mode stores the whole list, even an empty one, which replaces any
                // earlier checklist.
                if (i_buttonType.Equals(Constants_ApplicationListCtrl.DisplayButtonType.CheckBox))
                {
                    SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, itemIDList, this.Page);
                }
                else
                {
                    // Radio mode writes only when exactly one application was given. With zero or
                    // with two applications, for example, the previous session value is left as it
                    // was.
                    if (itemIDList.Count == Constants_Common.INT_ONE)
                    {
                        SessionAccesser.SetData(m_sessionkey + Constants_Common.session_SelectAppID, itemIDList[0], this.Page);
                    }
                }
            }
            catch (Exception e)
            {
                // Unlike the public wrappers above, this method logs and rethrows, so the caller
                // must handle the failure.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Fatal, SrvcTrace.ErrorString(e));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, SrvcTrace.TraceOutString());
            }
        }
    }
}
