/*
 * Answers ONVIF Media2 requests from the streams held in _streamCollection. GetProfiles,
 * GetStreamUri, GetVideoSourceConfigurations and GetVideoEncoderConfigurationOptions find a
 * MediaStream by profile token, or through a configuration-token map. For each stream they choose
 * the main or substream video parameters from its channel and pass them to the static Create
 * builders, which fill the generated ONVIF types. UpdateConfiguration replaces the collection with
 * the one from a Config; until it runs, requests see the StreamCollection created with the field.
 * Failed lookups go to OnvifHelper.ThrowNoProfileError, and bad arguments raise
 * OnvifFaultException with ONVIF sender fault codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Security.Cryptography;
using OnvifServer.Media2;
using EStreamType = OnvifServer.EStream;

namespace OnvifServer
{
	/// <summary>
	/// Implements the generated Media2 service contract. Some members are explicit interface
	/// implementations and others are public, so only the public ones can also be called directly
	/// through an OnvifServiceMedia2 reference.
	/// </summary>
	internal class OnvifServiceMedia2 : Media2.Media2
	{
		/// <summary>
		/// A GetStreamUri response that also carries the RTSP port. A caller holding the concrete
		/// type can read the port next to the path, and the base response type stays unchanged.
		/// </summary>
		internal class GetStreamUriResponseEx : GetStreamUriResponse
		{
			/// <summary>
			/// Copied from MediaStream.RtspPort in GetStreamUri. Nothing in this class reads it
			/// back.
			/// </summary>
			public int RtspPort;

			/// <summary>
			/// The path goes to the base response constructor unchanged. Only the port is stored
			/// here.
			/// </summary>
			public GetStreamUriResponseEx(string rtspPath, int rtspPort) : base(rtspPath)
			{
				RtspPort = rtspPort;
			}
		}

		/// <summary>
		/// Shared by every request handler and replaced as a whole by UpdateConfiguration. Handlers
		/// that copy it into a local first work on one collection for the entire request.
		/// </summary>
		private StreamCollection _streamCollection = new StreamCollection();
		/// <summary>
		/// The member names are used as strings in two directions. GetCapabilities2 publishes them
		/// with ToString, and GetProfiles reads request types back with Enum.Parse. Renaming a
		/// member changes both the advertised names and which request strings are accepted.
		/// </summary>
		private enum EConfigurationEnumeration
		{
			All,
			VideoSource,
			VideoEncoder,
			AudioSource,
			AudioEncoder,
			AudioOutput,
			AudioDecoder,
			Metadata,
			Analytics,
			PTZ,
			Receiver
		}

		/// <summary>
		/// Takes the LiveStreams reference from the config as is. Later requests see the new
		/// streams, tokens and channel parameters.
		/// </summary>
		public void UpdateConfiguration(Config config)
		{
			// A single reference assignment, so a handler that has already copied the old
			// collection finishes with it.
			_streamCollection = config.LiveStreams;
		}

		/// <summary>
		/// Builds a fixed capability set that does not depend on the configured streams.
		/// GetServiceCapabilities returns it.
		/// </summary>
		public static Capabilities2 GetCapabilities2()
		{
			// Each flag is paired with its Specified partner set to true. The
			// XmlSerializer-generated types emit an optional value only when its Specified flag is
			// true, so false values are still sent explicitly.
			var capabilities = new Capabilities2();

			// Advertises video source mode support.
			capabilities.VideoSourceMode = true;
			capabilities.VideoSourceModeSpecified = true;

			// Snapshot URIs, rotation, OSD and temporary OSD text are all reported as unsupported.
			capabilities.SnapshotUri = false;
			capabilities.SnapshotUriSpecified = true;

			capabilities.Rotation = false;
			capabilities.RotationSpecified = true;

			capabilities.OSD = false;
			capabilities.OSDSpecified = true;

			capabilities.TemporaryOSDText = false;
			capabilities.TemporaryOSDTextSpecified = true;

			// Advertises streaming over RTP/RTSP/TCP and RTSP. Multicast, secure RTSP and
			// non-aggregate control are declared false.
			var streamingCapabilities2 = new StreamingCapabilities();
			streamingCapabilities2.RTPMulticast = false;
			streamingCapabilities2.RTPMulticastSpecified = true;

			streamingCapabilities2.RTP_RTSP_TCP = true;
			streamingCapabilities2.RTP_RTSP_TCPSpecified = true;

			streamingCapabilities2.RTSPStreaming = true;
			streamingCapabilities2.RTSPStreamingSpecified = true;

			streamingCapabilities2.SecureRTSPStreaming = false;
			streamingCapabilities2.SecureRTSPStreamingSpecified = true;

			streamingCapabilities2.NonAggregateControl = false;
			streamingCapabilities2.NonAggregateControlSpecified = true;

			capabilities.StreamingCapabilities = streamingCapabilities2;

			// Describes profile limits and which configuration kinds a profile can hold.
			var profileCapabilities = new ProfileCapabilities();
			// int.MaxValue reports no practical cap on the profile count. Profiles are derived
			// from the configured streams rather than created by clients.
			profileCapabilities.MaximumNumberOfProfiles = int.MaxValue;
			profileCapabilities.MaximumNumberOfProfilesSpecified = true;

			// Produces the strings "VideoSource", "VideoEncoder", "AudioSource" and "AudioEncoder"
			// from the enum member names.
			profileCapabilities.ConfigurationsSupported = new[]
			{
					EConfigurationEnumeration.VideoSource.ToString(),
					EConfigurationEnumeration.VideoEncoder.ToString(),
					EConfigurationEnumeration.AudioSource.ToString(),
					EConfigurationEnumeration.AudioEncoder.ToString()
			};

			capabilities.ProfileCapabilities = profileCapabilities;

			return capabilities;
		}

		/// <summary>
		/// Builds one profile for a stream. The profile token is the collection key passed in.
		/// configurationTypes decides which configurations are attached: VideoSource and/or
		/// VideoEncoder, or both when it contains All. An empty list yields a profile with only its
		/// token, name and fixed flag.
		/// </summary>
		private static MediaProfile CreateMediaProfile(
			MediaStream stream,
			string token,
			List<EConfigurationEnumeration> configurationTypes,
			VideoParameters videoParameters,
			AudioParameters audioParameters)
		{
			// The profile starts with an empty ConfigurationSet. Configurations not selected below
			// stay null.
			var mediaProfile = new MediaProfile();

			mediaProfile.token = token;
			// Marks the profile as fixed, with fixedSpecified set so the serializer emits the
			// flag.
			mediaProfile.fixedSpecified = true;
			mediaProfile.@fixed = true;
			// The profile name is the stream type rendered as a string, so every stream of the
			// same type gets the same name.
			mediaProfile.Name = String.Format("{0}", stream.StreamType);
			mediaProfile.Configurations = new ConfigurationSet();

			// All overrides the other entries. GetProfiles already reduces a request containing
			// All to a list of just All.
			var needAll = configurationTypes.Contains(EConfigurationEnumeration.All);
			// Example: a list of [VideoSource] attaches only the source configuration. [All]
			// attaches both source and encoder.
			if (needAll || configurationTypes.Contains(EConfigurationEnumeration.VideoSource))
			{
				mediaProfile.Configurations.VideoSource = CreateVideoSourceConfiguration(stream, videoParameters);
			}
			// Uses the same video parameters as the source configuration, so the encoder
			// resolution equals the source bounds.
			if (needAll || configurationTypes.Contains(EConfigurationEnumeration.VideoEncoder))
			{
				mediaProfile.Configurations.VideoEncoder = CreateVideoEncoderConfiguration(stream, videoParameters);
			}

			return mediaProfile;
		}

		/// <summary>
		/// Describes the video source of a stream. The stream supplies the tokens and name, and the
		/// chosen video parameters supply the frame size.
		/// </summary>
		private static VideoSourceConfiguration CreateVideoSourceConfiguration(MediaStream stream, VideoParameters videoParameters)
		{
			var videoSourceConfiguration2 = new VideoSourceConfiguration();
			// The source token, configuration token and name all come straight from the
			// MediaStream.
			videoSourceConfiguration2.SourceToken = stream.VideoSourceToken;
			videoSourceConfiguration2.Name = stream.ChannelName;
			// Bounds always start at the origin and cover the full width and height. Example: a
			// 1920x1080 stream gives x=0, y=0, width=1920, height=1080.
			var rectangle = new IntRectangle();
			rectangle.x = 0;
			rectangle.y = 0;
			rectangle.width = videoParameters.Width;
			rectangle.height = videoParameters.Height;
			videoSourceConfiguration2.Bounds = rectangle;
			videoSourceConfiguration2.token = stream.VideoSourceConfigToken;
			// Fixed at 1 rather than counted across profiles.
			videoSourceConfiguration2.UseCount = 1;

			return videoSourceConfiguration2;
		}

		private static AudioSourceConfiguration CreateAudioSourceConfiguration(MediaStream stream)
		{
			return new AudioSourceConfiguration
			{
				SourceToken = TokenGenerator.GenerateAudioSourceToken(stream),
				Name = "Audio Source Config",
				token = TokenGenerator.GenerateAudioSourceConfigurationToken(stream),
				UseCount = 1
			};
		}

		/// <summary>
		/// Builds the encoder configuration with the stream's encoder token and the codec and
		/// resolution from the chosen video parameters.
		/// </summary>
		private static VideoEncoder2Configuration CreateVideoEncoderConfiguration(
			MediaStream stream, VideoParameters videoParameters)
		{
			var videoEncoder2Configuration = new VideoEncoder2Configuration();
			videoEncoder2Configuration.token = stream.VideoEncoderConfigToken;
			videoEncoder2Configuration.Name = "Encoder Config";
			videoEncoder2Configuration.UseCount = 1;
			// The encoding string is taken as is from VideoCodecIANA.
			videoEncoder2Configuration.Encoding = videoParameters.VideoCodecIANA;
			var resolution = new VideoResolution2();
			resolution.Width = videoParameters.Width;
			resolution.Height = videoParameters.Height;
			videoEncoder2Configuration.Resolution = resolution;

			return videoEncoder2Configuration;
		}

		/// <summary>
		/// Reports exactly one available resolution, the stream's current width and height, plus
		/// its codec. The options therefore describe the current setting rather than a range to
		/// choose from.
		/// </summary>
		private static VideoEncoder2ConfigurationOptions CreateVideoEncoderConfigurationOptions(
			MediaStream stream, VideoParameters videoParameters)
		{
			var options = new VideoEncoder2ConfigurationOptions();

			var resolution = new VideoResolution2();
			resolution.Width = videoParameters.Width;
			resolution.Height = videoParameters.Height;

			// A one-element array: clients see only the configured resolution.
			options.ResolutionsAvailable = new[] { resolution };
			options.Encoding = videoParameters.VideoCodecIANA;

			return options;
		}

		private static AudioEncoder2Configuration CreateAudioEncoderConfiguration(
			MediaStream stream, AudioParameters audioParameters)
		{
			if (audioParameters == null)
				return null;

			return new AudioEncoder2Configuration()
			{
				token = TokenGenerator.GenerateAudioEncoderConfigurationToken(stream),
				Bitrate = audioParameters.BitrateKbps,
				SampleRate = audioParameters.SampleRateHz,
				Encoding = audioParameters.AudioCodecIANA
			};
		}

		AddConfigurationResponse Media2.Media2.AddConfiguration(AddConfigurationRequest request)
		{
			throw new NotImplementedException();
		}

		string Media2.Media2.CreateMask(Media2.Mask Mask)
		{
			throw new NotImplementedException();
		}

		string Media2.Media2.CreateOSD(Media2.OSDConfiguration OSD)
		{
			throw new NotImplementedException();
		}

		CreateProfileResponse Media2.Media2.CreateProfile(CreateProfileRequest request)
		{
			throw new NotImplementedException();
		}

		void Media2.Media2.DeleteMask(string Token)
		{
			throw new NotImplementedException();
		}

		void Media2.Media2.DeleteOSD(string OSDToken)
		{
			throw new NotImplementedException();
		}

		void Media2.Media2.DeleteProfile(string Token)
		{
			throw new NotImplementedException();
		}

		GetAnalyticsConfigurationsResponse Media2.Media2.GetAnalyticsConfigurations(GetAnalyticsConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		GetAudioDecoderConfigurationOptionsResponse Media2.Media2.GetAudioDecoderConfigurationOptions(GetAudioDecoderConfigurationOptionsRequest request)
		{
			throw new NotImplementedException();
		}

		GetAudioDecoderConfigurationsResponse Media2.Media2.GetAudioDecoderConfigurations(GetAudioDecoderConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		GetAudioEncoderConfigurationOptionsResponse Media2.Media2.GetAudioEncoderConfigurationOptions(GetAudioEncoderConfigurationOptionsRequest request)
		{
			throw new NotImplementedException();
		}

		GetAudioEncoderConfigurationsResponse Media2.Media2.GetAudioEncoderConfigurations(GetAudioEncoderConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		AudioOutputConfigurationOptions Media2.Media2.GetAudioOutputConfigurationOptions(string ConfigurationToken, string ProfileToken)
		{
			throw new NotImplementedException();
		}

		GetAudioOutputConfigurationsResponse Media2.Media2.GetAudioOutputConfigurations(GetAudioOutputConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		AudioSourceConfigurationOptions Media2.Media2.GetAudioSourceConfigurationOptions(string ConfigurationToken, string ProfileToken)
		{
			throw new NotImplementedException();
		}

		GetAudioSourceConfigurationsResponse Media2.Media2.GetAudioSourceConfigurations(GetAudioSourceConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		MaskOptions Media2.Media2.GetMaskOptions(string ConfigurationToken)
		{
			throw new NotImplementedException();
		}

		GetMasksResponse Media2.Media2.GetMasks(GetMasksRequest request)
		{
			throw new NotImplementedException();
		}

		MetadataConfigurationOptions Media2.Media2.GetMetadataConfigurationOptions(string ConfigurationToken, string ProfileToken)
		{
			throw new NotImplementedException();
		}

		GetMetadataConfigurationsResponse Media2.Media2.GetMetadataConfigurations(GetMetadataConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		OSDConfigurationOptions Media2.Media2.GetOSDOptions(string ConfigurationToken)
		{
			throw new NotImplementedException();
		}

		GetOSDsResponse Media2.Media2.GetOSDs(GetOSDsRequest request)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Returns every profile, or only the one named by request.Token. request.Type filters
		/// which configurations each profile carries. An unknown token is reported through
		/// OnvifHelper.ThrowNoProfileError.
		/// </summary>
		public GetProfilesResponse GetProfiles(GetProfilesRequest request)
		{
			var response = new GetProfilesResponse();

			// get filter by type:
			var configurationTypes = new List<EConfigurationEnumeration>();
			// A null Type leaves the filter empty, so the profiles come back without video
			// configurations.
			if (request.Type != null)
			{
				for (var i = 0; i < request.Type.Length; i++)
				{
					// Enum.Parse is case-sensitive and throws ArgumentException for a name that is
					// not a member. An unknown type string fails the whole request instead of
					// being skipped.
					var type = (EConfigurationEnumeration)Enum.Parse(typeof(EConfigurationEnumeration), request.Type[i]);
					// Once All appears, earlier entries are dropped and later ones are never read.
					// Example: ["VideoEncoder", "All", "Foo"] becomes [All], and "Foo" is never
					// parsed.
					if (type == EConfigurationEnumeration.All)
					{
						configurationTypes.Clear();
						configurationTypes.Add(type);
						break;
					}
					configurationTypes.Add(type);
				}
			}

			// Read once so the whole request uses a single collection even if UpdateConfiguration
			// swaps it meanwhile.
			var streamCollection = _streamCollection;
			// An empty or whitespace-only token means all profiles.
			if (string.IsNullOrWhiteSpace(request.Token))
			{
				// Keyed by profile token, so the response lists profiles in the order of the
				// default string comparer rather than the collection's enumeration order.
				var profiles = new SortedDictionary<string, MediaProfile>();

				// Each stream entry becomes one profile whose token is the entry's key.
				foreach (var keyValuePair in streamCollection.Streams)
				{
					var stream = keyValuePair.Value;
					var videoParameters = new VideoParameters();
					var audioParameters = new AudioParameters();
					if (streamCollection.TryGetChannelParameters(stream.ChannelId,
						out ChannelParameters channelParameters))
					{
						// Only EStream.Main takes the main parameters; any other stream type takes
						// the substream parameters. A channel with no parameters leaves both video
						// and audio at newly constructed defaults.
						videoParameters = stream.StreamType == EStreamType.Main
							? channelParameters.MainVideoParameters
							: channelParameters.SubstreamVideoParameters;
						audioParameters = channelParameters.AudioParameters;
					}
					// SortedDictionary.Add throws ArgumentException if a key repeats.
					profiles.Add(keyValuePair.Key, CreateMediaProfile(stream, keyValuePair.Key, configurationTypes,
						videoParameters, audioParameters));
				}

				// With no streams the result is an empty array, not null.
				response.Profiles = profiles.Values.ToArray();
			}
			else
			{
				// The single-profile path looks the token up directly in Streams, so it must match
				// a key exactly.
				if (streamCollection.Streams.TryGetValue(request.Token, out MediaStream target))
				{
					var videoParameters = new VideoParameters();
					var audioParameters = new AudioParameters();
					if (streamCollection.TryGetChannelParameters(target.ChannelId,
						out ChannelParameters channelParameters))
					{
						videoParameters = target.StreamType == EStreamType.Main
							? channelParameters.MainVideoParameters
							: channelParameters.SubstreamVideoParameters;
						audioParameters = channelParameters.AudioParameters;
					}
					// The same builder as the list path, so a single profile matches its entry in
					// the full list.
					var profile = CreateMediaProfile(target, request.Token, configurationTypes, videoParameters,
						audioParameters);
					response.Profiles = new[] { profile };
				}
				else
				{
					// Reached only when the token matches no stream.
					OnvifHelper.ThrowNoProfileError();
				}
			}

			return response;
		}

		/// <summary>
		/// The non-static contract entry point for the static capability builder.
		/// </summary>
		public Capabilities2 GetServiceCapabilities()
		{
			return GetCapabilities2();
		}

		GetSnapshotUriResponse Media2.Media2.GetSnapshotUri(GetSnapshotUriRequest request)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Validates both required arguments, then checks the protocol and finds the stream by
		/// profile token. It returns the stream's RTSP path and port as a GetStreamUriResponseEx.
		/// </summary>
		public GetStreamUriResponse GetStreamUri(GetStreamUriRequest request)
		{
			// Both a null and an empty Protocol or ProfileToken give the ONVIF MissingAttr sender
			// fault.
			if (String.IsNullOrEmpty(request.Protocol) || String.IsNullOrEmpty(request.ProfileToken))
			{
				throw new OnvifFaultException(
					MessageFault.CreateFault(
						FaultCode.CreateSenderFaultCode(new FaultCode("MissingAttr",
							"http://www.onvif.org/ver10/error")),
						@"There was a missing required attribute."));
			}

			TransportProtocol transportProtocol;
			// Accepts TransportProtocol names and the Media1 and Media2 aliases. Anything else
			// gives the InvalidArgVal sender fault.
			if (!TryParseProtocol(request.Protocol, out transportProtocol))
			{
				throw new OnvifFaultException(
					MessageFault.CreateFault(
						FaultCode.CreateSenderFaultCode(new FaultCode("InvalidArgVal",
							"http://www.onvif.org/ver10/error")),
						@"The argument value is invalid."));
			}

			// Reads the field directly rather than through a local copy, using the profile token
			// as the Streams key.
			if (!_streamCollection.Streams.TryGetValue(request.ProfileToken, out MediaStream stream))
			{
				OnvifHelper.ThrowNoProfileError();
			}

			// Path and port come from the MediaStream itself, not from channel parameters.
			return new GetStreamUriResponseEx(stream.RtspPath, stream.RtspPort);
		}

		/// <summary>
		/// Resolves a profile from either token and returns encoder options for it. When no profile
		/// is resolved, it returns options for every stream.
		/// </summary>
		public GetVideoEncoderConfigurationOptionsResponse GetVideoEncoderConfigurationOptions(GetVideoEncoderConfigurationOptionsRequest request)
		{
			string videoSourceConfigName = null;
			// Local copy so that a swap by UpdateConfiguration during the request does not mix
			// collections.
			var streamCollection = _streamCollection;
			// ProfileToken wins when both tokens are given and is used as the lookup key directly.
			if (!String.IsNullOrEmpty(request.ProfileToken))
			{
				videoSourceConfigName = request.ProfileToken;
			}
			else if (!String.IsNullOrEmpty(request.ConfigurationToken))
			{
				// Maps an encoder configuration token to its profile token. A token missing from
				// the map leaves the name null, so the request falls through to the list of every
				// stream.
				streamCollection.TokenMapVideoEncoderConfigToProfile.TryGetValue(request.ConfigurationToken,
					out videoSourceConfigName);
			}

			var response = new GetVideoEncoderConfigurationOptionsResponse();
			// A null name means neither token selected a profile: list options for each stream.
			if (videoSourceConfigName == null)
			{
				// Sized from Streams.Count and filled by a running index, so the array holds one
				// entry per stream in enumeration order.
				response.Options = new VideoEncoder2ConfigurationOptions[streamCollection.Streams.Count];
				var i = 0;
				// Video parameters are chosen as in GetProfiles: main for EStream.Main, substream
				// otherwise, defaults when the channel has no parameters.
				foreach (var keyValuePair in streamCollection.Streams)
				{
					var stream = keyValuePair.Value;
					var videoParameters = new VideoParameters();
					if (streamCollection.TryGetChannelParameters(stream.ChannelId,
						out ChannelParameters channelParameters))
					{
						videoParameters = stream.StreamType == EStreamType.Main
							? channelParameters.MainVideoParameters
							: channelParameters.SubstreamVideoParameters;
					}
					response.Options[i++] = CreateVideoEncoderConfigurationOptions(stream, videoParameters);
				}
			}
			else
			{
				// Looked up through GetStream. An unmatched name goes to ThrowNoProfileError.
				if (streamCollection.GetStream(videoSourceConfigName, out MediaStream stream))
				{
					var videoParameters = new VideoParameters();
					if (streamCollection.TryGetChannelParameters(stream.ChannelId,
						out ChannelParameters channelParameters))
					{
						videoParameters = stream.StreamType == EStreamType.Main
							? channelParameters.MainVideoParameters
							: channelParameters.SubstreamVideoParameters;
					}
					// A single-element array for the resolved stream.
					response.Options = new[]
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

		GetVideoEncoderConfigurationsResponse Media2.Media2.GetVideoEncoderConfigurations(GetVideoEncoderConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		EncoderInstanceInfo Media2.Media2.GetVideoEncoderInstances(string ConfigurationToken)
		{
			throw new NotImplementedException();
		}

		VideoSourceConfigurationOptions Media2.Media2.GetVideoSourceConfigurationOptions(string ConfigurationToken, string ProfileToken)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Follows the same token resolution as GetVideoEncoderConfigurationOptions, but uses the
		/// video source map and returns source configurations. Bounds come from the resolved
		/// stream's video parameters.
		/// </summary>
		public GetVideoSourceConfigurationsResponse GetVideoSourceConfigurations(GetVideoSourceConfigurationsRequest request)
		{
			string videoSourceConfigName = null;
			// One read of the field for the whole request.
			var streamCollection = _streamCollection;
			// A profile token takes priority over a configuration token.
			if (!String.IsNullOrEmpty(request.ProfileToken))
			{
				videoSourceConfigName = request.ProfileToken;
			}
			else if (!String.IsNullOrEmpty(request.ConfigurationToken))
			{
				// Translates a source configuration token to a profile token through the
				// collection's map. A miss leaves the name null.
				streamCollection.TokenMapVideoSourceConfigToProfile.TryGetValue(request.ConfigurationToken,
					out videoSourceConfigName);
			}

			var response = new GetVideoSourceConfigurationsResponse();

			// No resolved profile: return a source configuration for every stream.
			if (videoSourceConfigName == null)
			{
				// One slot per stream, filled in enumeration order by the index below.
				response.Configurations = new VideoSourceConfiguration[streamCollection.Streams.Count];
				var i = 0;
				foreach (var keyValuePair in streamCollection.Streams)
				{
					var stream = keyValuePair.Value;
					var videoParameters = new VideoParameters();
					if (streamCollection.TryGetChannelParameters(stream.ChannelId,
						out ChannelParameters channelParameters))
					{
						videoParameters = stream.StreamType == EStreamType.Main
							? channelParameters.MainVideoParameters
							: channelParameters.SubstreamVideoParameters;
					}
					// Streams that share a channel and stream type produce configurations with
					// equal bounds.
					response.Configurations[i++] = CreateVideoSourceConfiguration(stream, videoParameters);
				}
			}
			else
			{
				// GetStream resolves the profile token, whether it was given directly or reached
				// through the map.
				if (streamCollection.GetStream(videoSourceConfigName, out MediaStream stream))
				{
					var videoParameters = new VideoParameters();
					if (streamCollection.TryGetChannelParameters(stream.ChannelId,
						out ChannelParameters channelParameters))
					{
						videoParameters = stream.StreamType == EStreamType.Main
							? channelParameters.MainVideoParameters
							: channelParameters.SubstreamVideoParameters;
					}
					// A single-element array holding the resolved stream's source configuration.
					response.Configurations = new[] { CreateVideoSourceConfiguration(stream, videoParameters) };
				}
				else
				{
					OnvifHelper.ThrowNoProfileError();
				}

			}

			return response;
		}

		GetVideoSourceModesResponse Media2.Media2.GetVideoSourceModes(GetVideoSourceModesRequest request)
		{
			throw new NotImplementedException();
		}

		RemoveConfigurationResponse Media2.Media2.RemoveConfiguration(RemoveConfigurationRequest request)
		{
			throw new NotImplementedException();
		}

		void Media2.Media2.SetAudioDecoderConfiguration(AudioDecoderConfiguration Configuration)
		{
			throw new NotImplementedException();
		}

		void Media2.Media2.SetAudioEncoderConfiguration(AudioEncoder2Configuration Configuration)
		{
			throw new NotImplementedException();
		}

		void Media2.Media2.SetAudioOutputConfiguration(AudioOutputConfiguration Configuration)
		{
			throw new NotImplementedException();
		}

		void Media2.Media2.SetAudioSourceConfiguration(AudioSourceConfiguration Configuration)
		{
			throw new NotImplementedException();
		}

		void Media2.Media2.SetMask(Media2.Mask Mask)
		{
			throw new NotImplementedException();
		}

		void Media2.Media2.SetMetadataConfiguration(MetadataConfiguration Configuration)
		{
			throw new NotImplementedException();
		}

		void Media2.Media2.SetOSD(OSDConfiguration OSD)
		{
			throw new NotImplementedException();
		}

		void Media2.Media2.SetSynchronizationPoint(string ProfileToken)
		{
			throw new NotImplementedException();
		}

		void Media2.Media2.SetVideoEncoderConfiguration(VideoEncoder2Configuration Configuration)
		{
			throw new NotImplementedException();
		}

		void Media2.Media2.SetVideoSourceConfiguration(VideoSourceConfiguration Configuration)
		{
			throw new NotImplementedException();
		}

		bool Media2.Media2.SetVideoSourceMode(string VideoSourceToken, string VideoSourceModeToken)
		{
			throw new NotImplementedException();
		}

		void Media2.Media2.StartMulticastStreaming(string ProfileToken)
		{
			throw new NotImplementedException();
		}

		void Media2.Media2.StopMulticastStreaming(string ProfileToken)
		{
			throw new NotImplementedException();
		}

		[return: MessageParameter(Name = "Capabilities")]
		public Task<Capabilities2> GetServiceCapabilitiesAsync()
		{
			throw new NotImplementedException();
		}

		public Task<CreateProfileResponse> CreateProfileAsync(CreateProfileRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<GetProfilesResponse> GetProfilesAsync(GetProfilesRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<AddConfigurationResponse> AddConfigurationAsync(AddConfigurationRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<RemoveConfigurationResponse> RemoveConfigurationAsync(RemoveConfigurationRequest request)
		{
			throw new NotImplementedException();
		}

		public Task DeleteProfileAsync(string Token)
		{
			throw new NotImplementedException();
		}

		public Task<GetVideoSourceConfigurationsResponse> GetVideoSourceConfigurationsAsync(GetVideoSourceConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<GetVideoEncoderConfigurationsResponse> GetVideoEncoderConfigurationsAsync(GetVideoEncoderConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<GetAudioSourceConfigurationsResponse> GetAudioSourceConfigurationsAsync(GetAudioSourceConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<GetAudioEncoderConfigurationsResponse> GetAudioEncoderConfigurationsAsync(GetAudioEncoderConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<GetAnalyticsConfigurationsResponse> GetAnalyticsConfigurationsAsync(GetAnalyticsConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<GetMetadataConfigurationsResponse> GetMetadataConfigurationsAsync(GetMetadataConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<GetAudioOutputConfigurationsResponse> GetAudioOutputConfigurationsAsync(GetAudioOutputConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<GetAudioDecoderConfigurationsResponse> GetAudioDecoderConfigurationsAsync(GetAudioDecoderConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		public Task SetVideoSourceConfigurationAsync(VideoSourceConfiguration Configuration)
		{
			throw new NotImplementedException();
		}

		public Task SetVideoEncoderConfigurationAsync(VideoEncoder2Configuration Configuration)
		{
			throw new NotImplementedException();
		}

		public Task SetAudioSourceConfigurationAsync(AudioSourceConfiguration Configuration)
		{
			throw new NotImplementedException();
		}

		public Task SetAudioEncoderConfigurationAsync(AudioEncoder2Configuration Configuration)
		{
			throw new NotImplementedException();
		}

		public Task SetMetadataConfigurationAsync(MetadataConfiguration Configuration)
		{
			throw new NotImplementedException();
		}

		public Task SetAudioOutputConfigurationAsync(AudioOutputConfiguration Configuration)
		{
			throw new NotImplementedException();
		}

		public Task SetAudioDecoderConfigurationAsync(AudioDecoderConfiguration Configuration)
		{
			throw new NotImplementedException();
		}

		[return: MessageParameter(Name = "Options")]
		public Task<VideoSourceConfigurationOptions> GetVideoSourceConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken)
		{
			throw new NotImplementedException();
		}

		public Task<GetVideoEncoderConfigurationOptionsResponse> GetVideoEncoderConfigurationOptionsAsync(GetVideoEncoderConfigurationOptionsRequest request)
		{
			throw new NotImplementedException();
		}

		[return: MessageParameter(Name = "Options")]
		public Task<AudioSourceConfigurationOptions> GetAudioSourceConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken)
		{
			throw new NotImplementedException();
		}

		public Task<GetAudioEncoderConfigurationOptionsResponse> GetAudioEncoderConfigurationOptionsAsync(GetAudioEncoderConfigurationOptionsRequest request)
		{
			throw new NotImplementedException();
		}

		[return: MessageParameter(Name = "Options")]
		public Task<MetadataConfigurationOptions> GetMetadataConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken)
		{
			throw new NotImplementedException();
		}

		[return: MessageParameter(Name = "Options")]
		public Task<AudioOutputConfigurationOptions> GetAudioOutputConfigurationOptionsAsync(string ConfigurationToken, string ProfileToken)
		{
			throw new NotImplementedException();
		}

		public Task<GetAudioDecoderConfigurationOptionsResponse> GetAudioDecoderConfigurationOptionsAsync(GetAudioDecoderConfigurationOptionsRequest request)
		{
			throw new NotImplementedException();
		}

		public SetEQPresetResponse SetEQPreset(SetEQPresetRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<SetEQPresetResponse> SetEQPresetAsync(SetEQPresetRequest request)
		{
			throw new NotImplementedException();
		}

		[return: MessageParameter(Name = "Info")]
		public Task<EncoderInstanceInfo> GetVideoEncoderInstancesAsync(string ConfigurationToken)
		{
			throw new NotImplementedException();
		}

		public Task<GetStreamUriResponse> GetStreamUriAsync(GetStreamUriRequest request)
		{
			throw new NotImplementedException();
		}

		public Task StartMulticastStreamingAsync(string ProfileToken)
		{
			throw new NotImplementedException();
		}

		public Task StopMulticastStreamingAsync(string ProfileToken)
		{
			throw new NotImplementedException();
		}

		public Task SetSynchronizationPointAsync(string ProfileToken)
		{
			throw new NotImplementedException();
		}

		public Task<GetSnapshotUriResponse> GetSnapshotUriAsync(GetSnapshotUriRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<GetVideoSourceModesResponse> GetVideoSourceModesAsync(GetVideoSourceModesRequest request)
		{
			throw new NotImplementedException();
		}

		[return: MessageParameter(Name = "Reboot")]
		public Task<bool> SetVideoSourceModeAsync(string VideoSourceToken, string VideoSourceModeToken)
		{
			throw new NotImplementedException();
		}

		public Task<GetOSDsResponse> GetOSDsAsync(GetOSDsRequest request)
		{
			throw new NotImplementedException();
		}

		[return: MessageParameter(Name = "OSDOptions")]
		public Task<OSDConfigurationOptions> GetOSDOptionsAsync(string ConfigurationToken)
		{
			throw new NotImplementedException();
		}

		public Task SetOSDAsync(OSDConfiguration OSD)
		{
			throw new NotImplementedException();
		}

		[return: MessageParameter(Name = "OSDToken")]
		public Task<string> CreateOSDAsync(OSDConfiguration OSD)
		{
			throw new NotImplementedException();
		}

		public Task DeleteOSDAsync(string OSDToken)
		{
			throw new NotImplementedException();
		}

		public Task<GetMasksResponse> GetMasksAsync(GetMasksRequest request)
		{
			throw new NotImplementedException();
		}

		[return: MessageParameter(Name = "Options")]
		public Task<MaskOptions> GetMaskOptionsAsync(string ConfigurationToken)
		{
			throw new NotImplementedException();
		}

		public Task SetMaskAsync(Media2.Mask Mask)
		{
			throw new NotImplementedException();
		}

		[return: MessageParameter(Name = "Token")]
		public Task<string> CreateMaskAsync(Media2.Mask Mask)
		{
			throw new NotImplementedException();
		}

		public Task DeleteMaskAsync(string Token)
		{
			throw new NotImplementedException();
		}

		[return: MessageParameter(Name = "WebRTCConfiguration")]
		public GetWebRTCConfigurationsResponse GetWebRTCConfigurations(GetWebRTCConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<GetWebRTCConfigurationsResponse> GetWebRTCConfigurationsAsync(GetWebRTCConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		public SetWebRTCConfigurationsResponse SetWebRTCConfigurations(SetWebRTCConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<SetWebRTCConfigurationsResponse> SetWebRTCConfigurationsAsync(SetWebRTCConfigurationsRequest request)
		{
			throw new NotImplementedException();
		}

		[return: MessageParameter(Name = "AudioClipItem")]
		public GetAudioClipsResponse GetAudioClips(GetAudioClipsRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<GetAudioClipsResponse> GetAudioClipsAsync(GetAudioClipsRequest request)
		{
			throw new NotImplementedException();
		}

		public AddAudioClipResponse AddAudioClip(AddAudioClipRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<AddAudioClipResponse> AddAudioClipAsync(AddAudioClipRequest request)
		{
			throw new NotImplementedException();
		}

		public void SetAudioClip(string Token, AudioClip Configuration)
		{
			throw new NotImplementedException();
		}

		public Task SetAudioClipAsync(string Token, AudioClip Configuration)
		{
			throw new NotImplementedException();
		}

		public void DeleteAudioClip(string Token)
		{
			throw new NotImplementedException();
		}

		public Task DeleteAudioClipAsync(string Token)
		{
			throw new NotImplementedException();
		}

		public PlayAudioClipResponse PlayAudioClip(PlayAudioClipRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<PlayAudioClipResponse> PlayAudioClipAsync(PlayAudioClipRequest request)
		{
			throw new NotImplementedException();
		}

		[return: MessageParameter(Name = "PlayingAudioClips")]
		public GetPlayingAudioClipsResponse GetPlayingAudioClips(GetPlayingAudioClipsRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<GetPlayingAudioClipsResponse> GetPlayingAudioClipsAsync(GetPlayingAudioClipsRequest request)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Tries the TransportProtocol names first, then the Media1 and Media2 aliases: RtspUnicast
		/// and RtspMulticast map to UDP, RTSP to TCP and RtspOverHttp to HTTP. It returns false for
		/// anything else. The caller has already rejected null and empty values.
		/// </summary>
		private bool TryParseProtocol(string value, out TransportProtocol transportProtocol)
		{
			// Enum.TryParse overwrites this value, setting it to the default when parsing fails.
			// The alias branches below then assign their own value.
			transportProtocol = TransportProtocol.TCP;
			// Enum.TryParse is case-sensitive here and also accepts numeric strings. Exact member
			// names therefore match before the alias checks.
			if (Enum.TryParse(value, out transportProtocol))
				return true;

			// compatible with media1, media1 support 'RtspUnicast' and 'RtspMulticast', while media2 use 'RTSP'
			if (value.Equals(@"RtspUnicast"))
				transportProtocol = TransportProtocol.UDP;
			else if (value.Equals(@"RtspMulticast"))
				transportProtocol = TransportProtocol.UDP;
			else if (value.Equals(@"RTSP"))
				transportProtocol = TransportProtocol.TCP;
			else if (value.Equals(@"RtspOverHttp"))
				transportProtocol = TransportProtocol.HTTP;
			else
				return false;

			// Reached only when an alias matched and set transportProtocol.
			return true;
		}

	}
}
