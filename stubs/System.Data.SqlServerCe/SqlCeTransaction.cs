// Stand-in for System.Data.SqlServerCe.SqlCeTransaction: a SQLite transaction that answers with
// its SqlCeConnection.
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    public partial class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection _connection;

        internal SqlCeTransaction(SqlCeConnection connection, SQLiteTransaction inner)
        {
            _connection = connection;
            Inner = inner;
        }

        internal SQLiteTransaction Inner { get; }

        protected override DbConnection DbConnection => _connection;

        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;

        /// <summary>
        /// Only the parameterless Commit exists here, unlike SQL Server Compact, which also offers
        /// Commit(CommitMode).
        /// </summary>
        public override void Commit() => Inner.Commit();

        public override void Rollback() => Inner.Rollback();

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
