// Stand-in for Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.DBAccesser.Model.DeviceInfo
// of the console (host): a device as the console's device-select component lists it (device data
// plus icon, status, error counts, IP as a number and MAC text).
using System;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData;

namespace Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.DBAccesser.Model
{
    [Serializable]
    public partial class DeviceInfo : DeviceData
    {
        public int DeviceIcon { get; set; }

        public long? DeviceStatus { get; set; }

        public uint? ErrorCategory { get; set; }

        public long ErrorCnt { get; set; }

        public long IPAddress { get; set; }

        public string MACAddr { get; set; }

        public int? MajorStatus { get; set; }

        public int? MinorStatus { get; set; }
    }
}
