using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Mime;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Serialization;
using Ri.Plugins;

namespace OnvifServer
{
    internal class ClientRequestHandler : IMotionDataHandler, IHttpRequestHandler
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        private AccessControl _auth = null;
        private IOnvifServerManagerEventHandler _onvifServerManagerEventHandler = null;
        private readonly MessageVersion[] _messageVersions = null;
        private OnvifServiceDevice _deviceService = null;
        private OnvifServiceDeviceIo _deviceIoService = null;
        private OnvifServiceMedia _mediaService = null;
        private OnvifServiceMedia2 _media2Service = null;
        private OnvifServiceEvents _eventsService = null;
        private OnvifServiceRecording _recordingService = null;
        private OnvifServiceSearch _searchService = null;
        private OnvifServiceReplay _replayService = null;
        private readonly OnvifServerContext _server;
        private readonly RecordingSearchManager _recordingSearchManager;
        private readonly EventSearchManager _eventSearchManager;
        private readonly SearchSessionRegistry _searchSessionRegistry;
        private readonly SubscriptionManager _subscriptionManager = new SubscriptionManager();
        private ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();
        private int _resourceId = -1;
        private ServiceEnpointParams _serviceEndPointParams = null;

        public ClientRequestHandler(int id, AccessControl auth, IOnvifServerManagerEventHandler eventHandler)
        {
            _auth = auth;
            _onvifServerManagerEventHandler = eventHandler;
            _server = new OnvifServerContext(id, eventHandler);

            _searchSessionRegistry = new SearchSessionRegistry();
            _recordingSearchManager = new RecordingSearchManager(_server, _searchSessionRegistry, 2);
            _eventSearchManager = new EventSearchManager(_server, _searchSessionRegistry, 2);

            _deviceService = new OnvifServiceDevice();
            _deviceIoService = new OnvifServiceDeviceIo();
            _mediaService = new OnvifServiceMedia();
            _media2Service = new OnvifServiceMedia2();
            _eventsService = new OnvifServiceEvents();
            _recordingService = new OnvifServiceRecording();
            _searchService = new OnvifServiceSearch(_recordingSearchManager, _eventSearchManager, _searchSessionRegistry);
            _replayService = new OnvifServiceReplay(_server);

            _messageVersions = new MessageVersion[]
            {
                MessageVersion.Soap12,
                MessageVersion.Soap11,
                MessageVersion.Soap12WSAddressing10,
                MessageVersion.Soap12WSAddressingAugust2004,
                MessageVersion.Soap11WSAddressing10,
                MessageVersion.Soap11WSAddressingAugust2004,
            };
        }

        public void UpdateConfiguration(Config config)
        {
            _lock.EnterWriteLock();

            try
            {
                _resourceId = config.ServerConfiguration.ResourceId;

                _serviceEndPointParams = new ServiceEnpointParams
                {
                    ListeningAddressIPv4 = config.ServerConfiguration.ListeningAddressIPv4,
                    ListenPort = config.ServerConfiguration.ListenPort,
                };

                _auth.SetUsers(new Dictionary<string, string>
                {
                    { config.ServerConfiguration.UserName, config.ServerConfiguration.Password },
                });

                _server.UpdateConfiguration(config);

                _deviceService?.UpdateConfiguration(config);
                _deviceIoService?.UpdateConfiguration(config);
                _mediaService?.UpdateConfiguration(config);
                _media2Service?.UpdateConfiguration(config);
                _eventsService?.UpdateConfiguration(config);
                _recordingService?.UpdateConfiguration(config);
                _searchService?.UpdateConfiguration(config);
                _replayService?.UpdateConfiguration(config);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        public static (string HostAddress, int Port) GetHostAddressAndPort(HttpListenerRequest request)
        {
            var hostAddress = request.LocalEndPoint.Address;

            if (hostAddress.IsIPv4MappedToIPv6)
            {
                hostAddress = hostAddress.MapToIPv4();
            }
            else
            {
                if (IPAddress.IsLoopback(hostAddress))
                {
                    hostAddress = IPAddress.Loopback;
                }
            }

            return (hostAddress.ToString(), request.LocalEndPoint.Port);
        }

        private string GetBaseUrl(ProcessingContext context, string protocol = null, int? port = null)
        {
            var hostAddressAndPort = GetHostAddressAndPort(context?.HttpRequest);

            var builder = new StringBuilder();

            if (!string.IsNullOrEmpty(protocol))
            {
                builder.Append(protocol);
            }
            else
            {
                builder.Append("http");
            }

            builder.Append("://");
            builder.Append(hostAddressAndPort.HostAddress);
            builder.Append(":");
            builder.Append(port ?? hostAddressAndPort.Port);

            return builder.ToString();
        }

        private bool ProcessDeviceRequest(ProcessingContext context)
        {
            if (null == context)
            {
                return false;
            }

            var processed = true;

            if (context.RequestContainsAction("http://www.onvif.org/ver10/device/wsdl/GetSystemDateAndTime", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceManagement.GetSystemDateAndTimeRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.PRE_AUTH, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _deviceService.GetSystemDateAndTime(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/device/wsdl/GetServices", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceManagement.GetServicesRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.PRE_AUTH, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var baseUrl = GetBaseUrl(context);
                    var response = _deviceService.GetServices(req);
                    foreach (var item in response.Service)
                    {
                        if (item.Namespace == OnvifServiceDevice.DeviceNamespace)
                        {
                            item.XAddr = baseUrl + OnvifServiceDevice.DeviceServicePath;
                        }
                        else if (item.Namespace == OnvifServiceDevice.DeviceIoNamespace)
                        {
                            item.XAddr = baseUrl + OnvifServiceDevice.DeviceServiceIOPath;
                        }
                        else if (item.Namespace == OnvifServiceDevice.Media1Namespace)
                        {
                            item.XAddr = baseUrl + OnvifServiceDevice.Media1ServicePath;
                        }
                        else if (item.Namespace == OnvifServiceDevice.Media2Namespace)
                        {
                            item.XAddr = baseUrl + OnvifServiceDevice.Media2ServicePath;
                        }
                        else if (item.Namespace == OnvifServiceDevice.EventsNamespace)
                        {
                            item.XAddr = baseUrl + OnvifServiceDevice.EventServicePath;
                        }
                        else if (item.Namespace == OnvifServiceDevice.ImagingNamespace)
                        {
                            item.XAddr = baseUrl + OnvifServiceDevice.ImagingServicePath;
                        }
                        else if (item.Namespace == OnvifServiceDevice.RecordingNamespace)
                        {
                            item.XAddr = baseUrl + OnvifServiceDevice.RecordingServicePath;
                        }
                        else if (item.Namespace == OnvifServiceDevice.SearchNamespace)
                        {
                            item.XAddr = baseUrl + OnvifServiceDevice.SearchServicePath;
                        }
                        else if (item.Namespace == OnvifServiceDevice.ReplayNamespace)
                        {
                            item.XAddr = baseUrl + OnvifServiceDevice.ReplayServicePath;
                        }
                    }
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/device/wsdl/GetCapabilities", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceManagement.GetCapabilitiesRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.PRE_AUTH, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _deviceService.GetCapabilities(req);
                    var baseUrl = GetBaseUrl(context);
                    if (null != response.Capabilities.Device)
                    {
                        response.Capabilities.Device.XAddr = baseUrl + OnvifServiceDevice.DeviceServicePath;
                    }
                    if (null != response.Capabilities.Media && _deviceService.Media1Enabled)
                    {
                        response.Capabilities.Media.XAddr = baseUrl + OnvifServiceDevice.Media1ServicePath;
                    }
                    if (null != response.Capabilities.Events)
                    {
                        response.Capabilities.Events.XAddr = baseUrl + OnvifServiceDevice.EventServicePath;
                    }
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/device/wsdl/GetServiceCapabilities", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceManagement.GetServiceCapabilitiesRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.PRE_AUTH, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _deviceService.GetServiceCapabilities(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/device/wsdl/GetWsdlUrl", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceManagement.GetWsdlUrlRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.PRE_AUTH, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _deviceService.GetWsdlUrl(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/device/wsdl/GetDeviceInformation", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceManagement.GetDeviceInformationRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_SYSTEM, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _deviceService.GetDeviceInformation(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/device/wsdl/GetDNS", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceManagement.GetDNSRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_SYSTEM, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _deviceService.GetDNS(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/device/wsdl/GetNetworkDefaultGateway", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceManagement.GetNetworkDefaultGatewayRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_SYSTEM, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _deviceService.GetNetworkDefaultGateway(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/device/wsdl/GetNetworkProtocols", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceManagement.GetNetworkProtocolsRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_SYSTEM, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _deviceService.GetNetworkProtocols(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/device/wsdl/GetDiscoveryMode", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceManagement.GetDiscoveryModeRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_SYSTEM, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _deviceService.GetDiscoveryMode(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/device/wsdl/GetHostname", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceManagement.GetHostnameRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_SYSTEM, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _deviceService.GetHostname(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/device/wsdl/GetNTP", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceManagement.GetNTPRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_SYSTEM, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _deviceService.GetNTP(req);
                    WriteResponseBody(response, context);
                }
            }
            else
            {
                processed = false;
            }

            return processed;
        }

        private bool ProcessDeviceIoRequest(ProcessingContext context)
        {
            if (null == context)
            {
                return false;
            }

            var processed = true;

            if (context.RequestContainsAction("http://www.onvif.org/ver10/deviceio/wsdl/GetServiceCapabilities", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<GetDeviceIoServiceCapabilitiesRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.PRE_AUTH, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = new GetDeviceIoServiceCapabilitiesResponse(_deviceIoService.GetServiceCapabilities());
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/deviceio/wsdl/GetVideoSources", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceIo.GetVideoSourcesRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _deviceIoService.GetVideoSources(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/deviceio/wsdl/GetAudioSources", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceIo.GetAudioSourcesRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _deviceIoService.GetAudioSources(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/deviceio/wsdl/GetAudioOutputs", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceIo.GetAudioOutputsRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _deviceIoService.GetAudioOutputs(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/deviceio/wsdl/GetRelayOutputs", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceIo.GetRelayOutputsRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _deviceIoService.GetRelayOutputs(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/deviceio/wsdl/GetDigitalInputs", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceIo.GetDigitalInputsRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _deviceIoService.GetDigitalInputs(req);
                    WriteResponseBody(response, context);
                }
            }
            else
            {
                processed = false;
            }

            return processed;
        }

        private bool ProcessDeviceEvents(ProcessingContext context)
        {
            if (null == context)
            {
                return false;
            }

            var processed = true;

            if (context.RequestContainsAction("http://www.onvif.org/ver10/events/wsdl/EventPortType/GetServiceCapabilitiesRequest", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<GetEventsServiceCapabilitiesRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.PRE_AUTH, context.HttpListenerContext, security, context.MessageVersion))
                {
                    context.AddResponseAction("http://www.onvif.org/ver10/events/wsdl/EventPortType/GetServiceCapabilitiesResponse");

                    var response = new GetEventsServiceCapabilitiesResponse(_eventsService.GetServiceCapabilities());
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/events/wsdl/EventPortType/GetEventPropertiesRequest", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<Events.GetEventPropertiesRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    context.AddResponseAction("http://www.onvif.org/ver10/events/wsdl/EventPortType/GetEventPropertiesResponse");

                    var response = CreateGetEventPropertiesResponse(context, req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionRequest", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<Events.CreatePullPointSubscriptionRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    context.AddResponseAction("http://www.onvif.org/ver10/events/wsdl/EventPortType/CreatePullPointSubscriptionResponse");

                    var response = _eventsService.CreatePullPointSubscription(req);

                    // Let's subscribe to the user events
                    if (null != response && null != response.SubscriptionReference)
                    {
                        var subscription = _subscriptionManager?.Subscribe(response.TerminationTime);
                        if (null == subscription)
                        {
                            OnvifHelper.ThrowGenericError("SubscribeCreationFailedFault", "Failed To Create Subscription");
                        }

                        response.SubscriptionReference.Address = new Events.AttributedURIType()
                        {
                            Value = GetBaseUrl(context) + OnvifServiceDevice.EventServicePath + subscription.Id
                        };

                        // Mark initial notification ready for delivery to this subscription
                        subscription.Reinitialize(_eventsService.GetNotificationMessages(true));
                    }

                    WriteResponseBody(response, context);
                }
            }
            else
            {
                processed = false;
            }

            return processed;
        }

        private Events.GetEventPropertiesResponse CreateGetEventPropertiesResponse(ProcessingContext context, Events.GetEventPropertiesRequest request)
        {
            return _eventsService.GetEventProperties(request);
        }

        private bool ProcessMediaRequest(ProcessingContext context)
        {
            if (null == context)
            {
                return false;
            }

            var processed = true;

            if (context.RequestSoapActionSet.Contains("http://www.onvif.org/ver10/media/wsdl/GetServiceCapabilities"))
            {
                var (req, security) = SoapHelper.DeserializeXml<Media.GetServiceCapabilitiesRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.PRE_AUTH, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _mediaService.GetServiceCapabilities(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestSoapActionSet.Contains("http://www.onvif.org/ver10/media/wsdl/GetProfiles"))
            {
                var (req, security) = SoapHelper.DeserializeXml<Media.GetProfilesRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _mediaService.GetProfiles(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestSoapActionSet.Contains("http://www.onvif.org/ver10/media/wsdl/GetProfile"))
            {
                var (req, security) = SoapHelper.DeserializeXml<Media.GetProfileRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _mediaService.GetProfile(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestSoapActionSet.Contains("http://www.onvif.org/ver10/media/wsdl/GetVideoSources"))
            {
                var (req, security) = SoapHelper.DeserializeXml<Media.GetVideoSourcesRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _mediaService.GetVideoSources(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestSoapActionSet.Contains("http://www.onvif.org/ver10/media/wsdl/GetAudioSources"))
            {
                var (req, security) = SoapHelper.DeserializeXml<Media.GetAudioSourcesRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _mediaService.GetAudioSources(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestSoapActionSet.Contains("http://www.onvif.org/ver10/media/wsdl/GetStreamUri"))
            {
                var (req, security) = SoapHelper.DeserializeXml<Media.GetStreamUriRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _mediaService.GetStreamUri(req);
                    response.MediaUri.Uri = GetBaseUrl(context, "rtsp", (response as OnvifServiceMedia.GetStreamUriResponseEx)?.RtspPort) + response.MediaUri.Uri;
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestSoapActionSet.Contains("http://www.onvif.org/ver10/media/wsdl/GetVideoSourceConfigurations"))
            {
                var (req, security) = SoapHelper.DeserializeXml<Media.GetVideoSourceConfigurationsRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _mediaService.GetVideoSourceConfigurations(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestSoapActionSet.Contains("http://www.onvif.org/ver10/media/wsdl/GetVideoSourceConfiguration"))
            {
                var (req, security) = SoapHelper.DeserializeXml<Media.GetVideoSourceConfigurationRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _mediaService.GetVideoSourceConfiguration(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestSoapActionSet.Contains("http://www.onvif.org/ver10/media/wsdl/GetAudioOutputs"))
            {
                var (req, security) = SoapHelper.DeserializeXml<Media.GetAudioOutputsRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _mediaService.GetAudioOutputs(req);
                    WriteResponseBody(response, context);
                }
            }
            else
            {
                processed = false;
            }

            return processed;
        }

        private bool ProcessMedia2Request(ProcessingContext context)
        {
            if (null == context)
            {
                return false;
            }

            var processed = true;

            if (context.RequestSoapActionSet.Contains("http://www.onvif.org/ver20/media/wsdl/GetServiceCapabilities"))
            {
                var (req, security) = SoapHelper.DeserializeXml<DeviceManagement.GetServiceCapabilitiesRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.PRE_AUTH, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = new GetMedia2ServiceCapabilitiesResponse(_media2Service.GetServiceCapabilities());
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestSoapActionSet.Contains("http://www.onvif.org/ver20/media/wsdl/GetProfiles"))
            {
                var (req, security) = SoapHelper.DeserializeXml<Media2.GetProfilesRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _media2Service.GetProfiles(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestSoapActionSet.Contains("http://www.onvif.org/ver20/media/wsdl/GetVideoEncoderConfigurationOptions"))
            {
                var (req, security) = SoapHelper.DeserializeXml<Media2.GetVideoEncoderConfigurationOptionsRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _media2Service.GetVideoEncoderConfigurationOptions(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestSoapActionSet.Contains("http://www.onvif.org/ver20/media/wsdl/GetVideoSourceConfigurations"))
            {
                var (req, security) = SoapHelper.DeserializeXml<Media2.GetVideoSourceConfigurationsRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _media2Service.GetVideoSourceConfigurations(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestSoapActionSet.Contains("http://www.onvif.org/ver20/media/wsdl/GetStreamUri"))
            {
                var (req, security) = SoapHelper.DeserializeXml<Media2.GetStreamUriRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _media2Service.GetStreamUri(req);
                    response.Uri = GetBaseUrl(context, "rtsp", (response as OnvifServiceMedia2.GetStreamUriResponseEx)?.RtspPort) + response.Uri;
                    WriteResponseBody(response, context);
                }
            }
            else
            {
                processed = false;
            }

            return processed;
        }

        private bool ProcessRecordingRequest(ProcessingContext context)
        {
            if (null == context)
            {
                return false;
            }

            var processed = true;

            if (context.RequestContainsAction("http://www.onvif.org/ver10/recording/wsdl/GetRecordings", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<Recording.GetRecordingsRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _recordingService.GetRecordings(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/recording/wsdl/GetServiceCapabilities", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<Recording.GetServiceCapabilitiesRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.PRE_AUTH, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _recordingService.GetServiceCapabilities(req);
                    WriteResponseBody(response, context);
                }
            }
            else
            {
                processed = false;
            }

            return processed;
        }

        private bool ProcessReplayRequest(ProcessingContext context)
        {
            if (null == context)
            {
                return false;
            }

            var processed = true;

            if (context.RequestContainsAction("http://www.onvif.org/ver10/replay/wsdl/GetReplayUri", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<Replay.GetReplayUriRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _replayService.GetReplayUri(req);
                    WriteResponseBody(response, context);
                }
            }
            else
            {
                processed = false;
            }

            return processed;
        }

        private bool ProcessSearchRequest(ProcessingContext context)
        {
            if (null == context)
            {
                return false;
            }

            var processed = true;

            if (context.RequestContainsAction("http://www.onvif.org/ver10/search/wsdl/FindRecordings", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<Search.FindRecordingsRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _searchService.FindRecordings(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/search/wsdl/GetRecordingSearchResults", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<Search.GetRecordingSearchResultsRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _searchService.GetRecordingSearchResults(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/search/wsdl/FindEvents", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<Search.FindEventsRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _searchService.FindEvents(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/search/wsdl/GetEventSearchResults", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<Search.GetEventSearchResultsRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _searchService.GetEventSearchResults(req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/search/wsdl/EndSearch", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<Search.EndSearchRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    var response = _searchService.EndSearch(req);
                    WriteResponseBody(response, context);
                }
            }
            else
            {
                processed = false;
            }

            return processed;
        }

        [GeneratedCode("System.ServiceModel", "4.0.0.0")]
        [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
        public class GetMedia2ServiceCapabilitiesRequest
        {
            public GetMedia2ServiceCapabilitiesRequest()
            {
            }
        }

        [GeneratedCode("System.ServiceModel", "4.0.0.0")]
        [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver20/media/wsdl", IsWrapped = true)]
        public class GetMedia2ServiceCapabilitiesResponse
        {
            [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/media/wsdl", Order = 0)]
            public Media2.Capabilities2 Capabilities;

            public GetMedia2ServiceCapabilitiesResponse(Media2.Capabilities2 Capabilities)
            {
                this.Capabilities = Capabilities;
            }
        }

        [GeneratedCode("System.ServiceModel", "4.0.0.0")]
        [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
        public class GetDeviceIoServiceCapabilitiesRequest
        {
            public GetDeviceIoServiceCapabilitiesRequest()
            {
            }
        }

        [GeneratedCode("System.ServiceModel", "4.0.0.0")]
        [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped = true)]
        public class GetDeviceIoServiceCapabilitiesResponse
        {
            [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/deviceIO/wsdl", Order = 0)]
            public DeviceIo.Capabilities Capabilities;

            public GetDeviceIoServiceCapabilitiesResponse(DeviceIo.Capabilities Capabilities)
            {
                this.Capabilities = Capabilities;
            }
        }

        [GeneratedCode("System.ServiceModel", "4.0.0.0")]
        [MessageContract(WrapperName = "GetServiceCapabilities", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
        public class GetEventsServiceCapabilitiesRequest
        {
            public GetEventsServiceCapabilitiesRequest()
            {
            }
        }

        [GeneratedCode("System.ServiceModel", "4.0.0.0")]
        [MessageContract(WrapperName = "GetServiceCapabilitiesResponse", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
        public class GetEventsServiceCapabilitiesResponse
        {
            [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/events/wsdl", Order = 0)]
            public Events.Capabilities Capabilities;

            public GetEventsServiceCapabilitiesResponse(Events.Capabilities Capabilities)
            {
                this.Capabilities = Capabilities;
            }
        }

        [System.SerializableAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        [System.ServiceModel.MessageContractAttribute(WrapperName = "SetSynchronizationPoint", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
        public class SetSynchronizationPointRequest
        {
            public SetSynchronizationPointRequest()
            {
            }
        }

        [System.SerializableAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        [System.ServiceModel.MessageContractAttribute(WrapperName = "SetSynchronizationPointResponse", WrapperNamespace = "http://www.onvif.org/ver10/events/wsdl", IsWrapped = true)]
        public class SetSynchronizationPointResponse
        {
            public SetSynchronizationPointResponse()
            {
            }
        }

        private class ServiceEnpointParams
        {
            public string ListeningAddressIPv4;
            public int ListenPort;
        }

        private bool ProcessSubscriptions(ProcessingContext context)
        {
            if (null == context)
            {
                return false;
            }

            var processed = true;

            if (context.RequestContainsAction("http://www.onvif.org/ver10/events/wsdl/PullPointSubscription/PullMessagesRequest", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<Events.PullMessagesRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    context.AddResponseAction("http://www.onvif.org/ver10/events/wsdl/PullPointSubscription/PullMessagesResponse");

                    var response = CreatePullMessagesResponse(context, req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://www.onvif.org/ver10/events/wsdl/PullPointSubscription/SetSynchronizationPointRequest", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<SetSynchronizationPointRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    context.AddResponseAction("http://www.onvif.org/ver10/events/wsdl/PullPointSubscription/SetSynchronizationPointResponse");

                    var response = CreateSetSynchronizationPointResponse(context);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/UnsubscribeRequest", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<Events.UnsubscribeRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    context.AddResponseAction("http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/UnsubscribeResponse");

                    var response = CreateUnsubscribeResponse(context, req);
                    WriteResponseBody(response, context);
                }
            }
            else if (context.RequestContainsAction("http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/RenewRequest", StringComparison.OrdinalIgnoreCase))
            {
                var (req, security) = SoapHelper.DeserializeXml<Events.RenewRequest>(context.RequestXml, context.MessageVersion);
                if (_auth.Authenticate(EAccessClass.READ_MEDIA, context.HttpListenerContext, security, context.MessageVersion))
                {
                    context.AddResponseAction("http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/RenewResponse");

                    var response = CreateRenewResponse(context, req);
                    WriteResponseBody(response, context);
                }
            }
            else
            {
                processed = false;
            }

            return processed;
        }

        private Events.PullMessagesResponse CreatePullMessagesResponse(ProcessingContext context, Events.PullMessagesRequest request)
        {
            var subscriptionId = GetSubscriptionId(context.RequestTo);
            if (string.IsNullOrEmpty(subscriptionId))
            {
                throw new InvalidOperationException($"Unknown subscription ID \"{subscriptionId}\" specified");
            }

            var subscription = _subscriptionManager?.GetSubscription(subscriptionId);
            if (null == subscription)
            {
                throw new InvalidOperationException($"Unknown subscription ID \"{subscriptionId}\" specified");
            }

            if (subscription.Expired)
            {
                _subscriptionManager?.Unsubscribe(subscriptionId);

                OnvifHelper.ThrowGenericError("PullMessagesFaultResponse", $"Subscription Expired, ID \"{subscriptionId}\"");
            }

            var pullTimeout = 0L;

            // PullMessages.Timeout is XML duration formatted value e.g. PT30S
            if (!SoapHelper.DurationParser.TryParse(request.Timeout, out pullTimeout))
            {
                OnvifHelper.ThrowGenericError("PullMessagesFaultResponse", $"Invalid Timeout Value \"{request.Timeout}\"");
            }

            List<Events.NotificationMessageHolderType> notificationMessages = null;

            var locked = false;
            
            try
            {
                if (_lock.IsReadLockHeld)
                {
                    _lock.ExitReadLock();
                    locked = true;
                }
                
                ProcessSubscription(context, subscription, pullTimeout, request.MessageLimit, out notificationMessages);
            }
            finally
            {
                if (locked)
                {
                    _lock.EnterReadLock();
                }
            }

            return new Events.PullMessagesResponse()
            {
                CurrentTime = DateTime.UtcNow,
                TerminationTime = subscription.TerminationUtcTime,
                NotificationMessage = notificationMessages?.ToArray(),
            };
        }

        private SetSynchronizationPointResponse CreateSetSynchronizationPointResponse(ProcessingContext context)
        {
            var subscriptionId = GetSubscriptionId(context.RequestTo);
            if (string.IsNullOrEmpty(subscriptionId))
            {
                throw new InvalidOperationException($"Unknown subscription ID \"{subscriptionId}\" specified");
            }

            var subscription = _subscriptionManager?.GetSubscription(subscriptionId);
            if (null == subscription)
            {
                throw new InvalidOperationException($"Unknown subscription ID \"{subscriptionId}\" specified");
            }

            subscription.Reinitialize(_eventsService.GetNotificationMessages(true));

            return new SetSynchronizationPointResponse();
        }

        private Events.UnsubscribeResponse1 CreateUnsubscribeResponse(ProcessingContext context, Events.UnsubscribeRequest request)
        {
            var subscriptionId = GetSubscriptionId(context.RequestTo);
            if (string.IsNullOrEmpty(subscriptionId))
            {
                throw new InvalidOperationException($"Unknown subscription ID \"{subscriptionId}\" specified");
            }

            _subscriptionManager?.Unsubscribe(subscriptionId);

            return new Events.UnsubscribeResponse1(new Events.UnsubscribeResponse());
        }

        private Events.RenewResponse1 CreateRenewResponse(ProcessingContext context, Events.RenewRequest request)
        {
            var subscriptionId = GetSubscriptionId(context.RequestTo);
            if (string.IsNullOrEmpty(subscriptionId))
            {
                throw new InvalidOperationException($"Unknown subscription ID \"{subscriptionId}\" specified");
            }

            if (string.IsNullOrEmpty(request?.Renew?.TerminationTime))
            {
                OnvifHelper.ThrowGenericError("UnacceptableTerminationTimeFault", $"Invalid Termination Time Value \"{request?.Renew?.TerminationTime}\"");
            }

            // Renew.TerminationTime can be XML duration formatted e.g. PT30S or a date/time e.g. 2010-10-20T00:00:00Z
            var utcTime = DateTime.UtcNow;
            var pullTimeout = 0L;

            if (!SoapHelper.DurationParser.TryParse(request.Renew.TerminationTime, out pullTimeout))
            {
                if (!DateTime.TryParse(request.Renew.TerminationTime, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out utcTime))
                {
                    OnvifHelper.ThrowGenericError("UnacceptableTerminationTimeFault", $"Unacceptable Termination Time Value \"{request.Renew.TerminationTime}\"");
                }
            }
            else
            {
                utcTime = utcTime.AddMilliseconds(pullTimeout);
            }

            if (null != _subscriptionManager)
            {
                var success = _subscriptionManager.Renew(subscriptionId, utcTime);
                if (!success)
                {
                    throw new InvalidOperationException($"Failed to renew subscription ID \"{subscriptionId}\"");
                }
            }

            return new Events.RenewResponse1(new Events.RenewResponse()
            {
                CurrentTime = DateTime.UtcNow,
                TerminationTime = utcTime,
            });
        }

        private string GetSubscriptionId(Uri requestUri)
        {
            if (null != requestUri)
            {
                return GetSubscriptionId(requestUri.PathAndQuery);
            }

            return string.Empty;
        }

        private string GetSubscriptionId(string requestUrl)
        {
            if (!string.IsNullOrEmpty(requestUrl) && requestUrl.StartsWith(OnvifServiceDevice.EventServicePath))
            {
                return requestUrl.Substring(OnvifServiceDevice.EventServicePath.Length);
            }

            return string.Empty;
        }

        private void ProcessSubscription(ProcessingContext context, SubscriptionManager.EventSubscription subscription, long duration, int messageLimit, out List<Events.NotificationMessageHolderType> notificationMessages)
        {
            notificationMessages = null;

            if (null == context)
            {
                throw new ArgumentNullException(nameof(context));
            }
            else if (null == subscription)
            {
                throw new ArgumentNullException(nameof(subscription));
            }

            notificationMessages = new List<Events.NotificationMessageHolderType>();

            var waitHandles = new WaitHandle[]
            {
                context.TerminationEvent,
                _subscriptionManager.TerminationEvent,
                subscription.DataReadyEvent,
            };

            var notificationMessageMap = new Dictionary<int, List<NotificationMessage>>();
            var watch = System.Diagnostics.Stopwatch.StartNew();

            do
            {
                var timeout = 0;

                if (watch.ElapsedMilliseconds < duration)
                {
                    timeout = Math.Max((int)(duration - watch.ElapsedMilliseconds), 0);
                }

                // We need to let HTTP Listener timeout, to be sure to stop the thread if it is blocked
                timeout = Math.Min(timeout, 1000);

                var waitIndex = WaitHandle.WaitAny(waitHandles, timeout);
                if (0 == waitIndex)
                {
                    // Request termination event
                    break;
                }
                else if (1 == waitIndex)
                {
                    // Server termination event
                    break;
                }
                else if (2 == waitIndex)
                {
                    // notification messages ready!

                    notificationMessageMap?.Clear();

                    var messageCount = subscription.TakeNotificationMessage(notificationMessageMap);

                    if (0 < messageCount)
                    {
                        ProcessNotificationMessageMap(context, subscription, messageLimit, notificationMessageMap, notificationMessages);
                    }
                }
                else
                {
                    // Timeout!
                }
            }
            while (watch.ElapsedMilliseconds < duration && 0 >= notificationMessages.Count);
        }

        public void HandleMotionData(MotionData motionData)
        {
            _eventsService?.UpdateMotionData(motionData);
            _subscriptionManager?.UpdateMotionData(motionData);
        }

        public void TerminateSubscriptions()
        {
            _subscriptionManager?.Terminate();
        }

        private void ProcessNotificationMessageMap(
            ProcessingContext context,
            SubscriptionManager.EventSubscription subscription,
            int messageLimit,
            Dictionary<int, List<NotificationMessage>> notificationMessageMap,
            List<Events.NotificationMessageHolderType> notificationMessages)
        {
            if (
                null == notificationMessageMap ||
                0 >= notificationMessageMap.Count)
            {
                return;
            }

            if (null != notificationMessages)
            {
                foreach (var item in notificationMessageMap)
                {
                    
                    if (
                        null != item.Value &&
                        !ProcessNotificationMessageList(context, subscription, messageLimit, item.Value, notificationMessages))
                    {
                        // The message limit was reached
                        break;
                    }
                }
            }

            ReturnUnprocessedNotificationMessageMap(subscription, notificationMessageMap);
        }

        private bool ProcessNotificationMessageList(
            ProcessingContext context,
            SubscriptionManager.EventSubscription subscription,
            int messageLimit,
            List<NotificationMessage> notificationMessageList,
            List<Events.NotificationMessageHolderType> notificationMessages)
        {
            for (int i = 0; i < notificationMessageList.Count; ++i)
            {
                if (null != notificationMessageList[i])
                {
                    if (ProcessNotificationMessage(context, messageLimit, notificationMessageList[i], notificationMessages))
                    {
                        // notification was successfully added, remove it
                        notificationMessageList[i] = null;
                    }
                    else
                    {
                        // notification was not added, return the rest of the list, messageLimit is reached
                        return false;
                    }
                }
            }

            return true;
        }

        private bool ProcessNotificationMessage(
            ProcessingContext context,
            int messageLimit,
            NotificationMessage notificationMessage,
            List<Events.NotificationMessageHolderType> notificationMessages)
        {
            if (null != notificationMessages)
            {
                if (0 >= messageLimit || messageLimit > notificationMessages.Count)
                {
                    if (null != notificationMessage)
                    {
                        notificationMessages.Add(notificationMessage.CreateNotificationMessage(context));
                    }

                    return true;
                }
                else
                {
                    // The message buffer is full
                }
            }

            return false;
        }

        protected int ReturnUnprocessedNotificationMessageMap(SubscriptionManager.EventSubscription subscription, Dictionary<int, List<NotificationMessage>> notificationMessageMap)
        {
            var messageCount = 0;

            if (null != subscription && null != notificationMessageMap)
            {
                foreach (var item in notificationMessageMap)
                {
                    if (null != item.Value)
                    {
                        var list = item.Value;

                        for (int i = 0; i < list.Count; ++i)
                        {
                            if (null != list[i])
                            {
                                subscription.AddNotificationMessage(list[i], true, false);
                                list[i] = null;
                                ++messageCount;
                            }
                        }
                    }
                }

                if (0 < messageCount)
                {
                    subscription.Notify();
                }
            }

            return messageCount;
        }

        private void WriteResponseBody<TResponse>(TResponse response, ProcessingContext context)
        {
            var action = (null != context && 0 < context.ResponseSoapActionSet?.Count) ? context.ResponseSoapActionSet.First() : null;

            if (string.IsNullOrEmpty(action))
            {
                action = context?.RequestSoapActionSet?.First();
            }

            var message = SoapHelper.PrepareResponse2(response, action, context?.MessageVersion);

            WriteResponse(message, context?.HttpResponse);
        }

        private void WriteResponseNotSupportedError(HttpListenerResponse httpResponse, MessageVersion messageVersion)
        {
            var reply = OnvifHelper.CreateActionNotSupportedErrorMessage(messageVersion);

            WriteResponse(reply.ToString(), httpResponse);
        }

        private void WriteResponse(string message, HttpListenerResponse httpResponse)
        {
            var bytes = Encoding.UTF8.GetBytes(message);

            httpResponse.ContentLength64 = bytes.Length;
            httpResponse.OutputStream.Write(bytes, 0, bytes.Length);

            Logger.Debug(() => $"TRACE: Sending response:\r\n\"{message}\"");
        }

        private Dictionary<string, object> GetLogScope()
        {
            if (_resourceId == -1)
            {
                return new Dictionary<string, object>();
            }
            else
            {
                return new Dictionary<string, object>()
                {
                    { "ResourceId", _resourceId }
                };
            }
        }

        private static string MaskPasswords(string requestXml)
        {
            if (string.IsNullOrEmpty(requestXml))
            {
                return requestXml;
            }

            return Regex.Replace(requestXml, @"(<(?:[\w-]+:)?Password\b[^>]*>)[^<]*(</)", "$1***$2");
        }

        private void LogRequest(string requestXml, HashSet<string> actionSet, HttpListenerRequest httpRequest)
        {
            if (null != actionSet && 0 < actionSet.Count)
            {
                var actions = string.Join(", ", actionSet);
                Logger.Debug(() => $"TRACE: Request action(s)=[{actions}] from {httpRequest.RemoteEndPoint}:\r\n{XmlUtils.FormatXml(MaskPasswords(requestXml))}");
            }
            else
            {
                Logger.Debug(() => $"TRACE: Request with no action from {httpRequest.RemoteEndPoint}:\r\n{XmlUtils.FormatXml(MaskPasswords(requestXml))}");
            }
        }

        public void HandleRequest(HttpListenerContext httpListenerContext, WaitHandle waitHandle)
        {
            using (Logger.PushScopeProperties(GetLogScope()))
            {
                var httpRequest = httpListenerContext.Request;
                var httpResponse = httpListenerContext.Response;

                _lock.EnterReadLock();

                MessageVersion messageVersion = _messageVersions[0];

                try
                {
                    var contentType = new ContentType(httpRequest.ContentType);
                    if (contentType.MediaType != "application/soap+xml")
                    {
                        throw new ArgumentException();
                    }

                    httpResponse.StatusCode = 200;
                    httpResponse.ContentEncoding = Encoding.UTF8;
                    httpResponse.SendChunked = false;
                    httpResponse.ContentType = new ContentType() { MediaType = "application/soap+xml" }.ToString();

                    var context = new ProcessingContext
                    {
                        TerminationEvent = waitHandle,
                        HttpListenerContext = httpListenerContext,
                        HttpRequest = httpRequest,
                        HttpResponse = httpResponse,
                        RequestXml = SoapHelper.GetRequestXml(httpRequest.InputStream),
                        RequestTo = null,
                        RequestSoapActionSet = new HashSet<string>(),
                        MessageVersion = messageVersion,
                    };

                    if (!string.IsNullOrEmpty(contentType.Parameters["action"]))
                    {
                        context.RequestSoapActionSet.Add(contentType.Parameters["action"]);
                    }

                    LogRequest(context.RequestXml, context.RequestSoapActionSet, httpRequest);

                    SoapHelper.TryGetActionAndMessageVersion(context.RequestXml, _messageVersions, out HashSet<string> soapActionSet, out MessageVersion newMessageVersion, out Uri requestTo, out Dictionary<string, string> envelopeNamespaces);
                    if (null != soapActionSet)
                    {
                        context.RequestSoapActionSet.UnionWith(soapActionSet);
                    }

                    context.RequestTo = requestTo;
                    context.EnvelopeNamespaces = envelopeNamespaces;

                    if (null != newMessageVersion)
                    {
                        context.MessageVersion = newMessageVersion;
                    }

                    using (RequestContext.Push(context))
                    {
                        var processed = false;

                        if (0 < context.RequestSoapActionSet.Count)
                        {
                            if (context.RequestActionStartsWith("http://www.onvif.org/ver10/device/wsdl", StringComparison.OrdinalIgnoreCase))
                            {
                                processed |= ProcessDeviceRequest(context);
                            }
                            if (context.RequestActionStartsWith("http://www.onvif.org/ver10/media/wsdl", StringComparison.OrdinalIgnoreCase))
                            {
                                processed |= ProcessMediaRequest(context);
                            }
                            if (context.RequestActionStartsWith("http://www.onvif.org/ver20/media/wsdl", StringComparison.OrdinalIgnoreCase))
                            {
                                processed |= ProcessMedia2Request(context);
                            }
                            if (context.RequestActionStartsWith("http://www.onvif.org/ver10/deviceIO/wsdl", StringComparison.OrdinalIgnoreCase))
                            {
                                processed |= ProcessDeviceIoRequest(context);
                            }
                            if (context.RequestActionStartsWith("http://www.onvif.org/ver10/events/wsdl", StringComparison.OrdinalIgnoreCase))
                            {
                                processed |= ProcessDeviceEvents(context);
                            }
                            if (context.RequestActionStartsWith("http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager", StringComparison.OrdinalIgnoreCase) ||
                                context.RequestActionStartsWith("http://www.onvif.org/ver10/events/wsdl/PullPointSubscription", StringComparison.OrdinalIgnoreCase))
                            {
                                processed |= ProcessSubscriptions(context);
                            }
                            if (context.RequestActionStartsWith("http://www.onvif.org/ver10/recording/wsdl", StringComparison.OrdinalIgnoreCase))
                            {
                                processed |= ProcessRecordingRequest(context);
                            }
                            if (context.RequestActionStartsWith("http://www.onvif.org/ver10/search/wsdl", StringComparison.OrdinalIgnoreCase))
                            {
                                processed |= ProcessSearchRequest(context);
                            }
                            if (context.RequestActionStartsWith("http://www.onvif.org/ver10/replay/wsdl", StringComparison.OrdinalIgnoreCase))
                            {
                                processed |= ProcessReplayRequest(context);
                            }
                        }

                        if (!processed)
                        {
                            if (null != context.RequestSoapActionSet && 0 < context.RequestSoapActionSet.Count)
                            {
                                Logger.Warn(() => "DEBUG: Action \"" + context.RequestSoapActionSet.First() + "\" not supported");
                            }
                            else
                            {
                                Logger.Warn(() => "WARNING: Empty action not supported");
                            }

                            httpResponse.StatusCode = 400;
                            httpResponse.StatusDescription = "Action not supported";

                            WriteResponseNotSupportedError(httpResponse, messageVersion);
                        }
                    }
                }
                catch (NotImplementedException ex)
                {
                    Logger.Warn(() => "DEBUG: " + ex.Message);

                    httpResponse.StatusCode = 400;
                    httpResponse.StatusDescription = "Action not supported";

                    WriteResponseNotSupportedError(httpResponse, messageVersion);
                }
                catch (OnvifFaultException ex)
                {
                    Logger.Warn(() => "WARNING: " + ex.Message);

                    httpResponse.StatusCode = 400;
                    var reply = OnvifHelper.CreateFaultMessage(ex.CreateMessageFault(), messageVersion);
                    WriteResponse(reply.ToString(), httpResponse);
                }
                catch (Exception ex)
                {
                    Logger.Warn(() => "WARNING: " + ex.Message);

                    httpResponse.StatusCode = 400;
                    var reply = OnvifHelper.CreateUnknownErrorMessage(messageVersion);
                    WriteResponse(reply.ToString(), httpResponse);
                }
                finally
                {
                    _lock.ExitReadLock();
                }
            }
        }
    }
}
