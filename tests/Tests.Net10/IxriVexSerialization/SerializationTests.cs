/*
 * Checks the serialization types: a query request with a nested condition tree survives
 * serialization through the Request base type, the built-in schemas convert to a data schema and
 * resolve field keys, and merging extra tables into the default schema replaces and adds fields
 * before Validate fills in names. Each test builds its own values and shares no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxriVex.Serialization;
using Xunit;

namespace Tests.IxriVexSerialization
{
    public class SerializationTests
    {
        [Fact]
        public void QueryRequestWithNodeTreeRoundTrips()
        {
            // A random GUID, so the round trip has to carry the exact value.
            var channel = Guid.NewGuid();
            var request = new QueryRequest
            {
                MinTime = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc),
                MaxCount = 10,
                TimeSortOrder = SortOrder.Descending,
                QueryRoot = new GroupNode
                {
                    LogicalOperator = LogicalOperator.Or,
                    Operands =
                    {
                        new TextNode { FieldId = "f1", Value = "abc", Operator = TextOperator.Contains, CaseSensitive = true },
                        new IntegerNode { FieldId = "f2", Value = 5, Operator = NumericOperator.GreaterThanOrEqualsTo },
                        new GroupNode
                        {
                            Operands =
                            {
                                new GuidListNode { FieldId = "f3", Values = { channel } },
                                new TextListNode { FieldId = "f4", Values = { "x", "y" } },
                                new DoubleNode { FieldId = "f5", Value = 1.5, Operator = NumericOperator.IsNotNull },
                            }
                        }
                    }
                }
            };

            // Serializing as Request means the JSON must carry enough type information for the
            // IsType checks below to find QueryRequest and each node subclass again.
            var json = Serializer.Serialize<Request>(request);
            var back = Assert.IsType<QueryRequest>(Serializer.Deserialize<Request>(json));

            Assert.Equal(SortOrder.Descending, back.TimeSortOrder);
            var root = Assert.IsType<GroupNode>(back.QueryRoot);
            Assert.Equal(LogicalOperator.Or, root.LogicalOperator);
            var text = Assert.IsType<TextNode>(root.Operands[0]);
            Assert.True(text.CaseSensitive);
            Assert.Equal(TextOperator.Contains, text.Operator);
            Assert.Equal(NumericOperator.GreaterThanOrEqual, Assert.IsType<IntegerNode>(root.Operands[1]).Operator);
            var inner = Assert.IsType<GroupNode>(root.Operands[2]);
            Assert.Equal(channel, Assert.IsType<GuidListNode>(inner.Operands[0]).Values.Single());
            Assert.Equal(new[] { "x", "y" }, Assert.IsType<TextListNode>(inner.Operands[1]).Values);
            Assert.Equal(1.5, Assert.IsType<DoubleNode>(inner.Operands[2]).Value);

            // Truncated JSON makes TryDeserialize return false and set the output to null instead
            // of throwing.
            Assert.False(Serializer.TryDeserialize<Request>("{\"RequestType\":", out var bad));
            Assert.Null(bad);
        }

        [Fact]
        public void DefaultSchemaConvertsAndLooksUp()
        {
            // The effective schema has both Record and RecordDetail, while the default schema has
            // only one table.
            var schema = DbSchema.GetDefaultEffectiveSchema();
            Assert.Equal(new[] { "Record", "RecordDetail" }, schema.Tables.Select(x => x.Name));
            Assert.Single(DbSchema.GetDefaultSchema().Tables);

            // In the converted schema the master table carries the channel as the integer data
            // channel id field, and the DbSchema channel field no longer appears.
            var dataSchema = schema.ToDataSchema();
            var channelField = dataSchema.Tables[0].Fields.Single(x => x.Id == DataSchema.MasterTable.DataChannelIdFieldId);
            Assert.Equal(DataType.Integer, channelField.DataType);
            Assert.DoesNotContain(dataSchema.Tables[0].Fields, x => x.Id == DbSchema.MasterTable.DataChannelFieldId);

            var lookup = new DbFieldLookup(schema);
            // Both keys resolve to the same field instance: the table-qualified lower-case name
            // and the lower-cased StartTime field id.
            Assert.Same(lookup["record.starttime"], lookup[DbSchema.MasterTable.StartTimeFieldId.ToLowerInvariant()]);
            // A mixed-case table-qualified key resolves too, here to the detail table's master
            // record id field.
            Assert.Equal(DbSchema.DetailTable.MasterRecordIdFieldId, lookup["RecordDetail.RecordId"].Id);

            var helper = new DataSchemaHelper(dataSchema);
            Assert.Equal("Record", helper.Tables["Record"].Name);
            // Two tables with the same name make the helper's constructor throw ArgumentException.
            Assert.Throws<ArgumentException>(() => new DataSchemaHelper(new DataSchema { Tables = { dataSchema.Tables[0], dataSchema.Tables[0] } }));
        }

        [Fact]
        public void MergeReplacesFieldsAndValidateAssignsAliases()
        {
            var extra = new DbSchema(new[]
            {
                new DbTable
                {
                    // A lower-case name, yet the merge below treats this as the default Record
                    // table.
                    Name = "record",
                    Fields =
                    {
                        new DbField { Id = DbSchema.MasterTable.EndTimeFieldId, ColumnName = "Closed", DataType = DataType.DateTime },
                        new DbField { Id = "speed", ColumnName = "  Id ", DataType = DataType.Double },
                    }
                },
                new DbTable { Name = "Plates", Fields = { new DbField { Id = "plate", ColumnName = " " } } }
            });

            // The default Record has four fields; EndTime is replaced in place and "speed" is
            // appended, giving five.
            var merged = DbSchema.Merge(DbSchema.GetDefaultSchema(), extra);
            merged.Validate();

            var record = merged.Tables[0];
            Assert.Equal(5, record.Fields.Count);
            // The replacing EndTime keeps its position at index 3 and brings its own column name.
            Assert.Equal("Closed", record.Fields[3].ColumnName);
            // Validate gives the new field the alias Field1, and the canonical table name Record.
            Assert.Equal("Field1", record.Fields[4].Alias);
            Assert.Equal("Record", record.Fields[4].TableName);
            Assert.Equal("Plates", merged.Tables[1].Alias);
            // A column name of only whitespace is stored as null.
            Assert.Null(merged.Tables[1].Fields[0].ColumnName);
            // The default schema still has four fields after the merge.
            Assert.Equal(4, DbSchema.GetDefaultSchema().Tables[0].Fields.Count);
            Assert.True(DbSchema.AreEqual(merged, merged.Clone()));
            Assert.False(DbSchema.AreEqual(merged, DbSchema.GetDefaultSchema()));
        }
    }
}
