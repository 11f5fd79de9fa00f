using System;
using System.Collections.Generic;

namespace IxriVex.Serialization
{
    /// <summary>
    /// One reading belonging to a master record.
    /// </summary>
    public class DetailRecord
    {

        /// <summary>
        /// Contains a unique identifier for each database file
        /// </summary>
        public string DatabaseFileId { get; set; }
        
        
        
        /// <summary>
        /// The id of the matching MasterRecord
        /// </summary>
        public Int64 MasterRecordId { get; set; }

        /// <summary>
        /// The time the reading was recorded
        /// </summary>
        public DateTime Time { get; set; }

        
        /// <summary>
        /// Key is field id.
        /// Value is field value, which may be null. Whether the value is nullable is determined by the field's definition. The
        /// following values are supported:
        /// <para>string</para>
        /// <para>Int32</para>
        /// <para>Int64</para>
        /// <para>DateTime</para>
        /// <para>double</para> 
        /// <para>An array of any type listed above.</para>
        /// </summary>
        public Dictionary<string, object> Fields { get; set; }
    }
}
