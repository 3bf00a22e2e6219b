// Stand-in for Selnevel.ManagementConsole.Plugin.Common.SrvcUtil.MAC of the console (host): MAC address
// conversions.
namespace Selnevel.ManagementConsole.Plugin.Common.SrvcUtil
{
    public static partial class MAC
    {
        /// <summary>The MAC address bytes as text, e.g. "00-1E-8F-01-02-03"; empty for no address.</summary>
        public static string toString(byte[] i_address)
        {
            if (i_address == null)
            {
                return string.Empty;
            }
            string[] parts = new string[i_address.Length];
            for (int i = 0; i < i_address.Length; i++)
            {
                parts[i] = i_address[i].ToString("X2");
            }
            return string.Join("-", parts);
        }
    }
}
