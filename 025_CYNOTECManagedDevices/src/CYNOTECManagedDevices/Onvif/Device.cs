/*
 * Wraps an ONVIF client for one configured device, keeping its settings, an optional per-device
 * memory cache and a cancellation token. Each query builds a Context that pairs the cache with a
 * token and hands it to the client. The static constructor sets process-wide TLS options before
 * any instance exists. Construction and Reset both clear the device's cache entries through
 * DeviceOnvif.CacheId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Threading;
using CYNOTECManagedDevices.Configuration;
using CYNOTECManagedDevices.Onvif.Clients;
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif
{
    class Device : IDisposable
    {
        /// <summary>
        /// ServicePointManager.SecurityProtocol is process-wide, so this choice applies to every
        /// HTTPS connection in the process, not only ONVIF ones.
        /// </summary>
        static Device()
        {
            // SSL 3 is left out: .NET refuses it (NotSupportedException), which made the whole class unusable.
            System.Net.ServicePointManager.SecurityProtocol =
                System.Net.SecurityProtocolType.Tls |
                System.Net.SecurityProtocolType.Tls11 |
                System.Net.SecurityProtocolType.Tls12;
        }
        public Device(
            NetworkConfig networkConfig,
            DigitalOutputConfig[] digitalOutputConfigs,
            int deviceId,
            OnvifClientOptions onvifClientOptions,
            CancellationToken cancellationToken)
        {
            this.NetworkConfig = networkConfig;
            this.DigitalOutputConfigs = digitalOutputConfigs;
            this.DeviceId = deviceId;
            this.CancellationToken = cancellationToken;

            this.Client = new OnvifClient(networkConfig, onvifClientOptions);

            // When DisableCache is set, _cache stays null and every Context carries a null cache.
            if (!onvifClientOptions.DisableCache)
            {
                // The cache name joins username, host and port, so user "op" on host "cam" port 80
                // gives "op@cam:80".
                this._cache = new MemoryCache(string.Format("{0}@{1}:{2}", networkConfig.Username, networkConfig.Host, networkConfig.Port));
            }

            // This must follow the _cache assignment because GetContext reads _cache.
            DeviceOnvif.CacheId.ResetDevice(GetContext());
        }

        public readonly OnvifClient Client;
        public readonly NetworkConfig NetworkConfig;
        public CancellationToken CancellationToken
        {
            get;
        }
        public int DeviceId
        {
            get;
        }
        public DigitalOutputConfig[] DigitalOutputConfigs
        {
            get;
        }

        /// <summary>
        /// Null when caching is disabled; Dispose copes with that through the null-conditional
        /// call.
        /// </summary>
        readonly ObjectCache _cache;

        public void Dispose()
        {
            (this._cache as IDisposable)?.Dispose();
        }

        public Context GetContext(CancellationToken cancellationToken)
        {
            return new Context(this._cache, cancellationToken);
        }

        public Context GetContext()
        {
            return new Context(this._cache, this.CancellationToken);
        }

        public DeviceConfiguration GetDeviceConfiguration(Context context)
        {
            return Client.GetConfiguration(context);
        }

        public VideoSourceConfiguration GetVideoSourceConfiguration(int channelId, Context context)
        {
            var videoSourceConfigs = this.Client.GetVideoSourceConfigurations(context);
            // channelId is a zero-based index; with two configurations, channelId 2 returns null.
            if (videoSourceConfigs == null || channelId >= videoSourceConfigs.Count)
            {
                return null;
            }

            var videoSourceConfig = videoSourceConfigs[channelId];
            // A second request fetches the full configuration by the token from the list.
            return this.Client.GetVideoSourceConfiguration(videoSourceConfig.token, context);
        }

        public TimeSpan GetTimeDifference(CancellationToken cancellationToken)
        {
            TimeSpan? timeDifference = this.Client.GetDeviceTimeOffset(cancellationToken);
            // An unknown offset is reported as zero, so callers cannot tell it apart from clocks
            // that agree.
            if (timeDifference == null)
            {
                return TimeSpan.Zero;
            }
            return timeDifference.Value;
        }

        public void Reset()
        {
            Logger.Default.LogTrace("");
            // CancellationToken.None lets the reset run even after the device's own token is
            // cancelled.
            DeviceOnvif.CacheId.ResetDevice(GetContext(CancellationToken.None));
            Client.Reset();
        }
    }
}
