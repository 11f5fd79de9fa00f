/*
 * Indexes live MediaStream objects by profile token. Three further maps lead from the video
 * source, video source configuration and video encoder configuration tokens to that profile token.
 * A stream can therefore be found from any of its tokens in two lookups. Per-channel parameters
 * are kept apart in a map keyed by channel id.
 */
using System.Collections.Generic;

namespace OnvifServer
{
    internal class StreamCollection
    {
        #region Properties

        public Dictionary<string, MediaStream> Streams { get; private set; } = new Dictionary<string, MediaStream>();

        public Dictionary<string, string> TokenMapVideoSourceToProfile { get; private set; } = new Dictionary<string, string>();

        public Dictionary<string, string> TokenMapVideoSourceConfigToProfile { get; private set; } = new Dictionary<string, string>();

        public Dictionary<string, string> TokenMapVideoEncoderConfigToProfile { get; private set; } = new Dictionary<string, string>();

        /// <summary>
        /// Unlike the token maps, this map can be replaced through its setter, and AddStream does
        /// not fill it.
        /// </summary>
        public Dictionary<int,ChannelParameters> ChannelParamsDictionary { get; set; } = new Dictionary<int, ChannelParameters>();

        #endregion

        #region Methods

        public void AddStream(MediaStream stream)
        {
            // The profile key is generated again here rather than read from stream.ProfileToken.
            var profileToken = TokenGenerator.GenerateProfileToken(stream);

            // Dictionary.Add throws on a duplicate or null key. The four adds run in order, so a
            // throw in a later map leaves the earlier entries in place.
            Streams.Add(profileToken, stream);
            TokenMapVideoSourceToProfile.Add(stream.VideoSourceToken, profileToken);
            TokenMapVideoSourceConfigToProfile.Add(stream.VideoSourceConfigToken, profileToken);
            TokenMapVideoEncoderConfigToProfile.Add(stream.VideoEncoderConfigToken, profileToken);
        }

        /// <summary>
        /// Returns null when the profile token is unknown; a null token throws from TryGetValue.
        /// </summary>
        public MediaStream GetStream(string profileToken)
        {
            if (GetStream(profileToken, out MediaStream stream))
                return stream;
            return null;
        }

        public bool GetStream(string profileToken, out MediaStream stream)
        {
            return Streams.TryGetValue(profileToken, out stream);
        }

        public MediaStream GetStreamByVideoSourceToken(string videoSourceToken)
        {
            // Resolves the video source token to its profile token and then to the stream; the
            // result is null if either step finds nothing. The two lookups below work the same
            // way.
            if(TokenMapVideoSourceToProfile.TryGetValue(videoSourceToken, out string profileToken))
            {
                return GetStream(profileToken);
            }

            return null;
        }

        public MediaStream GetStreamByVideoEncoderConfigToken(string videoEncoderConfigToken)
        {
            if (TokenMapVideoEncoderConfigToProfile.TryGetValue(videoEncoderConfigToken, out string profileToken))
            {
                return GetStream(profileToken);
            }

            return null;
        }

        public MediaStream GetStreamByVideoSourceConfigToken(string videoSourceConfigToken)
        {
            if (TokenMapVideoSourceConfigToProfile.TryGetValue(videoSourceConfigToken, out string profileToken))
            {
                return GetStream(profileToken);
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Returns null for an unknown channel id.
        /// </summary>
        public ChannelParameters GetChannelParameters(int channelId)
        {
            if(TryGetChannelParameters(channelId, out ChannelParameters channelParameters))
            {
                return channelParameters;
            }

            return null;
        }

        public bool TryGetChannelParameters(int channelId, out ChannelParameters channelParameters)
        {
            return ChannelParamsDictionary.TryGetValue(channelId, out channelParameters);
        }
    }
}
