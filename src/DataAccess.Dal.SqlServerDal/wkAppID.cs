using System;
using System.Collections.Generic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// アプリ一覧（DIR+jar）格納ワークエリア
    /// </summary>
    class wkAppID
    {
        // TaskID
        internal int taskid;
        // 通知依存性アプリ
        internal List<String> confAppIDList = new List<String>();
        // アプリ配布先優先度
        internal List<String> prefAppIDList = new List<String>();
    }
}
