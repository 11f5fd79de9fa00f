namespace CSM.Application.Components
{
    /// <summary>
    /// Represents column definition
    /// </summary>
    public abstract class DatabaseQueryColumnDefinition
    {
        /// <summary>
        /// Filter display name
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Filter name binds to data's context
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Filter will be added at any new added group
        /// </summary>
        public bool IsDefault { get; set; }

        /// <inheritdoc />
        public override string ToString() => Title;
    }
}
