// Stand-in for mojoPortal.Data's SqlHelper (mojoPortal is served by no registry):
// it runs each command on MariaDB, the stand-in for SQL Server, through MySqlConnector.
using System.Data;
using System.Data.SqlClient;
using MySqlConnector;

namespace mojoPortal.Data
{
    public static class SqlHelper
    {
        public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (MySqlCommand command = CreateCommand(connectionString, commandType, commandText, commandParameters))
            using (command.Connection)
            {
                return command.ExecuteScalar();
            }
        }

        public static IDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            MySqlCommand command = CreateCommand(connectionString, commandType, commandText, commandParameters);
            try
            {
                // closing the reader closes its connection
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                command.Connection.Dispose();
                throw;
            }
        }

        internal static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (MySqlCommand command = CreateCommand(connectionString, commandType, commandText, commandParameters))
            using (command.Connection)
            {
                return command.ExecuteNonQuery();
            }
        }

        private static MySqlCommand CreateCommand(string connectionString, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            MySqlConnection connection = new MySqlConnection(connectionString);
            connection.Open();
            MySqlCommand command = new MySqlCommand(commandText, connection) { CommandType = commandType };
            if (commandParameters != null)
            {
                foreach (SqlParameter p in commandParameters)
                {
                    // This stub copies each SqlParameter into a new MySqlParameter, so a value
                    // that an output or return parameter receives stays on the copy and never
                    // reaches the caller's SqlParameter; the public SqlHelper attaches the
                    // caller's own parameters, where such values appear.
                    command.Parameters.Add(new MySqlParameter
                    {
                        ParameterName = p.ParameterName,
                        DbType = p.DbType,
                        Size = p.Size,
                        Direction = p.Direction,
                        Value = p.Value
                    });
                }
            }
            return command;
        }
    }
}
