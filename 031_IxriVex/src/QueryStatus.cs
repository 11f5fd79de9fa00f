using System;

namespace IxriVex
{
    /// <summary>
    /// Progress of a running query: intervals to scan, intervals scanned, rows so far and time.
    /// </summary>
    public class QueryStatus
    {
        public QueryStatus(int intervals, int processedIntervals, int rowCount, TimeSpan duration)
        {
            Intervals = intervals;
            ProcessedIntervals = processedIntervals;
            RowCount = rowCount;
            Duration = duration;
        }

        public int Intervals { get; }
        public int ProcessedIntervals { get; }
        public int RowCount { get; }
        public TimeSpan Duration { get; }
    }
}
