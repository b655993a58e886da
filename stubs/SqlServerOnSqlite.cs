// Stand-in for SQL Server, which can't run here: Entity Framework's own SQL Server provider writes the
// T-SQL and its parameters, and this runs them on the SQLite file through Mono.Data.Sqlite, rewritten
// where SQLite's dialect differs.
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.SqlServer;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace BloodDonationSystem.Stubs
{
    using System.Data.Entity.Core.Common;

    public class SqliteConfiguration : DbConfiguration
    {
        public SqliteConfiguration()
        {
            SetProviderServices("Mono.Data.Sqlite", new SqliteServices());
        }
    }

    public class SqliteServices : DbProviderServices
    {
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlProviderServices.Instance.GetProviderManifest("2008");
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest manifest, DbCommandTree tree)
        {
            return new SqliteCommandDefinition(SqlProviderServices.Instance.CreateCommandDefinition(manifest, tree).CreateCommand());
        }
    }

    class SqliteCommandDefinition : DbCommandDefinition
    {
        readonly DbCommand sqlServerCommand;

        public SqliteCommandDefinition(DbCommand sqlServerCommand)
        {
            this.sqlServerCommand = sqlServerCommand;
        }

        public override DbCommand CreateCommand()
        {
            var command = new SqliteCommand(ToSqlite(sqlServerCommand.CommandText));
            foreach (DbParameter p in sqlServerCommand.Parameters)
            {
                command.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value));
            }
            return command;
        }

        static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"\[dbo\]\.", "");
            sql = Regex.Replace(sql, @"\[(\w+)\]", "\"$1\"");
            sql = Regex.Replace(sql, "^INSERT", "INSERT INTO");
            sql = Regex.Replace(sql, "^DELETE", "DELETE FROM");
            sql = Regex.Replace(sql, @"^SELECT TOP \((\d+)\)(.*)", "SELECT$2 LIMIT $1", RegexOptions.Singleline);
            sql = Regex.Replace(sql, @"cast\((\d) as bit\)", "$1");
            return Regex.Replace(sql, @"\s+SELECT(.*)@@ROWCOUNT(.*)scope_identity\(\)", ";SELECT$1changes()$2last_insert_rowid()", RegexOptions.Singleline);
        }
    }
}
