using System;
using System.Collections.Generic;
using System.Linq;
using CSM.Common.Extensions;
using IxriVex.Serialization;

namespace CSM.Application.Components.TimeSeriesDatabases
{
    /// <summary>
    /// Provides conversion between numeric/text rule conditions and supported by
    /// CYNOTEC.TimeSeriesDatabases.Serialization.
    /// </summary>
    public static class DatabaseQueryConditionsConverter
    {
        #region Numeric operators conversion

        /// <summary>
        /// Each editor numeric condition maps to exactly one serialization operator, so the reverse
        /// table below can be built by swapping keys and values.
        /// </summary>
        private static readonly Dictionary<DatabaseQueryNumericRuleCondition, NumericOperator> NumericOperators =
            new Dictionary<DatabaseQueryNumericRuleCondition, NumericOperator>
            {
                { DatabaseQueryNumericRuleCondition.Equals, NumericOperator.Equals },
                { DatabaseQueryNumericRuleCondition.NotEquals, NumericOperator.NotEquals },
                { DatabaseQueryNumericRuleCondition.Less, NumericOperator.LessThan },
                { DatabaseQueryNumericRuleCondition.LessOrEquals, NumericOperator.LessThanOrEqualsTo },
                { DatabaseQueryNumericRuleCondition.Greater, NumericOperator.GreaterThan },
                { DatabaseQueryNumericRuleCondition.GreaterOrEquals, NumericOperator.GreaterThanOrEqualsTo },
                { DatabaseQueryNumericRuleCondition.IsNull, NumericOperator.IsNull },
                { DatabaseQueryNumericRuleCondition.IsNotNull, NumericOperator.IsNotNull }
            };

        /// <summary>
        /// Reverse lookup used when loading stored nodes back into the editor.
        /// </summary>
        private static readonly Dictionary<NumericOperator, DatabaseQueryNumericRuleCondition> NumericRuleConditions =
            NumericOperators.SwapKeyValue();

        /// <summary>
        /// Converts CYNOTEC.TimeSeriesDatabases.Serialization numeric operator into the numeric
        /// query condition.
        /// </summary>
        /// <param name="op">
        /// The <see cref="NumericOperator"/> object to convert.
        /// </param>
        /// <returns>
        /// The <see cref="DatabaseQueryNumericRuleCondition"/> instance.
        /// </returns>
        public static DatabaseQueryNumericRuleCondition Convert(NumericOperator op)
        {
            // Throws KeyNotFoundException for an operator that has no entry in the table above.
            return NumericRuleConditions[op];
        }

        /// <summary>
        /// Converts the numeric query condition into the CYNOTEC.TimeSeriesDatabases.Serialization
        /// numeric operator.
        /// </summary>
        /// <param name="condition">
        /// The <see cref="DatabaseQueryNumericRuleCondition"/> object to convert.
        /// </param>
        /// <returns>
        /// The <see cref="NumericOperator"/> instance.
        /// </returns>
        public static NumericOperator Convert(DatabaseQueryNumericRuleCondition condition)
        {
            // Throws KeyNotFoundException for a condition that has no entry in the table above.
            return NumericOperators[condition];
        }

        #endregion

        #region Text operators conversion

        /// <summary>
        /// Case-sensitive and case-insensitive editor conditions share one serialization operator.
        /// Case sensitivity is stored separately, in the CaseSensitive flag of the text node.
        /// </summary>
        private static readonly Dictionary<DatabaseQueryTextRuleCondition, TextOperator> TextOperators =
            new Dictionary<DatabaseQueryTextRuleCondition, TextOperator>
            {
                { DatabaseQueryTextRuleCondition.ContainsCaseSensitive, TextOperator.Contains },
                { DatabaseQueryTextRuleCondition.Contains, TextOperator.Contains },
                { DatabaseQueryTextRuleCondition.EqualsCaseSensitive, TextOperator.Equals },
                { DatabaseQueryTextRuleCondition.Equals, TextOperator.Equals },
                { DatabaseQueryTextRuleCondition.IsNull, TextOperator.IsNull },
                { DatabaseQueryTextRuleCondition.IsNotNull, TextOperator.IsNotNull }
            };

        private static readonly Dictionary<TextOperator, DatabaseQueryTextRuleCondition> TextRuleConditions =
            TextOperators.SwapKeyValue();

        /// <summary>
        /// Maps a case-insensitive text condition to its case-sensitive counterpart. Only Contains
        /// and Equals have such a counterpart.
        /// </summary>
        private static readonly Dictionary<DatabaseQueryTextRuleCondition, DatabaseQueryTextRuleCondition>
            TextRuleConditionsCaseSensPromoteSchema = new Dictionary<DatabaseQueryTextRuleCondition, DatabaseQueryTextRuleCondition>
            {
                { DatabaseQueryTextRuleCondition.Contains, DatabaseQueryTextRuleCondition.ContainsCaseSensitive },
                { DatabaseQueryTextRuleCondition.Equals, DatabaseQueryTextRuleCondition.EqualsCaseSensitive }
            };

        /// <summary>
        /// Derived from the promotion targets, so any condition added there is treated as
        /// case-sensitive when saving.
        /// </summary>
        private static readonly HashSet<DatabaseQueryTextRuleCondition> CaseSensitiveTextRuleConditions =
            new HashSet<DatabaseQueryTextRuleCondition>(TextRuleConditionsCaseSensPromoteSchema.Select(x => x.Value));

        /// <summary>
        /// Converts CYNOTEC.TimeSeriesDatabases.Serialization text operator into the text
        /// query condition.
        /// </summary>
        /// <param name="op">
        /// The <see cref="TextOperator"/> object to convert.
        /// </param>
        /// <param name="isCaseSensitive">
        /// A value that indicates whether the comparison is case-sensitive.
        /// </param>
        /// <returns>
        /// The <see cref="DatabaseQueryTextRuleCondition"/> instance.
        /// </returns>
        public static DatabaseQueryTextRuleCondition Convert(TextOperator op, bool isCaseSensitive)
        {
            // Stored operator and flag are combined back into one editor condition. For example,
            // Contains with the flag set becomes ContainsCaseSensitive.
            var condition = TextRuleConditions[op];
            // Only Contains and Equals can be promoted. Setting the flag for IsNull or IsNotNull
            // makes the lookup below throw KeyNotFoundException.
            if (isCaseSensitive)
                condition = TextRuleConditionsCaseSensPromoteSchema[condition];
            return condition;
        }

        /// <summary>
        /// Converts the text query condition into the CYNOTEC.TimeSeriesDatabases.Serialization
        /// text operator.
        /// </summary>
        /// <param name="condition">
        /// The <see cref="DatabaseQueryTextRuleCondition"/> object to convert.
        /// </param>
        /// <returns>
        /// The <see cref="TextOperator"/> instance that matches the condition specified.
        /// </returns>
        public static TextOperator Convert(DatabaseQueryTextRuleCondition condition)
        {
            // Case sensitivity is dropped here. Callers get it from IsCaseSensitive.
            return TextOperators[condition];
        }

        #endregion

        #region Common conversions

        /// <summary>
        /// Converts CYNOTEC.TimeSeriesDatabases.Serialization field node's condition into the database
        /// query condition.
        /// </summary>
        /// <param name="node">
        /// The <see cref="FieldNode"/> object to convert.
        /// </param>
        /// <returns>
        /// The <see cref="object"/> instance that is either <see cref="DatabaseQueryNumericRuleCondition"/>
        /// or <see cref="DatabaseQueryTextRuleCondition"/>.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// Thrown when there's no available condition conversion.
        /// </exception>
        public static object ConvertNodeOperator(FieldNode node)
        {
            // Integer, long and double nodes all share the numeric condition set. Text nodes also
            // need their case flag to pick the editor condition.
            switch (node)
            {
                case IntegerNode n: return Convert(n.Operator);
                case LongNode n: return Convert(n.Operator);
                case DoubleNode n: return Convert(n.Operator);
                case TextNode n: return Convert(n.Operator, n.CaseSensitive);
            }

            // Raised for any other field node type, such as a date node. The loader catches this
            // and keeps the editor's default condition.
            throw new ArgumentException();
        }

        /// <summary>
        /// True only for the case-sensitive variants. The writer uses this to set the CaseSensitive
        /// flag on text nodes.
        /// </summary>
        public static bool IsCaseSensitive(DatabaseQueryTextRuleCondition condition)
        {
            return CaseSensitiveTextRuleConditions.Contains(condition);
        }

        #endregion
    }
}
