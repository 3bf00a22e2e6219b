/*
 * Reads and writes per-device, per-user authentication settings and the web-service authentication
 * type currently in use for each pair. Credentials are fetched and stored through
 * AuthenticationSetting<T> for each credential kind, and the active type is stored as an integer
 * through the shared authTypeDBA field under the WLS_AUTH category. Enum fills every credential
 * kind for each device, GetUsing fetches SMS plus only the active kind, and both pass the model
 * through checkAuthInfo so an active type without stored credentials is reported as Unknown. Set
 * goes the other way: it writes the credentials for the active kind and then merges the type
 * number that getAuthType later maps back to the enum.
 */
using System;
using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.Common.AuthTypeDevDBAccessor.Bll;
using Selnevel.ManagementConsole.Plugin.AuthenticationSettings.Generic.Bll;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApiCode;
using Selnevel.ManagementConsole.Plugin.AuthenticationSettings.Generic.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL
{
    /// <summary>
    /// 機器認証情報アクセスクラス
    /// </summary>
    public class DeviceAuthentication
    {
        /// <summary>定数：エラー時のコンテキストメッセージ</summary>
        private const string ERR_GENERAL = "general error.";
        /// <summary>定数：エラー時のコンテキストメッセージ</summary>
        private const string ERR_PARAM = "Parameter is null or zero";

        /// <summary>定数：WLS認証</summary>
        private const int WLS_AUTH = 1;

        #region フィールド

        /// <summary>
        /// 認証方式deviceDBアクセスクラスのオブジェクト
        /// </summary>
        private AuthTypeDevDBAccessor authTypeDBA = new AuthTypeDevDBAccessor();

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DeviceAuthentication()
        {
            // 入り口トレースログ
            SrvcTrace.TraceStart(typeof(DeviceAuthentication), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // Field initializers run before the constructor body, so authTypeDBA has already been
            // created when this check runs.
            if (authTypeDBA == null)
            {
                throw new SrvcNullReferenceException(
                    ModuleErrId.BLL, ApiCode.DeviceAuthentication.Constructer, "authTypeDBA is null.");
            }
        }

        #region パブリックメソッド
        /// <summary>
        /// 認証情報一覧取得
        /// </summary>
        /// <param name="i_DeviceIDs">D-ID一覧</param>
        /// <param name="i_LoginUserID">ログインユーザーID</param>
        /// <param name="i_CurrentUsing">使用中認証方式</param>
        /// <returns>認証情報一覧</returns>
        /// <remarks>すべての認証情報</remarks>
        public List<DataAccess.Model.DeviceAuthentication> Enum(List<long> i_DeviceIDs, long i_LoginUserID, bool i_CurrentUsing)
        {
            // 入り口トレースログ
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceInString());
            // An empty device list produces an empty result. A null list makes the foreach below
            // throw, and that exception is wrapped as SrvcGeneralException.
            List<DataAccess.Model.DeviceAuthentication> result = new List<DataAccess.Model.DeviceAuthentication>();
            // Only the login user ID is validated here. Device IDs are passed to the lookups as
            // given. This throw happens before the try block, so no exit trace is written for it.
            if (i_LoginUserID <= 0)
            {
                // 異常系ログ
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, ERR_PARAM);
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.DeviceAuthentication.Enum_iDeviceIdList, ERR_PARAM);

            }
            // Exceptions already of the Srvc family pass through unchanged. Any other exception is
            // logged and wrapped with this API code, and the finally block writes the exit trace
            // on every path out of the try.
            try
            {
                // 認証方式をすべて取得する
                foreach (long id in i_DeviceIDs)
                {
                    // Each device gets a fresh model, followed by five credential reads and one
                    // type read. For example, three device IDs cause fifteen credential lookups
                    // and three authTypeDBA reads.
                    DataAccess.Model.DeviceAuthentication auth =
                        new DataAccess.Model.DeviceAuthentication(i_LoginUserID, id);

                    // SMS認証
                    auth.AuthSms = getSmsAuth(i_LoginUserID, id);
                    // NTLM認証
                    auth.AuthNtlm = getNtlmAuth(i_LoginUserID, id);
                    // SDL認証
                    auth.AuthSdl = getSdlAuth(i_LoginUserID, id);
                    // CPCA認証
                    auth.AuthCpca = getDaAuth(i_LoginUserID, id);
                    // BASIC認証
                    auth.AuthBasic = getBasicAuth(i_LoginUserID, id);

                    // 使用中認証方式
                    auth.UseNowAuthType = getAuthType(id, i_LoginUserID);

                    // 個々有無を確認
                    checkAuthInfo(auth);
                    // checkAuthInfo must run before the add so a device whose active type has no
                    // stored credentials is listed as Unknown.
                    result.Add(auth);
                }

            }
            catch (SrvcException)
            {
                // A bare rethrow keeps the original stack and stops Srvc exceptions from being
                // wrapped a second time by the general handler below.
                throw;
            }
            catch (Exception ex)
            {
                // 異常系ログ
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.DeviceAuthentication.Enum_iDeviceIdList, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceOutString());
            }
            // The list keeps the order of i_DeviceIDs, and one entry is added per ID, including
            // repeated IDs.
            return result;
        }

        /// <summary>使用中の認証設定</summary>
        /// <param name="i_DeviceID">対象機器ID</param>
        /// <param name="i_LoginUserID">ログインユーザーID</param>
        /// <returns>i_DeviceID、i_UserIDが指す機器の認証情報</returns>
        public DataAccess.Model.DeviceAuthentication GetUsing(long i_DeviceID, long i_LoginUserID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceInString());
            DataAccess.Model.DeviceAuthentication result = null;
            // Both IDs must be positive before any lookup runs. Both failures use the same API
            // code and message, so the exception does not say which ID was rejected.
            if (i_LoginUserID <= 0)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, ERR_PARAM);
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.DeviceAuthentication.GetUsing, ERR_PARAM);
            }
            if (i_DeviceID <= 0)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, ERR_PARAM);
                throw new SrvcInvalidParametertException(ModuleErrId.BLL, ApiCode.DeviceAuthentication.GetUsing, ERR_PARAM);
            }
            try
            {
                // SMS credentials are read no matter which web-service type is active. Of the
                // other kinds, only the active one is assigned below.
                result = new DataAccess.Model.DeviceAuthentication(i_LoginUserID, i_DeviceID);
                result.AuthSms = getSmsAuth(i_LoginUserID, i_DeviceID);
                result.UseNowAuthType = getAuthType(i_DeviceID, i_LoginUserID);
                // The active type must be read first because it decides which credential query
                // runs; for Unknown or an undefined stored value no web-service credentials are
                // fetched.
                switch (result.UseNowAuthType)
                { 
                    // Example: if the stored type is Basic and no Basic record exists,
                    // getBasicAuth returns null, and checkAuthInfo then reports the type as
                    // Unknown.
                    case WlsAuthType.Basic:
                        result.AuthBasic = getBasicAuth(i_LoginUserID, i_DeviceID);
                        break;
                    case WlsAuthType.Da:
                        result.AuthCpca = getDaAuth(i_LoginUserID, i_DeviceID);
                        break;
                    case WlsAuthType.Ntlm:
                        result.AuthNtlm = getNtlmAuth(i_LoginUserID, i_DeviceID);
                        break;
                    case WlsAuthType.Sdl:
                        result.AuthSdl = getSdlAuth(i_LoginUserID, i_DeviceID);
                        break;
                    default:
                        break;
                }
                // If the selected kind returned no stored credentials, the active type is
                // downgraded to Unknown, matching what Enum reports.
                checkAuthInfo(result);


            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.DeviceAuthentication.GetUsing, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceOutString());
            }
            return result;
        }

        /// <summary>認証設定</summary>
        /// <param name="i_DeviceAuthentications">設定する認証情報</param>
        /// <exception cref="SrvcNullReferenceException">引数が null 参照</exception>
        /// <exception cref="SrvcGeneralException">一般例外</exception>
        public void Set(List<DataAccess.Model.DeviceAuthentication> i_DeviceAuthentications)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceInString());
            // A null or empty list is rejected before the try block, so this exception is not
            // wrapped and no exit trace is written.
            if (i_DeviceAuthentications == null || i_DeviceAuthentications.Count == 0)
            {
                throw new SrvcNullReferenceException(
                ModuleErrId.BLL, ApiCode.DeviceAuthentication.Set, string.Empty);
            }
            try
            {
                // Entries are written one at a time in list order. If one entry throws, the loop
                // stops, and this method does nothing to undo the writes already made for earlier
                // entries.
                foreach (DataAccess.Model.DeviceAuthentication i_DeviceAuthentication in i_DeviceAuthentications)
                {
                    AuthKind l_AuthKindt = i_DeviceAuthentication.AuthKind;
                    switch (l_AuthKindt)
                    {
                    // Only the password is taken from AuthSms, keyed by the entry's UserID and
                    // DeviceID. If AuthSms is null, the resulting exception surfaces as
                    // SrvcGeneralException.
                    case AuthKind.Sms:// SMS認証
                            {
                                // 認証情報を構築
                                SmsAuthInfo l_SmsAuthInfo = new SmsAuthInfo(i_DeviceAuthentication.UserID, 
                                                                            i_DeviceAuthentication.DeviceID,
                                                                            i_DeviceAuthentication.AuthSms.Password);
                                // 認証情報を設定
                                new AuthenticationSetting<SmsAuthInfo>().SetAuthInfo(l_SmsAuthInfo);
                                break;
                            }
                        case AuthKind.Wls:// WLS認証
                            {
                                int l_AuthType;
                                // Only the credential object matching UseNowAuthType is read; the
                                // others on the model may be null. For Unknown no credentials are
                                // written but the type is still merged.
                                switch (i_DeviceAuthentication.UseNowAuthType)
                                {
                                    // Account, password and domain from AuthBasic are copied into
                                    // the stored Basic record.
                                    case WlsAuthType.Basic:
                                        {
                                            // 認証情報を構築
                                            WlsBasicAuthInfo l_WlsBasicAuthInfo = new WlsBasicAuthInfo(i_DeviceAuthentication.UserID,
                                                                                                        i_DeviceAuthentication.DeviceID,
                                                                                                        i_DeviceAuthentication.AuthBasic.Account,
                                                                                                        i_DeviceAuthentication.AuthBasic.Password,
                                                                                                        i_DeviceAuthentication.AuthBasic.Domain);
                                            // 認証情報を設定
                                            new AuthenticationSetting<WlsBasicAuthInfo>().SetAuthInfo(l_WlsBasicAuthInfo);
                                            break;
                                        }
                                    // When reading, getDaAuth fills AuthCpca from the stored
                                    // record's SystemAdminId. Here the model's Account goes back
                                    // into the CpcaAuthInfo constructor as its third argument.
                                    case WlsAuthType.Da:
                                        {
                                            // 認証情報を構築
                                            CpcaAuthInfo l_CpcaAuthInfo = new CpcaAuthInfo (i_DeviceAuthentication.UserID,
                                                                                                        i_DeviceAuthentication.DeviceID,
                                                                                                        i_DeviceAuthentication.AuthCpca.Account,
                                                                                                        i_DeviceAuthentication.AuthCpca.Password);
                                            // 認証情報を設定
                                            new AuthenticationSetting<CpcaAuthInfo>().SetAuthInfo(l_CpcaAuthInfo);
                                            break;
                                        }
                                    // NTLM stores the NetBios value next to the account and
                                    // password.
                                    case WlsAuthType.Ntlm:
                                        {
                                            // 認証情報を構築
                                            NtlmAuthInfo l_NtlmAuthInfo = new NtlmAuthInfo(i_DeviceAuthentication.UserID,
                                                                                                        i_DeviceAuthentication.DeviceID,
                                                                                                        i_DeviceAuthentication.AuthNtlm.Account,
                                                                                                        i_DeviceAuthentication.AuthNtlm.Password,
                                                                                                        i_DeviceAuthentication.AuthNtlm.NetBios);
                                            // 認証情報を設定
                                            new AuthenticationSetting<NtlmAuthInfo>().SetAuthInfo(l_NtlmAuthInfo);
                                            break;
                                        }
                                    // SDL stores only the account and password.
                                    case WlsAuthType.Sdl:
                                        {
                                            // 認証情報を構築
                                            WlsSdlAuthInfo l_WlsSdlAuthInfo = new WlsSdlAuthInfo(i_DeviceAuthentication.UserID,
                                                                                                        i_DeviceAuthentication.DeviceID,
                                                                                                        i_DeviceAuthentication.AuthSdl.Account,
                                                                                                        i_DeviceAuthentication.AuthSdl.Password);
                                            // 認証情報を設定
                                            new AuthenticationSetting<WlsSdlAuthInfo>().SetAuthInfo(l_WlsSdlAuthInfo);
                                            break;
                                        }
                                }
                                // The enum's numeric value is what gets stored; getAuthType maps
                                // it back and turns any undefined value into Unknown.
                                l_AuthType = (int)i_DeviceAuthentication.UseNowAuthType;
                                // 使用認証方式をマージ
                                authTypeDBA.MergeAuthType(i_DeviceAuthentication.DeviceID, i_DeviceAuthentication.UserID, WLS_AUTH, l_AuthType);
                                break;
                            }
                        // AuthKind values other than Sms and Wls are skipped without writing
                        // anything and without raising an error.
                        default:
                            break;
                    }
                    
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.BLL, ApiCode.DeviceAuthentication.Set, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region プライベートメソッド

        /// <summary>SMS認証設定</summary>
        /// <param name="i_userID">対象ユーザーID・ログインユーザーID</param>
        /// <param name="i_deviceID">対象機器ID</param>
        /// <returns>SMS認証情報</returns>
        private SmsAuthInfo getSmsAuth(long i_userID, long i_deviceID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceInString());
            // The stored SMS record is returned as it is, with no conversion into a separate model
            // type.
            SmsAuthInfo result = new AuthenticationSetting<SmsAuthInfo>()
                                            .GetAuthInfo(i_userID, i_deviceID);

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceOutString());
            return result;
        }

        /// <summary>DA認証設定</summary>
        /// <param name="i_userID">対象ユーザーID・ログインユーザーID</param>
        /// <param name="i_deviceID">対象機器ID</param>
        /// <returns>DA認証情報</returns>
        private DaAuthInfo getDaAuth(long i_userID, long i_deviceID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceInString());
            DaAuthInfo result = null;
            // The stored CPCA record is converted into the DaAuthInfo model type. A null lookup
            // result is kept as null, and checkAuthInfo relies on that null to detect missing
            // credentials.
            CpcaAuthInfo da = new AuthenticationSetting<CpcaAuthInfo>().GetAuthInfo(i_userID, i_deviceID);
            if (da != null)
            {
                result = new DaAuthInfo(da.UserId, da.TargetId, da.SystemAdminId, da.Password);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceOutString());
            return result;
        }

        /// <summary>Basic認証設定</summary>
        /// <param name="i_userID">対象ユーザーID・ログインユーザーID</param>
        /// <param name="i_deviceID">対象機器ID</param>
        /// <returns>Basic認証情報</returns>
        private BasicAuthInfo getBasicAuth(long i_userID, long i_deviceID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceInString());
            // 戻り値
            BasicAuthInfo result = null;
            // The stored Basic record is copied field by field into BasicAuthInfo, and null stays
            // null when no record exists.
            WlsBasicAuthInfo basic = new AuthenticationSetting<WlsBasicAuthInfo>().GetAuthInfo(i_userID, i_deviceID);
            if (basic != null)
            {
                result = new BasicAuthInfo(basic.UserId, basic.TargetId, basic.Account, basic.Password, basic.Domain);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceOutString());
            return result;
        }

        /// <summary>SDL認証設定</summary>
        /// <param name="i_userID">対象ユーザーID・ログインユーザーID</param>
        /// <param name="i_deviceID">対象機器ID</param>
        /// <returns>SDL認証情報</returns>
        private SdlAuthInfo getSdlAuth(long i_userID, long i_deviceID)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceInString());
            // 戻り値
            SdlAuthInfo result = null;
            // The stored SDL record is copied into SdlAuthInfo with its account and password, and
            // null stays null when nothing is stored.
            WlsSdlAuthInfo sdl = new AuthenticationSetting<WlsSdlAuthInfo>().GetAuthInfo(i_userID, i_deviceID);
            if (sdl != null)
            {
                result = new SdlAuthInfo(sdl.UserId, sdl.TargetId, sdl.Account, sdl.Password);
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceOutString());
            return result;
        }

        /// <summary>NTLM認証設定</summary>
        /// <param name="i_userID">対象ユーザーID・ログインユーザーID</param>
        /// <param name="i_deviceID">対象機器ID</param>
        /// <returns>NTLM認証情報</returns>
        private NtlmAuthInfo getNtlmAuth(long i_userID, long i_deviceID)
        {
            // Like the SMS lookup, the NTLM record is returned as stored, with no conversion.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceInString());
            // 戻り値
            NtlmAuthInfo result = new AuthenticationSetting<NtlmAuthInfo>().GetAuthInfo(i_userID, i_deviceID);            

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceOutString());
            return result;
        }

        /// <summary>使用中認証方式の認証情報がない場合NONEをセットする</summary>
        /// <param name="i_devAuth">確認する認証情報</param>
        private void checkAuthInfo(DataAccess.Model.DeviceAuthentication i_devAuth)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceInString());
            // Only the four web-service types are checked, and each one is tested against its own
            // credential property. For example, Sdl with AuthSdl null becomes Unknown, while Basic
            // with AuthBasic set stays Basic. The model is changed in place.
            switch (i_devAuth.UseNowAuthType)
            {
                case WlsAuthType.Ntlm:
                    // NTLM認証
                    if ((i_devAuth.AuthNtlm) == null)
                    {
                        i_devAuth.UseNowAuthType = WlsAuthType.Unknown;
                    }
                    break;
                case WlsAuthType.Sdl:
                    // SDL認証
                    if (i_devAuth.AuthSdl == null)
                    {
                        i_devAuth.UseNowAuthType = WlsAuthType.Unknown;
                    }
                    break;
                case WlsAuthType.Da:
                    // CPCA認証
                    if (i_devAuth.AuthCpca == null)
                    {
                        i_devAuth.UseNowAuthType = WlsAuthType.Unknown;
                    }
                    break;
                case WlsAuthType.Basic:
                    // BASIC認証
                    if (i_devAuth.AuthBasic == null)
                    {
                        i_devAuth.UseNowAuthType = WlsAuthType.Unknown;
                    }
                    break;
                default:
                    break;
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.LOOP, SrvcTrace.TraceOutString());
            return;
        }

        /// <summary>使用中の認証タイプを取得</summary>
        /// <param name="i_deviceID">対象機器ID</param>
        /// <param name="i_userID">対象ユーザーID</param>
        /// <returns>対象機器・ユーザーにセットされた認証方式</returns>
        private WlsAuthType getAuthType(long i_deviceID, long i_userID)
        {
            // The parameter order is device first and user second, the reverse of the credential
            // getters, and callers follow this order.
            WlsAuthType result = WlsAuthType.Unknown;

            // The integer is read for the WLS_AUTH category, the same category that Set merges
            // into.
            int authTypeId = authTypeDBA.GetAuthType(i_deviceID, i_userID, WLS_AUTH);

            // A stored number outside the enum, e.g. a code from an unknown kind, is reported as
            // Unknown rather than cast to an undefined value.
            if (System.Enum.IsDefined(typeof(WlsAuthType), authTypeId))
            {
                // Example: a stored number equal to the numeric value of WlsAuthType.Ntlm comes
                // back as Ntlm.
                result = (WlsAuthType)authTypeId;
            }
            else
            {
                result = WlsAuthType.Unknown;
            }
            return result;
        }
        #endregion
    }
}
