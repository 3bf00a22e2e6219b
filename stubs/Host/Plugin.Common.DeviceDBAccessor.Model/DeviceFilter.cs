// Stand-in for Selnevel.ManagementConsole.Plugin.Common.DeviceDBAccessor.Model.DeviceFilter of the console
// (host): conditions of a device search in the console's device table (DeviceDBAccessor.GetDevices). A text
// condition matches devices whose value contains it (case-insensitive); a null condition is not applied.
using System.Collections.Generic;

namespace Selnevel.ManagementConsole.Plugin.Common.DeviceDBAccessor.Model
{
    public partial class DeviceFilter
    {
        public string MachineName { get; set; }
        public string ProductName { get; set; }
        public string Location { get; set; }
        public string IPAddress { get; set; }
        public string IPv6Address { get; set; }
        public string MACAddress { get; set; }
        public string DomainName { get; set; }
        public string HostName { get; set; }
        public string NICProductName { get; set; }
        public string Comment { get; set; }

        /// <summary>Product types to keep (null: any).</summary>
        public IList<int> ProductType { get; set; }

        /// <summary>Product types to leave out (null: none).</summary>
        public IList<int> ProductTypeExclusive { get; set; }

        /// <summary>Device function conditions (DefineValue.ENABLE / DISABLE; null: not applied).</summary>
        public int? EnableColor { get; set; }
        public int? EnableA3LedgerPaper { get; set; }
        public int? EnableFax { get; set; }
        public int? EnableSend { get; set; }
        public int? EnablebulkFeed { get; set; }
        public int? EnableEnvelope { get; set; }
        public int? EnableDuplex { get; set; }
        public int? EnableFeed { get; set; }
        public int? EnableScan { get; set; }
        public int? EnableStaple { get; set; }
        public int? EnableSort { get; set; }
        public int? EnableSaddleStitch { get; set; }
        public int? EnableZFold { get; set; }
        public int? EnablePanchHole { get; set; }
        public int? EnableInsertFeed { get; set; }
        public int? EnableTrim { get; set; }
        public int? EnableSNMPv3 { get; set; }
    }
}
