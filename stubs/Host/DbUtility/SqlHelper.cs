// Stand-in for Selnevel.ManagementConsole.DbUtility.SqlHelper of the console (host): runs the data
// layer's commands on SQL Server through System.Data.SqlClient, with the connection string that the
// configuration names SQL_CONNECTION_NAME, and keeps a cache of parameter sets per command.
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Selnevel.ManagementConsole.DbUtility
{
    public static partial class SqlHelper
    {
        /// <summary>Name of the connection string (connectionStrings section) of the console's database.</summary>
        public const string SQL_CONNECTION_NAME = "SQL_CONNECTION_NAME";

        private static readonly Hashtable m_paramCache = Hashtable.Synchronized(new Hashtable());

        /// <summary>Connection string configured under the given name.</summary>
        private static string GetConnectionString(string i_connectionName)
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[i_connectionName];
            if (setting == null || string.IsNullOrEmpty(setting.ConnectionString))
            {
                throw new ConfigurationErrorsException("connection string '" + i_connectionName + "' is not configured.");
            }
            return setting.ConnectionString;
        }

        /// <summary>Opens a connection; the caller disposes it.</summary>
        public static SqlConnectionFacade OpenConnection(string i_connectionName)
        {
            SqlConnection connection = new SqlConnection(GetConnectionString(i_connectionName));
            try
            {
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            return new SqlConnectionFacade(connection);
        }

        /// <summary>Runs a command on its own connection; the connection closes with the reader.</summary>
        public static SqlDataReader ExecuteReader(string i_connectionName, CommandType i_commandType, string i_commandText, params SqlParameter[] i_parameters)
        {
            SqlConnection connection = new SqlConnection(GetConnectionString(i_connectionName));
            try
            {
                connection.Open();
                SqlCommand command = PrepareCommand(connection, null, i_commandType, i_commandText, i_parameters);
                SqlDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
                command.Parameters.Clear();
                return reader;
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        /// <summary>Runs a command inside the transaction; the connection stays open.</summary>
        public static SqlDataReader ExecuteReader(SqlTransaction i_transaction, CommandType i_commandType, string i_commandText, params SqlParameter[] i_parameters)
        {
            SqlCommand command = PrepareCommand(i_transaction.Connection, i_transaction, i_commandType, i_commandText, i_parameters);
            SqlDataReader reader = command.ExecuteReader();
            command.Parameters.Clear();
            return reader;
        }

        public static int ExecuteNonQuery(string i_connectionName, CommandType i_commandType, string i_commandText, params SqlParameter[] i_parameters)
        {
            using (SqlConnection connection = new SqlConnection(GetConnectionString(i_connectionName)))
            {
                connection.Open();
                SqlCommand command = PrepareCommand(connection, null, i_commandType, i_commandText, i_parameters);
                int rows = command.ExecuteNonQuery();
                command.Parameters.Clear();
                return rows;
            }
        }

        public static int ExecuteNonQuery(SqlTransaction i_transaction, CommandType i_commandType, string i_commandText, params SqlParameter[] i_parameters)
        {
            SqlCommand command = PrepareCommand(i_transaction.Connection, i_transaction, i_commandType, i_commandText, i_parameters);
            int rows = command.ExecuteNonQuery();
            command.Parameters.Clear();
            return rows;
        }

        /// <summary>Runs a command on an open connection of OpenConnection, outside any transaction.</summary>
        public static int ExecuteNonQuery(SqlConnectionFacade i_connection, CommandType i_commandType, string i_commandText, params SqlParameter[] i_parameters)
        {
            SqlCommand command = PrepareCommand(i_connection.Connection, null, i_commandType, i_commandText, i_parameters);
            int rows = command.ExecuteNonQuery();
            command.Parameters.Clear();
            return rows;
        }

        public static object ExecuteScalar(string i_connectionName, CommandType i_commandType, string i_commandText, params SqlParameter[] i_parameters)
        {
            using (SqlConnection connection = new SqlConnection(GetConnectionString(i_connectionName)))
            {
                connection.Open();
                SqlCommand command = PrepareCommand(connection, null, i_commandType, i_commandText, i_parameters);
                object value = command.ExecuteScalar();
                command.Parameters.Clear();
                return value;
            }
        }

        /// <summary>Keeps a parameter set under the key (usually the command text or procedure name).</summary>
        public static void CacheParameters(string i_cacheKey, params SqlParameter[] i_parameters)
        {
            m_paramCache[i_cacheKey] = i_parameters;
        }

        /// <summary>A fresh copy of the cached parameter set, or null when none is cached.</summary>
        public static SqlParameter[] GetCachedParameters(string i_cacheKey)
        {
            SqlParameter[] cached = (SqlParameter[])m_paramCache[i_cacheKey];
            if (cached == null)
            {
                return null;
            }
            SqlParameter[] copy = new SqlParameter[cached.Length];
            for (int i = 0; i < cached.Length; i++)
            {
                copy[i] = (SqlParameter)((ICloneable)cached[i]).Clone();
            }
            return copy;
        }

        private static SqlCommand PrepareCommand(SqlConnection i_connection, SqlTransaction i_transaction, CommandType i_commandType, string i_commandText, SqlParameter[] i_parameters)
        {
            SqlCommand command = new SqlCommand(i_commandText, i_connection, i_transaction);
            command.CommandType = i_commandType;
            if (i_parameters != null)
            {
                foreach (SqlParameter parameter in i_parameters)
                {
                    if (parameter == null)
                    {
                        continue;
                    }
                    // An input value left unset goes to the server as NULL.
                    if ((parameter.Direction == ParameterDirection.Input || parameter.Direction == ParameterDirection.InputOutput)
                        && parameter.Value == null)
                    {
                        parameter.Value = DBNull.Value;
                    }
                    command.Parameters.Add(parameter);
                }
            }
            return command;
        }
    }
}
