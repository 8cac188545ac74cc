// Stand-in for the EF6 provider registration of SQL Server Compact: a code-based DbConfiguration,
// which EF6 takes when a class derived from it sits in the context's assembly. Its provider
// factory resolver answers for SqlCeConnection only and hands every other connection
// (EntityConnection included) to DbProviderFactories.
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace System.Data.SqlServerCe
{
    public partial class SqlCeDbConfiguration : DbConfiguration
    {
        public const string ProviderInvariantName = "System.Data.SqlServerCe";

        public SqlCeDbConfiguration()
        {
            SetProviderFactory(ProviderInvariantName, SqlCeProviderFactory.Instance);
            SetProviderServices(ProviderInvariantName, SqlCeProviderServices.Instance);
            SetProviderFactoryResolver(new ProviderFactoryResolver());
        }

        private class ProviderFactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
                => connection is SqlCeConnection ? SqlCeProviderFactory.Instance : DbProviderFactories.GetFactory(connection);
        }
    }
}
