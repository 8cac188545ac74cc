// Stand-in for System.Data.SqlServerCe.SqlCeCommand: wraps the sealed SQLiteCommand, so that the
// command takes a SqlCeConnection and SqlCeTransaction and hands their SQLite parts on.
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    public partial class SqlCeCommand : DbCommand
    {
        private SqlCeConnection _connection;
        private SqlCeTransaction _transaction;

        public SqlCeCommand()
            : this(new SQLiteCommand())
        {
        }

        internal SqlCeCommand(SQLiteCommand inner)
        {
            Inner = inner;
        }

        internal SQLiteCommand Inner { get; }

        public override string CommandText { get => Inner.CommandText; set => Inner.CommandText = value; }

        public override int CommandTimeout { get => Inner.CommandTimeout; set => Inner.CommandTimeout = value; }

        public override CommandType CommandType { get => Inner.CommandType; set => Inner.CommandType = value; }

        public override bool DesignTimeVisible { get => Inner.DesignTimeVisible; set => Inner.DesignTimeVisible = value; }

        public override UpdateRowSource UpdatedRowSource { get => Inner.UpdatedRowSource; set => Inner.UpdatedRowSource = value; }

        protected override DbConnection DbConnection
        {
            get => _connection;
            set
            {
                _connection = (SqlCeConnection)value;
                Inner.Connection = _connection?.Inner;
            }
        }

        protected override DbTransaction DbTransaction
        {
            get => _transaction;
            set
            {
                _transaction = (SqlCeTransaction)value;
                Inner.Transaction = _transaction?.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection => Inner.Parameters;

        public override void Cancel() => Inner.Cancel();

        /// <summary>
        /// Statements run on SQLite, so SQLite's SQL dialect applies, not SQL Server Compact's.
        /// </summary>
        public override int ExecuteNonQuery() => Inner.ExecuteNonQuery();

        public override object ExecuteScalar() => Inner.ExecuteScalar();

        public override void Prepare() => Inner.Prepare();

        /// <summary>
        /// Returns a SQLiteParameter, where the real class creates a SqlCeParameter.
        /// </summary>
        protected override DbParameter CreateDbParameter() => Inner.CreateParameter();

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Inner.ExecuteReader(behavior);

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
