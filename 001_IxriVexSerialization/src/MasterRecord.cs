using System;
using System.Collections.Generic;

namespace IxriVex.Serialization
{
    /// <summary>
    /// Record header; per-record values live in Fields keyed by field id.
    /// </summary>
    public class MasterRecord
    {

        /// <summary>
        /// Contains a unique identifier for each database file
        /// </summary>
        public string DatabaseFileId { get; set; }

        
        
        /// <summary>
        /// The unique identifier for the master record, generated internally by the database
        /// </summary>
        public Int64 Id { get; set; }

        /// <summary>
        /// Unique identifier of the data channel. The null value cannot be stored in MongoDB
        /// as the unique index would reject it if a second record was stored with the same value.
        /// The type matches the nullable type of GenericIdentifier.
        /// </summary>
        public Guid? DataChannel { get; set; }

        /// <summary>
        /// The time that the record was opened
        /// </summary>
        public DateTime? StartTime { get; set; }


        /// <summary>
        /// The time that the record was closed
        /// </summary>
        public DateTime? EndTime { get; set; }

        /// <summary>
        /// Dictionary where key is the field unique identifier; value may be null. Whether the
        /// value is nullable or not is determines by the field's definition. The following
        /// value types will appear in the dictionary:
        /// <para>string</para>
        /// <para>Int16</para>
        /// <para>Int32</para>
        /// <para>Int64</para>
        /// <para>DateTime</para>
        /// <para>float</para>
        /// <para>double</para>
        /// <para>An array of any type listed above.</para>
        /// </summary>
        public Dictionary<string, object> Fields { get; set; }

    }
}
