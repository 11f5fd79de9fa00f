/*
 * Shared setup for the database tests: Backends builds connection strings for each backend with a
 * per-run id in every database name, RunDatabases is the collection fixture that creates those
 * databases once before the collection and drops them after it, and EventHandler queues
 * connection-state events for tests to wait on. Tests in the ManagedDatabases collection share one
 * RunDatabases instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using CYNOTECManagedDatabases;
using CYNOTECManagedDatabases.Serialization;
using Xunit;

namespace Tests.ManagedDatabases
{
    /// <summary>
    /// The databases .ci/run starts on 127.0.0.1 (user cynotec), and a SQLite file per run.
    /// </summary>
    public static class Backends
    {
        /// <summary>
        /// Twelve hex characters of a fresh GUID, built into every database name and the SQLite
        /// folder, so concurrent runs use separate databases.
        /// </summary>
        private static readonly string RunId = Guid.NewGuid().ToString("N").Substring(0, 12);

        public static readonly string SqliteFolder = Path.Combine(Path.GetTempPath(), "ManagedDatabasesTests-" + RunId);

        /// <summary>The databases of this run on each server, so runs side by side do not meet.</summary>
        public static readonly string[] Databases = { "audit", "va" };

        /// <summary>
        /// The run id sits between a fixed prefix and the given name, so "va" ends in "_va" and the
        /// SQL Server one in "_sqlserver_va".
        /// </summary>
        public static string DatabaseName(string database) => $"cynotec_{RunId}_{database}";

        public static string ConnectionString(DatabaseType type, string database)
        {
            switch (type)
            {
                case DatabaseType.Postgres:
                    // With pooling off, disposing a connection ends its server session, so no idle
                    // pooled session stays behind.
                    return $"Host=127.0.0.1;Port=5432;Username=cynotec;Password=cynotec;Database={DatabaseName(database)};Pooling=false";
                case DatabaseType.MySql:
                    return $"Server=127.0.0.1;Port=3306;User ID=cynotec;Password=cynotec;Database={DatabaseName(database)};Pooling=false";
                case DatabaseType.SqlClient:
                    // SqlClient names get a "sqlserver_" prefix before the run id is applied.
                    return $"Server=127.0.0.1;Database={DatabaseName("sqlserver_" + database)};User ID=cynotec;Password=cynotec";
                default:
                    // SQLite creates the database file but not its folder, so the folder is made
                    // first.
                    Directory.CreateDirectory(SqliteFolder);
                    return $"Data Source={Path.Combine(SqliteFolder, database + ".db")}";
            }
        }

        /// <summary>A connection string whose server refuses the connection.</summary>
        public static string WrongConnectionString(DatabaseType type)
        {
            switch (type)
            {
                case DatabaseType.Postgres:
                    // Port 1 with a two-second timeout makes the connection fail quickly.
                    return "Host=127.0.0.1;Port=1;Username=cynotec;Password=cynotec;Database=cynotec_audit;Timeout=2";
                case DatabaseType.MySql:
                    return "Server=127.0.0.1;Port=1;User ID=cynotec;Password=cynotec;Database=cynotec_audit;Connect Timeout=2";
                case DatabaseType.SqlClient:
                    return "Server=127.0.0.1,1;Database=sqlserver_audit;User ID=cynotec;Password=cynotec;Connect Timeout=2";
                default:
                    // The "missing" subfolder is never created, and FailIfMissing stops SQLite
                    // from creating the file, so opening fails.
                    return $"Data Source={Path.Combine(SqliteFolder, "missing", "audit.db")};FailIfMissing=True";
            }
        }

        /// <summary>
        /// One row per type, in the shape MemberData needs.
        /// </summary>
        public static IEnumerable<object[]> All(params DatabaseType[] types)
        {
            foreach (var type in types)
            {
                yield return new object[] { type };
            }
        }
    }

    /// <summary>Creates this run's databases before the first test and drops them after the last.</summary>
    public class RunDatabases : IDisposable
    {
        /// <summary>
        /// Connects to the postgres database, since the run's own databases do not exist yet when
        /// they are created.
        /// </summary>
        private const string Postgres = "Host=127.0.0.1;Port=5432;Username=cynotec;Password=cynotec;Database=postgres;Pooling=false";

        private const string MySql = "Server=127.0.0.1;Port=3306;User ID=cynotec;Password=cynotec;Pooling=false";

        /// <summary>
        /// The "sqlserver_" names match what ConnectionString gives SqlClient, so those databases
        /// are created and dropped through this same connection.
        /// </summary>
        private static readonly string[] PostgresDatabases = { "audit", "va", "sqlserver_audit", "sqlserver_va" };

        public RunDatabases()
        {
            Run(new Npgsql.NpgsqlConnection(Postgres), PostgresDatabases, "CREATE DATABASE {0}");
            Run(new MySqlConnector.MySqlConnection(MySql), Backends.Databases, "CREATE DATABASE {0}");
        }

        public void Dispose()
        {
            // WITH (FORCE) ends other sessions on a database before dropping it, and IF EXISTS
            // lets a database that was never created pass.
            Run(new Npgsql.NpgsqlConnection(Postgres), PostgresDatabases, "DROP DATABASE IF EXISTS {0} WITH (FORCE)");
            Run(new MySqlConnector.MySqlConnection(MySql), Backends.Databases, "DROP DATABASE IF EXISTS {0}");
            if (Directory.Exists(Backends.SqliteFolder))
                Directory.Delete(Backends.SqliteFolder, true);
        }

        /// <summary>
        /// One connection runs the statement once per name and is disposed afterwards; each name is
        /// formatted into the SQL text.
        /// </summary>
        private static void Run(System.Data.Common.DbConnection connection, string[] databases, string sql)
        {
            using (connection)
            {
                connection.Open();
                foreach (var database in databases)
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = string.Format(sql, Backends.DatabaseName(database));
                        command.ExecuteNonQuery();
                    }
                }
            }
        }
    }

    [CollectionDefinition("ManagedDatabases")]
    public class ManagedDatabasesCollection : ICollectionFixture<RunDatabases>
    {
    }

    /// <summary>Records the connection events the database reports to the server.</summary>
    public class EventHandler : IDatabaseEventHandler
    {
        /// <summary>
        /// A blocking collection lets events raised on other threads be awaited by the test.
        /// </summary>
        public readonly BlockingCollection<(bool IsConnected, string Message)> Events = new BlockingCollection<(bool, string)>();

        public void OnConnectionStateChanged(bool isConnected, string message)
        {
            Events.Add((isConnected, message));
        }

        public (bool IsConnected, string Message) Next()
        {
            // Waits up to 20 seconds for the next event and fails with a message if none arrives.
            Assert.True(Events.TryTake(out var e, TimeSpan.FromSeconds(20)), "no connection event");
            return e;
        }
    }
}
