namespace CSM.Application.Components
{
    /// <summary>
    /// Represents text column definition
    /// </summary>
    public class DatabaseQueryTextColumnDefinition : DatabaseQueryColumnDefinition
    {
    }
}
