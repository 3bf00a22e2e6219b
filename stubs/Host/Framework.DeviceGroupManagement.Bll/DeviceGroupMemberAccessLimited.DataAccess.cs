// Stand-in for Selnevel.ManagementConsole.Framework.DeviceGroupManagement.Bll.DeviceGroupMemberAccessLimited of
// the console (host), the part the plug-in's device BLL calls: group members as far as the user may see them
// (a privilege above None on the group, see GetPrivilege) and the grouped devices the user may not see.
using System.Collections.Generic;
using Selnevel.ManagementConsole.Framework.Access.Model;

namespace Selnevel.ManagementConsole.Framework.DeviceGroupManagement.Bll
{
    public partial class DeviceGroupMemberAccessLimited
    {
        /// <summary>Ids of the devices in the group; empty when the user holds no privilege on it.</summary>
        public List<long> GetMemberList(int i_groupId, long i_userId)
        {
            if (GetPrivilege(i_groupId, i_userId) == AccessInformation.Privilege.None)
            {
                return new List<long>();
            }
            return new DeviceGroupMember().GetMemberList(i_groupId);
        }

        /// <summary>Ids of the devices that are in groups, none of which the user holds a privilege on.</summary>
        public List<long> GetAllDeniedList(long i_userId)
        {
            List<long> result = new List<long>();
            foreach (KeyValuePair<long, List<int>> device in DeviceGroupMember.ReadMembership())
            {
                bool allowed = false;
                foreach (int group in device.Value)
                {
                    if (GetPrivilege(group, i_userId) != AccessInformation.Privilege.None)
                    {
                        allowed = true;
                        break;
                    }
                }
                if (device.Value.Count > 0 && !allowed)
                {
                    result.Add(device.Key);
                }
            }
            return result;
        }
    }
}
