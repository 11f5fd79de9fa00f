/*
 * Exercises the ONVIF server through real HTTP SOAP calls made by the OnvifHost test host,
 * covering the device, media, events, recording, search, replay and device IO services as well as
 * authentication. OnvifServerTests shares one host across all its tests, so shared state such as
 * the recording list is reset by the test that depends on it. Replies are parsed as XML and
 * checked by namespace-qualified element names. OnvifServerConfigurationTests builds its own host
 * for each test to add, change and remove devices at runtime and to read device status, and it
 * polls with WaitFor until each change shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using OnvifServer;
using Xunit;

namespace Tests.OnvifServer
{
    /// <summary>
    /// As a class fixture, one OnvifHost is created for the whole class and handed to each test's
    /// instance.
    /// </summary>
    public class OnvifServerTests : IClassFixture<OnvifHost>
    {
        private static readonly XNamespace Tt = OnvifHost.Tt, Tds = OnvifHost.Tds, Soap = OnvifHost.Soap;
        private static readonly XNamespace Trt = "http://www.onvif.org/ver10/media/wsdl", Tr2 = "http://www.onvif.org/ver20/media/wsdl";
        private static readonly XNamespace Tev = "http://www.onvif.org/ver10/events/wsdl", Wsnt = "http://docs.oasis-open.org/wsn/b-2";
        private static readonly XNamespace Tse = "http://www.onvif.org/ver10/search/wsdl", Wsa = "http://www.w3.org/2005/08/addressing";
        private const string Device = "/onvif/device_service";
        private readonly OnvifHost _host;

        public OnvifServerTests(OnvifHost host)
        {
            _host = host;
        }

        /// <summary>
        /// The assertion message carries both the status and the reply, so a failing call shows the
        /// server's answer; the reply is returned for further checks.
        /// </summary>
        private XDocument Ok(string path, string action, string body)
        {
            var (status, reply) = _host.Call(path, action, body);
            Assert.True(status == HttpStatusCode.OK, $"{status}: {reply}");
            return reply;
        }

        [Fact]
        public void GetServicesListsEachServiceAtThisAddress()
        {
            var reply = Ok(Device, "http://www.onvif.org/ver10/device/wsdl/GetServices",
                @"<GetServices xmlns=""http://www.onvif.org/ver10/device/wsdl""><IncludeCapability>true</IncludeCapability></GetServices>");
            // Maps each service namespace to its address; ToDictionary throws on a repeated
            // namespace, so this also checks that each service is listed only once.
            var services = reply.Descendants(Tds + "Service").ToDictionary(s => (string)s.Element(Tds + "Namespace"), s => (string)s.Element(Tds + "XAddr"));
            // Each address uses the loopback address, the fixture's port and a trailing slash
            // after the service path.
            Assert.Equal($"http://127.0.0.1:{_host.Port}/onvif/device_service/", services["http://www.onvif.org/ver10/device/wsdl"]);
            Assert.Equal($"http://127.0.0.1:{_host.Port}/onvif/media2_service/", services["http://www.onvif.org/ver20/media/wsdl"]);
            Assert.Equal(8, services.Count);
            Assert.Equal("true", reply.Descendants(Tds + "Capabilities").Elements(Tds + "Security").Single().Attribute("HttpDigest").Value);
        }

        [Fact]
        public void GetCapabilitiesGivesTheServiceAddresses()
        {
            var reply = Ok(Device, "http://www.onvif.org/ver10/device/wsdl/GetCapabilities",
                @"<GetCapabilities xmlns=""http://www.onvif.org/ver10/device/wsdl""><Category>All</Category></GetCapabilities>");
            var caps = reply.Descendants(Tds + "Capabilities").Single();
            Assert.Equal($"http://127.0.0.1:{_host.Port}/onvif/media_service/", (string)caps.Element(Tt + "Media").Element(Tt + "XAddr"));
            Assert.Equal("true", (string)caps.Element(Tt + "Events").Element(Tt + "WSPullPointSupport"));
        }

        [Fact]
        public void GetDeviceInformationAnswersTheConfiguredDevice()
        {
            var reply = Ok(Device, "http://www.onvif.org/ver10/device/wsdl/GetDeviceInformation", @"<GetDeviceInformation xmlns=""http://www.onvif.org/ver10/device/wsdl""/>");
            var info = reply.Descendants(Tds + "GetDeviceInformationResponse").Single();
            // The expected values are the ones the fixture's device is configured with.
            Assert.Equal(("Maker", "Virtual camera", "SN1"), ((string)info.Element(Tds + "Manufacturer"), (string)info.Element(Tds + "Model"), (string)info.Element(Tds + "SerialNumber")));
        }

        [Fact]
        public void GetSystemDateAndTimeGivesTheUtcClock()
        {
            var reply = Ok(Device, "http://www.onvif.org/ver10/device/wsdl/GetSystemDateAndTime", @"<GetSystemDateAndTime xmlns=""http://www.onvif.org/ver10/device/wsdl""/>");
            var utc = reply.Descendants(Tt + "UTCDateTime").Single();
            var date = utc.Element(Tt + "Date");
            var time = utc.Element(Tt + "Time");
            // Rebuilds a UTC DateTime from the separate date and time parts of the reply.
            var reported = new DateTime((int)date.Element(Tt + "Year"), (int)date.Element(Tt + "Month"), (int)date.Element(Tt + "Day"),
                (int)time.Element(Tt + "Hour"), (int)time.Element(Tt + "Minute"), (int)time.Element(Tt + "Second"), DateTimeKind.Utc);
            // The window accepts a reported time up to one second ahead of the local clock and up
            // to ten seconds behind it.
            Assert.InRange((DateTime.UtcNow - reported).TotalSeconds, -1, 10);
            // A time zone string must be present even though the clock itself is given in UTC.
            Assert.False(string.IsNullOrEmpty((string)reply.Descendants(Tt + "TZ").Single()));
        }

        [Fact]
        public void Media1ProfilesAndStreamUri()
        {
            var reply = Ok("/onvif/media_service", "http://www.onvif.org/ver10/media/wsdl/GetProfiles", @"<GetProfiles xmlns=""http://www.onvif.org/ver10/media/wsdl""/>");
            var profile = reply.Descendants(Trt + "Profiles").Single();
            var encoder = profile.Element(Tt + "VideoEncoderConfiguration");
            Assert.Equal(("H264", "1920"), ((string)encoder.Element(Tt + "Encoding"), (string)encoder.Element(Tt + "Resolution").Element(Tt + "Width")));

            // The token from GetProfiles is passed back, so the stream URI is requested for the
            // profile the server just listed.
            reply = Ok("/onvif/media_service", "http://www.onvif.org/ver10/media/wsdl/GetStreamUri",
                $@"<GetStreamUri xmlns=""http://www.onvif.org/ver10/media/wsdl"" xmlns:tt=""http://www.onvif.org/ver10/schema""><StreamSetup><tt:Stream>RTP-Unicast</tt:Stream><tt:Transport><tt:Protocol>RTSP</tt:Protocol></tt:Transport></StreamSetup><ProfileToken>{profile.Attribute("token").Value}</ProfileToken></GetStreamUri>");
            // The RTSP address uses port 8554 and the path /live/0, not the ONVIF service port.
            Assert.Equal("rtsp://127.0.0.1:8554/live/0", (string)reply.Descendants(Tt + "Uri").Single());
        }

        [Fact]
        public void Media2ProfilesAndStreamUri()
        {
            var reply = Ok("/onvif/media2_service", "http://www.onvif.org/ver20/media/wsdl/GetProfiles",
                @"<GetProfiles xmlns=""http://www.onvif.org/ver20/media/wsdl""><Type>All</Type></GetProfiles>");
            var profile = reply.Descendants(Tr2 + "Profiles").Single();
            // In Media2 the encoder sits under Configurations in the Media2 namespace, while its
            // fields stay in the schema namespace.
            var encoder = profile.Element(Tr2 + "Configurations").Element(Tr2 + "VideoEncoder");
            Assert.Equal(("H264", "1920"), ((string)encoder.Element(Tt + "Encoding"), (string)encoder.Element(Tt + "Resolution").Element(Tt + "Width")));

            reply = Ok("/onvif/media2_service", "http://www.onvif.org/ver20/media/wsdl/GetStreamUri",
                $@"<GetStreamUri xmlns=""http://www.onvif.org/ver20/media/wsdl""><Protocol>RTSP</Protocol><ProfileToken>{profile.Attribute("token").Value}</ProfileToken></GetStreamUri>");
            Assert.Equal("rtsp://127.0.0.1:8554/live/0", (string)reply.Descendants(Tr2 + "Uri").Single());
        }

        [Fact]
        public void SnapshotUriIsRefusedAsNotSupported()
        {
            var (status, reply) = _host.Call("/onvif/media2_service", "http://www.onvif.org/ver20/media/wsdl/GetSnapshotUri",
                @"<GetSnapshotUri xmlns=""http://www.onvif.org/ver20/media/wsdl""><ProfileToken>Profile_0_Main</ProfileToken></GetSnapshotUri>");
            // An unsupported action comes back as HTTP 400 with a SOAP fault; EndsWith ignores any
            // prefix that qualifies the subcode value.
            Assert.Equal(HttpStatusCode.BadRequest, status);
            Assert.EndsWith("ActionNotSupported", reply.Descendants(Soap + "Subcode").Single().Element(Soap + "Value").Value);
        }

        [Fact]
        public void DeviceIoHasNoRelayOutputs()
        {
            var reply = Ok("/onvif/deviceio_service", "http://www.onvif.org/ver10/deviceIO/wsdl/GetRelayOutputs", @"<GetRelayOutputs xmlns=""http://www.onvif.org/ver10/deviceIO/wsdl""/>");
            // The response element must exist but have no children, which means zero relay
            // outputs.
            Assert.Empty(reply.Descendants(XName.Get("GetRelayOutputsResponse", "http://www.onvif.org/ver10/deviceIO/wsdl")).Single().Elements());
        }

        [Fact]
        public void EventsPullPointDeliversPushedMotionThenRenewAndUnsubscribe()
        {
            var properties = Ok("/onvif/event_service", "http://www.onvif.org/ver10/events/wsdl/EventPortType/GetEventPropertiesRequest", @"<GetEventProperties xmlns=""http://www.onvif.org/ver10/events/wsdl""/>");
            Assert.Contains("http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet", properties.Descendants(Wsnt + "TopicExpressionDialect").Select(e => e.Value));

            var created = Ok("/onvif/event_service", "http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRequest",
                @"<CreatePullPointSubscription xmlns=""http://www.onvif.org/ver10/events/wsdl""><InitialTerminationTime>PT60S</InitialTerminationTime></CreatePullPointSubscription>");
            // The subscription address is an absolute URL on the host's own port; later calls use
            // only its path.
            var address = new Uri((string)created.Descendants(Wsa + "Address").Single());
            Assert.Equal(_host.Port, address.Port);

            const string pull = @"<PullMessages xmlns=""http://www.onvif.org/ver10/events/wsdl""><Timeout>PT2S</Timeout><MessageLimit>10</MessageLimit></PullMessages>";
            const string pullAction = "http://www.onvif.org/ver10/events/wsdl/PullPointSubscription/PullMessagesRequest";
            // A first pull, made before any motion is pushed, reports the motion state as false.
            var initial = Ok(address.AbsolutePath, pullAction, pull);
            Assert.Equal("false", StateOf(initial));

            // Pushes a motion update with motion present for channel 0, main stream, straight into
            // the server's manager; the next pull must carry it.
            _host.Manager.UpdateChannelMotion(1, new MotionData { ChannelId = 0, Stream = EStream.Main, Timestamp = DateTime.UtcNow.ToOADate(), MotionPresent = true, Width = 1, Height = 1, GridData = new List<byte> { 1 } });
            var motion = Ok(address.AbsolutePath, pullAction, pull);
            Assert.Equal("true", StateOf(motion));
            Assert.Contains("VideoSource/MotionAlarm", (string)motion.Descendants(Wsnt + "Topic").First());

            var renewed = Ok(address.AbsolutePath, "http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/RenewRequest",
                @"<Renew xmlns=""http://docs.oasis-open.org/wsn/b-2""><TerminationTime>PT120S</TerminationTime></Renew>");
            // The returned time is converted to UTC, and the 100 to 130 second window around the
            // requested 120 seconds allows for delays on either side.
            var termination = DateTime.Parse((string)renewed.Descendants(Wsnt + "TerminationTime").Single()).ToUniversalTime();
            Assert.InRange((termination - DateTime.UtcNow).TotalSeconds, 100, 130);

            Ok(address.AbsolutePath, "http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/UnsubscribeRequest", @"<Unsubscribe xmlns=""http://docs.oasis-open.org/wsn/b-2""/>");
            // After Unsubscribe, the same pull-point path no longer serves pulls and answers HTTP
            // 400.
            var (status, _) = _host.Call(address.AbsolutePath, pullAction, pull);
            Assert.Equal(HttpStatusCode.BadRequest, status);
        }

        /// <summary>
        /// Takes the value of the last SimpleItem named State, so when a pull returns several
        /// notifications the latest one decides; Last throws if there is none.
        /// </summary>
        private static string StateOf(XDocument pullReply) =>
            pullReply.Descendants(Tt + "SimpleItem").Last(i => (string)i.Attribute("Name") == "State").Attribute("Value").Value;

        [Fact]
        public void RecordingsSearchAndReplay()
        {
            var now = DateTime.UtcNow;
            // The host is shared across the class, so the list is cleared before this test adds
            // its single recording.
            _host.Recordings.Clear();
            // One stopped recording covering the last hour, with one video track over the same
            // span.
            _host.Recordings.Add(new RecordingData
            {
                Id = "rec-7", ChannelId = 0, StreamType = EStream.Main, Status = RecordingStatusType.Stopped,
                DateFrom = now.AddHours(-1).ToOADate(), DateUntil = now.ToOADate(),
                Tracks = new List<TrackData> { new TrackData { Type = TrackDataType.Video, DateFrom = now.AddHours(-1).ToOADate(), DateUntil = now.ToOADate() } },
            });

            var recordings = Ok("/onvif/recording_service", "http://www.onvif.org/ver10/recording/wsdl/GetRecordings", @"<GetRecordings xmlns=""http://www.onvif.org/ver10/recording/wsdl""/>");
            Assert.Single(recordings.Descendants(XName.Get("GetRecordingsResponse", "http://www.onvif.org/ver10/recording/wsdl")));

            var found = Ok("/onvif/search_service", "http://www.onvif.org/ver10/search/wsdl/FindRecordings",
                @"<FindRecordings xmlns=""http://www.onvif.org/ver10/search/wsdl""><MaxMatches>10</MaxMatches><KeepAliveTime>PT20S</KeepAliveTime></FindRecordings>");
            // FindRecordings returns only a search token; the results are fetched with it, and the
            // search is then closed with EndSearch.
            var token = (string)found.Descendants(Tse + "SearchToken").Single();
            var results = Ok("/onvif/search_service", "http://www.onvif.org/ver10/search/wsdl/GetRecordingSearchResults",
                $@"<GetRecordingSearchResults xmlns=""http://www.onvif.org/ver10/search/wsdl""><SearchToken>{token}</SearchToken><MinResults>1</MinResults><MaxResults>10</MaxResults><WaitTime>PT5S</WaitTime></GetRecordingSearchResults>");
            var info = results.Descendants(Tt + "RecordingInformation").Single();
            Assert.Equal(("rec-7", "Stopped"), ((string)info.Element(Tt + "RecordingToken"), (string)info.Element(Tt + "RecordingStatus")));
            Ok("/onvif/search_service", "http://www.onvif.org/ver10/search/wsdl/EndSearch", $@"<EndSearch xmlns=""http://www.onvif.org/ver10/search/wsdl""><SearchToken>{token}</SearchToken></EndSearch>");

            var events = Ok("/onvif/search_service", "http://www.onvif.org/ver10/search/wsdl/FindEvents",
                $@"<FindEvents xmlns=""http://www.onvif.org/ver10/search/wsdl""><StartPoint>{now.AddHours(-1):yyyy-MM-ddTHH:mm:ssZ}</StartPoint><EndPoint>{now:yyyy-MM-ddTHH:mm:ssZ}</EndPoint><MaxMatches>10</MaxMatches><KeepAliveTime>PT20S</KeepAliveTime></FindEvents>");
            var eventToken = (string)events.Descendants(Tse + "SearchToken").Single();
            var eventResults = Ok("/onvif/search_service", "http://www.onvif.org/ver10/search/wsdl/GetEventSearchResults",
                $@"<GetEventSearchResults xmlns=""http://www.onvif.org/ver10/search/wsdl""><SearchToken>{eventToken}</SearchToken><MinResults>1</MinResults><MaxResults>10</MaxResults><WaitTime>PT2S</WaitTime></GetEventSearchResults>");
            Assert.Equal("Completed", (string)eventResults.Descendants(Tt + "SearchState").Single());

            var replay = Ok("/onvif/replay_service", "http://www.onvif.org/ver10/replay/wsdl/GetReplayUri",
                @"<GetReplayUri xmlns=""http://www.onvif.org/ver10/replay/wsdl""><StreamSetup/><RecordingToken>rec-7</RecordingToken></GetReplayUri>");
            // The replay URI uses the archive path for channel 0 and puts the recording id in the
            // query.
            Assert.Equal("rtsp://127.0.0.1:8554/archive/0?id=rec-7", (string)replay.Descendants(XName.Get("Uri", "http://www.onvif.org/ver10/replay/wsdl")).Single());
        }

        [Fact]
        public void WrongPasswordIsRefusedForDigestAndWsSecurity()
        {
            const string action = "http://www.onvif.org/ver10/device/wsdl/GetDeviceInformation";
            const string body = @"<GetDeviceInformation xmlns=""http://www.onvif.org/ver10/device/wsdl""/>";
            // The default user with a wrong password is refused with HTTP 401 at the digest level.
            Assert.Equal(HttpStatusCode.Unauthorized, _host.Call(Device, action, body, password: "wrong").Status);

            // A null user sends no HTTP credentials, so only the WS-Security UsernameToken header
            // authenticates; a wrong password there gives a SOAP NotAuthorized fault with HTTP 400
            // instead of 401.
            var (status, reply) = _host.Call(Device, action, body, user: null, securityHeader: OnvifHost.UsernameToken("admin", "wrong"));
            Assert.Equal(HttpStatusCode.BadRequest, status);
            Assert.EndsWith("NotAuthorized", reply.Descendants(Soap + "Subcode").Single().Element(Soap + "Value").Value);

            // With the password the fixture expects, the same kind of token is accepted.
            Assert.Equal(HttpStatusCode.OK, _host.Call(Device, action, body, user: null, securityHeader: OnvifHost.UsernameToken("admin", "secret")).Status);
        }

        [Fact]
        public void MediaNeedsCredentialsWhileTheClockIsOpenToAll()
        {
            // A null user sends the call without any credentials; media refuses it, while the
            // device clock still answers.
            Assert.Equal(HttpStatusCode.Unauthorized, _host.Call("/onvif/media_service", "http://www.onvif.org/ver10/media/wsdl/GetProfiles",
                @"<GetProfiles xmlns=""http://www.onvif.org/ver10/media/wsdl""/>", user: null).Status);
            Assert.Equal(HttpStatusCode.OK, _host.Call(Device, "http://www.onvif.org/ver10/device/wsdl/GetSystemDateAndTime",
                @"<GetSystemDateAndTime xmlns=""http://www.onvif.org/ver10/device/wsdl""/>", user: null).Status);
        }
    }

    public class OnvifServerConfigurationTests
    {
        [Fact]
        public void SecondDeviceIsChangedAndRemoved()
        {
            // This test gets its own host, disposed at the end, so its device changes never reach
            // the shared fixture.
            using var host = new OnvifHost();
            // The second device gets a free port that is separate from the host's own.
            int port2 = OnvifHost.FreePort();
            const string action = "http://www.onvif.org/ver10/device/wsdl/GetDeviceInformation";
            const string body = @"<GetDeviceInformation xmlns=""http://www.onvif.org/ver10/device/wsdl""/>";
            XNamespace tds = OnvifHost.Tds;

            // Device 1 keeps the host's port, and device 2 is added on port2 with the model
            // "Second".
            host.Configure(new Dictionary<int, ServerConfiguration> { [1] = OnvifHost.Device(1, host.Port), [2] = OnvifHost.Device(2, port2, "Second") });
            // WaitFor polls until the new listener answers OK; a call that throws because nothing
            // is listening yet counts as not ready.
            OnvifHost.WaitFor(() => { try { return host.Call("/onvif/device_service", action, body, port: port2).Status == HttpStatusCode.OK; } catch { return false; } });
            Assert.Equal("Second", (string)host.Call("/onvif/device_service", action, body, port: port2).Reply.Descendants(tds + "Model").Single());

            host.Configure(new Dictionary<int, ServerConfiguration> { [1] = OnvifHost.Device(1, host.Port), [2] = OnvifHost.Device(2, port2, "Changed") });
            // The same key with a changed model must make the running device answer with the new
            // model.
            OnvifHost.WaitFor(() => (string)host.Call("/onvif/device_service", action, body, port: port2).Reply.Descendants(tds + "Model").Single() == "Changed");

            host.Configure(new Dictionary<int, ServerConfiguration> { [1] = OnvifHost.Device(1, host.Port) });
            // Once device 2 is dropped from the configuration, the wait ends when a call to port2
            // throws, which shows its listener is gone.
            OnvifHost.WaitFor(() => { try { host.Call("/onvif/device_service", action, body, port: port2); return false; } catch { return true; } });
            // Device 1 keeps serving on the host's port through these changes.
            Assert.Equal(HttpStatusCode.OK, host.Call("/onvif/device_service", action, body).Status);
        }

        [Fact]
        public void ListeningAddressTheListenerRefusesIsReportedInTheStatus()
        {
            using var host = new OnvifHost();
            var device = OnvifHost.Device(2, OnvifHost.FreePort());
            // An IPv6 loopback address in the IPv4 field is one the listener refuses.
            device.ListeningAddressIPv4 = "::1";
            // Goes through the manager directly instead of host.Configure, and the refusal is then
            // read from GetDeviceStatus.
            host.Manager.UpdateConfiguration(new Dictionary<int, ServerConfiguration> { [1] = OnvifHost.Device(1, host.Port), [2] = device });
            // TryGetValue covers the time before device 2 has a status entry at all; the wait ends
            // once that entry holds a non-zero error code.
            OnvifHost.WaitFor(() => host.Manager.GetDeviceStatus().TryGetValue(2, out var status) && status.ErrorCode != 0);
            Assert.NotEmpty(host.Manager.GetDeviceStatus()[2].ErrorDescription);
            // The failed listener of one device does not stop device 1 from answering.
            Assert.Equal(HttpStatusCode.OK, host.Call("/onvif/device_service", "http://www.onvif.org/ver10/device/wsdl/GetDeviceInformation", @"<GetDeviceInformation xmlns=""http://www.onvif.org/ver10/device/wsdl""/>").Status);
        }
    }
}
