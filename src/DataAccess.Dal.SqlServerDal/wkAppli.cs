/*
 * Work area that pairs a task ID with a list of long values and has no behavior of its own.
 */
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// 配布アプリ選択格納ワークエリア
    /// </summary>  
    class wkAppli
    {
        // TaskID
        internal int taskid;
        /// <summary>
        /// Starts as an empty list, so callers can add values without creating one first.
        /// </summary>
        internal List<long> appUIdList = new List<long>();
    }
}
