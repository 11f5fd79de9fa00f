/*
 * In-memory model of a device's video source configurations and the media profiles under each,
 * plus conversion to the serialization data types. VideoSourceConfiguration owns a list of
 * ProfileConfiguration objects. GetVideoSourceConfiguration maps each of them through
 * AsProfileConfiguration. Profiles hold both wire-contract objects and serialization objects, but
 * the conversion carries only name, token and video encoder settings across.
 */
using System.Collections.Generic;
using System.Linq;
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif
{
    internal class VideoSourceConfiguration
    {
        public VideoSourceConfiguration(string videoSourceConfigurationToken, string videoSourceToken)
        {
            // The profile list starts empty, so callers can add profiles without a null check.
            ProfileConfigurations = new List<ProfileConfiguration>();
            Token = videoSourceConfigurationToken;
            VideoSourceToken = videoSourceToken;
        }

        public string Name { get; set; }
        public List<ProfileConfiguration> ProfileConfigurations { get; }
        public string VideoSourceToken { get; }
        public string Token { get; }

        /// <summary>
        /// VideoSourceToken is not copied into the result. The profile list is new, but each
        /// converted profile refers to the same encoder objects as this model.
        /// </summary>
        internal Serialization.Data.VideoSourceConfiguration GetVideoSourceConfiguration()
        {
            return new Serialization.Data.VideoSourceConfiguration()
            {
                Name = Name,
                Token = Token,
                ProfileConfigurations = ProfileConfigurations.Select(x => x.AsProfileConfiguration())
                .ToList()
            };
        }
    }

    internal class ProfileConfiguration
    {
        /// <summary>
        /// Starts empty. The conversion passes this list object on as it is.
        /// </summary>
        public List<Serialization.Data.VideoEncoderConfigurationOptions> VideoEncoderConfigurationOptions { get; set; }
            = new List<Serialization.Data.VideoEncoderConfigurationOptions>();

        public ProfileConfiguration(string token)
        {
            Token = token;
        }

        public string Name { get; set; }
        public PTZConfiguration PtzConfiguration { get; set; }
        public object SourceObject { get; set; }
        public string Token { get; }
        public Serialization.Data.VideoEncoderConfiguration VideoEncoderConfiguration { get; set; }
        public Wcf.MessageContracts.Onvif.VideoSourceConfiguration VideoSourceConfiguration { get; set; }

        /// <summary>
        /// PTZ settings, the source object and the wire video source settings are not carried over.
        /// </summary>
        public Serialization.Data.ProfileConfiguration AsProfileConfiguration()
        {
            return new Serialization.Data.ProfileConfiguration()
            {
                Name = Name,
                Token = Token,
                VideoEncoderConfiguration = VideoEncoderConfiguration,
                VideoEncoderConfigurationOptions = VideoEncoderConfigurationOptions,
            };
        }

        /// <summary>
        /// Passes the current encoder configuration and its options to Helpers.Normalize.
        /// </summary>
        public void Normalize()
        {
            Helpers.Normalize(VideoEncoderConfiguration, VideoEncoderConfigurationOptions);
        }
    }
}
