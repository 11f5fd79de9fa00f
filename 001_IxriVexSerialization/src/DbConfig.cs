using System;

namespace IxriVex.Serialization
{
    /// <summary>
    /// Server configuration. Nullable limits mean the value is unset; Interval defaults to one day
    /// per database file.
    /// </summary>
    public class DbConfig
    {
        public int Version { get; set; }

        public DbSchema DbSchema { get; set; }

        /// <summary>
        /// The amount of memory available to cache chunks. If caching ever calls for more
        /// than this amount of memory, the oldest cached data will be infused.
        /// </summary>
        public long? CacheMemoryLimit { get; set; }

        /// <summary>
        /// When the AppDomain's memory exceeds this amount, we will infuse any cached items.
        /// </summary>
        public long? MemoryLimit { get; set; }

        /// <summary>
        /// The number of days to keep data in the database. Data is kept from the time it is stored
        /// until the maximum number of days is exceeded. At that point the next call to ProcessData
        /// will remove all database files that exceed the maximum days.
        /// </summary>
        public int MaximumDaysToKeep { get; set; }

        /// <summary>
        /// Defines the amount of time to wait before writting any database file that has been updated.
        /// </summary>
        public TimeSpan? WritableInterval { get; set; }

        /// <summary>
        /// Defines the amount of time to cache reads.
        /// </summary>
        public TimeSpan? ReadableInterval { get; set; }

        /// <summary>
        ///<para>
        /// This defines the maximum file size within the database. Once this threshold is exceed, the files are consolidated.
        /// </para>
        /// <para>Note: This setting is only useful for testing.</para>
        /// </summary>
        public long? MaximumFileSize { get; set; }

        /// <summary>
        ///<para>
        /// This defines the maximum number of cached files within the database. Once this threshold is exceed, the files are consolidated.
        /// </para>
        /// <para>Note: This setting is only useful for testing.</para>
        /// </summary>
        public int? MaximumCachedFiles { get; set; }

        /// <summary>
        ///<para>
        /// This defines the maximum number of open files within the database. Once this threshold is exceed, the files are consolidated.
        /// </para>
        /// <para>Note: This setting is only useful for testing.</para>
        /// </summary>
        public int? MaximumOpenFiles { get; set; }


        /// <summary>
        /// Defines the timespan that represents a database file within the directory
        /// </summary>
        public TimeSpan Interval { get; set; } = TimeSpan.FromDays(1);
    }
}
