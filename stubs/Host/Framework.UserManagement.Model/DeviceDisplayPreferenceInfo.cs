// Stand-in for the console's user preference model (Selnevel.ManagementConsole.Framework.UserManagement.Model.DeviceDisplayPreferenceInfo).
using System;

namespace Selnevel.ManagementConsole.Framework.UserManagement.Model
{
    [Serializable]
    public partial class DeviceDisplayPreferenceInfo
    {
    }
}
