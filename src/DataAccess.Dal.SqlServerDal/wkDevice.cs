/*
 * Work area that pairs a task ID with the TargetDevice entries held for that task; it stores data
 * only.
 */
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// TargetDevice格納ワークエリア
    /// </summary>  
    class wkDevice
    {
        // TaskID
        internal int taskid;
        /// <summary>
        /// Starts as an empty list, so callers can append devices without a null check.
        /// </summary>
        internal List<TargetDevice> devlist = new List<TargetDevice>();
    }
}
