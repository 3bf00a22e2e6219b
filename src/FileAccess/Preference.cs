/*
 * Converts preference data between serialized objects, XML files and zip byte arrays, using a work
 * directory on disk for each conversion. Zip input is written under the work path in a subfolder
 * named BACKUP_EXPORT_PREFERENCEFILE_NAME, extracted there, and the XML found inside is renamed,
 * re-encrypted, deserialized or filtered by application ID. checkSecurityLevel decrypts each
 * property value whose security level reaches ENCRYPTION_SECURITY_LV with one key and encrypts it
 * with another, and both ConvertZipByteArrToXmlFile with keys and ConvertXmlFileToZipByteArr route
 * files through it. Outgoing XML is zipped by SaveUseTaskFile_ZIP, which works on GUID-named
 * temporary files and deletes them afterward. Most public methods trace entry and exit, pass
 * SrvcException types on, and wrap other failures in SrvcGeneralException with ERR_GENERAL.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

using xmlReq = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data.ExportReq;
using xmlRes = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data.ExportRes;
using xmlErase = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data.Erase;
using dbSet = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML.Preference.Data;
using System.Collections.Concurrent;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
    /// <summary>
    /// Class for performing File (XML) IO functions for Backup/Restore functionality.
    /// </summary>
    public class Preference : DamXmlSerializer
    {
        #region Constant

        /// <summary>
        /// general error
        /// </summary>
        private const string ERR_GENERAL = "general error.";
        /// <summary>
        /// "No xml message"
        /// </summary>
        private const string ERR_NOXMLMESSAGE = "XML file doesn't exist in {0}";
        #endregion

        #region Constructor
        /// <summary>
        /// contracter
        /// </summary>
        public Preference()
        {
            // Only writes a start trace tagged with this type and INFOMATION_XML_FILE_NAME; the
            // instance keeps no state of its own, so any method may be called in any order.
            SrvcTrace.TraceStart(typeof(Preference), Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }
        #endregion

        #region ConvertBinToDamPreferenceSet
        /// <summary>
        /// バイト配列→xmlに変換する
        /// </summary>
        /// <param name="i_data">バイト配列</param>
        /// <returns>アプリケーション別データ</returns>
        public dbSet.DamPreferenceSet ConvertBinToDamPreferenceSet(byte [] i_data)
        {
            // A new instance is passed by ref so Deserialize can fill or replace it; the caller
            // gets whatever the reference holds afterward.
            dbSet.DamPreferenceSet exportResPrefData = new dbSet.DamPreferenceSet();

            this.Deserialize(i_data, ref exportResPrefData);

            return exportResPrefData;
        }
        #endregion

        #region ConvertBinToPreferenceData
        /// <summary>
        /// バイト配列→xmlに変換する
        /// </summary>
        /// <param name="i_data">バイト配列</param>
        /// <returns>アプリケーション別データ</returns>
        public dbSet.PreferenceData ConvertBinToPreferenceData(byte [] i_data)
        {
            // Same pattern as ConvertBinToDamPreferenceSet, but the bytes are read as a single
            // PreferenceData rather than a set.
            dbSet.PreferenceData exportResData_PrefData = new dbSet.PreferenceData();

            this.Deserialize(i_data, ref exportResData_PrefData);

            return exportResData_PrefData;
        }
        #endregion

        #region ConvertPreferenceDataToBin
        /// <summary>
        /// xml→バイト配列に変換する
        /// </summary>
        /// <param name="i_data">設定データ</param>
        /// <returns>アプリケーション別データ</returns>
        public byte[] ConvertPreferenceDataToBin(dbSet.PreferenceData i_data)
        {
            // Stays null only if Serialize throws before the buffer is created; the exception then
            // goes to the caller unwrapped.
            byte[] buf = null;

            using (Stream xmlMem = this.Serialize<dbSet.PreferenceData>(i_data))
            {
                // The buffer is sized from the stream's Length, and one Read copies it; the using
                // block disposes the stream afterward.
                buf = new byte[xmlMem.Length];
                xmlMem.Read(buf, 0, buf.Length);
            }

            return buf;
        }
        #endregion

        #region ConvertPreferenceData_EraseToBin
        /// <summary>
        /// xml→バイト配列に変換する
        /// </summary>
        /// <param name="i_data">設定データ</param>
        /// <returns>アプリケーション別データ</returns>
        public byte[] ConvertPreferenceData_EraseToBin(xmlErase.PreferenceData i_data)
        {
            // Same serialize-then-copy steps as ConvertPreferenceDataToBin, applied to the Erase
            // variant of PreferenceData.
            byte[] buf = null;

            using (Stream xmlMem = this.Serialize<xmlErase.PreferenceData>(i_data))
            {
                buf = new byte[xmlMem.Length];
                xmlMem.Read(buf, 0, buf.Length);
            }

            return buf;
        }
        #endregion

        #region ConvertPreferenceData_ExportReqToBin
        /// <summary>
        /// xml→バイト配列に変換する
        /// </summary>
        /// <param name="i_data">設定データ</param>
        /// <returns>アプリケーション別データ</returns>
        public byte[] ConvertPreferenceData_ExportReqToBin(xmlReq.PreferenceData i_data)
        {
            // Same serialize-then-copy steps, applied to the export request variant of
            // PreferenceData.
            byte[] buf = null;

            using (Stream xmlMem = this.Serialize<xmlReq.PreferenceData>(i_data))
            {
                buf = new byte[xmlMem.Length];
                xmlMem.Read(buf, 0, buf.Length);
            }

            return buf;
        }
        #endregion

        #region ConvertPreferenceData_XmlToExportRes
        /// <summary>
        /// xmlファイル→設定データに変換する
        /// </summary>
        /// <param name="i_xmlPath">XMLファイル保存先</param>
        /// <returns>設定データ</returns>
        public xmlRes.PreferenceData ConvertPreferenceData_XmlToExportRes(string i_xmlPath)
        {
            // When the file does not exist, this empty instance is returned as is, so callers get
            // an object with default members rather than null or an exception.
            xmlRes.PreferenceData dbPrefData = new xmlRes.PreferenceData();

            if (File.Exists(i_xmlPath))
            {
                using (FileStream fs = new FileStream(i_xmlPath, FileMode.Open))
                {
                    this.Deserialize(fs, ref dbPrefData);
                }
            }

            return dbPrefData;
        }
        #endregion

        #region ConvertZipByteArrToXmlFile
        /// <summary>
        ///　指定されたzip圧縮されたバイト列をxmlファイルに変換
        /// </summary>
        /// <param name="i_prefData">zip圧縮されたバイト列</param>
        /// <param name="i_workPath">展開先</param>
        /// <returns>xmlファイルパス</returns>
        public string ConvertZipByteArrToXmlFile(byte[] i_prefData, string i_workPath)
        {
            // Entry and exit traces bracket the whole method; the finally block writes the exit
            // trace on success and on every thrown exception.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            string xmlFilePath = string.Empty;
            
            try
            {
                // With null data or an empty work path nothing is written and an empty string is
                // returned, so callers must check for an empty path.
                if (i_prefData != null && !string.IsNullOrEmpty(i_workPath))
                {
                    Utility utility = new Utility();
                    // Both the zip and its extracted contents live in one subfolder of the work
                    // path; for a work path W and name N the zip becomes W\N\N plus EXTENSION_ZIP
                    // and the XML ends up as W\N\N plus EXTENSION_XML.
                    string extractDir = System.IO.Path.Combine(i_workPath, FileAccess.Constants.BACKUP_EXPORT_PREFERENCEFILE_NAME);
                    // 適用タスクファイル用のzip
                    string zipFilePath = System.IO.Path.Combine(extractDir, FileAccess.Constants.BACKUP_EXPORT_PREFERENCEFILE_NAME + FileAccess.Constants.EXTENSION_ZIP);

                    utility.SaveFileEx(i_prefData, zipFilePath);
                    utility.FileExtract(zipFilePath, extractDir);
                    // The search covers subfolders too, so an XML nested anywhere inside the
                    // archive is found; the zip itself is excluded because only the XML extension
                    // is matched.
                    string[] xmlFile = Directory.GetFiles(extractDir, FileAccess.Constants.WILDSTR + FileAccess.Constants.EXTENSION_XML, SearchOption.AllDirectories);
                    if (xmlFile == null || xmlFile.Length == 0)
                    {
                        throw new SrvcGeneralException(ModuleErrId.FileAccess, FileAccess.ApiCode.Preference.ConvertZipByteArrToXmlFile, "Preference zip is Empty");
                    }
                    string refFilePath = System.IO.Path.Combine(extractDir, FileAccess.Constants.BACKUP_EXPORT_PREFERENCEFILE_NAME + FileAccess.Constants.EXTENSION_XML);
                    // Only the first match is used and renamed to the fixed name, so callers can
                    // open the result without knowing the name stored in the archive; the
                    // extracted folder is left in place so the returned path stays valid.
                    File.Move(xmlFile[0], refFilePath);
                    xmlFilePath = refFilePath;
                }

                return xmlFilePath;
            }
            catch (SrvcException ex)
            {
                // Exceptions of SrvcException type, such as one thrown by this method, are traced
                // and rethrown unchanged.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Any other failure, for example from saving, extracting or moving, is traced and
                // wrapped with ERR_GENERAL, keeping the original as the inner exception.
                throw new SrvcGeneralException(Common.Definition.ModuleId.FileAccess, FileAccess.ApiCode.Preference.ConvertZipByteArrToXmlFile, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        ///　指定されたzip圧縮されたバイト列をxmlファイルに変換
        /// </summary>
        /// <param name="i_prefData">zip圧縮されたバイト列</param>
        /// <param name="i_workPath">展開先</param>
        /// <param name="i_decCode">復号用キー</param>
        /// <param name="i_encCode">暗号用キー</param>
        /// <returns>xmlファイルパス</returns>
        public string ConvertZipByteArrToXmlFile(byte[] i_prefData, string i_workPath, string i_decCode, string i_encCode)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            string xmlFilePath = string.Empty;

            try
            {
                // Unlike the two-argument overload, both keys are required; if either is null or
                // empty the method writes nothing and returns an empty string.
                if (i_prefData != null && !string.IsNullOrEmpty(i_workPath) && !string.IsNullOrEmpty(i_decCode) && !string.IsNullOrEmpty(i_encCode))
                {
                    Utility utility = new Utility();
                    string extractDir = System.IO.Path.Combine(i_workPath, FileAccess.Constants.BACKUP_EXPORT_PREFERENCEFILE_NAME);
                    // 適用タスクファイル用のzip
                    string zipFilePath = System.IO.Path.Combine(extractDir, FileAccess.Constants.BACKUP_EXPORT_PREFERENCEFILE_NAME + FileAccess.Constants.EXTENSION_ZIP);

                    // Saving, extracting and searching follow the same steps and paths as the
                    // two-argument overload.
                    utility.SaveFileEx(i_prefData, zipFilePath);
                    utility.FileExtract(zipFilePath, extractDir);
                    string[] xmlFile = Directory.GetFiles(extractDir, FileAccess.Constants.WILDSTR + FileAccess.Constants.EXTENSION_XML, SearchOption.AllDirectories);
                    if (xmlFile == null || xmlFile.Length == 0)
                    {
                        throw new SrvcGeneralException(ModuleErrId.FileAccess, FileAccess.ApiCode.Preference.ConvertZipByteArrToXmlFile, "Preference zip is Empty");
                    }
                    try
                    {
                        string refFilePath = System.IO.Path.Combine(extractDir, FileAccess.Constants.BACKUP_EXPORT_PREFERENCEFILE_NAME + FileAccess.Constants.EXTENSION_XML);
                        // checkSecurityLevel writes the re-encrypted document to the fixed path
                        // when at least one value changed, and otherwise moves the extracted file
                        // there, so in both cases the result sits at refFilePath.
                        checkSecurityLevel(xmlFile[0], refFilePath, i_decCode, i_encCode); //xmlファイルセキュリティレベルチェック
                        xmlFilePath = refFilePath;
                    }
                    catch (SrvcEncryptionException)
                    {
                        // A decryption or encryption failure is replaced with a new
                        // SrvcEncryptionException carrying this method's API code and a fixed
                        // message; the original exception is not attached.
                        throw new SrvcEncryptionException(ModuleErrId.FileAccess, FileAccess.ApiCode.Preference.ConvertZipByteArrToXmlFile, "Preference File Decrypt Error");
                    }
                    catch (Exception)
                    {
                        // Any other failure inside the re-encryption step becomes a
                        // SrvcGeneralException with a fixed message, again without the original as
                        // inner exception.
                        throw new SrvcGeneralException(ModuleErrId.FileAccess, FileAccess.ApiCode.Preference.ConvertZipByteArrToXmlFile, "Preferene Xml File Create Error");
                    }
                }
                return xmlFilePath;
            }
            catch (SrvcException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(Common.Definition.ModuleId.FileAccess, FileAccess.ApiCode.Preference.ConvertZipByteArrToXmlFile, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 指定されたXMLファイルのseedをzip圧縮し,わかり辛いファイル名に変更する
        /// </summary>
        /// <param name="i_xmlFilePath">配布するXMLファイルパス</param>
        /// <param name="i_workPath">作業パス</param>
        /// <param name="i_decCode">復号用キー(XMLファイルがDAMの共通鍵で暗号化されているときは'null''empty')</param>
        /// <param name="i_encCode">暗号用キー(XMLファイルを暗号化しないときは'null''empty')</param>
        /// <returns>zip</returns>
        public byte[] ConvertXmlFileToZipByteArr(string i_xmlFilePath, string i_workPath, string i_decCode, string i_encCode)
        {
            // Returns null when the file is missing or when the work path or either key is null or
            // empty.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            byte[] buff = null;
            string zipFilePath = string.Empty;
            Utility utility = new Utility();

            try
            {
                if (File.Exists(i_xmlFilePath) && !string.IsNullOrEmpty(i_workPath) && !string.IsNullOrEmpty(i_decCode) && !string.IsNullOrEmpty(i_encCode))
                {
                    // Source and save paths are the same file, so when a value is re-encrypted the
                    // XML on disk is overwritten before it is zipped; the caller's file changes as
                    // a side effect.
                    checkSecurityLevel(i_xmlFilePath, i_xmlFilePath, i_decCode, i_encCode); //xmlファイルセキュリティレベルチェック
                    // A new GUID names the zip, so repeated calls in the same work path do not
                    // collide.
                    zipFilePath = System.IO.Path.Combine(i_workPath, System.Guid.NewGuid().ToString() + FileAccess.Constants.EXTENSION_ZIP);

                    using (ZipArchive zip = new ZipArchive(zipFilePath))
                    {
                        zip.AddFile(i_xmlFilePath);
                        zip.Save();
                    }
                    // Read after the using block has disposed the archive, so the bytes reflect
                    // the saved zip.
                    buff = File.ReadAllBytes(zipFilePath);
                }

                return buff;
            }
            catch (SrvcException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(Common.Definition.ModuleId.FileAccess, FileAccess.ApiCode.Preference.ConvertXmlFileToZipByteArr, ERR_GENERAL, ex);
            }
            finally
            {
                // The temporary zip is deleted on success and on failure; the XML file itself is
                // never deleted here.
                if (File.Exists(zipFilePath))
                {
                    File.Delete(zipFilePath);
                }
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        /// <summary>
        /// セキュリティレベルが暗号化対象の値を復号用キーで復号し,暗号用キーで暗号化して保存する
        /// </summary>
        /// <param name="i_filePath">配布するXMLファイルパス</param>
        /// <param name="i_savePath">暗号化したファイルの保存先(上書不可)</param>
        /// <param name="i_decCode">復号用キー(XMLファイルがDAMの共通鍵で暗号化されているときは'null''empty')</param>
        /// <param name="i_encCode">暗号用キー(XMLファイルを暗号化しないときは'null''empty')</param>
        private void checkSecurityLevel(string i_filePath, string i_savePath, string i_decCode, string i_encCode)
        {
            // Private helper; errors are traced and rethrown as they are, leaving wrapping to the
            // public callers.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            try
            {
                XmlDocument doc = new XmlDocument();
                // Without a resolver the loader does not fetch external DTDs or entities
                // referenced by the file.
                doc.XmlResolver = null;
                doc.Load(i_filePath);
                // Matches the security level tag at any depth, so every such element in the
                // document is checked, not just top-level ones.
                XmlNodeList securityNodes = doc.GetElementsByTagName(Constants.PREFERNCE_TAGNAME_SECURITYLEVEL);
                bool chgSecurity = false;

                if (securityNodes != null && securityNodes.Count > 0)
                {
                    // Keys are derived only when at least one security level tag exists; a file
                    // without such tags never touches the key codes.
                    byte[] decKey = null;
                    AESCrawler.GetKey(i_decCode, out decKey); //入力された復号用キーからバイト配列を作成
                    byte[] encKey = null;
                    AESCrawler.GetKey(i_encCode, out encKey); //入力された暗号用キーからバイト配列を作成
                    for (int securityCnt = 0; securityCnt < securityNodes.Count; securityCnt++)
                    {
                        int secLV = 0;
                        // An empty text or one that is not a valid integer leaves secLV at 0, so
                        // such a node is converted only if ENCRYPTION_SECURITY_LV is 0 or lower.
                        if (!string.IsNullOrEmpty(securityNodes[securityCnt].InnerText))
                        {
                            int.TryParse(securityNodes[securityCnt].InnerText, out secLV);
                        }
                        if (secLV >= Common.Definition.Definition.ENCRYPTION_SECURITY_LV)
                        {//暗号化
                            // Only the element immediately after the security level node is
                            // treated as its value, and its name is compared without regard to
                            // case; a missing or differently named sibling is skipped silently.
                            XmlNode nextNode = securityNodes[securityCnt].NextSibling;
                            if (nextNode != null && string.Compare(nextNode.Name, Constants.PREFERNCE_TAGNAME_PROPERTYVALUE, true) == 0)
                            {
                                chgSecurity = true;
                                // Each qualifying value is decrypted with decKey and re-encrypted
                                // with encKey; for three security nodes whose texts are empty,
                                // non-numeric and at or above the threshold with a value sibling,
                                // only the third value is rewritten.
                                string plainValue = AESCrawler.Decrypt(nextNode.InnerText, decKey); //復号
                                nextNode.InnerText = AESCrawler.Encrypt(plainValue, encKey);  //暗号
                            }
                        }
                    }
                }
                // Saving happens only if something changed; otherwise the original file is moved
                // unaltered, which also leaves nothing at the old path when the two paths differ.
                if (chgSecurity)
                {//security属性の変換(暗号or復号)を行った時
                    doc.Save(i_savePath);
                }
                else
                {//変換を行っていない時
                    File.Move(i_filePath, i_savePath);
                }
                doc = null;
            }
            catch (SrvcEncryptionException)
            {
                // Encryption errors pass through without an extra trace entry, while all other
                // failures are traced before rethrow.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }
        

        #region AddPreferenceXmlSeed
        /// <summary>
        /// 設定XMLファイルの配布をしないものにseedタグを付加してバイト配列に変換する
        /// </summary>
        /// <param name="i_xmlPath">設定XMLファイルパス</param>
        /// <param name="i_seed">seed</param>
        /// <returns>バイト配列</returns>
        public byte[] AddPreferenceXmlSeed(string i_xmlPath, string i_seed)
        {
            // Returns null when SaveUseTaskFile_ZIP fails, since that method swallows its own
            // exceptions.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            byte[] outBuf = null;

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(i_xmlPath);

                // The tag constant is used as an XPath relative to the document node, so it
                // matches only when it names the document's root element; if not, the document is
                // written out unchanged.
                System.Xml.XmlNode rootNode = doc.SelectSingleNode(Constants.PREFERNCE_TAGNAME_PREFERENCEDATA);

                if (rootNode != null)
                {
                    System.Xml.XmlNode seedNode = rootNode.SelectSingleNode(Constants.PREFERNCE_TAGNAME_SEED);
                    System.Xml.XmlElement seedElement = null;

                    // A missing seed element is created and placed before the root's first child;
                    // if the root has no children, InsertBefore with a null reference appends it
                    // instead.
                    if (seedNode == null)
                    {//seedがない時
                        seedElement = doc.CreateElement(Constants.PREFERNCE_TAGNAME_SEED);
                        seedElement.InnerText = i_seed;
                        seedElement.SetAttribute(Constants.PREFERNCE_ATTRIBUTENAME_ENCRIPTED, Constants.VALUE_TRUE);

                        XmlNode firstChild = rootNode.FirstChild;
                        rootNode.InsertBefore(seedElement, firstChild);
                    }
                    else
                    {//seedが存在する場合
                        // An existing seed element keeps its position and has its text replaced,
                        // so calling this twice leaves only one seed with the latest value.
                        seedElement = (XmlElement)seedNode;
                        seedElement.InnerText = i_seed;
                        seedElement.SetAttribute(Constants.PREFERNCE_ATTRIBUTENAME_ENCRIPTED, Constants.VALUE_TRUE);
                    }
                }

                // The document is written to memory rather than back to the file, leaving the XML
                // at i_xmlPath unchanged.
                using (MemoryStream mstrm = new MemoryStream())
                {
                    // XmlWriterSettingsの作成
                    XmlWriterSettings xmlWriterSet = new XmlWriterSettings();
                    // BOM無でUTF-8で出力する
                    xmlWriterSet.Encoding = new UTF8Encoding(false);
                    // XmlWriterの作成
                    using (XmlWriter xw = System.Xml.XmlWriter.Create(mstrm, xmlWriterSet))
                    {
                        // XmlDocumentの内容をXmlWriterで出力する
                        doc.Save(xw);
                        // The byte array is taken only after the writer's using block ends,
                        // because disposing the writer flushes its buffered output into the memory
                        // stream.
                        doc = null;
                    }

                    // The zip is built in the XML's own directory, with GUID-named temporary files
                    // that SaveUseTaskFile_ZIP removes afterward.
                    byte[] buf = mstrm.ToArray();
                    
                    // xmlと同じ場所にzipを生成
                    outBuf = SaveUseTaskFile_ZIP(buf, System.IO.Path.GetDirectoryName(i_xmlPath));
                }

                return outBuf;
            }
            catch (SrvcEncryptionException)
            {
                // Encryption errors and all others are rethrown as they are; unlike most public
                // methods here, nothing is wrapped in SrvcGeneralException.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region SaveArchivedPrefFileToTemp
        /// <summary>
        /// アーカイブされた設定ファイルバイト列をXMLに出力してファイルパスを取得する
        /// </summary>
        /// <param name="i_data">入力バイト列</param>
        /// <returns>ファイルパス</returns>
        public string SaveArchivedPrefFileToTemp(byte[] i_data)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            try
            {
                string destFile = string.Empty;
                string destPath = string.Empty;
                // The GUID format comes from GUID_CREATE_FORME, giving each call a distinct zip
                // name.
                string tmp = System.Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME) + Constants.EXTENSION_ZIP;

                Utility utility = new Utility();
                // SaveFileToTemp fills both destFile and destPath by ref; only destPath is
                // returned and destFile is discarded.
                utility.SaveFileToTemp(i_data, tmp, ref destFile, ref destPath);

                return destPath;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                // Every exception is wrapped, including SrvcException types, so callers always get
                // SrvcGeneralException with this overload's API code.
                throw new SrvcGeneralException(Common.Definition.ModuleId.FileAccess, FileAccess.ApiCode.Preference.SaveArchivedPrefFileToTemp_byte, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// アーカイブされた設定ファイル*Streamイメージ*をXMLに出力してファイルパスを取得する
        /// </summary>
        /// <param name="i_data">入力バイト列</param>
        /// <returns>ファイルパス</returns>
        public string SaveArchivedPrefFileToTemp(Stream i_data)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            try
            {
                // The buffer is sized from Length, which needs a seekable stream, and one Read
                // fills it starting at the stream's current position.
                byte[] buff = new byte[i_data.Length];
                i_data.Read(buff, 0, buff.Length);

                // Failures inside the byte overload arrive already wrapped and are wrapped again
                // here with the stream overload's API code.
                return SaveArchivedPrefFileToTemp(buff);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(Common.Definition.ModuleId.FileAccess, FileAccess.ApiCode.Preference.SaveArchivedPrefFileToTemp_stream, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region SaveUseTaskFile
        /// <summary>
        /// 指定されたファイルを保存する
        /// </summary>
        /// <param name="i_data">ファイルデータ</param>
        /// <param name="i_filepath">保存ファイル名（フルパス）</param>
        /// <returns>true:成功,false:失敗</returns>
        public bool SaveUseTaskFile(byte[] i_data, string i_filepath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            // Returns false when data is null or when saving throws; the exception is only traced,
            // so callers learn of failure only from the return value.
            bool isRet = false;

            try
            {
                if (i_data != null)
                {
                    Utility utility = new Utility();
                    utility.SaveFileEx(i_data, i_filepath);

                    isRet = true;
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }

            return isRet;
        }
        #endregion

        #region SaveUseTaskFile_ZIP
        /// <summary>
        /// 指定されたファイルを圧縮後、配布する(適用タスクファイル用)
        /// </summary>
        /// <param name="i_data">アプリケーションファイルデータ</param>
        /// <param name="i_dirpath">作成先ディレクトリ</param>
        /// <returns>圧縮ファイルのバイト列</returns>
        public byte[] SaveUseTaskFile_ZIP(byte[] i_data, string i_dirpath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());

            // Null is returned when the data is null or when any step fails, because exceptions
            // are traced here and not rethrown.
            byte[] ret = null;

            string zipPath = string.Empty;
            string xmlPath = string.Empty;

            try
            {
                // Zip and XML get two different GUIDs, so the XML stored in the archive carries a
                // random file name rather than one taken from the data.
                zipPath = System.IO.Path.Combine(i_dirpath, System.Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME) + Constants.EXTENSION_ZIP);
                xmlPath = System.IO.Path.Combine(i_dirpath, System.Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME) + Constants.EXTENSION_XML);

                if (i_data != null)
                {
                    Utility utility = new Utility();
                    utility.SaveFileEx(i_data, xmlPath);

                    // The zip step runs only if the save actually produced the file.
                    if (File.Exists(xmlPath))
                    {
                        using (ZipArchive zip = new ZipArchive(zipPath))
                        {
                            zip.AddFile(xmlPath);

                            zip.Save();

                            // The bytes are read inside the using block, after Save has written
                            // the archive to zipPath.
                            ret = File.ReadAllBytes(zipPath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
            }
            finally
            {
                // Both temporary files are deleted whether or not zipping succeeded, so nothing is
                // left in the target directory.
                if (File.Exists(xmlPath))
                {
                    File.Delete(xmlPath);
                }
                if (File.Exists(zipPath))
                {
                    File.Delete(zipPath);
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }

            return ret;
        }
        #endregion

        #region GetAppIdListFromZipArr
        /// <summary>
        /// 設定XMLからAppIDのリストを取得する
        /// </summary>
        /// <param name="i_data">設定XML(圧縮前)データ</param>
        /// <param name="i_workPath">\BackupExportPreference\</param>
        /// <returns>List(AppID)</returns>
        public List<string> GetAppIdListFromZipArr(byte[] i_data, string i_workPath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());

            List<string> ret = new List<string>();
            Utility utility = new Utility();

            // These argument checks run before the try block, so their exceptions are neither
            // traced as errors nor followed by the work-folder cleanup.
            if (i_data == null)
            {
                throw new SrvcGeneralException(ModuleErrId.FileAccess, ApiCode.Preference.GetAppIdListFromZipArr, "Preference Data is null");
            }
            if (string.IsNullOrEmpty(i_workPath))
            {
                throw new SrvcGeneralException(ModuleErrId.FileAccess
                        , ApiCode.Configuration.GetAppIdListFromZipArr, "Work Path is null");
            }

            //ディレクトリが存在しない時は生成する
            if (!System.IO.Directory.Exists(i_workPath))
            {
                // Creating the folder lets SaveFileEx write the zip beneath a fresh work path.
                System.IO.Directory.CreateDirectory(i_workPath);
            }

            try
            {
                string extractDir = System.IO.Path.Combine(i_workPath, Constants.BACKUP_EXPORT_PREFERENCEFILE_NAME);
                string zipFilePath = System.IO.Path.Combine(extractDir, Constants.BACKUP_EXPORT_PREFERENCEFILE_NAME + Constants.EXTENSION_ZIP);

                // Uses the same work-path layout as ConvertZipByteArrToXmlFile.
                utility.SaveFileEx(i_data, zipFilePath);
                utility.FileExtract(zipFilePath, extractDir);


                string[] srcFile = System.IO.Directory.GetFiles(extractDir, Constants.WILDSTR + Constants.EXTENSION_XML, System.IO.SearchOption.AllDirectories);
                // The archive must hold exactly one XML file; zero or several are rejected as
                // invalid data.
                if (srcFile == null || srcFile.Length != 1)
                {
                    throw new SrvcGeneralException(ModuleErrId.FileAccess, ApiCode.Preference.GetAppIdListFromZipArr, "Preference Data is Error");
                }

                if (File.Exists(srcFile[0]))
                {
                    xmlRes.PreferenceData exportResData_PrefData = new xmlRes.PreferenceData();
                    using (FileStream fs = new FileStream(srcFile[0], FileMode.Open))
                    {
                        // The file is read as the export response variant of PreferenceData, whose
                        // entries hold Root arrays with AppID values.
                        this.Deserialize<xmlRes.PreferenceData>(fs, ref exportResData_PrefData);
                    }

                    if (exportResData_PrefData != null && exportResData_PrefData.PreferenceEntry != null)
                    {
                        foreach (xmlRes.PreferenceEntry entry in exportResData_PrefData.PreferenceEntry)
                        {
                            if (entry != null)
                            {
                                if (entry.Root != null && 0 < entry.Root.Length)
                                {
                                    foreach (xmlRes.Root root in entry.Root)
                                    {
                                        if (root != null)
                                        {
                                            // IDs are trimmed before both the duplicate check and
                                            // the add, so " A", "A " and "B" produce the list A, B
                                            // in order of first appearance; null or empty IDs are
                                            // skipped, while an ID of only spaces is added as an
                                            // empty string.
                                            if (!string.IsNullOrEmpty(root.AppID) && !ret.Contains(root.AppID.Trim()))
                                            {
                                                ret.Add(root.AppID.Trim());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return ret;
            }
            catch (SrvcException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(Common.Definition.ModuleId.FileAccess, FileAccess.ApiCode.Preference.GetAppIdListFromZipArr, ERR_GENERAL, ex);
            }
            finally
            {
                //workフォルダ\BackupExportPreference内部を削除する
                utility.TmpRemove(i_workPath);

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region CheckEntryExistence
        /// <summary>
        /// 設定XMLにPreferenceEntryが存在するかチェックする
        /// </summary>
        /// <param name="i_xmlFilePath">設定XMLファイルパス</param>
        /// <returns>true:存在する,false:存在しない</returns>
        public bool CheckEntryExistence(string i_xmlFilePath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            bool ret = false;

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                // Any load or parse failure, including a missing file, is wrapped in
                // SrvcGeneralException rather than returning false.
                doc.Load(i_xmlFilePath);

                // Elements with this tag are counted at any depth, so one anywhere in the document
                // makes the result true.
                XmlNodeList list = doc.GetElementsByTagName(FileAccess.Constants.PREFERNCE_TAGNAME_PREFERENCEENTRY);

                if (list != null && list.Count != 0)
                {
                    ret = true;
                }

                return ret;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(Common.Definition.ModuleId.FileAccess, FileAccess.ApiCode.Preference.CheckEntryExistence, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }
        #endregion

        #region DelNoDistributeAppInfo
        /// <summary>
        /// 設定XMLに存在するルート情報のうち、配布対象のアプリケーションIDのみ抽出したXMLを作成する
        /// </summary>
        /// <param name="i_zipData">設定XML(圧縮)データ</param>
        /// <param name="i_distAppIDList">配布対象アプリケーションIDリスト</param>
        /// <param name="i_workPath">\BackupExportPreference\</param>
        /// <returns>圧縮後データ</returns>
        public byte[] DelNoDistributeAppInfo(byte[] i_zipData, List<string> i_distAppIDList, string i_workPath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceInString());
            byte[] ret = null;
            Utility utility = new Utility();

            // Only the work path is checked before the try block; null data or a null ID list
            // instead leads to a null return.
            if (string.IsNullOrEmpty(i_workPath))
            {
                throw new SrvcGeneralException(ModuleErrId.FileAccess
                        , ApiCode.Preference.DelNoDistributeAppInfo, "Work Path is null");
            }

            //ディレクトリが存在しない時は生成する
            if (!System.IO.Directory.Exists(i_workPath))
            {
                System.IO.Directory.CreateDirectory(i_workPath);
            }

            try
            {
                if (i_zipData != null && i_distAppIDList != null)
                {
                    string extractDir = System.IO.Path.Combine(i_workPath, Constants.BACKUP_EXPORT_PREFERENCEFILE_NAME);
                    string zipFilePath = System.IO.Path.Combine(extractDir, Constants.BACKUP_EXPORT_PREFERENCEFILE_NAME + Constants.EXTENSION_ZIP);

                    utility.SaveFileEx(i_zipData, zipFilePath);
                    utility.FileExtract(zipFilePath, extractDir);

                    // As in GetAppIdListFromZipArr, exactly one XML file must come out of the
                    // archive.
                    string[] srcFile = System.IO.Directory.GetFiles(extractDir, Constants.WILDSTR + Constants.EXTENSION_XML, System.IO.SearchOption.AllDirectories);
                    if (srcFile == null || srcFile.Length != 1)
                    {
                        throw new SrvcGeneralException(ModuleErrId.FileAccess, ApiCode.Preference.DelNoDistributeAppInfo, "Preference Data is Error");
                    }

                    if (File.Exists(srcFile[0]))
                    {
                        xmlRes.PreferenceData src_PrefData = new xmlRes.PreferenceData();
                        using (FileStream fs = new FileStream(srcFile[0], FileMode.Open))
                        {
                            this.Deserialize<xmlRes.PreferenceData>(fs, ref src_PrefData);
                        }

                        if (src_PrefData != null && src_PrefData.PreferenceEntry != null)
                        {
                            // A new document is built instead of editing the source; only
                            // SchemaVersion is copied from the root, and other root-level members
                            // keep their defaults.
                            xmlRes.PreferenceData dst_PrefData = new xmlRes.PreferenceData();
                            dst_PrefData.SchemaVersion = src_PrefData.SchemaVersion;
                            List<xmlRes.PreferenceEntry> dst_Entry = new List<xmlRes.PreferenceEntry>();
                            foreach (xmlRes.PreferenceEntry entry in src_PrefData.PreferenceEntry)
                            {
                                if (entry != null)
                                {
                                    xmlRes.PreferenceEntry prefEntry = new xmlRes.PreferenceEntry();
                                    // UserInfo is carried over by reference, and kept Root objects
                                    // are the same instances as in the source, not copies.
                                    prefEntry.UserInfo = entry.UserInfo;
                                    List<xmlRes.Root> dst_Route = new List<xmlRes.Root>();

                                    if (entry.Root != null)
                                    {
                                        foreach (xmlRes.Root root in entry.Root)
                                        {
                                            if (root != null)
                                            {
                                                // Matching trims the root's AppID but compares it to
                                                // the list with exact, case-sensitive string
                                                // equality, so list entries must already be trimmed.
                                                if (!string.IsNullOrEmpty(root.AppID) && i_distAppIDList.Contains(root.AppID.Trim()))
                                                {
                                                    dst_Route.Add(root);
                                                }
                                            }
                                        }
                                    }
                                    // An entry whose roots were all filtered out is dropped
                                    // entirely; with list A, an entry holding A and B keeps only
                                    // A, and an entry holding only C disappears.
                                    if (dst_Route.Count > 0)
                                    {
                                        prefEntry.Root = dst_Route.ToArray();
                                        dst_Entry.Add(prefEntry);
                                    }
                                }
                            }

                            // When no entry survives, PreferenceEntry is left at the new object's
                            // default and the output holds only the root with its schema version.
                            if (dst_Entry.Count > 0)
                            {
                                dst_PrefData.PreferenceEntry = dst_Entry.ToArray();
                            }

                            using (Stream xmlMem = this.Serialize<xmlRes.PreferenceData>(dst_PrefData))
                            {
                                byte[] buf = new byte[xmlMem.Length];
                                xmlMem.Read(buf, 0, buf.Length);

                                // 新しいデータのxmlを作成
                                ret = this.SaveUseTaskFile_ZIP(buf, i_workPath);
                            }
                        }
                    }
                }

                // Null when the zip data or ID list is null, when the deserialized data has no
                // entries, or when zipping fails.
                return ret;
            }
            catch (SrvcException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(Common.Definition.ModuleId.FileAccess, FileAccess.ApiCode.Preference.DelNoDistributeAppInfo, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.VERBOSE, SrvcTrace.TraceOutString());
            }
        }
        #endregion
    }

}
