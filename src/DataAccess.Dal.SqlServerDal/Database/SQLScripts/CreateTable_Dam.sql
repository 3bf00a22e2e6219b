-- Tables of the Device Application Management plug-in (SQL Server), made by the plug-in's set-up
-- (036 PluginControl.Install, Definition.FILE_SQL_CREATE_TABLE); its stored procedures are in
-- CreateStoredProcedure_Dam.sql.
-- Every table and column that the data layer (064, Dal.SqlServerDal) reads or writes, typed as its
-- readers expect (GetInt32 int, GetInt64 bigint, GetString nvarchar/varchar, GetDateTime datetime,
-- GetBoolean bit, GetValue of byte[] varbinary), with the identities the SQL relies on
-- (@@IDENTITY, SCOPE_IDENTITY(), IDENT_CURRENT) and the ON DELETE CASCADE keys that removals rely on.
-- Each table is made only where it is missing, so the script may run again on the plug-in's database.
-- Batches are separated by GO (064 Installer.SqlScriptExecuter runs each, without its "--" comments).

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamSetting' AND [type] = 'U')
CREATE TABLE DamSetting (
    Version int NOT NULL,
    Status int NOT NULL
)
GO

-- Devices and their applications

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamDevice' AND [type] = 'U')
CREATE TABLE DamDevice (
    DeviceID bigint NOT NULL PRIMARY KEY,
    DeviceSerialNumber nvarchar(36) NULL,
    JVMVersion nvarchar(64) NULL,
    LogInfoURL nvarchar(256) NULL,
    DevInfoURL nvarchar(256) NULL,
    DeviceSpecificationID nvarchar(64) NULL,
    DISVersion nvarchar(64) NULL,
    DIS2Version nvarchar(64) NULL,
    AppInfoDate datetime NULL,
    IsWLS bit NULL,
    IsEagle bit NULL,
    IsLEA bit NULL,
    EagleSupportServices int NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamDevice_SchemaVersion' AND [type] = 'U')
CREATE TABLE DamDevice_SchemaVersion (
    DeviceID bigint NOT NULL REFERENCES DamDevice (DeviceID) ON DELETE CASCADE,
    SchemaType int NOT NULL,
    SchemaVersion nvarchar(20) NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamSettingDataFile' AND [type] = 'U')
CREATE TABLE DamSettingDataFile (
    SettingDataFileUniqueID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    FormatVersion nvarchar(20) NULL,
    FileAuthor nvarchar(256) NULL,
    LastUpdateTime nvarchar(64) NULL,
    DataFileName nvarchar(256) NULL,
    ArchiveName nvarchar(128) NULL,
    ArchiveDate datetime NULL,
    PassCodeData varbinary(max) NULL,
    PassCodeVector varbinary(max) NULL,
    EncryptKey int NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamSettingDataFileAppLink' AND [type] = 'U')
CREATE TABLE DamSettingDataFileAppLink (
    SettingDataFileUniqueID bigint NOT NULL REFERENCES DamSettingDataFile (SettingDataFileUniqueID) ON DELETE CASCADE,
    ApplicationID nvarchar(40) NULL,
    AppVersion nvarchar(20) NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamApplication' AND [type] = 'U')
CREATE TABLE DamApplication (
    AppUniqueID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ApplicationID nvarchar(40) NULL,
    AppVersion nvarchar(20) NULL,
    AppName nvarchar(160) NULL,
    AppType int NULL,
    AppDesc nvarchar(64) NULL,
    AppDocURL nvarchar(256) NULL,
    LicenseReqd bit NULL,
    Manufactuerer nvarchar(64) NULL,
    ContactAddr nvarchar(256) NULL,
    Copyright nvarchar(64) NULL,
    DevSpecIDs nvarchar(1024) NULL,
    ArchiveName varchar(128) NULL,
    ArchiveDate datetime NULL,
    IsPackage int NOT NULL DEFAULT 0,
    ApplicationUrl nvarchar(2100) NULL,
    EncryptionID int NULL,
    SettingDataFileUniqueID bigint NULL,
    ServletURL nvarchar(2100) NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamApplicationEulaLink' AND [type] = 'U')
CREATE TABLE DamApplicationEulaLink (
    EulaID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AppUniqueID bigint NOT NULL REFERENCES DamApplication (AppUniqueID) ON DELETE CASCADE,
    Culture nvarchar(20) NULL,
    FileIndex int NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamEula' AND [type] = 'U')
CREATE TABLE DamEula (
    EulaID bigint NOT NULL REFERENCES DamApplicationEulaLink (EulaID) ON DELETE CASCADE,
    [Index] int NOT NULL,
    EulaData nvarchar(max) NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamInstalledApplication' AND [type] = 'U')
CREATE TABLE DamInstalledApplication (
    DeviceID bigint NOT NULL REFERENCES DamDevice (DeviceID) ON DELETE CASCADE,
    AppUniqueID bigint NULL,
    LicenseUniqueID bigint NULL,
    InstalledDate datetime NULL,
    ExpirationDate datetime NULL,
    ExpiresAfter int NULL,
    ApplicationStatus int NULL,
    LicenseStatus int NULL,
    AppKind int NULL,
    NativeAppName nvarchar(160) NULL,
    ContractEndDate datetime NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamNativeApplication' AND [type] = 'U')
CREATE TABLE DamNativeApplication (
    NativeAppUniqueID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DeviceFunctionID int NULL,
    ApplicationID nvarchar(40) NULL,
    ApplicationName nvarchar(160) NULL
)
GO

-- Licences and licence packages (LicensePackageUniqueID -1 holds the licences outside any package)

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamLicensePackage' AND [type] = 'U')
CREATE TABLE DamLicensePackage (
    LicensePackageUniqueID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PackageFileID nvarchar(256) NULL,
    PackageUrl nvarchar(2100) NULL,
    PackageFileName nvarchar(128) NULL,
    PackageType int NULL,
    OrderType int NULL,
    OrderVersion nvarchar(10) NULL,
    ArchiveName varchar(128) NULL,
    ArchiveDate datetime NULL,
    AppPackageName nvarchar(128) NULL,
    EncryptionID int NULL
)
GO

IF NOT EXISTS (SELECT LicensePackageUniqueID FROM DamLicensePackage WHERE LicensePackageUniqueID = -1)
BEGIN
SET IDENTITY_INSERT DamLicensePackage ON
INSERT INTO DamLicensePackage (LicensePackageUniqueID, PackageFileID, PackageUrl, PackageFileName, PackageType, OrderType, OrderVersion, ArchiveName, ArchiveDate, AppPackageName, EncryptionID) VALUES (-1, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL)
SET IDENTITY_INSERT DamLicensePackage OFF
END
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamLicense' AND [type] = 'U')
CREATE TABLE DamLicense (
    LicenseUniqueID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    LicensePackageUniqueID bigint NOT NULL REFERENCES DamLicensePackage (LicensePackageUniqueID) ON DELETE CASCADE,
    Type int NULL,
    LicenseID nvarchar(64) NULL,
    LicenseName nvarchar(256) NULL,
    ApplicationID nvarchar(40) NULL,
    LicenseFileVersion nvarchar(40) NULL,
    ArchiveName varchar(128) NULL,
    ArchiveDate datetime NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamApplicationLicense' AND [type] = 'U')
CREATE TABLE DamApplicationLicense (
    LicenseUniqueID bigint NOT NULL PRIMARY KEY REFERENCES DamLicense (LicenseUniqueID) ON DELETE CASCADE,
    IsUsed int NULL,
    ExpirationDate datetime NULL,
    ExpirationDateSpecified bit NULL,
    ExpiresAfter nvarchar(64) NULL,
    EncryptType int NULL,
    ContractEndDate datetime NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamNativeOptionLicense' AND [type] = 'U')
CREATE TABLE DamNativeOptionLicense (
    LicenseUniqueID bigint NOT NULL PRIMARY KEY REFERENCES DamLicense (LicenseUniqueID) ON DELETE CASCADE,
    OptionLicenseID nvarchar(40) NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamLicenseDeviceLink' AND [type] = 'U')
CREATE TABLE DamLicenseDeviceLink (
    LicenseUniqueID bigint NOT NULL REFERENCES DamLicense (LicenseUniqueID) ON DELETE CASCADE,
    DeviceSerialNo nvarchar(36) NOT NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamLicenseUsedInfo' AND [type] = 'U')
CREATE TABLE DamLicenseUsedInfo (
    LicenseUniqueID bigint NOT NULL REFERENCES DamLicense (LicenseUniqueID) ON DELETE CASCADE,
    DeviceSerialNo nvarchar(36) NOT NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamLicenseCounterInfo' AND [type] = 'U')
CREATE TABLE DamLicenseCounterInfo (
    LicenseUniqueID bigint NOT NULL PRIMARY KEY REFERENCES DamLicense (LicenseUniqueID) ON DELETE CASCADE,
    FreeRegister1 nvarchar(20) NULL,
    FreeRegister2 nvarchar(20) NULL,
    FreeRegister3 nvarchar(20) NULL,
    FreeRegister4 nvarchar(20) NULL,
    FreeRegister5 nvarchar(20) NULL,
    FreeRegister6 nvarchar(20) NULL,
    FreeRegister7 nvarchar(20) NULL,
    FreeRegister8 nvarchar(20) NULL,
    FreeRegister9 nvarchar(20) NULL,
    FreeRegister10 nvarchar(20) NULL,
    FreeRegister11 nvarchar(20) NULL,
    FreeRegister12 nvarchar(20) NULL,
    MaximumPrintedImpressions nvarchar(20) NULL,
    MaximumPrintedImpressions_BW nvarchar(20) NULL,
    MaximumPrintedImpressions_BW_Small nvarchar(20) NULL,
    MaximumPrintedImpressions_BW_Large nvarchar(20) NULL,
    MaximumPrintedImpressions_Color nvarchar(20) NULL,
    MaximumPrintedImpressions_Color_Small nvarchar(20) NULL,
    MaximumPrintedImpressions_Color_Large nvarchar(20) NULL,
    MaximumPrintedImpressions_UniColor nvarchar(20) NULL,
    MaximumPrintedImpressions_UniColor_Small nvarchar(20) NULL,
    MaximumPrintedImpressions_UniColor_Large nvarchar(20) NULL,
    MaximumScannedImpressions nvarchar(20) NULL,
    MaximumScannedImpressions_BW nvarchar(20) NULL,
    MaximumScannedImpressions_Color nvarchar(20) NULL,
    MaximumColorScan1 nvarchar(20) NULL,
    MaximumColorScan2 nvarchar(20) NULL,
    MaximumColorScan3 nvarchar(20) NULL,
    MaximumColorScan4 nvarchar(20) NULL,
    MaximumBWScan1 nvarchar(20) NULL,
    MaximumBWScan2 nvarchar(20) NULL,
    MaximumBWScan3 nvarchar(20) NULL,
    MaximumBWScan4 nvarchar(20) NULL
)
GO

-- Device authentication

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamUseNowAuthentication' AND [type] = 'U')
CREATE TABLE DamUseNowAuthentication (
    UserID bigint NOT NULL,
    DeviceID bigint NOT NULL,
    UseNowAuthType int NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamAuthSetSms' AND [type] = 'U')
CREATE TABLE DamAuthSetSms (
    UserId bigint NOT NULL,
    DeviceId bigint NOT NULL,
    PasswordCode varbinary(max) NULL,
    PasswordVector varbinary(max) NULL
)
GO

-- Backups

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamBackupInfo' AND [type] = 'U')
CREATE TABLE DamBackupInfo (
    BackupID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    BackupName nvarchar(256) NULL,
    BackupType int NULL,
    Registered nvarchar(256) NULL,
    DeviceName nvarchar(64) NULL,
    Ipv4Address bigint NULL,
    Ipv6Address nvarchar(64) NULL,
    ImportFlag bit NULL,
    RegisteredDate datetime NULL,
    DeviceID bigint NULL,
    ConfigArchiveName nvarchar(256) NULL,
    PrefArchiveName nvarchar(256) NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamLEAInfo' AND [type] = 'U')
CREATE TABLE DamLEAInfo (
    LEAID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    BackupID bigint NOT NULL REFERENCES DamBackupInfo (BackupID) ON DELETE CASCADE,
    RDLSize bigint NULL,
    ExportDataSize bigint NULL,
    SourceApplicationId nvarchar(40) NULL,
    ArchiveName nvarchar(256) NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamLEA' AND [type] = 'U')
CREATE TABLE DamLEA (
    LEAID bigint NOT NULL REFERENCES DamLEAInfo (LEAID) ON DELETE CASCADE,
    DataIndex int NOT NULL,
    DataType int NOT NULL,
    LEAData varbinary(max) NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamLEARDLAppLink' AND [type] = 'U')
CREATE TABLE DamLEARDLAppLink (
    LEAID bigint NOT NULL REFERENCES DamLEAInfo (LEAID) ON DELETE CASCADE,
    ApplicationID nvarchar(40) NULL,
    AppVersion nvarchar(20) NULL
)
GO

-- Tasks

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTask' AND [type] = 'U')
CREATE TABLE DamTask (
    TaskID int NOT NULL PRIMARY KEY,
    Type int NULL,
    UserID bigint NULL,
    NotificationFlg bit NULL,
    Language nvarchar(10) NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTask_NotificationAddress' AND [type] = 'U')
CREATE TABLE DamTask_NotificationAddress (
    TaskID int NOT NULL REFERENCES DamTask (TaskID) ON DELETE CASCADE,
    MailAddress nvarchar(256) NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTask_Install' AND [type] = 'U')
CREATE TABLE DamTask_Install (
    TaskID int NOT NULL REFERENCES DamTask (TaskID) ON DELETE CASCADE,
    StartOnInstall bit NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTask_Start' AND [type] = 'U')
CREATE TABLE DamTask_Start (
    TaskID int NOT NULL REFERENCES DamTask (TaskID) ON DELETE CASCADE,
    RebootFlag bit NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTask_TargetApplication' AND [type] = 'U')
CREATE TABLE DamTask_TargetApplication (
    TaskID int NOT NULL REFERENCES DamTask (TaskID) ON DELETE CASCADE,
    AppUniqueID bigint NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTask_TargetApplicationID' AND [type] = 'U')
CREATE TABLE DamTask_TargetApplicationID (
    TaskID int NOT NULL REFERENCES DamTask (TaskID) ON DELETE CASCADE,
    ApplicationID nvarchar(40) NULL,
    DistType int NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTask_TargetAppSelectType' AND [type] = 'U')
CREATE TABLE DamTask_TargetAppSelectType (
    TaskID int NOT NULL REFERENCES DamTask (TaskID) ON DELETE CASCADE,
    TargetType int NULL,
    TargetAllApplication bit NULL,
    CheckVersion bit NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTask_TargetBackupData' AND [type] = 'U')
CREATE TABLE DamTask_TargetBackupData (
    TaskID int NOT NULL REFERENCES DamTask (TaskID) ON DELETE CASCADE,
    TargetType int NULL,
    DistributeType int NULL,
    BackupID bigint NULL,
    CheckVersion bit NULL,
    TargetAllApplication bit NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTask_TargetGroup' AND [type] = 'U')
CREATE TABLE DamTask_TargetGroup (
    TaskID int NOT NULL REFERENCES DamTask (TaskID) ON DELETE CASCADE,
    GroupID int NULL,
    ParentGroupID int NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTask_TargetDevice' AND [type] = 'U')
CREATE TABLE DamTask_TargetDevice (
    TaskTargetDeviceID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TaskID int NOT NULL REFERENCES DamTask (TaskID) ON DELETE CASCADE,
    DeviceID bigint NULL,
    ParentGroupID int NULL,
    CmcID bigint NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTask_TargetApplicationWithLicense' AND [type] = 'U')
CREATE TABLE DamTask_TargetApplicationWithLicense (
    TaskTargetDeviceID bigint NOT NULL REFERENCES DamTask_TargetDevice (TaskTargetDeviceID) ON DELETE CASCADE,
    AppUniqueID bigint NULL,
    LicenseUniqueID bigint NULL,
    LicenseSelectFlag bit NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTask_TargetNativeOptionLicense' AND [type] = 'U')
CREATE TABLE DamTask_TargetNativeOptionLicense (
    TaskTargetDeviceID bigint NOT NULL REFERENCES DamTask_TargetDevice (TaskTargetDeviceID) ON DELETE CASCADE,
    NativeAppUniqueID bigint NULL,
    LicenseUniqueID bigint NULL,
    LicenseSelectFlag bit NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTask_TargetNativeOptionLicensePackage' AND [type] = 'U')
CREATE TABLE DamTask_TargetNativeOptionLicensePackage (
    TaskTargetDeviceID bigint NOT NULL REFERENCES DamTask_TargetDevice (TaskTargetDeviceID) ON DELETE CASCADE,
    PackageName nvarchar(128) NULL,
    PackageUniqueID bigint NULL,
    LicenseSelectFlag bit NULL
)
GO

-- Task logs

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTaskLog' AND [type] = 'U')
CREATE TABLE DamTaskLog (
    TaskLogID int NOT NULL PRIMARY KEY,
    TaskType int NULL,
    NotificationFlag bit NULL,
    Language nvarchar(10) NULL,
    StartOnInstall bit NULL,
    TargetType int NULL,
    TargetAllApplication bit NULL,
    DistributeType int NULL,
    CheckVersion bit NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTaskLog_NotificationAddress' AND [type] = 'U')
CREATE TABLE DamTaskLog_NotificationAddress (
    TaskLogID int NOT NULL REFERENCES DamTaskLog (TaskLogID) ON DELETE CASCADE,
    MailAddress nvarchar(256) NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTaskLog_NativeOptionInfomaiton' AND [type] = 'U')
CREATE TABLE DamTaskLog_NativeOptionInfomaiton (
    TaskLogID int NOT NULL REFERENCES DamTaskLog (TaskLogID) ON DELETE CASCADE,
    NativeOptionUniqueID bigint NULL,
    NativeOptionName nvarchar(128) NULL,
    IsPackage bit NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTaskLog_Device' AND [type] = 'U')
CREATE TABLE DamTaskLog_Device (
    TaskLogDeviceID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TaskLogID int NOT NULL REFERENCES DamTaskLog (TaskLogID) ON DELETE CASCADE,
    DeviceID bigint NULL,
    DeviceName nvarchar(64) NULL,
    ProductName nvarchar(64) NULL,
    IPAddress bigint NULL,
    IPv6Address nvarchar(64) NULL,
    Location nvarchar(64) NULL,
    MacAddress nvarchar(17) NULL,
    Result int NULL,
    IsRecover bit NULL,
    ExecuteDate datetime NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTaskLog_Application' AND [type] = 'U')
CREATE TABLE DamTaskLog_Application (
    TaskLogDeviceID bigint NOT NULL REFERENCES DamTaskLog_Device (TaskLogDeviceID) ON DELETE CASCADE,
    AppUniqueID bigint NULL,
    ApplicationName nvarchar(160) NULL,
    ApplicationVersion nvarchar(20) NULL,
    ApplicationID nvarchar(40) NULL,
    ApplicationType int NULL,
    LicUniqueID bigint NULL,
    PackageUniqueID bigint NULL,
    Result int NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTaskLog_SettingData' AND [type] = 'U')
CREATE TABLE DamTaskLog_SettingData (
    TaskLogDeviceID bigint NOT NULL REFERENCES DamTaskLog_Device (TaskLogDeviceID) ON DELETE CASCADE,
    SettingDataID bigint NULL,
    SettingDataName nvarchar(256) NULL,
    ApplicationName nvarchar(160) NULL,
    ApplicationID nvarchar(40) NULL,
    ApplicationType int NULL,
    AppUniqueID bigint NULL,
    Result int NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTaskLog_Backup' AND [type] = 'U')
CREATE TABLE DamTaskLog_Backup (
    TaskLogBackupID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TaskLogDeviceID bigint NOT NULL REFERENCES DamTaskLog_Device (TaskLogDeviceID) ON DELETE CASCADE,
    BackupID bigint NULL,
    BackupFileName nvarchar(256) NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTaskLog_BackupTarget' AND [type] = 'U')
CREATE TABLE DamTaskLog_BackupTarget (
    TaskLogBackupID bigint NOT NULL REFERENCES DamTaskLog_Backup (TaskLogBackupID) ON DELETE CASCADE,
    AppUniqueID bigint NULL
)
GO

IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamTaskLog_DistributeTarget' AND [type] = 'U')
CREATE TABLE DamTaskLog_DistributeTarget (
    TaskLogBackupID bigint NOT NULL REFERENCES DamTaskLog_Backup (TaskLogBackupID) ON DELETE CASCADE,
    ApplicationID nvarchar(40) NULL,
    DistType int NULL
)
GO
