/*
 * Contract for media operations on a device. It lists audio, metadata, analytics and video source
 * configurations and reads profiles and their configurations. It builds an RTSP URL for a profile
 * and stream type, and checks or applies encoder and audio setups on a profile. Several of these
 * calls return a bool that carries the outcome of the check or setup, and every call takes a
 * Context.
 */
using System.Collections.Generic;
using CYNOTECManagedDevices.Serialization.Data;
using Wcf.MessageContracts.Onvif;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    internal interface IMediaClient
    {
        AudioDecoderConfiguration[] GetAudioDecoderConfigurations(Context context);

        AudioOutputConfiguration[] GetAudioOutputConfigurations(Context context);

        DeviceConfiguration GetConfiguration(Context context);

        VideoSourceConfiguration GetVideoSourceConfiguration(string videoSourceConfigurationToken, Context context);

        bool GetIsAudioEncoderConfigurationCompatible(string profileToken, Context context);


        MetadataConfiguration[] GetMetadataConfigurations(Context context);

        /// <summary>
        /// GetProfile and GetProfiles return object, so callers must cast to whatever type the
        /// implementation produces.
        /// </summary>
        object GetProfile(string profileToken, Context context);

        ProfileConfiguration GetProfileConfiguration(string profileToken, Context context);

        object GetProfiles(Context context);

        string GetRtspUrl(string profileToken, RtspStreamType rtspStreamType, Context context);

        VideoAnalyticsConfiguration[] GetVideoAnalyticsConfigurations(Context context);

        /// <summary>
        /// The element type is written in full as the message-contract VideoSourceConfiguration.
        /// </summary>
        IList<Wcf.MessageContracts.Onvif.VideoSourceConfiguration> GetVideoSourceConfigurations(Context context);

        /// <summary>
        /// Takes the Serialization.Data encoder configuration, not a message-contract type; the
        /// bool carries the outcome for the given profile.
        /// </summary>
        bool MatchVideoEncoderConfiguration(string profileToken, CYNOTECManagedDevices.Serialization.Data.VideoEncoderConfiguration configuration,
            Context context);

        bool SetCompatibleAudioEncoderConfiguration(string profileToken, Context context);

        bool SetupAudioDecoder(string profileToken, Context context);

        bool SetupAudioOutput(string profileToken, Context context);

        /// <summary>
        /// Same Serialization.Data configuration type as the match call, but applied to the profile
        /// without returning a result.
        /// </summary>
        void SetVideoEncoderConfiguration(string profileToken, CYNOTECManagedDevices.Serialization.Data.VideoEncoderConfiguration configuration,
            Context context);

        string[] GetVideoSourceTokens(Context context);

        AudioOutputConfigurationOptions GetAudioOutputConfigurationOptions(Context context);
    }
}
