using System;
using System.Collections.Generic;
using System.IO;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Valrotro.Dam.Tests.FileAccess;

namespace Valrotro.Dam.Tests.Web
{
    /// <summary>
    /// The console around the pages' logic in the test domain (the plug-in registered in the console's
    /// plug-in registry file beside the tests, as FileAccessJobTests has it), and the files the pages upload.
    /// </summary>
    internal static class PageTestConsole
    {
        public const long USER = 1;

        private static readonly Random s_random = new Random();

        public static int NewId()
        {
            lock (s_random)
            {
                return s_random.Next(1000000, int.MaxValue);
            }
        }

        public static void Install()
        {
            string registry = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins.xml");
            if (!File.Exists(registry))
            {
                File.WriteAllText(registry, "<Plugins><Plugin id=\"7\" name=\"Device Application Management\" active=\"true\" /></Plugins>");
            }
        }

        /// <summary>An application file (jar) as the import page uploads it, registered through ApplicationLogic; returns its application id.</summary>
        public static string ImportApplication(string i_version, string i_systemType)
        {
            string appId = Guid.NewGuid().ToString();
            byte[] jar = ApplicationFileTests.Jar(new Dictionary<string, string> { { "META-INF/MANIFEST.MF",
                "Manifest-Version: 1.0\r\nApplication-Id: " + appId + "\r\nBundle-Name: App " + appId.Substring(0, 8) + "\r\nBundle-Version: " + i_version + "\r\n"
                + (i_systemType == null ? string.Empty : "SystemApplicationType: " + i_systemType + "\r\n") } });
            int count = 0;
            ImportResult result = new ApplicationLogic().ImportFile(jar, "app.jar", USER, ref count);
            if (result != ImportResult.Success || count != 1) throw new InvalidOperationException("application import: " + result);
            return appId;
        }
    }
}
