-- Migration to 2.0.4 (Installer.MigrateTermination_from203): drops the tables of the earlier version once their
-- data is in the work tables, which then take their names.
DROP TABLE DamApplicationLicense
GO
DROP TABLE DamInstalledApplication
GO
