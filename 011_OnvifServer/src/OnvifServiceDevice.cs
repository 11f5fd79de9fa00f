/*
 * Answers ONVIF device-management SOAP requests for a server that publishes several ONVIF
 * services. Static builders pair each service's WSDL namespace with version 1.0. When a caller
 * asks for capabilities, a builder also serializes that service's capabilities object into a
 * Capabilities XmlElement through SoapHelper. GetServices calls the builders in a fixed order and
 * filters them by the public per-service Enabled flags. Besides those flags, the instance holds
 * one Config reference set by UpdateConfiguration. GetNetworkProtocols reads that reference with
 * null checks, while GetDeviceInformation dereferences it directly, so configuration must be
 * supplied before device information is requested; most other replies come from fixed values or
 * the host clock and time zone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace OnvifServer
{
    /// <summary>
    /// Serves the device service on top of the DeviceManagement.Device contract, which supplies the
    /// operation signatures and request/response wrapper types. The [return: MessageParameter]
    /// attributes from System.ServiceModel set the XML element name under which each reply value is
    /// written on the wire.
    /// </summary>
    class OnvifServiceDevice : DeviceManagement.Device 
    {
        /// <summary>
        /// Relative endpoint paths, one per ONVIF service, all shaped /onvif/&lt;name&gt;_service/
        /// with a leading and trailing slash. Being static readonly, they are fixed for the process
        /// and shared by every instance.
        /// </summary>
        public static readonly string DeviceServicePath = "/onvif/device_service/"; 
        public static readonly string DeviceServiceIOPath = "/onvif/deviceio_service/"; 
        public static readonly string Media1ServicePath = "/onvif/media_service/"; 
        public static readonly string Media2ServicePath = "/onvif/media2_service/";
        public static readonly string EventServicePath = "/onvif/event_service/";
        public static readonly string ImagingServicePath = "/onvif/imaging_service/";
        public static readonly string RecordingServicePath = "/onvif/recording_service/";
        public static readonly string SearchServicePath = "/onvif/search_service/";
        public static readonly string ReplayServicePath = "/onvif/replay_service/";

        /// <summary>
        /// WSDL namespaces identifying each service. Each builder puts one into Service.Namespace
        /// and uses the same value as the XML namespace of the serialized Capabilities element, so
        /// a service entry and its capabilities always agree. Media2 and Imaging use a ver20
        /// segment; the rest use ver10.
        /// </summary>
        public static readonly string DeviceNamespace = "http://www.onvif.org/ver10/device/wsdl";
        public static readonly string DeviceIoNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl";
        public static readonly string Media1Namespace = "http://www.onvif.org/ver10/media/wsdl";
        public static readonly string Media2Namespace = "http://www.onvif.org/ver20/media/wsdl";
        public static readonly string EventsNamespace = "http://www.onvif.org/ver10/events/wsdl";
        public static readonly string ImagingNamespace = "http://www.onvif.org/ver20/imaging/wsdl";
        public static readonly string RecordingNamespace = "http://www.onvif.org/ver10/recording/wsdl";
        public static readonly string SearchNamespace = "http://www.onvif.org/ver10/search/wsdl";
        public static readonly string ReplayNamespace = "http://www.onvif.org/ver10/replay/wsdl";

        /// <summary>
        /// Per-service switches that GetServices reads on every call. Because they are public
        /// mutable fields, changing one alters the next GetServices reply. With these defaults
        /// seven are on and Imaging is off, so the list has eight entries once the always-present
        /// device service is counted.
        /// </summary>
        public bool DeviceIoEnabled = true;
        public bool Media1Enabled = true;
        public bool Media2Enabled = true;
        public bool EventsEnabled = true;
        public bool ImagingEnabled = false;
        public bool RecordingEnabled = true;
        public bool SearchEnabled = true;
        public bool ReplayEnabled = true;

        /// <summary>
        /// Assigned only by UpdateConfiguration and replaced as a whole reference. It is null until
        /// that first call, which GetNetworkProtocols tolerates and GetDeviceInformation does not.
        /// </summary>
        Config _config;

        /// <summary>
        /// Builds a new DeviceServiceCapabilities on each call. It backs both
        /// GetServiceCapabilities and the device entry of GetServices, so both replies report the
        /// same network, system and security flags. Every value-type flag is paired with its
        /// Specified member set to true. Under the XmlSerializer convention a false Specified omits
        /// the element, so without these lines the false values would be missing from the XML
        /// rather than stated.
        /// </summary>
        private static DeviceManagement.DeviceServiceCapabilities CreateDeviceServiceCapabilities()
        {
            DeviceManagement.DeviceServiceCapabilities capabilities = new DeviceManagement.DeviceServiceCapabilities();
            // Network section: DHCPv6, IPv6, dynamic DNS, zero configuration and 802.11
            // configuration are reported false and NTP is given as zero. Each is marked Specified
            // so it is written out explicitly.
            capabilities.Network = new DeviceManagement.NetworkCapabilities()
            {
                DHCPv6 = false,
                DHCPv6Specified = true,
                NTP = 0x00,
                NTPSpecified = true,
                IPVersion6 = false,
                IPVersion6Specified = true,
                DynDNS = false,
                DynDNSSpecified = true,
                ZeroConfiguration = false,
                ZeroConfigurationSpecified = true,
                Dot11Configuration = false,
                Dot11ConfigurationSpecified = true
            };
            // System section: discovery is declared unsupported through DiscoveryNotSupported,
            // matching GetDiscoveryMode returning NonDiscoverable. Network and user configuration
            // are also flagged as not supported. Backup, firmware, logging, support information
            // and storage are all false, with zero geolocation entries.
            capabilities.System = new DeviceManagement.SystemCapabilities()
            {
                DiscoveryResolve = false,
                DiscoveryResolveSpecified = true,
                DiscoveryBye = false,
                DiscoveryByeSpecified = true,
                DiscoveryNotSupported = true,
                DiscoveryNotSupportedSpecified = true,
                RemoteDiscovery = false,
                RemoteDiscoverySpecified = true,
                SystemBackup = false,
                SystemBackupSpecified = true,
                FirmwareUpgrade = false,
                FirmwareUpgradeSpecified = true,
                SystemLogging = false,
                SystemLoggingSpecified = true,
                HttpSystemBackup = false,
                HttpSystemBackupSpecified = true,
                HttpFirmwareUpgrade = false,
                HttpFirmwareUpgradeSpecified = true,
                HttpSystemLogging = false,
                HttpSystemLoggingSpecified = true,
                HttpSupportInformation = false,
                HttpSupportInformationSpecified = true,
                StorageConfiguration = false,
                StorageConfigurationSpecified = true,
                GeoLocationEntries = 0,
                GeoLocationEntriesSpecified = true,
                NetworkConfigNotSupported = true,
                NetworkConfigNotSupportedSpecified = true,
                UserConfigNotSupported = true,
                UserConfigNotSupportedSpecified = true
            };
            // Security section: HTTP digest is advertised and WS-UsernameToken is not.
            // HashingAlgorithms is a string array with a single entry; as a reference type it has
            // no Specified partner.
            capabilities.Security = new DeviceManagement.SecurityCapabilities()
            {
                HttpDigest = true,
                HttpDigestSpecified = true,
                UsernameToken = false,
                UsernameTokenSpecified = true,
                HashingAlgorithms = new string[] { "MD5" }
            };

            // The caller receives a new object each time, so changing the returned capabilities
            // does not affect later replies.
            return capabilities;
        }

        /// <summary>
        /// Returns the device service entry. When includeCapability is true, the object from
        /// CreateDeviceServiceCapabilities is turned into an XmlElement named Capabilities in
        /// DeviceNamespace and stored on the entry. When it is false, Capabilities is left unset
        /// and the entry carries only namespace and version.
        /// </summary>
        public static DeviceManagement.Service CreateDeviceService(bool includeCapability)
        {
            DeviceManagement.Service service = new DeviceManagement.Service();
            service.Namespace = DeviceNamespace;
            service.Version = new DeviceManagement.OnvifVersion();
            // Every builder reports Major 1 and Minor 0, so clients see version 1.0 for each
            // service listed by GetServices.
            service.Version.Major = 1;
            service.Version.Minor = 0;

            if(includeCapability)
            {
                DeviceManagement.DeviceServiceCapabilities deviceCapabilities = CreateDeviceServiceCapabilities();
                // The element name and namespace passed here decide how the capabilities appear
                // inside the GetServices reply, so the namespace must stay the same as the one set
                // on service.Namespace above.
                service.Capabilities = SoapHelper.SerializeObjectToXmlElement(deviceCapabilities, "Capabilities", DeviceNamespace);
            }

            return service;
        }

        /// <summary>
        /// Media2 entry, following the device builder's pattern. Capabilities come from
        /// OnvifServiceMedia2.GetCapabilities2 and are wrapped in an element in the ver20 media
        /// namespace.
        /// </summary>
        public static DeviceManagement.Service CreateMedia2Service(bool includeCapability)
        {
            DeviceManagement.Service service = new DeviceManagement.Service();
            service.Namespace = Media2Namespace;
            service.Version = new DeviceManagement.OnvifVersion();
            service.Version.Major = 1;
            service.Version.Minor = 0;

            if (includeCapability)
            {
                var capabilities = OnvifServiceMedia2.GetCapabilities2();
                service.Capabilities = SoapHelper.SerializeObjectToXmlElement(capabilities, "Capabilities", Media2Namespace);
            }
            return service;
        }

        /// <summary>
        /// Media1 entry. OnvifServiceMedia.GetCapabilities supplies the object, which is serialized
        /// under the ver10 media namespace; with includeCapability false, only namespace and
        /// version are set.
        /// </summary>
        public static DeviceManagement.Service CreateMedia1Service(bool includeCapability)
        {
            DeviceManagement.Service service = new DeviceManagement.Service();
            service.Namespace = Media1Namespace;
            service.Version = new DeviceManagement.OnvifVersion();
            service.Version.Major = 1;
            service.Version.Minor = 0;
            
            if (includeCapability)
            {
                var capabilities = OnvifServiceMedia.GetCapabilities();
                service.Capabilities = SoapHelper.SerializeObjectToXmlElement(capabilities, "Capabilities", Media1Namespace);
            }
            return service;
        }

        /// <summary>
        /// Events entry. OnvifServiceEvents.GetCapabilities also feeds the Events section of
        /// GetCapabilities, so both replies describe the event service from the same source.
        /// </summary>
        public static DeviceManagement.Service CreateEventsService(bool includeCapability)
        {
            DeviceManagement.Service service = new DeviceManagement.Service();
            service.Namespace = EventsNamespace;
            service.Version = new DeviceManagement.OnvifVersion();
            service.Version.Major = 1;
            service.Version.Minor = 0;
            
            if (includeCapability)
            {
                var capabilities = OnvifServiceEvents.GetCapabilities();
                service.Capabilities = SoapHelper.SerializeObjectToXmlElement(capabilities, "Capabilities", EventsNamespace);
            }
            return service;
        }

        /// <summary>
        /// DeviceIO entry: namespace and version 1.0 only. includeCapability does not change the
        /// result, so GetServices never attaches a Capabilities element for this service.
        /// </summary>
        public static DeviceManagement.Service CreateDeviceIoService(bool includeCapability)
        {
            DeviceManagement.Service service = new DeviceManagement.Service();
            service.Namespace = DeviceIoNamespace;
            service.Version = new DeviceManagement.OnvifVersion();
            service.Version.Major = 1;
            service.Version.Minor = 0;
            
            return service;
        }

        /// <summary>
        /// Imaging entry, also namespace and version only whatever includeCapability is.
        /// GetServices adds it only when ImagingEnabled is true, and that flag is off by default.
        /// </summary>
        public static DeviceManagement.Service CreateImagingService(bool includeCapability)
        {
            DeviceManagement.Service service = new DeviceManagement.Service();
            service.Namespace = ImagingNamespace;
            service.Version = new DeviceManagement.OnvifVersion();
            service.Version.Major = 1;
            service.Version.Minor = 0;
            
            return service;
        }

        /// <summary>
        /// Recording entry. When requested, capabilities from OnvifServiceRecording.GetCapabilities
        /// are serialized under RecordingNamespace.
        /// </summary>
        public static DeviceManagement.Service CreateRecordingService(bool includeCapability)
        {
            DeviceManagement.Service service = new DeviceManagement.Service();
            service.Namespace = RecordingNamespace;
            service.Version = new DeviceManagement.OnvifVersion();
            service.Version.Major = 1;
            service.Version.Minor = 0;
            if (includeCapability)
            {
                var capabilities = OnvifServiceRecording.GetCapabilities();
                service.Capabilities = SoapHelper.SerializeObjectToXmlElement(capabilities, "Capabilities", RecordingNamespace);
            }
            return service;
        }

        /// <summary>
        /// Search entry. When requested, capabilities from OnvifServiceSearch.GetCapabilities are
        /// serialized under SearchNamespace.
        /// </summary>
        public static DeviceManagement.Service CreateSearchService(bool includeCapability)
        {
            DeviceManagement.Service service = new DeviceManagement.Service();
            service.Namespace = SearchNamespace;
            service.Version = new DeviceManagement.OnvifVersion();
            service.Version.Major = 1;
            service.Version.Minor = 0;
            if (includeCapability)
            {
                var capabilities = OnvifServiceSearch.GetCapabilities();
                service.Capabilities = SoapHelper.SerializeObjectToXmlElement(capabilities, "Capabilities", SearchNamespace);
            }
            return service;
        }

        /// <summary>
        /// Replay entry. When requested, capabilities from OnvifServiceReplay.GetCapabilities are
        /// serialized under ReplayNamespace.
        /// </summary>
        public static DeviceManagement.Service CreateReplayService(bool includeCapability)
        {
            DeviceManagement.Service service = new DeviceManagement.Service();
            service.Namespace = ReplayNamespace;
            service.Version = new DeviceManagement.OnvifVersion();
            service.Version.Major = 1;
            service.Version.Minor = 0;
            if (includeCapability)
            {
                var capabilities = OnvifServiceReplay.GetCapabilities();
                service.Capabilities = SoapHelper.SerializeObjectToXmlElement(capabilities, "Capabilities", ReplayNamespace);
            }
            return service;
        }

        /// <summary>
        /// Stores the configuration reference used by later requests. Only the reference is kept,
        /// so later changes to the same Config object are seen by subsequent calls, and passing a
        /// different object takes effect on the next read.
        /// </summary>
        public void UpdateConfiguration(Config config)
        {
            _config = config;
        }

        public DeviceManagement.AddScopesResponse AddScopes(DeviceManagement.AddScopesRequest request)
        {
            throw new NotImplementedException();
        }

        [return: MessageParameter(Name = "NvtCertificate")]
        public DeviceManagement.CreateCertificateResponse CreateCertificate(DeviceManagement.CreateCertificateRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.CreateUsersResponse CreateUsers(DeviceManagement.CreateUsersRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.DeleteCertificatesResponse DeleteCertificates(DeviceManagement.DeleteCertificatesRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.DeleteDot1XConfigurationResponse DeleteDot1XConfiguration(DeviceManagement.DeleteDot1XConfigurationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.DeleteGeoLocationResponse DeleteGeoLocation(DeviceManagement.DeleteGeoLocationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.DeleteUsersResponse DeleteUsers(DeviceManagement.DeleteUsersRequest request)
        {
            throw new NotImplementedException();
        }

        [return: MessageParameter(Name = "CACertificate")]
        public DeviceManagement.GetCACertificatesResponse GetCACertificates(DeviceManagement.GetCACertificatesRequest request)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Answers the older GetCapabilities call by filling only the Device, Media and Events
        /// sections; every other section of the response stays null. A null or empty Category
        /// array, or one containing All, selects all three. Otherwise each section is built only if
        /// its category is listed: for Category = [Media, Events], device stays null while media
        /// and events are filled.
        /// </summary>
        public DeviceManagement.GetCapabilitiesResponse GetCapabilities(DeviceManagement.GetCapabilitiesRequest request)
        {
            DeviceManagement.DeviceCapabilities device = null;
            DeviceManagement.MediaCapabilities media = null;
            DeviceManagement.EventCapabilities events = null;

            // The null test comes first so that Contains and Length never run on a null array;
            // Contains here is the LINQ extension over the array. For an empty array, Contains
            // returns false and the Length test then returns true, so empty behaves like All.
            bool hasAll = (request.Category == null || request.Category.Contains(DeviceManagement.CapabilityCategory.All) || request.Category.Length == 0);

            if (hasAll || request.Category.Contains(DeviceManagement.CapabilityCategory.Device))
            {
                // The Device section reports only DynDNS as false; no other member of the
                // NetworkCapabilities1 object is assigned.
                device = new DeviceManagement.DeviceCapabilities();
                device.Network = new DeviceManagement.NetworkCapabilities1() 
                {
                    DynDNS = false
                };
            }
            if (hasAll || request.Category.Contains(DeviceManagement.CapabilityCategory.Media))
            {
                media = new DeviceManagement.MediaCapabilities();
                // Media section: RTP multicast, RTP over RTSP over TCP and RTP over TCP are all
                // reported as supported. Each has its Specified flag set so the true values are
                // serialized.
                media.StreamingCapabilities = new DeviceManagement.RealTimeStreamingCapabilities()
                {
                    RTPMulticast = true,
                    RTPMulticastSpecified = true,
                    RTP_RTSP_TCP = true,
                    RTP_RTSP_TCPSpecified = true,
                    RTP_TCP = true,
                    RTP_TCPSpecified = true
                };
            }
            if (hasAll || request.Category.Contains(DeviceManagement.CapabilityCategory.Events))
            {
                // The two WS flags are copied straight from the event service's capabilities, so
                // they track that service. WSPullPointSupport is derived instead: MaxPullPoints of
                // 10 gives true, and 0 gives false.
                var caps = OnvifServiceEvents.GetCapabilities();
                events = new DeviceManagement.EventCapabilities()
                {
                    WSPausableSubscriptionManagerInterfaceSupport = caps.WSPausableSubscriptionManagerInterfaceSupport,
                    WSSubscriptionPolicySupport = caps.WSSubscriptionPolicySupport,
                    WSPullPointSupport = caps.MaxPullPoints > 0
                };
            }
            // Sections not selected above are passed as null, so the response carries only the
            // requested parts.
            return new DeviceManagement.GetCapabilitiesResponse(new DeviceManagement.Capabilities()
            {
                Device = device,
                Media = media,
                Events = events
            });
        }

        [return: MessageParameter(Name = "CertificateInformation")]
        public DeviceManagement.GetCertificateInformationResponse GetCertificateInformation(DeviceManagement.GetCertificateInformationRequest request)
        {
            throw new NotImplementedException();
        }

        [return: MessageParameter(Name = "NvtCertificate")]
        public DeviceManagement.GetCertificatesResponse GetCertificates(DeviceManagement.GetCertificatesRequest request)
        {
            throw new NotImplementedException();
        }

        [return: MessageParameter(Name = "CertificateStatus")]
        public DeviceManagement.GetCertificatesStatusResponse GetCertificatesStatus(DeviceManagement.GetCertificatesStatusRequest request)
        {
            throw new NotImplementedException();
        }

        [return: MessageParameter(Name = "Capabilities")]
        public DeviceManagement.GetDot11CapabilitiesResponse GetDot11Capabilities(DeviceManagement.GetDot11CapabilitiesRequest request)
        {
            throw new NotImplementedException();
        }

        [return: MessageParameter(Name = "Dot1XConfiguration")]
        public DeviceManagement.GetDot1XConfigurationsResponse GetDot1XConfigurations(DeviceManagement.GetDot1XConfigurationsRequest request)
        {
            throw new NotImplementedException();
        }

        [return: MessageParameter(Name = "DPAddress")]
        public DeviceManagement.GetDPAddressesResponse GetDPAddresses(DeviceManagement.GetDPAddressesRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetEndpointReferenceResponse GetEndpointReference(DeviceManagement.GetEndpointReferenceRequest request)
        {
            throw new NotImplementedException();
        }

        [return: MessageParameter(Name = "Location")]
        public DeviceManagement.GetGeoLocationResponse GetGeoLocation(DeviceManagement.GetGeoLocationRequest request)
        {
            throw new NotImplementedException();
        }

        [return: MessageParameter(Name = "NetworkInterfaces")]
        public DeviceManagement.GetNetworkInterfacesResponse GetNetworkInterfaces(DeviceManagement.GetNetworkInterfacesRequest request)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reports one RTSP entry per configured stream port; the return attribute names the wire
        /// element NetworkProtocols.
        /// </summary>
        [return: MessageParameter(Name = "NetworkProtocols")]
        public DeviceManagement.GetNetworkProtocolsResponse GetNetworkProtocols(DeviceManagement.GetNetworkProtocolsRequest request)
        {
            // Reads the field once into a local, so the null checks and the loop all use the same
            // Config object even if UpdateConfiguration replaces the field during the call.
            Config config = _config;

            var result = new List<DeviceManagement.NetworkProtocol>();
            // A missing config, ServerConfiguration or Channels list yields an empty result
            // instead of an exception.
            if (config?.ServerConfiguration?.Channels != null)
            {
                foreach (var channel in config.ServerConfiguration.Channels)
                {
                    // Only positive ports are reported; a port of 0 or below means that stream is
                    // skipped. Example: channels (main 554, sub 0) and (main 8554, sub 8555) give
                    // three RTSP entries, 554, 8554 and 8555, in channel order with main before
                    // sub.
                    if(channel.MainStreamRtspPort > 0)
                    {
                        var protocol = new DeviceManagement.NetworkProtocol();
                        protocol.Name = DeviceManagement.NetworkProtocolType.RTSP;
                        protocol.Enabled = true;
                        protocol.Port = new int[] { channel.MainStreamRtspPort };
                        result.Add(protocol);
                    }
                    // Each port becomes its own NetworkProtocol with a one-element Port array
                    // rather than being merged into one RTSP entry. As a result, the same port
                    // configured on two channels appears twice.
                    if (channel.SubStreamRtspPort > 0)
                    {
                        var protocol = new DeviceManagement.NetworkProtocol();
                        protocol.Name = DeviceManagement.NetworkProtocolType.RTSP;
                        protocol.Enabled = true;
                        protocol.Port = new int[] { channel.SubStreamRtspPort };
                        result.Add(protocol);
                    }
                }
            }
            // ToArray always yields an array, so a configuration without usable ports produces a
            // zero-length array, not null.
            return new DeviceManagement.GetNetworkProtocolsResponse(result.ToArray());
        }

        [return: MessageParameter(Name = "Pkcs10Request")]
        public DeviceManagement.GetPkcs10RequestResponse GetPkcs10Request(DeviceManagement.GetPkcs10RequestRequest request)
        {
            throw new NotImplementedException();
        }

        [return: MessageParameter(Name = "RelayOutputs")]
        public DeviceManagement.GetRelayOutputsResponse GetRelayOutputs(DeviceManagement.GetRelayOutputsRequest request)
        {
            throw new NotImplementedException();
        }

        [return: MessageParameter(Name = "Scopes")]
        public DeviceManagement.GetScopesResponse GetScopes(DeviceManagement.GetScopesRequest request)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Builds the service list in a fixed order: the device service first, then Media1, Events,
        /// DeviceIO, Media2, Replay, Search, Recording and Imaging, each only if its Enabled field
        /// is true. request.IncludeCapability is passed unchanged to every builder. With default
        /// flags and IncludeCapability false, this yields eight entries carrying only namespace and
        /// version.
        /// </summary>
        [return: MessageParameter(Name = "Service")]
        public DeviceManagement.GetServicesResponse GetServices(DeviceManagement.GetServicesRequest request)
        {
            var services = new List<DeviceManagement.Service>();
            // The device service is added regardless of any flag, so the list always has at least
            // one entry.
            services.Add(CreateDeviceService(request.IncludeCapability));
            if (Media1Enabled)
            {
                services.Add(CreateMedia1Service(request.IncludeCapability));
            }
            if (EventsEnabled)
            {
                services.Add(CreateEventsService(request.IncludeCapability));
            }
            if (DeviceIoEnabled)
            {
                services.Add(CreateDeviceIoService(request.IncludeCapability));
            }
            if (Media2Enabled)
            {
                services.Add(CreateMedia2Service(request.IncludeCapability));
            }
            if (ReplayEnabled)
            {
                services.Add(CreateReplayService(request.IncludeCapability));
            }
            if (SearchEnabled)
            {
                services.Add(CreateSearchService(request.IncludeCapability));
            }
            if (RecordingEnabled)
            {
                services.Add(CreateRecordingService(request.IncludeCapability));
            }
            // Imaging is checked last; with its default of false, the list stops at Recording.
            if (ImagingEnabled)
            {
                services.Add(CreateImagingService(request.IncludeCapability));
            }
            // Each array element is written under the name Service, as set by the return
            // attribute.
            return new DeviceManagement.GetServicesResponse(services.ToArray());
        }

        [return: MessageParameter(Name = "StorageConfigurations")]
        public DeviceManagement.GetStorageConfigurationsResponse GetStorageConfigurations(DeviceManagement.GetStorageConfigurationsRequest request)
        {
            throw new NotImplementedException();
        }

        [return: MessageParameter(Name = "BackupFiles")]
        public DeviceManagement.GetSystemBackupResponse GetSystemBackup(DeviceManagement.GetSystemBackupRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetSystemUrisResponse GetSystemUris(DeviceManagement.GetSystemUrisRequest request)
        {
            throw new NotImplementedException();
        }

        [return: MessageParameter(Name = "User")]
        public DeviceManagement.GetUsersResponse GetUsers(DeviceManagement.GetUsersRequest request)
        {
            throw new NotImplementedException();
        }

        [return: MessageParameter(Name = "WsdlUrl")]
        public DeviceManagement.GetWsdlUrlResponse GetWsdlUrl(DeviceManagement.GetWsdlUrlRequest request)
        {
            // Returns one fixed URL string and ignores the request.
            return new DeviceManagement.GetWsdlUrlResponse("https://www.onvif.org/");
        }

        public DeviceManagement.LoadCACertificatesResponse LoadCACertificates(DeviceManagement.LoadCACertificatesRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.LoadCertificatesResponse LoadCertificates(DeviceManagement.LoadCertificatesRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.LoadCertificateWithPrivateKeyResponse LoadCertificateWithPrivateKey(DeviceManagement.LoadCertificateWithPrivateKeyRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.RemoveScopesResponse RemoveScopes(DeviceManagement.RemoveScopesRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.RestoreSystemResponse RestoreSystem(DeviceManagement.RestoreSystemRequest request)
        {
            throw new NotImplementedException();
        }

        [return: MessageParameter(Name = "Networks")]
        public DeviceManagement.ScanAvailableDot11NetworksResponse ScanAvailableDot11Networks(DeviceManagement.ScanAvailableDot11NetworksRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetDNSResponse SetDNS(DeviceManagement.SetDNSRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetDPAddressesResponse SetDPAddresses(DeviceManagement.SetDPAddressesRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetDynamicDNSResponse SetDynamicDNS(DeviceManagement.SetDynamicDNSRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetGeoLocationResponse SetGeoLocation(DeviceManagement.SetGeoLocationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetHostnameResponse SetHostname(DeviceManagement.SetHostnameRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetNetworkDefaultGatewayResponse SetNetworkDefaultGateway(DeviceManagement.SetNetworkDefaultGatewayRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetNetworkProtocolsResponse SetNetworkProtocols(DeviceManagement.SetNetworkProtocolsRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetNTPResponse SetNTP(DeviceManagement.SetNTPRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetScopesResponse SetScopes(DeviceManagement.SetScopesRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetUserResponse SetUser(DeviceManagement.SetUserRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.StartFirmwareUpgradeResponse StartFirmwareUpgrade(DeviceManagement.StartFirmwareUpgradeRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.StartSystemRestoreResponse StartSystemRestore(DeviceManagement.StartSystemRestoreRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetServiceCapabilitiesResponse GetServiceCapabilities(DeviceManagement.GetServiceCapabilitiesRequest request)
        {
            // Builds a new capabilities object on each call. It is identical to the one embedded
            // in the device entry of GetServices when IncludeCapability is true.
            return new DeviceManagement.GetServiceCapabilitiesResponse(CreateDeviceServiceCapabilities());
        }

        public DeviceManagement.GetDeviceInformationResponse GetDeviceInformation(DeviceManagement.GetDeviceInformationRequest request)
        {
            // Copies the five identity fields from the configured DeviceInformation. Unlike
            // GetNetworkProtocols, there are no null checks here: _config, its ServerConfiguration
            // and DeviceInformation must all be set through UpdateConfiguration before this runs,
            // or the call throws NullReferenceException.
            DeviceInformation deviceInformation = _config.ServerConfiguration.DeviceInformation;

            DeviceManagement.GetDeviceInformationResponse response = new DeviceManagement.GetDeviceInformationResponse() 
            {
                Manufacturer = deviceInformation.Manufacturer,
                Model = deviceInformation.Model,
                FirmwareVersion = deviceInformation.FirmwareVersion,
                SerialNumber = deviceInformation.SerialNumber,
                HardwareId = deviceInformation.HardwareId
            };
            return response;
        }

        public DeviceManagement.SetSystemDateAndTimeResponse SetSystemDateAndTime(DeviceManagement.SetSystemDateAndTimeRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetSystemDateAndTimeResponse GetSystemDateAndTime(DeviceManagement.GetSystemDateAndTimeRequest request)
        {
            // Reports the host clock and local time zone with DateTimeType fixed to Manual. A
            // single UtcNow reading feeds every field, so the date, time and daylight-saving flag
            // all describe the same instant, even across midnight or a DST switch.
            DateTime utcDateTime = DateTime.UtcNow;
            // DaylightSavings asks whether the local zone observes DST at that UTC instant;
            // TimeZoneInfo converts the UTC value to local time before testing.
            DeviceManagement.SystemDateTime configDateTime = new DeviceManagement.SystemDateTime()
            {
                DateTimeType = DeviceManagement.SetDateTimeType.Manual,
                DaylightSavings = TimeZoneInfo.Local.IsDaylightSavingTime(utcDateTime),
                TimeZone = new DeviceManagement.TimeZone()
            };
                // TZ is the POSIX time zone string for the local zone, built by the
                // TimeZoneConverter library for the current UTC year so that year's
                // daylight-saving rules are used.
                configDateTime.TimeZone.TZ = TimeZoneConverter.Posix.PosixTimeZone.FromTimeZoneInfo(TimeZoneInfo.Local, utcDateTime.Date.Year);
                configDateTime.UTCDateTime = new DeviceManagement.DateTime() 
                {
                    Date = new DeviceManagement.Date(),
                    Time = new DeviceManagement.Time()
                };
                // Date parts come from the UTC reading, not local time, so near midnight the day
                // can differ from the host's local date.
                configDateTime.UTCDateTime.Date.Year = utcDateTime.Year;
                configDateTime.UTCDateTime.Date.Month = utcDateTime.Month;
                configDateTime.UTCDateTime.Date.Day = utcDateTime.Day;

                // Only whole seconds are sent: 14:05:09.750 UTC gives Hour 14, Minute 5 and Second
                // 9, and the fraction is dropped.
                configDateTime.UTCDateTime.Time.Hour = utcDateTime.Hour;
                configDateTime.UTCDateTime.Time.Minute = utcDateTime.Minute;
                configDateTime.UTCDateTime.Time.Second = utcDateTime.Second;

            return new DeviceManagement.GetSystemDateAndTimeResponse(configDateTime);
        }

        public DeviceManagement.SetSystemFactoryDefaultResponse SetSystemFactoryDefault(DeviceManagement.SetSystemFactoryDefaultRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.UpgradeSystemFirmwareResponse UpgradeSystemFirmware(DeviceManagement.UpgradeSystemFirmwareRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SystemRebootResponse SystemReboot(DeviceManagement.SystemRebootRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetSystemLogResponse GetSystemLog(DeviceManagement.GetSystemLogRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetSystemSupportInformationResponse GetSystemSupportInformation(DeviceManagement.GetSystemSupportInformationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetDiscoveryModeResponse GetDiscoveryMode(DeviceManagement.GetDiscoveryModeRequest request)
        {
            // Always reports NonDiscoverable, which matches DiscoveryNotSupported being true in
            // CreateDeviceServiceCapabilities.
            return new DeviceManagement.GetDiscoveryModeResponse(DeviceManagement.DiscoveryMode.NonDiscoverable);
        }

        public DeviceManagement.SetDiscoveryModeResponse SetDiscoveryMode(DeviceManagement.SetDiscoveryModeRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetRemoteDiscoveryModeResponse GetRemoteDiscoveryMode(DeviceManagement.GetRemoteDiscoveryModeRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetRemoteDiscoveryModeResponse SetRemoteDiscoveryMode(DeviceManagement.SetRemoteDiscoveryModeRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetRemoteUserResponse GetRemoteUser(DeviceManagement.GetRemoteUserRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetRemoteUserResponse SetRemoteUser(DeviceManagement.SetRemoteUserRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetPasswordComplexityOptionsResponse GetPasswordComplexityOptions(DeviceManagement.GetPasswordComplexityOptionsRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetPasswordComplexityConfigurationResponse GetPasswordComplexityConfiguration(DeviceManagement.GetPasswordComplexityConfigurationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetPasswordComplexityConfigurationResponse SetPasswordComplexityConfiguration(DeviceManagement.SetPasswordComplexityConfigurationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetPasswordHistoryConfigurationResponse GetPasswordHistoryConfiguration(DeviceManagement.GetPasswordHistoryConfigurationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetPasswordHistoryConfigurationResponse SetPasswordHistoryConfiguration(DeviceManagement.SetPasswordHistoryConfigurationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetAuthFailureWarningOptionsResponse GetAuthFailureWarningOptions(DeviceManagement.GetAuthFailureWarningOptionsRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetAuthFailureWarningConfigurationResponse GetAuthFailureWarningConfiguration(DeviceManagement.GetAuthFailureWarningConfigurationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetAuthFailureWarningConfigurationResponse SetAuthFailureWarningConfiguration(DeviceManagement.SetAuthFailureWarningConfigurationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetHostnameResponse GetHostname(DeviceManagement.GetHostnameRequest request)
        {
            // Reports only FromDHCP as false; no other member of HostnameInformation is assigned.
            return new DeviceManagement.GetHostnameResponse(new DeviceManagement.HostnameInformation() 
            { 
                FromDHCP = false
            });
        }

        public DeviceManagement.SetHostnameFromDHCPResponse SetHostnameFromDHCP(DeviceManagement.SetHostnameFromDHCPRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetDNSResponse GetDNS(DeviceManagement.GetDNSRequest request)
        {
            // DNS information with FromDHCP false and no other member assigned.
            return new DeviceManagement.GetDNSResponse(new DeviceManagement.DNSInformation() 
            { 
                FromDHCP = false
            });
        }

        public DeviceManagement.GetNTPResponse GetNTP(DeviceManagement.GetNTPRequest request)
        {
            // NTP information with FromDHCP false and no other member assigned, in line with the
            // zero NTP value in the network capabilities.
            return new DeviceManagement.GetNTPResponse(new DeviceManagement.NTPInformation() 
            {
                FromDHCP = false
            });
        }

        public DeviceManagement.GetDynamicDNSResponse GetDynamicDNS(DeviceManagement.GetDynamicDNSRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetNetworkInterfacesResponse SetNetworkInterfaces(DeviceManagement.SetNetworkInterfacesRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetNetworkDefaultGatewayResponse GetNetworkDefaultGateway(DeviceManagement.GetNetworkDefaultGatewayRequest request)
        {
            // Returns a new NetworkGateway with none of its members assigned.
            return new DeviceManagement.GetNetworkDefaultGatewayResponse(new DeviceManagement.NetworkGateway());
        }

        public DeviceManagement.GetZeroConfigurationResponse GetZeroConfiguration(DeviceManagement.GetZeroConfigurationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetZeroConfigurationResponse SetZeroConfiguration(DeviceManagement.SetZeroConfigurationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetIPAddressFilterResponse GetIPAddressFilter(DeviceManagement.GetIPAddressFilterRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetIPAddressFilterResponse SetIPAddressFilter(DeviceManagement.SetIPAddressFilterRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.AddIPAddressFilterResponse AddIPAddressFilter(DeviceManagement.AddIPAddressFilterRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.RemoveIPAddressFilterResponse RemoveIPAddressFilter(DeviceManagement.RemoveIPAddressFilterRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetAccessPolicyResponse GetAccessPolicy(DeviceManagement.GetAccessPolicyRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetAccessPolicyResponse SetAccessPolicy(DeviceManagement.SetAccessPolicyRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetRelayOutputSettingsResponse SetRelayOutputSettings(DeviceManagement.SetRelayOutputSettingsRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetRelayOutputStateResponse SetRelayOutputState(DeviceManagement.SetRelayOutputStateRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SendAuxiliaryCommandResponse SendAuxiliaryCommand(DeviceManagement.SendAuxiliaryCommandRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetDot11StatusResponse GetDot11Status(DeviceManagement.GetDot11StatusRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.CreateStorageConfigurationResponse CreateStorageConfiguration(DeviceManagement.CreateStorageConfigurationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetStorageConfigurationResponse GetStorageConfiguration(DeviceManagement.GetStorageConfigurationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetStorageConfigurationResponse SetStorageConfiguration(DeviceManagement.SetStorageConfigurationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.DeleteStorageConfigurationResponse DeleteStorageConfiguration(DeviceManagement.DeleteStorageConfigurationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetHashingAlgorithmResponse SetHashingAlgorithm(DeviceManagement.SetHashingAlgorithmRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetClientCertificateModeResponse GetClientCertificateMode(DeviceManagement.GetClientCertificateModeRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetClientCertificateModeResponse SetClientCertificateMode(DeviceManagement.SetClientCertificateModeRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.CreateDot1XConfigurationResponse CreateDot1XConfiguration(DeviceManagement.CreateDot1XConfigurationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetDot1XConfigurationResponse SetDot1XConfiguration(DeviceManagement.SetDot1XConfigurationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.GetDot1XConfigurationResponse GetDot1XConfiguration(DeviceManagement.GetDot1XConfigurationRequest request)
        {
            throw new NotImplementedException();
        }

        public DeviceManagement.SetCertificatesStatusResponse SetCertificatesStatus(DeviceManagement.SetCertificatesStatusRequest request)
        {
            throw new NotImplementedException();
        }
    }
}
