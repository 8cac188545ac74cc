// Stand-in for System.Data.SqlServerCe.SqlCeConnection (SQL Server Compact): the connection keeps
// its data in a real file through an embedded SQLite connection, which it wraps because
// SQLiteConnection is sealed. |DataDirectory| resolves under the AppDomain's "DataDirectory";
// SQLite takes no password, so Password is left out of the file's connection.
using System.Data.Common;
using System.Data.SQLite;
using System.IO;

namespace System.Data.SqlServerCe
{
    public partial class SqlCeConnection : DbConnection
    {
        private string _connectionString;

        public SqlCeConnection()
        {
            Inner = new SQLiteConnection();
            Inner.StateChange += (sender, e) => OnStateChange(e);
        }

        public SqlCeConnection(string connectionString)
            : this()
        {
            ConnectionString = connectionString;
        }

        internal SQLiteConnection Inner { get; }

        /// <summary>Full path of the database file, |DataDirectory| resolved.</summary>
        internal string DateiPfad { get; private set; }

        public override string ConnectionString
        {
            get => _connectionString;
            set
            {
                _connectionString = value;
                var builder = new DbConnectionStringBuilder { ConnectionString = value ?? string.Empty };
                builder.Remove("Password");
                builder.Remove("Pwd");
                DateiPfad = builder.TryGetValue("Data Source", out var dataSource) ? ResolveDataDirectory((string)dataSource) : null;
                if (DateiPfad != null)
                {
                    builder["Data Source"] = DateiPfad;
                }
                Inner.ConnectionString = builder.ConnectionString;
            }
        }

        internal static string ResolveDataDirectory(string dataSource)
        {
            const string platzhalter = "|DataDirectory|";
            if (!dataSource.StartsWith(platzhalter, StringComparison.OrdinalIgnoreCase))
            {
                return dataSource;
            }
            var verzeichnis = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
            return Path.Combine(verzeichnis, dataSource.Substring(platzhalter.Length).TrimStart('\\', '/'));
        }

        public override string Database => Inner.Database;

        public override string DataSource => DateiPfad;

        /// <summary>
        /// Reports the embedded SQLite engine's version, not a SQL Server Compact version.
        /// </summary>
        public override string ServerVersion => Inner.ServerVersion;

        public override ConnectionState State => Inner.State;

        protected override DbProviderFactory DbProviderFactory => SqlCeProviderFactory.Instance;

        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);

        /// <summary>
        /// Opening a missing file creates it through SQLite by default, whereas SQL Server Compact
        /// throws and needs the file made beforehand.
        /// </summary>
        public override void Open() => Inner.Open();

        public override void Close() => Inner.Close();

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
            => new SqlCeTransaction(this, Inner.BeginTransaction(isolationLevel));

        protected override DbCommand CreateDbCommand() => new SqlCeCommand(Inner.CreateCommand()) { Connection = this };

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
