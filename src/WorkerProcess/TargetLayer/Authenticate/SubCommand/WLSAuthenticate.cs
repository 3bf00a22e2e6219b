/*
 * Signs in to a device's WLS service, or cancels that sign-in, as one ordered step of a task, and
 * records the outcome as an application result code. The constructor picks the user, password and
 * domain out of the authentication type currently selected in the device settings, and stores them
 * with the device address and the login-or-logout mode. Execute then either fetches the device
 * policy, checks that the configured type is accepted, and obtains a security token and location,
 * or cancels the token it holds. Token and Location persist between calls, so a login run must
 * come before GetSecurityInfo and before a logout run (AuthReq set to false). SOAP faults from the
 * device are turned into specific VerifyPassword result values.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ACCESS;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.DEFINITION;
using System.IdentityModel.Tokens;
using System.Web.Services.Protocols;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand
{
    /// <summary>
    /// One instance keeps the Token and Location from its own login, so the same object is expected
    /// to be reused for the later logout.
    /// </summary>
    internal class WLSAuthenticate : WLSSubCommandBase
    {
        #region Constants
        /// <summary>
        /// Service path used for the policy request when m_isEagle is true.
        /// </summary>
        private static readonly string URL_ECOMMSERVICE = "/e-comm/AdminService.actv";
        /// <summary>
        /// Service path used when m_isEagle is false.
        /// </summary>
        private static readonly string URL_LEASERVICE = "/lea/Service.actv";
        #endregion

        #region InternalData
        // private
        private WlsAuthType m_AuthType;
        /// <summary>
        /// Passed to every WLSClient this class creates, for both login and logout.
        /// </summary>
        private string m_IpAddress;
        /// <summary>
        /// The three credential fields stay empty when no authentication is requested or the type
        /// is Unknown.
        /// </summary>
        private string m_Password = string.Empty;
        /// <summary>
        /// Only the BASIC and NTLM branches set the domain; the other types keep it empty.
        /// </summary>
        private string m_Domain = string.Empty;
        private string m_User = string.Empty;

        /// <summary>
        /// Chooses in Execute between signing in (true) and cancelling the token (false).
        /// </summary>
        private bool m_AuthReq = true;
        /// <summary>
        /// Selects which service path executeAuthenticate queries for the policy.
        /// </summary>
        private bool m_isEagle = true;    // default value is true.
        #endregion

        #region For SOAP Fault
        /// <summary>
        /// matchSubCode accepts a fault subcode only if it comes from this exact namespace.
        /// </summary>
        private static readonly string NAMESPACE_WLS = "http://www.selnevel.com/ns/active/meap/login";
        // SubCode 値定義
        private static readonly string WlsSubCode_InvalidSecurityToken = "InvalidSecurityToken";
        /// <summary>
        /// The subcode names below are compared case-sensitively against the device's SOAP fault
        /// subcode.
        /// </summary>
        private static readonly string WlsSubCode_FailedAuthentication = "FailedAuthentication";
        private static readonly string WlsSubCode_NetworkAccessError = "NetworkAccessError";
        private static readonly string WlsSubCode_UnableToRetrievePolicy = "UnableToRetrievePolicy";
        private static readonly string WlsSubCode_InvalidTimeRange = "InvalidTimeRange";
        private static readonly string WlsSubCode_ElementDoesNotExist = "ElementDoesNotExist";
        private static readonly string WlsSubCode_LockOutError = "LockOutError";

        #endregion

        #region PublicMethod
        /// <summary>
        /// i_order goes to the base step; i_authInfo must be non-null even when i_auth is false,
        /// because UseNowAuthType is still read after the switch.
        /// </summary>
        public WLSAuthenticate(int i_order, DeviceAuthentication i_authInfo, bool i_auth, string i_ip, bool i_isEagle)
            : base(i_order)
        {
            try
            {
                // Starts tracing for this type, using the worker-process info XML path.
                SrvcTrace.TraceStart(typeof(WLSAuthenticate), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL, SrvcTrace.TraceInString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // When no authentication is requested the credentials are not read at all, and
                // only the mode, address and type are stored.
                if (i_auth)
                {
                    // The switch uses these local constant aliases of the enum values as its case
                    // labels.
                    const WlsAuthType NONE = WlsAuthType.Unknown;
                    const WlsAuthType NTLM = WlsAuthType.Ntlm;
                    const WlsAuthType SDL = WlsAuthType.Sdl;
                    const WlsAuthType DEPARTMENTID = WlsAuthType.Da;
                    const WlsAuthType BASIC = WlsAuthType.Basic;

                    // The credential set is chosen by the type currently in use, not by which sets
                    // happen to be filled in.
                    WlsAuthType authType = i_authInfo.UseNowAuthType;
                    switch (authType)
                    {
                        case BASIC:
                            {
                                // BASIC is the only type besides NTLM that carries a domain into
                                // the credential.
                                m_Password  = i_authInfo.AuthBasic.Password;
                                m_User      = i_authInfo.AuthBasic.Account;
                                m_Domain    = i_authInfo.AuthBasic.Domain;
                            }
                            break;
                        case DEPARTMENTID:
                            {
                                // The department ID type takes its account and password from the
                                // AuthCpca settings.
                                m_Password  = i_authInfo.AuthCpca.Password;
                                m_User      = i_authInfo.AuthCpca.Account;
                            }
                            break;
                        case SDL:
                            {
                                m_Password  = i_authInfo.AuthSdl.Password;
                                m_User      = i_authInfo.AuthSdl.Account;
                            }
                            break;
                        case NTLM:
                            {
                                string account = i_authInfo.AuthNtlm.Account;
                                string netBiosName = i_authInfo.AuthNtlm.NetBios;
                                int idx = i_authInfo.AuthNtlm.Account.IndexOf("\\");
                                if (0 <= idx)
                                {
                                    netBiosName = i_authInfo.AuthNtlm.Account.Substring(0, idx);
                                    account = i_authInfo.AuthNtlm.Account.Substring(idx + 1);
                                }
                                m_Password  = i_authInfo.AuthNtlm.Password;
                                m_User      = account;
                                m_Domain    = netBiosName;
                            }
                            break;
                        // NONE is accepted here and later makes executeAuthenticate report
                        // Success without contacting the device.
                        case NONE:
                            {
                                // エラーだが、呼び出しもとで判定しているためここでは何もせず。
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.NOTIFY, "AuthType is Unknown[{0}]",
                                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                            }
                            break;
                        // Any type outside the five handled ones is rejected; the exception passes
                        // through the SrvcException catch below without change.
                        default:
                            {
                                // 認証種別ありえないので例外
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL_EXCEPTION, SrvcTrace.ErrorString());
                                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL_EXCEPTION, "AuthType is invalid[{0}]",
                                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                                throw new SrvcInvalidParametertException(
                                    ModuleErrId.DeviceTarget, ApiCode.WLSAuthenticate.Constract,
                                    "UseNowAuthType is invalid.", null
                                );
                            }
                    }
                }

                // WLSの認証要求の有無を保存する
                m_AuthReq = i_auth;

                // IPアドレスを保存
                m_IpAddress = i_ip;

                // 認証情報を保存する
                m_AuthType = i_authInfo.UseNowAuthType;

                //Eagleで取得できるか？
                m_isEagle = i_isEagle;

                // TaskLogTargetを作成
                ExecTarget = new TaskLogTarget();
                // The result starts as VerifyPassword and stays so unless Execute or its
                // helpers overwrite it, e.g. when the policy is null or logout had no token.
                ExecTarget.Result = ApplicationResultType.VerifyPassword;
                // Returning inside the try still runs the finally block, so the trace-out line is
                // always written.
                return;
            }
            catch (SrvcException)
            {
                // Service exceptions such as the invalid-parameter one are rethrown as they are,
                // so their error id and API code are kept.
                throw;
            }
            catch (System.Exception e)
            {
                //処理中にエラー発生の為、エラー内容を表示
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL_EXCEPTION, SrvcTrace.ErrorString(e) + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                // Any other failure, for example a null i_authInfo or a null credential set, is
                // wrapped with the constructor's API code.
                throw new SrvcGeneralException(
                    ModuleErrId.DeviceTarget, ApiCode.WLSAuthenticate.Constract, e.Message, e
                );
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL, SrvcTrace.TraceOutString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        //WLS認証実行
        public bool Execute()
        {
            // Execute returns true whenever a result was decided, including device-side failures;
            // the actual outcome is read from ExecTarget.Result or AuthResult.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL, SrvcTrace.TraceInString() + "[{0}]",
                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            // 戻り値
            bool bRet = false;

            try
            {
                // Login or logout is chosen only by m_AuthReq; both helpers leave the result
                // untouched when they return false.
                if (m_AuthReq)
                {
                    //認証
                    if (executeAuthenticate())
                    {
                        ExecTarget.Result = ApplicationResultType.Success;
                    }
                }
                else
                {
                    //認証解除
                    if (finishAuthenticate())
                    {
                        ExecTarget.Result = ApplicationResultType.Success;
                    }
                }

                // 結果のリターン
                bRet = true;
            }
            catch (SoapException se)
            {
                // SOAPFault のエラー内容を表示
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCEPTION, SrvcTrace.ErrorString(se) + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // 結果のリターン
                ExecTarget.Result = soapFaultError(se);
                // A SOAP fault is treated as an answered request: the step reports true with the
                // mapped result code.
                bRet = true;
            }
            catch (System.Exception e)
            {
                // それ以外
                // エラー内容を表示
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCEPTION, SrvcTrace.ErrorString(e) + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // For non-SOAP errors the return value is whatever stepError decides.
                bRet = stepError(e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL, SrvcTrace.TraceOutString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // Copied in finally so AuthResult matches ExecTarget.Result on every path,
                // including the exception ones.
                AuthResult = ExecTarget.Result;
            }

            return bRet;
        }

        //WLS情報取得
        public void GetSecurityInfo(ref string o_location, out SecurityToken o_token)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL, SrvcTrace.TraceInString() + "[{0}]",
                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            // Token is null if no login has succeeded yet or after a successful logout.
            o_token = Token;
            // o_location is passed by ref but always overwritten, so its incoming value is
            // ignored.
            o_location = Location;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL, SrvcTrace.TraceOutString() + "[{0}]",
                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
        }

        #endregion

        #region PublicProperty
        // true:認証要求が必要/false:認証解除が必要
        public bool AuthReq
        {
            // Setting this to false between calls switches the same instance from login to logout.
            get { return m_AuthReq; }
            set { m_AuthReq = value; }
        }
        #endregion

        #region PrivateMethod
        //認証
        private bool executeAuthenticate()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL, SrvcTrace.TraceInString() + "[{0}]",
                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            bool bRet = false;
            try
            {
                // An Unknown type means no credentials are registered, so the device is not
                // contacted.
                if (m_AuthType == WlsAuthType.Unknown)
                {
                    // 認証情報が登録されていない場合は何もしない
                    ExecTarget.Result = ApplicationResultType.Success;
                }
                else
                {
                    //認証開始
                    WLSClient wlsClient = new WLSClient(m_IpAddress);
                    // Reusing a location from an earlier login points the new client at the same
                    // target.
                    if (!string.IsNullOrEmpty(Location))
                    {
                        wlsClient.SetTargetLocation(Location);
                    }
                    string url = URL_LEASERVICE;
                    // Eagle devices are queried on the e-comm service path, all others on the lea
                    // path.
                    if (m_isEagle)
                    {
                        url = URL_ECOMMSERVICE;
                    }

                    // A null policy is only traced: bRet stays false, no login is attempted and
                    // the result stays VerifyPassword.
                    WLSPolicyInfo policy = wlsClient.GetPolicy(url);
                    // getPolicy の結果が null なら
                    if (null == policy)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL, "Policy cannot be taken[{0}]",
                                                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    }
                    // 認証情報の中身を精査する
                    else if (!policy.MatchAuthType(getAuthType(policy)))
                    {
                        // 認証情報に差がある場合は失敗
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL, "AuthType is missmatch[{0}]",
                                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                        // Example: a BASIC user whose policy advertises neither Basic2 nor Basic
                        // gets Basic from getAuthType, MatchAuthType(Basic) is false, and the
                        // result becomes UnmatchedAuthType without a login attempt.
                        ExecTarget.Result = ApplicationResultType.VerifyPassword_UnmatchedAuthType;
                    }
                    else
                    {
                        // 認証情報がマッチングしているときは処理を継続する
                        bRet = true;
                    }

                    // The credential is built from the same policy, so its Basic2/SDL2 choice
                    // matches the type that was just checked.
                    if (bRet)
                    {
                        //WLS認証開始
                        Token = wlsClient.Authenticate(getWLSCredential(policy));
                        // Location is read after Authenticate so that a later logout and
                        // GetSecurityInfo use the location returned by this login.
                        Location = wlsClient.Location;
                    }
                }
            }
            catch (System.Exception e)
            {
                // 例外エラーの場合はログを出し、終了する
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCEPTION, SrvcTrace.ErrorString(e) + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                //throwする
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL, SrvcTrace.TraceOutString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }

            // 結果を返す
            return bRet;
        }

        //認証解除
        private bool finishAuthenticate()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL, SrvcTrace.TraceInString() + "[{0}]",
                System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

            bool bRet = false;
            try
            {
                // Without a token there is nothing to cancel, so the method returns false and the
                // result stays VerifyPassword.
                if (Token != null)
                {
                    //認証解除
                    WLSClient wlsClient = new WLSClient(m_IpAddress);
                    if (!string.IsNullOrEmpty(Location))
                    {
                        wlsClient.SetTargetLocation(Location);
                    }

                    // If CancelToken throws, Token is not cleared and the exception reaches
                    // Execute, which maps it to a result.
                    wlsClient.CancelToken(Token);
                    // トークンを解除する
                    Token = null;
                    // Only a token that was actually sent for cancelling produces true and
                    // therefore Success.
                    bRet = true;
                }
                return bRet;
            }
            catch (System.Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.EXCEPTION, SrvcTrace.ErrorString(e) + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                //throwする
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL, SrvcTrace.TraceOutString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        //認証タイプ取得
        private AuthenticationType getAuthType(WLSPolicyInfo i_policy)
        {
            // Stays Unknown for any type not listed; executeAuthenticate returns before calling
            // this when the type is Unknown.
            AuthenticationType authType = AuthenticationType.Unknown;
            switch (m_AuthType)
            {
                case WlsAuthType.Basic:
                    // Basic2 is preferred whenever the policy accepts it, and plain Basic is the
                    // fallback.
                    if (i_policy.MatchAuthType(AuthenticationType.Basic2))
                    {
                        authType = AuthenticationType.Basic2;
                    }
                    else
                    {
                        authType = AuthenticationType.Basic;
                    }
                    break;
                case WlsAuthType.Da:
                    authType = AuthenticationType.DeptID;
                    break;
                case WlsAuthType.Sdl:
                    // SDL follows the same pattern: SDL2 if the policy accepts it, otherwise SDL.
                    if (i_policy.MatchAuthType(AuthenticationType.SDL2))
                    {
                        authType = AuthenticationType.SDL2;
                    }
                    else
                    {
                        authType = AuthenticationType.SDL;
                    }
                    break;
                case WlsAuthType.Ntlm:
                    authType = AuthenticationType.NTLM;
                    break;
            }

            return authType;
        }

        //WLSCredential作成
        private WLSCredential getWLSCredential(WLSPolicyInfo i_policy)
        {
            // Returns null for any type not listed; the Basic/Basic2 and SDL/SDL2 choices mirror
            // getAuthType so the credential matches the type that was checked.
            WLSCredential wlsCredential = null;
            switch (m_AuthType)
            {
                case WlsAuthType.Basic:
                    if (i_policy.MatchAuthType(AuthenticationType.Basic2))
                    {
                        wlsCredential = new WLSCredentialBasic2(m_User, m_Password, m_Domain);
                    }
                    else
                    {
                        wlsCredential = new WLSCredentialBasic(m_User, m_Password, m_Domain);
                    }
                    break;
                case WlsAuthType.Da:
                    wlsCredential = new WLSCredentialDeptId(m_User, m_Password);
                    break;
                case WlsAuthType.Sdl:
                    if (i_policy.MatchAuthType(AuthenticationType.SDL2))
                    {
                        wlsCredential = new WLSCredentialSDL2(m_User, m_Password);
                    }
                    else
                    {
                        wlsCredential = new WLSCredentialSDL(m_User, m_Password);
                    }
                    break;
                case WlsAuthType.Ntlm:
                    // The domain here is the part before the backslash, or the NetBios setting
                    // when the account has no backslash.
                    wlsCredential = new WLSCredentialNTLM(m_User, m_Password, m_Domain);
                    break;
            }
            return wlsCredential;
        }

        //変換
        private string changeEmptyToNULL(string i_target)
        {
            // Maps "" and null to null and returns any other string unchanged, e.g. "DOM" stays
            // "DOM".
            string result = i_target;
            if (string.IsNullOrEmpty(i_target))
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Maps a device SOAP fault to a result code, starting from plain VerifyPassword, which is
        /// kept for any unrecognised fault or any error while reading the fault.
        /// </summary>
        private ApplicationResultType soapFaultError(SoapException i_soapEx)
        {
            ApplicationResultType result = ApplicationResultType.VerifyPassword;
            try
            {
                // A fault can carry a subcode; its presence decides which of the two matching
                // paths below is used.
                SoapFaultSubCode subCode = i_soapEx.SubCode;
                // subCode の null 判定
                if ((null == subCode) && (null != i_soapEx.Code))
                {
                    // With no subcode the top-level fault code is compared case-insensitively, so
                    // "invalidsecuritytoken" also maps to VerifyPassword_Setting; any other top-level code
                    // leaves VerifyPassword.
                    if (0 == string.Compare(i_soapEx.Code.Name, WlsSubCode_InvalidSecurityToken, true))
                    {
                        result = ApplicationResultType.VerifyPassword_Setting;
                    }
                }
                else
                {
                    // subCode が null でなければ、想定される SubCode と Namespace からエラーの内容を決定する。
                    if (matchSubCode(subCode, NAMESPACE_WLS, WlsSubCode_FailedAuthentication))
                    {
                        // Only NTLM and SDL have their own failed-login codes; a failed BASIC or
                        // DEPARTMENTID login keeps VerifyPassword.
                        switch (m_AuthType)
                        {
                            case WlsAuthType.Ntlm:
                                // A failed NTLM login points at the domain credentials.
                                result = ApplicationResultType.VerifyPassword_DomainCredential;
                                break;
                            case WlsAuthType.Sdl:
                                // A failed SDL login points at the local device credentials.
                                result = ApplicationResultType.VerifyPassword_LocalCredential;
                                break;
                        }
                    }
                    else if (matchSubCode(subCode, NAMESPACE_WLS, WlsSubCode_NetworkAccessError))
                    {
                        // The device reported a network access problem while checking the login.
                        result = ApplicationResultType.Network;
                    }
                    else if (matchSubCode(subCode, NAMESPACE_WLS, WlsSubCode_UnableToRetrievePolicy))
                    {
                        // A policy that cannot be retrieved and a missing element are both
                        // reported as VerifyPassword_UnmatchedAuthType.
                        result = ApplicationResultType.VerifyPassword_UnmatchedAuthType;
                    }
                    else if (matchSubCode(subCode, NAMESPACE_WLS, WlsSubCode_ElementDoesNotExist))
                    {
                        result = ApplicationResultType.VerifyPassword_UnmatchedAuthType;
                    }
                    else if (matchSubCode(subCode, NAMESPACE_WLS, WlsSubCode_InvalidTimeRange))
                    {
                        // A time-range fault is reported as a settings problem, the same code as
                        // an invalid token without a subcode.
                        result = ApplicationResultType.VerifyPassword_Setting;
                    }
                    else if (matchSubCode(subCode, NAMESPACE_WLS, WlsSubCode_LockOutError))
                    {
                        // The account is locked out on the device.
                        result = ApplicationResultType.VerifyPassword_LockOutError;
                    }
                }
            }
            catch
            {
                // 例外時は result を VerifyPassword のままとする
            }
            finally
            {
                // Only the trace-out line is written here, whether mapping succeeded or failed.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DETAIL, SrvcTrace.TraceOutString() + "[{0}]",
                    System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }

            return result;
        }

        /// <summary>
        /// Returns false for a null subcode, so each else-if in soapFaultError falls through
        /// safely.
        /// </summary>
        private bool matchSubCode(SoapFaultSubCode i_subCode, string i_namespace, string i_subCodePattern)
        {
            bool result = false;
            if (null != i_subCode)
            {
                // SubCode を直接確認
                string code = i_subCode.Code.Name;
                // The namespace is read from the subcode's own qualified name, not from the
                // top-level fault code.
                string name = i_subCode.Code.Namespace;

                // Both the subcode name and its namespace must match exactly and case-sensitively;
                // a FailedAuthentication from another namespace falls through to
                // VerifyPassword.
                result = (0 == string.Compare(code, i_subCodePattern)) && (0 == string.Compare(name, i_namespace));
            }
            // Example: a subcode named "LockOutError" in NAMESPACE_WLS gives true for the
            // LockOutError pattern and false for every other pattern.
            return result;
        }
        #endregion
    }
}
