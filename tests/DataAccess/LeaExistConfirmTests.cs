/*
 * Registers one application through the licence BLL and checks that LeaExistConfirm.ExistStatus
 * then reports LEA as in use.
 */
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Xunit;
using ApplicationLicense = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;

namespace Valrotro.Dam.Tests.DataAccess
{
    /// <summary>Whether the console has LEA in use, as the BLL finds it in the database.</summary>
    public class LeaExistConfirmTests
    {
        [Fact]
        public void RegisteredLeaApplication_MeansLeaIsInUse()
        {
            // The test expects an application with this id to be the one ExistStatus looks for;
            // NewApp builds it with version 9.9.
            Application lea = ApplicationLicenseTests.NewApp("26e6f25a-012e-1000-81df-00e000c4ae6f", "9.9");
            new ApplicationLicense().SetApplication(new List<Application> { lea });

            Assert.True(LeaExistConfirm.ExistStatus());
        }
    }
}
