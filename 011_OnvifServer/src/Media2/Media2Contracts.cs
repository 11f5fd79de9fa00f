// ONVIF service and data contracts of this namespace that 011 uses (the svcutil/xsd output is not in the
// repository): message contracts with the operation's wrapper element, data types with the element and
// attribute names and namespaces of the ONVIF schemas; operations the server does not offer have empty
// messages.
using System.ServiceModel;
using System.Xml.Serialization;

namespace OnvifServer.Media2
{
    /// <summary>
    /// Wrapped message contract: the SOAP body holds one GetProfiles element in the ver20 media
    /// namespace, and the fields below become its child elements in that same namespace.
    /// </summary>
    [MessageContract(WrapperName = "GetProfiles", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetProfilesRequest
    {
        /// <summary>
        /// Order 0 puts the Token element ahead of any Type elements; the element order inside the
        /// wrapper follows these Order values, not the order the fields are declared in.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)]
        public string Token;

        /// <summary>
        /// With XmlElement on the array, each entry becomes its own Type element directly inside
        /// the wrapper, so {"A", "B"} is written as two sibling Type elements with no enclosing
        /// array element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)]
        [XmlElement("Type")]
        public string[] Type;

        /// <summary>
        /// Parameterless constructor so the serializer can create the message first and then fill
        /// the fields from the incoming body.
        /// </summary>
        public GetProfilesRequest()
        {
        }

        /// <summary>
        /// The parameters share the field names, so the this. qualifier is what makes each
        /// assignment reach the field and not the parameter itself.
        /// </summary>
        public GetProfilesRequest(string Token, string[] Type)
        {
            this.Token = Token;
            this.Type = Type;
        }
    }

    /// <summary>
    /// Reply wrapper for GetProfiles; every MediaProfile is written as a separate Profiles element,
    /// so a null or an empty array both give a GetProfilesResponse element with no children.
    /// </summary>
    [MessageContract(WrapperName = "GetProfilesResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetProfilesResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)]
        [XmlElement("Profiles")]
        public MediaProfile[] Profiles;

        public GetProfilesResponse()
        {
        }

        /// <summary>
        /// Keeps the caller's array as it is; entries are serialized in array order.
        /// </summary>
        public GetProfilesResponse(MediaProfile[] Profiles)
        {
            this.Profiles = Profiles;
        }
    }

    /// <summary>
    /// Request body for a stream address: Protocol comes first, then ProfileToken, as their Order
    /// values set.
    /// </summary>
    [MessageContract(WrapperName = "GetStreamUri", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetStreamUriRequest
    {
        /// <summary>
        /// A plain string, so whatever protocol text the client sends arrives unchanged; nothing
        /// here checks it against TransportProtocol.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)]
        public string Protocol;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)]
        public string ProfileToken;

        /// <summary>
        /// Needed for deserialization in the same way as the GetProfilesRequest constructor.
        /// </summary>
        public GetStreamUriRequest()
        {
        }

        public GetStreamUriRequest(string Protocol, string ProfileToken)
        {
            this.Protocol = Protocol;
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply holding a single Uri element whose text is the address.
    /// </summary>
    [MessageContract(WrapperName = "GetStreamUriResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetStreamUriResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)]
        public string Uri;

        public GetStreamUriResponse()
        {
        }

        public GetStreamUriResponse(string Uri)
        {
            this.Uri = Uri;
        }
    }

    /// <summary>
    /// Carries ConfigurationToken and then ProfileToken; both are plain strings, so an absent
    /// element and an empty one are told apart only by null versus empty text.
    /// </summary>
    [MessageContract(WrapperName = "GetVideoEncoderConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetVideoEncoderConfigurationOptionsRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)]
        public string ConfigurationToken;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)]
        public string ProfileToken;

        public GetVideoEncoderConfigurationOptionsRequest()
        {
        }

        public GetVideoEncoderConfigurationOptionsRequest(string ConfigurationToken, string ProfileToken)
        {
            this.ConfigurationToken = ConfigurationToken;
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply wrapper whose Options entries are flattened into repeated Options elements, in the
    /// same way as Profiles above.
    /// </summary>
    [MessageContract(WrapperName = "GetVideoEncoderConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetVideoEncoderConfigurationOptionsResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)]
        [XmlElement("Options")]
        public VideoEncoder2ConfigurationOptions[] Options;

        public GetVideoEncoderConfigurationOptionsResponse()
        {
        }

        public GetVideoEncoderConfigurationOptionsResponse(VideoEncoder2ConfigurationOptions[] Options)
        {
            this.Options = Options;
        }
    }

    /// <summary>
    /// Same two-token layout as GetVideoEncoderConfigurationOptionsRequest, with ConfigurationToken
    /// before ProfileToken.
    /// </summary>
    [MessageContract(WrapperName = "GetVideoSourceConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetVideoSourceConfigurationsRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)]
        public string ConfigurationToken;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)]
        public string ProfileToken;

        public GetVideoSourceConfigurationsRequest()
        {
        }

        public GetVideoSourceConfigurationsRequest(string ConfigurationToken, string ProfileToken)
        {
            this.ConfigurationToken = ConfigurationToken;
            this.ProfileToken = ProfileToken;
        }
    }

    [MessageContract(WrapperName = "GetVideoSourceConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetVideoSourceConfigurationsResponse
    {
        /// <summary>
        /// Each Configurations element name is in the ver20 media namespace, while its children
        /// (Name, UseCount, SourceToken, Bounds) take the ver10 schema namespace from the XmlType
        /// on VideoSourceConfiguration.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)]
        [XmlElement("Configurations")]
        public VideoSourceConfiguration[] Configurations;

        public GetVideoSourceConfigurationsResponse()
        {
        }

        public GetVideoSourceConfigurationsResponse(VideoSourceConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// ProfileCapabilities and StreamingCapabilities are child elements in that order; all the
    /// remaining members are attributes on the Capabilities2 element.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public class Capabilities2
    {
        [XmlElement(Order = 0)]
        public ProfileCapabilities ProfileCapabilities;

        [XmlElement(Order = 1)]
        public StreamingCapabilities StreamingCapabilities;

        /// <summary>
        /// Each bool attribute here pairs with a Specified flag that XmlSerializer checks before
        /// writing: SnapshotUri = true with SnapshotUriSpecified = false writes no SnapshotUri
        /// attribute at all, and both true writes SnapshotUri="true". On reading, the flag is set
        /// when the attribute is present.
        /// </summary>
        [XmlAttribute]
        public bool SnapshotUri;

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML; the serializer links it to SnapshotUri
        /// through the Specified suffix on the same name.
        /// </summary>
        [XmlIgnore]
        public bool SnapshotUriSpecified;

        [XmlAttribute]
        public bool Rotation;

        [XmlIgnore]
        public bool RotationSpecified;

        [XmlAttribute]
        public bool VideoSourceMode;

        [XmlIgnore]
        public bool VideoSourceModeSpecified;

        /// <summary>
        /// OSD and TemporaryOSDText follow the same pattern, so both flags must be set for the
        /// attributes to appear.
        /// </summary>
        [XmlAttribute]
        public bool OSD;

        [XmlIgnore]
        public bool OSDSpecified;

        [XmlAttribute]
        public bool TemporaryOSDText;

        [XmlIgnore]
        public bool TemporaryOSDTextSpecified;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public class ProfileCapabilities
    {
        /// <summary>
        /// Same Specified pattern for an int: while MaximumNumberOfProfilesSpecified is false the
        /// attribute is left out whatever the count is, 0 included.
        /// </summary>
        [XmlAttribute]
        public int MaximumNumberOfProfiles;

        [XmlIgnore]
        public bool MaximumNumberOfProfilesSpecified;

        /// <summary>
        /// A string array on an attribute is written as one space-separated list, so {"A", "B"}
        /// becomes ConfigurationsSupported="A B"; reading splits on whitespace, so an entry that
        /// contains a space comes back as two entries.
        /// </summary>
        [XmlAttribute("ConfigurationsSupported")]
        public string[] ConfigurationsSupported;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public class StreamingCapabilities
    {
        /// <summary>
        /// Every flag in this class uses the bool-plus-Specified pairing described on
        /// Capabilities2.
        /// </summary>
        [XmlAttribute]
        public bool RTSPStreaming;

        [XmlIgnore]
        public bool RTSPStreamingSpecified;

        [XmlAttribute]
        public bool RTPMulticast;

        [XmlIgnore]
        public bool RTPMulticastSpecified;

        /// <summary>
        /// The attribute is named RTP_RTSP_TCP exactly as the field is, underscores included.
        /// </summary>
        [XmlAttribute]
        public bool RTP_RTSP_TCP;

        [XmlIgnore]
        public bool RTP_RTSP_TCPSpecified;

        [XmlAttribute]
        public bool NonAggregateControl;

        [XmlIgnore]
        public bool NonAggregateControlSpecified;

        [XmlAttribute]
        public bool SecureRTSPStreaming;

        [XmlIgnore]
        public bool SecureRTSPStreamingSpecified;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public class MediaProfile
    {
        /// <summary>
        /// token and fixed are attributes of the profile element; Name and Configurations are child
        /// elements in that order.
        /// </summary>
        [XmlAttribute]
        public string token;

        /// <summary>
        /// The @ lets the C# keyword fixed serve as a field name; the XML attribute is plain fixed
        /// and, like the bools above, is written only when fixedSpecified is true.
        /// </summary>
        [XmlAttribute]
        public bool @fixed;

        [XmlIgnore]
        public bool fixedSpecified;

        [XmlElement(Order = 0)]
        public string Name;

        [XmlElement(Order = 1)]
        public ConfigurationSet Configurations;
    }

    /// <summary>
    /// Only the video source and video encoder slots exist; a null slot is left out of the XML,
    /// because XmlElement is not nullable by default.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    public class ConfigurationSet
    {
        /// <summary>
        /// Order 0 and 1 fix VideoSource before VideoEncoder inside Configurations.
        /// </summary>
        [XmlElement(Order = 0)]
        public VideoSourceConfiguration VideoSource;

        [XmlElement(Order = 1)]
        public VideoEncoder2Configuration VideoEncoder;
    }

    /// <summary>
    /// These request and response pairs have no members, so such a response is serialized as a bare
    /// wrapper element, and any children in such a request bind to no field.
    /// </summary>
    [MessageContract(WrapperName = "AddAudioClip", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class AddAudioClipRequest { }

    [MessageContract(WrapperName = "AddAudioClipResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class AddAudioClipResponse { }

    [MessageContract(WrapperName = "AddConfiguration", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class AddConfigurationRequest { }

    [MessageContract(WrapperName = "AddConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class AddConfigurationResponse { }

    [MessageContract(WrapperName = "CreateProfile", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class CreateProfileRequest { }

    [MessageContract(WrapperName = "CreateProfileResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class CreateProfileResponse { }

    [MessageContract(WrapperName = "GetAnalyticsConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetAnalyticsConfigurationsRequest { }

    [MessageContract(WrapperName = "GetAnalyticsConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetAnalyticsConfigurationsResponse { }

    [MessageContract(WrapperName = "GetAudioClips", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetAudioClipsRequest { }

    [MessageContract(WrapperName = "GetAudioClipsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetAudioClipsResponse { }

    [MessageContract(WrapperName = "GetAudioDecoderConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetAudioDecoderConfigurationOptionsRequest { }

    [MessageContract(WrapperName = "GetAudioDecoderConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetAudioDecoderConfigurationOptionsResponse { }

    [MessageContract(WrapperName = "GetAudioDecoderConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetAudioDecoderConfigurationsRequest { }

    [MessageContract(WrapperName = "GetAudioDecoderConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetAudioDecoderConfigurationsResponse { }

    [MessageContract(WrapperName = "GetAudioEncoderConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetAudioEncoderConfigurationOptionsRequest { }

    [MessageContract(WrapperName = "GetAudioEncoderConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetAudioEncoderConfigurationOptionsResponse { }

    [MessageContract(WrapperName = "GetAudioEncoderConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetAudioEncoderConfigurationsRequest { }

    [MessageContract(WrapperName = "GetAudioEncoderConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetAudioEncoderConfigurationsResponse { }

    [MessageContract(WrapperName = "GetAudioOutputConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetAudioOutputConfigurationsRequest { }

    [MessageContract(WrapperName = "GetAudioOutputConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetAudioOutputConfigurationsResponse { }

    [MessageContract(WrapperName = "GetAudioSourceConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetAudioSourceConfigurationsRequest { }

    [MessageContract(WrapperName = "GetAudioSourceConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetAudioSourceConfigurationsResponse { }

    [MessageContract(WrapperName = "GetMasks", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetMasksRequest { }

    [MessageContract(WrapperName = "GetMasksResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetMasksResponse { }

    [MessageContract(WrapperName = "GetMetadataConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetMetadataConfigurationsRequest { }

    [MessageContract(WrapperName = "GetMetadataConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetMetadataConfigurationsResponse { }

    [MessageContract(WrapperName = "GetOSDs", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetOSDsRequest { }

    [MessageContract(WrapperName = "GetOSDsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetOSDsResponse { }

    [MessageContract(WrapperName = "GetPlayingAudioClips", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetPlayingAudioClipsRequest { }

    [MessageContract(WrapperName = "GetPlayingAudioClipsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetPlayingAudioClipsResponse { }

    [MessageContract(WrapperName = "GetSnapshotUri", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetSnapshotUriRequest { }

    [MessageContract(WrapperName = "GetSnapshotUriResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetSnapshotUriResponse { }

    [MessageContract(WrapperName = "GetVideoEncoderConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetVideoEncoderConfigurationsRequest { }

    [MessageContract(WrapperName = "GetVideoEncoderConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetVideoEncoderConfigurationsResponse { }

    [MessageContract(WrapperName = "GetVideoSourceModes", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetVideoSourceModesRequest { }

    [MessageContract(WrapperName = "GetVideoSourceModesResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetVideoSourceModesResponse { }

    [MessageContract(WrapperName = "GetWebRTCConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetWebRTCConfigurationsRequest { }

    [MessageContract(WrapperName = "GetWebRTCConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class GetWebRTCConfigurationsResponse { }

    [MessageContract(WrapperName = "PlayAudioClip", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class PlayAudioClipRequest { }

    [MessageContract(WrapperName = "PlayAudioClipResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class PlayAudioClipResponse { }

    [MessageContract(WrapperName = "RemoveConfiguration", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class RemoveConfigurationRequest { }

    [MessageContract(WrapperName = "RemoveConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class RemoveConfigurationResponse { }

    [MessageContract(WrapperName = "SetEQPreset", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class SetEQPresetRequest { }

    [MessageContract(WrapperName = "SetEQPresetResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class SetEQPresetResponse { }

    [MessageContract(WrapperName = "SetWebRTCConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class SetWebRTCConfigurationsRequest { }

    [MessageContract(WrapperName = "SetWebRTCConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public class SetWebRTCConfigurationsResponse { }

    /// <summary>
    /// Base for the configuration types below: its members are written before a derived class's
    /// own, so a VideoSourceConfiguration comes out as the token attribute, then Name, UseCount,
    /// SourceToken and Bounds; Order values start again at 0 in each derived class.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ConfigurationEntity
    {
        [XmlAttribute]
        public string token;

        [XmlElement(Order = 0)]
        public string Name;

        /// <summary>
        /// UseCount is an int with no Specified flag, so it is always written, as
        /// &lt;UseCount&gt;0&lt;/UseCount&gt; when it is never set.
        /// </summary>
        [XmlElement(Order = 1)]
        public int UseCount;
    }

    /// <summary>
    /// Carries only the token attribute; it has no child elements.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class DeviceEntity
    {
        [XmlAttribute]
        public string token;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ReceiverConfiguration { }

    /// <summary>
    /// Adds the source token and a bounds rectangle after the inherited Name and UseCount elements.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoSourceConfiguration : ConfigurationEntity
    {
        [XmlElement(Order = 0)]
        public string SourceToken;

        /// <summary>
        /// Written as a Bounds element whose four numbers are attributes; see IntRectangle.
        /// </summary>
        [XmlElement(Order = 1)]
        public IntRectangle Bounds;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioSourceConfiguration : ConfigurationEntity
    {
        [XmlElement(Order = 0)]
        public string SourceToken;
    }

    /// <summary>
    /// All four ints are always written as attributes: x = 0, y = 0, width = 1920, height = 1080
    /// gives &lt;Bounds x="0" y="0" width="1920" height="1080"/&gt; wherever a field of this type
    /// is named Bounds.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class IntRectangle
    {
        [XmlAttribute]
        public int x;

        [XmlAttribute]
        public int y;

        [XmlAttribute]
        public int width;

        [XmlAttribute]
        public int height;
    }

    /// <summary>
    /// Encoding and Resolution follow the inherited token, Name and UseCount.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoEncoder2Configuration : ConfigurationEntity
    {
        [XmlElement(Order = 0)]
        public string Encoding;

        [XmlElement(Order = 1)]
        public VideoResolution2 Resolution;
    }

    /// <summary>
    /// Unlike IntRectangle, width and height here are child elements: Width = 1920, Height = 1080
    /// gives &lt;Width&gt;1920&lt;/Width&gt;&lt;Height&gt;1080&lt;/Height&gt;.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoResolution2
    {
        [XmlElement(Order = 0)]
        public int Width;

        [XmlElement(Order = 1)]
        public int Height;
    }

    /// <summary>
    /// Groups an encoding name with the list of resolutions given for it.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoEncoder2ConfigurationOptions
    {
        [XmlElement(Order = 0)]
        public string Encoding;

        [XmlElement(Order = 1)]
        public VideoResolution2[] ResolutionsAvailable;
    }

    /// <summary>
    /// Bitrate and SampleRate are ints with no Specified flag, so both are always written after
    /// Encoding, even when they are 0.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioEncoder2Configuration : ConfigurationEntity
    {
        [XmlElement(Order = 0)]
        public string Encoding;

        [XmlElement(Order = 1)]
        public int Bitrate;

        [XmlElement(Order = 2)]
        public int SampleRate;
    }

    /// <summary>
    /// XmlSerializer writes an enum value as its member name, so TransportProtocol.TCP appears as
    /// the text TCP.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum TransportProtocol
    {
        UDP,
        TCP,
        RTSP,
        HTTP,
    }

    /// <summary>
    /// The empty classes from here on have no fields, so any instance of one serializes as an
    /// element with no attributes and no content.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioClip { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioDecoderConfiguration { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioOutputConfiguration { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioOutputConfigurationOptions { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioSourceConfigurationOptions { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class EncoderInstanceInfo { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Mask { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MaskOptions { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MetadataConfiguration { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MetadataConfigurationOptions { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDConfiguration { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDConfigurationOptions { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoSourceConfigurationOptions { }
}
