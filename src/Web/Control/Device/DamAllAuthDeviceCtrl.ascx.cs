/*
 * A user control that splits a set of selected devices into two groups, WLS devices and all
 * others, and hosts one child control for each group. SetAuthDeviceList looks the devices up,
 * stores the resulting display mode in ViewState and shows or hides the two child panels.
 * SaveData, DeleteCollectiveError and OnNextButton read that stored mode later to decide which
 * child controls to call. Page_Load wires each child's save notification to a handler that saves
 * the other child. A per-request flag keeps that cross-save from running more than once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device
{
    /// <summary>
    /// The class for DamAllAuthDeviceCtrl.
    /// </summary>
    public class DamAllAuthDeviceCtrl : System.Web.UI.UserControl
    {
        #region --- Controls ---
        /// <summary>
        /// WLS authentication device control.
        /// </summary>
        protected DamWLSAuthMultiDeviceCtrl DeviceWLSAuthPage;

        /// <summary>
        /// Panel for WLS authentication device control.
        /// </summary>
        protected Panel asp_pnlWLSAuthDevicePage;

        /// <summary>
        /// SMS authentication device control.
        /// </summary>
        protected DamAuthDevice DeviceAuthPage;

        /// <summary>
        /// Panel for SMS authentication device control.
        /// </summary>
        protected Panel asp_pnlAuthDevicePage;
        #endregion

        #region --- Protected Property ---
        /// <summary>
        /// Property for User profile.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                // The cast assumes the application's profile provider yields a DefaultProfile; any
                // other profile type throws InvalidCastException here.
                return (DefaultProfile)Context.Profile;
            }
        }

        /// <summary>
        /// Property for HTTP Application.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }
        #endregion

        #region --- Public Properties ---
        /// <summary>
        /// Gets or sets display authentication type.
        /// </summary>
        public Constants_AllAuthDeviceCtrl.DisplayAuthType DisplayAuthType
        {
            get
            {
                // Both is the fallback when nothing usable is stored. That covers the first
                // request before SetAuthDeviceList runs, and a ViewState entry that holds some
                // other type.
                Constants_AllAuthDeviceCtrl.DisplayAuthType result = Constants_AllAuthDeviceCtrl.DisplayAuthType.Both;
                // The type test also rejects null, so the separate null check adds nothing to the
                // outcome. Only a boxed DisplayAuthType is accepted.
                if (ViewState[Constants_AllAuthDeviceCtrl.VIEWSTATE_DISPLAYAUTHTYPE] != null
                    && ViewState[Constants_AllAuthDeviceCtrl.VIEWSTATE_DISPLAYAUTHTYPE] is Constants_AllAuthDeviceCtrl.DisplayAuthType)
                {
                    result = (Constants_AllAuthDeviceCtrl.DisplayAuthType)ViewState[Constants_AllAuthDeviceCtrl.VIEWSTATE_DISPLAYAUTHTYPE];
                }
                
                return result;
            }

            set
            {
                // ViewState keeps the mode across postbacks. SaveData, DeleteCollectiveError and
                // the notification handlers on later requests therefore act on the mode chosen
                // when SetAuthDeviceList last ran.
                ViewState[Constants_AllAuthDeviceCtrl.VIEWSTATE_DISPLAYAUTHTYPE] = value;
            }
        } 
        #endregion

        #region --- Private Fields ---
        /// <summary>
        /// Boolean for Authentication info is saved.
        /// </summary>
        private Boolean m_AuthInfoSaved;
        #endregion

        #region --- Protected Methods ---
        /// <summary>
        /// Event on Initialize.
        /// </summary>
        /// <param name="e">EventArgs object.</param>
        protected override void OnInit(EventArgs e)
        {
            // Starts tracing for this type before any method below writes trace lines.
            SrvcTrace.TraceStart(typeof(DamAllAuthDeviceCtrl), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Page Load process.
        /// </summary>
        /// <param name="sender">Origin of the event.</param>
        /// <param name="e">Parameter of the event.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            try
            {
                // The column and toolbar setup for the WLS child runs only on the first request.
                // On postbacks the child keeps whatever it holds from that first setup.
                if (!IsPostBack)
                {
                    // These columns are listed in the order added: Visible, ModelName,
                    // PrimaryIpAddress, DeviceName, AuthType, AuthInfo.
                    List<Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn> visibleColList = new List<Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn>();
                    visibleColList.Add(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.Visible);
                    visibleColList.Add(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.ModelName);
                    visibleColList.Add(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.PrimaryIpAddress);
                    visibleColList.Add(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.DeviceName);
                    visibleColList.Add(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AuthType);
                    visibleColList.Add(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AuthInfo);
                    DeviceWLSAuthPage.VisibleColumnList = visibleColList;

                    // Only two toolbar items are enabled on the WLS child, CheckInPlaceSettings
                    // and ClearError.
                    List<Constants_WlsAuthMultiDeviceCtrl.ToolbarItemType> toolbarItemList = new List<Constants_WlsAuthMultiDeviceCtrl.ToolbarItemType>();
                    toolbarItemList.Add(Constants_WlsAuthMultiDeviceCtrl.ToolbarItemType.CheckInPlaceSettings);
                    toolbarItemList.Add(Constants_WlsAuthMultiDeviceCtrl.ToolbarItemType.ClearError);
                    DeviceWLSAuthPage.ToolbarItemList = toolbarItemList;
                }

                // The delegates are reassigned on every load, postbacks included. The wiring is
                // crossed: a notification from the WLS child runs NotifySMSSaveData, which saves
                // the SMS child. A notification from the SMS child runs NotifyWLSSaveData, which
                // saves the WLS child.
                DeviceWLSAuthPage.NotifySaveData = new NotifySaveData(NotifySMSSaveData);
                DeviceAuthPage.NotifySaveData = new NotifySaveData(NotifyWLSSaveData);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Any failure during load, including a null child control, is traced and sent to
                // the hosting page's error handling instead of being rethrown.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region --- Protected Methods ---
        /// <summary>
        /// Just before showing control.
        /// </summary>
        /// <param name="e">Parameter of the event.</param>
        protected override void OnPreRender(EventArgs e)
        {
            // Apart from calling the base implementation, this override only writes the trace-out
            // line. The try block is empty.
            base.OnPreRender(e);
            try
            {

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region --- Private Methods ---
        /// <summary>
        /// Set display authentication type.
        /// </summary>
        private void setDisplayAuthType()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            // Every branch sets both panels' visibility. Only the single-type modes and Fiest also
            // call InitPage. An unlisted enum value leaves the panels as they are.
            switch (this.DisplayAuthType)
            {
                case Constants_AllAuthDeviceCtrl.DisplayAuthType.Both:
                    asp_pnlAuthDevicePage.Visible = true;
                    asp_pnlWLSAuthDevicePage.Visible = true;
                    break;

                case Constants_AllAuthDeviceCtrl.DisplayAuthType.SmsOnly:
                    asp_pnlAuthDevicePage.Visible = true;
                    asp_pnlWLSAuthDevicePage.Visible = false;
                    // In SmsOnly mode the WLS panel is hidden, and the hidden WLS child is still
                    // initialised with (true, true).
                    DeviceWLSAuthPage.InitPage(true, true);
                    break;

                case Constants_AllAuthDeviceCtrl.DisplayAuthType.WlsOnly:
                    asp_pnlAuthDevicePage.Visible = false;
                    asp_pnlWLSAuthDevicePage.Visible = true;
                    // This mirrors SmsOnly: the SMS panel is hidden, and the hidden SMS child is
                    // initialised with (true, true).
                    DeviceAuthPage.InitPage(true, true);
                    break;

                // Fiest is the mode chosen when no devices were passed in. Both panels are shown,
                // and both children are initialised with (false, true).
                case Constants_AllAuthDeviceCtrl.DisplayAuthType.Fiest:
                    asp_pnlAuthDevicePage.Visible = true;
                    asp_pnlWLSAuthDevicePage.Visible = true;
                    DeviceAuthPage.InitPage(false, true);
                    DeviceWLSAuthPage.InitPage(false, true);
                    break;
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Separate authentication device list.
        /// </summary>
        /// <param name="i_selectDeviceTable">Selected device list.</param>
        /// <param name="o_wlsDeviceList">Selected WLS device list.</param>
        /// <param name="o_smsDeviceList">Selected SMS device list.</param>
        private void separateAuthDeviceList(Hashtable i_selectDeviceTable, out Hashtable o_wlsDeviceList, out Hashtable o_smsDeviceList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
            // Both output tables are created before the try block. The caller therefore always
            // receives non-null, possibly empty tables, even when a later step fails and the error
            // path runs.
            o_smsDeviceList = new Hashtable();
            o_wlsDeviceList = new Hashtable();

            try
            {
                if (i_selectDeviceTable != null && i_selectDeviceTable.Count > 0)
                {
                    List<long> deviceIDsTobeUpdated = new List<long>();
                    // Each key must be a string holding a long. A non-string key throws
                    // InvalidCastException, and text that is not a number throws FormatException.
                    // Either one lands in the general catch below.
                    foreach (String strDeviceID in i_selectDeviceTable.Keys)
                    {
                        deviceIDsTobeUpdated.Add(long.Parse(strDeviceID));
                    }
                    
                    if (deviceIDsTobeUpdated.Count > 0)
                    {
                        DeviceLogic deviceLogic = new DeviceLogic();
                        DeviceFilter filter = new DeviceFilter();
                        filter.DeviceIDs = deviceIDsTobeUpdated;

                        // All selected IDs are fetched in one filtered query. IDs the database
                        // does not return stay in deviceIDsTobeUpdated and are handled as
                        // leftovers further down.
                        List<DataAccess.Model.Device> deviceList = deviceLogic.GetDeviceList(filter);

                        if (deviceList != null && deviceList.Count > 0)
                        {
                            foreach (DataAccess.Model.Device device in deviceList)
                            {
                                if (device != null)
                                {
                                    if (device.IsWLS)
                                    {
                                        // The key is rebuilt from the database DeviceID rather
                                        // than copied from the input key. If the same device came
                                        // back twice, Hashtable.Add would throw on the duplicate
                                        // key.
                                        o_wlsDeviceList.Add(device.DeviceID.ToString(), device);
                                    }
                                    else
                                    {
                                        o_smsDeviceList.Add(device.DeviceID.ToString(), device);
                                    }

                                    // Remove data which was got from Database.
                                    deviceIDsTobeUpdated.Remove(device.DeviceID);
                                }
                            }
                        }
                        
                        // Left over data is dummy data.
                        if (deviceIDsTobeUpdated.Count > 0)
                        {
                            foreach (long dummyDeviceID in deviceIDsTobeUpdated)
                            {
                                // Leftover IDs of zero or less are dropped. Positive ones always
                                // go to the SMS group, carrying the value the caller supplied for
                                // that key rather than a database record.
                                if (dummyDeviceID > 0)
                                {
                                    String strDummyDeviceID = dummyDeviceID.ToString();
                                    // Example: keys "5", "7" and "9" come in. The query returns 5
                                    // (IsWLS true) and 7 (IsWLS false). The WLS table gets 5, the
                                    // SMS table gets 7 plus the caller's entry for 9, and the mode
                                    // below becomes Both.
                                    o_smsDeviceList.Add(strDummyDeviceID, i_selectDeviceTable[strDummyDeviceID]);
                                }
                            }
                        }
                    }

                    // A non-empty input that produces two empty groups falls through to Both. For
                    // example, the only key is "0", which is not found and is then dropped as a
                    // leftover.
                    if (o_wlsDeviceList.Count == 0 && o_smsDeviceList.Count > 0)
                    {
                        DisplayAuthType = Constants_AllAuthDeviceCtrl.DisplayAuthType.SmsOnly;
                    }
                    else if (o_smsDeviceList.Count == 0 && o_wlsDeviceList.Count > 0)
                    {
                        DisplayAuthType = Constants_AllAuthDeviceCtrl.DisplayAuthType.WlsOnly;
                    }
                    else
                    {
                        DisplayAuthType = Constants_AllAuthDeviceCtrl.DisplayAuthType.Both;
                    }
                }
                else
                {
                    // A null or empty input selects Fiest, and both output tables stay empty.
                    DisplayAuthType = Constants_AllAuthDeviceCtrl.DisplayAuthType.Fiest;
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(ex));
                // If the hosting page does not implement IPageChange, RedirectErrorPage does
                // nothing further. Control then returns to the caller with whatever the output
                // tables held when the error occurred.
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
        }
        #endregion

        #region --- Public Methods ---
        /// <summary>
        /// Set Authentication device list.
        /// </summary>
        /// <param name="i_selectDeviceTable">Selected device list.</param>
        public void SetAuthDeviceList(Hashtable i_selectDeviceTable)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            try
            {
                Hashtable wlsDeviceList = null;
                Hashtable smsDeviceList = null;
                // This call stores DisplayAuthType as a side effect. That is why
                // setDisplayAuthType must run after it, so that it reads the freshly chosen mode.
                separateAuthDeviceList(i_selectDeviceTable, out wlsDeviceList, out smsDeviceList);

                // Dispatches the data from DamAllAuthDeviceCtrl to each control.
                DeviceWLSAuthPage.SetAuthDeviceList(wlsDeviceList);
                // The WLS child receives its table through a method call, while the SMS child
                // receives its table through a property assignment.
                DeviceAuthPage.SelectedDeviceList = smsDeviceList;

                // Sets Display Authentication Type.
                this.setDisplayAuthType();
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Saves data.
        /// </summary>
        public void SaveData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            try
            {
                // The notification delegates are cleared before saving. Otherwise saving one child
                // could trigger the cross-save handler and save the other child a second time.
                // They remain null for the rest of this request, since only Page_Load reassigns
                // them.
                DeviceWLSAuthPage.NotifySaveData = null;
                DeviceAuthPage.NotifySaveData = null;

                // In both two-panel modes the WLS child saves first, then the SMS child. An
                // unlisted mode saves nothing.
                switch (this.DisplayAuthType)
                {
                    case Constants_AllAuthDeviceCtrl.DisplayAuthType.Both:
                    case Constants_AllAuthDeviceCtrl.DisplayAuthType.Fiest:
                        DeviceWLSAuthPage.SaveData();
                        DeviceAuthPage.SaveData();
                        break;

                    case Constants_AllAuthDeviceCtrl.DisplayAuthType.SmsOnly:
                        DeviceAuthPage.SaveData();
                        break;

                    case Constants_AllAuthDeviceCtrl.DisplayAuthType.WlsOnly:
                        DeviceWLSAuthPage.SaveData();
                        break;
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Delete error.
        /// </summary>
        public void DeleteCollectiveError()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            try
            {
                // The same mode mapping as SaveData decides which children are cleared. The SMS
                // child uses its own clearing method, ClearBatchSettingError.
                switch (this.DisplayAuthType)
                {
                    case Constants_AllAuthDeviceCtrl.DisplayAuthType.Both:
                    case Constants_AllAuthDeviceCtrl.DisplayAuthType.Fiest:
                        DeviceWLSAuthPage.DeleteCollectiveError();
                        DeviceAuthPage.ClearBatchSettingError();
                        break;

                    case Constants_AllAuthDeviceCtrl.DisplayAuthType.SmsOnly:
                        DeviceAuthPage.ClearBatchSettingError();
                        break;

                    case Constants_AllAuthDeviceCtrl.DisplayAuthType.WlsOnly:
                        DeviceWLSAuthPage.DeleteCollectiveError();
                        break;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// When next button is clicked.
        /// </summary>
        /// <param name="o_deviceAuthList">Device authentication list.</param>
        /// <returns>Validation result.</returns>
        public bool OnNextButton(out List<DataAccess.Model.DeviceAuthentication> o_deviceAuthList)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
            // The method starts from true and only sets false inside the branch below. If an
            // exception is caught, it still returns true with an empty list.
            bool validationResult = true;

            // Delete the event callback.
            DeviceWLSAuthPage.NotifySaveData = null;
            DeviceAuthPage.NotifySaveData = null;

            o_deviceAuthList = new List<DataAccess.Model.DeviceAuthentication>();
            try
            {
                bool wlsPageValidResult = true;
                bool smsPageValidResult = true;
                List<DataAccess.Model.DeviceAuthentication> wlsAuthList = null;

                // The WLS child produces its own result and its authentication list in one call.
                // The SMS side needs several separate steps.
                wlsPageValidResult = DeviceWLSAuthPage.OnNextButton(out wlsAuthList);

                // Called strictly check.
                DeviceAuthPage.SaveData();
                // The check's result is inverted. smsPageValidResult is false exactly when
                // CheckGridViewPassword returns true.
                smsPageValidResult = !DeviceAuthPage.CheckGridViewPassword();
                
                // The combined list is filled, and false returned, only when both child results
                // are false. In any other combination the method returns true and o_deviceAuthList
                // stays empty.
                if (!wlsPageValidResult && !smsPageValidResult)
                {
                    // The SMS list is requested only inside this branch. The WLS list was already
                    // produced by the call above, whatever the outcome.
                    List<DataAccess.Model.DeviceAuthentication> smsAuthList = DeviceAuthPage.GetDeviceAuthInfoList();

                    if (wlsAuthList != null && wlsAuthList.Count > 0)
                    {
                        // WLS entries come first in the output, followed by SMS entries. Null or
                        // empty lists add nothing.
                        o_deviceAuthList.AddRange(wlsAuthList);
                    }
                    
                    if (smsAuthList != null && smsAuthList.Count > 0)
                    {
                        o_deviceAuthList.AddRange(smsAuthList);
                    }

                    validationResult = false;
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }

            return validationResult;
        }

        /// <summary>
        /// Notifies the save data.
        /// </summary>
        public void NotifySMSSaveData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
            try
            {
                // The cross-save runs only when both panels can be in use, that is, in Both or
                // Fiest mode. In the single-type modes the notification is ignored.
                if (this.DisplayAuthType.Equals(Constants_AllAuthDeviceCtrl.DisplayAuthType.Both)
                    || this.DisplayAuthType.Equals(Constants_AllAuthDeviceCtrl.DisplayAuthType.Fiest))
                {
                    // m_AuthInfoSaved is an ordinary field, not kept in ViewState, so it starts
                    // false on every request. Both handlers share it. After either handler has
                    // saved once, any later notification in the same request is ignored, whichever
                    // child sent it.
                    if (!this.m_AuthInfoSaved)
                    {
                        m_AuthInfoSaved = true;
                        // The flag is set before the save. A save that fails part-way therefore
                        // still counts as done for this request, and no retry happens here.
                        DeviceAuthPage.SaveData();
                    }
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Notifies the save data.
        /// </summary>
        public void NotifyWLSSaveData()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());
            try
            {
                // This mirrors NotifySMSSaveData, but it saves the WLS child. It shares the same
                // once-per-request flag.
                if (this.DisplayAuthType.Equals(Constants_AllAuthDeviceCtrl.DisplayAuthType.Both)
                    || this.DisplayAuthType.Equals(Constants_AllAuthDeviceCtrl.DisplayAuthType.Fiest))
                {
                    if (!this.m_AuthInfoSaved)
                    {
                        m_AuthInfoSaved = true;
                        DeviceWLSAuthPage.SaveData();
                    }
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Transits a page to an error page.
        /// </summary>
        /// <param name="i_message">Error message.</param>
        /// <param name="i_isWriteSystemLog">when writes the system log</param>
        /// <param name="i_ex">Exception.</param>
        private void RedirectErrorPage(string i_message, bool i_isWriteSystemLog, Exception i_ex)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceInString());

            // Redirecting depends entirely on the hosting page. If that page does not implement
            // IPageChange, the error has only been traced, and the calling method goes on from its
            // catch block.
            if (this.Page is IPageChange)
            {
                ((IPageChange)this.Page).ChangeErrorPage(i_message, i_isWriteSystemLog, i_ex);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.METHOD, SrvcTrace.TraceOutString());
        }
        #endregion
    }
}
