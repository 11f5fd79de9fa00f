/*
 * Covers DeviceOnvifRecognition, and the RTSP and video-file devices. The recognition tests probe
 * an OnvifCameraDevice across lists of ports and credentials, and expect only the combination that
 * answers to be kept. The device tests pass channel JSON to SetConfigData and read the transport
 * configuration the device reports to a RecordingHandler. Both device tests read that
 * configuration without waiting, so it must be reported before SetConfigData returns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CYNOTECManagedDevices;
using CYNOTECManagedDevices.Onvif;
using CYNOTECManagedDevices.Serialization.Data;
using OnvifCamera;
using Xunit;
using NetworkConfig = CYNOTECManagedDevices.NetworkConfig;

namespace Tests.CYNOTECManagedDevices
{
    /// <summary>
    /// xUnit creates one instance per test and disposes it afterwards, so each test gets its own
    /// started camera.
    /// </summary>
    public class DeviceOnvifRecognitionTests : IDisposable
    {
        private readonly OnvifCameraDevice _camera = new OnvifCameraDevice { Username = "operator", Password = "right", Model = "Lobby-4K" };

        public DeviceOnvifRecognitionTests()
        {
            _camera.Start();
        }

        public void Dispose() => _camera.Dispose();

        [Fact]
        public void The_camera_is_recognised_on_the_port_and_credentials_that_answer()
        {
            // A free port with nothing listening on it, so probing it fails.
            int closedPort = SoapServer.FreePort();
            // Two ports and two credentials give four combinations; only the camera's port with
            // "right" should answer.
            var request = new DeviceRecognitionRequest
            {
                IpAddress = "127.0.0.1",
                Ports = new List<int> { closedPort, _camera.Port },
                Credentials = new List<DeviceRecognitionCredential>
                {
                    new DeviceRecognitionCredential { User = "operator", Password = "wrong" },
                    new DeviceRecognitionCredential { User = "operator", Password = "right" },
                }
            };

            // Exactly one recognised model is expected.
            var model = Assert.Single(new DeviceOnvifRecognition().Recognize(request));

            // Only the answering port is kept, and only the credential that worked.
            Assert.Equal(new[] { _camera.Port }, model.Ports);
            Assert.Equal("right", Assert.Single(model.Credentials).Password);
            Assert.Equal(new[] { 0 }, model.Channels);
            Assert.Contains("Lobby-4K", model.ModelName);
            Assert.Equal(@"ManagedDevices\Onvif", model.DriverId);
        }

        [Fact]
        public void A_wrong_password_finds_nothing_and_returns_promptly()
        {
            var request = new DeviceRecognitionRequest
            {
                IpAddress = "127.0.0.1",
                Ports = new List<int> { _camera.Port },
                Credentials = new List<DeviceRecognitionCredential> { new DeviceRecognitionCredential { User = "operator", Password = "wrong" } }
            };
            // A refused login is expected to end the search within 10 s, not after long retries.
            var stopwatch = Stopwatch.StartNew();

            var models = new DeviceOnvifRecognition().Recognize(request);

            Assert.Empty(models);
            Assert.True(stopwatch.Elapsed < TimeSpan.FromSeconds(10), stopwatch.Elapsed.ToString());
        }
    }

    public class RtspAndVideoFileDeviceTests
    {
        [Fact]
        public void A_plain_RTSP_camera_gets_its_stream_from_the_host_credentials_and_path()
        {
            var handler = new RecordingHandler();
            // global:: is needed because, inside the Tests.CYNOTECManagedDevices namespace,
            // CYNOTECManagedDevices would resolve to that nested namespace first.
            var device = new global::CYNOTECManagedDevices.RtspDevice.RtspDevice(handler, 3, "Door");
            // Digital outputs are passed as null.
            device.SetDeviceConfig("Door", new NetworkConfig { Host = "127.0.0.1", Port = 80, User = "viewer", Password = "pw" }, null, null);

            // The JSON key "ChannelRstpDevice" is spelled as the device expects it.
            device.SetConfigData(0, "{\"ChannelRstpDevice\":{\"Path\":\"/live/main\",\"SubstreamPath\":\"/live/sub\"},\"ChannelRtsp\":{\"Port\":8554,\"RtspStreamType\":\"Tcp\"}}", false, null);

            var transport = Assert.IsType<TransportConfigRtsp>(handler.Transports[0]);
            Assert.Equal("/live/main", transport.Path);
            Assert.Equal("/live/sub", transport.SubstreamPath);
            Assert.Equal(8554, transport.Port);
            Assert.Equal("viewer", transport.Username);
            // RtspStreamType "Tcp" is expected to give RtpMode.WithRtsp.
            Assert.Equal(RtpMode.WithRtsp, transport.RtpMode);
            // The user and password from the device configuration come with the HTTP
            // authentication option.
            Assert.True(transport.RtspOptions.HasFlag(RtspOption.UseHTTPAuthentication));
        }

        [Fact]
        public void A_video_file_plays_as_a_camera_with_its_delays()
        {
            var handler = new RecordingHandler();
            var device = new global::CYNOTECManagedDevices.VideoFile.VideoFileDevice(handler, 4, "Demo");

            // The video-file device needs no SetDeviceConfig before its channel data.
            device.SetConfigData(0, "{\"ChannelVideoFile\":{\"Path\":\"/videos/demo.mp4\",\"SubstreamPath\":\"/videos/demo-sub.mp4\",\"DelayMs\":100}}", true, null);

            var transport = Assert.IsType<TransportConfigVideoFile>(handler.Transports[0]);
            Assert.Equal("/videos/demo.mp4", transport.Path);
            Assert.Equal(100, transport.DelayMs);
            // 40 is expected although the JSON sets only DelayMs, so this value comes from the
            // device rather than from the channel data.
            Assert.Equal(40, transport.SubstreamDelayMs);
            Assert.Equal(TransportType.VideoFile, device.GetTransportType());
        }
    }
}
