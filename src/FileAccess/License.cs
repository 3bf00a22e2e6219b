/*
 * Imports license files into the archive store and exports them again. It covers application
 * licenses, native option licenses and license packages. The byte-array Import saves the upload to
 * a temporary folder, expands a ZIP into a file list and parses each file into models held in
 * Hashtables under a shared key. It then matches those keys against database records to take over
 * their Key values and old archive names, archives each new file, removes the replaced archive
 * entries and settles on one ImportResult. The string Import does the same for one license given
 * as text, holding the archive save and old-entry removal under the static lockObj. The export
 * methods read archived documents back as bytes, ASCII text or a ZIP built in a temporary working
 * folder, and the Analyze methods re-read archived licenses to refresh their encryption type or
 * contract end date.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.IO;
using Selnevel.ManagementConsole.Archive;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.FileUtils;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
    using Archive = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.Archive;

    /// <summary>
    /// License操作I/Fクラス
    /// </summary>
    public class License
    {
        #region フィールド
        /// <summary>
        /// Prefix of the application-license unique key built by createAppLicUniqeKey and stripped
        /// again by divideAppLicUniqeKey. The serial and encryption markers below begin with a
        /// space, so IndexOf can find them as separators inside the key string.
        /// </summary>
        private static readonly string STR_LICENSEFILEID_KEY = "lid=";
        /// <summary>
        /// Marker that opens the serial-number section of the unique key. divideAppLicUniqeKey
        /// looks for it first, so everything after it is read as the serial list.
        /// </summary>
        private static readonly string STR_SERIALNO_KEY = " ser=";
        /// <summary>
        /// Marker that opens the encryption-type section of the unique key, followed by the integer
        /// value of LicenseEncryptType.
        /// </summary>
        private static readonly string STR_ENCRYPTTYPE_KEY = " enc=";
        /// <summary>
        /// Used with STR_HYPHEN and STR_COLON by convToKey to turn a CounterName value into the key
        /// format of the hashtable returned by LicenseReader.setHashTable.
        /// </summary>
        private static readonly string STR_UNDER = "_";
        private static readonly string STR_HYPHEN = "-";
        private static readonly string STR_COLON = ":";
        /// <summary>
        /// Message for the SrvcInvalidParametertException thrown on any null or empty required
        /// argument.
        /// </summary>
        private static readonly string ERR_MSG_PRAMNULL  = "parameter is null!";
        private static readonly string ERR_MSG_USER   = "userID <= 0";
        private static readonly string ERR_GENERAL = "general error.";
        private static readonly string ERR_FILENOTFOUND = "file not found.";
        /// <summary>
        /// The value that a trimmed ExpiresAfter is compared against in the string Import. A match
        /// marks the license as having no extension period and yields AlreadyExisted.
        /// </summary>
        private static readonly string STR_ZERO = "0";
        /// <summary>
        /// Static, so it is one lock shared by every License instance. Only the string Import takes
        /// it, around the archive save and the removal of the previous archive entry.
        /// </summary>
        private static object lockObj = new object();
        #endregion

        #region コンストラクタ
        public License()
        {
            // Writes the start trace for the type, using the information XML file named by
            // InfoXMLFilePath.
            SrvcTrace.TraceStart(typeof(License), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        #endregion

        #region インポート関連

        /// <summary>
        /// ライセンスインポート処理を行う。
        /// </summary>
        /// <param name="i_data">ファイルバイナリ</param>
        /// <param name="i_filePath">ファイルパス(ファイル名)</param>
        /// <param name="i_userID">ユーザID</param>
        /// <param name="o_licenseList">インポートライセンスリスト</param>
        /// <param name="o_nativeOptionLicenseList">インポートライセンスリスト</param>
        /// <param name="o_licensePackageList">インポートライセンスパッケージリスト</param>
        /// <returns>処理結果</returns>
        public ImportResult Import(byte[] i_data, string i_filePath, long i_userID,
                                    out List<ApplicationLicense> o_licenseList, out List<NativeOptionLicense> o_nativeOptionLicenseList, 
                                    out List<LicensePackage> o_licensePackageList)
        {
            // Apart from its argument checks, this method reports outcomes through the
            // ImportResult. An SrvcException raised inside the try becomes Other, and any other
            // exception is traced and rethrown wrapped in SrvcGeneralException with the
            // Import_Read code. The temporary extract folder is removed in finally whichever path
            // is taken.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            
            // Starts as Success but is reassigned by every later stage, so the value returned is
            // whichever stage set it last.
            ImportResult result = ImportResult.Success;
            // The three out lists are assigned before the argument checks because C# requires
            // every out parameter to be set. A model is added to its list only after its file has
            // been stored in the archive.
            o_licenseList = new List<ApplicationLicense>();
            o_nativeOptionLicenseList = new List<NativeOptionLicense>();
            o_licensePackageList = new List<LicensePackage>();

            // Checks run in order: null data, then empty file path, then a non-positive user ID.
            // The first one that fails throws, and nothing is written to disk.
            if (i_data == null)
            {
                throw new SrvcInvalidParametertException(ERR_MSG_PRAMNULL);
            }
            else if (string.IsNullOrEmpty(i_filePath))
            {
                throw new SrvcInvalidParametertException(ERR_MSG_PRAMNULL);
            }
            else if (i_userID <= 0)
            {
                throw new SrvcInvalidParametertException(ERR_MSG_USER);
            }
           
            // SaveFileToTemp fills both paths through ref. They are declared outside the try so
            // that finally can hand extractPath to RemoveExtractFolder even when a later step
            // throws.
            String extractPath = string.Empty;
            String tempFullPath = string.Empty;

            Utility Util = new Utility();            
            try
            {
                ///Save file to temporary directory.
                Util.SaveFileToTemp(i_data, i_filePath, ref extractPath, ref tempFullPath);

                ///Import finename or setting files is read.
                List<String> fileList = null;
                bool isZipFile = false;
                // For a non-ZIP upload fileList holds only the saved temp path. For a ZIP it holds
                // every extracted file except nested ZIPs. A failed extraction returns
                // InvalidKind, which skips all the work below.
                result = getReadFileList(tempFullPath, extractPath, out fileList, out isZipFile);
                
                if (result == ImportResult.Success)
                {
                    ///Setting file is read.
                    Hashtable appLicenseTable = null;
                    Hashtable nativeLicenseTable = null;
                    Hashtable licensePackageTable = null;
                    Hashtable licFileTable = null;
                    // The four tables share one key space. licFileTable maps each key to the temp
                    // file path, and the other three map the same key to the parsed model: the
                    // unique key for application licenses, the LicenseID for native option
                    // licenses and the PackageID for packages.
                    result = createModelTable(fileList, 
                                                out appLicenseTable, out nativeLicenseTable, 
                                                out licensePackageTable, out licFileTable);
                    // For a ZIP the result from createModelTable, which reflects only the last
                    // file parsed, is replaced. Any parsed entry at all gives Success and none
                    // gives AddDataEmpty, so one unreadable member does not stop the rest. For a
                    // single file the parse result stands as it is.
                    if (isZipFile)
                    {
                        if (licFileTable.Count == 0)
                        {
                            ///no import target
                            result = ImportResult.AddDataEmpty;
                        }
                        else 
                        {
                            result = ImportResult.Success;
                        }
                    }
                    ///Change from archive data to information.
                    if (result == ImportResult.Success)
                    {
                        // Collects, under the same keys as the model tables, the archive names of
                        // matching database records. These are removed only after the new files
                        // are archived. An entry whose new save fails is taken out first, so the
                        // previously archived copy is kept.
                        Hashtable DeleteArchiveTable = new Hashtable();

                        ///Set the registered ApplicationID.
                        if (appLicenseTable.Count > 0)
                        {
                            ///Setting the key of registered license info.
                            setUpdateAppLicense(ref appLicenseTable, ref DeleteArchiveTable);

                            foreach (ApplicationLicense customerLicenseInfo in appLicenseTable.Values)
                            {
                                if (customerLicenseInfo != null)
                                {
                                    // The key is rebuilt from the model rather than read from the
                                    // Hashtable. It is built the same way as in createModelTable,
                                    // so it finds the temp file path stored there.
                                    string uniqeKey = createAppLicUniqeKey(customerLicenseInfo);
                                    bool isArchiveError = false;
                                    string tempfileName = licFileTable[uniqeKey].ToString();
                                    // If the archive save fails, the license is left out of
                                    // o_licenseList and its old archive name is dropped from the
                                    // delete list, so nothing is replaced for that key.
                                    if (!Util.SaveArchivedDocument(tempfileName, 
                                                                    i_userID, 
                                                                    customerLicenseInfo.ArchiveName, 
                                                                    Archive.ARCHIVE_GROUPTYPE_LIC))
                                    {
                                        isArchiveError = true;
                                        if (DeleteArchiveTable.ContainsKey(uniqeKey))
                                        {
                                            DeleteArchiveTable.Remove(uniqeKey);
                                        }
                                    }
                                    if (!isArchiveError)
                                    {
                                        o_licenseList.Add(customerLicenseInfo);
                                    }
                                }
                            }
                        }

                        ///Set the registered LicenseID
                        if(nativeLicenseTable.Count > 0)
                        {
                            ///Setting the key of registered native license info.
                            setUpdateNativeLicense(ref nativeLicenseTable, ref DeleteArchiveTable);

                            foreach (NativeOptionLicense nativeLicInfo in nativeLicenseTable.Values)
                            {
                                if (nativeLicInfo != null )
                                {
                                    bool isArchiveError = false;
                                    // licFileTable is keyed by LicenseID for native option
                                    // licenses, matching the key createModelTable used when it
                                    // stored the path.
                                    string tempfileName = licFileTable[nativeLicInfo.LicenseID].ToString();
                                    // A failed save leaves this license out of
                                    // o_nativeOptionLicenseList and keeps its earlier archive
                                    // entry, as in the application branch.
                                    if (!Util.SaveArchivedDocument(tempfileName, i_userID, nativeLicInfo.ArchiveName, Archive.ARCHIVE_GROUPTYPE_LIC))
                                    {
                                        isArchiveError = true;
                                        if (DeleteArchiveTable.ContainsKey(nativeLicInfo.LicenseID))
                                        {
                                            DeleteArchiveTable.Remove(nativeLicInfo.LicenseID);
                                        }
                                    }
                                    if (!isArchiveError)
                                    {
                                        o_nativeOptionLicenseList.Add(nativeLicInfo);
                                    }
                                }
                            }
                        }

                        // Packages need their own delete table because their archived documents
                        // are removed under ARCHIVE_GROUPTYPE_LIC_PACK rather than the license
                        // group.
                        Hashtable licPackDeleteArchiveTable = new Hashtable();

                        ///Set the registered license package list
                        if(licensePackageTable.Count > 0)
                        {
                            ///Setting the key of registered license package.
                            setUpdateLicensePackage(ref licensePackageTable, ref licPackDeleteArchiveTable);

                            foreach (LicensePackage lPack in licensePackageTable.Values)
                            {
                                if (lPack != null)
                                {
                                    bool isArchiveError = false;
                                    // licFileTable is keyed by PackageID for packages, so this
                                    // finds the original .lic package file rather than a file
                                    // extracted from it.
                                    string tempfileName = licFileTable[lPack.PackageID].ToString();
                                    if (!Util.SaveArchivedDocument(tempfileName, i_userID,
                                                                lPack.ArchiveName,
                                                                Archive.ARCHIVE_GROUPTYPE_LIC_PACK))
                                    {
                                        isArchiveError = true;
                                        if (licPackDeleteArchiveTable.ContainsKey(lPack.PackageID))
                                        {
                                            licPackDeleteArchiveTable.Remove(lPack.PackageID);
                                        }
                                    }
                                    if (!isArchiveError)
                                    {
                                        o_licensePackageList.Add(lPack);
                                    }
                                }
                            }
                        }

                        ///Delete in archive table.
                        if (DeleteArchiveTable.Count > 0)
                        {
                            // The Hashtable values are copied into a List<string> because
                            // RemoveArchivedDocument takes a list of archive names together with a
                            // group type.
                            List<string> deleteArchivedNameTmpLic = new List<string>();
                            foreach (string archivedName in DeleteArchiveTable.Values)
                            {
                                deleteArchivedNameTmpLic.Add(archivedName);
                            }
                            Util.RemoveArchivedDocument(deleteArchivedNameTmpLic, Archive.ARCHIVE_GROUPTYPE_LIC);
                        }

                        ///Delete in archive table for license pack.
                        if (licPackDeleteArchiveTable.Count > 0)
                        {
                            List<string> deleteArchivedNameTmpPack = new List<string>();
                            foreach (string archivedName in licPackDeleteArchiveTable.Values)
                            {
                                deleteArchivedNameTmpPack.Add(archivedName);
                            }
                            Util.RemoveArchivedDocument(deleteArchivedNameTmpPack, Archive.ARCHIVE_GROUPTYPE_LIC_PACK);
                        }

                        /// check success num & target num
                        int fileCnt = fileList.Count;
                        // licCnt counts only entries that were archived successfully, and
                        // licFileTableCnt counts distinct keys. For example, a ZIP of 3 files
                        // where 2 archive gives licCnt 2 against fileCnt 3, so the result is
                        // PartErrorInZip. If all 3 parse but two share a key, licFileTableCnt is
                        // 2, which also gives PartErrorInZip.
                        int licCnt = o_licenseList.Count + o_nativeOptionLicenseList.Count + o_licensePackageList.Count;
                        int licFileTableCnt = licFileTable.Count;
                        if (isZipFile)
                        {
                            if (licCnt == 0)
                            {
                                ///no import target
                                result = ImportResult.AddDataEmpty;
                            }
                            else if (licCnt != fileCnt || licFileTableCnt != fileCnt)
                            {
                                ///skip license exists
                                result = ImportResult.PartErrorInZip;
                            }
                        }
                        else
                        {
                            // A single uploaded file must end as exactly one stored license or
                            // package. Anything else, such as a file that parsed but failed to
                            // archive, gives InvalidKind.
                            if (licCnt != 1 || licFileTableCnt != 1)
                            {
                                ///no valid license file
                                result = ImportResult.InvalidKind;
                            }
                        }
                    }
                }
            }
            catch (SrvcException)
            {
               // SrvcException subtypes raised by the utilities or data access are reported as
               // Other without a trace line and without being rethrown.
               result = ImportResult.Other;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Other exceptions are traced and wrapped so the caller receives an
                // SrvcGeneralException carrying the FileAccess module ID and the Import_Read API
                // code.
                throw new SrvcGeneralException(ModuleId.FileAccess,
                                                ApiCode.License.Import_Read,
                                                ERR_GENERAL,
                                                ex);
            }
            finally
            {
                // Runs whether or not the import succeeded. If SaveFileToTemp never set
                // extractPath, the empty string is what is passed here.
                Util.RemoveExtractFolder(extractPath);
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
            return result;
        }

        /// <summary>
		/// インポート対象ファイル一覧を取得する。
		/// </summary>
		/// <param name="i_filePath">ファイルパス</param>
        /// <param name="i_dirPath">展開場所のパス。空のパスを渡せば、ライセンスファイルであると判定される</param>
        /// <param name="o_fileList">ファイル一覧</param>
        /// <param name="o_isZipFile">ZIPファイルかどうか</param>
		/// <returns>取込処理結果の判定</returns>
		private ImportResult getReadFileList(string i_filePath, string i_dirPath, out List<string> o_fileList, out bool o_isZipFile)
        {
            // Works out the list of files to parse from the saved temp file. A ZIP is expanded
            // into i_dirPath and walked; any other file becomes the only entry. The extension test
            // is case-insensitive, so a file saved as "pack.ZIP" is treated as a ZIP.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            ImportResult result = ImportResult.Success;
            o_fileList = new List<string>();
            o_isZipFile = false;
            // An empty path returns Success with an empty list and isZipFile false.
            if (!string.IsNullOrEmpty(i_filePath))
            {
                string extPath = Path.GetExtension(i_filePath);
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Normal, ">>>>>>>>>> Extention : {0}", extPath);

                ///Is this ZIP file ?
                if (String.Compare(extPath, Constants.EXTENSION_ZIP, true) == 0)
                {
                    o_isZipFile = true;
                    Utility Util = new Utility();
                    // A failed extraction returns InvalidKind with an empty list, while
                    // o_isZipFile stays true.
                    if (Util.FileExtract(i_filePath, i_dirPath))
                    {
                        ///取得したパスから、フォルダ名をはずしてファイル一覧リストに追加する
                        String[] filepathList = Directory.GetFiles(i_dirPath, Constants.WILDSTR, SearchOption.AllDirectories);
                        if (filepathList != null && filepathList.Length > 0)
                        {
                            foreach (string path in filepathList)
                            {
                                // Nested ZIP archives are skipped rather than expanded, so they
                                // count in neither the file list nor the later success totals.
                                if (String.Compare(Path.GetExtension(path), Constants.EXTENSION_ZIP, true) != 0)
                                {
                                    o_fileList.Add(path);
                                }
                            }
                        }
                    }
                    else
                    {
                        result = ImportResult.InvalidKind;
                    }
                }
                else
                {
                    // A non-ZIP upload is passed on by its temp path, whatever its extension;
                    // readLicenseFile and the package extraction decide later whether it is
                    // usable.
                    o_fileList.Add(i_filePath);
                }
            }
            
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            return result;
        }

        /// <summary>
        /// モデルテーブルの作成
        /// </summary>
        /// <param name="i_fileList">Importファイル名リスト</param>
        /// <param name="o_appLicenseTable">インポートライセンス情報</param>
        /// <param name="o_nativeLicenseTable">インポートネイティブオンションライセンス情報</param>
        /// <param name="o_licensePackageTable">インポートライセンスパッケージ情報</param>
        /// <param name="o_licFileTable">インポートライセンスファイル情報</param>
        /// <returns>読込処理結果の判定</returns>
        private ImportResult createModelTable(List<string> i_fileList, 
                                        out Hashtable o_appLicenseTable, out Hashtable o_nativeLicenseTable,
                                        out Hashtable o_licensePackageTable, out Hashtable o_licFileTable)                                  
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            // The result holds the outcome of the last file read only; earlier failures are
            // overwritten, and an empty list returns InvalidKind.
            ImportResult result = ImportResult.InvalidKind;
            // All four tables are created empty even when the file list is null or empty, so
            // Import can read their Count without null checks.
            o_appLicenseTable = new Hashtable();
            o_nativeLicenseTable = new Hashtable();
            o_licensePackageTable = new Hashtable();
            o_licFileTable = new Hashtable();

            if (i_fileList != null && i_fileList.Count > 0)
            {
                foreach (string filePath in i_fileList)
                {
                    // The three model variables are reset for every file, so a model left over
                    // from the previous file can never be stored under a new key.
                    ApplicationLicense customerLicenseInfo = null;
                    NativeOptionLicense nativeLicInfo = null;
                    LicensePackage licensePack = null;
                    string licFilekey = string.Empty;
                    // The bare file name, such as "pack.lic", becomes LicPackageName when the file
                    // turns out to be a license package.
                    string fileName = Path.GetFileName(filePath);
                    
                    bool isExtracted = false;
                    
                    // Every .lic file is first tried as a license package. It is extracted into a
                    // sibling folder named after the file, so "tmp/pack.lic" unpacks to
                    // "tmp/pack", and each package gets its own folder.
                    if (String.Compare(Path.GetExtension(filePath), Constants.EXTENSION_LIC, true) == 0)
                    {
                        // Extract License_Package.lic
                        // Output temporary path : File full path + activation code (File name without excention)
                        string dirName   = Path.GetDirectoryName(filePath);
                        string docName   = Path.GetFileNameWithoutExtension(filePath);
                        string extractPath = Path.Combine(dirName, docName);
                        Utility Util = new Utility();
                        Constants.FileExtractValue res = Util.LicPackageFileExtract(filePath, extractPath);
                        
                        if (res == Constants.FileExtractValue.Success)
                        {
                            isExtracted = true;
                            // readPackageManifest is given the original package file name for
                            // LicPackageName and the folder it was unpacked into for the manifest
                            // search.
                            result = readPackageManifest( fileName, extractPath, Constants.DEFAULT_MODEL_KEY, out licensePack);

                            if (result == ImportResult.Success && licensePack != null)
                            {
                                // Packages are keyed by PackageID, so the same package in two
                                // files collapses to one entry.
                                licFilekey = licensePack.PackageID;
                                // It is same key license...compare the archive name value.
                                if (!o_licFileTable.ContainsKey(licFilekey))
                                {
                                    o_licFileTable.Add(licFilekey, filePath);
                                    o_licensePackageTable.Add(licFilekey, licensePack);
                                }
                                else
                                {
                                    string storedFilePath = o_licFileTable[licFilekey].ToString();
                                    // On a duplicate key the file path that sorts later by
                                    // String.CompareTo wins. For example, "a/x.lic" and "b/x.lic"
                                    // with the same PackageID leave "b/x.lic" and its package in
                                    // the tables.
                                    if (filePath.CompareTo(storedFilePath) > 0)
                                    {
                                        o_licFileTable[licFilekey] = filePath;
                                        // The model table is updated only for a key it already
                                        // holds, keeping it aligned with licFileTable, which was
                                        // just updated.
                                        if (o_licensePackageTable.ContainsKey(licFilekey))
                                        {
                                            o_licensePackageTable[licFilekey] = licensePack;
                                        }
                                    }
                                }
                            }
                        }
                        else if (res != Constants.FileExtractValue.InvalidData)
                        {
                            // Extract failure
                            // This file is not read.
                            // (On invalid data the file may not be License_Package.lic and is read as license file.)
                            isExtracted = true;
                        }
                    }

                    // Reached for files without the .lic extension and for .lic files whose
                    // package extraction reported InvalidData.
                    if(!isExtracted)
                    {
                        // Files read here are not inside a package, so readLicenseFile gives each
                        // application or native model its own GUID archive name.
                        result = readLicenseFile(filePath, Constants.DEFAULT_MODEL_KEY, out customerLicenseInfo, out nativeLicInfo, false);
                        if (result == ImportResult.Success)
                        {
                            if (customerLicenseInfo != null)
                            {
                                // The application key combines LicenseID, encryption type and
                                // serial numbers, so one LicenseID issued for different devices
                                // stays as separate entries.
                                licFilekey = createAppLicUniqeKey(customerLicenseInfo);

                                // It is same key license...compare the archive name value.
                                if (!o_licFileTable.ContainsKey(licFilekey))
                                {
                                    o_licFileTable.Add(licFilekey, filePath);
                                    o_appLicenseTable.Add(licFilekey, customerLicenseInfo);
                                }
                                else
                                {
                                    string storedFilePath = o_licFileTable[licFilekey].ToString();
                                    // Same tie rule as for packages: of two files producing one
                                    // key, the path that sorts later replaces both the stored path
                                    // and the stored model.
                                    if (filePath.CompareTo(storedFilePath) > 0)
                                    {
                                        o_licFileTable[licFilekey] = filePath;

                                        if (o_appLicenseTable.ContainsKey(licFilekey))
                                        {
                                            o_appLicenseTable[licFilekey] = customerLicenseInfo;
                                        }
                                    }
                                }
                            }
                            else if (nativeLicInfo != null)
                            {
                                // Native option licenses are keyed by LicenseID alone, so two
                                // files with the same LicenseID collapse even if their serial
                                // lists differ.
                                licFilekey = nativeLicInfo.LicenseID;
                                // It is same key license...compare the archive name value.
                                if (!o_licFileTable.ContainsKey(licFilekey))
                                {
                                    o_licFileTable.Add(licFilekey, filePath);
                                    o_nativeLicenseTable.Add(licFilekey, nativeLicInfo);
                                }
                                else
                                {
                                    string storedFilePath = o_licFileTable[licFilekey].ToString();
                                    if (filePath.CompareTo(storedFilePath) > 0)
                                    {
                                        o_licFileTable[licFilekey] = filePath;
                                        if (o_nativeLicenseTable.ContainsKey(licFilekey))
                                        {
                                            o_nativeLicenseTable[licFilekey] = nativeLicInfo;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            return result;
        }

        /// <summary>
        /// ファイル読込
        /// </summary>
        /// <param name="i_filePath"></param>
        /// <param name="i_key"></param>
        /// <param name="o_applicense"></param>
        /// <param name="o_nativelicense"></param>
        /// <param name="isInPackage"></param>
        /// <returns></returns>
        private ImportResult readLicenseFile(string i_filePath, long i_key, out ApplicationLicense o_applicense,
                                                out NativeOptionLicense o_nativelicense, bool isInPackage)
        {
            // Parses one license file and classifies it. A LicenseCategory equal to
            // IROPTION_CATEGORY makes it a native option license. Otherwise an applicationId
            // passing CheckApplicationID makes it an application license. At most one out value is
            // set, and anything else returns InvalidKind with both outputs null.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            ImportResult result = ImportResult.InvalidKind;
            o_applicense = null;
            o_nativelicense = null;

            if (!string.IsNullOrEmpty(i_filePath))
            {
                // setObjectToClass parses the file into a LicenseReader; a null reader or an empty
                // licenseFileId is treated as not a license.
                LicenseReaderHelper reader = new LicenseReaderHelper();

                LicenseReader lr = reader.setObjectToClass(i_filePath);

                if (lr != null && !string.IsNullOrEmpty(lr.licenseFileId))
                {
                    // Native option
                    if (!string.IsNullOrEmpty(lr.LicenseCategory) && lr.LicenseCategory.CompareTo(Constants.IROPTION_CATEGORY) == 0)
                    {
                        // A native option license is accepted only from a path ending in the .lic
                        // extension. With any other extension neither output is set and the result
                        // stays InvalidKind.
                        if (String.Compare(Path.GetExtension(i_filePath), Constants.EXTENSION_LIC, true) == 0)
                        {
                            // set Application License info
                            o_nativelicense = new NativeOptionLicense();
                            o_nativelicense.Key = i_key;
                            // Key and LicenseUniqueID both start as i_key. The setUpdate methods
                            // or checkExistInDB later overwrite them with database values when a
                            // matching record exists.
                            o_nativelicense.LicenseUniqueID = i_key;
                            o_nativelicense.LicenseID = lr.licenseFileId;
                            o_nativelicense.LicenseFileVersion = lr.licenseFileVersion;
                            // LicenseName is the file name with its extension. ZipedExport uses it
                            // as the output name when the license is exported again.
                            o_nativelicense.LicenseName = Path.GetFileName(i_filePath);
                            // The reader's serial string is split into a list. Empty input gives
                            // an empty list, not null, which affects the shape of the unique key.
                            o_nativelicense.DeviceSerialNoList = getSerialNoList(lr.serialNo);
                            o_nativelicense.Type = LicenseType.Native;
                            o_nativelicense.ApplicationID = lr.NativeOptionFunctionId;
                            // Licenses read from inside a package get no ArchiveName or
                            // ArchiveDate; only the package model gets those in
                            // readPackageManifest.
                            if (!isInPackage)
                            {
                                // A fresh GUID, formatted with GUID_CREATE_FORME, gives every
                                // imported file its own archive name, so a re-import never
                                // overwrites the old document in place.
                                o_nativelicense.ArchiveName = System.Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME);
                                o_nativelicense.ArchiveDate = System.DateTime.Now;
                            }
                            o_nativelicense.OptionLicenseID = lr.NativeOptionLicenseKey;

                            result = ImportResult.Success;
                        }
                    }
                    // Selnevel application
                    else if (ValidateChecker.CheckApplicationID(lr.applicationId))
                    {
                        // set Application License info
                        o_applicense = new ApplicationLicense();
                        o_applicense.Key = i_key;
                        o_applicense.LicenseUniqueID = i_key;
                        o_applicense.LicenseID = lr.licenseFileId;
                        o_applicense.LicenseFileVersion = lr.licenseFileVersion;
                        o_applicense.LicenseName = Path.GetFileName(i_filePath);
                        o_applicense.DeviceSerialNoList = getSerialNoList(lr.serialNo);
                        o_applicense.Type = LicenseType.Application;
                        o_applicense.ApplicationID = lr.applicationId;
                        if (!isInPackage)
                        {
                            o_applicense.ArchiveName = System.Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME);
                            o_applicense.ArchiveDate = System.DateTime.Now;
                        }

                        // set Application License info
                        o_applicense.IsUsed = LicenseUsed.NotUse;
                        o_applicense.ExpiresAfter = lr.validatedPeriod;
                        // Counter limits are copied only for the keys present in the file; the
                        // rest keep their defaults in LicenseCounter.
                        o_applicense.CounterInfo = ConvertToLicenseCounterInfo(lr);

                        // The reader's encryption type is mapped onto the definition enum. The
                        // result feeds the unique key, so it must match what the database record
                        // would produce for the same file.
                        o_applicense.EncryptType = getLicEncryptType(lr.LicenseEncryptType);
                        o_applicense.ContractEndDate = lr.ContractEndDate;
                        o_applicense.LicenseType = lr.LicenseType;
                        
                        result = ImportResult.Success;
                    }
                }
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            return result;
        }

        /// <summary>
        /// LicenseファイルからLicenseCounterInfoPackageへのデータ組替処理
        /// </summary>
        /// <param name="lr">LicenseReaderオブジェクト</param>
        /// <returns>LicenseCounterInfoPackageオブジェクト</returns>
        private LicenseCounter ConvertToLicenseCounterInfo(LicenseReader lr)
        {
            // Builds a LicenseCounter from the reader's key/value table. For each CounterName, the
            // value is copied only if its converted key is present; otherwise the property keeps
            // the default set by LicenseCounter. Every value is stored as a string through
            // ToString.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            LicenseCounter counterInfo = null;

            /* license_counterInfo */
            counterInfo = new LicenseCounter();

            // The table keys use hyphens and end with a colon, which is why every lookup below
            // goes through convToKey rather than using CounterName directly.
            Hashtable hashTable = lr.setHashTable();

            // The same test-then-copy pattern repeats for each counter. A key whose value is null
            // would throw on ToString, and Import would wrap that in SrvcGeneralException.
            if (hashTable.ContainsKey(convToKey(CounterName.FREEREGISTER1))){
                counterInfo.FreeRegister1 = hashTable[convToKey(CounterName.FREEREGISTER1)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.FREEREGISTER2)))
            {
                counterInfo.FreeRegister2 = hashTable[convToKey(CounterName.FREEREGISTER2)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.FREEREGISTER3)))
            {
                counterInfo.FreeRegister3 = hashTable[convToKey(CounterName.FREEREGISTER3)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.FREEREGISTER4)))
            {
                counterInfo.FreeRegister4 = hashTable[convToKey(CounterName.FREEREGISTER4)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.FREEREGISTER5)))
            {
                counterInfo.FreeRegister5 = hashTable[convToKey(CounterName.FREEREGISTER5)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.FREEREGISTER6)))
            {
                counterInfo.FreeRegister6 = hashTable[convToKey(CounterName.FREEREGISTER6)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.FREEREGISTER7)))
            {
                counterInfo.FreeRegister7 = hashTable[convToKey(CounterName.FREEREGISTER7)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.FREEREGISTER8)))
            {
                counterInfo.FreeRegister8 = hashTable[convToKey(CounterName.FREEREGISTER8)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.FREEREGISTER9)))
            {
                counterInfo.FreeRegister9 = hashTable[convToKey(CounterName.FREEREGISTER9)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.FREEREGISTER10)))
            {
                counterInfo.FreeRegister10 = hashTable[convToKey(CounterName.FREEREGISTER10)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.FREEREGISTER11)))
            {
                counterInfo.FreeRegister11 = hashTable[convToKey(CounterName.FREEREGISTER11)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.FREEREGISTER12)))
            {
                counterInfo.FreeRegister12 = hashTable[convToKey(CounterName.FREEREGISTER12)].ToString();
            }
            // From here the printed-impression limits follow: an overall total, then the
            // black-and-white, color and unicolor groups, each with small and large variants.
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS)))
            {
                counterInfo.MaximumPrintedImpressions = hashTable[convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW)))
            {
                counterInfo.MaximumPrintedImpressions_BW = hashTable[convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW_SMALL)))
            {
                counterInfo.MaximumPrintedImpressions_BW_Small = hashTable[convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW_SMALL)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW_LARGE)))
            {
                counterInfo.MaximumPrintedImpressions_BW_Large = hashTable[convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_BW_LARGE)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR)))
            {
                counterInfo.MaximumPrintedImpressions_Color = hashTable[convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR_SMALL)))
            {
                counterInfo.MaximumPrintedImpressions_Color_Small = hashTable[convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR_SMALL)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR_LARGE)))
            {
                counterInfo.MaximumPrintedImpressions_Color_Large = hashTable[convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_COLOR_LARGE)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR)))
            {
                counterInfo.MaximumPrintedImpressions_UniColor = hashTable[convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_SMALL)))
            {
                counterInfo.MaximumPrintedImpressions_UniColor_Small = hashTable[convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_SMALL)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_LARGE)))
            {
                counterInfo.MaximumPrintedImpressions_UniColor_Large = hashTable[convToKey(CounterName.MAXIMUMPRINTEDIMPRESSIONS_UNICOLOR_LARGE)].ToString();
            }
            // Scanned-impression limits come next, then the four numbered color-scan and
            // black-and-white-scan limits, mapped one-to-one onto LicenseCounter properties.
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMSCANNEDIMPRESSIONS)))
            {
                counterInfo.MaximumScannedImpressions = hashTable[convToKey(CounterName.MAXIMUMSCANNEDIMPRESSIONS)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMSCANNEDIMPRESSIONS_BW)))
            {
                counterInfo.MaximumScannedImpressions_BW = hashTable[convToKey(CounterName.MAXIMUMSCANNEDIMPRESSIONS_BW)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMSCANNEDIMPRESSIONS_COLOR)))
            {
                counterInfo.MaximumScannedImpressions_Color = hashTable[convToKey(CounterName.MAXIMUMSCANNEDIMPRESSIONS_COLOR)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMCOLORSCAN1)))
            {
                counterInfo.MaximumColorScan1 = hashTable[convToKey(CounterName.MAXIMUMCOLORSCAN1)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMCOLORSCAN2)))
            {
                counterInfo.MaximumColorScan2 = hashTable[convToKey(CounterName.MAXIMUMCOLORSCAN2)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMCOLORSCAN3)))
            {
                counterInfo.MaximumColorScan3 = hashTable[convToKey(CounterName.MAXIMUMCOLORSCAN3)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMCOLORSCAN4)))
            {
                counterInfo.MaximumColorScan4 = hashTable[convToKey(CounterName.MAXIMUMCOLORSCAN4)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMBWSCAN1)))
            {
                counterInfo.MaximumBWScan1 = hashTable[convToKey(CounterName.MAXIMUMBWSCAN1)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMBWSCAN2)))
            {
                counterInfo.MaximumBWScan2 = hashTable[convToKey(CounterName.MAXIMUMBWSCAN2)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMBWSCAN3)))
            {
                counterInfo.MaximumBWScan3 = hashTable[convToKey(CounterName.MAXIMUMBWSCAN3)].ToString();
            }
            if (hashTable.ContainsKey(convToKey(CounterName.MAXIMUMBWSCAN4)))
            {
                counterInfo.MaximumBWScan4 = hashTable[convToKey(CounterName.MAXIMUMBWSCAN4)].ToString();
            }

            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            return counterInfo;
        }

        /// <summary>
        /// val文字列にCharactsを'_'→'-'、最後に':'を加える
        /// </summary>
        /// <param name="val">変換文字列</param>
        /// <returns>変換後の文字列</returns>
        private string convToKey(string val)
        {
            // Replaces every underscore with a hyphen and appends a colon, for example "A_B_C"
            // becomes "A-B-C:". A null val throws.
            return val.Replace(STR_UNDER, STR_HYPHEN) + STR_COLON;

        }

        /// <summary>
        /// ライセンスパッケージのマニフェスト情報を読込む
        /// </summary>
        /// <param name="i_packFileName"></param>
        /// <param name="i_filePath"></param>
        /// <param name="i_key"></param>
        /// <param name="o_package"></param>
        /// <returns></returns>
        private ImportResult readPackageManifest(string i_packFileName, string i_filePath, long i_key, out LicensePackage o_package)
        {
            // Reads an unpacked license package. The folder must contain exactly one manifest and
            // exactly one code-sign file anywhere below it, the manifest must name a PackageType
            // and PackageID, and there must be exactly one install file with an OrderType. Success
            // needs at least one native option license to be read. Any exception becomes
            // InvalidKind.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            ImportResult result = ImportResult.InvalidKind;
            o_package = null;

            try
            {
                // Either argument empty leaves the result at InvalidKind and o_package null,
                // without touching the file system.
                if (!string.IsNullOrEmpty(i_filePath) && !string.IsNullOrEmpty(i_packFileName))
                {
                    string dirPath = i_filePath;
                    string packFileName = i_packFileName;

                    // Manifest xml file
                    string[] manifestFilePath = Directory.GetFiles(dirPath, Constants.PACKAGE_MANIFEST_SEARCHKEY, SearchOption.AllDirectories);
                    // Codesign p7b file
                    string[] codesignFilePath = Directory.GetFiles(dirPath, Constants.PACKAGE_CODESIGN_SEARCHKEY, SearchOption.AllDirectories);

                    if (manifestFilePath != null && manifestFilePath.Length == 1
                        && codesignFilePath != null && codesignFilePath.Length == 1)
                    {
                        FileInfo manifestFileInfo = new FileInfo(manifestFilePath[0]);

                        if (manifestFileInfo.Exists)
                        {
                            //ライセンスパッケージのマニュフェストファイルのリードヘルパー
                            PackageReaderHelper preaderHelper = new PackageReaderHelper();

                            //ライセンスパッケージのマニュフェストファイルのリード情報
                            PackageReader pr = preaderHelper.SetObjectToClass(manifestFileInfo.FullName);

                            // PackageReaderHelper returns the parsed manifest. An empty
                            // PackageType or PackageID rejects the package before any model is
                            // created.
                            if (pr != null && !string.IsNullOrEmpty(pr.PackageType)
                                            && !string.IsNullOrEmpty(pr.PackageID))
                            {
                                o_package = new LicensePackage();
                                o_package.Key = i_key;
                                o_package.LicensePackageUniqueID = i_key;
                                o_package.PackageID = pr.PackageID;
                                // The original package file name is kept as LicPackageName, and
                                // ZipedExport uses it as the file name when the package is
                                // exported.
                                o_package.LicPackageName = packFileName;

                                // Any package type other than the license-package constant is
                                // treated as UnKnown.
                                if (pr.PackageType.CompareTo(Constants.PACKAGETYPE_LICENSE_PACKAGE) == 0)
                                {
                                    o_package.PackageType = PackageType.LicensePackage;
                                }
                                else
                                {
                                    o_package.PackageType = PackageType.UnKnown;
                                }
                                
                                // Only the package gets an archive name here; the licenses read
                                // from inside it are read with isInPackage true and receive none.
                                o_package.ArchiveName = System.Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME);
                                o_package.ArchiveDate = System.DateTime.Now;
                                
                                // Install file
                                string[] installFilePath = Directory.GetFiles(dirPath, Constants.PACKAGE_INSTALLFILE_SEARCHKEY, SearchOption.AllDirectories);

                                if (installFilePath != null && installFilePath.Length == 1)
                                {
                                    FileInfo installFileInfo = new FileInfo(installFilePath[0]);

                                    if (installFileInfo.Exists)
                                    {
                                        //ライセンスパッケージのInstall.xmlのリードヘルパー
                                        InstallFileReaderHelper ifileReaderHelper = new InstallFileReaderHelper();

                                        //ライセンスパッケージのinstall.xmlのリード情報
                                        InstallFileReader ifr = ifileReaderHelper.SetObjectToClass(installFileInfo.FullName);

                                        if (ifr != null && !string.IsNullOrEmpty(ifr.OrderType))
                                        {
                                            // Any order type other than the order constant is
                                            // treated as UnKnown.
                                            if (ifr.OrderType.CompareTo(Constants.PACKAGE_ORDER_TYPE) == 0)
                                            {
                                                o_package.OrderType = OrderType.install;
                                            }
                                            else
                                            {
                                                o_package.OrderType = OrderType.UnKnown;
                                            }

                                            // OrderVersion is copied as the reader gives it, with
                                            // no check.
                                            o_package.OrderVersion = ifr.OrderVersion;

                                            Hashtable licenseTable = new Hashtable();

                                            // Enum license file
                                            string[] licFilePathList = Directory.GetFiles(dirPath, Constants.PACKAGE_LICENSEFILE_SEARCHKEY, SearchOption.AllDirectories);
                                            
                                            if (licFilePathList != null && licFilePathList.Length > 0)
                                            {
                                                foreach (string filePath in licFilePathList)
                                                {
                                                    FileInfo licFileInfo = new FileInfo(filePath);
                                                    if (licFileInfo.Exists)
                                                    {
                                                        ApplicationLicense customerLicenseInfo = null;
                                                        NativeOptionLicense nativeLicInfo = null;

                                                        // isInPackage true stops readLicenseFile from giving
                                                        // these inner licenses their own archive names or
                                                        // dates.
                                                        if (readLicenseFile(filePath, Constants.DEFAULT_MODEL_KEY,
                                                                out customerLicenseInfo, out nativeLicInfo, true).Equals(ImportResult.Success))
                                                        {
                                                            // Only native option licenses are kept in a package;
                                                            // an application license inside a package is read
                                                            // and then ignored.
                                                            if (nativeLicInfo != null)
                                                            {
                                                                string licFilekey = nativeLicInfo.LicenseID;
                                                                // It is same key license...compare the archive name value.
                                                                if (!licenseTable.ContainsKey(licFilekey))
                                                                {
                                                                    licenseTable.Add(licFilekey, nativeLicInfo);
                                                                }
                                                                else
                                                                {
                                                                    // For two inner licenses with one LicenseID, the one
                                                                    // whose LicenseName sorts later wins, for example
                                                                    // "b.lic" replaces "a.lic".
                                                                    string storedName = ((NativeOptionLicense)licenseTable[licFilekey]).LicenseName;
                                                                    if (nativeLicInfo.LicenseName.CompareTo(storedName) > 0)
                                                                    {
                                                                        licenseTable[licFilekey] = nativeLicInfo;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // LicenseList is created only when the license
                                                // search returned files, so a package without
                                                // license files keeps whatever LicenseList the model
                                                // starts with.
                                                o_package.LicenseList = new List<DataAccess.Model.License>();

                                                // A package with no readable native-option license
                                                // stays InvalidKind, even though o_package has
                                                // already been set.
                                                if (licenseTable.Count > 0)
                                                {
                                                    foreach (DataAccess.Model.License license in licenseTable.Values)
                                                    {
                                                        o_package.LicenseList.Add(license);
                                                    }
                                                    result = ImportResult.Success;
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception, including file system errors from GetFiles, gives InvalidKind.
                // o_package may still hold a partly filled model, which createModelTable ignores
                // because it checks the result first.
                result = ImportResult.InvalidKind;

            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
            return result;
        }

        /// <summary>
        /// ライセンスキー情報に一致するデータベースのIDを設定する為の検索を行う
        /// </summary>
        /// <param name="io_applicenseTable"></param>
        /// <param name="io_deleteArchiveTable"></param>
        private void setUpdateAppLicense(ref Hashtable io_applicenseTable, ref Hashtable io_deleteArchiveTable)
        {
            // Looks up database records for the LicenseIDs in the table keys. A record whose
            // rebuilt unique key equals a table key hands its Key and LicenseUniqueID to the
            // imported model, and its archive name is queued for removal. Records with the same
            // LicenseID but other serials or encryption type do not match.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            
            try
            {
                List<string> licFileIdList = new List<string>();
                string licFileId = null;
                List<string> serList = null; 
                // Receives the parsed encryption type from divideAppLicUniqeKey but is not read
                // afterwards; only the LicenseID part of each key is used in the query.
                LicenseEncryptType licEncType = LicenseEncryptType.None;  // Set dummy for same creteria

                // Check the exist data in DB
                foreach (string key in io_applicenseTable.Keys)
                {
                    // Splits a key built by createAppLicUniqeKey back into its parts. For example,
                    // "lid=ABC enc=1 ser=S1" yields LicenseID "ABC".
                    divideAppLicUniqeKey(key, out licFileId, out serList, out licEncType);
                    licFileIdList.Add(licFileId);
                }

                if (licFileIdList.Count > 0)
                {
                    // The query is by LicenseID only, so it can return records for other serials
                    // or encryption types; the key comparison below narrows them down.
                    List<ApplicationLicense> licenseList = new DataAccess.BLL.ApplicationLicense().EnumApplicationLicense(licFileIdList);

                    if (licenseList != null && licenseList.Count > 0)
                    {
                        foreach (ApplicationLicense license in licenseList)
                        {
                            if (license != null)
                            {
                                // The database record's key is rebuilt the same way as the
                                // imported one, so a match requires the same LicenseID, the same
                                // encryption type value and the same serial list in the same
                                // order.
                                string targetKind = createAppLicUniqeKey(license);

                                if (io_applicenseTable.ContainsKey(targetKind))
                                {
                                    ApplicationLicense targetLicense = (ApplicationLicense)io_applicenseTable[targetKind];
                                    
                                    targetLicense.Key = license.Key;
                                    targetLicense.LicenseUniqueID = license.LicenseUniqueID;

                                    if (!String.IsNullOrEmpty(license.ArchiveName))
                                    {
                                        // Hashtable.Add throws if two returned records build the
                                        // same key. Import then reports it as
                                        // SrvcGeneralException.
                                        io_deleteArchiveTable.Add(targetKind, license.ArchiveName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // The bare rethrow keeps the original exception and stack; the catch exists
                // alongside finally, which writes the exit trace either way.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ネイティブオプションライセンスキー情報に一致するデータベースのIDを設定する為の検索を行う
        /// </summary>
        /// <param name="io_nativelicenseTable"></param>
        /// <param name="io_deleteArchiveTable"></param>
        private void setUpdateNativeLicense(ref Hashtable io_nativelicenseTable, ref Hashtable io_deleteArchiveTable)
        {
            // Matches native option licenses against the database by LicenseID, which is also
            // their table key. A matched model takes the record's Key and LicenseUniqueID, and the
            // record's archive name is queued for removal under the same key.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            try
            {
                List<string> licFileIdList = new List<string>();
                
                // Check the exist data in DB
                foreach (string key in io_nativelicenseTable.Keys)
                {
                    // The table keys are the LicenseIDs themselves, so they are passed to the
                    // query without any parsing.
                    licFileIdList.Add(key);
                }

                if (licFileIdList.Count > 0)
                {
                    // EnumLicense returns the general License model, so only Key, LicenseUniqueID,
                    // LicenseID and ArchiveName are used from each record.
                    List<DataAccess.Model.License> licenseList = new DataAccess.BLL.ApplicationLicense().EnumLicense(licFileIdList);

                    if (licenseList != null && licenseList.Count > 0)
                    {
                        foreach (DataAccess.Model.License license in licenseList)
                        {
                            if (license != null)
                            {
                                // The record is matched back to the imported model through its
                                // LicenseID.
                                NativeOptionLicense nativeofLicense = (NativeOptionLicense)io_nativelicenseTable[license.LicenseID];

                                nativeofLicense.Key = license.Key;
                                nativeofLicense.LicenseUniqueID = license.LicenseUniqueID;

                                if (!String.IsNullOrEmpty(license.ArchiveName))
                                {
                                    // Keyed by LicenseID so Import can remove the entry again if
                                    // the new file fails to archive.
                                    io_deleteArchiveTable.Add(license.LicenseID, license.ArchiveName);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ライセンスパッケージキー情報に一致するデータベースのIDを設定する為の検索を行う
        /// </summary>
        /// <param name="io_licensepackageTable"></param>
        /// <param name="io_deleteArchiveTable"></param>
        private void setUpdateLicensePackage(ref Hashtable io_licensepackageTable, ref Hashtable io_deleteArchiveTable)
        {
            // Same matching as for native option licenses, but by PackageID against package
            // records. Import calls it only when the package table is non-empty, so the ID list it
            // sends to EnumNativeOptionLicPackage is never empty from there.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            try
            {
                List<string> licFileIdList = new List<string>();

                foreach (string key in io_licensepackageTable.Keys)
                {
                    licFileIdList.Add(key);
                }

                List<LicensePackage> licensepackageList = new DataAccess.BLL.ApplicationLicense().EnumNativeOptionLicPackage(licFileIdList);

                if (licensepackageList != null && licensepackageList.Count > 0)
                {
                    foreach (LicensePackage licpackage in licensepackageList)
                    {
                        if (licpackage != null)
                        {
                            // The imported package is found by the record's PackageID and takes
                            // over the record's Key and LicensePackageUniqueID.
                            LicensePackage licensepackage = (LicensePackage)io_licensepackageTable[licpackage.PackageID];

                            licensepackage.Key = licpackage.Key;
                            licensepackage.LicensePackageUniqueID = licpackage.LicensePackageUniqueID;

                            if (!String.IsNullOrEmpty(licpackage.ArchiveName))
                            {
                                // The old package archive name goes into the separate package
                                // delete table that Import removes under
                                // ARCHIVE_GROUPTYPE_LIC_PACK.
                                io_deleteArchiveTable.Add(licpackage.PackageID, licpackage.ArchiveName);
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region アンインストールライセンスインポート関連

        /// <summary>
        /// Binaryデータからアンインストールライセンスファイル読込
        /// </summary>
        /// <param name="i_CharData"></param>
        /// <param name="i_FileType"></param>
        /// <param name="i_StoreArchive"></param>
        /// <param name="i_userId"></param>
        /// <param name="o_licenses"></param>
        /// <param name="o_Result"></param>
        public void Import(string i_CharData, int i_FileType, bool i_StoreArchive, long i_userId,
                                ref List<ApplicationLicense> o_licenses, ref ImportResult o_Result )
        {
            // Imports one application license given as text. The text is written to a temp .lic
            // file, parsed, checked for a non-zero extension period, matched against the database
            // and archived, with the outcome in o_Result. Argument failures throw before the try;
            // every later exception becomes Other.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            // check input param
            if (string.IsNullOrEmpty(i_CharData))
            {
                throw new SrvcInvalidParametertException(ERR_MSG_PRAMNULL);
            }
            else if (i_userId <= 0)
            {
                throw new SrvcInvalidParametertException(ERR_MSG_USER);
            }
            ApplicationLicense customerLicenseInfo = null;
            // o_licenses is replaced with a new list, so any entries the caller passed in are
            // discarded.
            o_licenses = new List<ApplicationLicense>();

            Utility Util = new Utility();
            string orgExtractPath = null;
            string tempfullPath = null;
                        
            if (i_CharData != null && i_CharData.Length > 0)
            {
                try
                {
                    //文字列データをASCIIコードのバイト列に変換
                    byte[] data = System.Text.Encoding.ASCII.GetBytes(i_CharData);                    
                    // The generated name is the uninstall prefix, then a GUID, then the .lic
                    // extension. That name becomes LicenseName in readLicenseFile until
                    // checkExistInDB replaces it with the stored one.
                    String tempfileName = Constants.LICENSE_UNINSTALL_FILE_PREFIX
                                            + System.Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME)
                                            + Constants.EXTENSION_LIC;

                    // Save file to temporary directory.
                    Util.SaveFileToTemp(data, tempfileName, ref orgExtractPath, ref tempfullPath);
                    
                    // Get information of License.
                    NativeOptionLicense unused = null;
                    // Key 0 leaves Key and LicenseUniqueID at 0 unless checkExistInDB finds a
                    // matching record. Only the application output is used; the native one is
                    // discarded.
                    ImportResult lresult = readLicenseFile(tempfullPath, 0, out customerLicenseInfo, out unused, false);

                    // With i_StoreArchive false a successful read is returned as Success without
                    // adding the license to o_licenses or archiving anything.
                    if( lresult.Equals(ImportResult.Success) && (i_userId > 0) && i_StoreArchive )
                    {
                        // ImportPageでみたライセンスをDBに登録やスタックするための属性を禁止しない。
                        o_licenses.Add(customerLicenseInfo);

                        bool isInvalidExtend = false;

                        // 加算Sライセンスの場合は契約期間の取得可否判定で済んでいます。
                        // その他のライセンスは加算期間==0が登録されている場合がありえるので
                        // 0の場合はエラーメッセージ
                        if(Constants.LICENSETYPE_S1.CompareTo(customerLicenseInfo.LicenseType) != 0 ||
                            customerLicenseInfo.ContractEndDate == DateTime.MinValue)
                        {
                            // ExpiresAfter is assumed non-null here; a null value throws and
                            // becomes Other.
                            if (customerLicenseInfo.ExpiresAfter.Trim().CompareTo(STR_ZERO) == 0)
                            {
                                // change result
                                lresult = ImportResult.AlreadyExisted;
                                isInvalidExtend = true;
                            }
                        }

                        if (!isInvalidExtend)
                        {
                            // check to exist info in DB.
                            string oldarchivename = checkExistInDB(ref customerLicenseInfo);
                        
                            //排他処理
                            lock (lockObj)
                            {
                                // Save file to archive.
                                Util.SaveArchivedDocument(tempfullPath, i_userId, customerLicenseInfo.ArchiveName, Archive.ARCHIVE_GROUPTYPE_LIC);

                                // Delete file before remake to archive.
                                if (!String.IsNullOrEmpty(oldarchivename))
                                {
                                    // The old entry is removed only after the new one has been
                                    // saved, so the license has a stored document at every point
                                    // in between.
                                    List<string> deleteArchivedNameList = new List<string>();
                                    deleteArchivedNameList.Add(oldarchivename);

                                    Util.RemoveArchivedDocument(deleteArchivedNameList, Archive.ARCHIVE_GROUPTYPE_LIC);
                                }
                            }
                        }
                    }

                    // The result set above is copied out only on the normal path; the catch below
                    // sets Other instead.
                    o_Result = lresult;
                                                            
                }
                catch (Exception)
                {
                    // Any exception from saving, parsing, the database or the archive, including a
                    // missing ExpiresAfter, becomes Other.
                    o_Result = ImportResult.Other;
                }    
                finally
                {
                    // Removes the temp folder made by SaveFileToTemp whether or not the import
                    // succeeded.
                    Util.RemoveExtractFolder(orgExtractPath);
                }
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, "##### UninstallLicense import result.  [{0}] #####",
                    o_Result.ToString());
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }
        
        /// <summary>
        /// Checks the content of the file that entered in the License.
        /// </summary>
        /// <param name="io_licInfo"></param>
        /// <returns></returns>
        private string checkExistInDB(ref ApplicationLicense io_licInfo)
        {
            // Finds the database record that shares this license's unique key: same LicenseID,
            // encryption type and serials. Its Key, LicenseUniqueID and LicenseName are copied
            // onto io_licInfo, and its archive name is returned so the caller can remove it. With
            // no match an empty string is returned and io_licInfo is left unchanged.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            if (io_licInfo == null)
            {
                throw new SrvcInvalidParametertException(ERR_MSG_PRAMNULL);
            }

            try
            {
                string archiveName = string.Empty;
                DataAccess.BLL.ApplicationLicense targetLicense = new DataAccess.BLL.ApplicationLicense();
                
                // この条件で検索すればライセンスファイル名・シリアルの両方で検出されます。
                List<string> srcLicList = new List<string>();
                // The query is by LicenseID only; the unique-key comparison below filters the
                // results.
                srcLicList.Add(io_licInfo.LicenseID);

                List<ApplicationLicense> licenseList = targetLicense.EnumApplicationLicense(srcLicList);
                
                ApplicationLicense existInfo = null;

                if( licenseList != null
                    && licenseList.Count > 0 )
                {
                    bool existKeySet = false;
                    // Get information for match to write key.                
                    foreach( ApplicationLicense license in licenseList )
                    {
                        // Records whose serial list is null, or an imported license with a null
                        // serial list, are never matched.
                        if (license != null
                            && license.DeviceSerialNoList != null
                            && io_licInfo.DeviceSerialNoList != null )
                        {
                            // 両方のLicenseIDとSerialNumberが一致するものがあれば上書き対象
                            string targetKind = createAppLicUniqeKey(license);
                            string mySelf = createAppLicUniqeKey(io_licInfo);
                            // String.Compare with ignoreCase false is case-sensitive, and the
                            // first matching record ends the search.
                            if (String.Compare(targetKind, mySelf, false) == 0)
                            {
                                existKeySet = true;
                                existInfo = license;
                                break;
                            }
                        }
                    }
 
                    if( existKeySet )
                    {
                        // Set write id
                        io_licInfo.Key = existInfo.Key;
                        io_licInfo.LicenseUniqueID = existInfo.LicenseUniqueID;
                        // Set write name
                        io_licInfo.LicenseName = existInfo.LicenseName;

                        // Outputs the Archive ID target to delete
                        archiveName = existInfo.ArchiveName;
                    }
                }

                return archiveName;
            }
            catch
            {
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region FileAccess-public methods

        /// <summary>
        /// MCへの登録が失敗したときにファイルをライセンスファイルを削除する
        /// </summary>
        /// <param name="i_lic_ArciveNameList"></param>
        /// <param name="i_pack_ArciveNameList"></param>
        public void RemoveFile(List<string> i_lic_ArciveNameList,
                                List<string> i_pack_ArciveNameList)
        {
            // Removes archived documents after a failed registration, license names first and then
            // package names, each under its own group type. Both lists must be non-null, though
            // either may be empty. Any failure is traced and rethrown as SrvcGeneralException with
            // the RemoveFile code.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());

            if (i_lic_ArciveNameList == null)
            {
                throw new SrvcInvalidParametertException(ERR_MSG_PRAMNULL);
            }
            if (i_pack_ArciveNameList == null)
            {
                throw new SrvcInvalidParametertException(ERR_MSG_PRAMNULL);
            }

            try
            {
                Utility Util = new Utility();

                // Delete file before remake to archive.
                Util.RemoveArchivedDocument(i_lic_ArciveNameList, Archive.ARCHIVE_GROUPTYPE_LIC);
                Util.RemoveArchivedDocument(i_pack_ArciveNameList, Archive.ARCHIVE_GROUPTYPE_LIC_PACK);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.License.RemoveFile, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// ZIP化されたライセンスファイルのエクスポート
        /// </summary>
        /// <param name="i_licenseList"></param>
        /// <param name="i_nativeOptionLicenseList"></param>
        /// <param name="i_licensePackageList"></param>
        /// <param name="o_expCnt"></param>
        /// <returns></returns>
        public byte[] ZipedExport(List<ApplicationLicense> i_licenseList,
                                    List<NativeOptionLicense> i_nativeOptionLicenseList,
                                    List<LicensePackage> i_licensePackageList,
                                    out int o_expCnt)
        {
            // Builds a ZIP of the archived files for the given licenses and packages and returns
            // its bytes, with o_expCnt counting the files added. Each file is written into a new
            // GUID folder under the extract path and added to the archive by bare name while the
            // current directory points at that folder. A document that fails to read is skipped
            // rather than failing the export.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            byte[] buff = null;
            o_expCnt = 0;

            IArchivedDocument archive = null;
            Utility Util = null;
            ZipArchive zarch = null;
            String fullPath = null;
            o_expCnt = 0;

            // The process current directory is saved here and restored in finally, since it is
            // changed below for the duration of the export.
            string orgCurrentDir = Directory.GetCurrentDirectory();

            try
            {
                Util = new Utility();
                // A fresh GUID folder per call keeps concurrent exports and repeated names from
                // sharing a working folder.
                fullPath = Path.Combine(Util.GetExtractPath(), System.Guid.NewGuid().ToString());
                Directory.CreateDirectory(fullPath);

                Directory.SetCurrentDirectory(fullPath);
                // The ZIP itself is created inside the same working folder, so TmpRemove deletes
                // it along with the copied license files.
                string zipName = Path.Combine(fullPath, System.Guid.NewGuid().ToString() + Constants.EXTENSION_ZIP);

                using (zarch = new ZipArchive(zipName))
                {
                    // 対象リストをバッチ処理
                    if (i_licenseList != null && i_licenseList.Count > 0)
                    {
                        foreach (ApplicationLicense license in i_licenseList)
                        {
                            // Only entries whose Type is Application are exported from this list;
                            // others are skipped without being counted.
                            if (license.Type.Equals(LicenseType.Application))
                            {
                                archive = Util.GetArchivedDocument(license.ArchiveName, Archive.ARCHIVE_GROUPTYPE_LIC);
                                if (archive != null)
                                {
                                    try
                                    {
                                        // The buffer is sized from archive.Size and filled by one
                                        // Read call.
                                        byte[] src = new byte[archive.Size];
                                        archive.Open();
                                        archive.Read(ref src, 0, src.Length);
                                        archive.Close();
                                        String outputName = null;
                                        // Each license is written under its LicenseName unless a
                                        // file of that name was already written in this export;
                                        // then LicenseID plus the .lic extension is used. For
                                        // example, two licenses both named "a.lic" with IDs X and
                                        // Y produce "a.lic" and "Y.lic".
                                        if (!string.IsNullOrEmpty(license.LicenseName))
                                        {
                                            outputName = license.LicenseName;
                                            if (File.Exists(Path.Combine(fullPath, outputName)))
                                            {
                                                outputName = license.LicenseID + Constants.EXTENSION_LIC;
                                            }
                                        }
                                        else
                                        {
                                            outputName = license.LicenseID + Constants.EXTENSION_LIC;
                                        }

                                        File.WriteAllBytes(Path.Combine(fullPath, outputName), src);
                                        
                                        zarch.AddFile(outputName);
                                        // The count rises only after the file is written and
                                        // added, so a document that throws is not counted.
                                        o_expCnt++;
                                    }
                                    catch
                                    {
                                        // A failed read closes the document if its stream is still
                                        // open, and the loop moves on to the next license.
                                        if (archive != null && archive.Stream != null)
                                        {
                                            archive.Close();
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (i_nativeOptionLicenseList != null && i_nativeOptionLicenseList.Count > 0)
                    {
                        foreach (NativeOptionLicense license in i_nativeOptionLicenseList)
                        {
                            // Only entries whose Type is Native are exported from the native list,
                            // under the same naming rule as application licenses.
                            if (license.Type.Equals(LicenseType.Native))
                            {
                                archive = Util.GetArchivedDocument(license.ArchiveName, Archive.ARCHIVE_GROUPTYPE_LIC);
                                if (archive != null)
                                {
                                    try
                                    {
                                        byte[] src = new byte[archive.Size];
                                        archive.Open();
                                        archive.Read(ref src, 0, src.Length);
                                        archive.Close();
                                        String outputName = null;
                                        if (!string.IsNullOrEmpty(license.LicenseName))
                                        {
                                            outputName = license.LicenseName;
                                            if (File.Exists(Path.Combine(fullPath, outputName)))
                                            {
                                                outputName = license.LicenseID + Constants.EXTENSION_LIC;
                                            }
                                        }
                                        else
                                        {
                                            outputName = license.LicenseID + Constants.EXTENSION_LIC;
                                        }
                                        
                                        File.WriteAllBytes(Path.Combine(fullPath, outputName), src);

                                        zarch.AddFile(outputName);
                                        o_expCnt++;
                                    }
                                    catch
                                    {
                                        if (archive != null && archive.Stream != null)
                                        {
                                            archive.Close();
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Batch process by the target list
                    if (i_licensePackageList != null && i_licensePackageList.Count > 0)
                    {
                        // Packages are not filtered by type. Each is written under LicPackageName,
                        // or under PackageID plus the .lic extension when the name is empty or
                        // already taken in this export.
                        foreach (LicensePackage licPackage in i_licensePackageList)
                        {
                            archive = Util.GetArchivedDocument(licPackage.ArchiveName, Archive.ARCHIVE_GROUPTYPE_LIC_PACK);
                            if (archive != null)
                            {
                                try
                                {
                                    byte[] src = new byte[archive.Size];
                                    archive.Open();
                                    archive.Read(ref src, 0, src.Length);
                                    archive.Close();
                                    String outputName = null;
                                    if (!string.IsNullOrEmpty(licPackage.LicPackageName))
                                    {
                                        outputName = licPackage.LicPackageName;
                                        if (File.Exists(Path.Combine(fullPath, outputName)))
                                        {
                                            outputName = licPackage.PackageID + Constants.EXTENSION_LIC;
                                        }
                                    }
                                    else
                                    {
                                        outputName = licPackage.PackageID + Constants.EXTENSION_LIC;
                                    }

                                    File.WriteAllBytes(Path.Combine(fullPath, outputName), src);
                                    
                                    zarch.AddFile(outputName);
                                    o_expCnt++;
                                }
                                catch
                                {
                                    if (archive != null && archive.Stream != null)
                                    {
                                        archive.Close();
                                    }
                                }
                            }
                        }
                    }
                    // Cleared so that finally does not close a document the loops have already
                    // closed.
                    archive = null;
                    
                    // With nothing exported the ZIP is never saved and the method returns null
                    // rather than an empty archive.
                    if (o_expCnt != 0)
                    {
                        zarch.Save();
                        // Read back from disk after Save, before the using block disposes zarch
                        // and finally deletes the folder.
                        buff = File.ReadAllBytes(zipName);
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.License.Export_ZipedFile, ERR_GENERAL, e);
            }
            finally
            {
                // Restored before the folder is deleted.
                Directory.SetCurrentDirectory(orgCurrentDir);
                Util.TmpRemove(fullPath);

                if (archive != null)
                {
                    archive.Close();
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
            return buff;
        }

        /// <summary>
        /// アプリケーションライセンス情報バイナリ出力処理
        /// </summary>
        /// <param name="i_license"></param>
        /// <returns></returns>
        public byte[] ExportBinary(DataAccess.Model.License i_license)
        {
            // Returns the archived bytes of one license. A null argument throws; an empty
            // ArchiveName returns null without error. A missing document or a failed Open throws
            // SrvcFileNotFoundException, and other failures are wrapped with the
            // Export_Binary_ByLicense code. Documents are looked up only in the license group.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            byte[] buff = null;

            IArchivedDocument archive = null;
            if (i_license == null)
            {
                throw new SrvcInvalidParametertException(ERR_MSG_PRAMNULL);
            }
            try
            {
                Utility Util = new Utility();
                // Load License file from archive.
                if ((i_license != null && i_license.ArchiveName != null && i_license.ArchiveName.Length > 0))
                {
                    archive = Util.GetArchivedDocument(i_license.ArchiveName, Archive.ARCHIVE_GROUPTYPE_LIC);
                    if (archive != null)
                    {
                        try 
                        {
                            archive.Open();
                            }
                        catch
                        {
                            throw new SrvcFileNotFoundException(ModuleId.FileAccess, ApiCode.License.Export_Binary_ByLicense, ERR_FILENOTFOUND);
                        }
                        buff = new byte[archive.Size];
                        // Reads in chunks of READ_BYTE_SIZE, copying each chunk into buff at the
                        // running offset. For example, a Size of 2500 with a chunk size of 1024
                        // reads 1024, 1024 and 452 bytes, then stops when Read returns 0.
                        byte[] buffer = new byte[Constants.READ_BYTE_SIZE];
                        int count = 0;
                        int loop = 0;

                        while ((count = archive.Read(ref buffer, 0, buffer.Length)) > 0)
                        {
                            for (int i = 0; i < count; i++)
                            {
                                buff[loop] = buffer[i];
                                loop++;
                            }
                        }
                        archive.Close();
                        // Cleared after closing so that finally does not close the document a
                        // second time.
                        archive = null;

                    }
                    else
                    {
                        throw new SrvcFileNotFoundException(ModuleId.FileAccess, ApiCode.License.Export_Binary_ByLicense, ERR_FILENOTFOUND);
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.License.Export_Binary_ByLicense, ERR_GENERAL, e);
            }
            finally
            {
                // Closes only a document that still has an open stream, which happens when the
                // read loop throws.
                if (archive != null && archive.Stream != null)
                {
                    archive.Close();
                }
            }
            // The exit trace is written only on a normal return; the exception paths leave through
            // the catch blocks without it.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            return buff;
        }

        /// <summary>
        /// アプリケーションライセンスパッケージ情報バイナリ出力処理
        /// </summary>
        /// <param name="i_licensePackage"></param>
        /// <returns></returns>
        public byte[] ExportPackageBinary(LicensePackage i_licensePackage)
        {
            // Returns the archived bytes of one license package from the package archive group.
            // The null, empty-name and not-found rules match ExportBinary, but the document is
            // read with a single Read call into a buffer of archive.Size bytes.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            byte[] buff = null;

            IArchivedDocument archive = null;
            if (i_licensePackage == null)
            {
                throw new SrvcInvalidParametertException(ERR_MSG_PRAMNULL);
            }
            try
            {
                Utility Util = new Utility();
                // Load License file from archive.
                if ((i_licensePackage != null && i_licensePackage.ArchiveName != null && i_licensePackage.ArchiveName.Length > 0))
                {
                    archive = Util.GetArchivedDocument(i_licensePackage.ArchiveName, Archive.ARCHIVE_GROUPTYPE_LIC_PACK);
                    if (archive != null)
                    {
                        // The buffer is allocated before Open, so a failed Open throws
                        // SrvcFileNotFoundException after the allocation.
                        buff = new byte[archive.Size];
                        try
                        {
                            archive.Open();
                        }
                        catch
                        {
                            throw new SrvcFileNotFoundException(ModuleId.FileAccess, ApiCode.License.Export_Binary_ByLicensePackage, ERR_FILENOTFOUND);
                        }
                        archive.Read(ref buff, 0, buff.Length);
                        archive.Close();
                        archive = null;

                    }
                    else
                    {
                        throw new SrvcFileNotFoundException(ModuleId.FileAccess, ApiCode.License.Export_Binary_ByLicensePackage, ERR_FILENOTFOUND);
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.License.Export_Binary_ByLicensePackage, ERR_GENERAL, e);
            }
            finally
            {
                if (archive != null && archive.Stream != null)
                {
                    archive.Close();
                }
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            return buff;
        }

        /// <summary>
        /// アプリケーションライセンス情報バイナリ出力処理
        /// </summary>
        /// <param name="i_key"></param>
        /// <returns></returns>
        public byte[] ExportBinary(long i_key)
        {
            // Looks up a license by its database key and returns its archived bytes. A key of zero
            // or less, or a key with no record, returns null without error.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            byte[] buff = null;

            try
            {
                // Input key param.
                if (i_key > 0)
                {
                    DataAccess.Model.License license = new DataAccess.BLL.ApplicationLicense().GetLicense(i_key);

                    // Load License file from archive.
                    if (license != null)
                    {
                        // Delegates to the License overload, so its not-found and wrapping rules
                        // apply; its SrvcException passes straight through the catch below.
                        buff = ExportBinary(license);
                        license = null;
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleId.FileAccess,ApiCode.License.Export_Binary_ByKey,ERR_GENERAL, e);
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            return buff;
        }

        /// <summary>
        /// アプリケーションライセンス情報の文字列での出力処理
        /// </summary>
        /// <param name="i_license"></param>
        /// <returns></returns>
        public string ExportString(DataAccess.Model.License i_license)
        {
            // Returns the archived license as text. The bytes come from ExportBinary and are
            // decoded with Encoding.ASCII, which turns any byte above 127 into '?'. A null
            // argument throws, and an empty ArchiveName returns null.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            String returnStr = null;
            byte[] buff = null;

            if (i_license == null)
            {
                throw new SrvcInvalidParametertException(ERR_MSG_PRAMNULL);
            }
            try
            {
                // Load License file from archive.
                if ((i_license != null && i_license.ArchiveName!=null && i_license.ArchiveName.Length >0))
                {
                    // Request binary
                    buff = ExportBinary(i_license);
                    if (buff != null)
                    {
                        // convert to string
                        returnStr = System.Text.Encoding.ASCII.GetString(buff, 0, buff.Length);
                        buff = null;
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.License.Export_String_ByLicense,ERR_GENERAL, e);
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            return returnStr;
        }

        /// <summary>
        /// アプリケーションライセンス情報文字列出力処理
        /// </summary>
        /// <param name="i_key"></param>
        /// <param name="i_isNative"></param>
        /// <returns></returns>
        public string ExportString(long i_key, bool i_isNative)
        {
            // Finds a license by key and returns its archived text. With i_isNative false it uses
            // GetLicense. With i_isNative true it queries native option licenses with a one-key
            // list and takes the first result. A key of zero or less, or no match, returns null.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            String retStr = null;

            try
            {
                // Input key param.
                if (i_key > 0)
                {
                    DataAccess.BLL.ApplicationLicense license = new DataAccess.BLL.ApplicationLicense();

                    DataAccess.Model.License retInfo = null;
                    if (!i_isNative)
                    {
                        retInfo = license.GetLicense(i_key);
                    }
                    else
                    {
                        List<long> keyList = new List<long>();
                        keyList.Add(i_key);

                        // An empty result list leaves retInfo null, so the method returns null.
                        List<NativeOptionLicense> retList = license.EnumNativeOptionLicense(keyList);
                        if (retList.Count != 0)
                        {
                            retInfo = retList[0];
                        }
                    }

                    // Load License file from archive.
                    if (retInfo != null)
                    {
                        retStr = ExportString(retInfo);
                        retInfo = null;
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleId.FileAccess,ApiCode.License.Export_String_ByKey, ERR_GENERAL, e);
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            return retStr;
        }
        #endregion

        #region FileAccess-internal methods

        /// <summary>
        /// 登録ライセンスの暗号化タイプ解析
        /// </summary>
        /// <param name="i_AppLicList"></param>
        public void AnalyzeLicenseEncryptType(ref List<ApplicationLicense> i_AppLicList)
        {
            // Re-reads the encryption type of each license from its archived file and stores it on
            // the license object in place. Each file is exported, written to a temp .lic file and
            // checked with LicenseReader. A failure is traced but not thrown, and because the try
            // wraps the whole loop it stops the licenses after the failing one.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            Utility Util = new Utility();

            // Passed by ref to every SaveFileToTemp call; only the value left after the loop is
            // handed to RemoveExtractFolder.
            string orgExtractPath = string.Empty;
            try
            {
                if (i_AppLicList != null && i_AppLicList.Count > 0)
                {
                    foreach (ApplicationLicense license in i_AppLicList)
                    {
                        if (license != null)
                        {
                            // Get license binary from archive
                            byte[] buff = ExportBinary(license);
                            if (buff != null)
                            {
                                // Create temporary file
                                string fileName = System.Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME) + Constants.EXTENSION_LIC;
                                string tempFullPath = string.Empty;
                                Util.SaveFileToTemp(buff, fileName, ref orgExtractPath, ref tempFullPath);

                                // Get encrypt type
                                LicenseReader reader = new LicenseReader();
                                // The temp copy exists only so the reader can work from a file
                                // path, since the archived document is held as bytes.
                                FileReader.EncryptType encType = reader.GetLicenseEncryptType( tempFullPath, FileReader.FileTypeEnum.License );
                                license.EncryptType = getLicEncryptType( encType );                              
                            }
                        }
                    }
                }
            }
            catch (Exception e )
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
            }
            finally
            {
                // Remove extracted folder
                Util.RemoveExtractFolder(orgExtractPath);
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            }
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
        }

        /// <summary>
        /// S1ライセンス契約期間情報の更新
        /// </summary>
        /// <param name="i_AppLicList"></param>
        /// <returns></returns>
        public List<ApplicationLicense> AnalyzeS1UpdateLicense(List<ApplicationLicense> i_AppLicList)
        {
            // Refreshes ContractEndDate from the archived file for each license whose ExpiresAfter
            // is empty, and returns just those updated licenses. The returned objects are the same
            // instances as in the input list. Each license has its own try, so one failure is
            // traced and the loop moves on.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceInString());
            List<ApplicationLicense> retList = new List<ApplicationLicense>();

            if (i_AppLicList != null && i_AppLicList.Count > 0)
            {
                Utility Util = new Utility();
                string orgExtractPath = string.Empty;
                foreach (ApplicationLicense license in i_AppLicList)
                {
                    if (license != null && 
                        string.IsNullOrEmpty(license.ExpiresAfter))
                    {
                        // Get license binary from archive
                        try
                        {
                            // The license is exported and written to a temp file because
                            // LicenseReaderHelper parses from a file path.
                            byte[] buff = ExportBinary(license);
                            if (buff != null)
                            {
                                // Create temporary file
                                string fileName = System.Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME) + Constants.EXTENSION_LIC;
                                string tempFullPath = string.Empty;
                                Util.SaveFileToTemp(buff, fileName, ref orgExtractPath, ref tempFullPath);
                            
                                // Get license header info
                                LicenseReaderHelper helper = new LicenseReaderHelper();
                                LicenseReader licInfo = helper.setObjectToClass(tempFullPath);
                                license.ContractEndDate = licInfo.ContractEndDate;

                                // Added only after ContractEndDate was set, so the returned list
                                // holds only licenses that were actually re-read.
                                retList.Add(license);
                            }
                        }
                        catch (Exception e)
                        {
                            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(e));
                        }
                    }
                }
                
                // Remove extracted folder
                Util.RemoveExtractFolder(orgExtractPath);
            }
            
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Method, SrvcTrace.TraceOutString());
            return retList;
        }
        
#region FileAccess-private-methods

        /// <summary>
        /// Serial ListどうしでのStringリストReadWrite処理 パターン１文字列ブレークバックあり
        /// </summary>
        /// <param name="i_serialNostring"></param>
        /// <returns></returns>
        private List<string> getSerialNoList(string i_serialNostring)
        {
            // Splits a serial string on CHAR_COMMA, drops empty pieces and trims the rest. Writing
            // the separator as ',', the input "A, B,,C" gives ["A","B","C"], while a
            // whitespace-only piece such as " " survives the empty check and is stored as "". Null
            // or empty input gives an empty list.
            List<string> serialList = new List<string>();

            if (!string.IsNullOrEmpty(i_serialNostring))
            {
                string[] strArray = i_serialNostring.Split(Constants.CHAR_COMMA);

                if (strArray != null && strArray.Length > 0)
                {
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(strArray[i]))
                        {
                            // add serial
                            serialList.Add(strArray[i].Trim());
                        }
                    }
                }
            }
            return serialList;
        }

        /// <summary>
        /// アプリケーションライセンスのキー作成
        /// </summary>
        /// <param name="i_licInfo"></param>
        /// <returns></returns>
        private string createAppLicUniqeKey(ApplicationLicense i_licInfo)
        {
            // Builds the key that identifies an application license by LicenseID, encryption type
            // and serials, in that order. Writing the CHAR_COMMA separator as ',', LicenseID "ABC"
            // with encryption value 1 and serials S1 and S2 gives "lid=ABC enc=1 ser=S1,S2". A
            // null license throws.
            string retKind = string.Empty;
            StringBuilder strKey = new StringBuilder(STR_LICENSEFILEID_KEY);

            strKey.Append(i_licInfo.LicenseID);
            strKey.Append(STR_ENCRYPTTYPE_KEY);
            // The enum is written as its integer value, so the key changes if the numeric values
            // of LicenseEncryptType change.
            strKey.Append( ((int)i_licInfo.EncryptType).ToString() );
            
            // With a null serial list the key ends after the encryption part and contains no
            // serial marker.
            if (i_licInfo.DeviceSerialNoList != null)
            {
                strKey.Append(STR_SERIALNO_KEY);
                foreach (string strSerial in i_licInfo.DeviceSerialNoList)
                {
                    strKey.Append(strSerial);
                    strKey.Append(Constants.CHAR_COMMA);
                }
                // Removes the separator appended after the last serial. For example, "…ser=S1,S2,"
                // becomes "…ser=S1,S2".
                retKind = strKey.ToString().Remove(strKey.ToString().Length - Constants.CHAR_COMMA.ToString().Length); 
            }
            else
            {
                retKind = strKey.ToString();
            }
            return retKind;
        }

        /// <summary>
        /// AppLicUniqeKeyからデータを分割取得する
        /// </summary>
        /// <param name="i_appLicUniqeKey"></param>
        /// <param name="o_licFileId"></param>
        /// <param name="o_serList"></param>
        /// <param name="o_licEncType"></param>
        private void divideAppLicUniqeKey(string i_appLicUniqeKey, out string o_licFileId, 
                                            out List<string> o_serList, out LicenseEncryptType o_licEncType)
        {
            // Reverses createAppLicUniqeKey by cutting the string from the right. The serial
            // section goes first, then the encryption section, and whatever follows the "lid="
            // prefix is the LicenseID. For example, "lid=ABC enc=1 ser=S1,S2" gives "ABC",
            // ["S1","S2"] and encryption value 1 if it is defined in the enum.
            o_licFileId = string.Empty;
            o_serList = new List<string>();
            o_licEncType = LicenseEncryptType.None; // 0:error

            string key = i_appLicUniqeKey;
            int index = key.IndexOf(STR_SERIALNO_KEY);
            if (index != -1)
            {
                // Everything after the serial marker is split on CHAR_COMMA; no trimming is done,
                // since the values were already trimmed when the key was built.
                string[] serArr = key.Substring(index).Remove(0, STR_SERIALNO_KEY.Length).Split(Constants.CHAR_COMMA);
                o_serList = new List<string>(serArr);
                key = key.Substring(0, index);

                int indexEnc = key.IndexOf(STR_ENCRYPTTYPE_KEY);
                if (indexEnc != -1)
                {
                    string strEnc = key.Substring(indexEnc).Remove(0, STR_ENCRYPTTYPE_KEY.Length);
                    int encType = 0;
                    // A value that does not parse, or is not a defined LicenseEncryptType member,
                    // leaves the output at None.
                    if (int.TryParse(strEnc, out encType))
                    {
                        if (Enum.IsDefined(typeof(LicenseEncryptType), encType))
                        {
                            o_licEncType = (LicenseEncryptType)encType;
                        }
                    }
                    key = key.Substring(0, indexEnc);
                }
            }
            // The "lid=" prefix is removed by length, so the key must start with it, as every key
            // from createAppLicUniqeKey does.
            o_licFileId = key.Remove(0, STR_LICENSEFILEID_KEY.Length);
        }

        /// <summary>
        /// ファイルリーディング２ENUM列挙体からアプリケーションMCのLicenseEncryptTypeへ変換
        /// </summary>
        /// <param name="i_encryptType"></param>
        /// <returns></returns>
        private Common.Definition.LicenseEncryptType getLicEncryptType(FileReader.EncryptType i_encryptType)
        {
            // Any reader type other than the three mapped ones becomes None.
            Common.Definition.LicenseEncryptType enc = Common.Definition.LicenseEncryptType.None;

            // The reader's enum and the definition enum are separate types, so each member is
            // mapped by name rather than by casting its numeric value.
            switch (i_encryptType)
            {
                case FileReader.EncryptType.Critical:
                    enc = Common.Definition.LicenseEncryptType.Critical;
                    break;
                case FileReader.EncryptType.Non_Critical:
                    enc = Common.Definition.LicenseEncryptType.Non_Critical;
                    break;
                case FileReader.EncryptType.Hybrid:
                    enc = Common.Definition.LicenseEncryptType.Hybrid;
                    break;
            }
            return enc;
        }

#endregion 
#endregion
    }
}
