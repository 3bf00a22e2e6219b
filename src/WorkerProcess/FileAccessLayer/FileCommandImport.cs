/*
 * Imports a backup file into the database as a new backup record. The constructor requires a
 * non-empty file path and stores it along with the passcode and name. Execute runs only once, from
 * UnExecution, handles only FileKind Backup, and calls FinishCommand in its finally block.
 * importBackup extracts preference, configuration and LEA data into a GUID-named temporary folder,
 * rebuilds LEAInfo entries, builds a backup record, marks it as imported and sets its Type flags,
 * then saves it. The save result or the exception type decides FAState, and after a successful
 * save the new record id is exposed through TargetID.
 */
using System;
using System.IO;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Stub.LEA_WRL;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer.ApiCode;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccessLayer
{
    /// <summary>
    /// import file command
    /// </summary>
    internal class FileCommandImport : FileCommandBase
    {
        /// <summary>
        /// Path of the file to import; the constructor guarantees it is neither null nor empty.
        /// </summary>
        private String m_filePath = String.Empty;
        /// <summary>
        /// Passcode used both to extract the file and to analyze the extracted data.
        /// </summary>
        private String m_passcode;
        /// <summary>
        /// Stored on the imported record as BackupName; it is not checked, so null or empty passes
        /// through.
        /// </summary>
        private String m_name = String.Empty;
        /// <summary>
        /// Stays 0 until an import is saved; it then holds the id returned by AddBackup.
        /// </summary>
        private long m_targetId;

        /// <summary>
        /// FileCommandImport
        /// </summary>
        /// <param name="i_kind"></param>
        /// <param name="i_filePath"></param>
        /// <param name="i_name"></param>
        /// <param name="i_check"></param>
        /// <param name="i_passcode"></param>
        /// <param name="i_callback"></param>
        /// <param name="i_reserve"></param>
        public FileCommandImport(FileDataKind i_kind, String i_filePath, String i_name, Boolean i_check, String i_passcode,
            AsyncCallback i_callback, object i_reserve)
            : base(i_kind, i_callback, i_reserve)
        {
            try
            {
                SrvcTrace.TraceStart(typeof(FileCommandExport), InfoXMLFilePath.GetInfoXmlFilePath(InfoXMLFilePath.InfoXmlFileType.Wp));
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                // Only null or empty is rejected here; whether the file exists is not checked in
                // the constructor.
                if (String.IsNullOrEmpty(i_filePath))
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error,
                        "FilePath is Null or Empty.[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    throw new SrvcInvalidParametertException(ModuleErrId.FileTarget, ApiCode.FileCommandImport.Constract,
                        "FilePath is Null or Empty.", null);
                }

                m_filePath = i_filePath;
                m_passcode = i_passcode;
                m_name = i_name;
            }
            catch (SrvcException)
            {
                // Service exceptions, including the empty-path one above, pass through unchanged;
                // other exceptions are wrapped.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                throw new SrvcGeneralException(ModuleErrId.FileTarget, ApiCode.FileCommandImport.Constract, e.Message, e);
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
                // Status is set to Executing before any work, so a repeated Execute only logs
                // "Command is Terminated".
                if (Status == CommandStatus.UnExecution)
                {
                    Status = CommandStatus.Executing;

                    switch (FileKind)
                    {
                        case FileDataKind.Backup:
                            importBackup();
                            break;
                        // BackupDetail and every other kind cannot be imported and end with
                        // InvalidParameter.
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
                throw new SrvcGeneralException(ModuleErrId.FileTarget, ApiCode.FileCommandImport.Execute, e.Message, e);
            }
            finally
            {
                // FinishCommand is called on every exit path, including when the command had
                // already run.
                FinishCommand();
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }

        /// <summary>
        /// TargetID
        /// </summary>
        public long TargetID
        {
            // Read this after Execute; it remains 0 unless AddBackup returned a positive id.
            get { return m_targetId; }
        }

        /// <summary>
        /// importBackup
        /// </summary>
        private void importBackup()
        {
            // Starts empty so the finally block skips deletion if creating the path itself failed.
            String workPath = String.Empty;

            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

                //创建临时文件夹
                workPath = Path.Combine(Common.Tool.GetTempFilePath(), Guid.NewGuid().ToString());

                //发布代理zip文件和LEAFile
                FileAccess.Backup backup = new FileAccess.Backup();
                String preferenceData = String.Empty;
                String configurationData = String.Empty;
                String leaData = String.Empty;
                // Extraction writes into workPath and returns three strings through out
                // parameters; the LEA one is passed to the LEA converter next.
                backup.BackupFileExtract(m_filePath, m_passcode, workPath, out preferenceData, out configurationData, out leaData);

                //转换LEA文件为数据集合
                LEA lea = new LEA();
                // A null or empty array simply yields no LEAInfo entries.
                DataBag[] leaDataArr = lea.ConvertLEAFileToDataBagArr<DataBag[]>(leaData);

                //获取所有LEAInfo信息
                System.Collections.Generic.List<LEAInfo> leaInfos = new System.Collections.Generic.List<LEAInfo>();
                if ((leaDataArr != null) && (leaDataArr.Length != 0))
                {
                    // Copies each DataBag field back into an LEAInfo, mirroring the mapping used
                    // on export, and adds application info parsed from the RDL data.
                    for (Int32 index = 0; index != leaDataArr.Length; ++index)
                    {
                        LEAInfo info = new LEAInfo();

                        info.ExportData = leaDataArr[index].ExportedData;
                        info.ExportDataSize = leaDataArr[index].ExportedDataSize;
                        info.RDLData = leaDataArr[index].RDL;
                        info.RDLDataSize = leaDataArr[index].RDLSize;
                        info.SourceApplicationId = leaDataArr[index].SourceApplicationId;
                        info.AppInfoList = lea.GetLEARDLAppInfo(info.RDLData, workPath);

                        leaInfos.Add(info);
                    }
                }

                // Builds the record from the extracted strings and the rebuilt LEA list. The casts
                // that follow require the result to be a BackupInfo; any other type would throw
                // and end as General.
                DataAccess.Model.Backup backupInfo = backup.AnalyzeImportBackupData(preferenceData,
                    configurationData, leaInfos, m_passcode, workPath);

                //设置变更
                ((BackupInfo)backupInfo).BackupName = m_name;
                ((BackupInfo)backupInfo).RegisteredDate = DateTime.Now;
                ((BackupInfo)backupInfo).ImportFlg = true;
                // Type flags are combined with OR; for example, preference and LEA data without
                // configuration gives Preference | LEA.
                if (backupInfo.PreferenceData != null)
                {
                    ((BackupInfo)backupInfo).Type |= BackupType.Preference;
                }
                if (backupInfo.ConfigurationData != null)
                {
                    ((BackupInfo)backupInfo).Type |= BackupType.Configuration;
                }
                // The LEA flag requires a list that is both non-null and non-empty.
                if ((backupInfo.LEAData != null)
                    && (backupInfo.LEAData.Count != 0))
                {
                    ((BackupInfo)backupInfo).Type |= BackupType.LEA;
                }

                //保存到数据库
                long bk = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Backup().AddBackup(backupInfo);

                //设置状态
                if (bk > 0)
                {
                    // A positive result is the new record id, and it is kept for TargetID.
                    FAState = FileAccessState.Success;
                    m_targetId = bk;
                }
                else if (bk == SettingDataRegisterResult.ExistSameName)
                {
                    // AddBackup reports a duplicate name through this code instead of returning an
                    // id.
                    FAState = FileAccessState.SameData;
                }
                else if (bk == SettingDataRegisterResult.OverLimit)
                {
                    // A limit on stored records is reported through this code and mapped to
                    // OverFull.
                    FAState = FileAccessState.OverFull;
                }
                else
                {
                    // Any other non-positive result, for example 0, counts as General.
                    FAState = FileAccessState.General;
                }
            }
            catch (SrvcEncryptionException e)
            {
                // The specific catches come before catch (Exception), so an encryption failure
                // maps to InvalidPasscode instead of General.
                FAState = FileAccessState.InvalidPasscode;
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Worning, SrvcTrace.ErrorString(e) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
            catch (SrvcInvalidFileException e)
            {
                // A file that cannot be read as a backup is reported as InvalidFile.
                FAState = FileAccessState.InvalidFile;
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Worning, SrvcTrace.ErrorString(e) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
            catch (SrvcSerializeException e)
            {
                // A serialization failure while reading the contents is reported as InvalidData.
                FAState = FileAccessState.InvalidData;
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Worning, SrvcTrace.ErrorString(e) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
            catch (Exception e)
            {
                // Failures are logged at warning level and not rethrown, so Execute returns
                // normally and callers must check FAState.
                FAState = FileAccessState.General;
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Worning, SrvcTrace.ErrorString (e) + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
            finally
            {
                //删除临时文件以及所在文件夹
                if (!String.IsNullOrEmpty(workPath)
                    && Directory.Exists(workPath))
                {
                    // A recursive delete removes the extracted zip and LEA files and the folder
                    // itself, whatever the outcome.
                    Directory.Delete(workPath, true);
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString() + "[{0}]", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
            }
        }
    }
}
