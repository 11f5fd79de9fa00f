namespace CSM.Application.Components
{
    /// <summary>
    /// Represents rule for database column with string type
    /// </summary>
    public class DatabaseQueryTextRule : DatabaseQueryConditionalRule<DatabaseQueryTextColumnDefinition, DatabaseQueryTextRuleCondition>
    {
        /// <inheritdoc />
        public DatabaseQueryTextRule(DatabaseQueryTextColumnDefinition columnDefinition) : base(columnDefinition)
        {
        }
    }
}
