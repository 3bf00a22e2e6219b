/*
 * Keeps the application list control's selection, grid data and error state. SetSelectApplication
 * turns the chosen COM, native and package entries into combined type/id/archive strings and
 * stores them in session under m_sessionkey. getDataFromDB builds the grid's DataView once, using
 * the sort order held in session, and then returns the cached view. Error types are gathered in
 * ErrorTypeList through addErrorType, deleteErrorType and resetErrorType. getErrorMessage turns
 * them into localized text, and DispErrorMessage binds that text to the error repeater and shows
 * or hides its panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.WebPage.Resource;
using Constants_Common = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common;
using Model = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application
{
    /// <summary>
    /// about DamApplicationListCtrl
    /// </summary>
    public partial class DamApplicationListCtrl : UserControl
    {
        #region private members

        /// <summary>
        /// Prefix for every session key this control uses: the check list, the selected id and the
        /// sort data each append their own constant suffix to it.
        /// </summary>
        private string m_sessionkey = Constants_ApplicationListCtrl.PAGE_SESSION_KEY;

        /// <summary>
        /// Resource Manager
        /// </summary>
        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");
        private static ResourceManagerAdapter m_EnResourceManager = new ResourceManagerAdapter("Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.EnResource", "Cmcp.Dam.Resource");

        #endregion

        #region public methods

        /// <summary>
        /// set select application
        /// </summary>
        /// <param name="i_appliList">select app COM list</param>
        /// <param name="i_nativeList">select app native list</param>
        /// <param name="i_packageList">select app package list</param>
        /// <param name="i_buttonType">select button type</param>
        public void SetSelectApplication(List<Model.Application> i_appliList, List<Model.NativeApplication> i_nativeList,
            List<Model.TargetPackageInfo> i_packageList, Constants_ApplicationListCtrl.DisplayButtonType i_buttonType)
        {
            // Each method writes a trace entry on entry and on exit; the exit entry sits in
            // finally so it is written even when an exception is rethrown.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
            try
            {
                // Collects COM entries first, then native, then package, so the stored list keeps
                // that order whatever order the caller chose items in.
                List<string> tmpArchiveNameList = new List<string>();

                if (i_appliList != null)
                {
                    foreach (Model.Application tmpApp in i_appliList)
                    {
                        if (tmpApp != null)
                        {
                            // Only COM entries carry an archive name; native and package entries
                            // below pass string.Empty, so their strings have an empty archive
                            // part.
                            tmpArchiveNameList.Add(DamUIUtility.ConcatTypeAndIdAndArchive(Constants_Common.AppType.COM.ToString(),
                                tmpApp.Key.ToString(), tmpApp.ArchiveName));
                        }
                    }
                }

                if (i_nativeList != null)
                {
                    foreach (Model.NativeApplication tmpApp in i_nativeList)
                    {
                        if (tmpApp != null)
                        {
                            tmpArchiveNameList.Add(DamUIUtility.ConcatTypeAndIdAndArchive(Constants_Common.AppType.NATIVE.ToString(),
                                tmpApp.Key.ToString(), string.Empty));
                        }
                    }
                }
                if (i_packageList != null)
                {
                    foreach (Model.TargetPackageInfo tmpApp in i_packageList)
                    {
                        if (tmpApp != null)
                        {
                            // Package entries use PackageName as their id, since they have no Key
                            // as the other two kinds do.
                            tmpArchiveNameList.Add(DamUIUtility.ConcatTypeAndIdAndArchive(Constants_Common.AppType.SDK_SCAN.ToString(),
                                tmpApp.PackageName.ToString(), string.Empty));
                        }
                    }
                }

                //only DisplayButtonType'multi selection to set checkList session  
                if (i_buttonType.Equals(Constants_ApplicationListCtrl.DisplayButtonType.CheckBox))
                {
                    // In check-box mode the whole list replaces the earlier session entry, even
                    // when it is empty, which clears any earlier multi-selection.
                    SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, tmpArchiveNameList, this.Page);
                }
                else
                {
                    // Outside check-box mode a value is written only when the list holds exactly
                    // INT_ONE entries; with any other count the session entry is left unchanged,
                    // so an earlier single selection survives.
                    if (tmpArchiveNameList.Count == Constants_Common.INT_ONE)
                    {
                        SessionAccesser.SetData(m_sessionkey + Constants_Common.session_SelectAppID, tmpArchiveNameList[0], this.Page);
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L2, SrvcTrace.ErrorString(ex));
                // A bare throw rethrows the original exception with its stack trace once it has
                // been logged.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Gets the data from DB.
        /// </summary>
        /// <returns></returns>
        private DataView getDataFromDB()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
            DataView tmpResultView = null;

            try
            {
                // The view is built only while m_cacheDataView is null, and sort data is read only
                // at that moment. A sort change saved to session later has no effect until the
                // cache is cleared.
                if (m_cacheDataView == null)
                {
                    DataTable tmpResultTable = null;                    
                    var tmpEncryIdTable = new Hashtable();
                    var tmpXmlAppIdTable = new Hashtable();
                    SortData sortData = null;
                    object tmpData = null;

                    tmpData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, Page);
                    bool isSortData = false;
                    // The type check guards against a session value of some other type; any such
                    // value, or a missing one, falls through to the default sort below.
                    if (tmpData != null && tmpData is SortData)
                    {
                        sortData = (SortData)tmpData;
                        isSortData = true;
                    }

                    if (!isSortData)
                    {
                        // Default sort is ascending on the application name column, matched with
                        // the up-arrow CSS class.
                        sortData = new SortData(Constants_Common.SORT_STATE_ASC, Constants_Common.SORT_CSSCLASS_UP,
                            Constants_ApplicationCreate.COLUMN_APPLICATIONLIST_NAME, (int)Constants_ApplicationListCtrl.dt_AppColumn.ApplicationName);
                    }

                    //get and create application list
                    ApplicationGridView tmpDataGrid = new ApplicationGridView();
                    // CreateGridView fills the result table and both hash tables through ref
                    // parameters. Only the returned view and the two tables are kept afterwards;
                    // tmpResultTable is discarded.
                    tmpResultView = tmpDataGrid.CreateGridView(AppListType, SelectApplicationType, DeviceIdList, ref tmpResultTable,
                        sortData.SortColumn, sortData.SortState, ref tmpEncryIdTable, ref tmpXmlAppIdTable);

                    //save hash tables
                    EncryptionIdTable = tmpEncryIdTable;
                    XmlApplicationIdTable = tmpXmlAppIdTable;

                    // The cache is set only after every step before it has succeeded. If
                    // CreateGridView throws, m_cacheDataView stays null and the next call tries
                    // again.
                    m_cacheDataView = tmpResultView;
                }
                else
                {
                    tmpResultView = m_cacheDataView;
                }
            }
            catch (SrvcDataBaseException ex)
            {
                // Database exceptions are caught first so they are logged with SrvcErrorString;
                // every other exception is logged with ErrorString. Both kinds are rethrown.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L2, SrvcTrace.SrvcErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L2, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
            }

            return tmpResultView;
        }

        /// <summary>
        /// dispErrorMessage(repeater binding)
        /// </summary>
        /// <param name="i_errMessageList">error message list</param>
        public void DispErrorMessage(List<string> i_errMessageList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
            try
            {
                // A null or empty list hides the panel and binds nothing, so earlier repeater
                // content stays bound but is not visible.
                if (i_errMessageList != null && i_errMessageList.Count > 0)
                {
                    //add datatable and bind to repeater
                    DataTable dt = new DataTable();
                    dt.Columns.Add(new DataColumn(Constants_TaskConfirmPage.asp_dtErrorColumn, typeof(string)));

                    DataRow dr;
                    foreach (string s in i_errMessageList)
                    {
                        // Null messages are skipped. If every entry is null, the panel is still
                        // shown over an empty repeater.
                        if (s != null)
                        {
                            dr = dt.NewRow();
                            dr[Constants_TaskConfirmPage.asp_dtErrorColumn] = s;
                            dt.Rows.Add(dr);
                        }
                    }

                    // The repeater binds to a one-column table whose column name must match the
                    // field its item template reads.
                    asp_lptValAppSummary.DataSource = dt;
                    asp_lptValAppSummary.DataBind();

                    asp_pnlValApp.Visible = true;
                }
                else
                {
                    asp_pnlValApp.Visible = false;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L2, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// set error panel visible
        /// </summary>
        /// <param name="i_bool">visible or not</param>
        public void VisibleErrorPanel(bool i_bool)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
            try
            {
                // Plain visibility switch with no data binding; pair it with DispErrorMessage when
                // the messages themselves need to change.
                asp_pnlValApp.Visible = i_bool;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L2, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// check app count if more than setting count
        /// </summary>
        /// <param name="o_maxCount">application limit</param>
        /// <returns>check flg</returns>
        private bool checkArchiveFileCount(out int o_maxCount)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
            bool isMax = false;
            // The limit is read before the try block, so an exception from GetApplicationLimit
            // reaches the caller without this method's error trace.
            o_maxCount = DamSetting.GetApplicationLimit();
            try
            {
                var tmpFilter = new ApplicationFilter();
                tmpFilter.IsArchive = true;
                ApplicationLogic tmpLogic = new ApplicationLogic();

                var tmpList = tmpLogic.GetAppList(tmpFilter);

                // The check uses >=, so reaching the limit already counts as full: with a limit of
                // 10 and 10 archive applications it returns true. A null list returns false.
                if (tmpList != null && tmpList.Count >= o_maxCount)
                {
                    isMax = true;
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L2, SrvcTrace.SrvcErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L2, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
            }

            return isMax;
        }

        /// <summary>
        /// add error type
        /// </summary>
        /// <param name="i_errorType">error type</param>
        private void addErrorType(Constants_ApplicationListCtrl.ErrorType i_errorType)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());

            // The Contains check keeps at most one entry per error type, so a repeated add does
            // not produce the same message twice.
            if (!ErrorTypeList.Contains(i_errorType))
            {
                ErrorTypeList.Add(i_errorType);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());

        }

        /// <summary>
        /// Deletes the error type.
        /// </summary>
        /// <param name="i_errorType">Type of the i_error.</param>
        private void deleteErrorType(Constants_ApplicationListCtrl.ErrorType i_errorType)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());

            // Removes the type's single entry; asking to remove a type that is not present does
            // nothing.
            if (ErrorTypeList.Contains(i_errorType))
            {
                ErrorTypeList.Remove(i_errorType);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());

        }

        /// <summary>
        /// Resets the error type.
        /// </summary>
        private void resetErrorType()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
            var tmpErrorTypeList = new List<Constants_ApplicationListCtrl.ErrorType>();

            // Every error type except MaxCountErr is dropped. The property gets a new list
            // instance rather than a cleared one, so any reference held to the old list keeps its
            // old contents.
            if (ErrorTypeList != null && ErrorTypeList.Count > 0)
            {
                //keep max count error
                if (ErrorTypeList.Contains(Constants_ApplicationListCtrl.ErrorType.MaxCountErr))
                {
                    tmpErrorTypeList.Add(Constants_ApplicationListCtrl.ErrorType.MaxCountErr);
                }
            }

            ErrorTypeList = tmpErrorTypeList;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Builds one localized message per error type, in list order. Types without a case in the
        /// switch produce no message, and a null or empty input gives an empty list.
        /// </summary>
        private List<string> getErrorMessage(List<Constants_ApplicationListCtrl.ErrorType> i_errorTypeList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());
            var resultMsgList = new List<string>();

            if (i_errorTypeList != null && i_errorTypeList.Count > 0)
            {
                foreach (var tmpErrorType in i_errorTypeList)
                {
                    switch (tmpErrorType)
                    {
                        case Constants_ApplicationListCtrl.ErrorType.MaxCountErr:
                            // The count-limit message formats m_maxCount into its placeholder, so
                            // that field must already hold the limit when this runs.
                            resultMsgList.Add(string.Format(resourceManager.GetL10nString("ApplicationList_ErrorMsg_AddCountMax"), m_maxCount));
                            break;
                        case Constants_ApplicationListCtrl.ErrorType.DataFileSettingsRead:
                            resultMsgList.Add(resourceManager.GetL10nString("ApplicationList_ErrorMsg_SettingDataFileRegisted"));
                            break;
                        default:
                            break;
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
            return resultMsgList;
        }

        /// <summary>
        /// get GetAppListFilter
        /// </summary>
        /// <returns>filter based on the control properties</returns>
        private GetAppListFilter getAppListFilter()
        {
            // Carries the same three properties that getDataFromDB passes to CreateGridView, so a
            // filter built here describes the same application set as the grid.
            GetAppListFilter tmpFilter = new GetAppListFilter();

            tmpFilter.AppInfoType = SelectApplicationType;
            tmpFilter.GetAppListType = AppListType;
            tmpFilter.DevIDList = DeviceIdList;

            return tmpFilter;
        }

        /// <summary>
        /// RedirectErrorPage
        /// </summary>
        /// <param name="i_message">error message</param>
        /// <param name="i_isWriteSystemLog">need write system log flg</param>
        /// <param name="i_ex">error info</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceInString());

            // The redirect happens only when the hosting page implements IPageChange; on any other
            // page this method only writes its trace entries and returns.
            if (this.Page is IPageChange)
            {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);                
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4, SrvcTrace.TraceOutString());
        }

        #endregion
    }
}
