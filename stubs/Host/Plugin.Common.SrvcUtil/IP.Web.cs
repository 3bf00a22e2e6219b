// Stand-in for Selnevel.ManagementConsole.Plugin.Common.SrvcUtil.IP of the console (host), the part the
// web pages call: IPv6 addresses written out in full.
using System.Globalization;
using System.Net;
using System.Net.Sockets;

namespace Selnevel.ManagementConsole.Plugin.Common.SrvcUtil
{
    public static partial class IP
    {
        /// <summary>
        /// An IPv6 address whose zero groups were omitted ("fe80::1") in its full form of eight
        /// groups ("fe80:0:0:0:0:0:0:1"); text that is no IPv6 address is returned as it is.
        /// </summary>
        public static string ParseOmittedIPv6Address(string i_address)
        {
            IPAddress address;
            if (string.IsNullOrEmpty(i_address) || !IPAddress.TryParse(i_address, out address)
                || address.AddressFamily != AddressFamily.InterNetworkV6)
            {
                return i_address;
            }
            byte[] bytes = address.GetAddressBytes();
            string[] groups = new string[8];
            for (int i = 0; i < 8; i++)
            {
                groups[i] = ((bytes[2 * i] << 8) | bytes[2 * i + 1]).ToString("x", CultureInfo.InvariantCulture);
            }
            return string.Join(":", groups);
        }
    }
}
