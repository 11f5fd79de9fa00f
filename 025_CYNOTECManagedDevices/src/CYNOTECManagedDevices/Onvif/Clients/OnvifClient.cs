/*
 * Wraps the ONVIF services of one networked device behind a single object: device, device IO,
 * media, imaging, PTZ, analytics, rule engine, events, recording, replay and search. Service
 * clients are built lazily through ClientFactory and cached once per requested type. The first
 * creation runs InitializeConfig, which uses a bootstrap device client with no authentication to
 * read the device time offset and security capabilities, then stores one shared ClientConfig used
 * for every later client. Most operations pick the version 1.0 or 2.0 client according to
 * PreferVersion1Services, fall back to the other, and return null, false, zero or nothing when no
 * client is available. Some derived results are memoized in the caller's Context under keys built
 * by CacheId.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml;
using ManagedUtilities;
using Logging;
using CYNOTECManagedDevices.Onvif.Events;
using CYNOTECManagedDevices.Serialization.Data;
using Wcf.MessageContracts.Onvif;
using AutoFocusMode = Wcf.MessageContracts.Onvif.AutoFocusMode;
using DigitalInput = Wcf.MessageContracts.Onvif.DigitalInput;

namespace CYNOTECManagedDevices.Onvif.Clients
{
    /// <summary>
    /// Holds the network settings, options and lazily built service clients for one device; every
    /// public call takes a Context that is passed through to the service clients and also serves as
    /// a per-call result cache.
    /// </summary>
    internal class OnvifClient
    {
        /// <summary>
        /// Relative service address used both for the bootstrap device client and for the
        /// configured DeviceClient10 built in CreateClient.
        /// </summary>
        private const string DeviceServicePath = "/onvif/device_service";
        /// <summary>
        /// Bootstrap device client created with AuthentificationOptions.None and a zero time
        /// offset; InitializeConfig queries it before _clientConfig exists, so those queries do not
        /// go through CreateClient and cannot recurse into InitializeConfig.
        /// </summary>
        private readonly DeviceClient10 _deviceClient0;
        private readonly NetworkConfig _networkConfig;
        private readonly OnvifClientOptions _onvifClientOptions;
        /// <summary>
        /// One client instance per requested type T, so ImagingClient10 and ImagingClient20 are
        /// separate entries; Reset empties it so the next request rebuilds the clients.
        /// </summary>
        private readonly ConcurrentDictionary<Type, IClient> _clients = new ConcurrentDictionary<Type, IClient>();
        /// <summary>
        /// Null until InitializeConfig runs, then assigned once under _lock and shared by every
        /// client created afterwards; volatile so readers on other threads see the assignment
        /// without taking the lock.
        /// </summary>
        private volatile ClientConfig _clientConfig;
        private readonly object _lock = new object();

        /// <summary>
        /// networkConfig is required; onvifClientOptions is stored without a check but is read by
        /// most methods, so it has to be supplied for them to work.
        /// </summary>
        public OnvifClient(NetworkConfig networkConfig, OnvifClientOptions onvifClientOptions)
        {
            if (networkConfig == null)
                throw new ArgumentNullException(nameof(networkConfig));
            _networkConfig = networkConfig;
            _onvifClientOptions = onvifClientOptions;

            // Built here, before any authentication settings are known, so the time offset and
            // digest support can be read during InitializeConfig.
            _deviceClient0 = ClientFactory.Default.CreateClient<DeviceClient10>(DeviceServicePath, networkConfig, new ClientConfig(AuthentificationOptions.None, TimeSpan.Zero));
        }

        public OnvifClientOptions OnvifClientOptions => _onvifClientOptions;

        /// <summary>
        /// Null until the first service client has been created through CreateClient.
        /// </summary>
        internal ClientConfig ClientConfig => _clientConfig;

        /// <summary>
        /// Drives continuous focus on the video source behind the profile: a direction whose
        /// magnitude is above 1e-6 becomes a focus speed scaled into the device's continuous speed
        /// range, while a direction of zero stops the focus motor.
        /// </summary>
        public void RelativeMove(string profileToken, double direction, Context context)
        {
            var profileConfiguration = GetProfileConfiguration(profileToken, context);
            var sourceToken = profileConfiguration?.VideoSourceConfiguration?.SourceToken;
            if (sourceToken == null)
                return;
            var imagingClient = GetImagingClient(context);
            if (imagingClient == null)
                return;
            // The range is read even on the stop path, but only the move path requires it to be
            // non-null.
            var range = GetContinuousFocusSpeed(sourceToken, context);
            // Treats values within 1e-6 of zero as a stop request so tiny floating-point residues
            // do not start a move.
            if (Math.Abs(direction) > 1e-6)
            {
                if (range == null)
                    return;
                // With a signed range the direction is scaled towards Max or Min, e.g. range -1..1
                // and direction -0.5 gives -0.5*-1 = 0.5 negated as -(-0.5)*(-1) = -0.5; with a
                // non-negative range the direction is mapped linearly, e.g. range 0..8 and
                // direction 0.5 gives 0.5*8+0 = 4.
                var speed = (range.Min < 0) ? (float)((direction > 0) ? direction * range.Max : -direction * range.Min) : (float)(direction * (range.Max - range.Min) + range.Min);
                FocusMove focusMove = new FocusMove()
                {
                    Continuous = new ContinuousFocus()
                    {
                        Speed = speed
                    }
                };
                imagingClient.Move(sourceToken, focusMove, context);
            }
            else
            {
                imagingClient.Stop(sourceToken, context);
            }
        }

        /// <summary>
        /// Performs the same steps as RelativeMove: resolve the source token, scale direction into
        /// the continuous focus speed range and move, or stop when direction is within 1e-6 of
        /// zero.
        /// </summary>
        public void ContinousFocus(string profileToken, double direction, Context context)
        {
            var profileConfiguration = GetProfileConfiguration(profileToken, context);
            var sourceToken = profileConfiguration?.VideoSourceConfiguration?.SourceToken;
            if (sourceToken == null)
                return;
            var imagingClient = GetImagingClient(context);
            if (imagingClient == null)
                return;
            var range = GetContinuousFocusSpeed(sourceToken, context);
            if (Math.Abs(direction) > 1e-6)
            {
                if (range == null)
                    return;
                // Same mapping as in RelativeMove: range -2..2 with direction 0.25 gives 0.25*2 =
                // 0.5; range 1..5 with direction 0.5 gives 0.5*4+1 = 3.
                var speed = (range.Min < 0) ? (float)((direction > 0) ? direction * range.Max : -direction * range.Min) : (float)(direction * (range.Max - range.Min) + range.Min);
                FocusMove focusMove = new FocusMove()
                {
                    Continuous = new ContinuousFocus()
                    {
                        Speed = speed
                    }
                };
                imagingClient.Move(sourceToken, focusMove, context);
            }
            else
            {
                imagingClient.Stop(sourceToken, context);
            }
        }

        /// <summary>
        /// Sends a continuous PTZ move for the profile; returns without calling the device when
        /// there is no PTZ client or the requested speed is empty.
        /// </summary>
        public void ContinuousMove(string profileToken, PtzSpeed ptzSpeed, Context context)
        {
            var ptzClient = GetPtzClient(context);
            if (ptzClient == null)
                return;
            if (ptzSpeed.IsEmpty)
                return;
            var speed = new PTZSpeed();
            // The pan/tilt vector is sent as a pair, so when only pan is specified the tilt
            // component still carries whatever ptzSpeed.Tilt holds, and the reverse for tilt only.
            if (ptzSpeed.IsPanSpecified || ptzSpeed.IsTiltSpecified)
            {
                speed.PanTilt = new Vector2D
                {
                    x = (float)ptzSpeed.Pan,
                    y = (float)ptzSpeed.Tilt
                };
            }
            // Zoom is left out of the request unless explicitly specified, so the device receives
            // no zoom component for pan/tilt-only moves.
            if (ptzSpeed.IsZoomSpecified)
            {
                speed.Zoom = new Vector1D
                {
                    x = (float)ptzSpeed.Zoom
                };
            }
            ptzClient.ContinuousMove(profileToken, speed, context);
        }

        public AudioDecoderConfiguration[] GetAudioDecoderConfigurations(Context context)
        {
            return GetMediaClient(context)?.GetAudioDecoderConfigurations(context);
        }

        /// <summary>
        /// True when the media service reports any audio decoder configuration; otherwise true only
        /// when the audio output configuration options list at least one output token.
        /// </summary>
        public bool CheckAudioOutputs(Context context)
        {
            if (GetAudioDecoderConfigurations(context)?.Any() == true)
                return true;
            return GetAudioOutputConfigurationOptions(context)?.OutputTokensAvailable?.Any() == true;
        }

        public AudioOutputConfigurationOptions GetAudioOutputConfigurationOptions(Context context)
        {
            // Asks media 1.0 first and falls back to media 2.0 only when the first gives null,
            // independent of PreferVersion1Services.
            return GetMediaClient10(context)?.GetAudioOutputConfigurationOptions(context) ?? GetMediaClient20(context)?.GetAudioOutputConfigurationOptions(context);
        }

        /// <summary>
        /// Returns audio output tokens from the device IO service or from media 1.0, in the order
        /// chosen by PreferVersion1Services; the second source is asked only when the first returns
        /// null, so an empty array from the first is returned as is.
        /// </summary>
        public string[] GetAudioOutputs(Context context)
        {
            var deviceIOClient = GetDeviceIOClient(context);
            var mediaClient = GetMediaClient10(context);
            if (!_onvifClientOptions.PreferVersion1Services)
            {
                var outputTokens = deviceIOClient?.GetAudioOutputs(context);
                if (outputTokens == null)
                {
                    var audioOutputs = mediaClient?.GetAudioOutputs(context);
                    // Media 1.0 returns output objects, so only their tokens are kept to match the
                    // string array returned by the device IO service.
                    return audioOutputs?.Select(x => x.token).ToArray();
                }
                return outputTokens;
            }
            else
            {
                var outputTokens = mediaClient?.GetAudioOutputs(context)?.Select(x => x.token).ToArray();
                if (outputTokens == null)
                {
                    return deviceIOClient?.GetAudioOutputs(context);
                }
                return outputTokens;
            }
        }

        public AudioOutputConfiguration[] GetAudioOutputConfigurations(Context context)
        {
            return GetMediaClient(context)?.GetAudioOutputConfigurations(context);
        }

        /// <summary>
        /// Same source order and null-only fallback as GetAudioOutputs, applied to audio sources.
        /// </summary>
        public string[] GetAudioSources(Context context)
        {
            var deviceIOClient = GetDeviceIOClient(context);
            var mediaClient = GetMediaClient10(context);
            if (!_onvifClientOptions.PreferVersion1Services)
            {
                var sourceTokens = deviceIOClient?.GetAudioSources(context);
                if (sourceTokens == null)
                {
                    var audioSources = mediaClient?.GetAudioSources(context);
                    return audioSources?.Select(x => x.token).ToArray();
                }
                return sourceTokens;
            }
            else
            {
                var sourceTokens = mediaClient?.GetAudioSources(context)?.Select(x => x.token).ToArray();
                if (sourceTokens == null)
                {
                    return deviceIOClient?.GetAudioSources(context);
                }
                return sourceTokens;
            }
        }

        internal DeviceConfiguration GetConfiguration(Context context)
        {
            return GetMediaClient(context)?.GetConfiguration(context);
        }

        public VideoSourceConfiguration GetVideoSourceConfiguration(string videoSourceToken, Context context)
        {
            return GetMediaClient(context)?.GetVideoSourceConfiguration(videoSourceToken, context);
        }

        /// <summary>
        /// Memoized in the Context per profile token, e.g. token "P1" is stored under
        /// "OnvifClient.GetContinousPtzSpeed(P1)", so repeated calls with the same Context do not
        /// query the PTZ node again.
        /// </summary>
        public PtzSpeed GetContinousPtzSpeed(string profileToken, Context context)
        {
            return context.GetOrCreate<PtzSpeed>(CacheId.GetContinousPtzSpeed(profileToken), c => GetContinousPtzSpeedInternal(profileToken, c));
        }

        public Capabilities9 GetDeviceCapabilities(Context context)
        {
            return GetDeviceClient(context).GetCapabilities(context);
        }

        public DeviceInformation GetDeviceInformation(Context context)
        {
            return GetDeviceClient(context).GetDeviceInformation(context);
        }

        /// <summary>
        /// Goes through the unauthenticated bootstrap client, which is what InitializeConfig relies
        /// on before any ClientConfig exists.
        /// </summary>
        public DeviceServiceCapabilities GetDeviceServiceCapabilities(Context context)
        {
            return GetDeviceClient0().GetServiceCapabilities(context);
        }

        public TimeSpan? GetDeviceTimeDifference(Context context)
        {
            return GetDeviceClient0().GetDeviceTimeDifference(context);
        }

        /// <summary>
        /// Takes a CancellationToken rather than a Context because InitializeConfig calls it with
        /// the token taken from the caller's Context before any configured client exists.
        /// </summary>
        public TimeSpan? GetDeviceTimeOffset(CancellationToken cancellationToken)
        {
            return GetDeviceClient0().GetDeviceTimeOffset(cancellationToken);
        }

        /// <summary>
        /// Zero when there is no device IO client or it returns no service capabilities.
        /// </summary>
        public int GetDigitalInputCount(Context context)
        {
            var capabilities = GetDeviceIOClient(context)?.GetServiceCapabilities(context);
            if (capabilities == null)
                return 0;
            return capabilities.DigitalInputs;
        }

        public DigitalInput[] GetDigitalInputs(Context context)
        {
            return GetDeviceIOClient(context)?.GetDigitalInputs(context);
        }

        /// <summary>
        /// Memoized in the Context; the stored value can be null when the device has no relay
        /// outputs.
        /// </summary>
        public List<DigitalOutput> GetDigitalOutputs(Context context)
        {
            return (context.GetOrCreate(CacheId.GetDigitalOutputs(), GetDigitalOutputsInternal));
        }

        /// <summary>
        /// Converts the device's imaging options into the local ImagingConfigurationOptions model;
        /// null when there is no imaging client or no options.
        /// </summary>
        public ImagingConfigurationOptions GetImagingOptions(string videoSourceToken, Context context)
        {
            var imagingClient = GetImagingClient(context);
            if (imagingClient == null)
                return null;
            var options = imagingClient.GetOptions(videoSourceToken, context);
            if (options == null)
                return null;
            return ImagingHelpers.ToImagingOptions(options);
        }

        /// <summary>
        /// Null when there is no imaging client or the device returns no settings; otherwise the
        /// 2.0 settings are converted to the local model.
        /// </summary>
        public ImagingConfiguration GetImagingSettings(string videoSourceToken, Context context)
        {
            var imagingClient = GetImagingClient(context);
            if (imagingClient == null)
                return null;
            var imagingSettings20 = imagingClient.GetImagingSettings(videoSourceToken, context);
            if (imagingSettings20 == null)
                return null;
            return ImagingHelpers.ToImagingSettings(imagingSettings20);
        }

        public bool GetIsAudioEncoderConfigurationCompatible(string profileToken, Context context)
        {
            var mediaClient = GetMediaClient(context);
            if (mediaClient == null)
                return false;
            return mediaClient.GetIsAudioEncoderConfigurationCompatible(profileToken, context);
        }

        public NetworkProtocol[] GetNetworkProtocols(Context context)
        {
            return GetDeviceClient(context)?.GetNetworkProtocols(context);
        }

        /// <summary>
        /// The factory lambda captures the Context of whichever call first requests type T;
        /// CreateClient may itself request DeviceClient10 through GetDeviceCapabilities and
        /// GetServices, so the device client entry is filled before any other service client.
        /// </summary>
        public T GetOrCreateClient<T>(Context context) where T : IClient
        {
            return (T)_clients.TryGetOrAdd(typeof(T), x => CreateClient<T>(context));
        }

        public IList<PTZPreset> GetPresets(string profileToken, Context context)
        {
            return GetPtzClient(context)?.GetPresets(profileToken, context);
        }

        public ProfileConfiguration GetProfileConfiguration(string profileToken, Context context)
        {
            return GetMediaClient(context)?.GetProfileConfiguration(profileToken, context);
        }

        /// <summary>
        /// Derives the control features of a profile from its PTZ configuration, configuration
        /// options, focus speed range and PTZ node; a missing PTZ client or PTZ configuration
        /// yields Nothing, and Stop is added in every other case.
        /// </summary>
        public PtzCapabilityFlag GetPtzCapabilities(string profileToken, Context context)
        {
            var ptzClient = GetPtzClient(context);
            if (ptzClient == null)
                return PtzCapabilityFlag.Nothing;
            var profileConfiguration = GetProfileConfiguration(profileToken, context);
            var ptzConfiguration = profileConfiguration?.PtzConfiguration;
            if (ptzConfiguration == null)
                return PtzCapabilityFlag.Nothing;
            var ptzOptions = GetPtzConfigurationOptions(ptzConfiguration.token, context);
            PtzCapabilityFlag ptzCapabilities = PtzCapabilityFlag.Nothing;
            // A positive default speed component counts as support for that axis, e.g. a default
            // PanTilt of x=0.5, y=0 enables Pan but not Tilt.
            if (ptzConfiguration.DefaultPTZSpeed?.PanTilt?.x > 0f)
                ptzCapabilities |= PtzCapabilityFlag.Pan;
            if (ptzConfiguration.DefaultPTZSpeed?.PanTilt?.y > 0f)
                ptzCapabilities |= PtzCapabilityFlag.Tilt;
            if (ptzConfiguration.DefaultPTZSpeed?.Zoom?.x > 0f)
                ptzCapabilities |= PtzCapabilityFlag.Zoom;
            // Declared limit ranges also enable an axis, independent of the default speeds checked
            // above.
            if (ptzConfiguration.PanTiltLimits?.Range?.XRange != null)
                ptzCapabilities |= PtzCapabilityFlag.Pan;
            if (ptzConfiguration.PanTiltLimits?.Range?.YRange != null)
                ptzCapabilities |= PtzCapabilityFlag.Tilt;
            if (ptzConfiguration.ZoomLimits?.Range?.XRange != null)
                ptzCapabilities |= PtzCapabilityFlag.Zoom;
            // A continuous velocity space counts only when the first one listed in the options has
            // an XRange with both Min and Max nonzero, e.g. -1..1 enables Pan and Tilt while 0..1
            // does not.
            if (ptzConfiguration.DefaultContinuousPanTiltVelocitySpace != null && ptzOptions?.Spaces?.ContinuousPanTiltVelocitySpace?.FirstOrDefault()?.XRange?.Get(a => a.Min != 0 && a.Max != 0) == true)
                ptzCapabilities |= PtzCapabilityFlag.Pan | PtzCapabilityFlag.Tilt;
            if (ptzConfiguration.DefaultContinuousZoomVelocitySpace != null && ptzOptions?.Spaces?.ContinuousZoomVelocitySpace?.FirstOrDefault()?.XRange?.Get(a => a.Min != 0 && a.Max != 0) == true)
                ptzCapabilities |= PtzCapabilityFlag.Zoom;
            var rangeF = GetContinuousFocusSpeed(profileConfiguration.VideoSourceConfiguration.SourceToken, context);
            // Focus is reported only when the continuous focus speed range has distinct ends, so a
            // range like 0..0 gives no Focus flag.
            if (rangeF != null && Math.Abs(rangeF.Min - rangeF.Max) > 1e-6)
                ptzCapabilities |= PtzCapabilityFlag.Focus;
            // SpeedPan is added when either Pan or Tilt is present.
            if (ptzCapabilities.HasFlag(PtzCapabilityFlag.Pan))
                ptzCapabilities |= PtzCapabilityFlag.SpeedPan;
            if (ptzCapabilities.HasFlag(PtzCapabilityFlag.Tilt))
                ptzCapabilities |= PtzCapabilityFlag.SpeedPan;
            var ptzNode = ptzClient.GetNode(ptzConfiguration.NodeToken, context);
            if (ptzNode != null)
            {
                // Any nonzero preset capacity enables all three preset operations together.
                if (ptzNode.MaximumNumberOfPresets != 0)
                {
                    ptzCapabilities |= PtzCapabilityFlag.GetPresets;
                    ptzCapabilities |= PtzCapabilityFlag.SetPreset;
                    ptzCapabilities |= PtzCapabilityFlag.RemovePreset;
                }
                // RelativeMove requires the node to list the field-of-view translation space among
                // its relative pan/tilt spaces, compared ignoring case.
                if (ptzNode.SupportedPTZSpaces?.RelativePanTiltTranslationSpace?.Any(x => string.Equals(x.URI, "http://www.onvif.org/ver10/tptz/PanTiltSpaces/TranslationSpaceFov", StringComparison.OrdinalIgnoreCase)) == true)
                    ptzCapabilities |= PtzCapabilityFlag.RelativeMove;
                if (ptzNode.HomeSupported)
                    ptzCapabilities |= PtzCapabilityFlag.GotoHome;
            }
            ptzCapabilities |= PtzCapabilityFlag.Stop;
            return ptzCapabilities;
        }

        public PTZConfigurationOptions GetPtzConfigurationOptions(string configurationToken, Context context)
        {
            return GetPtzClient(context)?.GetPtzConfigurationOptions(configurationToken, context);
        }

        /// <summary>
        /// Null only when there is no media client; otherwise a config is returned even if the
        /// device gives no URI, with the stream type echoed from the request.
        /// </summary>
        public RtspConfig GetRtspUrl(string profileToken, RtspStreamType rtspStreamType, Context context)
        {
            var mediaClient = GetMediaClient(context);
            if (mediaClient == null)
                return null;
            var rtspUrl = mediaClient.GetRtspUrl(profileToken, rtspStreamType, context);
            return new RtspConfig
            {
                StreamUri = rtspUrl,
                RtspStreamType = rtspStreamType
            };
        }

        public Service[] GetServices(Context context)
        {
            return GetDeviceClient(context).GetServices(context);
        }

        /// <summary>
        /// Zero until InitializeConfig has stored a ClientConfig.
        /// </summary>
        public TimeSpan GetTimeOffset()
        {
            return _clientConfig?.TimeOffset ?? TimeSpan.Zero;
        }

        public VideoAnalyticsConfiguration[] GetVideoAnalyticsConfigurations(Context context)
        {
            return GetMediaClient(context)?.GetVideoAnalyticsConfigurations(context);
        }

        /// <summary>
        /// Unlike most accessors here, the media client result is dereferenced directly.
        /// </summary>
        public IList<string> GetVideoSources(Context context)
        {
            return GetMediaClient(context).GetVideoSourceTokens(context);
        }

        public IList<Wcf.MessageContracts.Onvif.VideoSourceConfiguration> GetVideoSourceConfigurations(Context context)
        {
            return GetMediaClient(context)?.GetVideoSourceConfigurations(context);
        }

        public void GotoHomePosition(string profileToken, Context context)
        {
            GetPtzClient(context)?.GotoHomePosition(profileToken, context);
        }

        public void GotoPreset(string profileToken, string presetToken, Context context)
        {
            GetPtzClient(context)?.GotoPreset(profileToken, presetToken, context);
        }

        /// <summary>
        /// Looks up the preset at the given position in the device's preset list and removes it by
        /// token; nothing is sent when no preset exists at that index.
        /// </summary>
        public void RemovePreset(string profileToken, int index, string name, Context context)
        {
            var ptrClient = GetPtzClient(context);
            if (ptrClient == null)
                return;
            var preset = GetPresets(profileToken, context).GetValueOrDefaultByIndex(index);
            if (preset == null)
                return;
            ptrClient.RemovePreset(profileToken, preset.token, context);
        }

        /// <summary>
        /// Only the client cache is cleared; _clientConfig is kept, so rebuilt clients reuse the
        /// same authentication flags and time offset.
        /// </summary>
        public void Reset()
        {
            _clients.Clear();
        }

        /// <summary>
        /// Overwrites the preset whose name matches, otherwise the preset at the index; when
        /// neither exists the device receives a null token together with the name.
        /// </summary>
        public void SavePreset(string profileToken, int index, string name, Context context)
        {
            var ptrClient = GetPtzClient(context);
            if (ptrClient == null)
                return;
            var presets = GetPresets(profileToken, context);
            var presetToken = (presets?.FirstOrDefault(x => x.Name == name) ?? presets?.GetValueOrDefaultByIndex(index))?.token;
            ptrClient.SetPreset(profileToken, name, presetToken, context);
        }

        /// <summary>
        /// Switches the video source between AUTO and MANUAL focus; no request is sent when the
        /// device already reports the requested mode or exposes no continuous focus speed range.
        /// </summary>
        public void SetAutoFocus(string profileToken, bool autoFocus, Context context)
        {
            var profileConfiguration = GetProfileConfiguration(profileToken, context);
            var sourceToken = profileConfiguration?.VideoSourceConfiguration?.SourceToken;
            if (sourceToken == null)
                return;
            var imagingClient = GetImagingClient(context);
            if (imagingClient == null)
                return;
            var requestedMode = autoFocus ? AutoFocusMode.AUTO : AutoFocusMode.MANUAL;
            var autoFocusMode = imagingClient.GetAutoFocusMode(sourceToken, context);
            if (requestedMode == autoFocusMode)
                return;
            var rangeF = GetContinuousFocusSpeed(sourceToken, context);
            if (rangeF == null)
                return;
            imagingClient.SetAutoFocusMode(sourceToken, requestedMode, context);
        }

        public bool SetCompatibleAudioEncoderConfiguration(string profileToken, Context context)
        {
            var mediaClient = GetMediaClient(context);
            if (mediaClient == null)
                return false;
            return mediaClient.SetCompatibleAudioEncoderConfiguration(profileToken, context);
        }

        /// <summary>
        /// Applies each requested output config to the relay with the same token, ignoring unknown
        /// tokens; a relay is written back only when its mode, delay or idle state actually
        /// changes, so unchanged outputs cause no device writes.
        /// </summary>
        public void SetDigitalOutputs(DigitalOutputConfig[] outputs, Context context)
        {
            var deviceIOClientPart = GetDeviceIOClientPart(context);
            // Relay outputs come from the device IO or device service in the order given by
            // GetDeviceIOClientPart, and the same part is used for the write.
            var relayOutputs = deviceIOClientPart?.GetRelayOutputs(context);
            if (relayOutputs == null)
                return;
            foreach (var output in outputs)
            {
                var token = output.Token;
                var relayOutput = relayOutputs.FirstOrDefault(x => x.token == token);
                if (relayOutput == null)
                    continue;
                // Pulse maps to Monostable and Toggle or Active to Bistable; any other mode keeps
                // the relay's current mode.
                var mode = relayOutput.Properties.Mode;
                if (output.Mode == DigitalOutput.OutputMode.Pulse)
                    mode = RelayMode.Monostable;
                if (output.Mode == DigitalOutput.OutputMode.Toggle || output.Mode == DigitalOutput.OutputMode.Active)
                    mode = RelayMode.Bistable;
                // PulseTime is in seconds and is converted to an XML duration string, e.g. 2
                // becomes the duration for two seconds, to compare with the relay's DelayTime.
                var delayTime = XmlUtils.GetXmlDuration(TimeSpan.FromSeconds(output.PulseTime));
                // IdleState true means the relay idles open; false means closed.
                var idleState = output.IdleState ? RelayIdleState.open : RelayIdleState.closed;
                bool settingsChanged = false;
                if (relayOutput.Properties.Mode != mode)
                {
                    relayOutput.Properties.Mode = mode;
                    settingsChanged = true;
                }
                // Compared ignoring case so a device that echoes the same duration with different
                // letter case is not rewritten.
                if (!string.Equals(relayOutput.Properties.DelayTime, delayTime, StringComparison.OrdinalIgnoreCase))
                {
                    relayOutput.Properties.DelayTime = delayTime;
                    settingsChanged = true;
                }
                if (relayOutput.Properties.IdleState != idleState)
                {
                    relayOutput.Properties.IdleState = idleState;
                    settingsChanged = true;
                }
                if (settingsChanged)
                    deviceIOClientPart.SetRelayOutputSettings(relayOutput, context);
            }
        }

        /// <summary>
        /// Converts the local configuration into 2.0 imaging settings and sends them; nothing is
        /// sent when there is no imaging client.
        /// </summary>
        public void SetImagingSettings(string videoSourceToken, ImagingConfiguration imagingConfiguration, bool forcePersistence, Context context)
        {
            var imagingClient = GetImagingClient(context);
            var imagingSettings = ImagingHelpers.ToImagingSettings20(imagingConfiguration);
            if (imagingClient == null)
                return;
            imagingClient.SetImagingSettings(videoSourceToken, imagingSettings, forcePersistence, context);
        }

        /// <summary>
        /// Changes TimeOffset on the stored config object in place; before InitializeConfig has run
        /// there is no config and the call has no effect.
        /// </summary>
        public void SetTimeOffset(TimeSpan timeSpan)
        {
            var clientConfig = _clientConfig;
            if (clientConfig != null)
                clientConfig.TimeOffset = timeSpan;
        }

        public bool SetupAudioDecoder(string profileToken, Context context)
        {
            var mediaClient = GetMediaClient(context);
            if (mediaClient == null)
                return false;
            return mediaClient.SetupAudioDecoder(profileToken, context);
        }

        public bool SetupAudioOutput(string profileToken, Context context)
        {
            var mediaClient = GetMediaClient(context);
            if (mediaClient == null)
                return false;
            return mediaClient.SetupAudioOutput(profileToken, context);
        }

        public void SetVideoEncoderConfiguration(string profileToken, CYNOTECManagedDevices.Serialization.Data.VideoEncoderConfiguration configuration, Context context)
        {
            GetMediaClient(context)?.SetVideoEncoderConfiguration(profileToken, configuration, context);
        }

        public void StopFocus(string profileToken, Context context)
        {
            var profileConfiguration = GetProfileConfiguration(profileToken, context);
            var sourceToken = profileConfiguration?.VideoSourceConfiguration?.SourceToken;
            if (sourceToken == null)
                return;
            GetImagingClient(context)?.Stop(sourceToken, context);
        }

        public void StopMove(string profileToken, bool panTilt, bool zoom, Context context)
        {
            GetPtzClient(context)?.StopMove(profileToken, panTilt, zoom, context);
        }

        /// <summary>
        /// Memoized in the Context under a fixed key, so analytics are assembled at most once per
        /// Context.
        /// </summary>
        internal AnalyticsConfiguration GetAnalyticsConfiguration(Context context)
        {
            return context.GetOrCreate(CacheId.GetAnalyticsConfiguration(), GetAnalyticsConfigurationInternal);
        }

        /// <summary>
        /// Builds the channel map, fills event and rule data, then calls Build; returns null when
        /// the result has no configuration or when any step throws, logging the exception as a
        /// warning.
        /// </summary>
        AnalyticsConfiguration GetAnalyticsConfigurationInternal(Context context)
        {
            try
            {
                var analyticsConfiguration = new AnalyticsConfiguration();
                analyticsConfiguration.Channels = CreateChannelMap(context);
                PopulateAnalyticsConfiguration(analyticsConfiguration, context);
                analyticsConfiguration.Build();
                return analyticsConfiguration.HasConfiguration() ? analyticsConfiguration : null;
            }
            catch (Exception exception)
            {
                Logger.Default.LogWarning(exception);
                return null;
            }
        }

        /// <summary>
        /// The configured device client from the cache, as opposed to the bootstrap client returned
        /// by GetDeviceClient0.
        /// </summary>
        internal DeviceClient10 GetDeviceClient(Context context)
        {
            return GetOrCreateClient<DeviceClient10>(context);
        }

        internal DeviceClient10 GetDeviceClient0()
        {
            return _deviceClient0;
        }

        internal DeviceIOClient10 GetDeviceIOClient(Context context)
        {
            return GetOrCreateClient<DeviceIOClient10>(context);
        }

        /// <summary>
        /// Numbers video source configurations in the order returned; a repeated token keeps its
        /// first channel while the counter still advances, e.g. tokens A, B, A, C map to A=0, B=1,
        /// C=3.
        /// </summary>
        private Dictionary<string, int> CreateChannelMap(Context context)
        {
            int channel = 0;
            var map = new Dictionary<string, int>();
            foreach (var item in GetVideoSourceConfigurations(context))
            {
                map.TryAdd(item.token, channel++);
            }
            return map;
        }

        /// <summary>
        /// Returns PtzSpeed.Empty when the profile, PTZ client, PTZ configuration, node or its
        /// supported spaces are missing; otherwise reads pan, tilt and zoom speeds from the node's
        /// spaces matching the profile's default velocity spaces, falling back to the generic speed
        /// spaces.
        /// </summary>
        private PtzSpeed GetContinousPtzSpeedInternal(string profileToken, Context context)
        {
            PtzSpeed ptzSpeed = PtzSpeed.Empty;

            var profileConfiguration = GetProfileConfiguration(profileToken, context);
            if (profileConfiguration == null)
                return ptzSpeed;
            var ptzClient = GetPtzClient(context);
            if (ptzClient == null)
                return ptzSpeed;
            var ptzConfiguration = profileConfiguration.PtzConfiguration;
            if (ptzConfiguration == null)
                return ptzSpeed;
            var ptzNode = ptzClient.GetNode(ptzConfiguration.NodeToken, context);
            if (ptzNode == null)
                return ptzSpeed;
            if (ptzNode.SupportedPTZSpaces == null)
                return ptzSpeed;
            // From here the result is default(PtzSpeed) rather than Empty, and any axis not found
            // below stays at zero.
            ptzSpeed = default(PtzSpeed);
            {
                if (ptzConfiguration.DefaultContinuousPanTiltVelocitySpace != null)
                {
                    // The node space whose URI equals the profile's default continuous pan/tilt
                    // space supplies separate X (pan) and Y (tilt) ranges.
                    var column = ptzNode?.SupportedPTZSpaces?.ContinuousPanTiltVelocitySpace?.FirstOrDefault(x => x.URI == ptzConfiguration.DefaultContinuousPanTiltVelocitySpace);
                    if (column != null)
                    {
                        ptzSpeed.Pan = column?.XRange?.Get(a => a.GetSpeedFromRange()) ?? 0;
                        ptzSpeed.Tilt = column?.YRange?.Get(a => a.GetSpeedFromRange()) ?? 0;
                    }
                    else
                    {
                        // Fallback: the generic pan/tilt speed space has a single range, so the
                        // same speed is used for both pan and tilt.
                        var space1DDescription = ptzNode?.SupportedPTZSpaces?.PanTiltSpeedSpace?.FirstOrDefault(x => x.URI == "http://www.onvif.org/ver10/tptz/PanTiltSpaces/GenericSpeedSpace");
                        if (space1DDescription != null)
                            ptzSpeed.Pan = ptzSpeed.Tilt = space1DDescription?.XRange?.Get(a => a.GetSpeedFromRange()) ?? 0;
                    }
                }
                if (ptzConfiguration.DefaultContinuousZoomVelocitySpace != null)
                {
                    // Zoom follows the same pattern: matching continuous zoom space first,
                    // otherwise the generic zoom speed space.
                    var space1DDescription = ptzNode?.SupportedPTZSpaces?.ContinuousZoomVelocitySpace?.FirstOrDefault(x => x.URI == ptzConfiguration.DefaultContinuousZoomVelocitySpace);
                    if (space1DDescription != null)
                    {
                        ptzSpeed.Zoom = space1DDescription?.XRange?.Get(a => a.GetSpeedFromRange()) ?? 0;
                    }
                    else
                    {
                        space1DDescription = ptzNode?.SupportedPTZSpaces?.ZoomSpeedSpace?.FirstOrDefault(x => x.URI == "http://www.onvif.org/ver10/tptz/ZoomSpaces/ZoomGenericSpeedSpace");
                        if (space1DDescription != null)
                            ptzSpeed.Zoom = space1DDescription?.XRange?.Get(a => a.GetSpeedFromRange()) ?? 0;
                    }
                }
            }
            return ptzSpeed;
        }

        /// <summary>
        /// Null when there is no imaging client, no move options or no continuous speed; otherwise
        /// the device range is converted to Range&lt;float&gt;.
        /// </summary>
        private Range<float> GetContinuousFocusSpeed(string videoSourceToken, Context context)
        {
            var range = GetImagingClient(context)?.GetMoveOptions(videoSourceToken, context)?.Continuous?.Speed;
            return range?.ToRangeF();
        }

        /// <summary>
        /// Chooses which service handles relay outputs: the device IO service first unless
        /// PreferVersion1Services is set, then the device service, and the reverse when it is set.
        /// </summary>
        IDeviceIOClientPart GetDeviceIOClientPart(Context context)
        {
            if (!_onvifClientOptions.PreferVersion1Services)
            {
                return GetDeviceIOClient(context) ?? (IDeviceIOClientPart)GetDeviceClient(context);
            }
            return GetDeviceClient(context) ?? (IDeviceIOClientPart)GetDeviceIOClient(context);
        }

        /// <summary>
        /// Builds one DigitalOutput per relay; relay options are read only from the device IO
        /// service and matched by token, and the result is null when there are no relays.
        /// </summary>
        List<DigitalOutput> GetDigitalOutputsInternal(Context context)
        {
            var relayOutputs = GetDeviceIOClientPart(context)?.GetRelayOutputs(context);
            if (relayOutputs == null)
                return null;
            var relayOutputsOptions = GetDeviceIOClient(context)?.GetRelayOutputOptions(context);
            var digitalOutputs = new List<DigitalOutput>();
            foreach (var relayOutput in relayOutputs)
            {
                var token = relayOutput.token;
                var options = relayOutputsOptions?.FirstOrDefault(x => x.token == token);

                var relayOutputSettings = relayOutput.Properties;
                var capabilities = DigitalOutput.Capability.Nothing;
                var pulseTimeList = new List<float>();
                // State control and read are advertised only when the relay reports properties;
                // Pulse, Toggle, discrete and pulse times also need matching options.
                if (relayOutputSettings != null)
                {
                    capabilities |= DigitalOutput.Capability.ControlState;
                    capabilities |= DigitalOutput.Capability.ReadState;
                    if (options != null)
                    {
                        if (options.Mode != null)
                        {
                            if (options.Mode.Contains(RelayMode.Monostable))
                                capabilities |= DigitalOutput.Capability.Pulse;
                            if (options.Mode.Contains(RelayMode.Bistable))
                                capabilities |= DigitalOutput.Capability.Toggle;
                        }
                        // Options with Discrete specified and true give DiscreteControl; every
                        // other case gives Continuous.
                        capabilities |= options.DiscreteSpecified && options.Discrete ? DigitalOutput.Capability.DiscreteControl : DigitalOutput.Capability.Continuous;
                        // DelayTimes is a space-separated list; entries that do not parse as
                        // floats are dropped, e.g. "0.5 1 x" gives [0.5, 1].
                        if (!string.IsNullOrWhiteSpace(options.DelayTimes))
                            pulseTimeList = options.DelayTimes.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries).Select(XmlUtils.ParseAsFloat).Where(x => x.HasValue).Cast<float>().ToList();
                    }
                }
                // Active and Inactive are added for every relay, with or without properties.
                capabilities |= DigitalOutput.Capability.Active;
                capabilities |= DigitalOutput.Capability.Inactive;

                var item = new DigitalOutput
                {
                    Token = token,
                    Capabilities = capabilities,
                    PulseTimeList = pulseTimeList
                };

                digitalOutputs.Add(item);
            }

            if (digitalOutputs.Count <= 0)
                return null;
            return digitalOutputs;
        }

        internal EventMonitor GetEventMonitor(Context context)
        {
            return GetOrCreateClient<EventMonitor>(context);
        }

        /// <summary>
        /// Calls GetServices first; the 2.0 imaging client is tried first only when version 1 is
        /// not preferred and the device returned a service list, otherwise 1.0 is tried first, each
        /// time falling back to the other.
        /// </summary>
        internal IImagingClient GetImagingClient(Context context)
        {
            var services = GetServices(context);
            if (!_onvifClientOptions.PreferVersion1Services && services != null)
                return GetOrCreateClient<ImagingClient20>(context) ?? (IImagingClient)GetOrCreateClient<ImagingClient10>(context);
            return GetOrCreateClient<ImagingClient10>(context) ?? GetOrCreateClient<ImagingClient20>(context) as IImagingClient;
        }

        /// <summary>
        /// True only when the analytics engine reports SupportedMetadata as both specified and
        /// true; any exception is logged at debug level and gives false.
        /// </summary>
        internal bool GetIsSupportedMetadata(Context context)
        {
            try
            {
                var capabilities = GetOrCreateClient<AnalyticsEngineClient10>(context)?.GetServiceCapabilities(context);
                if (capabilities == null)
                    return false;
                return capabilities.SupportedMetadataSpecified && capabilities.SupportedMetadata;
            }
            catch (Exception exception)
            {
                Logger.Default.LogDebug(exception);
                return false;
            }
        }

        /// <summary>
        /// Media 2.0 first unless PreferVersion1Services is set, falling back to the other version
        /// when the first is null.
        /// </summary>
        internal IMediaClient GetMediaClient(Context context)
        {
            if (!_onvifClientOptions.PreferVersion1Services)
                return GetMediaClient20(context) ?? (IMediaClient)GetMediaClient10(context);
            return GetMediaClient10(context) ?? (IMediaClient)GetMediaClient20(context);
        }

        MediaClient10 GetMediaClient10(Context context)
        {
            return GetOrCreateClient<MediaClient10>(context);
        }

        MediaClient20 GetMediaClient20(Context context)
        {
            return GetOrCreateClient<MediaClient20>(context);
        }

        /// <summary>
        /// Same selection rule as GetImagingClient: 2.0 first only when version 1 is not preferred
        /// and a service list exists.
        /// </summary>
        internal IPtzClient GetPtzClient(Context context)
        {
            var services = GetServices(context);
            if (!_onvifClientOptions.PreferVersion1Services && services != null)
                return GetOrCreateClient<PtzClient20>(context) ?? (IPtzClient)GetOrCreateClient<PtzClient10>(context);
            return GetOrCreateClient<PtzClient10>(context) ?? GetOrCreateClient<PtzClient20>(context) as IPtzClient;
        }

        internal RecordingClient10 GetRecordingClient10(Context context)
        {
            return GetOrCreateClient<RecordingClient10>(context);
        }

        internal ReplayClient10 GetReplayClient10(Context context)
        {
            return GetOrCreateClient<ReplayClient10>(context);
        }

        /// <summary>
        /// Rule engine 2.0 first and 1.0 as fallback, without regard to PreferVersion1Services.
        /// </summary>
        internal IRuleEngineClient GetRuleEngineClient(Context context)
        {
            return GetRuleEngineClient20(context) ?? GetRuleEngineClient10(context) as IRuleEngineClient;
        }

        internal RuleEngineClient10 GetRuleEngineClient10(Context context)
        {
            return GetOrCreateClient<RuleEngineClient10>(context);
        }

        internal RuleEngineClient20 GetRuleEngineClient20(Context context)
        {
            return GetOrCreateClient<RuleEngineClient20>(context);
        }

        internal SearchClient10 GetSearchClient10(Context context)
        {
            return GetOrCreateClient<SearchClient10>(context);
        }

        internal IList<VcaRuleDef> GetVcaRuleDefs(Context context)
        {
            return GetAnalyticsConfiguration(context)?.GetRuleDefs();
        }

        /// <summary>
        /// Collects event config description messages keyed by parent topic, where a later message
        /// with the same topic overwrites an earlier one; then, when a rule engine client and video
        /// analytics configurations exist, builds one VaConfig per configuration with its cell
        /// layout and rules.
        /// </summary>
        void PopulateAnalyticsConfiguration(AnalyticsConfiguration configuration, Context context)
        {
            var messages = GetOrCreateClient<EventPortServiceClient10>(context)?.GetConfigDescriptionMessages(context);
            if (messages != null)
            {
                foreach (var message in messages)
                {
                    if (message.ParentTopic != null)
                        configuration.EventPropertiesConfiguration.ConfigDescriptionMessages[message.ParentTopic] = message;
                }
            }
            var ruleEngineClient = GetRuleEngineClient(context);
            if (ruleEngineClient == null)
                return;
            var configurations = GetVideoAnalyticsConfigurations(context);
            if (configurations == null)
                return;
            foreach (var video_configuration in configurations)
            {
                if (video_configuration == null)
                    continue;
                var config = new VaConfig(video_configuration);
                // A failure while reading the cell motion layout is logged at information level
                // and the configuration is still added without a layout.
                try
                {
                    if (video_configuration.AnalyticsEngineConfiguration?.AnalyticsModule != null)
                    {
                        foreach (var analyticsModule in video_configuration.AnalyticsEngineConfiguration.AnalyticsModule)
                        {
                            if (analyticsModule.Type.Name == "CellMotionEngine")
                            {
                                var layout = analyticsModule.Parameters.ElementItem.FirstOrDefault(x => x.Name == "Layout");
                                if (layout?.Any != null)
                                {
                                    // The layout element is deserialized in the ONVIF schema
                                    // namespace.
                                    var cellLayout = XmlUtils.Deserialize<CellLayout>(layout.Any, "http://www.onvif.org/ver10/schema");
                                    if (cellLayout != null)
                                    {
                                        config.CellLayout = cellLayout;
                                        // Rows and Columns fall back to 0 when the text does not
                                        // parse as an integer.
                                        config.Rows = XmlUtils.ParseAsInt(cellLayout.Rows).GetValueOrDefault();
                                        config.Columns = XmlUtils.ParseAsInt(cellLayout.Columns).GetValueOrDefault();
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    Logger.Default.LogInformation(exception);
                }
                // Supported rule descriptions are fetched per configuration token and matched to
                // each configured rule by type name; a rule with no match gets a null description.
                var supportedRules = ruleEngineClient.GetSupportedRules(video_configuration.token, context);
                if (video_configuration.RuleEngineConfiguration?.Rule != null)
                {
                    foreach (var ruleConfig in video_configuration.RuleEngineConfiguration.Rule)
                    {
                        var description = supportedRules?.RuleDescription?.FirstOrDefault(x => x.Name == ruleConfig.Type);
                        var rule = new Rule(ruleConfig, description);
                        // Rules are keyed by name, so a repeated name keeps the last one; the
                        // whole config is keyed by its configuration token.
                        config.Rules[ruleConfig.Name] = rule;
                    }
                }
                configuration.AnalyticsRuleConfiguration.VideoAnalyticsConfigs[config.VideoAnalyticsConfiguration.token] = config;
            }
        }

        /// <summary>
        /// InitializeConfig always runs first so _clientConfig is set; the device client is built
        /// from the fixed path, while other services are located from the device capabilities and
        /// service list, which themselves come from the cached DeviceClient10.
        /// </summary>
        T CreateClient<T>(Context context) where T : IClient
        {
            InitializeConfig(context);
            if (typeof(T) == typeof(DeviceClient10))
                return ClientFactory.Default.CreateClient<T>(DeviceServicePath, _networkConfig, _clientConfig);
            var capabilities = GetDeviceCapabilities(context);
            var services = GetServices(context);
            return ClientFactory.Default.CreateClient<T>(capabilities, services, _networkConfig, _clientConfig);
        }

        /// <summary>
        /// Sets the relay to active or inactive through the service chosen by
        /// GetDeviceIOClientPart; nothing is sent when neither service is available.
        /// </summary>
        internal void SetRelayOutputState(string token, bool activate, Context context)
        {
            GetDeviceIOClientPart(context)?.SetRelayOutputState(token, activate ? RelayLogicalState.active : RelayLogicalState.inactive, context);
        }

        /// <summary>
        /// Runs only until a config exists: reads the device time offset (zero when unknown), and
        /// when WS-Security is not requested, enables it unless the device confirms HTTP digest
        /// support.
        /// </summary>
        void InitializeConfig(Context context)
        {
            if (_clientConfig != null)
                return;
            var offset = GetDeviceTimeOffset(context.CancellationToken) ?? TimeSpan.Zero;
            var clientConfig = new ClientConfig(_onvifClientOptions.AuthentificationOptions, offset);
            if (!((AuthentificationOptions)_onvifClientOptions.AuthentificationOptions).HasFlag(AuthentificationOptions.Wss))
            {
                var deviceClient = GetDeviceServiceCapabilities(context);
                // Digest counts as supported only when both HttpDigest and HttpDigestSpecified are
                // true; a missing capabilities response or a false value adds the Wss flag.
                if ((deviceClient?.Security?.HttpDigest == true && deviceClient?.Security?.HttpDigestSpecified == true) != true)
                    clientConfig.UpdateAuthenticationOptionsFlags(AuthentificationOptions.Wss, true);
            }
            // The device is queried outside the lock, so concurrent first calls may each query it,
            // but only the first finished config is stored.
            lock (_lock)
            {
                if (_clientConfig == null)
                    _clientConfig = clientConfig;
            }
        }

        /// <summary>
        /// Key builders for values memoized in a Context; each key contains the method name and,
        /// for per-profile values, the profile token.
        /// </summary>
        public static class CacheId
        {
            public static readonly Func<string> GetAnalyticsConfiguration = () => $"OnvifClient.{nameof(GetAnalyticsConfiguration)}()";

            public static readonly Func<string, string> GetContinousPtzSpeed = (profileToken) => $"OnvifClient.{nameof(GetContinousPtzSpeed)}({profileToken})";

            public static readonly Func<string> GetAudioSources = () => $"OnvifClient.{nameof(GetAudioSources)}()";

            public static readonly Func<string> GetDigitalOutputs = () => $"OnvifClient.{nameof(GetDigitalOutputs)}()";
        }
    }
}
