// Stand-in for Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Dal.SqlServerDal.ExecutedTask of the
// console (host): removes a plug-in's result rows whose executed task no longer exists in the console's
// record of task runs (Framework.Task.ExecutedTask.Bll.ExecutedTask).
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Selnevel.ManagementConsole.DbUtility;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Dal.SqlServerDal
{
    public partial class ExecutedTask
    {
        /// <summary>
        /// Deletes the rows of i_tableName whose i_keyColumn (an executed task id) is not the id of
        /// a recorded task run.
        /// </summary>
        public static void DeleteResultNotExistInExecutedTask(string i_tableName, string i_keyColumn)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            StringBuilder markers = new StringBuilder();
            foreach (Model.ExecutedTaskInfo info in new Bll.ExecutedTask().GetAll())
            {
                string name = "@ID" + parameters.Count.ToString();
                markers.Append(markers.Length == 0 ? name : "," + name);
                parameters.Add(new SqlParameter(name, info.LocalTaskIds.ExecutedTaskId));
            }

            string sql = "DELETE FROM " + i_tableName;
            if (parameters.Count > 0)
            {
                sql += " WHERE " + i_keyColumn + " NOT IN (" + markers.ToString() + ")";
            }
            try
            {
                SqlHelper.ExecuteNonQuery(SqlHelper.SQL_CONNECTION_NAME, CommandType.Text, sql, parameters.ToArray());
            }
            catch (SqlException ex)
            {
                throw new SrvcDataBaseException(ex.Message, ex);
            }
        }
    }
}
