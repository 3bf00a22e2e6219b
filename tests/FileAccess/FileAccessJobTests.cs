/*
 * Runs the file import and export jobs with real files around them. The constructor writes a
 * plug-in registry file next to the test binaries if none exists and saves any managed devices
 * file. Dispose undoes both, so the tests can overwrite the devices file freely. Each test imports
 * bytes, checks the models built from them, and then checks that exporting a stored model returns
 * the imported bytes unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Xunit;
using FA = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using Model = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Valrotro.Dam.Tests.FileAccess
{
    /// <summary>
    /// The import jobs end to end: the file is read, checked against the stored data (SQL Server
    /// stand-in) and kept in the console's archive under the plug-in's id (plug-in registry file).
    /// </summary>
    public class FileAccessJobTests : IDisposable
    {
        private readonly string m_registry = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins.xml");
        private readonly string m_devices = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ManagedDevices.xml");
        /// <summary>
        /// True only when this instance wrote the registry file, so Dispose never deletes a
        /// registry it found already in place.
        /// </summary>
        private readonly bool m_ownRegistry;
        /// <summary>
        /// Holds the devices file's bytes from before the test, or null if there was no file;
        /// Dispose writes them back or removes the test's file.
        /// </summary>
        private readonly byte[] m_oldDevices;

        public FileAccessJobTests()
        {
            if (!File.Exists(m_registry))
            {
                File.WriteAllText(m_registry, "<Plugins><Plugin id=\"7\" name=\"Device Application Management\" active=\"true\" /></Plugins>");
                m_ownRegistry = true;
            }
            m_oldDevices = File.Exists(m_devices) ? File.ReadAllBytes(m_devices) : null;
        }

        public void Dispose()
        {
            if (m_ownRegistry)
            {
                File.Delete(m_registry);
            }
            if (m_oldDevices != null)
            {
                File.WriteAllBytes(m_devices, m_oldDevices);
            }
            else if (File.Exists(m_devices))
            {
                File.Delete(m_devices);
            }
        }

        [Fact]
        public void SerialExport_IsOneSortedCsvRowOfTheDevicesWithASerial()
        {
            // The console's devices (attribute 35: reachable, 3: serial number): 903 has no serial
            // number, 904 is not asked for.
            File.WriteAllText(m_devices, "<Devices>"
                + "<Device id=\"901\" name=\"d1\" model=\"m\" ip=\"127.0.0.1\" ><Attr id=\"35\" value=\"1\" /><Attr id=\"3\" value=\"90002\" /></Device>"
                + "<Device id=\"902\" name=\"d2\" model=\"m\" ip=\"127.0.0.1\" ><Attr id=\"35\" value=\"1\" /><Attr id=\"3\" value=\"10001\" /></Device>"
                + "<Device id=\"903\" name=\"d3\" model=\"m\" ip=\"127.0.0.1\" ><Attr id=\"35\" value=\"1\" /></Device>"
                + "<Device id=\"904\" name=\"d4\" model=\"m\" ip=\"127.0.0.1\" ><Attr id=\"35\" value=\"1\" /><Attr id=\"3\" value=\"50003\" /></Device></Devices>");
            int count;
            // Of the three ids asked for, 903 has no serial number and is skipped, which leaves
            // count at 2.
            byte[] csv = new FA.Device().ExportSerial(new List<long> { 901, 902, 903 }, out count);

            Assert.Equal(2, count);
            // The serials are sorted, so 10001 from device 902 comes before 90002 from 901. They
            // are joined by a comma on one line that ends in CRLF and is read back as UTF-8.
            Assert.Equal("10001,90002\r\n", new StreamReader(new MemoryStream(csv), Encoding.UTF8).ReadToEnd());
            // With no serial to write, the result is null and count is 0.
            Assert.Null(new FA.Device().ExportSerial(new List<long> { 903 }, out count));
            Assert.Equal(0, count);
        }

        [Fact]
        public void ApplicationImport_ReadsManifestAndEulaAndArchivesTheJar()
        {
            // EULA/Property maps en.txt to language en with UTF-8 encoding, and the EULA text is
            // read from that entry.
            byte[] jar = ApplicationFileTests.Jar(new Dictionary<string, string> {
                { "META-INF/MANIFEST.MF", ApplicationFileTests.Manifest(string.Empty) },
                { "EULA/Property", "en.txt=en:UTF-8\r\n" },
                { "EULA/en.txt", "Licence terms" } });
            FA.Application application = new FA.Application();
            List<Model.Application> apps;

            Assert.Equal(ImportResult.Success, application.Import(jar, "scan.jar", 1, out apps));
            Model.Application app = Assert.Single(apps);
            Assert.Equal("Scan to Folder", app.AppName);
            Assert.Equal("2.1.0", app.AppVersion);
            // Manifest adds no SystemApplicationType line here, so the type is Normal.
            Assert.Equal(MEAPApplicationCategoryType.Normal, app.AppType);
            Assert.Equal("Licence terms", Assert.Single(app.EulaDataList).Eula);
            // Export of the stored model returns the archived jar byte for byte.
            Assert.Equal(jar, application.Export(app));
        }

        [Fact]
        public void LicenceImport_FileAndPackageAreReadAndArchived()
        {
            FA.License license = new FA.License();
            List<Model.ApplicationLicense> apps;
            List<Model.NativeOptionLicense> natives;
            List<Model.LicensePackage> packages;

            // A plain text licence file with no encryption flag.
            byte[] lic = Encoding.ASCII.GetBytes(LicenseFileTests.LicenseText(string.Empty));
            Assert.Equal(ImportResult.Success, license.Import(lic, "a.lic", 1, out apps, out natives, out packages));
            Model.ApplicationLicense appLicense = Assert.Single(apps);
            Assert.Equal("LIC-0001", appLicense.LicenseID);
            // The wrapped serial-no line is split on commas into two serial numbers.
            Assert.Equal(new[] { "ABC00001", "ABC00002" }, appLicense.DeviceSerialNoList.ToArray());
            // Without the LicenseEncryptVersion2 flag the kind is Non_Critical.
            Assert.Equal(LicenseEncryptType.Non_Critical, appLicense.EncryptType);
            // ExportBinary returns the imported file unchanged.
            Assert.Equal(lic, license.ExportBinary(appLicense));

            // A licence package: a zip under the .lic name with its manifest, code signature,
            // install file and the option licences.
            byte[] pack = ApplicationFileTests.Jar(new Dictionary<string, string> {
                { "META-INF/MANIFEST.MF", "PackageType: license-package\r\nPackageFile-Id: PKG-7\r\n" },
                { "META-INF/PKG.SELNEVEL", "signature" },
                { "install.txt", "order-type: install\r\norder-version: 3\r\nopt1.lic\r\n" },
                { "opt1.lic", "LicenseFile-Id: OPT-1\r\nLicense-Category: OptionProduct\r\nFunction-Id: F-9\r\nSerial-No: ABC00001\r\n" } });
            // Although the file is named .lic, its bytes are a zip with a license-package
            // manifest, so the result comes out in packages.
            Assert.Equal(ImportResult.Success, license.Import(pack, "pkg.lic", 1, out apps, out natives, out packages));
            Model.LicensePackage package = Assert.Single(packages);
            Assert.Equal("PKG-7", package.PackageID);
            Assert.Equal(Model.PackageType.LicensePackage, package.PackageType);
            Assert.Equal(Model.OrderType.install, package.OrderType);
            // The option licence listed in install.txt ends up in the package's licence list.
            Assert.Equal("OPT-1", Assert.Single(package.LicenseList).LicenseID);
            // ExportPackageBinary returns the whole zip as it was imported.
            Assert.Equal(pack, license.ExportPackageBinary(package));
        }
    }
}
