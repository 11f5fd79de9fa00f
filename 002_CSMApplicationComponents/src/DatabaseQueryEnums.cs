/*
 * Enumerations for a query builder: how a group's items combine, the conditions of numeric and
 * text rules, the value type of a numeric column, and how a time interval is chosen. Display
 * attributes name resource keys in Resources, so each label is looked up by key at run time, with
 * a tooltip as well for the group modes. DatabaseQueryRuleConditionInfo with IsInputAvailable
 * false marks the conditions that take no input value.
 */
using System.ComponentModel.DataAnnotations;
using CSM.Application.Components.Properties;

namespace CSM.Application.Components
{
    /// <summary>How the items of a query group combine.</summary>
    public enum DatabaseQueryGroupMode
    {
        /// <summary>
        /// Name and Description hold resource key names through nameof, so renaming a resource
        /// without updating these lines fails to compile.
        /// </summary>
        [Display(Name = nameof(Resources.STR_DatabaseQueryGroupMode_And), Description = nameof(Resources.STR_DatabaseQueryGroupMode_And_ToolTip), ResourceType = typeof(Resources))]
        And,

        [Display(Name = nameof(Resources.STR_DatabaseQueryGroupMode_Or), Description = nameof(Resources.STR_DatabaseQueryGroupMode_Or_ToolTip), ResourceType = typeof(Resources))]
        Or
    }

    /// <summary>The conditions of a rule on a numeric column; the null checks take no input.</summary>
    public enum DatabaseQueryNumericRuleCondition
    {
        [Display(Name = nameof(Resources.STR_DatabaseQueryCondition_Equals), ResourceType = typeof(Resources))]
        Equals,

        [Display(Name = nameof(Resources.STR_DatabaseQueryCondition_NotEquals), ResourceType = typeof(Resources))]
        NotEquals,

        [Display(Name = nameof(Resources.STR_DatabaseQueryCondition_Greater), ResourceType = typeof(Resources))]
        Greater,

        [Display(Name = nameof(Resources.STR_DatabaseQueryCondition_GreaterOrEquals), ResourceType = typeof(Resources))]
        GreaterOrEquals,

        [Display(Name = nameof(Resources.STR_DatabaseQueryCondition_Less), ResourceType = typeof(Resources))]
        Less,

        [Display(Name = nameof(Resources.STR_DatabaseQueryCondition_LessOrEquals), ResourceType = typeof(Resources))]
        LessOrEquals,

        /// <summary>
        /// IsNull and IsNotNull compare against nothing, so they carry IsInputAvailable false; the
        /// other conditions in this enum leave the attribute off.
        /// </summary>
        [Display(Name = nameof(Resources.STR_DatabaseQueryCondition_IsNull), ResourceType = typeof(Resources))]
        [DatabaseQueryRuleConditionInfo(IsInputAvailable = false)]
        IsNull,

        [Display(Name = nameof(Resources.STR_DatabaseQueryCondition_IsNotNull), ResourceType = typeof(Resources))]
        [DatabaseQueryRuleConditionInfo(IsInputAvailable = false)]
        IsNotNull
    }

    /// <summary>The conditions of a rule on a text column; the null checks take no input.</summary>
    public enum DatabaseQueryTextRuleCondition
    {
        [Display(Name = nameof(Resources.STR_DatabaseQueryCondition_Equals), ResourceType = typeof(Resources))]
        Equals,

        /// <summary>
        /// Case sensitivity is a condition of its own here, so Equals and Contains each come in two
        /// versions.
        /// </summary>
        [Display(Name = nameof(Resources.STR_DatabaseQueryCondition_EqualsCaseSensitive), ResourceType = typeof(Resources))]
        EqualsCaseSensitive,

        [Display(Name = nameof(Resources.STR_DatabaseQueryCondition_Contains), ResourceType = typeof(Resources))]
        Contains,

        [Display(Name = nameof(Resources.STR_DatabaseQueryCondition_ContainsCaseSensitive), ResourceType = typeof(Resources))]
        ContainsCaseSensitive,

        [Display(Name = nameof(Resources.STR_DatabaseQueryCondition_IsNull), ResourceType = typeof(Resources))]
        [DatabaseQueryRuleConditionInfo(IsInputAvailable = false)]
        IsNull,

        [Display(Name = nameof(Resources.STR_DatabaseQueryCondition_IsNotNull), ResourceType = typeof(Resources))]
        [DatabaseQueryRuleConditionInfo(IsInputAvailable = false)]
        IsNotNull
    }

    /// <summary>The value type of a numeric column.</summary>
    public enum DatabaseQueryNumericColumnType
    {
        /// <summary>
        /// No explicit values, so Integer, Long and Double are 0, 1 and 2 by declaration order;
        /// reordering them changes any number already stored.
        /// </summary>
        Integer,
        Long,
        Double
    }

    /// <summary>How a time interval is chosen: two exact times, or the last hours or days up to now.</summary>
    public enum TimeIntervalSelectionMode
    {
        Exact,

        /// <summary>
        /// LastHours and LastDays count back from now, so the interval moves with the current time.
        /// </summary>
        [Display(Name = nameof(Resources.STR_TimeIntervalSelectionMode_LastHours), ResourceType = typeof(Resources))]
        LastHours,

        [Display(Name = nameof(Resources.STR_TimeIntervalSelectionMode_LastDays), ResourceType = typeof(Resources))]
        LastDays
    }
}
