/*
 * Stores a generic data bag as a binary-serialized file and reads it back, and extracts
 * application IDs and versions from RDL definition bytes. SaveUseTaskFile writes to a
 * caller-chosen path and ConvertDataBagArrToLEAFile writes to a fixed name under a work folder;
 * ConvertLEAFileToDataBagArr reverses either of them through DataBagBinder, which limits which
 * types may be rebuilt. GetLEARDLAppInfo writes the bytes to a temporary file, scans it for the
 * two item prefixes, and pairs every accepted ID with the full version list. Each public method
 * traces on entry and, from its finally block, on every exit.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
    public class LEA                         
    {  
        #region const/readonly
        /// <summary>
        /// Line prefixes searched for in the definition text; the prefix is cut off and the rest of
        /// the line is kept as a comma-separated list.
        /// </summary>
        private readonly static string ITEM_FORMAT_APPLICATIONID = "@ApplicationId:";
        private readonly static string ITEM_FORMAT_APPLICATIONVERSION = "@ApplicationVersion:";
        /// <summary>
        /// Longest trimmed version string kept; a 21-character version is dropped without any
        /// error.
        /// </summary>
        private readonly static int ITEM_STRINGCOUNT_LIMIT_APPVERSION = 20;
        #endregion

        #region const/readonly
        /// <summary>
        /// Message passed to the exceptions that wrap serialization and general failures in the two
        /// Convert methods.
        /// </summary>
        private const string ERR_GENERAL = "general error.";
        #endregion
        
        #region constructor
        public LEA()
        {
            // Registers tracing for this type against the information XML file name before any
            // method writes trace lines.
            SrvcTrace.TraceStart(typeof(LEA), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }
        #endregion

        #region public method
        /// <summary>
        /// Export work AF Data Set
        /// </summary>
        /// <param name="i_LEADataBagArr">Data bag information</param>
        /// <param name="i_filePath">Target file path to export</param>
        public void SaveUseTaskFile<T>(T i_LEADataBagArr, string i_filePath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            try
            {
                // A null bag or an empty path makes the call do nothing, with no error and no
                // file.
                if (i_LEADataBagArr != null && !string.IsNullOrEmpty(i_filePath))
                {
                    string path = Path.GetDirectoryName(i_filePath);
                    if (!Directory.Exists(path))
                    {
                        // Missing parent folders are created so the FileStream below can open the
                        // file.
                        Directory.CreateDirectory(path);
                    }
                    // FileMode.Create replaces any existing file at the path.
                    using (FileStream fs = new FileStream(i_filePath, FileMode.Create))
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        bf.Serialize(fs, i_LEADataBagArr);
                    }
                }
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                // Unlike the Convert methods, failures here are traced and rethrown unchanged
                // rather than wrapped.
                throw;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// Convert <see cref="List{T}"/> to lea file.
        /// if conversion is failed, throw exception.
        /// </summary>
        /// <param name="i_LEADataBagArr"><see cref="List{T}"/> information</param>
        /// <param name="i_workPath">Work pass to generate temporary files</param>
        /// <returns>lea file path</returns>
        public String ConvertDataBagArrToLEAFile<T>(T i_LEADataBagArr, string i_workPath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            // Stays empty when the bag is null or the work path is empty, so callers can tell that
            // no file was written.
            string ret = string.Empty;
            try
            {
                if (i_LEADataBagArr != null && !string.IsNullOrEmpty(i_workPath))
                {
                    var exportFolder = Path.Combine(i_workPath, Constants.BACKUP_EXPORT_LEA_NAME);
                    if (!Directory.Exists(exportFolder))
                    {
                        DirectoryInfo di = new DirectoryInfo(exportFolder);
                        di.Create();
                    }
                    // The target is
                    // <workPath>/<BACKUP_EXPORT_LEA_NAME>/<BACKUP_EXPORT_LEA_NAME><EXTENSION_DBG>,
                    // so each call overwrites the file left by the previous one.
                    var leaTargetPath = Path.Combine(exportFolder, Constants.BACKUP_EXPORT_LEA_NAME + Constants.EXTENSION_DBG);
                    using (FileStream fs = new FileStream(leaTargetPath, FileMode.Create))
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        bf.Serialize(fs, i_LEADataBagArr);
                        ret = leaTargetPath;
                    }
                }
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcSerializeException(ModuleId.FileAccess, ApiCode.LEA.ConvertDataBagArrToLEAFile, ERR_GENERAL, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.LEA.ConvertDataBagArrToLEAFile, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
            return ret;
        }

        /// <summary>
        /// Convert LEA file to <see cref="List{T}"/>
        /// if conversion is failed, throw exception.
        /// </summary>
        /// <param name="i_LEAFilePath">LEA file path</param>
        /// <returns>If LEA file don't exist, it will return null.</returns>
        public T ConvertLEAFileToDataBagArr<T>(string i_LEAFilePath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            // Returned unchanged when the file does not exist: null for reference types.
            T ret = default(T);
            try
            {
                if (File.Exists(i_LEAFilePath))
                {
                    using (FileStream fs = new FileStream(i_LEAFilePath, FileMode.Open, System.IO.FileAccess.Read))
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        // The binder must be set before Deserialize; any type name in the stream
                        // other than T or its array element type then fails as a
                        // SerializationException.
                        bf.Binder = new DataBagBinder(typeof(T));
                        // If the root object binds but is not a T, the cast throws
                        // InvalidCastException, which the general catch wraps.
                        ret = (T)bf.Deserialize(fs);
                    }
                    
                }
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcSerializeException(ModuleId.FileAccess, ApiCode.LEA.ConvertLEAFileToDataBagArr, ERR_GENERAL, ex);
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleId.FileAccess, ApiCode.LEA.ConvertLEAFileToDataBagArr, ERR_GENERAL, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
            return ret;
        }

        /// <summary>
        /// Convert RDL data to Application ID and Application Version list.
        /// </summary>
        /// <param name="i_RDLData">RDL data</param>
        /// <param name="i_workPath">work path</param>
        public List<LEARDLAppInfo> GetLEARDLAppInfo(byte[] i_RDLData, string i_workPath)
        {
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceInString());
            // Stays an empty list when the RDL data is null or no ID line yields a valid ID.
            List<LEARDLAppInfo> ret = new List<LEARDLAppInfo>();
            Utility util = new Utility();

            string defFileName = Constants.BACKUP_EXPORT_LEA_NAME + Constants.EXTENSION_DEF;
            // this file path will be deleted when this process will be finished.
            string defFilePath = Path.Combine(i_workPath, defFileName);
            try
            {
                if (i_RDLData != null)
                {
                    // The bytes are written to disk and then read back as text, line by line.
                    util.SaveFileEx(i_RDLData, defFilePath);

                    string applicationIDStr = string.Empty;
                    string applicationVersionStr = string.Empty;
                    using (StreamReader sr = new StreamReader(defFilePath))
                    {
                        while (!sr.EndOfStream)
                        {
                            string line = sr.ReadLine();
                            // Before both prefixes have been seen, a later line with the same
                            // prefix replaces the earlier value.
                            if (line.StartsWith(ITEM_FORMAT_APPLICATIONID))
                            {
                                line = line.Substring(ITEM_FORMAT_APPLICATIONID.Length);
                                applicationIDStr = line;
                            }
                            else if (line.StartsWith(ITEM_FORMAT_APPLICATIONVERSION))
                            {
                                line = line.Substring(ITEM_FORMAT_APPLICATIONVERSION.Length);
                                applicationVersionStr = line;
                            }
                            // Scanning stops at the first line where both values are non-empty, so
                            // lines after that point are never read.
                            if (!string.IsNullOrEmpty(applicationIDStr) && !string.IsNullOrEmpty(applicationVersionStr))
                            {
                                break;
                            }
                        }

                        List<string> applicationIDList = new List<string>();
                        List<string> applicationVersionList = new List<string>();

                        // divide by ","
                        string[] applicationIDListArr = applicationIDStr.Split(new char[]{Constants.CHAR_COMMA}, StringSplitOptions.RemoveEmptyEntries);
                        if (applicationIDListArr.Length > 0)
                        {
                            foreach (string appIdArrStr in applicationIDListArr)
                            {
                                string hexStr = appIdArrStr.Trim();
                                // IDs are trimmed, must pass CheckApplicationID, and repeats are
                                // skipped, so first-seen order is kept.
                                if (ValidateChecker.CheckApplicationID(hexStr) && !applicationIDList.Contains(hexStr))
                                {
                                    applicationIDList.Add(hexStr);
                                }
                                
                            }
                        }

                        // divide by ","
                        string[] applicationVersionListArr = applicationVersionStr.Split(new char[] { Constants.CHAR_COMMA }, StringSplitOptions.RemoveEmptyEntries);
                        if (applicationVersionListArr.Length > 0)
                        {
                            foreach (string appVersArrStr in applicationVersionListArr)
                            {
                                string versionStr = appVersArrStr.Trim();
                                // Versions are only length-checked and de-duplicated, not
                                // validated further.
                                if (versionStr.Length <= ITEM_STRINGCOUNT_LIMIT_APPVERSION && !applicationVersionList.Contains(versionStr))
                                {
                                    applicationVersionList.Add(versionStr);
                                }

                            }
                        }

                        List<LEARDLAppInfo> lEARDLAppInfoList = new List<LEARDLAppInfo>();
                        // Every ID gets the same versions. For example, "@ApplicationId:0A, 0B,0A"
                        // and "@ApplicationVersion:1.0,2.0" give two entries, 0A and 0B, each with
                        // [1.0, 2.0], assuming both IDs pass the check.
                        foreach (string applicationId in applicationIDList)
                        {
                            LEARDLAppInfo lEARDLAppInfo = new LEARDLAppInfo();
                            lEARDLAppInfo.ApplicationID = applicationId;

                            foreach (string appVersion in applicationVersionList)
                            {
                                lEARDLAppInfo.AppVersionList.Add(appVersion);
                            }
                            lEARDLAppInfoList.Add(lEARDLAppInfo);
                        }

                        ret = lEARDLAppInfoList;
                    }
                }
            }
            catch (SrvcException)
            {
                // Service exceptions from inner calls pass through as they are; other exceptions
                // are traced and wrapped with only their message.
                throw;
            }
            catch (Exception ex)
           {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(ModuleErrId.FileAccess, ApiCode.LEA.GetLEARDLAppInfo, ex.Message);
            }
            finally
            {
                // Runs on success and on failure, so the temporary definition file never outlives
                // the call.
                if (File.Exists(defFilePath))
                {
                    File.Delete(defFilePath);
                }

                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Info, SrvcTrace.TraceOutString());
            }
            return ret;
        }
        #endregion

        #region private class
        /// <summary>
        /// Lets a LEA file bind only the type that its reader asks for and that type's elements;
        /// any other type in the file ends the reading with a SerializationException.
        /// </summary>
        private sealed class DataBagBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// The type requested by ConvertLEAFileToDataBagArr; it fixes which names BindToType
            /// accepts.
            /// </summary>
            private readonly Type m_type;

            public DataBagBinder(Type i_type)
            {
                m_type = i_type;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // For T = Foo[], elementType is Foo, so both "Foo[]" and "Foo" bind. For a
                // non-array T, elementType equals m_type and the second check repeats the first.
                Type elementType = m_type.IsArray ? m_type.GetElementType() : m_type;
                // Only the full type name is compared; assemblyName is ignored.
                if (typeName == m_type.FullName)
                {
                    return m_type;
                }
                if (typeName == elementType.FullName)
                {
                    return elementType;
                }
                // The rejected type name becomes the exception message, and
                // ConvertLEAFileToDataBagArr turns it into SrvcSerializeException.
                throw new System.Runtime.Serialization.SerializationException(typeName);
            }
        }
        #endregion
    }
}
