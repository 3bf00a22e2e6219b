// Stand-in for Selnevel.ManagementConsole.Framework.Plugin.Bll.Plugin of the console (host): the
// console's plug-in registry. The registry is the file named by the appSetting
// "PluginRegistryFile" (default: Plugins.xml in the application base folder):
//   <Plugins><Plugin id="1" name="Device Application Management" active="true" /></Plugins>
// Without the file no plug-in is registered.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Xml;
using Selnevel.ManagementConsole.Framework.Plugin.Model;

namespace Selnevel.ManagementConsole.Framework.Plugin.Bll
{
    public partial class Plugin
    {
        /// <summary>All registered plug-ins.</summary>
        public List<PluginInformation> GetPluginInformations()
        {
            List<PluginInformation> list = new List<PluginInformation>();
            string path = ConfigurationManager.AppSettings["PluginRegistryFile"];
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrEmpty(path) ? "Plugins.xml" : path);
            if (!File.Exists(path))
            {
                return list;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Plugin"))
            {
                PluginInformation info = new PluginInformation();
                info.PluginId = int.Parse(e.GetAttribute("id"), CultureInfo.InvariantCulture);
                info.PluginName = e.GetAttribute("name");
                info.Active = !string.Equals(e.GetAttribute("active"), "false", StringComparison.OrdinalIgnoreCase);
                list.Add(info);
            }
            return list;
        }

        /// <summary>The registered plug-in with the name (case-insensitive), or null.</summary>
        public PluginInformation GetPluginInformation(string pluginName)
        {
            foreach (PluginInformation info in GetPluginInformations())
            {
                if (string.Equals(info.PluginName, pluginName, StringComparison.OrdinalIgnoreCase))
                {
                    return info;
                }
            }
            return null;
        }
    }
}
