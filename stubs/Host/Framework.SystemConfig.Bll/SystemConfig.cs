// Stand-in for Selnevel.ManagementConsole.Framework.SystemConfig.Bll.SystemConfig of the console (host):
// the console's system settings as name/value pairs. CurrentConfig[name] reads a setting (null when it
// is not set) and stores one. The stand-in keeps them in an XML file shared by the web part and the
// worker: appSetting "SystemConfigFile" (default SystemConfig.xml beside the program), entries
// <setting name="..." value="..."/>. Other areas add members in SystemConfig.<Area>.cs.
using System;
using System.Configuration;
using System.IO;
using System.Xml.Linq;
using Selnevel.ManagementConsole.StandIn;

namespace Selnevel.ManagementConsole.Framework.SystemConfig.Bll
{
    public partial class SystemConfig
    {
        private static readonly object s_lock = new object();
        private static readonly SystemConfig s_current = new SystemConfig();

        public static SystemConfig CurrentConfig
        {
            get { return s_current; }
        }

        public string this[string i_name]
        {
            get
            {
                lock (s_lock)
                {
                    XDocument doc = Load();
                    foreach (XElement setting in doc.Root.Elements("setting"))
                    {
                        if ((string)setting.Attribute("name") == i_name)
                        {
                            return (string)setting.Attribute("value");
                        }
                    }
                    return null;
                }
            }
            set
            {
                StoreFile.Locked(FilePath(), () =>
                {
                    XDocument doc = Load();
                    XElement found = null;
                    foreach (XElement setting in doc.Root.Elements("setting"))
                    {
                        if ((string)setting.Attribute("name") == i_name)
                        {
                            found = setting;
                        }
                    }
                    if (found == null)
                    {
                        found = new XElement("setting", new XAttribute("name", i_name));
                        doc.Root.Add(found);
                    }
                    found.SetAttributeValue("value", value);
                    StoreFile.Replace(FilePath(), doc.Save);
                });
            }
        }

        private static string FilePath()
        {
            string path = ConfigurationManager.AppSettings["SystemConfigFile"];
            if (string.IsNullOrEmpty(path))
            {
                path = "SystemConfig.xml";
            }
            return Path.IsPathRooted(path) ? path : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
        }

        private static XDocument Load()
        {
            string path = FilePath();
            return File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("systemConfig"));
        }
    }
}
