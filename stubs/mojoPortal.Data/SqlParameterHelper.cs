// Stand-in for mojoPortal.Data's SqlParameterHelper (mojoPortal is served by no registry):
// it gathers the parameters of a stored procedure and runs it through SqlHelper
// on MariaDB, the stand-in for SQL Server.
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace mojoPortal.Data
{
    public class SqlParameterHelper
    {
        private readonly string connectionString;
        private readonly string procedureName;
        private readonly List<SqlParameter> parameters;

        public SqlParameterHelper(string connectionString, string procedureName, int parameterCount)
        {
            this.connectionString = connectionString;
            this.procedureName = procedureName;
            parameters = new List<SqlParameter>(parameterCount);
        }

        public void DefineSqlParameter(string parameterName, SqlDbType dbType, ParameterDirection direction, object value)
        {
            DefineSqlParameter(parameterName, dbType, 0, direction, value);
        }

        public void DefineSqlParameter(string parameterName, SqlDbType dbType, int size, ParameterDirection direction, object value)
        {
            parameters.Add(new SqlParameter(parameterName, dbType, size) { Direction = direction, Value = value });
        }

        public int ExecuteNonQuery()
        {
            return SqlHelper.ExecuteNonQuery(connectionString, CommandType.StoredProcedure, procedureName, parameters.ToArray());
        }

        public IDataReader ExecuteReader()
        {
            return SqlHelper.ExecuteReader(connectionString, CommandType.StoredProcedure, procedureName, parameters.ToArray());
        }
    }
}
