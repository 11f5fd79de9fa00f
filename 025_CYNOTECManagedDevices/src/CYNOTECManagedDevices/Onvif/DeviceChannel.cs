/*
 * Describes one device channel: its configuration, the two stream profile tokens derived from that
 * configuration once at construction, and the enabled event handlers grouped by message source.
 * AudioOutputProfileToken, TransportConfigRtsp and ConfigurationFlags can be changed later; the
 * other values are fixed for the channel's lifetime.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Logging;
using CYNOTECManagedDevices.Common;
using CYNOTECManagedDevices.Serialization.Data;

namespace CYNOTECManagedDevices.Onvif
{
    class DeviceChannel
    {
        private readonly string[] _profileTokens;

        public DeviceChannel(int id, ChannelConfiguration configuration, string dataHash, CancellationToken cancellationToken)
        {
            Id = id;
            Configuration = configuration;
            DataHash = dataHash;
            CancellationToken = cancellationToken;
            // Configuration has to be assigned first, because GetVideoStreamConfiguration reads
            // it; an entry is null when that stream has no configuration.
            _profileTokens = new[]
            {
                GetVideoStreamConfiguration(StreamKind.MainStream)?.ProfileToken,
                GetVideoStreamConfiguration(StreamKind.SubStream)?.ProfileToken
            };
            // Only enabled handlers are kept, grouped by MessageSource; the whole dictionary is
            // null if any part of the configuration chain is missing.
            ActiveMessageHandlers = configuration?.EventsConfiguration?.Events?.Where(x => x.IsEnabled)
                .GroupBy(x => x.MessageSource)
                .ToDictionary(x => x.Key, x => x.ToArray());
        }

        public string AudioOutputProfileToken { get; set; }
        public CancellationToken CancellationToken { get; }
        public ChannelConfiguration Configuration { get; }
        public Dictionary<MessageSource, MessageHandler[]> ActiveMessageHandlers { get; }
        public TransportConfigRtsp TransportConfigRtsp { get; set; }
        public ConfigurationFlags ConfigurationFlags { get; private set; }
        public string DataHash { get; }
        public int Id { get; }

        public string GetProfileToken(StreamKind stream)
        {
            // Indexes by the enum's integer value, so it relies on MainStream and SubStream
            // mapping to 0 and 1 in the order the array was filled.
            return _profileTokens[(int)stream];
        }

        public IEnumerable<string> GetProfileTokens()
        {
            // Always yields two entries, main then sub, which may include nulls.
            return _profileTokens;
        }

        public VideoStreamConfiguration GetVideoStreamConfiguration(StreamKind stream)
        {
            switch (stream)
            {
                case StreamKind.MainStream:
                    return Configuration?.OnvifConfiguration?.MainStreamConfiguration;
                case StreamKind.SubStream:
                    return Configuration?.OnvifConfiguration?.SubStreamConfiguration;
            }

            return null;
        }

        public void SetConfigurationFlag(ConfigurationFlags configurationFlags, bool value)
        {
            // Sets or clears only the given bits, leaving the others intact: with Configuration
            // already set, passing Capabilities with true gives both, and passing Configuration
            // with false then leaves only Capabilities.
            if (value)
                ConfigurationFlags |= configurationFlags;
            else
                ConfigurationFlags &= ~configurationFlags;
        }
    }
}
