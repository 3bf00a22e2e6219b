using System;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    /// <summary>
    /// InstallingList格納ワークエリア
    /// </summary>    
    class wkInstall
    {
        // TaskID
        internal int taskid;
        // StartOnInstall
        internal Boolean StartOnInstall;
    }
}
