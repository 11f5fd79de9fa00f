/*
 * Runs the ONVIF camera driver's jobs, including configuration, streaming, PTZ, relays, pull-point
 * events, edge recordings and the device log, against a session's camera. Most tests share a
 * monitored fixture session that has one recording set up. Tests that apply a new configuration or
 * need their own channel data open a session of their own. Work done on the driver's worker thread
 * is awaited with RecordingHandler.WaitFor. The log test runs the example host as a separate
 * process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CYNOTECManagedDevices;
using CYNOTECManagedDevices.Serialization;
using CYNOTECManagedDevices.Serialization.Data;
using Newtonsoft.Json.Linq;
using OnvifCamera;
using Xunit;

namespace Tests.CYNOTECManagedDevices
{
    /// <summary>
    /// monitor: true is the option under which the pull-point tests below see the driver request
    /// Events/PullMessages. The set-up adds one recording, Rec_1, covering from three hours ago to
    /// two hours ago, which the edge-recording test looks for.
    /// </summary>
    public sealed class MonitoredCameraFixture : IDisposable
    {
        internal readonly DeviceSession Session = new DeviceSession(monitor: true, setUp: camera =>
            camera.Recordings.Add(new Recording { Token = "Rec_1", SourceToken = "VS_1", From = DateTime.UtcNow.AddHours(-3), Until = DateTime.UtcNow.AddHours(-2) }));

        public void Dispose() => Session.Dispose();
    }

    /// <summary>
    /// The jobs of the ONVIF camera driver, run as the recording server runs them, against one
    /// stand-in camera; each test changes and checks its own part of the camera's state.
    /// </summary>
    public class DeviceOnvifJobsTests : IClassFixture<MonitoredCameraFixture>
    {
        private readonly DeviceSession _session;

        public DeviceOnvifJobsTests(MonitoredCameraFixture fixture)
        {
            _session = fixture.Session;
        }

        [Fact]
        public void Opening_the_camera_reads_its_channels_and_stream_options()
        {
            // The camera is expected to report a single channel.
            Assert.Equal(1, _session.Device.GetConfigurationData(DeviceConfigurationFlags.ChannelCount).ChannelCount);

            var data = _session.Device.GetConfigurationData(0, ConfigurationFlags.Configuration);

            // The channel configuration is JSON with a section keyed by
            // DeviceModelFeature.ChannelOnvif.
            var onvif = JObject.Parse(data.Configuration)[DeviceModelFeature.ChannelOnvif];
            Assert.Equal("VSC_1", (string)onvif["VideoSourceConfiguration"]["Token"]);
            Assert.Equal(new[] { "Profile_1", "Profile_2" }, onvif["VideoSourceConfiguration"]["ProfileConfigurations"].Select(p => (string)p["Token"]));
            Assert.Equal("Profile_1", (string)onvif["DefaultOnvifConfiguration"]["MainStreamConfiguration"]["ProfileToken"]);
        }

        [Fact]
        public void An_active_channel_hands_the_camera_stream_uris_to_the_server()
        {
            // The stream URIs are expected to be split into host, path, substream path, port and
            // user; 554 is the RTSP default port.
            var transport = _session.Transport;

            Assert.Equal("127.0.0.1", transport.Host);
            Assert.Equal("/stream1", transport.Path);
            Assert.Equal("/stream2", transport.SubstreamPath);
            Assert.Equal(554, transport.Port);
            Assert.Equal("admin", transport.Username);
        }

        // The two configuration tests run on a session of their own: a new configuration makes the
        // driver cancel the channel (or the whole device) and set it up again on its worker thread,
        // and jobs that the other tests run on the shared session meanwhile end as cancelled.
        [Fact]
        public void Channel_configuration_sets_the_camera_encoder()
        {
            using var session = new DeviceSession();
            string data = "{\"" + DeviceModelFeature.ChannelOnvif + "\":{\"MainStreamConfiguration\":{\"ProfileToken\":\"Profile_1\",\"VideoEncoderConfiguration\":" +
                          "{\"Encoding\":\"H264\",\"Resolution\":{\"Width\":1280,\"Height\":720}}}}}";

            // The driver applies the configuration on its worker thread, so the encoder change is
            // waited for rather than checked at once.
            session.Device.SetConfigData(0, data, true, null);

            Assert.True(RecordingHandler.WaitFor(() => session.Camera.Encoders[0].Width == 1280));
            Assert.Equal(720, session.Camera.Encoders[0].Height);
        }

        [Fact]
        public void Device_configuration_sets_the_relay_modes()
        {
            using var session = new DeviceSession();
            // Pulse with PulseTime 2 is expected on the camera as mode Monostable with DelayTime
            // "PT2S", an ISO 8601 duration. IdleState false is expected as "closed".
            var outputs = new List<DigitalOutputConfig>
            {
                new DigitalOutputConfig { Token = "Relay_1", Mode = DigitalOutput.OutputMode.Pulse, PulseTime = 2, IdleState = false },
            };

            session.Device.SetDeviceConfig("Camera", session.Network, outputs, null);

            Assert.True(RecordingHandler.WaitFor(() => session.Camera.Relays[0].Mode == "Monostable"));
            Assert.Equal("PT2S", session.Camera.Relays[0].DelayTime);
            Assert.Equal("closed", session.Camera.Relays[0].IdleState);
        }

        [Fact]
        public void Ptz_capabilities_follow_the_camera_node_and_configuration()
        {
            var flags = _session.Device.GetPtzCapabilityFlags(0);

            // HasFlag with OR-ed flags is true only when every one of the bits is set.
            Assert.True(flags.HasFlag(PtzCapabilityFlag.Pan | PtzCapabilityFlag.Tilt | PtzCapabilityFlag.Zoom));
            Assert.True(flags.HasFlag(PtzCapabilityFlag.GetPresets | PtzCapabilityFlag.SetPreset | PtzCapabilityFlag.RemovePreset | PtzCapabilityFlag.GotoHome));
        }

        [Fact]
        public void Presets_are_saved_named_counted_activated_and_removed()
        {
            var camera = _session.Camera;
            // A preset stores the current position, so the pan is set before each save.
            camera.Position.Pan = 0.3f;
            _session.Device.SavePtzPreset(0, 0, "Gate", PtzPresetSaveFlags.Save);
            camera.Position.Pan = -0.6f;
            _session.Device.SavePtzPreset(0, 1, "Yard", PtzPresetSaveFlags.Save);

            Assert.Equal(2, _session.Device.GetPtzPresetCount(0));
            Assert.Equal("Yard", _session.Device.GetPtzPresetName(0, 1));

            _session.Device.ActivatePtzPreset(0, 0);
            // Activating preset 0 is expected to move the pan back to the value saved with it.
            Assert.Equal(0.3f, camera.Position.Pan);

            // Once Gate is removed, Yard is expected to move down to index 0.
            _session.Device.SavePtzPreset(0, 0, "Gate", PtzPresetSaveFlags.Remove);
            Assert.Equal(1, _session.Device.GetPtzPresetCount(0));
            Assert.Equal("Yard", _session.Device.GetPtzPresetName(0, 0));
        }

        [Fact]
        public void Continuous_moves_start_and_stop_on_the_camera()
        {
            // Set starts a continuous move at the given speed, and Stop sets the velocity back to
            // 0.
            _session.Device.SetPtzProperty(0, PTZControlProperty.PanRightAbsolute, PtzPropertySetMode.Set, 0.5, 0);
            Assert.Equal(0.5f, _session.Camera.Velocity.Pan);

            _session.Device.SetPtzProperty(0, PTZControlProperty.PanRightAbsolute, PtzPropertySetMode.Stop, 0, 0);
            Assert.Equal(0f, _session.Camera.Velocity.Pan);
        }

        [Fact]
        public void A_relay_output_is_switched()
        {
            // Relay_2 is the camera's second relay, at index 1.
            _session.Device.SetDigitalOutputState("Relay_2", true);
            Assert.True(_session.Camera.Relays[1].Active);

            _session.Device.SetDigitalOutputState("Relay_2", false);
            Assert.False(_session.Camera.Relays[1].Active);
        }

        [Fact]
        public void Pull_point_events_arrive_as_device_events()
        {
            // The event is raised only after the driver has started pulling messages.
            Assert.True(RecordingHandler.WaitFor(() => _session.Camera.Requests.Contains("Events/PullMessages")));

            _session.Camera.RaiseEvent("tns1:Device/Trigger/DigitalInput", new Dictionary<string, string> { ["InputToken"] = "DI_1" },
                new Dictionary<string, string> { ["LogicalState"] = "true" });

            // The logical state "true" is expected in DigitalInputStates as true under the input's
            // token.
            Assert.True(RecordingHandler.WaitFor(() => _session.Handler.EventsWhere(e => e.DigitalInputStates?.ContainsKey("DI_1") == true).Any()));
            Assert.True(_session.Handler.EventsWhere(e => e.DigitalInputStates?.ContainsKey("DI_1") == true)[0].DigitalInputStates["DI_1"]);
        }

        [Fact]
        public void A_pull_point_message_matching_a_channel_rule_is_reported_for_that_channel()
        {
            // The condition is an XPath expression that matches the message's SimpleItem named
            // Rule with the value Fence. The channel data is passed when the session is created,
            // so this test uses a session of its own.
            const string channelData = "{\"" + DeviceModelFeature.ChannelEvents + "\":{\"Events\":[{\"Uid\":\"rule-fence\",\"Name\":\"Fence\",\"IsEnabled\":true," +
                                       "\"Type\":\"IntrusionDetection\",\"MessageSource\":\"Edge\",\"Conditions\":[\"//*[local-name()='SimpleItem'][@Name='Rule'][@Value='Fence']\"]}]}}";
            using var session = new DeviceSession(channelData: channelData, monitor: true);
            Assert.True(RecordingHandler.WaitFor(() => session.Camera.Requests.Contains("Events/PullMessages")));

            session.Camera.RaiseEvent("tns1:RuleEngine/FieldDetector/ObjectsInside", new Dictionary<string, string> { ["Rule"] = "Fence" },
                new Dictionary<string, string> { ["IsInside"] = "true" });

            // A match is reported as a VCA event keyed by the rule's Uid, on channel 0.
            Assert.True(RecordingHandler.WaitFor(() => session.Handler.Events.ToArray().Any(e => e.Events.VcaEvents?.Any(v => v.Key == "rule-fence") == true)));
            Assert.Equal(0, session.Handler.Events.ToArray().First(e => e.Events.VcaEvents?.Any(v => v.Key == "rule-fence") == true).Channel);
        }

        [Fact]
        public void Edge_recordings_are_found_with_their_replay_uri()
        {
            // A search window covering the last day includes Rec_1. The replay URI is expected to
            // be built from the host, port 554, "/replay/" and the recording token.
            var data = _session.Device.GetEdgeRecordingData(0, DateTime.UtcNow.AddDays(-1), DateTime.UtcNow);

            var recording = Assert.Single(data.Events);
            Assert.Equal($"rtsp://127.0.0.1:554/replay/Rec_1", recording.ReplayUri);
            // The start time is compared with a tolerance of one second.
            Assert.Equal(_session.Camera.Recordings[0].From, recording.FromUtc.Value, TimeSpan.FromSeconds(1));
        }
    }

    public class DeviceLogTests
    {
        /// <summary>
        /// The device log lives in the driver's NLog configuration, which other parts tested in this
        /// process replace with their own; so it is read from the example host, a process of its own
        /// as the recording server is.
        /// </summary>
        [Fact]
        public void The_device_log_holds_what_was_saved_to_it()
        {
            // The host's path is built from the repository root and build configuration that
            // DeviceSession exposes. It is passed "log" and a message to write.
            string host = Path.Combine(DeviceSession.RepositoryRoot, "examples", "OnvifDeviceHost", "bin", DeviceSession.Configuration, "net10.0", "OnvifDeviceHost.dll");
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
            start.ArgumentList.Add(host);
            start.ArgumentList.Add("log");
            start.ArgumentList.Add("relay checked by the operator");
            using var process = Process.Start(start);
            // Standard output is read before waiting for exit, so a full output pipe cannot stall
            // the child process while the test waits on it.
            var reading = process.StandardOutput.ReadToEndAsync();
            Assert.True(reading.Wait(30000) && process.WaitForExit(30000));
            string output = reading.Result;

            // Exactly one output line must hold the message, and that line must show the WARN
            // level and the text SaveToDeviceLog.
            var line = Assert.Single(output.Split('\n'), l => l.Contains("relay checked by the operator"));
            Assert.Contains("WARN", line);
            Assert.Contains("SaveToDeviceLog", line);
        }
    }
}
