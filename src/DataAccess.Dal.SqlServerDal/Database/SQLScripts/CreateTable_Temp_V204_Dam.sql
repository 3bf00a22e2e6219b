-- Migration to 2.0.4 (Installer.MigrateBeginning_from203): the work tables the data is copied into, in the
-- layout of 2.0.4 (the contract end date added). Their foreign keys are added once they have the old names.
CREATE TABLE DamApplicationLicense_v204 (
    LicenseUniqueID bigint NOT NULL PRIMARY KEY,
    IsUsed int NULL,
    ExpirationDate datetime NULL,
    ExpirationDateSpecified bit NULL,
    ExpiresAfter nvarchar(64) NULL,
    EncryptType int NULL,
    ContractEndDate datetime NULL
)
GO
CREATE TABLE DamInstalledApplication_v204 (
    DeviceID bigint NOT NULL,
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
