using System;
using System.Collections.Generic;

namespace OnvifServer
{
    /// <summary>
    /// Wire order is Width, Height, Framerate, VideoCodecIANA; the serializer writes fields
    /// positionally with no names, so adding or reordering a property needs the same change in both
    /// Serialize and Deserialize.
    /// </summary>
    public class VideoParameters
    {
        public int    Width  { get; set; }
        public int    Height { get; set; }
        public int    Framerate  { get; set; }
        public string VideoCodecIANA  { get; set; }
    }

    /// <summary>
    /// Serialized positionally in declaration order; AudioOutputAvailable is written last, after
    /// the codec string.
    /// </summary>
    public class AudioParameters
    {
        public int    BitrateKbps   { get; set; }
        public int    SampleRateHz  { get; set; }
        public int    ChannelNumber { get; set; }
        public string AudioCodecIANA  { get; set; }
        public bool   AudioOutputAvailable  { get; set; }
    }

    public class DeviceChannelConfiguration
    {
        /// <summary>
        /// Channel index within one server, also used as the key of the channelId dictionary passed
        /// to SetChannelsParameters.
        /// </summary>
        public int    ChannelId             { get; set; } // index of the channel camera (0, 1, 2, ...)
        public string ChannelName           { get; set; } // manually defined name, e.g. Local device
        public string MainStreamRtspPath    { get; set; }
        public int    MainStreamRtspPort    { get; set; }
        public string SubStreamRtspPath     { get; set; }
        public int    SubStreamRtspPort     { get; set; }
        public string SourceIdentifier      { get; set; } // e.g. "Camera-1"
    }

    public class DeviceInformation
    {
        public string Manufacturer    { get; set; }
        public string Model           { get; set; }
        public string FirmwareVersion { get; set; }
        public string SerialNumber    { get; set; }
        public string HardwareId      { get; set; }
    }

    /// <summary>
    /// Serialized field by field in this order, then the channel count and each channel, then
    /// DeviceInformation. Channels and DeviceInformation must be non-null when sent, as Serialize
    /// reads Channels.Count and the nested fields directly.
    /// </summary>
    public class ServerConfiguration
    {
        public bool                          IsEnabled            { get; set; }
        public string                        ProductVersion       { get; set; }
        public int                           ResourceId           { get; set; } // e.g. 1
        public string                        DeviceName           { get; set; } // e.g. "MyCamera_SD"
        public string                        ListeningAddressIPv4 { get; set; } // network interface IP where onvif daemon will be listen to require
        public int                           ListenPort           { get; set; } // http listen port
        public string                        UserName             { get; set; }
        /// <summary>
        /// Travels in plain form inside the serialized message between the two processes.
        /// </summary>
        public string                        Password             { get; set; }
        public List<DeviceChannelConfiguration> Channels             { get; set; }
        public DeviceInformation             DeviceInformation    { get; set; }
    }

    public class DeviceStatus
    {
        public int ErrorCode { get; set; }
        public string ErrorDescription { get; set; }
    }

    public class ServerManagerConfiguration
    {
        public Dictionary< int, ServerConfiguration > Servers { get; set; }
    }

    public class ChannelParameters
    {
        public VideoParameters MainVideoParameters       { get; set; }
        public VideoParameters SubstreamVideoParameters  { get; set; }
        public AudioParameters AudioParameters           { get; set; }
    }

    /// <summary>
    /// Crosses the wire as its int value, so the numeric order of members must stay fixed; a value
    /// outside the enum is cast through unchanged on read.
    /// </summary>
    public enum EStream
    {
        Unknown,
        Main,
        Substream,

        Mainstream = Main,
        MainStream = Main,
        MAIN = Main,
    }

    public class MotionData
    {
        public int         ChannelId       { get; set; }
        public EStream     Stream          { get; set; }
        public double      Timestamp       { get; set; }
        public bool        MotionPresent   { get; set; }
        /// <summary>
        /// Width and Height describe the grid shape; with a 4 by 3 grid GridData is expected to
        /// hold 12 entries, though nothing here checks that the count matches.
        /// </summary>
        public int         Width           { get; set; } // grid data width
        public int         Height          { get; set; } // grid data height
        /// <summary>
        /// Must be non-null when serialized, because the count is taken from GridData.Count.
        /// </summary>
        public List<byte>  GridData        { get; set; } // motion detection status matrix with elements 0 or 1
    }

    public enum TrackDataType
    {
        Unknown,
        Video,
        Audio,
    }

    /// <summary>
    /// -1 in DateFrom or DateUntil is the default when no date is set, and that value is sent
    /// as-is.
    /// </summary>
    public class TrackData
    {
        public TrackDataType Type      { get; set; }
        public double        DateFrom  { get; set; } = -1;
        public double        DateUntil { get; set; } = -1;
    }

    /// <summary>
    /// Sent as an int, so members must keep their positions; inserting a value would shift every
    /// later status seen by the other process.
    /// </summary>
    public enum RecordingStatusType
    {
        Unknown,
        Initiated,    // The recording object has been created, but no recording data is available yet.
        Recording,    // Recording is ongoing at the moment.
        Stopped,      // Recording stopped, but data is still available.
        Removing,     // Currently removing the recording.
        Removed,      // Recording is removed, data is not available anymore.
        Deleted,      // Recording job location doesn't exist anymore.
        Unknown2,     // unknown value which ONVIF client sets
    }

    /// <summary>
    /// On the wire DateFrom and DateUntil come before Tracks and Status comes last, which differs
    /// from the property order here.
    /// </summary>
    public class RecordingData
    {
        public string                     Id            { get; set; }
        public int                        ChannelId     { get; set; }
        public EStream                    StreamType    { get; set; }
        /// <summary>
        /// Must be non-null when serialized, since Tracks.Count is written unconditionally.
        /// </summary>
        public List<TrackData>            Tracks        { get; set; }
        public double                     DateFrom      { get; set; } = -1;
        public double                     DateUntil     { get; set; } = -1;
        public RecordingStatusType        Status        { get; set; }
    }
}
