// Stand-in for Selnevel.ManagementConsole.Plugin.Common.SrvcData.DeviceData of the console (host), the part the
// worker reads: the device's id and how it is reached and shown (name, product, addresses, serial number).
using System;

namespace Selnevel.ManagementConsole.Plugin.Common.SrvcData
{
    public partial class DeviceData
    {
        public long DeviceID { get; set; }

        public string DeviceName { get; set; }

        public string ProductName { get; set; }

        /// <summary>IPv4 address as text.</summary>
        public string IPAddress { get; set; }

        public string IPv6Address { get; set; }

        public string MacAddress { get; set; }

        public string SerialNumber { get; set; }

        public string Location { get; set; }
    }
}
