/*
 * Tests `LicenseLogic` through the licence pages' list, info, export and delete calls. Each test
 * instance installs the plug-in registry and imports an application. It then imports, as the
 * import page would, a licence file for that application naming two serial numbers, and a licence
 * package jar whose install list holds one option licence. Every licence and package id carries a
 * random tag, so lookups in the shared lists pick out this instance's rows. `Dispose` removes the
 * imported applications.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Valrotro.Dam.Tests.FileAccess;
using Xunit;
using LicenceFile = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.License;
using LicenceBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;

namespace Valrotro.Dam.Tests.Web
{
    /// <summary>
    /// The licence pages (040-047, 041's list), from right behind the plug-in's licence check: the calls each
    /// page makes to LicenseLogic, on licence files and a licence package imported as the import page does.
    /// </summary>
    public class LicencePageTests : IDisposable
    {
        private readonly LicenseLogic m_logic = new LicenseLogic();
        private readonly string m_tag = PageTestConsole.NewId().ToString();
        private readonly string m_appId;

        public LicencePageTests()
        {
            PageTestConsole.Install();
            // Imported first because the licence file below names this application in its
            // `Application-Id` line.
            m_appId = PageTestConsole.ImportApplication("1.0", null);
            import(Encoding.ASCII.GetBytes("LicenseFile-Version: 1.0\r\nLicenseFile-Id: L" + m_tag + "\r\nApplication-Id: " + m_appId
                + "\r\nSerial-No: SN" + m_tag + "A,SN" + m_tag + "B\r\nValidated-Period: 30\r\n"), "app.lic");
            import(ApplicationFileTests.Jar(new Dictionary<string, string> {
                { "META-INF/MANIFEST.MF", "PackageType: license-package\r\nPackageFile-Id: PKG-" + m_tag + "\r\n" },
                { "META-INF/PKG.SELNEVEL", "signature" },
                { "install.txt", "order-type: install\r\norder-version: 3\r\nopt1.lic\r\n" },
                { "opt1.lic", "LicenseFile-Id: OPT-" + m_tag + "\r\nLicense-Category: OptionProduct\r\nFunction-Id: F-9\r\nSerial-No: SN" + m_tag + "A\r\n" } }), "pkg.lic");
        }

        /// <summary>
        /// Runs after each test, since xUnit disposes each instance, and removes the applications
        /// this instance imported.
        /// </summary>
        public void Dispose()
        {
            PageTestConsole.RemoveImported();
        }

        /// <summary>A licence file as the licence import page (042) uploads it.</summary>
        private void import(byte[] i_file, string i_name)
        {
            // `count` is filled through `ref` by `ImportFile`.
            int count = 0;
            // Each upload must succeed and count exactly one item; the package counts as one
            // although it carries a licence of its own.
            Assert.Equal(ImportResult.Success, m_logic.ImportFile(i_file, i_name, PageTestConsole.USER, ref count));
            Assert.Equal(1, count);
        }

        /// <summary>041's lists: every licence of each kind (an empty key list).</summary>
        private ApplicationLicense licence()
        {
            // An empty key list returns every application licence, and `Single` both picks this
            // instance's licence and fails if its id is missing or appears twice.
            return m_logic.GetApplicationLicenseList(new List<long>()).Single(l => l.LicenseID == "L" + m_tag);
        }

        private LicensePackage package()
        {
            // Picks this instance's package out of every stored package in the same way.
            return m_logic.GetLicensePackageList(new List<long>()).Single(p => p.PackageID == "PKG-" + m_tag);
        }

        [Fact]
        public void LicenceList_ShowsEachKindWithItsType()
        {
            ApplicationLicense licence = this.licence();
            LicensePackage package = this.package();

            DataTable table = null;
            // `CreateGridView` fills `table` through `ref`; an empty native licence list leaves
            // only the licence and the package as rows.
            new LicenseGridView().CreateGridView(ref table, Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSENAME, "ASC",
                new List<ApplicationLicense> { licence }, new List<NativeOptionLicense>(), new List<LicensePackage> { package });
            // Maps the key column, which holds each item's unique id as a string, to its type;
            // `ToDictionary` would throw on a repeated key.
            Dictionary<string, string> types = table.Rows.Cast<DataRow>().ToDictionary(
                r => (string)r[Constants_LicenseCreate.COLUMN_LICENSELIST_LICENSEKEY], r => (string)r[Constants_LicenseCreate.COLUMN_LICENSELIST_TYPE]);
            Assert.Equal(Constants_Common.LicType.NORMAL.ToString(), types[licence.LicenseUniqueID.ToString()]);
            Assert.Equal(Constants_Common.LicType.LICENSE_PACKAGE.ToString(), types[package.LicensePackageUniqueID.ToString()]);
        }

        [Fact]
        public void LicenceInfo_NamesItsApplicationAndTheDevicesUsingIt()
        {
            long key = licence().LicenseUniqueID;
            // The info page reads the licence again by its unique key.
            ApplicationLicense info = m_logic.GetLicenseInfo(key);

            Assert.Equal(m_appId, info.ApplicationID);
            // The application id on the licence leads back to exactly one imported application.
            Assert.Equal(m_appId, new ApplicationLogic().GetAppList(info.ApplicationID).Single().ApplicationID);
            // 039 hands the serial numbers to the target device list (045), which splits them at the commas.
            Assert.Equal("SN" + m_tag + "A,SN" + m_tag + "B", m_logic.GetAllSerialNoString(info.DeviceSerialNoList));

            // The worker records the device that took the licence.
            new LicenceBll().SetLicUsedInfo("SN" + m_tag + "A", new List<long> { key });
            // Reading by the licence's key gives the serial numbers of the devices that use it.
            Assert.Equal(new List<string> { "SN" + m_tag + "A" }, m_logic.GetLicenseUsedDeviceList(key));
            // Reading by serial number gives the licence keys that device uses.
            Assert.Contains(key, m_logic.GetLicenseUsedDeviceList("SN" + m_tag + "A"));
        }

        [Fact]
        public void PackageAndItsNativeLicence_AreReadForTheirInfoPages()
        {
            // Reads the package again by its key alone.
            LicensePackage package = m_logic.GetLicensePackageList(new List<long> { this.package().LicensePackageUniqueID }).Single();
            Assert.Equal(PackageType.LicensePackage, package.PackageType);
            // The package's only licence is the option licence named in its install list.
            License option = package.LicenseList.Single();
            Assert.Equal("OPT-" + m_tag, option.LicenseID);

            // The option licence is read by its own unique key for its info page.
            NativeOptionLicense native = m_logic.GetNativeLicenseList(new List<long> { option.LicenseUniqueID }).Single();
            Assert.Equal(new List<string> { "SN" + m_tag + "A" }, native.DeviceSerialNoList);

            // The list shows a package's licences under their package, a native licence of its own by itself.
            import(Encoding.ASCII.GetBytes("LicenseFile-Id: OWN-" + m_tag + "\r\nLicense-Category: OptionProduct\r\nFunction-Id: F-9\r\nSerial-No: SN" + m_tag + "B\r\n"), "own.lic");
            // An empty key list asks for every native licence.
            List<NativeOptionLicense> listed = m_logic.GetNativeLicenseList(new List<long>());
            Assert.Contains(listed, n => n.LicenseID == "OWN-" + m_tag);
            // The option licence that belongs to the package does not appear among the standalone
            // native licences, while the one imported on its own does.
            Assert.DoesNotContain(listed, n => n.LicenseUniqueID == native.LicenseUniqueID);
        }

        [Fact]
        public void ExportedFile_HoldsTheSelectedLicenceAndPackage()
        {
            // Export fills `count` through `ref` with the number of items written.
            int count = 0;
            byte[] zip = m_logic.ExportLicenseFile(new List<ApplicationLicense> { licence() }, new List<NativeOptionLicense>(),
                new List<LicensePackage> { package() }, ref count);

            // One licence and one package give a count of 2, and here the archive holds two
            // entries.
            Assert.Equal(2, count);
            using (ZipArchive archive = new ZipArchive(new MemoryStream(zip)))
            {
                Assert.Equal(2, archive.Entries.Count);
            }
        }

        [Fact]
        public void DeletedLicenceAndPackage_LeaveTheList()
        {
            ApplicationLicense licence = this.licence();
            LicensePackage package = this.package();
            // Before removal the licence file can be exported, so the exception at the end shows
            // that the file itself was deleted.
            Assert.NotNull(new LicenceFile().ExportBinary(licence));

            // 041: the ticked rows' keys and archive names, and the packages' key ring ids.
            m_logic.RemoveLicense(new List<long> { licence.LicenseUniqueID }, new List<long> { package.LicensePackageUniqueID },
                new List<string> { licence.ArchiveName }, new List<string> { package.ArchiveName }, new List<int> { package.EncryptionID });

            // Both database checks return nothing for the removed keys.
            Assert.Empty(m_logic.CheckLicenseInDB(new List<long> { licence.LicenseUniqueID }));
            Assert.Empty(m_logic.CheckLicensePackageInDB(new List<long> { package.LicensePackageUniqueID }));
            // The removed licence no longer appears in the full list.
            Assert.DoesNotContain(m_logic.GetApplicationLicenseList(new List<long>()), l => l.LicenseID == "L" + m_tag);
            Assert.Throws<SrvcFileNotFoundException>(() => new LicenceFile().ExportBinary(licence));
        }
    }
}
