// Stand-in for SQL Server, which can't run here: Entity Framework's own SQL Server provider writes the
// T-SQL and parameters, and this runs them on the SQLite file through Mono.Data.Sqlite, in SQLite's dialect.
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
            // Reports 2008 without opening the connection, whereas Entity Framework's SQL Server
            // provider asks the server for its version.
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            // The token argument is ignored here; the SQL Server provider builds its manifest from
            // the token it is given.
            return SqlProviderServices.Instance.GetProviderManifest("2008");
        }

        static readonly string[] rules =
        {
            @"\[dbo\]\.", "",
            @"\[(\w+)\]", "\"$1\"",
            "^INSERT", "INSERT INTO",
            "^DELETE", "DELETE FROM",
            @"^SELECT TOP \((\d+)\)(.*)", "SELECT$2 LIMIT $1",
            @"cast\((\d) as bit\)", "$1",
            @"\s+SELECT(.*)@@ROWCOUNT(.*)scope_identity\(\)", ";SELECT$1changes()$2last_insert_rowid()"
        };

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest manifest, DbCommandTree tree)
        {
            var sqlServerCommand = SqlProviderServices.Instance.CreateCommandDefinition(manifest, tree).CreateCommand();
            string sql = sqlServerCommand.CommandText;
            for (int i = 0; i < rules.Length; i += 2)
            {
                sql = Regex.Replace(sql, rules[i], rules[i + 1], RegexOptions.Singleline);
            }
            var command = new SqliteCommand(sql);
            foreach (DbParameter p in sqlServerCommand.Parameters)
            {
                command.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value));
            }
            return CreateCommandDefinition(command);
        }
    }
}
