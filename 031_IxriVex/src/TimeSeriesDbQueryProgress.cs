using IxriVex.Serialization;

namespace IxriVex
{
    /// <summary>
    /// The part of a query's result reported for one scanned interval.
    /// </summary>
    public class TimeSeriesDbQueryProgress
    {
        public QueryResponse QueryResponse { get; set; }
        public double Progress { get; set; }
        public bool IsCompleted { get; set; }
    }
}
