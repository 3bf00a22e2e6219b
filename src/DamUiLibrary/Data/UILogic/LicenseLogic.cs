using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;

using Selnevel.ManagementConsole.Framework.KeyRingManagement.Bll;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Constants;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.WebPage.Resource;

using ApplicationLicenseBLL = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApplicationLicense;
using LicenseFile = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.License;
using EnumLicenseLogic = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.ApiCode.LicenseLogic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DamUiLibrary.Data.UILogic
{
    /// <summary>
    /// Wraps the licence data layer (ApplicationLicense BLL) and the licence file store
    /// (FileAccess) for the licence pages. Each call traces entry and exit; failures other than
    /// SrvcException are logged and rethrown as SrvcGeneralException tagged with this module and
    /// method (codes of ApiCode.LicenseLogic).
    /// </summary>
    public class LicenseLogic
    {
        #region Orders of the licence lists

        /// <summary>Orders application licences by name.</summary>
        public class LicenseNameCompare : IComparer<ApplicationLicense>
        {
            public int Compare(ApplicationLicense x, ApplicationLicense y)
            {
                return string.Compare(x == null ? null : x.LicenseName, y == null ? null : y.LicenseName, StringComparison.CurrentCulture);
            }
        }

        /// <summary>Orders application licences by name, then by licence id.</summary>
        public class LicenseCompare : IComparer<ApplicationLicense>
        {
            public int Compare(ApplicationLicense x, ApplicationLicense y)
            {
                int result = new LicenseNameCompare().Compare(x, y);
                return result != 0 || x == null || y == null ? result : string.CompareOrdinal(x.LicenseID, y.LicenseID);
            }
        }

        /// <summary>Orders application licences by the end of their contract, the earliest first.</summary>
        public class LicenseContractEndDateCompare : IComparer<ApplicationLicense>
        {
            public int Compare(ApplicationLicense x, ApplicationLicense y)
            {
                return (x == null ? DateTime.MinValue : x.ContractEndDate).CompareTo(y == null ? DateTime.MinValue : y.ContractEndDate);
            }
        }

        /// <summary>Orders native option licences by name.</summary>
        public class NativeLicenseCompare : IComparer<NativeOptionLicense>
        {
            public int Compare(NativeOptionLicense x, NativeOptionLicense y)
            {
                return string.Compare(x == null ? null : x.LicenseName, y == null ? null : y.LicenseName, StringComparison.CurrentCulture);
            }
        }

        /// <summary>Orders licence packages by name.</summary>
        public class LicensePackageCompare : IComparer<LicensePackage>
        {
            public int Compare(LicensePackage x, LicensePackage y)
            {
                return string.Compare(x == null ? null : x.LicPackageName, y == null ? null : y.LicPackageName, StringComparison.CurrentCulture);
            }
        }

        #endregion

        //=================================================================
        // Constructor
        //=================================================================
        public LicenseLogic()
        {
            SrvcTrace.TraceStart(typeof(LicenseLogic), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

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

        #region Licences

        public ApplicationLicense GetLicenseInfo(long i_key)
        {
            return Call(EnumLicenseLogic.GetLicenseInfo_LicKey, () => new ApplicationLicenseBLL().GetLicense(i_key));
        }

        /// <summary>The application licences with the keys.</summary>
        public List<ApplicationLicense> GetApplicationLicenseList(List<long> i_keys)
        {
            return Call(EnumLicenseLogic.GetAppLicenseList, () => new ApplicationLicenseBLL().EnumLicense(i_keys));
        }

        /// <summary>The application licences that fit the applications and devices of the filters.</summary>
        public List<ApplicationLicenseSet> GetAppLicenseList(List<TargetAppLicenseFilter> i_filters)
        {
            return Call(EnumLicenseLogic.GetAppLicenseList, () => new ApplicationLicenseBLL().EnumLicense(i_filters));
        }

        /// <summary>The native option licences with the keys.</summary>
        public List<NativeOptionLicense> GetNativeLicenseList(List<long> i_keys)
        {
            return Call(EnumLicenseLogic.GetNativeLicenseList, () => new ApplicationLicenseBLL().EnumNativeOptionLicense(i_keys));
        }

        public List<NativeOptionLicenseSet> GetNativeLicenseList(List<TargetNativeOptionLicFilter> i_filters)
        {
            return Call(EnumLicenseLogic.GetNativeLicenseList, () => new ApplicationLicenseBLL().EnumNativeOptionLicense(i_filters));
        }

        public List<NativeOptionLicPackageSet> GetPackageLicenseList(List<TargetNativeOptionLicPackageFilter> i_filters)
        {
            return Call(EnumLicenseLogic.GetNativePackageLicenseList, () => new ApplicationLicenseBLL().EnumNativeOptionLicPackage(i_filters));
        }

        /// <summary>The licence packages with the keys (all of them for an empty list), with their licences.</summary>
        public List<LicensePackage> GetLicensePackageList(List<long> i_keys)
        {
            return Call(EnumLicenseLogic.GetLicensePackageList, () => new ApplicationLicenseBLL().EnumNativeOptionLicPackage(i_keys));
        }

        /// <summary>The licence packages with the package ids.</summary>
        public List<LicensePackage> GetLicensePackageList(List<string> i_packageIds)
        {
            return Call(EnumLicenseLogic.GetLicensePackageInfo_PackId, () => new ApplicationLicenseBLL().EnumNativeOptionLicPackage(i_packageIds));
        }

        /// <summary>The keys of the licences that are still registered.</summary>
        public List<long> CheckLicenseInDB(List<long> i_keys)
        {
            return Call(EnumLicenseLogic.CheckLicenseInDB, () => new ApplicationLicenseBLL().CheckLicenses(i_keys));
        }

        /// <summary>The keys of the licence packages that are still registered.</summary>
        public List<long> CheckLicensePackageInDB(List<long> i_keys)
        {
            return Call(EnumLicenseLogic.CheckLicensePackageInDB, () => new ApplicationLicenseBLL().CheckNativeOptionLicensePackage(i_keys));
        }

        /// <summary>The keys of the licences the device with the serial number uses.</summary>
        public List<long> GetLicenseUsedDeviceList(string i_serialNo)
        {
            return Call(EnumLicenseLogic.GetLicenseUsedDeviceList, () => new ApplicationLicenseBLL().EnumLicUsedInfo(i_serialNo));
        }

        /// <summary>The serial numbers of the devices that use the licence.</summary>
        public List<string> GetLicenseUsedDeviceList(long i_licenseKey)
        {
            return Call(EnumLicenseLogic.GetLicenseUsedDeviceList, () => new ApplicationLicenseBLL().EnumLicUsedInfo(i_licenseKey));
        }

        /// <summary>
        /// Removes licences and licence packages: their records, their files, and the keys the
        /// packages were encrypted with.
        /// </summary>
        public void RemoveLicense(List<long> i_licenseKeys, List<long> i_packageKeys, List<string> i_licenseArchives,
            List<string> i_packageArchives, List<int> i_packageEncryptionIds)
        {
            Call(EnumLicenseLogic.RemoveLicense, () =>
            {
                ApplicationLicenseBLL bll = new ApplicationLicenseBLL();
                if (i_licenseKeys != null && i_licenseKeys.Count > 0)
                {
                    bll.RemoveLicense(i_licenseKeys);
                }
                if (i_packageKeys != null && i_packageKeys.Count > 0)
                {
                    bll.RemovelicensePackage(i_packageKeys);
                }
                new LicenseFile().RemoveFile(i_licenseArchives ?? new List<string>(), i_packageArchives ?? new List<string>());
                SymmetricKeyRing keyRing = new SymmetricKeyRing();
                foreach (int keyId in i_packageEncryptionIds ?? new List<int>())
                {
                    if (keyId > 0)
                    {
                        keyRing.Remove(keyId);
                    }
                }
                return true;
            });
        }

        /// <summary>
        /// Registers the licences, native option licences and licence packages of an uploaded
        /// licence file for the signed-in user; io_count is how many were registered.
        /// </summary>
        public ImportResult SaveImportFileInfo(HttpPostedFile i_file, Page i_page, HttpRequest i_request, ref int io_count)
        {
            byte[] data;
            using (MemoryStream buffer = new MemoryStream())
            {
                i_file.InputStream.CopyTo(buffer);
                data = buffer.ToArray();
            }
            return ImportFile(data, Path.GetFileName(i_file.FileName), HttpContextKey.GetLong(HttpContext.Current, "user id", 0L), ref io_count);
        }

        /// <summary>
        /// Reads a licence file or licence package (FileAccess keeps it in the archive) and
        /// registers what it holds; io_count is how many licences and packages were registered.
        /// </summary>
        public ImportResult ImportFile(byte[] i_data, string i_fileName, long i_userId, ref int io_count)
        {
            int count = io_count;
            ImportResult result = Call(EnumLicenseLogic.SaveImportFileInfo, () =>
            {
                List<ApplicationLicense> licenses;
                List<NativeOptionLicense> nativeLicenses;
                List<LicensePackage> packages;
                ImportResult imported = new LicenseFile().Import(i_data, i_fileName, i_userId, out licenses, out nativeLicenses, out packages);
                count = 0;
                if (imported == ImportResult.Success)
                {
                    ApplicationLicenseBLL bll = new ApplicationLicenseBLL();
                    if (licenses != null && licenses.Count > 0)
                    {
                        bll.SetLicense(licenses);
                        count += licenses.Count;
                    }
                    if (nativeLicenses != null && nativeLicenses.Count > 0)
                    {
                        bll.SetNativeOptionLicense(nativeLicenses);
                        count += nativeLicenses.Count;
                    }
                    if (packages != null && packages.Count > 0)
                    {
                        foreach (LicensePackage package in packages)
                        {
                            if (string.IsNullOrEmpty(package.PackageUrl))
                            {
                                int keyId;
                                package.PackageUrl = ApplicationLogic.DownloadUrl(Constants_Common.url_DamLicDownloadPage, out keyId,
                                    Constants_Common.QUERY_LICENSE_PACKAGE_ID, package.PackageID);
                                package.EncryptionID = keyId;
                            }
                        }
                        bll.SetLicensePackage(packages);
                        count += packages.Count;
                    }
                }
                return imported;
            });
            io_count = count;
            return result;
        }

        /// <summary>A zip of the licence files; o_count is how many were written.</summary>
        public byte[] ExportLicenseFile(List<ApplicationLicense> i_licenses, List<NativeOptionLicense> i_nativeLicenses,
            List<LicensePackage> i_packages, ref int o_count)
        {
            int count = 0;
            byte[] zip = Call(EnumLicenseLogic.ExportLicenseFile,
                () => new LicenseFile().ZipedExport(i_licenses, i_nativeLicenses, i_packages, out count));
            o_count = count;
            return zip;
        }

        #endregion

        #region Text of the licence pages

        /// <summary>
        /// The serial numbers of the licence's devices in the one text the target device list
        /// (045) takes: separated by commas.
        /// </summary>
        public string GetAllSerialNoString(List<string> i_serialNos)
        {
            return Call(EnumLicenseLogic.GetAllSerialNoString_LicDetailt,
                () => string.Join(Constants_Common.char_comma.ToString(), (i_serialNos ?? new List<string>()).ToArray()));
        }

        /// <summary>A counter value of a licence, when the licence sets one.</summary>
        public bool GetCounterItemValue(string i_item, ref string o_value)
        {
            if (string.IsNullOrEmpty(i_item))
            {
                return false;
            }
            o_value = i_item;
            return true;
        }

        #endregion
    }
}
