/*
 * Public entry point that the SDK calls to get device policy and to issue, cancel and renew
 * security tokens. Each instance owns one PolicyAccesser and one STSAccesser, both first aimed at
 * plain http on the same device, and redirects move the two together. GetPolicy follows redirects
 * by switching both accessers to https on the port given in the redirect. It allows up to a
 * configured number of consecutive retries, using a counter that is kept across calls.
 * Authenticate turns a WLSCredential subclass into the matching MEAPCredential and forwards it to
 * the STS accesser; CancelToken and RenewToken skip null tokens and log them instead.
 */
using System;
using System.IdentityModel.Tokens;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.DEFINITION;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.MSCTX;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.SECURITY;
using static Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.POLICY.WLSCustomTokenClaims;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ACCESS {
    /// <summary>
    /// SDK(DA) interface.
    /// </summary>
    public class WLSClient {

        private const string SDL_INFO = "This device";
        private const string BASIC_INFO = "Basic Authentication";
        private const string DEPTID_INFO = "DeptID";


        private STSAccesser m_sts;
        private PolicyAccesser m_policy;

        /// <summary>
        /// Holds the last Location received from a redirect in GetPolicy; it stays empty until the
        /// first redirect.
        /// </summary>
        private string m_location = string.Empty;
        public string Location { get { return m_location; } }

        /// <summary>
        /// Counts consecutive redirects followed by GetPolicy; it is reset only after a policy call
        /// succeeds.
        /// </summary>
        private int m_retryCount = 0;
        private int m_maxRetryCount;
        private const string RETRYCOUNT = "RetryCount";
        private const int DEFOULT_RETRY_COUNT = 5;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="i_ipAddress">MFP IP address.</param>
        public WLSClient(string i_ipAddress) {

            Common.Srvc.SrvcTrace.TraceStart(typeof(WLSClient), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

            WLSConfigFileAccesser configFileAccesser = new WLSConfigFileAccesser();
            // 最大リトライ回数の取得
            try
            {
                // TryParse fails on a null, empty or non-numeric value (for example a missing
                // value attribute), and the default of 5 is then used.
                if (!int.TryParse(configFileAccesser.GetValueData(RETRYCOUNT), out m_maxRetryCount))
                {
                    // DAが起動しない、ManagementConsole再起動しないと設定されない問題対策
                    m_maxRetryCount = DEFOULT_RETRY_COUNT;
                }
            }
            catch (Exception)
            {
                // Any failure while reading the settings file also falls back to 5; GetValueData
                // rethrows FileNotFoundException, so a missing file ends up here.
                m_maxRetryCount = DEFOULT_RETRY_COUNT;
            }
            // Both accessers always start on http; they move to https only through SetSSLPort
            // after a redirect.
            m_policy = new PolicyAccesser(i_ipAddress, false);
            m_sts = new STSAccesser(i_ipAddress, false);
        }

        /// <summary>
        /// Constructor for assumed https connection.
        /// </summary>
        /// <param name="i_ipAddress">MFP IP address</param>
        /// <param name="i_port">MFP ssl port</param>
        public WLSClient(string i_ipAddress, string i_port)
        {

            Common.Srvc.SrvcTrace.TraceStart(typeof(WLSClient), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            WLSConfigFileAccesser configFileAccesser = new WLSConfigFileAccesser();
            // 最大リトライ回数の取得
            try
            {
                if (!int.TryParse(configFileAccesser.GetValueData(RETRYCOUNT), out m_maxRetryCount))
                {
                    // DAが起動しない、ManagementConsole再起動しないと設定されない問題対策
                    m_maxRetryCount = DEFOULT_RETRY_COUNT;
                }
            }
            catch (Exception)
            {
                m_maxRetryCount = DEFOULT_RETRY_COUNT;
            }
            m_policy = new PolicyAccesser(i_ipAddress, false, i_port);
            m_sts = new STSAccesser(i_ipAddress, false, i_port);
        }

        /// <summary>
        /// Set the url for redirection.
        /// It is called from SDK when receiving WLSRedirectException.
        /// </summary>
        /// <param name="i_location">Location URI string</param>
        public void SetTargetLocation(string i_location)
        {
            // Keeps each service's own path and replaces only the scheme, host and port with those
            // of i_location, so Policy and STS follow the same redirect.
            m_policy.SetRedirectUri(i_location);
            m_sts.SetRedirectUri(i_location);
        }

        /// <summary>
        /// Get device policy.
        /// </summary>
        /// <param name="i_endPoint">Target end point</param>
        /// <returns>Device policy including BasicHttpBinding, cacheControl, expires and expectedContentTypes.</returns>
        /// <exception cref="Valrotro.Dam.WLS.PolicyService.WLSWSFaultException">WLSWSFaultException</exception>
        /// <exception cref="Common.Srvc.SrvcNullException">SrvcNullException</exception>
        /// <exception cref="System.Net.WebException">WebException</exception>
        public WLSPolicyInfo GetPolicy(string i_endPoint)
        {
            try
            {
                WLSPolicyInfo result = m_policy.GetPolicy(i_endPoint);
                // Resetting after success gives the next redirect chain a full retry allowance.
                m_retryCount = 0;
                return result;
            }
            catch (WLSRedirectException redirEx)
            {
                // With the default of 5, redirects are followed while the counter is 0 to 4; a
                // sixth consecutive redirect is rethrown to the caller. A maximum of 0 or less
                // rethrows the first redirect.
                if (m_retryCount < m_maxRetryCount)
                {
                    m_location = redirEx.Location;
                    Uri newLocation = new Uri(m_location);
                    int sslPort = newLocation.Port;
                    // SslPortを設定します
                    m_policy.SetSSLPort(sslPort);
                    m_sts.SetSSLPort(sslPort);
                    m_retryCount++;
                    // The retry is a recursive call; the recursion depth is bounded by
                    // m_maxRetryCount.
                    return GetPolicy(i_endPoint);
                }
                // Once the limit is reached, the original WLSRedirectException propagates, and the
                // accessers stay on the last port that was set.
                throw;
            }
        }

        /// <summary>
        /// Authenticate the user
        /// </summary>
        /// <param name="i_credential">User's credential.</param>
        /// <returns>SecurityToken</returns>

        /// <exception cref="System.ServiceModel.FaultException">FaultException</exception>
        /// <exception cref="Common.Srvc.SrvcNullException">SrvcNullException</exception>
        /// <exception cref="Common.Srvc.SrvcException">SrvcException</exception>
        /// <exception cref="System.Exception">Exception</exception>
        public SecurityToken Authenticate(WLSCredential i_credential)
        {

            AuthInfo authInfo = new AuthInfo();
            // AuthType is the enum name of the credential's type; Info comes from the subclass
            // override, which is the domain for NTLM and a fixed label for the others.
            authInfo.AuthType = i_credential.AuthenticationType.ToString();
            authInfo.Info = i_credential.Info;

            SecurityToken securityToken = null;
            MEAPCredential credential = null;


            // Each case casts i_credential to the subclass that matches its AuthenticationType, so
            // the reported type and the runtime class must agree.
            switch (i_credential.AuthenticationType)
            {
                case AuthenticationType.SDL:

                    WLSCredentialSDL infoSDL = i_credential as WLSCredentialSDL;
                    credential = new SDLCredential(infoSDL.UserName, infoSDL.Password);

                    break;

                case AuthenticationType.SDL2:

                    WLSCredentialSDL2 infoSDL2 = i_credential as WLSCredentialSDL2;
                    credential = new SDL2Credential(infoSDL2.UserName, infoSDL2.Password);

                    break;

                case AuthenticationType.NTLM:

                    WLSCredentialNTLM infoNTLM = i_credential as WLSCredentialNTLM;
                    credential = new NTLMCredential(infoNTLM.UserName, infoNTLM.Password, infoNTLM.Domain);

                    break;

                case AuthenticationType.Basic:

                    WLSCredentialBasic infoBasic = i_credential as WLSCredentialBasic;
                    credential = new BasicCredential(infoBasic.UserName, infoBasic.Password, infoBasic.Domain);

                    break;

                case AuthenticationType.Basic2:

                    WLSCredentialBasic2 infoBasic2 = i_credential as WLSCredentialBasic2;
                    credential = new Basic2Credential(infoBasic2.UserName, infoBasic2.Password, infoBasic2.Domain);

                    break;

                case AuthenticationType.DeptID:

                    string lastJobOwner = null;
                    WLSCredentialDeptId infoDeptId = i_credential as WLSCredentialDeptId;

                    // The comparison is ordinal-culture and case-sensitive, so the job owner is
                    // sent only when Info is exactly "DA-SFP"; otherwise lastJobOwner stays null.
                    if (string.Compare(infoDeptId.Info, "DA-SFP", false) == 0)
                    {
                        lastJobOwner = infoDeptId.CPCAJobOwner;
                    }

                    credential = new DeptIdCredential(infoDeptId.CPCAUserId, infoDeptId.CPCAPassword, lastJobOwner);

                    break;
            }

            // A type with no case here, such as Unknown, leaves credential null, so null is
            // returned and the STS service is never contacted.
            if (credential != null)
            {
                securityToken = m_sts.Authenticate(credential, authInfo);
            }

            return securityToken;
        }

        /// <summary>
        /// Cancel a validated security token.
        /// </summary>
        /// <param name="i_token">SecurityToken for cancelling.</param>

        /// <exception cref="System.ServiceModel.FaultException">FaultException</exception>
        /// <exception cref="Common.Srvc.SrvcNullException">SrvcNullException</exception>
        /// <exception cref="Common.Srvc.SrvcException">SrvcException</exception>
        /// <exception cref="System.Exception">Exception</exception>
        public void CancelToken(SecurityToken i_token)
        {

            // A null token is logged at error level and ignored rather than thrown.
            if (i_token != null)
            {
                m_sts.CancelToken(i_token);
            }
            else
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.ERROR, "SecurityToken is nothing.");
            }
        }

        /// <summary>
        /// Renew(Extend) a validated security token.
        /// </summary>
        /// <param name="i_token">SecurityToken for renewing.</param>

        /// <exception cref="System.ServiceModel.FaultException">FaultException</exception>
        /// <exception cref="Common.Srvc.SrvcNullException">SrvcNullException</exception>
        /// <exception cref="Common.Srvc.SrvcException">SrvcException</exception>
        /// <exception cref="System.Exception">Exception</exception>
        public void RenewToken(SecurityToken i_token)
        {

            // As with CancelToken, a null token only produces an error trace and the method
            // returns normally.
            if (i_token != null)
            {
                m_sts.RenewToken(i_token);
            }
            else
            {
                Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.ERROR, "SecurityToken is nothing.");

            }
        }
    }

}
