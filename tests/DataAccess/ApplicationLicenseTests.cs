/*
 * Exercises the application and licence business layer end to end against the database. It adds
 * applications and reads them back through filters, checks the full list, counts device use of
 * licences, and adds then removes a licence package. Each fact builds IDs from a new GUID so that
 * rows left by other facts or earlier runs cannot match its filters. Saving writes new unique
 * numeric IDs back onto the passed objects, and later calls look rows up by those IDs, so the set
 * call must come first. NewApp is internal, so other test classes in the assembly can call it.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Xunit;
using ApplicationLicense = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;
using LicenceModel = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.ApplicationLicense;

namespace Valrotro.Dam.Tests.DataAccess
{
    /// <summary>Applications and licence packages through the BLL, the DAL and the SQL Server stand-in.</summary>
    public class ApplicationLicenseTests
    {
        /// <summary>
        /// Fills every field that the listing facts compare: a name derived from the ID, the
        /// licence flag, an archive name and a fixed archive date.
        /// </summary>
        internal static Application NewApp(string i_id, string i_version)
        {
            Application app = new Application();
            app.ApplicationID = i_id;
            app.AppVersion = i_version;
            app.AppName = "Name of " + i_id;
            app.AppType = MEAPApplicationCategoryType.Normal;
            app.LicenseReqd = true;
            app.ArchiveName = i_id + ".zip";
            app.ArchiveDate = new DateTime(2026, 1, 2, 3, 4, 5);
            return app;
        }

        [Fact]
        public void AddedApplications_AreListedThroughAKeyFilter()
        {
            // Twelve hex characters of a new GUID keep the IDs unique per run, and the A/B suffix
            // tells the two apps apart.
            string id = Guid.NewGuid().ToString("N").Substring(0, 12);
            Application first = NewApp(id + "A", "1.0.0");
            Application second = NewApp(id + "B", "2.0.0");
            ApplicationLicense bll = new ApplicationLicense();

            // Saving writes both apps and stores their new unique IDs back into the objects, and
            // the second app is numbered above the first.
            bll.SetApplication(new List<Application> { first, second });

            Assert.True(first.AppUniqueID > 0);
            Assert.True(second.AppUniqueID > first.AppUniqueID);
            ApplicationFilter filter = new ApplicationFilter();
            // Filtering by the second app's unique ID must return that single row, with every
            // field as written, including the archive date to the second.
            filter.AppUniqIDs = new List<long> { second.AppUniqueID };
            List<Application> listed = bll.EnumApplication(filter);
            Application read = Assert.Single(listed);
            Assert.Equal(id + "B", read.ApplicationID);
            Assert.Equal("2.0.0", read.AppVersion);
            Assert.Equal("Name of " + id + "B", read.AppName);
            Assert.Equal(MEAPApplicationCategoryType.Normal, read.AppType);
            Assert.True(read.LicenseReqd);
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), read.ArchiveDate);
            // Lookup by application ID and version finds the row written for the first app.
            Assert.Equal(first.AppUniqueID, bll.GetApplication(id + "A", "1.0.0").AppUniqueID);
        }

        [Fact]
        public void FullApplicationList_HoldsTheRegisteredApplications()
        {
            Application app = NewApp(Guid.NewGuid().ToString("N").Substring(0, 12), "1.0");
            ApplicationLicense bll = new ApplicationLicense();
            bll.SetApplication(new List<Application> { app });
            GetAppListFilter filter = new GetAppListFilter();
            filter.GetAppListType = AppListType.AppList;
            filter.AppInfoType = AppType.AllApplication;

            // Other rows may exist in the database, so only the presence of the new app is
            // checked.
            Assert.Contains(bll.ApplicationFullList(filter), a => a.AppUniqueID == app.AppUniqueID);
        }

        [Fact]
        public void ArchiveAndSettingDataFileConditions_CombineWithoutKeys()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 12);
            Application archived = NewApp(id + "A", "1.0");
            Application unarchived = NewApp(id + "U", "1.0");
            // Without an archive name this app counts as not archived, so the archive filter below
            // must leave it out.
            unarchived.ArchiveName = null;
            ApplicationLicense bll = new ApplicationLicense();
            bll.SetApplication(new List<Application> { archived, unarchived });
            ApplicationFilter filter = new ApplicationFilter();
            // The archive and setting-data-file conditions apply without any ID list: the archived
            // app is listed and the unarchived one is not.
            filter.IsArchive = true;
            filter.IsSettingDataFileRef = false;

            List<Application> listed = bll.EnumApplication(filter);

            Assert.Contains(listed, a => a.AppUniqueID == archived.AppUniqueID);
            Assert.DoesNotContain(listed, a => a.AppUniqueID == unarchived.AppUniqueID);
        }

        [Fact]
        public void DeviceUse_IsCountedOnlyForLicencesThatExpireAfterADuration()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 12);
            // "30" is a duration, while "*" is asserted to be treated as having no duration.
            LicenceModel timed = NewLicence("T" + id, "30");
            LicenceModel unlimited = NewLicence("U" + id, "*");
            ApplicationLicense bll = new ApplicationLicense();
            bll.SetLicense(new List<LicenceModel> { timed, unlimited });

            // Both licences are recorded as used by this device, but only the timed one is kept,
            // so lookups by licence and by serial both see it alone.
            bll.SetLicUsedInfo("SERIAL" + id, new List<long> { timed.LicenseUniqueID, unlimited.LicenseUniqueID });

            Assert.Equal(new List<string> { "SERIAL" + id }, bll.EnumLicUsedInfo(timed.LicenseUniqueID));
            Assert.Empty(bll.EnumLicUsedInfo(unlimited.LicenseUniqueID));
            Assert.Equal(new List<long> { timed.LicenseUniqueID }, bll.EnumLicUsedInfo("SERIAL" + id));
            LicenceModel read = bll.GetLicense(timed.LicenseUniqueID);
            Assert.Equal("LIC-T" + id, read.LicenseID);
            Assert.Equal("30", read.ExpiresAfter);
        }

        /// <summary>
        /// The "LIC-" and "APP-" prefixes keep licence and application IDs distinct for the same
        /// suffix, and the serial list holds only "*".
        /// </summary>
        private static LicenceModel NewLicence(string i_id, string i_expiresAfter)
        {
            LicenceModel licence = new LicenceModel();
            licence.LicenseID = "LIC-" + i_id;
            licence.LicenseName = "Licence " + i_id;
            licence.ApplicationID = "APP-" + i_id;
            licence.Type = LicenseType.Application;
            licence.ExpiresAfter = i_expiresAfter;
            licence.DeviceSerialNoList = new List<string> { "*" };
            return licence;
        }

        [Fact]
        public void AddedLicencePackage_IsListedAndRemovedWithItsLicences()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 12);
            // A native option licence covers the subtype that carries its own option licence ID.
            NativeOptionLicense licence = new NativeOptionLicense();
            licence.LicenseID = "LIC-" + id;
            licence.LicenseName = "Option " + id;
            licence.ApplicationID = "OPT-" + id;
            licence.LicenseFileVersion = "1.0";
            licence.Type = LicenseType.Native;
            licence.OptionLicenseID = "OPTLIC-" + id;
            licence.DeviceSerialNoList = new List<string> { "SERIAL" + id };
            LicensePackage package = new LicensePackage();
            package.PackageID = "PKG-" + id;
            package.LicPackageName = "package-" + id + ".lic";
            package.ArchiveName = "package-" + id + ".zip";
            package.LicenseList = new List<License> { licence };
            ApplicationLicense bll = new ApplicationLicense();

            // Saving assigns the package's unique ID, which the enumeration and removal below both
            // use.
            bll.SetLicensePackage(package);

            Assert.True(package.LicensePackageUniqueID > 0);
            LicensePackage read = Assert.Single(bll.EnumNativeOptionLicPackage(new List<long> { package.LicensePackageUniqueID }));
            Assert.Equal("PKG-" + id, read.PackageID);
            License readLicence = Assert.Single(read.LicenseList);
            Assert.Equal("LIC-" + id, readLicence.LicenseID);

            // Removing the package also removes its licences, so the lookup by licence ID comes
            // back empty.
            bll.RemovelicensePackage(new List<long> { package.LicensePackageUniqueID });

            Assert.Empty(bll.EnumNativeOptionLicPackage(new List<long> { package.LicensePackageUniqueID }));
            Assert.Empty(bll.EnumLicense(new List<string> { "LIC-" + id }));
        }
    }
}
