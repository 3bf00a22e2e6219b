-- Migration to 2.0.4 (Installer.MigrateTermination_from203): the stored procedures that 2.0.4 changed, on the
-- migrated tables (an application licence keeps its contract end date).
ALTER PROCEDURE DamSP_SetApplicationLicense
    @LicenseUniqueID bigint, @IsUsed int, @ExpirationDate datetime, @ExpirationDateSpecified bit,
    @ExpiresAfter nvarchar(64), @EncryptType int, @ContractEndDate datetime
AS
IF EXISTS (SELECT LicenseUniqueID FROM DamApplicationLicense WHERE LicenseUniqueID = @LicenseUniqueID)
    UPDATE DamApplicationLicense SET IsUsed = @IsUsed, ExpirationDate = @ExpirationDate, ExpirationDateSpecified = @ExpirationDateSpecified, ExpiresAfter = @ExpiresAfter, EncryptType = @EncryptType, ContractEndDate = @ContractEndDate WHERE LicenseUniqueID = @LicenseUniqueID
ELSE
    INSERT INTO DamApplicationLicense (LicenseUniqueID, IsUsed, ExpirationDate, ExpirationDateSpecified, ExpiresAfter, EncryptType, ContractEndDate) VALUES (@LicenseUniqueID, @IsUsed, @ExpirationDate, @ExpirationDateSpecified, @ExpiresAfter, @EncryptType, @ContractEndDate)
SELECT @LicenseUniqueID
GO
