/*
 * Registers the SQL Server Compact provider with EF6 in code. EF6 takes the DbConfiguration that
 * sits in the context's assembly, so VelvaTraCfDbContext opens its SqlCeConnection without an
 * entityFramework section in the application configuration.
 */
using System.Data.SqlServerCe;

namespace VelvaTra.DataService
{
    public class VelvaTraDbConfiguration : SqlCeDbConfiguration
    {
    }
}
