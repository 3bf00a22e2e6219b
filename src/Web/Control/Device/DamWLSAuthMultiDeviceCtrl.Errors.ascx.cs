/*
 * Turns WLS authentication validation errors into on-screen feedback for a control that edits
 * several devices at once. Error types arrive in one of two ways. A single list for the whole
 * control switches on the control-level error labels and returns the matching messages. A table
 * keyed by device ID marks the offending cells in each grid row, then fetches messages once for
 * the union of all devices' errors. Which error types count depends on the currently selected
 * authentication type, and message lists end up as one-column DataTables bound to a summary whose
 * panel is shown only when there are messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Web.UI.WebControls;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device
{
	public partial class DamWLSAuthMultiDeviceCtrl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Set Local authentication specified error.
        /// </summary>
        /// <param name="i_errorTypeList">Error type list</param>
        private List<string> setCollectiveLocalError(List<Constants_Common.WlsErrorType> i_errorTypeList)
        {
            // Shows the control-level label for each local account or local password error in the
            // list. When at least one of those two types is present, it returns the messages
            // DeviceLogic builds for the whole list; otherwise it returns an empty list. The list
            // must not be null, because the foreach dereferences it.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceInString());

            // Stays empty when no local error type is present, so the caller receives an empty
            // list rather than null.
            List<string> returnList = new List<string>();

            // A type listed twice just sets the same label visible again, and types of other
            // authentication methods fall to the default branch and change nothing.
            foreach (Constants_Common.WlsErrorType errortype in i_errorTypeList)
            {
                switch (errortype)
                {
                    // Local account error.
                    case Constants_Common.WlsErrorType.LocalAccountError:
                        this.asp_lblLocalAccountError.Visible = true;
                        break;

                    // Local password error
                    case Constants_Common.WlsErrorType.LocalPasswordError:
                        this.asp_lblLocalPasswordError.Visible = true;
                        break;

                    default:
                        break;
                }
            }

            // The whole input list is passed on, not only the local types. For [LocalAccountError,
            // DAPasswordError] the DA label is not touched, yet both types reach
            // GetWLSAuthInputErrorMessage.
            if (i_errorTypeList.Contains(Constants_Common.WlsErrorType.LocalAccountError) ||
                i_errorTypeList.Contains(Constants_Common.WlsErrorType.LocalPasswordError))
            {

                DeviceLogic deviceLogic = new DeviceLogic();
                returnList = deviceLogic.GetWLSAuthInputErrorMessage(i_errorTypeList);

            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceOutString());
            return returnList;

        }

        /// <summary>
        /// Set DA authentication specified error.
        /// </summary>
        /// <param name="i_errorTypeList">Error type list</param>
        private List<string> setCollectiveDAError(List<Constants_Common.WlsErrorType> i_errorTypeList)
        {
            // Uses the same pattern as the local variant, but for DA account and password errors.
            // Labels are switched on per matching type, and messages are fetched for the full list
            // only when one of the two DA types is present.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceInString());

            List<string> returnList = new List<string>();

            foreach (Constants_Common.WlsErrorType errortype in i_errorTypeList)
            {
                switch (errortype)
                {
                    // DA account error
                    case Constants_Common.WlsErrorType.DAAccountError:
                        this.asp_lblDAAccountError.Visible = true;
                        break;

                    // DA password error
                    case Constants_Common.WlsErrorType.DAPasswordError:
                        this.asp_lblDAPasswordError.Visible = true;
                        break;

                    default:
                        break;
                }
            }

            // For a list holding only BasicAccountError this test fails, so the method returns an
            // empty list even though the input was not empty.
            if (i_errorTypeList.Contains(Constants_Common.WlsErrorType.DAAccountError) ||
                i_errorTypeList.Contains(Constants_Common.WlsErrorType.DAPasswordError))
            {

                DeviceLogic deviceLogic = new DeviceLogic();
                returnList = deviceLogic.GetWLSAuthInputErrorMessage(i_errorTypeList);

            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceOutString());
            return returnList;
        }

        /// <summary>
        /// Set BASIC authentication specified error.
        /// </summary>
        /// <param name="i_errorTypeList">Error type list</param>
        private List<string> setCollectiveBasicError(List<Constants_Common.WlsErrorType> i_errorTypeList)
        {
            // The Basic variant covers three types, adding the domain name error to account and
            // password, and the message lookup runs if any of the three is present.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceInString());

            List<string> returnList = new List<string>();

            foreach (Constants_Common.WlsErrorType errortype in i_errorTypeList)
            {
                switch (errortype)
                {

                    // BASIC auth domain name error
                    case Constants_Common.WlsErrorType.BasicDomainNameError:
                        this.asp_lblBasicDomainNameError.Visible = true;
                        break;

                    // BASIC auth account error
                    case Constants_Common.WlsErrorType.BasicAccountError:
                        this.asp_lblBasicAccountError.Visible = true;
                        break;

                    // BASIC auth password error
                    case Constants_Common.WlsErrorType.BasicPasswordError:
                        this.asp_lblBasicPasswordError.Visible = true;
                        break;

                    default:
                        break;
                }
            }

            // Any one of the three Basic types is enough; the full list, including types from
            // other methods, is then handed to DeviceLogic.
            if (i_errorTypeList.Contains(Constants_Common.WlsErrorType.BasicDomainNameError) ||
                i_errorTypeList.Contains(Constants_Common.WlsErrorType.BasicAccountError) ||
                i_errorTypeList.Contains(Constants_Common.WlsErrorType.BasicPasswordError))
            {

                DeviceLogic deviceLogic = new DeviceLogic();
                returnList = deviceLogic.GetWLSAuthInputErrorMessage(i_errorTypeList);

            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceOutString());
            return returnList;
        }

        /// <summary>
        /// Set error message by authentication method.
        /// </summary>
        private void setGridViewError()
        {
            // Marks errors in each grid row and refreshes the grid's message summary. It reads
            // ErrorTypeTable, which maps a device ID string to that device's list of error types,
            // and interprets it under the authentication type currently selected. Row markers are
            // only ever switched on here, never hidden.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceInString());

            // error list
            Hashtable errortable = this.ErrorTypeTable;
            // Stays empty unless one of the collective checks at the end matches; an empty list
            // makes the final display call hide the summary panel.
            List<string> errMessageList = new List<string>();

            // Holds each error type found in any device's list exactly once, in the order first
            // met while enumerating the Hashtable keys. Hashtable gives no fixed key order, so
            // this order is not fixed either.
            List<Constants_Common.WlsErrorType> unionErrorList = new List<Constants_Common.WlsErrorType>();


            // Currently specified wls authentication type.
            WlsAuthType authType = this.CurrentAuthType;      

            // With a null or empty table, both loops and the message lookup are skipped,
            // errMessageList stays empty and the summary panel is hidden.
            if (errortable != null && errortable.Count > 0)
            {
                // Rows are matched to table entries through the device ID text held in each row's
                // label. A row whose ID has no entry keeps its markers as they are.
                foreach (GridViewRow listRow in asp_grvAuthMultiDeviceList.Rows)
                {
                    if (listRow == null)
                    {
                        continue;
                    }

                    // The FindControl result is cast straight to Label and read, so every row
                    // reaching this point needs the device ID label.
                    string deviceID = ((Label)listRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDeviceID)).Text;
                    

                    // setting error message
                    if (errortable.ContainsKey(deviceID))
                    {
                        // The Hashtable stores values untyped, so the entry is cast back to the
                        // typed list. A null or empty list leaves the row unmarked.
                        List<Constants_Common.WlsErrorType> errorList = (List<Constants_Common.WlsErrorType>)errortable[deviceID];
                        if (errorList != null && errorList.Count > 0)
                        {

                            // Setting error message
                            switch (authType)
                            {
                                // Only the marker setter for the current authentication type runs.
                                // Errors of another method in the same list leave no marker, and
                                // an authentication type outside these four marks nothing.
                                case WlsAuthType.Ntlm:

                                    this.setGridViewDomainError(errorList, listRow);

                                    break;
                                case WlsAuthType.Sdl:

                                    this.setGridViewLocalError(errorList, listRow);
                                    break;

                                case WlsAuthType.Da:

                                    this.setGridViewDAError(errorList, listRow);
                                    break;

                                case WlsAuthType.Basic:

                                    this.setGridViewBasicError(errorList, listRow);
                                    break;
                            }

                        }
                    }
                }

                // The union is built from the table's keys rather than from the grid rows, so a
                // device ID with errors but no row still contributes. Example: A →
                // [LocalAccountError] and B → [LocalAccountError, LocalPasswordError] give a
                // two-entry union, so each type is passed once however many devices share it.
                if (errortable != null && errortable.Count > 0)
                {
                    foreach (string deviceID in errortable.Keys)
                    {
                        // Null or empty device IDs add nothing to the union.
                        if (!string.IsNullOrEmpty(deviceID))
                        {
                            List<Constants_Common.WlsErrorType> errorList = (List<Constants_Common.WlsErrorType>)errortable[deviceID];
                            if (errorList != null && errorList.Count > 0)
                            {
                                foreach (Constants_Common.WlsErrorType error in errorList)
                                {
                                    // The Contains check keeps at most one entry per error type,
                                    // so the list stays short however many devices report the same
                                    // error.
                                    if (!unionErrorList.Contains(error))
                                    {
                                        unionErrorList.Add(error);
                                    }
                                }
                            }
                        }
                    }
                }


                {

                    // union error list
                    DeviceLogic deviceLogic = new DeviceLogic();
                    // Messages are requested once for the whole union, and only when it holds at
                    // least one error type of the selected authentication method. The full union
                    // is passed, including types that belong to other methods.
                    switch (authType)
                    {
                        // The domain group is DomainError, DomainAccountError and
                        // DomainPasswordError, the same three types that setGridViewDomainError
                        // marks in the rows.
                        case WlsAuthType.Ntlm:

                            // domain collective error
                            if (unionErrorList.Contains(Constants_Common.WlsErrorType.DomainError) ||
                                unionErrorList.Contains(Constants_Common.WlsErrorType.DomainAccountError) ||
                                unionErrorList.Contains(Constants_Common.WlsErrorType.DomainPasswordError))
                            {
                                errMessageList = deviceLogic.GetWLSAuthInputErrorMessage(unionErrorList);
                            }
                            

                            break;

                        // Local authentication counts only the account and password types,
                        // matching the two markers setGridViewLocalError sets.
                        case WlsAuthType.Sdl:

                            // local collective error
                            if (unionErrorList.Contains(Constants_Common.WlsErrorType.LocalAccountError) ||
                                unionErrorList.Contains(Constants_Common.WlsErrorType.LocalPasswordError))
                            {
                                errMessageList = deviceLogic.GetWLSAuthInputErrorMessage(unionErrorList);
                            }
                            break;

                        // Under DA authentication a union holding only local or domain types fails
                        // this test, and no message is produced.
                        case WlsAuthType.Da:

                            // DA collective error
                            if (unionErrorList.Contains(Constants_Common.WlsErrorType.DAAccountError) ||
                                unionErrorList.Contains(Constants_Common.WlsErrorType.DAPasswordError))
                            {
                                errMessageList = deviceLogic.GetWLSAuthInputErrorMessage(unionErrorList);
                            }

                            break;

                        // The three Basic types match the markers of setGridViewBasicError. A
                        // union of only DA types under Basic authentication yields no message,
                        // even though devices reported errors.
                        case WlsAuthType.Basic:

                            // basic collective error
                            if (unionErrorList.Contains(Constants_Common.WlsErrorType.BasicDomainNameError) ||
                                unionErrorList.Contains(Constants_Common.WlsErrorType.BasicAccountError) ||
                                unionErrorList.Contains(Constants_Common.WlsErrorType.BasicPasswordError))
                            {
                                errMessageList = deviceLogic.GetWLSAuthInputErrorMessage(unionErrorList);
                            }
                            break;
                    }

                }
            }


            // Reached on every path, including a null table, so an empty message list reliably
            // hides the grid summary panel.
            this.dispGridViewErrorMessage(errMessageList);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Set domain certification error contents in Grid View.
        /// </summary>
        /// <param name="i_errorTypeList">Error List</param>
        /// <param name="i_row">Grid View row</param>
        private void setGridViewDomainError(List<Constants_Common.WlsErrorType> i_errorTypeList, GridViewRow i_row)
        {
            // Looks up the three domain marker labels in the given row. For each matching domain
            // error type, it sets the localized error flag text and shows the label. Other types
            // are ignored, and a repeated type just repeats the same assignment.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceInString());

            // error flag label
            Label asp_lblErrorDomain = (Label)i_row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDomainAuthNetBiosNameError);
            Label asp_lblErrorAccount = (Label)i_row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDomainAuthAccountError);
            Label asp_lblErrorPassword = (Label)i_row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDomainAuthPasswordError);

            foreach (Constants_Common.WlsErrorType errortype in i_errorTypeList)
            {
                switch (errortype)
                {
                    // domain error
                    case Constants_Common.WlsErrorType.DomainError:
                        // Every marker receives the same flag text, so markers differ only by the
                        // cell whose label they occupy.
                        asp_lblErrorDomain.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
                        asp_lblErrorDomain.Visible = true;
                        break;

                    // domain account error
                    case Constants_Common.WlsErrorType.DomainAccountError:
                        asp_lblErrorAccount.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
                        asp_lblErrorAccount.Visible = true;
                        break;

                    // domain password error
                    case Constants_Common.WlsErrorType.DomainPasswordError:
                        asp_lblErrorPassword.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
                        asp_lblErrorPassword.Visible = true;
                        break;

                    default:
                        break;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Set Local certification error contents in Grid View.
        /// </summary>
        /// <param name="i_errorTypeList">Error List</param>
        /// <param name="i_row">Grid View row</param>
        private void setGridViewLocalError(List<Constants_Common.WlsErrorType> i_errorTypeList, GridViewRow i_row)
        {
            // The local counterpart has two markers, account and password. Its flag text comes
            // from the same resource key that all four row marker setters in this control use.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceInString());

            // error flag label
            Label asp_lblErrorAccount = (Label)i_row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lbLocalAuthAccountError);
            Label asp_lblErrorPassword = (Label)i_row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblLocalAuthPasswordError);

            foreach (Constants_Common.WlsErrorType errortype in i_errorTypeList)
            {
                switch (errortype)
                {
                    // Only the two local types match; domain, DA or Basic types in the same list
                    // fall through to the default branch.
                    case Constants_Common.WlsErrorType.LocalAccountError:
                        asp_lblErrorAccount.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
                        asp_lblErrorAccount.Visible = true;
                        break;

                    case Constants_Common.WlsErrorType.LocalPasswordError:
                        asp_lblErrorPassword.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
                        asp_lblErrorPassword.Visible = true;
                        break;

                    default:
                        break;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Set DA certification error contents in Grid View.
        /// </summary>
        /// <param name="i_errorTypeList">Error List</param>
        /// <param name="i_row">Grid View row</param>
        private void setGridViewDAError(List<Constants_Common.WlsErrorType> i_errorTypeList, GridViewRow i_row)
        {
            // The DA counterpart marks the account and password cells of one row, using labels
            // found by their constant IDs before the loop.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceInString());

            // error flag label
            Label asp_lblErrorAccount = (Label)i_row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDAAuthAccountError);
            Label asp_lblErrorPassword = (Label)i_row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDAAuthPasswordError);

            foreach (Constants_Common.WlsErrorType errortype in i_errorTypeList)
            {
                switch (errortype)
                {
                    // Each DA type switches on only its own cell's marker, so a row with just a
                    // password error shows a single flag.
                    case Constants_Common.WlsErrorType.DAAccountError:
                        asp_lblErrorAccount.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
                        asp_lblErrorAccount.Visible = true;
                        break;

                    case Constants_Common.WlsErrorType.DAPasswordError:
                        asp_lblErrorPassword.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
                        asp_lblErrorPassword.Visible = true;
                        break;

                    default:
                        break;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Set basic certification error contents in Grid View.
        /// </summary>
        /// <param name="i_errorTypeList">Error List</param>
        /// <param name="i_row">GridView row</param>
        private void setGridViewBasicError(List<Constants_Common.WlsErrorType> i_errorTypeList, GridViewRow i_row)
        {
            // The Basic counterpart has three markers: domain name, account and password, matching
            // the three Basic error types.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceInString());
            // error flag label
            Label asp_lblErrorDomain = (Label)i_row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblBasicAuthDomainNameError);
            Label asp_lblErrorAccount = (Label)i_row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblBasicAuthAccountError);
            Label asp_lblErrorPassword = (Label)i_row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblBasicAuthPasswordError);

            foreach (Constants_Common.WlsErrorType errortype in i_errorTypeList)
            {
                switch (errortype)
                {
                    // The Basic domain name error has its own marker, separate from the NTLM
                    // domain label used by setGridViewDomainError.
                    case Constants_Common.WlsErrorType.BasicDomainNameError:
                        asp_lblErrorDomain.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
                        asp_lblErrorDomain.Visible = true;
                        break;

                    case Constants_Common.WlsErrorType.BasicAccountError:
                        asp_lblErrorAccount.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
                        asp_lblErrorAccount.Visible = true;
                        break;

                    case Constants_Common.WlsErrorType.BasicPasswordError:
                        asp_lblErrorPassword.Text = this.resourceManager.GetL10nString("Validaltion_Error_Flag");
                        asp_lblErrorPassword.Visible = true;
                        break;

                    default:
                        break;
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceOutString());

        }

        /// <summary>
        /// Display certification panel.
        /// </summary>
        /// <param name="i_errMessageList">Certification Error Message list</param>
        private void dispCollectionErrorMessage(List<string> i_errMessageList)
        {
            // Binds the messages to the control-level summary and shows its panel. A null or empty
            // list hides the panel without touching the summary's data source.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceInString());

            try
            {
                if (i_errMessageList != null && i_errMessageList.Count > 0)
                {
                    // A single string column is enough, because each message becomes one row of
                    // the bound table.
                    DataTable errorPanelTable = new DataTable();
                    errorPanelTable.Columns.Add(new DataColumn(Constants_WlsAuthMultiDeviceCtrl.COLUMN_VALIDATION_ERRORMESSAGE, typeof(string)));

                    foreach (String errorMessage in i_errMessageList)
                    {
                        // Null entries are dropped after the count check. For example, [null] has
                        // Count 1, so it binds an empty table yet still shows the panel.
                        if (errorMessage != null)
                        {
                            DataRow errorRow = errorPanelTable.NewRow();
                            errorRow[Constants_WlsAuthMultiDeviceCtrl.COLUMN_VALIDATION_ERRORMESSAGE] = errorMessage;
                            errorPanelTable.Rows.Add(errorRow);
                        }
                    }

                    // Binding happens before the panel is made visible, so the summary already
                    // holds the new rows when the panel appears.
                    this.asp_lptValAuthInfoInputSummary.DataSource = errorPanelTable;
                    this.asp_lptValAuthInfoInputSummary.DataBind();
                    this.asp_pnlValAuthInfoInput.Visible = true;
                }
                else
                {
                    this.asp_pnlValAuthInfoInput.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are traced and rethrown with a bare throw, which keeps the original
                // stack trace. The finally block still writes the exit trace.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCEPTION, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Display check error message.
        /// </summary>
        /// <param name="i_errMessageList">Error message list</param>
        private void dispGridViewErrorMessage(List<string> i_errMessageList)
        {
            // Performs the same table building and binding as the control-level display, but
            // targets the grid summary and its panel. setGridViewError always ends by calling it.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceInString());

            try
            {
                if (i_errMessageList != null && i_errMessageList.Count > 0)
                {
                    DataTable table = new DataTable();
                    table.Columns.Add(new DataColumn(Constants_WlsAuthMultiDeviceCtrl.COLUMN_VALIDATION_ERRORMESSAGE, typeof(string)));

                    foreach (String errorMessage in i_errMessageList)
                    {
                        // As with the control-level summary, null messages are skipped while the
                        // panel visibility follows the unfiltered count.
                        if (errorMessage != null)
                        {
                            DataRow row = table.NewRow();
                            row[Constants_WlsAuthMultiDeviceCtrl.COLUMN_VALIDATION_ERRORMESSAGE] = errorMessage;
                            table.Rows.Add(row);
                        }
                    }

                    this.asp_lptValGridViewAuthInfoInputSummary.DataSource = table;
                    this.asp_lptValGridViewAuthInfoInputSummary.DataBind();
                    this.asp_pnlValGridViewAuthInfoInput.Visible = true;
                }
                else
                {
                    // An empty or null message list hides the grid summary panel, which is how
                    // setGridViewError clears it when no collective check matched.
                    this.asp_pnlValGridViewAuthInfoInput.Visible = false;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCEPTION, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Set wls error panel visible/invisible.
        /// </summary>
        /// <param name="i_bool">visible setting</param>
        public void VisibleErrorPanel(bool i_bool)
        {
            // Only the grid summary panel is toggled. The control-level panel set by
            // dispCollectionErrorMessage keeps its state, and the bound data is not changed.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceInString());

            try
            {
                this.asp_pnlValGridViewAuthInfoInput.Visible = i_bool;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCEPTION, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.PROCESS, SrvcTrace.TraceOutString());
            }
        }
	}
}
