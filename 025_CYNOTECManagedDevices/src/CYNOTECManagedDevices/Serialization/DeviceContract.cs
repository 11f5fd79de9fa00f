/*
 * Declares the contract between the recording server and its camera drivers. IDevice is what the
 * server calls on a driver, and IDeviceEventHandler carries events, errors, transport settings and
 * channel state back. IDeviceSearch and IDeviceRecognition cover finding hosts and recognising
 * device models. The remaining classes and enums are the data these calls exchange, such as
 * network and relay settings, PTZ capability flags and edge-recording spans. Most IDevice methods
 * take a channel id, so a single IDevice addresses several channels by that id.
 */
using System;
using System.Collections.Generic;
using CYNOTECManagedDevices.Serialization.Data;

namespace CYNOTECManagedDevices
{
    /// <summary>A camera driver as the recording server drives it (DeviceOnvif, RtspDevice, VideoFileDevice).</summary>
    public interface IDevice
    {
        void ActivateChannel(int channelId, bool activate);
        void Terminate();
        TransportType GetTransportType();
        TransportType GetEdgeTransportType();
        EdgeRecordingData GetEdgeRecordingData(int channelId, DateTime from, DateTime till);
        void CheckConfiguration(int channelId);
        void UpdateMonitoringStatus(int channelId, bool activate);
        void SetDeviceConfig(string deviceTitle, NetworkConfig config, List<DigitalOutputConfig> digitalOutputConfigList, string advancedConfig);
        void SetConfigData(int channelId, string data, bool enableAudio, string state);
        PtzCapabilityFlag GetPtzCapabilityFlags(int channelId);
        void PtzReset(int channelId);
        int GetPtzPresetCount(int channelId);
        string GetPtzPresetName(int channelId, int index);
        void ActivatePtzPreset(int channelId, int index);
        void SavePtzPreset(int channelId, int index, string name, PtzPresetSaveFlags flags);
        PtzControlPropertyInformation GetPtzPropertyInformation(int channelId, PTZControlProperty property);
        void SetPtzProperty(int channelId, PTZControlProperty property, PtzPropertySetMode mode, double v1, double v2);
        /// <summary>
        /// Device-wide overload taking DeviceConfigurationFlags, while the per-channel overload
        /// below takes ConfigurationFlags. Both enums have a ChannelCount bit, but with different
        /// values (0x01 here, 0x40 there), so a value of one must not be cast to the other.
        /// </summary>
        DeviceConfigurationData GetConfigurationData(DeviceConfigurationFlags flags);
        PtzViewPointCapabilityFlag GetPtzViewPointCapabilityFlags(int channelId);
        void PanTiltTo(int channelId, int streamId, double x, double y);
        void PanTiltZoomTo(int channelId, int streamId, double x, double y, double w, double h);
        ConfigurationData GetConfigurationData(int channelId, ConfigurationFlags flags);
        void SetDigitalOutputState(string outputId, bool activate);
        /// <summary>
        /// The log text comes back as the return value, and isCompressed tells the caller how to
        /// read that text; an implementation must assign the out parameter on every path.
        /// </summary>
        string GetDeviceLog(string requestData, out bool isCompressed);
        void UpdateDeviceStatus(int channelId, DeviceStatus status);
        void SaveToDeviceLog(int channelId, int level, string text);
        string ExecuteDeviceCommand(int channelId, string text);
        void ProcessTransportCustomData(int channelId, string data);
    }

    /// <summary>What a driver reports back to the recording server.</summary>
    public interface IDeviceEventHandler
    {
        void OnDeviceEvent(int channelId, DeviceEvents deviceEvents);
        void OnChannelError(int channelId, int errorCode, string description);
        void OnTransportConfigurationUpdated(int channelId, ITransportConfiguration configuration);
        void OnChannelStateUpdated(int channelId, string state);
    }

    /// <summary>Stream settings handed to the server's media transport.</summary>
    public interface ITransportConfiguration
    {
    }

    public interface IDeviceSearch
    {
        /// <summary>
        /// Results come back through the handler's OnFoundDevices, not through a return value.
        /// </summary>
        void StartSearch(IDeviceSearchEventHandler handler);
        void AbortSearch();
    }

    public interface IDeviceSearchEventHandler
    {
        /// <summary>Null when the search failed.</summary>
        void OnFoundDevices(List<FoundDevice> devices);
    }

    public class FoundDevice
    {
        public string Host { get; set; }
        /// <summary>
        /// Starts as an empty list so callers can add ports without a null check, though the setter
        /// can still replace it with null.
        /// </summary>
        public List<int> Ports { get; set; } = new List<int>();
    }

    public interface IDeviceRecognition
    {
        List<DeviceRecognitionModel> Recognize(DeviceRecognitionRequest request);
        void AbortRecognition();
    }

    public class DeviceRecognitionRequest
    {
        public string IpAddress { get; set; }
        public List<int> Ports { get; set; } = new List<int>();
        public List<DeviceRecognitionCredential> Credentials { get; set; } = new List<DeviceRecognitionCredential>();
    }

    /// <summary>
    /// Value equality over User and Password lets duplicate credential pairs be recognised in the
    /// Credentials lists.
    /// </summary>
    public class DeviceRecognitionCredential : IEquatable<DeviceRecognitionCredential>
    {
        public string User { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Ordinal, case-sensitive comparison of both fields: two credentials with null User are
        /// equal, but a null and an empty User are not.
        /// </summary>
        public bool Equals(DeviceRecognitionCredential other) => other != null && User == other.User && Password == other.Password;
        public override bool Equals(object obj) => Equals(obj as DeviceRecognitionCredential);
        /// <summary>
        /// Nulls hash as empty strings, which keeps equal objects on equal hashes. XOR means
        /// swapping User and Password gives the same hash, which is only a collision and not
        /// equality. The properties are mutable, so changing one after the object is placed in a
        /// HashSet or dictionary breaks lookups.
        /// </summary>
        public override int GetHashCode() => (User ?? string.Empty).GetHashCode() ^ (Password ?? string.Empty).GetHashCode();
    }

    public class DeviceRecognitionModel
    {
        public string DriverId { get; set; }
        public string ModelName { get; set; }
        public List<int> Channels { get; set; } = new List<int>();
        public List<int> Ports { get; set; } = new List<int>();
        public List<DeviceRecognitionCredential> Credentials { get; set; } = new List<DeviceRecognitionCredential>();
    }

    /// <summary>How the server reaches a device: host, web port, TLS and credentials.</summary>
    public class NetworkConfig
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public bool SecureConnection { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Inherits Token, Capabilities and PulseTimeList and adds how the server drives the output.
    /// Mode resolves to the nested DigitalOutput.OutputMode.
    /// </summary>
    public class DigitalOutputConfig : DigitalOutput
    {
        public OutputMode Mode { get; set; }
        /// <summary>Seconds.</summary>
        public float PulseTime { get; set; }
        /// <summary>True: the relay is open at rest.</summary>
        public bool IdleState { get; set; }
    }

    /// <summary>A relay output of a device with what it can do.</summary>
    public class DigitalOutput
    {
        /// <summary>How the server drives the output; BistableMonostable inverts the state it sets.</summary>
        [Flags]
        public enum OutputMode
        {
            /// <summary>
            /// Zero has no bit, so Mode.HasFlag(OutputMode.Inactive) is true for every value; test
            /// Inactive with equality instead.
            /// </summary>
            Inactive = 0,
            Active = 0x01,
            Pulse = 0x02,
            Toggle = 0x04,
            /// <summary>
            /// Combines with another mode as a separate bit, e.g. Pulse | BistableMonostable =
            /// 0x0A.
            /// </summary>
            BistableMonostable = 0x08,
        }

        /// <summary>
        /// Bit values differ from OutputMode: Active is 0x01 in both, but Pulse is 0x04 here and
        /// 0x02 there. Casting one enum to the other therefore yields the wrong bits.
        /// </summary>
        [Flags]
        public enum Capability
        {
            Nothing = 0,
            Active = 0x01,
            Inactive = 0x02,
            Pulse = 0x04,
            Toggle = 0x08,
            ControlState = 0x10,
            ReadState = 0x20,
            DiscreteControl = 0x40,
            Continuous = 0x80,
        }

        public string Token { get; set; }
        public Capability Capabilities { get; set; }
        public List<float> PulseTimeList { get; set; }
    }

    /// <summary>
    /// Explicit values keep each member's number fixed even if members are reordered.
    /// </summary>
    public enum TransportType
    {
        RTSP = 0,
        RTSP_RTP_U = 1,
        RTSP_RTP_U_Edge = 2,
        VideoFile = 3,
    }

    public enum DeviceStatus
    {
        Unknown = 0,
        Connected = 1,
        Disconnected = 2,
    }

    /// <summary>
    /// Bits combine, e.g. Configuration | DigitalOutput = 0x06, and None asks for no part.
    /// </summary>
    [Flags]
    public enum ConfigurationFlags
    {
        None = 0,
        VcaRuleDefs = 0x01,
        Configuration = 0x02,
        DigitalOutput = 0x04,
        AudioInput = 0x08,
        MessageHandlers = 0x10,
        Capabilities = 0x20,
        ChannelCount = 0x40,
    }

    [Flags]
    public enum DeviceConfigurationFlags
    {
        None = 0,
        ChannelCount = 0x01,
    }

    [Flags]
    public enum PtzCapabilityFlag
    {
        None = 0,
        /// <summary>
        /// Alias of None: both names stand for 0, and HasFlag(None) is true for any value.
        /// </summary>
        Nothing = None,
        Pan = 0x0001,
        Tilt = 0x0002,
        Zoom = 0x0004,
        Focus = 0x0008,
        SpeedPan = 0x0010,
        Stop = 0x0020,
        GotoHome = 0x0040,
        GetPresets = 0x0080,
        SetPreset = 0x0100,
        RemovePreset = 0x0200,
        RelativeMove = 0x0400,
        PanTiltArea = 0x0800,
    }

    /// <summary>
    /// Not marked [Flags]: a plain yes or no, with NotSupported an alias of None.
    /// </summary>
    public enum PtzViewPointCapabilityFlag
    {
        None = 0,
        NotSupported = None,
        Supported = 1,
    }

    /// <summary>
    /// Save and Remove are separate bits, so the enum also allows Save | Remove = 3.
    /// </summary>
    [Flags]
    public enum PtzPresetSaveFlags
    {
        None = 0,
        Save = 1,
        Remove = 2,
    }

    public enum PtzPropertySetMode
    {
        Default = 0,
        Set = 1,
        Stop = 2,
    }

    /// <summary>
    /// Members after None take implicit values 1 to 5 in declaration order.
    /// </summary>
    public enum PTZControlProperty
    {
        None = 0,
        PanRightAbsolute,
        TiltUpAbsolute,
        ZoomInAbsolute,
        FocusAbsolute,
        PanRightAndTiltUpAbsolute,
    }

    public class PtzControlPropertyInformation
    {
        public bool AutoControl { get; set; }
        public bool ManualControl { get; set; }
        public bool ContinuousMode { get; set; }
        public double SteppingDelta { get; set; }
        public double SuggestedStepping { get; set; }
    }

    public class DeviceConfigurationData
    {
        public int ChannelCount { get; set; }
    }

    /// <summary>Channel data a driver or plug-in returns for the configuration UI.</summary>
    public class ConfigurationData
    {
        public string Configuration { get; set; }
        public List<DigitalOutput> DigitalOutputs { get; set; }
        /// <summary>
        /// DigitalInput here is the type in Serialization.Data, named in full because this
        /// namespace has no type of that name.
        /// </summary>
        public List<Serialization.Data.DigitalInput> DigitalInputs { get; set; }
        public List<AudioInput> AudioInputs { get; set; }
        public List<VcaRuleDef> VcaRuleDefs { get; set; }
    }

    public class AudioInput
    {
        public string Id { get; set; }
        public string Title { get; set; }
    }

    public class VcaRuleDef
    {
        [Flags]
        public enum RuleFlags
        {
            None = 0,
            VcaRule = 0x01,
            NotSupport = 0x02,
            Unknown = 0x04,
        }

        public string Id { get; set; }
        public string Title { get; set; }
        public RuleFlags Flags { get; set; }
    }

    /// <summary>Events of one channel: VCA rule hits (rule id, value), I/O states, motion and detected objects.</summary>
    public class DeviceEvents
    {
        /// <summary>
        /// A list of pairs rather than a dictionary, so the same rule id can appear more than once
        /// in one DeviceEvents.
        /// </summary>
        public List<KeyValuePair<string, string>> VcaEvents { get; set; }
        public Dictionary<string, bool> DigitalInputStates { get; set; }
        public Dictionary<string, bool> DigitalOutputStates { get; set; }
        public MotionInfo MotionInfo { get; set; }
        public List<DetectionRect> DetectedObjects { get; set; }
        public DateTime? UtcTime { get; set; }
    }

    public class MotionInfo
    {
    }

    public class EdgeRecordingData
    {
        public DateTime FromUtc { get; set; }
        public DateTime UntilUtc { get; set; }
        public TimeSpan TimeOffset { get; set; }
        public List<EdgeRecordingEvent> Events { get; set; }
    }

    public class EdgeRecordingEvent
    {
        /// <summary>
        /// Both ends are nullable, so an event can lack a start time or an end time.
        /// </summary>
        public DateTime? FromUtc { get; set; }
        public DateTime? UntilUtc { get; set; }
        public string ReplayUri { get; set; }
    }
}
