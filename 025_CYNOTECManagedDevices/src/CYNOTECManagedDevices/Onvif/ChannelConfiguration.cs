/*
 * Immutable bundle of the four per-channel configuration sections: ONVIF, RTSP, edge and events.
 * All four are set once through the constructor and exposed through get-only properties, so a
 * channel's settings can be passed around as one object.
 */
using CYNOTECManagedDevices.Serialization.Data;

namespace CYNOTECManagedDevices.Onvif
{
    internal class ChannelConfiguration
    {
        public ChannelConfiguration(
            OnvifConfiguration onvifConfiguration,
            RtspConfiguration rtspConfiguration,
            EdgeConfiguration edgeConfiguration,
            EventsConfiguration messageHandlersConfiguration)
        {
            OnvifConfiguration = onvifConfiguration;
            RtspConfiguration = rtspConfiguration;
            EdgeConfiguration = edgeConfiguration;
            // The events section comes from the parameter named for message handlers.
            EventsConfiguration = messageHandlersConfiguration;
        }

        public EdgeConfiguration EdgeConfiguration { get; }

        public OnvifConfiguration OnvifConfiguration { get; }

        public RtspConfiguration RtspConfiguration { get; }

        public EventsConfiguration EventsConfiguration { get; }
    }
}
