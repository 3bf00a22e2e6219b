/*
 * Writes a PluginVersion with version V204 and Migration status through the installer BLL, then
 * reads it back to check that both fields survive the round trip.
 */
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Xunit;
using InstallerBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Installer;

namespace Valrotro.Dam.Tests.DataAccess
{
    /// <summary>The plug-in's installed version through the BLL, the DAL and the SQL Server stand-in.</summary>
    public class InstallerTests
    {
        [Fact]
        public void PluginVersion_IsStoredAndReadBack()
        {
            PluginVersion version = new PluginVersion();
            version.Version = Definition.INSTALL_VERSION_V204;
            version.Status = PluginStatus.Migration;
            InstallerBll bll = new InstallerBll();

            bll.SetPluginVersion(version);

            // GetPluginVersion takes no key, and the test relies on it returning the version just
            // set.
            PluginVersion read = bll.GetPluginVersion();
            Assert.Equal(Definition.INSTALL_VERSION_V204, read.Version);
            Assert.Equal(PluginStatus.Migration, read.Status);
        }
    }
}
