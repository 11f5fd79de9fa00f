/*
 * Bundles a query with its data channels, schema lookup, priority, status and cancellation source.
 * MinTime, MaxTime and MaxRecords read through QueryRequest, so a missing query gives null times
 * and int.MaxValue. CancellationToken falls back to CancellationToken.None when no source is set.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxriVex.Serialization;

namespace IxriVex
{
    public class TimeSeriesDbQueryRequest
    {
        #region Private Fields

        private static long _id;

        #endregion Private Fields

        #region Public Properties

        public DateTime? MaxTime => QueryRequest?.MaxTime;
        public int MaxRecords => QueryRequest?.MaxCount ?? int.MaxValue;
        public DateTime? MinTime => QueryRequest?.MinTime;
        public IxriVex.Serialization.QueryRequest QueryRequest { get; set; }
        public CancellationToken CancellationToken => CancellationTokenSource?.Token ?? CancellationToken.None;
        public CancellationTokenSource CancellationTokenSource { get; set; }
        public Dictionary<string, int> DataChannels { get; set; }
        /// <summary>
        /// Interlocked.Increment on the shared static counter gives each instance a distinct,
        /// increasing Id even across threads. The first Id is 1.
        /// </summary>
        public long Id { get; } = Interlocked.Increment(ref _id);
        public int Priority { get; set; } = 1;
        public DbSchemaLookup SchemaLookup { get; set; }
        public QueryStatus QueryStatus { get; set; }

        #endregion Public Properties
    }
}
