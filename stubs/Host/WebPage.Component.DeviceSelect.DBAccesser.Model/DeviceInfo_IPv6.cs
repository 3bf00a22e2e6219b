// Stand-in for the console's managed device record (Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.DBAccesser.Model.DeviceInfo_IPv6).
using System;

namespace Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.DBAccesser.Model
{
    [Serializable]
    public partial class DeviceInfo_IPv6
    {
        public long DeviceID { get; set; }
        public string DeviceName { get; set; }
        public string IPAddress { get; set; }
        public string IPv6Address { get; set; }
        public string ModelName { get; set; }
        public string SerialNumber { get; set; }
    }
}
