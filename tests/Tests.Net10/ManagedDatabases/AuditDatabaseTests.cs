/*
 * Drives the audit database the way the server does, across several SQL backends. Schema commands
 * go in as serialized requests through TestConfiguration and come back as JSON carrying Result,
 * Log, Message and Data. Records go only through a live session that SetConfiguration opens. In
 * the session tests the schema is reset on a first instance, which is then terminated before
 * Connect opens a new one with the same event handler. Connection changes arrive in order through
 * that handler's Next, and every test terminates its last instance in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CYNOTECManagedDatabases;
using CYNOTECManagedDatabases.Serialization;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.ManagedDatabases
{
    /// <summary>
    /// The audit database as the server drives it: admin commands as JSON, then a configuration
    /// that opens the session the records go through.
    /// </summary>
    [Collection("ManagedDatabases")]
    public class AuditDatabaseTests
    {
        /// <summary>
        /// MemberData runs each theory once for every backend that Backends.All yields from the
        /// listed types.
        /// </summary>
        public static IEnumerable<object[]> Types => Backends.All(DatabaseType.Postgres, DatabaseType.MySql, DatabaseType.Sqlite, DatabaseType.SqlClient);

        /// <summary>
        /// These are the limits the cleanup test traces against: 30 days first, then 3 records.
        /// </summary>
        private static AuditConfiguration Configuration(DatabaseType type) => new AuditConfiguration
        {
            DatabaseType = type,
            ConnectionString = Backends.ConnectionString(type, "audit"),
            MaxDaysToKeep = 30,
            MaxRecordsToKeep = 3
        };

        private static JObject Command(AuditDatabase database, DatabaseCommandRequestType requestType, AuditConfiguration configuration)
        {
            var guid = Guid.NewGuid();
            var response = JObject.Parse(database.TestConfiguration(Serializer.Serialize(new AuditCommandRequest
            {
                RequestType = requestType,
                RequestGuid = guid,
                Configuration = configuration
            })));
            // The response must echo the request's GUID, so a reply can be matched to the command
            // that produced it.
            Assert.Equal(guid, (Guid)response["RequestGuid"]);
            return response;
        }

        /// <summary>
        /// Time is an OLE Automation date taken daysAgo days before now, so a larger daysAgo means
        /// an older record.
        /// </summary>
        private static AuditRecord Record(long id, double daysAgo) => new AuditRecord
        {
            Id = id, Time = DateTime.UtcNow.AddDays(-daysAgo).ToOADate(), Class = 1, Event = 7, UserName = "admin", Text1 = $"record {id}"
        };

        /// <summary>Opens the live session for the configuration and waits until it is connected.</summary>
        private static AuditDatabase Connect(AuditConfiguration configuration, EventHandler events)
        {
            var database = new AuditDatabase(events);
            database.SetConfiguration(new DatabaseConfiguration { IsEnabled = true, SystemId = "system-1", ConfigurationData = Serializer.Serialize(configuration) });
            // Next yields a (connected, name) pair; a Postgres session is expected to report the
            // provider name "Npgsql", and the other backends their DatabaseType name.
            Assert.Equal((true, configuration.DatabaseType == DatabaseType.Postgres ? "Npgsql" : configuration.DatabaseType.ToString()), events.Next());
            return database;
        }

        [Theory]
        [MemberData(nameof(Types))]
        public void ResetSchemaCreatesValidSchemaAndTestFindsItMissingAfterClear(DatabaseType type)
        {
            // No event handler is passed, because this test uses only admin commands and never
            // opens a session.
            var database = new AuditDatabase(null);
            try
            {
                var configuration = Configuration(type);
                var reset = Command(database, DatabaseCommandRequestType.ResetSchema, configuration);
                Assert.Equal(0, (int)reset["Result"]);
                Assert.True((bool)reset["Data"]["DatabaseInfo"]["IsValid"]);
                Assert.Contains("ResetSchema - Completed", (string)reset["Log"]);

                // CreateSchema over an existing schema fails on the existing tables.
                Assert.NotEqual(0, (int)Command(database, DatabaseCommandRequestType.CreateSchema, configuration)["Result"]);

                // Goes through the subclass below to get this backend's factory and clear the
                // database directly, outside the admin commands.
                var factory = new AuditDatabaseFactoryAccess(configuration).Factory;
                using (var connection = factory.GetDbConnection())
                {
                    connection.Open();
                    factory.Clear(connection);
                }

                var test = Command(database, DatabaseCommandRequestType.Test, configuration);
                // After Clear, Test reports -999 and a failed schema step in its log; a fresh
                // CreateSchema then makes Test pass again.
                Assert.Equal(-999, (int)test["Result"]);
                Assert.Contains("Schema - Failed", (string)test["Log"]);

                Assert.Equal(0, (int)Command(database, DatabaseCommandRequestType.CreateSchema, configuration)["Result"]);
                Assert.Equal(0, (int)Command(database, DatabaseCommandRequestType.Test, configuration)["Result"]);
            }
            finally
            {
                database.Terminate();
            }
        }

        [Theory]
        [MemberData(nameof(Types))]
        public void InsertRecordsStoresSyncPositionAndGetRecordsHonoursLimit(DatabaseType type)
        {
            var configuration = Configuration(type);
            // With 0 here, the assertions below expect all five inserted records to stay.
            configuration.MaxRecordsToKeep = 0;
            var events = new EventHandler();
            var database = new AuditDatabase(events);
            try
            {
                Assert.Equal(0, (int)Command(database, DatabaseCommandRequestType.ResetSchema, configuration)["Result"]);
                // The command instance is ended, and Connect opens a fresh instance with the same
                // event handler for the session.
                database.Terminate();
                database = Connect(configuration, events);

                // A freshly reset schema has no sync position yet.
                Assert.Null(database.GetLastSyncInfo());

                // Ids need not rise with time: the sync position takes each maximum on its own.
                database.InsertRecords(new List<AuditRecord> { Record(12, 1), Record(11, 0.5), Record(10, 0.1) });
                database.InsertRecords(new List<AuditRecord> { Record(14, 0.2), Record(13, 0.3) });
                // An empty batch keeps the stored position.
                database.InsertRecords(new List<AuditRecord>());

                // The position comes from the last non-empty batch: RefId is its highest id, 14,
                // and Time is its newest time, record 14 at 0.2 days ago, even though record 10 at
                // 0.1 days ago is newer overall.
                var sync = database.GetLastSyncInfo();
                Assert.Equal(14, sync.RefId);
                // Taken again a moment later: within a ten-thousandth of a day (rounding both to 4
                // places could still split them).
                Assert.Equal(Record(0, 0.2).Time, sync.Time, 0.0001);

                // Limit 2 returns three records together with the flag, so one record past the
                // limit comes back.
                var limited = database.GetRecords(new AuditRecordFilter { Limit = 2 }, out var isLimitExceeded);
                Assert.True(isLimitExceeded);
                // Records come newest first: 10 at 0.1 days, 14 at 0.2, 13 at 0.3, then 11 at 0.5
                // and 12 at 1 day, so ids give no order.
                Assert.Equal(new long[] { 10, 14, 13 }, limited.Select(x => x.Id));

                var all = database.GetRecords(new AuditRecordFilter { Limit = 10 }, out isLimitExceeded);
                Assert.False(isLimitExceeded);
                Assert.Equal(new long[] { 10, 14, 13, 11, 12 }, all.Select(x => x.Id));
                Assert.Equal("record 12", all.Last().Text1);
                Assert.Equal("admin", all.Last().UserName);

                // A disabled configuration closes the session; enabling it again reconnects.
                database.SetConfiguration(new DatabaseConfiguration { IsEnabled = false });
                Assert.Equal((false, "Disconnected"), events.Next());
                // Without a session, calls that need the database throw InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => database.GetLastSyncInfo());
                database.SetConfiguration(new DatabaseConfiguration { IsEnabled = true, SystemId = "system-1", ConfigurationData = Serializer.Serialize(configuration) });
                Assert.True(events.Next().IsConnected);
                // After reconnecting, the sync position is read back from the database and is
                // still 14.
                Assert.Equal(14, database.GetLastSyncInfo().RefId);
            }
            finally
            {
                database.Terminate();
            }
        }

        [Theory]
        [MemberData(nameof(Types))]
        public void CleanupDropsRecordsOlderThanMaxDaysThenTheOldestBeyondMaxRecords(DatabaseType type)
        {
            var configuration = Configuration(type);
            var events = new EventHandler();
            var database = new AuditDatabase(events);
            try
            {
                Assert.Equal(0, (int)Command(database, DatabaseCommandRequestType.ResetSchema, configuration)["Result"]);
                database.Terminate();
                database = Connect(configuration, events);

                // With the limits above, record 1 at 40 days is past 30 days, which leaves four
                // records; the oldest of those, record 2 at 5 days, is beyond the three to keep,
                // so 5, 4 and 3 remain.
                database.InsertRecords(new List<AuditRecord> { Record(1, 40), Record(2, 5), Record(3, 4), Record(4, 3), Record(5, 2) });

                // The insert starts the cleanup on the periodic-task thread.
                List<AuditRecord> records = null;
                // Polls up to 100 times with 100 ms pauses, about ten seconds; if the count never
                // reaches 3, the assertion below fails on the last list read.
                for (var i = 0; i < 100; i++)
                {
                    records = database.GetRecords(new AuditRecordFilter { Limit = 10 }, out _);
                    if (records.Count == 3)
                        break;
                    Thread.Sleep(100);
                }

                Assert.Equal(new long[] { 5, 4, 3 }, records.Select(x => x.Id));
            }
            finally
            {
                database.Terminate();
            }
        }

        [Theory]
        [MemberData(nameof(Types))]
        public void WrongConnectionStringGivesErrorResponseAndRetries(DatabaseType type)
        {
            var configuration = Configuration(type);
            configuration.ConnectionString = Backends.WrongConnectionString(type);
            var events = new EventHandler();
            var database = new AuditDatabase(events);
            try
            {
                // The Connect command reports the failure in Result, Message and Log, and the call
                // returns normally instead of throwing.
                var response = Command(database, DatabaseCommandRequestType.Connect, configuration);
                Assert.NotEqual(0, (int)response["Result"]);
                Assert.False(string.IsNullOrEmpty((string)response["Message"]));
                Assert.Contains("Connection - Failed", (string)response["Log"]);

                database.SetConfiguration(new DatabaseConfiguration { IsEnabled = true, SystemId = "system-1", ConfigurationData = Serializer.Serialize(configuration) });
                // The live session fails with the wrong connection string, and a second
                // disconnected event follows from another attempt.
                Assert.False(events.Next().IsConnected);
                Assert.False(events.Next().IsConnected);
                Assert.Throws<InvalidOperationException>(() => database.GetLastSyncInfo());
                // Inserts are refused in the same way while no session is connected.
                Assert.Throws<InvalidOperationException>(() => database.InsertRecords(new List<AuditRecord> { Record(1, 0) }));
            }
            finally
            {
                database.Terminate();
            }
        }

        /// <summary>Reaches the factory AuditDatabase picks for a configuration.</summary>
        private class AuditDatabaseFactoryAccess : AuditDatabase
        {
            /// <summary>
            /// The base is built with no event handler; GetDbFactory builds the factory from the
            /// configuration, and Terminate then ends the instance, so only Factory stays in use.
            /// </summary>
            public AuditDatabaseFactoryAccess(AuditConfiguration configuration) : base(null)
            {
                Factory = GetDbFactory(new AuditDatabaseConfig(configuration));
                Terminate();
            }

            public CYNOTECManagedDatabases.Data.AuditDbFactory Factory { get; }
        }
    }
}
