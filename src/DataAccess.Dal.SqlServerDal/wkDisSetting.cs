using System;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// DistributeSettingDataBase格納ワークエリア
    /// </summary>
    class wkDisSetting
    {
        // タスクID
        internal int taskID;
        // ターゲット種別
        internal BackupType targetType;
        // 配布種別ID
        internal DistributeType distributeType;
        // バージョンチェック
        internal Boolean checkVersion = true;
        // 全アプリ対象
        internal Boolean targetAllApp = true;
        // バックアップＩＤ
        internal Int64 backupID;
    }
}
