/*
 * Checks DeviceCommandRequest's parsing of the UI's JSON commands. ParseDeviceCommand reads the
 * DeviceCommand name into the enum, and ParseRequest reads the Request object into the request
 * type the caller names.
 */
using System;
using CYNOTECManagedDevices.Serialization.Data;
using Xunit;

namespace Tests.CYNOTECManagedDevices
{
    public class DeviceCommandRequestTests
    {
        [Theory]
        [InlineData("GetImagingConfiguration", DeviceCommand.GetImagingConfiguration)]
        [InlineData("SetImagingConfiguration", DeviceCommand.SetImagingConfiguration)]
        [InlineData("GetMessages", DeviceCommand.GetMessages)]
        [InlineData("SystemReboot", DeviceCommand.SystemReboot)]
        [InlineData("GetNetworkSettings", DeviceCommand.GetNetworkSettings)]
        [InlineData("SetNetworkInterfaceSettings", DeviceCommand.SetNetworkInterfaceSettings)]
        [InlineData("SetNetworkDefaultGatewayCommand", DeviceCommand.SetNetworkDefaultGatewayCommand)]
        [InlineData("SetAbsolutePtz", DeviceCommand.SetAbsolutePtz)]
        public void Each_command_kind_is_recognised(string name, DeviceCommand expected)
        {
            // Each DeviceCommand string must map to the enum member of the same name.
            Assert.Equal(expected, DeviceCommandRequest.ParseDeviceCommand("{\"DeviceCommand\":\"" + name + "\",\"Request\":{}}"));
        }

        /// <summary>
        /// Both an unknown name and a missing DeviceCommand property are expected to give
        /// ArgumentException.
        /// </summary>
        [Theory]
        [InlineData("{\"DeviceCommand\":\"FormatDisk\"}")]
        [InlineData("{\"Request\":{}}")]
        public void An_unknown_or_missing_command_is_refused(string text)
        {
            Assert.Throws<ArgumentException>(() => DeviceCommandRequest.ParseDeviceCommand(text));
        }

        [Fact]
        public void The_request_part_is_read_as_the_command_takes_it()
        {
            // The caller picks the request class, and the Request object's properties are bound to
            // it.
            var request = DeviceCommandRequest.ParseRequest<DeviceCommandRequest.SetAbsolutePtzCommandRequest>(
                "{\"DeviceCommand\":\"SetAbsolutePtz\",\"Request\":{\"Ptz\":{\"Pan\":0.5,\"Tilt\":-0.25,\"Zoom\":1}}}");

            Assert.Equal(0.5, request.Ptz.Pan);
            Assert.Equal(-0.25, request.Ptz.Tilt);
            Assert.Equal(1, request.Ptz.Zoom);
        }

        [Fact]
        public void A_command_without_a_request_part_gets_an_empty_request()
        {
            // When the Request part is absent, a new default instance is expected rather than
            // null.
            var request = DeviceCommandRequest.ParseRequest<DeviceCommandRequest.GetMessagesRequest>("{\"DeviceCommand\":\"GetMessages\"}");

            Assert.NotNull(request);
            Assert.Null(request.SessionId);
        }
    }
}
