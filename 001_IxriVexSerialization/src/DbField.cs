/*
 * Storage-side field definition with its identity, type, naming and constraint flags, plus copying
 * and comparison property by property.
 */
namespace IxriVex.Serialization
{
    public class DbField
    {
        public string Id { get; set; }

        public DataType DataType { get; set; }

        public string DisplayName { get; set; }

        public string ColumnName { get; set; }

        public string Alias { get; set; }

        public string TableName { get; set; }

        public bool IsSystem { get; set; }

        public bool IsKey { get; set; }

        public bool IsUnique { get; set; }

        public bool IsNotNull { get; set; }

        public bool IsReference { get; set; }

        /// <summary>
        /// MemberwiseClone gives an independent copy here because every property is a string or a
        /// value type.
        /// </summary>
        public DbField Clone()
        {
            return (DbField)MemberwiseClone();
        }

        /// <summary>
        /// Compares all eleven properties, with strings compared ordinally and case-sensitively;
        /// other must not be null. This is an overload, so object.Equals and collections still use
        /// reference equality.
        /// </summary>
        public bool Equals(DbField other)
        {
            return Id == other.Id &&
                DataType == other.DataType &&
                DisplayName == other.DisplayName &&
                ColumnName == other.ColumnName &&
                Alias == other.Alias &&
                TableName == other.TableName &&
                IsSystem == other.IsSystem &&
                IsKey == other.IsKey &&
                IsUnique == other.IsUnique &&
                IsNotNull == other.IsNotNull &&
                IsReference == other.IsReference;
        }
    }
}
