/*
 * Mutable counterpart of the channel configuration bundle, holding the options object for each of
 * the four sections. Every property is settable and starts out null.
 */
using CYNOTECManagedDevices.Serialization.Data;

namespace CYNOTECManagedDevices.Onvif
{
    internal class ChannelConfigurationOptions
    {
        public EdgeConfigurationOptions EdgeConfigurationOptions { get; set; }
        public OnvifConfigurationOptions OnvifConfigurationOptions { get; set; }
        public RtspConfigurationOptions RtspConfigurationOptions { get; set; }
        public EventsConfigurationOptions EventsConfigurationOptions { get; set; }
    }
}
