// Stand-in for Selnevel.ManagementConsole.Plugin.Common.SrvcUtil.SrvcUtil of the console (host):
// GetOwnIwemcId is the id under which this console server is listed among the distributed services
// (see ServiceDBAccessor); the stand-in reads it from the appSetting "OwnIwemcId".
using System;
using System.Configuration;
using System.Globalization;

namespace Selnevel.ManagementConsole.Plugin.Common.SrvcUtil
{
    public static partial class SrvcUtil
    {
        public static long GetOwnIwemcId()
        {
            string value = ConfigurationManager.AppSettings["OwnIwemcId"];
            if (string.IsNullOrEmpty(value))
            {
                throw new ConfigurationErrorsException("appSetting OwnIwemcId (id of this server among the distributed services) is not set.");
            }
            return long.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
