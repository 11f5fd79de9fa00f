// ONVIF SOAP message contracts (document/literal, wrapped) with the element names and namespaces of the
// ONVIF WSDLs. Only the body parts that callers read or set are declared; an operation whose parts no
// caller touches keeps an empty body, which the device still accepts as the bare request element.
using System.ServiceModel;
using System.Xml.Serialization;

namespace Wcf.MessageContracts.Onvif
{
    [MessageContract(WrapperName = "CreatePullPoint", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class CreatePullPointRequest
    {
    }

    [MessageContract(WrapperName = "CreatePullPointResponse", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class CreatePullPointResponse1
    {
    }

    [MessageContract(WrapperName = "DestroyPullPoint", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class DestroyPullPointRequest
    {
    }

    [MessageContract(WrapperName = "DestroyPullPointResponse", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class DestroyPullPointResponse1
    {
    }

    [MessageContract(WrapperName = "GetCurrentMessage", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class GetCurrentMessageRequest
    {
    }

    [MessageContract(WrapperName = "GetCurrentMessageResponse", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class GetCurrentMessageResponse1
    {
    }

    [MessageContract(WrapperName = "GetMessages", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class GetMessagesRequest
    {
    }

    [MessageContract(WrapperName = "GetMessagesResponse", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class GetMessagesResponse1
    {
    }

    [MessageContract(WrapperName = "Notify", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class Notify1
    {
    }

    [MessageContract(WrapperName = "PauseSubscription", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class PauseSubscriptionRequest
    {
    }

    [MessageContract(WrapperName = "PauseSubscriptionResponse", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class PauseSubscriptionResponse1
    {
    }

    [MessageContract(WrapperName = "Renew", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class RenewRequest
    {
    }

    [MessageContract(WrapperName = "RenewResponse", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class RenewResponse1
    {
    }

    [MessageContract(WrapperName = "ResumeSubscription", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class ResumeSubscriptionRequest
    {
    }

    [MessageContract(WrapperName = "ResumeSubscriptionResponse", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class ResumeSubscriptionResponse1
    {
    }

    [MessageContract(WrapperName = "Subscribe", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class SubscribeRequest
    {
    }

    [MessageContract(WrapperName = "SubscribeResponse", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class SubscribeResponse1
    {
    }

    [MessageContract(IsWrapped = false)]
    public partial class UnsubscribeRequest
    {
        /// <summary>
        /// The class sets IsWrapped = false, so no wrapper element is written. This Unsubscribe
        /// member is itself the top-level body element, named after the field and placed in the
        /// WS-Notification b-2 namespace. That is why the member carries a Namespace while the
        /// class carries no WrapperName.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 0)] public Unsubscribe Unsubscribe;

        /// <summary>
        /// Leaves Unsubscribe at its default of null until it is assigned.
        /// </summary>
        public UnsubscribeRequest() { }

        /// <summary>
        /// Builds the request from an Unsubscribe value. The @ prefix is C# verbatim-identifier
        /// syntax and does not change the parameter name.
        /// </summary>
        public UnsubscribeRequest(Unsubscribe @unsubscribe)
        {
            // Puts the argument into the only body part of this unwrapped message.
            Unsubscribe = @unsubscribe;
        }
    }

    [MessageContract(WrapperName = "UnsubscribeResponse", WrapperNamespace = "http://docs.oasis-open.org/wsn/b-2", IsWrapped = true)]
    public partial class UnsubscribeResponse1
    {
    }

}

namespace Wcf.MessageContracts.Onvif.Ver10.Device
{
    [MessageContract(WrapperName = "AddIPAddressFilter", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class AddIPAddressFilterRequest
    {
    }

    [MessageContract(WrapperName = "AddIPAddressFilterResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class AddIPAddressFilterResponse
    {
    }

    [MessageContract(WrapperName = "AddScopes", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class AddScopesRequest
    {
    }

    [MessageContract(WrapperName = "AddScopesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class AddScopesResponse
    {
    }

    [MessageContract(WrapperName = "CreateCertificate", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class CreateCertificateRequest
    {
    }

    [MessageContract(WrapperName = "CreateCertificateResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class CreateCertificateResponse
    {
    }

    [MessageContract(WrapperName = "CreateDot1XConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class CreateDot1XConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "CreateDot1XConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class CreateDot1XConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "CreateStorageConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class CreateStorageConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "CreateStorageConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class CreateStorageConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "CreateUsers", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class CreateUsersRequest
    {
    }

    [MessageContract(WrapperName = "CreateUsersResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class CreateUsersResponse
    {
    }

    [MessageContract(WrapperName = "DeleteCertificates", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class DeleteCertificatesRequest
    {
    }

    [MessageContract(WrapperName = "DeleteCertificatesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class DeleteCertificatesResponse
    {
    }

    [MessageContract(WrapperName = "DeleteDot1XConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class DeleteDot1XConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "DeleteDot1XConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class DeleteDot1XConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "DeleteGeoLocation", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class DeleteGeoLocationRequest
    {
    }

    [MessageContract(WrapperName = "DeleteGeoLocationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class DeleteGeoLocationResponse
    {
    }

    [MessageContract(WrapperName = "DeleteStorageConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class DeleteStorageConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "DeleteStorageConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class DeleteStorageConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "DeleteUsers", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class DeleteUsersRequest
    {
    }

    [MessageContract(WrapperName = "DeleteUsersResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class DeleteUsersResponse
    {
    }

    [MessageContract(WrapperName = "GetAccessPolicy", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetAccessPolicyRequest
    {
    }

    [MessageContract(WrapperName = "GetAccessPolicyResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetAccessPolicyResponse
    {
    }

    [MessageContract(WrapperName = "GetCACertificates", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetCACertificatesRequest
    {
    }

    [MessageContract(WrapperName = "GetCACertificatesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetCACertificatesResponse
    {
    }

    [MessageContract(WrapperName = "GetCapabilities", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetCapabilitiesRequest
    {
        /// <summary>
        /// Holds the capability categories asked for in GetCapabilities. Under XmlSerializer,
        /// XmlElement makes each array entry its own Category element in the device namespace,
        /// directly inside the wrapper with no enclosing list element. A null or empty array
        /// therefore writes no Category element at all. Order 0 makes it the first and only part.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] [XmlElement("Category", Namespace = "http://www.onvif.org/ver10/device/wsdl")] public CapabilityCategory[] Category;

        /// <summary>
        /// Leaves Category null, so the request goes out as a bare GetCapabilities element with no
        /// Category children.
        /// </summary>
        public GetCapabilitiesRequest() { }

        /// <summary>
        /// Takes the whole category list at once, so one request can ask for several categories.
        /// </summary>
        public GetCapabilitiesRequest(CapabilityCategory[] @category)
        {
            // Stores the array reference itself, so changes the caller makes to the array before
            // sending show up in the message.
            Category = @category;
        }
    }

    [MessageContract(WrapperName = "GetCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetCapabilitiesResponse
    {
        /// <summary>
        /// Holds the one part of the GetCapabilitiesResponse wrapper, read from the Capabilities
        /// element in the device namespace. It is typed as Capabilities9 and keeps its default of
        /// null if nothing fills it in.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] public Capabilities9 Capabilities;

        /// <summary>
        /// Creates an empty response whose Capabilities field starts as null.
        /// </summary>
        public GetCapabilitiesResponse() { }

        /// <summary>
        /// Builds a response around an existing Capabilities9 value, for example when a reply is
        /// constructed in code rather than read from the wire.
        /// </summary>
        public GetCapabilitiesResponse(Capabilities9 @capabilities)
        {
            // Assigns the only body part of the response.
            Capabilities = @capabilities;
        }
    }

    [MessageContract(WrapperName = "GetCertificateInformation", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetCertificateInformationRequest
    {
    }

    [MessageContract(WrapperName = "GetCertificateInformationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetCertificateInformationResponse
    {
    }

    [MessageContract(WrapperName = "GetCertificates", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetCertificatesRequest
    {
    }

    [MessageContract(WrapperName = "GetCertificatesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetCertificatesResponse
    {
    }

    [MessageContract(WrapperName = "GetCertificatesStatus", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetCertificatesStatusRequest
    {
    }

    [MessageContract(WrapperName = "GetCertificatesStatusResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetCertificatesStatusResponse
    {
    }

    [MessageContract(WrapperName = "GetClientCertificateMode", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetClientCertificateModeRequest
    {
    }

    [MessageContract(WrapperName = "GetClientCertificateModeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetClientCertificateModeResponse
    {
    }

    [MessageContract(WrapperName = "GetDNS", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDNSRequest
    {
    }

    [MessageContract(WrapperName = "GetDNSResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDNSResponse
    {
    }

    [MessageContract(WrapperName = "GetDPAddresses", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDPAddressesRequest
    {
    }

    [MessageContract(WrapperName = "GetDPAddressesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDPAddressesResponse
    {
    }

    [MessageContract(WrapperName = "GetDeviceInformation", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDeviceInformationRequest
    {
    }

    [MessageContract(WrapperName = "GetDeviceInformationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDeviceInformationResponse
    {
        /// <summary>
        /// Manufacturer is the first element of the GetDeviceInformationResponse wrapper. Order 0
        /// through 4 fix the sequence Manufacturer, Model, FirmwareVersion, SerialNumber,
        /// HardwareId, in which the five strings are read and written.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] public string Manufacturer;
        /// <summary>
        /// Model is the second string of the reply (Order 1). It is a plain text field here and no
        /// format is checked.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 1)] public string Model;
        /// <summary>
        /// FirmwareVersion is the third element (Order 2), kept as the raw text the device reports.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 2)] public string FirmwareVersion;
        /// <summary>
        /// SerialNumber is the fourth element (Order 3). Like the other parts, it stays null if the
        /// reply does not fill it.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 3)] public string SerialNumber;
        /// <summary>
        /// HardwareId is the last of the five parts (Order 4), also in the device namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 4)] public string HardwareId;

        /// <summary>
        /// Creates a response with all five strings null.
        /// </summary>
        public GetDeviceInformationResponse() { }

        /// <summary>
        /// Fills all five parts in one call. The parameter order matches the Order values of the
        /// fields, so positional arguments line up with the XML sequence.
        /// </summary>
        public GetDeviceInformationResponse(string @manufacturer, string @model, string @firmwareVersion, string @serialNumber, string @hardwareId)
        {
            // Sets the first body part.
            Manufacturer = @manufacturer;
            // Sets the second body part.
            Model = @model;
            // Sets the third body part.
            FirmwareVersion = @firmwareVersion;
            // Sets the fourth body part.
            SerialNumber = @serialNumber;
            // Sets the fifth and last body part.
            HardwareId = @hardwareId;
        }
    }

    [MessageContract(WrapperName = "GetDiscoveryMode", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDiscoveryModeRequest
    {
    }

    [MessageContract(WrapperName = "GetDiscoveryModeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDiscoveryModeResponse
    {
    }

    [MessageContract(WrapperName = "GetDot11Capabilities", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDot11CapabilitiesRequest
    {
    }

    [MessageContract(WrapperName = "GetDot11CapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDot11CapabilitiesResponse
    {
    }

    [MessageContract(WrapperName = "GetDot11Status", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDot11StatusRequest
    {
    }

    [MessageContract(WrapperName = "GetDot11StatusResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDot11StatusResponse
    {
    }

    [MessageContract(WrapperName = "GetDot1XConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDot1XConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetDot1XConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDot1XConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetDot1XConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDot1XConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetDot1XConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDot1XConfigurationsResponse
    {
    }

    [MessageContract(WrapperName = "GetDynamicDNS", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDynamicDNSRequest
    {
    }

    [MessageContract(WrapperName = "GetDynamicDNSResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetDynamicDNSResponse
    {
    }

    [MessageContract(WrapperName = "GetEndpointReference", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetEndpointReferenceRequest
    {
    }

    [MessageContract(WrapperName = "GetEndpointReferenceResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetEndpointReferenceResponse
    {
    }

    [MessageContract(WrapperName = "GetGeoLocation", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetGeoLocationRequest
    {
    }

    [MessageContract(WrapperName = "GetGeoLocationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetGeoLocationResponse
    {
    }

    [MessageContract(WrapperName = "GetHostname", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetHostnameRequest
    {
    }

    [MessageContract(WrapperName = "GetHostnameResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetHostnameResponse
    {
    }

    [MessageContract(WrapperName = "GetIPAddressFilter", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetIPAddressFilterRequest
    {
    }

    [MessageContract(WrapperName = "GetIPAddressFilterResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetIPAddressFilterResponse
    {
    }

    [MessageContract(WrapperName = "GetNTP", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetNTPRequest
    {
    }

    [MessageContract(WrapperName = "GetNTPResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetNTPResponse
    {
    }

    [MessageContract(WrapperName = "GetNetworkDefaultGateway", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetNetworkDefaultGatewayRequest
    {
    }

    [MessageContract(WrapperName = "GetNetworkDefaultGatewayResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetNetworkDefaultGatewayResponse
    {
        /// <summary>
        /// The only part of GetNetworkDefaultGatewayResponse, read from the NetworkGateway element
        /// in the device namespace. It has no XmlElement attribute, so it maps to one element
        /// rather than a repeated list.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] public NetworkGateway NetworkGateway;

        /// <summary>
        /// Creates an empty reply; NetworkGateway stays null until it is set.
        /// </summary>
        public GetNetworkDefaultGatewayResponse() { }

        /// <summary>
        /// Wraps a NetworkGateway value as the reply body.
        /// </summary>
        public GetNetworkDefaultGatewayResponse(NetworkGateway @networkGateway)
        {
            // Assigns the single body part.
            NetworkGateway = @networkGateway;
        }
    }

    [MessageContract(WrapperName = "GetNetworkInterfaces", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetNetworkInterfacesRequest
    {
    }

    [MessageContract(WrapperName = "GetNetworkInterfacesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetNetworkInterfacesResponse
    {
        /// <summary>
        /// Holds the interfaces of a GetNetworkInterfaces reply. XmlElement maps each array entry
        /// to its own NetworkInterfaces element, so a device listing two interfaces yields a
        /// two-item array read from two sibling elements. Code reading this field should allow for
        /// null as well as an empty array.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] [XmlElement("NetworkInterfaces", Namespace = "http://www.onvif.org/ver10/device/wsdl")] public NetworkInterface[] NetworkInterfaces;

        /// <summary>
        /// Creates a reply with a null NetworkInterfaces array.
        /// </summary>
        public GetNetworkInterfacesResponse() { }

        /// <summary>
        /// Builds the reply from an array of interfaces.
        /// </summary>
        public GetNetworkInterfacesResponse(NetworkInterface[] @networkInterfaces)
        {
            // Keeps the array reference as given; no copy of the array is made here.
            NetworkInterfaces = @networkInterfaces;
        }
    }

    [MessageContract(WrapperName = "GetNetworkProtocols", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetNetworkProtocolsRequest
    {
    }

    [MessageContract(WrapperName = "GetNetworkProtocolsResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetNetworkProtocolsResponse
    {
        /// <summary>
        /// Holds the protocols of a GetNetworkProtocols reply. XmlElement flattens the array into
        /// repeated NetworkProtocols elements in the device namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] [XmlElement("NetworkProtocols", Namespace = "http://www.onvif.org/ver10/device/wsdl")] public NetworkProtocol[] NetworkProtocols;

        /// <summary>
        /// Creates a reply with a null protocol array.
        /// </summary>
        public GetNetworkProtocolsResponse() { }

        /// <summary>
        /// Builds the reply from a protocol array.
        /// </summary>
        public GetNetworkProtocolsResponse(NetworkProtocol[] @networkProtocols)
        {
            // Stores the array reference unchanged.
            NetworkProtocols = @networkProtocols;
        }
    }

    [MessageContract(WrapperName = "GetPkcs10", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetPkcs10RequestRequest
    {
    }

    [MessageContract(WrapperName = "GetPkcs10Response", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetPkcs10RequestResponse
    {
    }

    [MessageContract(WrapperName = "GetRelayOutputs", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetRelayOutputsRequest
    {
    }

    [MessageContract(WrapperName = "GetRelayOutputsResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetRelayOutputsResponse
    {
        /// <summary>
        /// The relay outputs of the device-service GetRelayOutputs reply, read from repeated
        /// RelayOutputs elements in the device namespace. The DeviceIO service declares its own
        /// GetRelayOutputsResponse with the same field name in its own namespace; the two are
        /// separate classes.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] [XmlElement("RelayOutputs", Namespace = "http://www.onvif.org/ver10/device/wsdl")] public RelayOutput[] RelayOutputs;

        /// <summary>
        /// Creates a reply with a null RelayOutputs array.
        /// </summary>
        public GetRelayOutputsResponse() { }

        /// <summary>
        /// Builds the reply from a relay-output array.
        /// </summary>
        public GetRelayOutputsResponse(RelayOutput[] @relayOutputs)
        {
            // Stores the array reference as given.
            RelayOutputs = @relayOutputs;
        }
    }

    [MessageContract(WrapperName = "GetRemoteDiscoveryMode", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetRemoteDiscoveryModeRequest
    {
    }

    [MessageContract(WrapperName = "GetRemoteDiscoveryModeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetRemoteDiscoveryModeResponse
    {
    }

    [MessageContract(WrapperName = "GetRemoteUser", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetRemoteUserRequest
    {
    }

    [MessageContract(WrapperName = "GetRemoteUserResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetRemoteUserResponse
    {
    }

    [MessageContract(WrapperName = "GetScopes", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetScopesRequest
    {
    }

    [MessageContract(WrapperName = "GetScopesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetScopesResponse
    {
    }

    [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesRequest
    {
    }

    [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesResponse
    {
        /// <summary>
        /// The only part of the device service's GetServiceCapabilitiesResponse, typed
        /// DeviceServiceCapabilities. It is read from a Capabilities element in the device
        /// namespace and stays null if not filled in.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] public DeviceServiceCapabilities Capabilities;

        /// <summary>
        /// Creates an empty capabilities reply.
        /// </summary>
        public GetServiceCapabilitiesResponse() { }

        /// <summary>
        /// Wraps a DeviceServiceCapabilities value as the body.
        /// </summary>
        public GetServiceCapabilitiesResponse(DeviceServiceCapabilities @capabilities)
        {
            // Assigns the single body part.
            Capabilities = @capabilities;
        }
    }

    [MessageContract(WrapperName = "GetServices", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetServicesRequest
    {
        /// <summary>
        /// The IncludeCapability flag of GetServices. A bool is a value type, so this element is
        /// written with false or true; it cannot be left out the way a null reference can. An unset
        /// request therefore asks with IncludeCapability false.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] public bool IncludeCapability;

        /// <summary>
        /// Creates a request with IncludeCapability at its default of false.
        /// </summary>
        public GetServicesRequest() { }

        /// <summary>
        /// Lets the caller choose whether the reply should carry capability data for each service.
        /// </summary>
        public GetServicesRequest(bool @includeCapability)
        {
            // Sets the one body part of the request.
            IncludeCapability = @includeCapability;
        }
    }

    [MessageContract(WrapperName = "GetServicesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetServicesResponse
    {
        /// <summary>
        /// The services listed in a GetServices reply. XmlElement maps each entry to a Service
        /// element in the device namespace, so the array length equals the number of Service
        /// elements read. The field and its element share the singular name Service even though it
        /// holds many.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] [XmlElement("Service", Namespace = "http://www.onvif.org/ver10/device/wsdl")] public Service[] Service;

        /// <summary>
        /// Creates a reply with a null Service array.
        /// </summary>
        public GetServicesResponse() { }

        /// <summary>
        /// Builds the reply from a Service array.
        /// </summary>
        public GetServicesResponse(Service[] @service)
        {
            // Stores the array reference unchanged.
            Service = @service;
        }
    }

    [MessageContract(WrapperName = "GetStorageConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetStorageConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetStorageConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetStorageConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetStorageConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetStorageConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetStorageConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetStorageConfigurationsResponse
    {
    }

    [MessageContract(WrapperName = "GetSystemBackup", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetSystemBackupRequest
    {
    }

    [MessageContract(WrapperName = "GetSystemBackupResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetSystemBackupResponse
    {
    }

    [MessageContract(WrapperName = "GetSystemDateAndTime", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetSystemDateAndTimeRequest
    {
    }

    [MessageContract(WrapperName = "GetSystemDateAndTimeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetSystemDateAndTimeResponse
    {
        /// <summary>
        /// The only part of GetSystemDateAndTimeResponse, typed SystemDateTime and read from the
        /// SystemDateAndTime element. The field name matches the element name, which differs from
        /// the type name.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] public SystemDateTime SystemDateAndTime;

        /// <summary>
        /// Creates an empty reply whose SystemDateAndTime field is null.
        /// </summary>
        public GetSystemDateAndTimeResponse() { }

        /// <summary>
        /// Wraps a SystemDateTime value as the reply body.
        /// </summary>
        public GetSystemDateAndTimeResponse(SystemDateTime @systemDateAndTime)
        {
            // Assigns the single body part.
            SystemDateAndTime = @systemDateAndTime;
        }
    }

    [MessageContract(WrapperName = "GetSystemLog", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetSystemLogRequest
    {
    }

    [MessageContract(WrapperName = "GetSystemLogResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetSystemLogResponse
    {
    }

    [MessageContract(WrapperName = "GetSystemSupportInformation", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetSystemSupportInformationRequest
    {
    }

    [MessageContract(WrapperName = "GetSystemSupportInformationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetSystemSupportInformationResponse
    {
    }

    [MessageContract(WrapperName = "GetSystemUris", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetSystemUrisRequest
    {
    }

    [MessageContract(WrapperName = "GetSystemUrisResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetSystemUrisResponse
    {
    }

    [MessageContract(WrapperName = "GetUsers", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetUsersRequest
    {
    }

    [MessageContract(WrapperName = "GetUsersResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetUsersResponse
    {
        /// <summary>
        /// The users returned by GetUsers. XmlElement writes and reads one User element per array
        /// entry, with no list wrapper around them.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] [XmlElement("User", Namespace = "http://www.onvif.org/ver10/device/wsdl")] public User[] User;

        /// <summary>
        /// Creates a reply with a null User array.
        /// </summary>
        public GetUsersResponse() { }

        /// <summary>
        /// Builds the reply from an array of users.
        /// </summary>
        public GetUsersResponse(User[] @user)
        {
            // Stores the array reference as given.
            User = @user;
        }
    }

    [MessageContract(WrapperName = "GetWsdlUrl", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetWsdlUrlRequest
    {
    }

    [MessageContract(WrapperName = "GetWsdlUrlResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetWsdlUrlResponse
    {
    }

    [MessageContract(WrapperName = "GetZeroConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetZeroConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetZeroConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class GetZeroConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "LoadCACertificates", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class LoadCACertificatesRequest
    {
    }

    [MessageContract(WrapperName = "LoadCACertificatesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class LoadCACertificatesResponse
    {
    }

    [MessageContract(WrapperName = "LoadCertificateWithPrivateKey", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class LoadCertificateWithPrivateKeyRequest
    {
    }

    [MessageContract(WrapperName = "LoadCertificateWithPrivateKeyResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class LoadCertificateWithPrivateKeyResponse
    {
    }

    [MessageContract(WrapperName = "LoadCertificates", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class LoadCertificatesRequest
    {
    }

    [MessageContract(WrapperName = "LoadCertificatesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class LoadCertificatesResponse
    {
    }

    [MessageContract(WrapperName = "RemoveIPAddressFilter", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class RemoveIPAddressFilterRequest
    {
    }

    [MessageContract(WrapperName = "RemoveIPAddressFilterResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class RemoveIPAddressFilterResponse
    {
    }

    [MessageContract(WrapperName = "RemoveScopes", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class RemoveScopesRequest
    {
    }

    [MessageContract(WrapperName = "RemoveScopesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class RemoveScopesResponse
    {
    }

    [MessageContract(WrapperName = "RestoreSystem", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class RestoreSystemRequest
    {
    }

    [MessageContract(WrapperName = "RestoreSystemResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class RestoreSystemResponse
    {
    }

    [MessageContract(WrapperName = "ScanAvailableDot11Networks", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class ScanAvailableDot11NetworksRequest
    {
    }

    [MessageContract(WrapperName = "ScanAvailableDot11NetworksResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class ScanAvailableDot11NetworksResponse
    {
    }

    [MessageContract(WrapperName = "SendAuxiliaryCommand", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SendAuxiliaryCommandRequest
    {
    }

    [MessageContract(WrapperName = "SendAuxiliaryCommandResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SendAuxiliaryCommandResponse
    {
    }

    [MessageContract(WrapperName = "SetAccessPolicy", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetAccessPolicyRequest
    {
    }

    [MessageContract(WrapperName = "SetAccessPolicyResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetAccessPolicyResponse
    {
    }

    [MessageContract(WrapperName = "SetCertificatesStatus", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetCertificatesStatusRequest
    {
    }

    [MessageContract(WrapperName = "SetCertificatesStatusResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetCertificatesStatusResponse
    {
    }

    [MessageContract(WrapperName = "SetClientCertificateMode", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetClientCertificateModeRequest
    {
    }

    [MessageContract(WrapperName = "SetClientCertificateModeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetClientCertificateModeResponse
    {
    }

    [MessageContract(WrapperName = "SetDNS", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetDNSRequest
    {
    }

    [MessageContract(WrapperName = "SetDNSResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetDNSResponse
    {
    }

    [MessageContract(WrapperName = "SetDPAddresses", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetDPAddressesRequest
    {
    }

    [MessageContract(WrapperName = "SetDPAddressesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetDPAddressesResponse
    {
    }

    [MessageContract(WrapperName = "SetDiscoveryMode", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetDiscoveryModeRequest
    {
    }

    [MessageContract(WrapperName = "SetDiscoveryModeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetDiscoveryModeResponse
    {
    }

    [MessageContract(WrapperName = "SetDot1XConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetDot1XConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetDot1XConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetDot1XConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetDynamicDNS", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetDynamicDNSRequest
    {
    }

    [MessageContract(WrapperName = "SetDynamicDNSResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetDynamicDNSResponse
    {
    }

    [MessageContract(WrapperName = "SetGeoLocation", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetGeoLocationRequest
    {
    }

    [MessageContract(WrapperName = "SetGeoLocationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetGeoLocationResponse
    {
    }

    [MessageContract(WrapperName = "SetHostnameFromDHCP", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetHostnameFromDHCPRequest
    {
    }

    [MessageContract(WrapperName = "SetHostnameFromDHCPResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetHostnameFromDHCPResponse
    {
    }

    [MessageContract(WrapperName = "SetHostname", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetHostnameRequest
    {
    }

    [MessageContract(WrapperName = "SetHostnameResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetHostnameResponse
    {
    }

    [MessageContract(WrapperName = "SetIPAddressFilter", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetIPAddressFilterRequest
    {
    }

    [MessageContract(WrapperName = "SetIPAddressFilterResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetIPAddressFilterResponse
    {
    }

    [MessageContract(WrapperName = "SetNTP", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetNTPRequest
    {
    }

    [MessageContract(WrapperName = "SetNTPResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetNTPResponse
    {
    }

    [MessageContract(WrapperName = "SetNetworkDefaultGateway", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetNetworkDefaultGatewayRequest
    {
        /// <summary>
        /// IPv4 gateway addresses for SetNetworkDefaultGateway, kept as text. XmlElement makes each
        /// string a separate IPv4Address element. For example, an array of two addresses yields two
        /// sibling IPv4Address elements, and an empty or null array yields none. Order 0 places
        /// them before the IPv6 entries.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] [XmlElement("IPv4Address", Namespace = "http://www.onvif.org/ver10/device/wsdl")] public string[] IPv4Address;
        /// <summary>
        /// IPv6 gateway addresses, written the same way as the IPv4 list but as IPv6Address
        /// elements. Order 1 places them after all IPv4Address elements.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 1)] [XmlElement("IPv6Address", Namespace = "http://www.onvif.org/ver10/device/wsdl")] public string[] IPv6Address;

        /// <summary>
        /// Creates a request with both address arrays null, which writes neither list.
        /// </summary>
        public SetNetworkDefaultGatewayRequest() { }

        /// <summary>
        /// Takes the IPv4 and IPv6 lists in that order, matching Order 0 and 1 of the fields.
        /// </summary>
        public SetNetworkDefaultGatewayRequest(string[] @iPv4Address, string[] @iPv6Address)
        {
            // Stores the IPv4 array reference.
            IPv4Address = @iPv4Address;
            // Stores the IPv6 array reference.
            IPv6Address = @iPv6Address;
        }
    }

    [MessageContract(WrapperName = "SetNetworkDefaultGatewayResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetNetworkDefaultGatewayResponse
    {
    }

    [MessageContract(WrapperName = "SetNetworkInterfaces", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetNetworkInterfacesRequest
    {
        /// <summary>
        /// The token of the network interface to change. Order 0 puts it before the new settings in
        /// the SetNetworkInterfaces wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] public string InterfaceToken;
        /// <summary>
        /// The settings to apply to that interface, typed NetworkInterfaceSetConfiguration. The
        /// field is named NetworkInterface, so that is the element name written, not the type name.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 1)] public NetworkInterfaceSetConfiguration NetworkInterface;

        /// <summary>
        /// Creates a request with both parts null.
        /// </summary>
        public SetNetworkInterfacesRequest() { }

        /// <summary>
        /// Pairs an interface token with the settings to apply to it, in body order.
        /// </summary>
        public SetNetworkInterfacesRequest(string @interfaceToken, NetworkInterfaceSetConfiguration @networkInterface)
        {
            // Sets the interface token.
            InterfaceToken = @interfaceToken;
            // Sets the new interface settings.
            NetworkInterface = @networkInterface;
        }
    }

    [MessageContract(WrapperName = "SetNetworkInterfacesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetNetworkInterfacesResponse
    {
        /// <summary>
        /// Tells the caller whether the interface change needs a device restart to take effect. As
        /// a bool, it reads as false when the reply leaves it unset.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] public bool RebootNeeded;

        /// <summary>
        /// Creates a reply with RebootNeeded false.
        /// </summary>
        public SetNetworkInterfacesResponse() { }

        /// <summary>
        /// Builds a reply with an explicit RebootNeeded value.
        /// </summary>
        public SetNetworkInterfacesResponse(bool @rebootNeeded)
        {
            // Assigns the single body part.
            RebootNeeded = @rebootNeeded;
        }
    }

    [MessageContract(WrapperName = "SetNetworkProtocols", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetNetworkProtocolsRequest
    {
    }

    [MessageContract(WrapperName = "SetNetworkProtocolsResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetNetworkProtocolsResponse
    {
    }

    [MessageContract(WrapperName = "SetRelayOutputSettings", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetRelayOutputSettingsRequest
    {
        /// <summary>
        /// The token of the relay to configure through the device service. Order 0 puts it before
        /// Properties.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] public string RelayOutputToken;
        /// <summary>
        /// The relay settings, typed RelayOutputSettings and written as a Properties element. The
        /// DeviceIO variant of this operation instead sends one RelayOutput object that carries its
        /// token inside it.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 1)] public RelayOutputSettings Properties;

        /// <summary>
        /// Creates a request with token and properties null.
        /// </summary>
        public SetRelayOutputSettingsRequest() { }

        /// <summary>
        /// Pairs the relay token with its settings, matching the Order values of the fields.
        /// </summary>
        public SetRelayOutputSettingsRequest(string @relayOutputToken, RelayOutputSettings @properties)
        {
            // Sets which relay is addressed.
            RelayOutputToken = @relayOutputToken;
            // Sets the settings to apply to it.
            Properties = @properties;
        }
    }

    [MessageContract(WrapperName = "SetRelayOutputSettingsResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetRelayOutputSettingsResponse
    {
    }

    [MessageContract(WrapperName = "SetRelayOutputState", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetRelayOutputStateRequest
    {
        /// <summary>
        /// The token of the relay whose state is to be set through the device service; it comes
        /// first in the body.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] public string RelayOutputToken;
        /// <summary>
        /// The relay state to set, typed RelayLogicalState. Its XML text is whatever that type maps
        /// to.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 1)] public RelayLogicalState LogicalState;

        /// <summary>
        /// Creates a request with a null token and LogicalState at the default of its type.
        /// </summary>
        public SetRelayOutputStateRequest() { }

        /// <summary>
        /// Pairs a relay token with the state to set.
        /// </summary>
        public SetRelayOutputStateRequest(string @relayOutputToken, RelayLogicalState @logicalState)
        {
            // Sets which relay is switched.
            RelayOutputToken = @relayOutputToken;
            // Sets the requested state.
            LogicalState = @logicalState;
        }
    }

    [MessageContract(WrapperName = "SetRelayOutputStateResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetRelayOutputStateResponse
    {
    }

    [MessageContract(WrapperName = "SetRemoteDiscoveryMode", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetRemoteDiscoveryModeRequest
    {
    }

    [MessageContract(WrapperName = "SetRemoteDiscoveryModeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetRemoteDiscoveryModeResponse
    {
    }

    [MessageContract(WrapperName = "SetRemoteUser", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetRemoteUserRequest
    {
    }

    [MessageContract(WrapperName = "SetRemoteUserResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetRemoteUserResponse
    {
    }

    [MessageContract(WrapperName = "SetScopes", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetScopesRequest
    {
    }

    [MessageContract(WrapperName = "SetScopesResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetScopesResponse
    {
    }

    [MessageContract(WrapperName = "SetStorageConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetStorageConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetStorageConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetStorageConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetSystemDateAndTime", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetSystemDateAndTimeRequest
    {
    }

    [MessageContract(WrapperName = "SetSystemDateAndTimeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetSystemDateAndTimeResponse
    {
    }

    [MessageContract(WrapperName = "SetSystemFactoryDefault", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetSystemFactoryDefaultRequest
    {
    }

    [MessageContract(WrapperName = "SetSystemFactoryDefaultResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetSystemFactoryDefaultResponse
    {
    }

    [MessageContract(WrapperName = "SetUser", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetUserRequest
    {
    }

    [MessageContract(WrapperName = "SetUserResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetUserResponse
    {
    }

    [MessageContract(WrapperName = "SetZeroConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetZeroConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetZeroConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SetZeroConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "StartFirmwareUpgrade", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class StartFirmwareUpgradeRequest
    {
    }

    [MessageContract(WrapperName = "StartFirmwareUpgradeResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class StartFirmwareUpgradeResponse
    {
    }

    [MessageContract(WrapperName = "StartSystemRestore", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class StartSystemRestoreRequest
    {
    }

    [MessageContract(WrapperName = "StartSystemRestoreResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class StartSystemRestoreResponse
    {
    }

    [MessageContract(WrapperName = "SystemReboot", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SystemRebootRequest
    {
    }

    [MessageContract(WrapperName = "SystemRebootResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class SystemRebootResponse
    {
        /// <summary>
        /// The text a device returns after accepting SystemReboot. It is a free string, and nothing
        /// in this contract interprets it.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)] public string Message;

        /// <summary>
        /// Creates a reply with a null Message.
        /// </summary>
        public SystemRebootResponse() { }

        /// <summary>
        /// Builds a reply carrying the given message text.
        /// </summary>
        public SystemRebootResponse(string @message)
        {
            // Assigns the single body part.
            Message = @message;
        }
    }

    [MessageContract(WrapperName = "UpgradeSystemFirmware", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class UpgradeSystemFirmwareRequest
    {
    }

    [MessageContract(WrapperName = "UpgradeSystemFirmwareResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public partial class UpgradeSystemFirmwareResponse
    {
    }

}

namespace Wcf.MessageContracts.Onvif.Ver10.DeviceIO
{
    [MessageContract(WrapperName = "GetAudioOutputConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputConfigurationOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioOutputConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputConfigurationOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetAudioOutputConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioOutputConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetAudioOutputs", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputsRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioOutputsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputsResponse
    {
        /// <summary>
        /// The audio output tokens of the DeviceIO GetAudioOutputs reply. XmlElement reads each
        /// token from its own Token element in the deviceIO namespace. The media service's
        /// GetAudioOutputs reply is a separate class that returns AudioOutput objects rather than
        /// bare tokens.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", Order = 0)] [XmlElement("Token", Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")] public string[] Token;

        /// <summary>
        /// Creates a reply with a null Token array.
        /// </summary>
        public GetAudioOutputsResponse() { }

        /// <summary>
        /// Builds the reply from an array of token strings.
        /// </summary>
        public GetAudioOutputsResponse(string[] @token)
        {
            // Stores the array reference as given.
            Token = @token;
        }
    }

    [MessageContract(WrapperName = "GetAudioSourceConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetAudioSourceConfigurationOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioSourceConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetAudioSourceConfigurationOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetAudioSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetAudioSourceConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetAudioSourceConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetAudioSources", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetAudioSourcesRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioSourcesResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetAudioSourcesResponse
    {
        /// <summary>
        /// The audio source tokens of the DeviceIO GetAudioSources reply, read from repeated Token
        /// elements like the audio output list.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", Order = 0)] [XmlElement("Token", Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")] public string[] Token;

        /// <summary>
        /// Creates a reply with a null Token array.
        /// </summary>
        public GetAudioSourcesResponse() { }

        /// <summary>
        /// Builds the reply from an array of token strings.
        /// </summary>
        public GetAudioSourcesResponse(string[] @token)
        {
            // Stores the array reference unchanged.
            Token = @token;
        }
    }

    [MessageContract(WrapperName = "GetDigitalInputConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetDigitalInputConfigurationOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetDigitalInputConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetDigitalInputConfigurationOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetDigitalInputs", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetDigitalInputsRequest
    {
    }

    [MessageContract(WrapperName = "GetDigitalInputsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetDigitalInputsResponse
    {
        /// <summary>
        /// The digital inputs returned by the DeviceIO service. XmlElement maps each DigitalInput
        /// to its own DigitalInputs element, so one element is read per input.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", Order = 0)] [XmlElement("DigitalInputs", Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")] public DigitalInput[] DigitalInputs;

        /// <summary>
        /// Creates a reply with a null DigitalInputs array.
        /// </summary>
        public GetDigitalInputsResponse() { }

        /// <summary>
        /// Builds the reply from a DigitalInput array.
        /// </summary>
        public GetDigitalInputsResponse(DigitalInput[] @digitalInputs)
        {
            // Stores the array reference as given.
            DigitalInputs = @digitalInputs;
        }
    }

    [MessageContract(WrapperName = "GetRelayOutputOptions", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetRelayOutputOptionsRequest
    {
        /// <summary>
        /// The relay whose options are asked for. Under XmlSerializer formatting, a null string
        /// writes no RelayOutputToken element at all.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", Order = 0)] public string RelayOutputToken;

        /// <summary>
        /// Creates a request with a null relay token.
        /// </summary>
        public GetRelayOutputOptionsRequest() { }

        /// <summary>
        /// Builds the request for one relay token.
        /// </summary>
        public GetRelayOutputOptionsRequest(string @relayOutputToken)
        {
            // Sets the only body part.
            RelayOutputToken = @relayOutputToken;
        }
    }

    [MessageContract(WrapperName = "GetRelayOutputOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetRelayOutputOptionsResponse
    {
        /// <summary>
        /// The options reported for relay outputs, one RelayOutputOptions element per array entry,
        /// in the deviceIO namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", Order = 0)] [XmlElement("RelayOutputOptions", Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")] public RelayOutputOptions[] RelayOutputOptions;

        /// <summary>
        /// Creates a reply with a null options array.
        /// </summary>
        public GetRelayOutputOptionsResponse() { }

        /// <summary>
        /// Builds the reply from an options array.
        /// </summary>
        public GetRelayOutputOptionsResponse(RelayOutputOptions[] @relayOutputOptions)
        {
            // Stores the array reference unchanged.
            RelayOutputOptions = @relayOutputOptions;
        }
    }

    [MessageContract(WrapperName = "GetRelayOutputs", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetRelayOutputsRequest
    {
    }

    [MessageContract(WrapperName = "GetRelayOutputsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetRelayOutputsResponse
    {
        /// <summary>
        /// The relay outputs of the DeviceIO GetRelayOutputs reply. It has the same shape as the
        /// device-service reply but lives in the deviceIO namespace, so each service needs its own
        /// class.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", Order = 0)] [XmlElement("RelayOutputs", Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")] public RelayOutput[] RelayOutputs;

        /// <summary>
        /// Creates a reply with a null RelayOutputs array.
        /// </summary>
        public GetRelayOutputsResponse() { }

        /// <summary>
        /// Builds the reply from a relay-output array.
        /// </summary>
        public GetRelayOutputsResponse(RelayOutput[] @relayOutputs)
        {
            // Stores the array reference as given.
            RelayOutputs = @relayOutputs;
        }
    }

    [MessageContract(WrapperName = "GetSerialPortConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetSerialPortConfigurationOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetSerialPortConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetSerialPortConfigurationOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetSerialPortConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetSerialPortConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetSerialPortConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetSerialPortConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetSerialPorts", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetSerialPortsRequest
    {
    }

    [MessageContract(WrapperName = "GetSerialPortsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetSerialPortsResponse
    {
    }

    [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesRequest
    {
    }

    [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesResponse
    {
        /// <summary>
        /// The DeviceIO service capabilities, typed Capabilities. The other services in this file
        /// use Capabilities1, Capabilities4 and so on for their own capability types.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", Order = 0)] public Capabilities Capabilities;

        /// <summary>
        /// Creates a reply whose Capabilities field is null.
        /// </summary>
        public GetServiceCapabilitiesResponse() { }

        /// <summary>
        /// Wraps a Capabilities value as the reply body.
        /// </summary>
        public GetServiceCapabilitiesResponse(Capabilities @capabilities)
        {
            // Assigns the single body part.
            Capabilities = @capabilities;
        }
    }

    [MessageContract(WrapperName = "GetVideoOutputConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetVideoOutputConfigurationOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetVideoOutputConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetVideoOutputConfigurationOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetVideoOutputConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetVideoOutputConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetVideoOutputConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetVideoOutputConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetVideoOutputs", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetVideoOutputsRequest
    {
    }

    [MessageContract(WrapperName = "GetVideoOutputsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetVideoOutputsResponse
    {
    }

    [MessageContract(WrapperName = "GetVideoSourceConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceConfigurationOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetVideoSourceConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceConfigurationOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetVideoSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetVideoSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetVideoSources", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetVideoSourcesRequest
    {
    }

    [MessageContract(WrapperName = "GetVideoSourcesResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class GetVideoSourcesResponse
    {
        /// <summary>
        /// The video source tokens of the DeviceIO GetVideoSources reply, one Token element per
        /// entry in the deviceIO namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", Order = 0)] [XmlElement("Token", Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl")] public string[] Token;

        /// <summary>
        /// Creates a reply with a null Token array.
        /// </summary>
        public GetVideoSourcesResponse() { }

        /// <summary>
        /// Builds the reply from a token array.
        /// </summary>
        public GetVideoSourcesResponse(string[] @token)
        {
            // Stores the array reference unchanged.
            Token = @token;
        }
    }

    [MessageContract(WrapperName = "SendReceiveSerialCommand", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SendReceiveSerialCommandRequest
    {
    }

    [MessageContract(WrapperName = "SendReceiveSerialCommandResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SendReceiveSerialCommandResponse
    {
    }

    [MessageContract(WrapperName = "SetAudioOutputConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SetAudioOutputConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetAudioOutputConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SetAudioOutputConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetAudioSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SetAudioSourceConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetAudioSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SetAudioSourceConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetDigitalInputConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SetDigitalInputConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "SetDigitalInputConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SetDigitalInputConfigurationsResponse
    {
    }

    [MessageContract(WrapperName = "SetRelayOutputSettings", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SetRelayOutputSettingsRequest
    {
        /// <summary>
        /// The complete relay description to apply through DeviceIO, typed RelayOutput. Unlike the
        /// device-service request, there is no separate token part, so the token travels inside
        /// this one object.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", Order = 0)] public RelayOutput RelayOutput;

        /// <summary>
        /// Creates a request with a null RelayOutput.
        /// </summary>
        public SetRelayOutputSettingsRequest() { }

        /// <summary>
        /// Builds the request from one RelayOutput value.
        /// </summary>
        public SetRelayOutputSettingsRequest(RelayOutput @relayOutput)
        {
            // Sets the only body part.
            RelayOutput = @relayOutput;
        }
    }

    [MessageContract(WrapperName = "SetRelayOutputSettingsResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SetRelayOutputSettingsResponse
    {
    }

    [MessageContract(WrapperName = "SetRelayOutputState", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SetRelayOutputStateRequest
    {
        /// <summary>
        /// The relay to switch through the DeviceIO service. The field layout matches the
        /// device-service request, but the element is written in the deviceIO namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", Order = 0)] public string RelayOutputToken;
        /// <summary>
        /// The requested relay state; Order 1 puts it after the token.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", Order = 1)] public RelayLogicalState LogicalState;

        /// <summary>
        /// Creates a request with a null token and a default LogicalState.
        /// </summary>
        public SetRelayOutputStateRequest() { }

        /// <summary>
        /// Pairs a relay token with the state to set, in body order.
        /// </summary>
        public SetRelayOutputStateRequest(string @relayOutputToken, RelayLogicalState @logicalState)
        {
            // Sets which relay is switched.
            RelayOutputToken = @relayOutputToken;
            // Sets the requested state.
            LogicalState = @logicalState;
        }
    }

    [MessageContract(WrapperName = "SetRelayOutputStateResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SetRelayOutputStateResponse
    {
    }

    [MessageContract(WrapperName = "SetSerialPortConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SetSerialPortConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetSerialPortConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SetSerialPortConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetVideoOutputConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SetVideoOutputConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetVideoOutputConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SetVideoOutputConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetVideoSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SetVideoSourceConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetVideoSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
    public partial class SetVideoSourceConfigurationResponse
    {
    }

}

namespace Wcf.MessageContracts.Onvif.Ver10.Events
{
    [MessageContract(WrapperName = "CreatePullPointSubscription", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public partial class CreatePullPointSubscriptionRequest
    {
        /// <summary>
        /// The event filter sent with CreatePullPointSubscription, typed FilterType. Order 0 puts
        /// it first in the wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 0)] public FilterType Filter;
        /// <summary>
        /// The subscription's first termination time, kept as a string so the serializer writes it
        /// exactly as given. No parsing or range check happens in this class. Under XmlSerializer
        /// formatting, null leaves the element out.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 1)] public string InitialTerminationTime;

        /// <summary>
        /// Creates a request with no filter and no termination time.
        /// </summary>
        public CreatePullPointSubscriptionRequest() { }

        /// <summary>
        /// Takes the filter and the termination text in body order.
        /// </summary>
        public CreatePullPointSubscriptionRequest(FilterType @filter, string @initialTerminationTime)
        {
            // Sets the filter part.
            Filter = @filter;
            // Sets the termination-time part.
            InitialTerminationTime = @initialTerminationTime;
        }
    }

    [MessageContract(WrapperName = "CreatePullPointSubscriptionResponse", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public partial class CreatePullPointSubscriptionResponse
    {
        /// <summary>
        /// The endpoint reference of the new pull-point subscription, read from the events
        /// namespace. Later PullMessages, Renew or Unsubscribe calls need the address it carries.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 0)] public EndpointReferenceType SubscriptionReference;
        /// <summary>
        /// The device's clock at the time of the reply. It is read from the b-2 namespace, not the
        /// events namespace, because this element is declared there; a wrong namespace here would
        /// leave the field unmatched. As a non-nullable DateTime, it holds DateTime.MinValue when
        /// never set.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 1)] public System.DateTime CurrentTime;
        /// <summary>
        /// The subscription's termination time, also in b-2. Being nullable, it holds null when no
        /// value is set, rather than a default date.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 2)] public System.DateTime? TerminationTime;

        /// <summary>
        /// Creates a reply with a null reference, CurrentTime at DateTime.MinValue and
        /// TerminationTime null.
        /// </summary>
        public CreatePullPointSubscriptionResponse() { }

        /// <summary>
        /// Fills all three parts. The parameter order matches Order 0, 1 and 2.
        /// </summary>
        public CreatePullPointSubscriptionResponse(EndpointReferenceType @subscriptionReference, System.DateTime @currentTime, System.DateTime? @terminationTime)
        {
            // Sets the subscription reference.
            SubscriptionReference = @subscriptionReference;
            // Sets the device's current time.
            CurrentTime = @currentTime;
            // Sets the optional termination time.
            TerminationTime = @terminationTime;
        }
    }

    [MessageContract(WrapperName = "GetEventProperties", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public partial class GetEventPropertiesRequest
    {
    }

    [MessageContract(WrapperName = "GetEventPropertiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public partial class GetEventPropertiesResponse
    {
        /// <summary>
        /// Where the topic namespaces are published, as repeated TopicNamespaceLocation elements in
        /// the events namespace. This is the first of six parts whose namespaces alternate between
        /// events, b-2 and t-1.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 0)] [XmlElement("TopicNamespaceLocation", Namespace = "http://www.onvif.org/ver10/events/wsdl")] public string[] TopicNamespaceLocation;
        /// <summary>
        /// Whether the device's topic set is fixed. It is read from the b-2 namespace, and as a
        /// bool it is false when unset.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 1)] public bool FixedTopicSet;
        /// <summary>
        /// The device's topic tree, typed TopicSetType and read from the WS-Topics t-1 namespace.
        /// This part is the only one of the six in that namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/t-1", Order = 2)] public TopicSetType TopicSet;
        /// <summary>
        /// Supported topic expression dialects, one TopicExpressionDialect element per string in
        /// the b-2 namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 3)] [XmlElement("TopicExpressionDialect", Namespace = "http://docs.oasis-open.org/wsn/b-2")] public string[] TopicExpressionDialect;
        /// <summary>
        /// Supported message content filter dialects, one MessageContentFilterDialect element per
        /// string, back in the events namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 4)] [XmlElement("MessageContentFilterDialect", Namespace = "http://www.onvif.org/ver10/events/wsdl")] public string[] MessageContentFilterDialect;
        /// <summary>
        /// Schema locations for message content, as repeated MessageContentSchemaLocation elements;
        /// Order 5 makes this the last part.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 5)] [XmlElement("MessageContentSchemaLocation", Namespace = "http://www.onvif.org/ver10/events/wsdl")] public string[] MessageContentSchemaLocation;

        /// <summary>
        /// Creates a reply with every array and the topic set null and FixedTopicSet false.
        /// </summary>
        public GetEventPropertiesResponse() { }

        /// <summary>
        /// Fills all six parts. The parameters follow the Order of the fields, 0 through 5.
        /// </summary>
        public GetEventPropertiesResponse(string[] @topicNamespaceLocation, bool @fixedTopicSet, TopicSetType @topicSet, string[] @topicExpressionDialect, string[] @messageContentFilterDialect, string[] @messageContentSchemaLocation)
        {
            // Sets the topic namespace locations.
            TopicNamespaceLocation = @topicNamespaceLocation;
            // Sets the fixed-topic-set flag.
            FixedTopicSet = @fixedTopicSet;
            // Sets the topic tree.
            TopicSet = @topicSet;
            // Sets the topic expression dialects.
            TopicExpressionDialect = @topicExpressionDialect;
            // Sets the content filter dialects.
            MessageContentFilterDialect = @messageContentFilterDialect;
            // Sets the content schema locations.
            MessageContentSchemaLocation = @messageContentSchemaLocation;
        }
    }

    [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesRequest
    {
    }

    [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesResponse
    {
        /// <summary>
        /// The event service capabilities, typed Capabilities1, read from the events namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 0)] public Capabilities1 Capabilities;

        /// <summary>
        /// Creates a reply with a null Capabilities field.
        /// </summary>
        public GetServiceCapabilitiesResponse() { }

        /// <summary>
        /// Wraps a Capabilities1 value as the reply body.
        /// </summary>
        public GetServiceCapabilitiesResponse(Capabilities1 @capabilities)
        {
            // Assigns the single body part.
            Capabilities = @capabilities;
        }
    }

    [MessageContract(WrapperName = "PullMessages", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public partial class PullMessagesRequest
    {
        /// <summary>
        /// How long the device may hold the PullMessages call open, passed as text and written
        /// unchanged. The serializer does not check its format.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 0)] public string Timeout;
        /// <summary>
        /// The largest number of messages the caller will take in one pull. As an int, it is always
        /// written, and 0 is sent if it is never set.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 1)] public int MessageLimit;

        /// <summary>
        /// Creates a request with a null Timeout and MessageLimit 0.
        /// </summary>
        public PullMessagesRequest() { }

        /// <summary>
        /// Takes the timeout text and the message limit in body order.
        /// </summary>
        public PullMessagesRequest(string @timeout, int @messageLimit)
        {
            // Sets the timeout part.
            Timeout = @timeout;
            // Sets the message limit.
            MessageLimit = @messageLimit;
        }
    }

    [MessageContract(WrapperName = "PullMessagesResponse", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public partial class PullMessagesResponse
    {
        /// <summary>
        /// The device clock at the time of the pull, read from the events namespace. It is not
        /// nullable, so an unset value is DateTime.MinValue.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 0)] public System.DateTime CurrentTime;
        /// <summary>
        /// When the subscription will end unless renewed. This time is non-nullable, unlike
        /// TerminationTime in CreatePullPointSubscriptionResponse.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 1)] public System.DateTime TerminationTime;
        /// <summary>
        /// The events returned by one pull. Each entry comes from its own NotificationMessage
        /// element in the b-2 namespace. When there are no events there are no such elements, so
        /// readers should allow for both null and an empty array.
        /// </summary>
        [MessageBodyMember(Namespace = "http://docs.oasis-open.org/wsn/b-2", Order = 2)] [XmlElement("NotificationMessage", Namespace = "http://docs.oasis-open.org/wsn/b-2")] public NotificationMessageHolderType[] NotificationMessage;

        /// <summary>
        /// Creates a reply with both times at DateTime.MinValue and no messages.
        /// </summary>
        public PullMessagesResponse() { }

        /// <summary>
        /// Fills the two times and the message array in body order.
        /// </summary>
        public PullMessagesResponse(System.DateTime @currentTime, System.DateTime @terminationTime, NotificationMessageHolderType[] @notificationMessage)
        {
            // Sets the current device time.
            CurrentTime = @currentTime;
            // Sets the termination time.
            TerminationTime = @terminationTime;
            // Stores the message array reference as given.
            NotificationMessage = @notificationMessage;
        }
    }

    [MessageContract(WrapperName = "Seek", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public partial class SeekRequest
    {
    }

    [MessageContract(WrapperName = "SeekResponse", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public partial class SeekResponse
    {
    }

    [MessageContract(WrapperName = "SetSynchronizationPoint", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public partial class SetSynchronizationPointRequest
    {
    }

    [MessageContract(WrapperName = "SetSynchronizationPointResponse", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
    public partial class SetSynchronizationPointResponse
    {
    }

}

namespace Wcf.MessageContracts.Onvif.Ver10.Imaging
{
    [MessageContract(WrapperName = "GetImagingSettings", WrapperNamespace = "http://www.onvif.org/ver10/imaging/wsdl", IsWrapped = true)]
    public partial class GetImagingSettingsRequest
    {
        /// <summary>
        /// The video source whose imaging settings are asked for, in the ver10 imaging namespace.
        /// Version 20 has its own request class in its own namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/imaging/wsdl", Order = 0)] public string VideoSourceToken;

        /// <summary>
        /// Creates a request with a null token.
        /// </summary>
        public GetImagingSettingsRequest() { }

        /// <summary>
        /// Builds the request for one video source.
        /// </summary>
        public GetImagingSettingsRequest(string @videoSourceToken)
        {
            // Sets the only body part.
            VideoSourceToken = @videoSourceToken;
        }
    }

    [MessageContract(WrapperName = "GetImagingSettingsResponse", WrapperNamespace = "http://www.onvif.org/ver10/imaging/wsdl", IsWrapped = true)]
    public partial class GetImagingSettingsResponse
    {
        /// <summary>
        /// The imaging settings of the ver10 reply, typed ImagingSettings. The ver20 reply uses
        /// ImagingSettings20 instead.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/imaging/wsdl", Order = 0)] public ImagingSettings ImagingSettings;

        /// <summary>
        /// Creates a reply with null settings.
        /// </summary>
        public GetImagingSettingsResponse() { }

        /// <summary>
        /// Wraps an ImagingSettings value as the reply body.
        /// </summary>
        public GetImagingSettingsResponse(ImagingSettings @imagingSettings)
        {
            // Assigns the single body part.
            ImagingSettings = @imagingSettings;
        }
    }

    [MessageContract(WrapperName = "GetMoveOptions", WrapperNamespace = "http://www.onvif.org/ver10/imaging/wsdl", IsWrapped = true)]
    public partial class GetMoveOptionsRequest
    {
        /// <summary>
        /// The video source whose focus-move options are asked for.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/imaging/wsdl", Order = 0)] public string VideoSourceToken;

        /// <summary>
        /// Creates a request with a null token.
        /// </summary>
        public GetMoveOptionsRequest() { }

        /// <summary>
        /// Builds the request for one video source.
        /// </summary>
        public GetMoveOptionsRequest(string @videoSourceToken)
        {
            // Sets the only body part.
            VideoSourceToken = @videoSourceToken;
        }
    }

    [MessageContract(WrapperName = "GetMoveOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/imaging/wsdl", IsWrapped = true)]
    public partial class GetMoveOptionsResponse
    {
        /// <summary>
        /// The move options of the ver10 reply, typed MoveOptions. Version 20 uses MoveOptions20.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/imaging/wsdl", Order = 0)] public MoveOptions MoveOptions;

        /// <summary>
        /// Creates a reply with null options.
        /// </summary>
        public GetMoveOptionsResponse() { }

        /// <summary>
        /// Wraps a MoveOptions value as the reply body.
        /// </summary>
        public GetMoveOptionsResponse(MoveOptions @moveOptions)
        {
            // Assigns the single body part.
            MoveOptions = @moveOptions;
        }
    }

    [MessageContract(WrapperName = "GetOptions", WrapperNamespace = "http://www.onvif.org/ver10/imaging/wsdl", IsWrapped = true)]
    public partial class GetOptionsRequest
    {
        /// <summary>
        /// The video source whose imaging options are asked for.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/imaging/wsdl", Order = 0)] public string VideoSourceToken;

        /// <summary>
        /// Creates a request with a null token.
        /// </summary>
        public GetOptionsRequest() { }

        /// <summary>
        /// Builds the request for one video source.
        /// </summary>
        public GetOptionsRequest(string @videoSourceToken)
        {
            // Sets the only body part.
            VideoSourceToken = @videoSourceToken;
        }
    }

    [MessageContract(WrapperName = "GetOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/imaging/wsdl", IsWrapped = true)]
    public partial class GetOptionsResponse
    {
        /// <summary>
        /// The imaging options of the ver10 reply. It is typed ImagingOptions20 like the ver20
        /// reply, but it is read from the ver10 namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/imaging/wsdl", Order = 0)] public ImagingOptions20 ImagingOptions;

        /// <summary>
        /// Creates a reply with null options.
        /// </summary>
        public GetOptionsResponse() { }

        /// <summary>
        /// Wraps an ImagingOptions20 value as the reply body.
        /// </summary>
        public GetOptionsResponse(ImagingOptions20 @imagingOptions)
        {
            // Assigns the single body part.
            ImagingOptions = @imagingOptions;
        }
    }

    [MessageContract(WrapperName = "GetStatus", WrapperNamespace = "http://www.onvif.org/ver10/imaging/wsdl", IsWrapped = true)]
    public partial class GetStatusRequest
    {
    }

    [MessageContract(WrapperName = "GetStatusResponse", WrapperNamespace = "http://www.onvif.org/ver10/imaging/wsdl", IsWrapped = true)]
    public partial class GetStatusResponse
    {
    }

    [MessageContract(WrapperName = "Move", WrapperNamespace = "http://www.onvif.org/ver10/imaging/wsdl", IsWrapped = true)]
    public partial class MoveRequest
    {
        /// <summary>
        /// The video source to move focus on; it comes first in the Move wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/imaging/wsdl", Order = 0)] public string VideoSourceToken;
        /// <summary>
        /// The focus movement to perform, typed FocusMove and written as a Focus element after the
        /// token.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/imaging/wsdl", Order = 1)] public FocusMove Focus;

        /// <summary>
        /// Creates a request with token and focus null.
        /// </summary>
        public MoveRequest() { }

        /// <summary>
        /// Pairs the video source with the focus move, in body order.
        /// </summary>
        public MoveRequest(string @videoSourceToken, FocusMove @focus)
        {
            // Sets the video source token.
            VideoSourceToken = @videoSourceToken;
            // Sets the focus movement.
            Focus = @focus;
        }
    }

    [MessageContract(WrapperName = "MoveResponse", WrapperNamespace = "http://www.onvif.org/ver10/imaging/wsdl", IsWrapped = true)]
    public partial class MoveResponse
    {
    }

    [MessageContract(WrapperName = "SetImagingSettings", WrapperNamespace = "http://www.onvif.org/ver10/imaging/wsdl", IsWrapped = true)]
    public partial class SetImagingSettingsRequest
    {
        /// <summary>
        /// The video source whose imaging settings are replaced; it comes first in the body.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/imaging/wsdl", Order = 0)] public string VideoSourceToken;
        /// <summary>
        /// The new settings, typed ImagingSettings for the ver10 service.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/imaging/wsdl", Order = 1)] public ImagingSettings ImagingSettings;
        /// <summary>
        /// Whether the device should keep the settings. As a bool, it is always written, with false
        /// when not set, so callers who want persistence must pass true.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/imaging/wsdl", Order = 2)] public bool ForcePersistence;

        /// <summary>
        /// Creates a request with null token and settings and ForcePersistence false.
        /// </summary>
        public SetImagingSettingsRequest() { }

        /// <summary>
        /// Takes token, settings and the persistence flag in the Order of the fields.
        /// </summary>
        public SetImagingSettingsRequest(string @videoSourceToken, ImagingSettings @imagingSettings, bool @forcePersistence)
        {
            // Sets the video source token.
            VideoSourceToken = @videoSourceToken;
            // Sets the new settings.
            ImagingSettings = @imagingSettings;
            // Sets the persistence flag.
            ForcePersistence = @forcePersistence;
        }
    }

    [MessageContract(WrapperName = "SetImagingSettingsResponse", WrapperNamespace = "http://www.onvif.org/ver10/imaging/wsdl", IsWrapped = true)]
    public partial class SetImagingSettingsResponse
    {
    }

    [MessageContract(WrapperName = "FocusStop", WrapperNamespace = "http://www.onvif.org/ver10/imaging/wsdl", IsWrapped = true)]
    public partial class StopRequest
    {
        /// <summary>
        /// The video source whose focus movement should stop. The class is named StopRequest but
        /// its wrapper element is FocusStop, so that is the element name on the wire.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/imaging/wsdl", Order = 0)] public string VideoSourceToken;

        /// <summary>
        /// Creates a request with a null token.
        /// </summary>
        public StopRequest() { }

        /// <summary>
        /// Builds the request for one video source.
        /// </summary>
        public StopRequest(string @videoSourceToken)
        {
            // Sets the only body part.
            VideoSourceToken = @videoSourceToken;
        }
    }

    [MessageContract(WrapperName = "FocusStopResponse", WrapperNamespace = "http://www.onvif.org/ver10/imaging/wsdl", IsWrapped = true)]
    public partial class StopResponse
    {
    }

}

namespace Wcf.MessageContracts.Onvif.Ver10.Media
{
    [MessageContract(WrapperName = "AddAudioDecoderConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddAudioDecoderConfigurationRequest
    {
        /// <summary>
        /// The media profile to extend; Order 0 puts it before the configuration token.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The audio decoder configuration to add to that profile.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 1)] public string ConfigurationToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public AddAudioDecoderConfigurationRequest() { }

        /// <summary>
        /// Takes the profile token first and the configuration token second, matching body order.
        /// </summary>
        public AddAudioDecoderConfigurationRequest(string @profileToken, string @configurationToken)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
        }
    }

    [MessageContract(WrapperName = "AddAudioDecoderConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddAudioDecoderConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "AddAudioEncoderConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddAudioEncoderConfigurationRequest
    {
        /// <summary>
        /// The profile to extend with an audio encoder configuration.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The audio encoder configuration to add, identified by its token.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 1)] public string ConfigurationToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public AddAudioEncoderConfigurationRequest() { }

        /// <summary>
        /// Takes the profile token first and the configuration token second.
        /// </summary>
        public AddAudioEncoderConfigurationRequest(string @profileToken, string @configurationToken)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
        }
    }

    [MessageContract(WrapperName = "AddAudioEncoderConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddAudioEncoderConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "AddAudioOutputConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddAudioOutputConfigurationRequest
    {
        /// <summary>
        /// The profile to extend with an audio output configuration.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The audio output configuration to add.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 1)] public string ConfigurationToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public AddAudioOutputConfigurationRequest() { }

        /// <summary>
        /// Takes the profile token first and the configuration token second.
        /// </summary>
        public AddAudioOutputConfigurationRequest(string @profileToken, string @configurationToken)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
        }
    }

    [MessageContract(WrapperName = "AddAudioOutputConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddAudioOutputConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "AddAudioSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddAudioSourceConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "AddAudioSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddAudioSourceConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "AddMetadataConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddMetadataConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "AddMetadataConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddMetadataConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "AddPTZConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddPTZConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "AddPTZConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddPTZConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "AddVideoAnalyticsConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddVideoAnalyticsConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "AddVideoAnalyticsConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddVideoAnalyticsConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "AddVideoEncoderConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddVideoEncoderConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "AddVideoEncoderConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddVideoEncoderConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "AddVideoSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddVideoSourceConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "AddVideoSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class AddVideoSourceConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "CreateOSD", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class CreateOSDRequest
    {
    }

    [MessageContract(WrapperName = "CreateOSDResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class CreateOSDResponse
    {
    }

    [MessageContract(WrapperName = "CreateProfile", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class CreateProfileRequest
    {
    }

    [MessageContract(WrapperName = "CreateProfileResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class CreateProfileResponse
    {
    }

    [MessageContract(WrapperName = "DeleteOSD", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class DeleteOSDRequest
    {
    }

    [MessageContract(WrapperName = "DeleteOSDResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class DeleteOSDResponse
    {
    }

    [MessageContract(WrapperName = "DeleteProfile", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class DeleteProfileRequest
    {
    }

    [MessageContract(WrapperName = "DeleteProfileResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class DeleteProfileResponse
    {
    }

    [MessageContract(WrapperName = "GetAudioDecoderConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioDecoderConfigurationOptionsRequest
    {
        /// <summary>
        /// The audio decoder configuration to ask options for. In these Get...Options requests the
        /// configuration token comes first (Order 0) and the profile token second, the reverse of
        /// the Add... requests.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public string ConfigurationToken;
        /// <summary>
        /// The profile to scope the options by. Under XmlSerializer formatting, either token can be
        /// left null to omit its element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 1)] public string ProfileToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public GetAudioDecoderConfigurationOptionsRequest() { }

        /// <summary>
        /// Takes the configuration token before the profile token, as the Order values require.
        /// </summary>
        public GetAudioDecoderConfigurationOptionsRequest(string @configurationToken, string @profileToken)
        {
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
            // Sets the profile token.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetAudioDecoderConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioDecoderConfigurationOptionsResponse
    {
        /// <summary>
        /// The audio decoder options returned, as a single Options element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public AudioDecoderConfigurationOptions Options;

        /// <summary>
        /// Creates a reply with null options.
        /// </summary>
        public GetAudioDecoderConfigurationOptionsResponse() { }

        /// <summary>
        /// Wraps an AudioDecoderConfigurationOptions value as the reply body.
        /// </summary>
        public GetAudioDecoderConfigurationOptionsResponse(AudioDecoderConfigurationOptions @options)
        {
            // Assigns the single body part.
            Options = @options;
        }
    }

    [MessageContract(WrapperName = "GetAudioDecoderConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioDecoderConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioDecoderConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioDecoderConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetAudioDecoderConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioDecoderConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioDecoderConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioDecoderConfigurationsResponse
    {
        /// <summary>
        /// All audio decoder configurations of the device, one Configurations element per entry in
        /// the ver10 media namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] [XmlElement("Configurations", Namespace = "http://www.onvif.org/ver10/media/wsdl")] public AudioDecoderConfiguration[] Configurations;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetAudioDecoderConfigurationsResponse() { }

        /// <summary>
        /// Builds the reply from a configuration array.
        /// </summary>
        public GetAudioDecoderConfigurationsResponse(AudioDecoderConfiguration[] @configurations)
        {
            // Stores the array reference as given.
            Configurations = @configurations;
        }
    }

    [MessageContract(WrapperName = "GetAudioEncoderConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioEncoderConfigurationOptionsRequest
    {
        /// <summary>
        /// The audio encoder configuration to ask options for; it is written before the profile
        /// token.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public string ConfigurationToken;
        /// <summary>
        /// The profile to scope the options by.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 1)] public string ProfileToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public GetAudioEncoderConfigurationOptionsRequest() { }

        /// <summary>
        /// Takes the configuration token first, then the profile token.
        /// </summary>
        public GetAudioEncoderConfigurationOptionsRequest(string @configurationToken, string @profileToken)
        {
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
            // Sets the profile token.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetAudioEncoderConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioEncoderConfigurationOptionsResponse
    {
        /// <summary>
        /// The audio encoder options returned, as one Options element, not a list.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public AudioEncoderConfigurationOptions Options;

        /// <summary>
        /// Creates a reply with null options.
        /// </summary>
        public GetAudioEncoderConfigurationOptionsResponse() { }

        /// <summary>
        /// Wraps an AudioEncoderConfigurationOptions value as the reply body.
        /// </summary>
        public GetAudioEncoderConfigurationOptionsResponse(AudioEncoderConfigurationOptions @options)
        {
            // Assigns the single body part.
            Options = @options;
        }
    }

    [MessageContract(WrapperName = "GetAudioEncoderConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioEncoderConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioEncoderConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioEncoderConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetAudioEncoderConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioEncoderConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioEncoderConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioEncoderConfigurationsResponse
    {
    }

    [MessageContract(WrapperName = "GetAudioOutputConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputConfigurationOptionsRequest
    {
        /// <summary>
        /// The audio output configuration to ask options for, written first.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public string ConfigurationToken;
        /// <summary>
        /// The profile to scope the options by, written second.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 1)] public string ProfileToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public GetAudioOutputConfigurationOptionsRequest() { }

        /// <summary>
        /// Takes the configuration token first, then the profile token.
        /// </summary>
        public GetAudioOutputConfigurationOptionsRequest(string @configurationToken, string @profileToken)
        {
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
            // Sets the profile token.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetAudioOutputConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputConfigurationOptionsResponse
    {
        /// <summary>
        /// The audio output options returned, as one Options element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public AudioOutputConfigurationOptions Options;

        /// <summary>
        /// Creates a reply with null options.
        /// </summary>
        public GetAudioOutputConfigurationOptionsResponse() { }

        /// <summary>
        /// Wraps an AudioOutputConfigurationOptions value as the reply body.
        /// </summary>
        public GetAudioOutputConfigurationOptionsResponse(AudioOutputConfigurationOptions @options)
        {
            // Assigns the single body part.
            Options = @options;
        }
    }

    [MessageContract(WrapperName = "GetAudioOutputConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioOutputConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetAudioOutputConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioOutputConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputConfigurationsResponse
    {
        /// <summary>
        /// All audio output configurations, one Configurations element per array entry.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] [XmlElement("Configurations", Namespace = "http://www.onvif.org/ver10/media/wsdl")] public AudioOutputConfiguration[] Configurations;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetAudioOutputConfigurationsResponse() { }

        /// <summary>
        /// Builds the reply from a configuration array.
        /// </summary>
        public GetAudioOutputConfigurationsResponse(AudioOutputConfiguration[] @configurations)
        {
            // Stores the array reference as given.
            Configurations = @configurations;
        }
    }

    [MessageContract(WrapperName = "GetAudioOutputs", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputsRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioOutputsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputsResponse
    {
        /// <summary>
        /// The audio outputs of the media service, one AudioOutputs element per AudioOutput. The
        /// DeviceIO reply of the same name returns tokens instead.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] [XmlElement("AudioOutputs", Namespace = "http://www.onvif.org/ver10/media/wsdl")] public AudioOutput[] AudioOutputs;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetAudioOutputsResponse() { }

        /// <summary>
        /// Builds the reply from an AudioOutput array.
        /// </summary>
        public GetAudioOutputsResponse(AudioOutput[] @audioOutputs)
        {
            // Stores the array reference as given.
            AudioOutputs = @audioOutputs;
        }
    }

    [MessageContract(WrapperName = "GetAudioSourceConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioSourceConfigurationOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioSourceConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioSourceConfigurationOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetAudioSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioSourceConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioSourceConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "wsdlGetAudioSourceConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioSourceConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "wsdlGetAudioSourceConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioSourceConfigurationsResponse
    {
    }

    [MessageContract(WrapperName = "GetAudioSources", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioSourcesRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioSourcesResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetAudioSourcesResponse
    {
        /// <summary>
        /// The audio sources of the media service, one AudioSources element per AudioSource.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] [XmlElement("AudioSources", Namespace = "http://www.onvif.org/ver10/media/wsdl")] public AudioSource[] AudioSources;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetAudioSourcesResponse() { }

        /// <summary>
        /// Builds the reply from an AudioSource array.
        /// </summary>
        public GetAudioSourcesResponse(AudioSource[] @audioSources)
        {
            // Stores the array reference as given.
            AudioSources = @audioSources;
        }
    }

    [MessageContract(WrapperName = "GetCompatibleAudioDecoderConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetCompatibleAudioDecoderConfigurationsRequest
    {
        /// <summary>
        /// The profile whose compatible audio decoder configurations are asked for.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public string ProfileToken;

        /// <summary>
        /// Creates a request with a null profile token.
        /// </summary>
        public GetCompatibleAudioDecoderConfigurationsRequest() { }

        /// <summary>
        /// Builds the request for one profile.
        /// </summary>
        public GetCompatibleAudioDecoderConfigurationsRequest(string @profileToken)
        {
            // Sets the only body part.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetCompatibleAudioDecoderConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetCompatibleAudioDecoderConfigurationsResponse
    {
        /// <summary>
        /// Audio decoder configurations that fit the profile, one Configurations element per entry.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] [XmlElement("Configurations", Namespace = "http://www.onvif.org/ver10/media/wsdl")] public AudioDecoderConfiguration[] Configurations;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetCompatibleAudioDecoderConfigurationsResponse() { }

        /// <summary>
        /// Builds the reply from a configuration array.
        /// </summary>
        public GetCompatibleAudioDecoderConfigurationsResponse(AudioDecoderConfiguration[] @configurations)
        {
            // Stores the array reference as given.
            Configurations = @configurations;
        }
    }

    [MessageContract(WrapperName = "GetCompatibleAudioEncoderConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetCompatibleAudioEncoderConfigurationsRequest
    {
        /// <summary>
        /// The profile whose compatible audio encoder configurations are asked for.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public string ProfileToken;

        /// <summary>
        /// Creates a request with a null profile token.
        /// </summary>
        public GetCompatibleAudioEncoderConfigurationsRequest() { }

        /// <summary>
        /// Builds the request for one profile.
        /// </summary>
        public GetCompatibleAudioEncoderConfigurationsRequest(string @profileToken)
        {
            // Sets the only body part.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetCompatibleAudioEncoderConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetCompatibleAudioEncoderConfigurationsResponse
    {
        /// <summary>
        /// Audio encoder configurations that fit the profile, read from repeated Configurations
        /// elements.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] [XmlElement("Configurations", Namespace = "http://www.onvif.org/ver10/media/wsdl")] public AudioEncoderConfiguration[] Configurations;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetCompatibleAudioEncoderConfigurationsResponse() { }

        /// <summary>
        /// Builds the reply from a configuration array.
        /// </summary>
        public GetCompatibleAudioEncoderConfigurationsResponse(AudioEncoderConfiguration[] @configurations)
        {
            // Stores the array reference as given.
            Configurations = @configurations;
        }
    }

    [MessageContract(WrapperName = "GetCompatibleAudioOutputConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetCompatibleAudioOutputConfigurationsRequest
    {
        /// <summary>
        /// The profile whose compatible audio output configurations are asked for.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public string ProfileToken;

        /// <summary>
        /// Creates a request with a null profile token.
        /// </summary>
        public GetCompatibleAudioOutputConfigurationsRequest() { }

        /// <summary>
        /// Builds the request for one profile.
        /// </summary>
        public GetCompatibleAudioOutputConfigurationsRequest(string @profileToken)
        {
            // Sets the only body part.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetCompatibleAudioOutputConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetCompatibleAudioOutputConfigurationsResponse
    {
        /// <summary>
        /// Audio output configurations that fit the profile, one Configurations element each.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] [XmlElement("Configurations", Namespace = "http://www.onvif.org/ver10/media/wsdl")] public AudioOutputConfiguration[] Configurations;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetCompatibleAudioOutputConfigurationsResponse() { }

        /// <summary>
        /// Builds the reply from a configuration array.
        /// </summary>
        public GetCompatibleAudioOutputConfigurationsResponse(AudioOutputConfiguration[] @configurations)
        {
            // Stores the array reference as given.
            Configurations = @configurations;
        }
    }

    [MessageContract(WrapperName = "GetCompatibleAudioSourceConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetCompatibleAudioSourceConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetCompatibleAudioSourceConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetCompatibleAudioSourceConfigurationsResponse
    {
    }

    [MessageContract(WrapperName = "GetCompatibleMetadataConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetCompatibleMetadataConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetCompatibleMetadataConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetCompatibleMetadataConfigurationsResponse
    {
    }

    [MessageContract(WrapperName = "GetCompatibleVideoAnalyticsConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetCompatibleVideoAnalyticsConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetCompatibleVideoAnalyticsConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetCompatibleVideoAnalyticsConfigurationsResponse
    {
    }

    [MessageContract(WrapperName = "GetCompatibleVideoEncoderConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetCompatibleVideoEncoderConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetCompatibleVideoEncoderConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetCompatibleVideoEncoderConfigurationsResponse
    {
    }

    [MessageContract(WrapperName = "GetCompatibleVideoSourceConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetCompatibleVideoSourceConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetCompatibleVideoSourceConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetCompatibleVideoSourceConfigurationsResponse
    {
    }

    [MessageContract(WrapperName = "GetGuaranteedNumberOfVideoEncoderInstances", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetGuaranteedNumberOfVideoEncoderInstancesRequest
    {
    }

    [MessageContract(WrapperName = "GetGuaranteedNumberOfVideoEncoderInstancesResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetGuaranteedNumberOfVideoEncoderInstancesResponse
    {
    }

    [MessageContract(WrapperName = "GetMetadataConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetMetadataConfigurationOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetMetadataConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetMetadataConfigurationOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetMetadataConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetMetadataConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetMetadataConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetMetadataConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetMetadataConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetMetadataConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetMetadataConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetMetadataConfigurationsResponse
    {
        /// <summary>
        /// The metadata configurations of the ver10 media service, one Configurations element per
        /// entry. The request for this operation has an empty body.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] [XmlElement("Configurations", Namespace = "http://www.onvif.org/ver10/media/wsdl")] public MetadataConfiguration[] Configurations;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetMetadataConfigurationsResponse() { }

        /// <summary>
        /// Builds the reply from a MetadataConfiguration array.
        /// </summary>
        public GetMetadataConfigurationsResponse(MetadataConfiguration[] @configurations)
        {
            // Stores the array reference as given.
            Configurations = @configurations;
        }
    }

    [MessageContract(WrapperName = "GetOSDOptions", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetOSDOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetOSDOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetOSDOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetOSD", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetOSDRequest
    {
    }

    [MessageContract(WrapperName = "GetOSDResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetOSDResponse
    {
    }

    [MessageContract(WrapperName = "GetOSDs", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetOSDsRequest
    {
    }

    [MessageContract(WrapperName = "GetOSDsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetOSDsResponse
    {
    }

    [MessageContract(WrapperName = "wsdlGetProfile", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetProfileRequest
    {
        /// <summary>
        /// The token of the single media profile to fetch.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public string ProfileToken;

        /// <summary>
        /// Creates a request with a null profile token.
        /// </summary>
        public GetProfileRequest() { }

        /// <summary>
        /// Builds the request for one profile.
        /// </summary>
        public GetProfileRequest(string @profileToken)
        {
            // Sets the only body part.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "wsdlGetProfileResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetProfileResponse
    {
        /// <summary>
        /// The one profile returned, typed Profile, read from a single Profile element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public Profile Profile;

        /// <summary>
        /// Creates a reply with a null profile.
        /// </summary>
        public GetProfileResponse() { }

        /// <summary>
        /// Wraps a Profile value as the reply body.
        /// </summary>
        public GetProfileResponse(Profile @profile)
        {
            // Assigns the single body part.
            Profile = @profile;
        }
    }

    [MessageContract(WrapperName = "GetProfiles", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetProfilesRequest
    {
    }

    [MessageContract(WrapperName = "GetProfilesResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetProfilesResponse
    {
        /// <summary>
        /// All media profiles of the ver10 service, one Profiles element per entry. A device with
        /// three profiles gives a three-item array.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] [XmlElement("Profiles", Namespace = "http://www.onvif.org/ver10/media/wsdl")] public Profile[] Profiles;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetProfilesResponse() { }

        /// <summary>
        /// Builds the reply from a Profile array.
        /// </summary>
        public GetProfilesResponse(Profile[] @profiles)
        {
            // Stores the array reference as given.
            Profiles = @profiles;
        }
    }

    [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesRequest
    {
    }

    [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesResponse
    {
    }

    [MessageContract(WrapperName = "GetSnapshotUri", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetSnapshotUriRequest
    {
    }

    [MessageContract(WrapperName = "GetSnapshotUriResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetSnapshotUriResponse
    {
    }

    [MessageContract(WrapperName = "GetStreamUri", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetStreamUriRequest
    {
        /// <summary>
        /// The stream setup for the ver10 media URI request, typed StreamSetup. Here the setup
        /// comes before the profile token (Order 0), the reverse of most ver10 media requests in
        /// this file.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public StreamSetup StreamSetup;
        /// <summary>
        /// The profile whose stream URI is asked for, written after the setup.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 1)] public string ProfileToken;

        /// <summary>
        /// Creates a request with setup and token null.
        /// </summary>
        public GetStreamUriRequest() { }

        /// <summary>
        /// Takes the setup first and the profile token second, matching body order.
        /// </summary>
        public GetStreamUriRequest(StreamSetup @streamSetup, string @profileToken)
        {
            // Sets the stream setup.
            StreamSetup = @streamSetup;
            // Sets the profile token.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetStreamUriResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetStreamUriResponse
    {
        /// <summary>
        /// The ver10 stream address, typed MediaUri. The ver20 reply returns a bare string Uri
        /// instead.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public MediaUri MediaUri;

        /// <summary>
        /// Creates a reply with a null MediaUri.
        /// </summary>
        public GetStreamUriResponse() { }

        /// <summary>
        /// Wraps a MediaUri value as the reply body.
        /// </summary>
        public GetStreamUriResponse(MediaUri @mediaUri)
        {
            // Assigns the single body part.
            MediaUri = @mediaUri;
        }
    }

    [MessageContract(WrapperName = "GetVideoAnalyticsConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoAnalyticsConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetVideoAnalyticsConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoAnalyticsConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetVideoAnalyticsConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoAnalyticsConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetVideoAnalyticsConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoAnalyticsConfigurationsResponse
    {
        /// <summary>
        /// The video analytics configurations of the ver10 media service, one Configurations
        /// element per entry.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] [XmlElement("Configurations", Namespace = "http://www.onvif.org/ver10/media/wsdl")] public VideoAnalyticsConfiguration[] Configurations;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetVideoAnalyticsConfigurationsResponse() { }

        /// <summary>
        /// Builds the reply from a VideoAnalyticsConfiguration array.
        /// </summary>
        public GetVideoAnalyticsConfigurationsResponse(VideoAnalyticsConfiguration[] @configurations)
        {
            // Stores the array reference as given.
            Configurations = @configurations;
        }
    }

    [MessageContract(WrapperName = "GetVideoEncoderConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoEncoderConfigurationOptionsRequest
    {
        /// <summary>
        /// The video encoder configuration to ask options for, written before the profile token.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public string ConfigurationToken;
        /// <summary>
        /// The profile to scope the options by. Under XmlSerializer formatting, a null token writes
        /// no element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 1)] public string ProfileToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public GetVideoEncoderConfigurationOptionsRequest() { }

        /// <summary>
        /// Takes the configuration token first, then the profile token.
        /// </summary>
        public GetVideoEncoderConfigurationOptionsRequest(string @configurationToken, string @profileToken)
        {
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
            // Sets the profile token.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetVideoEncoderConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoEncoderConfigurationOptionsResponse
    {
        /// <summary>
        /// The ver10 video encoder options, as one Options element typed
        /// VideoEncoderConfigurationOptions. Version 20 returns an array of
        /// VideoEncoder2ConfigurationOptions instead.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public VideoEncoderConfigurationOptions Options;

        /// <summary>
        /// Creates a reply with null options.
        /// </summary>
        public GetVideoEncoderConfigurationOptionsResponse() { }

        /// <summary>
        /// Wraps a VideoEncoderConfigurationOptions value as the reply body.
        /// </summary>
        public GetVideoEncoderConfigurationOptionsResponse(VideoEncoderConfigurationOptions @options)
        {
            // Assigns the single body part.
            Options = @options;
        }
    }

    [MessageContract(WrapperName = "GetVideoEncoderConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoEncoderConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetVideoEncoderConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoEncoderConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetVideoEncoderConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoEncoderConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetVideoEncoderConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoEncoderConfigurationsResponse
    {
    }

    [MessageContract(WrapperName = "wsdlGetVideoSourceConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceConfigurationOptionsRequest
    {
    }

    [MessageContract(WrapperName = "wsdlGetVideoSourceConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceConfigurationOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetVideoSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetVideoSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetVideoSourceConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetVideoSourceConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceConfigurationsResponse
    {
        /// <summary>
        /// The video source configurations of the ver10 media service, one Configurations element
        /// per entry.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] [XmlElement("Configurations", Namespace = "http://www.onvif.org/ver10/media/wsdl")] public VideoSourceConfiguration[] Configurations;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetVideoSourceConfigurationsResponse() { }

        /// <summary>
        /// Builds the reply from a VideoSourceConfiguration array.
        /// </summary>
        public GetVideoSourceConfigurationsResponse(VideoSourceConfiguration[] @configurations)
        {
            // Stores the array reference as given.
            Configurations = @configurations;
        }
    }

    [MessageContract(WrapperName = "GetVideoSourceModes", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceModesRequest
    {
    }

    [MessageContract(WrapperName = "GetVideoSourceModesResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceModesResponse
    {
    }

    [MessageContract(WrapperName = "wsdlGetVideoSources", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoSourcesRequest
    {
    }

    [MessageContract(WrapperName = "wsdlGetVideoSourcesResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class GetVideoSourcesResponse
    {
        /// <summary>
        /// The video sources of the ver10 media service, one VideoSources element per VideoSource.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] [XmlElement("VideoSources", Namespace = "http://www.onvif.org/ver10/media/wsdl")] public VideoSource[] VideoSources;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetVideoSourcesResponse() { }

        /// <summary>
        /// Builds the reply from a VideoSource array.
        /// </summary>
        public GetVideoSourcesResponse(VideoSource[] @videoSources)
        {
            // Stores the array reference as given.
            VideoSources = @videoSources;
        }
    }

    [MessageContract(WrapperName = "RemoveAudioDecoderConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemoveAudioDecoderConfigurationRequest
    {
        /// <summary>
        /// The profile whose audio decoder configuration should be removed. Only the profile is
        /// named, so the request carries no configuration token.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public string ProfileToken;

        /// <summary>
        /// Creates a request with a null profile token.
        /// </summary>
        public RemoveAudioDecoderConfigurationRequest() { }

        /// <summary>
        /// Builds the request for one profile.
        /// </summary>
        public RemoveAudioDecoderConfigurationRequest(string @profileToken)
        {
            // Sets the only body part.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "RemoveAudioDecoderConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemoveAudioDecoderConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "RemoveAudioEncoderConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemoveAudioEncoderConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "RemoveAudioEncoderConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemoveAudioEncoderConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "RemoveAudioOutputConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemoveAudioOutputConfigurationRequest
    {
        /// <summary>
        /// The profile whose audio output configuration should be removed; as with the decoder
        /// case, no configuration token is sent.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public string ProfileToken;

        /// <summary>
        /// Creates a request with a null profile token.
        /// </summary>
        public RemoveAudioOutputConfigurationRequest() { }

        /// <summary>
        /// Builds the request for one profile.
        /// </summary>
        public RemoveAudioOutputConfigurationRequest(string @profileToken)
        {
            // Sets the only body part.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "RemoveAudioOutputConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemoveAudioOutputConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "RemoveAudioSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemoveAudioSourceConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "RemoveAudioSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemoveAudioSourceConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "RemoveMetadataConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemoveMetadataConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "RemoveMetadataConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemoveMetadataConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "RemovePTZConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemovePTZConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "RemovePTZConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemovePTZConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "RemoveVideoAnalyticsConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemoveVideoAnalyticsConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "RemoveVideoAnalyticsConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemoveVideoAnalyticsConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "RemoveVideoEncoderConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemoveVideoEncoderConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "RemoveVideoEncoderConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemoveVideoEncoderConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "RemoveVideoSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemoveVideoSourceConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "RemoveVideoSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class RemoveVideoSourceConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetAudioDecoderConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetAudioDecoderConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetAudioDecoderConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetAudioDecoderConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetAudioEncoderConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetAudioEncoderConfigurationRequest
    {
        /// <summary>
        /// The full audio encoder configuration to store on the device; its own token names which
        /// configuration is changed.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public AudioEncoderConfiguration Configuration;
        /// <summary>
        /// Whether the change should persist. As a bool, it is always written, with false when not
        /// set. The ver20 request of the same name has no such part.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 1)] public bool ForcePersistence;

        /// <summary>
        /// Creates a request with a null configuration and ForcePersistence false.
        /// </summary>
        public SetAudioEncoderConfigurationRequest() { }

        /// <summary>
        /// Takes the configuration and the persistence flag in body order.
        /// </summary>
        public SetAudioEncoderConfigurationRequest(AudioEncoderConfiguration @configuration, bool @forcePersistence)
        {
            // Sets the configuration part.
            Configuration = @configuration;
            // Sets the persistence flag.
            ForcePersistence = @forcePersistence;
        }
    }

    [MessageContract(WrapperName = "SetAudioEncoderConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetAudioEncoderConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetAudioOutputConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetAudioOutputConfigurationRequest
    {
        /// <summary>
        /// The full audio output configuration to store.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public AudioOutputConfiguration Configuration;
        /// <summary>
        /// Whether the audio output change should persist; false when left unset.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 1)] public bool ForcePersistence;

        /// <summary>
        /// Creates a request with a null configuration and ForcePersistence false.
        /// </summary>
        public SetAudioOutputConfigurationRequest() { }

        /// <summary>
        /// Takes the configuration and the persistence flag in body order.
        /// </summary>
        public SetAudioOutputConfigurationRequest(AudioOutputConfiguration @configuration, bool @forcePersistence)
        {
            // Sets the configuration part.
            Configuration = @configuration;
            // Sets the persistence flag.
            ForcePersistence = @forcePersistence;
        }
    }

    [MessageContract(WrapperName = "SetAudioOutputConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetAudioOutputConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetAudioSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetAudioSourceConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetAudioSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetAudioSourceConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetMetadataConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetMetadataConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetMetadataConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetMetadataConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetOSD", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetOSDRequest
    {
    }

    [MessageContract(WrapperName = "SetOSDResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetOSDResponse
    {
    }

    [MessageContract(WrapperName = "SetSynchronizationPoint", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetSynchronizationPointRequest
    {
    }

    [MessageContract(WrapperName = "SetSynchronizationPointResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetSynchronizationPointResponse
    {
    }

    [MessageContract(WrapperName = "SetVideoAnalyticsConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetVideoAnalyticsConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetVideoAnalyticsConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetVideoAnalyticsConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetVideoEncoderConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetVideoEncoderConfigurationRequest
    {
        /// <summary>
        /// The full ver10 video encoder configuration to store, typed VideoEncoderConfiguration.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 0)] public VideoEncoderConfiguration Configuration;
        /// <summary>
        /// Whether the encoder change should persist; like the other ForcePersistence parts, it is
        /// always present and false unless set.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/media/wsdl", Order = 1)] public bool ForcePersistence;

        /// <summary>
        /// Creates a request with a null configuration and ForcePersistence false.
        /// </summary>
        public SetVideoEncoderConfigurationRequest() { }

        /// <summary>
        /// Takes the configuration and the persistence flag in body order.
        /// </summary>
        public SetVideoEncoderConfigurationRequest(VideoEncoderConfiguration @configuration, bool @forcePersistence)
        {
            // Sets the configuration part.
            Configuration = @configuration;
            // Sets the persistence flag.
            ForcePersistence = @forcePersistence;
        }
    }

    [MessageContract(WrapperName = "SetVideoEncoderConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetVideoEncoderConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetVideoSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetVideoSourceConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetVideoSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetVideoSourceConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetVideoSourceMode", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetVideoSourceModeRequest
    {
    }

    [MessageContract(WrapperName = "SetVideoSourceModeResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class SetVideoSourceModeResponse
    {
    }

    [MessageContract(WrapperName = "StartMulticastStreaming", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class StartMulticastStreamingRequest
    {
    }

    [MessageContract(WrapperName = "StartMulticastStreamingResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class StartMulticastStreamingResponse
    {
    }

    [MessageContract(WrapperName = "StopMulticastStreaming", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class StopMulticastStreamingRequest
    {
    }

    [MessageContract(WrapperName = "StopMulticastStreamingResponse", WrapperNamespace = "http://www.onvif.org/ver10/media/wsdl", IsWrapped = true)]
    public partial class StopMulticastStreamingResponse
    {
    }

}

namespace Wcf.MessageContracts.Onvif.Ver10.Ptz
{
    [MessageContract(WrapperName = "AbsoluteMove", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class AbsoluteMoveRequest
    {
        /// <summary>
        /// The profile whose PTZ unit should move to an absolute position; it comes first in the
        /// ver10 AbsoluteMove wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The target position, typed PTZVector and written as a Position element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 1)] public PTZVector Position;
        /// <summary>
        /// The optional movement speed, typed PTZSpeed. Under XmlSerializer formatting, a null
        /// Speed writes no Speed element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 2)] public PTZSpeed Speed;

        /// <summary>
        /// Creates a request with token, position and speed all null.
        /// </summary>
        public AbsoluteMoveRequest() { }

        /// <summary>
        /// Takes profile, position and speed in the Order of the fields.
        /// </summary>
        public AbsoluteMoveRequest(string @profileToken, PTZVector @position, PTZSpeed @speed)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the target position.
            Position = @position;
            // Sets the speed.
            Speed = @speed;
        }
    }

    [MessageContract(WrapperName = "AbsoluteMoveResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class AbsoluteMoveResponse
    {
    }

    [MessageContract(WrapperName = "ContinuousMove", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class ContinuousMoveRequest
    {
        /// <summary>
        /// The profile whose PTZ unit should move continuously.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The movement velocity. It reuses the PTZSpeed type but is written as a Velocity element,
        /// because the element name comes from the field.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 1)] public PTZSpeed Velocity;
        /// <summary>
        /// How long the move may last, passed as text and written unchanged. No parsing happens
        /// here.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 2)] public string Timeout;

        /// <summary>
        /// Creates a request with all three parts null.
        /// </summary>
        public ContinuousMoveRequest() { }

        /// <summary>
        /// Takes profile, velocity and timeout text in body order.
        /// </summary>
        public ContinuousMoveRequest(string @profileToken, PTZSpeed @velocity, string @timeout)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the velocity.
            Velocity = @velocity;
            // Sets the timeout text.
            Timeout = @timeout;
        }
    }

    [MessageContract(WrapperName = "ContinuousMoveResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class ContinuousMoveResponse
    {
    }

    [MessageContract(WrapperName = "GetConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GetConfigurationOptionsRequest
    {
        /// <summary>
        /// The PTZ configuration whose options are asked for.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] public string ConfigurationToken;

        /// <summary>
        /// Creates a request with a null configuration token.
        /// </summary>
        public GetConfigurationOptionsRequest() { }

        /// <summary>
        /// Builds the request for one configuration.
        /// </summary>
        public GetConfigurationOptionsRequest(string @configurationToken)
        {
            // Sets the only body part.
            ConfigurationToken = @configurationToken;
        }
    }

    [MessageContract(WrapperName = "GetConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GetConfigurationOptionsResponse
    {
        /// <summary>
        /// The PTZ configuration options returned, read from a PTZConfigurationOptions element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] public PTZConfigurationOptions PTZConfigurationOptions;

        /// <summary>
        /// Creates a reply with null options.
        /// </summary>
        public GetConfigurationOptionsResponse() { }

        /// <summary>
        /// Wraps a PTZConfigurationOptions value as the reply body.
        /// </summary>
        public GetConfigurationOptionsResponse(PTZConfigurationOptions @pTZConfigurationOptions)
        {
            // Assigns the single body part.
            PTZConfigurationOptions = @pTZConfigurationOptions;
        }
    }

    [MessageContract(WrapperName = "GetConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GetConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GetConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetConfigurations", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GetConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GetConfigurationsResponse
    {
        /// <summary>
        /// All PTZ configurations of the ver10 service, one PTZConfiguration element per entry.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] [XmlElement("PTZConfiguration", Namespace = "http://www.onvif.org/ver10/ptz/wsdl")] public PTZConfiguration[] PTZConfiguration;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetConfigurationsResponse() { }

        /// <summary>
        /// Builds the reply from a PTZConfiguration array.
        /// </summary>
        public GetConfigurationsResponse(PTZConfiguration[] @pTZConfiguration)
        {
            // Stores the array reference as given.
            PTZConfiguration = @pTZConfiguration;
        }
    }

    [MessageContract(WrapperName = "GetNode", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GetNodeRequest
    {
        /// <summary>
        /// The PTZ node to fetch, identified by its token.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] public string NodeToken;

        /// <summary>
        /// Creates a request with a null node token.
        /// </summary>
        public GetNodeRequest() { }

        /// <summary>
        /// Builds the request for one node.
        /// </summary>
        public GetNodeRequest(string @nodeToken)
        {
            // Sets the only body part.
            NodeToken = @nodeToken;
        }
    }

    [MessageContract(WrapperName = "GetNodeResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GetNodeResponse
    {
        /// <summary>
        /// The one node returned, read from a single PTZNode element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] public PTZNode PTZNode;

        /// <summary>
        /// Creates a reply with a null node.
        /// </summary>
        public GetNodeResponse() { }

        /// <summary>
        /// Wraps a PTZNode value as the reply body.
        /// </summary>
        public GetNodeResponse(PTZNode @pTZNode)
        {
            // Assigns the single body part.
            PTZNode = @pTZNode;
        }
    }

    [MessageContract(WrapperName = "GetNodes", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GetNodesRequest
    {
    }

    [MessageContract(WrapperName = "GetNodesResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GetNodesResponse
    {
        /// <summary>
        /// All PTZ nodes of the device, one PTZNode element per entry. The single-node reply uses
        /// the same element name without XmlElement.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] [XmlElement("PTZNode", Namespace = "http://www.onvif.org/ver10/ptz/wsdl")] public PTZNode[] PTZNode;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetNodesResponse() { }

        /// <summary>
        /// Builds the reply from a PTZNode array.
        /// </summary>
        public GetNodesResponse(PTZNode[] @pTZNode)
        {
            // Stores the array reference as given.
            PTZNode = @pTZNode;
        }
    }

    [MessageContract(WrapperName = "GetPresets", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GetPresetsRequest
    {
        /// <summary>
        /// The profile whose PTZ presets are listed.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] public string ProfileToken;

        /// <summary>
        /// Creates a request with a null profile token.
        /// </summary>
        public GetPresetsRequest() { }

        /// <summary>
        /// Builds the request for one profile.
        /// </summary>
        public GetPresetsRequest(string @profileToken)
        {
            // Sets the only body part.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetPresetsResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GetPresetsResponse
    {
        /// <summary>
        /// The presets of the profile, one Preset element per PTZPreset. A profile with no presets
        /// gives no elements, so readers should allow for null or empty.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] [XmlElement("Preset", Namespace = "http://www.onvif.org/ver10/ptz/wsdl")] public PTZPreset[] Preset;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetPresetsResponse() { }

        /// <summary>
        /// Builds the reply from a PTZPreset array.
        /// </summary>
        public GetPresetsResponse(PTZPreset[] @preset)
        {
            // Stores the array reference as given.
            Preset = @preset;
        }
    }

    [MessageContract(WrapperName = "GetStatus", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GetStatusRequest
    {
        /// <summary>
        /// The profile whose PTZ status is asked for.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] public string ProfileToken;

        /// <summary>
        /// Creates a request with a null profile token.
        /// </summary>
        public GetStatusRequest() { }

        /// <summary>
        /// Builds the request for one profile.
        /// </summary>
        public GetStatusRequest(string @profileToken)
        {
            // Sets the only body part.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetStatusResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GetStatusResponse
    {
        /// <summary>
        /// The current PTZ status returned, read from a PTZStatus element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] public PTZStatus PTZStatus;

        /// <summary>
        /// Creates a reply with a null status.
        /// </summary>
        public GetStatusResponse() { }

        /// <summary>
        /// Wraps a PTZStatus value as the reply body.
        /// </summary>
        public GetStatusResponse(PTZStatus @pTZStatus)
        {
            // Assigns the single body part.
            PTZStatus = @pTZStatus;
        }
    }

    [MessageContract(WrapperName = "GotoHomePosition", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GotoHomePositionRequest
    {
        /// <summary>
        /// The profile whose PTZ unit should return to its home position.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The optional speed for the return move. It comes after the profile token.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 1)] public PTZSpeed Speed;

        /// <summary>
        /// Creates a request with token and speed null.
        /// </summary>
        public GotoHomePositionRequest() { }

        /// <summary>
        /// Takes the profile token and the speed in body order.
        /// </summary>
        public GotoHomePositionRequest(string @profileToken, PTZSpeed @speed)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the speed.
            Speed = @speed;
        }
    }

    [MessageContract(WrapperName = "GotoHomePositionResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GotoHomePositionResponse
    {
    }

    [MessageContract(WrapperName = "GotoPreset", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GotoPresetRequest
    {
        /// <summary>
        /// The profile whose PTZ unit should go to a preset; Order 0.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The preset to go to, as returned in a Preset entry or by SetPreset; Order 1.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 1)] public string PresetToken;
        /// <summary>
        /// The optional speed for the move; Order 2, last in the body.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 2)] public PTZSpeed Speed;

        /// <summary>
        /// Creates a request with all three parts null.
        /// </summary>
        public GotoPresetRequest() { }

        /// <summary>
        /// Takes profile, preset token and speed in body order.
        /// </summary>
        public GotoPresetRequest(string @profileToken, string @presetToken, PTZSpeed @speed)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the preset token.
            PresetToken = @presetToken;
            // Sets the speed.
            Speed = @speed;
        }
    }

    [MessageContract(WrapperName = "GotoPresetResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class GotoPresetResponse
    {
    }

    [MessageContract(WrapperName = "RelativeMove", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class RelativeMoveRequest
    {
        /// <summary>
        /// The profile whose PTZ unit should move by an offset.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The offset to move by. It reuses PTZVector, as AbsoluteMove does for Position, but is
        /// written as a Translation element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 1)] public PTZVector Translation;
        /// <summary>
        /// The optional speed for the relative move.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 2)] public PTZSpeed Speed;

        /// <summary>
        /// Creates a request with all three parts null.
        /// </summary>
        public RelativeMoveRequest() { }

        /// <summary>
        /// Takes profile, translation and speed in body order.
        /// </summary>
        public RelativeMoveRequest(string @profileToken, PTZVector @translation, PTZSpeed @speed)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the translation.
            Translation = @translation;
            // Sets the speed.
            Speed = @speed;
        }
    }

    [MessageContract(WrapperName = "RelativeMoveResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class RelativeMoveResponse
    {
    }

    [MessageContract(WrapperName = "RemovePreset", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class RemovePresetRequest
    {
        /// <summary>
        /// The profile that owns the preset to delete.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The preset to delete.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 1)] public string PresetToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public RemovePresetRequest() { }

        /// <summary>
        /// Takes the profile token and then the preset token.
        /// </summary>
        public RemovePresetRequest(string @profileToken, string @presetToken)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the preset token.
            PresetToken = @presetToken;
        }
    }

    [MessageContract(WrapperName = "RemovePresetResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class RemovePresetResponse
    {
    }

    [MessageContract(WrapperName = "SendAuxiliaryCommand", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class SendAuxiliaryCommandRequest
    {
    }

    [MessageContract(WrapperName = "SendAuxiliaryCommandResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class SendAuxiliaryCommandResponse
    {
    }

    [MessageContract(WrapperName = "SetConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class SetConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class SetConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetHomePosition", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class SetHomePositionRequest
    {
    }

    [MessageContract(WrapperName = "SetHomePositionResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class SetHomePositionResponse
    {
    }

    [MessageContract(WrapperName = "SetPreset", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class SetPresetRequest
    {
        /// <summary>
        /// The profile on which a preset is stored, written first.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The display name for the preset, written second. Under XmlSerializer formatting, a null
        /// name is left out of the body.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 1)] public string PresetName;
        /// <summary>
        /// The preset to overwrite, written last. A null token writes no element, which leaves the
        /// choice of preset to the device.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 2)] public string PresetToken;

        /// <summary>
        /// Creates a request with all three strings null.
        /// </summary>
        public SetPresetRequest() { }

        /// <summary>
        /// Takes profile, name and preset token in the Order of the fields.
        /// </summary>
        public SetPresetRequest(string @profileToken, string @presetName, string @presetToken)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the preset name.
            PresetName = @presetName;
            // Sets the preset token.
            PresetToken = @presetToken;
        }
    }

    [MessageContract(WrapperName = "SetPresetResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class SetPresetResponse
    {
        /// <summary>
        /// The token of the preset the device stored, as returned by SetPreset. It can be used
        /// later with GotoPreset or RemovePreset.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] public string PresetToken;

        /// <summary>
        /// Creates a reply with a null token.
        /// </summary>
        public SetPresetResponse() { }

        /// <summary>
        /// Builds a reply carrying the given preset token.
        /// </summary>
        public SetPresetResponse(string @presetToken)
        {
            // Assigns the single body part.
            PresetToken = @presetToken;
        }
    }

    [MessageContract(WrapperName = "Stop", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class StopRequest
    {
        /// <summary>
        /// The profile whose PTZ movement should stop.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// Whether to stop pan and tilt. It is nullable, so null can be told apart from an explicit
        /// false.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 1)] public bool? PanTilt;
        /// <summary>
        /// Whether to stop zoom; nullable for the same reason as PanTilt.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/ptz/wsdl", Order = 2)] public bool? Zoom;

        /// <summary>
        /// Creates a request with a null profile token and both flags null.
        /// </summary>
        public StopRequest() { }

        /// <summary>
        /// Takes the profile token and the two optional flags in body order.
        /// </summary>
        public StopRequest(string @profileToken, bool? @panTilt, bool? @zoom)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the pan-tilt flag.
            PanTilt = @panTilt;
            // Sets the zoom flag.
            Zoom = @zoom;
        }
    }

    [MessageContract(WrapperName = "StopResponse", WrapperNamespace = "http://www.onvif.org/ver10/ptz/wsdl", IsWrapped = true)]
    public partial class StopResponse
    {
    }

}

namespace Wcf.MessageContracts.Onvif.Ver10.Recording
{
    [MessageContract(WrapperName = "CreateRecordingJob", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class CreateRecordingJobRequest
    {
    }

    [MessageContract(WrapperName = "CreateRecordingJobResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class CreateRecordingJobResponse
    {
    }

    [MessageContract(WrapperName = "CreateRecording", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class CreateRecordingRequest
    {
    }

    [MessageContract(WrapperName = "CreateRecordingResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class CreateRecordingResponse
    {
    }

    [MessageContract(WrapperName = "CreateTrack", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class CreateTrackRequest
    {
    }

    [MessageContract(WrapperName = "CreateTrackResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class CreateTrackResponse
    {
    }

    [MessageContract(WrapperName = "DeleteRecordingJob", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class DeleteRecordingJobRequest
    {
    }

    [MessageContract(WrapperName = "DeleteRecordingJobResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class DeleteRecordingJobResponse
    {
    }

    [MessageContract(WrapperName = "DeleteRecording", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class DeleteRecordingRequest
    {
    }

    [MessageContract(WrapperName = "DeleteRecordingResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class DeleteRecordingResponse
    {
    }

    [MessageContract(WrapperName = "DeleteTrack", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class DeleteTrackRequest
    {
    }

    [MessageContract(WrapperName = "DeleteTrackResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class DeleteTrackResponse
    {
    }

    [MessageContract(WrapperName = "ExportRecordedData", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class ExportRecordedDataRequest
    {
    }

    [MessageContract(WrapperName = "ExportRecordedDataResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class ExportRecordedDataResponse
    {
    }

    [MessageContract(WrapperName = "GetExportRecordedDataState", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetExportRecordedDataStateRequest
    {
    }

    [MessageContract(WrapperName = "GetExportRecordedDataStateResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetExportRecordedDataStateResponse
    {
    }

    [MessageContract(WrapperName = "GetRecordingConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetRecordingConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetRecordingConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetRecordingConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetRecordingJobConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetRecordingJobConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetRecordingJobConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetRecordingJobConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetRecordingJobState", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetRecordingJobStateRequest
    {
    }

    [MessageContract(WrapperName = "GetRecordingJobStateResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetRecordingJobStateResponse
    {
    }

    [MessageContract(WrapperName = "GetRecordingJobs", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetRecordingJobsRequest
    {
    }

    [MessageContract(WrapperName = "GetRecordingJobsResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetRecordingJobsResponse
    {
    }

    [MessageContract(WrapperName = "GetRecordingOptions", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetRecordingOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetRecordingOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetRecordingOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetRecordings", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetRecordingsRequest
    {
    }

    [MessageContract(WrapperName = "GetRecordingsResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetRecordingsResponse
    {
    }

    [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesRequest
    {
    }

    [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesResponse
    {
    }

    [MessageContract(WrapperName = "GetTrackConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetTrackConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetTrackConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class GetTrackConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetRecordingConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class SetRecordingConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetRecordingConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class SetRecordingConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetRecordingJobConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class SetRecordingJobConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetRecordingJobConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class SetRecordingJobConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetRecordingJobMode", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class SetRecordingJobModeRequest
    {
    }

    [MessageContract(WrapperName = "SetRecordingJobModeResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class SetRecordingJobModeResponse
    {
    }

    [MessageContract(WrapperName = "SetTrackConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class SetTrackConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetTrackConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class SetTrackConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "StopExportRecordedData", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class StopExportRecordedDataRequest
    {
    }

    [MessageContract(WrapperName = "StopExportRecordedDataResponse", WrapperNamespace = "http://www.onvif.org/ver10/recording/wsdl", IsWrapped = true)]
    public partial class StopExportRecordedDataResponse
    {
    }

}

namespace Wcf.MessageContracts.Onvif.Ver10.Replay
{
    [MessageContract(WrapperName = "GetReplayConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/replay/wsdl", IsWrapped = true)]
    public partial class GetReplayConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetReplayConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/replay/wsdl", IsWrapped = true)]
    public partial class GetReplayConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetReplayUri", WrapperNamespace = "http://www.onvif.org/ver10/replay/wsdl", IsWrapped = true)]
    public partial class GetReplayUriRequest
    {
        /// <summary>
        /// The stream setup for a replay URI, typed StreamSetup like the ver10 media request, but
        /// written in the replay namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/replay/wsdl", Order = 0)] public StreamSetup StreamSetup;
        /// <summary>
        /// The recording to replay. It comes after the stream setup.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/replay/wsdl", Order = 1)] public string RecordingToken;

        /// <summary>
        /// Creates a request with setup and token null.
        /// </summary>
        public GetReplayUriRequest() { }

        /// <summary>
        /// Takes the setup first and the recording token second.
        /// </summary>
        public GetReplayUriRequest(StreamSetup @streamSetup, string @recordingToken)
        {
            // Sets the stream setup.
            StreamSetup = @streamSetup;
            // Sets the recording token.
            RecordingToken = @recordingToken;
        }
    }

    [MessageContract(WrapperName = "GetReplayUriResponse", WrapperNamespace = "http://www.onvif.org/ver10/replay/wsdl", IsWrapped = true)]
    public partial class GetReplayUriResponse
    {
        /// <summary>
        /// The replay address returned as a plain string, with no wrapper type around it.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/replay/wsdl", Order = 0)] public string Uri;

        /// <summary>
        /// Creates a reply with a null Uri.
        /// </summary>
        public GetReplayUriResponse() { }

        /// <summary>
        /// Builds a reply carrying the given address text.
        /// </summary>
        public GetReplayUriResponse(string @uri)
        {
            // Assigns the single body part.
            Uri = @uri;
        }
    }

    [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver10/replay/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesRequest
    {
    }

    [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/replay/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesResponse
    {
        /// <summary>
        /// The replay service capabilities, typed Capabilities4.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/replay/wsdl", Order = 0)] public Capabilities4 Capabilities;

        /// <summary>
        /// Creates a reply with a null Capabilities field.
        /// </summary>
        public GetServiceCapabilitiesResponse() { }

        /// <summary>
        /// Wraps a Capabilities4 value as the reply body.
        /// </summary>
        public GetServiceCapabilitiesResponse(Capabilities4 @capabilities)
        {
            // Assigns the single body part.
            Capabilities = @capabilities;
        }
    }

    [MessageContract(WrapperName = "SetReplayConfiguration", WrapperNamespace = "http://www.onvif.org/ver10/replay/wsdl", IsWrapped = true)]
    public partial class SetReplayConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetReplayConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/replay/wsdl", IsWrapped = true)]
    public partial class SetReplayConfigurationResponse
    {
    }

}

namespace Wcf.MessageContracts.Onvif.Ver10.Search
{
    [MessageContract(WrapperName = "EndSearch", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class EndSearchRequest
    {
        /// <summary>
        /// The search session to close, as returned by FindEvents or FindRecordings.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)] public string SearchToken;

        /// <summary>
        /// Creates a request with a null search token.
        /// </summary>
        public EndSearchRequest() { }

        /// <summary>
        /// Builds the request for one search session.
        /// </summary>
        public EndSearchRequest(string @searchToken)
        {
            // Sets the only body part.
            SearchToken = @searchToken;
        }
    }

    [MessageContract(WrapperName = "EndSearchResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class EndSearchResponse
    {
        /// <summary>
        /// The point in time the search reached when it ended. It is a non-nullable DateTime, so an
        /// unset value reads as DateTime.MinValue.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)] public System.DateTime Endpoint;

        /// <summary>
        /// Creates a reply with Endpoint at DateTime.MinValue.
        /// </summary>
        public EndSearchResponse() { }

        /// <summary>
        /// Builds a reply carrying the given end time.
        /// </summary>
        public EndSearchResponse(System.DateTime @endpoint)
        {
            // Assigns the single body part.
            Endpoint = @endpoint;
        }
    }

    [MessageContract(WrapperName = "FindEvents", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class FindEventsRequest
    {
        /// <summary>
        /// Where the event search starts. It is a non-nullable DateTime, so it is always written;
        /// an unset value goes out as DateTime.MinValue.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)] public System.DateTime StartPoint;
        /// <summary>
        /// Where the search stops. It is nullable, so null marks an open-ended search instead of a
        /// date.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 1)] public System.DateTime? EndPoint;
        /// <summary>
        /// Which recordings or sources the search covers, typed SearchScope.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 2)] public SearchScope Scope;
        /// <summary>
        /// The event filter, typed EventFilter and written as a SearchFilter element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 3)] public EventFilter SearchFilter;
        /// <summary>
        /// Whether the search should also report the state at StartPoint. As a bool, it is always
        /// written, with false when unset.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 4)] public bool IncludeStartState;
        /// <summary>
        /// An optional cap on results; nullable, so null means no cap is sent rather than a cap of
        /// 0.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 5)] public int? MaxMatches;
        /// <summary>
        /// How long the search session stays alive between calls, passed as text and written
        /// unchanged; Order 6 makes it the last part.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 6)] public string KeepAliveTime;

        /// <summary>
        /// Creates a request with StartPoint at DateTime.MinValue, IncludeStartState false and
        /// every other part null.
        /// </summary>
        public FindEventsRequest() { }

        /// <summary>
        /// Fills all seven parts. The parameter order matches Order 0 through 6.
        /// </summary>
        public FindEventsRequest(System.DateTime @startPoint, System.DateTime? @endPoint, SearchScope @scope, EventFilter @searchFilter, bool @includeStartState, int? @maxMatches, string @keepAliveTime)
        {
            // Sets the start point.
            StartPoint = @startPoint;
            // Sets the optional end point.
            EndPoint = @endPoint;
            // Sets the search scope.
            Scope = @scope;
            // Sets the event filter.
            SearchFilter = @searchFilter;
            // Sets the start-state flag.
            IncludeStartState = @includeStartState;
            // Sets the optional result cap.
            MaxMatches = @maxMatches;
            // Sets the keep-alive text.
            KeepAliveTime = @keepAliveTime;
        }
    }

    [MessageContract(WrapperName = "FindEventsResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class FindEventsResponse
    {
        /// <summary>
        /// The token of the event search session just started. GetEventSearchResults and EndSearch
        /// take this value.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)] public string SearchToken;

        /// <summary>
        /// Creates a reply with a null token.
        /// </summary>
        public FindEventsResponse() { }

        /// <summary>
        /// Builds a reply carrying the given search token.
        /// </summary>
        public FindEventsResponse(string @searchToken)
        {
            // Assigns the single body part.
            SearchToken = @searchToken;
        }
    }

    [MessageContract(WrapperName = "FindMetadata", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class FindMetadataRequest
    {
    }

    [MessageContract(WrapperName = "FindMetadataResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class FindMetadataResponse
    {
    }

    [MessageContract(WrapperName = "FindPTZPosition", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class FindPTZPositionRequest
    {
    }

    [MessageContract(WrapperName = "FindPTZPositionResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class FindPTZPositionResponse
    {
    }

    [MessageContract(WrapperName = "FindRecordings", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class FindRecordingsRequest
    {
        /// <summary>
        /// Which recordings the search covers. Unlike FindEvents, FindRecordings has no start or
        /// end time parts.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)] public SearchScope Scope;
        /// <summary>
        /// An optional cap on matches; null sends no cap.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 1)] public int? MaxMatches;
        /// <summary>
        /// The keep-alive text for the search session, written unchanged.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 2)] public string KeepAliveTime;

        /// <summary>
        /// Creates a request with all three parts null.
        /// </summary>
        public FindRecordingsRequest() { }

        /// <summary>
        /// Takes scope, cap and keep-alive in body order.
        /// </summary>
        public FindRecordingsRequest(SearchScope @scope, int? @maxMatches, string @keepAliveTime)
        {
            // Sets the scope.
            Scope = @scope;
            // Sets the optional cap.
            MaxMatches = @maxMatches;
            // Sets the keep-alive text.
            KeepAliveTime = @keepAliveTime;
        }
    }

    [MessageContract(WrapperName = "FindRecordingsResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class FindRecordingsResponse
    {
        /// <summary>
        /// The token of the recording search session just started.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)] public string SearchToken;

        /// <summary>
        /// Creates a reply with a null token.
        /// </summary>
        public FindRecordingsResponse() { }

        /// <summary>
        /// Builds a reply carrying the given search token.
        /// </summary>
        public FindRecordingsResponse(string @searchToken)
        {
            // Assigns the single body part.
            SearchToken = @searchToken;
        }
    }

    [MessageContract(WrapperName = "GetEventSearchResults", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetEventSearchResultsRequest
    {
        /// <summary>
        /// The event search session to read from, as returned by FindEvents.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)] public string SearchToken;
        /// <summary>
        /// The least number of results to wait for. It is nullable, so it can be left unset.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 1)] public int? MinResults;
        /// <summary>
        /// The most results to return in this call; also optional.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 2)] public int? MaxResults;
        /// <summary>
        /// How long the device may wait for results, passed as text.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 3)] public string WaitTime;

        /// <summary>
        /// Creates a request with every part null.
        /// </summary>
        public GetEventSearchResultsRequest() { }

        /// <summary>
        /// Takes token, minimum, maximum and wait text in body order.
        /// </summary>
        public GetEventSearchResultsRequest(string @searchToken, int? @minResults, int? @maxResults, string @waitTime)
        {
            // Sets the search token.
            SearchToken = @searchToken;
            // Sets the optional minimum.
            MinResults = @minResults;
            // Sets the optional maximum.
            MaxResults = @maxResults;
            // Sets the wait text.
            WaitTime = @waitTime;
        }
    }

    [MessageContract(WrapperName = "GetEventSearchResultsResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetEventSearchResultsResponse
    {
        /// <summary>
        /// The event results read from the session, typed FindEventResultList.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)] public FindEventResultList ResultList;

        /// <summary>
        /// Creates a reply with a null result list.
        /// </summary>
        public GetEventSearchResultsResponse() { }

        /// <summary>
        /// Wraps a FindEventResultList as the reply body.
        /// </summary>
        public GetEventSearchResultsResponse(FindEventResultList @resultList)
        {
            // Assigns the single body part.
            ResultList = @resultList;
        }
    }

    [MessageContract(WrapperName = "GetMediaAttributes", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetMediaAttributesRequest
    {
    }

    [MessageContract(WrapperName = "GetMediaAttributesResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetMediaAttributesResponse
    {
    }

    [MessageContract(WrapperName = "GetMetadataSearchResults", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetMetadataSearchResultsRequest
    {
    }

    [MessageContract(WrapperName = "GetMetadataSearchResultsResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetMetadataSearchResultsResponse
    {
    }

    [MessageContract(WrapperName = "GetPTZPositionSearchResults", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetPTZPositionSearchResultsRequest
    {
    }

    [MessageContract(WrapperName = "GetPTZPositionSearchResultsResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetPTZPositionSearchResultsResponse
    {
    }

    [MessageContract(WrapperName = "GetRecordingInformation", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetRecordingInformationRequest
    {
    }

    [MessageContract(WrapperName = "GetRecordingInformationResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetRecordingInformationResponse
    {
    }

    [MessageContract(WrapperName = "GetRecordingSearchResults", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetRecordingSearchResultsRequest
    {
        /// <summary>
        /// The recording search session to read from, as returned by FindRecordings. The four parts
        /// mirror GetEventSearchResultsRequest in the same order.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)] public string SearchToken;
        /// <summary>
        /// The optional least number of results to wait for.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 1)] public int? MinResults;
        /// <summary>
        /// The optional most results to return.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 2)] public int? MaxResults;
        /// <summary>
        /// The wait time, passed as text.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 3)] public string WaitTime;

        /// <summary>
        /// Creates a request with every part null.
        /// </summary>
        public GetRecordingSearchResultsRequest() { }

        /// <summary>
        /// Takes token, minimum, maximum and wait text in body order.
        /// </summary>
        public GetRecordingSearchResultsRequest(string @searchToken, int? @minResults, int? @maxResults, string @waitTime)
        {
            // Sets the search token.
            SearchToken = @searchToken;
            // Sets the optional minimum.
            MinResults = @minResults;
            // Sets the optional maximum.
            MaxResults = @maxResults;
            // Sets the wait text.
            WaitTime = @waitTime;
        }
    }

    [MessageContract(WrapperName = "GetRecordingSearchResultsResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetRecordingSearchResultsResponse
    {
        /// <summary>
        /// The recording results read from the session, typed FindRecordingResultList.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)] public FindRecordingResultList ResultList;

        /// <summary>
        /// Creates a reply with a null result list.
        /// </summary>
        public GetRecordingSearchResultsResponse() { }

        /// <summary>
        /// Wraps a FindRecordingResultList as the reply body.
        /// </summary>
        public GetRecordingSearchResultsResponse(FindRecordingResultList @resultList)
        {
            // Assigns the single body part.
            ResultList = @resultList;
        }
    }

    [MessageContract(WrapperName = "GetRecordingSummary", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetRecordingSummaryRequest
    {
    }

    [MessageContract(WrapperName = "GetRecordingSummaryResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetRecordingSummaryResponse
    {
        /// <summary>
        /// The summary of the device's recordings, typed RecordingSummary. The request for it has
        /// an empty body.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)] public RecordingSummary Summary;

        /// <summary>
        /// Creates a reply with a null summary.
        /// </summary>
        public GetRecordingSummaryResponse() { }

        /// <summary>
        /// Wraps a RecordingSummary as the reply body.
        /// </summary>
        public GetRecordingSummaryResponse(RecordingSummary @summary)
        {
            // Assigns the single body part.
            Summary = @summary;
        }
    }

    [MessageContract(WrapperName = "GetSearchState", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetSearchStateRequest
    {
    }

    [MessageContract(WrapperName = "GetSearchStateResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetSearchStateResponse
    {
    }

    [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesRequest
    {
    }

    [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/search/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesResponse
    {
        /// <summary>
        /// The search service capabilities, typed Capabilities5.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/search/wsdl", Order = 0)] public Capabilities5 Capabilities;

        /// <summary>
        /// Creates a reply with a null Capabilities field.
        /// </summary>
        public GetServiceCapabilitiesResponse() { }

        /// <summary>
        /// Wraps a Capabilities5 value as the reply body.
        /// </summary>
        public GetServiceCapabilitiesResponse(Capabilities5 @capabilities)
        {
            // Assigns the single body part.
            Capabilities = @capabilities;
        }
    }

}

namespace Wcf.MessageContracts.Onvif.Ver20.Analytics
{
    [MessageContract(WrapperName = "CreateAnalyticsModules", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class CreateAnalyticsModulesRequest
    {
    }

    [MessageContract(WrapperName = "CreateAnalyticsModulesResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class CreateAnalyticsModulesResponse
    {
    }

    [MessageContract(WrapperName = "CreateRules", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class CreateRulesRequest
    {
    }

    [MessageContract(WrapperName = "CreateRulesResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class CreateRulesResponse
    {
    }

    [MessageContract(WrapperName = "DeleteAnalyticsModules", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class DeleteAnalyticsModulesRequest
    {
    }

    [MessageContract(WrapperName = "DeleteAnalyticsModulesResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class DeleteAnalyticsModulesResponse
    {
    }

    [MessageContract(WrapperName = "DeleteRules", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class DeleteRulesRequest
    {
    }

    [MessageContract(WrapperName = "DeleteRulesResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class DeleteRulesResponse
    {
    }

    [MessageContract(WrapperName = "GetAnalyticsModuleOptions", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class GetAnalyticsModuleOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetAnalyticsModuleOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class GetAnalyticsModuleOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetAnalyticsModules", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class GetAnalyticsModulesRequest
    {
    }

    [MessageContract(WrapperName = "GetAnalyticsModulesResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class GetAnalyticsModulesResponse
    {
    }

    [MessageContract(WrapperName = "GetRuleOptions", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class GetRuleOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetRuleOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class GetRuleOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetRules", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class GetRulesRequest
    {
        /// <summary>
        /// The analytics configuration whose rules are listed.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 0)] public string ConfigurationToken;

        /// <summary>
        /// Creates a request with a null configuration token.
        /// </summary>
        public GetRulesRequest() { }

        /// <summary>
        /// Builds the request for one configuration.
        /// </summary>
        public GetRulesRequest(string @configurationToken)
        {
            // Sets the only body part.
            ConfigurationToken = @configurationToken;
        }
    }

    [MessageContract(WrapperName = "GetRulesResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class GetRulesResponse
    {
        /// <summary>
        /// The rules of the configuration, one Rule element per Config entry. The element name
        /// comes from the field, not from the Config type.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 0)] [XmlElement("Rule", Namespace = "http://www.onvif.org/ver20/analytics/wsdl")] public Config[] Rule;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetRulesResponse() { }

        /// <summary>
        /// Builds the reply from a Config array.
        /// </summary>
        public GetRulesResponse(Config[] @rule)
        {
            // Stores the array reference as given.
            Rule = @rule;
        }
    }

    [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesRequest
    {
    }

    [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesResponse
    {
        /// <summary>
        /// The analytics service capabilities, typed Capabilities6.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 0)] public Capabilities6 Capabilities;

        /// <summary>
        /// Creates a reply with a null Capabilities field.
        /// </summary>
        public GetServiceCapabilitiesResponse() { }

        /// <summary>
        /// Wraps a Capabilities6 value as the reply body.
        /// </summary>
        public GetServiceCapabilitiesResponse(Capabilities6 @capabilities)
        {
            // Assigns the single body part.
            Capabilities = @capabilities;
        }
    }

    [MessageContract(WrapperName = "GetSupportedAnalyticsModules", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class GetSupportedAnalyticsModulesRequest
    {
    }

    [MessageContract(WrapperName = "GetSupportedAnalyticsModulesResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class GetSupportedAnalyticsModulesResponse
    {
    }

    [MessageContract(WrapperName = "GetSupportedMetadata", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class GetSupportedMetadataRequest
    {
    }

    [MessageContract(WrapperName = "GetSupportedMetadataResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class GetSupportedMetadataResponse
    {
        /// <summary>
        /// The metadata the analytics modules can produce, one AnalyticsModule element per
        /// MetadataInfo entry.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 0)] [XmlElement("AnalyticsModule", Namespace = "http://www.onvif.org/ver20/analytics/wsdl")] public MetadataInfo[] AnalyticsModule;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetSupportedMetadataResponse() { }

        /// <summary>
        /// Builds the reply from a MetadataInfo array.
        /// </summary>
        public GetSupportedMetadataResponse(MetadataInfo[] @analyticsModule)
        {
            // Stores the array reference as given.
            AnalyticsModule = @analyticsModule;
        }
    }

    [MessageContract(WrapperName = "GetSupportedRules", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class GetSupportedRulesRequest
    {
        /// <summary>
        /// The analytics configuration whose supported rules are asked for.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 0)] public string ConfigurationToken;

        /// <summary>
        /// Creates a request with a null configuration token.
        /// </summary>
        public GetSupportedRulesRequest() { }

        /// <summary>
        /// Builds the request for one configuration.
        /// </summary>
        public GetSupportedRulesRequest(string @configurationToken)
        {
            // Sets the only body part.
            ConfigurationToken = @configurationToken;
        }
    }

    [MessageContract(WrapperName = "GetSupportedRulesResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class GetSupportedRulesResponse
    {
        /// <summary>
        /// The supported rules returned, as one SupportedRules element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 0)] public SupportedRules SupportedRules;

        /// <summary>
        /// Creates a reply with a null value.
        /// </summary>
        public GetSupportedRulesResponse() { }

        /// <summary>
        /// Wraps a SupportedRules value as the reply body.
        /// </summary>
        public GetSupportedRulesResponse(SupportedRules @supportedRules)
        {
            // Assigns the single body part.
            SupportedRules = @supportedRules;
        }
    }

    [MessageContract(WrapperName = "ModifyAnalyticsModules", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class ModifyAnalyticsModulesRequest
    {
    }

    [MessageContract(WrapperName = "ModifyAnalyticsModulesResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class ModifyAnalyticsModulesResponse
    {
    }

    [MessageContract(WrapperName = "ModifyRules", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class ModifyRulesRequest
    {
    }

    [MessageContract(WrapperName = "ModifyRulesResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public partial class ModifyRulesResponse
    {
    }

}

namespace Wcf.MessageContracts.Onvif.Ver20.Imaging
{
    [MessageContract(WrapperName = "GetCurrentPreset", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class GetCurrentPresetRequest
    {
    }

    [MessageContract(WrapperName = "GetCurrentPresetResponse", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class GetCurrentPresetResponse
    {
    }

    [MessageContract(WrapperName = "GetImagingSettings", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class GetImagingSettingsRequest
    {
        /// <summary>
        /// The video source whose ver20 imaging settings are asked for. The field layout matches
        /// the ver10 request; only the namespace differs.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", Order = 0)] public string VideoSourceToken;

        /// <summary>
        /// Creates a request with a null token.
        /// </summary>
        public GetImagingSettingsRequest() { }

        /// <summary>
        /// Builds the request for one video source.
        /// </summary>
        public GetImagingSettingsRequest(string @videoSourceToken)
        {
            // Sets the only body part.
            VideoSourceToken = @videoSourceToken;
        }
    }

    [MessageContract(WrapperName = "GetImagingSettingsResponse", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class GetImagingSettingsResponse
    {
        /// <summary>
        /// The ver20 imaging settings, typed ImagingSettings20 but written as an ImagingSettings
        /// element, as in ver10.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", Order = 0)] public ImagingSettings20 ImagingSettings;

        /// <summary>
        /// Creates a reply with null settings.
        /// </summary>
        public GetImagingSettingsResponse() { }

        /// <summary>
        /// Wraps an ImagingSettings20 value as the reply body.
        /// </summary>
        public GetImagingSettingsResponse(ImagingSettings20 @imagingSettings)
        {
            // Assigns the single body part.
            ImagingSettings = @imagingSettings;
        }
    }

    [MessageContract(WrapperName = "GetMoveOptions", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class GetMoveOptionsRequest
    {
        /// <summary>
        /// The video source whose ver20 focus-move options are asked for.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", Order = 0)] public string VideoSourceToken;

        /// <summary>
        /// Creates a request with a null token.
        /// </summary>
        public GetMoveOptionsRequest() { }

        /// <summary>
        /// Builds the request for one video source.
        /// </summary>
        public GetMoveOptionsRequest(string @videoSourceToken)
        {
            // Sets the only body part.
            VideoSourceToken = @videoSourceToken;
        }
    }

    [MessageContract(WrapperName = "GetMoveOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class GetMoveOptionsResponse
    {
        /// <summary>
        /// The ver20 move options, typed MoveOptions20 and written as a MoveOptions element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", Order = 0)] public MoveOptions20 MoveOptions;

        /// <summary>
        /// Creates a reply with null options.
        /// </summary>
        public GetMoveOptionsResponse() { }

        /// <summary>
        /// Wraps a MoveOptions20 value as the reply body.
        /// </summary>
        public GetMoveOptionsResponse(MoveOptions20 @moveOptions)
        {
            // Assigns the single body part.
            MoveOptions = @moveOptions;
        }
    }

    [MessageContract(WrapperName = "GetOptions", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class GetOptionsRequest
    {
        /// <summary>
        /// The video source whose ver20 imaging options are asked for.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", Order = 0)] public string VideoSourceToken;

        /// <summary>
        /// Creates a request with a null token.
        /// </summary>
        public GetOptionsRequest() { }

        /// <summary>
        /// Builds the request for one video source.
        /// </summary>
        public GetOptionsRequest(string @videoSourceToken)
        {
            // Sets the only body part.
            VideoSourceToken = @videoSourceToken;
        }
    }

    [MessageContract(WrapperName = "GetOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class GetOptionsResponse
    {
        /// <summary>
        /// The ver20 imaging options, the same ImagingOptions20 type as the ver10 reply, but read
        /// from the ver20 namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", Order = 0)] public ImagingOptions20 ImagingOptions;

        /// <summary>
        /// Creates a reply with null options.
        /// </summary>
        public GetOptionsResponse() { }

        /// <summary>
        /// Wraps an ImagingOptions20 value as the reply body.
        /// </summary>
        public GetOptionsResponse(ImagingOptions20 @imagingOptions)
        {
            // Assigns the single body part.
            ImagingOptions = @imagingOptions;
        }
    }

    [MessageContract(WrapperName = "GetPresets", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class GetPresetsRequest
    {
    }

    [MessageContract(WrapperName = "GetPresetsResponse", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class GetPresetsResponse
    {
    }

    [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesRequest
    {
    }

    [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesResponse
    {
    }

    [MessageContract(WrapperName = "GetStatus", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class GetStatusRequest
    {
    }

    [MessageContract(WrapperName = "GetStatusResponse", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class GetStatusResponse
    {
    }

    [MessageContract(WrapperName = "Move", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class MoveRequest
    {
        /// <summary>
        /// The video source to move focus on through the ver20 imaging service.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", Order = 0)] public string VideoSourceToken;
        /// <summary>
        /// The focus movement, the same FocusMove type as ver10.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", Order = 1)] public FocusMove Focus;

        /// <summary>
        /// Creates a request with token and focus null.
        /// </summary>
        public MoveRequest() { }

        /// <summary>
        /// Pairs the video source with the focus move, in body order.
        /// </summary>
        public MoveRequest(string @videoSourceToken, FocusMove @focus)
        {
            // Sets the video source token.
            VideoSourceToken = @videoSourceToken;
            // Sets the focus movement.
            Focus = @focus;
        }
    }

    [MessageContract(WrapperName = "MoveResponse", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class MoveResponse
    {
    }

    [MessageContract(WrapperName = "SetCurrentPreset", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class SetCurrentPresetRequest
    {
    }

    [MessageContract(WrapperName = "SetCurrentPresetResponse", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class SetCurrentPresetResponse
    {
    }

    [MessageContract(WrapperName = "SetImagingSettings", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class SetImagingSettingsRequest
    {
        /// <summary>
        /// The video source whose ver20 imaging settings are replaced.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", Order = 0)] public string VideoSourceToken;
        /// <summary>
        /// The new settings, typed ImagingSettings20.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", Order = 1)] public ImagingSettings20 ImagingSettings;
        /// <summary>
        /// Whether the settings should persist. It is always written, with false when unset; the
        /// ver20 imaging request keeps this part.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", Order = 2)] public bool ForcePersistence;

        /// <summary>
        /// Creates a request with null token and settings and ForcePersistence false.
        /// </summary>
        public SetImagingSettingsRequest() { }

        /// <summary>
        /// Takes token, settings and persistence flag in body order.
        /// </summary>
        public SetImagingSettingsRequest(string @videoSourceToken, ImagingSettings20 @imagingSettings, bool @forcePersistence)
        {
            // Sets the video source token.
            VideoSourceToken = @videoSourceToken;
            // Sets the new settings.
            ImagingSettings = @imagingSettings;
            // Sets the persistence flag.
            ForcePersistence = @forcePersistence;
        }
    }

    [MessageContract(WrapperName = "SetImagingSettingsResponse", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class SetImagingSettingsResponse
    {
    }

    [MessageContract(WrapperName = "FocusStop", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class StopRequest
    {
        /// <summary>
        /// The video source whose focus movement should stop. As in ver10, the class is StopRequest
        /// but its wrapper element is FocusStop.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/imaging/wsdl", Order = 0)] public string VideoSourceToken;

        /// <summary>
        /// Creates a request with a null token.
        /// </summary>
        public StopRequest() { }

        /// <summary>
        /// Builds the request for one video source.
        /// </summary>
        public StopRequest(string @videoSourceToken)
        {
            // Sets the only body part.
            VideoSourceToken = @videoSourceToken;
        }
    }

    [MessageContract(WrapperName = "FocusStopResponse", WrapperNamespace = "http://www.onvif.org/ver20/imaging/wsdl", IsWrapped = true)]
    public partial class StopResponse
    {
    }

}

namespace Wcf.MessageContracts.Onvif.Ver20.Media
{
    [MessageContract(WrapperName = "AddConfiguration", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class AddConfigurationRequest
    {
        /// <summary>
        /// The ver20 profile to extend with configurations.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// An optional new name for the profile. Under XmlSerializer formatting, a null name writes
        /// no element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)] public string Name;
        /// <summary>
        /// The configurations to add, one Configuration element per ConfigurationRef. One
        /// AddConfiguration call can therefore attach several configurations at once.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 2)] [XmlElement("Configuration", Namespace = "http://www.onvif.org/ver20/media/wsdl")] public ConfigurationRef[] Configuration;

        /// <summary>
        /// Creates a request with every part null.
        /// </summary>
        public AddConfigurationRequest() { }

        /// <summary>
        /// Takes profile token, name and configuration list in the Order of the fields.
        /// </summary>
        public AddConfigurationRequest(string @profileToken, string @name, ConfigurationRef[] @configuration)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the optional profile name.
            Name = @name;
            // Stores the ConfigurationRef array reference as given.
            Configuration = @configuration;
        }
    }

    [MessageContract(WrapperName = "AddConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class AddConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "CreateMask", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class CreateMaskRequest
    {
    }

    [MessageContract(WrapperName = "CreateMaskResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class CreateMaskResponse
    {
    }

    [MessageContract(WrapperName = "CreateOSD", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class CreateOSDRequest
    {
    }

    [MessageContract(WrapperName = "CreateOSDResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class CreateOSDResponse
    {
    }

    [MessageContract(WrapperName = "CreateProfile", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class CreateProfileRequest
    {
    }

    [MessageContract(WrapperName = "CreateProfileResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class CreateProfileResponse
    {
    }

    [MessageContract(WrapperName = "DeleteMask", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class DeleteMaskRequest
    {
    }

    [MessageContract(WrapperName = "DeleteMaskResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class DeleteMaskResponse
    {
    }

    [MessageContract(WrapperName = "DeleteOSD", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class DeleteOSDRequest
    {
    }

    [MessageContract(WrapperName = "DeleteOSDResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class DeleteOSDResponse
    {
    }

    [MessageContract(WrapperName = "DeleteProfile", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class DeleteProfileRequest
    {
    }

    [MessageContract(WrapperName = "DeleteProfileResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class DeleteProfileResponse
    {
    }

    [MessageContract(WrapperName = "GetAnalyticsConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAnalyticsConfigurationsRequest
    {
        /// <summary>
        /// The analytics configuration to fetch. In the ver20 Get...Configurations requests the
        /// configuration token comes first and the profile token second; either can be null to
        /// leave it out.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public string ConfigurationToken;
        /// <summary>
        /// The profile to scope the result by.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)] public string ProfileToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public GetAnalyticsConfigurationsRequest() { }

        /// <summary>
        /// Takes the configuration token first, then the profile token.
        /// </summary>
        public GetAnalyticsConfigurationsRequest(string @configurationToken, string @profileToken)
        {
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
            // Sets the profile token.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetAnalyticsConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAnalyticsConfigurationsResponse
    {
        /// <summary>
        /// The analytics configurations returned by the ver20 media service, one Configurations
        /// element each.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] [XmlElement("Configurations", Namespace = "http://www.onvif.org/ver20/media/wsdl")] public VideoAnalyticsConfiguration[] Configurations;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetAnalyticsConfigurationsResponse() { }

        /// <summary>
        /// Builds the reply from a VideoAnalyticsConfiguration array.
        /// </summary>
        public GetAnalyticsConfigurationsResponse(VideoAnalyticsConfiguration[] @configurations)
        {
            // Stores the array reference as given.
            Configurations = @configurations;
        }
    }

    [MessageContract(WrapperName = "GetAudioDecoderConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAudioDecoderConfigurationOptionsRequest
    {
        /// <summary>
        /// The audio decoder configuration to ask options for, first in the body.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public string ConfigurationToken;
        /// <summary>
        /// The profile to scope the options by, second.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)] public string ProfileToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public GetAudioDecoderConfigurationOptionsRequest() { }

        /// <summary>
        /// Takes the configuration token first, then the profile token.
        /// </summary>
        public GetAudioDecoderConfigurationOptionsRequest(string @configurationToken, string @profileToken)
        {
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
            // Sets the profile token.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetAudioDecoderConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAudioDecoderConfigurationOptionsResponse
    {
        /// <summary>
        /// The audio decoder options, one Options element per entry. This field is typed as an
        /// array of AudioEncoder2ConfigurationOptions.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] [XmlElement("Options", Namespace = "http://www.onvif.org/ver20/media/wsdl")] public AudioEncoder2ConfigurationOptions[] Options;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetAudioDecoderConfigurationOptionsResponse() { }

        /// <summary>
        /// Builds the reply from an options array.
        /// </summary>
        public GetAudioDecoderConfigurationOptionsResponse(AudioEncoder2ConfigurationOptions[] @options)
        {
            // Stores the array reference as given.
            Options = @options;
        }
    }

    [MessageContract(WrapperName = "GetAudioDecoderConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAudioDecoderConfigurationsRequest
    {
        /// <summary>
        /// The audio decoder configuration to fetch, first in the body.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public string ConfigurationToken;
        /// <summary>
        /// The profile to scope the result by, second.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)] public string ProfileToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public GetAudioDecoderConfigurationsRequest() { }

        /// <summary>
        /// Takes the configuration token first, then the profile token.
        /// </summary>
        public GetAudioDecoderConfigurationsRequest(string @configurationToken, string @profileToken)
        {
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
            // Sets the profile token.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetAudioDecoderConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAudioDecoderConfigurationsResponse
    {
        /// <summary>
        /// The ver20 audio decoder configurations, one Configurations element each.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] [XmlElement("Configurations", Namespace = "http://www.onvif.org/ver20/media/wsdl")] public AudioDecoderConfiguration[] Configurations;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetAudioDecoderConfigurationsResponse() { }

        /// <summary>
        /// Builds the reply from an AudioDecoderConfiguration array.
        /// </summary>
        public GetAudioDecoderConfigurationsResponse(AudioDecoderConfiguration[] @configurations)
        {
            // Stores the array reference as given.
            Configurations = @configurations;
        }
    }

    [MessageContract(WrapperName = "GetAudioEncoderConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAudioEncoderConfigurationOptionsRequest
    {
        /// <summary>
        /// The audio encoder configuration to ask options for.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public string ConfigurationToken;
        /// <summary>
        /// The profile to scope the options by.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)] public string ProfileToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public GetAudioEncoderConfigurationOptionsRequest() { }

        /// <summary>
        /// Takes the configuration token first, then the profile token.
        /// </summary>
        public GetAudioEncoderConfigurationOptionsRequest(string @configurationToken, string @profileToken)
        {
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
            // Sets the profile token.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetAudioEncoderConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAudioEncoderConfigurationOptionsResponse
    {
        /// <summary>
        /// The ver20 audio encoder options, as an array with one Options element per entry. The
        /// ver10 reply carries a single Options object instead.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] [XmlElement("Options", Namespace = "http://www.onvif.org/ver20/media/wsdl")] public AudioEncoder2ConfigurationOptions[] Options;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetAudioEncoderConfigurationOptionsResponse() { }

        /// <summary>
        /// Builds the reply from an options array.
        /// </summary>
        public GetAudioEncoderConfigurationOptionsResponse(AudioEncoder2ConfigurationOptions[] @options)
        {
            // Stores the array reference as given.
            Options = @options;
        }
    }

    [MessageContract(WrapperName = "GetAudioEncoderConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAudioEncoderConfigurationsRequest
    {
        /// <summary>
        /// The audio encoder configuration to fetch.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public string ConfigurationToken;
        /// <summary>
        /// The profile to scope the result by.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)] public string ProfileToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public GetAudioEncoderConfigurationsRequest() { }

        /// <summary>
        /// Takes the configuration token first, then the profile token.
        /// </summary>
        public GetAudioEncoderConfigurationsRequest(string @configurationToken, string @profileToken)
        {
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
            // Sets the profile token.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetAudioEncoderConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAudioEncoderConfigurationsResponse
    {
        /// <summary>
        /// The ver20 audio encoder configurations, typed AudioEncoder2Configuration, one
        /// Configurations element each.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] [XmlElement("Configurations", Namespace = "http://www.onvif.org/ver20/media/wsdl")] public AudioEncoder2Configuration[] Configurations;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetAudioEncoderConfigurationsResponse() { }

        /// <summary>
        /// Builds the reply from an AudioEncoder2Configuration array.
        /// </summary>
        public GetAudioEncoderConfigurationsResponse(AudioEncoder2Configuration[] @configurations)
        {
            // Stores the array reference as given.
            Configurations = @configurations;
        }
    }

    [MessageContract(WrapperName = "GetAudioOutputConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputConfigurationOptionsRequest
    {
        /// <summary>
        /// The audio output configuration to ask options for.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public string ConfigurationToken;
        /// <summary>
        /// The profile to scope the options by.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)] public string ProfileToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public GetAudioOutputConfigurationOptionsRequest() { }

        /// <summary>
        /// Takes the configuration token first, then the profile token.
        /// </summary>
        public GetAudioOutputConfigurationOptionsRequest(string @configurationToken, string @profileToken)
        {
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
            // Sets the profile token.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetAudioOutputConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputConfigurationOptionsResponse
    {
        /// <summary>
        /// The audio output options, as one Options element. Unlike the other ver20 options replies
        /// here, this one is not an array.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public AudioOutputConfigurationOptions Options;

        /// <summary>
        /// Creates a reply with null options.
        /// </summary>
        public GetAudioOutputConfigurationOptionsResponse() { }

        /// <summary>
        /// Wraps an AudioOutputConfigurationOptions value as the reply body.
        /// </summary>
        public GetAudioOutputConfigurationOptionsResponse(AudioOutputConfigurationOptions @options)
        {
            // Assigns the single body part.
            Options = @options;
        }
    }

    [MessageContract(WrapperName = "GetAudioOutputConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputConfigurationsRequest
    {
        /// <summary>
        /// The audio output configuration to fetch.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public string ConfigurationToken;
        /// <summary>
        /// The profile to scope the result by.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)] public string ProfileToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public GetAudioOutputConfigurationsRequest() { }

        /// <summary>
        /// Takes the configuration token first, then the profile token.
        /// </summary>
        public GetAudioOutputConfigurationsRequest(string @configurationToken, string @profileToken)
        {
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
            // Sets the profile token.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetAudioOutputConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAudioOutputConfigurationsResponse
    {
        /// <summary>
        /// The ver20 audio output configurations, one Configurations element each.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] [XmlElement("Configurations", Namespace = "http://www.onvif.org/ver20/media/wsdl")] public AudioOutputConfiguration[] Configurations;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetAudioOutputConfigurationsResponse() { }

        /// <summary>
        /// Builds the reply from an AudioOutputConfiguration array.
        /// </summary>
        public GetAudioOutputConfigurationsResponse(AudioOutputConfiguration[] @configurations)
        {
            // Stores the array reference as given.
            Configurations = @configurations;
        }
    }

    [MessageContract(WrapperName = "GetAudioSourceConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAudioSourceConfigurationOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioSourceConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAudioSourceConfigurationOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetAudioSourceConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAudioSourceConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetAudioSourceConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetAudioSourceConfigurationsResponse
    {
    }

    [MessageContract(WrapperName = "GetMaskOptions", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetMaskOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetMaskOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetMaskOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetMasks", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetMasksRequest
    {
    }

    [MessageContract(WrapperName = "GetMasksResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetMasksResponse
    {
    }

    [MessageContract(WrapperName = "GetMetadataConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetMetadataConfigurationOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetMetadataConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetMetadataConfigurationOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetMetadataConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetMetadataConfigurationsRequest
    {
        /// <summary>
        /// The metadata configuration to fetch. The ver20 request takes tokens; the ver10 request
        /// for this operation has an empty body.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public string ConfigurationToken;
        /// <summary>
        /// The profile to scope the result by.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)] public string ProfileToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public GetMetadataConfigurationsRequest() { }

        /// <summary>
        /// Takes the configuration token first, then the profile token.
        /// </summary>
        public GetMetadataConfigurationsRequest(string @configurationToken, string @profileToken)
        {
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
            // Sets the profile token.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetMetadataConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetMetadataConfigurationsResponse
    {
        /// <summary>
        /// The ver20 metadata configurations, one Configurations element each.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] [XmlElement("Configurations", Namespace = "http://www.onvif.org/ver20/media/wsdl")] public MetadataConfiguration[] Configurations;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetMetadataConfigurationsResponse() { }

        /// <summary>
        /// Builds the reply from a MetadataConfiguration array.
        /// </summary>
        public GetMetadataConfigurationsResponse(MetadataConfiguration[] @configurations)
        {
            // Stores the array reference as given.
            Configurations = @configurations;
        }
    }

    [MessageContract(WrapperName = "GetOSDOptions", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetOSDOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetOSDOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetOSDOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetOSDs", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetOSDsRequest
    {
    }

    [MessageContract(WrapperName = "GetOSDsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetOSDsResponse
    {
    }

    [MessageContract(WrapperName = "GetProfiles", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetProfilesRequest
    {
        /// <summary>
        /// The ver20 profile to fetch, written first. Under XmlSerializer formatting, a null token
        /// writes no element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public string Token;
        /// <summary>
        /// The configuration kinds to include in each returned profile, one Type element per
        /// string. A null or empty array writes no Type element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)] [XmlElement("Type", Namespace = "http://www.onvif.org/ver20/media/wsdl")] public string[] Type;

        /// <summary>
        /// Creates a request with a null token and no Type entries.
        /// </summary>
        public GetProfilesRequest() { }

        /// <summary>
        /// Takes the profile token and the type list in body order.
        /// </summary>
        public GetProfilesRequest(string @token, string[] @type)
        {
            // Sets the profile token.
            Token = @token;
            // Stores the type array reference as given.
            Type = @type;
        }
    }

    [MessageContract(WrapperName = "GetProfilesResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetProfilesResponse
    {
        /// <summary>
        /// The ver20 profiles, typed MediaProfile and read from repeated Profiles elements. The
        /// ver10 reply uses the Profile type instead.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] [XmlElement("Profiles", Namespace = "http://www.onvif.org/ver20/media/wsdl")] public MediaProfile[] Profiles;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetProfilesResponse() { }

        /// <summary>
        /// Builds the reply from a MediaProfile array.
        /// </summary>
        public GetProfilesResponse(MediaProfile[] @profiles)
        {
            // Stores the array reference as given.
            Profiles = @profiles;
        }
    }

    [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesRequest
    {
    }

    [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesResponse
    {
    }

    [MessageContract(WrapperName = "GetSnapshotUri", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetSnapshotUriRequest
    {
    }

    [MessageContract(WrapperName = "GetSnapshotUriResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetSnapshotUriResponse
    {
    }

    [MessageContract(WrapperName = "GetStreamUri", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetStreamUriRequest
    {
        /// <summary>
        /// The streaming protocol, passed as a plain string. The ver10 request takes a StreamSetup
        /// object in this position instead.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public string Protocol;
        /// <summary>
        /// The profile whose stream URI is asked for, written after the protocol.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)] public string ProfileToken;

        /// <summary>
        /// Creates a request with both strings null.
        /// </summary>
        public GetStreamUriRequest() { }

        /// <summary>
        /// Takes the protocol first and the profile token second, matching body order.
        /// </summary>
        public GetStreamUriRequest(string @protocol, string @profileToken)
        {
            // Sets the protocol text.
            Protocol = @protocol;
            // Sets the profile token.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetStreamUriResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetStreamUriResponse
    {
        /// <summary>
        /// The ver20 stream address as a plain string, not wrapped in a MediaUri as in ver10.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public string Uri;

        /// <summary>
        /// Creates a reply with a null Uri.
        /// </summary>
        public GetStreamUriResponse() { }

        /// <summary>
        /// Builds a reply carrying the given address text.
        /// </summary>
        public GetStreamUriResponse(string @uri)
        {
            // Assigns the single body part.
            Uri = @uri;
        }
    }

    [MessageContract(WrapperName = "GetVideoEncoderConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetVideoEncoderConfigurationOptionsRequest
    {
        /// <summary>
        /// The video encoder configuration to ask options for.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public string ConfigurationToken;
        /// <summary>
        /// The profile to scope the options by.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)] public string ProfileToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public GetVideoEncoderConfigurationOptionsRequest() { }

        /// <summary>
        /// Takes the configuration token first, then the profile token.
        /// </summary>
        public GetVideoEncoderConfigurationOptionsRequest(string @configurationToken, string @profileToken)
        {
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
            // Sets the profile token.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetVideoEncoderConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetVideoEncoderConfigurationOptionsResponse
    {
        /// <summary>
        /// The ver20 video encoder options, one Options element per
        /// VideoEncoder2ConfigurationOptions entry.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] [XmlElement("Options", Namespace = "http://www.onvif.org/ver20/media/wsdl")] public VideoEncoder2ConfigurationOptions[] Options;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetVideoEncoderConfigurationOptionsResponse() { }

        /// <summary>
        /// Builds the reply from an options array.
        /// </summary>
        public GetVideoEncoderConfigurationOptionsResponse(VideoEncoder2ConfigurationOptions[] @options)
        {
            // Stores the array reference as given.
            Options = @options;
        }
    }

    [MessageContract(WrapperName = "GetVideoEncoderConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetVideoEncoderConfigurationsRequest
    {
        /// <summary>
        /// The video encoder configuration to fetch.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public string ConfigurationToken;
        /// <summary>
        /// The profile to scope the result by.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)] public string ProfileToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public GetVideoEncoderConfigurationsRequest() { }

        /// <summary>
        /// Takes the configuration token first, then the profile token.
        /// </summary>
        public GetVideoEncoderConfigurationsRequest(string @configurationToken, string @profileToken)
        {
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
            // Sets the profile token.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetVideoEncoderConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetVideoEncoderConfigurationsResponse
    {
        /// <summary>
        /// The ver20 video encoder configurations, typed VideoEncoder2Configuration, one
        /// Configurations element each.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] [XmlElement("Configurations", Namespace = "http://www.onvif.org/ver20/media/wsdl")] public VideoEncoder2Configuration[] Configurations;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetVideoEncoderConfigurationsResponse() { }

        /// <summary>
        /// Builds the reply from a VideoEncoder2Configuration array.
        /// </summary>
        public GetVideoEncoderConfigurationsResponse(VideoEncoder2Configuration[] @configurations)
        {
            // Stores the array reference as given.
            Configurations = @configurations;
        }
    }

    [MessageContract(WrapperName = "GetVideoEncoderInstances", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetVideoEncoderInstancesRequest
    {
    }

    [MessageContract(WrapperName = "GetVideoEncoderInstancesResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetVideoEncoderInstancesResponse
    {
    }

    [MessageContract(WrapperName = "GetVideoSourceConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceConfigurationOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetVideoSourceConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceConfigurationOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetVideoSourceConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceConfigurationsRequest
    {
        /// <summary>
        /// The video source configuration to fetch.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public string ConfigurationToken;
        /// <summary>
        /// The profile to scope the result by.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)] public string ProfileToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public GetVideoSourceConfigurationsRequest() { }

        /// <summary>
        /// Takes the configuration token first, then the profile token.
        /// </summary>
        public GetVideoSourceConfigurationsRequest(string @configurationToken, string @profileToken)
        {
            // Sets the configuration token.
            ConfigurationToken = @configurationToken;
            // Sets the profile token.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetVideoSourceConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceConfigurationsResponse
    {
        /// <summary>
        /// The ver20 video source configurations, one Configurations element each.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] [XmlElement("Configurations", Namespace = "http://www.onvif.org/ver20/media/wsdl")] public VideoSourceConfiguration[] Configurations;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetVideoSourceConfigurationsResponse() { }

        /// <summary>
        /// Builds the reply from a VideoSourceConfiguration array.
        /// </summary>
        public GetVideoSourceConfigurationsResponse(VideoSourceConfiguration[] @configurations)
        {
            // Stores the array reference as given.
            Configurations = @configurations;
        }
    }

    [MessageContract(WrapperName = "GetVideoSourceModes", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceModesRequest
    {
    }

    [MessageContract(WrapperName = "GetVideoSourceModesResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class GetVideoSourceModesResponse
    {
    }

    [MessageContract(WrapperName = "RemoveConfiguration", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class RemoveConfigurationRequest
    {
        /// <summary>
        /// The ver20 profile to remove configurations from.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The configurations to remove, one Configuration element per ConfigurationRef, so one
        /// call can detach several at once.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 1)] [XmlElement("Configuration", Namespace = "http://www.onvif.org/ver20/media/wsdl")] public ConfigurationRef[] Configuration;

        /// <summary>
        /// Creates a request with a null token and no configuration entries.
        /// </summary>
        public RemoveConfigurationRequest() { }

        /// <summary>
        /// Takes the profile token and the configuration list in body order.
        /// </summary>
        public RemoveConfigurationRequest(string @profileToken, ConfigurationRef[] @configuration)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Stores the ConfigurationRef array reference as given.
            Configuration = @configuration;
        }
    }

    [MessageContract(WrapperName = "RemoveConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class RemoveConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetAudioDecoderConfiguration", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetAudioDecoderConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetAudioDecoderConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetAudioDecoderConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetAudioEncoderConfiguration", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetAudioEncoderConfigurationRequest
    {
        /// <summary>
        /// The full ver20 audio encoder configuration to store. This request has no
        /// ForcePersistence part, so its body is only this one element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public AudioEncoder2Configuration Configuration;

        /// <summary>
        /// Creates a request with a null configuration.
        /// </summary>
        public SetAudioEncoderConfigurationRequest() { }

        /// <summary>
        /// Builds the request from one AudioEncoder2Configuration.
        /// </summary>
        public SetAudioEncoderConfigurationRequest(AudioEncoder2Configuration @configuration)
        {
            // Sets the only body part.
            Configuration = @configuration;
        }
    }

    [MessageContract(WrapperName = "SetAudioEncoderConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetAudioEncoderConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetAudioOutputConfiguration", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetAudioOutputConfigurationRequest
    {
        /// <summary>
        /// The full ver20 audio output configuration to store, again with no persistence flag.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public AudioOutputConfiguration Configuration;

        /// <summary>
        /// Creates a request with a null configuration.
        /// </summary>
        public SetAudioOutputConfigurationRequest() { }

        /// <summary>
        /// Builds the request from one AudioOutputConfiguration.
        /// </summary>
        public SetAudioOutputConfigurationRequest(AudioOutputConfiguration @configuration)
        {
            // Sets the only body part.
            Configuration = @configuration;
        }
    }

    [MessageContract(WrapperName = "SetAudioOutputConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetAudioOutputConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetAudioSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetAudioSourceConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetAudioSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetAudioSourceConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetMask", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetMaskRequest
    {
    }

    [MessageContract(WrapperName = "SetMaskResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetMaskResponse
    {
    }

    [MessageContract(WrapperName = "SetMetadataConfiguration", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetMetadataConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetMetadataConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetMetadataConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetOSD", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetOSDRequest
    {
    }

    [MessageContract(WrapperName = "SetOSDResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetOSDResponse
    {
    }

    [MessageContract(WrapperName = "SetSynchronizationPoint", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetSynchronizationPointRequest
    {
    }

    [MessageContract(WrapperName = "SetSynchronizationPointResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetSynchronizationPointResponse
    {
    }

    [MessageContract(WrapperName = "SetVideoEncoderConfiguration", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetVideoEncoderConfigurationRequest
    {
        /// <summary>
        /// The full ver20 video encoder configuration to store, typed VideoEncoder2Configuration.
        /// There is no persistence flag.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)] public VideoEncoder2Configuration Configuration;

        /// <summary>
        /// Creates a request with a null configuration.
        /// </summary>
        public SetVideoEncoderConfigurationRequest() { }

        /// <summary>
        /// Builds the request from one VideoEncoder2Configuration.
        /// </summary>
        public SetVideoEncoderConfigurationRequest(VideoEncoder2Configuration @configuration)
        {
            // Sets the only body part.
            Configuration = @configuration;
        }
    }

    [MessageContract(WrapperName = "SetVideoEncoderConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetVideoEncoderConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetVideoSourceConfiguration", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetVideoSourceConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetVideoSourceConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetVideoSourceConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetVideoSourceMode", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetVideoSourceModeRequest
    {
    }

    [MessageContract(WrapperName = "SetVideoSourceModeResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class SetVideoSourceModeResponse
    {
    }

    [MessageContract(WrapperName = "StartMulticastStreaming", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class StartMulticastStreamingRequest
    {
    }

    [MessageContract(WrapperName = "StartMulticastStreamingResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class StartMulticastStreamingResponse
    {
    }

    [MessageContract(WrapperName = "StopMulticastStreaming", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class StopMulticastStreamingRequest
    {
    }

    [MessageContract(WrapperName = "StopMulticastStreamingResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
    public partial class StopMulticastStreamingResponse
    {
    }

}

namespace Wcf.MessageContracts.Onvif.Ver20.Ptz
{
    [MessageContract(WrapperName = "AbsoluteMove", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class AbsoluteMoveRequest
    {
        /// <summary>
        /// The profile whose PTZ unit should move to an absolute position, in the ver20 PTZ
        /// namespace. The field layout matches the ver10 request.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The target position, written as a Position element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 1)] public PTZVector Position;
        /// <summary>
        /// The optional speed of the move.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 2)] public PTZSpeed Speed;

        /// <summary>
        /// Creates a request with all three parts null.
        /// </summary>
        public AbsoluteMoveRequest() { }

        /// <summary>
        /// Takes profile, position and speed in body order.
        /// </summary>
        public AbsoluteMoveRequest(string @profileToken, PTZVector @position, PTZSpeed @speed)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the target position.
            Position = @position;
            // Sets the speed.
            Speed = @speed;
        }
    }

    [MessageContract(WrapperName = "AbsoluteMoveResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class AbsoluteMoveResponse
    {
    }

    [MessageContract(WrapperName = "ContinuousMove", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class ContinuousMoveRequest
    {
        /// <summary>
        /// The profile whose PTZ unit should move continuously through the ver20 service.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The velocity, a PTZSpeed written as a Velocity element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 1)] public PTZSpeed Velocity;
        /// <summary>
        /// The move's time limit, as text written unchanged.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 2)] public string Timeout;

        /// <summary>
        /// Creates a request with all three parts null.
        /// </summary>
        public ContinuousMoveRequest() { }

        /// <summary>
        /// Takes profile, velocity and timeout in body order.
        /// </summary>
        public ContinuousMoveRequest(string @profileToken, PTZSpeed @velocity, string @timeout)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the velocity.
            Velocity = @velocity;
            // Sets the timeout text.
            Timeout = @timeout;
        }
    }

    [MessageContract(WrapperName = "ContinuousMoveResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class ContinuousMoveResponse
    {
    }

    [MessageContract(WrapperName = "CreatePresetTour", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class CreatePresetTourRequest
    {
    }

    [MessageContract(WrapperName = "CreatePresetTourResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class CreatePresetTourResponse
    {
    }

    [MessageContract(WrapperName = "GeoMove", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GeoMoveRequest
    {
    }

    [MessageContract(WrapperName = "GeoMoveResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GeoMoveResponse
    {
    }

    [MessageContract(WrapperName = "GetCompatibleConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetCompatibleConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetCompatibleConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetCompatibleConfigurationsResponse
    {
    }

    [MessageContract(WrapperName = "GetConfigurationOptions", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetConfigurationOptionsRequest
    {
        /// <summary>
        /// The ver20 PTZ configuration whose options are asked for.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] public string ConfigurationToken;

        /// <summary>
        /// Creates a request with a null configuration token.
        /// </summary>
        public GetConfigurationOptionsRequest() { }

        /// <summary>
        /// Builds the request for one configuration.
        /// </summary>
        public GetConfigurationOptionsRequest(string @configurationToken)
        {
            // Sets the only body part.
            ConfigurationToken = @configurationToken;
        }
    }

    [MessageContract(WrapperName = "GetConfigurationOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetConfigurationOptionsResponse
    {
        /// <summary>
        /// The ver20 PTZ configuration options returned.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] public PTZConfigurationOptions PTZConfigurationOptions;

        /// <summary>
        /// Creates a reply with null options.
        /// </summary>
        public GetConfigurationOptionsResponse() { }

        /// <summary>
        /// Wraps a PTZConfigurationOptions value as the reply body.
        /// </summary>
        public GetConfigurationOptionsResponse(PTZConfigurationOptions @pTZConfigurationOptions)
        {
            // Assigns the single body part.
            PTZConfigurationOptions = @pTZConfigurationOptions;
        }
    }

    [MessageContract(WrapperName = "GetConfiguration", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "GetConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "GetConfigurations", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetConfigurationsRequest
    {
    }

    [MessageContract(WrapperName = "GetConfigurationsResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetConfigurationsResponse
    {
        /// <summary>
        /// All PTZ configurations of the ver20 service, one PTZConfiguration element each.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] [XmlElement("PTZConfiguration", Namespace = "http://www.onvif.org/ver20/ptz/wsdl")] public PTZConfiguration[] PTZConfiguration;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetConfigurationsResponse() { }

        /// <summary>
        /// Builds the reply from a PTZConfiguration array.
        /// </summary>
        public GetConfigurationsResponse(PTZConfiguration[] @pTZConfiguration)
        {
            // Stores the array reference as given.
            PTZConfiguration = @pTZConfiguration;
        }
    }

    [MessageContract(WrapperName = "GetNode", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetNodeRequest
    {
        /// <summary>
        /// The ver20 PTZ node to fetch.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] public string NodeToken;

        /// <summary>
        /// Creates a request with a null node token.
        /// </summary>
        public GetNodeRequest() { }

        /// <summary>
        /// Builds the request for one node.
        /// </summary>
        public GetNodeRequest(string @nodeToken)
        {
            // Sets the only body part.
            NodeToken = @nodeToken;
        }
    }

    [MessageContract(WrapperName = "GetNodeResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetNodeResponse
    {
        /// <summary>
        /// The single node returned by the ver20 service.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] public PTZNode PTZNode;

        /// <summary>
        /// Creates a reply with a null node.
        /// </summary>
        public GetNodeResponse() { }

        /// <summary>
        /// Wraps a PTZNode value as the reply body.
        /// </summary>
        public GetNodeResponse(PTZNode @pTZNode)
        {
            // Assigns the single body part.
            PTZNode = @pTZNode;
        }
    }

    [MessageContract(WrapperName = "GetNodes", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetNodesRequest
    {
    }

    [MessageContract(WrapperName = "GetNodesResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetNodesResponse
    {
        /// <summary>
        /// All PTZ nodes from the ver20 service, one PTZNode element each.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] [XmlElement("PTZNode", Namespace = "http://www.onvif.org/ver20/ptz/wsdl")] public PTZNode[] PTZNode;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetNodesResponse() { }

        /// <summary>
        /// Builds the reply from a PTZNode array.
        /// </summary>
        public GetNodesResponse(PTZNode[] @pTZNode)
        {
            // Stores the array reference as given.
            PTZNode = @pTZNode;
        }
    }

    [MessageContract(WrapperName = "GetPresetTourOptions", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetPresetTourOptionsRequest
    {
    }

    [MessageContract(WrapperName = "GetPresetTourOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetPresetTourOptionsResponse
    {
    }

    [MessageContract(WrapperName = "GetPresetTour", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetPresetTourRequest
    {
    }

    [MessageContract(WrapperName = "GetPresetTourResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetPresetTourResponse
    {
    }

    [MessageContract(WrapperName = "GetPresetTours", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetPresetToursRequest
    {
    }

    [MessageContract(WrapperName = "GetPresetToursResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetPresetToursResponse
    {
    }

    [MessageContract(WrapperName = "GetPresets", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetPresetsRequest
    {
        /// <summary>
        /// The profile whose presets are listed through the ver20 service.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] public string ProfileToken;

        /// <summary>
        /// Creates a request with a null profile token.
        /// </summary>
        public GetPresetsRequest() { }

        /// <summary>
        /// Builds the request for one profile.
        /// </summary>
        public GetPresetsRequest(string @profileToken)
        {
            // Sets the only body part.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetPresetsResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetPresetsResponse
    {
        /// <summary>
        /// The presets of the profile, one Preset element each. Readers should allow for null or
        /// empty when none exist.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] [XmlElement("Preset", Namespace = "http://www.onvif.org/ver20/ptz/wsdl")] public PTZPreset[] Preset;

        /// <summary>
        /// Creates a reply with a null array.
        /// </summary>
        public GetPresetsResponse() { }

        /// <summary>
        /// Builds the reply from a PTZPreset array.
        /// </summary>
        public GetPresetsResponse(PTZPreset[] @preset)
        {
            // Stores the array reference as given.
            Preset = @preset;
        }
    }

    [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesRequest
    {
    }

    [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetServiceCapabilitiesResponse
    {
    }

    [MessageContract(WrapperName = "GetStatus", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetStatusRequest
    {
        /// <summary>
        /// The profile whose ver20 PTZ status is asked for.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] public string ProfileToken;

        /// <summary>
        /// Creates a request with a null profile token.
        /// </summary>
        public GetStatusRequest() { }

        /// <summary>
        /// Builds the request for one profile.
        /// </summary>
        public GetStatusRequest(string @profileToken)
        {
            // Sets the only body part.
            ProfileToken = @profileToken;
        }
    }

    [MessageContract(WrapperName = "GetStatusResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GetStatusResponse
    {
        /// <summary>
        /// The current ver20 PTZ status.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] public PTZStatus PTZStatus;

        /// <summary>
        /// Creates a reply with a null status.
        /// </summary>
        public GetStatusResponse() { }

        /// <summary>
        /// Wraps a PTZStatus value as the reply body.
        /// </summary>
        public GetStatusResponse(PTZStatus @pTZStatus)
        {
            // Assigns the single body part.
            PTZStatus = @pTZStatus;
        }
    }

    [MessageContract(WrapperName = "GotoHomePosition", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GotoHomePositionRequest
    {
        /// <summary>
        /// The profile whose PTZ unit returns home through the ver20 service.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The optional speed of the return move.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 1)] public PTZSpeed Speed;

        /// <summary>
        /// Creates a request with token and speed null.
        /// </summary>
        public GotoHomePositionRequest() { }

        /// <summary>
        /// Takes the profile token and the speed in body order.
        /// </summary>
        public GotoHomePositionRequest(string @profileToken, PTZSpeed @speed)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the speed.
            Speed = @speed;
        }
    }

    [MessageContract(WrapperName = "GotoHomePositionResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GotoHomePositionResponse
    {
    }

    [MessageContract(WrapperName = "GotoPreset", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GotoPresetRequest
    {
        /// <summary>
        /// The profile whose PTZ unit goes to a preset; Order 0.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The preset to go to; Order 1.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 1)] public string PresetToken;
        /// <summary>
        /// The optional speed; Order 2.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 2)] public PTZSpeed Speed;

        /// <summary>
        /// Creates a request with all three parts null.
        /// </summary>
        public GotoPresetRequest() { }

        /// <summary>
        /// Takes profile, preset token and speed in body order.
        /// </summary>
        public GotoPresetRequest(string @profileToken, string @presetToken, PTZSpeed @speed)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the preset token.
            PresetToken = @presetToken;
            // Sets the speed.
            Speed = @speed;
        }
    }

    [MessageContract(WrapperName = "GotoPresetResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class GotoPresetResponse
    {
    }

    [MessageContract(WrapperName = "ModifyPresetTour", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class ModifyPresetTourRequest
    {
    }

    [MessageContract(WrapperName = "ModifyPresetTourResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class ModifyPresetTourResponse
    {
    }

    [MessageContract(WrapperName = "OperatePresetTour", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class OperatePresetTourRequest
    {
    }

    [MessageContract(WrapperName = "OperatePresetTourResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class OperatePresetTourResponse
    {
    }

    [MessageContract(WrapperName = "RelativeMove", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class RelativeMoveRequest
    {
        /// <summary>
        /// The profile whose PTZ unit should move by an offset through the ver20 service.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The offset, a PTZVector written as a Translation element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 1)] public PTZVector Translation;
        /// <summary>
        /// The optional speed of the relative move.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 2)] public PTZSpeed Speed;

        /// <summary>
        /// Creates a request with all three parts null.
        /// </summary>
        public RelativeMoveRequest() { }

        /// <summary>
        /// Takes profile, translation and speed in body order.
        /// </summary>
        public RelativeMoveRequest(string @profileToken, PTZVector @translation, PTZSpeed @speed)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the translation.
            Translation = @translation;
            // Sets the speed.
            Speed = @speed;
        }
    }

    [MessageContract(WrapperName = "RelativeMoveResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class RelativeMoveResponse
    {
    }

    [MessageContract(WrapperName = "RemovePreset", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class RemovePresetRequest
    {
        /// <summary>
        /// The profile that owns the preset to delete.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The preset to delete.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 1)] public string PresetToken;

        /// <summary>
        /// Creates a request with both tokens null.
        /// </summary>
        public RemovePresetRequest() { }

        /// <summary>
        /// Takes the profile token and then the preset token.
        /// </summary>
        public RemovePresetRequest(string @profileToken, string @presetToken)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the preset token.
            PresetToken = @presetToken;
        }
    }

    [MessageContract(WrapperName = "RemovePresetResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class RemovePresetResponse
    {
    }

    [MessageContract(WrapperName = "RemovePresetTour", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class RemovePresetTourRequest
    {
    }

    [MessageContract(WrapperName = "RemovePresetTourResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class RemovePresetTourResponse
    {
    }

    [MessageContract(WrapperName = "SendAuxiliaryCommand", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class SendAuxiliaryCommandRequest
    {
    }

    [MessageContract(WrapperName = "SendAuxiliaryCommandResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class SendAuxiliaryCommandResponse
    {
    }

    [MessageContract(WrapperName = "SetConfiguration", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class SetConfigurationRequest
    {
    }

    [MessageContract(WrapperName = "SetConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class SetConfigurationResponse
    {
    }

    [MessageContract(WrapperName = "SetHomePosition", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class SetHomePositionRequest
    {
    }

    [MessageContract(WrapperName = "SetHomePositionResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class SetHomePositionResponse
    {
    }

    [MessageContract(WrapperName = "SetPreset", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class SetPresetRequest
    {
        /// <summary>
        /// The profile on which the ver20 preset is stored; Order 0.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// The display name of the preset; Order 1. A null name is left out under XmlSerializer
        /// formatting.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 1)] public string PresetName;
        /// <summary>
        /// The preset to overwrite; Order 2. Null writes no element, so the device chooses which
        /// preset to use.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 2)] public string PresetToken;

        /// <summary>
        /// Creates a request with all three strings null.
        /// </summary>
        public SetPresetRequest() { }

        /// <summary>
        /// Takes profile, name and preset token in body order.
        /// </summary>
        public SetPresetRequest(string @profileToken, string @presetName, string @presetToken)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the preset name.
            PresetName = @presetName;
            // Sets the preset token.
            PresetToken = @presetToken;
        }
    }

    [MessageContract(WrapperName = "SetPresetResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class SetPresetResponse
    {
        /// <summary>
        /// The token of the preset the device stored, for later GotoPreset or RemovePreset calls.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] public string PresetToken;

        /// <summary>
        /// Creates a reply with a null token.
        /// </summary>
        public SetPresetResponse() { }

        /// <summary>
        /// Builds a reply carrying the given preset token.
        /// </summary>
        public SetPresetResponse(string @presetToken)
        {
            // Assigns the single body part.
            PresetToken = @presetToken;
        }
    }

    [MessageContract(WrapperName = "Stop", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class StopRequest
    {
        /// <summary>
        /// The profile whose PTZ movement should stop through the ver20 service.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 0)] public string ProfileToken;
        /// <summary>
        /// Whether to stop pan and tilt. It is nullable, so null stays distinct from false.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 1)] public bool? PanTilt;
        /// <summary>
        /// Whether to stop zoom; nullable like PanTilt.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", Order = 2)] public bool? Zoom;

        /// <summary>
        /// Creates a request with a null token and both flags null.
        /// </summary>
        public StopRequest() { }

        /// <summary>
        /// Takes the profile token and the two optional flags in body order.
        /// </summary>
        public StopRequest(string @profileToken, bool? @panTilt, bool? @zoom)
        {
            // Sets the profile token.
            ProfileToken = @profileToken;
            // Sets the pan-tilt flag.
            PanTilt = @panTilt;
            // Sets the zoom flag.
            Zoom = @zoom;
        }
    }

    [MessageContract(WrapperName = "StopResponse", WrapperNamespace = "http://www.onvif.org/ver20/ptz/wsdl", IsWrapped = true)]
    public partial class StopResponse
    {
    }

}
