// ONVIF service and data contracts of this namespace that 011 uses (the svcutil/xsd output is not in the
// repository): message contracts with the operation's wrapper element, data types with the element and
// attribute names and namespaces of the ONVIF schemas; operations the server does not offer have empty
// messages.
using System.ServiceModel;
using System.Xml.Serialization;

namespace OnvifServer.Replay
{
    /// <summary>
    /// Like the other port interfaces it declares no members, so implementing it commits a class to
    /// no operations.
    /// </summary>
    public interface ReplayPort { }

    [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver10/replay/wsdl", IsWrapped = true)]
    public class GetServiceCapabilitiesRequest { }

    /// <summary>
    /// Same shape as the recording service's capabilities response, differing only in the namespace
    /// of the wrapper and of its member.
    /// </summary>
    [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/replay/wsdl", IsWrapped = true)]
    public class GetServiceCapabilitiesResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/replay/wsdl", Order = 0)]
        public Capabilities Capabilities;

        public GetServiceCapabilitiesResponse()
        {
        }

        public GetServiceCapabilitiesResponse(Capabilities Capabilities)
        {
            this.Capabilities = Capabilities;
        }
    }

    /// <summary>
    /// The request holds one recording token as the sole element inside the GetReplayUri wrapper,
    /// in the replay wsdl namespace.
    /// </summary>
    [MessageContract(WrapperName = "GetReplayUri", WrapperNamespace = "http://www.onvif.org/ver10/replay/wsdl", IsWrapped = true)]
    public class GetReplayUriRequest
    {
        /// <summary>
        /// Null when the element is missing from the request, because nothing here supplies a
        /// default.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/replay/wsdl", Order = 0)]
        public string RecordingToken;

        public GetReplayUriRequest()
        {
        }

        public GetReplayUriRequest(string RecordingToken)
        {
            this.RecordingToken = RecordingToken;
        }
    }

    [MessageContract(WrapperName = "GetReplayUriResponse", WrapperNamespace = "http://www.onvif.org/ver10/replay/wsdl", IsWrapped = true)]
    public class GetReplayUriResponse
    {
        /// <summary>
        /// The URI travels as a bare string, so nothing in this type checks that it is well formed;
        /// whatever is assigned is written as is.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/replay/wsdl", Order = 0)]
        public string Uri;

        public GetReplayUriResponse()
        {
        }

        public GetReplayUriResponse(string Uri)
        {
            this.Uri = Uri;
        }
    }

    /// <summary>
    /// The replay namespace version of Capabilities; being empty, it serializes as a bare element.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/replay/wsdl")]
    public class Capabilities { }

    /// <summary>
    /// The configuration get and set messages are empty: a set request carries no configuration
    /// into the object, and a get response returns none.
    /// </summary>
    [MessageContract(WrapperName = "GetReplayConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/replay/wsdl", IsWrapped = true)]
    public class GetReplayConfigurationRequest { }

    [MessageContract(WrapperName = "GetReplayConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/replay/wsdl", IsWrapped = true)]
    public class GetReplayConfigurationResponse { }

    [MessageContract(WrapperName = "SetReplayConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/replay/wsdl", IsWrapped = true)]
    public class SetReplayConfigurationRequest { }

    [MessageContract(WrapperName = "SetReplayConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/replay/wsdl", IsWrapped = true)]
    public class SetReplayConfigurationResponse { }
}
