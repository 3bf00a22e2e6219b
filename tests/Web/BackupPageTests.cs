/*
 * Tests the backup list and info page logic against backups that the tests store straight through
 * the data layer, as the worker would. Each backup name starts with a per-instance tag, and
 * `listed` passes that tag as the name filter, so queries pick out this test's rows among others
 * in the shared store. `add` writes through `BackupBll`, while reads, removal and the limit check
 * go through `BackupLogic`. The over-limit test fills the whole store up to
 * `MaxCount.Backup_MaxCount`, so its `finally` deletes every row carrying the tag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Selnevel.ManagementConsole.DbUtility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.Control;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Xunit;
using BackupBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Backup;

namespace Valrotro.Dam.Tests.Web
{
    /// <summary>
    /// The backup list and info pages (019-021), from right behind the plug-in's licence check: the calls they
    /// make to BackupLogic, on backups stored as the worker stores what it retrieves or imports.
    /// </summary>
    public class BackupPageTests
    {
        private readonly BackupLogic m_logic = new BackupLogic();
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test's backups carry a tag of
        /// their own, and the `LIKE` cleanup at the end removes only these.
        /// </summary>
        private readonly string m_tag = "backup-" + PageTestConsole.NewId() + "-";

        /// <summary>
        /// Stores one preference backup through the data layer rather than `BackupLogic`, and
        /// returns what `AddBackup` returns: the new backup's id, used by the tests to find it
        /// again, or the refusal compared against `OverLimit` once the store is full.
        /// </summary>
        private long add(string i_name, bool i_imported)
        {
            Backup backup = new Backup();
            backup.BackupName = m_tag + i_name;
            backup.DeviceName = "MFP-1";
            backup.Ipv4Address = 0x7F000002;
            backup.DeviceID = 1;
            // This flag decides the list a backup lands in: false puts it under `GetFromDevice`,
            // true under `ImportFile`, as the first test checks.
            backup.ImportFlg = i_imported;
            backup.Type = BackupType.Preference;
            backup.RegisteredDate = DateTime.Now;
            backup.PreferenceData = new byte[] { 1, 2, 3 };
            return new BackupBll().AddBackup(backup);
        }

        /// <summary>021's list under its filter (a name and where the backups came from).</summary>
        private List<BackupInfo> listed(BackupListType i_type, long i_backupId)
        {
            // `GetDataType` combines all three backup types so that no backup is left out by its
            // type, and a `BackupID` of 0 leaves the id out of the filter.
            return m_logic.GetAllBackupInfo(new BackupFilter { BackupName = m_tag, BackupListType = i_type, BackupID = i_backupId, GetDataType = BackupType.Configuration | BackupType.Preference | BackupType.LEA });
        }

        [Fact]
        public void BackupList_ShowsTheBackupsOfWhereTheyCameFrom()
        {
            long retrieved = add("retrieved", false), imported = add("imported", true);

            Assert.Equal(new[] { retrieved }, listed(BackupListType.GetFromDevice, 0).Select(b => b.BackupID));
            Assert.Equal(new[] { imported }, listed(BackupListType.ImportFile, 0).Select(b => b.BackupID));
            // The grid is sorted by name in ascending order, so the row ending "imported" comes
            // before the one ending "retrieved".
            DataView view = new BackupGridView().CreateGridView(Constants_BackupListCtrl.COLUMN_BACKUPLIST_BACKUPNAME, "ASC", listed(BackupListType.All, 0));
            Assert.Equal(new[] { m_tag + "imported", m_tag + "retrieved" }, view.Cast<DataRowView>().Select(r => (string)r[Constants_BackupListCtrl.COLUMN_BACKUPLIST_BACKUPNAME]));
            // The first row is the imported backup, so its source column holds the text of
            // `IMPORT_FILE`.
            Assert.Equal(Constants_BackupListCtrl.FILTERTYPE_INDEX.IMPORT_FILE.ToString(), view[0][Constants_BackupListCtrl.COLUMN_BACKUPLIST_GETBACKUPFROM]);
        }

        [Fact]
        public void BackupInfo_IsReadAndTheBackupRemoved()
        {
            long id = add("info", false);

            // 020: the info page; 021: the selected row, found again by its id, then removed.
            Assert.Equal(m_tag + "info", m_logic.GetBackupInfo(id).BackupName);
            Assert.Equal(new byte[] { 1, 2, 3 }, m_logic.GetBackup(id).PreferenceData);
            // With an id in the filter, the `All` list narrows to that one backup.
            Assert.Single(listed(BackupListType.All, id));
            m_logic.RemoveBackup(id);
            Assert.Empty(listed(BackupListType.All, id));
        }

        [Fact]
        public void AutoDeleteFlag_IsKept()
        {
            // The auto-delete flag is a shared setting with no tag, so the value read here is
            // restored in `finally` even when an assert fails.
            bool before = m_logic.GetAutoDeleteFlag();
            try
            {
                m_logic.SetAutoDeleteFlag(!before);
                Assert.Equal(!before, m_logic.GetAutoDeleteFlag());
                m_logic.SetAutoDeleteFlag(before);
                Assert.Equal(before, m_logic.GetAutoDeleteFlag());
            }
            finally
            {
                m_logic.SetAutoDeleteFlag(before);
            }
        }

        [Fact]
        public void OverLimit_IsReachedAtTheLimitWithOneToDelete()
        {
            try
            {
                // Counts every stored backup, not only this test's, because the limit applies to
                // the whole store.
                int stored = new BackupBll().EnumBackupInfo(new BackupFilter()).Count;
                // Fills the store to one below the limit; for example, a limit of 100 with 40
                // already stored adds 59 backups, leaving 99.
                for (int i = stored; i < MaxCount.Backup_MaxCount - 1; i++) add("fill" + i, false);
                int over = -1;
                // Below the limit the check returns false and sets the count to delete to 0,
                // replacing the -1.
                Assert.False(m_logic.CheckOverLimit(ref over));
                Assert.Equal(0, over);

                add("limit", false);
                // Reaching the limit exactly already counts as over, with one backup to delete.
                Assert.True(m_logic.CheckOverLimit(ref over));
                Assert.Equal(1, over);
                // The data layer stores no more: the one over is refused.
                Assert.Equal(SettingDataRegisterResult.OverLimit, add("over", true));
                // The refused backup was not stored, so the count stays at the limit and the
                // answer is unchanged.
                Assert.True(m_logic.CheckOverLimit(ref over));
                Assert.Equal(1, over);
            }
            finally
            {
                // Deletes the fills and every other backup carrying this test's tag, so later
                // tests see the store as it was before.
                SqlHelper.ExecuteNonQuery(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, "DELETE FROM DamBackupInfo WHERE BackupName LIKE @name",
                    new SqlParameter("@name", m_tag + "%"));
            }
        }
    }
}
