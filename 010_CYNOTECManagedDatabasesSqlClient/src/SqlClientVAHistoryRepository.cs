/*
 * Implements VA history queries and bookkeeping for SQL Server. GetVAHistoryRecords builds a
 * filtered inner select with GetSelectBasic, joins the chosen records to their assets, and folds
 * the joined rows back into one record per id. The DbValues and DbSequences tables hold named text
 * values and the record id counter. GetDbValue and SetDbValue read and write those values, and
 * ReserveIdentifiers advances the counter. UpdateMaintenanceId swaps the maintenance id only if
 * the table still holds the value cached in _maintenanceId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using System.Data.Common;
using System.Dynamic;
using System.Text;

namespace CYNOTECManagedDatabases.SqlClient
{
    public class SqlClientVAHistoryRepository : VAHistoryRepository
    {
        /// <summary>
        /// Holds the MaintenanceId last written or read by this instance. It stays null until the
        /// first UpdateMaintenanceId call.
        /// </summary>
        private string _maintenanceId;

        public override IList<VAHistoryRecord> GetVAHistoryRecords(VAHistoryQueryFilter f, DbConnection connection, DbTransaction transaction = null)
        {
            // PrepareFilter takes the filter by ref, so working on a clone keeps the caller's
            // object out of its reach.
            VAHistoryQueryFilter filter = f.Clone();

            // The parameter object must carry every @ name that GetSelectBasic puts into the SQL,
            // such as @Tags, @Channels, @From, @Till, @Name and @RecordType.
            ExpandoObject dynamicFilter = PrepareFilter(ref filter);
            string selectPart = GetSelectBasic(filter);

            // The inner select applies the filters and TOP. The outer query then fetches full rows
            // for those Ids joined with their assets, so a record with three assets comes back as
            // three rows.
            string sqlString =
                @"SELECT *
FROM Records left outer join VAHistoryAssets ON VAHistoryRecord_Id = Id
WHERE Id IN 
(SELECT Id FROM (" + selectPart + @") S)
ORDER BY Time DESC, Id;";

            var historyMap = new Dictionary<long, VAHistoryRecord>();

            // Each joined row yields one record and one asset. The dictionary folds the rows for
            // one Id into a single record. A record with no assets gets a null asset, which is
            // left out.
            connection.Query<VAHistoryRecord, VAHistoryAsset, VAHistoryRecord>(sqlString,
                (record, asset) =>
                {
                    if (!historyMap.TryGetValue(record.Id, out var storedRecord))
                    {
                        historyMap.Add(record.Id, record);
                        storedRecord = record;
                    }

                    if (asset != null)
                    {
                        storedRecord.Assets.Add(asset);
                    }
                    return storedRecord;
                }, dynamicFilter, transaction, splitOn: $"{nameof(VAHistoryAsset.VAHistoryRecord_Id)}");

            // The list Query returns is not used; only the folded records in the dictionary are
            // returned.
            return historyMap.Values.ToList();
        }

        private string GetSelectBasic(VAHistoryQueryFilter filter, string fields = "*")
        {
            // A Limit of zero or less means no TOP and no row cap.
            string top = filter.Limit > 0 ? $"TOP {filter.Limit}" : "";

            StringBuilder select = new StringBuilder("SELECT " + top + " " + fields + " FROM Records");

            // A null array gives null through ?., and null > 0 is false, so a null array counts
            // the same as an empty one.
            bool haveTagFilter = filter.Tags?.Length > 0;
            bool haveChannelFilter = filter.Channels?.Length > 0;
            bool hasWhere = false;

            // The first call returns " WHERE" and every later call returns " AND", so any mix of
            // conditions below joins correctly.
            string GetWhere()
            {
                var result = hasWhere ? @" AND" : @" WHERE";
                hasWhere = true;
                return result;
            }

            // The tag filter replaces the select's start and matches tags against the asset Uid.
            // DISTINCT is needed because a record joins once per matching asset, and "Records." +
            // fields gives Records.* by default. This branch already writes WHERE, so hasWhere is
            // set.
            if (haveTagFilter)
            {
                select.Clear();
                select.Append("SELECT DISTINCT " + top + " Records." + fields + " FROM Records");
                select.Append(" INNER JOIN VAHistoryAssets ON VAHistoryRecord_Id = Id WHERE Uid IN @Tags");
                hasWhere = true;
            }

            if (haveChannelFilter)
            {
                select.Append(GetWhere() + @" ChannelUid IN @Channels");
            }

            // A value of 0 means the bound is unset. Both bounds are exclusive.
            if (0 != filter.From)
            {
                select.Append(GetWhere() + @" Time > @From");
            }

            if (0 != filter.Till)
            {
                select.Append(GetWhere() + @" Time < @Till");
            }

            // The normalized search takes precedence; the raw name is used only when the
            // normalized text is blank.
            if (!String.IsNullOrWhiteSpace(filter.SearchNameNorm()))
            {
                select.Append(GetWhere() + @" NormValue LIKE @NameNorm");
            }
            else if (!String.IsNullOrWhiteSpace(filter.SearchName()))
            {
                select.Append(GetWhere() + @" Value LIKE @Name");
            }

            if ((filter.RecordType != VAHistoryRecordType.Default))
            {
                select.Append(GetWhere() + @" RecordType = @RecordType");
            }

            if (filter.HasAttributes)
            {
                select.Append(GetWhere());
                select.Append(" (");

                int idx = 0;

                // For example, three attributes in Or mode give " ( Attributes LIKE
                // @AttributesList_0 OR Attributes LIKE @AttributesList_1 OR Attributes LIKE
                // @AttributesList_2 )", where only the first term has no connector.
                foreach (string s in filter.AttributesList)
                {
                    string mode = idx == 0
                        ? ""
                        : filter.AttributesMode == VAHistoryQueryFilter.AttrMode.Or
                            ? " OR"
                            : " AND";
                    select.Append(mode + $" {nameof(VAHistoryRecord.Attributes)} LIKE @{nameof(VAHistoryQueryFilter.AttributesList)}_{idx}");
                    idx++;
                }

                select.Append(" )");
            }

            // NOTE: Don't use LIMIT because Limit comes first in the query (this is needed to honor paging
            // inside of TOP selection)
            string offset = string.IsNullOrWhiteSpace(top) ? " OFFSET 0 ROWS" : "";
            // GetVAHistoryRecords uses this select as a subquery, and SQL Server rejects ORDER BY
            // in a subquery that has neither TOP nor OFFSET. That is why OFFSET 0 ROWS is added
            // when there is no TOP.
            select.Append(" ORDER BY Time DESC" + offset);

            return select.ToString();
        }

        protected override string GetDbValue(DbConnection connection, DbTransaction transaction, string fieldName)
        {
            var DbValue = new DbValueRecord {Field = fieldName};

            // LIKE matches the name exactly as long as it holds no % or _ wildcard characters.
            // First() throws when no row matches.
            var query = $@"SELECT * FROM DbValues WHERE {nameof(DbValueRecord.Field)} LIKE @{nameof(DbValueRecord.Field)};";
            var resultRecord = connection.Query<DbValueRecord>(query, DbValue, transaction).First();
            return resultRecord.TextValue;
        }

        protected override int SetDbValue(DbConnection connection, DbTransaction transaction, string fieldName,
            string value)
        {
            var DbValue = new DbValueRecord {Field = fieldName, TextValue = value};

            var query = $@"UPDATE DbValues SET {nameof(DbValueRecord.TextValue)} " +
                        $"= @{nameof(DbValueRecord.TextValue)} WHERE {nameof(DbValueRecord.Field)} LIKE " +
                        $"@{nameof(DbValueRecord.Field)};";

            // The return value is the number of rows updated. It is 0 when no row has that field,
            // because no row is inserted here.
            return connection.Execute(query, DbValue, transaction);
        }

        /// <summary>
        /// Example: with the counter at 100 and amount 50, the UPDATE makes it 150, the SELECT
        /// reads 150, and the method returns 100, so the caller gets ids 100 to 149. Both
        /// statements use the caller's transaction.
        /// </summary>
        public override long ReserveIdentifiers(DbConnection connection, DbTransaction transaction, long amount)
        {
            var query = $@"UPDATE DbSequences SET {nameof(DbValueRecord.NumericValue)} = " +
                        $@"{nameof(DbValueRecord.NumericValue)} + @Amount" +
                        $@" WHERE {nameof(DbValueRecord.Field)} LIKE @Table;";

            connection.Execute(query, new {Amount = amount, Table = "VAHistoryRecord"}, transaction);


            query = $@"SELECT * FROM DbSequences WHERE " +
                         $@"{nameof(DbValueRecord.Field)} LIKE @Table;";

            // select the new value and compute the starting id for reserved bundle
            var recordEight = connection.QuerySingle<DbValueRecord>(query, new {Table = "VAHistoryRecord"}, transaction);
            return recordEight.NumericValue - amount;
        }

        public override bool UpdateMaintenanceId(DbConnection connection, DbTransaction transaction)
        {
            // Writes a new Guid only where the stored MaintenanceId matches prevMaintenanceId. It
            // returns null when no row matched.
            string Update(string prevMaintenanceId)
            {
                string newMaintenanceId = Guid.NewGuid().ToString();

                var q = $@"UPDATE DbValues SET {nameof(DbValueRecord.TextValue)} = " +
                        $@"@{nameof(DbValueRecord.TextValue)}" +
                        $@" WHERE {nameof(DbValueRecord.Field)} LIKE @{nameof(DbValueRecord.Field)} " +
                        $"AND {nameof(DbValueRecord.TextValue)} LIKE @OldValue";
                int cnt = connection.Execute(q,
                    new
                    {
                        Field = "MaintenanceId",
                        TextValue = newMaintenanceId,
                        OldValue = prevMaintenanceId
                    }, transaction);

                return cnt == 0 ? null : newMaintenanceId;
            }

            // On the first call _maintenanceId is null, and LIKE against NULL matches nothing. The
            // update therefore fails, the stored value is read and cached, and false is returned,
            // which lets a later call succeed. If another writer has changed the id since it was
            // cached, the call fails the same way and the cache is brought up to date.
            var result = Update(_maintenanceId);

            if (result == null)
            {
                _maintenanceId = GetDbValue(connection, transaction, "MaintenanceId");
                Logger.Debug("MaintenanceId initialized");
                return false;
            }

            _maintenanceId = result;

            return true;
        }

        protected override string GetSelectSql(string what, string from, string @where, string orderBy, string limit)
        {
            // TOP must come before the column list, so limit sits right after SELECT. Every read
            // uses the NOLOCK table hint.
            return $"SELECT {limit} {what} FROM {from} (NOLOCK) {where} {orderBy}";
        }

        protected override string GetLimitClause(int count)
        {
            // A count of zero or less gives null, so the select is left without a row cap.
            if (count <= 0)
            {
                return null;
            }

            return $"TOP({count})";
        }

        public override int GetChunkSize()
        {
            return 10_000;
        }
    }
}
