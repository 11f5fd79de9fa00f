/*
 * Query request: optional time bounds, a condition tree, a count limit, a time sort order, and
 * options for details, file and delay.
 */
using System;

namespace IxriVex.Serialization
{
    public class QueryRequest: Request
    {
        public const string RequestTypeGuid = "970AB5D7-9222-41D6-9421-1DC3742773EA";

        public override string RequestType
        {
            get { return RequestTypeGuid;  }
        }
        public DateTime? MinTime { get; set; }
        public DateTime? MaxTime { get; set; }
        /// <summary>
        /// A Node tree whose concrete types are resolved from NodeType during deserialization.
        /// </summary>
        public Node QueryRoot { get; set; }
        public bool RequestDetails { get; set; }
        public int MaxCount { get; set; }
        public SortOrder TimeSortOrder { get; set; }
        public bool AllDetails { get; set; }
        public string Id { get; set; }
        public string DatabaseFileId { get; set; }
        public int? Delay { get; set; }


    }
}
