// ONVIF service and data contracts of this namespace that 011 uses (the svcutil/xsd output is not in the
// repository): message contracts with the operation's wrapper element, data types with the element and
// attribute names and namespaces of the ONVIF schemas; operations the server does not offer have empty
// messages.
using System.ServiceModel;
using System.Xml.Serialization;

namespace OnvifServer.Media
{
    /// <summary>
    /// The classes below put operation wrappers in the media wsdl namespace and data types in the
    /// ONVIF schema namespace.
    /// </summary>
    public interface Media { }

    /// <summary>
    /// Wrapper-only request; nothing inside GetServiceCapabilities is bound.
    /// </summary>
    [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetServiceCapabilitiesRequest { }

    [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetServiceCapabilitiesResponse
    {
        /// <summary>
        /// Capabilities here resolves to this namespace's own class, not the events type of the
        /// same simple name, so it carries child elements rather than the events attributes.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)]
        public Capabilities Capabilities;

        public GetServiceCapabilitiesResponse()
        {
        }

        public GetServiceCapabilitiesResponse(Capabilities Capabilities)
        {
            this.Capabilities = Capabilities;
        }
    }

    [MessageContract(WrapperName = "GetProfiles", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetProfilesRequest { }

    [MessageContract(WrapperName = "GetProfilesResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetProfilesResponse
    {
        /// <summary>
        /// Each profile becomes its own Profiles element directly under the wrapper, with no
        /// container element; a null or empty array gives an empty GetProfilesResponse.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)]
        [XmlElement("Profiles")]
        public Profile[] Profiles;

        public GetProfilesResponse()
        {
        }

        public GetProfilesResponse(Profile[] Profiles)
        {
            this.Profiles = Profiles;
        }
    }

    [MessageContract(WrapperName = "GetProfile", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetProfileRequest
    {
        /// <summary>
        /// A missing ProfileToken element leaves null, which reaches the handler as is.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)]
        public string ProfileToken;

        public GetProfileRequest()
        {
        }

        public GetProfileRequest(string ProfileToken)
        {
            this.ProfileToken = ProfileToken;
        }
    }

    [MessageContract(WrapperName = "GetProfileResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetProfileResponse
    {
        /// <summary>
        /// A null Profile omits the element, leaving an empty wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)]
        public Profile Profile;

        public GetProfileResponse()
        {
        }

        public GetProfileResponse(Profile Profile)
        {
            this.Profile = Profile;
        }
    }

    [MessageContract(WrapperName = "GetVideoSources", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetVideoSourcesRequest { }

    [MessageContract(WrapperName = "GetVideoSourcesResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetVideoSourcesResponse
    {
        /// <summary>
        /// Same flattening as Profiles: one VideoSources element per entry.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)]
        [XmlElement("VideoSources")]
        public VideoSource[] VideoSources;

        public GetVideoSourcesResponse()
        {
        }

        public GetVideoSourcesResponse(VideoSource[] VideoSources)
        {
            this.VideoSources = VideoSources;
        }
    }

    [MessageContract(WrapperName = "GetAudioSources", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetAudioSourcesRequest { }

    [MessageContract(WrapperName = "GetAudioSourcesResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetAudioSourcesResponse
    {
        /// <summary>
        /// One AudioSources element per entry; null writes none.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)]
        [XmlElement("AudioSources")]
        public AudioSource[] AudioSources;

        public GetAudioSourcesResponse()
        {
        }

        public GetAudioSourcesResponse(AudioSource[] AudioSources)
        {
            this.AudioSources = AudioSources;
        }
    }

    [MessageContract(WrapperName = "GetAudioOutputs", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetAudioOutputsRequest { }

    [MessageContract(WrapperName = "GetAudioOutputsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetAudioOutputsResponse
    {
        /// <summary>
        /// One AudioOutputs element per entry; null writes none.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)]
        [XmlElement("AudioOutputs")]
        public AudioOutput[] AudioOutputs;

        public GetAudioOutputsResponse()
        {
        }

        public GetAudioOutputsResponse(AudioOutput[] AudioOutputs)
        {
            this.AudioOutputs = AudioOutputs;
        }
    }

    [MessageContract(WrapperName = "GetStreamUri", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetStreamUriRequest
    {
        /// <summary>
        /// StreamSetup comes before ProfileToken on the wire. StreamSetup has no members, so its
        /// content is not read, and only ProfileToken carries data to the handler.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)]
        public StreamSetup StreamSetup;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 1)]
        public string ProfileToken;

        public GetStreamUriRequest()
        {
        }

        public GetStreamUriRequest(StreamSetup StreamSetup, string ProfileToken)
        {
            this.StreamSetup = StreamSetup;
            this.ProfileToken = ProfileToken;
        }
    }

    [MessageContract(WrapperName = "GetStreamUriResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetStreamUriResponse
    {
        /// <summary>
        /// A null MediaUri omits the element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)]
        public MediaUri MediaUri;

        public GetStreamUriResponse()
        {
        }

        public GetStreamUriResponse(MediaUri MediaUri)
        {
            this.MediaUri = MediaUri;
        }
    }

    [MessageContract(WrapperName = "GetVideoSourceConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetVideoSourceConfigurationsRequest { }

    [MessageContract(WrapperName = "GetVideoSourceConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetVideoSourceConfigurationsResponse
    {
        /// <summary>
        /// Each entry becomes a Configurations element that carries the token attribute and the
        /// Name and UseCount elements inherited from ConfigurationEntity before its own fields.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)]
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

    [MessageContract(WrapperName = "GetVideoSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetVideoSourceConfigurationRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)]
        public string ConfigurationToken;

        public GetVideoSourceConfigurationRequest()
        {
        }

        public GetVideoSourceConfigurationRequest(string ConfigurationToken)
        {
            this.ConfigurationToken = ConfigurationToken;
        }
    }

    [MessageContract(WrapperName = "GetVideoSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public class GetVideoSourceConfigurationResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)]
        public VideoSourceConfiguration Configuration;

        public GetVideoSourceConfigurationResponse()
        {
        }

        public GetVideoSourceConfigurationResponse(VideoSourceConfiguration Configuration)
        {
            this.Configuration = Configuration;
        }
    }

    /// <summary>
    /// Unlike the events capabilities, these are child elements, written ProfileCapabilities before
    /// StreamingCapabilities; a null child is omitted.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    public class Capabilities
    {
        [XmlElement(Order = 0)]
        public ProfileCapabilities ProfileCapabilities;

        [XmlElement(Order = 1)]
        public StreamingCapabilities StreamingCapabilities;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    public class ProfileCapabilities
    {
        /// <summary>
        /// Written only when MaximumNumberOfProfilesSpecified is true; for example, 4 with the flag
        /// left false writes no attribute.
        /// </summary>
        [XmlAttribute]
        public int MaximumNumberOfProfiles;

        [XmlIgnore]
        public bool MaximumNumberOfProfilesSpecified;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    public class StreamingCapabilities
    {
        /// <summary>
        /// Each flag appears only when its Specified partner is true; RTP_TCP = true with
        /// RTP_TCPSpecified = false writes no RTP_TCP attribute, so a client sees the value as not
        /// stated.
        /// </summary>
        [XmlAttribute]
        public bool RTP_TCP;

        [XmlIgnore]
        public bool RTP_TCPSpecified;

        [XmlAttribute]
        public bool RTP_RTSP_TCP;

        [XmlIgnore]
        public bool RTP_RTSP_TCPSpecified;
    }

    /// <summary>
    /// The XmlSerializer writes base-class members before derived ones, so a
    /// VideoSourceConfiguration comes out as Name, UseCount, SourceToken, Bounds, even though
    /// SourceToken also has Order 0: Order only ranks members within one class.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ConfigurationEntity
    {
        [XmlAttribute]
        public string token;

        [XmlElement(Order = 0)]
        public string Name;

        /// <summary>
        /// UseCount has no Specified partner, so it is always written, as 0 when unset.
        /// </summary>
        [XmlElement(Order = 1)]
        public int UseCount;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Profile
    {
        /// <summary>
        /// The Profile element's name comes from the member that holds it, but its children, such
        /// as Name, are in the schema namespace given by XmlType.
        /// </summary>
        [XmlAttribute]
        public string token;

        /// <summary>
        /// The @ lets the keyword fixed serve as a field name; the attribute is written as fixed,
        /// and only when fixedSpecified is true.
        /// </summary>
        [XmlAttribute]
        public bool @fixed;

        [XmlIgnore]
        public bool fixedSpecified;

        [XmlElement(Order = 0)]
        public string Name;

        /// <summary>
        /// Configurations follow Name in Order 1 to 3; a null one omits its element, so a profile
        /// can be sent with any subset of them.
        /// </summary>
        [XmlElement(Order = 1)]
        public VideoSourceConfiguration VideoSourceConfiguration;

        [XmlElement(Order = 2)]
        public AudioSourceConfiguration AudioSourceConfiguration;

        [XmlElement(Order = 3)]
        public VideoEncoderConfiguration VideoEncoderConfiguration;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoSourceConfiguration : ConfigurationEntity
    {
        [XmlElement(Order = 0)]
        public string SourceToken;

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
    /// All four attributes are ints with no Specified partners, so every IntRectangle writes x, y,
    /// width and height, zeros included.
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
    /// Members serialize by name, so the XML text is JPEG, MPEG4 or H264, and renaming a member
    /// changes the wire value; an unset Encoding field is JPEG, because that member is 0.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum VideoEncoding
    {
        JPEG,
        MPEG4,
        H264,
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoEncoderConfiguration : ConfigurationEntity
    {
        [XmlElement(Order = 0)]
        public VideoEncoding Encoding;

        [XmlElement(Order = 1)]
        public VideoResolution Resolution;

        /// <summary>
        /// A float with no Specified partner, so it is always written, 0 when unset.
        /// </summary>
        [XmlElement(Order = 2)]
        public float Quality;

        /// <summary>
        /// A null Multicast omits the element; the fields before it are value types and always
        /// appear.
        /// </summary>
        [XmlElement(Order = 3)]
        public MulticastConfiguration Multicast;

        /// <summary>
        /// Raw xs:duration text, e.g. "PT60S"; a null string omits the element.
        /// </summary>
        [XmlElement(Order = 4, DataType = "duration")]
        public string SessionTimeout;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoResolution
    {
        [XmlElement(Order = 0)]
        public int Width;

        [XmlElement(Order = 1)]
        public int Height;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MulticastConfiguration
    {
        /// <summary>
        /// Written as Address, Port, TTL, AutoStart; the last three are value types, so they appear
        /// even when left at 0 or false.
        /// </summary>
        [XmlElement(Order = 0)]
        public IPAddress Address;

        [XmlElement(Order = 1)]
        public int Port;

        [XmlElement(Order = 2)]
        public int TTL;

        [XmlElement(Order = 3)]
        public bool AutoStart;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class IPAddress
    {
        [XmlElement(Order = 0)]
        public IPType Type;

        /// <summary>
        /// IPv4Address stays a plain string and is written after Type without any parsing.
        /// </summary>
        [XmlElement(Order = 1)]
        public string IPv4Address;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoSource
    {
        [XmlAttribute]
        public string token;

        /// <summary>
        /// Framerate and Resolution follow the token attribute; a null Resolution omits its
        /// element.
        /// </summary>
        [XmlElement(Order = 0)]
        public float Framerate;

        [XmlElement(Order = 1)]
        public VideoResolution Resolution;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioSource
    {
        [XmlAttribute]
        public string token;

        /// <summary>
        /// Channels has no Specified partner, so it is always written.
        /// </summary>
        [XmlElement(Order = 0)]
        public int Channels;
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioOutput
    {
        /// <summary>
        /// Only the token attribute is modelled; null omits it, leaving an empty element.
        /// </summary>
        [XmlAttribute]
        public string token;
    }

    /// <summary>
    /// No members: a StreamSetup element's content is neither read nor written.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class StreamSetup { }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MediaUri
    {
        [XmlElement(Order = 0)]
        public string Uri;

        /// <summary>
        /// Both bools are always written, as false when unset; Timeout keeps the raw duration text,
        /// and null omits it.
        /// </summary>
        [XmlElement(Order = 1)]
        public bool InvalidAfterConnect;

        [XmlElement(Order = 2)]
        public bool InvalidAfterReboot;

        [XmlElement(Order = 3, DataType = "duration")]
        public string Timeout;
    }
}
