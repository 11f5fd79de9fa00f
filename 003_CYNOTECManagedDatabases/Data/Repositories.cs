/*
 * Runs the SQL that the audit and VA history databases share, through Dapper. Repository builds
 * statements from pieces (select, delete through a keyed subselect, limit) that a backend can
 * override for its dialect. AuditRepository reads and upserts audit data and deletes old records
 * in chunks, one transaction each, checking the session's cancellation token between chunks.
 * VAHistoryRepository reserves id ranges in DbSequences, reads and writes DbValues, swaps
 * MaintenanceId only while it still holds the value last seen, and turns a query filter into named
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Dynamic;
using System.Linq;
using Dapper;

namespace CYNOTECManagedDatabases.Data
{
    public interface IRepository
    {
        IList<DbDetails> GetDbDetails(DbConnection connection, DbTransaction transaction);
    }

    public interface IAuditRepository : IRepository
    {
        IList<ExternalAuditRecord> GetAuditRecords(AuditQueryFilter auditQueryFilter, DbConnection connection, DbTransaction transaction);

        DbSyncInfo GetDbSyncInfo(string systemId, DbConnection connection, DbTransaction transaction = null);

        void UpdateDbSyncInfo(DbSyncInfo dbSyncInfo, DbConnection connection, DbTransaction transaction);

        void Cleanup(int maxDaysToKeep, long maxRecordsToKeep, ISession session);
    }

    public interface IVAHistoryRepository : IRepository
    {
        IList<VAHistoryRecord> GetVAHistoryRecords(VAHistoryQueryFilter filter, DbConnection connection, DbTransaction transaction = null);

        long ReserveIdentifiers(DbConnection connection, DbTransaction transaction, long amount);

        bool UpdateMaintenanceId(DbConnection connection, DbTransaction transaction);

        VAStoredChannelsResponse GetStoredChannels(DbConnection connection, DbTransaction transaction);

        string GetDbValue(DbConnection connection, DbTransaction transaction, string fieldName);

        int SetDbValue(DbConnection connection, DbTransaction transaction, string fieldName, string value);
    }

    /// <summary>
    /// The SQL all backends share; a backend overrides the pieces its dialect spells otherwise.
    /// where and orderBy come with their keywords ("WHERE ...", "ORDER BY ...").
    /// </summary>
    public abstract class Repository : LoggableObject, IRepository
    {
        public IList<DbDetails> GetDbDetails(DbConnection connection, DbTransaction transaction)
        {
            // Returns every row; DbFactory.Test picks the one with its own DbId.
            return connection.Query<DbDetails>(GetSelectSql("*", "DBDETAILS"), transaction: transaction).ToList();
        }

        /// <summary>
        /// Number of rows Cleanup deletes per transaction, and the cap on each LIMIT it builds.
        /// </summary>
        public virtual int GetChunkSize() => 10_000;

        protected virtual string GetSelectSql(string what, string from, string where = null, string orderBy = null, string limit = null)
        {
            // Null pieces interpolate as empty text, e.g. GetSelectSql("*", "DBDETAILS") gives
            // SELECT * FROM DBDETAILS followed by blanks, which SQL ignores.
            return $"SELECT {what} FROM {from} {where} {orderBy} {limit}";
        }

        protected virtual string GetDeleteSql(string from, string where = null, string orderBy = null, string limit = null, string what = null)
        {
            // The rows are picked by key through a derived table named F_ plus the table name,
            // e.g. ("AUDITLOG", "WHERE Time < @Time", "ORDER BY Time", "LIMIT 10000", "Id") gives
            // DELETE FROM AUDITLOG WHERE Id IN (SELECT Id FROM (SELECT Id FROM AUDITLOG WHERE Time
            // < @Time ORDER BY Time LIMIT 10000) F_AUDITLOG).
            return $"DELETE FROM {from} WHERE {what} IN (SELECT {what} FROM ({GetSelectSql(what, from, where, orderBy, limit)}) F_{from})";
        }

        protected virtual string GetLimitClause(int count)
        {
            // A count of 0 or less gives null, which drops the clause; 50 gives LIMIT 50.
            return count > 0 ? $"LIMIT {count}" : null;
        }
    }

    public abstract class AuditRepository : Repository, IAuditRepository
    {
        /// <summary>Newest first.</summary>
        public IList<ExternalAuditRecord> GetAuditRecords(AuditQueryFilter auditQueryFilter, DbConnection connection, DbTransaction transaction)
        {
            // Id breaks ties between records with the same Time, so the order, and which records a
            // limit keeps, is fixed.
            var sql = GetSelectSql("*", "AUDITLOG", null, "ORDER BY Time DESC, Id DESC", GetLimitClause(auditQueryFilter.Limit));

            return connection.Query<ExternalAuditRecord>(sql, transaction: transaction).ToList();
        }

        public DbSyncInfo GetDbSyncInfo(string systemId, DbConnection connection, DbTransaction transaction = null)
        {
            var sql = GetSelectSql("*", "DBSYNCINFO", "WHERE SystemId = @SystemId");

            return connection.QueryFirstOrDefault<DbSyncInfo>(sql, new { SystemId = systemId }, transaction);
        }

        public void UpdateDbSyncInfo(DbSyncInfo dbSyncInfo, DbConnection connection, DbTransaction transaction)
        {
            // Updates first and inserts only when no row matched, so a SystemId gets its row on
            // its first sync.
            if (connection.Execute("UPDATE DBSYNCINFO SET RefId = @RefId, Time = @Time WHERE SystemId = @SystemId", dbSyncInfo, transaction) == 0)
            {
                connection.Execute("INSERT INTO DBSYNCINFO (SystemId, RefId, Time) VALUES (@SystemId, @RefId, @Time)", dbSyncInfo, transaction);
            }
        }

        /// <summary>
        /// Deletes records older than maxDaysToKeep days (Time is a UTC OLE date), then the oldest
        /// records beyond maxRecordsToKeep, one chunk a transaction; 0 turns a limit off.
        /// </summary>
        public void Cleanup(int maxDaysToKeep, long maxRecordsToKeep, ISession session)
        {
            var factory = session.Factory;

            using (var connection = factory.GetDbConnection())
            {
                // Opens its own connection from the session's factory, which the using block
                // disposes when cleanup ends.
                connection.Open();

                var chunk = GetChunkSize();

                if (maxDaysToKeep > 0)
                {
                    // Cutoff as an OLE date: maxDaysToKeep 30 gives the moment 30 days ago, and
                    // records with a smaller Time are deleted.
                    var time = DateTime.UtcNow.AddDays(-maxDaysToKeep).ToOADate();

                    var sql = GetDeleteSql("AUDITLOG", "WHERE Time < @Time", "ORDER BY Time", GetLimitClause(chunk), "Id");

                    // Deletes chunk after chunk until one removes nothing or cancellation is
                    // requested; the body is empty because Delete does the work.
                    while (!session.CancellationToken.IsCancellationRequested && Delete(factory, connection, sql, new { Time = time }) > 0)
                    {
                    }
                }

                if (maxRecordsToKeep > 0)
                {
                    // Counted once; later deletes lower excess by what they removed instead of
                    // recounting. E.g. 25,000 records, 10,000 to keep and a chunk of 10,000 delete
                    // 10,000 and then 5,000.
                    var excess = connection.ExecuteScalar<long>(GetSelectSql("COUNT(*)", "AUDITLOG")) - maxRecordsToKeep;

                    while (excess > 0 && !session.CancellationToken.IsCancellationRequested)
                    {
                        // Math.Min keeps the limit at or below chunk, so the cast to int cannot
                        // overflow; the oldest Time goes first, with Id breaking ties.
                        var sql = GetDeleteSql("AUDITLOG", null, "ORDER BY Time, Id", GetLimitClause((int)Math.Min(excess, chunk)), "Id");

                        var deleted = Delete(factory, connection, sql, null);

                        // Stops once a delete removes nothing, so a count that no longer matches
                        // the table cannot loop forever.
                        if (deleted == 0)
                        {
                            break;
                        }

                        excess -= deleted;
                    }
                }
            }
        }

        private int Delete(IDbFactory factory, DbConnection connection, string sql, object param)
        {
            // Each chunk commits in its own transaction, so chunks deleted before a cancellation
            // stay deleted.
            using (var transaction = connection.BeginTransaction(factory.GetUpdateIsolationLevel()))
            {
                var deleted = connection.Execute(sql, param, transaction);

                transaction.Commit();

                Logger.Debug($"Cleanup deleted {deleted} records");

                return deleted;
            }
        }
    }

    public abstract class VAHistoryRepository : Repository, IVAHistoryRepository
    {
        private string _maintenanceId;

        public abstract IList<VAHistoryRecord> GetVAHistoryRecords(VAHistoryQueryFilter filter, DbConnection connection, DbTransaction transaction = null);

        /// <summary>
        /// Moves the VAHistoryRecord sequence on by amount and returns where it stood: the caller
        /// owns the ids after the returned value, up to it plus amount.
        /// </summary>
        public virtual long ReserveIdentifiers(DbConnection connection, DbTransaction transaction, long amount)
        {
            // Updates first, then reads the new value back in the same transaction: e.g. 500
            // stored and amount 100 sets 600 and returns 500, giving the caller ids 501 to 600.
            connection.Execute("UPDATE DbSequences SET NumericValue = NumericValue + @Amount WHERE Field = @Table;",
                new { Amount = amount, Table = nameof(VAHistoryRecord) }, transaction);

            var sql = GetSelectSql("*", "DbSequences", "WHERE Field = @Table");

            // QuerySingle throws unless exactly one DbSequences row has the field VAHistoryRecord.
            return connection.QuerySingle<DbValueRecord>(sql, new { Table = nameof(VAHistoryRecord) }, transaction).NumericValue - amount;
        }

        /// <summary>
        /// Replaces MaintenanceId only while it still holds the value this instance last saw;
        /// otherwise reads the current one and returns false.
        /// </summary>
        public virtual bool UpdateMaintenanceId(DbConnection connection, DbTransaction transaction)
        {
            var value = Guid.NewGuid().ToString();

            // On the first call _maintenanceId is null and = NULL matches no row in SQL, so the
            // call reads the stored value and returns false. After that the swap succeeds only if
            // nobody else has changed the value since.
            var count = connection.Execute("UPDATE DbValues SET TextValue = @TextValue WHERE Field = @Field AND TextValue = @OldValue",
                new { Field = "MaintenanceId", TextValue = value, OldValue = _maintenanceId }, transaction);

            if (count == 0)
            {
                // Adopts the current value, so the next call compares against it.
                _maintenanceId = GetDbValue(connection, transaction, "MaintenanceId");
                Logger.Debug("MaintenanceId initialized");
                return false;
            }

            _maintenanceId = value;
            return true;
        }

        public virtual VAStoredChannelsResponse GetStoredChannels(DbConnection connection, DbTransaction transaction)
        {
            throw new NotSupportedException("Stored channels are listed by the Postgres backend only");
        }

        protected virtual string GetDbValue(DbConnection connection, DbTransaction transaction, string fieldName)
        {
            var sql = GetSelectSql("*", "DbValues", "WHERE Field = @Field");

            // QuerySingle throws when the field has no row or more than one.
            return connection.QuerySingle<DbValueRecord>(sql, new DbValueRecord { Field = fieldName }, transaction).TextValue;
        }

        protected virtual int SetDbValue(DbConnection connection, DbTransaction transaction, string fieldName, string value)
        {
            // Only updates: a field with no row is not created, and the returned count is 0.
            return connection.Execute("UPDATE DbValues SET TextValue = @TextValue WHERE Field = @Field;",
                new DbValueRecord { Field = fieldName, TextValue = value }, transaction);
        }

        /// <summary>
        /// Explicit interface members expose the protected helpers through IVAHistoryRepository
        /// while leaving them overridable.
        /// </summary>
        string IVAHistoryRepository.GetDbValue(DbConnection connection, DbTransaction transaction, string fieldName)
        {
            return GetDbValue(connection, transaction, fieldName);
        }

        int IVAHistoryRepository.SetDbValue(DbConnection connection, DbTransaction transaction, string fieldName, string value)
        {
            return SetDbValue(connection, transaction, fieldName, value);
        }

        protected ExpandoObject PrepareFilter(ref VAHistoryQueryFilter filter)
        {
            return PrepareFilter(ref filter, null, null);
        }

        /// <summary>
        /// Drops blank attribute words from the filter, so the query built from it afterwards
        /// numbers its AttributesList_i parameters as they are bound here, and returns the
        /// parameters. The converters turn tag and channel uids into the form the backend stores.
        /// </summary>
        protected ExpandoObject PrepareFilter(ref VAHistoryQueryFilter filter, Func<Guid, object> tagConverter, Func<Guid, object> channelConverter)
        {
            // Changes the caller's filter object itself, e.g. ["red", " ", " car "] becomes
            // ["red", " car "].
            filter.AttributesList = filter.AttributesList?.Where(x => !string.IsNullOrWhiteSpace(x)).ToList();

            var result = new ExpandoObject();
            IDictionary<string, object> parameters = result;

            // Tags and Channels are bound only when non-empty; the parameters below them are
            // always bound.
            if (filter.Tags?.Length > 0)
            {
                parameters["Tags"] = tagConverter == null ? filter.Tags : filter.Tags.Select(tagConverter).ToArray();
            }

            if (filter.Channels?.Length > 0)
            {
                parameters["Channels"] = channelConverter == null ? filter.Channels : filter.Channels.Select(channelConverter).ToArray();
            }

            parameters["From"] = filter.From;
            parameters["Till"] = filter.Till;
            // Blank text binds null; otherwise the trimmed text wrapped in %, e.g. " AB " gives
            // %AB%.
            parameters["Name"] = filter.SearchName();
            parameters["NameNorm"] = filter.SearchNameNorm();
            // The flags bound as an int, e.g. LicensePlate | Face binds 3.
            parameters["RecordType"] = (int)filter.RecordType;

            for (var i = 0; i < (filter.AttributesList?.Count ?? 0); i++)
            {
                // Continuing the example above: AttributesList_0 binds %red% and AttributesList_1
                // binds %car%.
                parameters[$"{nameof(filter.AttributesList)}_{i}"] = $"%{filter.AttributesList[i].Trim()}%";
            }

            return result;
        }
    }
}
