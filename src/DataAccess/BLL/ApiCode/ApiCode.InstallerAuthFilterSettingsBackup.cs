namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApiCode
{
    /// <summary>
    /// Installerのメソッドを掲載
    /// </summary>
    public sealed class Installer
    {
        private Installer() { }

        /// <summary>
        /// CTOR
        /// </summary>
        public static readonly uint CTOR = ClassId.Installer | 0x100;

        /// <summary>
        /// SqlScriptExecuter
        /// </summary>
        public static readonly uint SqlScriptExecuter = ClassId.Installer | 0x200;

        /// <summary>
        /// CheckDataBase
        /// </summary>
        public static readonly uint CheckDataBase = ClassId.Installer | 0x300;

        /// <summary>
        /// GetPluginVersion
        /// </summary>
        public static readonly uint GetPluginVersion = ClassId.Installer | 0x400;

        /// <summary>
        /// SetPluginVersion
        /// </summary>
        public static readonly uint SetPluginVersion = ClassId.Installer | 0x500;

        /// <summary>
        /// MigrateBeginning_from120
        /// </summary>
        public static readonly uint MigrateBeginning = ClassId.Installer | 0x600;

        /// <summary>
        /// MigrateData_from120
        /// </summary>
        public static readonly uint MigrateData = ClassId.Installer | 0x700;

        /// <summary>
        /// MigrateTask_from120
        /// </summary>
        public static readonly uint MigrateTask = ClassId.Installer | 0x800;

        /// <summary>
        /// MigrateTermination_from120
        /// </summary>
        public static readonly uint MigrateTermination = ClassId.Installer | 0x900;

        /// <summary>
        /// MigrateErrorProcess_from120
        /// </summary>
        public static readonly uint MigrateErrorProcess = ClassId.Installer | 0xA00;

        /// <summary>
        /// MigrateBeginning_from110
        /// </summary>
        public static readonly uint MigrateBeginning_from110 = ClassId.Installer | 0xB00;

        /// <summary>
        /// MigrateData_from110
        /// </summary>
        public static readonly uint MigrateData_from110 = ClassId.Installer | 0xC00;

        /// <summary>
        /// MigrateTermination_from110
        /// </summary>
        public static readonly uint MigrateTermination_from110 = ClassId.Installer | 0xD00;

        /// <summary>
        /// MigrateErrorProcess_from110
        /// </summary>
        public static readonly uint MigrateErrorProcess_from110 = ClassId.Installer | 0xE00;

        /// <summary>
        /// MigrateBeginning_from200
        /// </summary>
        public static readonly uint MigrateBeginning_from200 = ClassId.Installer | 0xF00;

        /// <summary>
        /// MigrateData_from200
        /// </summary>
        public static readonly uint MigrateData_from200 = ClassId.Installer | 0x1000;

        /// <summary>
        /// MigrateTermination_from200
        /// </summary>
        public static readonly uint MigrateTermination_from200 = ClassId.Installer | 0x1100;

        /// <summary>
        /// MigrateErrorProcess_from200
        /// </summary>
        public static readonly uint MigrateErrorProcess_from200 = ClassId.Installer | 0x1200;

        /// <summary>
        /// MigrateBeginning_from201
        /// </summary>
        public static readonly uint MigrateBeginning_from201 = ClassId.Installer | 0x1300;

        /// <summary>
        /// MigrateData_from201
        /// </summary>
        public static readonly uint MigrateData_from201 = ClassId.Installer | 0x1400;

        /// <summary>
        /// MigrateTermination_from201
        /// </summary>
        public static readonly uint MigrateTermination_from201 = ClassId.Installer | 0x1500;

        /// <summary>
        /// MigrateErrorProcess_from201
        /// </summary>
        public static readonly uint MigrateErrorProcess_from201 = ClassId.Installer | 0x1600;

        /// <summary>
        /// MigrateData_from202
        /// </summary>
        public static readonly uint MigrateData_from202 = ClassId.Installer | 0x1700;

        /// <summary>
        /// MigrateErrorProcess_from202
        /// </summary>
        public static readonly uint MigrateErrorProcess_from202 = ClassId.Installer | 0x1800;

        /// <summary>
        /// MigrateBeginning_from203
        /// </summary>
        public static readonly uint MigrateBeginning_from203 = ClassId.Installer | 0x1900;

        /// <summary>
        /// MigrateData_from203
        /// </summary>
        public static readonly uint MigrateData_from203 = ClassId.Installer | 0x1A00;

        /// <summary>
        /// MigrateTermination_from203
        /// </summary>
        public static readonly uint MigrateTermination_from203 = ClassId.Installer | 0x1B00;

        /// <summary>
        /// MigrateErrorProcess_from203
        /// </summary>
        public static readonly uint MigrateErrorProcess_from203 = ClassId.Installer | 0x1C00;
    }

    /// <summary>
    /// DeviceAuthenticationのメソッドを掲載
    /// </summary>
    public sealed class DeviceAuthentication
    {
        /// <summary>
        /// The private constructor blocks instances, so the codes are reached only through the
        /// class name. The offsets 0x000100 to 0x000600 are written with six hex digits, but their
        /// value is the same as the three-digit form used in other classes. The leading zeros do
        /// not change the result of the OR with ClassId.DeviceAuthentication.
        /// </summary>
        private DeviceAuthentication() { }

        /// <summary>
        /// Constructer : コンストラクタ
        /// </summary>
        public static readonly uint Constructer = ClassId.DeviceAuthentication | 0x000100;

        /// <summary>
        /// Enum_iDeviceIdList : Device Authentication デバイスID列挙処理
        /// </summary>
        public static readonly uint Enum_iDeviceIdList = ClassId.DeviceAuthentication | 0x000200;

        /// <summary>
        /// iTargetDeviceList : Device Authentication 対象デバイス列挙処理
        /// </summary>
        public static readonly uint Enum_iTargetDeviceList = ClassId.DeviceAuthentication | 0x000300;

        /// <summary>
        /// GetUsing : Device Authentication 認証設定有無取得処理
        /// </summary>
        public static readonly uint GetUsing = ClassId.DeviceAuthentication | 0x000400;

        /// <summary>
        /// Set : Device Authentication 認証設定情報設定処理
        /// </summary>
        public static readonly uint Set = ClassId.DeviceAuthentication | 0x000500;

        /// <summary>
        /// RemoveAuthType : Device Authentication 認証設定情報削除処理
        /// </summary>
        public static readonly uint RemoveAuthType = ClassId.DeviceAuthentication | 0x000600;
    }

    /// <summary>
    /// Filterのメソッドを掲載
    /// </summary>
    public sealed class Filter
    {
        /// <summary>
        /// Instances are blocked, as in the other code classes. The offsets follow the same 0x100
        /// step, starting at 0x000100 for FilterDB. That first slot is kept for the data-access
        /// class itself rather than one query. New filter operations take the next offset,
        /// 0x000600.
        /// </summary>
        private Filter() { }

        /// <summary>
        /// FilterDB : Inventory Filter 検索フィルター情報管理
        /// </summary>
        public static readonly uint FilterDB = ClassId.Filter | 0x000100;

        /// <summary>
        /// EntryFilterInfo : Inventory Filter 検索フィルター情報登録処理
        /// </summary>
        public static readonly uint EntryFilterInfo = ClassId.Filter | 0x000200;

        /// <summary>
        /// GetFilterInfo : Inventory Filter 検索フィルター情報取得処理
        /// </summary>
        public static readonly uint GetFilterInfo = ClassId.Filter | 0x000300;

        /// <summary>
        /// DeleteFilterInfo : Inventory Filter 検索フィルター情報削除処理
        /// </summary>
        public static readonly uint DeleteFilterInfo = ClassId.Filter | 0x000400;

        /// <summary>
        /// UpdateFilterInfo : Inventory Filter 検索フィルター情報更新処理
        /// </summary>
        public static readonly uint UpdateFilterInfo = ClassId.Filter | 0x000500;
    }

    /// <summary>
    /// SettingXmlのメソッドを掲載
    /// </summary>
    public sealed class SettingXml
    {
        /// <summary>
        /// Instances are blocked. Here the offsets start at 0x100 for the constructor. Each of the
        /// other members maps one archive-table operation to its own offset under
        /// ClassId.SettingXml. When a member is added or changed, check its offset against every
        /// other offset in this class.
        /// </summary>
        private SettingXml() { }

        /// <summary>
        /// Constructer
        /// </summary>
        public static readonly uint Constructer = ClassId.SettingXml | 0x100;

        /// <summary>
        /// SetSettingXmlArchiveInfo : Setting Mgt SettingXMLアーカイブ管理テーブルへの情報設定処理
        /// </summary>
        public static readonly uint SetSettingXmlArchiveInfo = ClassId.SettingXml | 0x200;

        /// <summary>
        /// GetSettingXmlArchiveInfo : Setting Mgt SettingXMLアーカイブ管理テーブルからの情報取得処理
        /// </summary>
        public static readonly uint GetSettingXmlArchiveInfo = ClassId.SettingXml | 0x300;

        /// <summary>
        /// RemoveSettingXmlArchiveInfo : Setting Mgt SettingXMLアーカイブ管理テーブルからの情報削除処理
        /// </summary>
        public static readonly uint RemoveSettingXmlArchiveInfo = ClassId.SettingXml | 0x400;
    }

    /// <summary>
    /// Backupのメソッドを掲載
    /// </summary>
    public sealed class Backup
    {
        /// <summary>
        /// Instances are blocked. The offsets run from 0x100 to 0xC00 with no gaps. A new backup
        /// operation should take 0xD00 so that no two backup codes are the same when errors are
        /// reported.
        /// </summary>
        private Backup() { }

        /// <summary>
        /// Constructer
        /// </summary>
        public static readonly uint Constructer = ClassId.Backup | 0x100;

        /// <summary>
        /// GetAllBackupInfo
        /// </summary>
        public static readonly uint GetAllBackupInfo = ClassId.Backup | 0x200;

        /// <summary>
        /// RemoveBackup
        /// </summary>
        public static readonly uint RemoveBackup = ClassId.Backup | 0x300;

        /// <summary>
        /// GetBackupInfo
        /// </summary>
        public static readonly uint GetBackupInfo = ClassId.Backup | 0x400;

        /// <summary>
        /// GetBackup
        /// </summary>
        public static readonly uint GetBackup = ClassId.Backup | 0x500;

        /// <summary>
        /// CheckBackupName
        /// </summary>
        public static readonly uint CheckBackupName = ClassId.Backup | 0x600;

        /// <summary>
        /// AddBackup
        /// </summary>
        public static readonly uint AddBackup = ClassId.Backup | 0x700;

        /// <summary>
        /// SetRetrievedBackup
        /// </summary>
        public static readonly uint SetRetrievedBackup = ClassId.Backup | 0x800;

        /// <summary>
        /// SetAutoDeleteStatus
        /// </summary>
        public static readonly uint SetAutoDeleteStatus = ClassId.Backup | 0x900;

        /// <summary>
        /// GetAutoDeleteStatus
        /// </summary>
        public static readonly uint GetAutoDeleteStatus = ClassId.Backup | 0xA00;

        /// <summary>
        /// EnumBackupInfo
        /// </summary>
        public static readonly uint EnumBackupInfo = ClassId.Backup | 0xB00;

        /// <summary>
        /// CheckLEABackupFile
        /// </summary>
        public static readonly uint CheckLEABackupFile = ClassId.Backup | 0xC00;
    }

    /// <summary>
    /// SettingDataFileのメソッドを掲載
    /// </summary>
    public sealed class SettingDataFile
    {
        /// <summary>
        /// Instances are blocked. Enum and GetSettingDataFileList have the same description but
        /// different offsets, 0x000200 and 0x000300. Traces can therefore tell the two retrieval
        /// paths apart by code even though the text does not.
        /// </summary>
        private SettingDataFile() { }

        /// <summary>
        /// Set : Setting Data File 設定値ファイル情報管理テーブルへの情報設定処理
        /// </summary>
        public static readonly uint Set = ClassId.SettingDataFile | 0x000100;

        /// <summary>
        /// Enum : Setting Data File 設定値ファイル情報管理テーブルからの情報取得処理
        /// </summary>
        public static readonly uint Enum = ClassId.SettingDataFile | 0x000200;

        /// <summary>
        /// GetSettingDataFileList : Setting Data File 設定値ファイル情報管理テーブルからの情報取得処理
        /// </summary>
        public static readonly uint GetSettingDataFileList = ClassId.SettingDataFile | 0x000300;

        /// <summary>
        /// Remove : Setting Data File 設定値ファイル情報管理テーブルからの情報削除処理
        /// </summary>
        public static readonly uint Remove = ClassId.SettingDataFile | 0x000400;
    }
}
