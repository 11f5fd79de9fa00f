/*
 * Holds the data model that the configuration UI and the drivers exchange: ONVIF encoder, imaging
 * and edge settings with their option sets, RTSP and video-file channel settings, message handlers
 * and log paging. Settings classes mostly use nullable members, so an unset value stays distinct
 * from zero. Each Options class describes what a device allows, largely as Range<T> bounds and
 * arrays of allowed modes. XPathHelper checks a MessageHandler's XPath conditions against one
 * notification message. A second namespace adds the RTSP and video-file transport configurations
 * handed to the media transport, with cloning and comparison for the RTSP one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;

namespace CYNOTECManagedDevices.Serialization.Data
{
    /// <summary>
    /// Min and Max are plain properties with nothing enforcing Min &lt;= Max; FromValues is the
    /// short way to build a range.
    /// </summary>
    public class Range<T>
    {
        public T Min { get; set; }
        public T Max { get; set; }

        public static Range<T> FromValues(T min, T max) => new Range<T> { Min = min, Max = max };

        /// <summary>
        /// Inclusive at both ends through Comparer&lt;T&gt;.Default: for 1..5, Contains(1) and
        /// Contains(5) are true and Contains(5.1) is false. If Min &gt; Max, no value passes both
        /// tests. For float, NaN orders below every number, so it fails the Min test.
        /// </summary>
        public bool Contains(T value) => Comparer<T>.Default.Compare(value, Min) >= 0 && Comparer<T>.Default.Compare(value, Max) <= 0;
    }

    /// <summary>
    /// Value type with value equality; default(Resolution) is 0x0.
    /// </summary>
    public struct Resolution
    {
        public Resolution(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>
        /// Formats as width, 'x', height: new Resolution(1920, 1080) gives 1920x1080.
        /// </summary>
        public override string ToString() => Width + "x" + Height;

        public static bool operator ==(Resolution a, Resolution b) => a.Width == b.Width && a.Height == b.Height;
        public static bool operator !=(Resolution a, Resolution b) => !(a == b);
        /// <summary>
        /// The pattern match makes a boxed Resolution compare equal, while null or any other type
        /// does not.
        /// </summary>
        public override bool Equals(object obj) => obj is Resolution r && r == this;
        /// <summary>
        /// Multiplication binds tighter than XOR, so this is (Width * 397) ^ Height. Equal
        /// resolutions always get equal hashes, and in an unchecked context an overflowing product
        /// just wraps.
        /// </summary>
        public override int GetHashCode() => Width * 397 ^ Height;
    }

    public enum VideoEncoding { JPEG, MPEG4, H264, H265 }

    public enum VideoProfile { MPV4_SP, MPV4_ASP, H264_Baseline, H264_Main, H264_Extended, H264_High, H264_Main10 }

    /// <summary>
    /// VBR is an alias of Vbr, so both names parse to the same value, and ToString on that value
    /// may return either name.
    /// </summary>
    public enum BitrateMode { Vbr, ConstantBitrate, VBR = Vbr }

    /// <summary>How the RTSP session carries RTP.</summary>
    public enum RtspStreamType
    {
        /// <summary>RTP over UDP, set up by RTSP.</summary>
        RtpUnicast = 0,
        /// <summary>RTP interleaved in the RTSP TCP connection.</summary>
        RtspUnicast = 1,
        /// <summary>RTP over UDP multicast.</summary>
        RtpMulticast = 2,
        /// <summary>RTSP and RTP tunnelled in HTTP.</summary>
        HttpOverRtsp = 3,
        /// <summary>
        /// The names from here down are aliases of the four values above, and parsing any of them
        /// gives that value. For example, Tcp and RtspOverTcp cannot be told apart once parsed, and
        /// ToString may return any name that shares the value.
        /// </summary>
        Udp = RtpUnicast,
        RtspOverUdp = RtpUnicast,
        RtspOverTcpUdp = RtpUnicast,
        Tcp = RtspUnicast,
        Unicast = RtspUnicast,
        RtspOverTcp = RtspUnicast,
        RtpWithRtsp = RtspUnicast,
        Multicast = RtpMulticast,
        MulticastRtpOverUdp = RtpMulticast,
        RtspOverMulticast = RtpMulticast,
    }

    public class VideoFileConfiguration
    {
        public string Path { get; set; }
        public string SubstreamPath { get; set; }
        /// <summary>
        /// Nullable, so an absent delay stays distinct from 0 ms.
        /// </summary>
        public int? DelayMs { get; set; }
        public int? SubstreamDelayMs { get; set; }
    }

    /// <summary>Channel settings of a plain RTSP camera (the name is spelled as the model key is).</summary>
    public class RstpDeviceConfiguration
    {
        public string Path { get; set; }
        public string SubstreamPath { get; set; }
    }

    public class RtspConfiguration
    {
        /// <summary>
        /// Every member is nullable, so a partial configuration can leave any setting at null.
        /// </summary>
        public RtspStreamType? RtspStreamType { get; set; }
        public int? Port { get; set; }
        public bool? UseBasicAuth { get; set; }
        public bool? UsePortForDescribe { get; set; }
        public bool? AddAcceptHeaderForDescribe { get; set; }
        public bool? JpegDimensionOverflow { get; set; }
        public bool? ProcessRtpExtensionData { get; set; }
    }

    /// <summary>
    /// Each Has... flag is paired with a nullable Default... value for the same RTSP setting, and a
    /// default can itself be null.
    /// </summary>
    public class RtspConfigurationOptions
    {
        public List<RtspStreamType> SupportedRtspStreamTypes { get; set; }
        public int? DefaultPort { get; set; }
        public bool HasUsePortForDescribe { get; set; }
        public bool? DefaultUsePortForDescribe { get; set; }
        public bool HasAddAcceptHeaderForDescribe { get; set; }
        public bool? DefaultAddAcceptHeaderForDescribe { get; set; }
        public bool HasJpegDimensionOverflow { get; set; }
        public bool? DefaultJpegDimensionOverflow { get; set; }
        public bool HasProcessRtpExtensionData { get; set; }
        public bool? DefaultProcessRtpExtensionData { get; set; }
    }

    public class EdgeConfiguration
    {
        public int? Port { get; set; }
        public bool? AdjustTime { get; set; }
        public bool? RateControl { get; set; }
        public bool? TrustTimestamp { get; set; }
    }

    public class EdgeConfigurationOptions
    {
        public EdgeConfiguration DefaultEdgeConfiguration { get; set; }
    }

    public class OnvifConfiguration
    {
        public VideoStreamConfiguration MainStreamConfiguration { get; set; }
        public VideoStreamConfiguration SubStreamConfiguration { get; set; }
    }

    public class OnvifConfigurationOptions
    {
        public VideoSourceConfiguration VideoSourceConfiguration { get; set; }
        public OnvifConfiguration DefaultOnvifConfiguration { get; set; }
    }

    public class VideoStreamConfiguration
    {
        public string ProfileToken { get; set; }
        public VideoEncoderConfiguration VideoEncoderConfiguration { get; set; }
    }

    /// <summary>A video source with its media profiles, as the configuration UI shows it.</summary>
    public class VideoSourceConfiguration
    {
        public string Name { get; set; }
        public string Token { get; set; }
        /// <summary>
        /// List order matters. The methods below take the first profile as the main stream and the
        /// second as the sub stream; the overload that takes a token returns the first profile with
        /// a different token. With profiles A, B, C and main token B, that overload returns A, and
        /// all of them return null on a null or too-short list.
        /// </summary>
        public List<ProfileConfiguration> ProfileConfigurations { get; set; }

        /// <summary>The first profile of the source carries the main stream.</summary>
        public string GetMainStreamProfileToken() => ProfileConfigurations?.FirstOrDefault()?.Token;

        /// <summary>The second profile, when there is one, carries the sub stream.</summary>
        public string GetSubStreamProfileToken() => ProfileConfigurations?.Skip(1).FirstOrDefault()?.Token;

        /// <summary>The first profile other than the main stream's.</summary>
        public string GetSubStreamProfileToken(string mainStreamProfileToken) => ProfileConfigurations?.FirstOrDefault(x => x.Token != mainStreamProfileToken)?.Token;
    }

    public class DigitalInput
    {
        public string Token { get; set; }
        public bool IsStateSupported { get; set; }
    }

    public class ProfileConfiguration
    {
        public string Name { get; set; }
        public string Token { get; set; }
        public VideoEncoderConfiguration VideoEncoderConfiguration { get; set; }
        public List<VideoEncoderConfigurationOptions> VideoEncoderConfigurationOptions { get; set; }
    }

    public class VideoEncoderConfiguration
    {
        /// <summary>
        /// All members are nullable; null means the value is not given.
        /// </summary>
        public VideoEncoding? Encoding { get; set; }
        public VideoProfile? Profile { get; set; }
        public Resolution? Resolution { get; set; }
        /// <summary>
        /// The raw value in the device's own scale. With a QualityRange of 0..10, a Quality of 6 is
        /// a NormalizedQuality of 0.6.
        /// </summary>
        public float? Quality { get; set; }
        /// <summary>Quality as a 0..1 fraction of the device's quality range.</summary>
        public float? NormalizedQuality { get; set; }
        public float? GovLength { get; set; }
        public BitrateMode? BitrateMode { get; set; }
        public int? BitrateLimit { get; set; }
        public float? FrameRateLimit { get; set; }
    }

    public class VideoEncoderConfigurationOptions
    {
        public VideoEncoding Encoding { get; set; }
        public List<Resolution> Resolutions { get; set; }
        public List<VideoProfile> Profiles { get; set; }
        /// <summary>
        /// Every range here is float, including BitrateLimitRange, while
        /// VideoEncoderConfiguration.BitrateLimit is int.
        /// </summary>
        public Range<float> QualityRange { get; set; }
        public Range<float> BitrateLimitRange { get; set; }
        public List<BitrateMode> BitrateModes { get; set; }
        public List<float> FrameRateLimits { get; set; }
        public Range<float> GovLengths { get; set; }
    }

    /// <summary>
    /// Explicit values keep Edge at 0 and Rtsp at 1 regardless of member order.
    /// </summary>
    public enum MessageSource { Edge = 0, Rtsp = 1 }

    /// <summary>
    /// Implicit values 0 to 3 in declaration order.
    /// </summary>
    public enum MessageHandlerType { TransactionalData, IntrusionDetection, PassingLineCount, StereoData }

    /// <summary>A user-defined event: when all XPath conditions match a notification message, the rule Uid fires.</summary>
    public class MessageHandler
    {
        public string Uid { get; set; }
        public string Name { get; set; }
        public bool IsEnabled { get; set; }
        public MessageHandlerType Type { get; set; }
        public MessageSource MessageSource { get; set; }
        /// <summary>
        /// Handed to XPathHelper.Match, which returns false for a null or empty list, so a handler
        /// without conditions never matches.
        /// </summary>
        public List<string> Conditions { get; set; }
    }

    public class EventsConfiguration
    {
        public List<MessageHandler> Events { get; set; }
    }

    public class EventsConfigurationOptions
    {
    }

    /// <summary>A notification message collected for the UI's message browser.</summary>
    public class Message
    {
        public int ChannelId { get; set; }
        public MessageSource Source { get; set; }
        public DateTime Time { get; set; }
        public string Xml { get; set; }
    }

    /// <summary>Advanced device settings (JSON under DeviceModelFeature.DeviceOnvif).</summary>
    public class DeviceOnvifConfiguration
    {
        public bool? DisableCache { get; set; }
        public bool? DisablePullPointSubscription { get; set; }
        public bool? PreferVersion1Services { get; set; }
        public int? PullMessageLimit { get; set; }
        public bool? UseLegacyAuthentication { get; set; }
    }

    public class LogRequest
    {
        /// <summary>Entries after this position of the device log; 0 for all.</summary>
        public long TimeStamp { get; set; }
    }

    public class LogResponse
    {
        public long TimeStamp { get; set; }
        public List<string> Entries { get; set; }
    }

    /// <summary>
    /// Member names spell the mode strings in upper case, such as AUTO and MANUAL, and Enum.Parse
    /// compares names case-sensitively unless told to ignore case.
    /// </summary>
    public enum AutoFocusMode { AUTO, MANUAL }
    public enum BacklightCompensationMode { OFF, ON }
    public enum ExposureMode { AUTO, MANUAL }
    public enum ExposurePriority { LowNoise, FrameRate }
    public enum ImageStabilizationMode { OFF, ON, AUTO, Extended }
    public enum IrCutFilterMode { ON, OFF, AUTO }
    public enum WhiteBalanceMode { AUTO, MANUAL }
    public enum WideDynamicMode { OFF, ON }

    /// <summary>
    /// Each edge is a nullable float, with nothing tying Top to Bottom or Left to Right.
    /// </summary>
    public class Rectangle
    {
        public float? Bottom { get; set; }
        public float? Top { get; set; }
        public float? Left { get; set; }
        public float? Right { get; set; }
    }

    public class BacklightCompensation
    {
        public BacklightCompensationMode Mode { get; set; }
        public float? Level { get; set; }
    }

    public class BacklightCompensationOptions
    {
        /// <summary>
        /// An array of allowed modes paired with a Range&lt;float&gt; for the level; Range.Contains
        /// tests a level against it.
        /// </summary>
        public BacklightCompensationMode[] Mode { get; set; }
        public Range<float> Level { get; set; }
    }

    public class Exposure
    {
        public ExposureMode Mode { get; set; }
        public ExposurePriority? Priority { get; set; }
        public Rectangle Window { get; set; }
        public float? MinExposureTime { get; set; }
        public float? MaxExposureTime { get; set; }
        public float? MinGain { get; set; }
        public float? MaxGain { get; set; }
        public float? MinIris { get; set; }
        public float? MaxIris { get; set; }
        public float? ExposureTime { get; set; }
        public float? Gain { get; set; }
        public float? Iris { get; set; }
    }

    /// <summary>
    /// Each Range bounds the same-named member of Exposure, and Mode and Priority list the allowed
    /// choices.
    /// </summary>
    public class ExposureOptions
    {
        public ExposureMode[] Mode { get; set; }
        public ExposurePriority[] Priority { get; set; }
        public Range<float> MinExposureTime { get; set; }
        public Range<float> MaxExposureTime { get; set; }
        public Range<float> MinGain { get; set; }
        public Range<float> MaxGain { get; set; }
        public Range<float> MinIris { get; set; }
        public Range<float> MaxIris { get; set; }
        public Range<float> ExposureTime { get; set; }
        public Range<float> Gain { get; set; }
        public Range<float> Iris { get; set; }
    }

    public class FocusConfiguration
    {
        public AutoFocusMode AutoFocusMode { get; set; }
        /// <summary>
        /// A free-form string array, unlike AutoFocusMode, which is an enum.
        /// </summary>
        public string[] AFMode { get; set; }
        public float? DefaultSpeed { get; set; }
        public float? NearLimit { get; set; }
        public float? FarLimit { get; set; }
    }

    public class FocusOptions
    {
        public AutoFocusMode[] AutoFocusModes { get; set; }
        public string[] AFModes { get; set; }
        public Range<float> DefaultSpeed { get; set; }
        public Range<float> NearLimit { get; set; }
        public Range<float> FarLimit { get; set; }
    }

    public class ImageStabilization
    {
        public ImageStabilizationMode Mode { get; set; }
        public float? Level { get; set; }
    }

    public class ImageStabilizationOptions
    {
        public ImageStabilizationMode[] Mode { get; set; }
        public Range<float> Level { get; set; }
    }

    public class WhiteBalance
    {
        public WhiteBalanceMode Mode { get; set; }
        public float? CrGain { get; set; }
        public float? CbGain { get; set; }
    }

    public class WhiteBalanceOptions
    {
        public WhiteBalanceMode[] Mode { get; set; }
        public Range<float> YrGain { get; set; }
        public Range<float> YbGain { get; set; }
    }

    public class WideDynamicRange
    {
        public WideDynamicMode Mode { get; set; }
        public float? Level { get; set; }
    }

    public class WideDynamicRangeOptions
    {
        public WideDynamicMode[] Mode { get; set; }
        public Range<float> Level { get; set; }
    }

    /// <summary>
    /// Every member is nullable or a reference type, so any subset of the imaging settings can be
    /// left null.
    /// </summary>
    public class ImagingConfiguration
    {
        public BacklightCompensation BacklightCompensation { get; set; }
        public float? Brightness { get; set; }
        public float? ColorSaturation { get; set; }
        public float? Contrast { get; set; }
        public Exposure Exposure { get; set; }
        public FocusConfiguration Focus { get; set; }
        public IrCutFilterMode? IrCutFilter { get; set; }
        public float? Sharpness { get; set; }
        public WideDynamicRange WideDynamicRange { get; set; }
        public WhiteBalance WhiteBalance { get; set; }
        public ImageStabilization ImageStabilization { get; set; }
    }

    /// <summary>
    /// Mirrors ImagingConfiguration member by member, giving ranges or allowed modes where the
    /// configuration holds values. IrCutFilterModes is the only name that differs from its
    /// counterpart.
    /// </summary>
    public class ImagingConfigurationOptions
    {
        public BacklightCompensationOptions BacklightCompensation { get; set; }
        public Range<float> Brightness { get; set; }
        public Range<float> ColorSaturation { get; set; }
        public Range<float> Contrast { get; set; }
        public ExposureOptions Exposure { get; set; }
        public FocusOptions Focus { get; set; }
        public IrCutFilterMode[] IrCutFilterModes { get; set; }
        public Range<float> Sharpness { get; set; }
        public WideDynamicRangeOptions WideDynamicRange { get; set; }
        public WhiteBalanceOptions WhiteBalance { get; set; }
        public ImageStabilizationOptions ImageStabilization { get; set; }
    }

    /// <summary>Evaluates XPath conditions against one notification message.</summary>
    public class XPathHelper
    {
        /// <summary>
        /// Built once per message and reused for every condition passed to Match.
        /// </summary>
        private readonly XPathNavigator _navigator;
        /// <summary>
        /// Resolves the namespace prefixes used in conditions. Evaluate throws XPathException for
        /// invalid syntax or an unknown prefix, and the exception propagates out of Match.
        /// </summary>
        private readonly IXmlNamespaceResolver _resolver;

        /// <summary>
        /// CreateNavigator is the System.Xml.XPath extension on XNode, so a null message throws
        /// here rather than when Match runs.
        /// </summary>
        public XPathHelper(System.Xml.Linq.XNode message, IXmlNamespaceResolver resolver)
        {
            _navigator = message.CreateNavigator();
            _resolver = resolver;
        }

        /// <summary>True when every condition selects a node or evaluates to true; no conditions never match.</summary>
        public bool Match(IEnumerable<string> conditions)
        {
            // The sequence is enumerated twice, here and in the loop, so a lazily built sequence
            // is produced twice.
            if (conditions == null || !conditions.Any()) return false;
            foreach (var condition in conditions)
            {
                // Evaluate returns one of four XPath result kinds: boolean, node set, number or
                // string.
                object result = _navigator.Evaluate(condition, _resolver);
                // Each kind becomes true or false the way XPath's boolean() works: a node set must
                // be non-empty, a number neither 0 nor NaN, and a string non-empty. For example,
                // count(//tt:Data) matches only when at least one node exists.
                bool matched = result is bool b ? b
                    : result is XPathNodeIterator it ? it.Count > 0
                    : result is double d ? d != 0 && !double.IsNaN(d)
                    : result is string s && s.Length > 0;
                // Stops at the first failing condition, so later conditions are never evaluated
                // and cannot throw.
                if (!matched) return false;
            }
            return true;
        }
    }
}

namespace CYNOTECManagedDevices
{
    /// <summary>RTP transport as the server's media transport names it.</summary>
    public enum RtpMode { Unicast = 0, WithRtsp = 1, Multicast = 2 }

    /// <summary>
    /// DigestAuth and JpegDimensionOverflow are aliases of UseHTTPAuthentication and OverflowSize
    /// and test the same bits. Options combine, e.g. BasicAuth | UsePortForDescribe = 0x06.
    /// </summary>
    [Flags]
    public enum RtspOption
    {
        None = 0,
        UseHTTPAuthentication = 0x01,
        DigestAuth = UseHTTPAuthentication,
        BasicAuth = 0x02,
        UsePortForDescribe = 0x04,
        AddAcceptHeaderForDescribe = 0x08,
        OverflowSize = 0x10,
        JpegDimensionOverflow = OverflowSize,
        ProcessRtpExtensionData = 0x20,
    }

    /// <summary>RTSP stream settings the server's media transport opens (main, sub and audio-back streams).</summary>
    public class TransportConfigRtsp : ITransportConfiguration
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string Path { get; set; }
        public string SubstreamHost { get; set; }
        public int SubstreamPort { get; set; }
        public string SubstreamPath { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public RtpMode RtpMode { get; set; }
        public RtspOption RtspOptions { get; set; }
        public bool AudioEnabled { get; set; }
        public bool AudioOutputEnabled { get; set; }
        public string AudioOutputHost { get; set; }
        public int AudioOutputPort { get; set; }
        public string AudioOutputPath { get; set; }
        public RtpMode AudioOutputRtpMode { get; set; }
        public bool MetaStreamEnabled { get; set; }
        public bool MetaStreamRelayEnabled { get; set; }
        /// <summary>
        /// The only member that is a mutable reference object, which is why Clone copies it
        /// separately.
        /// </summary>
        public EdgeReplayConfig EdgeReplayConfig { get; set; }

        public TransportConfigRtsp Clone()
        {
            // MemberwiseClone copies every field shallowly, and the strings can be shared because
            // they are immutable.
            var clone = (TransportConfigRtsp)MemberwiseClone();
            // Without this, the clone and the original would share one EdgeReplayConfig, so
            // changing AdjustTime on one would change it on the other. The cast is needed because
            // EdgeReplayConfig.Clone returns object.
            clone.EdgeReplayConfig = EdgeReplayConfig == null ? null : (EdgeReplayConfig)EdgeReplayConfig.Clone();
            return clone;
        }

        public static bool AreEqual(TransportConfigRtsp a, TransportConfigRtsp b)
        {
            // Also treats two nulls as equal.
            if (ReferenceEquals(a, b)) return true;
            if (a == null || b == null) return false;
            // Compares serialized text, so two configurations are equal exactly when
            // Serializer.Default writes the same string for both. A member the serializer leaves
            // out cannot affect the result.
            return CYNOTECManagedDevices.Serialization.Serializer.Default.Serialize(a) == CYNOTECManagedDevices.Serialization.Serializer.Default.Serialize(b);
        }
    }

    public class EdgeReplayConfig
    {
        public bool AdjustTime { get; set; }
        public bool RateControl { get; set; }
        public bool TrustTimestamp { get; set; }

        /// <summary>
        /// All three fields are bool, so this shallow copy is already a full copy.
        /// </summary>
        public object Clone() => MemberwiseClone();
    }

    public class TransportConfigVideoFile : ITransportConfiguration
    {
        public string Path { get; set; }
        public string SubstreamPath { get; set; }
        public bool Audio { get; set; }
        /// <summary>
        /// Non-nullable, unlike VideoFileConfiguration's int? delays, so an unset delay reads as 0
        /// here.
        /// </summary>
        public int DelayMs { get; set; }
        public int SubstreamDelayMs { get; set; }
    }
}
