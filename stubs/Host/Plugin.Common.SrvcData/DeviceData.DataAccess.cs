// Stand-in for Selnevel.ManagementConsole.Plugin.Common.SrvcData.DeviceData of the console (host), the part
// the plug-in's device BLL (063 Device) copies into its device list: the address bytes (over the IPAddress
// and MacAddress texts) and the further device properties.
using System;
using System.Globalization;
using System.Net;

namespace Selnevel.ManagementConsole.Plugin.Common.SrvcData
{
    public partial class DeviceData
    {
        /// <summary>IPv4 address bytes of IPAddress; null when it holds no IPv4 address.</summary>
        public byte[] byteIPAddress
        {
            get
            {
                IPAddress address;
                if (string.IsNullOrEmpty(IPAddress) || !System.Net.IPAddress.TryParse(IPAddress, out address))
                {
                    return null;
                }
                return address.GetAddressBytes();
            }
            set { IPAddress = value == null ? null : new IPAddress(value).ToString(); }
        }

        /// <summary>MAC address bytes of MacAddress (text with ':' or '-' between the bytes); null when none.</summary>
        public byte[] MACAddress
        {
            get
            {
                if (string.IsNullOrEmpty(MacAddress))
                {
                    return null;
                }
                string[] parts = MacAddress.Split(':', '-');
                byte[] bytes = new byte[parts.Length];
                for (int i = 0; i < parts.Length; i++)
                {
                    bytes[i] = byte.Parse(parts[i], NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                }
                return bytes;
            }
            set { MacAddress = value == null ? null : BitConverter.ToString(value); }
        }

        public string NICProductName { get; set; }

        public int MonoMaxEngineSpeed { get; set; }

        public long TotalPrintPage { get; set; }

        public string Comment { get; set; }

        public bool IsEFIDevice { get; set; }

        /// <summary>Product type id of the console's device table (see DefineValue.PRODUCT_TYPE_*).</summary>
        public int ProductType { get; set; }

        public int StatusCode { get; set; }

        public string CommunityName { get; set; }

        public DateTime DeviceAccessTimeStamp { get; set; }

        public int DiscoveryMethod { get; set; }
    }
}
