namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// Class to Definition
    /// </summary>
    public sealed class Definition
    {
        #region [Constructor]

        /// <summary>
        /// Constructor to Definition
        /// </summary>
        private Definition()
        {
        }

        #endregion

        #region [Constant Definition]

        /// <summary>Install version number</summary>
        public static readonly int INSTALL_VERSION_V204 = 204;
        /// <summary>Install version number</summary>
        public static readonly int INSTALL_VERSION_V203 = 203;
        /// <summary>Install version number</summary>
        public static readonly int INSTALL_VERSION_V202 = 202;
        /// <summary>Install version number</summary>
        public static readonly int INSTALL_VERSION_V201 = 201;
        /// <summary>Install version number</summary>
        public static readonly int INSTALL_VERSION_V200 = 200;
        /// <summary>Install version number</summary>
        public static readonly int INSTALL_VERSION_V110 = 110;
        /// <summary>Install version number</summary>
        public static readonly int INSTALL_VERSION_V100 = 100;
        /// <summary>Not installed</summary>
        public static readonly int INSTALL_VERSION_NOT_INSTALLED = 0;

        /// <summary>File path of SQLScript to create DAM(ONLY master) table</summary>
        public static readonly string FILE_SQL_CREATE_TABLE = "DeviceApplicationManagement/SQLScripts/CreateTable_Dam.sql";

        /// <summary>File path of SQLScript to delete DAM(ONLY master) table</summary>
        public static readonly string FILE_SQL_DELETE_TABLE = "DeviceApplicationManagement/SQLScripts/DeleteTable_Dam.sql";

        /// <summary>File path of SQLScript to delete DAM temp table</summary>
        public static readonly string FILE_SQL_DELETE_TEMP_TABLE = "DeviceApplicationManagement/SQLScripts/DeleteTable_Temp_Dam.sql";

        /// <summary>File path of SQLScript to delete DAM old table</summary>
        public static readonly string FILE_SQL_DELETE_OLD_TABLE = "DeviceApplicationManagement/SQLScripts/DeleteTable_Old_Dam.sql";

        /// <summary>File path of SQLScript to create DAM temp table</summary>
        public static readonly string FILE_SQL_CREATE_TEMP_TABLE = "DeviceApplicationManagement/SQLScripts/CreateTable_Temp_Dam.sql";

        /// <summary>File path of SQLScript to create DAM(ONLY master) stored procedure</summary>
        public static readonly string FILE_SQL_CREATE_STOREDPROCEDURE = "DeviceApplicationManagement/SQLScripts/CreateStoredProcedure_Dam.sql";        

        // For V2.0.0
        /// <summary>File path of SQLScript to create DAM(ONLY master) table v2.0.0</summary>        
        public static readonly string FILE_SQL_CREATE_TABLE_V200 = "DeviceApplicationManagement/SQLScripts/CreateTable_V2_Dam.sql";

        /// <summary>File path of SQLScript to delete DAM(ONLY master) table v2.0.0</summary>        
        public static readonly string FILE_SQL_DELETE_TABLE_V200 = "DeviceApplicationManagement/SQLScripts/DeleteTable_V2_Dam.sql"; 

        /// <summary>File path of SQLScript to delete DAM temp table  v2.0.0</summary>
        public static readonly string FILE_SQL_DELETE_TEMP_TABLE_V200 = "DeviceApplicationManagement/SQLScripts/DeleteTable_Temp_V2_Dam.sql";
        /// <summary>File path of SQLScript to delete DAM old table v2.0.0</summary>
        public static readonly string FILE_SQL_DELETE_OLD_TABLE_V200 = "DeviceApplicationManagement/SQLScripts/DeleteTable_Old_V2_Dam.sql";
        /// <summary>File path of SQLScript to create DAM temp table v2.0.0</summary>
        public static readonly string FILE_SQL_CREATE_TEMP_TABLE_V200 = "DeviceApplicationManagement/SQLScripts/CreateTable_Temp_V2_Dam.sql";
        /// <summary>File path of SQLScript to create DAM(ONLY master) stored procedure v2.0.0</summary>
        public static readonly string FILE_SQL_CREATE_STOREDPROCEDURE_V200 = "DeviceApplicationManagement/SQLScripts/CreateStoredProcedure_V2_Dam.sql";

        // For V2.0.1
        /// <summary>File path of SQLScript to create DAM(ONLY master) table v2.0.1</summary>
        public static readonly string FILE_SQL_CREATE_TABLE_V201 = "DeviceApplicationManagement/SQLScripts/CreateTable_V201_Dam.sql";

        /// <summary>File path of SQLScript to delete DAM(ONLY master) table v2.0.1</summary>
        public static readonly string FILE_SQL_DELETE_TABLE_V201 = "DeviceApplicationManagement/SQLScripts/DeleteTable_V201_Dam.sql";

        /// <summary>File path of SQLScript to delete DAM temp table v2.0.1</summary>
        public static readonly string FILE_SQL_DELETE_TEMP_TABLE_V201 = "DeviceApplicationManagement/SQLScripts/DeleteTable_Temp_V201_Dam.sql";
        /// <summary>File path of SQLScript to delete DAM old table v2.0.1</summary>
        public static readonly string FILE_SQL_DELETE_OLD_TABLE_V201 = "DeviceApplicationManagement/SQLScripts/DeleteTable_Old_V201_Dam.sql";
        /// <summary>File path of SQLScript to create DAM temp table v2.0.1</summary>
        public static readonly string FILE_SQL_CREATE_TEMP_TABLE_V201 = "DeviceApplicationManagement/SQLScripts/CreateTable_Temp_V201_Dam.sql";
        /// <summary>File path of SQLScript to create DAM(ONLY master) stored procedure v2.0.1</summary>
        public static readonly string FILE_SQL_CREATE_STOREDPROCEDURE_V201 = "DeviceApplicationManagement/SQLScripts/CreateStoredProcedure_V201_Dam.sql";

        // For V2.0.2
        /// <summary>File path of SQLScript to create DAM(ONLY master) table v2.0.2</summary>
        public static readonly string FILE_SQL_CREATE_TABLE_V202 = "DeviceApplicationManagement/SQLScripts/CreateTable_V202_Dam.sql";

        /// <summary>File path of SQLScript to delete DAM(ONLY master) table v2.0.2</summary>
        public static readonly string FILE_SQL_DELETE_TABLE_V202 = "DeviceApplicationManagement/SQLScripts/DeleteTable_V202_Dam.sql";

        /// <summary>File path of SQLScript to delete DAM temp table v2.0.2</summary>
        public static readonly string FILE_SQL_DELETE_TEMP_TABLE_V202 = "DeviceApplicationManagement/SQLScripts/DeleteTable_Temp_V202_Dam.sql";
        /// <summary>File path of SQLScript to delete DAM old table v2.0.2</summary>
        public static readonly string FILE_SQL_DELETE_OLD_TABLE_V202 = "DeviceApplicationManagement/SQLScripts/DeleteTable_Old_V202_Dam.sql";
        /// <summary>File path of SQLScript to create DAM temp table v2.0.2</summary>
        public static readonly string FILE_SQL_CREATE_TEMP_TABLE_V202 = "DeviceApplicationManagement/SQLScripts/CreateTable_Temp_V202_Dam.sql";
        /// <summary>File path of SQLScript to create DAM(ONLY master) stored procedure v2.0.2</summary>
        public static readonly string FILE_SQL_CREATE_STOREDPROCEDURE_V202 = "DeviceApplicationManagement/SQLScripts/CreateStoredProcedure_V202_Dam.sql";

        // For V2.0.3
        /// <summary>File path of SQLScript to create DAM(ONLY master) table v2.0.3</summary>
        public static readonly string FILE_SQL_CREATE_TABLE_V203 = "DeviceApplicationManagement/SQLScripts/CreateTable_V203_Dam.sql";

        /// <summary>File path of SQLScript to delete DAM(ONLY master) table v2.0.3</summary>
        public static readonly string FILE_SQL_DELETE_TABLE_V203 = "DeviceApplicationManagement/SQLScripts/DeleteTable_V203_Dam.sql";

        /// <summary>File path of SQLScript to delete DAM old table v2.0.3</summary>
        public static readonly string FILE_SQL_DELETE_OLD_TABLE_V203 = "DeviceApplicationManagement/SQLScripts/DeleteTable_Old_V203_Dam.sql";
        /// <summary>File path of SQLScript to create DAM temp table v2.0.3</summary>
        public static readonly string FILE_SQL_CREATE_TEMP_TABLE_V203 = "DeviceApplicationManagement/SQLScripts/CreateTable_Temp_V203_Dam.sql";
        /// <summary>File path of SQLScript to create DAM(ONLY master) stored procedure v2.0.3</summary>
        public static readonly string FILE_SQL_CREATE_STOREDPROCEDURE_V203 = "DeviceApplicationManagement/SQLScripts/CreateStoredProcedure_V203_Dam.sql";

        // For V2.0.4
        /// <summary>File path of SQLScript to create DAM(ONLY master) table v2.0.4</summary>
        public static readonly string FILE_SQL_CREATE_TABLE_V204 = "DeviceApplicationManagement/SQLScripts/CreateTable_V204_Dam.sql";

        /// <summary>File path of SQLScript to delete DAM(ONLY master) table v2.0.4</summary>
        public static readonly string FILE_SQL_DELETE_TABLE_V204 = "DeviceApplicationManagement/SQLScripts/DeleteTable_V204_Dam.sql";

        /// <summary>File path of SQLScript to delete DAM old table v2.0.4</summary>
        public static readonly string FILE_SQL_DELETE_OLD_TABLE_V204 = "DeviceApplicationManagement/SQLScripts/DeleteTable_Old_V204_Dam.sql";

        /// <summary>File path of SQLScript to delete DAM temp table v2.0.4</summary>
        public static readonly string FILE_SQL_DELETE_TEMP_TABLE_V204 = "DeviceApplicationManagement/SQLScripts/DeleteTable_Temp_V204_Dam.sql";

        /// <summary>File path of SQLScript to create DAM temp table v2.0.4</summary>
        public static readonly string FILE_SQL_CREATE_TEMP_TABLE_V204 = "DeviceApplicationManagement/SQLScripts/CreateTable_Temp_V204_Dam.sql";

        /// <summary>File path of SQLScript to create DAM(ONLY master) stored procedure v2.0.4</summary>
        public static readonly string FILE_SQL_CREATE_STOREDPROCEDURE_V204 = "DeviceApplicationManagement/SQLScripts/CreateStoredProcedure_V204_Dam.sql";

        // For preference
        /// <summary>Prefenrence Max Path Length</summary>
        public static readonly int PREFERENCE_MAX_PATH_LENGTH = 255;

        /// <summary>Prefenrence Max Node Level</summary>
        public static readonly int PREFERENCE_MAX_NODE_LEVEL = 6;
        /// <summary>Keyname of autodelete</summary>
        public static readonly string AUTO_DELETE_KEY = "Dam_AutoDelete";

        /// <summary> extended backup file name</summary>
        public static readonly string EXTENSION_BACKUP = ".damb";

        /// <summary> extended pref file name</summary> 
        public static readonly string EXTENSION_PREF = ".damp";

        /// <summary> extended config file name</summary> 
        public static readonly string EXTENSION_CONFIG = ".damc";

        // For export passphrase

        /// <summary>Seed passphrase</summary>
        public static readonly string SEED_PASSPHRASE = "SEED_PASSPHRASE";
        
        /// <summary>Service string config</summary>
        public static readonly string PASSPHRASE_CONFIG = "CONFIG";

        /// <summary>Preference service string</summary>
        public static readonly string PASSPHRASE_PREF = "PREF";

        /// <summary>Import export service string</summary>
        public static readonly string PASSPHRASE_BACKUP = "BACKUP";

        /// <summary>Encryption level</summary>
        public static readonly int ENCRYPTION_SECURITY_LV = 2;
        #endregion
    }

    /// <summary>
    /// Class to Archive
    /// </summary>
    public sealed  class Archive
    {
        #region [Constructor]

        /// <summary>
        /// Constructor to Archive
        /// </summary>
        private Archive() 
        { 
        }
        #endregion
        #region [Constant Definition]
        /// <summary>
        /// Constant of Application's file type
        /// </summary>
        public static readonly string FILE_TYPE_MEAP_JAR = "MeapApplication";
        /// <summary>
        /// Constant of License's file type
        /// </summary>
        public static readonly string FILE_TYPE_LICENSE = "LicenseFile";

        /// <summary>
        /// MEAP application's file extension
        /// </summary>
        public static readonly string FILE_EXT_MEAP_JAR = "jar";

        /// <summary>
        /// License's file extension
        /// </summary>
        public static readonly string FILE_EXT_LICENSE = "lic";

        /// <summary>
        /// Constant of Application group type
        /// </summary>
        public static readonly string ARCHIVE_GROUPTYPE_APP = "Application";
        /// <summary>
        /// Constant of License group type
        /// </summary>
        public static readonly string ARCHIVE_GROUPTYPE_LIC = "License";
        /// <summary>
        /// Constant of Application package group type
        /// </summary>
        public static readonly string ARCHIVE_GROUPTYPE_APP_PACK = "ApplicationPackage";
        /// <summary>
        /// Constant of License package group type
        /// </summary>
        public static readonly string ARCHIVE_GROUPTYPE_LIC_PACK = "LicensePackage";
        /// <summary>
        /// Constant of Application setting data file group type
        /// </summary>
        public static readonly string ARCHIVE_GROUPTYPE_SETTINGDATAFILE = "SettingDataFile";
        /// <summary>
        /// Device Configuration Export data's file type
        /// Configバックアップファイル種別名称
        /// </summary>
        public static readonly string ARCHIVE_GROUPTYPE_CONFIGFILE = "ConfigFile";

        /// <summary>
        /// Preference data's file type
        /// Prefバックアップファイル種別名称
        /// </summary>
        public static readonly string ARCHIVE_GROUPTYPE_PREFFILE = "PrefFile";

        /// <summary>
        /// License Activation File's file type
        /// Leaバックアップファイル種別名称
        /// </summary>
        public static readonly string ARCHIVE_GROUPTYPE_LEAFILE = "LeaFile";
        #endregion
    }
    /// <summary>
    /// Class to define password
    /// </summary>
    public sealed class Password
    {
        #region [Constructor]
        /// <summary>
        /// Constructor to Password
        /// </summary>
        private Password() { }

        #endregion

        #region [Constant Definition]
        /// <summary>
        /// Max length of password
        /// パスワード文字列長 MaxLength
        /// </summary>
        public static readonly int MAX_LENGTH = 256;

        #endregion

    }
}
