// Stand-in for the console's privilege BLL (Selnevel.ManagementConsole.Framework.AccessPrivilege.AccessPrivilege):
// the privilege a console user holds on a menu, from the file named by the appSetting
// "PrivilegeFile" (default: Privileges.xml in the application base folder):
//   <Privileges><Privilege user="1" menu="11" level="Administrator" /></Privileges>
// menu="*" gives the level on every menu. A user with no entry has no privilege.
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Xml;
using Selnevel.ManagementConsole.Framework.Access.Model;

namespace Selnevel.ManagementConsole.Framework.AccessPrivilege
{
    public partial class AccessPrivilege
    {
        public AccessInformation.Privilege GetPrivilege(long i_userId, int i_menuId)
        {
            string path = ConfigurationManager.AppSettings["PrivilegeFile"];
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrEmpty(path) ? "Privileges.xml" : path);
            AccessInformation.Privilege result = AccessInformation.Privilege.None;
            if (!File.Exists(path))
            {
                return result;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            string user = i_userId.ToString(CultureInfo.InvariantCulture);
            string menu = i_menuId.ToString(CultureInfo.InvariantCulture);
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Privilege"))
            {
                if (e.GetAttribute("user") == user && (e.GetAttribute("menu") == menu || e.GetAttribute("menu") == "*"))
                {
                    AccessInformation.Privilege level = (AccessInformation.Privilege)Enum.Parse(
                        typeof(AccessInformation.Privilege), e.GetAttribute("level"), true);
                    if (level > result)
                    {
                        result = level;
                    }
                }
            }
            return result;
        }
    }
}
