using System;
using System.Configuration;
using System.Globalization;
using System.IO;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Utility
{
    /// <summary>
    /// The check of the plug-in's own licence, made before a page of the plug-in is shown. The
    /// console keeps the licence as a file (appSetting "PluginLicenseFile", default
    /// DamPluginLicense.txt in the application base folder) whose first line is the date the
    /// licence ends (yyyy-MM-dd). No file, an unreadable date or a past date: no licence.
    /// </summary>
    public class Licensee
    {
        /// <summary>True while the plug-in's licence is in force.</summary>
        public bool VerifyLicense()
        {
            string path = ConfigurationManager.AppSettings["PluginLicenseFile"];
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrEmpty(path) ? "DamPluginLicense.txt" : path);
            if (!File.Exists(path))
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "No plug-in licence: " + path);
                return false;
            }
            string[] lines = File.ReadAllLines(path);
            DateTime expiry;
            if (lines.Length == 0 || !DateTime.TryParseExact(lines[0].Trim(), "yyyy-MM-dd",
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out expiry))
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, "Plug-in licence unreadable: " + path);
                return false;
            }
            return DateTime.Today <= expiry;
        }
    }
}
