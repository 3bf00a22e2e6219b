// Stand-in for Selnevel.ManagementConsole.Plugin.Common.DeviceDBAccessor.Bll.DeviceDBAccessor of the console (host):
// reads the console's registered devices. Here they are the <Device> elements of the console's device file
// (appSettings key "ManagedDeviceFile", relative to the application base; ManagedDevices.xml when not set), the
// same file the device select component reads, e.g.
//   <Devices><Device id="1" name="dev1" model="..." ip="127.0.0.1" mac="..." serial="..." location="...">
//     <Attr id="35" value="1" /></Device></Devices>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Selnevel.ManagementConsole.Plugin.Common.SrvcData;

namespace Selnevel.ManagementConsole.Plugin.Common.DeviceDBAccessor.Bll
{
    public partial class DeviceDBAccessor
    {
        /// <summary>Every registered device, in file order.</summary>
        public List<DeviceData> GetAllDevices()
        {
            return Load();
        }

        /// <summary>The registered devices with these ids, in the order of the ids; unknown ids are left out.</summary>
        public IList<DeviceData> GetDevices(List<long> i_deviceIds)
        {
            if (i_deviceIds == null) throw new ArgumentNullException("i_deviceIds");
            List<DeviceData> all = Load();
            List<DeviceData> result = new List<DeviceData>();
            foreach (long id in i_deviceIds)
            {
                DeviceData device = all.Find(d => d.DeviceID == id);
                if (device != null) result.Add(device);
            }
            return result;
        }

        private static List<DeviceData> Load()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(DeviceFilePath());

            List<DeviceData> list = new List<DeviceData>();
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Device"))
            {
                DeviceData device = new DeviceData();
                device.DeviceID = long.Parse(e.GetAttribute("id"), CultureInfo.InvariantCulture);
                device.DeviceName = e.GetAttribute("name");
                device.ProductName = e.GetAttribute("model");
                device.IPAddress = e.GetAttribute("ip");
                device.IPv6Address = e.GetAttribute("ipv6");
                device.MacAddress = e.GetAttribute("mac");
                device.SerialNumber = e.GetAttribute("serial");
                device.Location = e.GetAttribute("location");
                foreach (XmlElement a in e.SelectNodes("Attr"))
                {
                    AttrData attr = new AttrData();
                    attr.AttrId = uint.Parse(a.GetAttribute("id"), CultureInfo.InvariantCulture);
                    attr.ValData = int.Parse(a.GetAttribute("value"), CultureInfo.InvariantCulture);
                    device.AttrList.Add(attr);
                }
                list.Add(device);
            }
            return list;
        }
    }
}
