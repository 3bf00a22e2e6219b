using System;
using System.IO;
using System.Text;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Xunit;
using FA = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using Model = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Valrotro.Dam.Tests.FileAccess
{
    /// <summary>
    /// Backup files (067 Backup, Preference, Configuration): the exported archive is encrypted with
    /// the passcode, and the preference values of a high security level travel re-encrypted from
    /// the seed key to the passcode and back.
    /// </summary>
    public class BackupArchiveTests : IDisposable
    {
        private const string SECRET = "s3cret-value";
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "dam-fa-" + Guid.NewGuid().ToString("N"));
        private string m_exportDir;

        public BackupArchiveTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            if (Directory.Exists(m_dir))
            {
                Directory.Delete(m_dir, true);
            }
            // The exported file is left for the caller in a folder of its own under the plug-in's temp folder.
            if (m_exportDir != null && Directory.Exists(m_exportDir))
            {
                Directory.Delete(m_exportDir, true);
            }
        }

        private string export(FA.Backup i_backup)
        {
            string exported = i_backup.ExportBackup(backupData(), "pass1", null, Path.Combine(m_dir, "work1"));
            m_exportDir = Path.GetDirectoryName(exported);
            return exported;
        }

        /// <summary>A zip (the plug-in's own zip writer) holding one XML file with the given text.</summary>
        private byte[] zipOfXml(string i_name, string i_xml)
        {
            string src = Path.Combine(m_dir, "src-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(src);
            string xmlPath = Path.Combine(src, i_name);
            File.WriteAllText(xmlPath, i_xml, new UTF8Encoding(false));
            string zipPath = Path.Combine(src, "data.zip");
            using (FA.ZipArchive zip = new FA.ZipArchive(zipPath))
            {
                zip.AddFile(xmlPath);
                zip.Save();
            }
            return File.ReadAllBytes(zipPath);
        }

        /// <summary>Preference data as the database keeps it: high-level values encrypted with the seed key.</summary>
        private Model.Backup backupData()
        {
            string pref = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<PreferenceData>\r\n"
                + "  <PreferenceEntry><Name>password</Name><SecurityLevel>2</SecurityLevel><Value>"
                + AESCrawler.Encrypt(Definition.SEED_PASSPHRASE, SECRET) + "</Value></PreferenceEntry>\r\n"
                + "  <PreferenceEntry><Name>color</Name><SecurityLevel>0</SecurityLevel><Value>blue</Value></PreferenceEntry>\r\n"
                + "</PreferenceData>\r\n";
            string conf = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<ConfigurationData>\r\n  <ConfigurationEntry>x</ConfigurationEntry>\r\n</ConfigurationData>\r\n";
            Model.Backup backup = new Model.Backup();
            backup.PreferenceData = zipOfXml("pref.xml", pref);
            backup.ConfigurationData = zipOfXml("conf.xml", conf);
            return backup;
        }

        private static string securedValue(string i_xmlPath)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(i_xmlPath);
            return doc.SelectSingleNode("/PreferenceData/PreferenceEntry[Name='password']/Value").InnerText;
        }

        [Fact]
        public void ExportExtractImport_PasscodeProtectsArchiveAndSecuredValues()
        {
            FA.Backup backup = new FA.Backup();
            string exported = export(backup);
            Assert.Equal(Definition.EXTENSION_BACKUP, Path.GetExtension(exported));
            // The exported file is not a readable zip: it is encrypted as a whole.
            Assert.NotEqual(0x50, File.ReadAllBytes(exported)[0]);

            string conf, pref, lea;
            backup.BackupFileExtract(exported, "pass1", Path.Combine(m_dir, "work2"), out conf, out pref, out lea);
            Assert.True(File.Exists(conf));
            Assert.True(File.Exists(pref));
            Assert.Equal(string.Empty, lea);
            Assert.Equal(BackupType.Configuration, backup.getBackupFileType(conf));
            // In the backup file the secured value is encrypted with the passcode, not the seed.
            Assert.Equal(SECRET, AESCrawler.Decrypt("pass1" + Definition.PASSPHRASE_BACKUP, securedValue(pref)));

            Model.Backup imported = backup.AnalyzeImportBackupData(conf, pref, null, "pass1", Path.Combine(m_dir, "work3"));
            Assert.NotNull(imported.ConfigurationData);
            string back = Path.Combine(m_dir, "back");
            Directory.CreateDirectory(back);
            File.WriteAllBytes(Path.Combine(back, "pref.zip"), imported.PreferenceData);
            using (FA.ZipArchive zip = FA.ZipArchive.Load(Path.Combine(back, "pref.zip")))
            {
                zip.ExtractAll(back);
            }
            string xml = Directory.GetFiles(back, "*.xml")[0];
            // Imported back, the value is under the seed key again; the plain value is untouched.
            Assert.Equal(SECRET, AESCrawler.Decrypt(Definition.SEED_PASSPHRASE, securedValue(xml)));
            Assert.Contains("<Value>blue</Value>", File.ReadAllText(xml));
        }

        [Fact]
        public void BackupFile_WrongPasscodeMissingFileAndWrongContentAreRejected()
        {
            FA.Backup backup = new FA.Backup();
            string exported = export(backup);
            string conf, pref, lea;

            Assert.Throws<SrvcEncryptionException>(() =>
                backup.BackupFileExtract(exported, "pass2", Path.Combine(m_dir, "work2"), out conf, out pref, out lea));

            Assert.Throws<SrvcGeneralException>(() =>
                backup.BackupFileExtract(Path.Combine(m_dir, "none.damb"), "pass1", Path.Combine(m_dir, "work3"), out conf, out pref, out lea));

            // Decrypts with the passcode but holds no zip.
            string notZip = Path.Combine(m_dir, "text.damb");
            File.WriteAllBytes(notZip, AESCrawler.FileEncrypt("pass1" + Definition.PASSPHRASE_BACKUP, Encoding.UTF8.GetBytes("not a zip")));
            Assert.Throws<SrvcInvalidFileException>(() =>
                backup.BackupFileExtract(notZip, "pass1", Path.Combine(m_dir, "work4"), out conf, out pref, out lea));
        }

        [Fact]
        public void ImportedPreference_WrongPasscodeFailsOnSecuredValue()
        {
            FA.Backup backup = new FA.Backup();
            string exported = export(backup);
            string conf, pref, lea;
            backup.BackupFileExtract(exported, "pass1", Path.Combine(m_dir, "work2"), out conf, out pref, out lea);

            // The archive opened, but its secured values do not decrypt with another passcode.
            Assert.Throws<SrvcEncryptionException>(() =>
                backup.AnalyzeImportBackupData(conf, pref, null, "pass2", Path.Combine(m_dir, "work3")));
        }
    }
}
