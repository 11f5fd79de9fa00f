/*
 * A named table in the client schema; its ordered field list starts empty.
 */
using System.Collections.Generic;

namespace IxriVex.Serialization
{
    public class DataTable
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Alias { get; set; }

        public List<DataField> Fields { get; } = new List<DataField>();
    }
}
