/*
 * Answers ONVIF media service requests by building response objects from the current
 * StreamCollection, which UpdateConfiguration swaps in from a Config. Each handler reads the
 * _streamCollection reference once into a local, walks or looks up its Streams by profile token,
 * and fetches per-channel parameters by the stream's ChannelId, choosing main or substream video
 * parameters by the stream type. Profiles are put together by CreateMediaProfile from
 * CreateVideoSourceConfiguration, a video encoder configuration and, when the channel has audio,
 * CreateAudioSourceConfiguration. GetStreamUri checks the request and the stream, then returns the
 * stream's RTSP path together with its RTSP port in a derived response type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using OnvifServer.Media;
using MediaStreamType = OnvifServer.EStream;

namespace OnvifServer
{
    internal class OnvifServiceMedia : Media.Media
    {
        /// <summary>
        /// Current stream set, replaced wholesale by UpdateConfiguration. Handlers copy this
        /// reference into a local before using it, so a replacement arriving mid-request cannot mix
        /// two collections within one response.
        /// </summary>
        private StreamCollection _streamCollection = new StreamCollection();
        
        /// <summary>
        /// Обновляет конфигурацию сервиса медиа
        /// </summary>
        /// <param name="config"> Конфигурация </param>
        public void UpdateConfiguration(Config config)
        {
            // Swaps the reference rather than merging into the old collection; a request that has
            // already read the field keeps working on the collection it read.
            _streamCollection = config.LiveStreams;
        }

        /// <summary>
        /// Возвращает возможности медиа-сервиса
        /// </summary>
        /// <returns> Возможности медиа-сервиса </returns>
        public static Capabilities GetCapabilities()
        {
            return new Capabilities()
            {
                StreamingCapabilities = new StreamingCapabilities()
                {
                    RTP_RTSP_TCP = true,
                    RTP_RTSP_TCPSpecified = true,
                    RTP_TCP = true,
#pragma warning disable 618
                    RTP_TCPSpecified = true,
#pragma warning restore 618
                },
                ProfileCapabilities = new ProfileCapabilities()
                {
                    MaximumNumberOfProfiles = int.MaxValue,
#pragma warning disable 618
                    MaximumNumberOfProfilesSpecified = true,
#pragma warning restore 618
                }
            };
        }

        /// <summary>
        /// Maps an IANA codec name to the ONVIF video encoding by exact, case-sensitive comparison.
        /// For example, "H264" gives H264, but "h264" or any unlisted name gives null, which
        /// CreateMediaProfile turns into its JPEG fallback.
        /// </summary>
        private static VideoEncoding? GetOnvifMediaVideoEncoding(string videoCodecIANA)
        {
            if (videoCodecIANA == "H264")
            {
                return VideoEncoding.H264;
            }

            if (videoCodecIANA == "JPEG")
            {
                return VideoEncoding.JPEG;
            }

            if (videoCodecIANA == "mpeg4-generic")
            {
                return VideoEncoding.MPEG4;
            }

            return null;
        }

        /// <summary>
        /// Maps an IANA audio codec name to the ONVIF audio encoding. "G711-0" and "aac" must match
        /// exactly, while any name beginning with "G726", such as "G726-32", maps to G726; anything
        /// else gives null.
        /// </summary>
        private static AudioEncoding? GetOnvifAudioEncoding(string audioCodecIANA)
        {
            if (audioCodecIANA == "G711-0")
            {
                return AudioEncoding.G711;
            }

            if (audioCodecIANA.StartsWith("G726"))
            {
                return AudioEncoding.G726;
            }

            if (audioCodecIANA == "aac")
            {
                return AudioEncoding.AAC;
            }

            return null;
        }

        /// <summary>
        /// Builds one profile for a stream under the token the caller supplies, which is the
        /// profile token key from Streams. The profile's name is the text of the stream's type.
        /// </summary>
        private static OnvifServer.Media.Profile CreateMediaProfile(MediaStream stream, string token,
            VideoParameters videoParameters,
            AudioParameters audioParameters
        )
        {
            // The profile is marked fixed; fixedSpecified must also be set, or the serializer
            // leaves the attribute out.
            Profile profile = new Profile
            {
                token = token,
                fixedSpecified = true,
                @fixed = true,
                Name = string.Format("{0}", stream.StreamType)
            };
            // The source configuration is built from the same video parameters as the encoder. As
            // a result, the source bounds equal the encoder resolution whenever the codec is
            // recognised.
            VideoSourceConfiguration videoSourceConfiguration = CreateVideoSourceConfiguration(stream, videoParameters);
            profile.VideoSourceConfiguration = videoSourceConfiguration;

            VideoEncoding? videoEncoding = GetOnvifMediaVideoEncoding(videoParameters.VideoCodecIANA);
            VideoEncoderConfiguration encoderCfg = new VideoEncoderConfiguration
            {
                token = stream.VideoEncoderConfigToken,
                Name = stream.ChannelName,
                UseCount = 1,
            };
            VideoResolution resolution = new VideoResolution();
            // An unrecognised codec is reported as JPEG at a fixed 960 by 544, whatever the real
            // size. For example, a VideoCodecIANA of "H265" maps to null and yields JPEG 960x544,
            // while the source bounds still carry the parameters' own width and height.
            if (!videoEncoding.HasValue)
            {
                encoderCfg.Encoding = VideoEncoding.JPEG;
                resolution.Width = 960;
                resolution.Height = 544;
            }
            else
            {
                encoderCfg.Encoding = videoEncoding.Value;
                resolution.Width = videoParameters.Width;
                resolution.Height = videoParameters.Height;
            }
            
            // A 30 second session timeout, converted by XmlUtils to the ISO 8601 duration text the
            // schema expects.
            encoderCfg.SessionTimeout = XmlUtils.ToIso8601Seconds(TimeSpan.FromSeconds(30));
            encoderCfg.Quality = 10;
            encoderCfg.Resolution = resolution;
            // The multicast settings are constants, not taken from the stream, and AutoStart is
            // off.
            encoderCfg.Multicast = new MulticastConfiguration()
            {
                Address = new IPAddress()
                {
                    IPv4Address = "127.0.0.1",
                    Type = IPType.IPv4
                },
                Port = 12345,
                AutoStart = false,
                TTL = 3
            };

            profile.VideoEncoderConfiguration = encoderCfg;

            // The audio source is attached only when there is at least one audio channel.
            // GetProfile and GetProfiles pass a freshly constructed AudioParameters when the
            // channel lookup fails, so that object's ChannelNumber decides the outcome.
            if (audioParameters != null && audioParameters.ChannelNumber > 0)
            {
                profile.AudioSourceConfiguration = CreateAudioSourceConfiguration(stream);
            }

            return profile;
        }

        /// <summary>
        /// The bounds start at the origin and span the full width and height of the given
        /// parameters. Both tokens come straight from the stream, so the same stream always yields
        /// the same tokens here.
        /// </summary>
        private static VideoSourceConfiguration CreateVideoSourceConfiguration(MediaStream stream,
            VideoParameters videoParameters
        )
        {
            VideoSourceConfiguration configuration = new VideoSourceConfiguration
            {
                SourceToken = stream.VideoSourceToken,
                Name = "VideoSource",
                Bounds = new IntRectangle
                {
                    x = 0,
                    y = 0,
                    width = videoParameters.Width,
                    height = videoParameters.Height
                },
                token = stream.VideoSourceConfigToken,
                UseCount = 1
            };

            return configuration;
        }

        /// <summary>
        /// Tokens are derived from the stream by TokenGenerator. The source token is produced by
        /// the same call that GetAudioSources and GetAudioOutputs use, so all three report matching
        /// tokens for a stream.
        /// </summary>
        private static AudioSourceConfiguration CreateAudioSourceConfiguration(MediaStream stream)
        {
            AudioSourceConfiguration configuration = new AudioSourceConfiguration()
            {
                SourceToken = TokenGenerator.GenerateAudioSourceToken(stream),
                token = TokenGenerator.GenerateAudioSourceConfigurationToken(stream),
                Name = "AudioSource",
                UseCount = 1,
            };
            return configuration;
        }
        
        /// <summary>
        /// Возвращает описание профилей аудио-выходов на запрос клиента
        /// </summary>
        /// <param name="request"> Запрос от клиента </param>
        /// <returns> Ответ для клиента</returns>
        public GetAudioOutputsResponse GetAudioOutputs(GetAudioOutputsRequest  request)
        {
            // Produces one entry per stream whose channel parameters flag an available audio
            // output. Streams with no channel parameters, or with null audio parameters, are
            // skipped.
            StreamCollection streamCollection = _streamCollection;
            List<AudioOutput> result = new List<AudioOutput>();
            foreach (var stream in streamCollection.Streams)
            {
                MediaStream info = stream.Value;
                AudioParameters audioParameters = null;
                if (streamCollection.TryGetChannelParameters(stream.Value.ChannelId, out ChannelParameters par))
                {
                    audioParameters = par.AudioParameters;
                }

                if (audioParameters != null && audioParameters.AudioOutputAvailable)
                {
                    AudioOutput output = new AudioOutput()
                    {
                        token = TokenGenerator.GenerateAudioSourceToken(info)
                    };
                    result.Add(output);
                }
            }
            
            return new GetAudioOutputsResponse(result.ToArray());
        }
        
        /// <summary>
        /// Возвращает описание профилей аудио-входов на запрос клиента
        /// </summary>
        /// <param name="request"> Запрос от клиента </param>
        /// <returns> Ответ для клиента</returns>
        public GetAudioSourcesResponse GetAudioSources(GetAudioSourcesRequest request)
        {
            // Uses the same ChannelNumber greater than 0 test as CreateMediaProfile, so each audio
            // source listed here corresponds to a profile that carries an audio source
            // configuration with the same source token.
            StreamCollection streamCollection = _streamCollection;
            List<AudioSource> result = new List<AudioSource>();
            foreach (var stream in streamCollection.Streams)
            {
                MediaStream info = stream.Value;
                AudioParameters audioParameters = null;
                if (streamCollection.TryGetChannelParameters(stream.Value.ChannelId, out ChannelParameters par))
                {
                    audioParameters = par.AudioParameters;
                }

                if (audioParameters != null && audioParameters.ChannelNumber > 0)
                {
                    AudioSource source = new AudioSource()
                    {
                        token = TokenGenerator.GenerateAudioSourceToken(info),
                        Channels = audioParameters.ChannelNumber
                    };
                    result.Add(source);
                }
            }
            
            return new GetAudioSourcesResponse(result.ToArray());
        }
        
         /// <summary>
        /// Возвращает описание профиля медиа на запрос клиента
        /// </summary>
        /// <param name="request"> Запрос от клиента </param>
        /// <returns> Ответ для клиента</returns>
        public GetProfileResponse GetProfile(GetProfileRequest request)
        {
            StreamCollection streamCollection = _streamCollection;
            MediaStream stream;
            
            // The profile token from the request is the key into Streams. An unknown token is
            // reported through OnvifHelper.ThrowNoProfileError.
            if (!streamCollection.Streams.TryGetValue(request.ProfileToken, out stream))
            {
                OnvifHelper.ThrowNoProfileError();
            }

            // Defaults used when the channel has no parameters, so a profile is still returned for
            // it.
            VideoParameters videoParams = new VideoParameters();
            AudioParameters audioParameters = new AudioParameters();

            if (streamCollection.TryGetChannelParameters(stream.ChannelId, out ChannelParameters parameters))
            {
                // Only MAIN selects the main parameters; every other stream type gets the
                // substream parameters.
                videoParams = stream.StreamType == MediaStreamType.MAIN
                    ? parameters.MainVideoParameters
                    : parameters.SubstreamVideoParameters;
                audioParameters = parameters.AudioParameters;
            }
            
            return new GetProfileResponse(CreateMediaProfile(stream, request.ProfileToken, videoParams,
                audioParameters));
        }
        
        /// <summary>
        /// Возвращает описания профилей медиа на запрос клиента
        /// </summary>
        /// <param name="request"> Запрос от клиента </param>
        /// <returns> Ответ для клиента</returns>
        public GetProfilesResponse GetProfiles(GetProfilesRequest request)
        {
            StreamCollection streamCollection = _streamCollection;
            // Profiles are collected in a SortedDictionary keyed by profile token, so the response
            // lists them in the default string order of their tokens rather than in Streams
            // iteration order. Add throws if the same key appears twice.
            SortedDictionary<string, OnvifServer.Media.Profile> profiles = new SortedDictionary<string, Profile>();
            foreach (var stream in streamCollection.Streams)
            {
                VideoParameters videoParams = new VideoParameters();
                AudioParameters audioParameters = new AudioParameters();
                // As in GetProfile, a stream without channel parameters still yields a profile,
                // built from default parameters.
                if (streamCollection.TryGetChannelParameters(stream.Value.ChannelId, out ChannelParameters parameters))
                {
                    videoParams = stream.Value.StreamType == MediaStreamType.MAIN
                        ? parameters.MainVideoParameters
                        : parameters.SubstreamVideoParameters;
                    audioParameters = parameters.AudioParameters;
                }
                profiles.Add(stream.Key, CreateMediaProfile(stream.Value, stream.Key, videoParams, audioParameters));
            }
           
            return new GetProfilesResponse(profiles.Values.ToArray());
        }

        /// <summary>
        /// Возвращает описание конфигурации видеоисточника на запрос клиента
        /// </summary>
        /// <param name="request"> Запрос от клиента </param>
        /// <returns> Ответ для клиента</returns>
        public GetVideoSourceConfigurationResponse GetVideoSourceConfiguration(GetVideoSourceConfigurationRequest
            request)
        {
            // An empty response is created first. When no stream matches the token, or the
            // collection is null, it is returned with Configuration left unset instead of raising
            // a fault.
            GetVideoSourceConfigurationResponse response = new GetVideoSourceConfigurationResponse();

            StreamCollection streamCollection = _streamCollection;
            // The lookup goes by video source configuration token rather than profile token.
            MediaStream stream = streamCollection?.GetStreamByVideoSourceConfigToken(request.ConfigurationToken);
            if (stream != null)
            {
                VideoParameters videoParams = new VideoParameters();
                if (streamCollection.TryGetChannelParameters(stream.ChannelId, out ChannelParameters parameters))
                {
                    videoParams = stream.StreamType == MediaStreamType.MAIN
                        ? parameters.MainVideoParameters
                        : parameters.SubstreamVideoParameters;
                }
                // When the channel has no parameters, the bounds come from a default-constructed
                // VideoParameters.
                response.Configuration = CreateVideoSourceConfiguration(stream, videoParams);
            }

            return response;
        }

        /// <summary>
        /// Возвращает описание видеоисточников на запрос клиента
        /// </summary>
        /// <param name="request"> Запрос от клиента </param>
        /// <returns> Ответ для клиента</returns>
        public GetVideoSourcesResponse GetVideoSources(GetVideoSourcesRequest request)
        {
            // Lists one video source per stream, so a channel with both a main stream and a
            // substream contributes two entries. Streams without channel parameters are still
            // listed, using default width, height and framerate.
            StreamCollection streamCollection = _streamCollection;
            List<VideoSource> result = new List<VideoSource>();
            foreach (var stream in streamCollection.Streams)
            {
                MediaStream info = stream.Value;
                VideoParameters videoParams = new VideoParameters();
                if (streamCollection.TryGetChannelParameters(info.ChannelId, out ChannelParameters par))
                {
                    videoParams = info.StreamType == MediaStreamType.MAIN
                        ? par.MainVideoParameters
                        : par.SubstreamVideoParameters;
                }

                VideoSource source = new VideoSource()
                {
                    token = info.VideoSourceToken,
                    Resolution = new VideoResolution()
                    {
                        Width = videoParams.Width,
                        Height = videoParams.Height
                    },
                    Framerate = videoParams.Framerate
                };
                result.Add(source);
            }
            
            return new GetVideoSourcesResponse(result.ToArray());
        }
        
        /// <summary>
        /// Возвращает описание возможностей медиа-сервиса на запрос клиента
        /// </summary>
        /// <param name="request"> Запрос от клиента </param>
        /// <returns> Ответ для клиента</returns>
        public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request)
        {
            Capabilities capabilities = GetCapabilities();
            return new GetServiceCapabilitiesResponse(capabilities);
        }
        
        /// <summary>
        /// Response subtype that carries the stream's RTSP port as a plain field alongside the
        /// ONVIF MediaUri, for code that handles the response after this method returns.
        /// </summary>
        internal class GetStreamUriResponseEx : GetStreamUriResponse
        {
            public int RtspPort;
            
            public GetStreamUriResponseEx(MediaUri mediaUri, int rtspPort) : base(mediaUri)
            {
                RtspPort = rtspPort;
            }
        }
        
        /// <summary>
        /// Возвращает описание uri потока на запрос клиента
        /// </summary>
        /// <param name="request"> Запрос от клиента </param>
        /// <returns> Ответ для клиента</returns>
        public GetStreamUriResponse GetStreamUri(GetStreamUriRequest request)
        {
            // A request without StreamSetup is rejected with a sender fault whose subcode is
            // MissingAttr in the ONVIF error namespace.
            if (request.StreamSetup == null)
            {
                FaultReason reason = new FaultReason("There was a missing required attribute.");
                throw new OnvifFaultException(
                    MessageFault.CreateFault(FaultCode.CreateSenderFaultCode(
                        new FaultCode("MissingAttr", "http://www.onvif.org/ver10/error")), reason));
            }

            StreamCollection streamCollection = _streamCollection;
            MediaStream stream;
            // An unknown profile token is reported the same way as in GetProfile.
            if (!streamCollection.Streams.TryGetValue(request.ProfileToken, out stream))
            {
                OnvifHelper.ThrowNoProfileError();
            }

            // A stream with no RTSP path cannot be served, so a receiver fault with code Action
            // and subcode IncompleteConfiguration is raised. The reason holds one translation, and
            // GetMatchingTranslation picks it for the current culture so that its text becomes the
            // fault reason.
            if (string.IsNullOrEmpty(stream.RtspPath))
            {
                FaultReason reason = new FaultReason(
                    "The specified media profile does not have the minimum amount of configurations to have streams.\r\n" +
                    "Please add at least one source configuration and one matching encoder configuration.");
                FaultCode subCode = new FaultCode("IncompleteConfiguration", "http://www.onvif.org/ver10/error");
                FaultCode code = new FaultCode("Action", "http://www.onvif.org/ver10/error", subCode);
                throw new OnvifFaultException(MessageFault.CreateFault(FaultCode.CreateReceiverFaultCode(code),
                    reason.GetMatchingTranslation().Text));
            }

            // The URI stays valid after connect and after reboot, and "PT0S" is the zero-length
            // ISO 8601 duration.
            return new GetStreamUriResponseEx(new MediaUri()
            {
                Uri = stream.RtspPath,
                InvalidAfterConnect = false,
                InvalidAfterReboot = false,
                Timeout = "PT0S"
            }, stream.RtspPort);
        }

        /// <summary>
        /// Возвращает описание конфигураций видеоисточников на запрос клиента
        /// </summary>
        /// <param name="request"> Запрос от клиента </param>
        /// <returns> Ответ для клиента</returns>
        public GetVideoSourceConfigurationsResponse GetVideoSourceConfigurations(
            GetVideoSourceConfigurationsRequest request)
        {
            // Unlike GetVideoSources, this handler leaves out streams whose channel has no
            // parameters. Each configuration that is returned is therefore built from real main or
            // substream parameters.
            var streamCollection = _streamCollection;
            List<VideoSourceConfiguration> result = new List<VideoSourceConfiguration>();
            foreach (var stream in streamCollection.Streams)
            {
                if (streamCollection.TryGetChannelParameters(stream.Value.ChannelId, out ChannelParameters param))
                {
                    VideoParameters videoParameters = stream.Value.StreamType == MediaStreamType.MAIN
                        ? param.MainVideoParameters
                        : param.SubstreamVideoParameters;
                    VideoSourceConfiguration configuration =
                        CreateVideoSourceConfiguration(stream.Value, videoParameters);

                    result.Add(configuration);
                }
            }
            
            return new GetVideoSourceConfigurationsResponse(result.ToArray());
        }
    }
}
