/*
 * Tests SystemReportsManager against a ReportsHost that collects mails, statuses and saved states
 * and whose folder receives report files, plus an in-memory audit database. Each test seeds audit
 * records and saved report states and passes report configurations through UpdateConfiguration. It
 * then polls the host until the background worker has mailed or posted statuses. Configure creates
 * the manager only once, so later calls change the running configuration; setting _manager to null
 * makes the next Configure build a fresh manager that must read its state back from the host.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AuditData;
using CentralServer;
using Newtonsoft.Json;
using SystemReports;
using SystemReports.Serialization;
using SystemReportsExample;
using Xunit;

namespace Tests.SystemReports
{
    public class SystemReportsManagerTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, removed recursively in Dispose.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
        private readonly ReportsHost _host;
        private readonly MemoryAuditDb _auditDb = new MemoryAuditDb();
        private SystemReportsManager _manager;

        public SystemReportsManagerTests()
        {
            _host = new ReportsHost(_folder);
        }

        public void Dispose()
        {
            // The manager is stopped before its folder is deleted. The null check covers tests
            // that never create a manager or have already terminated it and cleared the field.
            _manager?.Terminate();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Returns the time that many minutes ago as an OLE Automation date, the form audit
        /// Timestamp takes here; Ago(90) is ninety minutes back.
        /// </summary>
        private static double Ago(int minutes) => DateTime.UtcNow.AddMinutes(-minutes).ToOADate();

        private static SystemReportConfiguration Report(int id, int[] eventTypes, int minimumInterval = 0, bool emptyEnabled = false) => new SystemReportConfiguration
        {
            ReportId = id, ReportTitle = $"Report {id}", MailServerId = 3, Email = $"r{id}@example.com",
            ConfigJson = JsonConvert.SerializeObject(new ReportConfiguration
            {
                EventTypes = eventTypes, MinimumReportInterval = minimumInterval, EmptyReportInterval = 60, IsEmptyReportEnabled = emptyEnabled
            }),
        };

        private void Configure(params SystemReportConfiguration[] reports)
        {
            _manager ??= new SystemReportsManager(_host, _auditDb);
            _manager.UpdateConfiguration(new SystemReportsConfiguration
            {
                ResourcesMap = new Dictionary<int, string> { [BuiltInResources.CenralServerId] = "Head office", [5] = "Recorder <A>" },
                Reports = reports.ToList(),
            });
        }

        /// <summary>
        /// Stores state in the same JSON form the manager reads back, with AuditDbId defaulting to
        /// 0.
        /// </summary>
        private void SaveState(int reportId, DateTime lastMailTime, long auditDbId = 0) =>
            _host.SaveState(reportId, JsonConvert.SerializeObject(new ReportState { LastMailTime = lastMailTime, AuditDbId = auditDbId }));

        /// <summary>
        /// Polls every 10 ms and fails the test after 10 seconds.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            var until = DateTime.UtcNow.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < until, "timed out");
                Thread.Sleep(10);
            }
        }

        // The last status SendReports gives each report after a configuration.
        private void WaitForSendReports(int reportId) =>
            WaitFor(() => _host.Statuses.Count(s => s.ReportId == reportId && s.Type != ReportStatusType.Executed) >= 3);

        [Fact]
        public void ReportMailsItsServerAndUserEventsInTablesWithStatusesAndState()
        {
            // Only records 2 and 3 are expected in the report. Record 4 has event type 30, which
            // the report does not list, and the test expects record 1 to be left out as well.
            _auditDb.Records.AddRange(new[]
            {
                new AuditRecord { Id = 1, Timestamp = Ago(90), EventId = 10, ServerResourceId = 5 },
                new AuditRecord { Id = 2, Timestamp = Ago(30), EventId = 10, ServerResourceId = 5, Text1 = "disk <full>", ResourceId1 = 31, ResourceTitle1 = "Camera 1" },
                new AuditRecord { Id = 3, Timestamp = Ago(20), EventId = 20, ServerResourceId = 7, ConnectionType = 1, UserName = "op<1>", RemoteAddress = "10.0.0.9", Result = 5 },
                new AuditRecord { Id = 4, Timestamp = Ago(10), EventId = 30, ServerResourceId = 5 },
            });

            Configure(Report(1, new[] { 10, 20 }));

            WaitFor(() => _host.Mails.Count == 1);
            var mail = _host.Mails.Single();
            Assert.Equal((3, "r1@example.com", "Report 1 [Head office]"), (mail.MailServerId, mail.Email, mail.Subject));
            // Two events means records 2 and 3.
            Assert.Equal("The attached report lists 2 events of Head office.", mail.Body);
            Assert.Equal("Report 1.html", mail.AttachmentName);
            Assert.Contains("<title>Report 1</title>", mail.Attachment);

            // The attachment is cut into the server-events table and the user-events table that
            // follows it, so each check applies to the right table.
            var server = mail.Attachment.Substring(mail.Attachment.IndexOf("<caption>Server events</caption>"));
            var user = server.Substring(server.IndexOf("<caption>User events</caption>"));
            server = server.Substring(0, server.IndexOf("<caption>User events</caption>"));
            Assert.Contains("<td>Recorder &lt;A&gt; (5)</td>", server);
            Assert.Contains("<td>[Resource 1]=Camera 1 (31); [Text 1]=disk &lt;full&gt;</td>", server);
            Assert.Contains("<td>OK</td>", server);
            Assert.Contains("<td>(2)</td>", server);
            Assert.Contains("<td>op&lt;1&gt;</td>", user);
            Assert.Contains("<td>10.0.0.9</td>", user);
            // Server 7 has no entry in ResourcesMap, so its name is empty before the id.
            Assert.Contains("<td> (7)</td>", user);
            // Result 5 is shown as eight hex digits.
            Assert.Contains("<td>0x00000005</td>", user);
            Assert.DoesNotContain("(1)</td>", mail.Attachment);
            Assert.DoesNotContain("(4)</td>", mail.Attachment);
            Assert.True(File.Exists(Directory.GetFiles(_folder, "*.html").Single()));

            WaitFor(() => _host.Statuses.Any(s => s.Type == ReportStatusType.FinishedSuccessfully));
            var types = _host.Statuses.Select(s => s.Type).ToList();
            // These are the first five statuses for the single report, in order.
            Assert.Equal(new[] { ReportStatusType.NotExecuted, ReportStatusType.Executed, ReportStatusType.Executing, ReportStatusType.Sending, ReportStatusType.FinishedSuccessfully }, types.Take(5));
            Assert.All(_host.Statuses, s => Assert.True(s.IsSucceeded));

            var state = JsonConvert.DeserializeObject<ReportState>(_host.States[1]);
            // AuditDbId is 4, the highest record id, even though record 4 was not in the report.
            Assert.Equal(4, state.AuditDbId);
            Assert.True(DateTime.UtcNow - state.LastMailTime < TimeSpan.FromMinutes(1));
        }

        [Fact]
        public void ReportWithoutEventsSendsTheEmptyReportOnlyWhenEnabled()
        {
            // Reports 1 and 2 last mailed two hours ago, beyond the 60-minute empty interval, and
            // report 3 only 30 minutes ago. Report 1 has empty reports off, so only report 2
            // should mail.
            SaveState(1, DateTime.UtcNow.AddHours(-2));
            SaveState(2, DateTime.UtcNow.AddHours(-2));
            SaveState(3, DateTime.UtcNow.AddMinutes(-30));

            Configure(Report(1, new[] { 10 }), Report(2, new[] { 10 }, emptyEnabled: true), Report(3, new[] { 10 }, emptyEnabled: true));

            WaitForSendReports(3);
            var mail = _host.Mails.Single();
            Assert.Equal(("r2@example.com", "Report 2 [Head office]"), (mail.Email, mail.Subject));
            Assert.Equal("No events were recorded on Head office since the last report.", mail.Body);
            // An empty report has no attachment, so its name is the empty string.
            Assert.Equal("", mail.AttachmentName);
        }

        [Fact]
        public void TestReportSendsAtOnceInsideTheMinimumInterval()
        {
            _auditDb.Records.Add(new AuditRecord { Id = 1, Timestamp = Ago(5), EventId = 10, ServerResourceId = 5 });
            // The last mail was 10 minutes ago against a 60-minute minimum, so the scheduled pass
            // holds the mail back and only TestReport sends it.
            SaveState(1, DateTime.UtcNow.AddMinutes(-10));
            Configure(Report(1, new[] { 10 }, minimumInterval: 60));
            WaitForSendReports(1);
            Assert.Empty(_host.Mails);

            _manager.TestReport(1);

            WaitFor(() => _host.Mails.Count == 1);
            Assert.Contains("<td>(1)</td>", _host.Mails.Single().Attachment);
        }

        [Fact]
        public void SavedStateKeepsEventsFromBeingReportedTwice()
        {
            _auditDb.Records.Add(new AuditRecord { Id = 1, Timestamp = Ago(5), EventId = 10, ServerResourceId = 5 });
            Configure(Report(1, new[] { 10 }));
            WaitFor(() => _host.Mails.Count == 1);
            // The second manager must take AuditDbId from the saved state, so record 1 is not
            // reported again.
            _manager.Terminate();

            _auditDb.Records.Add(new AuditRecord { Id = 2, Timestamp = Ago(1), EventId = 10, ServerResourceId = 5 });
            _manager = null;
            Configure(Report(1, new[] { 10 }));
            _manager.TestReport(1);

            WaitFor(() => _host.Mails.Count == 2);
            var second = _host.Mails.Last().Attachment;
            Assert.Contains("<td>(2)</td>", second);
            Assert.DoesNotContain("<td>(1)</td>", second);
        }

        [Fact]
        public void ConfigurationChangeRemovesAReportAndWrongJsonIsReported()
        {
            Configure(Report(1, new[] { 10 }), Report(2, new[] { 10 }));
            WaitForSendReports(2);

            // Unparsable JSON is expected to yield a NotExecuted status that is not succeeded.
            // Report 2, left out of the new configuration, gets a removed status.
            var broken = Report(3, new[] { 10 });
            broken.ConfigJson = "{ not json";
            Configure(Report(1, new[] { 10 }), broken);

            WaitFor(() => _host.Statuses.Any(s => s.IsRemoved));
            Assert.Equal(2, _host.Statuses.Single(s => s.IsRemoved).ReportId);
            WaitFor(() => _host.Statuses.Any(s => s.ReportId == 3));
            var status = _host.Statuses.Single(s => s.ReportId == 3);
            Assert.Equal((ReportStatusType.NotExecuted, false), (status.Type, status.IsSucceeded));

            // Testing the broken report must produce no mail, so the only mail is report 1's.
            _manager.TestReport(3);
            _manager.TestReport(1);
            WaitFor(() => _host.Mails.Count == 1);
            Assert.Equal("r1@example.com", _host.Mails.Single().Email);
        }

        [Fact]
        public void TerminateStopsTheWorker()
        {
            _auditDb.Records.Add(new AuditRecord { Id = 1, Timestamp = Ago(5), EventId = 10, ServerResourceId = 5 });
            SaveState(1, DateTime.UtcNow.AddMinutes(-10));
            Configure(Report(1, new[] { 10 }, minimumInterval: 60));
            WaitForSendReports(1);

            _manager.Terminate();
            // A TestReport after Terminate must not produce a mail; the 200 ms sleep gives a
            // still-running worker time to send one.
            _manager.TestReport(1);
            _manager = null;

            Thread.Sleep(200);
            Assert.Empty(_host.Mails);
        }
    }
}
