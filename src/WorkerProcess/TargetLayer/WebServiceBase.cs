/*
 * Holds URL format strings for plain and SSL web service addresses, plus a url, port and timeout
 * settings bag. LEASubCommandBase fills FORMAT_SSLURL with a host, port and path to rebuild proxy
 * URLs.
 */
using System.ServiceModel;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    /// <summary>
    /// controls web service access.
    /// </summary>
    internal class WebServiceBase
    {
        public const string FORMAT_URL = "http://{0}:{1}{2}";
        public const string FORMAT_SSLURL = "https://{0}:{1}{2}";
        public const string HEADER_LOCATION = "Location";

        private string murl = string.Empty;
        public string url
        {
            get
            {
                return murl;
            }
            set
            {
                murl = value;
            }
        }

        private string mport = string.Empty;
        public string port
        {
            get
            {
                return mport;
            }
            set
            {
                mport = value;
            }
        }

        /// <summary>
        /// Defaults to 30000 until set.
        /// </summary>
        private int mtimeout = 30000;
        public int timeout
        {
            get
            {
                return mtimeout;
            }
            set
            {
                mtimeout = value;
            }
        }
    }
}
