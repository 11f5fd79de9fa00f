// Example host for 014_SystemReports: hands the service an audit database with some server and user
// events, configures two reports (one of server and login events, one of a kind that didn't happen,
// with the empty-report notice on), asks for a test report, and writes the mails it is asked to send
// into the folder given as the first argument (default ./mails).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using AuditData;
using CentralServer;
using Newtonsoft.Json;
using SystemReports;
using SystemReports.Serialization;
using SystemReportsExample;

var folder = Path.GetFullPath(args.Length > 0 ? args[0] : "mails");
var host = new ReportsHost(folder) { Print = true };
var auditDb = new MemoryAuditDb();
double Ago(int minutes) => DateTime.UtcNow.AddMinutes(-minutes).ToOADate();
auditDb.Records.AddRange(new[]
{
    new AuditRecord { Id = 1, Timestamp = Ago(40), EventId = 10, ServerResourceId = 5, Result = 0, Text1 = "service started" },
    new AuditRecord { Id = 2, Timestamp = Ago(30), EventId = 20, ServerResourceId = 5, ConnectionType = 1, UserName = "operator", RemoteAddress = "127.0.0.1", Result = 0 },
    new AuditRecord { Id = 3, Timestamp = Ago(20), EventId = 20, ServerResourceId = 6, ConnectionType = 1, UserName = "guest", RemoteAddress = "127.0.0.1", Result = unchecked((int)0x80070005) },
    new AuditRecord { Id = 4, Timestamp = Ago(10), EventId = 11, ServerResourceId = 6, Result = 0, ResourceId1 = 31, ResourceTitle1 = "Camera 1", Date1 = Ago(12) },
});

var manager = new SystemReportsManager(host, auditDb);
manager.UpdateConfiguration(new SystemReportsConfiguration
{
    ResourcesMap = new Dictionary<int, string> { [BuiltInResources.CenralServerId] = "Head office", [5] = "Recorder A", [6] = "Recorder B" },
    Reports = new List<SystemReportConfiguration>
    {
        new SystemReportConfiguration
        {
            ReportId = 1, ReportTitle = "Server and login events", MailServerId = 1, Email = "admin@example.com",
            ConfigJson = JsonConvert.SerializeObject(new ReportConfiguration { EventTypes = new[] { 10, 11, 20 }, MinimumReportInterval = 60, EmptyReportInterval = 1440 }),
        },
        new SystemReportConfiguration
        {
            ReportId = 2, ReportTitle = "Failures", MailServerId = 1, Email = "admin@example.com",
            ConfigJson = JsonConvert.SerializeObject(new ReportConfiguration { EventTypes = new[] { 99 }, MinimumReportInterval = 60, EmptyReportInterval = 1440, IsEmptyReportEnabled = true }),
        },
    },
});
Thread.Sleep(500);
manager.TestReport(2);
Thread.Sleep(500);
manager.Terminate();
Console.WriteLine($"{host.Mails.Count} mails in {folder}");
