/*
 * Connects to the device's policy web service and fetches the policy for an endpoint. The
 * constructors read the "Policy" entry from the WLS settings file through the inherited
 * GetSetting, build the service URL with CreateURL, and copy the timeout and proxy flag into the
 * base-class properties. GetPolicy then creates a WLSPolicyService client from those properties,
 * calls it once, and disposes it. A 302 reply becomes a WLSRedirectException carrying the Location
 * header, so the caller can move to the new address and retry.
 */
using System.Web.Services.Protocols;
using System.Net;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ACCESS {
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.DEFINITION;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ApiCode;

    /// <summary>
    /// Class for connecting to Policy Service.
    /// </summary>
    class PolicyAccesser : WLSAccesser {

        /// <summary>
        /// Element name passed to GetSetting; WLSConfigFileAccesser matches it against element
        /// names ignoring case, and when the settings file is missing it chooses the built-in
        /// Policy defaults.
        /// </summary>
        private const string CONFIG_POLICY = "Policy";
        /// <summary>
        /// Response header that holds the target address when the device answers with a redirect.
        /// </summary>
        private const string REDIRECT_LOCATION = "Location";    //redirected URI key.
        
        /// <summary>
        /// Constractor for https connection.
        /// </summary>
        /// <param name="i_ipAddress">MFP IP address</param>
        /// <param name="i_requireSsl">require https connection or not</param>
        public PolicyAccesser(string i_ipAddress, bool i_requireSsl) {

            Common.Srvc.SrvcTrace.TraceStart(typeof(PolicyAccesser), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

            WSSetting setting = this.GetSetting(CONFIG_POLICY);
            this.CreateURL(i_ipAddress, setting.Port, setting.Url, i_requireSsl);
            this.Timeout = setting.Timeout;
            this.Proxy = setting.ProxyFlg;
            //Mtomはできないので設定しない
            this.Mtom = false;
        }

        /// <summary>
        /// Constractor for assumed https connection.
        /// </summary>
        /// <param name="i_ipAddress">MFP IP address</param>
        /// <param name="i_requireSsl">require https connection or not</param>
        /// <param name="i_port">MFP ssl port</param>
        public PolicyAccesser(string i_ipAddress, bool i_requireSsl, string i_port)
        {

            Common.Srvc.SrvcTrace.TraceStart(typeof(PolicyAccesser), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

            WSSetting setting = this.GetSetting(CONFIG_POLICY);
            // Only the port source differs from the first constructor: the caller's port replaces
            // the configured one, while the path, timeout and proxy flag still come from the
            // settings file.
            this.CreateURL(i_ipAddress, i_port, setting.Url, i_requireSsl);
            this.Timeout = setting.Timeout;
            this.Proxy = setting.ProxyFlg;
            //Mtomはできないので設定しない
            this.Mtom = false;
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

            WLSPolicyService policyService = null;

            try
            {
                policyService = new WLSPolicyService();

                // When the proxy flag is false, an empty WebProxy with no address is set, so the
                // request goes straight to the device instead of through the system default proxy.
                if (!this.Proxy)
                {
                    policyService.Proxy = new WebProxy();
                }
                // The client is switched to SOAP 1.2 before the call is made.
                policyService.SoapVersion = System.Web.Services.Protocols.SoapProtocolVersion.Soap12;
                policyService.Timeout = this.Timeout;

                policyService.Url = this.Url;

                // Url is read at call time, so a change made by SetRedirectUri or SetSSLPort takes
                // effect on the next GetPolicy call.
                return new WLSPolicyInfo(policyService.GetPolicy(i_endPoint));

            }
            catch (WebException webEx)
            {
                HttpWebResponse webResponse = webEx.Response as HttpWebResponse;
                // Only a 302 Found reply is turned into a redirect; WLSClient.GetPolicy catches
                // WLSRedirectException and retries on the port taken from this Location value.
                if (webResponse != null && webResponse.StatusCode == HttpStatusCode.Found)
                {
                    Common.Srvc.SrvcTrace.WriteLine(Common.Srvc.SrvcTrace.TraceLevel.ERROR, "Device returned the request to redirect .");
                    throw new WLSRedirectException(webResponse.Headers[REDIRECT_LOCATION]);
                }
                // Every other WebException, including other HTTP error statuses, is rethrown with
                // its original stack.
                throw;
            }
            finally
            {
                if (policyService != null)
                {
                    // Runs on success and on every exception path, so each call releases its own
                    // client; no client is kept between calls.
                    policyService.Dispose();
                    policyService = null;
                }
            }
        }
    }
}
