namespace CSM.Application.Components
{
    /// <summary>
    /// Represents numeric column definition
    /// </summary>
    public class DatabaseQueryNumericColumnDefinition : DatabaseQueryColumnDefinition
    {
        /// <summary>
        /// Parse type (e.g. integer)
        /// </summary>
        public DatabaseQueryNumericColumnType Type { get; set; }

        /// <summary>
        /// Minimal value
        /// </summary>
        public double? Min { get; set; }

        /// <summary>
        /// Maximal value
        /// </summary>
        public double? Max { get; set; }
    }
}
