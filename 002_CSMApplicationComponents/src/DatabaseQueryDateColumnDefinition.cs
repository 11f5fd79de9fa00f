namespace CSM.Application.Components
{
    /// <summary>
    /// Represents date column definition
    /// </summary>
    public class DatabaseQueryDateColumnDefinition : DatabaseQueryColumnDefinition
    {
    }
}
