using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using Wcf.Configuration;
using Wcf.MessageContracts.Onvif.Ver10.Device;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    /// <summary>
    /// Device Service.
    /// </summary>
    internal class DeviceServiceClient10 : ServiceClient
    {
        /// <summary>
        /// Every operation in this class travels as a SOAP 1.2 envelope because of this base
        /// argument. SOAP 1.2 over HTTP carries the action in the Content-Type header's action
        /// parameter rather than in a separate SOAPAction header. Changing the version here changes
        /// the envelope namespace for every call at once, so the device must accept that version
        /// for all of them.
        /// </summary>
        public DeviceServiceClient10()
            : base(MessageVersion.Soap12)
        {
        }

#region Storage

        /// <summary>
        /// Operation returns information about the storage configuration from the device
        /// </summary>
        public GetStorageConfigurationsResponse GetStorageConfigurations(GetStorageConfigurationsRequest request, CancellationToken cancellationToken)
        {
            // The first argument is the action URI. It is the WSDL namespace of the version 1.0
            // device service followed by "/" and the operation name, and it must match the
            // operation name exactly, including case. The two type arguments pair this request
            // contract with the response contract the reply is read into; pairing them with
            // another operation's types would misread the reply. The cancellation token is passed
            // on unchanged, so a caller can abandon a slow or unresponsive device.
            return Execute<GetStorageConfigurationsRequest, GetStorageConfigurationsResponse>("http://www.onvif.org/ver10/device/wsdl/GetStorageConfigurations", request, cancellationToken);
        }

        /// <summary>
        /// Operation adds a new storage configuration to the device
        /// </summary>
        public CreateStorageConfigurationResponse CreateStorageConfiguration(CreateStorageConfigurationRequest request, CancellationToken cancellationToken)
        {
            // The action ends in the singular "CreateStorageConfiguration" while the read
            // operation above is plural. Keep each spelling as it is, because the device resolves
            // the operation from this exact name.
            return Execute<CreateStorageConfigurationRequest, CreateStorageConfigurationResponse>("http://www.onvif.org/ver10/device/wsdl/CreateStorageConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Operation returns information about a certain storage configuration.
        /// </summary>
        public GetStorageConfigurationResponse GetStorageConfiguration(GetStorageConfigurationRequest request, CancellationToken cancellationToken)
        {
            // This is the singular read that fetches one configuration, unlike the plural
            // GetStorageConfigurations above. The two differ only by the trailing "s", so check it
            // when copying this line.
            return Execute<GetStorageConfigurationRequest, GetStorageConfigurationResponse>("http://www.onvif.org/ver10/device/wsdl/GetStorageConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Operation sets the configuration of a given storage configuration in the device.
        /// </summary>
        public SetStorageConfigurationResponse SetStorageConfiguration(SetStorageConfigurationRequest request, CancellationToken cancellationToken)
        {
            // The action is the only thing that separates the storage operations. Copying a line
            // and editing only the type names would still send the old action, and the device
            // would run the wrong operation.
            return Execute<SetStorageConfigurationRequest, SetStorageConfigurationResponse>("http://www.onvif.org/ver10/device/wsdl/SetStorageConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Operation deletes an existing storage configuration from the device.
        /// </summary>
        public DeleteStorageConfigurationResponse DeleteStorageConfiguration(DeleteStorageConfigurationRequest request, CancellationToken cancellationToken)
        {
            // A delete is sent as one request, and this method returns only after the reply
            // arrives. The cancellation token is the only way to stop waiting on it early.
            return Execute<DeleteStorageConfigurationRequest, DeleteStorageConfigurationResponse>("http://www.onvif.org/ver10/device/wsdl/DeleteStorageConfiguration", request, cancellationToken);
        }
#endregion

#region Geo Location

        /// <summary>
        /// Operation returns geo locations which are set to the device.
        /// </summary>
        public GetGeoLocationResponse GetGeoLocation(GetGeoLocationRequest request, CancellationToken cancellationToken)
        {
            // The read and write operations here share the same "GeoLocation" stem and differ only
            // in their Get, Set or Delete prefix.
            return Execute<GetGeoLocationRequest, GetGeoLocationResponse>("http://www.onvif.org/ver10/device/wsdl/GetGeoLocation", request, cancellationToken);
        }

        /// <summary>
        /// Operation set a given geo location to a device. (Replacing the geo location which is already added to the device)
        /// </summary>
        public SetGeoLocationResponse SetGeoLocation(SetGeoLocationRequest request, CancellationToken cancellationToken)
        {
            // Per the existing summary, the device replaces the geo location already set on it
            // instead of adding to it. A caller that wants to keep earlier entries therefore has
            // to send them again with the new one.
            return Execute<SetGeoLocationRequest, SetGeoLocationResponse>("http://www.onvif.org/ver10/device/wsdl/SetGeoLocation", request, cancellationToken);
        }

        /// <summary>
        /// Operation deletes geo locations which are set to the device.
        /// </summary>
        public DeleteGeoLocationResponse DeleteGeoLocation(DeleteGeoLocationRequest request, CancellationToken cancellationToken)
        {
            // The action and types say "GeoLocation", in the singular, even though the summary
            // speaks of locations. Keep the name exactly as it is spelled here.
            return Execute<DeleteGeoLocationRequest, DeleteGeoLocationResponse>("http://www.onvif.org/ver10/device/wsdl/DeleteGeoLocation", request, cancellationToken);
        }
#endregion

#region Certificate
        /// <summary>
        /// Operation makes the device to generate a key pair. Returns an uri to download a PKCS#10 certificate signing request.
        /// </summary>
        public CreateCertificateResponse CreateCertificate(CreateCertificateRequest request, CancellationToken cancellationToken)
        {
            // The reply carries a URI from which the signing request is downloaded, per the
            // summary, rather than the request itself. Fetching that download is a separate step
            // outside this call.
            return Execute<CreateCertificateRequest, CreateCertificateResponse>("http://www.onvif.org/ver10/device/wsdl/CreateCertificate", request, cancellationToken);
        }

        /// <summary>
        /// Operation returns all available certificates and their id used for TLS.
        /// </summary>
        public GetCertificatesResponse GetCertificates(GetCertificatesRequest request, CancellationToken cancellationToken)
        {
            // The operation named here is the plural GetCertificates.
            return Execute<GetCertificatesRequest, GetCertificatesResponse>("http://www.onvif.org/ver10/device/wsdl/GetCertificates", request, cancellationToken);
        }

        /// <summary>
        /// Operation gets status (enabled/disabled) of TLS certificates.
        /// </summary>
        public GetCertificatesStatusResponse GetCertificatesStatus(GetCertificatesStatusRequest request, CancellationToken cancellationToken)
        {
            // The status read and the status write below share the "CertificatesStatus" name in
            // the plural. Keep that spelling in both actions.
            return Execute<GetCertificatesStatusRequest, GetCertificatesStatusResponse>("http://www.onvif.org/ver10/device/wsdl/GetCertificatesStatus", request, cancellationToken);
        }

        /// <summary>
        /// Operation sets status (enabled/disabled) of TLS certificates.
        /// </summary>
        public SetCertificatesStatusResponse SetCertificatesStatus(SetCertificatesStatusRequest request, CancellationToken cancellationToken)
        {
            // Changing which certificates are enabled can affect TLS sessions that the device
            // accepts afterwards. This client does not re-read the status after the call.
            return Execute<SetCertificatesStatusRequest, SetCertificatesStatusResponse>("http://www.onvif.org/ver10/device/wsdl/SetCertificatesStatus", request, cancellationToken);
        }

        /// <summary>
        /// Operation deletes a TLS certificate.
        /// </summary>
        public DeleteCertificatesResponse DeleteCertificates(DeleteCertificatesRequest request, CancellationToken cancellationToken)
        {
            // The operation name is the plural "DeleteCertificates", even though the summary
            // mentions a single certificate. The action must keep the plural form.
            return Execute<DeleteCertificatesRequest, DeleteCertificatesResponse>("http://www.onvif.org/ver10/device/wsdl/DeleteCertificates", request, cancellationToken);
        }

        /// <summary>
        /// Operation requests a base64 encoded PKCS#10 certificate signing request from the device using the subject and the public key is generated by the device.
        /// </summary>
        public GetPkcs10RequestResponse GetPkcs10Request(GetPkcs10RequestRequest request, CancellationToken cancellationToken)
        {
            // The doubled word in "GetPkcs10RequestRequest" comes from appending "Request" to an
            // operation whose name already ends in "Request". Keep the type and action names
            // exactly as they are.
            return Execute<GetPkcs10RequestRequest, GetPkcs10RequestResponse>("http://www.onvif.org/ver10/device/wsdl/GetPkcs10Request", request, cancellationToken);
        }

        /// <summary>
        /// Operation uploads TLS certificates (DER encoded X.509 certificate). If multiple certificates are provided then the first certificate returned contains the public key to the private key and the following certificates contains the certificate chain.
        /// </summary>
        public LoadCertificatesResponse LoadCertificates(LoadCertificatesRequest request, CancellationToken cancellationToken)
        {
            // Order matters inside the request, per the summary. The first certificate matches the
            // device's private key and the ones after it form the chain, so reordering the list
            // changes which certificate the device pairs with the key.
            return Execute<LoadCertificatesRequest, LoadCertificatesResponse>("http://www.onvif.org/ver10/device/wsdl/LoadCertificates", request, cancellationToken);
        }

        /// <summary>
        /// Operation gets client certificate mode which indicates if the client is supposed to send a certificate to device for authentication. If enabled, TLS communication may be aborted by device if client doesn't provide a valid certificate.
        /// </summary>
        public GetClientCertificateModeResponse GetClientCertificateMode(GetClientCertificateModeRequest request, CancellationToken cancellationToken)
        {
            // The read and the write below share the "ClientCertificateMode" name and differ only
            // in the Get or Set prefix.
            return Execute<GetClientCertificateModeRequest, GetClientCertificateModeResponse>("http://www.onvif.org/ver10/device/wsdl/GetClientCertificateMode", request, cancellationToken);
        }

        /// <summary>
        /// Operation sets client certificate mode which indicates if the client is supposed to send a certificate to device for authentication. If enabled, TLS communication may be aborted by device if client doesn't provide a valid certificate.
        /// </summary>
        public SetClientCertificateModeResponse SetClientCertificateMode(SetClientCertificateModeRequest request, CancellationToken cancellationToken)
        {
            // Per the summary, enabling client certificate mode lets the device abort TLS with
            // clients that present no valid certificate. Later calls from this client over TLS can
            // then fail if it has no certificate configured.
            return Execute<SetClientCertificateModeRequest, SetClientCertificateModeResponse>("http://www.onvif.org/ver10/device/wsdl/SetClientCertificateMode", request, cancellationToken);
        }

        /// <summary>
        /// Operation requests all CA certificates that are available in the device.
        /// </summary>
        public GetCACertificatesResponse GetCACertificates(GetCACertificatesRequest request, CancellationToken cancellationToken)
        {
            // CA certificates use their own action, which is separate from GetCertificates above.
            return Execute<GetCACertificatesRequest, GetCACertificatesResponse>("http://www.onvif.org/ver10/device/wsdl/GetCACertificates", request, cancellationToken);
        }

        /// <summary>
        /// Operation uploads TLS certificate (PKCS#12 file) containing the private key and the TLS certificate.
        /// </summary>
        public LoadCertificateWithPrivateKeyResponse LoadCertificateWithPrivateKey(LoadCertificateWithPrivateKeyRequest request, CancellationToken cancellationToken)
        {
            // This upload sends the private key along with the certificate inside the PKCS#12
            // data, which is different from LoadCertificates above.
            return Execute<LoadCertificateWithPrivateKeyRequest, LoadCertificateWithPrivateKeyResponse>("http://www.onvif.org/ver10/device/wsdl/LoadCertificateWithPrivateKey", request, cancellationToken);
        }

        /// <summary>
        /// Operation returns information about a certificate.
        /// </summary>
        public GetCertificateInformationResponse GetCertificateInformation(GetCertificateInformationRequest request, CancellationToken cancellationToken)
        {
            // The certificate is chosen by the content of the request, and the reply holds
            // information about that one certificate only.
            return Execute<GetCertificateInformationRequest, GetCertificateInformationResponse>("http://www.onvif.org/ver10/device/wsdl/GetCertificateInformation", request, cancellationToken);
        }

        /// <summary>
        /// Operation uploads CA certificates (DER encoded X.509 certificate). If multiple certificates are provided then the first certificate returned contains the public key to the private key and the following certificates contains the certificate chain.
        /// </summary>
        public LoadCACertificatesResponse LoadCACertificates(LoadCACertificatesRequest request, CancellationToken cancellationToken)
        {
            // Order in the request matters here as well, as the summary describes for
            // LoadCertificates. The first certificate comes first and the chain follows it.
            return Execute<LoadCACertificatesRequest, LoadCACertificatesResponse>("http://www.onvif.org/ver10/device/wsdl/LoadCACertificates", request, cancellationToken);
        }
#endregion

#region Dot1X

        /// <summary>
        /// Operation adds an IEEE 802.1X configuration to the device.
        /// </summary>
        public CreateDot1XConfigurationResponse CreateDot1XConfiguration(CreateDot1XConfigurationRequest request, CancellationToken cancellationToken)
        {
            // Creating and setting use two different actions, so an existing configuration is
            // changed through SetDot1XConfiguration and not by creating it again.
            return Execute<CreateDot1XConfigurationRequest, CreateDot1XConfigurationResponse>("http://www.onvif.org/ver10/device/wsdl/CreateDot1XConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Operation sets the IEEE 802.1X configuration for a device.
        /// </summary>
        public SetDot1XConfigurationResponse SetDot1XConfiguration(SetDot1XConfigurationRequest request, CancellationToken cancellationToken)
        {
            // The "Dot1X" spelling, with a capital X, appears in every 802.1X action and must stay
            // the same.
            return Execute<SetDot1XConfigurationRequest, SetDot1XConfigurationResponse>("http://www.onvif.org/ver10/device/wsdl/SetDot1XConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Operation requests an IEEE 802.1X configuration from a device.
        /// </summary>
        public GetDot1XConfigurationResponse GetDot1XConfiguration(GetDot1XConfigurationRequest request, CancellationToken cancellationToken)
        {
            // This is the singular read of one 802.1X configuration. The plural read follows
            // below.
            return Execute<GetDot1XConfigurationRequest, GetDot1XConfigurationResponse>("http://www.onvif.org/ver10/device/wsdl/GetDot1XConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Operation get all IEEE 802.1X configurations from the device.
        /// </summary>
        public GetDot1XConfigurationsResponse GetDot1XConfigurations(GetDot1XConfigurationsRequest request, CancellationToken cancellationToken)
        {
            // This plural read differs from the singular one above only by the trailing "s" in
            // both the action and the types.
            return Execute<GetDot1XConfigurationsRequest, GetDot1XConfigurationsResponse>("http://www.onvif.org/ver10/device/wsdl/GetDot1XConfigurations", request, cancellationToken);
        }

        /// <summary>
        /// Operation deletes an IEEE 802.1X configuration from the device
        /// </summary>
        public DeleteDot1XConfigurationResponse DeleteDot1XConfiguration(DeleteDot1XConfigurationRequest request, CancellationToken cancellationToken)
        {
            // This call sends the delete request and returns the device's reply as is.
            return Execute<DeleteDot1XConfigurationRequest, DeleteDot1XConfigurationResponse>("http://www.onvif.org/ver10/device/wsdl/DeleteDot1XConfiguration", request, cancellationToken);
        }
#endregion

#region Network
        /// <summary>
        /// Operation sets the device hostname
        /// </summary>
        public SetHostnameResponse SetHostname(SetHostnameRequest request, CancellationToken cancellationToken)
        {
            // Read the summary of SetHostnameFromDHCP below alongside this one, because a hostname
            // set here and one taken from DHCP are controlled by separate operations.
            return Execute<SetHostnameRequest, SetHostnameResponse>("http://www.onvif.org/ver10/device/wsdl/SetHostname", request, cancellationToken);
        }

        /// <summary>
        /// Operation controls whether the hostname shall be retrieved from DHCP.
        /// </summary>
        public SetHostnameFromDHCPResponse SetHostnameFromDHCP(SetHostnameFromDHCPRequest request, CancellationToken cancellationToken)
        {
            // This is a separate action from SetHostname. The request decides whether DHCP
            // supplies the hostname.
            return Execute<SetHostnameFromDHCPRequest, SetHostnameFromDHCPResponse>("http://www.onvif.org/ver10/device/wsdl/SetHostnameFromDHCP", request, cancellationToken);
        }

        /// <summary>
        /// Operation gets the DNS configuration from the device.
        /// </summary>
        public GetDNSResponse GetDNS(GetDNSRequest request, CancellationToken cancellationToken)
        {
            // "DNS" is written in capitals in the action. The device matches the action string
            // exactly, so the case must stay as it is.
            return Execute<GetDNSRequest, GetDNSResponse>("http://www.onvif.org/ver10/device/wsdl/GetDNS", request, cancellationToken);
        }

        /// <summary>
        /// Operation sets the DNS settings on a device.
        /// </summary>
        public SetDNSResponse SetDNS(SetDNSRequest request, CancellationToken cancellationToken)
        {
            // The DNS write takes the full settings carried in the request contract.
            return Execute<SetDNSRequest, SetDNSResponse>("http://www.onvif.org/ver10/device/wsdl/SetDNS", request, cancellationToken);
        }

        /// <summary>
        /// Operation gets the NTP settings from a device. If the device supports NTP, it shall be possible to get the NTP server settings through the GetNTP command.
        /// </summary>
        public GetNTPResponse GetNTP(GetNTPRequest request, CancellationToken cancellationToken)
        {
            // "NTP" is written in capitals in the action and types, the same as DNS above.
            return Execute<GetNTPRequest, GetNTPResponse>("http://www.onvif.org/ver10/device/wsdl/GetNTP", request, cancellationToken);
        }

        /// <summary>
        /// Operation sets the NTP settings on a device. If the device supports NTP, it shall be possible to set NTP server setting through the SetNTP command.
        /// </summary>
        public SetNTPResponse SetNTP(SetNTPRequest request, CancellationToken cancellationToken)
        {
            // The time source this sets also affects what GetSystemDateAndTime reports later in
            // this class.
            return Execute<SetNTPRequest, SetNTPResponse>("http://www.onvif.org/ver10/device/wsdl/SetNTP", request, cancellationToken);
        }

        /// <summary>
        /// Operation gets the dynamic DNS settings from a device.
        /// </summary>
        public GetDynamicDNSResponse GetDynamicDNS(GetDynamicDNSRequest request, CancellationToken cancellationToken)
        {
            // Dynamic DNS uses its own operations and does not share the GetDNS and SetDNS
            // actions.
            return Execute<GetDynamicDNSRequest, GetDynamicDNSResponse>("http://www.onvif.org/ver10/device/wsdl/GetDynamicDNS", request, cancellationToken);
        }

        /// <summary>
        /// Operation sets dynamic DNS settings on a device.
        /// </summary>
        public SetDynamicDNSResponse SetDynamicDNS(SetDynamicDNSRequest request, CancellationToken cancellationToken)
        {
            // This call sends the dynamic DNS write and returns the device's reply as is.
            return Execute<SetDynamicDNSRequest, SetDynamicDNSResponse>("http://www.onvif.org/ver10/device/wsdl/SetDynamicDNS", request, cancellationToken);
        }

        /// <summary>
        /// Operation gets the network interface configuration from a device.
        /// </summary>
        public GetNetworkInterfacesResponse GetNetworkInterfaces(GetNetworkInterfacesRequest request, CancellationToken cancellationToken)
        {
            // The reply lists the device's interfaces. The request contracts of the other network
            // calls refer to those interfaces.
            return Execute<GetNetworkInterfacesRequest, GetNetworkInterfacesResponse>("http://www.onvif.org/ver10/device/wsdl/GetNetworkInterfaces", request, cancellationToken);
        }

        /// <summary>
        /// Operation configures a network interface on a device.
        /// </summary>
        public SetNetworkInterfacesResponse SetNetworkInterfaces(SetNetworkInterfacesRequest request, CancellationToken cancellationToken)
        {
            // The operation name is plural even though the summary says it configures one
            // interface. Changing the interface that this client talks through can move the device
            // to another address, and calls after that would still go to the old one.
            return Execute<SetNetworkInterfacesRequest, SetNetworkInterfacesResponse>("http://www.onvif.org/ver10/device/wsdl/SetNetworkInterfaces", request, cancellationToken);
        }

        /// <summary>
        /// Operation gets defined network protocols from a device.
        /// </summary>
        public GetNetworkProtocolsResponse GetNetworkProtocols(GetNetworkProtocolsRequest request, CancellationToken cancellationToken)
        {
            // This is the read paired with SetNetworkProtocols below, and it uses the same
            // "NetworkProtocols" stem.
            return Execute<GetNetworkProtocolsRequest, GetNetworkProtocolsResponse>("http://www.onvif.org/ver10/device/wsdl/GetNetworkProtocols", request, cancellationToken);
        }

        /// <summary>
        /// Operation configures defined network protocols on a device.
        /// </summary>
        public SetNetworkProtocolsResponse SetNetworkProtocols(SetNetworkProtocolsRequest request, CancellationToken cancellationToken)
        {
            // Changing the protocol settings can change the port or scheme the device listens on,
            // including the one this client uses.
            return Execute<SetNetworkProtocolsRequest, SetNetworkProtocolsResponse>("http://www.onvif.org/ver10/device/wsdl/SetNetworkProtocols", request, cancellationToken);
        }

        /// <summary>
        /// Operation gets the IPv4 gateway address(es) used as default setting on a device. 
        /// 
        /// If the device supports extension for IPv6, then it shall support to get the IPv6 gateway address used as default setting through the GetNetworkDefaultGateway.
        /// </summary>
        public GetNetworkDefaultGatewayResponse GetNetworkDefaultGateway(GetNetworkDefaultGatewayRequest request, CancellationToken cancellationToken)
        {
            // The operation name is singular "Gateway", even though the summary allows more than
            // one address.
            return Execute<GetNetworkDefaultGatewayRequest, GetNetworkDefaultGatewayResponse>("http://www.onvif.org/ver10/device/wsdl/GetNetworkDefaultGateway", request, cancellationToken);
        }

        /// <summary>
        /// Operation sets the IPv4 gateway address(es) used as default setting on a device. 
        /// 
        /// If the device supports extension for IPv6, then it shall support to configure the IPv6 gateway address used as default setting through the SetNetworkDefaultGateway.
        /// </summary>
        public SetNetworkDefaultGatewayResponse SetNetworkDefaultGateway(SetNetworkDefaultGatewayRequest request, CancellationToken cancellationToken)
        {
            // Changing the default gateway can make the device unreachable from clients outside
            // its local network segment.
            return Execute<SetNetworkDefaultGatewayRequest, SetNetworkDefaultGatewayResponse>("http://www.onvif.org/ver10/device/wsdl/SetNetworkDefaultGateway", request, cancellationToken);
        }

        /// <summary>
        /// Operation gets the zeroconfiguration from the device. 
        /// 
        /// If the device supports Zeroconfiguration, it shall be possible to return the Zeroconfiguration setting through the GetZeroConfiguration command.
        /// </summary>
        public GetZeroConfigurationResponse GetZeroConfiguration(GetZeroConfigurationRequest request, CancellationToken cancellationToken)
        {
            // "ZeroConfiguration" is written as one word with a capital C in the action.
            return Execute<GetZeroConfigurationRequest, GetZeroConfigurationResponse>("http://www.onvif.org/ver10/device/wsdl/GetZeroConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Operation sets the zeroconfiguration on the device. 
        /// 
        /// If the device supports Zeroconfiguration, it shall be possible to set Zeroconfiguration settings through the SetZeroConfiguration command.
        /// </summary>
        public SetZeroConfigurationResponse SetZeroConfiguration(SetZeroConfigurationRequest request, CancellationToken cancellationToken)
        {
            // This call sends the zero configuration write and returns the device's reply as is.
            return Execute<SetZeroConfigurationRequest, SetZeroConfigurationResponse>("http://www.onvif.org/ver10/device/wsdl/SetZeroConfiguration", request, cancellationToken);
        }

        /// <summary>
        /// Operation gets the configured ip address filter from a device. 
        /// 
        /// If the device supports filtering, it shall be possible to get the filter configuration through the GetIPAddressFilter command.
        /// </summary>
        public GetIPAddressFilterResponse GetIPAddressFilter(GetIPAddressFilterRequest request, CancellationToken cancellationToken)
        {
            // "IPAddressFilter" starts with the capitals "IP" in this action and the three that
            // follow.
            return Execute<GetIPAddressFilterRequest, GetIPAddressFilterResponse>("http://www.onvif.org/ver10/device/wsdl/GetIPAddressFilter", request, cancellationToken);
        }

        /// <summary>
        /// Operation configures an IP address filter on a device. 
        /// 
        /// If the device supports filtering, it shall be possible to use this command to attach an IP address filter to the device. If the device supports IPv6 it shall also be possible to use this command to set black- or whitelist addresses of both types. If a device already supports an IP address filter the command shall replace it with the new one.
        /// </summary>
        public SetIPAddressFilterResponse SetIPAddressFilter(SetIPAddressFilterRequest request, CancellationToken cancellationToken)
        {
            // Per the summary, this replaces the whole filter, unlike AddIPAddressFilter below. A
            // filter that leaves out this client's own address can shut it out of the device.
            return Execute<SetIPAddressFilterRequest, SetIPAddressFilterResponse>("http://www.onvif.org/ver10/device/wsdl/SetIPAddressFilter", request, cancellationToken);
        }

        /// <summary>
        /// Operation adds an IP filter address to the device. 
        /// 
        /// If the device supports filtering, it shall be possible to use this command when an IP address filter device already exists, to extend it with new filter address. 
        /// If the device supports IPv6 it shall also be possible to use this command to add black- or whitelist addresses of both types.
        /// </summary>
        public AddIPAddressFilterResponse AddIPAddressFilter(AddIPAddressFilterRequest request, CancellationToken cancellationToken)
        {
            // Per the summary, this extends an existing filter instead of replacing it, so it
            // relies on a filter already being present on the device.
            return Execute<AddIPAddressFilterRequest, AddIPAddressFilterResponse>("http://www.onvif.org/ver10/device/wsdl/AddIPAddressFilter", request, cancellationToken);
        }

        /// <summary>
        /// Operation removes an IP filter address from the device. 
        /// 
        /// If the device supports filtering, it shall be possible to use this command when an IP address filter device already exists, to remove one or more filter address from it. 
        /// If the device is configured to allow when empty and last address is removed - the device allow all communication. 
        /// If the device supports IPv6 it shall also be possible to use this command to remove black- or whitelist addresses of both types.
        /// </summary>
        public RemoveIPAddressFilterResponse RemoveIPAddressFilter(RemoveIPAddressFilterRequest request, CancellationToken cancellationToken)
        {
            // Per the summary, removing the last address from a filter that allows when empty
            // opens the device to all communication.
            return Execute<RemoveIPAddressFilterRequest, RemoveIPAddressFilterResponse>("http://www.onvif.org/ver10/device/wsdl/RemoveIPAddressFilter", request, cancellationToken);
        }

        /// <summary>
        /// Operation gets the access policy configured on the device
        /// </summary>
        public GetAccessPolicyResponse GetAccessPolicy(GetAccessPolicyRequest request, CancellationToken cancellationToken)
        {
            // This call sends the access policy read and returns the device's reply as is.
            return Execute<GetAccessPolicyRequest, GetAccessPolicyResponse>("http://www.onvif.org/ver10/device/wsdl/GetAccessPolicy", request, cancellationToken);
        }

        /// <summary>
        /// Operation configures the device access policy table. 
        /// 
        /// If the device supports access policy table, it shall be possible to use this command when access to the device depends on the most recent received access policy information.
        /// </summary>
        public SetAccessPolicyResponse SetAccessPolicy(SetAccessPolicyRequest request, CancellationToken cancellationToken)
        {
            // Per the summary, access to the device depends on the most recent policy received, so
            // a policy sent here governs the calls that follow, including this client's own.
            return Execute<SetAccessPolicyRequest, SetAccessPolicyResponse>("http://www.onvif.org/ver10/device/wsdl/SetAccessPolicy", request, cancellationToken);
        }
#endregion

#region Input/Output

        /// <summary>
        /// Operation gets a list of relay outputs of a device
        /// </summary>
        public GetRelayOutputsResponse GetRelayOutputs(GetRelayOutputsRequest request, CancellationToken cancellationToken)
        {
            // The relay outputs listed in this reply are the ones that the two relay setters below
            // refer to.
            return Execute<GetRelayOutputsRequest, GetRelayOutputsResponse>("http://www.onvif.org/ver10/device/wsdl/GetRelayOutputs", request, cancellationToken);
        }

        /// <summary>
        /// Operation sets the settings for a relay output. 
        /// 
        /// If module contain relay and relay operation mode configurations are fixed the relay operation mode settings can be ignored. 
        /// This command has no limitations regarding how frequently the relay operation mode can be changed. However a device may contain an EEPROM etc that can only be changed a limited number of times. 
        /// Thus care should be taken with the usage of this command.
        /// </summary>
        public SetRelayOutputSettingsResponse SetRelayOutputSettings(SetRelayOutputSettingsRequest request, CancellationToken cancellationToken)
        {
            // Per the summary, some devices store these settings in memory that allows only a
            // limited number of writes. Repeated calls from a loop or a retry can wear that memory
            // out.
            return Execute<SetRelayOutputSettingsRequest, SetRelayOutputSettingsResponse>("http://www.onvif.org/ver10/device/wsdl/SetRelayOutputSettings", request, cancellationToken);
        }

        /// <summary>
        /// Operation sets the state of a relay output. Depending on the Mode settings the relay may go back to its idle state after a certain time. If monostable auto reset is set, the relay output will return to its idle state, if it is bistable the relay output will stay in this state until the state will be set again.
        /// 
        /// The logical state sets the state of the relay, according to the Idle State setting of the property of the relay output. This setting is inverted, in between, or the same as the physical state.
        /// </summary>
        public SetRelayOutputStateResponse SetRelayOutputState(SetRelayOutputStateRequest request, CancellationToken cancellationToken)
        {
            // The state sent here is logical, and how it maps to the physical contact depends on
            // the idle state set through SetRelayOutputSettings. The same request can therefore
            // drive different physical states on different outputs.
            return Execute<SetRelayOutputStateRequest, SetRelayOutputStateResponse>("http://www.onvif.org/ver10/device/wsdl/SetRelayOutputState", request, cancellationToken);
        }
#endregion

#region Device
        /// <summary>
        /// Operation sends an auxiliary command to the device
        /// </summary>
        public SendAuxiliaryCommandResponse SendAuxiliaryCommand(SendAuxiliaryCommandRequest request, CancellationToken cancellationToken)
        {
            // The content of the command is carried in the request contract. This client sends it
            // in the same way as every other operation.
            return Execute<SendAuxiliaryCommandRequest, SendAuxiliaryCommandResponse>("http://www.onvif.org/ver10/device/wsdl/SendAuxiliaryCommand", request, cancellationToken);
        }
#endregion

#region Network

        /// <summary>
        /// Operation returns the capabilities of the device service with respect to IEEE 802.11. The result is returned in a typed answer.
        /// </summary>
        public GetDot11CapabilitiesResponse GetDot11Capabilities(GetDot11CapabilitiesRequest request, CancellationToken cancellationToken)
        {
            // "Dot11" is the action spelling for IEEE 802.11 in this operation and the two below.
            return Execute<GetDot11CapabilitiesRequest, GetDot11CapabilitiesResponse>("http://www.onvif.org/ver10/device/wsdl/GetDot11Capabilities", request, cancellationToken);
        }

        /// <summary>
        /// Operation returns the status of an IEEE 802.11 network interface.
        /// </summary>
        public GetDot11StatusResponse GetDot11Status(GetDot11StatusRequest request, CancellationToken cancellationToken)
        {
            // The status refers to one wireless interface, which is chosen through the request.
            return Execute<GetDot11StatusRequest, GetDot11StatusResponse>("http://www.onvif.org/ver10/device/wsdl/GetDot11Status", request, cancellationToken);
        }

        /// <summary>
        /// Operation scans and lists all 802.11 networks around the device.
        /// </summary>
        public ScanAvailableDot11NetworksResponse ScanAvailableDot11Networks(ScanAvailableDot11NetworksRequest request, CancellationToken cancellationToken)
        {
            // A scan can take longer than a simple read. The cancellation token lets the caller
            // stop waiting for it.
            return Execute<ScanAvailableDot11NetworksRequest, ScanAvailableDot11NetworksResponse>("http://www.onvif.org/ver10/device/wsdl/ScanAvailableDot11Networks", request, cancellationToken);
        }

        /// <summary>
        /// Operation returns URI(s) from which System Log, Support Information or Backup file might be downloaded by using HTTP GET commands. Each functionality is optional and there may be no URI returned for a specific functionality.
        /// </summary>
        public GetSystemUrisResponse GetSystemUris(GetSystemUrisRequest request, CancellationToken cancellationToken)
        {
            // Per the summary, any of the returned URIs may be missing, so callers must handle an
            // absent log, support or backup URI.
            return Execute<GetSystemUrisRequest, GetSystemUrisResponse>("http://www.onvif.org/ver10/device/wsdl/GetSystemUris", request, cancellationToken);
        }

        /// <summary>
        /// Operation is used to prepare a device to receive a firmware file as streaming binary data via HTTP.
        /// </summary>
        public StartFirmwareUpgradeResponse StartFirmwareUpgrade(StartFirmwareUpgradeRequest request, CancellationToken cancellationToken)
        {
            // This call only prepares the device. The firmware itself is streamed over HTTP in a
            // separate step that this method does not perform.
            return Execute<StartFirmwareUpgradeRequest, StartFirmwareUpgradeResponse>("http://www.onvif.org/ver10/device/wsdl/StartFirmwareUpgrade", request, cancellationToken);
        }

        /// <summary>
        /// Operation is used to prepare a device to receive a backup file as streaming binary data via HTTP.
        /// </summary>
        public StartSystemRestoreResponse StartSystemRestore(StartSystemRestoreRequest request, CancellationToken cancellationToken)
        {
            // This call only prepares the device. The backup file is sent over HTTP afterwards,
            // and RestoreSystem below is then sent to finish the restore.
            return Execute<StartSystemRestoreRequest, StartSystemRestoreResponse>("http://www.onvif.org/ver10/device/wsdl/StartSystemRestore", request, cancellationToken);
        }
#endregion

#region Service

        /// <summary>
        /// Operation returns information about services on the device.
        /// </summary>
        public GetServicesResponse GetServices(GetServicesRequest request, CancellationToken cancellationToken)
        {
            // The reply lists the services on the device, and the other service clients are
            // addressed from those entries.
            return Execute<GetServicesRequest, GetServicesResponse>("http://www.onvif.org/ver10/device/wsdl/GetServices", request, cancellationToken);
        }

        /// <summary>
        /// Operation returns the capabilities of the device service. The result is returned in a typed answer.
        /// </summary>
        public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request, CancellationToken cancellationToken)
        {
            // GetCapabilities further below is a different operation with its own action, even
            // though the two summaries describe it the same way.
            return Execute<GetServiceCapabilitiesRequest, GetServiceCapabilitiesResponse>("http://www.onvif.org/ver10/device/wsdl/GetServiceCapabilities", request, cancellationToken);
        }
#endregion

#region Device
        #region GetDeviceInformation
        
        /// <summary>
        /// Gets the manufacturer, model, firmware version, and serial number of the device.
        /// </summary>
        public GetDeviceInformationResponse GetDeviceInformation(GetDeviceInformationRequest request, CancellationToken cancellationToken)
        {
            // Callers often use this as a first check that the device can be reached, since it
            // changes nothing on the device.
            return Execute<GetDeviceInformationRequest, GetDeviceInformationResponse>("http://www.onvif.org/ver10/device/wsdl/GetDeviceInformation", request, cancellationToken);
        }

        #endregion
        /// <summary>
        /// Operation sets the date and time settings of a device. 
        /// 
        /// In the case of manual daylight savings is configured, the time zone information is necessary to find out if daylight saving is on or off but it's not a complete representation of the time zone.
        /// </summary>
        public SetSystemDateAndTimeResponse SetSystemDateAndTime(SetSystemDateAndTimeRequest request, CancellationToken cancellationToken)
        {
            // Per the summary, when daylight saving is set manually the time zone sent here
            // decides whether daylight saving is on. A missing or wrong zone shifts the device
            // clock by the daylight saving offset.
            return Execute<SetSystemDateAndTimeRequest, SetSystemDateAndTimeResponse>("http://www.onvif.org/ver10/device/wsdl/SetSystemDateAndTime", request, cancellationToken);
        }

        /// <summary>
        /// Gets the device system date and time. 
        /// Returns the daylight saving setting, the manual system date and time (if available) or indication of NTP time (if available) and the system time zone.
        /// </summary>
        public GetSystemDateAndTimeResponse GetSystemDateAndTime(GetSystemDateAndTimeRequest request, CancellationToken cancellationToken)
        {
            // Some SOAP authentication schemes rely on the device clock, so the time reported here
            // helps explain authentication failures when it differs from this host's time.
            return Execute<GetSystemDateAndTimeRequest, GetSystemDateAndTimeResponse>("http://www.onvif.org/ver10/device/wsdl/GetSystemDateAndTime", request, cancellationToken);
        }

        /// <summary>
        /// This operation reloads the parameters to their factory default values. 
        /// 
        /// Depending on optional parameter, either a "Hard" or a "Soft" factory reset may be performed.
        /// </summary>
        public SetSystemFactoryDefaultResponse SetSystemFactoryDefault(SetSystemFactoryDefaultRequest request, CancellationToken cancellationToken)
        {
            // A reset to factory defaults can clear the network settings and user accounts that
            // this client depends on, so the device may not answer afterwards at the same address
            // or to the same credentials.
            return Execute<SetSystemFactoryDefaultRequest, SetSystemFactoryDefaultResponse>("http://www.onvif.org/ver10/device/wsdl/SetSystemFactoryDefault", request, cancellationToken);
        }

        /// <summary>
        /// Operation upgrade the firmware on the device.
        /// </summary>
        public UpgradeSystemFirmwareResponse UpgradeSystemFirmware(UpgradeSystemFirmwareRequest request, CancellationToken cancellationToken)
        {
            // This sends the firmware inside the SOAP request, unlike StartFirmwareUpgrade above,
            // so the whole image travels in a single request.
            return Execute<UpgradeSystemFirmwareRequest, UpgradeSystemFirmwareResponse>("http://www.onvif.org/ver10/device/wsdl/UpgradeSystemFirmware", request, cancellationToken);
        }

        /// <summary>
        /// Operation reboots the device
        /// </summary>
        public SystemRebootResponse SystemReboot(SystemRebootRequest request, CancellationToken cancellationToken)
        {
            // A reboot interrupts any call to the device that is still in progress, and the device
            // does not answer until it is back up.
            return Execute<SystemRebootRequest, SystemRebootResponse>("http://www.onvif.org/ver10/device/wsdl/SystemReboot", request, cancellationToken);
        }

        /// <summary>
        /// This operation is used after a system restore has been performed and all restore information has been uploaded via HTTP POST/PUT. Once all files and the backup dataset are uploaded, a notification shall be sent to the device indicating that the restore process has completed with the Notification service.
        /// </summary>
        public RestoreSystemResponse RestoreSystem(RestoreSystemRequest request, CancellationToken cancellationToken)
        {
            // Per the summary, this is sent only after every restore file has been uploaded.
            // Sending it earlier leaves the restore incomplete.
            return Execute<RestoreSystemRequest, RestoreSystemResponse>("http://www.onvif.org/ver10/device/wsdl/RestoreSystem", request, cancellationToken);
        }

        /// <summary>
        /// This operation retrieves a device backup file (ONVIF conform) which contains all or a subset of device configuration(s).
        /// If RestoreSystem is called with the retrieved file, the part of the configuration which were contained in the backup shall be restored without changing the not backed up parts (i.e. this operation is not intended for complete device configuration backups, it is intended for enlarging the interoperability by selecting user configurable parameters).
        /// </summary>
        public GetSystemBackupResponse GetSystemBackup(GetSystemBackupRequest request, CancellationToken cancellationToken)
        {
            // Per the summary, a later restore from this backup changes only the parts the backup
            // contains and leaves every other setting on the device as it was.
            return Execute<GetSystemBackupRequest, GetSystemBackupResponse>("http://www.onvif.org/ver10/device/wsdl/GetSystemBackup", request, cancellationToken);
        }

        /// <summary>
        /// This operation retrieves a system log from the device. The exact format of the system log is vendor specific.
        /// </summary>
        public GetSystemLogResponse GetSystemLog(GetSystemLogRequest request, CancellationToken cancellationToken)
        {
            // The log format is vendor specific, so the content of the reply cannot be parsed in
            // the same way across devices.
            return Execute<GetSystemLogRequest, GetSystemLogResponse>("http://www.onvif.org/ver10/device/wsdl/GetSystemLog", request, cancellationToken);
        }

        /// <summary>
        /// The SupportInformation is vendor specific and can be requested for diagnostic purpose
        /// </summary>
        public GetSystemSupportInformationResponse GetSystemSupportInformation(GetSystemSupportInformationRequest request, CancellationToken cancellationToken)
        {
            // The reply content is vendor specific and intended for diagnostics.
            return Execute<GetSystemSupportInformationRequest, GetSystemSupportInformationResponse>("http://www.onvif.org/ver10/device/wsdl/GetSystemSupportInformation", request, cancellationToken);
        }
#endregion
#region Discovery
        /// <summary>
        /// Operation requests the scope parameters of the device.
        /// </summary>
        public GetScopesResponse GetScopes(GetScopesRequest request, CancellationToken cancellationToken)
        {
            // Scopes are the values the device advertises during discovery.
            return Execute<GetScopesRequest, GetScopesResponse>("http://www.onvif.org/ver10/device/wsdl/GetScopes", request, cancellationToken);
        }

        /// <summary>
        /// Operation replaces the complete set of scope parameters. 
        /// </summary>
        public SetScopesResponse SetScopes(SetScopesRequest request, CancellationToken cancellationToken)
        {
            // Per the summary, this replaces the whole set of scopes, so any scope left out of the
            // request is no longer advertised.
            return Execute<SetScopesRequest, SetScopesResponse>("http://www.onvif.org/ver10/device/wsdl/SetScopes", request, cancellationToken);
        }

        /// <summary>
        /// Operation allows adding new configurable scope parameters. 
        /// </summary>
        public AddScopesResponse AddScopes(AddScopesRequest request, CancellationToken cancellationToken)
        {
            // Unlike SetScopes above, this adds to the configurable scopes and leaves the existing
            // ones in place.
            return Execute<AddScopesRequest, AddScopesResponse>("http://www.onvif.org/ver10/device/wsdl/AddScopes", request, cancellationToken);
        }

        /// <summary>
        /// Operation allows removing configurable scope parameters. 
        /// </summary>
        public RemoveScopesResponse RemoveScopes(RemoveScopesRequest request, CancellationToken cancellationToken)
        {
            // This removes only configurable scopes.
            return Execute<RemoveScopesRequest, RemoveScopesResponse>("http://www.onvif.org/ver10/device/wsdl/RemoveScopes", request, cancellationToken);
        }

        /// <summary>
        /// Operation gets the discovery mode of a device. 
        /// 
        /// When a device is in discoverable mode, it will answer to probe messages and therefore shall always disclose its presence and all of its
        /// scopes and XAddrs. When a device is in non-discoverable mode, it will not answer to probe messages.
        /// </summary>
        public GetDiscoveryModeResponse GetDiscoveryMode(GetDiscoveryModeRequest request, CancellationToken cancellationToken)
        {
            // This call sends the discovery mode read and returns the device's reply as is.
            return Execute<GetDiscoveryModeRequest, GetDiscoveryModeResponse>("http://www.onvif.org/ver10/device/wsdl/GetDiscoveryMode", request, cancellationToken);
        }

        /// <summary>
        /// Operation set the discovery mode of a device. 
        /// 
        /// When a device is in discoverable mode, it will answer to Probe messages and therefore shall always disclose its presence and all of its scopes and service addresses. 
        /// When a device is in non-discoverable mode, it will not answer to Probe messages.
        /// </summary>
        public SetDiscoveryModeResponse SetDiscoveryMode(SetDiscoveryModeRequest request, CancellationToken cancellationToken)
        {
            // Per the summary, a device set to non-discoverable no longer answers probe messages,
            // so it must then be reached by an address that is already known.
            return Execute<SetDiscoveryModeRequest, SetDiscoveryModeResponse>("http://www.onvif.org/ver10/device/wsdl/SetDiscoveryMode", request, cancellationToken);
        }

        /// <summary>
        /// Operation gets the Remote Discovery configuration of a device.
        /// </summary>
        public GetRemoteDiscoveryModeResponse GetRemoteDiscoveryMode(GetRemoteDiscoveryModeRequest request, CancellationToken cancellationToken)
        {
            // Remote discovery has its own actions, which are separate from the discovery mode
            // actions above.
            return Execute<GetRemoteDiscoveryModeRequest, GetRemoteDiscoveryModeResponse>("http://www.onvif.org/ver10/device/wsdl/GetRemoteDiscoveryMode", request, cancellationToken);
        }

        /// <summary>
        /// Operation sets the Remote Discovery mode of a device. This method is only available for DPWSonly devices.
        /// </summary>
        public SetRemoteDiscoveryModeResponse SetRemoteDiscoveryMode(SetRemoteDiscoveryModeRequest request, CancellationToken cancellationToken)
        {
            // Per the summary, this operation is available only on DPWS-only devices.
            return Execute<SetRemoteDiscoveryModeRequest, SetRemoteDiscoveryModeResponse>("http://www.onvif.org/ver10/device/wsdl/SetRemoteDiscoveryMode", request, cancellationToken);
        }
#endregion

#region Network
        /// <summary>
        /// Gets the device discovery proxies.
        /// </summary>
        public GetDPAddressesResponse GetDPAddresses(GetDPAddressesRequest request, CancellationToken cancellationToken)
        {
            // "DP" is written in capitals in this action and in the setter below.
            return Execute<GetDPAddressesRequest, GetDPAddressesResponse>("http://www.onvif.org/ver10/device/wsdl/GetDPAddresses", request, cancellationToken);
        }

        /// <summary>
        /// Sets the device discovery proxies.
        /// </summary>
        public SetDPAddressesResponse SetDPAddresses(SetDPAddressesRequest request, CancellationToken cancellationToken)
        {
            // The proxy addresses set here replace the ones the device uses for discovery.
            return Execute<SetDPAddressesRequest, SetDPAddressesResponse>("http://www.onvif.org/ver10/device/wsdl/SetDPAddresses", request, cancellationToken);
        }

        /// <summary>
        /// Operation returns the WS-addressing endpoint of the device service. 
        /// 
        /// Service could return a fixed value for the endpoint address, in this case, WS-Discovery must be supported too
        /// </summary>
        public GetEndpointReferenceResponse GetEndpointReference(GetEndpointReferenceRequest request, CancellationToken cancellationToken)
        {
            // Per the summary, a device may return a fixed address here, and in that case
            // WS-Discovery must be supported as well.
            return Execute<GetEndpointReferenceRequest, GetEndpointReferenceResponse>("http://www.onvif.org/ver10/device/wsdl/GetEndpointReference", request, cancellationToken);
        }
#endregion

#region Security

        /// <summary>
        /// Operation returns the configured username and password which can be used to remotely authenticate a user to the device. 
        /// 
        /// The password shall not be returned.
        /// </summary>
        public GetRemoteUserResponse GetRemoteUser(GetRemoteUserRequest request, CancellationToken cancellationToken)
        {
            // Per the summary, the password is not returned, so the reply cannot be written back
            // as is through SetRemoteUser.
            return Execute<GetRemoteUserRequest, GetRemoteUserResponse>("http://www.onvif.org/ver10/device/wsdl/GetRemoteUser", request, cancellationToken);
        }

        /// <summary>
        /// Operation configures the remote user to be used for device remote access.
        /// </summary>
        public SetRemoteUserResponse SetRemoteUser(SetRemoteUserRequest request, CancellationToken cancellationToken)
        {
            // The remote user set here is the one the device uses for remote access, not an
            // account in the user list.
            return Execute<SetRemoteUserRequest, SetRemoteUserResponse>("http://www.onvif.org/ver10/device/wsdl/SetRemoteUser", request, cancellationToken);
        }
        /// <summary>
        /// Operation returns a list of the registered users and their user level on the device.
        /// </summary>
        public GetUsersResponse GetUsers(GetUsersRequest request, CancellationToken cancellationToken)
        {
            // The reply lists each registered user together with that user's level.
            return Execute<GetUsersRequest, GetUsersResponse>("http://www.onvif.org/ver10/device/wsdl/GetUsers", request, cancellationToken);
        }

        /// <summary>
        /// Operation adds new device users to the device.
        /// </summary>
        public CreateUsersResponse CreateUsers(CreateUsersRequest request, CancellationToken cancellationToken)
        {
            // This call sends the request that adds the users and returns the device's reply as
            // is.
            return Execute<CreateUsersRequest, CreateUsersResponse>("http://www.onvif.org/ver10/device/wsdl/CreateUsers", request, cancellationToken);
        }

        /// <summary>
        /// Operation delete users on the device. 
        /// 
        /// The Username used by a client implementation could not be removed.
        /// </summary>
        public DeleteUsersResponse DeleteUsers(DeleteUsersRequest request, CancellationToken cancellationToken)
        {
            // Per the summary, the username a client is using cannot be removed, so a request that
            // includes this client's own user can fail.
            return Execute<DeleteUsersRequest, DeleteUsersResponse>("http://www.onvif.org/ver10/device/wsdl/DeleteUsers", request, cancellationToken);
        }

        /// <summary>
        /// Operation update the credentials for one or several users on the device.
        /// </summary>
        public SetUserResponse SetUser(SetUserRequest request, CancellationToken cancellationToken)
        {
            // The operation name is singular "SetUser", even though the summary allows several
            // users in one request. Changing this client's own password makes the credentials it
            // holds stale for the calls that follow.
            return Execute<SetUserRequest, SetUserResponse>("http://www.onvif.org/ver10/device/wsdl/SetUser", request, cancellationToken);
        }
#endregion

#region WSDL URL
        /// <summary>
        /// Operation returns the URLs from where the ONVIF compatible WSDLs can be downloaded. 
        /// 
        /// If this command is supported the device shall at least provide the URL of this site. 
        /// 
        /// Furthermore, the operation shall not require authentication and shall be invoked by HTTP GET.
        /// </summary>
        public GetWsdlUrlResponse GetWsdlUrl(GetWsdlUrlRequest request, CancellationToken cancellationToken)
        {
            // The action follows the same namespace pattern as all the other operations in this
            // class.
            return Execute<GetWsdlUrlRequest, GetWsdlUrlResponse>("http://www.onvif.org/ver10/device/wsdl/GetWsdlUrl", request, cancellationToken);
        }
#endregion      
#region Capabilities
        /// <summary>
        /// Operation returns the capabilities of the device service. 
        /// 
        /// The result is returned in a typed answer.
        /// </summary>
        public GetCapabilitiesResponse GetCapabilities(GetCapabilitiesRequest request, CancellationToken cancellationToken)
        {
            // This is the older, general capabilities operation and is separate from
            // GetServiceCapabilities above. Each has its own action.
            return Execute<GetCapabilitiesRequest, GetCapabilitiesResponse>("http://www.onvif.org/ver10/device/wsdl/GetCapabilities", request, cancellationToken);
        }
#endregion
#region Hostname
        /// <summary>
        /// Operation gets the device hostname
        /// </summary>
        public GetHostnameResponse GetHostname(GetHostnameRequest request, CancellationToken cancellationToken)
        {
            // This is the read paired with SetHostname above, and it uses the same "Hostname"
            // stem.
            return Execute<GetHostnameRequest, GetHostnameResponse>("http://www.onvif.org/ver10/device/wsdl/GetHostname", request, cancellationToken);
        }
#endregion
    }
}
