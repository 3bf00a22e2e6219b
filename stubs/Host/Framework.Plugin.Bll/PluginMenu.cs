// Stand-in for the console's menu BLL (Selnevel.ManagementConsole.Framework.Plugin.Bll.PluginMenu):
// the console's menu registry, the file named by the appSetting "MenuRegistryFile" (default:
// Menus.xml in the application base folder):
//   <Menus><Menu id="11" parent="10" plugin="1" privilege="Read" path="Device Application Management/Applications" /></Menus>
// A menu's path is its names from the top, joined by '/'. Without the file no menu is registered.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Xml;
using Selnevel.ManagementConsole.Framework.Access.Model;
using Selnevel.ManagementConsole.Framework.Plugin.Model;

namespace Selnevel.ManagementConsole.Framework.Plugin.Bll
{
    public partial class PluginMenu
    {
        /// <summary>The menu at the path of names, or null when no menu is registered there.</summary>
        public MenuInformation GetMenuInformation(List<string> i_menuPath)
        {
            string path = ConfigurationManager.AppSettings["MenuRegistryFile"];
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrEmpty(path) ? "Menus.xml" : path);
            if (i_menuPath == null || !File.Exists(path))
            {
                return null;
            }
            string wanted = string.Join("/", i_menuPath);
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Menu"))
            {
                if (string.Equals(e.GetAttribute("path"), wanted, StringComparison.Ordinal))
                {
                    MenuInformation info = new MenuInformation();
                    info.PluginMenuId = int.Parse(e.GetAttribute("id"), CultureInfo.InvariantCulture);
                    info.ParentMenuId = e.HasAttribute("parent") ? int.Parse(e.GetAttribute("parent"), CultureInfo.InvariantCulture) : 0;
                    info.PluginId = e.HasAttribute("plugin") ? int.Parse(e.GetAttribute("plugin"), CultureInfo.InvariantCulture) : 0;
                    info.MinimumPrivilege = e.HasAttribute("privilege")
                        ? (AccessInformation.Privilege)Enum.Parse(typeof(AccessInformation.Privilege), e.GetAttribute("privilege"), true)
                        : AccessInformation.Privilege.None;
                    return info;
                }
            }
            return null;
        }
    }
}
