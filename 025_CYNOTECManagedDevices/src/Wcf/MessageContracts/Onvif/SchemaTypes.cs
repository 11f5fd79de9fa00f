// ONVIF schema types (tt:, tds:, trt:, tev:, wsnt: and the other schemas the services use) with the element,
// attribute and type names and namespaces of the ONVIF and OASIS WS-Notification schemas. Only the members
// that this library reads or sets are declared; XmlSerializer skips the rest of what a device sends.
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Wcf.MessageContracts.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class IntRange
    {
        /// <summary>
        /// Min and Max are int child elements in the tt namespace. They have no Specified flag to
        /// leave them out. An element missing on read leaves the property at 0, and text with a
        /// fraction such as 1.5 cannot be parsed into an int. The same type bounds frame rates, GOP
        /// lengths, quality and bitrates below.
        /// </summary>
        [XmlElement()] public int Min { get; set; }
        [XmlElement()] public int Max { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class FloatRange
    {
        /// <summary>
        /// Float counterpart of IntRange, used for PTZ axes, imaging limits and version-2 encoder
        /// quality. Min -1 and Max 1 read back as -1f and 1f, and an absent element leaves 0.
        /// </summary>
        [XmlElement()] public float Min { get; set; }
        [XmlElement()] public float Max { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class VideoResolution
    {
        /// <summary>
        /// Width and Height become child elements named after the properties. A missing element
        /// reads as 0, so the value alone does not show whether a zero size was sent or nothing was
        /// sent.
        /// </summary>
        [XmlElement()] public int Width { get; set; }
        [XmlElement()] public int Height { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class VideoResolution2
    {
        /// <summary>
        /// Same two-int shape as VideoResolution but a separate XML type, used by
        /// VideoEncoder2Configuration and its options. A VideoResolution cannot be assigned where
        /// this type is expected.
        /// </summary>
        [XmlElement()] public int Width { get; set; }
        [XmlElement()] public int Height { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Vector2D
    {
        /// <summary>
        /// The coordinates travel as unqualified attributes, for example x="0.5" y="-0.25", not as
        /// child elements. space is a string attribute, and a null string writes no space
        /// attribute.
        /// </summary>
        [XmlAttribute] public float x { get; set; }
        [XmlAttribute] public float y { get; set; }
        [XmlAttribute] public string space { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Vector1D
    {
        /// <summary>
        /// One-axis variant used for Zoom: a float x plus an optional space string, both written as
        /// unqualified attributes.
        /// </summary>
        [XmlAttribute] public float x { get; set; }
        [XmlAttribute] public string space { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PTZVector
    {
        /// <summary>
        /// PanTilt carries the two-axis part and Zoom the one-axis part. Either may be null, and a
        /// null member writes no element, so a request can carry pan/tilt without zoom.
        /// </summary>
        [XmlElement()] public Vector2D PanTilt { get; set; }
        [XmlElement()] public Vector1D Zoom { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PTZSpeed
    {
        /// <summary>
        /// Same PanTilt and Zoom layout as PTZVector under its own XML type name. PTZConfiguration
        /// uses it for DefaultPTZSpeed.
        /// </summary>
        [XmlElement()] public Vector2D PanTilt { get; set; }
        [XmlElement()] public Vector1D Zoom { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Rectangle
    {
        /// <summary>
        /// Each edge is a float attribute paired with a Specified flag. XmlSerializer writes bottom
        /// only while bottomSpecified is true, and sets the flag when the attribute is present on
        /// read. For example, bottom = 0.5f with the flag left false sends no bottom attribute at
        /// all.
        /// </summary>
        [XmlAttribute] public float bottom { get; set; }
        [XmlIgnore] public bool bottomSpecified { get; set; }
        [XmlAttribute] public float top { get; set; }
        [XmlIgnore] public bool topSpecified { get; set; }
        [XmlAttribute] public float right { get; set; }
        [XmlIgnore] public bool rightSpecified { get; set; }
        [XmlAttribute] public float left { get; set; }
        [XmlIgnore] public bool leftSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ConfigurationEntity
    {
        /// <summary>
        /// Base of the media configuration classes such as VideoSourceConfiguration,
        /// PTZConfiguration and MetadataConfiguration. XmlSerializer writes the base members Name
        /// and UseCount before the child elements a derived class adds. UseCount has no Specified
        /// flag and reads 0 when the element is missing.
        /// </summary>
        [XmlElement()] public string Name { get; set; }
        [XmlElement()] public int UseCount { get; set; }
        /// <summary>
        /// token is an unqualified attribute on the configuration element, not a child element. A
        /// null token writes no attribute.
        /// </summary>
        [XmlAttribute] public string token { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class DeviceEntity
    {
        /// <summary>
        /// Supplies the unqualified token attribute to the classes below that derive from it:
        /// VideoSource, AudioSource, AudioOutput, PTZNode, RelayOutput, DigitalInput,
        /// NetworkInterface and DigitalOutput.
        /// </summary>
        [XmlAttribute] public string token { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class VideoSource : DeviceEntity
    {
        /// <summary>
        /// Framerate is a float element, so 29.97 parses as is. Resolution is a nested
        /// VideoResolution and writes no element when null.
        /// </summary>
        [XmlElement()] public float Framerate { get; set; }
        [XmlElement()] public VideoResolution Resolution { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AudioSource : DeviceEntity
    {
        /// <summary>
        /// Channels is the only member added to the inherited token. It is a plain int that reads 0
        /// when the element is missing.
        /// </summary>
        [XmlElement()] public int Channels { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AudioOutput : DeviceEntity
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class VideoSourceConfiguration : ConfigurationEntity
    {
        /// <summary>
        /// SourceToken is plain text, not checked here against any VideoSource token. Bounds nests
        /// an IntRectangle. Both follow the inherited Name and UseCount elements.
        /// </summary>
        [XmlElement()] public string SourceToken { get; set; }
        [XmlElement()] public IntRectangle Bounds { get; set; }
        /// <summary>
        /// ViewMode is an optional unqualified string attribute on the same element that carries
        /// token. A null value omits it.
        /// </summary>
        [XmlAttribute] public string ViewMode { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class IntRectangle
    {
        /// <summary>
        /// All four ints are attributes of one element, for example x="0" y="0" width="1920"
        /// height="1080". None has a Specified flag, and a missing attribute reads as 0.
        /// </summary>
        [XmlAttribute] public int x { get; set; }
        [XmlAttribute] public int y { get; set; }
        [XmlAttribute] public int width { get; set; }
        [XmlAttribute] public int height { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AudioSourceConfiguration : ConfigurationEntity
    {
        /// <summary>
        /// SourceToken is the only element added to the inherited Name, UseCount and token.
        /// </summary>
        [XmlElement()] public string SourceToken { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class IPAddress
    {
        /// <summary>
        /// Type comes first, then IPv4Address and IPv6Address as plain strings. The addresses are
        /// not parsed, and a null one writes no element.
        /// </summary>
        [XmlElement()] public IPType Type { get; set; }
        [XmlElement()] public string IPv4Address { get; set; }
        [XmlElement()] public string IPv6Address { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class MulticastConfiguration
    {
        /// <summary>
        /// Port, TTL and AutoStart are value types without Specified flags, so a missing element
        /// reads as 0 or false. Address nests an IPAddress and is omitted when null.
        /// </summary>
        [XmlElement()] public IPAddress Address { get; set; }
        [XmlElement()] public int Port { get; set; }
        [XmlElement()] public int TTL { get; set; }
        [XmlElement()] public bool AutoStart { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class VideoRateControl
    {
        /// <summary>
        /// Three int limits written as child elements of RateControl in VideoEncoderConfiguration.
        /// FrameRateLimit 25 and BitrateLimit 4096 become
        /// &lt;FrameRateLimit&gt;25&lt;/FrameRateLimit&gt; and
        /// &lt;BitrateLimit&gt;4096&lt;/BitrateLimit&gt;.
        /// </summary>
        [XmlElement()] public int FrameRateLimit { get; set; }
        [XmlElement()] public int EncodingInterval { get; set; }
        [XmlElement()] public int BitrateLimit { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Mpeg4Configuration
    {
        /// <summary>
        /// GovLength is an int element placed before the profile element. A missing GovLength reads
        /// as 0.
        /// </summary>
        [XmlElement()] public int GovLength { get; set; }
        [XmlElement()] public Mpeg4Profile Mpeg4Profile { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class H264Configuration
    {
        /// <summary>
        /// Same layout as Mpeg4Configuration, with the H.264 profile element in place of the MPEG-4
        /// one.
        /// </summary>
        [XmlElement()] public int GovLength { get; set; }
        [XmlElement()] public H264Profile H264Profile { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class VideoEncoderConfiguration : ConfigurationEntity
    {
        /// <summary>
        /// Encoding stands beside the codec-specific MPEG4 and H264 children. A null child writes
        /// no element, so only the block in use needs to be set.
        /// </summary>
        [XmlElement()] public VideoEncoding Encoding { get; set; }
        [XmlElement()] public VideoResolution Resolution { get; set; }
        [XmlElement()] public float Quality { get; set; }
        [XmlElement()] public VideoRateControl RateControl { get; set; }
        [XmlElement()] public Mpeg4Configuration MPEG4 { get; set; }
        [XmlElement()] public H264Configuration H264 { get; set; }
        [XmlElement()] public MulticastConfiguration Multicast { get; set; }
        /// <summary>
        /// DataType duration on a string keeps an xs:duration such as PT60S as raw text. It is not
        /// converted to TimeSpan, so callers parse it themselves.
        /// </summary>
        [XmlElement(DataType = "duration")] public string SessionTimeout { get; set; }
        /// <summary>
        /// Any collects child elements that match none of the named members, such as an extension
        /// element from a device. If the same object is serialized again, they are written back.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Any { get; set; }
        /// <summary>
        /// GuaranteedFrameRate is written only while GuaranteedFrameRateSpecified is true. After a
        /// read, the flag tells an explicit false apart from a missing attribute.
        /// </summary>
        [XmlAttribute] public bool GuaranteedFrameRate { get; set; }
        [XmlIgnore] public bool GuaranteedFrameRateSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class VideoRateControl2
    {
        /// <summary>
        /// Unlike VideoRateControl, FrameRateLimit here is a float, so a value like 12.5 parses.
        /// BitrateLimit stays an int.
        /// </summary>
        [XmlElement()] public float FrameRateLimit { get; set; }
        [XmlElement()] public int BitrateLimit { get; set; }
        /// <summary>
        /// ConstantBitRate is an attribute that is written only while ConstantBitRateSpecified is
        /// set.
        /// </summary>
        [XmlAttribute] public bool ConstantBitRate { get; set; }
        [XmlIgnore] public bool ConstantBitRateSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class VideoEncoder2Configuration : ConfigurationEntity
    {
        /// <summary>
        /// Encoding is a string here, whereas VideoEncoderConfiguration types it as VideoEncoding.
        /// Any encoding name is carried as text without a value check in this class.
        /// </summary>
        [XmlElement()] public string Encoding { get; set; }
        [XmlElement()] public VideoResolution2 Resolution { get; set; }
        [XmlElement()] public VideoRateControl2 RateControl { get; set; }
        [XmlElement()] public MulticastConfiguration Multicast { get; set; }
        [XmlElement()] public float Quality { get; set; }
        [XmlAnyElement] public XmlElement[] Any { get; set; }
        /// <summary>
        /// GovLength is an int attribute with GovLengthSpecified, and Profile is a string
        /// attribute, not a child element. GovLength = 30 with the flag set writes GovLength="30"
        /// on the configuration element itself.
        /// </summary>
        [XmlAttribute] public int GovLength { get; set; }
        [XmlIgnore] public bool GovLengthSpecified { get; set; }
        [XmlAttribute] public string Profile { get; set; }
        [XmlAttribute] public bool GuaranteedFrameRate { get; set; }
        [XmlIgnore] public bool GuaranteedFrameRateSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class JpegOptions
    {
        /// <summary>
        /// Without a wrapper element, each VideoResolution is its own repeated ResolutionsAvailable
        /// sibling. Three such elements read into a three-item array, and none leaves the array
        /// null.
        /// </summary>
        [XmlElement("ResolutionsAvailable")] public VideoResolution[] ResolutionsAvailable { get; set; }
        [XmlElement()] public IntRange FrameRateRange { get; set; }
        [XmlElement()] public IntRange EncodingIntervalRange { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Mpeg4Options
    {
        /// <summary>
        /// Repeats the JPEG layout and adds GovLengthRange plus a flat list of
        /// Mpeg4ProfilesSupported elements, one per supported profile.
        /// </summary>
        [XmlElement("ResolutionsAvailable")] public VideoResolution[] ResolutionsAvailable { get; set; }
        [XmlElement()] public IntRange GovLengthRange { get; set; }
        [XmlElement()] public IntRange FrameRateRange { get; set; }
        [XmlElement()] public IntRange EncodingIntervalRange { get; set; }
        [XmlElement("Mpeg4ProfilesSupported")] public Mpeg4Profile[] Mpeg4ProfilesSupported { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class H264Options
    {
        /// <summary>
        /// Mirrors Mpeg4Options, with H264ProfilesSupported as the repeated profile list.
        /// </summary>
        [XmlElement("ResolutionsAvailable")] public VideoResolution[] ResolutionsAvailable { get; set; }
        [XmlElement()] public IntRange GovLengthRange { get; set; }
        [XmlElement()] public IntRange FrameRateRange { get; set; }
        [XmlElement()] public IntRange EncodingIntervalRange { get; set; }
        [XmlElement("H264ProfilesSupported")] public H264Profile[] H264ProfilesSupported { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class JpegOptions2 : JpegOptions
    {
        /// <summary>
        /// Derives from JpegOptions, so the inherited ResolutionsAvailable, FrameRateRange and
        /// EncodingIntervalRange elements are written before the added BitrateRange.
        /// </summary>
        [XmlElement()] public IntRange BitrateRange { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Mpeg4Options2 : Mpeg4Options
    {
        /// <summary>
        /// Same pattern as JpegOptions2: the MPEG-4 options plus a trailing BitrateRange.
        /// </summary>
        [XmlElement()] public IntRange BitrateRange { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class H264Options2 : H264Options
    {
        /// <summary>
        /// Same pattern again for H.264: the base H264Options members plus BitrateRange.
        /// </summary>
        [XmlElement()] public IntRange BitrateRange { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class VideoEncoderOptionsExtension
    {
        /// <summary>
        /// Any is declared first, but it still receives only the children that JPEG, MPEG4 and H264
        /// do not match. Those three use the bitrate-extended option types.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Any { get; set; }
        [XmlElement()] public JpegOptions2 JPEG { get; set; }
        [XmlElement()] public Mpeg4Options2 MPEG4 { get; set; }
        [XmlElement()] public H264Options2 H264 { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class VideoEncoderConfigurationOptions
    {
        /// <summary>
        /// QualityRange is an IntRange here, so only whole-number quality bounds parse; the
        /// version-2 options use FloatRange. Extension nests the bitrate-aware option sets.
        /// </summary>
        [XmlElement()] public IntRange QualityRange { get; set; }
        [XmlElement()] public JpegOptions JPEG { get; set; }
        [XmlElement()] public Mpeg4Options MPEG4 { get; set; }
        [XmlElement()] public H264Options H264 { get; set; }
        [XmlElement()] public VideoEncoderOptionsExtension Extension { get; set; }
        /// <summary>
        /// GuaranteedFrameRateSupported follows the Specified pattern. An absent attribute leaves
        /// both it and its flag false.
        /// </summary>
        [XmlAttribute] public bool GuaranteedFrameRateSupported { get; set; }
        [XmlIgnore] public bool GuaranteedFrameRateSupportedSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class VideoEncoder2ConfigurationOptions
    {
        /// <summary>
        /// QualityRange is a FloatRange, and ResolutionsAvailable is a flat repeated list of
        /// VideoResolution2 elements.
        /// </summary>
        [XmlElement()] public FloatRange QualityRange { get; set; }
        [XmlElement("ResolutionsAvailable")] public VideoResolution2[] ResolutionsAvailable { get; set; }
        [XmlElement()] public IntRange BitrateRange { get; set; }
        [XmlAnyElement] public XmlElement[] Any { get; set; }
        /// <summary>
        /// These array attributes use XmlSerializer's list form, with space-separated values inside
        /// one attribute. GovLengthRange="1 300" reads as int[] {1, 300}, and
        /// FrameRatesSupported="30 25 15" reads as three floats.
        /// </summary>
        [XmlAttribute] public int[] GovLengthRange { get; set; }
        [XmlAttribute] public float[] FrameRatesSupported { get; set; }
        /// <summary>
        /// ProfilesSupported also splits its attribute text on spaces, one string per token.
        /// </summary>
        [XmlAttribute] public string[] ProfilesSupported { get; set; }
        /// <summary>
        /// ConstantBitRateSupported and GuaranteedFrameRateSupported each have a Specified flag
        /// that records whether the attribute was present.
        /// </summary>
        [XmlAttribute] public bool ConstantBitRateSupported { get; set; }
        [XmlIgnore] public bool ConstantBitRateSupportedSpecified { get; set; }
        [XmlAttribute] public bool GuaranteedFrameRateSupported { get; set; }
        [XmlIgnore] public bool GuaranteedFrameRateSupportedSpecified { get; set; }
        /// <summary>
        /// XmlText puts character data that sits directly inside the options element, not inside a
        /// child, into Encoding.
        /// </summary>
        [XmlText] public string Encoding { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AudioEncoderConfiguration : ConfigurationEntity
    {
        /// <summary>
        /// Any is listed first yet receives only unmatched children. Encoding, Bitrate and
        /// SampleRate are typed elements, and SessionTimeout keeps its xs:duration as text.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Any { get; set; }
        [XmlElement()] public AudioEncoding Encoding { get; set; }
        [XmlElement()] public int Bitrate { get; set; }
        [XmlElement()] public int SampleRate { get; set; }
        [XmlElement()] public MulticastConfiguration Multicast { get; set; }
        [XmlElement(DataType = "duration")] public string SessionTimeout { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AudioEncoder2Configuration : ConfigurationEntity
    {
        /// <summary>
        /// Version-2 audio encoder settings with Encoding as a string. Bitrate and SampleRate read
        /// as 0 when absent, and unmatched children go to Any.
        /// </summary>
        [XmlElement()] public string Encoding { get; set; }
        [XmlElement()] public MulticastConfiguration Multicast { get; set; }
        [XmlElement()] public int Bitrate { get; set; }
        [XmlElement()] public int SampleRate { get; set; }
        [XmlAnyElement] public XmlElement[] Any { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AudioEncoderConfigurationOption
    {
        [XmlElement()] public AudioEncoding Encoding { get; set; }
        /// <summary>
        /// XmlArray plus XmlArrayItem gives a wrapper element.
        /// &lt;BitrateList&gt;&lt;Items&gt;64&lt;/Items&gt;&lt;Items&gt;128&lt;/Items&gt;&lt;/BitrateList&gt;
        /// reads as int[] {64, 128}. A missing wrapper leaves null, and a null array writes no
        /// wrapper.
        /// </summary>
        [XmlArray("BitrateList")] [XmlArrayItem("Items")] public int[] BitrateList { get; set; }
        [XmlArray("SampleRateList")] [XmlArrayItem("Items")] public int[] SampleRateList { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class IntList
    {
        /// <summary>
        /// Produces the same XML as the wrapped lists above, but as a type of its own.
        /// &lt;Bitrate&gt;&lt;Items&gt;64&lt;/Items&gt;&lt;/Bitrate&gt; yields an IntList whose
        /// Items holds 64.
        /// </summary>
        [XmlElement("Items")] public int[] Items { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AudioEncoderConfigurationOptions
    {
        /// <summary>
        /// Options repeats without a wrapper, one AudioEncoderConfigurationOption element per
        /// entry.
        /// </summary>
        [XmlElement("Options")] public AudioEncoderConfigurationOption[] Options { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AudioEncoder2ConfigurationOptions
    {
        /// <summary>
        /// Uses the same wrapped BitrateList and SampleRateList layout as
        /// AudioEncoderConfigurationOption. Encoding is a string, and unmatched children are kept
        /// in Any.
        /// </summary>
        [XmlElement()] public string Encoding { get; set; }
        [XmlArray("BitrateList")] [XmlArrayItem("Items")] public int[] BitrateList { get; set; }
        [XmlArray("SampleRateList")] [XmlArrayItem("Items")] public int[] SampleRateList { get; set; }
        [XmlAnyElement] public XmlElement[] Any { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AudioOutputConfiguration : ConfigurationEntity
    {
        /// <summary>
        /// OutputToken and SendPrimacy are string elements. OutputLevel is an int that reads 0 when
        /// missing.
        /// </summary>
        [XmlElement()] public string OutputToken { get; set; }
        [XmlElement()] public string SendPrimacy { get; set; }
        [XmlElement()] public int OutputLevel { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AudioOutputConfigurationOptions
    {
        /// <summary>
        /// OutputTokensAvailable and SendPrimacyOptions are flat repeated string elements.
        /// OutputLevelRange is an IntRange.
        /// </summary>
        [XmlElement("OutputTokensAvailable")] public string[] OutputTokensAvailable { get; set; }
        [XmlElement("SendPrimacyOptions")] public string[] SendPrimacyOptions { get; set; }
        [XmlElement()] public IntRange OutputLevelRange { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AudioDecoderConfiguration : ConfigurationEntity
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class G711DecOptions
    {
        /// <summary>
        /// Both members are IntList, so each value sits in an Items child of the Bitrate or
        /// SampleRateRange element.
        /// </summary>
        [XmlElement()] public IntList Bitrate { get; set; }
        [XmlElement()] public IntList SampleRateRange { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AudioDecoderConfigurationOptions
    {
        /// <summary>
        /// All three members share the G711DecOptions shape. Each reads only from the element with
        /// its own property name; for example, only an AACDecOptions element fills AACDecOptions.
        /// </summary>
        [XmlElement()] public G711DecOptions AACDecOptions { get; set; }
        [XmlElement()] public G711DecOptions G711DecOptions { get; set; }
        [XmlElement()] public G711DecOptions G726DecOptions { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PTZConfiguration : ConfigurationEntity
    {
        /// <summary>
        /// NodeToken and the default-space members are plain string elements.
        /// </summary>
        [XmlElement()] public string NodeToken { get; set; }
        [XmlElement()] public string DefaultAbsolutePantTiltPositionSpace { get; set; }
        [XmlElement()] public string DefaultAbsoluteZoomPositionSpace { get; set; }
        [XmlElement()] public string DefaultRelativePanTiltTranslationSpace { get; set; }
        [XmlElement()] public string DefaultRelativeZoomTranslationSpace { get; set; }
        [XmlElement()] public string DefaultContinuousPanTiltVelocitySpace { get; set; }
        [XmlElement()] public string DefaultContinuousZoomVelocitySpace { get; set; }
        [XmlElement()] public PTZSpeed DefaultPTZSpeed { get; set; }
        /// <summary>
        /// DefaultPTZTimeout keeps its xs:duration as text. PanTiltLimits and ZoomLimits write
        /// nothing when null.
        /// </summary>
        [XmlElement(DataType = "duration")] public string DefaultPTZTimeout { get; set; }
        [XmlElement()] public PanTiltLimits PanTiltLimits { get; set; }
        [XmlElement()] public ZoomLimits ZoomLimits { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Space2DDescription
    {
        /// <summary>
        /// URI is a string element. XRange and YRange hold the float bounds of each axis, such as
        /// -1 to 1.
        /// </summary>
        [XmlElement()] public string URI { get; set; }
        [XmlElement()] public FloatRange XRange { get; set; }
        [XmlElement()] public FloatRange YRange { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Space1DDescription
    {
        /// <summary>
        /// One-axis form of Space2DDescription, with only XRange.
        /// </summary>
        [XmlElement()] public string URI { get; set; }
        [XmlElement()] public FloatRange XRange { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PanTiltLimits
    {
        /// <summary>
        /// Range nests a Space2DDescription whose axis ranges carry the pan/tilt limits.
        /// </summary>
        [XmlElement()] public Space2DDescription Range { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ZoomLimits
    {
        /// <summary>
        /// Range nests a Space1DDescription with the zoom limits.
        /// </summary>
        [XmlElement()] public Space1DDescription Range { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PTZSpaces
    {
        /// <summary>
        /// Each space kind is a flat repeated element, so a node that lists two absolute pan/tilt
        /// spaces reads into a two-item array. PanTiltSpeedSpace is typed as a one-axis
        /// description.
        /// </summary>
        [XmlElement("AbsolutePanTiltPositionSpace")] public Space2DDescription[] AbsolutePanTiltPositionSpace { get; set; }
        [XmlElement("AbsoluteZoomPositionSpace")] public Space1DDescription[] AbsoluteZoomPositionSpace { get; set; }
        [XmlElement("RelativePanTiltTranslationSpace")] public Space2DDescription[] RelativePanTiltTranslationSpace { get; set; }
        [XmlElement("RelativeZoomTranslationSpace")] public Space1DDescription[] RelativeZoomTranslationSpace { get; set; }
        [XmlElement("ContinuousPanTiltVelocitySpace")] public Space2DDescription[] ContinuousPanTiltVelocitySpace { get; set; }
        [XmlElement("ContinuousZoomVelocitySpace")] public Space1DDescription[] ContinuousZoomVelocitySpace { get; set; }
        [XmlElement("PanTiltSpeedSpace")] public Space1DDescription[] PanTiltSpeedSpace { get; set; }
        [XmlElement("ZoomSpeedSpace")] public Space1DDescription[] ZoomSpeedSpace { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PTZConfigurationOptions
    {
        /// <summary>
        /// Spaces is a PTZSpaces set. PTZTimeout is a DurationRange whose bounds are duration
        /// strings.
        /// </summary>
        [XmlElement()] public PTZSpaces Spaces { get; set; }
        [XmlElement()] public DurationRange PTZTimeout { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class DurationRange
    {
        /// <summary>
        /// Both bounds stay xs:duration text, for example PT1S and PT60S. Comparing them needs the
        /// caller to parse them first.
        /// </summary>
        [XmlElement(DataType = "duration")] public string Min { get; set; }
        [XmlElement(DataType = "duration")] public string Max { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PTZNode : DeviceEntity
    {
        /// <summary>
        /// Adds to the inherited token. MaximumNumberOfPresets and HomeSupported read 0 and false
        /// when missing, and AuxiliaryCommands is a flat list of strings.
        /// </summary>
        [XmlElement()] public string Name { get; set; }
        [XmlElement()] public PTZSpaces SupportedPTZSpaces { get; set; }
        [XmlElement()] public int MaximumNumberOfPresets { get; set; }
        [XmlElement()] public bool HomeSupported { get; set; }
        [XmlElement("AuxiliaryCommands")] public string[] AuxiliaryCommands { get; set; }
        /// <summary>
        /// FixedHomePosition is an attribute that is written only while FixedHomePositionSpecified
        /// is true.
        /// </summary>
        [XmlAttribute] public bool FixedHomePosition { get; set; }
        [XmlIgnore] public bool FixedHomePositionSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PTZPreset
    {
        /// <summary>
        /// Name and PTZPosition are elements and token is an attribute. A preset element without a
        /// position leaves PTZPosition null.
        /// </summary>
        [XmlElement()] public string Name { get; set; }
        [XmlElement()] public PTZVector PTZPosition { get; set; }
        [XmlAttribute] public string token { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PTZMoveStatus
    {
        /// <summary>
        /// PanTilt and Zoom each carry their own MoveStatus element.
        /// </summary>
        [XmlElement()] public MoveStatus PanTilt { get; set; }
        [XmlElement()] public MoveStatus Zoom { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PTZStatus
    {
        /// <summary>
        /// Position reuses PTZVector, and Error is a plain string. UtcTime is a System.DateTime
        /// parsed from xs:dateTime text and has no Specified flag, so a missing element leaves its
        /// default value.
        /// </summary>
        [XmlElement()] public PTZVector Position { get; set; }
        [XmlElement()] public PTZMoveStatus MoveStatus { get; set; }
        [XmlElement()] public string Error { get; set; }
        [XmlElement()] public DateTime UtcTime { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class MetadataConfiguration : ConfigurationEntity
    {
        /// <summary>
        /// Analytics reads false when the element is missing. SessionTimeout is kept as duration
        /// text, and Multicast is omitted when null.
        /// </summary>
        [XmlElement()] public bool Analytics { get; set; }
        [XmlElement()] public MulticastConfiguration Multicast { get; set; }
        [XmlElement(DataType = "duration")] public string SessionTimeout { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class VideoAnalyticsConfiguration : ConfigurationEntity
    {
        /// <summary>
        /// Both engine configurations hold lists of Config entries.
        /// </summary>
        [XmlElement()] public AnalyticsEngineConfiguration AnalyticsEngineConfiguration { get; set; }
        [XmlElement()] public RuleEngineConfiguration RuleEngineConfiguration { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AnalyticsEngineConfiguration
    {
        /// <summary>
        /// Each AnalyticsModule element becomes one Config in the array, with no wrapper element.
        /// </summary>
        [XmlElement("AnalyticsModule")] public Config[] AnalyticsModule { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class RuleEngineConfiguration
    {
        /// <summary>
        /// Each Rule element becomes one Config entry, laid out the same way as AnalyticsModule.
        /// </summary>
        [XmlElement("Rule")] public Config[] Rule { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ItemList
    {
        /// <summary>
        /// SimpleItem and ElementItem are flat repeated lists. An ItemList with two SimpleItem
        /// elements and no ElementItem gives a two-item SimpleItem array and a null ElementItem.
        /// </summary>
        [XmlElement("SimpleItem")] public ItemListSimpleItem[] SimpleItem { get; set; }
        [XmlElement("ElementItem")] public ItemListElementItem[] ElementItem { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ItemListSimpleItem
    {
        /// <summary>
        /// Name and Value are both unqualified string attributes. Name="State" Value="true" keeps
        /// the text "true", so callers convert values themselves.
        /// </summary>
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string Value { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ItemListElementItem
    {
        /// <summary>
        /// Any holds the single child element of the item as a raw XmlElement, and Name is an
        /// attribute.
        /// </summary>
        [XmlAnyElement] public XmlElement Any { get; set; }
        [XmlAttribute] public string Name { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Config
    {
        /// <summary>
        /// Parameters is an ItemList. Type is an XmlQualifiedName, so an attribute like
        /// Type="tt:Name" is read with its prefix resolved against the namespaces in scope.
        /// </summary>
        [XmlElement()] public ItemList Parameters { get; set; }
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public System.Xml.XmlQualifiedName Type { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ItemListDescription
    {
        /// <summary>
        /// Describes item names and types rather than values. Both lists are flat repeated
        /// elements.
        /// </summary>
        [XmlElement("SimpleItemDescription")] public ItemListDescriptionSimpleItemDescription[] SimpleItemDescription { get; set; }
        [XmlElement("ElementItemDescription")] public ItemListDescriptionElementItemDescription[] ElementItemDescription { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ItemListDescriptionSimpleItemDescription
    {
        /// <summary>
        /// Type is again a qualified-name attribute, resolved to a namespace and local name on
        /// read.
        /// </summary>
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public System.Xml.XmlQualifiedName Type { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ItemListDescriptionElementItemDescription
    {
        [XmlAttribute] public string Name { get; set; }
        /// <summary>
        /// Same Name and qualified Type attributes as the simple-item description, used for element
        /// items.
        /// </summary>
        [XmlAttribute] public System.Xml.XmlQualifiedName Type { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ConfigDescriptionMessages : MessageDescription
    {
        /// <summary>
        /// Derives from MessageDescription, so Source, Key, Data and Extension are written before
        /// ParentTopic.
        /// </summary>
        [XmlElement()] public string ParentTopic { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class MessageDescription
    {
        /// <summary>
        /// Source, Key and Data each hold an ItemListDescription describing the items in that part
        /// of a tt:Message.
        /// </summary>
        [XmlElement()] public ItemListDescription Source { get; set; }
        [XmlElement()] public ItemListDescription Key { get; set; }
        [XmlElement()] public ItemListDescription Data { get; set; }
        [XmlElement()] public MessageDescriptionExtension Extension { get; set; }
        /// <summary>
        /// IsProperty follows the Specified pattern.
        /// </summary>
        [XmlAttribute] public bool IsProperty { get; set; }
        [XmlIgnore] public bool IsPropertySpecified { get; set; }
        /// <summary>
        /// AnyAttr keeps every other attribute of the element as an XmlAttribute.
        /// </summary>
        [XmlAnyAttribute] public XmlAttribute[] AnyAttr { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class MessageDescriptionExtension
    {
        /// <summary>
        /// Any holds the extension's children unparsed.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Any { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ConfigDescription
    {
        /// <summary>
        /// Parameters describes item types, and Messages repeats without a wrapper. Name is a
        /// qualified-name attribute.
        /// </summary>
        [XmlElement()] public ItemListDescription Parameters { get; set; }
        [XmlElement("Messages")] public ConfigDescriptionMessages[] Messages { get; set; }
        [XmlAttribute] public System.Xml.XmlQualifiedName Name { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class SupportedRules
    {
        /// <summary>
        /// RuleContentSchemaLocation entries are plain strings, and each RuleDescription element
        /// becomes one ConfigDescription.
        /// </summary>
        [XmlElement("RuleContentSchemaLocation")] public string[] RuleContentSchemaLocation { get; set; }
        [XmlElement("RuleDescription")] public ConfigDescription[] RuleDescription { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class SupportedAnalyticsModules
    {
        /// <summary>
        /// Same layout as SupportedRules, applied to analytics modules.
        /// </summary>
        [XmlElement("AnalyticsModuleContentSchemaLocation")] public string[] AnalyticsModuleContentSchemaLocation { get; set; }
        [XmlElement("AnalyticsModuleDescription")] public ConfigDescription[] AnalyticsModuleDescription { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class CellLayout
    {
        /// <summary>
        /// Columns and Rows are string attributes, so numeric text such as "22" stays unparsed.
        /// </summary>
        [XmlElement()] public Transformation Transformation { get; set; }
        [XmlAttribute] public string Columns { get; set; }
        [XmlAttribute] public string Rows { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Transformation
    {
        /// <summary>
        /// Translate and Scale each nest a Vector whose coordinates are optional.
        /// </summary>
        [XmlElement()] public Vector Translate { get; set; }
        [XmlElement()] public Vector Scale { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Vector
    {
        /// <summary>
        /// x and y each have a Specified flag. A Scale with only xSpecified set writes the x
        /// attribute alone.
        /// </summary>
        [XmlAttribute] public float x { get; set; }
        [XmlIgnore] public bool xSpecified { get; set; }
        [XmlAttribute] public float y { get; set; }
        [XmlIgnore] public bool ySpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    [XmlRoot("Message", Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Message
    {
        /// <summary>
        /// XmlRoot lets an XmlSerializer built for this type read a tt:Message element on its own,
        /// such as the XmlElement that NotificationMessageHolderType.Message returns. Source, Key
        /// and Data are ItemLists of name/value items.
        /// </summary>
        [XmlElement()] public ItemList Source { get; set; }
        [XmlElement()] public ItemList Key { get; set; }
        [XmlElement()] public ItemList Data { get; set; }
        /// <summary>
        /// Any collects children other than Source, Key and Data.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Any { get; set; }
        /// <summary>
        /// UtcTime is an xs:dateTime attribute without a Specified flag. PropertyOperation is
        /// written only while PropertyOperationSpecified is true.
        /// </summary>
        [XmlAttribute] public DateTime UtcTime { get; set; }
        [XmlAttribute] public PropertyOperation PropertyOperation { get; set; }
        [XmlIgnore] public bool PropertyOperationSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Profile
    {
        /// <summary>
        /// Each configuration is an optional child element that stays null when absent, and a null
        /// one writes nothing.
        /// </summary>
        [XmlElement()] public string Name { get; set; }
        [XmlElement()] public VideoSourceConfiguration VideoSourceConfiguration { get; set; }
        [XmlElement()] public AudioSourceConfiguration AudioSourceConfiguration { get; set; }
        [XmlElement()] public VideoEncoderConfiguration VideoEncoderConfiguration { get; set; }
        [XmlElement()] public AudioEncoderConfiguration AudioEncoderConfiguration { get; set; }
        [XmlElement()] public VideoAnalyticsConfiguration VideoAnalyticsConfiguration { get; set; }
        [XmlElement()] public PTZConfiguration PTZConfiguration { get; set; }
        [XmlElement()] public MetadataConfiguration MetadataConfiguration { get; set; }
        /// <summary>
        /// Extension nests the audio output and decoder configurations.
        /// </summary>
        [XmlElement()] public ProfileExtension Extension { get; set; }
        [XmlAttribute] public string token { get; set; }
        [XmlAttribute] public bool @fixed { get; set; }
        [XmlIgnore] public bool fixedSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ProfileExtension
    {
        /// <summary>
        /// Audio output and decoder configurations are typed, and any other children go to Any.
        /// </summary>
        [XmlElement()] public AudioOutputConfiguration AudioOutputConfiguration { get; set; }
        [XmlElement()] public AudioDecoderConfiguration AudioDecoderConfiguration { get; set; }
        [XmlAnyElement] public XmlElement[] Any { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class StreamSetup
    {
        /// <summary>
        /// Stream and Transport are child elements of the stream setup.
        /// </summary>
        [XmlElement()] public StreamType Stream { get; set; }
        [XmlElement()] public Transport Transport { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Transport
    {
        /// <summary>
        /// Tunnel is another Transport, so nested protocols form a chain. The chain ends where
        /// Tunnel is null, which writes no Tunnel element.
        /// </summary>
        [XmlElement()] public TransportProtocol Protocol { get; set; }
        [XmlElement()] public Transport Tunnel { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class MediaUri
    {
        /// <summary>
        /// Uri is plain text, and the two bools read false when missing. Timeout keeps its duration
        /// text, such as PT0S.
        /// </summary>
        [XmlElement()] public string Uri { get; set; }
        [XmlElement()] public bool InvalidAfterConnect { get; set; }
        [XmlElement()] public bool InvalidAfterReboot { get; set; }
        [XmlElement(DataType = "duration")] public string Timeout { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class RelayOutputSettings
    {
        /// <summary>
        /// DelayTime keeps its xs:duration as text, for example PT1S.
        /// </summary>
        [XmlElement()] public RelayMode Mode { get; set; }
        [XmlElement(DataType = "duration")] public string DelayTime { get; set; }
        [XmlElement()] public RelayIdleState IdleState { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class RelayOutput : DeviceEntity
    {
        /// <summary>
        /// Properties nests the relay settings under the inherited token.
        /// </summary>
        [XmlElement()] public RelayOutputSettings Properties { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class DigitalInput : DeviceEntity
    {
        /// <summary>
        /// IdleState is an optional attribute, written only while IdleStateSpecified is true.
        /// </summary>
        [XmlAttribute] public DigitalIdleState IdleState { get; set; }
        [XmlIgnore] public bool IdleStateSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class NetworkProtocol
    {
        /// <summary>
        /// Port repeats flat, so two Port elements give an int[] with two entries.
        /// </summary>
        [XmlElement()] public NetworkProtocolType Name { get; set; }
        [XmlElement()] public bool Enabled { get; set; }
        [XmlElement("Port")] public int[] Port { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class NetworkGateway
    {
        /// <summary>
        /// Gateway addresses are flat repeated strings, one list per address family.
        /// </summary>
        [XmlElement("IPv4Address")] public string[] IPv4Address { get; set; }
        [XmlElement("IPv6Address")] public string[] IPv6Address { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PrefixedIPv4Address
    {
        /// <summary>
        /// Address is a string, and PrefixLength is an int element such as 24.
        /// </summary>
        [XmlElement()] public string Address { get; set; }
        [XmlElement()] public int PrefixLength { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class IPv4Configuration
    {
        /// <summary>
        /// Manual is a flat list, while LinkLocal and FromDHCP are single entries. DHCP reads false
        /// when missing.
        /// </summary>
        [XmlElement("Manual")] public PrefixedIPv4Address[] Manual { get; set; }
        [XmlElement()] public PrefixedIPv4Address LinkLocal { get; set; }
        [XmlElement()] public PrefixedIPv4Address FromDHCP { get; set; }
        [XmlElement()] public bool DHCP { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class IPv4NetworkInterface
    {
        /// <summary>
        /// Enabled reads false when missing, and Config nests the IPv4 details.
        /// </summary>
        [XmlElement()] public bool Enabled { get; set; }
        [XmlElement()] public IPv4Configuration Config { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class NetworkInterfaceInfo
    {
        /// <summary>
        /// MTU is an element with a Specified flag. MTUSpecified false after a read means no MTU
        /// element arrived.
        /// </summary>
        [XmlElement()] public string Name { get; set; }
        [XmlElement()] public string HwAddress { get; set; }
        [XmlElement()] public int MTU { get; set; }
        [XmlIgnore] public bool MTUSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class NetworkInterface : DeviceEntity
    {
        /// <summary>
        /// Adds Enabled, Info and IPv4 to the inherited token.
        /// </summary>
        [XmlElement()] public bool Enabled { get; set; }
        [XmlElement()] public NetworkInterfaceInfo Info { get; set; }
        [XmlElement()] public IPv4NetworkInterface IPv4 { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class IPv4NetworkInterfaceSetConfiguration
    {
        /// <summary>
        /// Enabled and DHCP are written only with their Specified flags set, so a set request can
        /// carry just the Manual list.
        /// </summary>
        [XmlElement()] public bool Enabled { get; set; }
        [XmlIgnore] public bool EnabledSpecified { get; set; }
        [XmlElement("Manual")] public PrefixedIPv4Address[] Manual { get; set; }
        [XmlElement()] public bool DHCP { get; set; }
        [XmlIgnore] public bool DHCPSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class NetworkInterfaceSetConfiguration
    {
        /// <summary>
        /// Only members whose flags are set are written. MTU = 1500 with MTUSpecified false sends
        /// no MTU element.
        /// </summary>
        [XmlElement()] public bool Enabled { get; set; }
        [XmlIgnore] public bool EnabledSpecified { get; set; }
        [XmlElement()] public int MTU { get; set; }
        [XmlIgnore] public bool MTUSpecified { get; set; }
        [XmlElement()] public IPv4NetworkInterfaceSetConfiguration IPv4 { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class User
    {
        /// <summary>
        /// Username and Password are plain string elements, and the password is written as given.
        /// </summary>
        [XmlElement()] public string Username { get; set; }
        [XmlElement()] public string Password { get; set; }
        [XmlElement()] public UserLevel UserLevel { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class SystemDateTime
    {
        /// <summary>
        /// UTCDateTime and LocalDateTime are the DateTime1 element types, not System.DateTime.
        /// </summary>
        [XmlElement()] public SetDateTimeType DateTimeType { get; set; }
        [XmlElement()] public bool DaylightSavings { get; set; }
        [XmlElement()] public TimeZone TimeZone { get; set; }
        [XmlElement()] public DateTime1 UTCDateTime { get; set; }
        [XmlElement()] public DateTime1 LocalDateTime { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class TimeZone
    {
        /// <summary>
        /// TZ is a single string element.
        /// </summary>
        [XmlElement()] public string TZ { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Date
    {
        /// <summary>
        /// Plain int fields with no range checks in this class. A missing element reads as 0.
        /// </summary>
        [XmlElement()] public int Year { get; set; }
        [XmlElement()] public int Month { get; set; }
        [XmlElement()] public int Day { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Time
    {
        /// <summary>
        /// Hour=13, Minute=5 and Second=0 are written as three separate child elements.
        /// </summary>
        [XmlElement()] public int Hour { get; set; }
        [XmlElement()] public int Minute { get; set; }
        [XmlElement()] public int Second { get; set; }
    }

    [XmlType(TypeName = "DateTime", Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class DateTime1
    {
        /// <summary>
        /// The XML type name stays DateTime, while the C# name DateTime1 keeps it apart from the
        /// System.DateTime members in this file.
        /// </summary>
        [XmlElement()] public Time Time { get; set; }
        [XmlElement()] public Date Date { get; set; }
    }

    [XmlType(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Capabilities9
    {
        /// <summary>
        /// The XML type name is Capabilities in the tt namespace. The deviceIO and events types
        /// share that name, and XmlSerializer tells them apart by name plus namespace.
        /// </summary>
        [XmlElement()] public AnalyticsCapabilities Analytics { get; set; }
        [XmlElement()] public DeviceCapabilities Device { get; set; }
        [XmlElement()] public EventCapabilities Events { get; set; }
        [XmlElement()] public ImagingCapabilities Imaging { get; set; }
        [XmlElement()] public MediaCapabilities Media { get; set; }
        [XmlElement()] public PTZCapabilities PTZ { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AnalyticsCapabilities
    {
        /// <summary>
        /// XAddr is a string element. RuleSupport and AnalyticsModuleSupport read false when
        /// missing.
        /// </summary>
        [XmlElement()] public string XAddr { get; set; }
        [XmlElement()] public bool RuleSupport { get; set; }
        [XmlElement()] public bool AnalyticsModuleSupport { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class DeviceCapabilities
    {
        /// <summary>
        /// XAddr is the only member read from the device capability block.
        /// </summary>
        [XmlElement()] public string XAddr { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class EventCapabilities
    {
        /// <summary>
        /// These event flags are child elements here, whereas Capabilities1 carries similar flags
        /// as attributes.
        /// </summary>
        [XmlElement()] public string XAddr { get; set; }
        [XmlElement()] public bool WSSubscriptionPolicySupport { get; set; }
        [XmlElement()] public bool WSPullPointSupport { get; set; }
        [XmlElement()] public bool WSPausableSubscriptionManagerInterfaceSupport { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ImagingCapabilities
    {
        /// <summary>
        /// XAddr string element for the imaging service.
        /// </summary>
        [XmlElement()] public string XAddr { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class MediaCapabilities
    {
        /// <summary>
        /// XAddr string element for the media service.
        /// </summary>
        [XmlElement()] public string XAddr { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PTZCapabilities
    {
        /// <summary>
        /// XAddr string element for the PTZ service.
        /// </summary>
        [XmlElement()] public string XAddr { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ImagingSettings
    {
        /// <summary>
        /// Focus nests the version-1 FocusConfiguration.
        /// </summary>
        [XmlElement()] public FocusConfiguration Focus { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class MoveOptions
    {
        /// <summary>
        /// Continuous nests the continuous-focus speed range.
        /// </summary>
        [XmlElement()] public ContinuousFocusOptions Continuous { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class FocusConfiguration
    {
        /// <summary>
        /// Version-1 focus values have no Specified flags, unlike FocusConfiguration20. Missing
        /// elements read as 0.
        /// </summary>
        [XmlElement()] public AutoFocusMode AutoFocusMode { get; set; }
        [XmlElement()] public float DefaultSpeed { get; set; }
        [XmlElement()] public float NearLimit { get; set; }
        [XmlElement()] public float FarLimit { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class BacklightCompensation20
    {
        /// <summary>
        /// Level is written only while LevelSpecified is true.
        /// </summary>
        [XmlElement()] public BacklightCompensationMode Mode { get; set; }
        [XmlElement()] public float Level { get; set; }
        [XmlIgnore] public bool LevelSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Exposure20
    {
        /// <summary>
        /// Mode has no flag. Each numeric limit is written only with its Specified flag, so setting
        /// ExposureTime = 10 needs ExposureTimeSpecified = true to be sent.
        /// </summary>
        [XmlElement()] public ExposureMode Mode { get; set; }
        [XmlElement()] public ExposurePriority Priority { get; set; }
        [XmlIgnore] public bool PrioritySpecified { get; set; }
        /// <summary>
        /// Window nests a Rectangle, whose edges carry their own Specified flags.
        /// </summary>
        [XmlElement()] public Rectangle Window { get; set; }
        [XmlElement()] public float MinExposureTime { get; set; }
        [XmlIgnore] public bool MinExposureTimeSpecified { get; set; }
        [XmlElement()] public float MaxExposureTime { get; set; }
        [XmlIgnore] public bool MaxExposureTimeSpecified { get; set; }
        [XmlElement()] public float MinGain { get; set; }
        [XmlIgnore] public bool MinGainSpecified { get; set; }
        [XmlElement()] public float MaxGain { get; set; }
        [XmlIgnore] public bool MaxGainSpecified { get; set; }
        [XmlElement()] public float MinIris { get; set; }
        [XmlIgnore] public bool MinIrisSpecified { get; set; }
        [XmlElement()] public float MaxIris { get; set; }
        [XmlIgnore] public bool MaxIrisSpecified { get; set; }
        [XmlElement()] public float ExposureTime { get; set; }
        [XmlIgnore] public bool ExposureTimeSpecified { get; set; }
        [XmlElement()] public float Gain { get; set; }
        [XmlIgnore] public bool GainSpecified { get; set; }
        [XmlElement()] public float Iris { get; set; }
        [XmlIgnore] public bool IrisSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class FocusConfiguration20
    {
        /// <summary>
        /// Version-2 focus values pair each float with a Specified flag. Unmatched children go to
        /// Any.
        /// </summary>
        [XmlElement()] public AutoFocusMode AutoFocusMode { get; set; }
        [XmlElement()] public float DefaultSpeed { get; set; }
        [XmlIgnore] public bool DefaultSpeedSpecified { get; set; }
        [XmlElement()] public float NearLimit { get; set; }
        [XmlIgnore] public bool NearLimitSpecified { get; set; }
        [XmlElement()] public float FarLimit { get; set; }
        [XmlIgnore] public bool FarLimitSpecified { get; set; }
        [XmlAnyElement] public XmlElement[] Any { get; set; }
        /// <summary>
        /// AFMode is a space-separated list attribute that splits into strings on read.
        /// </summary>
        [XmlAttribute] public string[] AFMode { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class WideDynamicRange20
    {
        /// <summary>
        /// Level is written only while LevelSpecified is true.
        /// </summary>
        [XmlElement()] public WideDynamicMode Mode { get; set; }
        [XmlElement()] public float Level { get; set; }
        [XmlIgnore] public bool LevelSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class WhiteBalance20
    {
        /// <summary>
        /// CrGain and CbGain each have a Specified flag. Unmatched children are kept in Any.
        /// </summary>
        [XmlElement()] public WhiteBalanceMode Mode { get; set; }
        [XmlElement()] public float CrGain { get; set; }
        [XmlIgnore] public bool CrGainSpecified { get; set; }
        [XmlElement()] public float CbGain { get; set; }
        [XmlIgnore] public bool CbGainSpecified { get; set; }
        [XmlAnyElement] public XmlElement[] Any { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ImageStabilization
    {
        /// <summary>
        /// Level is written only while LevelSpecified is true.
        /// </summary>
        [XmlElement()] public ImageStabilizationMode Mode { get; set; }
        [XmlElement()] public float Level { get; set; }
        [XmlIgnore] public bool LevelSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ImagingSettingsExtension20
    {
        /// <summary>
        /// ImageStabilization nests its mode and optional level.
        /// </summary>
        [XmlElement()] public ImageStabilization ImageStabilization { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ImagingSettings20
    {
        /// <summary>
        /// Brightness, ColorSaturation, Contrast, IrCutFilter and Sharpness are written only with
        /// their Specified flags. A settings object can therefore send a single change such as
        /// Brightness alone.
        /// </summary>
        [XmlElement()] public BacklightCompensation20 BacklightCompensation { get; set; }
        [XmlElement()] public float Brightness { get; set; }
        [XmlIgnore] public bool BrightnessSpecified { get; set; }
        [XmlElement()] public float ColorSaturation { get; set; }
        [XmlIgnore] public bool ColorSaturationSpecified { get; set; }
        [XmlElement()] public float Contrast { get; set; }
        [XmlIgnore] public bool ContrastSpecified { get; set; }
        [XmlElement()] public Exposure20 Exposure { get; set; }
        [XmlElement()] public FocusConfiguration20 Focus { get; set; }
        [XmlElement()] public IrCutFilterMode IrCutFilter { get; set; }
        [XmlIgnore] public bool IrCutFilterSpecified { get; set; }
        [XmlElement()] public float Sharpness { get; set; }
        [XmlIgnore] public bool SharpnessSpecified { get; set; }
        [XmlElement()] public WideDynamicRange20 WideDynamicRange { get; set; }
        [XmlElement()] public WhiteBalance20 WhiteBalance { get; set; }
        [XmlElement()] public ImagingSettingsExtension20 Extension { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class BacklightCompensationOptions20
    {
        /// <summary>
        /// Mode repeats flat, one element per supported mode. Level is a FloatRange.
        /// </summary>
        [XmlElement("Mode")] public BacklightCompensationMode[] Mode { get; set; }
        [XmlElement()] public FloatRange Level { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ExposureOptions20
    {
        /// <summary>
        /// Mode and Priority are flat repeated lists. Each limit is a FloatRange.
        /// </summary>
        [XmlElement("Mode")] public ExposureMode[] Mode { get; set; }
        [XmlElement("Priority")] public ExposurePriority[] Priority { get; set; }
        [XmlElement()] public FloatRange MinExposureTime { get; set; }
        [XmlElement()] public FloatRange MaxExposureTime { get; set; }
        [XmlElement()] public FloatRange MinGain { get; set; }
        [XmlElement()] public FloatRange MaxGain { get; set; }
        [XmlElement()] public FloatRange MinIris { get; set; }
        [XmlElement()] public FloatRange MaxIris { get; set; }
        [XmlElement()] public FloatRange ExposureTime { get; set; }
        [XmlElement()] public FloatRange Gain { get; set; }
        [XmlElement()] public FloatRange Iris { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class FocusOptions20Extension
    {
        /// <summary>
        /// AFModes is a flat list of string elements, and unmatched children go to Any.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Any { get; set; }
        [XmlElement("AFModes")] public string[] AFModes { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class FocusOptions20
    {
        /// <summary>
        /// AutoFocusModes repeats flat. Each speed or limit is a FloatRange.
        /// </summary>
        [XmlElement("AutoFocusModes")] public AutoFocusMode[] AutoFocusModes { get; set; }
        [XmlElement()] public FloatRange DefaultSpeed { get; set; }
        [XmlElement()] public FloatRange NearLimit { get; set; }
        [XmlElement()] public FloatRange FarLimit { get; set; }
        [XmlElement()] public FocusOptions20Extension Extension { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class WideDynamicRangeOptions20
    {
        /// <summary>
        /// Mode repeats flat, and Level is a FloatRange.
        /// </summary>
        [XmlElement("Mode")] public WideDynamicMode[] Mode { get; set; }
        [XmlElement()] public FloatRange Level { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class WhiteBalanceOptions20
    {
        /// <summary>
        /// Mode repeats flat. YrGain and YbGain are FloatRanges.
        /// </summary>
        [XmlElement("Mode")] public WhiteBalanceMode[] Mode { get; set; }
        [XmlElement()] public FloatRange YrGain { get; set; }
        [XmlElement()] public FloatRange YbGain { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ImageStabilizationOptions
    {
        /// <summary>
        /// Mode repeats flat, and Level is a FloatRange.
        /// </summary>
        [XmlElement("Mode")] public ImageStabilizationMode[] Mode { get; set; }
        [XmlElement()] public FloatRange Level { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ImagingOptions20Extension
    {
        /// <summary>
        /// ImageStabilization is typed, and other children go to Any.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Any { get; set; }
        [XmlElement()] public ImageStabilizationOptions ImageStabilization { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ImagingOptions20
    {
        /// <summary>
        /// Each option block is omitted when null. IrCutFilterModes repeats flat.
        /// </summary>
        [XmlElement()] public BacklightCompensationOptions20 BacklightCompensation { get; set; }
        [XmlElement()] public FloatRange Brightness { get; set; }
        [XmlElement()] public FloatRange ColorSaturation { get; set; }
        [XmlElement()] public FloatRange Contrast { get; set; }
        [XmlElement()] public ExposureOptions20 Exposure { get; set; }
        [XmlElement()] public FocusOptions20 Focus { get; set; }
        [XmlElement("IrCutFilterModes")] public IrCutFilterMode[] IrCutFilterModes { get; set; }
        [XmlElement()] public FloatRange Sharpness { get; set; }
        [XmlElement()] public WideDynamicRangeOptions20 WideDynamicRange { get; set; }
        [XmlElement()] public WhiteBalanceOptions20 WhiteBalance { get; set; }
        [XmlElement()] public ImagingOptions20Extension Extension { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ContinuousFocus
    {
        /// <summary>
        /// Speed has no Specified flag, so it is always part of the element's data; a missing
        /// element reads as 0.
        /// </summary>
        [XmlElement()] public float Speed { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class FocusMove
    {
        /// <summary>
        /// Absolute, Relative and Continuous are each optional, and null ones write no element.
        /// </summary>
        [XmlElement()] public AbsoluteFocus Absolute { get; set; }
        [XmlElement()] public RelativeFocus Relative { get; set; }
        [XmlElement()] public ContinuousFocus Continuous { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AbsoluteFocus
    {
        /// <summary>
        /// Position has no flag, while Speed is written only with SpeedSpecified set.
        /// </summary>
        [XmlElement()] public float Position { get; set; }
        [XmlElement()] public float Speed { get; set; }
        [XmlIgnore] public bool SpeedSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class RelativeFocus
    {
        /// <summary>
        /// Distance has no flag, while Speed is written only with SpeedSpecified set.
        /// </summary>
        [XmlElement()] public float Distance { get; set; }
        [XmlElement()] public float Speed { get; set; }
        [XmlIgnore] public bool SpeedSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ContinuousFocusOptions
    {
        /// <summary>
        /// Speed is a FloatRange.
        /// </summary>
        [XmlElement()] public FloatRange Speed { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class MoveOptions20
    {
        /// <summary>
        /// Absolute, Relative and Continuous hold the option ranges for each focus move kind.
        /// </summary>
        [XmlElement()] public AbsoluteFocusOptions Absolute { get; set; }
        [XmlElement()] public RelativeFocusOptions20 Relative { get; set; }
        [XmlElement()] public ContinuousFocusOptions Continuous { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AbsoluteFocusOptions
    {
        /// <summary>
        /// Position and Speed are FloatRanges.
        /// </summary>
        [XmlElement()] public FloatRange Position { get; set; }
        [XmlElement()] public FloatRange Speed { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class RelativeFocusOptions20
    {
        /// <summary>
        /// Distance and Speed are FloatRanges.
        /// </summary>
        [XmlElement()] public FloatRange Distance { get; set; }
        [XmlElement()] public FloatRange Speed { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ImagingStatus20
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class RecordingSummary
    {
        /// <summary>
        /// DataFrom and DataUntil are parsed from xs:dateTime. NumberRecordings reads 0 when
        /// missing.
        /// </summary>
        [XmlElement()] public DateTime DataFrom { get; set; }
        [XmlElement()] public DateTime DataUntil { get; set; }
        [XmlElement()] public int NumberRecordings { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class SearchScope
    {
        /// <summary>
        /// IncludedSources and IncludedRecordings are flat lists. RecordingInformationFilter is
        /// kept as a string.
        /// </summary>
        [XmlElement("IncludedSources")] public SourceReference[] IncludedSources { get; set; }
        [XmlElement("IncludedRecordings")] public string[] IncludedRecordings { get; set; }
        [XmlElement()] public string RecordingInformationFilter { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class SourceReference
    {
        /// <summary>
        /// Token is an element, while Type is an unqualified attribute.
        /// </summary>
        [XmlElement()] public string Token { get; set; }
        [XmlAttribute] public string Type { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class EventFilter
    {
        /// <summary>
        /// Any holds the filter's children unparsed.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Any { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class TrackInformation
    {
        /// <summary>
        /// DataFrom and DataTo are parsed from xs:dateTime. Description is plain text.
        /// </summary>
        [XmlElement()] public string TrackToken { get; set; }
        [XmlElement()] public TrackType TrackType { get; set; }
        [XmlElement()] public string Description { get; set; }
        [XmlElement()] public DateTime DataFrom { get; set; }
        [XmlElement()] public DateTime DataTo { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class RecordingSourceInformation
    {
        /// <summary>
        /// All five are plain string elements.
        /// </summary>
        [XmlElement()] public string SourceId { get; set; }
        [XmlElement()] public string Name { get; set; }
        [XmlElement()] public string Location { get; set; }
        [XmlElement()] public string Description { get; set; }
        [XmlElement()] public string Address { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class RecordingInformation
    {
        /// <summary>
        /// EarliestRecording and LatestRecording are written only with their Specified flags. Track
        /// repeats flat.
        /// </summary>
        [XmlElement()] public string RecordingToken { get; set; }
        [XmlElement()] public RecordingSourceInformation Source { get; set; }
        [XmlElement()] public DateTime EarliestRecording { get; set; }
        [XmlIgnore] public bool EarliestRecordingSpecified { get; set; }
        [XmlElement()] public DateTime LatestRecording { get; set; }
        [XmlIgnore] public bool LatestRecordingSpecified { get; set; }
        [XmlElement()] public string Content { get; set; }
        [XmlElement("Track")] public TrackInformation[] Track { get; set; }
        [XmlElement()] public RecordingStatus RecordingStatus { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class FindRecordingResultList
    {
        /// <summary>
        /// RecordingInformation repeats flat, one element per recording.
        /// </summary>
        [XmlElement()] public SearchState SearchState { get; set; }
        [XmlElement("RecordingInformation")] public RecordingInformation[] RecordingInformation { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class FindEventResult
    {
        /// <summary>
        /// Time is parsed from xs:dateTime. StartStateEvent reads false when missing.
        /// </summary>
        [XmlElement()] public string RecordingToken { get; set; }
        [XmlElement()] public string TrackToken { get; set; }
        [XmlElement()] public DateTime Time { get; set; }
        /// <summary>
        /// Event is named in the tt namespace, while its contents follow
        /// NotificationMessageHolderType's WS-Notification namespace.
        /// </summary>
        [XmlElement(Namespace = "http://www.onvif.org/ver10/schema")] public NotificationMessageHolderType Event { get; set; }
        [XmlElement()] public bool StartStateEvent { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class FindEventResultList
    {
        [XmlElement()] public SearchState SearchState { get; set; }
        /// <summary>
        /// Result repeats flat, one FindEventResult per element.
        /// </summary>
        [XmlElement("Result")] public FindEventResult[] Result { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public partial class MediaProfile
    {
        /// <summary>
        /// Name and Configurations are elements in the media ver20 namespace. token and fixed are
        /// attributes, and fixed is written only with fixedSpecified set.
        /// </summary>
        [XmlElement()] public string Name { get; set; }
        [XmlElement()] public ConfigurationSet Configurations { get; set; }
        [XmlAttribute] public string token { get; set; }
        [XmlAttribute] public bool @fixed { get; set; }
        [XmlIgnore] public bool fixedSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public partial class ConfigurationSet
    {
        /// <summary>
        /// Each element here is in the media ver20 namespace, while the tt configuration types
        /// inside keep their own element namespace.
        /// </summary>
        [XmlElement(Namespace = "http://www.onvif.org/ver20/media/wsdl")] public VideoSourceConfiguration VideoSource { get; set; }
        [XmlElement()] public AudioSourceConfiguration AudioSource { get; set; }
        [XmlElement()] public VideoEncoder2Configuration VideoEncoder { get; set; }
        [XmlElement()] public AudioEncoder2Configuration AudioEncoder { get; set; }
        [XmlElement()] public VideoAnalyticsConfiguration Analytics { get; set; }
        [XmlElement()] public PTZConfiguration PTZ { get; set; }
        [XmlElement()] public MetadataConfiguration Metadata { get; set; }
        [XmlElement()] public AudioOutputConfiguration AudioOutput { get; set; }
        [XmlElement()] public AudioDecoderConfiguration AudioDecoder { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public partial class ConfigurationRef
    {
        /// <summary>
        /// Type and Token are string elements in the media ver20 namespace.
        /// </summary>
        [XmlElement()] public string Type { get; set; }
        [XmlElement()] public string Token { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public partial class Service
    {
        /// <summary>
        /// Namespace and XAddr are strings. Capabilities keeps its content as raw elements, and
        /// Version nests the major and minor numbers.
        /// </summary>
        [XmlElement()] public string Namespace { get; set; }
        [XmlElement()] public string XAddr { get; set; }
        [XmlElement()] public ServiceCapabilities Capabilities { get; set; }
        [XmlElement()] public OnvifVersion Version { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public partial class ServiceCapabilities
    {
        /// <summary>
        /// Any holds the service-specific capabilities element unparsed.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Any { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public partial class OnvifVersion
    {
        /// <summary>
        /// Major 2 and Minor 60 are written as two int child elements.
        /// </summary>
        [XmlElement()] public int Major { get; set; }
        [XmlElement()] public int Minor { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public partial class DeviceServiceCapabilities
    {
        /// <summary>
        /// Network, Security and System each nest a capability block.
        /// </summary>
        [XmlElement()] public NetworkCapabilities Network { get; set; }
        [XmlElement()] public SecurityCapabilities Security { get; set; }
        [XmlElement()] public SystemCapabilities System { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public partial class NetworkCapabilities
    {
        /// <summary>
        /// Every attribute lands in AnyAttr as an XmlAttribute, so a caller reads Value text such
        /// as "true" and converts it.
        /// </summary>
        [XmlAnyAttribute] public XmlAttribute[] AnyAttr { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public partial class SystemCapabilities
    {
        /// <summary>
        /// Same as NetworkCapabilities: all attributes are kept raw in AnyAttr.
        /// </summary>
        [XmlAnyAttribute] public XmlAttribute[] AnyAttr { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public partial class SecurityCapabilities
    {
        /// <summary>
        /// UsernameToken and HttpDigest are written only with their Specified flags. AnyAttr
        /// receives every other attribute.
        /// </summary>
        [XmlAttribute] public bool UsernameToken { get; set; }
        [XmlIgnore] public bool UsernameTokenSpecified { get; set; }
        [XmlAttribute] public bool HttpDigest { get; set; }
        [XmlIgnore] public bool HttpDigestSpecified { get; set; }
        [XmlAnyAttribute] public XmlAttribute[] AnyAttr { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")]
    public partial class Capabilities
    {
        /// <summary>
        /// Each count and flag is an attribute written only while its Specified flag is true. An
        /// absent VideoSources leaves 0 with VideoSourcesSpecified false.
        /// </summary>
        [XmlAttribute] public int VideoSources { get; set; }
        [XmlIgnore] public bool VideoSourcesSpecified { get; set; }
        [XmlAttribute] public int VideoOutputs { get; set; }
        [XmlIgnore] public bool VideoOutputsSpecified { get; set; }
        [XmlAttribute] public int AudioSources { get; set; }
        [XmlIgnore] public bool AudioSourcesSpecified { get; set; }
        [XmlAttribute] public int AudioOutputs { get; set; }
        [XmlIgnore] public bool AudioOutputsSpecified { get; set; }
        [XmlAttribute] public int RelayOutputs { get; set; }
        [XmlIgnore] public bool RelayOutputsSpecified { get; set; }
        [XmlAttribute] public int SerialPorts { get; set; }
        [XmlIgnore] public bool SerialPortsSpecified { get; set; }
        [XmlAttribute] public int DigitalInputs { get; set; }
        [XmlIgnore] public bool DigitalInputsSpecified { get; set; }
        [XmlAttribute] public bool DigitalInputOptions { get; set; }
        [XmlIgnore] public bool DigitalInputOptionsSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")]
    public partial class RelayOutputOptions
    {
        /// <summary>
        /// Mode, DelayTimes and Discrete are elements in the tt schema namespace, not the deviceIO
        /// one. token is unqualified.
        /// </summary>
        [XmlElement("Mode", Namespace = "http://www.onvif.org/ver10/schema")] public RelayMode[] Mode { get; set; }
        [XmlElement(Namespace = "http://www.onvif.org/ver10/schema")] public string DelayTimes { get; set; }
        [XmlElement(Namespace = "http://www.onvif.org/ver10/schema")] public bool Discrete { get; set; }
        [XmlIgnore] public bool DiscreteSpecified { get; set; }
        [XmlAttribute] public string token { get; set; }
    }

    [XmlType(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver10/events/wsdl")]
    public partial class Capabilities1
    {
        /// <summary>
        /// The events capability flags and limits are attributes, each with a Specified flag. Other
        /// attributes are kept in AnyAttr.
        /// </summary>
        [XmlAttribute] public bool WSSubscriptionPolicySupport { get; set; }
        [XmlIgnore] public bool WSSubscriptionPolicySupportSpecified { get; set; }
        [XmlAttribute] public bool WSPullPointSupport { get; set; }
        [XmlIgnore] public bool WSPullPointSupportSpecified { get; set; }
        [XmlAttribute] public bool WSPausableSubscriptionManagerInterfaceSupport { get; set; }
        [XmlIgnore] public bool WSPausableSubscriptionManagerInterfaceSupportSpecified { get; set; }
        [XmlAttribute] public int MaxNotificationProducers { get; set; }
        [XmlIgnore] public bool MaxNotificationProducersSpecified { get; set; }
        [XmlAttribute] public int MaxPullPoints { get; set; }
        [XmlIgnore] public bool MaxPullPointsSpecified { get; set; }
        [XmlAttribute] public bool PersistentNotificationStorage { get; set; }
        [XmlIgnore] public bool PersistentNotificationStorageSpecified { get; set; }
        [XmlAnyAttribute] public XmlAttribute[] AnyAttr { get; set; }
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class TopicExpressionType
    {
        /// <summary>
        /// XmlText together with XmlAnyElement keeps both the topic text and any child elements as
        /// nodes in document order. Dialect is an attribute naming the expression form.
        /// </summary>
        [XmlText] [XmlAnyElement] public XmlNode[] Any { get; set; }
        [XmlAttribute] public string Dialect { get; set; }
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class NotificationMessageHolderType
    {
        /// <summary>
        /// SubscriptionReference and ProducerReference are endpoint references. Topic holds the
        /// topic expression.
        /// </summary>
        [XmlElement()] public EndpointReferenceType SubscriptionReference { get; set; }
        [XmlElement()] public TopicExpressionType Topic { get; set; }
        [XmlElement()] public EndpointReferenceType ProducerReference { get; set; }
        /// <summary>
        /// The wsnt:Message element maps here. The Message property in the other part is XmlIgnore
        /// so that element name is not mapped twice; it wraps or unwraps NotificationMessage.Any.
        /// </summary>
        [XmlElement("Message")] public NotificationMessage MessageElement { get; set; }
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class NotificationMessage
    {
        /// <summary>
        /// Any holds the single payload element of wsnt:Message, such as a tt:Message.
        /// </summary>
        [XmlAnyElement] public XmlElement Any { get; set; }
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class Unsubscribe
    {
        /// <summary>
        /// Any holds the Unsubscribe children unparsed.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Any { get; set; }
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class FilterType
    {
        /// <summary>
        /// Any holds filter expressions as raw elements.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Any { get; set; }
    }

    [XmlType(Namespace = "http://www.w3.org/2005/08/addressing")]
    public partial class EndpointReferenceType
    {
        /// <summary>
        /// Address wraps the URI text. ReferenceParameters and Any keep the other endpoint parts as
        /// raw elements.
        /// </summary>
        [XmlElement()] public AttributedURIType Address { get; set; }
        [XmlElement()] public ReferenceParametersType ReferenceParameters { get; set; }
        [XmlAnyElement] public XmlElement[] Any { get; set; }
    }

    [XmlType(Namespace = "http://www.w3.org/2005/08/addressing")]
    public partial class AttributedURIType
    {
        /// <summary>
        /// XmlText puts the element's text content into Value.
        /// </summary>
        [XmlText] public string Value { get; set; }
    }

    [XmlType(Namespace = "http://www.w3.org/2005/08/addressing")]
    public partial class ReferenceParametersType
    {
        /// <summary>
        /// Any holds the reference parameter elements unparsed.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Any { get; set; }
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/t-1")]
    public partial class TopicSetType
    {
        /// <summary>
        /// Any holds the topic tree elements unparsed.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Any { get; set; }
    }

}

namespace Wcf.MessageContracts.Onvif.Ver10.Events
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/events/wsdl")]
    [XmlRoot("PullMessagesFaultResponse", Namespace = "http://www.onvif.org/ver10/events/wsdl")]
    public partial class PullMessagesFaultResponse
    {
        /// <summary>
        /// XmlRoot lets this fault detail be read on its own. MaxTimeout stays duration text, and
        /// MaxMessageLimit reads 0 when missing.
        /// </summary>
        [XmlElement(DataType = "duration")] public string MaxTimeout { get; set; }
        [XmlElement()] public int MaxMessageLimit { get; set; }
    }

}

namespace Wcf.MessageContracts.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ActionEngineEventPayload
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AnalyticsStateInformation
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AnyHolder
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ArrayOfFileProgress
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class AudioClassDescriptor
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class CertificateGenerationParameters
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class CodingCapabilities
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ExtensibleDocumented
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class FindMetadataResultList
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class FindPTZPositionResultList
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Frame
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class GenericEapPwdConfigurationExtension
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class GetRecordingJobsResponseItem
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class GetRecordingsResponseItem
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class LayoutOptions
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class MediaAttributes
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class MetadataConfigurationOptions
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class MetadataFilter
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class MetadataStream
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class MotionExpressionConfiguration
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class OSDConfigurationOptions
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PTZPositionFilter
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PTZPresetTourOptions
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PaneConfiguration
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PolygonConfiguration
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PolylineArrayConfiguration
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PresetTour
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ProfileStatus
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class Receiver
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ReceiverStateInformation
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class RecordingJobStateInformation
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class ReplayConfiguration
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class StorageReferencePath
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class VideoSourceMode
    {
    }

    [XmlType(Namespace = "http://www.w3.org/2005/08/addressing")]
    public partial class AttributedAnyType
    {
    }

    [XmlType(Namespace = "http://www.w3.org/2005/08/addressing")]
    public partial class ProblemActionType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsrf/bf-2")]
    public partial class BaseFaultType
    {
    }

    [XmlType(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver20/imaging/wsdl")]
    public partial class Capabilities2
    {
    }

    [XmlType(TypeName = "Capabilities", Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    public partial class Capabilities8
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public partial class EncoderInstanceInfo
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public partial class Get
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public partial class GetConfiguration
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public partial class Mask
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public partial class MaskOptions
    {
    }

    [XmlType(TypeName = "ProfileCapabilities", Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public partial class ProfileCapabilities1
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public partial class SetConfigurationResponse
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public partial class StartStopMulticastStreaming
    {
    }

    [XmlType(TypeName = "StreamingCapabilities", Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public partial class StreamingCapabilities1
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class InvalidFilterFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class InvalidMessageContentExpressionFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class InvalidProducerPropertiesExpressionFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class InvalidTopicExpressionFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class MultipleTopicsSpecifiedFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class NoCurrentMessageOnTopicFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class NotifyMessageNotSupportedFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class PauseFailedFaultType
    {
    }

    [XmlType(TypeName = "QueryExpressionType", Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class QueryExpressionType1
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class ResumeFailedFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class SubscribeCreationFailedFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class SubscriptionPolicyType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class TopicExpressionDialectUnknownFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class TopicNotSupportedFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class UnableToCreatePullPointFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class UnableToDestroyPullPointFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class UnableToDestroySubscriptionFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class UnableToGetMessagesFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class UnacceptableInitialTerminationTimeFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class UnacceptableTerminationTimeFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class UnrecognizedPolicyRequestFaultType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public partial class UnsupportedPolicyRequestFaultType
    {
    }

    [XmlType(Namespace = "http://www.w3.org/2003/05/soap-envelope")]
    public partial class NotUnderstoodType
    {
    }

    [XmlType(Namespace = "http://docs.oasis-open.org/wsrf/r-2")]
    public partial class ResourceUnknownFaultType
    {
    }

    [XmlType(TypeName = "VideoSourceMode", Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    public partial class VideoSourceMode1
    {
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class DigitalOutput : DeviceEntity
    {
        /// <summary>
        /// IdleState is an optional attribute written only while IdleStateSpecified is true, the
        /// same as DigitalInput. token comes from DeviceEntity.
        /// </summary>
        [XmlAttribute] public DigitalIdleState IdleState { get; set; }
        [XmlIgnore] public bool IdleStateSpecified { get; set; }
    }

}
