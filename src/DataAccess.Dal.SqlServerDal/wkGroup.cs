/*
 * Work area that pairs a task ID with the TargetGroup entries held for that task; it stores data
 * only.
 */
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// TargetGroup格納ワークエリア
    /// </summary>  
    class wkGroup
    {
        // TaskID
        internal int taskid;
        /// <summary>
        /// Starts as an empty list, so callers can append groups without creating it first.
        /// </summary>
        internal List<TargetGroup> grplist = new List<TargetGroup>();
    }
}
