using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ACCESS
{
    /// <summary>
    /// Thrown by PolicyAccesser.GetPolicy when the device answers 302 Found; carries the Location
    /// header that WLSClient follows.
    /// </summary>
    public class WLSRedirectException : Exception
    {
        private string m_location;

        public WLSRedirectException(string i_location)
            : base("Redirect to " + i_location)
        {
            m_location = i_location;
        }

        /// <summary>
        /// Location header of the redirect response.
        /// </summary>
        public string Location
        {
            get { return m_location; }
        }
    }
}
