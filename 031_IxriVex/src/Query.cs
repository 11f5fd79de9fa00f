using System.Collections.Generic;
using IxriVex.Serialization;

namespace IxriVex
{
    /// <summary>
    /// SQL built for one file, its positional parameters and the fields of its result columns.
    /// </summary>
    public class Query
    {
        public string Sql { get; set; }
        public object[] Parameters { get; set; }
        public List<DbField> ResultTable { get; set; }
    }
}
