using System;
using System.Collections.Generic;
using System.IO;
using System.Web.UI;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication;

using BackupBLL = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Backup;
using LeaExistConfirm = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.LeaExistConfirm;
using EnumBackupLogic = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.ApiCode.BackupLogic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic
{
    /// <summary>
    /// Wraps the backup data layer for the backup pages, and asks the worker for what needs the
    /// backup files themselves (import, detail of the data in a file). Each call traces entry and
    /// exit; failures other than SrvcException are logged and rethrown as SrvcGeneralException
    /// tagged with this module and method.
    /// </summary>
    public class BackupLogic
    {
        //=================================================================
        // Constructor
        //=================================================================
        public BackupLogic()
        {
            SrvcTrace.TraceStart(typeof(BackupLogic), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>Runs i_body between the entry and exit trace, wrapping foreign exceptions.</summary>
        private static T Call<T>(uint i_apiCode, Func<T> i_body)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceInString());
            try
            {
                return i_body();
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.DamUiLibrary, i_apiCode, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>Whether licence-linked (LEA) applications are registered, so their data can be in backups.</summary>
        public static bool LEAExistStatus()
        {
            return Call(EnumBackupLogic.LEAExistStatus, () => LeaExistConfirm.ExistStatus());
        }

        /// <summary>The backups that match the filter.</summary>
        public List<BackupInfo> GetAllBackupInfo(BackupFilter i_filter)
        {
            return Call(EnumBackupLogic.GetAllBackupInfo, () => new BackupBLL().EnumBackupInfo(i_filter));
        }

        /// <summary>The backup's information (without its data).</summary>
        public BackupInfo GetBackupInfo(long i_backupId)
        {
            return Call(EnumBackupLogic.GetBackupInfo, () => new BackupBLL().GetBackupInfo(i_backupId));
        }

        /// <summary>The backup with its data.</summary>
        public Backup GetBackup(long i_backupId)
        {
            return Call(EnumBackupLogic.GetBackup, () => new BackupBLL().GetBackup(i_backupId));
        }

        public void RemoveBackup(long i_backupId)
        {
            Call(EnumBackupLogic.RemoveBackup, () =>
            {
                new BackupBLL().RemoveBackup(i_backupId);
                return true;
            });
        }

        /// <summary>Whether old backups are deleted by themselves when the backups exceed their limit.</summary>
        public bool GetAutoDeleteFlag()
        {
            return Call(EnumBackupLogic.GetAutoDeleteFlag,
                () => new BackupBLL().GetAutoDeleteStatus() == AUTO_DELETE_STATUS.AutoDeleteOn);
        }

        public void SetAutoDeleteFlag(bool i_autoDelete)
        {
            Call(EnumBackupLogic.SetAutoDeleteFlag, () =>
            {
                new BackupBLL().SetAutoDeleteStatus(i_autoDelete ? AUTO_DELETE_STATUS.AutoDeleteOn : AUTO_DELETE_STATUS.AutoDeleteOff);
                return true;
            });
        }

        /// <summary>
        /// Whether the stored backups have reached their limit (MaxCount.Backup_MaxCount, the
        /// number the data layer stores at most); o_deleteNum is how many must go before one more
        /// can be stored.
        /// </summary>
        public bool CheckOverLimit(ref int o_deleteNum)
        {
            int over = 0;
            bool result = Call(EnumBackupLogic.CheckBackupFile, () =>
            {
                int count = new BackupBLL().EnumBackupInfo(new BackupFilter()).Count;
                over = Math.Max(0, count - MaxCount.Backup_MaxCount + 1);
                return count >= MaxCount.Backup_MaxCount;
            });
            o_deleteNum = over;
            return result;
        }

        /// <summary>
        /// Registers an uploaded backup file under the name, through the worker, which reads the
        /// file with the pass code. The upload is kept in a temporary file while the worker reads it.
        /// </summary>
        public FileAccessResult SaveImportBackup(Stream i_file, string i_backupName, string i_passCode, Page i_page)
        {
            return Call(EnumBackupLogic.SaveImportBackup, () =>
            {
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Definition.EXTENSION_BACKUP);
                try
                {
                    using (FileStream file = new FileStream(path, FileMode.CreateNew, System.IO.FileAccess.Write))
                    {
                        i_file.CopyTo(file);
                    }
                    return new CommunicationNonTaskProcedure().ImportBackupData(path, i_backupName, true, i_passCode);
                }
                finally
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
            });
        }

        /// <summary>
        /// The backup as a file protected with the pass code, written by the worker; null when
        /// the worker could not write it (the result's state says why through o_state).
        /// </summary>
        public byte[] ExportBackupFile(long i_backupId, string i_passCode, out FileAccessState o_state)
        {
            FileAccessState state = FileAccessState.None;
            byte[] data = Call(EnumBackupLogic.ExportBackupFile, () =>
            {
                FileAccessResult result = new CommunicationNonTaskProcedure().ExportBackupData(i_backupId, i_passCode);
                state = result.State;
                if (result.State != FileAccessState.Success || string.IsNullOrEmpty(result.BackupPath) || !File.Exists(result.BackupPath))
                {
                    return null;
                }
                try
                {
                    return File.ReadAllBytes(result.BackupPath);
                }
                finally
                {
                    File.Delete(result.BackupPath);
                }
            });
            o_state = state;
            return data;
        }

        /// <summary>The applications whose data the backup holds, read by the worker from the backup.</summary>
        public FileAccessResult GetBackupDetail(Backup i_backup)
        {
            return Call(EnumBackupLogic.GetBackupDetail, () => new CommunicationNonTaskProcedure().GetBackupDetail(i_backup.BackupID));
        }

        /// <summary>The ids of the licence-linked (LEA) applications whose data the backup holds.</summary>
        public List<string> GetLEABackupAppList(Backup i_backup)
        {
            return Call(EnumBackupLogic.GetLEABackupAppList, () =>
            {
                List<string> ids = new List<string>();
                foreach (LEAInfo lea in i_backup == null || i_backup.LEAData == null ? new List<LEAInfo>() : i_backup.LEAData)
                {
                    if (!string.IsNullOrEmpty(lea.SourceApplicationId) && !ids.Contains(lea.SourceApplicationId))
                    {
                        ids.Add(lea.SourceApplicationId);
                    }
                }
                return ids;
            });
        }
    }
}
