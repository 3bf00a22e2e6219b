// Stand-in for the console's menu model (Selnevel.ManagementConsole.Framework.Plugin.Model.MenuInformation):
// one menu item of a plug-in, found by its path of menu names.
using System;
using Selnevel.ManagementConsole.Framework.Access.Model;

namespace Selnevel.ManagementConsole.Framework.Plugin.Model
{
    [Serializable]
    public partial class MenuInformation
    {
        public int PluginMenuId { get; set; }
        public int ParentMenuId { get; set; }
        /// <summary>The plug-in the menu belongs to.</summary>
        public int PluginId { get; set; }
        /// <summary>Lowest privilege that may open the menu.</summary>
        public AccessInformation.Privilege MinimumPrivilege { get; set; }
    }
}
