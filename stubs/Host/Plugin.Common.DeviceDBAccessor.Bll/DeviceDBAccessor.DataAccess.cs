// Stand-in for Selnevel.ManagementConsole.Plugin.Common.DeviceDBAccessor.Bll.DeviceDBAccessor of the console
// (host), the part the plug-in's device BLL (063 Device) calls: device searches with a DeviceFilter, one
// device by id, and writing a device back to the console's device file. The stand-in console is one server,
// so every device belongs to whichever console (cmc) id is asked for; the device file records no device
// functions, so the function conditions (DeviceFilter.Enable*) are not applied. The worker's device threads, the site
// and the scheduler stand-in write the file at once: a write holds StoreFile's lock and renames the new file into place.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Xml;
using Selnevel.ManagementConsole.Plugin.Common.DeviceDBAccessor.Model;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData;
using Selnevel.ManagementConsole.StandIn;

namespace Selnevel.ManagementConsole.Plugin.Common.DeviceDBAccessor.Bll
{
    public partial class DeviceDBAccessor
    {
        /// <summary>The registered devices that meet the conditions.</summary>
        public IList<DeviceData> GetDevices(DeviceFilter i_condition)
        {
            return Select(GetAllDevices(), i_condition);
        }

        /// <summary>The registered devices with these ids that meet the conditions.</summary>
        public IList<DeviceData> GetDevices(List<long> i_deviceIds, DeviceFilter i_condition)
        {
            return Select(GetDevices(i_deviceIds), i_condition);
        }

        /// <summary>The devices of the console server i_cmcId that meet the conditions.</summary>
        public IList<DeviceData> GetDevices(long i_cmcId, DeviceFilter i_condition)
        {
            return Select(GetAllDevices(), i_condition);
        }

        /// <summary>The registered device with the id, or null.</summary>
        public DeviceData GetDevice(long i_deviceId)
        {
            return GetAllDevices().Find(d => d.DeviceID == i_deviceId);
        }

        /// <summary>Writes the device's name, product, addresses, serial number and location to its entry.</summary>
        public void UpdateDevice(DeviceData i_device)
        {
            string path = DeviceFilePath();
            StoreFile.Locked(path, () =>
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(path);
                string id = i_device.DeviceID.ToString(CultureInfo.InvariantCulture);
                foreach (XmlElement e in doc.DocumentElement.SelectNodes("Device"))
                {
                    if (e.GetAttribute("id") == id)
                    {
                        e.SetAttribute("name", i_device.DeviceName ?? string.Empty);
                        e.SetAttribute("model", i_device.ProductName ?? string.Empty);
                        e.SetAttribute("ip", i_device.IPAddress ?? string.Empty);
                        e.SetAttribute("ipv6", i_device.IPv6Address ?? string.Empty);
                        e.SetAttribute("mac", i_device.MacAddress ?? string.Empty);
                        e.SetAttribute("serial", i_device.SerialNumber ?? string.Empty);
                        e.SetAttribute("location", i_device.Location ?? string.Empty);
                    }
                }
                StoreFile.Replace(path, doc.Save);
            });
        }

        internal static string DeviceFilePath()
        {
            string file = ConfigurationManager.AppSettings["ManagedDeviceFile"];
            if (string.IsNullOrEmpty(file))
            {
                file = "ManagedDevices.xml";
            }
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
        }

        private static IList<DeviceData> Select(IList<DeviceData> i_devices, DeviceFilter i_condition)
        {
            List<DeviceData> result = new List<DeviceData>();
            foreach (DeviceData device in i_devices)
            {
                if (i_condition == null || Meets(device, i_condition))
                {
                    result.Add(device);
                }
            }
            return result;
        }

        private static bool Meets(DeviceData d, DeviceFilter c)
        {
            return Contains(d.DeviceName, c.MachineName)
                && Contains(d.ProductName, c.ProductName)
                && Contains(d.Location, c.Location)
                && Contains(d.IPAddress, c.IPAddress)
                && Contains(d.IPv6Address, c.IPv6Address)
                && Contains(d.MacAddress, c.MACAddress)
                && Contains(d.NICProductName, c.NICProductName)
                && Contains(d.Comment, c.Comment)
                && Contains(null, c.DomainName)
                && Contains(null, c.HostName)
                && (c.ProductType == null || c.ProductType.Contains(d.ProductType))
                && (c.ProductTypeExclusive == null || !c.ProductTypeExclusive.Contains(d.ProductType));
        }

        private static bool Contains(string i_value, string i_condition)
        {
            if (string.IsNullOrEmpty(i_condition))
            {
                return true;
            }
            return i_value != null && i_value.IndexOf(i_condition, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
