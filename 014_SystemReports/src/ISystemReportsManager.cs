using System.Collections.Generic;

namespace SystemReports
{
    /// <summary>
    /// The system reports service as its host (the central server) drives it.
    /// </summary>
    public interface ISystemReportsManager
    {
        void UpdateConfiguration(SystemReportsConfiguration configuration);

        void TestReport(int reportId);

        void Terminate();
    }

    /// <summary>
    /// What the service asks of its host: status display, mail sending and keeping each report's
    /// state. Times are OLE Automation dates in UTC, 0 when there is none.
    /// </summary>
    public interface ISystemReportsManagerEventHandler
    {
        void OnStatusUpdated(int reportId, bool isRemoved, ReportStatusType status, bool isSucceeded, double lastExecutionTime, double nextExecutionTime);

        void OnSendEmail(int mailServerId, string email, string subject, string body, string attachmentName, string attachmentBase64);

        string LoadState(int reportId);

        void SaveState(int reportId, string state);
    }

    public enum ReportStatusType
    {
        NotExecuted,
        Executed,
        Executing,
        Sending,
        FinishedSuccessfully
    }

    /// <summary>
    /// All configured reports, and the names of the resources (servers) that audit records name by id.
    /// </summary>
    public class SystemReportsConfiguration
    {
        public List<SystemReportConfiguration> Reports { get; set; } = new List<SystemReportConfiguration>();

        public Dictionary<int, string> ResourcesMap { get; set; }
    }

    /// <summary>
    /// One report: ConfigJson holds its SystemReports.Serialization.ReportConfiguration.
    /// </summary>
    public class SystemReportConfiguration
    {
        public int ReportId { get; set; }

        public string ConfigJson { get; set; }

        public int MailServerId { get; set; }

        public string Email { get; set; }

        public string ReportTitle { get; set; }
    }
}
