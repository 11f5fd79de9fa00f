/*
 * Tests how the database query builder's view model, a tree of groups and typed rules over a
 * table's columns, becomes a tree of filter nodes and back again. Config describes a single table,
 * "Record", and InitializeColumns turns its fields into column definitions, reporting any field it
 * cannot use. DatabaseQueryGroupToNodeConverter maps each rule to a node whose type follows the
 * column's data type, and InitializeItems rebuilds the rules from such a tree. The tests cover the
 * full round trip, rules without input, exact date intervals, and columns or tables that cannot be
 * used.
 */
using System.Linq;
using CSM.Application.Components;
using CSM.Application.Components.TimeSeriesDatabases;
using IxriVex.Serialization;
using Xunit;

namespace Tests.Net48.CSMApplicationComponents
{
    public class DatabaseQueryConversionTests
    {
        private static ClientConfig Config()
        {
            var table = new DataTable { Name = "Record", DisplayName = "Records" };
            // The id field is marked as a system field, and it does not appear among the query's
            // columns.
            table.Fields.Add(new DataField { Id = "id", DisplayName = "Id", DataType = DataType.Long, IsSystem = true });
            table.Fields.Add(new DataField { Id = "plate", DisplayName = "Plate", DataType = DataType.String });
            table.Fields.Add(new DataField { Id = "speed", DisplayName = "Speed", DataType = DataType.Int });
            table.Fields.Add(new DataField { Id = "weight", DisplayName = "Weight", DataType = DataType.Double });
            table.Fields.Add(new DataField { Id = "time", DisplayName = "Time", DataType = DataType.DateTime });
            var schema = new DataSchema();
            schema.Tables.Add(table);
            return new ClientConfig { DataSchema = schema };
        }

        private static DatabaseQueryViewModel CreateQuery()
        {
            var vm = new DatabaseQueryViewModel();
            // Every field here has a supported type, so no field may be reported invalid.
            DatabaseQueryViewModelInitializer.InitializeColumns(vm, Config(), "Record", out var invalid);
            Assert.Empty(invalid);
            return vm;
        }

        private static DatabaseQueryGroupItem AddRule(DatabaseQueryGroup group, string column)
        {
            var item = group.AddCondition();
            // Choosing the column sets the rule's kind: text, numeric or date, as the casts below
            // show.
            item.SelectedColumnDefinition = group.ColumnDefinitions.Single(c => c.Name == column);
            return item;
        }

        [Fact]
        public void RuleGroup_ToNodeTree_AndBack()
        {
            var vm = CreateQuery();
            Assert.True(vm.IsAvailable);
            Assert.Equal("Records", vm.Title);
            // Four columns appear in field order, with the system id field left out.
            Assert.Equal(new[] { "plate", "speed", "weight", "time" }, vm.Root.ColumnDefinitions.Select(c => c.Name));
            vm.Root.Mode = DatabaseQueryGroupMode.Or;
            var text = (DatabaseQueryTextRule)AddRule(vm.Root, "plate").Rule;
            text.Condition = DatabaseQueryTextRuleCondition.ContainsCaseSensitive;
            text.Input = "AB1";
            var speed = (DatabaseQueryNumericRule)AddRule(vm.Root, "speed").Rule;
            speed.Condition = DatabaseQueryNumericRuleCondition.GreaterOrEquals;
            speed.Input = "50";
            var nested = vm.Root.AddGroup();
            nested.Mode = DatabaseQueryGroupMode.And;
            var weight = (DatabaseQueryNumericRule)AddRule(nested, "weight").Rule;
            weight.Condition = DatabaseQueryNumericRuleCondition.IsNull;
            var date = (DatabaseQueryDateRule)AddRule(nested, "time").Rule;
            date.TimeIntervalSelection.Mode = TimeIntervalSelectionMode.LastHours;
            date.TimeIntervalSelection.TimeUnitCount = 3;

            // Group modes become logical operators, and each rule becomes one node in the order
            // the rules were added.
            var root = DatabaseQueryGroupToNodeConverter.Convert(vm.Root);

            Assert.Equal(LogicalOperator.Or, root.LogicalOperator);
            var textNode = Assert.IsType<TextNode>(root.Operands[0]);
            // ContainsCaseSensitive is split into the Contains operator plus a CaseSensitive flag.
            Assert.Equal(("plate", TextOperator.Contains, true, "AB1"), (textNode.FieldId, textNode.Operator, textNode.CaseSensitive, textNode.Value));
            var speedNode = Assert.IsType<IntegerNode>(root.Operands[1]);
            // The text "50" on an Int column is parsed into an IntegerNode holding 50.
            Assert.Equal(("speed", NumericOperator.GreaterThanOrEqualsTo, (int?)50), (speedNode.FieldId, speedNode.Operator, speedNode.Value));
            var nestedNode = Assert.IsType<GroupNode>(root.Operands[2]);
            Assert.Equal(LogicalOperator.And, nestedNode.LogicalOperator);
            var weightNode = Assert.IsType<DoubleNode>(nestedNode.Operands[0]);
            // A Double column gives a DoubleNode, and IsNull carries no value.
            Assert.Equal((NumericOperator.IsNull, (double?)null), (weightNode.Operator, weightNode.Value));
            var dateNode = Assert.IsType<DateTimeNode>(nestedNode.Operands[1]);
            Assert.Equal(DateTimeOperator.GreaterThanOrEqualsTo, dateNode.Operator);
            // "Last 3 hours" becomes "at or after now minus three hours". The 0.01-hour tolerance
            // allows 36 seconds for the time the test takes.
            Assert.InRange((System.DateTime.UtcNow - dateNode.Value.Value).TotalHours, 2.99, 3.01);

            // The stored query holds the table's group under its root.
            var loaded = CreateQuery();
            // The count is 4, one per rule: text, speed, weight and date. Groups are not counted.
            var count = DatabaseQueryViewModelInitializer.InitializeItems(loaded, new GroupNode { Operands = { root } });

            Assert.Equal(4, count);
            Assert.Equal(DatabaseQueryGroupMode.Or, loaded.Root.Mode);
            var items = loaded.Root.Items;
            var loadedText = (DatabaseQueryTextRule)((DatabaseQueryGroupItem)items[0]).Rule;
            Assert.Equal((DatabaseQueryTextRuleCondition.ContainsCaseSensitive, "AB1"), (loadedText.Condition, loadedText.Input));
            var loadedSpeed = (DatabaseQueryNumericRule)((DatabaseQueryGroupItem)items[1]).Rule;
            Assert.Equal((DatabaseQueryNumericRuleCondition.GreaterOrEquals, "50"), (loadedSpeed.Condition, loadedSpeed.Input));
            var loadedNested = Assert.IsType<DatabaseQueryGroup>(items[2]);
            Assert.Equal(DatabaseQueryGroupMode.And, loadedNested.Mode);
            var loadedWeight = (DatabaseQueryNumericRule)((DatabaseQueryGroupItem)loadedNested.Items[0]).Rule;
            Assert.Equal(DatabaseQueryNumericRuleCondition.IsNull, loadedWeight.Condition);
            // An IsNull condition needs no input, so none is offered.
            Assert.False(loadedWeight.IsInputAvailable);
            Assert.IsType<DatabaseQueryDateRule>(((DatabaseQueryGroupItem)loadedNested.Items[1]).Rule);
        }

        [Fact]
        public void Conversion_SkipsRulesWithoutInput_AndGivesNullForAnEmptyQuery()
        {
            var vm = CreateQuery();
            AddRule(vm.Root, "plate");
            AddRule(vm.Root, "speed");
            // Neither new rule has input, both are skipped, and a group left with nothing converts
            // to null.
            Assert.Null(DatabaseQueryGroupToNodeConverter.Convert(vm.Root));

            var forced = DatabaseQueryGroupToNodeConverter.Convert(vm.Root, DatabaseQueryGroupToNodeConverter.ConversionOptions.ForceEmptyValues);
            // Even when empty values are forced, only the text rule yields a node. The numeric
            // rule without input is still left out.
            var text = Assert.IsType<TextNode>(Assert.Single(forced.Operands));
            // A forced empty text rule compares for equality, ignoring case, with an empty string.
            Assert.Equal((TextOperator.Equals, false, ""), (text.Operator, text.CaseSensitive, text.Value));
        }

        [Fact]
        public void ExactDateRule_IsAGroupOfBothBounds()
        {
            var vm = CreateQuery();
            var date = (DatabaseQueryDateRule)AddRule(vm.Root, "time").Rule;
            var first = new System.DateTime(2024, 5, 1, 8, 0, 0, System.DateTimeKind.Utc);
            date.TimeIntervalSelection.Mode = TimeIntervalSelectionMode.Exact;
            date.TimeIntervalSelection.ExactTimeInterval = new CSM.Common.TimeInterval(first, first.AddHours(2));

            // An exact interval becomes one And group, and both bounds are inclusive.
            var period = Assert.IsType<GroupNode>(Assert.Single(DatabaseQueryGroupToNodeConverter.Convert(vm.Root).Operands));

            Assert.Equal(LogicalOperator.And, period.LogicalOperator);
            var bounds = period.Operands.Cast<DateTimeNode>().ToList();
            Assert.Equal((DateTimeOperator.GreaterThanOrEqualsTo, (System.DateTime?)first), (bounds[0].Operator, bounds[0].Value));
            Assert.Equal((DateTimeOperator.LessThanOrEqualsTo, (System.DateTime?)first.AddHours(2)), (bounds[1].Operator, bounds[1].Value));
        }

        [Fact]
        public void ColumnsOfUnknownType_AreReportedInvalid()
        {
            var config = Config();
            // A Guid field has no rule kind, so it is reported invalid by its Id.
            config.DataSchema.Tables[0].Fields.Add(new DataField { Id = "guid", DataType = DataType.Guid });
            var vm = new DatabaseQueryViewModel();

            DatabaseQueryViewModelInitializer.InitializeColumns(vm, config, "Record", out var invalid);

            Assert.Equal("guid", Assert.Single(invalid).Id);
            // The same view model is reused, and a table name that is not in the schema leaves it
            // unavailable with no columns.
            DatabaseQueryViewModelInitializer.InitializeColumns(vm, config, "Missing", out invalid);
            Assert.False(vm.IsAvailable);
            Assert.Empty(vm.Root.ColumnDefinitions);
        }
    }
}
