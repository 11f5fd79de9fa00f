/*
 * Defines the commands the UI can send to a device and the JSON shape of each command's request
 * and reply. A caller first runs ParseDeviceCommand on the raw text to learn which command it is.
 * It then calls ParseRequest with the matching nested request class to read the Request part. The
 * reply is a DeviceCommandResponse whose Response holds one of the nested response objects, and
 * Serialize turns it into text.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace CYNOTECManagedDevices.Serialization.Data
{
    /// <summary>
    /// Members take implicit values 0 to 7 in declaration order, so inserting a member in the
    /// middle changes the number of every member after it.
    /// </summary>
    public enum DeviceCommand
    {
        GetImagingConfiguration,
        SetImagingConfiguration,
        GetMessages,
        SystemReboot,
        GetNetworkSettings,
        SetNetworkInterfaceSettings,
        SetNetworkDefaultGatewayCommand,
        SetAbsolutePtz,
    }

    /// <summary>
    /// A typed command from the UI: {"DeviceCommand": "&lt;name&gt;", "Request": {...}}. The command name
    /// is read first, then the request part as the type that command takes.
    /// </summary>
    public class DeviceCommandRequest
    {
        public DeviceCommand DeviceCommand { get; set; }

        public static DeviceCommand ParseDeviceCommand(string text)
        {
            // JObject.Parse throws on text that is not a JSON object, before the key is looked up
            // at all.
            var token = JObject.Parse(text)[nameof(DeviceCommand)];
            // Rejects a missing key, a non-string token such as the JSON number 3, and any name
            // that is not an exact case-sensitive match. Enum.TryParse also accepts numeric
            // strings, so "99" parses to an undefined value that IsDefined then rejects, while "3"
            // passes as SystemReboot.
            if (token == null || token.Type != JTokenType.String || !Enum.TryParse(token.Value<string>(), false, out DeviceCommand command)
                || !Enum.IsDefined(typeof(DeviceCommand), command))
                throw new ArgumentException("Unknown device command: " + (token?.ToString() ?? "(none)"));
            return command;
        }

        public static T ParseRequest<T>(string text) where T : new()
        {
            // A null from GetElement is replaced by a default-constructed T, which the new()
            // constraint allows, so callers always receive an instance. Its properties are then at
            // their defaults, e.g. Index 0 and MaxCount 0 for GetMessagesRequest.
            return ConfigSerializer.Default.GetElement<T>(text, "Request") ?? new T();
        }

        public class SetImagingConfigurationRequest
        {
            public ImagingConfiguration ImagingConfiguration { get; set; }
        }

        public class GetMessagesRequest
        {
            public string SessionId { get; set; }
            public long Index { get; set; }
            public int MaxCount { get; set; }
        }

        public class GetNetworkSettingsRequest
        {
        }

        public class SetNetworkInterfaceSettingsRequest
        {
            public NetworkInterfaceSettings NetworkInterfaceSettings { get; set; }
        }

        public class SetNetworkDefaultGatewayCommandRequest
        {
            public string[] DefaultGatewayAddress { get; set; }
        }

        public class SetAbsolutePtzCommandRequest
        {
            public PtzPosition Ptz { get; set; }
        }
    }

    public class PtzPosition
    {
        public double Pan { get; set; }
        public double Tilt { get; set; }
        public double Zoom { get; set; }
    }

    public class NetworkInterfaceSettings
    {
        public string Token { get; set; }
        public bool? Dhcp { get; set; }
        public AddressMask DhcpAddress { get; set; }
        public AddressMask[] ManualAddress { get; set; }
    }

    public class AddressMask
    {
        public string Address { get; set; }
        public int Mask { get; set; }
    }

    public class DeviceCommandResponse
    {
        public DeviceCommand DeviceCommand { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Declared as object, so it carries whichever nested response object the handler stored,
        /// or null.
        /// </summary>
        public object Response { get; set; }

        public string Serialize() => Serializer.Default.Serialize(this);

        public class SetImagingConfigurationResponse
        {
            public ImagingConfiguration ImagingConfiguration { get; set; }
            public ImagingConfigurationOptions ImagingConfigurationOptions { get; set; }
        }

        public class GetMessagesResponse
        {
            public string SessionId { get; set; }
            public long Index { get; set; }
            public Message[] Messages { get; set; }
            public TimeSpan Timeout { get; set; }
        }

        public class GetNetworkSettingsResponse
        {
            public string[] DefaultGatewayAddress { get; set; }
            public NetworkInterfaceSettings[] NetworkInterfaceSettings { get; set; }
        }

        public class SetNetworkInterfaceSettingsResponse
        {
        }

        public class SetNetworkDefaultGatewayCommandResponse
        {
        }
    }
}
