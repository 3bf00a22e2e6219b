/*
 * Converts device-application configuration data between typed objects, XML files and zip-archived
 * byte arrays, using the inherited Serialize and Deserialize for object conversion, Utility for
 * saving and extracting files, and ZipArchive for building archives. ConvertZipByteArrToXmlFile is
 * the shared entry for incoming archives: GetAppIdListFromZipArr builds on it to collect
 * application IDs, while DelNoDistributeAppInfo extracts on its own, keeps only entries for
 * distributed applications and re-archives the result through SaveXmlFileToZip. Most public
 * methods trace entry and exit, rethrow SrvcException unchanged and wrap any other exception in
 * SrvcGeneralException. The SaveUseTaskFile pair and SaveXmlFileToZip instead log failures and
 * report them as false or null. There are no instance fields, and each method creates its own
 * Utility.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.ApiCode;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
    public class Configuration : DamXmlSerializer
    {
        #region エラーメッセージ
        /// <summary>エラーメッセージ：general error.</summary>
        private const string ERR_GENERAL = "general error.";
        #endregion

        #region public メソッド
        /// <summary>
        /// Configuration Manager
        /// </summary>
        /// <remarks>-</remarks>
        public Configuration()
        {
            // Writes a start trace naming this type together with the information XML file name.
            SrvcTrace.TraceStart(typeof (Configuration), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// Serialized configuration data.
        /// </summary>
        /// <param name="i_data">serialized value</param>
        /// <returns> Serialized (binary) value </returns>
        public byte[] ConvertConfigurationDataToBin( DataAccess.XML.Configuration.Data.ConfigurationData i_data )
        {
            byte[] bin = null;
            // The serialized stream is copied into an array sized to its length, and the using
            // block disposes the stream once the copy is done.
            using ( Stream ms = Serialize<DataAccess.XML.Configuration.Data.ConfigurationData>( i_data ) )
            {
                bin = new byte[ ms.Length ];
                ms.Read( bin, 0, bin.Length );
            }

            return bin;
        }

        /// <summary>
        /// Deserialized configuration data.
        /// </summary>
        /// <param name="i_data">Serialized (binary) value</param>
        /// <returns> Deserialized value </returns>
        public DataAccess.XML.Configuration.Data.ConfigurationData ConvertBinToConfigurationData( byte[] i_data )
        {
            DataAccess.XML.Configuration.Data.ConfigurationData data = new DataAccess.XML.Configuration.Data.ConfigurationData();
            // A fresh instance is passed by ref, so the caller gets whatever object Deserialize
            // leaves in that variable.
            Deserialize<DataAccess.XML.Configuration.Data.ConfigurationData>( i_data, ref data );

            return data;
        }

        /// <summary>
        /// Serialized configuration data ( Erase ).
        /// </summary>
        /// <param name="i_data">serialized value</param>
        /// <returns> Serialized (binary) value </returns>
        public byte[] ConvertConfigurationData_EraseToBin( DataAccess.XML.Configuration.Data.Erase.ConfigurationData i_data )
        {
            byte[] bin = null;
            // Same stream-to-array copy as ConvertConfigurationDataToBin, here applied to the
            // Erase variant of the configuration data type.
            using( Stream ms = Serialize<DataAccess.XML.Configuration.Data.Erase.ConfigurationData>( i_data ) )
            {
                bin = new byte[ ms.Length ];
                ms.Read( bin, 0, bin.Length );
            }

            return bin;
        }

        /// <summary>
        /// Serialized configuration data ( ExportReq ).
        /// </summary>
        /// <param name="i_data">serialized value</param>
        /// <returns> Serialized (binary) value </returns>
        public byte[] ConvertConfigurationData_ExportReqToBin(DataAccess.XML.Configuration.Data.ExportReq.ConfigurationData i_data)
        {
            byte[] bin = null;
            // Same stream-to-array copy, here applied to the ExportReq variant of the
            // configuration data type.
            using (Stream ms = Serialize<DataAccess.XML.Configuration.Data.ExportReq.ConfigurationData>(i_data))
            {
                bin = new byte[ms.Length];
                ms.Read(bin, 0, bin.Length);
            }

            return bin;
        }
        /// <summary>
        /// Deserialized configuration data ( ExportRes ).
        /// </summary>
        /// <param name="i_xmlPath">deserialized path</param>
        /// <returns> Deserialized value </returns>
        public DataAccess.XML.Configuration.Data.ExportRes.ConfigurationData ConvertConfigurationData_XmlToExportRes(string i_xmlPath)
        {
            // When the path does not exist, this default-constructed instance is returned
            // unchanged instead of an exception being thrown.
            DataAccess.XML.Configuration.Data.ExportRes.ConfigurationData data = new DataAccess.XML.Configuration.Data.ExportRes.ConfigurationData();
            if (File.Exists( i_xmlPath ))
            {
                using (FileStream fs = new FileStream( i_xmlPath, FileMode.Open ))
                {
                    Deserialize<DataAccess.XML.Configuration.Data.ExportRes.ConfigurationData>( fs, ref data );
                }
            }
            
            
            return data;
        }
        /// <summary>
        /// Convert the byte array File that was compressed in the archive format of the parameters
        /// to XML file and stores it in the specified working directory.
        /// </summary>
        /// <param name="i_confData">Archive byte array containing configuration data</param>
        /// <param name="i_workPath">Working Directory</param>
        /// <returns>XMLファイルパス</returns>
        public string ConvertZipByteArrToXmlFile(byte[] i_confData, string i_workPath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
            string retPath = String.Empty;

            try
            {
                // A null archive or an empty work path skips all work, and the method returns
                // String.Empty rather than throwing.
                if (i_confData != null && !String.IsNullOrEmpty( i_workPath ))
                {
                    Utility util = new Utility();
                    // Each call extracts into its own GUID-named subfolder of the work path, so
                    // repeated calls against the same work path do not overwrite each other's
                    // files.
                    string appDir = Path.Combine( i_workPath, Guid.NewGuid().ToString( Constants.GUID_CREATE_FORME ) );

                    string tmpZipFile = Path.Combine( appDir, Constants.BACKUP_EXPORT_CONFIGURATION_NAME + Constants.EXTENSION_ZIP );
                    // The incoming bytes are written as a zip file inside the new subfolder and
                    // then extracted into that same subfolder.
                    util.SaveFileEx( i_confData, tmpZipFile );

                    util.FileExtract( tmpZipFile, appDir );

                    // The search covers nested folders too, so an XML file stored inside a folder
                    // of the archive is still found.
                    string[] fileFullPathList = Directory.GetFiles( appDir, Constants.WILDSTR + Constants.EXTENSION_XML, SearchOption.AllDirectories );
                    if (fileFullPathList == null || fileFullPathList.Length == 0)
                    {
                        // An archive with no XML file at all is reported with this error; the
                        // catch below rethrows it unchanged because it is a SrvcException.
                        throw new SrvcGeneralException( ModuleErrId.FileAccess, ApiCode.Configuration.ConvertZipByteArrToXmlFile, "Configuration zip is Empty" );
                    }

                    string confPath = Path.Combine( appDir, Constants.BACKUP_EXPORT_CONFIGURATION_NAME + Constants.EXTENSION_XML );
                    // Only the first path returned by GetFiles is moved and renamed to the fixed
                    // configuration name, so the caller always gets a predictable file name. If
                    // the archive holds several XML files, the one used depends on the order
                    // GetFiles lists them in.
                    File.Move( fileFullPathList[0], confPath );

                    retPath = confPath;
                }
            }
            catch (SrvcException eBll)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(eBll));
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                // Errors other than SrvcException, such as IO failures during save or extract, are
                // wrapped together with the API code of this method.
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.Configuration.ConvertZipByteArrToXmlFile, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }

            return retPath;
        }

        /// <summary>
        /// Register the specified file to an archive file saved in the specified working directory and return it as a byte array.
        /// </summary>
        /// <param name="i_xmlFilePath">XML file path</param>
        /// <param name="i_workPath">Working Directory</param>
        /// <returns>Archive data (byte[])</returns>
        public byte[] ConvertXmlFileToZipByteArr(string i_xmlFilePath, string i_workPath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
            byte[] retData = null;
            string tmpZipPath = String.Empty;

            Utility util = new Utility();
            try
            {
                // A missing file or an empty work path returns null without building an archive.
                if (File.Exists( i_xmlFilePath ) && !String.IsNullOrEmpty( i_workPath ))
                {
                    XmlDocument tmpXmlDoc = new XmlDocument();
                    // Clearing the resolver keeps external references in the XML from being
                    // fetched while the file loads.
                    tmpXmlDoc.XmlResolver = null;
                    // Loading parses the file first, so a file that is not well-formed XML throws
                    // here and gets wrapped before any archive is built.
                    tmpXmlDoc.Load( i_xmlFilePath );

                    //work zipファイルパス組み立て
                    tmpZipPath = Path.Combine( i_workPath, System.Guid.NewGuid().ToString() + Constants.EXTENSION_ZIP );

                    // The archive is written to a GUID-named temporary file in the work path, and
                    // the file's bytes are read back only after Save and disposal.
                    using (ZipArchive zipArchive = new ZipArchive( tmpZipPath ))
                    {
                        zipArchive.AddFile( i_xmlFilePath );
                        zipArchive.Save();
                    }

                    retData = File.ReadAllBytes( tmpZipPath );
                }
            }
            catch (SrvcException eBll)
            {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString( eBll ) );
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.Configuration.ConvertXmlFileToZipByteArr, ERR_GENERAL, e);
            }
            finally
            {
                // The temporary zip is removed whether zipping succeeded or threw. When the input
                // check skipped the work, tmpZipPath is still String.Empty and File.Exists returns
                // false for it.
                if (File.Exists( tmpZipPath ))
                {
                    File.Delete(tmpZipPath);
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }

            return retData;
        }

        /// <summary>
        /// 配置XMLファイル (.conf) を一時ディレクトリへ保存する
        /// </summary>
        /// <param name="i_data">配置XMLファイル (byte[]形式)</param>
        /// <returns>配置XMLファイルパス</returns>
        public string SaveArchivedConfigFileToTemp(byte[] i_data)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
            try
            {
                string targetDir = string.Empty;
                string fullFilePath = string.Empty;
                // The file is given a GUID-based name with the zip extension, so each call saves a
                // separate file.
                string fileName = System.Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME) + Constants.EXTENSION_ZIP;
                Utility util = new Utility();
                // Utility fills both ref arguments, but only the full file path is returned; the
                // target directory value is discarded.
                util.SaveFileToTemp(i_data, fileName, ref targetDir, ref fullFilePath);
                return fullFilePath;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.Configuration.SaveArchivedConfigFileToTemp_byte, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 配置XMLファイル (.conf) を一時ディレクトリへ保存する
        /// </summary>
        /// <param name="i_data">配置XMLファイル (Stream形式)</param>
        /// <returns>配置XMLファイルパス</returns>
        public string SaveArchivedConfigFileToTemp(Stream i_data)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
            try
            {
                // The buffer is sized from the stream's Length, so the stream must support Length;
                // the bytes are then handed to the byte-array overload.
                byte[] data = new byte[i_data.Length];
                i_data.Read(data, 0, data.Length);
                return SaveArchivedConfigFileToTemp(data);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                // A failure inside the byte-array overload arrives here already wrapped and is
                // wrapped a second time with this overload's API code.
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.Configuration.SaveArchivedConfigFileToTemp_stream, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }
        }

        #region BundleV2 FTPサイト対応
        /// <summary>
        /// ビジネスパッケージ定義ファイルを圧縮しないでファイル出力する
        /// </summary>
        /// <param name="i_data">ビジネスパッケージ定義ファイルのバイトデータ</param>
        /// <param name="i_filepath">出力ファイルパス</param>
        /// <returns>true:保存成功 false:保存失敗</returns>
        public bool SaveUseTaskFile( byte[] i_data, string i_filepath )
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
            bool ret = false;

            try
            {
                // Null data returns false, and any exception during saving is only logged, so
                // callers detect failure from the return value alone.
                if (i_data != null)
                {
                    Utility util = new Utility();
                    util.SaveFileEx( i_data, i_filepath );

                    ret = true;
                }
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }

            return ret;
        }

        /// <summary>
        /// ビジネスパッケージ定義ファイルを圧縮ファイル出力する
        /// </summary>
        /// <param name="i_data">ビジネスパッケージ定義ファイルのバイトデータ</param>
        /// <param name="i_filepath">出力ファイルパス</param>
        /// <returns>true:保存成功 false:保存失敗</returns>
        public bool SaveUseTaskFile_ZIP(byte[] i_data, string i_filepath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

            bool ret = false;
            // The data is first written next to the target under the same name with an xml
            // extension, for example out.zip becomes out.xml, and that file is then added to the
            // archive at the target path.
            string tmpFilePath = Path.ChangeExtension(i_filepath, "xml");

            try
            {
                if (i_data != null)
                {
                    Utility util = new Utility();
                    util.SaveFileEx(i_data, tmpFilePath);

                    using (ZipArchive zipArchive = new ZipArchive(i_filepath))
                    {
                        zipArchive.AddFile(tmpFilePath);
                        zipArchive.Save();
                    }

                    ret = true;
                }
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
            }
            finally
            {
                // The intermediate xml file is deleted on every path, leaving only the archive at
                // i_filepath. Failures are logged and reported as false rather than thrown.
                if (File.Exists(tmpFilePath))
                {
                    File.Delete(tmpFilePath);
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// Archive version of the configuration file data is decompressed in, Extraction
        /// AppIdから抽出、Appidを含むリストを返します。
        /// </summary>
        /// <param name="i_data">Archive configuration file data (compressed)</param>
        /// <param name="i_workPath">Working path</param>
        /// <returns>Appid list of patterns</returns>
        public List<string> GetAppIdListFromZipArr( byte[] i_data, string i_workPath )
        {
            SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString() );
            List<string> appIdList = new List<string>();
            Utility util = new Utility();

            // These argument checks run before the try block, so their exceptions skip the error
            // trace and the cleanup in finally.
            if (i_data == null)
                throw new SrvcGeneralException( ModuleErrId.FileAccess, ApiCode.Configuration.GetAppIdListFromZipArr, "Configuration Data is null" );

            if (String.IsNullOrEmpty( i_workPath ))
                throw new SrvcGeneralException( ModuleErrId.FileAccess, ApiCode.Configuration.GetAppIdListFromZipArr, "Work Path is null" );

            // The work path is created if missing, because ConvertZipByteArrToXmlFile extracts
            // into a subfolder beneath it.
            if (!Directory.Exists( i_workPath ))
                Directory.CreateDirectory( i_workPath );

            try
            {
                string confFilePath = ConvertZipByteArrToXmlFile( i_data, i_workPath );

                // ConvertZipByteArrToXmlFile returns String.Empty when it does nothing, and
                // File.Exists is false for that value, so the method then returns an empty list.
                if (File.Exists( confFilePath ))
                {
                    DataAccess.XML.Configuration.Data.ExportRes.ConfigurationData confData = new DataAccess.XML.Configuration.Data.ExportRes.ConfigurationData();
                    using (FileStream fs = new FileStream( confFilePath, FileMode.Open ))
                    {
                        Deserialize<DataAccess.XML.Configuration.Data.ExportRes.ConfigurationData>( fs, ref confData );
                    }

                    if (confData != null && confData.ConfigurationEntry != null)
                    {
                        foreach (DataAccess.XML.Configuration.Data.ExportRes.ConfigurationEntry confEntry in confData.ConfigurationEntry)
                        {
                            if (confEntry != null)
                            {
                                // Entries whose Item is not an AppInfoType give null from the
                                // as-cast and add no ID.
                                DataAccess.XML.Configuration.Data.ExportRes.AppInfoType appInfo = confEntry.Item as DataAccess.XML.Configuration.Data.ExportRes.AppInfoType;

                                // IDs are trimmed before both the duplicate check and the add, so
                                // entries with AppID " A", "A " and "B" give the list ["A", "B"]
                                // in first-seen order.
                                if (appInfo != null && !String.IsNullOrEmpty( appInfo.AppID ) && !appIdList.Contains(appInfo.AppID.Trim()))
                                {
                                    appIdList.Add(appInfo.AppID.Trim());
                                }
                            }
                        }
                    }
                }
            }
            catch (SrvcException eBll)
            {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString( eBll ) );
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString( e ) );
                throw new SrvcGeneralException( ModuleId.FileAccess, ApiCode.Configuration.GetAppIdListFromZipArr, ERR_GENERAL, e );
            }
            finally
            {
                // Cleanup of the work path runs whether the extraction and parsing succeeded or
                // threw, so the caller should not rely on files left there afterwards.
                util.TmpRemove( i_workPath );

                SrvcTrace.WriteLine( SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString() );
            }

            return appIdList;
        }

        /// <summary>
        /// 配置XMLファイルに中身が存在するか判定
        /// </summary>
        /// <param name="i_xmlFilePath">配置XMLファイルパス</param>
        /// <returns>true:存在する false:存在しない</returns>
        public bool CheckEntryExistence(string i_xmlFilePath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

            bool ret = false;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // The resolver is cleared so that external references are not fetched while
                // loading. A missing or malformed file throws, and the error is wrapped below.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(i_xmlFilePath);

                // The element is searched for anywhere in the document, so a single matching
                // element at any depth makes the result true.
                XmlNodeList tmpNodeList = xmlDoc.GetElementsByTagName(Constants.CONFIGURATION_TAGNAME_CONFIGURATIONENTRY);
                if (tmpNodeList != null && tmpNodeList.Count != 0)
                {
                    ret = true;
                }
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.Configuration.CheckEntryExistence, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }

            return ret;
        }

        /// <summary>
        /// 配布しないアプリケーションの上書きプリファレンス定義情報を削除する
        /// </summary>
        /// <param name="i_zipData">Archive configuration file data (compressed)</param>
        /// <param name="i_distAppIDList">配布するアプリケーションのアプリケーションID一覧</param>
        /// <param name="i_workPath">作業ディレクトリ</param>
        /// <returns>圧縮した配置XMLファイル (byte[]形式)</returns>
        public byte[] DelNoDistributeAppInfo(byte[] i_zipData, List<string> i_distAppIDList, string i_workPath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

            byte[] retObj = null;
            Utility util = new Utility();

            // Only the work path is checked up front; a null archive or a null ID list instead
            // returns null from the try block.
            if (String.IsNullOrEmpty(i_workPath))
                throw new SrvcGeneralException(ModuleErrId.FileAccess, ApiCode.Configuration.DelNoDistributeAppInfo, "Work Path is null");

            if (!Directory.Exists(i_workPath))
                Directory.CreateDirectory(i_workPath);

            try
            {
                if (i_zipData != null && i_distAppIDList != null)
                {
                    // Unlike ConvertZipByteArrToXmlFile, extraction here uses a fixed folder name
                    // under the work path rather than a GUID-named one.
                    string confDir = Path.Combine(i_workPath, Constants.BACKUP_EXPORT_CONFIGURATION_NAME);
                    string tmpZipFile = Path.Combine(confDir, Constants.BACKUP_EXPORT_CONFIGURATION_NAME + Constants.EXTENSION_ZIP);
                    util.SaveFileEx(i_zipData, tmpZipFile);

                    util.FileExtract(tmpZipFile, confDir);

                    string[] fileFullPathList = Directory.GetFiles(confDir, Constants.WILDSTR + Constants.EXTENSION_XML, SearchOption.AllDirectories);
                    // Exactly one XML file must come out of the archive; finding none or more than
                    // one throws, and the catch below rethrows it unchanged.
                    if (fileFullPathList == null || fileFullPathList.Length != 1)
                    {
                        throw new SrvcGeneralException( ModuleErrId.FileAccess, ApiCode.Configuration.DelNoDistributeAppInfo, "Preference Data is Error" );
                    }

                    if (File.Exists(fileFullPathList[0]))
                    {
                        DataAccess.XML.Configuration.Data.ExportRes.ConfigurationData confData = new DataAccess.XML.Configuration.Data.ExportRes.ConfigurationData();
                        using (FileStream fs = new FileStream(fileFullPathList[0], FileMode.Open))
                        {
                            Deserialize<DataAccess.XML.Configuration.Data.ExportRes.ConfigurationData>(fs, ref confData);
                        }

                        if (confData != null && confData.ConfigurationEntry != null)
                        {
                            DataAccess.XML.Configuration.Data.ExportRes.ConfigurationData delConfData = new DataAccess.XML.Configuration.Data.ExportRes.ConfigurationData();
                            // A new configuration object is built that keeps the source schema
                            // version and receives only the kept entries.
                            delConfData.SchemaVersion = confData.SchemaVersion;

                            List<DataAccess.XML.Configuration.Data.ExportRes.ConfigurationEntry> tmpEntryList = new List<DataAccess.XML.Configuration.Data.ExportRes.ConfigurationEntry>();
                            foreach (DataAccess.XML.Configuration.Data.ExportRes.ConfigurationEntry confEntry in confData.ConfigurationEntry)
                            {
                                if (confEntry != null && confEntry.Item != null)
                                {
                                    DataAccess.XML.Configuration.Data.ExportRes.ConfigurationEntry tmpConfEntry = new DataAccess.XML.Configuration.Data.ExportRes.ConfigurationEntry();

                                    DataAccess.XML.Configuration.Data.ExportRes.AppInfoType appInfo = confEntry.Item as DataAccess.XML.Configuration.Data.ExportRes.AppInfoType;

                                    // An entry is kept only when its Item is an AppInfoType whose
                                    // trimmed AppID appears in the distribution list. For example,
                                    // with list ["A"] and entries for A, for B and one of another
                                    // item type, only the A entry survives; the kept entry is the
                                    // original object, not a copy.
                                    if (appInfo != null && !String.IsNullOrEmpty(appInfo.AppID) && i_distAppIDList.Contains(appInfo.AppID.Trim()))
                                    {
                                        tmpConfEntry = confEntry;

                                        tmpEntryList.Add(tmpConfEntry);
                                    }
                                }
                            }

                            // When no entry matches, ConfigurationEntry is left as the new
                            // object's default, and the result is still serialized and archived.
                            if (tmpEntryList.Count > 0)
                            {
                                delConfData.ConfigurationEntry = tmpEntryList.ToArray();
                            }

                            using (Stream ms = Serialize<DataAccess.XML.Configuration.Data.ExportRes.ConfigurationData>(delConfData))
                            {
                                byte[] retConfDataSerzPre = new byte[ms.Length];
                                ms.Read(retConfDataSerzPre, 0, retConfDataSerzPre.Length);

                                // Re-archiving goes through SaveXmlFileToZip, which returns null
                                // instead of throwing on failure, so this method can return null
                                // even when no exception reaches the caller.
                                retObj = SaveXmlFileToZip(retConfDataSerzPre, i_workPath);
                            }
                        }
                    }
                }
            }
            catch (SrvcException eBll)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(eBll));
                throw;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.Configuration.DelNoDistributeAppInfo, ERR_GENERAL, e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }

            return retObj;
        }

        /// <summary>
        /// XMLファイルをZIPファイルとして保存する
        /// </summary>
        /// <param name="i_data">XMLファイル</param>
        /// <param name="i_dirpath">保存用ディレクトリ</param>
        /// <returns>圧縮したXMLファイル (byte[]形式)</returns>
        private byte[] SaveXmlFileToZip(byte[] i_data, string i_dirpath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

            byte[] retObj = null;
            string tmpZipPath = String.Empty;
            string xmlPath = string.Empty;

            try
            {
                // Both the XML and the zip get separate GUID-based names in the given folder, so
                // concurrent calls into the same folder do not collide.
                tmpZipPath = Path.Combine(i_dirpath, System.Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME) + Constants.EXTENSION_ZIP);
                xmlPath = Path.Combine(i_dirpath, System.Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME) + Constants.EXTENSION_XML);

                if (i_data != null)
                {
                    Utility util = new Utility();
                    util.SaveFileEx(i_data, xmlPath);
                    if (File.Exists(xmlPath))
                    {
                        using (ZipArchive zipArchive = new ZipArchive(tmpZipPath))
                        {
                            zipArchive.AddFile(xmlPath);
                            zipArchive.Save();

                            // The bytes are read after Save has written the archive, while the
                            // ZipArchive is still inside its using block.
                            retObj = File.ReadAllBytes(tmpZipPath);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are logged but not rethrown, and the method returns null.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
            }
            finally
            {
                // Both temporary files are deleted on every path, so only the returned byte array
                // remains.
                if (File.Exists(xmlPath))
                {
                    File.Delete(xmlPath);
                }

                if (File.Exists(tmpZipPath))
                {
                    File.Delete(tmpZipPath);
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }

            return retObj;
        }
        #endregion
    }
}
