using System.Collections.Generic;
using CSM.Common.Extensions;
using IxriVex.Serialization;

namespace CSM.Application.Components.TimeSeriesDatabases
{
    /// <summary>
    /// Provides conversion between view queries group classes and <see cref="GroupNode"/>
    /// defined in CYNOTEC.TimeSeriesDatabases.Serialization assembly.
    /// </summary>
    public static class DatabaseQueryGroupModeConverter
    {
        /// <summary>
        /// A group mode maps one to one onto a logical operator, so the swapped table below is a
        /// full inverse.
        /// </summary>
        private static readonly Dictionary<DatabaseQueryGroupMode, LogicalOperator> LogicalOperators =
            new Dictionary<DatabaseQueryGroupMode, LogicalOperator>
            {
                { DatabaseQueryGroupMode.And, LogicalOperator.And },
                { DatabaseQueryGroupMode.Or, LogicalOperator.Or }
            };

        /// <summary>
        /// Inverse table used when a stored group is read back into the editor.
        /// </summary>
        private static readonly Dictionary<LogicalOperator, DatabaseQueryGroupMode> GroupModes =
            LogicalOperators.SwapKeyValue();

        /// <summary>
        /// Converts group mode into the logical operator specified.
        /// </summary>
        /// <param name="mode">
        /// The <see cref="DatabaseQueryGroupMode"/> object to convert.
        /// </param>
        /// <returns>
        /// The <see cref="LogicalOperator"/> instance.
        /// </returns>
        public static LogicalOperator Convert(DatabaseQueryGroupMode mode)
        {
            // Throws KeyNotFoundException for a mode other than And or Or.
            return LogicalOperators[mode];
        }

        /// <summary>
        /// Converts logical operator into the group mode specified.
        /// </summary>
        /// <param name="op">
        /// The <see cref="LogicalOperator"/> object to convert.
        /// </param>
        /// <returns>
        /// The <see cref="DatabaseQueryGroupMode"/> instance.
        /// </returns>
        public static DatabaseQueryGroupMode Convert(LogicalOperator op)
        {
            // Throws KeyNotFoundException for an operator other than And or Or.
            return GroupModes[op];
        }
    }
}
