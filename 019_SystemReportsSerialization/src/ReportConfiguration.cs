/*
 * Plain settable report settings with no validation: event type codes, two intervals and an
 * empty-report flag.
 */
namespace SystemReports.Serialization
{
    public class ReportConfiguration
    {
        public int[] EventTypes { get; set; }

        public int MinimumReportInterval { get; set; }
        public int EmptyReportInterval { get; set; }
        public bool IsEmptyReportEnabled { get; set; }
    }
}
