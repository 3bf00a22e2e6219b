/*
 * Converts backup data to and from a password-protected archive file. ExportBackup writes the
 * preference and configuration data as XML files in a work folder, zips them with an optional LEA
 * file, and encrypts the zip. For import, BackupFileExtract first decrypts and unzips a backup
 * file and picks out its XML and DBG files, using getBackupFileType to tell them apart.
 * AnalyzeImportBackupData then turns those files back into a Backup model. Every method passes the
 * passcode joined with Definition.PASSPHRASE_BACKUP as the key, so export and import have to agree
 * on that suffix. Failures come out as SrvcGeneralException or SrvcInvalidFileException.
 */
using System.IO;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using System.Collections.Generic;
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
    /// <summary>
    /// This is class of FileAccess Component. Backup.
    /// </summary>
    public class Backup
    {
        /// <summary>
        /// Message passed to the exceptions thrown by both SaveArchivedBackupFileToTemp overloads;
        /// the original exception is attached as the inner exception.
        /// </summary>
        private const string ERR_GENERAL = "general error.";

        /// <summary>
        /// Constructor
        /// </summary>
        public Backup()
        {
            // Each instance calls SrvcTrace.TraceStart with this type and the information XML file
            // name before any method writes trace lines.
            SrvcTrace.TraceStart(typeof(Backup), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// The process analyzes backup-file.
        /// </summary>
        /// <param name="i_filePath">User Directory</param>
        /// <param name="i_check">Error Revalidation Indicators</param>
        /// <returns>Configuration</returns>
        public BackupInfo AnalyzeBackup(string i_filePath, bool i_check)
        {
            return new BackupInfo();
        }

        /// <summary>
        /// Export backup file process
        /// </summary>
        /// <param name="i_backup">Data backup</param>
        /// <param name="i_passcode">Passcode</param>
        /// <param name="i_LEAFilePath">LEA file path</param>
        /// <param name="i_workPath">export path</param>
        /// <returns>Export file path</returns>
        /// <exception>SrvcGeneralException</exception>
        public string ExportBackup(DataAccess.Model.Backup i_backup, string i_passcode, string i_LEAFilePath, string i_workPath)
        {
            // Export flow: check the work path, write XML files for the parts that are present,
            // zip them, then encrypt the zip into a new GUID-named folder and return that path.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            string o_filePath = string.Empty;
            // This check runs before the try block, so an empty work path throws without any
            // temporary folder being created or cleaned up.
            if (string.IsNullOrEmpty(i_workPath))
            {
                throw new SrvcGeneralException(ModuleErrId.FileAccess,
                                               ApiCode.Backup.ExportBackup,
                                               "Export Path is null");
            }
            if (!Directory.Exists(i_workPath))
            {
                Directory.CreateDirectory(i_workPath);
            }
            Utility utility = new Utility();

            string tmpPath = i_workPath;
            // The encrypted result goes in a GUID-named folder under the extract path, not in the
            // work path. This keeps it apart from the intermediate files that the finally block
            // cleans out of the work path.
            string tmpFolder = Path.Combine(utility.GetExtractPath(), Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME));
            string preferenceFilePath = string.Empty;
            string configurationFilePath = string.Empty;
            string LEAFilePath = string.Empty;

            try
            {
                // This throw is inside the try block, so a null backup still passes through the
                // catch handlers, which remove the temporary folder.
                if (i_backup == null)
                {
                    throw new SrvcGeneralException(ModuleErrId.FileAccess,
                                                   ApiCode.Backup.ExportBackup,
                                                   "BackupData is null");
                }
                // Becomes true once at least one of preference data, configuration data or an
                // existing LEA file is found. If none is found, nothing is zipped and the method
                // returns an empty string.
                bool isExport = false;

                if (i_backup.PreferenceData != null)
                {
                    Preference pf = new Preference();
                    // Preference data is protected with two keys: the fixed seed passphrase and
                    // the passcode joined with the backup suffix. AnalyzeImportBackupData passes
                    // the same two values in reverse order when reading the data back.
                    preferenceFilePath = pf.ConvertZipByteArrToXmlFile(i_backup.PreferenceData,
                                                                       tmpPath,
                                                                       Definition.SEED_PASSPHRASE,
                                                                       i_passcode + Definition.PASSPHRASE_BACKUP);
                    isExport = true;
                }
                if (i_backup.ConfigurationData != null)
                {
                    Configuration conf = new Configuration();
                    configurationFilePath = conf.ConvertZipByteArrToXmlFile(i_backup.ConfigurationData, tmpPath);
                    isExport = true;
                }
                // File.Exists returns false for a null or empty path, so leaving out the LEA file
                // only omits it from the archive and does not fail the export.
                if (File.Exists(i_LEAFilePath))
                {
                    LEAFilePath = i_LEAFilePath;
                    isExport = true;
                }
                if (isExport)
                {
                    if (!Directory.Exists(tmpFolder))
                    {
                        Directory.CreateDirectory(tmpFolder);
                    }

                    // The zip name is built from the backup prefix and the current timestamp, with
                    // the zip extension added to the timestamp before formatting.
                    string filepath = Path.Combine(tmpPath, string.Format(Constants.EXPORT_FILENAME_FORMAT,
                                                            Constants.BACKUP_EXPORT_FILE_PREFIX,
                                                            DateTime.Now.ToString(Constants.DATETIME_STRING_FORMAT) +
                                                            Constants.EXTENSION_ZIP));
                    using (ZipArchive zip = new ZipArchive(filepath))
                    {
                        // Only entries whose paths were set above are added. For example, with
                        // preference data alone, the zip holds one XML file.
                        if (!string.IsNullOrEmpty(preferenceFilePath))
                        {
                            zip.AddFile(preferenceFilePath);
                        }
                        if (!string.IsNullOrEmpty(configurationFilePath))
                        {
                            zip.AddFile(configurationFilePath);
                        }
                        if (!string.IsNullOrEmpty(LEAFilePath))
                        {
                            zip.AddFile(LEAFilePath);
                        }
                        // The zip must be saved before encryption, because FileExchangeEncript
                        // reads the finished zip file from disk.
                        zip.Save();
                        // Encrypts with the passcode plus the backup suffix. The output name uses
                        // the same prefix and timestamp format as the zip but ends in the backup
                        // extension. The path this call returns becomes the method's result.
                        o_filePath = utility.FileExchangeEncript(i_passcode + Definition.PASSPHRASE_BACKUP, filepath,
                            Path.Combine(tmpFolder, string.Format(Constants.EXPORT_FILENAME_FORMAT,
                                                                    Constants.BACKUP_EXPORT_FILE_PREFIX,
                                                                    DateTime.Now.ToString(Constants.DATETIME_STRING_FORMAT) +
                                                                    Definition.EXTENSION_BACKUP)), null);
                    }
                }
            }
            catch (SrvcException)
            {
                // Service exceptions, including the null-backup and empty-path cases, are rethrown
                // unchanged after the temporary output folder is removed.
                utility.RemoveExtractFolder(tmpFolder);
                throw;
            }
            catch (Exception e)
            {
                // Any other failure is logged, the output folder is removed, and the error is
                // rethrown as SrvcGeneralException with the original message only.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                utility.RemoveExtractFolder(tmpFolder);
                throw new SrvcGeneralException(ModuleErrId.FileAccess,
                                               ApiCode.Backup.ExportBackup,
                                               e.Message);
            }
            finally
            {
                utility.TmpRemove(tmpPath); //Delete temporarily creating data

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
            return o_filePath;
        }

        /// <summary>
        /// Backup data of Import-file, by performing validation.
        /// </summary>
        /// <param name="i_confPath">File path of Configuration</param>
        /// <param name="i_prefPath">File path of Preference</param>
        /// <param name="i_LEAInfoList">LEA information list</param>
        /// <param name="i_passCode">Passcode</param>
        /// <param name="i_workPath">Work Path</param>
        /// <returns>Backup-data of Import-file</returns>
        /// <exception>SrvcGeneralException</exception>
        public DataAccess.Model.Backup AnalyzeImportBackupData(string i_confPath, string i_prefPath, List<LEAInfo> i_LEAInfoList, string i_passCode, string i_workPath)
        {
            // Rebuilds a Backup model from the files that BackupFileExtract found. Any path that
            // does not point to an existing file is skipped without error.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());

            // A Backup is always returned, even if no input file exists. In that case it has no
            // configuration, preference or LEA data set.
            DataAccess.Model.Backup o_backup = null;
            if (string.IsNullOrEmpty(i_workPath))
            {
                throw new SrvcGeneralException(ModuleErrId.FileAccess,
                                               ApiCode.Backup.AnalyzeImportBackupData,
                                               "Export Path is null");
            }
            if (!Directory.Exists(i_workPath))
            {
                Directory.CreateDirectory(i_workPath);
            }

            Utility utility = new Utility();
            // The work path serves as scratch space for the zip conversions and is passed to
            // TmpRemove in the finally block, on both success and failure.
            string tmpPath = i_workPath;
            try
            {
                o_backup = new DataAccess.Model.Backup();

                //Configuration
                if (File.Exists(i_confPath))
                {
                    Configuration conf = new Configuration();
                    o_backup.ConfigurationData = conf.ConvertXmlFileToZipByteArr(i_confPath, tmpPath);
                }

                //Preference
                if (File.Exists(i_prefPath))
                {
                    Preference pf = new Preference();
                    // The combined passcode comes first and the seed passphrase second, the
                    // reverse of the order ExportBackup uses when writing preference XML.
                    o_backup.PreferenceData = pf.ConvertXmlFileToZipByteArr(i_prefPath,
                                                                            tmpPath,
                                                                            i_passCode + Definition.PASSPHRASE_BACKUP,
                                                                            Definition.SEED_PASSPHRASE);
                }
                // An empty LEA list is treated like null: LEAData is left unset instead of being
                // assigned an empty list.
                if (i_LEAInfoList != null && i_LEAInfoList.Count > 0)
                {
                    o_backup.LEAData = i_LEAInfoList;
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.FileAccess,
                                               ApiCode.Backup.AnalyzeImportBackupData,
                                               e.Message);
            }
            finally
            {
                utility.TmpRemove(tmpPath); //Delete temporarily creating data

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
            return o_backup;
        }

        /// <summary>
        /// unzip backupfile
        /// </summary>
        /// <param name="i_filePath">filePath</param>
        /// <param name="i_passCode">passCode</param>
        /// <param name="i_workPath">workPath</param>
        /// <param name="o_confFile">conffile path</param>
        /// <param name="o_prefFile">preffile path</param>
        /// <param name="o_LEAFile">LEA file path</param>
        public void BackupFileExtract(string i_filePath, string i_passCode, string i_workPath, out string o_confFile, out string o_prefFile, out string o_LEAFile)
        {
            // Import step one: decrypt the backup into a new GUID folder under the work path,
            // unzip it there, and return the paths of the configuration, preference and LEA files.
            // A path is empty for any file that was not found.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            if (string.IsNullOrEmpty(i_workPath))
            {
                throw new SrvcGeneralException(ModuleErrId.FileAccess,
                                               ApiCode.Backup.BackupFileExtract,
                                               "Export Path is null");
            }
            if (!Directory.Exists(i_workPath))
            {
                Directory.CreateDirectory(i_workPath);
            }
            // The out parameters are set before the try block, so callers never see them
            // unassigned if a later step throws. Empty means that file is not present.
            o_confFile = string.Empty;
            o_prefFile = string.Empty;
            o_LEAFile = string.Empty;

            Utility utility = new Utility();
            // Using a fresh GUID folder for each call keeps one extraction from mixing files with
            // an earlier one in the same work path. This method never deletes the folder, so the
            // returned paths stay readable.
            string folderPath = Path.Combine(i_workPath, Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME));
            string extractFile = string.Empty;
            try
            {
                DirectoryInfo dinfo = new DirectoryInfo(folderPath);
                dinfo.Create();
                // The decrypted zip keeps the backup file's base name with the zip extension. It
                // must use the same passcode and suffix as ExportBackup, or decryption fails.
                extractFile = utility.FileExchangeDecrypt(i_passCode + Definition.PASSPHRASE_BACKUP, i_filePath,
                    Path.Combine(folderPath, Path.GetFileNameWithoutExtension(i_filePath) + Constants.EXTENSION_ZIP), null);
                // A false result from FileExtract means the decrypted data was not a readable zip.
                // That usually happens after a wrong passcode, and it is reported as an invalid
                // file.
                if (!utility.FileExtract(extractFile, folderPath))
                {
                    //ZIP File Decompression Failed
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARN, "Import Zipfile is Invalid.");
                    throw new SrvcInvalidFileException(ModuleErrId.FileAccess,
                                                    ApiCode.Backup.AnalyzeImportBackupData,
                                                    "Import Zipfile is Invalid.");
                }
                // The search covers subfolders, so files are found at any depth inside the
                // archive. Directory.GetFiles returns an empty array when nothing matches, not
                // null.
                string[] preferenceFileList = Directory.GetFiles(folderPath, Constants.WILDSTR + Constants.EXTENSION_XML, SearchOption.AllDirectories);
                string[] LEAFileList = Directory.GetFiles(folderPath, Constants.WILDSTR + Constants.EXTENSION_DBG, SearchOption.AllDirectories);

                bool isFileInvalid = false;
                //Check Import file type
                if ((preferenceFileList == null || preferenceFileList.Length == 0) &&
                    (LEAFileList == null || LEAFileList.Length == 0))
                {
                    isFileInvalid = true;
                }
                else if (preferenceFileList.Length > 2 ||
                         LEAFileList.Length > 1)
                {
                    isFileInvalid = true;
                }

                if (isFileInvalid)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARN, string.Format("Import file is Invalid"));
                    throw new SrvcGeneralException(ModuleId.FileAccess,
                                                   ApiCode.Backup.BackupFileExtract,
                                                   string.Format("Import file is Invalid"));
                }

                bool isExistApli = false;
                // Only a single DBG file is accepted as the LEA file; more than one was already
                // rejected above.
                if (LEAFileList != null && LEAFileList.Length == 1)
                {
                    o_LEAFile = LEAFileList[0];
                    isExistApli = true;
                }
                // The upper bound of two matches the earlier check. Each XML file is classified by
                // its content, not its name.
                if (preferenceFileList != null &&
                    preferenceFileList.Length > 0 &&
                    preferenceFileList.Length <= 2)
                {
                    foreach (string file in preferenceFileList)
                    {
                        // When two XML files are the same type, the later one in the list replaces
                        // the earlier path. An XML file with neither tag is ignored here.
                        BackupType backupType = getBackupFileType(file);
                        if (backupType.Equals(BackupType.Preference))
                        {
                            o_prefFile = file; //Preferences
                            isExistApli = true;
                        }
                        else if (backupType.Equals(BackupType.Configuration))
                        {
                            o_confFile = file; //Configuration
                            isExistApli = true;
                        }
                    }
                }
                // This rejects archives that passed the count check but yielded nothing usable.
                // For example, a single XML file with no configuration or preference tag and no
                // DBG file fails here.
                if (!isExistApli)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.WARN, "Import Zipfile is Invalid(No File Preference,Configuration or LEA).");
                    throw new SrvcInvalidFileException(ModuleErrId.FileAccess,
                                                    ApiCode.Backup.BackupFileExtract,
                                                    "Import Zipfile is Invalid(No File Preference,Configuration or LEA).");
                }
            }
            catch (SrvcException)
            {
                // Service exceptions, including the invalid-file ones thrown above, pass through
                // unchanged. Other errors are logged and wrapped under this method's API code.
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleErrId.FileAccess,
                                               ApiCode.Backup.BackupFileExtract,
                                               e.Message);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Save archived backup file to temp
        /// </summary>
        /// <param name="i_data">file data</param>
        /// <returns>saved file path</returns>
        public string SaveArchivedBackupFileToTemp(byte[] i_data)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // SaveFileToTemp fills both ref strings; only filePath is returned to the caller.
                string originalPath = string.Empty;
                string filePath = string.Empty;
                // A GUID file name keeps two uploads saved at the same time from overwriting each
                // other in the temp location.
                string zipFileName = Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME) + Constants.EXTENSION_ZIP;
                Utility utility = new Utility();
                utility.SaveFileToTemp(i_data, zipFileName, ref originalPath, ref filePath);
                return filePath;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleId.FileAccess,
                                               ApiCode.Backup.SaveArchivedBackupFileToTemp_byte,
                                               ERR_GENERAL,
                                               e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Save archived backup file to temp
        /// </summary>
        /// <param name="i_data">file data stream</param>
        /// <returns>saved file path</returns>
        public string SaveArchivedBackupFileToTemp(Stream i_data)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            try
            {
                // The buffer is sized from Length, so the stream must support Length. The bytes
                // are then handed to the byte-array overload.
                byte[] data = new byte[i_data.Length];
                i_data.Read(data, 0, data.Length);
                return SaveArchivedBackupFileToTemp(data);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleId.FileAccess,
                                               ApiCode.Backup.SaveArchivedBackupFileToTemp_stream,
                                               ERR_GENERAL,
                                               e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// get backupFileType
        /// </summary>
        /// <param name="i_filePath">filePath</param>
        /// <returns>BackupType enum</returns>
        public BackupType getBackupFileType(string i_filePath)
        {
            // Decides the file type from its extension first. Only XML files are opened, and then
            // only as far as the first line that contains a known tag.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceInString());
            // Files that are neither DBG nor XML, and XML files with neither tag, are reported as
            // None.
            BackupType o_type = BackupType.None;
            string ext = Path.GetExtension(i_filePath);
            // The extension comparison ignores case, so both "a.DBG" and "a.dbg" count as LEA
            // without the file being read.
            if (string.Compare(ext, Constants.EXTENSION_DBG, true) == 0)
            {
                o_type = BackupType.LEA;
            }
            else if (string.Compare(ext, Constants.EXTENSION_XML, true) == 0)
            {
                using (StreamReader sr = new StreamReader(i_filePath, System.Text.Encoding.Default))
                {
                    while (!sr.EndOfStream)
                    {
                        string line = sr.ReadLine();
                        if (!string.IsNullOrEmpty(line))
                        {
                            // Both the line and the tag are lowercased, so the match ignores case.
                            // On a line that holds both tags, configuration wins because it is
                            // tested first.
                            if (line.ToLower().IndexOf(Constants.CONFIGURATION_TAGBEGIN.ToLower()) >= 0)
                            {
                                o_type = BackupType.Configuration;
                            }
                            else if (line.ToLower().IndexOf(Constants.PREFERNCE_TAGBEGIN.ToLower()) >= 0)
                            {
                                o_type = BackupType.Preference;
                            }
                            // Reading stops at the first line that decides the type. Lines before
                            // it, such as an XML declaration, are skipped because they contain
                            // neither tag.
                            if (!o_type.Equals(BackupType.None))
                            {
                                break;
                            }
                        }
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.INFO, SrvcTrace.TraceOutString());
            return o_type;
        }
    }
}
