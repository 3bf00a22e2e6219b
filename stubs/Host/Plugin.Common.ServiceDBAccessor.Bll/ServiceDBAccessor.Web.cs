// Stand-in for Selnevel.ManagementConsole.Plugin.Common.ServiceDBAccessor.Bll.ServiceDBAccessor of the console (host),
// the part the web pages call: the services the console has discovered on its devices.
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData;

namespace Selnevel.ManagementConsole.Plugin.Common.ServiceDBAccessor.Bll
{
    public partial class ServiceDBAccessor
    {
        public IList<DistributedServiceData> GetDeviceDiscoveredServices()
        {
            return ReadServices();
        }
    }
}
