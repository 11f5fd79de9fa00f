/*
 * Query result: the client schema, a flag set when the count limit was exceeded, and data chunks
 * in a list that starts empty.
 */
using System.Collections.Generic;

namespace IxriVex.Serialization
{
    public class QueryResponse: Response
    {
        public const string ResponseTypeGuid = "C540A9C2-030A-4A44-BE20-BB207E65DB2E";

        public override string ResponseType
        {
            get { return ResponseTypeGuid; }
        }

        public DataSchema Schema { get; set; }
        public bool IsCountExceeded { get; set; }
        public List<DataChunk> DataChunks { get; set; } = new List<DataChunk>();
    }
}
