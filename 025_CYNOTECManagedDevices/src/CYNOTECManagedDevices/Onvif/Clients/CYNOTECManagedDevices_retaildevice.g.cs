namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal class AnalyticsEngineClient10 : CYNOTECManagedDevices.Onvif.Clients.Client<CYNOTECManagedDevices.Onvif.Clients.AnalyticsEngineServiceClient10>
    {
        public Wcf.MessageContracts.Onvif.Capabilities6 GetServiceCapabilities(CYNOTECManagedDevices.Onvif.Clients.Context context)
        {
            if (context == null)
            {
                throw new System.ArgumentNullException(nameof(context));
            }

            return context.GetOrCreate<Wcf.MessageContracts.Onvif.Capabilities6>(
                CacheId.GetServiceCapabilities(),
                () => Execute<Wcf.MessageContracts.Onvif.Capabilities6>(
                    channel => channel.GetServiceCapabilities(new Wcf.MessageContracts.Onvif.Ver20.Analytics.GetServiceCapabilitiesRequest(), context.CancellationToken).Capabilities,
                    false),
                DeviceOnvif.CacheId.Device());
        }

        public Wcf.MessageContracts.Onvif.MetadataInfo[] GetSupportedMetadata(CYNOTECManagedDevices.Onvif.Clients.Context context)
        {
            if (context == null)
            {
                throw new System.ArgumentNullException(nameof(context));
            }

            return context.GetOrCreate<Wcf.MessageContracts.Onvif.MetadataInfo[]>(
                CacheId.GetSupportedMetadata(),
                () => Execute<Wcf.MessageContracts.Onvif.MetadataInfo[]>(
                    channel => channel.GetSupportedMetadata(new Wcf.MessageContracts.Onvif.Ver20.Analytics.GetSupportedMetadataRequest(), context.CancellationToken).AnalyticsModule,
                    false),
                DeviceOnvif.CacheId.Device());
        }

        public static class CacheId
        {
            public static readonly System.Func<string> GetServiceCapabilities = () => "AnalyticsEngineClient10.GetServiceCapabilities()";

            public static readonly System.Func<string> GetSupportedMetadata = () => "AnalyticsEngineClient10.GetSupportedMetadata()";
        }
    }

    internal class AnalyticsEngineClient20 : CYNOTECManagedDevices.Onvif.Clients.Client<CYNOTECManagedDevices.Onvif.Clients.AnalyticsEngineServiceClient10>
    {
        public Wcf.MessageContracts.Onvif.Capabilities6 GetServiceCapabilities(CYNOTECManagedDevices.Onvif.Clients.Context context)
        {
            if (context == null)
            {
                throw new System.ArgumentNullException(nameof(context));
            }

            return context.GetOrCreate<Wcf.MessageContracts.Onvif.Capabilities6>(
                CacheId.GetServiceCapabilities(),
                () => Execute<Wcf.MessageContracts.Onvif.Capabilities6>(
                    channel => channel.GetServiceCapabilities(new Wcf.MessageContracts.Onvif.Ver20.Analytics.GetServiceCapabilitiesRequest(), context.CancellationToken).Capabilities,
                    false),
                DeviceOnvif.CacheId.Device());
        }

        public Wcf.MessageContracts.Onvif.MetadataInfo[] GetSupportedMetadata(CYNOTECManagedDevices.Onvif.Clients.Context context)
        {
            if (context == null)
            {
                throw new System.ArgumentNullException(nameof(context));
            }

            return context.GetOrCreate<Wcf.MessageContracts.Onvif.MetadataInfo[]>(
                CacheId.GetSupportedMetadata(),
                () => Execute<Wcf.MessageContracts.Onvif.MetadataInfo[]>(
                    channel => channel.GetSupportedMetadata(new Wcf.MessageContracts.Onvif.Ver20.Analytics.GetSupportedMetadataRequest(), context.CancellationToken).AnalyticsModule,
                    false),
                DeviceOnvif.CacheId.Device());
        }

        public static class CacheId
        {
            public static readonly System.Func<string> GetServiceCapabilities = () => "AnalyticsEngineClient20.GetServiceCapabilities()";

            public static readonly System.Func<string> GetSupportedMetadata = () => "AnalyticsEngineClient20.GetSupportedMetadata()";
        }
    }

    internal abstract class ServiceClient : CYNOTECManagedDevices.Onvif.Clients.IClient
    {
        private readonly System.ServiceModel.Channels.MessageVersion _messageVersion;
        private System.Collections.Generic.IList<System.ServiceModel.Channels.AddressHeader> _addressHeaders;
        private ClientConfig _clientConfig;
        private NetworkConfig _networkConfig;
        private string _servicePath;
        private readonly object _lock = new object();

        protected ServiceClient(System.ServiceModel.Channels.MessageVersion messageVersion)
        {
            _messageVersion = messageVersion;
        }

        public void Initialize(string servicePath, NetworkConfig networkConfig, ClientConfig clientConfig)
        {
            lock (_lock)
            {
                _servicePath = servicePath;
                _networkConfig = networkConfig;
                _clientConfig = clientConfig;
            }
        }

        public void SetHeaders(System.Collections.Generic.IList<System.ServiceModel.Channels.AddressHeader> addressHeaders)
        {
            lock (_lock)
            {
                _addressHeaders = addressHeaders;
            }
        }

        protected TResult Execute<TRequest, TResult>(string action, TRequest request, System.Threading.CancellationToken cancellationToken)
        {
            return Execute<TRequest, TResult>(action, request, null, cancellationToken);
        }

        protected TResult Execute<TRequest, TResult>(string action, TRequest request, OperationContext operationContext, System.Threading.CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            System.Collections.Generic.IList<System.ServiceModel.Channels.AddressHeader> addressHeaders;
            NetworkConfig networkConfig;
            ClientConfig clientConfig;
            string servicePath;
            lock (_lock)
            {
                networkConfig = _networkConfig;
                clientConfig = _clientConfig;
                addressHeaders = _addressHeaders;
                servicePath = _servicePath;
            }

            AuthentificationOptions options = clientConfig.AuthenticationOptions;
            if (options.HasFlag(AuthentificationOptions.Digest | AuthentificationOptions.Wss))
            {
                return Execute<TRequest, TResult>(action, request, servicePath, addressHeaders, networkConfig, clientConfig, AuthMode.Digest | AuthMode.Wss, operationContext, cancellationToken);
            }

            if (options.HasFlag(AuthentificationOptions.Wss))
            {
                return Execute<TRequest, TResult>(action, request, servicePath, addressHeaders, networkConfig, clientConfig, AuthMode.Wss, operationContext, cancellationToken);
            }

            if (options.HasFlag(AuthentificationOptions.Digest))
            {
                try
                {
                    return Execute<TRequest, TResult>(action, request, servicePath, addressHeaders, networkConfig, clientConfig, AuthMode.Digest, operationContext, cancellationToken);
                }
                catch (OnvifFaultException ex)
                {
                    if (!MessageFaultHelper.IsUnauthorized(ex.Code))
                    {
                        throw;
                    }
                }

                clientConfig.UpdateAuthenticationOptionsFlags(AuthentificationOptions.Wss, true);
                return Execute<TRequest, TResult>(action, request, servicePath, addressHeaders, networkConfig, clientConfig, AuthMode.Wss, operationContext, cancellationToken);
            }

            return Execute<TRequest, TResult>(action, request, servicePath, addressHeaders, networkConfig, clientConfig, AuthMode.None, operationContext, cancellationToken);
        }

        private TResult Execute<TRequest, TResult>(string action, TRequest request, string servicePath, System.Collections.Generic.IList<System.ServiceModel.Channels.AddressHeader> addressHeaders, NetworkConfig networkConfig, ClientConfig clientConfig, AuthMode authMode, OperationContext operationContext, System.Threading.CancellationToken cancellationToken)
        {
            var webRequest = SoapHelper.CreateWebRequest<TRequest>(action, request, servicePath, addressHeaders, networkConfig, clientConfig, authMode, _messageVersion);
            string response = SoapHelper.GetResponse(webRequest, action, _messageVersion, cancellationToken);
            if (operationContext != null)
            {
                operationContext.Response = response;
            }

            return SoapHelper.DeserializeResponse<TResult>(response, _messageVersion);
        }

        [System.Flags]
        internal enum AuthMode : int
        {
            None = 0,
            Digest = 1,
            Wss = 2,
        }
    }

    internal class ClientFactory
    {
        public static readonly CYNOTECManagedDevices.Onvif.Clients.ClientFactory Default = new ClientFactory();

        private readonly System.Collections.Generic.IReadOnlyDictionary<System.Type, ServiceInfo> _knownServices =
            System.Linq.Enumerable.ToDictionary(
                new System.Collections.Generic.List<ServiceInfo>
                {
                    ServiceInfo.Create<DeviceClient10>("http://www.onvif.org/ver10/device/wsdl", () => new DeviceClient10(), x => x?.Device?.XAddr),
                    ServiceInfo.Create<MediaClient20>("http://www.onvif.org/ver20/media/wsdl", () => new MediaClient20(), null),
                    ServiceInfo.Create<MediaClient10>("http://www.onvif.org/ver10/media/wsdl", () => new MediaClient10(), x => x?.Media?.XAddr),
                    ServiceInfo.Create<PtzClient20>("http://www.onvif.org/ver20/ptz/wsdl", () => new PtzClient20(), null),
                    ServiceInfo.Create<PtzClient10>("http://www.onvif.org/ver10/ptz/wsdl", () => new PtzClient10(), x => x?.PTZ?.XAddr),
                    ServiceInfo.Create<ImagingClient20>("http://www.onvif.org/ver20/imaging/wsdl", () => new ImagingClient20(), null),
                    ServiceInfo.Create<ImagingClient10>("http://www.onvif.org/ver10/imaging/wsdl", () => new ImagingClient10(), x => x?.Imaging?.XAddr),
                    ServiceInfo.Create<EventMonitor>("http://www.onvif.org/ver10/events/wsdl", () => new EventMonitor(), x => x?.Events?.XAddr),
                    ServiceInfo.Create<RuleEngineClient20>("http://www.onvif.org/ver20/analytics/wsdl", () => new RuleEngineClient20(), null),
                    ServiceInfo.Create<RuleEngineClient10>("http://www.onvif.org/ver10/analytics/wsdl", () => new RuleEngineClient10(), x => x?.Analytics?.XAddr),
                    ServiceInfo.Create<AnalyticsEngineClient20>("http://www.onvif.org/ver20/analytics/wsdl", () => new AnalyticsEngineClient20(), null),
                    ServiceInfo.Create<AnalyticsEngineClient10>("http://www.onvif.org/ver10/analytics/wsdl", () => new AnalyticsEngineClient10(), x => x?.Analytics?.XAddr),
                    ServiceInfo.Create<EventPortServiceClient>("http://www.onvif.org/ver10/events/wsdl", () => new EventPortServiceClient(), x => x?.Events?.XAddr),
                    ServiceInfo.Create<EventPortServiceClient10>("http://www.onvif.org/ver10/events/wsdl", () => new EventPortServiceClient10(), x => x?.Events?.XAddr),
                    ServiceInfo.Create<DeviceServiceClient10>("http://www.onvif.org/ver10/device/wsdl", () => new DeviceServiceClient10(), x => x?.Device?.XAddr),
                    ServiceInfo.Create<MediaServiceClient10>("http://www.onvif.org/ver10/media/wsdl", () => new MediaServiceClient10(), x => x?.Media?.XAddr),
                    ServiceInfo.Create<MediaServiceClient20>("http://www.onvif.org/ver20/media/wsdl", () => new MediaServiceClient20(), x => x?.Media?.XAddr),
                    ServiceInfo.Create<DeviceIOClient10>("http://www.onvif.org/ver10/deviceio/wsdl", () => new DeviceIOClient10(), x => x?.Device?.XAddr),
                    ServiceInfo.Create<RecordingClient10>("http://www.onvif.org/ver10/recording/wsdl", () => new RecordingClient10(), null),
                    ServiceInfo.Create<SearchClient10>("http://www.onvif.org/ver10/search/wsdl", () => new SearchClient10(), null),
                    ServiceInfo.Create<ReplayClient10>("http://www.onvif.org/ver10/replay/wsdl", () => new ReplayClient10(), null),
                    ServiceInfo.Create<DeviceIOServiceClient10>("http://www.onvif.org/ver10/deviceio/wsdl", () => new DeviceIOServiceClient10(), null),
                    ServiceInfo.Create<RecordingServiceClient10>("http://www.onvif.org/ver10/recording/wsdl", () => new RecordingServiceClient10(), null),
                    ServiceInfo.Create<SearchServiceClient10>("http://www.onvif.org/ver10/search/wsdl", () => new SearchServiceClient10(), null),
                    ServiceInfo.Create<ReplayServiceClient10>("http://www.onvif.org/ver10/replay/wsdl", () => new ReplayServiceClient10(), null),
                },
                x => x.Type);

        public bool ServiceExists<T>(Wcf.MessageContracts.Onvif.Service[] services) where T : CYNOTECManagedDevices.Onvif.Clients.IClient
        {
            ServiceInfo serviceInfo;
            if (!_knownServices.TryGetValue(typeof(T), out serviceInfo))
            {
                return false;
            }

            if (serviceInfo == null)
            {
                return false;
            }

            var service = services != null
                ? System.Linq.Enumerable.FirstOrDefault(services, x => x.Namespace.Equals(serviceInfo.Namespace, System.StringComparison.InvariantCultureIgnoreCase))
                : null;
            return service != null;
        }

        public T CreateClient<T>(Wcf.MessageContracts.Onvif.Capabilities9 capabilities, Wcf.MessageContracts.Onvif.Service[] services, CYNOTECManagedDevices.Onvif.NetworkConfig networkConfig, CYNOTECManagedDevices.Onvif.Clients.ClientConfig clientConfig) where T : CYNOTECManagedDevices.Onvif.Clients.IClient
        {
            Logging.LoggerExtensions.LogDebug(Logger.Default, "CreateClient: " + typeof(T).Name);
            if (capabilities == null && services == null)
            {
                throw new System.Exception("Failed to create client " + typeof(T).Name);
            }

            ServiceInfo serviceInfo;
            if (!_knownServices.TryGetValue(typeof(T), out serviceInfo))
            {
                return default(T);
            }

            if (serviceInfo == null)
            {
                return default(T);
            }

            try
            {
                var service = services != null
                    ? System.Linq.Enumerable.FirstOrDefault(services, x => x.Namespace.Equals(serviceInfo.Namespace, System.StringComparison.InvariantCultureIgnoreCase))
                    : null;
                if (service != null)
                {
                    IClient client = serviceInfo.FactoryMethod();
                    string path = GetPath(service.XAddr);
                    client.Initialize(path, networkConfig, clientConfig);
                    return (T)client;
                }

                if (serviceInfo.GetAddress != null)
                {
                    string address = serviceInfo.GetAddress(capabilities);
                    if (string.IsNullOrEmpty(address))
                    {
                        return default(T);
                    }

                    string path = GetPath(address);
                    IClient client = serviceInfo.FactoryMethod();
                    client.Initialize(path, networkConfig, clientConfig);
                    return (T)client;
                }
            }
            catch (System.Exception ex)
            {
                Logging.LoggerExtensions.LogError(Logger.Default, ex);
            }

            return default(T);
        }

        private string GetPath(string address)
        {
            var uri = new System.Uri(address);
            return uri.PathAndQuery;
        }

        public T CreateClient<T>(string address, CYNOTECManagedDevices.Onvif.NetworkConfig networkConfig, CYNOTECManagedDevices.Onvif.Clients.ClientConfig clientConfig) where T : CYNOTECManagedDevices.Onvif.Clients.IClient
        {
            ServiceInfo serviceInfo;
            if (!_knownServices.TryGetValue(typeof(T), out serviceInfo))
            {
                return default(T);
            }

            if (serviceInfo == null)
            {
                return default(T);
            }

            IClient client = serviceInfo.FactoryMethod();
            client.Initialize(address, networkConfig, clientConfig);
            return (T)client;
        }

        private class ServiceInfo
        {
            public readonly System.Func<IClient> FactoryMethod;
            public readonly System.Func<Wcf.MessageContracts.Onvif.Capabilities9, string> GetAddress;
            public readonly string Namespace;
            public readonly System.Type Type;

            private ServiceInfo(string @namespace, System.Type type, System.Func<IClient> factoryMethod, System.Func<Wcf.MessageContracts.Onvif.Capabilities9, string> getXAddr = null)
            {
                Namespace = @namespace;
                Type = type;
                FactoryMethod = factoryMethod;
                GetAddress = getXAddr;
            }

            public static ServiceInfo Create<T>(string @namespace, System.Func<T> factoryMethod, System.Func<Wcf.MessageContracts.Onvif.Capabilities9, string> getXAddr = null) where T : IClient
            {
                return new ServiceInfo(@namespace, typeof(T), () => factoryMethod(), getXAddr);
            }
        }
    }

    internal class Context
    {
        private readonly System.Runtime.Caching.ObjectCache _cache;
        private readonly System.Threading.CancellationToken _cancellationToken;
        private readonly System.Collections.Generic.ISet<string> _usedKeys;

        public Context(System.Runtime.Caching.ObjectCache cache, System.Threading.CancellationToken cancellationToken)
        {
            _cache = cache;
            _cancellationToken = cancellationToken;
            _usedKeys = new System.Collections.Generic.HashSet<string>();
        }

        public System.Threading.CancellationToken CancellationToken => _cancellationToken;

        public bool AddDependency(string key) => _usedKeys.Add(key);

        public T GetOrCreate<T>(string key, System.Func<CYNOTECManagedDevices.Onvif.ICacheableValue<T>> create, params string[] dependencies)
        {
            _usedKeys.Add(key);
            return CacheHelpers.GetOrCreate<T>(_cache, key, create, dependencies);
        }

        public T GetOrCreate<T>(string key, System.Func<CYNOTECManagedDevices.Onvif.Clients.Context, T> create)
        {
            var context = new Context(_cache, _cancellationToken);
            object value = CacheHelpers.GetOrCreate(
                _cache,
                key,
                () => (object)create(context),
                () => (System.Collections.Generic.ICollection<string>)context._usedKeys);

            foreach (string usedKey in context._usedKeys)
            {
                AddDependency(usedKey);
            }

            AddDependency(key);
            return (T)value;
        }

        public void RemoveFromCache(string key)
        {
            _cache?.Remove(key, null);
        }

        public void UpdateCache(string key, object value, System.DateTimeOffset absoluteExpiration, params string[] dependencies)
        {
            var cache = _cache;
            if (cache == null)
            {
                return;
            }

            CacheHelpers.Set(cache, key, value, absoluteExpiration, dependencies);
        }
    }
}
