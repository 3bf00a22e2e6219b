// Stand-in for the console's user preference BLL (Selnevel.ManagementConsole.Framework.UserManagement.Bll.DeviceDisplayPreference):
// a user's device display choices, from the file named by the appSetting "UserPreferenceFile"
// (default: UserPreferences.xml in the application base folder):
//   <UserPreferences><User id="1" showIPAddress="true" showIPv6Address="false" /></UserPreferences>
// A user with no entry sees the IPv4 address only (the console's default).
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Xml;
using Selnevel.ManagementConsole.Framework.UserManagement.Model;

namespace Selnevel.ManagementConsole.Framework.UserManagement.Bll
{
    public partial class DeviceDisplayPreference
    {
        public DeviceDisplayPreferenceInfo Get(long i_userId)
        {
            DeviceDisplayPreferenceInfo info = new DeviceDisplayPreferenceInfo();
            info.ShowIPAddress = true;
            string path = ConfigurationManager.AppSettings["UserPreferenceFile"];
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrEmpty(path) ? "UserPreferences.xml" : path);
            if (!File.Exists(path))
            {
                return info;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement e = (XmlElement)doc.DocumentElement.SelectSingleNode(
                "User[@id='" + i_userId.ToString(CultureInfo.InvariantCulture) + "']");
            if (e != null)
            {
                info.ShowIPAddress = e.GetAttribute("showIPAddress") != "false";
                info.ShowIPv6Address = e.GetAttribute("showIPv6Address") == "true";
            }
            return info;
        }
    }
}
