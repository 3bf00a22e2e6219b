/*
 * Checks how application jars are read. Manifest builds manifest text with a wrapped Bundle-Name
 * line and lets a test append lines; Jar packs named text entries into zip bytes. The helper test
 * parses manifest text straight into an ApplicationType. The import test passes jar bytes and a
 * file name to Application.Import and checks its ImportResult. FileAccessJobTests and
 * LicenseFileTests reuse both builders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.FileUtils;
using Xunit;
using FA = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using Model = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Valrotro.Dam.Tests.FileAccess
{
    /// <summary>
    /// Application files (067 Application, ApplicationReader): a MEAP application is a jar whose
    /// META-INF/MANIFEST.MF holds "Name: value" lines, long values wrapped onto lines that start
    /// with a space.
    /// </summary>
    public class ApplicationFileTests
    {
        private const string APP_ID = "3652840c-25e1-4a36-b76d-353b3f73638b";

        /// <summary>
        /// Lines end in CRLF. "Scan to Fol" continues on " der", which the reader joins into "Scan
        /// to Folder", and BUNDLE-VERSION written in capitals still maps to the version.
        /// </summary>
        internal static string Manifest(string i_extra)
        {
            return "Manifest-Version: 1.0\r\n"
                + "Application-Id: " + APP_ID + "\r\n"
                + "Bundle-Name: Scan to Fol\r\n der\r\n"
                + "BUNDLE-VERSION: 2.1.0\r\n"
                + "Bundle-Vendor: Example Vendor\r\n"
                + "DeviceSpecification-Ids: 1,2\r\n"
                + i_extra;
        }

        /// <summary>A jar (zip) with the given entries.</summary>
        internal static byte[] Jar(IDictionary<string, string> i_entries)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // leaveOpen is true so the MemoryStream survives disposing the archive, and the
                // archive must be disposed before ToArray so its central directory is written.
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                {
                    foreach (KeyValuePair<string, string> entry in i_entries)
                    {
                        // UTF8Encoding(false) writes no byte order mark, so each entry holds
                        // exactly the given text.
                        using (StreamWriter w = new StreamWriter(zip.CreateEntry(entry.Key).Open(), new UTF8Encoding(false)))
                        {
                            w.Write(entry.Value);
                        }
                    }
                }
                return ms.ToArray();
            }
        }

        [Fact]
        public void Manifest_WrappedLinesNamesAndCategoriesMapOntoTheApplication()
        {
            ApplicationReaderHelper helper = new ApplicationReaderHelper();

            ApplicationType app = helper.setObjectToClass(Manifest(
                "EncryptedBundle: TRUE\r\nServlet-URL: /scan, /scan2\r\nSystemApplicationType: SystemApplication-UpGrade\r\n"));
            Assert.Equal(APP_ID, app.appID);
            Assert.Equal("Scan to Folder", app.appName);
            Assert.Equal("2.1.0", app.version);
            // DeviceSpecification-Ids stays as one entry, "1,2"; the value is not split on the
            // comma.
            Assert.Equal("1,2", app.DevSpecIDs[0]);
            // EncryptedBundle TRUE sets licenseReqd, while "yes" below does not.
            Assert.True(app.licenseReqd);
            // Only the first of the comma-separated servlet URLs is kept.
            Assert.Equal("/scan", app.Servlet_URL);
            Assert.Equal(MEAPApplicationCategoryType.SystemUpgrade, app.systemApplicationType);

            ApplicationType plain = helper.setObjectToClass(Manifest("EncryptedBundle: yes\r\n"));
            Assert.False(plain.licenseReqd);
            Assert.Equal(MEAPApplicationCategoryType.Normal, plain.systemApplicationType);
            // An unrecognised SystemApplicationType value maps to Unknown, while a manifest
            // without the line gives Normal.
            Assert.Equal(MEAPApplicationCategoryType.Unknown,
                helper.setObjectToClass(Manifest("SystemApplicationType: Other\r\n")).systemApplicationType);
        }

        [Fact]
        public void Import_RejectsOtherExtensionsFilesThatAreNoJarAndJarsWithoutManifest()
        {
            FA.Application application = new FA.Application();
            List<Model.Application> apps;
            byte[] jar = Jar(new Dictionary<string, string> { { "META-INF/MANIFEST.MF", Manifest(string.Empty) } });

            // The extension is checked first: a valid jar named .zip is refused, and apps comes
            // back as an empty list rather than null.
            Assert.Equal(ImportResult.InvalidKind, application.Import(jar, "app.zip", 1, out apps));
            Assert.Empty(apps);
            Assert.Equal(ImportResult.InvalidKind, application.Import(Encoding.ASCII.GetBytes("no zip"), "app.jar", 1, out apps));
            // A zip with no META-INF/MANIFEST.MF gives NonManifest, not InvalidKind.
            Assert.Equal(ImportResult.NonManifest,
                application.Import(Jar(new Dictionary<string, string> { { "readme.txt", "x" } }), "app.jar", 1, out apps));
            Assert.Empty(apps);
        }
    }
}
