// Stand-in for Selnevel.ManagementConsole.DbUtility.SqlConnectionFacade of the console (host): an open
// SQL Server connection handed out by SqlHelper.OpenConnection; transactions are begun on it and it is
// closed when disposed.
using System;
using System.Data.SqlClient;

namespace Selnevel.ManagementConsole.DbUtility
{
    public partial class SqlConnectionFacade : IDisposable
    {
        private SqlConnection m_connection;

        internal SqlConnectionFacade(SqlConnection i_connection)
        {
            m_connection = i_connection;
        }

        internal SqlConnection Connection
        {
            get { return m_connection; }
        }

        public SqlTransaction BeginTransaction()
        {
            return m_connection.BeginTransaction();
        }

        public void Dispose()
        {
            if (m_connection != null)
            {
                m_connection.Dispose();
                m_connection = null;
            }
        }
    }
}
