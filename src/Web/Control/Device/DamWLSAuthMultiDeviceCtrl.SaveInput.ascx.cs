/*
 * Saves what the user typed into a multi-device authentication settings control, and restores
 * password placeholders for it. saveData runs the steps in a fixed order: it stores the grid's
 * check-box state in session, then the collective (apply-to-all) input into
 * InputDeviceAuthentication, then each grid row's input into DeviceAuthenticationTable, and
 * finally raises NotifySaveData. CurrentAuthType selects which one of the Ntlm, Sdl, Da or Basic
 * branches is read and written in every method. Stored passwords are not written back to the page;
 * a DummyPassword placeholder stands in for them, and on save a box still holding that placeholder
 * keeps the stored password. getDataView builds the grid's data once and reuses it through
 * m_cacheDataView.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.ListForm;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;  //第7世代対応 Add


namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device {
    /// <summary>
    /// 認証設定最大２台までの認証設定画面(共通)のサーバ処理を記載したクラスです。
    /// </summary>
    public partial class DamWLSAuthMultiDeviceCtrl : UserControl {
        /// <summary>
        /// 認証方式に合わせて、まとめて入力した結果を認証方式切り替えで引き継ぎます。
        /// </summary>
        private void setCollectivePasswordTextBoxValue() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());

            // InputDeviceAuthentication is dereferenced without a null check in each auth branch,
            // so it must be set before this runs.
            DeviceAuthentication inputDeviceAuthentication = InputDeviceAuthentication;
            WlsAuthType authType = CurrentAuthType;

            // Only the password box for the current auth type gets a value. The other types' boxes
            // are not touched. An auth type outside the four cases falls to default and sets
            // nothing.
            switch (authType) {
                case WlsAuthType.Ntlm:
                    // NTLM認証
                    string textDomainPassword = string.Empty;

                    // The stored password itself never reaches the page. If a non-empty password
                    // exists, the DummyPassword placeholder is written instead, so the box shows
                    // as filled. If there is no NtlmAuthInfo, or its password is empty, an empty
                    // value is written and the box shows blank.
                    if ((inputDeviceAuthentication.AuthNtlm != null)
                        && (!string.IsNullOrEmpty(inputDeviceAuthentication.AuthNtlm.Password))) {
                        textDomainPassword = DummyPassword;
                    }

                    // The value is set as an HTML attribute on the control, so it is emitted in
                    // the rendered markup rather than through the Text property.
                    this.asp_txtDomainPassword.Attributes.Add(Constants_WlsAuthMultiDeviceCtrl.HTML_ATTRIBUTES_VALUE, textDomainPassword);
                    break;
                case WlsAuthType.Sdl:
                    // SDL認証
                    string textLocalPassword = string.Empty;

                    // Same placeholder rule as the NTLM branch, applied to the stored SDL info and
                    // the local password box.
                    if ((inputDeviceAuthentication.AuthSdl != null)
                        && (!string.IsNullOrEmpty(inputDeviceAuthentication.AuthSdl.Password))) {
                        textLocalPassword = DummyPassword;
                    }

                    this.asp_txtLocalPassword.Attributes.Add(Constants_WlsAuthMultiDeviceCtrl.HTML_ATTRIBUTES_VALUE, textLocalPassword);
                    break;
                case WlsAuthType.Da:
                    // アクセス管理認証
                    string textDAPassword = string.Empty;

                    // The DA branch reads AuthCpca, the same field that
                    // saveCollectiveInputAuthInfo fills with a DaAuthInfo.
                    if ((inputDeviceAuthentication.AuthCpca != null)
                        && (!string.IsNullOrEmpty(inputDeviceAuthentication.AuthCpca.Password))) {
                        textDAPassword = DummyPassword;
                    }

                    this.asp_txtDAPassword.Attributes.Add(Constants_WlsAuthMultiDeviceCtrl.HTML_ATTRIBUTES_VALUE, textDAPassword);
                    break;
                case WlsAuthType.Basic:
                    // BASIC認証
                    string textBasicPassword = string.Empty;

                    // Same placeholder rule, applied to the stored Basic info and the Basic
                    // password box.
                    if ((inputDeviceAuthentication.AuthBasic != null)
                        && (!string.IsNullOrEmpty(inputDeviceAuthentication.AuthBasic.Password))) {
                        textBasicPassword = DummyPassword;
                    }

                    this.asp_txtBasicPassword.Attributes.Add(Constants_WlsAuthMultiDeviceCtrl.HTML_ATTRIBUTES_VALUE, textBasicPassword);
                    break;
                default:
                    break;
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// 一覧画面状態確認解除用テーブルに状態を保存します。
        /// </summary>
        private void saveCheckList() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());

            try {
                /* START 第7世代対応 Mod */
                List<string> checkList = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, Page) as List<string>;

                if (checkList != null) {

                    // Only rows in the grid as currently bound are reconciled. IDs already in the
                    // list for devices without a row here keep their stored state.
                    foreach (GridViewRow gridViewRow in this.asp_grvAuthMultiDeviceList.Rows) {
                        if (gridViewRow != null) {
                            // The device ID is kept as label text, the same string form used as
                            // the key in DeviceAuthenticationTable.
                            string deviceId = ((Label)gridViewRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDeviceID)).Text;

                            if (((CheckBox)gridViewRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_chbButton)).Checked == true) {

                                // The Contains guard keeps each ID in the list at most once. For
                                // example, checking row "15" when "15" is already listed adds
                                // nothing.
                                if (!checkList.Contains(deviceId)) {

                                    checkList.Add(deviceId);
                                }
                            } else {

                                // An unchecked row drops its ID. Because Add is guarded against
                                // duplicates, a single Remove clears it.
                                if (checkList.Contains(deviceId)) {

                                    checkList.Remove(deviceId);
                                }
                            }
                        }
                    }
                } else {

                    // On the first save there is nothing to reconcile, so the list is built from
                    // the checked rows only.
                    checkList = new List<string>();

                    foreach (GridViewRow gridViewRow in this.asp_grvAuthMultiDeviceList.Rows) {
                        if (gridViewRow != null) {
                            string deviceId = ((Label)gridViewRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDeviceID)).Text;

                            if (((CheckBox)gridViewRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_chbButton)).Checked == true) {

                                checkList.Add(deviceId);
                            }
                        }
                    }
                }
                // The list is written back under the same session key in both branches. In the
                // else branch this is the only place the new list gets stored.
                SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, checkList, Page);
                /* END 第7世代対応 Mod */
                checkList = null;

            } catch (Exception exception) {
                // The error is logged and rethrown, so saveData stops before the later save steps
                // run. The finally block still writes the exit trace.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                throw;

            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// テーブルに情報を保存します。
        /// </summary>
        private void saveData() {
            // The three saves are independent in what they write: session check list,
            // InputDeviceAuthentication, and DeviceAuthenticationTable. Their order decides how
            // far saving gets if one of them throws.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());

            // 一覧画面状態確認解除用テーブルに状態を保存する。
            this.saveCheckList();

            // まとめて入力した結果を保存する。
            this.saveCollectiveInputAuthInfo();

            // グリッドビューに入力した認証情報を保存する。
            this.saveGridViewInputAuthInfo();

            // Subscribers are notified only after all three saves have returned. An exception in
            // any step skips the notification. The null check covers the case where there are no
            // subscribers.
            if (NotifySaveData != null) {
                NotifySaveData();
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// まとめて入力した結果を保存します。
        /// </summary>
        private void saveCollectiveInputAuthInfo() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());

            // The object is read, changed and then assigned back at the end of the method.
            DeviceAuthentication inputDeviceAuthentication = InputDeviceAuthentication;
            WlsAuthType authType = CurrentAuthType;
            // The collective record is built with device ID 0, unlike grid rows, which use each
            // row's parsed device ID.
            long deviceId = 0L;
            // AuthKind is set to Wls before the switch, so it is set even when the auth type falls
            // to default.
            inputDeviceAuthentication.AuthKind = AuthKind.Wls;

            // Only the current type's info is rebuilt and replaced. Info stored for the other
            // types stays on the object, which is what setCollectivePasswordTextBoxValue reads
            // when the type is switched back.
            switch (authType) {
                case WlsAuthType.Ntlm:
                    // NTLM認証
                    string domain = string.Empty;
                    string account = string.Empty;

                    // netBIOSドメイン名にテキストボックスの値を設定
                    if (!string.IsNullOrEmpty(this.asp_txtDomainNetBiosName.Text)) {
                        domain = this.asp_txtDomainNetBiosName.Text;
                    }

                    // アカウント名にテキストボックスの値を設定
                    if (!string.IsNullOrEmpty(this.asp_txtDomainAccount.Text)) {
                        account = this.asp_txtDomainAccount.Text;
                    }

                    // パスワードにテキストボックスの値を設定
                    string password = string.Empty;

                    // The password resolves three ways. An empty box gives an empty password,
                    // replacing any stored one. The unchanged placeholder keeps the stored
                    // password, or gives empty if none was stored. Any other text becomes the new
                    // password.
                    if (!string.IsNullOrEmpty(this.asp_txtDomainPassword.Text)) {
                        // string.Compare returns 0 on equality. A typed password that happens to
                        // equal DummyPassword is therefore treated as unchanged.
                        if (string.Compare(this.asp_txtDomainPassword.Text, this.DummyPassword) != 0) {
                            password = this.asp_txtDomainPassword.Text;
                        } else {
                            if ((inputDeviceAuthentication.AuthNtlm != null)
                                && (!string.IsNullOrEmpty(inputDeviceAuthentication.AuthNtlm.Password))) {
                                password = inputDeviceAuthentication.AuthNtlm.Password;
                            }
                        }
                    }

                    // A new NtlmAuthInfo replaces the stored one. It is built from the current
                    // UserID, device ID 0 and the resolved account, password and domain.
                    NtlmAuthInfo authNtlm = new NtlmAuthInfo(this.UserID, deviceId, account, password, domain);

                    // ドメイン(NTLM)認証情報へまとめて入力した結果を切り替えます。
                    inputDeviceAuthentication.UseNowAuthType = WlsAuthType.Ntlm;
                    inputDeviceAuthentication.AuthNtlm = authNtlm;
                    break;
                case WlsAuthType.Sdl:
                    // SDL認証
                    // アカウント名にテキストボックスの値を設定
                    string localAccount = string.Empty;

                    if (!string.IsNullOrEmpty(this.asp_txtLocalAccount.Text)) {
                        localAccount = this.asp_txtLocalAccount.Text;
                    }

                    // パスワードにテキストボックスの値を設定
                    string localPassword = string.Empty;

                    // Same three-way password rule as NTLM. The fallback reads the stored SDL
                    // password.
                    if (!string.IsNullOrEmpty(this.asp_txtLocalPassword.Text)) {
                        if (string.Compare(this.asp_txtLocalPassword.Text, this.DummyPassword) != 0) {
                            localPassword = this.asp_txtLocalPassword.Text;
                        } else {
                            if ((inputDeviceAuthentication.AuthSdl != null)
                                && (!string.IsNullOrEmpty(inputDeviceAuthentication.AuthSdl.Password))) {
                                localPassword = inputDeviceAuthentication.AuthSdl.Password;
                            }
                        }
                    }

                    // The SDL info carries no domain, so it takes only account and password.
                    SdlAuthInfo authSdl = new SdlAuthInfo(this.UserID, deviceId, localAccount, localPassword);

                    // SDL認証情報へまとめて入力した結果を切り替えます。
                    inputDeviceAuthentication.UseNowAuthType = WlsAuthType.Sdl;
                    inputDeviceAuthentication.AuthSdl = authSdl;
                    break;
                case WlsAuthType.Da:
                    // アクセス管理認証
                    // アカウント名にテキストボックスの値を設定
                    string daAccount = string.Empty;

                    if (!string.IsNullOrEmpty(this.asp_txtDAAccount.Text)) {
                        daAccount = this.asp_txtDAAccount.Text;
                    }

                    // パスワードにテキストボックスの値を設定
                    string daPassword = string.Empty;

                    // Same password rule. The fallback reads AuthCpca, the DA info field.
                    if (!string.IsNullOrEmpty(this.asp_txtDAPassword.Text)) {
                        if (string.Compare(this.asp_txtDAPassword.Text, this.DummyPassword) != 0) {
                            daPassword = this.asp_txtDAPassword.Text;
                        } else {
                            if ((inputDeviceAuthentication.AuthCpca != null)
                                && (!string.IsNullOrEmpty(inputDeviceAuthentication.AuthCpca.Password))) {
                                daPassword = inputDeviceAuthentication.AuthCpca.Password;
                            }
                        }
                    }

                    // The DA info is stored in AuthCpca. setCollectivePasswordTextBoxValue and the
                    // fallback above both read that field.
                    DaAuthInfo authDa = new DaAuthInfo(this.UserID, deviceId, daAccount, daPassword);

                    // アクセス管理認証情報へまとめて入力した結果を切り替えます。
                    inputDeviceAuthentication.UseNowAuthType = WlsAuthType.Da;
                    inputDeviceAuthentication.AuthCpca = authDa;
                    break;
                case WlsAuthType.Basic:
                    // BASIC認証
                    // netBIOSドメイン名にテキストボックスの値を設定
                    string basicDomain = string.Empty;

                    if (!string.IsNullOrEmpty(this.asp_txtBasicDomainName.Text)) {
                        basicDomain = this.asp_txtBasicDomainName.Text;
                    }

                    // アカウント名にテキストボックスの値を設定
                    string basicAccount = string.Empty;

                    if (!string.IsNullOrEmpty(this.asp_txtBasicAccount.Text)) {
                        basicAccount = this.asp_txtBasicAccount.Text;
                    }

                    // パスワードにテキストボックスの値を設定
                    string basicPassword = string.Empty;

                    // Same password rule. The fallback reads the stored Basic password.
                    if (!string.IsNullOrEmpty(this.asp_txtBasicPassword.Text)) {
                        if (string.Compare(this.asp_txtBasicPassword.Text, this.DummyPassword) != 0) {
                            basicPassword = this.asp_txtBasicPassword.Text;
                        } else {
                            if ((inputDeviceAuthentication.AuthBasic != null)
                                && (!string.IsNullOrEmpty(inputDeviceAuthentication.AuthBasic.Password))) {
                                basicPassword = inputDeviceAuthentication.AuthBasic.Password;
                            }
                        }
                    }

                    // As with NTLM, the domain is passed after account and password.
                    BasicAuthInfo authBasic = new BasicAuthInfo(this.UserID, deviceId, basicAccount, basicPassword, basicDomain);

                    // ベーシック認証情報へまとめて入力した結果を切り替えます。
                    inputDeviceAuthentication.UseNowAuthType = WlsAuthType.Basic;
                    inputDeviceAuthentication.AuthBasic = authBasic;
                    break;
                // For an unrecognised type nothing is replaced, but the AuthKind change is still
                // written back below.
                default:
                    break;
            }

            // The updated object is assigned back through the property so its setter stores it.
            InputDeviceAuthentication = inputDeviceAuthentication;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// グリッドビューに入力した認証情報を保存します。
        /// </summary>
        private void saveGridViewInputAuthInfo() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());

            // The placeholder, the table and the auth type are each read once before the loop, and
            // then used for every row.
            string dummyPassword = DummyPassword;
            // The table maps a device ID string to its DeviceAuthentication. Rows update entries
            // in place, and entries for devices not shown in the grid stay in the table.
            Hashtable deviceAuthenticationTable = DeviceAuthenticationTable;
            WlsAuthType authType = CurrentAuthType;

            // グリッドの行ごとに処理する
            foreach (GridViewRow gridViewRow in this.asp_grvAuthMultiDeviceList.Rows) {
                if (gridViewRow != null) {
                    // The same label-text ID is the table key here and is later parsed with
                    // long.Parse.
                    string deviceId = ((Label)gridViewRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_lblDeviceID)).Text;

                    // The row whose ID equals string_DummyRow is skipped. Any other ID reaches
                    // long.Parse, which throws FormatException if the text is not numeric.
                    if (string.Compare(deviceId, Constants_Common.string_DummyRow) != 0) {
                        /* START 第7世代対応 Mod */
                        DeviceAuthentication deviceAuthentication = new DeviceAuthentication();

                        // Reusing the existing entry keeps the device's info for other auth types,
                        // and the stored password that the placeholder fallback needs. A device
                        // with no entry starts from a new DeviceAuthentication.
                        if (deviceAuthenticationTable.ContainsKey(deviceId)) {
                            deviceAuthentication = (DeviceAuthentication)deviceAuthenticationTable[deviceId];
                        }
                        /* END 第7世代対応 Mod */

                        deviceAuthentication.AuthKind = AuthKind.Wls;

                        switch (authType) {
                            case WlsAuthType.Ntlm:
                                string domain = string.Empty;
                                string account = string.Empty;
                                string password = string.Empty;

                                TextBox textDomainAuthNetbiosName = (TextBox)gridViewRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtDomainAuthNetBiosName);
                                TextBox textDomainAuthAccount = (TextBox)gridViewRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtDomainAuthAccount);
                                TextBox textDomainAuthPassword = (TextBox)gridViewRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtDomainAuthPassword);

                                // NetBIOS TextBoxが未入力ではない場合はNetBIOS文字列を格納する
                                if (!string.IsNullOrEmpty(textDomainAuthNetbiosName.Text)) {
                                    domain = textDomainAuthNetbiosName.Text;
                                }

                                // AccountTextBoxが未入力ではない場合はアカウント文字列を格納する
                                if (!string.IsNullOrEmpty(textDomainAuthAccount.Text)) {
                                    account = textDomainAuthAccount.Text;
                                }

                                // TextBoxに初期化値が代入されていない場合はパスワード文字列を格納する
                                if (!string.IsNullOrEmpty(textDomainAuthPassword.Text)) {
                                    if (string.Compare(textDomainAuthPassword.Text, dummyPassword) != 0) {
                                        password = textDomainAuthPassword.Text;
                                    } else {
                                        if ((deviceAuthentication.AuthNtlm != null)
                                            && (!string.IsNullOrEmpty(deviceAuthentication.AuthNtlm.Password))) {
                                            password = deviceAuthentication.AuthNtlm.Password;
                                        }
                                    }
                                }

                                // Unlike the collective record, each grid row's info carries its
                                // own numeric device ID.
                                NtlmAuthInfo authNtlm = new NtlmAuthInfo(this.UserID, long.Parse(deviceId), account, password, domain);

                                deviceAuthentication.UseNowAuthType = WlsAuthType.Ntlm;
                                deviceAuthentication.AuthNtlm = authNtlm;
                                break;
                            case WlsAuthType.Sdl:
                                string localAccount = string.Empty;
                                string localPassword = string.Empty;

                                TextBox textLocalAuthAccount = (TextBox)gridViewRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtLocalAuthAccount);
                                TextBox textLocalAuthPassword = (TextBox)gridViewRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtLocalAuthPassword);

                                // TextBoxが未入力ではない場合はアカウント文字列を格納する
                                if (!string.IsNullOrEmpty(textLocalAuthAccount.Text)) {
                                    localAccount = textLocalAuthAccount.Text;
                                }

                                // TextBoxに初期化値が代入されていない場合はパスワード文字列を格納する
                                if (!string.IsNullOrEmpty(textLocalAuthPassword.Text)) {
                                    if (string.Compare(textLocalAuthPassword.Text, dummyPassword) != 0) {
                                        localPassword = textLocalAuthPassword.Text;
                                    } else {
                                        if ((deviceAuthentication.AuthSdl != null)
                                            && (!string.IsNullOrEmpty(deviceAuthentication.AuthSdl.Password))) {
                                            localPassword = deviceAuthentication.AuthSdl.Password;
                                        }
                                    }
                                }

                                // The SDL row info is built like NTLM but without a domain.
                                SdlAuthInfo authSdl = new SdlAuthInfo(this.UserID, long.Parse(deviceId), localAccount, localPassword);

                                deviceAuthentication.UseNowAuthType = WlsAuthType.Sdl;
                                deviceAuthentication.AuthSdl = authSdl;
                                break;
                            case WlsAuthType.Da:
                                string daAccount = string.Empty;
                                string daPassword = string.Empty;

                                TextBox textDAAuthAccount = (TextBox)gridViewRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtDAAuthAccount);
                                TextBox textDAAuthPassword = (TextBox)gridViewRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtDAAuthPassword);

                                // TextBoxが未入力ではない場合はアカウント文字列を格納する
                                if (!string.IsNullOrEmpty(textDAAuthAccount.Text)) {
                                    daAccount = textDAAuthAccount.Text;
                                }

                                // TextBoxに初期化値が代入されていない場合はパスワード文字列を格納する
                                if (!string.IsNullOrEmpty(textDAAuthPassword.Text)) {
                                    if (string.Compare(textDAAuthPassword.Text, dummyPassword) != 0) {
                                        daPassword = textDAAuthPassword.Text;
                                    } else {
                                        // The DA fallback reads this device's AuthCpca.
                                        if ((deviceAuthentication.AuthCpca != null)
                                            && (!string.IsNullOrEmpty(deviceAuthentication.AuthCpca.Password))) {
                                            daPassword = deviceAuthentication.AuthCpca.Password;
                                        }
                                    }
                                }

                                DaAuthInfo authDa = new DaAuthInfo(this.UserID, long.Parse(deviceId), daAccount, daPassword);

                                deviceAuthentication.UseNowAuthType = WlsAuthType.Da;
                                deviceAuthentication.AuthCpca = authDa;
                                break;
                            case WlsAuthType.Basic:
                                string basicDomain = string.Empty;
                                string basicAccount = string.Empty;
                                string basicPassword = string.Empty;

                                TextBox textBasicDomainName = (TextBox)gridViewRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtBasicAuthDomainName);
                                TextBox textBasicAccount = (TextBox)gridViewRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtBasicAuthAccount);
                                TextBox textBasicPassword = (TextBox)gridViewRow.FindControl(Constants_WlsAuthMultiDeviceCtrl.asp_txtBasicAuthPassword);

                                // NetBIOS TextBoxが未入力ではない場合はNetBIOS文字列を格納する
                                if (!string.IsNullOrEmpty(textBasicDomainName.Text)) {
                                    basicDomain = textBasicDomainName.Text;
                                }

                                // AccountTextBoxが未入力ではない場合はアカウント文字列を格納する
                                if (!string.IsNullOrEmpty(textBasicAccount.Text)) {
                                    basicAccount = textBasicAccount.Text;
                                }

                                // TextBoxに初期化値が代入されていない場合はパスワード文字列を格納する
                                if (!string.IsNullOrEmpty(textBasicPassword.Text)) {
                                    if (string.Compare(textBasicPassword.Text, dummyPassword) != 0) {
                                        basicPassword = textBasicPassword.Text;
                                    } else {
                                        if ((deviceAuthentication.AuthBasic != null)
                                            && (!string.IsNullOrEmpty(deviceAuthentication.AuthBasic.Password))) {
                                            basicPassword = deviceAuthentication.AuthBasic.Password;
                                        }
                                    }
                                }

                                // The Basic row info takes the parsed device ID, account, password
                                // and domain, in the same order as the collective Basic info.
                                BasicAuthInfo authBasic = new BasicAuthInfo(this.UserID, long.Parse(deviceId), basicAccount, basicPassword, basicDomain);

                                deviceAuthentication.UseNowAuthType = WlsAuthType.Basic;
                                deviceAuthentication.AuthBasic = authBasic;
                                break;
                            // For Unknown only the active type is marked, and no credential boxes
                            // are read.
                            case WlsAuthType.Unknown:
                                deviceAuthentication.UseNowAuthType = WlsAuthType.Unknown;
                                break;
                            default:
                                break;
                        }
                        /* START 第7世代対応 Mod */
                        deviceAuthenticationTable[deviceId] = deviceAuthentication;
                        /* END 第7世代対応 Mod */
                    }
                }
            }

            /* START 第7世代対応 Mod */
            foreach (string deviceId in deviceAuthenticationTable.Keys) {
                // Empty keys are skipped because the ID must go through long.Parse. For Unknown or
                // any other type this pass changes nothing.
                if (!string.IsNullOrEmpty(deviceId)) {
                    DeviceAuthentication deviceAuthentication = (DeviceAuthentication)deviceAuthenticationTable[deviceId];

                    switch (authType) {
                        case WlsAuthType.Ntlm:
                            // Only entries with no NTLM info get the empty placeholder and the
                            // switch to NTLM.
                            if (deviceAuthentication.AuthNtlm == null) {
                                /* 未入力のNTLM認証情報を作成し設定する */
                                deviceAuthentication.AuthNtlm = new NtlmAuthInfo(UserID, long.Parse(deviceId), string.Empty, string.Empty, string.Empty);

                                /* 未入力のNTLM認証情報に設定した場合はNTLM認証に切り替える */
                                deviceAuthentication.UseNowAuthType = WlsAuthType.Ntlm;
                            }
                            break;
                        case WlsAuthType.Sdl:
                            // Entries with existing SDL info are left as they are.
                            if (deviceAuthentication.AuthSdl == null) {
                                /* 未入力のSDL認証情報を作成し設定する */
                                deviceAuthentication.AuthSdl = new SdlAuthInfo(UserID, long.Parse(deviceId), string.Empty, string.Empty);

                                /* 未入力のSDL認証情報に設定した場合はSDL認証に切り替える */
                                deviceAuthentication.UseNowAuthType = WlsAuthType.Sdl;
                            }
                            break;
                        case WlsAuthType.Da:
                            // The check is on AuthCpca, the field that holds DA info.
                            if (deviceAuthentication.AuthCpca == null) {
                                /* 未入力のDA認証情報を作成し設定する */
                                deviceAuthentication.AuthCpca = new DaAuthInfo(UserID, long.Parse(deviceId), string.Empty, string.Empty);

                                /* 未入力のDA認証情報に設定した場合はDA認証に切り替える */
                                deviceAuthentication.UseNowAuthType = WlsAuthType.Da;
                            }
                            break;
                        case WlsAuthType.Basic:
                            // An entry with no Basic info gets empty domain, account and password.
                            if (deviceAuthentication.AuthBasic == null) {
                                /* 未入力のBasic認証情報を作成し設定する */
                                deviceAuthentication.AuthBasic = new BasicAuthInfo(UserID, long.Parse(deviceId), string.Empty, string.Empty, string.Empty);

                                /* 未入力のBasic認証情報に設定した場合はBasic認証に切り替える */
                                deviceAuthentication.UseNowAuthType = WlsAuthType.Basic;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            /* END 第7世代対応 Mod */

            DeviceAuthenticationTable = deviceAuthenticationTable;
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// DataView取得
        /// </summary>
        private DataView getDataView() {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            DataView dataView = null;

            try {
                // The view is built only when m_cacheDataView is null. Later calls return the
                // cached view, so changes to SelectDeviceList, AuthResultList or CurrentAuthType
                // are not reflected until the cache is cleared.
                if (m_cacheDataView == null) {
                    SortData sortData = null;
                    Object dataObject = null;

                    /* START 第7世代対応 Mod */
                    dataObject = SessionAccesser.GetData(m_sessionkey + Constants_Common.SESSION_SORT_DATA, Page);

                    if (dataObject != null && dataObject is SortData) {
                        sortData = (SortData)dataObject;
                    }
                    /* END 第7世代対応 Mod */

                    DeviceGridView deviceGridView = new DeviceGridView();

                    /* 1台認証対応  mod start */
                    dataView = deviceGridView.CreateWlsAuthSetDeviceGridView(sortData, Page, SelectDeviceList, AuthResultList, CurrentAuthType);
                    /* 1台認証対応  mod end */

                    m_cacheDataView = dataView;

                } else {
                    dataView = m_cacheDataView;
                }

            } catch (SrvcDataBaseException exception) {
                // Database errors are logged through SrvcErrorString, and other exceptions below
                // through ErrorString. Both are rethrown, so nothing is cached on failure. The
                // more specific catch has to come first.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.SrvcErrorString(exception));
                throw;

            } catch (Exception exception) {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(exception));
                throw;

            } finally {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
            // The returned view is either the one just built and cached, or the cached one.
            return dataView;
        }
    }
}
