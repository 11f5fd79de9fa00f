using System;
using Garvanex.Data.AuditRecords;

namespace SystemReports
{
    /// <summary>
    /// Formats an audit record's details the way the report's tables show them: a resource as
    /// "title (id)", a date in the server's local time.
    /// </summary>
    internal class SystemReportFormatterHelper : IAuditRecordFormatterHelper
    {
        public string FormatResource(int resourceId, string title)
        {
            return $"{title} ({resourceId})".TrimStart();
        }

        public string FormatDate(double date)
        {
            return DateTime.FromOADate(date).ToLocalTime().ToString();
        }
    }
}
