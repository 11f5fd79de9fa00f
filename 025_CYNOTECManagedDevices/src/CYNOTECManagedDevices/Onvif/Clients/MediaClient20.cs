/*
 * Talks to a device's ONVIF Media 2.0 service through the inherited Execute helper and translates
 * between the service's message types and the Serialization data model. Most reads (the profile
 * list, video source configurations, encoder options, stream URIs) go through context.GetOrCreate
 * under keys built by the nested CacheId class, each with a Device or Profiles dependency key.
 * Writes check cancellation first and call DeviceOnvif.CacheId.ResetProfiles once the device
 * accepts them. The audio setup methods first try to keep the profile's current decoder or output
 * and otherwise swap in other configurations. The video encoder path fits a requested
 * configuration to the nearest values the device's options allow before sending it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using CYNOTECManagedDevices.Serialization.Data;

namespace CYNOTECManagedDevices.Onvif.Clients
{
	using Serialization = CYNOTECManagedDevices.Serialization.Data;
	using Wcf = Wcf.MessageContracts.Onvif;

	/// <summary>
	/// Media 2.0 implementation of IMediaClient; each MediaProfile carries all its configurations
	/// in one Configurations object, so most lookups start from GetProfile and read a
	/// sub-configuration from it.
	/// </summary>
	internal class MediaClient20 : Client<MediaServiceClient20>, IMediaClient
	{
		/// <summary>
		/// One shared instance, returned by Version and stored as MediaVersion in every
		/// DeviceConfiguration built by GetDeviceConfigurationInternal.
		/// </summary>
		private static readonly Version Version20 = new Version(2, 0);

		public Version Version
		{
			get
			{
				return Version20;
			}
		}

		/// <summary>
		/// Returns true as soon as the profile holds a usable decoder, trying in order the current
		/// decoder, then the first compatible configuration the device accepts, then the first of
		/// all decoder configurations the device accepts. A null list at either stage counts as
		/// success, while lists where every add fails lead to false.
		/// </summary>
		public bool SetupAudioDecoder(string profileToken, Context context)
		{
			if (ForceCurrentAudioDecoder(profileToken, context))
			{
				return true;
			}
			Wcf.AudioDecoderConfiguration audioDecoder = GetProfile(profileToken, context)?.Configurations?.AudioDecoder;
			// Reached only when the current decoder is missing or none of its options is
			// supported; an existing one is removed by type alone (null token) before any other is
			// added.
			if (audioDecoder != null)
			{
				context.CancellationToken.ThrowIfCancellationRequested();
				if (!RemoveAudioDecoderConfiguration(profileToken, null, context))
				{
					Logger.Default.LogInformation($"Unable to remove the current audio decoder configuration from profile \"{profileToken}\"; failed");
					return false;
				}
				DeviceOnvif.CacheId.ResetProfiles(context);
			}
			// Asks for decoders compatible with this profile; unlike GetAudioDecoderConfigurations
			// this call is not cached, so each setup queries the device.
			Wcf.AudioDecoderConfiguration[] compatibleAudioDecoderConfigurations = GetCompatibleAudioDecoderConfigurations(profileToken, context);
			if (compatibleAudioDecoderConfigurations == null)
			{
				Logger.Default.LogInformation("No compatible audio decoders found; success");
				return true;
			}
			// Configurations are tried in the order the device returns them; the first one
			// AddConfiguration accepts ends the method.
			for (int i = 0; i < compatibleAudioDecoderConfigurations.Length; i++)
			{
				Wcf.AudioDecoderConfiguration audioDecoderConfiguration = compatibleAudioDecoderConfigurations[i];
				if (AddAudioDecoderConfiguration(profileToken, audioDecoderConfiguration.token, context))
				{
					return true;
				}
			}
			Logger.Default.LogInformation("No compatible audio decoders found");
			// Fallback over every decoder configuration on the device, read through the context
			// cache rather than filtered by profile.
			Wcf.AudioDecoderConfiguration[] audioDecoderConfigurations = GetAudioDecoderConfigurations(context);
			if (audioDecoderConfigurations == null)
			{
				Logger.Default.LogInformation("No audio decoders found; success");
				return true;
			}
			for (int i = 0; i < audioDecoderConfigurations.Length; i++)
			{
				Wcf.AudioDecoderConfiguration audioDecoderConfiguration2 = audioDecoderConfigurations[i];
				if (AddAudioDecoderConfiguration(profileToken, audioDecoderConfiguration2.token, context))
				{
					return true;
				}
			}
			Logger.Default.LogInformation("No audio decoders found; failed");
			return false;
		}

		/// <summary>
		/// Same shape as SetupAudioDecoder, with two differences: a null compatible list falls
		/// through to the full list instead of returning true, and each add only counts once
		/// ForceCurrentAudioOutput also reports true. ForceCurrentAudioOutput returns true whenever
		/// the profile has an audio output, so the second call with auto set only runs after the
		/// first found no output, in which case it finds none either.
		/// </summary>
		public bool SetupAudioOutput(string profileToken, Context context)
		{
			if (ForceCurrentAudioOutput(profileToken, false, context) || ForceCurrentAudioOutput(profileToken, true, context))
			{
				return true;
			}
			Wcf.AudioOutputConfiguration audioOutput = GetProfile(profileToken, context)?.Configurations?.AudioOutput;
			// An output that could not be brought to an accepted send-primacy is removed by type
			// before alternatives are added; failure to remove stops the whole setup with false.
			if (audioOutput != null)
			{
				context.CancellationToken.ThrowIfCancellationRequested();
				if (!RemoveAudioOutputConfiguration(profileToken, null, context))
				{
					Logger.Default.LogInformation($"Unable to remove the current audio output configuration from profile \"{profileToken}\"; failed");
					return false;
				}
				DeviceOnvif.CacheId.ResetProfiles(context);
			}
			Wcf.AudioOutputConfiguration[] compatibleAudioOutputConfigurations = GetCompatibleAudioOutputConfigurations(profileToken, context);
			if (compatibleAudioOutputConfigurations != null)
			{
				for (int i = 0; i < compatibleAudioOutputConfigurations.Length; i++)
				{
					Wcf.AudioOutputConfiguration audioOutputConfiguration = compatibleAudioOutputConfigurations[i];
					// The add must succeed and the follow-up send-primacy check must pass against
					// the profile as it stands after the add.
					if (AddAudioOutputConfiguration(profileToken, audioOutputConfiguration.token, context) && (ForceCurrentAudioOutput(profileToken, false, context) || ForceCurrentAudioOutput(profileToken, true, context)))
					{
						return true;
					}
				}
			}
			Logger.Default.LogInformation("No compatible audio outputs found");
			Wcf.AudioOutputConfiguration[] audioOutputConfigurations = GetAudioOutputConfigurations(context);
			if (audioOutputConfigurations != null)
			{
				for (int i = 0; i < audioOutputConfigurations.Length; i++)
				{
					Wcf.AudioOutputConfiguration audioOutputConfiguration2 = audioOutputConfigurations[i];
					if (AddAudioOutputConfiguration(profileToken, audioOutputConfiguration2.token, context) && (ForceCurrentAudioOutput(profileToken, false, context) || ForceCurrentAudioOutput(profileToken, true, context)))
					{
						return true;
					}
				}
			}
			Logger.Default.LogInformation("No audio outputs found; failed");
			return false;
		}

		/// <summary>
		/// True only when the profile's audio encoder encoding, trimmed, passes
		/// IsAudioEncoderSupported; a missing profile, encoder or encoding yields false. For
		/// example " G711 " trims to "G711" and passes.
		/// </summary>
		public bool GetIsAudioEncoderConfigurationCompatible(string profileToken, Context context)
		{
			if (profileToken == null)
			{
				throw new ArgumentNullException("profileToken");
			}
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			string encoding = GetProfile(profileToken, context)?.Configurations?.AudioEncoder?.Encoding?.Trim();
			return IsAudioEncoderSupported(encoding);
		}

		/// <summary>
		/// Returns false when the profile has no audio encoder, true at once when its encoding is
		/// already supported, and otherwise tries to set a supported encoding, first with fixed
		/// values and then with combinations from the device's options.
		/// </summary>
		public bool SetCompatibleAudioEncoderConfiguration(string profileToken, Context context)
		{
			if (profileToken == null)
			{
				throw new ArgumentNullException("profileToken");
			}
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			Wcf.AudioEncoder2Configuration audioEncoder = GetProfile(profileToken, context)?.Configurations?.AudioEncoder;
			if (audioEncoder == null)
			{
				return false;
			}
			string encoding = audioEncoder.Encoding?.Trim();
			if (IsAudioEncoderSupported(encoding))
			{
				return true;
			}
			// Changes are made on the result of CloneBySerialization rather than on the encoder
			// object read from the profile; clearing Any drops extension elements from the
			// request.
			Wcf.AudioEncoder2Configuration config = Helpers.CloneBySerialization(audioEncoder);
			config.Any = null;
			// First attempt sends PCMU with sample rate 8 and bitrate 64 as the request values.
			config.Encoding = "PCMU";
			config.SampleRate = 8;
			config.Bitrate = 64;
			if (SetAudioEncoderConfiguration(config, context))
			{
				return true;
			}
			// Only after that attempt is refused are options requested, for this configuration
			// token within this profile.
			Wcf.AudioEncoder2ConfigurationOptions[] encoderOptions = Execute((MediaServiceClient20 c) => c.GetAudioEncoderConfigurationOptions(new Wcf.Ver20.Media.GetAudioEncoderConfigurationOptionsRequest(config.token, profileToken), context.CancellationToken).Options, false).Value;
			if (encoderOptions == null || encoderOptions.Length == 0)
			{
				return false;
			}
			// Only options with a supported encoding are tried, and those without a bitrate or
			// sample-rate list are skipped. Every bitrate is paired with every sample rate in list
			// order: bitrates [32, 64] and rates [8, 16] are tried as (32,8), (32,16), (64,8),
			// (64,16), stopping at the first the device accepts. Encoding stays PCMU throughout.
			foreach (Wcf.AudioEncoder2ConfigurationOptions option in encoderOptions.Where((Wcf.AudioEncoder2ConfigurationOptions x) => IsAudioEncoderSupported(x.Encoding)))
			{
				if (option.BitrateList == null || option.BitrateList.Length == 0 || option.SampleRateList == null || option.SampleRateList.Length == 0)
				{
					continue;
				}
				foreach (int bitrate in option.BitrateList)
				{
					foreach (int sampleRate in option.SampleRateList)
					{
						config.Bitrate = bitrate;
						config.SampleRate = sampleRate;
						if (SetAudioEncoderConfiguration(config, context))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Exposes the raw MediaProfile (or null) through the interface as an object.
		/// </summary>
		object IMediaClient.GetProfile(string profileToken, Context context)
		{
			return GetProfile(profileToken, context);
		}

		/// <summary>
		/// Read through context.GetOrCreate under a fixed key with DeviceOnvif.CacheId.Device() as
		/// the dependency key; the request passes no configuration or profile token, so all
		/// configurations on the device are asked for.
		/// </summary>
		public IList<Wcf.VideoSourceConfiguration> GetVideoSourceConfigurations(Context context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			return context.GetOrCreate(CacheId.GetVideoSourceConfigurations(), () => Execute((MediaServiceClient20 channel) => channel.GetVideoSourceConfigurations(new Wcf.Ver20.Media.GetVideoSourceConfigurationsRequest(null, null), context.CancellationToken).Configurations, true), new string[] { DeviceOnvif.CacheId.Device() });
		}

		public Wcf.VideoAnalyticsConfiguration[] GetVideoAnalyticsConfigurations(Context context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			// Same caching pattern as GetVideoSourceConfigurations, calling the service's
			// analytics configuration operation.
			return context.GetOrCreate(CacheId.GetVideoAnalyticsConfigurations(), () => Execute((MediaServiceClient20 channel) => channel.GetAnalyticsConfigurations(new Wcf.Ver20.Media.GetAnalyticsConfigurationsRequest(null, null), context.CancellationToken).Configurations, false), new string[] { DeviceOnvif.CacheId.Device() });
		}

		public VideoSourceConfiguration GetVideoSourceConfiguration(string videoSourceConfigurationToken, Context context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			// The key includes the token, so each video source configuration gets its own cache
			// entry; the factory runs GetVideoSourceConfigurationInternal inside Execute.
			return context.GetOrCreate(CacheId.GetVideoSourceConfiguration(videoSourceConfigurationToken), () => Execute((MediaServiceClient20 channel) => GetVideoSourceConfigurationInternal(videoSourceConfigurationToken, context), false), new string[] { DeviceOnvif.CacheId.Device() });
		}

		public DeviceConfiguration GetConfiguration(Context context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			// Builds the whole device tree once per context; GetDeviceConfigurationInternal is
			// passed as a Func that receives the context.
			return context.GetOrCreate(CacheId.GetConfiguration(), new Func<Context, DeviceConfiguration>(GetDeviceConfigurationInternal));
		}

		/// <summary>
		/// Groups profiles under the video source configuration they use. It first creates one node
		/// per distinct video source token, keeping the first entry for a repeated token. Then it
		/// converts each profile whose VideoSource token matches a node and adds it there. With
		/// sources A, A, B and profiles P1 on B and P2 with no video source, the result holds nodes
		/// A and B, P1 sits under B, and P2 is left out.
		/// </summary>
		private DeviceConfiguration GetDeviceConfigurationInternal(Context context)
		{
			IList<Wcf.VideoSourceConfiguration> videoSourceConfigurations = GetVideoSourceConfigurations(context);
			Wcf.MediaProfile[] profiles = GetProfiles(context);
			DeviceConfiguration deviceConfiguration = new DeviceConfiguration
			{
				MediaVersion = Version
			};
			// Maps configuration token to the node already added, so profiles can be attached in
			// one pass and duplicates are detected.
			Dictionary<string, VideoSourceConfiguration> sourcesByToken = new Dictionary<string, VideoSourceConfiguration>();
			foreach (Wcf.VideoSourceConfiguration videoSourceConfiguration in videoSourceConfigurations)
			{
				if (!sourcesByToken.ContainsKey(videoSourceConfiguration.token))
				{
					VideoSourceConfiguration sourceConfiguration = new VideoSourceConfiguration(videoSourceConfiguration.token, videoSourceConfiguration.SourceToken)
					{
						Name = videoSourceConfiguration.Name
					};
					deviceConfiguration.VideoSourceConfigurations.Add(sourceConfiguration);
					sourcesByToken.Add(videoSourceConfiguration.token, sourceConfiguration);
				}
			}
			for (int i = 0; i < profiles.Length; i++)
			{
				Wcf.MediaProfile mediaProfile = profiles[i];
				string sourceToken = mediaProfile.Configurations?.VideoSource?.token;
				// Profiles with no video source, or with a token that matches no node, are skipped
				// rather than reported.
				if (sourceToken != null && sourcesByToken.TryGetValue(sourceToken, out var sourceConfiguration))
				{
					ProfileConfiguration profileConfiguration = new ProfileConfiguration(mediaProfile.token)
					{
						Name = mediaProfile.Name,
						VideoEncoderConfiguration = mediaProfile.Configurations?.VideoEncoder?.Get((Wcf.VideoEncoder2Configuration n) => CreateVideoEncoderConfiguration(n))
					};
					// Options are fetched per profile token and cached per profile;
					// CreateVideoEncoderConfigurationOptions drops entries whose encoding has no
					// Serialization equivalent.
					Wcf.VideoEncoder2ConfigurationOptions[] videoEncoderConfigurationOptions = GetVideoEncoderConfigurationOptions(mediaProfile.token, context);
					if (videoEncoderConfigurationOptions != null)
					{
						foreach (Serialization.VideoEncoderConfigurationOptions item in CreateVideoEncoderConfigurationOptions(videoEncoderConfigurationOptions))
						{
							profileConfiguration.VideoEncoderConfigurationOptions.Add(item);
						}
					}
					profileConfiguration.PtzConfiguration = mediaProfile.Configurations?.PTZ;
					profileConfiguration.VideoSourceConfiguration = mediaProfile.Configurations?.VideoSource;
					// SourceObject keeps the raw MediaProfile alongside the converted data, and
					// Normalize runs only after every field has been filled.
					profileConfiguration.SourceObject = mediaProfile;
					profileConfiguration.Normalize();
					sourceConfiguration.ProfileConfigurations.Add(profileConfiguration);
				}
			}
			return deviceConfiguration;
		}

		/// <summary>
		/// Same per-profile conversion as GetDeviceConfigurationInternal, restricted to one video
		/// source token; throws a plain Exception when no video source configuration has that
		/// token.
		/// </summary>
		private VideoSourceConfiguration GetVideoSourceConfigurationInternal(string videoSourceConfigurationToken, Context context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			Wcf.VideoSourceConfiguration videoSource = GetVideoSourceConfigurations(context).FirstOrDefault((Wcf.VideoSourceConfiguration x) => x.token == videoSourceConfigurationToken);
			if (videoSource == null)
			{
				throw new Exception("Video source not found");
			}
			VideoSourceConfiguration videoSourceConfiguration = new VideoSourceConfiguration(videoSource.token, videoSource.SourceToken)
			{
				Name = videoSource.Name
			};
			Wcf.MediaProfile[] profiles = GetProfiles(context);
			foreach (Wcf.MediaProfile mediaProfile in profiles)
			{
				// Skips null profiles and any whose VideoSource token differs; a profile without a
				// video source gives a null token, which matches only a null request token.
				if (mediaProfile != null && !(mediaProfile.Configurations?.VideoSource?.token != videoSourceConfigurationToken))
				{
					ProfileConfiguration profileConfiguration = new ProfileConfiguration(mediaProfile.token)
					{
						Name = mediaProfile.Name,
						VideoEncoderConfiguration = (mediaProfile.Configurations?.VideoEncoder?.Get((Wcf.VideoEncoder2Configuration n) => CreateVideoEncoderConfiguration(n)))
					};
					Wcf.VideoEncoder2ConfigurationOptions[] videoEncoderConfigurationOptions = GetVideoEncoderConfigurationOptions(mediaProfile.token, context);
					if (videoEncoderConfigurationOptions != null)
					{
						foreach (Serialization.VideoEncoderConfigurationOptions item in CreateVideoEncoderConfigurationOptions(videoEncoderConfigurationOptions))
						{
							profileConfiguration.VideoEncoderConfigurationOptions.Add(item);
						}
					}
					profileConfiguration.PtzConfiguration = mediaProfile.Configurations?.PTZ;
					profileConfiguration.VideoSourceConfiguration = mediaProfile.Configurations?.VideoSource;
					profileConfiguration.SourceObject = mediaProfile;
					profileConfiguration.Normalize();
					videoSourceConfiguration.ProfileConfigurations.Add(profileConfiguration);
				}
			}
			return videoSourceConfiguration;
		}

		/// <summary>
		/// Applies the device's encoder options for the profile to the caller's configuration
		/// object, then compares it with the profile's current encoder converted to Serialization
		/// form. Expects the profile and its video encoder to exist, since both are dereferenced
		/// directly.
		/// </summary>
		public bool MatchVideoEncoderConfiguration(string profileToken, Serialization.VideoEncoderConfiguration configuration, Context context)
		{
			if (profileToken == null)
			{
				throw new ArgumentNullException("profileToken");
			}
			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			Wcf.VideoEncoder2Configuration videoEncoder = GetProfile(profileToken, context).Configurations.VideoEncoder;
			Wcf.VideoEncoder2ConfigurationOptions[] videoEncoderConfigurationOptions = GetVideoEncoderConfigurationOptions(profileToken, context);
			IEnumerable<Serialization.VideoEncoderConfigurationOptions> configurationOptions = CreateVideoEncoderConfigurationOptions(videoEncoderConfigurationOptions);
			configuration.ApplyConfigurationOptions(configurationOptions);
			return configuration.IsVideoEncoderConfigurationMatched(videoEncoder.Get((Wcf.VideoEncoder2Configuration x) => CreateVideoEncoderConfiguration(x)));
		}

		/// <summary>
		/// Sends nothing when the adjusted request already matches the current encoder. Otherwise
		/// it builds a full VideoEncoder2Configuration from the request, the current encoder and
		/// the options, sends it, and resets the profile cache. The result of Execute is not
		/// checked here.
		/// </summary>
		public void SetVideoEncoderConfiguration(string profileToken, Serialization.VideoEncoderConfiguration configuration, Context context)
		{
			if (profileToken == null)
			{
				throw new ArgumentNullException("profileToken");
			}
			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			Wcf.VideoEncoder2Configuration videoEncoder = GetProfile(profileToken, context).Configurations.VideoEncoder;
			Wcf.VideoEncoder2ConfigurationOptions[] videoEncoderConfigurationOptions = GetVideoEncoderConfigurationOptions(profileToken, context);
			IEnumerable<Serialization.VideoEncoderConfigurationOptions> configurationOptions = CreateVideoEncoderConfigurationOptions(videoEncoderConfigurationOptions);
			configuration.ApplyConfigurationOptions(configurationOptions);
			if (!configuration.IsVideoEncoderConfigurationMatched(videoEncoder.Get((Wcf.VideoEncoder2Configuration x) => CreateVideoEncoderConfiguration(x))))
			{
				Wcf.VideoEncoder2Configuration videoEncoder2 = CreateVideoEncoderConfiguration(configuration, videoEncoder, videoEncoderConfigurationOptions);
				context.CancellationToken.ThrowIfCancellationRequested();
				Execute((MediaServiceClient20 c) => c.SetVideoEncoderConfiguration(new Wcf.Ver20.Media.SetVideoEncoderConfigurationRequest(videoEncoder2), context.CancellationToken), false);
				DeviceOnvif.CacheId.ResetProfiles(context);
			}
		}

		/// <summary>
		/// One source token per video source configuration, in the cached order; duplicates are
		/// kept.
		/// </summary>
		public string[] GetVideoSourceTokens(Context context)
		{
			return GetVideoSourceConfigurations(context).Select((Wcf.VideoSourceConfiguration c) => c.SourceToken).ToArray();
		}

		public Wcf.AudioOutputConfigurationOptions GetAudioOutputConfigurationOptions(Context context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			// Options are requested without configuration or profile token and cached with the
			// device dependency key.
			return context.GetOrCreate(CacheId.GetAudioOutputConfigurationOptions(), () => Execute((MediaServiceClient20 channel) => channel.GetAudioOutputConfigurationOptions(new Wcf.Ver20.Media.GetAudioOutputConfigurationOptionsRequest(), context.CancellationToken).Options, false), new string[] { DeviceOnvif.CacheId.Device() });
		}

		object IMediaClient.GetProfiles(Context context)
		{
			return GetProfiles(context);
		}

		public ProfileConfiguration GetProfileConfiguration(string profileToken, Context context)
		{
			if (profileToken == null)
			{
				throw new ArgumentNullException("profileToken");
			}
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			Wcf.MediaProfile profile = GetProfile(profileToken, context);
			// Unlike the conversion in GetDeviceConfigurationInternal, SourceObject is not set
			// here, and the options array goes to the converter without a null check.
			ProfileConfiguration profileConfiguration = new ProfileConfiguration(profile.token)
			{
				Name = profile.Name,
				VideoEncoderConfiguration = profile.Configurations?.VideoEncoder?.Get((Wcf.VideoEncoder2Configuration n) => CreateVideoEncoderConfiguration(n))
			};
			Wcf.VideoEncoder2ConfigurationOptions[] videoEncoderConfigurationOptions = GetVideoEncoderConfigurationOptions(profileToken, context);
			foreach (Serialization.VideoEncoderConfigurationOptions item in CreateVideoEncoderConfigurationOptions(videoEncoderConfigurationOptions))
			{
				profileConfiguration.VideoEncoderConfigurationOptions.Add(item);
			}
			profileConfiguration.PtzConfiguration = profile.Configurations?.PTZ;
			profileConfiguration.VideoSourceConfiguration = profile.Configurations?.VideoSource;
			profileConfiguration.Normalize();
			return profileConfiguration;
		}

		/// <summary>
		/// Linear search of the cached profile list; returns null when the list is null or no
		/// profile has the token.
		/// </summary>
		private Wcf.MediaProfile GetProfile(string profileToken, Context context)
		{
			Wcf.MediaProfile[] profiles = GetProfiles(context);
			if (profiles == null)
			{
				return null;
			}
			return profiles.FirstOrDefault((Wcf.MediaProfile x) => x.token == profileToken);
		}

		private Wcf.MediaProfile[] GetProfiles(Context context)
		{
			// Requests every profile with configuration type "All" so each profile's
			// Configurations is filled for every kind, cached under the Profiles dependency key.
			return context.GetOrCreate(CacheId.GetProfiles(), () => Execute((MediaServiceClient20 c) => c.GetProfiles(new Wcf.Ver20.Media.GetProfilesRequest(null, new string[1] { "All" }), context.CancellationToken).Profiles, true), new string[] { DeviceOnvif.CacheId.Profiles() });
		}

		public string GetRtspUrl(string profileToken, Serialization.RtspStreamType rtspStreamType, Context context)
		{
			if (profileToken == null)
			{
				throw new ArgumentNullException("profileToken");
			}
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			// Cached per profile token and stream type; for profile "p1" and RtspOverMulticast the
			// key is "MediaClient20.GetRtspUrl(p1,RtspOverMulticast)".
			return context.GetOrCreate(CacheId.GetRtspUrl(profileToken, rtspStreamType), () => GetRtspUrlInternal(profileToken, rtspStreamType, context), new string[] { DeviceOnvif.CacheId.Profiles() });
		}

		private ICacheableValue<string> GetRtspUrlInternal(string profileToken, Serialization.RtspStreamType rtspStreamType, Context context)
		{
			// Maps each stream type to a Media 2.0 protocol string: HttpOverRtsp to "RTSP",
			// RtspOverTcpUdp to "RtspUnicast", RtspOverMulticast to "RtspMulticast"; any other
			// enum value throws.
			switch (rtspStreamType)
			{
			case Serialization.RtspStreamType.HttpOverRtsp:
				return Execute((MediaServiceClient20 channel) => channel.GetStreamUri(new Wcf.Ver20.Media.GetStreamUriRequest("RTSP", profileToken), context.CancellationToken).Uri, true);
			case Serialization.RtspStreamType.RtspOverTcpUdp:
				return Execute((MediaServiceClient20 channel) => channel.GetStreamUri(new Wcf.Ver20.Media.GetStreamUriRequest("RtspUnicast", profileToken), context.CancellationToken).Uri, true);
			case Serialization.RtspStreamType.RtspOverMulticast:
				return Execute((MediaServiceClient20 channel) => channel.GetStreamUri(new Wcf.Ver20.Media.GetStreamUriRequest("RtspMulticast", profileToken), context.CancellationToken).Uri, true);
			default:
				throw new ArgumentOutOfRangeException("rtspStreamType", rtspStreamType, null);
			}
		}

		private Wcf.VideoEncoder2ConfigurationOptions[] GetVideoEncoderConfigurationOptions(string profileToken, Context context)
		{
			// Options for every encoder usable with the profile (null configuration token), cached
			// per profile token.
			return context.GetOrCreate(CacheId.GetVideoEncoderConfigurationOptions(profileToken), () => Execute((MediaServiceClient20 c) => c.GetVideoEncoderConfigurationOptions(new Wcf.Ver20.Media.GetVideoEncoderConfigurationOptionsRequest(null, profileToken), context.CancellationToken).Options, false), new string[] { DeviceOnvif.CacheId.Profiles() });
		}

		public Wcf.AudioOutputConfiguration[] GetAudioOutputConfigurations(Context context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			// Device-wide list of audio output configurations, not filtered by profile, cached
			// under the Profiles dependency key; the decoder and metadata lists below follow the
			// same pattern.
			return context.GetOrCreate(CacheId.GetAudioOutputConfigurations(), () => Execute((MediaServiceClient20 c) => c.GetAudioOutputConfigurations(new Wcf.Ver20.Media.GetAudioOutputConfigurationsRequest(), context.CancellationToken).Configurations, false), new string[] { DeviceOnvif.CacheId.Profiles() });
		}

		public Wcf.AudioDecoderConfiguration[] GetAudioDecoderConfigurations(Context context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			return context.GetOrCreate(CacheId.GetAudioDecoderConfigurations(), () => Execute((MediaServiceClient20 c) => c.GetAudioDecoderConfigurations(new Wcf.Ver20.Media.GetAudioDecoderConfigurationsRequest(), context.CancellationToken).Configurations, false), new string[] { DeviceOnvif.CacheId.Profiles() });
		}

		public Wcf.MetadataConfiguration[] GetMetadataConfigurations(Context context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			return context.GetOrCreate(CacheId.GetMetadataConfigurations(), () => Execute((MediaServiceClient20 c) => c.GetMetadataConfigurations(new Wcf.Ver20.Media.GetMetadataConfigurationsRequest(), context.CancellationToken).Configurations, false), new string[] { DeviceOnvif.CacheId.Profiles() });
		}

		private Wcf.AudioDecoderConfiguration[] GetCompatibleAudioDecoderConfigurations(string profileToken, Context context)
		{
			// Passing the profile token asks the device for configurations compatible with that
			// profile; the result of Execute is cast to the array directly and is not cached.
			return (Wcf.AudioDecoderConfiguration[])Execute((MediaServiceClient20 c) => c.GetAudioDecoderConfigurations(new Wcf.Ver20.Media.GetAudioDecoderConfigurationsRequest(null, profileToken), context.CancellationToken).Configurations, false);
		}

		private Wcf.AudioOutputConfiguration[] GetCompatibleAudioOutputConfigurations(string profileToken, Context context)
		{
			return (Wcf.AudioOutputConfiguration[])Execute((MediaServiceClient20 c) => c.GetAudioOutputConfigurations(new Wcf.Ver20.Media.GetAudioOutputConfigurationsRequest(null, profileToken), context.CancellationToken).Configurations, false);
		}

		private Wcf.AudioEncoder2ConfigurationOptions[] GetAudioDecoderConfigurationOptions(string configurationToken, string profileToken, Context context)
		{
			// Options for one decoder configuration within a profile, fetched without caching.
			return (Wcf.AudioEncoder2ConfigurationOptions[])Execute((MediaServiceClient20 c) => c.GetAudioDecoderConfigurationOptions(new Wcf.Ver20.Media.GetAudioDecoderConfigurationOptionsRequest(configurationToken, profileToken), context.CancellationToken).Options, false);
		}

		/// <summary>
		/// Case-insensitive: accepts exactly "PCMU" or any string beginning with "G711"; null gives
		/// false. The value is not trimmed here, so callers that pass a raw Encoding get no
		/// trimming.
		/// </summary>
		private bool IsAudioEncoderSupported(string encoder)
		{
			if (encoder == null)
			{
				return false;
			}
			return string.Equals(encoder, "PCMU", StringComparison.OrdinalIgnoreCase) || encoder.StartsWith("G711", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// True when the profile's current decoder can be kept: either the device returns no
		/// options for it (null), or one of its options has a supported encoding. False when there
		/// is no decoder or no option qualifies, which makes SetupAudioDecoder replace it.
		/// </summary>
		private bool ForceCurrentAudioDecoder(string profileToken, Context context)
		{
			Wcf.AudioDecoderConfiguration audioDecoder = GetProfile(profileToken, context)?.Configurations?.AudioDecoder;
			if (audioDecoder == null)
			{
				return false;
			}
			Wcf.AudioEncoder2ConfigurationOptions[] audioDecoderConfigurationOptions = GetAudioDecoderConfigurationOptions(audioDecoder.token, profileToken, context);
			if (audioDecoderConfigurationOptions == null)
			{
				Logger.Default.LogInformation("No audio decoder options found; success");
				return true;
			}
			int index = 0;
			while (index < audioDecoderConfigurationOptions.Length)
			{
				Wcf.AudioEncoder2ConfigurationOptions audioEncoder2ConfigurationOptions = audioDecoderConfigurationOptions[index];
				if (!IsAudioEncoderSupported(audioEncoder2ConfigurationOptions.Encoding))
				{
					index++;
					continue;
				}
				Logger.Default.LogInformation($"{audioEncoder2ConfigurationOptions.Encoding} audio decoder option found; success");
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns false only when the profile has no audio output; every other path returns true.
		/// An empty send-primacy or any value other than the Server half-duplex one is accepted
		/// unchanged. The Server value is replaced with a Client or Auto value.
		/// </summary>
		private bool ForceCurrentAudioOutput(string profileToken, bool auto, Context context)
		{
			Wcf.MediaProfile mediaProfile = GetProfile(profileToken, context);
			Wcf.AudioOutputConfiguration audioOutputConfiguration = mediaProfile?.Configurations?.AudioOutput;
			if (audioOutputConfiguration == null)
			{
				return false;
			}
			if (string.IsNullOrEmpty(audioOutputConfiguration.SendPrimacy))
			{
				Logger.Default.LogInformation("No \"" + "send-primacy" + "\" found; success");
				return true;
			}
			if (!string.Equals(audioOutputConfiguration.SendPrimacy, "www.onvif.org/ver20/HalfDuplex/Server", StringComparison.OrdinalIgnoreCase))
			{
				Logger.Default.LogInformation("Valid \"" + "send-primacy" + "\" found \"" + audioOutputConfiguration.SendPrimacy + "\"; success");
				return true;
			}
			string[] sendPrimacyOptions = Execute((MediaServiceClient20 c) => c.GetAudioOutputConfigurationOptions(new Wcf.Ver20.Media.GetAudioOutputConfigurationOptionsRequest(audioOutputConfiguration.token, profileToken), context.CancellationToken), false).Value?.Options?.SendPrimacyOptions;
			// The default is Auto when auto is true and Client otherwise. If the device lists
			// options, a listed Client value wins over a listed Auto value, and the default stands
			// only when neither is listed. For example, options [Server, Auto] with auto false
			// give Auto.
			string sendPrimacy = (auto ? "www.onvif.org/ver20/HalfDuplex/Auto" : "www.onvif.org/ver20/HalfDuplex/Client");
			if (sendPrimacyOptions != null)
			{
				sendPrimacy = sendPrimacyOptions.FirstOrDefault((string x) => string.Equals(x, "www.onvif.org/ver20/HalfDuplex/Client", StringComparison.OrdinalIgnoreCase)) ?? sendPrimacyOptions.FirstOrDefault((string x) => string.Equals(x, "www.onvif.org/ver20/HalfDuplex/Auto", StringComparison.OrdinalIgnoreCase)) ?? sendPrimacy;
			}
			// SendPrimacy is overwritten on the configuration object taken from the profile, and
			// that same object is sent.
			audioOutputConfiguration.SendPrimacy = sendPrimacy;
			context.CancellationToken.ThrowIfCancellationRequested();
			// A null result from Execute is still reported as success; only an accepted set resets
			// the profile cache.
			if (Execute((MediaServiceClient20 c) => c.SetAudioOutputConfiguration(new Wcf.Ver20.Media.SetAudioOutputConfigurationRequest(audioOutputConfiguration), context.CancellationToken), false) == null)
			{
				Logger.Default.LogInformation("No valid \"" + "send-primacy" + "\" found, but this is ignored; success");
				return true;
			}
			DeviceOnvif.CacheId.ResetProfiles(context);
			Logger.Default.LogInformation("Valid \"" + "send-primacy" + "\" of audio output has been forced to \"{0}\"; success", sendPrimacy);
			return true;
		}

		private bool AddAudioDecoderConfiguration(string profileToken, string configurationToken, Context context)
		{
			// The type strings "AudioDecoder" and "AudioOutput" name the configuration kind in the
			// ConfigurationRef sent to the device.
			return AddConfiguration(profileToken, configurationToken, "AudioDecoder", context);
		}

		private bool AddAudioOutputConfiguration(string profileToken, string configurationToken, Context context)
		{
			return AddConfiguration(profileToken, configurationToken, "AudioOutput", context);
		}

		private bool RemoveAudioDecoderConfiguration(string profileToken, string configurationToken, Context context)
		{
			return RemoveConfiguration(profileToken, configurationToken, "AudioDecoder", context);
		}

		private bool RemoveAudioOutputConfiguration(string profileToken, string configurationToken, Context context)
		{
			return RemoveConfiguration(profileToken, configurationToken, "AudioOutput", context);
		}

		/// <summary>
		/// Attaches one configuration to the profile by token and type. A null Execute result
		/// counts as refusal and leaves caches untouched; otherwise ResetProfiles runs because the
		/// profile's contents changed.
		/// </summary>
		private bool AddConfiguration(string profileToken, string configurationToken, string configurationType, Context context)
		{
			context.CancellationToken.ThrowIfCancellationRequested();
			if (Execute((MediaServiceClient20 c) => c.AddConfiguration(new Wcf.Ver20.Media.AddConfigurationRequest(profileToken, null, new Wcf.ConfigurationRef[1]
			{
				new Wcf.ConfigurationRef
				{
					Token = configurationToken,
					Type = configurationType
				}
			}), context.CancellationToken), false) == null)
			{
				return false;
			}
			DeviceOnvif.CacheId.ResetProfiles(context);
			return true;
		}

		/// <summary>
		/// Mirror of AddConfiguration for detaching; the audio callers pass a null token, so the
		/// reference names only the configuration type.
		/// </summary>
		private bool RemoveConfiguration(string profileToken, string configurationToken, string configurationType, Context context)
		{
			context.CancellationToken.ThrowIfCancellationRequested();
			if (Execute((MediaServiceClient20 c) => c.RemoveConfiguration(new Wcf.Ver20.Media.RemoveConfigurationRequest(profileToken, new Wcf.ConfigurationRef[1]
			{
				new Wcf.ConfigurationRef
				{
					Token = configurationToken,
					Type = configurationType
				}
			}), context.CancellationToken), false) == null)
			{
				return false;
			}
			DeviceOnvif.CacheId.ResetProfiles(context);
			return true;
		}

		/// <summary>
		/// Sends a full audio encoder configuration. Same contract as AddConfiguration: false on a
		/// null Execute result, otherwise reset the profile cache and return true.
		/// </summary>
		private bool SetAudioEncoderConfiguration(Wcf.AudioEncoder2Configuration config, Context context)
		{
			context.CancellationToken.ThrowIfCancellationRequested();
			if (Execute((MediaServiceClient20 c) => c.SetAudioEncoderConfiguration(new Wcf.Ver20.Media.SetAudioEncoderConfigurationRequest(config), context.CancellationToken), false) == null)
			{
				return false;
			}
			DeviceOnvif.CacheId.ResetProfiles(context);
			return true;
		}

		/// <summary>
		/// Builds the encoder configuration to send by merging the request with the existing
		/// encoder, bounded by the options for the chosen encoding. When the encoding changes,
		/// values outside the new options fall back to option defaults instead of old values.
		/// </summary>
		private Wcf.VideoEncoder2Configuration CreateVideoEncoderConfiguration(Serialization.VideoEncoderConfiguration configuration, Wcf.VideoEncoder2Configuration existingEncoder, IList<Wcf.VideoEncoder2ConfigurationOptions> videoEncoder2ConfigurationOptions)
		{
			// token and Name come from the existing encoder so the set targets the same
			// configuration; the encoding is the requested one when given, else the existing one.
			Wcf.VideoEncoder2Configuration encoder = new Wcf.VideoEncoder2Configuration
			{
				token = existingEncoder.token,
				Name = existingEncoder.Name,
				Encoding = ((!configuration.Encoding.HasValue) ? existingEncoder.Encoding : Helpers.VideoEncodingToMedia2String(configuration.Encoding.Value))
			};
			// Throws when neither the request nor the existing encoder supplies an encoding.
			if (encoder.Encoding == null)
			{
				throw new InvalidOperationException();
			}
			bool encodingHasBeenChanged = encoder.Encoding != existingEncoder.Encoding;
			// First throws when no options entry has exactly this encoding string, so the chosen
			// encoding must appear in the profile's options.
			Wcf.VideoEncoder2ConfigurationOptions encodingOptions = videoEncoder2ConfigurationOptions.First((Wcf.VideoEncoder2ConfigurationOptions x) => x.Encoding == encoder.Encoding);
			// Uses the requested resolution, else the current one. An exact match in
			// ResolutionsAvailable is used as is; otherwise SelectClosestResolution chooses among
			// them, and no candidate (for example, an empty list) throws.
			Serialization.Resolution resolution = configuration.Resolution ?? existingEncoder.Resolution.ToResolution();
			List<Serialization.Resolution> resolutions = encodingOptions.ResolutionsAvailable?.Select((Wcf.VideoResolution2 x) => x.ToResolution()).ToList() ?? new List<Serialization.Resolution>();
			if (resolutions.Contains(resolution))
			{
				encoder.Resolution = resolution.ToVideoResolution2();
			}
			else
			{
				Serialization.Resolution? closestResolution = resolution.SelectClosestResolution(resolutions);
				if (!closestResolution.HasValue)
				{
					throw new InvalidOperationException();
				}
				encoder.Resolution = closestResolution.Value.ToVideoResolution2();
			}
			// Keeps the requested or current profile if the options list it. Otherwise, after an
			// encoding change it takes the first supported profile (null if none are listed);
			// without an encoding change it keeps the existing profile.
			string profile = (configuration.Profile.HasValue ? Helpers.VideoProfileToMedia2String(configuration.Profile.Value) : existingEncoder.Profile);
			if (encodingOptions?.ProfilesSupported?.Contains(profile) ?? false)
			{
				encoder.Profile = profile;
			}
			else
			{
				encoder.Profile = (encodingHasBeenChanged ? encodingOptions?.ProfilesSupported?.FirstOrDefault() : existingEncoder.Profile);
			}
			// Requested quality is used only when inside the options range. Out of range after an
			// encoding change gives the midpoint, e.g. range 0 to 10 gives 5; otherwise, or with
			// no range, the existing quality stays.
			float requestedQuality = (configuration.Quality ?? existingEncoder.Quality);
			Serialization.Range<float> qualityRange = encodingOptions?.QualityRange.ToRangeF();
			float quality = existingEncoder.Quality;
			if (qualityRange != null)
			{
				if (qualityRange.Contains(requestedQuality))
				{
					quality = requestedQuality;
				}
				else if (encodingHasBeenChanged)
				{
					quality = (qualityRange.Min + qualityRange.Max) / 2f;
				}
			}
			encoder.Quality = quality;
			// A two-element range array gives [a0, a1], a one-element array gives [a0, a0], and
			// any other length gives no range.
			Serialization.Range<int> govLengthRange = encodingOptions?.GovLengthRange?.Get((int[] a) => (a.Length != 2) ? ((a.Length != 1) ? null : Serialization.Range<int>.FromValues(a[0], a[0])) : Serialization.Range<int>.FromValues(a[0], a[1]));
			// Requested GOV length is used only when it falls in range. Otherwise the existing
			// value and its Specified flag are copied unless the encoding changed, in which case
			// GovLength is left unset.
			if (configuration.GovLength.HasValue && govLengthRange != null && govLengthRange.Contains((int)configuration.GovLength.Value))
			{
				encoder.GovLength = (int)configuration.GovLength.Value;
				encoder.GovLengthSpecified = true;
			}
			else if (!encodingHasBeenChanged)
			{
				encoder.GovLength = existingEncoder.GovLength;
				encoder.GovLengthSpecified = existingEncoder.GovLengthSpecified;
			}
			// Rate control is rebuilt only when bitrate, frame rate or bitrate mode is requested;
			// otherwise encoder.RateControl is not assigned.
			if (configuration.BitrateLimit.HasValue || configuration.FrameRateLimit.HasValue || configuration.BitrateMode.HasValue)
			{
				int? bitrateLimitInt = existingEncoder.RateControl?.BitrateLimit;
				float? bitrateLimit = configuration.BitrateLimit ?? bitrateLimitInt;
				Serialization.Range<int> bitrateRange = encodingOptions?.BitrateRange?.ToRange();
				// No requested or existing limit gives the options maximum. An out-of-range
				// request falls back to the maximum after an encoding change, else to the existing
				// limit. With range 1000 to 8000 and request 10000 this gives 8000 or the old
				// value.
				if (!bitrateLimit.HasValue)
				{
					bitrateLimitInt = bitrateRange?.Max;
					bitrateLimit = bitrateLimitInt;
				}
				else
				{
					int requestedBitrate = (int)bitrateLimit.Value;
					if (bitrateRange?.Contains(requestedBitrate) == false)
					{
						bitrateLimitInt = (encodingHasBeenChanged ? bitrateRange?.Max : existingEncoder.RateControl?.BitrateLimit);
						bitrateLimit = bitrateLimitInt;
					}
				}
				float? frameRateLimit = configuration.FrameRateLimit ?? existingEncoder.RateControl?.FrameRateLimit;
				// Supported frame rates are sorted ascending; with no requested or existing limit,
				// the highest is used.
				List<float> supportedFrameRates = encodingOptions?.FrameRatesSupported?.OrderBy((float x) => x)?.ToList();
				if (!frameRateLimit.HasValue)
				{
					frameRateLimit = supportedFrameRates?.LastOrDefault();
				}
				else
				{
					float requestedFrameRate = frameRateLimit.Value;
					if (supportedFrameRates != null)
					{
						// An unsupported request rounds up to the next supported rate, or to the
						// highest if none is larger: with [5, 15, 30], 20 becomes 30 and 60
						// becomes 30. An empty list leaves the index at -1 and falls to the branch
						// below.
						if (!supportedFrameRates.Contains(requestedFrameRate))
						{
							int frameRateIndex = supportedFrameRates.FindIndex((float x) => x >= requestedFrameRate);
							if (frameRateIndex < 0)
							{
								frameRateIndex = supportedFrameRates.Count - 1;
							}
							if (frameRateIndex >= 0)
							{
								frameRateLimit = supportedFrameRates[frameRateIndex];
							}
							else
							{
								frameRateLimit = (encodingHasBeenChanged ? null : existingEncoder.RateControl?.FrameRateLimit);
							}
						}
					}
					else
					{
						frameRateLimit = (encodingHasBeenChanged ? null : existingEncoder.RateControl?.FrameRateLimit);
					}
				}
				// CBR counts as supported only when both the flag and its Specified companion are
				// true. Without support the mode is dropped, so ConstantBitRateSpecified ends up
				// false.
				bool constantBitRateSupported = encodingOptions?.ConstantBitRateSupported == true && (encodingOptions?.ConstantBitRateSupportedSpecified ?? false);
				Serialization.BitrateMode? bitrateMode = configuration.BitrateMode;
				bool? constantBitRate = ((!bitrateMode.HasValue) ? null : (bitrateMode.GetValueOrDefault() == Serialization.BitrateMode.ConstantBitrate));
				if (!constantBitRateSupported)
				{
					constantBitRate = null;
				}
				// RateControl is set only when both limits were resolved; if either is still null,
				// no rate control is sent.
				if (bitrateLimit.HasValue && frameRateLimit.HasValue)
				{
					encoder.RateControl = new Wcf.VideoRateControl2
					{
						BitrateLimit = (int)bitrateLimit.Value,
						FrameRateLimit = frameRateLimit.Value,
						ConstantBitRate = constantBitRate.GetValueOrDefault(),
						ConstantBitRateSpecified = constantBitRate.HasValue
					};
				}
			}
			// Multicast settings are carried over from the existing encoder through
			// CloneBySerialization.
			encoder.Multicast = ((existingEncoder.Multicast == null) ? null : Helpers.CloneBySerialization(existingEncoder.Multicast));
			return encoder;
		}

		/// <summary>
		/// Reverse mapping into the Serialization model. GovLength is null unless specified, and
		/// BitrateMode is null without rate control, ConstantBitrate only when CBR is both
		/// specified and true, and Vbr otherwise.
		/// </summary>
		private Serialization.VideoEncoderConfiguration CreateVideoEncoderConfiguration(Wcf.VideoEncoder2Configuration videoEncoder)
		{
			return new Serialization.VideoEncoderConfiguration
			{
				Profile = Helpers.VideoProfileFromMedia2String(videoEncoder.Profile),
				Encoding = Helpers.VideoEncodingFromMedia2String(videoEncoder.Encoding),
				Resolution = videoEncoder.Resolution?.ToResolution(),
				Quality = videoEncoder.Quality,
				GovLength = (videoEncoder.GovLengthSpecified ? videoEncoder.GovLength : null),
				BitrateMode = ((videoEncoder.RateControl == null) ? null : ((!videoEncoder.RateControl.ConstantBitRateSpecified || !videoEncoder.RateControl.ConstantBitRate) ? Serialization.BitrateMode.Vbr : Serialization.BitrateMode.ConstantBitrate)),
				BitrateLimit = videoEncoder.RateControl?.BitrateLimit,
				FrameRateLimit = videoEncoder.RateControl?.FrameRateLimit
			};
		}

		/// <summary>
		/// Converts lazily and drops entries whose encoding string has no Serialization equivalent.
		/// </summary>
		private IEnumerable<Serialization.VideoEncoderConfigurationOptions> CreateVideoEncoderConfigurationOptions(IEnumerable<Wcf.VideoEncoder2ConfigurationOptions> configurationOptions)
		{
			return from options in configurationOptions.Select(CreateVideoEncoderConfigurationOptions)
				where options != null
				select options;
		}

		/// <summary>
		/// Returns null for an unmapped encoding. Profiles that do not map are filtered out. Vbr is
		/// always offered, and ConstantBitrate is added only when CBR is both specified and
		/// supported.
		/// </summary>
		private Serialization.VideoEncoderConfigurationOptions CreateVideoEncoderConfigurationOptions(Wcf.VideoEncoder2ConfigurationOptions source)
		{
			Serialization.VideoEncoding? videoEncoding = Helpers.VideoEncodingFromMedia2String(source.Encoding);
			if (!videoEncoding.HasValue)
			{
				return null;
			}
			return new Serialization.VideoEncoderConfigurationOptions
			{
				Encoding = videoEncoding.Value,
				Resolutions = source.ResolutionsAvailable?.Select((Wcf.VideoResolution2 x) => new Serialization.Resolution(x.Width, x.Height)).ToList(),
				Profiles = source.ProfilesSupported?.Select(Helpers.VideoProfileFromMedia2String).Where((Serialization.VideoProfile? x) => x.HasValue).Select((Serialization.VideoProfile? x) => x.Value)
					.ToList(),
				BitrateLimitRange = source?.BitrateRange?.ToRangeF(),
				BitrateModes = ((!source.ConstantBitRateSupportedSpecified || !source.ConstantBitRateSupported) ? new List<Serialization.BitrateMode> { Serialization.BitrateMode.Vbr } : new List<Serialization.BitrateMode>
				{
					Serialization.BitrateMode.Vbr,
					Serialization.BitrateMode.ConstantBitrate
				}),
				FrameRateLimits = source.FrameRatesSupported?.ToList(),
				GovLengths = source.GovLengthRange?.Get((int[] a) => (a.Length != 2) ? ((a.Length != 1) ? null : Serialization.Range<float>.FromValues(a[0], a[0])) : Serialization.Range<float>.FromValues(a[0], a[1])),
				QualityRange = source.QualityRange?.ToRangeF()
			};
		}

		/// <summary>
		/// Cache key builders for the read methods; keys that take arguments embed them in the
		/// string so each argument combination gets its own entry.
		/// </summary>
		public static class CacheId
		{
			public static readonly Func<string> GetAudioDecoderConfigurations = () => "MediaClient20.GetAudioDecoderConfigurations()";

			public static readonly Func<string> GetAudioOutputConfigurations = () => "MediaClient20.GetAudioOutputConfigurations()";

			public static readonly Func<string> GetConfiguration = () => "MediaClient20.GetConfiguration()";

			public static readonly Func<string, string> GetVideoSourceConfiguration = (string videoSourceToken) => "MediaClient20.GetConfiguration(" + videoSourceToken + ")";

			public static readonly Func<string> GetMetadataConfigurations = () => "MediaClient20.GetMetadataConfigurations()";

			public static readonly Func<string, string> GetProfile = (string profileToken) => "MediaClient20.GetProfile(" + profileToken + ")";

			public static readonly Func<string> GetProfiles = () => "MediaClient20.GetProfiles()";

			public static readonly Func<string, Serialization.RtspStreamType, string> GetRtspUrl = (string profileToken, Serialization.RtspStreamType rtspStreamType) => string.Format("{0}.{1}({2},{3})", "MediaClient20", "GetRtspUrl", profileToken, rtspStreamType);

			public static readonly Func<string> GetVideoAnalyticsConfigurations = () => "MediaClient20.GetVideoAnalyticsConfigurations()";

			public static readonly Func<string, string> GetVideoEncoderConfigurationOptions = (string profileToken) => "MediaClient20.GetVideoEncoderConfigurationOptions(" + profileToken + ")";

			public static readonly Func<string> GetVideoSourceConfigurations = () => "MediaClient20.GetVideoSourceConfigurations()";

			public static readonly Func<string> GetAudioOutputConfigurationOptions = () => "MediaClient20.GetAudioOutputConfigurationOptions()";
		}
	}
}
