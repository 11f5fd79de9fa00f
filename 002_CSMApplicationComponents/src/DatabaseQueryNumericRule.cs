/*
 * A numeric-column rule that parses the text input as int, long or double according to the column
 * definition. Two validators are registered for Input. One reports text that fails to parse as the
 * column's type. The other reports a value outside the column's optional Min and Max, with a range
 * text built from whichever bounds exist.
 */
using System;
using CSM.Common;
using CSM.Application.Components.Properties;

namespace CSM.Application.Components
{
    /// <summary>
    /// Represents rule for numeric database column
    /// </summary>
    public class DatabaseQueryNumericRule : DatabaseQueryConditionalRule<DatabaseQueryNumericColumnDefinition, DatabaseQueryNumericRuleCondition>
    {
        public DatabaseQueryNumericRule(DatabaseQueryNumericColumnDefinition columnDefinition) : base(columnDefinition)
        {
            DataErrorInfoHandler.RegisterHandler(nameof(Input), ValueErrorHandler);
            // Both handlers are registered under the same property name, so Input is checked for
            // type and range.
            DataErrorInfoHandler.RegisterHandler(nameof(Input), MinMaxErrorHandler);
        }

        /// <summary>
        /// Returns the parsed value boxed, or null when Input does not parse with the default
        /// TryParse overload; for example "12.5" gives null for an Integer column.
        /// </summary>
        public object GetValue()
        {
            switch (ColumnDefinition.Type)
            {
                case DatabaseQueryNumericColumnType.Integer:
                    if (!Int32.TryParse(Input, out var intValue))
                    {
                        return null;
                    }
                    return intValue;
                case DatabaseQueryNumericColumnType.Long:
                    if (!Int64.TryParse(Input, out var longValue))
                    {
                        return null;
                    }
                    return longValue;
                case DatabaseQueryNumericColumnType.Double:
                    if (!Double.TryParse(Input, out var doubleValue))
                    {
                        return null;
                    }
                    return doubleValue;
                default:
                    throw new NotImplementedException();
            }
        }

        private string ValueErrorHandler()
        {
            // Empty input is not reported as an error by this handler.
            if (String.IsNullOrEmpty(Input))
            {
                return null;
            }

            if (GetValue() is null)
            {
                return Resources.STR_DatabaseQueryNumericRule_ValueError;
            }

            return null;
        }

        private string FormatRange()
        {
            if (ColumnDefinition.Min.HasValue && ColumnDefinition.Max.HasValue)
            {
                // For example, Min 1 and Max 10 give "1..10".
                return $"{ColumnDefinition.Min.Value}..{ColumnDefinition.Max.Value}";
            }

            if (ColumnDefinition.Min.HasValue)
            {
                return String.Format(Resources.STR_DatabaseQueryNumericRule_MinMaxGreaterRange, ColumnDefinition.Min.Value);
            }

            if (ColumnDefinition.Max.HasValue)
            {
                return String.Format(Resources.STR_DatabaseQueryNumericRule_MinMaxLesserRange, ColumnDefinition.Max.Value);
            }

            return String.Empty;
        }

        private string MinMaxErrorHandler()
        {
            if (String.IsNullOrEmpty(Input))
            {
                return null;
            }

            // Always parses as double, whatever the column type; text that does not parse is left
            // to ValueErrorHandler.
            if (!Double.TryParse(Input, out var value))
            {
                return null;
            }

            // A comparison with a null bound is false, so a missing Min or Max never fails. For
            // example, Min 0, no Max and input "-1" gives -1 < 0, which is an error.
            if ((value < ColumnDefinition.Min) || (value > ColumnDefinition.Max))
            {
                return String.Format(Resources.STR_DatabaseQueryNumericRule_MinMaxError, FormatRange());
            }

            return null;
        }
    }
}
