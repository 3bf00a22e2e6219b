using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal.ApiCode
{
    /// <summary>
    /// APIコードのクラスIDです。(0x00008800 ～ 0x0000881F)
    /// クラスIDは、ModuleErrIdクラス から渡されます。
    /// </summary>
    public sealed class ApplicationLicense
    {
        /// <summary>
        /// The private constructor blocks creating an instance. This type only holds constants.
        /// </summary>
        private ApplicationLicense()
        {
        }

        /// <summary>
        /// ApplicationFullList
        /// 0x00008900
        /// </summary>
        public static readonly uint ApplicationFullList = ClassId.ApplicationLicense | 0x100;

        /// <summary>
        /// GetApplication
        /// 0x00008A00
        /// </summary>
        public static readonly uint GetApplication = ClassId.ApplicationLicense | 0x200;

        /// <summary>
        /// EnumApplication
        /// 0x00008B00
        /// </summary>
        public static readonly uint EnumApplication = ClassId.ApplicationLicense | 0x300;

        /// <summary>
        /// SetApplication
        /// 0x00008C00
        /// </summary>
        public static readonly uint SetApplication = ClassId.ApplicationLicense | 0x400;

        /// <summary>
        /// RemoveApplication
        /// 0x00008D00
        /// </summary>
        public static readonly uint RemoveApplication = ClassId.ApplicationLicense | 0x500;

        /// <summary>
        /// GetLicense
        /// 0x00008E00
        /// </summary>
        public static readonly uint GetLicense = ClassId.ApplicationLicense | 0x600;

        /// <summary>
        /// EnumLicense
        /// 0x00008F00
        /// </summary>
        public static readonly uint EnumLicense = ClassId.ApplicationLicense | 0x700;

        /// <summary>
        /// EnumLicUsedInfo
        /// 0x00009000
        /// </summary>
        public static readonly uint EnumLicUsedInfo = ClassId.ApplicationLicense | 0x800;

        /// <summary>
        /// SetLicense
        /// 0x00009100
        /// </summary>
        public static readonly uint SetLicense = ClassId.ApplicationLicense | 0x900;

        /// <summary>
        /// SetLicUsedInfo
        /// 0x00009200
        /// </summary>
        public static readonly uint SetLicUsedInfo = ClassId.ApplicationLicense | 0xA00;

        /// <summary>
        /// RemoveLicense
        /// 0x00009300
        /// </summary>
        public static readonly uint RemoveLicense = ClassId.ApplicationLicense | 0xB00;

        /// <summary>
        /// SetUsedLicense
        /// 0x00009400
        /// </summary>
        public static readonly uint SetUsedLicense = ClassId.ApplicationLicense | 0xC00;

        /// <summary>
        /// ExistLicense
        /// 0x00009500
        /// </summary>
        public static readonly uint ExistLicense = ClassId.ApplicationLicense | 0xD00;

        /// <summary>
        /// EnumApplicationPackage
        /// 0x00009600
        /// </summary>
        public static readonly uint EnumApplicationPackage = ClassId.ApplicationLicense | 0xE00;

        /// <summary>
        /// GetApplicationPackage
        /// 0x00009700
        /// </summary>
        public static readonly uint GetApplicationPackage = ClassId.ApplicationLicense | 0xF00;

        /// <summary>
        /// RemoveApplicationPackage
        /// 0x00009800
        /// </summary>
        public static readonly uint RemoveApplicationPackage = ClassId.ApplicationLicense | 0x1000;

        /// <summary>
        /// SetApplicationPackage
        /// 0x00009900
        /// </summary>
        public static readonly uint SetApplicationPackage = ClassId.ApplicationLicense | 0x1100;

        /// <summary>
        /// EnumLicensePackage
        /// 0x00009A00
        /// </summary>
        public static readonly uint EnumLicensePackage = ClassId.ApplicationLicense | 0x1200;

        /// <summary>
        /// GetLicensePackage
        /// 0x00009B00
        /// </summary>
        public static readonly uint GetLicensePackage = ClassId.ApplicationLicense | 0x1300;

        /// <summary>
        /// RemoveLicensePackage
        /// 0x00009C00
        /// </summary>
        public static readonly uint RemoveLicensePackage = ClassId.ApplicationLicense | 0x1400;

        /// <summary>
        /// SetLicensePackage
        /// 0x00009D00
        /// </summary>
        public static readonly uint SetLicensePackage = ClassId.ApplicationLicense | 0x1500;

        /// <summary>
        /// SetUsedLicensePackage
        /// 0x00009E00
        /// </summary>
        public static readonly uint SetUsedLicensePackage = ClassId.ApplicationLicense | 0x1600;

        /// <summary>
        /// SetInstalledApplication
        /// 0x00009F00
        /// </summary>
        public static readonly uint SetInstalledApplication = ClassId.ApplicationLicense | 0x1700;

        /// <summary>
        /// EnumInstalledApplication
        /// 0x0000A000
        /// </summary>
        public static readonly uint EnumInstalledApplication = ClassId.ApplicationLicense | 0x1800;

        /// <summary>
        /// CheckApplications
        /// 0x0000A100
        /// </summary>
        public static readonly uint CheckApplications = ClassId.ApplicationLicense | 0x1900;

        /// <summary>
        /// CheckLicenses
        /// 0x0000A200
        /// </summary>
        public static readonly uint CheckLicenses = ClassId.ApplicationLicense | 0x1A00;

        /// <summary>
        /// EnumApplication_ikey
        /// 0x0000A300
        /// </summary>
        public static readonly uint EnumApplication_ikey = ClassId.ApplicationLicense | 0x1B00;

        /// <summary>
        /// EnumNativeApplication
        /// 0x0000A400
        /// </summary>
        public static readonly uint EnumNativeApplication = ClassId.ApplicationLicense | 0x1C00;

        /// <summary>
        /// EnumTargetPackageInfo
        /// </summary>
        public static readonly uint EnumTargetPackageInfo = ClassId.ApplicationLicense | 0x1D00;

        /// <summary>
        /// EnumNativeOptionLicense
        /// </summary>
        public static readonly uint EnumNativeOptionLicense = ClassId.ApplicationLicense | 0x1E00;

        /// <summary>
        /// EnumNativeOptionLicPackage
        /// </summary>
        public static readonly uint EnumNativeOptionLicPackage = ClassId.ApplicationLicense | 0x1F00;

        /// <summary>
        /// CheckNativeOptionPackage
        /// </summary>
        public static readonly uint CheckNativeOptionPackage = ClassId.ApplicationLicense | 0x2000;

        /// <summary>
        /// EnumUsedLicenseUniqueID
        /// </summary>
        public static readonly uint EnumUsedLicenseUniqueID = ClassId.ApplicationLicense | 0x2100;

        /// <summary>
        /// EnumNativeApplication_AppSelect
        /// </summary>
        public static readonly uint EnumNativeApplication_AppSelect = ClassId.ApplicationLicense | 0x2200;

        /// <summary>
        /// EnumDeviceFunctionIdInPackage
        /// </summary>
        public static readonly uint EnumDeviceFunctionIdInPackage = ClassId.ApplicationLicense | 0x2300;

        /// <summary>
        /// SetAppServletAddress
        /// </summary>
        public static readonly uint SetAppServletAddress = ClassId.ApplicationLicense | 0x2400;

        /// <summary>
        /// SetAppSettingDataFile
        /// </summary>
        public static readonly uint SetAppSettingDataFile = ClassId.ApplicationLicense | 0x2500;

        /// <summary>
        /// EnumApplicationLicense
        /// </summary>
        public static readonly uint EnumApplicationLicense = ClassId.ApplicationLicense | 0x2600;

        /// <summary>
        /// MigerateUpdateAppLicense
        /// </summary>
        public static readonly uint MigerateUpdateAppLicense = ClassId.ApplicationLicense | 0x2700;

        /// <summary>
        /// MigrateS1UpdateLicense
        /// </summary>
        public static readonly uint MigrateS1UpdateLicense = ClassId.ApplicationLicense | 0x2800;

        /// <summary>
        /// MigrateEnumS1UpdateLicenseIds
        /// </summary>
        public static readonly uint MigrateEnumS1UpdateLicenseIds = ClassId.ApplicationLicense | 0x2900;

    }

    /// <summary>
    /// APIコードのクラスIDです。(0x00008820 ～ 0x0000883F)
    /// クラスIDは、ModuleErrIdクラス から渡されます。
    /// </summary>
    public sealed class Device
    {
        private Device()
        {
        }

        /// <summary>
        /// Enum
        /// </summary>
        public static readonly uint Enum = ClassId.Device | 0x100;

        /// <summary>
        /// Get
        /// </summary>
        public static readonly uint Get = ClassId.Device | 0x200;

        /// <summary>
        /// Set
        /// </summary>
        public static readonly uint Set = ClassId.Device | 0x300;

        /// <summary>
        /// Add
        /// </summary>
        public static readonly uint Add = ClassId.Device | 0x400;

        /// <summary>
        /// Remove
        /// </summary>
        public static readonly uint Remove = ClassId.Device | 0x500;

        /// <summary>
        /// Clear
        /// </summary>
        public static readonly uint Clear = ClassId.Device | 0x600;

        /// <summary>
        /// SetDISVersion
        /// </summary>
        public static readonly uint SetDISVersion = ClassId.Device | 0x1400;

        /// <summary>
        /// SetIsWLS
        /// </summary>
        public static readonly uint SetIsWLS = ClassId.Device | 0x1500;

        /// <summary>
        /// GetDISVersion
        /// </summary>
        public static readonly uint GetDISVersion = ClassId.Device | 0x1600;

        /// <summary>
        /// GetIsWLS
        /// </summary>
        public static readonly uint GetIsWLS = ClassId.Device | 0x1700;

        /// <summary>
        /// SetIsEagle
        /// </summary>
        public static readonly uint SetIsEagle = ClassId.Device | 0x1800;

        /// <summary>
        /// SetIsLEA
        /// </summary>
        public static readonly uint SetIsLEA = ClassId.Device | 0x1900;

        /// <summary>
        /// CheckLEADevice
        /// </summary>
        public static readonly uint CheckLEADevice = ClassId.Device | 0x1A00;

        /// <summary>
        /// EnumDevices
        /// </summary>
        public static readonly uint EnumDevices = ClassId.Device | 0x700;

        /// <summary>
        /// createFilterBase
        /// </summary>
        public static readonly uint createFilterBase = ClassId.Device | 0x800;

        /// <summary>
        /// getFilterParameter
        /// </summary>
        public static readonly uint getFilterParameter = ClassId.Device | 0x900;

        /// <summary>
        /// getFilterParameterBase
        /// </summary>
        public static readonly uint getFilterParameterBase = ClassId.Device | 0xA00;

        /// <summary>
        /// getFilterProductTypes
        /// </summary>
        public static readonly uint getFilterProductTypes = ClassId.Device | 0xB00;

        /// <summary>
        /// setFilter
        /// </summary>
        public static readonly uint setFilter = ClassId.Device | 0xC00;

        /// <summary>
        /// setFilterBase
        /// </summary>
        public static readonly uint setFilterBase = ClassId.Device | 0xD00;

        /// <summary>
        /// setFilterProductTypes
        /// </summary>
        public static readonly uint setFilterProductTypes = ClassId.Device | 0xE00;

        /// <summary>
        /// createFilterLike
        /// </summary>
        public static readonly uint createFilterLike = ClassId.Device | 0xF00;

        /// <summary>
        /// createFilterEqual
        /// </summary>
        public static readonly uint createFilterEqual = ClassId.Device | 0x1000;

        /// <summary>
        /// createFilterIPAddress
        /// </summary>
        public static readonly uint createFilterIPAddress = ClassId.Device | 0x1100;

        /// <summary>
        /// createFilterProductTypes
        /// </summary>
        public static readonly uint createFilterProductTypes = ClassId.Device | 0x1200;

        /// <summary>
        /// ConvertToInfo
        /// </summary>
        public static readonly uint ConvertToInfo = ClassId.Device | 0x1300;
    }

    /// <summary>
    /// APIコードのクラスIDです。(0x00008840 ～ 0x0000885F)
    /// クラスIDは、ModuleErrIdクラス から渡されます。
    /// </summary>
    public sealed class Task
    {
        private Task()
        {
        }

        /// <summary>
        /// Add
        /// 0x00008940
        /// </summary>
        public static readonly uint Add = ClassId.Task | 0x100;

        /// <summary>
        /// Set
        /// 0x00008A40
        /// </summary>
        public static readonly uint Set = ClassId.Task | 0x200;

        /// <summary>
        /// Get
        /// 0x00008B40
        /// </summary>
        public static readonly uint Get = ClassId.Task | 0x300;

        /// <summary>
        /// Enum
        /// </summary>
        public static readonly uint Enum = ClassId.Task | 0xB00;

        /// <summary>
        /// Remove
        /// </summary>
        public static readonly uint Remove = ClassId.Task | 0xC00;

        /// <summary>
        /// AddTaskInfo
        /// </summary>
        public static readonly uint AddTaskInfo = ClassId.Task | 0x400;

        /// <summary>
        /// AddAddressInfos
        /// </summary>
        public static readonly uint AddAddressInfos = ClassId.Task | 0x500;

        /// <summary>
        /// SetToTask
        /// </summary>
        public static readonly uint SetToTask = ClassId.Task | 0x600;

        /// <summary>
        /// SetSqlParamForUpdateTask
        /// </summary>
        public static readonly uint SetSqlParamForUpdateTask = ClassId.Task | 0x700;

        /// <summary>
        /// GetTaskInfo
        /// </summary>
        public static readonly uint GetTaskInfo = ClassId.Task | 0x800;

        /// <summary>
        /// GetAddressInfos
        /// </summary>
        public static readonly uint GetAddressInfos = ClassId.Task | 0x900;

        /// <summary>
        /// RemoveTaskInfo
        /// </summary>
        public static readonly uint RemoveTaskInfo = ClassId.Task | 0xA00;

        /// <summary>
        /// convToTaskInfo
        /// </summary>
        public static readonly uint convToTaskInfo = ClassId.Task | 0xD00;

        /// <summary>
        /// setTask
        /// </summary>
        public static readonly uint setTask = ClassId.Task | 0xE00;
    }

    /// <summary>
    /// APIコードのクラスIDです。(0x00008860 ～ 0x0000887F)
    /// クラスIDは、ModuleErrIdクラス から渡されます。
    /// </summary>
    public sealed class TaskLog
    {
        private TaskLog()
        {
        }

        /// <summary>
        /// Add
        /// 0x00008960
        /// </summary>
        public static readonly uint Add = ClassId.TaskLog | 0x100;

        /// <summary>
        /// Set
        /// 0x00008A60
        /// </summary>
        public static readonly uint Set = ClassId.TaskLog | 0x200;

        /// <summary>
        /// Get
        /// 0x00008B60
        /// </summary>
        public static readonly uint Get = ClassId.TaskLog | 0x300;

        /// <summary>
        /// AddTaskLogInfo
        /// </summary>
        public static readonly uint AddTaskLogInfo = ClassId.TaskLog | 0x400;

        /// <summary>
        /// SetToTaskLog
        /// </summary>
        public static readonly uint SetToTaskLog = ClassId.TaskLog | 0x500;

        /// <summary>
        /// SetSqlParamForUpdateTaskLog
        /// </summary>
        public static readonly uint SetSqlParamForUpdateTaskLog = ClassId.TaskLog | 0x600;

        /// <summary>
        /// GetTaskLogInfo
        /// </summary>
        public static readonly uint GetTaskLogInfo = ClassId.TaskLog | 0x700;

        /// <summary>
        /// RemoveTaskLogInfo
        /// </summary>
        public static readonly uint RemoveTaskLogInfo = ClassId.TaskLog | 0x800;

        /// <summary>
        /// SetTaskLogDetail
        /// </summary>
        public static readonly uint SetTaskLogDetail = ClassId.TaskLog | 0x900;

        /// <summary>
        /// GetTaskLogDetail
        /// </summary>
        public static readonly uint GetTaskLogDetail = ClassId.TaskLog | 0xA00;

        /// <summary>
        /// GetRecoveryTask
        /// </summary>
        public static readonly uint GetRecoveryTask = ClassId.TaskLog | 0xB00;

        /// <summary>
        /// CleanUp
        /// </summary>
        public static readonly uint CleanUp = ClassId.TaskLog | 0xC00;

        /// <summary>
        /// GetTaskLogDevice
        /// </summary>
        public static readonly uint GetTaskLogDevice = ClassId.TaskLog | 0xD00;

        /// <summary>
        /// SetResult
        /// </summary>
        public static readonly uint SetResult = ClassId.TaskLog | 0x1000;

        /// <summary>
        /// setTarget
        /// </summary>
        public static readonly uint setTarget = ClassId.TaskLog | 0xE00;

        /// <summary>
        /// getTaskLogTarget
        /// </summary>
        public static readonly uint getTaskLogTarget = ClassId.TaskLog | 0xF00;
    }

    /// <summary>
    /// APIコードのクラスIDです。(0x00008880 ～ 0x0000889F)
    /// クラスIDは、ModuleErrIdクラス から渡されます。
    /// </summary>
    public sealed class Utility
    {
        private Utility()
        {
        }

        /// <summary>
        /// ChangeToResultType
        /// 0x00008980
        /// </summary>
        public static readonly uint ChangeToResultType = ClassId.Utility | 0x100;
    }

    /// <summary>
    /// APIコードのクラスIDです。(0x9000 ～ 0x90DF)
    /// クラスIDは、ModuleErrIdクラス から渡されます。
    /// </summary>
    public sealed class Installer
    {
        private Installer()
        {
        }

        /// <summary>
        /// SqlScriptExecuter
        /// 0x00009100
        /// </summary>
        public static readonly uint SqlScriptExecuter = ClassId.Installer | 0x100;

        /// <summary>
        /// CheckDataBase
        /// 0x00009200
        /// </summary>
        public static readonly uint CheckDataBase = ClassId.Installer | 0x200;

        /// <summary>
        /// GetInstalledPluginVersion (内部でしか使われないので、使ってないです。)
        /// 0x00009300
        /// </summary>
        public static readonly uint GetPluginVersion = ClassId.Installer | 0x300;

        /// <summary>
        /// SetInstalledPluginVersion (内部でしか使われないので、使ってないです。)
        /// 0x00009400
        /// </summary>
        public static readonly uint SetPluginVersion = ClassId.Installer | 0x400;

        /// <summary>
        /// MigrateBeginning (Ver 1.0.2)
        /// 0x00009500
        /// </summary>
        public static readonly uint MigrateBeginning = ClassId.Installer | 0x500;

        /// <summary>
        /// MigrateData (Ver 1.0.2)
        /// 0x00009600
        /// </summary>
        public static readonly uint MigrateData = ClassId.Installer | 0x600;

        /// <summary>
        /// MigrateTask (Ver 1.0.2)
        /// 0x00009700
        /// </summary>
        public static readonly uint MigrateTask = ClassId.Installer | 0x700;

        /// <summary>
        /// MigrateTermination (Ver 1.0.2)
        /// 0x00009800
        /// </summary>
        public static readonly uint MigrateTermination = ClassId.Installer | 0x800;

        /// <summary>
        /// MigrateErrorProcess (Ver 1.0.2)
        /// 0x00009900
        /// </summary>
        public static readonly uint MigrateErrorProcess = ClassId.Installer | 0x900;

        /// <summary>
        /// MigrateBeginning from 110
        /// 0x00009a00
        /// </summary>
        public static readonly uint MigrateBeginning_from110 = ClassId.Installer | 0xA00;

        /// <summary>
        /// MigrateData from 110
        /// 0x00009b00
        /// </summary>
        public static readonly uint MigrateData_from110 = ClassId.Installer | 0xB00;

        /// <summary>
        /// MigrateTermination from 110
        /// 0x00009c00
        /// </summary>
        public static readonly uint MigrateTermination_from110 = ClassId.Installer | 0xC00;

        /// <summary>
        /// MigrateErrorProcess from 110
        /// 0x00009d00
        /// </summary>
        public static readonly uint MigrateErrorProcess_from110 = ClassId.Installer | 0xD00;

        /// <summary>
        /// CheckDataBase_V1(1.0.2 コードNo07)
        /// 0x00009e00
        /// </summary>
        public static readonly uint CheckDataBase_V1 = ClassId.Installer | 0xE00;

        /// <summary>
        /// CheckDataBase_V110(1.1.0 コードNo08)
        /// 0x00009f00
        /// </summary>
        public static readonly uint CheckDataBase_V110 = ClassId.Installer | 0xF00;

        /// <summary>
        /// MigrateBeginning from 200(U05.00登場：Ver2.00のコードNo09)
        /// 0x0000a000
        /// </summary>
        public static readonly uint MigrateBeginning_from200 = ClassId.Installer | 0x1000;

        /// <summary>
        /// MigrateData from 200(U05.00登場：Ver2.00のコードNo09)
        /// 0x0000a100
        /// </summary>
        public static readonly uint MigrateData_from200 = ClassId.Installer | 0x1100;

        /// <summary>
        /// MigrateTermination from 200(U05.00登場：Ver2.00のコードNo09)
        /// 0x0000a200
        /// </summary>
        public static readonly uint MigrateTermination_from200 = ClassId.Installer | 0x1200;

        /// <summary>
        /// MigrateErrorProcess from 200(U05.00登場：Ver2.00のコードNo09)
        /// 0x0000a300
        /// </summary>
        public static readonly uint MigrateErrorProcess_from200 = ClassId.Installer | 0x1300;

        /// <summary>
        /// CheckDataBase_V200(2.00 コードNo09)
        /// 0x0000a400
        /// </summary>
        public static readonly uint CheckDataBase_V200 = ClassId.Installer | 0x1400;

        /// <summary>
        /// MigrateBeginning from 201
        /// </summary>
        public static readonly uint MigrateBeginning_from201 = ClassId.Installer | 0x5000;

        /// <summary>
        /// MigrateData from 201(コードNo09.1)
        /// 0x0000a600
        /// </summary>
        public static readonly uint MigrateData_from201 = ClassId.Installer | 0x1600;

        /// <summary>
        /// MigrateTermination from 201(コードNo09.1)
        /// 0x0000a700
        /// </summary>
        public static readonly uint MigrateTermination_from201 = ClassId.Installer | 0x1700;

        /// <summary>
        /// MigrateErrorProcess from 201(コードNo09.1)
        /// 0x0000a800
        /// </summary>
        public static readonly uint MigrateErrorProcess_from201 = ClassId.Installer | 0x1800;

        /// <summary>
        /// CheckDataBase_V201(U05.00以降拡張分、コードNo09.1)
        /// 0x0000a900
        /// </summary>
        public static readonly uint CheckDataBase_V201 = ClassId.Installer | 0x1900;

        /// <summary>
        /// MigrateData from 202(U07.20登場 コードNo10)
        /// 0x0000aa00
        /// </summary>
        public static readonly uint MigrateData_from202 = ClassId.Installer | 0x1A00;

        /// <summary>
        /// MigrateErrorProcess from 202(U07.20登場 コードNo10)
        /// 0x0000ab00
        /// </summary>
        public static readonly uint MigrateErrorProcess_from202 = ClassId.Installer | 0x1B00;

        /// <summary>
        /// CheckDataBase_V202(U07.20以降拡張分、コードNo10)
        /// 0x0000ac00
        /// </summary>
        public static readonly uint CheckDataBase_V202 = ClassId.Installer | 0x1C00;

        /// <summary>
        /// GetUseNowAuthModelList(U07.20以降)
        /// 0x0000ad00
        /// </summary>
        public static readonly uint GetUseNowAuthModelList = ClassId.Installer | 0x1D00;

        /// <summary>
        /// MigrateBeginning from 203
        /// 0x0000ae00
        /// </summary>
        public static readonly uint MigrateBeginning_from203 = ClassId.Installer | 0x1E00;

        /// <summary>
        /// MigrateData from 203
        /// 0x0000af00
        /// </summary>
        public static readonly uint MigrateData_from203 = ClassId.Installer | 0x1F00;

        /// <summary>
        /// MigrateTermination from 203
        /// 0x0000b000
        /// </summary>
        public static readonly uint MigrateTermination_from203 = ClassId.Installer | 0x2000;

        /// <summary>
        /// MigrateErrorProcess from 203
        /// 0x0000b100
        /// </summary>
        public static readonly uint MigrateErrorProcess_from203 = ClassId.Installer | 0x2100;

        /// <summary>
        /// CheckDataBase_V203
        /// 0x0000b200
        /// </summary>
        public static readonly uint CheckDataBase_V203 = ClassId.Installer | 0x2200;

    }

    /// <summary>
    /// APIコードのクラスIDです。(0x00009900 ～ 0x0000991F)
    /// クラスIDは、ModuleErrIdクラス から渡されます。
    /// </summary>
    public sealed class ApplicationPackage
    {
        private ApplicationPackage()
        {
        }

        /// <summary>
        /// Enum
        /// 0x00009a00
        /// </summary>
        public static readonly uint Enum = ClassId.ApplicationPackage | 0x100;

        /// <summary>
        /// Get
        /// </summary>
        public static readonly uint Get = ClassId.ApplicationPackage | 0x200;

        /// <summary>
        /// enumAppPackage
        /// </summary>
        public static readonly uint enumAppPackage = ClassId.ApplicationPackage | 0x300;

        /// <summary>
        /// Set
        /// </summary>
        public static readonly uint Set = ClassId.ApplicationPackage | 0x400;

        /// <summary>
        /// SetApplicationPackage
        /// </summary>
        public static readonly uint SetApplicationPackage = ClassId.ApplicationPackage | 0x500;

        /// <summary>
        /// Remove
        /// </summary>
        public static readonly uint Remove = ClassId.ApplicationPackage | 0x600;

        /// <summary>
        /// SetApplicationPackage_iAppPackageInfoList
        /// </summary>
        public static readonly uint SetApplicationPackage_iAppPackageInfoList = ClassId.ApplicationPackage | 0x700;
    }

    /// <summary>
    /// APIコードのIDです。
    /// </summary>
    public sealed class LicensePackage
    {
        private LicensePackage()
        {
        }

        /// <summary>
        /// Enum
        /// </summary>
        public static readonly uint Enum = ClassId.LicensePackage | 0x100;

        /// <summary>
        /// GetLicensePackage
        /// </summary>
        public static readonly uint GetLicensePackage = ClassId.LicensePackage | 0x200;

        /// <summary>
        /// Remove
        /// </summary>
        public static readonly uint Remove = ClassId.LicensePackage | 0x300;

        /// <summary>
        /// SetUsedLicensePackage
        /// </summary>
        public static readonly uint SetUsedLicensePackage = ClassId.LicensePackage | 0x400;

        /// <summary>
        /// Set
        /// </summary>
        public static readonly uint Set = ClassId.LicensePackage | 0x500;

        /// <summary>
        /// Set_iLicPackageInfoList
        /// </summary>
        public static readonly uint Set_iLicPackageInfoList = ClassId.LicensePackage | 0xA00;


        /// <summary>
        /// ConvertToInfo
        /// </summary>
        public static readonly uint ConvertToInfo = ClassId.LicensePackage | 0x600;

        /// <summary>
        /// readLicensePackage
        /// </summary>
        public static readonly uint readLicensePackage = ClassId.LicensePackage | 0x700;

        /// <summary>
        /// EnumLicensePackage
        /// </summary>
        public static readonly uint EnumLicensePackage = ClassId.LicensePackage | 0x800;

        /// <summary>
        /// SetLicensePackage
        /// </summary>
        public static readonly uint SetLicensePackage = ClassId.LicensePackage | 0x900;

        /// <summary>
        /// SetLicensePackage_iLicPackageInfoList
        /// </summary>
        public static readonly uint SetLicensePackage_iLicPackageInfoList = ClassId.LicensePackage | 0xB00;

 
    }
 
    /// <summary>
    /// APIコードのクラスIDです。(0x00009A20 ～ 0x00009A3F)
    /// クラスIDは、ModuleErrIdクラス から渡されます。
    /// </summary>
    public sealed class DeviceAuthSms
    {
        private DeviceAuthSms()
        {
        }

        /// <summary>
        /// GetAuthInfo
        /// 0x00009B20
        /// </summary>
        public static readonly uint GetAuthInfo = ClassId.DeviceAuthSms | 0x100;

        /// <summary>
        /// SetAuthInfo
        /// </summary>
        public static readonly uint SetAuthInfo = ClassId.DeviceAuthSms | 0x200;

        /// <summary>
        /// GetAuthInfo_iUserId
        /// </summary>
        public static readonly uint GetAuthInfo_iUserId = ClassId.DeviceAuthSms | 0x300;

        /// <summary>
        /// GetAuthInfo_All
        /// </summary>
        public static readonly uint GetAuthInfo_All = ClassId.DeviceAuthSms | 0x400;
    }

    /// <summary>
    /// APIコードのクラスIDです。(0xa800 ～ 0xa83f)
    /// クラスIDは、ModuleErrIdクラス から渡されます。
    /// </summary>
    public sealed class SettingXML
    {
        private SettingXML()
        {
        }

        /// <summary>
        /// SetSettingXmlArchiveInfo
        /// </summary>
        public static readonly uint SetSettingXmlArchiveInfo = ClassId.SettingXML | 0x100;

        /// <summary>
        /// GetSettingXmlArchiveInfo
        /// </summary>
        public static readonly uint GetSettingXmlArchiveInfo = ClassId.SettingXML | 0x200;

        /// <summary>
        /// RemoveSettingXmlArchiveInfo
        /// </summary>
        public static readonly uint RemoveSettingXmlArchiveInfo = ClassId.SettingXML | 0x300;
    }

    /// <summary>
    /// APIコードのクラスIDです。
    /// クラスIDは、ModuleErrIdクラス から渡されます。
    /// </summary>
    public sealed class Backup
    {
        private Backup()
        {
        }

        /// <summary>
        /// GetAllBackupInfo
        /// </summary>
        public static readonly uint GetAllBackupInfo = ClassId.Backup | 0x100;

        /// <summary>
        /// convertToBackupInfo
        /// </summary>
        public static readonly uint convertToBackupInfo = ClassId.Backup | 0x200;

        /// <summary>
        /// GetBackupInfo
        /// </summary>
        public static readonly uint GetBackupInfo = ClassId.Backup | 0x300;

        /// <summary>
        /// EnumBackupInfo
        /// </summary>
        public static readonly uint EnumBackupInfo = ClassId.Backup | 0x400;

        /// <summary>
        /// SetRetrievedBackup
        /// </summary>
        public static readonly uint SetRetrievedBackup = ClassId.Backup | 0x500;

        /// <summary>
        /// GetBackup
        /// </summary>
        public static readonly uint GetBackup = ClassId.Backup | 0x600;

        /// <summary>
        /// RemoveBackup
        /// </summary>
        public static readonly uint RemoveBackup = ClassId.Backup | 0x700;

        /// <summary>
        /// CheckBackupName
        /// </summary>
        public static readonly uint CheckBackupName = ClassId.Backup | 0x800;

        /// <summary>
        /// CheckRegisteredLimit
        /// </summary>
        public static readonly uint CheckRegisteredLimit = ClassId.Backup | 0x900;

        /// <summary>
        /// preCheck
        /// </summary>
        public static readonly uint preCheck = ClassId.Backup | 0xA00;

        /// <summary>
        /// checkBackupName_prv
        /// </summary>
        public static readonly uint checkBackupName_prv = ClassId.Backup | 0xB00;

        /// <summary>
        /// checkRegisteredLimit_prv
        /// </summary>
        public static readonly uint checkRegisteredLimit_prv = ClassId.Backup | 0xC00;

        /// <summary>
        /// addBackupInfo
        /// </summary>
        public static readonly uint addBackupInfo = ClassId.Backup | 0xD00;

        /// <summary>
        /// addBackupData
        /// </summary>
        public static readonly uint addBackupData = ClassId.Backup | 0xE00;

        /// <summary>
        /// getBackupData
        /// </summary>
        public static readonly uint getBackupData = ClassId.Backup | 0xF00;

        /// <summary>
        /// AddBackup
        /// </summary>
        public static readonly uint AddBackup = ClassId.Backup | 0x1000;

        /// <summary>
        /// escConvert
        /// </summary>
        public static readonly uint escConvert = ClassId.Backup | 0x1100;

        /// <summary>
        /// createBackupName
        /// </summary>
        public static readonly uint createBackupName = ClassId.Backup | 0x1200;

        /// <summary>
        /// addBackupForBackupTask
        /// </summary>
        public static readonly uint addBackupForBackupTask = ClassId.Backup | 0x1300;

        /// <summary>
        /// convertToLEAInfo
        /// </summary>
        public static readonly uint convertToLEAInfo = ClassId.Backup | 0x1400;

        /// <summary>
        /// convertToLEA
        /// </summary>
        public static readonly uint convertToLEA = ClassId.Backup | 0x1500;

        /// <summary>
        /// convertToAppInfo
        /// </summary>
        public static readonly uint convertToAppInfo = ClassId.Backup | 0x1600;

        /// <summary>
        /// addLEAData
        /// </summary>
        public static readonly uint addLEAData = ClassId.Backup | 0x1700;

        /// <summary>
        /// CheckLEABackupFile
        /// </summary>
        public static readonly uint CheckLEABackupFile = ClassId.Backup | 0x1800;
    }

    /// <summary>
    /// APIコードのクラスIDです。(0xb40 ～ 0xbbf)
    /// クラスIDは、ModuleErrIdクラス から渡されます。
    /// </summary>
    public sealed class SettingDataFile
    {
        private SettingDataFile()
        {
        }

        /// <summary>
        /// Set
        /// </summary>
        public static readonly uint Set = ClassId.SettingDataFile | 0x100;

        /// <summary>
        /// Enum
        /// </summary>
        public static readonly uint Enum = ClassId.SettingDataFile | 0x200;

        /// <summary>
        /// GetSettingDataFileList
        /// </summary>
        public static readonly uint GetSettingDataFileList = ClassId.SettingDataFile | 0x300;
        
        /// <summary>
        /// Remove
        /// </summary>
        public static readonly uint Remove = ClassId.SettingDataFile | 0x400;
    }
}
