/*
 * Runs e-mail reports of audit DB events on one background worker thread. Callers only store a new
 * configuration or a test report id under a lock and signal an event. The worker waits on
 * cancellation, those two events and three timers, and does all polling, rendering and sending
 * itself. Each configured report keeps a SystemReportData that collects matching audit records by
 * an id cursor until SendReport renders them into the embedded HTML template, passes the mail to
 * the event handler and saves state. Each step reports progress through OnStatusUpdated, and
 * Terminate cancels and joins the worker before disposing the send timers.
 */
using AuditData;
using CentralServer;
using CentralServer.Audit;
using Garvanex.Data.Formatters;
using Garvanex.Infrastructure.Utililities;
using Managed.Common;
using Managed.Common.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;

namespace SystemReports
{
    /// <summary>
    /// SystemReportsManager service definition.
    /// </summary>
    public class SystemReportsManager : ISystemReportsManager
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Minimum gap between two mails of one report, checked in SendReports against
        /// LastMailTime; it stops a report mailed moments ago, for instance just before a
        /// configuration update, from being mailed again by the next trigger.
        /// </summary>
        private static readonly TimeSpan MinimumStatusUpdatePeriod = new TimeSpan(0, 0, 5);
        /// <summary>
        /// Period of the worker-owned timer that polls the audit DB; that timer runs only while at
        /// least one report is configured.
        /// </summary>
        private static readonly TimeSpan AuditEventsUpdatePeriod = new TimeSpan(0, 5, 0);
        /// <summary>
        /// Cap on rows rendered into one attachment; extra collected records are not shown, the
        /// mail body then uses the limited-events text, and all collected records are still cleared
        /// after a successful send.
        /// </summary>
        private static readonly int MaxMailEvents = 1000;

        /// <summary>
        /// Guards only _configuration and _testReportId, the two values written by caller threads
        /// and read by the worker; the other mutable fields are used only from methods the worker
        /// calls.
        /// </summary>
        private readonly object _lock = new object();
        private readonly ISystemReportsManagerEventHandler _eventHandler;
        private readonly AuditDb.IAuditDb _auditDb;
        /// <summary>
        /// Stays empty if the embedded template resource is missing or unreadable; placeholder
        /// replacement then yields an empty document.
        /// </summary>
        private readonly string _reportTemplateHtml = string.Empty;
        private readonly SystemReportFormatterHelper _formatterHelper = new SystemReportFormatterHelper();
        private readonly EnumDisplayNameFormatter _enumFormatter = new EnumDisplayNameFormatter();
        private readonly ResultFormatter _resultFormatter = new ResultFormatter();
        private readonly Thread _thread;
        /// <summary>
        /// Auto-reset, so several UpdateConfiguration calls before the worker wakes collapse into
        /// one wake-up that reads only the latest configuration.
        /// </summary>
        private readonly AutoResetEvent _updateConfigurationEvent;
        /// <summary>
        /// Auto-reset as well; several TestReport calls before the worker wakes give one test, of
        /// the last id stored.
        /// </summary>
        private readonly AutoResetEvent _sendTestReportEvent;
        private readonly CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Restarted after each SendReports pass with the next due time; the worker waits on their
        /// TimerEvent handles.
        /// </summary>
        private readonly IntervalTriggerTimer _sendReportTimer = new IntervalTriggerTimer();
        private readonly IntervalTriggerTimer _sendEmptyReportTimer = new IntervalTriggerTimer();

        /// <summary>
        /// Latest configuration handed in by UpdateConfiguration; replaced by reference and read by
        /// the worker under _lock.
        /// </summary>
        private SystemReportsConfiguration _configuration = new SystemReportsConfiguration();
        /// <summary>
        /// Resource id to display name, used for the server column of the tables and to find the
        /// central server name.
        /// </summary>
        private Dictionary<int, string> _resourcesMap = new Dictionary<int, string>();
        /// <summary>
        /// Per-report runtime state keyed by ReportId; rebuilt on each configuration update, with
        /// existing entries carried over so their collected records and times survive.
        /// </summary>
        private Dictionary<int, SystemReportData> _reportsMap = new Dictionary<int, SystemReportData>();
        /// <summary>
        /// Central server resource name, or empty when the resource map lacks it; appears in mail
        /// subjects and bodies.
        /// </summary>
        private string _globalServerName = string.Empty;
        /// <summary>
        /// -1 means no test is pending; SendTestReport reads and resets it.
        /// </summary>
        private int _testReportId = -1;

        /// <summary>
        /// Initialize SystemReportsManager service.
        /// </summary>
        /// <param name="eventHandler">SystemReportsManager event handler.</param>
        /// <param name="auditDb">Audit DB.</param>
        public SystemReportsManager(ISystemReportsManagerEventHandler eventHandler, AuditDb.IAuditDb auditDb)
        {
            // Both dependencies are required; a null makes construction fail before any thread is
            // started.
            _eventHandler = eventHandler ?? throw new ArgumentNullException(nameof(eventHandler));
            _auditDb = auditDb ?? throw new ArgumentNullException(nameof(auditDb));

            // Created before the worker starts because the thread lambda and its wait handle array
            // use them at once.
            _cancellationTokenSource = new CancellationTokenSource();
            _updateConfigurationEvent = new AutoResetEvent(false);
            _sendTestReportEvent = new AutoResetEvent(false);

            // Read report template.
            try
            {
                // A null stream, meaning the resource was not found, leaves the template empty
                // without logging anything.
                Stream currentStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SystemReports.ReportTemplate.html");
                if (currentStream != null)
                {
                    using (StreamReader reader = new StreamReader(currentStream))
                    {
                        _reportTemplateHtml = reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                // Construction continues without a template; reports are still mailed, but their
                // attachment is empty.
                Logger.Error("Failed to load system report template html. Exception: " + ex.Message);
            }

            // The worker is started last so every field it reads is already assigned; it runs
            // until Terminate cancels the token.
            _thread = new Thread(() => WorkerThread(_cancellationTokenSource.Token));
            _thread.Start();
        }

        /// <summary>
        /// Update SystemReportsManager service configuration.
        /// </summary>
        /// <param name="configuration">Report service configuration object.</param>
        public void UpdateConfiguration(SystemReportsConfiguration configuration)
        {
            Logger.Info("UpdateConfiguration was called");
            lock (_lock)
            {
                // Only the reference is stored; the worker applies it later, so this call returns
                // before any report state changes.
                _configuration = configuration;
            }

            // Signaled after the lock is released, so the woken worker reads this configuration.
            _updateConfigurationEvent.Set();
        }

        /// <summary>
        /// Test send report e-mail.
        /// </summary>
        /// <param name="reportId">Report configuration id.</param>
        public void TestReport(int reportId)
        {
            Logger.Info($"TestReport was called for report id = {reportId}");
            lock (_lock)
            {
                // Overwrites any id still pending, so of two quick calls only the last report is
                // tested.
                _testReportId = reportId;
            }

            _sendTestReportEvent.Set();
        }

        /// <summary>
        /// Terminate SystemReportsManager service.
        /// </summary>
        public void Terminate()
        {
            // Cancelling first makes the worker's WaitAny return index 0; Join waits for the
            // current pass, which may be mailing, to end, so the send timers are disposed only
            // after nothing waits on them.
            _cancellationTokenSource.Cancel();
            _thread.Join();
            _sendReportTimer.Dispose();
            _sendEmptyReportTimer.Dispose();
        }

        #region Internal Methods

        /// <summary>
        /// Single loop that owns all report state. WaitAny returns the lowest signaled index, so
        /// cancellation wins over everything and a configuration update is handled before a timer
        /// or test event signaled at the same moment; the other signaled handles stay set and are
        /// served on later turns. An exception in any branch is logged and the loop keeps waiting.
        /// </summary>
        private void WorkerThread(CancellationToken cancellationToken)
        {
            Logger.Info("WorkerThread was started");
            // The audit poll timer is local because only this loop starts and stops it; the using
            // disposes it when cancellation ends the loop.
            using (IntervalTriggerTimer updateAuditEventsTimer = new IntervalTriggerTimer())
            {
                // The position of each handle is the index tested by the branches below, and a
                // lower position takes priority.
                WaitHandle[] handles = new WaitHandle[] { cancellationToken.WaitHandle, _updateConfigurationEvent,
                    updateAuditEventsTimer.TimerEvent, _sendReportTimer.TimerEvent, _sendEmptyReportTimer.TimerEvent, _sendTestReportEvent };

                while (true)
                {
                    int index = WaitHandle.WaitAny(handles);
                    if (index == 0)
                    {
                        // Quit!
                        return;
                    }

                    try
                    {
                        // Update configuration.
                        if (index == 1)
                        {
                            // Order in this branch: stop send timers, rebuild reports, poll the
                            // audit DB once so new reports collect events at once, then try every
                            // send, which also reschedules both send timers.
                            Logger.Info("New configuration event was received");

                            // Stop timers and generation/resulting report sending.
                            _sendReportTimer.Stop();
                            // Stopped so their next due time is recomputed from the new reports by
                            // SendReports at the end of this branch.
                            _sendEmptyReportTimer.Stop();

                            SystemReportsConfiguration configuration;
                            lock (_lock)
                            {
                                // Copy the reference under the lock; the rest of the branch works
                                // on this local without holding it.
                                configuration = _configuration;
                            }

                            // Resources map.
                            if (configuration.ResourcesMap != null)
                            {
                                // The configuration's dictionary is used as is, not copied.
                                _resourcesMap = configuration.ResourcesMap;
                            }
                            else
                            {
                                // With no map in the configuration, names from the previous map no
                                // longer show up in reports.
                                _resourcesMap.Clear();
                            }

                            // Find global server resource name.
                            if (!_resourcesMap.TryGetValue(BuiltInResources.CenralServerId, out _globalServerName))
                            {
                                _globalServerName = string.Empty;
                            }

                            // Build internal configuration entities.
                            UpdateConfigurationInternal(configuration);

                            // Start/Stop timer that is responsible for Audit DB events updating.
                            if (_reportsMap.Count == 0)
                            {
                                // With no reports there is nothing to poll for.
                                updateAuditEventsTimer.Stop();
                            }
                            else if (!updateAuditEventsTimer.IsStarted)
                            {
                                // Started only when not already running, so a configuration update
                                // does not push back the next poll.
                                updateAuditEventsTimer.Start(AuditEventsUpdatePeriod, true);
                            }

                            // Update internal machine state according to received Audit DB events.
                            ProcessReportsEvents();

                            // Send reports e-mails.
                            SendReports(true, true);
                        }

                        // Update Audit DB events table.
                        if (index == 2)
                        {
                            Logger.Info("Update audit events event was received");
                            // Only collects records; mailing waits for the report timer, whose
                            // interval is independent of this poll period.
                            ProcessReportsEvents();
                        }

                        // Send report e-mail.
                        if (index == 3)
                        {
                            Logger.Info("Send report e-mail event was received");
                            // Regular mails only, and only the report timer is rescheduled.
                            SendReports(true, false);
                        }

                        // Send empty report e-mail.
                        if (index == 4)
                        {
                            Logger.Info("Send empty report e-mail event was received");
                            // Empty mails only, and only the empty-report timer is rescheduled.
                            SendReports(false, true);
                        }

                        // Test report.
                        if (index == 5)
                        {
                            Logger.Info("Send test report event was received");
                            SendTestReport();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Trace(ex);
                        Logger.Warn(() => ex.Message ?? "");
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fresh report map from the configuration, reusing existing SystemReportData
        /// objects by ReportId so collected records, AuditDbId and mail times survive a change. A
        /// new id loads its saved state through the event handler. Reports whose JSON fails to
        /// parse or gives null are left out, which drops their collected records and, if they
        /// existed before, reports them as removed below. The old map is swapped out only at the
        /// end; if Add throws on a duplicate ReportId, the previous map stays in place.
        /// </summary>
        private void UpdateConfigurationInternal(SystemReportsConfiguration config)
        {
            Dictionary<int, SystemReportData> reportsMap = new Dictionary<int, SystemReportData>();
            foreach (SystemReportConfiguration report in config.Reports)
            {
                // Deserialize report JSON configuration.
                if (!Serializer.TryDeserialize<Serialization.ReportConfiguration>(report.ConfigJson, out Serialization.ReportConfiguration reportConfiguration))
                {
                    Logger.Error(() => $"Wrong System report ({report.ReportId}) configuration JSON.");
                    // Reported with the fourth argument false and the report left out of the new
                    // map.
                    _eventHandler.OnStatusUpdated(report.ReportId, false, ReportStatusType.NotExecuted, false, DateTime.UtcNow.ToOADate(), 0);
                    continue;
                }

                // Skip empty configuration.
                if (reportConfiguration == null)
                {
                    // A null result is dropped silently, with no status update.
                    continue;
                }

                // Create or update internal system report data.
                if (!_reportsMap.TryGetValue(report.ReportId, out SystemReportData data))
                {
                    // New report configuration.
                    data = new SystemReportData();
                    // State saved earlier by SendReport; a missing or unreadable state leaves the
                    // new object's defaults in place.
                    if (Serializer.TryDeserialize<Serialization.ReportState>(_eventHandler.LoadState(report.ReportId), out Serialization.ReportState state))
                    {
                        if (state != null)
                        {
                            data.AuditDbId = state.AuditDbId;
                            data.LastMailTime = state.LastMailTime;
                            // The last attempt is seeded from the last mail, so scheduling resumes
                            // from the saved mail time.
                            data.LastSendReportAttemptTime = data.LastMailTime;
                        }
                    }

                    _eventHandler.OnStatusUpdated(report.ReportId, false, ReportStatusType.NotExecuted, true, DateTime.UtcNow.ToOADate(), 0);
                }

                data.MailServerId = report.MailServerId;
                data.Email = report.Email;
                data.ReportId = report.ReportId;
                data.ReportTitle = report.ReportTitle;
                // Intervals are configured in whole minutes; for example 90 becomes 1 h 30 min.
                data.MinimumReportInterval = new TimeSpan(0, reportConfiguration.MinimumReportInterval, 0);
                data.EmptyReportInterval = new TimeSpan(0, reportConfiguration.EmptyReportInterval, 0);
                data.IsEmptyReportEnabled = reportConfiguration.IsEmptyReportEnabled;

                // Cleared and refilled so removed event types stop being collected; records
                // already collected for them stay until the next successful send.
                data.EventTypesSet.Clear();
                foreach (int typeId in reportConfiguration.EventTypes)
                {
                    data.EventTypesSet.Add(typeId);
                }

                // Update report map.
                reportsMap.Add(report.ReportId, data);
            }

            // Find removed system reports and report them.
            foreach (SystemReportData data in _reportsMap.Values)
            {
                // Reports absent from the new map get a final status with the second argument true
                // and zero times.
                if (!reportsMap.ContainsKey(data.ReportId))
                {
                    _eventHandler.OnStatusUpdated(data.ReportId, true, ReportStatusType.NotExecuted, false, 0, 0);
                }
            }

            _reportsMap = reportsMap;
        }

        /// <summary>
        /// Polls the audit DB once per report and appends matching records to that report's
        /// AuditRecords, where they wait for SendReport. Each report has its own try block, so a
        /// failing query affects only that report's status. AuditDbId is the id cursor: while it is
        /// 0 the last hour is read by time, afterwards only ids above it.
        /// </summary>
        private void ProcessReportsEvents()
        {
            foreach (SystemReportData report in _reportsMap.Values)
            {
                try
                {
                    // Set filter.
                    AuditRecordsRequest request = new AuditRecordsRequest()
                    {
                        Source = SourceDatabase.Primary,
                        Filter = new AuditRecordsFilter()
                        {
                            OrderBy = AuditRecordsOrder.AscendingTimestamp,
                            Events = report.EventTypesSet.ToList<int>()
                        },
                        AddLastId = true
                    };

                    // Check AuditDbId.
                    if (report.AuditDbId == 0)
                    {
                        // First call for this report: get events that were created in last hour.
                        request.Filter.DateFrom = DateTime.UtcNow.AddHours(-1).ToOADate();
                        // If the response's LastId is also 0, the cursor stays 0 and the next poll
                        // again reads the last hour by time.
                        request.Filter.DateTo = DateTime.UtcNow.ToOADate();
                    }
                    else
                    {
                        // Regular call: get last new events.
                        request.Filter.MinId = report.AuditDbId + 1;
                    }

                    // Ids above the cursor are requested, e.g. AuditDbId 120 gives MinId 121. If
                    // this call throws, AuditDbId is not moved and the next poll repeats the same
                    // range.
                    _auditDb.GetAuditRecords(request, out AuditRecordsResponse response);
                    // The cursor moves before the null check, so a response without records still
                    // advances it to the LastId returned.
                    report.AuditDbId = response.LastId;

                    // Skip events if there are no new records.
                    if (response.Records == null)
                    {
                        // Status is refreshed even without records, sending the last attempt time
                        // and that time plus MinimumReportInterval, each 0 while no attempt has
                        // been made.
                        _eventHandler.OnStatusUpdated(
                            report.ReportId,
                            false,
                            ReportStatusType.Executed,
                            true,
                            report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : report.LastSendReportAttemptTime.ToOADate(),
                            report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : (report.LastSendReportAttemptTime + report.MinimumReportInterval).ToOADate());
                        continue;
                    }

                    List<AuditRecord> filteredRecords = new List<AuditRecord>();
                    foreach (AuditRecord record in response.Records)
                    {
                        // The request already filters by these ids; the records are filtered again
                        // here so only configured types reach the report.
                        if (report.EventTypesSet.Contains(record.EventId))
                        {
                            filteredRecords.Add(record);
                        }
                    }

                    // Store all loaded audit records.
                    report.AuditRecords.AddRange(filteredRecords);
                    _eventHandler.OnStatusUpdated(
                        report.ReportId,
                        false,
                        ReportStatusType.Executed,
                        true,
                        report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : report.LastSendReportAttemptTime.ToOADate(),
                        report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : (report.LastSendReportAttemptTime + report.MinimumReportInterval).ToOADate());
                }
                catch (Exception ex)
                {
                    Logger.Trace(ex);
                    Logger.Warn(() => ex.Message ?? "");
                    _eventHandler.OnStatusUpdated(
                        report.ReportId,
                        false,
                        ReportStatusType.Executed,
                        false,
                        report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : report.LastSendReportAttemptTime.ToOADate(),
                        report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : (report.LastSendReportAttemptTime + report.MinimumReportInterval).ToOADate());
                }
            }
        }

        /// <summary>
        /// Tries the regular and/or empty mail for every report, then restarts the timer for each
        /// kind requested, using the next due time computed over all reports. The empty mail is
        /// tried only when the regular one did not go out in this pass, so a report never gets both
        /// at once. A failure in one report is caught so the others are still tried.
        /// </summary>
        private void SendReports(bool sendReport, bool sendEmptyReport)
        {
            foreach (SystemReportData report in _reportsMap.Values)
            {
                try
                {
                    bool result = false;

                    // Generate report body and send mail.
                    if (sendReport && (DateTime.UtcNow - report.LastMailTime > MinimumStatusUpdatePeriod))
                    {
                        result = SendReport(report, false);

                        _eventHandler.OnStatusUpdated(
                            report.ReportId,
                            false,
                            result ? ReportStatusType.FinishedSuccessfully : ReportStatusType.NotExecuted,
                            true,
                            report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : report.LastSendReportAttemptTime.ToOADate(),
                            report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : (report.LastSendReportAttemptTime + report.MinimumReportInterval).ToOADate());
                    }

                    // Check that empty report e-mail needs to be sent.
                    if (sendEmptyReport && !result && (DateTime.UtcNow - report.LastMailTime > MinimumStatusUpdatePeriod))
                    {
                        // result is false here either because no regular send was requested or
                        // because it did not go out, e.g. when nothing was collected.
                        result = SendReport(report, true);

                        _eventHandler.OnStatusUpdated(
                            report.ReportId,
                            false,
                            result ? ReportStatusType.FinishedSuccessfully : ReportStatusType.NotExecuted,
                            true,
                            report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : report.LastSendReportAttemptTime.ToOADate(),
                            report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : (report.LastSendReportAttemptTime + report.MinimumReportInterval).ToOADate());
                    }
                }
                catch (Exception ex)
                {
                    Logger.Trace(ex);
                    Logger.Warn(() => ex.Message ?? "");
                    // The catch reports FinishedSuccessfully with the fourth argument false, the
                    // same shape SendTestReport's catch uses.
                    _eventHandler.OnStatusUpdated(
                        report.ReportId,
                        false,
                        ReportStatusType.FinishedSuccessfully,
                        false,
                        report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : report.LastSendReportAttemptTime.ToOADate(),
                        report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : (report.LastSendReportAttemptTime + report.MinimumReportInterval).ToOADate());
                }
            }

            if (sendReport)
            {
                // With no report having an attempt time the result is TimeSpan.MaxValue and the
                // report timer is not restarted here.
                TimeSpan nextReportInterval = ScheduleNextReportEmail();
                if (nextReportInterval != TimeSpan.MaxValue)
                {
                    _sendReportTimer.Start(nextReportInterval, false);
                }
            }

            if (sendEmptyReport)
            {
                // Unlike the report timer's interval, this one may be zero when an empty mail is
                // already overdue.
                TimeSpan nextEmptyReportInterval = ScheduleNextEmptyReportEmail();
                if (nextEmptyReportInterval != TimeSpan.MaxValue)
                {
                    _sendEmptyReportTimer.Start(nextEmptyReportInterval, false);
                }
            }
        }

        /// <summary>
        /// Tries one mail and returns true only if it went out; on success the collected records
        /// are cleared and LastMailTime with AuditDbId is saved through the event handler.
        /// forceSend skips the timing checks but not the record-count checks: an empty mail still
        /// needs zero records, a regular one at least one.
        /// </summary>
        private bool SendReport(SystemReportData report, bool sendEmptyReport, bool forceSend = false)
        {
            if (sendEmptyReport)
            {
                // Check empty report conditions.
                if (!forceSend)
                {
                    // Empty mails need a previous mail, an elapsed EmptyReportInterval and the
                    // feature enabled; e.g. with 1440 minutes and LastMailTime yesterday 09:00,
                    // the check passes from today 09:00 on.
                    if (report.LastMailTime == DateTime.MinValue ||
                        report.LastMailTime + report.EmptyReportInterval > DateTime.UtcNow ||
                        !report.IsEmptyReportEnabled)
                    {
                        return false;
                    }
                }

                // Check that no event was collected.
                if (report.AuditRecords.Count > 0 || !SendReportEmail(report, "", 0, true))
                {
                    // Any collected record blocks the empty mail; a failed send leaves
                    // LastMailTime unchanged, so a later empty-report pass tries again.
                    return false;
                }

                // An empty mail counts as a mail, so it restarts both the empty interval and the
                // regular MinimumReportInterval.
                report.LastMailTime = DateTime.UtcNow;
                report.LastSendReportAttemptTime = report.LastMailTime;
            }
            else
            {
                // Check regular report conditions.
                if (!forceSend && (report.LastMailTime + report.MinimumReportInterval) > DateTime.UtcNow)
                {
                    // Regular mails wait MinimumReportInterval after the last mail; e.g. 60
                    // minutes and LastMailTime 10:00 returns here at 10:30 and goes on after
                    // 11:00. An unset LastMailTime, DateTime.MinValue, always passes.
                    return false;
                }

                // Update time of send report attempt.
                report.LastSendReportAttemptTime = DateTime.UtcNow;

                // Generate all necessary email parameters and send it.
                if (report.AuditRecords.Count == 0 ||
                    !GenerateReportHtml(report, out string reportBase64, out int recordsAmount) ||
                    !SendReportEmail(report, reportBase64, recordsAmount, false))
                {
                    // The attempt time was already moved forward, so a pass with no records or a
                    // failed send still counts as an attempt, and ScheduleNextReportEmail waits a
                    // full interval from it.
                    return false;
                }

                // LastMailTime takes the attempt time rather than a new clock reading, so both
                // stay equal after a successful send.
                report.LastMailTime = report.LastSendReportAttemptTime;
            }

            // Clear collected events.
            report.AuditRecords.Clear();

            // Save state.
            string state = Serializer.Serialize<Serialization.ReportState>(new Serialization.ReportState()
            {
                LastMailTime = report.LastMailTime,
                AuditDbId = report.AuditDbId
            });
            // State is saved only here, after a successful mail, when every record up to AuditDbId
            // has been mailed and cleared; records polled later are unsaved, so after a restart
            // the cursor from this state makes the next poll read them again.
            _eventHandler.SaveState(report.ReportId, state);

            return true;
        }

        /// <summary>
        /// Renders the collected records into the embedded template and returns it as Base64 of its
        /// UTF-8 bytes; recordsAmount is the number of rows rendered, at most MaxMailEvents. Any
        /// exception is logged, reported as Executing with the fourth argument false, and returns
        /// false.
        /// </summary>
        private bool GenerateReportHtml(SystemReportData report, out string reportBase64, out int recordsAmount)
        {
            reportBase64 = string.Empty;
            recordsAmount = 0;

            // Prepare report.
            try
            {
                // Prepare events list.
                recordsAmount = GenerateReportTablesBodies(report.AuditRecords, _resourcesMap, out string serverEventsTableBody, out string userEventsTableBody);

                // Get full table bodies.
                string serverEventsTable = GenerateServerEventsTable(serverEventsTableBody);
                string userEventsTable = GenerateUserEventsTable(userEventsTableBody);

                // Create html report.
                string reportHtml = _reportTemplateHtml.Replace("<@REPORT_PAGE_TITLE@>", "<title>" + WebUtility.HtmlEncode(report.ReportTitle) + "</title>");
                // Both placeholders are replaced as literal text; the title is HTML-encoded here,
                // while table cells are encoded when their rows are built. An empty table string
                // leaves that table out of the report.
                reportHtml = reportHtml.Replace("<@REPORT_TABLES@>", serverEventsTable + userEventsTable);

                // Encode report into Base64
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(reportHtml);
                reportBase64 = System.Convert.ToBase64String(bytes);

                _eventHandler.OnStatusUpdated(
                    report.ReportId,
                    false,
                    ReportStatusType.Executing,
                    true,
                    report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : report.LastSendReportAttemptTime.ToOADate(),
                    report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : (report.LastSendReportAttemptTime + report.MinimumReportInterval).ToOADate());
                return true;
            }
            catch (Exception ex)
            {
                Logger.Trace(ex);
                Logger.Warn(() => ex.Message ?? "");
                _eventHandler.OnStatusUpdated(
                    report.ReportId,
                    false,
                    ReportStatusType.Executing,
                    false,
                    report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : report.LastSendReportAttemptTime.ToOADate(),
                    report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : (report.LastSendReportAttemptTime + report.MinimumReportInterval).ToOADate());
            }

            return false;
        }

        /// <summary>
        /// Handles one TestReport request: the pending id is taken and reset under the lock, then a
        /// forced regular mail is tried and, if it does not go out, a forced empty one. An id not
        /// in the report map, including -1, ends the call with no status update. Forced empty mails
        /// still need zero collected records, so a report with records whose regular send fails
        /// gets no empty mail either.
        /// </summary>
        private void SendTestReport()
        {
            // Get reportId from TestReport method and reset it.
            int reportId;
            lock (_lock)
            {
                reportId = _testReportId;
                _testReportId = -1;
            }

            // Check id.
            if (!_reportsMap.TryGetValue(reportId, out SystemReportData report))
            {
                return;
            }

            // Send forced report.
            try
            {
                bool result = SendReport(report, false, true);
                if (!result)
                {
                    result = SendReport(report, true, true);
                }

                // Timers are not rescheduled on this path, but a successful test moves
                // LastMailTime and so delays the next timed mail.
                _eventHandler.OnStatusUpdated(
                    report.ReportId,
                    false,
                    result ? ReportStatusType.FinishedSuccessfully : ReportStatusType.NotExecuted,
                    true,
                    report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : report.LastSendReportAttemptTime.ToOADate(),
                    report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : (report.LastSendReportAttemptTime + report.MinimumReportInterval).ToOADate());
            }
            catch (Exception ex)
            {
                Logger.Trace(ex);
                Logger.Warn(() => ex.Message ?? "");
                _eventHandler.OnStatusUpdated(
                    report.ReportId,
                    false,
                    ReportStatusType.FinishedSuccessfully,
                    false,
                    report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : report.LastSendReportAttemptTime.ToOADate(),
                    report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : (report.LastSendReportAttemptTime + report.MinimumReportInterval).ToOADate());
            }
        }

        /// <summary>
        /// Returns true when OnSendEmail returned without throwing. The subject is the report title
        /// followed by the central server name in square brackets; a throw is logged, reported as
        /// Sending with the fourth argument false, and returns false.
        /// </summary>
        private bool SendReportEmail(SystemReportData report, string attachment, int recordsAmount, bool isEmptyReport)
        {
            try
            {
                // Email subject.
                string emailSubject = report.ReportTitle + " [" + _globalServerName + "]";

                // Send report.
                if (isEmptyReport)
                {
                    // Empty mail: a body naming the server and no attachment.
                    string emailBody = string.Format(Resource.STR_ReportMailBodyEmptyEvents, _globalServerName);
                    _eventHandler.OnSendEmail(report.MailServerId, report.Email, emailSubject, emailBody, "", "");
                }
                else
                {
                    // When more records were collected than rendered, the body uses the limited
                    // text with the rendered count; otherwise it gives the total collected and the
                    // server name. E.g. 1500 collected and 1000 rendered picks the limited text.
                    string emailBody = report.AuditRecords.Count > recordsAmount ?
                        string.Format(Resource.STR_ReportMailBodyLimitedEvents, recordsAmount) :
                        string.Format(Resource.STR_ReportMailBodyAllEvents, report.AuditRecords.Count, _globalServerName);
                    // The Base64 HTML goes as the attachment, named after the report title plus
                    // .html.
                    _eventHandler.OnSendEmail(report.MailServerId, report.Email, emailSubject, emailBody, report.ReportTitle + ".html", attachment);
                }

                _eventHandler.OnStatusUpdated(
                    report.ReportId,
                    false,
                    ReportStatusType.Sending,
                    true,
                    report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : report.LastSendReportAttemptTime.ToOADate(),
                    report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : (report.LastSendReportAttemptTime + report.MinimumReportInterval).ToOADate());
            }
            catch (Exception ex)
            {
                Logger.Trace(ex);
                Logger.Warn(() => ex.Message ?? "");
                _eventHandler.OnStatusUpdated(
                    report.ReportId,
                    false,
                    ReportStatusType.Sending,
                    false,
                    report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : report.LastSendReportAttemptTime.ToOADate(),
                    report.LastSendReportAttemptTime == DateTime.MinValue ? 0 : (report.LastSendReportAttemptTime + report.MinimumReportInterval).ToOADate());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Turns records into HTML rows for two tables split on ConnectionType: 0 goes to the
        /// server table, any other value to the user table. Text cells are HTML-encoded, and
        /// timestamps are OLE Automation dates that ToLocalTime treats as UTC and shows in local
        /// time. Stops after MaxMailEvents rows across both tables and returns the number of rows
        /// made.
        /// </summary>
        private int GenerateReportTablesBodies(List<AuditRecord> auditRecords, Dictionary<int, string> resourcesMap, out string serverEventsTableBody, out string userEventsTableBody)
        {
            serverEventsTableBody = "";
            userEventsTableBody = "";

            int recordsAmount = 0;
            foreach (AuditRecord data in auditRecords)
            {
                // Format audit record fields.
                var fieldsNames = Garvanex.Data.AuditRecords.AuditRecordFormatter.Default.FormatNames(data);
                var fieldsValues = Garvanex.Data.AuditRecords.AuditRecordFormatter.Default.FormatValues(data, _formatterHelper);
                // Each field becomes [name]=value, joined with "; "; values are looked up by the
                // name's key, so a key missing from the values falls back to GetValueOrDefault's
                // default.
                string additionalInfo = string.Join("; ", fieldsNames.Select(x => "[" + x.Value + "]=" + fieldsValues.GetValueOrDefault(x.Key)));

                // Format type.
                string type = ((EventType)data.EventId).FormatWith(_enumFormatter);
                int connectionType = data.ConnectionType;
                string userType = ((UserConnectionTypes)connectionType).FormatWith(_enumFormatter);
                string result = data.Result.FormatWith(_resultFormatter);
                DateTime eventTime = DateTime.FromOADate(data.Timestamp);

                // Format server.
                resourcesMap.TryGetValue(data.ServerResourceId, out string serverName);

                if (connectionType == 0)
                {
                    // Generate server event table row.
                    serverEventsTableBody += "<tr>" + Environment.NewLine;
                    // Cell order must match the header built in GenerateServerEventsTable: time,
                    // event, server, result, additional info, id.
                    serverEventsTableBody += $"<td>{eventTime.ToLocalTime()}</td>" + Environment.NewLine;
                    serverEventsTableBody += "<td>" + WebUtility.HtmlEncode(type) + "</td>" + Environment.NewLine;
                    serverEventsTableBody += $"<td>{WebUtility.HtmlEncode(serverName)} ({data.ServerResourceId})</td>" + Environment.NewLine;
                    serverEventsTableBody += "<td>" + WebUtility.HtmlEncode(result) + "</td>" + Environment.NewLine;
                    serverEventsTableBody += "<td>" + WebUtility.HtmlEncode(additionalInfo) + "</td>" + Environment.NewLine;
                    serverEventsTableBody += $"<td>({data.Id})</td>" + Environment.NewLine;
                    serverEventsTableBody += "</tr>" + Environment.NewLine;
                }
                else
                {
                    // Generate user event table row.
                    userEventsTableBody += "<tr>" + Environment.NewLine;
                    // Cell order must match the header in GenerateUserEventsTable: time, user,
                    // address, connection type, event, server, result, additional info, id.
                    userEventsTableBody += $"<td>{eventTime.ToLocalTime()}</td>" + Environment.NewLine;
                    userEventsTableBody += "<td>" + WebUtility.HtmlEncode(data.UserName) + "</td>" + Environment.NewLine;
                    userEventsTableBody += "<td>" + WebUtility.HtmlEncode(data.RemoteAddress) + "</td>" + Environment.NewLine;
                    userEventsTableBody += "<td>" + WebUtility.HtmlEncode(userType) + "</td>" + Environment.NewLine;
                    userEventsTableBody += "<td>" + WebUtility.HtmlEncode(type) + "</td>" + Environment.NewLine;
                    userEventsTableBody += $"<td>{WebUtility.HtmlEncode(serverName)} ({data.ServerResourceId})</td>" + Environment.NewLine;
                    userEventsTableBody += "<td>" + WebUtility.HtmlEncode(result) + "</td>" + Environment.NewLine;
                    userEventsTableBody += "<td>" + WebUtility.HtmlEncode(additionalInfo) + "</td>" + Environment.NewLine;
                    userEventsTableBody += $"<td>({data.Id})</td>" + Environment.NewLine;
                    userEventsTableBody += "</tr>" + Environment.NewLine;
                }

                recordsAmount++;
                // Counted after the row is added, so exactly MaxMailEvents rows are written when
                // more records exist; the rest are not rendered.
                if (recordsAmount >= MaxMailEvents)
                {
                    break;
                }
            }

            return recordsAmount;
        }

        /// <summary>
        /// Wraps server rows in a table with caption and header; an empty body returns an empty
        /// string, so the report then has no server table.
        /// </summary>
        private string GenerateServerEventsTable(string serverEventsTableBody)
        {
            if (string.IsNullOrEmpty(serverEventsTableBody))
            {
                return "";
            }

            string headerData = "";
            headerData += "<tr>" + Environment.NewLine;
            headerData += "<td>" + Resource.STR_ReportTableHeaderTimeColumnName + "</td>" + Environment.NewLine;
            headerData += "<td>" + Resource.STR_ReportTableHeaderEventColumnName + "</td>" + Environment.NewLine;
            headerData += "<td>" + Resource.STR_ReportTableHeaderServerColumnName + "</td>" + Environment.NewLine;
            headerData += "<td>" + Resource.STR_ReportTableHeaderInformationColumnName + "</td>" + Environment.NewLine;
            headerData += "<td>" + Resource.STR_ReportTableHeaderAdditionalInformationColumnName + "</td>" + Environment.NewLine;
            headerData += "<td>" + Resource.STR_ReportTableHeaderIdColumnName + "</td>" + Environment.NewLine;
            headerData += "</tr>" + Environment.NewLine;

            string table = "<table>" + Environment.NewLine;
            table += "<caption>" + Resource.STR_ServerEventsTableCaption + "</caption>" + Environment.NewLine;
            table += "<thead>" + Environment.NewLine;
            table += headerData;
            table += "</thead>" + Environment.NewLine;
            table += "<tbody>" + Environment.NewLine;
            table += serverEventsTableBody + Environment.NewLine;
            table += "</tbody>" + Environment.NewLine;
            table += "</table>" + Environment.NewLine;

            return table;
        }

        /// <summary>
        /// Same layout as the server table with extra user, address and connection type columns; an
        /// empty body gives an empty string.
        /// </summary>
        private string GenerateUserEventsTable(string userEventsTableBody)
        {
            if (string.IsNullOrEmpty(userEventsTableBody))
            {
                return "";
            }

            string headerData = "";
            headerData += "<tr>" + Environment.NewLine;
            headerData += "<td>" + Resource.STR_ReportTableHeaderTimeColumnName + "</td>" + Environment.NewLine;
            headerData += "<td>" + Resource.STR_ReportTableHeaderUserNameColumnName + "</td>" + Environment.NewLine;
            headerData += "<td>" + Resource.STR_ReportTableHeaderConnectionAddressColumnName + "</td>" + Environment.NewLine;
            headerData += "<td>" + Resource.STR_ReportTableHeaderConnectionTypeColumnName + "</td>" + Environment.NewLine;
            headerData += "<td>" + Resource.STR_ReportTableHeaderEventColumnName + "</td>" + Environment.NewLine;
            headerData += "<td>" + Resource.STR_ReportTableHeaderServerColumnName + "</td>" + Environment.NewLine;
            headerData += "<td>" + Resource.STR_ReportTableHeaderInformationColumnName + "</td>" + Environment.NewLine;
            headerData += "<td>" + Resource.STR_ReportTableHeaderAdditionalInformationColumnName + "</td>" + Environment.NewLine;
            headerData += "<td>" + Resource.STR_ReportTableHeaderIdColumnName + "</td>" + Environment.NewLine;
            headerData += "</tr>" + Environment.NewLine;

            string table = "<table>" + Environment.NewLine;
            table += "<caption>" + Resource.STR_UserEventsTableCaption + "</caption>" + Environment.NewLine;
            table += "<thead>" + Environment.NewLine;
            table += headerData;
            table += "</thead>" + Environment.NewLine;
            table += "<tbody>" + Environment.NewLine;
            table += userEventsTableBody + Environment.NewLine;
            table += "</tbody>" + Environment.NewLine;
            table += "</table>" + Environment.NewLine;

            return table;
        }

        /// <summary>
        /// Returns how long the report timer should wait. Only reports with an attempt time take
        /// part, and among them the one with the earliest attempt decides, using its own
        /// MinimumReportInterval. E.g. attempt 10:00, interval 60 minutes, now 10:30 gives 30
        /// minutes. With no attempted report the result is TimeSpan.MaxValue.
        /// </summary>
        private TimeSpan ScheduleNextReportEmail()
        {
            // Find nearest report attempt and nearest report interval.
            DateTime nearestReportAttemptTime = DateTime.MaxValue;
            TimeSpan nearestReportInterval = TimeSpan.MaxValue;
            // Smallest interval over all reports, never-attempted ones included; used below when
            // the chosen report is already due.
            TimeSpan minimalReportInterval = TimeSpan.MaxValue;
            foreach (SystemReportData report in _reportsMap.Values)
            {
                if (report.MinimumReportInterval < minimalReportInterval)
                {
                    minimalReportInterval = report.MinimumReportInterval;
                }

                if (report.LastSendReportAttemptTime == DateTime.MinValue)
                {
                    continue;
                }

                if (report.LastSendReportAttemptTime < nearestReportAttemptTime)
                {
                    nearestReportAttemptTime = report.LastSendReportAttemptTime;

                    // Check that report was already sent.
                    if (nearestReportAttemptTime + report.MinimumReportInterval < DateTime.UtcNow)
                    {
                        // Already due; this zero is replaced before returning.
                        nearestReportInterval = TimeSpan.Zero;
                    }
                    else
                    {
                        nearestReportInterval = nearestReportAttemptTime + report.MinimumReportInterval - DateTime.UtcNow;
                    }
                }
            }

            // A zero wait would fire the timer at once, so the smallest configured interval is
            // returned instead, e.g. 15 minutes when the shortest report interval is 15; an
            // attempt due exactly now also lands here.
            if (nearestReportInterval == TimeSpan.Zero)
            {
                // Already have report to send. Return minimal report interval to avoid CPU loading.
                return minimalReportInterval;
            }

            return nearestReportInterval;
        }

        /// <summary>
        /// Same choice as ScheduleNextReportEmail, but on LastMailTime and EmptyReportInterval:
        /// reports never mailed are skipped, the one with the earliest last mail decides, and an
        /// overdue report gives zero with no fallback. IsEmptyReportEnabled is not checked here;
        /// SendReport checks it when the timer fires.
        /// </summary>
        private TimeSpan ScheduleNextEmptyReportEmail()
        {
            // Find nearest report.
            DateTime nearestReportTime = DateTime.MaxValue;
            TimeSpan nearestReportInterval = TimeSpan.MaxValue;
            foreach (SystemReportData report in _reportsMap.Values)
            {
                if (report.LastMailTime == DateTime.MinValue)
                {
                    continue;
                }

                if (report.LastMailTime < nearestReportTime)
                {
                    nearestReportTime = report.LastMailTime;

                    // Check that report was already sent.
                    if (nearestReportTime + report.EmptyReportInterval < DateTime.UtcNow)
                    {
                        nearestReportInterval = TimeSpan.Zero;
                    }
                    else
                    {
                        nearestReportInterval = nearestReportTime + report.EmptyReportInterval - DateTime.UtcNow;
                    }
                }
            }

            // TimeSpan.MaxValue when no report has been mailed yet, in which case the caller does
            // not restart the empty-report timer.
            return nearestReportInterval;
        }

        #endregion //Internal Methods
    }
}
