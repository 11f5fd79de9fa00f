/*
 * Answers ONVIF Media2 queries about the device's media profiles. Answers are built from a
 * StreamCollection that UpdateConfiguration swaps in as a whole. Each key of the collection's
 * Streams dictionary serves as a profile token. For each stream, the channel's video parameters
 * are chosen by stream type (main for Primary, substream otherwise), and audio parameters come
 * from the same channel entry. Profiles, video source configurations, encoder options and the RTSP
 * stream URI are built fresh on every call. Operations the service does not offer, including all
 * setters and create/delete calls, throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace OnvifServer
{
    /// <summary>
    /// Supported operations are public methods, while unsupported ones are explicit interface
    /// implementations, so they can only be reached through a Media2.Media2 reference.
    /// </summary>
    internal class OnvifMedia2Service : Media2.Media2
    {
        /// <summary>
        /// Starts as a new empty instance so queries that arrive before the first
        /// UpdateConfiguration have an object to read rather than null; afterwards it is replaced
        /// wholesale, never edited here.
        /// </summary>
        private StreamCollection _streamCollection = new StreamCollection();

        /// <summary>
        /// Member names must match the strings clients send in GetProfiles requests, because those
        /// strings are parsed with Enum.Parse. They are also the text advertised in
        /// ConfigurationsSupported.
        /// </summary>
        private enum EConfigurationEnumeration : int
        {
            /// <summary>
            /// All is the only member with special handling: it expands to every configuration
            /// CreateMediaProfile can build, which is the four video and audio source and encoder
            /// kinds.
            /// </summary>
            All = 0,
            VideoSource = 1,
            VideoEncoder = 2,
            AudioSource = 3,
            AudioEncoder = 4,
            AudioOutput = 5,
            AudioDecoder = 6,
            Metadata = 7,
            Analytics = 8,
            PTZ = 9,
            Receiver = 10,
        }

        /// <summary>
        /// Swaps the whole reference rather than merging. A request that has already copied the old
        /// reference into a local keeps working on the old collection until it returns.
        /// </summary>
        public void UpdateConfiguration(StreamCollection streamCollection)
        {
            _streamCollection = streamCollection;
        }
        /// <summary>
        /// Static, so it depends on no stream data: every call returns the same fixed capability
        /// set, built as a new object each time.
        /// </summary>
        public static Media2.Capabilities2 GetCapabilities2()
        {
            // Each value is paired with its Specified flag set to true so the serializer writes
            // false values out, instead of leaving the element out.
            var capabilities = new Media2.Capabilities2()
            {
                VideoSourceMode = false,
                VideoSourceModeSpecified = true,

                SnapshotUri = false,
                SnapshotUriSpecified = true,

                Rotation = false,
                RotationSpecified = true,

                OSD = false,
                OSDSpecified = true,

                TemporaryOSDText = false,
                TemporaryOSDTextSpecified = true
            };

            // Only RTSP streaming and RTP over RTSP/TCP are advertised, which matches GetStreamUri
            // rejecting every protocol except RTSP and the multicast operations throwing.
            Media2.StreamingCapabilities streaming = new Media2.StreamingCapabilities()
            {
                RTPMulticast = false,
                RTPMulticastSpecified = true,

                RTP_RTSP_TCP = true,
                RTP_RTSP_TCPSpecified = true,

                RTSPStreaming = true,
                RTSPStreamingSpecified = true,

                SecureRTSPStreaming = false,
                SecureRTSPStreamingSpecified = true,
            };

            capabilities.StreamingCapabilities = streaming;

            // The profile count limit is int.MaxValue because profiles here are just the entries
            // of the stream collection. Only the four kinds CreateMediaProfile can fill are
            // listed, named via the enum's ToString.
            Media2.ProfileCapabilities profiles = new Media2.ProfileCapabilities()
            {
                MaximumNumberOfProfiles = int.MaxValue,
                MaximumNumberOfProfilesSpecified = true,

                ConfigurationsSupported = new string[]
                {
                    EConfigurationEnumeration.VideoSource.ToString(),
                    EConfigurationEnumeration.VideoEncoder.ToString(),

                    EConfigurationEnumeration.AudioSource.ToString(),
                    EConfigurationEnumeration.AudioEncoder.ToString(),
                }


            };

            capabilities.ProfileCapabilities = profiles;

            return capabilities;

        }

        /// <summary>
        /// Builds one profile for a stream. The token is the caller's Streams key and the name is
        /// the channel name. The configuration set starts empty and gets only the kinds requested:
        /// with an empty configurationTypes list the profile carries no configurations at all.
        /// </summary>
        private static Media2.MediaProfile CreateMediaProfile(MediaStream stream, string token, List<EConfigurationEnumeration> configurationTypes, VideoParameters videoParameters, AudioParameters audioParameters)
        {
            // The profile is marked fixed, in line with CreateProfile and DeleteProfile both being
            // unsupported.
            var profile = new Media2.MediaProfile
            {
                token = token,
                fixedSpecified = true,
                @fixed = true,
                Name = stream.ChannelName,
                Configurations = new Media2.ConfigurationSet()
            };

            // All is checked once up front; GetProfiles reduces the list to just All when the
            // client sends it, so the per-kind Contains checks below only matter when All is
            // absent.
            bool isAllConfigs = configurationTypes.Contains(EConfigurationEnumeration.All);

            if (isAllConfigs || configurationTypes.Contains(EConfigurationEnumeration.VideoSource))
            {
                profile.Configurations.VideoSource = CreateVideoSourceConfiguration(stream, videoParameters);
            }

            if (isAllConfigs || configurationTypes.Contains(EConfigurationEnumeration.VideoEncoder))
            {
                profile.Configurations.VideoEncoder = CreateVideoEncoderConfiguration(stream, videoParameters);
            }

            if (isAllConfigs || configurationTypes.Contains(EConfigurationEnumeration.AudioSource))
            {
                profile.Configurations.AudioSource = CreateAudioSourceConfiguration(stream);
            }

            if (isAllConfigs || configurationTypes.Contains(EConfigurationEnumeration.AudioEncoder))
            {
                // This can leave AudioEncoder null even when requested, because
                // CreateAudioEncoderConfiguration returns null for null audio parameters, for
                // example when a channel entry has no AudioParameters.
                profile.Configurations.AudioEncoder = CreateAudioEncoderConfiguration(stream, audioParameters);
            }

            return profile;
        }

        /// <summary>
        /// Bounds start at the origin and span the full stream resolution, so the source
        /// configuration always describes the whole frame. The source and configuration tokens come
        /// from TokenGenerator per stream. UseCount is fixed at 1.
        /// </summary>
        private static Media2.VideoSourceConfiguration CreateVideoSourceConfiguration(MediaStream stream, VideoParameters videoParameters)
        {
            var mediaConfiguration = new Media2.VideoSourceConfiguration()
            {
                SourceToken = TokenGenerator.GenerateVideoSourceToken(stream),
                Name = "Video Source Config",
                Bounds = new Media2.IntRectangle()
                {
                    x = 0,
                    y = 0,
                    width = videoParameters.Width,
                    height = videoParameters.Height
                },
                token = TokenGenerator.GenerateVideoSourceConfigurationToken(stream),
                UseCount = 1,
            };

            return mediaConfiguration;
        }

        /// <summary>
        /// Carries only tokens and a name; no audio parameters are needed to describe the source
        /// itself.
        /// </summary>
        private static Media2.AudioSourceConfiguration CreateAudioSourceConfiguration(MediaStream stream)
        {
            var mediaConfiguration = new Media2.AudioSourceConfiguration()
            {
                SourceToken = TokenGenerator.GenerateAudioSourceToken(stream),
                Name = "Audio Source Config",
                token = TokenGenerator.GenerateAudioSourceConfigurationToken(stream),
                UseCount = 1,
            };

            return mediaConfiguration;
        }

        /// <summary>
        /// Resolution and codec name come straight from the chosen VideoParameters; when the
        /// channel had no entry in ChannelParamsDictionary these are whatever a default
        /// VideoParameters holds.
        /// </summary>
        private static Media2.VideoEncoder2Configuration CreateVideoEncoderConfiguration(MediaStream stream, VideoParameters videoParameters)
        {
            var videoEncoderConfiguration = new Media2.VideoEncoder2Configuration
            {
                token = TokenGenerator.GenerateVideoEncoderConfigurationToken(stream),
                Name = "Encoder Config",
                UseCount = 1,
                Encoding = videoParameters.VideoCodecIANA,
                Resolution = new Media2.VideoResolution2
                {
                    Width = videoParameters.Width,
                    Height = videoParameters.Height
                },
            };

            return videoEncoderConfiguration;
        }

        /// <summary>
        /// The options list exactly one resolution, the one currently in use, and one encoding, so
        /// a client sees no choice to make; this matches SetVideoEncoderConfiguration being
        /// unsupported.
        /// </summary>
        private static Media2.VideoEncoder2ConfigurationOptions CreateVideoEncoderConfigurationOptions(MediaStream stream, VideoParameters videoParameters)
        {
            var videoEncoderConfigurationOptions = new Media2.VideoEncoder2ConfigurationOptions
            {
                ResolutionsAvailable = new Media2.VideoResolution2[]
                {
                    new Media2.VideoResolution2
                    {
                        Width = videoParameters.Width,
                        Height = videoParameters.Height
                    }
                },
                Encoding = videoParameters.VideoCodecIANA,
            };

            return videoEncoderConfigurationOptions;
        }


        /// <summary>
        /// Null audio parameters yield a null configuration rather than an empty one, so the
        /// profile simply has no audio encoder.
        /// </summary>
        private static Media2.AudioEncoder2Configuration CreateAudioEncoderConfiguration(MediaStream stream, AudioParameters audioParameters)
        {
            if (audioParameters == null)
            {
                return null;
            }

            // Bitrate is taken from the kbps field and the sample rate from the Hz field without
            // conversion.
            var audioEncoderConfiguration = new Media2.AudioEncoder2Configuration
            {
                token = TokenGenerator.GenerateAudioEncoderConfigurationToken(stream),
                Bitrate = audioParameters.BitrateKbps,
                SampleRate = audioParameters.SampleRateHz,
                Encoding = audioParameters.AudioCodecIANA,
            };

            return audioEncoderConfiguration;
        }

        /// <summary>
        /// Every explicit implementation below that only throws is an operation the service does
        /// not offer; profiles and configurations change only through UpdateConfiguration.
        /// </summary>
        Media2.AddConfigurationResponse Media2.Media2.AddConfiguration(Media2.AddConfigurationRequest request)
        {
            throw new NotSupportedException();
        }

        string Media2.Media2.CreateMask(Media2.Mask Mask)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// OSD operations are unsupported, consistent with OSD and TemporaryOSDText advertised as
        /// false.
        /// </summary>
        string Media2.Media2.CreateOSD(Media2.OSDConfiguration OSD)
        {
            throw new NotSupportedException();
        }

        Media2.CreateProfileResponse Media2.Media2.CreateProfile(Media2.CreateProfileRequest request)
        {
            throw new NotSupportedException();
        }

        void Media2.Media2.DeleteMask(string Token)
        {
            throw new NotSupportedException();
        }

        void Media2.Media2.DeleteOSD(string OSDToken)
        {
            throw new NotSupportedException();
        }

        void Media2.Media2.DeleteProfile(string Token)
        {
            throw new NotSupportedException();
        }

        Media2.GetAnalyticsConfigurationsResponse Media2.Media2.GetAnalyticsConfigurations(Media2.GetAnalyticsConfigurationsRequest request)
        {
            throw new NotSupportedException();
        }

        Media2.GetAudioDecoderConfigurationOptionsResponse Media2.Media2.GetAudioDecoderConfigurationOptions(Media2.GetAudioDecoderConfigurationOptionsRequest request)
        {
            throw new NotSupportedException();
        }

        Media2.GetAudioDecoderConfigurationsResponse Media2.Media2.GetAudioDecoderConfigurations(Media2.GetAudioDecoderConfigurationsRequest request)
        {
            throw new NotSupportedException();
        }

        Media2.GetAudioEncoderConfigurationOptionsResponse Media2.Media2.GetAudioEncoderConfigurationOptions(Media2.GetAudioEncoderConfigurationOptionsRequest request)
        {
            throw new NotSupportedException();
        }

        Media2.GetAudioEncoderConfigurationsResponse Media2.Media2.GetAudioEncoderConfigurations(Media2.GetAudioEncoderConfigurationsRequest request)
        {
            throw new NotSupportedException();
        }

        Media2.AudioOutputConfigurationOptions Media2.Media2.GetAudioOutputConfigurationOptions(string ConfigurationToken, string ProfileToken)
        {
            throw new NotSupportedException();
        }

        Media2.GetAudioOutputConfigurationsResponse Media2.Media2.GetAudioOutputConfigurations(Media2.GetAudioOutputConfigurationsRequest request)
        {
            throw new NotSupportedException();
        }

        Media2.AudioSourceConfigurationOptions Media2.Media2.GetAudioSourceConfigurationOptions(string ConfigurationToken, string ProfileToken)
        {
            throw new NotSupportedException();
        }

        Media2.GetAudioSourceConfigurationsResponse Media2.Media2.GetAudioSourceConfigurations(Media2.GetAudioSourceConfigurationsRequest request)
        {
            throw new NotSupportedException();
        }

        Media2.MaskOptions Media2.Media2.GetMaskOptions(string ConfigurationToken)
        {
            throw new NotSupportedException();
        }

        Media2.GetMasksResponse Media2.Media2.GetMasks(Media2.GetMasksRequest request)
        {
            throw new NotSupportedException();
        }

        Media2.MetadataConfigurationOptions Media2.Media2.GetMetadataConfigurationOptions(string ConfigurationToken, string ProfileToken)
        {
            throw new NotSupportedException();
        }

        Media2.GetMetadataConfigurationsResponse Media2.Media2.GetMetadataConfigurations(Media2.GetMetadataConfigurationsRequest request)
        {
            throw new NotSupportedException();
        }

        Media2.OSDConfigurationOptions Media2.Media2.GetOSDOptions(string ConfigurationToken)
        {
            throw new NotSupportedException();
        }

        Media2.GetOSDsResponse Media2.Media2.GetOSDs(Media2.GetOSDsRequest request)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Turns the requested configuration kinds into a list, then builds either one profile per
        /// stream (no token) or a single profile for the given token. Both paths resolve video and
        /// audio parameters the same way before calling CreateMediaProfile.
        /// </summary>
        public Media2.GetProfilesResponse GetProfiles(Media2.GetProfilesRequest request)
        {
            Media2.GetProfilesResponse response = new Media2.GetProfilesResponse();

            // Устанавливаем конфигурации, необходимые клиенту.
            var configurationTypes = new List<EConfigurationEnumeration>();
            // A null Type array leaves the list empty, so every returned profile has an empty
            // configuration set.
            if (request.Type != null)
            {
                for (int i = 0; i < request.Type.Length; i++)
                {
                    // Enum.Parse is case-sensitive and throws ArgumentException for a name that is
                    // not a member, so an unknown kind fails the whole request. Numeric strings
                    // are also accepted by Enum.Parse.
                    var configurationType = (EConfigurationEnumeration)Enum.Parse(typeof(EConfigurationEnumeration), request.Type[i]);
                    // All discards anything already collected and stops the loop. Example: Type =
                    // ["VideoSource", "All", "AudioSource"] adds VideoSource, then on "All" clears
                    // the list, adds All and breaks, leaving [All]; "AudioSource" is never parsed.
                    if (configurationType == EConfigurationEnumeration.All)
                    {
                        configurationTypes.Clear();
                        configurationTypes.Add(configurationType);
                        break;
                    }
                    configurationTypes.Add(configurationType);
                }
            }

            // Reads the field once so the whole request works on one collection even if
            // UpdateConfiguration swaps it meanwhile.
            var streamCollection = _streamCollection;            

            // Whitespace-only tokens count as absent here, so "  " returns all profiles instead of
            // a lookup failure.
            if (string.IsNullOrWhiteSpace(request.Token))
            {
                // The array is sized to the stream count and filled in dictionary enumeration
                // order, so profile order follows the Streams dictionary.
                Media2.MediaProfile[] mediaProfiles = new Media2.MediaProfile[streamCollection.Streams.Count];
                int index = 0;
                foreach (var pair in streamCollection.Streams)
                {
                    MediaStream stream = pair.Value;
                    var videoParameters = new VideoParameters();
                    var audioParameters = new AudioParameters();
                    ChannelParameters channelParameters;
                    // Without a channel entry the defaults made above are kept, so the profile
                    // still gets a configuration built from default parameter values instead of
                    // failing.
                    if (streamCollection.ChannelParamsDictionary.TryGetValue(stream.ChannelId, out channelParameters))
                    {
                        // Primary streams take the main video parameters and any other stream type
                        // takes the substream ones; audio is shared by all streams of a channel.
                        videoParameters = stream.StreamType == EStreamType.Primary ? channelParameters.MainVideoParameters : channelParameters.SubstreamVideoParameters;
                        audioParameters = channelParameters.AudioParameters;
                    }

                    // The dictionary key becomes the profile token, which is the same token
                    // GetStreamUri and the other lookups use.
                    mediaProfiles[index++] = CreateMediaProfile(stream, pair.Key, configurationTypes, videoParameters, audioParameters);
                }

                response.Profiles = mediaProfiles;
            }
            else
            {
                // Возвращаем информацию по запрошеному профилю
                if (streamCollection.Streams.TryGetValue(request.Token, out MediaStream stream))
                {
                    var videoParameters = new VideoParameters();
                    var audioParameters = new AudioParameters();
                    ChannelParameters channelParameters;
                    if (streamCollection.ChannelParamsDictionary.TryGetValue(stream.ChannelId, out channelParameters))
                    {
                        videoParameters = stream.StreamType == EStreamType.Primary ? channelParameters.MainVideoParameters : channelParameters.SubstreamVideoParameters;
                        audioParameters = channelParameters.AudioParameters;
                    }

                    response.Profiles = new Media2.MediaProfile[]
                    {
                        CreateMediaProfile(stream, request.Token, configurationTypes, videoParameters, audioParameters)
                    };
                }
                else
                {
                    // A non-empty token that is not a key of Streams is handed to
                    // OnvifHelper.ThrowNoProfileError, and Profiles is not set on this path.
                    OnvifHelper.ThrowNoProfileError();
                }
            }

            return response;
        }

        /// <summary>
        /// Delegates to the static builder so service capabilities and the capabilities reported
        /// elsewhere come from one place.
        /// </summary>
        public Media2.Capabilities2 GetServiceCapabilities()
        {
            return GetCapabilities2();
        }

        /// <summary>
        /// Unsupported, matching SnapshotUri advertised as false.
        /// </summary>
        Media2.GetSnapshotUriResponse Media2.Media2.GetSnapshotUri(Media2.GetSnapshotUriRequest request)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Checks run in a fixed order: missing attributes first, then an unparsable protocol, then
        /// a protocol other than RTSP, and only then the profile lookup. A bad protocol is reported
        /// even when the token is unknown.
        /// </summary>
        public Media2.GetStreamUriResponse GetStreamUri(Media2.GetStreamUriRequest request)
        {
            // Both values must be non-empty; either one null or "" gives the MissingAttr sender
            // fault.
            if (string.IsNullOrEmpty(request.Protocol) || string.IsNullOrEmpty(request.ProfileToken))
            {
                throw new OnvifFaultException(
                        MessageFault.CreateFault(
                            FaultCode.CreateSenderFaultCode(new FaultCode("MissingAttr", "http://www.onvif.org/ver10/error")),
                            "There was a missing required attribute."
                        )
                    );
            }

            // Enum.TryParse is case-sensitive by default, so a value differing from a member name
            // only in case is rejected as InvalidArgVal rather than treated as RTSP.
            if (!Enum.TryParse<Media2.TransportProtocol>(request.Protocol, out Media2.TransportProtocol protocol))
            {
                throw new OnvifFaultException(
                        MessageFault.CreateFault(
                            FaultCode.CreateSenderFaultCode(new FaultCode("InvalidArgVal", "http://www.onvif.org/ver10/error")),
                            "The argument value is invalid."
                        )
                    );
            }

            // Any parsed protocol other than RTSP gets InvalidArgVal with InvalidStreamSetup as
            // its subcode, keeping it distinct from the plain InvalidArgVal thrown for unparsable
            // input.
            if (protocol != Media2.TransportProtocol.RTSP)
            {
                FaultCode code = new FaultCode("InvalidStreamSetup", "http://www.onvif.org/ver10/error");

                throw new OnvifFaultException(
                        MessageFault.CreateFault(
                            FaultCode.CreateSenderFaultCode(
                                new FaultCode("InvalidArgVal",
                                "http://www.onvif.org/ver10/error",
                                code)),
                            "The specified Protocol is not supported."
                        )
                    );
            }


            // Reads the field directly rather than through a local copy; it is read only once in
            // this method.
            if (!_streamCollection.Streams.TryGetValue(request.ProfileToken, out MediaStream stream))
            {
                OnvifHelper.ThrowNoProfileError();
            }

            // The stream's RtspPath is returned as the URI as stored, with nothing added here.
            return new Media2.GetStreamUriResponse(stream.RtspPath);
        }

        /// <summary>
        /// Resolves a profile token from either the profile or the configuration token, then
        /// returns options for that one stream or, when none resolves, for all streams.
        /// </summary>
        public Media2.GetVideoEncoderConfigurationOptionsResponse GetVideoEncoderConfigurationOptions(Media2.GetVideoEncoderConfigurationOptionsRequest request)
        {
            var streamCollection = _streamCollection;

            string profileToken = null;

            // ProfileToken takes precedence; ConfigurationToken is only consulted when
            // ProfileToken is null or empty.
            if (!string.IsNullOrEmpty(request.ProfileToken))
            {
                profileToken = request.ProfileToken;
            }
            else if (!string.IsNullOrEmpty(request.ConfigurationToken))
            {
                // An unknown configuration token leaves profileToken null, since TryGetValue sets
                // the out value to null on a miss. Example: ConfigurationToken "x" not in the map
                // returns options for every stream instead of an error.
                streamCollection.TokenMapVideoEncoderConfToProfile.TryGetValue(request.ConfigurationToken, out profileToken);
            }

            var response = new Media2.GetVideoEncoderConfigurationOptionsResponse();

            // Null means no token resolved, and the result covers every stream, in the Streams
            // enumeration order.
            if (profileToken == null)
            {
                response.Options = new Media2.VideoEncoder2ConfigurationOptions[streamCollection.Streams.Count];

                int index = 0;
                foreach (var pair in streamCollection.Streams)
                {
                    MediaStream stream = pair.Value;
                    var videoParameters = new VideoParameters();
                    ChannelParameters channelParameters;
                    if (streamCollection.ChannelParamsDictionary.TryGetValue(stream.ChannelId, out channelParameters))
                    {
                        videoParameters = stream.StreamType == EStreamType.Primary ? channelParameters.MainVideoParameters : channelParameters.SubstreamVideoParameters;
                    }

                    response.Options[index++] = CreateVideoEncoderConfigurationOptions(stream, videoParameters);
                }
            }
            else
            {
                // A ProfileToken that is given but not a Streams key goes to ThrowNoProfileError,
                // whereas an unmapped configuration token returns all options (see above).
                if (streamCollection.Streams.TryGetValue(profileToken, out MediaStream stream))
                {
                    var videoParameters = new VideoParameters();
                    ChannelParameters channelParameters;
                    if (streamCollection.ChannelParamsDictionary.TryGetValue(stream.ChannelId, out channelParameters))
                    {
                        videoParameters = stream.StreamType == EStreamType.Primary ? channelParameters.MainVideoParameters : channelParameters.SubstreamVideoParameters;
                    }

                    response.Options = new Media2.VideoEncoder2ConfigurationOptions[]
                    {
                        CreateVideoEncoderConfigurationOptions(stream, videoParameters)
                    };
                }
                else
                {
                    OnvifHelper.ThrowNoProfileError();
                }
            }

            return response;

        }

        Media2.GetVideoEncoderConfigurationsResponse Media2.Media2.GetVideoEncoderConfigurations(Media2.GetVideoEncoderConfigurationsRequest request)
        {
            throw new NotSupportedException();
        }

        Media2.EncoderInstanceInfo Media2.Media2.GetVideoEncoderInstances(string ConfigurationToken)
        {
            throw new NotSupportedException();
        }

        Media2.VideoSourceConfigurationOptions Media2.Media2.GetVideoSourceConfigurationOptions(string ConfigurationToken, string ProfileToken)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Follows the same token resolution and all-or-one pattern as
        /// GetVideoEncoderConfigurationOptions, but uses the source-configuration token map and
        /// builds source configurations.
        /// </summary>
        public Media2.GetVideoSourceConfigurationsResponse GetVideoSourceConfigurations(Media2.GetVideoSourceConfigurationsRequest request)
        {
            var streamCollection = _streamCollection;

            string profileToken = null;

            if (!string.IsNullOrEmpty(request.ProfileToken))
            {
                profileToken = request.ProfileToken;
            }
            else if (!string.IsNullOrEmpty(request.ConfigurationToken))
            {
                // As with the encoder map, a miss leaves profileToken null and the response lists
                // the source configuration of every stream.
                streamCollection.TokenMapVideoSourceConfToProfile.TryGetValue(request.ConfigurationToken, out profileToken);
            }

            var response = new Media2.GetVideoSourceConfigurationsResponse();

            if (profileToken == null)
            {
                response.Configurations = new Media2.VideoSourceConfiguration[streamCollection.Streams.Count];

                int index = 0;
                foreach (var pair in streamCollection.Streams)
                {
                    MediaStream stream = pair.Value;
                    var videoParameters = new VideoParameters();
                    ChannelParameters channelParameters;
                    if (streamCollection.ChannelParamsDictionary.TryGetValue(stream.ChannelId, out channelParameters))
                    {
                        videoParameters = stream.StreamType == EStreamType.Primary ? channelParameters.MainVideoParameters : channelParameters.SubstreamVideoParameters;
                    }

                    response.Configurations[index++] = CreateVideoSourceConfiguration(stream, videoParameters);
                }
            }
            else
            {
                // A resolved token that matches no stream, including one mapped from a
                // configuration token to a profile no longer in Streams, goes to
                // ThrowNoProfileError.
                if (streamCollection.Streams.TryGetValue(profileToken, out MediaStream stream))
                {
                    var videoParameters = new VideoParameters();
                    ChannelParameters channelParameters;
                    if (streamCollection.ChannelParamsDictionary.TryGetValue(stream.ChannelId, out channelParameters))
                    {
                        videoParameters = stream.StreamType == EStreamType.Primary ? channelParameters.MainVideoParameters : channelParameters.SubstreamVideoParameters;
                    }

                    response.Configurations = new Media2.VideoSourceConfiguration[]
                    {
                        CreateVideoSourceConfiguration(stream, videoParameters)
                    };
                }
                else
                {
                    OnvifHelper.ThrowNoProfileError();
                }
            }

            return response;
        }

        /// <summary>
        /// Unsupported, matching VideoSourceMode advertised as false; SetVideoSourceMode below
        /// likewise only throws.
        /// </summary>
        Media2.GetVideoSourceModesResponse Media2.Media2.GetVideoSourceModes(Media2.GetVideoSourceModesRequest request)
        {
            throw new NotSupportedException();
        }

        Media2.RemoveConfigurationResponse Media2.Media2.RemoveConfiguration(Media2.RemoveConfigurationRequest request)
        {
            throw new NotSupportedException();
        }

        void Media2.Media2.SetAudioDecoderConfiguration(Media2.AudioDecoderConfiguration Configuration)
        {
            throw new NotSupportedException();
        }

        void Media2.Media2.SetAudioEncoderConfiguration(Media2.AudioEncoder2Configuration Configuration)
        {
            throw new NotSupportedException();
        }

        void Media2.Media2.SetAudioOutputConfiguration(Media2.AudioOutputConfiguration Configuration)
        {
            throw new NotSupportedException();
        }

        void Media2.Media2.SetAudioSourceConfiguration(Media2.AudioSourceConfiguration Configuration)
        {
            throw new NotSupportedException();
        }

        void Media2.Media2.SetMask(Media2.Mask Mask)
        {
            throw new NotSupportedException();
        }

        void Media2.Media2.SetMetadataConfiguration(Media2.MetadataConfiguration Configuration)
        {
            throw new NotSupportedException();
        }

        void Media2.Media2.SetOSD(Media2.OSDConfiguration OSD)
        {
            throw new NotSupportedException();
        }

        void Media2.Media2.SetSynchronizationPoint(string ProfileToken)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Encoder and source setters are unsupported, so the options and configurations returned
        /// above can only change when a new collection is passed to UpdateConfiguration.
        /// </summary>
        void Media2.Media2.SetVideoEncoderConfiguration(Media2.VideoEncoder2Configuration Configuration)
        {
            throw new NotSupportedException();
        }

        void Media2.Media2.SetVideoSourceConfiguration(Media2.VideoSourceConfiguration Configuration)
        {
            throw new NotSupportedException();
        }

        bool Media2.Media2.SetVideoSourceMode(string VideoSourceToken, string VideoSourceModeToken)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Multicast start and stop are unsupported, consistent with RTPMulticast advertised as
        /// false in GetCapabilities2.
        /// </summary>
        void Media2.Media2.StartMulticastStreaming(string ProfileToken)
        {
            throw new NotSupportedException();
        }

        void Media2.Media2.StopMulticastStreaming(string ProfileToken)
        {
            throw new NotSupportedException();
        }

    }
}
