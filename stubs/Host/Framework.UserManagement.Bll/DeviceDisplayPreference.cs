// Stand-in for the console's user preference BLL (Selnevel.ManagementConsole.Framework.UserManagement.Bll.DeviceDisplayPreference).
using Selnevel.ManagementConsole.Framework.UserManagement.Model;

namespace Selnevel.ManagementConsole.Framework.UserManagement.Bll
{
    public partial class DeviceDisplayPreference
    {
    }
}
