/*
 * Stores audit records in a relational database (Postgres, MySQL, SQL Server or SQLite) and tracks
 * how far the stored audit trail has been synchronised for one system. It builds on the shared
 * base that owns the configuration, the live session and the background threads. InsertRecords
 * writes a batch and the batch's sync position in one transaction, then wakes the periodic thread,
 * which runs retention cleanup through OnPeriodicTask. TestConfiguration runs connect, test and
 * schema commands against a configuration sent as serialized text, with its own connection. For
 * schema commands it pauses the base while the command runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using CYNOTECManagedDatabases.Data;
using CYNOTECManagedDatabases.Serialization;

#region Aliases
using DatabaseInfo = CYNOTECManagedDatabases.Serialization.DatabaseInfo;
#endregion

namespace CYNOTECManagedDatabases
{

    public class AuditDatabase : DatabaseShared<AuditDatabaseConfig, AuditDbFactory>, IAuditDatabase
    {
        /// <summary>
        /// Runs once, before the type is first used, so logging is configured before any instance
        /// logs from its constructor.
        /// </summary>
        static AuditDatabase()
        {
            Logging.ConfigureLogger();
        }


        /// <summary>
        /// Shared by GetLastSyncInfo and InsertRecords, so a reader never sees the sync position
        /// while a batch and its position are half written.
        /// </summary>
        private readonly object _insertSyncLock = new object();

        private readonly object _periodicTaskLock = new object();


        /// <summary>
        /// Guarded by _periodicTaskLock and read and written only inside OnPeriodicTask.
        /// </summary>
        private bool _isPeriodicTaskRunning;


        public AuditDatabase(IDatabaseEventHandler databaseEventHandler)
            : base(databaseEventHandler)
        {
            Logger.Trace("");
        }

        /// <summary>
        /// Returns null when the repository holds no sync row for this SystemId, because the
        /// conversion is null-propagated.
        /// </summary>
        public AuditSyncInfo GetLastSyncInfo()
        {
            lock (_insertSyncLock)
            {
                var session = GetSession();

                Logger.Trace(session?.Factory.Name ?? "");

                // A missing session and a closed connection are handled alike: ConnectionEvent is
                // signalled before the throw, so the base's connection handling is woken up.
                if (session?.Connection?.State != ConnectionState.Open)
                {
                    ConnectionEvent.Set();

                    throw new InvalidOperationException("Not connected");
                }

                return session.Factory.GetAuditRepository().GetDbSyncInfo(session.Configuration.SystemId, session.Connection)?.ToAuditSyncInfo();
            }
        }

        /// <summary>
        /// Throws "Not connected" through EnsureSessionConnected when there is no open session
        /// connection; nothing is written in that case.
        /// </summary>
        public void InsertRecords(List<AuditRecord> records)
        {
            lock (_insertSyncLock)
            {
                var session = EnsureSessionConnected();

                Logger.Trace($"{session.Factory.Name} records.Count={records.Count}");

                var recordsToInsert = new List<ExternalAuditRecord>();

                // Seeds below any real time; an empty batch leaves the stored position as it is.
                var lastSyncTime = -1.0;

                var lastSyncRefId = 0L;

                // The maximum time and the maximum Id are tracked separately, so they can come
                // from different records. For example, (Time 5, Id 9) and (Time 7, Id 3) give Time
                // 7 and RefId 9.
                foreach (var record in records.OrderBy(x => x.Time))
                {
                    recordsToInsert.Add(record.ToExternalAuditRecord());

                    if (record.Time > lastSyncTime)
                    {
                        lastSyncTime = record.Time;
                    }

                    if (record.Id > lastSyncRefId)
                    {
                        lastSyncRefId = record.Id;
                    }
                }


                // The records and the new sync position commit together. If Insert or
                // UpdateDbSyncInfo throws, the transaction is disposed without Commit, so neither
                // is kept.
                using (var transaction = session.Connection.BeginTransaction(session.Factory.GetUpdateIsolationLevel()))
                {
                    // The inserter comes from the session's service provider, where
                    // ConfigureServices registered the factory's audit inserter.
                    session.Services.GetRequiredService<IInserter<ExternalAuditRecord>>().Insert(recordsToInsert, session.Connection, transaction);

                    // An empty batch still goes through Insert, but the stored position is left
                    // alone rather than overwritten with -1 and 0.
                    if (recordsToInsert.Count > 0)
                    {
                        session.Factory.GetAuditRepository().UpdateDbSyncInfo(new DbSyncInfo
                        {
                            SystemId = session.Configuration.SystemId,
                            RefId = lastSyncRefId,
                            Time = lastSyncTime
                        }, session.Connection, transaction);
                    }

                    transaction.Commit();
                }

                // Runs only after a successful commit. It signals the periodic thread so cleanup
                // can follow the new rows.
                BeginPeriodicTask();
            }
        }

        /// <summary>
        /// Always returns a serialized CommandResponse, including when deserialization or the
        /// command fails. In that case Message and Result come from the exception and Log holds
        /// whatever was logged so far.
        /// </summary>
        public override string TestConfiguration(string data)
        {
            AuditCommandRequest request = null;

            var sb = new StringBuilder(65535);

            try
            {
                request = Serializer.Deserialize<AuditCommandRequest>(data);

                if (request == null)
                {
                    throw new InvalidOperationException("Invalid request");
                }

                // CreateSchema and ResetSchema pause the base, so GetConfigSource returns null
                // while the schema changes. Connect, Test and any other request type run without
                // pausing.
                var pause = request.RequestType == DatabaseCommandRequestType.CreateSchema || request.RequestType == DatabaseCommandRequestType.ResetSchema;

                try
                {
                    if (pause)
                    {
                        Pause();
                    }

                    var configuration = new AuditDatabaseConfig(request);

                    var factory = GetDbFactory(configuration);

                    // The log callback appends under a lock on the builder. The factory's Test may
                    // call it any number of times.
                    var result = ProcessCommandRequest(factory, request.RequestType, x =>
                    {
                        lock (sb)
                        {
                            sb.AppendLine(x);
                        }
                    });

                    result.RequestGuid = request.RequestGuid;


                    result.Log = sb.ToString();

                    return Serializer.Serialize(result);

                }
                finally
                {
                    // Runs even when the command throws, so each Pause here is matched by exactly
                    // one Continue.
                    if (pause)
                    {
                        Continue();
                    }
                }

            }
            catch (Exception ex)
            {
                return Serializer.Serialize(new CommandResponse
                {
                    Message = ex.Message,
                    RequestGuid = request?.RequestGuid ?? Guid.Empty,
                    Result = ex.HResult,
                    Log = sb.ToString()
                });
            }

        }

        /// <summary>
        /// Every case opens its own connection from the given factory, not the live session's, and
        /// disposes it on return. A failed Open is logged through the callback and rethrown to the
        /// caller.
        /// </summary>
        protected CommandResponse ProcessCommandRequest(IDbFactory factory, DatabaseCommandRequestType requestType, Action<string> log)
        {
            switch (requestType)
            {
                case DatabaseCommandRequestType.Connect:

                    using (var connection = factory.GetDbConnection())
                    {
                        try
                        {
                            connection.Open();

                            log("Connection - Succeeded");
                        }
                        catch (Exception ex)
                        {
                            log($"Connection - Failed: {ex.HResult} {ex.Message}");

                            throw;
                        }
                    }

                    return new CommandResponse();

                case DatabaseCommandRequestType.Test:

                    using (var connection = factory.GetDbConnection())
                    {
                        try
                        {
                            connection.Open();

                            log("Connection -  Connected");
                            
                            // An opened connection with no database name is treated as a failure.
                            // It is logged as "Connection - Failed" and rethrown like an Open
                            // error.
                            if (string.IsNullOrEmpty(connection.Database))
                            {
                                throw new InvalidOperationException("Database name is not specified.");
                            }

                            log("Connection - Succeeded");
                        }
                        catch (Exception ex)
                        {
                            log($"Connection - Failed: {ex.HResult} {ex.Message}");

                            throw;
                        }

                        var testResults = factory.Test(connection, log);

                        // 0 means the factory's test found the database valid; -999 means it did
                        // not. The full test results travel in Data under "DatabaseInfo".
                        var result = testResults.IsValid ? 0 : -999;

                        return new CommandResponse { Result = result, Data = new Dictionary<string, object> { ["DatabaseInfo"] = testResults } };
                    }

                case DatabaseCommandRequestType.CreateSchema:

                    using (var connection = factory.GetDbConnection())
                    {
                        try
                        {
                            connection.Open();

                            log("Connection - Succeeded");
                        }
                        catch (Exception ex)
                        {
                            log($"Connection - Failed: {ex.HResult} {ex.Message}");

                            throw;
                        }

                        // Create runs before Initialize, and the schema is then tested on the same
                        // connection, so the response reports the state just created.
                        factory.Create(connection);

                        factory.Initialize(connection, false);

                        log("CreateSchema - Completed");

                        var testResults = factory.Test(connection, log);

                        var result = testResults.IsValid ? 0 : -999;

                        return new CommandResponse { Result = result, Data = new Dictionary<string, object> { ["DatabaseInfo"] = testResults } };
                    }

                case DatabaseCommandRequestType.ResetSchema:

                    using (var connection = factory.GetDbConnection())
                    {
                        try
                        {
                            connection.Open();

                            log("Connection - Succeeded");
                        }
                        catch (Exception ex)
                        {
                            log($"Connection - Failed: {ex.HResult} {ex.Message}");

                            throw;
                        }

                        // ResetSchema is CreateSchema preceded by Clear on the same connection.
                        factory.Clear(connection);

                        factory.Create(connection);

                        factory.Initialize(connection, false);

                        log("ResetSchema - Completed");

                        var testResults = factory.Test(connection, log);

                        var result = testResults.IsValid ? 0 : -999;

                        return new CommandResponse { Result = result, Data = new Dictionary<string, object> { ["DatabaseInfo"] = testResults } };
                    }

                // Unhandled request types return an empty response without opening a connection.
                default:

                    return new CommandResponse();

            }
        }

        /// <summary>
        /// Reads on a fresh connection under the factory's read isolation level, not on the session
        /// connection. It therefore does not take _insertSyncLock and can run alongside
        /// InsertRecords.
        /// </summary>
        public List<AuditRecord> GetRecords(AuditRecordFilter auditRecordFilter, out bool isLimitExceeded)
        {
            var session = GetSession();

            Logger.Trace($"{session?.Factory.Name} filter.Limit={auditRecordFilter.Limit}");
            
            if (session == null)
            {
                throw new InvalidOperationException("Not connected");
            }

            var filter = auditRecordFilter.ToAuditRecordFilter();

            // One extra row is requested to detect overflow. With Limit 100 the query asks for
            // 101; if 101 rows come back, isLimitExceeded is true.
            filter.Limit += 1;

            IList<ExternalAuditRecord> rv;

            using (var connection = session.Factory.GetDbConnection())
            {             
                connection.Open();

                using (var transaction = connection.BeginTransaction(session.Factory.GetReadIsolationLevel()))
                {
                    rv = session.Factory.GetAuditRepository().GetAuditRecords(filter, connection, transaction);
                }
            }

            Logger.Debug($" {session.Factory.Name} read {rv.Count} recods");

            isLimitExceeded = rv.Count > auditRecordFilter.Limit;

            return rv.Select(x => x.ToAuditRecord()).ToList();
        }


        /// <summary>
        /// Registers the factory's audit inserter as a singleton, which InsertRecords resolves from
        /// session.Services.
        /// </summary>
        protected override void ConfigureServices(ServiceCollection services, AuditDatabaseConfig configuration, AuditDbFactory dbFactory, DbConnection connection)
        {
            services.AddSingleton<IInserter<ExternalAuditRecord>>(dbFactory.GetAuditInserter());
        }


        protected override AuditDatabaseConfig GetConfiguration(DatabaseConfiguration config)
        {
            return new AuditDatabaseConfig(config);
        }

        /// <summary>
        /// Maps DatabaseType to the matching provider factory, passing the connection string
        /// through. Any other value throws ArgumentOutOfRangeException.
        /// </summary>
        protected override AuditDbFactory GetDbFactory(AuditDatabaseConfig configuration)
        {
            switch (configuration.DatabaseType)
            {
                case DatabaseType.Postgres:

                    return new Postgres.PostgresAuditDatabaseFactory(configuration.ConnectionString);

                case DatabaseType.MySql:

                    return new MySql.MySqlAuditDatabaseFactory(configuration.ConnectionString);

                case DatabaseType.SqlClient:

                    return new SqlClient.SqlClientAuditDatabaseFactory(configuration.ConnectionString);

                case DatabaseType.Sqlite:

                    return new Sqlite.SqliteAuditDatabaseFactory(configuration.ConnectionString);

                default:

                    throw new ArgumentOutOfRangeException(nameof(configuration.DatabaseType), configuration.DatabaseType, null);
            }
        }

        /// <summary>
        /// Called from the base's periodic thread. It does nothing when there is no session.
        /// </summary>
        protected override void OnPeriodicTask()
        {
            Logger.Trace("");

            try
            {
                lock (_periodicTaskLock)
                {
                    if (_isPeriodicTaskRunning)
                    {
                        return;
                    }

                    _isPeriodicTaskRunning = true;
                }

                var session = GetSession();

                if (session == null)
                {
                    return;
                }

                // Retention is enforced by the repository from the configured day and record
                // limits, with the session itself passed in.
                session.Factory.GetAuditRepository().Cleanup(session.Configuration.MaxDaysToKeep, session.Configuration.MaxRecordsToKeep, session);
            }
            finally
            {
                lock (_periodicTaskLock)
                {
                    _isPeriodicTaskRunning = false;
                }
            }
        }

        /// <summary>
        /// Calls are removed unless DEBUG is defined. It polls once a second for up to five seconds
        /// and returns as soon as a debugger is attached.
        /// </summary>
        [Conditional("DEBUG")]
        private static void WaitDebugger()
        {
            for (var i = 0; i < 5; i++)
            {
                if (Debugger.IsAttached)
                {
                    return;
                }

                Thread.Sleep(1000);
            }
        }
    }
}
