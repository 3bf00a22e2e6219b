using System.Collections.Generic;
using System.Data.SqlClient;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    public partial class ApplicationLicense : IApplicationLicense
    {
        /// <summary>
        /// The licences the filter selects, as EnumLicense lists them. GetLicense passes no
        /// transaction (null), so the list is read on a connection of its own.
        /// </summary>
        private List<License> select(LicenseFilter i_Filter, SqlTransaction i_tran)
        {
            return new List<License>(EnumLicense(i_Filter));
        }
    }
}
