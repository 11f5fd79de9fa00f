/*
 * Exercises the VA history factories on four backends. Factory picks the factory class for a
 * backend, ResetSchema clears, creates and initializes the schema on an open connection so each
 * theory starts empty, Insert writes records and their tags as the server does, and Query returns
 * the ids of matching records. Theories run once per backend through MemberData, inside the
 * collection whose fixture created the databases. After a reset, ids come out 1, 2, 3 in insert
 * order, which the assertions rely on.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using CYNOTECManagedDatabases.Data;
using CYNOTECManagedDatabases.MySql;
using CYNOTECManagedDatabases.Postgres;
using CYNOTECManagedDatabases.Serialization;
using CYNOTECManagedDatabases.SqlClient;
using CYNOTECManagedDatabases.Sqlite;
using Xunit;

namespace Tests.ManagedDatabases
{
    /// <summary>
    /// VA history through the factories, the way the server's VA history database uses them.
    /// </summary>
    [Collection("ManagedDatabases")]
    public class VAHistoryTests
    {
        public static IEnumerable<object[]> Types => Backends.All(DatabaseType.Postgres, DatabaseType.MySql, DatabaseType.Sqlite, DatabaseType.SqlClient);

        /// <summary>
        /// Random GUIDs shared by the whole class; every test resets the schema first, so their
        /// records never mix.
        /// </summary>
        private static readonly Guid ChannelA = Guid.NewGuid(), ChannelB = Guid.NewGuid(), TagX = Guid.NewGuid(), TagY = Guid.NewGuid();

        /// <summary>
        /// A fixed base time; each record sits a whole number of units before it.
        /// </summary>
        private const double Now = 46000;

        public static VAHistoryDbFactory Factory(DatabaseType type, string systemId = "system-1")
        {
            var connectionString = Backends.ConnectionString(type, "va");
            switch (type)
            {
                case DatabaseType.Postgres: return new PostgresVAHistoryDatabaseFactory(connectionString, systemId);
                case DatabaseType.MySql: return new MySqlVAHistoryDatabaseFactory(connectionString, systemId);
                case DatabaseType.SqlClient: return new SqlClientVAHistoryDatabaseFactory(connectionString, systemId);
                default: return new SqliteVAHistoryDatabaseFactory(connectionString, systemId, false);
            }
        }

        /// <summary>
        /// Clear, Create and Initialize run in that order on the opened connection, which stays
        /// open and is disposed by the caller.
        /// </summary>
        private static DbConnection ResetSchema(VAHistoryDbFactory factory)
        {
            var connection = factory.GetDbConnection();
            connection.Open();
            factory.Clear(connection);
            factory.Create(connection);
            factory.Initialize(connection, false);
            return connection;
        }

        /// <summary>
        /// NormValue drops dashes and upper-cases, so "AB-123" becomes "AB123" and "CD-456" becomes
        /// "CD456"; each tag becomes an asset with the same color.
        /// </summary>
        private static VAHistoryRecord NewRecord(Guid channel, VAHistoryRecordType type, string value, string attributes, double time, params (Guid Uid, string Tag)[] tags) => new VAHistoryRecord
        {
            Value = value, NormValue = value.Replace("-", "").ToUpperInvariant(), Attributes = attributes, Time = time,
            X = 0.1, Y = 0.2, W = 0.3, H = 0.4, ChannelUid = channel, ChannelTitle = "Camera " + channel.ToString().Substring(0, 4), RecordType = (int)type,
            Assets = tags.Select(x => new VAHistoryAsset { Uid = x.Uid, Tag = x.Tag, Color = 0xFF0000 }).ToList()
        };

        /// <summary>Reserves ids for the records and writes them with their tags, as the server does.</summary>
        public static void Insert(VAHistoryDbFactory factory, DbConnection connection, List<VAHistoryRecord> records)
        {
            // The write lock is taken before the transaction begins and held until it ends.
            using (factory.AcquireLock(LockMode.Write))
            using (var transaction = connection.BeginTransaction(factory.GetUpdateIsolationLevel()))
            {
                // ReserveIdentifiers returns the value just before the reserved block, so ++id
                // hands out returned+1 through returned+count: 1, 2, 3 after a reset.
                var id = factory.GetVAHistoryRepository().ReserveIdentifiers(connection, transaction, records.Count);
                records.ForEach(x => x.Id = ++id);
                // Assets take their record's id, so this has to follow the id assignment.
                records.ForEach(x => x.Assets.ForEach(a => a.VAHistoryRecord_Id = x.Id));

                // For SQLite, channels and tags are looked up by GetChannelId and GetTagId inside
                // the same transaction, and Record and RecordTag rows are written with those ids.
                if (factory.GetRepository() is SqliteVAHistoryRepository sqlite)
                {
                    factory.GetRecordInserter().Insert(records.Select(x => new CYNOTECManagedDatabases.Data.Record
                    {
                        Id = x.Id, Value = x.Value, NormValue = x.NormValue, Attributes = x.Attributes, Time = x.Time, X = x.X, Y = x.Y, W = x.W, H = x.H,
                        ChannelId = sqlite.GetChannelId(connection, transaction, x.ChannelUid, x.ChannelTitle, x.RecordType)
                    }), connection, transaction);
                    factory.GetRecordTagInserter().Insert(records.SelectMany(x => x.Assets).Select(x => new RecordTag
                    {
                        RecordId = x.VAHistoryRecord_Id, TagId = sqlite.GetTagId(connection, transaction, x.Uid, x.Tag, x.Color)
                    }), connection, transaction);
                }
                else
                {
                    factory.GetVAHistoryInserter().Insert(records, connection, transaction);
                    factory.GetVAAssetInserter().Insert(records.SelectMany(x => x.Assets), connection, transaction);
                }

                // Nothing written above is committed before this point.
                transaction.Commit();
            }
        }

        private static long[] Query(VAHistoryDbFactory factory, DbConnection connection, VAHistoryQueryFilter filter)
        {
            return factory.GetVAHistoryRepository().GetVAHistoryRecords(filter, connection).Select(x => x.Id).ToArray();
        }

        [Theory]
        [MemberData(nameof(Types))]
        public void CreateSchemaIsValidAndChecksTheSystemIdWhereTheBackendAsksForIt(DatabaseType type)
        {
            using (var factory = Factory(type))
            using (var connection = ResetSchema(factory))
            {
                // A fresh schema passes Test, and the factory's InstanceUid is stored in the
                // database.
                Assert.True(factory.Test(connection, _ => { }).IsValid);
                Assert.Equal(factory.InstanceUid.ToString(), factory.GetVAHistoryRepository().GetDbValue(connection, null, "InstanceUid"));

                // Postgres and SQL Server keep the check on; MySQL and SQLite turn it off.
                var log = new List<string>();
                // A second factory with another system id over the same schema.
                using (var other = Factory(type, "system-2"))
                {
                    Assert.Equal(type == DatabaseType.MySql || type == DatabaseType.Sqlite, other.Test(connection, log.Add).IsValid);
                }

                factory.Clear(connection);
                // After Clear, Test fails and logs the missing DBDETAILS table.
                Assert.False(factory.Test(connection, log.Add).IsValid);
                Assert.Contains("Schema - Failed: no DBDETAILS table", log);
            }
        }

        [Fact]
        public void SqliteFactoryCreatesItsSchemaOnInitializeWhenAskedTo()
        {
            // A unique file name, so the database starts out missing.
            var connectionString = Backends.ConnectionString(DatabaseType.Sqlite, "auto-" + Guid.NewGuid().ToString("N"));
            using (var factory = new SqliteVAHistoryDatabaseFactory(connectionString, "system-1", true))
            using (var connection = factory.GetDbConnection())
            {
                // Initialize runs without a connection and then again on the opened connection;
                // Test afterwards confirms the schema.
                factory.Initialize();
                connection.Open();
                factory.Initialize(connection, true);
                Assert.True(factory.Test(connection, _ => { }).IsValid);
            }
        }

        [Fact]
        public void SqliteFactoryInitializesADatabaseFileNamedWithoutAFolder()
        {
            // The bare file name sits in the working directory; the test only needs Initialize not
            // to throw.
            using (var factory = new SqliteVAHistoryDatabaseFactory($"Data Source=va-{Guid.NewGuid():N}.db", "system-1", true))
            {
                factory.Initialize();
            }
        }

        [Fact]
        public void SqliteQueryIsAbortedFromAnotherThread()
        {
            using (var factory = Factory(DatabaseType.Sqlite))
            using (var extended = factory.GetExtendedConnection())
            {
                Assert.True(extended.IsAbortable);
                extended.Connection.Open();
                // A recursive CTE that counts to a billion runs long enough to be aborted
                // mid-statement.
                var query = System.Threading.Tasks.Task.Run(() => Dapper.SqlMapper.ExecuteScalar<long>(extended.Connection,
                    "WITH RECURSIVE c(x) AS (SELECT 1 UNION ALL SELECT x + 1 FROM c WHERE x < 1000000000) SELECT count(*) FROM c"));
                // The pause lets the statement start before Abort is called.
                System.Threading.Thread.Sleep(100);
                extended.Abort();
                // Interrupted, the statement stops long before it could count a billion rows.
                Assert.True(query.Wait(TimeSpan.FromSeconds(20)));
                Assert.NotEqual(1000000000, query.Result);
            }
        }

        [Theory]
        [MemberData(nameof(Types))]
        public void InsertedRecordsAreFoundByTimeTagsChannelsNameAttributesAndLimit(DatabaseType type)
        {
            using (var factory = Factory(type))
            using (var connection = ResetSchema(factory))
            {
                // Ids 1 to 3: AB-123 on A with tag X, CD-456 on A with X and Y, and John on B with
                // no tags, at Now-3, Now-2 and Now-1.
                Insert(factory, connection, new List<VAHistoryRecord>
                {
                    NewRecord(ChannelA, VAHistoryRecordType.LicensePlate, "AB-123", "color=red;type=car", Now - 3, (TagX, "wanted")),
                    NewRecord(ChannelA, VAHistoryRecordType.LicensePlate, "CD-456", "color=blue;type=truck", Now - 2, (TagX, "wanted"), (TagY, "staff")),
                    NewRecord(ChannelB, VAHistoryRecordType.Face, "John", "color=red;type=person", Now - 1)
                });

                var all = factory.GetVAHistoryRepository().GetVAHistoryRecords(new VAHistoryQueryFilter(), connection);
                // An empty filter returns all records, newest first.
                Assert.Equal(new long[] { 3, 2, 1 }, all.Select(x => x.Id));
                // Ordering by x == TagY puts TagX first (false before true), so asset order in the
                // result does not matter.
                Assert.Equal(new[] { TagX, TagY }, all[1].Assets.Select(x => x.Uid).OrderBy(x => x == TagY));
                Assert.Empty(all[0].Assets);
                Assert.Equal(ChannelB, all[0].ChannelUid);
                Assert.Equal((int)VAHistoryRecordType.Face, all[0].RecordType);
                Assert.Equal("CD-456", all[1].Value);

                Assert.Equal(new long[] { 3, 2 }, Query(factory, connection, new VAHistoryQueryFilter { Limit = 2 }));
                // From Now-3.5 to Now-1.5 takes the records at Now-3 and Now-2, newest first.
                Assert.Equal(new long[] { 2, 1 }, Query(factory, connection, new VAHistoryQueryFilter { From = Now - 3.5, Till = Now - 1.5 }));
                Assert.Equal(new long[] { 2 }, Query(factory, connection, new VAHistoryQueryFilter { Tags = new[] { TagY } }));
                // The limit counts records, not the tags they match.
                Assert.Equal(new long[] { 2, 1 }, Query(factory, connection, new VAHistoryQueryFilter { Tags = new[] { TagX, TagY }, Limit = 2 }));
                Assert.Equal(new long[] { 3 }, Query(factory, connection, new VAHistoryQueryFilter { Channels = new[] { ChannelB } }));
                // Only record 2 comes back, so NameNorm "CD4" matches the start of "CD456" and
                // Name "John" is not applied alongside it.
                Assert.Equal(new long[] { 2 }, Query(factory, connection, new VAHistoryQueryFilter { NameNorm = "CD4", Name = "John" }));
                // A partial value matches: "Joh" finds John.
                Assert.Equal(new long[] { 3 }, Query(factory, connection, new VAHistoryQueryFilter { Name = "Joh" }));
                Assert.Equal(new long[] { 3 }, Query(factory, connection, new VAHistoryQueryFilter { RecordType = VAHistoryRecordType.Face }));
                // Every entry must match in the default mode: only record 1 has both "red" and
                // "car", record 3 lacks "car", and the blank entry excludes nothing.
                Assert.Equal(new long[] { 1 }, Query(factory, connection, new VAHistoryQueryFilter { AttributesList = new List<string> { "red", " ", "car" } }));
                // In Or mode either entry is enough: "person" gives record 3 and "car" gives
                // record 1.
                Assert.Equal(new long[] { 3, 1 }, Query(factory, connection, new VAHistoryQueryFilter { AttributesList = new List<string> { "person", "car" }, AttributesMode = VAHistoryQueryFilter.AttrMode.Or }));
            }
        }

        [Theory]
        [MemberData(nameof(Types))]
        public void ReserveIdentifiersMaintenanceIdAndDbValues(DatabaseType type)
        {
            using (var factory = Factory(type))
            using (var connection = ResetSchema(factory))
            {
                var repository = factory.GetVAHistoryRepository();
                // On a fresh schema, reserving 10 returns 0 and the next reservation returns 10,
                // the end of the first block.
                Assert.Equal(0, repository.ReserveIdentifiers(connection, null, 10));
                Assert.Equal(10, repository.ReserveIdentifiers(connection, null, 5));

                // The first rotation only learns the current id; another instance's rotation makes the next one fail.
                Assert.False(repository.UpdateMaintenanceId(connection, null));
                Assert.True(repository.UpdateMaintenanceId(connection, null));
                // A second repository from the same factory keeps its own notion of the
                // maintenance id.
                var other = factory.GetVAHistoryRepository();
                Assert.False(other.UpdateMaintenanceId(connection, null));
                Assert.True(other.UpdateMaintenanceId(connection, null));
                Assert.False(repository.UpdateMaintenanceId(connection, null));
                Assert.True(repository.UpdateMaintenanceId(connection, null));

                // SetDbValue returns the rows updated: 1 for an existing key, and 0 for an unknown
                // key, which is not added.
                Assert.Equal(1, repository.SetDbValue(connection, null, "SystemId", "system-9"));
                Assert.Equal("system-9", repository.GetDbValue(connection, null, "SystemId"));
                Assert.Equal(0, repository.SetDbValue(connection, null, "NoSuchField", "x"));
            }
        }

        [Fact]
        public void PostgresListsStoredChannelsWithTheirRecordTypes()
        {
            using (var factory = Factory(DatabaseType.Postgres))
            using (var connection = ResetSchema(factory))
            {
                Insert(factory, connection, new List<VAHistoryRecord>
                {
                    NewRecord(ChannelA, VAHistoryRecordType.LicensePlate, "AB-123", "", Now - 3),
                    NewRecord(ChannelA, VAHistoryRecordType.Face, "Ann", "", Now - 2),
                    NewRecord(ChannelB, VAHistoryRecordType.Face, "John", "", Now - 1),
                    NewRecord(ChannelB, VAHistoryRecordType.Face, "Jim", "", Now - 1)
                });

                var response = factory.GetVAHistoryRepository().GetStoredChannels(connection, null);

                Assert.Equal(factory.InstanceUid, response.InstanceUid);
                Assert.Equal(2, response.ChannelInfos.Count);
                // ChannelA holds both record types, so its flags combine by bitwise OR; ChannelB's
                // two Face records give Face alone.
                Assert.Equal(VAHistoryRecordType.LicensePlate | VAHistoryRecordType.Face, response.ChannelInfos.Single(x => x.ChannelGuid == ChannelA).RecordTypes);
                Assert.Equal(VAHistoryRecordType.Face, response.ChannelInfos.Single(x => x.ChannelGuid == ChannelB).RecordTypes);
            }
        }
    }
}
