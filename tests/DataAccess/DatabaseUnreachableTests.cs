/*
 * Checks that a refused database connection reaches the task BLL's caller as SrvcDataBaseException
 * with a DbException inside. WithConnectionString swaps the SQL_CONNECTION_NAME string for one
 * call and restores it afterwards, and the test points it at port 1 on the loopback address so the
 * connection fails.
 */
using System.Configuration;
using System.Reflection;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Xunit;
using TaskBll = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.Task;

namespace Valrotro.Dam.Tests.DataAccess
{
    /// <summary>The data layer's answer when the database cannot be reached.</summary>
    public class DatabaseUnreachableTests
    {
        /// <summary>Points the connection string SQL_CONNECTION_NAME elsewhere for the length of a call.</summary>
        private static void WithConnectionString(string i_connectionString, System.Action i_call)
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["SQL_CONNECTION_NAME"];
            FieldInfo readOnly = null;
            // Loaded configuration settings are read-only and refuse a new ConnectionString, so
            // the private bool field whose name contains "readonly" is found and cleared first.
            foreach (FieldInfo field in typeof(ConfigurationElement).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (field.FieldType == typeof(bool) && field.Name.ToLowerInvariant().Contains("readonly"))
                {
                    readOnly = field;
                }
            }
            string original = setting.ConnectionString;
            readOnly.SetValue(setting, false);
            setting.ConnectionString = i_connectionString;
            try
            {
                i_call();
            }
            finally
            {
                // Restored in finally, so later tests get the real database even when the call
                // throws.
                setting.ConnectionString = original;
            }
        }

        [Fact]
        public void ClosedServer_IsReportedAsADatabaseError()
        {
            SrvcDataBaseException error = null;
            WithConnectionString("Data Source=127.0.0.1,1;Initial Catalog=Dam;User ID=dam;Password=dam;Encrypt=false;Connect Timeout=3",
                () => error = Assert.Throws<SrvcDataBaseException>(() => new TaskBll().Get(5)));

            Assert.IsAssignableFrom<System.Data.Common.DbException>(error.InnerException);
        }
    }
}
