// Stand-in for System.Data.SqlServerCe.SqlCeProviderFactory: creates the stand-in's connections
// and commands.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed partial class SqlCeProviderFactory : DbProviderFactory
    {
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();

        public override DbConnection CreateConnection() => new SqlCeConnection();

        /// <summary>
        /// Only connections and commands are created here; CreateParameter and CreateDataAdapter
        /// give DbProviderFactory's null, unlike SQL Server Compact, which returns its own objects.
        /// </summary>
        public override DbCommand CreateCommand() => new SqlCeCommand();
    }
}
