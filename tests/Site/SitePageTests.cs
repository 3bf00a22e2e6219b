using System;
using System.Text;
using System.Text.RegularExpressions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Xunit;

namespace Valrotro.Dam.Tests.Site
{
    /// <summary>The web part's pages through the console's site stand-in, by HTTP, as a browser or a device opens them.</summary>
    public class SitePageTests : IClassFixture<Site>
    {
        private readonly Site m_site;

        public SitePageTests(Site i_site)
        {
            m_site = i_site;
        }

        [Fact]
        public void ApplicationDownload_SendsTheStoredApplicationFile()
        {
            string appId = Guid.NewGuid().ToString();
            byte[] jar;
            string query = m_site.Records.ImportApplication(appId, out jar);

            Site.Response response = Site.Get(Site.PLUGIN + "DamAppDownloadPage.aspx?" + query);

            Assert.Equal(200, response.Status);
            Assert.Equal(jar, response.Body);
            Assert.Contains(".jar", response.Headers["Content-Disposition"]);
        }

        [Fact]
        public void LicencePackageDownload_SendsTheStoredPackageFile()
        {
            string packageId = "PKG-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            byte[] package;
            string query = m_site.Records.ImportLicencePackage(packageId, out package);

            Site.Response response = Site.Get(Site.PLUGIN + "DamLicDownloadPage.aspx?" + query);

            Assert.Equal(200, response.Status);
            Assert.Equal(package, response.Body);
            Assert.Contains(".lic", response.Headers["Content-Disposition"]);
        }

        [Fact]
        public void Downloads_OfAnUnknownKeyOrAMalformedValue()
        {
            // A key id the key ring does not hold: no file, an empty answer.
            Site.Response unknown = Site.Get(Site.PLUGIN + "DamLicDownloadPage.aspx?ek_id=999999&lp_id=AAAA&lp_id_key=AAAA");
            Assert.Equal(200, unknown.Status);
            Assert.Empty(unknown.Body);
            // A key id that is no number: the download pages' error status.
            Assert.Equal(408, Site.Get(Site.PLUGIN + "DamAppDownloadPage.aspx?ek_id=x&id=AAAA&id_key=AAAA").Status);
        }

        [Fact]
        public void ApplicationInfo_ShowsTheStoredApplication()
        {
            string appId = Guid.NewGuid().ToString();
            string query = m_site.Records.ApplicationInfoQuery(appId);

            string url = Site.PLUGIN + "InformationPages/DamApplicationInfoPage.aspx" + query;
            Site.Response response = Site.Get(url);

            Assert.Equal(200, response.Status);
            Assert.Contains(">" + appId + "</span>", response.Text);

            // Its Close button posts the page back: the user's privilege holds there too.
            Site.Response closed = Site.Post(url, response, "ctl00$Contents$asp_topOperationBar$btn0", "Close");
            Assert.Equal(200, closed.Status);
            Assert.Contains(">" + appId + "</span>", closed.Text);
            Assert.DoesNotContain("You do not have the privilege", closed.Text);
        }

        [Fact]
        public void BackupInfo_ShowsTheStoredBackup()
        {
            string name = "backup-" + Guid.NewGuid().ToString("N");
            string appId = Guid.NewGuid().ToString();
            string query = m_site.Records.BackupInfoQuery(name, appId);
            try
            {
                // The page asks the worker for the applications in the backup's data (072 GetBackupDetail), which 072 starts;
                // a failed call is the page's system error.
                Site.Response response = Site.Get(Site.PLUGIN + "InformationPages/DamBackupInfoPage.aspx" + query);

                Assert.Equal(200, response.Status);
                Assert.Contains(">" + name + "</span>", response.Text);
                Assert.DoesNotContain("A system error has occurred.", response.Text);
            }
            finally
            {
                try { Worker.Worker.WithStub(stub => stub.Shutdown(false)); } catch (Exception) { }
                Worker.Worker.WaitFree(60);
            }
        }

        [Fact]
        public void WlsAuthenticatedDeviceList_ListsTheDevices()
        {
            long deviceId = 700000 + new Random().Next(99999);
            m_site.Records.AddWlsDevice(deviceId);

            string url = Site.PLUGIN + "MenuDeviceInfoManagement/DamWlsAuthDeviceListPage.aspx";
            Site.Response response = Site.Get(url);

            Assert.Equal(200, response.Status);
            Assert.Contains(">" + deviceId + "</span>", response.Text);
            Assert.Contains("MFP-" + deviceId, response.Text);

            // Filtered by its name only (Basic is not offered, the device keeps a Basic sign-in): listed once.
            const string LIST = "ctl00$Contents$PageWlsAuthDeviceList$";
            Site.Response filtered = Site.Post(url, response, "__EVENTTARGET", LIST + "asp_lnbFilterApply",
                LIST + "asp_drpFilterSelect", "Filter select simple", LIST + "asp_txtFilterDevName", "MFP-" + deviceId);
            Assert.Equal(200, filtered.Status);
            Assert.Equal(1, Regex.Matches(filtered.Text, ">" + deviceId + "</span>").Count);
        }

        [Fact]
        public void LicenceCheckedPages_ShowTheLicenceError()
        {
            // Every page that checks the plug-in licence opens with its master page and controls, and shows the
            // licence error (the check refuses), never a server error.
            string[] pages =
            {
                "DamRegisteredTaskPage.aspx", "MenuApplicationLibrary/ApplicationListPage/DamApplicationListPage.aspx",
                "InformationPages/DamLicenseInfoPage.aspx?type_id=1&type_id_key=1&lic_id=1&lic_id_key=1",
                "MenuDistributeAndDelete/DamUpdateLicenseWizard.aspx",
                "MenuDeviceInfoManagement/DamDeviceListPage.aspx", "InformationPages/DamDeviceInfoPage.aspx?dev_id=1&dev_id_key=1",
                "InformationPages/DamDeviceResultDetailsPage.aspx?d_log_id=1&d_log_id_key=1&d_dev_id=1&d_dev_id_key=1",
                "MenuSettingDataManagement/DamBackupFileListPage.aspx", "MenuSettingDistributeAndDelete/DamBackupRetrieveWizard.aspx",
                "MenuSettingDistributeAndDelete/DamDistributeSettingDataWizard.aspx", "MenuSettingDistributeAndDelete/DamDeleteSettingDataWizard.aspx",
                "DamExecutedTaskPage.aspx", "InformationPages/DamExecutedTaskDetailPage.aspx", "InformationPages/DamRegisteredTaskDetailPage.aspx",
                "MenuDistributeAndDelete/DamInstallApplicationWizard.aspx", "MenuDistributeAndDelete/DamUninstallApplicationWizard.aspx",
                "MenuApplicationMaintenance/DamStartApplicationWizard.aspx", "MenuApplicationMaintenance/DamStopApplicationWizard.aspx",
            };
            foreach (string page in pages)
            {
                Site.Response response = Site.Get(Site.PLUGIN + page);

                Assert.True(response.Status == 200 && response.Text.Contains("There is no valid license for this plug-in."), page + ": " + response.Status);
            }
            // The licence list hands the refusal to its list, which shows with its Delete disabled.
            Site.Response list = Site.Get(Site.PLUGIN + "MenuApplicationLibrary/LicenseListPage/DamLicenseListPage.aspx");
            Assert.Equal(200, list.Status);
            Assert.Contains("aspNetDisabled", list.Text);
            Assert.DoesNotContain("A system error has occurred.", list.Text);
        }

        [Fact]
        public void DetailPages_WithAMissingOrForeignId_GiveTheirOwnError()
        {
            // A detail id that is missing, or not encrypted with a key of the key ring (no ek_id), is the page's
            // detail id error, not a server error.
            foreach (string page in new[] { "InformationPages/DamApplicationInfoPage.aspx", "InformationPages/DamBackupInfoPage.aspx?bk_id=AAAA&bk_id_key=0" })
            {
                Site.Response response = Site.Get(Site.PLUGIN + page);
                Assert.Equal(200, response.Status);
                Assert.Contains("alert('Error detail id error');window.close();", response.Text);
            }
        }

        [Fact]
        public void InitializeSetting_ThroughTheConsolesSetUp_InstallsThePlugin()
        {
            const string TABLE = "DamTaskLog_DistributeTarget";
            m_site.Records.RemoveVersionRecordAndTable(TABLE);

            // The console hands over to the plug-in's page with no version installed before; the page runs the SQL scripts
            // beside the plug-in's assemblies (bin/DeviceApplicationManagement/SQLScripts).
            Site.Response response = Site.Get("http://127.0.0.1:18090/Setup/PluginSetup.aspx?previous=0&page=~/Plugin/DeviceApplicationManagement/DamInitializeSettingPage.aspx");

            Assert.Equal(200, response.Status);
            Assert.Contains("The plug-in has been set up.", response.Text);
            Assert.True(m_site.Records.HasTable(TABLE));
            Assert.Equal(Definition.INSTALL_VERSION_V204 + " Success", m_site.Records.VersionRecord());
        }

        [Fact]
        public void InitializeSetting_OpenedOutsideTheConsolesSetUp_IsNotFound()
        {
            Site.Response response = Site.Get(Site.PLUGIN + "DamInitializeSettingPage.aspx");

            Assert.Equal(302, response.Status);
            Assert.Equal("/ErrorPages/NotFound.aspx", response.Headers["Location"]);
        }
    }
}
