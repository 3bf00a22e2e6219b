namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.ApiCode
{
    #region MEAPApplication

    /// <summary>
    /// Class for Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.Application
    /// </summary>
    public sealed class Application
    {
        /// <summary>
        /// Holds only numeric operation codes and is never instantiated.
        /// </summary>
        private Application()
        {
            //nop
            ;
        }

        /// <summary>Import API : Read</summary>
        public static readonly uint Import_Read = ClassId.Application | 0x0100;//!< Import API : Read

        /// <summary>RemoveFile API : RemoveFile</summary>
        public static readonly uint RemoveFile = ClassId.Application | 0x0300;//!< RemoveFile API : RemoveFile

		/// <summary>Export API : byAppID	※Joinをセットで使用しないこと</summary>
		public static readonly uint Export_ByApp = ClassId.Application | 0x0400;		//!< Export API : byAppID

    }   //End of class Application

    #endregion MEAPApplication

    #region License

    /// <summary>
    /// Class for Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.License
    /// </summary>
    public sealed class License
    {
        private License()
        {
            //nop
            ;
        }

        /// <summary>Import API : Read</summary>
        public static readonly uint Import_Read = ClassId.License | 0x100;  //!< Import API : Read

        /// <summary>RemoveFile API : RemoveFile</summary>
        public static readonly uint RemoveFile = ClassId.License | 0x300;//!< RemoveFile API : RemoveFile

        /// <summary>Export API : Zip File</summary>
        public static readonly uint Export_ZipedFile = ClassId.License | 0x400;//!< Export API : Zip File

        /// <summary>Export API : Binary File	※ApplcationのExport_byAppをセットで使用しないこと</summary>
        public static readonly uint Export_Binary_ByLicense = ClassId.License | 0x500;//!< Export API : Binary File

		/// <summary>Export API : Binary File	※ApplcationのExport_byAppをセットで使用しないこと</summary>
		public static readonly uint Export_Binary_ByKey = ClassId.License | 0x600;//!< Export API : byKey

		/// <summary>Export API : StringFormat File	※ApplcationのExport_byAppをセットで使用しないこと</summary>
		public static readonly uint Export_String_ByLicense = ClassId.License | 0x700;//!< Export API : StringFormat File

		/// <summary>Export API : StringFormat File	※ApplcationのExport_byAppをセットで使用しないこと</summary>
		public static readonly uint Export_String_ByKey = ClassId.License | 0x800;//!< Export API : byKey

        /// <summary>Export API : LicensePackage File	※ApplcationのExport_byAppをセットで使用しないこと</summary>
        public static readonly uint Export_Binary_ByLicensePackage = ClassId.License | 0x0900;        //!< Export API : byLicensePackage

    }	//End of class License

    #endregion License

    #region Utility

    /// <summary>
    /// Class for Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.Utility
    /// </summary>
    public sealed class Utility
    {
        private Utility()
        {
            //nop
            ;
        }

        /// <summary>Utility API : RemoveExtractFolder</summary>
        public static readonly uint RemoveExtractFolder = ClassId.Utility | 0x0100; //!< Utility API : RemoveExtractFolder

        /// <summary>Utility API : SaveArchivedDocument</summary>
        public static readonly uint SaveArchivedDocument = ClassId.Utility | 0x0200; //!< Utility API : SaveArchivedDocument

        /// <summary>Get Archived Document</summary>
        public static readonly uint GetArchivedDocument = ClassId.Utility | 0x0300; //!< Utility API : GetArchivedDocument

        /// <summary>Remove Archived Document</summary>
        public static readonly uint RemoveArchivedDocument = ClassId.Utility | 0x0400; //!< Utility API : RemoveArchivedDocument

        /// <summary>Get File information</summary>
        public static readonly uint GetFileData = ClassId.Utility | 0x0500; //!< Utility API : GetFileData

        /// <summary>Encript data</summary>
        public static readonly uint FileExchangeEncript = ClassId.Utility | 0x0600; //!< Utility API : FileExchangeEncript

        /// <summary>Decript data</summary>
        public static readonly uint FileExchangeDecrypt = ClassId.Utility | 0x0700; //!< Utility API : FileExchangeDecrypt
    }

    #endregion Utility


    #region Device
    /// <summary>
    /// Class for Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.Device
    /// </summary>
    public sealed class Device
    {
        private Device()
        {
            //nop
            ;
        }

        /// <summary>API for getting serial no of the device</summary>
        public static readonly uint ExportSerial = ClassId.Device | 0x0100; //!< Device API : Export serial

        /// <summary>API for exporting installed application info of the device</summary>
        public static readonly uint ExportInstalledAppInfo = ClassId.Device | 0x0200; //!< Device API : Export insatalled application info
    }
    #endregion Device

    #region Preference

    public sealed class Preference
    {
        private Preference()
        {
            //nop
            ;
        }

        /// <summary>SaveArchivedPrefFileToTemp API WorkFlow : byte[]</summary>
        public static readonly uint SaveArchivedPrefFileToTemp_byte = ClassId.Preference | 0x0600;                  //!< Utility API : SaveArchivedPrefFileToTemp_byte

        /// <summary>SaveArchivedPrefFileToTemp API WorkFlow  : Stream</summary>
        public static readonly uint SaveArchivedPrefFileToTemp_stream = ClassId.Preference | 0x0700;                //!< Utility API : SaveArchivedPrefFileToTemp_stream

        /// <summary>ConvertZipDataToXmlFile API WorkFlow</summary>
        public static readonly uint ConvertZipByteArrToXmlFile = ClassId.Preference | 0x0C00;                       //!< Utility API : ConvertZipDataToXmlFile
        /// <summary>ConvertXmlFileToZipData API WorkFlow</summary>
        public static readonly uint ConvertXmlFileToZipByteArr = ClassId.Preference | 0x0D00;                       //!< Utility API : ConvertXmlFileToZipData

        /// <summary>
        /// 0x0F00 is skipped in this class, and the next code jumps to 0x1000.
        /// </summary>
        public static readonly uint GetAppIdListFromZipArr = ClassId.Preference | 0x0E00;                           //!< Preference API : get application list from MPP ziped byte array
        public static readonly uint CheckEntryExistence = ClassId.Preference | 0x1000;                              //!< Preference API : check Entry Existence
        public static readonly uint DelNoDistributeAppInfo = ClassId.Preference | 0x1100;                           //!< Preference API : Remove apps info where distribute != MPA
    }

    #endregion Preference

    #region Configuration

    public sealed class Configuration
    {
        private Configuration()
        {
            //nop
            ;
        }

        /// <summary>SaveArchivedConfigFileToTemp API WorkFlow : byte[]</summary>
        public static readonly uint SaveArchivedConfigFileToTemp_byte = ClassId.Configuration | 0x0600;             //!< Utility API : SaveArchivedConfigFileToTemp_byte

        /// <summary>SaveArchivedConfigFileToTemp API WorkFlow  : Stream</summary>
        public static readonly uint SaveArchivedConfigFileToTemp_stream = ClassId.Configuration | 0x0700;           //!< Utility API : SaveArchivedConfigFileToTemp_stream

        /// <summary>ConvertZipDataToXmlFile API WorkFlow</summary>
        public static readonly uint ConvertZipByteArrToXmlFile = ClassId.Configuration | 0x0b00;                    //!< Utility API : ConvertZipDataToXmlFile
        /// <summary>ConvertXmlFileToZipData API WorkFlow</summary>
        public static readonly uint ConvertXmlFileToZipByteArr = ClassId.Configuration | 0x0C00;                    //!< Utility API : ConvertXmlFileToZipData

        public static readonly uint GetAppIdListFromZipArr = ClassId.Configuration | 0x0D00;                        //!< Configuration API : get application list from MPA ziped byte array
        public static readonly uint CheckEntryExistence = ClassId.Configuration | 0x0E00;                           //!< Configuration API : check Entry Existence
        public static readonly uint DelNoDistributeAppInfo = ClassId.Configuration | 0x0F00;                        //!< Configuration API : Remove apps info where distribute != MPA		
    }

    #endregion Configuration

    #region Backup

    /// <summary>
    /// Class for Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.Backup
    /// </summary>
    public sealed class Backup
    {
        private Backup()
        {
            //nop
            ;
        }

        /// <summary>AnalyzeBackupData IF API WorkFlow</summary>
        public static readonly uint AnalyzeImportBackupData = ClassId.Backup | 0x0100;                          //!< Backup API : AnalyzeImportBackupData

        /// <summary>ExportBackup IF API WorkFlow</summary>
        public static readonly uint ExportBackup = ClassId.Backup | 0x0300;                                    //!< Backup API : ExportBackup

        /// <summary>SaveArchivedBackupFileToTemp API WorkFlow : byte[]</summary>
        public static readonly uint SaveArchivedBackupFileToTemp_byte = ClassId.Backup | 0x0400;               //!< Utility API : SaveArchivedBackupFileToTemp_byte

        /// <summary>SaveArchivedBackupFileToTemp API WorkFlow : Stream</summary>
        public static readonly uint SaveArchivedBackupFileToTemp_stream = ClassId.Backup | 0x0500;             //!< Utility API : SaveArchivedBackupFileToTemp_stream

        public static readonly uint BackupFileExtract = ClassId.Backup | 0x0600;                               //!< Backup API : BackupFileExtract
    }
    #endregion Backup

    #region SettingDataFile

    /// <summary>
    /// Class for Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.SettingDataFile
    /// </summary>
    public sealed class SettingDataFile
    {
        private SettingDataFile()
        {
            //nop
            ;
        }

        /// <summary>Remove API </summary>
        public static readonly uint Remove = ClassId.SettingDataFile | 0x0100;                               //!< Remove API

        /// <summary>Export API</summary>
        public static readonly uint Export = ClassId.SettingDataFile | 0x0200;                               //!< Export API

    }
    #endregion SettingDataFile

    #region LEA

    /// <summary>
    /// Class for Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess.LEA
    /// </summary>
    public sealed class LEA
    {
        private LEA()
        {
            //nop
            ;
        }

        /// <summary>ConvertDataBagArrToLEAFile API WorkFlow</summary>
        public static readonly uint ConvertDataBagArrToLEAFile = ClassId.LEA | 0x0300;                    //!< Utility API : ConvertDataBagArrToLEAFile
        /// <summary>ConvertLEAFileToDataBagArr API WorkFlow</summary>
        public static readonly uint ConvertLEAFileToDataBagArr = ClassId.LEA | 0x0400;                    //!< Utility API : ConvertLEAFileToDataBagArr
		/// <summary>GetLEARDLAppInfo API WorkFlow</summary>
		public static readonly uint GetLEARDLAppInfo = ClassId.LEA | 0x0500;                    //!< Utility API : GetLEARDLAppInfo
	}

    #endregion LEA
}
