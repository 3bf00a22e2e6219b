// Stand-in for Selnevel.ManagementConsole.Plugin.Common.SrvcData.DistributedServiceData of the console
// (host): one server of the console's distributed services with its address. IPADDRESS holds an IPv4
// address as System.Net.IPAddress(long) takes it; IPv6Address holds an IPv6 address as text.
// Other areas add the members they read in DistributedServiceData.<Area>.cs.
using System;

namespace Selnevel.ManagementConsole.Plugin.Common.SrvcData
{
    [Serializable]
    public partial class DistributedServiceData
    {
        public long ServiceId { get; set; }

        public long IPADDRESS { get; set; }

        public string IPv6Address { get; set; }
    }
}
