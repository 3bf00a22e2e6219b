// Stand-in for Selnevel.ManagementConsole.Utility.ConfigUtility of the console (host): reads the
// application settings (appSettings) of the running program's configuration file.
using System.Configuration;

namespace Selnevel.ManagementConsole.Utility
{
    public static partial class ConfigUtility
    {
        /// <summary>The value of the appSettings key, or null when the key is absent.</summary>
        public static string GetAppSetting(string i_key)
        {
            return ConfigurationManager.AppSettings[i_key];
        }
    }
}
