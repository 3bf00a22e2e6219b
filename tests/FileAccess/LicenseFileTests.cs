/*
 * Reads licence files, package manifests and install files written to a temporary folder, and
 * checks that bad licence imports are refused. LicenseText builds a licence whose serial-no line
 * is wrapped and lets a test append a tail; FileAccessJobTests reuses it. Each test instance gets
 * its own folder, created in the constructor and deleted with its contents in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.FileUtils;
using Xunit;
using FA = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using Model = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Valrotro.Dam.Tests.FileAccess
{
    /// <summary>
    /// Licence files (067 LicenseReader, FileReader): "Name: value" lines, wrapped lines joined; a
    /// "LicenseEncryptVersion2:" line followed by a hash block marks the encrypted kinds.
    /// </summary>
    public class LicenseFileTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test writes into its own folder and
        /// names such as a.lic cannot clash.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "dam-fa-" + Guid.NewGuid().ToString("N"));

        public LicenseFileTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// The lower-case serial-no name and the continuation line that starts with a space are
        /// what the reader has to handle here.
        /// </summary>
        internal static string LicenseText(string i_tail)
        {
            return "LicenseFile-Version: 2.0\r\n"
                + "LicenseFile-Id: LIC-0001\r\n"
                + "Application-Id: 3652840c-25e1-4a36-b76d-353b3f73638b\r\n"
                + "serial-no: ABC00001,\r\n ABC00002\r\n"
                + "Validated-Period: 30\r\n"
                + "License-Type: S1\r\n"
                + "MaximumPrintedImpressions-BW-Large: 500\r\n"
                + i_tail;
        }

        private string write(string i_name, string i_text)
        {
            string path = Path.Combine(m_dir, i_name);
            // ASCII, so the file holds no byte order mark before the first name.
            File.WriteAllText(path, i_text, Encoding.ASCII);
            return path;
        }

        [Fact]
        public void LicenseFile_FieldsAndEncryptKind()
        {
            LicenseReaderHelper helper = new LicenseReaderHelper();

            LicenseReader plain = helper.setObjectToClass(write("a.lic", LicenseText(string.Empty)));
            Assert.Equal("LIC-0001", plain.licenseFileId);
            Assert.Equal("3652840c-25e1-4a36-b76d-353b3f73638b", plain.applicationId);
            // The continuation line is joined without its leading space, giving
            // "ABC00001,ABC00002".
            Assert.Equal("ABC00001,ABC00002", plain.serialNo);
            Assert.Equal("30", plain.validatedPeriod);
            Assert.Equal("S1", plain.LicenseType);
            Assert.Equal("500", plain.MaximumPrintedLarge);
            // No contract end line is given, so ContractEndDate stays at DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, plain.ContractEndDate);
            // The cases below append the flag in lower case and in mixed case, and both are
            // recognised, so the flag name is matched regardless of case.
            Assert.Equal(FileReader.EncryptType.Non_Critical, plain.LicenseEncryptType);

            // Flag and hash block only; text straight after the block without a blank line does not count.
            Assert.Equal(FileReader.EncryptType.Critical, helper.setObjectToClass(
                write("b.lic", LicenseText("licenseencryptversion2:\r\nQUJDREVGRw==\r\nMore: text\r\n"))).LicenseEncryptType);
            // Flag, hash block, a blank line, then more text.
            Assert.Equal(FileReader.EncryptType.Hybrid, helper.setObjectToClass(
                write("c.lic", LicenseText("LicenseEncryptVersion2:\r\nQUJDREVGRw==\r\n\r\nMore: text\r\n"))).LicenseEncryptType);
            // The flag as the last line: no hash block, no kind.
            Assert.Equal(FileReader.EncryptType.None, helper.setObjectToClass(
                write("d.lic", LicenseText("LicenseEncryptVersion2:\r\n"))).LicenseEncryptType);
        }

        [Fact]
        public void Import_FileWithoutLicenceIdAndZipWithoutLicencesAreRejected()
        {
            FA.License license = new FA.License();
            List<Model.ApplicationLicense> apps;
            List<Model.NativeOptionLicense> natives;
            List<Model.LicensePackage> packages;

            byte[] noId = Encoding.ASCII.GetBytes(LicenseText(string.Empty).Replace("LicenseFile-Id: LIC-0001\r\n", string.Empty));
            // Without a LicenseFile-Id line the file is InvalidKind and no application licence is
            // returned.
            Assert.Equal(ImportResult.InvalidKind, license.Import(noId, "a.lic", 1, out apps, out natives, out packages));
            Assert.Empty(apps);

            byte[] zip = ApplicationFileTests.Jar(new Dictionary<string, string> { { "readme.txt", "no licence" } });
            // A zip that holds no licences gives AddDataEmpty, while bytes that are not a zip
            // under a .zip name give InvalidKind.
            Assert.Equal(ImportResult.AddDataEmpty, license.Import(zip, "licences.zip", 1, out apps, out natives, out packages));
            Assert.Equal(ImportResult.InvalidKind, license.Import(Encoding.ASCII.GetBytes("no zip"), "licences.zip", 1, out apps, out natives, out packages));
        }

        [Fact]
        public void PackageFiles_ManifestAndInstallFileAreRead()
        {
            // The package manifest is read from a file named MANIFEST.MF into its type and id.
            PackageReader package = new PackageReaderHelper().SetObjectToClass(
                write("MANIFEST.MF", "PackageType: license-package\r\nPackageFile-Id: PKG-7\r\n"));
            Assert.Equal("license-package", package.PackageType);
            Assert.Equal("PKG-7", package.PackageID);

            // Order-Type in mixed case, a repeated S1 serial, a bare file name and a line with two
            // colons all test the install reader.
            InstallFileReader install = new InstallFileReaderHelper().SetObjectToClass(
                write("install.txt", "Order-Type: install\r\norder-version: 3\r\nserial-no: S1,S2,S1\r\nopt1.lic\r\nbad: a: b\r\n"));
            Assert.Equal("install", install.OrderType);
            Assert.Equal("3", install.OrderVersion);
            // The serials keep their first-seen order, with the repeated S1 dropped.
            Assert.Equal(new[] { "S1", "S2" }, install.SerialNo.ToArray());
            // The bare line becomes the only licence file, and the two-colon line appears in
            // neither list.
            Assert.Equal(new[] { "opt1.lic" }, install.LicenseFileList.ToArray());
        }
    }
}
