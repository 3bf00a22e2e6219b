using System;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// SelectData格納ワークエリア
    /// 再配布タスクのみ再配布元タスクから取得するデータを格納する
    /// 名前は取得しないと判断できないためGetDataにしている
    /// v1.1で追加
    /// </summary>  
    class GetData
    {
        // InstallinList
        internal Boolean install;
        // 配布アプリ選択
        internal Boolean appli;
        // TargetDevice
        internal Boolean targetDevice;
        // TargetGroup
        internal Boolean targetGroup;
        // TargetDataBase(Info)
        internal Boolean targetInfo;
        // TargetDataBase(BackupData)
        internal Boolean targetBackupData;
        // TargetDataBase(Type)
        internal Boolean TargetType;
        // DistributeSetting
        internal Boolean distAppID;
    }
}
