// Stand-in for the console's user preference model (Selnevel.ManagementConsole.Framework.UserManagement.Model.DeviceDisplayPreferenceInfo):
// which device addresses a user chose to see in device lists.
using System;

namespace Selnevel.ManagementConsole.Framework.UserManagement.Model
{
    [Serializable]
    public partial class DeviceDisplayPreferenceInfo
    {
        public bool ShowIPAddress { get; set; }
        public bool ShowIPv6Address { get; set; }
    }
}
