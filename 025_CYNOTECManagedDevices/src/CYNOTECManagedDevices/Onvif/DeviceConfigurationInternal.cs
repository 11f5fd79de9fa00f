/*
 * Holds a device's ONVIF setup while it is being built: a media version plus video sources, each
 * owning its profiles with encoder settings, encoder options, PTZ and video source configuration.
 * A video source converts to the serialization data type by copying its name and token and mapping
 * each profile through AsProfileConfiguration.
 */
using System.Collections.Generic;
using System.Linq;
using CYNOTECManagedDevices.Serialization.Data;

namespace CYNOTECManagedDevices.Onvif
{
    internal class DeviceConfigurationInternal
    {
        public DeviceConfigurationInternal()
        {
            // The list is created here and the property has no setter, so callers fill this
            // instance rather than replacing it.
            VideoSourceConfigurations = new List<VideoSourceConfigurationInternal>();
        }

        public System.Version MediaVersion { get; set; }

        public List<VideoSourceConfigurationInternal> VideoSourceConfigurations { get; }
    }
    internal class VideoSourceConfigurationInternal
    {
        public VideoSourceConfigurationInternal()
        {
            ProfileConfigurations = new List<ProfileConfigurationInternal>();
        }

        public string Name { get; set; }

        public List<ProfileConfigurationInternal> ProfileConfigurations { get; }

        public string SourceToken { get; set; }

        public string Token { get; set; }

        internal VideoSourceConfiguration GetVideoSourceConfiguration()
        {
            // The profile list is built fresh in its current order, so profiles added afterwards
            // do not appear in the returned object.
            return new VideoSourceConfiguration
            {
                Name = Name,
                Token = Token,
                ProfileConfigurations = ProfileConfigurations.Select(x => x.AsProfileConfiguration()).ToList()
            };
        }
    }

    internal class ProfileConfigurationInternal
    {
        public ProfileConfigurationInternal()
        {
            // This property has a setter, so unlike the other lists it can be replaced, including
            // with null.
            VideoEncoderConfigurationOptions = new List<VideoEncoderConfigurationOptions>();
        }

        public string Name { get; set; }

        public object SourceObject { get; set; }

        public string Token { get; set; }

        public VideoEncoderConfiguration VideoEncoderConfiguration { get; set; }

        public List<VideoEncoderConfigurationOptions> VideoEncoderConfigurationOptions { get; set; }

        public Wcf.MessageContracts.Onvif.PTZConfiguration PtzConfiguration { get; set; }

        public Wcf.MessageContracts.Onvif.VideoSourceConfiguration VideoSourceConfiguration { get; set; }

        public ProfileConfiguration AsProfileConfiguration()
        {
            // The options list is handed over as the same instance rather than copied; the PTZ
            // configuration, video source configuration and SourceObject are left out.
            return new ProfileConfiguration
            {
                Name = Name,
                Token = Token,
                VideoEncoderConfiguration = VideoEncoderConfiguration,
                VideoEncoderConfigurationOptions = VideoEncoderConfigurationOptions
            };
        }
        
        public void Normalize()
        {
            // Passes the current encoder configuration and options list as they stand.
            Helpers.Normalize(VideoEncoderConfiguration, VideoEncoderConfigurationOptions);
        }
    }
}
