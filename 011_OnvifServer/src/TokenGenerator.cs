using System.Globalization;

namespace OnvifServer
{
    /// <summary>
    /// ONVIF tokens of a channel's stream and its source and configurations. Each depends only on
    /// the channel id and stream type, so the same stream always gets the same tokens, and a
    /// token built from a stream matches one built from its channel id and type.
    /// </summary>
    internal static class TokenGenerator
    {
        public static string GenerateProfileToken(int channelId, EStream stream) => Token("Profile", channelId, stream);
        public static string GenerateProfileToken(MediaStream stream) => GenerateProfileToken(stream.ChannelId, stream.StreamType);
        public static string GenerateProfileToken(ArchiveStream stream) => GenerateProfileToken(stream.ChannelId, stream.StreamType);

        public static string GenerateVideoSourceToken(int channelId, EStream stream) => Token("VideoSource", channelId, stream);
        public static string GenerateVideoSourceToken(MediaStream stream) => GenerateVideoSourceToken(stream.ChannelId, stream.StreamType);
        public static string GenerateVideoSourceToken(ArchiveStream stream) => GenerateVideoSourceToken(stream.ChannelId, stream.StreamType);

        public static string GenerateVideoSourceConfigurationToken(MediaStream stream) => Token("VideoSourceConfig", stream.ChannelId, stream.StreamType);
        public static string GenerateVideoEncoderConfigurationToken(MediaStream stream) => Token("VideoEncoderConfig", stream.ChannelId, stream.StreamType);
        public static string GenerateRecodingToken(ArchiveStream stream) => Token("Recording", stream.ChannelId, stream.StreamType);

        public static string GenerateAudioSourceToken(MediaStream stream) => Token("AudioSource", stream.ChannelId);
        public static string GenerateAudioSourceConfigurationToken(MediaStream stream) => Token("AudioSourceConfig", stream.ChannelId);
        public static string GenerateAudioEncoderConfigurationToken(MediaStream stream) => Token("AudioEncoderConfig", stream.ChannelId);

        private static string Token(string kind, int channelId, EStream stream) =>
            string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}", kind, channelId, stream == EStream.Main ? "Main" : stream.ToString());

        private static string Token(string kind, int channelId) =>
            string.Format(CultureInfo.InvariantCulture, "{0}_{1}", kind, channelId);
    }
}
