// Example host for 003 CYNOTECManagedDatabases (SqlClient runs 010 through the SQL Server stand-in in stubs/SqlServer): does the native server's part. It sends the admin
// commands, applies a configuration, writes and reads audit records through AuditDatabase, then
// writes and queries VA history through the backend's VA factory.
//   dotnet run --project examples/ManagedDatabasesExample -- <Postgres|MySql|Sqlite|SqlClient> "<audit connection string>" "<VA connection string>"
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CYNOTECManagedDatabases;
using CYNOTECManagedDatabases.Data;
using CYNOTECManagedDatabases.Serialization;

/// <summary>
/// Program is both the entry point and the IDatabaseEventHandler given to AuditDatabase, so
/// connection events reach the queue that Main waits on.
/// </summary>
class Program : IDatabaseEventHandler
{
    private readonly BlockingCollection<bool> _connected = new BlockingCollection<bool>();

    public void OnConnectionStateChanged(bool isConnected, string message)
    {
        Console.WriteLine($"event: {(isConnected ? "connected" : "not connected")} ({message})");
        // Every event is queued, but Main takes only the first one after SetConfiguration, so any
        // later state stays unread.
        _connected.Add(isConnected);
    }

    static int Main(string[] args)
    {
        // args[0] must name a DatabaseType member or Enum.Parse throws; args[1] is the audit
        // connection string and args[2], which is optional, the VA history one.
        var type = Enum.Parse<DatabaseType>(args[0]);
        var audit = new AuditConfiguration { DatabaseType = type, ConnectionString = args[1], MaxDaysToKeep = 365, MaxRecordsToKeep = 1000 };
        var host = new Program();
        var database = new AuditDatabase(host);
        try
        {
            // Each admin command goes through TestConfiguration as its own serialized
            // AuditCommandRequest, with a fresh RequestGuid and the same configuration, in this
            // fixed order.
            foreach (var command in new[] { DatabaseCommandRequestType.Connect, DatabaseCommandRequestType.CreateSchema, DatabaseCommandRequestType.ResetSchema, DatabaseCommandRequestType.Test })
            {
                Console.WriteLine($"{command}: {database.TestConfiguration(Serializer.Serialize(new AuditCommandRequest { RequestType = command, RequestGuid = Guid.NewGuid(), Configuration = audit }))}");
            }

            // The outcome of connecting is not returned here; it arrives through
            // OnConnectionStateChanged.
            database.SetConfiguration(new DatabaseConfiguration { IsEnabled = true, SystemId = "example-system", ConfigurationData = Serializer.Serialize(audit) });
            // Exit code 1 comes when no event arrives within 30 s or the first one says not
            // connected; the finally block still terminates the database.
            if (!host._connected.TryTake(out var connected, TimeSpan.FromSeconds(30)) || !connected)
                return 1;

            var now = DateTime.UtcNow;
            // Records 1 to 3 get the time now plus (i - 3) minutes, that is two minutes ago, one
            // minute ago and now, stored as OLE Automation dates.
            database.InsertRecords(Enumerable.Range(1, 3).Select(i => new AuditRecord { Id = i, Time = now.AddMinutes(i - 3).ToOADate(), Event = i, UserName = "admin", Text1 = $"record {i}" }).ToList());
            Console.WriteLine($"last sync: {Serializer.Serialize(database.GetLastSyncInfo())}");
            var records = database.GetRecords(new AuditRecordFilter { Limit = 2 }, out var isLimitExceeded);
            Console.WriteLine($"records (limit 2, exceeded {isLimitExceeded}): {string.Join(", ", records.Select(x => $"{x.Id} {x.Text1}"))}");
        }
        finally
        {
            database.Terminate();
        }

        // The VA history part runs only when a third argument is given, and only after the audit
        // database has been terminated.
        if (args.Length > 2)
            VAHistory(type, args[2]);
        return 0;
    }

    private static void VAHistory(DatabaseType type, string connectionString)
    {
        // Postgres, MySql and SqlClient get their own factory, and any other type, Sqlite
        // included, gets the Sqlite one; the cast on the first arm gives the switch the common
        // type VAHistoryDbFactory.
        using var factory = type switch
        {
            DatabaseType.Postgres => (VAHistoryDbFactory)new CYNOTECManagedDatabases.Postgres.PostgresVAHistoryDatabaseFactory(connectionString, "example-system"),
            DatabaseType.MySql => new CYNOTECManagedDatabases.MySql.MySqlVAHistoryDatabaseFactory(connectionString, "example-system"),
            DatabaseType.SqlClient => new CYNOTECManagedDatabases.SqlClient.SqlClientVAHistoryDatabaseFactory(connectionString, "example-system"),
            _ => new CYNOTECManagedDatabases.Sqlite.SqliteVAHistoryDatabaseFactory(connectionString, "example-system", true)
        };
        using var connection = factory.GetDbConnection();
        connection.Open();
        factory.Clear(connection);
        factory.Create(connection);
        factory.Initialize(connection, false);
        Console.WriteLine($"VA schema valid: {factory.Test(connection, Console.WriteLine).IsValid}, instance {factory.InstanceUid}");

        var channel = Guid.NewGuid();
        // Only the first record gets this tag, and its record id is set once the ids are reserved;
        // the tag query below filters by this tag's Uid.
        var tag = new VAHistoryAsset { Uid = Guid.NewGuid(), Tag = "wanted", Color = 0xFF0000 };
        var records = new List<VAHistoryRecord>
        {
            new VAHistoryRecord { Value = "AB-123", NormValue = "AB123", Attributes = "color=red", Time = DateTime.UtcNow.ToOADate(), ChannelUid = channel, ChannelTitle = "Gate", RecordType = (int)VAHistoryRecordType.LicensePlate, Assets = { tag } },
            new VAHistoryRecord { Value = "CD-456", NormValue = "CD456", Attributes = "color=blue", Time = DateTime.UtcNow.ToOADate(), ChannelUid = channel, ChannelTitle = "Gate", RecordType = (int)VAHistoryRecordType.LicensePlate }
        };
        var repository = factory.GetVAHistoryRepository();
        // The write lock is taken before the transaction begins and, by using-disposal order,
        // released only after the transaction is disposed.
        using (factory.AcquireLock(LockMode.Write))
        using (var transaction = connection.BeginTransaction(factory.GetUpdateIsolationLevel()))
        {
            // The result is treated as the id just below the reserved block: with a result of 40,
            // the two records become 41 and 42.
            var id = repository.ReserveIdentifiers(connection, transaction, records.Count);
            records.ForEach(x => x.Id = ++id);
            tag.VAHistoryRecord_Id = records[0].Id;
            // The Sqlite repository resolves each record's channel and the tag to ids within the
            // same transaction and inserts plain Record and RecordTag rows; the other backends
            // insert the VAHistoryRecord objects and their asset directly.
            if (repository is CYNOTECManagedDatabases.Sqlite.SqliteVAHistoryRepository sqlite)
            {
                factory.GetRecordInserter().Insert(records.Select(x => new Record { Id = x.Id, Value = x.Value, NormValue = x.NormValue, Attributes = x.Attributes, Time = x.Time, ChannelId = sqlite.GetChannelId(connection, transaction, x.ChannelUid, x.ChannelTitle, x.RecordType) }), connection, transaction);
                factory.GetRecordTagInserter().Insert(new[] { new RecordTag { RecordId = tag.VAHistoryRecord_Id, TagId = sqlite.GetTagId(connection, transaction, tag.Uid, tag.Tag, tag.Color) } }, connection, transaction);
            }
            else
            {
                factory.GetVAHistoryInserter().Insert(records, connection, transaction);
                factory.GetVAAssetInserter().Insert(new[] { tag }, connection, transaction);
            }
            transaction.Commit();
        }

        // Three filters run in turn: at most 10 records, records carrying the tag, and a
        // normalized name fragment with an attribute word. Each result prints its id, value and
        // the record's asset tags.
        foreach (var filter in new[] { new VAHistoryQueryFilter { Limit = 10 }, new VAHistoryQueryFilter { Tags = new[] { tag.Uid } }, new VAHistoryQueryFilter { NameNorm = "CD4", AttributesList = new List<string> { "blue" } } })
        {
            Console.WriteLine($"query {Serializer.Serialize(filter)}: {string.Join(", ", repository.GetVAHistoryRecords(filter, connection).Select(x => $"{x.Id} {x.Value} [{string.Join(" ", x.Assets.Select(a => a.Tag))}]"))}");
        }
        // Reserves 100 further ids outside any transaction and prints the value returned.
        Console.WriteLine($"reserved from: {repository.ReserveIdentifiers(connection, null, 100)}");
        Console.WriteLine($"maintenance id rotated: {repository.UpdateMaintenanceId(connection, null)}, {repository.UpdateMaintenanceId(connection, null)}");
        if (type == DatabaseType.Postgres)
            Console.WriteLine($"stored channels: {Serializer.Serialize(repository.GetStoredChannels(connection, null))}");
    }
}
