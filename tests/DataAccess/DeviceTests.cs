/*
 * Checks, through the business layer classes, that the applications listed in a device description
 * are stored against a device found in the console's device file and read back with their fields
 * converted. It also checks that a device absent from that file gets nothing stored, and that the
 * device-status filter of a device enumeration selects the registered device. Each test first
 * rewrites the device file to hold one fresh device, so every lookup and enumeration sees only
 * that device.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Xunit;
using ApplicationLicense = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;
using DeviceBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Device;

namespace Valrotro.Dam.Tests.DataAccess
{
    /// <summary>A device's description and installed applications through the BLL, the DAL and the SQL Server stand-in.</summary>
    public class DeviceTests
    {
        /// <summary>Registers the device in the console's device file (host stand-in), reachable (attribute 35 = 1).</summary>
        private static long RegisterDevice()
        {
            // The id comes from TaskTests.NewId; the name MFP-{id} built from it is what the first
            // test later reads back as the machine name.
            long id = TaskTests.NewId();
            // WriteAllText replaces the whole file, so afterwards it lists only this one device;
            // the other tests rely on that to know that id + 1 is unregistered and that a status
            // match yields exactly one device.
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ManagedDevices.xml"),
                "<Devices><Device id=\"" + id + "\" name=\"MFP-" + id + "\" model=\"Model\" ip=\"127.0.0.1\" mac=\"00:11:22:33:44:55\" serial=\"\" location=\"Lab\">"
                + "<Attr id=\"35\" value=\"1\" /></Device></Devices>");
            return id;
        }

        /// <summary>
        /// Builds one installed-application entry with version 1.0, name "Name " + id, a started
        /// status and an installed licence; the expiry stays a raw string so a test can pass null.
        /// </summary>
        private static InstalledApplicationType Installed(string i_id, MEAPApplicationCategoryType i_type, string i_expiresAfter)
        {
            InstalledApplicationType app = new InstalledApplicationType();
            app.appDevInfo = new ApplicationDeviceInfoType();
            app.appDevInfo.id = i_id;
            app.appDevInfo.version = "1.0";
            app.appDevInfo.name = "Name " + i_id;
            // Must parse to the DateTime asserted in the first test, down to the second.
            app.appDevInfo.installDate = "2026-01-02T03:04:05";
            app.appDevInfo.status = ApplicationStatusType.Started;
            app.appDevInfo.appType = i_type;
            app.licenseInfo = new LicenseInfoType();
            app.licenseInfo.licenseReqd = true;
            app.licenseInfo.expiresAfter = i_expiresAfter;
            app.licenseInfo.licenseStatus = LicenseStatusType.Installed;
            return app;
        }

        [Fact]
        public void InstalledApplications_OfADevice_AreRecordedWithTheDevice()
        {
            long deviceId = RegisterDevice();
            string appId = "APP" + deviceId;
            DeviceType description = new DeviceType();
            description.deviceIdentity = new DeviceIdentityType { serialNumber = "SN" + deviceId };
            description.deviceSpecificationId = "SPEC-1";
            description.installedApplication = new InstalledApplicationType[]
            {
                Installed(appId, MEAPApplicationCategoryType.Normal, "30"),
                Installed("OPT" + deviceId, MEAPApplicationCategoryType.OptionProduct, null)
            };
            ApplicationLicense bll = new ApplicationLicense();

            // Stores both entries against the device; the reads below go through the same bll
            // instance and a new Device BLL.
            bll.SetInstalledApplication(deviceId, description);

            // The application record made for the MEAP entry is found by its id and the version
            // 1.0 that Installed sets.
            Application app = bll.GetApplication(appId, "1.0");
            List<InstalledApplication> installed = bll.EnumInstalledApplication(deviceId);
            Assert.Equal(2, installed.Count);
            // The Normal category comes back as AppKind.Meap and OptionProduct as
            // AppKind.OptionProduct, which is how the two entries are told apart.
            InstalledApplication meap = installed.Find(i => i.AppKind == AppKind.Meap);
            Assert.Equal(app.AppUniqueID, meap.AppUniqueID);
            // The string "30" is read as the number 30, while the option product's null expiry
            // becomes -1 below.
            Assert.Equal(30, meap.ExpiresAfter);
            Assert.Equal(LicenseStatusType.Installed, meap.LicenseStatus);
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), meap.InstalledDate);
            InstalledApplication option = installed.Find(i => i.AppKind == AppKind.OptionProduct);
            Assert.Equal("Name OPT" + deviceId, option.NativeAppName);
            Assert.Equal(-1, option.ExpiresAfter);

            // The specification id comes from the stored description, but the machine name comes
            // from the device file written by RegisterDevice.
            Device device = new DeviceBll().Get(deviceId);
            Assert.Equal("SPEC-1", device.DeviceSpecificationID);
            Assert.Equal("MFP-" + deviceId, device.DeviceSelectInfo.MachineName);
        }

        [Fact]
        public void DeviceMissingFromTheConsole_GetsNoInstalledApplications()
        {
            long registered = RegisterDevice();
            DeviceType description = new DeviceType();
            description.deviceIdentity = new DeviceIdentityType { serialNumber = "SN-other" };
            description.installedApplication = new InstalledApplicationType[] { Installed("APP-other", MEAPApplicationCategoryType.Normal, "1") };
            ApplicationLicense bll = new ApplicationLicense();

            // registered + 1 is not in the device file, which RegisterDevice has just overwritten
            // with a single device.
            bll.SetInstalledApplication(registered + 1, description);

            Assert.Empty(bll.EnumInstalledApplication(registered + 1));
            // Nothing is recorded for an unknown device, not even the application record itself.
            Assert.Null(bll.GetApplication("APP-other", "1.0"));
        }

        [Fact]
        public void Enum_WithTheDeviceStatusFilter_ReturnsTheDevicesOfThatStatus()
        {
            long deviceId = RegisterDevice();
            DeviceFilter filter = new DeviceFilter();
            // Only the status check is enabled, so no other filter field narrows the result.
            filter.FilterInfo = new selectFilter { ChkDeviceStatus = true, DeviceStatus = 0 };

            // Assert.Single also proves that the device file held only the device just written.
            Assert.Equal(deviceId, Assert.Single(new DeviceBll().Enum(filter)).DeviceID);
            filter.FilterInfo.DeviceStatus = 1;
            // Changing only the status value on the same filter excludes that device, so the match
            // depends on the status value.
            Assert.Empty(new DeviceBll().Enum(filter));
        }
    }
}
