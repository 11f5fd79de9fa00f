/*
 * Wraps ONVIF Media 1.0 requests behind IMediaClient. Reads of profiles, video sources, encoder
 * options, audio configurations and stream URIs go through Execute on the service channel and are
 * memoised in the caller's Context under string keys built by the nested CacheId class. Writes
 * (video encoder, audio encoder, audio decoder and output attach or detach, send primacy) first
 * read the current profile and check or adapt the request against the device's options. After the
 * device accepts a change they call DeviceOnvif.CacheId.ResetProfiles on the same context. Device
 * data is mapped both ways between the WCF message contracts and the serialization model types.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Logging;
using CYNOTECManagedDevices.Serialization.Data;
using CYNOTECManagedDevices.WsdlAccessors;
using VideoProfile = CYNOTECManagedDevices.Serialization.Data.VideoProfile;

#endregion

// ReSharper disable once CheckNamespace
namespace CYNOTECManagedDevices.Onvif.Clients
{
	/// <summary>
	/// Most public reads take a Context and are cached through context.GetOrCreate with a third
	/// argument of either DeviceOnvif.CacheId.Device() or DeviceOnvif.CacheId.Profiles(). Methods
	/// that change a profile call ResetProfiles on that context once the device has accepted the
	/// change.
	/// </summary>
	internal class MediaClient10 : Client<MediaServiceClient10>, IMediaClient
	{
		#region Constructors

		#endregion

		#region Fields

		/// <summary>
		/// Shared 1.0 version value; it is exposed through Version and copied into
		/// DeviceConfiguration.MediaVersion by GetDeviceConfigurationInternal.
		/// </summary>
		private static readonly Version Version10 = new Version(1, 0);

		#endregion

		#region Properties

		public Version Version => Version10;

		#endregion

		#region Methods

		#region IMediaClient Members

		/// <summary>
		/// Explicit interface forwarders that hand back the private WCF profile array, or a single
		/// profile, typed as object.
		/// </summary>
		object IMediaClient.GetProfiles(Context context) =>
			GetProfiles(context);

		object IMediaClient.GetProfile(string profileToken, Context context) =>
			GetProfile(profileToken, context);

		/// <summary>
		/// Cached under a parameterless key, so every call with the same context reuses the first
		/// fetched list.
		/// </summary>
		public IList<Wcf.MessageContracts.Onvif.VideoSourceConfiguration> GetVideoSourceConfigurations(
			Context context)
		{
			if (context == null) throw new ArgumentNullException(nameof(context));

			return context.GetOrCreate(CacheId.GetVideoSourceConfigurations(), () =>
				Execute(channel =>
					channel.GetVideoSourceConfigurations(
							new Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourceConfigurationsRequest(),
							context.CancellationToken)
						.Configurations, true),
				DeviceOnvif.CacheId.Device());
		}

		public Wcf.MessageContracts.Onvif.VideoAnalyticsConfiguration[] GetVideoAnalyticsConfigurations(Context context)
		{
			if (context == null) throw new ArgumentNullException(nameof(context));

			return context.GetOrCreate(CacheId.GetVideoAnalyticsConfigurations(), () =>
				Execute(channel =>
					channel.GetVideoAnalyticsConfigurations(
							new Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoAnalyticsConfigurationsRequest(),
							context.CancellationToken)
						.Configurations), DeviceOnvif.CacheId.Device());
		}

		/// <summary>
		/// The factory runs through Execute but ignores the channel; the work is done by
		/// GetVideoSourceConfigurationInternal, which makes its own cached calls. The result is
		/// cached per token.
		/// </summary>
		public VideoSourceConfiguration GetVideoSourceConfiguration(string videoSourceConfigurationToken,
			Context context)
		{
			if (context == null) throw new ArgumentNullException(nameof(context));

			return context.GetOrCreate(CacheId.GetVideoSourceConfiguration(videoSourceConfigurationToken), () =>
					Execute(channel => GetVideoSourceConfigurationInternal(videoSourceConfigurationToken, context)),
				DeviceOnvif.CacheId.Device());
		}

		/// <summary>
		/// GetDeviceConfigurationInternal is passed as a method group taking the context. No
		/// dependency cache id is given here, unlike the other cached reads.
		/// </summary>
		public DeviceConfiguration GetConfiguration(Context context)
		{
			if (context == null) throw new ArgumentNullException(nameof(context));

			return context.GetOrCreate(CacheId.GetConfiguration(), GetDeviceConfigurationInternal);
		}

		/// <summary>
		/// Runs the same preparation steps as SetVideoEncoderConfiguration. The requested
		/// configuration is passed through ApplyConfigurationOptions using the profile's option
		/// list, then compared with the profile's current encoder mapped into the same model. A
		/// profile without an encoder is compared against null.
		/// </summary>
		public bool MatchVideoEncoderConfiguration(
			string profileToken, VideoEncoderConfiguration configuration, Context context)
		{
			if (profileToken == null) throw new ArgumentNullException(nameof(profileToken));
			if (configuration == null) throw new ArgumentNullException(nameof(configuration));
			if (context == null) throw new ArgumentNullException(nameof(context));

			var profile = GetProfile(profileToken, context);
			var encoderOptions = GetVideoEncoderConfigurationOptions(profileToken, context);
			var options = CreateVideoEncoderConfigurationOptions(encoderOptions);
			Helpers.ApplyConfigurationOptions(configuration, options);

			var existingEncoder = profile.VideoEncoderConfiguration;
			var existingEncoderMapped = existingEncoder == null ? null : CreateVideoEncoderConfiguration(existingEncoder);

			return Helpers.IsVideoEncoderConfigurationMatched(configuration, existingEncoderMapped);
		}

		/// <summary>
		/// Sends nothing when the adjusted request already matches the current encoder, so repeated
		/// calls with the same settings cost only cached reads.
		/// </summary>
		public void SetVideoEncoderConfiguration(
			string profileToken, VideoEncoderConfiguration configuration, Context context)
		{
			if (profileToken == null) throw new ArgumentNullException(nameof(profileToken));
			if (configuration == null) throw new ArgumentNullException(nameof(configuration));
			if (context == null) throw new ArgumentNullException(nameof(context));

			var profile = GetProfile(profileToken, context);
			var existingEncoderOptions = GetVideoEncoderConfigurationOptions(profileToken, context);
			var options = CreateVideoEncoderConfigurationOptions(existingEncoderOptions);
			Helpers.ApplyConfigurationOptions(configuration, options);

			var existingEncoder = profile.VideoEncoderConfiguration;
			var existingEncoderMapped = existingEncoder == null ? null : CreateVideoEncoderConfiguration(existingEncoder);

			if (Helpers.IsVideoEncoderConfigurationMatched(configuration, existingEncoderMapped))
				return;

			// Builds the full WCF encoder from the request, the existing encoder (token, name,
			// multicast and timeout are kept) and the raw device options.
			var encoder = CreateVideoEncoderConfiguration(
				configuration, existingEncoder, existingEncoderOptions);

			// Cancellation is checked once here. The set request itself is sent with
			// CancellationToken.None, so after this point the write is not cancelled.
			context.CancellationToken.ThrowIfCancellationRequested();

			var response = Execute(c =>
				c.SetVideoEncoderConfiguration(
					new Wcf.MessageContracts.Onvif.Ver10.Media.SetVideoEncoderConfigurationRequest(encoder, true),
					CancellationToken.None));

			// A null Value is treated as no change, and the profile cache is left as it is.
			if (response.Value == null)
				return;

			DeviceOnvif.CacheId.ResetProfiles(context);
		}

		/// <summary>
		/// Returns null when either the response or its source list is null; otherwise it returns
		/// one token per video source, in device order.
		/// </summary>
		public string[] GetVideoSourceTokens(Context context)
		{
			if (context == null) throw new ArgumentNullException(nameof(context));

			return context.GetOrCreate(CacheId.GetVideoSourceTokens(), () =>
					Execute(channel =>
						{
							var response = channel.GetVideoSources(
								new Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoSourcesRequest(),
								context.CancellationToken);
							if (response == null)
								return null;

							var sources = response.VideoSources;
							if (sources == null)
								return null;

							return sources.Select(x => x.token).ToArray();
						}),
				DeviceOnvif.CacheId.Device());
		}

		public Wcf.MessageContracts.Onvif.AudioOutputConfigurationOptions GetAudioOutputConfigurationOptions(
			Context context)
		{
			if (context == null) throw new ArgumentNullException(nameof(context));

			return context.GetOrCreate(CacheId.GetAudioOutputConfigurationOptions(), () =>
				Execute(channel =>
					channel.GetAudioOutputConfigurationOptions(
							new Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputConfigurationOptionsRequest(),
							context.CancellationToken)
						.Options), DeviceOnvif.CacheId.Device());
		}

		/// <summary>
		/// Requires the profile to exist, because profile.token is read directly. The options list
		/// is built from that profile's encoder options, and Normalize runs only after every field
		/// has been filled.
		/// </summary>
		public ProfileConfiguration GetProfileConfiguration(string profileToken, Context context)
		{
			if (profileToken == null) throw new ArgumentNullException(nameof(profileToken));
			if (context == null) throw new ArgumentNullException(nameof(context));

			var profile = GetProfile(profileToken, context);
			var result = new ProfileConfiguration(profile.token)
			{
				Name = profile.Name,
				VideoEncoderConfiguration =
					profile.VideoEncoderConfiguration == null
						? null
						: CreateVideoEncoderConfiguration(profile.VideoEncoderConfiguration),
			};
			var options = GetVideoEncoderConfigurationOptions(profileToken, context);
			var encoders = CreateVideoEncoderConfigurationOptions(options);
			foreach (var encoder in encoders)
				result.VideoEncoderConfigurationOptions.Add(encoder);

			result.PtzConfiguration = profile.PTZConfiguration;
			result.VideoSourceConfiguration = profile.VideoSourceConfiguration;
			result.Normalize();

			return result;
		}

		/// <summary>
		/// Maps the stream type to a stream setup: Unicast gives RTPUnicast over RTSP, Udp gives
		/// RTPUnicast over UDP, and Multicast gives RTPMulticast over UDP. Any other enum value
		/// throws before anything is cached.
		/// </summary>
		public string GetRtspUrl(string profileToken, RtspStreamType rtspStreamType, Context context)
		{
			if (profileToken == null) throw new ArgumentNullException(nameof(profileToken));
			if (context == null) throw new ArgumentNullException(nameof(context));

			Wcf.MessageContracts.Onvif.StreamSetup streamSetup;
			switch (rtspStreamType)
			{
				case RtspStreamType.Unicast:
					streamSetup = new Wcf.MessageContracts.Onvif.StreamSetup
					{
						Stream = Wcf.MessageContracts.Onvif.StreamType.RTPUnicast,
						Transport = new Wcf.MessageContracts.Onvif.Transport
						{
							Protocol = Wcf.MessageContracts.Onvif.TransportProtocol.RTSP,
						}
					};
					break;
				case RtspStreamType.Udp:
					streamSetup = new Wcf.MessageContracts.Onvif.StreamSetup
					{
						Stream = Wcf.MessageContracts.Onvif.StreamType.RTPUnicast,
						Transport = new Wcf.MessageContracts.Onvif.Transport
						{
							Protocol = Wcf.MessageContracts.Onvif.TransportProtocol.UDP,
						}
					};
					break;
				case RtspStreamType.Multicast:
					streamSetup = new Wcf.MessageContracts.Onvif.StreamSetup
					{
						Stream = Wcf.MessageContracts.Onvif.StreamType.RTPMulticast,
						Transport = new Wcf.MessageContracts.Onvif.Transport
						{
							Protocol = Wcf.MessageContracts.Onvif.TransportProtocol.UDP,
						}
					};
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(rtspStreamType), rtspStreamType, null);
			}

			// The cache key includes both the profile token and the stream type, so, for example,
			// profile "p1" with Udp and with Multicast are fetched and cached separately.
			return context.GetOrCreate(CacheId.GetRtspUrl(profileToken, rtspStreamType), () =>
					Execute(channel =>
							channel.GetStreamUri(
									new Wcf.MessageContracts.Onvif.Ver10.Media.GetStreamUriRequest(streamSetup,
										profileToken),
									context.CancellationToken)
								.MediaUri
								.Uri,
						true),
				DeviceOnvif.CacheId.Profiles());
		}

		/// <summary>
		/// These configuration lists are tied to DeviceOnvif.CacheId.Profiles(), whereas sources,
		/// outputs and analytics use Device().
		/// </summary>
		public Wcf.MessageContracts.Onvif.AudioOutputConfiguration[] GetAudioOutputConfigurations(
			Context context)
		{
			if (context == null) throw new ArgumentNullException(nameof(context));

			return context.GetOrCreate(CacheId.GetAudioOutputConfigurations(), () =>
				Execute(channel =>
					channel.GetAudioOutputConfigurations(
							new Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputConfigurationsRequest(),
							context.CancellationToken)
						.Configurations), DeviceOnvif.CacheId.Profiles());
		}

		public Wcf.MessageContracts.Onvif.AudioDecoderConfiguration[] GetAudioDecoderConfigurations(
			Context context)
		{
			if (context == null) throw new ArgumentNullException(nameof(context));

			return context.GetOrCreate(CacheId.GetAudioDecoderConfigurations(), () =>
				Execute(channel =>
					channel.GetAudioDecoderConfigurations(
							new Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioDecoderConfigurationsRequest(),
							context.CancellationToken)
						.Configurations), DeviceOnvif.CacheId.Profiles());
		}

		public Wcf.MessageContracts.Onvif.MetadataConfiguration[] GetMetadataConfigurations(Context context)
		{
			if (context == null) throw new ArgumentNullException(nameof(context));

			return context.GetOrCreate(CacheId.GetMetadataConfigurations(), () => Execute(c =>
				c.GetMetadataConfigurations(new Wcf.MessageContracts.Onvif.Ver10.Media.GetMetadataConfigurationsRequest(),
					context.CancellationToken).Configurations), DeviceOnvif.CacheId.Profiles());
		}

		/// <summary>
		/// Returns false when the profile is missing, when it has no audio encoder, or when the
		/// encoder uses anything other than G711.
		/// </summary>
		public bool GetIsAudioEncoderConfigurationCompatible(string profileToken, Context context)
		{
			if (profileToken == null) throw new ArgumentNullException(nameof(profileToken));
			if (context == null) throw new ArgumentNullException(nameof(context));

			return GetProfile(profileToken, context)?.AudioEncoderConfiguration?.Encoding ==
				Wcf.MessageContracts.Onvif.AudioEncoding.G711;
		}

		// ReSharper disable once CyclomaticComplexity
		public bool SetCompatibleAudioEncoderConfiguration(string profileToken, Context context)
		{
			if (profileToken == null) throw new ArgumentNullException(nameof(profileToken));
			if (context == null) throw new ArgumentNullException(nameof(context));

			// Returns false without any request when the profile or its audio encoder is missing,
			// and returns true at once if the encoder already uses G711.
			var profile = GetProfile(profileToken, context);
			if (profile == null) return false;

			var encoderConfiguration = profile.AudioEncoderConfiguration;
			if (encoderConfiguration == null) return false;
			if (encoderConfiguration.Encoding == Wcf.MessageContracts.Onvif.AudioEncoding.G711) return true;

			// Works on a serialized clone so the profile object from the cache is not changed. The
			// clone has its Any extension cleared and is set to G711 with sample rate 8 and
			// bitrate 64 as the first attempt.
			var config = Helpers.CloneBySerialization(encoderConfiguration);
			config.Any = null;
			config.Encoding = Wcf.MessageContracts.Onvif.AudioEncoding.G711;
			config.SampleRate = 8;
			config.Bitrate = 64;
			if (SetAudioEncoderConfiguration(config, context))
				return true;

			// This is reached only when the first attempt is rejected. It asks the device for
			// options for this encoder and profile; a null or empty option list ends with false.
			var options = Execute(c => c.GetAudioEncoderConfigurationOptions(
				new Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioEncoderConfigurationOptionsRequest(
					config.token, profileToken), context.CancellationToken).Options).Value;
			if (options?.Options == null) return false;
			if (options.Options.Length == 0) return false;

			var g711Options = options.Options.Where(x => x.Encoding == Wcf.MessageContracts.Onvif.AudioEncoding.G711);
			// Tries every bitrate with every sample rate of each G711 option, with bitrate as the
			// outer loop. For example, bitrates [64, 32] and sample rates [8, 16] are tried as
			// (64,8), (64,16), (32,8), (32,16), and the first accepted pair wins. Options with an
			// empty or missing list are skipped.
			foreach (var optionItem in g711Options)
			{
				if (!(optionItem.BitrateList?.Length > 0)) continue;
				if (!(optionItem.SampleRateList?.Length > 0)) continue;

				foreach (var bitrate in optionItem.BitrateList)
				foreach (var sampleRate in optionItem.SampleRateList)
				{
					config.Bitrate = bitrate;
					config.SampleRate = sampleRate;
					if (SetAudioEncoderConfiguration(config, context))
						return true;
				}
			}

			return false;
		}

		// ReSharper disable once CognitiveComplexity
		public bool SetupAudioDecoder(string profileToken, Context context)
		{
			#region Force current audio decoder

			// Steps run in order, and each step ends the method on success. Keep the current
			// decoder if it is usable; otherwise remove it, then attach a compatible decoder, then
			// attach any decoder.
			if (ForceCurrentAudioDecoder(profileToken, context))
				return true;

			#endregion

			#region Remove current audio decoder

			var profile = GetProfile(profileToken, context);
			// Removal is attempted only when the profile already has a decoder. A null result from
			// Execute aborts the whole setup with false.
			if (profile?.Extension?.AudioDecoderConfiguration != null)
			{
				context.CancellationToken.ThrowIfCancellationRequested();
				var removeResult = Execute(c => c.RemoveAudioDecoderConfiguration(
					new Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioDecoderConfigurationRequest(profileToken),
					context.CancellationToken));
				if (removeResult == null)
				{
					Logger.Default.LogInformation(
						$"Unable to remove the current audio decoder configuration from profile \"{profileToken}\"; failed");
					return false;
				}

				// Clears cached profile data so later GetProfile calls in this method see the
				// profile without the decoder.
				DeviceOnvif.CacheId.ResetProfiles(context);
			}

			#endregion

			#region Add compatible audio decoder

			var compatibleConfigurations = GetCompatibleAudioDecoderConfigurations(profileToken, context);
			// A null compatible list ends with true and skips the general list. An empty array
			// instead falls through to the next step after the loop.
			if (compatibleConfigurations == null)
			{
				Logger.Default.LogInformation("No compatible audio decoders found; success");
				return true;
			}

			// The first configuration the device accepts ends the method; each accepted add also
			// resets the profile cache.
			foreach (var configuration in compatibleConfigurations)
			{
				if (AddAudioDecoderConfiguration(profileToken, configuration.token, context))
					return true;
			}

			Logger.Default.LogInformation("No compatible audio decoders found");

			#endregion

			#region Add audio decoder

			var configurations = GetAudioDecoderConfigurations(context);
			// As above, a null list counts as success, while an empty or fully rejected list ends
			// with false.
			if (configurations == null)
			{
				Logger.Default.LogInformation("No audio decoders found; success");
				return true;
			}

			foreach (var configuration in configurations)
			{
				if (AddAudioDecoderConfiguration(profileToken, configuration.token, context))
					return true;
			}

			Logger.Default.LogInformation("No audio decoders found; failed");

			#endregion

			return false;
		}

		// ReSharper disable once CognitiveComplexity
		// ReSharper disable once CyclomaticComplexity
		public bool SetupAudioOutput(string profileToken, Context context)
		{
			#region Force audio output

			// ForceCurrentAudioOutput returns false only when the profile has no audio output
			// configuration. So the second call, with auto set, runs only in that case.
			if (ForceCurrentAudioOutput(profileToken, false, context) ||
				ForceCurrentAudioOutput(profileToken, true, context))
				return true;

			#endregion

			#region Remove current audio output

			var profile = GetProfile(profileToken, context);
			// Removal happens only when the profile has an output configuration. A failed removal
			// (null result) aborts the whole setup with false.
			if (profile?.Extension?.AudioOutputConfiguration != null)
			{
				context.CancellationToken.ThrowIfCancellationRequested();
				var removeResult = Execute(c => c.RemoveAudioOutputConfiguration(
					new Wcf.MessageContracts.Onvif.Ver10.Media.RemoveAudioOutputConfigurationRequest(profileToken),
					context.CancellationToken));
				if (removeResult == null)
				{
					Logger.Default.LogInformation(
						$"Unable to remove the current audio output configuration from profile \"{profileToken}\"; failed");
					return false;
				}

				DeviceOnvif.CacheId.ResetProfiles(context);
			}

			#endregion

			#region Add compatible audio output & force it

			// For each compatible configuration that the device accepts, the send primacy is
			// checked and forced again on the updated profile. Configurations that the device
			// rejects are skipped.
			var compatibleOutputConfigurations = GetCompatibleAudioOutputConfigurations(profileToken, context);
			if (compatibleOutputConfigurations != null)
				foreach (var configuration in compatibleOutputConfigurations)
				{
					if (!AddAudioOutputConfiguration(profileToken, configuration.token, context))
						continue;

					if (ForceCurrentAudioOutput(profileToken, false, context) ||
						ForceCurrentAudioOutput(profileToken, true, context))
						return true;
				}

			Logger.Default.LogInformation("No compatible audio outputs found");

			#endregion

			#region Add audio output & force it

			// Same attach-and-force sequence over all output configurations. A null list simply
			// skips the loop and ends with false.
			var outputConfigurations = GetAudioOutputConfigurations(context);
			if (outputConfigurations != null)
				foreach (var configuration in outputConfigurations)
				{
					if (!AddAudioOutputConfiguration(profileToken, configuration.token, context))
						continue;

					if (ForceCurrentAudioOutput(profileToken, false, context) ||
						ForceCurrentAudioOutput(profileToken, true, context))
						return true;
				}

			Logger.Default.LogInformation("No audio outputs found; failed");

			#endregion

			return false;
		}

		/// <summary>
		/// Unlike most public reads here, this method and GetAudioSources do not check context for
		/// null before using it.
		/// </summary>
		public Wcf.MessageContracts.Onvif.AudioOutput[] GetAudioOutputs(Context context)
		{
			return context.GetOrCreate(CacheId.GetAudioOutputs(), () =>
				Execute(c => c.GetAudioOutputs(
					new Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputsRequest(), context.CancellationToken)
					.AudioOutputs), DeviceOnvif.CacheId.Device());
		}

		public Wcf.MessageContracts.Onvif.AudioSource[] GetAudioSources(Context context)
		{
			return context.GetOrCreate(CacheId.GetAudioSources(), () =>
				Execute(c => c.GetAudioSources(
					new Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioSourcesRequest(),
					context.CancellationToken).AudioSources), DeviceOnvif.CacheId.Device());
		}

		// ReSharper disable once MethodTooLong
		// ReSharper disable once TooManyDeclarations
		private bool AddAudioDecoderConfiguration(string profileToken, string configurationToken, Context context)
		{
			context.CancellationToken.ThrowIfCancellationRequested();
			var result = Execute(c => c.AddAudioDecoderConfiguration(
				new Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioDecoderConfigurationRequest(profileToken,
					configurationToken), context.CancellationToken));
			if (result == null)
				return false;

			DeviceOnvif.CacheId.ResetProfiles(context);
			return true;
		}

		// ReSharper disable once MethodTooLong
		// ReSharper disable once TooManyDeclarations
		private bool AddAudioOutputConfiguration(string profileToken, string configurationToken, Context context)
		{
			// Same pattern as AddAudioDecoderConfiguration, for audio outputs.
			context.CancellationToken.ThrowIfCancellationRequested();
			var result = Execute(c => c.AddAudioOutputConfiguration(
				new Wcf.MessageContracts.Onvif.Ver10.Media.AddAudioOutputConfigurationRequest(profileToken,
					configurationToken), context.CancellationToken));
			if (result == null)
				return false;

			DeviceOnvif.CacheId.ResetProfiles(context);
			return true;
		}

		// ReSharper disable once CyclomaticComplexity
		// ReSharper disable once MethodLength
		// ReSharper disable once MethodTooLong
		// ReSharper disable once CognitiveComplexity
		private Wcf.MessageContracts.Onvif.VideoEncoderConfiguration CreateVideoEncoderConfiguration(
			VideoEncoderConfiguration configuration, Wcf.MessageContracts.Onvif.VideoEncoderConfiguration existingEncoder,
			Wcf.MessageContracts.Onvif.VideoEncoderConfigurationOptions options)
		{
			// Encoding comes from the request when it has a value and maps to a Media 1.0
			// encoding; otherwise the existing encoding is used. encodingChanged then controls the
			// fallbacks for quality, bitrate and frame rate below.
			var base_ = new Wcf.MessageContracts.Onvif.VideoEncoderConfiguration
			{
				token = existingEncoder.token,
				Name = existingEncoder.Name,
				Encoding = (configuration.Encoding.HasValue
						? Helpers.Media10VideoEncodingFromVideoEncoding(configuration.Encoding.GetValueOrDefault())
						: null)
					?? existingEncoder.Encoding,
				Multicast = existingEncoder.Multicast,
				SessionTimeout = existingEncoder.SessionTimeout,
			};

			// ReSharper disable once TooManyDeclarations
			var encodingChanged = base_.Encoding != existingEncoder.Encoding;
			// A missing requested resolution falls back to the current one. GetResolution then
			// snaps it to the list for the chosen encoding, and it throws if that list is null.
			var resolution = configuration.Resolution ?? Helpers.ToResolution(existingEncoder.Resolution);

			CYNOTECManagedDevices.Serialization.Data.Range<int> govLengthRangeFinal = null;
			CYNOTECManagedDevices.Serialization.Data.Range<int> bitrateRangeFinal = null;
			CYNOTECManagedDevices.Serialization.Data.Range<float> frameRateRangeFinal = null;
			// Each case fills the codec-specific block and records the device ranges used later.
			// JPEG records no ranges, so its bitrate and frame-rate limits are never
			// range-checked.
			switch (base_.Encoding)
			{
				case Wcf.MessageContracts.Onvif.VideoEncoding.JPEG:
					base_.Resolution = Helpers.ToVideoResolution(
						GetResolution(resolution, options?.JPEG?.ResolutionsAvailable));
					break;

				case Wcf.MessageContracts.Onvif.VideoEncoding.MPEG4:
					base_.Resolution = Helpers.ToVideoResolution(
						GetResolution(resolution, options?.MPEG4?.ResolutionsAvailable));

					base_.MPEG4 = new Wcf.MessageContracts.Onvif.Mpeg4Configuration();

					// Profile precedence: requested, then existing, then the first supported
					// profile, then default. The chosen value is kept only if the supported list
					// contains it; otherwise the first supported profile, or default, is used.
					var mpeg4Profile = (configuration.Profile.HasValue
							? Helpers.Mpeg4ProfileFromVideoProfile(configuration.Profile.GetValueOrDefault())
							: null)
						?? existingEncoder.MPEG4?.Mpeg4Profile
						?? options?.MPEG4?.Mpeg4ProfilesSupported?.FirstOrDefault() ?? default;
					if (options?.MPEG4?.Mpeg4ProfilesSupported?.Contains(mpeg4Profile) == true)
						base_.MPEG4.Mpeg4Profile = mpeg4Profile;
					else
						base_.MPEG4.Mpeg4Profile =
							options?.MPEG4?.Mpeg4ProfilesSupported?.FirstOrDefault() ?? default;

					// GOP length starts at the existing value, or else the range minimum, or else
					// 0. A requested value replaces it only if it lies inside the range. For
					// example, with range 1..60 a request of 30 is used, while 100 leaves the
					// starting value.
					base_.MPEG4.GovLength = existingEncoder.MPEG4?.GovLength ?? options?.MPEG4?.GovLengthRange?.Min ?? 0;
					govLengthRangeFinal = options?.MPEG4?.GovLengthRange?.ToRange();
					if (configuration.GovLength != null && govLengthRangeFinal != null)
						if (govLengthRangeFinal.Contains(
							(int) configuration.GovLength.Value))
							base_.MPEG4.GovLength = (int) configuration.GovLength.Value;

					bitrateRangeFinal = options?.Extension?.MPEG4?.BitrateRange?.ToRange();
					frameRateRangeFinal = options?.MPEG4?.FrameRateRange?.ToRangeF();
					break;

				// H264 follows the same profile and GOP rules as MPEG4, using the H264 options and
				// the extension's H264 bitrate range.
				case Wcf.MessageContracts.Onvif.VideoEncoding.H264:
					base_.Resolution = Helpers.ToVideoResolution(
						GetResolution(resolution, options?.H264?.ResolutionsAvailable));

					base_.H264 = new Wcf.MessageContracts.Onvif.H264Configuration();

					var h264Profile = (configuration.Profile.HasValue
							? Helpers.H264ProfileFromVideoProfile(configuration.Profile.GetValueOrDefault())
							: null)
						?? existingEncoder.H264?.H264Profile
						?? options?.H264?.H264ProfilesSupported?.FirstOrDefault() ?? default;
					if (options?.H264?.H264ProfilesSupported?.Contains(h264Profile) == true)
						base_.H264.H264Profile = h264Profile;
					else
						base_.H264.H264Profile =
							options?.H264?.H264ProfilesSupported?.FirstOrDefault() ?? default;

					base_.H264.GovLength = existingEncoder.H264?.GovLength ?? options?.H264?.GovLengthRange?.Min ?? 0;
					var govLengthRangeH264 = options?.H264?.GovLengthRange?.ToRange();
					if (configuration.GovLength != null && govLengthRangeH264 != null)
						if (govLengthRangeH264.Contains((int) configuration.GovLength.Value))
							base_.H264.GovLength = (int) configuration.GovLength.Value;

					bitrateRangeFinal = options?.Extension?.H264?.BitrateRange?.ToRange();
					frameRateRangeFinal = options?.H264?.FrameRateRange?.ToRangeF();
					break;

				// Encodings outside JPEG, MPEG4 and H264 throw.
				default: throw new ArgumentOutOfRangeException();
			}

			// ReSharper disable once TooManyDeclarations
			var quality = configuration.Quality ?? existingEncoder.Quality;
			var qualityRangeFinal = options?.QualityRange.ToRangeF();
			var qualityFinal = existingEncoder.Quality;
			if (qualityRangeFinal != null)
				if (qualityRangeFinal.Contains(quality))
					qualityFinal = quality;
				else if (encodingChanged)
					qualityFinal = (qualityRangeFinal.Min + qualityRangeFinal.Max) / 2;

			base_.Quality = qualityFinal;

			// ReSharper disable once TooManyDeclarations
			if (configuration.BitrateLimit != null ||
				configuration.FrameRateLimit != null ||
				configuration.BitrateMode != null)
			{
				// Bitrate precedence: requested, then existing, then the range maximum. An
				// out-of-range value becomes the maximum if the encoding changed, or else the
				// existing limit. A null range never counts as out of range.
				var bitrateLimit = configuration.BitrateLimit ?? existingEncoder.RateControl?.BitrateLimit;
				if (bitrateLimit == null)
				{
					bitrateLimit = (int?) bitrateRangeFinal?.Max;
				}
				else if (bitrateRangeFinal?.Contains((int) bitrateLimit.Value) == false)
				{
					bitrateLimit = encodingChanged
						? (int?) bitrateRangeFinal?.Max
						: existingEncoder.RateControl?.BitrateLimit;
				}

				// Frame rate follows the same rules as bitrate, using the float range.
				var frameRateLimit = configuration.FrameRateLimit ?? existingEncoder.RateControl?.FrameRateLimit;
				if (frameRateLimit == null)
				{
					frameRateLimit = frameRateRangeFinal?.Max;
				}
				else if (frameRateRangeFinal?.Contains((float) frameRateLimit.Value) == false)
				{
					frameRateLimit = encodingChanged
						? frameRateRangeFinal?.Max
						: existingEncoder.RateControl?.FrameRateLimit;
				}

				// RateControl is set only when both limits are known. The frame-rate limit is
				// truncated to int, so 29.97 is sent as 29.
				if (bitrateLimit != null && frameRateLimit != null)
					base_.RateControl = new Wcf.MessageContracts.Onvif.VideoRateControl
					{
						BitrateLimit = (int) bitrateLimit.Value,
						FrameRateLimit = (int) frameRateLimit.Value,
					};
			}

			return base_;
		}

		/// <summary>
		/// Maps a device encoder into the model. BitrateMode is always reported as VBR, and GOP
		/// length and profile are filled only for MPEG4 and H264.
		/// </summary>
		private VideoEncoderConfiguration CreateVideoEncoderConfiguration(
			Wcf.MessageContracts.Onvif.VideoEncoderConfiguration videoEncoder)
		{
			var result = new VideoEncoderConfiguration
			{
				Encoding = Helpers.VideoEncodingFromMedia10Encoding(videoEncoder.Encoding),
				Resolution = videoEncoder.Resolution == null
					? null
					: (Resolution?) Helpers.ToResolution(videoEncoder.Resolution),
				Quality = videoEncoder.Quality,
				BitrateMode = BitrateMode.VBR,
				BitrateLimit = videoEncoder.RateControl?.BitrateLimit,
				FrameRateLimit = videoEncoder.RateControl?.FrameRateLimit,
			};
			switch (videoEncoder.Encoding)
			{
				case Wcf.MessageContracts.Onvif.VideoEncoding.MPEG4:
					result.GovLength = videoEncoder.MPEG4?.GovLength;
					result.Profile = Helpers.VideoProfileFromMpeg4Profile(videoEncoder.MPEG4?.Mpeg4Profile);
					break;
				case Wcf.MessageContracts.Onvif.VideoEncoding.H264:
					result.GovLength = videoEncoder.H264?.GovLength;
					result.Profile = Helpers.VideoProfileFromH264Profile(videoEncoder.H264?.H264Profile);
					break;
				case Wcf.MessageContracts.Onvif.VideoEncoding.JPEG:
					break;
			}

			return result;
		}

		// ReSharper disable once CyclomaticComplexity
		private IList<VideoEncoderConfigurationOptions> CreateVideoEncoderConfigurationOptions(
			Wcf.MessageContracts.Onvif.VideoEncoderConfigurationOptions sources)
		{
			// ReSharper disable once TooManyDeclarations
			var result = new List<VideoEncoderConfigurationOptions>();
			if (sources == null)
				return result;

			if (sources?.H264 != null)
			{
				var options = sources.H264;
				var itemH264 = new VideoEncoderConfigurationOptions
				{
					Encoding = VideoEncoding.H264,
					Resolutions = options?.ResolutionsAvailable
						?.Select(x => new Resolution(x.Width, x.Height))
						.ToList(),
					Profiles = options?.H264ProfilesSupported
						?.Select(profile => Helpers.VideoProfileFromH264Profile(profile))
						.Where(x => x != null)
						.Select(x => x.Value)
						.ToList(),
					BitrateModes = new List<BitrateMode> {BitrateMode.VBR},
					BitrateLimitRange = sources?.Extension?.H264?.BitrateRange?.ToRangeF(),
					FrameRateLimits = options?.FrameRateRange?.Get(a =>
						Enumerable.Range(a.Min, a.Max - a.Min + 1)
							.Select(x => (float) x)
							.OrderByDescending(x => x)
							.ToList()),
					GovLengths = options?.GovLengthRange?.ToRangeF(),
					QualityRange = sources?.QualityRange?.ToRangeF(),
				};
				result.Add(itemH264);
			}

			if (sources?.JPEG != null)
			{
				var options = sources.JPEG;
				var itemJpeg = new VideoEncoderConfigurationOptions
				{
					Encoding = VideoEncoding.JPEG,
					Resolutions = options?.ResolutionsAvailable
						?.Select(x => new Resolution(x.Width, x.Height))
						.ToList(),
					BitrateModes = new List<BitrateMode> {BitrateMode.VBR},
					BitrateLimitRange = sources?.Extension?.JPEG?.BitrateRange?.ToRangeF(),
					FrameRateLimits = options?.FrameRateRange?.Get(a =>
						Enumerable.Range(a.Min, a.Max - a.Min + 1)
							.Select(x => (float) x)
							.OrderByDescending(x => x)
							.ToList()),
					QualityRange = sources?.QualityRange?.ToRangeF(),
				};
				result.Add(itemJpeg);
			}

			if (sources?.MPEG4 != null)
			{
				var options = sources.MPEG4;
				var itemMpeg4 = new VideoEncoderConfigurationOptions
				{
					Encoding = VideoEncoding.MPEG4,
					Resolutions = options?.ResolutionsAvailable
						?.Select(x => new Resolution(x.Width, x.Height))
						.ToList(),
					Profiles = options?.Mpeg4ProfilesSupported
						?.Select(x => Helpers.VideoProfileFromMpeg4Profile(x))
						.Where(x => x != null)
						.Select(x => x.Value)
						.ToList(),
					BitrateModes = new List<BitrateMode> {BitrateMode.VBR},
					BitrateLimitRange = sources?.Extension?.MPEG4?.BitrateRange?.ToRangeF(),
					FrameRateLimits = options?.FrameRateRange?.Get(a =>
						Enumerable.Range(a.Min, a.Max - a.Min + 1)
							.Select(x => (float) x)
							.OrderByDescending(x => x)
							.ToList()),
					GovLengths = options?.GovLengthRange?.ToRangeF(),
					QualityRange = sources?.QualityRange?.ToRangeF(),
				};
				result.Add(itemMpeg4);
			}

			return result;
		}

		// ReSharper disable once MethodTooLong
		private bool ForceCurrentAudioDecoder(string profileToken, Context context)
		{
			// ReSharper disable once TooManyDeclarations
			var profileResponse = GetProfile(profileToken, context);
			var profile = profileResponse;
			var audioDecoderConfiguration = profile?.Extension?.AudioDecoderConfiguration;
			if (audioDecoderConfiguration == null)
				return false;

			// ReSharper disable once TooManyDeclarations
			var optionsResponse = GetAudioDecoderConfigurationOptions(
				audioDecoderConfiguration.token, profileToken, context);
			var options = optionsResponse;
			if (options == null)
			{
				Logger.Default.LogInformation("No audio decoder options found; success");
				return true;
			}

			if (options.G711DecOptions != null)
			{
				Logger.Default.LogInformation("G711 audio decoder option found; success");
				return true;
			}

			return false;
		}

		// ReSharper disable once CyclomaticComplexity
		private bool ForceCurrentAudioOutput(string profileToken, bool auto, Context context)
		{
			// ReSharper disable once TooManyDeclarations
			var profileResponse = GetProfile(profileToken, context);
			var profile = profileResponse;
			var audioOutputConfiguration = profile?.Extension?.AudioOutputConfiguration;
			if (audioOutputConfiguration == null)
				return false;

			if (string.IsNullOrEmpty(audioOutputConfiguration.SendPrimacy))
			{
				Logger.Default.LogInformation("No \"send-primacy\" found; success");
				return true;
			}

			if (!string.Equals(audioOutputConfiguration.SendPrimacy, "www.onvif.org/ver20/HalfDuplex/Server",
				StringComparison.OrdinalIgnoreCase))
			{
				Logger.Default.LogInformation(
					$"Valid \"send-primacy\" found \"{audioOutputConfiguration.SendPrimacy}\"; success");
				return true;
			}

			// ReSharper disable once TooManyDeclarations
			var optionsResponse = Execute(c => c.GetAudioOutputConfigurationOptions(
				new Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioOutputConfigurationOptionsRequest(
					audioOutputConfiguration.token, profileToken), context.CancellationToken)).Value;
			var options = optionsResponse?.Options;
			var sendPrimacyOptions = options?.SendPrimacyOptions;
			// Preference order: Client if the device lists it, else Auto if listed, else the
			// default chosen by the auto flag (Auto when true, Client when false). Matching
			// ignores case.
			var sendPrimacy = auto
				? "www.onvif.org/ver20/HalfDuplex/Auto"
				: "www.onvif.org/ver20/HalfDuplex/Client";
			if (sendPrimacyOptions != null)
			{
				var primacy = sendPrimacyOptions.FirstOrDefault(x =>
					string.Equals(x, "www.onvif.org/ver20/HalfDuplex/Client", StringComparison.OrdinalIgnoreCase)) ??
				              sendPrimacyOptions.FirstOrDefault(x =>
					              string.Equals(x, "www.onvif.org/ver20/HalfDuplex/Auto", StringComparison.OrdinalIgnoreCase));
				if (primacy != null)
					sendPrimacy = primacy;
			}

			// This assigns to the configuration object inside the profile returned by GetProfile
			// before the request is sent. If the device rejects it, the method still returns true
			// and the profile cache is not reset.
			audioOutputConfiguration.SendPrimacy = sendPrimacy;
			context.CancellationToken.ThrowIfCancellationRequested();
			var forceResult = Execute(c => c.SetAudioOutputConfiguration(
				new Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioOutputConfigurationRequest(
					audioOutputConfiguration, true), context.CancellationToken));
			if (forceResult == null)
			{
				Logger.Default.LogInformation("No valid \"send-primacy\" found, but this is ignored; success");
				return true;
			}

			DeviceOnvif.CacheId.ResetProfiles(context);
			Logger.Default.LogInformation("Valid \"send-primacy\" of audio output has been forced to \"{0}\"; success",
				sendPrimacy);

			return true;
		}

		/// <summary>
		/// These three helpers call the device without using the context cache, so every call makes
		/// a request.
		/// </summary>
		private Wcf.MessageContracts.Onvif.AudioDecoderConfigurationOptions GetAudioDecoderConfigurationOptions(
			// ReSharper disable once TooManyDeclarations
			string configurationToken, string profileToken, Context context)
		{
			return Execute(c =>
				c.GetAudioDecoderConfigurationOptions(
						new Wcf.MessageContracts.Onvif.Ver10.Media.GetAudioDecoderConfigurationOptionsRequest(
							configurationToken, profileToken), context.CancellationToken)
					.Options);
		}

		private Wcf.MessageContracts.Onvif.AudioDecoderConfiguration[] GetCompatibleAudioDecoderConfigurations(
			string profileToken, Context context)
		{
			return Execute(c => c.GetCompatibleAudioDecoderConfigurations(
				new Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioDecoderConfigurationsRequest(
					profileToken), context.CancellationToken)
				.Configurations);
		}

		private Wcf.MessageContracts.Onvif.AudioOutputConfiguration[] GetCompatibleAudioOutputConfigurations(
			string profileToken, Context context)
		{
			return Execute(c => c.GetCompatibleAudioOutputConfigurations(
				new Wcf.MessageContracts.Onvif.Ver10.Media.GetCompatibleAudioOutputConfigurationsRequest(
					profileToken), context.CancellationToken)
				.Configurations);
		}

		/// <summary>
		/// Builds one model source per distinct source configuration token, keeping the first on
		/// duplicates. Each profile is attached under the source its VideoSourceConfiguration token
		/// refers to. Profiles without a token or with an unknown token are left out.
		/// </summary>
		private DeviceConfiguration GetDeviceConfigurationInternal(Context context)
		{
			// ReSharper disable once TooManyDeclarations
			var sources = GetVideoSourceConfigurations(context);
			var profiles = GetProfiles(context);

			var result = new DeviceConfiguration {MediaVersion = Version};
			var sourcesMap = new Dictionary<string /*token*/, VideoSourceConfiguration>();
			foreach (var source in sources)
				if (!sourcesMap.ContainsKey(source.token))
				{
					var s = new VideoSourceConfiguration(source.token, source.SourceToken) {Name = source.Name};
					result.VideoSourceConfigurations.Add(s);
					sourcesMap.Add(source.token, s);
				}

			foreach (var profile in profiles)
			{
				var configurationToken = profile?.VideoSourceConfiguration?.token;
				if (configurationToken == null ||
					!sourcesMap.TryGetValue(configurationToken, out var source))
					continue;

				var configuration = new ProfileConfiguration(profile.token)
				{
					Name = profile.Name,
					VideoEncoderConfiguration =
						profile.VideoEncoderConfiguration
							?.Get(CreateVideoEncoderConfiguration),
				};
				// Encoder options are read per profile; they are cached per profile token, so
				// repeated profiles do not cause repeated requests within one context.
				var encoderOptions = GetVideoEncoderConfigurationOptions(profile.token, context);
				var encoderConfigurations = CreateVideoEncoderConfigurationOptions(encoderOptions);
				foreach (var encoderConfiguration in encoderConfigurations)
					configuration.VideoEncoderConfigurationOptions.Add(encoderConfiguration);

				configuration.PtzConfiguration = profile.PTZConfiguration;
				configuration.VideoSourceConfiguration = profile.VideoSourceConfiguration;
				// SourceObject keeps the raw WCF profile alongside the mapped model.
				configuration.SourceObject = profile;
				configuration.Normalize();
				source.ProfileConfigurations.Add(configuration);
			}

			return result;
		}

		// ReSharper disable once TooManyDeclarations
		private VideoSourceConfiguration GetVideoSourceConfigurationInternal(string videoSourceConfigurationToken,
			Context context)
		{
			// Throws a plain Exception when no source configuration has the token. Otherwise it
			// gathers every non-null profile using that configuration, in profile order, mapped
			// the same way as in GetDeviceConfigurationInternal.
			if (context == null) 
				throw new ArgumentNullException(nameof(context));

			var sources = GetVideoSourceConfigurations(context);
			var source = sources.FirstOrDefault(x => x.token == videoSourceConfigurationToken);
			if (source == null)
				throw new Exception("Video source not found");

			var result = new VideoSourceConfiguration(source.token, source.SourceToken)
			{
				Name = source.Name,
			};

			var profiles = GetProfiles(context);

			foreach (var profile in profiles)
			{
				if (profile == null)
					continue;
				if (profile.VideoSourceConfiguration?.token != videoSourceConfigurationToken)
					continue;

				var config = new ProfileConfiguration(profile.token)
				{
					Name = profile.Name,
					VideoEncoderConfiguration = profile.VideoEncoderConfiguration == null
						? null
						: CreateVideoEncoderConfiguration(profile.VideoEncoderConfiguration),
				};
				var encoderOptions = GetVideoEncoderConfigurationOptions(profile.token, context);
				var encoderConfigurations = CreateVideoEncoderConfigurationOptions(encoderOptions);
				foreach (var encoderConfiguration in encoderConfigurations)
					config.VideoEncoderConfigurationOptions.Add(encoderConfiguration);

				config.PtzConfiguration = profile.PTZConfiguration;
				config.VideoSourceConfiguration = profile.VideoSourceConfiguration;
				config.SourceObject = profile;
				config.Normalize();
				result.ProfileConfigurations.Add(config);
			}

			return result;
		}
		
		/// <summary>
		/// Linear search over the cached profile list. It returns null when the list is null or no
		/// token matches, and several callers then read profile members directly.
		/// </summary>
		private Wcf.MessageContracts.Onvif.Profile GetProfile(string profileToken, Context context)
		{
			return GetProfiles(context)?.FirstOrDefault(x => x.token == profileToken);
		}

		private Wcf.MessageContracts.Onvif.Profile[] GetProfiles(Context context)
		{
			return context.GetOrCreate(CacheId.GetProfiles(), () =>
				Execute(c => c.GetProfiles(
					new Wcf.MessageContracts.Onvif.Ver10.Media.GetProfilesRequest(),
					context.CancellationToken).Profiles, true), DeviceOnvif.CacheId.Profiles());
		}

		/// <summary>
		/// Returns the requested resolution if the list contains it exactly; otherwise it asks
		/// Helpers.SelectClosestResolution. It throws InvalidOperationException when the list is
		/// null or no closest match is returned.
		/// </summary>
		private Resolution GetResolution(
			Resolution resolution, Wcf.MessageContracts.Onvif.VideoResolution[] resolutionsAvailable)
		{
			// ReSharper disable once TooManyDeclarations
			if (resolutionsAvailable == null)
				throw new InvalidOperationException();
			// ReSharper disable once TooManyDeclarations
			var resolutions = resolutionsAvailable.Select(x => Helpers.ToResolution(x)).ToList();
			if (resolutions.Contains(resolution))
				return resolution;
			// ReSharper disable once TooManyDeclarations
			var closest = Helpers.SelectClosestResolution(resolution, resolutions);
			if (closest != null)
				return closest.Value;

			throw new InvalidOperationException();
		}

		/// <summary>
		/// The request passes null as the configuration token and names only the profile, and the
		/// result is cached per profile token.
		/// </summary>
		private Wcf.MessageContracts.Onvif.VideoEncoderConfigurationOptions GetVideoEncoderConfigurationOptions(
			string profileToken, Context context)
		{
			// ReSharper disable once TooManyDeclarations
			return context.GetOrCreate(CacheId.GetVideoEncoderConfigurationOptions(profileToken),
				() => Execute(c =>
					c.GetVideoEncoderConfigurationOptions(
						new Wcf.MessageContracts.Onvif.Ver10.Media.GetVideoEncoderConfigurationOptionsRequest(null,
							profileToken), context.CancellationToken).Options), DeviceOnvif.CacheId.Profiles());
		}

		/// <summary>
		/// Sends the configuration with the flag set to false, unlike the video encoder write,
		/// which passes true. A null result means rejection; on success the profile cache is reset.
		/// </summary>
		private bool SetAudioEncoderConfiguration(Wcf.MessageContracts.Onvif.AudioEncoderConfiguration config,
			Context context)
		{
			context.CancellationToken.ThrowIfCancellationRequested();
			// ReSharper disable once TooManyDeclarations
			var result = Execute(c =>
				c.SetAudioEncoderConfiguration(
					new Wcf.MessageContracts.Onvif.Ver10.Media.SetAudioEncoderConfigurationRequest(config, false),
					context.CancellationToken));
			if (result == null)
				return false;

			DeviceOnvif.CacheId.ResetProfiles(context);
			return true;
		}
		#endregion

		#endregion

		#region Types

		/// <summary>
		/// Cache key builders. Each field is a delegate producing "MediaClient10.Name(args)". For
		/// example, GetRtspUrl("p1", Udp) gives "MediaClient10.GetRtspUrl(p1,Udp)", so keys that
		/// take arguments differ per argument value.
		/// </summary>
		public static class CacheId
		{
			#region Fields

			public static readonly Func<string> GetAudioDecoderConfigurations =
				() => $"{nameof(MediaClient10)}.{nameof(GetAudioDecoderConfigurations)}()";
			public static readonly Func<string> GetAudioOutputConfigurations =
				() => $"{nameof(MediaClient10)}.{nameof(GetAudioOutputConfigurations)}()";
			public static readonly Func<string> GetAudioOutputs =
				() => $"{nameof(MediaClient10)}.{nameof(GetAudioOutputs)}()";
			public static readonly Func<string> GetAudioSources =
				() => $"{nameof(MediaClient10)}.{nameof(GetAudioSources)}()";
			/// <summary>
			/// Keys for a single video source reuse the GetConfiguration name with the token inside
			/// the parentheses, which keeps them apart from the parameterless GetConfiguration key.
			/// </summary>
			public static readonly Func<string, string> GetVideoSourceConfiguration =
				videoSourceToken => $"{nameof(MediaClient10)}.{nameof(GetConfiguration)}({videoSourceToken})";
			public static readonly Func<string> GetConfiguration =
				() => $"{nameof(MediaClient10)}.{nameof(GetConfiguration)}()";
			public static readonly Func<string> GetMetadataConfigurations =
				() => $"{nameof(MediaClient10)}.{nameof(GetMetadataConfigurations)}()";
			public static readonly Func<string, string> GetProfile =
				profileToken => $"{nameof(MediaClient10)}.{nameof(GetProfile)}({profileToken})";
			public static readonly Func<string> GetProfiles =
				() => $"{nameof(MediaClient10)}.{nameof(GetProfiles)}()";
			public static readonly Func<string, RtspStreamType, string> GetRtspUrl =
				(profileToken, rtspStreamType) =>
					$"{nameof(MediaClient10)}.{nameof(GetRtspUrl)}({profileToken},{rtspStreamType})";
			public static readonly Func<string> GetVideoAnalyticsConfigurations =
				() => $"{nameof(MediaClient10)}.{nameof(GetVideoAnalyticsConfigurations)}()";
			public static readonly Func<string, string> GetVideoEncoderConfigurationOptions =
				profileToken => $"{nameof(MediaClient10)}.{nameof(GetVideoEncoderConfigurationOptions)}({profileToken})";
			public static readonly Func<string> GetVideoSourceConfigurations =
				() => $"{nameof(MediaClient10)}.{nameof(GetVideoSourceConfigurations)}()";
			public static readonly Func<string> GetVideoSourceTokens =
				() => $"{nameof(MediaClient10)}.{nameof(GetVideoSourceTokens)}()";
			public static readonly Func<string> GetAudioOutputConfigurationOptions =
				() => $"{nameof(MediaClient10)}.{nameof(GetAudioOutputConfigurationOptions)}()";

			#endregion
		}

		#endregion
	}
}
