// Stand-in for MySQL's Entity Framework 6 provider (MySql.Data.EntityFramework), which no package registry serves here.
// It is registered for the invariant name "MySql.Data.MySqlClient" in the program's config file (entityFramework/providers)
// and runs the archive's database-first DbContexts (011 ArchiveWpf.MySql.dboMySqlEntities) on MySQL or MariaDB through
// MySql.Data: command trees become MySQL statements (SqlGenerator.cs), Database.Exists asks information_schema, and
// Database.Create makes the database and its tables, keys and foreign keys from the store model.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;

namespace MySql.Data.EntityFramework
{
    /// <summary>
    /// Database.Delete is not overridden, so it reaches the DbProviderServices default, which
    /// throws ProviderIncompatibleException; MySQL's provider drops the database instead.
    /// </summary>
    public sealed class MySqlProviderServices : DbProviderServices
    {
        public static readonly MySqlProviderServices Instance = new MySqlProviderServices();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            MySqlCommand command = new MySqlCommand();
            command.CommandText = new SqlGenerator(command).Generate(commandTree);
            foreach (KeyValuePair<string, TypeUsage> parameter in commandTree.Parameters)
            {
                MySqlParameter p = new MySqlParameter(parameter.Key, null);
                p.DbType = SqlGenerator.DbTypeOf(parameter.Value);
                command.Parameters.Add(p);
            }
            return CreateCommandDefinition(command);
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // A fixed token is returned and the connection is never opened, whereas MySQL's
            // provider reads the server's version to choose its token and manifest.
            return MySqlProviderManifest.Token;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new MySqlProviderManifest();
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            string database;
            using (MySqlConnection server = OpenServer(connection, out database))
            using (MySqlCommand command = new MySqlCommand("SELECT COUNT(*) FROM information_schema.schemata WHERE schema_name = @name", server))
            {
                command.Parameters.AddWithValue("@name", database);
                return Convert.ToInt64(command.ExecuteScalar()) > 0;
            }
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            string database;
            using (MySqlConnection server = OpenServer(connection, out database))
            {
                Execute(server, "CREATE DATABASE " + SqlGenerator.Quote(database) + " CHARACTER SET utf8mb4");
                server.ChangeDatabase(database);
                foreach (string statement in CreateTables(storeItemCollection))
                {
                    Execute(server, statement);
                }
            }
        }

        /// <summary>
        /// CREATE TABLE for each entity set of the store model, then a foreign key for each referential constraint.
        /// </summary>
        internal static IEnumerable<string> CreateTables(StoreItemCollection storeItemCollection)
        {
            List<string> foreignKeys = new List<string>();
            foreach (EntityContainer container in storeItemCollection.GetItems<EntityContainer>())
            {
                foreach (EntitySet set in container.BaseEntitySets.OfType<EntitySet>())
                {
                    StringBuilder sql = new StringBuilder("CREATE TABLE " + SqlGenerator.TableName(set) + " (");
                    foreach (EdmProperty property in set.ElementType.Properties)
                    {
                        sql.Append(SqlGenerator.Quote(property.Name) + " " + ColumnType(property.TypeUsage));
                        sql.Append(property.Nullable ? " NULL" : " NOT NULL");
                        sql.Append(property.IsStoreGeneratedIdentity ? " AUTO_INCREMENT, " : ", ");
                    }
                    sql.Append("PRIMARY KEY (" + string.Join(", ", set.ElementType.KeyMembers.Select(k => SqlGenerator.Quote(k.Name))) + "))");
                    yield return sql.ToString();
                }
                foreach (AssociationSet set in container.BaseEntitySets.OfType<AssociationSet>())
                {
                    foreach (ReferentialConstraint constraint in set.ElementType.ReferentialConstraints)
                    {
                        EntitySet principal = set.AssociationSetEnds[constraint.FromRole.Name].EntitySet;
                        EntitySet dependent = set.AssociationSetEnds[constraint.ToRole.Name].EntitySet;
                        foreignKeys.Add("ALTER TABLE " + SqlGenerator.TableName(dependent) + " ADD CONSTRAINT " + SqlGenerator.Quote(set.Name)
                            + " FOREIGN KEY (" + string.Join(", ", constraint.ToProperties.Select(p => SqlGenerator.Quote(p.Name)))
                            + ") REFERENCES " + SqlGenerator.TableName(principal)
                            + " (" + string.Join(", ", constraint.FromProperties.Select(p => SqlGenerator.Quote(p.Name))) + ")");
                    }
                }
            }
            foreach (string foreignKey in foreignKeys)
            {
                yield return foreignKey;
            }
        }

        private static string ColumnType(TypeUsage type)
        {
            Facet maxLength;
            if (type.EdmType.Name == "varchar" && type.Facets.TryGetValue("MaxLength", false, out maxLength) && maxLength.Value is int)
            {
                return "varchar(" + maxLength.Value + ")";
            }
            return type.EdmType.Name;
        }

        /// <summary>
        /// Opens a connection to the server of the given connection without choosing its database, and names that database.
        /// </summary>
        private static MySqlConnection OpenServer(DbConnection connection, out string database)
        {
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(connection.ConnectionString);
            database = builder.Database;
            builder.Database = string.Empty;
            MySqlConnection server = new MySqlConnection(builder.ConnectionString);
            server.Open();
            return server;
        }

        private static void Execute(MySqlConnection connection, string sql)
        {
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                command.ExecuteNonQuery();
            }
        }
    }
}
