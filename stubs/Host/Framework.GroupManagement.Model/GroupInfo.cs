// Stand-in for the console's device group model (Selnevel.ManagementConsole.Framework.GroupManagement.Model.GroupInfo):
// one group of managed devices.
using System;

namespace Selnevel.ManagementConsole.Framework.GroupManagement.Model
{
    [Serializable]
    public partial class GroupInfo
    {
        public int GroupId { get; set; }
        /// <summary>Id of the parent group; 0 for a group at the top.</summary>
        public int ParentGroupId { get; set; }
        public string GroupName { get; set; }
    }
}
