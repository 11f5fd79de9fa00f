/*
 * A date-column rule that holds its own TimeIntervalSelectionViewModel for the range instead of an
 * enum condition.
 */
using System;

namespace CSM.Application.Components
{
    /// <summary>
    /// Represents rule for <see cref="DateTime"/> database column
    /// </summary>
    public class DatabaseQueryDateRule : DatabaseQueryRule<DatabaseQueryDateColumnDefinition>
    {
        /// <summary>
        /// Set once when the rule is created, since the property has no setter.
        /// </summary>
        public TimeIntervalSelectionViewModel TimeIntervalSelection { get; } = new TimeIntervalSelectionViewModel();

        public DatabaseQueryDateRule(DatabaseQueryDateColumnDefinition columnDefinition) : base(columnDefinition)
        {
        }
    }
}
