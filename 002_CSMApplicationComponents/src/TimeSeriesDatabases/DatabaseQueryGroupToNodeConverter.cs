/*
 * Turns a view-model query group tree into a serialization node tree. The public Convert walks
 * each group item, which is either a nested group (handled by recursion) or a rule item. Rule
 * items are routed by rule type to the numeric, text or date conversion. A rule with empty input
 * gives null and is not added, and a group with no operands left also gives null, so empty
 * branches are pruned and the whole result can be null. ConversionOptions changes only how text
 * rules with empty input are handled.
 */
using System;
using IxriVex.Serialization;

namespace CSM.Application.Components.TimeSeriesDatabases
{
    /// <summary>
    /// Represents serialization utility that converts the specified query group into
    /// corresponding serialization nodes tree.
    /// </summary>
    public class DatabaseQueryGroupToNodeConverter
    {
        /// <summary>
        /// ForceEmptyValues keeps text rules whose input is empty, so they still produce a TextNode
        /// with an empty value instead of being dropped.
        /// </summary>
        [Flags]
        public enum ConversionOptions
        {
            None = 0,
            ForceEmptyValues = 1,
        }

        #region Conversion utility methods

        /// <summary>
        /// Returns null when the rule expects input but has none. Otherwise it builds a node typed
        /// by the column type, with a null value when the rule takes no input. An unknown column
        /// type throws ArgumentException.
        /// </summary>
        private static FieldNode Convert(DatabaseQueryNumericRule rule)
        {
            if (rule.IsInputAvailable && string.IsNullOrEmpty(rule.Input))
                return null;

            var fieldId = rule.ColumnDefinition.Name;
            // The condition lookup uses a dictionary indexer, so a condition with no mapping
            // throws KeyNotFoundException.
            var numericOperator = DatabaseQueryConditionsConverter.Convert(rule.Condition);
            var value = rule.IsInputAvailable ? rule.GetValue() : null;

            switch (rule.ColumnDefinition.Type)
            {
                case DatabaseQueryNumericColumnType.Integer:
                    // The casts below unbox, so GetValue must return a value boxed as the column's
                    // own type, or null; otherwise they throw InvalidCastException.
                    return new IntegerNode
                    {
                        FieldId = fieldId,
                        Operator = numericOperator,
                        Value = (int?)value,
                    };
                case DatabaseQueryNumericColumnType.Long:
                    return new LongNode
                    {
                        FieldId = fieldId,
                        Operator = numericOperator,
                        Value = (long?)value,
                    };
                case DatabaseQueryNumericColumnType.Double:
                    return new DoubleNode
                    {
                        FieldId = fieldId,
                        Operator = numericOperator,
                        Value = (double?)value,
                    };
            }

            throw new ArgumentException();
        }

        /// <summary>
        /// If the rule takes input that is empty, the rule is dropped unless its condition is
        /// IsNull or IsNotNull or ForceEmptyValues is set. For example, Contains with "" gives null
        /// without the flag, and with the flag gives a TextNode whose value is "".
        /// </summary>
        private static TextNode Convert(DatabaseQueryTextRule rule, ConversionOptions options)
        {
            if (rule.IsInputAvailable)
            {
                var condition = rule.Condition;
                if (condition != DatabaseQueryTextRuleCondition.IsNull && condition != DatabaseQueryTextRuleCondition.IsNotNull &&
                    !options.HasFlag(ConversionOptions.ForceEmptyValues) && string.IsNullOrEmpty(rule.Input))
                    return null;
            }

            // Contains and ContainsCaseSensitive map to the same operator, so the CaseSensitive
            // flag is what keeps the two apart.
            return new TextNode
            {
                FieldId = rule.ColumnDefinition.Name,
                Operator = DatabaseQueryConditionsConverter.Convert(rule.Condition),
                CaseSensitive = DatabaseQueryConditionsConverter.IsCaseSensitive(rule.Condition),
                Value = rule.IsInputAvailable ? rule.Input : null,
            };
        }

        /// <summary>
        /// Never returns null. Exact mode gives an AND group holding both bounds, each inclusive.
        /// Any other mode gives only a lower bound at FirstTime.
        /// </summary>
        private static Node Convert(DatabaseQueryDateRule rule)
        {
            var query = rule.TimeIntervalSelection.GetInterval();
            if (rule.TimeIntervalSelection.Mode == TimeIntervalSelectionMode.Exact)
            {
                return new GroupNode
                {
                    LogicalOperator = LogicalOperator.And,
                    Operands =
                    {
                        new DateTimeNode
                        {
                            FieldId = rule.ColumnDefinition.Name,
                            Operator = DateTimeOperator.GreaterThanOrEqualsTo,
                            Value = query.FirstTime
                        },
                        new DateTimeNode
                        {
                            FieldId = rule.ColumnDefinition.Name,
                            Operator = DateTimeOperator.LessThanOrEqualsTo,
                            Value = query.LastTime
                        }
                    }
                };
            }

            return new DateTimeNode
            {
                FieldId = rule.ColumnDefinition.Name,
                Operator = DateTimeOperator.GreaterThanOrEqualsTo,
                Value = query.FirstTime
            };
        }

        /// <summary>
        /// Any rule type other than numeric, text or date throws ArgumentException.
        /// </summary>
        private static Node Convert(IDatabaseQueryRule rule, ConversionOptions options)
        {
            switch (rule)
            {
                case DatabaseQueryNumericRule _:
                    return Convert((DatabaseQueryNumericRule)rule);
                case DatabaseQueryTextRule textRule:
                    return Convert((DatabaseQueryTextRule)rule, options);
                case DatabaseQueryDateRule dateRule:
                    return Convert((DatabaseQueryDateRule)rule);
            }
            
            throw new ArgumentException();
        }

        /// <summary>
        /// A nested group recurses into the public Convert and may come back null when it is empty.
        /// A group item is converted through its rule.
        /// </summary>
        private static Node Convert(object obj, ConversionOptions options)
        {
            switch (obj)
            {
                case DatabaseQueryGroup group:
                    return Convert(group, options);
                case DatabaseQueryGroupItem groupItem:
                    return Convert(groupItem.Rule, options);
            }

            throw new ArgumentException();
        }

        #endregion

        /// <summary>
        /// Converts the specified group into corresponding serialization node.
        /// </summary>
        /// <param name="group">
        /// The <see cref="DatabaseQueryGroup"/> object to convert - this is the node tree root.
        /// </param>
        /// <param name="options">
        /// The conversion options.
        /// </param>
        /// <returns>
        /// The <see cref="GroupNode"/> object corresponding to the specified group.
        /// </returns>
        public static GroupNode Convert(DatabaseQueryGroup group, ConversionOptions options = ConversionOptions.None)
        {
            var root = new GroupNode
            {
                LogicalOperator = DatabaseQueryGroupModeConverter.Convert(group.Mode)
            };

            foreach (var groupItem in group.Items)
            {
                var groupConverted = Convert(groupItem, options);
                // Null results are pruned items, so they are skipped and not added as operands.
                if (groupConverted != null)
                    root.Operands.Add(groupConverted);
            }

            // A group with no operands is returned as null rather than as an empty GroupNode,
            // which lets parent groups drop it.
            return root.Operands.Count > 0 ? root : null;
        }
    }
}
