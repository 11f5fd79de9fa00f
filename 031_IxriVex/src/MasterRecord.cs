using System;
using System.Collections.Generic;

namespace IxriVex
{
    /// <summary>
    /// Master record of a write; Fields maps field id to an already converted value.
    /// </summary>
    public class MasterRecord
    {
        public string DataChannel { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public Dictionary<string, object> Fields { get; set; } = new Dictionary<string, object>();
    }
}
