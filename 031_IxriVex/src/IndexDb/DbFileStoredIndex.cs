using System;
using System.Collections.Generic;

namespace IxriVex.IndexDb
{
    /// <summary>
    /// The index entry of one data file: its id, file name, interval start, status and the data
    /// channels written to it.
    /// </summary>
    public class DbFileStoredIndex
    {
        public string DatabaseFileId { get; set; }
        public string FileName { get; set; }
        public DateTime StartTime { get; set; }
        public DbFileStatus DbFileStatus { get; set; }
        public List<string> DataChannels { get; set; } = new List<string>();
    }
}
