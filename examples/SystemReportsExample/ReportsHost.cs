using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using AuditData;
using AuditDb;
using CentralServer.Audit;
using SystemReports;

namespace SystemReportsExample
{
    /// <summary>
    /// Does the central server's part for the system reports service: writes each mail it is asked
    /// to send into a folder (the text, and the attached report as its own file), keeps each
    /// report's state, and keeps what it was told.
    /// </summary>
    public class ReportsHost : ISystemReportsManagerEventHandler
    {
        public record Mail(int MailServerId, string Email, string Subject, string Body, string AttachmentName, string Attachment);
        public record Status(int ReportId, bool IsRemoved, ReportStatusType Type, bool IsSucceeded);

        private readonly string _mailFolder;

        public ReportsHost(string mailFolder)
        {
            _mailFolder = mailFolder;
            Directory.CreateDirectory(mailFolder);
        }

        public ConcurrentQueue<Mail> Mails { get; } = new ConcurrentQueue<Mail>();
        public ConcurrentQueue<Status> Statuses { get; } = new ConcurrentQueue<Status>();
        public ConcurrentDictionary<int, string> States { get; } = new ConcurrentDictionary<int, string>();
        public bool Print { get; set; }

        public void OnStatusUpdated(int reportId, bool isRemoved, ReportStatusType status, bool isSucceeded, double lastExecutionTime, double nextExecutionTime)
        {
            Statuses.Enqueue(new Status(reportId, isRemoved, status, isSucceeded));
            if (Print)
                Console.WriteLine($"report {reportId}: {(isRemoved ? "removed" : status.ToString())}{(isSucceeded ? "" : " (failed)")}" +
                    (nextExecutionTime > 0 ? $", next at {DateTime.FromOADate(nextExecutionTime):u}" : ""));
        }

        public void OnSendEmail(int mailServerId, string email, string subject, string body, string attachmentName, string attachmentBase64)
        {
            string attachment = string.IsNullOrEmpty(attachmentBase64) ? "" : Encoding.UTF8.GetString(Convert.FromBase64String(attachmentBase64));
            string name = Path.Combine(_mailFolder, $"{DateTime.Now:yyyyMMdd-HHmmss-fff}-{Mails.Count + 1}");
            File.WriteAllText(name + ".txt", $"Mail server: {mailServerId}\nTo: {email}\nSubject: {subject}\n\n{body}\n" +
                (attachment.Length > 0 ? $"\nAttachment: {attachmentName}\n" : ""));
            if (attachment.Length > 0)
                File.WriteAllText(name + ".html", attachment);
            // Kept once its files are written, so that a mail in Mails is in the folder too.
            Mails.Enqueue(new Mail(mailServerId, email, subject, body, attachmentName, attachment));
            if (Print)
                Console.WriteLine($"mail to {email}: \"{subject}\" written to {name}.txt");
        }

        public string LoadState(int reportId) => States.TryGetValue(reportId, out var state) ? state : null;

        public void SaveState(int reportId, string state) => States[reportId] = state;
    }

    /// <summary>
    /// The central server's audit database over the records it is given: it answers by event type,
    /// by time range or from an id on, oldest first.
    /// </summary>
    public class MemoryAuditDb : IAuditDb
    {
        public List<AuditRecord> Records { get; } = new List<AuditRecord>();

        public void GetAuditRecords(AuditRecordsRequest request, out AuditRecordsResponse response)
        {
            lock (Records)
            {
                var filter = request.Filter;
                var records = Records
                    .Where(r => filter.Events == null || filter.Events.Contains(r.EventId))
                    .Where(r => filter.MinId > 0 ? r.Id >= filter.MinId : r.Timestamp >= filter.DateFrom && r.Timestamp <= filter.DateTo)
                    .OrderBy(r => r.Timestamp)
                    .ToList();

                response = new AuditRecordsResponse
                {
                    LastId = request.AddLastId && Records.Count > 0 ? Records.Max(r => r.Id) : records.LastOrDefault()?.Id ?? 0,
                    Records = records.Count > 0 ? records : null
                };
            }
        }
    }
}
