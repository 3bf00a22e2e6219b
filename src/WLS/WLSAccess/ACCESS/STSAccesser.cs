using System;
using System.IdentityModel.Tokens;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ACCESS {
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.DEFINITION;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.MSCTX;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.SECURITY;
    using static Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.POLICY.WLSCustomTokenClaims;

    /// <summary>
    /// Class for token operations.
    /// </summary>
    class STSAccesser : WLSAccesser {

        /// <summary>
        /// This must match the STS element name in the settings file, and the "STS" default is used
        /// when the file is missing.
        /// </summary>
        private const string CONFIG_STS = "STS";

        /// <summary>
        /// Created lazily on first use with the timeout, proxy and Mtom values in force at that
        /// moment. Later changes to those values do not reach an existing instance, but Url is
        /// passed on every call.
        /// </summary>
        private WLSSecurity m_wlsSecurity;

        #region Public Methods

        /// <summary>
        /// Constractor for https connection.
        /// </summary>
        /// <param name="i_ipAddress">MFP IP address</param>
        /// <param name="i_requireSsl">require https connection or not</param>
        public STSAccesser(string i_ipAddress, bool i_requireSsl) {

            Common.Srvc.SrvcTrace.TraceStart(typeof(STSAccesser), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

            WSSetting setting = this.GetSetting(CONFIG_STS);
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
        public STSAccesser(string i_ipAddress, bool i_requireSsl, string i_port) {

            Common.Srvc.SrvcTrace.TraceStart(typeof(STSAccesser), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

            WSSetting setting = this.GetSetting(CONFIG_STS);
            this.CreateURL(i_ipAddress, i_port, setting.Url, i_requireSsl);
            this.Timeout = setting.Timeout;
            this.Proxy = setting.ProxyFlg;
            //Mtomはできないので設定しない
            this.Mtom = false;
        }

        /// <summary>
        /// Authenticate the user.
        /// </summary>
        /// <param name="i_credential">User credentional for authenticating.</param>
        /// <param name="i_authInfo">User information.</param>
        /// <returns>SecurityToken</returns>

        /// <exception cref="System.ServiceModel.FaultException">FaultException</exception>
        /// <exception cref="Common.Srvc.SrvcNullException">SrvcNullException</exception>
        /// <exception cref="Common.Srvc.SrvcException">SrvcException</exception>
        /// <exception cref="System.Exception">Exception</exception>
        public SecurityToken Authenticate(MEAPCredential i_credential, AuthInfo i_authInfo) {

            if (m_wlsSecurity == null) {
                m_wlsSecurity = new WLSSecurity(this.Timeout, this.Proxy, this.Mtom);
            }

            // Url is read at each call, so a redirect or port change made earlier in WLSClient
            // applies here.
            return m_wlsSecurity.Authenticate(this.Url, i_credential, i_authInfo);
        }
        
        /// <summary>
        /// Cancel a validated token.
        /// </summary>
        /// <param name="i_securityToken">Validated SecurityToken.</param>

        /// <exception cref="System.ServiceModel.FaultException">FaultException</exception>
        /// <exception cref="Common.Srvc.SrvcNullException">SrvcNullException</exception>
        /// <exception cref="Common.Srvc.SrvcException">SrvcException</exception>
        /// <exception cref="System.Exception">Exception</exception>
        public void CancelToken(SecurityToken i_securityToken) {

            if (m_wlsSecurity == null) {
                m_wlsSecurity = new WLSSecurity(this.Timeout, this.Proxy, this.Mtom);
            }

            // A null token is silently ignored here. It still causes m_wlsSecurity to be created
            // first.
            if (i_securityToken != null) {
                m_wlsSecurity.CancelToken(this.Url, i_securityToken);
            }

        }

        /// <summary>
        /// Renew a validated token.
        /// </summary>
        /// <param name="i_securityToken">Validated SecurityToken.</param>

        /// <exception cref="System.ServiceModel.FaultException">FaultException</exception>
        /// <exception cref="Common.Srvc.SrvcNullException">SrvcNullException</exception>
        /// <exception cref="Common.Srvc.SrvcException">SrvcException</exception>
        /// <exception cref="System.Exception">Exception</exception>
        public void RenewToken(SecurityToken i_securityToken) {

            if (m_wlsSecurity == null) {
                m_wlsSecurity = new WLSSecurity(this.Timeout, this.Proxy, this.Mtom);
            }

            // As in CancelToken, a null token is ignored without error.
            if (i_securityToken != null) {
                m_wlsSecurity.RenewToken(this.Url, i_securityToken);
            }
        }

        #endregion
    }
}
