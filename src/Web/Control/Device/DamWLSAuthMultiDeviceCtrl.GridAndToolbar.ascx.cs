/*
 * Handles the device grid and toolbar of a control that edits wireless authentication settings for
 * many devices at once. Row commands either run a test authentication for one device, recording a
 * per-auth-type result and validation errors, or change the sort held in session and return to the
 * first page. Both paging and row commands call saveData before acting. Grid text boxes are
 * refilled from DeviceAuthenticationTable for CurrentAuthType, with stored passwords shown as
 * DummyPassword. Checkbox selection lives in session under m_sessionkey plus session_CheckList:
 * selectAll writes it, setCheckBox reapplies it to visible rows, and checkAnyPages compares it
 * with the current page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.WebPage.Resource;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.PagingNavigator;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Framework.UI.PluginUiControl.ToolBar;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device
{
    public partial class DamWLSAuthMultiDeviceCtrl : UserControl
    {
        #region event methods

        /// <summary>
        /// ボタンクリック時イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void asp_grvAuthMultiDeviceList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The matching trace-out entry is written in the finally block, so it is logged even
            // when an exception sends the user to the error page.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // saveData runs before the command argument is checked, so it is called for every row
            // command, including ones that end up doing nothing.
            try
            {
                /// データの保存
                saveData();

                /// CommandArgumentが取得できているか
                if (!string.IsNullOrEmpty((string)e.CommandArgument))
                {
                    // Only the test-authentication command gets its own handling. Any other
                    // command name with a non-empty argument falls to the else branch and is
                    // treated as a sort request.
                    if (String.Compare(e.CommandName, Constants_WlsAuthMultiDeviceCtrl.Command_TestAuth) == 0)
                    {
                        /// 選択されているデバイスIDを取得
                        if (e.CommandArgument != null)
                        {
                            // A non-numeric argument makes long.Parse throw, which is caught below
                            // and sends the user to the system error page. IDs of zero or less are
                            // ignored without any change.
                            long deviceID = long.Parse(e.CommandArgument.ToString());

                            /// デバイスIDが0より大きい場合は処理続行
                            if (deviceID > 0)
                            {
                                /// 認証結果リストを取得
                                Dictionary<string, Dictionary<int, int>> authResultList = AuthResultList;

                                // AuthResultList and DeviceAuthenticationTable are both keyed by
                                // the device ID as a string, so the parsed long is turned back
                                // into text for each lookup. A device missing from the result list
                                // is skipped without any change.
                                if (authResultList.ContainsKey(deviceID.ToString()))
                                {
                                    Dictionary<int, int> tempValue = authResultList[deviceID.ToString()];

                                    // Results are stored in the inner dictionary under the integer
                                    // value of CurrentAuthType, so one device can keep a separate
                                    // result per auth type. Nothing is recorded while that type is
                                    // Unknown.
                                    WlsAuthType authType = CurrentAuthType;

                                    if (!authType.Equals(WlsAuthType.Unknown))
                                    {
                                        /// チェック中の値を保存
                                        tempValue[(int)authType] = (int)Constants_Common.TestAuthResult.Checking;

                                        /// 選択されているデータセットを取得
                                        Hashtable deviceAuthenticationTable = DeviceAuthenticationTable;

                                        // The entry has already been marked Checking before this
                                        // point. It stays Checking if the device has no
                                        // authentication entry, fails validation, has the
                                        // auth-type flag set, or gets a result the switch below
                                        // does not handle.
                                        if (deviceAuthenticationTable.ContainsKey(deviceID.ToString()))
                                        {
                                            DeviceAuthentication deviceAuthEntry = (DeviceAuthentication)deviceAuthenticationTable[deviceID.ToString()];

                                            /// エラーリストを取得
                                            Hashtable errorHash = ErrorTypeTable;

                                            /// データの入力値チェック
                                            DeviceLogic deviceLogic = new DeviceLogic();

                                            // errorEntry stays null when no auth type is selected,
                                            // so the null test further down would let the check
                                            // proceed; UnselectAuthTypeErrorFlag is what stops it
                                            // in that case.
                                            List<Constants_Common.WlsErrorType> errorEntry = null;

                                            /// ラジオボタンが未選択の場合
                                            if (deviceAuthEntry.UseNowAuthType == WlsAuthType.Unknown)
                                            {
                                                UnselectAuthTypeErrorFlag = true;

                                            }
                                            else
                                            {
                                                // Validation runs on the device's stored entry, and
                                                // a non-empty result blocks the authentication
                                                // attempt below.
                                                errorEntry = deviceLogic.ValidateWlsInputAuthInfo_Task(deviceAuthEntry);

                                                List<Constants_Common.WlsErrorType> errorList = new List<Constants_Common.WlsErrorType>();

                                                if (errorHash.ContainsKey(deviceID.ToString()))
                                                {
                                                    errorList = (List<Constants_Common.WlsErrorType>)errorHash[deviceID.ToString()];
                                                }

                                                // The new errors are merged by updateErrorTypeList,
                                                // together with the device's UseNowAuthType, into
                                                // the list already stored for this device. A device
                                                // with no stored list starts from an empty one, and
                                                // the merged list is written back under the same
                                                // key.
                                                updateErrorTypeList(errorEntry, deviceAuthEntry.UseNowAuthType, ref errorList);

                                                errorHash[deviceID.ToString()] = errorList;
                                            }


                                            // Authentication is attempted only when
                                            // UnselectAuthTypeErrorFlag is false and this
                                            // validation pass found no errors.
                                            if (!UnselectAuthTypeErrorFlag)
                                            {
                                                if (errorEntry == null || errorEntry.Count == 0)
                                                {
                                                    /// 認証チェック
                                                    Constants_Common.TestAuthResult result = deviceLogic.AuthenticationCheck(deviceAuthEntry);

                                                    /// 一件一件
                                                    switch (result)
                                                    {
                                                        // Each handled outcome overwrites the Checking value
                                                        // with the matching result code; for example an
                                                        // AccountError result stores the integer of
                                                        // AccountError under the current auth type.
                                                        case Constants_Common.TestAuthResult.Success:
                                                            tempValue[(int)authType] = (int)Constants_Common.TestAuthResult.Success;
                                                            break;
                                                        case Constants_Common.TestAuthResult.AccountError:
                                                            tempValue[(int)authType] = (int)Constants_Common.TestAuthResult.AccountError;
                                                            break;
                                                        case Constants_Common.TestAuthResult.AuthenticationFailure:
                                                            tempValue[(int)authType] = (int)Constants_Common.TestAuthResult.AuthenticationFailure;
                                                            break;
                                                    }
                                                }
                                            }

                                            // The error table is assigned back through its
                                            // property, so the property setter receives the
                                            // updated hashtable.
                                            ErrorTypeTable = errorHash;
                                        }

                                        // The result dictionary is written back even when the
                                        // device had no authentication entry, in which case it
                                        // keeps the Checking value. Reassigning AuthResultList
                                        // runs the property setter with the updated collection.
                                        authResultList[deviceID.ToString()] = tempValue;
                                        AuthResultList = authResultList;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        //ソート処理
                        SortFunction sort = new SortFunction();

                        // Sort state is read from session under m_sessionkey plus
                        // SESSION_SORT_DATA. If nothing of type SortData is stored there, the sort
                        // is left unchanged, but paging is still reset.
                        object sortData =
                            SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, this.Page);

                        if (sortData != null
                            && sortData is SortData)
                        {
                            var tempData = (SortData)sortData;

                            // The command argument is converted to an Int32 and passed with the
                            // command name to SortFunction.Change, which updates the SortData
                            // value by reference. A non-numeric argument throws and ends on the
                            // error page.
                            sort.Change(Convert.ToInt32(e.CommandArgument.ToString()), e.CommandName, ref tempData);

                            // Whether or not sort data was found, the grid and navigator are then
                            // reset to the first page. The grid's PageIndex is zero-based and the
                            // navigator's CurrentPage one-based, so 0 and 1 name the same page.
                            SessionAccesser.SetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, tempData, this.Page);
                        }

                        /// グリッドビューページングをリセット
                        asp_grvAuthMultiDeviceList.PageIndex = 0;

                        // ページング情報をリセット
                        m_pagingNavis.CurrentPage = 1;
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                /// ここではログを記録しない
            }
            catch (SrvcDataBaseException ex)
            {
                // Database errors and all other exceptions are logged with different formatters,
                // but both redirect to the system error page. A ThreadAbortException, which
                // ASP.NET raises when a response is ended, as by Response.Redirect, is swallowed
                // above without logging.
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
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ページ番号が変化した場合の動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void asp_pagingNavigator_PagingChanged(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                // Only events raised by a PagingNavigator are handled; anything else leaves the
                // grid page unchanged.
                if (sender is PagingNavigator)
                {
                    // 入力途中のデータを退避
                    saveData();

                    // The navigator counts from 1 and the grid from 0, so navigator page 3 becomes
                    // PageIndex 2. A CurrentPage of 0 leaves the grid's page as it was, though
                    // saveData has already run.
                    if (((PagingNavigator)sender).CurrentPage != 0)
                    {
                        // 表示ページごとにGridViewにページ番号を反映（実際のページ番号-1）
                        this.asp_grvAuthMultiDeviceList.PageIndex = ((PagingNavigator)sender).CurrentPage - 1;
                    }
                }
            }
            catch (SrvcDataBaseException ex)
            {
                // Exceptions are logged and redirect to the system error page, as in the row
                // command handler.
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
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region data set method
        /// <summary>
        /// GridViewのテキストボックスにデータセット
        /// </summary>
        private void setGridViewTextBoxValue()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // Only the fields of the currently selected auth type are filled. Rows whose device ID
            // is not a key of DeviceAuthenticationTable, or whose entry has no settings for that
            // type, are left as they are.
            Hashtable deviceAuthTable = DeviceAuthenticationTable;

            WlsAuthType authType = CurrentAuthType;

            //反復処理
            foreach (GridViewRow aGridRow in asp_grvAuthMultiDeviceList.Rows)
            {
                if (aGridRow != null)
                {
                    /// デバイスIDを取得
                    String deviceID = ((Label)aGridRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDeviceID)).Text;

                    DeviceAuthentication deviceAuthEntry = new DeviceAuthentication();

                    /// データがあるもののみ
                    if (deviceAuthTable.ContainsKey(deviceID))
                    {
                        deviceAuthEntry = (DeviceAuthentication)deviceAuthTable[deviceID];

                        /// 各設定ごと
                        switch (authType)
                        {
                            case WlsAuthType.Ntlm:
                                if (deviceAuthEntry.AuthNtlm == null)
                                {
                                    // continue here applies to the enclosing foreach, so it skips
                                    // to the next grid row rather than just leaving the switch.
                                    continue;
                                }

                                TextBox domainAuthNetBiosName = (TextBox)aGridRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtDomainAuthNetBiosName);
                                TextBox domainAuthAccount = (TextBox)aGridRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtDomainAuthAccount);
                                TextBox domainAuthPassword = (TextBox)aGridRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtDomainAuthPassword);

                                // Null or empty stored values become empty text boxes.
                                string netBiosValue = string.Empty;
                                string accountValue = string.Empty;
                                string passwordValue = string.Empty;

                                if (!string.IsNullOrEmpty(deviceAuthEntry.AuthNtlm.NetBios))
                                {
                                    netBiosValue = deviceAuthEntry.AuthNtlm.NetBios;
                                }

                                if (!string.IsNullOrEmpty(deviceAuthEntry.AuthNtlm.Account))
                                {
                                    accountValue = deviceAuthEntry.AuthNtlm.Account;
                                }

                                if (!string.IsNullOrEmpty(deviceAuthEntry.AuthNtlm.Password))
                                {
                                    // The real password is never written to the page. A stored
                                    // non-empty password is shown as DummyPassword, and an empty
                                    // one as an empty value.
                                    passwordValue = DummyPassword;
                                }

                                domainAuthNetBiosName.Text = netBiosValue;
                                domainAuthAccount.Text = accountValue;
                                // The password goes through the HTML attribute named by
                                // HTML_ATTRIBUTES_VALUE rather than the Text property, since a
                                // TextBox in password mode does not render its Text.
                                domainAuthPassword.Attributes.Add(Constants_WlsAuthMultiDeviceCtrl.HTML_ATTRIBUTES_VALUE, passwordValue);


                                break;

                            case WlsAuthType.Sdl:

                                if (deviceAuthEntry.AuthSdl == null)
                                {
                                    continue;
                                }

                                TextBox localAuthAccount = (TextBox)aGridRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtLocalAuthAccount);
                                TextBox localAuthPassword = (TextBox)aGridRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtLocalAuthPassword);

                                accountValue = string.Empty;
                                passwordValue = string.Empty;

                                if (!string.IsNullOrEmpty(deviceAuthEntry.AuthSdl.Account))
                                {
                                    accountValue = deviceAuthEntry.AuthSdl.Account;
                                }

                                if (!string.IsNullOrEmpty(deviceAuthEntry.AuthSdl.Password))
                                {
                                    passwordValue = DummyPassword;
                                }

                                localAuthAccount.Text = accountValue;
                                localAuthPassword.Attributes.Add(Constants_WlsAuthMultiDeviceCtrl.HTML_ATTRIBUTES_VALUE, passwordValue);

                                break;

                            case WlsAuthType.Da:

                                // The Da auth type reads its values from the AuthCpca settings of
                                // the entry.
                                if (deviceAuthEntry.AuthCpca == null)
                                {
                                    continue;
                                }

                                TextBox DAAuthAccount = (TextBox)aGridRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtDAAuthAccount);
                                TextBox DAAuthPassword = (TextBox)aGridRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtDAAuthPassword);

                                accountValue = string.Empty;
                                passwordValue = string.Empty;

                                if (!string.IsNullOrEmpty(deviceAuthEntry.AuthCpca.Account))
                                {
                                    accountValue = deviceAuthEntry.AuthCpca.Account;
                                }

                                if (!string.IsNullOrEmpty(deviceAuthEntry.AuthCpca.Password))
                                {
                                    passwordValue = DummyPassword;
                                }

                                DAAuthAccount.Text = accountValue;
                                DAAuthPassword.Attributes.Add(Constants_WlsAuthMultiDeviceCtrl.HTML_ATTRIBUTES_VALUE, passwordValue);

                                break;

                            case WlsAuthType.Basic:
                                if (deviceAuthEntry.AuthBasic == null)
                                {
                                    continue;
                                }

                                // Basic fills three boxes (domain, account and password), like
                                // Ntlm, while Sdl and Da fill only account and password.
                                TextBox basicAuthDomainName = (TextBox)aGridRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtBasicAuthDomainName);
                                TextBox basicAuthAccount = (TextBox)aGridRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtBasicAuthAccount);
                                TextBox basicAuthPassword = (TextBox)aGridRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtBasicAuthPassword);

                                string domainValue = string.Empty;
                                accountValue = string.Empty;
                                passwordValue = string.Empty;

                                if (!string.IsNullOrEmpty(deviceAuthEntry.AuthBasic.Domain))
                                {
                                    domainValue = deviceAuthEntry.AuthBasic.Domain;
                                }

                                if (!string.IsNullOrEmpty(deviceAuthEntry.AuthBasic.Account))
                                {
                                    accountValue = deviceAuthEntry.AuthBasic.Account;
                                }

                                if (!string.IsNullOrEmpty(deviceAuthEntry.AuthBasic.Password))
                                {
                                    passwordValue = DummyPassword;
                                }

                                basicAuthDomainName.Text = domainValue;
                                basicAuthAccount.Text = accountValue;
                                basicAuthPassword.Attributes.Add(Constants_WlsAuthMultiDeviceCtrl.HTML_ATTRIBUTES_VALUE, passwordValue);

                                break;
                            // Any other auth type, including Unknown, leaves the row's text boxes
                            // untouched.
                            default:
                                break;
                        }
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        #endregion

        #region script
        /// <summary>
        /// 一括設定ボタンにスクリプトをセット
        /// </summary>
        private void setCollectiveDataSetButtonScript()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // The click script built by DamUIUtility.GetSetAllDevicePassWordScript is attached
            // only when checkAnyPages reports a mismatch with the current page. Its message comes
            // from the localized DeviceAuth_SetAllData_OtherPage_Message resource.
            if (checkAnyPages())
            {
                asp_lnbCollectiveDataSet.Attributes.Add(Constants_Common.JS_ONCLICK,
                                                        DamUIUtility.GetSetAllDevicePassWordScript(resourceManager.GetL10nString("DeviceAuth_SetAllData_OtherPage_Message")));
            }
            else
            {
                // Attributes.Clear removes every attribute on the link, not just the click script,
                // so any other attribute set on it earlier is dropped as well.
                asp_lnbCollectiveDataSet.Attributes.Clear();
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// チェックボックス保管用リストの内容がDB内のレコード数とあっていないかチェック
        /// </summary>
        /// <returns>
        /// true：ページをまたいで入力済みのデータがある
        /// false：現在のページのみ入力されている状態、もしくはなにも入力されていない状態
        /// </returns>
        private bool checkAnyPages()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            // Only counts are compared, not which IDs are checked. With 5 IDs in the session list
            // and 3 boxes checked on this page the result is true, while 2 in session and 2
            // checked gives false even if they are different devices.
            bool anyPage = false;

            int tempCount = 0;

            // 表示ページのグリッドビューを反復処理
            foreach (GridViewRow aGridRow in asp_grvAuthMultiDeviceList.Rows)
            {
                /// チェック状態を取得
                if (aGridRow != null)
                {
                    bool tempVal = ((CheckBox)aGridRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_chbButton)).Checked;
                    if (tempVal)
                    {
                        tempCount++;
                    }
                }
            }

            // セッションの変数を取得
            object sessionValue = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);

            List<string> temp = new List<string>();

            // A missing or differently typed session value counts as an empty list, so any checked
            // box on the page then makes the result true.
            if (sessionValue != null && sessionValue is List<string>)
            {
                temp = (List<string>)sessionValue;
            }


            // 現在のページでチェックされた数がセッション変数内の件数と異なる場合
            if (!temp.Count.Equals(tempCount))
            {
                // レコードがあっていないのでtrueを返す
                anyPage = true;
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());

            return anyPage;

        }

        #endregion

        #region Event methods

        /// <summary>
        /// 全選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void selectAllButton_ClickEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // Both toolbar handlers delegate to selectAll: true selects every device in
            // SelectDeviceList, and false clears the selection.
            this.selectAll(true);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 全解除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clearAllButton_ClickEvent(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            this.selectAll(false);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        #endregion
        #region method
        /// <summary>
        /// ツールバーの設定
        /// </summary>
        private void settingToolbar()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // An empty ToolbarItemList hides the toolbar. Otherwise buttons are added in list
            // order, and item types not covered by the switch are ignored.
            if (ToolbarItemList.Count > 0)
            {
                asp_toolBar.Visible = true;

                foreach (var tempItemType in ToolbarItemList)
                {
                    switch (tempItemType)
                    {
                        case Constants_WlsAuthMultiDeviceCtrl.ToolbarItemType.Separator:
                            Separator separator;
                            // 区切り線
                            separator = Separator.Instance;
                            asp_toolBar.AddButton(separator);
                            break;

                        // The select-all and clear-all buttons are wired to handlers in this file,
                        // with captions from the localized ToolBar_SelectAll and ToolBar_ClearAll
                        // resources.
                        case Constants_WlsAuthMultiDeviceCtrl.ToolbarItemType.SelectAll:
                            /// 全選択
                            asp_toolBar.AddButton(new ToolBarButton(
                                Constants_Common.TOOLBAR_SELECTALL,
                                resourceManager.GetL10nString("ToolBar_SelectAll"),
                                this.selectAllButton_ClickEvent));
                            break;
                        case Constants_WlsAuthMultiDeviceCtrl.ToolbarItemType.ClearAll:
                            /// 全解除
                            asp_toolBar.AddButton(new ToolBarButton(
                                Constants_Common.TOOLBAR_CLEARALL,
                                resourceManager.GetL10nString("ToolBar_ClearAll"),
                                this.clearAllButton_ClickEvent));
                            break;
                    }
                }
            }
            else
            {
                /// ツールバーを非表示にする
                asp_toolBar.Visible = false;
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 選択件数変更
        /// </summary>
        /// <param name="i_checkState">チェックの状態</param>
        private void selectAll(bool i_checkState)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            // Edited values from the collective inputs and then the grid are saved, and
            // NotifySaveData is raised when subscribed, all before the check list in session is
            // replaced.
            try
            {
                /// 一括設定で入力された内容を保存
                saveCollectiveInputAuthInfo();

                /// グリッドビューで入力された内容を保存
                saveGridViewInputAuthInfo();

                // NotifySaveData is invoked only when something has subscribed to it, so a null
                // delegate is never called.
                if (NotifySaveData != null)
                {
                    /// 編集中のデータをデバイス管理へ渡す
                    this.NotifySaveData();
                }

                //セッション保存用変数
                List<string> tmpDevIDList = new List<string>();

                //全選択の場合
                if (i_checkState)
                {
                    //現在選択されているデバイス
                    Hashtable tempSelectDevice = SelectDeviceList;

                    // When selecting all, the check list is built from every non-null key of
                    // SelectDeviceList converted to a string, so it can cover devices beyond the
                    // visible rows. A null or empty SelectDeviceList yields an empty list.
                    if (tempSelectDevice != null
                        && tempSelectDevice.Count > 0)
                    {
                        //デバイスIDを格納
                        foreach (object key in tempSelectDevice.Keys )
                        {
                            if (key != null)
                            {
                                 tmpDevIDList.Add(key.ToString());
                            }
                        }
                    }
                }
                // The session list is replaced outright. Clearing stores an empty list, and
                // selecting stores the fresh key list, discarding any earlier individual
                // selections.
                SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, tmpDevIDList, this.Page);

                tmpDevIDList = null;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));

                RedirectErrorPage(PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// チェック状態をチェックボックスにセットする
        /// </summary>
        private void setCheckBox()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());

            try
            {
                /// セッション情報をとりだす
                object sessionValue = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);

                List<string> tempCheckList = new List<string>();

                if (sessionValue != null && sessionValue is List<string>)
                {
                    tempCheckList = (List<string>)sessionValue;
                }

                // Rows are only ever checked here, never unchecked. A device ID absent from the
                // session list keeps whatever state its checkbox already has, and an empty or
                // missing list changes nothing.
                if (tempCheckList.Count != 0)
                {
                    //表示ページのグリッドビューを反復処理
                    foreach (GridViewRow checkBoxGridRow in asp_grvAuthMultiDeviceList.Rows)
                    {
                        if (checkBoxGridRow != null)
                        {
                            ///デバイスIDを取得
                            String deviceID = ((Label)checkBoxGridRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDeviceID)).Text;

                            /// 取得したデバイスIDがリスト内に存在すれば
                            if (tempCheckList.Contains(deviceID))
                            {
                                /// 対象のデバイスにチェックを入れる
                                ((CheckBox)checkBoxGridRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_chbButton)).Checked = true;
                            }
                        }
                    }
                }
                tempCheckList = null;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));

                // Unlike the other handlers in this file, errors here are logged and rethrown for
                // the caller to handle rather than redirected to the error page.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }
        #endregion
    }
}
