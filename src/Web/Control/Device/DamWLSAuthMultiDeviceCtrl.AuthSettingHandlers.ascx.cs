/*
 * Keeps per-device authentication settings for a set of selected devices and applies one bulk
 * input to many of them at once. resetAllDeviceInfo rebuilds the shared state so it covers exactly
 * the selected devices: the auth table, the per-type result maps, the error lists, and the session
 * check list stored under m_sessionkey + session_CheckList. Devices with no stored entry are
 * loaded in one batch through DeviceLogic. The bulk-set handler copies the bulk input fields into
 * each checked device's entry for CurrentAuthType, and the dropdown handler records the chosen
 * type, switches the visible input table and stamps that type on every entry. Each handler calls
 * saveData first, and OnNextButton also returns the entries when gridViewValueValidationCheck
 * returns false.
 */
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility;
using Selnevel.ManagementConsole.WebPage;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using static Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace;
using static Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants.Constants_Common;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.Device
{
    using Resource = Selnevel.ManagementConsole.WebPage.Resource;
    /// <summary>
    /// DAMマルチ認証情報
    /// 認証情報ページ
    /// </summary>
    public partial class DamWLSAuthMultiDeviceCtrl : System.Web.UI.UserControl
    {
        #region プライベートメソッド

        /// <summary>
        /// 全デバイスの次ページデバイス情報の取得
        /// </summary>
        private void resetAllDeviceInfo()
        {
            // [In] Trace
            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceInString());

            // Both catch blocks trace and rethrow with throw, which keeps the stack trace, and the
            // finally writes the out-trace on every path.
            try
            {
                // 値の初期化
                Hashtable tmpDeviceAuthenticationTable = DeviceAuthenticationTable;     //トランザクション内の認証情報
                // The current tables are only read here. New tables are built and assigned at the
                // end, so entries for devices that are no longer selected drop out.
                Dictionary<string, Dictionary<int, int>> tmpAuthResultList = AuthResultList;
                Hashtable tmpErrorTypeTable = ErrorTypeTable;
                List<long> noTransactionList = new List<long>();
                List<DeviceAuthentication> readAuthList = new List<DeviceAuthentication>();
                Hashtable tmpSelectDeviceList = SelectDeviceList;                       //対象デバイスリスト

                // If the session value is missing or is not a List<string>, the check list is
                // treated as empty, and newCheckList then ends up empty too.
                object chkObj = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
                List<string> checkList = new List<string>();
                if (chkObj != null && chkObj is List<string>)
                {
                    checkList = (List<string>)chkObj;
                }
                Hashtable newDeviceAuthenticationTable = new Hashtable();     //新しい認証情報[デバイスID, 認証情報]
                // Each value maps a WlsAuthType cast to int onto a
                // DeviceLogic.WlsAuthResultStatusType cast to int, one map per device ID string.
                Dictionary<string, Dictionary<int, int>> newAuthResultList = new Dictionary<string, Dictionary<int, int>>(); //[key]ユーザー選択認証方式で設定成功した認証方式：3、次ページに進む対象認証方式：1、認証方式ごとの実行結果を保持
                Hashtable newErrorTypeTable = new Hashtable();  //認証結果を保持する
                List<string> newCheckList = new List<string>(); //次ページに進むことができる対象デバイスID

                // 対象データがある場合
                if (tmpSelectDeviceList != null && tmpSelectDeviceList.Count > 0)
                {
                    // 対象認証方式
                    WlsAuthType userNowAuthType = CurrentAuthType;

                    // Keys are device IDs as strings. A key that is not numeric makes long.Parse
                    // throw, which the general catch traces and rethrows.
                    foreach (string deviceId in tmpSelectDeviceList.Keys)
                    {
                        if (!string.IsNullOrEmpty(deviceId))
                        {
                            // A placeholder keeps the entry non-null. For a device with no stored
                            // entry, it is replaced after the loop only if the batch read returns
                            // a record for that ID.
                            DeviceAuthentication tmpValue;
                            #region トランザクション情報の取得

                            //値を仮でインスタンス生成しておく
                            tmpValue = new DeviceAuthentication(UserID, long.Parse(deviceId));

                            // トランザクションの取得
                            if (tmpDeviceAuthenticationTable.ContainsKey(deviceId))
                            {
                                tmpValue = (DeviceAuthentication)tmpDeviceAuthenticationTable[deviceId];
                            }
                            else
                            {
                                // Missing IDs are collected so that the database is read once for
                                // all of them after the loop, not once per device.
                                noTransactionList.Add(long.Parse(deviceId));
                            }

                            // AuthKind is forced to Wls on every entry, reused or placeholder,
                            // so that later steps read the values from the screen.
                            tmpValue.AuthKind = AuthKind.Wls;
                            newDeviceAuthenticationTable[deviceId] = tmpValue;

                            #endregion トランザクション情報の取得

                            #region 認証実行結果の取得

                            //デバイスの認証情報設定実行結果の情報を取得
                            Dictionary<int, int> deviceAuthResultList = new Dictionary<int, int>();
                            if (tmpAuthResultList.ContainsKey(deviceId))
                            {
                                // The existing map is carried over as the same Dictionary
                                // instance, so results already recorded for this device are kept.
                                deviceAuthResultList = tmpAuthResultList[deviceId];
                            }
                            else
                            {
                                // A device with no recorded results starts with all four types set
                                // to Not. For example, a newly selected "12" gets {Basic: Not, Da:
                                // Not, Ntlm: Not, Sdl: Not}.
                                deviceAuthResultList[(int)WlsAuthType.Basic] = (int)DeviceLogic.WlsAuthResultStatusType.Not;
                                deviceAuthResultList[(int)WlsAuthType.Da] = (int)DeviceLogic.WlsAuthResultStatusType.Not;
                                deviceAuthResultList[(int)WlsAuthType.Ntlm] = (int)DeviceLogic.WlsAuthResultStatusType.Not;
                                deviceAuthResultList[(int)WlsAuthType.Sdl] = (int)DeviceLogic.WlsAuthResultStatusType.Not;
                            }
                            newAuthResultList[deviceId] = deviceAuthResultList;

                            #endregion 認証実行結果の取得

                            #region 認証方式ごとの認証結果取得

                            // Devices without a stored error list get an empty one, so every
                            // selected device has a non-null list in the new table.
                            List<WlsErrorType> tmpErrorList = new List<WlsErrorType>();
                            if (tmpErrorTypeTable.ContainsKey(deviceId))
                            {
                                // The cast assumes every stored value is a List<WlsErrorType>. Any
                                // other type would throw here and be rethrown by the catch.
                                tmpErrorList = (List<WlsErrorType>)tmpErrorTypeTable[deviceId];
                            }
                            newErrorTypeTable[deviceId] = tmpErrorList;

                            #endregion

                            #region　次ページに進める対象デバイスリスト作成
                            //対象デバイスリスト作成
                            if (checkList.Contains(deviceId))
                            {
                                // A device stays checked only if it was checked before and is
                                // still selected. A checked ID that is no longer selected is
                                // dropped.
                                newCheckList.Add(deviceId);
                            }
                            #endregion
                        }
                    }

                    #region　認証情報の初期化を行うデバイス取得
                    // The list is never null here. The count test skips the database call when
                    // every selected device already had an entry.
                    if (noTransactionList != null && noTransactionList.Count > 0)
                    {
                        //デバイス認証情報を再取得する
                        DeviceLogic deviceLogic = new DeviceLogic();

                        //スキップする認証はtableから取ってくる
                        readAuthList = deviceLogic.GetAuthInfo(noTransactionList, UserID, true);

                        // Devices the read does not return keep the placeholder built in the loop.
                        if (readAuthList != null && readAuthList.Count > 0)
                        {
                            foreach (var item in readAuthList)
                            {
                                if (item != null)
                                {
                                    // 画面から取得するとき用の認証方式としてPageトランザクションの認証方式で更新する
                                    item.AuthKind = AuthKind.Wls;
                                    // The record replaces the placeholder only when the selection
                                    // key is the plain decimal form. For example, key "12" parses
                                    // to 12 and maps back to "12". A key like "012" would also
                                    // parse to 12, but the record would be stored under "12" and
                                    // the placeholder would stay under "012".
                                    newDeviceAuthenticationTable[item.DeviceID.ToString()] = item;
                                }
                            }
                        }
                    }
                    #endregion
                }
                
                // When the selection is null or empty, all three tables and the session check list
                // are replaced with empty ones here.
                DeviceAuthenticationTable = newDeviceAuthenticationTable;
                AuthResultList = newAuthResultList;
                ErrorTypeTable = newErrorTypeTable;
                SessionAccesser.SetData(m_sessionkey + Constants_Common.session_CheckList, newCheckList, this.Page);
            }
            catch (SrvcDataBaseException ex)
            {
                // [Error] Trace
                SrvcTrace.WriteLine(TraceLevel.ExceptionSection, SrvcErrorString(ex));

                // Database exceptions are traced with SrvcErrorString, while all others use
                // ErrorString. Both are rethrown to the caller.
                throw;
            }
            catch (Exception ex)
            {
                // [Error] Trace
                SrvcTrace.WriteLine(TraceLevel.ExceptionSection, ErrorString(ex));

                throw;
            }
            finally
            {
                // [Out] Trace
                SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceOutString());
            }
        }

        #endregion

        #region イベントハンドラ

        #region 一括入力

        /// <summary>
        /// Collective set_Click
        /// 一括入力処理
        /// </summary>
        protected void asp_lnbCollectiveDataSet_Click(object sender, EventArgs e)
        {
            // Unlike resetAllDeviceInfo, this handler does not let errors escape. Any exception
            // ends on the system error page.
            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceInString());

            try
            {
                // saveData runs before validation, so it runs even when the bulk values then fail
                // the check.
                saveData();

                //入力チェック
                Boolean hasInputError = false;
                // collectiveValueValidationCheck returns true when there is an input error. In
                // that case nothing is copied to the devices.
                hasInputError = collectiveValueValidationCheck();
                if (!hasInputError)
                {
                    setCollectiveAuthInfo();
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(TraceLevel.ExceptionSection, ErrorString(ex));
                // Exceptions thrown in setCollectiveAuthInfo end up here too, because that method
                // has no handler of its own.
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceOutString());
            }
        }

        /// <summary>
        /// 認証設定 変更処理
        /// UI枠外設定枠の値をGridViewで保持しているTransaction情報に保持させる
        /// </summary>
        private void setCollectiveAuthInfo()
        {
            // There is no try block here, so a failing long.Parse or cast goes to the calling
            // click handler.
            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceInString());

            #region　編集対象となる認証情報を一括入力情報に更新
            Hashtable tmpDeviceAuthenticationTable = DeviceAuthenticationTable;

            // Nothing is applied when the table is null or empty, even if devices are checked.
            if (tmpDeviceAuthenticationTable != null && tmpDeviceAuthenticationTable.Count > 0)
            {
                //対象選択したデバイスIDを取得
                object chkObj = SessionAccesser.GetData(m_sessionkey + Constants_Common.session_CheckList, this.Page);
                List<string> ckList = new List<string>();
                if (chkObj != null && chkObj is List<string>)
                {
                    ckList = (List<string>)chkObj;
                }

                // With no checked devices, the table is left unchanged but is still assigned back
                // below.
                if (ckList != null && ckList.Count > 0)
                {
                    WlsAuthType tmpCurrentAuthType = CurrentAuthType;
                    // The bulk input is read once and shared by every device. Each device gets its
                    // own new sub-object built from it.
                    DeviceAuthentication inputAuthInfo = InputDeviceAuthentication;
                    long tmpUserId = UserID;

                    DeviceAuthentication deviceAuthInfo;
                    foreach (string deviceId in ckList)
                    {
                        if (!string.IsNullOrEmpty(deviceId))
                        {
                            // A checked ID missing from the table gets a default
                            // DeviceAuthentication. It is added at the write-back with only the
                            // current type's part filled.
                            deviceAuthInfo = new DeviceAuthentication();

                            if (tmpDeviceAuthenticationTable.ContainsKey(deviceId))
                            {
                                // The stored entry is a reference type, since the code elsewhere
                                // assigns a property through a cast, so this entry is changed in
                                // place.
                                deviceAuthInfo = (DeviceAuthentication)tmpDeviceAuthenticationTable[deviceId];
                            }

                            // Only the sub-object for the current type is replaced, and the other
                            // three keep their values. When CurrentAuthType is Unknown, no case
                            // matches and the entry is stored back unchanged.
                            switch (tmpCurrentAuthType)
                            {
                                case WlsAuthType.Ntlm:
                                    deviceAuthInfo.AuthNtlm = createNewNtlmAuthInfo(inputAuthInfo, long.Parse(deviceId), tmpUserId);
                                    break;
                                case WlsAuthType.Sdl:
                                    deviceAuthInfo.AuthSdl = createNewSdlAuthInfo(inputAuthInfo, long.Parse(deviceId), tmpUserId);
                                    break;
                                case WlsAuthType.Da:
                                    // The Da type is kept in the AuthCpca property.
                                    deviceAuthInfo.AuthCpca = createNewDaAuthInfo(inputAuthInfo, long.Parse(deviceId), tmpUserId);
                                    break;
                                case WlsAuthType.Basic:
                                    deviceAuthInfo.AuthBasic = createNewBasicAuthInfo(inputAuthInfo, long.Parse(deviceId), tmpUserId);
                                    break;
                            }

                            // Writing back is what adds the entries created for IDs that were
                            // missing from the table.
                            tmpDeviceAuthenticationTable[deviceId] = deviceAuthInfo;
                        }
                    }
                }
                // The table is assigned back through the property even though its entries were
                // changed in place.
                DeviceAuthenticationTable = tmpDeviceAuthenticationTable;
            }

            #endregion

            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceOutString());
        }

        /// <summary>
        /// 認証設定(NTLM)新規インスタンス生成
        /// </summary>
        /// <param name="i_tmpAuthInfo">認証設定入力値</param>
        /// <param name="i_deviceId">デバイスID</param>
        /// <param name="i_userId">ユーザーID</param>
        /// <returns>認証設定(NTLM)</returns>
        private NtlmAuthInfo createNewNtlmAuthInfo(DeviceAuthentication i_tmpAuthInfo, long i_deviceId, long i_userId)
        {
            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceInString());

            // If the input has no NTLM part, a default NtlmAuthInfo is returned. The device's NTLM
            // settings are then replaced by that default object, not left as before.
            NtlmAuthInfo newAuthInfo = new NtlmAuthInfo();

            string netBios = string.Empty;
            string account = string.Empty;
            string password = string.Empty;

            // Null or empty input fields become string.Empty. For example, NetBios null, Account
            // "a" and Password null give ("a", "", "") to the constructor.
            if (i_tmpAuthInfo.AuthNtlm != null)
            {
                if (!string.IsNullOrEmpty(i_tmpAuthInfo.AuthNtlm.NetBios))
                {
                    netBios = i_tmpAuthInfo.AuthNtlm.NetBios;
                }
                if (!string.IsNullOrEmpty(i_tmpAuthInfo.AuthNtlm.Account))
                {
                    account = i_tmpAuthInfo.AuthNtlm.Account;
                }
                if (!string.IsNullOrEmpty(i_tmpAuthInfo.AuthNtlm.Password))
                {
                    password = i_tmpAuthInfo.AuthNtlm.Password;
                }

                // The constructor takes account and password first and the NetBIOS name last,
                // after the user and device IDs.
                newAuthInfo = new NtlmAuthInfo(i_userId, i_deviceId, account, password, netBios);
            }
            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceOutString());

            return newAuthInfo;
        }

        /// <summary>
        /// 認証設定(SDL)新規インスタンス生成
        /// </summary>
        /// <param name="i_tmpAuthInfo">認証設定入力値</param>
        /// <param name="i_deviceId">デバイスID</param>
        /// <param name="i_userId">ユーザーID</param>
        /// <returns>認証設定(SDL)</returns>
        private SdlAuthInfo createNewSdlAuthInfo(DeviceAuthentication i_tmpAuthInfo, long i_deviceId, long i_userId)
        {
            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceInString());

            // As with NTLM, input without an SDL part yields a default SdlAuthInfo, which replaces
            // the device's SDL settings.
            SdlAuthInfo newAuthInfo = new SdlAuthInfo();

            string account = string.Empty;
            string password = string.Empty;

            // Null or empty Account and Password become string.Empty before the constructor call.
            if (i_tmpAuthInfo.AuthSdl != null)
            {
                if (!string.IsNullOrEmpty(i_tmpAuthInfo.AuthSdl.Account))
                {
                    account = i_tmpAuthInfo.AuthSdl.Account;
                }
                if (!string.IsNullOrEmpty(i_tmpAuthInfo.AuthSdl.Password))
                {
                    password = i_tmpAuthInfo.AuthSdl.Password;
                }

                newAuthInfo = new SdlAuthInfo(i_userId, i_deviceId, account, password);
            }
            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceOutString());

            return newAuthInfo;
        }

        /// <summary>
        /// 認証設定(CPCA)新規インスタンス生成
        /// </summary>
        /// <param name="i_tmpAuthInfo">認証設定入力値</param>
        /// <param name="i_deviceId">デバイスID</param>
        /// <param name="i_userId">ユーザーID</param>
        /// <returns>認証設定(CPCA)</returns>
        private DaAuthInfo createNewDaAuthInfo(DeviceAuthentication i_tmpAuthInfo, long i_deviceId, long i_userId)
        {
            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceInString());

            // Input without an AuthCpca part yields a default DaAuthInfo, which replaces the
            // device's AuthCpca value.
            DaAuthInfo newAuthInfo = new DaAuthInfo();

            string account = string.Empty;
            string password = string.Empty;

            if (i_tmpAuthInfo.AuthCpca != null)
            {
                if (!string.IsNullOrEmpty(i_tmpAuthInfo.AuthCpca.Account))
                {
                    account = i_tmpAuthInfo.AuthCpca.Account;
                }
                if (!string.IsNullOrEmpty(i_tmpAuthInfo.AuthCpca.Password))
                {
                    password = i_tmpAuthInfo.AuthCpca.Password;
                }

                // The new object takes the user ID and device ID passed in, not any IDs held by
                // the input object.
                newAuthInfo = new DaAuthInfo(i_userId, i_deviceId, account, password);
            }
            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceOutString());

            return newAuthInfo;
        }

        /// <summary>
        /// 認証設定(Basic)新規インスタンス生成
        /// </summary>
        /// <param name="i_tmpAuthInfo">認証設定入力値</param>
        /// <param name="i_deviceId">デバイスID</param>
        /// <param name="i_userId">ユーザーID</param>
        /// <returns>認証設定(Basic)</returns>
        private BasicAuthInfo createNewBasicAuthInfo(DeviceAuthentication i_tmpAuthInfo, long i_deviceId, long i_userId)
        {
            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceInString());

            // Input without a Basic part yields a default BasicAuthInfo, which replaces the
            // device's Basic settings.
            BasicAuthInfo newAuthInfo = new BasicAuthInfo();

            string domain = string.Empty;
            string account = string.Empty;
            string password = string.Empty;

            if (i_tmpAuthInfo.AuthBasic != null)
            {

                if (!string.IsNullOrEmpty(i_tmpAuthInfo.AuthBasic.Domain))
                {
                    domain = i_tmpAuthInfo.AuthBasic.Domain;
                }
                if (!string.IsNullOrEmpty(i_tmpAuthInfo.AuthBasic.Account))
                {
                    account = i_tmpAuthInfo.AuthBasic.Account;
                }
                if (!string.IsNullOrEmpty(i_tmpAuthInfo.AuthBasic.Password))
                {
                    password = i_tmpAuthInfo.AuthBasic.Password;
                }

                // Domain is the last constructor argument, after account and password, although it
                // is read first above.
                newAuthInfo = new BasicAuthInfo(i_userId, i_deviceId, account, password, domain);
            }
            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceOutString());

            return newAuthInfo;
        }
        #endregion

        #region 認証方式プルダウン選択変更
        /// <summary>
        /// asp_drpAuthTypeSelect_SelectedIndexChanged
        /// 認証方式プルダウン選択変更時、枠外設定枠の表示を切り替える
        /// </summary>
        protected void asp_drpAuthTypeSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceInString());

            try
            {
                // The order matters. changeCollectiveArea and saveGridViewUserNowAuthTypeInfo both
                // read CurrentAuthType, so saveCurrentAuthType has to run before them.
                saveData();

                //一括入力で保持している認証方式を保存する
                saveCurrentAuthType();

                //選択した認証方式によって、一括入力エリアを変更する
                changeCollectiveArea();

                //GridViewに保持しているトランザクションに認証設定タイプの変更を通知する
                saveGridViewUserNowAuthTypeInfo();

                // The flag is cleared only when every step above completes without an exception.
                UnselectAuthTypeErrorFlag = false;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(TraceLevel.ExceptionSection, ErrorString(ex));
                // Unlike the other handlers, this one rethrows instead of redirecting to the error
                // page.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceOutString());
            }
        }

        /// <summary>
        /// ユーザー選択認証方式の保存処理
        /// </summary>
        private void saveCurrentAuthType()
        {
            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceInString());

            WlsAuthType tmpAuthType = WlsAuthType.Unknown;
            // The dropdown value is matched against enum names with case-sensitive string.Compare.
            // For example, "Ntlm" gives Ntlm, while "ntlm" or an empty value falls through to
            // Unknown.
            string selected = asp_drpAuthTypeSelect.SelectedValue;

            if (string.Compare(selected, WlsAuthType.Basic.ToString()) == 0)
            {
                // 認証設定ー認証方式：Basic認証
                tmpAuthType = WlsAuthType.Basic;
            }
            else if (string.Compare(selected, WlsAuthType.Ntlm.ToString()) == 0)
            {
                // 認証設定ー認証方式：Windows連携（NTLM認証）
                tmpAuthType = WlsAuthType.Ntlm;
            }
            else if (string.Compare(selected, WlsAuthType.Da.ToString()) == 0)
            {
                // 認証設定ー認証方式：DeviceManagement Repository連携 （CPCA認証）
                tmpAuthType = WlsAuthType.Da;
            }
            else if (string.Compare(selected, WlsAuthType.Sdl.ToString()) == 0)
            {
                // 認証設定ー認証方式：ユーザー管理連携（SDL認証）
                tmpAuthType = WlsAuthType.Sdl;
            }
            
            // Unknown is stored whenever nothing matches, and changeCollectiveArea then hides the
            // whole panel.
            CurrentAuthType = tmpAuthType;

            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceOutString());
        }

        /// <summary>
        /// 一括入力エリアの変更を行う
        /// </summary>
        private void changeCollectiveArea()
        {
            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceInString());

            WlsAuthType userNowAuthType = CurrentAuthType;
            // For each known type, the panel is shown with exactly one of the four input tables
            // visible.
            switch (userNowAuthType)
            {
                case WlsAuthType.Ntlm:
                    asp_pnlAuthTable.Visible = true;
                    asp_tblDomainAuthTable.Visible = true;      //認証設定(NTLM) 表示
                    asp_tblLocalAuthTable.Visible = false;      //認証設定(SDL)
                    asp_tblDAAuthTable.Visible = false;         //認証設定(CPCA)
                    asp_tblBasicAuthTable.Visible = false;      //認証設定(Basic)
                    break;
                case WlsAuthType.Sdl:
                    asp_pnlAuthTable.Visible = true;            
                    asp_tblDomainAuthTable.Visible = false;     //認証設定(NTLM) 
                    asp_tblLocalAuthTable.Visible = true;       //認証設定(SDL)　表示
                    asp_tblDAAuthTable.Visible = false;         //認証設定(CPCA)
                    asp_tblBasicAuthTable.Visible = false;      //認証設定(Basic)
                    break;
                case WlsAuthType.Da:
                    asp_pnlAuthTable.Visible = true;
                    asp_tblDomainAuthTable.Visible = false;     //認証設定(NTLM) 
                    asp_tblLocalAuthTable.Visible = false;      //認証設定(SDL)
                    asp_tblDAAuthTable.Visible = true;          //認証設定(CPCA)　表示
                    asp_tblBasicAuthTable.Visible = false;      //認証設定(Basic) 
                    break;
                case WlsAuthType.Basic:
                    asp_pnlAuthTable.Visible = true;
                    asp_tblDomainAuthTable.Visible = false;     //認証設定(NTLM) 
                    asp_tblLocalAuthTable.Visible = false;      //認証設定(SDL)
                    asp_tblDAAuthTable.Visible = false;         //認証設定(CPCA)
                    asp_tblBasicAuthTable.Visible = true;       //認証設定(Basic) 表示
                    break;
                case WlsAuthType.Unknown:
                    // Only the panel is hidden here, so the inner tables keep their earlier
                    // visibility. A value outside the five cases leaves every control unchanged.
                    asp_pnlAuthTable.Visible = false;
                    break;
            }

            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceOutString());
        }

        /// <summary>
        /// GridViewユーザー選択認証方式で保持している現在入力中の情報を保存する
        /// 一括入力の認証方式と選択項目とGridView認証方式が違う場合、入力中の情報が消えるため実施する
        /// </summary>
        private void saveGridViewUserNowAuthTypeInfo()
        {
            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceInString());

            WlsAuthType userNowAuthType = CurrentAuthType;

            #region　編集対象となる認証情報を一括入力情報に更新
            Hashtable tmpDeviceAuthenticationTable = DeviceAuthenticationTable;

            if (tmpDeviceAuthenticationTable != null && tmpDeviceAuthenticationTable.Count > 0)
            {
                // Only entry properties change and no keys do, so assigning while enumerating the
                // keys is allowed.
                foreach (string deviceId in tmpDeviceAuthenticationTable.Keys)
                {
                    if (!string.IsNullOrEmpty(deviceId))
                    {
                        ((DeviceAuthentication)tmpDeviceAuthenticationTable[deviceId]).UseNowAuthType = userNowAuthType;
                    }
                }
            }
            // The table is assigned back even when it is null or empty.
            DeviceAuthenticationTable = tmpDeviceAuthenticationTable;

            #endregion

            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceOutString());
        }
        #endregion

        

        #region 認証設定登録　認証情報設定ページ

        /// <summary>
        /// 認証設定情報の保存
        /// 保存ボタン処理
        /// </summary>
        public void SaveData()
        {
            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceInString());
            try
            {
                // This public wrapper only adds error handling. Any exception from saveData ends
                // on the system error page instead of reaching the caller.
                saveData();
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(TraceLevel.ExceptionSection, SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(TraceLevel.ExceptionSection, ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceOutString());
            }
        }

        /// <summary>
        /// 次へボタン処理
        /// 次領域へ遷移したいとき
        /// </summary>
        public Boolean OnNextButton(out List<DeviceAuthentication> o_deviceAuthList)
        {
            SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceInString());

            // result starts as true and o_deviceAuthList as an empty list. If an exception occurs
            // and RedirectErrorPage returns, the caller gets whatever values they held at that
            // point.
            Boolean result = true;
            o_deviceAuthList = new List<DeviceAuthentication>();
            try
            {
                saveData();
                // The return value of gridViewValueValidationCheck becomes the method's result,
                // and the list is filled only when it returns false.
                result = gridViewValueValidationCheck();

                if (!result)
                {
                    Hashtable tmpDeviceAuthenticationTable = DeviceAuthenticationTable;
                    
                    if (tmpDeviceAuthenticationTable != null && tmpDeviceAuthenticationTable.Count > 0)
                    {
                        // Hashtable.Values has no defined order, so the list order need not match
                        // the grid. Null entries are skipped.
                        foreach (DeviceAuthentication item in tmpDeviceAuthenticationTable.Values)
                        {
                            if (item != null)
                            {
                                o_deviceAuthList.Add(item);
                            }
                        }
                    }

                    // The unselected-type error flag is cleared only on the path where the list is
                    // filled.
                    UnselectAuthTypeErrorFlag = false;
                }
            }
            catch (SrvcDataBaseException ex)
            {
                SrvcTrace.WriteLine(TraceLevel.ExceptionSection, SrvcErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(TraceLevel.ExceptionSection, ErrorString(ex));
                RedirectErrorPage(Resource.PredefinedErrorMessage.SystemError.ErrorMessage, true, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(TraceLevel.MethodBaseSection, TraceOutString());
            }
            // The caller gets the validation result itself, so true comes with an empty list.
            return result;
        }


        #endregion
        #endregion

    }
}
