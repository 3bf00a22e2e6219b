// Stand-in for Selnevel.ManagementConsole.Framework.DeviceGroupManagement.Bll.DeviceGroupMember of the console
// (host): which managed devices belong to which device groups. Here a device's groups are the "groups"
// attribute (comma-separated group ids) of its entry in the console's device file (appSettings key
// "ManagedDeviceFile", ManagedDevices.xml when not set), e.g. <Device id="1" ... groups="1,2" />.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Selnevel.ManagementConsole.Plugin.Common.DeviceDBAccessor.Bll;

namespace Selnevel.ManagementConsole.Framework.DeviceGroupManagement.Bll
{
    public partial class DeviceGroupMember
    {
        /// <summary>Ids of the devices in the group.</summary>
        public List<long> GetMemberList(int i_groupId)
        {
            List<long> result = new List<long>();
            foreach (KeyValuePair<long, List<int>> device in ReadMembership())
            {
                if (device.Value.Contains(i_groupId))
                {
                    result.Add(device.Key);
                }
            }
            return result;
        }

        /// <summary>Ids of the devices that are in at least one group.</summary>
        public List<long> GetMemberListInAnyGroup()
        {
            List<long> result = new List<long>();
            foreach (KeyValuePair<long, List<int>> device in ReadMembership())
            {
                if (device.Value.Count > 0)
                {
                    result.Add(device.Key);
                }
            }
            return result;
        }

        /// <summary>Each device id with the ids of its groups, in file order.</summary>
        internal static List<KeyValuePair<long, List<int>>> ReadMembership()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(DeviceDBAccessor.DeviceFilePath());

            List<KeyValuePair<long, List<int>>> result = new List<KeyValuePair<long, List<int>>>();
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Device"))
            {
                List<int> groups = new List<int>();
                foreach (string part in e.GetAttribute("groups").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    groups.Add(int.Parse(part.Trim(), CultureInfo.InvariantCulture));
                }
                result.Add(new KeyValuePair<long, List<int>>(long.Parse(e.GetAttribute("id"), CultureInfo.InvariantCulture), groups));
            }
            return result;
        }
    }
}
