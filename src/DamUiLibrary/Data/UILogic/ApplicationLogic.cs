using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;

using Selnevel.ManagementConsole.Framework.KeyRingManagement.Bll;
using Selnevel.ManagementConsole.Framework.KeyRingManagement.Model;
using Selnevel.ManagementConsole.L10nAssist;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;
using Selnevel.ManagementConsole.WebPage.Resource;

using Application = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Application;
using SettingDataFile = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.SettingDataFile;
using ApplicationLicenseBLL = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;
using SettingDataFileBLL = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.SettingDataFile;
using ApplicationFile = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.Application;
using SettingDataFileFile = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.SettingDataFile;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic
{
    /// <summary>
    /// Wraps the application data layer (ApplicationLicense BLL) and the application and setting
    /// data file readers (FileAccess) for the application pages. Each call traces entry and exit;
    /// failures other than SrvcException are logged and rethrown as SrvcGeneralException tagged
    /// with this module.
    /// </summary>
    public class ApplicationLogic
    {
        /// <summary>Error code of this class's failures (the UI library module's own range).</summary>
        private const uint API_APPLICATIONLOGIC = 0x04000;

        private static ResourceManagerAdapter m_resourceManager = new ResourceManagerAdapter(
            "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Resource.L10nResource", "Cmcp.Dam.Resource");

        private static IL10nResourceManager resourceManager
        {
            get { return m_resourceManager; }
        }

        /// <summary>Orders setting data files by name, then by the date they were added.</summary>
        public class SettingDataFileCompare : IComparer<SettingDataFile>
        {
            public int Compare(SettingDataFile x, SettingDataFile y)
            {
                int result = string.Compare(x == null ? null : x.FileName, y == null ? null : y.FileName, StringComparison.CurrentCulture);
                if (result == 0 && x != null && y != null)
                {
                    result = x.ArchiveDate.CompareTo(y.ArchiveDate);
                }
                return result;
            }
        }

        //=================================================================
        // Constructor
        //=================================================================
        public ApplicationLogic()
        {
            SrvcTrace.TraceStart(typeof(ApplicationLogic), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        private static T Call<T>(Func<T> i_body)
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
                throw new SrvcGeneralException(ModuleErrId.DamUiLibrary, API_APPLICATIONLOGIC, ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Arguement, SrvcTrace.TraceOutString());
            }
        }

        #region Text of the lists

        /// <summary>The name the pages show for an application's kind.</summary>
        public static string ApplicationTypeToString(MEAPApplicationCategoryType i_type)
        {
            switch (i_type)
            {
                case MEAPApplicationCategoryType.LoginService:
                    return resourceManager.GetL10nString("ApplicationType_LoginService");
                case MEAPApplicationCategoryType.CpLogin:
                    return resourceManager.GetL10nString("ApplicationType_CpLogin");
                default:
                    return resourceManager.GetL10nString("ApplicationType_Normal");
            }
        }

        /// <summary>A date of the application and licence lists (install date, end of contract).</summary>
        public static string GetAppInstallDateTimeString(DateTime i_dateTime)
        {
            return i_dateTime == DateTime.MinValue ? string.Empty : i_dateTime.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
        }

        #endregion

        #region Applications

        /// <summary>The applications of the application lists.</summary>
        public List<Application> GetApplicationList(GetAppListFilter i_filter)
        {
            return Call(() => new ApplicationLicenseBLL().ApplicationFullList(i_filter));
        }

        public List<Application> GetAppList(ApplicationFilter i_filter)
        {
            return Call(() => new ApplicationLicenseBLL().EnumApplication(i_filter));
        }

        /// <summary>The registered versions of the application with the id.</summary>
        public List<Application> GetAppList(string i_applicationId)
        {
            return Call(() => new ApplicationLicenseBLL().EnumApplication(i_applicationId));
        }

        public Application GetAppData(long i_key)
        {
            return Call(() => new ApplicationLicenseBLL().GetApplication(i_key));
        }

        public Application GetAppData(string i_applicationId, string i_version)
        {
            return Call(() => new ApplicationLicenseBLL().GetApplication(i_applicationId, i_version));
        }

        /// <summary>The version of the application registered last, or null.</summary>
        public Application GetLastRegisterAppInfo(string i_applicationId)
        {
            return Call(() =>
            {
                Application last = null;
                foreach (Application app in new ApplicationLicenseBLL().EnumApplication(i_applicationId))
                {
                    if (last == null || app.ArchiveDate > last.ArchiveDate)
                    {
                        last = app;
                    }
                }
                return last;
            });
        }

        /// <summary>The keys of the selected applications that are still registered.</summary>
        public List<long> CheckApplications(List<long> i_keys)
        {
            return Call(() => new ApplicationLicenseBLL().CheckApplications(i_keys));
        }

        /// <summary>
        /// The keys of the selected applications that are still registered; for an application
        /// list of devices, only those installed on one of the devices.
        /// </summary>
        public List<long> CheckApplications(List<long> i_keys, AppListType i_listType, AppType i_appType, List<long> i_deviceIds)
        {
            return Call(() =>
            {
                List<long> registered = new ApplicationLicenseBLL().CheckApplications(i_keys);
                if (i_deviceIds == null || i_deviceIds.Count == 0)
                {
                    return registered;
                }
                GetAppListFilter filter = new GetAppListFilter();
                filter.DevIDList = i_deviceIds;
                HashSet<long> onDevices = new HashSet<long>();
                foreach (Application app in new ApplicationLicenseBLL().ApplicationFullList(filter))
                {
                    onDevices.Add(app.AppUniqueID);
                }
                return registered.FindAll(key => onDevices.Contains(key));
            });
        }

        /// <summary>The names of the selected native packages that are still registered.</summary>
        public List<string> CheckNativePackages(List<string> i_packageNames)
        {
            return Call(() =>
            {
                List<string> result = new List<string>();
                foreach (TargetPackageInfo package in new ApplicationLicenseBLL().EnumTargetPackageInfo(i_packageNames))
                {
                    if (!result.Contains(package.PackageName))
                    {
                        result.Add(package.PackageName);
                    }
                }
                return result;
            });
        }

        /// <summary>The native applications an install task can select.</summary>
        public List<NativeApplication> GetInstallTaskNativeList()
        {
            return Call(() => new ApplicationLicenseBLL().EnumNativeApplication_AppSelect());
        }

        public List<NativeApplication> GetNativeList(List<long> i_keys)
        {
            return Call(() => new ApplicationLicenseBLL().EnumNativeApplication(i_keys));
        }

        /// <summary>The native applications of the package.</summary>
        public List<NativeApplication> GetNativeList(string i_packageName)
        {
            return Call(() => new ApplicationLicenseBLL().EnumNativeApplication(i_packageName));
        }

        public NativeApplication GetNativeInfo(string i_applicationId)
        {
            return Call(() => new ApplicationLicenseBLL().GetNativeApplication(i_applicationId));
        }

        public List<TargetPackageInfo> GetNativePackageList(List<string> i_packageNames)
        {
            return Call(() => new ApplicationLicenseBLL().EnumTargetPackageInfo(i_packageNames));
        }

        /// <summary>
        /// Registers the applications of an uploaded application file for the signed-in user;
        /// io_count is how many were registered.
        /// </summary>
        public ImportResult SaveImportFileInfo(HttpPostedFile i_file, Page i_page, HttpRequest i_request, ref int io_count)
        {
            byte[] data = new byte[i_file.ContentLength];
            int read = 0;
            while (read < data.Length)
            {
                int n = i_file.InputStream.Read(data, read, data.Length - read);
                if (n <= 0)
                {
                    break;
                }
                read += n;
            }
            return ImportFile(data, Path.GetFileName(i_file.FileName), HttpContextKey.GetLong(HttpContext.Current, "user id", 0L), ref io_count);
        }

        /// <summary>
        /// Reads an application file (FileAccess keeps it in the archive) and registers its
        /// applications; io_count is how many were registered.
        /// </summary>
        public ImportResult ImportFile(byte[] i_data, string i_fileName, long i_userId, ref int io_count)
        {
            int count = io_count;
            ImportResult result = Call(() =>
            {
                List<Application> applications;
                ImportResult imported = new ApplicationFile().Import(i_data, i_fileName, i_userId, out applications);
                count = 0;
                if (imported == ImportResult.Success && applications != null && applications.Count > 0)
                {
                    foreach (Application app in applications)
                    {
                        if (string.IsNullOrEmpty(app.ApplicationUrl))
                        {
                            int keyId;
                            app.ApplicationUrl = DownloadUrl(Constants_Common.url_DamAppDownloadPage, out keyId,
                                Constants_Common.QUERY_APPLICATION_ID, app.ApplicationID, Constants_Common.QUERY_APPLICATION_VERSION, app.AppVersion);
                            app.EncryptionID = keyId;
                        }
                    }
                    new ApplicationLicenseBLL().SetApplication(applications);
                    count = applications.Count;
                }
                return imported;
            });
            io_count = count;
            return result;
        }

        /// <summary>
        /// The address a device is handed to fetch a stored file from: the download page in the console's site, "{0}"
        /// for the console's address (073 GetFileDownloadURL fills it in with the download port), its query the values
        /// encrypted (text in Unicode) under one new key of the console's key ring, as the page reads them; o_keyId is the key.
        /// </summary>
        internal static string DownloadUrl(string i_page, out int o_keyId, params string[] i_namesAndValues)
        {
            byte[] data, iv;
            CryptString.EncryptString(i_namesAndValues[1], out o_keyId, out data, out iv);
            SymmetricKey key = new SymmetricKeyRing().Get(o_keyId);
            StringBuilder url = new StringBuilder("http://{0}" + i_page + "?" + Constants_Common.QUERY_ENCRIPT_KEY + "=" + o_keyId.ToString(CultureInfo.InvariantCulture));
            for (int i = 0; i < i_namesAndValues.Length; i += 2)
            {
                SymmetricEncryptedData value = i == 0 ? new SymmetricEncryptedData(data, iv) : key.Encrypt(Encoding.Unicode.GetBytes(i_namesAndValues[i + 1]));
                url.Append("&" + i_namesAndValues[i] + "=" + Uri.EscapeDataString(Convert.ToBase64String(value.Data))
                    + "&" + i_namesAndValues[i] + Constants_Common.QUERY_KEY + "=" + Uri.EscapeDataString(Convert.ToBase64String(value.InitialVector)));
            }
            return url.ToString();
        }

        /// <summary>Removes the applications (their records, their archive files and the keys their download addresses were encrypted with).</summary>
        public void RemoveFile(List<long> i_keys, List<string> i_archiveNames, List<int> i_profileIds, Page i_page)
        {
            Call(() =>
            {
                new ApplicationLicenseBLL().RemoveApplication(i_keys);
                if (i_archiveNames != null && i_archiveNames.Count > 0)
                {
                    new ApplicationFile().RemoveFile(i_archiveNames);
                }
                foreach (int keyId in i_profileIds ?? new List<int>())
                {
                    if (keyId > 0) new SymmetricKeyRing().Remove(keyId);
                }
                return true;
            });
        }

        /// <summary>Keeps the address of the application's servlet (its web start address).</summary>
        public ServletUpdateResult UpdateServletUrlInfo(long i_key, string i_servletUrl)
        {
            return Call(() => new ApplicationLicenseBLL().SetAppServletAddress(i_key, i_servletUrl));
        }

        /// <summary>Whether the text is a well-formed absolute http or https address.</summary>
        public bool CheckWebUrlFormat(string i_url)
        {
            Uri uri;
            return Uri.IsWellFormedUriString(i_url, UriKind.Absolute) && Uri.TryCreate(i_url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Whether the application's id is one of those the console's disabled application list
        /// (FileAccess) names; such applications take no setting data file. The application is
        /// passed by reference as the pages hand it on.
        /// </summary>
        public bool ChangeAppInfoByXml(ref Application io_application)
        {
            Application application = io_application;
            return Call(() => application != null && new ApplicationFile().EnumDisableApplicationId().Contains(application.ApplicationID));
        }

        /// <summary>Drops the applications that the disabled application list names.</summary>
        public void DisableApplicationIdByXml(ref List<Application> io_applications)
        {
            List<Application> applications = io_applications;
            io_applications = Call(() =>
            {
                List<string> disabled = new ApplicationFile().EnumDisableApplicationId();
                return (applications ?? new List<Application>()).FindAll(app => app != null && !disabled.Contains(app.ApplicationID));
            });
        }

        #endregion

        #region Setting data files

        public SettingDataFile GetSettingDataFile(long i_key)
        {
            return Call(() =>
            {
                List<SettingDataFile> files = new SettingDataFileBLL().GetSettingDataFileList(new List<long> { i_key });
                return files.Count == 0 ? null : files[0];
            });
        }

        /// <summary>The setting data files with the keys (all of them for an empty list).</summary>
        public List<SettingDataFile> GetSettingDataFileList(List<long> i_keys)
        {
            return Call(() => new SettingDataFileBLL().GetSettingDataFileList(i_keys));
        }

        /// <summary>Reads an uploaded setting data file with its pass code into a temporary file, for the applications step.</summary>
        public SettingDataFileAddData AnalyzeSettingDataFile(Stream i_file, string i_fileName, string i_passCode)
        {
            return Call(() => new SettingDataFileFile().Import(i_file, i_fileName, i_passCode));
        }

        /// <summary>Registers the analysed setting data file for the applications.</summary>
        public SettingDataFileAddData SaveSettingDataFile(SettingDataFile i_file, string i_tempFilePath, List<long> i_appKeys, Page i_page, long i_userId)
        {
            return Call(() => new SettingDataFileFile().SaveSettingDataFile(i_file, i_tempFilePath, i_appKeys, i_userId));
        }

        /// <summary>Gives the applications a setting data file that is registered already.</summary>
        public SettingDataFileAddData UpdateAppSettingDataFile(List<long> i_appKeys, long i_settingDataFileKey)
        {
            return Call(() => new ApplicationLicenseBLL().SetAppSettingDataFile(i_appKeys, i_settingDataFileKey));
        }

        /// <summary>Deletes the temporary file of an analysed setting data file that was not registered.</summary>
        public void DeleteSettingDataTmpFile(string i_tempFilePath)
        {
            Call(() =>
            {
                new SettingDataFileFile().DeleteTmpImportFile(i_tempFilePath);
                return true;
            });
        }

        /// <summary>Deletes the setting data files of the applications.</summary>
        public void DeleteSettingDataFile(List<Application> i_applications, Page i_page)
        {
            Call(() =>
            {
                List<long> keys = new List<long>();
                foreach (Application app in i_applications ?? new List<Application>())
                {
                    if (app != null && app.SettingDataFileUniqueID > 0 && !keys.Contains(app.SettingDataFileUniqueID))
                    {
                        keys.Add(app.SettingDataFileUniqueID);
                    }
                }
                if (keys.Count > 0)
                {
                    new SettingDataFileFile().Remove(keys);
                }
                return true;
            });
        }

        #endregion
    }
}
