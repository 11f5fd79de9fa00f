// ONVIF service and data contracts of this namespace that 011 uses (the svcutil/xsd output is not in the
// repository): message contracts with the operation's wrapper element, data types with the element and
// attribute names and namespaces of the ONVIF schemas; operations the server does not offer have empty
// messages.
using System.ServiceModel;
using System.Xml;
using System.Xml.Serialization;

namespace OnvifServer.DeviceManagement
{
    /// <summary>
    /// Declares no members and has no attributes, so it adds no operations of its own; each message
    /// class below stands alone as its own contract.
    /// </summary>
    public interface Device { }

    /// <summary>
    /// Request wrapper GetServices in the device wsdl namespace. Because the contract is wrapped,
    /// the body is a single GetServices element with IncludeCapability as its only child, so a
    /// request with the flag set arrives as IncludeCapability true inside that wrapper.
    /// </summary>
    [MessageContract(WrapperName = "GetServices", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetServicesRequest
    {
        /// <summary>
        /// Order 0 is this member's position among the body members; with only one member it simply
        /// comes first. A new instance holds false until the constructor or the serializer assigns
        /// it, so a handler reading it sees false whenever nothing set it.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)]
        public bool IncludeCapability;

        /// <summary>
        /// Declaring the one-argument constructor removes the implicit parameterless one, so it is
        /// written out here. That lets an instance be created empty and then filled field by field.
        /// </summary>
        public GetServicesRequest()
        {
        }

        /// <summary>
        /// Copies the argument into the field. `this.` is required because the parameter has the
        /// field's name; without it the assignment would write the parameter to itself and leave
        /// the field false.
        /// </summary>
        public GetServicesRequest(bool IncludeCapability)
        {
            this.IncludeCapability = IncludeCapability;
        }
    }

    /// <summary>
    /// Response wrapper GetServicesResponse holding the list of services. Because the array member
    /// is flattened, three Service entries produce three sibling Service elements directly inside
    /// the wrapper, with no enclosing array element.
    /// </summary>
    [MessageContract(WrapperName = "GetServicesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetServicesResponse
    {
        /// <summary>
        /// XmlElement("Service") is what flattens the array into repeated elements named after the
        /// attribute's argument rather than the field. An empty array or a null one writes no
        /// Service element at all.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)]
        [XmlElement("Service")]
        public Service[] Service;

        public GetServicesResponse()
        {
        }

        /// <summary>
        /// Stores a reference to the caller's array, not a copy. Any change to that array's entries
        /// before the reply is serialized therefore shows up in the reply.
        /// </summary>
        public GetServicesResponse(Service[] Service)
        {
            this.Service = Service;
        }
    }

    /// <summary>
    /// Wraps one DeviceServiceCapabilities value as a Capabilities element in the device wsdl
    /// namespace. Its Network, Security and System children come from that type, which is defined
    /// in this namespace as well.
    /// </summary>
    [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetServiceCapabilitiesResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)]
        public DeviceServiceCapabilities Capabilities;

        public GetServiceCapabilitiesResponse()
        {
        }

        public GetServiceCapabilitiesResponse(DeviceServiceCapabilities Capabilities)
        {
            this.Capabilities = Capabilities;
        }
    }

    /// <summary>
    /// Request for GetCapabilities. The categories asked for arrive as an array: a body with
    /// Category elements Device and Media deserializes into a two-entry array holding
    /// CapabilityCategory.Device and CapabilityCategory.Media.
    /// </summary>
    [MessageContract(WrapperName = "GetCapabilities", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetCapabilitiesRequest
    {
        /// <summary>
        /// Flattened like Service: each Category element maps to one array entry. Its text must
        /// match a CapabilityCategory member name exactly, so a value outside that enum makes
        /// deserialization fail rather than yielding an entry.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)]
        [XmlElement("Category")]
        public CapabilityCategory[] Category;

        public GetCapabilitiesRequest()
        {
        }

        public GetCapabilitiesRequest(CapabilityCategory[] Category)
        {
            this.Category = Category;
        }
    }

    /// <summary>
    /// Reply wrapper with one Capabilities element. The element takes the device wsdl namespace
    /// from its body member. The Capabilities type is declared in the schema namespace, so its
    /// Device, Events and Media children are written in the schema namespace.
    /// </summary>
    [MessageContract(WrapperName = "GetCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetCapabilitiesResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)]
        public Capabilities Capabilities;

        public GetCapabilitiesResponse()
        {
        }

        public GetCapabilitiesResponse(Capabilities Capabilities)
        {
            this.Capabilities = Capabilities;
        }
    }

    /// <summary>
    /// Unlike the single-member replies, this one has five body members. The Order values 0 to 4
    /// fix the sequence Manufacturer, Model, FirmwareVersion, SerialNumber, HardwareId inside the
    /// wrapper, so moving a member on the wire means changing its Order, not its place in the
    /// class.
    /// </summary>
    [MessageContract(WrapperName = "GetDeviceInformationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDeviceInformationResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)]
        public string Manufacturer;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 1)]
        public string Model;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 2)]
        public string FirmwareVersion;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 3)]
        public string SerialNumber;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 4)]
        public string HardwareId;

        public GetDeviceInformationResponse()
        {
        }

        /// <summary>
        /// Parameters come in the same order as the Order values, so positional calls must pass the
        /// manufacturer first and the hardware id last. Swapping two strings still compiles but
        /// sends each value under the wrong element name.
        /// </summary>
        public GetDeviceInformationResponse(string Manufacturer, string Model, string FirmwareVersion, string SerialNumber, string HardwareId)
        {
            this.Manufacturer = Manufacturer;
            this.Model = Model;
            this.FirmwareVersion = FirmwareVersion;
            this.SerialNumber = SerialNumber;
            this.HardwareId = HardwareId;
        }
    }

    /// <summary>
    /// Carries one SystemDateTime. That value nests the type, the daylight flag, a TimeZone and a
    /// UTCDateTime, whose Time and Date parts are the schema classes declared further down in this
    /// namespace.
    /// </summary>
    [MessageContract(WrapperName = "GetSystemDateAndTimeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetSystemDateAndTimeResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)]
        public SystemDateTime SystemDateAndTime;

        public GetSystemDateAndTimeResponse()
        {
        }

        public GetSystemDateAndTimeResponse(SystemDateTime SystemDateAndTime)
        {
            this.SystemDateAndTime = SystemDateAndTime;
        }
    }

    /// <summary>
    /// Returns a single WsdlUrl string element. The string is sent as text, and nothing here checks
    /// that it is a URL.
    /// </summary>
    [MessageContract(WrapperName = "GetWsdlUrlResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetWsdlUrlResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)]
        public string WsdlUrl;

        public GetWsdlUrlResponse()
        {
        }

        public GetWsdlUrlResponse(string WsdlUrl)
        {
            this.WsdlUrl = WsdlUrl;
        }
    }

    /// <summary>
    /// Writes one NetworkProtocols element per entry. For example, an array holding an HTTP entry
    /// and an RTSP entry yields two NetworkProtocols elements, each with Name, Enabled and Port
    /// children.
    /// </summary>
    [MessageContract(WrapperName = "GetNetworkProtocolsResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetNetworkProtocolsResponse
    {
        /// <summary>
        /// The element name is the attribute's argument, plural like the field. It is repeated once
        /// for each entry instead of wrapping all the entries.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)]
        [XmlElement("NetworkProtocols")]
        public NetworkProtocol[] NetworkProtocols;

        public GetNetworkProtocolsResponse()
        {
        }

        public GetNetworkProtocolsResponse(NetworkProtocol[] NetworkProtocols)
        {
            this.NetworkProtocols = NetworkProtocols;
        }
    }

    /// <summary>
    /// DiscoveryMode is an enum, so this reply always has a value. A new response holds
    /// Discoverable, the enum's first member, until the field is set.
    /// </summary>
    [MessageContract(WrapperName = "GetDiscoveryModeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDiscoveryModeResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)]
        public DiscoveryMode DiscoveryMode;

        public GetDiscoveryModeResponse()
        {
        }

        public GetDiscoveryModeResponse(DiscoveryMode DiscoveryMode)
        {
            this.DiscoveryMode = DiscoveryMode;
        }
    }

    /// <summary>
    /// HostnameInformation holds only FromDHCP, so this reply can report that flag and nothing else
    /// about the host name.
    /// </summary>
    [MessageContract(WrapperName = "GetHostnameResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetHostnameResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)]
        public HostnameInformation HostnameInformation;

        public GetHostnameResponse()
        {
        }

        public GetHostnameResponse(HostnameInformation HostnameInformation)
        {
            this.HostnameInformation = HostnameInformation;
        }
    }

    /// <summary>
    /// Same shape as the hostname reply: a DNSInformation whose only member is FromDHCP.
    /// </summary>
    [MessageContract(WrapperName = "GetDNSResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDNSResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)]
        public DNSInformation DNSInformation;

        public GetDNSResponse()
        {
        }

        public GetDNSResponse(DNSInformation DNSInformation)
        {
            this.DNSInformation = DNSInformation;
        }
    }

    /// <summary>
    /// Same shape again: NTPInformation carries only FromDHCP.
    /// </summary>
    [MessageContract(WrapperName = "GetNTPResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetNTPResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)]
        public NTPInformation NTPInformation;

        public GetNTPResponse()
        {
        }

        public GetNTPResponse(NTPInformation NTPInformation)
        {
            this.NTPInformation = NTPInformation;
        }
    }

    /// <summary>
    /// Its NetworkGateway type declares no members, so this reply can carry at most an empty
    /// NetworkGateway element.
    /// </summary>
    [MessageContract(WrapperName = "GetNetworkDefaultGatewayResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetNetworkDefaultGatewayResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)]
        public NetworkGateway NetworkGateway;

        public GetNetworkDefaultGatewayResponse()
        {
        }

        public GetNetworkDefaultGatewayResponse(NetworkGateway NetworkGateway)
        {
            this.NetworkGateway = NetworkGateway;
        }
    }

    /// <summary>
    /// With no body members, the wrapped message is just the AddIPAddressFilter element in the
    /// device wsdl namespace with nothing inside. The same holds for every member-less contract
    /// that follows. Each pairs a request wrapper named after the operation with a reply wrapper
    /// named after the operation plus Response.
    /// </summary>
    [MessageContract(WrapperName = "AddIPAddressFilter", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class AddIPAddressFilterRequest { }

    [MessageContract(WrapperName = "AddIPAddressFilterResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class AddIPAddressFilterResponse { }

    [MessageContract(WrapperName = "AddScopes", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class AddScopesRequest { }

    [MessageContract(WrapperName = "AddScopesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class AddScopesResponse { }

    [MessageContract(WrapperName = "CreateCertificate", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class CreateCertificateRequest { }

    [MessageContract(WrapperName = "CreateCertificateResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class CreateCertificateResponse { }

    [MessageContract(WrapperName = "CreateDot1XConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class CreateDot1XConfigurationRequest { }

    [MessageContract(WrapperName = "CreateDot1XConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class CreateDot1XConfigurationResponse { }

    [MessageContract(WrapperName = "CreateStorageConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class CreateStorageConfigurationRequest { }

    [MessageContract(WrapperName = "CreateStorageConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class CreateStorageConfigurationResponse { }

    [MessageContract(WrapperName = "CreateUsers", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class CreateUsersRequest { }

    [MessageContract(WrapperName = "CreateUsersResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class CreateUsersResponse { }

    [MessageContract(WrapperName = "DeleteCertificates", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class DeleteCertificatesRequest { }

    [MessageContract(WrapperName = "DeleteCertificatesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class DeleteCertificatesResponse { }

    [MessageContract(WrapperName = "DeleteDot1XConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class DeleteDot1XConfigurationRequest { }

    [MessageContract(WrapperName = "DeleteDot1XConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class DeleteDot1XConfigurationResponse { }

    [MessageContract(WrapperName = "DeleteGeoLocation", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class DeleteGeoLocationRequest { }

    [MessageContract(WrapperName = "DeleteGeoLocationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class DeleteGeoLocationResponse { }

    [MessageContract(WrapperName = "DeleteStorageConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class DeleteStorageConfigurationRequest { }

    [MessageContract(WrapperName = "DeleteStorageConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class DeleteStorageConfigurationResponse { }

    [MessageContract(WrapperName = "DeleteUsers", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class DeleteUsersRequest { }

    [MessageContract(WrapperName = "DeleteUsersResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class DeleteUsersResponse { }

    [MessageContract(WrapperName = "GetAccessPolicy", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetAccessPolicyRequest { }

    [MessageContract(WrapperName = "GetAccessPolicyResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetAccessPolicyResponse { }

    [MessageContract(WrapperName = "GetAuthFailureWarningConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetAuthFailureWarningConfigurationRequest { }

    [MessageContract(WrapperName = "GetAuthFailureWarningConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetAuthFailureWarningConfigurationResponse { }

    [MessageContract(WrapperName = "GetAuthFailureWarningOptions", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetAuthFailureWarningOptionsRequest { }

    [MessageContract(WrapperName = "GetAuthFailureWarningOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetAuthFailureWarningOptionsResponse { }

    [MessageContract(WrapperName = "GetCACertificates", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetCACertificatesRequest { }

    [MessageContract(WrapperName = "GetCACertificatesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetCACertificatesResponse { }

    [MessageContract(WrapperName = "GetCertificateInformation", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetCertificateInformationRequest { }

    [MessageContract(WrapperName = "GetCertificateInformationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetCertificateInformationResponse { }

    [MessageContract(WrapperName = "GetCertificates", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetCertificatesRequest { }

    [MessageContract(WrapperName = "GetCertificatesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetCertificatesResponse { }

    [MessageContract(WrapperName = "GetCertificatesStatus", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetCertificatesStatusRequest { }

    [MessageContract(WrapperName = "GetCertificatesStatusResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetCertificatesStatusResponse { }

    [MessageContract(WrapperName = "GetClientCertificateMode", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetClientCertificateModeRequest { }

    [MessageContract(WrapperName = "GetClientCertificateModeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetClientCertificateModeResponse { }

    /// <summary>
    /// Has no body members, so the empty GetDNS wrapper is the whole request. Its reply is the
    /// GetDNSResponse class that carries DNSInformation.
    /// </summary>
    [MessageContract(WrapperName = "GetDNS", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDNSRequest { }

    [MessageContract(WrapperName = "GetDPAddresses", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDPAddressesRequest { }

    [MessageContract(WrapperName = "GetDPAddressesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDPAddressesResponse { }

    /// <summary>
    /// Pairs with the five-field GetDeviceInformationResponse. The request itself carries nothing
    /// beyond its wrapper element.
    /// </summary>
    [MessageContract(WrapperName = "GetDeviceInformation", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDeviceInformationRequest { }

    /// <summary>
    /// An empty request; the data flows only the other way, in GetDiscoveryModeResponse's enum
    /// value.
    /// </summary>
    [MessageContract(WrapperName = "GetDiscoveryMode", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDiscoveryModeRequest { }

    [MessageContract(WrapperName = "GetDot11Capabilities", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDot11CapabilitiesRequest { }

    [MessageContract(WrapperName = "GetDot11CapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDot11CapabilitiesResponse { }

    [MessageContract(WrapperName = "GetDot11Status", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDot11StatusRequest { }

    [MessageContract(WrapperName = "GetDot11StatusResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDot11StatusResponse { }

    [MessageContract(WrapperName = "GetDot1XConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDot1XConfigurationRequest { }

    [MessageContract(WrapperName = "GetDot1XConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDot1XConfigurationResponse { }

    [MessageContract(WrapperName = "GetDot1XConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDot1XConfigurationsRequest { }

    [MessageContract(WrapperName = "GetDot1XConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDot1XConfigurationsResponse { }

    [MessageContract(WrapperName = "GetDynamicDNS", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDynamicDNSRequest { }

    [MessageContract(WrapperName = "GetDynamicDNSResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetDynamicDNSResponse { }

    [MessageContract(WrapperName = "GetEndpointReference", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetEndpointReferenceRequest { }

    [MessageContract(WrapperName = "GetEndpointReferenceResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetEndpointReferenceResponse { }

    [MessageContract(WrapperName = "GetGeoLocation", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetGeoLocationRequest { }

    [MessageContract(WrapperName = "GetGeoLocationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetGeoLocationResponse { }

    /// <summary>
    /// An empty request whose reply, GetHostnameResponse, carries the HostnameInformation.
    /// </summary>
    [MessageContract(WrapperName = "GetHostname", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetHostnameRequest { }

    [MessageContract(WrapperName = "GetIPAddressFilter", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetIPAddressFilterRequest { }

    [MessageContract(WrapperName = "GetIPAddressFilterResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetIPAddressFilterResponse { }

    /// <summary>
    /// An empty request answered by GetNTPResponse.
    /// </summary>
    [MessageContract(WrapperName = "GetNTP", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetNTPRequest { }

    /// <summary>
    /// An empty request answered by GetNetworkDefaultGatewayResponse, whose gateway type has no
    /// members either.
    /// </summary>
    [MessageContract(WrapperName = "GetNetworkDefaultGateway", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetNetworkDefaultGatewayRequest { }

    [MessageContract(WrapperName = "GetNetworkInterfaces", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetNetworkInterfacesRequest { }

    [MessageContract(WrapperName = "GetNetworkInterfacesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetNetworkInterfacesResponse { }

    /// <summary>
    /// An empty request answered by the flattened NetworkProtocols array of
    /// GetNetworkProtocolsResponse.
    /// </summary>
    [MessageContract(WrapperName = "GetNetworkProtocols", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetNetworkProtocolsRequest { }

    [MessageContract(WrapperName = "GetPasswordComplexityConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetPasswordComplexityConfigurationRequest { }

    [MessageContract(WrapperName = "GetPasswordComplexityConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetPasswordComplexityConfigurationResponse { }

    [MessageContract(WrapperName = "GetPasswordComplexityOptions", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetPasswordComplexityOptionsRequest { }

    [MessageContract(WrapperName = "GetPasswordComplexityOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetPasswordComplexityOptionsResponse { }

    [MessageContract(WrapperName = "GetPasswordHistoryConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetPasswordHistoryConfigurationRequest { }

    [MessageContract(WrapperName = "GetPasswordHistoryConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetPasswordHistoryConfigurationResponse { }

    /// <summary>
    /// The wrapper element is GetPkcs10Request. The class name appends Request to it, like every
    /// request class here, which doubles the suffix; the reply's wrapper is
    /// GetPkcs10RequestResponse.
    /// </summary>
    [MessageContract(WrapperName = "GetPkcs10Request", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetPkcs10RequestRequest { }

    [MessageContract(WrapperName = "GetPkcs10RequestResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetPkcs10RequestResponse { }

    [MessageContract(WrapperName = "GetRelayOutputs", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetRelayOutputsRequest { }

    [MessageContract(WrapperName = "GetRelayOutputsResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetRelayOutputsResponse { }

    [MessageContract(WrapperName = "GetRemoteDiscoveryMode", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetRemoteDiscoveryModeRequest { }

    [MessageContract(WrapperName = "GetRemoteDiscoveryModeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetRemoteDiscoveryModeResponse { }

    [MessageContract(WrapperName = "GetRemoteUser", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetRemoteUserRequest { }

    [MessageContract(WrapperName = "GetRemoteUserResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetRemoteUserResponse { }

    [MessageContract(WrapperName = "GetScopes", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetScopesRequest { }

    [MessageContract(WrapperName = "GetScopesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetScopesResponse { }

    /// <summary>
    /// An empty request answered by GetServiceCapabilitiesResponse and its
    /// DeviceServiceCapabilities.
    /// </summary>
    [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetServiceCapabilitiesRequest { }

    [MessageContract(WrapperName = "GetStorageConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetStorageConfigurationRequest { }

    [MessageContract(WrapperName = "GetStorageConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetStorageConfigurationResponse { }

    [MessageContract(WrapperName = "GetStorageConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetStorageConfigurationsRequest { }

    [MessageContract(WrapperName = "GetStorageConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetStorageConfigurationsResponse { }

    [MessageContract(WrapperName = "GetSystemBackup", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetSystemBackupRequest { }

    [MessageContract(WrapperName = "GetSystemBackupResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetSystemBackupResponse { }

    /// <summary>
    /// An empty request answered by GetSystemDateAndTimeResponse.
    /// </summary>
    [MessageContract(WrapperName = "GetSystemDateAndTime", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetSystemDateAndTimeRequest { }

    [MessageContract(WrapperName = "GetSystemLog", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetSystemLogRequest { }

    [MessageContract(WrapperName = "GetSystemLogResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetSystemLogResponse { }

    [MessageContract(WrapperName = "GetSystemSupportInformation", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetSystemSupportInformationRequest { }

    [MessageContract(WrapperName = "GetSystemSupportInformationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetSystemSupportInformationResponse { }

    [MessageContract(WrapperName = "GetSystemUris", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetSystemUrisRequest { }

    [MessageContract(WrapperName = "GetSystemUrisResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetSystemUrisResponse { }

    [MessageContract(WrapperName = "GetUsers", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetUsersRequest { }

    [MessageContract(WrapperName = "GetUsersResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetUsersResponse { }

    /// <summary>
    /// An empty request answered by the single WsdlUrl string.
    /// </summary>
    [MessageContract(WrapperName = "GetWsdlUrl", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetWsdlUrlRequest { }

    [MessageContract(WrapperName = "GetZeroConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetZeroConfigurationRequest { }

    [MessageContract(WrapperName = "GetZeroConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetZeroConfigurationResponse { }

    [MessageContract(WrapperName = "LoadCACertificates", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class LoadCACertificatesRequest { }

    [MessageContract(WrapperName = "LoadCACertificatesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class LoadCACertificatesResponse { }

    [MessageContract(WrapperName = "LoadCertificateWithPrivateKey", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class LoadCertificateWithPrivateKeyRequest { }

    [MessageContract(WrapperName = "LoadCertificateWithPrivateKeyResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class LoadCertificateWithPrivateKeyResponse { }

    [MessageContract(WrapperName = "LoadCertificates", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class LoadCertificatesRequest { }

    [MessageContract(WrapperName = "LoadCertificatesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class LoadCertificatesResponse { }

    [MessageContract(WrapperName = "RemoveIPAddressFilter", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class RemoveIPAddressFilterRequest { }

    [MessageContract(WrapperName = "RemoveIPAddressFilterResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class RemoveIPAddressFilterResponse { }

    [MessageContract(WrapperName = "RemoveScopes", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class RemoveScopesRequest { }

    [MessageContract(WrapperName = "RemoveScopesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class RemoveScopesResponse { }

    [MessageContract(WrapperName = "RestoreSystem", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class RestoreSystemRequest { }

    [MessageContract(WrapperName = "RestoreSystemResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class RestoreSystemResponse { }

    [MessageContract(WrapperName = "ScanAvailableDot11Networks", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class ScanAvailableDot11NetworksRequest { }

    [MessageContract(WrapperName = "ScanAvailableDot11NetworksResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class ScanAvailableDot11NetworksResponse { }

    [MessageContract(WrapperName = "SendAuxiliaryCommand", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SendAuxiliaryCommandRequest { }

    [MessageContract(WrapperName = "SendAuxiliaryCommandResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SendAuxiliaryCommandResponse { }

    [MessageContract(WrapperName = "SetAccessPolicy", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetAccessPolicyRequest { }

    [MessageContract(WrapperName = "SetAccessPolicyResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetAccessPolicyResponse { }

    [MessageContract(WrapperName = "SetAuthFailureWarningConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetAuthFailureWarningConfigurationRequest { }

    [MessageContract(WrapperName = "SetAuthFailureWarningConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetAuthFailureWarningConfigurationResponse { }

    [MessageContract(WrapperName = "SetCertificatesStatus", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetCertificatesStatusRequest { }

    [MessageContract(WrapperName = "SetCertificatesStatusResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetCertificatesStatusResponse { }

    [MessageContract(WrapperName = "SetClientCertificateMode", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetClientCertificateModeRequest { }

    [MessageContract(WrapperName = "SetClientCertificateModeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetClientCertificateModeResponse { }

    /// <summary>
    /// Has no members, so it cannot deliver any DNS setting. DNSInformation appears only on the
    /// reply side, in GetDNSResponse.
    /// </summary>
    [MessageContract(WrapperName = "SetDNS", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetDNSRequest { }

    [MessageContract(WrapperName = "SetDNSResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetDNSResponse { }

    [MessageContract(WrapperName = "SetDPAddresses", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetDPAddressesRequest { }

    [MessageContract(WrapperName = "SetDPAddressesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetDPAddressesResponse { }

    /// <summary>
    /// Carries no DiscoveryMode value; the enum is used only in GetDiscoveryModeResponse.
    /// </summary>
    [MessageContract(WrapperName = "SetDiscoveryMode", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetDiscoveryModeRequest { }

    [MessageContract(WrapperName = "SetDiscoveryModeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetDiscoveryModeResponse { }

    [MessageContract(WrapperName = "SetDot1XConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetDot1XConfigurationRequest { }

    [MessageContract(WrapperName = "SetDot1XConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetDot1XConfigurationResponse { }

    [MessageContract(WrapperName = "SetDynamicDNS", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetDynamicDNSRequest { }

    [MessageContract(WrapperName = "SetDynamicDNSResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetDynamicDNSResponse { }

    [MessageContract(WrapperName = "SetGeoLocation", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetGeoLocationRequest { }

    [MessageContract(WrapperName = "SetGeoLocationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetGeoLocationResponse { }

    [MessageContract(WrapperName = "SetHashingAlgorithm", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetHashingAlgorithmRequest { }

    [MessageContract(WrapperName = "SetHashingAlgorithmResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetHashingAlgorithmResponse { }

    [MessageContract(WrapperName = "SetHostnameFromDHCP", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetHostnameFromDHCPRequest { }

    [MessageContract(WrapperName = "SetHostnameFromDHCPResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetHostnameFromDHCPResponse { }

    [MessageContract(WrapperName = "SetHostname", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetHostnameRequest { }

    [MessageContract(WrapperName = "SetHostnameResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetHostnameResponse { }

    [MessageContract(WrapperName = "SetIPAddressFilter", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetIPAddressFilterRequest { }

    [MessageContract(WrapperName = "SetIPAddressFilterResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetIPAddressFilterResponse { }

    /// <summary>
    /// Has no members, so no NTPInformation can arrive through this request.
    /// </summary>
    [MessageContract(WrapperName = "SetNTP", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetNTPRequest { }

    [MessageContract(WrapperName = "SetNTPResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetNTPResponse { }

    [MessageContract(WrapperName = "SetNetworkDefaultGateway", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetNetworkDefaultGatewayRequest { }

    [MessageContract(WrapperName = "SetNetworkDefaultGatewayResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetNetworkDefaultGatewayResponse { }

    [MessageContract(WrapperName = "SetNetworkInterfaces", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetNetworkInterfacesRequest { }

    [MessageContract(WrapperName = "SetNetworkInterfacesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetNetworkInterfacesResponse { }

    /// <summary>
    /// Carries no NetworkProtocol array; that array is used only in GetNetworkProtocolsResponse.
    /// </summary>
    [MessageContract(WrapperName = "SetNetworkProtocols", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetNetworkProtocolsRequest { }

    [MessageContract(WrapperName = "SetNetworkProtocolsResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetNetworkProtocolsResponse { }

    [MessageContract(WrapperName = "SetPasswordComplexityConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetPasswordComplexityConfigurationRequest { }

    [MessageContract(WrapperName = "SetPasswordComplexityConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetPasswordComplexityConfigurationResponse { }

    [MessageContract(WrapperName = "SetPasswordHistoryConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetPasswordHistoryConfigurationRequest { }

    [MessageContract(WrapperName = "SetPasswordHistoryConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetPasswordHistoryConfigurationResponse { }

    [MessageContract(WrapperName = "SetRelayOutputSettings", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetRelayOutputSettingsRequest { }

    [MessageContract(WrapperName = "SetRelayOutputSettingsResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetRelayOutputSettingsResponse { }

    [MessageContract(WrapperName = "SetRelayOutputState", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetRelayOutputStateRequest { }

    [MessageContract(WrapperName = "SetRelayOutputStateResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetRelayOutputStateResponse { }

    [MessageContract(WrapperName = "SetRemoteDiscoveryMode", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetRemoteDiscoveryModeRequest { }

    [MessageContract(WrapperName = "SetRemoteDiscoveryModeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetRemoteDiscoveryModeResponse { }

    [MessageContract(WrapperName = "SetRemoteUser", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetRemoteUserRequest { }

    [MessageContract(WrapperName = "SetRemoteUserResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetRemoteUserResponse { }

    [MessageContract(WrapperName = "SetScopes", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetScopesRequest { }

    [MessageContract(WrapperName = "SetScopesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetScopesResponse { }

    [MessageContract(WrapperName = "SetStorageConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetStorageConfigurationRequest { }

    [MessageContract(WrapperName = "SetStorageConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetStorageConfigurationResponse { }

    /// <summary>
    /// Has no members, so unlike GetSystemDateAndTimeResponse it cannot carry a SystemDateTime or
    /// any of its parts.
    /// </summary>
    [MessageContract(WrapperName = "SetSystemDateAndTime", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetSystemDateAndTimeRequest { }

    [MessageContract(WrapperName = "SetSystemDateAndTimeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetSystemDateAndTimeResponse { }

    [MessageContract(WrapperName = "SetSystemFactoryDefault", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetSystemFactoryDefaultRequest { }

    [MessageContract(WrapperName = "SetSystemFactoryDefaultResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetSystemFactoryDefaultResponse { }

    [MessageContract(WrapperName = "SetUser", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetUserRequest { }

    [MessageContract(WrapperName = "SetUserResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetUserResponse { }

    [MessageContract(WrapperName = "SetZeroConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetZeroConfigurationRequest { }

    [MessageContract(WrapperName = "SetZeroConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SetZeroConfigurationResponse { }

    [MessageContract(WrapperName = "StartFirmwareUpgrade", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class StartFirmwareUpgradeRequest { }

    [MessageContract(WrapperName = "StartFirmwareUpgradeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class StartFirmwareUpgradeResponse { }

    [MessageContract(WrapperName = "StartSystemRestore", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class StartSystemRestoreRequest { }

    [MessageContract(WrapperName = "StartSystemRestoreResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class StartSystemRestoreResponse { }

    /// <summary>
    /// Both the reboot request and its reply have no body members, so the reply carries no message
    /// text or timing.
    /// </summary>
    [MessageContract(WrapperName = "SystemReboot", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SystemRebootRequest { }

    [MessageContract(WrapperName = "SystemRebootResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class SystemRebootResponse { }

    [MessageContract(WrapperName = "UpgradeSystemFirmware", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class UpgradeSystemFirmwareRequest { }

    [MessageContract(WrapperName = "UpgradeSystemFirmwareResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class UpgradeSystemFirmwareResponse { }

    /// <summary>
    /// One entry of GetServicesResponse. Every element-mapped member has an Order, and the
    /// serializer requires that once any member of a type uses Order, so a new field without one
    /// makes the type fail to serialize. Children are written as Namespace, XAddr, the any-element,
    /// then Version, all named after their fields.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public class Service
    {
        /// <summary>
        /// The field named Namespace is written as an element called Namespace that holds the
        /// service's namespace string. A null string leaves the element out.
        /// </summary>
        [XmlElement(Order = 0)]
        public string Namespace;

        /// <summary>
        /// The address string is written as given; nothing here checks that it is an absolute URI.
        /// </summary>
        [XmlElement(Order = 1)]
        public string XAddr;

        /// <summary>
        /// XmlAnyElement writes the stored XmlElement under its own name and namespace, not under
        /// the field name. The caller must therefore build the element with the name it should
        /// appear under; null puts nothing between XAddr and Version.
        /// </summary>
        [XmlAnyElement(Order = 2)]
        public XmlElement Capabilities;

        /// <summary>
        /// The Version element takes the device wsdl namespace of Service. Major and Minor inside
        /// it take OnvifVersion's schema namespace.
        /// </summary>
        [XmlElement(Order = 3)]
        public OnvifVersion Version;
    }

    /// <summary>
    /// Three optional sections, written in the fixed order Network, Security, System. A section
    /// left null is omitted, so a reply can list only the sections it fills.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public class DeviceServiceCapabilities
    {
        [XmlElement(Order = 0)]
        public NetworkCapabilities Network;

        [XmlElement(Order = 1)]
        public SecurityCapabilities Security;

        [XmlElement(Order = 2)]
        public SystemCapabilities System;
    }

    /// <summary>
    /// Every value is an attribute paired with an XmlIgnore'd flag named after it plus Specified.
    /// The serializer writes the attribute only when its flag is true, and sets the flag when it
    /// reads the attribute, so assigning a value without its flag silently drops it. For example,
    /// IPVersion6 true with IPVersion6Specified false writes nothing for it, while both true write
    /// IPVersion6="true".
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public class NetworkCapabilities
    {
        [XmlAttribute]
        public bool ZeroConfiguration;

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML. Without it, the flag would be serialized
        /// as a member of its own alongside the value it controls.
        /// </summary>
        [XmlIgnore]
        public bool ZeroConfigurationSpecified;

        [XmlAttribute]
        public bool IPVersion6;

        [XmlIgnore]
        public bool IPVersion6Specified;

        [XmlAttribute]
        public bool DynDNS;

        [XmlIgnore]
        public bool DynDNSSpecified;

        [XmlAttribute]
        public bool Dot11Configuration;

        [XmlIgnore]
        public bool Dot11ConfigurationSpecified;

        /// <summary>
        /// An int, unlike its bool siblings. With NTPSpecified true, a value of 2 is written as
        /// NTP="2"; with the flag false, no NTP attribute appears even when the value is not zero.
        /// </summary>
        [XmlAttribute]
        public int NTP;

        [XmlIgnore]
        public bool NTPSpecified;

        [XmlAttribute]
        public bool DHCPv6;

        [XmlIgnore]
        public bool DHCPv6Specified;
    }

    /// <summary>
    /// Uses the same attribute-plus-Specified pattern for its two bools, and a list attribute for
    /// the algorithm names.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public class SecurityCapabilities
    {
        [XmlAttribute]
        public bool HttpDigest;

        [XmlIgnore]
        public bool HttpDigestSpecified;

        [XmlAttribute]
        public bool UsernameToken;

        [XmlIgnore]
        public bool UsernameTokenSpecified;

        /// <summary>
        /// A string array mapped to one attribute is written as a space-separated list: {"MD5",
        /// "SHA-256"} becomes HashingAlgorithms="MD5 SHA-256". An entry that contains a space would
        /// split into two on reading. There is no Specified flag; a null array omits the attribute.
        /// </summary>
        [XmlAttribute("HashingAlgorithms")]
        public string[] HashingAlgorithms;
    }

    /// <summary>
    /// Follows NetworkCapabilities' attribute-plus-Specified pattern for fourteen bools and one
    /// int. Any field a reply fills must also have its flag set, or the attribute is left out.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public class SystemCapabilities
    {
        [XmlAttribute]
        public bool DiscoveryResolve;

        [XmlIgnore]
        public bool DiscoveryResolveSpecified;

        [XmlAttribute]
        public bool DiscoveryBye;

        [XmlIgnore]
        public bool DiscoveryByeSpecified;

        [XmlAttribute]
        public bool RemoteDiscovery;

        [XmlIgnore]
        public bool RemoteDiscoverySpecified;

        [XmlAttribute]
        public bool SystemBackup;

        [XmlIgnore]
        public bool SystemBackupSpecified;

        [XmlAttribute]
        public bool SystemLogging;

        [XmlIgnore]
        public bool SystemLoggingSpecified;

        [XmlAttribute]
        public bool FirmwareUpgrade;

        [XmlIgnore]
        public bool FirmwareUpgradeSpecified;

        [XmlAttribute]
        public bool HttpFirmwareUpgrade;

        [XmlIgnore]
        public bool HttpFirmwareUpgradeSpecified;

        [XmlAttribute]
        public bool HttpSystemBackup;

        [XmlIgnore]
        public bool HttpSystemBackupSpecified;

        [XmlAttribute]
        public bool HttpSystemLogging;

        [XmlIgnore]
        public bool HttpSystemLoggingSpecified;

        [XmlAttribute]
        public bool HttpSupportInformation;

        [XmlIgnore]
        public bool HttpSupportInformationSpecified;

        [XmlAttribute]
        public bool StorageConfiguration;

        [XmlIgnore]
        public bool StorageConfigurationSpecified;

        /// <summary>
        /// The only int here. A value of 0 with its flag true writes GeoLocationEntries="0", which
        /// differs on the wire from leaving the flag false and omitting the attribute.
        /// </summary>
        [XmlAttribute]
        public int GeoLocationEntries;

        [XmlIgnore]
        public bool GeoLocationEntriesSpecified;

        [XmlAttribute]
        public bool DiscoveryNotSupported;

        [XmlIgnore]
        public bool DiscoveryNotSupportedSpecified;

        [XmlAttribute]
        public bool NetworkConfigNotSupported;

        [XmlIgnore]
        public bool NetworkConfigNotSupportedSpecified;

        [XmlAttribute]
        public bool UserConfigNotSupported;

        [XmlIgnore]
        public bool UserConfigNotSupportedSpecified;
    }

    /// <summary>
    /// Major and Minor are plain ints written as element text without padding, so Major 2 and Minor
    /// 6 give &lt;Major&gt;2&lt;/Major&gt;&lt;Minor&gt;6&lt;/Minor&gt;. Both are value types and
    /// are always written.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OnvifVersion
    {
        [XmlElement(Order = 0)]
        public int Major;

        [XmlElement(Order = 1)]
        public int Minor;
    }

    /// <summary>
    /// Serialized by member name, so each name is the exact text accepted in a Category element.
    /// Renaming or removing a member changes which values GetCapabilitiesRequest can read.
    /// Reordering members only changes their numeric values, which the XML does not use.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum CapabilityCategory
    {
        All,
        Analytics,
        Device,
        Events,
        Imaging,
        Media,
        PTZ,
    }

    /// <summary>
    /// Only Device, Events and Media sections exist, so categories such as Analytics, Imaging or
    /// PTZ from CapabilityCategory have no place to be reported in this type. Each section is
    /// optional, and null ones are omitted.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Capabilities
    {
        [XmlElement(Order = 0)]
        public DeviceCapabilities Device;

        [XmlElement(Order = 1)]
        public EventCapabilities Events;

        [XmlElement(Order = 2)]
        public MediaCapabilities Media;
    }

    /// <summary>
    /// XAddr comes first, then Network; both are reference types and are omitted when null.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class DeviceCapabilities
    {
        [XmlElement(Order = 0)]
        public string XAddr;

        [XmlElement(Order = 1)]
        public NetworkCapabilities1 Network;
    }

    /// <summary>
    /// The suffix 1 keeps it apart from the device wsdl NetworkCapabilities, because a C# type name
    /// must be unique within the namespace even when the two map to different XML namespaces. This
    /// one writes DynDNS as a child element, which is always present since it has no Specified
    /// flag.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkCapabilities1
    {
        [XmlElement(Order = 0)]
        public bool DynDNS;
    }

    /// <summary>
    /// The three bools have no Specified flags, so each is always written, false included. Only
    /// XAddr can be omitted, by leaving it null.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class EventCapabilities
    {
        [XmlElement(Order = 0)]
        public string XAddr;

        [XmlElement(Order = 1)]
        public bool WSSubscriptionPolicySupport;

        [XmlElement(Order = 2)]
        public bool WSPullPointSupport;

        [XmlElement(Order = 3)]
        public bool WSPausableSubscriptionManagerInterfaceSupport;
    }

    /// <summary>
    /// XAddr is followed by a nested StreamingCapabilities element, and each is omitted when null.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MediaCapabilities
    {
        [XmlElement(Order = 0)]
        public string XAddr;

        [XmlElement(Order = 1)]
        public RealTimeStreamingCapabilities StreamingCapabilities;
    }

    /// <summary>
    /// Applies the Specified pattern to elements instead of attributes: a value is written as a
    /// child element only when its flag is true, in Order 0 to 2. For example, RTP_TCP true with
    /// only RTP_TCPSpecified set yields a single RTP_TCP element.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RealTimeStreamingCapabilities
    {
        [XmlElement(Order = 0)]
        public bool RTPMulticast;

        [XmlIgnore]
        public bool RTPMulticastSpecified;

        /// <summary>
        /// The element name is the field name verbatim, underscores included, so renaming the field
        /// changes the element name as well.
        /// </summary>
        [XmlElement(Order = 1)]
        public bool RTP_TCP;

        [XmlIgnore]
        public bool RTP_TCPSpecified;

        [XmlElement(Order = 2)]
        public bool RTP_RTSP_TCP;

        [XmlIgnore]
        public bool RTP_RTSP_TCPSpecified;
    }

    /// <summary>
    /// Written by name as Manual or NTP. Manual is member 0, so a new SystemDateTime reports Manual
    /// until DateTimeType is set.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum SetDateTimeType
    {
        Manual,
        NTP,
    }

    /// <summary>
    /// DateTimeType and DaylightSavings are value types and always appear. TimeZone and UTCDateTime
    /// are reference types and are omitted when null.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SystemDateTime
    {
        [XmlElement(Order = 0)]
        public SetDateTimeType DateTimeType;

        [XmlElement(Order = 1)]
        public bool DaylightSavings;

        [XmlElement(Order = 2)]
        public TimeZone TimeZone;

        /// <summary>
        /// Its type is the DateTime class in this namespace, not System.DateTime. Inside this
        /// namespace the unqualified name resolves to the namespace's own class before any using
        /// directive, so code here that wants the framework type must write System.DateTime.
        /// </summary>
        [XmlElement(Order = 3)]
        public DateTime UTCDateTime;
    }

    /// <summary>
    /// Shadows System.TimeZone in the same way. TZ holds the zone as a plain string; nothing here
    /// parses or checks it.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class TimeZone
    {
        [XmlElement(Order = 0)]
        public string TZ;
    }

    /// <summary>
    /// Writes Time before Date, as the Order values require. Swapping the Order values would change
    /// the element order on the wire.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class DateTime
    {
        [XmlElement(Order = 0)]
        public Time Time;

        [XmlElement(Order = 1)]
        public Date Date;
    }

    /// <summary>
    /// Plain ints with no range check, written without padding. A time of 9:05:03 gives
    /// &lt;Hour&gt;9&lt;/Hour&gt;&lt;Minute&gt;5&lt;/Minute&gt;&lt;Second&gt;3&lt;/Second&gt;, and
    /// a caller that passes 24 or -1 gets exactly that in the XML.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Time
    {
        [XmlElement(Order = 0)]
        public int Hour;

        [XmlElement(Order = 1)]
        public int Minute;

        [XmlElement(Order = 2)]
        public int Second;
    }

    /// <summary>
    /// The date parts are written as given in the same way. Nothing checks that Day fits Month or
    /// that either one is in range.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Date
    {
        [XmlElement(Order = 0)]
        public int Year;

        [XmlElement(Order = 1)]
        public int Month;

        [XmlElement(Order = 2)]
        public int Day;
    }

    /// <summary>
    /// Member names are the wire text. With three members, a NetworkProtocol can name only HTTP,
    /// HTTPS or RTSP.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum NetworkProtocolType
    {
        HTTP,
        HTTPS,
        RTSP,
    }

    /// <summary>
    /// Port is an int array under a plain XmlElement, which flattens it. Ports {80, 8080} become
    /// two sibling Port elements after Enabled, and an empty array writes none.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkProtocol
    {
        [XmlElement(Order = 0)]
        public NetworkProtocolType Name;

        [XmlElement(Order = 1)]
        public bool Enabled;

        [XmlElement(Order = 2)]
        public int[] Port;
    }

    /// <summary>
    /// Written as the text Discoverable or NonDiscoverable.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public enum DiscoveryMode
    {
        Discoverable,
        NonDiscoverable,
    }

    /// <summary>
    /// FromDHCP is a bool without a Specified flag, so it is always written as true or false.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class HostnameInformation
    {
        [XmlElement(Order = 0)]
        public bool FromDHCP;
    }

    /// <summary>
    /// Same single always-written FromDHCP flag as HostnameInformation.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class DNSInformation
    {
        [XmlElement(Order = 0)]
        public bool FromDHCP;
    }

    /// <summary>
    /// Same single always-written FromDHCP flag again.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NTPInformation
    {
        [XmlElement(Order = 0)]
        public bool FromDHCP;
    }

    /// <summary>
    /// Declares no members, so an instance serializes as an element with neither children nor
    /// attributes.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkGateway { }
}
