using System;
using System.Collections.Generic;
using AuditData;

namespace SystemReports
{
    /// <summary>
    /// The service's working state of one report: its settings, its audit read position, its mail
    /// times (UTC, MinValue until the first) and the records collected for the next mail.
    /// </summary>
    internal class SystemReportData
    {
        public int ReportId { get; set; }
        public string ReportTitle { get; set; }
        public int MailServerId { get; set; }
        public string Email { get; set; }
        public long AuditDbId { get; set; }
        public DateTime LastMailTime { get; set; } = DateTime.MinValue;
        public DateTime LastSendReportAttemptTime { get; set; } = DateTime.MinValue;
        public TimeSpan MinimumReportInterval { get; set; }
        public TimeSpan EmptyReportInterval { get; set; }
        public bool IsEmptyReportEnabled { get; set; }
        public HashSet<int> EventTypesSet { get; } = new HashSet<int>();
        public List<AuditRecord> AuditRecords { get; } = new List<AuditRecord>();
    }
}
