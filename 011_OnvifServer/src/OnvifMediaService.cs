/*
 * Answers ONVIF Media service requests by building profiles, video and audio sources, source
 * configurations, stream URIs and capability flags from a StreamCollection that the host swaps in
 * through UpdateConfiguration. Each supported request reads that collection, looks up a stream by
 * its dictionary key (the profile token), and then looks up the stream's ChannelId in
 * ChannelParamsDictionary for video and audio parameters. Shared private builders
 * (CreateMediaProfile, CreateVideoSourceConfiguration, CreateAudioSourceConfiguration) and
 * TokenGenerator give every response the same tokens and dimensions for the same stream.
 * Operations the service does not offer throw NotImplementedException, and GetStreamUri reports
 * bad input as ONVIF SOAP faults.
 */
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.ServiceModel;
using OnvifServer.Media;

namespace OnvifServer
{
    /// <summary>
    /// Supported operations are public methods that implement Media.Media implicitly. Unsupported
    /// ones are explicit interface implementations that throw, so they can be reached only through
    /// the Media.Media interface and not through an OnvifMediaService reference. The one piece of
    /// instance state is _streamCollection.
    /// </summary>
    internal class OnvifMediaService : Media.Media
    {
        /// <summary>
        /// Replaces the whole collection reference rather than merging into it. Handlers that copy
        /// the field into a local work on whichever collection was assigned when they started. The
        /// argument must not be null, because every handler dereferences the collection's
        /// dictionaries without a null check.
        /// </summary>
        public void UpdateConfiguration(StreamCollection streamCollection)
        {
            _streamCollection = streamCollection;
        }

        /// <summary>
        /// Static, so it needs no stream data and gives the same answer before and after
        /// UpdateConfiguration; GetServiceCapabilities wraps its result. The flags it sets to true
        /// match what the class implements: RTSP streaming over TCP, and no snapshot, OSD, rotation
        /// or multicast.
        /// </summary>
        public static OnvifServer.Media.Capabilities GetCapabilities()
        {
            // Under the XmlSerializer convention, a value whose companion *Specified flag is false
            // is left out of the XML. Setting every *Specified to true makes clients receive an
            // explicit false rather than a missing attribute.
            var capabilities = new Capabilities()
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
                TemporaryOSDTextSpecified = true,
                EXICompression = false,
                EXICompressionSpecified = true
            };

            // RTP_RTSP_TCP is the only streaming capability set to true. This matches
            // GetStreamUri, which accepts only an RTSP transport with RTP unicast.
            var streamingCapabilities = new StreamingCapabilities();
            streamingCapabilities.RTPMulticast = false;
            streamingCapabilities.RTPMulticastSpecified = true;
            streamingCapabilities.RTP_RTSP_TCP = true;
            streamingCapabilities.RTP_RTSP_TCPSpecified = true;
            streamingCapabilities.NoRTSPStreaming = false;
            streamingCapabilities.NoRTSPStreamingSpecified = true;
            capabilities.StreamingCapabilities = streamingCapabilities;

            var profileCapabilities = new ProfileCapabilities();
            // int.MaxValue (2147483647) means no practical profile limit is advertised. The
            // profiles actually returned are exactly the entries in the stream collection.
            profileCapabilities.MaximumNumberOfProfiles = int.MaxValue;
            profileCapabilities.MaximumNumberOfProfilesSpecified = true;

            capabilities.ProfileCapabilities = profileCapabilities;

            return capabilities;
        }

        /// <summary>
        /// Converts IANA encoding names of video codecs to enum values of class <see cref="VideoEncoding"/> (ONVIF Media API)
        /// </summary>
        private static VideoEncoding? GetOnvifMediaVideoEncoding(string videoCodecIANA)
        {
            // Matching is exact and case-sensitive: "h264" or "Jpeg" fall through to default. A
            // null codec name also reaches default, because null matches none of the constant
            // cases.
            switch (videoCodecIANA)
            {
                case "H264":
                    return VideoEncoding.H264;
                case "JPEG":
                    return VideoEncoding.JPEG;
                // The IANA name "mpeg4-generic" maps to the ONVIF MPEG4 value; there is no case
                // for "MP4V-ES".
                case "mpeg4-generic":
                    return VideoEncoding.MPEG4;
                default:
                    // Callers apply GetValueOrDefault to this result, so an unknown codec is
                    // reported as whichever VideoEncoding member has the numeric value zero, not
                    // as an error.
                    return null;
            }
        }

        /// <summary>
        /// Converts IANA encoding names of audio codecs to enum values of class <see cref="AudioEncoding"/> (ONVIF Media API)
        /// </summary>
        /// <remarks>
        /// Unsupported label "G726" used by the server and extended 32k and 16k labels used by client for
        /// backward compatibility with firmwares that specify such IANA audio codec labels.
        /// </remarks>
        private static AudioEncoding? GetOnvifAudioEncoding(string audioCodecIANA)
        {
            switch (audioCodecIANA)
            {
                case "G711-0":
                    return AudioEncoding.G711;
                // A prefix match, so "G726", "G726-32" and "G726-16" all map to G726. This case is
                // checked after "G711-0" and before "aac", and only an exact "G711-0" reaches the
                // G711 case.
                case var iana when iana.StartsWith("G726"):
                    return AudioEncoding.G726;
                // Lowercase and exact: "AAC" or "mpeg4-generic" audio returns null, which
                // CreateMediaProfile turns into the enum's zero value through GetValueOrDefault.
                case "aac":
                    return AudioEncoding.AAC;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds one complete profile for a single stream. token is the key the stream is stored
        /// under in Streams, so the profile token and the GetStreamUri lookup key are the same
        /// string. GetProfile and GetProfiles both pass VideoParameters selected by stream type, or
        /// a freshly constructed VideoParameters when the channel has no entry. videoParameters
        /// must not be null, because its members are read without a check.
        /// </summary>
        private static Profile CreateMediaProfile(MediaStream stream, string token, VideoParameters videoParameters, AudioParameters audioParameters)
        {
            var profile = new Profile();

            profile.token = token;
            // The ONVIF fixed flag marks the profile as one clients may not delete. Both flags are
            // set so the value is serialized, and DeleteProfile is unsupported anyway.
            profile.fixedSpecified = true;
            profile.@fixed = true;
            // Name comes from the channel, so a main stream and a substream on the same channel
            // get the same Name. Only their tokens tell them apart.
            profile.Name = stream.ChannelName;
            profile.VideoSourceConfiguration = CreateVideoSourceConfiguration(stream, videoParameters);
            // The encoder resolution is taken from the same Width and Height as the video source
            // Bounds, so encoder and source always report the same size for a profile. The encoder
            // token comes from TokenGenerator for this stream, and UseCount is fixed at 1 because
            // each configuration belongs to exactly one profile here.
            profile.VideoEncoderConfiguration = new VideoEncoderConfiguration()
            {
                token = TokenGenerator.GenerateVideoEncoderConfigurationToken(stream),
                Name = "VideoEncoderConfig",
                UseCount = 1,
                Encoding = GetOnvifMediaVideoEncoding(videoParameters.VideoCodecIANA).GetValueOrDefault(),
                Resolution = new VideoResolution()
                {
                    Width = videoParameters.Width,
                    Height = videoParameters.Height
                }
            };

            // Audio configurations are attached only when parameters exist. In GetProfile and
            // GetProfiles a channel with no entry passes null, so those profiles carry no audio
            // configurations.
            if (audioParameters != null)
            {
                // Audio source and encoder configurations are added together, so a profile has
                // either both or neither. Bitrate and SampleRate are copied unchanged from the
                // channel's audio parameters.
                profile.AudioSourceConfiguration = CreateAudioSourceConfiguration(stream);
                profile.AudioEncoderConfiguration = new AudioEncoderConfiguration()
                {
                    token = TokenGenerator.GenerateAudioEncoderConfigurationToken(stream),
                    Name = "AudioEncoderConfig",
                    UseCount = 1,
                    Encoding = GetOnvifAudioEncoding(audioParameters.AudioCodecIANA).GetValueOrDefault(),
                    Bitrate = audioParameters.BitrateKbps,
                    SampleRate = audioParameters.SampleRateHz
                };
            }

            return profile;
        }

        /// <summary>
        /// Shared by CreateMediaProfile and GetVideoSourceConfiguration, so a configuration fetched
        /// by its token matches the one embedded in the profile. SourceToken comes from the same
        /// TokenGenerator.GenerateVideoSourceToken(stream) call that GetVideoSources uses, which
        /// links the configuration to the matching video source.
        /// </summary>
        private static VideoSourceConfiguration CreateVideoSourceConfiguration(MediaStream stream, VideoParameters videoParameters)
        {
            // Bounds always cover the full frame from the origin. For example, a 1920x1080 stream
            // gives x=0, y=0, width=1920, height=1080; there is no cropping or offset.
            var videoSourceConfiguration = new VideoSourceConfiguration()
            {
                SourceToken = TokenGenerator.GenerateVideoSourceToken(stream),
                Name = "VideoSource",
                Bounds = new IntRectangle()
                {
                    x = 0,
                    y = 0,
                    width = videoParameters.Width,
                    height = videoParameters.Height
                },
                token = TokenGenerator.GenerateVideoSourceConfigurationToken(stream),
                UseCount = 1
            };

            return videoSourceConfiguration;
        }

        /// <summary>
        /// Needs only the stream, because it carries tokens and a name but no audio parameters. Its
        /// SourceToken is produced the same way as the token in GetAudioSources, so the two line
        /// up.
        /// </summary>
        private static AudioSourceConfiguration CreateAudioSourceConfiguration(MediaStream stream)
        {
            var audioSourceConfiguration = new AudioSourceConfiguration()
            {
                SourceToken = TokenGenerator.GenerateAudioSourceToken(stream),
                token = TokenGenerator.GenerateAudioSourceConfigurationToken(stream),
                Name = "AudioSource",
                UseCount = 1
            };

            return audioSourceConfiguration;
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        AddAudioDecoderConfigurationResponse Media.Media.AddAudioDecoderConfiguration(AddAudioDecoderConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        AddAudioEncoderConfigurationResponse Media.Media.AddAudioEncoderConfiguration(AddAudioEncoderConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        AddAudioOutputConfigurationResponse Media.Media.AddAudioOutputConfiguration(AddAudioOutputConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        AddAudioSourceConfigurationResponse Media.Media.AddAudioSourceConfiguration(AddAudioSourceConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        AddMetadataConfigurationResponse Media.Media.AddMetadataConfiguration(AddMetadataConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        AddPTZConfigurationResponse Media.Media.AddPTZConfiguration(AddPTZConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        AddVideoAnalyticsConfigurationResponse Media.Media.AddVideoAnalyticsConfiguration(AddVideoAnalyticsConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        AddVideoEncoderConfigurationResponse Media.Media.AddVideoEncoderConfiguration(AddVideoEncoderConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        AddVideoSourceConfigurationResponse Media.Media.AddVideoSourceConfiguration(AddVideoSourceConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        CreateOSDResponse Media.Media.CreateOSD(CreateOSDRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        CreateProfileResponse Media.Media.CreateProfile(CreateProfileRequest request)
        {
            // Profiles come only from the stream collection supplied through UpdateConfiguration,
            // so clients cannot add profiles.
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        DeleteOSDResponse Media.Media.DeleteOSD(DeleteOSDRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        DeleteProfileResponse Media.Media.DeleteProfile(DeleteProfileRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetAudioDecoderConfigurationResponse Media.Media.GetAudioDecoderConfiguration(GetAudioDecoderConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetAudioDecoderConfigurationOptionsResponse Media.Media.GetAudioDecoderConfigurationOptions(GetAudioDecoderConfigurationOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetAudioDecoderConfigurationsResponse Media.Media.GetAudioDecoderConfigurations(GetAudioDecoderConfigurationsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetAudioEncoderConfigurationResponse Media.Media.GetAudioEncoderConfiguration(GetAudioEncoderConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetAudioEncoderConfigurationOptionsResponse Media.Media.GetAudioEncoderConfigurationOptions(GetAudioEncoderConfigurationOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetAudioEncoderConfigurationsResponse Media.Media.GetAudioEncoderConfigurations(GetAudioEncoderConfigurationsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetAudioOutputConfigurationResponse Media.Media.GetAudioOutputConfiguration(GetAudioOutputConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetAudioOutputConfigurationOptionsResponse Media.Media.GetAudioOutputConfigurationOptions(GetAudioOutputConfigurationOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetAudioOutputConfigurationsResponse Media.Media.GetAudioOutputConfigurations(GetAudioOutputConfigurationsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetAudioOutputsResponse Media.Media.GetAudioOutputs(GetAudioOutputsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetAudioSourceConfigurationResponse Media.Media.GetAudioSourceConfiguration(GetAudioSourceConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetAudioSourceConfigurationOptionsResponse Media.Media.GetAudioSourceConfigurationOptions(GetAudioSourceConfigurationOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetAudioSourceConfigurationsResponse Media.Media.GetAudioSourceConfigurations(GetAudioSourceConfigurationsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Returns audio sources.
        /// </summary>
        public GetAudioSourcesResponse GetAudioSources(GetAudioSourcesRequest request)
        {
            // Copied into a local so the whole loop enumerates one collection even if
            // UpdateConfiguration assigns a new one during the call.
            var streams = _streamCollection;
            var audioSources = new List<OnvifServer.Media.AudioSource>();
            foreach (var streamItem in streams.Streams)
            {
                var stream = streamItem.Value;
                AudioParameters audioParameters = null;
                // A stream whose ChannelId has no entry keeps audioParameters null and is skipped
                // below, just like a channel whose AudioParameters is null.
                if (streams.ChannelParamsDictionary.TryGetValue(streamItem.Value.ChannelId, out var channelParameters))
                {
                    audioParameters = channelParameters.AudioParameters;
                }

                // Audio is looked up per stream, not per channel, so a channel with a main stream
                // and a substream yields two audio sources with the same Channels value. Their
                // tokens are whatever TokenGenerator produces for each stream.
                if (audioParameters != null)
                {
                    var audioSourceToken = TokenGenerator.GenerateAudioSourceToken(stream);
                    var audioSource = new OnvifServer.Media.AudioSource()
                    {
                        token = audioSourceToken,
                        Channels = audioParameters.ChannelNumber
                    };
                    audioSources.Add(audioSource);
                }
            }

            // An empty stream collection, or one where no channel has audio, gives an empty array
            // rather than a fault.
            return new GetAudioSourcesResponse(audioSources.ToArray());
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetCompatibleAudioDecoderConfigurationsResponse Media.Media.GetCompatibleAudioDecoderConfigurations(GetCompatibleAudioDecoderConfigurationsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetCompatibleAudioEncoderConfigurationsResponse Media.Media.GetCompatibleAudioEncoderConfigurations(GetCompatibleAudioEncoderConfigurationsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetCompatibleAudioOutputConfigurationsResponse Media.Media.GetCompatibleAudioOutputConfigurations(GetCompatibleAudioOutputConfigurationsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetCompatibleAudioSourceConfigurationsResponse Media.Media.GetCompatibleAudioSourceConfigurations(GetCompatibleAudioSourceConfigurationsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetCompatibleMetadataConfigurationsResponse Media.Media.GetCompatibleMetadataConfigurations(GetCompatibleMetadataConfigurationsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetCompatibleVideoAnalyticsConfigurationsResponse Media.Media.GetCompatibleVideoAnalyticsConfigurations(GetCompatibleVideoAnalyticsConfigurationsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetCompatibleVideoEncoderConfigurationsResponse Media.Media.GetCompatibleVideoEncoderConfigurations(GetCompatibleVideoEncoderConfigurationsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetCompatibleVideoSourceConfigurationsResponse Media.Media.GetCompatibleVideoSourceConfigurations(GetCompatibleVideoSourceConfigurationsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetGuaranteedNumberOfVideoEncoderInstancesResponse Media.Media.GetGuaranteedNumberOfVideoEncoderInstances(GetGuaranteedNumberOfVideoEncoderInstancesRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetMetadataConfigurationResponse Media.Media.GetMetadataConfiguration(GetMetadataConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetMetadataConfigurationOptionsResponse Media.Media.GetMetadataConfigurationOptions(GetMetadataConfigurationOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetMetadataConfigurationsResponse Media.Media.GetMetadataConfigurations(GetMetadataConfigurationsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetOSDResponse Media.Media.GetOSD(GetOSDRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetOSDOptionsResponse Media.Media.GetOSDOptions(GetOSDOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetOSDsResponse Media.Media.GetOSDs(GetOSDsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Returns media profile.
        /// </summary>
        public GetProfileResponse GetProfile(GetProfileRequest request)
        {
            // Read once into a local, so both lookups below use the same collection.
            var streams = _streamCollection;
            if (!streams.Streams.TryGetValue(request.ProfileToken, out var stream))
            {
                // The lines after this use stream without a null check, so they rely on
                // ThrowNoProfileError not returning for an unknown token.
                OnvifHelper.ThrowNoProfileError();
            }

            // This fallback is used when the channel has no parameters. The profile is then built
            // from a default-constructed VideoParameters, and no audio is attached.
            var videoParameters = new VideoParameters();
            AudioParameters audioParameters = null;
            if (streams.ChannelParamsDictionary.TryGetValue(stream.ChannelId, out var channelParameters))
            {
                // Only StreamType.Main selects the main parameters; every other stream type gets
                // the substream parameters.
                videoParameters = stream.StreamType == StreamType.Main ? channelParameters.MainVideoParameters
                                                                       : channelParameters.SubstreamVideoParameters;

                audioParameters = channelParameters.AudioParameters;
            }

            // request.ProfileToken is used as the profile token; it equals the dictionary key that
            // matched above.
            return new GetProfileResponse(CreateMediaProfile(stream, request.ProfileToken, videoParameters, audioParameters));
        }

        /// <summary>
        /// Returns all media profiles.
        /// </summary>
        public GetProfilesResponse GetProfiles(GetProfilesRequest request)
        {
            // Copied into a local so every profile in one response comes from the same collection.
            var streams = _streamCollection;
            var profiles = new List<Profile>();
            // The profile order is the enumeration order of the Streams dictionary. An empty
            // collection returns an empty array.
            foreach (var streamItem in streams.Streams)
            {
                var videoParameters = new VideoParameters();
                AudioParameters audioParameters = null;
                if (streams.ChannelParamsDictionary.TryGetValue(streamItem.Value.ChannelId, out var channelParameters))
                {
                    videoParameters = streamItem.Value.StreamType == StreamType.Main ? channelParameters.MainVideoParameters
                                                                                    : channelParameters.SubstreamVideoParameters;

                    audioParameters = channelParameters.AudioParameters;
                }

                // The dictionary key becomes the profile token, the same value GetProfile and
                // GetStreamUri look up.
                profiles.Add(CreateMediaProfile(streamItem.Value, streamItem.Key, videoParameters, audioParameters));
            }

            return new GetProfilesResponse(profiles.ToArray());
        }

        /// <summary>
        /// Returns supported ONVIF actions.
        /// </summary>
        public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request)
        {
            // Returns the same static capability set on every call, whatever the request contains
            // or the current stream configuration.
            return new GetServiceCapabilitiesResponse(GetCapabilities());
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetSnapshotUriResponse Media.Media.GetSnapshotUri(GetSnapshotUriRequest request)
        {
            // GetCapabilities advertises SnapshotUri = false, so clients are told not to expect
            // this operation.
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Returns stream URI.
        /// </summary>
        public GetStreamUriResponse GetStreamUri(GetStreamUriRequest request)
        {
            // The checks run in a fixed order: stream setup presence, then transport and stream
            // type, then the profile token, then the RTSP path. A request with both a bad setup
            // and an unknown token therefore gets the setup fault.
            if (request.StreamSetup == null)
            {
                // Builds a Sender fault with subcode MissingAttr in the ONVIF error namespace.
                var senderSubCode = new FaultCode("MissingAttr", @"http://www.onvif.org/ver10/error");
                var senderFaultCode = FaultCode.CreateSenderFaultCode(senderSubCode);
                throw new OnvifFaultException(MessageFault.CreateFault(senderFaultCode, "There was a missing required attribute."));
            }

            // Only RTSP transport with RTP unicast is accepted, matching RTP_RTSP_TCP in
            // GetCapabilities. The type is written as Media.StreamType because the unqualified
            // StreamType in this class is the main/substream enum that has a Main member.
            if (request.StreamSetup.Transport.Protocol != TransportProtocol.RTSP ||
                request.StreamSetup.Stream != Media.StreamType.RTPUnicast)
            {
                var senderSubCode = new FaultCode("InvalidStreamSetup", @"http://www.onvif.org/ver10/error");
                // FaultCode's third argument is its subcode, so this builds the chain Sender, then
                // InvalidArgVal, then InvalidStreamSetup.
                var innerSubCode = new FaultCode("InvalidArgVal", @"http://www.onvif.org/ver10/error", senderSubCode);
                var senderFaultCode = FaultCode.CreateSenderFaultCode(innerSubCode);
                throw new OnvifFaultException(MessageFault.CreateFault(senderFaultCode, "Specification of StreamType or Transport part in StreamSetup is not supported."));
            }

            // Reads the field directly instead of taking a local copy; this is the only lookup
            // this method makes in the collection.
            if (!_streamCollection.Streams.TryGetValue(request.ProfileToken, out var stream))
            {
                OnvifHelper.ThrowNoProfileError();
            }

            // A stream that exists but has a null or empty RtspPath is reported as a Receiver
            // fault with the chain Action, then IncompleteConfiguration, not as an unknown
            // profile.
            if (string.IsNullOrEmpty(stream.RtspPath))
            {
                var subCode = new FaultCode("IncompleteConfiguration", @"http://www.onvif.org/ver10/error");
                var faultCode = FaultCode.CreateReceiverFaultCode(new FaultCode("Action", @"http://www.onvif.org/ver10/error", subCode));
                throw new OnvifFaultException(MessageFault.CreateFault(faultCode,
                                                                       "The specified media profile does not have the minimum amount of configurations to have streams.\r\n" +
                                                                       "Please add at least one source configuration and one matching encoder configuration."));
            }

            // The stored RtspPath is returned exactly as held, with nothing added. Both
            // invalidation flags are false, and "PT0S" is an ISO 8601 duration of zero seconds.
            var mediaUri = new MediaUri()
            {
                Uri = stream.RtspPath,
                InvalidAfterConnect = false,
                InvalidAfterReboot = false,
                Timeout = "PT0S"
            };

            return new GetStreamUriResponse(mediaUri);
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetVideoAnalyticsConfigurationResponse Media.Media.GetVideoAnalyticsConfiguration(GetVideoAnalyticsConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetVideoAnalyticsConfigurationsResponse Media.Media.GetVideoAnalyticsConfigurations(GetVideoAnalyticsConfigurationsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetVideoEncoderConfigurationResponse Media.Media.GetVideoEncoderConfiguration(GetVideoEncoderConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetVideoEncoderConfigurationOptionsResponse Media.Media.GetVideoEncoderConfigurationOptions(GetVideoEncoderConfigurationOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetVideoEncoderConfigurationsResponse Media.Media.GetVideoEncoderConfigurations(GetVideoEncoderConfigurationsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Returns video source configuration.
        /// </summary>
        public GetVideoSourceConfigurationResponse GetVideoSourceConfiguration(GetVideoSourceConfigurationRequest request)
        {
            // Taken into a local so the token map and the Streams dictionary are read from the
            // same collection.
            var streams = _streamCollection;
            var response = new GetVideoSourceConfigurationResponse();
            // Two lookups are chained: the configuration token maps to a profile token, and that
            // profile token maps to a stream. If either lookup fails, the body is skipped.
            if (streams.TokenMapVideoSourceConfToProfile.TryGetValue(request.ConfigurationToken, out var profileToken) &&
                streams.Streams.TryGetValue(profileToken, out var stream))
            {
                // A stream whose channel has no parameters still gets a configuration, but its
                // Bounds come from a default-constructed VideoParameters.
                var videoParameters = new VideoParameters();
                if (streams.ChannelParamsDictionary.TryGetValue(stream.ChannelId, out var channelParameters))
                {
                    videoParameters = stream.StreamType == StreamType.Main ? channelParameters.MainVideoParameters
                                                                           : channelParameters.SubstreamVideoParameters;
                }

                // Uses the same builder as CreateMediaProfile, so this configuration matches the
                // VideoSourceConfiguration inside the corresponding profile.
                response.Configuration = CreateVideoSourceConfiguration(stream, videoParameters);
            }

            // An unknown configuration token produces a response whose Configuration was never
            // assigned, rather than a SOAP fault.
            return response;
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetVideoSourceConfigurationOptionsResponse Media.Media.GetVideoSourceConfigurationOptions(GetVideoSourceConfigurationOptionsRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetVideoSourceConfigurationsResponse Media.Media.GetVideoSourceConfigurations(GetVideoSourceConfigurationsRequest request)
        {
            // Only the single lookup by configuration token in GetVideoSourceConfiguration is
            // served.
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        GetVideoSourceModesResponse Media.Media.GetVideoSourceModes(GetVideoSourceModesRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Returns video sources.
        /// </summary>
        public GetVideoSourcesResponse GetVideoSources(GetVideoSourcesRequest request)
        {
            // Taken into a local so every source in one response comes from the same collection.
            var streams = _streamCollection;
            var videoSources = new List<OnvifServer.Media.VideoSource>();
            // There is one video source per stream, not per channel, so a channel with a main
            // stream and a substream is listed twice. Each entry carries the resolution and frame
            // rate of its own stream type.
            foreach (var streamItem in streams.Streams)
            {
                var stream = streamItem.Value;
                // Unlike GetAudioSources, a stream with no channel parameters is still listed,
                // using the values of a default-constructed VideoParameters.
                var videoParameters = new VideoParameters();
                if (streams.ChannelParamsDictionary.TryGetValue(stream.ChannelId, out var channelParameters))
                {
                    videoParameters = stream.StreamType == StreamType.Main ? channelParameters.MainVideoParameters : channelParameters.SubstreamVideoParameters;
                }

                // Generated from the stream in the same way as SourceToken in
                // CreateVideoSourceConfiguration, so a client can match each source to its
                // configuration.
                var videoSourceToken = TokenGenerator.GenerateVideoSourceToken(stream);
                var videoSource = new OnvifServer.Media.VideoSource()
                {
                    token = videoSourceToken,
                    Resolution = new VideoResolution()
                                     {
                                         Width = videoParameters.Width,
                                         Height = videoParameters.Height
                                     },
                    Framerate = videoParameters.Framerate
                };
                videoSources.Add(videoSource);
            }

            return new GetVideoSourcesResponse(videoSources.ToArray());
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        RemoveAudioDecoderConfigurationResponse Media.Media.RemoveAudioDecoderConfiguration(RemoveAudioDecoderConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        RemoveAudioEncoderConfigurationResponse Media.Media.RemoveAudioEncoderConfiguration(RemoveAudioEncoderConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        RemoveAudioOutputConfigurationResponse Media.Media.RemoveAudioOutputConfiguration(RemoveAudioOutputConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        RemoveAudioSourceConfigurationResponse Media.Media.RemoveAudioSourceConfiguration(RemoveAudioSourceConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        RemoveMetadataConfigurationResponse Media.Media.RemoveMetadataConfiguration(RemoveMetadataConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        RemovePTZConfigurationResponse Media.Media.RemovePTZConfiguration(RemovePTZConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        RemoveVideoAnalyticsConfigurationResponse Media.Media.RemoveVideoAnalyticsConfiguration(RemoveVideoAnalyticsConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        RemoveVideoEncoderConfigurationResponse Media.Media.RemoveVideoEncoderConfiguration(RemoveVideoEncoderConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        RemoveVideoSourceConfigurationResponse Media.Media.RemoveVideoSourceConfiguration(RemoveVideoSourceConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        SetAudioDecoderConfigurationResponse Media.Media.SetAudioDecoderConfiguration(SetAudioDecoderConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        SetAudioEncoderConfigurationResponse Media.Media.SetAudioEncoderConfiguration(SetAudioEncoderConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        SetAudioOutputConfigurationResponse Media.Media.SetAudioOutputConfiguration(SetAudioOutputConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        SetAudioSourceConfigurationResponse Media.Media.SetAudioSourceConfiguration(SetAudioSourceConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        SetMetadataConfigurationResponse Media.Media.SetMetadataConfiguration(SetMetadataConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        SetOSDResponse Media.Media.SetOSD(SetOSDRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        SetSynchronizationPointResponse Media.Media.SetSynchronizationPoint(SetSynchronizationPointRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        SetVideoAnalyticsConfigurationResponse Media.Media.SetVideoAnalyticsConfiguration(SetVideoAnalyticsConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        SetVideoEncoderConfigurationResponse Media.Media.SetVideoEncoderConfiguration(SetVideoEncoderConfigurationRequest request)
        {
            // Encoder settings are recomputed from the channel parameters on every request, so
            // there is no stored encoder configuration here that a client could change.
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        SetVideoSourceConfigurationResponse Media.Media.SetVideoSourceConfiguration(SetVideoSourceConfigurationRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        SetVideoSourceModeResponse Media.Media.SetVideoSourceMode(SetVideoSourceModeRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        StartMulticastStreamingResponse Media.Media.StartMulticastStreaming(StartMulticastStreamingRequest request)
        {
            // GetCapabilities advertises RTPMulticast = false, and GetStreamUri accepts only RTP
            // unicast.
            throw new System.NotImplementedException();
        }

        /// <summary>Unsupported function. Returns NotImplementedException.</summary>
        StopMulticastStreamingResponse Media.Media.StopMulticastStreaming(StopMulticastStreamingRequest request)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Starts as an empty StreamCollection so the field is not null before the first
        /// UpdateConfiguration call. Requests that arrive before that call are answered from this
        /// empty collection.
        /// </summary>
        private StreamCollection _streamCollection = new StreamCollection();
    }
}
