/*
 * Declares the backup data operations the business layer calls: adding a backup or storing one
 * retrieved from a device, listing and reading backups, removing one by id, and checking a backup
 * name and the LEA backup files.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL
{
    /// <summary>
    /// Data layer of the device backups (tables DamBackupInfo, DamLEAInfo, DamLEA, DamLEARDLAppLink).
    /// </summary>
    public interface IBackup
    {
        long AddBackup(Model.Backup i_Backup);
        /// <summary>
        /// The name is passed by ref, so the implementation can hand a different name back to the
        /// caller through the same variable.
        /// </summary>
        long SetRetrievedBackup(Model.Backup i_Backup, AUTO_DELETE_STATUS i_EnableAutoDel, ref string io_DelName);
        List<BackupInfo> EnumBackupInfo(BackupFilter i_BackupFilter);
        BackupInfo GetBackupInfo(long i_BackupID);
        Model.Backup GetBackup(long i_BackupID);
        void RemoveBackup(long i_BackupID);
        bool CheckBackupName(string i_BackupName);
        bool CheckLEABackupFile();
    }
}
