using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using Dapper;
using CYNOTECManagedDatabases.Data;

namespace CYNOTECManagedDatabases.Sqlite
{
    /// <summary>
    /// VA history on the SQLite schema, where a record points at a row of Channels and its tags
    /// are rows of Tags linked through RecordTags. Uids are stored as text.
    /// </summary>
    public class SqliteVAHistoryRepository : VAHistoryRepository
    {
        private const string SelectRecords = @"SELECT r.Id, r.Value, r.NormValue, r.Attributes, r.Time, r.X, r.Y, r.W, r.H,
c.ChannelUid, c.ChannelTitle, c.RecordType,
rt.RecordId AS VAHistoryRecord_Id, t.TagTitle AS Tag, t.Color, t.TagUid AS Uid
FROM Records r INNER JOIN Channels c ON c.Id = r.ChannelId
LEFT OUTER JOIN RecordTags rt ON rt.RecordId = r.Id LEFT OUTER JOIN Tags t ON t.Id = rt.TagId";

        /// <summary>
        /// The limit counts records: it applies to the inner select of ids, and the outer join
        /// then brings every tag of those records.
        /// </summary>
        public override IList<VAHistoryRecord> GetVAHistoryRecords(VAHistoryQueryFilter f, DbConnection connection, DbTransaction transaction = null)
        {
            var filter = f.Clone();

            var parameters = PrepareFilter(ref filter, x => x.ToString(), x => x.ToString());

            var sql = SelectRecords + " WHERE r.Id IN (" + GetSelectIds(filter) + ") ORDER BY r.Time DESC, r.Id;";

            var records = new Dictionary<long, VAHistoryRecord>();

            // Rows are read untyped because the uids come back as text, which Dapper does not
            // turn into Guid by itself; one row a tag is folded into one record.
            foreach (IDictionary<string, object> row in connection.Query(sql, parameters, transaction))
            {
                var id = (long)row["Id"];

                if (!records.TryGetValue(id, out var record))
                {
                    records.Add(id, record = new VAHistoryRecord
                    {
                        Id = id, Value = row["Value"] as string, NormValue = row["NormValue"] as string, Attributes = row["Attributes"] as string,
                        Time = (double)row["Time"], X = (double)row["X"], Y = (double)row["Y"], W = (double)row["W"], H = (double)row["H"],
                        ChannelUid = Guid.Parse((string)row["ChannelUid"]), ChannelTitle = row["ChannelTitle"] as string, RecordType = Convert.ToInt32(row["RecordType"])
                    });
                }

                if (row["Uid"] is string uid)
                {
                    record.Assets.Add(new VAHistoryAsset { VAHistoryRecord_Id = id, Tag = row["Tag"] as string, Color = Convert.ToInt32(row["Color"]), Uid = Guid.Parse(uid) });
                }
            }

            return records.Values.ToList();
        }

        private static string GetSelectIds(VAHistoryQueryFilter filter)
        {
            var conditions = new List<string>();

            if (filter.Tags?.Length > 0)
            {
                conditions.Add("r.Id IN (SELECT rt.RecordId FROM RecordTags rt INNER JOIN Tags t ON t.Id = rt.TagId WHERE t.TagUid IN @Tags)");
            }

            if (filter.Channels?.Length > 0)
            {
                conditions.Add("c.ChannelUid IN @Channels");
            }

            if (0 != filter.From)
            {
                conditions.Add("r.Time > @From");
            }

            if (0 != filter.Till)
            {
                conditions.Add("r.Time < @Till");
            }

            if (!string.IsNullOrWhiteSpace(filter.SearchNameNorm()))
            {
                conditions.Add("r.NormValue LIKE @NameNorm");
            }
            else if (!string.IsNullOrWhiteSpace(filter.SearchName()))
            {
                conditions.Add("r.Value LIKE @Name");
            }

            if (filter.RecordType != VAHistoryRecordType.None)
            {
                conditions.Add("c.RecordType = @RecordType");
            }

            if (filter.HasAttributes)
            {
                var join = filter.AttributesMode == VAHistoryQueryFilter.AttrMode.Or ? " OR " : " AND ";

                conditions.Add("(" + string.Join(join, filter.AttributesList.Select((_, i) => $"r.Attributes LIKE @{nameof(filter.AttributesList)}_{i}")) + ")");
            }

            var sql = new StringBuilder("SELECT r.Id FROM Records r INNER JOIN Channels c ON c.Id = r.ChannelId");

            if (conditions.Count > 0)
            {
                sql.Append(" WHERE ").Append(string.Join(" AND ", conditions));
            }

            sql.Append(" ORDER BY r.Time DESC");

            if (filter.Limit > 0)
            {
                sql.Append($" LIMIT {filter.Limit}");
            }

            return sql.ToString();
        }

        /// <summary>
        /// The Channels row of a channel and record type, added on first use; a new title replaces
        /// the stored one.
        /// </summary>
        public long GetChannelId(DbConnection connection, DbTransaction transaction, Guid channelUid, string channelTitle, int recordType)
        {
            var parameters = new { ChannelUid = channelUid.ToString(), ChannelTitle = channelTitle, RecordType = recordType };

            connection.Execute(@"INSERT INTO Channels (ChannelUid, ChannelTitle, RecordType) VALUES (@ChannelUid, @ChannelTitle, @RecordType)
ON CONFLICT (RecordType, ChannelUid) DO UPDATE SET ChannelTitle = excluded.ChannelTitle;", parameters, transaction);

            return connection.QuerySingle<long>("SELECT Id FROM Channels WHERE RecordType = @RecordType AND ChannelUid = @ChannelUid;", parameters, transaction);
        }

        /// <summary>
        /// The Tags row of a tag uid, added on first use; a new title or color replaces the stored one.
        /// </summary>
        public long GetTagId(DbConnection connection, DbTransaction transaction, Guid tagUid, string tagTitle, int color)
        {
            var parameters = new { TagUid = tagUid.ToString(), TagTitle = tagTitle, Color = color };

            connection.Execute(@"INSERT INTO Tags (TagUid, TagTitle, Color) VALUES (@TagUid, @TagTitle, @Color)
ON CONFLICT (TagUid) DO UPDATE SET TagTitle = excluded.TagTitle, Color = excluded.Color;", parameters, transaction);

            return connection.QuerySingle<long>("SELECT Id FROM Tags WHERE TagUid = @TagUid;", parameters, transaction);
        }
    }
}
