// Stand-in for the console's device group BLL (Selnevel.ManagementConsole.Framework.DeviceGroupManagement.Bll):
// the groups of managed devices and the privileges users hold on them, from the file named by
// the appSetting "DeviceGroupFile" (default: DeviceGroups.xml in the application base folder):
//   <DeviceGroups>
//     <Group id="1" parent="0" name="Floor 1" />
//     <Access group="1" user="1" level="Write" />
//   </DeviceGroups>
// Without the file there are no groups.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Xml;
using Selnevel.ManagementConsole.Framework.Access.Model;
using Selnevel.ManagementConsole.Framework.GroupManagement.Model;

namespace Selnevel.ManagementConsole.Framework.DeviceGroupManagement.Bll
{
    public partial class DeviceGroup
    {
        /// <summary>The groups directly under the group (0: the top level).</summary>
        public List<GroupInfo> GetChildren(int i_parentGroupId)
        {
            return GetAll().FindAll(g => g.ParentGroupId == i_parentGroupId);
        }

        /// <summary>The group with the id, or null.</summary>
        public GroupInfo GetGroupInfo(int i_groupId)
        {
            return GetAll().Find(g => g.GroupId == i_groupId);
        }

        internal static XmlDocument Load()
        {
            string path = ConfigurationManager.AppSettings["DeviceGroupFile"];
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrEmpty(path) ? "DeviceGroups.xml" : path);
            if (!File.Exists(path))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }

        private static List<GroupInfo> GetAll()
        {
            List<GroupInfo> list = new List<GroupInfo>();
            XmlDocument doc = Load();
            if (doc == null)
            {
                return list;
            }
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Group"))
            {
                GroupInfo info = new GroupInfo();
                info.GroupId = int.Parse(e.GetAttribute("id"), CultureInfo.InvariantCulture);
                info.ParentGroupId = e.HasAttribute("parent") ? int.Parse(e.GetAttribute("parent"), CultureInfo.InvariantCulture) : 0;
                info.GroupName = e.GetAttribute("name");
                list.Add(info);
            }
            return list;
        }
    }

    /// <summary>Privileges on device groups for consoles that limit access by group.</summary>
    public partial class DeviceGroupMemberAccessLimited
    {
        /// <summary>The user's privilege on the group; None when no entry gives one.</summary>
        public AccessInformation.Privilege GetPrivilege(int i_groupId, long i_userId)
        {
            AccessInformation.Privilege result = AccessInformation.Privilege.None;
            XmlDocument doc = DeviceGroup.Load();
            if (doc == null)
            {
                return result;
            }
            string group = i_groupId.ToString(CultureInfo.InvariantCulture);
            string user = i_userId.ToString(CultureInfo.InvariantCulture);
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Access"))
            {
                if (e.GetAttribute("group") == group && e.GetAttribute("user") == user)
                {
                    AccessInformation.Privilege level = (AccessInformation.Privilege)Enum.Parse(
                        typeof(AccessInformation.Privilege), e.GetAttribute("level"), true);
                    if (level > result)
                    {
                        result = level;
                    }
                }
            }
            return result;
        }
    }
}
