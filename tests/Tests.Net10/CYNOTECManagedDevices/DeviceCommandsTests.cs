/*
 * Sends typed device commands as JSON through the device's ExecuteDeviceCommand and checks both
 * the JSON reply and the state of the session's camera. CameraFixture gives all tests in the class
 * one DeviceSession, so each test sets or reads the camera state it needs.
 */
using System.Collections.Generic;
using System.Linq;
using CYNOTECManagedDevices.Serialization.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.CYNOTECManagedDevices
{
    /// <summary>
    /// Created once for the whole test class through IClassFixture and disposed after the class's
    /// last test, so the camera's state carries over from test to test.
    /// </summary>
    public sealed class CameraFixture : System.IDisposable
    {
        internal readonly DeviceSession Session = new DeviceSession();

        public void Dispose() => Session.Dispose();
    }

    /// <summary>Typed device commands as the UI sends them (JSON), each carried out on the stand-in camera.</summary>
    public class DeviceCommandsTests : IClassFixture<CameraFixture>
    {
        private readonly DeviceSession _session;

        public DeviceCommandsTests(CameraFixture fixture)
        {
            _session = fixture.Session;
        }

        /// <summary>
        /// The Request part is left out entirely when request is null. Every reply must report
        /// Success, with Message shown if it does not, and must name the same command back.
        /// </summary>
        private JObject Execute(string command, string request = null)
        {
            string text = "{\"DeviceCommand\":\"" + command + "\"" + (request == null ? "" : ",\"Request\":" + request) + "}";
            var response = JObject.Parse(_session.Device.ExecuteDeviceCommand(0, text));
            Assert.True((bool)response["Success"], (string)response["Message"]);
            Assert.Equal(command, (string)response["DeviceCommand"]);
            return response;
        }

        [Fact]
        public void GetImagingConfiguration_returns_the_camera_settings_and_their_ranges()
        {
            // The value is set on the camera directly, so the reply shows what the driver read
            // from it.
            _session.Camera.Imaging["Contrast"] = 33;

            var response = Execute("GetImagingConfiguration")["Response"];

            Assert.Equal(33f, (float)response["ImagingConfiguration"]["Contrast"]);
            // The reply also carries the allowed ranges, with Brightness capped at 100.
            Assert.Equal(100f, (float)response["ImagingConfigurationOptions"]["Brightness"]["Max"]);
        }

        [Fact]
        public void SetImagingConfiguration_changes_the_camera_and_returns_what_it_now_has()
        {
            // Only Brightness and IrCutFilter are sent, and the reply is expected to show the
            // camera's value after the change.
            var response = Execute("SetImagingConfiguration", "{\"ImagingConfiguration\":{\"Brightness\":70,\"IrCutFilter\":\"ON\"}}")["Response"];

            Assert.Equal(70f, _session.Camera.Imaging["Brightness"]);
            Assert.Equal("ON", _session.Camera.IrCutFilter);
            Assert.Equal(70f, (float)response["ImagingConfiguration"]["Brightness"]);
        }

        [Fact]
        public void GetMessages_collects_the_notification_messages_of_the_camera()
        {
            // The first call passes a null SessionId and gets one back. Later calls pass it to
            // read the same message queue.
            var first = Execute("GetMessages", "{\"SessionId\":null,\"Index\":0,\"MaxCount\":100}")["Response"];
            string sessionId = (string)first["SessionId"];

            _session.Camera.RaiseEvent("tns1:Device/Trigger/Relay", new Dictionary<string, string> { ["RelayToken"] = "Relay_1" },
                new Dictionary<string, string> { ["LogicalState"] = "inactive" });

            JToken messages = null;
            // The message reaches the driver asynchronously, so GetMessages is called again until
            // it returns a non-empty list.
            Assert.True(RecordingHandler.WaitFor(() =>
            {
                messages = Execute("GetMessages", "{\"SessionId\":\"" + sessionId + "\",\"Index\":0,\"MaxCount\":100}")["Response"]["Messages"];
                return messages != null && messages.Any();
            }));
            Assert.Contains("Device/Trigger/Relay", (string)messages[0]["Xml"]);
            Assert.Equal("Edge", (string)messages[0]["Source"]);
        }

        [Fact]
        public void SystemReboot_reboots_the_camera()
        {
            // Compared with the count before the call because the camera is shared with the other
            // tests.
            int before = _session.Camera.RebootCount;

            Execute("SystemReboot");

            Assert.Equal(before + 1, _session.Camera.RebootCount);
        }

        [Fact]
        public void GetNetworkSettings_returns_the_interfaces_and_gateway()
        {
            _session.Camera.IPv4Addresses.Clear();
            _session.Camera.IPv4Addresses.Add("127.0.0.9/16");
            _session.Camera.Gateways.Clear();
            _session.Camera.Gateways.Add("127.0.0.254");

            var response = Execute("GetNetworkSettings")["Response"];

            var settings = response["NetworkInterfaceSettings"].Single();
            Assert.Equal("eth0", (string)settings["Token"]);
            Assert.False((bool)settings["Dhcp"]);
            Assert.Equal("127.0.0.9", (string)settings["ManualAddress"][0]["Address"]);
            Assert.Equal(16, (int)settings["ManualAddress"][0]["Mask"]);
            Assert.Contains("127.0.0.254", response["DefaultGatewayAddress"].Select(a => (string)a));
        }

        [Fact]
        public void SetNetworkInterfaceSettings_sets_the_camera_addresses()
        {
            Execute("SetNetworkInterfaceSettings", "{\"NetworkInterfaceSettings\":{\"Token\":\"eth0\",\"Dhcp\":false,\"ManualAddress\":[{\"Address\":\"127.0.0.5\",\"Mask\":24}]}}");

            Assert.Equal(new[] { "127.0.0.5/24" }, _session.Camera.IPv4Addresses);
        }

        [Fact]
        public void SetNetworkDefaultGatewayCommand_sets_the_camera_gateway()
        {
            Execute("SetNetworkDefaultGatewayCommand", "{\"DefaultGatewayAddress\":[\"127.0.0.100\"]}");

            Assert.Equal(new[] { "127.0.0.100" }, _session.Camera.Gateways);
        }

        [Fact]
        public void SetAbsolutePtz_moves_the_camera()
        {
            Execute("SetAbsolutePtz", "{\"Ptz\":{\"Pan\":-0.5,\"Tilt\":0.25,\"Zoom\":0.75}}");

            Assert.Equal(-0.5f, _session.Camera.Position.Pan);
            Assert.Equal(0.25f, _session.Camera.Position.Tilt);
            Assert.Equal(0.75f, _session.Camera.Position.Zoom);
        }

        [Fact]
        public void A_failing_command_reports_the_failure()
        {
            // Execute is not used because it asserts success. An unknown command is expected to
            // come back as a failed reply with a message, not as an exception.
            var response = JObject.Parse(_session.Device.ExecuteDeviceCommand(0, "{\"DeviceCommand\":\"Format\"}"));

            Assert.False((bool)response["Success"]);
            Assert.False(string.IsNullOrEmpty((string)response["Message"]));
        }
    }
}
