// Stand-in for Selnevel.ManagementConsole.Plugin.Common.ServiceDBAccessor.Bll.ServiceDBAccessor of the
// console (host): the list of the console's distributed services. The stand-in reads it from the
// appSetting "DistributedServices", entries "id=address" separated by ';' (address IPv4 or IPv6), e.g.
// "1=127.0.0.1". Other areas add the members they call in ServiceDBAccessor.<Area>.cs.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData;

namespace Selnevel.ManagementConsole.Plugin.Common.ServiceDBAccessor.Bll
{
    public partial class ServiceDBAccessor
    {
        /// <summary>The service with the given id; null when the list holds no such id.</summary>
        public DistributedServiceData GetService(long i_serviceId)
        {
            foreach (DistributedServiceData service in ReadServices())
            {
                if (service.ServiceId == i_serviceId)
                {
                    return service;
                }
            }
            return null;
        }

        private static List<DistributedServiceData> ReadServices()
        {
            List<DistributedServiceData> services = new List<DistributedServiceData>();
            string setting = ConfigurationManager.AppSettings["DistributedServices"];
            if (string.IsNullOrEmpty(setting))
            {
                return services;
            }
            foreach (string entry in setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int separator = entry.IndexOf('=');
                if (separator <= 0)
                {
                    throw new ConfigurationErrorsException("DistributedServices entry \"" + entry + "\" is not id=address.");
                }
                DistributedServiceData service = new DistributedServiceData();
                service.ServiceId = long.Parse(entry.Substring(0, separator).Trim(), CultureInfo.InvariantCulture);
                IPAddress address = IPAddress.Parse(entry.Substring(separator + 1).Trim());
                if (address.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    service.IPv6Address = address.ToString();
                }
                else
                {
                    service.IPADDRESS = BitConverter.ToUInt32(address.GetAddressBytes(), 0);
                }
                services.Add(service);
            }
            return services;
        }
    }
}
