/*
 * Builds the description of a recorded (archive) stream for one device channel. The factory copies
 * the channel identity, takes the main or sub stream's RTSP path and port, and rewrites the path
 * for archive access. It then asks TokenGenerator for the video source, recording and profile
 * tokens.
 */
using System;

namespace OnvifServer
{
    internal class ArchiveStream
    {
        public string RtspPath { get; set; } = null;
        public int RtspPort { get; set; } = 0;
        public EStream StreamType { get; set; } = EStream.MainStream;

        /// <summary>
        /// The factory does not set DateFrom or DateTo, so they stay at default(DateTime) until
        /// something assigns them.
        /// </summary>
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }

        public int ChannelId { get; set; } = 0;
        public string ChannelName { get; set; } = null;


        public string VideoSourceToken { get; set; } = null;

        public string RecordingToken { get; set; } = null;

        public string ProfileToken { get; set; } = null;

        public static ArchiveStream CreateArchiveStream(DeviceChannelConfiguration channel, EStream streamType)
        {
            ArchiveStream stream = new ArchiveStream
            {
                ChannelId = channel.ChannelId,
                ChannelName = channel.ChannelName,
                StreamType = streamType
            };

            // Only MainStream and Substream are accepted; any other EStream value throws before
            // any token is generated.
            if (streamType == EStream.MainStream)
            {
                // Every "/live/" segment becomes "/archive/", so "/live/ch1" turns into
                // "/archive/ch1". A path without that segment is kept unchanged. The path must not
                // be null here.
                stream.RtspPath = channel.MainStreamRtspPath.Replace("/live/","/archive/");
                stream.RtspPort = channel.MainStreamRtspPort;
            }
            else if (streamType == EStream.Substream)
            {
                stream.RtspPath = channel.SubStreamRtspPath.Replace("/live/", "/archive/");
                stream.RtspPort = channel.SubStreamRtspPort;
            }
            else
            {
                throw new ArgumentException("Unknown stream type");
            }

            // Tokens are generated only after all other fields are set, so each generator call
            // receives the finished stream.
            stream.VideoSourceToken = TokenGenerator.GenerateVideoSourceToken(stream);
            stream.RecordingToken = TokenGenerator.GenerateRecodingToken(stream);
            stream.ProfileToken = TokenGenerator.GenerateProfileToken(stream);

            return stream;
        }
    }
}
