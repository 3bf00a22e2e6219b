/*
 * Declares the operations that the SQL Server data class ApplicationLicense implements. They fall
 * into groups for applications, native applications and native option licences, application
 * licences, licence packages, applications installed on devices, and migration. Most lookups are
 * overloaded: one version takes a filter object, another a list of long keys and another a list of
 * string identifiers, and each returns a list of model objects. Of the Set members, only
 * SetAppServletAddress and SetAppSettingDataFile declare a result.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.XML;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL
{
    /// <summary>
    /// Data layer of applications, licences, licence packages, native option licences and the
    /// applications installed on devices (tables DamApplication, DamLicense, DamLicensePackage, ...).
    /// </summary>
    public interface IApplicationLicense
    {
        List<Application> ApplicationFullList(GetAppListFilter i_getAppListFilter);
        /// <summary>
        /// An overload takes a version string as a second argument.
        /// </summary>
        Application GetApplication(string i_AppID);
        Application GetApplication(string i_AppID, string i_AppVer);
        List<Application> EnumApplication(ApplicationFilter i_filter);
        List<Application> EnumApplication(string i_key);
        void SetApplication(List<Application> i_applicationInfos);
        /// <summary>
        /// Takes long keys but returns strings, not the keys it was given.
        /// </summary>
        List<string> RemoveApplication(List<long> i_keys);
        List<long> CheckApplications(List<long> i_keys);
        /// <summary>
        /// Acts on a single application key, unlike the list-based setters around it, and returns a
        /// ServletUpdateResult.
        /// </summary>
        ServletUpdateResult SetAppServletAddress(long i_key, string i_appServletAddress);
        SettingDataFileAddData SetAppSettingDataFile(List<long> i_appKeys, long i_settingDataFileKey);

        List<NativeApplication> EnumNativeApplication(List<long> i_KeyList);
        List<NativeApplication> EnumNativeApplication(string i_AppPackageName);
        List<NativeApplication> EnumNativeApplication_AppSelect();
        NativeApplication GetNativeApplication(string i_AppID);
        List<TargetPackageInfo> EnumTargetPackageInfo(List<string> i_PackNameList);
        List<NativeOptionLicense> EnumNativeOptionLicense(List<long> i_Keys);
        List<NativeOptionLicenseSet> EnumNativeOptionLicense(List<TargetNativeOptionLicFilter> i_FilterList);
        List<LicensePackage> EnumNativeOptionLicPackage(List<long> i_Keys);
        List<LicensePackage> EnumNativeOptionLicPackage(List<string> i_PackageIdList);
        List<NativeOptionLicPackageSet> EnumNativeOptionLicPackage(List<TargetNativeOptionLicPackageFilter> i_FilterList);
        List<long> CheckNativeOptionPackage(List<long> i_Keys);
        void SetNativeOptionLicense(List<NativeOptionLicense> i_NativeList);

        /// <summary>
        /// The EnumLicense overloads take a LicenseFilter, long keys, string licence identifiers or
        /// target filters. The string-identifier overload returns License rather than
        /// Model.ApplicationLicense, and the target-filter overload returns sets.
        /// ApplicationLicense.select builds its List&lt;License&gt; from the LicenseFilter
        /// overload.
        /// </summary>
        List<Model.ApplicationLicense> EnumLicense(LicenseFilter i_Filter);
        List<Model.ApplicationLicense> EnumLicense(List<long> i_Keys);
        List<License> EnumLicense(List<string> i_LicIdList);
        List<ApplicationLicenseSet> EnumLicense(List<TargetAppLicenseFilter> i_FilterList);
        List<Model.ApplicationLicense> EnumApplicationLicense(List<string> i_LicIdList);
        List<string> ExistLicense(List<string> i_licenseIDs);
        List<long> CheckLicenses(List<long> i_keys);
        void SetAppLicense(List<Model.ApplicationLicense> i_AppLicList);
        void RemoveLicense(List<long> i_keys);
        /// <summary>
        /// Marks one licence, given by its unique long ID, with a LicenseUsed value.
        /// SetUsedLicensePackage does the same for a list of package IDs.
        /// </summary>
        void SetUsedLicense(long i_LicenseUniqID, LicenseUsed i_IsUsed);
        List<string> EnumLicUsedInfo(long i_LicenseUniqID);
        /// <summary>
        /// Pairs one device serial number with a list of licence unique IDs.
        /// </summary>
        void SetLicUsedInfo(string i_DeviceSerialNo, List<long> i_LicenseUniqIDs);
        List<long> EnumUsedLicenseUniqueID(string i_serialNo);

        LicensePackage GetLicensePackage(long i_key);
        void SetLicensePackage(List<LicensePackage> i_LicPackageInfos);
        void RemoveLicensePackage(List<long> i_keys);
        void SetUsedLicensePackage(List<long> i_LicensePackageUniqIDs, LicenseUsed i_IsUsed);
        List<int> EnumDeviceFunctionIdInPackage(long i_packageID);

        /// <summary>
        /// Takes a device ID and a DeviceType. EnumInstalledApplication takes the same kind of long
        /// device ID.
        /// </summary>
        void SetInstalledApplication(long i_DeviceID, DeviceType i_DeviceType);
        List<InstalledApplication> EnumInstalledApplication(long i_DeviceID);

        /// <summary>
        /// The migration members take or return lists of Model.ApplicationLicense, like
        /// SetAppLicense.
        /// </summary>
        void MigerateUpdateAppLicense(List<Model.ApplicationLicense> i_AppLicList);
        void MigrateS1UpdateLicense(List<Model.ApplicationLicense> i_s1UpdateLicList);
        List<Model.ApplicationLicense> MigrateEnumS1UpdateLicenseIds();
    }
}
