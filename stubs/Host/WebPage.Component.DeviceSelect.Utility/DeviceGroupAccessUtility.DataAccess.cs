// Stand-in for Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.Utility.DeviceGroupAccessUtility of the
// console (host), the part the plug-in's device BLL calls: the devices a task runs on, from the devices and
// groups chosen in the device select component, as far as the user may reach them.
using System.Collections.Generic;
using Selnevel.ManagementConsole.Framework.Access.Model;
using Selnevel.ManagementConsole.Framework.DeviceGroupManagement.Bll;

namespace Selnevel.ManagementConsole.WebPage.Component.DeviceSelect.Utility
{
    public partial class DeviceGroupAccessUtility
    {
        /// <summary>
        /// Ids of the chosen devices (a device chosen in a group only when the user holds a privilege
        /// on that group) and of the members of the chosen groups the user holds a privilege on; each
        /// id once, in the order met.
        /// </summary>
        public List<long> GetExecutionDevices_IPv6(long i_userId, List<TargetDevice> i_devices, List<int> i_groupIds)
        {
            DeviceGroupMemberAccessLimited access = new DeviceGroupMemberAccessLimited();
            List<long> result = new List<long>();
            if (i_devices != null)
            {
                foreach (TargetDevice device in i_devices)
                {
                    if ((device.BelongGroupID <= 0 || access.GetPrivilege(device.BelongGroupID, i_userId) != AccessInformation.Privilege.None)
                        && !result.Contains(device.DeviceID))
                    {
                        result.Add(device.DeviceID);
                    }
                }
            }
            if (i_groupIds != null)
            {
                foreach (int group in i_groupIds)
                {
                    foreach (long id in access.GetMemberList(group, i_userId))
                    {
                        if (!result.Contains(id))
                        {
                            result.Add(id);
                        }
                    }
                }
            }
            return result;
        }
    }
}
