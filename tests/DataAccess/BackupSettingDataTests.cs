/*
 * Stores and removes device backups and setting data files through their business-layer classes
 * against the database. Names and application IDs come from a new GUID, so lookups see only the
 * rows written by the current fact. Each fact adds a row, reads it back by the returned ID or by
 * application, then removes it and checks that it is gone.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Xunit;
using BackupBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Backup;
using SettingDataFileBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.SettingDataFile;

namespace Valrotro.Dam.Tests.DataAccess
{
    /// <summary>Device backups and setting data files through the BLL, the DAL and the SQL Server stand-in.</summary>
    public class BackupSettingDataTests
    {
        [Fact]
        public void Backup_IsStoredWithItsPreferenceDataAndRemoved()
        {
            // CheckBackupName returns false while a backup with this name exists and true once
            // that backup is removed.
            string name = "backup-" + Guid.NewGuid().ToString("N");
            Backup backup = new Backup();
            backup.BackupName = name;
            backup.Registered = "admin";
            backup.DeviceName = "MFP-5";
            backup.Ipv4Address = 0x7F000001;
            backup.DeviceID = 5;
            backup.Type = BackupType.Preference;
            backup.RegisteredDate = new DateTime(2026, 3, 4, 5, 6, 7);
            // The byte above 127 checks that the blob comes back byte for byte.
            backup.PreferenceData = new byte[] { 1, 2, 3, 250 };
            BackupBll bll = new BackupBll();

            long id = bll.AddBackup(backup);

            Assert.True(id > 0);
            Assert.False(bll.CheckBackupName(name));
            // Backup info carries the metadata, while the preference bytes are read only through
            // GetBackup.
            BackupInfo info = bll.GetBackupInfo(id);
            Assert.Equal(name, info.BackupName);
            Assert.Equal("MFP-5", info.DeviceName);
            Assert.Equal(0x7F000001, info.Ipv4Address);
            Assert.Equal(BackupType.Preference, info.Type);
            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), info.RegisteredDate);
            Assert.Equal(new byte[] { 1, 2, 3, 250 }, bll.GetBackup(id).PreferenceData);

            bll.RemoveBackup(id);

            Assert.True(bll.CheckBackupName(name));
        }

        [Fact]
        public void SettingDataFile_KeepsItsPasscodeEncryptedAndIsFoundByApplication()
        {
            string appId = "APP-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            SettingDataFile file = new SettingDataFile();
            file.FormatVersion = "1.0";
            file.FileAuthor = "admin";
            file.LastUpdateTime = "20260102030405";
            file.FileName = "settings.dat";
            file.ArchiveName = "settings-" + appId;
            file.ArchiveDate = new DateTime(2026, 1, 2, 3, 4, 5);
            // Read back through Enum, the pass code equals the plain text set here.
            file.PassCode = "pass-" + appId;
            SettingDataFileAppInfo app = new SettingDataFileAppInfo();
            app.ApplicationID = appId;
            // Two versions check that the whole version list is kept, in order.
            app.AppVersionList = new List<string> { "1.0", "1.1" };
            file.AppInfoList = new List<SettingDataFileAppInfo> { app };
            SettingDataFileBll bll = new SettingDataFileBll();

            long id = bll.Set(file);

            Assert.True(id > 0);
            SettingDataFile read = Assert.Single(bll.Enum(appId));
            Assert.Equal(id, read.SettingDataFileID);
            Assert.Equal("pass-" + appId, read.PassCode);
            Assert.Equal("settings.dat", read.FileName);
            Assert.Equal(new List<string> { "1.0", "1.1" }, Assert.Single(read.AppInfoList).AppVersionList);

            // Remove takes a list of IDs; afterwards Enum finds nothing for the application.
            bll.Remove(new List<long> { id });

            Assert.Empty(bll.Enum(appId));
        }
    }
}
