/*
 * Imports a JAR application package into the archive store, and also exports, removes and inspects
 * stored packages and reads two XML lists of application IDs. Import writes the bytes to a
 * temporary folder and checks the extension. readJarFile then pulls the manifest and EULA data out
 * of the JAR, and readApplicationManifest turns the manifest into a model. That model is either an
 * existing licence record or a new one, and it carries the status Import acts on: it saves a new
 * archive, replaces the stored one, or saves nothing. AnalyzeIncludeEula reuses Export and the
 * same manifest reader on a fresh temporary copy. Every path that creates a temporary folder
 * removes it in a finally block.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;

using Selnevel.ManagementConsole.Archive;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.FileUtils;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
    /// <summary>
    /// ファイルアクセスレイヤのApplication API実装クラス
    /// </summary>
    /// <remarks>
    /// DAM、ASM、Log等の機能からファイルアクセスレイヤのAPIにアクセスする際の入り口の部分を実装する。
    /// </remarks>
    public class Application
    {
        /// <summary>
        /// Fixed messages passed to the exceptions thrown by the API methods below.
        /// </summary>
        private const String ERR_MSG_PRAMNULL = "parameter is null!";
        private const String ERR_MSG_USER = "USERID <= 0";
        private const String ERR_XML = "Closed XML ReadError !!";
        private const String ERR_GENERAL = "general error.";
        
        /// <summary>
        /// Element names matched by EnumDisableApplicationId while it walks the information XML.
        /// </summary>
        private const String APPID = "ApplicationId";
        private const String DISABLEAPPID = "DisableApplicationId";
        
        private const String ERR_FILENOTFOUND = "file not found.";

		/// <summary>
        /// Application クラスの新しいインスタンスを初期化します。
        /// </summary>
		public Application()
		{
			// Each new instance calls SrvcTrace.TraceStart with this type and the information XML
			// file name, before any API method runs.
			SrvcTrace.TraceStart(typeof(Application), Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);				
		}

        /// <summary>
        /// アプリJARファイルのインポート処理をします。
        /// </summary>
        /// <remarks>
        /// <para>JARファイルのインポート処理をします。</para>
        /// </remarks>
        /// <param name="i_data">ファイルデータ</param>
        /// <param name="i_filePath">インポートするファイルのファイルパス</param>
        /// <param name="i_userID">アプリケーションユーザのID</param>
        /// <param name="o_applications">アプリケーション情報のリスト</param>
        /// <returns>
        /// 処理状態
        /// </returns>
        public ImportResult Import(byte[] i_data, string i_filePath, long i_userID,
                        out List<DataAccess.Model.Application> o_applications)
        {
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
			//
			// 引数のチェック.
			//
			if (i_data == null || i_data.Length.Equals(0))
			{
				throw new SrvcInvalidParametertException(Application.ERR_MSG_PRAMNULL);
			}
			if (String.IsNullOrEmpty(i_filePath))
			{
				throw new SrvcInvalidParametertException(Application.ERR_MSG_PRAMNULL);
			}
			if (i_userID <= 0)
			{
				throw new SrvcInvalidParametertException(Application.ERR_MSG_USER);
			}

			// The result starts as Success and is overwritten only by the extension check or by
			// the outcome of the last JAR processed.
			ImportResult result = ImportResult.Success;
            string tempPath = String.Empty;
            string tempFile = string.Empty;
            Utility utility = new Utility();
			
			// The list is assigned before any work, so every returned result comes with a non-null
			// list that stays empty unless a save succeeds.
			o_applications = new List<DataAccess.Model.Application>();

            try
            {
                string extension = Path.GetExtension(i_filePath);
	            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DATA, ">>>>>>>>>> Extention : {0}", extension);
                // The bytes are written to a temporary folder before the extension is checked, and
                // both paths come back through the ref arguments. Because of this, even an
                // InvalidKind import leaves a folder that the finally block removes.
                utility.SaveFileToTemp(i_data, i_filePath, ref tempPath, ref tempFile);

				List<string> jarFiles = new List<string>();

				// The extension check ignores case, so ".JAR" and ".jar" are both accepted. Any
				// other extension skips all reading and returns InvalidKind.
				if (String.Compare(extension, Constants.EXTENSION_JAR, true) == 0)
				{
					// Only the temporary copy is read and archived, never the caller's path, so
					// this list holds at most one entry.
					jarFiles.Add(tempFile);
				}
                else
				{
					result = ImportResult.InvalidKind;
				}

				if (result.Equals(ImportResult.Success))
				{
					// With a single JAR, this ends up holding that JAR's final status: Success,
					// AlreadyExisted turned into Success, InvalidKind, OverMaxCount, or a failure
					// status from reading the JAR.
					ImportResult tempResult = ImportResult.Success;
					foreach (String jarFile in jarFiles)
					{
						DataAccess.Model.Application appInfo = null;
						// appInfo can be set even when tempResult is not Success, for example
						// AlreadyExisted or OverMaxCount. The checks below rely on that.
						tempResult = this.readJarFile(jarFile, Constants.DEFAULT_MODEL_KEY, out appInfo);
						if (appInfo != null)
						{
							// Only these three categories may be imported. Any other category
							// turns even an AlreadyExisted or Success result into InvalidKind, so no
							// archive is removed or saved.
							switch (appInfo.AppType)  
							{
								case MEAPApplicationCategoryType.Normal:
								case MEAPApplicationCategoryType.System:
								case MEAPApplicationCategoryType.LoginService:
									break;
								// Case ELSE
								default:
									tempResult = ImportResult.InvalidKind;					// set return code InvalidKind
									break;
							}
						}
						// On AlreadyExisted the stored archive under the same name is deleted first,
						// and the new file is then saved under that same ArchiveName, which
						// replaces the package.
						if (tempResult.Equals(ImportResult.AlreadyExisted) && appInfo != null && appInfo.ArchiveName != null)
						{
							List<string> tempFiles = new List<string>();
							tempFiles.Add(appInfo.ArchiveName);
							// Removing the old archive and then resetting to Success lets the next
							// block save the new file under the reused ArchiveName.
							utility.RemoveArchivedDocument(tempFiles, Common.Definition.Archive.ARCHIVE_GROUPTYPE_APP);
							tempResult = ImportResult.Success;
							tempFiles.Clear();
						}
						// OverMaxCount and the reading failures skip this block, so nothing is
						// stored and o_applications stays empty.
						if (tempResult.Equals(ImportResult.Success) && appInfo != null)
						{
							// A failed save turns into InvalidKind, and the application is left out
							// of o_applications.
							if (utility.SaveArchivedDocument(jarFile, i_userID, appInfo.ArchiveName, 
								Common.Definition.Archive.ARCHIVE_GROUPTYPE_APP))
							{
								o_applications.Add(appInfo);
							}
							else
							{
								tempResult = ImportResult.InvalidKind;
							}
						}
					}
					result = tempResult;
				}
            }
            catch (SrvcException)
            {
                // A SrvcException from the helpers becomes the Other result instead of being
                // rethrown. Any other exception is traced and wrapped in SrvcGeneralException with
                // the Import_Read code.
                result = ImportResult.Other;
            }
            catch (Exception e)
            {                  
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(Common.Definition.ModuleId.FileAccess,
					ApiCode.Application.Import_Read, Application.ERR_GENERAL, e);
            }
            finally
            {
                // The temporary folder is removed whether the import succeeded, returned a failure
                // status or threw.
                utility.RemoveExtractFolder(tempPath);
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }
            return result;
        }

        /// <summary>
        /// Reads the manifest text and EULA list from a JAR on disk, then maps the manifest through
        /// readApplicationManifest. If the JAR cannot be read, that status is returned and
        /// o_application stays null.
        /// </summary>
        private ImportResult readJarFile(string i_fileName, long i_key, out DataAccess.Model.Application o_application)
        {
            string manifestText = String.Empty;
            o_application = null;
            List<EulaData> appEulaInfoList = null;

            Utility archive_utility = new Utility ();
            ImportResult result = archive_utility.ReadManifestAndEulaData(i_fileName, ref manifestText, out appEulaInfoList);
            if (result.Equals(ImportResult.Success))
            {
                ImportResult tempResult = this.readApplicationManifest(manifestText, i_key, out o_application);

                // The EULA list is attached whenever a model was produced, including for
                // AlreadyExisted and OverMaxCount, so a replaced package carries the new EULA
                // data.
                if (o_application != null && appEulaInfoList != null && appEulaInfoList.Count > 0)
                {
                    o_application.EulaDataList = appEulaInfoList;
                }            
                if (tempResult.Equals(ImportResult.Success))
                {
					result = tempResult;
                
	                // The model's fields are traced only on Success. An AlreadyExisted model is
	                // returned without being traced.
	                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DATA, ">>>>>>>>>> Application >>>>>>>>>>");
	                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DATA, ">>>>>>>>>> ManifestData AppName : {0}", o_application.AppName);
	                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DATA, ">>>>>>>>>> ManifestData AppID : {0}", o_application.ApplicationID);
	                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DATA, ">>>>>>>>>> ManifestData AppVersion : {0}", o_application.AppVersion);
	                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DATA, ">>>>>>>>>> ManifestData DevSpecID : {0}", o_application.DevSpecID);
	                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DATA, ">>>>>>>>>> ManifestData AppType : {0}", o_application.AppType);
	                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.DATA, ">>>>>>>>>> ManifestData ArchiveName : {0}", o_application.ArchiveName);
                }
				else
				{
					// A non-Success status is passed up with o_application still set, which Import
					// needs in order to replace an existing archive.
					result = tempResult;
				}
            }
            return result;
        }

        /// <summary>
        /// Validates the manifest and maps it onto a model. Returns InvalidKind when the manifest
        /// cannot be parsed or lacks a valid appID, version or appName. Returns AlreadyExisted when
        /// the licence store already has an archive for the same appID and version. Returns
        /// OverMaxCount for a new archive once the archived count reaches the limit.
        /// </summary>
        private ImportResult readApplicationManifest(string i_manifest, long i_key,
                            out DataAccess.Model.Application o_application)
        {
            ImportResult result = ImportResult.InvalidKind;
            o_application = null;
            ApplicationReaderHelper helper = new ApplicationReaderHelper();
            // setObjectToClass turns the manifest text into an ApplicationType, and a null result
            // is handled as an unparseable manifest.
            ApplicationType manifest = helper.setObjectToClass(i_manifest);
            if(manifest == null || 
				!Common.ValidateChecker.CheckApplicationID(manifest.appID) ||
				String.IsNullOrEmpty(manifest.version) ||
				String.IsNullOrEmpty(manifest.appName))
            {
                return result;
            }
            DataAccess.BLL.ApplicationLicense license = new DataAccess.BLL.ApplicationLicense();
            // The licence store is searched by both appID and version, so a new version of a
            // stored application counts as a new archive.
            DataAccess.Model.Application tempApp = license.GetApplication(manifest.appID, manifest.version);

            // A missing record, or one whose Key is 0, counts as new. The new model gets i_key as
            // both Key and AppUniqueID; Import passes Constants.DEFAULT_MODEL_KEY here.
            if (tempApp == null || tempApp.Key == 0)
            {
                o_application = new DataAccess.Model.Application();
                o_application.Key = i_key;
                o_application.AppUniqueID = i_key;       
            }
            else
            {
                // Reusing the stored record keeps its ArchiveName, and that non-null name is what
                // later yields AlreadyExisted.
                o_application = tempApp;
            }
			o_application.AppName = manifest.appName; 
            o_application.ApplicationID = manifest.appID;
            o_application.AppVersion = manifest.version;
            o_application.AppType = manifest.systemApplicationType;
            if(manifest.appDesc != null)
            {
                o_application.AppDesc = manifest.appDesc;
            }
            if(manifest.copyright != null)
            {
                o_application.Copyright = manifest.copyright;
            }
            if(manifest.manufacturer != null)
            {
                o_application.Manufacturer = manifest.manufacturer;
            }
            if(manifest.DevSpecIDs != null)
            {
                // Device spec IDs are joined with commas, for example A, B and C become "A,B,C".
                // An empty list gives an empty string.
                StringBuilder sb = new StringBuilder();
                foreach (string str in manifest.DevSpecIDs)
                {
                    if (sb.Length != 0)
                    {
                        sb.Append(Constants.CHAR_COMMA);
                    }
                    sb.Append(str);
                }
                o_application.DevSpecID = sb.ToString();
            }
            o_application.AppDocURL = manifest.appDocURL;
            o_application.LicenseReqd = manifest.licenseReqd;
            o_application.ContactAddr = manifest.contactAddr;
            
            // ArchiveDate is set to the local time of this import, also when an existing record is
            // reused.
            o_application.ArchiveDate = DateTime.Now;

            o_application.ServletURL = manifest.Servlet_URL;
            
            result = ImportResult.Success;
            if (result.Equals(ImportResult.Success))
            {
                // isNewArchive must be read before the GUID is assigned, because that assignment
                // makes ArchiveName non-null.
                bool isNewArchive = (o_application.ArchiveName == null);
                if (o_application.ArchiveName == null)
                {
                    // Guid作成し置きかえる
                    o_application.ArchiveName = Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME);
                     // new archive file
                }
                else
                {
                    result = ImportResult.AlreadyExisted;			// set return code "AlreadyExisted"
                }
                // The count is taken before the new package is saved. With a limit of 10 and 9
                // archived, a new package is allowed and becomes the tenth. OverMaxCount replaces
                // Success, and the GUID stays on the model, but Import saves nothing for it.
                ApplicationFilter appFilter = new ApplicationFilter();
                appFilter.IsArchive = true;					// Enum return only archived data
                // A replacement of an existing archive is exempt from the limit, because it does
                // not add a stored package. For example, with a limit of 10 and 10 archived, a new
                // appID/version gets OverMaxCount but a re-import of a stored one does not.
                if (license.EnumApplication(appFilter).Count >=
                     DamSetting.GetApplicationLimit() && isNewArchive)
                {
                    result = ImportResult.OverMaxCount;		// OverMaxCount
                }
            }
            
            return result;
        }

        /// <summary>
        /// JARファイルを削除する
        /// </summary>
        /// <remarks>
        /// <para>JARファイルを削除する</para>
        /// </remarks>
        /// <param name="i_app_ArciveNameList">アーカイブ名リスト</param>
        public void RemoveFile(List<string> i_app_ArciveNameList)
        {
			// Hands the archive names straight to RemoveArchivedDocument under the application
			// group type. Every exception, SrvcException included, is traced and wrapped in
			// SrvcGeneralException with the RemoveFile code.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
            try
            {
                Utility utility = new Utility();
                utility.RemoveArchivedDocument(i_app_ArciveNameList, Common.Definition.Archive.ARCHIVE_GROUPTYPE_APP);
            }
            catch (Exception e)
            {                    
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(Common.Definition.ModuleId.FileAccess, ApiCode.Application.RemoveFile,
					Application.ERR_GENERAL, e);
            }
            finally
            {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());            
            }
            return;
        }

        /// <summary>
        /// Export action.
        /// </summary>
        /// <param name="i_application">application infomaiton.</param>
        /// <returns>
        /// application jar file.
        /// </returns>
        public byte[] Export(
            DataAccess.Model.Application i_application
            )
        {
			// Returns null without throwing when the model is null or has no archive name. A named
			// archive that cannot be found or opened raises SrvcFileNotFoundException.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
            IArchivedDocument archiveObj = null;
            byte[] exportData = null;
            try
            {
                Utility archive_utility = new Utility ();
                if (i_application != null &&
                    i_application.ArchiveName != null && 
                    i_application.ArchiveName.Length > 0)
                {
                    archiveObj = archive_utility
                        .GetArchivedDocument(i_application.ArchiveName, Common.Definition.Archive.ARCHIVE_GROUPTYPE_APP);
                    if (archiveObj != null)
                    {
                        try
                        {
                            // Any failure while opening the archive is reported as file not found,
                            // whatever its cause.
                            archiveObj.Open();
                        }
                        catch
                        {
                            throw new SrvcFileNotFoundException(Common.Definition.ModuleId.FileAccess,
                                ApiCode.Application.Export_ByApp, Application.ERR_FILENOTFOUND);
                        }
                        
                        // The buffer is sized from archiveObj.Size and filled by a single Read
                        // call starting at offset 0.
                        exportData = new byte[archiveObj.Size];
                        archiveObj.Read(ref exportData, 0, exportData.Length);
                        
                        // On success the archive is closed and the reference cleared here, so the
                        // finally block does not close it a second time.
                        archiveObj.Close();
                        archiveObj = null;
                    }
                    else 
                    {
                        throw new SrvcFileNotFoundException(Common.Definition.ModuleId.FileAccess,
                            ApiCode.Application.Export_ByApp, ERR_FILENOTFOUND);
                    }
                }
            }
            catch (SrvcException)
            {
                // Service exceptions such as file not found are rethrown unchanged, so only other
                // exceptions become SrvcGeneralException.
                throw;
            }
            catch (Exception e)
            {                    
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));
                throw new SrvcGeneralException(Common.Definition.ModuleId.FileAccess, ApiCode.Application.Export_ByApp,
					Application.ERR_GENERAL, e);
            }
            finally
            {
                // Closes the archive only when an exception left it open, judged by whether it
                // still has a stream.
                if (archiveObj != null && archiveObj.Stream != null)
                {
                    archiveObj.Close(); 
                    archiveObj = null;
                }
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }   
            return exportData ;
        }  
        
        /// <summary>
        /// Deserializes the closed-application XML into a ClosedApplications object. It returns
        /// null when the file is missing or unreadable, because every exception is only traced.
        /// </summary>
        public ClosedApplications EnumClosedApplications()
	    {
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
			ClosedApplications reData = null;
		    
		    try
		    {
                // The base directory is tried first; the SEARCH_PATH subfolder is used only when
                // the file is not there.
                String path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.CLOSEDAPP_XML);
                if (!File.Exists(path))
                {
                    path = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.SEARCH_PATH),
                                Constants.CLOSEDAPP_XML);
                }
                using (FileStream closeXmlFs = new FileStream(path,
                                                              FileMode.Open, System.IO.FileAccess.Read, FileShare.Read))
                {
                    XmlSerializer serializer =
                    new XmlSerializer(typeof(ClosedApplications));
                    // Setting XmlResolver to null stops the reader from fetching external DTDs or
                    // entities that the file refers to.
                    using (XmlReader reader = new XmlTextReader(closeXmlFs) { XmlResolver = null })
                    {
                        reData = (ClosedApplications)serializer.Deserialize(reader);
                        reader.Close();
                    }
                    closeXmlFs.Close();
                }
		    }
		    catch (Exception e)
		    {
		        // ClosedApp.xmlが壊れている可能性もあり。上位では配布の無いXMLでもチェックさせている為、
                // この関数内では、SrvcException以外は返さない。その他Exceptionはログ出力のみ。	
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));
		    }
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
		    return reData;
	    }       

        /// <summary>
        /// Collects the trimmed text of each ApplicationId element inside the first
        /// DisableApplicationId element of the information XML. Read errors are traced, not thrown.
        /// </summary>
        public List<String> EnumDisableApplicationId()
        {
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
			List<string> reData = null;
	       
		    try
		    {
				// The list is created first, so a failure while opening or reading the file
				// returns the IDs gathered so far, or an empty list.
				reData = new List<string>();
                // Unlike the closed-application file, this file is looked up only in the
                // SEARCH_PATH subfolder.
                using (FileStream infoXmlFs = new FileStream(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.SEARCH_PATH), Constants.INFOMATION_XML_FILE_NAME),
														     FileMode.Open, System.IO.FileAccess.Read, FileShare.Read))
				{
					using (XmlReader reader = new XmlTextReader(infoXmlFs) { XmlResolver = null })
					{
						// The flag is set once a DisableApplicationId start tag is seen.
						// ApplicationId elements before it are ignored.
						Boolean DisableApp = false;
                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                if (reader.LocalName.CompareTo(DISABLEAPPID) == 0)
                                {
                                    DisableApp = true;
                                }
                                else if (reader.LocalName.CompareTo(APPID) == 0)
                                {
                                    if (DisableApp)
                                    {
                                        // Moves one node ahead to reach the element's text. An
                                        // empty element yields its end tag instead, and nothing is
                                        // added.
                                        reader.Read();
                                        if (reader.NodeType == XmlNodeType.Text)
                                        {
                                            string appid = reader.Value.Trim();
                                            // Duplicates are dropped after trimming, so " X " and
                                            // "X" produce a single entry "X".
                                            if (!reData.Contains(appid))
                                            {
                                                reData.Add(appid);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // no operation 
                                }
                            }
                            else if (reader.NodeType == XmlNodeType.EndElement)
                            {
                                if (reader.LocalName.CompareTo(DISABLEAPPID) == 0)
                                {
                                    // Reading stops at the first closing DisableApplicationId tag,
                                    // so any later section of the same name is never read.
                                    break;  // not need Next Element.
                                }
                            }
                            else 
                            {
                                // no operation 
                            }
                        }
					}
				}				
            }
            catch (Exception e)
            {                    
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));
                // ここでは落とさない
            }
            finally
            {
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }
            return reData;
	    }
	    
	    /// <summary>
	    /// Exports the stored package, writes it to a temporary file under a new GUID name with the
	    /// JAR extension, and reads its EULA data. It returns true, and sets EulaDataList, only
	    /// when at least one EULA entry is found.
	    /// </summary>
	    public Boolean AnalyzeIncludeEula(DataAccess.Model.Application io_appInfo)
	    {
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());
            Utility utility = new Utility();
            Boolean ret = false;
            string workDir = string.Empty;
            try
            {
                // Export returns null when the model has no archive name, and this method then
                // returns false without touching io_appInfo.
                byte[] exportData = Export(io_appInfo);
                if (exportData != null)
                {
                    string outputFile = Guid.NewGuid().ToString(Constants.GUID_CREATE_FORME) 
                                            + Constants.EXTENSION_JAR;
                    string outputFullPath = string.Empty;
                    // SaveFileToTemp fills workDir, and the finally block removes that folder even
                    // when reading fails.
                    utility.SaveFileToTemp(exportData, outputFile, ref workDir, ref outputFullPath);

                    List<EulaData> eulaList = null;
                    string manifestText = string.Empty;
                    // The status returned by ReadManifestAndEulaData is not checked; only the EULA
                    // list decides the result.
                    utility.ReadManifestAndEulaData (outputFullPath, ref manifestText, out eulaList);
                    if (eulaList != null && eulaList.Count != 0)
                    {
                        io_appInfo.EulaDataList = eulaList;

                        ret = true;
                    }
                }
            }
            catch (Exception e)
            { 
				// Every exception, including file not found from Export, is traced and leads to a
				// false return with io_appInfo unchanged.
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));
            }
            finally
            {
                utility.RemoveExtractFolder(workDir);
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
            }
            
            return ret;
	    }
    }
}
