/*
 * Runs an ActiveGuard service against a local HTTP test server that has three cameras and two
 * watchlist sections, and records every handler callback in queues. Each test builds a config and
 * passes it to the factory and then to UpdateConfiguration. The test then waits on the queues or
 * on the server's request log, because the service reports from its own threads. Alarms go in as
 * XML through OnExternalDataReceived. Requests go in as JSON through ExecuteRequest, which returns
 * compressed JSON. xUnit builds a new instance, and so a new server, for each test.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ActiveGuard.Serialization;
using ActiveGuard.Service;
using ActiveGuardServer;
using Managed.Common.Serialization;
using Newtonsoft.Json;
using Xunit;

namespace Tests.ActiveGuardService
{
    public class ActiveGuardServiceTests : IDisposable
    {
        /// <summary>
        /// Records each callback in a concurrent queue, or an interlocked counter for connections,
        /// because the service calls it from threads other than the test's.
        /// </summary>
        private class Host : IActiveGuardServiceHandler
        {
            public readonly ConcurrentQueue<ServiceEvent> Events = new ConcurrentQueue<ServiceEvent>();
            public readonly ConcurrentQueue<List<ServiceError>> Statuses = new ConcurrentQueue<List<ServiceError>>();
            public readonly ConcurrentQueue<ServiceError> Errors = new ConcurrentQueue<ServiceError>();
            public readonly ConcurrentQueue<ServiceError> Disconnections = new ConcurrentQueue<ServiceError>();
            public readonly ConcurrentQueue<(int[] Added, int[] Removed)> TargetChanges = new ConcurrentQueue<(int[], int[])>();
            public int Connected;

            public void OnEvent(ServiceEvent serviceEvent) => Events.Enqueue(serviceEvent);
            public void OnError(ServiceError error) => Errors.Enqueue(error);
            public void OnStatus(List<ServiceError> status) => Statuses.Enqueue(status);
            public void OnConnected() => Interlocked.Increment(ref Connected);
            public void OnDisconnected(ServiceError error) => Disconnections.Enqueue(error);
            public void UpdateServiceTargetList(int[] addedTargets, int[] removedTargets) => TargetChanges.Enqueue((addedTargets, removedTargets));
        }

        /// <summary>
        /// Static, so it is shared by all test instances; each first Config call raises it with
        /// Interlocked, so every test's service gets a fresh id starting at 101.
        /// </summary>
        private static int _nextId = 100;
        private readonly ActiveGuardServerStandIn _server = new ActiveGuardServerStandIn("admin", "secret");
        private readonly Host _host = new Host();
        private IActiveGuardService _service;
        private ActiveGuardServiceConfig _config;

        /// <summary>
        /// cam-1 and cam-2 are mapped to channels 101 and 102 in Config, but cam-x is not, which
        /// the unmapped-alarm test relies on. Watchlists are grouped by section, with one section
        /// for plates and one for faces.
        /// </summary>
        public ActiveGuardServiceTests()
        {
            _server.Cameras.Add(("cam-1", "Gate"));
            _server.Cameras.Add(("cam-2", "Yard"));
            _server.Cameras.Add(("cam-x", "Not mapped"));
            _server.Watchlists["section_lpr"] = new List<(string, string)> { ("lpr7", "Staff cars"), ("lpr8", "Visitors") };
            _server.Watchlists["section_face"] = new List<(string, string)> { ("face1", "Ann Smith") };
            _server.Start();
        }

        /// <summary>
        /// The service is stopped before the server it polls is disposed. The null check covers
        /// tests that never started a service and the Terminate test, which clears the field
        /// itself.
        /// </summary>
        public void Dispose()
        {
            _service?.Terminate();
            _server.Dispose();
        }

        /// <summary>
        /// The Id is taken from the current _config when there is one, so a call with a different
        /// password updates the same service rather than creating a new one. Camera polling should
        /// turn Targets {101, 103} into added {102} (cam-2) and removed {103}, since cam-x is not
        /// mapped.
        /// </summary>
        private ActiveGuardServiceConfig Config(string password = "secret") => new ActiveGuardServiceConfig
        {
            Id = _config?.Id ?? Interlocked.Increment(ref _nextId),
            Json = JsonConvert.SerializeObject(new ServiceConfiguration
            {
                Connection = new Connection { Host = "127.0.0.1", Port = _server.Port, Username = "admin", Password = password },
                Events = new[]
                {
                    new Event { Id = "plate-event", AlarmType = AlarmType.AdvancedLpr, Watchlists = new[] { new Watchlist { Id = "lpr7" } } },
                    new Event { Id = "any-plate", AlarmType = AlarmType.Lpr },
                    new Event { Id = "face-event", AlarmType = AlarmType.Face },
                },
            }),
            Channels = new Dictionary<string, int> { ["cam-1"] = 101, ["cam-2"] = 102 },
            Targets = new List<int> { 101, 103 },
        };

        /// <summary>
        /// The factory call alone is not expected to connect. Passing the same config to
        /// UpdateConfiguration afterwards is what the tests wait on.
        /// </summary>
        private void Start(string password = "secret")
        {
            _config = Config(password);
            _service = ServiceFactory.CreateActiveGuardService(_config, _host);
            _service.UpdateConfiguration(_config);
        }

        /// <summary>
        /// Polls every 20 ms and fails the test once 10 seconds have passed without the condition
        /// holding.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            var until = DateTime.UtcNow.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < until, "timed out");
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Other1 carries the plate and Other2 the watchlist reference. The tests expect a
        /// reference such as "lpr7_1_1" to resolve to watchlist lpr7.
        /// </summary>
        private static string Alarm(string camera, string alertName, string plate = "", string list = "") =>
            $"<Alarm><EventTime>2026-05-04T10:20:30Z</EventTime><CameraID>{camera}</CameraID><AlertName>{alertName}</AlertName>" +
            $"<Image1Data>/9j/4AAQ</Image1Data><Other1>{plate}</Other1><Other2>{list}</Other2></Alarm>";

        [Fact]
        public void ConnectsAndReportsConnected()
        {
            Start();

            WaitFor(() => _host.Connected > 0);
            Assert.Empty(_host.Errors);
            // The first status list is expected to hold a single entry with code 0.
            var status = Assert.Single(_host.Statuses.First());
            Assert.Equal(0, status.ErrorCode);
            Assert.Contains("GET /ai/system/info", _server.Requests);
        }

        [Fact]
        public void CameraPollingUpdatesTheTargetList()
        {
            Start();

            // The added and removed lists are the differences between the mapped cameras the
            // server reports and the configured Targets; see Config for the numbers.
            WaitFor(() => !_host.TargetChanges.IsEmpty);
            var change = _host.TargetChanges.Single();
            Assert.Equal(new[] { 102 }, change.Added);
            Assert.Equal(new[] { 103 }, change.Removed);
            // The Terminate test waits for the same POST count before it stops the service.
            WaitFor(() => _server.Requests.Count(r => r.StartsWith("POST")) == 6);
        }

        [Fact]
        public void AlarmForMappedCameraBecomesAnEventWithPlateWatchlistAndImage()
        {
            Start();

            // Repeated until the first watchlist poll has named the list.
            ServiceEvent plate = null;
            WaitFor(() =>
            {
                _service.OnExternalDataReceived("application/xml", Alarm("cam-1", "Registered license plate detection", "B-AG 123", "lpr7_1_1"));
                Thread.Sleep(50);
                plate = _host.Events.FirstOrDefault(e => e.EventData.Contains("Staff cars"));
                return plate != null;
            });
            Assert.Equal(101, plate.ChannelId);
            Assert.Equal(new[] { "plate-event" }, plate.Events);
            Assert.Equal(new DateTime(2026, 5, 4, 10, 20, 30, DateTimeKind.Utc), plate.Time);
            // Each field is on its own line ending in "\n". There is no space after "Watchlist
            // name:", and the image is written as a base64 JPEG data URI.
            Assert.Equal("Alert name: Registered license plate detection\nWatchlist name:Staff cars\nLicense plate: B-AG 123\nPICTURE:data:image/jpg;base64,/9j/4AAQ\n", plate.EventData);

            // The queue is emptied so the counts below see only the three alarms sent next.
            while (_host.Events.TryDequeue(out _)) { }
            // lpr8 ("Visitors") is not in plate-event's watchlist list, so this alarm is expected
            // to produce no event.
            _service.OnExternalDataReceived("application/xml", Alarm("cam-2", "Registered license plate detection", "X 1", "lpr8_1_1"));
            _service.OnExternalDataReceived("application/xml", Alarm("cam-2", "License plate detection", "X 2"));
            _service.OnExternalDataReceived("application/xml", Alarm("cam-2", "Registered face detection", "", "face1"));
            // The pause after two events arrive gives a wrong third event time to show up before
            // the assertions run.
            WaitFor(() => _host.Events.Count == 2);
            Thread.Sleep(100);

            // The other watchlist matches no event; each alert name goes to its own alarm type.
            Assert.Equal(new[] { "any-plate", "face-event" }, _host.Events.Select(e => e.Events.Single()));
            Assert.Contains("Watchlist name:Ann Smith\nPICTURE", _host.Events.Last().EventData);
        }

        [Fact]
        public void AlarmForUnmappedCameraIsDroppedWithAnAlarmStatus()
        {
            Start();
            WaitFor(() => _host.Connected > 0);

            // cam-x has no entry in Channels. The second alarm is sent with a non-XML content
            // type, and neither alarm is expected to produce an event.
            _service.OnExternalDataReceived("application/xml", Alarm("cam-x", "Registered face detection", "", "face1"));
            _service.OnExternalDataReceived("text/plain", Alarm("cam-1", "Registered face detection", "", "face1"));

            WaitFor(() => _host.Statuses.Any(s => s.Any(e => e.ErrorCode == 1)));
            // The latest status is expected to hold only the unknown-camera error, with error code
            // 1.
            var error = _host.Statuses.Last().Single();
            Assert.Equal("Unknown alarm camera id: \"cam-x\"", error.ErrorText);
            Thread.Sleep(100);
            Assert.Empty(_host.Events);
        }

        [Fact]
        public void WrongCredentialsGiveADisconnectedStatusWithTheError()
        {
            Start();
            WaitFor(() => _host.Connected > 0);

            // The same Id is used with a wrong password. The error is checked without waiting, so
            // UpdateConfiguration is expected to report it before it returns.
            _service.UpdateConfiguration(Config("wrong"));

            var error = Assert.Single(_host.Errors);
            Assert.Contains("HTTP response code: Unauthorized", error.ErrorText);
            Assert.True(error.ErrorCode != 0);
            WaitFor(() => !_host.Disconnections.IsEmpty);
            // The same ServiceError value is expected in the error callback, the disconnection
            // callback and a status list.
            Assert.Equal(error, _host.Disconnections.Single());
            Assert.Contains(_host.Statuses, s => s.Contains(error));
        }

        [Fact]
        public void ExecuteRequestAnswersLogAndDescriptionRequests()
        {
            Start();
            WaitFor(() => _host.Connected > 0);

            LogResponse log = null;
            WaitFor(() =>
            {
                // Other parts tested in this process replace NLog's process-wide configuration, so
                // the service's own is put back and the configuration logged again.
                ActiveGuard.Service.Logging.RefreshConfiguration();
                _service.UpdateConfiguration(_config);
                // The response comes back compressed and is decompressed and read through the base
                // Response type.
                var logText = _service.ExecuteRequest(JsonConvert.SerializeObject(new LogRequest()));
                Assert.True(logText.IsCompressed);
                log = Assert.IsType<LogResponse>(JsonConvert.DeserializeObject<Response>(Helpers.Decompress(logText.Data)));
                return log.Entries.Any(e => e.Contains($"ActiveGuard server connection: host = http://127.0.0.1:{_server.Port}, user = admin"));
            });

            // Passing the TimeStamp from the previous response asks only for entries after it, so
            // the connection line logged earlier is left out.
            var newer = _service.ExecuteRequest(JsonConvert.SerializeObject(new LogRequest { TimeStamp = log.TimeStamp }));
            var newerLog = (LogResponse)JsonConvert.DeserializeObject<Response>(Helpers.Decompress(newer.Data));
            Assert.DoesNotContain(newerLog.Entries, e => e.Contains("ActiveGuard server connection"));

            var descriptionText = _service.ExecuteRequest(JsonConvert.SerializeObject(new ServiceDescriptionRequest()));
            var description = Assert.IsType<ServiceDescriptionResponse>(JsonConvert.DeserializeObject<Response>(Helpers.Decompress(descriptionText.Data)));
            // Only the mapped channels 101 and 102 are listed; cam-x's camera does not appear.
            Assert.Equal(new[] { 101, 102 }, description.Channels);
            var face = description.AlarmDescriptions.Single(d => d.AlarmType == AlarmType.Face);
            Assert.Equal(("face1", "Ann Smith"), (face.Watchlists.Single().Id, face.Watchlists.Single().Name));
            var plates = description.AlarmDescriptions.Single(d => d.AlarmType == AlarmType.AdvancedLpr);
            Assert.Equal(new[] { "Staff cars", "Visitors" }, plates.Watchlists.Select(w => w.Name));
            // No People entry is expected, and the plain Lpr entry is expected to have null rather
            // than empty watchlists.
            Assert.DoesNotContain(description.AlarmDescriptions, d => d.AlarmType == AlarmType.People);
            Assert.Null(description.AlarmDescriptions.Single(d => d.AlarmType == AlarmType.Lpr).Watchlists);

            // A request type that cannot be resolved makes ExecuteRequest throw instead of
            // returning an error response.
            Assert.ThrowsAny<Exception>(() => _service.ExecuteRequest("{\"RequestType\":\"unknown\"}"));
        }

        [Fact]
        public void TerminateStopsPollingAndAlarmParsing()
        {
            Start();
            WaitFor(() => _server.Requests.Count(r => r.StartsWith("POST")) == 6);

            // Clearing the field keeps Dispose from terminating the service a second time.
            var service = _service;
            _service = null;
            service.Terminate();
            // The request and status counts are taken right after Terminate. The checks below
            // expect them to stay the same once the alarm has been sent and the pause has passed.
            int served = _server.Requests.Count;
            int statuses = _host.Statuses.Count;

            // Alarms are no longer parsed, and the server is not asked again.
            service.OnExternalDataReceived("application/xml", Alarm("cam-1", "Registered face detection", "", "face1"));
            Thread.Sleep(300);
            Assert.Empty(_host.Events);
            Assert.Equal(served, _server.Requests.Count);
            Assert.Equal(statuses, _host.Statuses.Count);
        }
    }
}
