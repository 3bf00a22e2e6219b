-- Stored procedures of the Device Application Management plug-in (SQL Server), made by the plug-in's
-- set-up after its tables (036 PluginControl.Install, Definition.FILE_SQL_CREATE_STOREDPROCEDURE):
-- the procedures that the data layer calls by name (CommandType.StoredProcedure), each dropped first
-- where it stands, so the script may run again. Batches are separated by GO.
-- Each returns the key of the row it wrote as its one result value (the data layer reads it with
-- ExecuteScalar); DamSP_SetApplication returns -1 instead when a new application would go beyond
-- @AppLimit registered applications.

IF EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamSP_SetDevice' AND [type] = 'P')
DROP PROCEDURE DamSP_SetDevice
GO

CREATE PROCEDURE DamSP_SetDevice
    @DeviceID bigint, @AppInfoDate datetime, @DISVersion nvarchar(64), @IsWLS bit, @IsEagle bit,
    @IsLEA bit, @EagleSupportServices int, @DeviceSpecificationID nvarchar(64)
AS
IF EXISTS (SELECT DeviceID FROM DamDevice WHERE DeviceID = @DeviceID)
    UPDATE DamDevice SET AppInfoDate = @AppInfoDate, DISVersion = @DISVersion, IsWLS = @IsWLS, IsEagle = @IsEagle, IsLEA = @IsLEA, EagleSupportServices = @EagleSupportServices, DeviceSpecificationID = @DeviceSpecificationID WHERE DeviceID = @DeviceID
ELSE
    INSERT INTO DamDevice (DeviceID, AppInfoDate, DISVersion, IsWLS, IsEagle, IsLEA, EagleSupportServices, DeviceSpecificationID) VALUES (@DeviceID, @AppInfoDate, @DISVersion, @IsWLS, @IsEagle, @IsLEA, @EagleSupportServices, @DeviceSpecificationID)
SELECT @DeviceID
GO

IF EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamSP_SetApplication' AND [type] = 'P')
DROP PROCEDURE DamSP_SetApplication
GO

CREATE PROCEDURE DamSP_SetApplication
    @AppUniqueID bigint, @ApplicationID nvarchar(40), @AppVersion nvarchar(20), @AppName nvarchar(160),
    @AppType int, @AppDesc nvarchar(64), @AppDocURL nvarchar(256), @LicenseReqd bit,
    @Manufactuerer nvarchar(64), @ContactAddr nvarchar(256), @Copyright nvarchar(64),
    @DevSpecIDs nvarchar(1024), @ArchiveName varchar(128), @ArchiveDate datetime,
    @ApplicationUrl nvarchar(2100), @EncryptionID int, @SettingDataFileUniqueID bigint,
    @ServletURL nvarchar(2100), @AppLimit int
AS
IF EXISTS (SELECT AppUniqueID FROM DamApplication WHERE AppUniqueID = @AppUniqueID)
BEGIN
    UPDATE DamApplication SET ApplicationID = @ApplicationID, AppVersion = @AppVersion, AppName = @AppName, AppType = @AppType, AppDesc = @AppDesc, AppDocURL = @AppDocURL, LicenseReqd = @LicenseReqd, Manufactuerer = @Manufactuerer, ContactAddr = @ContactAddr, Copyright = @Copyright, DevSpecIDs = @DevSpecIDs, ArchiveName = @ArchiveName, ArchiveDate = @ArchiveDate, ApplicationUrl = @ApplicationUrl, EncryptionID = @EncryptionID, SettingDataFileUniqueID = @SettingDataFileUniqueID, ServletURL = @ServletURL WHERE AppUniqueID = @AppUniqueID
    SELECT @AppUniqueID
END
ELSE IF (SELECT COUNT(AppUniqueID) FROM DamApplication) >= @AppLimit
    SELECT CAST(-1 AS bigint)
ELSE
BEGIN
    INSERT INTO DamApplication (ApplicationID, AppVersion, AppName, AppType, AppDesc, AppDocURL, LicenseReqd, Manufactuerer, ContactAddr, Copyright, DevSpecIDs, ArchiveName, ArchiveDate, ApplicationUrl, EncryptionID, SettingDataFileUniqueID, ServletURL) VALUES (@ApplicationID, @AppVersion, @AppName, @AppType, @AppDesc, @AppDocURL, @LicenseReqd, @Manufactuerer, @ContactAddr, @Copyright, @DevSpecIDs, @ArchiveName, @ArchiveDate, @ApplicationUrl, @EncryptionID, @SettingDataFileUniqueID, @ServletURL)
    SELECT CAST(SCOPE_IDENTITY() AS bigint)
END
GO

IF EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamSP_SetLicensePackage' AND [type] = 'P')
DROP PROCEDURE DamSP_SetLicensePackage
GO

CREATE PROCEDURE DamSP_SetLicensePackage
    @PackageFileID nvarchar(256), @PackageUrl nvarchar(2100), @PackageFileName nvarchar(128),
    @PackageType int, @OrderType int, @OrderVersion nvarchar(10), @ArchiveName varchar(128),
    @ArchiveDate datetime, @AppPackageName nvarchar(128), @EncryptionID int
AS
INSERT INTO DamLicensePackage (PackageFileID, PackageUrl, PackageFileName, PackageType, OrderType, OrderVersion, ArchiveName, ArchiveDate, AppPackageName, EncryptionID) VALUES (@PackageFileID, @PackageUrl, @PackageFileName, @PackageType, @OrderType, @OrderVersion, @ArchiveName, @ArchiveDate, @AppPackageName, @EncryptionID)
SELECT CAST(SCOPE_IDENTITY() AS bigint)
GO

IF EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamSP_SetLicense' AND [type] = 'P')
DROP PROCEDURE DamSP_SetLicense
GO

CREATE PROCEDURE DamSP_SetLicense
    @LicensePackageUniqueID bigint, @Type int, @LicenseID nvarchar(64), @LicenseName nvarchar(256),
    @ApplicationID nvarchar(40), @LicenseFileVersion nvarchar(40), @ArchiveName varchar(128),
    @ArchiveDate datetime, @LicenseUniqueID bigint
AS
IF EXISTS (SELECT LicenseUniqueID FROM DamLicense WHERE LicenseUniqueID = @LicenseUniqueID)
BEGIN
    UPDATE DamLicense SET LicensePackageUniqueID = @LicensePackageUniqueID, Type = @Type, LicenseID = @LicenseID, LicenseName = @LicenseName, ApplicationID = @ApplicationID, LicenseFileVersion = @LicenseFileVersion, ArchiveName = @ArchiveName, ArchiveDate = @ArchiveDate WHERE LicenseUniqueID = @LicenseUniqueID
    SELECT @LicenseUniqueID
END
ELSE
BEGIN
    INSERT INTO DamLicense (LicensePackageUniqueID, Type, LicenseID, LicenseName, ApplicationID, LicenseFileVersion, ArchiveName, ArchiveDate) VALUES (@LicensePackageUniqueID, @Type, @LicenseID, @LicenseName, @ApplicationID, @LicenseFileVersion, @ArchiveName, @ArchiveDate)
    SELECT CAST(SCOPE_IDENTITY() AS bigint)
END
GO

IF EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamSP_SetNativeOptionLicense' AND [type] = 'P')
DROP PROCEDURE DamSP_SetNativeOptionLicense
GO

CREATE PROCEDURE DamSP_SetNativeOptionLicense
    @LicenseUniqueID bigint, @OptionLicenseID nvarchar(40)
AS
IF EXISTS (SELECT LicenseUniqueID FROM DamNativeOptionLicense WHERE LicenseUniqueID = @LicenseUniqueID)
    UPDATE DamNativeOptionLicense SET OptionLicenseID = @OptionLicenseID WHERE LicenseUniqueID = @LicenseUniqueID
ELSE
    INSERT INTO DamNativeOptionLicense (LicenseUniqueID, OptionLicenseID) VALUES (@LicenseUniqueID, @OptionLicenseID)
SELECT @LicenseUniqueID
GO

IF EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamSP_SetApplicationLicense' AND [type] = 'P')
DROP PROCEDURE DamSP_SetApplicationLicense
GO

CREATE PROCEDURE DamSP_SetApplicationLicense
    @LicenseUniqueID bigint, @IsUsed int, @ExpirationDate datetime, @ExpirationDateSpecified bit,
    @ExpiresAfter nvarchar(64), @EncryptType int, @ContractEndDate datetime
AS
IF EXISTS (SELECT LicenseUniqueID FROM DamApplicationLicense WHERE LicenseUniqueID = @LicenseUniqueID)
    UPDATE DamApplicationLicense SET IsUsed = @IsUsed, ExpirationDate = @ExpirationDate, ExpirationDateSpecified = @ExpirationDateSpecified, ExpiresAfter = @ExpiresAfter, EncryptType = @EncryptType, ContractEndDate = @ContractEndDate WHERE LicenseUniqueID = @LicenseUniqueID
ELSE
    INSERT INTO DamApplicationLicense (LicenseUniqueID, IsUsed, ExpirationDate, ExpirationDateSpecified, ExpiresAfter, EncryptType, ContractEndDate) VALUES (@LicenseUniqueID, @IsUsed, @ExpirationDate, @ExpirationDateSpecified, @ExpiresAfter, @EncryptType, @ContractEndDate)
SELECT @LicenseUniqueID
GO
