// Stand-in for the console's device group BLL (Selnevel.ManagementConsole.Framework.DeviceGroupManagement.Bll):
// the groups of managed devices and who may see them.
using System.Collections.Generic;
using Selnevel.ManagementConsole.Framework.GroupManagement.Model;

namespace Selnevel.ManagementConsole.Framework.DeviceGroupManagement.Bll
{
    public partial class DeviceGroup
    {
    }

    public partial class DeviceGroupMemberAccessLimited
    {
    }
}
