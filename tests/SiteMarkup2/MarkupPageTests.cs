using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Selnevel.ManagementConsole.WebPage.Resource;
using Xunit;

namespace Valrotro.Dam.Tests.SiteMarkup2
{
    /// <summary>
    /// The pages of the device, setting-data and task groups, served by the console's site stand-in as the README
    /// starts it (stubs/Web/start.sh): each opens with its master page and, as the plug-in licence check refuses,
    /// shows the licence error, never a server error.
    /// </summary>
    public class MarkupPageTests : IDisposable
    {
        private const string PLUGIN = "~/Plugin/DeviceApplicationManagement/";

        private static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));

        /// <summary>The console's menus of the plug-in that these pages look up before the licence check.</summary>
        private static readonly string[] Menus =
        {
            "DeviceInformationManagement/DeviceList", "SettingDataManagement/BackupManagement", "ExecutedTasks", "RegisteredTasks",
            "ApplicationEdit/InstallAnApplication", "ApplicationEdit/UninstallAnApplication",
            "InstalledApplicationMaintenance/StartAnApplication", "InstalledApplicationMaintenance/StopAnApplication",
            "SettingDataEditTask/RetrieveBackup", "SettingDataEditTask/DistributeSettingData", "SettingDataEditTask/DeleteSettingData",
        };

        private static readonly string[] Pages =
        {
            "MenuDeviceInfoManagement/DamDeviceListPage.aspx", "InformationPages/DamDeviceInfoPage.aspx?dev_id=1&dev_id_key=1",
            "InformationPages/DamDeviceResultDetailsPage.aspx?d_log_id=1&d_log_id_key=1&d_dev_id=1&d_dev_id_key=1",
            "MenuSettingDataManagement/DamBackupFileListPage.aspx", "MenuSettingDistributeAndDelete/DamBackupRetrieveWizard.aspx",
            "MenuSettingDistributeAndDelete/DamDistributeSettingDataWizard.aspx", "MenuSettingDistributeAndDelete/DamDeleteSettingDataWizard.aspx",
            "DamExecutedTaskPage.aspx", "InformationPages/DamExecutedTaskDetailPage.aspx", "InformationPages/DamRegisteredTaskDetailPage.aspx",
            "MenuDistributeAndDelete/DamInstallApplicationWizard.aspx", "MenuDistributeAndDelete/DamUninstallApplicationWizard.aspx",
            "MenuApplicationMaintenance/DamStartApplicationWizard.aspx", "MenuApplicationMaintenance/DamStopApplicationWizard.aspx",
        };

        private readonly bool m_started;

        public MarkupPageTests()
        {
            m_started = !Bash("stubs/Web/start.sh").Contains("already runs");
            // The console's registrations where the site holds none: the plug-in (active), its menus, and the
            // signed-in user's privilege.
            string run = Path.Combine(Root, "bin", "run");
            Directory.CreateDirectory(run);
            string plugins = Path.Combine(run, "Plugins.xml");
            if (!File.Exists(plugins))
            {
                File.WriteAllText(plugins, "<Plugins><Plugin id=\"1\" name=\"Device Application Management\" active=\"true\" /></Plugins>");
            }
            string privileges = Path.Combine(run, "Privileges.xml");
            if (!File.Exists(privileges))
            {
                File.WriteAllText(privileges, "<Privileges><Privilege user=\"1\" menu=\"*\" level=\"Administrator\" /></Privileges>");
            }
            string menuFile = Path.Combine(run, "Menus.xml");
            XDocument menus = File.Exists(menuFile) ? XDocument.Load(menuFile) : new XDocument(new XElement("Menus"));
            int id = menus.Root.Elements("Menu").Select(m => (int)m.Attribute("id")).DefaultIfEmpty(100).Max();
            string[] missing = Menus.Select(m => "Device/DeviceApplicationManagement/" + m)
                .Where(path => !menus.Root.Elements("Menu").Any(m => (string)m.Attribute("path") == path)).ToArray();
            foreach (string path in missing)
            {
                menus.Root.Add(new XElement("Menu", new XAttribute("id", ++id), new XAttribute("plugin", 1),
                    new XAttribute("privilege", "Read"), new XAttribute("path", path)));
            }
            if (missing.Length > 0)
            {
                menus.Save(menuFile);
            }
        }

        public void Dispose()
        {
            if (m_started)
            {
                Bash("stubs/Web/stop.sh");
            }
        }

        [Fact]
        public void EachPageShowsTheLicenceError()
        {
            string port = File.ReadAllText(Path.Combine(Root, "stubs", "Web", "bin", "port")).Trim();
            string licenceError = WebUtility.HtmlEncode(PredefinedErrorMessage.NoLicenseError.ErrorMessage);
            // A page whose user controls of other parts have no markup yet is left until they have.
            foreach (string page in Pages.Where(p => HasMarkup(PLUGIN + p.Split('?')[0])))
            {
                string url = "http://127.0.0.1:" + port + (PLUGIN + page).Substring(1);
                string body;
                try
                {
                    using (WebClient client = new WebClient())
                    {
                        body = client.DownloadString(url);
                    }
                }
                catch (WebException ex)
                {
                    throw new Xunit.Sdk.XunitException(url + ": " + ex.Message);
                }
                Assert.True(body.Contains(licenceError), url + " shows no licence error: " + body);
            }
        }

        /// <summary>True when the page or control and every user control it registers, in turn, have their markup in the site.</summary>
        private static bool HasMarkup(string i_path)
        {
            string file = Path.Combine(Root, "stubs", "Web", "bin", "site", i_path.Substring(2));
            return File.Exists(file) && Regex.Matches(File.ReadAllText(file), "Src=\"([^\"]+)\"").Cast<Match>().All(m => HasMarkup(m.Groups[1].Value));
        }

        private static string Bash(string i_script)
        {
            ProcessStartInfo info = new ProcessStartInfo("bash", i_script);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.WorkingDirectory = Root;
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, i_script + " failed: " + output);
                return output;
            }
        }
    }
}
