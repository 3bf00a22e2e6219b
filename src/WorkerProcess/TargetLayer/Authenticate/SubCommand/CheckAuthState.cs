/*
 * Checks whether a device is set up for WLS authentication and records the answer in IsValid. The
 * constructor stores the IP address and device id and seeds the task result. Execute then loads
 * the device record and branches on its kind. For an Eagle device, checkState_WLS reads the
 * device's WLS policy for the e-comm admin service URL and accepts any of four authentication
 * types. For an LEA device, checkState_LEA asks the LEA info web service for its auth type and
 * accepts only the exact string WLS. Both checks only ever raise m_isValid to true, and Execute
 * swallows every failure, so IsValid must be read after Execute to learn the outcome.
 */
using System;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.ApiCode;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ACCESS;
using InfoXMLFilePath = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer.Authenticate.SubCommand
{
    class CheckAuthState : LEASubCommandBase
    {
        /// <summary>
        /// Defaults to false and is only ever set to true, by either check. A device that is
        /// neither Eagle nor LEA, or whose check fails or throws, leaves it false.
        /// </summary>
        private bool m_isValid ;
        private string m_IpAddress = string.Empty;
        /// <summary>
        /// 機器ID
        /// </summary>
        private long m_deviceId;
        /// <summary>
        /// URL
        /// </summary>
        private static readonly string URL_ECOMMSERVICE = "/e-comm/AdminService.actv";

        /// <summary>
        /// Matched with CompareTo, so the match is exact and case-sensitive: "wls" or "WLS "
        /// returned by the service does not count, and a null auth type compares as greater and
        /// also fails.
        /// </summary>
        private static readonly string LEA_AUTHTYPE_WLS = "WLS";

        /// <summary>
        /// i_order and i_proxy go to the base constructor. The IP is used only by the WLS branch,
        /// and the device id only by the lookup in Execute.
        /// </summary>
        public CheckAuthState
            ( int i_order
            ,string i_ip
            , long i_deviceId
            , LeaInfoWebService i_proxy
            )
            : base(i_order, null, null, i_proxy)
        {
            SrvcTrace.TraceStart(typeof(CheckAuthState), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());

            // IPアドレスを登録
            m_IpAddress = i_ip;
            // 機器ID
            m_deviceId = i_deviceId;
            // The result starts as VerifyPassword_UnmatchedAuthType and stays that way only if Execute is never
            // called, since Execute always overwrites it.
            ExecTarget = new TaskLogTarget();
            // 初期値(不明)を設定
            ExecTarget.Result = ApplicationResultType.VerifyPassword_UnmatchedAuthType;

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
        }

        /// <summary>
        /// Always returns true and always records Success, even when the device lookup or the
        /// check throws. Callers must use IsValid to learn the outcome.
        /// </summary>
        public bool Execute()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            try
            {
                // Any exception from this lookup or from either check lands in the empty catch
                // below. In that case m_isValid keeps whatever it held, normally false.
                Device device = new DataAccess.BLL.Device().Get(m_deviceId);
                // Eagle is tested first, so a device flagged both ways is checked only through
                // WLS. A device flagged neither way is not checked at all.
                if (device.IsEagle)
                {
                    //WLSの場合、認証方式　= WLSか確認する
                    checkState_WLS();
                }
                else if (device.IsLEA)
                {
                    //LEAの場合、認証方式　= WLSか確認する
                    checkState_LEA();
                }
            }
            catch
            {
                //デバイス情報の取得に失敗しても処理を中断しないためExecTarget.Resultは設定しない。
            }
            //処理成功
            ExecTarget.Result = ApplicationResultType.Success;


            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            return true;
        }

        public bool IsValid
        {
            get { return m_isValid; }
        }


        //--------------------
        /// <summary>
        /// WLSアカウントが存在するか確認する
        /// </summary>
        private void checkState_WLS()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            //----------
            try
            {

                // A new client is built on each call from the IP address stored by the
                // constructor.
                WLSClient wlsUtil = new WLSClient(m_IpAddress);

                //WLSロケーション情報が取得できていればセットする
                if (!string.IsNullOrEmpty(Location))
                {
                    wlsUtil.SetTargetLocation(Location);
                }

                // A null policy is only traced and leaves m_isValid unchanged.
                WLSPolicyInfo policyInfo = wlsUtil.GetPolicy(URL_ECOMMSERVICE);
                if (policyInfo == null)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, "Policy cannot be taken[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                }
                else
                {
                    //当工程では認証アカウント情報の取得は行わないので。
                    //認証方式がWLSかおよび、認証方式が使用できる（取得できた）デバイスだけ認証情報を更新する
                    //WLSで対応している認証方式が取得できればデバイス認証成功とする
                    WLS.WLSAccess.DEFINITION.AuthenticationType[] authenticationTypes = { WLS.WLSAccess.DEFINITION.AuthenticationType.Basic, WLS.WLSAccess.DEFINITION.AuthenticationType.Basic2, WLS.WLSAccess.DEFINITION.AuthenticationType.SDL, WLS.WLSAccess.DEFINITION.AuthenticationType.SDL2 };
                    // Stops at the first match, since one supported type is enough. For example, a
                    // policy offering only SDL2 passes on the fourth iteration.
                    for (int index = 0; index < authenticationTypes.Length; index++)
                    {
                        if (policyInfo.MatchAuthType(authenticationTypes[index]))
                        {
                            m_isValid = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the WLS client are logged and not rethrown, so they never reach
                // Execute.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// LEAアカウントが存在するか確認する
        /// </summary>
        private void checkState_LEA()
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceInString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            //----------
            try
            {
                //前工程にて取得したWebサービスのリダイレクト先があれば
                //リダイレクト先を設定する
                if (!string.IsNullOrEmpty(ServiceLocation_LeaInfo))
                {
                    // Runs before GetAuthType so that the call goes to the location found earlier,
                    // including one stored by the WebException handler below before it retries.
                    setRedirectURL_LeaInfo(ServiceLocation_LeaInfo);
                }

                string authType = LeaInfoProxy.GetAuthType();
                if (LEA_AUTHTYPE_WLS.CompareTo(authType) == 0)
                {
                    m_isValid = true ;
                }
            }
            catch (System.Net.WebException wex)
            {
                //WebExceptionが発生した場合はSSLリダイレクトエラーの可能性があるので処理を行う
                ServiceLocation_LeaInfo = CheckSSLRedirect(wex);

                //SSLリダイレクト先が取得できていれば、Webサービスに再アクセスする
                if (!string.IsNullOrEmpty(ServiceLocation_LeaInfo))
                {
                    // The retry re-enters this method, which applies the newly stored
                    // ServiceLocation_LeaInfo as the redirect before calling GetAuthType again.
                    checkState_LEA();
                }
                else
                {
                    //SSLリダイレクト先が取得できていない場合は、通常のエラーとして処理を継続させる
                    throw;
                }
            }
            catch (Exception ex)
            {
                // This clause catches only exceptions from the try block. A WebException rethrown
                // by the clause above skips it and is not traced here, and both paths end in the
                // empty catch in Execute.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(ex) + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INF, SrvcTrace.TraceOutString() + "[{0}]", Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
    }
}
