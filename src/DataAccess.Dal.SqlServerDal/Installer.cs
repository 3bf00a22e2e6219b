/*
 * Creates, checks and upgrades the plugin's SQL Server tables, with SQL held in string constants
 * and script files read from the directory of the executing assembly. Existence checks look up
 * user tables in sysobjects, and the installed version is kept in DamSetting, which SET_VERSION
 * empties and refills with a single row. Most upgrade paths are split into calls that each open a
 * connection and run one transaction: Beginning prepares temp tables and records Install, Data
 * copies rows into _v tables, Termination drops, renames, re-adds keys, rebuilds procedures and
 * records Success, and ErrorProcess runs a recovery script. SqlException is rethrown as
 * SrvcDataBaseException, other failures as SrvcGeneralException.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Text;
    using System.Reflection;
    using Selnevel.ManagementConsole.DbUtility;
    using Selnevel.ManagementConsole.Plugin.Common.Srvc;
    using Selnevel.ManagementConsole.Plugin.AuthenticationSettings.Generic.Bll;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.XML;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

    /// <summary>
    /// Installerクラス
    /// データベースの構築・移行する機能を提供する
    /// </summary>
    public class Installer : IInstaller
    {
        /*************************************************************************
        * private constants
        *************************************************************************/
        #region private constants

        /// <summary>
        /// GO構文定数
        /// </summary>
        private static readonly string SQL_GO = "GO";

        /// <summary>
        /// USE構文定数
        /// </summary>
        private static readonly string SQL_USE = "USE ";

        /// <summary>
        /// --構文定数
        /// </summary>
        private static readonly string SQL_COMMENT = "--";

        /// <summary>
        /// Null時の設定値定数
        /// </summary>
        private static readonly string SQL_SPACE = " ";

        /// <summary>
        /// SQL用のパラメータプレフィクス定数
        /// </summary>
        private static readonly string SQL_PFX = "@";

        /// <summary>
        /// "AND"構文定数
        /// </summary>
        private static readonly string SQL_AND = " AND ";

        /// <summary>
        /// テーブル存在チェック用のパラメータ
        /// </summary>
        private static readonly string PARAM_STR = "@Table";

        /// <summary>
        /// テーブル存在チェックの返され値の列名
        /// </summary>
        private static readonly string RET_COL_NAME = "Result";

        /// <summary>
        /// テーブル存在チェック
        /// </summary>
        private static readonly string SELECT_EXIST_TABLE =
            "SELECT [name] FROM [sysobjects] WHERE [name] = '{0}' AND [type] = 'U'";

        /// <summary>
        /// テーブル存在チェック
        /// </summary>
        private static readonly string CHK_TABLE_SQL =
            "{0}EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = {1} AND [type] = 'U')";

        /// <summary>
        /// データベース内にある、管理用テーブル存在チェック
        /// </summary>
        private static readonly string CHECK_SQL =
            "IF ( {0} ) BEGIN SELECT 1 AS {1} END  ELSE  BEGIN SELECT 0 AS {1} END ";

        /// <summary>
        /// テーブル存在チェック
        /// </summary>
        private static readonly string CHECK_TABLE =
            "IF EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = '{0}' AND [type] = 'U') BEGIN SELECT {1} FROM {0} END  ELSE  BEGIN SELECT {2} END ";

        /// <summary>
        /// Settingテーブルのある、かつ初回起動の場合に作成SQL文
        /// </summary>
        private static readonly string CREATE_SETTING_TABLE =
            "IF NOT EXISTS (SELECT [name] FROM [sysobjects] WHERE [name] = 'DamSetting' AND [type] = 'U') BEGIN  CREATE TABLE [dbo].[DamSetting] ([Version] [int] NOT NULL, [Status] [int] NOT NULL,) ON [PRIMARY]  END ";

        /// <summary>
        /// Checkのため数値定数
        /// </summary>
        private static readonly int TRUE_VAL = 1;

        /// <summary>
        /// Settingテーブル名
        /// </summary>
        private const string TBL_SETTING = "DamSetting";

        /// <summary>
        /// Setting列名：バージョン
        /// </summary>
        private const string COL_SETTING_VERSION = "Version";

        /// <summary>
        /// Setting列名：ステータス
        /// </summary>
        private const string COL_SETTING_STATUS = "Status";
        
        /// <summary>
        /// 補正機能追加
        /// </summary>
        private const string COL_LICENSEUNIQUEID = "LicenseUniqueID";

        /// <summary>
        /// 補正機能追加
        /// </summary>
        private const string COL_DEVICESERIALNO = "DeviceSerialNo";

        /// <summary>
        /// ライセンス暗号化方式変更
        /// </summary>
        private const string COL_ENCRYPTTYPE = "EncryptType";

        /// <summary>
        /// Setting列パラメータ：バージョン
        /// </summary>
        private const string PRM_SETTING_VERSION = "@Version";

        /// <summary>
        /// Setting列パラメータ：ステータス
        /// </summary>
        private const string PRM_SETTING_STATUS = "@Status";

        /// <summary>
        /// 補正機能追加用パラメータ
        /// </summary>
        private const string PRM_LICENSEUNIQUEID = "@LicenseUniqueID";

        /// <summary>
        /// 補正機能追加用パラメータ
        /// </summary>
        private const string PRM_DEVICESERIALNO = "@DeviceSerialNo";

        /// <summary>
        /// DLLのApp.Configファイル名
        /// </summary>
        private const string FILENAME_SETTINGS_FOR_EXE = "Valrotro.Dam.Settings.xml";
        
        /// <summary>
        /// WebサイトのWeb.Configファイル名
        /// </summary>
        private const string FILENAME_SETTINGS_FOR_ASP = "bin\\Valrotro.Dam.Settings.xml";

        /// <summary>
        /// データバージョンセット定数
        /// </summary>
        private const string SET_VERSION =
            "DELETE FROM DamSetting; INSERT INTO DamSetting (Version, Status) VALUES (@Version, @Status)";

        /// <summary>
        /// 返され値の列名
        /// </summary>
        private const string COL_RESULT = "Result";

        /// <summary>
        /// 汎用エラーメッセージ
        /// </summary>
        private const string ERR_GENERAL = "general error.";

        /// <summary>
        /// データエラーメッセージ
        /// </summary>       
        private const string ERR_MSG_DATABASE = "dataBase error.";

        /// <summary>
        /// ReaderエラーMSG定数
        /// </summary>      
        private const string MSG_EXECUTEREADER =
             "=>Selnevel.ManagementConsole.Plugin.SqlHelper.ExecuteReader()";
        
        /// <summary>
        /// ScalarエラーMSG定数
        /// </summary> 
        private const string MSG_EXECUTESCALAR =
             "=>Selnevel.ManagementConsole.Plugin.SqlHelper.ExecuteScalar()";

        /// <summary>
        /// NonQueryエラーMSG定数
        /// </summary> 
        private const string MSG_EXECUTENONQUERY =
             "=>Selnevel.ManagementConsole.Plugin.SqlHelper.ExecuteNonQuery()";        

        /// <summary>
        /// サーバ上限エラー
        /// </summary>
        private const string ERR_MSG_OVERLIMIT = "Application Registration Count is Over";

        #region 構築修正関係

        /// <summary>
        /// Device登録データの移行SQL
        /// </summary>
        private const string MIG_DEVICE =
            "INSERT INTO DamDevice_v2 "
                + "(DeviceID, "
                + "DeviceSerialNumber, "
                + "JVMVersion, "
                + "LogInfoURL, "
                + "DevInfoURL, "
                + "DeviceSpecificationID, "
                + "DISVersion, "
                + "DIS2Version, "
                + "AppInfoDate, "
                + "IsWLS, "
                + "IsEagle) "
                + "SELECT DeviceID, "
                + "DeviceSerialNumber, "
                + "JVMVersion, "
                + "LogInfoURL, "
                + "DevInfoURL , "
                + "DeviceSpecificationID , "
                + "DISVersion, "
                + "DIS2Version, "
                + "AppInfoDate, "
                + "'False', "
                + "'False' "
                + "FROM DamDevice";

        /// <summary>
        /// Application登録データの移行SQL
        /// </summary>
        private const string MIG_APPLICATION =
            "SET IDENTITY_INSERT DamApplication_v2 ON "
                + "INSERT INTO DamApplication_v2 "
                + "(AppUniqueID ,"
                + "ApplicationID, "
                + " AppVersion, "
                + "AppName, "
                + "AppType, "
                + "AppDesc, "
                + "AppDocURL, "
                + "LicenseReqd, "
                + "Manufactuerer, "
                + "ContactAddr, "
                + "Copyright, "
                + "DevSpecIDs, "
                + "ArchiveName, "
                + "ArchiveDate, "
                + "IsPackage, "
                + "ApplicationUrl, "
                + "EncryptionID, "
                + "ConfigurationType, "
                + "PreferenceType) "
                + "SELECT AppUniqueID, "
                + "ApplicationID, "
                + "AppVersion, "
                + "AppName, "
                + "AppType, "
                + "AppDesc, "
                + "AppDocURL, "
                + "LicenseReqd, "
                + "Manufactuerer, "
                + "ContactAddr, "
                + "Copyright, "
                + "DevSpecIDs, "
                + "ArchiveName, "
                + "ArchiveDate, "
                + "IsPackage, "
                + "ApplicationUrl, "
                + "EncryptionID, "
                + "0, "
                + "0 "
                + "FROM DamApplication "
                + "SET IDENTITY_INSERT DamApplication_v2 OFF";

        /// <summary>
        /// LicensePackageTable登録データの移行SQL
        /// </summary>
        private const string MIG_LICENSEPACKAGE =
            "SET IDENTITY_INSERT DamLicensePackage_v2 ON "
                + "INSERT INTO DamLicensePackage_v2 "
                + "( LicensePackageUniqueID, "
                + "PackageFileID, "
                + "PackageUrl, "
                + "PackageFileName, "
                + "PackageType, "
                + "OrderType, "
                + "OrderVersion, "
                + "ArchiveName, "
                + "ArchiveDate, "
                + "AppPackageName, "
                + "EncryptionID ) "
                + "VALUES (-1, "
                + "NULL, "
                + "NULL, "
                + "NULL, "
                + "NULL, "
                + "NULL, "
                + "NULL, "
                + "NULL, "
                + "NULL, "
                + "NULL, "
                + "NULL) "
                + "SET IDENTITY_INSERT DamLicensePackage_v2 OFF";

        /// <summary>
        /// License登録データの移行SQL
        /// </summary>
        private const string MIG_LICENSE =
            "SET IDENTITY_INSERT DamLicense_v2 ON "
                + "INSERT INTO DamLicense_v2 "
                + "(LicenseUniqueID, "
                + "LicensePackageUniqueID, "
                + "Type, "
                + "LicenseID, "
                + "LicenseName, "
                + "ApplicationID, "
                + "LicenseFileVersion, "
                + "ArchiveName, "
                + "ArchiveDate) "
                + "SELECT LicenseUniqueID, "
                + "-1, "
                + "1, "
                + "LicenseID, "
                + "LicenseName, "
                + "ApplicationID, "
                + "'', "
                + "ArchiveName, "
                + "ArchiveDate "
                + "FROM DamLicense "
                + "SET IDENTITY_INSERT DamLicense_v2 OFF";

        /// <summary>
        /// ApplicationLicense登録データの移行SQL
        /// </summary>
        private const string MIG_APPLICATIONLICENSE =
            "INSERT INTO DamApplicationLicense "
                + "(LicenseUniqueID, "
                + "IsUsed, "
                + "ExpirationDate, "
                + "ExpirationDateSpecified, "
                + "ExpiresAfter) "
                + "SELECT LicenseUniqueID, "
                + "IsUsed, "
                + "ExpirationDate, "
                + "ExpirationDateSpecified, "
                + "ExpiresAfter "
                + "FROM DamLicense";

        /// <summary>
        /// InstalledApplication登録データの移行SQL
        /// </summary>
        private const string MIG_INSTALLEDAPPLICATION =
            "INSERT INTO DamInstalledApplication_v2 "
                + "(DeviceID, "
                + "AppUniqueID, " 
                + "LicenseUniqueID, "
                + "InstalledDate, "
                + "ExpirationDate, "
                + "ExpiresAfter, "
                + "ApplicationStatus, "
                + "LicenseStatus, "
                + "AppKind, "
                + "NativeAppName) "
                + "SELECT DeviceID, "
                + "AppUniqueID, " 
                + "LicenseUniqueID, "
                + "InstalledDate, "
                + "ExpirationDate, "
                + "ExpiresAfter, "
                + "ApplicationStatus, "
                + "LicenseStatus, "
                + "0, "
                + "NULL "
                + "FROM DamInstalledApplication "; 
        
        /// <summary>
        /// 補正機能追加SQL
        /// </summary>
        private const string GET_SERIALNO =
            "SELECT LicenseUniqueID, DeviceSerialNo FROM DamLicense";

        /// <summary>
        /// 補正機能追加SQL
        /// </summary>
        private const string SET_SERIALNO =
            "INSERT INTO DamLicenseDeviceLink "
                + "( LicenseUniqueID, DeviceSerialNo ) "
                + "VALUES "
                + "( @LicenseUniqueID, @DeviceSerialNo )";

        /// <summary>
        /// AppのTask移行（20111005）
        /// </summary>
        private const string MIG_TASK_TARGET_APPLICATION =
            "INSERT INTO DamTask_TargetApplication "
                + "( TaskID, "
                + "AppUniqueID ) "
                + "SELECT TaskID, "
                + "AppUniqueID "
                + "FROM DamTask_Application";

        /// <summary>
        /// Deviceのタスク移行（20111005）
        /// </summary>
        private const string MIG_TASK_TARGET_DEVICE =
            "SET IDENTITY_INSERT DamTask_TargetDevice_v2 ON "
                + "INSERT INTO DamTask_TargetDevice_v2 "
                + "( TaskTargetDeviceID, "
                + "TaskID, "
                + "DeviceID, "
                + "ParentGroupID, "
                + "CmcID ) "
                + "SELECT TaskTargetDeviceID, "
                + "TaskID, "
                + "DeviceID, "
                + "ParentGroupID, "
                + "CmcID "
                + "FROM DamTask_TargetDevice "
                + "SET IDENTITY_INSERT DamTask_TargetDevice_v2 OFF";

        /// <summary>
        /// Applicationwithlicenseの移行（20111005）
        /// </summary>
        private const string MIG_TASK_TARGET_APPLICATION_WITH_LICENSE =
            "INSERT INTO DamTask_TargetApplicationWithLicense "
                + "(TaskTargetDeviceID, "
                + "AppUniqueID, "
                + "LicenseUniqueID, "
                + "LicenseSelectFlag) "
                + "SELECT DamTask_TargetDevice.TaskTargetDeviceID, "
                + "DamTask_UnitDetail.AppUniqueID, "
                + "DamTask_UnitDetail.LicenseUniqueID, "
                + "'True' "
                + "FROM DamTask_TargetDevice INNER JOIN DamTask_UnitDetail "
                + "ON DamTask_TargetDevice.TaskUnitID = DamTask_UnitDetail.TaskUnitID";

        /// <summary>
        /// Installの移行（20111005）
        /// </summary>
        private const string MIG_TASK_INSTALL =
            "INSERT INTO DamTask_Install_v2 "
                + "( TaskID, "
                + "StartOnInstall ) "
                + "SELECT TaskID, "
                + "StartOnInstall "
                + "FROM DamTask_Install";
                
        /// <summary>
        /// Addの移行（20111005）
        /// </summary>
        private const string MIG_TASK_NOTIFICATIONADDRESS =
            "INSERT INTO DamTask_NotificationAddress_v2 "  
                + "( TaskID, MailAddress ) "
                + "SELECT TaskID, " 
                + "MailAddress FROM DamTask_NotificationAddress";
                
        /// <summary>
        /// Logの移行（20111005）
        /// </summary>
        private const string MIG_TASKLOG =
            "INSERT INTO DamTaskLog_v2 "  
                + "( TaskLogID, "
                + "TaskType, "
                + "NotificationFlag, "
                + "Language, "
                + "StartOnInstall, "
                + "TargetAllApplication, "
                + "TargetType, "
                + "BackupTargetType ) "
                + "SELECT TaskLogID, "
                + "TaskType, "
                + "NotificationFlag, "
                + "Language, "
                + "StartOnInstall, "
                + "'false', "
                + "0, "
                + "0  "
                + "FROM DamTaskLog";
                
        /// <summary>
        /// Logのデバイスの移行（20111005）
        /// </summary>
        private const string MIG_TASKLOG_DEVICE =
            "SET IDENTITY_INSERT DamTaskLog_Device_v2 ON "
                + "INSERT INTO DamTaskLog_Device_v2 "  
                + "( TaskLogDeviceID, "
                + "TaskLogID, "
                + "DeviceID, "
                + "DeviceName, "
                + "ProductName, "
                + "IPAddress, "
                + "IPv6Address, "
                + "Location, "
                + "MacAddress, "
                + "Result, "
                + "IsRecover ) "
                + "SELECT TaskLogDeviceID, "
                + "TaskLogID, "
                + "DeviceID, "
                + "DeviceName, "
                + "ProductName, "
                + "IPAddress, "
                + "'', "
                + "Location, "
                + "MacAddress, "
                + "Result, "
                + "IsRecover "
                + "FROM DamTaskLog_Device "
                + "SET IDENTITY_INSERT DamTaskLog_Device_v2 OFF";

        /// <summary>
        /// Logのデバイスの変更（20111005）
        /// </summary>
        private const string UPDATE_TASKLOG_DEVICE = 
              "UPDATE DamTaskLog_Device_v2 "
                + "SET Result = @Result "
                + "WHERE (Result = 23)";         
                
        /// <summary>
        /// Logのメール通知先の移行（20111005）
        /// </summary>
        private const string MIG_TASKLOG_NOTIFICATIONADDRESS =
            "INSERT INTO DamTaskLog_NotificationAddress_v2 "  
                + "( TaskLogID, "
                + "MailAddress ) "
                + "SELECT TaskLogID, " 
                + "MailAddress "
                + "FROM DamTaskLog_NotificationAddress";
                
        /// <summary>
        /// Logのアプリケーションの移行（20111005）
        /// </summary>
        private const string MIG_TASKLOG_APPLICATION =
            "INSERT INTO DamTaskLog_Application "
                + "(TaskLogDeviceID, "
                + "AppUniqueID, "
                + "ApplicationName, "
                + "ApplicationVersion, "
                + "ApplicationID, "
                + "ApplicationType, "
                + "LicUniqueID, "
                + "PackageUniqueID, "
                + "Result) "
                + "SELECT DamTaskLog_Device.TaskLogDeviceID, " 
                + "DamTaskLog_ExecutedTarget.AppUniqueID, "
                + "DamTaskLog_ExecutedTarget.ApplicationName, "
                + "DamTaskLog_ExecutedTarget.ApplicationVersion, "
                + "DamTaskLog_ExecutedTarget.ApplicationID, "
                + "DamTaskLog_ExecutedTarget.ApplicationType, "
                + "DamTaskLog_ExecutedTarget.LicUniqueID, "
                + "0, "
                + "DamTaskLog_ExecutedTarget.Result "
                + "FROM DamTaskLog_Device INNER JOIN DamTaskLog_Detail ON DamTaskLog_Device.TaskLogID = DamTaskLog_Detail.TaskLogID "
                + "AND DamTaskLog_Device.DeviceID = DamTaskLog_Detail.DeviceID INNER JOIN DamTaskLog_ExecutedTarget "
                + "ON DamTaskLog_Detail.TaskLogDetailID = DamTaskLog_ExecutedTarget.TaskLogDetailID";
                
        /// <summary>
        /// Logのアプリケーションの変更（20111005）
        /// </summary>
        private const string UPDATE_TASKLOG_APPLICATION = 
              "UPDATE DamTaskLog_Application "
                + "SET Result = @Result "
                + "WHERE (Result = 22)";         
        
        /// <summary>
        /// テーブル名リネームするSQL
        /// </summary>        
        private const string RENAME =
            "EXEC sp_rename 'DamDevice_v2','DamDevice','OBJECT'; " 
            + "EXEC sp_rename 'DamApplication_v2','DamApplication','OBJECT'; "
            + "EXEC sp_rename 'DamInstalledApplication_v2','DamInstalledApplication','OBJECT'; "
            + "EXEC sp_rename 'DamLicense_v2','DamLicense','OBJECT'; "
            + "EXEC sp_rename 'DamLicensePackage_v2','DamLicensePackage','OBJECT'; "
            + "EXEC sp_rename 'DamTask_Install_v2','DamTask_Install','OBJECT'; "
            + "EXEC sp_rename 'DamTask_NotificationAddress_v2','DamTask_NotificationAddress','OBJECT'; "
            + "EXEC sp_rename 'DamTask_TargetDevice_v2','DamTask_TargetDevice','OBJECT'; "
            + "EXEC sp_rename 'DamTask_TargetGroup_v2','DamTask_TargetGroup','OBJECT'; "
            + "EXEC sp_rename 'DamTaskLog_Device_v2','DamTaskLog_Device','OBJECT'; "
            + "EXEC sp_rename 'DamTaskLog_NotificationAddress_v2','DamTaskLog_NotificationAddress','OBJECT'; "
            + "EXEC sp_rename 'DamTaskLog_v2','DamTaskLog','OBJECT'; "
            + "EXEC sp_rename 'DamUseNowAuthentication_v2','DamUseNowAuthentication','OBJECT'; ";

        /// <summary>
        /// テーブルの主キー設定するSQL
        /// </summary>
        private const string SET_PK =
            "ALTER TABLE [dbo].[DamUseNowAuthentication] "
                + "ADD CONSTRAINT [PK_DamUseNowAuthentication] PRIMARY KEY CLUSTERED "
                + "( "
                + "[DeviceID], "
                + "[UserID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamDevice] "
                + "ADD CONSTRAINT [PK_DamDevice] PRIMARY KEY  CLUSTERED "
                + "( "
                + "[DeviceID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamLicensePackage] ADD "
                + "CONSTRAINT [PK_DamLicensePackage] PRIMARY KEY  CLUSTERED "
                + "( "
                + "[LicensePackageUniqueID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamLicense] ADD "
                + "CONSTRAINT [PK_DamLicense] PRIMARY KEY  CLUSTERED "
                + "( "
                + "[LicenseUniqueID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamApplication] ADD "
                + "CONSTRAINT [PK_DamApplication] PRIMARY KEY CLUSTERED "
                + "( "
                + "[AppUniqueID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamApplicationEulaLink] ADD "
                + "CONSTRAINT [PK_DamApplicationEulaLink] PRIMARY KEY  CLUSTERED "
                + "( "
                + "[EulaID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamPreferenceSetInfo] ADD "
                + "CONSTRAINT [PK_DamPreferenceSetInfo] PRIMARY KEY  CLUSTERED "
                + "( "
                + "[PreferenceSetID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamConfigurationInfo] ADD "
                + "CONSTRAINT [PK_DamConfigurationInfo] PRIMARY KEY  CLUSTERED "
                + "( "
                + "[ConfigurationID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamBackupInfo] ADD "
                + "CONSTRAINT [PK_DamBackupInfo] PRIMARY KEY  CLUSTERED "
                + "( "
                + "[BackupID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamTask_TargetDevice] ADD "
                + "CONSTRAINT [PK_DamTask_TargetDevice] PRIMARY KEY  CLUSTERED "
                + "( "
                + "[TaskTargetDeviceID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamTaskLog] ADD "
                + "CONSTRAINT [PK_DamTaskLog] PRIMARY KEY  CLUSTERED "
                + "( "
                + "[TaskLogID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamTaskLog_Device] ADD "
                + "CONSTRAINT [PK_DamTaskLog_Device] PRIMARY KEY  CLUSTERED "
                + "( "
                + "[TaskLogDeviceID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamTask_TargetGroup] ADD "
                + "CONSTRAINT [PK_DamTask_TargetGroup] PRIMARY KEY CLUSTERED "
                + "( "
                + "[TaskTargetGroupID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamTaskLog_Backup] ADD "
                + "CONSTRAINT [PK_DamTaskLog_Backup] PRIMARY KEY  CLUSTERED "
                + "( "
                + "[TaskLogBackupID] "
                + ") ON [PRIMARY]; ";

        /// <summary>
        /// テーブルの外部キー設定するSQL
        /// </summary>
        private const string SET_FK =
            "ALTER TABLE [dbo].[DamEula]  WITH CHECK ADD "
                + "CONSTRAINT [FK_DamEula_DamApplicationEulaLink] "
                + "FOREIGN KEY ([EulaID]) "
                + "REFERENCES [dbo].[DamApplicationEulaLink] ([EulaID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamApplicationEulaLink] "
                + " WITH CHECK ADD "
                + "CONSTRAINT [FK_DamApplicationEulaLink_DamApplication] "
                + "FOREIGN KEY ([AppUniqueID]) "
                + "REFERENCES [dbo].[DamApplication] ([AppUniqueID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamInstalledApplication]  WITH CHECK ADD "
                + "CONSTRAINT [FK_DamInstalledApplication_DamDevice] "
                + "FOREIGN KEY ([DeviceID]) "
                + "REFERENCES [dbo].[DamDevice] ([DeviceID]) "
                + "ON DELETE CASCADE; "

            + "ALTER TABLE [dbo].[DamLicense]  WITH CHECK ADD "
                + "CONSTRAINT [FK_DamLicense_DamLicensePackage] "
                + "FOREIGN KEY ([LicensePackageUniqueID]) "
                + "REFERENCES [dbo].[DamLicensePackage] ([LicensePackageUniqueID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamApplicationLicense]  WITH CHECK ADD "
                + "CONSTRAINT [FK_DamApplicationLicense_DamLicense] "
                + "FOREIGN KEY ([LicenseUniqueID]) "
                + "REFERENCES [dbo].[DamLicense] ([LicenseUniqueID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamNativeOptionLicense]  WITH CHECK ADD "
                + "CONSTRAINT [FK_DamNativeOptionLicense_DamLicense] "
                + "FOREIGN KEY ([LicenseUniqueID]) "
                + "REFERENCES [dbo].[DamLicense] ([LicenseUniqueID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamLicenseUsedInfo]  WITH CHECK " 
                + "\tADD  CONSTRAINT [FK_DamLicenseUsedInfo_DamLicense] "
                + "FOREIGN KEY ([LicenseUniqueID]) "
                + "REFERENCES [dbo].[DamLicense] ([LicenseUniqueID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamLicenseDeviceLink]  WITH CHECK "
                + "ADD  CONSTRAINT [FK_DamLicenseDeviceLink_DamLicense] "
                + "FOREIGN KEY ([LicenseUniqueID]) "
                + "REFERENCES [dbo].[DamLicense] ([LicenseUniqueID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamLicenseCounterInfo]  WITH CHECK "
                + "ADD  CONSTRAINT [FK_DamLicenseCounterInfo_DamLicense] "
                + "FOREIGN KEY ([LicenseUniqueID]) "
                + "REFERENCES [dbo].[DamLicense] ([LicenseUniqueID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamPreferenceSet]  WITH CHECK "
                + "ADD  CONSTRAINT "
                + "[FK_DamPreferenceSet_DamPreferenceSetInfo] "
                + "FOREIGN KEY ([PreferenceSetID]) "
                + "REFERENCES [dbo].[DamPreferenceSetInfo] ([PreferenceSetID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamConfiguration]  WITH CHECK "
                + "ADD  CONSTRAINT [FK_DamConfiguration_DamConfigurationInfo] "
                + "FOREIGN KEY ([ConfigurationID]) "
                + "REFERENCES [dbo].[DamConfigurationInfo] ([ConfigurationID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamBackup]  WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamBackup_DamBackupInfo] "
                + "FOREIGN KEY ([BackupID]) "
                + "REFERENCES [dbo].[DamBackupInfo] ([BackupID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTask_NotificationAddress]  WITH CHECK "
                + "ADD  CONSTRAINT [FK_DamTask_NotificationAddress] "
                + "FOREIGN KEY([TaskID]) "
                + "REFERENCES [dbo].[DamTask] ([TaskID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTask_Install]  WITH CHECK "
                + "ADD  CONSTRAINT [FK_DamTask_Install_DamTask] "
                + "FOREIGN KEY([TaskID]) "
                + "REFERENCES [dbo].[DamTask] ([TaskID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTask_DeleteSettingData]  WITH CHECK "
                + "ADD  CONSTRAINT [FK_DamTask_DeleteSettingData_DamTask] "
                + "FOREIGN KEY([TaskID]) "
                + "REFERENCES [dbo].[DamTask] ([TaskID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTask_Backup]  WITH CHECK "
                + "ADD  CONSTRAINT [FK_DamTask_Backup_DamTask] "
                + "FOREIGN KEY([TaskID]) "
                + "REFERENCES [dbo].[DamTask] ([TaskID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTask_TargetApplication]  WITH CHECK "
                + "ADD  CONSTRAINT [FK_DamTask_TargetApplication_DamTask] "
                + "FOREIGN KEY([TaskID]) "
                + "REFERENCES [dbo].[DamTask] ([TaskID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTask_TargetSettingData]  WITH CHECK "
                + "ADD  CONSTRAINT [FK_DamTask_TargetSettingData_DamTask] "
                + "FOREIGN KEY([TaskID]) "
                + "REFERENCES [dbo].[DamTask] ([TaskID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTask_TargetBackupData]  WITH CHECK "
                + "ADD  CONSTRAINT [FK_DamTask_TargetBackupData_DamTask] "
                + "FOREIGN KEY([TaskID]) "
                + "REFERENCES [dbo].[DamTask] ([TaskID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTask_TargetDevice]  WITH CHECK "
                + "ADD  CONSTRAINT [FK_DamTask_TargetDevice_DamTask] "
                + "FOREIGN KEY([TaskID]) "
                + "REFERENCES [dbo].[DamTask] ([TaskID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTask_TargetGroup]  WITH CHECK "
                + "ADD  CONSTRAINT [FK_DamTask_TargetGroup_DamTask] "
                + "FOREIGN KEY([TaskID]) "
                + "REFERENCES [dbo].[DamTask] ([TaskID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTask_TargetApplicationWithLicense]  "
                + "WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamTask_TargetApplicationWithLicense_DamTask_TargetDevice] "
                + "FOREIGN KEY([TaskTargetDeviceID]) "
                + "REFERENCES [dbo].[DamTask_TargetDevice] ([TaskTargetDeviceID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTask_TargetNativeOptionLicense]  "
                + "WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamTask_TargetNativeOptionLicense_DamTask_TargetDevice] "
                + "FOREIGN KEY([TaskTargetDeviceID]) "
                + "REFERENCES [dbo].[DamTask_TargetDevice] ([TaskTargetDeviceID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTask_TargetNativeOptionLicensePackage]  "
                + "WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamTask_TargetNativeOptionLicensePackage_DamTask_TargetDevice] "
                + "FOREIGN KEY([TaskTargetDeviceID]) "
                + "REFERENCES [dbo].[DamTask_TargetDevice] ([TaskTargetDeviceID]) "
                + "ON DELETE CASCADE; "
            + " ALTER TABLE [dbo].[DamTaskLog_Device]  WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamTaskLog_Device_DamTaskLog] "
                + "FOREIGN KEY([TaskLogID]) "
                + "REFERENCES [dbo].[DamTaskLog] ([TaskLogID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTaskLog_NotificationAddress]  WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamTaskLog_NotificationAddress_DamTaskLog] "
                + "FOREIGN KEY([TaskLogID]) "
                + "REFERENCES [dbo].[DamTaskLog] ([TaskLogID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTaskLog_Application]  WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamTaskLog_Application_DamTaskLog_Device] "
                + "FOREIGN KEY([TaskLogDeviceID]) "
                + "REFERENCES [dbo].[DamTaskLog_Device] ([TaskLogDeviceID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTaskLog_SettingData]  WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamTaskLog_SettingData_DamTaskLog_Device] "
                + "FOREIGN KEY([TaskLogDeviceID]) "
                + "REFERENCES [dbo].[DamTaskLog_Device] ([TaskLogDeviceID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTaskLog_Backup]  WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamTaskLog_Backup_DamTaskLog_Device] "
                + "FOREIGN KEY([TaskLogDeviceID]) "
                + "REFERENCES [dbo].[DamTaskLog_Device] ([TaskLogDeviceID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTaskLog_BackupTarget]  WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamTaskLog_BackupTarget_DamTaskLog_Backup] "
                + "FOREIGN KEY([TaskLogBackupID]) "
                + "REFERENCES [dbo].[DamTaskLog_Backup] ([TaskLogBackupID]) "
                + "ON DELETE CASCADE; ";

        #endregion     

        #region 構築修正関係（DAM1.1.0）

        /// <summary>
        /// Device登録データの移行SQL（20111012 DAM1.1.0）
        /// </summary>
        private const string MIG_DEVICE_V200 =
            "INSERT INTO DamDevice_v200 "
                + "(DeviceID, "
                + "DeviceSerialNumber, "
                + "JVMVersion, "
                + "LogInfoURL, "
                + "DevInfoURL, "
                + "DeviceSpecificationID, "
                + "DISVersion, "
                + "DIS2Version, "
                + "AppInfoDate, "
                + "IsWLS, "
                + "IsEagle, "
                + "IsLEA, "
                + "EagleSupportServices) "
                + "SELECT DeviceID, "
                + "DeviceSerialNumber, "
                + "JVMVersion, "
                + "LogInfoURL, "
                + "DevInfoURL , "
                + "DeviceSpecificationID , "
                + "DISVersion, "
                + "DIS2Version, "
                + "AppInfoDate, "
                + "IsWLS, "
                + "'False', "
                + "'False', "
                + "0  "
                + "FROM DamDevice";

        /// <summary>
        /// Application登録データの移行SQL（20111012 DAM1.1.0）
        /// </summary>
        private const string MIG_APPLICATION_V200 =
            "SET IDENTITY_INSERT DamApplication_v200 ON "
                + "INSERT INTO DamApplication_v200 "
                + "(AppUniqueID ,"
                + "ApplicationID, "
                + " AppVersion, "
                + "AppName, "
                + "AppType, "
                + "AppDesc, "
                + "AppDocURL, "
                + "LicenseReqd, "
                + "Manufactuerer, "
                + "ContactAddr, "
                + "Copyright, "
                + "DevSpecIDs, "
                + "ArchiveName, "
                + "ArchiveDate, "
                + "IsPackage, "
                + "ApplicationUrl, "
                + "EncryptionID, "
                + "SettingDataFileUniqueID, "
                + "ServletURL) "
                + "SELECT AppUniqueID ,"
                + "ApplicationID, "
                + " AppVersion, "
                + "AppName, "
                + "AppType, "
                + "AppDesc, "
                + "AppDocURL, "
                + "LicenseReqd, "
                + "Manufactuerer, "
                + "ContactAddr, "
                + "Copyright, "
                + "DevSpecIDs, "
                + "ArchiveName, "
                + "ArchiveDate, "
                + "IsPackage, "
                + "ApplicationUrl, "
                + "EncryptionID, "
                + "0, "
                + "NULL "
                + "FROM DamApplication "
                + "SET IDENTITY_INSERT DamApplication_v200 OFF";

        /// <summary>
        /// Taskログ登録データの移行SQL（20111012 DAM1.1.0）
        /// </summary>
        private const string MIG_TASKLOG_V200 =
            "INSERT INTO DamTaskLog_v200 "  
                + "( TaskLogID, "
                + "TaskType, "
                + "NotificationFlag, "
                + "Language, "
                + "StartOnInstall, "
                + "TargetType, "
                + "TargetAllApplication, "
                + "DistributeType, "
                + "CheckVersion ) "
                + "SELECT TaskLogID, "
                + "TaskType, "
                + "NotificationFlag, "
                + "Language, "
                + "StartOnInstall, "
                + "0, "
                + "TargetAllApplication, "
                + "0, "
                + "'True'  "
                + "FROM DamTaskLog";
            
        /// <summary>
        /// テーブル名リネームするSQL（20111012 DAM1.1.0）
        /// </summary>        
        private const string RENAME_V200 =
            "EXEC sp_rename 'DamDevice_v200','DamDevice','OBJECT'; " 
            + "EXEC sp_rename 'DamApplication_v200','DamApplication','OBJECT'; "
            + "EXEC sp_rename 'DamTaskLog_v200','DamTaskLog','OBJECT'; "
            + "EXEC sp_rename 'DamTask_TargetBackupData_v200','DamTask_TargetBackupData','OBJECT'; "
            + "EXEC sp_rename 'DamBackupInfo_v200','DamBackupInfo','OBJECT'; ";

        /// <summary>
        /// テーブルの主キー設定するSQL（20111012 DAM1.1.0）
        /// </summary>
        private const string SET_PK_V200 =
            "ALTER TABLE [dbo].[DamDevice] ADD "
                + "CONSTRAINT [PK_DamDevice] PRIMARY KEY  CLUSTERED "
                + "( "
                + "[DeviceID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamApplication] ADD "
                + "CONSTRAINT [PK_DamApplication] PRIMARY KEY CLUSTERED "
                + "( "
                + "[AppUniqueID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamTaskLog] ADD "
                + "CONSTRAINT [PK_DamTaskLog] PRIMARY KEY  CLUSTERED "
                + "( "
                + "[TaskLogID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamBackupInfo] ADD "
                + "CONSTRAINT [PK_DamBackupInfo] PRIMARY KEY  CLUSTERED "
                + "( "
                + "[BackupID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamSettingDataFile] ADD "
                + "CONSTRAINT [PK_DamSettingDataFile] PRIMARY KEY CLUSTERED "
                + "( "
                + "[SettingDataFileUniqueID] "
                + ") ON [PRIMARY]; "
            + "ALTER TABLE [dbo].[DamLEAInfo] ADD "
                + "CONSTRAINT [PK_DamLEAInfo] PRIMARY KEY CLUSTERED "
                + "( "
                + "[LEAID] "
                + ") ON [PRIMARY]; ";

        /// <summary>
        /// テーブルの外部キー設定するSQL（20111012 DAM1.1.0）
        /// </summary>
        private const string SET_FK_V200 =
            "ALTER TABLE [dbo].[DamApplicationEulaLink]  WITH CHECK ADD "
                + "CONSTRAINT [FK_DamApplicationEulaLink_DamApplication] "
                + "FOREIGN KEY ([AppUniqueID]) "
                + "REFERENCES [dbo].[DamApplication] ([AppUniqueID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamInstalledApplication]  WITH CHECK ADD "
                + "CONSTRAINT [FK_DamInstalledApplication_DamDevice] "
                + "FOREIGN KEY  ([DeviceID]) "
                + "REFERENCES [dbo].[DamDevice] ([DeviceID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamDevice_SchemaVersion]  WITH CHECK ADD  " 
                + "CONSTRAINT [FK_DamDevice_SchemaVersion_DamDevice] "
                + "FOREIGN KEY ([DeviceID]) "
                + "REFERENCES [dbo].[DamDevice] ([DeviceID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTask_TargetBackupData]  WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamTask_TargetBackupData_DamTask] "
                + "FOREIGN KEY([TaskID]) "
                + "REFERENCES [dbo].[DamTask] ([TaskID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTask_TargetAppSelectType]  WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamTask_TargetAppSelectType_DamTask] "
                + "FOREIGN KEY([TaskID]) "
                + "REFERENCES [dbo].[DamTask] ([TaskID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTaskLog_Device]  WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamTaskLog_Device_DamTaskLog] "
                + "FOREIGN KEY([TaskLogID]) "
                + "REFERENCES [dbo].[DamTaskLog] ([TaskLogID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTaskLog_NotificationAddress]  WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamTaskLog_NotificationAddress_DamTaskLog] "
                + "FOREIGN KEY([TaskLogID]) "
                + "REFERENCES [dbo].[DamTaskLog] ([TaskLogID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamLEAInfo]  WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamLEAInfo_DamBackupInfo] "
                + "FOREIGN KEY([BackupID]) "
                + "REFERENCES [dbo].[DamBackupInfo] ([BackupID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamLEA]  WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamLEA_DamLEAInfo] "
                + "FOREIGN KEY([LEAID]) "
                + "REFERENCES [dbo].[DamLEAInfo] ([LEAID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamLEARDLAppLink]  WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamLEARDLAppLink_DamLEAInfo] "
                + "FOREIGN KEY([LEAID]) "
                + "REFERENCES [dbo].[DamLEAInfo] ([LEAID]) "
                + "ON DELETE CASCADE; ";                                    
        #endregion     
        
        #region 構築修正関係（DAM1.1.1）
    
        /// <summary>
        /// アプリケーションライセンスのライセンス暗復化移行SQL（20120201 DAM1.1.1）
        /// </summary>       
        private const string MIG_APPLICATIONLICENSE_V201 =
            "INSERT INTO DamApplicationLicense_v201"
                + "(LicenseUniqueID, "
                + "IsUsed, "
                + "ExpirationDate, "
                + "ExpirationDateSpecified, "
                + "ExpiresAfter, "
                + "EncryptType) "
                + "SELECT LicenseUniqueID, "
                + "IsUsed, "
                + "ExpirationDate, "
                + "ExpirationDateSpecified, "
                + "ExpiresAfter, "
                + "0 "
                + "FROM DamApplicationLicense";
        /// <summary>
        /// テーブル名リネームするSQL（DAM1.1.1）        
        /// </summary>        
        private const string RENAME_V201 =
            "EXEC sp_rename 'DamApplicationLicense_v201','DamApplicationLicense','OBJECT'; ";

        /// <summary>
        /// テーブルの外部キー設定するSQL（DAM1.1.1）
        /// </summary>
        private const string SET_FK_V201 =
            "ALTER TABLE [dbo].[DamApplicationLicense]  WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamApplicationLicense_DamLicense] "
                + "FOREIGN KEY([LicenseUniqueID]) "
                + "REFERENCES [dbo].[DamLicense] ([LicenseUniqueID]) "
                + "ON DELETE CASCADE; ";                                    
        #endregion     

        #region 構築修正関係（DAM1.2.0）
    
        /// <summary>
        /// テーブルの外部キー設定するSQL（DAM1.2.0）
        /// </summary>
        private const string SET_FK_V202 =
            "ALTER TABLE [dbo].[DamTask_TargetApplicationID]  WITH CHECK ADD CONSTRAINT "
                + "[FK_DamTask_TargetApplicationID_DamTask] "
                + "FOREIGN KEY ([TaskID]) "
                + "REFERENCES [dbo].[DamTask] ([TaskID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTaskLog_DistributeTarget]  WITH CHECK ADD CONSTRAINT "
                + "[FK_DamTaskLog_DistributeTarget_DamTaskLog_Backup] "
                + "FOREIGN KEY  ([TaskLogBackupID]) "
                + "REFERENCES [dbo].[DamTaskLog_Backup] ([TaskLogBackupID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamTask_TargetBackupData]  WITH CHECK ADD  CONSTRAINT "
                + "[FK_DamTask_TargetBackupData_DamTask] "
                + "FOREIGN KEY([TaskID]) "
                + "REFERENCES [dbo].[DamTask] ([TaskID]) "
                + "ON DELETE CASCADE; ";                                    

        /// <summary>
        /// Task情報のターゲットデータ移行SQL（DAM1.2.0）
        /// </summary>
        private const string MIG_DAMTASK_TARGETBACKUPDATA_V202 =
            "INSERT INTO DamTask_TargetBackupData_v202" 
            + "(TaskID, "
            + "TargetType, "
            + "DistributeType, "
            + "BackupID, "
            + "CheckVersion, "
            + "TargetAllApplication) "
            + "SELECT TaskID, "
            + "TargetType, "
            + "DistributeType, "
            + "BackupID, "
            + "CheckVersion, "
            + "'True' "
            + "FROM DamTask_TargetBackupData";

        /// <summary>
        /// Taskログの移行SQL（DAM1.2.0）
        /// </summary>
        private const string MIG_DAMTASKLOG =
            "Update DamTaskLog set TargetAllApplication = 'True' where TaskType = 8 ";

        /// <summary>
        /// テーブル名リネームするSQL（DAM1.2.0）        
        /// </summary>        
        private const string RENAME_V202 =
            "EXEC sp_rename 'DamTask_TargetBackupData_v202','DamTask_TargetBackupData','OBJECT'; ";                                  
        #endregion     

        #region 構築修正関係（DAM2.0.0）

        #region 認証情報保存

        /// <summary>
        /// 認証情報保存テーブル名
        /// </summary>
        private const string TABLENAME_DAMAUTH = "DamUseNowAuthentication";

        /// <summary>
        /// 認証情報保存参照用SQL文
        /// </summary>
        private const string SQL_SELECT_TABLE =
            "SELECT * FROM {0}";

        /// <summary>
        /// Setting列名：UserID
        /// </summary>
        private const string COL_SETTING_USERID = "UserID";

        /// <summary>
        /// Setting列名：DeviceID
        /// </summary>
        private const string COL_SETTING_DEVICEID = "DeviceID";

        /// <summary>
        /// Setting列名：認証方式
        /// </summary>
        private const string COL_SETTING_AUTHTYPE = "UseNowAuthType";
        #endregion

        /// <summary>
        /// アプリケーションライセンスの契約期間移行SQL（DAM2.0.0）
        /// </summary>       
        private const string MIG_DAMAPPLICATIONLICENSE_V204 =
            "INSERT INTO DamApplicationLicense_v204"
                + "(LicenseUniqueID, "
                + "IsUsed, "
                + "ExpirationDate, "
                + "ExpirationDateSpecified, "
                + "ExpiresAfter, "
                + "EncryptType, "
                + "ContractEndDate) "
                + "SELECT LicenseUniqueID, "
                + "IsUsed, "
                + "ExpirationDate, "
                + "ExpirationDateSpecified, "
                + "ExpiresAfter, "
                + "EncryptType, "
                + "NULL "
                + "FROM DamApplicationLicense";


        /// <summary>
        /// インストール済みアプリケーションの契約終了日移行SQL（DAM2.0.0）
        /// </summary>       
        private const string MIG_DAMINSTALLEDAPPLICATION_V204 =
            "INSERT INTO DamInstalledApplication_v204"
                + "(DeviceID, "
                + "AppUniqueID, " 
                + "LicenseUniqueID, "
                + "InstalledDate, "
                + "ExpirationDate, "
                + "ExpiresAfter, "
                + "ApplicationStatus, "
                + "LicenseStatus, "
                + "AppKind, "
                + "NativeAppName, "
                + "ContractEndDate) "
                + "SELECT DeviceID, "
                + "AppUniqueID, " 
                + "LicenseUniqueID, "
                + "InstalledDate, "
                + "ExpirationDate, "
                + "ExpiresAfter, "
                + "ApplicationStatus, "
                + "LicenseStatus, "
                + "AppKind, "
                + "NativeAppName, "
                + "NULL "
                + "FROM DamInstalledApplication"; 
        #endregion     

        /// <summary>
        /// テーブル名リネームするSQL（DAM2.0.0）        
        /// </summary>        
        private const string RENAME_V204 =
            "EXEC sp_rename 'DamApplicationLicense_v204','DamApplicationLicense','OBJECT'; "
            + "EXEC sp_rename 'DamInstalledApplication_v204','DamInstalledApplication','OBJECT'; ";

        /// <summary>
        /// テーブルの外部キー設定するSQL（DAM2.0.0）
        /// </summary>
        private const string SET_FK_V204 =
            "ALTER TABLE [dbo].[DamApplicationLicense]  WITH CHECK ADD CONSTRAINT "
                + "[FK_DamApplicationLicense_DamLicense] "
                + "FOREIGN KEY ([LicenseUniqueID]) "
                + "REFERENCES [dbo].[DamLicense] ([LicenseUniqueID]) "
                + "ON DELETE CASCADE; "
            + "ALTER TABLE [dbo].[DamInstalledApplication]  WITH CHECK ADD CONSTRAINT "
                + "[FK_DamInstalledApplication_DamDevice] "
                + "FOREIGN KEY  ([DeviceID]) "
                + "REFERENCES [dbo].[DamDevice] ([DeviceID]) "
                + "ON DELETE CASCADE; ";

       
        /// <summary>
        /// ReaderエラーMSG定数
        /// </summary>      
        private const string ERR_MSG_READER = "CheckDataBase Reader Error !!";

        #endregion

        #region プロパティ
        /// <summary>
        /// SQLServer接続文字列
        /// </summary>
        private String CONNECTION_STRING
        {
            // If the field is null, the getter fills it from SqlHelper.SQL_CONNECTION_NAME on
            // first read and keeps that value for later reads. Only SqlScriptExecuter,
            // CheckDataBase, CreateSettingTable (and so SetPluginVersion), GetPluginVersion and
            // migrateDeviceSerialNo go through this property. Every other method passes
            // SqlHelper.SQL_CONNECTION_NAME directly.
            get
            {
                /// ■暫定対応
                /// 下記処理が呼び出される時点では、まだ<see cref="Plugin#Initialize()"/>の
                /// 処理が実行されていないため、<see cref="Plugin#Configuration"/>にアクセス
                /// できない状態となっている。
                /// よって、データベースアクセスを行う全ての<see cref="DAL"/>の
                /// クラスコンストラクタ処理から呼び出される<see cref="Common.SqlHelper#CONNECTION_NAME"/>
                /// に接続名が格納されていない。
                if (this.m_connectionString == null)
                {
                    // The value is stored in the field, not just returned, so a non-null value
                    // found here is kept even if SqlHelper.SQL_CONNECTION_NAME changes later.
                    this.m_connectionString = SqlHelper.SQL_CONNECTION_NAME;
                }

                // This can still return null if SqlHelper.SQL_CONNECTION_NAME is itself null at
                // this moment. In that case the next read tries the lookup again.
                return m_connectionString;
            }
            // Setting null does not clear the connection for good: the getter refills the field
            // from SqlHelper.SQL_CONNECTION_NAME on the next read.
            set
            {
                m_connectionString = value;
            }
        }
        /// <summary>
        /// Set from SqlHelper.SQL_CONNECTION_NAME when the Installer is constructed. The null check
        /// in the getter covers the case where that value had not been set yet at construction
        /// time.
        /// </summary>
        private string m_connectionString = SqlHelper.SQL_CONNECTION_NAME;
        #endregion

        /// <summary>
        /// テーブル名定義配列
        /// </summary>
        private String[] tableName = new string[] {                                      
                                        "DamApplication",
                                        "DamApplicationPackage",
                                        "DamApplicationPackageRelation",
                                        "DamAuthSetSms",
                                        "DamDevice",
                                        "DamInstalledApplication",
                                        "DamLicense",
                                        "DamLicenseCounterInfo",
                                        "DamLicensePackage",
                                        "DamLicensePackageRelation",
                                        "DamLicenseUsedInfo",
                                        "DamTask",
                                        "DamTask_Application",
                                        "DamTask_Install",
                                        "DamTask_NativeOption",
                                        "DamTask_NotificationAddress",
                                        "DamTask_PackageDetail",
                                        "DamTask_Start",
                                        "DamTask_TargetDevice",
                                        "DamTask_TargetGroup",
                                        "DamTask_UnitDetail",
                                        "DamTaskLog",
                                        "DamTaskLog_Detail",
                                        "DamTaskLog_Device",
                                        "DamTaskLog_ExecutedPackageTarget",
                                        "DamTaskLog_ExecutedTarget",
                                        "DamTaskLog_NativeOptionInfomaiton",
                                        "DamTaskLog_NotificationAddress",
                                        "DamUseNowAuthentication"};

        /// <summary>
        /// テーブル名定義配列
        /// </summary>
        private String[] tableName_V110 = new string[] {                                      
                                        "DamDevice",                                        
                                        "DamApplication",
                                        "DamApplicationEulaLink",
                                        "DamEula",
                                        "DamLicensePackage",
                                        "DamLicense",
                                        "DamLicenseCounterInfo",
                                        "DamLicenseUsedInfo",
                                        "DamApplicationLicense",
                                        "DamNativeOptionLicense",
                                        "DamLicenseDeviceLink",
                                        "DamInstalledApplication",
                                        "DamNativeApplication",
                                        "DamPreferenceSetInfo",
                                        "DamPreferenceSet",
                                        "DamConfigurationInfo",
                                        "DamConfiguration",
                                        "DamBackupInfo",
                                        "DamBackup",
                                        "DamSettingXmlArchiveInfo",
                                        "DamSetting",                                                                               
                                        "DamTask",
                                        "DamTask_NotificationAddress",
                                        "DamTask_Install",
                                        "DamTask_TargetApplication",
                                        "DamTask_TargetSettingData",
                                        "DamTask_TargetBackupData",
                                        "DamTask_TargetDevice",
                                        "DamTask_TargetGroup",
                                        "DamTask_TargetApplicationWithLicense",
                                        "DamTask_TargetNativeOptionLicense",
                                        "DamTask_TargetNativeOptionLicensePackage",
                                        "DamTask_DeleteSettingData",
                                        "DamTask_Backup",                                                                              
                                        "DamTaskLog",
                                        "DamTaskLog_NotificationAddress",
                                        "DamTaskLog_Device",
                                        "DamTaskLog_Application",
                                        "DamTaskLog_SettingData",
                                        "DamTaskLog_Backup",
                                        "DamTaskLog_BackupTarget"};

        /// <summary>
        /// テーブル名定義配列
        /// </summary>
        private String[] tableName_V200 = new string[] {                                      
                                        "DamApplication",
                                        "DamApplicationEulaLink",
                                        "DamApplicationLicense",
                                        "DamBackupInfo",
                                        "DamDevice",
                                        "DamDevice_SchemaVersion",
                                        "DamEula",
                                        "DamInstalledApplication",
                                        "DamLEA",
                                        "DamLEAInfo",
                                        "DamLEARDLAppLink",
                                        "DamLicense",
                                        "DamLicenseCounterInfo",
                                        "DamLicenseDeviceLink",
                                        "DamLicensePackage",
                                        "DamLicenseUsedInfo",
                                        "DamNativeApplication",
                                        "DamNativeOptionLicense",
                                        "DamSetting",                                        
                                        "DamSettingDataFile",
                                        "DamSettingDataFileAppLink",
                                        "DamTask",
                                        "DamTask_Install",
                                        "DamTask_NotificationAddress",
                                        "DamTask_TargetApplication",
                                        "DamTask_TargetApplicationWithLicense",
                                        "DamTask_TargetAppSelectType",
                                        "DamTask_TargetBackupData",
                                        "DamTask_TargetDevice",
                                        "DamTask_TargetGroup",
                                        "DamTask_TargetNativeOptionLicense",
                                        "DamTask_TargetNativeOptionLicensePackage",
                                        "DamTaskLog",
                                        "DamTaskLog_Application",
                                        "DamTaskLog_Backup",
                                        "DamTaskLog_BackupTarget", 
                                        "DamTaskLog_Device",
                                        "DamTaskLog_NotificationAddress",
                                        "DamTaskLog_SettingData",
                                        "DamUseNowAuthentication"};

        /// <summary>
        /// テーブル名定義配列
        /// </summary>
        private String[] tableName_V202 = new string[] {                                      
                                        "DamApplication",
                                        "DamApplicationEulaLink",
                                        "DamApplicationLicense",
                                        "DamBackupInfo",
                                        "DamDevice",
                                        "DamDevice_SchemaVersion",
                                        "DamEula",
                                        "DamInstalledApplication",
                                        "DamLEA",
                                        "DamLEAInfo",
                                        "DamLEARDLAppLink",
                                        "DamLicense",
                                        "DamLicenseCounterInfo",
                                        "DamLicenseDeviceLink",
                                        "DamLicensePackage",
                                        "DamLicenseUsedInfo",
                                        "DamNativeApplication",
                                        "DamNativeOptionLicense",
                                        "DamSetting",                                        
                                        "DamSettingDataFile",
                                        "DamSettingDataFileAppLink",
                                        "DamTask",
                                        "DamTask_Install",
                                        "DamTask_NotificationAddress",
                                        "DamTask_TargetApplication",
                                        "DamTask_TargetApplicationID",
                                        "DamTask_TargetApplicationWithLicense",
                                        "DamTask_TargetAppSelectType",
                                        "DamTask_TargetBackupData",
                                        "DamTask_TargetDevice",
                                        "DamTask_TargetGroup",
                                        "DamTask_TargetNativeOptionLicense",
                                        "DamTask_TargetNativeOptionLicensePackage",
                                        "DamTaskLog",
                                        "DamTaskLog_Application",
                                        "DamTaskLog_Backup",
                                        "DamTaskLog_BackupTarget", 
                                        "DamTaskLog_Device",
                                        "DamTaskLog_DistributeTarget",
                                        "DamTaskLog_NotificationAddress",
                                        "DamTaskLog_SettingData",
                                        "DamUseNowAuthentication"};

        /// <summary>
        /// テーブル名定義配列
        /// </summary>
        private String[] tableName_V203 = new string[] {                                      
                                        "DamApplication",
                                        "DamApplicationEulaLink",
                                        "DamApplicationLicense",
                                        "DamBackupInfo",
                                        "DamDevice",
                                        "DamDevice_SchemaVersion",
                                        "DamEula",
                                        "DamInstalledApplication",
                                        "DamLEA",
                                        "DamLEAInfo",
                                        "DamLEARDLAppLink",
                                        "DamLicense",
                                        "DamLicenseCounterInfo",
                                        "DamLicenseDeviceLink",
                                        "DamLicensePackage",
                                        "DamLicenseUsedInfo",
                                        "DamNativeApplication",
                                        "DamNativeOptionLicense",
                                        "DamSetting",                                        
                                        "DamSettingDataFile",
                                        "DamSettingDataFileAppLink",
                                        "DamTask",
                                        "DamTask_Install",
                                        "DamTask_NotificationAddress",
                                        "DamTask_TargetApplication",
                                        "DamTask_TargetApplicationID",
                                        "DamTask_TargetApplicationWithLicense",
                                        "DamTask_TargetAppSelectType",
                                        "DamTask_TargetBackupData",
                                        "DamTask_TargetDevice",
                                        "DamTask_TargetGroup",
                                        "DamTask_TargetNativeOptionLicense",
                                        "DamTask_TargetNativeOptionLicensePackage",
                                        "DamTaskLog",
                                        "DamTaskLog_Application",
                                        "DamTaskLog_Backup",
                                        "DamTaskLog_BackupTarget", 
                                        "DamTaskLog_Device",
                                        "DamTaskLog_DistributeTarget",
                                        "DamTaskLog_NotificationAddress",
                                        "DamTaskLog_SettingData"};

        /// <summary>
        /// インストラクター
        /// </summary>
        public Installer()
        {
            // Tracing for this type starts here. Every public method then writes a FUNC trace line
            // on entry and another in its finally block on exit, so the exit line is written even
            // when an exception leaves the method.
            SrvcTrace.TraceStart(typeof(Installer), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// データベースを構築するのｽｸﾘﾌﾟﾄの実行
        /// </summary>
        /// <param name="i_FilePathes">Sqlスクリプトファイルパスリスト</param>
        /// <returns></returns>
        public void SqlScriptExecuter(ArrayList i_FilePathes)
        {
            // Runs each listed script file batch by batch, with no transaction. Lines collect in a
            // buffer until a line that is only GO in any letter case, with surrounding spaces
            // ignored. The buffer is then sent as one command if it holds anything other than
            // whitespace. List entries that are not strings, or are empty strings, are skipped
            // without error.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            /* 引数チェック */
            if (i_FilePathes == null)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, "throw SrvcInvalidParametertException.");

                // Only a null list is rejected, and this happens before any file is opened. An
                // empty list is accepted and runs nothing.
                throw new SrvcInvalidParametertException(
                    ModuleErrId.SqlServerDal,
                    ApiCode.Installer.SqlScriptExecuter,
                    "invalid File Path List(=null).");
            }

            try
            {                
                // Reused for every line to hold the position where a -- comment starts, or -1 when
                // the line has none.
                int idx = 0;

                // Files run in list order and each gets its own buffer. Text after a file's last
                // GO line is neither sent nor carried into the next file, so every batch in a
                // script has to end with a GO line.
                foreach (object value in i_FilePathes)
                {
                    // 参数检查
                    if ((value is string)
                        && (!value.Equals(string.Empty)))
                    {
                        // script文件读取
                        using (StreamReader sr
                            = new StreamReader((string)value))
                        {
                            // ReadLine strips line endings. Kept lines are joined with the single
                            // space added below, so a statement split over several lines stays
                            // valid.
                            String txt;

                            // The buffer is emptied by setting Length to 0 after each GO. A line
                            // whose trimmed, upper-cased text starts with 'USE ' is dropped, so
                            // the batches run against the database the connection already points
                            // at.
                            StringBuilder sb
                                = new StringBuilder();

                            // nullが返るまで1行ずつ読む
                            while ((txt = sr.ReadLine()) != null)
                            {
                                // go构文判定
                                if (SQL_GO.Equals(txt.Trim().ToUpper()))
                                {
                                    // go构文をまた発行する
                                    if (sb.ToString().Trim().Length != 0)
                                    {
                                        // Example: the lines 'CREATE TABLE T (A int) -- note' and
                                        // 'GO' send ' CREATE TABLE T (A int) ' as one command. A
                                        // GO directly after another GO finds a blank buffer and
                                        // sends nothing. No transaction is passed here, unlike in
                                        // the private sqlScriptExecuter.
                                        SqlHelper.ExecuteNonQuery(
                                        CONNECTION_STRING
                                        , CommandType.Text
                                        , sb.ToString()
                                        , null);
                                    }

                                    // clear
                                    sb.Length = 0;
                                }
                                //-USE構文判定
                                else if (txt.Trim().ToUpper().StartsWith(SQL_USE))
                                {
                                    // USE構文の場合、実行なし
                                }
                                else
                                {
                                    // --というコメント構文がある場合、コメント部分を取る
                                    idx = txt.IndexOf(SQL_COMMENT);
                                    // Everything from the first -- to the end of the line is
                                    // dropped, so 'SELECT 1 -- x' keeps 'SELECT 1 '. A line that
                                    // starts with -- becomes empty but still adds one space to the
                                    // buffer.
                                    if (idx != -1)
                                    {
                                        // コメント部分を取って、残ったsqlを再構築する
                                        txt = txt.Remove(idx);
                                    }

                                    // 再構築されたsqlに空白という文字を追加
                                    sb.Append(SQL_SPACE);
                                    // 前のスクリプトファイルの残り文と連接
                                    sb.Append(txt);
                                }
                            }
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                // SrvcException must be caught before catch (Exception). Otherwise it would be
                // wrapped again as SrvcGeneralException instead of keeping its own type.
                throw;
            }
            catch (SqlException Sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR
                                    , "Can't Executed Sql File.  Error:{0}."
                                    , Sqle.Message);

                // A SqlException from any batch stops the run at that batch. This method does
                // nothing to undo batches that were sent before it. The SQL error text is written
                // to the trace, and the exception is kept as the inner exception.
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.SqlScriptExecuter,
                        ERR_MSG_DATABASE,
                        Sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR
                                    , "Can't Executed Sql File. Error:{0}."
                                    , e.Message);

                // Errors such as a path that does not exist (thrown by the StreamReader
                // constructor) or an unreadable file end up here. They are wrapped as
                // SrvcGeneralException with the original exception as inner.
                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.SqlScriptExecuter,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                // Runs on every way out, including the throws above, so entry and exit trace lines
                // stay paired.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// データベースの存在のチェック
        /// </summary>       
        /// <returns>データベースの構築情報</returns>
        public bool CheckDataBase()
        {
            // Answers whether every table named in the settings exists, using one query instead of
            // one per table. Each name becomes an EXISTS test, the tests are joined with AND, and
            // the server returns 1 or 0 in a column named Result.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC
                                , SrvcTrace.TraceInString());

            // Stays 0 unless the query returns a row, so a query that returns no row also gives
            // false.
            int chkResult = 0;              /* チェック結果 */

            // A null settings object, or a DamTables list that is null or empty, returns false
            // before any SQL runs. The finally block still writes the exit trace.
            try
            {
                /* 設定値をファイルから取得 */
                Settings settings
                    = DamSetting.GetDamSettings();

                /* データベースがないなら */
                if (settings == null)
                {
                    /* データベースなし */
                    return false;
                }
                else if (settings.DamTables == null
                        || settings.DamTables.Length.Equals(0))
                {
                    /* データベースなし */
                    return false;
                }

                /* 設定値のテーブル数分 */
                String[] TableNames = settings.DamTables;

                // チェックSQL用パラメータ生成
                List<SqlParameter> chkParam
                    = new List<SqlParameter>();

                // Where文の結合部分生成用バッファ
                StringBuilder sbWhere = new StringBuilder();
                
                // Numbers the parameters @Table0, @Table1 and so on in list order, so parameter
                // names stay unique whatever the table names are.
                int Index = 0;

                // Example with tables A and B: the buffer becomes ' AND EXISTS (... [name] =
                // @Table0 ...) AND EXISTS (... [name] = @Table1 ...)', with @Table0 = 'A' and
                // @Table1 = 'B'. Names are trimmed and passed as parameter values, not pasted into
                // the SQL text.
                foreach (String name in TableNames)
                {
                    // whereパラメータ生成
                    sbWhere.AppendFormat(CHK_TABLE_SQL
                                        , SQL_AND
                                        , PARAM_STR + Index);

                    // where条件の置き方はテーブルリスト順となるため、
                    // テーブル名はあくまでもパラメータで発行した後
                    // 参照渡し状態になるため、テーブル名可用変更可能。
                    chkParam.Add(new SqlParameter(PARAM_STR + Index, name.Trim()));
                    // Incremented once per name, so the number of parameters always equals the
                    // number of EXISTS tests.
                    Index++;
                }

                /* チェック用SQL文生成 */
                string strSql
                    = string.Format(
                                CHECK_SQL
                                , sbWhere.ToString().Substring(SQL_AND.Length)
                                , RET_COL_NAME);

                /* 実行 */
                using (SqlDataReader reader
                        = SqlHelper.ExecuteReader(
                            CONNECTION_STRING
                            , CommandType.Text
                            , strSql
                            , chkParam.ToArray()))
                {
                    // A null reader is turned into SrvcDataBaseException carrying ERR_MSG_READER
                    // before Read is ever called.
                    if (reader == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, ERR_MSG_READER);

                        throw new SrvcDataBaseException(
                                    ModuleErrId.SqlServerDal,
                                    ApiCode.Installer.CheckDataBase,
                                    ERR_MSG_READER);
                    }

                    // Substring removed the leading ' AND ' (5 characters), giving 'IF ( EXISTS
                    // (...) AND EXISTS (...) ) BEGIN SELECT 1 AS Result END ELSE BEGIN SELECT 0 AS
                    // Result END'. Both branches select one int value, so only the first row
                    // matters, and the (int) cast unboxes it directly.
                    if (reader.Read())
                    {
                        /* 存在チェック */
                        chkResult = (int)reader[RET_COL_NAME];
                    }
                }
            }
            catch (SrvcException)
            {               
                // Placed ahead of the SqlException and Exception clauses so that SrvcException,
                // such as the one thrown for a null reader, is not wrapped a second time.
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR,
                                SrvcTrace.ErrorString(sqle));

                // A failed connection or query becomes SrvcDataBaseException. A server that cannot
                // be reached therefore makes this method throw instead of returning false.
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.CheckDataBase,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR
                                    , SrvcTrace.ErrorString(e));

                // Any other error, including one raised by DamSetting.GetDamSettings while reading
                // the settings, becomes SrvcGeneralException with the cause as inner exception.
                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.CheckDataBase,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC
                                    , SrvcTrace.TraceOutString());
            }

            /* 有無 */
            return chkResult.Equals(TRUE_VAL);            
        }

        /// <summary>
        /// データベースの存在のチェック v1.0.0.0用
        /// </summary>       
        /// <returns>データベースの構築情報</returns>
        public bool CheckDataBase_V1()
        {
            // Checks the fixed tableName list with one query per table and stops at the first
            // table that is not found. True means every listed table exists. Each name is put into
            // the SQL text through SELECT_EXIST_TABLE, which matches only user tables ([type] =
            // 'U').
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC
                                , SrvcTrace.TraceInString());

            // Starts as true and only turns false when a table is not found. An empty list would
            // therefore count as present.
            bool IsDataBase = true;    // データベースが存在を戻す

            try
            {                
                for (int i = 0; i < tableName.Length; ++i)
                {
                    string strSql = string.Format(SELECT_EXIST_TABLE, tableName[i]);

                    // Each query gets its own reader, which is disposed before the next name is
                    // checked. The connection name is SqlHelper.SQL_CONNECTION_NAME directly, not
                    // CONNECTION_STRING.
                    using (SqlDataReader reader
                         = SqlHelper.ExecuteReader(
                                        SqlHelper.SQL_CONNECTION_NAME
                                        , CommandType.Text
                                        , strSql
                                        , null))
                    {
                        // A returned row means the table exists. Example: if DamTask_Start is not
                        // found, the loop stops there and the names after it are never queried.
                        if (!reader.Read())
                        {                          
                            /* データベースが存在しないfalseにする */
                            IsDataBase = false;
                            break;
                        }
                    }
                }

                return IsDataBase;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                // This method has no SrvcException clause, so a SrvcException raised by SqlHelper
                // would be wrapped as SrvcGeneralException by the handler below.
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.CheckDataBase_V1,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.CheckDataBase_V1,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC
                                    , SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// データベースの存在のチェック v1.1.0用
        /// </summary>       
        /// <returns>データベースの構築情報</returns>
        public bool CheckDataBase_V110()
        {
            // Uses the same per-table loop as CheckDataBase_V1, over tableName_V110. That list
            // adds tables such as DamSetting, DamEula and DamBackupInfo, and no longer lists older
            // ones such as DamTask_Application.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC
                                , SrvcTrace.TraceInString());

            bool IsDataBase = true;    // データベースが存在を戻す

            try
            {
                for (int i = 0; i < tableName_V110.Length; ++i)
                {
                    string strSql = string.Format(SELECT_EXIST_TABLE, tableName_V110[i]);

                    using (SqlDataReader reader
                         = SqlHelper.ExecuteReader(
                                        SqlHelper.SQL_CONNECTION_NAME
                                        , CommandType.Text
                                        , strSql
                                        , null))
                    {

                        // DamSetting is on this list, so a database whose version table has not
                        // been created yet fails this check.
                        if (!reader.Read())
                        {
                            /* データベースが存在しないfalseにする */
                            IsDataBase = false;
                            break;
                        }
                    }
                }
                return IsDataBase;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.CheckDataBase_V110,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.CheckDataBase_V110,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC
                                    , SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// データベースの存在のチェック v2.0.0用
        /// </summary>       
        /// <returns>データベースの構築情報</returns>
        public bool CheckDataBase_V200()
        {
            // Per-table check over tableName_V200. That list includes the DamLEA tables,
            // DamDevice_SchemaVersion, the DamSettingDataFile tables and
            // DamTask_TargetAppSelectType. CheckDataBase_V201 reuses this method unchanged.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC
                                , SrvcTrace.TraceInString());

            bool IsDataBase = true;    // データベースが存在を戻す

            try
            {
                for (int i = 0; i < tableName_V200.Length; ++i)
                {
                    string strSql = string.Format(SELECT_EXIST_TABLE, tableName_V200[i]);

                    using (SqlDataReader reader
                         = SqlHelper.ExecuteReader(
                                        SqlHelper.SQL_CONNECTION_NAME
                                        , CommandType.Text
                                        , strSql
                                        , null))
                    {

                        // Stops at the first table the sysobjects lookup does not return, and
                        // returns false after the loop.
                        if (!reader.Read())
                        {
                            /* データベースが存在しないfalseにする */
                            IsDataBase = false;
                            break;
                        }
                    }
                }
                return IsDataBase;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.CheckDataBase_V200,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.CheckDataBase_V200,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC
                                    , SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// データベースの存在のチェック v2.0.1用
        /// </summary>       
        /// <returns>データベースの構築情報</returns>
        public bool CheckDataBase_V201()
        {
            // Delegates to CheckDataBase_V200, so V200 and V201 check the same table list.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC
                                , SrvcTrace.TraceInString());

            // The initial true is always overwritten by the result of the inner call before
            // anything is returned.
            bool IsDataBase = true;    // データベースが存在を戻す

            try
            {
                // Errors from the inner call arrive already wrapped as SrvcDataBaseException or
                // SrvcGeneralException. SqlException is sealed, so those are not matched by the
                // SqlException clause; catch (Exception) wraps them once more under the V201 API
                // code.
                IsDataBase = CheckDataBase_V200();
                return IsDataBase;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.CheckDataBase_V201,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.CheckDataBase_V201,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC
                                    , SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// データベースの存在のチェック v2.0.2用
        /// </summary>       
        /// <returns>データベースの構築情報</returns>
        public bool CheckDataBase_V202()
        {
            // Per-table check over tableName_V202. That list is tableName_V200 plus
            // DamTask_TargetApplicationID and DamTaskLog_DistributeTarget, the two new tables that
            // SET_FK_V202 gives foreign keys to DamTask and DamTaskLog_Backup.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC
                                , SrvcTrace.TraceInString());

            bool IsDataBase = true;    // データベースが存在を戻す

            try
            {
                for (int i = 0; i < tableName_V202.Length; ++i)
                {
                    string strSql = string.Format(SELECT_EXIST_TABLE, tableName_V202[i]);

                    using (SqlDataReader reader
                         = SqlHelper.ExecuteReader(
                                        SqlHelper.SQL_CONNECTION_NAME
                                        , CommandType.Text
                                        , strSql
                                        , null))
                    {

                        // The first table that is not found ends the loop with false. Names after
                        // it are not queried.
                        if (!reader.Read())
                        {
                            /* データベースが存在しないfalseにする */
                            IsDataBase = false;
                            break;
                        }
                    }
                }
                return IsDataBase;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.CheckDataBase_V202,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.CheckDataBase_V202,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC
                                    , SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// データベースの存在のチェック v2.0.3用
        /// </summary>       
        /// <returns>データベースの構築情報</returns>
        public bool CheckDataBase_V203()
        {
            // Per-table check over tableName_V203, which is tableName_V202 without
            // DamUseNowAuthentication. This check therefore passes whether or not that table is
            // still present.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC
                                , SrvcTrace.TraceInString());

            bool IsDataBase = true;    // データベースが存在を戻す

            try
            {
                for (int i = 0; i < tableName_V203.Length; ++i)
                {
                    string strSql = string.Format(SELECT_EXIST_TABLE, tableName_V203[i]);

                    using (SqlDataReader reader
                         = SqlHelper.ExecuteReader(
                                        SqlHelper.SQL_CONNECTION_NAME
                                        , CommandType.Text
                                        , strSql
                                        , null))
                    {

                        if (!reader.Read())
                        {
                            /* データベースが存在しないfalseにする */
                            IsDataBase = false;
                            break;
                        }
                    }
                }
                return IsDataBase;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.CheckDataBase_V203,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.CheckDataBase_V203,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC
                                    , SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// Setting tableを作成
        /// </summary>       
        /// <returns> </returns>
        public void CreateSettingTable()
        {
            // Runs without a transaction, on CONNECTION_STRING. Its errors are reported under
            // ApiCode.Installer.CheckDataBase instead of a code of its own.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC
                                , SrvcTrace.TraceInString());

            try
            {               
                // CREATE_SETTING_TABLE checks sysobjects before CREATE TABLE, so calling it again
                // when DamSetting exists does nothing. The new table has only two columns, int
                // Version and int Status, both NOT NULL.
                SqlHelper.ExecuteNonQuery(
                            CONNECTION_STRING
                            , CommandType.Text
                            , CREATE_SETTING_TABLE);
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.CheckDataBase,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.CheckDataBase,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC
                                    , SrvcTrace.TraceOutString());
            }
        }

       /// <summary>
       /// データのバージョン情報取得
       /// </summary>
       /// <returns>バージョン情報取り出し</returns>
        public PluginVersion GetPluginVersion()
        {
            // Reads the stored version without failing when DamSetting is absent. CHECK_TABLE
            // becomes 'IF EXISTS (... 'DamSetting' ...) BEGIN SELECT Version, Status FROM
            // DamSetting END ELSE BEGIN SELECT -1 END', so an absent table returns a single -1
            // instead of an error.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            // Stays null when the table is absent, is empty, or its first value is -1. Callers
            // must be ready for a null result.
            PluginVersion Version = null;
            
            /* バージョン取得ＳＱＬ */
            
            string CheckTableSQL
                    = string.Format(
                                CHECK_TABLE
                                , TBL_SETTING
                                , string.Format(
                                         "{0}, {1}"
                                         , COL_SETTING_VERSION
                                         , COL_SETTING_STATUS)
                                , -1);
                    

            // Only the first row is read. SET_VERSION keeps the table at one row by deleting
            // everything before it inserts.
            try
            {
                
                /* バージョン取得 */
                using (SqlDataReader reader
                          = SqlHelper.ExecuteReader(
                                        CONNECTION_STRING
                                        , CommandType.Text
                                        , CheckTableSQL))
                {
                    /* Readerがnull? */
                    if (reader == null)
                    {

                        /* 例外発生 */
                        throw new SrvcDataBaseException(
                                    ModuleErrId.SqlServerDal,
                                    ApiCode.Installer.GetPluginVersion,
                                    ERR_MSG_READER);
                    }

                    /* Settingテーブルがある場合 */
                    if (reader.Read()                        
                        && !reader.GetInt32(0).Equals(-1))
                    {
                        // バージョン情報生成
                        Version = new PluginVersion();

                        // Both columns are located by name through GetOrdinal. Only the -1 test
                        // above uses position 0, which is Version when the table exists.
                        if (!reader.IsDBNull(reader.GetOrdinal(COL_SETTING_VERSION)))
                        {
                            Version.Version
                                = reader.GetInt32(reader.GetOrdinal(COL_SETTING_VERSION));
                        }

                        // A Status value that is not defined in PluginStatus is ignored instead of
                        // cast. Example: if the stored status is not a PluginStatus value, Status
                        // keeps whatever value PluginVersion starts with.
                        if (!reader.IsDBNull(reader.GetOrdinal(COL_SETTING_STATUS)))
                        {
                            /*ステータス取り出し*/
                            int wkStatus =
                                reader.GetInt32(reader.GetOrdinal(COL_SETTING_STATUS));
                            
                            /*全てのStatusので定義範囲内かチェック*/
                            if (Enum.IsDefined(typeof(PluginStatus), wkStatus))
                            {
                                Version.Status = (PluginStatus)wkStatus;
                            }
                        }
                    }
                }
            }
            catch (SrvcException se)
            {
                // This handler logs the SrvcException before rethrowing it unchanged. A null
                // reader ends up here.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.SrvcErrorString(se));
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.GetPluginVersion,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.GetPluginVersion,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }

            return Version;
        }

        /// <summary>
        /// データのバージョン情報設定
        /// </summary>   
        /// <param name="i_Version">バージョン情報</param>
        /// <returns> </returns>
        public void SetPluginVersion(PluginVersion i_Version)
        {
            // Writes one version row outside any transaction. It first makes sure DamSetting
            // exists through its own CreateSettingTable call, then runs SET_VERSION on a
            // connection opened for this purpose, which replaces whatever row was there before.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            
            try
            {
                // Must run before SET_VERSION, whose DELETE and INSERT fail if DamSetting does not
                // exist. CreateSettingTable throws already-wrapped exceptions; with no
                // SrvcException clause here, catch (Exception) wraps them again as
                // SrvcGeneralException.
                this.CreateSettingTable();

                // Opened with SqlHelper.SQL_CONNECTION_NAME directly, while CreateSettingTable
                // goes through CONNECTION_STRING.
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    SqlParameter[] Params =                  
                        {
                            new SqlParameter(PRM_SETTING_VERSION, SqlDbType.Int),
                            new SqlParameter(PRM_SETTING_STATUS, SqlDbType.Int)
                        };

                    // A null i_Version fails at this line with a NullReferenceException, which is
                    // reported as SrvcGeneralException. By then CreateSettingTable has already
                    // run.
                    Params[0].Value = i_Version.Version;
                    Params[1].Value = i_Version.Status;

                    SqlHelper.ExecuteNonQuery(
                        conn,
                        CommandType.Text,
                        SET_VERSION,
                        Params);
                }
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.SetPluginVersion,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.SetPluginVersion,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }

            return;
        }

        /// <summary>
        /// Prameter用setPluginVersion
        /// </summary>   
        /// <param name="i_Version">バージョン情報</param>
        /// <param name="i_tran">トランザクション</param>

        private void setPluginVersion(PluginVersion i_Version, SqlTransaction i_tran)
        {
            // Transaction-bound form of SetPluginVersion. Both the table creation and the version
            // row go through i_tran, so if the caller rolls back, DamSetting returns to its state
            // before the call.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());
            
            try
            {
                
                /*バージョンファイル作成するため */
                SqlHelper.ExecuteNonQuery(
                            i_tran,
                            CommandType.Text,
                            CREATE_SETTING_TABLE);
                
                SqlParameter[] Params =                  
                {
                    new SqlParameter(PRM_SETTING_VERSION, SqlDbType.Int),
                    new SqlParameter(PRM_SETTING_STATUS, SqlDbType.Int)
                };

                // The same Version and Status int parameters as SetPluginVersion. SET_VERSION
                // deletes every row first, so after commit the table holds exactly this one row.
                Params[0].Value = i_Version.Version;
                Params[1].Value = i_Version.Status;

                SqlHelper.ExecuteNonQuery(
                    i_tran,
                    CommandType.Text,
                    SET_VERSION,
                    Params);
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                // Errors are wrapped here. The caller's inner catch (Exception) then rolls back
                // its transaction and rethrows the wrapped exception.
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.SetPluginVersion,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.SetPluginVersion,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }            
        }

        /// <summary>
        /// 移行の処理開始
        /// </summary>
        public void MigrateBeginning()
        {
            // First step of the _v2 upgrade path. In one transaction it runs the delete-temp-table
            // and create-temp-table scripts, then records INSTALL_VERSION_V110. MigrateData and
            // MigrateTask insert into _v2 tables, which must exist when they run, and
            // MigrateTermination later renames those tables.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            ArrayList sqlFilePathList = new ArrayList();

            try
            {
                // Opens a dedicated connection. The using blocks dispose the transaction and the
                // SqlConnectionFacade after Commit on success or Rollback on failure.
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            sqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_DELETE_TEMP_TABLE));

                            sqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_CREATE_TEMP_TABLE));

                            // Every batch runs on trn. A failing batch therefore rolls back
                            // together with the other script work and the Install row written
                            // below.
                            this.sqlScriptExecuter(sqlFilePathList,
                                                        trn);

                            /* 移行前バージョン情報を設定、ステータスは「インストール中」 */
                            PluginVersion version = new PluginVersion();
                            // Before migration the version is recorded as Install. This is
                            // committed together with the temp-table setup, so a failed later step
                            // leaves a visible Install state.
                            version.Version = Definition.INSTALL_VERSION_V110;
                            version.Status = PluginStatus.Install;
                            this.setPluginVersion(version, trn);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            //ロールバックする
                            trn.Rollback();

                            // Rollback comes before the rethrow, so the transaction is not left
                            // open when the using blocks dispose it.
                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                // Exceptions of type SrvcException, such as those thrown by setPluginVersion, pass
                // through unchanged.
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                // A plain SqlException from the scripts is reported under
                // ApiCode.Installer.MigrateData, not a code for this step.
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateData,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateData,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// アップグレードテーブルデータの移行
        /// </summary>
        public void MigrateData()
        {
            // Copies rows from the old tables into their _v2 replacements in one transaction. SET
            // IDENTITY_INSERT ON/OFF brackets the application, license package and license copies
            // so the old IDs are inserted explicitly. SQL Server allows this setting on only one
            // table per session at a time, so each statement turns it off again.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            // New columns get fixed values: MIG_DEVICE sets IsWLS and IsEagle to 'False',
            // MIG_APPLICATION sets ConfigurationType and PreferenceType to 0, and
            // MIG_INSTALLEDAPPLICATION sets AppKind to 0 and NativeAppName to NULL.
            // MIG_APPLICATIONLICENSE moves usage and expiry columns from the old DamLicense into
            // DamApplicationLicense.
            try
            {
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        // Order matters. MIG_LICENSEPACKAGE inserts a placeholder package with
                        // LicensePackageUniqueID -1 before MIG_LICENSE points every license at -1,
                        // with Type 1 and an empty LicenseFileVersion. That placeholder lets the
                        // WITH CHECK foreign key from DamLicense to DamLicensePackage, added in
                        // MigrateTermination, validate the existing rows.
                        try
                        {
                            /* Device情報テーブルデータ移行 */
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_DEVICE);

                            /* Application情報テーブルデータ移行 */
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_APPLICATION);

                            /* LicenseNaciensePackageデータをいったん作成する。（PackageIDカッとのため） */
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_LICENSEPACKAGE);

                            /* Licenseテーブルのデータ移行 */
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_LICENSE);

                            /* アプリケーションライセンステーブルのデータ移行　*/
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_APPLICATIONLICENSE);

                            /* インストール済みアプリケーションのデータ移行　*/
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_INSTALLEDAPPLICATION);

                            /* 補正機能　*/
                            this.migrateDeviceSerialNo(trn);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();

                            // Any failure, including one in migrateDeviceSerialNo, undoes every
                            // copy made in this call. Nothing here writes DamSetting, so the
                            // version row stays as MigrateBeginning left it.
                            throw;
                        }
                    }
                }
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                // This method has no SrvcException clause, so a SrvcException raised during the
                // copies is wrapped as SrvcGeneralException by the next handler.
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateData,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateData,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// Taskテーブルデータの移行
        /// </summary>
        public void MigrateTask()
        {
            // Copies task and task-log rows into their new tables in one transaction, then remaps
            // two result codes. MIG_TASK_TARGET_APPLICATION_WITH_LICENSE takes TaskTargetDeviceID
            // from the old DamTask_TargetDevice. That matches DamTask_TargetDevice_v2 only because
            // MIG_TASK_TARGET_DEVICE copied those IDs unchanged under IDENTITY_INSERT.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            // MIG_TASKLOG sets TargetAllApplication to 'false' and TargetType and BackupTargetType
            // to 0 for every log. MIG_TASKLOG_DEVICE keeps TaskLogDeviceID under IDENTITY_INSERT
            // and stores an empty IPv6Address.
            try
            {
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        // MIG_TASK_TARGET_APPLICATION_WITH_LICENSE uses an INNER JOIN on
                        // TaskUnitID, so a target device with no DamTask_UnitDetail row gets no
                        // license rows. Every joined row is stored with LicenseSelectFlag 'True'.
                        try
                        {
                            /*Appのタスク移行（Nightly 20111005）*/
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_TASK_TARGET_APPLICATION);

                            /*Deviceのタスク移行（Nightly 20111005）*/
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_TASK_TARGET_DEVICE);

                            /*Applicationwithlicenseの移行（Nightly 20111005）*/
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_TASK_TARGET_APPLICATION_WITH_LICENSE);

                            /*Installの移行（Nightly 20111005）*/
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_TASK_INSTALL);                            
                                                                                    
                            /*Notificationaddressの移行（Nightly 20111005）*/
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_TASK_NOTIFICATIONADDRESS);
                                                        
                            /*Logの移行（Nightly 20111005）*/
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_TASKLOG);

                            /*Logのデバイスの移行（Nightly 20111005）*/
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_TASKLOG_DEVICE);

                            /*Logのデバイスのデータの変更（Nightly 20111005）*/
                            SqlParameter[] Params = new SqlParameter[] 
                            {
                                new SqlParameter(SQL_PFX + COL_RESULT, SqlDbType.Int)
                            };
                            // The parameter is declared as Int but given a string value; SQL
                            // Server converts it. Rows whose Result is 23 are remapped to
                            // NG.
                            Params[0].Value = ((int)TaskLogResult.NG).ToString();
                            // Must follow MIG_TASKLOG_DEVICE, because the UPDATE targets
                            // DamTaskLog_Device_v2 and finds no rows before that copy has run.
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                UPDATE_TASKLOG_DEVICE,
                                Params);

                            /*Logのメール通知先の移行（Nightly 20111005）*/
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_TASKLOG_NOTIFICATIONADDRESS);

                            /*Logのアプリケーションの移行（Nightly 20111005）*/
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_TASKLOG_APPLICATION);

                            /*Logのアプリケーションのデータの変更（Nightly 20111005）*/
                            SqlParameter[] Params2 = new SqlParameter[] {
                                new SqlParameter(SQL_PFX + COL_RESULT, SqlDbType.Int)
                            };
                            // Rows whose Result is 22 are remapped to TaskLogResult.NG.
                            Params2[0].Value = ((int)TaskLogResult.NG).ToString();
                            // Must follow MIG_TASKLOG_APPLICATION for the same reason. That copy
                            // joins DamTaskLog_Device to DamTaskLog_Detail on TaskLogID and
                            // DeviceID, then to DamTaskLog_ExecutedTarget on TaskLogDetailID.
                            // Executed targets with no matching device row are therefore not
                            // copied, and PackageUniqueID is set to 0.
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                UPDATE_TASKLOG_APPLICATION,
                                Params2);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();

                            // A failure in any statement rolls back the whole task migration. Rows
                            // copied by an earlier MigrateData call were committed in their own
                            // transaction and stay.
                            throw;
                        }
                    }
                }
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                // Reported under ApiCode.Installer.MigrateTask. As in MigrateData, there is no
                // SrvcException clause ahead of this one.
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateTask,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateTask,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 移行の処理終了
        /// </summary>
        public void MigrateTermination()
        {
            // Finishes the _v2 upgrade in one transaction, in an order where each step depends on
            // the one before. It saves SMS authentication data, drops old tables by script,
            // renames the _v2 tables to their final names, adds primary keys and then foreign
            // keys, rebuilds stored procedures, and records Success.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            /* Sql文ファイルパスリスト(アップグレード後の.sql) */
            ArrayList wkSqlFilePathList = null;

            try
            {                
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        // DeviceAuthSms and AuthenticationSetting are not given trn. They run
                        // before the drop script, while the schema is still as MigrateData and
                        // MigrateTask left it. An empty list from GetAuthInfo saves nothing.
                        try
                        {
                            /* 認証用[Deviceのデータ取得] */
                            DeviceAuthSms auth = new DeviceAuthSms();
                            
                            List<SmsAuthInfo> smsAuthInfoList = auth.GetAuthInfo();

                            /* 認証用[認証情報のデータ保存] */
                            AuthenticationSetting<SmsAuthInfo> setting
                                = new AuthenticationSetting<SmsAuthInfo>();
                            
                            foreach (var smsAuthInfo in smsAuthInfoList)
                            {
                                //スマートフォン認証のデータ保存
                                setting.SetAuthInfo(smsAuthInfo);
                            }

                            /* 古いテーブルを削除する */
                            wkSqlFilePathList = new ArrayList();
                            // The drop script runs before RENAME because sp_rename fails when the
                            // new name is already taken by another object. RENAME then gives each
                            // _v2 table its final name, for example DamLicense_v2 becomes
                            // DamLicense.
                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_DELETE_OLD_TABLE));


                            // SQLファイルを実行する 
                            this.sqlScriptExecuter(wkSqlFilePathList,
                                                        trn);

                            /*テーブルの名前変更 */
                            SqlHelper.ExecuteNonQuery(
                                        trn,
                                        CommandType.Text,
                                        RENAME);

                            /* テーブルの主キー設定 */
                            SqlHelper.ExecuteNonQuery(
                                        trn,
                                        CommandType.Text,
                                        SET_PK);

                            /* テーブルの外部キー設定 */
                            SqlHelper.ExecuteNonQuery(
                                        trn,
                                        CommandType.Text,
                                        SET_FK);

                            /* 再度DBを構築する */
                            wkSqlFilePathList = new ArrayList();
                            // SET_PK and SET_FK run after RENAME because they name the final
                            // tables. Primary keys come first because a foreign key needs a
                            // primary key or unique constraint on the columns it references; for
                            // example, FK_DamLicense_DamLicensePackage needs PK_DamLicensePackage.
                            // Procedures are created last, when every table has its final name.
                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_CREATE_STOREDPROCEDURE));


                            // SQLファイルを実行する 
                            this.sqlScriptExecuter(wkSqlFilePathList,
                                                        trn);
                            
                            /* 移行後バージョン情報を設定、ステータスは「正常」 */
                            PluginVersion version = new PluginVersion();
                            // The same version number is written as Success, which marks the
                            // migration that began in MigrateBeginning as finished.
                            version.Version = Definition.INSTALL_VERSION_V110;
                            version.Status = PluginStatus.Success;
                            this.setPluginVersion(version, trn);
                            
                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();

                            // Rolling back here also undoes the renames and key changes, since
                            // they all ran on trn. The authentication data saved above was not
                            // written through trn.
                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                // SrvcException from setPluginVersion or from the authentication classes passes
                // through unchanged.
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateTermination,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateTermination,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 移行エラー時の処理
        /// </summary>
        public void MigrateErrorProcess()
        {
            // Recovery step for the _v2 path. In its own transaction it runs only the
            // delete-temp-table script. Rows committed by earlier MigrateData or MigrateTask calls
            // are not addressed here.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            /* Sql文ファイルパスリスト */
            ArrayList wkSqlFilePathList = null;

            try
            {
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            /* 一時テーブルを削除する */
                            wkSqlFilePathList = new ArrayList();
                            // The error path only drops the temp tables. It leaves the version row
                            // as it is, so it still reads Install.
                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_DELETE_TEMP_TABLE));


                            // SQLファイルを実行する 
                            this.sqlScriptExecuter(wkSqlFilePathList,
                                                        trn);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();

                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                // Errors are reported under ApiCode.Installer.MigrateTask, not a code for this
                // step.
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateTask,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateTask,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }




        #region アップグレード用(DAM1.1.0)

        #region 開始→処理→終了→エラー処理

        /// <summary>
        /// 移行の処理開始（20111007 DAM1.1.0）
        /// </summary>
        public void MigrateBeginning_from110()
        {
            // Start of the upgrade to INSTALL_VERSION_V200. In one transaction it runs the V200
            // delete-temp-table script and then the V200 create-temp-table script, and then writes
            // the version row.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            ArrayList sqlFilePathList = new ArrayList();

            try
            {
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            sqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_DELETE_TEMP_TABLE_V200));

                            sqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_CREATE_TEMP_TABLE_V200));

                            // Both scripts run on trn in list order. A failing batch in either one
                            // rolls back both scripts together with the Install row written below.
                            this.sqlScriptExecuter(sqlFilePathList, trn);                            

                            /* 移行前バージョン情報を設定、ステータスは「インストール中」 */
                            PluginVersion version = new PluginVersion();
                            // Migration starts at version V200 with status Install.
                            // MigrateTermination_from110 later sets Success.
                            version.Version = Definition.INSTALL_VERSION_V200;
                            version.Status = PluginStatus.Install;
                            this.setPluginVersion(version, trn);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            //ロールバックする
                            trn.Rollback();

                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateBeginning_from110,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateBeginning_from110,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// アップグレードテーブルデータの移行（20111007 DAM1.1.0）
        /// </summary>
        public void MigrateData_from110()
        {
            // Copies devices, applications and task logs into the _v200 tables in one transaction.
            // Devices keep IsWLS but get IsEagle and IsLEA 'False' and EagleSupportServices 0.
            // Applications get SettingDataFileUniqueID 0 and ServletURL NULL under
            // IDENTITY_INSERT. Task logs get TargetType 0, DistributeType 0 and CheckVersion
            // 'True'.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            try
            {
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            /* Device情報テーブルデータ移行（20111012 DAM1.1.0） */
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_DEVICE_V200);

                            /* Application情報テーブルデータ移行（20111012 DAM1.1.0） */
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_APPLICATION_V200); 

                             /* Taskテーブルデータ移行（20111012 DAM1.1.0） */
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_TASKLOG_V200);                             

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();
                            // Rollback undoes all three copies. Nothing here writes DamSetting, so
                            // the version stays as MigrateBeginning_from110 left it.
                            throw;                            
                        }
                    }
                }
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateData_from110,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateData_from110,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 移行の処理終了（20111012 DAM1.1.0）
        /// </summary>
        public void MigrateTermination_from110()
        {
            // Uses the same finishing order as MigrateTermination, but for the _v200 tables and
            // without the authentication step. It drops old tables by script, renames five tables,
            // adds primary keys, then foreign keys, rebuilds procedures and writes V200 Success.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            /* Sql文ファイルパスリスト(アップグレード後の.sql) */
            ArrayList wkSqlFilePathList = null;

            try
            {                
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            /* 古いテーブルを削除する */
                            wkSqlFilePathList = new ArrayList();
                            // SET_FK_V200 also re-adds keys on tables that are not renamed, such
                            // as DamApplicationEulaLink and DamInstalledApplication, pointing them
                            // at the renamed DamApplication and DamDevice.
                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_DELETE_OLD_TABLE_V200));


                            // SQLファイルを実行する 
                            this.sqlScriptExecuter(wkSqlFilePathList,
                                                        trn);

                            /*テーブルの名前変更（20111012 DAM1.1.0） */
                            SqlHelper.ExecuteNonQuery(
                                        trn,
                                        CommandType.Text,
                                        RENAME_V200);

                            /* テーブルの主キー設定（20111012 DAM1.1.0） */
                            SqlHelper.ExecuteNonQuery(
                                        trn,
                                        CommandType.Text,
                                        SET_PK_V200);

                            /* テーブルの外部キー設定（20111012 DAM1.1.0） */
                            SqlHelper.ExecuteNonQuery(
                                        trn,
                                        CommandType.Text,
                                        SET_FK_V200);

                            /* 再度DBを構築する */
                            wkSqlFilePathList = new ArrayList();
                            // SET_PK_V200 creates PK_DamLEAInfo and PK_DamBackupInfo before
                            // SET_FK_V200 adds FK_DamLEA_DamLEAInfo and
                            // FK_DamLEAInfo_DamBackupInfo, which depend on them. The V200
                            // procedure script then runs against the renamed tables.
                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_CREATE_STOREDPROCEDURE_V200));


                            // SQLファイルを実行する 
                            this.sqlScriptExecuter(wkSqlFilePathList,
                                                        trn);
                            
                            /* 移行後バージョン情報を設定、ステータスは「正常」 */
                            PluginVersion version = new PluginVersion();
                            // The same V200 number that MigrateBeginning_from110 wrote with
                            // Install. Only the status changes.
                            version.Version = Definition.INSTALL_VERSION_V200;
                            version.Status = PluginStatus.Success;
                            // Written on trn just before Commit, so Success is recorded only if
                            // every earlier step in this call succeeded.
                            this.setPluginVersion(version, trn);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();

                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateTermination_from110,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateTermination_from110,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 移行エラー時の処理（20111012 DAM1.1.0）
        /// </summary>
        public void MigrateErrorProcess_from110()
        {
            // Recovery for the V200 path. It runs only the V200 delete-temp-table script in its
            // own transaction and leaves DamSetting unchanged.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            /* Sql文ファイルパスリスト */
            ArrayList wkSqlFilePathList = null;

            try
            {
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            /* 一時テーブルを削除する */
                            wkSqlFilePathList = new ArrayList();
                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_DELETE_TEMP_TABLE_V200));


                            // SQLファイルを実行する 
                            this.sqlScriptExecuter(wkSqlFilePathList,
                                                        trn);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();

                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateErrorProcess_from110,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateErrorProcess_from110,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }
        #endregion
        #endregion            

        #region アップグレード用(DAM1.1.1)

        #region 開始→処理→終了→エラー処理

        /// <summary>
        /// 移行の処理開始（DAM1.1.1）
        /// </summary>
        public void MigrateBeginning_from200()
        {
            // Start of the upgrade to INSTALL_VERSION_V201. In one transaction it runs the V201
            // delete-temp-table and create-temp-table scripts in that order, then writes the
            // version row.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            ArrayList sqlFilePathList = new ArrayList();

            try
            {
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            sqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_DELETE_TEMP_TABLE_V201));

                            sqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_CREATE_TEMP_TABLE_V201));

                            // Both scripts and the Install row share trn, so they are committed or
                            // discarded together.
                            this.sqlScriptExecuter(sqlFilePathList, trn);                            


                            /* 移行前バージョン情報を設定、ステータスは「インストール中」 */
                            PluginVersion version = new PluginVersion();
                            // Version V201 is marked Install until MigrateTermination_from200
                            // commits.
                            version.Version = Definition.INSTALL_VERSION_V201;
                            version.Status = PluginStatus.Install;
                            this.setPluginVersion(version, trn);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            //ロールバックする
                            trn.Rollback();

                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateBeginning_from200,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateBeginning_from200,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// アップグレードテーブルデータの移行（DAM1.1.1）
        /// </summary>
        public void MigrateData_from200()
        {
            // A single copy in its own transaction. Every DamApplicationLicense row goes to
            // DamApplicationLicense_v201 with EncryptType 0; all other columns are copied
            // unchanged.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            try
            {
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            /* アプリケーションライセンステーブルのデータ移行（DAM1.1.1） */
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_APPLICATIONLICENSE_V201);


                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();
                            // Rollback leaves DamApplicationLicense_v201 as it was before this
                            // call. DamSetting is not written here.
                            throw;
                        }
                    }
                }
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateData_from200,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateData_from200,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 移行の処理終了（DAM1.1.1）
        /// </summary>
        public void MigrateTermination_from200()
        {
            // Finishing step for V201. It drops old tables by script, renames
            // DamApplicationLicense_v201, re-adds its foreign key to DamLicense, rebuilds
            // procedures and writes Success. There is no primary-key step here, and the referenced
            // table DamLicense is not renamed.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            /* Sql文ファイルパスリスト(アップグレード後の.sql) */
            ArrayList wkSqlFilePathList = null;

            try
            {                
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            /* 古いテーブルを削除する */
                            wkSqlFilePathList = new ArrayList();
                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_DELETE_OLD_TABLE_V201));


                            // SQLファイルを実行する 
                            this.sqlScriptExecuter(wkSqlFilePathList,
                                                        trn);

                            /*テーブルの名前変更（ DAM1.1.1） */
                            SqlHelper.ExecuteNonQuery(
                                        trn,
                                        CommandType.Text,
                                        RENAME_V201);

                            /* テーブルの外部キー設定（DAM1.1.1） */
                            SqlHelper.ExecuteNonQuery(
                                        trn,
                                        CommandType.Text,
                                        SET_FK_V201);


                            /* 再度DBを構築する */
                            wkSqlFilePathList = new ArrayList();
                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_CREATE_STOREDPROCEDURE_V201));


                            // SQLファイルを実行する 
                            this.sqlScriptExecuter(wkSqlFilePathList,
                                                        trn);

                            /* 移行後バージョン情報を設定、ステータスは「正常」 */
                            PluginVersion version = new PluginVersion();
                            // The same V201 number that MigrateBeginning_from200 wrote with
                            // Install. Only the status changes to Success.
                            version.Version = Definition.INSTALL_VERSION_V201;
                            version.Status = PluginStatus.Success;
                            this.setPluginVersion(version, trn);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();

                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateTermination_from200,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateTermination_from200,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 移行エラー時の処理（DAM1.1.1）
        /// </summary>
        public void MigrateErrorProcess_from200()
        {
            // Recovery for the V201 path. It runs only the V201 delete-temp-table script in its
            // own transaction and leaves DamSetting unchanged.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            /* Sql文ファイルパスリスト */
            ArrayList wkSqlFilePathList = null;

            try
            {
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            /* 一時テーブルを削除する（DAM1.1.1） */
                            wkSqlFilePathList = new ArrayList();
                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_DELETE_TEMP_TABLE_V201));


                            // SQLファイルを実行する 
                            this.sqlScriptExecuter(wkSqlFilePathList,
                                                        trn);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();

                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateErrorProcess_from200,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateErrorProcess_from200,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }
         #endregion
        #endregion            

        #region アップグレード用(DAM1.2.0)

        #region 開始→処理→終了→エラー処理
        /// <summary>
        /// 移行の処理開始
        /// </summary>
        public void MigrateBeginning_from201()
        {
            // Start of the upgrade to INSTALL_VERSION_V202. In one transaction it runs the V202
            // delete-temp-table and create-temp-table scripts in that order, then writes the
            // version row.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            ArrayList sqlFilePathList = new ArrayList();

            try
            {
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    // トランザクションを作成する 
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            sqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_DELETE_TEMP_TABLE_V202));

                            sqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_CREATE_TEMP_TABLE_V202));

                            // Both scripts and the Install row share trn, so a failing batch
                            // leaves neither temp tables nor the Install row behind.
                            this.sqlScriptExecuter(sqlFilePathList, trn);


                            /* 移行前バージョン情報を設定、ステータスは「インストール中」 */
                            PluginVersion version = new PluginVersion();
                            // Version V202 is marked Install until MigrateTermination_from201
                            // commits.
                            version.Version = Definition.INSTALL_VERSION_V202;
                            version.Status = PluginStatus.Install;
                            this.setPluginVersion(version, trn);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            //ロールバックする
                            trn.Rollback();

                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateBeginning_from201,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateBeginning_from201,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// アップグレードテーブルデータ移行（DAM1.2.0）
        /// </summary>
        public void MigrateData_from201()
        {
            // Copies task backup targets into DamTask_TargetBackupData_v202 with
            // TargetAllApplication 'True' for every row. It then updates DamTaskLog in place,
            // setting TargetAllApplication to 'True' where TaskType is 8. That second statement
            // changes the live table rather than a _v copy, so only this transaction's rollback
            // undoes it.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            try
            {
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            // Settingデータ移行（Task情報のターゲットデータ）
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_DAMTASK_TARGETBACKUPDATA_V202);

                            //Taskログ移行                         
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_DAMTASKLOG);
                                                        
                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();
                            // Rolling back reverts both the copy and the in-place DamTaskLog
                            // update.
                            throw;
                        }
                    }
                }
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateData_from201,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateData_from201,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 移行の処理終了（DAM1.2.0）
        /// </summary>
        public void MigrateTermination_from201()
        {
            // Finishing step for V202. It drops old tables by script and renames
            // DamTask_TargetBackupData_v202. SET_FK_V202 then adds keys from
            // DamTask_TargetApplicationID and DamTaskLog_DistributeTarget and re-adds the key from
            // DamTask_TargetBackupData to DamTask. Procedures are rebuilt and Success is written.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            /* Sql文ファイルパスリスト(アップグレード後の.sql) */
            ArrayList wkSqlFilePathList = null;

            try
            {
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            /* 古いテーブルを削除する */
                            wkSqlFilePathList = new ArrayList();
                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_DELETE_OLD_TABLE_V202));


                            // SQLファイルを実行する 
                            this.sqlScriptExecuter(wkSqlFilePathList,
                                                        trn);

                            /*テーブルの名前変更 */
                            SqlHelper.ExecuteNonQuery(
                                        trn,
                                        CommandType.Text,
                                        RENAME_V202);

                            /* テーブルの外部キー設定 */
                            SqlHelper.ExecuteNonQuery(
                                        trn,
                                        CommandType.Text,
                                        SET_FK_V202);


                            /* 再度DBを構築する */
                            wkSqlFilePathList = new ArrayList();
                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_CREATE_STOREDPROCEDURE_V202));

                            // SQLファイルを実行する 
                            this.sqlScriptExecuter(wkSqlFilePathList,
                                                        trn);

                            /* 移行後バージョン情報を設定、ステータスは「正常」 */
                            PluginVersion version = new PluginVersion();
                            // The same V202 number that MigrateBeginning_from201 wrote with
                            // Install. Only the status changes to Success.
                            version.Version = Definition.INSTALL_VERSION_V202;
                            version.Status = PluginStatus.Success;
                            this.setPluginVersion(version, trn);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();

                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateTermination_from201,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateTermination_from201,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 移行エラー時の処理（DAM1.2.0）
        /// </summary>
        public void MigrateErrorProcess_from201()
        {
            // Recovery for the V202 path. It runs only the V202 delete-temp-table script in its
            // own transaction and leaves DamSetting unchanged.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            /* Sql文ファイルパスリスト */
            ArrayList wkSqlFilePathList = null;

            try
            {
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            /* 一時テーブルを削除する */
                            wkSqlFilePathList = new ArrayList();
                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_DELETE_TEMP_TABLE_V202));


                            // SQLファイルを実行する 
                            this.sqlScriptExecuter(wkSqlFilePathList,
                                                        trn);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();

                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateErrorProcess_from201,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateErrorProcess_from201,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        #endregion
        #endregion            

        #region UPDATA用(DAM2.0.3)

        #region 処理→エラー処理

        /// <summary>
        /// アップグレードテーブルデータ移行（DAM2.0.3）
        /// </summary>
        public void MigrateData_from202()
        {
            // The whole V203 update runs in one transaction. The V203 delete-old-table and
            // create-temp-table scripts run from one list, followed by the version row. Unlike the
            // other paths there is no separate copy, rename or key step.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            /* Sql文ファイルパスリスト */
            ArrayList wkSqlFilePathList = null;

            try
            {
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            /* 古いテーブルを削除し、新しいテーブルを作成する */
                            wkSqlFilePathList = new ArrayList();
                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_DELETE_OLD_TABLE_V203));

                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_CREATE_TEMP_TABLE_V203));

                            // SQLファイルを実行する 
                            this.sqlScriptExecuter(wkSqlFilePathList,
                                                        trn);

                            /* 移行後バージョン情報を設定、ステータスは「正常」 */
                            PluginVersion version = new PluginVersion();
                            // Version 2.0.3 is written straight as Success; this path has no
                            // Install phase.
                            version.Version = Definition.INSTALL_VERSION_V203;
                            version.Status = PluginStatus.Success;
                            this.setPluginVersion(version, trn);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();

                            // A failure in either script or in setPluginVersion rolls everything
                            // back, so the version row keeps its previous value.
                            throw;
                        }
                    }
                }
            }
            catch (SqlException sqle)
            {
                // This method has no SrvcException clause. A wrapped exception from
                // setPluginVersion is not a SqlException, so catch (Exception) wraps it again as
                // SrvcGeneralException.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateData_from202,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateData_from202,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 移行エラー時の処理（DAM2.0.3）
        /// </summary>
        public void MigrateErrorProcess_from202()
        {
            // Recovery for the V203 update works differently from the others. Instead of dropping
            // temp tables, it runs the V203 stored-procedure script in its own transaction.
            // DamSetting is not changed.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            /* Sql文ファイルパスリスト */
            ArrayList wkSqlFilePathList = null;

            try
            {
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            /* ストアドプロシージャを構築する */
                            wkSqlFilePathList = new ArrayList();
                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_CREATE_STOREDPROCEDURE_V203));

                            // SQLファイルを実行する 
                            this.sqlScriptExecuter(wkSqlFilePathList,
                                                        trn);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();

                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateErrorProcess_from202,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateErrorProcess_from202,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #region 開始→処理→終了→エラー処理

        /// <summary>
        /// アップグレード時に「認証情報保存」
        /// データを取得する
        /// </summary>
        /// <returns>取得した認証情報のリスト</returns>
        public List<DeviceAuthentication> GetUseNowAuthModelList()
        {
            // Reads every row of DamUseNowAuthentication into DeviceAuthentication objects and
            // returns an empty list when the table does not exist. It opens its own connections
            // and uses no transaction.
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                List<DeviceAuthentication> dataList = new List<DeviceAuthentication>();

                // The existence of the table is checked against sysobjects before the SELECT
                // below runs.
                bool tableExists;
                using (SqlDataReader chkReader = SqlHelper.ExecuteReader(
                                            SqlHelper.SQL_CONNECTION_NAME,
                                            CommandType.Text,
                                            string.Format(
                                                Installer.SELECT_EXIST_TABLE,
                                                Installer.TABLENAME_DAMAUTH),
                                            null))
                {
                    // Read returns true only when sysobjects has a user table with that name. This
                    // reader is closed before the SELECT opens another.
                    tableExists = chkReader.Read();
                }

                /* テーブルは存在したら認証情報を取得する */
                if (tableExists)
                {
                    // SELECT * works with any column order because each value is fetched by name
                    // through GetOrdinal. UserID and DeviceID are read as 64-bit integers and
                    // UseNowAuthType as a 32-bit integer.
                    string sqlSelectAll
                        = string.Format(
                                Installer.SQL_SELECT_TABLE,
                                Installer.TABLENAME_DAMAUTH);

                    using (SqlDataReader reader = SqlHelper.ExecuteReader(
                                                SqlHelper.SQL_CONNECTION_NAME,
                                                CommandType.Text,
                                                sqlSelectAll,
                                                null))
                    {
                        while (reader.Read())
                        {
                            DeviceAuthentication devAuth = new DeviceAuthentication();

                            devAuth.UserID
                                = reader.GetInt64(
                                        reader.GetOrdinal(
                                            Installer.COL_SETTING_USERID));
                            
                            devAuth.DeviceID
                                = reader.GetInt64(
                                        reader.GetOrdinal(
                                            Installer.COL_SETTING_DEVICEID));

                            int intAuthType
                                = reader.GetInt32(
                                        reader.GetOrdinal(
                                            Installer.COL_SETTING_AUTHTYPE));

                                /* 全てのstatusの定義範囲内か状態チェック */
                            if (Enum.IsDefined(typeof(WlsAuthType), intAuthType))
                            {
                                // An unknown authentication type becomes WlsAuthType.Unknown instead
                                // of failing.
                                devAuth.UseNowAuthType
                                    = (WlsAuthType)intAuthType;
                            }
                            else
                            {
                                devAuth.UseNowAuthType
                                    = WlsAuthType.Unknown;
                            }

                            // Rows are added in the order the reader returns them. No sorting or
                            // duplicate check is applied.
                            dataList.Add(devAuth);
                        }
                    }
                }

                // The result is an empty list, never null, when the table is absent or has no
                // rows.
                return dataList;
            }    
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR
                                    , SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.Installer.GetUseNowAuthModelList,
                            Installer.ERR_MSG_DATABASE,
                            sqle);      
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR
                                    , SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                            ModuleErrId.SqlServerDal,
                            ApiCode.Installer.GetUseNowAuthModelList,
                            Installer.ERR_GENERAL,
                            e);            
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }        
        }

        #endregion

        #region 開始→処理→終了→エラー処理

        /// <summary>
        /// 移行の処理開始（DAM2.0.4）
        /// </summary>
        public void MigrateBeginning_from203()
        {
            // Start of the upgrade to INSTALL_VERSION_V204. In one transaction it runs the V204
            // delete-temp-table and create-temp-table scripts in that order, then writes the
            // version row.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            ArrayList sqlFilePathList = new ArrayList();

            try
            {
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            sqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_DELETE_TEMP_TABLE_V204));

                            sqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_CREATE_TEMP_TABLE_V204));

                            // Both scripts and the Install row share trn, so they are committed or
                            // discarded together.
                            this.sqlScriptExecuter(sqlFilePathList, trn);


                            /* 移行前バージョン情報を設定、ステータスは「インストール中」 */
                            PluginVersion version = new PluginVersion();
                            // Version V204 is marked Install until MigrateTermination_from203
                            // commits.
                            version.Version = Definition.INSTALL_VERSION_V204;
                            version.Status = PluginStatus.Install;
                            this.setPluginVersion(version, trn);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            //ロールバックする
                            trn.Rollback();

                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateBeginning_from203,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateBeginning_from203,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }


        /// <summary>
        /// アップグレードテーブルデータ移行 DAM2.0.4
        /// </summary>
        public void MigrateData_from203()
        {
            // Copies DamApplicationLicense and DamInstalledApplication into their _v204 tables in
            // one transaction. ContractEndDate is NULL for every row, and all other columns are
            // copied unchanged.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            try
            {
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            // ライセンス情報移行（契約終了日アップグレード実施） 
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_DAMAPPLICATIONLICENSE_V204);

                            // アプリケーション情報移行                     
                            SqlHelper.ExecuteNonQuery(
                                trn,
                                CommandType.Text,
                                MIG_DAMINSTALLEDAPPLICATION_V204);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();
                            // Rollback undoes both copies. DamSetting is not written here.
                            throw;
                        }
                    }
                }
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateData_from203,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateData_from203,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 移行の処理終了 DAM2.0.4
        /// </summary>
        public void MigrateTermination_from203()
        {
            // Finishing step for V204. It drops old tables by script, renames the two _v204
            // tables, and re-adds the foreign keys from DamApplicationLicense to DamLicense and
            // from DamInstalledApplication to DamDevice. Procedures are rebuilt and Success is
            // written; there is no primary-key step.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            /* Sql文ファイルパスリスト(アップグレード後の.sql) */
            ArrayList wkSqlFilePathList = null;

            try
            {
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            /* 古いテーブルを削除する（DAM2.0.4） */
                            wkSqlFilePathList = new ArrayList();
                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_DELETE_OLD_TABLE_V204));


                            // SQLファイルを実行する 
                            this.sqlScriptExecuter(wkSqlFilePathList,
                                                        trn);

                            /*テーブルの名前変更（DAM2.0.4） */
                            SqlHelper.ExecuteNonQuery(
                                        trn,
                                        CommandType.Text,
                                        RENAME_V204);

                            /* テーブルの外部キー設定（DAM2.0.4） */
                            SqlHelper.ExecuteNonQuery(
                                        trn,
                                        CommandType.Text,
                                        SET_FK_V204);


                            /* 再度DBを構築する */
                            wkSqlFilePathList = new ArrayList();
                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_CREATE_STOREDPROCEDURE_V204));

                            // SQLファイルを実行する 
                            this.sqlScriptExecuter(wkSqlFilePathList,
                                                        trn);

                            /* 移行後バージョン情報を設定、ステータスは「正常」 */
                            PluginVersion version = new PluginVersion();
                            // The version is written as Success in the same transaction as the
                            // rename and the keys.
                            version.Version = Definition.INSTALL_VERSION_V204;
                            version.Status = PluginStatus.Success;
                            this.setPluginVersion(version, trn);
                                                        
                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();

                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateTermination_from203,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateTermination_from203,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// 移行エラー時の処理 DAM2.0.4
        /// </summary>
        public void MigrateErrorProcess_from203()
        {
            // Recovery for the V204 path. It runs only the V204 delete-temp-table script in its
            // own transaction and leaves DamSetting unchanged.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            /* Sql文ファイルパスリスト */
            ArrayList wkSqlFilePathList = null;

            try
            {
                /* DB接続を開く */
                using (SqlConnectionFacade conn = SqlHelper.OpenConnection(SqlHelper.SQL_CONNECTION_NAME))
                {
                    /* トランザクションを作成する */
                    using (SqlTransaction trn = conn.BeginTransaction())
                    {
                        try
                        {
                            /* 一時テーブルを削除する（DAM2.0.4） */
                            wkSqlFilePathList = new ArrayList();
                            wkSqlFilePathList
                                .Add(Path.Combine(
                                    this.getDirectoryPath(),
                                    Definition.FILE_SQL_DELETE_TEMP_TABLE_V204));


                            // SQLファイルを実行する 
                            this.sqlScriptExecuter(wkSqlFilePathList,
                                                        trn);

                            // コミットする
                            trn.Commit();
                        }
                        catch (Exception)
                        {
                            /* エラーだったら、ロールバック */
                            trn.Rollback();

                            throw;
                        }
                    }
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (SqlException sqle)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(sqle));

                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateErrorProcess_from203,
                        ERR_MSG_DATABASE,
                        sqle);
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERR, SrvcTrace.ErrorString(e));

                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.Installer.MigrateErrorProcess_from203,
                        ERR_GENERAL,
                        e);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        #endregion

        #endregion
        #region 補正機能追加用

        /// <summary>
        /// 補正機能追加用
        /// </summary>
        /// <param name="i_tran"></param>
        private void migrateDeviceSerialNo(SqlTransaction i_tran)
        {
            // Splits each license's comma-separated DeviceSerialNo from the old DamLicense into
            // one DamLicenseDeviceLink row per piece. Rows are read through a separate reader on
            // CONNECTION_STRING, outside the transaction, while the inserts go through i_tran.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

            long wkLicenseUniqueID = 0;
            string wkDeviceSerialNo = null;

            using (SqlDataReader reader
                     = SqlHelper.ExecuteReader(
                                    CONNECTION_STRING
                                    , CommandType.Text
                                    , Installer.GET_SERIALNO
                                    , null))
            {
                while (reader.Read())
                {
                    // Reset for every row, so a NULL serial number is detected here instead of the
                    // previous row's value being reused.
                    wkDeviceSerialNo = null;

                    if (!reader.IsDBNull(
                            reader.GetOrdinal(COL_LICENSEUNIQUEID)))
                    {
                        wkLicenseUniqueID
                            = reader.GetInt64(
                                reader.GetOrdinal(
                                    COL_LICENSEUNIQUEID));
                    }

                    if (!reader.IsDBNull(
                            reader.GetOrdinal(COL_DEVICESERIALNO)))
                    {
                        wkDeviceSerialNo
                            = reader.GetString(
                                    reader.GetOrdinal(
                                            COL_DEVICESERIALNO));
                    }

                    if (wkDeviceSerialNo == null)
                    {
                        // A license whose DeviceSerialNo is NULL adds no link rows.
                        continue;
                    }

                    string[] tmp;
                    // Example: LicenseUniqueID 7 with 'A1,B2' gives two inserts, (7, 'A1') and (7,
                    // 'B2'). Pieces are not trimmed, so 'A1, B2' stores ' B2'. A value with no
                    // comma gives one row.
                    tmp = wkDeviceSerialNo.Split(new Char[] { ',' });

                    for (int i = 0; i < tmp.Length; i++)
                    {
                        // A new parameter pair is built for every insert, typed BigInt for the
                        // license ID and NVarChar for the serial piece.
                        SqlParameter[] Params =                  
                        {
                            new SqlParameter(PRM_LICENSEUNIQUEID,SqlDbType.BigInt),
                            new SqlParameter(PRM_DEVICESERIALNO,SqlDbType.NVarChar)
                        };

                        Params[0].Value = wkLicenseUniqueID;
                        Params[1].Value = tmp[i];

                        SqlHelper.ExecuteNonQuery(
                            i_tran,
                            CommandType.Text,
                            Installer.SET_SERIALNO,
                            Params);                        
                    }
                }
            }

            // There is no finally block here, so this exit trace is skipped when an exception
            // leaves the method. MigrateData's handlers log and wrap that exception.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
        }
        #endregion

        #region カレントフォルダ取り

        /// <summary>
        /// カレントフォルダ取
        /// </summary>
        /// <returns>カレントフォルダ</returns>
        private String getDirectoryPath()
        {

            /* 実行中のアセンブリを取り出して,所属ファイルをURI化する */
            Uri uri = new Uri(Assembly.GetExecutingAssembly().CodeBase);

            /* ファイル名を持つパスの部分を取得する */
            return Path.GetDirectoryName(uri.LocalPath);                  
        }
        
        #endregion

        #region SQLファイルを実行処理

        /// <summary>
        /// データベースを構築するのｽｸﾘﾌﾟﾄの実行
        /// </summary>
        /// <param name="i_FilePathes">Sqlスクリプトファイルパスリスト</param>
        /// <param name="i_trn">トランザクション</param>
        /// <returns></returns>

        private void sqlScriptExecuter(ArrayList i_FilePathes, SqlTransaction i_trn)
        {                       

            // Transactional form of SqlScriptExecuter used by every migration step. Each batch
            // ends at a line that is only GO and is sent on i_trn, so the caller can roll back
            // every file together. There is no check for a null list or a blank batch; whatever
            // the buffer holds is passed to SqlHelper.ExecuteNonQuery.
            int idx = 0;

            // Files run in list order, each with its own buffer. Text after a file's last GO line
            // is not sent.
            foreach (object value in i_FilePathes)
            {
                // 参数检查
                if ((value is string)
                    && (!value.Equals(string.Empty)))
                {
                    // script文件读取
                    using (StreamReader sr = new StreamReader((string)value))
                    {
                        String txt;

                        // USE is handled differently from the public method. A line is tested only
                        // when the buffer already holds text. If the upper-cased buffer contains
                        // 'USE ' anywhere, the buffer is cleared and the current line is not
                        // appended.
                        StringBuilder sb = new StringBuilder();

                        // nullが返るまで1行ずつ読む
                        while ((txt = sr.ReadLine()) != null)
                        {
                            // go构文判定
                            if (SQL_GO.Equals(txt.Trim().ToUpper()))
                            {
                                // go构文をまた発行する
                                SqlHelper.ExecuteNonQuery(
                                i_trn
                                , CommandType.Text
                                , sb.ToString()
                                , null);

                                // clear
                                sb.Length = 0;
                            }
                            //-USE構文判定
                            else if (sb.Length != 0
                                    && sb.ToString().ToUpper().IndexOf(
                                            SQL_USE) != -1)
                            {
                                // USE構文の場合、実行なし
                                sb.Length = 0;
                            }
                            else
                            {
                                // --というコメント構文がある場合、コメント部分を取る
                                idx = txt.IndexOf(SQL_COMMENT);
                                // Comments are stripped the same way as in the public method, by
                                // cutting at the first --. A space goes before each kept line, so
                                // 'SELECT a' and 'FROM t' join as ' SELECT a FROM t'.
                                if (idx != -1)
                                {
                                    // コメント部分を取って、残ったsqlを再構築する
                                    txt = txt.Remove(idx);
                                }

                                // 再構築されたsqlに空白という文字を追加
                                sb.Append(SQL_SPACE);
                                // 前のスクリプトファイルの残り文と連接
                                sb.Append(txt);
                            }
                        }
                    }
                }
            }
        }
        #endregion

    }   
}
