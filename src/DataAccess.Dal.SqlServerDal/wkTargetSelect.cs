using System;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// TargetTypeDataBase格納ワークエリア
    /// </summary> 
    class wkTargetSelect
    {
        // TaskID
        internal int taskID;
        // バックアップ種別
        internal BackupType backupType;
        // アプリ
        internal Boolean targetAllApp;
        // バージョンチェック
        internal Boolean checkVersion;
    }
}
