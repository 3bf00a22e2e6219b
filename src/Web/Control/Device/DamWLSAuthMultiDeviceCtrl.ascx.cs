/*
 * Sets up a user control that shows a paged grid of devices with the credential columns of one
 * authentication type. iniAuthTypeDropDownList fills the type selector, eventSetting hooks the
 * paging navigator, and createGridView binds the data and then calls setVisibleColumn.
 * setVisibleColumn hides every column, has setAuthVisibleColumn swap the credential columns in
 * VisibleColumnList to match CurrentAuthType, and then shows the listed columns. During binding,
 * asp_grvAuthMultiDeviceList_RowDataBound localizes the headers, reapplies the sort style stored
 * in the session, hides the placeholder row, and sets up the test link and the result colour on
 * each row. State shared across these steps includes the ViewState reload flag, VisibleColumnList,
 * CurrentAuthType and the session sort data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Selnevel.ManagementConsole.WebPage;
using Selnevel.ManagementConsole.WebPage.Resource;

using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;

//ここからは手動

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device
{
    public partial class DamWLSAuthMultiDeviceCtrl : System.Web.UI.UserControl
    {
        #region 初期化処理
        /// <summary>
        /// Rebuilds the authentication type selector: a blank entry first, then NTLM, SDL and DA,
        /// and Basic only when the Basic setting is enabled. The entry text comes from localized
        /// resources and each value is the WlsAuthType member name, for example "Ntlm". No
        /// try/finally is used here, so the exit trace is not written if a step throws.
        /// </summary>
        private void iniAuthTypeDropDownList()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());

            // Clearing first keeps repeated calls from adding the same entries twice.
            this.asp_drpAuthTypeSelect.Items.Clear();

            // The blank entry carries Unknown, which RowDataBound treats as "no type chosen" and
            // uses to disable the per-row test link.
            asp_drpAuthTypeSelect.Items.Add(new ListItem(String.Empty, WlsAuthType.Unknown.ToString()));

            asp_drpAuthTypeSelect.Items.Add(new ListItem(resourceManager.GetL10nString(@"AuthenticationName_Ntlm"), WlsAuthType.Ntlm.ToString()));
            asp_drpAuthTypeSelect.Items.Add(new ListItem(resourceManager.GetL10nString(@"AuthenticationName_Sdl"), WlsAuthType.Sdl.ToString()));
            asp_drpAuthTypeSelect.Items.Add(new ListItem(resourceManager.GetL10nString(@"AuthenticationName_DA"), WlsAuthType.Da.ToString()));
            // When Basic is disabled, the selector never offers Basic, so it can't be chosen from
            // this list.
            if (DamSetting.GetEnableBasic())
            {
                asp_drpAuthTypeSelect.Items.Add(new ListItem(resourceManager.GetL10nString(@"AuthenticationName_Basic"), WlsAuthType.Basic.ToString()));
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
        }

        #region


        #region eventSetting

        /// <summary>
        /// Subscribes the paging handler to the navigator. Each call adds another subscription, so
        /// calling it twice would run the handler twice for each page change.
        /// </summary>
        private void eventSetting()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());

            try
            {
                m_pagingNavis.PagingChanged += new EventHandler(asp_pagingNavigator_PagingChanged);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Rethrows after logging so the caller still sees the original exception and
                // stack.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #endregion

        #region createGridView

        /// <summary>
        /// GridViewの作成
        /// </summary>
        private void createGridView()
        {
            // Binds the device list to the grid, sizes it from the paging navigator, picks the
            // visible columns, and fills the per-row controls only when real rows exist.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());

            try
            {
                // The reload flag is set before the data is fetched, so it stays set even when
                // getDataView returns null.
                ViewState[Constants_Common.VIEWSTATE_IS_RELOADLIST] = true;

                DataView view = getDataView();

                // On a null view nothing is rebound and no column, checkbox or button-script work
                // is done.
                if (view != null)
                {
                    // The navigator gets the full row count while the grid gets the page size.
                    // With 45 rows and 20 items per page, the navigator knows about 45 items and
                    // the grid shows 20 rows per page. When only the placeholder row is present,
                    // this count is 1, and RowDataBound then resets it to 0.
                    m_pagingNavis.TotalItems = view.Count;
                    // ItemsPerPage is converted with Convert.ToInt32, so a value that is not
                    // numeric throws here and is logged by the catch below.
                    this.asp_grvAuthMultiDeviceList.PageSize = Convert.ToInt32(m_pagingNavis.ItemsPerPage);

                    this.asp_grvAuthMultiDeviceList.DataSource = view;
                    this.asp_grvAuthMultiDeviceList.DataBind();

                    // 表示対象のカラム情報を設定する。
                    setVisibleColumn();

                    // The && short-circuits, so Rows[0] is read only when the view has rows. A
                    // first row whose device ID label equals the placeholder marker means the list
                    // is really empty, so checkbox and textbox setup are skipped.
                    if ((view.Count != 0) && String.Compare(((Label)asp_grvAuthMultiDeviceList.Rows[0].FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDeviceID)).Text, Constants_Common.string_DummyRow) != 0)
                    {
                        setCheckBox();
                        setGridViewTextBoxValue();
                    }

                    //すべてのデータを処理によって各ボタンの有効／無効を切り替える
                    setCollectiveDataSetButtonScript();
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region 画面制御

        /// <summary>
        /// 一覧画面の表示項目を切り替えます。
        /// </summary>
        private void setVisibleColumn()
        {
            // Shows only the columns in VisibleColumnList, after that list has been brought in
            // line with the current authentication type.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());

            // Every column is hidden first, so credential columns left over from a previously
            // selected type don't stay visible.
            for (int columnNum = 0; columnNum < asp_grvAuthMultiDeviceList.Columns.Count; columnNum++)
            {
                asp_grvAuthMultiDeviceList.Columns[columnNum].Visible = false;
            }

            // This must run before the loop so the list already holds the current type's
            // credential columns.
            setAuthVisibleColumn();

            // Each enum value is cast to a column index, so the grid's column order must match the
            // dt_DeviceColumn values. Enum members not named in the cases stay hidden even if they
            // are in the list.
            foreach (Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn item in VisibleColumnList)
            {
                switch(item)
                {
                    case Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.Check:
                    case Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.DeviceName:
                    case Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.IPAddress:
                    case Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.IPv6Address:
                    case Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.DomainNameNtlm:
                    case Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AccountNameNtlm:
                    case Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.PasswordNtlm:
                    case Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AccountNameSdl:
                    case Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.PasswordSdl:
                    case Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AccountNameDa:
                    case Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.PasswordDa:
                    case Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.DomainNameBasic:
                    case Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AccountNameBasic:
                    case Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.PasswordBasic:
                    case Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.TestAuthentication:
                    case Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.Result:
                        asp_grvAuthMultiDeviceList.Columns[(Int32)item].Visible = true;
                        break;
                }
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// Removes all ten credential columns from VisibleColumnList and adds back only those of
        /// CurrentAuthType. For example, going from Ntlm to Sdl removes DomainNameNtlm,
        /// AccountNameNtlm and PasswordNtlm, and appends AccountNameSdl and PasswordSdl to the end
        /// of the list.
        /// </summary>
        private void setAuthVisibleColumn()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());

            // The list is edited in place and written back at the end, so the change persists
            // however the property stores it.
            List<Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn> list = VisibleColumnList;

            // List.Remove drops only the first match, so each check removes one copy of that
            // column.
            if (list.Contains(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.DomainNameNtlm))
            {
                list.Remove(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.DomainNameNtlm);
            }

            if (list.Contains(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AccountNameNtlm))
            {
                list.Remove(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AccountNameNtlm);
            }

            if (list.Contains(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.PasswordNtlm))
            {
                list.Remove(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.PasswordNtlm);
            }

            if (list.Contains(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AccountNameSdl))
            {
                list.Remove(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AccountNameSdl);
            }

            if (list.Contains(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.PasswordSdl))
            {
                list.Remove(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.PasswordSdl);
            }

            if (list.Contains(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AccountNameDa))
            {
                list.Remove(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AccountNameDa);
            }

            if (list.Contains(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.PasswordDa))
            {
                list.Remove(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.PasswordDa);
            }

            if (list.Contains(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.DomainNameBasic))
            {
                list.Remove(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.DomainNameBasic);
            }

            if (list.Contains(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AccountNameBasic))
            {
                list.Remove(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AccountNameBasic);
            }

            if (list.Contains(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.PasswordBasic))
            {
                list.Remove(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.PasswordBasic);
            }

            // There is no default case: Unknown, or any type not listed here, leaves the list with
            // no credential columns at all.
            switch (CurrentAuthType)
            {
                case WlsAuthType.Ntlm:
                    list.Add(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.DomainNameNtlm);
                    list.Add(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AccountNameNtlm);
                    list.Add(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.PasswordNtlm);
                    break;

                case WlsAuthType.Sdl:
                    list.Add(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AccountNameSdl);
                    list.Add(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.PasswordSdl);
                    break;

                case WlsAuthType.Da:
                    list.Add(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AccountNameDa);
                    list.Add(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.PasswordDa);
                    break;
                case WlsAuthType.Basic:
                    list.Add(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.DomainNameBasic);
                    list.Add(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.AccountNameBasic);
                    list.Add(Constants_WlsAuthMultiDeviceCtrl.dt_DeviceColumn.PasswordBasic);
                    break;

            }
            // Writing the list back is what makes the new column set visible to setVisibleColumn
            // and to later requests.
            VisibleColumnList = list;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
        }

        #endregion

        #endregion
        #region DataBound

        /// <summary>
        /// GridView Row DataBound
        /// </summary>
        protected void asp_grvAuthMultiDeviceList_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            // Runs once for each grid row as it binds. Header rows get localized captions and the
            // stored sort style. Data rows hide the placeholder, set up the test link and colour
            // failed results.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceInString());

            try
            {
                // The Basic domain column is captioned with the server-name resource, unlike the
                // domain columns of the other types.
                if (e.Row.RowType.Equals(DataControlRowType.Header))
                {
                    ((LinkButton)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lnbDeviceNameHeaer)).Text = resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lnbDeviceNameHeader");
                    ((LinkButton)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lnbIPAddressHeader)).Text = resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lnbIPv4AddressHeader");
                    ((LinkButton)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lnbIPv6AddressHeader)).Text = resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lnbIPv6AddressHeader");
                    ((Label)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDomainAuthNetBiosNameHeader)).Text = resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblDomainNameHeader");
                    ((Label)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDomainAuthAccountHeader)).Text = resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblAccountHeader");
                    ((Label)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDomainAuthPasswordHeader)).Text = resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblPasswordHeader");
                    ((Label)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblLocalAuthAccountHeader)).Text = resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblAccountHeader");
                    ((Label)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblLocalAuthPasswordHeader)).Text = resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblPasswordHeader");
                    ((Label)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDAAuthAccountHeader)).Text = resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblAccountHeader");
                    ((Label)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDAAuthPasswordHeader)).Text = resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblPasswordHeader");
                    ((Label)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblBasicAuthDomainNameHeader)).Text = resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblServerNameHeader");
                    ((Label)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblBasicAuthAccountHeader)).Text = resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblAccountHeader");
                    ((Label)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblBasicAuthPasswordHeader)).Text = resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lblPasswordHeader");
                    ((LinkButton)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lnbResultHeader)).Text = resourceManager.GetL10nString("MultiDevceAuthCtrl_asp_lnbAuthResultHeader");

                    //ソートした結果を再適用する。
                    object sortData = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);
                    // The stored sort index selects the header cell that receives the sort CSS
                    // class, so it must still match the grid's column order.
                    if (sortData != null && sortData is SortData)
                    {
                        SortData wkSortData = (SortData)sortData;
                        int intColIndex = wkSortData.SortIndex;
                        e.Row.Cells[intColIndex].CssClass = wkSortData.SortCss;
                    }
                }
                else if (e.Row.RowType.Equals(DataControlRowType.DataRow))
                {
                    // The device ID is read from the row's bound label. It is used both to detect
                    // the placeholder row and as the argument of the test command.
                    string strDeviceID = ((Label)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDeviceID)).Text;

                    // ダミーの場合は表示しない
                    if (String.Compare(strDeviceID, Constants_Common.string_DummyRow) == 0)
                    {
                        // Hiding the placeholder row and zeroing TotalItems overrides the count of
                        // 1 that createGridView set, so the navigator shows no items. This runs
                        // during DataBind, which happens after that count was set, so the 0 is the
                        // value that remains.
                        e.Row.Visible = false;
                        m_pagingNavis.TotalItems = 0;

                        // Returning here skips the test link and result handling, which don't
                        // apply to the placeholder.
                        return;
                    }

                    LinkButton lnbTestAuth = (LinkButton)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lnbTestAuthentication);
                    // The caption is set before the Unknown check, so even a disabled link shows
                    // localized text.
                    lnbTestAuth.Text = resourceManager.GetL10nString("Button_AuthenticationTest");
                    // With no authentication type chosen, the link is disabled and the method
                    // returns before CommandArgument and result colouring, so failed results are
                    // left uncoloured.
                    if (CurrentAuthType.Equals(WlsAuthType.Unknown))
                    {
                        lnbTestAuth.Enabled = false;

                        return;
                    }
                    lnbTestAuth.Enabled = true;

                    // The device ID travels with the link's command, which is how the handler
                    // knows which device to test.
                    lnbTestAuth.CommandArgument = strDeviceID;

                    // 以下、結果によって色を赤く塗る。
                    Label lblAuthResultSort = (Label)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblAuthResultSort);
                    // An empty sort label means the row has no test result yet, so the default
                    // style is kept.
                    if (String.IsNullOrEmpty(lblAuthResultSort.Text))
                    {
                        return;
                    }

                    String strResult = lblAuthResultSort.Text;
                    int intResult = 0;
                    // Text that does not parse as an integer leaves the default style. Any integer
                    // casts to the enum without error, and only LoginFailer and CommFailer switch
                    // the result label to the failure CSS class.
                    if (int.TryParse(strResult, out intResult))
                    {
                        Constants_WlsAuthMultiDeviceCtrl.Result enumResult = (Constants_WlsAuthMultiDeviceCtrl.Result)intResult;
                        if (enumResult.Equals(Constants_WlsAuthMultiDeviceCtrl.Result.LoginFailer) || enumResult.Equals(Constants_WlsAuthMultiDeviceCtrl.Result.CommFailer))
                        {
                            Label lblAuthResult = (Label)e.Row.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblAuthResult);
                            lblAuthResult.CssClass = Constants_WlsAuthMultiDeviceCtrl.FAILER_CSS;
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // ForceRenderExecution で発生する状態だが、
                // 正常処理
                return;
            }
            catch (SrvcDataBaseException ex)
            {
                // Database errors are caught before the general case so they are logged with the
                // service-specific formatter. Both paths then redirect to the error page with the
                // system error message.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.SrvcErrorString(ex));

                // エラー処理
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);

            }
            catch (Exception ex)
            {
                // Any other failure is logged with the general formatter and sent to the same
                // error page.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));

                // エラー処理
                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);

            }
            finally
            {
                // The exit trace is written on every path, including the early returns for the
                // placeholder row, the Unknown type and an empty result.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Detail, SrvcTrace.TraceOutString());
            }
        }

        #endregion
    }
}
