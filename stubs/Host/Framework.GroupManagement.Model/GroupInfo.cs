// Stand-in for the console's device group model (Selnevel.ManagementConsole.Framework.GroupManagement.Model.GroupInfo).
using System;

namespace Selnevel.ManagementConsole.Framework.GroupManagement.Model
{
    [Serializable]
    public partial class GroupInfo
    {
    }
}
