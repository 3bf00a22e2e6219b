using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.WebPage.Resource;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application
{
    /// <summary>Application list control class.</summary>
    public partial class DamApplicationListCtrl : System.Web.UI.UserControl
    {

        #region event

        /// <summary>
        /// button_Click event
        /// when pressed Delete Button
        /// </summary>
        /// <param name="sender">Send an object of the event source</param>
        /// <param name="e">The Event array</param>
        private void deleteButton_ClickEvent(object sender, EventArgs e)
        {
            // Each handler writes trace lines on entry and exit. The exit trace is in finally, so
            // it is written even when the handler ends in a redirect.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_METHOD, SrvcTrace.TraceInString());
            try
            {
                //Application selected in the list information is saved to the session
                saveSelectItem();
                //key: "CheckList", get checkbox selection list from session
                List<string> session_CheckList = SessionAccesser.GetData((m_sessionkey + Constants_Common.session_CheckList), this.Page) as List<string>;
                //Determine whether the session list has a presence more than 1 element
                if (session_CheckList != null)
                {
                    if (session_CheckList.Count != 0)
                    {
                        //key-value Hashtable used to preserve the application manager Id and archive Id
                        Hashtable selectAppId = new Hashtable();
                        // Maps each id back to the exact check string it came from, so that only
                        // deleted entries are later removed from the session check list.
                        Hashtable indexList = new Hashtable();
                        string typeCode = string.Empty;
                        string idString = string.Empty;
                        string archiveName = string.Empty;
                        // Each check string is split into type, id and archive name. Only CMP_UMS
                        // entries take part in the delete. An id that is not a valid long makes
                        // long.Parse throw, and the generic handler below sends the user to the
                        // error page. A repeated id keeps the last archive name and the last check
                        // string.
                        foreach (string index in session_CheckList)
                        {
                            typeCode = string.Empty;
                            idString = string.Empty;
                            archiveName = string.Empty;
                            DamUIUtility.GetTypeAndIdAndArchive(index, ref typeCode, ref idString, ref archiveName);
                            if (typeCode.Equals(Constants_Common.AppType.CMP_UMS.ToString()))
                            {
                                selectAppId[long.Parse(idString)] = archiveName;
                                indexList[long.Parse(idString)] = index;
                            }
                        }
                        //Application Application Management table to obtain information related to the selected checkbox
                        ApplicationLogic applicationLogic = new ApplicationLogic();
                        List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> applicationList = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application>();
                        // When a single application type is shown, the selection is checked
                        // against a fresh query. Only ids that still appear in the result are
                        // kept, and each one takes its archive name from the database rather than
                        // from the check string. If the query comes back null or empty, the
                        // selection is left as it was.
                        if (!SelectApplicationType.Equals(AppType.AllApplication))
                        {
                            applicationList = applicationLogic.GetApplicationList(getAppListFilter());
                            //Determine the presence check box to be deleted Application management table count greater than 1
                            if (applicationList != null && applicationList.Count > 0)
                            {
                                //Get sure the presence of archiveName data
                                Hashtable fileTypeListNew = new Hashtable();
                                foreach (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application item in applicationList)
                                {
                                    if (item != null && selectAppId.ContainsKey(item.Key))
                                    {
                                        fileTypeListNew[item.Key] = item.ArchiveName;
                                    }
                                }
                                // This replaces the selection, so a checked id that the query no
                                // longer returns drops out here and is neither deleted nor removed
                                // from the session check list.
                                selectAppId = fileTypeListNew;
                            }
                        }
                        //Save the App Id to be deleted 
                        List<long> appIdList = new List<long>();
                        //Memory subrogated .jar file list
                        List<string> fileNameList = new List<string>();
                        //Saving updated ProfileInfo list
                        List<int> profileIdList = new List<int>();
                        //Determine if the select key data to be deleted exists
                        foreach (object selectAppKey in selectAppId.Keys)
                        {
                            // Hashtable keys come back as boxed objects. Keys were stored as long,
                            // and the type test guards the unboxing cast.
                            if (selectAppKey != null && selectAppKey is long)
                            {
                                //In xml (or ums) associated with the other applications if there select deleted application
                                long keyLong = (long)selectAppKey;
                                // A selected id found in XmlApplicationIdTable stands for a whole
                                // group of applications registered from one xml file, so the
                                // delete is widened to every application GetAppList returns for
                                // that file name. The selected id itself is only deleted if that
                                // lookup returns it. If two selected ids share one xml file, their
                                // group is added twice.
                                if (XmlApplicationIdTable.ContainsKey(keyLong))
                                {
                                    string xmlFilterFileName = XmlApplicationIdTable[keyLong] as string;
                                    //Sure archive fileName is not null or empty
                                    if (!string.IsNullOrEmpty(xmlFilterFileName))
                                    {
                                        //Get the application to be deleted specified in the xml
                                        List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> xmlApplicationList = applicationLogic.GetAppList(xmlFilterFileName);
                                        if (xmlApplicationList != null)
                                        {
                                            foreach (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application item in xmlApplicationList)
                                            {
                                                if (item != null)
                                                {
                                                    //Save the DataBaseID
                                                    appIdList.Add(item.Key);
                                                    //Saving fileName
                                                    if (!string.IsNullOrEmpty(item.ArchiveName))
                                                    {
                                                        fileNameList.Add(item.ArchiveName);
                                                    }
                                                    //Add profileID You need to update
                                                    if (EncryptionIdTable.ContainsKey(item.Key))
                                                    {
                                                        object itemObj = EncryptionIdTable[item.Key];
                                                        // Only int values in EncryptionIdTable are passed on
                                                        // as profile ids to update. Any other value is
                                                        // skipped and nothing is logged.
                                                        if (itemObj is int)
                                                        {
                                                            profileIdList.Add((int)itemObj);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    //For other cases
                                    appIdList.Add(keyLong);
                                    //Saving fileName
                                    string arhiveNameStr = selectAppId[keyLong] as string;
                                    //fileName and fileNameLabel appearance together
                                    if (!string.IsNullOrEmpty(arhiveNameStr))
                                    {
                                        fileNameList.Add(arhiveNameStr);
                                    }
                                    //Add profileID You need to update
                                    if (EncryptionIdTable.ContainsKey(keyLong))
                                    {
                                        object itemObj = EncryptionIdTable[keyLong];
                                        if (itemObj is int)
                                        {
                                            profileIdList.Add((int)itemObj);
                                        }
                                    }
                                }
                            }
                        }
                        //compare the application list to be deleted count greater than 0
                        if (appIdList.Count > 0)
                        {
                            // Files, database rows and profile updates are removed in one call. It
                            // is skipped entirely when nothing resolved to an id, for example when
                            // every selected xml group came back empty.
                            applicationLogic.RemoveFile(appIdList, fileNameList, profileIdList, this.Page);
                        }

                        //Executing update in delete click
                        if (!SelectApplicationType.Equals(AppType.AllApplication))
                        {
                            // Only check entries whose id was actually passed to RemoveFile are
                            // dropped. Group members added through the xml file have no entry in
                            // indexList and so leave nothing to remove.
                            foreach (long appId in appIdList)
                            {
                                if (indexList.ContainsKey(appId))
                                {
                                    string indexValue = indexList[appId] as string;
                                    if (indexValue != null)
                                    {
                                        session_CheckList.Remove(indexValue);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // In the ALL view the whole selection is discarded, and the stored
                            // session value becomes null rather than an empty list.
                            session_CheckList = null;
                        }
                        appIdList = null;
                        fileNameList = null;
                        profileIdList = null;
                    }
                    // This write runs even when the list was empty, so the session always holds
                    // the list as it stands after this click.
                    SessionAccesser.SetData((m_sessionkey + Constants_Common.session_CheckList), session_CheckList, this.Page);
                    session_CheckList = null;
                }
            }
            catch (ThreadAbortException)
            {
                // Catch the exception when executing Response. Redirect because of direction to the result page
            }
            catch (SrvcDataBaseException sde)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_FAILED, SrvcTrace.SrvcErrorString(sde));
                // Database failures and all other failures reach the same system error page. They
                // differ only in how the trace line formats the exception.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, sde);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_FAILED, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_METHOD, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>Processing After the user presses Add button event</summary>
        /// <param name="sender">Send an object of the event source</param>
        /// <param name="e">The Event array</param>
        private void addButton_ClickEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_METHOD, SrvcTrace.TraceInString());
            try
            {
                //Application selected in the list information is saved to the session
                saveSelectItem();
                // Set before the limit check so that later processing in the same request knows
                // the Add button started it.
                isAddButtonEvent = true;
                //Whether you can navigate to another page
                Boolean bPage = true;
                int fileTypeCount = 0;
                // A true result means the archive file limit is already reached. The count that
                // comes back is kept in m_maxCount for later use in the request.
                bool result = checkArchiveFileCount(out fileTypeCount);
                m_maxCount = fileTypeCount;
                //According to the result of getting when the maximum number of checks false.
                //Without error display, navigate to another page
                if (result)
                {
                    //display [The maximum number of files has been exceeded]
                    addErrorType(Constants_ApplicationListCtrl.ErrorType.TOOMANY);
                    // Cancel page by setting bPage to false 
                    bPage = false;
                }
                else
                {
                    //Delete display [The maximum number of files has been exceeded]
                    deleteErrorType(Constants_ApplicationListCtrl.ErrorType.TOOMANY);
                }
                if (bPage == true)
                {
                    ////expecting the newly-stored Import Screen
                    ((IPageChange)this.Page).ChangePage(Constants_Common.ChangePageID.IMPORTOTHER);
                }
            }
            catch (ThreadAbortException)
            {
                // Catch the exception when executing Response. Redirect because of direction to the result page
            }
            catch (SrvcDataBaseException sde)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_FAILED, SrvcTrace.SrvcErrorString(sde));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, sde);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_FAILED, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_METHOD, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>Processing after the user presses CSR add button event</summary>
        /// <param name="sender">Send an object of the event source</param>
        /// <param name="e">The Event array</param>
        private void settingDataFileAddButton_ClickEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_METHOD, SrvcTrace.TraceInString());

            try
            {
                //Application selected in the list information is saved to the session
                saveSelectItem();
                //Get all the data in csr list (all registered csr of file information)
                List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> applicationList = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application>();

                ApplicationLogic applicationLogic = new ApplicationLogic();
                GetAppListFilter getAppListFilter = new GetAppListFilter();
                getAppListFilter.AppInfoType = SelectApplicationType;
                getAppListFilter.GetAppListType = AppListType;
                // An empty device id list asks for the registered applications without limiting
                // them to any device.
                getAppListFilter.DevIDList = new List<long>();
                applicationList = applicationLogic.GetApplicationList(getAppListFilter);
                //Initialization value 
                Boolean hasAppWithoutSettingDataFile = false;
                // in CSR file
                if (applicationList.Count > 0)
                {
                    // This can shrink the list through ref, which is why the count is checked
                    // again before use.
                    applicationLogic.DisableApplicationIdByXml(ref applicationList);
                    if (applicationList.Count > 0)
                    {
                        List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> enabledAppList = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application>();
                        Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application model = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application();
                        foreach (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application item in applicationList)
                        {
                            if (item != null)
                            {
                                model = item;
                                // The call may replace model through ref, but the original item is
                                // what gets collected when it returns false. Only applications for
                                // which it returns false are considered for registration.
                                bool isDisabledByXml = applicationLogic.ChangeAppInfoByXml(ref model);
                                if (!isDisabledByXml)
                                {
                                    enabledAppList.Add(item);
                                }
                            }
                        }
                        if (enabledAppList.Count > 0)
                        {
                            //Determine whether a file registration screen to NextPage
                            foreach (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application item in enabledAppList)
                            {
                                if (item != null)
                                {
                                    // A zero SettingDataFileUniqueID marks an application that has
                                    // no settings file yet. One such application is enough to open
                                    // the registration page.
                                    if (item.SettingDataFileUniqueID == 0)
                                    {
                                        hasAppWithoutSettingDataFile = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                
                // If every remaining application already has a settings file, or none remain, the
                // user stays on the list and sees the no-update error.
                if(hasAppWithoutSettingDataFile)
                {
                    ((IPageChange)this.Page).ChangePage(Constants_Common.ChangePageID.UPDATECSRFILE);
                }
                else
                {
                    //display [csr already registered, but no more]
                    addErrorType(Constants_ApplicationListCtrl.ErrorType.NoUpdateCsr);
                }
            }
            catch (ThreadAbortException)
            {
                // Catch the exception when executing Response. Redirect because of direction to the result page
            }
            catch (SrvcDataBaseException sde)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_FAILED, SrvcTrace.SrvcErrorString(sde));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, sde);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_FAILED, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_METHOD, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>Gets the selected app key list.</summary>
        /// <returns></returns>
        private List<long> getSelectedAppKeyList()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_METHOD, SrvcTrace.TraceInString());
            List<long> appKeyList = new List<long>();
            try
            {
                string typeCode = string.Empty;
                string idString = string.Empty;
                string archiveName = string.Empty;
                //List of selected item values taken from the session
                List<string> session_CheckList = new List<string>();

                // In table mode the selection is the multi-select check list. In every other mode
                // it is the single application id stored in the session, wrapped as a one-item
                // list so both modes are parsed the same way.
                if (DisplayButton.Equals(Constants_ApplicationListCtrl.DisplayButtonType.TABLE))
                {
                    //Key "CheckList" Get checkbox selection list from session
                    List<string> storedCheckList = SessionAccesser.GetData((m_sessionkey + Constants_Common.session_CheckList), this.Page) as List<string>;
                    if (storedCheckList != null)
                    {
                        session_CheckList = storedCheckList;
                    }
                }
                else
                {
                    string selectedAppKey = SessionAccesser.GetData((m_sessionkey + Constants_Common.session_SelectAppID), this.Page) as string;
                    if (selectedAppKey != null)
                    {
                        session_CheckList.Add(selectedAppKey);
                    }
                }

                foreach (string index in session_CheckList)
                {
                    //Determines the session is not null
                    if (!string.IsNullOrEmpty(index))
                    {
                        DamUIUtility.GetTypeAndIdAndArchive(index, ref typeCode, ref idString, ref archiveName);
                        if (typeCode.Equals(Constants_Common.AppType.CMP_UMS.ToString()))
                        {
                            appKeyList.Add(long.Parse(idString));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_FAILED, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_METHOD, SrvcTrace.TraceOutString());
            }
            return appKeyList;
        }

        /// <summary>Get the information related to the selected application is returned as the application data table</summary>
        /// <param name="i_appKeyList">The i_app key list.</param>
        /// <returns></returns>
        private List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> getSelectedAppList(List<long> i_appKeyList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_METHOD, SrvcTrace.TraceInString());

            List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> selectedAppList = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application>();
            try
            {
                //If the list of application management table ID obtained by the above processing is greater than 1
                if (i_appKeyList != null && i_appKeyList.Count > 0)
                {
                    ApplicationLogic applicationLogic = new ApplicationLogic();
                    //Get the application management table information and acquisition
                    ApplicationFilter applicationFilter = new ApplicationFilter();
                    applicationFilter.AppUniqIDs = i_appKeyList;
                    // Only the two detail list types narrow the query to DeviceIdList. Every other
                    // type gets rows for the ids regardless of device.
                    if (AppListType.Equals(AppListType.APP_DETAIL_UMS) ||
                        AppListType.Equals(AppListType.USERINFO_DETAIL_UMS))
                    {
                        applicationFilter.DeviceIDs = DeviceIdList;
                    }
                    selectedAppList = applicationLogic.GetAppList(applicationFilter);
                    // For these list types, applications tied to xml files are filtered out
                    // through DisableApplicationIdByXml, so group rows are not repeated in the
                    // result. Other types return the query result unchanged.
                    switch (AppListType)
                    {
                        //Prevent the ApplicationList with xml redundant data used as the SettingDataFileDelete
                        case DeviceApplicationManagement.Common.Definition.AppListType.DeleteSettingValue:   //Application information list for setting data file deletion
                        case DeviceApplicationManagement.Common.Definition.AppListType.APP_DETAIL_UMS:             //application information list (UMS)
                        case DeviceApplicationManagement.Common.Definition.AppListType.USERINFO_DETAIL_UMS:         //Information List [Authentication] Support appliances ( UMS)
                        case DeviceApplicationManagement.Common.Definition.AppListType.Install:              //install an application list of support equipment
                        case DeviceApplicationManagement.Common.Definition.AppListType.UnInstall:            //Uninstall the application list of support equipment
                            applicationLogic.DisableApplicationIdByXml(ref selectedAppList);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (SrvcDataBaseException sde)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_FAILED, SrvcTrace.SrvcErrorString(sde));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, sde);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_FAILED, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_METHOD, SrvcTrace.TraceOutString());
            }
            return selectedAppList;
        }

        /// <summary>Setting data file delete click event processing</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The Event array</param>
        private void settingDataFileDeleteButton_ClickEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_METHOD, SrvcTrace.TraceInString());
            try
            {
                //Information of applications selected in the list is saved in the session
                saveSelectItem();
                List<long> appIdList = new List<long>();
                List<long> selectAppKeyList = new List<long>();
                //Get the key list selected
                selectAppKeyList = getSelectedAppKeyList();
                // The same xml group widening as in the delete button applies here. A selected id
                // that belongs to an xml file is replaced by every application listed for that
                // file.
                if (selectAppKeyList.Count > 0)
                {
                    foreach (long selectAppKey in selectAppKeyList)
                    {
                        if (XmlApplicationIdTable.ContainsKey(selectAppKey))
                        {
                            //In xml (or ums) associated with the other applications if there select deleted application
                            string xmlFilterFileName = XmlApplicationIdTable[selectAppKey] as string;
                            //Sure archive fileName is not null or empty
                            if (!string.IsNullOrEmpty(xmlFilterFileName))
                            {
                                //Get the application to be deleted specified in the xml
                                ApplicationLogic applicationLogic = new ApplicationLogic();
                                List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application> xmlApplicationList = applicationLogic.GetAppList(xmlFilterFileName);
                                if (xmlApplicationList != null)
                                {
                                    foreach (Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application item in xmlApplicationList)
                                    {
                                        if (item != null)
                                        {
                                            //Save the DataBaseID
                                            appIdList.Add(item.Key);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            //For other cases
                            appIdList.Add(selectAppKey);
                        }
                    }
                }
                //Based on the above Get the application list
                SelectedApplicationList = getSelectedAppList(appIdList);
                //setting data delete file
                if (SelectedApplicationList != null && SelectedApplicationList.Count > 0)
                {
                    ApplicationLogic applicationLogic = new ApplicationLogic();
                    // Settings files are deleted only for the applications resolved above, after
                    // the xml filtering in getSelectedAppList.
                    applicationLogic.DeleteSettingDataFile(SelectedApplicationList, this.Page);
                }
            }
            catch (SrvcDataBaseException sde)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_FAILED, SrvcTrace.SrvcErrorString(sde));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, sde);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_FAILED, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.SRVF_METHOD, SrvcTrace.TraceOutString());
            }
        }
        #endregion
    }
}
