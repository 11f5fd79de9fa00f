using System.Collections.Generic;

namespace IxriVex
{
    /// <summary>
    /// One write of a transaction: the master record opens (StartTime), updates or closes
    /// (EndTime) it, and the detail records are added to it.
    /// </summary>
    public class WriteRequest
    {
        public string TransactionId { get; set; }
        public MasterRecord MasterRecord { get; set; }
        public List<DetailRecord> DetailRecords { get; set; }
    }
}
