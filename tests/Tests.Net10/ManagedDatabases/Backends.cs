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
        private static readonly string SqliteFolder = Path.Combine(Path.GetTempPath(), "ManagedDatabasesTests-" + Guid.NewGuid().ToString("N"));

        public static string ConnectionString(DatabaseType type, string database)
        {
            switch (type)
            {
                case DatabaseType.Postgres:
                    return $"Host=127.0.0.1;Port=5432;Username=cynotec;Password=cynotec;Database=cynotec_{database};Pooling=false";
                case DatabaseType.MySql:
                    return $"Server=127.0.0.1;Port=3306;User ID=cynotec;Password=cynotec;Database=cynotec_{database};Pooling=false";
                case DatabaseType.SqlClient:
                    return $"Server=127.0.0.1;Database=sqlserver_{database};User ID=cynotec;Password=cynotec";
                default:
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
                    return "Host=127.0.0.1;Port=1;Username=cynotec;Password=cynotec;Database=cynotec_audit;Timeout=2";
                case DatabaseType.MySql:
                    return "Server=127.0.0.1;Port=1;User ID=cynotec;Password=cynotec;Database=cynotec_audit;Connect Timeout=2";
                case DatabaseType.SqlClient:
                    return "Server=127.0.0.1,1;Database=sqlserver_audit;User ID=cynotec;Password=cynotec;Connect Timeout=2";
                default:
                    return $"Data Source={Path.Combine(SqliteFolder, "missing", "audit.db")};FailIfMissing=True";
            }
        }

        public static IEnumerable<object[]> All(params DatabaseType[] types)
        {
            foreach (var type in types)
            {
                yield return new object[] { type };
            }
        }
    }

    /// <summary>Records the connection events the database reports to the server.</summary>
    public class EventHandler : IDatabaseEventHandler
    {
        public readonly BlockingCollection<(bool IsConnected, string Message)> Events = new BlockingCollection<(bool, string)>();

        public void OnConnectionStateChanged(bool isConnected, string message)
        {
            Events.Add((isConnected, message));
        }

        public (bool IsConnected, string Message) Next()
        {
            Assert.True(Events.TryTake(out var e, TimeSpan.FromSeconds(20)), "no connection event");
            return e;
        }
    }
}
