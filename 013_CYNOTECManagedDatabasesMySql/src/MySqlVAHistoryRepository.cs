/*
 * Runs MySQL queries for VA history records and maintains the id counter and maintenance marker
 * that the initializer stores. GetVAHistoryRecords first builds an inner query that selects the
 * distinct ids of matching records. It then joins Records with VAHistoryAssets on those ids and
 * folds the joined rows into one record per id, with its assets attached. ReserveIdentifiers hands
 * out blocks of ids from the DbSequences row, and UpdateMaintenanceId replaces the MaintenanceId
 * only when it still equals the value cached in this instance.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Dynamic;
using System.Linq;
using System.Text;
using Dapper;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.MySql
{
    public class MySqlVAHistoryRepository : VAHistoryRepository
    {
        /// <summary>
        /// The last MaintenanceId this instance wrote or read. It is null until the first
        /// UpdateMaintenanceId call and persists across calls on the same repository object.
        /// </summary>
        private string _maintenanceId;
        
        public override IList<VAHistoryRecord> GetVAHistoryRecords(VAHistoryQueryFilter f, DbConnection connection, DbTransaction transaction = null)
        {
            // PrepareFilter receives the filter by ref; cloning first keeps the caller's object as
            // it was passed. The returned param is what Dapper binds to the query.
            var filter = f.Clone();
            ExpandoObject param = PrepareFilter(ref filter, null, null);

            string sqlBasic = GetSelectBasic(filter);
            // Filtering and LIMIT apply in the inner query to record ids, so a limit of 10 means
            // 10 records rather than 10 joined asset rows. The outer query then fetches every
            // asset of each chosen record. The inner query is wrapped in derived table S because
            // MySQL rejects LIMIT directly inside an IN subquery.
            string sqlFilled = "SELECT * FROM Records r left outer join VAHistoryAssets a ON r.Id = a.VAHistoryRecord_Id\r\nWHERE Id IN \r\n(SELECT Id FROM (" + sqlBasic + ") S)" + "\r\nORDER BY Time DESC, Id;";
            
            var historyMap = new Dictionary<long, VAHistoryRecord>();
            // splitOn "VAHistoryRecord_Id" makes Dapper map the columns from that one onward into
            // VAHistoryAsset. With the left join, a record that has no assets produces a null
            // asset, which is skipped. A record with three assets arrives as three rows and ends
            // up as one entry holding three Assets.
            connection.Query<VAHistoryRecord, VAHistoryAsset, VAHistoryRecord>(sqlFilled,
                (VAHistoryRecord record, VAHistoryAsset asset) =>
                {
                    // The first row for an id stores that record instance; later rows for the same
                    // id add their assets to it.
                    if (!historyMap.TryGetValue(record.Id, out var current))
                    {
                        historyMap.Add(record.Id, record);
                        current = record;
                    }

                    if (asset != null)
                        current.Assets.Add(asset);

                    return current;
                },
                param, transaction, true, "VAHistoryRecord_Id");

            return historyMap.Values.ToList();
        }
        
        public override int GetChunkSize()
        {
            return 1000;
        }
        
        /// <summary>
        /// Builds the inner id query, where each active filter adds one condition. A From or Till
        /// of 0, an Unknown record type, and empty tag or channel arrays add nothing.
        /// </summary>
        private string GetSelectBasic(VAHistoryQueryFilter filter)
        {
            var builder = new StringBuilder(
                $@"SELECT DISTINCT r.Id, r.Time FROM Records r left outer join VAHistoryAssets a ON r.Id = a.VAHistoryRecord_Id");

            bool useChannels = filter.Channels?.Length > 0;
            bool useTags = filter.Tags?.Length > 0;

            bool hasWhere = false;
            // The first call returns WHERE and every later call returns AND. For example, tags
            // plus a From value produce " WHERE Uid IN @Tags AND Time > @From".
            string GetWhere()
            {
                string res = hasWhere ? " AND" : " WHERE";
                hasWhere = true;
                return res;
            };

            if (useTags)
            {
                builder.Append(GetWhere() + " Uid IN @Tags");
            }

            if (useChannels)
            { 
                builder.Append( GetWhere() + " ChannelUid IN @Channels");
            }

            if (0 != filter.From)
            {
                builder.Append(GetWhere() + " Time > @From");
            }

            if (0 != filter.Till)
            {
                builder.Append(GetWhere() + " Time < @Till");
            }

            // A normalized search name takes precedence; Value LIKE @Name is used only when no
            // normalized name is present.
            if (!string.IsNullOrWhiteSpace(filter.SearchNameNorm()))
            {
                builder.Append( GetWhere() + " NormValue LIKE @NameNorm");
            }
            else if (!string.IsNullOrWhiteSpace(filter.SearchName()))
            {
                builder.Append(GetWhere() + " Value LIKE @Name");
            }
            
            if (filter.RecordType != VAHistoryRecordType.VAHistoryRecordTypeUnknown)
            {
                builder.Append(GetWhere() + " RecordType = @RecordType");
            }

            // The attribute terms are wrapped in parentheses so that OR mode does not loosen the
            // other AND conditions. With two attributes in OR mode this appends " ( Attributes
            // LIKE @AttributesList_0 OR Attributes LIKE @AttributesList_1 )".
            if (filter.HasAttributes)
            {
                builder.Append(GetWhere());

                    builder.Append(@" (");
                int i = 0;

                foreach (var _ in filter.AttributesList)
                {
                    if (i != 0)
                        builder.Append(VAHistoryQueryFilter.AttrMode.AttrModeOr == filter.AttributesMode ? " OR" : " AND");
                    
                    builder.Append(
                        $@" Attributes LIKE @{nameof(filter.AttributesList)}_{i}");

                    ++i;
                }

                builder.Append(@" )");
            }

            builder.Append(@" ORDER BY r.Time DESC, r.Id");

            // The limit is written into the SQL as a number rather than bound as a parameter; a
            // value of 0 or less means no LIMIT clause.
            if (filter.Limit > 0)
            {
                builder.Append($@" LIMIT {filter.Limit}");
            }
            

            return builder.ToString();
        }
        
        /// <summary>
        /// Adds amount to the VAHistoryRecord counter, reads the counter back on the same
        /// transaction, and returns its value from before the addition. For example, with the
        /// counter at 500 and amount 100, the counter becomes 600 and 500 is returned as the start
        /// of the reserved range.
        /// </summary>
        public override long ReserveIdentifiers(DbConnection connection, DbTransaction transaction, long amount)
        {
            connection.Execute($@"UPDATE DbSequences SET NumericValue = NumericValue + @Amount WHERE Field = @Table;", 
                new
                {
                    Table = nameof(VAHistoryRecord),
                    Amount = amount
                }, transaction);

            string sql = $@"SELECT * FROM DbSequences WHERE Field = @Table;";
            DbValueRecord result = connection.QuerySingle<DbValueRecord>(sql, new
            {
                Table = nameof(VAHistoryRecord)
            }, transaction);

            return result.NumericValue - amount;
        }

        /// <summary>
        /// Performs a compare-and-swap on the MaintenanceId row, writing a new Guid only where the
        /// stored value equals _maintenanceId. On success it caches the new value and returns true.
        /// If no row matches, it reloads the stored value and returns false. On first use
        /// _maintenanceId is null, and TextValue = NULL matches no row in SQL, so the first call
        /// always takes this reload path and a later call can succeed.
        /// </summary>
        public override bool UpdateMaintenanceId(DbConnection connection, DbTransaction transaction)
        {
            string Update(string prevMaintenanceId)
            {
                string generatedInstanceUid = Guid.NewGuid().ToString();
                
                string sql = $@"UPDATE DbValues SET TextValue = @TextValue WHERE Field = @Field AND TextValue = @OldValue";
                int rowsAffected = connection.Execute(sql, new
                {
                    Field = "MaintenanceId",
                    TextValue = generatedInstanceUid,
                    OldValue = prevMaintenanceId
                }, transaction);
                
                if (rowsAffected == 0)
                    return null;

                return generatedInstanceUid;
            }

            string generatedMaintenanceUid = Update(_maintenanceId);
            if (generatedMaintenanceUid == null)
            {
                // Caches the value currently stored so that the next call compares against it.
                _maintenanceId = GetDbValue(connection, transaction, "MaintenanceId");
                Logger.Debug("MaintenanceId initialized");
                
                return false;
            }

            _maintenanceId = generatedMaintenanceUid;
            return true;
        }
    }
}
