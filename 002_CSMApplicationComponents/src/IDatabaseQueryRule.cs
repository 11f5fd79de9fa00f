using System.Collections.Generic;

namespace CSM.Application.Components
{
    /// <summary>A rule of a query group on one column, whatever the column's type.</summary>
    public interface IDatabaseQueryRule
    {
        DatabaseQueryColumnDefinition ColumnDefinition { get; }

        string Input { get; set; }

        bool IsInputAvailable { get; }

        bool IsValid { get; }

        void Initialize();
    }

    /// <summary>A rule with a condition chosen from a list, seen without its condition type.</summary>
    public interface IDatabaseQueryConditionalRule : IDatabaseQueryRule
    {
        object Condition { get; set; }

        IEnumerable<object> Conditions { get; }
    }
}
