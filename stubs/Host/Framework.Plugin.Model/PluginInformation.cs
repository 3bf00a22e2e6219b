// Stand-in for Selnevel.ManagementConsole.Framework.Plugin.Model.PluginInformation of the console
// (host): one plug-in registered in the console (id, name, whether it is active).
using System;

namespace Selnevel.ManagementConsole.Framework.Plugin.Model
{
    [Serializable]
    public partial class PluginInformation
    {
        public int PluginId { get; set; }

        public string PluginName { get; set; }

        public bool Active { get; set; }
    }
}
