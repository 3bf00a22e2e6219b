// Stand-in for Selnevel.ManagementConsole.Plugin.Common.SrvcUtil.IP of the console (host): IPv4 address
// conversions.
namespace Selnevel.ManagementConsole.Plugin.Common.SrvcUtil
{
    public static partial class IP
    {
        /// <summary>The IPv4 address bytes (network order) as a number, e.g. 127.0.0.1 gives 0x7F000001; 0 for no address.</summary>
        public static long ParseLong(byte[] i_address)
        {
            long value = 0;
            if (i_address == null)
            {
                return value;
            }
            foreach (byte b in i_address)
            {
                value = (value << 8) | b;
            }
            return value;
        }
    }
}
