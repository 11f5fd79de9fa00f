using System.Collections.Generic;

namespace IxriVex.Serialization
{
    /// <summary>
    /// One database file's slice of a query result.
    /// </summary>
    public class DataChunk
    { 
        /// <summary>
        /// Contains a unique identifier for each database file
        /// </summary>
        public string DatabaseFileId { get; set; }
        
        
        /// <summary>
        /// The data dictionary contains 2 entries: Master and Details. The value for Master is an
        /// array of 1 dimensional arrays.  Each element in the outer array represents a master record,
        /// and each element in the inner array represents a field.  The value entry for Details is also
        /// an array of 1 dimensional arrary.  However, the outer array is sorted by Master record rather
        /// than ReadingTime. This allows the querier to easily iterate the details that belong to each
        /// Master record without the deserializer having to shuffle the data
        /// </summary>
        public Dictionary<string, object[][]> Data { get; set; }

    }
}
