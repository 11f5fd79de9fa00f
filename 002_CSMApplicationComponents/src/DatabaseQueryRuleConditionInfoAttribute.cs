using System;

namespace CSM.Application.Components
{
    /// <summary>
    /// Represents information about database query rule's condition
    /// </summary>
    public class DatabaseQueryRuleConditionInfoAttribute : Attribute
    {
        public bool IsInputAvailable { get; set; } = true;
    }
}
