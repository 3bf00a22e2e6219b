/*
 * Holds the constants that the SQL Server data access for applications, licenses, license
 * packages, EULAs and installed applications builds its commands from: table and column names,
 * parameter markers, string lengths, ordinal positions, full SQL statements and fragments with
 * {0}/{1} placeholders for string.Format. The class declares only private constants, so all of it
 * is fixed at compile time and carries no state between calls. Fragments are written to be
 * concatenated, which is why some start with WHERE, some with AND and some with neither, and their
 * leading and trailing spaces matter. Name, position and length groups run in parallel, and their
 * order has to agree with the SQL text they are paired with.
 */
using System;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    public partial class ApplicationLicense : IApplicationLicense
    {
        /// <summary>
        /// Table name
        /// </summary>
        private const string TBL_APP = "DamApplication";                            // Application
        /// <summary>
        /// The SQL statements further down spell table names inline instead of composing them from
        /// these constants, so changing a value here leaves those statements untouched; a renamed
        /// table has to be edited in both places.
        /// </summary>
        private const string TBL_LIC = "DamLicense";                                // License
        private const string TBL_APPLIC = "DamApplicationLincese";                  // Application and License
        private const string TBL_NATIVE = "DamNativeOptionLicense";                 // NativeOption License
        private const string TBL_LICPACK = "DamLicensePackage";                     // LicensePackage
        private const string TBL_INSTALLEDAPP = "DamInstalledApplication";          // Installed Applicaton
        private const string TBL_LICCOUNTER = "DamLicenseCounterInfo";              // License Counter
        /// <summary>
        /// DamLicenseUsedInfo holds license and device serial pairs; INS_LIC_USED writes them,
        /// SELECT_LIC_USED and SELECT_LICUSED_LICID read them in each direction, and
        /// SELECT_LIC_USED_CNT counts distinct pairs per license.
        /// </summary>
        private const string TBL_LICUSED = "DamLicenseUsedInfo";                    // License Used 
        private const string TBL_LICDEVLINK = "DamLicenseDeviceLink";               // License Device Link
        private const string TBL_SETTINGDATAFILE = "DamSettingDataFile";            // Setting Data File

        /// <summary>
        /// Field name
        /// </summary>
        private const string APP_APPUNIQUEID = "AppUniqueID";						// App UniqueID
        /// <summary>
        /// Column names of DamApplication for reading a result column by name rather than by
        /// position; the literal SQL statements below use the same names, so a column rename has to
        /// be mirrored in both.
        /// </summary>
        private const string APP_APPLICATIONID = "ApplicationID";					// Application ID
        private const string APP_APPVERSION = "AppVersion";							// App Version
        private const string APP_APPNAME = "AppName";								// App Name
        private const string APP_APPTYPE = "AppType";								// App Type
        private const string APP_APPDESC = "AppDesc";								// App Description
        private const string APP_APPDOCURL = "AppDocURL";							// Document URL
        /// <summary>
        /// LicenseReqd is compared with 1 in SELECT_LICENSEUP and SELECT_LICENSE_FOR_LICSELECT, so
        /// only rows holding 1 count as requiring a license there; any other value keeps a row out
        /// of those two queries.
        /// </summary>
        private const string APP_LICENSEREQD = "LicenseReqd";						// License Required?
        private const string APP_MANUFACTUERER = "Manufactuerer";					// Manufacturer
        private const string APP_CONTACTADDR = "ContactAddr";
        private const string APP_COPYRIGHT = "Copyright";							// Copyright
        private const string APP_DEVSPECIDS = "DevSpecIDs";							// Device Specification ID
        private const string APP_ARCHIVENAME = "ArchiveName";						// Original archive file name
        private const string APP_ARCHIVEDATE = "ArchiveDate";
        private const string APP_ISPACKAGE = "IsPackage";
        private const string APP_APPLICATIONURL = "ApplicationUrl";                 // Application URL
        private const string APP_ENCRYPTIONID = "EncryptionID";                     // EncryptionID
        private const string APP_APPLICATIONSTS = "ApplicationStatus";              // Application Status
        private const string APP_LIMIT = "AppLimit";                                // Application Limit
        private const string APP_UPDATEFLAG = "UpdateFlag";                         // Update flag
        /// <summary>
        /// SettingDataFileUniqueID is tested against zero by WHERE_APPLIST_HAVESETTINGDATAFILE,
        /// WHERE_SETTINGDATAFILE_REFERENCE and WHERE_SETTINGDATAFILE_NOREFERENCE: a value above 0
        /// counts as referring to a DamSettingDataFile row, exactly 0 as referring to none, and a
        /// negative value matches neither filter.
        /// </summary>
        private const string APP_SETTINGDATAFILEUNIQUEID = "SettingDataFileUniqueID"; // Setting Data File
        private const string APP_SERVLETURL = "ServletURL";                         // Application servlet URL
        private const string APP_EULA_LINK_EULAID = "EulaID";                       // EULA link EULAID
        /// <summary>
        /// Same text as APP_APPUNIQUEID and INSTAPP_APPUNIQUEID, since DamApplication,
        /// DamApplicationEulaLink and DamInstalledApplication share the AppUniqueID column name
        /// that the joins in SELECT_EULA and the installed-application subqueries match on.
        /// </summary>
        private const string APP_EULA_LINK_APPUNIQUEID = "AppUniqueID";             // EULA link AppUniqueID
        private const string APP_EULA_LINK_CULTURE = "Culture";                     // EULA link Culture
        private const string APP_EULA_LINK_FILEINDEX = "FileIndex";                 // EULA link file index
        private const int IDX_APP_EULA_LINK_APPUNIQUEID = 0;
        private const int IDX_APP_EULA_LINK_CULTURE = 1;
        private const int IDX_APP_EULA_LINK_FILEINDEX = 2;
        private const int IDX_APP_EULA_LINK_EULAID = 3;
        private const string EULA_EULAID = "EulaID";                                // EULA EULAID
        /// <summary>
        /// Index is a reserved word in Transact-SQL, which is why SELECT_EULA and INSERT_EULA write
        /// this column as [Index] in brackets; the bare name here is only usable where no SQL is
        /// parsed, such as looking up a reader column by name.
        /// </summary>
        private const string EULA_INDEX = "Index";                                  // EULA index
        /// <summary>
        /// A EULA can span several DamEula rows sharing one EulaID and differing by Index;
        /// SELECT_EULA orders by EulaID and then [Index], so joining EulaData in reader order
        /// rebuilds each EULA with its pieces in sequence.
        /// </summary>
        private const string EULA_DATA = "EulaData";                                // EULA data

        /// <summary>
        /// Field Length
        /// </summary>
        private const int LENGTH_APP_APPLICATIONID = 40;
        private const int LENGTH_APP_APPVERSION = 20;
        /// <summary>
        /// 160 equals LENGTH_NATIVEAPP_APPLICATIONNAME, so a name that fits DamApplication also
        /// fits DamNativeApplication.
        /// </summary>
        private const int LENGTH_APP_APPNAME = 160;
        private const int LENGTH_APP_APPDESC = 64;
        private const int LENGTH_APP_MANUFACTUERER = 64;
        private const int LENGTH_APP_APPDOCURL = 256;
        private const int LENGTH_APP_CONTACTADDR = 256;
        private const int LENGTH_APP_COPYRIGHT = 64;
        private const int LENGTH_APP_DEVSPECIDS = 1024;
        private const int LENGTH_APP_ARCHIVENAME = 128;
        /// <summary>
        /// 2100 equals LENGTH_LICPACK_PACKAGEURL, the other URL-sized limit in this class; the
        /// remaining DamApplication string limits run from 20 for AppVersion up to 1024 for
        /// DevSpecIDs.
        /// </summary>
        private const int LENGTH_APP_APPLICATIONURL = 2100;

        /// <summary>
        /// Parameter Name
        /// </summary>
        private const string PRM_APP_ISPACKAGE1 = "@IsPackage1";
        private const string PRM_APP_ISPACKAGE2 = "@IsPackage2";
        private const string PRM_APP_APPTYPE1 = "@AppType1";
        private const string PRM_APP_APPTYPE2 = "@AppType2";
        private const string PRM_APP_LICENSEREQD = "@LicenseReqd";
        private const string PRM_NATIVEAPP_UNIQUEID = "@NativeAppUniqueID";
        private const string PRM_DEVSERIALNO = "@DeviceSerialNo";
        private const string PRM_APPPACKNAME = "@AppPackageName";                       // App package name
        private const string PRM_APP_UNIQUEID = "@AppUniqueId";

        /// <summary>
        /// Column names of DamInstalledApplication, listed in the same order as the column list of
        /// SET_INSTALLED.
        /// </summary>
        private const string INSTAPP_DEVICEID = "DeviceID";
        private const string INSTAPP_APPUNIQUEID = "AppUniqueID";
        private const string INSTAPP_LICENSEUNIQUEID = "LicenseUniqueID";
        private const string INSTAPP_INSTALLEDDATE = "InstalledDate";
        private const string INSTAPP_EXPIRATIONDATE = "ExpirationDate";
        private const string INSTAPP_EXPIRESAFTER = "ExpiresAfter";
        private const string INSTAPP_APPLICATIONSTATUS = "ApplicationStatus";
        private const string INSTAPP_LICENSESTATUS = "LicenseStatus";
        private const string INSTAPP_APPKIND = "AppKind";
        private const string INSTAPP_NATIVEAPPNAME = "NativeAppName";
        private const string INSTAPP_CONTRACTENDDATE = "ContractEndDate";                // Contract End Date
        /// <summary>
        /// Positions 0 to 10 follow the column and parameter order of SET_INSTALLED; for example
        /// AppKind is the ninth name there and gets 8. Adding a column means extending
        /// SET_INSTALLED, the INSTAPP names and these positions together so they stay in step.
        /// </summary>
        private const int IDXINSTAPP_DEVICEID = 0;
        private const int IDXINSTAPP_APPUNIQUEID = 1;
        private const int IDXINSTAPP_LICENSEUNIQUEID = 2;
        private const int IDXINSTAPP_INSTALLEDDATE = 3;
        private const int IDXINSTAPP_EXPIRATIONDATE = 4;
        private const int IDXINSTAPP_EXPIRESAFTER = 5;
        private const int IDXINSTAPP_APPLICATIONSTATUS = 6;
        private const int IDXINSTAPP_LICENSESTATUS = 7;
        /// <summary>
        /// AppKind is compared with the literals 0 and 1 in WHERE_INSTALLEDAPP and with a formatted
        /// value {1} in FLT_APP; in WHERE_INSTALLEDAPP only AppKind 0 rows are checked against the
        /// AppType list.
        /// </summary>
        private const int IDXINSTAPP_APPKIND = 8;
        private const int IDXINSTAPP_NATIVEAPPNAME = 9;
        private const int IDXINSTAPP_CONTRACTENDDATE = 10;                                 // Contract End Date

        /// <summary>
        /// Positions 0 to 19 cover the DamApplication fields with no slot for IsPackage.
        /// SELECT_APP_APPID, by contrast, lists IsPackage between ArchiveDate and ApplicationUrl
        /// and has no AppLimit or UpdateFlag, so in its results position 14 is IsPackage and
        /// ApplicationUrl sits at 15.
        /// </summary>
        private const int IDX_APP_APPUNIQUEID = 0;
        private const int IDX_APP_APPLICATIONID = 1;
        private const int IDX_APP_APPVERSION = 2;
        private const int IDX_APP_APPNAME = 3;
        private const int IDX_APP_APPTYPE = 4;
        private const int IDX_APP_APPDESC = 5;
        private const int IDX_APP_APPDOCURL = 6;
        private const int IDX_APP_LICENSEREQD = 7;
        private const int IDX_APP_MANUFACTUERER = 8;
        private const int IDX_APP_CONTACTADDR = 9;
        private const int IDX_APP_COPYRIGHT = 10;
        private const int IDX_APP_DEVSPECIDS = 11;
        private const int IDX_APP_ARCHIVENAME = 12;
        private const int IDX_APP_ARCHIVEDATE = 13;
        private const int IDX_APP_APPLICATIONURL = 14;
        private const int IDX_APP_ENCRYPTIONID = 15;
        private const int IDX_APP_SETTINGDATAFILEUNIQUEID = 16;                            // Setting Data File
        private const int IDX_APP_SERVLETURL = 17;                                         // Application servlet URL
        /// <summary>
        /// AppLimit and UpdateFlag are not named by any SQL text in this class; SELECT_APP and the
        /// other SELECT * statements on DamApplication return them at whatever place the table
        /// defines.
        /// </summary>
        private const int IDX_APP_APPLIMIT = 18;                                           // Application Limit
        private const int IDX_APP_UPDATEFLAG = 19;                                         // Update flag

        // [LicensePackage]
        private const string LICPACK_UNIQUEID = "LicensePackageUniqueID";				// License UniqueID
        private const string LICPACK_PACKFILEID = "PackageFileID";						// Package File ID
        private const string LICPACK_PACKURL = "PackageUrl";							// Package URL
        private const string LICPACK_PACKFILENAME = "PackageFileName";					// Package file name
        private const string LICPACK_PACKTYPE = "PackageType";							// Package type
        private const string LICPACK_ORDERTYPE = "OrderType";							// Order type
        private const string LICPACK_ORDERVER = "OrderVersion";							// Order version
        private const string LICPACK_ARCHIVENAME = "ArchiveName";						// Original archive file name
        private const string LICPACK_ARCHIVEDATE = "ArchiveDate";						// Original archive timestamp
        /// <summary>
        /// AppPackageName groups packages: SELECT_APPPACKAGENAME lists each distinct name once, and
        /// SELECT_NATIVEAPP_WHERE_APPPACKNAME walks from a name to its packages, then to their
        /// licenses' ApplicationIDs, then to the matching DamNativeApplication rows.
        /// </summary>
        private const string LICPACK_APPPACKNAME = "AppPackageName";						// App package name
        private const string LICPACK_ENCRYPTIONID = "EncryptionID";                     // EncryptionID

        // [License]
        private const string LIC_LICENSEUNIQUEID = "LicenseUniqueID";					// License UniqueID
        private const string LIC_LICENSEPACKAGEUNIQUEID = "LicensePackageUniqueID";		// License package UniqueID
        /// <summary>
        /// The queries below compare Type with the literals 1 and 2, the values of LIC_TYPE_APP and
        /// LIC_TYPE_NATIVE; rows with Type 1 are read together with DamApplicationLicense and rows
        /// with Type 2 with DamNativeOptionLicense.
        /// </summary>
        private const string LIC_TYPE = "Type";											// License type
        private const string LIC_LICENSEID = "LicenseID";								// License ID
        private const string LIC_LICENSENAME = "LicenseName";							// License name
        private const string LIC_APPLICATIONID = "ApplicationID";						// ApplicationID
        private const string LIC_LICENSEFILEVERSION = "LicenseFileVersion";				// License version
        /// <summary>
        /// ArchiveName recurs in DamApplication, DamLicensePackage and DamLicense, which is why
        /// SELECT_LICPACKAGE renames the DamLicense copies to Expr2 and Expr3, keeping the
        /// package's own ArchiveName and ArchiveDate distinct in one result.
        /// </summary>
        private const string LIC_ARCHIVENAME = "ArchiveName";							// Original archive file name
        private const string LIC_ARCHIVEDATE = "ArchiveDate";							// Original archive timestamp

        // [ApplicationLicense]
        private const string APPLIC_LICENSEUNIQUEID = "LicenseUniqueID";				// License UniqueID
        private const string APPLIC_ISUSED = "IsUsed";									// IsUsed
        private const string APPLIC_EXPIRATIONDATE = "ExpirationDate";					// ExpirationDate
        private const string APPLIC_EXPIRATIONDATESPECIFIED = "ExpirationDateSpecified";// ExpirationDateSpecified
        /// <summary>
        /// ExpiresAfter decides whether INS_LIC_USED records usage: a license whose value is '*' or
        /// NULL gets no DamLicenseUsedInfo row, any other value does.
        /// MIGRATE_204_ENUM_S1UPDATELICENSE selects exactly the licenses where this column is NULL.
        /// </summary>
        private const string APPLIC_EXPIRESAFTER = "ExpiresAfter";						// ExpiresAfter
        private const string APPLIC_ENCRYPTTYPE = "EncryptType";						// EncryptType
        private const string APPLIC_CONTRACTENDDATE = "ContractEndDate";				// ContractEndDate

        // [NativeOptionLicense]
        private const string NATIVE_LICENSEUNIQUEID = "LicenseUniqueID";				// License UniqueID
        /// <summary>
        /// OptionLicenseID is returned by SELECT_LICPACKAGE, SELECT_NATIVELIC,
        /// SELECT_NATIVELIC_ALL, SELECT_NATIVELIC_IN_PACKAGE and SELECT_NATIVEOPTION_FOR_LICSELECT,
        /// each through an inner join, so a DamLicense row without a DamNativeOptionLicense row is
        /// left out of all of them.
        /// </summary>
        private const string NATIVE_OPTIONLICENSEID = "OptionLicenseID";				// Native option license ID

        // [NativeApplication]
        private const string NATIVEAPP_UNIQUEID = "NativeAppUniqueID";                  // NativeAppUniqueID
        /// <summary>
        /// INSERT_NATIVEAPP sets DeviceFunctionID to -1 for each row it adds;
        /// SELECT_NATIVEPACK_DEVFUNCID reads this column for the native apps whose ApplicationID
        /// occurs among one package's licenses.
        /// </summary>
        private const string NATIVEAPP_DEVICEFUNCID = "DeviceFunctionID";               // Device function ID
        private const string NATIVEAPP_APPID = "ApplicationID";                         // ApplicationID
        private const string NATIVEAPP_APPNAME = "ApplicationName";                     // Application Name
        /// <summary>
        /// Length limits for the two string parameters of INSERT_NATIVEAPP; 40 and 160 equal the
        /// DamApplication limits for ApplicationID and AppName.
        /// </summary>
        private const int LENGTH_NATIVEAPP_APPLICATIONID = 40;
        private const int LENGTH_NATIVEAPP_APPLICATIONNAME = 160;
        private const int IDX_NATIVEAPP_APPLICATIONID = 0;                              // Application ID
        private const int IDX_NATIVEAPP_APPLICATIONNAME = 1;                            // Application Name

        // [LicenseDeviceLink]
        private const string LICDEV_LICENSEUNIQUEID = "LicenseUniqueiD";                // License Unique ID
        private const string LICDEV_DEVSERIALNO = "DeviceSerialNo";                     // MFPSerialNo
        /// <summary>
        /// 36 equals LENLIC_USED_DEVICESERIALNO, so a serial accepted for DamLicenseDeviceLink also
        /// fits DamLicenseUsedInfo; position 0 is DeviceSerialNo in the one-column results of
        /// SELECT_SERIALNO and SELECT_LIC_USED.
        /// </summary>
        private const int LENGTH_LICUSED_DEVICESERIALNO = 36;
        private const int IDX_LICUSED_DEVICESERIALNO = 0;

        private const string LIC_APPLICATIONID_GET = "LIC_ApplicationID";
        private const string LIC_ARCHIVENAME_GET = "LIC_ArchiveName";                   // Original archive file name
        private const string LIC_ISPACKAGE_GET = "LIC_IsPackage";

        private const string APPINST_APPUNIQUEID = "AppUniqueID";                       // App UniqueID
        private const string APPINST_APPLICATIONSTATUS = "ApplicationStatus";           // ApplicationStatus
        private const string PRAM_APPINST_APPLICATIONSTATUS = "@ApplicationStatus";     // ApplicationStatus

        /// <summary>
        /// Field name
        /// </summary>
        private const string SETTINGDATAFILE_UNIQUEID = "SettingDataFileUniqueID";      // SettingDataFileUniqueID

        /// <summary>
        /// Select setting data file by unique ID
        /// </summary>
        private const string SELECT_SETTINGDATAFILE = "SELECT * FROM DamSettingDataFile WHERE SettingDataFileUniqueID = @SettingDataFileUniqueID";

        #region SQL components

        private const string PFX = "@";
        private const string P_UID = "UID";
        private const string COMMA = ",";
        private const string ASTERISK = "*";
        private const string EQUALS = "=";
        private const string WHERE = "WHERE";
        private const string AND = "AND";
        private const string SPACE = " ";
        private const string OR = "OR";
        private const string SET = "SET";
        private const string VALUES = "VALUES";
        private const string OPENPARENTHESIS = "(";
        private const string CLOSEPARENTHESIS = ")";
        private const string GET_NEW_IDENTITY = " ; SELECT @@IDENTITY AS ";
        /// <summary>
        /// Differs from COMMA only by the trailing space, joining items as "a, b" instead of "a,b";
        /// both forms are valid inside an IN list.
        /// </summary>
        private const string SQL_SEPARATE = ", ";

        /// <summary>
        /// {0} is a column name and {1} a comma-separated list, so string.Format(WHERE_IN,
        /// "DeviceID", "1,2") gives " WHERE DeviceID IN (1,2) ". An empty {1} produces IN (), which
        /// SQL Server rejects as a syntax error; the same holds for every IN ({0}) statement in
        /// this class.
        /// </summary>
        private const string WHERE_IN = " WHERE {0} IN ({1}) ";
        private const string SARCH_IN = "IN";
        /// <summary>
        /// 1500 stays below the 2100 parameters SQL Server accepts in one request, leaving room for
        /// other parameters beside a list of this many markers.
        /// </summary>
        private const int SQLPARAM_LIMIT = 1500;

        /// <summary>
        /// char form of the comma, the type string.Split takes as a separator, while COMMA is the
        /// string form used when building text.
        /// </summary>
        private const char CHR_CONNMA = ',';
        /// <summary>
        /// Produces 12 digits: four-digit year, then two digits each for month, day, 24-hour hour
        /// and minute, with no seconds. Two times in the same minute format to the same text, and
        /// the fixed width makes text order equal time order.
        /// </summary>
        private const string FORMAT_DATETIME = "yyyyMMddHHmm";
        /// <summary>
        /// string.Format(FORMAT_PACKAGENAME, "A", "B") gives "A_B"; if either part already contains
        /// an underscore, the joined name cannot be split back unambiguously.
        /// </summary>
        private const string FORMAT_PACKAGENAME = "{0}_{1}";

        #endregion

        #region SQL DamApplication

        /// <summary>
        /// SQL Script for selecting record from DamApplication Table
        /// </summary>
        private const string SELECT_APP = "SELECT * FROM DamApplication";

        // Filter by LicenseRequired
        private const string WHERE_NOTPACK = " WHERE IsPackage IN ( @IsPackage1,@IsPackage2 ) ";
        /// <summary>
        /// Starts with AND, so it only fits after text that already has a WHERE, such as
        /// WHERE_NOTPACK; {0} takes the comma-separated AppType values, and the trailing space lets
        /// further text follow directly.
        /// </summary>
        private const string WHERE_APP_LIST = " AND AppType IN ({0}) ";

        /// <summary>
        /// Find by ApplicationID
        /// </summary>
        private const string WHERE_APPID = " AND ApplicationID = @ApplicationID";

        /// <summary>
        /// Find by AppUniqueID
        /// </summary>
        private const string WHERE_APP_UNIQIDS = " WHERE AppUniqueID IN ({0})";

        /// <summary>
        /// SQL Script for selecting AppUniqueID from DamApplication Table
        /// </summary>
        private const string SELECT_APPUNIQUEID = "SELECT AppUniqueID FROM DamApplication";

        /// <summary>
        /// SQL Script for deleting record from DamApplication Table
        /// </summary>
        private const string DEL_APP1 = "DELETE FROM DamApplication WHERE IsPackage= {0} AND AppUniqueID IN ({1})";

        /// <summary>
        /// Stored procedure for inserting or updatint a record on DamApplicaton.
        /// </summary>
        private const string SP_SETAPP = "DamSP_SetApplication";

        /// <summary>
        /// SQL Script for selecting record from DamNativeApplication Table by App Package Name
        /// </summary>
        private const string SELECT_NATIVEAPP_WHERE_APPPACKNAME =
            "SELECT * FROM DamNativeApplication WHERE (ApplicationID IN (SELECT ApplicationID FROM DamLicense " +
            "WHERE (LicensePackageUniqueID IN (SELECT LicensePackageUniqueID FROM DamLicensePackage WHERE " +
            "(AppPackageName = @AppPackageName)))))";

        /// <summary>
        /// Filter by AppType
        /// </summary>
        private const string WHERE_APPTYPE = " AND {1}AppType IN ({0})";

        /// <summary>
        /// Filter that selects nothing
        /// </summary>
        private const string SQL_NOSELECT = " AND 1=0 ";

        /// <summary>
        /// SQL Script for updating SettingDataFileUniqueID of DamApplication
        /// </summary>
        private const string SQL_UPDATE_APPSETTINGDATAFILE =
            "UPDATE DamApplication SET SettingDataFileUniqueID = @SettingDataFileUniqueID WHERE ( AppUniqueID IN({0})  )";

        /// <summary>
        /// SQL Script for updating ServletURL of DamApplication
        /// </summary>
        private const string SQL_UPDATE_APPSERVLETURL =
            "UPDATE DamApplication SET ServletURL = @ServletURL WHERE ( AppUniqueID = @AppUniqueID  )";

        /// <summary>
        /// SQL Script for selecting installable applications from DamApplication
        /// </summary>
        private const string SELECT_APP_INSTALL =
            "SELECT * FROM DamApplication WHERE IsPackage IN ( @IsPackage1,@IsPackage2 ) AND ArchiveName IS NOT NULL  " +
            "AND AppType IN ({0}) {1}";

        /// <summary>
        /// Find by ApplicationID and AppVersion
        /// </summary>
        private const string WHERE_APPID_APPVER = " WHERE ApplicationID=@ApplicationID AND AppVersion=@AppVersion";

        /// <summary>
        /// Filter by applications that have setting data file
        /// </summary>
        private const string WHERE_APPLIST_HAVESETTINGDATAFILE = " AND SettingDataFileUniqueID >0 ";

        #endregion

        #region SQL DamInstalledApplicationTable

        /// <summary>
        /// Has no WHERE of its own; WHERE_INSTALLEDAPP, which begins with " WHERE", is the fragment
        /// written to follow it.
        /// </summary>
        private const string SELECT_INSTALLEDAPP =
            "SELECT * FROM DamInstalledApplication";

        #endregion

        #region SQL DamApplicationEulaLink

        /// <summary>
        /// SQL Script for selecting EULA record for specific application
        /// </summary>
        private const string SELECT_EULA =
            "SELECT DamApplicationEulaLink.EulaID, DamApplicationEulaLink.AppUniqueID, " +
            "DamApplicationEulaLink.Culture, DamApplicationEulaLink.FileIndex, DamEula.[Index], DamEula.EulaData " +
            "FROM DamApplicationEulaLink INNER JOIN DamEula ON DamApplicationEulaLink.EulaID " +
            "= DamEula.EulaID INNER JOIN DamApplication ON DamApplicationEulaLink.AppUniqueID " +
            "= DamApplication.AppUniqueID WHERE (DamApplication.AppUniqueID = @AppUniqueID) ORDER BY " +
            "DamEula.EulaID, DamEula.[Index]";

        /// <summary>
        /// SQL Script for selecting record from Damapplication that exists in specific 
        /// uninstall condition.
        /// </summary>
        private const string SELECT_UNINSTALL =
            "SELECT DamApplication.* FROM DamApplication WHERE EXISTS (  SELECT App.*  FROM " +
            "DamApplication AS App INNER JOIN DamInstalledApplication AS AppIn  ON App.AppUniqueID=" +
            "AppIn.AppUniqueID WHERE NOT ( AppIn.ApplicationStatus = @ApplicationStatus " +
            "{0} ) AND DamApplication.AppUniqueID = App.AppUniqueID ) ";

        /// <summary>
        /// SQL Script for selecting record from Damapplication that for mulitple App Type
        /// </summary>
        private const string SELECT_APP_UNINSTALL = "SELECT * FROM DamApplication WHERE AppType IN ({0}) {1}";

        /// <summary>
        /// "1" as text, the same literal the statements below write inline as LicenseReqd = 1.
        /// </summary>
        private const string SQL_TRUE = "1";

        /// <summary>
        /// {0} takes the AppType list and {1} an extra condition starting with AND, such as
        /// WHERE_APP_LIST_INDEVICE, or SQL_NOSELECT, whose AND 1=0 returns no rows while keeping
        /// the column layout. LicenseReqd = 1 is fixed in the text, so applications without a
        /// license requirement never appear.
        /// </summary>
        private const string SELECT_LICENSEUP = "SELECT * FROM DamApplication WHERE LicenseReqd = 1  AND AppType IN ({0}) {1}";

        /// <summary>
        /// Same shape as SELECT_APP_UNINSTALL: {0} is the AppType list and {1} either a clause
        /// starting with AND or an empty string, which keeps every row of those types.
        /// </summary>
        private const string SELECT_STOPAPP = "SELECT * FROM DamApplication WHERE AppType IN  ({0}) {1}";

        #endregion

        #region SQL DamInstalledApplication

        /// <summary>
        /// apps(all of normal & packageApp) being installed to device (filter)
        /// </summary>
        private const string FLT_APP = " EXISTS (SELECT DeviceID FROM " +
            "DamInstalledApplication WHERE DamInstalledApplication.AppUniqueID = DamApplication.AppUniqueID " +
            "AND DeviceID IN ({0}) " +
            " AND AppKind = {1}) ";

        /// <summary>
        /// SQL Script for deleting record from DamInstalledApplication Table
        /// </summary>
        private const string DEL_APPINST = "DELETE FROM DamInstalledApplication WHERE DeviceID IN ({0}) ";

        /// <summary>
        /// SQL Script for inserting record into DamInstalledApplication Table
        /// </summary>
        private const string SET_INSTALLED =
            "INSERT INTO DamInstalledApplication ( DeviceID , AppUniqueID , LicenseUniqueID , " +
            "InstalledDate , ExpirationDate , ExpiresAfter , ApplicationStatus , LicenseStatus , AppKind , NativeAppName , ContractEndDate ) " +   //// Contract End Date
            " VALUES ( @DeviceID , @AppUniqueID , @LicenseUniqueID , @InstalledDate , " +
            "@ExpirationDate , @ExpiresAfter , @ApplicationStatus , @LicenseStatus , @AppKind , @NativeAppName , @ContractEndDate ) ";

        /// <summary>
        /// Starts with AND and takes a comma-separated DeviceID list as {0}; an application
        /// installed on several listed devices still passes once, since IN only tests membership
        /// and DISTINCT drops repeats from the subquery.
        /// </summary>
        private const string WHERE_APP_LIST_INDEVICE = " AND AppUniqueID IN ( SELECT DISTINCT AppUniqueID " +
            "FROM DamInstalledApplication WHERE DeviceID IN ({0}) )";

        #endregion

        #region SQL NativeApplcation

        /// <summary>
        /// SQL Script for selecting record from DamNativeApplication
        /// </summary>
        private const string SELECT_NATIVEAPP =
            "SELECT DISTINCT DamNativeApplication.NativeAppUniqueID, DamNativeApplication.ApplicationID, " +
            "DamNativeApplication.ApplicationName, DamNativeApplication.DeviceFunctionID " +
            "FROM DamNativeApplication INNER JOIN DamLicense ON DamNativeApplication.ApplicationID = " +
            "DamLicense.ApplicationID";

        /// <summary>
        /// SQL Script for selecting record from DamNativeApplication with application select screen condition
        /// </summary>
        private const string SELECT_NATIVEAPP_APPSELECT =
            "SELECT DISTINCT DamNativeApplication.NativeAppUniqueID, DamNativeApplication.ApplicationID, " +
            "DamNativeApplication.ApplicationName, DamNativeApplication.DeviceFunctionID " +
            "FROM DamNativeApplication INNER JOIN DamLicense ON DamNativeApplication.ApplicationID = DamLicense.ApplicationID " +
            "WHERE DamLicense.LicensePackageUniqueID = -1 ";

        /// <summary>
        /// SQL Script for inserting record to DamNativeApplication
        /// </summary>
        private const string INSERT_NATIVEAPP =
            "IF (SELECT COUNT(ApplicationID) FROM DamNativeApplication WHERE ApplicationID=@ApplicationID) = 0 INSERT INTO DamNativeApplication(DeviceFunctionID, ApplicationID, ApplicationName)" +
            " VALUES (-1, @ApplicationID, @ApplicationName)";

        /// <summary>
        /// Filter by NativeAppUniqueID of DamNativeApplication
        /// </summary>
        private const string WHERE_NATIVEAPPUNIQUEID = " WHERE NativeAppUniqueID IN ( {0} )";

        /// <summary>
        /// Filter by ApplicationID of DamNativeApplication
        /// </summary>
        private const string WHERE_NATIVEAPPID = " WHERE (DamNativeApplication.ApplicationID = @ApplicationID)";

        #endregion

        #region SQL Application License

        /// <summary>
        /// SQL Script for selecting record from Application License
        /// </summary>
        private const string SELECT_APPLICENSE =
            "SELECT DamLicense.LicenseUniqueID, DamLicense.LicensePackageUniqueID, DamLicense.Type, DamLicense.LicenseID, " +
            "DamLicense.LicenseName, DamLicense.ApplicationID, DamLicense.LicenseFileVersion, DamLicense.ArchiveName, DamLicense.ArchiveDate, " +
            "DamApplicationLicense.IsUsed, DamApplicationLicense.ExpirationDate, DamApplicationLicense.ExpirationDateSpecified, DamApplicationLicense.ExpiresAfter," +
            "DamApplicationLicense.EncryptType,DamApplicationLicense.ContractEndDate " +
            "FROM DamLicense INNER JOIN DamApplicationLicense ON DamLicense.LicenseUniqueID = DamApplicationLicense.LicenseUniqueID  ";           //// Contract End Date

        /// <summary>
        /// Both joins are inner joins, so a package appears only with licenses that have a
        /// DamNativeOptionLicense row, once per such row; packages with LicensePackageUniqueID -1
        /// are excluded by the built-in WHERE. Because that WHERE is present, AND_LICPACK_UNIQUEID
        /// is the fragment to append, not WHERE_LICPACK_UNIQUEID.
        /// </summary>
        private const string SELECT_LICPACKAGE =
            "SELECT DamLicensePackage.LicensePackageUniqueID, DamLicensePackage.PackageFileID, DamLicensePackage.PackageUrl, " +
            "DamLicensePackage.PackageFileName, DamLicensePackage.PackageType, DamLicensePackage.OrderType, DamLicensePackage.OrderVersion, " +
            "DamLicensePackage.ArchiveName, DamLicensePackage.ArchiveDate, DamLicensePackage.AppPackageName, DamLicensePackage.EncryptionID, " +
            "DamLicense.Type, DamLicense.LicenseID, DamLicense.LicenseName, DamLicense.ApplicationID, DamLicense.LicenseFileVersion, " +
            "DamLicense.ArchiveName AS Expr2, DamLicense.ArchiveDate AS Expr3, DamNativeOptionLicense.OptionLicenseID, DamLicense.LicenseUniqueID " +
            "FROM DamLicensePackage INNER JOIN DamLicense ON DamLicensePackage.LicensePackageUniqueID = DamLicense.LicensePackageUniqueID " +
            "INNER JOIN DamNativeOptionLicense ON DamLicense.LicenseUniqueID = DamNativeOptionLicense.LicenseUniqueID " +
            "WHERE (DamLicensePackage.LicensePackageUniqueID <> -1) ";

        /// <summary>
        /// Begins with WHERE for statements that have none yet; AND_LICPACK_UNIQUEID carries the
        /// same test for statements like SELECT_LICPACKAGE that already have one.
        /// </summary>
        private const string WHERE_LICPACK_UNIQUEID = " WHERE (DamLicensePackage.LicensePackageUniqueID = @LicensePackageUniqueID)";

        private const string AND_LICPACK_UNIQUEID = " AND (DamLicensePackage.LicensePackageUniqueID = @LicensePackageUniqueID)";

        /// <summary>
        /// Limited to licenses whose LicensePackageUniqueID is -1, the opposite of the &lt;&gt; -1
        /// filter in SELECT_LICPACKAGE and SELECT_NATIVEPACKAGE. DISTINCT drops only fully
        /// identical rows, so a license with two different OptionLicenseIDs still yields two rows.
        /// </summary>
        private const string SELECT_NATIVELIC = "SELECT DISTINCT DamLicense.LicenseUniqueID, DamLicense.LicensePackageUniqueID, DamLicense.Type, " +
            "DamLicense.LicenseID, DamLicense.LicenseName, DamLicense.ApplicationID, DamLicense.LicenseFileVersion, DamLicense.ArchiveName, " +
            "DamLicense.ArchiveDate, DamNativeOptionLicense.OptionLicenseID FROM DamLicense INNER JOIN DamNativeOptionLicense ON DamLicense.LicenseUniqueID = " +
            "DamNativeOptionLicense.LicenseUniqueID WHERE DamLicense.LicensePackageUniqueID = -1";

        /// <summary>
        /// Same columns as SELECT_NATIVELIC without the package filter, ending in a space so that
        /// WHERE_NATIVELIC_UNIQUEID, which starts directly with WHERE, can be appended with no
        /// separator.
        /// </summary>
        private const string SELECT_NATIVELIC_ALL = "SELECT DISTINCT DamLicense.LicenseUniqueID, DamLicense.LicensePackageUniqueID, DamLicense.Type, " +
            "DamLicense.LicenseID, DamLicense.LicenseName, DamLicense.ApplicationID, DamLicense.LicenseFileVersion, DamLicense.ArchiveName, " +
            "DamLicense.ArchiveDate, DamNativeOptionLicense.OptionLicenseID FROM DamLicense INNER JOIN DamNativeOptionLicense ON DamLicense.LicenseUniqueID = " +
            "DamNativeOptionLicense.LicenseUniqueID ";

        /// <summary>
        /// Type = 2 equals LIC_TYPE_NATIVE, so IDs in {0} that belong to licenses of another type
        /// simply produce no rows, with no error.
        /// </summary>
        private const string WHERE_NATIVELIC_UNIQUEID = "WHERE (DamLicense.LicenseUniqueID IN ({0})) AND (DamLicense.Type = 2)";

        /// <summary>
        /// Returns the ApplicationID of the given AppUniqueID once for every DamApplication row
        /// sharing it, so an application stored in three versions yields three identical rows, and
        /// an unknown AppUniqueID yields none. The inner subquery is compared with =, so it must
        /// return at most one row or SQL Server raises an error.
        /// </summary>
        private const string SELECT_APPID =
            "SELECT ApplicationID FROM DamApplication WHERE (ApplicationID = (SELECT ApplicationID FROM DamApplication WHERE (AppUniqueID = @AppUniqueID)))";

        /// <summary>
        /// NOT IN excludes the listed AppUniqueIDs; with an empty list the text becomes NOT IN (),
        /// which does not parse.
        /// </summary>
        private const string AND_APP_UNIQIDS = " AND (AppUniqueID NOT IN ({0}))";

        // PackageIDから、それと関連したネイティブオプションのライセンスを抽出するSQL
        private const string SELECT_NATIVELIC_IN_PACKAGE =
            "SELECT DISTINCT DamLicense.LicenseUniqueID, DamLicense.LicensePackageUniqueID, DamLicense.Type, DamLicense.LicenseID, DamLicense.LicenseName, " +
            "DamLicense.ApplicationID, DamLicense.LicenseFileVersion, DamLicense.ArchiveName, DamLicense.ArchiveDate, DamNativeOptionLicense.OptionLicenseID " +
            "FROM DamLicense INNER JOIN DamNativeOptionLicense ON DamLicense.LicenseUniqueID = DamNativeOptionLicense.LicenseUniqueID " +
            "WHERE DamLicense.LicensePackageUniqueID > 0" +
            "AND (DamLicense.LicensePackageUniqueID IN ({0})) AND (DamLicense.Type = 2)";

        /// <summary>
        /// {0} is a comma-separated LicenseUniqueID list and {1} the type number, for example
        /// LIC_TYPE_APP giving 1; it begins with AND, so it follows a statement that already has a
        /// WHERE, such as SELECT_NATIVELIC.
        /// </summary>
        private const string WHERE_LIC_UNIQUEID_TYPE = " AND (DamLicense.LicenseUniqueID IN ({0})) AND (DamLicense.Type = {1})";
        /// <summary>
        /// Matches on LicenseID instead of LicenseUniqueID; LicenseID is text of up to 64
        /// characters (LENGTH_LIC_LICENSEID), so each item in {0} has to be a quoted SQL literal or
        /// a parameter marker.
        /// </summary>
        private const string WHERE_LIC_LICENSEID_TYPE = " AND (DamLicense.LicenseID IN ({0})) AND (DamLicense.Type = {1})";
        #endregion

        #region

        private const string INSERT_APPEULALINK =
            "INSERT INTO DamApplicationEulaLink (AppUniqueID, Culture, FileIndex) VALUES (@AppUniqueID, " +
            "@Culture, @FileIndex); SELECT @EulaID = SCOPE_IDENTITY()";

        private const string INSERT_EULA =
            "INSERT INTO DamEula (EulaID, [Index], EulaData) VALUES (@EulaID, @Index, @EulaData)";

        /// <summary>
        /// Removes every link row of one application; the statement names only
        /// DamApplicationEulaLink, and removing the matching DamEula rows is not part of it.
        /// </summary>
        private const string DELETE_EULA =
            "DELETE FROM DamApplicationEulaLink WHERE (AppUniqueID = @AppUniqueID)";

        /// <summary>
        /// Rows come sorted by ArchiveDate descending and, for equal dates, by AppVersion
        /// descending, so the first row read is the most recently archived version of that
        /// ApplicationID; rows with a NULL ArchiveDate sort last. It names 19 columns, leaving out
        /// AppLimit and UpdateFlag.
        /// </summary>
        private const string SELECT_APP_APPID =
            "SELECT AppUniqueID, ApplicationID, AppVersion, AppName, AppType, AppDesc, AppDocURL, LicenseReqd, Manufactuerer," +
            "ContactAddr, Copyright, DevSpecIDs, ArchiveName, ArchiveDate, IsPackage, ApplicationUrl, EncryptionID, SettingDataFileUniqueID, ServletURL FROM DamApplication WHERE (ApplicationID = @ApplicationID) " +
            "ORDER BY ArchiveDate DESC, AppVersion DESC";

        #endregion

        /// <summary>
        /// License type
        /// </summary>
        private const int LIC_TYPE_APP = 1;                 // AppLicense
        /// <summary>
        /// The SQL text below writes these values as literals (DamLicense.Type = 1 or = 2) instead
        /// of formatting them in, so renumbering a type means editing those statements too.
        /// </summary>
        private const int LIC_TYPE_NATIVE = 2;              // NativeOptionLicense

        #region SQL License Device Link

        /// <summary>
        /// SQL Script for selecting record from DamLicenseDeviceLink
        /// </summary>
        private const string SELECT_SERIALNO =
            "SELECT DeviceSerialNo FROM DamLicenseDeviceLink WHERE LicenseUniqueID = @LicenseUniqueID";

        /// <summary>
        /// SQL Script for inserting record intoDamLicenseDeviceLink
        /// </summary>
        private const string INSERT_SERIALNO =
            "INSERT INTO DamLicenseDeviceLink (LicenseUniqueID, DeviceSerialNo) VALUES (@LicenseUniqueID, @DeviceSerialNo)";

        /// <summary>
        /// SQL Script for deleting record from DamLicenseDeviceLink
        /// </summary>
        private const string DELETE_SERIALNO =
            "DELETE FROM DamLicenseDeviceLink WHERE LicenseUniqueID = @LicenseUniqueID";

        #endregion

        /// <summary>
        /// Returns every package except the one with LicensePackageUniqueID -1;
        /// WHERE_PACKAGEUNIQUEID appends an AND ... IN list to narrow it to given IDs.
        /// </summary>
        private const string SELECT_NATIVEPACKAGE =
            "SELECT LicensePackageUniqueID, PackageFileID, PackageUrl, PackageFileName, PackageType, OrderType, OrderVersion, ArchiveName, " +
            "ArchiveDate, AppPackageName, EncryptionID FROM DamLicensePackage WHERE (DamLicensePackage.LicensePackageUniqueID <> - 1)";        // Native package

        private const string WHERE_PACKAGEUNIQUEID = " AND (LicensePackageUniqueID IN ({0}))";

        /// <summary>
        /// DISTINCT returns each AppPackageName once even when several packages share it;
        /// AND_APPPACKAGENAME can follow this text, while WHERE_APPPACKAGENAME is for statements
        /// without a WHERE.
        /// </summary>
        private const string SELECT_APPPACKAGENAME = "SELECT DISTINCT AppPackageName FROM DamLicensePackage WHERE (LicensePackageUniqueID <> - 1) ";

        private const string AND_APPPACKAGENAME = " AND AppPackageName IN ( {0} )";

        private const string WHERE_APPPACKAGENAME = " WHERE AppPackageName IN ( {0} )";

        private const string SELECT_NATIVEOPTION_FOR_LICSELECT =
            "SELECT DamLicense.LicenseUniqueID, DamLicense.LicensePackageUniqueID, DamLicense.[Type], DamLicense.LicenseID, DamLicense.LicenseName, " +
            "DamLicense.ApplicationID, DamLicense.LicenseFileVersion, DamLicense.ArchiveName, DamLicense.ArchiveDate, DamNativeOptionLicense.OptionLicenseID " +
            "FROM DamLicense INNER JOIN DamNativeOptionLicense ON DamLicense.LicenseUniqueID = DamNativeOptionLicense.LicenseUniqueID WHERE " +
            "(DamLicense.[Type] = 2) AND (DamLicense.LicensePackageUniqueID = -1) AND (DamLicense.LicenseUniqueID IN " +
            "(SELECT LicenseUniqueID FROM DamLicenseDeviceLink WHERE (DeviceSerialNo = @DeviceSerialNo) OR (DeviceSerialNo = '*'))) AND " +
            "(DamLicense.ApplicationID IN (SELECT ApplicationID FROM DamNativeApplication WHERE (NativeAppUniqueID = @NativeAppUniqueID)))";

        private const string SELECT_NATIVEPACK_FOR_LICSELECT = "SELECT DISTINCT DamLicensePackage.LicensePackageUniqueID, DamLicensePackage.PackageFileID, " +
            "DamLicensePackage.PackageUrl, DamLicensePackage.PackageFileName, DamLicensePackage.PackageType, DamLicensePackage.OrderType, " +
            "DamLicensePackage.OrderVersion, DamLicensePackage.ArchiveName, DamLicensePackage.ArchiveDate, DamLicensePackage.AppPackageName,DamLicensePackage.EncryptionID " +
            "FROM DamLicensePackage INNER JOIN DamLicense ON DamLicensePackage.LicensePackageUniqueID = DamLicense.LicensePackageUniqueID " +
            "WHERE (DamLicense.Type = 2) AND (DamLicense.LicenseUniqueID IN (SELECT LicenseUniqueID FROM DamLicenseDeviceLink WHERE (DeviceSerialNo = @DeviceSerialNo) " +
            "OR (DeviceSerialNo = '*'))) AND (DamLicensePackage.AppPackageName = @AppPackageName) " +
            "AND (DamLicensePackage.LicensePackageUniqueID <> - 1)";

        private const string SELECT_LICENSE_FOR_LICSELECT = "SELECT DamLicense.LicenseUniqueID, DamLicense.LicensePackageUniqueID, DamLicense.Type, DamLicense.LicenseID, " +
            "DamLicense.LicenseName, DamLicense.ApplicationID, DamLicense.LicenseFileVersion, DamLicense.ArchiveName, DamLicense.ArchiveDate, " +
            "DamApplicationLicense.IsUsed, DamApplicationLicense.ExpirationDate, DamApplicationLicense.ExpirationDateSpecified, DamApplicationLicense.ExpiresAfter, DamApplicationLicense.EncryptType, DamApplicationLicense.ContractEndDate " +
            "FROM DamLicense INNER JOIN DamApplicationLicense ON DamLicense.LicenseUniqueID = DamApplicationLicense.LicenseUniqueID " +
            "WHERE (DamLicense.Type = 1) AND (DamLicense.LicenseUniqueID IN (SELECT LicenseUniqueID FROM DamLicenseDeviceLink WHERE " +
            "(DeviceSerialNo = @DeviceSerialNo) OR (DeviceSerialNo = '*'))) AND (DamLicense.ApplicationID IN (SELECT ApplicationID FROM DamApplication WHERE (AppUniqueID = @AppUniqueID) " +
            "AND LicenseReqd = 1))";

        /// <summary>
        /// Has neither AND nor WHERE, so the caller supplies the connective; {0} is the EncryptType
        /// number placed into the text as is.
        /// </summary>
        private const string SELECT_LCENSE_BY_ENCRYPTTYPE = " DamApplicationLicense.EncryptType = {0} ";

        /// <summary>
        /// Same conditions as SELECT_LICENSE_FOR_LICSELECT without the LicenseReqd = 1 test; it
        /// begins with WHERE and fits after SELECT_APPLICENSE, whose text ends in spaces and has no
        /// WHERE.
        /// </summary>
        private const string WHERE_SERIALNO_APPUNIQUEID_LICTYPE =
            " WHERE (DamLicense.Type = 1) AND (DamLicense.LicenseUniqueID IN " +
            " (SELECT LicenseUniqueID FROM DamLicenseDeviceLink WHERE (DeviceSerialNo = @DeviceSerialNo) " +
            " or (DeviceSerialNo = '*'))) AND (DamLicense.ApplicationID IN (SELECT ApplicationID FROM DamApplication " +
            "WHERE (AppUniqueID = @AppUniqueID)))";

        private const string WHERE_INSTALLEDAPP = " WHERE (DeviceID = @DeviceID " +
            "AND AppUniqueID IN (SELECT AppUniqueID FROM DamApplication WHERE (AppType IN ({0}))) AND (AppKind = 0)) " +
            "OR (DeviceID = @DeviceID AND AppKind = 1) ";

        //select filter by ArchiveName
        private const string WHERE_ARCHIVE_NOTNULL = "ArchiveName IS NOT NULL";

        //select filter by SettingDataFileUniqueID
        private const string WHERE_SETTINGDATAFILE_REFERENCE = "SettingDataFileUniqueID >0 ";

        /// <summary>
        /// Like the two filters above it, this has no leading AND or WHERE, so the caller adds the
        /// connective. REFERENCE and NOREFERENCE split rows at zero, and a negative
        /// SettingDataFileUniqueID falls into neither.
        /// </summary>
        private const string WHERE_SETTINGDATAFILE_NOREFERENCE = "SettingDataFileUniqueID =0 ";

        /// <summary>
        /// SQL that retrieving Device function ID of native apps that belong to selected package.
        /// </summary>
        private const string SELECT_NATIVEPACK_DEVFUNCID =
            "SELECT DamNativeApplication.DeviceFunctionID FROM DamNativeApplication " +
            "WHERE DamNativeApplication.ApplicationID IN (SELECT DISTINCT DamLicense.ApplicationID " +
            "FROM DamLicense WHERE DamLicense.LicensePackageUniqueID = @LicensePackageUniqueID)";

        /// <summary>
        /// MAX over an empty DamLicensePackage still returns one row holding NULL, which a scalar
        /// read receives as DBNull.Value rather than a number.
        /// </summary>
        private const string SELECT_NATIVEPACK_UNIQUEID_MAX = "SELECT MAX(LicensePackageUniqueID) FROM DamLicensePackage";

        /// <summary>
        /// Serial no length
        /// </summary>
        private const int SIRIAL_LEN = 8;

        /// <summary>
        /// SQLServer: Updating ContractEndDate
        /// SI70PM-126
        /// </summary>
        private const string MIGRATE_204_S1UPDATELICENSE = 
            "UPDATE DamApplicationLicense_v204 SET ContractEndDate = @ContractEndDate WHERE LicenseUniqueID = @LicenseUniqueID";

        /// <summary>
        /// SQLServer: Getting information of DamLicense
        /// SI70PM-126
        /// </summary>
        private const string MIGRATE_204_ENUM_S1UPDATELICENSE =
            "SELECT LicTbl.LicenseUniqueID, LicTbl.ArchiveName FROM DamApplicationLicense AS AppLicTbl, " +
            "DamLicense AS LicTbl WHERE AppLicTbl.LicenseUniqueID=LicTbl.LicenseUniqueID AND AppLicTbl.ExpiresAfter IS NULL";

        // [DamLicensePackageTable ]
        private const string PRM_LICPACK_UNIQUEID = "@LicensePackageUniqueID";			    // l_uid:UniqueID
        private const string PRM_LICPACK_PACKFILEID = "@PackageFileID";						// c256:Package fileId
        private const string PRM_LICPACK_PACKFILENAME = "@PackageFileName";					// c128:Package filename
        private const string PRM_LICPACK_PACKTYPE = "@PackageType";							// d:Package type
        private const string PRM_LICPACK_ORDERTYPE = "@OrderType";							// d:Order type
        private const string PRM_LICPACK_ORDERVER = "@OrderVersion";						// c10 Order version
        private const string PRM_LICPACK_ARCHIVENAME = "@ArchiveName";						// c128:Zip/tar archive filename
        private const string PRM_LICPACK_ARCHIVEDATE = "@ArchiveDate";                      // ts:ArchiveDate
        private const string PRM_LICPACK_PACKURL = "@PackageUrl";							// urlType
        private const string PRM_APPLIC_EXPIRATIONDATE = "@ExpirationDate";					// ExpirationDate
        private const string PRM_LICPACK_APPPACKNAME = "@AppPackageName";						// App package name
        private const string PRM_LICPACK_ENCRYPTIONID = "@EncryptionID";                    // EncryptionID

        /// <summary>
        /// Ten positions starting with PackageFileID, with no slot for LicensePackageUniqueID.
        /// SELECT_NATIVEPACKAGE and SELECT_LICPACKAGE_PACKID return LicensePackageUniqueID first,
        /// so in their results each of these columns sits one place later, for example PackageUrl
        /// at 2 instead of 1.
        /// </summary>
        private const int IDX_LICPACK_PACKAGEFILEID = 0;					                // l_uid:UniqueID
        private const int IDX_LICPACK_PACKAGEURL = 1;						                // c256:Package fileId
        private const int IDX_LICPACK_PACKAGEFILENAME = 2;				                    // c128:Package filename
        private const int IDX_LICPACK_PACKAGETYPE = 3;						                // d:Package type
        private const int IDX_LICPACK_ORDERTYPE = 4;						                // d:Order type
        private const int IDX_LICPACK_ORDERVERSION = 5;					                    // c10 Order version
        private const int IDX_LICPACK_ARCHIVENAME = 6;					                    // c128:Zip/tar archive filename
        private const int IDX_LICPACK_ARCHIVEDATE = 7;					                    // ts:ArchiveDate
        private const int IDX_LICPACK_APPPACKAGENAME = 8;						            // App package name
        private const int IDX_LICPACK_ENCRYPTIONID = 9;                                     // EncryptionID

        /// <summary>
        /// Field Length
        /// </summary>
        private const int LENGTH_LICPACK_PACKAGEUNIQUEID = 8;					// l_uid:UniqueID
        /// <summary>
        /// Lengths for DamLicensePackage string parameters; 2100 for PackageUrl and 128 for the
        /// archive and package names equal the DamApplication limits for ApplicationUrl and
        /// ArchiveName.
        /// </summary>
        private const int LENGTH_LICPACK_PACKAGEFILEID = 256;					// c256:Package fileId
        private const int LENGTH_LICPACK_PACKAGEURL = 2100;						// urlType:Package URL
        private const int LENGTH_LICPACK_PACKAGEFILENAME = 128;					// c128:Package filename
        private const int LENGTH_LICPACK_ORDERVERSION = 10;						// c10 Order version
        private const int LENGTH_LICPACK_ARCHIVENAME = 128;						// c128: Zip/tar archivename
        private const int LENGTH_LICPACK_APPPACKAGENAME = 128;						// App package name

        // [License]
        private const string PRM_LIC_LICENSEUNIQUEID = "@LicenseUniqueID";			// l_uid:UniqueID
        /// <summary>
        /// Same text as PRM_LICPACK_UNIQUEID, the marker used by WHERE_LICPACK_UNIQUEID,
        /// AND_LICPACK_UNIQUEID, CHECK_UPDATE_NATIVELIC and SELECT_NATIVEPACK_DEVFUNCID.
        /// </summary>
        private const string PRM_LIC_LICENSEPACKAGEUNIQUEID = "@LicensePackageUniqueID";//l_uid
        private const string PRM_LIC_TYPE = "@Type";								// d:License type
        private const string PRM_LIC_LICENSEID = "@LicenseID";						// c64 License id
        private const string PRM_LIC_LICENSENAME = "@LicenseName";					// c256:License name
        private const string PRM_LIC_APPLICATIONID = "@ApplicationID";				// c40:ApplicationID
        private const string PRM_LIC_LICENSEFILEVERSION = "@LicenseFileVersion";	// c40:License version
        private const string PRM_LIC_ARCHIVENAME = "@ArchiveName";					// c128:Zip/tar archivename
        private const string PRM_LIC_ARCHIVEDATE = "@ArchiveDate";					// ts:Archive timestamp dd
        private const string PRM_LIC_ISPACKAGE = "@IaPackage";						// d:IsPackage

        private const string PRM_LIC_ADDFLAG = "@AddFlag";                          // License Add Flag 

        /// <summary>
        /// Nine positions with LicenseUniqueID last at 8, whereas DamLicense queries here such as
        /// SELECT_LICENSE_WHERE_LICENSEID return LicenseUniqueID first and LicensePackageUniqueID
        /// second; the two orders are not interchangeable.
        /// </summary>
        private const int IDX_PRM_LIC_LICENSEPACKAGEUNIQUEID = 0;					// l_uid
        private const int IDX_PRM_LIC_TYPE = 1;												// d:License type
        private const int IDX_PRM_LIC_LICENSEID = 2;											// c64 License id
        private const int IDX_PRM_LIC_LICENSENAME = 3;										// c256:License name
        private const int IDX_PRM_LIC_APPLICATIONID = 4;										// c40:ApplicationID
        private const int IDX_PRM_LIC_LICENSEFILEVERSION = 5;								// c40:License version
        private const int IDX_PRM_LIC_ARCHIVENAME = 6;										// c128:Zip/tar archivename
        private const int IDX_PRM_LIC_ARCHIVEDATE = 7;										// ts:Archive timestamp dd
        private const int IDX_PRM_LIC_LICENSEUNIQUEID = 8;									// l_uid:UniqueID

        /// <summary>
        /// Field Length
        /// </summary>
        private const int LENGTH_LIC_LICENSEUNIQUEID = 8;							// l_uid:UniqueID
        private const int LENGTH_LIC_LICENSEPACKAGEUNIQUEID = 8;					// l_uid:UniqueID
        private const int LENGTH_LIC_LICENSEID = 64;								// c64 License id
        private const int LENGTH_LIC_LICENSENAME = 256;								// c256:License name
        private const int LENGTH_LIC_TYPE = 1;										// d:License type
        private const int LENGTH_LIC_APPLICATIONID = 40;							// c40:ApplicationID
        private const int LENGTH_LIC_LICENSEFILEVERSION = 40;						// c40:License version
        private const int LENGTH_LIC_ARCHIVENAME = 128;								// c128:ArchiveName
        private const int LENGTH_LIC_ARCHIVEDATE = 8;								// ts:Archive timestamp dd
        private const int LENGTH_LIC_ISPACKAGE = 1;                                 // d:IsPackage

        // [ApplicationLicense]
        private const string PRM_APPLIC_LICENSEUNIQUEID = "@LicenseUniqueID";		// l_uid:UniqueID
        private const string PRM_APPLIC_ISUSED = "@IsUsed";							// b:IsUsed
        private const string PRM_APPLIC_EXPIRATIONDATESPECIFIED = "@ExpirationDateSpecified";//c1:Expiration Date Specified
        private const string PRM_APPLIC_EXPIRESAFTER = "@ExpiresAfter";				// c64 ExpiresAfter
        private const string PRM_APPLIC_ENCRYPTTYPE = "@EncryptType";				// d:EncryptType
        private const string PRM_APPLIC_CONTRACTENDDATE = "@ContractEndDate";		// ContractEndDate

        /// <summary>
        /// Field Length
        /// </summary>
        private const int LENGTH_APPLIC_LICENSEUNIQUEID = 8;						// l_uid:LicensePackageUniqueID
        private const int LENGTH_APPLIC_ISUSED = 1;									// b:IsUsed
        private const int LENGTH_APPLIC_EXPIRATIONDATE = 8;							// ExpirationDate
        private const int LENGTH_APPLIC_EXPIRATIONDATESPECIFIED = 1;				// c1:Expiration Date Specified
        private const int LENGTH_APPLIC_EXPIRESAFTER = 64;							// c64:ExpiresAfter
        private const int LENGTH_APPLIC_ENCRYPTTYPE = 1;							// d:EncryptType
        private const int LENGTH_APPLIC_CONTRACTENDDATE = 8;						// ContractEndDate

        /// <summary>
        /// recordset/array index
        /// </summary>
        private const int IDX_PRM_APPLIC_LICENSEUNIQUEID = 0;
        /// <summary>
        /// Positions 0 to 6 give LicenseUniqueID and then the six DamApplicationLicense columns in
        /// the order SELECT_APPLICENSE returns them after its DamLicense part.
        /// </summary>
        private const int IDX_PRM_APPLIC_ISUSED = 1;
        private const int IDX_PRM_APPLIC_EXPIRATIONDATE = 2;
        private const int IDX_PRM_APPLIC_EXPIRATIONDATESPECIFIED = 3;
        private const int IDX_PRM_APPLIC_EXPIRESAFTER = 4;
        private const int IDX_PRM_APPLIC_ENCRYPTTYPE = 5;
        private const int IDX_PRM_APPLIC_CONTRACTENDDATE = 6;

        // [NativeOptionLicense]
        private const string PRM_NATIVE_LICENSEUNIQUEID = "@LicenseUniqueID";		// l_uid:UniqueID
        /// <summary>
        /// LENGTH_NATIVE_OPTIONLICID bounds this value at 40 characters; positions 0 and 1 below
        /// put LicenseUniqueID before OptionLicenseID.
        /// </summary>
        private const string PRM_NATIVE_OPTIONLICID = "@OptionLicenseID";			// c:Native functionality license ID

        /// <summary>
        /// Field Length
        /// </summary>
        private const int LENGTH_NATIVE_OPTIONLICID = 40;							// c:Native functionality license ID

        /// <summary>
        /// recordset/array index
        /// </summary>
        private const int IDX_PRM_NATIVE_LICENSEUNIQUEID = 0;						// l_uid:UniqueID
        private const int IDX_PRM_NATIVE_OPTIONLICID = 1;							// c:Native functionality license ID

        /// <summary>
        /// DB execute reader Index
        /// </summary>
        private const int IDXLIC_LICENSEUNIQUEID = 0;                              // License UniqueID
        /// <summary>
        /// Positions 0 to 14 mix DamLicense columns with IsUsed, ExpirationDate and ExpiresAfter
        /// from DamApplicationLicense and a device serial; they do not follow SELECT_APPLICENSE,
        /// where LicenseID is at 3 rather than 1.
        /// </summary>
        private const int IDXLIC_LICENSEID = 1;                                    // License ID
        private const int IDXLIC_LICENSENAME = 2;                                  // License Name
        private const int IDXLIC_ISUSED = 3;                                       // Is Used?
        private const int IDXLIC_EXPIRATIONDATE = 4;                               // Expiration Date
        private const int IDXLIC_EXPIRATIONDATESPECIFIED = 5;                      // Expiration Date Specified
        private const int IDXLIC_EXPIRESAFTER = 6;                                 // Expires After
        private const int IDXLIC_DEVICESERIALNO = 7;                               // License Device Serial No
        private const int IDXLIC_LIC_APPLICATIONID = 8;                            // App ID
        private const int IDXLIC_NATIVETYPE = 9;                                   // Native
        private const int IDXLIC_ISPACKAGE = 10;                                   // IsPackage
        private const int IDXLIC_LICENSEURL = 11;                                  // LicenseURL
        private const int IDXLIC_LIC_ARCHIVENAME = 12;                             // Archive Name 
        private const int IDXLIC_LIC_ARCHIVEDATE = 13;                             // Archive Date 
        private const int IDXLIC_PREL_PACKAGEUNIQUEID = 14;                        // PACKAGE UNIQUE ID(Related License Package)
        private const int LENLIC_COUNTER = 20;											// license count information column

        // [LicenseUsedInfo]
        private const string LIC_USED_LICENSEUNIQUEID = "LicenseUniqueID";				// l_uid:UniqueID
        private const string LIC_USED_DEVICESERIALNO = "DeviceSerialNo";				// c36: iR MFP Serial No
        /// <summary>
        /// CNT is the alias SELECT_LIC_USED_CNT gives its count column.
        /// </summary>
        private const string LIC_USED_DEVICESERIALNO_CNT = "CNT";

        /// <summary>
        /// Field Length
        /// </summary>
        private const int LENLIC_USED_LICENSEUNIQUEID = 8;							// l_uid:UniqueID
        private const int LENLIC_USED_DEVICESERIALNO = 36;							// c36: iR MFP Serial No

        #region WhereSection

        /// <summary>
        /// LEFT JOIN keeps every license and returns NULLs in the counter columns when no
        /// DamLicenseCounterInfo row exists. Both tables contribute a LicenseUniqueID column, so
        /// the result holds two columns of that name, the DamLicense one first.
        /// </summary>
        private const string SELECT_LIC_LICCNT = "SELECT DamLicense.*, DamLicenseCounterInfo.*  " +
            "FROM DamLicense LEFT JOIN DamLicenseCounterInfo " +
            "ON DamLicense.LicenseUniqueID = DamLicenseCounterInfo.LicenseUniqueID";

        /// <summary>
        /// Has no leading WHERE or AND, while WHERE_LIC_UNIQIDS below starts with WHERE; {0} in
        /// both is a comma-separated list.
        /// </summary>
        private const string WHERE_LIC_APPIDS = "DamLicense.ApplicationID IN ({0})";

        private const string WHERE_LIC_UNIQIDS = " WHERE DamLicense.LicenseUniqueID IN ({0})";
        #endregion

        /// <summary>
        /// The nested form A LEFT OUTER JOIN B LEFT OUTER JOIN C ON (B to C) ON (A to B) joins
        /// DamLicense to its counter row first and then attaches that to DamApplicationLicense, so
        /// every DamApplicationLicense row is returned, with NULLs where the license or counter row
        /// is missing. LicenseUniqueID appears three times in the column list, once per table.
        /// </summary>
        private const string SELECT_APPLICENSE_COUNTER = "SELECT DamLicense.LicenseUniqueID, DamLicense.LicensePackageUniqueID, " +
            "DamLicense.Type, DamLicense.LicenseID, DamLicense.LicenseName, " +
            " DamLicense.ApplicationID, DamLicense.LicenseFileVersion, DamLicense.ArchiveName, " +
            "DamLicense.ArchiveDate, " +
            " DamApplicationLicense.LicenseUniqueID, DamApplicationLicense.IsUsed, " +
            "DamApplicationLicense.ExpirationDate, DamApplicationLicense.ExpirationDateSpecified, " +
            "DamApplicationLicense.ExpiresAfter, DamApplicationLicense.EncryptType, DamApplicationLicense.ContractEndDate, " +
            "DamLicenseCounterInfo.LicenseUniqueID, DamLicenseCounterInfo.FreeRegister1, " +
            "DamLicenseCounterInfo.FreeRegister2, DamLicenseCounterInfo.FreeRegister3, " +
            "DamLicenseCounterInfo.FreeRegister4, DamLicenseCounterInfo.FreeRegister5, " +
            "DamLicenseCounterInfo.FreeRegister6, DamLicenseCounterInfo.FreeRegister7, " +
            "DamLicenseCounterInfo.FreeRegister8, DamLicenseCounterInfo.FreeRegister9, " +
            "DamLicenseCounterInfo.FreeRegister10, DamLicenseCounterInfo.FreeRegister11, " +
            "DamLicenseCounterInfo.FreeRegister12, DamLicenseCounterInfo.MaximumPrintedImpressions, " +
            "DamLicenseCounterInfo.MaximumPrintedImpressions_BW, DamLicenseCounterInfo.MaximumPrintedImpressions_BW_Small, " +
            "DamLicenseCounterInfo.MaximumPrintedImpressions_BW_Large, DamLicenseCounterInfo.MaximumPrintedImpressions_Color, " +
            "DamLicenseCounterInfo.MaximumPrintedImpressions_Color_Small, DamLicenseCounterInfo.MaximumPrintedImpressions_Color_Large, " +
            "DamLicenseCounterInfo.MaximumPrintedImpressions_UniColor, DamLicenseCounterInfo.MaximumPrintedImpressions_UniColor_Small, " +
            "DamLicenseCounterInfo.MaximumPrintedImpressions_UniColor_Large, DamLicenseCounterInfo.MaximumScannedImpressions, " +
            "DamLicenseCounterInfo.MaximumScannedImpressions_BW, DamLicenseCounterInfo.MaximumScannedImpressions_Color, " +
            "DamLicenseCounterInfo.MaximumColorScan1, DamLicenseCounterInfo.MaximumColorScan2, " +
            "DamLicenseCounterInfo.MaximumColorScan3, DamLicenseCounterInfo.MaximumColorScan4, " +
            "DamLicenseCounterInfo.MaximumBWScan1, DamLicenseCounterInfo.MaximumBWScan2, " +
            "DamLicenseCounterInfo.MaximumBWScan3, DamLicenseCounterInfo.MaximumBWScan4 " +
            "FROM DamApplicationLicense LEFT OUTER JOIN DamLicense LEFT OUTER JOIN " +
            "DamLicenseCounterInfo ON DamLicense.LicenseUniqueID = DamLicenseCounterInfo.LicenseUniqueID ON" +
            " DamApplicationLicense.LicenseUniqueID = DamLicense.LicenseUniqueID";

        /// <summary>
        /// Lists the device serials recorded for one license; SELECT_LICUSED_LICID does the reverse
        /// for one serial. Neither uses DISTINCT, so repeated pairs come back repeatedly.
        /// </summary>
        private const string SELECT_LIC_USED =
            "SELECT DeviceSerialNo FROM DamLicenseUsedInfo WHERE LicenseUniqueID = @LicenseUniqueID";

        private const string SELECT_LICUSED_LICID =
            "SELECT LicenseUniqueID FROM DamLicenseUsedInfo WHERE DeviceSerialNo = @DeviceSerialNo";

        /// <summary>
        /// Inserts the pair only when the license exists in DamApplicationLicense and its
        /// ExpiresAfter is neither '*' nor NULL: ExpiresAfter '*' makes the COUNT 1 and nothing is
        /// written, any other non-null value gives 0 and the row is added. TABLOCKX takes an
        /// exclusive lock on DamLicenseUsedInfo for the insert. An identical existing pair is not
        /// checked for, so repeats add rows.
        /// </summary>
        private const string INS_LIC_USED = 
            "IF EXISTS (SELECT LicenseUniqueID FROM DamApplicationLicense WHERE LicenseUniqueID=@LicenseUniqueID) " +
            "IF (SELECT COUNT(LicenseUniqueID) FROM DamApplicationLicense " +
                "WHERE LicenseUniqueID=@LicenseUniqueID AND (ExpiresAfter='*' OR ExpiresAfter IS NULL) ) = 0 " +
            "INSERT INTO DamLicenseUsedInfo WITH (TABLOCKX) " + 
            "( LicenseUniqueID, DeviceSerialNo ) VALUES ( @LicenseUniqueID,@DeviceSerialNo )";

        /// <summary>
        /// {0} appears twice and both take the same LicenseUniqueID list. DISTINCT * removes
        /// repeated pairs before counting, so rows (5,'A'), (5,'A'), (5,'B') give CNT 2 for license
        /// 5. Licenses with no used rows are absent from the result rather than shown with 0.
        /// </summary>
        private const string SELECT_LIC_USED_CNT =
            "SELECT LicenseUniqueID, COUNT(*) AS CNT " +
            "FROM ( SELECT DISTINCT *  FROM DamLicenseUsedInfo " +
            "WHERE LicenseUniqueID IN ({0})) AS UsedInfo  WHERE LicenseUniqueID IN ({0}) " +
            " GROUP BY LicenseUniqueID";

        /// <summary>
        /// Returns the LicenseIDs from {0} that exist in DamLicense, one row per matching
        /// DamLicense row, so an ID missing from the result is unknown and an ID may appear more
        /// than once.
        /// </summary>
        private const string SELECT_LIC2 = "SELECT LicenseID FROM DamLicense WHERE LicenseID IN ({0})";

        private const string SELECT_LICENSE_WHERE_LICENSEID =
            "SELECT LicenseUniqueID, LicensePackageUniqueID, Type, LicenseID, LicenseName, ApplicationID, " +
            "LicenseFileVersion, ArchiveName, ArchiveDate FROM DamLicense WHERE LicenseID IN ({0}) ";

        /// <summary>
        /// Returns LicenseUniqueIDs of DamLicense rows with this LicenseID inside one package; an
        /// empty result means no such license exists in that package.
        /// </summary>
        private const string CHECK_UPDATE_NATIVELIC = "SELECT LicenseUniqueID " +
            "FROM DamLicense WHERE LicenseID = @LicenseID AND LicensePackageUniqueID = @LicensePackageUniqueID ";

        /// <summary>
        /// {0} goes into the text as is, so it must already be a complete SQL literal with its
        /// quotes. Joined with SQL_INTERSECT and CHECK_UPDATE_MEAPAPPLIC_2, the result keeps only
        /// licenses linked to that serial that also pass the second query.
        /// </summary>
        private const string CHECK_UPDATE_MEAPAPPLIC_1 = "SELECT LicenseUniqueID " +
            "FROM DamLicenseDeviceLink WHERE DeviceSerialNo = {0} ";

        /// <summary>
        /// Keeps rows present in both queries; the trailing space separates it from the SELECT that
        /// follows.
        /// </summary>
        private const string SQL_INTERSECT = "INTERSECT ";

        private const string CHECK_UPDATE_MEAPAPPLIC_2 = "SELECT LicenseUniqueID " +
            "FROM DamLicense where LicenseID = @LicenseID " +
            "EXCEPT SELECT LicenseUniqueID " +
            "FROM DamLicenseDeviceLink WHERE DeviceSerialNo NOT IN ({0}) GROUP BY LicenseUniqueID "; 

        private const long ID_NOT_UPDATE = 0;

        private const string SELECT_LICENSEUNIQUEID = "SELECT LicenseUniqueID FROM DamLicense";
        /// <summary>
        /// Returns only the IDs from {0} that exist in DamLicensePackage, so comparing the result
        /// with the list shows which IDs are missing.
        /// </summary>
        private const string SELECT_PACKAGEUNIQUEID = "SELECT LicensePackageUniqueID FROM DamLicensePackage WHERE LicensePackageUniqueID IN ({0})";

        /// <summary>
        /// Stored procedure names rather than SQL text; the parameter names a command adds must
        /// match the procedure's own declarations.
        /// </summary>
        private const string SET_SP_LI_NAME = "DamSP_SetLicense";

        private const string SP_SET_NATIVE = "DamSP_SetNativeOptionLicense";

        private const string SP_SET_APPLICENSE = "DamSP_SetApplicationLicense";

        private const string SET_SP_LI_CNT_NAME = "CounterInfo";

        /// <summary>
        /// Only the statement head; SET with assignments, and normally a WHERE, must be appended
        /// before it forms a valid statement, which the SET, EQUALS and WHERE components supply.
        /// </summary>
        private const string UPDATE_LIC = "UPDATE DamLicense";

        private const string UPDATE_APPLIC = "UPDATE DamApplicationLicense SET IsUsed = @IsUsed WHERE LicenseUniqueID=@LicenseUniqueID";

        /// <summary>
        /// Removes counter rows for a list of licenses. INS_LICCNT below takes a column list as {0}
        /// and a list of values or parameter markers as {1}, which must agree in count and order,
        /// and does no existence check before inserting.
        /// </summary>
        private const string DEL_LICCNT = "DELETE FROM DamLicenseCounterInfo WHERE LicenseUniqueID IN ({0})";
        private const string INS_LICCNT = "INSERT INTO DamLicenseCounterInfo ( {0} ) VALUES " +
            " ( {1} ) ";

        /// <summary>
        /// Matches on PackageFileID instead of the numeric key and has no -1 exclusion, so unlike
        /// SELECT_NATIVEPACKAGE it returns the -1 package when its PackageFileID is listed.
        /// </summary>
        private const string SELECT_LICPACKAGE_PACKID =
            "SELECT LicensePackageUniqueID, PackageFileID, PackageUrl, PackageFileName, PackageType, OrderType, OrderVersion, ArchiveName, " +
            "ArchiveDate, AppPackageName, EncryptionID FROM DamLicensePackage WHERE (PackageFileID IN ({0}))";

        /// <summary>
        /// DELETE_LICENSE and DELETE_LICPACKAGE each name one table; whether related rows in
        /// DamApplicationLicense, DamNativeOptionLicense or DamLicenseDeviceLink go as well depends
        /// on the database, not on these statements.
        /// </summary>
        private const string DELETE_LICENSE =
            "DELETE FROM DamLicense WHERE (LicenseUniqueID IN ({0}))";

        private const string DELETE_LICPACKAGE =
            "DELETE FROM DamLicensePackage WHERE (LicensePackageUniqueID IN ({0}))";

        /// <summary>
        /// Lists every device link of licenses with the given LicenseID and LicensePackageUniqueID
        /// -1, ordered by LicenseUniqueID so each license's serials come out as one consecutive
        /// run.
        /// </summary>
        private const string SQL_CHECK_LICID_SERIALNO =
            "SELECT LicenseUniqueID, DeviceSerialNo FROM DamLicenseDeviceLink WHERE (LicenseUniqueID IN (SELECT LicenseUniqueID " +
            "FROM DamLicense WHERE (LicenseID = @LicenseID) AND (LicensePackageUniqueID = -1))) ORDER BY LicenseUniqueID ";

        /// <summary>
        /// Adds an EncryptType match to the previous query. WITH (TABLOCKX) puts an exclusive lock
        /// on DamLicense while reading; inside a transaction SQL Server holds it until the
        /// transaction ends, blocking other access to that table.
        /// </summary>
        private const string SQL_CHECK_LICID_SERIALNO_ENCRYPTTYPE =
            "SELECT LicenseUniqueID, DeviceSerialNo FROM DamLicenseDeviceLink " +
            "WHERE (LicenseUniqueID IN (SELECT DamLicense.LicenseUniqueID FROM DamLicense WITH (TABLOCKX) INNER JOIN DamApplicationLicense " +
            "ON DamLicense.LicenseUniqueID = DamApplicationLicense.LicenseUniqueID WHERE " +
            "(DamLicense.LicenseID = @LicenseID) AND (DamLicense.LicensePackageUniqueID = -1) AND (DamApplicationLicense.EncryptType = @EncryptType ) )) ORDER BY LicenseUniqueID ";

        #region DamApplicationPackage Table

        // [DamLicensePackageTable ]
        private const string APPK_PACKAGEUNIQUEID = "PackageUniqueID";
    	/// <summary>
    	/// Column names of the application package table; the PARAM_ markers and IDX_ positions
    	/// below follow the same order.
    	/// </summary>
    	private const string APPK_PACKAGEID = "PackageID";
    	private const string APPK_MANIFESTVERSION = "ManifestVersion";
    	private const string APPK_MADEJAVAVERSION = "MadeJavaVersion";
    	private const string APPK_PACKAGEURL = "PackageUrl";
    	private const string APPK_ARCHIVENAME = "ArchiveName";
        private const string APPK_LICENSEREQD = "LicenseReqd";
        private const string APPK_PACKAGENAME = "AppPackageName";                           // Package name

        /// <summary>
        /// Aliases with a LIC_ prefix, in the same order as the IDXLIPK positions 0 to 11 further
        /// down.
        /// </summary>
        private const string LICPK_PACKAGEUNIQUEID_GET = "LIC_PackageUniqueID";
        private const string LICPK_PACKAGEID_GET = "LIC_PackageID";
        private const string LICPK_ISUSED_GET = "LIC_IsUsed";
        private const string LICPK_DEVICESERIALNO_GET = "LIC_DeviceSerialNo";
        private const string LICPK_MANIFESTVERSION_GET = "LIC_ManifestVersion";
        private const string LICPK_MADEJAVAVERSION_GET = "LIC_MadeJavaVersion";
        private const string LICPK_APPNPACKAGEUNIQUEID_GET = "LIC_ApplicationPackageUniqueID";
        private const string LICPK_APPLICATIONPACKAGEID_GET = "LIC_ApplicationPackageID";
        private const string LICPK_PACKAGEURL_GET = "LIC_PackageUrl";
        private const string LICPK_NATIVETYPE_GET = "LIC_NativeType";
        private const string LICPK_ARCHIVENAME_GET = "LIC_ArchiveName";
        private const string LICPK_PACKAGENAME_GET = "LIC_PackageName";

    	// [DamLicensePackageTable (for writing)]
    	private const string PARAM_PACKAGEUNIQUEID = "@PackageUniqueID";		// l_uid:Package uniqueId
    	private const string PARAM_PACKAGEID = "@PackageID";					// c32:Package ID 
    	private const string PARAM_MANIFESTVERSION = "@ManifestVersion";		// c8:Manifest api version 
    	private const string PARAM_MADEJAVAVERSION = "@MadeJavaVersion";		// c8:Made for java version
    	private const string PARAM_PACKAGEURL = "@PackageUrl";					// c256:Necessary jad file for java app 'jad 
    	private const string PARAM_ARCHIVENAME = "@ArchiveName";				// c128:zip/tar format archive file name 
    	private const string PARAM_LICENSEREQD = "@LicenseReqd";				// d:licence need or not 
        private const string PARAM_PACKAGENAME = "@AppPackageName";             // App package name

        /// <summary>
        /// Positions 0 to 7 follow the order of the PARAM_ markers just above, PackageUniqueID
        /// first and AppPackageName last.
        /// </summary>
        private const int IDX_PACKAGEUNIQUEID = 0;
        private const int IDX_PACKAGEID = 1;
        private const int IDX_MANIFESTVERSION = 2;
        private const int IDX_MADEJAVAVERSION = 3;
        private const int IDX_PACKAGEURL = 4;
        private const int IDX_ARCHIVENAME = 5;
        private const int IDX_LICENSEREQD = 6;
        private const int IDX_PACKAGENAME = 7;

        // [ WHERE Clause ]
        private const string WHERE_APPK_UNIQID = " WHERE Appk.PackageUniqueID=@PackageUniqueID";
        /// <summary>
        /// Both refer to the alias Appk, so the FROM clause before them must name the table AS
        /// Appk; ORDER_APPK has to come after any WHERE fragment.
        /// </summary>
        private const string WHERE_APPK_UNIQIDS = " WHERE Appk.PackageUniqueID IN ({0})";
        private const string ORDER_APPK = " ORDER BY Appk.PackageUniqueID";

    	// [DamApplicationPackageTablename ]
    	private const string SET_SP_APPK_NAME = "DamSP_SetApplicationPackage";
		#endregion

    	/// <summary>
    	/// ExecuteNonQuery reports the number of affected rows, and 0 means the statement matched
    	/// nothing, for example UPDATE_APPLIC for a LicenseUniqueID without a DamApplicationLicense
    	/// row.
    	/// </summary>
    	private const int NO_INFLUENCE_ROW = 0;										// no influence row 
    	private const string ERR_GENERAL = "general error.";						// general error 

        // [DamNativeLicensePackageReleation,DamNativeLicensePackage]
        private const string APPK_PACKAGENAME_GET = "APK_PackageName";

        // [DamNativeLicensePackageReleation]
        private const string NMLIREL_LICENSEUNIQUEID = "LicenseUniqueID";               // License unique ID
        private const string NMLIREL_PACKAGEUNIQUEID = "PackageUniqueID";               // Package Unique ID

        /// <summary>
        /// svc index
        /// </summary>
        private const int IDXLIPK_PACKAGEUNIQUEID = 0;
        /// <summary>
        /// Positions 0 to 11, in the same order as the LICPK_*_GET aliases above.
        /// </summary>
        private const int IDXLIPK_PACKAGEID = 1;
        private const int IDXLIPK_ISUSED = 2;
        private const int IDXLIPK_DEVICESERIALNO = 3;
        private const int IDXLIPK_MANIFESTVERSION = 4;
        private const int IDXLIPK_MADEJAVAVERSION = 5;
        private const int IDXLIPK_APPLICATIONPACKAGEUNIQUEID = 6;
        private const int IDXLIPK_APPLICATIONPACKAGEID = 7;
        private const int IDXLIPK_PACKAGEURL = 8;
        private const int IDXLIPK_NATIVETYPE = 9;
        private const int IDXLIPK_ARCHIVENAME = 10;
        private const int IDXLIPK_PACKAGENAME = 11;

        /// <summary>
        /// Table alias prefix with its dot: PRE_LIPK + "PackageUrl" gives "LicPk.PackageUrl", which
        /// resolves only where the FROM clause names DamLicensePackage AS LicPk.
        /// </summary>
        private const string PRE_LIPK = "LicPk.";

        // [DamLicensePackageTablename ] for SQL
        private const string SET_SP_LIPK_NAME = "DamSP_SetLicensePackage";

        private const string UPDATE_LIPK = "UPDATE DamLicensePackage";

        #region ExceptionHandlingUnit

        /// <summary>
        /// The MSG_ texts start with "=&gt;" and a helper method name; appended to ERR_MSG_DATABASE
        /// they read, for example, "dataBase
        /// error.=&gt;Selnevel.ManagementConsole.Plugin.SqlHelper.ExecuteReader()", naming the kind
        /// of call involved.
        /// </summary>
        private const string ERR_MSG_DATABASE		=	"dataBase error.";
		private const string MSG_EXECUTEREADER		=	"=>Selnevel.ManagementConsole.Plugin.SqlHelper.ExecuteReader()";
		private const string MSG_EXECUTESCALAR		=	"=>Selnevel.ManagementConsole.Plugin.SqlHelper.ExecuteScalar()";
		private const string MSG_EXECUTENONQUERY	=	"=>Selnevel.ManagementConsole.Plugin.SqlHelper.ExecuteNonQuery()";
        private const string ERR_MSG_OVERLIMIT      = "Application Registration Count is Over";

        #endregion

        private const string IROPT_UNKNOWN = "iROpt_Unknown";

    }
}
