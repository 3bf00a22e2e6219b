/*
 * Keeps the application grid's checkbox selection in the session as a list of composite keys, so
 * the selection persists across postbacks. Each key comes from
 * DamUIUtility.ConcatTypeAndIdAndArchive, built from a type flag, an item id and an archive name,
 * and all the checkbox methods share one session entry named by m_sessionkey plus
 * session_CheckList. saveCheckList merges the visible rows' checkboxes into that entry and then
 * prunes it through checkSelectedAppList, setCheckBox later re-ticks rows from it, and selectAll
 * adds or removes keys for every listed item at once. firstCheckButton works apart from the list:
 * it records the first row's key under session_SelectAppID and ticks that row's radio button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.RadioButtonEx;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Application 
{
  /// <summary>
  /// AppListUserControl
  /// </summary>
  public partial class DamApplicationListCtrl : System.Web.UI.UserControl
  {
    /// <summary>
    /// Selecting All Check
    /// </summary>
    /// <param name="i_checkState">Check ON/OFF</param>
    private void selectAll(bool i_checkState)
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

        // Database failures and any other exception both end in a redirect to the system error
        // page instead of propagating; the other methods in this class trace and rethrow instead.
        try
        {
            // A missing entry, or one that is not a List<string>, counts as an empty selection;
            // when the session does hold a List<string>, the cast keeps the same object, so it is
            // edited in place and then stored back.
            object checkList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, Page);
            List<string> _checkList = new List<string>();

            if (checkList != null && checkList is List<string>)
            {
                _checkList = (List<string>)checkList;
            }

            // The list comes from getAppListFilter, so select-all covers every application the
            // filter returns, not only the rows the grid currently renders.
            List<DataAccess.Model.Application> appList = new List<DataAccess.Model.Application>();

            // create Service class instance
            ApplicationLogic uiApplication = new ApplicationLogic();

            // GET
            appList = uiApplication.GetApplicationList(getAppListFilter());

            // An application is kept when its Key is a key of the table, or when its ApplicationID
            // is not among the table's values; for example, with the table mapping key 5 to ID X,
            // an app with Key 5 stays, Key 7 with ID Y stays, and Key 7 with ID X is dropped. The
            // filter only runs when both the table and the list are non-empty.
            Hashtable xmlAppIdTable = XmlApplicationIdTable;
            if (xmlAppIdTable.Count > 0 && appList.Count > 0)
            {
                List<DataAccess.Model.Application> appListExpDeletedApp = new List<DataAccess.Model.Application>();
                foreach (var xmlApp in appList)
                {
                    if (xmlAppIdTable.ContainsKey(xmlApp.Key) ||
                      !xmlAppIdTable.ContainsValue(xmlApp.ApplicationID))
                    {
                        appListExpDeletedApp.Add(xmlApp);
                    }
                }
                appList = appListExpDeletedApp;
            }

            // Application keys combine the type name Application, the numeric Key and the app's
            // ArchiveName; setCheckBox and saveCheckList must build the same string from the row
            // labels for a key to match.
            string appKey = null;
            // Each add is guarded by Contains, so repeating select-all leaves exactly one entry
            // per key.
            if (i_checkState)
            {
                if (appList != null && appList.Count != 0)
                {
                    foreach (var app in appList)
                    {
                        if (app != null)
                        {
                            appKey = DamUIUtility.ConcatTypeAndIdAndArchive(Constants_Common.AppType.Application.ToString(), app.Key.ToString(), app.ArchiveName);
                            if (!_checkList.Contains(appKey))
                            {
                                _checkList.Add(appKey);
                            }
                        }
                    }
                }

                //List of native package to be installed
                if (AppListType.Equals(Common.Definition.AppListType.Install))
                {
                    // Only the Install list also selects native install tasks and native packages;
                    // their keys use the type Native or NativePackage with an empty archive name,
                    // and for packages the id part is PackageName instead of a numeric key.
                    List<NativeApplication> natInsTaskList = new List<NativeApplication>();
                    List<TargetPackageInfo> natPackList = new List<TargetPackageInfo>();
                    string natKey = null;

                    natInsTaskList = uiApplication.GetInstallTaskNativeList();
                    // An empty list is passed as the argument, and the packages returned are what
                    // select-all ticks.
                    natPackList = uiApplication.GetNativePackageList(new List<string>());

                    if (natInsTaskList != null && natInsTaskList.Count > 0)
                    {
                        //Native Application
                        foreach (var natIns in natInsTaskList)
                        {
                            if (natIns != null)
                            {
                                natKey = DamUIUtility.ConcatTypeAndIdAndArchive(Constants_Common.AppType.Native.ToString(), natIns.Key.ToString(), string.Empty);
                                if (!_checkList.Contains(natKey))
                                {
                                    _checkList.Add(natKey);
                                }
                            }
                        }
                    }
                    if (natPackList != null && natPackList.Count > 0)
                    {
                        //Native Package
                        foreach (var natPac in natPackList)
                        {
                            if (natPac != null)
                            {
                                natKey = DamUIUtility.ConcatTypeAndIdAndArchive(Constants_Common.AppType.NativePackage.ToString(), natPac.PackageName.ToString(), string.Empty);
                                if (!_checkList.Contains(natKey))
                                {
                                    _checkList.Add(natKey);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Clearing removes exactly the keys that the checking branch would add, so keys
                // for items outside the current filter stay selected.
                if (appList != null && appList.Count != 0)
                {
                    foreach (var app in appList)
                    {
                        if (app != null)
                        {
                            appKey = DamUIUtility.ConcatTypeAndIdAndArchive(Constants_Common.AppType.Application.ToString(), app.Key.ToString(), app.ArchiveName);
                            if (_checkList.Contains(appKey))
                            {
                                _checkList.Remove(appKey);
                            }
                        }
                    }
                }

                //List of native package to be installed
                if (AppListType.Equals(Common.Definition.AppListType.Install))
                {
                    List<NativeApplication> natInsTaskList = new List<NativeApplication>();
                    List<TargetPackageInfo> natPackList = new List<TargetPackageInfo>();
                    string natKey = null;

                    natInsTaskList = uiApplication.GetInstallTaskNativeList();
                    natPackList = uiApplication.GetNativePackageList(new List<string>());

                    if (natInsTaskList != null && natInsTaskList.Count > 0)
                    {
                        //Native Application
                        foreach (var natIns in natInsTaskList)
                        {
                            if (natIns != null)
                            {
                                natKey = DamUIUtility.ConcatTypeAndIdAndArchive(Constants_Common.AppType.Native.ToString(), natIns.Key.ToString(), string.Empty);
                                if (_checkList.Contains(natKey))
                                {
                                    _checkList.Remove(natKey);
                                }
                            }
                        }
                    }
                    if (natPackList != null && natPackList.Count > 0)
                    {
                        //Native Package
                        foreach (var natPac in natPackList)
                        {
                            if (natPac != null)
                            {
                                natKey = DamUIUtility.ConcatTypeAndIdAndArchive(Constants_Common.AppType.NativePackage.ToString(), natPac.PackageName.ToString(), string.Empty);
                                if (_checkList.Contains(natKey))
                                {
                                    _checkList.Remove(natKey);
                                }
                            }
                        }
                    }
                }
            }

            //overwrite all of CckBox
            foreach (GridViewRow row in asp_grvApplicationList.Rows)
            {
                // Only the rendered rows have their boxes set here; entries for any other items
                // were already updated in the session list above.
                if (row != null)
                {
                    ((CheckBox)row.FindControl(Constants_ApplicationListCtrl.asp_chbButton)).Checked = i_checkState;
                }
            }

            //save List
            SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, _checkList, Page);

            // Clearing the local leaves the stored list in place, since the session still
            // references it.
            _checkList = null;
        }
        catch (SrvcDataBaseException expDB)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DebugInfo, SrvcTrace.SrvcErrorString(expDB));
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, expDB);
        }
        catch (Exception exp)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DebugInfo, SrvcTrace.ErrorString(exp));
            RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, exp);
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
        }
    }

    /// <summary>
    /// チェックボックスの状態を復元する
    /// </summary>
    private void setCheckBox()
    {
      SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

      // A ThreadAbortException, as raised when the response is ended or redirected, is swallowed;
      // any other exception is traced and rethrown to the caller.
      try
      {
        object checkList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, Page);
        List<string> _checkList = new List<string>();

        if (checkList != null && checkList is List<string>)
        {
            _checkList = (List<string>)checkList;
        }

        // Only ticks are restored: a row whose key is absent keeps the state it already has, and
        // an empty list leaves every row as it is.
        if (_checkList.Count != 0)
        {
          // GridViewRowの設定
          foreach (GridViewRow gvr in asp_grvApplicationList.Rows)
          {
            if (gvr != null)
            {
                bool isCheck = false;
                string itemID = ((Label)gvr.FindControl(Constants_ApplicationListCtrl.asp_lblItemID)).Text;
                string appFlag = ((Label)gvr.FindControl(Constants_ApplicationListCtrl.asp_lblAppTypeFlag)).Text;
                string archiveName = ((Label)gvr.FindControl(Constants_ApplicationListCtrl.asp_lblArchiveName)).Text;
                // The key is rebuilt from three labels in the row; it matches keys made by
                // selectAll only when the type-flag label holds the same text as the AppType name
                // used there.
                string appKey = DamUIUtility.ConcatTypeAndIdAndArchive(appFlag, itemID, archiveName);

                if (_checkList.Contains(appKey))
                {
                    isCheck = true;
                }

              if (isCheck)
              {
                  ((CheckBox)gvr.FindControl(Constants_ApplicationListCtrl.asp_chbButton)).Checked = true;
              }
            }
          }
        }

        _checkList = null;
      }
      catch (System.Threading.ThreadAbortException) { }
      catch (Exception exp)
      {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DebugInfo, SrvcTrace.ErrorString(exp));
        throw;
      }
      finally
      {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
      }
    }

    /// <summary>
    /// Save checked list
    /// </summary>
    private void saveCheckList()
    {
      SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
      // Like setCheckBox, this swallows ThreadAbortException and traces and rethrows anything
      // else.
      try
      {
        // The as-cast yields null both for a missing entry and for one of another type, and either
        // case takes the first-time branch below.
        List<string> checkList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, Page) as List<string>;

        string itemID = string.Empty;
        string appFlag = string.Empty;
        string archiveName = string.Empty;

        if (checkList != null)
        {
            // With an existing list, each visible row is merged in: ticked rows add their key,
            // unticked rows remove it, and keys of items not shown on this page are left
            // untouched.
            foreach (GridViewRow gvr in asp_grvApplicationList.Rows)
            {
                if (gvr != null)
                {
                    itemID = ((Label)gvr.FindControl(Constants_ApplicationListCtrl.asp_lblItemID)).Text;
                    appFlag = ((Label)gvr.FindControl(Constants_ApplicationListCtrl.asp_lblAppTypeFlag)).Text;
                    archiveName = ((Label)gvr.FindControl(Constants_ApplicationListCtrl.asp_lblArchiveName)).Text;
                    string appKey = DamUIUtility.ConcatTypeAndIdAndArchive(appFlag, itemID, archiveName);

                    if (((CheckBox)gvr.FindControl(Constants_ApplicationListCtrl.asp_chbButton)).Checked)
                    {
                        if (!checkList.Contains(appKey))
                        {
                            checkList.Add(appKey);
                        }
                    }
                    else
                    {
                        if (checkList.Contains(appKey))
                        {
                            checkList.Remove(appKey);
                        }
                    }
                }
            }
        }
    else
        {
            //First Time(when Select Many Tab)
            checkList = new List<string>();

            // With no stored list, a new one is built from only the ticked visible rows.
            foreach (GridViewRow gvr in asp_grvApplicationList.Rows)
            {
                if (gvr != null)
                {
                    itemID = ((Label) gvr.FindControl(Constants_ApplicationListCtrl.asp_lblItemID)).Text;
                    appFlag = ((Label)gvr.FindControl(Constants_ApplicationListCtrl.asp_lblAppTypeFlag)).Text;
                    archiveName = ((Label)gvr.FindControl(Constants_ApplicationListCtrl.asp_lblArchiveName)).Text;

                    if (((CheckBox)gvr.FindControl(Constants_ApplicationListCtrl.asp_chbButton)).Checked)
                    {
                        checkList.Add(DamUIUtility.ConcatTypeAndIdAndArchive(appFlag, itemID, archiveName));
                    }
                }
            }
        }

    //Check Validity to ConfigList
        List<string> _checkList = checkSelectedAppList(checkList);

        // The validated list replaces the session entry, so keys rejected by checkSelectedAppList
        // are dropped, and the stored order follows that method's grouping rather than row order.
        SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, _checkList, Page);

        checkList = null;
        _checkList = null;
      }
      catch (System.Threading.ThreadAbortException) { }
      catch (Exception exp)
      {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DebugInfo, SrvcTrace.ErrorString(exp));
        throw;
      }
      finally
      {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
      }
    }

    /// <summary>
    /// Judge Selected KeyID
    /// </summary>
    /// <param name="i_checkList">Selected List</param>
    /// <returns>Reselected List</returns>
    private List<string> checkSelectedAppList(List<string> i_checkList)
    {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

        // Null or empty input skips all work and returns this empty list.
        List<string> _reCheckList = new List<string>();
        try
        {
            if (i_checkList != null && i_checkList.Count != 0)
            {
                string appFlag = string.Empty;
                string itemID  = string.Empty;
                string archiveName = string.Empty;

                List<long> selectedAppIdList = new List<long>();
                List<string> selectedNatPac = new List<string>();
                // These tables map an id back to its full key so that ids approved by the service
                // can be turned back into keys; if two keys share one id, only the later key is
                // kept.
                Hashtable htWholeAppList = new Hashtable();
                Hashtable htWholeNatPac = new Hashtable();

                foreach (var _checkKey in i_checkList)
                {
                    if (!string.IsNullOrEmpty(_checkKey))
                    {
                        // The three ref variables are reused on every pass, and keys with an empty
                        // id part are skipped.
                        DamUIUtility.GetTypeAndIdAndArchive(_checkKey, ref appFlag, ref itemID, ref archiveName);
                        if (!string.IsNullOrEmpty(itemID))
                        {
                            // Application ids go through long.Parse, so a non-numeric id throws a
                            // FormatException, which is traced and rethrown below.
                            if (string.Compare(appFlag, Constants_Common.AppType.Application.ToString()) == 0)
                            {
                                selectedAppIdList.Add(long.Parse(itemID));
                                htWholeAppList[long.Parse(itemID)] = _checkKey;
                            }
                            else if (string.Compare(appFlag, Constants_Common.AppType.NativePackage.ToString()) == 0)
                            {
                                selectedNatPac.Add(itemID);
                                htWholeNatPac[itemID] = _checkKey;
                            }
                            else if (string.Compare(appFlag, Constants_Common.AppType.Native.ToString()) == 0)
                            {
                                // Native keys go straight into the result with no service check,
                                // ahead of every application and package key; keys with any other
                                // type flag are dropped.
                                _reCheckList.Add(_checkKey);
                            }
                        }
                    }
                }

                // Service
                ApplicationLogic uiApplication = new ApplicationLogic();

                //App
                if (selectedAppIdList.Count > 0)
                {
                    List<long> appIdList = new List<long>();
                    // The Install and AppInstallTaskModal lists pass the list type,
                    // SelectApplicationType and DeviceIdList to the service; every other list type
                    // uses the overload that takes only the ids.
                    if (AppListType.Equals(Common.Definition.AppListType.Install) ||
                        AppListType.Equals(Common.Definition.AppListType.AppInstallTaskModal))
                    {
                        appIdList = uiApplication.CheckApplications(selectedAppIdList, AppListType, SelectApplicationType, DeviceIdList);
                    }
                    else
                    {
                        appIdList = uiApplication.CheckApplications(selectedAppIdList);
                    }
                    // The service returns the ids that pass, and each is mapped back to its
                    // original key. For example, input Application 5, NativePackage pkgA and
                    // Native 3, with the service returning [5] for applications and nothing for
                    // packages, gives the result Native 3 then Application 5.
                    if (appIdList.Count > 0)
                    {
                        foreach (var appId in appIdList)
                        {
                            if (htWholeAppList.ContainsKey(appId))
                            {
                               string selectedAppIdKey = htWholeAppList[appId] as string;

                               if (!string.IsNullOrEmpty(selectedAppIdKey))
                               {
                                 _reCheckList.Add(selectedAppIdKey);
                               }
                            }
                        }
                    }
                }

                //NativePackage
                if (selectedNatPac.Count > 0)
                {
                    // Native packages are checked the same way, by package name, and their keys
                    // come after the application keys.
                    List<string> natPacList = uiApplication.CheckNativePackages(selectedNatPac);
                    if (natPacList.Count > 0)
                    {
                        foreach (var natPac in natPacList)
                        {
                            if (htWholeNatPac.ContainsKey(natPac))
                            {
                                string selectedNatPacKey = htWholeNatPac[natPac] as string;

                                if (!string.IsNullOrEmpty(selectedNatPacKey))
                                {
                                    _reCheckList.Add(selectedNatPacKey);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (SrvcDataBaseException expDB)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DebugInfo, SrvcTrace.SrvcErrorString(expDB));
            throw;
        }
        catch (Exception exp)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DebugInfo, SrvcTrace.ErrorString(exp));
            throw;
        }
        finally
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
        }

        // The return comes after the try block, so every path that does not throw returns the list
        // built so far.
        return _reCheckList;
    }

    /// <summary>
    /// 1行目を選択状態にする
    /// </summary>
    private void firstCheckButton()
    {
      SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

      // Unlike the checkbox methods, nothing is swallowed here; every exception, including a
      // thread abort, is traced and rethrown.
      try
      {
        // Select the first line of the ObjectList
        if (asp_grvApplicationList.Rows.Count != 0)
        {
          // With an empty grid nothing is stored and no radio button is set; otherwise row 0's key
          // is built from its labels in the same way the checkbox methods build theirs.
          string itemID = ((Label)asp_grvApplicationList.Rows[0].FindControl(Constants_ApplicationListCtrl.asp_lblItemID)).Text;

          string appFlag = ((Label)asp_grvApplicationList.Rows[0].FindControl(Constants_ApplicationListCtrl.asp_lblAppTypeFlag)).Text;
          string archiveName = ((Label)asp_grvApplicationList.Rows[0].FindControl(Constants_ApplicationListCtrl.asp_lblArchiveName)).Text;
          string appKey = DamUIUtility.ConcatTypeAndIdAndArchive(appFlag, itemID, archiveName);

          SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Debug, ">>>>>>>>>>>>>>>First Check Application ID : {0}", appKey);

          // The key is stored under session_SelectAppID, apart from the checkbox list, and it
          // replaces any earlier selection in that entry.
          SessionAccesser.SetData(m_sessionkey + Constants_Common.session_SelectAppID, appKey, Page);

          // Select the first line of the RadioButton
          ((RadioButtonEx)this.asp_grvApplicationList.Rows[0].FindControl(Constants_ApplicationListCtrl.asp_rdbButton)).Checked = true;
        }
      }
      catch (Exception exp)
      {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DebugInfo, SrvcTrace.ErrorString(exp));
        throw;
      }
      finally
      {
        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
      }
    }
  }
}
