/*
 * Implements the VA history queries for PostgreSQL. GetVAHistoryRecords builds a filtered, ordered
 * and limited id subquery, joins the matching records to their assets, and folds the joined rows
 * back into one record per id. ReserveIdentifiers hands out id blocks from the DbSequences
 * counter. UpdateMaintenanceId swaps the stored MaintenanceId by compare-and-set against the last
 * value this instance saw. GetStoredChannels lists each channel with the record types stored for
 * it. Every method runs on a connection and optional transaction supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Dynamic;
using Dapper;
using System.Linq;
using System.Text;

using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.Postgres
{
    public class PostgresVAHistoryRepository : VAHistoryRepository
    {
        /// <summary>
        /// Holds the last MaintenanceId this instance read or wrote. It is null until the first
        /// UpdateMaintenanceId call.
        /// </summary>
        private string _maintenanceId;

        public override IList<VAHistoryRecord> GetVAHistoryRecords(VAHistoryQueryFilter f,
            DbConnection connection, DbTransaction transaction = null)
        {
            // The clone is what PrepareFilter receives by ref, so the caller's filter is left
            // untouched.
            var filter = f.Clone();

            // dparam is passed as the query parameters, so it must supply every @ name that
            // GetSelectBasic emits.
            ExpandoObject dparam = PrepareFilter(ref filter);

            var subSelect = GetSelectBasic(filter);

            // Ordering and LIMIT are applied inside the subquery, so the limit counts records
            // rather than joined asset rows. The outer query sorts again because IN does not carry
            // order.
            var sql = @"SELECT *
FROM Records left outer join VAHistoryAssets ON VAHistoryRecord_Id = Id
WHERE Id IN 
(SELECT Id FROM (" + subSelect + @") S)
ORDER BY Time DESC, Id;";
                        
            // A record appears once per asset in the join, so the map keeps the first instance of
            // each Id and attaches every asset to it.
            var historyMap = new Dictionary<long, VAHistoryRecord>();

            // splitOn maps columns from VAHistoryRecord_Id onward to the asset. A record without
            // assets gets nulls there from the left join, and Dapper then passes a null asset,
            // which is skipped.
            connection.Query<VAHistoryRecord, VAHistoryAsset, VAHistoryRecord>(sql, (record, asset) =>
                {
                    VAHistoryRecord entry;

                    if (!historyMap.TryGetValue(record.Id, out entry))
                    {
                        historyMap.Add(record.Id, record);
                        entry = record;
                    }

                    if (asset != null)
                    {
                        entry.Assets.Add(asset);
                    }
                    return entry;

                }, dparam, transaction, 
                splitOn: "VAHistoryRecord_Id"                
                );

            return historyMap.Values.ToList();
        }
        /// <summary>
        /// Builds the record-selecting SELECT text from whichever filter parts are set, ending with
        /// ORDER BY Time DESC and an optional LIMIT.
        /// </summary>
        private string GetSelectBasic(VAHistoryQueryFilter filter, string fields = "*")
        {
            var query = new StringBuilder("SELECT " + fields + " FROM Records");

            var hasTags = filter.Tags?.Length > 0;

            var hasChannels = filter.Channels?.Length > 0;

            var hasWhere = false;

            // Returns WHERE the first time and AND afterwards, setting hasWhere as a side effect,
            // so it must be called exactly once per appended condition.
            string GetWhere()
            {
                var result = hasWhere ? " AND" : " WHERE";
                hasWhere = true;
                return result;
            }

            if (hasTags)
            {
                // With tags, the base query is replaced by a DISTINCT join, because a record with
                // several matching assets would otherwise appear once per asset. With fields "*",
                // this gives SELECT DISTINCT Records.* FROM Records.
                query.Clear();
                query.Append("SELECT DISTINCT Records." + fields + " FROM Records");
                query.Append(" INNER JOIN VAHistoryAssets ON VAHistoryRecord_Id = Id WHERE Uid = ANY(@Tags)");
                
                hasWhere = true;//already added! "VAHistoryRecord_Id = Id WHERE Uid = ANY(@Tags)"     
            }

            if (hasChannels)
            {
                query.Append(GetWhere() + " ChannelUid = ANY(@Channels)");  
            }

            // A From or Till of 0 means no bound; both bounds are exclusive.
            if (0 != filter.From)
            {
                query.Append(GetWhere() + " Time > @From");
            }

            if (0 != filter.Till)
            {
                query.Append(GetWhere() + " Time < @Till");
            }

            // The normalized name search takes precedence, so at most one name LIKE is added.
            if (!string.IsNullOrWhiteSpace(filter.SearchNameNorm()))
            {
                query.Append(GetWhere() + " NormValue LIKE @NameNorm");
            }
            else if (!string.IsNullOrWhiteSpace(filter.SearchName()))
            {
                query.Append(GetWhere() + " Value LIKE @Name");
            }

            if (filter.RecordType != VAHistoryRecordType.None)
            {
                query.Append(GetWhere() + " RecordType = @RecordType");
            }

            // For example, three attribute words in Or mode append WHERE ( Attributes LIKE
            // @AttributesList_0 OR Attributes LIKE @AttributesList_1 OR Attributes LIKE
            // @AttributesList_2 ). dparam must therefore carry parameters with those names.
            if (filter.HasAttributes)
            {
                query.Append(GetWhere());
                query.Append(" (");
                var nWord = 0;
                foreach (var word in filter.AttributesList)
                {
                    if (nWord != 0)
                    {
                        query.Append(filter.AttributesMode == VAHistoryQueryFilter.AttrMode.Or ? " OR" : " AND");
                    }

                    query.Append(string.Format(" {0} LIKE @{1}_{2}", "Attributes", "AttributesList", nWord));

                    nWord++;
                }
                query.Append(" )");
            }

            query.Append(" ORDER BY Time DESC");

            // Limit is written into the text as a number rather than passed as a parameter; a
            // value of 0 or less adds no LIMIT.
            if (filter.Limit > 0)
            {
                query.Append(string.Format(" LIMIT {0}", filter.Limit));
            }

            return query.ToString();
        }

        /// <summary>
        /// Advances the counter and reads it back on the same connection and transaction. The
        /// UPDATE holds the row lock until that transaction ends, so reservations made inside
        /// transactions cannot overlap.
        /// </summary>
        public override long ReserveIdentifiers(DbConnection connection, DbTransaction transaction, long amount)
        {
            connection.Execute("UPDATE DbSequences SET NumericValue = NumericValue + @Amount WHERE Field = @Table;",
                new {Amount = amount, Table = "VAHistoryRecord"}, transaction);

            var maxId = connection.QuerySingle<DbValueRecord>("SELECT * FROM DbSequences WHERE Field = @Table;",
                new
                {
                    Table = "VAHistoryRecord"
                }, transaction);
            // The result is the counter value before this reservation. For example, with a counter
            // of 100 and an amount of 10, the stored value becomes 110 and 100 is returned.
            return maxId.NumericValue - amount;
        }

        /// <summary>
        /// Returns true after replacing MaintenanceId only if the stored value still equals
        /// _maintenanceId. Otherwise it reloads the stored value and returns false, so the next
        /// call can succeed unless another writer intervenes. The first call always returns false,
        /// because comparing against NULL matches no row.
        /// </summary>
        public override bool UpdateMaintenanceId(DbConnection connection, DbTransaction transaction)
        {
            string Update(string prevMaintenanceId)
            {
                var value = Guid.NewGuid().ToString();

                var sql = "UPDATE DbValues SET TextValue = @TextValue WHERE Field = @Field AND TextValue = @OldValue";

                var count = connection.Execute(sql, new
                {
                    Field = "MaintenanceId",
                    TextValue = value,
                    OldValue = prevMaintenanceId
                }, transaction);

                // Zero rows updated means the stored value differs from ours, or ours is null.
                if (count == 0)
                {
                    return null;
                }

                return value;
            }

            var mid = Update(_maintenanceId);

            if (mid == null)
            {
                _maintenanceId = GetDbValue(connection, transaction, "MaintenanceId");
                Logger.Debug("MaintenanceId initialized");
                return false;
            }
            else
            {
                _maintenanceId = mid;
                return true;
            }
        }

        public override VAStoredChannelsResponse GetStoredChannels(DbConnection connection, DbTransaction transaction)
        {
            // Builds one recursive query per record type other than None and joins them with
            // union. Each query walks distinct ChannelUids by repeatedly fetching the next larger
            // ChannelUid for that type, which avoids a full DISTINCT scan. Each branch returns the
            // type number as RecordType together with ChannelUid.
            var sqlSelect = string.Join(" union ", 
                Enum.GetValues(typeof(VAHistoryRecordType))
                .OfType<VAHistoryRecordType>()
                .Where(x => x != VAHistoryRecordType.None)
                .Cast<int>()
                .Select(recordType => 
                    string.Format(
                        @"
(with recursive  T as 
(
	(select {0}, {1} ,(select r1.{2} FROM   {3} r1 where r1.{4} > r.{5}  and r1.{6} = r.{7} order by 1 limit 1) as NextChannelUid FROM   {8} r where {9} ={10} order by 1 limit 1)
	union
	(select NextChannelUid, {11} ,(select r1.{12} FROM   {13} r1 where r1.{14} > t.NextChannelUid and {15} ={16} order by 1 limit 1) from T where t.NextChannelUid is not null order by 1 desc limit 1)
)
select {17} as  {18}, {19} from T)",
                        "ChannelUid", //0
                        "RecordType", //1
                        "ChannelUid", //2
                        "Records",//3
                        "ChannelUid",//4
                        "ChannelUid",//5
                        "RecordType",//6
                        "RecordType",//7
                        "Records",//8
                        "RecordType",//9
                        recordType,//10
                        "RecordType",//11
                        "ChannelUid",//12
                        "Records",//13
                        "ChannelUid",//14
                        "RecordType",//15
                        recordType,//16
                        recordType,//17
                        "RecordType",//18
                        "ChannelUid"
                    )));
            
            Logger.Trace(sqlSelect);

            // Only RecordType and ChannelUid are filled in each mapped record.
            var storedChannels = connection.Query<VAHistoryRecord>(sqlSelect, transaction: transaction).ToList();

            var channelTypes = new Dictionary<Guid, VAHistoryRecordType>();

            // Types are OR-ed per channel. For example, a channel with rows of type values 1 and 2
            // ends up with 3.
            foreach (var record in storedChannels)
            {
                var newType = (VAHistoryRecordType) record.RecordType;

                VAHistoryRecordType rt;
                if (channelTypes.TryGetValue(record.ChannelUid, out rt))
                {
                    channelTypes[record.ChannelUid] = rt | newType;
                }
                else
                {
                    channelTypes.Add(record.ChannelUid, newType);

                }
            }

            // Guid.Parse throws if the stored text is not a GUID; Create seeds this value.
            string instanceUid = GetDbValue(connection, transaction, "InstanceUid");

            var response = new VAStoredChannelsResponse
            {
                ChannelInfos = channelTypes.Select(x => new VAStoredChannelInfo
                {
                    ChannelGuid = x.Key,
                    RecordTypes = x.Value
                }).ToList(),
                InstanceUid = Guid.Parse(instanceUid)
            };

            return response;
        }
    }
}
