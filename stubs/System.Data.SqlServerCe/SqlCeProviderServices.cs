// Stand-in for the EF6 provider services of SQL Server Compact: queries and updates are generated
// by the SQLite EF6 provider; since that provider creates no database, the database file is made
// here, with its tables, keys, foreign keys and unique indexes taken from EF's store model.
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.IO;
using System.Linq;
using System.Text;

namespace System.Data.SqlServerCe
{
    public sealed partial class SqlCeProviderServices : DbProviderServices
    {
        public static readonly SqlCeProviderServices Instance = new SqlCeProviderServices();

        private static readonly DbProviderServices SQLite =
            (DbProviderServices)((IServiceProvider)SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));

        private static SQLiteConnection Inner(DbConnection connection) => ((SqlCeConnection)connection).Inner;

        /// <summary>
        /// Reports the SQLite provider's manifest token, so EF maps store types through SQLite's
        /// manifest rather than the one SQL Server Compact supplies.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection)
            => SQLite.GetProviderManifestToken(Inner(connection));

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
            => SQLite.GetProviderManifest(manifestToken);

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
            => new CommandDefinition(SQLite.CreateCommandDefinition(providerManifest, commandTree));

        protected override void SetDbParameterValue(DbParameter parameter, TypeUsage parameterType, object value)
            => SQLite.SetParameterValue(parameter, parameterType, value);

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
            => File.Exists(connection.DataSource);

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            using (var ddl = new SQLiteConnection(Inner(connection).ConnectionString))
            using (var command = new SQLiteCommand(DbCreateDatabaseScript(null, storeItemCollection), ddl))
            {
                // SQLite creates a missing database file when this connection opens, so the script
                // runs straight into the new file.
                ddl.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds SQLite DDL, not Compact DDL, and ignores the manifest token; a foreign key may
        /// name a table created later, which SQLite accepts because it checks the reference only
        /// when rows change.
        /// </summary>
        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            var script = new StringBuilder();
            var container = storeItemCollection.GetItems<EntityContainer>().Single();
            var tables = container.BaseEntitySets.OfType<EntitySet>().ToList();
            var constraints = container.BaseEntitySets.OfType<AssociationSet>().Where(a => a.ElementType.Constraint != null).ToList();
            foreach (var table in tables)
            {
                var type = table.ElementType;
                var lines = new List<string>();
                var identityKey = type.KeyMembers.Count == 1 && ((EdmProperty)type.KeyMembers[0]).IsStoreGeneratedIdentity;
                foreach (var column in type.Properties)
                {
                    if (identityKey && type.KeyMembers.Contains(column))
                    {
                        // SQLite accepts AUTOINCREMENT only on a lone INTEGER PRIMARY KEY column,
                        // so this form is used just for a single identity key.
                        lines.Add($"{Quote(column.Name)} INTEGER PRIMARY KEY AUTOINCREMENT");
                        continue;
                    }
                    var storeType = column.TypeName + (column.MaxLength.HasValue ? $"({column.MaxLength})" : string.Empty);
                    lines.Add($"{Quote(column.Name)} {storeType}{(column.Nullable ? string.Empty : " NOT NULL")}");
                }
                if (!identityKey)
                {
                    lines.Add($"PRIMARY KEY ({string.Join(", ", type.KeyMembers.Select(m => Quote(m.Name)))})");
                }
                foreach (var association in constraints.Where(a => a.AssociationSetEnds[a.ElementType.Constraint.ToRole.Name].EntitySet == table))
                {
                    var constraint = association.ElementType.Constraint;
                    var principal = association.AssociationSetEnds[constraint.FromRole.Name].EntitySet;
                    lines.Add($"FOREIGN KEY ({string.Join(", ", constraint.ToProperties.Select(p => Quote(p.Name)))}) " +
                              $"REFERENCES {Quote(TableName(principal))} ({string.Join(", ", constraint.FromProperties.Select(p => Quote(p.Name)))})" +
                              (constraint.FromRole.DeleteBehavior == OperationAction.Cascade ? " ON DELETE CASCADE" : string.Empty));
                }
                script.AppendLine($"CREATE TABLE {Quote(TableName(table))} (\n  {string.Join(",\n  ", lines)}\n);");

                var indexes = type.Properties
                    .SelectMany(p => p.MetadataProperties.Select(m => m.Value).OfType<IndexAnnotation>()
                        .SelectMany(a => a.Indexes).Select(i => new { Column = p.Name, Index = i }))
                    .GroupBy(x => x.Index.Name ?? "IX_" + x.Column);
                foreach (var index in indexes)
                {
                    var unique = index.First().Index.IsUnique ? "UNIQUE " : string.Empty;
                    var columns = string.Join(", ", index.OrderBy(x => x.Index.Order).Select(x => Quote(x.Column)));
                    script.AppendLine($"CREATE {unique}INDEX {Quote(TableName(table) + "_" + index.Key)} ON {Quote(TableName(table))} ({columns});");
                }
            }
            return script.ToString();
        }

        private static string TableName(EntitySet set) => set.Table ?? set.Name;

        private static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        private sealed class CommandDefinition : DbCommandDefinition
        {
            private readonly DbCommandDefinition _sqlite;

            public CommandDefinition(DbCommandDefinition sqlite)
            {
                _sqlite = sqlite;
            }

            public override DbCommand CreateCommand() => new SqlCeCommand((SQLiteCommand)_sqlite.CreateCommand());
        }
    }
}
