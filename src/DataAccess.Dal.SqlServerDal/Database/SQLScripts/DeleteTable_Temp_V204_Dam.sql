-- Migration to 2.0.4 (Installer.MigrateBeginning_from203, MigrateErrorProcess_from203): drops the work tables
-- of the migration, left by an earlier run or by a failed one.
IF EXISTS (SELECT name FROM sysobjects WHERE name = 'DamApplicationLicense_v204' AND type = 'U')
    DROP TABLE DamApplicationLicense_v204
GO
IF EXISTS (SELECT name FROM sysobjects WHERE name = 'DamInstalledApplication_v204' AND type = 'U')
    DROP TABLE DamInstalledApplication_v204
GO
