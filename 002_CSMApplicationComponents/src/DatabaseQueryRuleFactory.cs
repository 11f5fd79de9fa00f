using System;

namespace CSM.Application.Components
{
    /// <summary>
    /// Represents factory for <see cref="IDatabaseQueryRule"/>
    /// </summary>
    public static class DatabaseQueryRuleFactory
    {
        /// <summary>
        /// Creates <see cref="IDatabaseQueryRule"/> according to type of <see cref="DatabaseQueryColumnDefinition"/>
        /// </summary>
        /// <param name="columnDefinition">Column definition</param>
        /// <returns>Rule</returns>
        /// <exception cref="InvalidOperationException">Not supported type of column definition</exception>
        public static IDatabaseQueryRule CreateRule(DatabaseQueryColumnDefinition columnDefinition)
        {
            switch (columnDefinition)
            {
                case DatabaseQueryTextColumnDefinition textColumnDefinition:
                    return new DatabaseQueryTextRule(textColumnDefinition);
                case DatabaseQueryNumericColumnDefinition logicalColumnDefinition:
                    return new DatabaseQueryNumericRule(logicalColumnDefinition);
                case DatabaseQueryDateColumnDefinition dateTimeColumnDefinition:
                    return new DatabaseQueryDateRule(dateTimeColumnDefinition);
                case null:
                    throw new InvalidOperationException("Can not create condition from \"null\" column");
                default:
                    throw new InvalidOperationException($"Can not create condition from \"{columnDefinition.GetType()}\" column type");
            }
        }
    }
}
