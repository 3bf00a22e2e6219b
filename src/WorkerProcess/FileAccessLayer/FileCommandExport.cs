/*
 * Exports a stored backup, found by a positive target id, either as a backup file or as lists of
 * application ids taken from its preference and configuration data. The constructor checks and
 * stores the id and passcode. Execute runs only once, from the UnExecution status, chooses the
 * export by FileKind, and calls FinishCommand in its finally block. Each export helper reads the
 * backup record, works inside a new GUID-named temporary folder, records the outcome in FAState
 * instead of throwing, and deletes that folder on exit. Callers read the results afterwards
 * through FilePath, PrefAppIdList and ConfigAppIdList.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL;
using System.IO;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer.ApiCode;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer
{
    /// <summary>
    /// export file command
    /// </summary>
    internal class FileCommandExport : FileCommandBase
    {
        /// <summary>
        /// Id of the backup record to export; the constructor guarantees it is greater than zero.
        /// </summary>
        private long m_targetId;
        /// <summary>
        /// Passcode handed to ExportBackup; it is not validated, so null passes through.
        /// </summary>
        private String m_passcode;
        /// <summary>
        /// Collects the path returned by ExportBackup, one entry per successful Backup export on
        /// this instance.
        /// </summary>
        private List<String> m_filePath = new List<String>();
        /// <summary>
        /// Replaced rather than appended to by exportBackupDetail when preference data exists;
        /// otherwise it stays the initial empty list.
        /// </summary>
        private List<String> m_prefAppIdList = new List<String>();
        private List<String> m_configAppIdList = new List<String>();

        /// <summary>
        /// FileCommandExport
        /// </summary>
        /// <param name="i_kind"></param>
        /// <param name="i_targetID"></param>
        /// <param name="i_callback"></param>
        /// <param name="i_passcode"></param>
        /// <param name="i_reserve"></param>
        public FileCommandExport(FileDataKind i_kind, long i_targetID, String i_passcode, 
            AsyncCallback i_callback, object i_reserve)
            : base(i_kind, i_callback, i_reserve)
        {
            try
            {
                SrvcTrace.TraceStart(typeof(FileCommandExport), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // Zero and negative ids are rejected. For example, 0 throws
                // SrvcInvalidParametertException, which the SrvcException clause below rethrows
                // unchanged.
                if (i_targetID <= 0)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error,
                        "TargetID is Invalid.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcInvalidParametertException(ModuleErrId.FileTarget, ApiCode.FileCommandExport.Constract,
                        "TargetID is Invalid.", null);
                }

                m_targetId = i_targetID;
                m_passcode = i_passcode;
            }
            catch (SrvcException)
            {
                // Service exceptions, including the invalid-id one above, pass through as they
                // are; only other exceptions are wrapped in SrvcGeneralException.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.FileTarget, ApiCode.FileCommandExport.Constract, e.Message, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// execute specific command
        /// </summary>
        public override void Execute()
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                // Status is set to Executing before any work, so a second call to Execute takes
                // the else branch and only logs.
                if (Status == CommandStatus.UnExecution)
                {
                    Status = CommandStatus.Executing;

                    switch (this.FileKind)
                    {
                        case FileDataKind.Backup:
                            exportBackup();
                            break;
                        case FileDataKind.BackupDetail:
                            exportBackupDetail();
                            break;
                        // An unsupported kind does not throw; the caller sees InvalidParameter in
                        // FAState.
                        default:
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error,
                                "FileKind is Invalid.");
                            FAState = FileAccessState.InvalidParameter;
                            break;
                    }
                }
                else
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Exception, "Command is Terminated");
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.FileTarget, ApiCode.FileCommandExport.Execute, e.Message, e);
            }
            finally
            {
                // FinishCommand is called on every exit path, including the already-executed case
                // and the exception cases.
                FinishCommand();
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// FilePath
        /// </summary>
        public List<String> FilePath
        {
            // Read this after Execute; it stays empty unless a Backup export succeeded.
            get { return m_filePath; }
        }

        /// <summary>
        /// PrefAppIdList
        /// </summary>
        public List<String> PrefAppIdList
        {
            // Holds the list set by exportBackupDetail, so it is only meaningful after Execute has
            // run.
            get { return m_prefAppIdList; }
        }

        /// <summary>
        /// ConfigAppIdList
        /// </summary>
        public List<String> ConfigAppIdList
        {
            get { return m_configAppIdList; }
        }

        /// <summary>
        /// exportBackup
        /// </summary>
        private void exportBackup()
        {
            // Starts empty so the finally block can tell whether a temporary folder was ever
            // chosen.
            String workPath = String.Empty;

            try
            {
                // A null result, meaning no backup has this id, leads to NoTarget instead of an
                // exception.
                DataAccess.Model.Backup backupInfo = new DataAccess.BLL.Backup().GetBackup(m_targetId);

                if (backupInfo != null)
                {
                    // Stays empty when the record has no LEA data, and ExportBackup then receives
                    // the empty string.
                    String filePath = String.Empty;
                    //创建临时文件夹
                    workPath = Path.Combine(Common.Tool.GetTempFilePath(), Guid.NewGuid().ToString());

                    //创建LEA文件
                    if ((backupInfo.LEAData != null)
                        && (backupInfo.LEAData.Count != 0))
                    {
                        int index = 0;
                        // Sized from Count so the foreach fills every slot; for example, 3 LEAInfo
                        // entries fill indexes 0, 1 and 2.
                        DataBag[] leaDataArr = new DataBag[backupInfo.LEAData.Count];

                        foreach (LEAInfo leaData in backupInfo.LEAData)
                        {
                            DataBag leaBag = new DataBag();

                            leaBag.ExportedData = leaData.ExportData;
                            leaBag.ExportedDataSize = leaData.ExportDataSize;
                            leaBag.RDL = leaData.RDLData;
                            leaBag.RDLSize = leaData.RDLDataSize;
                            leaBag.SourceApplicationId = leaData.SourceApplicationId;

                            leaDataArr[index] = leaBag;
                            ++index;
                        }

                        // Converts the bags into an LEA file, using workPath as its working
                        // folder; the returned path goes to ExportBackup.
                        filePath = new LEA().ConvertDataBagArrToLEAFile<DataBag[]>(leaDataArr, workPath);
                    }

                    //创建备份文件
                    FileAccess.Backup backup = new FileAccess.Backup();
                    // ExportBackup receives the record, the passcode, the LEA file path (possibly
                    // empty) and the work folder; the path it returns is what callers read from
                    // FilePath.
                    m_filePath.Add(backup.ExportBackup(backupInfo, m_passcode, filePath, workPath));
                    
                    //设置状态
                    FAState = FileAccessState.Success;
                }
                else
                {
                    FAState = FileAccessState.NoTarget;
                }
            }
            catch (Exception e)
            {
                // Any failure, from GetBackup, the LEA conversion or ExportBackup, becomes General
                // and is logged, not rethrown, so Execute returns normally.
                FAState = FileAccessState.General;
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
            finally
            {
                //删除临时文件以及所在文件夹
                if (!String.IsNullOrEmpty(workPath)
                    && Directory.Exists(workPath))
                {
                    // A recursive delete removes everything written under the GUID folder during
                    // this export.
                    Directory.Delete(workPath, true);
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// exportBackupDetail
        /// </summary>
        private void exportBackupDetail()
        {
            String workPath = String.Empty;

            try
            {
                // Uses the same record lookup as exportBackup; this path adds nothing to FilePath.
                DataAccess.Model.Backup info = new DataAccess.BLL.Backup().GetBackup(m_targetId);

                if (info != null)
                {
                    //创建临时文件夹
                    workPath = Path.Combine(Common.Tool.GetTempFilePath(), Guid.NewGuid().ToString());

                    if (info.PreferenceData != null)
                    {
                        Preference preference = new Preference();
                        // Both id lists are derived from the zip data, using the same workPath.
                        m_prefAppIdList = preference.GetAppIdListFromZipArr(info.PreferenceData, workPath);
                    }

                    if (info.ConfigurationData != null)
                    {
                        Configuration config = new Configuration();
                        m_configAppIdList = config.GetAppIdListFromZipArr(info.ConfigurationData, workPath);
                    }

                    //设置状态
                    FAState = FileAccessState.Success;
                }
                else
                {
                    FAState = FileAccessState.NoTarget;
                }
            }
            catch (Exception e)
            {
                // As in exportBackup, errors are turned into General and are not rethrown.
                FAState = FileAccessState.General;
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
            finally
            {
                //删除临时文件以及所在文件夹
                if (Directory.Exists(workPath))
                {
                    // When GetBackup throws or returns null, workPath is still empty, and
                    // Directory.Exists returns false for an empty string, so nothing is deleted.
                    Directory.Delete(workPath, true);
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
    }
}
