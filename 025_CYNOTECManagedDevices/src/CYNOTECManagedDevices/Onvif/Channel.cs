/*
 * Holds one ONVIF channel's identity, video source token, configuration, opaque data string and
 * cancellation token, along with a mutable set of configuration flags. The constructor reads the
 * main and sub stream profile tokens once from the configuration and caches them, so later lookups
 * by stream kind come from that array rather than from the configuration.
 */
namespace CYNOTECManagedDevices.Onvif
{
    using System.Collections.Generic;
    using System.Threading;

    using CYNOTECManagedDevices.Serialization.Data;

    internal class Channel
    {
        private readonly string[] _profileTokens;

        public Channel(int id, string videoSourceToken, ChannelConfiguration configuration, string data, CancellationToken cancellationToken)
        {
            Id = id;
            VideoSourceToken = videoSourceToken;
            Configuration = configuration;
            Data = data;
            CancellationToken = cancellationToken;

            // Slot 0 holds the main stream token and slot 1 the sub stream token, so
            // GetProfileToken relies on the StreamKind values matching these positions; a slot is
            // null when that stream's configuration is missing.
            _profileTokens = new[]
                             {
                                 GetVideoStreamConfiguration(StreamKind.MainStream)?.ProfileToken,
                                 GetVideoStreamConfiguration(StreamKind.SubStream)?.ProfileToken
                             };
        }

        public string AudioOutputProfileToken { get; set; }

        public CancellationToken CancellationToken { get; }

        public ChannelConfiguration Configuration { get; }

        public ConfigurationFlags ConfigurationFlags { get; private set; }

        public string Data { get; }

        public int Id { get; }

        public string VideoSourceToken { get; }

        public string GetProfileToken(StreamKind stream)
        {
            // A StreamKind value outside 0..1 throws IndexOutOfRangeException instead of returning
            // null.
            return _profileTokens[(int) stream];
        }

        public IEnumerable<string> GetProfileTokens()
        {
            // Returns the cached array itself, which can contain null entries for unconfigured
            // streams.
            return _profileTokens;
        }

        public VideoStreamConfiguration GetVideoStreamConfiguration(StreamKind stream)
        {
            switch (stream)
            {
                case StreamKind.MainStream:
                    // Yields null if either Configuration or its OnvifConfiguration is null.
                    return (Configuration?.OnvifConfiguration?.MainStreamConfiguration);
                case StreamKind.SubStream:
                    return (Configuration?.OnvifConfiguration?.SubStreamConfiguration);
                default:
                    return null;
            }
        }

        /// <summary>
        ///     Sets or resets the <see cref="ConfigurationFlags" /> according to the value of <paramref name="value" />.
        /// </summary>
        /// <param name="configurationFlags">The flags.</param>
        /// <param name="value"><b>true</b> to set the <paramref name="configurationFlags" />; otherwise <b>false</b>.</param>
        public void SetConfigurationFlag(ConfigurationFlags configurationFlags, bool value)
        {
            if (value)
            {
                ConfigurationFlags |= configurationFlags;
                return;
            }
            // Clears only the given bits: with flags A|B set, clearing B leaves A.
            ConfigurationFlags &= ~configurationFlags;
        }
    }
}
