/*
 * Answers ONVIF device-management SOAP requests hosted through WCF (System.ServiceModel). Most
 * replies are fixed capability and network data built fresh on each call. Only GetNetworkProtocols
 * and GetDeviceInformation read the ServerConfiguration held in _context, so UpdateConfiguration
 * must run before either of them; until then ServerConfig is null and both dereference it.
 * GetServices lists the device, Media and Media2 endpoints, with addresses built from the incoming
 * request's Via URI. When asked, it adds each service's capabilities, serialized to XML through
 * SoapHelper from the static capability getters of OnvifMediaService and OnvifMedia2Service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Xml;
using OnvifServer.DeviceManagement;
using OnvifServer.Media2;
using OnvifServer.Media;

namespace OnvifServer
{
    internal class OnvifDeviceService : Device
    {
        /// <summary>
        /// UpdateConfiguration replaces this whole object rather than changing its field, so a
        /// request that reads _context once sees one consistent configuration even if an update
        /// lands mid-request. It starts with ServerConfig null.
        /// </summary>
        private Context _context = new Context();
        /// <summary>
        /// These absolute paths are resolved against the request's Via URI by GetServiceAddress. A
        /// leading-slash path keeps the scheme, host and port of Via and replaces its whole path.
        /// </summary>
        public static readonly string DeviceServicePath = "/onvif/device_service/";
        public static readonly string MediaServicePath = "/onvif/Media/";
        public static readonly string Media2ServicePath = "/onvif/Media2/";

        private class Context
        {
            public ServerConfiguration ServerConfig;
        }

        /// <summary>
        /// Returns a new object on each call, so callers may keep or change it. Every field is
        /// paired with its Specified flag set to true so XML serialization writes false and zero
        /// values instead of leaving them out. The device reports discovery, network and user
        /// configuration as not supported, and HTTP digest as its only security mechanism.
        /// </summary>
        private static DeviceServiceCapabilities CreateDeviceServiceCapabilities()
        {
            var cap = new DeviceServiceCapabilities();

            cap.Network = new NetworkCapabilities
            {
                DHCPv6 = false,
                DHCPv6Specified = true,
                NTP = 0,
                NTPSpecified = true,
                IPVersion6 = false,
                IPVersion6Specified = true,
                DynDNS = false,
                DynDNSSpecified = true,
                ZeroConfiguration = false,
                ZeroConfigurationSpecified = true,
                Dot11Configuration = false,
                Dot11ConfigurationSpecified = true,
            };
            cap.System = new SystemCapabilities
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
                UserConfigNotSupportedSpecified = true,
            };
            cap.Security = new SecurityCapabilities
            {
                HttpDigest = true,
                HttpDigestSpecified = true,
                UsernameToken = false,
                UsernameTokenSpecified = true
            };

            return cap;
        }

        /// <summary>
        /// With no current WCF operation, as when called outside a request, the bare path is
        /// returned unchanged instead of a full URL.
        /// </summary>
        private static string GetServiceAddress(string path)
        {
            var via = OperationContext.Current?.IncomingMessageProperties.Via;
            return via == null ? path : new Uri(via, path).ToString();
        }

        /// <summary>
        /// Service.Capabilities takes a raw XmlElement, so each service's capability object is
        /// serialized into a "Capabilities" element in that service's own WSDL namespace.
        /// </summary>
        private System.Xml.XmlElement GetCapabilitiesFromDevice()
        {
            var cap = CreateDeviceServiceCapabilities();
            return SoapHelper.SerializeObjectToXmlElement<DeviceServiceCapabilities>(cap, "Capabilities", "http://www.onvif.org/ver10/device/wsdl");
        }
        private System.Xml.XmlElement GetCapabilitiesFromMedia2()
        {
            var cap = OnvifMedia2Service.GetCapabilities2();
            return SoapHelper.SerializeObjectToXmlElement<Capabilities2>(cap, "Capabilities", "http://www.onvif.org/ver20/media/wsdl");
        }
        private XmlElement GetCapabilitiesFromMedia1()
        {
            var cap = OnvifMediaService.GetCapabilities();
            return SoapHelper.SerializeObjectToXmlElement<OnvifServer.Media.Capabilities>(cap, "Capabilities", "http://www.onvif.org/ver10/media/wsdl");
        }
        /// <summary>
        /// Builds a new Context instead of changing the existing one, for the snapshot reason given
        /// on _context.
        /// </summary>
        public void UpdateConfiguration(ServerConfiguration serverConfiguration)
        {
            _context = new Context { 
                ServerConfig = serverConfiguration
            };
        }

        /// <summary>
        /// Fills only the requested sections and leaves the rest null. For example, Category =
        /// [Media] leaves Device null and returns only the streaming capabilities.
        /// </summary>
        public GetCapabilitiesResponse GetCapabilities(GetCapabilitiesRequest request)
        {
            DeviceCapabilities deviceCap = null;
            MediaCapabilities  mediaCap = null;
            // A null Category counts as All. The short-circuit ensures the later Contains calls
            // are reached only when Category is non-null.
            bool allCategory = request.Category == null || request.Category.Contains(CapabilityCategory.All);
            if ( allCategory || request.Category.Contains(CapabilityCategory.Device) )
            {
                deviceCap = new DeviceCapabilities();

                // Only the Network part of the device section is filled in, and it reports dynamic
                // DNS as off.
                deviceCap.Network = new NetworkCapabilities1
                {
                    DynDNS = false,
                };
            }

            if ( allCategory || request.Category.Contains(CapabilityCategory.Media))
            {
                mediaCap = new MediaCapabilities();

                // Advertises RTP over TCP and RTP over RTSP/TCP, but not multicast.
                mediaCap.StreamingCapabilities = new RealTimeStreamingCapabilities
                {
                    RTPMulticast = false,
                    RTPMulticastSpecified = true,
                    RTP_RTSP_TCP = true,
                    RTP_RTSP_TCPSpecified = true,
                    RTP_TCP = true,
                    RTP_TCPSpecified = true,
                };
            }

            return new GetCapabilitiesResponse(new OnvifServer.DeviceManagement.Capabilities
            {
                Device = deviceCap,
                Media = mediaCap
            });
        }

        [return: MessageParameter(Name = "NetworkProtocols")]
        public GetNetworkProtocolsResponse GetNetworkProtocols(GetNetworkProtocolsRequest request)
        {
            // Reads _context once into a local so the whole loop uses one configuration, even if
            // UpdateConfiguration swaps it meanwhile.
            var context = _context;
            var protocols = new List<NetworkProtocol>();

            // Emits one RTSP entry per stream whose port is positive. A channel with main port 554
            // and sub port 0 yields a single entry. Equal ports on different channels are not
            // merged, and a configuration with no channels gives an empty array.
            foreach (var channel in context.ServerConfig.Channels)
            {
                if (channel.MainStreamRtspPort > 0)
                {
                    var protocol = new NetworkProtocol
                    {
                        Name = NetworkProtocolType.RTSP,
                        Enabled = true,
                        Port = new int[] { channel.MainStreamRtspPort },
                    };
                    protocols.Add(protocol);
                }
                if (channel.SubStreamRtspPort > 0)
                {
                    var protocol = new NetworkProtocol
                    {
                        Name = NetworkProtocolType.RTSP,
                        Enabled = true,
                        Port = new int[] { channel.SubStreamRtspPort },
                    };
                    protocols.Add(protocol);
                }
            }
            return new GetNetworkProtocolsResponse(protocols.ToArray());
        }

        [return: MessageParameter(Name = "Service")]
        public GetServicesResponse GetServices(GetServicesRequest request)
        {
            // The three services are always returned in this order (device, Media, Media2), each
            // with a fixed version number.
            var wsService = new OnvifServer.DeviceManagement.Service
            {
                Namespace = "http://www.onvif.org/ver10/device/wsdl",
                XAddr = GetServiceAddress(DeviceServicePath),
                Version = new OnvifVersion
                {
                    Major = 23,
                    Minor = 12,
                }
            };
            // Capabilities are serialized only when the client asks for them, so the plain listing
            // stays small.
            if ( request.IncludeCapability ) {
                wsService.Capabilities = GetCapabilitiesFromDevice();
            }
            var wsService1 = new OnvifServer.DeviceManagement.Service
            {
                Namespace = "http://www.onvif.org/ver10/media/wsdl",
                XAddr = GetServiceAddress(MediaServicePath),
                Version = new OnvifVersion
                {
                    Major = 22,
                    Minor = 12,
                }
            };
            if ( request.IncludeCapability ) {
                wsService1.Capabilities = GetCapabilitiesFromMedia1();
            }
            var wsService2 = new OnvifServer.DeviceManagement.Service
            {
                Namespace = "http://www.onvif.org/ver20/media/wsdl",
                XAddr = GetServiceAddress(Media2ServicePath),
                Version = new OnvifVersion
                {
                    Major = 23,
                    Minor = 6,
                }
            };
            if ( request.IncludeCapability ) {
                wsService2.Capabilities = GetCapabilitiesFromMedia2();
            }

            return new GetServicesResponse(new OnvifServer.DeviceManagement.Service[] {
                    wsService, wsService1, wsService2
                });
        }

        /// <summary>
        /// Returns the same capability data that GetServices embeds for the device service, as an
        /// object rather than serialized XML.
        /// </summary>
        public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request)
        {
            var cap = CreateDeviceServiceCapabilities();
            return new GetServiceCapabilitiesResponse(cap);
        }

        public GetDeviceInformationResponse GetDeviceInformation(GetDeviceInformationRequest request)
        {
            // The five device fields are passed through as configured, with no defaults applied
            // for missing values.
            var device = _context.ServerConfig.DeviceInformation;
            return new GetDeviceInformationResponse(device.Manufacturer, device.Model,
                    device.FirmwareVersion, device.SerialNumber, device.HardwareId);
        }

        public GetSystemDateAndTimeResponse GetSystemDateAndTime(GetSystemDateAndTimeRequest request)
        {
            // The clock is read once, so the date, time, daylight flag and time-zone year all
            // describe the same instant. Seconds are truncated.
            var utcNow = System.DateTime.UtcNow;
            var systemDateTime = new SystemDateTime
            {
                DateTimeType = SetDateTimeType.Manual,
                DaylightSavings = TimeZoneInfo.Local.IsDaylightSavingTime(utcNow),
                TimeZone = new OnvifServer.DeviceManagement.TimeZone(),
            };
            // Converts the host's local zone to a POSIX TZ string. The rules are taken for the
            // current UTC year, which may differ from the local year around New Year.
            systemDateTime.TimeZone.TZ = TimeZoneConverter.Posix.PosixTimeZone.FromTimeZoneInfo(
                    TimeZoneInfo.Local, utcNow.Date.Year);

            systemDateTime.UTCDateTime = new OnvifServer.DeviceManagement.DateTime();
            systemDateTime.UTCDateTime.Date = new Date
            {
                Year = utcNow.Date.Year,
                Month = utcNow.Date.Month,
                Day = utcNow.Date.Day,
            };
            systemDateTime.UTCDateTime.Time = new Time
            {
                Hour = utcNow.Hour,
                Minute = utcNow.Minute,
                Second = utcNow.Second,
            };
            return new GetSystemDateAndTimeResponse(systemDateTime);
        }

        public GetDiscoveryModeResponse GetDiscoveryMode(GetDiscoveryModeRequest request)
        {
            // Matches DiscoveryNotSupported in the device capabilities.
            return new GetDiscoveryModeResponse(DiscoveryMode.NonDiscoverable);
        }

        public GetHostnameResponse GetHostname(GetHostnameRequest request)
        {
            // Only FromDHCP is set, so no host name is reported.
            return new GetHostnameResponse(new HostnameInformation {
                FromDHCP = false,
            });
        }

        public GetDNSResponse GetDNS(GetDNSRequest request)
        {
            // No DNS servers or search domains are reported, only that they do not come from DHCP.
            return new GetDNSResponse(new DNSInformation{
                FromDHCP = false,
            });
        }

        public GetNTPResponse GetNTP(GetNTPRequest request)
        {
            // No NTP servers are listed, consistent with NTP = 0 in the network capabilities.
            return new GetNTPResponse(new NTPInformation
            {
                FromDHCP = false,
            });
        }

        public GetNetworkDefaultGatewayResponse GetNetworkDefaultGateway(GetNetworkDefaultGatewayRequest request)
        {
            // Returns an empty gateway object with no IPv4 or IPv6 addresses.
            return new GetNetworkDefaultGatewayResponse(new NetworkGateway());
        }
    }
}
