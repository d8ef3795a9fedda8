// Stand-in for Enterprise Library's data block: runs stored procedures on MariaDB through MySqlConnector.
using System.Data;
using System.Linq;
using MySqlConnector;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        /// <summary>
        /// The bool is ignored and the string is used as a connection string, not a configured
        /// name.
        /// </summary>
        public static Database CreateDatabase(string connectionString, bool unused) => new Database(connectionString);
    }

    public class Database
    {
        private readonly string connectionString;

        public Database(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public DataSet ExecuteDataSet(string storedProcedureName, params object[] parameterValues)
        {
            var command = new MySqlCommand("CALL " + storedProcedureName + "(" + string.Join(",", parameterValues.Select((value, i) => "@p" + i)) + ")", new MySqlConnection(connectionString));
            for (int i = 0; i < parameterValues.Length; i++)
                command.Parameters.AddWithValue("@p" + i, parameterValues[i]);
            var dataSet = new DataSet();
            new MySqlDataAdapter(command).Fill(dataSet);
            return dataSet;
        }
    }
}
