/*
 * Describes one live stream of a device channel together with its ONVIF tokens. CreateStream
 * copies the channel identity and takes the main or sub stream RTSP path and port unchanged. It
 * then gets four tokens from TokenGenerator, passing it the filled object.
 */
using System;

namespace OnvifServer
{
    internal class MediaStream
    {
        public static MediaStream CreateStream(DeviceChannelConfiguration channel, EStream streamType)
        {
            MediaStream stream = new MediaStream();
            stream.ChannelId = channel.ChannelId;
            stream.ChannelName = channel.ChannelName;
            stream.StreamType = streamType;

            // Only MainStream and Substream are accepted; any other EStream value throws before
            // any token is generated.
            if (streamType == EStream.MainStream)
            {
                stream.RtspPath = channel.MainStreamRtspPath;
                stream.RtspPort = channel.MainStreamRtspPort;
            }
            else if (streamType == EStream.Substream)
            {
                stream.RtspPath = channel.SubStreamRtspPath;
                stream.RtspPort = channel.SubStreamRtspPort;
            }
            else
            {
                throw new ArgumentException("Unknown stream type");
            }

            // Token generation runs after identity, path and port are set, so each generator call
            // receives the completed stream. Three of these tokens become keys that
            // StreamCollection.AddStream maps to the stream's profile.
            stream.VideoSourceToken = TokenGenerator.GenerateVideoSourceToken(stream);
            stream.VideoSourceConfigToken = TokenGenerator.GenerateVideoSourceConfigurationToken(stream);
            stream.VideoEncoderConfigToken = TokenGenerator.GenerateVideoEncoderConfigurationToken(stream);
            stream.ProfileToken = TokenGenerator.GenerateProfileToken(stream);

            return stream;
        }

        public int ChannelId { get; set; } = 0;
        public string ChannelName { get; set; } = null;
        public string RtspPath { get; set; } = null;
        public EStream StreamType { get; set; } = EStream.MainStream;
        public int RtspPort { get; set; } = 0;

        public string VideoSourceToken { get; set; } = null;

        public string VideoSourceConfigToken { get; set; } = null;

        public string VideoEncoderConfigToken { get; set; } = null;

        public string ProfileToken { get; set; } = null;
    }
}
