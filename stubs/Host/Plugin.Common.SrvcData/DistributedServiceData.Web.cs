// Stand-in for Selnevel.ManagementConsole.Plugin.Common.SrvcData.DistributedServiceData of the console (host),
// the part the web pages read: the console (CMC) a discovered service belongs to and its display name.
namespace Selnevel.ManagementConsole.Plugin.Common.SrvcData
{
    public partial class DistributedServiceData
    {
        public long CmcID { get; set; }

        public string AliasName { get; set; }
    }
}
