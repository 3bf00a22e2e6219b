namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    /// <summary>
    /// Module:  Device target control
    /// Subtitle:  Target layer Module ID definition
    /// </summary>
    internal class ClassId
    {
        /// <summary>
        /// Private constructor: the class holds only static identifiers and is never instantiated.
        /// </summary>
        private ClassId()
        {
        }

        /// <summary>
        /// Identification code of CommandBase class
        /// </summary>
        public static readonly uint CommandBase = (uint)0x4000;

        /// <summary>
        /// Identification code of DeviceTarget class
        /// </summary>
        public static readonly uint DeviceTarget = (uint)0x8000;

        /// <summary>
        /// Identification code of Target class
        /// </summary>
        public static readonly uint Target = (uint)0xC000;

        /// <summary>
        /// Identification code of TargetManager class
        /// </summary>
        public static readonly uint TargetManager = (uint)0x10000;

        /// <summary>
        /// Identification code of SmsAuthenticate class
        /// </summary>
        public static readonly uint SmsAuthenticate = (uint)0x18000;

        /// <summary>
        /// Identification code of GetApplicationInfo class
        /// </summary>
        public static readonly uint GetApplicationInfo = (uint)0x1C000;

        /// <summary>
        /// Identification code of InstallApplication class
        /// </summary>
        public static readonly uint InstallApplication = (uint)0x20000;

        /// <summary>
        /// Identification code of InstallNativeLicense class
        /// </summary>
        public static readonly uint InstallNativeLicense = (uint)0x28000;

        /// <summary>
        /// Identification code of InstallNativeLicensePackage class
        /// </summary>
        public static readonly uint InstallNativeLicensePackage = (uint)0x2C000;

        /// <summary>
        /// Identification code of StartApplication class
        /// </summary>
        public static readonly uint StartApplication = (uint)0x30000;

        /// <summary>
        /// Identification code of StopApplication class
        /// </summary>
        public static readonly uint StopApplication = (uint)0x34000;

        /// <summary>
        /// Identification code of SubCommandBase class
        /// </summary>
        public static readonly uint SubCommandBase = (uint)0x38000;

        /// <summary>
        /// Identification code of UnInstallApplication class
        /// </summary>
        public static readonly uint UnInstallApplication = (uint)0x40000;

        /// <summary>
        /// Identification code of UpdateLicense class
        /// </summary>
        public static readonly uint UpdateLicense = (uint)0x44000;

        /// <summary>
        /// Identification code of CommandDeviceAuthSms class
        /// </summary>
        public static readonly uint CommandDeviceAuthSms = (uint)0x48000;

        /// <summary>
        /// Identification code of CommandGetAppInfo class
        /// </summary> 
        public static readonly uint CommandGetAppInfo = (uint)0x4C000;

        /// <summary>
        /// Identification code of CommandInstallApp class
        /// </summary>           
        public static readonly uint CommandInstallApp = (uint)0x50000;

        /// <summary>
        /// Identification code of CommandStartApp class
        /// </summary> 
        public static readonly uint CommandStartApp = (uint)0x58000;

        /// <summary>
        /// Identification code of CommandStopApp class
        /// </summary> 
        public static readonly uint CommandStopApp = (uint)0x5C000;

        /// <summary>
        /// Identification code of CommandUninstallApp class
        /// </summary> 
        public static readonly uint CommandUninstallApp = (uint)0x60000;

        /// <summary>
        /// Identification code of CommandUpdateLicense class
        /// </summary> 
        public static readonly uint CommandUpdateLicense = (uint)0x64000;

        /// <summary>
        /// Identification code of DISSubCommandBase class
        /// </summary> 
        public static readonly uint DISSubCommandBase = (uint)0x68000;

        /// <summary>
        /// Identification code of CommandDeviceAuthWLS class
        /// </summary> 
        public static readonly uint CommandDeviceAuthWLS = (uint)0x6C000;

        /// <summary>
        /// Identification code of WLSAuthenticate class
        /// </summary> 
        public static readonly uint WLSAuthenticate = (uint)0x70000;

        /// <summary>
        /// Identification code of EagleSubCommandBase class
        /// </summary> 
        public static readonly uint EagleSubCommandBase = (uint)0x74000;

        /// <summary>
        /// Identification code of CommandDistributeSetting class
        /// </summary> 
        public static readonly uint CommandDistributeSetting = (uint)0x78000;
        /// <summary>
        /// Identification code of ImportPreference class
        /// </summary> 
        public static readonly uint ImportPreference = (uint)0x7C000;

        /// <summary>
        /// 識別コード：[CommandDeleteSetting]クラス
        /// </summary>
        public static readonly uint CommandDeleteSetting = (uint)0x80000;

        /// <summary>
        /// 識別コード：[ErasePreference]クラス
        /// </summary>
        public static readonly uint ErasePreference = (uint)0x84000;

        /// <summary>
        /// 識別コード：[ImportConfiguration]クラス
        /// </summary>
        public static readonly uint ImportConfiguration = (uint)0x90000;

        /// <summary>
        /// 識別コード：[EraseConfiguration]クラス
        /// </summary>
        public static readonly uint EraseConfiguration = (uint)0x98000;

        /// <summary>
        /// 識別コード：[CommandBackup]クラス
        /// </summary>
        public static readonly uint CommandBackup = (uint)0x9C000;

        /// <summary>
        /// 識別コード：[ExportPreference]クラス
        /// </summary>
        public static readonly uint ExportPreference = (uint)0xA0000;

        /// <summary>
        /// 識別コード：[ExportConfiguration]クラス
        /// </summary>
        public static readonly uint ExportConfiguration = (uint)0xA4000;

        /// <summary>
        /// 識別コード：[VerifyWLSAccount]クラス
        /// </summary>
        public static readonly uint VerifyWLSAccount = (uint)0xC0000;

        /// <summary>
        /// 識別コード：[GetCredential]クラス
        /// </summary>
        public static readonly uint GetCredential = (uint)0xCC000;

        /// <summary>
        /// 識別コード：[EraseLEA]クラス
        /// </summary>
        public static readonly uint EraseLEA = (uint)0xD0000;

        /// <summary>
        /// 識別コード：[ImportLEA]クラス
        /// </summary>
        public static readonly uint ImportLEA = (uint)0xD4000;

        /// <summary>
        /// 識別コード：[LEASubcommandBase]クラス
        /// </summary> 
        public static readonly uint LEASubcommandBase = (uint)0xD8000;
        /// <summary>
        /// Identifiers are spaced in steps of 0x4000 so each class owns a separate block of codes;
        /// a new entry must not fall inside another block. The sequence is not contiguous, with
        /// gaps such as 0x24000 and 0x54000 unused here.
        /// </summary>
        public static readonly uint InstallTLSApplication = (uint)0xDC000;
        /// <summary>
        /// Keep every value here unique. Two classes sharing a block would make their error codes
        /// impossible to tell apart.
        /// </summary>
        public static readonly uint InstallTLSNativeLicensePackage = (uint)0xE0000;
    }
}
