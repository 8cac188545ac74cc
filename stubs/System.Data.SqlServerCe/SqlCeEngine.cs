// Stand-in for System.Data.SqlServerCe.SqlCeEngine: Compact rewrites the database file (SQLite
// VACUUM), in place or into the file named by the destination connection string. SQLite takes no
// password, so a Password in the destination is left out.
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    public partial class SqlCeEngine : IDisposable
    {
        private readonly string _connectionString;

        public SqlCeEngine(string connectionString)
        {
            _connectionString = connectionString;
        }

        public void Compact(string destConnectionString)
        {
            using (var connection = new SqlCeConnection(_connectionString))
            using (var command = new SQLiteCommand("VACUUM", connection.Inner))
            {
                var ziel = string.IsNullOrEmpty(destConnectionString) ? null : DataSourceOf(destConnectionString);
                if (ziel != null && !string.Equals(ziel, connection.DataSource, StringComparison.OrdinalIgnoreCase))
                {
                    command.CommandText = "VACUUM INTO @ziel";
                    command.Parameters.AddWithValue("@ziel", ziel);
                }
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        private static string DataSourceOf(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            return SqlCeConnection.ResolveDataDirectory((string)builder["Data Source"]);
        }

        public void Dispose()
        {
        }
    }
}
