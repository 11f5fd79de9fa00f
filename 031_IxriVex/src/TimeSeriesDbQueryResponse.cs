/*
 * Holds a query's result rows as object arrays together with counts and the related Query and
 * QueryResponse. Rows starts empty, and the counts are plain settable values, not derived from
 * Rows.
 */
using System.Collections.Generic;
using IxriVex.Serialization;

namespace IxriVex
{
    public class TimeSeriesDbQueryResponse
    {
        #region Public Properties

        public int DbCount { get; set; }

        public int IntervalCount { get; set; }

        public Query Query { get; set; }

        public int RowCount { get; set; }

        public IxriVex.Serialization.QueryResponse QueryResponse { get; set; }

        public List<object[]> Rows { get; set; } = new List<object[]>();

        #endregion Public Properties
    }
}
