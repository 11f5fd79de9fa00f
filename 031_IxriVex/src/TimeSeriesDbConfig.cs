using System;
using IxriVex.Serialization;

namespace IxriVex
{
    /// <summary>
    /// Schema of the store, the time span of one file and how many queued writes the writer
    /// takes per batch.
    /// </summary>
    public class TimeSeriesDbConfig
    {
        public DbSchema Schema { get; set; }
        public TimeSpan Interval { get; set; } = TimeSpan.FromDays(1);
        public int WriteBucketCount { get; set; } = 1000;
    }
}
