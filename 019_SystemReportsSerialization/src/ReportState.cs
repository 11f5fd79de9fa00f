/*
 * Two settable values, LastMailTime and AuditDbId, held without validation or logic.
 */
using System;

namespace SystemReports.Serialization
{
    public class ReportState
    {
        public DateTime LastMailTime { get; set; }
        public long AuditDbId { get; set; }
    }
}
