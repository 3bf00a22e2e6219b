using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ACCESS {
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.DEFINITION;

    /// <summary>
    /// Class for connecting.
    /// </summary>
    class WLSAccesser {

        private const string URL_FORMAT = "http://{0}:{1}{2}";
        private const string URL_SSL_FORMAT = "https://{0}:{1}{2}";

        private int m_timeout;
        private bool m_proxy;
        private bool m_mtom;
        /// <summary>
        /// This is empty until CreateURL runs. SetRedirectUri and SetSSLPort parse it with new Uri,
        /// which throws UriFormatException on an empty string.
        /// </summary>
        private string m_url = string.Empty;

        /// <summary>
        /// Constractor.
        /// </summary>
        public WLSAccesser() {
        }

        /// <summary>
        /// Set the url for redirection.
        /// </summary>
        /// <param name="i_location">Location URI string</param>
        public void SetRedirectUri(string i_location) {
            Uri oldUri = new Uri(m_url);
            Uri newUri = new Uri(i_location);
            m_url = newUri.GetLeftPart(UriPartial.Authority) + oldUri.LocalPath;
        }

        /// <summary>
        /// Set the ssl port.
        /// </summary>
        /// <param name="i_port">MFP ssl port.</param>
        public void SetSSLPort(int i_port)
        {
            // This always switches to https and keeps the host and path. The query and fragment
            // are dropped.
            Uri url = new Uri(m_url);
            CreateURL(url.Host, i_port.ToString(), url.LocalPath, true);
        }

        /// <summary>
        /// Get the setting data for connecting.
        /// </summary>
        /// <param name="i_serviceName">WLS service name</param>
        /// <returns>Setting data for connecting.</returns>
        /// <exception cref="System.Exception">Exception</exception>
        protected WSSetting GetSetting(string i_serviceName) {
            try {
                WLSConfigFileAccesser wcf = new WLSConfigFileAccesser();

                return wcf.GetSettingData(i_serviceName);
            }
            catch (Exception) {
                // Exceptions from the config reader pass through unchanged, including
                // SrvcBadValueException.
                throw;
            }
        }

        #region Protected Methods

        /// <summary>
        /// Create url.
        /// </summary>
        /// <param name="i_ipAddress">MFP IP address</param>
        /// <param name="i_port">MFP port</param>
        /// <param name="i_url">Requesting URL</param>
        /// <param name="i_requireSsl">Use http or not</param>
        protected void CreateURL(string i_ipAddress, string i_port, string i_url, bool i_requireSsl) {

            if (!i_requireSsl) {
                m_url = string.Format(URL_FORMAT, i_ipAddress, i_port, i_url);
            }
            else {
                m_url = string.Format(URL_SSL_FORMAT, i_ipAddress, i_port, i_url);
            }
        }

        #endregion

        #region Public Methods (Getter and Setter)

        /// <summary>
        /// Get or set url.
        /// </summary>
        public string Url {
            get { return this.m_url; }
            set { this.m_url = value; }
        }

        /// <summary>
        /// Get or set Timeout.
        /// </summary>
        public int Timeout {
            get { return this.m_timeout; }
            set { this.m_timeout = value; }
        }

        /// <summary>
        /// Get or set Proxy.
        /// </summary>
        public bool Proxy {
            get { return this.m_proxy; }
            set { this.m_proxy = value; }
        }

        /// <summary>
        /// Get or set Mtom.
        /// </summary>
        public bool Mtom {
            get { return this.m_mtom; }
            set { this.m_mtom = value; }
        }

        #endregion
    }
    
    /// <summary>
    /// User specific class for redirecting.
    /// </summary>
    public class WLSAuthInfo
    {
        private string m_info;
        private System.Collections.ArrayList m_subInfoList;
        private string m_authType;

        public WLSAuthInfo()
        {
            m_info = null;
            // SubInfoList starts as an empty list rather than null.
            m_subInfoList = new System.Collections.ArrayList();
            m_authType = null;
        }
        public string Info { get { return m_info; } set { m_info = value; } }
        public System.Collections.ArrayList SubInfoList { get { return m_subInfoList; } set { m_subInfoList = value; } }
        public string AuthType { get { return m_authType; } set { m_authType = value; } }
    }

}
